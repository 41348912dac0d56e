/*
 * Settings for patient statements: dates that bound and stamp the statement, due-date and text
 * options, layout flags, and a selection by contract or by subgroup that is kept mutually
 * exclusive. StatementType chooses the layout file through SetReportFileName, and ModifySqlQuery
 * is a virtual hook that returns the query unchanged here. Each setter stores a data-contract
 * field and raises a notification named after the property only when the value differs.
 * IsStatementDateToday, StatementType, ContractId and PositionAdjust add side effects, noted at
 * each.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "StatementSettings")]
    public class StatementSettings : ReportSettings
    {
        [DataMember]
        protected DateTime _statementDate;
        [DataMember]
        protected DateTime _statementPrintDate;
        [DataMember]
        protected int _currentDays;
        [DataMember]
        protected int _dueDateOptions;
        /// <summary>
        /// Nullable. The getter reads null as true, so an instance that never had this set behaves
        /// as if the print date is today.
        /// </summary>
        [DataMember]
        protected bool? _isStatementDateToday;
        [DataMember]
        protected DateTime _startDate;
        [DataMember]
        protected bool _includeInsInfo;
        [DataMember]
        protected DateTime _paymentDueDate;
        [DataMember]
        protected string _customText1;
        [DataMember]
        protected bool _showPracticeHeader;
        [DataMember]
        protected bool _showPracticeFooter;
        [DataMember]
        protected bool _usePatientOfficeAddress;
        /// <summary>
        /// SetReportFileName compares this with exact, case-sensitive strings. Any value other than
        /// Plain, Form or Export selects the letterhead layout.
        /// </summary>
        [DataMember]
        public string _statementType;
        [DataMember]
        private bool _usePaymentDueText;
        [DataMember]
        protected string _paymentDueText;
        [DataMember]
        public int _contractId;
        [DataMember]
        public int _resPartyId;
        [DataMember]
        protected string _contractDescr;
        [DataMember]
        protected bool _hideNextFinalPaymentInfo;
        [DataMember]
        protected int _positionAdjust;
        [DataMember]
        protected string _needsApptMessage;

        /// <summary>
        /// StartDate defaults to one month before now and the other dates default to now, all with
        /// time of day. _statementPrintDate is not set here and stays DateTime.MinValue until
        /// IsStatementDateToday is read or set. The type field is written directly, so the
        /// StatementType setter and its SetReportFileName call do not run here.
        /// </summary>
        public StatementSettings() : base()
        {
            _statementDate = System.DateTime.Now;
            _startDate = DateTime.Now.AddMonths(-1);
            _paymentDueDate = DateTime.Now;
            _positionAdjust = 3;
            _statementType = "Plain";
            _includeInsInfo = false;
            _needsApptMessage = "Please call the office to schedule an appointment";
        }

        /// <summary>
        /// Returns the query unchanged. Derived settings can override it to return a changed query.
        /// </summary>
        public virtual string ModifySqlQuery(string statementSql)
        {
            return statementSql;
        }

        public DateTime StatementDate
        {
            get { return _statementDate; }
            set
            {
                if (value != _statementDate)
                {
                    _statementDate = value;
                    NotifyPropertyChanged("StatementDate");
                }
            }
        }
        public DateTime StatementPrintDate
        {
            get { return _statementPrintDate; }
            set
            {
                if (value != _statementPrintDate)
                {
                    _statementPrintDate = value;
                    NotifyPropertyChanged("StatementPrintDate");
                }
            }
        }
        public int CurrentDays
        {
            get { return _currentDays; }
            set
            {
                if (value != _currentDays)
                {
                    _currentDays = value;
                    NotifyPropertyChanged("CurrentDays");
                }
            }
        }
        public int DueDateOptions
        {
            get { return _dueDateOptions; }
            set
            {
                if (value != _dueDateOptions)
                {
                    _dueDateOptions = value;
                    NotifyPropertyChanged("DueDateOptions");
                }
            }
        }
        public bool? IsStatementDateToday
        {
            get
            {
                // A read while the flag is null or true writes the current moment into
                // StatementPrintDate, which raises its notification whenever the time has moved
                // on. Reads therefore change state, and only an explicit false keeps a print date
                // chosen by the user.
                if ((_isStatementDateToday == null) || (_isStatementDateToday == true))
                {
                    StatementPrintDate = DateTime.Now;
                    return true;
                }
                return _isStatementDateToday;
            }
            set
            {
                if (value != _isStatementDateToday)
                {
                    _isStatementDateToday = value;
                    // Setting false or null leaves the print date unchanged. Null is still read
                    // back as true.
                    if (_isStatementDateToday == true)
                        StatementPrintDate = DateTime.Now;
                    NotifyPropertyChanged("IsStatementDateToday");
                }
            }
        }
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                if (value != _startDate)
                {
                    _startDate = value;
                    NotifyPropertyChanged("StartDate");
                }
            }
        }
        public bool IncludeInsInfo
        {
            get { return _includeInsInfo; }
            set
            {
                if (_includeInsInfo != value)
                {
                    _includeInsInfo = value;
                    NotifyPropertyChanged("IncludeInsInfo");
                }
            }
        }
        public DateTime PaymentDueDate
        {
            get { return _paymentDueDate; }
            set
            {
                if (value != _paymentDueDate)
                {
                    _paymentDueDate = value;
                    NotifyPropertyChanged("PaymentDueDate");
                }
            }
        }
        public string CustomText1
        {
            get { return _customText1; }
            set
            {
                if (value != _customText1)
                {
                    _customText1 = value;
                    NotifyPropertyChanged("CustomText1");
                }
            }
        }
        public bool ShowPracticeHeader
        {
            get { return _showPracticeHeader; }
            set
            {
                if (value != _showPracticeHeader)
                {
                    _showPracticeHeader = value;
                    NotifyPropertyChanged("ShowPracticeHeader");
                }
            }
        }
        public bool ShowPracticeFooter
        {
            get { return _showPracticeFooter; }
            set
            {
                if (value != _showPracticeFooter)
                {
                    _showPracticeFooter = value;
                    NotifyPropertyChanged("ShowPracticeFooter");
                }
            }
        }
        public bool UsePatientOfficeAddress
        {
            get { return _usePatientOfficeAddress; }
            set
            {
                if (value != _usePatientOfficeAddress)
                {
                    _usePatientOfficeAddress = value;
                    NotifyPropertyChanged("UsePatientOfficeAddress");
                }
            }
        }

        public string StatementType
        {
            get { return _statementType; }
            set
            {
                
                if (_statementType != value)
                {
                    _statementType = value;
                    NotifyPropertyChanged("StatementType");
                    // The file name is recomputed after the notification. SetReportFileName
                    // ignores the null argument and works from _statementType.
                    SetReportFileName(null);
                }
            }
        }
        public bool UsePaymentDueText
        {
            get { return _usePaymentDueText; }
            set
            {
                if (value != _usePaymentDueText)
                {
                    _usePaymentDueText = value;
                    NotifyPropertyChanged("UsePaymentDueText");
                }
            }
        }
        public string PaymentDueText
        {
            get { return _paymentDueText; }
            set
            {
                if (value != _paymentDueText)
                {
                    _paymentDueText = value;
                    NotifyPropertyChanged("PaymentDueText");
                }
            }
        }
        public int ContractId
        {
            get { return _contractId; }
            set
            {
                if (value != _contractId)
                {
                    _contractId = value;
                    // A positive contract resets the subgroup through its setters, and the
                    // responses get a new empty dictionary. Zero keeps the subgroup.
                    if (_contractId > 0)
                    {
                        SubgroupId = 0;
                        SubgroupName = "";
                        SubgroupResponses = new System.Collections.Generic.Dictionary<int, string>();
                    }
                    NotifyPropertyChanged("ContractId");
                }
            }
        }
        public int ResPartyId
        {
            get { return _resPartyId; }
            set
            {
                if (value != _resPartyId)
                {
                    _resPartyId = value;
                    NotifyPropertyChanged("ResPartyId");
                }
            }
        }

        protected override void NotifyPropertyChanged(string propertyName)
        {
            // A positive subgroup zeroes the contract and clears its description. ContractId = 0
            // skips the subgroup reset in its setter, so no loop follows. ResPartyId is left
            // unchanged.
            if (propertyName == "SubgroupId" && SubgroupId > 0)
            {
                ContractId = 0;
                ContractDescr = "";
            }
            base.NotifyPropertyChanged(propertyName);
        }
        public override void SetReportFileName(string reportFileName)
        {
            // Plain, Form and Export each have their own file, and everything else, null included,
            // falls to the letterhead file. For example, StatementType "Form" gives
            // Statement-PrePrinted.rdlx.
            if (_statementType == "Plain")
                ReportFileName = "Statement.rdlx";
            else if (_statementType == "Form")
                ReportFileName = "Statement-PrePrinted.rdlx";
            else if (_statementType == "Export")
                ReportFileName = "Statement-Export.rdlx";
            else
                ReportFileName = "Statement-Letterhead.rdlx";
        }

        public override bool IsUnfiltered()
        {
            // Unfiltered means neither a contract nor a subgroup is chosen. The responsible party
            // id is not considered.
            return (ContractId == 0 && SubgroupId == 0);
        }
        public string ContractDescr
        {
            get { return _contractDescr; }
            set
            {
                if (value != _contractDescr)
                {
                    _contractDescr = value;
                    NotifyPropertyChanged("ContractDescr");
                }
            }
        }
        public bool HideNextFinalPaymentInfo
        {
            get { return _hideNextFinalPaymentInfo; }
            set
            {
                if (value != _hideNextFinalPaymentInfo)
                {
                    _hideNextFinalPaymentInfo = value;
                    NotifyPropertyChanged("HideNextFinalPaymentInfo");
                }
            }
        }
        public int PositionAdjust
        {
            // Zero counts as unset: the getter stores and returns 3 without notifying. Assigning 0
            // through the setter is accepted, but the next read turns it back into 3. Negative
            // values pass through unchanged.
            get { return _positionAdjust = _positionAdjust == 0 ? 3 : _positionAdjust; }
            set
            {
                if (value != _positionAdjust)
                {
                    _positionAdjust = value;
                    NotifyPropertyChanged("PositionAdjust");
                }
            }
        }
        public string NeedsApptMessage
        {
            get { return _needsApptMessage; }
            set
            {
                if (value != _needsApptMessage)
                {

                    _needsApptMessage = value;
                    NotifyPropertyChanged("NeedsApptMessage");
                }
            }
        }
    }
}
