/*
 * Keeps lookup tables for the lighting effects as public static arrays and refreshes some of them
 * from an sp.xml file. A caller first stores the file path with SetSpXmlPath and then calls
 * LoadSpeedValFromXml with a section name. That method loads the XML, reads the wtBase attributes
 * of each sp element under a series of paths, and overwrites table rows in place, in document
 * order. Sections under the caller's section name fill the generic tables, while fixed IT8295,
 * DDR_IT8295 and MDot2_PCIe_SSD_IT8232 sections fill the DDR_ and SSD_ tables. Tables the loader
 * never touches keep their built-in values, and bSpXmlLoaded lets later calls skip the reload
 * unless a reload is forced.
 */
using Norrano.ULightingEffects.Utilities;
using System;
using System.IO;
using System.Xml;

namespace Norrano.ULightingEffects.Devices
{
    /// <summary>
    /// Holds no instance state: every member is static, so all callers share one copy of each table
    /// and of the loaded flag.
    /// </summary>
    public class LEDTiming
    {

        /// <summary>
        /// Becomes true only when a whole LoadSpeedValFromXml pass finishes without an exception.
        /// Nothing in this class sets it back to false, so pointing SetSpXmlPath at another file
        /// still needs bReload set to true before the new file is read.
        /// </summary>
        public static bool bSpXmlLoaded { get; private set; } = false;

        /// <summary>
        /// Six byte entries that fall by 48 at each step, from 250 down to 10. LoadSpeedValFromXml
        /// never writes this array, so these values stand as written.
        /// </summary>
        public static byte[] SpeedTimingKsD5 = new byte[] { 250, 202, 154, 106, 58, 10 };

        /// <summary>
        /// Six rows of five bytes, not refreshed from XML. The first four columns of each row
        /// follow the pattern a, a/3, a/3, a, from 30, 10, 10, 30 down to 3, 1, 1, 3.
        /// </summary>
        public static byte[,] KsD5BreathTiming = new byte[,]
        {
            { 30,10,10,30,5  },
            { 27,9,9,27,5  },
            { 21,7,7,21,5  },
            { 15,5,5,15,5  },
            { 9,3,3,9,3  },
            { 3,1,1,3,1  }
        };

        /// <summary>
        /// Ten rows of three bytes, not refreshed from XML. In the first nine rows the second
        /// column is half the first and the third is 1; the last row, 100, 64, 0, does not follow
        /// that pattern.
        /// </summary>
        public static byte[,] KsD5BreathBrightness = new byte[,]
        {
            { 10,5,1  },
            { 20,10,1  },
            { 30,15,1  },
            { 40,20,1  },
            { 50,25,1  },
            { 60,30,1  },
            { 70,35,1  },
            { 80,40,1  },
            { 90,45,1  },
            { 100,64,0 }
        };

        /// <summary>
        /// Six rows of five bytes, not refreshed from XML. Only the last column changes from row to
        /// row, going from 38 down to 10.
        /// </summary>
        public static byte[,] KsD5FlashTiming = new byte[,]
        {
            { 0, 0, 1, 0, 38 },
            { 0, 0, 1, 0, 32 },
            { 0, 0, 1, 0, 26 },
            { 0, 0, 1, 0, 20 },
            { 0, 0, 1, 0, 16 },
            { 0, 0, 1, 0, 10 }
        };

        /// <summary>
        /// Six rows of four bytes, kept as built in. The first column drops by one per row from 5
        /// to 0. The first five rows share 44 and 220 in the second and fourth columns while the
        /// third column drops from 9 to 5; the last row changes those three columns.
        /// </summary>
        public static byte[,] KsD5CycleTiming = new byte[,]
        {
           { 5, 44, 9, 220 },
           { 4, 44, 8, 220 },
           { 3, 44, 7, 220 },
           { 2, 44, 6, 220 },
           { 1, 44, 5, 220 },
           { 0, 200, 3, 232 }
        };

        /// <summary>
        /// Twenty-one bytes kept as built in; the loader never writes them.
        /// </summary>
        public static byte[] KsD5CycleColor = new byte[]
        {
            0xff, 0x00, 0x00, 0xff, 0x7f, 0x00, 0xff, 0xff, 0x00, 0x00,
            0xff, 0x00, 0x00, 0xff, 0xff, 0x00, 0x00, 0xff, 0xff, 0x00,
            0xff
        };

        /// <summary>
        /// Ten rows of two values, refreshed from the Breathing section under the caller's section
        /// name, with wtBase0 going into column 0 and wtBase1 into column 1. Each built-in row has
        /// the same number in both columns.
        /// </summary>
        public static int[,] PluseTiming = new int[,]
        {
            { 1600,1600 },
            { 1400,1400 },
            { 1200,1200 },
            { 1000,1000 },
            { 900,900 },
            { 800,800 },
            { 700,700 },
            { 600,600 },
            { 500,500 },
            { 400,400 }
        };

        /// <summary>
        /// Ten rows of three values, refreshed from the Flash section using wtBase0 through
        /// wtBase2. In the first six built-in rows only the third column changes, stepping down by
        /// 200 from 2400 to 1400.
        /// </summary>
        public static int[,] FlashTiming = new int[,]
        {
            { 100,200,2400 },
            { 100,200,2200 },
            { 100,200,2000 },
            { 100,200,1800 },
            { 100,200,1600 },
            { 100,200,1400 },
            { 90,135,360 },
            { 80,120,320 },
            { 70,105,280 },
            { 60,90,240 }
        };

        /// <summary>
        /// Built-in rows match FlashTiming, except that the third column of the first six rows
        /// starts 200 higher, at 2600. The array is refreshed from the DFlash section.
        /// </summary>
        public static int[,] DFlashTiming = new int[,]
        {
            { 100,200,2600 },
            { 100,200,2400 },
            { 100,200,2200 },
            { 100,200,2000 },
            { 100,200,1800 },
            { 100,200,1600 },
            { 90,135,360 },
            { 80,120,320 },
            { 70,105,280 },
            { 60,90,240 }
        };

        /// <summary>
        /// Read from the Cycle section of the chosen MCU type.
        /// </summary>
        public static int[] CycleTiming = new int[]
        {
            2400,1100,1000,900,800,700,400,300,200,100
        };

        /// <summary>
        /// Ten values taken from the wtBase0 attributes of the Wave section; the built-in values
        /// fall from 300 to 30.
        /// </summary>
        public static int[] WaveTiming = new int[]
        {
            300,250,205,165,130,100,75,55,40,30
        };

        /// <summary>
        /// Refreshed from StarSlide/sp. ShakingTiming, RecoverTiming and ColorStackTiming start
        /// with the same ten built-in values, but each is a separate array filled from its own
        /// section.
        /// </summary>
        public static int[] StarSlideTiming = new int[]
        {
            230, 185, 145, 110, 80, 55, 35, 20, 15, 10
        };

        /// <summary>
        /// Ten rows of two values, filled from the wtBase0 and wtBase1 attributes of Meteor/sp. In
        /// the built-in rows the first column falls from 280 to 10 while the second never
        /// decreases, going from 1 to 11.
        /// </summary>
        public static int[,] MeteorTiming = new int[,]
        {
            { 280,1 },
            { 260,1 },
            { 240,1 },
            { 220,2 },
            { 200,3 },
            { 180,4 },
            { 35,6 },
            { 20,8 },
            { 15,10 },
            { 10,11 }
        };

        /// <summary>
        /// Filled from the wtBase0 values of the Shaking section.
        /// </summary>
        public static int[] ShakingTiming = new int[]
        {
            230, 185, 145, 110, 80, 55, 35, 20, 15, 10
        };

        /// <summary>
        /// Filled from the Explode section; the built-in values fall from 1800 to 400.
        /// </summary>
        public static int[] ExplodeTiming = new int[]
        {
            1800, 1600, 1400, 1200, 1000, 800, 700, 600, 500, 400
        };

        public static int[] RecoverTiming = new int[]
        {
            230, 185, 145, 110, 80, 55, 35, 20, 15, 10
        };

        /// <summary>
        /// Ten rows of two values, filled from the wtBase0 and wtBase1 attributes of
        /// DoubleMeteor/sp.
        /// </summary>
        public static int[,] DoubleMeteorTiming = new int[,]
        {
            { 150,2 },
            { 130,2 },
            { 110,3 },
            { 90,3 },
            { 70,3 },
            { 50,4 },
            { 35,10 },
            { 20,10 },
            { 15,10 },
            { 10,11 }
        };

        /// <summary>
        /// Filled from the wtBase0 values found under the Color/Stack path.
        /// </summary>
        public static int[] ColorStackTiming = new int[]
        {
            230, 185, 145, 110, 80, 55, 35, 20, 15, 10
        };

        /// <summary>
        /// Filled from the wtBase0 attributes of ColorRain/sp; the built-in values fall from 140 to
        /// 30.
        /// </summary>
        public static int[] ColorRainTiming = new int[]
        {
            140,125,110,95,80,70,60,50,40,30
        };

        /// <summary>
        /// Filled from the wtBase0 attributes of TriColor/sp.
        /// </summary>
        public static int[] TriColorTiming = new int[]
        {
            140,120,100,80,60,40,35,20,15,10
        };

        /// <summary>
        /// Same built-in rows as PluseTiming but a separate array. It is refreshed only from the
        /// fixed IT8295 Breathing section, whatever section name the caller passes.
        /// </summary>
        public static int[,] DDR_PluseTiming = new int[,]
        {
            { 1600,1600 },
            { 1400,1400 },
            { 1200,1200 },
            { 1000,1000 },
            { 900,900 },
            { 800,800 },
            { 700,700 },
            { 600,600 },
            { 500,500 },
            { 400,400 }
        };

        /// <summary>
        /// Refreshed from IT8295/Flash/sp regardless of szMcuType; its built-in rows equal those of
        /// FlashTiming.
        /// </summary>
        public static int[,] DDR_FlashTiming = new int[,]
        {
            { 100,200,2400 },
            { 100,200,2200 },
            { 100,200,2000 },
            { 100,200,1800 },
            { 100,200,1600 },
            { 100,200,1400 },
            { 90,135,360 },
            { 80,120,320 },
            { 70,105,280 },
            { 60,90,240 }
        };

        /// <summary>
        /// Refreshed from IT8295/DFlash/sp; its built-in rows equal those of DFlashTiming.
        /// </summary>
        public static int[,] DDR_DFlashTiming = new int[,]
        {
            { 100,200,2600 },
            { 100,200,2400 },
            { 100,200,2200 },
            { 100,200,2000 },
            { 100,200,1800 },
            { 100,200,1600 },
            { 90,135,360 },
            { 80,120,320 },
            { 70,105,280 },
            { 60,90,240 }
        };

        /// <summary>
        /// Built-in values equal those of CycleTiming, but the loader fills the two arrays from
        /// different sections.
        /// </summary>
        public static int[] DDR_CycleTiming = new int[]
        {
            2400,1100,1000,900,800,700,400,300,200,100
        };

        /// <summary>
        /// Three columns per row, read from DDR_IT8295/Meteor/sp. That parent element differs from
        /// the IT8295 parent used for the DDR Breathing, Flash, DFlash and Cycle tables.
        /// </summary>
        public static int[,] DDR_MeteorTiming = new int[,]
        {
            { 1600,200,300 },
            { 1400,200,300 },
            { 1000,175,175 },
            { 800,150,150 },
            { 200,50,50 },
            { 100,25,25 },
            { 400,100,75 },
            { 200,50,50 },
            { 100,25,25 },
            { 50,10,10 }
        };

        /// <summary>
        /// Filled from DDR_IT8295/Wave/sp. In every built-in row the third column equals the first
        /// minus the second, for example 1600 - 100 = 1500. The loader does not check this, so
        /// values from the XML may not follow it.
        /// </summary>
        public static int[,] DDR_WaveTiming = new int[,]
        {
            { 1600,100,1500 },
            { 1400,100,1300 },
            { 1200,100,1100 },
            { 1000,100, 900 },
            { 800,100, 700 },
            { 600,100, 500 },
            { 400,100, 300 },
            { 200, 50, 150 },
            { 100, 50,  50 },
            {  50, 10,  40 }
        };

        /// <summary>
        /// Filled from DDR_IT8295/Ripple/sp; in every built-in row the first two columns are equal.
        /// </summary>
        public static int[,] DDR_RippleTiming = new int[,]
        {
            { 250,250,3000 },
            { 220,220,2600 },
            { 200,200,2200 },
            { 175,175,2000 },
            { 175,175,1600 },
            { 150,150,1400 },
            { 125,125,1250 },
            { 100,100,1000 },
            {  75, 75, 800 },
            {  50, 50, 600 }
        };

        /// <summary>
        /// Three columns, where PluseTiming has two, so MDot2_PCIe_SSD_IT8232/Breathing/sp must
        /// also supply wtBase2. The built-in third column is 100 in every row.
        /// </summary>
        public static int[,] SSD_PluseTiming = new int[,]
        {
            { 1600,1600,100 },
            { 1400,1400,100 },
            { 1200,1200,100 },
            { 1000,1000,100 },
            { 900,900,100 },
            { 800,800,100 },
            { 700,700,100 },
            { 600,600,100 },
            { 500,500,100 },
            { 400,400,100 }
        };

        /// <summary>
        /// Filled from the Flash section of MDot2_PCIe_SSD_IT8232. In the built-in rows the third
        /// column falls by 200 per row, from 2400 to 600.
        /// </summary>
        public static int[,] SSD_FlashTiming = new int[,]
        {
            { 100,100,2400 },
            { 100,100,2200 },
            { 100,100,2000 },
            { 100,100,1800 },
            { 100,100,1600 },
            { 100,100,1400 },
            { 100,100,1200 },
            { 100,100,1000 },
            { 100,100,800 },
            { 100,100,600 }
        };

        /// <summary>
        /// The DFlash counterpart of SSD_FlashTiming; each built-in third value is 200 higher,
        /// running from 2600 down to 800.
        /// </summary>
        public static int[,] SSD_DFlashTiming = new int[,]
        {
            { 100,100,2600 },
            { 100,100,2400 },
            { 100,100,2200 },
            { 100,100,2000 },
            { 100,100,1800 },
            { 100,100,1600 },
            { 100,100,1400 },
            { 100,100,1200 },
            { 100,100,1000 },
            { 100,100,800 }
        };

        /// <summary>
        /// Two columns per row, filled from the SSD Cycle section. In every built-in row the second
        /// column is the first minus 200.
        /// </summary>
        public static int[,] SSD_CycleTiming = new int[,]
        {
            { 2400,2200 },
            { 1100,900 },
            { 1000,800 },
            {  900,700  },
            { 800,600 },
            { 700,500 },
            { 600,400 },
            { 500,300 },
            { 400,200 },
            { 300,100 }
        };

        /// <summary>
        /// Same built-in rows as DDR_WaveTiming. The loader never writes this array, so the values
        /// stay as written here.
        /// </summary>
        public static int[,] SSD_WaveTiming = new int[,]
        {
            { 1600,100,1500 },
            { 1400,100,1300 },
            { 1200,100,1100 },
            { 1000,100, 900 },
            { 800,100, 700 },
            { 600,100, 500 },
            { 400,100, 300 },
            { 200, 50, 150 },
            { 100, 50,  50 },
            {  50, 10,  40 }
        };

        /// <summary>
        /// Same built-in rows as SSD_CycleTiming, but a separate array that the loader does not
        /// update.
        /// </summary>
        public static int[,] Mem_CycleTiming = new int[,]
        {
            { 2400,2200 },
            { 1100,900 },
            { 1000,800 },
            {  900,700  },
            { 800,600 },
            { 700,500 },
            { 600,400 },
            { 500,300 },
            { 400,200 },
            { 300,100 }
        };

        /// <summary>
        /// Ten byte values rising from 15 to 100, not read from XML.
        /// </summary>
        public static byte[] LedBrightness = new byte[]
        {
            15,20,30,40,50,60,70,80,90,100
        };

        /// <summary>
        /// Ten rows of two values, not loaded from XML; in every row the second column is the first
        /// plus 100.
        /// </summary>
        public static int[,] ENE_PCIE_CycleTiming = new int[,]
        {
            { 2400,2500 },
            { 1100,1200 },
            { 1000,1100 },
            { 900,1000 },
            { 800,900 },
            { 700,800 },
            { 600,700 },
            { 500,600 },
            { 400,500 },
            { 300,400 }
        };

        /// <summary>
        /// Holds the same values as the built-in first column of PluseTiming, as a one-dimensional
        /// ushort array. It is never refreshed, so it does not follow XML changes made to
        /// PluseTiming.
        /// </summary>
        public static ushort[] ENE_PCIE_PluseTiming = new ushort[]
        {
            1600,1400,1200,1000,900,800,700,600,500,400
        };

        /// <summary>
        /// Ten bytes, not loaded from XML; the last four entries repeat the first four, 40, 30, 20,
        /// 10.
        /// </summary>
        public static byte[] Ballistix_GenericTiming = new byte[]
        {
            40,30,20,10,5,2,40,30,20,10
        };

        /// <summary>
        /// Ten bytes, not loaded from XML; the last four entries equal those of
        /// Ballistix_GenericTiming.
        /// </summary>
        public static byte[] Ballistix_CycleTiming = new byte[]
        {
            120,80,40,25,15,5,40,30,20,10
        };

        /// <summary>
        /// These are the only two values LoadSpeedValFromXml returns.
        /// </summary>
        internal const uint ERROR_SUCCESS = 0;
        internal const uint ERROR_INVALID_OPERATION = 0x000010DD;

        /// <summary>
        /// Path of the XML file. It starts empty, so LoadSpeedValFromXml fails until SetSpXmlPath
        /// has been called.
        /// </summary>
        private static string spXml = "";

        /// <summary>
        /// Only stores the path; it neither checks the file nor clears bSpXmlLoaded. A new path is
        /// therefore read only on the next call made with bReload true, or on the first load if
        /// none has succeeded yet.
        /// </summary>
        public static void SetSpXmlPath(string xmlFullPath)
        {
            spXml = xmlFullPath;
        }

        /// <summary>
        /// Returns ERROR_SUCCESS when the file was read, or had already been read and bReload is
        /// false; otherwise it logs and returns ERROR_INVALID_OPERATION. szMcuType is inserted into
        /// the XPath of the first fourteen sections, while the remaining sections use fixed parent
        /// names.
        /// </summary>
        public static uint LoadSpeedValFromXml(string szMcuType, bool bReload = false)
        {
            uint uiRet = ERROR_SUCCESS;
            int iIndex;
            var xmlDoc = new XmlDocument();

            // A failure here or in the file check leaves every table and bSpXmlLoaded unchanged.
            if ((spXml == "") || (spXml == null))
            {
                LogFile.wrLog("[warr_72]: Invalid sp.xml path.", true);
                return ERROR_INVALID_OPERATION;
            }

            // These path checks run before the bSpXmlLoaded shortcut. Even after a successful
            // load, the call returns ERROR_INVALID_OPERATION once the file can no longer be found.
            if (!File.Exists(spXml))
            {
                LogFile.wrLog("[warr_73]: sp.xml is not found.", true);
                return ERROR_INVALID_OPERATION;
            }

            // With bReload false, a later call returns without touching the tables even when
            // szMcuType differs from the earlier call. Switching to another section therefore
            // needs bReload set to true.
            if (!bReload && bSpXmlLoaded)
            {
                return ERROR_SUCCESS;
            }

            try
            {
                // XmlDocument.Load throws on a missing, unreadable or malformed file. The catch
                // below turns that into ERROR_INVALID_OPERATION before any table has been written.
                xmlDoc.Load(spXml);

                // For example, szMcuType "ABC" gives html/ABC/Breathing/sp, so the root element
                // must be named html. If nothing matches, the node list is empty and PluseTiming
                // keeps its current rows.
                var xmlNode = xmlDoc.SelectNodes(string.Format("html/{0}/Breathing/sp", szMcuType));
                // iIndex counts only the rows that parsed, so it always points at the next array
                // row to overwrite.
                iIndex = 0;
                foreach (XmlNode xNode in xmlNode)
                {
                    int i0 = 0, i1 = 0;
                    // A missing attribute makes the indexer return null, and reading .Value then
                    // throws. Control jumps to the catch and all later sections are abandoned;
                    // tables filled before that point keep their new values, and bSpXmlLoaded
                    // stays as it was.
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    // Rows that fail int.TryParse are skipped without advancing iIndex, so later
                    // rows move up. For example, if the second of ten sp elements has wtBase0="x",
                    // the third element lands in row 1, nine rows are written, and row 9 keeps its
                    // old values.
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            PluseTiming[iIndex, 0] = i0;
                            PluseTiming[iIndex, 1] = i1;
                            // A section may hold at most as many valid sp elements as the array
                            // has rows, ten here. One more throws IndexOutOfRangeException on the
                            // next assignment, and the catch returns ERROR_INVALID_OPERATION.
                            iIndex++;
                        }
                    }
                }

                // A Flash row is written only if all three attributes parse. A row with one bad
                // value writes nothing and does not use up an index.
                var xmlNode1 = xmlDoc.SelectNodes(string.Format("html/{0}/Flash/sp", szMcuType));
                iIndex = 0;
                foreach (XmlNode xNode in xmlNode1)
                {
                    int i0 = 0, i1 = 0, i2 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    string szBase2 = xNode.Attributes["wtBase2"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            if (int.TryParse(szBase2, out i2))
                            {
                                FlashTiming[iIndex, 0] = i0;
                                FlashTiming[iIndex, 1] = i1;
                                FlashTiming[iIndex, 2] = i2;
                                iIndex++;
                            }
                        }
                    }
                }

                // Same three-attribute handling as Flash, writing into DFlashTiming.
                var xmlNode1b = xmlDoc.SelectNodes(string.Format("html/{0}/DFlash/sp", szMcuType));
                iIndex = 0;
                foreach (XmlNode xNode in xmlNode1b)
                {
                    int i0 = 0, i1 = 0, i2 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    string szBase2 = xNode.Attributes["wtBase2"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            if (int.TryParse(szBase2, out i2))
                            {
                                DFlashTiming[iIndex, 0] = i0;
                                DFlashTiming[iIndex, 1] = i1;
                                DFlashTiming[iIndex, 2] = i2;
                                iIndex++;
                            }
                        }
                    }
                }

                // Single-value sections such as this one read only wtBase0; any other attributes
                // on the sp element are ignored.
                var xmlNode2 = xmlDoc.SelectNodes(string.Format("html/{0}/Cycle/sp", szMcuType));
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode2)
                {
                    int i0 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        CycleTiming[iIndex] = i0;
                        iIndex++;
                    }
                }

                var xmlNode3 = xmlDoc.SelectNodes(string.Format("html/{0}/Wave/sp", szMcuType));
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode3)
                {
                    int i0 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        WaveTiming[iIndex] = i0;
                        iIndex++;
                    }
                }

                var xmlNode4 = xmlDoc.SelectNodes(string.Format("html/{0}/StarSlide/sp", szMcuType));
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode4)
                {
                    int i0 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        StarSlideTiming[iIndex] = i0;
                        iIndex++;
                    }
                }

                var xmlNode6 = xmlDoc.SelectNodes(string.Format("html/{0}/Meteor/sp", szMcuType));
                iIndex = 0;
                foreach (XmlNode xNode in xmlNode6)
                {
                    int i0 = 0, i1 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            MeteorTiming[iIndex, 0] = i0;
                            MeteorTiming[iIndex, 1] = i1;
                            iIndex++;
                        }
                    }
                }

                var xmlNode7 = xmlDoc.SelectNodes(string.Format("html/{0}/Shaking/sp", szMcuType));
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode7)
                {
                    int i0 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        ShakingTiming[iIndex] = i0;
                        iIndex++;
                    }
                }

                var xmlNode8 = xmlDoc.SelectNodes(string.Format("html/{0}/Explode/sp", szMcuType));
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode8)
                {
                    int i0 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        ExplodeTiming[iIndex] = i0;
                        iIndex++;
                    }
                }

                // The path uses REcover exactly as written. XML element names are case-sensitive,
                // so an element spelled Recover matches nothing and RecoverTiming keeps its
                // current values.
                var xmlNode9 = xmlDoc.SelectNodes(string.Format("html/{0}/REcover/sp", szMcuType));
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode9)
                {
                    int i0 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        RecoverTiming[iIndex] = i0;
                        iIndex++;
                    }
                }

                var xmlNode10 = xmlDoc.SelectNodes(string.Format("html/{0}/DoubleMeteor/sp", szMcuType));
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode10)
                {
                    int i0 = 0, i1 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            DoubleMeteorTiming[iIndex, 0] = i0;
                            DoubleMeteorTiming[iIndex, 1] = i1;
                            iIndex++;
                        }
                    }
                }

                // This path nests one level deeper than the others: the sp elements sit under a
                // Stack element inside Color.
                var xmlNode11 = xmlDoc.SelectNodes(string.Format("html/{0}/Color/Stack/sp", szMcuType));
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode11)
                {
                    int i0 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        ColorStackTiming[iIndex] = i0;
                        iIndex++;
                    }
                }

                var xmlNode12 = xmlDoc.SelectNodes(string.Format("html/{0}/ColorRain/sp", szMcuType));
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode12)
                {
                    int i0 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        ColorRainTiming[iIndex] = i0;
                        iIndex++;
                    }
                }

                var xmlNode13 = xmlDoc.SelectNodes(string.Format("html/{0}/TriColor/sp", szMcuType));
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode13)
                {
                    int i0 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        TriColorTiming[iIndex] = i0;
                        iIndex++;
                    }
                }

                // From here on the parent element is fixed, so szMcuType has no effect on the DDR_
                // and SSD_ tables. These sections are read on every load, whichever section the
                // caller chose.
                var xmlNodeIT8295 = xmlDoc.SelectNodes("html/IT8295/Breathing/sp");
                iIndex = 0;
                foreach (XmlNode xNode in xmlNodeIT8295)
                {
                    int i0 = 0, i1 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            DDR_PluseTiming[iIndex, 0] = i0;
                            DDR_PluseTiming[iIndex, 1] = i1;
                            iIndex++;
                        }
                    }
                }

                var xmlNode7IT8295 = xmlDoc.SelectNodes("html/IT8295/Flash/sp");
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode7IT8295)
                {
                    int i0 = 0, i1 = 0, i2 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    string szBase2 = xNode.Attributes["wtBase2"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            if (int.TryParse(szBase2, out i2))
                            {
                                DDR_FlashTiming[iIndex, 0] = i0;
                                DDR_FlashTiming[iIndex, 1] = i1;
                                DDR_FlashTiming[iIndex, 2] = i2;
                                iIndex++;
                            }
                        }
                    }
                }

                var xmlNode7DIT8295 = xmlDoc.SelectNodes("html/IT8295/DFlash/sp");
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode7DIT8295)
                {
                    int i0 = 0, i1 = 0, i2 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    string szBase2 = xNode.Attributes["wtBase2"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            if (int.TryParse(szBase2, out i2))
                            {
                                DDR_DFlashTiming[iIndex, 0] = i0;
                                DDR_DFlashTiming[iIndex, 1] = i1;
                                DDR_DFlashTiming[iIndex, 2] = i2;
                                iIndex++;
                            }
                        }
                    }
                }

                // The IT8295 Cycle section fills DDR_CycleTiming.
                var xmlNode8IT8295 = xmlDoc.SelectNodes("html/IT8295/Cycle/sp");
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode8IT8295)
                {
                    int i0 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        DDR_CycleTiming[iIndex] = i0;
                        iIndex++;
                    }
                }

                // The DDR Meteor, Wave and Ripple tables come from DDR_IT8295 rather than IT8295,
                // so both parents must exist for every DDR_ table to refresh. A missing parent
                // only leaves its tables as they were.
                var xmlNode9IT8295 = xmlDoc.SelectNodes("html/DDR_IT8295/Meteor/sp");
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode9IT8295)
                {
                    int i0 = 0, i1 = 0, i2 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    string szBase2 = xNode.Attributes["wtBase2"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            if (int.TryParse(szBase2, out i2))
                            {
                                DDR_MeteorTiming[iIndex, 0] = i0;
                                DDR_MeteorTiming[iIndex, 1] = i1;
                                DDR_MeteorTiming[iIndex, 2] = i2;
                                iIndex++;
                            }
                        }
                    }
                }

                var xmlNode10IT8295 = xmlDoc.SelectNodes("html/DDR_IT8295/Wave/sp");
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode10IT8295)
                {
                    int i0 = 0, i1 = 0, i2 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    string szBase2 = xNode.Attributes["wtBase2"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            if (int.TryParse(szBase2, out i2))
                            {
                                DDR_WaveTiming[iIndex, 0] = i0;
                                DDR_WaveTiming[iIndex, 1] = i1;
                                DDR_WaveTiming[iIndex, 2] = i2;
                                iIndex++;
                            }
                        }
                    }
                }

                var xmlNodeDDR11IT8295 = xmlDoc.SelectNodes("html/DDR_IT8295/Ripple/sp");
                iIndex = 0;

                foreach (XmlNode xNode in xmlNodeDDR11IT8295)
                {
                    int i0 = 0, i1 = 0, i2 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    string szBase2 = xNode.Attributes["wtBase2"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            if (int.TryParse(szBase2, out i2))
                            {
                                DDR_RippleTiming[iIndex, 0] = i0;
                                DDR_RippleTiming[iIndex, 1] = i1;
                                DDR_RippleTiming[iIndex, 2] = i2;
                                iIndex++;
                            }
                        }
                    }
                }

                // SSD Breathing rows also need wtBase2, which fills the third column of
                // SSD_PluseTiming.
                var xmlNode7SSDBreathingIT8232 = xmlDoc.SelectNodes("html/MDot2_PCIe_SSD_IT8232/Breathing/sp");
                iIndex = 0;
                foreach (XmlNode xNode in xmlNode7SSDBreathingIT8232)
                {
                    int i0 = 0, i1 = 0, i2 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    string szBase2 = xNode.Attributes["wtBase2"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            if (int.TryParse(szBase2, out i2))
                            {
                                SSD_PluseTiming[iIndex, 0] = i0;
                                SSD_PluseTiming[iIndex, 1] = i1;
                                SSD_PluseTiming[iIndex, 2] = i2;
                                iIndex++;
                            }
                        }
                    }
                }

                var xmlNode8SSDFlashIT8232 = xmlDoc.SelectNodes("html/MDot2_PCIe_SSD_IT8232/Flash/sp");
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode8SSDFlashIT8232)
                {
                    int i0 = 0, i1 = 0, i2 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    string szBase2 = xNode.Attributes["wtBase2"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            if (int.TryParse(szBase2, out i2))
                            {
                                SSD_FlashTiming[iIndex, 0] = i0;
                                SSD_FlashTiming[iIndex, 1] = i1;
                                SSD_FlashTiming[iIndex, 2] = i2;
                                iIndex++;
                            }
                        }
                    }
                }

                var xmlNode9SSDDFlashIT8232 = xmlDoc.SelectNodes("html/MDot2_PCIe_SSD_IT8232/DFlash/sp");
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode9SSDDFlashIT8232)
                {
                    int i0 = 0, i1 = 0, i2 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    string szBase2 = xNode.Attributes["wtBase2"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            if (int.TryParse(szBase2, out i2))
                            {
                                SSD_DFlashTiming[iIndex, 0] = i0;
                                SSD_DFlashTiming[iIndex, 1] = i1;
                                SSD_DFlashTiming[iIndex, 2] = i2;
                                iIndex++;
                            }
                        }
                    }
                }

                // The SSD Cycle section reads two attributes into SSD_CycleTiming; Mem_CycleTiming
                // is not touched.
                var xmlNode7SSDCycleIT8232 = xmlDoc.SelectNodes("html/MDot2_PCIe_SSD_IT8232/Cycle/sp");
                iIndex = 0;

                foreach (XmlNode xNode in xmlNode7SSDCycleIT8232)
                {
                    int i0 = 0, i1 = 0;
                    string szBase0 = xNode.Attributes["wtBase0"].Value;
                    string szBase1 = xNode.Attributes["wtBase1"].Value;
                    if (int.TryParse(szBase0, out i0))
                    {
                        if (int.TryParse(szBase1, out i1))
                        {
                            SSD_CycleTiming[iIndex, 0] = i0;
                            SSD_CycleTiming[iIndex, 1] = i1;
                            iIndex++;
                        }
                    }
                }
                // Reached only after every section above has finished, so the flag never marks a
                // partly applied file as loaded.
                bSpXmlLoaded = true;
            }
            catch (Exception ex)
            {
                // Exceptions from loading, XPath evaluation, attribute access or an out-of-range
                // row all end up here. Tables written earlier in this pass are not rolled back.
                LogFile.wrLog(string.Format("[ex129]: LEDTiming.{0}(), {1}", "LoadSpeedVal", ex.Message), true);
                uiRet = ERROR_INVALID_OPERATION;
            }

            return uiRet;
        }
    }
}
