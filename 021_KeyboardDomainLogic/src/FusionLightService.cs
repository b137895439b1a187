namespace KeyboardDomainLogic
{
    /// <summary>
    /// The lighting state of the keyboard and its light bar. The Update* calls keep brightness, speed, colour
    /// and direction (brightness also goes to the device at once); UpdateLightEffect* send the selected effect
    /// with them. Everything reaches the device through FusionController.myIteKeyBoard.
    /// </summary>
    public static class FusionLightService
    {
        public static FusionLightEffect myLightType = FusionLightEffect.Static;
        public static FusionLightEffectZoneRgb myLightTypeZoneRgb = FusionLightEffectZoneRgb.Static;
        public static FusionLightEffectZoneRgb myLightbarTypeZoneRgb = FusionLightEffectZoneRgb.Static;
        public static FusionLightbarEffect myLightbarType = FusionLightbarEffect.Static;
        public static FusionLightColor myLightbarColor;
        public static byte myDirection;
        public static byte myIteDirection;

        /// <summary>
        /// These stay between calls and are 0 until the matching Update* call sets them.
        /// </summary>
        private static byte myBrightness;
        private static byte mySpeed;
        private static byte myColor;

        public static void UpdateLightBrightness(int brightness)
        {
            // The cast keeps only the low byte, so 300 becomes 44 and 256 becomes 0. Speed and
            // colour are cut the same way.
            myBrightness = (byte)brightness;
            FusionController.myIteKeyBoard.SetBrightness(myBrightness);
        }

        public static void UpdateLightSpeed(int speed)
        {
            // Speed is only stored here. It reaches the device with the next UpdateLightEffect*,
            // unlike brightness, which is sent at once.
            mySpeed = (byte)speed;
        }

        public static void UpdateLightColor(int color)
        {
            myColor = (byte)color;
        }

        /// <summary>"Left" is direction 1; other values are the direction's number as text.</summary>
        public static void UpdateLightDirection(string direction)
        {
            // Any text other than "Left" must be a number. Convert.ToInt32 throws FormatException
            // on other words, null gives 0, and "257" is cut to 1.
            myDirection = direction == "Left" ? (byte)1 : (byte)System.Convert.ToInt32(direction);
            // The zone-RGB effect sends this copy, so both effect kinds use the same direction.
            myIteDirection = myDirection;
        }

        public static void UpdateLightEffect()
        {
            // The plain keyboard effect always sends sync 0.
            SetLightEffect_100((byte)myLightType, mySpeed, myBrightness, myColor, myDirection, 0);
        }

        public static void UpdateLightEffectZoneRgb()
        {
            UpdateLightEffectZoneRgb_sync(0);
        }

        public static void UpdateLightEffectZoneRgb_sync(int sync)
        {
            // Unlike UpdateLightEffect, this sends the zone-RGB effect with myIteDirection and the
            // caller's sync, cut to one byte.
            SetLightEffect_100((byte)myLightTypeZoneRgb, mySpeed, myBrightness, myColor, myIteDirection, (byte)sync);
        }

        public static void SetLightEffect_100(byte effect, byte speed, byte brightness, byte color, byte direction, byte sync)
        {
            FusionController.myIteKeyBoard.SetLightEffect(effect, speed, brightness, color, direction, sync);
        }

        public static void SetLightEffect_LightBar_100(byte effect, byte speed, byte brightness, byte color, byte direction, byte sync)
        {
            FusionController.myIteKeyBoard.SetLightEffect_LightBar(effect, speed, brightness, color, direction, sync);
        }

        public static void SetLightEffect_LightBar_Peripherals_100(byte effect, byte speed, byte brightness, byte color, byte direction, byte sync)
        {
            FusionController.myIteKeyBoard.SetLightEffect_LightBar_Peripherals(effect, speed, brightness, color, direction, sync);
        }

        public static void SetZoneColors(int zone, int red, int green, int blue, int brightness)
        {
            FusionController.myIteKeyBoard.SetZoneColors(zone, red, green, blue, brightness);
        }

        public static void GetZoneColor(int zone)
        {
            // The answer is kept inside myIteKeyBoard. Read it afterwards with GetZoneRgbValue; if
            // the device does not answer, every byte reads 0.
            FusionController.myIteKeyBoard.GetZoneColor(zone);
        }

        /// <summary>Byte index of the last GetZoneColor answer: 3 red, 4 green, 5 blue, 6 brightness.</summary>
        public static int GetZoneRgbValue(int index)
        {
            // This reads only the last kept answer, so call GetZoneColor first. The index must be
            // 0..64, or the read throws.
            return FusionController.myIteKeyBoard.GetZoneRgbValue(index);
        }

        public static int GetLightType()
        {
            return (int)myLightType;
        }

        public static int GetLightTypeZoneRgb()
        {
            return (int)myLightTypeZoneRgb;
        }
    }
}
