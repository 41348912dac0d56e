using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Dorvolor.Client.Helpers;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.ImagingClasses;
using Dorvolor.Server;
using Dorvolor.Server.PresentationLayer;
using ImagingLibrary;

namespace Dorvolor.Client
{
    /// <summary>
    /// The practice's lists and values for the signed-in session (Globals.Data). Each list is asked
    /// of the server on first read and kept by this instance; Globals.ClearData drops the instance,
    /// so the next session loads them again. Without a server binding a list reads as null.
    /// </summary>
    public class GlobalData : INotifyPropertyChanged
    {
        #region Private Variables

        private TimeSpan? _serverTimeOffset;
        private ImagingDataAccess _imagingDataAccess;
        private List<HistoryCategory> _historyCategories;
        private List<DefaultTimePoint> _defaultTimePoints;
        private List<ImageType> _imageTypes;
        private List<MessageOperator> _operators;
        private List<ExplorerProcedure> _procedures;
        private List<RecallProcedure> _recallProcedures;
        private List<EdgeReport> _reports;
        private List<Dorvolor.DataTypes.Status> _statuses;
        private string _assistantXml;
        private string _officesAllXml;
        private string _orthodontistsXml;
        private List<ReportField> _reportFields;
        private List<ContactCategory> _contactCategories;
        private List<ContractClass> _contractClassesWithInactive;
        private string _contractFeeAdjustmentXml;
        private List<Dorvolor.DataTypes.DataClasses.ContractTemplate> _contractTemplates;
        private List<TreatmentFeeTotalAdjustment> _contractTotalAdjustments;
        private List<Dorvolor.DataTypes.DataModel.Employer> _employers;
        private List<Dorvolor.DataTypes.DataModel.LateFee> _lateFees;
        private string _lateFeeXml;
        private List<PatientUserDef1> _patientCustomList;
        private List<ResPartyUserDef1> _resPartyCustomList;
        private List<Dorvolor.DataTypes.Phase> _phasesWithInactive;
        private List<Dorvolor.DataTypes.Phase> _phases;
        private List<Dorvolor.DataTypes.DataClasses.ProfessionalType> _professionalTypes;
        private List<Subgroup> _subgroups;
        private List<TimeCategory> _timeCategories;

        #endregion Private Variables

        #region Methods

        /// <summary>
        /// Runs before Globals.ClearData drops this instance: listeners of the old session are let
        /// go.
        /// </summary>
        public void Cleanup()
        {
            PropertyChanged = null;
        }

        /// <summary>
        /// Reads one practice setting (system data) by name; null or empty when it is not set.
        /// </summary>
        public string GetSystemData(string name)
        {
            return CommManager<ISystemData>.Invoke("SystemData", client => client.GetSystemData(name));
        }

        /// <summary>
        /// Asks the server once and keeps the answer in the cache field.
        /// </summary>
        private static K Load<T, K>(ref K cache, string serviceName, Func<T, K> call, [CallerMemberName] string propertyName = null)
            where T : IBaseServiceContract
            where K : class
        {
            return cache ?? (cache = CommManager<T>.Invoke(serviceName, call, propertyName));
        }

        private List<HistoryCategory> GetHistoryCategories(HistoryCategoryType type)
        {
            var categories = Load<ICorrespondenceHistory, List<HistoryCategory>>(ref _historyCategories, "CorrespondenceHistory", client => client.GetHistoryCategories());
            return categories == null ? null : categories.FindAll(category => category.Type == type);
        }

        private void RaisePropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion Methods

        #region Session Values

        /// <summary>
        /// The server's current time. The server is asked once; later reads add the local time
        /// elapsed since, so clock differences between client and server do not matter.
        /// </summary>
        public DateTimeOffset SystemDateTime
        {
            get
            {
                if (_serverTimeOffset == null)
                {
                    var serverTime = CommManager<ISystemData>.Invoke("SystemData", client => client.GetDateTime());
                    if (serverTime == default(DateTimeOffset))
                    {
                        return DateTimeOffset.Now;
                    }

                    _serverTimeOffset = serverTime - DateTimeOffset.Now;
                }

                return DateTimeOffset.Now + _serverTimeOffset.Value;
            }
        }

        /// <summary>
        /// Patient sign-in shows its ids and pauses while the client runs in developer mode.
        /// </summary>
        public bool IsSignInDevelopmentMode
        {
            get { return Globals.IsInDeveloperMode; }
        }

        /// <summary>
        /// Asked of the server on every read, so turning rewards on or off shows at once.
        /// </summary>
        public bool IsPatientRewardsEnabled
        {
            get { return CommManager<IPatientReward>.Invoke("PatientReward", client => client.GetPatientRewardStatus()); }
        }

        /// <summary>
        /// The release channel the client updates from (the "PublishType" practice setting).
        /// </summary>
        public string PublishType
        {
            get { return GetSystemData("PublishType"); }
        }

        /// <summary>
        /// Where the client looks for updates: a UNC share or a web server's host name.
        /// </summary>
        public string UpdateLocation
        {
            get { return ClientVersionHelper.UpdateLocation; }
        }

        /// <summary>
        /// True when updates come from a web server rather than from a UNC share.
        /// </summary>
        public bool IsAutoUpdateServer
        {
            get { return UpdateLocation.HasContent() && !UpdateLocation.StartsWith(@"\\"); }
        }

        #endregion Session Values

        #region Imaging

        public IImagingDataAccess ImagingDataAccess
        {
            get { return _imagingDataAccess ?? (_imagingDataAccess = new ImagingDataAccess()); }
        }

        public List<DefaultTimePoint> DefaultTimePoints
        {
            get { return Load<IImaging, List<DefaultTimePoint>>(ref _defaultTimePoints, "Imaging", client => client.GetDefaultTimePoints()); }
        }

        public List<ImageType> ImageTypes
        {
            get { return Load<IImaging, List<ImageType>>(ref _imageTypes, "Imaging", client => client.GetImageTypes()); }
        }

        #endregion Imaging

        #region Lists

        public List<HistoryCategory> NotepadHistoryCategories
        {
            get { return GetHistoryCategories(HistoryCategoryType.Notepad); }
        }

        public List<HistoryCategory> CorrespondenceHistoryCategories
        {
            get { return GetHistoryCategories(HistoryCategoryType.CorrespondenceHistory); }
        }

        public List<HistoryCategory> PracticeHistoryCategories
        {
            get { return GetHistoryCategories(HistoryCategoryType.Practice); }
        }

        public List<MessageOperator> Operators
        {
            get { return Load<IMessaging, List<MessageOperator>>(ref _operators, "Messaging", client => client.GetMessageOperators()); }
        }

        public List<ExplorerProcedure> Procedures
        {
            get { return Load<IGrid, List<ExplorerProcedure>>(ref _procedures, "Grid", client => client.GetProceduresForExplorer()); }
        }

        public List<RecallProcedure> RecallProcedures
        {
            get { return Load<IEditors, List<RecallProcedure>>(ref _recallProcedures, "Editors", client => client.GetRecallProcedures()); }
        }

        /// <summary>
        /// The reports the signed-in operator may run.
        /// </summary>
        public List<EdgeReport> Reports
        {
            get { return Load<IReporting, List<EdgeReport>>(ref _reports, "Reporting", client => client.GetReports2(false)); }
        }

        public List<Dorvolor.DataTypes.Status> Statuses
        {
            get { return Load<IPatientFolder, List<Dorvolor.DataTypes.Status>>(ref _statuses, "PatientFolder", client => client.GetStatuses()); }
        }

        public string AssistantXml
        {
            get { return Load<IGrid, string>(ref _assistantXml, "Grid", client => client.GetAssistantXmlString()); }
        }

        /// <summary>
        /// Every office, inactive ones included.
        /// </summary>
        public string OfficesAllXml
        {
            get { return Load<ISystemData, string>(ref _officesAllXml, "SystemData", client => client.GetOfficesXml()); }
        }

        public string OrthodontistsXml
        {
            get { return Load<IReporting, string>(ref _orthodontistsXml, "Reporting", client => client.GetOrthodontists()); }
        }

        public List<ReportField> ClientReportFields
        {
            get
            {
                var fields = Load<IReporting, List<ReportField>>(ref _reportFields, "Reporting", client => client.GetReportFields());
                return fields == null ? null : fields.FindAll(reportField => reportField.IsClientField);
            }
        }

        public List<ReportField> SubgroupFields
        {
            get
            {
                var fields = Load<IReporting, List<ReportField>>(ref _reportFields, "Reporting", client => client.GetReportFields());
                return fields == null ? null : fields.FindAll(reportField => reportField.IsSubgroupField);
            }
        }

        public List<ContactCategory> ContactCategories
        {
            get { return Load<ISystemData, List<ContactCategory>>(ref _contactCategories, "SystemData", client => client.GetContactCategories()); }
        }

        public List<ContractClass> ContractClassesWithInactive
        {
            get { return Load<IEditors, List<ContractClass>>(ref _contractClassesWithInactive, "Editors", client => client.GetContractClasses()); }
        }

        public string ContractFeeAdjustmentXml
        {
            get { return Load<IFinancial, string>(ref _contractFeeAdjustmentXml, "Financial", client => client.GetActiveContractAdjustments()); }
        }

        public List<Dorvolor.DataTypes.DataClasses.ContractTemplate> ContractTemplates
        {
            get { return Load<IFinancial, List<Dorvolor.DataTypes.DataClasses.ContractTemplate>>(ref _contractTemplates, "Financial", client => client.GetActiveContractTemplates()); }
        }

        public List<TreatmentFeeTotalAdjustment> ContractTotalAdjustments
        {
            get { return Load<IEditors, List<TreatmentFeeTotalAdjustment>>(ref _contractTotalAdjustments, "Editors", client => client.GetTreatmentFeeTotalAdjustments()); }
        }

        public List<Dorvolor.DataTypes.DataModel.Employer> Employers
        {
            get { return Load<IEditors, List<Dorvolor.DataTypes.DataModel.Employer>>(ref _employers, "Editors", client => client.GetEmployers(false)); }
        }

        public List<Dorvolor.DataTypes.DataModel.LateFee> LateFees
        {
            get { return Load<IFinancial, List<Dorvolor.DataTypes.DataModel.LateFee>>(ref _lateFees, "Financial", client => client.GetLateFees()); }
        }

        public string LateFeeXml
        {
            get { return Load<IFinancial, string>(ref _lateFeeXml, "Financial", client => client.GetActiveLateFees()); }
        }

        public List<PatientUserDef1> PatientCustomList
        {
            get { return Load<IPatientFolder, List<PatientUserDef1>>(ref _patientCustomList, "PatientFolder", client => client.GetUserDefinedList1()); }
        }

        public List<ResPartyUserDef1> ResPartyCustomList
        {
            get { return Load<IResponsibleParty, List<ResPartyUserDef1>>(ref _resPartyCustomList, "ResponsibleParty", client => client.GetUserDefinedList1()); }
        }

        /// <summary>
        /// Bulk payments entered in this session and not posted yet.
        /// </summary>
        public List<BulkPayment> PendingBulkPayments { get; } = new List<BulkPayment>();

        public List<Dorvolor.DataTypes.Phase> PhasesWithInactive
        {
            get { return Load<IPhase, List<Dorvolor.DataTypes.Phase>>(ref _phasesWithInactive, "Phase", client => client.GetPhases()); }
        }

        /// <summary>
        /// The active phases.
        /// </summary>
        public List<Dorvolor.DataTypes.Phase> Phases
        {
            get
            {
                if (_phases == null && PhasesWithInactive != null)
                {
                    _phases = PhasesWithInactive.FindAll(phase => !phase.IsInactive);
                }

                return _phases;
            }
        }

        /// <summary>
        /// Inactive types are included, so existing professionals still find theirs.
        /// </summary>
        public List<Dorvolor.DataTypes.DataClasses.ProfessionalType> ProfessionalTypes
        {
            get { return Load<IProfessional, List<Dorvolor.DataTypes.DataClasses.ProfessionalType>>(ref _professionalTypes, "Professional", client => client.GetProfessionalTypes(true)); }
        }

        /// <summary>
        /// The responsible party's statement choices, by position. No contract serves them, so the
        /// list stays empty until the program fills it.
        /// </summary>
        public List<GenericDbItem> SendStatementFilters { get; } = new List<GenericDbItem>();

        /// <summary>
        /// Assigning a new list (after the subgroups are edited) raises PropertyChanged.
        /// </summary>
        public List<Subgroup> Subgroups
        {
            get { return Load<ISubgroup, List<Subgroup>>(ref _subgroups, "Subgroup", client => client.GetSubgroups()); }
            set
            {
                _subgroups = value;
                RaisePropertyChanged("Subgroups");
            }
        }

        /// <summary>
        /// The subgroups after a first "None" entry with id 0.
        /// </summary>
        public List<Subgroup> SubgroupsWithNone
        {
            get
            {
                var subgroups = new List<Subgroup> { new Subgroup { Id = 0, Name = Messages.None } };
                subgroups.AddRange(Subgroups ?? new List<Subgroup>());
                return subgroups;
            }
        }

        public List<TimeCategory> TimeCategories
        {
            get { return Load<IOperator, List<TimeCategory>>(ref _timeCategories, "Operator", client => client.GetTimeCategories()); }
        }

        #endregion Lists

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
