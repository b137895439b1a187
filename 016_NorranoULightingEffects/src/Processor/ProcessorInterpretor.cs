using System;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Norrano.Processor
{
    /// <summary>
    /// Reads the processor's maker and signature from what Windows keeps of its CPUID
    /// (HKLM\HARDWARE\DESCRIPTION\System\CentralProcessor\0).
    /// </summary>
    public static class ProcessorInterpretor
    {
        private const string CentralProcessorKey = @"HARDWARE\DESCRIPTION\System\CentralProcessor\0";

        /// <summary>
        /// vendor from VendorIdentifier ("GenuineIntel", "AuthenticAMD"); signature as CPUID(1).EAX,
        /// built from the family, model and stepping of Identifier ("... Family 23 Model 49
        /// Stepping 0"). Unknown and 0 when the key or values are missing.
        /// </summary>
        public static void GetManuature(out ProcessorVendors vendor, out uint signature)
        {
            vendor = ProcessorVendors.Unknown;
            signature = 0;

            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CentralProcessorKey))
                {
                    if (key == null)
                        return;

                    ProcessorVendors parsed;
                    if (Enum.TryParse(Convert.ToString(key.GetValue("VendorIdentifier", "")).Trim(), out parsed))
                        vendor = parsed;

                    Match m = Regex.Match(Convert.ToString(key.GetValue("Identifier", "")), @"Family (\d+) Model (\d+) Stepping (\d+)");
                    if (m.Success)
                    {
                        uint family = uint.Parse(m.Groups[1].Value);
                        uint model = uint.Parse(m.Groups[2].Value);
                        uint stepping = uint.Parse(m.Groups[3].Value);
                        uint baseFamily = family < 0xF ? family : 0xF;

                        signature = ((family - baseFamily) << 20) | ((model >> 4) << 16) | (baseFamily << 8) | ((model & 0xF) << 4) | (stepping & 0xF);
                    }
                }
            }
            catch (Exception)
            {
                vendor = ProcessorVendors.Unknown;
                signature = 0;
            }
        }
    }
}
