/*
 * Builds one contract template fee line, given either as a fixed amount or as a percentage and
 * typed by the TreatmentFeeType dependency property, and hands it to subscribers of
 * ContractTemplateDetailCreated. The static constructor registers the dependency properties and a
 * class-wide binding that routes AddTemplateDetailCommand to a checking query and to an execute
 * handler on the target instance. Changing TreatmentFeeType switches between the contract start
 * editors and the adjustment editors, and it loads the adjustment choices from XML when Adjustment
 * is chosen. The amount and percent boxes exclude each other, and the query's checks guard the
 * parsing that the execute handler does.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.EventArguments;
using Dorvolor.DataTypes.ExtensionMethods;
using System.Xml;
using Dorvolor.DataTypes.Enumerations;
using static Dorvolor.Client.Globals;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls {
    /// <summary>
    /// Interaction logic for ContractTemplateSingleFeeCreator.xaml
    /// </summary>
    public partial class ContractTemplateSingleFeeCreator : BaseContractTemplateControl
        {

        #region Class Variables

        /// <summary>
        /// Shared by all instances and built once, on the first read of DaysOfMonth.
        /// </summary>
        private static List<string> _dayStrings;
        /// <summary>
        /// While this stays null, every switch to Adjustment runs LoadContractFeeAdjustments again.
        /// </summary>
        private List<GenericDbItem> _adjustments;
    

        #endregion

        #region Construction/Initialization

        static ContractTemplateSingleFeeCreator() {
            // The defaults are fee type InitialFee, start editors shown, adjustment editors hidden
            // and StartOnContractStartDate false; only the fee type has a change callback.
            TreatmentFeeTypeProperty = DependencyProperty.Register("TreatmentFeeType", typeof(TreatmentFeeType),
                                                                   typeof(ContractTemplateSingleFeeCreator), new FrameworkPropertyMetadata(TreatmentFeeType.InitialFee, OnTreatmentFeeTypeChanged));
            ShowContractStartEditorsProperty = DependencyProperty.Register("ShowContractStartEditors", typeof(bool),
                                                                           typeof(ContractTemplateSingleFeeCreator), new FrameworkPropertyMetadata(true));
            ShowAdjustmentEditorsProperty = DependencyProperty.Register("ShowAdjustmentEditors", typeof(bool),
                                                                        typeof(ContractTemplateSingleFeeCreator), new FrameworkPropertyMetadata(false));
            StartOnContractStartDateProperty = DependencyProperty.Register("StartOnContractStartDate", typeof(bool),
                                                                           typeof(ContractTemplateSingleFeeCreator), new FrameworkPropertyMetadata(false));
            _addTemplateDetailCommand = null;
            // The command must exist before the binding below reads it through
            // AddTemplateDetailCommand.
            _addTemplateDetailCommand = new RoutedCommand("AddTemplateDetail", typeof(ContractTemplateSingleFeeCreator));
            CommandManager.RegisterClassCommandBinding(typeof(ContractTemplateSingleFeeCreator), new CommandBinding(AddTemplateDetailCommand, OnExecuteAddTemplateDetailCommand, OnQueryAddTemplateDetailCommand));

        }

        public ContractTemplateSingleFeeCreator() {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public static List<string> DaysOfMonth {
            get {
                if (_dayStrings == null) {
                    CreateDayStrings();
                }
                return _dayStrings;
            }
        }

        #endregion

        #region Events

        public event EventHandler<CreateContractTemplateDetailEventArgs> ContractTemplateDetailCreated;
        /// <summary>
        /// Amount takes priority over percent. The percent box holds a whole-number percentage that
        /// is stored as a fraction rounded to four places, so "33.333" becomes 0.3333.
        /// </summary>
        protected virtual void OnAddTemplateDetailCommandExecute(object target, ExecutedRoutedEventArgs args) {
            var templateDetail = new ContractTemplateDetail();
            if (!txtAmount.HasValidationError && txtAmount.Text.HasContent()) {
                templateDetail.Amount = (Money)double.Parse(txtAmount.Text);
            } else if (!txtPercent.HasValidationError && txtPercent.Text.HasContent()) {
                templateDetail.Percent = (float)Math.Round(double.Parse(txtPercent.Text)/100, 4);
            }

            // The month offset and day index are set only for a dynamic due date while the start
            // editors are shown; otherwise they keep their defaults.
            if (ShowContractStartEditors && (rbnDynamicDueDate.IsChecked.GetValueOrDefault() && rbnDynamicDueDate.IsChecked.HasValue)) {
                templateDetail.MonthOffset = int.Parse(txtMonths.Text);
                templateDetail.DayOfMonth = cboDayOfMonth.SelectedIndex;
            }
            templateDetail.TreatmentFeeTypeId = TreatmentFeeType;

            switch (TreatmentFeeType) {
                case TreatmentFeeType.Adjustment:
                    // The query requires a selection whenever the adjustment editors are shown,
                    // and a change to Adjustment turns them on, so the selected item is read here
                    // without a check.
                    GenericDbItem adjustmentItem = cboAdjustment.SelectedItem as GenericDbItem;
                    templateDetail.Description = adjustmentItem.Name;
                    templateDetail.TreatmentAdjustmentId = adjustmentItem.Id;
                    break;
                case TreatmentFeeType.InitialFee:
                    templateDetail.Description = Messages.InitialFee;
                    break;
                case TreatmentFeeType.RetentionFee:
                    templateDetail.Description = Messages.RetentionFee;
                    break;
                // A period fee gets no description here.
                case TreatmentFeeType.PeriodFee:
                    break; 
            }

            // The inputs are reset before the event is raised, so the query fails until new input
            // is entered.
            txtAmount.Text = txtPercent.Text = string.Empty;
            cboAdjustment.SelectedItem = null;
            RaiseContractTemplateDetailCreated(templateDetail);
        }

        /// <summary>
        /// The two editor sets are always set to opposite values, and adjustment choices are loaded
        /// only when Adjustment first needs them.
        /// </summary>
        protected virtual void OnTreatmentFeeTypeChanged(DependencyPropertyChangedEventArgs e) {
            ShowContractStartEditors = (TreatmentFeeType != TreatmentFeeType.Adjustment);
            ShowAdjustmentEditors= (TreatmentFeeType == TreatmentFeeType.Adjustment);
            if (TreatmentFeeType == TreatmentFeeType.Adjustment && _adjustments == null) {
                LoadContractFeeAdjustments();
            }
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Clearing the other box raises its own TextChanged with empty text, which does nothing,
        /// so the two handlers do not call each other in a loop.
        /// </summary>
        private void txtAmount_TextChanged(object sender, TextChangedEventArgs e) {
            if (txtAmount.Text.HasContent() && !txtAmount.HasValidationError) {
                txtPercent.Text = string.Empty;
            }
        }

        private void txtPercent_TextChanged(object sender, TextChangedEventArgs e) {
            if (txtPercent.Text.HasContent() && !txtPercent.HasValidationError) {
                txtAmount.Text = string.Empty;
            }
        }

        #endregion

        #region Deterministic Functions

        /// <summary>
        /// Adds the ordinal strings for 1 through 31 and then puts the Auto entry at the front.
        /// That gives 32 entries, in which each day's index equals its day number and index 0 is
        /// Auto.
        /// </summary>
        private static void CreateDayStrings() {
            var days = 31; //No day month has more than 31 days.
            var currentDay = 1;
            _dayStrings = new List<string>(days);
            // Times runs the lambda once per day, and the captured counter supplies the day
            // number.
            days.Times(day => {
                                 _dayStrings.Add(currentDay.ToOridinalString());
                                 currentDay++;
                             });

            _dayStrings.Insert(0, Messages.Auto);
        }
        

        /// <summary>
        /// Requires exactly one of amount or percent, valid due-date inputs when a dynamic due date
        /// is used, an adjustment when those editors are shown, and a percent within MaxPercent.
        /// </summary>
        private bool CanAddTemplateCommandExecute() {
            if (MaxPercent == 0) {
                // You can't mix percentages (that is, the combination of single and multiple fee creators
                return false;
            }

            if (txtAmount.HasValidationError || txtPercent.HasValidationError) {
                return false;
            }
            if (!(txtPercent.Text.HasContent() || txtAmount.Text.HasContent())) {
                return false;
            }
            if (txtAmount.Text.HasContent() && txtPercent.Text.HasContent()) {
                return false;
            }
            if (ShowContractStartEditors) {
                if (rbnDynamicDueDate.IsChecked.GetValueOrDefault() && rbnDynamicDueDate.IsChecked.HasValue) {
                    // The months box must have content and no validation error before int.Parse
                    // runs in the execute handler.
                    if (txtMonths.HasValidationError || !txtMonths.Text.HasContent() || !(cboDayOfMonth.SelectedItem != null)) {
                        return false;
                    }
                }
            }            
            if (ShowAdjustmentEditors && cboAdjustment.SelectedItem == null) {
                return false;
            }
            // The typed value is a whole percentage compared as a fraction: "50" gives 0.5, which
            // must not exceed MaxPercent.
            if (txtPercent.Text.HasContent() && double.Parse(txtPercent.Text)/100 > MaxPercent) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each child of the root element must contain a traid, parsed as an int, and a traDescr.
        /// The items become the source of the ContractAdjustmentViewSource resource.
        /// </summary>
        private void LoadContractFeeAdjustments() {
            if (!(Data.ContractFeeAdjustmentXml.HasContent())) {
                return;
            }

            var items = new List<GenericDbItem>();

            var doc = new XmlDocument();
            // With no resolver, external references in the XML are not fetched while it loads.
            doc.XmlResolver = null;
            doc.LoadXml(Data.ContractFeeAdjustmentXml);

            if (doc.DocumentElement == null) {
                return;
            }
            foreach (XmlNode node in doc.DocumentElement.ChildNodes) {
                items.Add(new GenericDbItem {Id = int.Parse(node["traid"].InnerText), Name = node["traDescr"].InnerText});
            }

            var contractAdjustmentViewSource = (CollectionViewSource)FindResource("ContractAdjustmentViewSource");
            if (contractAdjustmentViewSource != null) contractAdjustmentViewSource.Source = items;
        }

        private void RaiseContractTemplateDetailCreated(ContractTemplateDetail templateDetail) {
            // The single detail is wrapped in a one-item list, so both fee creators raise the same
            // event argument shape.
            if (ContractTemplateDetailCreated == null) {
                return;
            }
            ContractTemplateDetailCreated(this, new CreateContractTemplateDetailEventArgs { CreatedContractTemplateDetails = new List<ContractTemplateDetail>() { templateDetail }
                    });
        }
        #endregion

        #region Dependency Properties

        public TreatmentFeeType TreatmentFeeType {
            get { return (TreatmentFeeType) GetValue(TreatmentFeeTypeProperty); }
            set { SetValue(TreatmentFeeTypeProperty, value); }
        }

        /// <summary>
        /// Forwards the property callback to the virtual instance method, which derived classes may
        /// override.
        /// </summary>
        private static void OnTreatmentFeeTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((ContractTemplateSingleFeeCreator) d).OnTreatmentFeeTypeChanged(e);
        }

        public bool ShowContractStartEditors {
            get { return (bool) GetValue(ShowContractStartEditorsProperty); }
            set { SetValue(ShowContractStartEditorsProperty, value); }
        }

        public bool ShowAdjustmentEditors {
            get { return (bool) GetValue(ShowAdjustmentEditorsProperty); }
            set { SetValue(ShowAdjustmentEditorsProperty, value); }
        }

        public bool StartOnContractStartDate {
            get { return (bool) GetValue(StartOnContractStartDateProperty); }
            set { SetValue(StartOnContractStartDateProperty, value); }
        }

        public static readonly DependencyProperty TreatmentFeeTypeProperty;
        public static readonly DependencyProperty ShowContractStartEditorsProperty;
        public static readonly DependencyProperty ShowAdjustmentEditorsProperty;
        public static readonly DependencyProperty StartOnContractStartDateProperty;
        #endregion

        #region Commands

        public static RoutedCommand AddTemplateDetailCommand { get { return _addTemplateDetailCommand; } }
        private static RoutedCommand _addTemplateDetailCommand;

        /// <summary>
        /// A target that is not this control leaves CanExecute unset.
        /// </summary>
        private static void OnQueryAddTemplateDetailCommand(object target, CanExecuteRoutedEventArgs args) {
            var control = target as ContractTemplateSingleFeeCreator;
            if (control == null) {
                return;
            }

            args.CanExecute = control.CanAddTemplateCommandExecute();
        }

        private static void OnExecuteAddTemplateDetailCommand(object target, ExecutedRoutedEventArgs args) {
            var control = target as ContractTemplateSingleFeeCreator;
            if (control == null) {
                return;
            }

            control.OnAddTemplateDetailCommandExecute(target, args);
        }

        #endregion


    }
}
