/*
 * Records one timeclock punch: who acted, clock-in or clock-out, a short message, the category and
 * the punch time, plus edit metadata, mapped to the Timeclock table and serialized as a data
 * contract. Setting EditableDate writes Date, and any change to Date stamps EditDate with the
 * current time. IsClockedIn is a view over Action, so Action raises notifications for both. Equals
 * compares the punch itself and ignores the edit metadata.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
	[DataContract]
	[TableMapping( "Timeclock" )]
	public class TimeclockEntry : INotifyPropertyChanged
	{
		#region Backing Fields
		private MessageOperator _operator;
		private TimeclockAction _action;
		private string _message;
		private DateTimeOffset? _editDate;
		private MessageOperator _editOperator;
		/// <summary>
		/// The date is serialized through this field rather than the Date property, so
		/// deserialization restores it without stamping EditDate.
		/// </summary>
		[DataMember]
		private DateTimeOffset? _date;
		private DateTime _editableDate;
		private DateTimeOffset? _originalDate;
		private TimeCategory _category;
		#endregion

		#region Data Members
		[DataMember]
		[PrimaryKey( "tkid" )]
		public int Id { get; set; }

		[ForeignKey( "tkOPid" )]
		[DataMember]
		public MessageOperator Operator
		{
			get { return _operator; }
			set
			{
				if ( value != _operator )
				{
					_operator = value;
					NotifyPropertyChanged( "Operator" );
				}
			}
		}

		[DataMember]
		[FieldMapping( "tkAction", SqlDbType.Int )]
		public TimeclockAction Action
		{
			get { return _action; }
			set
			{
				if ( value != _action )
				{
					_action = value;
					NotifyPropertyChanged( "Action" );
					NotifyPropertyChanged( "IsClockedIn" );
				}
			}
		}

		public bool IsClockedIn
		{
			// Any Action other than ClockIn reads as not clocked in. Setting false always stores ClockOut.
			get { return Action == TimeclockAction.ClockIn ? true : false; }
			set
			{
				if ( value )
					Action = Enumerations.TimeclockAction.ClockIn;
				else
					Action = Enumerations.TimeclockAction.ClockOut;
			}
		}

		[DataMember]
		[FieldMapping( "tkMessage", SqlDbType.NVarChar )]
		public string Message
		{
			get { return _message; }
			set
			{
				if ( value != _message )
				{
					_message = value;
					// Keeps at most 50 characters: a 60-character message stores its first 50. The
					// change check runs on the untruncated value, so assigning the same long text
					// again still raises Message.
					if ( _message != null && _message.Length > 50 )
						_message = _message.Substring( 0, 50 );
					NotifyPropertyChanged( "Message" );
				}
			}
		}

		[DataMember]
		[FieldMapping( "tkOpChangeDate", SqlDbType.DateTimeOffset )]
		public DateTimeOffset? EditDate
		{
			get { return _editDate; }
			set
			{
				if ( value != _editDate )
				{
					_editDate = value;
					NotifyPropertyChanged( "EditDate" );
				}
			}
		}

		[DataMember]
		[ForeignKey( "tkOPidChange" )]
		public MessageOperator EditOperator
		{
			get { return _editOperator; }
			set
			{
				if ( value != _editOperator )
				{
					_editOperator = value;
					NotifyPropertyChanged( "EditOperator" );
				}
			}
		}

		[FieldMapping( "tkDate", SqlDbType.DateTimeOffset )]
		public DateTimeOffset? Date
		{
			get { return _date; }
			set
			{
				if ( value != _date )
				{
					_date = value;
					// Any change of Date counts as an edit and stamps the local current time;
					// EditDate's notification fires before Date's.
					EditDate = DateTime.Now;
					NotifyPropertyChanged( "Date" );
				}
			}
		}

		public DateTime EditableDate
		{
			get
			{
				// Fills this local-time copy from Date on first read while it still holds
				// MinValue; once filled, later direct changes to Date do not update it.
				if ( _editableDate == DateTime.MinValue )
					if ( Date != null )
						_editableDate = _date.Value.LocalDateTime;
				return _editableDate;
			}
			set
			{
				if ( value != _editableDate )
				{
					_editableDate = value;
					// The offset comes from the value's Kind, so a local or unspecified time gets
					// the machine's local offset; the write then goes through the Date setter and
					// stamps EditDate.
					Date = new DateTimeOffset( _editableDate );
					NotifyPropertyChanged( "EditableDate" );
				}
			}
		}

		[FieldMapping( "tkOrigDate", SqlDbType.DateTimeOffset )]
		[DataMember]
		public DateTimeOffset? OriginalDate
		{
			get { return _originalDate; }
			set
			{
				if ( value != _originalDate )
				{
					_originalDate = value;
					NotifyPropertyChanged( "OriginalDate" );
				}
			}
		}

		[DataMember]
		[ForeignKey( "tkTCid" )]
		public TimeCategory Category
		{
			get { return _category; }
			set
			{
				if ( value != _category )
				{
					_category = value;
					NotifyPropertyChanged( "Category" );
				}
			}
		}
		#endregion

		#region Public Methods
		public override bool Equals( object obj )
		{
			if ( obj == null )
				return false;
			var o = obj as TimeclockEntry;
			if ( o == null )
				return false;
			if ( Id != o.Id )
				return false;
			// Two null operators count as equal; otherwise the Operator's own Equals decides.
			if ( ( Operator == null && o.Operator != null ) || ( Operator != null && !Operator.Equals( o.Operator ) ) )
				return false;
			if ( Action != o.Action )
				return false;
			if ( Message != o.Message )
				return false;
			// DateTimeOffset equality compares instants, so one moment stored with different
			// offsets is equal, and two null dates are equal too.
			if ( Date != o.Date )
				return false;
			if ( OriginalDate != o.OriginalDate )
				return false;
			// EditDate and EditOperator are not compared, so entries differing only in who edited
			// them or when are equal.
			return ( ( Category == null && o.Category == null ) || ( Category != null && Category.Equals( o.Category ) ) );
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
