/*
 * Supplies the register access and version reading shared by both firmware classes. A register
 * access writes the 16-bit register address, high byte then low, and then the data, all through an
 * indexed pair at 0x2E/0x2F. Each indexed write is itself two byte writes to the address and data
 * ports held in ECAddress. PDFirmwareHelp uses this to read the versions of controllers 0 and 1
 * with fixed 100 ms waits instead of polling. PDFirmwareVersion holds the raw version bytes with
 * compare, clone and text forms, PDIoPort holds the port pair, and PDECCommandTypes lists the
 * mailbox command bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Norrano
{
    namespace NB
    {
        namespace Devices
        {
            namespace USB
            {
                namespace PowerDelivery
                {
                    public class PDFirmwareHelp : PDFirmwareBase
                    {
                        /// <summary>
                        /// Sets the port pair first, because InitDeviceBaseAddress already performs
                        /// a register write through it.
                        /// </summary>
                        public PDFirmwareHelp() : base()
                        {
                            this.ECAddress = new PDIoPort
                            {
                                AddressPort = VAL_ECLPC_IO_ADDRESS,
                                DataPort = VAL_ECLPC_IO_DATA,
                            };
                            this.InitDeviceBaseAddress();
                        }

                        /// <summary>
                        /// Clears the caller's list and appends the version of each controller, 0
                        /// then 1, whose read produced bytes. The list therefore ends with zero,
                        /// one or two entries, each carrying its Index. A null list is ignored.
                        /// </summary>
                        public void GetVersion(ref List<PDFirmwareVersion> pCurrentPDFirmwareVersion)
                        {
                            PDFirmwareVersion currentPDFirmwareVersion = null;

                            if(pCurrentPDFirmwareVersion == null)
                            {
                                return;
                            }

                            if(pCurrentPDFirmwareVersion.Count > 0)
                            {
                                pCurrentPDFirmwareVersion.Clear();
                            }

                            for (int i = 0; i < 2; i++)
                            {
                                this.ReadFirmwareVersionFromDevice(i, out currentPDFirmwareVersion);
                                if(currentPDFirmwareVersion == null || currentPDFirmwareVersion.RawData == null || currentPDFirmwareVersion.RawData.Count == 0)
                                {
                                    continue;
                                }
                                else
                                {
                                    pCurrentPDFirmwareVersion.Add(currentPDFirmwareVersion);
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Every register operation goes through ECAddress, so a derived class must
                    /// assign it before its first access. The access methods are virtual, so a
                    /// derived class can replace the port transport.
                    /// </summary>
                    public class PDFirmwareBase
                    {
                        /// <summary>
                        /// Copied into ECAddress by both derived constructors; the values fit
                        /// UInt16 and are widened to UInt32 at the native call.
                        /// </summary>
                        public const int VAL_ECLPC_IO_ADDRESS = 0x4E;

                        public const int VAL_ECLPC_IO_DATA = 0x4F;


                        public PDIoPort ECAddress { get; protected set; }


                        /// <summary>
                        /// Writes 0x80 to register 0x1060; PDFirmwareHelp calls it once at
                        /// construction.
                        /// </summary>
                        protected void InitDeviceBaseAddress()
                        {
                            this.IteWriteByte(0x1060, 0x80);
                        }

                        /// <summary>
                        /// 取得目前的韌版版本
                        /// </summary>
                        protected void ReadFirmwareVersionFromDevice(int deviceIndex, out PDFirmwareVersion pFirmwareVersion)
                        {
                            byte btRegister = 0x00;
                            UInt32 register_address = 0x00;
                            string sMessage = string.Empty;
                            List<byte> versionBuffer = null;

                            pFirmwareVersion = null;
                            // Index 2 or more throws. A negative index passes this check and skips
                            // the selection write below.
                            if(deviceIndex >= 2)
                            {
                                throw new IndexOutOfRangeException();
                            }

                            versionBuffer = new List<byte>();

                            if (deviceIndex == 0)
                            {
                                IteWriteByte(0xCD0A, 0x40);
                            }
                            else if (deviceIndex == 1)
                            {
                                IteWriteByte(0xCD0A, 0x42);
                            }

                            // Same enter-flash order as the assistant: command 0 into 0xCD01, then
                            // 0x01 into 0xCD00. A single fixed 100 ms wait replaces polling, so a
                            // slower acknowledgement yields no version instead of a retry.
                            IteWriteByte(0xCD01, 0x00);
                            IteWriteByte(0xCD00, 0x01);
                            System.Threading.Thread.Sleep(100);
                            // 0xA0 is expected in 0xCD00 after entering flash, and 0xA1 in 0xCD02
                            // after the version command; failing either check leaves the buffer
                            // empty.
                            btRegister = IteReadByte(0xCD00);
                            if ((btRegister & 0xFF) == 0xA0)
                            {
                                IteWriteByte(0xCD01, 0x01);
                                IteWriteByte(0xCD02, 0x00);
                                System.Threading.Thread.Sleep(100);
                                btRegister = IteReadByte(0xCD02);
                                if ((btRegister & 0xFF) == 0xA1)
                                {
                                    for (uint i = 0; i < 8; i++)
                                    {
                                        register_address = (0xCD03 + i);
                                        btRegister = IteReadByte(register_address);
                                        versionBuffer.Add(btRegister);
                                    }
                                }
                            }

                            // The three mailbox registers are zeroed on every path, ending as
                            // ResetRegister would leave them, whether or not bytes were read.
                            IteWriteByte(0xCD00, 0x00);
                            IteWriteByte(0xCD01, 0x00);
                            IteWriteByte(0xCD02, 0x00);

                            // A version object is returned even on failure, with Index set and
                            // RawData empty; GetVersion drops such entries by their count.
                            pFirmwareVersion = new PDFirmwareVersion();
                            pFirmwareVersion.Index = deviceIndex;
                            for (int i = 0; i < versionBuffer.Count; i++)
                            {
                                pFirmwareVersion.RawData.Add(versionBuffer[i]);
                            }
                        }


                        /// <summary>
                        /// Polls 0xCD02 for exactly 0xA1 up to 100 times, sleeping 50 ms after each
                        /// miss. A timeout therefore takes about five seconds plus the reads, while
                        /// a hit on the first read returns at once.
                        /// </summary>
                        protected virtual bool WaitEcCommandIn()
                        {
                            bool blnResult = false;

                            for (int j = 0; j < 100; j++)
                            {
                                if ((this.IteReadByte(0xCD02) & 0xFF) == 0xA1)
                                {
                                    blnResult = true;
                                    break;
                                }
                                Thread.Sleep(50);
                            }

                            return blnResult;
                        }

                        /// <summary>
                        /// Reads the high byte at the given address and the low byte at the next
                        /// one: 0x12 then 0x34 gives 0x12 × 256 + 0x34 = 0x1234 (4660). The result
                        /// always lies between 0 and 65535.
                        /// </summary>
                        protected virtual int IteReadWord(UInt32 registerAddress)
                        {
                            byte btRegisterHighData = 0x00;
                            byte btRegisterLowData = 0x00;
                            int iResult = 0;

                            btRegisterHighData = IteReadByte(registerAddress);
                            btRegisterLowData = IteReadByte((registerAddress + 1));
                            iResult = ((btRegisterHighData * 256) + btRegisterLowData);

                            return (iResult);
                        }

                        /// <summary>
                        /// Selects index 0x11 and writes the address's high byte, then index 0x10
                        /// and the low byte, then index 0x12 and the value; for 0xCD0A the address
                        /// bytes are 0xCD then 0x0A. Bits above 16 of registerAddress are dropped
                        /// by the byte casts. WriteByte's result is ignored, so a failed port
                        /// access is not reported.
                        /// </summary>
                        protected virtual void IteWriteByte(UInt32 registerAddress, byte newValue)
                        {
                            byte btAddress = 0x00;

                            this.WriteByte(0x2E, 0x11);
                            btAddress = (byte)(registerAddress >> 8);
                            this.WriteByte(0x2F, btAddress);

                            this.WriteByte(0x2E, 0x10);
                            btAddress = (byte)registerAddress;
                            this.WriteByte(0x2F, btAddress);

                            this.WriteByte(0x2E, 0x12);
                            this.WriteByte(0x2F, newValue);
                        }


                        /// <summary>
                        /// Uses the same address sequence as IteWriteByte, then reads the value
                        /// through index 0x12 instead of writing it. The validity flag from
                        /// ReadByte is discarded, and an exception there yields 0.
                        /// </summary>
                        protected virtual byte IteReadByte(UInt32 registerAddress)
                        {
                            bool blnTempIsValid = false;
                            byte btAddress = 0x00;

                            this.WriteByte(0x2E, 0x11);
                            btAddress = (byte)(registerAddress >> 8);
                            this.WriteByte(0x2F, btAddress);

                            this.WriteByte(0x2E, 0x10);
                            btAddress = (byte)registerAddress;
                            this.WriteByte(0x2F, btAddress);

                            this.WriteByte(0x2E, 0x12);
                            return ((byte)(ReadByte(0x2F, out blnTempIsValid) & 0xFF));
                        }

                        /// <summary>
                        /// Writes the index to the address port, reads the data port, then reads
                        /// the address port back; valid is true only when that readback equals the
                        /// index. Any exception from the native calls is caught and gives 0 with
                        /// valid false.
                        /// </summary>
                        protected virtual byte ReadByte(byte register, out bool valid)
                        {
                            byte result = 0;

                            valid = false;
                            try
                            {
                                Win32.NativeYccV2X64Methods.gb_outp(this.ECAddress.AddressPort, register);
                                result = Win32.NativeYccV2X64Methods.gb_inp(this.ECAddress.DataPort);
                                valid = (register == Win32.NativeYccV2X64Methods.gb_inp(this.ECAddress.AddressPort));
                            }
                            catch
                            {
                                result = 0;
                                valid = false;
                            }

                            return (result);
                        }

                        /// <summary>
                        /// Same index-then-data pattern for a write, with the same address-port
                        /// readback check as its result; any exception gives false.
                        /// </summary>
                        protected virtual bool WriteByte(byte register, byte value)
                        {
                            bool valid = false;

                            try
                            {
                                Win32.NativeYccV2X64Methods.gb_outp(this.ECAddress.AddressPort, register);
                                Win32.NativeYccV2X64Methods.gb_outp(this.ECAddress.DataPort, value);
                                valid = (register == Win32.NativeYccV2X64Methods.gb_inp(this.ECAddress.AddressPort));
                            }
                            catch
                            {
                                valid = false;
                            }

                            return (valid);
                        }
                    }

                    /// <summary>
                    /// Index starts at -1, which the assistant's Write rejects, and RawData starts
                    /// as an empty list.
                    /// </summary>
                    public class PDFirmwareVersion : ICloneable
                    {
                        public PDFirmwareVersion()
                        {
                            this.Index = -1;
                            this.RawData = new List<byte>();
                        }


                        /// <summary>
                        /// Compares RawData only, not Index. Lists of different lengths differ, two
                        /// empty lists are equal, and otherwise the first unequal byte decides.
                        /// Both arguments and their RawData must be non-null, since they are
                        /// dereferenced without checks.
                        /// </summary>
                        public static bool IsSameVersion(PDFirmwareVersion version1, PDFirmwareVersion version2)
                        {
                            bool blnResult = false;
                            if (version1.RawData.Count != version2.RawData.Count)
                            {
                                return blnResult;
                            }

                            blnResult = true;
                            if (version1.RawData.Count == 0)
                            {
                                return blnResult;
                            }

                            for (int i = 0; i < version1.RawData.Count; i++)
                            {
                                if (version1.RawData[i] != version2.RawData[i])
                                {
                                    blnResult = false;
                                    break;
                                }
                            }

                            return blnResult;
                        }

                        /// <summary>
                        /// Set to the device index by both version reads; stays -1 for versions
                        /// built from an image file.
                        /// </summary>
                        public int Index { get; set; }

                        /// <summary>
                        /// Publicly replaceable; Text handles a null list, but IsSameVersion and
                        /// Clone expect one.
                        /// </summary>
                        public List<byte> RawData { get; set; }

                        public string Text
                        {
                            get
                            {
                                return (this.ToText(this.RawData));
                            }
                        }

                        /// <summary>
                        /// Copies Index and each byte into a new list, so later changes to the
                        /// clone's RawData do not reach the original.
                        /// </summary>
                        public object Clone()
                        {
                            PDFirmwareVersion newVersion = new PDFirmwareVersion();

                            newVersion.Index = this.Index;
                            for (int i = 0; i < this.RawData.Count; i++)
                            {
                                newVersion.RawData.Add(this.RawData[i]);
                            }

                            return (newVersion as object);
                        }


                        /// <summary>
                        /// Formats exactly eight bytes as hex in reverse order, in two groups:
                        /// bytes 01 02 03 04 05 06 07 08 give "0807-06-05 04030201". Any other
                        /// count, or a null or empty list, gives an empty string.
                        /// </summary>
                        private string ToText(List<byte> newRawData)
                        {
                            string sResult = string.Empty;
                            string sTextLine1 = string.Empty;
                            string sTextLine2 = string.Empty;

                            if (newRawData == null || newRawData.Count == 0)
                            {
                                return sResult;
                            }

                            if (newRawData.Count == 8)
                            {
                                sTextLine1 = string.Format("{0:X2}{1:X2}-{2:X2}-{3:X2}",
                                    newRawData[7],
                                    newRawData[6],
                                    newRawData[5],
                                    newRawData[4]);

                                sTextLine2 = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}",
                                    newRawData[3],
                                    newRawData[2],
                                    newRawData[1],
                                    newRawData[0]);

                                sResult = string.Format("{0} {1}", sTextLine1, sTextLine2);
                            }

                            return sResult;
                        }
                    }

                    /// <summary>
                    /// 描述Port的資訊
                    /// </summary>
                    public class PDIoPort : IEquatable<PDIoPort>, ICloneable
                    {
                        public UInt16 AddressPort { get; set; }

                        public UInt16 DataPort { get; set; }


                        public object Clone()
                        {
                            PDIoPort newIoPort = new PDIoPort();

                            newIoPort.AddressPort = this.AddressPort;
                            newIoPort.DataPort = this.DataPort;

                            return (newIoPort as object);
                        }

                        /// <summary>
                        /// Equal when both port numbers match; other must be non-null, since its
                        /// properties are read without a check.
                        /// </summary>
                        public bool Equals(PDIoPort other)
                        {
                            bool blnResult = false;
                            if (this.AddressPort != other.AddressPort)
                            {
                                return blnResult;
                            }
                            if (this.DataPort != other.DataPort)
                            {
                                return blnResult;
                            }
                            blnResult = true;

                            return blnResult;
                        }
                    }

                    /// <summary>
                    /// 描述EC Sub Command的定義
                    /// </summary>
                    internal enum PDECCommandTypes
                    {
                        /// <summary>
                        /// MailBox command 0x00: Enter Flash
                        /// </summary>
                        EnterFlash = 0x00,

                        /// <summary>
                        /// MailBox command 0x01: Read Chip ID/Revision ID
                        /// </summary>
                        ReadOuid = 0x01,


                        /// <summary>
                        /// MailBox command 0x02: Read Boot Status
                        /// </summary>
                        ReadBootStatus = 0x02,

                        /// <summary>
                        /// MailBox command 0x03: Erase Primary(New)
                        /// </summary>
                        EraseNewPoint = 0x03,

                        /// <summary>
                        /// MailBox command 0x04: Set Start Address
                        /// </summary>
                        SetStartAddress = 0x04,

                        /// <summary>
                        /// MailBox command 0x05: SPI Write
                        /// </summary>
                        Flashing = 0x05,

                        /// <summary>
                        /// MailBox command 0x06: Verity(Compate BUF 32Byte with FLASH)
                        /// </summary>
                        Verify = 0x06,

                        /// <summary>
                        /// MailBox command 0x07: Restore Primary(New)
                        /// </summary>
                        RestoreNewPoint = 0x07,

                        /// <summary>
                        /// MailBox command 0x08: Erase Again(Old)
                        /// </summary>
                        EraseOldPoint = 0x08,

                        /// <summary>
                        /// MailBox command 0x09: Reboot
                        /// </summary>
                        Reboot = 0x09,

                        /// <summary>
                        /// MailBox command 0x0a: Erase Offset Zone(Sector 127)
                        /// </summary>
                        EraseNewOffset = 0x0A,
                    }
                }
            }
        }
    }
}
