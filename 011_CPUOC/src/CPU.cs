/*
 * Reads power-limit settings for the current processor class and a requested stage from an
 * embedded XML resource, then programs them into the processor. OC resolves the processor class
 * through WMI once, caching it in ComData.CpuType, parses pl1, pl2 and time values, and passes
 * them to Write. Write scales the values by units read from register 0x606 and merges them into
 * the current contents of register 0x610. It copies the merged value into a mapped memory window
 * and writes it back to the register. Errors during parsing and inside Write are logged rather
 * than propagated.
 */
using System;
using System.Globalization;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Xml;
using ComHeader;
using CoreFrame;

namespace CPUOC
{
	public class CPU
	{
		[DllImport("YccDrvv3.dll", EntryPoint = "WriteMSR", CharSet = CharSet.Ansi)]
		private static extern uint WriteMSR(uint idx, ref ulong data);

		[DllImport("YccDrvv3.dll", EntryPoint = "ReadMSR", CharSet = CharSet.Ansi)]
		private static extern uint ReadMSR(uint idx, out ulong data);
		
		[DllImport("YccDrvv3.dll", EntryPoint = "MapMemEx", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr MapMemEx(ulong Address, ulong Length);

		public void OC(ref string stage)
		{
			double pl1 = 0.0;
			double pl2 = 0.0;
			double tau = 0.0;
			
			// The WMI lookup runs only while no processor class is cached, so later calls reuse
			// the first result.
			if(ComData.CpuType == null || ComData.CpuType == "")
				processor(out ComData.CpuType);
			
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(FileAddress());
			XmlNode xmlNode = xmlDocument.SelectSingleNode("ocsetting");
			// Only a decimal point is allowed, so signs or thousands separators make the parse
			// throw, and the catch is reached.
			NumberStyles style = NumberStyles.AllowDecimalPoint;
			CultureInfo provider = new CultureInfo("en-US");
			try
			{
				// Expected shape is ocsetting, then an element named after the processor class,
				// then an element named after the stage, then children whose name attribute is
				// pl1, pl2 or time.
				foreach (XmlNode childNode in xmlNode.ChildNodes)
				{
					if (childNode.Name == ComData.CpuType)
					{
						foreach (XmlNode childNode2 in childNode.ChildNodes)
						{
							if (childNode2.Name == stage)
							{
								foreach (XmlNode childNode3 in childNode2.ChildNodes)
								{
									if (childNode3.Attributes["name"].Value == "pl1")
									{
										pl1 = double.Parse(childNode3.InnerText.Trim(), style, provider);
									}
									if (childNode3.Attributes["name"].Value == "pl2")
									{
										pl2 = double.Parse(childNode3.InnerText.Trim(), style, provider);
									}
									if (childNode3.Attributes["name"].Value == "time")
									{
										tau = double.Parse(childNode3.InnerText.Trim(), style, provider);
									}
								}
							}
						}
					}
				}
			}
			catch
			{
				// Logs whatever values were parsed before the failure; execution still continues
				// to Write.
				Save_to_Log("[NB]CPU Adjust", "Stage : " + stage + ",PL1 : " + pl1.ToString() + ",PL2 : " + pl2.ToString() + ", TAU : " + tau.ToString());
			}
			// Write does nothing unless all three values are non-zero, so a missing class, stage
			// or entry leaves the register untouched.
			Write(pl1, pl2, tau);
		}

		private string FileAddress()
		{
			// Returns the whole text of the embedded resource named CPUOC.Resource, then the model
			// code, then .xml.
			return new StreamReader(GetType().Assembly.GetManifestResourceStream("CPUOC.Resource." + ModelProcess.M_Code("OC", ComData.sBiosModelName) + ".xml")).ReadToEnd();
		}

		private void processor(out string Processor)
		{
			string pro = null;
			ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
			// If several processor instances exist, the name from the last one wins.
			foreach (ManagementBaseObject item in managementObjectSearcher.Get())
			{
				pro = ((ManagementObject)item)["Name"].ToString();
			}
			// The i9-10880H check comes before the i9 check so that this part maps to i7; any
			// unmatched name is returned unchanged.
			if(pro.Contains("i7") || pro.Contains("i9-10880H"))
			{
				pro = "i7";
			}
			else if(pro.Contains("i9"))
			{
				pro = "i9";
			}
			else if(pro.Contains("i5"))
			{
				pro = "i5";
			}
			else if(pro.Contains("Genuine Intel(R) 0000"))
			{
				pro = "i7";
			}
			
			managementObjectSearcher.Dispose();
			Processor = pro;
		}
		
		private void Write(double PL1, double PL2, double TAU)
		{
			try
			{
				if(PL1 != 0 && PL2 !=0 && TAU != 0)
				{
					ulong value;
					ReadMSR(0x606, out value);
					// Units are 0.5 raised to the 4-bit field: a field of 3 gives 0.125 per step
					// for the power limits.
					double value1 = value & 0xF;
					double value3 = Math.Pow(0.5, value1);
					double value2 = (value >> 16) & 0xF;
					double value4 = Math.Pow(0.5, value2);
							
					IntPtr mem=MapMemEx(4275853728,8);
					byte[] bytData = new byte[8];
					Marshal.Copy(mem, bytData, 0, 8);
							
					ulong pkg_cst_config_control=(ulong)(bytData[0] | (bytData[1] << 8)| (bytData[2] << 16)| (bytData[3] << 24));
					long dat1=(long)(bytData[4] | (bytData[5] << 8)| (bytData[6] << 16)| (bytData[7] << 24));
							
					ulong value_0x610;
					ReadMSR(0x610, out value_0x610);
					// With a unit of 0.125, PL1 = 45 gives 360, truncated and limited to 15 bits.
					ulong PL12 = ((ulong)(PL1 / value3)) & 0x7FFF;
					ulong PL2_Value = ((((ulong)(PL2 / value3)) & 0x7FFF) << 32);
					ulong TAU_Value = GetTau(TAU, value4);
					// The mask clears bits 0–14, 17–23 and 32–46 (PL1, time window, PL2) and keeps
					// every other bit of the current register value.
					ulong valu = (value_0x610 & 0xFFFF8000FF018000) | PL12 | PL2_Value | TAU_Value;
					ulong value1_Value = valu >> 32;
					ulong value0_Value = valu & 0xFFFFFFFF;
					byte[] bytData2 = new byte[8];
					// Splits the 64-bit value into little-endian bytes so that the mapped memory
					// receives the same value as the register.
					bytData2[0] = (byte)((value0_Value >> 0) & 0xFF);
					bytData2[1] = (byte)((value0_Value >> 8) & 0xFF);
					bytData2[2] = (byte)((value0_Value >> 16) & 0xFF);
					bytData2[3] = (byte)((value0_Value >> 24) & 0xFF);
					bytData2[4] = (byte)((value1_Value >> 0) & 0xFF);
					bytData2[5] = (byte)((value1_Value >> 8) & 0xFF);
					bytData2[6] = (byte)((value1_Value >> 16) & 0xFF);
					bytData2[7] = (byte)((value1_Value >> 24) & 0xFF);
					int num = Marshal.SizeOf(bytData2[0]) * bytData2.Length;
					Marshal.Copy(bytData2, 0, mem, num);
							
					WriteMSR(0x610, ref valu);
				}
			} catch (Exception ex) {
				Save_to_Log("[NB]CPU Adjust", ex.Message);
			}
		}
		
		private ulong GetTau(double tau, double unit)
		{
			ulong Y=0;
			double F=0;
			ulong Tau_Value=0;
			int Tau=(int)tau;
			
			// This test also holds for 0. For 28, no branch before the multiple-of-7 one matches,
			// so Y = 96 and F = 3.
			if((Tau & (Tau-1))==0)
			{
				Y=0;
				F=0;
			}
			else if(Tau%5==0)
			{
				Y=32;
				F=1;
			}
			else if(Tau%3==0)
			{
				Y=64;
				F=2;
			}
			else if(Tau%7==0)
			{
				Y=96;
				F=3;
			}
			// With a unit of 1/1024, 28 × 1024 / 1.75 = 16384, log2 gives 14, and (14 | 96) << 17
			// is returned.
			Tau_Value=(ulong)(Math.Log(tau/unit/(1+0.25*F),2)) & 127;
			return (Tau_Value|Y)<<17;
		}
		
		private void Save_to_Log(string Log_Source, string Log_Message)
		{
			try
			{
				string filename = AppDomain.CurrentDomain.BaseDirectory + @"\GCCEventlog_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + ".txt";
				// Entries are only appended when the day's log file already exists; this method
				// never creates it.
				if (File.Exists(filename))
				{
					string contents = DateTime.Now.ToString() + ":" + Log_Source + ":" + Log_Message + "\r\n";
					File.AppendAllText(filename, contents);
				}
			}
			catch
			{
			}
		}
	}
}
