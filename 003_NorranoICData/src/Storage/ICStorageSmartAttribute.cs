/*
 * Represents one SMART attribute: identifier, name, flag, raw reading, decoded value, unit and
 * data type. Name, Identifier and DecodeValue raise PropertyChanged only when the new value
 * differs from the stored one; the other properties are plain auto-properties and raise nothing.
 * Clone fills the new instance's own OriginalValue instead of sharing this one's. Equals compares
 * every field except DataType, and ToString gives a short line with the identifier in hex.
 */
using System;


using System.Globalization;
using System.ComponentModel;

namespace Norrano.IC.Data.Storage
{
	public class ICStorageSmartAttribute : INotifyPropertyChanged, IEquatable<ICStorageSmartAttribute>
	{
		#region - Definition -

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region - Member -

		private string m_name;
		private byte m_identifier;
		private float m_decodeValue;
		#endregion

		#region - Construct/Destruct -

		public ICStorageSmartAttribute()
		{
			m_name = string.Empty;
			m_identifier = 0;
			m_decodeValue = 0;
			DataType = ICStorageSmartAttributeDataTypes.Original;
			Flag = 0;
			OriginalValue = new ICStorageSmartAttributeValue();
			Unit = ICStorageSmartAttributeUnitTypes.None;
		}
		#endregion

		#region - Property -

		public ICStorageSmartAttributeDataTypes DataType
		{
			get;
			set;
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				// This check is case-sensitive, unlike Equals: renaming "temp" to "Temp" raises an
				// event even though Equals would still call the two names the same.
				if (string.Compare(m_name, value, false, CultureInfo.InvariantCulture) == 0)
					return;

				m_name = value;
				this.RaisePropertyChanged("Name");
			}
		}
		
		public byte Identifier
		{
			get
			{
				return m_identifier;
			}
			set
			{
				if (m_identifier == value)
					return; 

				m_identifier = value;
				this.RaisePropertyChanged("Identifier");
			}
		}

		public Int16 Flag
		{
			get;
			set;
		}

		public ICStorageSmartAttributeValue OriginalValue
		{
			get;
			set;
		}

		public float DecodeValue
		{
			get
			{
				return m_decodeValue;
			}
			set
			{
				// Exact float comparison; because NaN never equals itself, assigning NaN again
				// raises the event every time.
				if (m_decodeValue == value)
					return;

				m_decodeValue = value;
				this.RaisePropertyChanged("DecodeValue");
			}
		}

		public ICStorageSmartAttributeUnitTypes Unit
		{
			get;
			set;
		}
		#endregion


		#region - Clone -
		public virtual object Clone()
		{
			ICStorageSmartAttribute smartAttribute = null;

			smartAttribute = new ICStorageSmartAttribute();
			smartAttribute.Name = this.Name;
			smartAttribute.Identifier = this.Identifier;
			smartAttribute.Flag = this.Flag;

			// Copies the three reading values into the new instance's own OriginalValue, so the
			// clone and this instance do not share the reading.
			smartAttribute.OriginalValue.CurrentValue = this.OriginalValue.CurrentValue;
			smartAttribute.OriginalValue.WorstValue = this.OriginalValue.WorstValue;
			smartAttribute.OriginalValue.RawData = this.OriginalValue.RawData;

			smartAttribute.DecodeValue = this.DecodeValue;
			smartAttribute.Unit = this.Unit;
			smartAttribute.DataType = this.DataType;

			return smartAttribute;
		}
		#endregion



		#region - Equal -

		/// <summary>
		/// Compares the scalar fields, then the reading, then the name ignoring case; DataType
		/// takes no part in equality.
		/// </summary>
		public bool Equals(ICStorageSmartAttribute other)
		{
			bool blResult = false;

			if (this.Identifier != other.Identifier)
				return blResult;

			if (this.Flag != other.Flag)
				return blResult;

			if (this.DecodeValue != other.DecodeValue)
				return blResult;

			if (this.Unit != other.Unit)
				return blResult;


			if (this.OriginalValue.CurrentValue != other.OriginalValue.CurrentValue)
				return blResult;

			if (this.OriginalValue.WorstValue != other.OriginalValue.WorstValue)
				return blResult;

			if (this.OriginalValue.RawData != other.OriginalValue.RawData)
				return blResult;


			if (string.Compare(this.Name, other.Name, true, CultureInfo.InvariantCulture) != 0)
				return blResult;
			
			blResult = true;

			return blResult;
		}

		#endregion

		#region - Method -

		public override string ToString()
		{
			string strResult = string.Empty;

			// The identifier is written in unpadded uppercase hex, and the format leaves a comma
			// before the newline: identifier 9, name "Temp", value 5 give "0x9,Temp,5," followed
			// by Environment.NewLine.
			return string.Format("0x{0},{1},{2},{3}", Identifier.ToString("X"), Name, DecodeValue, Environment.NewLine);
		}
		#endregion

		#region - EventProcess -

		/// <summary>
		/// The setters call this after storing the new value, so handlers that read the property
		/// see the updated value.
		/// </summary>
		protected void RaisePropertyChanged(string name)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
		}
		#endregion

	}

}
