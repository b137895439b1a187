using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace CoreFrame
{
	/// <summary>
	/// The maintenance steps that 013 (MinoLin) runs on the suite's install folder, the folder the running
	/// program starts from. Beside the program lie: the shipped profile tree ProfileFolder
	/// (&lt;model&gt;\&lt;cpu-gpu identity&gt;\files), the folder ProfilePath the model's profiles are used from,
	/// the panel's color files (Color), the OSD program (OSDwindow.*), the WIM images of the profiles, the
	/// files that belong to one platform only (NB, DT folders) and the platform setting (Setting.ini).
	/// The model, processor and display adapter are read from the registry, where Windows keeps them;
	/// WIM images are made and applied by the OS's dism, the MOF is registered by its mofcomp.
	/// </summary>
	public static class Helper
	{
		private static readonly string StartupPath = AppDomain.CurrentDomain.BaseDirectory;

		public static string ProfilePath = Path.Combine(StartupPath, "Profile");

		public static string ProfileFolder = Path.Combine(StartupPath, "Profiles");

		private static readonly string ColorFolder = Path.Combine(StartupPath, "Color");

		// The image of the model's default profiles (-agree packs it, -RS restores it), the backup of the
		// profiles in use (-K3 packs it, -assign restores it) and the first generation's image.
		private static readonly string DefaultImage = Path.Combine(StartupPath, "Profile.wim");

		private static readonly string BackupImage = Path.Combine(StartupPath, "ProfileBackup.wim");

		private static readonly string Gen1Image = Path.Combine(StartupPath, "Gen1.wim");

		private static readonly string SettingFile = Path.Combine(StartupPath, "Setting.ini");

		/// <summary>Puts the model's default profiles (the image -agree packed) back in ProfilePath.</summary>
		public static void RestoreToDefault()
		{
			if (File.Exists(DefaultImage))
			{
				DeleteFolder(ProfilePath);
				ApplyImage(DefaultImage, ProfilePath);
			}
		}

		/// <summary>True on a notebook: the BIOS names one of the suite's notebook models.</summary>
		public static bool NB()
		{
			return ModelProcess.M_Code("NB", BiosModelName()) != null;
		}

		/// <summary>Puts back the profiles that -K3 backed up, once.</summary>
		public static void WimRestore()
		{
			if (File.Exists(BackupImage))
			{
				ApplyImage(BackupImage, ProfilePath);
				File.Delete(BackupImage);
			}
		}

		/// <summary>
		/// The model's folder in the profile tree; null when the model has none there and no profiles are in
		/// use yet (a model without profiles).
		/// </summary>
		public static void ModelBoost(out string FolderName)
		{
			string code = ModelProcess.M_Code("Profile", BiosModelName());
			FolderName = code != null && (Directory.Exists(Path.Combine(ProfileFolder, code)) || Directory.Exists(ProfilePath)) ? code : null;
		}

		/// <summary>The identity folder name of this machine: processor name and display adapter name.</summary>
		public static string cpugpu()
		{
			string cpu = ReadValue(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0", "ProcessorNameString");
			string gpu = string.Empty;
			// Adapters are numbered 0000, 0001, ...; the discrete one follows the integrated one, so the last wins.
			for (int i = 0; ; i++)
			{
				string desc = ReadValue(@"SYSTEM\CurrentControlSet\Control\Class\{4d36e968-e325-11ce-bfc1-08002be10318}\" + i.ToString("0000"), "DriverDesc");
				if (desc == null)
				{
					break;
				}
				gpu = desc;
			}
			return (cpu ?? string.Empty).Trim() + "_" + gpu.Trim();
		}

		/// <summary>Deletes the text files in the folder.</summary>
		public static void Del_txt(ref string dir)
		{
			foreach (string file in Directory.GetFiles(dir, "*.txt"))
			{
				File.Delete(file);
			}
		}

		/// <summary>Registers the WMI classes of the ACPI MOF with WMI.</summary>
		public static void WmiSetting(string mofPath)
		{
			Run("mofcomp", "\"" + mofPath + "\"");
		}

		/// <summary>Removes the desktop-only files, which do not belong on a notebook.</summary>
		public static void NotBelongNB()
		{
			DeleteFolder(Path.Combine(StartupPath, "DT"));
		}

		public static void SettingNB()
		{
			WritePlatform("NB");
		}

		/// <summary>Removes the profiles: the ones in use and the shipped tree.</summary>
		public static void RemoveProfile()
		{
			DeleteFolder(ProfilePath);
			DeleteFolder(ProfileFolder);
		}

		public static void RemoveColor()
		{
			DeleteFolder(ColorFolder);
		}

		/// <summary>Removes the OSD program's files.</summary>
		public static void RemoveOSD()
		{
			foreach (string file in Directory.GetFiles(StartupPath, "OSDwindow.*"))
			{
				File.Delete(file);
			}
		}

		/// <summary>Removes the notebook-only files, which do not belong on a desktop.</summary>
		public static void NotBelongDT()
		{
			DeleteFolder(Path.Combine(StartupPath, "NB"));
		}

		public static void SettingDT()
		{
			WritePlatform("DT");
		}

		public static void RemoveGen1Wim()
		{
			if (File.Exists(Gen1Image))
			{
				File.Delete(Gen1Image);
			}
		}

		/// <summary>Packs the model's profiles as they are now into the default image.</summary>
		public static void ImgPacking()
		{
			CaptureImage(ProfilePath, DefaultImage);
		}

		/// <summary>Ends the processes of exactly this name (with its case: "GCC" is not "gcc").</summary>
		public static void KillProcess(string name)
		{
			foreach (Process process in Process.GetProcesses())
			{
				try
				{
					if (process.ProcessName == name)
					{
						process.Kill();
					}
				}
				catch (InvalidOperationException)
				{
					// the process ended while it was looked at
				}
			}
		}

		/// <summary>Packs the profiles in use into the backup image.</summary>
		public static void WimBackup()
		{
			CaptureImage(ProfilePath, BackupImage);
		}

		private static string BiosModelName()
		{
			return ReadValue(@"HARDWARE\DESCRIPTION\System\BIOS", "SystemProductName");
		}

		private static string ReadValue(string key, string name)
		{
			using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(key))
			{
				return registryKey == null ? null : registryKey.GetValue(name) as string;
			}
		}

		private static void WritePlatform(string platform)
		{
			File.WriteAllText(SettingFile, "[Setting]\r\nPlatform=" + platform + "\r\n");
		}

		private static void DeleteFolder(string path)
		{
			if (Directory.Exists(path))
			{
				Directory.Delete(path, true);
			}
		}

		private static void CaptureImage(string dir, string image)
		{
			if (!Directory.Exists(dir))
			{
				return;
			}
			if (File.Exists(image))
			{
				File.Delete(image);
			}
			Run("dism", "/Capture-Image /ImageFile:\"" + image + "\" /CaptureDir:\"" + dir + "\" /Name:Profile");
		}

		private static void ApplyImage(string image, string dir)
		{
			Directory.CreateDirectory(dir);
			Run("dism", "/Apply-Image /ImageFile:\"" + image + "\" /Index:1 /ApplyDir:\"" + dir + "\"");
		}

		private static void Run(string file, string arguments)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo(file, arguments);
			startInfo.UseShellExecute = false;
			startInfo.CreateNoWindow = true;
			using (Process process = Process.Start(startInfo))
			{
				process.WaitForExit();
			}
		}
	}
}
