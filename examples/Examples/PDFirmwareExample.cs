using System;
using System.Collections.Generic;
using System.Linq;
using Norrano.NB.Devices.USB.PowerDelivery;

namespace Examples
{
    /// <summary>
    /// 005: `PDFirmware [file.bin [flash]]` prints the PD controllers' firmware versions and, given a file, its version and
    /// checksum; with `flash` it writes the file to controller 0 through PDFirmwareAssistant and prints the version read back.
    /// </summary>
    public static class PDFirmwareExample
    {
        public static int Run(string[] args)
        {
            var versions = new List<PDFirmwareVersion>();
            // GetVersion fills the list passed by ref. It is called again after flashing to read
            // the new version.
            new PDFirmwareHelp().GetVersion(ref versions);
            Console.WriteLine("controllers: " + versions.Count);
            foreach (PDFirmwareVersion version in versions)
            {
                Console.WriteLine("controller {0}: {1}", version.Index, version.Text);
            }
            if (args.Length > 0)
            {
                var binary = new PDFirmwareBinary(args[0]);
                // The error printed treats a null Info as a missing file.
                if (binary.Info == null)
                {
                    Console.Error.WriteLine("no such file: " + args[0]);
                    return 1;
                }
                Console.WriteLine("{0}: version {1}, checksum 0x{2:X4}", binary.FilePath, binary.Version.Text, binary.Checksum);
                if (args.Length > 1 && args[1] == "flash")
                {
                    try
                    {
                        // Single throws InvalidOperationException when no controller, or more than
                        // one, has index 0. That case also lands in the catch as a flash failure.
                        new PDFirmwareAssistant(versions.Single(v => v.Index == 0)).Write(args[0]);
                    }
                    catch (InvalidOperationException ex)
                    {
                        Console.Error.WriteLine("flash failed: " + ex.Message);
                        return 1;
                    }
                    new PDFirmwareHelp().GetVersion(ref versions);
                    Console.WriteLine("controller 0 after flashing: " + versions.Single(v => v.Index == 0).Text);
                }
            }
            return 0;
        }
    }
}
