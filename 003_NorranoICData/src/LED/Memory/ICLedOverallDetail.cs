using System;

namespace Norrano.IC.Data.LED.Memory
{
    /// <summary>
    /// Describes one lighting device. Only SupportMode raises PropertyChanged; changes to Vendor,
    /// DeviceType and MemoryInfo raise nothing.
    /// </summary>
    [Serializable]
    public class ICLedOverallDetail : System.ComponentModel.INotifyPropertyChanged
        , ICloneable
        , IEquatable<ICLedOverallDetail>
    {
        #region [ Constants & Variables ]

        private ICLightingSupportMode m_supportMode;

        #endregion [ Constants & Variables ]

        #region [ Constructors ]

        public ICLedOverallDetail()
        {
            this.Vendor = ICLedDeviceVendors.Unknown;
            this.DeviceType = ICLedDeviceTypes.Unknown;
            // The backing field is set directly so that construction raises no event.
            this.m_supportMode = ICLightingSupportMode.None;

            // MemoryInfo is created here because Clone reads MemoryInfo.LedCount without a null
            // check.
            this.MemoryInfo = new ICLedMemoryInfo();
        }

        #endregion [ Constructors ]

        #region [ Properties ]

        /// <summary>
        /// Get or set the device vendor type.
        /// </summary>
        /// <value>A member of the <see cref="ICLedDeviceVendors"/> 
        /// which is <see cref="ICLedDeviceVendors.Unknown"/> default.</value>
        public ICLedDeviceVendors Vendor { get; set; }

        /// <summary>
        /// Get or set the device type.
        /// </summary>
        /// <value>A member of the <see cref="ICLedDeviceTypes"/> 
        /// which is <see cref="ICLedDeviceTypes.Unknown"/> default.</value>
        public ICLedDeviceTypes DeviceType { get; set; }

        /// <summary>
        /// Get or set hardware support mode.
        /// </summary>
        /// <value>A member of the <see cref="ICLightingSupportMode"/> 
        /// which is <see cref="ICLightingSupportMode.None"/> default.</value>
        public ICLightingSupportMode SupportMode
        {
            get { return this.m_supportMode; }
            set { this.m_supportMode = value; RaisePropertyChanged("SupportMode"); }
        }

        /// <summary>
        /// Get or set memory information.
        /// </summary>
        /// <value>An <see cref="ICLedMemoryInfo"/> object which is not null by default.</value>
        public ICLedMemoryInfo MemoryInfo { get; set; }

        #endregion [ Properties ]

        #region [ Event Definition ]

        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion [ Event Definition ]

        #region [ Methods ]

        #region [ Virtual Methods ]

        /// <summary>
        /// LED counts are copied one by one into the clone's own list, so the copy does not share
        /// that list with the original.
        /// </summary>
        public virtual object Clone()
        {
            ICLedOverallDetail retClone = new ICLedOverallDetail();

            retClone.Vendor = this.Vendor;
            retClone.DeviceType = this.DeviceType;
            // The clone has no subscribers yet, so the event raised by this setter reaches no one.
            retClone.SupportMode = this.SupportMode;

            foreach (int loopLedCount in this.MemoryInfo.LedCount)
                retClone.MemoryInfo.LedCount.Add(loopLedCount);

            return retClone;
        }

        #endregion [ Virtual Methods ]

        #region [ Interface Implements ]

        #region [ IEquatable Interface ]

        public bool Equals(ICLedOverallDetail other)
        {
            bool isEqual = false;
            int count1;
            int count2;

            // Parameter check.
            if (other == null)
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

            count1 = this.MemoryInfo.LedCount.Count;
            count2 = other.MemoryInfo.LedCount.Count;

            isEqual = this.Vendor == other.Vendor
                && this.DeviceType == other.DeviceType
                && this.m_supportMode == other.m_supportMode
                && count1 == count2
                && this.MemoryInfo.Equals(other.MemoryInfo);

            return isEqual;
        }

        #endregion [ IEquatable Interface ]

        #endregion [ Interface Implements ]

        #region [ Internal Private Definitions ]

        /// <summary>
        /// Raise the <see cref="PropertyChanged"/> event.
        /// </summary>
        protected void RaisePropertyChanged(string name)
        {
            // 'is object' is a plain null test on the delegate. Without a subscriber, nothing is
            // raised.
            if (PropertyChanged is object)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        #endregion [ Internal Private Definitions ]

        #endregion [ Methods ]
    }
}
