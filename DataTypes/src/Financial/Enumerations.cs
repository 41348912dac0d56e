using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Financial
{

    /// <summary>
    /// Contract for a payment account type's capabilities; the UI reads these flags to enable card
    /// editor buttons and refund or payment actions. Raising PropertyChanged lets bound dialogs
    /// refresh when a flag changes.
    /// </summary>
    public interface IPaymentAccountTypeDetail : INotifyPropertyChanged
    {
        #region property Account Type
        /// <summary>
        /// Property AccountType: this should be used for dialogs that open prior to the underlying capture of payment card information
        /// </summary>
        string AccountType { get; }
        #endregion

        #region property CanCapturePaymentOnFile
        /// <summary>
        /// Property CanCapturePaymentOnFile: Support for OK button of the credit card editor
        /// </summary>
        bool CanCapturePaymentOnFile { get; }
        #endregion

        #region property CanEditPaymentOnFile
        /// <summary>
        /// Property CanEditPaymentOnFile: Editing is ok either via proxies or when in a stored payment method
        /// </summary>
        bool CanEditPaymentOnFile { get; }
        #endregion

        #region property CanDeletePaymentOnFile
        /// <summary>
        /// Property CanDeletePaymentOnFile: Deleting is ok either via aliasing or when in a stored payment method
        /// </summary>
        bool CanDeletePaymentOnFile { get; }
        #endregion

        #region property CanIssueAliasRefunds
        /// <summary>
        /// Property CanIssueAliasRefunds: Support for issuing refunds to an aliased payment method
        /// </summary>
        bool CanIssueAliasRefunds { get; }
        #endregion

        #region property CanIssueOneTimeRefunds
        /// <summary>
        /// Property CanIssueOneTimeRefunds: Support for creating one time refunds
        /// </summary>
        bool CanIssueOneTimeRefunds { get; }
        #endregion

        #region property CanProcessOneTimePayment
        /// <summary>
        /// Property CanProcessOnTimePayment: Support for making a one time payment
        /// </summary>
        bool CanProcessOneTimePayment { get; }
        #endregion

        #region property IsInactive
        /// <summary>
        /// Property IsInactive: Enumerations have no support for getting to their persisted state.  This provides some support looking at the database, since a UI alert is required when setting a card to inactive that will then update the UI.
        /// </summary>
        bool IsInactive { get; }
        #endregion

        #region property IsInstanceValid
        /// <summary>
        /// Property IsInstanceValid
        /// </summary>
        bool IsInstanceValid { get; }
        #endregion

        #region property Message
        /// <summary>
        /// Property Message
        /// </summary>
        string Message { get; set; }
        #endregion

        #region property ReceiptType
        /// <summary>
        /// Property ReceiptType: this should be used for dialogs that open prior to the underlying capture of payment card information
        /// </summary>
        Enumerations.TranzactionReceiptType ReceiptType { get; }
        #endregion

    }

    #region Enum XWebIndustry
    /// <summary>
    /// Enumeration XWebIndustry: Enumeration for industry type
    /// </summary>
    [Serializable]
    public enum XWebIndustry
    {
        /// <summary>
        /// Card-present sale. The member names are kept as written because callers may store or
        /// send them by name.
        /// </summary>
        RETAIL,

        /// <summary>
        /// Mail or telephone order entry.
        /// </summary>
        MOTO,

        /// <summary>
        /// Online entry.
        /// </summary>
        ECOMMERCE,

        /// <summary>
        /// This is only used for checking accounts.  Mark as obsolete to filter it from showing in the credit card editor
        /// </summary>
        [System.Obsolete("This is only used for checking accounts.  Mark as obsolete to filter it from showing in the credit card editor")]
        Check
    }
    #endregion

}
