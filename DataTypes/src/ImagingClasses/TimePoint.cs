/*
 * Models a named, timestamped point that serializes through data contracts, tells bound listeners
 * about edits to Name and Timestamp, and carries phase, archive and deletion details. Identity is
 * Id plus Name: both Equals overloads and GetHashCode use only these two fields, while CompareTo
 * orders by Id alone. Age is computed from a privately held birthdate, which only the six-argument
 * constructor sets and Clone copies. All returns a fresh instance with Id -1 on every read.
 */
namespace Dorvolor.DataTypes.ImagingClasses
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using Dorvolor.DataTypes.Helpers;

    using Attributes;

    [DataContract]
    public class TimePoint : INotifyPropertyChanged, IEquatable<TimePoint>
    {
        #region Event Senders (Needed for CodeSmith)

        /// <summary>Occurs when a property value changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>This method is called by the Set accessor of each property.</summary>
        /// <param name="name">Property name.</param>
        protected void RaisePropertyChanged(string name)
        {
            // Listeners are optional; with no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        
        #endregion

        #region Private Members

        /// <summary>
        /// Kept private but still serialized; it feeds Age and is copied by Clone.
        /// </summary>
        [DataMember]
        private DateTime? _birthdate;

        #endregion
        
        #region Public Properties

        [DataMember]
        public int Id { get; set; }

        private string _name;

        [DataMember]
        public string Name
        {
            get { return this._name; }

            set
            {
                // Assigning the same value raises no events.
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                    // NameWithArchiveIndicator is derived from Name, so listeners are told that it
                    // changed as well.
                    RaisePropertyChanged("NameWithArchiveIndicator");
                }
            }
		}

        public string NameWithArchiveIndicator
        {
            get
            {
                if (Name == null)
                {
                    return "";
                }
                
                // An archived point gets a trailing star, e.g. Name "Baseline" with IsArchived
                // true reads "Baseline*".
                return Name + ((this.IsArchived) ? "*" : "");
            }
        }

        private DateTime _timestamp;

        [DataMember]
        public DateTime Timestamp
        {
            get { return this._timestamp; }

            set
            {
                if (_timestamp != value)
                {
                    _timestamp = value;
                    RaisePropertyChanged("Timestamp");
                }
            }
		}

	    [DataMember]
	    public string PhaseName { get; set; }

	    [DataMember]
	    public DateTime PhaseStart { get; set; }

		[DataMember]
		public bool IsDeleted { get; set; }

		[DataMember]
		public bool IsArchived { get; set; }

		[DataMember]
		public DateTime? ArchiveDate { get; set; }

		[DataMember]
		public string ArchiveOperator { get; set; }

        /// <summary>
        /// Not a DataMember, so this flag and OldName are not serialized; they survive only in
        /// memory and through Clone.
        /// </summary>
        public bool IsNameChanged { get; set; }

        public string OldName { get; set; }

        public int TreatmentMonths
        {
            get
            {
                return 0;
            }
		}

	    public string Age
	    {
	        get
	        {
	            // Age runs from the birthdate to this point's Timestamp, not to the current time.
	            return DateHelper.GetAgeString(_birthdate, Timestamp);
	        }
	    }
		#endregion

        #region Public Static Properties

        public static TimePoint All
        {
            // Each read builds a new object stamped with the current time. Equality uses only Id
            // and Name, so any two All instances, or new TimePoint("All"), compare equal.
            get { return new TimePoint(-1, "All", DateTime.Now); }
        }

        #endregion

        #region Constructors

        public TimePoint() { }

        /// <summary>
        /// Defaults Id to -1 and stamps the current local time.
        /// </summary>
        public TimePoint(string name) : this(-1, name, DateTime.Now) { }

        public TimePoint(int id, string name, DateTime timestamp)
            : base()
        {
            Id        = id;
            // Goes through the setter, so the new object raises PropertyChanged, though nothing
            // can be subscribed yet.
            Name      = name;
            Timestamp = timestamp;
        }

        public TimePoint(
            int      id,
            string   name,      DateTime timestamp,
            string   phaseName, DateTime phaseStart,
            DateTime? birthdate)
            : this(id, name, timestamp)
        {
            PhaseName   = phaseName;
            PhaseStart  = phaseStart;
            this._birthdate = birthdate;
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            TimePoint tp = obj as TimePoint;
            if (tp == null) return false;
            // Timestamp, phase and archive fields are ignored, so two points with the same Id and
            // Name are equal even if they are archived differently.
            return Id == tp.Id && Name == tp.Name;
        }

        public TimePoint Clone()
        {
						// The copy starts with no event subscribers. All other state carries over,
						// including the non-serialized IsNameChanged and OldName.
						TimePoint tp = new TimePoint(this.Id, this.Name, this.Timestamp,
							this.PhaseName, this.PhaseStart, this._birthdate)
						{
							IsArchived       = this.IsArchived,
							ArchiveDate      = this.ArchiveDate,
							ArchiveOperator  = this.ArchiveOperator,
							IsDeleted        = this.IsDeleted,
							IsNameChanged    = this.IsNameChanged,
							OldName          = this.OldName
						};
            return tp;
        }

        public override string ToString()
        {
            return Name ?? "";
        }

        public int CompareTo(object obj)
        {
            // A null or non-TimePoint argument returns 1, so this point sorts after it.
            if (obj == null || !(obj is TimePoint))
            {
                return 1;
            }

            // Orders by Id only, so two points with the same Id but different names return 0 here
            // even though Equals reports false.
            return this.Id.CompareTo((obj as TimePoint).Id);
        }

        public bool Equals(TimePoint other)
        {
            return this.Equals((object)other);
        }
        public override int GetHashCode()
        {
            // Hashes the same two fields as Equals, so equal points hash alike. Both fields are
            // settable, so a point whose Id or Name changes while it is a key in a set or
            // dictionary can no longer be found. Example: Id -1 with a null Name hashes to -1.
            return Id ^ (Name == null ? 0 : Name.GetHashCode());
        }
        #endregion
    }
}
