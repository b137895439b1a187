using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace GCC_Main_COMM_Fun
{
    public enum PackageTypes
    {
        Intel = 0,
        exception = 1,
    }

    /// <summary>
    /// One row of a Package CSV: the driver id it is about, the name it is installed under, and where its
    /// installed version is kept (an Intel package keeps the version itself in RegistryKeyName).
    /// </summary>
    public class PackageInfo
    {
        public int DriverID { get; set; }

        public string DisplayName { get; set; }

        public PackageTypes PackageType { get; set; }

        public RegistryView RegistryKeyView { get; set; }

        public string RegistryKeyPath { get; set; }

        public string RegistryKeyName { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Reads a Package CSV: a header line, then DriverID,DisplayName,PackageType,RegistryKeyView,
    /// RegistryKeyPath,RegistryKeyName per line (the type and view by name). The default file is Package.csv
    /// beside the driver tables.
    /// </summary>
    public class PackageInfoAssistant
    {
        public string FilePath { get; set; } = AppDomain.CurrentDomain.BaseDirectory + @"Lib\LanriNor\DrvData\Package.csv";

        public void Read(ref List<PackageInfo> packageInfos)
        {
            if (!File.Exists(FilePath))
            {
                Log_Fun.Save_to_Log("PackageInfoAssistant.Read, no file:", FilePath);
                return;
            }

            string[] lines = File.ReadAllLines(FilePath);
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }

                string[] cells = lines[i].Split(',');
                packageInfos.Add(new PackageInfo
                {
                    DriverID = Convert.ToInt32(cells[0], 10),
                    DisplayName = cells[1],
                    PackageType = (PackageTypes)Enum.Parse(typeof(PackageTypes), cells[2], true),
                    RegistryKeyView = cells[3].Length == 0 ? RegistryView.Default : (RegistryView)Enum.Parse(typeof(RegistryView), cells[3], true),
                    RegistryKeyPath = cells[4],
                    RegistryKeyName = cells[5],
                });
            }
        }
    }

    /// <summary>
    /// Appends "time caption message" lines to MB_Update_Log.txt beside the program; a log that cannot be
    /// written is skipped.
    /// </summary>
    public static class Log_Fun
    {
        private static readonly object m_lock = new object();

        public static void Save_to_Log(string caption, string message)
        {
            try
            {
                lock (m_lock)
                {
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MB_Update_Log.txt"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + caption + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
