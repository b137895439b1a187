using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using GBT_Comm_Fun;
using MB_RGB_Capability;
using RgbCommon;
using RGBFI;

namespace RgbMotherboard {
	/// <summary>
	/// What the board's lighting is, as MB_RGB_Cap reports it in Support_Flag.
	/// </summary>
	public enum SupportedModel {
		E_NONE = 0,
		E_MB_RGB = 1,
		E_MODERN_MB = 2,
	}

	/// <summary>
	/// The jobs RGB_Motherboard.Apply runs; sInfo carries their argument.
	/// </summary>
	public enum ExCmds {
		E_CLEAR,
		E_STOP_YOU,
		E_COMMON,
		E_COMMON2,
		E_S1_WAVE,
		E_S2_WAVE,
		E_SW_WAVE,
		E_LED_SUSP_PWR_STA,
		E_SCAN_Ph0,
		E_SCAN_Ph1,
		E_PH0_EFF,
		E_PH1_EFF,
		E_STOP_ALLEFF_THD,
	}

	/// <summary>
	/// The digital (ARGB) headers whose colour order the correction steps find.
	/// </summary>
	public enum StripLight {
		E_D_LED1 = 0,
		E_D_LED2 = 1,
	}

	/// <summary>
	/// How far the ARGB Gen2 strip scan got: phase 0 finds the headers carrying a Gen2 strip,
	/// phase 1 counts their LEDs.
	/// </summary>
	public enum Gen2ScanState {
		E_NOT_SCANNED,
		E_PH0_DONE,
		E_PH1_DONE,
		E_NO_GEN2_STRIP,
		E_FAIL,
	}

	/// <summary>
	/// One zone's setting as the controller takes it (32 bytes after the report id and command);
	/// the same layout as the monitor controller's (007).
	/// </summary>
	struct DataFormat_8297 {
		public UInt32 Zone_Sel0;		// bit of the zone written
		public UInt32 Zone_Sel1;
		public byte Reserve0;
		public byte Mode_Sel;			// 1 static, 2 pulse, 3 flash, 4 colour cycle, 6 wave
		public byte MaxBrightness;		// percent
		public byte MinBrightness;
		public UInt32 dwColor0;			// 0x00RRGGBB, sent blue, green, red
		public UInt32 dwColor1;
		public UInt16 wTime_base0;
		public UInt16 wTime_base1;
		public UInt16 wTime_base2;
		public UInt16 wTime_base3;
		public byte CtrlVal0;			// 7: colours run over the whole hue circle
		public byte CtrlVal1;
		public byte CtrlOem0;			// flash: 1 single, 2 double
		public byte CtrlOem1;
	}

	/// <summary>
	/// The controller's info report (command 0x60), as the monitor controller's (007).
	/// </summary>
	struct IT8297_Info {
		public byte ReportId;
		public byte Product;
		public byte DeviceNum;
		public byte StripDetect;		// bit per digital header carrying a Gen2 strip
		public uint FW_Ver;
		public ushort Strip_Ctrl_Length0;	// LEDs of the Gen2 strip last asked about
		public ushort Reserve0;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
		public byte[] ProductString;
		public uint CalStrip3;
		public uint CalStrip0;			// digital header 1: channel indices of R, G, B as 0x00RRGGBB
		public uint CalStrip1;			// digital header 2
		public uint CalStrip2;
		public uint ChipId;
		public uint Reserve1;
	}

	/// <summary>
	/// The board's RGB controller. Which board it is comes from the SMBus library's ids (the LED
	/// id names the model); the lighting goes to the controller over HID (vendor 0x048D, product
	/// 0x8297, the board's entry of the connected list) as 64-byte feature reports: report id
	/// 0xCC, a command, its data. Zones 0..7 take a DataFormat_8297 with commands 0x20..0x27 and
	/// run when committed with 0x28 (byte 2: the zones' bits); zones 6 and 7 are the two digital
	/// headers, which 0x32 hands to frames sent from here (0x58/0x59: offset, length, 3 bytes per
	/// LED). 0x33 sets a header's colour order, 0x34 the LEDs' state in suspend, 0x62 starts a
	/// Gen2 strip scan whose result the info report (0x60) gives.
	/// </summary>
	public class RGB_Motherboard : IRGBDev {
		public enum ModelId {
			E_NONE = 0,
			E_91A0 = 0x91A0,
			E_91A1 = 0x91A1,
			E_91A2 = 0x91A2,
		}

		private const int		S_OK = 0;
		private const int		E_FAIL = -2147467259;

		private const ushort	m_vid = 0x048D;
		private const ushort	m_pid = 0x8297;
		private const ushort	devUp = 0xFF89;
		private const byte		m_reportId = 0xCC;

		private const byte		CMD_ZONE = 0x20;
		private const byte		CMD_APPLY = 0x28;
		private const byte		CMD_DSTRIP_CTRL = 0x32;
		private const byte		CMD_CALIBRATE = 0x33;
		private const byte		CMD_SUSP_PWR = 0x34;
		private const byte		CMD_DSTRIP_DATA = 0x58;
		private const byte		CMD_INFO = 0x60;
		private const byte		CMD_GEN2_SCAN = 0x62;

		private const int		ZONE_COUNT = 8;			// zone commands 0x20..0x27, below the commit
		private const int		DLED_HEADERS = 2;
		private const int		DLED_ZONE = 6;			// zone of digital header 1; header 2 is the next
		private const int		DLED_MAX_COUNT = 120;	// LEDs a frame covers on a header with no counted strip
		private const int		EFFECT_TICK_MS = 50;

		private const byte		MODE_STATIC = 1;
		private const byte		MODE_PULSE = 2;
		private const byte		MODE_FLASH = 3;
		private const byte		MODE_CYCLE = 4;
		private const byte		MODE_WAVE = 6;

		/// <summary>
		/// Brightness level 0..9 to percent; speed level 0..9 (slowest first) to the time bases.
		/// </summary>
		private static readonly byte[]	LedBrightness = { 15, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
		private static readonly int[,]	PulseTiming = { { 1600, 1600, 100 }, { 1400, 1400, 100 }, { 1200, 1200, 100 }, { 1000, 1000, 100 }, { 900, 900, 100 }, { 800, 800, 100 }, { 700, 700, 100 }, { 600, 600, 100 }, { 500, 500, 100 }, { 400, 400, 100 } };
		private static readonly int[,]	FlashTiming = { { 100, 100, 2400 }, { 100, 100, 2200 }, { 100, 100, 2000 }, { 100, 100, 1800 }, { 100, 100, 1600 }, { 100, 100, 1400 }, { 100, 100, 1200 }, { 100, 100, 1000 }, { 100, 100, 800 }, { 100, 100, 600 } };
		private static readonly int[,]	DFlashTiming = { { 100, 100, 2600 }, { 100, 100, 2400 }, { 100, 100, 2200 }, { 100, 100, 2000 }, { 100, 100, 1800 }, { 100, 100, 1600 }, { 100, 100, 1400 }, { 100, 100, 1200 }, { 100, 100, 1000 }, { 100, 100, 800 } };
		private static readonly int[,]	CycleTiming = { { 2400, 2200, 0 }, { 1100, 900, 0 }, { 1000, 800, 0 }, { 900, 700, 0 }, { 800, 600, 0 }, { 700, 500, 0 }, { 600, 400, 0 }, { 500, 300, 0 }, { 400, 200, 0 }, { 300, 100, 0 } };
		private static readonly int[,]	WaveTiming = { { 1600, 100, 1500 }, { 1400, 100, 1300 }, { 1200, 100, 1100 }, { 1000, 100, 900 }, { 800, 100, 700 }, { 600, 100, 500 }, { 400, 100, 300 }, { 200, 50, 150 }, { 100, 50, 50 }, { 50, 10, 40 } };

		public int				DevId		{ get; private set; }
		public string			DeviceName	{ get; private set; }
		public string			sInfo		{ get; set; }
		public IRGBValCollection	RGBs	{ get; set; }

		private uint			uLedId;
		private int				iMbId;
		private uint			uFwVer;
		private byte			devNum;
		private byte			featureLen = 64;
		private readonly object	hidLock = new object();

		private List<LEDParam>	lstZone = new List<LEDParam>();
		private int[][]			calib = { new[] { 0, 1, 2 }, new[] { 0, 1, 2 } };
		private byte			dstripMask;				// headers driven by frames from here
		private byte			gen2Mask;
		private int[]			gen2Count = new int[DLED_HEADERS];
		private Gen2ScanState	scanState = Gen2ScanState.E_NOT_SCANNED;
		private StripLight		corrStrip;
		private int[]			corrMap = { 0, 1, 2 };
		private Thread			effectThd;
		private volatile bool	bEffectRun;

		/// <summary>
		/// Opens the SMBus library for the board and LED ids; a LED id that names no model, or no
		/// controller on HID, leaves DevId at E_NONE. Then reads the controller's info and zones.
		/// </summary>
		public RGB_Motherboard() {
			DeviceName = "";
			RGBs = new RGBValCollection();
			for (int z = 0; z < ZONE_COUNT; z++)
				lstZone.Add(new LEDParam { devIdx = z, ledMode = (int)PatternType.OFF, spLv = 5, briLv = 9 });

			if (InvkSMBCtrl.LibInitial() == 0) {
				iMbId = InvkSMBCtrl.GetMBId();
				uLedId = InvkSMBCtrl.GetLEDId();
			}
			DevId = Enum.IsDefined(typeof(ModelId), (int)uLedId) ? (int)uLedId : (int)ModelId.E_NONE;
			if (DevId == (int)ModelId.E_NONE)
				return;

			if (!Connect()) {
				LogFile.wrLog(string.Format("[err_101]: LED id {0:X} but no RGB controller on HID.", uLedId), false);
				DevId = (int)ModelId.E_NONE;
				return;
			}
			QueryInfo(0);
		}

		public int GetMbId() {
			return iMbId;
		}

		public uint GetLedId() {
			return uLedId;
		}

		#region IRGBDev
		/// <summary>
		/// Reads the info report (product, firmware, colour order of the headers) and the zones'
		/// settings back from the controller.
		/// </summary>
		public void QueryInfo(int Option) {
			IT8297_Info info;
			if (!ReadInfo(out info))
				return;

			DeviceName = Encoding.ASCII.GetString(info.ProductString).TrimEnd('\0');
			byte[] ver = BitConverter.GetBytes(info.FW_Ver);
			Array.Reverse(ver);
			uFwVer = BitConverter.ToUInt32(ver, 0);
			calib[0] = CalIndices(info.CalStrip0);
			calib[1] = CalIndices(info.CalStrip1);
			ReadZones();
		}

		/// <summary>
		/// Every zone static in the colour 0x00RRGGBB at full brightness; the digital headers go
		/// back to the controller's own effects.
		/// </summary>
		public int SetAllLedColor(uint rgb_val) {
			if (DevId == (int)ModelId.E_NONE)
				return E_FAIL;

			List<LEDParam> lst = new List<LEDParam>();
			for (int z = 0; z < ZONE_COUNT; z++)
				lst.Add(new LEDParam { devIdx = z, ledMode = (int)PatternType.Steady, ledColor0 = (int)(rgb_val & 0xFFFFFF), spLv = -1, briLv = 9 });
			return ApplyZones(lst, false);
		}

		public int Apply(int ExCmd) {
			if (DevId == (int)ModelId.E_NONE)
				return E_FAIL;

			switch ((ExCmds)ExCmd) {
				case ExCmds.E_CLEAR:
					sInfo = null;
					return S_OK;

				// The host's scenes stop: the frames from here stop and the headers go back to the
				// controller.
				case ExCmds.E_STOP_YOU:
					StopEffects();
					return SetDStripCtrl(0) ? S_OK : E_FAIL;

				case ExCmds.E_STOP_ALLEFF_THD:
					StopEffects();
					return S_OK;

				// sInfo: JSON list of LEDParam, the list position is the zone.
				case ExCmds.E_COMMON:
					return ApplyZones((List<LEDParam>)Json_Fun.From_Json_String(sInfo, typeof(List<LEDParam>)), false);

				// sInfo: JSON list of LEDParam for the zones their devIdx names.
				case ExCmds.E_COMMON2:
					return ApplyZones((List<LEDParam>)Json_Fun.From_Json_String(sInfo, typeof(List<LEDParam>)), true);

				// sInfo: JSON LEDParam (speed, brightness) of the controller's wave on header 1 or 2.
				case ExCmds.E_S1_WAVE:
				case ExCmds.E_S2_WAVE:
					LEDParam wave = (LEDParam)Json_Fun.From_Json_String(sInfo ?? "", typeof(LEDParam)) ?? new LEDParam { spLv = -1, briLv = -1 };
					wave.devIdx = DLED_ZONE + (ExCmd == (int)ExCmds.E_S1_WAVE ? 0 : 1);
					wave.ledMode = (int)PatternType.Rainbow;
					wave.ledColor0 = -1;
					return ApplyZones(new List<LEDParam> { wave }, true);

				case ExCmds.E_SW_WAVE:
					return StartEffect(ExCmds.E_SW_WAVE, 1);

				// sInfo: the option byte, e.g. "0" LEDs off in suspend, "1" they keep their effect.
				case ExCmds.E_LED_SUSP_PWR_STA:
					return WriteReport(CMD_SUSP_PWR, byte.Parse(sInfo)) ? S_OK : E_FAIL;

				case ExCmds.E_SCAN_Ph0:
					return ScanGen2(0);

				case ExCmds.E_SCAN_Ph1:
					return ScanGen2(1);

				case ExCmds.E_PH0_EFF:
				case ExCmds.E_PH1_EFF:
					return gen2Mask == 0 ? E_FAIL : StartEffect((ExCmds)ExCmd, gen2Mask);
			}
			return E_FAIL;
		}
		#endregion

		/// <summary>
		/// Commits every zone again; Option 1 asks the controller to keep them through power-off.
		/// </summary>
		public int SaveSetting(int Option) {
			if (DevId == (int)ModelId.E_NONE)
				return E_FAIL;
			return WriteReport(CMD_APPLY, (1 << ZONE_COUNT) - 1, Option) ? S_OK : E_FAIL;
		}

		/// <summary>
		/// The zones' settings as the controller holds them: JSON list of LEDParam.
		/// </summary>
		public string GetLedSetting() {
			if (DevId != (int)ModelId.E_NONE)
				ReadZones();
			return Json_Fun.Get_Json_String(lstZone, typeof(List<LEDParam>));
		}

		public string GetLedLayoutInfo() {
			Dictionary<string, int> layout = new Dictionary<string, int>() {
				{ "zones", ZONE_COUNT }, { "dled_headers", DLED_HEADERS }, { "dled_zone", DLED_ZONE },
			};
			return Json_Fun.Get_Json_String(layout, typeof(Dictionary<string, int>));
		}

		/// <summary>
		/// The suspend option the controller holds ("" when it does not answer).
		/// </summary>
		public string GetLedSuspOptItem() {
			byte[] data = DevId == (int)ModelId.E_NONE ? null : ReadReport(CMD_SUSP_PWR);
			return data == null ? "" : data[2].ToString();
		}

		/// <summary>
		/// Both digital headers take Gen2 strips on every board this controller sits on.
		/// </summary>
		public bool Gen2StripSupported() {
			return DevId != (int)ModelId.E_NONE;
		}

		public Gen2ScanState GetGen2ScanState() {
			return scanState;
		}

		public string GetDStripCfg() {
			Dictionary<string, int> cfg = new Dictionary<string, int>() {
				{ "dled_ctrl", dstripMask }, { "gen2_mask", gen2Mask },
				{ "dled1_count", gen2Count[0] }, { "dled2_count", gen2Count[1] },
				{ "fw_ver", (int)uFwVer },
			};
			return Json_Fun.Get_Json_String(cfg, typeof(Dictionary<string, int>));
		}

		#region colour correction
		/// <summary>
		/// The header's LEDs are lit with one wire byte each step (step 1 the first, 2 the second, 3
		/// the third); the colour the user sees in that step tells where that colour goes.
		/// </summary>
		public void PrepareCorrection(StripLight strip) {
			StopEffects();
			corrStrip = strip;
			corrMap = new[] { 0, 1, 2 };
			SetDStripCtrl((byte)(dstripMask | (1 << (int)strip)));
		}

		public void CorrectionStep1() {
			LightWireByte(0);
		}

		public void CorrectionStep2() {
			LightWireByte(1);
		}

		public void CorrectionStep3() {
			LightWireByte(2);
		}

		/// <summary>
		/// baseCh is the colour seen in the step (0 red, 1 green, 2 blue).
		/// </summary>
		public void WhatColorSee(int step, int baseCh) {
			if (step < 1 || step > 3 || baseCh < 0 || baseCh > 2)
				return;
			corrMap[baseCh] = step - 1;
		}

		/// <summary>
		/// Keeps the header's colour order for the frames sent from here, gives it to the controller
		/// for its own effects and hands the header back to the controller.
		/// </summary>
		public void CorrectionDone() {
			int h = (int)corrStrip;
			calib[h] = (int[])corrMap.Clone();
			uint word = (uint)(calib[h][0] << 16 | calib[h][1] << 8 | calib[h][2]);
			byte[] w = BitConverter.GetBytes(word);
			WriteReport(CMD_CALIBRATE, h, w[0], w[1], w[2], w[3]);
			SetDStripCtrl((byte)(dstripMask & ~(1 << h)));
		}

		private void LightWireByte(int pos) {
			int h = (int)corrStrip;
			byte[] frame = new byte[LedCount(h) * 3];
			for (int i = pos; i < frame.Length; i += 3)
				frame[i] = 0xFF;
			Out_LED(h, frame);
		}
		#endregion

		#region zones
		/// <summary>
		/// Writes each setting to its zone (a field at -1 keeps the zone's value) and commits the
		/// zones written; a zone of a digital header goes back to the controller's own effect.
		/// </summary>
		private int ApplyZones(List<LEDParam> lst, bool bByDevIdx) {
			int mask = 0;
			bool ok = true;

			for (int i = 0; i < lst.Count; i++) {
				int zone = bByDevIdx ? lst[i].devIdx : i;
				if (zone < 0 || zone >= ZONE_COUNT) {
					ok = false;
					continue;
				}

				LEDParam kept = lstZone[zone];
				LEDParam p = new LEDParam {
					devIdx = zone,
					ledMode = lst[i].ledMode,
					ledColor0 = lst[i].ledColor0 == -1 ? kept.ledColor0 : lst[i].ledColor0 & 0xFFFFFF,
					spLv = lst[i].spLv < 0 ? kept.spLv : Math.Min(lst[i].spLv, 9),
					briLv = lst[i].briLv < 0 ? kept.briLv : Math.Min(lst[i].briLv, 9),
				};
				DataFormat_8297? setting = ZoneSetting(p);
				if (setting == null) {
					ok = false;
					continue;
				}

				DataFormat_8297 d = setting.Value;
				d.Zone_Sel0 = 1u << zone;
				byte[] data = ToBytes(d);
				if (!WriteReport((byte)(CMD_ZONE + zone), data)) {
					ok = false;
					continue;
				}
				lstZone[zone] = p;
				mask |= 1 << zone;
			}

			byte dled = (byte)(dstripMask & ~(mask >> DLED_ZONE));
			if (dled != dstripMask) {
				StopEffects();
				ok &= SetDStripCtrl(dled);
			}
			if (mask != 0)
				ok &= WriteReport(CMD_APPLY, mask);
			return ok ? S_OK : E_FAIL;
		}

		private void ReadZones() {
			RGBs = new RGBValCollection();
			for (int z = 0; z < ZONE_COUNT; z++) {
				byte[] data = ReadReport((byte)(CMD_ZONE + z));
				if (data != null)
					lstZone[z] = ZoneParam(z, ToStruct<DataFormat_8297>(data, 2));
				uint c = (uint)lstZone[z].ledColor0;
				RGBs.Add(new RGBVal((byte)(c >> 16), (byte)(c >> 8), (byte)c));
			}
		}

		/// <summary>
		/// A pattern (PatternType) to the controller's mode and time bases; null for a pattern
		/// the zones do not run.
		/// </summary>
		private static DataFormat_8297? ZoneSetting(LEDParam p) {
			DataFormat_8297 d = default(DataFormat_8297);
			d.MaxBrightness = LedBrightness[p.briLv];
			d.dwColor0 = (uint)p.ledColor0;

			switch ((PatternType)p.ledMode) {
				case PatternType.OFF:
					d.Mode_Sel = MODE_STATIC;
					d.dwColor0 = 0;
					break;
				case PatternType.Steady:
					d.Mode_Sel = MODE_STATIC;
					break;
				case PatternType.Breath:
					d.Mode_Sel = MODE_PULSE;
					SetTiming(ref d, PulseTiming, p.spLv);
					break;
				case PatternType.Flash:
					d.Mode_Sel = MODE_FLASH;
					SetTiming(ref d, FlashTiming, p.spLv);
					d.CtrlVal1 = 1;
					d.CtrlOem0 = 1;
					break;
				case PatternType.DFlash:
					d.Mode_Sel = MODE_FLASH;
					SetTiming(ref d, DFlashTiming, p.spLv);
					d.CtrlVal1 = 1;
					d.CtrlOem0 = 2;
					break;
				case PatternType.Cycling:
					d.Mode_Sel = MODE_CYCLE;
					SetTiming(ref d, CycleTiming, p.spLv);
					d.CtrlVal0 = 7;
					break;
				case PatternType.Rainbow:
					d.Mode_Sel = MODE_WAVE;
					SetTiming(ref d, WaveTiming, p.spLv);
					d.CtrlVal0 = 7;
					break;
				default:
					return null;
			}
			return d;
		}

		/// <summary>
		/// The setting a zone report holds, back as a LEDParam (a report never written is OFF).
		/// </summary>
		private static LEDParam ZoneParam(int zone, DataFormat_8297 d) {
			PatternType patt;
			int[,] timing = null;
			switch (d.Mode_Sel) {
				case MODE_STATIC:	patt = d.dwColor0 == 0 ? PatternType.OFF : PatternType.Steady; break;
				case MODE_PULSE:	patt = PatternType.Breath; timing = PulseTiming; break;
				case MODE_FLASH:
					patt = d.CtrlOem0 == 2 ? PatternType.DFlash : PatternType.Flash;
					timing = d.CtrlOem0 == 2 ? DFlashTiming : FlashTiming;
					break;
				case MODE_CYCLE:	patt = PatternType.Cycling; timing = CycleTiming; break;
				case MODE_WAVE:		patt = PatternType.Rainbow; timing = WaveTiming; break;
				default:			patt = PatternType.OFF; break;
			}

			int sp = 5;
			for (int r = 0; timing != null && r < timing.GetLength(0); r++) {
				if (timing[r, 0] == d.wTime_base0 && timing[r, 1] == d.wTime_base1 && timing[r, 2] == d.wTime_base2)
					sp = r;
			}
			int bri = Array.IndexOf(LedBrightness, d.MaxBrightness);
			return new LEDParam { devIdx = zone, ledMode = (int)patt, ledColor0 = (int)d.dwColor0, spLv = sp, briLv = bri < 0 ? 9 : bri };
		}

		private static void SetTiming(ref DataFormat_8297 d, int[,] timing, int sp) {
			d.wTime_base0 = (UInt16)timing[sp, 0];
			d.wTime_base1 = (UInt16)timing[sp, 1];
			d.wTime_base2 = (UInt16)timing[sp, 2];
		}
		#endregion

		#region digital headers
		private bool SetDStripCtrl(byte mask) {
			dstripMask = mask;
			return WriteReport(CMD_DSTRIP_CTRL, mask);
		}

		/// <summary>
		/// Phase 0 asks the controller to look for Gen2 strips on both headers, phase 1 to count the
		/// LEDs of each one found; each answer is in the info report.
		/// </summary>
		private int ScanGen2(int phase) {
			IT8297_Info info;
			if (phase == 0) {
				if (!WriteReport(CMD_GEN2_SCAN, 0, (1 << DLED_HEADERS) - 1) || !ReadInfo(out info)) {
					scanState = Gen2ScanState.E_FAIL;
					return E_FAIL;
				}
				gen2Mask = (byte)(info.StripDetect & ((1 << DLED_HEADERS) - 1));
				scanState = gen2Mask == 0 ? Gen2ScanState.E_NO_GEN2_STRIP : Gen2ScanState.E_PH0_DONE;
				return S_OK;
			}

			if (gen2Mask == 0) {
				scanState = Gen2ScanState.E_NO_GEN2_STRIP;
				return E_FAIL;
			}
			for (int h = 0; h < DLED_HEADERS; h++) {
				gen2Count[h] = 0;
				if ((gen2Mask & (1 << h)) == 0)
					continue;
				if (!WriteReport(CMD_GEN2_SCAN, 1, 1 << h) || !ReadInfo(out info)) {
					scanState = Gen2ScanState.E_FAIL;
					return E_FAIL;
				}
				gen2Count[h] = info.Strip_Ctrl_Length0;
			}
			scanState = Gen2ScanState.E_PH1_DONE;
			return S_OK;
		}

		private int LedCount(int h) {
			return gen2Count[h] > 0 ? gen2Count[h] : DLED_MAX_COUNT;
		}

		/// <summary>
		/// Hands the headers to frames from here and sends a frame every tick until stopped.
		/// </summary>
		private int StartEffect(ExCmds eff, byte headers) {
			StopEffects();
			if (!SetDStripCtrl((byte)(dstripMask | headers)))
				return E_FAIL;

			bEffectRun = true;
			effectThd = new Thread(() => effect_thread(eff, headers));
			effectThd.IsBackground = true;
			effectThd.Start();
			return S_OK;
		}

		private void StopEffects() {
			bEffectRun = false;
			if (effectThd != null) {
				effectThd.Join();
				effectThd = null;
			}
		}

		/// <summary>
		/// E_SW_WAVE: a rainbow running along the strip; E_PH0_EFF: the Gen2 strips blink white
		/// (0.5 s on, 0.5 s off); E_PH1_EFF: one white LED runs along each counted strip.
		/// </summary>
		private void effect_thread(ExCmds eff, byte headers) {
			for (int tick = 0; bEffectRun; tick++) {
				for (int h = 0; h < DLED_HEADERS; h++) {
					if ((headers & (1 << h)) == 0)
						continue;

					int count = LedCount(h);
					byte[] frame = new byte[count * 3];
					for (int i = 0; i < count; i++) {
						uint rgb = 0;
						switch (eff) {
							case ExCmds.E_SW_WAVE:	rgb = Hue((i * 360 / count + tick * 10) % 360); break;
							case ExCmds.E_PH0_EFF:	rgb = (tick / 10) % 2 == 0 ? 0xFFFFFFu : 0; break;
							case ExCmds.E_PH1_EFF:	rgb = i == tick % count ? 0xFFFFFFu : 0; break;
						}
						frame[i * 3 + calib[h][0]] = (byte)(rgb >> 16);
						frame[i * 3 + calib[h][1]] = (byte)(rgb >> 8);
						frame[i * 3 + calib[h][2]] = (byte)rgb;
					}
					Out_LED(h, frame);
				}
				Thread.Sleep(EFFECT_TICK_MS);
			}
		}

		/// <summary>
		/// Full-saturation colour of a hue (degrees) as 0x00RRGGBB.
		/// </summary>
		private static uint Hue(int deg) {
			int x = (deg % 60) * 255 / 60;
			switch (deg / 60) {
				case 0:	return 0xFF0000u | (uint)x << 8;
				case 1:	return (uint)(255 - x) << 16 | 0xFF00u;
				case 2:	return 0xFF00u | (uint)x;
				case 3:	return (uint)(255 - x) << 8 | 0xFFu;
				case 4:	return (uint)x << 16 | 0xFFu;
				default:	return 0xFF0000u | (uint)(255 - x);
			}
		}

		/// <summary>
		/// One frame in 57-byte pieces: header's data command, 16-bit byte offset, length, data.
		/// </summary>
		private void Out_LED(int h, byte[] frame) {
			for (int offset = 0; offset < frame.Length; offset += 57) {
				int len = Math.Min(57, frame.Length - offset);
				byte[] data = new byte[3 + len];
				data[0] = (byte)(offset & 0xFF);
				data[1] = (byte)(offset >> 8);
				data[2] = (byte)len;
				Array.Copy(frame, offset, data, 3, len);
				WriteReport((byte)(CMD_DSTRIP_DATA + h), data);
			}
		}

		private static int[] CalIndices(uint word) {
			return new[] { (int)(word >> 16 & 0xFF) % 3, (int)(word >> 8 & 0xFF) % 3, (int)(word & 0xFF) % 3 };
		}
		#endregion

		#region HID
		private bool Connect() {
			HID_ReportByteLengt[] lens = new HID_ReportByteLengt[16];
			int n = InvkGHidApi.ConnectDevice(m_vid, m_pid, devUp, m_reportId, lens);
			if (n <= 0)
				return false;

			Connected_Devices[] devs = new Connected_Devices[n];
			InvkGHidApi.GetConnectedList(m_vid, m_pid, devs);
			for (int i = 0; i < n; i++) {
				if (devs[i].device == McuOnDevice.MOTHERBOARD) {
					devNum = (byte)devs[i].devNum;
					featureLen = (byte)lens[i].FeatureLength;
					return true;
				}
			}
			return false;
		}

		private bool ReadInfo(out IT8297_Info info) {
			byte[] data = ReadReport(CMD_INFO);
			info = data == null ? default(IT8297_Info) : ToStruct<IT8297_Info>(data, 0);
			return data != null;
		}

		private byte[] ReadReport(byte cmd) {
			byte[] data = new byte[64];
			data[0] = m_reportId;
			data[1] = cmd;
			lock (hidLock) {
				return InvkGHidApi.ReadDataFromDevice(m_vid, m_pid, devNum, data, 64) > 0 ? data : null;
			}
		}

		private bool WriteReport(byte cmd, params int[] values) {
			byte[] data = new byte[values.Length];
			for (int i = 0; i < values.Length; i++)
				data[i] = (byte)values[i];
			return WriteReport(cmd, data);
		}

		private bool WriteReport(byte cmd, byte[] values) {
			byte[] data = new byte[64];
			data[0] = m_reportId;
			data[1] = cmd;
			Array.Copy(values, 0, data, 2, values.Length);
			lock (hidLock) {
				return InvkGHidApi.WriteDataToDevice(m_vid, m_pid, devNum, data, featureLen) == 1;
			}
		}

		private static byte[] ToBytes<T>(T s) where T : struct {
			byte[] data = new byte[Marshal.SizeOf(typeof(T))];
			GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
			try {
				Marshal.StructureToPtr(s, handle.AddrOfPinnedObject(), false);
			}
			finally {
				handle.Free();
			}
			return data;
		}

		private static T ToStruct<T>(byte[] data, int offset) where T : struct {
			GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
			try {
				return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject() + offset, typeof(T));
			}
			finally {
				handle.Free();
			}
		}
		#endregion
	}
}
