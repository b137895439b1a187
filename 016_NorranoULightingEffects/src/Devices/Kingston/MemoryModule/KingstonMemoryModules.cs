/*
 * Gives names to the byte register addresses, LED effect mode numbers and marker data values used
 * for Kingston memory module lighting. The register addresses and the data markers are
 * byte-backed, so they fit a single byte. The two mode enums are int-backed, which lets each hold
 * -1 for an unknown mode.
 */
namespace Norrano.ULightingEffects.Devices.Kingston.MemoryModule
{
    /// <summary>
    /// Defines the <see cref="KingstonCommandRegister" />
    /// </summary>
    internal enum KingstonCommandRegister : byte
    {
        /// <summary>
        /// At 0xFF this lies outside the 0x08–0x73 span of the other addresses, so it cannot
        /// collide with a real register.
        /// </summary>
        KCR_UNKNOWN = 0xFF,
        KCR_SM_BUS_SETUP_CMD = 0x08,
        KCR_LIGHT_EFFECT_SELECTION = 0x09,
        KCR_MASTER_SLAVE_ROLE = 0x0B,
        KCR_DIRECTION = 0x0C,
        KCR_IR_DELAY_TIME = 0x0D,
        KCR_SPEED = 0x0E,
        /// <summary>
        /// Each MSB/LSB pair splits one 16-bit timer across two adjacent registers, high byte
        /// first. For example, 0x0123 puts 0x01 in 0x12 and 0x23 in 0x13.
        /// </summary>
        KCR_COLOR_HOLDER_TIMER_MSB = 0x12,
        KCR_COLOR_HOLDER_TIMER_LSB = 0x13,
        KCR_COLOR_CHANGE_TIMER_MSB = 0x14,
        KCR_COLOR_CHANGE_TIMER_LSB = 0x15,
        KCR_BREATH_UP_MID_TIMER = 0x16,
        KCR_BREATH_UP_MAX_TIMER = 0x17,
        KCR_BREATH_DOWN_MID_TIMER = 0x18,
        KCR_BREATH_DOWN_MIN_TIMER = 0x19,
        KCR_BREATH_DOWN_PAUSE_TIMER = 0x1A,
        KCR_BREATH_MAX_BRIGHTNESS = 0x1B,
        KCR_BREATH_MID_BRIGHTNESS = 0x1C,
        KCR_BREATH_MIN_BRIGHTNESS = 0x1D,
        KCR_ALL_MODULE_LED_BRIGHTNESS = 0x20,
        KCR_BG_COLOR_RED = 0x23,
        KCR_BG_COLOR_GREEN = 0x24,
        KCR_BG_COLOR_BLUE = 0x25,
        KCR_NUMBER_OF_LEDS = 0x26,
        KCR_NUMBER_OF_DIMMS = 0x27,
        KCR_RED_OFFSET = 0x2D,
        KCR_GREEN_OFFSET = 0x2E,
        KCR_BLUE_OFFSET = 0x2F,
        KCR_NUMBER_OF_COLORS = 0x30,
        /// <summary>
        /// The ten palette colors take three consecutive registers each, in red, green, blue order.
        /// Color n red is at 0x31 + 3n, so color 4 red is 0x31 + 12 = 0x3D. The last address used
        /// is 0x4E, which leaves 0x4F unnamed before the LED block.
        /// </summary>
        KCR_COLOR0_RED = 0x31,
        KCR_COLOR0_GREEN = 0x32,
        KCR_COLOR0_BLUE = 0x33,
        KCR_COLOR1_RED = 0x34,
        KCR_COLOR1_GREEN = 0x35,
        KCR_COLOR1_BLUE = 0x36,
        KCR_COLOR2_RED = 0x37,
        KCR_COLOR2_GREEN = 0x38,
        KCR_COLOR2_BLUE = 0x39,
        KCR_COLOR3_RED = 0x3A,
        KCR_COLOR3_GREEN = 0x3B,
        KCR_COLOR3_BLUE = 0x3C,
        KCR_COLOR4_RED = 0x3D,
        KCR_COLOR4_GREEN = 0x3E,
        KCR_COLOR4_BLUE = 0x3F,
        KCR_COLOR5_RED = 0x40,
        KCR_COLOR5_GREEN = 0x41,
        KCR_COLOR5_BLUE = 0x42,
        KCR_COLOR6_RED = 0x43,
        KCR_COLOR6_GREEN = 0x44,
        KCR_COLOR6_BLUE = 0x45,
        KCR_COLOR7_RED = 0x46,
        KCR_COLOR7_GREEN = 0x47,
        KCR_COLOR7_BLUE = 0x48,
        KCR_COLOR8_RED = 0x49,
        KCR_COLOR8_GREEN = 0x4A,
        KCR_COLOR8_BLUE = 0x4B,
        KCR_COLOR9_RED = 0x4C,
        KCR_COLOR9_GREEN = 0x4D,
        KCR_COLOR9_BLUE = 0x4E,
        /// <summary>
        /// The twelve per-LED colors follow the same three-register layout starting at 0x50. LED n
        /// red is at 0x50 + 3n, so LED 11 red is 0x50 + 33 = 0x71.
        /// </summary>
        KCR_LED0_RED = 0x50,
        KCR_LED0_GREEN = 0x51,
        KCR_LED0_BLUE = 0x52,
        KCR_LED1_RED = 0x53,
        KCR_LED1_GREEN = 0x54,
        KCR_LED1_BLUE = 0x55,
        KCR_LED2_RED = 0x56,
        KCR_LED2_GREEN = 0x57,
        KCR_LED2_BLUE = 0x58,
        KCR_LED3_RED = 0x59,
        KCR_LED3_GREEN = 0x5A,
        KCR_LED3_BLUE = 0x5B,
        KCR_LED4_RED = 0x5C,
        KCR_LED4_GREEN = 0x5D,
        KCR_LED4_BLUE = 0x5E,
        KCR_LED5_RED = 0x5F,
        KCR_LED5_GREEN = 0x60,
        KCR_LED5_BLUE = 0x61,
        KCR_LED6_RED = 0x62,
        KCR_LED6_GREEN = 0x63,
        KCR_LED6_BLUE = 0x64,
        KCR_LED7_RED = 0x65,
        KCR_LED7_GREEN = 0x66,
        KCR_LED7_BLUE = 0x67,
        KCR_LED8_RED = 0x68,
        KCR_LED8_GREEN = 0x69,
        KCR_LED8_BLUE = 0x6A,
        KCR_LED9_RED = 0x6B,
        KCR_LED9_GREEN = 0x6C,
        KCR_LED9_BLUE = 0x6D,
        KCR_LED10_RED = 0x6E,
        KCR_LED10_GREEN = 0x6F,
        KCR_LED10_BLUE = 0x70,
        KCR_LED11_RED = 0x71,
        KCR_LED11_GREEN = 0x72,
        KCR_LED11_BLUE = 0x73,
    }

    /// <summary>
    /// Defines the <see cref="KingstonLedModeV4" />
    /// </summary>
    internal enum KingstonLedModeV4
    {
        /// <summary>
        /// Real mode values in this enum run from 0 to 9.
        /// </summary>
        Unknown = -1,
        KeepCurrentMode = 0,
        Off = 1,
        Running = 2,
        Breath = 3,
        ColorCycle = 4,
        Rainbow = 5,
        Blink = 6,
        DBlink = 7,
        Meteor = 8,
        Static = 9,
    }

    /// <summary>
    /// Defines the <see cref="KingstonLedModeV5" />
    /// </summary>
    internal enum KingstonLedModeV5
    {
        /// <summary>
        /// The numbering differs from the V4 enum: Static is 0 here but 9 there, and Off is 10 here
        /// but 1 there. A value from one enum therefore cannot be cast straight to the other.
        /// </summary>
        Unknown = -1,
        Static = 0,
        Rainbow = 1,
        Rhythm = 2,
        Breath = 3,
        Dynamic = 4,
        Wind = 5,
        Rain = 6,
        Voltage = 7,
        Countdown = 8,
        Flame = 9,
        Off = 10,
        Flash = 11,
        DFlash = 12,
        /// <summary>
        /// The values jump from 12 to 16 and skip 18, so a loop over consecutive integers would
        /// reach undefined modes.
        /// </summary>
        Static_Independence = 16,
        Prism = 17,
        Breath_Independence = 19,
    }

    /// <summary>
    /// Defines the <see cref="kingstoneCommandRegisterData" />
    /// </summary>
    internal enum kingstoneCommandRegisterData : byte
    {
        /// <summary>
        /// Byte-backed like the register enum, so either value can go straight into a one-byte
        /// register write.
        /// </summary>
        KCRD_DONE = 0x44,
        KCRD_START = 0x53,
    }
}
