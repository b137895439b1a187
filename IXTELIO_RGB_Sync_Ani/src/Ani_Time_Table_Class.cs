using System;
using System.IO;
using System.Xml;

namespace IXTELIO_RGB_Sync_Ani
{
    /// <summary>
    /// The times (ms) of the animated patterns, one row per speed 0..10 (the page's speed is
    /// twice the slider level, so the sliders use rows 2..10; row 10 is the fastest). Rows 1..10
    /// are the monitor controller's speeds 1..10 (007's LEDTiming), row 0 repeats speed 1.
    /// </summary>
    public static class Ani_Time_Table_Class
    {
        //  Pulse: PowerDown, PowerOn
        public static int[,] PluseTiming = new int[,]{
            { 1600, 1600 }, { 1600, 1600 }, { 1400, 1400 }, { 1200, 1200 }, { 1000, 1000 }, { 900, 900 },
            { 800, 800 }, { 700, 700 }, { 600, 600 }, { 500, 500 }, { 400, 400 }
        };
        //  Flash: ON, OFF, PAUSE
        public static int[,] FlashTiming = new int[,]{
            { 100, 200, 2400 }, { 100, 200, 2400 }, { 100, 200, 2200 }, { 100, 200, 2000 }, { 100, 200, 1800 }, { 100, 200, 1600 },
            { 100, 200, 1400 }, { 90, 135, 360 }, { 80, 120, 320 }, { 70, 105, 280 }, { 60, 90, 240 }
        };
        //  Double flash: ON, OFF, PAUSE
        public static int[,] DFlashTiming = new int[,]{
            { 100, 200, 2600 }, { 100, 200, 2600 }, { 100, 200, 2400 }, { 100, 200, 2200 }, { 100, 200, 2000 }, { 100, 200, 1800 },
            { 100, 200, 1600 }, { 90, 135, 360 }, { 80, 120, 320 }, { 70, 105, 280 }, { 60, 90, 240 }
        };
        //  Colour cycle: period of one colour
        public static int[] CycleTiming = new int[] {
            2400, 2400, 1100, 1000, 900, 800, 700, 400, 300, 200, 100
        };

        /// <summary>
        /// Overwrites the tables from szPath + "sp.xml" in 007's format: html/{szMcuType}/
        /// Breathing|Flash|DFlash|Cycle, one "sp" node per row from row 0 with the values in
        /// wtBase0..wtBase2. A node whose values do not all parse is skipped (the next one takes its
        /// row), rows past the last node and past row 10 keep their values. A missing file leaves
        /// every table as it is; a node without an attribute ends the load there.
        /// </summary>
        public static void LoadSpeedValFromXml(string szMcuType, string szPath)
        {
            string spXml = szPath + "sp.xml";
            if (!File.Exists(spXml))
            {
                return;
            }
            try
            {
                var xml = new XmlDocument();
                xml.Load(spXml);
                Load(xml, szMcuType, "Breathing", PluseTiming, 2);
                Load(xml, szMcuType, "Flash", FlashTiming, 3);
                Load(xml, szMcuType, "DFlash", DFlashTiming, 3);

                int idx = 0;
                foreach (XmlNode node in xml.SelectNodes(string.Format("html/{0}/Cycle/sp", szMcuType)))
                {
                    if (idx < CycleTiming.Length && int.TryParse(node.Attributes["wtBase0"].Value, out int val))
                    {
                        CycleTiming[idx++] = val;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static void Load(XmlDocument xml, string szMcuType, string section, int[,] table, int columns)
        {
            int idx = 0;
            foreach (XmlNode node in xml.SelectNodes(string.Format("html/{0}/{1}/sp", szMcuType, section)))
            {
                int[] val = new int[columns];
                bool ok = true;
                for (int c = 0; c < columns; c++)
                {
                    ok &= int.TryParse(node.Attributes["wtBase" + c].Value, out val[c]);
                }
                if (ok && idx < table.GetLength(0))
                {
                    for (int c = 0; c < columns; c++)
                    {
                        table[idx, c] = val[c];
                    }
                    idx++;
                }
            }
        }
    }
}
