using System;
using System.Text;

namespace KeyboardModel.Models
{
    /// <summary>
    /// The ITE keyboard controller (USB vendor 0x048D). It keeps the key matrix (4 bytes per key, 512 bytes)
    /// and the macro slots in its firmware and takes the lighting commands. Every transfer is a 65-byte HID
    /// feature report: byte 0 the report ID (0), byte 1 the command, byte 2 its index, the data from byte 3.
    /// A read sends the command with bit 7 set and the index, then fetches the feature report that answers.
    /// </summary>
    public class IteKeyBoard
    {
        public const ushort VendorId = 0x048D;
        public const int KeyMatrixLength = 512;
        public const int MacroContentLength = 1024;

        private const int ReportLength = 65;
        private const int ChunkLength = 32;
        private const byte ReadRequest = 0x80;
        private const byte CmdBrightness = 0x07;
        private const byte CmdLightEffect = 0x08;
        private const byte CmdLightBar = 0x09;
        private const byte CmdLightBarPeripherals = 0x0A;
        private const byte CmdKeyMatrix = 0x20;
        private const byte CmdZoneColor = 0x30;
        // Macro slot n (0..63) is command 0x40 + n, its 1024 bytes in 32 chunks (the index).
        private const byte CmdMacroContent = 0x40;

        private readonly IntPtr device;
        private readonly byte[] keyMatrix = new byte[KeyMatrixLength];
        private readonly byte[] initMatrix = new byte[KeyMatrixLength];
        private readonly byte[] initBytes = new byte[4];
        private readonly byte[] macroContent = new byte[MacroContentLength];
        private byte[] zoneReport = new byte[ReportLength];

        /// <summary>Opens the first keyboard of the vendor and keeps its key matrix as the keys' initial bytes.</summary>
        public IteKeyBoard()
        {
            device = HidApi.hid_open(VendorId, 0, IntPtr.Zero);
            LoadKeyMatrixValue();
            Array.Copy(keyMatrix, initMatrix, KeyMatrixLength);
        }

        private bool Send(byte command, byte index, byte[] data, int offset, int count)
        {
            if (device == IntPtr.Zero)
                return false;

            byte[] report = new byte[ReportLength];
            report[1] = command;
            report[2] = index;
            if (data != null)
                Array.Copy(data, offset, report, 3, count);

            return HidApi.hid_send_feature_report(device, report, (UIntPtr)ReportLength) >= 0;
        }

        /// <summary>The answer to a read of command/index, or null when the device does not answer.</summary>
        private byte[] Read(byte command, byte index)
        {
            if (!Send((byte)(command | ReadRequest), index, null, 0, 0))
                return null;

            byte[] report = new byte[ReportLength];
            report[1] = command;
            report[2] = index;
            if (HidApi.hid_get_feature_report(device, report, (UIntPtr)ReportLength) < 0)
                return null;

            return report;
        }

        public void LoadKeyMatrixValue()
        {
            for (int chunk = 0; chunk < KeyMatrixLength / ChunkLength; chunk++)
            {
                byte[] report = Read(CmdKeyMatrix, (byte)chunk);
                if (report != null)
                    Array.Copy(report, 3, keyMatrix, chunk * ChunkLength, ChunkLength);
            }
        }

        public void SetKeyMatrixValue()
        {
            for (int chunk = 0; chunk < KeyMatrixLength / ChunkLength; chunk++)
                Send(CmdKeyMatrix, (byte)chunk, keyMatrix, chunk * ChunkLength, ChunkLength);
        }

        public byte GetByteInKeyMatrix(int index)
        {
            return keyMatrix[index];
        }

        public void updateKeyMatrixOneByte(int index, byte value)
        {
            keyMatrix[index] = value;
        }

        /// <summary>Takes the four initial bytes of the key at matrixIndex, for getInitByte.</summary>
        public void convertInitByte(int matrixIndex)
        {
            Array.Copy(initMatrix, matrixIndex * 4, initBytes, 0, 4);
        }

        public byte getInitByte(int index)
        {
            return initBytes[index];
        }

        public void ReadMacroContentFromFW(int macroIndex)
        {
            Array.Clear(macroContent, 0, MacroContentLength);
            for (int chunk = 0; chunk < MacroContentLength / ChunkLength; chunk++)
            {
                byte[] report = Read((byte)(CmdMacroContent + macroIndex), (byte)chunk);
                if (report != null)
                    Array.Copy(report, 3, macroContent, chunk * ChunkLength, ChunkLength);
            }
        }

        public byte GetByteInMacroContent(int index)
        {
            return macroContent[index];
        }

        /// <summary>
        /// Writes the macro's content (its "entry||entry||" text as UTF-8, zero-padded; longer text is cut at
        /// 1024 bytes) to the firmware slot macroIndex.
        /// </summary>
        public void SetMacroContentToFW(int macroIndex, string content)
        {
            byte[] slot = new byte[MacroContentLength];
            byte[] text = Encoding.UTF8.GetBytes(content ?? string.Empty);
            Array.Copy(text, slot, Math.Min(text.Length, MacroContentLength));

            for (int chunk = 0; chunk < MacroContentLength / ChunkLength; chunk++)
                Send((byte)(CmdMacroContent + macroIndex), (byte)chunk, slot, chunk * ChunkLength, ChunkLength);
        }

        public void SetBrightness(byte brightness)
        {
            Send(CmdBrightness, 0, new byte[] { brightness }, 0, 1);
        }

        public void SetLightEffect(byte effect, byte speed, byte brightness, byte color, byte direction, byte sync)
        {
            Send(CmdLightEffect, 0, new byte[] { effect, speed, brightness, color, direction, sync }, 0, 6);
        }

        public void SetLightEffect_LightBar(byte effect, byte speed, byte brightness, byte color, byte direction, byte sync)
        {
            Send(CmdLightBar, 0, new byte[] { effect, speed, brightness, color, direction, sync }, 0, 6);
        }

        public void SetLightEffect_LightBar_Peripherals(byte effect, byte speed, byte brightness, byte color, byte direction, byte sync)
        {
            Send(CmdLightBarPeripherals, 0, new byte[] { effect, speed, brightness, color, direction, sync }, 0, 6);
        }

        /// <summary>Zone colour report: zone in byte 2, then red, green, blue and brightness in bytes 3..6.</summary>
        public void SetZoneColors(int zone, int red, int green, int blue, int brightness)
        {
            Send(CmdZoneColor, (byte)zone, new byte[] { (byte)red, (byte)green, (byte)blue, (byte)brightness }, 0, 4);
        }

        /// <summary>Asks the device for a zone's colour report; GetZoneRgbValue reads its bytes.</summary>
        public void GetZoneColor(int zone)
        {
            zoneReport = Read(CmdZoneColor, (byte)zone) ?? new byte[ReportLength];
        }

        public int GetZoneRgbValue(int index)
        {
            return zoneReport[index];
        }
    }
}
