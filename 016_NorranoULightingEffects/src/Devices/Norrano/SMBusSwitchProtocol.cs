/*
 * Finds an SMBus switch and selects one of its channels. SmbSwitch probes for the switch with a
 * receive-byte only on AMD platforms. SwitchTo writes a channel number to register 0 of the switch
 * while holding a named system mutex. SwitchTo returns 4317 until a probe has set bSwExist.
 */
using System;
using System.Threading;

using Norrano.Processor;
using Norrano.ULightingEffects.LED_V4;
using Norrano.ULightingEffects.Utilities;

namespace Norrano.ULightingEffects.Devices.Norrano
{
    public class SMBusSwitchProtocol
    {
        private static SMBusSwitchProtocol m_instance;

        /// <summary>
        /// The probe uses this address only for the I_X299G board. For every other board it uses
        /// the default 0xE8 set by the constructors.
        /// </summary>
        private const byte NCT5945_SMBus_SlaveAddr = 0xEE;

        public bool bSwExist { get; private set; }

        private byte SwSlaveAddr { get; set; }

        private ProcessorVendors m_Platform { get; set; }
        private UleMBIdentifyNumber m_MBId { get; set; }

        public SMBusSwitchProtocol() : this(ProcessorVendors.GenuineIntel, UleMBIdentifyNumber.UnknownMB)
        {
            bSwExist = false;
            SwSlaveAddr = 0xE8;
            m_Platform = ProcessorVendors.GenuineIntel;
            m_MBId = UleMBIdentifyNumber.UnknownMB;
        }
        private string NCT5945MutexName = "NCT5945_Mutext";

        public SMBusSwitchProtocol(ProcessorVendors _platf,
                                   UleMBIdentifyNumber _mbid)
        {
            bSwExist = false;
            SwSlaveAddr = 0xE8;
            m_Platform = ProcessorVendors.GenuineIntel;
            m_MBId = UleMBIdentifyNumber.UnknownMB;
        }

        /// <summary>
        /// Whichever of Instance and CreateInstance runs first creates the shared object. Once it
        /// exists, the arguments given to CreateInstance have no effect.
        /// </summary>
        public static SMBusSwitchProtocol Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SMBusSwitchProtocol();
                }

                return m_instance;
            }
        }

        public static SMBusSwitchProtocol CreateInstance(ProcessorVendors _platf,
                                                             UleMBIdentifyNumber _mbid)
        {
            if (m_instance == null)
            {
                m_instance = new SMBusSwitchProtocol(_platf, _mbid);
            }

            return m_instance;
        }


        public bool IsSmBusSwitchExist()
        {
            return bSwExist;
        }

        /// <summary>
        /// Clears bSwExist and records the platform and board before probing, so each call
        /// re-detects the switch. Non-AMD platforms always end with bSwExist false.
        /// </summary>
        public bool SmbSwitch(ProcessorVendors _platf, UleMBIdentifyNumber _mbid)
        {
            byte mAUXData = 0;
            bool IsSWReady = false;

            m_Platform = _platf;
            m_MBId = _mbid;
            bSwExist = false;

            if (m_Platform == ProcessorVendors.AuthenticAMD)// All AMD CPU use SMBus switch
            {
                // This address stays in SwSlaveAddr for later probes and for SwitchTo.
                if (m_MBId == UleMBIdentifyNumber.I_X299G)
                {
                    SwSlaveAddr = NCT5945_SMBus_SlaveAddr;
                }

                if (InvkSMBCtrl.SMB_ReceiveByte(SwSlaveAddr, 0, ref mAUXData) == SystemStatusCode.IXTELIO_SUCCESS)
                {
                    bSwExist = true;
                }
            }
            return IsSWReady;
        }

        public UInt32 SwitchTo(byte ch)
        {
            UInt32 retVal = SystemStatusCode.IXTELIO_SUCCESS;
            byte regdata = 0;
            bool ok;
            Mutex fMutex = null;

            if (bSwExist == false)
                return 4317;

            try
            {
                // A named mutex is shared by every process that uses this name. If it was created
                // here, this thread already owns it; if it already existed, initial ownership is
                // not granted and WaitOne blocks until it is free.
                fMutex = new Mutex(true, NCT5945MutexName, out ok);
                if (ok == false)
                {
                    fMutex.WaitOne();
                }

                // Sends the channel number as the value for register offset 0 at the switch
                // address.
                retVal = InvkSMBCtrl.MCU_Rw(SwSlaveAddr, 0, ch, ref regdata, 0, 0);

            }
            catch (System.Exception ex)
            {
                // Any exception, including one from the mutex, is logged and reported as 4317.
                retVal = 4317;
                LogFile.wrLog("[SmbProtocol]: SwitchTo(), " + ex.Message, false);
            }
            finally
            {
                fMutex?.ReleaseMutex();
            }

            return retVal;
        }
    }
}
