/*
 * Holds settings objects for individual reports, each derived from ReportSettings and marked for
 * data-contract serialization. Setters store a value and raise a change notice through
 * NotifyPropertyChanged; most skip both when the value is unchanged. Some setters also re-run
 * SetReportFileName, which maps the current form or card type to a .rdlx template name in
 * ReportFileName, and some overrides of UpdateSubtitle build Subtitle from the chosen values. Some
 * properties drive others: a miscellaneous charge type sets the exclude-other-insurance flag, a
 * later start date pushes the end date forward, a reminder type sets the procedure-reminder flag,
 * and on VIP slips the receipt and excuse sections switch each other off. The template selection
 * methods throw NotImplementedException for any type they do not map.
 */
namespace Dorvolor.DataTypes.ReportSettings
{
    using Dorvolor.DataTypes.Interfaces;
    using Enum = Dorvolor.DataTypes.Enumerations;

    using Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Settings for the ADA2006 report: which form variant to print, form and procedure dates,
    /// billing and treating provider choices, signature-on-file flags, and the custom fee and
    /// insurance code values. The variant chosen in FormType picks the template.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class ADA2006Settings : ReportSettings
    {
        #region Members

        [DataMemberAttribute]
        DateTime _procedureDate;
        [DataMemberAttribute]
        public string _insuranceFormType;
        [DataMemberAttribute]
        bool _showProcedureDate;
        [DataMemberAttribute]
        protected DateTime _formDate;
        [DataMemberAttribute]
        protected bool _isToday;
        [DataMemberAttribute]
        protected bool _usePatientOfficeBilling;
        [DataMemberAttribute]
        protected bool _usePatientOfficeTreating;
        [DataMemberAttribute]
        protected int _billingNPI;
        [DataMemberAttribute]
        protected int _treatingNPI;
        [DataMemberAttribute]
        protected bool _isPatientSigOnFile;
        [DataMemberAttribute]
        protected bool _isInsuredSigOnFile;
        [DataMemberAttribute]
        protected bool _isDoctorSigOnFile;
        [DataMemberAttribute]
        protected bool _includeCurrentMonth;
        [DataMemberAttribute]
        protected int _insDetailId;
        [DataMemberAttribute]
        protected bool _excludeOtherInsurance;
        [DataMemberAttribute]
        protected int _patientId;
        [DataMemberAttribute]
        protected DateTime _miscChargeStartDate;
        [DataMemberAttribute]
        protected DateTime _miscChargeEndDate;
        /// <summary>
        /// These four fields carry no DataMember attribute. The first three are serialized through
        /// the DataMember attributes on FormType, UseOfficeLicense and UsePracticeName instead, so
        /// those setters run when an object is read back, and reading back FormType also re-runs
        /// SetReportFileName.
        /// </summary>
        Enum.ADA2006FormType _formType;
        bool _useOfficeLicense;
        bool _usePracticeName;
        [DataMemberAttribute]
        string _insuranceCodeCode;
        [DataMemberAttribute]
        string _insuranceCodeDescr;
        [DataMemberAttribute]
        string _alternateCodeDescr;
        [DataMemberAttribute]
        Dorvolor.DataTypes.Money _customFee;
        float _customFeeFloat;
        [DataMemberAttribute]
        Enum.ADA2006MiscChargeType _miscChargeType;
        [DataMemberAttribute]
        bool _excludeNoCode;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ADA2006Settings class.
        /// </summary>
        public ADA2006Settings()
        {
            // Fields are assigned directly, so none of these defaults raises a change notice and
            // no template is chosen here. ReportFileName is first set when FormType or
            // InsuranceFormType is assigned. The miscellaneous charge window defaults to the month
            // that ends at construction time, and the AllCharges type matches
            // ExcludeOtherInsurance left false, as the MiscChargeType setter would also leave it.
            // A data-contract read does not run this constructor, so these defaults apply only to
            // objects created with new.
            _insuranceFormType = "Statement of Actual Services";
            _formDate = DateTime.Now;
            _treatingNPI = 1;
            _miscChargeStartDate = DateTime.Now.AddMonths(-1);
            _miscChargeEndDate = DateTime.Now;
            _procedureDate = DateTime.Now;
            _customFee = (Money)0L;
            _customFeeFloat = 0;
            _alternateCodeDescr = string.Empty;
            _insuranceCodeDescr = string.Empty;
            _miscChargeType = Enum.ADA2006MiscChargeType.AllCharges;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Unlike most properties here, ProcedureDate and ShowProcedureDate notify on every
        /// assignment, even when the value is the same.
        /// </summary>
        public DateTime ProcedureDate
        {
            get { return _procedureDate; }
            set
            {
                _procedureDate = value;
                NotifyPropertyChanged("ProcedureDate");
            }
        }

        /// <summary>
        /// Insurance Form Type
        /// </summary>
        [Obsolete("Replaced by FormType")]
        public string InsuranceFormType
        {
            get { return _insuranceFormType; }
            set
            {
                if (value != _insuranceFormType)
                {
                    _insuranceFormType = value;
                    // SetReportFileName ignores this string and selects the template from
                    // FormType. Changing only this value therefore re-selects the template for the
                    // current FormType.
                    NotifyPropertyChanged("insuranceFormType");
                    SetReportFileName(null);
                }
            }
        }

        public bool ShowProcedureDate
        {
            get { return _showProcedureDate; }
            set
            {
                _showProcedureDate = value;
                NotifyPropertyChanged("ShowProcedureDate");
            }
        }

        /// <summary>
        /// While IsToday is true, each read moves the stored date to the current time through the
        /// setter. A read can therefore raise a FormDate change notice. While IsToday is false, the
        /// stored date is returned unchanged.
        /// </summary>
        public DateTime FormDate
        {
            get
            {
                if (_isToday) FormDate = DateTime.Now;
                return _formDate;
            }
            set
            {
                if (value != _formDate)
                {
                    _formDate = value;
                    NotifyPropertyChanged("FormDate");
                }
            }
        }

        public bool IsToday
        {
            get { return _isToday; }
            set
            {
                if (value != _isToday)
                {
                    _isToday = value;
                    // Turning IsToday on refreshes FormDate at once. Turning it off keeps the last
                    // refreshed time as a fixed date.
                    if (_isToday) FormDate = DateTime.Now;
                    NotifyPropertyChanged("IsToday");
                    NotifyPropertyChanged("IsSmartValue");
                }
            }
        }

        /// <summary>
        /// The setters from here on follow one pattern unless noted: store and notify only when the
        /// new value differs, so assigning the current value raises nothing.
        /// </summary>
        public bool UsePatientOfficeBilling
        {
            get { return _usePatientOfficeBilling; }
            set
            {
                if (value != _usePatientOfficeBilling)
                {
                    _usePatientOfficeBilling = value;
                    NotifyPropertyChanged("UsePatientOfficeBilling");
                }
            }
        }

        public bool UsePatientOfficeTreating
        {
            get { return _usePatientOfficeTreating; }
            set
            {
                if (value != _usePatientOfficeTreating)
                {
                    _usePatientOfficeTreating = value;
                    NotifyPropertyChanged("UsePatientOfficeTreating");
                }
            }
        }

        public int BillingNPI
        {
            get { return _billingNPI; }
            set
            {
                if (value != _billingNPI)
                {
                    _billingNPI = value;
                    NotifyPropertyChanged("BillingNPI");
                }
            }
        }

        public int TreatingNPI
        {
            get { return _treatingNPI; }
            set
            {
                if (value != _treatingNPI)
                {
                    _treatingNPI = value;
                    NotifyPropertyChanged("TreatingNPI");
                }
            }
        }

        public bool IsPatientSigOnFile
        {
            get { return _isPatientSigOnFile; }
            set
            {
                if (value != _isPatientSigOnFile)
                {
                    _isPatientSigOnFile = value;
                    NotifyPropertyChanged("IsPatientSigOnFile");
                }
            }
        }

        public bool IsInsuredSigOnFile
        {
            get { return _isInsuredSigOnFile; }
            set
            {
                if (value != _isInsuredSigOnFile)
                {
                    _isInsuredSigOnFile = value;
                    NotifyPropertyChanged("IsInsuredSigOnFile");
                }
            }
        }

        public bool IsDoctorSigOnFile
        {
            get { return _isDoctorSigOnFile; }
            set
            {
                if (value != _isDoctorSigOnFile)
                {
                    _isDoctorSigOnFile = value;
                    NotifyPropertyChanged("IsDoctorSigOnFile");
                }
            }
        }

        public bool IncludeCurrentMonth
        {
            get { return _includeCurrentMonth; }
            set
            {
                if (value != _includeCurrentMonth)
                {
                    _includeCurrentMonth = value;
                    NotifyPropertyChanged("IncludeCurrentMonth");
                }
            }
        }

        public int InsDetailId
        {
            get { return _insDetailId; }
            set
            {
                if (value != _insDetailId)
                {
                    _insDetailId = value;
                    NotifyPropertyChanged("InsDetailId");
                }
            }
        }

        public bool ExcludeOtherInsurance
        {
            get { return _excludeOtherInsurance; }
            set
            {
                if (value != _excludeOtherInsurance)
                {
                    _excludeOtherInsurance = value;
                    NotifyPropertyChanged("ExcludeOtherInsurance");
                }
            }
        }

        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (value != _patientId)
                {
                    _patientId = value;
                    NotifyPropertyChanged("PatientId");
                }
            }
        }

        public DateTime MiscChargeStartDate
        {
            get { return _miscChargeStartDate; }
            set
            {
                if (value != _miscChargeStartDate)
                {
                    _miscChargeStartDate = value;
                    NotifyPropertyChanged("MiscChargeStartDate");
                }
            }
        }

        public DateTime MiscChargeEndDate
        {
            get { return _miscChargeEndDate; }
            set
            {
                if (value != _miscChargeEndDate)
                {
                    _miscChargeEndDate = value;
                    NotifyPropertyChanged("MiscChargeEndDate");
                }
            }
        }

        [DataMemberAttribute]
        public Enum.ADA2006FormType FormType
        {
            get { return _formType; }
            // There is no change check here, so every assignment notifies and re-selects the
            // template. The field is stored and the notice sent before selection runs. An unmapped
            // value therefore stays in _formType and is announced, even though SetReportFileName
            // then throws out of this setter.
            set
            {
                _formType = value;
                NotifyPropertyChanged("FormType");
                SetReportFileName(null);
            }
        }

        [DataMemberAttribute]
        public bool UseOfficeLicense
        {
            get { return _useOfficeLicense; }
            set
            {
                if (value != _useOfficeLicense)
                {
                    _useOfficeLicense = value;
                    NotifyPropertyChanged("UseOfficeLicense");
                }
            }
        }

        [DataMemberAttribute]
        public bool UsePracticeName
        {
            get { return _usePracticeName; }
            set
            {
                if (value != _usePracticeName)
                {
                    _usePracticeName = value;
                    NotifyPropertyChanged("UsePracticeName");
                }
            }
        }

        public string InsuranceCodeCode
        {
            get { return _insuranceCodeCode; }
            set
            {
                if (value != _insuranceCodeCode)
                {
                    _insuranceCodeCode = value;
                    NotifyPropertyChanged("InsuranceCodeCode");
                }
            }
        }

        public string InsuranceCodeDescr
        {
            get { return _insuranceCodeDescr; }
            set
            {
                if (value != _insuranceCodeDescr)
                {
                    _insuranceCodeDescr = value;
                    NotifyPropertyChanged("InsuranceCodeDescr");
                }
            }
        }

        public string AlternateCodeDescr
        {
            get { return _alternateCodeDescr; }
            set
            {
                if (value != _alternateCodeDescr)
                {
                    _alternateCodeDescr = value;
                    NotifyPropertyChanged("AlternateCodeDescr");
                }
            }
        }

        public Money CustomFee
        {
            get { return _customFee; }
            set
            {
                if (value != _customFee)
                {
                    _customFee = value;
                    NotifyPropertyChanged("CustomFee");
                }
            }
        }

        /// <summary>
        /// The getter reads from CustomFee, and the setter stores the value in CustomFee too.
        /// </summary>
        public float CustomFeeFloat
        {
            // The value is derived from _customFee, so it follows any change made through
            // CustomFee. The setter compares against this derived value rather than against
            // _customFeeFloat.
            get { return (float)_customFee.Amount; }
            set
            {
                if (value != CustomFeeFloat)
                {
                    _customFeeFloat = value;
                    // The new Money keeps the Culture of the current fee. It is assigned through
                    // the CustomFee property, so a change raises the CustomFee notice first and
                    // the CustomFeeFloat notice second.
                    CustomFee = new Money(value, _customFee.Culture);
                    NotifyPropertyChanged("CustomFeeFloat");
                }
            }
        }

        public Enum.ADA2006MiscChargeType MiscChargeType
        {
            get { return _miscChargeType; }
            set
            {
                if (value != _miscChargeType)
                {
                    _miscChargeType = value;
                    // AllCharges clears ExcludeOtherInsurance and any other charge type sets it.
                    // Because this goes through the property, the ExcludeOtherInsurance notice
                    // comes before the MiscChargeType notice. A later direct assignment to
                    // ExcludeOtherInsurance can still override the flag.
                    if (_miscChargeType == Enum.ADA2006MiscChargeType.AllCharges)
                        ExcludeOtherInsurance = false;
                    else
                        ExcludeOtherInsurance = true;

                    NotifyPropertyChanged("MiscChargeType");
                }
            }
        }

        public bool ExcludeNoCode
        {
            get { return _excludeNoCode; }
            set
            {
                if (value != _excludeNoCode)
                {
                    _excludeNoCode = value;
                    NotifyPropertyChanged("ExcludeNoCode");
                }
            }
        }

        #endregion

        #region Primary Methods and Overrides


        /// <summary>
        /// The parameter is ignored and the name comes only from FormType. For example, PartialForm
        /// gives "ADA2006-Partial.rdlx". A FormType with no case below throws and leaves
        /// ReportFileName as it was.
        /// </summary>
        public override void SetReportFileName(string reportFileName)
        {
            switch (FormType)
            {
                case Enum.ADA2006FormType.StatementOfActualServices:
                    ReportFileName = "ADA2006.rdlx";
                    break;
                case Enum.ADA2006FormType.PreTreatmentStatement:
                    ReportFileName = "ADA2006-PreTreatment.rdlx";
                    break;
                case Enum.ADA2006FormType.PartialForm:
                    ReportFileName = "ADA2006-Partial.rdlx";
                    break;
                case Enum.ADA2006FormType.ScheduledForms:
                    ReportFileName = "ADA2006-Scheduled.rdlx";
                    break;
                case Enum.ADA2006FormType.MiscCharges:
                    ReportFileName = "ADA2006-MiscCharge.rdlx";
                    break;
                case Enum.ADA2006FormType.InitialClaimSingleLine:
                    ReportFileName = "ADA2006-InitialClaimSingleLine.rdlx";
                    break;
                case Enum.ADA2006FormType.ScheduledFormSingleLine:
                    ReportFileName = "ADA2006-ScheduledSingleLine.rdlx";
                    break;
                case Enum.ADA2006FormType.CustomFeeSingleLine:
                    ReportFileName = "ADA2006-CustomFeeSingleLine.rdlx";
                    break;
                case Enum.ADA2006FormType.AllScheduled:
                    ReportFileName = "ADA2006-AllScheduled.rdlx";
                    break;
                default:
                    throw new NotImplementedException("This report type has not been implemented: " + FormType.ToString());
            }
        }

        #endregion
    }

    /// <summary>
    /// Base for reports over a date range with an optional destination. Date is the start, EndDate
    /// the end, and UpdateSubtitle shows the range.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class ReportWithTwoDatesSettings : ReportSettings
    {
        #region Members
        /// <summary>
        /// om and oo back DestinationId and DestinationName.
        /// </summary>
        [DataMemberAttribute]
        protected int om;
        [DataMemberAttribute]
        protected string oo;
        [DataMemberAttribute]
        protected DateTime _date;
        [DataMemberAttribute]
        protected DateTime _enddate;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ReportWithTwoDatesSettings class.
        /// </summary>
        public ReportWithTwoDatesSettings()
        {
            // Both dates start at the same moment, so a new object already satisfies Date not
            // later than EndDate.
            _date = DateTime.Now;
            _enddate = DateTime.Now;
        }
        #endregion

        #region Properties
        public int DestinationId
        {
            get { return om; }
            set
            {
                if (value != om)
                {
                    om = value;
                    NotifyPropertyChanged("DestinationId");
                }
            }
        }
        public string DestinationName
        {
            get { return oo; }
            set
            {
                if (value != oo)
                {
                    oo = value;
                    NotifyPropertyChanged("DestinationName");
                }
            }
        }
        public DateTime Date
        {
            get { return _date; }
            set
            {
                if (value != _date)
                {
                    _date = value;
                    NotifyPropertyChanged("Date");

                    // This keeps Date not later than EndDate by pushing EndDate forward. For
                    // example, setting Date three days past the current EndDate makes EndDate
                    // equal the new Date, raising the Date notice and then the EndDate notice.
                    // Moving Date earlier leaves EndDate alone. EndDate's own setter does no
                    // check, so the order is only enforced when Date is assigned after EndDate.
                    if (_date > EndDate)
                        EndDate = _date;
                }
            }
        }
        public DateTime EndDate
        {
            get { return _enddate; }
            set
            {
                if (value != _enddate)
                {
                    _enddate = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }
        #endregion

        #region Primary Methods and Overrides 

        public override void UpdateSubtitle()
        {
            // "D" is the current culture's long date pattern with no time part. Two values on the
            // same day therefore show the same text on both sides of the dash.
            Subtitle = Date.ToString("D") + " - " + EndDate.ToString("D");
        }

        #endregion

    }

    /// <summary>
    /// Date range settings for appliance tracking, adding a destination and a list of appliance
    /// ids.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class ApplianceTrackingBackDateSettings : ReportWithTwoDatesSettings
    {
        #region Members
        /// <summary>
        /// DestinationId and DestinationName below hide, rather than override, the base class
        /// members of the same names. Code holding the object as ReportWithTwoDatesSettings reads
        /// and writes om and oo, while code holding this type or a subclass uses these fields. The
        /// two pairs are stored and serialized separately.
        /// </summary>
        [DataMemberAttribute]
        protected int _destinationId;
        [DataMemberAttribute]
        protected string _destinationName;
        [DataMemberAttribute]
        protected List<int> _appliances;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ApplianceTrackingBackDateSettings class.
        /// </summary>
        public ApplianceTrackingBackDateSettings()
        {
            // The list starts empty rather than null, so readers can enumerate it unless a caller
            // assigns null through Appliances.
            _appliances = new List<int>();
        }
        #endregion

        #region Properties
        public int DestinationId
        {
            get { return _destinationId; }
            set
            {
                if (value != _destinationId)
                {
                    _destinationId = value;
                    NotifyPropertyChanged("DestinationId");
                }
            }
        }
        public string DestinationName
        {
            get { return _destinationName; }
            set
            {
                if (value != _destinationName)
                {
                    _destinationName = value;
                    NotifyPropertyChanged("DestinationName");
                }
            }
        }
        public List<int> Appliances
        {
            get { return _appliances; }
            set
            {
                // This compares references. Reassigning the same list raises no notice, and adding
                // or removing items in place raises none either; only a different list instance
                // counts as a change.
                if (value != _appliances)
                {
                    _appliances = value;
                    NotifyPropertyChanged("Appliances");
                }
            }
        }
        #endregion

        #region Primary Methods and Overrides 

        public override void UpdateSubtitle()
        {
            // This replaces the base date range subtitle with a destination label. DestinationId 0
            // is shown as "All Destinations"; any other id shows DestinationName, which may be
            // null if it was never set.
            if (DestinationId == 0)
                Subtitle = "All Destinations";
            else
                Subtitle = DestinationName;
        }

        #endregion
    }

    /// <summary>
    /// Appliance tracking settings with an office id and abbreviation added. Subtitle, dates and
    /// appliance list are inherited, and the office values do not feed the subtitle.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class ApplianceTrackingSummarySettings : ApplianceTrackingBackDateSettings
    {
        #region Members
        [DataMemberAttribute]
        private int _officeId;
        [DataMemberAttribute]
        private string _officeAbbr;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ApplianceTrackingSummarySettings class.
        /// </summary>
        public ApplianceTrackingSummarySettings()
        {
        }
        #endregion

        #region Properties
        public int OfficeId
        {
            get { return _officeId; }
            set
            {
                if (value != _officeId)
                {
                    _officeId = value;
                    NotifyPropertyChanged("OfficeId");
                }
            }
        }
        public string OfficeAbbr
        {
            get { return _officeAbbr; }
            set
            {
                if (value != _officeAbbr)
                {
                    _officeAbbr = value;
                    NotifyPropertyChanged("OfficeAbbr");
                }
            }
        }
		#endregion
    }

    /// <summary>
    /// Settings for the appointment history report, holding the patient id and a description for
    /// that patient. PatientId starts at 70 rather than 0.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class AppointmentHistorySettings : ReportSettings
    {
        #region Members
        [DataMemberAttribute]
        protected int _patientId;
        [DataMemberAttribute]
        protected string _patientDescription;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the AppointmentHistorySettings class
        /// </summary>
        public AppointmentHistorySettings()
        {
            _patientId = 70;
        }
        #endregion

        #region Properties

        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (value != _patientId)
                {
                    _patientId = value;
                    NotifyPropertyChanged("PatientId");
                }
            }
        }

        public string PatientDescription
        {
            get { return _patientDescription; }
            set
            {
                if (value != _patientDescription)
                {
                    _patientDescription = value;
                    NotifyPropertyChanged("PatientDescription");
                }
            }
        }
        #endregion 

        #region Primary Methods and Overrides

        /// <summary>
        /// This override leaves Subtitle unchanged, so the patient description does not reach the
        /// subtitle here.
        /// </summary>
        public override void UpdateSubtitle()
        {
        }
        #endregion
    }

    /// <summary>
    /// Report Settings for the Full Sheet Appointment Cards report
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class ApptCardFullSheetSettings : ReportSettings
    {
        #region Members

        [DataMemberAttribute]
        protected bool _isFullSheet;
        [DataMemberAttribute]
        protected bool _isAddressEnumSet;
        [DataMemberAttribute]
        protected Enum.AppointmentCardAddress _headerAddressType;
        [DataMemberAttribute]
        protected bool _showOfficeHeader;
        [DataMemberAttribute]
        protected bool _showAppointment;
        [DataMemberAttribute]
        protected bool _showReceipt;
        [DataMemberAttribute]
        protected bool _showTitles;
        [DataMemberAttribute]
        protected bool _showExcuse;
        [DataMemberAttribute]
        protected bool _usePatientOfficeAddress;
        [DataMemberAttribute]
        protected int _appointmentId;
        [DataMemberAttribute]
        protected DateTime _appointmentDateTime;
        [DataMemberAttribute]
        protected string _appointmentDescription;
        /// <summary>
        /// This field is nullable and not a DataMember; it is serialized through the
        /// ApptCardReportType property. Null means no card type has been chosen yet, and the getter
        /// then falls back to _reportType.
        /// </summary>
        protected Enum.AppointmentCardType? _apptCardReportType;

        /// <summary>
        /// _reportType is not a DataMember either. The obsolete ReportType property carries its
        /// DataMember attribute.
        /// </summary>
        Enum.AppointmentCardType _reportType;
        [DataMemberAttribute]
        bool _isPrintAll;
        [DataMemberAttribute]
        bool _useProcedureReminder;
        [DataMemberAttribute]
        string _appointemntReminder;
        [DataMemberAttribute]
        string _appointemntReminder2;
        [DataMemberAttribute]
        string _appointemntReminder3;
        [DataMemberAttribute]
        string _appointemntReminder4;
        [DataMemberAttribute]
        Enum.AppointmentCardReminderType _reminderType;
        [DataMemberAttribute]
        protected int _patientId;
        [DataMemberAttribute]
        protected string _customText;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ApptCardFullSheetSettings class.
        /// </summary>
        public ApptCardFullSheetSettings()
        {
            // _reminderType starts as Both while _useProcedureReminder starts false. The
            // ReminderType setter would pair Both with true, but direct assignment skips that
            // rule. The two stay in step only after ReminderType is assigned a different value.
            _useProcedureReminder = false;
            _reminderType = Enum.AppointmentCardReminderType.Both;
            _showAppointment = true;
            // The fields below are set directly and not through their properties. Because of that,
            // no change notice is raised for these starting values.
            _headerAddressType = Enum.AppointmentCardAddress.Practice;
            // This runs after the fields above are assigned, so the template is chosen with
            // _showAppointment true. It also reads ApptCardReportType, which falls back to
            // _reportType and so to its default value.
            SetReportFileName(null); // Calls a virtual method to make sure the report file name is always tide to the form type.
        }
        #endregion

        #region Primary Properties

        public bool IsFullSheet
        {
            get { return _isFullSheet; }
            set
            {
                if (value != _isFullSheet)
                {
                    _isFullSheet = value;
                    NotifyPropertyChanged("IsFullSheet");
                    // This re-runs template selection. The selection reads ApptCardReportType and
                    // the three show flags, not this flag.
                    SetReportFileName(null);
                }
            }
        }

        public bool IsAddressEnumSet
        {
            get { return _isAddressEnumSet; }
            set
            {
                if (value != _isAddressEnumSet)
                {
                    _isAddressEnumSet = value;
                    NotifyPropertyChanged("IsAddressEnuSet");
                }
            }
        }

        public Enum.AppointmentCardAddress HeaderAddressType
        {
            // Until IsAddressEnumSet is true, the header type comes from _usePatientOfficeAddress
            // rather than from _headerAddressType. The first read sets the flag and stores that
            // type in _headerAddressType, which every later read returns.
            get
            {
                if (!_isAddressEnumSet)
                {
                    // The flag is set through its property, so the first read of HeaderAddressType
                    // raises an IsAddressEnumSet notice. The setter below does not touch the flag.
                    // A value assigned before the first read is therefore replaced by the derived
                    // one unless IsAddressEnumSet was already set true.
                    IsAddressEnumSet = true;
                    if (_usePatientOfficeAddress)
                        _headerAddressType = Dorvolor.DataTypes.Enumerations.AppointmentCardAddress.Patient;
                    else
                        _headerAddressType = Dorvolor.DataTypes.Enumerations.AppointmentCardAddress.Practice;
                }
                return _headerAddressType;
            }
            set
            {
                if (value != _headerAddressType)
                {
                    _headerAddressType = value;
                    NotifyPropertyChanged("HeaderAddressType");
                }
            }
        }

        public bool UsePatientOfficeAddress2
        {
            get
            {
                // This is true for Patient and any other non-Practice value. Reading it triggers
                // the first-read derivation in HeaderAddressType.
                return HeaderAddressType != Enum.AppointmentCardAddress.Practice;
            }
        }

        public bool ShowOfficeHeader
        {
            get { return _showOfficeHeader; }
            set
            {
                if (value != _showOfficeHeader)
                {
                    _showOfficeHeader = value;
                    NotifyPropertyChanged("ShowOfficeHeader");
                }
            }
        }

        public bool ShowAppointment
        {
            get
            {
                // Each read re-runs template selection, so merely reading this property, for
                // example from a binding, can change ReportFileName to match the current flags and
                // type. It can also throw for an unmapped card type.
                SetReportFileName(null);
                return _showAppointment;
            }
            set
            {
                if (value != _showAppointment)
                {
                    // The field is stored before selection because SetReportFileName reads
                    // _showAppointment directly. Selection runs before the notice, so if it
                    // throws, no ShowAppointment notice is raised.
                    _showAppointment = value;
                    SetReportFileName(null);
                    NotifyPropertyChanged("ShowAppointment");
                }
            }
        }

        public bool ShowReceipt
        {
            get { return _showReceipt; }
            set
            {
                if (value != _showReceipt)
                {
                    _showReceipt = value;
                    if (_showReceipt)
                    {
                        // On a VipSlip, receipt and excuse are exclusive. For example, with
                        // ShowExcuse true, setting ShowReceipt true sets ShowExcuse false, which
                        // raises its own notice and selection, then this setter selects again and
                        // notifies ShowReceipt. The nested call ends because it sets a flag to
                        // false, which takes no further branch. Turning a flag off never affects
                        // the other one.
                        if (ApptCardReportType == Enum.AppointmentCardType.VipSlip)
                            ShowExcuse = false;

                    }
                    SetReportFileName(null);
                    NotifyPropertyChanged("ShowReceipt");
                }
            }
        }

        public bool ShowTitles
        {
            get { return _showTitles; }
            set
            {
                if (value != _showTitles)
                {
                    _showTitles = value;
                    NotifyPropertyChanged("ShowTitles");
                }
            }
        }

        public bool ShowExcuse
        {
            get { return _showExcuse; }
            set
            {
                if (value != _showExcuse)
                {
                    _showExcuse = value;
                    if (_showExcuse)
                    {
                        // This mirrors the rule in ShowReceipt, so on a VipSlip the most recently
                        // enabled of the two sections wins.
                        if (ApptCardReportType == Enum.AppointmentCardType.VipSlip)
                            ShowReceipt = false;
                    }
                    SetReportFileName(null);
                    NotifyPropertyChanged("ShowExcuse");
                }
            }
        }

        public bool UsePatientOfficeAddress
        {
            get
            {
                return _usePatientOfficeAddress;
            }
            set
            {
                if (value != _usePatientOfficeAddress)
                {
                    _usePatientOfficeAddress = value;
                    NotifyPropertyChanged("UsePatientOfficeAddress");
                }
            }
        }

        public int AppointmentId
        {
            get { return _appointmentId; }
            set
            {
                if (value != _appointmentId)
                {
                    _appointmentId = value;
                    NotifyPropertyChanged("AppointmentId");
                }
            }
        }

        [Obsolete("Just AppointmentId is used anymore")]
        /// <summary>
        /// Gets or sets the DateTime that will be printed on the appointment card.
        /// </summary>
        public System.DateTime AppointmentDateTime
        {
            get { return _appointmentDateTime; }
            set
            {
                if (value != _appointmentDateTime)
                {
                    _appointmentDateTime = value;
                    NotifyPropertyChanged("AppointmentDateTime");
                }
            }
        }

        public string AppointmentDescription
        {
            get { return _appointmentDescription; }
            set
            {
                if (value != _appointmentDescription)
                {
                    _appointmentDescription = value;
                    NotifyPropertyChanged("AppointmentDescription");
                }
            }
        }

        [DataMemberAttribute]
        public virtual Enum.AppointmentCardType? ApptCardReportType
        {
            get
            {
                // The fallback is cached. After the first read, later ReportType assignments no
                // longer reach this value unless ApptCardReportType is set to null. On a new
                // instance the constructor's SetReportFileName call already makes that first read.
                if (!_apptCardReportType.HasValue)
                {
                    _apptCardReportType = _reportType;
                }
                return _apptCardReportType;
            }
            set
            {
                _apptCardReportType = value;
                // On a VipSlip with both excuse and receipt on, the excuse is dropped and the
                // receipt kept. This setter has no change check, so every assignment re-selects
                // and notifies. Assigning null makes the next read refill the value from
                // _reportType.
                if (_apptCardReportType == Enum.AppointmentCardType.VipSlip && _showExcuse && _showReceipt)
                {
                    ShowExcuse = false;
                }
                SetReportFileName(null); // Calls a virtual method to make sure the report file name is always tide to the form type.
                NotifyPropertyChanged("apptCardReportType");
            }
        }

        /// <summary>
        /// Gets or sets the AppointmentCardtype that the Appointment Card should be printed as.
        /// </summary>
        [DataMemberAttribute]
        [Obsolete]
        public Enum.AppointmentCardType ReportType
        {
            get { return _reportType; }
            set
            {
                // This stores the value and re-selects, but selection uses ApptCardReportType. The
                // new value takes effect only while that property is still unset, for example on
                // an object read back without it.
                _reportType = value;
                SetReportFileName(null); // Calls a virtual method to make sure the report file name is always tide to the form type.
                NotifyPropertyChanged("ReportType");
            }
        }

        public bool IsPrintAll
        {
            get
            {
                return false;
            }
            set
            {
                _isPrintAll = value;
                NotifyPropertyChanged("IsPrintAll");
            }
        }

        public bool UseProcedureReminder
        {
            get { return _useProcedureReminder; }
            set
            {
                if (value != _useProcedureReminder)
                {
                    _useProcedureReminder = value;
                    NotifyPropertyChanged("UseProcedureReminder");
                }
            }
        }

        public string AppointmentReminder
        {
            get { return _appointemntReminder; }
            set
            {
                if (value != _appointemntReminder)
                {
                    _appointemntReminder = value;
                    NotifyPropertyChanged("AppointmentReminder");
                }
            }
        }

        public string AppointmentReminder2
        {
            get { return _appointemntReminder2; }
            set
            {
                if (value != _appointemntReminder2)
                {
                    _appointemntReminder2 = value;
                    NotifyPropertyChanged("AppointmentReminder2");
                }
            }
        }

        public string AppointmentReminder3
        {
            get { return _appointemntReminder3; }
            set
            {
                if (value != _appointemntReminder3)
                {
                    _appointemntReminder3 = value;
                    NotifyPropertyChanged("AppointmentReminder3");
                }
            }
        }

        public string AppointmentReminder4
        {
            get { return _appointemntReminder4; }
            set
            {
                if (value != _appointemntReminder4)
                {
                    _appointemntReminder4 = value;
                    NotifyPropertyChanged("AppointmentReminder4");
                }
            }
        }

        public Enum.AppointmentCardReminderType ReminderType
        {
            get { return _reminderType; }
            set
            {
                if (value != _reminderType)
                {
                    _reminderType = value;
                    // AppointmentReminder clears UseProcedureReminder and any other reminder type
                    // sets it. Because this goes through the property, the UseProcedureReminder
                    // notice precedes the ReminderType notice.
                    if (_reminderType == Enum.AppointmentCardReminderType.AppointmentReminder)
                        UseProcedureReminder = false;
                    else
                        UseProcedureReminder = true;
                    NotifyPropertyChanged("ReminderType");
                }
            }
        }
        #endregion

        #region Primary Methods and Overrides

        public override void SetReportFileName(string reportName)
        {
            if (ReportFileName != "AppointmentCard-3208.rdlx") //if it was set to this for a winformsInstance cancel the method else continue.
            {
                // The parameter is ignored. Only the card type and, for the ThirdHeight and
                // Portrait types, the three show flags decide the name.
                switch (this.ApptCardReportType)
                {
                    case Enum.AppointmentCardType.ThirdHeight:
                        #region Checking For Which Two Report Name Bits There Are
                        // The most inclusive combination is tested first. For example, with
                        // appointment and excuse on and receipt off, the first three tests fail on
                        // the receipt flag and the fourth gives
                        // "AppointmentCardThirdHeightAE.rdlx". With all three flags off no branch
                        // matches and ReportFileName keeps its previous value.
                        if (_showExcuse && _showReceipt && _showAppointment)
                            ReportFileName = "AppointmentCardThirdHeight.rdlx";
                        else if (_showAppointment && _showReceipt)
                            ReportFileName = "AppointmentCardThirdHeightAR.rdlx";
                        else if (_showReceipt && _showExcuse)
                            ReportFileName = "AppointmentCardThirdHeightRE.rdlx";
                        else if (_showAppointment && _showExcuse)
                            ReportFileName = "AppointmentCardThirdHeightAE.rdlx";
                        else if (_showAppointment)
                            ReportFileName = "AppointmentCardThirdHeightA.rdlx";
                        else if (_showReceipt)
                            ReportFileName = "AppointmentCardThirdHeightR.rdlx";
                        else if (_showExcuse)
                            ReportFileName = "AppointmentCardThirdHeightE.rdlx";
                        #endregion
                        break;
                    case Enum.AppointmentCardType.Portrait:
                        #region Same As Above, Just With Portrait
                        // This is the same selection order as ThirdHeight, with "-Portrait" added
                        // to each name, and the same all-flags-off case.
                        if (_showExcuse && _showReceipt && _showAppointment)
                            ReportFileName = "AppointmentCardThirdHeight-Portrait.rdlx";
                        else if (_showAppointment && _showReceipt)
                            ReportFileName = "AppointmentCardThirdHeightAR-Portrait.rdlx";
                        else if (_showReceipt && _showExcuse)
                            ReportFileName = "AppointmentCardThirdHeightRE-Portrait.rdlx";
                        else if (_showAppointment && _showExcuse)
                            ReportFileName = "AppointmentCardThirdHeightAE-Portrait.rdlx";
                        else if (_showAppointment)
                            ReportFileName = "AppointmentCardThirdHeightA-Portrait.rdlx";
                        else if (_showReceipt)
                            ReportFileName = "AppointmentCardThirdHeightR-Portrait.rdlx";
                        else if (_showExcuse)
                            ReportFileName = "AppointmentCardThirdHeightE-Portrait.rdlx";
                        #endregion
                        break;
                    case Enum.AppointmentCardType.FullSheet:
                        // These remaining types ignore the show flags and map to one fixed
                        // template each.
                        ReportFileName = "AppointmentCardFullSheet.rdlx";
                        break;
                    case Enum.AppointmentCardType.BusinessCard:
                        ReportFileName = "AppointmentCardBusinessCard.rdlx";
                        break;
                    case Enum.AppointmentCardType.VipSlip:
                        ReportFileName = "VIPSlip.rdlx";
                        break;
                    case Enum.AppointmentCardType.VipSlipPortrait:
                        ReportFileName = "VIPSlip-Portrait.rdlx";
                        break;
                    case Enum.AppointmentCardType.FourTwoFive:
                        ReportFileName = "AppointmentCard4.25.rdlx";
                        break;

                    default:
                        // The callers in this class run selection after storing their field. In
                        // the ShowAppointment, ShowReceipt, ShowExcuse, ApptCardReportType and
                        // ReportType setters selection runs before the notice, so a throw keeps
                        // the new value but skips that notice. IsFullSheet notifies first.
                        throw new NotImplementedException("This report type has not been implemented: " + ApptCardReportType.ToString());
                }
            }
        }

        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (value != _patientId)
                {
                    _patientId = value;
                    NotifyPropertyChanged("PatientId");
                }
            }
        }

        public string CustomText
        {
            get { return _customText; }
            set
            {
                if (value != _customText)
                {
                    _customText = value;
                    NotifyPropertyChanged("CustomText");
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Appointment card settings with one fixed template. There is no access modifier, so the class
    /// is internal to its assembly.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    class ApptCard2417Settings : ApptCardFullSheetSettings
    {
        /// <summary>
        /// The base constructor calls this virtual method, so this override already runs while the
        /// object is being built and sets the name from the start. Every base setter that
        /// re-selects gets the same name. Because the override never reads ApptCardReportType,
        /// construction does not cache that value for this type.
        /// </summary>
        public override void SetReportFileName(string reportName)
        {
            ReportFileName = "AppointmentCard-2417.rdlx";
        }
    }
}
