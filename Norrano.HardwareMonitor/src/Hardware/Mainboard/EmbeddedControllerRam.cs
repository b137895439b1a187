using Norrano.NB.Devices.USB.PowerDelivery;

namespace Norrano.HardwareMonitor.Hardware.Mainboard
{
    /// <summary>
    /// The RAM of the board's embedded controller, reached the way 005's PDFirmwareBase reaches it:
    /// the index pair 0x2E/0x2F behind the LPC ports 0x4E/0x4F of the port-I/O library (YccDrvv3).
    /// </summary>
    internal sealed class EmbeddedControllerRam : PDFirmwareBase
    {
        public EmbeddedControllerRam()
        {
            this.ECAddress = new PDIoPort
            {
                AddressPort = VAL_ECLPC_IO_ADDRESS,
                DataPort = VAL_ECLPC_IO_DATA,
            };
            this.InitDeviceBaseAddress();
        }

        /// <summary>
        /// True when the controller answers: its address port reads back the index written to it
        /// (false as well when the port-I/O library is missing).
        /// </summary>
        public bool IsPresent()
        {
            bool valid = false;
            this.ReadByte(0x2E, out valid);
            return valid;
        }

        public void Write(uint address, byte value)
        {
            this.IteWriteByte(address, value);
        }

        public byte Read(uint address)
        {
            return this.IteReadByte(address);
        }
    }
}
