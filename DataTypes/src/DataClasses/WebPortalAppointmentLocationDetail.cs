using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Entities;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Data carried for one appointment slot, plus checks of whether the slot's office,
    /// orthodontist and assistant differ from the patient's own.
    /// </summary>
    [DataContract]
    public class WebPortalAppointmentLocationDetail
    {
        /// <summary>
        /// The backing field, not the property, is the data member, so the list goes over the wire
        /// while ClassIds stays get-only.
        /// </summary>
        [DataMember]
        private List<int> _classIds;

        [DataMember]
        public int AssistantId { get; set; }

        [DataMember]
        public int ChairGroupId { get; set; }

        [DataMember]
        public int ChairNumber { get; set; }

        public List<int> ClassIds
        {
            get
            {
                // After deserialization the field can be null, because constructors do not run, so
                // the list is created on first read.
                if (_classIds == null)
                {
                    _classIds = new List<int>();
                }

                return _classIds;
            }
        }

        [DataMember]
        public int Interval { get; set; }

        /// <summary>
        /// True if the assistant provided doesn't match the patients assistant (not indiciative of a true double book), false otherwise
        /// </summary>
        public bool IsAssistantMismatch
        {
            get
            {
                // An id of 0 or less means no value was given, so it never counts as a mismatch; a
                // null PatientInfo also gives false.
                return PatientInfo != null 
                && AssistantId > 0
                && PatientInfo.AssistantId != AssistantId;
            }
        }

        /// <summary>
        /// Unlike the other mismatch flags this one is not worked out here; it is set by the sender
        /// and serialized.
        /// </summary>
        [DataMember]
        public bool IsClassificationMismatch { get; set; }

        /// <summary>
        /// True if the office provided doesn't match the patients office (not indiciative of a true double book), false otherwise
        /// </summary>
        public bool IsOfficeMismatch
        {
            get
            {
                return PatientInfo != null
                && OfficeId > 0
                && PatientInfo.OfficeId != OfficeId;
            }
        }

        /// <summary>
        /// True if the orthodontist provided doesn't match the patients orthodontist (not indiciative of a true double book), false otherwise
        /// </summary>
        public bool IsOrthodontistMismatch
        {
            get
            {
                return PatientInfo != null
                && OrthodontistId > 0
                && PatientInfo.OrthodontistId != OrthodontistId;
            }
        }

        [DataMember]
        public bool IsProhibited { get; set; }

        [DataMember]
        public bool IsRestricted { get; set; }

        /// <summary>
        /// 0 is no max
        /// </summary>
        [DataMember]
        public int MaxAppointmentLength { get; set; }

        [DataMember]
        public int OfficeId { get; set; }

        [DataMember]
        public int OrthodontistId { get; set; }

        /// <summary>
        /// The three mismatch checks read this, and all of them return false while it is null.
        /// </summary>
        [DataMember]
        public ExplorerPatient PatientInfo { get; set; }

        [DataMember]
        public int TemplateId { get; set; }
    }
}
