/*
 * Lets a user enter a contract fee either as an amount or as a percent of a total, and keeps the
 * two in step. Setting Contract subscribes to its change notifications, loads the unallocated
 * amount as the fee and the allocated amount as the total, then derives the percent. After that,
 * changes to Amount or TotalAmount recompute Percent, and changes to Percent recompute Amount.
 * Which text box has focus decides the direction, so an edit is not overwritten by its own echo.
 * The _deferUpdates flag silences those handlers while contract values are loaded.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
	/// <summary>
	/// Interaction logic for ContractFeeAmountInput.xaml
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public partial class ContractFeeAmountInput
	{
		/// <summary>
		/// True only inside UpdateFeeDetails; while it is set, the Amount, Percent and TotalAmount
		/// change handlers return at once.
		/// </summary>
		private bool _deferUpdates;

		public ContractFeeAmountInput() {
			InitializeComponent();
		}

		public LedgerAccount Contract {
			get { return (LedgerAccount)GetValue(ContractProperty); }
			set { SetValue(ContractProperty, value); }
		}

		public static readonly DependencyProperty ContractProperty =
			DependencyProperty.Register("Contract", typeof(LedgerAccount), typeof(ContractFeeAmountInput), new FrameworkPropertyMetadata(null, OnContractChanged));

		private static void OnContractChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((ContractFeeAmountInput)d).OnContractChanged(e);
		}

		public Money TotalAmount {
			get { return (Money)GetValue(TotalAmountProperty); }
			set { SetValue(TotalAmountProperty, value); }
		}

		public static readonly DependencyProperty TotalAmountProperty =
			DependencyProperty.Register("TotalAmount", typeof(Money), typeof(ContractFeeAmountInput), new FrameworkPropertyMetadata((Money)0m, OnTotalAmountChanged, CoerceTotalAmountValue));

		private static void OnTotalAmountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((ContractFeeAmountInput)d).OnTotalAmountChanged(e);
		}

		public Money Amount {
			get { return (Money)GetValue(AmountProperty); }
			set { SetValue(AmountProperty, value); }
		}

		public static readonly DependencyProperty AmountProperty =
			DependencyProperty.Register("Amount", typeof(Money), typeof(ContractFeeAmountInput), new FrameworkPropertyMetadata((Money)0m, OnAmountChanged, CoerceAmountValue));

		private static void OnAmountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((ContractFeeAmountInput)d).OnAmountChanged(e);
		}

		public double Percent {
			get { return (double)GetValue(PercentProperty); }
			set { SetValue(PercentProperty, value); }
		}

		public static readonly DependencyProperty PercentProperty =
			DependencyProperty.Register("Percent", typeof(double), typeof(ContractFeeAmountInput), new FrameworkPropertyMetadata(0.0, OnPercentChanged, CoercePercentValue));

		private static void OnPercentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((ContractFeeAmountInput)d).OnPercentChanged(e);
		}

		public DateTime FeeDate {
			get { return (DateTime)GetValue(FeeDateProperty); }
			set { SetValue(FeeDateProperty, value); }
		}

		public static readonly DependencyProperty FeeDateProperty =
			DependencyProperty.Register("FeeDate", typeof(DateTime), typeof(ContractFeeAmountInput), new FrameworkPropertyMetadata(DateTime.Now, OnFeeDateChanged));

		private static void OnFeeDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((ContractFeeAmountInput)d).OnFeeDateChanged(e);
		}

		public bool ShowDatePicker {
			get { return (bool)GetValue(ShowDatePickerProperty); }
			set { SetValue(ShowDatePickerProperty, value); }
		}

		public static readonly DependencyProperty ShowDatePickerProperty =
			DependencyProperty.Register("ShowDatePicker", typeof(bool), typeof(ContractFeeAmountInput), new FrameworkPropertyMetadata(true));

		protected virtual void OnAmountChanged(DependencyPropertyChangedEventArgs e) {
			if (_deferUpdates) {
				return;
			}
			// While the user types in the percent box, an Amount change is an echo of
			// UpdateAmount, so recomputing the percent here would rewrite what they are typing.
			if (txtPercent.IsFocused && !txtAmount.IsFocused) {
				return;
			}
			UpdatePercentage();
		}

		/// <summary>
		/// Subscribes to the new contract, unsubscribes from the old one, then reloads the values
		/// so the control stops showing figures from the previous contract.
		/// </summary>
		protected virtual void OnContractChanged(DependencyPropertyChangedEventArgs e) {
			if (e.NewValue != null) {
				((LedgerAccount)e.NewValue).PropertyChanged += Contract_PropertyChanged;
			}
			if (e.OldValue != null) {
				((LedgerAccount)e.OldValue).PropertyChanged -= Contract_PropertyChanged;
			}
			UpdateFeeDetails();
		}

		private void UpdateFeeDetails() {
			// We don't want to recalculate the percent until we fetch the values of total and amount
			_deferUpdates = true;
			// With no contract, both Amount and TotalAmount fall to zero, and UpdatePercentage
			// then sets Percent to 0.
			Amount = Contract == null ? 0m : Contract.UnallocatedContractAmount;
			TotalAmount = Contract == null ? 0m : Contract.AllocatedAmount;
			txtAmount.Value = Amount.Amount;
			// Called explicitly because the deferral flag stops the change handlers from deriving
			// the percent themselves.
			UpdatePercentage();
			_deferUpdates = false;
		}

		private void Contract_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			// Other contract property changes are ignored; only these three names trigger a reload
			// of the fee and total.
			if (e.PropertyName == "Transactions" || e.PropertyName == "UnallocatedContractAmount" || e.PropertyName == "AllocatedAmount") {
				UpdateFeeDetails();
			}
		}

		/// <summary>
		/// Nothing is recalculated here; the fee date plays no part in the amount or percent
		/// arithmetic.
		/// </summary>
		protected virtual void OnFeeDateChanged(DependencyPropertyChangedEventArgs e) {
		}

		protected virtual void OnPercentChanged(DependencyPropertyChangedEventArgs e) {
			if (_deferUpdates) {
				return;
			}
			// Mirrors the check in OnAmountChanged: a Percent change while the amount box has
			// focus came from UpdatePercentage and must not feed back into Amount.
			if (!txtPercent.IsFocused && txtAmount.IsFocused) {
				return;
			}
			UpdateAmount();
		}

		protected virtual void OnTotalAmountChanged(DependencyPropertyChangedEventArgs e) {
			if (_deferUpdates) {
				return;
			}
			if (txtPercent.IsFocused && !txtAmount.IsFocused) {
				return;
			}
			UpdatePercentage();
		}

		private void txtAmount_TextChanged(object sender, TextChangedEventArgs e) {
			// The typed amount is the fee; text that isn't a number counts as no amount.
			Amount = txtAmount.Value == null ? new Money() : new Money((decimal)txtAmount.Value);
		}

		private static object CoerceAmountValue(DependencyObject d, object value) {
			var amountValue = (Money)value;
			// Negative amounts are replaced with new Money(), so Amount never holds a value below
			// zero.
			return amountValue < 0m ? new Money() : amountValue;
		}

		private static object CoercePercentValue(DependencyObject d, object value) {
			return value;
		}

		private static object CoerceTotalAmountValue(DependencyObject d, object value) {
			return value;
		}

		private void UpdateAmount() {
			// A zero total or a non-positive percent gives no fee, rather than a zero or negative
			// product.
			if (TotalAmount == 0m || Percent <= 0) {
				Amount = 0m;
				return;
			}

			// For example, a total of 200 at 12.5 percent gives an amount of 25.
			Amount = TotalAmount * Percent / 100;
		}

		private void UpdatePercentage() {
			// Guards the division below; a zero or negative total reports 0 percent.
			if (TotalAmount <= 0m) {
				Percent = 0;
				return;
			}
			// Computed in decimal and then converted to double, so an amount of 25 against a total
			// of 200 gives 12.5.
			Percent = (double)(Amount.Amount / TotalAmount.Amount * 100);
		}
	}
}
