/*
 * Holds one patient record as a serializable data contract, with attributes that pair each stored
 * property with a column name and SqlDbType under the InvisalignPatient table mapping. Most
 * properties are plain auto-properties. The five with backing fields raise PropertyChanged only
 * when their value actually changes, and two of them also announce the derived IsLinked or
 * IsVideoNotPending flag, so listeners see both change. Equals compares the record's content
 * fields, GetHashCode keys on InvisalignId alone, and Clone builds a field copy that compares
 * equal to its source.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [TableMapping("InvisalignPatient")]
    public class InvisalignPatient : INotifyPropertyChanged
    {
        [PrimaryKey("ivid")]
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("ivInvisalignId", SqlDbType.Int)]
        public int InvisalignId { get; set; }

        [FieldMapping("ivFirstName", SqlDbType.NVarChar)]
        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        [FieldMapping("ivLastName", SqlDbType.NVarChar)]
        public string LastName { get; set; }

        /// <summary>
        /// Joins the two names with one space, and a null part contributes nothing, so FirstName
        /// "Ann" with no LastName gives "Ann ".
        /// </summary>
        public string FullName
        {
            get { return FirstName + " " + LastName; }
        }

        [DataMember]
        [FieldMapping("ivStartDate", SqlDbType.DateTime)]
        public DateTime? StartDate { get; set; }

        [FieldMapping("ivOption", SqlDbType.NVarChar)]
        [DataMember]
        public string Option { get; set; }

        [FieldMapping("ivStatus", SqlDbType.NVarChar)]
        [DataMember]
        public string Status { get; set; }

        [FieldMapping("ivActionRequired", SqlDbType.Bit)]
        [DataMember]
        public bool IsActionRequired { get; set; }

        public bool IsAlignersShipped
        {
            // True when the lowercased Status begins with either phrase; for example "Progress
            // Tracking - Stage 2" becomes "progress tracking - stage 2" and matches the second
            // prefix.
            get { return Status.ToLower().StartsWith("treatment expiration date") || Status.ToLower().StartsWith("progress tracking"); }
        }

        /// <summary>
        /// Has no backing field of its own, so the PatientId setter raises its change notice.
        /// </summary>
        public bool IsLinked
        {
            get { return PatientId != null; }
        }

        [DataMember]
        [FieldMapping("ivBirthDate", SqlDbType.DateTime)]
        public DateTime? BirthDate { get; set; }

        [FieldMapping("ivPAid", SqlDbType.Int)]
        [DataMember]
        public int? PatientId
        {
            get { return _patientId; }
            set
            {
                // Raising only on a real change keeps repeated assignments of the same value
                // silent.
                if (value != _patientId)
                {
                    _patientId = value;
                    NotifyPropertyChanged("PatientId");
                    // IsLinked is computed from PatientId, so its notice goes out with every
                    // PatientId change.
                    NotifyPropertyChanged("IsLinked");
                }
            }
        }

        [FieldMapping("ivArchived", SqlDbType.Bit)]
        [DataMember]
        public bool IsArchived { get; set; }

        [DataMember]
        [FieldMapping("ivVideoRequest", SqlDbType.Bit)]
        public bool IsVideoRequested
        {
            get { return _isVideoRequested; }
            set
            {
                if (value != _isVideoRequested)
                {
                    _isVideoRequested = value;
                    NotifyPropertyChanged("IsVideoRequested");
                }
            }
        }

        [FieldMapping("ivVideoPending", SqlDbType.Bit)]
        [DataMember]
        public bool IsVideoPending
        {
            get { return _isVideoPending; }
            set
            {
                if (value != _isVideoPending)
                {
                    _isVideoPending = value;
                    NotifyPropertyChanged("IsVideoPending");
                    // IsVideoNotPending is the inverse of this flag, so it changes whenever this
                    // one does.
                    NotifyPropertyChanged("IsVideoNotPending");
                }
            }
        }

        public bool IsVideoNotPending { get { return !IsVideoPending; } }

        [FieldMapping("ivVideoCreated", SqlDbType.DateTime)]
        [DataMember]
        public DateTime? VideoCreationDate
        {
            get { return _videoCreationDate; }
            set
            {
                if (value != _videoCreationDate)
                {
                    _videoCreationDate = value;
                    NotifyPropertyChanged("VideoCreationDate");
                }
            }
        }

        [FieldMapping("ivVideoError", SqlDbType.NVarChar)]
        [DataMember]
        public string VideoErrorMessage
        {
            get { return _videoErrorMessage; }
            set
            {
                if (value != _videoErrorMessage)
                {
                    _videoErrorMessage = value;
                    NotifyPropertyChanged("VideoErrorMessage");
                }
            }
        }

        [FieldMapping("ivChangeDate", SqlDbType.DateTime)]
        [DataMember]
        public DateTime ChangeDate { get; set; }

        [FieldMapping("ivChangeOPid", SqlDbType.Int)]
        [DataMember]
        public int ChangeOperator { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;
        bool _isVideoRequested;
        int? _patientId;
        private bool _isVideoPending;
        private DateTime? _videoCreationDate;
        private string _videoErrorMessage;

        public void NotifyPropertyChanged(string info)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // subscriber list, even if a handler is removed in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        public override string ToString()
        {
            return FullName;
        }

        /// <summary>
        /// Id, ChangeDate and ChangeOperator are not compared, so two rows with different keys or
        /// audit values but the same content count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            InvisalignPatient rObj = obj as InvisalignPatient;
            if (rObj == null)
                return false;

            if (InvisalignId == rObj.InvisalignId &&
                FirstName == rObj.FirstName &&
                LastName == rObj.LastName &&
                StartDate == rObj.StartDate &&
                Option == rObj.Option &&
                Status == rObj.Status &&
                IsActionRequired == rObj.IsActionRequired &&
                BirthDate == rObj.BirthDate &&
                PatientId == rObj.PatientId &&
                IsArchived == rObj.IsArchived &&
                IsVideoRequested == rObj.IsVideoRequested &&
                IsVideoPending == rObj.IsVideoPending &&
                VideoCreationDate == rObj.VideoCreationDate &&
                VideoErrorMessage == rObj.VideoErrorMessage)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hashing only InvisalignId stays consistent with Equals, because equal objects always
        /// share that value; records that differ in other fields just land in the same bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return InvisalignId.GetHashCode();
        }

        /// <summary>
        /// Copies Id and every field that Equals compares, but not ChangeDate or ChangeOperator,
        /// which keep their defaults on the copy. Assigning PatientId and the video fields through
        /// their setters raises events only on the new instance, which has no subscribers yet.
        /// </summary>
        public InvisalignPatient Clone()
        {
            InvisalignPatient cPatient = new InvisalignPatient()
            {
                Id = Id,
                InvisalignId = InvisalignId,
                FirstName = FirstName,
                LastName = LastName,
                StartDate = StartDate,
                Option = Option,
                Status = Status,
                IsActionRequired = IsActionRequired,
                BirthDate = BirthDate,
                PatientId = PatientId,
                IsArchived = IsArchived,
                IsVideoRequested = IsVideoRequested,
                IsVideoPending = IsVideoPending,
                VideoCreationDate = VideoCreationDate,
                VideoErrorMessage = VideoErrorMessage
            };

            return cPatient;
        }
    }
}
