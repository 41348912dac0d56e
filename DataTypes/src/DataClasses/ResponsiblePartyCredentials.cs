using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// What a responsible party enters to prove who they are when registering for the web portal.
    /// </summary>
    [DataContract]
    public class ResponsiblePartyCredentials
    {
        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public DateTime PatientBirthday { get; set; }

        [DataMember]
        public decimal LastPaymentAmount { get; set; }

        /// <summary>
        /// DateTime.MinValue when not given.
        /// </summary>
        [DataMember]
        public DateTime NextAppointmentDate { get; set; }

        /// <summary>
        /// Which of LastPaymentAmount and NextAppointmentDate the party chose to prove.
        /// </summary>
        [DataMember]
        public ResponsiblePartyChosenValidation ValidationChoice { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Phone { get; set; }

        /// <summary>
        /// The portal's base address that the verification link points into.
        /// </summary>
        [DataMember]
        public string Uri { get; set; }
    }
}
