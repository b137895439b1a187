/*
 * Wraps up to three Kingston memory LED controllers behind one IUleDevice. The constructor picks
 * the generation. For DDR5 it builds only the V5 object. Otherwise it builds both V4 and V4SE and
 * copies identity fields from whichever reports support, with V4SE last so its values win when
 * both do. SetLedEffect and DarkOff then forward to the first supported object in the order V5,
 * V4, V4SE, and always return 0 whatever the inner call does. bIsDdrV5Flag is the shared state
 * that routes calls to V5.
 */
using System;
using Norrano.ULightingEffects.Devices.Kingston.MemoryModule;
using Norrano.ULightingEffects.Drawing;
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Utilities;

namespace Norrano.ULightingEffects.Devices.Kingston.MemoryModule
{
    /// <summary>
    /// Holds a slave-address byte and an existence flag exactly as passed to its constructor; it
    /// has no other behaviour.
    /// </summary>
    public class KingstonMcuSAddrInfos
    {
        // Properties
        public byte bMcuSlaveAddress { get; set; }

        public bool bIsExistFlag { get; set; }


        public KingstonMcuSAddrInfos(byte mcuSlaveAddress, bool isExist)
        {
            bMcuSlaveAddress = mcuSlaveAddress;
            bIsExistFlag = isExist;
        }
    }
    /// <summary>
    /// Its public IsSupported, Vendor, Manufacturer and Type are copies taken from the inner object
    /// chosen at construction.
    /// </summary>
    public class KingstonMemoryDevice : IUleDevice
    {
        private KingstonMemoryDeviceV5 obj_KsV5;
        private KingstonMemoryDeviceV4 obj_KsV4;
        private KingstonMemoryDeviceV4SE obj_KsV4SE;

        public KingstonMemoryDevice(MemorySPDDumpFile spdDumpInfos, UleMcuTypes mom, uint uMcuOnMBFwVer, bool _bIsSkx, bool IsDDR5 = false)
        {
            obj_KsV5 = null;
            obj_KsV4 = null;
            obj_KsV4SE = null;

            // Any exception from an inner constructor is logged and swallowed, so this object is
            // still built. IsSupported then keeps whatever value it had reached, which is false if
            // nothing was supported before the throw.
            try
            {
                bIsDdrV5Flag = false;

                if (IsDDR5 == true)
                {
                    // For DDR5 only V5 is built, so obj_KsV4 and obj_KsV4SE stay null; the V4
                    // branches below check for null before they are used.
                    obj_KsV5 = new KingstonMemoryDeviceV5(spdDumpInfos, mom, uMcuOnMBFwVer, _bIsSkx);

                    if (obj_KsV5.IsSupported)
                    {
                        IsSupported = true;
                        Vendor = obj_KsV5.Vendor;
                        Manufacturer = obj_KsV5.Manufacturer;
                        Type = obj_KsV5.Type;
                    }

                    // Set only after the V5 constructor returns. If it throws, the flag stays
                    // false, and since no V4 objects exist either, every later call falls through
                    // and returns 0 without touching hardware.
                    bIsDdrV5Flag = true;
                }
                else
                {
                    obj_KsV4 = new KingstonMemoryDeviceV4(spdDumpInfos, mom, uMcuOnMBFwVer, _bIsSkx);

                    if (obj_KsV4.IsSupported)
                    {
                        IsSupported = true;
                        Vendor = obj_KsV4.Vendor;
                        Manufacturer = obj_KsV4.Manufacturer;
                        Type = obj_KsV4.Type;
                    }

                    // V4SE is probed even when V4 already reported support; if both do, the V4SE
                    // block runs second and its Vendor and Manufacturer overwrite those of V4.
                    obj_KsV4SE = new KingstonMemoryDeviceV4SE(spdDumpInfos, mom, uMcuOnMBFwVer, _bIsSkx);


                    if (obj_KsV4SE.IsSupported)
                    {
                        IsSupported = true;
                        Vendor = obj_KsV4SE.Vendor;
                        Manufacturer = obj_KsV4SE.Manufacturer;
                        Type = obj_KsV4.Type;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFile.wrLog("Kingston Caught exception :" + ex.Message);
            }
        }

        public bool IsSupported { get; set; }

        public UleMemDeviceVendor Vendor { get; set; }

        public UleDeviceTypes Type { get; set; }

        public string Manufacturer { get; set; }

        // Function to SetLedEffect Mode
        public uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            var uResult = 0u;


            // Only the first supported object in the order V5, V4, V4SE receives the call, and the
            // result is 0 whether or not any object did.
            if (bIsDdrV5Flag == true && obj_KsV5.IsSupported)
            {
                obj_KsV5.SetLedEffect(effectMode, newColor, newBrightness, newSpeed);
                return uResult;
            }
            else if (obj_KsV4 != null && obj_KsV4.IsSupported)
            {
                obj_KsV4.SetLedEffect(effectMode, newColor, newBrightness, newSpeed);
                return uResult;
            }
            else if (obj_KsV4SE != null && obj_KsV4SE.IsSupported)
            {
                obj_KsV4SE.SetLedEffect(effectMode, newColor, newBrightness, newSpeed);
                return uResult;
            }

            return uResult;
        }

        public void Reset()
        {
        }

        // Function to TurnOff LEDs
        public uint  DarkOff()
        {
            var uResult = 0u;


            // Uses the same order as SetLedEffect, so with unchanged support flags both methods
            // reach the same inner object.
            if (bIsDdrV5Flag == true && obj_KsV5.IsSupported)
            {
                obj_KsV5.DarkOff();
                return uResult;
            }
            else if (obj_KsV4 != null && obj_KsV4.IsSupported)
            {
                obj_KsV4.DarkOff();
                return uResult;
            }
            else if (obj_KsV4SE != null && obj_KsV4SE.IsSupported)
            {
                obj_KsV4SE.DarkOff();
                return uResult;
            }

            return uResult;
        }
        /// <summary>
        /// Private switch read by both dispatch methods; it is true only after a DDR5 construction
        /// completed without an exception.
        /// </summary>
        bool bIsDdrV5Flag { get; set; }
    }
}
