/*
 * An editor for the insurance plans owned by either an insurance company or an employer. Assigning
 * InsuranceCompany or Employer replaces the read-only InsurancePlans property with that owner's
 * plan collection and hides the grid column for that kind of owner. Add and Delete are class-level
 * routed commands bound in the static constructor; their static handlers cast the target and
 * forward to protected virtual can-execute and execute methods. Adding opens a modal
 * NewInsurancePlanWindow seeded with both owners. Deleting either removes a plan or flags it
 * inactive, then refreshes a CollectionViewSource whose filter hides inactive plans.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Dorvolor.Client.Helpers;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Client.Controls.ClientControls.InsuranceControls
{
    /// <summary>
    /// Interaction logic for InsurancePlanEditor.xaml
    /// </summary>
    public partial class InsurancePlanEditor : OurBaseUserControl
    {
        /// <summary>
        /// Both command fields stay null until the static constructor creates them.
        /// </summary>
        private static RoutedCommand _addInsurancePlanCommand = null;
        private static RoutedCommand _deleteInsurancePlanCommand = null;
        
        public static readonly DependencyProperty InsuranceCompanyProperty =
            DependencyProperty.Register("InsuranceCompany", typeof(Insurance), typeof(InsurancePlanEditor),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnInsuranceCompanyChanged)));

        public static readonly DependencyProperty EmployerProperty =
            DependencyProperty.Register("Employer", typeof(Employer), typeof(InsurancePlanEditor),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnEmployerChanged)));

        public static readonly DependencyProperty InsurancePlansProperty;
        /// <summary>
        /// Writes go only through SetInsurancePlans, which the owner change hooks call.
        /// </summary>
        private static readonly DependencyPropertyKey InsurancePlansPropertyKey =
            DependencyProperty.RegisterReadOnly("InsurancePlans", typeof(TrackableCollection<InsurancePlan>), typeof(InsurancePlanEditor),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnInsurancePlansChanged)));

        /// <summary>
        /// Class command bindings apply to every InsurancePlanEditor instance, so no per-instance
        /// CommandBindings are needed.
        /// </summary>
        static InsurancePlanEditor()
        {
            InsurancePlansProperty = InsurancePlansPropertyKey.DependencyProperty;
            
            _addInsurancePlanCommand = new RoutedCommand("AddInsurancePlan", typeof(InsurancePlanEditor));
            CommandManager.RegisterClassCommandBinding(typeof(InsurancePlanEditor),
                new CommandBinding(AddInsurancePlanCommand, new ExecutedRoutedEventHandler(OnExecuteAddInsurancePlanCommand), new CanExecuteRoutedEventHandler(OnQueryAddInsurancePlanCommand)));

            _deleteInsurancePlanCommand = new RoutedCommand("DeleteInsurancePlan", typeof(InsurancePlanEditor));
            CommandManager.RegisterClassCommandBinding(typeof(InsurancePlanEditor),
                new CommandBinding(DeleteInsurancePlanCommand, new ExecutedRoutedEventHandler(OnExecuteDeleteInsurancePlanCommand), new CanExecuteRoutedEventHandler(OnQueryDeleteInsurancePlanCommand)));
        }

        public InsurancePlanEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Either owner may be null. The dialog's owner window is found by walking up the visual
        /// tree, and ShowDialog blocks until the window closes.
        /// </summary>
        protected virtual void OnAddInsurancePlanCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            NewInsurancePlanWindow win = new NewInsurancePlanWindow();
            win.InsuranceCompany = InsuranceCompany;
            win.Employer = Employer;
            win.Owner = this.FindTypedParentInVisualTree<Window>();
            win.ShowDialog();
        }

        protected virtual void OnDeleteInsurancePlanCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            // No is the default button, and any answer other than Yes aborts without touching the
            // plans.
            MessageBoxResult result = OurMessageBox.Show("Are you sure you want to delete this insurance plan?", "Confirm delete.", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, Window.GetWindow(this));
            if (result != MessageBoxResult.Yes)
            {
                return;
            }
            
            // A plan with Id 0 is removed from InsurancePlans outright. Any other plan stays in
            // the collection and is only flagged IsInactive, which the view filter then hides.
            InsurancePlan plan = lstPlans.SelectedItem as InsurancePlan;
            if (plan.Id == 0)
            {
                InsurancePlans.Remove(plan);
            }
            else
            {
                plan.IsInactive = true;
            }
            // A collection view does not re-run its filter when an item's property changes, so
            // without this refresh an inactivated plan would stay visible.
            RefreshPlanView();
        }

        protected virtual void OnEmployerChanged(DependencyPropertyChangedEventArgs e)
        {
            // lstPlans is null until InitializeComponent connects it, so a change arriving earlier
            // skips the column toggle.
            if (lstPlans != null)
            {
                lstPlans.Columns[1].Visible = Employer == null;
            }
            // Whichever owner changed last decides the plans. For example, after setting
            // InsuranceCompany and then Employer, the Employer's plans show; if Employer is later
            // set to null, InsurancePlans becomes null even though InsuranceCompany is still set.
            SetInsurancePlans(Employer == null ? null : Employer.InsurancePlans);
        }

        protected virtual void OnInsuranceCompanyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (lstPlans != null)
            {
                // Column 0 is visible only while no InsuranceCompany is set.
                lstPlans.Columns[0].Visible = InsuranceCompany == null;
            }
            SetInsurancePlans(InsuranceCompany == null ? null : InsuranceCompany.InsurancePlans);
        }

        protected virtual void OnInsurancePlansChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// An item that is not an InsurancePlan leaves e.Accepted at its incoming value.
        /// </summary>
        private void InsurancePlanViewSource_Filter(object sender, FilterEventArgs e)
        {
            InsurancePlan plan = e.Item as InsurancePlan;
            if (plan == null)
            {
                return;
            }

            e.Accepted = !plan.IsInactive;
        }

        /// <summary>
        /// Adding is enabled once either owner is set.
        /// </summary>
        protected virtual bool CanAddInsurancePlanCommandExecute(CanExecuteRoutedEventArgs args)
        {
            if (InsuranceCompany == null && Employer == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Delete needs a selected row; before InitializeComponent, lstPlans is null, so the
        /// command stays disabled.
        /// </summary>
        protected virtual bool CanDeleteInsurancePlanCommandExecute(CanExecuteRoutedEventArgs args)
        {
            if (lstPlans == null || lstPlans.SelectedItem == null)
            {
                return false;
            }

            return true;
        }

        private void RefreshPlanView()
        {
            // FindResource throws when the key is missing, so the null check only covers a
            // resource of another type.
            CollectionViewSource insuranceViewSource = this.FindResource("InsurancePlanViewSource") as CollectionViewSource;

            if (insuranceViewSource == null)
            {
                return;
            }

            // View is null until the source has a collection to wrap; in that case there is
            // nothing to refresh.
            if (insuranceViewSource.View == null)
            {
                return;
            }
            insuranceViewSource.View.Refresh();
        }

        public static RoutedCommand AddInsurancePlanCommand
        {
            get { return _addInsurancePlanCommand; }
        }

        /// <summary>
        /// For a target that is not an InsurancePlanEditor, CanExecute stays at its default of
        /// false.
        /// </summary>
        private static void OnQueryAddInsurancePlanCommand(object target, CanExecuteRoutedEventArgs args)
        {
            InsurancePlanEditor ctrl = target as InsurancePlanEditor;
            if (ctrl == null)
            {
                return;
            }
            args.CanExecute = ctrl.CanAddInsurancePlanCommandExecute(args);
        }

        private static void OnExecuteAddInsurancePlanCommand(object target, ExecutedRoutedEventArgs args)
        {
            InsurancePlanEditor ctrl = target as InsurancePlanEditor;
            if (ctrl == null)
            {
                return;
            }
            ctrl.OnAddInsurancePlanCommandExecute(target, args);
        }

        public static RoutedCommand DeleteInsurancePlanCommand
        {
            get { return _deleteInsurancePlanCommand; }
        }

        private static void OnQueryDeleteInsurancePlanCommand(object target, CanExecuteRoutedEventArgs args)
        {
            InsurancePlanEditor ctrl = target as InsurancePlanEditor;
            if (ctrl == null)
            {
                return;
            }
            args.CanExecute = ctrl.CanDeleteInsurancePlanCommandExecute(args);
        }

        private static void OnExecuteDeleteInsurancePlanCommand(object target, ExecutedRoutedEventArgs args)
        {
            InsurancePlanEditor ctrl = target as InsurancePlanEditor;
            if (ctrl == null)
            {
                return;
            }
            ctrl.OnDeleteInsurancePlanCommandExecute(target, args);
        }

        public Insurance InsuranceCompany
        {
            get { return (Insurance)GetValue(InsuranceCompanyProperty); }
            set { SetValue(InsuranceCompanyProperty, value); }
        }

        private static void OnInsuranceCompanyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InsurancePlanEditor)d).OnInsuranceCompanyChanged(e);
        }

        public Employer Employer
        {
            get { return (Employer)GetValue(EmployerProperty); }
            set { SetValue(EmployerProperty, value); }
        }

        private static void OnEmployerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InsurancePlanEditor)d).OnEmployerChanged(e);
        }

        /// <summary>
        /// Callers can only read this value; it is the same collection object held by the current
        /// owner, so removals here also remove the plan from that owner's collection.
        /// </summary>
        public TrackableCollection<InsurancePlan> InsurancePlans
        {
            get { return (TrackableCollection<InsurancePlan>)GetValue(InsurancePlansProperty); }
        }

        /// <summary>
        /// Protected, so subclasses can replace the plan collection through the read-only key.
        /// </summary>
        protected void SetInsurancePlans(TrackableCollection<InsurancePlan> value)
        {
            SetValue(InsurancePlansPropertyKey, value);
        }

        private static void OnInsurancePlansChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InsurancePlanEditor)d).OnInsurancePlansChanged(e);
        }
        
    }
}
