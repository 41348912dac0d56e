/*
 * Holds the payment details for one receipt email, serialized as a data contract: card response
 * codes, amounts, patient and responsible party identity, date and transaction id.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class FormEmailReceiptDetail
    {
        [DataMember]
        public string ApprovalCode { get; set; }
        
        [DataMember]
        public string AvsResult { get; set; }

        /// <summary>
        /// Amounts here are decimal, so payment, balance and amount due keep exact cents with no
        /// binary rounding.
        /// </summary>
        [DataMember]        
        public decimal Amount { get; set; }

        [DataMember]        
        public string Cvv2Result { get; set; }

        [DataMember]
        public decimal ContractBalance { get; set; }
        [DataMember]
        public decimal AmountNowDue { get; set; }

        /// <summary>
        /// Stored as given; nothing in this class masks the number.
        /// </summary>
        [DataMember]        
        public string MaskedCardNumber { get; set; }

        [DataMember]
        public string Memo { get; set; }

        [DataMember]
        public string PatientFirstName { get; set; }

        [DataMember]
        public string PatientFullName { get; set;}

        [DataMember]
        public string ResponsiblePartyFullName { get; set; }

        /// <summary>
        /// Unset ids stay 0, and an unset Date stays DateTime.MinValue, since these are value
        /// types.
        /// </summary>
        [DataMember]
        public int PatientId { get; set; }

        [DataMember]
        public int ResponsiblePartyId { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public int TransactionId { get; set; }
    }
}
