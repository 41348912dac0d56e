/*
 * Receipt report settings that choose what to print by transaction, by patient or by subgroup,
 * keeping the three choices mutually exclusive, and that map the chosen ReceiptType to a report
 * layout file. A positive TransactionId clears the patient, any change to PatientId clears the
 * transaction, and a positive SubgroupId clears both through the NotifyPropertyChanged override.
 * The layout file name is recomputed whenever FormType is read or set. Derived classes replace
 * that mapping through the two SetReportFileName overloads.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "ReceiptSettings")]
    public class ReceiptSettings : ReportSettings
    {
        /// <summary>
        /// Clone and the PatientId setter write this field directly, bypassing the TransactionId
        /// setter and its clearing logic.
        /// </summary>
        [DataMember]
        internal int _transactionId;
        [DataMember]
        protected bool _showPracticeHeader;
        [DataMember]
        protected bool _usePatientOfficeAddress;
        [DataMember]
        internal int _patientId;
        [DataMember]
        protected string _patientDescription;
        [DataMember]
        protected bool _hideReceiptTitle;
        [DataMember]
        protected ReceiptType _formType;
        [DataMember]
        protected string _customText;
        
        /// <summary>
        /// Defaults: practice header shown, title visible, third-height landscape form.
        /// ReportFileName is not set here; it follows the form type once FormType is read or set.
        /// </summary>
        public ReceiptSettings() : base()
        {
            _showPracticeHeader = true;
            _usePatientOfficeAddress = false;
            _formType = ReceiptType.ThirdHeightLandscape;
            _hideReceiptTitle = false;
        }

        public int TransactionId
        {
            get { return _transactionId; }
            set
            {
                if (value != _transactionId)
                {
                    // A positive transaction wins. The patient fields are cleared directly, so the
                    // PatientId setter, which would zero the transaction again, never runs.
                    // Setting zero leaves the patient selection intact.
                    if (value > 0)
                    {
                        _patientId = 0;
                        _patientDescription = string.Empty;
                        NotifyPropertyChanged("PatientDescription");
                        NotifyPropertyChanged("PatientId");
                    }
                    _transactionId = value;
                    NotifyPropertyChanged("TransactionId");
                }
            }
        }
        public override ReportSettings Clone()
        {
            // The file name is captured before base.Clone and written back onto the copy together
            // with the two ids, so the copy keeps this instance's layout and selection. If
            // base.Clone returns something that is not a ReceiptSettings, the as cast yields null
            // and the next line throws NullReferenceException.
            string _report =                 ReportFileName;
            ReceiptSettings r = base.Clone() as ReceiptSettings;
            r._transactionId = this._transactionId;
            r._patientId = this._patientId;
            r.ReportFileName = _report;
            return r;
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
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (value != _patientId)
                {
                    _patientId = value;
                    // Any change, including a change back to zero, drops the transaction. Only
                    // PatientId is notified, not TransactionId.
                    _transactionId = 0;
                    NotifyPropertyChanged("PatientId");
                }
            }
        }

        protected override void NotifyPropertyChanged(string propertyName)
        {
            // A positive subgroup clears the patient, the description and the transaction through
            // their setters. Those setters re-enter this method with other property names, so the
            // calls do not loop. Setting the subgroup to zero leaves them untouched.
            if (propertyName == "SubgroupId" && SubgroupId > 0)
            {
                PatientId = 0;
                PatientDescription = "";
                TransactionId = 0;
            }
            base.NotifyPropertyChanged(propertyName);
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
        public bool HideReceiptTitle
        {
            get { return _hideReceiptTitle; }
            set
            {
                if (value != _hideReceiptTitle)
                {
                    _hideReceiptTitle = value;
                    NotifyPropertyChanged("HideReceiptTitle");
                }
            }
        }
        public ReceiptType FormType
        {
            get
            {
                // Every read of FormType also brings ReportFileName in line with the stored form
                // type.
                SetReportFileName(_formType);
                return _formType;
            }
            set
            {
                // There is no equality check, so every assignment notifies and recomputes the file
                // name. An unmapped value is stored before SetReportFileName throws.
                _formType = value;
                NotifyPropertyChanged("FormType");
                SetReportFileName(value);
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
        public override bool IsUnfiltered()
        {
            // True only when none of the three selections is made, which is the case the
            // large-result warning covers.
            return (SubgroupId == 0  &&  PatientId == 0  &&  TransactionId == 0);
        }
        public override string GetUnfilteredWarningMessage()
        {
            return "Warning:  Running this report without a subgroup will result in a large number of results and can take an extended amount of time.\nDo you wish to continue?";
        }

        public override void SetReportFileName(string reportFileName)
        {
            // The argument is ignored. The name comes from the FormType getter, which calls the
            // virtual ReceiptType overload. A derived class that overrides one overload to call
            // the other must override both, or the two calls recurse without end.
            SetReportFileName(this.FormType);
        }
        public virtual void SetReportFileName(ReceiptType value)
        {
            switch (value)
            {
                case ReceiptType.BusinessCard:
                    ReportFileName = "Receipt-BusinessCard.rdlx";
                    break;
                case ReceiptType.ThirdHeightLandscape:
                    ReportFileName = "Receipt-ThirdHeight.rdlx";
                    break;
                case ReceiptType.ThirdHeightPortrait:
                    ReportFileName = "Receipt-ThirdHeight-Portrait.rdlx";
                    break;
                case ReceiptType.FullSheet:
                    ReportFileName = "Receipt-FullSheet.rdlx";
                    break;
                case ReceiptType.Portrait:
                    ReportFileName = "Receipt-Portrait.rdlx"; 
                    break;

                default:
                    // Any ReceiptType not listed above throws, whether it arrives through the
                    // setter or through a read of FormType.
                    throw new NotImplementedException("This receipt type has not been implemented: " + value.ToString());
            }
        }
        /// <summary>
        /// Left empty, so receipts get no subtitle text. The base implementation is not called.
        /// </summary>
        public override void UpdateSubtitle()
        {
        }
    }
}
