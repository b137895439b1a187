/*
 * Defines the command-line switches: -t picks device types, whose values act as separate bits with
 * All equal to CPU plus VGA, and -o names the output file.
 */
using CommandLine;
using System;

namespace UTHardwareMonitorCmd.Data {
    class CommandLineOptions {
        [Option('t', "Type", HelpText = "Type of device, e.g. CPU, VGA, All")]
        public DeviceTypes Type { get; set; }
        [Option('o', "OutputFile", HelpText = "Exports Hardware Monitor to the specified file.")]
        public string OutputFile { get; set; }
    }

    public enum DeviceTypes {
        None = 0,
        CPU,
        VGA,
        All = 3,
        MBCPUFAN = 0x10000
    }
}
