/*
 * Carries the inputs of one payment as plain settable properties: responsible party, contract,
 * payment on file, transaction account, amount, and a custom billing name and address.
 */
using System;

namespace Dorvolor.DataTypes.DataClasses
{
    public class WebPortalPaymentHelper
    {
        public int ResponsiblePartyId { get;set; }
        public int ContractId { get;set; }
        public int PaymentOnFileId { get;set; }
        public int TransactionAccountId { get;set; }
        public Money Amount { get;set; }
        public String CustomBillingName { get; set; }
        public Address CustomAddress { get;set; }
    }
}
