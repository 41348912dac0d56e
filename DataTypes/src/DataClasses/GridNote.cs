/*
 * A serializable note record holding its entry date, operator, id, deleted flag and parent id. It
 * adds a display-only Header and raises property-change events when the note text is set.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses {
	[DataContract]
	public class GridNote : INotifyPropertyChanged {
		string _note;

		[DataMember]
		public DateTimeOffset EntryDate { get; set; }

		[DataMember]
		public string EntryOperator { get; set; }

		/// <summary>
		/// Header is rebuilt on every read as "operator - date", using the local time and the
		/// current UI culture's full date-time pattern, and it is never serialized.
		/// </summary>
		public string Header {
			get {
				return string.Format("{0} - {1}",
									 EntryOperator,
									 EntryDate.ToLocalTime().ToString(
										 CultureInfo
											 .CurrentUICulture
											 .DateTimeFormat
											 .FullDateTimePattern));
			}
		}

		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public bool IsDeleted { get; set; }

		[DataMember]
		public string Note {
			get {
				return _note;
			}
			set {
				_note = value;

				// Header is announced too, so any binding to it re-reads.
				RaisePropertyChanged("Note");
				RaisePropertyChanged("Header");
			}
		}

		[DataMember]
		public int ParentId { get; set; }

		#region INotifyPropertyChanged Implementation
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected void RaisePropertyChanged(string name) {
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
		#endregion
	}
}
