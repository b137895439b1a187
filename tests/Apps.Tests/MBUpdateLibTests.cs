using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using GBT_Comm_Fun;
using GCC_Main_COMM_Fun;
using HTTP_LIB;
using MB_Update_Lib;
using Microsoft.Win32;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// 022: driver data refresh, the driver, BIOS and exception update lists, the ITE firmware ids, the board
    /// library and the INI calls, against a local file server over a copy of stubs/server/DriverUpd and the
    /// board stand-in (GBT_MB_Lib), as 012's query uses them.
    /// </summary>
    public class MBUpdateLibTests : IClassFixture<LocalFileServer>, IDisposable
    {
        /// <summary>
        /// Four folders above the assembly's folder is the repository root that holds stubs.
        /// </summary>
        private static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(MBUpdateLibTests).Assembly.Location), "..", "..", "..", ".."));

        /// <summary>
        /// 22090102 is the newest driver data the server offers. The refresh test checks against
        /// it.
        /// </summary>
        private static readonly string Data = Path.Combine(Root, "stubs", "server", "DriverUpd", "Drvdata", "22090102");

        private static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;

        private readonly LocalFileServer m_server;

        private readonly string m_address;

        public MBUpdateLibTests(LocalFileServer server)
        {
            m_server = server;
            // xUnit makes a new instance per test, so each test copies the tree again over the
            // shared server root.
            Copy(Path.Combine(Root, "stubs", "server", "DriverUpd"), Path.Combine(server.Root, "DriverUpd"));
            // The old address is kept for Dispose. Every download in these tests goes to the local
            // server.
            m_address = Environment.GetEnvironmentVariable(Download_Lib_Class.DL_SERVER_ADDR_SETTING);
            Environment.SetEnvironmentVariable(Download_Lib_Class.DL_SERVER_ADDR_SETTING, server.Url + "LiveUpdate4/");
            // Under Mono the registry lives in files. An existing setting is left alone.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(server.Root, "registry"));
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(Download_Lib_Class.DL_SERVER_ADDR_SETTING, m_address);
            // Both spellings are removed: on a case-sensitive file system "Lib" and "LIB" are
            // different folders, and either may hold data a refresh wrote.
            foreach (string folder in new[] { "Lib", "LIB" })
            {
                if (Directory.Exists(Path.Combine(Base, folder))) Directory.Delete(Path.Combine(Base, folder), true);
            }
        }

        private static void Copy(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = to + file.Substring(from.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        /// <summary>The tables as 012 loads them, from the shipped driver data.</summary>
        private static Driver_RAW_Table_Class Tables()
        {
            return new Driver_RAW_Table_Class
            {
                DriverDesp_RAW = Driver_Fun.Get_Driver_info(Path.Combine(Data, "DriverDesp.csv")),
                DriverTable_RAW = Driver_Fun.Get_Driver_info(Path.Combine(Data, "DriverTable.csv")),
                IDtoDriver_RAW = Driver_Fun.Get_Driver_info(Path.Combine(Data, "IDtoDriver.csv")),
                PCITable_RAW = Driver_Fun.Get_Driver_info(Path.Combine(Data, "PCITable.csv")),
            };
        }

        /// <summary>The board's PCI devices read through BDR_Fun the way 012 walks them.</summary>
        private static List<PCI_Device_Info> Devices()
        {
            // BDR_Fun writes the device count into the first int of this buffer and returns the
            // first node. The count must start at 0.
            IntPtr counter = Marshal.AllocHGlobal(256);
            Marshal.WriteInt32(counter, 0);
            IntPtr node = Driver_Lib.BDR_Fun((int)BIOS_INFO_TYPES.BDR_INFO_NONE, counter, 0, true);
            int count = Marshal.ReadInt32(counter);
            Marshal.FreeHGlobal(counter);
            var devices = new List<PCI_Device_Info>();
            for (int i = 0; i < count; i++)
            {
                var device = (PCI_Device)Marshal.PtrToStructure(node, typeof(PCI_Device));
                devices.Add(new PCI_Device_Info(device));
                // Nodes are walked through Perv. That walk gives the order checked in
                // BoardLibrary_GivesThePciListAndTheBiosData.
                node = device.Perv;
            }
            return devices;
        }

        private static List<PackageInfo> Packages(params string[] files)
        {
            var packages = new List<PackageInfo>();
            var assistant = new PackageInfoAssistant();
            foreach (string file in files)
            {
                assistant.FilePath = Path.Combine(Data, file);
                // Each file is appended to the same list, so the file order sets the package
                // order.
                assistant.Read(ref packages);
            }
            return packages;
        }

        [Fact]
        public void Refresh_PutsANewerServerVersionWhereTheQueryReadsIt_AndFailsWithoutTheFiles()
        {
            string web = string.Empty;
            // Local 22090101 is older: the refresh succeeds and reports the server's version.
            Assert.True(new Driver_RAW_Table_Class().Get_Driver_Data_from_Http("22090101", ref web));
            Assert.Equal("22090102", web);
            // One spelling for writer and reader (012 reads Lib\LanriNor\DrvData): compare the real names.
            Assert.Contains("Lib", Directory.GetDirectories(Base).Select(Path.GetFileName));
            Assert.Equal(new[] { "DrvData" }, Directory.GetDirectories(Path.Combine(Base, "Lib", "LanriNor")).Select(Path.GetFileName));
            foreach (string file in new Driver_RAW_Table_Class().DrvDataBaseFiles)
            {
                Assert.Equal(File.ReadAllText(Path.Combine(Data, file)), File.ReadAllText(Path.Combine(Base, "Lib", "LanriNor", "DrvData", file)));
            }

            web = string.Empty;
            // Already at the server's version: success, with no version reported.
            Assert.True(new Driver_RAW_Table_Class().Get_Driver_Data_from_Http("22090102", ref web));
            Assert.Equal(string.Empty, web);

            // A server that names a newer version but lacks its files.
            Directory.CreateDirectory(Path.Combine(m_server.Root, "Other", "DriverUpd", "Drvdata"));
            File.WriteAllText(Path.Combine(m_server.Root, "Other", "DriverUpd", "Drvdata", "ver2.ini"), "[Info]\npath=22090109\n");
            Environment.SetEnvironmentVariable(Download_Lib_Class.DL_SERVER_ADDR_SETTING, m_server.Url + "Other/LiveUpdate4/");
            // A newer version whose files are missing fails and reports no version.
            Assert.False(new Driver_RAW_Table_Class().Get_Driver_Data_from_Http("22090101", ref web));
            Assert.Equal(string.Empty, web);
        }

        [Fact]
        public void DriverInfo_SplitsEveryLineOnCommas_AndAMissingFileThrows()
        {
            string file = Path.Combine(m_server.Root, "table.csv");
            // Every line is split, so an empty line gives a single empty field and ",," keeps an
            // empty one.
            File.WriteAllText(file, "Num,Item\r\n\r\n7,a,,b\r\n");
            List<string[]> rows = Driver_Fun.Get_Driver_info(file);
            Assert.Equal(new[] { new[] { "Num", "Item" }, new[] { "" }, new[] { "7", "a", "", "b" } }, rows);
            // ThrowsAny accepts FileNotFoundException and other IOException kinds.
            Assert.ThrowsAny<IOException>(() => Driver_Fun.Get_Driver_info(Path.Combine(m_server.Root, "none.csv")));
        }

        [Fact]
        public void UpdateList_OffersANewerDriverWithItsServerSize_NotAnUpToDateOrMissingOne()
        {
            Driver_RAW_Table_Class table = Tables();
            List<PCI_Device_Info> devices = Devices();
            List<PackageInfo> packages = Packages("Package-Intel-700.csv", "Package.csv");

            // With false only newer drivers are listed, and just the LAN driver is newer.
            UpdateItemInfo item = Assert.Single(table.Get_Update_List(devices, packages, false));
            Assert.Equal("Realtek LAN Driver", item.Name);
            Assert.Equal("1.0.0.0", item.Version);
            Assert.Equal("2.0.0.0", item.NewVersion);
            Assert.Equal(m_server.Url + "DriverUpd/DRV/LAN/101_2.0.0.0_SETUP.ZIP", item.Link);
            // The size is the server file's length in bytes, followed by "Byte".
            Assert.Equal("159Byte", item.FileSize);
            Assert.Equal(UpdateType.Driver, item.ItemType);

            // The up-to-date list holds every driver of the board: the SATA driver at its version, the
            // audio driver whose file the server lacks with size 0.
            List<UpdateItemInfo> all = table.Get_Update_List(devices, packages, true);
            Assert.Equal(new[] { "Realtek LAN Driver", "Intel SATA Driver", "Audio Driver" }, all.Select(i => i.Name));
            Assert.Equal(new[] { "1.0.0.0", "3.1.0.0", "10.0.0.1" }, all.Select(i => i.Version));
            // A driver whose file the server lacks gets "0Byte", not an error.
            Assert.Equal("0Byte", all[2].FileSize);
        }

        [Fact]
        public void BiosItem_OffersANewerServerBios_NotTheSameOrOneTheServerLacks()
        {
            Driver_RAW_Table_Class table = Tables();
            var items = new List<UpdateItemInfo>();
            // Installed F10 against F12 on the server.
            table.Get_Bois_Update_Item("Z790 M1", "MBZ790M1", "F10", ref items, false);
            UpdateItemInfo item = Assert.Single(items);
            Assert.Equal(UpdateType.BIOS, item.ItemType);
            Assert.Equal("F12", item.NewVersion);
            Assert.Equal("16Byte", item.FileSize);
            Assert.Equal(m_server.Url + "DriverUpd/BIOS/MBZ790M1/MBZ790M1.F12", item.Link);
            Assert.True(item.RequireRestart);

            // The same version, a version above the server's, and an empty version all give no
            // item.
            foreach (string version in new[] { "F12", "F13", "" })
            {
                items.Clear();
                table.Get_Bois_Update_Item("Z790 M1", "MBZ790M1", version, ref items, false);
                Assert.Empty(items);
            }

            items.Clear();
            table.Get_Bois_Update_Item("Z790 M1", "MBZ790M1", "T0d", ref items, false);
            Assert.Single(items);

            // A board the list does not name: version F0, no file on the server.
            items.Clear();
            // The list does not name this board, so its version counts as F0, and there is no file
            // to offer.
            table.Get_Bois_Update_Item("B760 X", "MBB760XX", "T0d", ref items, false);
            Assert.Empty(items);
        }

        [Fact]
        public void ExceptionPackages_FollowTheBoardsDevices_TheProcessor_AndTheInstalledVersion()
        {
            Driver_RAW_Table_Class table = Tables();
            List<PCI_Device_Info> devices = Devices();
            Assert.True(table.Check_RealtekLan_List(devices));
            // unchecked lets ids above int.MaxValue be written as int. Without the Realtek
            // controller the check fails.
            Assert.False(table.Check_RealtekLan_List(devices.Where(d => d.DevID != unchecked((int)0x812510EC)).ToList()));

            Assert.False(table.Check_RAIDXpert_List(devices));
            // The RAID check needs a PCITable row and a device with both its DevID and SubID.
            table.PCITable_RAW.Add(new[] { "RAIDXpert2", "43BD1022", "1", "10621B21", "RAID", "4" });
            var raid = new PCI_Device { DevID = 0x43BD1022, SubID = 0x10621B21 };
            Assert.True(table.Check_RAIDXpert_List(devices.Concat(new[] { new PCI_Device_Info(raid) }).ToList()));

            List<PackageInfo> packages = Packages("Package-Intel-700.csv");
            PackageInfo lanDiag = packages.Single(p => p.DriverID == (int)ExceptionDriverID.Realtek_Lan_Diagnostic_Utility);
            UpdateItemInfo item = table.Get_Update_Special_List_By_Registry(lanDiag.DriverID, lanDiag, false);
            Assert.Equal("1.0.0", item.Version);
            Assert.Equal("1.2.0", item.NewVersion);
            // With RegistryKeyName changed to 1.2.0, no item is given.
            lanDiag.RegistryKeyName = "1.2.0";
            Assert.Null(table.Get_Update_Special_List_By_Registry(lanDiag.DriverID, lanDiag, false));
            Assert.Null(table.Get_Update_Special_List_By_Registry(9999, lanDiag, false));

            // These keys go under HKLM in the 64-bit view. The test needs rights to write there,
            // and the finally removes the keys.
            RegistryKey machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            const string cpu = @"HARDWARE\DESCRIPTION\System\CentralProcessor\0";
            const string tools = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\TestTools";
            try
            {
                using (RegistryKey key = machine.CreateSubKey(cpu))
                {
                    key.SetValue("ProcessorNameString", "Intel(R) Core(TM) i9-13900K");
                    // Only the first processor name counts as supporting XTU.
                    Assert.True(table.CheckXTUSupport());
                    key.SetValue("ProcessorNameString", "Intel(R) Core(TM) i7-13700");
                    Assert.False(table.CheckXTUSupport());
                }

                // The tuning utility's entry sits one level down: the nested search finds its version.
                PackageInfo xtu = packages.Single(p => p.DriverID == (int)ExceptionDriverID.DirectX_9_June_2010);
                using (RegistryKey key = machine.CreateSubKey(tools))
                using (RegistryKey sub = key.CreateSubKey("XTU"))
                {
                    // The parent's DisplayName differs, so only the nested key can match.
                    key.SetValue("DisplayName", "Test tools");
                    sub.SetValue("DisplayName", "Intel(R) Extreme Tuning Utility");
                    sub.SetValue("DisplayVersion", "7.9.0.0");
                    item = table.Get_Update_Special_List_By_Registry(xtu.DriverID, xtu, false);
                    Assert.Equal("7.9.0.0", item.Version);
                    Assert.Equal("7.10.0.0", item.NewVersion);
                    sub.SetValue("DisplayVersion", "7.10.0.0");
                    Assert.Null(table.Get_Update_Special_List_By_Registry(xtu.DriverID, xtu, false));
                }
            }
            finally
            {
                // false ignores keys that were never created, so a failure halfway still cleans
                // up.
                machine.DeleteSubKeyTree(tools, false);
                machine.DeleteSubKeyTree(cpu, false);
            }
        }

        [Fact]
        public void IteFirmware_MapsPackageIdsToCodes_AndWithoutADeviceOffersNothing()
        {
            var ite = new IteDevFw(true);
            Assert.Equal("0x0e000301", ite.GetFwCodebyDriverId(ExceptionDriverID.SMICEnable_IT8689FN_3));
            Assert.Equal("0x11000301", ite.GetFwCodebyDriverId(ExceptionDriverID.SMICEnable_IT8689FN_10));
            Assert.Equal("0x0c000201", ite.GetFwCodebyDriverId(ExceptionDriverID.SMICEnable_IT8689FN_Dual_1));
            // Ids that are no IT8689 firmware map to an empty string.
            Assert.Equal(string.Empty, ite.GetFwCodebyDriverId(ExceptionDriverID.FWUpdate_Dongle));
            Assert.Equal(string.Empty, ite.GetFwCodebyDriverId(ExceptionDriverID.ExDrv_Norton));

            string version = "kept";
            Assert.False(ite.GetDevIte5701FwUpdateInfo("0x0e000301", ref version));
            Assert.False(ite.GetDevIte5702FwUpdateInfo("0x0c000201", ref version));
            Assert.False(ite.GetDevIteDongleFwUpdateInfo(ref version));
            // With no ITE device every query fails and leaves the version untouched.
            Assert.Equal("kept", version);
        }

        [Fact]
        public void BoardLibrary_GivesThePciListAndTheBiosData()
        {
            List<PCI_Device_Info> devices = Devices();
            Assert.Equal(new[] { unchecked((int)0xA7008086), unchecked((int)0x812510EC), 0x7AE28086, 0x7AD08086 }, devices.Select(d => d.DevID));
            Assert.Equal("1.0.0.0", devices[1].PCI_ver);
            Assert.Equal(@"PCI\VEN_10EC&DEV_8125", devices[1].Source_ID);

            IntPtr buffer = Marshal.AllocHGlobal(256);
            try
            {
                var bdr = (BDRStruct)Marshal.PtrToStructure(Driver_Lib.BDR_Fun((int)BIOS_INFO_TYPES.BDR_INFO_BDR, buffer, 0, true), typeof(BDRStruct));
                // The part number is read as exactly 8 characters.
                Assert.Equal("MBZ790M1", Marshal.PtrToStringAnsi(bdr.BiosPartNumber, 8));
                Assert.Equal("F10", Marshal.PtrToStringAnsi(bdr.BiosVersion));
                Assert.Equal("Z790 M1", Marshal.PtrToStringAnsi(bdr.ModelName));
                Assert.NotEqual(IntPtr.Zero, Driver_Lib.BDR_Fun((int)BIOS_INFO_TYPES.BDR_INFO_PID, buffer, 0, true));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Fact]
        public void UpdateList_ChecksTheFirstDeviceOfTheBoardsList()
        {
            // A board whose device list starts with the LAN controller.
            List<PCI_Device_Info> devices = Devices().Where(d => d.DevID != unchecked((int)0xA7008086)).ToList();
            UpdateItemInfo item = Assert.Single(Tables().Get_Update_List(devices, Packages("Package-Intel-700.csv", "Package.csv"), false));
            Assert.Equal("Realtek LAN Driver", item.Name);
        }

        [Fact]
        public void SpecialList_GivesNothingForADriverIdTheTableLacks()
        {
            Assert.Null(Tables().Get_Update_Special_List(9999));
        }

        [Fact]
        public void Ini_ReadsWhatIsWritten_AndTheDefaultForWhatIsMissing()
        {
            string file = Path.Combine(m_server.Root, "BIOS.ini");
            File.WriteAllText(file, "[MBZ790M1]\r\nBIOSVer0=F12\r\n");
            var text = new StringBuilder(512);
            Tool_Fun.GetPrivateProfileString("MBZ790M1", "BIOSVer0", "F0", text, 512, file);
            Assert.Equal("F12", text.ToString());
            // A missing section gives the default. The same builder is overwritten, not appended
            // to.
            Tool_Fun.GetPrivateProfileString("MBX", "BIOSVer0", "F0", text, 512, file);
            Assert.Equal("F0", text.ToString());

            Assert.True(Tool_Fun.WritePrivateProfileString("Info", "count", "7", file));
            Assert.Equal(7, Tool_Fun.GetPrivateProfileInt("Info", "count", 0, file));
            Assert.Equal(3, Tool_Fun.GetPrivateProfileInt("Info", "none", 3, file));
            // Writing a new section leaves the existing one readable.
            Tool_Fun.GetPrivateProfileString("MBZ790M1", "BIOSVer0", "F0", text, 512, file);
            Assert.Equal("F12", text.ToString());
        }
    }
}
