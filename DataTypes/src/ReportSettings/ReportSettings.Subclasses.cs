/*
 * Holds report-settings classes that each carry the filter values for a report run and choose
 * which .rdlx layout file the report uses. The classes keep their values in
 * data-contract-serialized fields behind properties whose setters mostly skip unchanged values and
 * raise NotifyPropertyChanged. Most classes override SetReportFileName to map their current mode
 * to a file name stored in ReportFileName; the mode is a form type, a day-sheet type, a card flag
 * or an arrival-log grouping. The date-range classes recompute Date and EndDate from the clock
 * when a relative flag such as today or this month is turned on, and again on every read while it
 * stays on. Clone, UpdateSubtitle, IsUnfiltered and GetUnfilteredWarningMessage override base
 * ReportSettings members used for copying settings, building report headings and warning before a
 * large run.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Timers;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.Interfaces;

namespace Dorvolor.DataTypes.ReportSettings {
    #region -- Recent Plans Reports --

    /// <summary>
    /// Extends ADA2006Settings with a doctor-name signature flag, and sends every supported form
    /// type to an ADA2012 layout in place of the inherited mapping.
    /// </summary>
    [Serializable()]
    [DataContractAttribute()]
    public class ADA2012Settings : ADA2006Settings {
        [DataMemberAttribute()]
        private bool _isUseDoctorNameSig;

        public ADA2012Settings() {
        }

        /// <summary>
        /// A value is stored and announced only when it differs from the current one, so setting
        /// the same value twice raises no event.
        /// </summary>
        public bool IsUseDoctorNameSig {
            get { return _isUseDoctorNameSig; }
            set {
                if (value != _isUseDoctorNameSig) {
                    _isUseDoctorNameSig = value;
                    NotifyPropertyChanged("IsUseDoctorNameSig");
                }
            }
        }

        /// <summary>
        /// The argument is ignored, and the file is chosen from FormType alone. For example,
        /// FormType PartialForm sets ReportFileName to ADA2012-Partial.rdlx. A FormType with no
        /// case here throws NotImplementedException naming the value, so each new form type needs a
        /// case before it can be selected.
        /// </summary>
        public override void SetReportFileName(string reportFileName) {
            switch (this.FormType) {
                case ADA2006FormType.StatementOfActualServices:
                    this.ReportFileName = "ADA2012.rdlx";
                    break;
                case ADA2006FormType.PreTreatmentStatement:
                    this.ReportFileName = "ADA2012-PreTreatment.rdlx";
                    break;
                case ADA2006FormType.PartialForm:
                    this.ReportFileName = "ADA2012-Partial.rdlx";
                    break;
                case ADA2006FormType.ScheduledForms:
                    this.ReportFileName = "ADA2012-Scheduled.rdlx";
                    break;
                case ADA2006FormType.MiscCharges:
                    this.ReportFileName = "ADA2012-MiscCharge.rdlx";
                    break;
                case ADA2006FormType.InitialClaimSingleLine:
                    this.ReportFileName = "ADA2012-InitialClaimSingleLine.rdlx";
                    break;
                case ADA2006FormType.ScheduledFormSingleLine:
                    this.ReportFileName = "ADA2012-ScheduledSingleLine.rdlx";
                    break;
                case ADA2006FormType.CustomFeeSingleLine:
                    this.ReportFileName = "ADA2012-CustomFeeSingleLine.rdlx";
                    break;
                case ADA2006FormType.AllScheduled:
                    this.ReportFileName = "ADA2012-AllScheduled.rdlx";
                    break;
                default:
                    throw new NotImplementedException("This report type has not been implemented: " + this.FormType);
            }
        }

    }

    /// <summary>
    /// Canadian variant that picks layouts from FormTypeCanada. StatementOfActualServices and
    /// PreTreatmentStatement share one layout, and PreAuthorization has a layout of its own.
    /// </summary>
    public class CanadianInsuranceSettings3131 : CanadianInsuranceSettings
    {
        public CanadianInsuranceSettings3131()
        {
        }

        /// <summary>
        /// The fileName argument is not read. A FormTypeCanada value with no case throws
        /// NotImplementedException, with the value in the message.
        /// </summary>
        public override void SetReportFileName(string fileName)
        {
            switch (this.FormTypeCanada)
            {
                case CanadianInsFormType.StatementOfActualServices:
                    this.ReportFileName = "CanadianInsurance.rdlx";
                    break;
                case CanadianInsFormType.PreTreatmentStatement:
                    this.ReportFileName = "CanadianInsurance.rdlx";
                    break;
                case CanadianInsFormType.PartialForm:
                    this.ReportFileName = "CanadianInsurance-Partial.rdlx";
                    break;
                case CanadianInsFormType.ScheduledForms:
                    this.ReportFileName = "CanadianInsurance-Scheduled.rdlx";
                    break;
                case CanadianInsFormType.MiscCharges:
                    this.ReportFileName = "CanadianInsurance-MiscCharge.rdlx";
                    break;
                case CanadianInsFormType.InitialClaimSingleLine:
                    this.ReportFileName = "CanadianInsurance-InitialClaimSingleLine.rdlx";
                    break;
                case CanadianInsFormType.ScheduledFormSingleLine:
                    this.ReportFileName = "CanadianInsurance-ScheduledSingleLine.rdlx";
                    break;
                case CanadianInsFormType.PreAuthorization:
                    this.ReportFileName = "CanadianInsurance-PreAuthorization-3131.rdlx";
                    break;
                case CanadianInsFormType.AllScheduled:
                    this.ReportFileName = "CanadianInsurance-AllScheduled.rdlx";
                    break;
                default:
                    throw new NotImplementedException("This report type has not been implemented: " + this.FormTypeCanada);
            }
        }
     }

    /// <summary>
    /// Holds the filters for an appointment day sheet. These are a date range that can follow the
    /// clock, office and doctor ids, which appointment kinds and alerts to include, a procedure
    /// list and a spacing option; ADSType chooses the layout file.
    /// </summary>
    [Serializable()]
    [DataContractAttribute()]
    public class AppointmentDaySheetSettings : ReportSettings {
        /// <summary>
        /// _date and _endDate bound the range. The Date and EndDate getters overwrite them from the
        /// clock while one of the three relative flags below is on.
        /// </summary>
        [DataMemberAttribute()]
        protected DateTime _date;
        /// <summary>
        /// _isToday, _isThisMonth and _isNextMonth are kept mutually exclusive by their setters:
        /// turning one on turns the other two off.
        /// </summary>
        [DataMemberAttribute()]
        protected bool _isToday;
        [DataMemberAttribute()]
        protected bool _isThisMonth;
        [DataMemberAttribute()]
        protected bool _isNextMonth;

        [DataMemberAttribute()]
        protected DateTime _endDate;
        [DataMemberAttribute()]
        protected ADSReportType _adsType;
        [DataMemberAttribute()]
        protected String _sortOrder;
        [DataMemberAttribute()]
        protected int _officeId;
        [DataMemberAttribute()]
        protected int _orthodontistId;
        [DataMemberAttribute()]
        protected bool _isIncludeRecalls;
        [DataMemberAttribute()]
        protected bool _isIncludeRegularAppts;
        [DataMemberAttribute()]
        protected bool _isShowMedicalAlerts;
        [DataMemberAttribute()]
        protected bool _isShowOtherAlerts;
        /// <summary>
        /// Procedure ids to filter by. The constructor starts the list empty, and Clone gives the
        /// copy its own list with the same ids.
        /// </summary>
        [DataMemberAttribute()]
        protected List<int> _procedures;
        [DataMemberAttribute()]
        protected bool _isDoubleSpace;

        /// <summary>
        /// Both dates start at the current moment, time of day included, and no relative flag is
        /// set, so the range stays fixed until a flag is turned on. Regular appointments and both
        /// alert kinds start included; recalls start excluded.
        /// </summary>
        public AppointmentDaySheetSettings() {
            _date = DateTime.Now;
            _endDate = DateTime.Now;
            _procedures = new List<int>();
            _sortOrder = "";
            _isIncludeRecalls = false;
            _isIncludeRegularAppts = true;
            _isShowMedicalAlerts = true;
            _isShowOtherAlerts = true;
        }

        /// <summary>
        /// While a relative flag is on, reading Date first writes the clock-derived start through
        /// the setter, so a plain read can raise Date and EndDate change events. For example, with
        /// IsThisMonth on, a read on any day of a month stores and returns midnight on day 1 of
        /// that month.
        /// </summary>
        public DateTime Date
        {
            get
            {
                if (_isToday)
                {
                    this.Date = DateTime.Now;
                }
                else if (_isThisMonth)
                {
                    this.Date = new DateTime(DateTime.Now.Year,DateTime.Now.Month,1);
                }
                else if (_isNextMonth)
                {
                    this.Date=new DateTime(DateTime.Now.Year,DateTime.Now.Month,1).AddMonths(1);
                }
                return _date;
            }
            // Moving the start past EndDate pulls EndDate up to the same value, so the range does
            // not end before it starts. Moving the start earlier leaves EndDate as it is.
            set
            {
                if (value != _date)
                {
                    _date = value;
                    if (_date > this.EndDate)
                    {
                        this.EndDate = _date;
                    }
                    NotifyPropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// True while any relative flag is on. Each of the three flag setters raises IsSmartValue,
        /// so bindings to this property refresh.
        /// </summary>
        public bool IsSmartValue{
            get{
                return this.IsToday || this.IsThisMonth || this.IsNextMonth;
            }
        }

        public bool IsToday
        {
            get
            {
                return _isToday;
            }
            // Turning the flag on clears the other two flags first, then sets Date to the current
            // moment and copies it into EndDate, so both hold the same instant. Turning it off
            // leaves both dates as they were.
            set
            {
                if (value != _isToday)
                {
                    _isToday = value;
                    if (_isToday)
                    {
                        this.IsNextMonth = false;
                        this.IsThisMonth = false;
                        this.Date=DateTime.Now;
                        this.EndDate = this.Date;
                    }

                    NotifyPropertyChanged("IsToday");
                    NotifyPropertyChanged("IsSmartValue");
                }
            }
        }

        public bool IsThisMonth
        {
            get
            {
                return _isThisMonth;
            }
            // The other flags are cleared before the dates are set, because while either stays on
            // the getters keep rewriting the range for that flag. The range becomes day 1 of the
            // current month through day 1 of the next month minus one day, both at midnight. For a
            // 30-day month the end is day 30.
            set
            {
                if (value != _isThisMonth)
                {
                    _isThisMonth = value;
                    if (_isThisMonth)
                    {
                        this.IsToday = false;
                        this.IsNextMonth = false;
                        this.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month,1);
                        this.EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month,1).AddMonths(1).AddDays(-1);
                    }

                    NotifyPropertyChanged("IsThisMonth");
                    NotifyPropertyChanged("IsSmartValue");
                }
            }
        }

        public bool IsNextMonth
        {
            get
            {
                return _isNextMonth;
            }
            // The start is day 1 of the following month. The end is day 1 of this month plus two
            // months, minus one day, which is the last day of the following month. AddMonths
            // carries the year, so in December the range covers January of the next year.
            set
            {
                if (value != _isNextMonth)
                {
                    _isNextMonth = value;
                    if (_isNextMonth)
                    {
                        this.IsToday = false;
                        this.IsThisMonth = false;
                        this.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1);
                        this.EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(2).AddDays(-1);
                    }

                    NotifyPropertyChanged("IsNextMonth");
                    NotifyPropertyChanged("IsSmartValue");
                }
            }
        }

        /// <summary>
        /// Mirrors the Date getter: while a relative flag is on, it rewrites EndDate from the clock
        /// before returning it. Under IsToday it takes DateTime.Now again rather than Date, so the
        /// two values can differ by the time between reads.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                if (_isToday)
                {
                    this.EndDate = DateTime.Now;
                }
                else if (_isThisMonth)
                {
                    this.EndDate=new DateTime(DateTime.Now.Year, DateTime.Now.Month,1).AddMonths(1).AddDays(-1);
                }
                else if (_isNextMonth)
                {
                    this.EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(2).AddDays(-1);
                }
                return _endDate;
            }
            // No ordering check is made here; only the Date setter keeps EndDate at or after Date.
            set
            {
                if (value != _endDate)
                {
                    _endDate = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }

        /// <summary>
        /// The setter stores the value, re-derives ReportFileName and raises the event on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public ADSReportType ADSType {
            get { return _adsType; }
            set {
                this._adsType = value; //do NOT use property because it will reset report name, also do not use property in overridden SetReportFileName
                this.SetReportFileName(null);
                NotifyPropertyChanged("ADSType");
            }
        }

        public String SortOrder {
            get { return _sortOrder; }
            set {
                if (value != _sortOrder) {
                    _sortOrder = value;
                    NotifyPropertyChanged("SortOrder");
                }
            }
        }

        public int OfficeId {
            get { return _officeId; }
            set {
                if (value != _officeId) {
                    _officeId = value;
                    NotifyPropertyChanged("OfficeId");
                }
            }
        }

        public int OrthodontistId {
            get { return _orthodontistId; }
            set {
                if (value != _orthodontistId) {
                    _orthodontistId = value;
                    NotifyPropertyChanged("OrthodontistId");
                }
            }
        }

        public bool IsIncludeRecalls {
            get { return _isIncludeRecalls; }
            set {
                if (value != _isIncludeRecalls) {
                    _isIncludeRecalls = value;
                    NotifyPropertyChanged("IsIncludeRecalls");
                }
            }
        }

        public bool IsIncludeRegularAppts {
            get { return _isIncludeRegularAppts; }
            set {
                if (value != _isIncludeRegularAppts) {
                    _isIncludeRegularAppts = value;
                    NotifyPropertyChanged("IsIncludeRegularAppts");
                }
            }
        }

        public bool IsShowMedicalAlerts {
            get { return _isShowMedicalAlerts; }
            set {
                if (value != _isShowMedicalAlerts) {
                    _isShowMedicalAlerts = value;
                    NotifyPropertyChanged("IsShowMedicalAlerts");
                }
            }
        }

        public bool IsShowOtherAlerts {
            get { return _isShowOtherAlerts; }
            set {
                if (value != _isShowOtherAlerts) {
                    _isShowOtherAlerts = value;
                    NotifyPropertyChanged("IsShowOtherAlerts");
                }
            }
        }

        /// <summary>
        /// The comparison is by reference. Assigning a different list with the same ids still
        /// raises the event, and editing the current list in place raises nothing.
        /// </summary>
        public List<int> Procedures {
            get { return _procedures; }
            set {
                if (value!=_procedures) {
                    _procedures = value;
                    NotifyPropertyChanged("Procedures");
                }
            }
        }

        public bool IsDoubleSpace
        {
            get { return _isDoubleSpace; }
            set
            {
                if (value != _isDoubleSpace)
                {
                    _isDoubleSpace = value;
                    NotifyPropertyChanged("IsDoubleSpace");
                }
            }
        }
        /// <summary>
        /// Maps ADSType to a layout, and the argument is unused. A type with no case leaves
        /// ReportFileName as it was instead of throwing.
        /// </summary>
        public override void SetReportFileName(string reportFileName)
        {
            switch (this.ADSType)
            {
                case ADSReportType.Standard:
                    this.ReportFileName = "AppointmentDaySheet.rdlx";
                    break;
                case ADSReportType.Financial:
                    this.ReportFileName = "AppointmentDaySheet-Financial.rdlx";
                    break;
                case ADSReportType.Addendum:
                    this.ReportFileName = "AppointmentDaySheet-Addendum.rdlx";
                    break;
            }
        }

        /// <summary>
        /// Creates an instance of the runtime type through its parameterless constructor, then
        /// copies every writable public property by reflection. Reference-typed values are shared
        /// by this copy, and the setters run as they are copied, so a relative flag copied to the
        /// clone recomputes its dates from the clock. The two collections are then replaced below,
        /// so later edits to the clone's lists do not reach this object.
        /// </summary>
        public override ReportSettings Clone() {
            AppointmentDaySheetSettings clone = (AppointmentDaySheetSettings)Activator.CreateInstance(this.GetType());
            foreach (System.Reflection.PropertyInfo pi in this.GetType().GetProperties()) {
                if (pi.CanWrite) {
                    pi.SetValue(clone, pi.GetValue(this, null), null);
                }
            }
            // The clone gets a fresh dictionary filled with the same key/value pairs, so it owns
            // its subgroup answers.
            clone.SubgroupResponses = new Dictionary<int, string>();
            foreach (KeyValuePair<int, string> KVP in this._subgroupResponses) {
                clone.SubgroupResponses.Add(KVP.Key, KVP.Value);
            }

            clone.Procedures = new List<int>();
            foreach (int proc in this._procedures) {
                clone.Procedures.Add(proc);
            }

            return clone;
        }

        /// <summary>
        /// Uses the current culture's long date pattern. A single date is shown when EndDate is not
        /// after Date; otherwise the text is "start - end". Both values are read through the
        /// getters, so any relative flag refreshes them first.
        /// </summary>
        public override void UpdateSubtitle() {
            this.Subtitle = this.EndDate>this.Date?this.Date.ToString("D")+" - "+this.EndDate.ToString("D"):this.Date.ToString("D");
        }
    }

    /// <summary>
    /// Day sheet with its own Standard and Financial layouts; Addendum keeps the same layout name
    /// as the parent.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute]
    public class AppointmentDaySheetSettings3253 : AppointmentDaySheetSettings
    {
        public AppointmentDaySheetSettings3253()
        {

        }
        /// <summary>
        /// The ADSType setter calls SetReportFileName virtually, so for this type this mapping is
        /// the one used whenever the type changes.
        /// </summary>
        public override void SetReportFileName(string reportFileName)
        {
            switch (this.ADSType)
            {
                case ADSReportType.Standard:
                    this.ReportFileName = "AppointmentDaySheet3253.rdlx";
                    break;
                case ADSReportType.Financial:
                    this.ReportFileName = "AppointmentDaySheet-Financial3253.rdlx";
                    break;
                case ADSReportType.Addendum:
                    this.ReportFileName = "AppointmentDaySheet-Addendum.rdlx";
                    break;
            }
        }
    }


    /// <summary>
    /// Appointment card whose layout is chosen by two mutually exclusive flags: the excuse layout
    /// while _isUseExcuse is set, otherwise the receipt layout.
    /// </summary>
    [Serializable()]
    [DataContractAttribute()]
    public class ApptCard3235Settings : ApptCardFullSheetSettings {

        [DataMemberAttribute()]
        protected bool _isUseExcuse;
        [DataMemberAttribute()]
        protected bool _isUseReceipt;

        /// <summary>
        /// Excuse starts on and receipt off. The file name is set at once, so a new instance
        /// already points at the excuse layout.
        /// </summary>
        public ApptCard3235Settings() {
            _isUseExcuse = true;
            _isUseReceipt = false;
            this.SetReportFileName(null);
        }


        public bool IsUseExcuse {
            get {
                // Reading the flag re-derives ReportFileName each time, so it tracks _isUseExcuse.
                this.SetReportFileName(null);
                return _isUseExcuse;
            }
            // Turning excuse on sets IsUseReceipt to false. That setter does not call back here,
            // because it only touches IsUseExcuse when receipt is being turned on. Turning excuse
            // off neither turns receipt on nor refreshes the file name here; the next read of
            // IsUseExcuse does that and picks the receipt layout.
            set {
                if (value != _isUseExcuse) {
                    _isUseExcuse = value;
                    if (_isUseExcuse) {
                        this.IsUseReceipt = false;
                        this.SetReportFileName(null);
                    }
                    NotifyPropertyChanged("IsUseExcuse");
                }
            }
        }

        /// <summary>
        /// Turning receipt on clears the excuse flag and then re-derives the name, giving the
        /// receipt layout. Turning it off changes only this flag.
        /// </summary>
        public bool IsUseReceipt {
            get { return _isUseReceipt; }
            set {
                if (value != _isUseReceipt) {
                    _isUseReceipt = value;
                    if (_isUseReceipt) {
                        this.IsUseExcuse = false;
                        this.SetReportFileName(null);
                    }
                    NotifyPropertyChanged("IsUseReceipt");
                }
            }
        }

        /// <summary>
        /// With both flags off, this still gives the receipt layout, since only _isUseExcuse is
        /// tested.
        /// </summary>
        public override void SetReportFileName(string reportName) {
            if (_isUseExcuse) {
                this.ReportFileName = "AppointmentCardAE-3235.rdlx";
            }
            else {
                this.ReportFileName = "AppointmentCardAR-3235.rdlx";
            }
        }
    }

    
    /// <summary>
    /// Card with a single fixed layout plus an optional pair of reminder texts; no setting changes
    /// the layout name.
    /// </summary>
    [Serializable()]
    [DataContractAttribute()]
    public class ApptCard1054Settings : ApptCardFullSheetSettings {
        [DataMemberAttribute()]
        private bool _useReminders;

        [DataMemberAttribute()]
        private string _reminderText1;

        [DataMemberAttribute()]
        private string _reminderText2;


        /// <summary>
        /// Reminder texts start as empty strings rather than null, and reminders start off.
        /// </summary>
        public ApptCard1054Settings() {
            this.SetReportFileName(null);
            _reminderText1 = string.Empty;
            _reminderText2 = string.Empty;
        }

        public bool UseReminders {
            get { return _useReminders; }
            set {
                if (_useReminders != value) {
                    _useReminders = value;
                    NotifyPropertyChanged("UseReminders");
                }
            }
        }

        public string ReminderText1 {
            get { return _reminderText1; }
            set {
                if (value != _reminderText1) {
                    _reminderText1 = value;
                    NotifyPropertyChanged("ReminderText1");
                }
            }
        }

        public string ReminderText2 {
            get { return _reminderText2; }
            set {
                if (value != _reminderText2) {
                    _reminderText2 = value;
                    NotifyPropertyChanged("ReminderText2");
                }
            }
        }
        
        public override void SetReportFileName(string reportName) {
            this.ReportFileName = "AppointmentCardThirdHeight-1054.rdlx";
        }
    }

    [Serializable()]
    [DataContractAttribute()]
    public class ContractTotalSettings : ReportWithTwoDatesSettings {
        [DataMemberAttribute()]
        protected bool _isLastMonth;
        public ContractTotalSettings() { }

        /// <summary>
        /// Turning the flag on sets the range to day 1 of the previous month through the day before
        /// day 1 of this month. In January, AddMonths(-1) gives December of the prior year.
        /// IsLastMonth is announced before the dates change, so listeners reacting to it still see
        /// the old range.
        /// </summary>
        public bool IsLastMonth {
            get { return _isLastMonth; }
            set {
                if (value != _isLastMonth) {
                    _isLastMonth = value;
                    NotifyPropertyChanged("IsLastMonth");
                    if (_isLastMonth) {
                        this.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1);
                        this.EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Form values for a pre-authorization: patient responsibility, months valid, free-text fields,
    /// treatment type, subscriber signature, form date and two amounts.
    /// </summary>
    [Serializable()]
    [DataContractAttribute()]
    public class CanadianPreAuth3131Settings : ReportSettings
    {
        [DataMemberAttribute()]
        protected string _dentistOnly;
        [DataMemberAttribute()]
        protected int _patientResId;
        [DataMemberAttribute()]
        protected string _patientResDescr;
        [DataMemberAttribute()]
        private int _monthsValid;
        [DataMemberAttribute()]
        private string _comments;
        [DataMemberAttribute()]
        private string _briefDescription;
        [DataMemberAttribute()]
        private bool _useFindings;
        [DataMemberAttribute()]
        private PreAuthorizationTreatmentType _preAuthTreatmentType;
        [DataMemberAttribute()]
        protected bool _includePatientInfo;
        [DataMemberAttribute()]
        protected string _subscriberSignature;
        [DataMemberAttribute()]
        protected System.DateTime _formDate;
        [DataMemberAttribute()]
        protected float _initialAmt;
        [DataMemberAttribute()]
        protected float _diagnosticAmt;

        /// <summary>
        /// The amounts start at 0 and 400. Other fields keep their type defaults, so the strings
        /// start null and FormDate starts at DateTime.MinValue.
        /// </summary>
        public CanadianPreAuth3131Settings()
        {
            _initialAmt = 0.0F;
            _diagnosticAmt = 400.0F;
        }


        public string DentistOnly
        {
            get { return _dentistOnly; }
            set
            {
                if (value != _dentistOnly)
                {
                    _dentistOnly = value;
                    NotifyPropertyChanged("DentistOnly");
                }
            }
        }


        public int PatientResId
        {
            get { return _patientResId; }
            set
            {
                if (value != _patientResId)
                {
                    _patientResId = value;
                    NotifyPropertyChanged("PatientResId");
                }
            }
        }


        public string PatientResDescr
        {
            get { return _patientResDescr; }
            set
            {
                if (value != _patientResDescr)
                {
                    _patientResDescr = value;
                    NotifyPropertyChanged("PatientResDescr");
                }
            }
        }

        /// <summary>
        /// Sees each change raised through NotifyPropertyChanged on this object. When the change is
        /// SubgroupId and the new id is positive, the patient responsibility id is reset to 0 and
        /// its text to "" before the event goes out. Those resets raise their own events, which
        /// pass through here under other names and so do not loop.
        /// </summary>
        protected override void NotifyPropertyChanged(string propertyName)
        {
            if (propertyName == "SubgroupId")
            {
                if (this.SubgroupId > 0)
                {
                    this.PatientResId = 0;
                    this.PatientResDescr = "";
                }
            }
            base.NotifyPropertyChanged(propertyName);
        }


        public int MonthsValid
        {
            get { return _monthsValid; }
            set
            {
                if (value != _monthsValid)
                {
                    _monthsValid = value;
                    NotifyPropertyChanged("MonthsValid");
                }
            }
        }


        public string Comments
        {
            get { return _comments; }
            set
            {
                if (value != _comments)
                {
                    _comments = value;
                    NotifyPropertyChanged("Comments");
                }
            }
        }


        public string BriefDescription
        {
            get { return _briefDescription; }
            set
            {
                if (value != _briefDescription)
                {
                    _briefDescription = value;
                    NotifyPropertyChanged("BriefDescription");
                }
            }
        }


        public bool UseFindings
        {
            get { return _useFindings; }
            set
            {
                if (value != _useFindings)
                {
                    _useFindings = value;
                    NotifyPropertyChanged("UseFindings");
                }
            }
        }


        public PreAuthorizationTreatmentType PreAuthTreatmentType
        {
            get { return _preAuthTreatmentType; }
            set
            {
                if (value != _preAuthTreatmentType)
                {
                    _preAuthTreatmentType = value;
                    NotifyPropertyChanged("PreAuthTreatmentType");
                }
            }
        }


        public bool IncludePatientInfo
        {
            get { return _includePatientInfo; }
            set
            {
                if (value != _includePatientInfo)
                {
                    _includePatientInfo = value;
                    NotifyPropertyChanged("IncludePatientInfo");
                }
            }
        }


        public string SubscriberSignature
        {
            get { return _subscriberSignature; }
            set
            {
                if (value != _subscriberSignature)
                {
                    _subscriberSignature = value;
                    NotifyPropertyChanged("SubscriberSignature");
                }
            }
        }


        public System.DateTime FormDate
        {
            get { return _formDate; }
            set
            {
                if (value != _formDate)
                {
                    _formDate = value;
                    NotifyPropertyChanged("FormDate");
                }
            }
        }


        /// <summary>
        /// Amounts are float and compared exactly, so any difference, however small, counts as a
        /// change and raises the event.
        /// </summary>
        public float InitialAmt
        {
            get { return _initialAmt; }
            set
            {
                if (value != _initialAmt)
                {
                    _initialAmt = value;
                    NotifyPropertyChanged("InitialAmt");
                }
            }
        }


        public float DiagnosticAmt
        {
            get { return _diagnosticAmt; }
            set
            {
                if (value != _diagnosticAmt)
                {
                    _diagnosticAmt = value;
                    NotifyPropertyChanged("DiagnosticAmt");
                }
            }
        }
    }

    /// <summary>
    /// Two-date settings narrowed by office and doctor, with procedure and assistant lists and
    /// arrival-log options. Which of these apply depends only on ReportId.
    /// </summary>
    [Serializable()]
    [DataContractAttribute()]
    public class DoctorOfficeTwoDatesSettings : ReportWithTwoDatesSettings {
        [DataMemberAttribute()]
        protected int _officeId;

        [DataMemberAttribute()]
        protected int _orthodontistId;

        [DataMemberAttribute()]
        protected string _officeAbbr;

        [DataMemberAttribute()]
        protected string _orthodontistAbbr;

        [DataMemberAttribute()]
        protected List<int> _procedures;
        
        [DataMemberAttribute()]
        protected List<int> _assistants;

        [DataMemberAttribute()]
        protected ArrivalLogGroupOptions _arrivalLogGroupBy;

        [DataMemberAttribute()]
        private bool _useArrivalTime;
 
        /// <summary>
        /// The lists start empty so callers can add without null checks. Arrival time starts on,
        /// and grouping starts by date.
        /// </summary>
        public DoctorOfficeTwoDatesSettings() {
            _procedures = new List<int>();
            _assistants = new List<int>();
            _useArrivalTime = true;
            _arrivalLogGroupBy = ArrivalLogGroupOptions.Date;
        }

        public int OfficeId {
            get { return _officeId; }
            set {
                if (value != _officeId) {
                    _officeId = value;
                    NotifyPropertyChanged("OfficeId");
                }
            }
        }

        public int OrthodontistId {
            get { return _orthodontistId; }
            set {
                if (value != _orthodontistId) {
                    _orthodontistId = value;
                    NotifyPropertyChanged("OrthodontistId");
                }
            }
        }

        public string OfficeAbbr {
            get { return _officeAbbr; }
            set {
                if (value != _officeAbbr) {
                    _officeAbbr = value;
                    NotifyPropertyChanged("OfficeAbbr");
                }
            }
        }

        public string OrthodontistAbbr {
            get { return _orthodontistAbbr; }
            set {
                if (value != _orthodontistAbbr) {
                    _orthodontistAbbr = value;
                    NotifyPropertyChanged("OrthodontistAbbr");
                }
            }
        }

        public List<int> Procedures {
            get { return _procedures; }
            set {
                if (value != _procedures) {
                    _procedures = value;
                    NotifyPropertyChanged("Procedures");
                }
            }
        }

        /// <summary>
        /// Procedures apply to the arrival log and comfort-visit reports.
        /// </summary>
        public bool ShowProcedures {
            get { return this.IsArrivalLog || this.IsComfortVisit; }
        }

        public List<int> Assistants {
            get { return _assistants; }
            set {
                if (value != _assistants) {
                    _assistants = value;
                    NotifyPropertyChanged("Assistants");
                }
            }
        }

        /// <summary>
        /// Assistants apply to the unsigned-chart report as well as the two reports that show
        /// procedures.
        /// </summary>
        public bool ShowAssistants {
            get { return this.IsUnsignedChart || this.IsArrivalLog || this.IsComfortVisit; }
        }

        /// <summary>
        /// The file name is re-derived after the event is raised, so ArrivalLogGroupBy listeners
        /// still see the old ReportFileName.
        /// </summary>
        public ArrivalLogGroupOptions ArrivalLogGroupBy {
            get { return _arrivalLogGroupBy; }
            set {
                if (value != _arrivalLogGroupBy) {
                    _arrivalLogGroupBy = value;
                    NotifyPropertyChanged("ArrivalLogGroupBy");
                    this.SetReportFileName(null);
                }
            }
        }

        public bool UseArrivalTime {
            get { return _useArrivalTime; }
            set {
                if (value != _useArrivalTime) {
                    _useArrivalTime = value;
                    NotifyPropertyChanged("UseArrivalTime");
                }
            }
        }


        /// <summary>
        /// Keeps the base subtitle and builds a second line from the stored abbreviations, which
        /// are not looked up here. A null abbreviation appends nothing, leaving for example
        /// "Office: ,  Doctor: ".
        /// </summary>
        public override void UpdateSubtitle() {
            base.UpdateSubtitle();
            this.Subtitle2 = "Office: ";
            this.Subtitle2 += _officeAbbr;
            this.Subtitle2 += ",  Doctor: ";
            this.Subtitle2 += _orthodontistAbbr;
        }

        /// <summary>
        /// Each report-kind test compares ReportId with one fixed id, so at most one of the three
        /// is true.
        /// </summary>
        public bool IsArrivalLog {
            get { return this.ReportId == 171; }
        }
        public bool IsUnsignedChart {
            get { return this.ReportId == 360; }
        }
        public bool IsComfortVisit {
            get { return this.ReportId == 362; }
        }

        /// <summary>
        /// For the arrival log, the grouping option replaces any name passed in. Assistant and
        /// Procedure have their own layouts, and every other option, Date included, gets
        /// ArrivalLog.rdlx. For other reports the argument goes to the base unchanged.
        /// </summary>
        public override void SetReportFileName(string reportFileName){
            if (this.IsArrivalLog) {
                if (this.ArrivalLogGroupBy == ArrivalLogGroupOptions.Assistant) {
                    reportFileName = "ArrivalLog-Assistant.rdlx";
                }
                else if (this.ArrivalLogGroupBy == ArrivalLogGroupOptions.Procedure) {
                    reportFileName="ArrivalLog-Procedure.rdlx";
                }
                else {
                    reportFileName = "ArrivalLog.rdlx";
                }
            }
            base.SetReportFileName(reportFileName);
        }
    }

    /// <summary>
    /// Adds filters by date, amount and batch number, each switched on by its own flag.
    /// </summary>
    [Serializable()]
    [DataContract()]
    public class BulkPaymentSettings : DoctorOfficeTwoDatesSettings {
        [DataMemberAttribute()]
        private bool _isFilterByDate;

        [DataMemberAttribute()]
        private bool _isFilterByAmount;

        [DataMemberAttribute()]
        private bool _isFilterByBatchNumber;

        [DataMemberAttribute()]
        private Money _amount;

        [DataMemberAttribute()]
        private string _batchNumber;

        /// <summary>
        /// Only date filtering starts on. The amount and batch filters start off, with Amount at
        /// its type's default and BatchNumber null.
        /// </summary>
        public BulkPaymentSettings() {
            _isFilterByDate = true;
        }

        public bool IsFilterByDate {
            get { return _isFilterByDate; }
            set {
                if (value != _isFilterByDate) {
                    _isFilterByDate = value;
                    NotifyPropertyChanged("IsFilterByDate");
                }
            }
        }

        public bool IsFilterByAmount {
            get { return _isFilterByAmount; }
            set {
                if (value != _isFilterByAmount) {
                    _isFilterByAmount = value;
                    NotifyPropertyChanged("IsFilterByAmount");
                }
            }
        }

        public bool IsFilterByBatchNumber {
            get { return _isFilterByBatchNumber; }
            set {
                if (value != _isFilterByBatchNumber) {
                    _isFilterByBatchNumber = value;
                    NotifyPropertyChanged("IsFilterByBatchNumber");
                }
            }
        }

        public Money Amount {
            get { return _amount; }
            set {
                if (value != _amount) {
                    _amount = value;
                    NotifyPropertyChanged("Amount");
                }
            }
        }

        public string BatchNumber {
            get { return _batchNumber; }
            set {
                if (value != _batchNumber) {
                    _batchNumber = value;
                    NotifyPropertyChanged("BatchNumber");
                }
            }
        }

        /// <summary>
        /// Starts from an empty subtitle. The base date text and a separator are added only when
        /// filtering by date, and the deposit office follows. With the date filter off, the result
        /// is just "Deposit Office: " plus the abbreviation. Because the base call also builds the
        /// office/doctor line in Subtitle2, Subtitle2 is refreshed only when filtering by date.
        /// </summary>
        public override void UpdateSubtitle() {
            this.Subtitle = string.Empty;
            if (_isFilterByDate) {
                base.UpdateSubtitle();
                this.Subtitle += ";  ";
            }
            this.Subtitle += string.Format("Deposit Office: {0}", _officeAbbr);
        }
    }

    /// <summary>
    /// Single-date settings with a destination, a follow-today flag and an insurance-exclusion
    /// flag.
    /// </summary>
    [Serializable()]
    [DataContractAttribute()]
    public class ReportWithDateSettings : ReportSettings {
        [DataMemberAttribute()]
        protected int _destinationId;
        [DataMemberAttribute()]
        protected String _destinationName;
        [DataMemberAttribute()]
        protected DateTime _date;
        [DataMemberAttribute()]
        protected bool _isToday;
        [DataMemberAttribute()]
        private bool _isExcludeIns;

        /// <summary>
        /// Date starts at midnight today with DateTimeKind.Unspecified, so it carries no local or
        /// UTC marking.
        /// </summary>
        public ReportWithDateSettings()
        {
            _date = DateTime.SpecifyKind(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day), DateTimeKind.Unspecified);
            
        }

        public int DestinationId {
            get { return _destinationId; }
            set {
                if (value!=_destinationId) {
                    _destinationId = value;
                    NotifyPropertyChanged("DestinationId");
                }
            }
        }
        public String DestinationName {
            get { return _destinationName; }
            set {
                if (value != _destinationName) {
                    _destinationName = value;
                    NotifyPropertyChanged("DestinationName");
                }
            }
        }

        /// <summary>
        /// While IsToday is on, each read resets Date to the current day at midnight through the
        /// setter. A settings object kept past midnight therefore moves to the new day and raises
        /// Date on that read.
        /// </summary>
        public DateTime Date {
            get {
                if (_isToday) {
                    this.Date = DateTime.SpecifyKind(new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day),DateTimeKind.Unspecified);
                }
                return _date; 
            }
            set {
                if (value != _date) {
                    _date = value;
                    NotifyPropertyChanged("Date");
                }
            }
        }

        public bool IsToday
        {
            get{
                return _isToday;
            }
            // Turning the flag on snaps Date to today; turning it off keeps the last computed day
            // as a fixed date.
            set{
                if (value != _isToday){
                    _isToday = value;
                    if (_isToday)
                    {
                        this.Date = DateTime.SpecifyKind(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day), DateTimeKind.Unspecified);
                    }
                    NotifyPropertyChanged("IsToday");
                }
            }
        }

        public bool IsExcludeIns
        {
            get { return _isExcludeIns; }
            set
            {
                if (value != _isExcludeIns)
                {
                    _isExcludeIns = value;
                    NotifyPropertyChanged("IsExcludeIns");
                }
            }
        }

        /// <summary>
        /// Only two report ids can count as unfiltered, and only when no subgroup is chosen, which
        /// is SubgroupId 0. Every other report returns false.
        /// </summary>
        public override bool IsUnfiltered() {
            if (this.ReportId == 80 || this.ReportId == 345) {
                return this.SubgroupId==0;
            }
            return false;
        }

        /// <summary>
        /// The text is the same whichever report triggers it; the \n puts the question on its own
        /// line.
        /// </summary>
        public override string GetUnfilteredWarningMessage() {
            return "Warning:  Running this report without a subgroup"
                    + " will result in a large number of results and can"
                    + " take an extended amount of time.\n"
                    + "Do you wish to continue?";
        }

        /// <summary>
        /// Uses the current culture's long date pattern and reads through Date, so the today flag
        /// refreshes the value first.
        /// </summary>
        public override void UpdateSubtitle() {
            this.Subtitle = Date.ToString("D");
        }
    }


    #endregion

}//namespace Dorvolor.DataTypes.ReportSettings
