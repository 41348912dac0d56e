/*
 * Holds one Vanco transaction's references, dates, card authorization and status, amount, type,
 * account type and return details as plain settable properties. The settlement, deposit and return
 * dates are nullable and may be absent. VancoPaymentHistoryItem reads ProcessDate, CustomerRef,
 * CustomerId, Amount and ReturnCode from it.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Financial
{
    [DataContract]
    public class VancoTransactionDetail
    {
        public string TransactionRef { get; set; }
        public string CustomerRef { get; set; }
        public string CustomerId { get; set; }
        public string PaymentMethodRef { get; set; }
        public DateTime ProcessDate { get; set; }
        public DateTime? SettlementDate { get; set; }
        public DateTime? DepositDate { get; set; }
        public string CreditCardAuthorization { get; set; }
        public VancoCreditCardStatus CreditCardStatus { get; set; }
        public Money Amount { get; set; }
        public VancoTransactionType TransactionType { get; set; }
        public DateTime? ReturnDate { get; set; }
        public string ReturnReason { get; set; }
        /// <summary>
        /// A blank or whitespace value is left out of VancoPaymentHistoryItem.StatusCode.
        /// </summary>
        public string ReturnCode { get; set; }
        public string OriginalXml { get; set; }
        public VancoAccountType AccountType { get; set; }
    }
}
