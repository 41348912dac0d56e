/*
 * Describes one timeclock category, a description plus vacation, sick-time, default and inactive
 * flags, mapped by its attributes to the TimeclockCategory table and serialized as a data
 * contract. Each setter raises PropertyChanged only when the value changes, Equals compares all
 * six values, and Clone builds a copy through the same setters.
 */
using System.Data;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.DataClasses
{
	[TableMapping( "TimeclockCategory" )]
	[DataContract]
	public class TimeCategory : INotifyPropertyChanged
	{
		#region Backing Fields
		private string _description;
		private bool _isVacation;
		private bool _isInactive;
		private bool _isSickTime;
		private bool _isDefault;
		#endregion

		#region Data Members
		/// <summary>
		/// Key column TCid; unlike the other members it raises no change notification.
		/// </summary>
		[DataMember]
		[PrimaryKey( "TCid" )]
		public int Id { get; set; }

		[DataMember]
		[FieldMapping( "tcDescr", SqlDbType.NVarChar )]
		public string Description
		{
			get { return _description; }
			set
			{
				// Skipping equal values keeps bindings from refreshing on no-op assignments; the
				// string comparison is ordinal and case-sensitive.
				if ( value != _description )
				{
					_description = value;
					NotifyPropertyChanged( "Description" );
				}
			}
		}

		[FieldMapping( "tcVacation", SqlDbType.TinyInt )]
		[DataMember]
		public bool IsVacation
		{
			get { return _isVacation; }
			set
			{
				if ( value != _isVacation )
				{
					_isVacation = value;
					NotifyPropertyChanged( "IsVacation" );
				}
			}
		}

		[DataMember]
		[FieldMapping( "tcInactive", SqlDbType.TinyInt )]
		public bool IsInactive
		{
			get { return _isInactive; }
			set
			{
				if ( value != _isInactive )
				{
					_isInactive = value;
					NotifyPropertyChanged( "IsInactive" );
				}
			}
		}

		[FieldMapping( "tcSickTime", SqlDbType.TinyInt )]
		[DataMember]
		public bool IsSickTime
		{
			get { return _isSickTime; }
			set
			{
				if ( value != _isSickTime )
				{
					_isSickTime = value;
					NotifyPropertyChanged( "IsSickTime" );
				}
			}
		}

		[FieldMapping( "tcDefault", SqlDbType.TinyInt )]
		[DataMember]
		public bool IsDefault
		{
			get { return _isDefault; }
			set
			{
				if ( value != _isDefault )
				{
					_isDefault = value;
					NotifyPropertyChanged( "IsDefault" );
				}
			}
		}
		#endregion

		#region Public Methods
		public override bool Equals( object obj )
		{
			if ( obj == null )
				return false;
			var o = obj as TimeCategory;
			if ( o == null )
				return false;
			// Value equality over Id, Description and every flag; "Sick" and "sick" differ.
			// TimeclockEntry.Equals relies on this to compare its Category.
			return ( Id == o.Id ) && ( Description == o.Description ) && ( IsVacation == o.IsVacation ) && ( IsInactive == o.IsInactive ) && ( IsSickTime == o.IsSickTime ) && ( IsDefault == o.IsDefault );
		}

		public TimeCategory Clone()
		{
			// Every member is a value type or a string, so the copy shares nothing mutable and
			// Equals between the two returns true. The new object has no handlers yet, so its
			// setter notifications reach nobody.
			var obj = new TimeCategory
			{
				Id = Id,
				Description = Description,
				IsVacation = IsVacation,
				IsSickTime = IsSickTime,
				IsDefault = IsDefault,
				IsInactive = IsInactive
			};
			return obj;
		}
		#endregion

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;

		public void NotifyPropertyChanged( string info )
		{
			if ( PropertyChanged != null )
				PropertyChanged( this, new PropertyChangedEventArgs( info ) );
		}
		#endregion
	}
}
