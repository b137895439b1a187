/*
 * Runs one maintenance action chosen by a command-line switch behind a fully transparent form,
 * then ends the process. The string constructor hands the switch to IXTELIOFun, which maps it to
 * Helper calls, file-system work, a schtasks run or an immediate restart. Both "-assign" and
 * "-reassign" prune Helper.ProfileFolder. Each model folder whose leaf name differs from
 * FolderName is deleted. Inside the matching folder, only the subfolder named identity is kept
 * long enough for its files to be moved into Helper.ProfilePath. Unknown switches do nothing
 * before the exit.
 */
using CoreFrame;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;

using System.Windows.Forms;

namespace MinoLin
{
	public class Form1 : System.Windows.Forms.Form
	{
		public Form1()
		{
			this.InitializeComponent();
			// Without a switch the process ends as soon as the form is built, so no action runs.
			Environment.Exit(Environment.ExitCode);
		}

		public Form1(string parameter)
		{
			this.InitializeComponent();
			// IXTELIOFun finishes with Environment.Exit, so this constructor never returns to its
			// caller.
			this.IXTELIOFun(parameter);
		}

		private void IXTELIOFun(string paramenter)
		{
			// Matching is exact and case-sensitive. A null or unlisted switch lands in default.
			switch (paramenter)
			{
			case "-RS":
				Helper.RestoreToDefault();
				break;
			case "-assign":
				// If Helper.NB() is false, or ModelBoost leaves FolderName null, the same five
				// remove/DT calls run instead.
				if (Helper.NB())
				{
					Helper.WimRestore();
					Helper.ModelBoost(out this.FolderName);
					if (this.FolderName != null)
					{
						// Pruning happens only while ProfilePath is absent. It is created first so
						// the moves below have a target, and later runs skip straight to
						// WmiSetting.
						if (!Directory.Exists(Helper.ProfilePath))
						{
							Directory.CreateDirectory(Helper.ProfilePath);
							this.identity = Helper.cpugpu();
							string[] directories = Directory.GetDirectories(Helper.ProfileFolder);
							int num = 0;
							while (num < directories.Length)
							{
								string modelFolder = directories[num];
								// Takes the leaf folder name. For example, "C:\P\ModelA" gives
								// 4+1=5, which yields "ModelA". With no separator, -1+1=0 keeps
								// the whole string.
								int nameStart = modelFolder.LastIndexOf(Path.DirectorySeparatorChar) + 1;
								string modelName = modelFolder.Substring(nameStart, modelFolder.Length - nameStart);
								// Non-matching model folders are removed recursively with all
								// their contents.
								if (modelName != this.FolderName)
								{
									System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(modelFolder);
									directoryInfo.Delete(true);
								}
								else if (modelName == this.FolderName)
								{
									foreach (string identityFolder in Directory.GetDirectories(modelFolder))
									{
										int identityNameStart = identityFolder.LastIndexOf(Path.DirectorySeparatorChar) + 1;
										string identityName = identityFolder.Substring(identityNameStart, identityFolder.Length - identityNameStart);
										// Within the kept model, only the subfolder named identity
										// survives; every other one is deleted recursively.
										if (identityName != this.identity)
										{
											System.IO.DirectoryInfo directoryInfo2 = new System.IO.DirectoryInfo(identityFolder);
											directoryInfo2.Delete(true);
										}
										else if (identityName == this.identity)
										{
											System.IO.DirectoryInfo directoryInfo3 = new System.IO.DirectoryInfo(identityFolder);
											foreach (FileInfo fileInfo in directoryInfo3.GetFiles())
											{
												// If ProfilePath already holds a file of the same
												// name, MoveTo throws, and nothing in "-assign"
												// catches it.
												fileInfo.MoveTo(Path.Combine(Helper.ProfilePath, fileInfo.Name));
											}
											Helper.Del_txt(ref Helper.ProfilePath);
											// The non-recursive delete needs the folder empty, so
											// it must follow the moves; a leftover subfolder makes
											// it throw.
											Directory.Delete(identityFolder);
										}
									}
									// This succeeds only after the loop has emptied the folder of
									// its identity subfolders and no loose files remain.
									Directory.Delete(modelFolder);
								}
								num++;
							}
							// ProfileFolder is empty by now because every model folder was deleted
							// in the loop.
							Directory.Delete(Helper.ProfileFolder);
						}
						Helper.WmiSetting(Application.StartupPath + "\\acpimof.dll");
						Helper.NotBelongNB();
						Helper.SettingNB();
					}
					else
					{
						Helper.RemoveProfile();
						Helper.RemoveColor();
						Helper.RemoveOSD();
						Helper.NotBelongDT();
						Helper.SettingDT();
					}
				}
				else
				{
					Helper.RemoveProfile();
					Helper.RemoveColor();
					Helper.RemoveOSD();
					Helper.NotBelongDT();
					Helper.SettingDT();
				}
				// Reached on all three "-assign" paths.
				Helper.RemoveGen1Wim();
				break;
			case "-ATSK":
				try
				{
					string taskXml = Application.StartupPath + "\\GCCTSK.xml";
					// WaitForExit makes schtasks finish reading the XML before it is deleted. Any
					// failure is swallowed.
					Process.Start("schtasks", "/create /xml \"" + taskXml + "\" /tn GCC").WaitForExit();
					if (File.Exists(taskXml))
					{
						File.Delete(taskXml);
					}
				}
				catch
				{
				}
				break;
			case "-agree":
				Helper.ImgPacking();
				break;
			case "-reassign":
				// Unlike "-assign", this does nothing when Helper.NB() is false, skips WimRestore
				// and WmiSetting, and swallows all errors.
				if (!Helper.NB())
				{
					break;
				}
				try
				{
					Helper.ModelBoost(out this.FolderName);
					if (this.FolderName != null && !Directory.Exists(Helper.ProfilePath))
					{
						Directory.CreateDirectory(Helper.ProfilePath);
						this.identity = Helper.cpugpu();
						string[] directories2 = Directory.GetDirectories(Helper.ProfileFolder);
						for (int j = 0; j < directories2.Length; j++)
						{
							string modelFolder = directories2[j];
							int nameStart = modelFolder.LastIndexOf(Path.DirectorySeparatorChar) + 1;
							string modelName = modelFolder.Substring(nameStart, modelFolder.Length - nameStart);
							if (modelName != this.FolderName)
							{
								System.IO.DirectoryInfo directoryInfo4 = new System.IO.DirectoryInfo(modelFolder);
								directoryInfo4.Delete(true);
							}
							else if (modelName == this.FolderName)
							{
								foreach (string identityFolder in Directory.GetDirectories(modelFolder))
								{
									int identityNameStart = identityFolder.LastIndexOf(Path.DirectorySeparatorChar) + 1;
									string identityName = identityFolder.Substring(identityNameStart, identityFolder.Length - identityNameStart);
									if (identityName != this.identity)
									{
										System.IO.DirectoryInfo directoryInfo5 = new System.IO.DirectoryInfo(identityFolder);
										directoryInfo5.Delete(true);
									}
									else if (identityName == this.identity)
									{
										System.IO.DirectoryInfo directoryInfo6 = new System.IO.DirectoryInfo(identityFolder);
										foreach (FileInfo fileInfo2 in directoryInfo6.GetFiles())
										{
											fileInfo2.MoveTo(Path.Combine(Helper.ProfilePath, fileInfo2.Name));
										}
										Helper.Del_txt(ref Helper.ProfilePath);
										Directory.Delete(identityFolder);
									}
								}
								Directory.Delete(modelFolder);
							}
						}
						Directory.Delete(Helper.ProfileFolder);
					}
				}
				catch
				{
				}
				break;
			case "-fileremove":
				if (!Helper.NB())
				{
					break;
				}
				try
				{
					Helper.RemoveProfile();
				}
				catch
				{
				}
				break;
			case "-K2":
				try
				{
					// The process is stopped before RemoveOSD runs.
					Helper.KillProcess("OSDwindow");
					Helper.RemoveOSD();
				}
				catch
				{
				}
				break;
			case "-K3":
				try
				{
					Helper.KillProcess("GCC");
					Helper.WimBackup();
				}
				catch
				{
				}
				break;
			case "-work":
				try
				{
					Helper.WmiSetting(Application.StartupPath + "\\acpimof.dll");
					// "-r -t 0" restarts with no delay, right after WmiSetting.
					Process.Start("shutdown.exe", "-r -t 0");
				}
				catch
				{
				}
				break;
			default:
				break;
			}
			// Every case breaks to here, so each switch ends the process.
			Environment.Exit(Environment.ExitCode);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Zero opacity, no border, icon or taskbar entry keep the form unseen while a switch runs.
		/// </summary>
		private void InitializeComponent()
		{
			base.SuspendLayout();
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(13f, 24f);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new global::System.Drawing.Size(114, 78);
			FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Form1";
			Opacity = 0.0;
			ShowIcon = false;
			ShowInTaskbar = false;
			this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MinoLin";
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Set by Helper.ModelBoost; null selects the DT branch in "-assign" and skips pruning in
		/// "-reassign".
		/// </summary>
		private string FolderName;

		/// <summary>
		/// Taken from Helper.cpugpu() and compared with identity subfolder names during pruning.
		/// </summary>
		private string identity;

		private IContainer components;
	}
}
