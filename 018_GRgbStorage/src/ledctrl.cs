/*
 * Finds RGB-lit storage devices behind an IT8232-type controller on the SMBus and drives their LED
 * effects. RGB_MDot2Collection and RGB_PCIeSSDCard probe for devices when they are constructed.
 * When a switch answers, they first select an SMBus channel through SmbSwitch.SwitchTo or
 * Write_NCT5945, and both of these take the same named mutex. IT8232 holds the effect state:
 * SetLedEffect fills a 32-byte DataFormat_8232 from the mode, color, brightness and the speed
 * tables in LEDTiming, WriteToMCU sends it, and Apply commits it. A device must pass
 * IdentifyDevice before SetLedEffect or Apply send anything, and on a switched board its channel
 * is selected before each effect call.
 */
using System;
using System.Collections.Generic;
using RgbCommon;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;

namespace GRgbStorage
{
	#region class RGB_MDot2Collection

	/// <summary>
	/// Holds the M.2 drives found at construction, each with the switch channel it answered on, and
	/// replays one effect to all of them. DeviceName is non-empty only when at least one drive was
	/// found.
	/// </summary>
	public class RGB_MDot2Collection
	{
		//Error code
		public const UInt32 ERROR_INVALID_OPERATION = 0x10DD;      /*4317*/
		public const UInt32 ERROR_SUCCESS = 0;

		/// <summary>
		/// This address is used only for MBIdentify.B550AUM_A_ZEZ; every other board uses
		/// NCT5945_SMBus_SlaveAddr_New.
		/// </summary>
		internal const byte NCT5945_SMBus_SlaveAddr = 0xEE;			// NCT5945 switch in AMD (1st edition) platform.
		internal const byte NCT5945_SMBus_SlaveAddr_New = 0xE8;     // NCT5945 switch in AMD (2nd & 3rd edition) platform.

		public string DeviceName { get; private set; }
		private string CurrentPath = "";

		private SmbSwitch smbSwitch;

		private RgbCommon.MBIdentify m_Mbid;

		/// <summary>
		/// SmbSwitch uses the same name, so Write_NCT5945 and SwitchTo serialize with each other. A
		/// named mutex is visible system-wide, so other processes opening this name wait as well.
		/// </summary>
		private string NCT5945MutexName = "NCT5945_Mutext";

		/// <summary>
		/// Channel values tried by RGB_MDot2CollectionEx; each one sets a single bit, 0x01 through
		/// 0x08.
		/// </summary>
		List<byte> lstCh = new List<byte>()
		{
			0x01,
			0x02,
			0x04,
            0x08
        };

		List<AOR_MDot2SSD> lstSSD = new List<AOR_MDot2SSD>();

		/// <summary>
		/// For each candidate channel it selects the channel, creates a fresh AOR_MDot2SSD at
		/// address 0xCA and identifies it; drives that answer are kept with their channel. The path
		/// also becomes the shared log path by plain concatenation, so it must already end with a
		/// separator.
		/// </summary>
		public RGB_MDot2Collection(string _cur_path, PLATFORM _plat, RgbCommon.MBIdentify _mbid)
		{
			LogFile.m_logfile = _cur_path + "GRgbStorage_Log.txt";
			CurrentPath = _cur_path;
			DeviceName = "";
			smbSwitch = new SmbSwitch(_plat, _mbid);

			// I2C_Ready() returning 1 picks the four-channel scan below; any other value picks the
			// two-channel fallback.
			bool bUseSMBus = (InvkSMBCtrl.I2C_Ready() == 1 ? true : false);

			if (lstSSD.Count > 0)
				lstSSD.Clear();

			// m_Mbid is assigned only for a known board; SetLedEffect later passes it to
			// Write_NCT5945 to choose the switch address.
			if (_mbid != RgbCommon.MBIdentify.Unknown)
			{
				m_Mbid = _mbid;
			}


			if (smbSwitch.bSwExist)			// Switch(NCT5945) exist.
			{
				if (bUseSMBus)			// Use I2C to read 5945 status.
				{
					// Each entry enables one channel. Every drive answers at the same 0xCA
					// address, so only one channel is on while a drive is being identified.
					List<Byte> lstCh = new List<Byte>() { 0x01, 0x02, 0x04, 0x08 };
					
					foreach (Byte ch in lstCh)
					{
						Write_NCT5945(ch, _mbid);

						AOR_MDot2SSD test = new AOR_MDot2SSD(CurrentPath, _plat);
						if (test.IdentifyDevice())
						{
							test.smbus_ch = ch;
							lstSSD.Add(test);

							LogFile.wrLog(String.Format("[msg_6182]: Found Seltevia M.2 in Ch = 0x{0}", ch.ToString("X2")));
						}
					}

					// Writing 0 turns every channel off after the scan, as the call in
					// SetLedEffect does.
					Write_NCT5945(0x00, _mbid);
				}
				else		// Set I2C(SMBus) device all off, then test which M.2 channel present.
				{
					// Only channels 0x04 and 0x08 are scanned here. A drive that then answers with
					// every channel off is recorded with channel 0x00, which SetLedEffect treats
					// as needing no switch write.
					List<Byte> lstCh = new List<Byte>() { 0x04 , 0x08 };

					foreach (Byte ch in lstCh)
					{
						Write_NCT5945(ch, _mbid);

						AOR_MDot2SSD test = new AOR_MDot2SSD(CurrentPath, _plat);
						if (test.IdentifyDevice())
						{
							test.smbus_ch = ch;
							lstSSD.Add(test);
						}
					}

					Write_NCT5945(0x00, _mbid);

					{
						// This probe runs with the switch cleared, so a drive answering here is
						// reachable without any channel write.
						AOR_MDot2SSD test = new AOR_MDot2SSD(CurrentPath, _plat);

						if (test.IdentifyDevice())
						{
							test.smbus_ch = 0x00;
							lstSSD.Add(test);
						}
					}
				}
			}
			else
			{
				// With no switch, a single drive at 0xCA is probed. It keeps smbus_ch 0 from its
				// constructor, so SetLedEffect never switches for it.
				AOR_MDot2SSD test = new AOR_MDot2SSD(_cur_path, _plat);

				if (test.IdentifyDevice())
				{
					lstSSD.Add(test);
					
				}
			}

			// Any drive found, on any path, sets the same display name.
			if (lstSSD.Count > 0)
				DeviceName = "SELTEVIA RGB M.2 SSD";
		}

		/// <summary>
		/// Re-runs discovery on an existing object and fills the same result fields as the
		/// constructor. Channels come from the lstCh field and are selected through
		/// SmbSwitch.SwitchTo, with no I2C check, no final channel-off write and no logging of
		/// found drives.
		/// </summary>
		public void RGB_MDot2CollectionEx(string _cur_path, PLATFORM _plat, RgbCommon.MBIdentify _mbid)
		{
			LogFile.m_logfile = _cur_path + "GRgbStorage_Log.txt";
			CurrentPath = _cur_path;
			DeviceName = "";
			smbSwitch = new SmbSwitch(_plat, _mbid);

			if (lstSSD.Count > 0)
				lstSSD.Clear();

			if (smbSwitch.bSwExist)			// Switch(NCT5945) exist.
			{
				foreach (Byte ch in lstCh)
				{
					smbSwitch.SwitchTo(ch);

					AOR_MDot2SSD test = new AOR_MDot2SSD( _cur_path, _plat);

					if (test.IdentifyDevice())
					{
						test.smbus_ch = ch;
						lstSSD.Add(test);
					}
				}
			}
			else
			{
				AOR_MDot2SSD test = new AOR_MDot2SSD(_cur_path, _plat);

				if (test.IdentifyDevice())
				{
					lstSSD.Add(test);
				}
			}

			if (lstSSD.Count > 0)
				DeviceName = "SELTEVIA RGB M.2 SSD";
		}

		/// <summary>
		/// Applies one effect to every found drive in discovery order, selecting each drive's
		/// channel first. ret is overwritten for each drive, so only the last drive's SetLedEffect
		/// status is returned; with no drives the result is 0.
		/// </summary>
		public UInt32 SetLedEffect(int mode, int iColor, int speedLv, int BrightnessLv)
		{
			UInt32 ret = 0;

			foreach (AOR_MDot2SSD single in lstSSD)
			{
				if (single.smbus_ch != 0x00)
				{
					ret = (UInt32)smbSwitch.SwitchTo(single.smbus_ch);
				}

				// mode is cut to a byte before the enum cast, so 258 becomes 2 (Pulse). bApply is
				// true, so each drive commits the effect right away.
				ret = single.SetLedEffect((IT8232_LedMode)((Byte)mode), iColor, speedLv, BrightnessLv, true);
			}

			// Where a switch was found, every channel is turned off afterwards, so a drive is
			// reachable only inside this loop.
			if (smbSwitch.bSwExist)
				Write_NCT5945(0x00, m_Mbid);		/* close all M.2 SSD, Type A or Type C */
			return ret;
		}

		/// <summary>
		/// Writes ch to register 0x00 of the switch, the same write SmbSwitch.SwitchTo makes, but
		/// without checking that a switch was detected. Returns the MCU_Rw status, or
		/// ERROR_INVALID_OPERATION if anything throws.
		/// </summary>
		private UInt32 Write_NCT5945(Byte ch, RgbCommon.MBIdentify _mbid)
		{
			UInt32 iRet = 0;
			Byte writeVal = 0;
			Byte SwSlaveAddr = NCT5945_SMBus_SlaveAddr_New;
			bool bMutexCreated = false;
			Mutex objCacheMutex = null;

			if (_mbid == RgbCommon.MBIdentify.B550AUM_A_ZEZ)
				SwSlaveAddr = NCT5945_SMBus_SlaveAddr;

			try
			{
				// With initiallyOwned true, the caller owns the mutex only when this call creates
				// it. Otherwise the existing mutex is opened and WaitOne blocks until its holder
				// releases it.
				objCacheMutex = new Mutex(true, NCT5945MutexName, out bMutexCreated);

				if (!bMutexCreated)
				{
					objCacheMutex.WaitOne();						// Wait free,should have done of mutex.
				}

				iRet = InvkSMBCtrl.MCU_Rw(SwSlaveAddr, 0x00, ch, ref writeVal);
			}
			catch (Exception ex)
			{
				iRet = ERROR_INVALID_OPERATION;
				LogFile.wrLog("[ex746]: Write_NCT5945(), " + ex.Message);
			}
			finally
			{
				// Runs whether the write succeeded or threw.
				if (objCacheMutex != null)
					objCacheMutex.ReleaseMutex();
			}

			return iRet;
		}
	}

	#endregion class RGB_MDot2Collection

	#region class RGB_PCIeSSDCard

	/// <summary>
	/// A PCIe card at slave address 0xCC behind switch channel 0x03. The channel is selected before
	/// identifying and before every effect call. On a board with no detected switch, SwitchTo
	/// returns an error that is ignored and the card is addressed directly.
	/// </summary>
	public class RGB_PCIeSSDCard : IT8232
	{
		public string DeviceName { get; private set; }

		private SmbSwitch smbSwitch;
		private Byte smbus_ch = 0x03;

		public RGB_PCIeSSDCard(string _cur_path, RgbCommon.PLATFORM _plat, RgbCommon.MBIdentify _mbid)
		{
			LogFile.m_logfile = _cur_path + "GRgbStorage_Log.txt";
			// LedDevsUseIT8232.PCIe_SSD is 0xCC, which makes WriteToMCU use zone mask 2047, the
			// low 11 bits.
			slaveAddr = (byte)LedDevsUseIT8232.PCIe_SSD;
			m_Platform = _plat;
			m_MBId = _mbid;
			CurrentPath = _cur_path;
			DeviceName = "";

			smbSwitch = new SmbSwitch(m_Platform, m_MBId);

			// Selected before IdentifyDevice so the probe reaches the card when a switch is
			// present.
			smbSwitch.SwitchTo(smbus_ch);

			if (IdentifyDevice())
			{
				DeviceName = "SELTEVIA RGB AIC SSD";
			}
		}

		/// <summary>
		/// Overload taking an int mode: re-selects the channel, then calls the IT8232 overload with
		/// the mode cut to a byte and bApply true.
		/// </summary>
		public UInt32 SetLedEffect(int mode, int iColor, int speedLv, int BrightnessLv)
		{
			smbSwitch.SwitchTo(smbus_ch);
			return SetLedEffect((IT8232_LedMode)((Byte)mode), iColor, speedLv, BrightnessLv, true);
		}
	}

	#endregion class RGB_PCIeSSDCard

	#region class AOR_MDot2

	/// <summary>
	/// One M.2 drive at the fixed slave address 0xCA, which WriteToMCU maps to zone mask 7 (the low
	/// 3 bits). The collection sets smbus_ch after a successful IdentifyDevice.
	/// </summary>
	class AOR_MDot2SSD : IT8232
	{
		public Byte smbus_ch { get; set; }

		public AOR_MDot2SSD(string _cur_path, PLATFORM _plat)
		{
			slaveAddr = 0xCA;
			m_Platform = _plat;
			CurrentPath = _cur_path;
			smbus_ch = 0;
			// Prefixes the directory path, turning the default sp.xml into that path followed by
			// sp.xml.
			spXml = spXml.Insert(0, _cur_path);
		}
	}

#endregion class AOR_MDot2

#region class SmbSwitch

/// <summary>
/// Detects the SMBus switch and selects channels on it. Detection runs once in the constructor and
/// only for PLATFORM.AMD. Elsewhere bSwExist stays false and SwitchTo returns
/// ERROR_INVALID_OPERATION on every call.
/// </summary>
class SmbSwitch
	{
		private const Byte NCT5945_SMBus_SlaveAddr = 0xEE;			// NCT5945 SMBus address.		
		private Byte defVal;  // 設定變更的時候需要讀取Default用

		private RgbCommon.PLATFORM m_Platform;
		private RgbCommon.MBIdentify m_MBId;

		public bool bSwExist { get; private set; }
		private Byte SwSlaveAddr = 0xE8;		// NCT5945 switch address in AMD (2nd & 3rd edition) platform.
		private string NCT5945MutexName = "NCT5945_Mutext";


		public SmbSwitch(PLATFORM _platf, RgbCommon.MBIdentify _mbid)
		{
			m_Platform = _platf;
			m_MBId = _mbid;
			bSwExist = false;

			if (m_Platform == PLATFORM.AMD)
			{
				if (m_MBId == RgbCommon.MBIdentify.B550AUM_A_ZEZ)
				{
					SwSlaveAddr = NCT5945_SMBus_SlaveAddr;
				}
				// The switch counts as present when a receive-byte from register 0x00 returns
				// status 0; the byte read is kept in defVal.
				if (InvkSMBCtrl.SMB_ReceiveByte(SwSlaveAddr, 0x00, ref defVal) == 0 )
				{
					bSwExist = true;
				}

			}
		}

		/// <summary>
		/// Writes ch to register 0x00 of the detected switch while holding the shared mutex. The
		/// result is the MCU_Rw status cast to uResult, or ERROR_INVALID_OPERATION when no switch
		/// was found or the write threw.
		/// </summary>
		public uResult SwitchTo(Byte ch)
		{
			uResult iRet;
			Byte writeVal = 0;
			bool bMutexCreated = false;
			Mutex objCacheMutex = null;

			if (!bSwExist)
			{
				return (uResult)IT8232.ERROR_INVALID_OPERATION;
			}

			try
			{
				objCacheMutex = new Mutex(true, NCT5945MutexName, out bMutexCreated);

				if (!bMutexCreated)
				{
					objCacheMutex.WaitOne();		// wait for free,should have done of mutex.
				}

				iRet = (uResult)InvkSMBCtrl.MCU_Rw(SwSlaveAddr, 0x00, ch, ref writeVal);
			}
			catch (Exception ex)
			{
				iRet = (uResult)IT8232.ERROR_INVALID_OPERATION;
				LogFile.wrLog("[ex746]: SwitchTo(), " + ex.Message);
			}
			finally
			{
				if (objCacheMutex != null)
					objCacheMutex.ReleaseMutex();
			}

			return iRet;
		}

	}

	#endregion class SmbSwitch

	#region class IT8232

	/// <summary>
	/// Base for LED controllers on the SMBus. Derived constructors set slaveAddr and m_Platform,
	/// and IdentifyDevice must succeed before SetLedEffect, Apply or TurnOff send anything. Each
	/// bus call uses the InvkSMBCtrl variant ending in 2 when the platform is Intel and I2C was not
	/// ready at construction, and the plain variant otherwise.
	/// </summary>
	public class IT8232
	{
		internal const UInt32 ERROR_SUCCESS = 0;
		internal const UInt32 ERROR_INVALID_OPERATION = 0x10DD;      /*4317*/

		protected byte slaveAddr;
		protected UInt16 chip_id;
		protected RgbCommon.PLATFORM m_Platform;
		protected RgbCommon.MBIdentify m_MBId;
		/// <summary>
		/// Firmware version word read during identification; it stays 0 if the read never succeeds.
		/// </summary>
		public int McuFwVer;
		public bool bDevExist { get; private set; }
		/// <summary>
		/// Brightness sent for levels 0 to 9. SetLedEffect clamps levels above 9, so level 12 uses
		/// index 9 and sends 100.
		/// </summary>
		protected byte[] LedBrightness = { 15, 20, 30, 40, 50, 60, 70, 80, 90, 100 };

		private byte pNull = 0x00;
		/// <summary>
		/// Read once in the constructor; together with m_Platform it picks between the two bus
		/// access paths.
		/// </summary>
		private int iUseI2C = 0;
		private bool bDFlash = false;
		private int iSpLv = 7;		// speed level last sent, used when -1 keeps it
		private clsDataFormat8232 cls8232 = new clsDataFormat8232(zone_sel0: 0x00000000,
																	mode: (byte)IT8232_LedMode.Static,
																	maxBri: (byte)80,
																	uColor: 0x00FF0000,
																	uTime0: 0x0000,
																	uTime1: 0x0000,
																	uTime2: 0x0000,
																	cv0: 0x00,
																	cv1: 0x00,
																	oem0: 0x00);

		protected string CurrentPath = "";
		protected string spXml = "sp.xml";
		/// <summary>
		/// The 32-byte block that WriteToMCU marshals and sends. It starts zeroed, and SetLedEffect
		/// only updates fields, so values persist between calls. For example, CtrlOem0 keeps
		/// whatever the last Flash call wrote.
		/// </summary>
		private DataFormat_8232 cfg_8232;

		#region Functions

		/// <summary>
		/// Runs before the derived constructor body, so I2C readiness is read before slaveAddr and
		/// m_Platform are assigned.
		/// </summary>
		public IT8232()
		{
			bDevExist = false;
			iUseI2C = InvkSMBCtrl.I2C_Ready();
		}

		/// <summary>
		/// Checks for the controller in two steps: a write of data 1 to command 0xE1, then, after
		/// 10 ms, a word read of 0xED into chip_id. It accepts only status 0 with chip_id 0x3282 or
		/// 0x3202, and on success also reads the firmware version. Only a status equal to
		/// ERROR_INVALID_OPERATION ends step one early; other codes go on to the read.
		/// </summary>
		public virtual bool IdentifyDevice()
		{
			UInt32 iRet;

			// PLATFORM.Intel with I2C not ready takes the calls ending in 2; every other case,
			// including AMD, uses the plain SMBus calls.
			if (m_Platform == PLATFORM.Intel && iUseI2C == 0)		// Use PCI mechanism
			{
				iRet = InvkSMBCtrl.MCU_Rw2(slaveAddr, 0xE1, 0x01, ref pNull);
				if (iRet == ERROR_INVALID_OPERATION)
					return false;
				Thread.Sleep(10);
				iRet = InvkSMBCtrl.SMB_Word_RW2(slaveAddr, 0xED, 0x01, 0x00, ref chip_id);
			}
			else			// Otherwise directly use SMBus
			{
				// 1. Make sure the device is in normal mode
				iRet = InvkSMBCtrl.MCU_Rw(slaveAddr, 0xE1, 0x01, ref pNull);
				if (iRet == ERROR_INVALID_OPERATION)
				{
					LogFile.wrLog(string.Format("[err_390]: IT8232.IdentifyDevice() failed, slaveAddr = 0x{0:X2}, Cmd:0xE1 switch to narmal mode fail", slaveAddr));
					return false;
				}

				// 2. Read Chip ID. SMBus may not available yet while system is boosting.Give device 10 ms to prepare SMBus
				Thread.Sleep(10);
				iRet = InvkSMBCtrl.SMB_Word_RW(slaveAddr, 0xED, 0x01, 0x00, ref chip_id);
			}

			// bDevExist is only ever set to true, so after one success the method keeps returning
			// true for that object.
			if (iRet == 0 && (chip_id == 0x3282 || chip_id == 0x3202))  //Identify Device, MB M.2, DRAM, PCIe SSD
			{
				bDevExist = true;
				GetFwVersoin();
			}
			else
				LogFile.wrLog(string.Format("[warr_400]: slaveAddr = 0x{0:X2}, chip_id = 0x{1:X4}, IT8232.IdentifyDevice() failed.", slaveAddr, chip_id));

			return bDevExist;
		}

		/// <summary>
		/// Builds the effect in cfg_8232 and writes it. Host-only modes map to device modes: DFlash
		/// becomes Flash with bDFlash set, and Pulse_ColorCycle becomes Pulse with color-cycle
		/// bits. KeepCurrentMode leaves Mode_Sel as it is, so before any mode has been set it stays
		/// 0 and the call returns ERROR_INVALID_OPERATION without writing.
		/// </summary>
		public UInt32 SetLedEffect(IT8232_LedMode _LMode, int ledColor, int _sp_Lv, int _bri_Lv, bool bApply = false)
		{
			UInt32 ret = 0;

			if (!bDevExist) return ERROR_INVALID_OPERATION;

			#region -----LED mode setting-----
			if (_LMode != IT8232_LedMode.KeepCurrentMode)
			{
				// bDFlash is cleared only when a new mode arrives, so KeepCurrentMode keeps an
				// earlier double flash.
				bDFlash = false;

				if (_LMode == IT8232_LedMode.DFlash)
				{
					bDFlash = true;
					cfg_8232.Mode_Sel = (byte)IT8232_LedMode.Flash;
				}
				else if (_LMode == IT8232_LedMode.Pulse_ColorCycle)
				{
					cfg_8232.Mode_Sel = (byte)IT8232_LedMode.Pulse;
				}
				else
				{
					cfg_8232.Mode_Sel = (byte)_LMode;
				}
			}
			#endregion

			#region -----LED color, brightness setting-----
			// Only the low 24 bits are kept, so 0x7F00FF00 becomes 0x0000FF00.
			cfg_8232.dwColor0 = (UInt32)(ledColor & 0x00FFFFFF);

			// -1 keeps the previous MaxBrightness. Level 3 gives 40, and any level above 9 gives
			// 100.
			if (_bri_Lv != -1)	// not keep
			{
				if (_bri_Lv > 9)	_bri_Lv = 9;
				cfg_8232.MaxBrightness = LedBrightness[_bri_Lv];
			}
			#endregion

			#region -----LED speed setting-----

			// Speed outside 0 to 9 falls back to level 7; -1 keeps the level last sent.
			if (_sp_Lv != -1)	// not keep
			{
				if (_sp_Lv < 0 || _sp_Lv > 9)
				{
					_sp_Lv = 7;
				}
				// Remembered so a later -1 reuses it.
				iSpLv = _sp_Lv;
			}
			else
				_sp_Lv = iSpLv;
			#endregion

			#region -----For different LED mode-----
			// Only Static, Pulse, Flash, ColorCycle and Wave are handled here. Null, Meteor,
			// Ripple, Meteor_Mono and Ripple_Mono reach default and return ERROR_INVALID_OPERATION
			// without writing to the device.
			switch ((IT8232_LedMode)cfg_8232.Mode_Sel)
			{
				case IT8232_LedMode.Static:
					cfg_8232.wTime_base0 = (UInt16)0;
					cfg_8232.wTime_base1 = (UInt16)0;
					cfg_8232.wTime_base2 = (UInt16)0;
					cfg_8232.wTime_base3 = (UInt16)0;

					cfg_8232.CtrlVal0 = (Byte)0;
					cfg_8232.CtrlVal1 = (Byte)0;

					break;

				case IT8232_LedMode.Pulse:
					cfg_8232.MinBrightness = 0;
					// Pulse row example: level 2 gives 1200, 1200 and 100.
					cfg_8232.wTime_base0 = (UInt16)LEDTiming.SSD_PluseTiming[_sp_Lv, 0];
					cfg_8232.wTime_base1 = (UInt16)LEDTiming.SSD_PluseTiming[_sp_Lv, 1];
					cfg_8232.wTime_base2 = (UInt16)LEDTiming.SSD_PluseTiming[_sp_Lv, 2];
					cfg_8232.wTime_base3 = (UInt16)0;

					// Compares the requested mode, not Mode_Sel, because Pulse and
					// Pulse_ColorCycle are both stored as Pulse.
					if (_LMode == IT8232_LedMode.Pulse_ColorCycle)
					{
						cfg_8232.CtrlVal0 = (Byte)(0b00000111);
					}
					else
					{
						cfg_8232.CtrlVal0 = (Byte)0;
					}
					cfg_8232.CtrlVal1 = (Byte)0;

					break;

				case IT8232_LedMode.Flash:

					// At every level the DFlash table's third column is 200 above Flash's: level 0
					// gives 2600 against 2400, and level 9 gives 800 against 600. Apart from the
					// timing table, the two branches differ only in CtrlOem0.
					if (bDFlash)
					{
						cfg_8232.wTime_base0 = (UInt16)LEDTiming.SSD_DFlashTiming[_sp_Lv, 0];
						cfg_8232.wTime_base1 = (UInt16)LEDTiming.SSD_DFlashTiming[_sp_Lv, 1];
						cfg_8232.wTime_base2 = (UInt16)LEDTiming.SSD_DFlashTiming[_sp_Lv, 2];
						cfg_8232.wTime_base3 = (UInt16)0;

						cfg_8232.CtrlVal0 = (Byte)0;
						cfg_8232.CtrlVal1 = (Byte)0b00000001;		// single breath

                        cfg_8232.CtrlOem0 = (Byte)0x02;            // 02:D-FLASH
                    }
					else
					{
						cfg_8232.wTime_base0 = (UInt16)LEDTiming.SSD_FlashTiming[_sp_Lv, 0];
						cfg_8232.wTime_base1 = (UInt16)LEDTiming.SSD_FlashTiming[_sp_Lv, 1];
						cfg_8232.wTime_base2 = (UInt16)LEDTiming.SSD_FlashTiming[_sp_Lv, 2];
						cfg_8232.wTime_base3 = (UInt16)0;

						cfg_8232.CtrlVal0 = (Byte)0;
						cfg_8232.CtrlVal1 = (Byte)0b00000001;		//single breath

                        cfg_8232.CtrlOem0 = (Byte)0x01;            // 01:FLASH
                    }

					break;

				case IT8232_LedMode.ColorCycle:
					// Color cycle uses two timing columns, so level 0 gives 2400 and 2200.
					// CtrlVal1 is not set in this case and keeps its previous value.
					cfg_8232.wTime_base0 = (UInt16)LEDTiming.SSD_CycleTiming[_sp_Lv, 0];
					cfg_8232.wTime_base1 = (UInt16)LEDTiming.SSD_CycleTiming[_sp_Lv, 1];
					cfg_8232.wTime_base2 = (UInt16)0;
					cfg_8232.wTime_base3 = (UInt16)0;

					cfg_8232.CtrlVal0 = (Byte)0b00000111;		//Color cycle total Hue, max speed 0.25s/cycle
					break;

				case IT8232_LedMode.Wave:

					cfg_8232.wTime_base0 = (UInt16)LEDTiming.SSD_WaveTiming[_sp_Lv, 0];
					cfg_8232.wTime_base1 = (UInt16)LEDTiming.SSD_WaveTiming[_sp_Lv, 1];
					cfg_8232.wTime_base2 = (UInt16)LEDTiming.SSD_WaveTiming[_sp_Lv, 2];
					cfg_8232.wTime_base3 = (UInt16)0;

					cfg_8232.CtrlVal0 = (Byte)0b00000111;		//Color cycle total Hue, max speed 0.25s/cycle
					cfg_8232.CtrlVal1 = (Byte)0;
					break;

				default:
					return ERROR_INVALID_OPERATION;
			}
			#endregion

			// When bApply is true, Apply runs even if this write failed, and its status replaces
			// the write status.
			ret = WriteToMCU();

			if (bApply)
			{
				ret = Apply();
			}

			return ret;
		}

		public UInt32 SetLedEffect(string jsStr)
		{
			return ERROR_SUCCESS;
		}

		/// <summary>
		/// Copies the zone, mode, maximum brightness, color, timing and control fields of a
		/// clsDataFormat8232 into cfg_8232.
		/// </summary>
		private void ClassToStructure(clsDataFormat8232 cData)
		{
			cfg_8232.Zone_Sel0 = cData.Zone_Sel0;
			cfg_8232.Zone_Sel1 = cData.Zone_Sel1;
			cfg_8232.Mode_Sel = cData.Mode_Sel;
			cfg_8232.MaxBrightness = cData.MaxBrightness;
			cfg_8232.dwColor0 = cData.dwColor0;
			cfg_8232.dwColor1 = cData.dwColor1;
			cfg_8232.wTime_base0 = cData.wTime_base0;
			cfg_8232.wTime_base1 = cData.wTime_base1;
			cfg_8232.wTime_base2 = cData.wTime_base2;
			cfg_8232.wTime_base3 = cData.wTime_base3;
			cfg_8232.CtrlVal0 = cData.CtrlVal0;
			cfg_8232.CtrlVal1 = cData.CtrlVal1;
			cfg_8232.CtrlOem0 = cData.CtrlOem0;
		}

		/// <summary>
		/// Sends command 0x28 with data 1 on the selected bus path. It returns
		/// ERROR_INVALID_OPERATION until IdentifyDevice has succeeded.
		/// </summary>
		public UInt32 Apply()
		{
			UInt32 ret = 0;

			if (!bDevExist) return ERROR_INVALID_OPERATION;

			byte _apply_cmd = 0x28;		//Apply command data:1

			if (m_Platform == PLATFORM.Intel && iUseI2C == 0)
			{
				ret = InvkSMBCtrl.MCU_Rw2(slaveAddr, _apply_cmd , 1, ref pNull);
			}
			else
			{
				ret = InvkSMBCtrl.MCU_Rw(slaveAddr, _apply_cmd, 1, ref pNull);
			}

			return ret;
		}

		/// <summary>
		/// Static mode with color 0, speed 0 and brightness level 0, which sends MaxBrightness 15,
		/// then applies it.
		/// </summary>
		public UInt32 TurnOff()
		{
			return SetLedEffect(IT8232_LedMode.Static, 0, 0, 0, true);
		}

		/// <summary>
		/// Reads a word from 0xEB into McuFwVer. On a nonzero status it logs and leaves McuFwVer
		/// unchanged.
		/// </summary>
		private void GetFwVersoin()
		{
			UInt32 ret = 0;
			Byte[] readVal = new byte[4];
			UInt16 tmp_readVal = 0;

			if (m_Platform == PLATFORM.Intel && iUseI2C == 0)  // Use PCI mechanism
			{
				ret = InvkSMBCtrl.SMB_Word_RW2(slaveAddr, 0xEB, 0x01, 0x00, ref tmp_readVal);
			}
			else       // SMBus
			{
				ret = InvkSMBCtrl.SMB_Word_RW(slaveAddr, 0xEB, 0x01, 0x00, ref tmp_readVal);
			}

			if (ret != 0)
			{
				LogFile.wrLog("[err_152]: IT8232.GetFwVersoin() fail.");
				return;
			}

			McuFwVer = (int)tmp_readVal;
		}

		/// <summary>
		/// Sets the zone mask from the slave address: 7 for 0xCA and 2047 for 0xCC. Any other
		/// address is rejected. It then copies cfg_8232 into a 32-byte buffer and sends it as a
		/// block with command 0x20.
		/// </summary>
		private UInt32 WriteToMCU()
		{
			UInt32 ret = 0;
			Byte wLen = 32;
			byte[] uBuf = new byte[wLen];
			byte _write_cmd = 0x20;

			switch ((LedDevsUseIT8232)slaveAddr)
			{
				case (LedDevsUseIT8232.MDot2_SSD):
					cfg_8232.Zone_Sel0 = 7;
					break;

				case (LedDevsUseIT8232.PCIe_SSD):
					cfg_8232.Zone_Sel0 = 2047;
					break;

				default:
					return ERROR_INVALID_OPERATION;
			}

			// The sequential layout of DataFormat_8232 fills exactly 32 bytes, matching wLen, so
			// the copy covers the whole struct.
			IntPtr def = Marshal.AllocHGlobal(wLen);
			Marshal.StructureToPtr(cfg_8232, def, true);
			Marshal.Copy(def, uBuf, 0, wLen);
			Marshal.FreeHGlobal(def);

			if (m_Platform == PLATFORM.Intel && iUseI2C == 0)  // Use PCI mechanism
			{
				ret = InvkSMBCtrl.IT8295_Block_RW2(slaveAddr, _write_cmd, ref wLen, uBuf);
			}
			else       // SMBus
			{
				ret = InvkSMBCtrl.IT8295_Block_RW(slaveAddr, _write_cmd, ref wLen, uBuf);
			}

			return ret;
		}

		#endregion
	}

	#endregion class IT8232

	#region class LEDTiming

	/// <summary>
	/// Static speed tables with 10 rows or entries each, indexed by speed level 0 to 9.
	/// IT8232.SetLedEffect reads only the SSD_ tables, using the level after -1 and out-of-range
	/// handling; in those tables no value grows from level 0 to level 9.
	/// </summary>
	class LEDTiming
	{
		internal const UInt32 ERROR_SUCCESS = 0;
		internal const UInt32 ERROR_INVALID_OPERATION = 0x10DD;      /*4317*/
		
		public static bool bSpXmlLoaded { get; private set; }
		private static string spXml = "";

		public static void SetSpXmlPath(string xmlFullPath)
		{
			spXml = xmlFullPath;
		}

		public static UInt32 LoadSpeedValFromXml(string szMcuType, bool bReload = false)
		{
			UInt32 ret = 0;

			return ret;
		}

		#region default speed table
		public static int[,] PluseTiming = new[,] { { 1600, 1600 }, { 1400, 1400 }, { 1200, 1200 }, { 1000, 1000 }, { 900, 900 }, { 800, 800 }, { 700, 700 }, { 600, 600 }, { 500, 500 }, { 400, 400 } };

		public static int[,] FlashTiming = new[,] { { 100, 200, 2400 }, { 100, 200, 2200 }, { 100, 200, 2000 }, { 100, 200, 1800 }, { 100, 200, 1600 }, { 100, 200, 1400 }, { 90, 135, 360 }, { 80, 120, 320 }, { 70, 105, 280 }, { 60, 90, 240 } };
		public static int[,] DFlashTiming = new[,] { { 100, 200, 2600 }, { 100, 200, 2400 }, { 100, 200, 2200 }, { 100, 200, 2000 }, { 100, 200, 1800 }, { 100, 200, 1600 }, { 90, 135, 360 }, { 80, 120, 320 }, { 70, 105, 280 }, { 60, 90, 240 } };

		public static int[] CycleTiming = new [] { 2400, 1100, 1000, 900,  800, 700, 400, 300, 200, 100 };

		public static int[] WaveTiming = new [] { 300, 250, 205, 165, 130, 100, 75, 55, 40, 30 };
		public static int[] StarSlideTiming = new [] { 230, 185, 145, 110, 80, 55, 35, 20, 15, 10 };
		public static int[,] MeteorTiming = new [,] { { 280, 1 }, { 260, 1 }, { 240, 1 }, { 220, 2 }, { 200, 3 }, { 180, 4 }, { 35, 6 }, { 20, 8 }, { 15, 10 }, { 10, 11 } };
		public static int[] ShakingTiming = new [] { 230, 185, 145, 110, 80, 55, 35, 20, 15, 10 };		/* same as star slide */
		public static int[] ExplodeTiming = new [] { 1800, 1600, 1400, 1200, 1000, 800, 700, 600, 500, 400 };
		public static int[] RecoverTiming = new [] { 230, 185, 145, 110, 80, 55, 35, 20, 15, 10 };		/* same as star slide */
		public static int[,] DoubleMeteorTiming = new[,] { { 150, 2 }, { 130, 2 }, { 110, 3 }, { 90, 3 }, { 70, 3 }, { 50, 4 }, { 35, 10 }, { 20, 10 }, { 15, 10 }, { 10, 11 } };
		public static int[] ColorStackTiming = new[] { 230, 185, 145, 110, 80, 55, 35, 20, 15, 10 };	/* same as star slide */
		public static int[] ColorRainTiming = new [] { 140, 125, 110, 95, 80, 70, 60, 50, 40, 30 };
		public static int[] TriColorTiming = new[] { 140, 120, 100, 80, 60, 40, 35, 20, 15, 10 };

		#endregion

		#region DRAM timing
		public static int[,] DDR_PluseTiming = new[,] { { 1600, 1600 }, { 1400, 1400 }, { 1200, 1200 }, { 1000, 1000 }, { 900, 900 }, { 800, 800 }, { 700, 700 }, { 600, 600 }, { 500, 500 }, { 400, 400 } };

		public static int[,] DDR_FlashTiming = new[,] { { 100, 200, 2400 }, { 100, 200, 2200 }, { 100, 200, 2000 }, { 100, 200, 1800 }, { 100, 200, 1600 }, { 100, 200, 1400 }, { 90, 135, 360 }, { 80, 120, 320 }, { 70, 105, 280 }, { 60, 90, 240 } };
		public static int[,] DDR_DFlashTiming = new[,] { { 100, 200, 2600 }, { 100, 200, 2400 }, { 100, 200, 2200 }, { 100, 200, 2000 }, { 100, 200, 1800 }, { 100, 200, 1600 }, { 90, 135, 360 }, { 80, 120, 320 }, { 70, 105, 280 }, { 60, 90, 240 } };

		public static int[] DDR_CycleTiming = new[] { 2400, 1100, 1000, 900, 800, 700, 400, 300, 200, 100 };

		public static int[,] DDR_MeteorTiming = new[,] { { 1600, 200, 300 }, { 1400, 200, 300 }, { 1000, 175, 175 }, { 800, 150, 150 }, { 200, 50, 50 }, { 100, 25, 25 }, { 400, 100, 75 }, { 200, 50, 50 }, { 100, 25, 25 }, { 50, 10, 10 } };
		public static int[,] DDR_WaveTiming = new[,] { { 1600, 100, 1500 }, { 1400, 100, 1300 }, { 1200, 100, 1100 }, { 1000, 100, 900 }, { 800, 100, 700 }, { 600, 100, 500 }, { 400, 100, 300 }, { 200, 50, 150 }, { 100, 50, 50 }, { 50, 10, 40 } };
		public static int[,] DDR_RippleTiming = new[,] { { 250, 250, 3000 }, { 220, 220, 2600 }, { 200, 200, 2200 }, { 175, 175, 2000 }, { 175, 175, 1600 }, { 150, 150, 1400 }, { 125, 125, 1250 }, { 100, 100, 1000 }, { 75, 75, 800 }, { 50, 50, 600 } };

		#endregion

		#region SSD timing
		/// <summary>
		/// Three columns per level fill wTime_base0 to wTime_base2 for Pulse; level 9 gives 400,
		/// 400 and 100.
		/// </summary>
		public static int[,] SSD_PluseTiming = new[,] { { 1600, 1600, 100 }, { 1400, 1400, 100 }, { 1200, 1200, 100 }, { 1000, 1000, 100 }, { 900, 900, 100 }, { 800, 800, 100 }, { 700, 700, 100 }, { 600, 600, 100 }, { 500, 500, 100 }, { 400, 400, 100 } };

		public static int[,] SSD_FlashTiming = new[,] { { 100, 100, 2400 }, { 100, 100, 2200 }, { 100, 100, 2000 }, { 100, 100, 1800 }, { 100, 100, 1600 }, { 100, 100, 1400 }, { 100, 100, 1200 }, { 100, 100, 1000 }, { 100, 100, 800 }, { 100, 100, 600 } };
		public static int[,] SSD_DFlashTiming = new[,] { { 100, 100, 2600 }, { 100, 100, 2400 }, { 100, 100, 2200 }, { 100, 100, 2000 }, { 100, 100, 1800 }, { 100, 100, 1600 }, { 100, 100, 1400 }, { 100, 100, 1200 }, { 100, 100, 1000 }, { 100, 100, 800 } };

		/// <summary>
		/// Two columns per level for ColorCycle; SetLedEffect sends wTime_base2 as 0.
		/// </summary>
		public static int[,] SSD_CycleTiming = new[,] { { 2400, 2200 }, { 1100, 900 }, { 1000, 800 }, { 900, 700 }, { 800, 600 }, { 700, 500 }, { 600, 400 }, { 500, 300 }, { 400, 200 }, { 300, 100 } };

		/// <summary>
		/// Holds the same values as DDR_WaveTiming; SetLedEffect reads this SSD table.
		/// </summary>
		public static int[,] SSD_WaveTiming = new[,] { { 1600, 100, 1500 }, { 1400, 100, 1300 }, { 1200, 100, 1100 }, { 1000, 100, 900 }, { 800, 100, 700 }, { 600, 100, 500 }, { 400, 100, 300 }, { 200, 50, 150 }, { 100, 50, 50 }, { 50, 10, 40 } };
		#endregion

	}

	#endregion class LEDTiming

	#region public class and struct

	///<summary>
	///Class for data format BELOW..
	///</summary>
	internal class clsDataFormat8232
	{
		/// <summary>
		/// Class form of the DataFormat_8232 fields under the same names; ClassToStructure copies
		/// from it into the struct.
		/// </summary>
		public UInt32 Zone_Sel0 { get; set; }
		public UInt32 Zone_Sel1 { get; set; }
		public byte Reserve0 { get; set; }
		/** 1:static, 2:pulse, 3:flash, 4:color cycle, 5:meteor, 6:wave **/
		public byte Mode_Sel { get; set; }
		/** Max bright: 0 - 100 % **/
		public byte MaxBrightness { get; set; }
		/** Min bright: 0 - 100 % **/
		public byte MinBrightness { get; set; }
		public uint dwColor0 { get; set; }
		public uint dwColor1 { get; set; }
		public ushort wTime_base0 { get; set; }
		public ushort wTime_base1 { get; set; }
		public ushort wTime_base2 { get; set; }
		public ushort wTime_base3 { get; set; }
		public byte CtrlVal0 { get; set; }
		public byte CtrlVal1 { get; set; }
		public byte CtrlOem0 { get; set; }
		public byte CtrlOem1 { get; set; }

		public clsDataFormat8232()
		{

		}

		/// <summary>
		/// Fills the fields an effect needs and zeroes the rest: Zone_Sel1, Reserve0,
		/// MinBrightness, dwColor1, wTime_base3 and CtrlOem1.
		/// </summary>
		public clsDataFormat8232(UInt32 zone_sel0,
								 byte mode,
								 byte maxBri,
								 UInt32 uColor,
								 UInt16 uTime0,
								 UInt16 uTime1,
								 UInt16 uTime2,
								 byte cv0,
								 byte cv1,
								 byte oem0
								)
		{
			Zone_Sel0 = zone_sel0;
			Zone_Sel1 = 0;
			Reserve0 = 0;
			Mode_Sel = mode;
			MaxBrightness = maxBri;
			MinBrightness = 0;
			dwColor0 = uColor;
			dwColor1 = 0x0;
			wTime_base0 = uTime0;
			wTime_base1 = uTime1;
			wTime_base2 = uTime2;
			wTime_base3 = 0;
			CtrlVal0 = cv0;
			CtrlVal1 = cv1;
			CtrlOem0 = oem0;
			CtrlOem1 = 0;
		}
	}

	/// <summary> Single LED Configuration structure for it8391 / it8297 / it8295 </summary>
	/// <  typedef struct __attribute__((packed)) {
	///	uint32_t		dwZone_Sel0;//16
	///	uint32_t		dwZone_Sel1;
	///	uint8_t		bReserve0;
	///	uint8_t		bMode_Sel;
	///	uint8_t		bMaxBrightness;
	///	uint8_t		bMinBrightness;
	///	uint32_t		dwColor0;
	///	uint32_t		dwColor1;
	///	uint16_t		wTime_base0;// 32
	///	uint16_t		wTime_base1;
	///	uint16_t		wTime_base2;
	///	uint16_t		wTime_base3;
	///	uint8_t		bCtrl0_val;
	///	uint8_t		bCtrl1_val;
	///	uint8_t		bCtrlOem0_val;//ex: 0x01:General_PWM, 0x02:GPIO//48
	///	uint8_t		bCtrlOem1_val;
	///} DataFormat_8297;
	///---
	/// uint32_t ... 32-bit unsigned integer (4-byte)
	/// uint16_t ... 16-bit unsigned integer (2-byte)
	/// uint8_t  ...  8-bit unsigned integer (1-byte)

	struct DataFormat_8232
	{
		/// <summary>
		/// Sequential layout with natural alignment and no gaps: Zone_Sel0 at 0, Zone_Sel1 at 4,
		/// the four single bytes at 8 to 11, colors at 12 and 16, timings at 20 to 26, and control
		/// bytes at 28 to 31, 32 bytes in all. WriteToMCU sends these bytes as they are, so
		/// reordering or retyping a field changes what the device receives.
		/// </summary>
		public uint Zone_Sel0;
		public uint Zone_Sel1;
		public byte Reserve0;
		public byte Mode_Sel;
		public byte MaxBrightness;
		public byte MinBrightness;
		public uint dwColor0;
		public uint dwColor1;
		public UInt16 wTime_base0;
		public UInt16 wTime_base1;
		public UInt16 wTime_base2;
		public UInt16 wTime_base3;
		public byte CtrlVal0;
		public byte CtrlVal1;
		public byte CtrlOem0;
		public byte CtrlOem1;
	}

	///<summary>
	///Enum for IT8232 LED mode
	///</summary>
	public enum IT8232_LedMode : byte
	{
		/// <summary>
		/// Most values are stored in Mode_Sel as they are. SetLedEffect translates DFlash and
		/// Pulse_ColorCycle, and KeepCurrentMode leaves the stored mode unchanged.
		/// </summary>
		Null = 0,
		Static = 1,
		Pulse = 2,
		Flash = 3,
		ColorCycle = 4,
		Meteor = 5,
		Wave = 6,
		Ripple = 7,
		DFlash = 100,
		Pulse_ColorCycle = 101,
		Meteor_Mono = 102,
		Ripple_Mono = 103,

		KeepCurrentMode = 255,
	}

	///<summary>
	///Enum for device slave address
	///</summary>
	enum LedDevsUseIT8232 : byte
	{
		/// <summary>
		/// The values are slave addresses. WriteToMCU casts slaveAddr to this enum to choose the
		/// zone mask, so a new device address needs both a member here and a case there.
		/// </summary>
		Unknown_Device = 0,
		MDot2_SSD = 0xCA,		// b7 1100 1010
		PCIe_SSD = 0xCC,		// PCIe card
	};

	#endregion
}
