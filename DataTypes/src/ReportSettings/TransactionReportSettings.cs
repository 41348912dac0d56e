/*
 * Carries the choices for a transaction report (report number, office and doctor ids with
 * abbreviations, a preliminary flag, procedure ids and a summary switch) on top of the
 * ReportSettings base. Setters raise change notifications, and IsShowSummary also calls
 * SetReportFileName, which picks the layout file from the base ReportId. Clone copies public
 * writable properties by reflection and then rebuilds the shared collections.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Dorvolor.DataTypes.ReportSettings;
using System.Reflection;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract]
    public class TransactionReportSettings : ReportSettings
    {
        #region Variables

        [DataMember]
        protected int _reportNumber;

        /// <summary>
        /// Not marked DataMember, so a data-contract copy leaves it null; only ReportNumber carries
        /// the number across.
        /// </summary>
        int? _setReportNumber;

        [DataMember]
        protected int _officeId;

        [DataMember]
        protected string _officeAbbr;

        [DataMember]
        protected bool _isPreliminary;

        [DataMember]
        protected int _orthodontistId;

        [DataMember]
        protected string _orthodontistAbbr;

        /// <summary>
        /// The constructor never fills this, so Procedures may return null.
        /// </summary>
        [DataMember]
        protected List<Int32> _procedures;

        /// <summary>
        /// The field has no DataMember; the IsShowSummary property carries it instead, so its
        /// setter and the file-name update run when a data-contract serializer assigns it.
        /// </summary>
        private bool _isShowSummary;

        #endregion

        #region Conceptualizers

        public TransactionReportSettings()
        {
            _isShowSummary = true;
            _isPreliminary = true;
        }

        #endregion

        #region Accessors/Mutators

        public int ReportNumber
        {
            get { return _reportNumber; }

            set
            {
                if (value != _reportNumber)
                {
                    _reportNumber = value;
                    NotifyPropertyChanged("ReportNumber");
                }
            }
        }

        public int? SetReportNumber
        {
            get { return _setReportNumber; }

            // Unlike the other setters, this one always stores and notifies, even for the same
            // value. A non-null value is also pushed into ReportNumber, while null leaves
            // ReportNumber unchanged.
            set
            {
                _setReportNumber = value;
                if (value.HasValue)
                    ReportNumber = value.Value;
                NotifyPropertyChanged("SetReportNumber");
            }
        }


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

        public bool IsPreliminary
        {
            get
            {
                return _isPreliminary;
            }

            set
            {
                if (value != _isPreliminary)
                {
                    _isPreliminary = value;
                    NotifyPropertyChanged("IsPreliminary");
                }
            }
        }

        public int OrthodontistId
        {
            get { return _orthodontistId; }

            set
            {
                if (value != _orthodontistId)
                {
                    _orthodontistId = value;
                    NotifyPropertyChanged("OrthodontistId");
                }
            }
        }

        public string OrthodontistAbbr
        {
            get { return _orthodontistAbbr; }

            set
            {
                if (value != _orthodontistAbbr)
                {
                    _orthodontistAbbr = value;
                    NotifyPropertyChanged("OrthodontistAbbr");
                }
            }
        }

        public List<Int32> Procedures
        {
            get
            {
                return _procedures;
            }

            set
            {
                if (value != (_procedures))
                {
                    _procedures = value;
                    NotifyPropertyChanged("Procedures");
                }
            }
        }

        [DataMember]
        public bool IsShowSummary
        {
            get
            {
                return _isShowSummary;
            }

            // No equality check, so every assignment re-runs SetReportFileName.
            set
            {
                _isShowSummary = value;
                NotifyPropertyChanged("IsShowSummary");
                SetReportFileName(null);
            }
        }
        #endregion

        #region Methods

        public override ReportSettings Clone()
        {
            // Builds the copy as the runtime type, so a subclass clones as itself; that type needs
            // a public parameterless constructor.
            TransactionReportSettings rs = (TransactionReportSettings)Activator.CreateInstance(this.GetType());

            PropertyInfo[] properties = this.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                // Values go through the setters, so notifications and side effects such as the
                // file-name update fire on the copy; read-only properties keep the new instance's
                // values.
                if (property.CanWrite)
                    property.SetValue(rs, property.GetValue(this, null), null);
            }

            // The reflection pass gave the copy the same dictionary and list references, so both
            // are rebuilt here to keep edits on one instance out of the other; a null procedure
            // list becomes an empty one.
            rs.SubgroupResponses = new Dictionary<int, string>();
            foreach (KeyValuePair<int, string> pair in _subgroupResponses)
                rs.SubgroupResponses.Add(pair.Key, pair.Value);

            rs.Procedures = new List<int>();
            if (_procedures != null)
                foreach (int i in _procedures)
                    rs.Procedures.Add(i);
            return rs;
        }

        public override void UpdateSubtitle()
        {
            // With abbreviations ORT and DR the result is "Office: ORT,  Doctor: DR", keeping the
            // two spaces; a null abbreviation adds nothing.
            Subtitle = "Office: ";
            Subtitle += _officeAbbr;
            Subtitle += ",  Doctor: ";
            Subtitle += _orthodontistAbbr;
        }

        public override void SetReportFileName(string reportFileName)
        {
            // Only ids 20 and 168 are mapped, and for 20 the summary flag picks between two
            // layouts. Any other id leaves ReportFileName as it was, and the parameter is not
            // used.
            if (ReportId == 20)
                if (_isShowSummary)
                    ReportFileName = "TransactionReport.rdlx";
                else
                    ReportFileName = "TransactionReport-NoSummary.rdlx";
            else if (ReportId == 168)
                ReportFileName = "DepositSlip.rdlx";
        }

        #endregion
    }
}
