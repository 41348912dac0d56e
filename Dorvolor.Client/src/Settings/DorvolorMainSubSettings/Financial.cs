/*
 * Holds financial settings as WPF dependency properties on a DependencyObject, each value stored
 * and read through GetValue and SetValue rather than a backing field. Each property pairs a static
 * field, registered once when the type is first used, with a CLR wrapper that casts the stored
 * object back to its declared type. A property never set on an instance returns its metadata
 * default. Because the class derives from DependencyObject, its properties must be read and
 * written on the thread that created the instance.
 */
using System;
using System.Windows;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Settings.DorvolorMainSubSettings
{
    public class Financial : DependencyObject
    {
        /// <summary>
        /// Registered with a default of ContractSummaryDetailMode.Normal; the name string must stay
        /// equal to the wrapper's name, because XAML and binding locate the dependency property
        /// through it.
        /// </summary>
        public static readonly DependencyProperty ContractSummaryViewModeProperty = DependencyProperty.Register("ContractSummaryViewMode",
            typeof(ContractSummaryDetailMode), typeof(Financial), new PropertyMetadata(ContractSummaryDetailMode.Normal));

        public ContractSummaryDetailMode ContractSummaryViewMode
        {
            // The cast cannot meet a wrong type, because SetValue rejects anything that is not a
            // ContractSummaryDetailMode with an ArgumentException.
            get { return (ContractSummaryDetailMode)GetValue(ContractSummaryViewModeProperty); }
            set { SetValue(ContractSummaryViewModeProperty, value); }
        }


        /// <summary>
        /// Defaults to true, so an instance on which this was never set reads true.
        /// </summary>
        public static readonly DependencyProperty WarnOnUnfinalizedTransactionReportProperty = DependencyProperty.Register("WarnOnUnfinalizedTransactionReport",
            typeof(bool), typeof(Financial), new PropertyMetadata(true));

        /// <summary>
        /// Warn On Unfinalized Transaction Report
        /// </summary>
        public bool WarnOnUnfinalizedTransactionReport
        {
            get { return (bool)GetValue(WarnOnUnfinalizedTransactionReportProperty); }
            set { SetValue(WarnOnUnfinalizedTransactionReportProperty, value); }
        }


        /// <summary>
        /// Also defaults to true and keeps that value until a local value is stored with SetValue.
        /// </summary>
        public static readonly DependencyProperty ShowReceiptAfterPostingProperty = DependencyProperty.Register("ShowReceiptAfterPosting",
           typeof(bool), typeof(Financial), new PropertyMetadata(true));

        /// <summary>
        /// Show Receipt After Posting.
        /// </summary>
        public bool ShowReceiptAfterPosting
        {
            get { return (bool)GetValue(ShowReceiptAfterPostingProperty); }
            set { SetValue(ShowReceiptAfterPostingProperty, value); }
        }


        /// <summary>
        /// Registered with a default of 1, so GetValue returns 1 on any instance where no value was
        /// set.
        /// </summary>
        public static readonly DependencyProperty ReceiptHistoryCategoryIdProperty = DependencyProperty.Register("ReceiptHistoryCategoryId",
           typeof(int), typeof(Financial), new PropertyMetadata(1));

        /// <summary>
        /// Obsolete makes the compiler warn only where the CLR wrapper is used; GetValue or
        /// SetValue with ReceiptHistoryCategoryIdProperty raises no warning.
        /// </summary>
        [Obsolete("Saves practice wide within the history category editor")]
        /// <summary>
        /// Defult selection for receipts printed by an office
        /// </summary>
        public int ReceiptHistoryCategoryId
        {
            get { return (int)GetValue(ReceiptHistoryCategoryIdProperty); }
            set { SetValue(ReceiptHistoryCategoryIdProperty, value); }
        }

        /// <summary>
        /// Defaults to false, unlike the two receipt flags above, which default to true.
        /// </summary>
        public static readonly DependencyProperty ShowBalanceOnReceiptProperty = DependencyProperty.Register("ShowBalanceOnReceipt",
           typeof(bool), typeof(Financial), new PropertyMetadata(false));

        /// <summary>
        /// Default value for the "Show balance information on receipt" when you create a new receipt
        /// </summary>
        public bool ShowBalanceOnReceipt
        {
            get { return (bool)GetValue(ShowBalanceOnReceiptProperty); }
            set { SetValue(ShowBalanceOnReceiptProperty, value); }
        }

        /// <summary>
        /// Defaults to 0, so callers see 0 rather than null when no office has been stored.
        /// </summary>
        public static readonly DependencyProperty LastFinalizeReportOfficeProperty =
            DependencyProperty.Register("LastFinalizeReportOffice", typeof(int), typeof(Financial), new PropertyMetadata(0));

        /// <summary>
        /// This is the last selected office chosen when attempting to bulk finalize balance reports
        /// </summary>
        public int LastFinalizeReportOffice
        {
            get { return (int)GetValue(LastFinalizeReportOfficeProperty); }
            set { SetValue(LastFinalizeReportOfficeProperty, value); }
        }

        /// <summary>
        /// No default is given, so the effective value is the default of Nullable&lt;int&gt;, which
        /// is null; an unset id and a stored id can be told apart.
        /// </summary>
        public static readonly DependencyProperty DefaultContractLateFeeIdProperty = DependencyProperty.Register("DefaultContractLateFeeId", typeof(Nullable<int>), typeof(Financial), new PropertyMetadata());
        public Nullable<int> DefaultContractLateFeeId
        {
            // Unboxing to Nullable<int> accepts both a boxed int and null, so the null default
            // reads back without error.
            get { return (Nullable<int>)GetValue(DefaultContractLateFeeIdProperty); }
            set { SetValue(DefaultContractLateFeeIdProperty, value); }
        }

        public static readonly DependencyProperty DefaultMiscChargeLateFeeIdProperty = DependencyProperty.Register("DefaultMiscChargeLateFeeId", typeof(Nullable<int>), typeof(Financial), new PropertyMetadata());
        public Nullable<int> DefaultMiscChargeLateFeeId
        {
            get { return (Nullable<int>)GetValue(DefaultMiscChargeLateFeeIdProperty); }
            set { SetValue(DefaultMiscChargeLateFeeIdProperty, value); }
        }

        public static readonly DependencyProperty AllowDuplicateInsuranceDetailsProperty =
            DependencyProperty.Register("AllowDuplicateInsuranceDetails", typeof(bool), typeof(Financial), new PropertyMetadata(false));

        public bool AllowDuplicateInsuranceDetails
        {
            get { return (bool)GetValue(AllowDuplicateInsuranceDetailsProperty); }
            set { SetValue(AllowDuplicateInsuranceDetailsProperty, value); }
        }

        /// <summary>
        /// A plain int defaulting to 0, so unlike the nullable late fee ids, an unset subgroup
        /// cannot be told apart from a stored 0.
        /// </summary>
        public static readonly DependencyProperty DefaultPostLateFeeSubgroupIdProperty = DependencyProperty.Register("DefaultPostLateFeeSubgroupId", typeof(int), typeof(Financial), new PropertyMetadata(0));
        public int DefaultPostLateFeeSubgroupId
        {
            get { return (int)GetValue(DefaultPostLateFeeSubgroupIdProperty); }
            set { SetValue(DefaultPostLateFeeSubgroupIdProperty, value); }
        }

        /// <summary>
        /// Defaults to 7; no validation callback is registered, so the setter accepts any int,
        /// including zero or negative values.
        /// </summary>
        public static readonly DependencyProperty VancoHistoryDefaultTimeFrameProperty = DependencyProperty.Register("VancoHistoryDefaultTimeFrame", typeof(int), typeof(Financial), new PropertyMetadata(7));
        public int VancoHistoryDefaultTimeFrame
        {
            get { return (int)GetValue(VancoHistoryDefaultTimeFrameProperty); }
            set { SetValue(VancoHistoryDefaultTimeFrameProperty, value); }
        }

        public static readonly DependencyProperty HideLastPostedReceiptProperty = DependencyProperty.Register("HideLastPostedReceipt", typeof(bool), typeof(Financial), new PropertyMetadata(false));
        public bool HideLastPostedReceipt
        {
            get { return (bool)GetValue(HideLastPostedReceiptProperty); }
            set { SetValue(HideLastPostedReceiptProperty, value); }
        }
    }
}
