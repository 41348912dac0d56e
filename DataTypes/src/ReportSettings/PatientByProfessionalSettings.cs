/*
 * Holds one settings class per report family, each carrying the filter values a report screen
 * edits and that data-contract serialization carries through its fields. Every setter stores the
 * value and calls NotifyPropertyChanged so bindings refresh; all but the custom label setters do
 * this only when the value changes. Some setters also change related values, either to keep two
 * filters from being set at once or to keep ReportFileName matched to grouping flags. Two classes
 * override NotifyPropertyChanged to clear their own filter when a positive SubgroupId is
 * announced, while their own id setters clear the subgroup fields. UpdateSubtitle overrides build
 * display text from the current values, and the statement class rewrites a SQL string before it is
 * used.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    /// <summary>
    ///  Report settings for Patient by Professional. the type of client to use depend on the type of professional (e.g. Referring, Associated) 
    /// </summary>
    [Serializable]
    [DataContract]
    public class PatientByProfessionalSettings : ReportSettings
    {
        /// <summary>
        /// Public and serialized, so it is part of the data contract alongside the ProfessionalId
        /// property that wraps it; writing the field directly skips both the subgroup reset and the
        /// change notification.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _professionalId;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected string _professionalDescr;

        public PatientByProfessionalSettings()
        {

        }

        public int ProfessionalId
        {
            get
            {
                return this._professionalId;
            }
            set
            {
                // Only a changed value does any work, so assigning the same id again neither
                // clears the subgroup nor raises a notification.
                if ((value != this._professionalId))
                {
                    this._professionalId = value;
                    // Zero means no professional filter: setting the id to 0 leaves any subgroup
                    // selection alone, and only a positive id clears SubgroupId, SubgroupName and
                    // SubgroupResponses.
                    if ((this._professionalId > 0))
                    {
                        // Make this a mutually exclusive filter: either subgroup or
                        // professional can be selected.
                        //
                        this.SubgroupId = 0;
                        this.SubgroupName = "";
                        // Resets to a fresh empty dictionary rather than null, so code that later
                        // enumerates or adds to SubgroupResponses still gets a usable collection.
                        this.SubgroupResponses = new Dictionary<int, string>();
                    }
                    this.NotifyPropertyChanged("ProfessionalId");
                }
            }
        }
        #region NotifyPropertyChanged
        /// <summary>
        /// Runs for every notification this class raises, including its own ProfessionalId and
        /// ProfessionalDescr ones; only a SubgroupId notice with a positive id clears the
        /// professional. Clearing sets ProfessionalId to 0, whose setter skips the subgroup reset
        /// because the id is not positive, so the two resets cannot trigger each other in a loop.
        /// These extra notifications fire before the base raises the SubgroupId one.
        /// </summary>
        override protected void NotifyPropertyChanged(String propertyName)
        {
            if (propertyName == "SubgroupId" && this.SubgroupId > 0)
            {
                this.ProfessionalId = 0;
                this.ProfessionalDescr = "";
            }
            base.NotifyPropertyChanged(propertyName);
        }
        #endregion NotifyPropertyChanged

        public string ProfessionalDescr
        {
            get
            {
                return _professionalDescr;
            }
            set
            {
                if ((value != _professionalDescr))
                {
                    _professionalDescr = value;
                    this.NotifyPropertyChanged("ProfessionalDescr");
                }
            }
        }

        /// <summary>
        /// Picks the prefix from ReportId and then appends ProfessionalDescr; report 286 gets the
        /// "Professional: " prefix and every other id, 0 included, gets "Referred By: ". A null
        /// description leaves only the prefix, because C# string concatenation treats null as
        /// empty.
        /// </summary>
        public override void UpdateSubtitle()
        {
            if (ReportId == 286)
            {
                //patient by professional (associated professional)
                Subtitle = "Professional: ";
            }
            else
            {
                Subtitle = "Referred By: ";
            }

            Subtitle += ProfessionalDescr;
        }
    }

    /// <summary>
    ///  Report settings for Doctor Office Assistant with two dates. 
    /// </summary>
    [Serializable]
    [DataContract]
    public class DoctorOfficeAsstTwoDatesSettings : DoctorOfficeTwoDatesSettings
    {

        /// <summary>
        /// Serialized with the inherited values; stays 0 until AssistantId is assigned.
        /// </summary>
        [DataMember]
        protected Int32 _assistantId;

        public DoctorOfficeAsstTwoDatesSettings()
        {

        }

        public Int32 AssistantId
        {
            get
            {
                return _assistantId;
            }
            set
            {

                if (value != _assistantId)
                {
                    _assistantId = value;
                    NotifyPropertyChanged("AssistantId");
                }
            }
        }
    }

    /// <summary>
    ///  Report settings for Month End
    /// </summary>
    [Serializable]
    [DataContract]
    public class MonthEndSettings : TransactionSummarySettings
    {
        /// <summary>
        /// Example: with _reportNumber 5 and _endReportNumber 9 the subtitle becomes "Reports : 5
        /// to 9", with two spaces before "to"; both fields come from the base class and are
        /// formatted with their default ToString.
        /// </summary>
        public override void UpdateSubtitle()
        {
            Subtitle = "Reports : " + _reportNumber + "  to " + _endReportNumber;
        }

    }

    /// <summary>
    ///  Report settings for Treatment Progress.
    /// </summary>
    public class TreatmentProgressSettings : ReportSettings
    {
        /// <summary>
        /// Any value other than 0 selects the office-first file in SetReportFileName, so 2 or -1
        /// behave exactly like 1.
        /// </summary>
        int _groupBy;                           // 0 = "Doctor/Office"; 1 = "Office/Doctor"

        public TreatmentProgressSettings()
        {
        }

        /// <summary>
        /// The file name is recomputed before the notification, so a listener reacting to GroupBy
        /// already sees the matching ReportFileName.
        /// </summary>
        public Int32 GroupBy { get { return _groupBy; } set { if (_groupBy != value) { _groupBy = value; SetReportFileName(); NotifyPropertyChanged("GroupBy"); } } }

        /// <summary>
        /// The reportFileName argument is not used; the name depends only on _groupBy.
        /// </summary>
        public override void SetReportFileName(string reportFileName = null)
        {
            if (_groupBy == 0)
                ReportFileName = "TreatmentProgress-DocOff.rdlx";
            else
                ReportFileName = "TreatmentProgress-OffDoc.rdlx";
        }
    }

    /// <summary>
    ///  Report settings for  reports with 2 dates and phase.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TwoDatesWithPhaseSettings : ReportWithTwoDatesSettings
    {
        /// <summary>
        /// Can be null after data-contract deserialization, which does not run constructors; the
        /// Phase getter covers this by creating an empty list on first read.
        /// </summary>
        [DataMember]
        protected List<Int32> _phase;

        public TwoDatesWithPhaseSettings()
        {

        }

        /// <summary>
        /// Returns the live list, so adding or removing items changes the settings without any
        /// notification; only assigning a different list raises "Phase".
        /// </summary>
        public List<Int32> Phase
        {
            get
            {
                if (_phase == null)
                    _phase = new List<Int32>();

                return _phase;
            }
            set
            {

                // Comparison is by reference, so assigning a new list with the same contents still
                // counts as a change and notifies.
                if (value != _phase)
                {

                    _phase = value;
                    NotifyPropertyChanged("Phase");
                }
            }
        }
    }


    /// <summary>
    ///  Report settings for Kept Procedures
    /// </summary>
    [Serializable]
    [DataContract]
    public class KeptProceduresSettings : ReportSettings
    {
        [DataMember]
        protected DateTime _date;
        [DataMember]
        protected DateTime _endDate;
        [DataMember]
        protected string _sortOrder;

        // office and operator are mutually exclusive
        [DataMember]
        protected Int32 _officeId;
        [DataMember]
        protected Int32 _orthodontistId;

        [DataMember]
        protected Boolean _isRecallProceduresOnly;

        [DataMember]
        protected List<Int32> _procedures;       // Include procedures
        [DataMember]
        protected string _officeAbbr;
        [DataMember]
        protected string _orthodontistAbbr;

        [DataMember]
        protected Boolean _isLastMonth;
        [DataMember]
        protected Boolean _isToday;

        /// <summary>
        /// Both dates start at today's date at midnight and the procedure list starts empty, so a
        /// new instance covers a single day.
        /// </summary>
        public KeptProceduresSettings()
        {
            this._date = DateTime.Today;
            this._endDate = DateTime.Today;
            this._procedures = new List<Int32>();
        }

        public DateTime Date
        {
            get
            {
                return this._date;
            }
            set
            {
                if ((value != this._date))
                {
                    this._date = value;
                    this.NotifyPropertyChanged("Date");
                }
            }
        }

        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                if ((value != _endDate))
                {
                    _endDate = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }

        public string SortOrder
        {
            get
            {
                return this._sortOrder;
            }
            set
            {
                if ((value != this._sortOrder))
                {
                    this._sortOrder = value;
                    this.NotifyPropertyChanged("SortOrder");
                }
            }
        }
        public Int32 OfficeId
        {
            get
            {
                return this._officeId;
            }
            set
            {
                if ((value != this._officeId))
                {
                    this._officeId = value;
                    this.NotifyPropertyChanged("OfficeId");
                }
            }
        }
        public Int32 OrthodontistId
        {
            get
            {
                return this._orthodontistId;
            }
            set
            {
                if ((value != this._orthodontistId))
                {
                    this._orthodontistId = value;
                    this.NotifyPropertyChanged("OrthodontistId");
                }
            }
        }
        public Boolean IsRecallProceduresOnly
        {
            get
            {
                return this._isRecallProceduresOnly;
            }
            set
            {
                if ((value != this._isRecallProceduresOnly))
                {
                    this._isRecallProceduresOnly = value;
                    this.NotifyPropertyChanged("IsRecallProceduresOnly");
                }
            }
        }
        public List<Int32> Procedures
        {
            get
            {
                return this._procedures;
            }
            set
            {
                // A reference comparison like the other list setters: a new list holding the same
                // ids still raises "Procedures".
                if ((value != this._procedures))
                {
                    this._procedures = value;
                    this.NotifyPropertyChanged("Procedures");
                }
            }
        }

        #region ExtraPropertiesForTwainDentalProduct
        /// <summary>
        /// Among the shown members only UpdateSubtitle reads OfficeAbbr and OrthodontistAbbr; ids
        /// and abbreviations are set separately, so nothing here keeps OfficeAbbr matched to
        /// OfficeId.
        /// </summary>
        public string OfficeAbbr
        {
            get
            {
                return _officeAbbr;
            }
            set
            {
                if ((value != _officeAbbr))
                {
                    _officeAbbr = value;
                    NotifyPropertyChanged("OfficeAbbr");
                }
            }
        }

        public string OrthodontistAbbr
        {
            get
            {
                return _orthodontistAbbr;
            }
            set
            {
                if ((value != _orthodontistAbbr))
                {
                    _orthodontistAbbr = value;
                    NotifyPropertyChanged("OrthodontistAbbr");
                }

            }
        }

        public Boolean IsLastMonth
        {
            get
            {
                return _isLastMonth;
            }
            set
            {
                // Turning the flag on rewrites the range to the whole previous calendar month. On
                // 15 March, Date becomes 1 February and EndDate the last day of February. In
                // January, AddMonths(-1) rolls back to 1 December of the prior year, and EndDate
                // becomes 31 December. Turning the flag off leaves the dates as they were.
                if ((value != _isLastMonth))
                {
                    _isLastMonth = value;
                    NotifyPropertyChanged("IsLastMonth");
                    if (_isLastMonth)
                    {
                        // Both dates are built from the first day of the current month at
                        // midnight, so neither carries a time of day.
                        this.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1);
                        this.EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);
                        // Clearing IsToday after the dates are set keeps only one preset active;
                        // IsToday's setter resets dates only when it becomes true, so this call
                        // neither overwrites the month range nor sets IsLastMonth again.
                        this.IsToday = false;
                    }
                    // IsSmartValue has no setter, so its listeners learn of a change only through
                    // this explicit notice, which is raised whether the flag went on or off.
                    NotifyPropertyChanged("IsSmartValue");
                }
            }
        }

        public Boolean IsToday
        {
            get
            {
                return _isToday;
            }
            set
            {
                if ((value != _isToday))
                {
                    _isToday = value;
                    if (_isToday)
                    {
                        // Unlike the constructor, DateTime.Now keeps the current time of day in
                        // both dates; UpdateSubtitle formats them with "D", so the time does not
                        // show in the subtitle.
                        this.Date = DateTime.Now;
                        this.EndDate = DateTime.Now;
                        // If IsLastMonth was true this turns it off without touching the dates
                        // just set, since IsLastMonth rewrites dates only when it becomes true.
                        this.IsLastMonth = false;
                    }
                    // Here IsSmartValue is announced before IsToday, the reverse of the order in
                    // the IsLastMonth setter.
                    NotifyPropertyChanged("IsSmartValue");
                    NotifyPropertyChanged("IsToday");
                }
            }
        }

        public Boolean IsSmartValue
        {
            get
            {
                // True while either date preset is active; it has no field, so it is never
                // serialized or copied.
                return (IsToday || IsLastMonth);
            }
        }
        #endregion ExtraPropertiesForTwainDentalProduct

        /// <summary>
        /// Creates the copy as the runtime type, so a subclass such as FilteredAppointmentSettings
        /// gets an instance of its own class and can cast the result; that type needs a public
        /// parameterless constructor, which also runs and sets the default dates and list. Each
        /// public writable property, inherited ones included, is then copied through its setter, so
        /// setter side effects run on the clone; for example, a true IsLastMonth or IsToday also
        /// runs its date reset there.
        /// </summary>
        public override ReportSettings Clone()
        {
            KeptProceduresSettings clone = (KeptProceduresSettings)Activator.CreateInstance(this.GetType());

            // shallow copy (Dont forget to make a deep copy for any list or dictionary at the end of the function)
            foreach (var prop in this.GetType().GetProperties())
            {
                // Read-only properties such as IsSmartValue and TransactionFilter2 are skipped;
                // their values follow from the ones that are copied.
                if (prop.CanWrite)
                    prop.SetValue(clone, prop.GetValue(this, null), null);
            }
            // deep copy
            clone.SubgroupResponses = new Dictionary<int, string>();
            // After the reflection pass, the clone shares the original's dictionary and list
            // instances; building fresh collections here keeps later edits to one object's
            // selections from showing up in the other.
            foreach (var entry in this._subgroupResponses)
            {
                clone.SubgroupResponses.Add(entry.Key, entry.Value);
            }
            // Assigning through Procedures raises a "Procedures" notification on the clone before
            // the items are copied in.
            clone.Procedures = new List<int>();
            foreach (var item in this._procedures)
            {
                clone.Procedures.Add(item);
            }
            return clone;
        }

        /// <summary>
        /// Example: with OfficeAbbr "A", OrthodontistAbbr "B", Date 1 February and EndDate 28
        /// February, the text is "Office: A Doctor: B  " followed by both dates joined by " - ".
        /// When EndDate equals or precedes Date, only Date is shown. "D" is the current culture's
        /// long date pattern, so the wording follows the machine's culture settings, and null
        /// abbreviations add nothing.
        /// </summary>
        public override void UpdateSubtitle()
        {
            Subtitle = "Office: ";
            Subtitle += _officeAbbr;
            Subtitle += " Doctor: ";
            Subtitle += _orthodontistAbbr;
            Subtitle += "  ";
            Subtitle += (this.EndDate > this.Date ? this.Date.ToString("D") + " - " + this.EndDate.ToString("D") : this.Date.ToString("D"));
        }
    }

    /// <summary>
    ///  Report settings for Filtered Appointment Report
    ///  Be careful : new properties must be filled in ReportArgumentCreator.Appointment_Filtered()
    /// </summary>
    public class FilteredAppointmentSettings : KeptProceduresSettings
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected List<int> _appointmentStatus;

        /// <summary>
        /// Runs after the base constructor, so a new instance has an empty status list as well as
        /// the inherited default dates and empty procedure list.
        /// </summary>
        public FilteredAppointmentSettings()
        {
            _appointmentStatus = new List<int>();
        }

        public List<Int32> AppointmentStatus
        {
            get
            {
                return _appointmentStatus;
            }
            set
            {

                if (value != _appointmentStatus)
                {

                    _appointmentStatus = value;
                    NotifyPropertyChanged("AppointmentStatus");
                }
            }
        }

        /// <summary>
        /// base.Clone already created an instance of this runtime type and copied AppointmentStatus
        /// by reference through reflection, so the cast holds and this step only swaps in an
        /// independent copy of the list. When the source list is null, the clone keeps the null
        /// from the reflection pass.
        /// </summary>
        public override ReportSettings Clone()
        {
            FilteredAppointmentSettings clone = (FilteredAppointmentSettings)base.Clone();
            // deep copy
            if (this._appointmentStatus != null)
                clone.AppointmentStatus = new List<int>(this._appointmentStatus);
            return clone;
        }

    }

    /// <summary>
    ///  Report settings for OverDueTasksSettings
    /// </summary>
    [Serializable]
    [DataContract]
    public class OverDueTasksSettings : ReportSettings
    {
        /// <summary>
        /// The day counts and include flags are stored as given, with no range checks and nothing
        /// linking a count to its flag.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected bool _includeUpcomingTasks;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected Int32 _upcomingDays;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected Boolean _includePastDueTasks;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected Int32 _pastDueDays;
        [DataMember]
        protected List<Int32> _assignedOperator;
        [DataMember]
        protected List<Int32> _createdOperator;

        /// <summary>
        /// Both operator lists stay null here; the getters create them on first read.
        /// </summary>
        public OverDueTasksSettings()
        {
        }

        public Boolean IncludeUpcomingTasks
        {
            get
            {
                return _includeUpcomingTasks;
            }
            set
            {
                if ((value != _includeUpcomingTasks))
                {
                    _includeUpcomingTasks = value;
                    NotifyPropertyChanged("IncludeUpcomingTasks");
                }
            }
        }

        public Int32 UpcomingDays
        {
            get
            {
                return _upcomingDays;
            }
            set
            {
                if ((value != _upcomingDays))
                {
                    _upcomingDays = value;
                    NotifyPropertyChanged("UpcomingDays");
                }
            }
        }

        public Boolean IncludePastDueTasks
        {
            get
            {
                return _includePastDueTasks;
            }
            set
            {
                if ((value != _includePastDueTasks))
                {
                    _includePastDueTasks = value;
                    NotifyPropertyChanged("IncludePastDueTasks");
                }
            }
        }

        public Int32 PastDueDays
        {
            get
            {
                return _pastDueDays;
            }
            set
            {
                if ((value != _pastDueDays))
                {
                    _pastDueDays = value;
                    NotifyPropertyChanged("PastDueDays");
                }
            }
        }

        public List<Int32> AssignedOperator
        {
            get
            {
                // Creating the list on first read means callers always get a list, even after
                // deserialization skipped the constructor; assigning null is still accepted, and
                // the next read then replaces it with an empty list without notifying.
                if(_assignedOperator == null)
                {
                    _assignedOperator = new List<int>();
                }

                return _assignedOperator;
            }
            set
            {

                if (value != _assignedOperator)
                {

                    _assignedOperator = value;
                    NotifyPropertyChanged("AssignedOperator");
                }
            }
        }

        public List<Int32> CreatedOperator
        {
            get
            {
                if (_createdOperator == null)
                {
                    _createdOperator = new List<int>();
                }

                return _createdOperator;
            }
            set
            {

                if (value != _createdOperator)
                {

                    _createdOperator = value;
                    NotifyPropertyChanged("CreatedOperator");
                }
            }
        }

    }

    /// <summary>
    ///  Report settings for Status Count
    /// </summary>
    [Serializable]
    [DataContract]
    public class StatusCountSettings : ReportWithTwoDatesSettings
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected List<int> _status;

        /// <summary>
        /// Both the constructor and the getter create the list: the constructor for new instances,
        /// and the getter for deserialized ones, where constructors do not run.
        /// </summary>
        public StatusCountSettings()
        {
            _status = new List<int>();
        }

        public List<Int32> Status
        {
            get
            {
                if (_status == null)
                {
                    _status = new List<int>();
                }

                return _status;
            }
            set
            {

                if (value != _status)
                {

                    _status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

    }

    /// <summary>
    ///  Report settings for Ledger
    ///  Be careful : new properties must be filled in ReportArgumentCreator.LedgerSettings_SetDefault()
    /// </summary>
    [Serializable]
    [DataContract]
    public class LedgerSettings : ReportSettings
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected bool _combineContracts;
        [DataMember]
        protected String _contractDescr;
        [DataMember]
        protected Int32 _contractId;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected bool _displayFutureCharges;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected bool _groupAdjustments;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected bool _showNote;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected String _sortBy;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected String _sortByOrder;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected Dorvolor.DataTypes.Enumerations.LedgerFilterMode _transactionFilter;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected bool _usePatientOfficeAddress;
        /// <summary>
        /// Sorting defaults to trDate in descending order and the transaction filter to None; the
        /// other flags keep their false default and ContractId stays 0, so a new ledger has no
        /// contract filter.
        /// </summary>
        public LedgerSettings()
        {
            _sortBy = "trDate";
            _sortByOrder = "Desc";
            _displayFutureCharges = false;
            _groupAdjustments = false;
            _transactionFilter = Dorvolor.DataTypes.Enumerations.LedgerFilterMode.None;
        }

        public bool CombineContracts
        {
            get
            {
                return this._combineContracts;
            }
            set
            {
                if ((value != this._combineContracts))
                {
                    this._combineContracts = value;
                    this.NotifyPropertyChanged("CombineContracts");
                }
            }
        }

        public string ContractDescr
        {
            get
            {
                return _contractDescr;
            }
            set
            {
                if ((value != _contractDescr))
                {
                    _contractDescr = value;
                    this.NotifyPropertyChanged("ContractDescr");
                }
            }
        }

        public Int32 ContractId
        {
            get
            {
                return _contractId;
            }
            set
            {

                if ((value != _contractId))
                {
                    _contractId = value;
                    // Same rule as the professional filter: only a positive contract id clears the
                    // subgroup fields, and setting 0 leaves the subgroup alone.
                    if ((this._contractId > 0))
                    {
                        // Make this a mutually exclusive filter: either subgroup or
                        // contract or employer can be selected.
                        //
                        this.SubgroupId = 0;
                        this.SubgroupName = "";
                        this.SubgroupResponses = new Dictionary<int, string>();
                    }
                    NotifyPropertyChanged("ContractId");
                }
            }
        }

        public bool DisplayFutureCharges
        {
            get
            {
                return this._displayFutureCharges;
            }
            set
            {
                if ((value != this._displayFutureCharges))
                {
                    this._displayFutureCharges = value;
                    this.NotifyPropertyChanged("DisplayFutureCharges");
                }
            }
        }

        public bool GroupAdjustments
        {
            get
            {
                return this._groupAdjustments;
            }
            set
            {
                if ((value != this._groupAdjustments))
                {
                    this._groupAdjustments = value;
                    this.NotifyPropertyChanged("GroupAdjustments");
                }

            }
        }

        public bool ShowNote
        {
            get
            {
                return this._showNote;
            }
            set
            {
                if ((value != this._showNote))
                {
                    this._showNote = value;
                    this.NotifyPropertyChanged("ShowNote");
                }
            }
        }

        public String SortBy
        {
            get
            {
                return this._sortBy;
            }
            set
            {
                if ((value != this._sortBy))
                {
                    this._sortBy = value;
                    this.NotifyPropertyChanged("SortBy");
                }
            }
        }

        public String SortByOrder
        {
            get
            {
                return this._sortByOrder;
            }
            set
            {
                if ((value != this._sortByOrder))
                {
                    this._sortByOrder = value;
                    this.NotifyPropertyChanged("SortByOrder");
                }
            }
        }

        public Dorvolor.DataTypes.Enumerations.LedgerFilterMode TransactionFilter
        {
            get
            {
                return this._transactionFilter;
            }
            set
            {
                if ((value != this._transactionFilter))
                {
                    this._transactionFilter = value;
                    this.NotifyPropertyChanged("TransactionFilter");
                }
            }
        }
        /// <summary>
        /// Read-only numeric form of TransactionFilter, the enum cast to int, with no field or data
        /// member of its own; it changes with TransactionFilter, but no "TransactionFilter2" notice
        /// is raised.
        /// </summary>
        public Int32 TransactionFilter2
        {
            get
            {
                return (int)this._transactionFilter;
            }
        }

        public bool UsePatientOfficeAddress
        {
            get
            {
                return this._usePatientOfficeAddress;
            }
            set
            {
                if ((value != this._usePatientOfficeAddress))
                {
                    this._usePatientOfficeAddress = value;
                    this.NotifyPropertyChanged("UsePatientOfficeAddress");
                }
            }
        }

        public override bool IsUnfiltered()
        {
            // Counts as unfiltered only when neither a contract nor a subgroup is selected; the
            // other ledger options, TransactionFilter included, play no part.
            return (this.ContractId == 0) && (this.SubgroupId == 0);
        }

        #region NotifyPropertyChanged
        /// <summary>
        /// Works like the ContractId setter in reverse: a positive SubgroupId notice first clears
        /// the contract id and description. Resetting ContractId to 0 skips the subgroup reset, and
        /// the ContractDescr notice passes straight through here, so the exchange ends after one
        /// round.
        /// </summary>
        override protected void NotifyPropertyChanged(String propertyName)
        {
            if (propertyName == "SubgroupId" && this.SubgroupId > 0)
            {
                this.ContractId = 0;
                this.ContractDescr = "";
            }
            base.NotifyPropertyChanged(propertyName);
        }
        #endregion NotifyPropertyChanged
    }

    /// <summary>
    ///  Report settings for Credit Card
    /// </summary>
    [Serializable]
    [DataContract]
    public class CreditCardSettings : ReportWithTwoDatesSettings
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected bool _groupByDate;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected bool _groupByCardType;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected bool _isPrelimOnly ;

        #region Properties

        public bool GroupByDate
        {
            get
            {

                // Reading GroupByDate also recomputes ReportFileName, so anything that reads this
                // property, such as a binding, brings the file name in line with the current
                // flags.
                SetReportFileName();
                return this._groupByDate;
            }
            set
            {
                if ((value != this._groupByDate))
                {

                    // The flag is stored before the file name is computed, and the name is
                    // computed again if clearing the other flag changes the result. Example: with
                    // GroupByCardType true, setting GroupByDate true first still picks the
                    // card-type file, because that flag is checked first. Clearing GroupByCardType
                    // then recomputes it to the date file. The GroupByCardType notice fires before
                    // the GroupByDate one.
                    this._groupByDate = value;

                    // Set report file name
                    SetReportFileName();


                    if (this._groupByDate == true)
                    {
                        this.GroupByCardType = false;
                    }

                    this.NotifyPropertyChanged("GroupByDate");
                }
            }
        }

        /// <summary>
        /// Update the GroupByCardType flag
        /// </summary>
        public bool GroupByCardType
        {
            get
            {
                return this._groupByCardType;
            }
            set
            {
                if ((value != this._groupByCardType))
                {
                    // Reverse case: with GroupByDate true, setting GroupByCardType true picks the
                    // card-type file at once, because that flag wins in SetReportFileName;
                    // clearing GroupByDate then recomputes it and keeps the card-type file.
                    this._groupByCardType = value;

                    // Set report file name
                    SetReportFileName();

                    if (this._groupByCardType == true)
                    {
                        this.GroupByDate = false;
                    }

                    this.NotifyPropertyChanged("GroupByCardType");
                }
            }
        }


        /// <summary>
        /// Filter on prelim charges or final charges
        /// </summary>
        public bool IsPrelimOnly
        {
            get
            {
                return this._isPrelimOnly;
            }
            set
            {
                if ((value != this._isPrelimOnly))
                {
                    this._isPrelimOnly = value;
                    this.NotifyPropertyChanged("IsPrelimOnly");
                }
            }
        }


        #endregion Properties

        /// <summary>
        /// Card type takes priority over date, and with neither flag set the plain credit card file
        /// is used. This method takes no file name and has no override keyword, so it runs only
        /// where this class calls it.
        /// </summary>
        protected void SetReportFileName()
        {
            if (this._groupByCardType == true)
            {
                this.ReportFileName = "CreditCardGroupByCardType.rdlx";
                return;
            }

            if (this._groupByDate == true)
            {
                this.ReportFileName = "CreditCardGroupByDate.rdlx";
                return;
            }

            this.ReportFileName = "CreditCard.rdlx";
        }




        public CreditCardSettings()
        {

        }
    }

    /// <summary>
    ///  Report settings for Starts And Exams
    /// </summary>
    [Serializable]
    [DataContract]
    public class StartsAndExamsSettings : DoctorOfficeSettings
    {
        [DataMember]
        protected int _yearsPast;

        public StartsAndExamsSettings()
        {
            // YearsPast starts at 2 until it is assigned.
            _yearsPast = 2;
        }

        public Int32 YearsPast
        {
            get
            {
                return _yearsPast;
            }
            set
            {
                if ((value != _yearsPast))
                {
                    _yearsPast = value;
                    NotifyPropertyChanged("YearsPast");
                }
            }
        }
    }

    /// <summary>
    ///  Report settings for Pre Paid Receipts
    /// </summary>
    [Serializable]
    [DataContract]
    public class PrePaidReceiptsSettings : DoctorOfficeSettings
    {
        [DataMember()]
        protected bool _includeIns;

        public PrePaidReceiptsSettings()
        {

        }

        public Boolean IncludeIns
        {
            get
            {
                return _includeIns;
            }
            set
            {
                if (value != _includeIns)
                {
                    _includeIns = value;
                    NotifyPropertyChanged("IncludeIns");
                }
            }
        }
    }

    /// <summary>
    ///  Report settings for Proposed Contracts
    /// </summary>
    public class ProposedContractsSettings : DoctorOfficeSettings
    {

        [System.Runtime.Serialization.DataMemberAttribute()]
        protected bool _useDateRange;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected DateTime _date;
        [System.Runtime.Serialization.DataMemberAttribute()]
        protected DateTime _enddate;

        public ProposedContractsSettings()
        {
            // The range starts at the moment of construction, time of day included, and ends one
            // calendar month later. For example, 31 January gives 28 or 29 February, because
            // AddMonths clamps to the last day of the month. UseDateRange starts off, so
            // UpdateSubtitle ignores the dates until it is turned on.
            _date = DateTime.Now;
            _enddate = DateTime.Now.AddMonths(1);
            _useDateRange = false;
        }

        public bool UseDateRange
        {
            get
            {
                return _useDateRange;
            }
            set
            {
                if ((value != _useDateRange))
                {
                    _useDateRange = value;
                    NotifyPropertyChanged("UseDateRange");
                }
            }
        }

        public DateTime Date
        {
            get
            {
                return this._date;
            }
            set
            {
                if ((value != this._date))
                {
                    this._date = value;
                    this.NotifyPropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// The notification uses the lowercase name "endDate", matching the property, so bindings
        /// must use that exact spelling.
        /// </summary>
        public DateTime endDate
        {
            get
            {
                return _enddate;
            }
            set
            {
                if ((value != _enddate))
                {
                    _enddate = value;
                    NotifyPropertyChanged("endDate");
                }

            }
        }

        public override void UpdateSubtitle()
        {
            // With the range on and endDate later than Date, both long dates are joined by " - ";
            // equal or reversed dates show only Date. With the range off the subtitle is empty,
            // whatever the dates hold.
            if (UseDateRange)
            {
                Subtitle = this.endDate > this.Date ? this.Date.ToString("D") + " - " + this.endDate.ToString("D") : this.Date.ToString("D");
            }
            else
            {
                Subtitle = "";
            }
        }

    }

    /// <summary>
    /// Report settings for CustomLabel
    /// </summary>
    [Serializable]
    [DataContract]
    public class CustomLabelSettings : ReportSettings
    {
        [DataMember]
        protected String _userDefText1;
        [DataMember]
        protected String _userDefText2;
        [DataMember]
        protected String _userDefText3;
        [DataMember]
        protected String _userDefText4;
        [DataMember]
        protected String _userDefText5;

        public CustomLabelSettings()
        {
        }

        public string UserDefText1
        {
            get
            {
                return _userDefText1;
            }
            set
            {
                // Unlike the other settings classes, these setters notify on every assignment,
                // even when the text is unchanged.
                _userDefText1 = value;

                NotifyPropertyChanged("UserDefText1");

            }
        }

        public string UserDefText2
        {
            get
            {
                return _userDefText2;
            }
            set
            {

                _userDefText2 = value;
                NotifyPropertyChanged("UserDefText2");

            }
        }

        public string UserDefText3
        {
            get
            {
                return _userDefText3;
            }
            set
            {

                _userDefText3 = value;
                NotifyPropertyChanged("UserDefText3");

            }
        }

        public string UserDefText4
        {
            get
            {
                return _userDefText4;
            }
            set
            {
                _userDefText4 = value;
                NotifyPropertyChanged("UserDefText4");

            }
        }

        public string UserDefText5
        {
            get
            {
                return _userDefText5;
            }
            set
            {


                _userDefText5 = value;
                NotifyPropertyChanged("UserDefText5");

            }
        }
    }

    /// <summary>
    ///  Report settings for a client-specific family statement.
    /// </summary>
    public class StatementGartelixRaceSettings : StatementSettings
    {
        /// <summary>
        /// Always sets the same file name; the reportFileName argument is not used.
        /// </summary>
        public override void SetReportFileName(string reportFileName = null)
        {
            ReportFileName = "Statement-Gartelix_Race.rdlx";
        }

        /// <summary>
        /// For each rule, when the SQL contains the exact CROSS APPLY clause in Item1, that clause
        /// is removed and the column reference in Item2 is replaced by the inline function call in
        /// Item3, so the value is computed in the select list instead of by a joined subquery.
        /// Matching is ordinal, case-sensitive and whitespace-sensitive, and some clauses end with
        /// a trailing space, so the incoming text must match character for character. When a clause
        /// is absent, that column is left as it is.
        /// </summary>
        public override string ModifySqlQuery(string statementSql)
        {
            // Shorthand for the tuple class is Item1/Item2/...
            List<Tuple<string, string, string>> splitSqlInstruction = new List<Tuple<string, string, string>>
            {
                new Tuple<string,string, string>("CROSS APPLY (SELECT coid, dbo.fn_ContractBalance(coid, @date) AS Balance FROM Contract AS ctBalance WHERE ctBalance.coid = Contract.coid) AS tBalance",
                                ", Balance,",
                                ", dbo.fn_ContractBalance(Contract.coid, @date) AS Balance,"),

                new Tuple<string,string, string>("CROSS APPLY (SELECT coid, dbo.fn_AmountDue(coid, @date) AS AmountDue FROM Contract AS ctAmountDue WHERE ctAmountDue.coid = Contract.coid) AS tAmountDue ",
                                ", AmountDue,",
                                ", dbo.fn_AmountDue(Contract.coid, @date) AS AmountDue,"),

                new Tuple<string,string, string>("CROSS APPLY (SELECT coid, dbo.fn_ContractInsPaid(ISNULL(coParentCOid, coid), @date) as InsReceived FROM Contract AS ctInsReceived WHERE ctInsReceived.coid = Contract.coid) AS tInsReceived ",
                                ", InsReceived,",
                                ", dbo.fn_ContractInsPaid(ISNULL(Contract.coParentCOid, Contract.coid), @date) as InsReceived,"),

                new Tuple<string,string, string>("CROSS APPLY (SELECT coid, dbo.fn_ContractBalanceStatement(coid, DATEADD(D, -1, @StartDate)) AS StartBalance FROM Contract AS ctStartBalance WHERE ctStartBalance.coid = Contract.coid) AS tStartBalance",
                                ", StartBalance,",
                                ", dbo.fn_ContractBalanceStatement(Contract.coid, DATEADD(D, -1, @StartDate)) AS StartBalance,"),

                new Tuple<string,string, string>("CROSS APPLY (SELECT coid, dbo.fn_AmountDue(coid, DATEADD(D, -1, @StartDate)) AS StartAmountDue FROM Contract AS ctStartAmountDue WHERE ctStartAmountDue.coid = Contract.coid) AS tStartAmountDue",
                                ", StartAmountDue,",
                                ", dbo.fn_AmountDue(Contract.coid, DATEADD(D, -1, @StartDate)) AS StartAmountDue,"),

                new Tuple<string,string, string>("CROSS APPLY (SELECT coid, dbo.fn_NextChargeDate(coid, @date) AS NextChargeDate FROM Contract AS ctNextChargeDate WHERE ctNextChargeDate.coid = Contract.coid) AS tNextChargeDate",
                                ", NextChargeDate,",
                                ", dbo.fn_NextChargeDate(Contract.coid, @date) AS NextChargeDate,"),

                new Tuple<string,string, string>("CROSS APPLY (SELECT coid, dbo.fn_NextChargeAmount(coid, @date) AS NextChargeAmount FROM Contract AS ctNextChargeAmount WHERE ctNextChargeAmount.coid = Contract.coid) AS tNextChargeAmount",
                                ", NextChargeAmount,",
                                ", dbo.fn_NextChargeAmount(Contract.coid, @date) AS NextChargeAmount,")
            };

            // Example: "SELECT Contract.coid, Balance, Name FROM Contract" followed by the first
            // clause becomes "SELECT Contract.coid, dbo.fn_ContractBalance(Contract.coid, @date)
            // AS Balance, Name FROM Contract" with the clause text gone. The rules run in list
            // order, and each one looks only at the string left by the earlier rules.
            foreach (Tuple<string, string, string> instruction in splitSqlInstruction)
            {
                // The column reference is rewritten only when its clause was found. Item2 needs a
                // comma on both sides, so a column that is first or last in the select list is not
                // rewritten. ", Balance," does not occur inside ", StartBalance," because "Start"
                // sits between the comma and the name, so the rules do not overlap.
                if (statementSql.Contains(instruction.Item1))
                {
                    // The clause is removed before the column is rewritten, and Replace changes
                    // every occurrence, so repeated clause or column text is handled in one pass.
                    statementSql = statementSql.Replace(instruction.Item1, "");
                    statementSql = statementSql.Replace(instruction.Item2, instruction.Item3);
                }
            }

            // Returns the input unchanged when none of the clauses is present.
            return statementSql;
        }
    }

}
