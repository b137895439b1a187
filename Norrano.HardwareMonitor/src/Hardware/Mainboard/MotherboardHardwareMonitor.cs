using System;
using System.Collections.Generic;
using Norrano.IC.Data.EnvironmentControl.HardwareMonitor;
using Norrano.IC.Data.Globalization;

namespace Norrano.HardwareMonitor.Hardware.Mainboard
{
    /// <summary>
    /// Reads the motherboard's temperatures, fan speeds and voltages from the hardware monitor of
    /// its Super I/O chip and converts the raw registers to degrees Celsius, RPM and volts.
    /// </summary>
    public class MotherboardHardwareMonitor
    {
        /// <summary>
        /// Volts per step of the 8-bit voltage ADC.
        /// </summary>
        private const float VoltageStep = 0.012f;

        /// <summary>
        /// The tachometer counts periods of a 1.35 MHz clock between two fan pulses; a fan gives
        /// two pulses per revolution.
        /// </summary>
        private const int TachometerClock = 1350000;

        private static readonly TemperatureInput[] TemperatureInputs =
        {
            new TemperatureInput(0x29, "CPU"),
            new TemperatureInput(0x2A, "System"),
            new TemperatureInput(0x2B, "Chipset"),
        };

        private static readonly FanInput[] FanInputs =
        {
            new FanInput(0x0D, 0x18, "CPU Fan", FanSensorTypes.CPU),
            new FanInput(0x0E, 0x19, "System Fan 1", null),
            new FanInput(0x0F, 0x1A, "System Fan 2", null),
        };

        /// <summary>
        /// The inputs above 3 V come through resistor dividers; Factor undoes them.
        /// </summary>
        private static readonly VoltageInput[] VoltageInputs =
        {
            new VoltageInput(0x20, "CPU Vcore", 1f),
            new VoltageInput(0x21, "DRAM", 1f),
            new VoltageInput(0x22, "+3.3V", 2f),
            new VoltageInput(0x23, "+5V", 3f),
            new VoltageInput(0x24, "+12V", 6f),
        };

        public MotherboardHardwareMonitor()
        {
        }

        /// <summary>
        /// Replaces the list's content with every reading of the board. The list stays empty when
        /// no hardware-monitor chip answers.
        /// </summary>
        public void Read(ref List<ICHardwareMonitoredData> sensorDatas)
        {
            if (sensorDatas == null)
                sensorDatas = new List<ICHardwareMonitoredData>();
            sensorDatas.Clear();

            SuperIoChip chip = SuperIoChip.Find();
            if (chip == null)
                return;

            DateTime now = DateTime.Now;
            for (int i = 0; i < TemperatureInputs.Length; i++)
            {
                sensorDatas.Add(ReadTemperature(chip, TemperatureInputs[i], i, now));
            }
            for (int i = 0; i < FanInputs.Length; i++)
            {
                sensorDatas.Add(ReadFan(chip, FanInputs[i], i, now));
            }
            for (int i = 0; i < VoltageInputs.Length; i++)
            {
                sensorDatas.Add(ReadVoltage(chip, VoltageInputs[i], i, now));
            }
        }

        /// <summary>
        /// Replaces the list's content with the speed readings of the fans of one type.
        /// </summary>
        public void Read(FanSensorTypes fanSensorType, ref List<ICHardwareMonitoredData> sensorDatas)
        {
            if (sensorDatas == null)
                sensorDatas = new List<ICHardwareMonitoredData>();
            sensorDatas.Clear();

            SuperIoChip chip = SuperIoChip.Find();
            if (chip == null)
                return;

            DateTime now = DateTime.Now;
            for (int i = 0; i < FanInputs.Length; i++)
            {
                if (FanInputs[i].Type == fanSensorType)
                    sensorDatas.Add(ReadFan(chip, FanInputs[i], i, now));
            }
        }

        /// <summary>
        /// The register holds a signed whole number of degrees Celsius.
        /// </summary>
        private static float ToCelsius(byte raw)
        {
            return (sbyte)raw;
        }

        /// <summary>
        /// RPM from the 16-bit tachometer count. 0 and 0xFFFF (counter overflow) mean the fan stands.
        /// </summary>
        private static float ToRpm(ushort count)
        {
            if (count == 0 || count == 0xFFFF)
                return 0f;
            return (float)Math.Round((double)TachometerClock / (count * 2));
        }

        /// <summary>
        /// Volts from the ADC reading and the input's divider factor, rounded to millivolts.
        /// </summary>
        private static float ToVolts(byte raw, float factor)
        {
            return (float)Math.Round(raw * VoltageStep * factor, 3);
        }

        private static ICHardwareMonitoredData ReadTemperature(SuperIoChip chip, TemperatureInput input, int number, DateTime now)
        {
            return new ICHardwareMonitoredData()
            {
                Type = ICHardwareMonitorSensorTypes.Temperature,
                Title = input.Title,
                DeviceUUID = (ushort)number,
                Value = ToCelsius(chip.ReadMonitor(input.Register)),
                Unit = ICTemperatureUnitConverter.CelsiusUnit,
                DetectionTime = now,
            };
        }

        private static ICHardwareMonitoredData ReadFan(SuperIoChip chip, FanInput input, int number, DateTime now)
        {
            ushort count = (ushort)((chip.ReadMonitor(input.HighRegister) << 8) | chip.ReadMonitor(input.LowRegister));
            return new ICHardwareMonitoredData()
            {
                Type = ICHardwareMonitorSensorTypes.Fan,
                Title = input.Title,
                DeviceUUID = (ushort)number,
                Value = ToRpm(count),
                Unit = "RPM",
                DetectionTime = now,
            };
        }

        private static ICHardwareMonitoredData ReadVoltage(SuperIoChip chip, VoltageInput input, int number, DateTime now)
        {
            return new ICHardwareMonitoredData()
            {
                Type = ICHardwareMonitorSensorTypes.Voltage,
                Title = input.Title,
                DeviceUUID = (ushort)number,
                Value = ToVolts(chip.ReadMonitor(input.Register), input.Factor),
                Unit = "V",
                DetectionTime = now,
            };
        }

        private sealed class TemperatureInput
        {
            public TemperatureInput(byte register, string title)
            {
                Register = register;
                Title = title;
            }

            public byte Register { get; private set; }

            public string Title { get; private set; }
        }

        private sealed class FanInput
        {
            public FanInput(byte lowRegister, byte highRegister, string title, FanSensorTypes? type)
            {
                LowRegister = lowRegister;
                HighRegister = highRegister;
                Title = title;
                Type = type;
            }

            public byte LowRegister { get; private set; }

            public byte HighRegister { get; private set; }

            public string Title { get; private set; }

            public FanSensorTypes? Type { get; private set; }
        }

        private sealed class VoltageInput
        {
            public VoltageInput(byte register, string title, float factor)
            {
                Register = register;
                Title = title;
                Factor = factor;
            }

            public byte Register { get; private set; }

            public string Title { get; private set; }

            public float Factor { get; private set; }
        }
    }
}
