/*
 * A serializable base for report settings, with change notification for bindings. The KnownType
 * list names the concrete settings types that may travel in a member declared as ReportSettings,
 * so the data contract serializer can rebuild them. Update copies a report's descriptive fields
 * in, routing the file name through an overridable hook. Clone copies every writable public
 * property by reflection into a new instance of the runtime type, then gives the copy its own
 * subgroup response dictionary. The subgroup fields hang together: switching subgroups to allowed
 * resets the ID, name and responses.
 */
namespace Dorvolor.DataTypes.ReportSettings
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.Attributes;
    using Dorvolor.DataTypes.DataModel;
    using Dorvolor.DataTypes.Enumerations;

    /// <summary>
    /// Report generating options
    /// </summary>
    [Serializable]
    [KnownType(typeof(AppointmentHistorySettings))]
    [KnownType(typeof(StatusCountSettings))]
    [KnownType(typeof(OverDueTasksSettings))]
    [KnownType(typeof(CreditCardSettings))]
    [KnownType(typeof(CanadianInsuranceSettings3077))]
    [KnownType(typeof(MonthEndSettings))]
    [KnownType(typeof(AppointmentDaySheetSettings))]
    [KnownType(typeof(MorningMeetingSettings))]
    [KnownType(typeof(ApptCard1115Settings))]
    [KnownType(typeof(ReportWithDateSettings))]
    [KnownType(typeof(KeptProceduresSettings))]
    [KnownType(typeof(TransactionReportSettings))]
    [KnownType(typeof(ReportWithTwoDatesSettings))]
    [KnownType(typeof(ArrivalLogSettings))]
    [KnownType(typeof(ApptCardFullSheetSettings))]
    [KnownType(typeof(ReportChangeSettings))]
    [KnownType(typeof(StatementSettings))]
    [KnownType(typeof(ReferralsSettings))]
    [KnownType(typeof(FinancialHistorySettings))]
    [KnownType(typeof(TransactionSummarySettings))]
    [KnownType(typeof(ReceiptSettings))]
    [KnownType(typeof(PatientInfoSettings))]
    [KnownType(typeof(ProcedureAnalysisSettings))]
    [KnownType(typeof(InsuranceSettings))]
    [KnownType(typeof(TimeclockSettings))]
    [KnownType(typeof(ADA2006Settings))]
    [KnownType(typeof(QuickLabelSettings))]
    [KnownType(typeof(OpenInsuranceSettings))]
    [KnownType(typeof(AppointmentCardType))]
    [KnownType(typeof(OpenInsuranceReportType))]
    [KnownType(typeof(ScheduledInsuranceReportType))]
    [KnownType(typeof(ScheduledInsuranceSettings))]
    [KnownType(typeof(DoctorOfficeSettings))]
    [KnownType(typeof(PaymentScheduleSettings))]
    [KnownType(typeof(ReceiptType))]
    [KnownType(typeof(ChargeAndReceiptSettings))]
    [KnownType(typeof(ProjectedIncomeSettings))]
    [KnownType(typeof(DebandAnalysisSettings))]
    [KnownType(typeof(TrayCoverSettings))]
    [KnownType(typeof(ProposalScheduleSettings))]
    [KnownType(typeof(GeneralPatientSettings))]
    [KnownType(typeof(CanadianInsuranceSettings))]
    [KnownType(typeof(TaskListSettings))]
    [KnownType(typeof(TrayCoverSinglePatientSettings))]
    [KnownType(typeof(TimeclockDailySettings))]
    [KnownType(typeof(AutoReceiptSettings))]
    [KnownType(typeof(ProfessionalListSettings))]
    [KnownType(typeof(RecallSettings))]
    [KnownType(typeof(StatementGartelixRaceSettings))]
    [KnownType(typeof(CustomLabelSettings))]
    [KnownType(typeof(ProposedContractsSettings))]
    [KnownType(typeof(DoctorOfficeTwoDatesSettings))]
    [KnownType(typeof(PrePaidReceiptsSettings))]
    [KnownType(typeof(StartsAndExamsSettings))]
    [KnownType(typeof(ApplianceTrackingBackDateSettings))]
    [DataContract]
    [KnownType(typeof(LedgerSettings))]
    [KnownType(typeof(ApplianceTrackingSettings))]
    [KnownType(typeof(FilteredAppointmentSettings))]
    [KnownType(typeof(TwoDatesWithPhaseSettings))]
    [KnownType(typeof(PatientByProfessionalSettings))]
    [KnownType(typeof(ADA2012Settings))]
    [KnownType(typeof(DoctorOfficeAsstTwoDatesSettings))]
    [KnownType(typeof(ProcedureLengthSummarySettings))]
    [KnownType(typeof(CanadianInsuranceSettings3131))]
    [KnownType(typeof(SuperReportSettings3144))]
    [KnownType(typeof(ExceedsLengthSettings))]
    [KnownType(typeof(Statement3254Settings))]
    [KnownType(typeof(PatientFindingSettings))]
    [KnownType(typeof(DoctorOfficeWithDateSettings))]
    [KnownType(typeof(AppointmentDaySheetSettings3253))]
    [KnownType(typeof(ReceiptsByDateSettings))]
    [KnownType(typeof(ApptCard3235Settings))]
    [KnownType(typeof(ApptCard1054Settings))]
    [KnownType(typeof(RevenueAnalysisSettings))]
    [KnownType(typeof(DoctorTimeSettings))]
    [KnownType(typeof(ContractTotalSettings))]
    [KnownType(typeof(CanadianPreAuth3131Settings))]
    [KnownType(typeof(MorningMeetingSettings1366))]
    [KnownType(typeof(ScheduledProcedureAnalysisSettings))]
    [KnownType(typeof(StatusChangesSettings))]
    [KnownType(typeof(ProjectedIncomeSettings3208))]
    [KnownType(typeof(ApptCard3379Settings))]
    [KnownType(typeof(ReceiptSettings3131))]
    [KnownType(typeof(TransactionsByTypeSettings))]
    [KnownType(typeof(StatementSettings3317))]
    [KnownType(typeof(BulkPaymentSettings))]
    [KnownType(typeof(ReferralsByPatientSettings))]
    [KnownType(typeof(ApptCard3396Settings))]
    [KnownType(typeof(ApptCard3362))]
    [KnownType(typeof(MorningMeeting1224Settings))]
    [KnownType(typeof(MorningMeetingSettings2390))]
    [KnownType(typeof(TCReport2390Settings))]
    [KnownType(typeof(ApptCard3096Settings))]
    [KnownType(typeof(PracticeMonitor2865Settings))]
    [KnownType(typeof(ApplianceTrackingSummarySettings))]
    [KnownType(typeof(ApptCard2765Settings))]
    [KnownType(typeof(ApptCard1795Settings))]
    [KnownType(typeof(ApptCard2899Settings))]
    [KnownType(typeof(ReceiptSettings2899))]
    [KnownType(typeof(ReceiptSettings1795))]
    [KnownType(typeof(ReceiptSettings3317))]
    [KnownType(typeof(StatementSettings3437))]
    [KnownType(typeof(ProcedureSummaryByYearSettings))]
    [KnownType(typeof(TreatmentProgressSettings))]
    [KnownType(typeof(ApptCard2417Settings))]
    public class ReportSettings: INotifyPropertyChanged
    {
        #region Data members

        // Serialized as a field rather than through IsSubgroupAllowed, so deserialization restores
        // the flag without running that setter's subgroup reset.
        [IgnoreParameterForDataCall]
        [DataMember]
        public bool _isSubgroupAllowed;

        // Has no DataMember of its own; it is serialized through the SubgroupId property, which
        // carries the attribute.
        int _subgroupId;

        /// <summary>
        /// Subgroup responses
        /// </summary>
        [DataMember]
        protected Dictionary<int, string> _subgroupResponses;

        /// <summary>
        /// Last run date
        /// </summary>
        [DataMember]
        protected DateTime _lastRun;

        /// <summary>
        /// True if the options are expanded
        /// </summary>
        [DataMember]
        protected bool _isOptionsExpanded;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ReportSettings()
        {
            // Local time at construction; Clone and deserialization overwrite it with the source's
            // value.
            _lastRun = DateTime.Now;
            _isOptionsExpanded = true;
            // Starts non-null so callers can add responses without a null check; Clone still
            // guards against a null set later through the property.
            _subgroupResponses = new Dictionary<int, string>();
        }

        #endregion

        #region Property change events
        // Raised only by setters that call NotifyPropertyChanged; Subtitle, SubgroupName and the
        // other auto-properties change silently.
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify property changed
        /// </summary>
        /// <param name="propertyName"> Property name </param>
        protected virtual void NotifyPropertyChanged(String propertyName)
        {
            // With no subscribers the event field is null, so the check avoids a
            // NullReferenceException on objects nobody has bound to, such as a fresh clone.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Report ID
        /// </summary>
        [IgnoreParameterForDataCall]
        [DataMember]
        public int ReportId { get; set; }

        /// <summary>
        /// Report name
        /// </summary>
        [IgnoreParameterForDataCall]
        [DataMember]
        public string ReportName { get; set; }

        /// <summary>
        /// Report file name
        /// </summary>
        [DataMember]
        [IgnoreParameterForDataCall]
        public string ReportFileName { get; set; }

        /// <summary>
        /// The UI class name
        /// </summary>
        [DataMember]
        [IgnoreParameterForDataCall]
        public string UiClassName { get; set; }

        /// <summary>
        /// Report type
        /// </summary>
        [IgnoreParameterForDataCall]
        [DataMember]
        public int ReportType { get; set; }

        /// <summary>
        /// Subgroup allowed
        /// </summary>
        public bool IsSubgroupAllowed
        {
            get
            {
                return _isSubgroupAllowed;
            }
            set
            {
                // Only a real change acts, so assigning the current value never triggers the reset
                // below.
                if (value != _isSubgroupAllowed)
                {
                    // This setter raises no change event for IsSubgroupAllowed itself; only the
                    // resets below may notify.
                    _isSubgroupAllowed = value;

                    // The reset runs only on the false-to-true transition; turning subgroups off
                    // leaves the ID, name and responses as they were.
                    if (_isSubgroupAllowed)
                    {
                        // Raises a SubgroupId change only if the ID was not already 0.
                        SubgroupId = 0;
                        // SubgroupName is an auto-property, so this clears it with no
                        // notification.
                        SubgroupName = "";
                        // A fresh instance always differs by reference from the old one, so
                        // SubgroupResponses change is always raised here, even if both are empty.
                        SubgroupResponses = new Dictionary<int, string>();
                    }
                }
            }
        }

        /// <summary>
        /// Subgroup ID
        /// </summary>
        [DataMember]
        [IgnoreParameterForDataCall]
        public int SubgroupId
        {
            get
            {
                return _subgroupId;
            }
            set
            {
                // Example: setting 5 when the ID is already 5 raises nothing; setting 7 stores it
                // and raises SubgroupId once.
                if (value != _subgroupId)
                {
                    _subgroupId = value;
                    NotifyPropertyChanged("SubgroupId");
                }
            }
        }

        /// <summary>
        /// Subgroup name
        /// </summary>
        [DataMember]
        [IgnoreParameterForDataCall]
        public string SubgroupName { get; set; }

        /// <summary>
        /// Report subtitle
        /// </summary>
        [IgnoreParameterForDataCall]
        [DataMember]
        public string Subtitle { get; set; }

        /// <summary>
        /// second subtitle
        /// </summary>
        [IgnoreParameterForDataCall]
        [DataMember]
        public string Subtitle2 { get; set; }
  
        /// <summary>
        /// Subgroup responses
        /// </summary>
        [IgnoreParameterForDataCall]
        public Dictionary<int, string> SubgroupResponses
        {
            get
            {
                return _subgroupResponses;
            }
            set
            {
                // Compares references, not contents, so passing the same dictionary back raises
                // nothing, and adding or removing entries in place never notifies.
                if (value != _subgroupResponses)
                {
                    _subgroupResponses = value;
                    NotifyPropertyChanged("SubgroupResponses");
                }
            }
        }

        /// <summary>
        /// Last run date
        /// </summary>
        [IgnoreParameterForDataCall]
        public DateTime LastRun
        {
            get
            {
                return _lastRun;
            }
            set
            {
                // DateTime inequality compares ticks only, so a value differing just in Kind
                // counts as unchanged and raises no event.
                if (value != _lastRun)
                {
                    _lastRun = value;
                    NotifyPropertyChanged("LastRun");
                }
            }
        }

        /// <summary>
        /// If the options page is expanded
        /// </summary>
        [IgnoreParameterForDataCall]
        public bool IsOptionsExpanded
        {
            get
            {
                return _isOptionsExpanded;
            }
            set
            {
                if (value != _isOptionsExpanded)
                {
                    _isOptionsExpanded = value;
                    NotifyPropertyChanged("IsOptionsExpanded");
                }
            }
        }

        /// <summary>
        /// Records the last run date flag
        /// </summary>
        [DataMember]
        [IgnoreParameterForDataCall]
        public bool IsRecorded { get; set; }

        /// <summary>
        /// Selection table ID (this is for Scheduled procedure/Treatment summary)
        /// </summary>
        [DataMember]
        [IgnoreParameterForDataCall]
        public int? SelectionTableId { get; set; }

        #endregion

        #region Set report information

        /// <summary>
        /// Update the report settings
        /// </summary>
        /// <param name="report">
        /// New report settings
        /// </param>
        public void Update(EdgeReport report)
        {
            // The report type's Id is cast to int, and roSGTid becomes the selection table ID; the
            // descriptive fields are taken as they are.
            Update(report.Description, report.FileName,
                report.UiClass, (int)report.ReportType.Id, report.IsSubgroupAllowed, report.IsHistoryRecorded, report.roSGTid);
        }

        /// <summary>
        /// Update the settings
        /// </summary>
        /// <param name="reportName">
        /// Report name
        /// </param>
        /// <param name="reportFileName">
        /// Report file name
        /// </param>
        /// <param name="uiClassName">
        /// Report UI class name
        /// </param>
        /// <param name="reportType">
        /// Report type id
        /// </param>
        /// <param name="isSubgroupAllowed">
        /// Subgroup allowed flag
        /// </param>
        /// <param name="isRecorded">
        /// Records last run date flag
        /// </param>
        /// <param name="selectionTableId">
        /// Selection table ID
        /// </param>
        public void Update(
            string reportName, 
            string reportFileName,
            string uiClassName, 
            int reportType, 
            bool isSubgroupAllowed, 
            bool isRecorded, 
            int? selectionTableId)
        {
            ReportName = reportName;
            // Goes through the virtual hook rather than the property, so a derived class can
            // adjust the name before it is stored.
            SetReportFileName(reportFileName);
            UiClassName = uiClassName;
            ReportType = reportType;
            // Set after the name and type, and can reset SubgroupId, SubgroupName and
            // SubgroupResponses when it turns the flag on.
            IsSubgroupAllowed = isSubgroupAllowed;
            IsRecorded = isRecorded;
            // Nullable, so a report with no selection table passes null rather than 0.
            SelectionTableId = selectionTableId;
        }

        #endregion

        #region Clone

        /// <summary>
        /// Clone a report settings
        /// </summary>
        /// <returns> The cloned report settings </returns>
        public virtual ReportSettings Clone()
        {
            // Uses the runtime type so a derived settings object clones as its own type; that type
            // needs a public parameterless constructor, which also runs here before the copy.
            ReportSettings settingsClone = (ReportSettings)Activator.CreateInstance(this.GetType());

            // The clone will copy all properties
            foreach (PropertyInfo pi in GetType().GetProperties())
            {
                // Read-only properties such as computed ones are skipped. PropertyChanged is an
                // event, not a property, so the clone starts with no subscribers and the setters
                // below raise nothing.
                if (pi.CanWrite)
                {
                    // Each value goes through the public setter, so setter logic such as the
                    // IsSubgroupAllowed reset also runs on the clone. Reference-typed values are
                    // shared, not copied.
                    pi.SetValue(settingsClone, pi.GetValue(this, null), null);
                }
            }

            // Deep copy the subgroup responses dictionary
            settingsClone.SubgroupResponses = new Dictionary<int, string>();

            // The property copy above left the clone sharing the source's dictionary; it has just
            // been replaced, and a null source yields an empty dictionary on the clone.
            if (_subgroupResponses != null)
            {
                foreach (var item in _subgroupResponses)
                {
                    // Example: source {1: "A", 2: "B"} gives the clone a separate dictionary with
                    // the same two entries; adding key 3 to the clone leaves the source with two.
                    // String values are immutable, so sharing them is harmless.
                    settingsClone.SubgroupResponses.Add(item.Key, item.Value);
                }
            }

            return settingsClone;
        }

        #endregion

        #region Operations by derived classes

        /// <summary>
        /// Update the subtitle
        /// </summary>
        public virtual void UpdateSubtitle()
        {
        }

        /// <summary>
        /// In Edit Mode
        /// </summary>
        public bool IsInEditMode { get; set; }

        /// <summary>
        /// Set the report file name
        /// </summary>
        /// <param name="reportFileName"> Report file name </param>
        public virtual void SetReportFileName(string reportFileName)
        {
            // The base stores the name unchanged; overrides in derived classes may transform or
            // validate it first.
            ReportFileName = reportFileName;
        }

        /// <summary>
        /// Is unfiltered
        /// </summary>
        /// <returns> True if unfiltered </returns>
        public virtual bool IsUnfiltered()
        {
            // By default no settings count as unfiltered; a derived class overrides this when its
            // current selections would produce an unfiltered run.
            return false;
        }

        /// <summary>
        /// Get messages when running unfiltered (large) reports
        /// </summary>
        /// <returns> Warning message </returns>
        public virtual string GetUnfilteredWarningMessage()
        {
            // The text ends with a yes-or-no question, so it is meant for a confirmation prompt;
            // derived classes can override it with report-specific wording.
            return "Warning:  Running this report without a subgroup or a record selected will result in large number of results and can take an extended amount of time.\nDo you wish to continue?";
        }

        #endregion
    }
}
