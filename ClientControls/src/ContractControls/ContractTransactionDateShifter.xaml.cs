using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
	/// <summary>
	/// Interaction logic for ContractTransactionDateShifter.xaml
	/// </summary>
	public partial class ContractTransactionDateShifter : OurBaseUserControl
	{
		public static readonly DependencyProperty StartDateProperty;
        private static RoutedCommand _ShiftDatesCommand = null;

		/// <summary>
		/// Notification event raised when the dates shoudl be ahifted.
		/// </summary>
		public event EventHandler<ShiftDatesEventArgs> ShiftDates;


		/// <summary>
		/// Initializes an instance of the ContractTransactionDateShifter class.
		/// </summary>
		static ContractTransactionDateShifter()
		{
			#region DependencyProperty Registration

			StartDateProperty = DependencyProperty.Register("StartDate", typeof(DateTime), typeof(ContractTransactionDateShifter), new FrameworkPropertyMetadata(DateTime.MinValue, new PropertyChangedCallback(OnStartDateChanged), null), null);

			#endregion

			#region RoutedCommand Initialization

			_ShiftDatesCommand = new RoutedCommand("ShiftDates", typeof(ContractTransactionDateShifter));

			// A class binding covers every instance, so the static handlers must find the instance
			// from the target argument.
			CommandManager.RegisterClassCommandBinding(typeof(ContractTransactionDateShifter),
					new CommandBinding(
						ShiftDatesCommand,
						OnExecuteShiftDatesCommand,
						OnQueryShiftDatesCommand));

			#endregion
		}


		/// <summary>
		/// Initializes a new instance of the ContractTransactionDateShifter class.
		/// </summary>
		public ContractTransactionDateShifter()
		{
			InitializeComponent();
			this.Loaded += new RoutedEventHandler(ContractTransactionDateShifter_Loaded);
		}



		#region Methods

		/// <summary>
		/// Handles the ShiftDatesCommand by raising the ShiftDates notification event.
		/// </summary>
		protected virtual void OnShiftDatesCommandExecute(object target, ExecutedRoutedEventArgs args)
		{
			// int.Parse throws on text that is not a whole number; the command's CanExecute
			// requires non-empty text with no validation error before this runs.
			RaiseShiftDatesEvent(this.StartDate, int.Parse(this.txtNumberOfMonths.Text));
			// Clearing the text disables the command until a new count is entered, so a single
			// entry shifts the dates once.
			this.txtNumberOfMonths.Text = string.Empty;
		}


		/// <summary>
		/// Called when the StartDate property changes.
		/// </summary>
		protected virtual void OnStartDateChanged(DependencyPropertyChangedEventArgs e)
		{

		}


		private void RaiseShiftDatesEvent(DateTime startDate, int numberOfMonths)
		{
			if (ShiftDates != null)
			{
				// No subscribers means the command does nothing beyond clearing the text.
				ShiftDates(this, new ShiftDatesEventArgs() { StartDate = startDate, MonthsToAdvance = numberOfMonths });
			}
		}
		#endregion


		#region Properties

		/// <summary>
		/// Gets or sets the start date. This is a dependency property.
		/// </summary>
		public DateTime StartDate
		{
			get { return (DateTime)GetValue(StartDateProperty); }

			set { SetValue(StartDateProperty, value); }
		}


		/// <summary>
		/// Called when the StartDate property changes.
		/// </summary>
		private static void OnStartDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ContractTransactionDateShifter target = (ContractTransactionDateShifter)d;

			target.OnStartDateChanged(e);
		}

		/// <summary>
		/// Gets the ShiftDatesCommand routed command.
		/// </summary>
		public static RoutedCommand ShiftDatesCommand
		{
			get { return _ShiftDatesCommand; }
		}

		/// <summary>
		/// Called when the CanExecute routed event for ShiftDatesCommand is raised.
		/// </summary>
		private static void OnQueryShiftDatesCommand(object target, CanExecuteRoutedEventArgs args)
		{
			// Targets that are not a shifter leave CanExecute false.
			ContractTransactionDateShifter shifter = target as ContractTransactionDateShifter;
			if (shifter == null)
			{
				return;
			}

			// DateTime.MinValue is the property's default and means no start date has been set.
			args.CanExecute = (shifter.StartDate != DateTime.MinValue && shifter.txtNumberOfMonths.Text.HasContent() && !shifter.txtNumberOfMonths.HasValidationError);
		}

		/// <summary>
		/// Called when the Executed routed event for ShiftDatesCommand is raised.
		/// </summary>
		private static void OnExecuteShiftDatesCommand(object target, ExecutedRoutedEventArgs args)
		{
			ContractTransactionDateShifter shifter = target as ContractTransactionDateShifter;
			if (shifter == null)
			{
				return;
			}

			shifter.OnShiftDatesCommandExecute(target, args);
		}

		#endregion

		#region Event Handlers

		private void ContractTransactionDateShifter_Loaded(object sender, RoutedEventArgs e)
		{
			// Focuses the month box on load so a count can be typed straight away.
			this.txtNumberOfMonths.Focus();
		}
		#endregion
	}


	#region ShiftDatesEventArgs

	/// <summary>
	/// Specifies the number of months and the starting date, from which the dates shpuld be shifted.
	/// </summary>
	public class ShiftDatesEventArgs : EventArgs
	{
		/// <summary>
		/// Number of months to shift forward; this control puts no range on it beyond what the text
		/// box allows.
		/// </summary>
		public int MonthsToAdvance { get; set; }

		public DateTime StartDate { get; set; }
	}
	#endregion
}
