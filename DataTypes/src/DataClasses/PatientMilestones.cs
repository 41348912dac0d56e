/*
 * Holds a patient's progress evaluation cycle and dental visit cycle, with the last and next date
 * for each. Dates are nullable, so missing ones stay null.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class PatientMilestones
    {
        /// <summary>
        /// Both cycles are stored as given; nothing in this class derives the next dates from them.
        /// </summary>
        [DataMember]
        public int ProgressEvaluationCycle { get; set; }
        [DataMember]
        public int DentalVisitCycle { get; set; }
        [DataMember]
        public int PatientId { get; set; }
        [DataMember]
        public DateTime? LastProgressEvaluationDate { get; set; }
        [DataMember]
        public DateTime? NextProgressEvaluationDate { get; set; }
        [DataMember]
        public DateTime? LastDentalVisitDate { get; set; }
        [DataMember]
        public DateTime? NextDentalVisitDate { get; set; }
    }
}
