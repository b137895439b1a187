/*
 * Builds motherboard driver and BIOS update entries by matching installed PCI devices and packages
 * against four CSV tables, each held as rows of strings whose row 0 is a header. Get_Update_List
 * walks PCITable, then IDtoDriver (filtered by an OS column), then DriverTable, reads the
 * installed version from the registry or the device, and passes it to Set_To_Update_Info. Unless
 * the fake-info flag is set, that method keeps an entry only when the server answers with a file
 * size and its version is newer. The special-list methods do the same for a single driver ID, and
 * the BIOS path compares F-style versions read from a downloaded ini. Every server path starts
 * from Web_Addr, which the constructor replaces, and the RAW table lists must be assigned by the
 * caller before any lookup.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using GCC_Main_COMM_Fun;
using HTTP_LIB;
using GBT_Comm_Fun;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using ValueLists_Type = System.Collections.Generic.List<string[]>;
using Norrano.DeviceDriver;


namespace MB_Update_Lib
{
	public class Driver_RAW_Table_Class
	{
		/// <summary>
		/// Parsed CSV rows with row 0 as a header, so every lookup loop starts at 1. These stay
		/// null until assigned from outside, and lookups on a null table end in an exception that
		/// the calling method catches.
		/// </summary>
		public List<string[]> DriverTable_RAW = null;
		public List<string[]> DriverDesp_RAW = null;
		public List<string[]> IDtoDriver_RAW = null;
		public List<string[]> PCITable_RAW = null;

		/// <summary>
		/// CSV files that Get_Driver_Data_from_Http downloads into the local DrvData folder when
		/// the server offers a newer table set.
		/// </summary>
		public List<string> DrvDataBaseFiles = new List<string>() {"DriverDesp.csv",
                                                                  "DriverTable.csv",
                                                                  "IDtoDriver.csv",
                                                                  "PCITable.csv",
                                                                  "Package.csv",
                                                                  "Package-Intel-700.csv",
                                                                  "Package-Intel-600.csv",
                                                                  "Package-AMD.csv"};

		/// <summary>
		/// Replaced in the constructor by Get_Test_Http_Addr, so this initial value is only seen
		/// before construction finishes.
		/// </summary>
		private string Web_Addr = "https://mb.download.example/FileList/Swhttp/DriverUpd/";

		/// <summary>
		/// Shared scratch value written by the device checks and by Get_Update_List; it holds the
		/// column 5 table ID of the last matching PCITable row, or -1.
		/// </summary>
		private int Pci_Table_Num;

		public Driver_RAW_Table_Class ()
		{
			Get_Test_Http_Addr ();
		}

		/// <summary>
		/// Looks up one driver ID and takes its installed version from the DownloadCenter registry
		/// values, keyed by the driver name from DriverDesp. Returns null when the ID is not in
		/// DriverTable, when Set_To_Update_Info rejects it, or on any exception.
		/// </summary>
		public UpdateItemInfo Get_Update_Special_List(int iSpecialDriverId, bool isGetFakeInfoFlag = false)
		{
			int iDriverIndex = 0;
			UpdateItemInfo item = null;
			string[] Desps = null;
			string cVer =  string.Empty;
			string I_Ver = string.Empty;

            try
			{

				iDriverIndex = Get_Driver_Table_Index(iSpecialDriverId);
				if (iDriverIndex != -1)
				{
					Desps = Get_Driver_Desp(iDriverIndex);
					cVer = Get_I_Ver_string(Desps[0], I_Ver);
                 
					item = Set_To_Update_Info(iDriverIndex, cVer, isGetFakeInfoFlag);
					if (item != null)
					{
						Log_Fun.Save_to_Log("Get_Update_Special_List OK. DriverID is: ", iSpecialDriverId.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				item = null;
				Log_Fun.Save_to_Log("Get_Update_Special_List Exception:", ex.Message);
			}

			return item;
		}

		public UpdateItemInfo Get_Update_Special_List_By_Registry(int iSpecialDriverId, PackageInfo package, bool isGetFakeInfoFlag)
		{
			int iDriverIndex = 0;
			UpdateItemInfo item = null;
			string szVer = string.Empty;

			try
			{
				iDriverIndex = Get_Driver_Table_Index(iSpecialDriverId);
				if (iDriverIndex == -1)
				{
					return item;
				}

				// This driver ID is looked up in the 64-bit Uninstall tree by a fixed display name
				// rather than through the package data; if no match is found the version becomes
				// "N/A", which counts as not installed.
				if (iSpecialDriverId == 677)
				{
				    RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
				    string subKey = "Intel(R) Extreme Tuning Utility";

                    szVer = SearchSubKeys(key, subKey);
					if (string.IsNullOrEmpty(szVer))
					{
						szVer = "N/A";
					}
				}
				else if (package.PackageType == PackageTypes.Intel)
				{
					// For this package type the version string arrives in RegistryKeyName, so no
					// registry read is done here.
					szVer = package.RegistryKeyName;	// It store version string.
				}
				else
				{
					szVer = Get_Ver_string(iDriverIndex, package, "");
				}

				item = new UpdateItemInfo();
				// The fake flag always builds an entry. Intel packages go through the normal size
				// and version check, and other packages are offered only when nothing is installed
				// ("N/A"); an installed non-Intel package yields null.
				if (isGetFakeInfoFlag)
				{
					item = Set_To_Update_Info(iDriverIndex, szVer, isGetFakeInfoFlag);
					if (item != null)
					{
						Log_Fun.Save_to_Log("Set_To_Update_Info OK. DriverID is: ", iSpecialDriverId.ToString());
					}
					else
					{
						item = null;
					}
				}
				else if (package.PackageType == PackageTypes.Intel)
				{
					item = Set_To_Update_Info(iDriverIndex, szVer, isGetFakeInfoFlag);
					if (item != null)
					{
						Log_Fun.Save_to_Log("Set_To_Update_Info OK. DriverID is: ", iSpecialDriverId.ToString());
					}
				}
				else if (iDriverIndex != -1 && szVer == "N/A")
				{
					item = Set_To_Update_Info(iDriverIndex, szVer, isGetFakeInfoFlag);
					if (item != null)
					{
						Log_Fun.Save_to_Log("Set_To_Update_Info OK. DriverID is: ", iSpecialDriverId.ToString());
					}
				}
				else
				{
					item = null;
				}
			}
			catch (Exception ex)
			{
				item = null;
				Log_Fun.Save_to_Log("Set_To_Update_Info Exception:", ex.Message);
			}

			return item;
		}

		/// <summary>
		/// Same flow as the registry variant, but the version comes from the DownloadCenter value
		/// named after the driver, and without the fake flag an entry is built only when that value
		/// is absent ("N/A").
		/// </summary>
		public UpdateItemInfo Get_Update_Special_List_By_RegistryEx(int iSpecialDriverId, bool isGetFakeInfoFlag)
		{
			int iDriverIndex = 0;
			UpdateItemInfo item = null;
			string[] Desps = null;
			string cVer = string.Empty;
			string I_Ver = string.Empty;

			try
			{
				iDriverIndex = Get_Driver_Table_Index(iSpecialDriverId);
				if (iDriverIndex == -1)
				{
					return item;
				}

				Desps = Get_Driver_Desp(iDriverIndex);
				I_Ver = Get_I_Ver_string(Desps[0], null);

				item = new UpdateItemInfo();
				if (isGetFakeInfoFlag)
				{
					item = Set_To_Update_Info(iDriverIndex, I_Ver, isGetFakeInfoFlag);
					if (item != null)
					{
						Log_Fun.Save_to_Log("Set_To_Update_Info OK. DriverID is: ", iSpecialDriverId.ToString());
					}
					else
					{
						item = null;
					}
				}
				else if (iDriverIndex != -1 && I_Ver == "N/A")
				{
					item = Set_To_Update_Info(iDriverIndex, I_Ver, isGetFakeInfoFlag);
					if (item != null)
					{
						Log_Fun.Save_to_Log("Set_To_Update_Info OK. DriverID is: ", iSpecialDriverId.ToString());
					}
				}
				else
				{
					item = null;
				}
			}
			catch (Exception ex)
			{
				item = null;
				Log_Fun.Save_to_Log("Set_To_Update_Info Exception:", ex.Message);
			}

			return item;
		}

		/// <summary>
		/// Reads the CPU name string and checks the text after its first '-' for 'K' or 'X' at a
		/// position above 0. For example, "Model A-1234K" gives "1234K", where 'K' is at index 4,
		/// so the result is true; "Model A-1234" gives false, and a name with no '-' (including
		/// "N/A") gives false.
		/// </summary>
		public bool CheckXTUSupport()
		{
			int pIndex = 0;
			bool supoort = false;
			string processeor = string.Empty;
			string processModel = string.Empty;

			processeor = GetRegistryProcessName();
			pIndex = processeor.IndexOf('-');
			if (pIndex < 0)
			{
				return supoort;
			}

			processModel = processeor.Substring(pIndex + 1);
			// XTU supports OC on K or X processor.
			pIndex = processModel.IndexOf('K');
			if (pIndex > 0)
			{
				supoort = true;
			}

			if (!supoort)
			{
				pIndex = processModel.IndexOf('X');
				if (pIndex > 0)
				{
					supoort = true;
				}
			}

			return supoort;
		}

		/// <summary>
		/// Row 0 of the table matches on device ID alone and row 1 needs the device ID and the
		/// RevID in column 2 to match. A hit only counts if PCITable also holds a row for that ID
		/// pair; the first such row returns true.
		/// </summary>
		public bool Check_RealtekLan_List(List<PCI_Device_Info> HW_Devices)
		{
			bool Is_Have_Realtek_LAN = false;
			int[,] PCI_ID_List = new int[,] {{-2128277268, 0, 0}, // Realtek NIC
			                                 {-2123886356, -536865704, 22}}; // GC-Thunderbolt 3 controller

			try
			{
				for (int i = 0; i < PCI_ID_List.Length/2; i++)
				{
					foreach (var device in HW_Devices)
					{
						if ((i == 0 && (device.DevID == PCI_ID_List[i, 0])) ||
						    (i == 1 && (device.DevID == PCI_ID_List[i, 0]) && (device.RevID == PCI_ID_List[i, 2])))
						{
							for (int j = 1; j < PCITable_RAW.Count; j++)
							{
                                Pci_Table_Num = Get_PCI_Table_ID(PCITable_RAW[j], PCI_ID_List[i, 0], PCI_ID_List[i, 1]);
								if (Pci_Table_Num != -1)
								{
									Is_Have_Realtek_LAN = true;
									return Is_Have_Realtek_LAN;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log_Fun.Save_to_Log("Check_RealtekLan_List Exception:", ex.Message);
			}
        	return Is_Have_Realtek_LAN;
        }

		/// <summary>
		/// True when a device matches both the device ID and the sub ID in the table and PCITable
		/// has a row for that pair; exceptions are logged and give false.
		/// </summary>
		public bool Check_RAIDXpert_List(List<PCI_Device_Info> HW_Devices)
		{
			bool Is_Have_RAIDXpert = false;
			int[,] PCI_ID_List = new int[,] { {0x43BD1022, 0x10621B21} };	// Xpert2

			try
			{
				for (int i = 0; i < PCI_ID_List.Length/2; i++)
				{
					foreach (var device in HW_Devices)
					{
						if ((device.DevID == PCI_ID_List[i, 0]) && (device.SubID == PCI_ID_List[i, 1]))
						{
							for (int j = 1; j < PCITable_RAW.Count; j++)
							{
								Pci_Table_Num = Get_PCI_Table_ID(PCITable_RAW[j], PCI_ID_List[i, 0], PCI_ID_List[i, 1]);
								if (Pci_Table_Num != -1)
								{
									Is_Have_RAIDXpert = true;
									return Is_Have_RAIDXpert;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log_Fun.Save_to_Log("Check_RAIDXpert_List Exception:", ex.Message);
			}

			return Is_Have_RAIDXpert;
		}

		/// <summary>
		/// An exception anywhere stops the whole walk, but the entries collected up to that point
		/// are still returned.
		/// </summary>
		public List<UpdateItemInfo> Get_Update_List(List<PCI_Device_Info> HW_Devices, List<PackageInfo> packageInfos, bool isGetFakeInfoFlag = false)
		{
			List<UpdateItemInfo> Update_Items_List = new List<UpdateItemInfo>();
			List<int> Driver_Nums = new List<int>();
			List<int> DriverTable_Nums = new List<int>();
			int hw, pci, tb;
            PackageInfo package = new PackageInfo();
       
            try
			{
				// The PCITable loop starts at 1 because row 0 of PCITable_RAW is a header; every
				// entry of HW_Devices is checked.
				for (hw = 0; hw < HW_Devices.Count; hw++) 
				{
					for (pci = 1; pci < PCITable_RAW.Count; pci++) 
					{
                        Pci_Table_Num = Get_PCI_Table_ID(PCITable_RAW[pci], HW_Devices[hw].DevID, HW_Devices[hw].SubID);
						if (Pci_Table_Num != -1) 
						{
							foreach (int Driver_Num in Get_ID_To_Driver_Driver_Num(Pci_Table_Num)) 
							{
								// DriverTable row index for this driver number; -1 means the
								// number from IDtoDriver has no DriverTable row and is only
								// logged.
								tb = Get_Driver_Table_Index(Driver_Num);
								if (tb != -1) 
								{
									string cVer = string.Empty;
									// If no package has this driver ID, an empty package is used,
									// because the variable is reset for each driver.
									package = new PackageInfo();
									// The first package whose DriverID matches is cloned, so the
									// version lookup cannot change the caller's list.
									for (int i = 0; i < packageInfos.Count; i++)
									{
										PackageInfo driver = packageInfos[i];

										if (driver.DriverID == Driver_Num)
										{
											package = (PackageInfo)driver.Clone();
											break;
										}
									}
										// The device's own PCI_ver is passed as the fallback
										// version used by the PCI-device mode and by packages with
										// no registry data.
										cVer = Get_Ver_string(tb, package, HW_Devices[hw].PCI_ver);
									UpdateItemInfo item = Set_To_Update_Info(tb, cVer, isGetFakeInfoFlag);
                                if (item != null) 
									{
										Update_Items_List.Add (item);
										Log_Fun.Save_to_Log ("Get_Driver_Table_Index OK", PCITable_RAW [pci] [1] + PCITable_RAW [pci] [2]);
									}
								} 
								else 
								{
									string dev = string.Format ("{0:x}:{1:x}", HW_Devices [hw].DevID, HW_Devices [hw].SubID);
									Log_Fun.Save_to_Log ("Get_Driver_Table_Index Fail", dev + ":" + PCITable_RAW [pci] [1] + PCITable_RAW [pci] [2]);
								}
							}
							// Only the first PCITable row that matches a device is used; later
							// rows for the same device are skipped.
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log_Fun.Save_to_Log ("Get_Update_List Exception:", ex.Message);
			}

			return Update_Items_List;
		}

		/// <summary>
		/// Builds one driver entry from DriverTable column 13 (the server version) and the URL from
		/// Get_Driver_Url. Its size comes from an HTTP header request.
		/// </summary>
		private UpdateItemInfo Set_To_Update_Info(int Driver_Table_index, string szCurrVersion, bool isGetFakeInfoFlag)
		{
			UpdateItemInfo result = new UpdateItemInfo ();
			result.GroupName = UpdateGroup.Highest;
			result.isSelected = true;
			result.ItemType = UpdateType.Driver;
			result.Product = Category_ID_Enum.MB;
			result.RequireRestart = false;
			result.Status = new StatusInfo ();

			string[] Desps = Get_Driver_Desp (Driver_Table_index);
			string UrlURL = Get_Driver_Url(Driver_Table_index);
			int SizeValue = Get_File_Size (UrlURL);
			string szCurver = szCurrVersion;
			string szWebver = DriverTable_RAW[Driver_Table_index][13];

			if (isGetFakeInfoFlag)
			{
				if (string.Equals(szCurver, "0.0.0.0"))
				{
					szCurver = "N/A";
				}

				result.FileSize = Get_Size_Str (SizeValue);
				result.ItemDescription = new DetailInformation ()
				{
					Category = UpdateType.Driver,
					ProductType = Category_ID_Enum.MB,
					Descriptions = Desps[1],
					Version = DriverTable_RAW [Driver_Table_index] [13],
					ReleasedDate = "",
					FileSize = result.FileSize,
				};
				result.Status = new StatusInfo ()
				{
					StatusMsg = SetupStatus.NotStarted,
					ProgressValue = 0,
				};
				result.Name = Desps[0];
				result.Version = szCurver;
				result.NewVersion = szWebver;
				result.Link = UrlURL;
				Log_Fun.Save_to_Log("Set_To_Update_Info OK URL", UrlURL);
			}
			else
			{
				if (SizeValue != 0 && Check_Version(szWebver, szCurver))
				{
					result.FileSize = Get_Size_Str(SizeValue);
					result.ItemDescription = new DetailInformation()
					{
						Category = UpdateType.Driver,
						ProductType = Category_ID_Enum.MB,
						Descriptions = Desps[1],
						Version = DriverTable_RAW[Driver_Table_index][13],
						ReleasedDate = "",
						FileSize = result.FileSize,
					};
					result.Status = new StatusInfo()
					{
						StatusMsg = SetupStatus.NotStarted,
						ProgressValue = 0,
					};
					result.Name = Desps[0];
					result.Version = szCurver;
					result.NewVersion = szWebver;
					result.Link = UrlURL;
					Log_Fun.Save_to_Log("Set_To_Update_Info OK URL", UrlURL);
				}
				else
				{
					result = null;
					Log_Fun.Save_to_Log("Set_To_Update_Info Fail URL", UrlURL + " Current Ver:" + szCurver + " File_Size:" + SizeValue.ToString());
				}
			}


			return result;
		}

		/// <summary>
		/// Reads the value named after the driver name under the 32-bit view of
		/// HKLM\SOFTWARE\DownloadCenter\Sub; a missing key or value, or any exception, leaves
		/// "N/A".
		/// </summary>
		private string Get_I_Ver_string(string Desp, string PCI_Ver)
		{
			string result = "N/A";
			try
			{
				RegistryKey localKey;
				localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\DownloadCenter\\Sub");
				if (localKey != null)
				{
					result = (string)localKey.GetValue (Desp, "N/A");
				}
			}
			catch (Exception ex)
			{
			}

			return result;
		}

		/// <summary>
		/// Chooses the version source from DriverTable column 5. The PCI-device mode and unknown
		/// modes return PCI_Ver. The REG-key mode reads a named value, but returns PCI_Ver when
		/// both path and name are empty and stays empty when only one of them is set. The search
		/// mode looks up the package DisplayName in the Uninstall tree. Any exception returns an
		/// empty string.
		/// </summary>
		private string Get_Ver_string(int DriverNumIndex, PackageInfo packageInfo, string PCI_Ver)
		{
			DriverVer_Index_enum driverMode = DriverVer_Index_enum.Check_Unknow;
			string result = string.Empty;
			string regPath = string.Empty;
			string regKeyName = string.Empty;
			RegistryView registryView = RegistryView.Default;

            try
			{
				driverMode = Get_DriverVerIndex(DriverNumIndex);

                if (driverMode == DriverVer_Index_enum.Check_PCI_Device)
				{
					result = PCI_Ver;
				}
				else if (driverMode == DriverVer_Index_enum.Check_REG_Key)
				{
					registryView = packageInfo.RegistryKeyView;
					regPath = packageInfo.RegistryKeyPath;
					regKeyName = packageInfo.RegistryKeyName;
                    
					if (string.IsNullOrEmpty(regPath) && string.IsNullOrEmpty(regKeyName))
					{
						result = PCI_Ver;
						return result;
					}

					if (!string.IsNullOrEmpty(regPath) && !string.IsNullOrEmpty(regKeyName))
					{
						result = GetRegistryVersion(registryView, regPath, regKeyName);
					}
				}
				else if (driverMode == DriverVer_Index_enum.Search_REG_Key)
				{
					registryView = packageInfo.RegistryKeyView;

					if (string.IsNullOrEmpty(packageInfo.DisplayName))
					{
						result = PCI_Ver;
						return result;
					}

					RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView).CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
					string subKey = packageInfo.DisplayName;

					result = SearchSubKeys(key, subKey);
					if (string.IsNullOrEmpty(result))
					{
						result = "N/A";
					}
                }
				else
				{
					result = PCI_Ver;
				}
			}
			catch (Exception ex)
			{
				result = string.Empty;
			}

			return result;
		}

		/// <summary>
		/// "N/A" when the key or the value is missing; a value that is not a string makes the cast
		/// throw, which Get_Ver_string turns into an empty string.
		/// </summary>
		private string GetRegistryVersion(RegistryView registryView, string regPath, string regKeyName)
		{
			string result = string.Empty;

			result = "N/A";
			RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView).OpenSubKey(regPath);
			if (localKey != null)
			{
				result = (string)localKey.GetValue(regKeyName, "N/A");
			}

			return result;
		}

		private string GetRegistryProcessName()
		{
			string result = string.Empty;

			result = "N/A";
			RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default).OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
			if (localKey != null)
			{
				result = (string)localKey.GetValue("ProcessorNameString", "N/A");
			}

			return result;
		}

		private bool Check_Version(string NVERSION, string CVERSION)
		{
			bool result = false;
			try
			{
				string[] AVERSION = NVERSION.Split('.');
				string[] BVERSION = CVERSION.Split('.');

				int N1 = 0, N2 = 0, N3 = 0, N4 = 0, C1 = 0, C2 = 0, C3 = 0, C4 = 0;

				if (CVERSION.CompareTo("N/A") == 0)
				{
					result = true;
					return result;
				}

				if (AVERSION.Length != BVERSION.Length)
				{
					if (CVERSION.CompareTo("N/A") == 0)
					{
						result = true;
					}
					else
					{
						result = false;
					}
				}
				else
				{
					for (int i = 0; i < AVERSION.Length; i++)
					{
						// A part pair that does not parse as two integers is left at 0 on both
						// sides, and parts past the fourth are ignored.
						if (int.TryParse(AVERSION[i], out int x) && int.TryParse(BVERSION[i], out int y))
						{
							switch (i)
							{
								case 0:
									N1 = x;
									C1 = y;
									break;
								case 1:
									N2 = x;
									C2 = y;
									break;
								case 2:
									N3 = x;
									C3 = y;
									break;
								case 3:
									N4 = x;
									C4 = y;
									break;
								default:
									break;
							}
						}
					}

					Version NVer = new Version(N1, N2, N3, N4);
					Version CVer = new Version(C1, C2, C3, C4);

					if (NVer.CompareTo(CVer) > 0)
					{
						result = true;
					}
				}
			}
			catch (Exception ex)
			{
				if (ex.HResult == -2146233033)
				{
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Besides the "N/A" case, this returns true only when NVERSION compares lower than
		/// CVERSION under System.Version, after the generic and object CompareTo results agree.
		/// Show only writes the caption to the console.
		/// </summary>
		private bool Check_VersionEx(string NVERSION, string CVERSION)
		{
			bool result = false;
			int val1 = 0;
			int val2 = 0;

			if (CVERSION.CompareTo("N/A") == 0)
			{
				result = true;
				return result;
			}

			try
			{
				Version v1 = new Version(NVERSION);
				Version v2 = new Version(CVERSION);
				val1 = v1.CompareTo(v2);
				val2 = v1.CompareTo((object)v2);
				Show("Version:  ", v1, v2, val1, val2);
				if (val1 == val2)
				{
					if (val1 < 0)
					{
						result = true;
					}
					else
					{
						result = false;
					}
				}
			}
			catch (Exception ex)
			{
				if (ex.HResult == -2146233033)
				{
					result = true;
				}
			}

			return result;
		}

		private void Show(string caption, object firstVersion, object secondVersion, int resultGeneric, int resultNonGeneric)
		{
			Console.Write(caption);

			if ((resultGeneric == resultNonGeneric) && (resultGeneric >= 0))
			{
			}
		}

		/// <summary>
		/// URL path built from DriverTable columns 3, 0, 13 and 4, with backslashes turned into
		/// slashes and the whole path upper-cased. For example, "Lan\" + "12" + "_" + "1.0" + "_" +
		/// "x.zip" becomes "LAN/12_1.0_X.ZIP" after Web_Addr.
		/// </summary>
		private string Get_Driver_Url(int Driver_Table_index)
		{
			string result = "";

			try
			{
				string dir_name = DriverTable_RAW[Driver_Table_index][3];
				dir_name += DriverTable_RAW[Driver_Table_index][0];
				dir_name += "_";
				dir_name += DriverTable_RAW[Driver_Table_index][13];
				dir_name += "_";
				dir_name += DriverTable_RAW[Driver_Table_index][4];

				dir_name = dir_name.Replace("\\", "/").ToUpper();
				result = Web_Addr + dir_name;
			}
			catch (Exception ex)
			{
				Log_Fun.Save_to_Log("Get_Driver_Url", ex.Message);
				result = "";
			}

			return result;
		}

		/// <summary>
		/// Column 5 is cast directly to the enum; text that does not parse leaves 0, which becomes
		/// whatever enum member has value 0.
		/// </summary>
		private DriverVer_Index_enum Get_DriverVerIndex(int Driver_Table_index)
		{
			DriverVer_Index_enum driverVer = DriverVer_Index_enum.Check_Unknow;
			int Driver_Ver_Index = 0;
			string Driver_Ver_Web = string.Empty;

			try
			{
				int.TryParse(DriverTable_RAW[Driver_Table_index][5], out Driver_Ver_Index);
				driverVer = (DriverVer_Index_enum)Driver_Ver_Index;
			}
			catch (Exception ex)
			{
				Driver_Ver_Index = -1;
				Log_Fun.Save_to_Log("Get_Driver_VerInDB", ex.Message);
			}

			return driverVer;
		}

		/// <summary>
		/// Downloads the BIOS ini and reads the BIOSVer0 key from the section named by the part
		/// number, defaulting to "F0". The file URL is Web_Addr + "BIOS/P1/P1.F12" for part "P1"
		/// and version "F12". Exceptions are swallowed and leave the list unchanged.
		/// </summary>
		public void Get_Bois_Update_Item(
            string Model_name,
            string Part_number,
            string Version,
            ref List<UpdateItemInfo> lstUpdateItems,
            bool isGetFakeInfoFlag = false)
		{
			try
			{
				StringBuilder returnedString = new StringBuilder (512);
				string Bios_Ver_url = Web_Addr + "BIOS/ver2.ini";
				string dst_pathfile = AppDomain.CurrentDomain.BaseDirectory + "LIB\\Download\\BIOS.ini";
				string BIOS_File_Url = "";
				string Bios_ver_temp = "";
				string httpResponse;
				int http_Code;

				int dl_flag = HTTP_DL_LIB.Get_File_By_HTTP_Request_2 (Bios_Ver_url, dst_pathfile);
				// A nonzero result from the download is treated as success. The fake flag adds the
				// item without checking the version or the header code.
				if (isGetFakeInfoFlag)
				{
					if (dl_flag != 0)
					{
						Tool_Fun.GetPrivateProfileString (Part_number, "BIOSVer0", "F0", returnedString, 512, dst_pathfile);
						Bios_ver_temp = returnedString.ToString();
						BIOS_File_Url = Web_Addr + "BIOS/" + Part_number + "/" + Part_number + "." + Bios_ver_temp;
						// The size returned by the header request is shown as FileSize.
						HTTP_DL_LIB.Get_File_Header_VIA_HTTP(BIOS_File_Url, out http_Code, out httpResponse);
						Set_Bios_Item(Model_name, Version, Bios_ver_temp, BIOS_File_Url, http_Code, ref lstUpdateItems);
					}
				}
				else
				{
					if (dl_flag != 0)
					{
						Tool_Fun.GetPrivateProfileString(Part_number, "BIOSVer0", "F0", returnedString, 512, dst_pathfile);
						Bios_ver_temp = returnedString.ToString();
						// A local version of "T0d" is always offered; any other local version
						// needs the web version to be numerically higher.
						if (CompareBiosVer(Bios_ver_temp, Version) > 0 || Version == "T0d")
						{
							BIOS_File_Url = Web_Addr + "BIOS/" + Part_number + "/" + Part_number + "." + Bios_ver_temp;
							HTTP_DL_LIB.Get_File_Header_VIA_HTTP(BIOS_File_Url, out http_Code, out httpResponse);

							if (http_Code != 0)
							{
								Set_Bios_Item(Model_name, Version, Bios_ver_temp, BIOS_File_Url, http_Code, ref lstUpdateItems);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Returns 0 when either string is empty or does not start with 'F'. Otherwise the digits
		/// are compared: "F12" against "F9" gives 12 &gt; 9, so 1. Equal versions such as "F5"
		/// against "F5" give -1, so only a strictly higher web version counts.
		/// </summary>
		private int CompareBiosVer(string szWeb, string szLocal)
		{
			int result = 0;
			int iWeb = 0;
			int iLocal = 0;

			// Format ex. F01, Fw
			// Remove non-digits
			// Compare version # if greater than 0.
			if ((szWeb.Length <= 0) || (szLocal.Length <= 0))
			{
				return result;
			}

			if (szWeb[0] != 'F' || szLocal[0] != 'F')
			{
				return result;
			}

			try
			{
				int.TryParse(Regex.Replace(szWeb, @"[^0-9]", ""), out iWeb);
				int.TryParse(Regex.Replace(szLocal, @"[^0-9]", ""), out iLocal);
			}
			catch (Exception ex)
			{
				Log_Fun.Save_to_Log("CompareBiosVer get exception: ", ex.Message);
			}
			finally
			{
				if (iWeb > iLocal)
				{
					result = 1;
				}
				else
				{
					result = -1;
				}
			}

			return result;
		}

		/// <summary>
		/// BIOS entries always require a restart. The Size argument is the header-request value,
		/// and the name is the model followed by the local version.
		/// </summary>
		private void Set_Bios_Item(
            string Model_name,
            string Version,
            string Web_ver,
            string BIOS_File_Url,
            int Size,
            ref List<UpdateItemInfo> lstUpdateItems)
		{
			UpdateItemInfo item = new UpdateItemInfo ();
			item.GroupName = UpdateGroup.Highest;
			item.isSelected = true;
			item.ItemType = UpdateType.BIOS;
			item.Product = Category_ID_Enum.MB;
			item.RequireRestart = true;
			item.Status = new StatusInfo ();

			item.FileSize = Get_Size_Str (Size);
			item.ItemDescription = new DetailInformation ()
			{
				Category = UpdateType.BIOS,
				ProductType = Category_ID_Enum.MB,
				Descriptions = Model_name,
				Version = Version,
				ReleasedDate = "",
				FileSize = item.FileSize,
			};
			item.Status = new StatusInfo ()
			{
				StatusMsg = SetupStatus.NotStarted,
				ProgressValue = 0,
			};
			item.Name = Model_name + " " + Version;
			item.Version = Version;
			item.NewVersion = Web_ver;
			item.Link = BIOS_File_Url;

			lstUpdateItems.Add (item);
		}

		/// <summary>
		/// The server address comes from the download library, with "LiveUpdate4" in it swapped for
		/// "DriverUpd" to reach the driver area.
		/// </summary>
		private void Get_Test_Http_Addr()
		{
			Web_Addr = Download_Lib_Class.Get_DL_Server_Addr ();
			Web_Addr = Web_Addr.Replace ("LiveUpdate4", "DriverUpd");
		}

		/// <summary>
		/// The header request's integer output is used as the file size; any exception gives 0,
		/// which Set_To_Update_Info treats as unavailable.
		/// </summary>
		private int Get_File_Size(string Url)
		{
			int result = 0;
			string Response = "";
			try
			{
				HTTP_DL_LIB.Get_File_Header_VIA_HTTP(Url, out result, out Response);
			}
			catch (Exception ex)
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Integer division truncates, and the thresholds are strict: 2,500,000 bytes gives
		/// 2,500,000 / 1,048,576 = 2, so "2MB". Exactly 1,048,576 gives "1024KB", and exactly 1024
		/// gives "1024Byte".
		/// </summary>
		private string Get_Size_Str(int Size_Byte)
		{
			string result = "";
			if (Size_Byte > 1048576) {
				result = (Size_Byte / 1048576).ToString () + "MB";
			} else if (Size_Byte > 1024) {
				result = (Size_Byte / 1024).ToString () + "KB";
			} else {
				result = Size_Byte.ToString () + "Byte";
			}
			return result;
		}

        /// <summary>
        /// Get driver NAS file from server and 
        /// check update if server's version is newer than local.
        /// </summary> 
        /// <param name="regVersion">Local version</param>
        /// <param name="webVersion">Set server's version if found newer version</param>
        /// <returns>If files download successfully, return true, or else.</returns>
        public bool Get_Driver_Data_from_Http(string regVersion, ref string webVersion)
		{
			StringBuilder returnString = null;
			bool result = true;

			var tableKey = string.Empty;
			var webDriverTablePath = string.Empty;
			var webPath = string.Empty;
			var dstKeyPath = string.Empty;
			var driverDataPath = string.Empty;

			// The result stays true when the ini download fails or the server path is not newer;
			// it turns false only when a CSV download fails, and then webVersion keeps its old
			// value.
			try
			{
				returnString = new StringBuilder(512);
				var key_http_file = Web_Addr + "Drvdata/ver2.ini";
				dstKeyPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"LIB\Download\Drvdata.ini");
				driverDataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Lib\LanriNor\DrvData");

				// get Drvdata.ini
				if (HTTP_DL_LIB.Get_File_By_HTTP_Request_2(key_http_file, dstKeyPath) != 0)
				{
					// Get version for drvdata path from Drvdata.ini that downloaded from server.
					Tool_Fun.GetPrivateProfileString("Info", "path", regVersion, returnString, 512, dstKeyPath);
					
                    // WebKeyPath is a secondary path to different versions of data.
					tableKey = returnString.ToString();

                    // If server version is larger than local version.
					if (tableKey.CompareTo(regVersion) > 0)
					{
                        foreach (var csvFile in DrvDataBaseFiles)
                        {
                            var dstTablePath = string.Empty;
                            var webTablePath = string.Empty;

                            // Download NAS file.
                            webDriverTablePath = Web_Addr + "Drvdata/" + tableKey + "/" + csvFile;

                            dstTablePath = Path.Combine(driverDataPath, csvFile);
                            if (HTTP_DL_LIB.Get_File_By_HTTP_Request_2(webDriverTablePath, dstTablePath) == 0)
                            {
                                result = false;
                            }
                        }

						if (result)
						{
							webVersion = tableKey;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log_Fun.Save_to_Log("Get_Driver_Data_from_Http get Exception =", ex.Message);
			}

			return result;
        }

		/// <summary>
		/// Column 2 of the DriverTable row is the description number searched for in DriverDesp. If
		/// no row matches, both returned strings stay null. A non-numeric column 2 throws before
		/// the try block and reaches the caller's handler.
		/// </summary>
		private string[] Get_Driver_Desp(int Driver_Table_index)
		{
			string[] Desps = new string[2];//0 Driver_Name;1 Desp
			int Desp_Num_Index = Convert.ToInt32(DriverTable_RAW[Driver_Table_index][2], 10);
			int Desp_Num_In_DB = 0;

			try
			{
				for (int i = 1; i < DriverDesp_RAW.Count; i++)
				{
					Desp_Num_In_DB = Convert.ToInt32(DriverDesp_RAW[i][0], 10);

					if (Desp_Num_Index == Desp_Num_In_DB)
					{
						Desps[0] = DriverDesp_RAW[i][1];
						Desps[1] = DriverDesp_RAW[i][2];
						break;
					}
				}
			}
			catch (Exception e)
			{
			}

			return Desps;
		}

		/// <summary>
		/// Returns the IDtoDriver column that marks OS support: 16 for builds below 22000, and 3
		/// otherwise. Column 3 is also used when the OS version is not 6.2 or higher, when the
		/// build number does not parse, or when a registry read throws.
		/// </summary>
		private int Get_Os_Type()
		{
			int osNum = 3;

			try
			{

				Version realVersion = Environment.OSVersion.Version;
				string prodName = string.Empty;
				string csdVersion = string.Empty;
				Int32 build = 0;

				//win8 or newer
				if (((realVersion.Major == 6) && (realVersion.Minor >= 2)))
				{
					RegistryKey localKey;
					localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
					localKey = localKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");

					if (localKey != null)
					{
						prodName = localKey.GetValue("ProductName").ToString();
						var checkBuildValue = Int32.TryParse(localKey.GetValue("CurrentBuildNumber").ToString(), out build);
						if(checkBuildValue)
						{ 
							if(build >= 22000)
							{
								osNum = 3;
							}
							else
							{
								osNum = 16;
							}
						}
						localKey.Close();
					}
				}
			}
			catch (Exception e)
			{
			}

			return osNum;
		}

		/// <summary>
		/// Collects column 2 driver numbers of every IDtoDriver row whose column 1 equals the PCI
		/// table ID and whose OS column holds "1". A row that fails to convert stops the scan and
		/// returns what was found so far.
		/// </summary>
		private List<int> Get_ID_To_Driver_Driver_Num(int PCI_ID)
		{
			List<int> result_List = new List<int>();

			int PCI_ID_Num;

			try
			{

				for (int i = 1; i < IDtoDriver_RAW.Count; i++)
				{
					PCI_ID_Num = Convert.ToInt32(IDtoDriver_RAW[i][1], 10);
					if (PCI_ID == PCI_ID_Num)
					{
						if (IDtoDriver_RAW[i][Get_Os_Type()].CompareTo("1") == 0)
						{
							result_List.Add(Convert.ToInt32(IDtoDriver_RAW[i][2], 10));
						}
						else
						{
							Log_Fun.Save_to_Log("Get_ID_To_Driver_Driver_Num", "Check OS Fail" + IDtoDriver_RAW[i][0]);
						}
					}
				}
			}
			catch (Exception e)
			{
			}

			return result_List;
		}

		/// <summary>
		/// Returns the first row whose column 0 equals the driver ID, or -1. A non-numeric column 0
		/// ends the scan with -1 unless a match came before it.
		/// </summary>
		private int Get_Driver_Table_Index(int Driver_ID)
		{
			int result;
			result = -1;

			try
			{
				for (int i = 1; i < DriverTable_RAW.Count; i++)
				{
					if (Convert.ToInt32(DriverTable_RAW[i][0], 10) == Driver_ID)
					{
						result = i;
						break;
					}
				}
			}
			catch (Exception e)
			{
			}

			return result;
		}

		/// <summary>
		/// Column 2 equal to 0 means the row matches on the hex device ID in column 1 alone; any
		/// other value also needs the hex sub ID in column 3, and a row with an empty column 3
		/// never matches. Column 5 is returned in decimal. For example, a column 1 of "1A2B" is
		/// read as 6699, and conversion failures give -1.
		/// </summary>
		private int Get_PCI_Table_ID(string[] PCI_RAW, int DevID, int SubID)
		{
			int result = -1;
			int DevID_INI, SubID_INI;
			try
			{
				if (Convert.ToInt32(PCI_RAW[2], 10) == 0)
				{
                    DevID_INI = Convert.ToInt32(PCI_RAW[1], 16);
					if (DevID == DevID_INI)
					{
                        result = Convert.ToInt32(PCI_RAW[5], 10);
						return result;
					}
				}
				else
				{
					DevID_INI = Convert.ToInt32(PCI_RAW[1], 16);
                    if (PCI_RAW[3].Length != 0)
					{
						SubID_INI = Convert.ToInt32(PCI_RAW[3], 16);

                        if (DevID == DevID_INI && SubID == SubID_INI)
						{
                            result = Convert.ToInt32(PCI_RAW[5], 10);
							return result;
						}
					}
                }
			}
			catch (Exception e)
			{
			}

			return result;
		}

		/// <summary>
		/// Recursively search value of DisplayVersion 
		/// in all the subkeys of the passed registry key.
		/// </summary>        
		private static string SearchSubKeys(RegistryKey root, string searchKey)
		{
			string version = string.Empty;
			if (root == null)
			{
				return version;
			}

			// The search is depth-first and only descends into subkeys that have a non-empty
			// DisplayName that differs from the target. The first hit wins, a missing
			// DisplayVersion gives null, and no match gives an empty string.
			var subkeyNames = root.GetSubKeyNames();
			foreach (var skName in subkeyNames)
			{
				try
				{
					using (var skey = root.OpenSubKey(skName))
					{
						if(skey!=null)
						{
							string displayName = skey.GetValue("DisplayName")?.ToString();
							if (!string.IsNullOrEmpty(displayName))
							{
								if (displayName == searchKey)
								{
									version = skey.GetValue("DisplayVersion")?.ToString();
									break;
								}
								else
								{
									version = SearchSubKeys(skey, searchKey);
									if (!string.IsNullOrEmpty(version))
									{
										break;
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					root = null;
					Log_Fun.Save_to_Log("SearchSubKeys :", ex.Message);
				}
			}

			return version;
		}
	}
}
