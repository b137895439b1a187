/*
 * Drives a firmware update of one of two power-delivery controllers through a register mailbox
 * reached by the indexed port writes of the base class. Write checks its input, selects the
 * device, enters flash mode and reads the device's 8-byte version; if that equals the version
 * bytes inside the image, the mailbox is cleared and nothing is written. Otherwise fixed commands
 * run in order, the image is streamed in 32-byte packets before verification, and the device is
 * rebooted. Each mailbox step writes a command byte, clears the status register and polls it,
 * resetting the mailbox on timeout. PDFirmwareBinary extracts version bytes and an additive
 * checksum from an image file.
 */
using System;

using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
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
                    /// <summary>
                    /// Holds a copy of the target version whose Index picks the controller, and
                    /// throws at the first failed step of an update; no earlier step is undone when
                    /// a later one throws.
                    /// </summary>
                    public class PDFirmwareAssistant : PDFirmwareBase
                    {
                        /// <summary>
                        /// Attempts per mailbox command and per 32-byte packet. A failed command
                        /// attempt can spend about five seconds polling in WaitEcCommandIn, so
                        /// three failures of one command cost roughly fifteen seconds.
                        /// </summary>
                        private const int VAL_MAX_RETRY_COUNT = 3;

                        /// <summary>
                        /// The port pair must be set before any register access, because every byte
                        /// read or write in the base class goes through ECAddress. The version is
                        /// cloned, so later changes to the caller's object do not change which
                        /// device is targeted.
                        /// </summary>
                        public PDFirmwareAssistant(PDFirmwareVersion targetFirmwareVersion) : base()
                        {
                            this.ECAddress = new PDIoPort
                            {
                                AddressPort = VAL_ECLPC_IO_ADDRESS,
                                DataPort = VAL_ECLPC_IO_DATA,
                            };
                            this.Info = (PDFirmwareVersion)targetFirmwareVersion.Clone();
                        }

                        /// <summary>
                        /// Index 0 or 1 selects the controller, and Write rejects a null value or a
                        /// negative Index. The same Index is stamped on the version read back from
                        /// the device.
                        /// </summary>
                        public PDFirmwareVersion Info { get; set; }

                        /// <summary>
                        /// All preconditions are checked before any hardware access, and an empty
                        /// image returns quietly without writing a register.
                        /// </summary>
                        public void Write(string newBinaryFilePath)
                        {
                            byte[] rawBuffer = null;
                            PDFirmwareVersion pCurrentPDFirmwareVersion = null;
                            Stopwatch sw = null;

                            // IsNullOrWhiteSpace already covers null and empty strings, so any
                            // blank path throws here.
                            if (string.IsNullOrEmpty(newBinaryFilePath) || string.IsNullOrWhiteSpace(newBinaryFilePath))
                            {
                                throw new ArgumentException();
                            }

                            if (!File.Exists(newBinaryFilePath))
                            {
                                throw new FileNotFoundException();
                            }

                            // An Index of 2 or more passes this check; it skips device selection
                            // below but the update sequence still runs.
                            if (Info == null || Info.Index < 0)
                            {
                                throw new ArgumentException();
                            }

                            /// 取得讀取的韌體資訊
                            rawBuffer = File.ReadAllBytes(newBinaryFilePath);
                            // A zero-length file returns before device selection, so the
                            // controller sees no register write at all.
                            if(rawBuffer.Count() == 0)
                            {
                                return;
                            }

                            /// 指向要寫入的裝置
                            if (Info.Index == 0)
                            {
                                // Register 0xCD0A takes 0x40 for the first controller and 0x42 for
                                // the second; any other Index skips this write entirely.
                                IteWriteByte(0xCD0A, 0x40);
                            }
                            else if (Info.Index == 1)
                            {
                                IteWriteByte(0xCD0A, 0x42);
                            }

                            sw = Stopwatch.StartNew();
                            // The version read below reuses the mailbox only after this handshake
                            // succeeds, and a failure here throws before any erase command is
                            // sent.
                            if (EnterFlash() == false)
                            {
                                throw new InvalidOperationException("EnterFlash is failed.");
                            }
                            // Reads the device's eight version bytes; a timeout throws before the
                            // image file is parsed a second time.
                            if (ReadFirmwareVersionFromDevice(out pCurrentPDFirmwareVersion) == false)
                            {
                                throw new InvalidOperationException("ReadOuid is failed.");
                            }

                            /// 判斷選擇的韌體是否與裝置韌體的版本相同
                            PDFirmwareBinary newBinary = new PDFirmwareBinary(newBinaryFilePath);
                            // IsSameVersion compares byte counts first, so an image shorter than
                            // 0xA6 bytes never matches: a 160-byte file yields only the two bytes
                            // at 0x9E and 0x9F against the device's eight, and flashing proceeds.
                            // On a match, the three mailbox registers are zeroed before returning,
                            // undoing the enter-flash writes.
                            if (PDFirmwareVersion.IsSameVersion(newBinary.Version, pCurrentPDFirmwareVersion))
                            {
                                /// 清除暫存器
                                this.ResetRegister();
                                return;
                            }

                            /// 開始執行韌體升級的流程
                            if (SendCommand(PDECCommandTypes.ReadBootStatus, VAL_MAX_RETRY_COUNT) == false)
                            {
                                throw new InvalidOperationException("ReadBootStatus is failed.");
                            }

                            // From here the erase of the new area and the offset zone, then
                            // start-address setup, run strictly in this order, each retried up to
                            // three times, before any packet is written.
                            if (SendCommand(PDECCommandTypes.EraseNewPoint, VAL_MAX_RETRY_COUNT) == false)
                            {
                                throw new InvalidOperationException("EraseNewPoint is failed.");
                            }

                            if (SendCommand(PDECCommandTypes.EraseNewOffset, VAL_MAX_RETRY_COUNT) == false)
                            {
                                throw new InvalidOperationException("EraseNewOffset is failed.");
                            }

                            // The byte written is the enum value 0x04, sent through the generic
                            // SendCommand.
                            if (SendCommand(PDECCommandTypes.SetStartAddress, VAL_MAX_RETRY_COUNT) == false)
                            {
                                throw new InvalidOperationException("SetStartAddress is failed.");
                            }

                            sw.Restart();
                            // Packet writes run only after the start address is set. Each packet
                            // goes to the data window with command 0x05, and the first packet that
                            // fails three times aborts the update with this exception.
                            if (FlashFirmware(rawBuffer) == false)
                            {
                                throw new InvalidOperationException("FlashFirmware is failed.");
                            }
                            sw.Restart();
                            // Verify, restore, erase of the old area and reboot follow only after
                            // every packet was accepted; a throw at any of these leaves the later
                            // steps unsent.
                            if (SendCommand(PDECCommandTypes.Verify, VAL_MAX_RETRY_COUNT) == false)
                            {
                                throw new InvalidOperationException("Verify is failed.");
                            }

                            if (SendCommand(PDECCommandTypes.RestoreNewPoint, VAL_MAX_RETRY_COUNT) == false)
                            {
                                throw new InvalidOperationException("RestoreNewPoint is failed.");
                            }

                            if (SendCommand(PDECCommandTypes.EraseOldPoint, VAL_MAX_RETRY_COUNT) == false)
                            {
                                throw new InvalidOperationException("EraseOldPoint is failed.");
                            }

                            if (SendCommand(PDECCommandTypes.Reboot, VAL_MAX_RETRY_COUNT) == false)
                            {
                                throw new InvalidOperationException("Reboot is failed.");
                            }
                        }

                        /// <summary>
                        /// Zeroes 0xCD00, 0xCD01 and 0xCD02, the three registers the mailbox
                        /// handshake writes. Every helper calls it after a timeout, and Write calls
                        /// it when the versions already match.
                        /// </summary>
                        private void ResetRegister()
                        {
                            IteWriteByte(0xCD00, 0x00);
                            IteWriteByte(0xCD01, 0x00);
                            IteWriteByte(0xCD02, 0x00);
                        }

                        /// <summary>
                        /// Puts command byte 0 into 0xCD01 before setting 0xCD00 to 0x01, the same
                        /// order the base class version read uses. Success means the status
                        /// register showed 0xA1 within the polling window; a timeout resets the
                        /// mailbox and returns false.
                        /// </summary>
                        private bool EnterFlash()
                        {
                            bool blnResult = false;
                            string sMessage = string.Empty;

                            IteWriteByte(0xCD01, 0x00);
                            IteWriteByte(0xCD00, 0x01);
                            sMessage = string.Format("Enter Flash: ");
                            if (WaitEcCommandIn() == false)
                            {
                                this.ResetRegister();
                                sMessage += "Ack ok";
                            }
                            else
                            {
                                sMessage += "Ack ok";
                                blnResult = true;
                            }

                            return blnResult;
                        }

                        /// <summary>
                        /// Sends command 0x01 and, once the status register shows 0xA1, reads eight
                        /// bytes into a new version tagged with Info.Index. Unlike the base class
                        /// read, it does no device selection or enter-flash step and polls instead
                        /// of sleeping, so it relies on EnterFlash having just succeeded. On
                        /// timeout the out value stays null.
                        /// </summary>
                        private bool ReadFirmwareVersionFromDevice(out PDFirmwareVersion pFirmwareVersion)
                        {
                            bool blnResult = false;
                            byte btRegister = 0x00;
                            UInt32 register_address = 0x00;
                            string sMessage = string.Empty;

                            pFirmwareVersion = null;
                            IteWriteByte(0xCD01, 0x01);
                            IteWriteByte(0xCD02, 0x00);
                            sMessage = string.Format("Read Ouid: ");
                            if (WaitEcCommandIn() == false)
                            {
                                this.ResetRegister();
                                sMessage += "Failed";
                            }
                            else
                            {
                                pFirmwareVersion = new PDFirmwareVersion();
                                // i runs from 0 to 7, giving addresses 0xCD03 through 0xCD0A; the
                                // last of these is the register Write used to select the device.
                                for (uint i = 0; i < 8; i++)
                                {
                                    register_address = (0xCD03 + i);
                                    btRegister = IteReadByte(register_address);
                                    pFirmwareVersion.RawData.Add(btRegister);
                                }
                                pFirmwareVersion.Index = this.Info.Index;
                                sMessage += "Ok";
                                blnResult = true;
                            }

                            return blnResult;
                        }

                        /// <summary>
                        /// Sends command byte 0x02 and reports whether 0xA1 appeared in the status
                        /// register; Write issues the same byte through SendCommand with
                        /// ReadBootStatus.
                        /// </summary>
                        private bool CheckBootStatusReady()
                        {
                            bool blnResult = false;
                            string sMessage = string.Empty;

                            IteWriteByte(0xCD01, 0x02);
                            IteWriteByte(0xCD02, 0x00);
                            sMessage = string.Format("Read boot status: ");
                            if (WaitEcCommandIn() == false)
                            {
                                this.ResetRegister();
                                sMessage += "failed.";
                            }
                            else
                            {
                                sMessage += "ok";
                                blnResult = true;
                            }

                            return blnResult;
                        }

                        /// <summary>
                        /// Sends command byte 0x03, the value of PDECCommandTypes.EraseNewPoint,
                        /// with the usual poll and reset-on-timeout handling.
                        /// </summary>
                        private bool EraseNewPoint()
                        {
                            bool blnResult = false;
                            string sMessage = string.Empty;

                            IteWriteByte(0xCD01, 0x03);
                            IteWriteByte(0xCD02, 0x00);
                            sMessage = string.Format("Erase new point: ");
                            if (WaitEcCommandIn() == false)
                            {
                                this.ResetRegister();
                                sMessage += "failed";
                            }
                            else
                            {
                                sMessage += "ok";
                                blnResult = true;
                            }

                            return blnResult;
                        }

                        /// <summary>
                        /// Sends command byte 0x0A, the value of PDECCommandTypes.EraseNewOffset,
                        /// and resets the mailbox on timeout.
                        /// </summary>
                        private bool EraseNewOffset()
                        {
                            bool blnResult = false;
                            string sMessage = string.Empty;

                            IteWriteByte(0xCD01, 0x0A);
                            IteWriteByte(0xCD02, 0x00);
                            sMessage = string.Format("Erase new offset: ");
                            if (WaitEcCommandIn() == false)
                            {
                                this.ResetRegister();
                                sMessage += "failed";
                            }
                            else
                            {
                                sMessage += "ok";
                                blnResult = true;
                            }

                            return blnResult;
                        }

                        /// <summary>
                        /// Writes command byte 0x0A to 0xCD01, clears 0xCD02 and polls for 0xA1,
                        /// resetting the mailbox on timeout.
                        /// </summary>
                        private bool SetStartAddress()
                        {
                            bool blnResult = false;
                            string sMessage = string.Empty;

                            IteWriteByte(0xCD01, 0x0A);
                            IteWriteByte(0xCD02, 0x00);
                            sMessage = string.Format("Erase new offset: ");
                            if (WaitEcCommandIn() == false)
                            {
                                this.ResetRegister();
                                sMessage += "failed";
                            }
                            else
                            {
                                sMessage += "ok";
                                blnResult = true;
                            }

                            return blnResult;
                        }

                        /// <summary>
                        /// Splits the image into 32-byte packets and writes them in order. For
                        /// example, a 65536-byte file gives 2048 packets, and a 70-byte file gives
                        /// three, the last one six bytes. Returns false for an
                        /// empty buffer, for a buffer shorter than 32 bytes, or when any packet
                        /// fails all its retries. Packets after a failed one are never sent.
                        /// </summary>
                        private bool FlashFirmware(byte[] rawBuffer)
                        {
                            bool blnResult = false;
                            bool blnRetCheckWrite = false;
                            int nTotalPacketCount = 0;
                            List<byte> packetWriteDataBuffer = null;

                            if (rawBuffer.Count() == 0)
                            {
                                return blnResult;
                            }

                            // Rounds up: (70 + 31) / 32 = 3 and (64 + 31) / 32 = 2, so a partial
                            // final packet still gets its own write.
                            nTotalPacketCount = ((rawBuffer.Count() + 31) / 32);
                            if (rawBuffer.Count() < 32)
                            {
                                return blnResult;
                            }

                            blnResult = true;
                            // One list is reused for every packet; CopyRawBuffer clears it before
                            // refilling, so no bytes carry over from the previous packet.
                            packetWriteDataBuffer = new List<byte>();
                            for (int i = 0; i < nTotalPacketCount; i++)
                            {
                                this.CopyRawBuffer(rawBuffer, i, ref packetWriteDataBuffer);

                                // Up to three attempts per packet, with a 100 ms pause after each
                                // failed one, including the last. A packet that never succeeds
                                // costs three chunk writes plus 300 ms on top of their polling
                                // time.
                                for (int j = 0; j < VAL_MAX_RETRY_COUNT; j++)
                                {
                                    blnRetCheckWrite = FlashFirmwareChunk32(packetWriteDataBuffer);
                                    if (blnRetCheckWrite == true)
                                    {
                                        break;
                                    }
                                    Thread.Sleep(100);
                                }

                                if (blnRetCheckWrite == false)
                                {
                                    blnResult = false;
                                    break;
                                }
                            }

                            return blnResult;
                        }

                        /// <summary>
                        /// Copies the packet byte by byte into the data window starting at 0xCD22,
                        /// so a full packet fills 0xCD22 through 0xCD41, then issues command 0x05
                        /// and polls. An empty list or one over 32 bytes returns false without
                        /// touching the device. A short final packet writes nothing past its own
                        /// length.
                        /// </summary>
                        private bool FlashFirmwareChunk32(List<byte> rawBuffer)
                        {
                            bool blnResult = false;
                            UInt32 register_addr = 0x00;
                            int data_byte_count = 0;
                            string sMessage = string.Empty;

                            if (rawBuffer.Count == 0)
                            {
                                return blnResult;
                            }

                            data_byte_count = rawBuffer.Count;
                            if (data_byte_count > 32)
                            {
                                return blnResult;
                            }

                            for (int i = 0; i < data_byte_count; i++)
                            {
                                // For i = 31 the address is 0xCD22 + 0x1F = 0xCD41, the last
                                // register a full packet reaches.
                                register_addr = (uint)(0xCD22 + i);
                                IteWriteByte(register_addr, rawBuffer[i]);
                            }

                            /// 執行韌體升級用指令
                            IteWriteByte(0xCD01, 0x05);
                            IteWriteByte(0xCD02, 0x00);
                            if (WaitEcCommandIn() == false)
                            {
                                this.ResetRegister();
                            }
                            else
                            {
                                blnResult = true;
                            }

                            return blnResult;
                        }


                        /// <summary>
                        /// Walks the same packet split as FlashFirmware and compares each copied
                        /// packet with the source. The comparison results are not collected, and
                        /// the method returns true whenever at least one full packet exists.
                        /// </summary>
                        private bool TestCopyRawBuffer(byte[] rawBuffer)
                        {
                            bool blnResult = false;
                            int nTotalPacketCount = 0;
                            List<byte> packetWriteDataBuffer = null;

                            if (rawBuffer.Count() == 0)
                            {
                                return blnResult;
                            }

                            nTotalPacketCount = ((rawBuffer.Count() + 31) / 32);
                            if (rawBuffer.Count() < 32)
                            {
                                return blnResult;
                            }

                            blnResult = true;
                            packetWriteDataBuffer = new List<byte>();
                            // Runs over the same packet count as FlashFirmware, so it exercises
                            // the same copy boundaries without any register access.
                            for (int i = 0; i < nTotalPacketCount; i++)
                            {
                                this.CopyRawBuffer(rawBuffer, i, ref packetWriteDataBuffer);
                                this.CompareRawBuffer(rawBuffer, i, packetWriteDataBuffer);
                            }

                            return blnResult;
                        }


                        /// <summary>
                        /// Refills the destination with packet number sourceRawSectionIndex: the
                        /// start offset is index × 32, and up to 32 bytes are copied, stopping at
                        /// the end of the source. For a 70-byte image, index 2 starts at 64 and
                        /// copies bytes 64 to 69. A null destination is left alone, and a null or
                        /// empty source leaves it cleared. A negative index is treated as 0, and an
                        /// index past the end leaves it empty.
                        /// </summary>
                        private void CopyRawBuffer(byte[] sourceRawBuffer, int sourceRawSectionIndex, ref List<byte> destinationRawBuffer)
                        {
                            int nCopyIndex = 0;
                            int nTotalCount = 0;
                            int nCopyStartIndex = 0;

                            if (destinationRawBuffer == null)
                            {
                                return;
                            }

                            if (destinationRawBuffer.Count > 0)
                            {
                                destinationRawBuffer.Clear();
                            }

                            if (sourceRawBuffer == null || sourceRawBuffer.Count() == 0)
                            {
                                return;
                            }

                            nTotalCount = sourceRawBuffer.Count();
                            if (sourceRawSectionIndex > 0)
                            {
                                nCopyStartIndex = (sourceRawSectionIndex * 32);
                            }

                            if (nCopyStartIndex < nTotalCount)
                            {
                                for (int i = 0; i < 32; i++)
                                {
                                    nCopyIndex = nCopyStartIndex + i;
                                    // continue rather than break, but once one index passes the
                                    // end every later one does too, so the result is the same.
                                    if (nCopyIndex >= nTotalCount)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        destinationRawBuffer.Add(sourceRawBuffer[nCopyIndex]);
                                    }
                                }
                            }
                        }

                        /// <summary>
                        /// True only when all 32 positions of the packet match the source. For a
                        /// 70-byte image, packet 2 matches bytes 64 to 69 and then fails at i = 6,
                        /// because the source index reaches the end. That end check runs before the
                        /// target is indexed, so a target of exactly the remaining length is not
                        /// read past its end. Null or empty inputs give false, and a start beyond
                        /// the source gives true.
                        /// </summary>
                        private bool CompareRawBuffer(byte[] sourceRawBuffer, int sourceRawSectionIndex, List<byte> targetRawBuffer)
                        {
                            bool blnIsSame = false;
                            int nSourceRawIndex = 0;
                            int nTotalCount = 0;
                            int nCompareIndex = 0;

                            if (sourceRawBuffer == null || sourceRawBuffer.Count() == 0)
                            {
                                return blnIsSame;
                            }

                            if (targetRawBuffer == null || targetRawBuffer.Count == 0)
                            {
                                return blnIsSame;
                            }

                            nTotalCount = sourceRawBuffer.Count();
                            blnIsSame = true;
                            if (sourceRawSectionIndex > 0)
                            {
                                nCompareIndex = (sourceRawSectionIndex * 32);
                            }

                            if (nCompareIndex < nTotalCount)
                            {
                                for (int i = 0; i < 32; i++)
                                {
                                    nSourceRawIndex = nCompareIndex + i;
                                    if (nSourceRawIndex >= nTotalCount || targetRawBuffer[i] != sourceRawBuffer[nSourceRawIndex])
                                    {
                                        blnIsSame = false;
                                        break;
                                    }
                                }
                            }

                            return blnIsSame;
                        }


                        /// <summary>
                        /// 執行韌體寫入流程
                        /// </summary>
                        private bool SendCommand(PDECCommandTypes newCommand, int retryCommandCount)
                        {
                            bool blnResult = false;

                            // Retries immediately with no pause, since each attempt already polls
                            // for up to about five seconds. A count of zero or less returns false
                            // without sending anything.
                            for (int i = 0; i < retryCommandCount; i++)
                            {
                                blnResult = SendCommand(newCommand);
                                if (blnResult == true)
                                {
                                    break;
                                }
                            }

                            return blnResult;
                        }

                        /// <summary>
                        /// 執行韌體寫入流程
                        /// </summary>
                        private bool SendCommand(PDECCommandTypes newCommand)
                        {
                            bool blnResult = false;
                            byte btECCommand = 0x00;
                            string sMessage = string.Empty;

                            // The enum value is the byte written to 0xCD01, so renumbering a
                            // PDECCommandTypes member changes what the controller receives.
                            btECCommand = (byte)newCommand;
                            IteWriteByte(0xCD01, btECCommand);
                            IteWriteByte(0xCD02, 0x00);
                            sMessage = string.Format("{0}: ", newCommand.ToString());
                            // Status 0xA1 in 0xCD02 is the acknowledgement; on timeout all three
                            // mailbox registers are zeroed before false is returned.
                            if (WaitEcCommandIn() == false)
                            {
                                this.ResetRegister();
                                sMessage += "failed";

                            }
                            else
                            {
                                sMessage += "ok";
                                blnResult = true;
                            }

                            return blnResult;
                        }
                    }

                    /// <summary>
                    /// Reads an image file once at construction and keeps its path, its file info,
                    /// the eight bytes at offsets 0x9E to 0xA5 as a version, and a 16-bit sum of
                    /// all bytes. A blank path leaves everything empty with Version null. A missing
                    /// file keeps the path but leaves Info and Version null and Checksum zero.
                    /// </summary>
                    public class PDFirmwareBinary
                    {
                        private PDFirmwareVersion m_binFirmwareVersion;

                        public PDFirmwareBinary(string newBinaryFilePath)
                        {
                            ushort usChecksum = 0x00;
                            byte[] fileRawData = null;
                            List<byte> versionRawData = null;

                            // All outputs are reset first, so each early return below leaves these
                            // empty values in place.
                            m_binFirmwareVersion = null;

                            this.FilePath = string.Empty;
                            this.Info = null;
                            this.Checksum = 0x00;

                            if (string.IsNullOrEmpty(newBinaryFilePath) || string.IsNullOrWhiteSpace(newBinaryFilePath))
                            {
                                return;
                            }
                            this.FilePath = newBinaryFilePath;

                            if (File.Exists(newBinaryFilePath) == false)
                            {
                                return;
                            }
                            this.Info = new FileInfo(newBinaryFilePath);

                            fileRawData = File.ReadAllBytes(newBinaryFilePath);

                            versionRawData = new List<byte>();
                            this.ParseVersionRawData(fileRawData, ref versionRawData);

                            m_binFirmwareVersion = new PDFirmwareVersion();
                            // The copied version keeps the constructor's Index of -1;
                            // IsSameVersion compares only RawData, so this does not prevent a
                            // match with a device version.
                            for (int i = 0; i < versionRawData.Count; i++)
                            {
                                m_binFirmwareVersion.RawData.Add(versionRawData[i]);
                            }

                            this.ToChecksum(fileRawData, out usChecksum);
                            this.Checksum = usChecksum;
                        }

                        public string FilePath { get; private set; }

                        public FileInfo Info { get; private set; }

                        /// <summary>
                        /// Null when the path was blank or the file missing; Write passes it
                        /// straight to IsSameVersion.
                        /// </summary>
                        public PDFirmwareVersion Version
                        {
                            get
                            {
                                return (m_binFirmwareVersion);
                            }
                        }

                        public UInt16 Checksum { get; private set; }


                        /// <summary>
                        /// Clears the list, then takes up to eight bytes starting at offset 0x9E
                        /// and skips bytes past the end. A 0xA0-byte file gives two bytes, and a
                        /// file of 0x9E bytes or fewer gives none.
                        /// </summary>
                        private void ParseVersionRawData(byte[] rawBuffer, ref List<byte> pVersionRawData)
                        {
                            int nTotalCount = 0;
                            int nCopyIndex = 0;

                            if (pVersionRawData == null)
                            {
                                return;
                            }

                            if (pVersionRawData.Count > 0)
                            {
                                pVersionRawData.Clear();
                            }

                            if (rawBuffer == null || rawBuffer.Count() == 0)
                            {
                                return;
                            }

                            nTotalCount = rawBuffer.Count();
                            for (int i = 0; i < 8; i++)
                            {
                                nCopyIndex = (0x9E + i);
                                if (nCopyIndex >= nTotalCount)
                                {
                                    continue;
                                }
                                else
                                {
                                    pVersionRawData.Add(rawBuffer[nCopyIndex]);
                                }
                            }
                        }

                        /// <summary>
                        /// Adds every byte into an unsigned 16-bit total that wraps modulo 65536 in
                        /// an unchecked context: 300 bytes of 0xFF sum to 76500, stored as 76500 −
                        /// 65536 = 10964. A null or empty buffer gives 0.
                        /// </summary>
                        private void ToChecksum(byte[] rawBuffer, out UInt16 pChecksum)
                        {
                            int nTotalCount = 0;

                            pChecksum = 0x00;
                            if (rawBuffer == null || rawBuffer.Count() == 0)
                            {
                                return;
                            }

                            nTotalCount = rawBuffer.Count();
                            for (int i = 0; i < nTotalCount; i++)
                            {
                                pChecksum += (ushort)rawBuffer[i];
                            }
                        }
                    }
                }
            }
        }
    }
}
