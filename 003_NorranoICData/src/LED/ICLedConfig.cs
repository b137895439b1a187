/*
 * Holds one LED lighting setting (effect mode, three colour values, speed and brightness levels)
 * and pairs it with a device name for multi-device use. Each property setter stores the value and
 * then raises PropertyChanged with the property name, whether or not the value changed, so bound
 * views refresh on every assignment. Both classes copy through Clone, which builds a fresh
 * instance and assigns through the setters. Both compare through Equals, which checks null,
 * reference identity and exact runtime type before comparing fields. The multi-device wrapper
 * clones its nested ICLedConfig, so a copy never shares that settings object with its source.
 */
using System;
using System.ComponentModel;

namespace Norrano.IC.Data.LED
{
    [Serializable]
    public class ICLedConfig : INotifyPropertyChanged
        , IEquatable<ICLedConfig>
        , ICloneable
    {
        public ICLedConfig()
        {
            this.m_effectMode = ICLightingEffectModes.Unknown;
            this.m_ledColor0 = 0;
            this.m_ledColor1 = 0;
            this.m_ledColor2 = 0;
            this.m_speedLv = 0;
            this.m_brightnessLv = 0;
        }

        #region [ Constants & Variables ]

        private ICLightingEffectModes m_effectMode;
        /// <summary>
        /// Colour values are stored as raw 32-bit unsigned integers, and this class applies no
        /// packing or range check to them.
        /// </summary>
        private UInt32 m_ledColor0;
        private UInt32 m_ledColor1;
        private UInt32 m_ledColor2;
        /// <summary>
        /// Speed and brightness levels are plain signed integers, and no range is enforced here.
        /// </summary>
        private Int32 m_speedLv;
        private Int32 m_brightnessLv;

        #endregion [ Constants & Variables ]

        #region [ Properties ]

        public ICLightingEffectModes EffectMode
        {
            get { return this.m_effectMode; }
            set { this.m_effectMode = value; RaisePropertyChanged("EffectMode"); }
        }

        public UInt32 LedColor0
        {
            get { return this.m_ledColor0; }
            set { this.m_ledColor0 = value; RaisePropertyChanged("LedColor0"); }
        }

        public UInt32 LedColor1
        {
            get { return this.m_ledColor1; }
            set { this.m_ledColor1 = value; RaisePropertyChanged("LedColor1"); }
        }

        public UInt32 LedColor2
        {
            get { return this.m_ledColor2; }
            set { this.m_ledColor2 = value; RaisePropertyChanged("LedColor2"); }
        }

        public Int32 SpeedLv
        {
            get { return this.m_speedLv; }
            set { this.m_speedLv = value; RaisePropertyChanged("SpeedLv"); }
        }

        public Int32 BrightnessLv
        {
            get { return this.m_brightnessLv; }
            set { this.m_brightnessLv = value; RaisePropertyChanged("BrightnessLv"); }
        }

        #endregion [ Properties ]

        #region [ Event Definition ]

        /// <summary>
        /// Marking the event's backing field NonSerialized keeps the handler delegates, and the
        /// objects behind them, out of binary serialization of this Serializable class.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion [ Event Definition ]

        #region [ Methods ]

        #region [ Virtual Methods ]

        /// <summary>
        /// Assigning through the setters raises PropertyChanged on the new object, but it has no
        /// subscribers yet. The source's subscribers are not copied, so nobody is notified.
        /// </summary>
        public virtual object Clone()
        {
            ICLedConfig retClone = new ICLedConfig();

            retClone.EffectMode = this.EffectMode;
            retClone.LedColor0 = this.LedColor0;
            retClone.LedColor1 = this.LedColor1;
            retClone.LedColor2 = this.LedColor2;
            retClone.SpeedLv = this.SpeedLv;
            retClone.BrightnessLv = this.BrightnessLv;

            return retClone;
        }

        #endregion [ Virtual Methods ]

        #region [ Interface Implements ]

        #region [ IEquatable Interface ]

        public bool Equals(ICLedConfig other)
        {
            bool isEqual = false;

            // Parameter check.
            if (other is null)
                return isEqual;

            // Same object checking.
            if (ReferenceEquals(this, other))
            {
                isEqual = true;
                return isEqual;
            }

            // Type checking.
            if (this.GetType() != other.GetType())
                return isEqual;

            // Because of the exact type check above, an instance of a derived class never equals a
            // plain ICLedConfig, even with identical fields. Otherwise all six fields must match
            // exactly.
            isEqual = this.m_effectMode == other.m_effectMode
                && this.m_ledColor0 == other.m_ledColor0
                && this.m_ledColor1 == other.m_ledColor1
                && this.m_ledColor2 == other.m_ledColor2
                && this.m_speedLv == other.m_speedLv
                && this.m_brightnessLv == other.m_brightnessLv;

            return isEqual;
        }

        #endregion [ IEquatable Interface ]

        #endregion [ Interface Implements ]

        #region [ Internal Private Definitions ]

        /// <summary>
        /// The event is raised only when at least one handler is attached; with none, setting a
        /// property just stores the value.
        /// </summary>
        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion [ Internal Private Definitions ]

        #endregion [ Methods ]
    }

    /// <summary>
    /// Pairs a device name with its own ICLedConfig, which the constructor creates with default
    /// values. Changes made inside that nested object raise its own PropertyChanged, not this
    /// wrapper's.
    /// </summary>
    public class ICLedConfig4MutliDev : INotifyPropertyChanged
            , IEquatable<ICLedConfig4MutliDev>
        , ICloneable
    {
        public ICLedConfig4MutliDev()
        {
            this.m_deviceName = string.Empty;
            this.m_ledConfigs = new ICLedConfig();
        }

        #region [ Constants & Variables ]

        private string m_deviceName;
        private ICLedConfig m_ledConfigs;

        #endregion [ Constants & Variables ]

        #region [ Properties ]

        public string DeviceName
        {
            get { return this.m_deviceName; }
            set { this.m_deviceName = value; RaisePropertyChanged("DeviceName"); }
        }

        public ICLedConfig LedConfigs
        {
            get { return this.m_ledConfigs; }
            set { this.m_ledConfigs = value; RaisePropertyChanged("LedConfigs"); }
        }

        #endregion [ Properties ]

        #region [ Event Definition ]

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion [ Event Definition ]

        #region [ Methods ]

        #region [ Virtual Methods ]

        public virtual object Clone()
        {
            ICLedConfig4MutliDev retClone = new ICLedConfig4MutliDev();

            retClone.DeviceName = this.DeviceName;
            // Cloning the nested config instead of copying the reference keeps later edits to the
            // copy's LED settings from reaching the source.
            retClone.LedConfigs = (ICLedConfig)this.LedConfigs.Clone();

            return retClone;
        }

        #endregion [ Virtual Methods ]

        #region [ Interface Implements ]

        #region [ IEquatable Interface ]

        public bool Equals(ICLedConfig4MutliDev other)
        {
            bool isEqual = false;

            // Parameter check.
            if (other is null)
                return isEqual;

            // Same object checking.
            if (ReferenceEquals(this, other))
            {
                isEqual = true;
                return isEqual;
            }

            // Type checking.
            if (this.GetType() != other.GetType())
                return isEqual;

            // string.Equals is ordinal and case-sensitive and treats two null names as equal. The
            // nested configs are equal when both are null or when ICLedConfig.Equals accepts them.
            isEqual = string.Equals(this.m_deviceName, other.m_deviceName)
                && (this.m_ledConfigs is null
                    ? other.m_ledConfigs is null
                    : this.m_ledConfigs.Equals(other.m_ledConfigs));

            return isEqual;
        }

        #endregion [ IEquatable Interface ]

        #endregion [ Interface Implements ]

        #region [ Internal Private Definitions ]

        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion [ Internal Private Definitions ]

        #endregion [ Methods ]
    }
}
