/*
 * Declares the WCF service contract through which editor screens read and save reference data,
 * such as offices, staff, procedures, templates, statuses, fees, insurance, reminders and reward
 * settings. Most data comes as a Get or Load operation paired with a Save operation that takes the
 * whole edited list back. Older operations typed on Entities classes sit beside newer ones typed
 * on DataModel or DataClasses, and many of the older ones carry Obsolete messages naming their
 * replacements. A few operations are one-way, and a few return raw byte arrays or strings instead
 * of typed lists.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes;
using System.ServiceModel;
using Entities = Dorvolor.DataTypes.Entities;
using DataModel = Dorvolor.DataTypes.DataModel;
using DataClasses = Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer
{
    /// <summary>
    /// WCF exposes each member marked OperationContract as an operation of this contract, and every
    /// member declared here carries that mark.
    /// </summary>
    [ServiceContract]
    public interface IEditors: IBasePresentationLayerContract, IBaseServiceContract
    {
        /// <summary>
        /// Because the call is one-way, the client returns as soon as the message is sent, and a
        /// server-side exception never reaches the caller; a Get issued right after it cannot
        /// assume the delete has finished.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void DeleteGridTemplateStructureEntity(int structureId);


        /// <summary>
        /// WCF needs operation names to be unique within a contract, so the DataModel and Entities
        /// variants of the same read are told apart by the Old suffix, not by overloading.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.Assistant> GetAssistantEntities();

        [OperationContract]
        List<Entities.Assistant> GetAssistantEntitiesOld();


        /// <summary>
        /// Returns nothing, so a caller that needs the stored state has to read it back through
        /// GetOfficeContact or GetAllOfficeContacts.
        /// </summary>
        [OperationContract]
        void SaveOfficeContact(Dorvolor.DataTypes.DataModel.OfficeContact officeContact);

        [OperationContract]
        Dorvolor.DataTypes.DataModel.OfficeContact GetOfficeContact(int id);

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.OfficeContact> GetAllOfficeContacts();


        [OperationContract]
        List<AssistantInfo> GetAssistantInfo();

        /// <summary>
        /// The result is a plain string, so its layout is not described by the contract; the server
        /// and the editor must agree on it, and a change on one side compiles cleanly but breaks
        /// the other.
        /// </summary>
        [OperationContract]
        string GetClassListForGridTemplateEditor();

        [OperationContract]
        string GetClassStructureListForGridTemplateEditor();


        /// <summary>
        /// Obsolete without the error flag only raises compiler warnings for code that calls it;
        /// WCF still exposes and serves the operation.
        /// </summary>
        [Obsolete("Needs to be replaced by GetContractClasses call")]
        [OperationContract]
        List<Entities.ContractClass> GetContractClassEntities();

        [OperationContract]
        List<Entities.GridTemplate> GetGridTemplateEntities();

        [OperationContract]
        List<Entities.GridTemplateStructure> GetGridTemplateStructureEntities();


        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.Office> GetOfficeEntities();

        [OperationContract]
        List<Entities.Office> GetOfficeEntitiesOld();


        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.OrthoBancCredential> GetOrthoBancCredentials();


        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.Orthodontist> GetOrthodontistEntities();
        
        [OperationContract]
        List<Entities.Orthodontist> GetOrthodontistEntitiesOld();

        
        [Obsolete("This is old entity code, use GetProcedureClasses")]
        [OperationContract]
        List<Entities.Class> GetProcedureClassEntities();


        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.ProcedureClass> GetProcedureClasses();


        [OperationContract]
        string GetProcedureListForGridTemplateEditor();

        [OperationContract]
        string GetProcedureTypes();


        /// <summary>
        /// Workflows are returned only as the Entities type; this contract declares no DataModel
        /// counterpart.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.Entities.Workflow> GetWorkflowEntities();


        /// <summary>
        /// Takes the whole list shaped like the one GetAssistantInfo returns.
        /// </summary>
        [OperationContract]
        void SaveAssistantInfo(List<AssistantInfo> assistants);

        [Obsolete("This is old entity code, use SaveGridTemplateAppliedEntity_Ex")]
        [OperationContract]
        void SaveGridTemplateAppliedEntity(Entities.GridTemplateApplied gridTemplateApplied);
       
        /// <summary>
        /// The _Ex suffix marks the DataModel-typed form of the save above, kept under its own name
        /// for the same uniqueness reason as the Old variants.
        /// </summary>
        [OperationContract]
        void SaveGridTemplateAppliedEntity_Ex(DataModel.GridTemplateApplied gridTemplateApplied);

        /// <summary>
        /// Saves a list of templates in one call, where the two single-template saves below each
        /// take one.
        /// </summary>
        [OperationContract]
        void SaveGridTemplateEntities(List<Entities.GridTemplate> templates);


        [Obsolete("This is old entity code, use SaveGridTemplateEntity_Ex")]
        [OperationContract]
        void SaveGridTemplateEntity(Entities.GridTemplate gridTemplate);

        [OperationContract]
        void SaveGridTemplateEntity_Ex(DataModel.GridTemplate gridTemplate);

        /// <summary>
        /// One-way like the structure delete, so a failed save is not reported back to the editor.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SaveGridTemplateStructureEntity(Entities.GridTemplateStructure structure);


        [OperationContract]
        void SaveOffices(List<DataModel.Office>  offices);


        [OperationContract]
        void SaveOrthoBancCredentials(List<DataModel.OrthoBancCredential> credentials);


        [OperationContract]
        void SaveOrthodontists(List<DataModel.Orthodontist> orthodontists);


        [Obsolete("This is old entity code, use SaveClasses")]
        [OperationContract]
        void SaveProcedureClassEntities(List<Entities.Class> classes);


        [OperationContract]
        void SaveProcedureClasses(List<DataModel.ProcedureClass> classes);


        [OperationContract]
        void SaveProcedures(List<DataClasses.EditorProcedure> procedures);

        
        [OperationContract]
        void SaveProfessionals(List<DataClasses.Professional> professionals);


        [OperationContract]
        [Obsolete("This is old entity code, use GetStatusEntities")]
        List<Entities.Status> GetStatusEntities();


        [OperationContract]
        List<DataModel.Status> GetStatuses();
        
        [OperationContract]
        List<DataModel.StatusCategory> GetStatusCategories();


        [OperationContract]
        [Obsolete("This is old entity code, use SaveStatuses")]
        void SaveStatusEntities(List<Entities.Status> lists);


        [OperationContract]
        void SaveStatuses(List<DataModel.Status> statuses);
               


        [OperationContract]
        List<DataModel.TxStyle> GetTxStylesEntities(bool plan);

        [OperationContract]
        List<DataModel.TxCol> GetTxColsSavedEntities();


        [OperationContract]
        List<DataModel.TxList> GetTxListsEntities();
        
        /// <summary>
        /// Shares its element type with GetTxListsEntities; which lists count as active is decided
        /// by the implementation.
        /// </summary>
        [OperationContract]
        List<DataModel.TxList> GetTxListsEntitiesActive();

        [OperationContract]
        List<DataModel.TxListDetail> GetTxListDetailEntities(int tzId);


        [OperationContract]
        void SaveTxListsEntities(List<DataModel.TxList> lists);

        [OperationContract]
        void SaveTxStylesEntities(List<DataModel.TxStyle> styles);


        /// <summary>
        /// This one-way save is replaced by a request-reply operation, so callers moving to
        /// SaveOperatoryViews will wait for the save to finish and will receive faults.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        [Obsolete("Replaced by SaveOperatoryViews")]
        void SaveOperatoryViewEntities(List<Entities.OperatoryView> views);

        [OperationContract]
        void SaveOperatoryViews(List<DataModel.OperatoryView> views);



        [OperationContract]
        [Obsolete("Replaced by GetOperatoryColumns")]
        List<Entities.OperatoryColumn> GetOperatoryViewColumns();

        /// <summary>
        /// Read together with GetOperatoryViews_Ex when building the DataModel form of the
        /// operatory editor.
        /// </summary>
        [OperationContract]
        List<DataModel.OperatoryColumn> GetOperatoryColumns();

        [OperationContract]
        [Obsolete("Replaced by GetOperatoryViews_Ex")]
        List<Entities.OperatoryView> GetOperatoryViews();

        [OperationContract]
        List<DataModel.OperatoryView> GetOperatoryViews_Ex();



        /// <summary>
        /// SaveContractTemplates below carries no such attribute, so the read and the save are
        /// configured differently.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<DataClasses.ContractTemplate> GetContractTemplates();

        [OperationContract]
        void SaveContractTemplates(List<DataClasses.ContractTemplate> templates);

        [OperationContract]
        List<DataClasses.EditorProcedure> GetProceduresForEditor();



        [OperationContract]
        List<DataModel.RecallProcedure> GetRecallProcedures();



        [OperationContract]
        List<DataClasses.EditorSecurity> GetSecurityModelsForEditor();

        /// <summary>
        /// Returns the same type as GetSecurityModelsForEditor; any difference between the two lies
        /// in the implementation.
        /// </summary>
        [OperationContract]
        List<DataClasses.EditorSecurity> GetSecurityModelsForEditor_Ex();

        [OperationContract]
        void SaveSecurityModels(List<DataClasses.EditorSecurity> securityModels);



        [OperationContract]
        List<Entities.ChairGroup> GetLegacyChairGroupEntities();

        /// <summary>
        /// Both the read and the save of chair groups carry the same format attribute, so data
        /// moves in both directions under the same serializer setting.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<DataModel.ChairGroup> GetChairGroups();

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void SaveChairGroups(List<DataModel.ChairGroup> chairGroups);



        [OperationContract]
        List<DataClasses.EditorOperator> GetOperatorsForEditor();

        [OperationContract]
        void SaveOperators(List<DataClasses.EditorOperator> operators);



        [OperationContract]
        List<DataClasses.EditorProcedureGroup> GetProcedureGroupsForEditor();

        [OperationContract]
        void SaveProcedureGroups(List<DataClasses.EditorProcedureGroup> procedureGroups);



        [OperationContract]
        List<DataClasses.PaymentAccount> GetPaymentAccounts();

        [OperationContract]
        void SavePaymentAccounts(List<DataClasses.PaymentAccount> accounts);



        [OperationContract]
        List<DataModel.TranzactionAdjustment> GetTransactionAdjustments();

        [OperationContract]
        void SaveTransactionAdjustments(List<DataModel.TranzactionAdjustment> adjustments);



        [OperationContract]
        List<DataModel.TranzactionAdjustmentClassification> GetTransactionAdjustmentClassifications();



        [OperationContract]
        List<DataModel.TranzactionAdjustmentType> GetTransactionAdjustmentTypes();



        /// <summary>
        /// Returns raw bytes instead of a typed list, so the client must decode them in a format
        /// the contract does not state, while the matching save takes typed Insurance objects.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        byte[] GetInsuranceCompanies(bool includeInactive);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void SaveInsuranceCompanies(List<DataModel.Insurance> companiesToSave);



        /// <summary>
        /// Employers can be read either typed here or as raw bytes through GetEmployers_Ex; both
        /// take the same includeInactive flag.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<DataModel.Employer> GetEmployers(bool includeInactive);

        [OperationContract]
        byte[] GetEmployers_Ex(bool includeInactive);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void SaveEmployers(List<DataModel.Employer> employersToSave);



        [OperationContract]
        List<DataModel.InsuranceCode> GetInsuranceCodes();

        [OperationContract]
        void SaveInsuranceCodes(List<DataModel.InsuranceCode> codesToSave);



        [OperationContract]
        List<DataModel.TreatmentFeeTotalAdjustment> GetTreatmentFeeTotalAdjustments();

        [OperationContract]
        void SaveTreatmentFeeTotalAdjustments(List<DataModel.TreatmentFeeTotalAdjustment> adjustmentsToSave);



        [OperationContract]
        List<DataModel.ContractClass> GetContractClasses();

        [OperationContract]
        void SaveContractClasses(List<DataModel.ContractClass> contractClasses);

        [OperationContract]
        List<DataModel.LateFee> GetLateFees();

        [OperationContract]
        void SaveLateFees(List<DataModel.LateFee> lateFees);
        
        /// <summary>
        /// Recall reminders can only be read through this contract; there is no matching save.
        /// </summary>
        [OperationContract]
        List<DataModel.RecallReminder> GetRecallReminders();


        [OperationContract]
        List<DataModel.Reminder> GetAppointmentReminders();

        [OperationContract]
        void SaveAppointmentReminders(List<DataModel.Reminder> reminders);

        [OperationContract]
        List<DataModel.MiscellaneousCharge> GetMiscellaneousCharges();

        [OperationContract]
        void SaveMiscellaneousCharges(List<DataModel.MiscellaneousCharge> chargesToSave);



        [OperationContract]
        List<DataModel.MiscChargeGroup> GetMiscellaneousChargeGroups();

        [OperationContract]
        void SaveMiscellaneousChargeGroups(List<DataModel.MiscChargeGroup> chargeGroups);



        [OperationContract]
        List<DataClasses.ClaimConnectCredentials> LoadClaimConnectInfo();

        [OperationContract]
        void SaveClaimConnectInfo(List<DataClasses.ClaimConnectCredentials> credentials);



        [OperationContract]
        List<DataModel.EdgeReport> GetFormReports();

        /// <summary>
        /// Takes form types, not the EdgeReport objects that GetFormReports returns.
        /// </summary>
        [OperationContract]
        void SaveDefaultFormReports(List<DataModel.FormType> forms);

        /// <summary>
        /// The token string is passed as given, and enabling and disabling both take the same
        /// parameter.
        /// </summary>
        [OperationContract]
        void EnableDatacenterIntegration(string integratorToken);

        [OperationContract]
        void DisableDatacenterIntegration(string integratorToken);



        [OperationContract]
        List<DataModel.PatientRewardPrize> LoadPatientRewardPrizes();

        [OperationContract]
        void SavePatientRewardPrizes(List<DataModel.PatientRewardPrize> prizes);



        /// <summary>
        /// Saves the same PatientRewardSetting type that LoadPatientRewardSettingItems and
        /// LoadCustomPoints return.
        /// </summary>
        [OperationContract]
        void SaveSettingItems(List<DataModel.PatientRewardSetting> itemsToSave);

        [OperationContract]
        List<DataModel.PatientRewardSetting> LoadPatientRewardSettingItems();


        
        [OperationContract]
        List<DataModel.PatientRewardSetting> LoadCustomPoints();


        /// <summary>
        /// This contract declares no operation that reads these settings back.
        /// </summary>
        [OperationContract]
        void SaveSystemFinancialSettings(DataClasses.SystemFinancialSettings settings);



        [OperationContract]
        List<DataModel.PhaseClassification> LoadPhaseClassifications();

        [OperationContract]
        void SavePhaseClassifications(List<DataModel.PhaseClassification> classifications);



        /// <summary>
        /// Cache paths travel as plain strings, so the contract does no path checking.
        /// </summary>
        [OperationContract]
        List<string> GetDefaultImageCachePaths();

        [OperationContract]
        void SaveDefaultImageCachePaths(List<string> imageCachePaths);
    }
}
