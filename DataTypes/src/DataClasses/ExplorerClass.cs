using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Dorvolor.DataTypes.DataClasses {

	/// <summary>
	/// Class used to populate efficient data for the explorer based on exam room class.
	/// </summary>
	[DataContract]
	public class ExplorerClass : INotifyPropertyChanged, IComparable {

		#region Members

		private string _Description;
		/// <summary>
		/// Description of the class to display in the explorer.
		/// </summary>
		[DataMember]
		public string Description {
			get { return _Description;}
			// Notifies on every assignment, even when the value is unchanged.
			set { _Description = value; FirePropertyChanged("Description"); }
		}

		private int _ClassId;
		/// <summary>
		/// Key to database class table.
		/// </summary>
		[DataMember]
		public int ClassId {
			get { return _ClassId;}
			set { _ClassId = value; FirePropertyChanged("ClassId"); }
		}
		/// <summary>
		/// Whether the class is inactive in the system
		/// as marked by the user.
		/// </summary>
		[DataMember]
		public bool IsInactive {
			// This and the auto-properties below raise no change notification.
			get;
			set;
		}
		
		/// <summary>
		/// Exlorer item foreground color.
		/// </summary>
		[DataMember]
		public int ForegroundColor {
			get;
			set;
		}

		/// <summary>
		/// Explorer item background color.
		/// </summary>
		[DataMember]
		public int BackgroundColor {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the chair span setting for this class.
		/// </summary>
		[DataMember]
		public int ChairSpan {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the length setting for this class.
		/// </summary>
		[DataMember]
		public int Length {
			get;
			set;
		}

		#endregion

		private void FirePropertyChanged(string propertyName) {
			
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

		}

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion


        #region IComparable Members

        /// <summary>
        /// Orders by ClassId only, so two items with the same key compare as 0 whatever their
        /// Description. Null or any other type returns 1, which places it before this item.
        /// </summary>
        public int CompareTo(object obj) {
            if(obj == null || !(obj is ExplorerClass)) {
                return 1;
            }
            return this.ClassId.CompareTo((obj as ExplorerClass).ClassId);
        }

        #endregion
    }
	
}
