/*
 * Runs 012's update query from the console in four stages that share one 256-byte native buffer.
 * It refreshes the driver data version over HTTP, then identifies the board through the SMBus
 * library and reads its BIOS data and PCI devices through BDR_Fun. It loads the four driver CSV
 * tables and the package lists, then prints the driver, BIOS and exception updates. The single
 * Driver_RAW_Table_Class instance holds the tables and answers every update query, so its four CSV
 * properties are filled before any of them. The buffer is freed on both returns: 1 when a CSV
 * cannot be read, 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using GBT_Comm_Fun;
using GCC_Main_COMM_Fun;
using HTTP_LIB;
using MB_Update_Lib;
using RgbCommon;

namespace Examples
{
    /// <summary>
    /// 022: `MB_Update_Lib [local data version]` refreshes the driver data from the download server, reads the
    /// board (SMBus board id, BIOS data, PCI devices) and prints the driver, BIOS and exception update lists:
    /// the calls of 012's update query.
    /// </summary>
    public static class MB_Update_LibExample
    {
        public static int Run(string[] args)
        {
            // Without an argument a fixed local version is compared with the server's; webVersion
            // stays empty unless the server's data is newer, and that decides the second half of
            // the printed line.
            string localVersion = args.Length > 0 ? args[0] : "22090101";
            var table = new Driver_RAW_Table_Class();
            string webVersion = string.Empty;
            bool refreshed = table.Get_Driver_Data_from_Http(localVersion, ref webVersion);
            Console.WriteLine("server {0}: refresh {1}, driver data {2}", Download_Lib_Class.Get_DL_Server_Addr(), refreshed,
                webVersion.Length > 0 ? webVersion + " (newer than " + localVersion + ")" : "not newer or not found");

            InvkSMBCtrl.LibInitial();
            var board = (MBIdentify)InvkSMBCtrl.GetMBId();
            // Ids from 6 upward count as AMD except 7. MB_AMD_RAPHAEL_DDR5 (6) and B550AUM_A_ZEZ
            // (8) are AMD, while MB_INTEL_RAPTORLAKE_ZSERIES_DDR5_WHITEBOX (7) and MB_UNKNOWN (0)
            // fall to Intel.
            bool amd = board >= MBIdentify.MB_AMD_RAPHAEL_DDR5 && board != MBIdentify.MB_INTEL_RAPTORLAKE_ZSERIES_DDR5_WHITEBOX;
            // One unmanaged buffer serves every BDR_Fun call below, including the one inside the
            // exception loop, so it is freed only after the last of them.
            IntPtr buffer = Marshal.AllocHGlobal(256);
            var bdr = (BDRStruct)Marshal.PtrToStructure(Driver_Lib.BDR_Fun((int)BIOS_INFO_TYPES.BDR_INFO_BDR, buffer, 0, true), typeof(BDRStruct));
            // The part number is read as exactly 8 ANSI characters; version and model are read up
            // to their terminating zero.
            string part = Marshal.PtrToStringAnsi(bdr.BiosPartNumber, 8);
            string bios = Marshal.PtrToStringAnsi(bdr.BiosVersion);
            string model = Marshal.PtrToStringAnsi(bdr.ModelName);
            Console.WriteLine("board {0} ({1}), {2}: BIOS {3} {4}", board, amd ? "AMD" : "Intel", model, part, bios);

            // The first int is zeroed so that the count read back after the device query comes
            // from that call and not from the BIOS query before it.
            Marshal.WriteInt32(buffer, 0);
            IntPtr node = Driver_Lib.BDR_Fun((int)BIOS_INFO_TYPES.BDR_INFO_NONE, buffer, 0, true);
            int count = Marshal.ReadInt32(buffer);
            var devices = new List<PCI_Device_Info>();
            // The list is walked through each entry's Perv pointer, and the returned count, not a
            // null pointer, ends the walk; with count 0, node is never read.
            for (int i = 0; i < count; i++)
            {
                var device = (PCI_Device)Marshal.PtrToStructure(node, typeof(PCI_Device));
                devices.Add(new PCI_Device_Info(device));
                node = device.Perv;
                Console.WriteLine("PCI {0:X8} {1} driver {2}", devices[i].DevID, devices[i].Source_ID, devices[i].PCI_ver);
            }

            string data = AppDomain.CurrentDomain.BaseDirectory + @"Lib\LanriNor\DrvData\";
            try
            {
                table.DriverDesp_RAW = Driver_Fun.Get_Driver_info(data + "DriverDesp.csv");
                table.DriverTable_RAW = Driver_Fun.Get_Driver_info(data + "DriverTable.csv");
                table.IDtoDriver_RAW = Driver_Fun.Get_Driver_info(data + "IDtoDriver.csv");
                table.PCITable_RAW = Driver_Fun.Get_Driver_info(data + "PCITable.csv");
            }
            catch (IOException e)
            {
                Console.WriteLine("no driver data: " + e.Message);
                Marshal.FreeHGlobal(buffer);
                return 1;
            }

            var packages = new List<PackageInfo>();
            var assistant = new PackageInfoAssistant();
            // AMD boards read Package-AMD.csv. Intel ids up to MB_INTEL_ALDERLAKE_W680 (0 to 3)
            // read the 600 list, and ids 4, 5 and 7 read the 700 list.
            string platformList = amd ? "Package-AMD.csv" : board <= MBIdentify.MB_INTEL_ALDERLAKE_W680 ? "Package-Intel-600.csv" : "Package-Intel-700.csv";
            // Both files append into the same packages list through ref, the platform list first
            // and Package.csv after it.
            foreach (string file in new[] { platformList, "Package.csv" })
            {
                assistant.FilePath = data + file;
                assistant.Read(ref packages);
            }

            Print("driver updates", table.Get_Update_List(devices, packages, false));
            var biosItems = new List<UpdateItemInfo>();
            table.Get_Bois_Update_Item(model, part, bios, ref biosItems, false);
            Print("BIOS updates", biosItems);

            var ite = new IteDevFw(true);
            var exceptions = new List<UpdateItemInfo>();
            foreach (PackageInfo package in packages)
            {
                if (package.PackageType == PackageTypes.exception)
                {
                    continue;
                }
                var id = (ExceptionDriverID)package.DriverID;
                string version = string.Empty;
                // The code is looked up for every package before the switch because the default
                // case and the registry override after it both use it.
                string code = ite.GetFwCodebyDriverId(id);
                bool offer;
                switch (id)
                {
                    case ExceptionDriverID.SVS_Mystic_Light:
                    case ExceptionDriverID.autorun: offer = true; break;
                    case ExceptionDriverID.ITE_RAIDXpert2_SATAController: offer = table.Check_RAIDXpert_List(devices); break;
                    case ExceptionDriverID.Realtek_Lan_Diagnostic_Utility: offer = table.Check_RealtekLan_List(devices); break;
                    // Reuses the buffer; the package is offered only when the PID query returns a
                    // non-null pointer.
                    case ExceptionDriverID.Feature_Tool_HistroyRecord: offer = Driver_Lib.BDR_Fun((int)BIOS_INFO_TYPES.BDR_INFO_PID, buffer, 0, true) != IntPtr.Zero; break;
                    case ExceptionDriverID.Desktop_Recovery: offer = amd; break;
                    case ExceptionDriverID.DirectX_9_June_2010: offer = !amd && table.CheckXTUSupport(); break;
                    case ExceptionDriverID.FWUpdate_Dongle: offer = ite.GetDevIteDongleFwUpdateInfo(ref version); break;
                    // || stops at the first reader that reports an update, so the 5702 reader runs
                    // only when the 5701 reader returns false, and neither runs without a
                    // non-empty code.
                    default: offer = code.Length > 0 && (ite.GetDevIte5701FwUpdateInfo(code, ref version) || ite.GetDevIte5702FwUpdateInfo(code, ref version)); break;
                }
                Console.WriteLine("exception package {0} ({1}): {2}", package.DriverID, id, offer ? "checked" : "not for this board");
                if (offer)
                {
                    // Only the dongle case or the default case fills version. When one does, the
                    // package's registry path and name are replaced by code and version before the
                    // lookup reads them.
                    if (version.Length > 0)
                    {
                        package.RegistryKeyPath = code;
                        package.RegistryKeyName = version;
                    }
                    // A null result adds nothing; a found item is typed exception before it is
                    // collected.
                    UpdateItemInfo item = table.Get_Update_Special_List_By_Registry(package.DriverID, package, false);
                    if (item != null)
                    {
                        item.ItemType = UpdateType.exception;
                        exceptions.Add(item);
                    }
                }
            }
            Print("exception updates", exceptions);
            Marshal.FreeHGlobal(buffer);
            return 0;
        }

        /// <summary>
        /// Prints the count, then one line per item with its current version, new version, size and
        /// link.
        /// </summary>
        private static void Print(string title, List<UpdateItemInfo> items)
        {
            Console.WriteLine("{0}: {1}", title, items.Count);
            foreach (UpdateItemInfo item in items)
            {
                Console.WriteLine("  {0} {1} -> {2}, {3}, {4}", item.Name, item.Version, item.NewVersion, item.FileSize, item.Link);
            }
        }
    }
}
