/*
 * Builds, for one lighting effect id and one device category, a LedProperty that says which
 * controls apply to that effect (brightness, speed, direction, color selection, custom palette,
 * color count, region) and which default color groups to start from. Each device category is a
 * nested class with one static InitLedProperty. That method allocates a fresh LedProperty with an
 * empty ColorDefault dictionary, fills it in a switch on the effect id, and returns it, so no
 * state is shared between calls. The VGA, GamingBox and Case tables also use the second device id
 * to decide some flags, for example turning on direction only for certain fan and cooler ids. An
 * effect id that a table does not list yields an object with every flag false, LedEffectId 0 and
 * no color groups, while any exception is logged and turns into null, so callers must handle both
 * outcomes.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace VeldaRen
{
    /// <summary>
    /// A static container only: it holds the LedProperty data type and one nested class per device
    /// category, and has no fields or instance members of its own.
    /// </summary>
    public class LedPropertyUtil
    {
        /// <summary>
        /// A plain mutable result object that the InitLedProperty methods fill in. Every Support
        /// flag starts as false and ColorDefault starts as null until a factory sets it, so an
        /// instance created anywhere else must assign ColorDefault before anything adds a group to
        /// it.
        /// </summary>
        public class LedProperty
        {
            /// <summary>
            /// Holds the effect id the object was built for. The factories assign it only inside a
            /// matched case, so it stays 0 when the incoming effect id matches no case in the
            /// chosen category.
            /// </summary>
            public int LedEffectId { set; get; }

            /// <summary>
            /// Tells whether brightness applies to the effect. Yanshi, Normal and Off get false in
            /// every table that lists them, and almost every other effect gets true.
            /// </summary>
            public bool SupportBright { set; get; }
            /// <summary>
            /// Tells whether a speed setting applies. Celiang, Normal and Off get false in every
            /// table that lists them, and the other listed effects get true.
            /// </summary>
            public bool SupportSpeed { set; get; }
            /// <summary>
            /// Tells whether a direction choice applies. In VGA and GamingBox it depends on the
            /// device id for some effects. In Cooler and Keyboard a few effects set it to a fixed
            /// true, and Case, Head, Power and Mouse leave it false for every effect they list.
            /// </summary>
            public bool SupportDirection { set; get; }
            /// <summary>
            /// 颜色组幻彩颜色
            /// </summary>
            public bool SupportColorSelect { set; get; }
            /// <summary>
            /// 自定义色板
            /// </summary>
            public bool SupportColorCustom { set; get; }
            /// <summary>
            /// Tells whether the number of colors can change. It becomes true in only three
            /// situations: Keyboard Colorful, VGA Rainbow for one of the three FAN_HE device ids,
            /// and GamingBox Wingspan for one of those same three ids.
            /// </summary>
            public bool SupportColorCountChange { set; get; }
            /// <summary>
            /// 颜色组默认颜色
            /// </summary>
            public Dictionary<int, List<System.Windows.Media.Color>> ColorDefault { set; get; }

            /// <summary>
            /// 是否支持区域设置
            /// </summary>
            public bool SupportRegion { set; get; }
        }
        /// <summary>
        /// The effect table for the VGA category. Its InitLedProperty reads the simplified device
        /// id to decide direction, color-count and, for RotatingArrow, several further flags. The
        /// class also encloses GamingBox, which callers therefore reach as VGA.GamingBox.
        /// </summary>
        public class VGA
        {
            /// <summary>
            /// VGA对应特效支持的属性
            /// </summary>
            /// <returns></returns>
            public static LedProperty InitLedProperty(int nLedEffectId, int nDeviceLedIdSimple)
            {
                // The whole construction sits inside one try block. An exception from parsing a
                // color string, or the ArgumentException that Dictionary.Add throws on a repeated
                // group key, abandons the half-built object and goes to the catch, which returns
                // null instead of a partial result.
                try
                {
                    // A new object and a new dictionary are created on every call, so a caller may
                    // edit the returned flags and color lists without affecting later results.
                    // ColorDefault starts empty and stays empty if no case below matches.
                    LedProperty property = new LedProperty
                    {
                        ColorDefault = new Dictionary<int, List<System.Windows.Media.Color>>()
                    };
                    // Dispatches on the effect id. An id without a case skips every assignment,
                    // and the untouched object is returned with LedEffectId 0 and no color groups.
                    // The device id is read only inside the Rainbow, Ripple, Wingspan,
                    // RotatingArrow and Marquee cases.
                    switch (nLedEffectId)
                    {
                        // Celiang allows brightness and color selection and puts one default color
                        // in group 0, with speed, direction and custom palette off. Every other
                        // table below uses this same flag pattern for Celiang.
                        case (int)LedEffect.Celiang:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Yanshi is a single-color effect with speed but no brightness. Group 0
                        // holds one entry, so code that iterates the defaults for this effect sees
                        // a list of length one.
                        case (int)LedEffect.Yanshi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Colorful allows brightness, speed and selection from a single default
                        // color. In this table Stripe below gets the same flags.
                        case (int)LedEffect.Colorful:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // In this table Stripe keeps color selection and a single default color.
                        // Every other table that lists Stripe turns selection off and gives it the
                        // eight-color palette instead.
                        case (int)LedEffect.Stripe:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // In this table Huxi turns color selection off and supplies a fixed
                        // eight-entry palette in group 0, while brightness and speed stay
                        // adjustable.
                        case (int)LedEffect.Huxi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            // This eight-color list is repeated word for word in many cases below.
                            // Each case builds its own List, so editing one case's palette leaves
                            // the others unchanged.
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Rainbow turns on both color selection and a custom palette. The device
                        // id then decides direction and color-count support.
                        case (int)LedEffect.Rainbow:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            // The temporary is a second reference to the same LedProperty object,
                            // not a copy, so the assignment made through it a few lines down sets
                            // property.SupportDirection itself.
                            LedProperty tempPropertyRainbow = property;
                            bool tempPropertyRainbowDir;
                            // Four fan and cooler ids get direction support. Every other id,
                            // including values the enum does not name, falls to default and gets
                            // none. For example, BASE_PRODUCT_TYPE_ID_LED_FAN gives true and
                            // BASE_PRODUCT_TYPE_ID_LED_MEMORY gives false.
                            switch (nDeviceLedIdSimple)
                            {
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER:
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN:
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_OR_COOLER_NEW:
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER_NEW:
                                    tempPropertyRainbowDir = true;
                                    break;
                                default:
                                    tempPropertyRainbowDir = false;
                                    break;
                            }
                            // Writes the choice from the switch into the shared object. Without
                            // this line SupportDirection would stay false for every device id.
                            tempPropertyRainbow.SupportDirection = tempPropertyRainbowDir;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            // Color-count change is allowed only when the device id equals one of
                            // the three FAN_HE ids. This test is independent of the direction
                            // switch above, and any other id leaves the flag false.
                            property.SupportColorCountChange = (nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_HE
                                || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_HE_PRO
                                || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_HE_QUIET);
                            // Rainbow's default in this table is the shared eight-entry palette in
                            // group 0.
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Ripple follows the same device-dependent direction rule as Rainbow, but
                        // has no custom palette and no color-count change.
                        case (int)LedEffect.Ripple:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            // Same aliasing as in Rainbow: the temporary refers to property
                            // itself.
                            LedProperty tempPropertyRipple = property;
                            bool tempPropertyRippleDir;
                            switch (nDeviceLedIdSimple)
                            {
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER:
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN:
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_OR_COOLER_NEW:
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER_NEW:
                                    tempPropertyRippleDir = true;
                                    break;
                                default:
                                    tempPropertyRippleDir = false;
                                    break;
                            }
                            // Stores the direction decided by the switch above on the shared
                            // object.
                            tempPropertyRipple.SupportDirection = tempPropertyRippleDir;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            // Ripple's palette has seven entries and begins with the Colors.Red
                            // constant instead of a parsed string. It is a different list from the
                            // eight-entry palette used by most other cases, and its last entry is
                            // #FFFFFF.
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                Colors.Red,
                                (Color)ColorConverter.ConvertFromString("#FF9900"),
                                (Color)ColorConverter.ConvertFromString("#FFF700"),
                                (Color)ColorConverter.ConvertFromString("#5DFF00"),
                                (Color)ColorConverter.ConvertFromString("#00D3FF"),
                                (Color)ColorConverter.ConvertFromString("#002BFF"),
                                (Color)ColorConverter.ConvertFromString("#FFFFFF"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Wingspan keeps the device-dependent direction rule but turns color
                        // selection off, so only the fixed palette below applies.
                        case (int)LedEffect.Wingspan:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            // Another alias of property, like the Rainbow and Ripple temporaries.
                            LedProperty tempPropertyWingspan = property;
                            bool tempPropertyWingspanDir;
                            switch (nDeviceLedIdSimple)
                            {
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER:
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN:
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_OR_COOLER_NEW:
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER_NEW:
                                    tempPropertyWingspanDir = true;
                                    break;
                                default:
                                    tempPropertyWingspanDir = false;
                                    break;
                            }
                            // Without this assignment, Wingspan would never support direction for
                            // any device.
                            tempPropertyWingspan.SupportDirection = tempPropertyWingspanDir;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // RotatingArrow is the most detailed case in this table. It takes
                        // direction from the device id, turns on both selection and custom
                        // palette, and defines two default color groups. A second device check at
                        // the end then overrides much of this for memory and monitor ids.
                        case (int)LedEffect.RotatingArrow:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            // Alias of property, used only to set SupportDirection below.
                            LedProperty tempPropertyRotatingArrow = property;
                            bool tempPropertyRotatingArrowDir;
                            switch (nDeviceLedIdSimple)
                            {
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER:
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN:
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_OR_COOLER_NEW:
                                case (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER_NEW:
                                    tempPropertyRotatingArrowDir = true;
                                    break;
                                default:
                                    tempPropertyRotatingArrowDir = false;
                                    break;
                            }
                            tempPropertyRotatingArrow.SupportDirection = tempPropertyRotatingArrowDir;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            property.SupportColorCountChange = false;
                            // Group 0 holds three colors and group 1 below holds another three.
                            // The keys must stay distinct, because Dictionary.Add throws on a
                            // repeated key and the catch would then turn the whole call into null.
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#0000FF"),
                                (Color)ColorConverter.ConvertFromString("#7D00FF"),
                                (Color)ColorConverter.ConvertFromString("#FF00FF"),
                            });
                            property.ColorDefault.Add(1, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                            });
                            // Set before the override below so that the override can switch region
                            // support back off.
                            property.SupportRegion = true;
                            // This override runs after all the general settings, so for memory or
                            // monitor ids it wins. It turns off direction, color selection and
                            // custom palette, replaces the two groups with one eight-color group,
                            // and removes region support. If it ran before the assignments above,
                            // they would undo it.
                            if (nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_MEMORY
                                || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_MON)
                            {
                                property.SupportDirection = false;
                                property.SupportColorSelect = false;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                // Clearing first is required because group 0 already exists from
                                // above. Calling Add again with key 0 would throw
                                // ArgumentException, sending the call to the catch and returning
                                // null.
                                property.ColorDefault.Clear();
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff0000"),
                                    (Color)ColorConverter.ConvertFromString("#ff7200"),
                                    (Color)ColorConverter.ConvertFromString("#ffff00"),
                                    (Color)ColorConverter.ConvertFromString("#00ff00"),
                                    (Color)ColorConverter.ConvertFromString("#00ffff"),
                                    (Color)ColorConverter.ConvertFromString("#0000ff"),
                                    (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                    (Color)ColorConverter.ConvertFromString("#ff8080"),
                                });
                                // Region support is removed only in this branch. Every other
                                // device id keeps the true value assigned just before the check.
                                property.SupportRegion = false;
                            }
                            
                            break;
                        // Marquee computes direction in one expression over three ids and leaves
                        // out BASE_PRODUCT_TYPE_ID_LED_COOLER. So the plain cooler id gets
                        // direction for Rainbow, Ripple, Wingspan and RotatingArrow, but not for
                        // Marquee.
                        case (int)LedEffect.Marquee:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            // True only for FAN, FAN_OR_COOLER_NEW and COOLER_NEW. For example,
                            // BASE_PRODUCT_TYPE_ID_LED_COOLER gives false here.
                            property.SupportDirection = nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN
                                || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_OR_COOLER_NEW
                             || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER_NEW;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // ColorRing allows both selection and a custom palette, starts from the
                        // eight-entry palette, and never supports direction.
                        case (int)LedEffect.ColorRing:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // In this table Breathe uses exactly the same flags and palette as
                        // ColorRing.
                        case (int)LedEffect.Breathe:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;

                        // Normal turns off every control and region support, but still supplies a
                        // three-color group 0, so ColorDefault[0] has entries even for this
                        // effect.
                        case (int)LedEffect.Normal:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            // These three entries are the whole default for Normal; there is no
                            // group 1.
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                 (Color)ColorConverter.ConvertFromString("#1AFF00"),
                                 (Color)ColorConverter.ConvertFromString("#FFF700"),                                
                                 (Color)ColorConverter.ConvertFromString("#FF7700"),
                            });
                            property.SupportRegion = false;
                            break;

                        // Off turns off every control and region support and leaves a single
                        // #000000 entry in group 0, so ColorDefault[0] exists for this effect too.
                        case (int)LedEffect.Off:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                 (Color)ColorConverter.ConvertFromString("#000000"),
                            });
                            property.SupportRegion = false;
                            break;
                    }
                    // Reached both for matched cases and for ids that no case lists. In the second
                    // situation the blank object is returned, not null.
                    return property;
                }
                catch (Exception e)
                {
                    // Only the exception message is logged, under the LedProperty tag; the
                    // exception object itself is not passed on.
                    LogUtil.Error("LedProperty", "VGA fail:" + e.Message);
                    // Null signals failure to the caller and is kept apart from the blank object
                    // returned for an unlisted effect id.
                    return null;
                }
            }


            /// <summary>
            /// Declared inside VGA, so its full name is LedPropertyUtil.VGA.GamingBox. Its table
            /// shares many effect ids with VGA but sets flags differently. For example, Ripple here
            /// is single-color without direction, while VGA Ripple has a palette and
            /// device-dependent direction.
            /// </summary>
            public class GamingBox
            {
                /// <summary>
                /// VGA对对特效支持的属性
                /// </summary>
                /// <returns></returns>
                public static LedProperty InitLedProperty(int nLedEffectId, int nDeviceLedIdSimple)
                {
                    // Same structure as the VGA method: one try block around the construction, and
                    // null for any exception.
                    try
                    {
                        // A fresh object and an empty dictionary are created on each call.
                        LedProperty property = new LedProperty
                        {
                            ColorDefault = new Dictionary<int, List<System.Windows.Media.Color>>()
                        };
                        // The device id matters only for Wingspan, Rainbow, Stripe and
                        // RotatingArrow. These derive direction from it, and Wingspan also derives
                        // color-count change. Marquee, ColorRing and Breathe have no case, so
                        // those ids return the blank object.
                        switch (nLedEffectId)
                        {
                            // Celiang, Yanshi and Colorful below match the VGA settings exactly.
                            case (int)LedEffect.Celiang:
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = true;
                                property.SupportSpeed = false;
                                property.SupportDirection = false;
                                property.SupportColorSelect = true;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff6600"),
                                });
                                property.SupportRegion = true;
                                break;
                            case (int)LedEffect.Yanshi:
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = false;
                                property.SupportSpeed = true;
                                property.SupportDirection = false;
                                property.SupportColorSelect = true;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff6600"),
                                });
                                property.SupportRegion = true;
                                break;
                            case (int)LedEffect.Colorful:
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = true;
                                property.SupportSpeed = true;
                                property.SupportDirection = false;
                                property.SupportColorSelect = true;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff6600"),
                                });
                                property.SupportRegion = true;
                                break;
                            // In this table Ripple is a single-color effect with color selection
                            // and no direction, unlike the VGA version.
                            case (int)LedEffect.Ripple:
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = true;
                                property.SupportSpeed = true;
                                property.SupportDirection = false;
                                property.SupportColorSelect = true;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff6600"),
                                });
                                property.SupportRegion = true;
                                break;
                            // Huxi keeps the fixed eight-color palette with selection off, as in
                            // VGA.
                            case (int)LedEffect.Huxi:
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = true;
                                property.SupportSpeed = true;
                                property.SupportDirection = false;
                                property.SupportColorSelect = false;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff0000"),
                                    (Color)ColorConverter.ConvertFromString("#ff7200"),
                                    (Color)ColorConverter.ConvertFromString("#ffff00"),
                                    (Color)ColorConverter.ConvertFromString("#00ff00"),
                                    (Color)ColorConverter.ConvertFromString("#00ffff"),
                                    (Color)ColorConverter.ConvertFromString("#0000ff"),
                                    (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                    (Color)ColorConverter.ConvertFromString("#ff8080"),
                                });
                                property.SupportRegion = true;
                                break;
                            // In this table Wingspan plays the part Rainbow plays in VGA: color
                            // selection, a custom palette, and color-count change for the three
                            // FAN_HE ids.
                            case (int)LedEffect.Wingspan:
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = true;
                                property.SupportSpeed = true;
                                // Direction is turned on for three device ids only: FAN,
                                // FAN_OR_COOLER_NEW and COOLER_NEW. Any other id, including the
                                // plain COOLER id, gets false.
                                property.SupportDirection = nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN
                                    || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_OR_COOLER_NEW
                                 || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER_NEW;
                                property.SupportColorSelect = true;
                                property.SupportColorCustom = true;
                                // True only for the three FAN_HE ids. For example,
                                // BASE_PRODUCT_TYPE_ID_LED_FAN_HE_PRO gives true and
                                // BASE_PRODUCT_TYPE_ID_LED_FAN gives false.
                                property.SupportColorCountChange = (nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_HE
                                    || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_HE_PRO
                                    || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_HE_QUIET);
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff0000"),
                                    (Color)ColorConverter.ConvertFromString("#ff7200"),
                                    (Color)ColorConverter.ConvertFromString("#ffff00"),
                                    (Color)ColorConverter.ConvertFromString("#00ff00"),
                                    (Color)ColorConverter.ConvertFromString("#00ffff"),
                                    (Color)ColorConverter.ConvertFromString("#0000ff"),
                                    (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                    (Color)ColorConverter.ConvertFromString("#ff8080"),
                                });
                                property.SupportRegion = true;
                                break;
                            // Rainbow keeps selection but has no custom palette. It uses the
                            // seven-entry palette that begins with Colors.Red and follows the same
                            // three-id direction rule as Wingspan.
                            case (int)LedEffect.Rainbow:
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = true;
                                property.SupportSpeed = true;
                                property.SupportDirection = nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN
                                    || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_OR_COOLER_NEW
                                 || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER_NEW;
                                property.SupportColorSelect = true;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    Colors.Red,
                                    (Color)ColorConverter.ConvertFromString("#FF9900"),
                                    (Color)ColorConverter.ConvertFromString("#FFF700"),
                                    (Color)ColorConverter.ConvertFromString("#5DFF00"),
                                    (Color)ColorConverter.ConvertFromString("#00D3FF"),
                                    (Color)ColorConverter.ConvertFromString("#002BFF"),
                                    (Color)ColorConverter.ConvertFromString("#FFFFFF"),
                                });
                                property.SupportRegion = true;
                                break;

                            // Stripe uses the three-id direction rule but has selection off and
                            // the eight-entry palette.
                            case (int)LedEffect.Stripe:
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = true;
                                property.SupportSpeed = true;
                                property.SupportDirection = nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN
                                    || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_OR_COOLER_NEW
                                 || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER_NEW;
                                property.SupportColorSelect = false;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff0000"),
                                    (Color)ColorConverter.ConvertFromString("#ff7200"),
                                    (Color)ColorConverter.ConvertFromString("#ffff00"),
                                    (Color)ColorConverter.ConvertFromString("#00ff00"),
                                    (Color)ColorConverter.ConvertFromString("#00ffff"),
                                    (Color)ColorConverter.ConvertFromString("#0000ff"),
                                    (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                    (Color)ColorConverter.ConvertFromString("#ff8080"),
                                });
                                property.SupportRegion = true;
                                break;

                            // RotatingArrow mirrors the VGA case without its memory and monitor
                            // override: the three-id direction rule, selection and custom palette,
                            // and two three-color groups under keys 0 and 1.
                            case (int)LedEffect.RotatingArrow:
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = true;
                                property.SupportSpeed = true;
                                property.SupportDirection = nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN
                                    || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_FAN_OR_COOLER_NEW
                                 || nDeviceLedIdSimple == (int)DeviceLedIdSimple.BASE_PRODUCT_TYPE_ID_LED_COOLER_NEW;
                                property.SupportColorSelect = true;
                                property.SupportColorCustom = true;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#0000FF"),
                                    (Color)ColorConverter.ConvertFromString("#7D00FF"),
                                    (Color)ColorConverter.ConvertFromString("#FF00FF"),
                                });
                                // Key 1 must differ from key 0; a duplicate Add would throw, and
                                // the method would return null.
                                property.ColorDefault.Add(1, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff0000"),
                                    (Color)ColorConverter.ConvertFromString("#ff7200"),
                                    (Color)ColorConverter.ConvertFromString("#ffff00"),
                                });
                                property.SupportRegion = true;
                                break;
                            // Off turns off everything including region, and keeps one #000000
                            // entry in group 0.
                            case (int)LedEffect.Off:
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = false;
                                property.SupportSpeed = false;
                                property.SupportDirection = false;
                                property.SupportColorSelect = false;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                 (Color)ColorConverter.ConvertFromString("#000000"),
                            });
                                property.SupportRegion = false;
                                break;
                            // Normal turns off everything including region, and keeps a
                            // three-color group 0.
                            case (int)LedEffect.Normal:
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = false;
                                property.SupportSpeed = false;
                                property.SupportDirection = false;
                                property.SupportColorSelect = false;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                 (Color)ColorConverter.ConvertFromString("#1AFF00"),
                                 (Color)ColorConverter.ConvertFromString("#FFF700"),
                                 (Color)ColorConverter.ConvertFromString("#FF7700"),
                            });
                                property.SupportRegion = false;
                                break;
                        }
                        // For unlisted ids such as Marquee this returns the blank object.
                        return property;
                    }
                    catch (Exception e)
                    {
                        // Logs only the exception message, then the caller receives null.
                        LogUtil.Error("LedProperty", "VGA fail:" + e.Message);
                        return null;
                    }
                }
            }
        }
        /// <summary>
        /// The effect table for the Case category. Unlike the other tables, its second argument is
        /// compared against the DeviceLedId enum instead of DeviceLedIdSimple.
        /// </summary>
        public class Case
        {
            /// <summary>
            /// case对应特效支持的属性
            /// </summary>
            /// <returns></returns>
            public static LedProperty InitLedProperty(int nLedEffectId, int nDeviceLedId)
            {
                // Same try and catch shape as the other tables: any exception becomes a logged
                // message and a null result.
                try
                {
                    LedProperty property = new LedProperty
                    {
                        ColorDefault = new Dictionary<int, List<System.Windows.Media.Color>>()
                    };
                    // Only the Huxi and Ripple cases read the device id, and they compare it with
                    // BASE_PRODUCT_TYPE_ID_LED_CASE_CUSTOM alone. Normal, Marquee and
                    // RotatingArrow, among others, have no case and return the blank object.
                    switch (nLedEffectId)
                    {
                        case (int)LedEffect.Celiang:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        case (int)LedEffect.Yanshi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // For Huxi, the CASE_CUSTOM id gets the fixed eight-color palette with
                        // selection off, and every other id gets one selectable color. Ripple
                        // below splits the other way round.
                        case (int)LedEffect.Huxi:
                            if (nDeviceLedId == (int)DeviceLedId.BASE_PRODUCT_TYPE_ID_LED_CASE_CUSTOM)
                            {
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = true;
                                property.SupportSpeed = true;
                                property.SupportDirection = false;
                                property.SupportColorSelect = false;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff0000"),
                                    (Color)ColorConverter.ConvertFromString("#ff7200"),
                                    (Color)ColorConverter.ConvertFromString("#ffff00"),
                                    (Color)ColorConverter.ConvertFromString("#00ff00"),
                                    (Color)ColorConverter.ConvertFromString("#00ffff"),
                                    (Color)ColorConverter.ConvertFromString("#0000ff"),
                                    (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                    (Color)ColorConverter.ConvertFromString("#ff8080"),
                                });
                                property.SupportRegion = true;
                            }
                            else
                            {
                                // For any device id other than CASE_CUSTOM: a single selectable
                                // default color, with brightness and speed on.
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = true;
                                property.SupportSpeed = true;
                                property.SupportDirection = false;
                                property.SupportColorSelect = true;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff6600"),
                                });
                                property.SupportRegion = true;
                            }
                            break;
                        // Colorful uses the same single-color flags as in the VGA and GamingBox
                        // tables.
                        case (int)LedEffect.Colorful:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Ripple reverses Huxi's split: CASE_CUSTOM gets a single selectable
                        // color, and any other id gets the fixed eight-color palette with
                        // selection off.
                        case (int)LedEffect.Ripple:
                            if (nDeviceLedId == (int)DeviceLedId.BASE_PRODUCT_TYPE_ID_LED_CASE_CUSTOM)
                            {
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = true;
                                property.SupportSpeed = true;
                                property.SupportDirection = false;
                                property.SupportColorSelect = true;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff6600"),
                                });
                                property.SupportRegion = true;
                            }
                            else
                            {
                                // Every device id except CASE_CUSTOM lands here, including values
                                // not named in DeviceLedId.
                                property.LedEffectId = nLedEffectId;
                                property.SupportBright = true;
                                property.SupportSpeed = true;
                                property.SupportDirection = false;
                                property.SupportColorSelect = false;
                                property.SupportColorCustom = false;
                                property.SupportColorCountChange = false;
                                property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                                {
                                    (Color)ColorConverter.ConvertFromString("#ff0000"),
                                    (Color)ColorConverter.ConvertFromString("#ff7200"),
                                    (Color)ColorConverter.ConvertFromString("#ffff00"),
                                    (Color)ColorConverter.ConvertFromString("#00ff00"),
                                    (Color)ColorConverter.ConvertFromString("#00ffff"),
                                    (Color)ColorConverter.ConvertFromString("#0000ff"),
                                    (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                    (Color)ColorConverter.ConvertFromString("#ff8080"),
                                });
                                property.SupportRegion = true;
                            }
                            break;
                        // In this table Rainbow has selection on, no direction, no custom palette,
                        // and the seven-entry palette that starts with Colors.Red.
                        case (int)LedEffect.Rainbow:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                Colors.Red,
                                (Color)ColorConverter.ConvertFromString("#FF9900"),
                                (Color)ColorConverter.ConvertFromString("#FFF700"),
                                (Color)ColorConverter.ConvertFromString("#5DFF00"),
                                (Color)ColorConverter.ConvertFromString("#00D3FF"),
                                (Color)ColorConverter.ConvertFromString("#002BFF"),
                                (Color)ColorConverter.ConvertFromString("#FFFFFF"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Wingspan here has selection and a custom palette but never direction,
                        // because this method makes no device check for it.
                        case (int)LedEffect.Wingspan:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Stripe and ColorRing share one body through stacked case labels, so both
                        // get identical flags and palette. Only LedEffectId differs between them,
                        // because it copies the incoming id.
                        case (int)LedEffect.Stripe:
                        case (int)LedEffect.ColorRing:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Off turns off all controls and region, and keeps one #000000 entry.
                        case (int)LedEffect.Off:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                 (Color)ColorConverter.ConvertFromString("#000000"),
                            });
                            property.SupportRegion = false;
                            break;
                    }
                    // For unlisted ids such as Normal this returns the blank object.
                    return property;
                }
                catch (Exception e)
                {
                    // Only the message is logged before null is returned.
                    LogUtil.Error("LedProperty", "VGA fail:" + e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// The effect table for the Head category; it lists six effects.
        /// </summary>
        public class Head
        {
            /// <summary>
            /// 板卡对应特效支持的属性
            /// </summary>
            /// <returns></returns>
            public static LedProperty InitLedProperty(int nLedEffectId, int nDeviceLedId)
            {
                // Same try and catch shape as the other tables: any exception becomes null.
                try
                {
                    LedProperty property = new LedProperty
                    {
                        ColorDefault = new Dictionary<int, List<System.Windows.Media.Color>>()
                    };
                    // Six effect ids have cases. Any other id, including Rainbow and Normal,
                    // returns the blank object.
                    switch (nLedEffectId)
                    {
                        case (int)LedEffect.Celiang:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        case (int)LedEffect.Yanshi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // In this table Huxi is a single selectable color, while VGA, Power and
                        // Cooler give Huxi the fixed palette with selection off.
                        case (int)LedEffect.Huxi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        case (int)LedEffect.Colorful:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Ripple carries the fixed eight-color palette with selection off.
                        case (int)LedEffect.Ripple:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Off turns off all controls and region, and keeps one #000000 entry.
                        case (int)LedEffect.Off:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                 (Color)ColorConverter.ConvertFromString("#000000"),
                            });
                            property.SupportRegion = false;
                            break;
                    }
                    // For unlisted effect ids this returns the blank object.
                    return property;
                }
                catch (Exception e)
                {
                    // Logs the message under the LedProperty tag, then returns null.
                    LogUtil.Error("LedProperty", "Head fail:" + e.Message);
                    return null;
                }
            }
        }
        /// <summary>
        /// The effect table for the Power category, the only one that lists PassingBow and Flow.
        /// </summary>
        public class Power
        {
            /// <summary>
            /// 电源对应特效支持的属性
            /// </summary>
            /// <returns></returns>
            public static LedProperty InitLedProperty(int nLedEffectId, int nDeviceLedIdSimple)
            {
                // Same try and catch shape as the other tables: any exception becomes null.
                try
                {
                    LedProperty property = new LedProperty
                    {
                        ColorDefault = new Dictionary<int, List<System.Windows.Media.Color>>()
                    };
                    // Eight effect ids are listed. Ripple, Normal and every other id fall through
                    // to the blank object.
                    switch (nLedEffectId)
                    {
                        case (int)LedEffect.Celiang:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        case (int)LedEffect.Yanshi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Huxi uses the fixed eight-color palette with selection off, as in VGA
                        // and Cooler.
                        case (int)LedEffect.Huxi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Rainbow has selection on, no direction, and the seven-entry palette that
                        // starts with Colors.Red.
                        case (int)LedEffect.Rainbow:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                Colors.Red,
                                (Color)ColorConverter.ConvertFromString("#FF9900"),
                                (Color)ColorConverter.ConvertFromString("#FFF700"),
                                (Color)ColorConverter.ConvertFromString("#5DFF00"),
                                (Color)ColorConverter.ConvertFromString("#00D3FF"),
                                (Color)ColorConverter.ConvertFromString("#002BFF"),
                                (Color)ColorConverter.ConvertFromString("#FFFFFF"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Stripe has selection off and the eight-entry palette.
                        case (int)LedEffect.Stripe:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // In this table PassingBow has the same flags and eight-color palette as
                        // Stripe.
                        case (int)LedEffect.PassingBow:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Flow allows selection and a custom palette and supplies two groups with
                        // two colors each, under keys 0 and 1.
                        case (int)LedEffect.Flow:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#0000FF"),
                                (Color)ColorConverter.ConvertFromString("#7D00FF"),
                            });
                            // The second group must use a new key; adding key 0 again would throw,
                            // and the method would return null.
                            property.ColorDefault.Add(1, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                            });
                            property.SupportRegion = true;
                            break;

                        // Off turns off all controls and region, and keeps one #000000 entry.
                        case (int)LedEffect.Off:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                 (Color)ColorConverter.ConvertFromString("#000000"),
                            });
                            property.SupportRegion = false;
                            break;
                    }
                    // For unlisted effect ids this returns the blank object.
                    return property;
                }
                catch (Exception e)
                {
                    // Logs only the exception message, then returns null.
                    LogUtil.Error("LedProperty", "VGA fail:" + e.Message);
                    return null;
                }
            }
        }
        /// <summary>
        /// The effect table for mice. For the effects it shares with Head it uses the same flags
        /// and palettes, and it adds a Stripe case.
        /// </summary>
        public class Mouse
        {
            /// <summary>
            /// 鼠标对应特效支持的属性
            /// </summary>
            /// <returns></returns>
            public static LedProperty InitLedProperty(int nLedEffectId, int nDeviceLedIdSimple)
            {
                // Same try and catch shape as the other tables: any exception becomes null.
                try
                {
                    LedProperty property = new LedProperty
                    {
                        ColorDefault = new Dictionary<int, List<System.Windows.Media.Color>>()
                    };
                    // Seven effect ids are listed; all others return the blank object.
                    switch (nLedEffectId)
                    {
                        case (int)LedEffect.Celiang:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        case (int)LedEffect.Yanshi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Huxi here is a single selectable color, as in Head.
                        case (int)LedEffect.Huxi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        case (int)LedEffect.Colorful:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Ripple carries the fixed eight-color palette with selection off.
                        case (int)LedEffect.Ripple:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Stripe has selection off and the eight-entry palette.
                        case (int)LedEffect.Stripe:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Off turns off all controls and region, and keeps one #000000 entry.
                        case (int)LedEffect.Off:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                 (Color)ColorConverter.ConvertFromString("#000000"),
                            });
                            property.SupportRegion = false;
                            break;
                    }
                    // For unlisted effect ids this returns the blank object.
                    return property;
                }
                catch (Exception e)
                {
                    // Logs only the exception message, then returns null.
                    LogUtil.Error("LedProperty", "VGA fail:" + e.Message);
                    return null;
                }
            }
        }
        /// <summary>
        /// The effect table for the Cooler category, and the longest table. Direction here is a
        /// fixed true for Rainbow, Wingspan, Marquee and RotatingArrow, whatever the device id.
        /// </summary>
        public class Cooler
        {
            /// <summary>
            /// 风扇对应特效支持的属性
            /// </summary>
            /// <returns></returns>
            public static LedProperty InitLedProperty(int nLedEffectId, int nDeviceLedIdSimple)
            {
                // Same try and catch shape as the other tables: any exception becomes null.
                try
                {
                    LedProperty property = new LedProperty
                    {
                        ColorDefault = new Dictionary<int, List<System.Windows.Media.Color>>()
                    };
                    // Fifteen effect ids are listed, including AllColor, Cricoid and Linkage,
                    // which appear in no other table. Normal has no case and returns the blank
                    // object.
                    switch (nLedEffectId)
                    {
                        case (int)LedEffect.Celiang:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        case (int)LedEffect.Yanshi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        case (int)LedEffect.Colorful:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // In this table Ripple is single-color with selection, as in GamingBox.
                        case (int)LedEffect.Ripple:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Huxi has the fixed eight-color palette with selection off.
                        case (int)LedEffect.Huxi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Rainbow always supports direction here; the other flags and the
                        // seven-entry palette match the Power and Case versions.
                        case (int)LedEffect.Rainbow:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = true;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                Colors.Red,
                                (Color)ColorConverter.ConvertFromString("#FF9900"),
                                (Color)ColorConverter.ConvertFromString("#FFF700"),
                                (Color)ColorConverter.ConvertFromString("#5DFF00"),
                                (Color)ColorConverter.ConvertFromString("#00D3FF"),
                                (Color)ColorConverter.ConvertFromString("#002BFF"),
                                (Color)ColorConverter.ConvertFromString("#FFFFFF"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Wingspan has fixed direction support, selection and a custom palette,
                        // and starts from the eight-entry palette.
                        case (int)LedEffect.Wingspan:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = true;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Stripe has no direction, selection off, and the eight-entry palette.
                        case (int)LedEffect.Stripe:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Marquee has fixed direction support but no selection, so only the
                        // eight-entry palette applies.
                        case (int)LedEffect.Marquee:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = true;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // RotatingArrow matches the VGA flags with direction always true and no
                        // memory or monitor override. It still needs distinct keys 0 and 1 for its
                        // two three-color groups.
                        case (int)LedEffect.RotatingArrow:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = true;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#0000FF"),
                                (Color)ColorConverter.ConvertFromString("#7D00FF"),
                                (Color)ColorConverter.ConvertFromString("#FF00FF"),
                            });
                            property.ColorDefault.Add(1, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                            });
                            property.SupportRegion = true;
                            break;
                        // AllColor allows selection and a custom palette, starting from a
                        // three-color group 0.
                        case (int)LedEffect.AllColor:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                            });
                            property.SupportRegion = true;
                            break;
                        // In this table Breathe has the same flags as VGA Breathe, but its group 0
                        // holds only two colors instead of eight.
                        case (int)LedEffect.Breathe:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Cricoid uses the same flags and three-color group as AllColor.
                        case (int)LedEffect.Cricoid:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Linkage also matches AllColor in flags and default colors.
                        case (int)LedEffect.Linkage:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Off turns off all controls and region, and keeps one #000000 entry.
                        case (int)LedEffect.Off:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {      (Color)ColorConverter.ConvertFromString("#000000"),
                            });
                            property.SupportRegion = false;
                            break;
                    }
                    // For unlisted effect ids this returns the blank object.
                    return property;
                }
                catch (Exception e)
                {
                    // Logs only the exception message, then returns null.
                    LogUtil.Error("LedProperty", "VGA fail:" + e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// The effect table for keyboards. Its Colorful case is the only Colorful case that turns
        /// on a custom palette and color-count change.
        /// </summary>
        public class Keyboard
        {
            /// <summary>
            /// 键盘对应特效支持的属性
            /// </summary>
            /// <returns></returns>
            public static LedProperty InitLedProperty(int nLedEffectId, int nDeviceLedIdSimple)
            {
                // Same try and catch shape as the other tables: any exception becomes null.
                try
                {
                    LedProperty property = new LedProperty
                    {
                        ColorDefault = new Dictionary<int, List<System.Windows.Media.Color>>()
                    };
                    // Seven effect ids are listed, and the device id is not compared in any of
                    // them.
                    switch (nLedEffectId)
                    {
                        case (int)LedEffect.Celiang:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),

                            });
                            property.SupportRegion = true;
                            break;
                        case (int)LedEffect.Yanshi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),

                            });
                            property.SupportRegion = true;
                            break;
                        // Huxi here is a single selectable color, as in Head and Mouse.
                        case (int)LedEffect.Huxi:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),

                            });
                            property.SupportRegion = true;
                            break;
                        // Selection, custom palette and color-count change are all on, but group 0
                        // still holds one color, so a consumer that lets the user add colors
                        // starts from this single entry.
                        case (int)LedEffect.Colorful:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = true;
                            property.SupportColorCustom = true;
                            property.SupportColorCountChange = true;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff6600"),

                            });
                            property.SupportRegion = true;
                            break;
                        // Ripple carries the fixed eight-color palette with selection off.
                        case (int)LedEffect.Ripple:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Rainbow has fixed direction support, selection off, and the eight-entry
                        // palette instead of the seven-entry one other tables use for Rainbow.
                        case (int)LedEffect.Rainbow:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = true;
                            property.SupportSpeed = true;
                            property.SupportDirection = true;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#ff0000"),
                                (Color)ColorConverter.ConvertFromString("#ff7200"),
                                (Color)ColorConverter.ConvertFromString("#ffff00"),
                                (Color)ColorConverter.ConvertFromString("#00ff00"),
                                (Color)ColorConverter.ConvertFromString("#00ffff"),
                                (Color)ColorConverter.ConvertFromString("#0000ff"),
                                (Color)ColorConverter.ConvertFromString("#ff00ff"),
                                (Color)ColorConverter.ConvertFromString("#ff8080"),
                            });
                            property.SupportRegion = true;
                            break;
                        // Off turns off all controls and region, and keeps one #000000 entry.
                        case (int)LedEffect.Off:
                            property.LedEffectId = nLedEffectId;
                            property.SupportBright = false;
                            property.SupportSpeed = false;
                            property.SupportDirection = false;
                            property.SupportColorSelect = false;
                            property.SupportColorCustom = false;
                            property.SupportColorCountChange = false;
                            property.ColorDefault.Add(0, new List<System.Windows.Media.Color>
                            {
                                (Color)ColorConverter.ConvertFromString("#000000"),
                            });
                            property.SupportRegion = false;
                            break;
                    }
                    // For unlisted effect ids this returns the blank object.
                    return property;
                }
                catch (Exception e)
                {
                    // Logs only the exception message, then returns null.
                    LogUtil.Error("LedProperty", "VGA fail:" + e.Message);
                    return null;
                }
            }
        }
    }
}
