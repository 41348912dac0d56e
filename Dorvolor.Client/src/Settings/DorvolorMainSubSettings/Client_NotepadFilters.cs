/*
 * Keeps per-instance notepad filter settings as WPF dependency properties: for each of eight
 * notepad contexts there is a collection of HistoryCategory and a paired DisplayAll flag that
 * defaults to true. The constructor swaps the shared default collections for fresh ones on six of
 * the contexts. The Office contact and Patient collections start as null instead, so readers must
 * handle a missing collection for those two. Each CLR property only forwards to GetValue or
 * SetValue on its registered property.
 */
using System.Windows;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ReportSettings;
using Dorvolor.Server.PresentationLayer;
using System.Collections.ObjectModel;
using System.Printing;

namespace Dorvolor.Client.Settings.DorvolorMainSubSettings
{
	/// <summary>
	/// Deriving from DependencyObject lets these values take part in WPF binding and change
	/// notification. It also ties each instance to the thread that created it, so reads and writes
	/// must happen on that thread.
	/// </summary>
	public class NotepadFilters : DependencyObject
	{
		#region Dependency Properties
		/// <summary>
		/// A null default means the Office contact filter has no collection until one is assigned,
		/// because the constructor does not set it.
		/// </summary>
		public static readonly DependencyProperty OfficeContactNotepadFilterProperty =
			DependencyProperty.Register("OfficeContactNotepadFilter", typeof(ObservableCollection<HistoryCategory>), typeof(NotepadFilters),
			new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Each of the eight collections has a bool partner registered this same way, and every
		/// partner starts as true.
		/// </summary>
		public static readonly DependencyProperty OfficeContactNotepadFilterDisplayAllProperty =
			DependencyProperty.Register("OfficeContactNotepadFilterDisplayAll", typeof(bool), typeof(NotepadFilters),
			new FrameworkPropertyMetadata(true));

		/// <summary>
		/// Like the Office contact filter, the Patient filter defaults to null and is left unset by
		/// the constructor.
		/// </summary>
		public static readonly DependencyProperty PatientNotepadFilterProperty =
			DependencyProperty.Register("PatientNotepadFilter", typeof(ObservableCollection<HistoryCategory>), typeof(NotepadFilters),
			new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty PatientNotepadFilterDisplayAllProperty =
			DependencyProperty.Register("PatientNotepadFilterDisplayAll", typeof(bool), typeof(NotepadFilters),
			new FrameworkPropertyMetadata(true));

		/// <summary>
		/// This default collection is created once, at registration, and is shared by every
		/// NotepadFilters object that has no value of its own. Adding to it through one object
		/// would show up in all of them. The constructor gives each instance its own collection for
		/// this property and the next five.
		/// </summary>
		public static readonly DependencyProperty ReferralOtherNotepadFilterProperty =
			DependencyProperty.Register("ReferralOtherNotepadFilter", typeof(ObservableCollection<HistoryCategory>), typeof(NotepadFilters),
			new FrameworkPropertyMetadata(new ObservableCollection<HistoryCategory>()));
		public static readonly DependencyProperty ReferralOtherNotepadFilterDisplayAllProperty =
			DependencyProperty.Register("ReferralOtherNotepadFilterDisplayAll", typeof (bool), typeof (NotepadFilters),
			new FrameworkPropertyMetadata(true));

		public static readonly DependencyProperty InsuranceNotepadFilterProperty =
			DependencyProperty.Register("InsuranceNotepadFilter", typeof(ObservableCollection<HistoryCategory>), typeof (NotepadFilters),
			new FrameworkPropertyMetadata(new ObservableCollection<HistoryCategory>()));
		public static readonly DependencyProperty InsuranceNotepadFilterDisplayAllProperty =
			DependencyProperty.Register("InsuranceNotepadFilterDisplayAll", typeof (bool), typeof (NotepadFilters),
			new FrameworkPropertyMetadata(true));

		public static readonly DependencyProperty ProfessionalNotepadFilterProperty =
			DependencyProperty.Register("ProfessionalNotepadFilter", typeof (ObservableCollection<HistoryCategory>), typeof (NotepadFilters),
			new FrameworkPropertyMetadata(new ObservableCollection<HistoryCategory>()));
		public static readonly DependencyProperty ProfessionalNotepadFilterDisplayAllProperty =
			DependencyProperty.Register("ProfessionalNotepadFilterDisplayAll", typeof (bool), typeof (NotepadFilters),
			new FrameworkPropertyMetadata(true));

		public static readonly DependencyProperty EmployerNotepadFilterProperty =
			DependencyProperty.Register("EmployerNotepadFilter", typeof(ObservableCollection<HistoryCategory>), typeof(NotepadFilters),
			new FrameworkPropertyMetadata(new ObservableCollection<HistoryCategory>()));
		public static readonly DependencyProperty EmployerNotepadFilterDisplayAllProperty =
			DependencyProperty.Register("EmployerNotepadFilterDisplayAll", typeof(bool), typeof(NotepadFilters),
			new FrameworkPropertyMetadata(true));

		public static readonly DependencyProperty TxChartNotepadFilterProperty =
			DependencyProperty.Register("TxChartNotepadFilter", typeof(ObservableCollection<HistoryCategory>), typeof(NotepadFilters),
			new FrameworkPropertyMetadata(new ObservableCollection<HistoryCategory>()));
		public static readonly DependencyProperty TxChartNotepadFilterDisplayAllProperty =
			DependencyProperty.Register("TxChartNotepadFilterDisplayAll", typeof(bool), typeof(NotepadFilters),
			new FrameworkPropertyMetadata(true));

		/// <summary>
		/// The Operator pair uses PropertyMetadata rather than FrameworkPropertyMetadata. With no
		/// flags passed, that makes no difference to these defaults.
		/// </summary>
		public static readonly DependencyProperty OperatorNotepadFilterProperty =
			DependencyProperty.Register("OperatorNotepadFilter", typeof(ObservableCollection<HistoryCategory>), typeof(NotepadFilters),
			new PropertyMetadata(new ObservableCollection<HistoryCategory>()));
		public static readonly DependencyProperty OperatorNotepadFilterDisplayAllProperty =
			DependencyProperty.Register("OperatorNotepadFilterDisplayAll", typeof(bool), typeof(NotepadFilters),
			new PropertyMetadata(true));
		#endregion

		/// <summary>
		/// Gives each instance its own empty collection for the six properties whose registered
		/// default is a single shared instance.
		/// </summary>
		public NotepadFilters()
		{
			// SetCurrentValue changes the value without changing its value source, so a binding
			// set on the property later or earlier stays in place. Office contact and Patient are
			// skipped and remain null.
			SetCurrentValue(ReferralOtherNotepadFilterProperty, new ObservableCollection<HistoryCategory>());
			SetCurrentValue(InsuranceNotepadFilterProperty, new ObservableCollection<HistoryCategory>());
			SetCurrentValue(ProfessionalNotepadFilterProperty, new ObservableCollection<HistoryCategory>());
			SetCurrentValue(EmployerNotepadFilterProperty, new ObservableCollection<HistoryCategory>());
			SetCurrentValue(TxChartNotepadFilterProperty, new ObservableCollection<HistoryCategory>());
			SetCurrentValue(OperatorNotepadFilterProperty, new ObservableCollection<HistoryCategory>());
		}

		#region Properties
		// Office
		public ObservableCollection<HistoryCategory> OfficeContactNotepadFilter
		{
			// The cast passes null through, so for Office contact and Patient this returns null
			// until something assigns a collection.
			get { return (ObservableCollection<HistoryCategory>)GetValue(OfficeContactNotepadFilterProperty); }
			// Assigning replaces the whole collection. Code that subscribed to the old
			// collection's CollectionChanged keeps watching the old one. Bindings and XAML call
			// SetValue directly, so any logic added to these wrappers would not run for them.
			set { SetValue(OfficeContactNotepadFilterProperty, value); }
		}

		/// <summary>
		/// Unboxes the stored flag. It never returns null, because the registered default is true.
		/// </summary>
		public bool OfficeContactNotepadFilterDisplayAll
		{
			get { return (bool)GetValue(OfficeContactNotepadFilterDisplayAllProperty); }
			set { SetValue(OfficeContactNotepadFilterDisplayAllProperty, value); }
		}

		// Patient
		public ObservableCollection<HistoryCategory> PatientNotepadFilter
		{
			get { return (ObservableCollection<HistoryCategory>)GetValue(PatientNotepadFilterProperty); }
			set { SetValue(PatientNotepadFilterProperty, value); }
		}

		public bool PatientNotepadFilterDisplayAll
		{
			get { return (bool)GetValue(PatientNotepadFilterDisplayAllProperty); }
			set { SetValue(PatientNotepadFilterDisplayAllProperty, value); }
		}

		// ReferralOther
		public ObservableCollection<HistoryCategory> ReferralOtherNotepadFilter
		{
			// Returns the collection the constructor made unless a caller replaced it. Nothing
			// validates the value, so an assigned null is stored as is.
			get { return (ObservableCollection<HistoryCategory>)GetValue(ReferralOtherNotepadFilterProperty); }
			set { SetValue(ReferralOtherNotepadFilterProperty, value); }
		}

		public bool ReferralOtherNotepadFilterDisplayAll
		{
			get { return (bool)GetValue(ReferralOtherNotepadFilterDisplayAllProperty); }
			set { SetValue(ReferralOtherNotepadFilterDisplayAllProperty, value); }
		}

		// Insurance
		public ObservableCollection<HistoryCategory> InsuranceNotepadFilter
		{
			get { return (ObservableCollection<HistoryCategory>)GetValue(InsuranceNotepadFilterProperty); }
			set { SetValue(InsuranceNotepadFilterProperty, value); }
		}

		public bool InsuranceNotepadFilterDisplayAll
		{
			get { return (bool)GetValue(InsuranceNotepadFilterDisplayAllProperty); }
			set { SetValue(InsuranceNotepadFilterDisplayAllProperty, value); }
		}

		// Professional
		public ObservableCollection<HistoryCategory> ProfessionalNotepadFilter
		{
			get { return (ObservableCollection<HistoryCategory>)GetValue(ProfessionalNotepadFilterProperty); }
			set { SetValue(ProfessionalNotepadFilterProperty, value); }
		}

		public bool ProfessionalNotepadFilterDisplayAll
		{
			get { return (bool)GetValue(ProfessionalNotepadFilterDisplayAllProperty); }
			set { SetValue(ProfessionalNotepadFilterDisplayAllProperty, value); }
		}

		// Employer
		public ObservableCollection<HistoryCategory> EmployerNotepadFilter
		{
			get { return (ObservableCollection<HistoryCategory>)GetValue(EmployerNotepadFilterProperty); }
			set { SetValue(EmployerNotepadFilterProperty, value); }
		}

		public bool EmployerNotepadFilterDisplayAll
		{
			get { return (bool)GetValue(EmployerNotepadFilterDisplayAllProperty); }
			set { SetValue(EmployerNotepadFilterDisplayAllProperty, value); }
		}

		// TxChart
		public ObservableCollection<HistoryCategory> TxChartNotepadFilter
		{
			get { return (ObservableCollection<HistoryCategory>)GetValue(TxChartNotepadFilterProperty); }
			set { SetValue(TxChartNotepadFilterProperty, value); }
		}

		public bool TxChartNotepadFilterDisplayAll
		{
			get { return (bool)GetValue(TxChartNotepadFilterDisplayAllProperty); }
			set { SetValue(TxChartNotepadFilterDisplayAllProperty, value); }
		}

		// Operator
		public ObservableCollection<HistoryCategory> OperatorNotepadFilter
		{
			get { return (ObservableCollection<HistoryCategory>)GetValue(OperatorNotepadFilterProperty); }
			set { SetValue(OperatorNotepadFilterProperty, value); }
		}

		/// <summary>
		/// The last pair follows the same pattern as the other seven.
		/// </summary>
		public bool OperatorNotepadFilterDisplayAll
		{
			get { return (bool)GetValue(OperatorNotepadFilterDisplayAllProperty); }
			set { SetValue(OperatorNotepadFilterDisplayAllProperty, value); }
		}
		#endregion
	}
}
