/*
 * Holds one tuning control's settings: its title, hint, ids, type, the list of selectable
 * parameter strings, and three positions in that list (current, active and default). CurrentIndex
 * and ActiveIndex raise PropertyChanged for themselves and for the derived IsChanged, so a bound
 * view learns that a pending edit exists or has gone. Undo moves CurrentIndex back to ActiveIndex.
 * Clone copies every property, and Equals compares every property.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Norrano.IC.Data.Overclock
{
    [Serializable()]
    public class ICControlConfigData : INotifyPropertyChanged, IEquatable<ICControlConfigData>
    {
        #region Local Variable
        /// <summary>
        /// The field starts as false, so the constructor's assignment of true is a real change and
        /// goes through the setter.
        /// </summary>
        private Boolean m_bEditable;            //Because plugin can assign TuningConfig editable or not, so if uninitialize, default is editable.
        private Int32 m_currentIndex;
        private Int32 m_activeIndex;

        #endregion
        #region Constructor & Destructor
        /// <summary>
        /// Define default initialization value
        /// </summary>
        public ICControlConfigData()
        {
            this.ApplicationId          = -1;   
            this.ApplicationId4Relative    = -1;   
            this.Type                   = ICTuningConfigDataType.None;

            this.Parameters         = new ObservableCollection<String>();

            // -1 marks "no position yet". The fields start at 0, so these setters do store -1 and
            // raise events, but no handler can be attached while the constructor runs.
            this.CurrentIndex           = -1;   
            this.DefaultIndex           = -1;   
            this.ActiveIndex            = -1;   

            this.IsEditable             = true;
        }
        #endregion
        #region Public Property(Data)
        public String Title                             {get; set;}
        public String Hint                              {get; set;}
        public Int32 ApplicationId                      {get; set;}
        public Int32 ApplicationId4Relative             {get; set;}
        public ICTuningConfigDataType Type  {get; set;}
        public ObservableCollection<String> Parameters  {get; set;}
        /// <summary>
        /// Raises events only when the value actually changes. "IsChanged" is raised as well
        /// because that property has no backing field and is computed from this index and
        /// ActiveIndex.
        /// </summary>
        public Int32 CurrentIndex
        {
            set
            {
                if (m_currentIndex != value)
                {
                    m_currentIndex = value;
                    this.onPropertyChanged(this, "CurrentIndex");
                    this.onPropertyChanged(this, "IsChanged");
                }
            }
            get { return m_currentIndex; }
        }
        public Int32 ActiveIndex
        {
            set
            {
                if (m_activeIndex != value)
                {
                    m_activeIndex = value;
                    this.onPropertyChanged(this, "ActiveIndex");
                    this.onPropertyChanged(this, "IsChanged");
                }
            }
            get { return m_activeIndex; }
        }
        public Int32 DefaultIndex                       {get; set;}
        public Boolean IsEditable
        {
            set
            {
                if (m_bEditable != value)
                {
                    m_bEditable = value;
                    this.onPropertyChanged(this, "IsEditable");
                }
            }
            get { return m_bEditable; }
        }
        /// <summary>
        /// True whenever the two indexes differ. For example, CurrentIndex 2 and ActiveIndex 1 give
        /// true, and a fresh object (-1 and -1) gives false.
        /// </summary>
        public Boolean IsChanged
        {
            get
            {
                if (CurrentIndex == ActiveIndex)
                {
                    return false;
                }
                return true;
            }
        }
        #endregion
        #region Public API
        /// <summary>
        /// After the assignment IsChanged is false. "CurrentIndex" is raised a second time, so
        /// listeners hear it even when the index was already equal and the setter raised nothing.
        /// </summary>
        public void Undo()
        {
            CurrentIndex = ActiveIndex;
            this.onPropertyChanged(this, "CurrentIndex");
        }
        /// <summary>
        /// The object initializer runs the constructor first and then the setters, so the copy
        /// starts with no PropertyChanged subscribers. Parameters is assigned by reference, so both
        /// objects share one collection instance.
        /// </summary>
        public object Clone()
        {
            ICControlConfigData cd  =   new ICControlConfigData()
            {
                Title                   = this.Title,
                Hint                    = this.Hint,
                ApplicationId           = this.ApplicationId,
                ApplicationId4Relative     = this.ApplicationId4Relative,
                Type                    = this.Type,
                Parameters              = this.Parameters,
                CurrentIndex            = this.CurrentIndex,
                ActiveIndex             = this.ActiveIndex,
                DefaultIndex            = this.DefaultIndex,
                IsEditable              = this.IsEditable
            };
            return cd;
        }
        #endregion
        #region PropertyChangedEventHandler

        /// <summary>
        /// Event will be notified if property content is changed (Implement from INotifyPropertyChanged)
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private method to raise PropertyChangedEventHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="propertyName"></param>
        private void onPropertyChanged(object sender, string propertyName)
        {
            // Handlers receive the sender passed in, which is always this instance here. Because
            // the event field is NonSerialized, handlers are dropped when the object is
            // serialized.
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Title and Hint compare case-insensitively under the invariant culture, and every other
        /// property compares exactly. The method reads other's members, so other must not be null.
        /// </summary>
        public Boolean Equals(ICControlConfigData other)
        {
            Boolean lReturn = false;

            if (String.Compare(Title, other.Title, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
            {
                return lReturn;
            }
            if (String.Compare(Hint, other.Hint, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
            {
                return lReturn;
            }
            if (ApplicationId != other.ApplicationId)
            {
                return lReturn;
            }
            if (ApplicationId4Relative != other.ApplicationId4Relative)
            {
                return lReturn;
            }
            if (Type != other.Type)
            {
                return lReturn;
            }
            // ObservableCollection does not override !=, so two lists with identical strings but
            // different instances make the objects unequal.
            if (Parameters != other.Parameters)
            {
                return lReturn;
            }
            if (CurrentIndex != other.CurrentIndex)
            {
                return lReturn;
            }
            if (ActiveIndex != other.ActiveIndex)
            {
                return lReturn;
            }
            if (DefaultIndex != other.DefaultIndex)
            {
                return lReturn;
            }
            if (IsEditable != other.IsEditable)
            {
                return lReturn;
            }
            lReturn = true;
            return lReturn;
        }
        #endregion
    }
}
