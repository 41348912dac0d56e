/*
 * Holds one patient's folder as a serializable, change-notifying container that a UI can bind to.
 * Several sections travel as compressed XML text or compressed bytes, and matching read-only
 * properties decode them on first read and cache the result. Setting a source property drops its
 * cache and raises notifications for both properties, so the next read decodes again. Loading is
 * tracked in two ways: a flags field records which sections are in progress, and loaded sections
 * are worked out from which source members are non-null. ClearData undoes a load for one section
 * type by nulling its source.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Xml;
using Dorvolor.DataTypes.Annotations;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.ImagingClasses;

namespace Dorvolor.DataTypes {
    /// <summary>
    /// Only members marked DataMember are serialized, so decoded caches, PatientContracts,
    /// TimePoints and ToothCharts exist only in memory and must be rebuilt on the receiving side.
    /// </summary>
    [DataContract]
    public class PatientFolderData : INotifyPropertyChanged {

        #region Backing Members

        private List<Alert> _alerts;
        private List<PatientAppliance> _appliances;
        private List<Appointment> _appointments;
        private List<CorrespondenceHistoryDetail> _correspondenceDetails;
        /// <summary>
        /// Compressed XML that is the serialized source for CorrespondenceDetails; the list field
        /// above is only a cache rebuilt from this text.
        /// </summary>
        private string _correspondenceXml;
        private DataTable _dataFrames;
        private string _dataFrameXml;
        private string _emailAddressesXml;
        private List<ScheduledAppointmentModel> _familyAppointments;
        private LedgerAccount _financialData;
        private byte[] _financialDataCompressed;
        private DataSet _findings;
        private string _findingsXml;
        private List<OurImage> _imageShells;
        private List<GenericDbItem> _insuranceCompanies;
        /// <summary>
        /// Bit set of section types currently being loaded, kept separately from loaded state,
        /// which GetLoadedFlags works out from the data members.
        /// </summary>
        private PatientFolderDataType _loadingTypes;
        private Milestones _milestones;
        private List<NotepadDetail> _notepadDetails;
        private string _notepadXml;
        private List<LedgerAccount> _patientContracts;
        private PatientFamily _patientFamily;
        private PatientInfo _patientInfo;
        private byte[] _patientInfoCompressed;
        private List<PatientPhase> _patientPhases;
        private List<BasicTransactionDetail> _recentTransactions;
        private List<Referrer> _referrers;
        private string _responsiblePartyXml;
        private List<ToothChartSet> _toothCharts;
        #endregion
        #region Major Properties

        [DataMember]
        public List<Alert> Alerts {
            get {
                return _alerts;
            }
            set {
                // Compares references only, so reassigning the same list after changing its items
                // raises no notification, while any new list instance does.
                if(_alerts != value) {
                    _alerts = value;
                    RaisePropertyChanged("Alerts");
                }
            }
        }

        [DataMember]
        public List<PatientAppliance> Appliances {
            get {
                return _appliances;
            }
            set {
                if(_appliances != value) {
                    _appliances = value;
                    RaisePropertyChanged("Appliances");
                }
            }
        }

        [DataMember]
        [Obsolete("Replaced by FamiltyAppointment property on 12/22/14")]
        public List<Appointment> Appointments {
            get {
                return _appointments;
            }
            set {
                if(_appointments != value) {
                    _appointments = value;
                    RaisePropertyChanged("Appointments");
                }
            }
        }

        /// <summary>
        /// Decodes the compressed correspondence XML into detail objects on first read and returns
        /// the cached list until CorrespondenceXml changes.
        /// </summary>
        public List<CorrespondenceHistoryDetail> CorrespondenceDetails {
            get {
                // A null source also clears any stale cache, so the property reads null after the
                // XML is removed.
                if(_correspondenceXml == null) {
                    _correspondenceDetails = null;
                } else if(_correspondenceDetails == null && _correspondenceXml != null) {

                    var doc = new XmlDocument();
                    // Without a resolver, the parser fetches no external DTDs or entities while
                    // loading the decompressed text.
                    doc.XmlResolver = null;
                    doc.LoadXml(Compression.Decompress(_correspondenceXml));

                    _correspondenceDetails = new List<CorrespondenceHistoryDetail>();

                    // Picks each CorrHistory element under a NewDataSet root, so XML with another
                    // root gives an empty list rather than null.
                    foreach(var iNode in doc.SelectNodes("/NewDataSet/CorrHistory")) {
                        var node = (XmlElement)iNode;
                        var detail = new CorrespondenceHistoryDetail();
                        // These elements are required: when one is missing, the indexer yields
                        // null and reading InnerText throws, which stops decoding of the whole
                        // list.
                        detail.chDocName = node["chDocName"].InnerText;
                        detail.chDateTime = Convert.ToDateTime(node["chDateTime"].InnerText);
                        detail.chTO = node["chTO"].InnerText;
                        // Read as a number first, so "0" and "1" map to false and true, while text
                        // such as "true" makes ToInt32 throw.
                        detail.chInactive = Convert.ToBoolean(Convert.ToInt32(node["chInactive"].InnerText));
                        // Unlike chInactive, this flag is converted straight from its text, so it
                        // expects "true" or "false" rather than digits.
                        detail.chExcludeFromWeb = Convert.ToBoolean(node["chExcludeFromWeb"].InnerText);
                        // Element lookup is case-sensitive, so the lowercase names chid and hcid
                        // must match the XML exactly.
                        detail.chId = Convert.ToInt32(node["chid"].InnerText);
                        detail.hcId = Convert.ToInt32(node["hcid"].InnerText);
                        detail.hcDescr = node["hcDescr"].InnerText;
                        if(node["opName"] != null) {
                            detail.opName = node["opName"].InnerText;
                        }
                        // daType is read only when daid is present, and it must then be present
                        // too.
                        if(node["daid"] != null) {
                            detail.daId = Convert.ToInt32(node["daid"].InnerText);
                            detail.daType = node["daType"].InnerText;
                        }
                        if (node["chEmail"] !=null) {
                            detail.chEmail = node["chEmail"].InnerText;
                        }
                        _correspondenceDetails.Add(detail);
                    }
                }
                return _correspondenceDetails;
            }
        }

        [DataMember]
        public string CorrespondenceXml {
            get {
                return _correspondenceXml;
            }
            set {
                if (_correspondenceXml != value) {
                    _correspondenceXml = value;
                    // Dropping the cache here is what makes the next CorrespondenceDetails read
                    // parse the new XML; both notifications let bindings on either property
                    // refresh.
                    _correspondenceDetails = null;
                    RaisePropertyChanged("CorrespondenceXml");
                    RaisePropertyChanged("CorrespondenceDetails");
                }
            }
        }

        /// <summary>
        /// Decodes the compressed data-frame XML into a table on first read and caches it, adding
        /// one extra row for the findings history.
        /// </summary>
        public DataTable DataFrames {
            get {
                if (_dataFrameXml == null) {
                    _dataFrames = null;
                } else if (_dataFrames == null && _dataFrameXml != null) {

                    var dataFrames = new DataSet();
                    // ReadXml builds the tables and columns from the XML itself, so the column set
                    // depends on what the text contains.
                    dataFrames.ReadXml(new StringReader(Compression.Decompress(_dataFrameXml)));
                    //add in the findings history row so that it shows in the treatment list
                    if (dataFrames.Tables.Count > 0) {
                        // Only the first table is kept; any further tables in the XML are dropped
                        // with the DataSet.
                        var patDF = dataFrames.Tables[0];
                        var row = patDF.NewRow();
                        // The extra row uses id -1 and leaves every other column at its default,
                        // so code reading these rows must allow for empty values.
                        row["dfid"] = -1;
                        row["dfDescr"] = "Findings History";
                        patDF.Rows.Add(row);
                        _dataFrames = patDF;
                    }
                }
                // When the XML holds no tables, the cache stays null, so every read decompresses
                // and parses again.
                return _dataFrames;
            }
        }

        [DataMember]
        public string DataFrameXml {
            get {
                return _dataFrameXml;
            }
            set {
                if (_dataFrameXml != value) {
                    _dataFrameXml = value;
                    _dataFrames = null;
                    RaisePropertyChanged("DataFrameXml");
                    RaisePropertyChanged("DataFrames");
                }
            }
        }

        [DataMember]
        public string EmailAddressesXml {
            get {
                return _emailAddressesXml;
            }
            set {
                if (_emailAddressesXml != value) {
                    _emailAddressesXml = value;
                    RaisePropertyChanged("EmailAddressesXml");
                }
            }
        }

        [DataMember]
        public List<ScheduledAppointmentModel> FamilyAppointments {
            get {
                return _familyAppointments;
            }
            set {
                // Raises on every assignment, even of the same list, and the expression overload
                // resolves the name "FamilyAppointments" from the lambda.
                _familyAppointments = value;
                RaisePropertyChanged(() => FamilyAppointments);
            }
        }

        public LedgerAccount FinancialData {
            get {
                // Same lazy pattern as the XML sections, but deserialized from compressed bytes
                // into a LedgerAccount.
                if (_financialDataCompressed == null) {
                    _financialData = null;
                } else if(_financialData == null && _financialDataCompressed != null) {
                    _financialData = Helpers.Compression.Decompress<LedgerAccount>(_financialDataCompressed);
                    // The getter itself raises the notification once after decoding, so listeners
                    // see FinancialData change on its first read.
                    RaisePropertyChanged("FinancialData");
                }
                return _financialData;
            }
        }

        [DataMember]
        public byte[] FinancialDataCompressed {
            get {
                return _financialDataCompressed;
            }
            set {
                // Arrays are compared by reference, so a new array with identical bytes still
                // counts as a change and clears the cache.
                if(_financialDataCompressed != value) {
                    _financialDataCompressed = value;
                    _financialData = null;
                    RaisePropertyChanged("FinancialDataCompressed");
                    RaisePropertyChanged("FinancialData");
                }
            }
        }

        /// <summary>
        /// Decodes the compressed findings XML into a DataSet on first read and adds UI state
        /// columns to three of its tables.
        /// </summary>
        public DataSet Findings {
            get {
                if (_findingsXml == null) {
                    _findings = null;
                } else if (_findings == null && _findingsXml != null) {
                    var clinical = new DataSet();
                    clinical.ReadXml(new StringReader(Compression.Decompress(_findingsXml)));
                    if (clinical == null) {
                        return null;
                    }
                    // The Heading, Category and TreatmentDetail tables must exist; a missing name
                    // gives a null table and throws when the columns are added.
                    clinical.Tables["Heading"].Columns.Add(new DataColumn("IsExpanded", typeof(bool)));
                    clinical.Tables["Category"].Columns.Add(new DataColumn("IsExpanded", typeof(bool)));
                    clinical.Tables["Category"].Columns.Add(new DataColumn("IsNodeSelected", typeof(bool)));
                    clinical.Tables["TreatmentDetail"].Columns.Add(new DataColumn("IsExpanded", typeof(bool)));
                    clinical.Tables["TreatmentDetail"].Columns.Add(new DataColumn("IsSelected", typeof(bool)));
                    clinical.Tables["TreatmentDetail"].Columns.Add(new DataColumn("IsNodeSelected", typeof(bool)));

                    // Starts every heading expanded, so the tree opens fully on first display.
                    foreach (DataRow heading in clinical.Tables["Heading"].Rows) {
                        heading["IsExpanded"] = true;
                    }
                    // Categories start expanded but not node-selected.
                    foreach (DataRow category in clinical.Tables["Category"].Rows) {
                        category["IsExpanded"] = true;
                        category["IsNodeSelected"] = false;
                    }
                    //select and expand everything
                    foreach (DataRow tx in clinical.Tables["TreatmentDetail"].Rows) {
                        // Treatment details start expanded and selected, while their
                        // IsNodeSelected column is left without a value.
                        tx["IsExpanded"] = true;
                        tx["IsSelected"] = true;
                    }
                    _findings = clinical;
                }
                return _findings;
            }
        }

        [DataMember]
        public string FindingsXml {
            get {
                return _findingsXml;
            }
            set {
                if (_findingsXml != value) {
                    _findingsXml = value;
                    // Clearing the cache makes the next Findings read rebuild the DataSet and
                    // reset all UI state columns to their starting values.
                    _findings = null;
                    RaisePropertyChanged("FindingsXml");
                    RaisePropertyChanged("Findings");
                }
            }
        }

        [DataMember]
        public List<OurImage> ImageShells {
            get {
                return _imageShells;
            }
            set {
                if(_imageShells != value) {
                    _imageShells = value;
                    RaisePropertyChanged("ImageShells");
                }
            }
        }

        [DataMember]
        public List<GenericDbItem> InsuranceCompanies {
            get {
                return _insuranceCompanies;
            }
            set
            {
                if (_insuranceCompanies != value) {
                    _insuranceCompanies = value;
                    RaisePropertyChanged("InsuranceCompanies");
                }
            }
        }

        [DataMember]
        public Milestones Milestones {
            get {
                return _milestones;
            }
            set {
                if(_milestones != value) {
                    _milestones = value;
                    RaisePropertyChanged("Milestones");
                }
            }
        }

        /// <summary>
        /// Decodes the compressed notepad XML into detail objects on first read and caches them
        /// until NotepadXml changes.
        /// </summary>
        public List<NotepadDetail> NotepadDetails {
            get {
                if (_notepadXml == null) {
                    _notepadDetails = null;
                } else if (_notepadDetails == null && _notepadXml != null) {

                    var doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(Compression.Decompress(_notepadXml));

                    _notepadDetails = new List<NotepadDetail>();

                    foreach(var iNode in doc.SelectNodes("/NewDataSet/Notepad")) {
                        var node = (XmlElement)iNode;
                        var detail = new NotepadDetail();
                        // All six elements are required here, including opName, which is optional
                        // in the correspondence parser; a missing one throws.
                        detail.noDescr = node["noDescr"].InnerText;
                        detail.noId = Convert.ToInt32(node["noid"].InnerText);
                        detail.hcId = Convert.ToInt32(node["hcid"].InnerText);
                        detail.hcDescr = node["hcDescr"].InnerText;
                        detail.opName = node["opName"].InnerText;
                        detail.noOpDescrEntryDate = Convert.ToDateTime(node["noOpDescrEntryDate"].InnerText);
                        _notepadDetails.Add(detail);
                    }
                }
                return _notepadDetails;
            }
        }

        [DataMember]
        public string NotepadXml {
            get {
                return _notepadXml;
            }
            set {
                if (_notepadXml != value) {
                    _notepadXml = value;
                    _notepadDetails = null;
                    RaisePropertyChanged("NotepadXml");
                    RaisePropertyChanged("NotepadDetails");
                }
            }
        }

        /// <summary>
        /// Sorts the incoming list before storing it, so the stored order always follows the rules
        /// below.
        /// </summary>
        public List<LedgerAccount> PatientContracts {
            get {
                return _patientContracts;
            }
            set
            {
                //sort by:
                //1. Patient contracts followed by insurance claims.
                //2. Smallest amount due to largest amount due.
                //3. Largest overpayment (negatives)  to smallest overpayment.
                if(value != null) {
                    // Sorts the caller's list in place. Because false sorts before true,
                    // non-insurance accounts come first. For example, contracts due 20 and 50 with
                    // balances -10 and 0 sort as 20 then 50, and two accounts both due 0 sort by
                    // balance, so -10 comes before -3.
                    value.Sort((LedgerAccount acct1, LedgerAccount acct2) => {
                        if(acct1.IsInsurance != acct2.IsInsurance) {
                            return acct1.IsInsurance.CompareTo(acct2.IsInsurance);
                        }
                        if(acct1.AmountDue.Amount != acct2.AmountDue.Amount) {
                            return acct1.AmountDue.Amount.CompareTo(acct2.AmountDue.Amount);
                        }
                        return acct1.Balance.Amount.CompareTo(acct2.Balance.Amount);
                    });
                }
                // The sort runs before this check, so reassigning the same list sorts it again
                // without raising a notification.
                if (_patientContracts != value) {
                    _patientContracts = value;
                    RaisePropertyChanged("PatientContracts");
                }
            }
        }

        [DataMember]
        public PatientFamily PatientFamily {
            get {
                return _patientFamily;
            }
            set {
                if(_patientFamily != value) {
                    _patientFamily = value;
                    RaisePropertyChanged("PatientFamily");
                }
            }
        }

        /// <summary>
        /// Deserializes the compressed bytes into a PatientInfo on first read, raises a
        /// notification once, and reuses the cached object afterwards.
        /// </summary>
        public PatientInfo PatientInfo {
            get {
                if (_patientInfoCompressed == null) {
                    _patientInfo = null;
                } else if(_patientInfo == null && _patientInfoCompressed != null) {
                    _patientInfo = Compression.Decompress<PatientInfo>(_patientInfoCompressed);
                    RaisePropertyChanged("PatientInfo");
                }
                return _patientInfo;
            }
        }

        [DataMember]
        public byte[] PatientInfoCompressed {
            get {
                return _patientInfoCompressed;
            }
            set {
                if(_patientInfoCompressed != value) {
                    _patientInfoCompressed = value;
                    _patientInfo = null;
                    RaisePropertyChanged("PatientInfoCompressed");
                    RaisePropertyChanged("PatientInfo");
                }
            }
        }

        [DataMember]
        public List<PatientPhase> PatientPhases {
            get {
                return _patientPhases;
            }
            set {
                if (_patientPhases != value) {
                    if (value == null) {
                        _patientPhases = value;
                    } else {
                        //sort by start date, phases without one last
                        _patientPhases = value.OrderBy(pp => pp.StartDate.HasValue ? pp.StartDate : new DateTime(3000, 1, 1)).ToList();
                    }
                    RaisePropertyChanged("PatientPhases");
                }
            }
        }

        [DataMember]
        public List<BasicTransactionDetail> RecentTransactions {
            get {
                return _recentTransactions;
            }
            set {
                // Raises on every assignment, with no equality check.
                _recentTransactions = value;
                RaisePropertyChanged("RecentTransactions");
            }
        }

        [DataMember]
        public int ReferralCount { get; set; }

        [DataMember]
        public List<Referrer> Referrers {
            get {
                return _referrers;
            }
            set {
                if (_referrers != value) {
                    _referrers = value;
                    RaisePropertyChanged("Referrers");
                }
            }
        }

        [DataMember]
        public string ResponsiblePartyXml {
            get {
                return _responsiblePartyXml;
            }
            set {
                if (_responsiblePartyXml != value) {
                    _responsiblePartyXml = value;
                    RaisePropertyChanged("ResponsiblePartyXml");
                }
            }
        }

        /// <summary>
        /// Neither serialized nor change-notifying; replacing the collection is invisible to
        /// bindings, though changes to its items are reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<TimePoint> TimePoints { get; set; }

        /// <summary>
        /// Notifies on change but has no DataMember, so tooth charts are not carried by
        /// serialization.
        /// </summary>
        public List<ToothChartSet> ToothCharts {
            get {
                return _toothCharts;
            }
            set {
                if(_toothCharts != value) {
                    _toothCharts = value;
                    RaisePropertyChanged("ToothCharts");
                }
            }
        }
        #endregion
        #region Secondary Members
        /// <summary>
        /// Nulls the source of a single section so that GetLoadedFlags no longer reports it; the
        /// value must name exactly one case below.
        /// </summary>
        public void ClearData(PatientFolderDataType dataType) {
            switch (dataType) {
                case PatientFolderDataType.PatientInfo:
                    // The explicit cache reset also covers the case where the bytes were already
                    // null and the setter returned early.
                    PatientInfoCompressed = null;
                    _patientInfo = null;
                    break;
                case PatientFolderDataType.Alerts:
                    Alerts = null;
                    break;
                case PatientFolderDataType.Appointments:
                    Appointments = null;
                    break;
                case PatientFolderDataType.Correspondence:
                    CorrespondenceXml = null;
                    // Email addresses are cleared along with correspondence, although loaded state
                    // for this type looks only at CorrespondenceXml.
                    EmailAddressesXml = null;
                    break;
                case PatientFolderDataType.Family:
                    PatientFamily = null;
                    break;
                case PatientFolderDataType.Financial:
                    FinancialDataCompressed = null;
                    _financialData = null;
                    break;
                // Financial and Transactions share the same compressed bytes, so clearing either
                // one discards both.
                case PatientFolderDataType.Transactions:
                    FinancialDataCompressed = null;
                    _financialData = null;
                    break;
                case PatientFolderDataType.Findings:
                    FindingsXml = null;
                    break;
                case PatientFolderDataType.Milestones:
                    Milestones = null;
                    break;
                case PatientFolderDataType.Notepad:
                    NotepadXml = null;
                    break;
                case PatientFolderDataType.ResponsibleParties:
                    ResponsiblePartyXml = null;
                    break;
                // Accepted but leaves everything as it is.
                case PatientFolderDataType.OnlineForms:
                    break;
                case PatientFolderDataType.InsuranceCompanies:
                    InsuranceCompanies = null;
                    break;
                case PatientFolderDataType.Referrers:
                    Referrers = null;
                    break;
                // None, combined values and the types not listed above land here and throw; for
                // example, Alerts | Notepad matches no single case.
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Builds the loaded flags from the raw source members rather than the decoded properties,
        /// so the call never triggers decompression.
        /// </summary>
        public PatientFolderDataType GetLoadedFlags() {
            var flag = PatientFolderDataType.None;
            if (PatientInfoCompressed != null) {
                flag = flag | PatientFolderDataType.PatientInfo;
            }
            if (Alerts != null) {
                flag = flag | PatientFolderDataType.Alerts;
            }
            if(Appointments != null) {
                flag = flag | PatientFolderDataType.Appointments;
            }
            if(CorrespondenceXml != null) {
                flag = flag | PatientFolderDataType.Correspondence;
            }
            if(PatientFamily != null) {
                flag = flag | PatientFolderDataType.Family;
            }
            if(FinancialDataCompressed != null) {
                // One compressed member backs both types, so both flags are set together.
                flag = flag | PatientFolderDataType.Financial | PatientFolderDataType.Transactions;
            }
            if(FindingsXml != null) {
                flag = flag | PatientFolderDataType.Findings;
            }
            if(Milestones != null) {
                flag = flag | PatientFolderDataType.Milestones;
            }
            if(NotepadXml != null) {
                flag = flag | PatientFolderDataType.Notepad;
            }
            if(ResponsiblePartyXml != null) {
                flag = flag | PatientFolderDataType.ResponsibleParties;
            }
            if(InsuranceCompanies != null) {
                flag = flag | PatientFolderDataType.InsuranceCompanies;
            }
            if(Referrers != null) {
                flag = flag | PatientFolderDataType.Referrers;
            }
            return flag;
        }

        /// <summary>
        /// True only when every bit of dataType is in the loading set: with Alerts | Notepad
        /// loading, Alerts gives true but Alerts | Family gives false.
        /// </summary>
        public bool IsDataLoading(PatientFolderDataType dataType) {
            return (_loadingTypes & dataType) == dataType;
        }

        public bool IsDataLoadingOrLoaded(PatientFolderDataType dataType) {
            // Each side must cover all requested bits on its own: with Alerts loading and Notepad
            // loaded, asking for Alerts | Notepad returns false.
            return IsDataLoading(dataType) || ((GetLoadedFlags() & dataType) == dataType);
        }

        /// <summary>
        /// Adds bits to the loading set; nothing here removes them, so finished loads stay flagged
        /// until SetLoadingFlags replaces the whole set.
        /// </summary>
        public void SetLoadingFlag(PatientFolderDataType dataType) {
            //this is a flag check, because a flag can contain multiple datatypes
            var loading = IsDataLoading(dataType);
            if (!loading) {
                _loadingTypes = _loadingTypes | dataType; //set the flag
            }
        }

        public void SetLoadingFlags(PatientFolderDataType dataTypes) {
            // Overwrites every loading bit, which is the only way shown to clear flags once they
            // are set.
            _loadingTypes = dataTypes;
        }
        #endregion
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void RaisePropertyChanged<T>([NotNull] Expression<Func<T>> expression) {
            var propertyExpression = expression.Body as MemberExpression;
            if (propertyExpression == null) {
                return;
            }
            RaisePropertyChanged(propertyExpression.Member.Name);
        }

        public void RaisePropertyChanged(string name) {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list, even if a subscriber detaches in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if(handler != null) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}
