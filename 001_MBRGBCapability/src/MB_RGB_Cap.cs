/*
 * Exposes motherboard RGB lighting through the capability interface. The constructor probes the
 * board through RGB_Motherboard, stores its IDs and maps its model to Support_Flag.
 * Get_SetCapability decodes a JSON RGB_Command and dispatches on its szCmd string to the matching
 * device call, returning any data in Ext_Desp. The colour-correction commands share iCorrStep, so
 * corr_step1 to corr_step3 must run in order, and color_see reports against whichever step ran
 * last. The constructor also points LogFile at a log file beside the assembly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using GBT_Comm_Fun;
using RgbMotherboard;
using RgbCommon;
using RGBFI;


namespace MB_RGB_Capability {
	/// <summary>
	/// Motherboard RGB Support
	/// </summary>
	public class MB_RGB_Cap : IGBT_UWP_Capability_interface {
		public event GBT_Capability_Event_delegate	Capability_Event;
		
		private List<GBT_Comm_Fun.Device_Capability_Desp>	lstEventArgs = new List<GBT_Comm_Fun.Device_Capability_Desp>();
		private string				CurrentPath = "";
		/// <summary>
		/// Last correction step run (1 to 3). It starts at 0 and is read by color_see.
		/// </summary>
		private int					iCorrStep;

		private uint				uLedId;
		private MBIdentify			MB_Id;

		private RGB_Motherboard		rgbMB;

		/// <summary>
		/// Keeps E_NONE unless the model matches a case below. A detected board with another DevId
		/// keeps E_NONE, yet IsSupport still returns true.
		/// </summary>
		public	int		Support_Flag	{ get; }

		public MB_RGB_Cap() {
			Support_Flag = (int)SupportedModel.E_NONE;

			Assembly currAssem = Assembly.GetExecutingAssembly();
			CurrentPath = currAssem.Location;
			// Strips the file name from the assembly location, keeping the folder without a
			// trailing separator (a backslash on Windows).
			int	ind = CurrentPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
			CurrentPath = CurrentPath.Substring(0, ind);
			// LogFile only appends when this file already exists, so placing it beside the
			// assembly turns file logging on.
			LogFile.m_logfile = CurrentPath + @"\MB_RGB_Capability_Log.txt";

			rgbMB = new RGB_Motherboard();
			// With no board detected, MB_Id and uLedId keep their zero defaults.
			if (rgbMB.DevId == (int)RGB_Motherboard.ModelId.E_NONE)
				return;

			MB_Id = (MBIdentify)rgbMB.GetMbId();
			uLedId = rgbMB.GetLedId();
			switch (rgbMB.DevId) {
				case (int)RGB_Motherboard.ModelId.E_91A0:  case (int)RGB_Motherboard.ModelId.E_91A1:
					Support_Flag = (int)SupportedModel.E_MB_RGB;
					break;

				case (int)RGB_Motherboard.ModelId.E_91A2:
					Support_Flag = (int)SupportedModel.E_MODERN_MB;
					break;
			}
		}

		/// <summary>
		/// Depends only on detection, not on Support_Flag.
		/// </summary>
		public bool IsSupport() {
			if (rgbMB.DevId != (int)RGB_Motherboard.ModelId.E_NONE)
				return true;
			return false;
		}

		public bool Get_SetCapability(string Command, out Device_Capability_Desp retDesc) {
			bool			isSuccess = true;
			string			sRet = "";

			retDesc = new Device_Capability_Desp();
			retDesc.Ext_Desp = new Dictionary<string, string>();
			try {
				// A parse failure here, or any failing device call below, ends in the catch.
				RGB_Command			rgbCmd = (RGB_Command)GBT_Comm_Fun.Json_Fun.From_Json_String(Command, typeof(RGB_Command));

				switch (rgbCmd.szCmd) {
					case "clear_param":
						rgbMB.Apply((int)ExCmds.E_CLEAR);
						break;

					case "corr_step1":
						// szParam must hold a decimal integer, which is cast to StripLight;
						// anything else makes int.Parse throw.
						int		iStrip = int.Parse(rgbCmd.szParam);
						rgbMB.PrepareCorrection((StripLight)iStrip);
						rgbMB.CorrectionStep1();
						iCorrStep = 1;
						break;

					case "corr_step2":
						rgbMB.CorrectionStep2();
						iCorrStep = 2;
						break;

					case "corr_step3":
						rgbMB.CorrectionStep3();
						iCorrStep = 3;
						break;

					case "color_see":
						int		iBaseCh = int.Parse(rgbCmd.szParam);
						// Before any corr_step command, this passes step 0.
						rgbMB.WhatColorSee(iCorrStep, iBaseCh);
						if (iCorrStep == 3)
							rgbMB.CorrectionDone();
						break;

					case "get_gen2_init_state":
						retDesc.Ext_Desp.Add("gen2_init_state", rgbMB.GetGen2ScanState().ToString());
						break;

					case "get_digital_header_cfg":
						retDesc.Ext_Desp.Add("digital_header_cfg", rgbMB.GetDStripCfg());
						break;

					case "init":
						// Gathers identity, current LED settings and layout in one reply; each key
						// is added once, so Add cannot hit a duplicate.
						retDesc.Support_Flag = Support_Flag;
						retDesc.Device_ID = rgbMB.DevId;
						retDesc.Device_Category_ID = 0;
						retDesc.Device_Desp_Name = rgbMB.DeviceName;
						retDesc.Ext_Desp.Add("model", rgbMB.DeviceName);
						// Upper-case hex with no prefix, so uLedId 255 gives "FF". mb_id below is
						// decimal.
						retDesc.Ext_Desp.Add("led_id", uLedId.ToString("X"));
						retDesc.Ext_Desp.Add("mb_id", ((int)MB_Id).ToString());
						retDesc.Ext_Desp.Add("led_susp_opt", rgbMB.GetLedSuspOptItem());

						sRet = rgbMB.GetLedSetting();
						retDesc.Ext_Desp.Add("rgb_val", sRet);
						sRet = rgbMB.GetLedLayoutInfo();
						retDesc.Ext_Desp.Add("llay_info", sRet);
						retDesc.Ext_Desp.Add("supp_gen2_strip", rgbMB.Gen2StripSupported().ToString());
						break;

					case "ntf_stop_scenes":
						rgbMB.Apply((int)ExCmds.E_STOP_YOU);
						break;

					case "set_adv":
						// E_91A1 boards skip advanced settings. set_adv also persists with
						// SaveSetting(1), while set_adv_ns does not.
						if (rgbMB.DevId == (int)RGB_Motherboard.ModelId.E_91A1)
							break;

						rgbMB.sInfo = rgbCmd.szParam;
						rgbMB.Apply((int)ExCmds.E_COMMON);
						rgbMB.SaveSetting(1);
						break;

					case "set_adv_ns":
						if (rgbMB.DevId == (int)RGB_Motherboard.ModelId.E_91A1)
							break;

						rgbMB.sInfo = rgbCmd.szParam;
						rgbMB.Apply((int)ExCmds.E_COMMON);
						break;

					case "set_adv2":
						// Skipped on both E_91A1 and E_91A2.
						if (rgbMB.DevId == (int)RGB_Motherboard.ModelId.E_91A1 || rgbMB.DevId == (int)RGB_Motherboard.ModelId.E_91A2)
							break;

						rgbMB.sInfo = rgbCmd.szParam;
						rgbMB.Apply((int)ExCmds.E_COMMON2);
						break;

					case "set_all_rainbow":
						rgbMB.sInfo = rgbCmd.szParam;
						rgbMB.Apply((int)ExCmds.E_COMMON);
						break;

					case "set_wave1":
						rgbMB.sInfo = rgbCmd.szParam;
						rgbMB.Apply((int)ExCmds.E_S1_WAVE);
						rgbMB.SaveSetting(1);
						break;

					case "set_wave2":
						rgbMB.sInfo = rgbCmd.szParam;
						rgbMB.Apply((int)ExCmds.E_S2_WAVE);
						rgbMB.SaveSetting(1);
						break;

					case "set_sw_wave1":
						rgbMB.Apply((int)ExCmds.E_SW_WAVE);
						break;

					case "set_led_susp_pwr_sta":
						rgbMB.sInfo = rgbCmd.szParam;
						rgbMB.Apply((int)ExCmds.E_LED_SUSP_PWR_STA);
						break;

					case "scan_argb20_ph0":
						rgbMB.Apply((int)ExCmds.E_SCAN_Ph0);
						break;

					case "scan_argb20_ph1":
						rgbMB.Apply((int)ExCmds.E_SCAN_Ph1);
						break;

					case "start_ph0_argb20_eff":
						rgbMB.Apply((int)ExCmds.E_PH0_EFF);
						break;

					case "start_ph1_argb20_eff":
						rgbMB.Apply((int)ExCmds.E_PH1_EFF);
						break;

					case "stop_all_eff_thd":
						rgbMB.Apply((int)ExCmds.E_STOP_ALLEFF_THD);
						break;

					case "sync":
						// szParam is read as hex, so "FF8000" becomes 0xFF8000 = 16744448.
						UInt32		uRgbValue = System.Convert.ToUInt32(rgbCmd.szParam, 16);
						rgbMB.SetAllLedColor(uRgbValue);
						break;

					default:
						// Unknown commands do not throw; they return true with a single "none"
						// entry.
						retDesc.Ext_Desp.Add("none", "none");
						break;
				}
			}
			catch (Exception ex) {
				isSuccess = false;
				retDesc.Ext_Desp.Add("none", "none");

				// Rethrows with only the message, dropping the original exception type and stack
				// trace. As a result, any value the method returns is true.
				throw new InvalidOperationException(ex.Message);
			}

			return isSuccess;
		}

		/// <summary>
		/// Raises Capability_Event only when a handler is attached.
		/// </summary>
		private void Notify_Capability_Event(List<Device_Capability_Desp> _lstDCD) {
			if (Capability_Event != null) {
				Capability_Event(_lstDCD);
			}
		}
	}
}
