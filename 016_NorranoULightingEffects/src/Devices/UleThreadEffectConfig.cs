/*
 * Holds the settings of a thread-driven LED effect: a double-flash flag, a Thread reference and an
 * integer level. Equals compares all three, and Clone copies them into a new instance, so the
 * original and the copy share one Thread object.
 */
using System;
using System.Management;
using System.Threading;
using System.Diagnostics.Eventing.Reader;

using System.Drawing.Drawing2D;
using Norrano.ULightingEffects.Drawing;

namespace Norrano.ULightingEffects.Devices
{
    public class UleThreadEffectConfig : IEquatable<UleThreadEffectConfig>, ICloneable
    {
        #region Properties
        public bool IsDoubleFlash { get; set; }
        public System.Threading.Thread gModeLedEffThd { get; set; }
        public int spLevel { get; set; }
        #endregion

        #region Functions
        public bool Equals(UleThreadEffectConfig other)
        {
            bool flag = false;

            if (this.IsDoubleFlash != other.IsDoubleFlash)
                return flag;

            // This is a reference comparison, so two configs with equal flags and levels still
            // differ unless they hold the same Thread instance.
            if (this.gModeLedEffThd != other.gModeLedEffThd)
                return flag;

            if (this.spLevel != other.spLevel)
                return flag;

            flag = true;

            return flag;
        }

      
        public virtual object Clone()
        {
            return new UleThreadEffectConfig()
            {
                IsDoubleFlash = this.IsDoubleFlash,
                gModeLedEffThd = this.gModeLedEffThd,
                spLevel = this.spLevel
            };
        }

        #endregion
    }
}
