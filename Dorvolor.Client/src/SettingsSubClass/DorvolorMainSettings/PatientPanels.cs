using System;
using System.Collections.Generic;
using Dorvolor.DataTypes;
using System.Windows;
using System.Collections.ObjectModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.SettingsSubClass.DorvolorMainSettings
{
    /// <summary>
    /// Settings witht the different patient panels visibility, position and opened status.
    /// </summary>
    public class PatientPanels : DependencyObject
    {
        #region Property Definition

        #region AlertPanel

        #region AlertPanelPosition

        /// <summary>
        /// Alert panel position
        /// </summary>
        public int AlertPanelPosition
        {
            // Positions are plain ints with no range check or coerce callback, so any value can be
            // stored, including negatives and one already held by another panel. Reads and writes
            // go through the dependency property system, so they must run on the thread that
            // created this object.
            get { return (int)GetValue(AlertPanelPositionProperty); }
            set { SetValue(AlertPanelPositionProperty, value); }
        }

        /// <summary>
        /// Alert panel position dependancy property
        /// </summary>
        public static readonly DependencyProperty AlertPanelPositionProperty = DependencyProperty.Register ("AlertPanelPosition", typeof (int), typeof (PatientPanels), new PropertyMetadata (1));
        #endregion

        #region AlertPanelVisible

        /// <summary>
        /// Alert panel visible
        /// </summary>
        public bool AlertPanelVisible
        {
            // Defaults to visible. The alert, notepad, appointment and correspondence panels start
            // shown; the other panels start hidden.
            get { return (bool)GetValue(AlertPanelVisibleProperty); }
            set { SetValue(AlertPanelVisibleProperty, value); }
        }

        /// <summary>
        /// Alert panel visible dependancy property
        /// </summary>
        public static readonly DependencyProperty AlertPanelVisibleProperty = DependencyProperty.Register ("AlertPanelVisible", typeof (bool), typeof (PatientPanels), new PropertyMetadata (true));
        #endregion

        #endregion


        #region FinancialInfoPanel

        #region FinancialInfoPanelPosition

        /// <summary>
        /// Financial Info panel position
        /// </summary>
        public int FinancialInfoPanelPosition
        {
            // Default is 0, the same as the transaction panel.
            get { return (int)GetValue(FinancialInfoPanelPositionProperty); }
            set { SetValue(FinancialInfoPanelPositionProperty, value); }
        }

        /// <summary>
        /// Financial Info panel position dependancy property
        /// </summary>
        public static readonly DependencyProperty FinancialInfoPanelPositionProperty = DependencyProperty.Register ("FinancialInfoPanelPosition", typeof (int), typeof (PatientPanels), new PropertyMetadata (0));        
        #endregion

        #region FinancialInfoPanelVisible

        /// <summary>
        /// Financial Info panel visible
        /// </summary>
        public bool FinancialInfoPanelVisible
        {
            // Hidden by default.
            get { return (bool)GetValue(FinancialInfoPanelVisibleProperty); }
            set { SetValue(FinancialInfoPanelVisibleProperty, value); }
        }

        /// <summary>
        /// Financial Info panel visible dependancy property
        /// </summary>
        public static readonly DependencyProperty FinancialInfoPanelVisibleProperty = DependencyProperty.Register ("FinancialInfoPanelVisible", typeof (bool), typeof (PatientPanels), new PropertyMetadata (false));
        #endregion

        #endregion

        
        #region TransactionPanel

        #region TransactionPanelPosition

        /// <summary>
        /// Transaction panel position
        /// </summary>
        public int TransactionPanelPosition
        {
            // Default is 0, the same as the financial info panel.
            get { return (int)GetValue(TransactionPanelPositionProperty); }
            set { SetValue(TransactionPanelPositionProperty, value); }
        }

        /// <summary>
        /// Transaction panel position dependancy property
        /// </summary>
        public static readonly DependencyProperty TransactionPanelPositionProperty = DependencyProperty.Register ("TransactionPanelPosition", typeof (int), typeof (PatientPanels), new PropertyMetadata (0));
        #endregion

        #region TransactionPanelVisible

        /// <summary>
        /// Transaction panel visible
        /// </summary>
        public bool TransactionPanelVisible
        {
            // Hidden by default.
            get { return (bool)GetValue(TransactionPanelVisibleProperty); }
            set { SetValue(TransactionPanelVisibleProperty, value); }
        }

        /// <summary>
        /// Transaction panel visible dependancy property
        /// </summary>
        public static readonly DependencyProperty TransactionPanelVisibleProperty = DependencyProperty.Register ("TransactionPanelVisible", typeof (bool), typeof (PatientPanels), new PropertyMetadata (false));
        #endregion

        #endregion


        #region NotepadPanel

        #region NotepadPanelPosition

        /// <summary>
        /// Notepad panel position
        /// </summary>
        public int NotepadPanelPosition
        {
            // Default is 1, the same as the alert, appointment, correspondence, findings,
            // milestones and family panels.
            get { return (int)GetValue(NotepadPanelPositionProperty); }
            set { SetValue(NotepadPanelPositionProperty, value); }
        }

        /// <summary>
        /// Notepad panel position dependancy property
        /// </summary>
        public static readonly DependencyProperty NotepadPanelPositionProperty = DependencyProperty.Register ("NotepadPanelPosition", typeof (int), typeof (PatientPanels), new PropertyMetadata (1));
        #endregion

        #region NotepadPanelVisible

        /// <summary>
        /// Notepad panel visible
        /// </summary>
        public bool NotepadPanelVisible
        {
            // Visible by default.
            get { return (bool)GetValue(NotepadPanelVisibleProperty); }
            set { SetValue(NotepadPanelVisibleProperty, value); }
        }

        /// <summary>
        /// Notepad panel visible dependancy property
        /// </summary>
        public static readonly DependencyProperty NotepadPanelVisibleProperty = DependencyProperty.Register ("NotepadPanelVisible", typeof (bool), typeof (PatientPanels), new PropertyMetadata (true));
        #endregion

        #endregion


        #region AppointmentPanel

        #region AppointmentPanelPosition

        /// <summary>
        /// Appointment panel position
        /// </summary>
        public int AppointmentPanelPosition
        {
            // Default is 1 and shares that value with other panels. The stored number alone does
            // not decide the order between them.
            get { return (int)GetValue(AppointmentPanelPositionProperty); }
            set { SetValue(AppointmentPanelPositionProperty, value); }
        }

        /// <summary>
        /// Appointment panel position dependancy property
        /// </summary>
        public static readonly DependencyProperty AppointmentPanelPositionProperty = DependencyProperty.Register ("AppointmentPanelPosition", typeof (int), typeof (PatientPanels), new PropertyMetadata (1));
        #endregion

        #region AppointmentPanelVisible

        /// <summary>
        /// Appointment panel visible
        /// </summary>
        public bool AppointmentPanelVisible
        {
            // Visible by default.
            get { return (bool)GetValue(AppointmentPanelVisibleProperty); }
            set { SetValue(AppointmentPanelVisibleProperty, value); }
        }

        /// <summary>
        /// Appointment panel visible dependancy property
        /// </summary>
        public static readonly DependencyProperty AppointmentPanelVisibleProperty = DependencyProperty.Register ("AppointmentPanelVisible", typeof (bool), typeof (PatientPanels), new PropertyMetadata (true));
        #endregion

        #endregion


        #region CorrespondencePanel

        #region CorrespondencePanelPosition

        /// <summary>
        /// Correspondence panel position
        /// </summary>
        public int CorrespondencePanelPosition
        {
            // Default is 1, with the same ties as the other panels that default to 1.
            get { return (int)GetValue(CorrespondencePanelPositionProperty); }
            set { SetValue(CorrespondencePanelPositionProperty, value); }
        }

        /// <summary>
        /// Correspondence panel position dependancy property
        /// </summary>
        public static readonly DependencyProperty CorrespondencePanelPositionProperty = DependencyProperty.Register ("CorrespondencePanelPosition", typeof (int), typeof (PatientPanels), new PropertyMetadata (1));
        #endregion

        #region CorrespondencePanelVisible

        /// <summary>
        /// Correspondence panel visible
        /// </summary>
        public bool CorrespondencePanelVisible
        {
            // Visible by default.
            get { return (bool)GetValue(CorrespondencePanelVisibleProperty); }
            set { SetValue(CorrespondencePanelVisibleProperty, value); }
        }

        /// <summary>
        /// Correspondence panel visible dependancy property
        /// </summary>
        public static readonly DependencyProperty CorrespondencePanelVisibleProperty = DependencyProperty.Register ("CorrespondencePanelVisible", typeof (bool), typeof (PatientPanels), new PropertyMetadata (true));
        #endregion

        #endregion


        #region FindingsPanel

        #region FindingsPanelPosition

        /// <summary>
        /// Findings panel position
        /// </summary>
        public int FindingsPanelPosition
        {
            // Default is 1.
            get { return (int)GetValue(FindingsPanelPositionProperty); }
            set { SetValue(FindingsPanelPositionProperty, value); }
        }

        /// <summary>
        /// Findings panel position dependancy property
        /// </summary>
        public static readonly DependencyProperty FindingsPanelPositionProperty = DependencyProperty.Register ("FindingsPanelPosition", typeof (int), typeof (PatientPanels), new PropertyMetadata (1));
        #endregion

        #region FindingsPanelVisible

        /// <summary>
        /// Findings panel visible
        /// </summary>
        public bool FindingsPanelVisible
        {
            // Hidden by default.
            get { return (bool)GetValue(FindingsPanelVisibleProperty); }
            set { SetValue(FindingsPanelVisibleProperty, value); }
        }

        /// <summary>
        /// Findings panel visible dependancy property
        /// </summary>
        public static readonly DependencyProperty FindingsPanelVisibleProperty = DependencyProperty.Register ("FindingsPanelVisible", typeof (bool), typeof (PatientPanels), new PropertyMetadata (false));        
        #endregion

        #endregion


        #region MilestonesPanel

        #region MilestonesPanelPosition

        /// <summary>
        /// Milestones panel position
        /// </summary>
        public int MilestonesPanelPosition
        {
            // Default is 1.
            get { return (int)GetValue(MilestonesPanelPositionProperty); }
            set { SetValue(MilestonesPanelPositionProperty, value); }
        }

        /// <summary>
        /// Milestones panel position dependancy property
        /// </summary>
        public static readonly DependencyProperty MilestonesPanelPositionProperty = DependencyProperty.Register ("MilestonesPanelPosition", typeof (int), typeof (PatientPanels), new PropertyMetadata (1));
        #endregion

        #region MilestonesPanelVisible

        /// <summary>
        /// Milestones panel visible
        /// </summary>
        public bool MilestonesPanelVisible
        {
            // Hidden by default.
            get { return (bool)GetValue(MilestonesPanelVisibleProperty); }
            set { SetValue(MilestonesPanelVisibleProperty, value); }
        }

        /// <summary>
        /// Milestones panel visible dependancy property
        /// </summary>
        public static readonly DependencyProperty MilestonesPanelVisibleProperty = DependencyProperty.Register ("MilestonesPanelVisible", typeof (bool), typeof (PatientPanels), new PropertyMetadata (false));
        #endregion

        #endregion


        #region FamilyPanel

        #region FamilyPanelPosition

        /// <summary>
        /// Family panel position
        /// </summary>
        public int FamilyPanelPosition
        {
            // Default is 1.
            get { return (int)GetValue(FamilyPanelPositionProperty); }
            set { SetValue(FamilyPanelPositionProperty, value); }
        }

        /// <summary>
        /// Family panel position dependancy property
        /// </summary>
        public static readonly DependencyProperty FamilyPanelPositionProperty = DependencyProperty.Register ("FamilyPanelPosition", typeof (int), typeof (PatientPanels), new PropertyMetadata (1));
        #endregion

        #region FamilyPanelVisible

        /// <summary>
        /// Family panel visible
        /// </summary>
        public bool FamilyPanelVisible
        {
            // Hidden by default.
            get { return (bool)GetValue(FamilyPanelVisibleProperty); }
            set { SetValue(FamilyPanelVisibleProperty, value); }
        }

        /// <summary>
        /// Family panel visible dependancy property
        /// </summary>
        public static readonly DependencyProperty FamilyPanelVisibleProperty = DependencyProperty.Register ("FamilyPanelVisible", typeof (bool), typeof (PatientPanels), new PropertyMetadata (false));
        #endregion

        #endregion


        #region AnimatePatientPanels

        /// <summary>
        /// Animate patient panels in the file view
        /// </summary>
        public bool AnimatePatientPanels
        {
            // Defaults to true, so panels animate unless the user turns it off.
            get { return (bool)GetValue(AnimatePatientPanelsProperty); }
            set { SetValue(AnimatePatientPanelsProperty, value); }
        }

        /// <summary>
        /// AnimatePatientPanels Dependency Property.
        /// </summary>
        public static readonly DependencyProperty AnimatePatientPanelsProperty = DependencyProperty.Register ("AnimatePatientPanels", typeof (bool), typeof (PatientPanels), new PropertyMetadata (true));
        #endregion


        #region CollapsedPanelAlignment

        /// <summary>
        /// The Patient panels collapsed alignment
        /// </summary>
        public CollaspedPatientPanelAlignment CollapsedPanelAlignment
        {
            // Default is Right. The enum type name is spelled as it is declared and must be used
            // exactly that way.
            get { return (CollaspedPatientPanelAlignment)GetValue(CollapsedPanelAlignmentProperty); }
            set { SetValue(CollapsedPanelAlignmentProperty, value); }
        }

        /// <summary>
        /// CollapsedPanelAlignment Dependency Property.
        /// </summary>
        public static readonly DependencyProperty CollapsedPanelAlignmentProperty =
                DependencyProperty.Register ("CollapsedPanelAlignment", typeof (CollaspedPatientPanelAlignment), typeof (PatientPanels), new PropertyMetadata (CollaspedPatientPanelAlignment.Right));
        #endregion


        #region NotepadFilterDisplayAll


        /// <summary>
        /// Flag to indicate that the notepad filter has been set to display all (blank notepad filter)
        /// </summary>
        [Obsolete("This setting has been moved to NotepadFilters Class")]
        public bool NotepadFilterDisplayAll
        {
            // Kept so stored settings that still carry this value can be read. Defaults to true,
            // meaning a blank filter shows everything.
            get { return (bool)GetValue(NotepadFilterDisplayAllProperty); }
            set { SetValue(NotepadFilterDisplayAllProperty, value); }
        }

        /// <summary>
        /// NotepadFilterDisplayAll Dependency Property.
        /// </summary>
        public static readonly DependencyProperty NotepadFilterDisplayAllProperty = DependencyProperty.Register ("NotepadFilterDisplayAll", typeof (bool), typeof (PatientPanels), new FrameworkPropertyMetadata (true));

        #endregion


        #region NotepadFilter


        /// <summary>
        /// The notepad last used notepad filter 
        /// </summary>
        [Obsolete("This setting has been moved to NotepadFilters Class")]
        public List<HistoryCategory> NotepadFilter
        {
            // The default List comes from the property metadata. Until a value is set, every
            // PatientPanels reads that same List object, so items added to it in place appear on
            // all of them.
            get { return (List<HistoryCategory>)GetValue(NotepadFilterProperty); }
            set { SetValue(NotepadFilterProperty, value); }
        }

        /// <summary>
        /// NotepadFilter Dependency Property.
        /// </summary>
        public static readonly DependencyProperty NotepadFilterProperty = DependencyProperty.Register ("NotepadFilter", typeof (List<HistoryCategory>), typeof (PatientPanels), new FrameworkPropertyMetadata (new List<HistoryCategory> ()));
                
 
        #endregion


        #region CorrespondenceHistoryFilterDisplayAll


        /// <summary>
        /// Flag to indicate that the Correspondence History filter has been set to display all (blank Notepad Category filter)
        /// </summary>
        public bool CorrespondenceHistoryFilterDisplayAll
        {
            // When true, the correspondence history shows all categories and
            // CorrespondenceHistoryFilter is treated as blank. Defaults to true, so a fresh
            // instance shows everything.
            get { return (bool)GetValue(CorrespondenceHistoryFilterDisplayAllProperty); }
            set { SetValue(CorrespondenceHistoryFilterDisplayAllProperty, value); }
        }

        /// <summary>
        /// CorrespondenceHistoryFilterDisplayAll Dependency Property.
        /// </summary>
        public static readonly DependencyProperty CorrespondenceHistoryFilterDisplayAllProperty =
                DependencyProperty.Register ("CorrespondenceHistoryFilterDisplayAll", typeof (bool), typeof (PatientPanels), new FrameworkPropertyMetadata (true));

        #endregion


        #region CorrespondenceHistoryFilter


        /// <summary>
        /// The Correspondence History filter 
        /// </summary>
        public ObservableCollection<HistoryCategory> CorrespondenceHistoryFilter
        {
            // The default ObservableCollection is a single object created once in the metadata and
            // returned by every PatientPanels that has not set its own value. Changing it in place
            // therefore affects all such instances. Assigning a new collection raises a dependency
            // property change, but item changes only raise the collection's own events.
            get { return (ObservableCollection<HistoryCategory>)GetValue(CorrespondenceHistoryFilterProperty); }
            set { SetValue(CorrespondenceHistoryFilterProperty, value); }
        }

        /// <summary>
        /// CorrespondenceHistoryFilter Dependency Property.
        /// </summary>
        public static readonly DependencyProperty CorrespondenceHistoryFilterProperty =
                DependencyProperty.Register (
                    "CorrespondenceHistoryFilter",
                    typeof (ObservableCollection<HistoryCategory>),
                    typeof (PatientPanels),
                    new FrameworkPropertyMetadata (new ObservableCollection<HistoryCategory> ()));


        #endregion


        #endregion // Property Definitions


    }
}
