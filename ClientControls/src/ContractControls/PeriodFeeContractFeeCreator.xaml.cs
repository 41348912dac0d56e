using System;
using System.Data.Objects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
	/// <summary>
	/// Interaction logic for PeriodFeeContractFeeCreator.xaml
	/// </summary>
	public partial class PeriodFeeContractFeeCreator : ContractFeeCreatorBase
	{
		#region Fields

		private bool _hasControlBeenLoaded = false;

		#endregion

		#region Constructor

		public PeriodFeeContractFeeCreator()
		{
			this.InitializeComponent();
			// The Loaded handler does nothing. Initial state comes from UpdateUserInputState and
			// from the contract change callbacks.
			this.Loaded += new RoutedEventHandler( PeriodFeeContractFeeCreator_Loaded );

			this.UpdateUserInputState();
		}

		#endregion

		// This method is invoked when the FeeDateProperty changes.
		protected virtual void OnFeeDateChanged( DependencyPropertyChangedEventArgs e )
		{
			this.UpdateSummaryMessage();
		}

		#region Control Events

		private void CboInterval_SelectionChanged( object sender, SelectionChangedEventArgs e )
		{
			this.UpdateSummaryMessage();
		}

		private void ChkApplyRemainderToLastPayment_CheckChanged( object sender, RoutedEventArgs e )
		{
			this.UpdateSummaryMessage();
		}

		private void PeriodFeeContractFeeCreator_Loaded( object sender, RoutedEventArgs e )
		{
		}

		private void TxtAmount_TextChanged( object sender, TextChangedEventArgs e )
		{
			this.UpdateSummaryMessage();
		}

		private void TxtFeeCount_TextChanged( object sender, TextChangedEventArgs e )
		{
			this.UpdateSummaryMessage();
		}

		private void TxtTotalAmount_TextChanged( object sender, TextChangedEventArgs e )
		{
			this.UpdateSummaryMessage();
		}

		#endregion

		#region Base Class Overrides

		protected override bool CanCreateContractFeeCommandExecute()
		{
			//Validation
			if ( this.Contract == null )
				return false;

			// The Has* flags are only refreshed by UpdateUserInputState, so they are recalculated
			// here before being read.
			UpdateUserInputState();

			//if we have amount and feecount, it's valid
			if ( this.HasAmount && this.HasFeeCount )
				return true;

			//if we have total and feecount - it's valid
			if ( HasTotal && HasFeeCount )
				return true;

			//if we have the total and the amount, it's valid, unless total < amount. 
			if ( HasTotal && HasAmount &&
				( decimal ) this.txtTotalAmount.Value >= ( decimal ) this.txtAmount.Value )
				return true;
			
			return false;

		}

		protected override void OnContractChanged( DependencyPropertyChangedEventArgs e )
		{
			base.OnContractChanged( e );

			// The start date is set before the total so that the summary refresh triggered by
			// FeeDate sees current values. The flags are then refreshed for the command's
			// CanExecute.
			this.SetFeeStartDate();

			this.SetTotalAmount();

			this.UpdateUserInputState();
		}

		protected override void OnTransactionsChanged()
		{
			base.OnTransactionsChanged();

			this.SetFeeStartDate();

			this.SetTotalAmount();

			this.UpdateUserInputState();
		}

		protected override void OnCreateContractFeeCommandExecute( object target, ExecutedRoutedEventArgs args )
		{
			base.OnCreateContractFeeCommandExecute( target, args );

			if ( this.Contract == null )
				return;

			// This refreshes the flags so the branch chosen below matches the current text box
			// values. The checks run in the same order as in CanCreateContractFeeCommandExecute.
			UpdateUserInputState();

			if ( HasAmount && HasFeeCount )
				CreateFeesByFeeAmountAndFeeCount();
			else if ( HasTotal && HasFeeCount )
				CreateFeesByTotalAmountAndFeeCount();
			else if ( HasTotal && HasAmount )
				CreateFeesByTotalAmountAndFeeAmount();

			// Clearing the inputs refills the total from the contract's unallocated amount.
			// Recomputing the start date afterwards dates the next run one month after the fees
			// just added.
			ClearAmounts();
			SetFeeStartDate();
		}

		#endregion

		private void ClearAmounts()
		{
			this.txtAmount.Text = txtFeeCount.Text = txtTotalAmount.Text = string.Empty;
			SetTotalAmount();
		}

		#region Create Methods

		private void CreateFeesByFeeAmountAndFeeCount()
		{
			int interval = GetMonthInterval();
			int feeCount = ( int ) txtFeeCount.Value;
			Money amount = ( decimal ) txtAmount.Value;

			// All fees from one run are added inside a single change scope. The using block ends
			// that scope even if an add throws partway through.
			using ( Contract.BeginChangeTransactions() )
			{
				for ( int i = 0; i < feeCount; i++ )
				{
					// Each date is computed from FeeDate rather than from the previous fee's date,
					// so a clamped month end does not drift. For example, a Jan 31 start gives Feb
					// 28 (or 29), then Mar 31, not Mar 28.
					DateTime feedate = this.FeeDate.AddMonths( i*interval );
					LedgerTransaction fee = CreatePeriodFee( Contract, amount, feedate );
					this.Contract.AddTransaction( fee );
				}
			}
		}

		private void CreateFeesByTotalAmountAndFeeAmount()
		{
			int interval = GetMonthInterval();

			Money totalAmount = ( decimal ) txtTotalAmount.Value;
			Money feeAmount = ( decimal ) txtAmount.Value;

			// The cast truncates toward zero, giving the count of whole fees. For example, a total
			// of 100 with a fee of 30 gives 3.
			int feeCount = ( int ) ( totalAmount.Amount/feeAmount.Amount );

			bool hasRemainder = ( totalAmount.Amount%feeAmount.Amount ) != 0;
			Money remainder = hasRemainder ? totalAmount.Amount%feeAmount.Amount : 0;

			// If the remainder is not folded into the last fee, it becomes one extra, smaller fee.
			// For example, 100 with fees of 30 gives 3 fees of 30 and a fourth of 10 when
			// unchecked. When checked, it gives 30, 30 and 40.
			feeCount += ( hasRemainder && !chkApplyRemainderToLastPayment.IsChecked.Value ) ? 1 : 0;

			Money lastFeeAmount = 0;

			// Whichever branch applies, lastFeeAmount is only used for the fee at index feeCount -
			// 1.
			if ( hasRemainder && chkApplyRemainderToLastPayment.IsChecked.Value )
				lastFeeAmount = feeAmount + remainder;
			else if ( hasRemainder && !chkApplyRemainderToLastPayment.IsChecked.Value )
				lastFeeAmount = remainder;
			else
				lastFeeAmount = feeAmount;

			using ( Contract.BeginChangeTransactions() )
			{
				for ( int i = 0; i < feeCount; i++ )
				{
					DateTime feedate = this.FeeDate.AddMonths( i * interval );
					Money amount = 0;

					if ( i == feeCount - 1 )
					{
						amount = lastFeeAmount;
					}
					else
					{
						amount = feeAmount;
					}

					Contract.AddTransaction( CreatePeriodFee( Contract, amount, feedate ) );
				}
			}
		}

		private void CreateFeesByTotalAmountAndFeeCount()
		{
			int interval = GetMonthInterval();
			int feeCount = ( int ) txtFeeCount.Value;
			Money totalAmount = ( decimal ) txtTotalAmount.Value;

			Money feeAmount = ( totalAmount.Amount ) / ( ( decimal ) ( int ) txtFeeCount.Value );

			using ( Contract.BeginChangeTransactions() )
			{
				for ( int i = 0; i < feeCount; i++ )
				{
					DateTime feedate = this.FeeDate.AddMonths( i * interval );
					Money amount = 0;

					if ( i == feeCount - 1 ) // On last install, use the total minus previous installments to avoid rounding errors.
					{
						// The running total has already had every earlier installment subtracted,
						// so the last fee takes whatever is left. For example, 100 over 3 gives
						// two fees of 100/3 and a last fee that brings the sum back to exactly
						// 100.
						amount = totalAmount;                             // We are assuming that the last installment is not less than any other instalment, normally we should not have to work about this, unless
					}                                                       // the initial amount was set to something really small, which is also a problem. If this turns out to be the case, we will probably want to 
					else                                                    // write some code that ensures all installments are equal before creating the actual fees, evening out any remaining amounts.
					{
						amount = feeAmount;
					}

					Contract.AddTransaction( CreatePeriodFee( Contract, amount, feedate  ) );

					// This must run after the fee is added. The last iteration relies on
					// totalAmount holding only what the earlier installments have not covered.
					totalAmount -= amount;
				}
			}

		}

		private LedgerTransaction CreatePeriodFee( LedgerAccount Contract, Money feeAmount, DateTime feeDate )
		{
			return new LedgerTransaction
			{
				Amount = feeAmount,
				IsCharge = true,				
				ContractFeeType = TreatmentFeeType.PeriodFee,
				Date = feeDate,
				Description = Messages.InstallmentDue,
				IsDeleted = false,
				Type = TransactionType.ContractCharge
			};
		}
		#endregion

		private int GetMonthInterval()
		{
			// These indexes must follow the order of the combo box items. UpdateSummaryMessage
			// repeats the same mapping, so the two must change together.
			if ( cboInterval.SelectedIndex == 0 ) //monthly
				return 1;
			else if ( cboInterval.SelectedIndex == 1 ) //Quarterly
				return 3;
			else if ( cboInterval.SelectedIndex == 2 ) //SemiAnnually
				return 6;
			else if ( cboInterval.SelectedIndex == 3 ) //Yearly
				return 12;
			else
				throw new InvalidOperationException( "Interval not defined" );
		}

		/// <summary>
		/// Determines the Fee Date that we should use. This is typically the month after the most recent Payment Plan Payment, or if no Payment Plan Payment exists, the month after the date of the most 
		/// recent Initial Contract Fee. If no Initial Contract Fee exists, then the fee date defaults to today's date.
		/// </summary>
		private void SetFeeStartDate()
		{
			if ( this.Contract == null )
			{
				this.FeeDate = DateTime.Now.Date;
				return;
			}

			if ( this.Contract.PeriodFees.Count > 0 ) //NOTE: This Fee Date is one month after the most recent Payment Plan Payment. This is much closer to actual billing business process.
			{
				// The next start is always one month after the latest existing fee's date,
				// whichever spacing is selected. Only the date part is kept.
				FeeDate = this.Contract.PeriodFees.Max( tran => tran.Date.Date ).AddMonths(1);
				return;
			}
			else if ( this.Contract.InitialFees.Count > 0 ) //NOTE: This branch should not typically be used. If no Payment Plan Payment exist, this will assume that the first monthly installment due 
															// is precisely one month after the most recent Contract Fee date, which may not be the case if the patient paid early, or if the Initial Contract Fee was up-sold or entered late. 
			{
				FeeDate = this.Contract.InitialFees.Max( tran => tran.Date.Date ).AddMonths(1);
				return;
			}

			FeeDate = DateTime.Now.Date;
		}

		/// <summary>
		/// Sets the Total Amount textbox. 
		/// </summary>
		private void SetTotalAmount()
		{
			// A zero or negative unallocated amount shows as 0, which leaves HasTotal false.
			txtTotalAmount.Value = this.Contract == null
								? 0
								: this.Contract.UnallocatedContractAmount > 0 ? this.Contract.UnallocatedContractAmount.Amount : 0;
		}

		/// <summary>
		/// Build the summary message to display to the user.
		/// </summary>
		private void UpdateSummaryMessage()
		{
			// TextChanged and SelectionChanged can fire while InitializeComponent is still
			// building the controls, before every named element exists.
			if ( txtTotalAmount == null || this.cboInterval == null )
				return;

			string summaryMessage = string.Empty;
			UpdateUserInputState();

			// When both amount and count are given, the total is implied by them, so its box is
			// disabled.
			txtTotalAmount.IsEnabled = ( !HasAmount || !HasFeeCount );
			chkApplyRemainderToLastPayment.Visibility = Visibility.Hidden;

			
			Money totalAmount = HasTotal ? ( decimal ) txtTotalAmount.Value : 0;
			Money feeAmount = HasAmount ? ( decimal ) txtAmount.Value : 0;
			int feeCount = HasFeeCount ? ( int ) txtFeeCount.Value : 0;

			bool singleFee = ( feeCount == 1 );
			int interval = 0;

			// With one fee, the interval is irrelevant. In that case interval stays 0 and the
			// single-fee wording is used.
			if ( singleFee )
				summaryMessage = this.FindResource( "BaseSummaryStringSingle" ) as string;
			else if ( this.cboInterval.SelectedIndex == 0 ) //monthly
			{
				interval = 1;
				summaryMessage = this.FindResource( "BaseSummaryStringMonthly" ) as string;
			}
			else if ( this.cboInterval.SelectedIndex == 1 ) //Quarterly
			{
				interval = 3;
				summaryMessage = this.FindResource( "BaseSummaryStringQuarterly" ) as string;
			}
			else if ( this.cboInterval.SelectedIndex == 2 ) //SemiAnnually
			{
				interval = 6;
				summaryMessage = this.FindResource( "BaseSummaryStringSemiAnnually" ) as string;
			}
			else if ( this.cboInterval.SelectedIndex == 3 ) //Yearly
			{
				interval = 12;
				summaryMessage = this.FindResource( "BaseSummaryStringYearly" ) as string;
			}

			if ( HasAmount && HasFeeCount ) 
			{
				txtSummary.Text = singleFee ? string.Format( summaryMessage , feeAmount.ToString(), FeeDate.ToShortDateString() ) : string.Format( summaryMessage, feeCount, feeAmount, FeeDate.ToShortDateString() );
			}
			else if ( HasAmount && HasTotal && feeAmount <= totalAmount ) //  feeamount specified as well as total amount
			{
				feeCount = ( int ) ( totalAmount.Amount / feeAmount.Amount );
				txtSummary.Text = feeCount == 1 ? string.Format( this.FindResource( "BaseSummaryStringSingle" ) as string, feeAmount.ToString(), FeeDate.ToShortDateString() ) : string.Format( summaryMessage, feeCount, feeAmount, FeeDate.ToShortDateString() );
				// The remainder check box is only shown when the total does not divide evenly by
				// the fee. Creation still reads its checked state either way.
				bool hasRemainder = ( totalAmount.Amount % feeAmount.Amount ) != 0;
				Money remainder = ( totalAmount.Amount % feeAmount.Amount );
				chkApplyRemainderToLastPayment.Visibility = hasRemainder ? Visibility.Visible : Visibility.Hidden;

				if ( hasRemainder )
					txtSummary.Text += ( chkApplyRemainderToLastPayment.IsChecked.Value ? "  " + string.Format( this.FindResource( "RemainderAppendedToLastPaymentString" ) as string, remainder.ToString() ) : "  " + string.Format( this.FindResource( "RemainderAdditionalPaymentString" ) as string, remainder.ToString(), FeeDate.AddMonths( interval * feeCount ).ToShortDateString() ) );
			}
			else if ( HasTotal && HasFeeCount ) //  no feeamount specified
			{
				// This is the plain quotient shown for display. Creation gives the final fee
				// whatever is left, so that fee can differ slightly from the others.
				feeAmount = ( totalAmount.Amount / ( decimal ) feeCount );
				txtSummary.Text = feeCount == 1 ? string.Format( this.FindResource( "BaseSummaryStringSingle" ) as string, feeAmount.ToString(), FeeDate.ToShortDateString() ) : string.Format( summaryMessage, feeCount, feeAmount, FeeDate.ToShortDateString() );
			}
			else
			{
				txtSummary.Text = string.Empty;
			}

		}

		#region User Input State Calculation

		/// <summary>
		/// Updates the state of the user input values whenever they are changed. HasAmount, HasTotal, and HasFeeCount properties are updated via this method call.
		/// </summary>
		private void UpdateUserInputState()
		{
			//we have a fee amount, fee count and total amount
			SetHasAmount( ( txtAmount != null ) && !txtAmount.HasParsingError && !txtAmount.HasValidationError && txtAmount.Value != null &&
						( decimal ) txtAmount.Value > 0);
			SetHasFeeCount( ( txtFeeCount != null ) && !txtFeeCount.HasParsingError && !txtFeeCount.HasValidationError && txtFeeCount.Value != null &&
						( int ) txtFeeCount.Value > 0 );
			SetHasTotal( ( txtTotalAmount != null ) && !txtTotalAmount.HasParsingError && !txtTotalAmount.HasValidationError && txtTotalAmount.Value != null && 
						( decimal ) txtTotalAmount.Value > 0 );
		}

		//we must have fee count - either by specifying fee amount and fee count, or total amount and fee count
		public bool HasFeeCount
		{
			get { return ( bool ) GetValue( HasFeeCountProperty ); }
		}
		protected void SetHasFeeCount( bool value )
		{
			SetValue( HasFeeCountPropertyKey, value );
		}
		private static readonly DependencyPropertyKey HasFeeCountPropertyKey =
			DependencyProperty.RegisterReadOnly( "HasFeeCount", typeof( bool ), typeof( PeriodFeeContractFeeCreator ),
				new FrameworkPropertyMetadata( false ) );
		public static readonly DependencyProperty HasFeeCountProperty = HasFeeCountPropertyKey.DependencyProperty;

		//we must have total - either by specifying fee count and total amount, or total amount and fee amount, where total amount > fee amount
		public bool HasTotal
		{
			get { return ( bool ) GetValue( HasTotalProperty ); }
		}
		protected void SetHasTotal( bool value )
		{
			SetValue( HasTotalPropertyKey, value );
		}
		private static readonly DependencyPropertyKey HasTotalPropertyKey =
			DependencyProperty.RegisterReadOnly( "HasTotal", typeof( bool ), typeof( PeriodFeeContractFeeCreator ),
				new FrameworkPropertyMetadata( false ) );
		public static readonly DependencyProperty HasTotalProperty = HasTotalPropertyKey.DependencyProperty;

		//We must have amount - either by specifying feecount and amount, or amount and total, where amount < total.
		public bool HasAmount
		{
			get { return ( bool ) GetValue( HasAmountProperty ); }
		}
		protected void SetHasAmount( bool value )
		{
			SetValue( HasAmountPropertyKey, value );
		}
		private static readonly DependencyPropertyKey HasAmountPropertyKey =
			DependencyProperty.RegisterReadOnly( "HasAmount", typeof( bool ), typeof( PeriodFeeContractFeeCreator ),
				new FrameworkPropertyMetadata( false ) );
		public static readonly DependencyProperty HasAmountProperty = HasAmountPropertyKey.DependencyProperty;

		#endregion

		#region FeeDate Dependency Property

		public DateTime FeeDate
		{
			get { return ( DateTime ) GetValue( FeeDateProperty ); }
			set { SetValue( FeeDateProperty, value ); }
		}

		public static readonly DependencyProperty FeeDateProperty =
			DependencyProperty.Register( "FeeDate", typeof( DateTime ), typeof( PeriodFeeContractFeeCreator ),
				new FrameworkPropertyMetadata( DateTime.Now, OnFeeDateChanged ) );

		private static void OnFeeDateChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			( ( PeriodFeeContractFeeCreator ) d ).OnFeeDateChanged( e );
		}
		#endregion
	}
}
