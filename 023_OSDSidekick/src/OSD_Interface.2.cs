using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Xml;
using static DDC;

namespace OSDSidekick
{
    public partial class OSD_Interface
	{

		/// <summary>
		/// Dispatches one settings command to the active monitor. The id picks the feature and
		/// cmd_value carries its setting; most features use only the low byte.
		/// </summary>
		public void SetMonitorFunc(int id, int cmd_value)
		{
			// Id 35 runs on a BackgroundWorker so the game-timer sequence, with its 200 ms pauses,
			// does not block the caller. The value travels through extra_cmd rather than a worker
			// argument.
			if (id == 35)
			{
				BackgroundWorker backgroundWorker = new BackgroundWorker();
				backgroundWorker.WorkerSupportsCancellation = true;
				backgroundWorker.WorkerReportsProgress = true;
				extra_cmd = cmd_value;
				backgroundWorker.DoWork += setfunc;
				backgroundWorker.RunWorkerAsync();
				return;
			}



			// All_Monitor is a value type, so static_p is a copy. Every change made to it below
			// takes effect only when it is written back to MonitorDev at the end of the method.
			All_Monitor static_p = default(All_Monitor);
			static_p = MonitorDev[Monitor_act_Index];
			Monitor_Handle m_handle = HandleConvert(static_p);
			// Values above 255 are truncated here, so 300 arrives as 44. The meter cases below
			// pass the full value as a double instead.
			byte cmd_byte = (byte)cmd_value;
			double cmd_value_double = (double)cmd_value;
			// Splits the value into two bytes for the timer setting. For example, 0x0503 gives
			// cmd_valueH = 5 and cmd_valueL = 3.
			byte cmd_valueH = (byte)((cmd_value >> 8) & 0xFF);
			byte cmd_valueL = (byte)(cmd_value & 0xFF);
			switch (id)
			{
				case 0x84:
					SetRotate(m_handle, cmd_byte);
					break;
				case 0xA0:
					SetBrightness(m_handle, cmd_byte);
					break;
				case 0xA1:
					SetContrast(m_handle, cmd_byte);
					break;
				case 0xA2:
					SetSharpness(m_handle, cmd_byte);
					break;
				case 2:
					SetBlackEQ(m_handle, cmd_byte);
					break;
				case 3:
					SetColorTemperature(m_handle, cmd_byte);
					break;
				case 4:
					SetR(m_handle, cmd_byte);
					break;
				case 5:
					SetG(m_handle, cmd_byte);
					break;
				case 6:
					SetB(m_handle, cmd_byte);
					break;
				case 7:
					SetGamma(m_handle, cmd_byte);
					break;
				case 8:
					SetColorVibrance(m_handle, cmd_byte);
					break;
				case 9:
					SetOverDrive(m_handle, cmd_byte);
					break;
				case 10:
					if (cmd_byte == 0)
					{
						SetAIMOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetAIMON(m_handle);
					}
					break;
				case 11:
					SetLowBlueLight(m_handle, cmd_byte);
					break;
				case 12:
					if (cmd_byte == 0)
					{
						SetFreeSyncOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetFreeSyncON(m_handle);
					}
					break;
				case 13:
					SetSuperResolution(m_handle, cmd_byte);
					break;
				case 14:
					// Item 15 caches the current PIP/PBP mode. A mode command is sent only when it
					// differs from the cached one, and the cache is refreshed by the loop after
					// the switch.
					int monitor_KVM_model = static_p.monitor_ddc[15].current;

					if (cmd_byte == 0x02)
					{
						// On these two models KVM may only be enabled while PIP/PBP is off. The
						// flag is cleared here and checked by case 105.
						if (static_p.Soc_model == "FV43U" || static_p.Soc_model == "FO48U")
						{
							static_p.KVM_Enable_Flag = 0x00;
						}

						if (monitor_KVM_model != 0x02)
							SetPIP_PBP2PBP(m_handle);

					}
					if (cmd_byte == 0x01)
					{
						if (static_p.Soc_model == "FV43U" || static_p.Soc_model == "FO48U")
						{
							static_p.KVM_Enable_Flag = 0x00;
						}
						if (monitor_KVM_model != 0x01)
							SetPIP_PBP2PIP(m_handle);
					}
					if (cmd_byte == 0x00)
					{
						if (static_p.Soc_model == "FV43U" || static_p.Soc_model == "FO48U")
						{
							static_p.KVM_Enable_Flag = 0x01;
						}
						if (monitor_KVM_model != 0x00)
							SetPIP_PBPOFF(m_handle);
					}
					break;
				case 15:
					SetPBPSouce(m_handle, cmd_byte);
					break;
				case 16:
					SetPBPDisplaySW(m_handle, 1);
					break;
				case 17:
					if (cmd_byte == 1)
						SetPBPAudioSW_M(m_handle);
					if (cmd_byte == 0)
						SetPBPAudioSW_S(m_handle);
					break;
				case 19:
					if (cmd_byte == 1)
					{
						SetPBPAudioSWMain(m_handle);
					}
					if (cmd_byte == 0)
					{
						SetPBPAudioSWSub(m_handle);
					}
					break;
				case 20:
					SetPIPSize(m_handle, cmd_byte);
					break;
				case 21:
					SetPIPLocation(m_handle, cmd_byte);
					break;

				case 24:
					if (cmd_byte == 1)
					{
						Boolean dpi_on_sp = dpi_support_func();
						if (dpi_on_sp == true)
						{
							Mouse_Support = 1;
						}
						else
						{
							Mouse_Support = 0;
							if (mouse_dpi_title == 0)
							{
								SetMouseDPITitleOFF(m_handle);
							}
							else
							{
								SetMouseDPITitleON(m_handle);
							}
						}
						SetDASHON(m_handle);
						DashboardRunning = 1;


						// Stopping the previous timer first prevents a second Show_siv tick from
						// running alongside the new one when the dashboard is switched on again.
						if (timer1 != null)
						{
							timer1.Stop();
						}
						timer1 = new DispatcherTimer();

						timer1.Tick += Show_siv;
						timer1.Interval = TimeSpan.FromSeconds(1.0);
						timer1.Start();

					}
					if (cmd_byte == 0)
					{
						SetDASHOFF(m_handle);
						DashboardRunning = 0;
						Mouse_Support = 0;
						try
						{
							if (Dash_thread != null)
							{
								Dash_thread.Abort();
							}
							SetDASHOFF(m_handle);

							if (timer1 != null)
							{
								timer1.Stop();
							}
						}
						catch
						{
						}
					}
					break;

				case 25:
					if (cmd_byte == 1)
						SetDASHLocationDOWN(m_handle);
					if (cmd_byte == 0)
						SetDASHLocationUP(m_handle);
					break;
				case 26:
					SetCPU_Temp(m_handle, cmd_value_double);
					break;
				case 27:
					SetCPU_Freq(m_handle, cmd_value_double);
					break;
				case 28:
					SetCPU_Fan(m_handle, cmd_value_double);
					break;
				case 29:
					SetCPU_Usage(m_handle, cmd_value_double);
					break;
				case 30:
					SetCPU_Temp(m_handle, cmd_value_double);
					break;
				case 31:
					SetGPU_Freq(m_handle, cmd_value_double);
					break;
				case 32:
					SetGPU_Fan(m_handle, cmd_value_double);
					break;
				case 33:
					SetGPU_Usage(m_handle, cmd_value_double);
					break;
				case 34:
					if (cmd_byte == 1)
					{
						SetRefreshON(m_handle);
					}
					if (cmd_byte == 0)
					{
						SetRefreshOFF(m_handle);
					}
					break;
				case 35:
					// Remembers the timer direction: 0 is off, 1 counts up from zero, 2 counts
					// down from the stored start.
					game_timer_up_down = cmd_byte;

					if (cmd_byte == 0)
					{
						SetGamingTimerOFF(m_handle);
					}
					else if (cmd_byte == 1)
					{
						// The timer is paused before it is reset or its direction changed. The 200
						// ms gaps space out the commands sent to the monitor.
						SetGamingTimerPause(m_handle);
						System.Threading.Thread.Sleep(200);
						SetGamingTimer(m_handle, 0, 0);
						System.Threading.Thread.Sleep(200);
						SetGamingTimerUP(m_handle);
						System.Threading.Thread.Sleep(200);
						SetGamingTimerContinue(m_handle);
					}
					else if (cmd_byte == 2)
					{
						SetGamingTimerPause(m_handle);
						System.Threading.Thread.Sleep(200);

						// If no start value has been set, a countdown uses game_H_value 5 and
						// game_L_value 0.
						if (game_H_value == 0 && game_L_value == 0)
						{
							game_H_value = 5;
							game_L_value = 0;
						}
						SetGamingTimer(m_handle, game_H_value, game_L_value);
						System.Threading.Thread.Sleep(200);
						SetGamingTimerDOWN(m_handle);
						System.Threading.Thread.Sleep(200);
						SetGamingTimerContinue(m_handle);

					}

					break;

				case 38:
					// The split bytes are kept so that a later countdown (case 35, value 2)
					// restarts from this value.
					game_H_value = cmd_valueH;
					game_L_value = cmd_valueL;
					SetGamingTimer(m_handle, cmd_valueH, cmd_valueL);
					break;

				case 39:



					if (cmd_byte == 1)
						SetGamingTimerContinue(m_handle);
					if (cmd_byte == 0)
						SetGamingTimerPause(m_handle);


					break;

				case 40:
					if (cmd_byte == 0)
					{
						SetCounterOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetCounterON(m_handle);
					}
					break;
				case 42:
					SetCounter_value(m_handle, cmd_byte);
					break;
				case 43:
					if (cmd_byte == 5)
					{
						SetSelteviaLocationRightBottom(m_handle);
					}
					if (cmd_byte == 4)
					{
						SetSelteviaLocationRightCenter(m_handle);
					}
					if (cmd_byte == 3)
					{
						SetSelteviaLocationRightTop(m_handle);
					}
					if (cmd_byte == 2)
					{
						SetSelteviaLocationLeftBottom(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetSelteviaLocationLeftCenter(m_handle);
					}
					if (cmd_byte == 0)
					{
						SetSelteviaLocationLeftTop(m_handle);
					}
					break;
				case 44:
					Picture_Command(cmd_byte, m_handle);
					break;
				case 45:
					if (cmd_byte == 2)
					{
						SetInput_DP(m_handle);
					}
					if (cmd_byte == 0)
					{
						SetInput_HDMI1(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetInput_HDMI2(m_handle);
					}
					if (cmd_byte == 3)
					{
						SetInput_TYPEC(m_handle);
					}
					break;
				case 46:
					SetAudioInput(m_handle, cmd_byte);
					break;
				case 47:
					SetTrans(m_handle, cmd_byte);
					break;
				case 48:
					SetOSDDisplayTime(m_handle, cmd_byte);
					break;
				case 49:
					SetLEDIndicator(m_handle, cmd_byte);
					break;
				case 50:
					// cmd_byte is an index into the quick_sw table, not a raw value. The table
					// entry's command_value is what gets sent to the monitor.
					SetQuickSWUp(m_handle, (byte)static_p.quick_sw[cmd_byte].command_value);
					break;
				case 51:
					SetQuickSWDown(m_handle, (byte)static_p.quick_sw[cmd_byte].command_value);
					break;
				case 52:
					SetQuickSWRight(m_handle, (byte)static_p.quick_sw[cmd_byte].command_value);
					break;
				case 53:
					SetQuickSWLeft(m_handle, (byte)static_p.quick_sw[cmd_byte].command_value);
					break;
				case 55:
					if (cmd_byte == 1)
					{
						SetCrosshair1ON(m_handle);
					}
					if (cmd_byte == 2)
					{
						SetCrosshair2ON(m_handle);
					}
					if (cmd_byte == 3)
					{
						SetCrosshair3ON(m_handle);
					}
					if (cmd_byte == 4)
					{
						SetCrosshair4ON(m_handle);
					}
					if (cmd_byte == 0)
					{
						SetCrosshairOFF(m_handle);
					}

					break;

				case 64:
					if (cmd_byte == 0)
					{
						SetMouseDPITitleOFF(m_handle);
						mouse_dpi_title = 0;
					}
					if (cmd_byte == 1)
					{
						SetMouseDPITitleON(m_handle);
						mouse_dpi_title = 1;
					}
					break;

				case 65:
					if (cmd_byte == 0)
					{
						SetCPUTempTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetCPUTempTitleON(m_handle);
					}
					break;

				case 66:
					if (cmd_byte == 0)
					{
						SetCPUFreqTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetCPUFreqTitleON(m_handle);
					}
					break;
				case 67:
					if (cmd_byte == 0)
					{
						SetCPUFanTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetCPUFanTitleON(m_handle);
					}
					break;
				case 68:
					if (cmd_byte == 0)
					{
						SetCPUUsageTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetCPUUsageTitleON(m_handle);
					}
					break;
				case 69:
					if (cmd_byte == 0)
					{
						SetGPUTempTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetGPUTempTitleON(m_handle);
					}
					break;
				case 70:
					if (cmd_byte == 0)
					{
						SetGPUFreqTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetGPUFreqTitleON(m_handle);
					}
					break;
				case 71:
					if (cmd_byte == 0)
					{
						SetGPUFanTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetGPUFanTitleON(m_handle);
					}
					break;
				case 72:
					if (cmd_byte == 0)
					{
						SetGPUUsageTitleOFF(m_handle);
					}
					if (cmd_byte == 1)
					{
						SetGPUUsageTitleON(m_handle);
					}
					break;

				case 74:
					SetMouse_DPI(m_handle, cmd_byte);
					break;
				case 76:
					Picture_Reset(m_handle);
					break;
				case 100:
					SetNumber(m_handle, cmd_byte);
					break;
				case 101:
					SetPictureSingleReset(m_handle, cmd_byte);
					break;

				case 105:
					// KVM switching is sent only when the model supports it and PIP/PBP has not
					// disabled it.
					if (static_p.KVM_Support_Flag != 0 && static_p.KVM_Enable_Flag != 0)
					{
						if (cmd_byte == 0)
							SetKVM_B(m_handle);
						if (cmd_byte == 1)
							SetKVM_C(m_handle);
					}
					break;
				case 107:
					if (cmd_byte == 0)
						SetKVMB_Input_HDMI1(m_handle);
					if (cmd_byte == 1)
						SetKVMB_Input_HDMI2(m_handle);
					if (cmd_byte == 2)
						SetKVMB_Input_DP(m_handle);
					if (cmd_byte == 3)
						SetKVMB_Input_TYPEC(m_handle);
					break;

				case 108:
					if (cmd_byte == 0)
						SetKVMC_Input_HDMI1(m_handle);
					if (cmd_byte == 1)
						SetKVMC_Input_HDMI2(m_handle);
					if (cmd_byte == 2)
						SetKVMC_Input_DP(m_handle);
					if (cmd_byte == 3)
						SetKVMC_Input_TYPEC(m_handle);
					break;

				case 110:
					SetLocalDimming(m_handle, cmd_byte);
					break;
				case 111:
					SetOverClock(m_handle, cmd_byte);
					break;
				case 112:
					SetLightEnhance(m_handle, cmd_byte);
					break;
				case 113:
					SetColorEnhance(m_handle, cmd_byte);
					break;
				case 114:
					SetDarkEnhance(m_handle, cmd_byte);
					break;
				case 115:
					SetRSaturation(m_handle, cmd_byte);
					break;
				case 116:
					SetRHue(m_handle, cmd_byte);
					break;
				case 117:
					SetGSaturation(m_handle, cmd_byte);
					break;
				case 118:
					SetGHue(m_handle, cmd_byte);
					break;
				case 119:
					SetBSaturation(m_handle, cmd_byte);
					break;
				case 120:
					SetBHue(m_handle, cmd_byte);
					break;
				case 121:
					SetCSaturation(m_handle, cmd_byte);
					break;
				case 122:
					SetCHue(m_handle, cmd_byte);
					break;
				case 123:
					SetMSaturation(m_handle, cmd_byte);
					break;
				case 124:
					SetMHue(m_handle, cmd_byte);
					break;
				case 125:
					SetYSaturation(m_handle, cmd_byte);
					break;
				case 126:
					SetYHue(m_handle, cmd_byte);
					break;
				case 133:
					// This toggles the noise cancelling state and ignores cmd_byte. The new state
					// is stored right away, so the next call switches it back.
					if (static_p.ANC_ON_OFF == 0)
					{

						ANC_Set_ON(static_p);
						static_p.ANC_ON_OFF = 1;
						MonitorDev[Monitor_act_Index] = static_p;
					}
					else
					{
						ANC_Set_OFF(static_p);

						static_p.ANC_ON_OFF = 0;
						MonitorDev[Monitor_act_Index] = static_p;
					}
					break;
				case 134:
					ANC_Set_NC_Level(static_p, cmd_byte);
					break;
				case 135:
					ANC_Set_MIC_POS(static_p, cmd_byte);
					break;


			}


			// Updates the cached current value of the first item whose ItemID matches id. DDCCI is
			// also a value type, so the element is copied, changed and stored back.
			if (static_p.monitor_ddc != null)
			{
				for (int i = 0; i < static_p.monitor_ddc.Count; i++)
				{
					if (static_p.monitor_ddc[i].ItemID == id)
					{
						DDCCI temp_property1 = default(DDCCI);
						temp_property1 = static_p.monitor_ddc[i];
						temp_property1.current = cmd_byte;
						static_p.monitor_ddc[i] = temp_property1;
						break;
					}
				}
			}



			// Writes the changed copy back, including any KVM flag changes and the refreshed
			// cache.
			MonitorDev[Monitor_act_Index] = static_p;
		}

		//end of SetMonitorFunc

		private int DisplayCrosshair_Index(XmlNode node)
		{

			// Returns 0 when the node has no Index child. If several Index children exist, the
			// last one wins. Non-numeric text makes Convert.ToInt32 throw.
			string text = "0";
			if (node.NodeType == XmlNodeType.Text)
			{

				Console.WriteLine("Type = " + "[" + node.NodeType.ToString() + "]" + " Value = " + node.Value);
			}
			else
			{
				Console.WriteLine("Type = " + "[" + node.NodeType.ToString() + "]" + " Name = " + node.Name);
			}
			if (node.Attributes != null)
			{
				foreach (XmlAttribute attribute in node.Attributes)
				{
					Console.WriteLine("Attribute Name = " + attribute.Name + "; " + "Attribute Value = " + attribute.Value);
				}
			}
			XmlNodeList childNodes = node.ChildNodes;
			foreach (XmlNode item in childNodes)
			{
				if (item.Name == "Index")
				{
					text = item.InnerText;
				}
			}


			return Convert.ToInt32(text);
		}
		/// <summary>
		/// Reads the saved crosshair index from the file next to the executable. A missing or
		/// malformed file throws to the caller.
		/// </summary>
		public int GetCrosshairIndexXML()
		{
			string loc = Assembly.GetExecutingAssembly().Location;
			int ij = loc.LastIndexOf('\\');
			loc = loc.Substring(0, ij + 1);

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(Path.Combine(loc, "CrosshairIndex.XML"));
			XmlNode node = xmlDoc.DocumentElement;
			return DisplayCrosshair_Index(node);
		}
		/// <summary>
		/// Saves the crosshair index, replacing the whole file with a body element holding a single
		/// Index. Any error is swallowed, and the old value may already have been overwritten by
		/// then.
		/// </summary>
		public void SaveCrosshairIndex(int Crosshair_Index)
		{
			try
			{
				string loc = Assembly.GetExecutingAssembly().Location;
				int i = loc.LastIndexOf('\\');
				loc = loc.Substring(0, i + 1);

				string path = loc + "CrosshairIndex.xml";



				
				// An empty root is written first so that the load below always finds a document
				// element to append to.
				using (XmlWriter xmlWriter = XmlWriter.Create(path))
				{
					xmlWriter.WriteStartElement("body");
					xmlWriter.WriteEndElement();
					xmlWriter.Flush();
				}
				
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(Path.Combine(loc, "CrosshairIndex.xml"));
				XmlNode xmlNode = xmlDoc.DocumentElement;
				XmlElement element = xmlDoc.CreateElement(string.Empty, "Index", string.Empty);
				XmlText text = xmlDoc.CreateTextNode(Crosshair_Index.ToString());
				element.AppendChild(text);
				xmlNode.AppendChild(element);

				xmlDoc.Save(path);

			}
			catch
			{
			}


		}


		/// <summary>
		/// Turns a 72×72 image with one byte per pixel into 5184 bits. Only the lowest bit of each
		/// byte counts. Shorter input leaves the remaining pixels off, and input longer than 5184
		/// bytes throws.
		/// </summary>
		public BitArray Byte72x72_Bitary(byte[] Byte_arry)
		{
			BitArray Bitary_7272 = new BitArray(72 * 72);

			int count = 0;
			int arry_len = Buffer.ByteLength(Byte_arry);
			for (int i = 0; i < arry_len; i++)
			{
				if ((Byte_arry[i] & 0x01) == 0x01)
				{
					Bitary_7272[count] = true;
				}
				else
				{
					Bitary_7272[count] = false;
				}
				count++;
			}
			return Bitary_7272;
		}
		/// <summary>
		/// Splits the 72×72 bitmap into 24 segments of 216 bits each. The segments form 4 bands of
		/// 18 image rows and 6 column blocks of 12 pixels. Segment index is band*6 + block, and
		/// each image row occupies 12 bits inside it. For example, pixel (row 20, column 30) falls
		/// in band 1, row-in-band 2 and block 2. That puts it in segment 8, at bit 2*12 + 6 = 30.
		/// </summary>
		public List<BitArray> BinaryTo24(BitArray bools_7272)
		{
			List<BitArray> bmp_ary = new List<BitArray>();
			int bmp_ary_index = 0;
			int row_index = 0;
			int bit_index = 0;
			int count = 0;

			for (int i = 0; i < 24; i++)
			{
				BitArray new1 = new BitArray(216);
				bmp_ary.Add(new1);

			}
			for (int i = 0; i < bools_7272.Count; i++)
			{
				// A new 12-pixel block starts at every multiple of 12 except 0. After the sixth
				// block of an image row, the offset moves down one row inside the same band.
				if (i % 12 != 0 || i == 0)
				{
					if (bools_7272[i] == true)
					{
						bmp_ary[bmp_ary_index][bit_index + count * 12] = true;
					}
					else
					{
						bmp_ary[bmp_ary_index][bit_index + count * 12] = false;
					}
					bit_index++;
				}
				else
				{
					bit_index = 0;
					if ((bmp_ary_index + 1) % 6 == 0)
					{
						count++;
						// After 18 rows the band is full, so the next band starts at segment
						// row_index*6.
						if (count == 18)
						{
							row_index += 1;
							count = 0;
						}
						bmp_ary_index = row_index * 6;

					}
					else
					{
						bmp_ary_index++;
					}
					if (bools_7272[i] == true)
					{
						bmp_ary[bmp_ary_index][bit_index + count * 12] = true;
					}
					else
					{
						bmp_ary[bmp_ary_index][bit_index + count * 12] = false;
					}
					bit_index++;


				}


			}
			return bmp_ary;

		}
		/// <summary>
		/// Converts each 216-bit segment into 54 nibbles, reading the bits most significant first.
		/// It then packs them into 27 bytes and sends one segment per command.
		/// </summary>
		private void bmp_ary2bytes_RT(Monitor_Handle m_handle, List<BitArray> bmp_ary, byte style_number, int color_index)
		{

			byte[][] row_arry_bytes_ary = new byte[24][]; 
			List<byte> row_arry_bytes = new List<byte>(); 
			for (int i = 0; i < 24; i++)
			{
				row_arry_bytes_ary[i] = new byte[27]; 
			}

			Thread.Sleep(300);
			int columns;
			for (int row_start = 0; row_start < 24; row_start++)
			{
				
				
				row_arry_bytes.Clear();
				int index;
				columns = bmp_ary[row_start].Count;
				for (int i = 0; i < columns; ++i)
				{
					byte color_byte = 0;
					if (bmp_ary[row_start][i] == true)
					{
						color_byte += 8;
					}
					i += 1;
					if (bmp_ary[row_start][i] == true)
					{
						color_byte += 4;
					}
					i += 1;
					if (bmp_ary[row_start][i] == true)
					{
						color_byte += 2;
					}

					i += 1;
					if (bmp_ary[row_start][i] == true)
					{
						color_byte += 1;
					}
					row_arry_bytes.Add(color_byte);
				}
				index = 0;
				// Within each group of six nibbles n0..n5, the bytes are emitted as (n4 n5), (n2
				// n3), (n0 n1). That is 9 groups × 3 bytes = 27 bytes.
				for (int i = 0; i < 54;)
				{
					row_arry_bytes_ary[row_start][index] = row_arry_bytes[i + 4];
					row_arry_bytes_ary[row_start][index] = (byte)(row_arry_bytes_ary[row_start][index] << 4);
					row_arry_bytes_ary[row_start][index] += row_arry_bytes[i + 5];
					index++;
					row_arry_bytes_ary[row_start][index] = row_arry_bytes[i + 2];
					row_arry_bytes_ary[row_start][index] = (byte)(row_arry_bytes_ary[row_start][index] << 4);
					row_arry_bytes_ary[row_start][index] += row_arry_bytes[i + 3];
					index++;
					row_arry_bytes_ary[row_start][index] = row_arry_bytes[i];
					row_arry_bytes_ary[row_start][index] = (byte)(row_arry_bytes_ary[row_start][index] << 4);
					row_arry_bytes_ary[row_start][index] += row_arry_bytes[i + 1];


					i += 6;
					index++;
				}

				IntPtr unmanagedPointer = Marshal.AllocHGlobal(27);
				Marshal.Copy(row_arry_bytes_ary[row_start], 0, unmanagedPointer, row_arry_bytes_ary[row_start].Length);
				preview_crosshair(m_handle, style_number, (byte)row_start, unmanagedPointer, color_index, 350);
				// Gives the monitor time to take in one row before the next is sent.
				Thread.Sleep(350);

			}
		}


		/// <summary>
		/// Reorders the 54 nibbles of one segment. Each group of six, n0..n5, becomes n3 n0 n1 n2
		/// n4 n5. The input must be 216 bits long.
		/// </summary>
		public BitArray PackBoolsInByteArray1(BitArray bools)
		{
			List<BitArray> m_ary = new List<BitArray>();
			List<BitArray> bit6 = new List<BitArray>();
			List<BitArray> bmp_arry = new List<BitArray>();


			BitArray swapB = new BitArray(216);
											 
			int i = 0;
			bool[] ind = new bool[216];

			int check = 0;
			int index1;
			int index2 = 0;

			while (index2 < bools.Count)
			{
				BitArray ele = new BitArray(12);
				check = 0;
				while (check < 12)
				{
					ele[check] = bools[index2];
					ind[check] = bools[index2];
					check += 1;
					index2 += 1;

				}
				m_ary.Add(ele);
			}

			for (index1 = 0; index1 < m_ary.Count; index1++)
			{
				BitArray reg4 = new BitArray(12);
				reg4 = m_ary[index1];
				index2 = 0;
				while (index2 < 12)
				{
					BitArray final4 = new BitArray(4);
					check = 0;
					while (check < 4)
					{
						final4[check] = reg4[index2];
						index2++;
						check++;
					}
					bit6.Add(final4);
				}
			}

			for (index2 = 0; index2 < bit6.Count; index2++)
			{
				BitArray hEle = new BitArray(4);
				hEle = bit6[index2];
				check = 0;
				while (check < 4)
				{
					ind[check] = hEle[check];
					check++;
				}
			}

			for (index2 = 0; index2 < bit6.Count; index2++)
			{
				BitArray final6B11 = new BitArray(4);
				BitArray final6B12 = new BitArray(4);
				BitArray final6B13 = new BitArray(4);
				BitArray final6B14 = new BitArray(4);
				BitArray final6B15 = new BitArray(4);
				BitArray final6B16 = new BitArray(4);
				final6B11 = bit6[index2];
				index2++;
				final6B12 = bit6[index2];
				index2++;
				final6B13 = bit6[index2];
				index2++;
				final6B14 = bit6[index2];
				index2++;
				final6B15 = bit6[index2];
				index2++;
				final6B16 = bit6[index2];

				bmp_arry.Add(final6B14);
				bmp_arry.Add(final6B11);
				bmp_arry.Add(final6B12);
				bmp_arry.Add(final6B13);
				bmp_arry.Add(final6B15);
				bmp_arry.Add(final6B16);
				
			}
			
			for (index2 = 0; index2 < bmp_arry.Count; index2++)
			{
				BitArray final12 = new BitArray(4);
				final12 = bmp_arry[index2];
				check = 0;
				while (check < 4)
				{
					ind[check] = final12[check];
					check++;
				}
			}
			
			i = 0;
			for (index2 = 0; index2 < bmp_arry.Count; index2++)
			{
				check = 0;
				while (check < 4)
				{
					swapB[i] = bmp_arry[index2][check];
					ind[i] = swapB[i];
					i++;
					check++;
				}
			}
			return swapB;
		}

		/// <summary>
		/// Reorders the 54 nibbles of one segment. The triples are reversed and then adjacent pairs
		/// are swapped. The net result turns each group n0..n5 into n1 n2 n5 n0 n3 n4.
		/// </summary>
		public BitArray PackBoolsInByteArray2(BitArray bools)
		{
			List<BitArray> m_ary = new List<BitArray>();
			List<BitArray> bit6 = new List<BitArray>();
			List<BitArray> bmp_arry = new List<BitArray>();
			List<BitArray> tmp = new List<BitArray>();


			BitArray swapB = new BitArray(216);
															  
			int i = 0;
			bool[] ind = new bool[216];

			int check = 0;
			int index1;
			int index2 = 0;

			while (index2 < bools.Count)
			{
				BitArray ele = new BitArray(12);
				check = 0;
				while (check < 12)
				{
					ele[check] = bools[index2];
					ind[check] = bools[index2];
					check += 1;
					index2 += 1;

				}
				m_ary.Add(ele);
			}

			for (index1 = 0; index1 < m_ary.Count; index1++)
			{
				BitArray reg4 = new BitArray(12);
				reg4 = m_ary[index1];
				index2 = 0;
				while (index2 < 12)
				{
					BitArray final4 = new BitArray(4);
					check = 0;
					while (check < 4)
					{
						final4[check] = reg4[index2];
						index2++;
						check++;
					}
					bit6.Add(final4);
				}
			}

			for (index2 = 0; index2 < bit6.Count; index2++)
			{
				BitArray hEle = new BitArray(4);
				hEle = bit6[index2];
				check = 0;
				while (check < 4)
				{
					ind[check] = hEle[check];
					check++;
				}
			}

			for (index2 = 0; index2 < bit6.Count; index2++)
			{
				BitArray final6B11 = new BitArray(4);
				BitArray final6B12 = new BitArray(4);
				BitArray final6B13 = new BitArray(4);

				final6B11 = bit6[index2];
				index2++;
				final6B12 = bit6[index2];
				index2++;
				final6B13 = bit6[index2];


				bmp_arry.Add(final6B13);
				bmp_arry.Add(final6B12);
				bmp_arry.Add(final6B11);
			}
			
			for (index2 = 0; index2 < bmp_arry.Count; index2++)
			{
				BitArray final12 = new BitArray(4);
				final12 = bmp_arry[index2];
				check = 0;
				while (check < 4)
				{
					ind[check] = final12[check];
					check++;
				}
			}
			
			for (index2 = 0; index2 < bmp_arry.Count; index2++)
			{
				BitArray final12B21 = new BitArray(4);
				BitArray final12B22 = new BitArray(4);
				final12B21 = bmp_arry[index2];
				index2++;
				final12B22 = bmp_arry[index2];

				tmp.Add(final12B22);
				tmp.Add(final12B21);
			}
			
			for (index2 = 50; index2 < tmp.Count; index2++)
			{
				BitArray final24 = new BitArray(4);
				final24 = tmp[index2];
				check = 0;
				while (check < 4)
				{
					ind[check] = final24[check];
					check++;
				}
			}
			
			i = 0;
			for (index2 = 0; index2 < tmp.Count; index2++)
			{
				check = 0;
				while (check < 4)
				{
					swapB[i] = tmp[index2][check];
					ind[i] = swapB[i];
					i++;
					check++;
				}
			}
			return swapB;
		}

		/// <summary>
		/// Packs the bools with the first element as the most significant bit. For example,
		/// {1,0,0,0,0,0,0,1} gives 0x81.
		/// </summary>
		private byte encodebool(bool[] arr)
		{
			byte num = 0;
			bool[] array = arr;
			foreach (bool bit in array)
			{
				num = (byte)(num << 1);
				if (bit)
				{
					num |= 1;
				}
			}
			return num;
		}
		/// <summary>
		/// Packs the bits into bytes, most significant bit first. A 216-bit segment gives exactly
		/// 27 bytes. The scratch array is reused, so a partial last byte keeps bits from the byte
		/// before it.
		/// </summary>
		public byte[] PackBoolsInByteArray(BitArray bools)
		{
			int count = bools.Count;

			int num = count >> 3;
			if ((count & 7) != 0)
			{
				num++;
			}
			byte[] ary = new byte[num];
			int num2 = 0;
			int num3 = 0;
			bool[] arr = new bool[8];
			int i;
			for (i = 0; i < bools.Count; i++)
			{
				if (i % 8 == 0 && i != 0)
				{
					ary[num3] = encodebool(arr);
					num2 = 0;
					num3++;
				}
				arr[num2] = bools[i];
				num2++;
			}
			if (i == bools.Count)
			{
				ary[num3] = encodebool(arr);
			}
			return ary;



		}

		/// <summary>
		/// Uploads a 72×72 image into one of the custom crosshair slots and then shows that slot.
		/// </summary>
		public void DrawCrosshair(byte[] Byte_arry, int color_index, int current_crosshair_index)
		{

			// Crosshair indices 2 to 4 map to upload slots 0 to 2. These are shown again below as
			// crosshairs 2 to 4.
			current_crosshair_index -= 2;

			List<BitArray> arry24BitSegments = new List<BitArray>();

			for (int i = 0; i < 24; i++)
			{
				BitArray new1 = new BitArray(216);

				new1.SetAll(false);
				arry24BitSegments.Add(new1);

			}
			BitArray Arry7272 = Byte72x72_Bitary(Byte_arry);
			arry24BitSegments = BinaryTo24(Arry7272);
			All_Monitor static_p = default(All_Monitor);
			static_p = MonitorDev[Monitor_act_Index];
			Monitor_Handle m_handle = HandleConvert(static_p);
			// The crosshair is turned off while its rows are being replaced.
			SetCrosshairOFF(m_handle);
			// via_or_realtek selects the byte layout: 1 uses the nibble packer, 3 uses
			// PackBoolsInByteArray1, and any other value uses PackBoolsInByteArray2.
			if (static_p.via_or_realtek == 1)
			{
				bmp_ary2bytes_RT(m_handle, arry24BitSegments, (byte)current_crosshair_index, color_index);
			}
			else
			{
				for (int i = 0; i < 24; i++)
				{
					if (static_p.via_or_realtek == 3)
                    {
						arry24BitSegments[i] = PackBoolsInByteArray1(arry24BitSegments[i]);
					}
					else
					{
						arry24BitSegments[i] = PackBoolsInByteArray2(arry24BitSegments[i]);
					}

					byte[] test_ar = new byte[27];
					test_ar = PackBoolsInByteArray(arry24BitSegments[i]);
					IntPtr unmanagedPointer = Marshal.AllocHGlobal(27);
					Marshal.Copy(test_ar, 0, unmanagedPointer, test_ar.Length);
					preview_crosshair(m_handle, (byte)current_crosshair_index, (byte)i, unmanagedPointer, color_index, 500);
					Thread.Sleep(350);
				}
			}
			// Any index outside the range 0 to 2 is uploaded but leaves the crosshair off.
			switch (current_crosshair_index)
			{
				case 0:
                    {
						SetCrosshair2ON(m_handle);
						break;
                    }
				case 1:
					{
						SetCrosshair3ON(m_handle);
						break;
					}
				case 2:
					{
						SetCrosshair4ON(m_handle);
						break;
					}
			}



		}

		public ushort GetCurrentCrosshair()
		{

			All_Monitor static_p = default(All_Monitor);
			static_p = MonitorDev[Monitor_act_Index];

			ushort Crosshair_index = DDC.GetCrosshair(HandleConvert(static_p));

			return Crosshair_index;

		}









	}
}
