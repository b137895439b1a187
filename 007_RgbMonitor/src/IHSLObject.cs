/*
 * Builds twelve HSLObject colours and packs them into a 36-byte buffer, three bytes per colour.
 * Init_Data must run first: it picks a step from the speed level, stores the direction and refills
 * the list, each object starting at an angle 30 higher than the last (0 to 330). GetWaveData and
 * GetWaveData1 copy each object's bytes into the shared buffer, in reverse colour order when the
 * direction is non-zero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RgbMonitor
{
    // RGB 색상 캘리브레이션 구조체
    // 라이트닝 색 -> 흰색으로 보정하기 위한 구조체
    public struct RGBCalibration
    {
        public byte R;
        public byte G;
        public byte B;

        /// <summary>
        /// Values outside 0..255 keep only their low byte, so 300 becomes 44.
        /// </summary>
        public RGBCalibration(int cal_r, int cal_g, int cal_b)
        {
            this.R = (byte)cal_r;
            this.G = (byte)cal_g;
            this.B = (byte)cal_b;
        }
    }

	public class WaveObject
	{
		/// <summary>
		/// The same array is returned by every call, so a later call overwrites what earlier
		/// callers hold.
		/// </summary>
		byte[] ary = new byte[36];  // 12 color * 3 byte(red,green,blue)
		public int iDirect { get; private set; }
		public int wStep { get; private set; }

		List<HSLObject> lstWavColor = new List<HSLObject>(12);

		public void Init_Data(int Brightness_Lv, int sp_lv, int Direction, RGBCalibration _rgbCal)
        {
            // Levels pair up into steps 1, 3 and 5; any other level leaves wStep unchanged (0
            // before the first call).
            switch (sp_lv) //speed lv(0~ 5)
            {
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
                default:
                    break;
            }

            iDirect = Direction;
			// Without clearing, a second call would append after the old twelve objects, and
			// indexes 0..11 would still read the old ones.
			if(lstWavColor.Count>0)
            {
				lstWavColor.Clear();
            }
			int angel = 0;
			for(int i = 0; i<12; i++)
            {
				HSLObject hslObj = new HSLObject();
				hslObj.Init_Obj(angel, (uint)Brightness_Lv, wStep, _rgbCal); // use spectrum color
				lstWavColor.Add(hslObj);
				angel = angel + 30;
			}

		}
		public byte[] GetWaveData()
		{

			for(int i=0;i<12;i++)
            {
				Array.Copy(lstWavColor[i].GetColorArray(), 0, ary, (i*3), 3);
            }
			// Reversing the whole byte array also flips each colour's own three bytes, so each
			// triplet is turned back to R,G,B afterwards.
			if(iDirect!=0)
            {
				Array.Reverse(ary);
				for(int i=0;i<12;i++)
                {
					Array.Reverse(ary, i*3, 3);
                }
            }
			return ary;
		}

        //효과 방향 변경 적용
        public byte[] GetWaveData1()
        {
            if (iDirect == 0)
            {
                for (int i = 0; i < 12; i++)
                {
                    Array.Copy(lstWavColor[i].GetColorArray(), 0, ary, (i * 3), 3);
                }
            }
            else
            {
                // Filling from colour 11 downward gives the same layout as GetWaveData's double
                // reversal, with colour 11's bytes at 0..2.
                int x = 11;

                for (int i = 0; i < 12; i++)
                {
                    Array.Copy(lstWavColor[x].GetColorArray(), 0, ary, (i * 3), 3);
                    x--;
                }
            }

            return ary;
        }

		/// <summary>
		/// Only a direction of exactly 1 reverses here, and the whole array is reversed, so when
		/// color_count is below cArray's length the filled colours move to its tail.
		/// </summary>
		public void GetColorArray(int color_count, ref Color[] cArray)
        {
			for (int i = 0; i < color_count; i++)
			{
				cArray[i] = lstWavColor[i].GetColor(false);
			}
			if(iDirect==1)
            {
				Array.Reverse(cArray);
			}
		}

    }
}
