using System.Data.Objects.DataClasses;

// The assembly-level part of the DorvolorMasterModel entity classes. EF reads an assembly either by
// these attributes or by convention, not both: with EdmSchema present, the entity classes here map
// by their Edm attributes, and POCO classes of this assembly can no longer be mapped by convention.
// Each relationship is named by the EdmRelationshipNavigationProperty attributes of both its ends.

[assembly: EdmSchemaAttribute()]
#region EDM Relationship Metadata

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Category_2__15", "DataFrame", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.DataFrame), "Category", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Category))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_ColorThemeDetail_ColorTheme", "ColorTheme", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.ColorTheme), "ColorThemeDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.ColorThemeDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_ContractTemplateDetails_ContractTemplate", "ContractTemplate", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.ContractTemplate), "ContractTemplateDetails", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.ContractTemplateDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_ContractTemplate_ContractClass", "ContractClass", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.ContractClass), "ContractTemplate", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.ContractTemplate))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_ContractTemplate_LateFee", "LateFee", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.LateFee), "ContractTemplate", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.ContractTemplate))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridCell_GridColumnApplied", "GridColumnApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.GridColumnApplied), "GridCell", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridCell))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridCell_GridRowApplied", "GridRowApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.GridRowApplied), "GridCell", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridCell))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridCell_GridTemplateApplied", "GridTemplateApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.GridTemplateApplied), "GridCell", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridCell))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridColumnApplied_Assistant", "Assistant", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Assistant), "GridColumnApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridColumnApplied))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridColumnApplied_ChairGroup", "ChairGroup", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.ChairGroup), "GridColumnApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridColumnApplied))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridColumnApplied_GridTemplateApplied", "GridTemplateApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.GridTemplateApplied), "GridColumnApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridColumnApplied))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridColumnApplied_Office", "Office", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Office), "GridColumnApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridColumnApplied))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridColumnApplied_Orthodontist", "Orthodontist", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Orthodontist), "GridColumnApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridColumnApplied))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridColumn_2__13", "Assistant", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Assistant), "GridColumn", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridColumn))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridColumn_3__13", "GridTemplate", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.GridTemplate), "GridColumn", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridColumn))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridColumn_4__13", "Office", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Office), "GridColumn", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridColumn))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridColumn_5__13", "Orthodontist", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Orthodontist), "GridColumn", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridColumn))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridColumn_ChairGroup", "ChairGroup", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.ChairGroup), "GridColumn", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridColumn))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridEmptyCell_1__13", "GridColumn", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.GridColumn), "GridEmptyCell", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridEmptyCell))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridEmptyCell_2__13", "GridRow", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.GridRow), "GridEmptyCell", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridEmptyCell))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridEmptyCell_3__13", "GridTemplate", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.GridTemplate), "GridEmptyCell", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridEmptyCell))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridRowApplied_GridTemplateApplied", "GridTemplateApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.GridTemplateApplied), "GridRowApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridRowApplied))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridRow_1__13", "GridTemplate", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.GridTemplate), "GridRow", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridRow))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridTemplateApplied_GridTemplate", "GridTemplate", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.GridTemplate), "GridTemplateApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridTemplateApplied))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridTemplateRegionApplied_GridColumnApplied", "GridColumnApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.GridColumnApplied), "GridTemplateRegionApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridTemplateRegionApplied))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridTemplateRegionApplied_GridTemplateApplied", "GridTemplateApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.GridTemplateApplied), "GridTemplateRegionApplied", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridTemplateRegionApplied))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridTemplateRegion_GridColumn", "GridColumn", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.GridColumn), "GridTemplateRegion", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridTemplateRegion))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridTemplateRegion_GridTemplate", "GridTemplate", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.GridTemplate), "GridTemplateRegion", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridTemplateRegion))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_GridTemplateStructureDetails_GridTemplateStructure", "GridTemplateStructure", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.GridTemplateStructure), "GridTemplateStructureDetails", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.GridTemplateStructureDetails))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Heading_2__15", "DataFrame", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.DataFrame), "Heading", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Heading))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_OperatoryViewDetails_OperatoryColumn", "OperatoryColumn", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.OperatoryColumn), "OperatoryViewDetails", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.OperatoryViewDetails))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_OperatoryViewDetails_OperatoryView", "OperatoryView", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.OperatoryView), "OperatoryViewDetails", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.OperatoryViewDetails))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_ProcedureType_Procedures", "ProcedureType", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.ProcedureType), "Procedures", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Procedure))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Procedures2ProcedureGroup_ProcedureGroup", "ProcedureGroup", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.ProcedureGroup), "Procedures2ProcedureGroup", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Procedures2ProcedureGroup))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Procedures2ProcedureGroup_Procedures", "Procedures", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.Procedure), "Procedures2ProcedureGroup", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Procedures2ProcedureGroup))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Cancelled", "Workflow", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Workflow), "Procedures", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Procedure))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Changed", "Workflow", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Workflow), "Procedures", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Procedure))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Deleted", "Workflow", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Workflow), "Procedures", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Procedure))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Kept", "Workflow", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Workflow), "Procedures", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Procedure))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Made", "Workflow", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Workflow), "Procedures", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Procedure))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Missed", "Workflow", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Workflow), "Procedures", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Procedure))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Response_2__15", "DataFrame", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.DataFrame), "Response", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Response))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Status_Workflow", "Workflow", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Workflow), "Status", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Status))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_SubgroupDetail_Subgroup", "Subgroup", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.Subgroup), "SubgroupDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.SubgroupDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_SubgroupDetail_SubgroupSmartValue", "SubgroupSmartValue", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.SubgroupSmartValue), "SubgroupDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.SubgroupDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_SubgroupTable_SubgroupTable", "SubgroupTable", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.SubgroupTable), "SubgroupTable1", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.SubgroupTable))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_Subgroup_Subgroup", "Subgroup", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Subgroup), "Subgroup1", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Subgroup))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_TreatmentPlanDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplate", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.TreatmentSequenceTemplate), "TreatmentPlanDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.TreatmentPlanDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_TreatmentSequenceDetail_Procedures", "Procedures", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Procedure), "TreatmentSequenceDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.TreatmentSequenceDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_TreatmentSequenceDetail_TreatmentPlanDetail", "TreatmentPlanDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.TreatmentPlanDetail), "TreatmentSequenceDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.TreatmentSequenceDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_TreatmentSequenceDetail_TreatmentSequenceList", "TreatmentSequenceList", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.TreatmentSequenceList), "TreatmentSequenceDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.TreatmentSequenceDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_TreatmentSequenceListDetail_TreatmentSequenceList", "TreatmentSequenceList", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.TreatmentSequenceList), "TreatmentSequenceListDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.TreatmentSequenceListDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_TreatmentSequenceTemplateDetail_Procedures", "Procedures", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.Procedure), "TreatmentSequenceTemplateDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.TreatmentSequenceTemplateDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_TreatmentSequenceTemplateDetail_TreatmentSequenceList", "TreatmentSequenceList", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.TreatmentSequenceList), "TreatmentSequenceTemplateDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.TreatmentSequenceTemplateDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_TreatmentSequenceTemplateDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplate", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.TreatmentSequenceTemplate), "TreatmentSequenceTemplateDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.TreatmentSequenceTemplateDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_TxCols_TxLists1", "TxLists", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.TxLists), "TxCols", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.TxCols))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_TxCols_TxStyles", "TxStyles", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.TxStyles), "TxCols", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.TxCols))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_TxListDetail_TxLists", "TxLists", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.TxLists), "TxListDetail", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.TxListDetail))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK_TxStyles_ColorTheme", "ColorTheme", System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(Dorvolor.DataTypes.Entities.ColorTheme), "TxStyles", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.TxStyles))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK__Category__caHEid__6A9ADA9D", "Heading", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.Heading), "Category", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Category))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "FK__Response__rsCAid__6B8EFED6", "Category", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(Dorvolor.DataTypes.Entities.Category), "Response", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Response))]

[assembly: EdmRelationshipAttribute("DorvolorMasterModel", "Procedures2Class", "Procedures", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Procedure), "Class", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(Dorvolor.DataTypes.Entities.Class))]

#endregion
