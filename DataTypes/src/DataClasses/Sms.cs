/*
 * Holds one SMS with its numbers, text, read state and the patient, responsible party or
 * professional it is linked to, and derives a display name from them.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.DataTypes.DataClasses
{
    public class Sms
    {
        public int Id { get; set; }
        public bool To { get; set; }
        public string ForeignNumber { get; set; }
        public string ToNumber { get; set; }
        public string FromNumber { get; set; }
        public string Message { get; set; }
        public DateTime Date { get; set; }
        public int PatientReminderKey { get; set; }
        public int ReadOperatorId { get; set; }
        public DateTime? ReadOperatorDate { get; set; }
        public int PatientId { get; set; }
        public string PatientFullName { get; set; }
        public int RespartyId { get; set; }
        public string RespartyFullName { get; set; }
        public int ProfessionalId { get; set; }
        public string ProfessionalFullName {get; set;}
        /// <summary>
        /// Takes the first linked party with a positive id in the order patient, responsible party,
        /// professional; e.g. PatientId 0 and RespartyId 7 gives RespartyFullName, and with no
        /// positive id it falls back to ForeignNumber.
        /// </summary>
        public string DisplayFullName
        {
            get
            {
                if (this.PatientId > 0)
                    return this.PatientFullName;
                if (this.RespartyId > 0)
                    return this.RespartyFullName;
                if (this.ProfessionalId > 0)
                    return this.ProfessionalFullName;
                return this.ForeignNumber;
            }
        }
    }
}
