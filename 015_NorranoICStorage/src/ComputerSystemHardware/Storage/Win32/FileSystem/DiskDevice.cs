using System;
using System.Text;

namespace Norrano.ComputerSystemHardware.Storage.Win32.FileSystem
{
    /// <summary>
    /// One open handle on a disk or volume and the IOCTL blocks sent through it, laid out as the
    /// Windows headers define them (little-endian, byte offsets).
    /// </summary>
    internal sealed class DiskDevice : IDisposable
    {
        #region - Definition -

        public const int ATA_SECTOR_SIZE = 512;

        public const byte ATA_STATUS_ERROR = 0x01;

        public const byte ATA_COMMAND_IDENTIFY_DEVICE = 0xEC;
        public const byte ATA_COMMAND_SMART = 0xB0;
        public const byte ATA_SMART_READ_DATA = 0xD0;

        /// <summary>STORAGE_BUS_TYPE values.</summary>
        public const int BUS_TYPE_SCSI = 0x01;
        public const int BUS_TYPE_ATA = 0x03;
        public const int BUS_TYPE_USB = 0x07;
        public const int BUS_TYPE_SAS = 0x0A;
        public const int BUS_TYPE_SATA = 0x0B;
        public const int BUS_TYPE_NVME = 0x11;

        /// <summary>NVMe data requests through IOCTL_STORAGE_QUERY_PROPERTY.</summary>
        public const int NVME_DATA_TYPE_IDENTIFY = 1;
        public const int NVME_DATA_TYPE_LOG_PAGE = 2;
        public const int NVME_IDENTIFY_CNS_CONTROLLER = 1;
        public const int NVME_LOG_PAGE_HEALTH_INFO = 2;

        private const int STORAGE_DEVICE_PROPERTY = 0;
        private const int STORAGE_ADAPTER_PROTOCOL_SPECIFIC_PROPERTY = 49;
        private const int STORAGE_DEVICE_PROTOCOL_SPECIFIC_PROPERTY = 50;
        private const int PROTOCOL_TYPE_NVME = 3;
        private const int PROTOCOL_SPECIFIC_DATA_SIZE = 40;

        private const int SENDCMDINPARAMS_SIZE = 32;
        private const int SENDCMDOUTPARAMS_HEADER_SIZE = 16;

        private const ushort ATA_FLAGS_DRDY_REQUIRED = 0x01;
        private const ushort ATA_FLAGS_DATA_IN = 0x02;
        private const ushort ATA_FLAGS_DATA_OUT = 0x04;

        #endregion

        #region - Member -

        private IntPtr m_handle;

        #endregion

        #region - Construct/Destruct -

        private DiskDevice(IntPtr handle)
        {
            m_handle = handle;
        }

        /// <summary>
        /// Opens \\.\PhysicalDriveN for reading and writing; null when there is no such disk.
        /// </summary>
        public static DiskDevice OpenPhysicalDrive(int physicalAddress)
        {
            return Open(string.Format(@"\\.\PhysicalDrive{0}", physicalAddress), NativeMethods.GENERIC_READ | NativeMethods.GENERIC_WRITE);
        }

        /// <summary>
        /// Opens the volume \\.\X: without access rights, enough to ask for its disk number.
        /// </summary>
        public static DiskDevice OpenVolume(char driveLetter)
        {
            return Open(string.Format(@"\\.\{0}:", driveLetter), 0);
        }

        private static DiskDevice Open(string path, uint access)
        {
            IntPtr handle = NativeMethods.CreateFile(path, access, NativeMethods.FILE_SHARE_READ | NativeMethods.FILE_SHARE_WRITE, IntPtr.Zero, NativeMethods.OPEN_EXISTING, 0, IntPtr.Zero);

            if (handle == IntPtr.Zero || handle == NativeMethods.INVALID_HANDLE_VALUE)
            {
                return null;
            }

            return new DiskDevice(handle);
        }

        public void Dispose()
        {
            if (m_handle != IntPtr.Zero)
            {
                NativeMethods.CloseHandle(m_handle);
                m_handle = IntPtr.Zero;
            }
        }

        #endregion

        #region - Method -

        private bool Control(uint code, byte[] input, byte[] output)
        {
            int nReturned = 0;

            return NativeMethods.DeviceIoControl(m_handle, code, input, input == null ? 0 : input.Length, output, output == null ? 0 : output.Length, out nReturned, IntPtr.Zero);
        }

        /// <summary>
        /// STORAGE_DEVICE_DESCRIPTOR: the bus type and the product, revision and serial strings.
        /// </summary>
        public bool QueryDeviceDescriptor(out int busType, out string productId, out string productRevision, out string serialNumber)
        {
            byte[] query = new byte[12];
            byte[] descriptor = new byte[1024];

            busType = 0;
            productId = string.Empty;
            productRevision = string.Empty;
            serialNumber = string.Empty;

            WriteInt32(query, 0, STORAGE_DEVICE_PROPERTY);

            if (!Control(NativeMethods.IOCTL_STORAGE_QUERY_PROPERTY, query, descriptor))
            {
                return false;
            }

            productId = ReadOffsetString(descriptor, BitConverter.ToInt32(descriptor, 12));
            productRevision = ReadOffsetString(descriptor, BitConverter.ToInt32(descriptor, 16));
            serialNumber = ReadOffsetString(descriptor, BitConverter.ToInt32(descriptor, 20));
            busType = BitConverter.ToInt32(descriptor, 24);

            return true;
        }

        /// <summary>
        /// STORAGE_DEVICE_NUMBER of a volume: the number of the disk it lies on, or -1.
        /// </summary>
        public int GetDeviceNumber()
        {
            byte[] number = new byte[12];

            if (!Control(NativeMethods.IOCTL_STORAGE_GET_DEVICE_NUMBER, null, number))
            {
                return -1;
            }

            return BitConverter.ToInt32(number, 4);
        }

        /// <summary>
        /// One 512-byte sector through SMART_RCV_DRIVE_DATA: IDENTIFY DEVICE (0xEC) or a SMART
        /// command (0xB0 with its feature, e.g. 0xD0 READ DATA); null when the drive refuses.
        /// </summary>
        public byte[] ReceiveDriveData(byte command, byte feature)
        {
            byte[] input = new byte[SENDCMDINPARAMS_SIZE];
            byte[] output = new byte[SENDCMDOUTPARAMS_HEADER_SIZE + ATA_SECTOR_SIZE];
            byte[] sector = null;

            WriteInt32(input, 0, ATA_SECTOR_SIZE);
            input[4] = feature;
            input[5] = 1;
            input[6] = 1;
            input[9] = 0xA0;
            input[10] = command;

            // A SMART command carries its signature in the cylinder registers.
            if (command == ATA_COMMAND_SMART)
            {
                input[7] = 0x4F;
                input[8] = 0xC2;
            }

            if (!Control(NativeMethods.SMART_RCV_DRIVE_DATA, input, output))
            {
                return null;
            }

            // DRIVERSTATUS.bDriverError
            if (output[4] != 0)
            {
                return null;
            }

            sector = new byte[ATA_SECTOR_SIZE];
            Array.Copy(output, SENDCMDOUTPARAMS_HEADER_SIZE, sector, 0, ATA_SECTOR_SIZE);

            return sector;
        }

        /// <summary>
        /// NVMe identify data or a log page through the protocol-specific storage property; null when
        /// the drive refuses.
        /// </summary>
        public byte[] QueryNvmeData(int dataType, int requestValue, int dataLength)
        {
            int nHeader = 8 + PROTOCOL_SPECIFIC_DATA_SIZE;
            byte[] buffer = new byte[nHeader + dataLength];
            byte[] data = null;

            WriteInt32(buffer, 0, dataType == NVME_DATA_TYPE_IDENTIFY ? STORAGE_ADAPTER_PROTOCOL_SPECIFIC_PROPERTY : STORAGE_DEVICE_PROTOCOL_SPECIFIC_PROPERTY);
            WriteInt32(buffer, 8, PROTOCOL_TYPE_NVME);
            WriteInt32(buffer, 12, dataType);
            WriteInt32(buffer, 16, requestValue);
            WriteInt32(buffer, 24, PROTOCOL_SPECIFIC_DATA_SIZE);
            WriteInt32(buffer, 28, dataLength);

            if (!Control(NativeMethods.IOCTL_STORAGE_QUERY_PROPERTY, buffer, buffer))
            {
                return null;
            }

            data = new byte[dataLength];
            Array.Copy(buffer, 8 + BitConverter.ToInt32(buffer, 24), data, 0, dataLength);

            return data;
        }

        /// <summary>
        /// One ATA command through IOCTL_ATA_PASS_THROUGH (ATA_PASS_THROUGH_EX with the data right
        /// after it). taskFile is the 8-byte current task file (features, sector count, LBA low, mid,
        /// high, device, command); dataOut, when given, is sent to the drive. True when the call
        /// worked and the returned status has no error bit.
        /// </summary>
        public bool SendAtaCommand(byte[] taskFile, byte[] dataOut, int timeoutSeconds)
        {
            // DataBufferOffset is a ULONG_PTR, so it and the task files after it move with the
            // pointer size: 48 bytes on 64-bit Windows, 40 on 32-bit.
            int nBufferOffsetField = IntPtr.Size == 8 ? 24 : 20;
            int nCurrentTaskFile = nBufferOffsetField + IntPtr.Size + 8;
            int nHeader = nCurrentTaskFile + 8;
            int nData = dataOut == null ? 0 : dataOut.Length;
            byte[] buffer = new byte[nHeader + nData];

            WriteInt16(buffer, 0, (ushort)nHeader);
            WriteInt16(buffer, 2, (ushort)(ATA_FLAGS_DRDY_REQUIRED | (nData > 0 ? ATA_FLAGS_DATA_OUT : 0)));
            WriteInt32(buffer, 8, nData);
            WriteInt32(buffer, 12, timeoutSeconds);
            WriteInt32(buffer, nBufferOffsetField, nHeader);
            Array.Copy(taskFile, 0, buffer, nCurrentTaskFile, 8);

            if (nData > 0)
            {
                Array.Copy(dataOut, 0, buffer, nHeader, nData);
            }

            if (!Control(NativeMethods.IOCTL_ATA_PASS_THROUGH, buffer, buffer))
            {
                return false;
            }

            // The status register comes back where the command was.
            return (buffer[nCurrentTaskFile + 6] & ATA_STATUS_ERROR) == 0;
        }

        #endregion

        #region - Helper -

        private static void WriteInt16(byte[] buffer, int offset, ushort value)
        {
            buffer[offset] = (byte)value;
            buffer[offset + 1] = (byte)(value >> 8);
        }

        private static void WriteInt32(byte[] buffer, int offset, int value)
        {
            for (int i = 0; i < 4; i++)
            {
                buffer[offset + i] = (byte)(value >> (8 * i));
            }
        }

        /// <summary>
        /// The NUL-terminated text at an offset of the descriptor, trimmed; empty for offset 0.
        /// </summary>
        private static string ReadOffsetString(byte[] buffer, int offset)
        {
            int nEnd = offset;

            if (offset <= 0 || offset >= buffer.Length)
            {
                return string.Empty;
            }

            while (nEnd < buffer.Length && buffer[nEnd] != 0)
            {
                nEnd++;
            }

            return Encoding.ASCII.GetString(buffer, offset, nEnd - offset).Trim();
        }

        #endregion
    }
}
