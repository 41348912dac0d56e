/*
 * Tracks one appliance issued to a patient: which appliance, where it went, when it was sent,
 * expected and received, at which office, whether it is flagged deleted, and its barcode.
 * Appliance, Destination and Office are held as linked objects marked with foreign-key columns,
 * while the rest map to plain columns. Every property except Id raises PropertyChanged only when
 * the stored value actually changes. Equals compares plain values directly and hands the three
 * linked objects to their own Equals, so two separately loaded trackers with the same data compare
 * equal.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    [DataContract]
    [TableMapping("ApplianceTracker")]
    public class PatientAppliance: INotifyPropertyChanged
    {
        #region Private Variables
        /// <summary>
        /// The linked objects are stored by reference, so edits made through a shared Appliance or
        /// Office instance are seen here too.
        /// </summary>
        private int _patientId;
        private Appliance _appliance;
        private ApplianceDestination _destination;
        private DateTime? _sent;
        private DateTime? _expected;
        private DateTime? _received;
        private Office _office;
        private bool _isInactive;
        private string _barcode;
        #endregion

        #region Public Properties
        [DataMember]
        [PrimaryKey("atid")]
        public int Id { get; set; }

        /// <summary>
        /// Unlike Alert.PatientId, this property notifies on change.
        /// </summary>
        [DataMember]
        [FieldMapping("atPAid", SqlDbType.Int)]
        public int PatientId
        {
            get
            {
                return _patientId;
            }
            set
            {
                if (value != _patientId)
                {
                    _patientId = value;
                    NotifyPropertyChanged("PatientId");
                }
            }
        }

        [DataMember]
        [ForeignKey("atACid")]
        public Appliance Appliance
        {
            get
            {
                return _appliance;
            }
            set
            {
                // Appliance does not overload !=, so this is a reference test. A new instance that
                // Appliance.Equals would accept still triggers the event.
                if (value != _appliance)
                {
                    _appliance = value;
                    NotifyPropertyChanged("Appliance");
                }
            }
        }

        [DataMember]
        [ForeignKey("atDTid")]
        public ApplianceDestination Destination
        {
            get
            {
                return _destination;
            }
            set
            {
                if (value != _destination)
                {
                    _destination = value;
                    NotifyPropertyChanged("Destination");
                }
            }
        }

        [DataMember]
        [FieldMapping("atApplianceSent", SqlDbType.DateTime)]
        public DateTime? Sent
        {
            get
            {
                return _sent;
            }
            set
            {
                // These dates are stored with their Kind untouched, unlike Alert's dates. Because
                // DateTime equality ignores Kind, replacing a Local value with a Utc value of the
                // same ticks is treated as no change.
                if (value != _sent)
                {
                    _sent = value;
                    NotifyPropertyChanged("Sent");
                }
            }
        }

        [DataMember]
        [FieldMapping("atApplianceExpected", SqlDbType.DateTime)]
        public DateTime? Expected
        {
            get
            {
                return _expected;
            }
            set
            {
                if (value != _expected)
                {
                    _expected = value;
                    NotifyPropertyChanged("Expected");
                }
            }
        }

        [DataMember]
        [FieldMapping("atApplianceCompleted", SqlDbType.DateTime)]
        public DateTime? Received
        {
            get
            {
                return _received;
            }
            set
            {
                if (value != _received)
                {
                    _received = value;
                    NotifyPropertyChanged("Received");
                }
            }
        }

        [DataMember]
        [ForeignKey("atOFid")]
        public Office Office
        {
            get
            {
                return _office;
            }
            set
            {
                if (value != _office)
                {
                    _office = value;
                    NotifyPropertyChanged("Office");
                }
            }
        }

        /// <summary>
        /// IsInactive maps to the atDeleted column.
        /// </summary>
        [DataMember]
        [FieldMapping("atDeleted", SqlDbType.TinyInt)]
        public bool IsInactive
        {
            get
            {
                return _isInactive;
            }
            set
            {
                if (value != _isInactive)
                {
                    _isInactive = value;
                    NotifyPropertyChanged("IsInactive");
                }
            }
        }

        /// <summary>
        /// This is the only data member here with no mapping attribute, so it takes part in
        /// serialization but carries no column name.
        /// </summary>
        [DataMember]
        public string Barcode
        {
            get
            {
                return _barcode;
            }
            set
            {
                if (value != _barcode)
                {
                    _barcode = value;
                    NotifyPropertyChanged("Barcode");
                }
            }
        }
        #endregion

        #region Inotifypropertychanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
        #endregion

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            PatientAppliance pa = obj as PatientAppliance;

            if (pa == null)
                return false;

            // A linked object matches when both are null, or when the left object's Equals accepts
            // the right. The null test on the left side is needed because calling Equals on a null
            // link would throw. Office is compared through Office.Equals, whatever that type
            // defines.
            if (this.Id == pa.Id &&
                this.PatientId == pa.PatientId &&
               (this.Appliance == null ? pa.Appliance == null : this.Appliance.Equals(pa.Appliance)) &&
               (this.Destination == null ? pa.Destination == null : this.Destination.Equals(pa.Destination)) &&
                this.Sent == pa.Sent &&
                this.Expected == pa.Expected &&
                this.Received == pa.Received &&
               (this.Office == null ? pa.Office == null : this.Office.Equals(pa.Office)) &&
                this.IsInactive == pa.IsInactive &&
                this.Barcode == pa.Barcode)
                return true;

            return false;
        }
    }
}
