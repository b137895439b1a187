/*
 * Holds lighting scene data and builds a twelve-colour rainbow for a wave effect.
 * WaveObject.Init_Data creates twelve HSLObjects 30 degrees of hue apart, using the brightness and
 * a step taken from the speed level. GetWaveData and GetWaveData1 then pack them into one shared
 * 36-byte buffer, and GetColorArray packs them into a Color array; each reverses the colour order
 * when a direction is set. Init_Data must run before any getter, because the colour list starts
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Norrano.ULightingEffects.Drawing;

namespace Norrano.ULightingEffects {
	class LedObject {
		public LedObject() {
		}
	}

	public struct ScenesData {
		public Color sColor;
		public SceneType sType;
		public ushort sTime;
		public int iSpeed;
		public int iBrightenss;

		public ScenesData(Color _c, SceneType _sm, ushort _st, int _sp, int _bri) {
			sColor = _c;
			sType = _sm;
			sTime = _st;
			iSpeed = _sp;
			iBrightenss = _bri;
		}
	}

	public class Color_Sceenes_class {
		public uint Color;
		public int Scenes_type;
		public int Showtime;
		public int Color_Idx;
		public int Bri;
		public int Speed;
		/// <summary>
		/// Both constructors overwrite this initial 10 with their own argument.
		/// </summary>
		public int TransitionsTime = 10;

		public Color_Sceenes_class(uint mColor, int mScenes_type, int mShowtime, int mTransitionsTeime) {
			Color_Idx = 0;
			Color = mColor;
			Scenes_type = mScenes_type;
			Showtime = mShowtime;
			TransitionsTime = mTransitionsTeime;
			Bri = 5;
			Speed = 5;
		}

		public Color_Sceenes_class(uint mColor, int color_idx, int mScenes_type, int mShowtime, int mTransitionsTeime) {
			Color_Idx = color_idx;
			Color = mColor;
			Scenes_type = mScenes_type;
			Showtime = mShowtime;
			TransitionsTime = mTransitionsTeime;
			Bri = 5;
			Speed = 5;
		}
	}

	public class WaveObject {
		private byte[] ary = new byte[36];
		private List<HSLObject> lstWavColor = new List<HSLObject>(12);

		public WaveObject() {
		}

		public int iDirect { get; private set; }

		public int wStep { get; private set; }

		public void Init_Data(int Brightness_Lv, int sp_lv, int Direction, RGBCalibration _rgbCal) {
			iDirect = Direction;
			// Speed levels pair into steps: 0-1 give 1, 2-3 give 3 and 4-5 give 5. Any other level
			// keeps the previous wStep, which is 0 before the first call.
			switch (sp_lv) {
				case 0:
				case 1:
					wStep = 1;
					break;
				case 2:
				case 3:
					wStep = 3;
					break;
				case 4:
				case 5:
					wStep = 5;
					break;
			}
			if (lstWavColor.Count > 0) {
				lstWavColor.Clear();
			}
			int hue = 0;
			for (int i = 0; i < 12; i++) {
				HSLObject hslObj = new HSLObject();
				hslObj.Init_Obj((double)hue, (uint)Brightness_Lv, wStep, _rgbCal);
				lstWavColor.Add(hslObj);
				hue += 30;
			}
		}

		/// <summary>
		/// The same 36-byte buffer (12 colours × 3 bytes) is returned on every call, so a caller's
		/// copy is overwritten by the next call. Reversing the whole buffer also reverses the three
		/// bytes inside each colour, so each colour is turned back afterwards.
		/// </summary>
		public byte[] GetWaveData() {
			for (int i = 0; i < 12; i++) {
				Array.Copy(lstWavColor[i].GetColorArray(), 0, ary, i * 3, 3);
			}
			if (iDirect != 0) {
				Array.Reverse(ary);
				for (int i = 0; i < 12; i++) {
					Array.Reverse(ary, i * 3, 3);
				}
			}
			return ary;
		}

		/// <summary>
		/// Copying from index 11 down gives the same layout as GetWaveData: the colour order is
		/// flipped, the bytes within each colour are kept, and the result lands in the same shared
		/// buffer.
		/// </summary>
		public byte[] GetWaveData1() {
			if (iDirect == 0) {
				for (int i = 0; i < 12; i++) {
					Array.Copy(lstWavColor[i].GetColorArray(), 0, ary, i * 3, 3);
				}
			}
			else {
				int srcIdx = 11;
				for (int i = 0; i < 12; i++) {
					Array.Copy(lstWavColor[srcIdx].GetColorArray(), 0, ary, i * 3, 3);
					srcIdx--;
				}
			}
			return ary;
		}

		public void GetColorArray(int color_count, ref Color[] cArray) {
			for (int i = 0; i < color_count; i++) {
				cArray[i] = lstWavColor[i].GetColor(false);
			}
			// Only a direction of exactly 1 reverses here, and the whole array flips, including
			// entries past color_count.
			if (iDirect == 1) {
				Array.Reverse(cArray);
			}
		}
	}
}
