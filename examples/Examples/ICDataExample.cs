using System;
using System.Collections.Generic;
using Norrano.IC.Data.Overclock;

namespace Examples
{
    /// <summary>003: `ICData` turns a small overclock input (a CPU ratio and a core voltage) into the control options a tuning page shows, and prints them.</summary>
    public static class ICDataExample
    {
        public static int Run(string[] args)
        {
            // Ratios run 30 to 36 in steps of 1 and voltages 1100 to 1250 in steps of 25, so each
            // range spans seven values.
            var tuning = new List<ICTuningConfigData>
            {
                new ICTuningConfigData
                {
                    ApplicationId = 1, Type = ICTuningConfigDataType.OC_Frequency, Title = "CPU Clock Ratio", Unit = "x",
                    ValueRanges = { new ICTuningValueRange { Precision = 1, BaseValue = 30, Increment = 1, MaximumValue = 36 } },
                    DefaultValue = 34, ActiveValue = 35, CurrentValue = 35, IsEditable = true,
                },
                new ICTuningConfigData
                {
                    ApplicationId = 2, Type = ICTuningConfigDataType.OC_Voltage, Title = "CPU Vcore", Unit = "V",
                    ValueRanges = { new ICTuningValueRange { Precision = 1000, BaseValue = 1100, Increment = 25, MaximumValue = 1250 } },
                    DefaultValue = 1200, ActiveValue = 1200, CurrentValue = 1225, IsEditable = true,
                },
            };
            var controls = new List<ICControlConfigData>();
            // Both lists go by ref, and controls is read only after this call.
            ICOverclockDataConverter.Instance.ToControlConfigData(ref tuning, ref controls);

            foreach (ICControlConfigData control in controls)
            {
                // The three values print as indexes into Parameters, not as ratios or volts.
                Console.WriteLine("{0} ({1}): default #{2}, active #{3}, current #{4}", control.Title, control.Type,
                    control.DefaultIndex, control.ActiveIndex, control.CurrentIndex);
                for (int i = 0; i < control.Parameters.Count; i++)
                {
                    Console.WriteLine("  #{0} {1}", i, control.Parameters[i]);
                }
            }
            return 0;
        }
    }
}
