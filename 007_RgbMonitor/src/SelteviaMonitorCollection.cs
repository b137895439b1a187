/*
 * Finds the HID devices that match the fixed IDs, keeps those reported as monitors, and sends LED
 * effect and apply commands to them. The constructor takes the assembly's folder as the base path
 * for the log file and for sp.xml. It falls back to the application base directory when sp.xml is
 * missing there. EnumrateDevices must run before SetLedEffect, which refuses while DevicesCount is
 * 0. Until then, Apply has only an empty or earlier list to work on.
 */
using System;
using System.Collections.Generic;


using System.Reflection;

using RgbCommon;

namespace RgbMonitor
{
    #region -- class SelteviaMonitorCollection ------

    public class SelteviaMonitorCollection
    {

        /// <summary>
        /// This counts only the devices accepted as monitors, not every device that was connected.
        /// </summary>
        public int DevicesCount { get; private set; }

        public List<RGB_Monitor> lstMonitor = new List<RGB_Monitor>();

        private Connected_Devices[] cDevs;

        private ushort m_vid = 0x048D;
        private ushort m_pid = 0x8295;
        private ushort devUp = 0xff89;
        private byte m_reportId = 0xcc;


        private string CurrentPath = "";
        private string spXml3 = "";
        /// <summary>
        /// This array is indexed by the same device position as cDevs when each monitor is created.
        /// </summary>
        private HID_ReportByteLengt[] MyReportLength = new HID_ReportByteLengt[256];
        internal const uint ERROR_SUCCESS = 0;
        internal const uint ERROR_INVALID_OPERATION = 4317;
        
        public SelteviaMonitorCollection()
        {
            DevicesCount = 0;

            var assembly = Assembly.GetExecutingAssembly();
            CurrentPath = assembly.Location;
            // The trailing backslash is kept, so "C:\app\x.dll" becomes "C:\app\". With no
            // backslash at all, idx is −1 and the path becomes empty.
            int idx = CurrentPath.LastIndexOf('\\');
            CurrentPath = CurrentPath.Substring(0, idx + 1);

            // This is assigned before the missing-file warning below is logged.
            LogFile.m_logfile = CurrentPath + "RgbMonitor_Log.txt";  // log file path
            spXml3 = CurrentPath + "sp.xml";

            if (!System.IO.File.Exists(spXml3))
            {
                LogFile.wrLog("[warr_711]: " + spXml3 + " is not found.", false);

                spXml3 = AppDomain.CurrentDomain.BaseDirectory + "sp.xml";
                CurrentPath = AppDomain.CurrentDomain.BaseDirectory;
            }


            LEDTiming.SetSpXmlPath(spXml3);
        }

        // enuerate monitor
        public void EnumrateDevices()
        {

            int ret = InvkGHidApi.ConnectDevice(m_vid, m_pid, devUp, m_reportId, MyReportLength);

            DevicesCount = 0;

            // The list is cleared only when some device is found. If no device is found,
            // lstMonitor keeps its old monitors, but DevicesCount stays 0.
            if (ret > 0)
            {
                if (lstMonitor.Count > 0)
                {
                    lstMonitor.Clear();
                }

                cDevs = new Connected_Devices[ret];

                InvkGHidApi.GetConnectedList(m_vid, m_pid, cDevs);


                for (int i = 0; i < ret; i++)
                {

                    int monitor_handle = GetMonitorHandle(i);

                    if (monitor_handle != -1)
                    {
                        // The handle is a device number reported by the HID layer. Its report
                        // length comes from the entry at the same index.
                        RGB_Monitor r = new RGB_Monitor((byte)monitor_handle, MyReportLength[i].FeatureLength, CurrentPath);

                        lstMonitor.Add(r);
                        DevicesCount++;
                    }
                }
            }
        }

        public UInt32 SetLedEffect(int monitor_idx, LMode_8297 mode, int iColor, int speed, int Brightness, int Divisions = -1, bool bApplyNow=false)
        {
            UInt32 ret = 0;
            if (DevicesCount < 1)
            {
                return ERROR_INVALID_OPERATION;
            }

            // With the default Divisions of −1, monitor_idx is ignored and every monitor gets the
            // effect. Otherwise only lstMonitor[monitor_idx] is used, so it must be below
            // lstMonitor.Count.
            if (Divisions == -1)
            {
                foreach (RGB_Monitor m in lstMonitor)
                {
                    ret =  m.SetLedEffect(mode, iColor, speed, Brightness, -1, true);
                }
            }
            else
            {
                ret =  lstMonitor[monitor_idx].SetLedEffect(mode, iColor, speed, Brightness, Divisions, false);
            }

            // With several monitors, only the last monitor's result is returned.
            return ret;
        }

        public UInt32 Apply(int iApplyBit)
        {
            UInt32 ret = 0;

            // An empty list returns 0. Otherwise the result of the last monitor is returned.
            foreach (RGB_Monitor m in lstMonitor)
            {
                ret = (UInt32)m.Apply(iApplyBit);
            }

            return ret;
        }


        /// <summary>
        /// Every device type is logged, but only monitors give a handle (their devNum). Everything
        /// else returns −1 so that EnumrateDevices skips it.
        /// </summary>
        private int GetMonitorHandle(int idx)
        {
            string info = "";

            switch (cDevs[idx].device)
            {
                case McuOnDevice.DEMO: info = String.Format("[msg_744]: idx = {0}, device = Demo.", idx); break;
                case McuOnDevice.MOTHERBOARD: info = String.Format("[msg_744]: idx = {0}, device = Motherboard.", idx); break;
                case McuOnDevice.LEDBOX: info = String.Format("[msg_744]: idx = {0}, device = LEDBox.", idx); break;
                case McuOnDevice.MONITOR: info = String.Format("[msg_744]: idx = {0}, device = Monitor.", idx); break;
                case McuOnDevice.OTHER: info = String.Format("[msg_744]: idx = {0}, device = Others.", idx); break;
                default: info = String.Format("[msg_744]: idx = {0}, device = Unknown IT8295 device.", idx); break;
            }

            LogFile.wrLog(info, false);


            if (cDevs[idx].device == McuOnDevice.MONITOR)
            {
                return cDevs[idx].devNum;
            }
            else
            {
                return -1;
            }
        }

    }


    #endregion


}
