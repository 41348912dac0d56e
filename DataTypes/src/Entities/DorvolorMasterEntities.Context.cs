/*
 * Wraps an Entity Framework ObjectContext tied to the "DorvolorMasterEntities" model container and
 * gives typed access to its entity sets. Each set has three parts: a private field, a read-only
 * property, and an AddTo method. The property builds the ObjectSet on its first read and returns
 * that cached instance from then on. The AddTo method stages a new entity in the same set, looked
 * up by the same string. The three constructors differ only in where the connection comes from,
 * and the container name is fixed so every bare set name resolves. Callers build a context, query
 * through the properties or stage entities with the AddTo methods, then persist with the inherited
 * SaveChanges and dispose the context.
 */
namespace Dorvolor.DataTypes.Entities
{
    using System.Data.Objects;
    using System.Data.EntityClient;
    
    /// <summary>
    /// Change tracking, SaveChanges and Dispose come from ObjectContext. One instance holds one
    /// connection and one set of tracked entities, so anything read or added through it stays tied
    /// to it until the context is disposed or the entity is detached.
    /// </summary>
    public class DorvolorMasterEntities : ObjectContext
    {
        /// <summary>
        /// Starts null and is filled by the Assistant getter on its first read. After that the
        /// getter returns this same ObjectSet for the life of the context. The other forty-nine
        /// fields below work the same way, each for its own property.
        /// </summary>
        private ObjectSet<Assistant> _Assistant;
        private ObjectSet<Category> _Category;
        private ObjectSet<ChairGroup> _ChairGroup;
        private ObjectSet<Class> _Class;
        private ObjectSet<ColorTheme> _ColorTheme;
        private ObjectSet<ColorThemeDetail> _ColorThemeDetail;
        private ObjectSet<ContractClass> _ContractClass;
        private ObjectSet<ContractTemplate> _ContractTemplate;
        /// <summary>
        /// Here the name carries a "Set" suffix that the element type ContractTemplateDetail lacks.
        /// The same string "ContractTemplateDetailSet" is passed to CreateObjectSet and to
        /// AddObject, and it must match an entity set name in the container, not the class name.
        /// Renaming the field, property or string on its own leaves the lookups out of step.
        /// </summary>
        private ObjectSet<ContractTemplateDetail> _ContractTemplateDetailSet;
        private ObjectSet<DataFrame> _DataFrame;
        private ObjectSet<GridCell> _GridCell;
        private ObjectSet<GridColumn> _GridColumn;
        private ObjectSet<GridColumnApplied> _GridColumnApplied;
        private ObjectSet<GridEmptyCell> _GridEmptyCell;
        private ObjectSet<GridRow> _GridRow;
        private ObjectSet<GridRowApplied> _GridRowApplied;
        private ObjectSet<GridTemplate> _GridTemplate;
        private ObjectSet<GridTemplateApplied> _GridTemplateApplied;
        private ObjectSet<GridTemplateRegion> _GridTemplateRegion;
        private ObjectSet<GridTemplateRegionApplied> _GridTemplateRegionApplied;
        private ObjectSet<GridTemplateStructure> _GridTemplateStructure;
        private ObjectSet<GridTemplateStructureDetails> _GridTemplateStructureDetails;
        private ObjectSet<Heading> _Heading;
        private ObjectSet<LateFee> _LateFee;
        private ObjectSet<Office> _Office;
        private ObjectSet<OperatoryColumn> _OperatoryColumn;
        private ObjectSet<OperatoryView> _OperatoryView;
        private ObjectSet<OperatoryViewDetails> _OperatoryViewDetails;
        private ObjectSet<Orthodontist> _Orthodontist;
        private ObjectSet<ProcedureGroup> _ProcedureGroup;
        /// <summary>
        /// Follows the same split as the field above: the element type is Procedure, but the set is
        /// looked up as "ProcedureSet". Code searching for a Procedure property or an
        /// AddToProcedure method finds ProcedureSet and AddToProcedureSet instead.
        /// </summary>
        private ObjectSet<Procedure> _ProcedureSet;
        private ObjectSet<Procedures2ProcedureGroup> _Procedures2ProcedureGroup;
        private ObjectSet<ProcedureType> _ProcedureType;
        private ObjectSet<Response> _Response;
        private ObjectSet<Status> _Status;
        private ObjectSet<Subgroup> _Subgroup;
        private ObjectSet<SubgroupDetail> _SubgroupDetail;
        private ObjectSet<SubgroupSmartValue> _SubgroupSmartValue;
        private ObjectSet<SubgroupTable> _SubgroupTable;
        private ObjectSet<TreatmentPlanDetail> _TreatmentPlanDetail;
        private ObjectSet<TreatmentSequenceDetail> _TreatmentSequenceDetail;
        private ObjectSet<TreatmentSequenceList> _TreatmentSequenceList;
        private ObjectSet<TreatmentSequenceListDetail> _TreatmentSequenceListDetail;
        private ObjectSet<TreatmentSequenceTemplate> _TreatmentSequenceTemplate;
        private ObjectSet<TreatmentSequenceTemplateDetail> _TreatmentSequenceTemplateDetail;
        /// <summary>
        /// TxCols, TxLists and TxStyles use plural names for their element types, so the field,
        /// property, type and set string all share one plural name.
        /// </summary>
        private ObjectSet<TxCols> _TxCols;
        private ObjectSet<TxListDetail> _TxListDetail;
        private ObjectSet<TxLists> _TxLists;
        private ObjectSet<TxStyles> _TxStyles;
        private ObjectSet<Workflow> _Workflow;

        /// <summary>
        /// Reads the connection string named "DorvolorMasterEntities" from the application
        /// configuration file. If that entry is missing, Entity Framework throws when the context
        /// is built. The second argument sets the default container name, so the bare set names
        /// used below resolve against it.
        /// </summary>
        public DorvolorMasterEntities()
            : base("name=DorvolorMasterEntities", "DorvolorMasterEntities")
        {
        }

        /// <summary>
        /// Accepts either a full EntityClient connection string, which carries metadata, provider
        /// and provider connection string, or the "name=Entry" form that points at a configuration
        /// entry, as the parameterless constructor does. The default container is still fixed, so
        /// the metadata supplied must describe a container with that name.
        /// </summary>
        public DorvolorMasterEntities(string connectionString)
            : base(connectionString, "DorvolorMasterEntities")
        {
        }

        /// <summary>
        /// Uses a caller-supplied EntityConnection, for example one built at runtime for a chosen
        /// server. The connection must carry metadata for the same model, because the container
        /// name "DorvolorMasterEntities" is still applied to it.
        /// </summary>
        public DorvolorMasterEntities(EntityConnection connection)
            : base(connection, "DorvolorMasterEntities")
        {
        }

        /// <summary>
        /// The returned set serves both querying and change tracking. LINQ over it is translated
        /// and sent to the store each time it is enumerated. The cached ObjectSet holds only the
        /// set name and element type, not rows, so caching it never serves stale data.
        /// </summary>
        public ObjectSet<Assistant> Assistant
        {
            get
            {
                if ((_Assistant == null))
                {
                    // The string must name an entity set in the "DorvolorMasterEntities" container
                    // whose element type is Assistant. A mismatch is not caught at compile time
                    // and throws on first access.
                    _Assistant = base.CreateObjectSet<Assistant>("Assistant");
                }
                // Every read after the first skips the assignment and hands back the instance
                // created above. On one context, ReferenceEquals(ctx.Assistant, ctx.Assistant) is
                // true, while a second context builds its own set.
                return _Assistant;
            }
        }

        /// <summary>
        /// Creating the set looks up the name in the loaded metadata and runs no database query.
        /// For example, reading Category and then calling .Where(c =&gt; ...) sends nothing to the
        /// store until the result is enumerated or a method such as ToList or First executes it.
        /// </summary>
        public ObjectSet<Category> Category
        {
            get
            {
                if ((_Category == null))
                {
                    _Category = base.CreateObjectSet<Category>("Category");
                }
                return _Category;
            }
        }

        public ObjectSet<ChairGroup> ChairGroup
        {
            get
            {
                if ((_ChairGroup == null))
                {
                    _ChairGroup = base.CreateObjectSet<ChairGroup>("ChairGroup");
                }
                return _ChairGroup;
            }
        }

        public ObjectSet<Class> Class
        {
            get
            {
                if ((_Class == null))
                {
                    _Class = base.CreateObjectSet<Class>("Class");
                }
                return _Class;
            }
        }

        public ObjectSet<ColorTheme> ColorTheme
        {
            get
            {
                if ((_ColorTheme == null))
                {
                    _ColorTheme = base.CreateObjectSet<ColorTheme>("ColorTheme");
                }
                return _ColorTheme;
            }
        }

        public ObjectSet<ColorThemeDetail> ColorThemeDetail
        {
            get
            {
                if ((_ColorThemeDetail == null))
                {
                    _ColorThemeDetail = base.CreateObjectSet<ColorThemeDetail>("ColorThemeDetail");
                }
                return _ColorThemeDetail;
            }
        }

        public ObjectSet<ContractClass> ContractClass
        {
            get
            {
                if ((_ContractClass == null))
                {
                    _ContractClass = base.CreateObjectSet<ContractClass>("ContractClass");
                }
                return _ContractClass;
            }
        }

        public ObjectSet<ContractTemplate> ContractTemplate
        {
            get
            {
                if ((_ContractTemplate == null))
                {
                    _ContractTemplate = base.CreateObjectSet<ContractTemplate>("ContractTemplate");
                }
                return _ContractTemplate;
            }
        }

        /// <summary>
        /// The property name, not the type name, is what callers use. For example,
        /// ContractTemplateDetailSet.Where(d =&gt; ...) queries ContractTemplateDetail entities,
        /// and the getter reads and fills _ContractTemplateDetailSet.
        /// </summary>
        public ObjectSet<ContractTemplateDetail> ContractTemplateDetailSet
        {
            get
            {
                if ((_ContractTemplateDetailSet == null))
                {
                    _ContractTemplateDetailSet = base.CreateObjectSet<ContractTemplateDetail>("ContractTemplateDetailSet");
                }
                return _ContractTemplateDetailSet;
            }
        }

        public ObjectSet<DataFrame> DataFrame
        {
            get
            {
                if ((_DataFrame == null))
                {
                    _DataFrame = base.CreateObjectSet<DataFrame>("DataFrame");
                }
                return _DataFrame;
            }
        }

        /// <summary>
        /// GridCell through GridTemplateStructureDetails have names that differ only by suffixes
        /// such as Applied, Region, Structure and Details. Each getter must check, fill and return
        /// its own field with its own string and type. If a copied getter keeps a neighbour's
        /// field, one property returns the other's set.
        /// </summary>
        public ObjectSet<GridCell> GridCell
        {
            get
            {
                if ((_GridCell == null))
                {
                    _GridCell = base.CreateObjectSet<GridCell>("GridCell");
                }
                return _GridCell;
            }
        }

        public ObjectSet<GridColumn> GridColumn
        {
            get
            {
                if ((_GridColumn == null))
                {
                    _GridColumn = base.CreateObjectSet<GridColumn>("GridColumn");
                }
                return _GridColumn;
            }
        }

        public ObjectSet<GridColumnApplied> GridColumnApplied
        {
            get
            {
                if ((_GridColumnApplied == null))
                {
                    _GridColumnApplied = base.CreateObjectSet<GridColumnApplied>("GridColumnApplied");
                }
                return _GridColumnApplied;
            }
        }

        public ObjectSet<GridEmptyCell> GridEmptyCell
        {
            get
            {
                if ((_GridEmptyCell == null))
                {
                    _GridEmptyCell = base.CreateObjectSet<GridEmptyCell>("GridEmptyCell");
                }
                return _GridEmptyCell;
            }
        }

        public ObjectSet<GridRow> GridRow
        {
            get
            {
                if ((_GridRow == null))
                {
                    _GridRow = base.CreateObjectSet<GridRow>("GridRow");
                }
                return _GridRow;
            }
        }

        public ObjectSet<GridRowApplied> GridRowApplied
        {
            get
            {
                if ((_GridRowApplied == null))
                {
                    _GridRowApplied = base.CreateObjectSet<GridRowApplied>("GridRowApplied");
                }
                return _GridRowApplied;
            }
        }

        public ObjectSet<GridTemplate> GridTemplate
        {
            get
            {
                if ((_GridTemplate == null))
                {
                    _GridTemplate = base.CreateObjectSet<GridTemplate>("GridTemplate");
                }
                return _GridTemplate;
            }
        }

        public ObjectSet<GridTemplateApplied> GridTemplateApplied
        {
            get
            {
                if ((_GridTemplateApplied == null))
                {
                    _GridTemplateApplied = base.CreateObjectSet<GridTemplateApplied>("GridTemplateApplied");
                }
                return _GridTemplateApplied;
            }
        }

        public ObjectSet<GridTemplateRegion> GridTemplateRegion
        {
            get
            {
                if ((_GridTemplateRegion == null))
                {
                    _GridTemplateRegion = base.CreateObjectSet<GridTemplateRegion>("GridTemplateRegion");
                }
                return _GridTemplateRegion;
            }
        }

        public ObjectSet<GridTemplateRegionApplied> GridTemplateRegionApplied
        {
            get
            {
                if ((_GridTemplateRegionApplied == null))
                {
                    _GridTemplateRegionApplied = base.CreateObjectSet<GridTemplateRegionApplied>("GridTemplateRegionApplied");
                }
                return _GridTemplateRegionApplied;
            }
        }

        public ObjectSet<GridTemplateStructure> GridTemplateStructure
        {
            get
            {
                if ((_GridTemplateStructure == null))
                {
                    _GridTemplateStructure = base.CreateObjectSet<GridTemplateStructure>("GridTemplateStructure");
                }
                return _GridTemplateStructure;
            }
        }

        public ObjectSet<GridTemplateStructureDetails> GridTemplateStructureDetails
        {
            get
            {
                if ((_GridTemplateStructureDetails == null))
                {
                    _GridTemplateStructureDetails = base.CreateObjectSet<GridTemplateStructureDetails>("GridTemplateStructureDetails");
                }
                return _GridTemplateStructureDetails;
            }
        }

        public ObjectSet<Heading> Heading
        {
            get
            {
                if ((_Heading == null))
                {
                    _Heading = base.CreateObjectSet<Heading>("Heading");
                }
                return _Heading;
            }
        }

        public ObjectSet<LateFee> LateFee
        {
            get
            {
                if ((_LateFee == null))
                {
                    _LateFee = base.CreateObjectSet<LateFee>("LateFee");
                }
                return _LateFee;
            }
        }

        public ObjectSet<Office> Office
        {
            get
            {
                if ((_Office == null))
                {
                    // If CreateObjectSet throws here, the assignment never happens and _Office
                    // stays null. The next read of Office retries the creation instead of
                    // returning a half-built value.
                    _Office = base.CreateObjectSet<Office>("Office");
                }
                return _Office;
            }
        }

        public ObjectSet<OperatoryColumn> OperatoryColumn
        {
            get
            {
                if ((_OperatoryColumn == null))
                {
                    _OperatoryColumn = base.CreateObjectSet<OperatoryColumn>("OperatoryColumn");
                }
                return _OperatoryColumn;
            }
        }

        public ObjectSet<OperatoryView> OperatoryView
        {
            get
            {
                if ((_OperatoryView == null))
                {
                    _OperatoryView = base.CreateObjectSet<OperatoryView>("OperatoryView");
                }
                return _OperatoryView;
            }
        }

        public ObjectSet<OperatoryViewDetails> OperatoryViewDetails
        {
            get
            {
                if ((_OperatoryViewDetails == null))
                {
                    _OperatoryViewDetails = base.CreateObjectSet<OperatoryViewDetails>("OperatoryViewDetails");
                }
                return _OperatoryViewDetails;
            }
        }

        public ObjectSet<Orthodontist> Orthodontist
        {
            get
            {
                if ((_Orthodontist == null))
                {
                    _Orthodontist = base.CreateObjectSet<Orthodontist>("Orthodontist");
                }
                return _Orthodontist;
            }
        }

        public ObjectSet<ProcedureGroup> ProcedureGroup
        {
            get
            {
                if ((_ProcedureGroup == null))
                {
                    _ProcedureGroup = base.CreateObjectSet<ProcedureGroup>("ProcedureGroup");
                }
                return _ProcedureGroup;
            }
        }

        /// <summary>
        /// Returns ObjectSet&lt;Procedure&gt; under the set name "ProcedureSet". The string below
        /// and the one in AddToProcedureSet must stay identical.
        /// </summary>
        public ObjectSet<Procedure> ProcedureSet
        {
            get
            {
                if ((_ProcedureSet == null))
                {
                    _ProcedureSet = base.CreateObjectSet<Procedure>("ProcedureSet");
                }
                return _ProcedureSet;
            }
        }

        /// <summary>
        /// The digit is part of the set name and the type name, and it appears unchanged in the
        /// string, the field and AddToProcedures2ProcedureGroup.
        /// </summary>
        public ObjectSet<Procedures2ProcedureGroup> Procedures2ProcedureGroup
        {
            get
            {
                if ((_Procedures2ProcedureGroup == null))
                {
                    _Procedures2ProcedureGroup = base.CreateObjectSet<Procedures2ProcedureGroup>("Procedures2ProcedureGroup");
                }
                return _Procedures2ProcedureGroup;
            }
        }

        public ObjectSet<ProcedureType> ProcedureType
        {
            get
            {
                if ((_ProcedureType == null))
                {
                    _ProcedureType = base.CreateObjectSet<ProcedureType>("ProcedureType");
                }
                return _ProcedureType;
            }
        }

        public ObjectSet<Response> Response
        {
            get
            {
                if ((_Response == null))
                {
                    _Response = base.CreateObjectSet<Response>("Response");
                }
                return _Response;
            }
        }

        public ObjectSet<Status> Status
        {
            get
            {
                if ((_Status == null))
                {
                    _Status = base.CreateObjectSet<Status>("Status");
                }
                return _Status;
            }
        }

        public ObjectSet<Subgroup> Subgroup
        {
            get
            {
                if ((_Subgroup == null))
                {
                    _Subgroup = base.CreateObjectSet<Subgroup>("Subgroup");
                }
                return _Subgroup;
            }
        }

        public ObjectSet<SubgroupDetail> SubgroupDetail
        {
            get
            {
                if ((_SubgroupDetail == null))
                {
                    _SubgroupDetail = base.CreateObjectSet<SubgroupDetail>("SubgroupDetail");
                }
                return _SubgroupDetail;
            }
        }

        public ObjectSet<SubgroupSmartValue> SubgroupSmartValue
        {
            get
            {
                if ((_SubgroupSmartValue == null))
                {
                    _SubgroupSmartValue = base.CreateObjectSet<SubgroupSmartValue>("SubgroupSmartValue");
                }
                return _SubgroupSmartValue;
            }
        }

        public ObjectSet<SubgroupTable> SubgroupTable
        {
            get
            {
                if ((_SubgroupTable == null))
                {
                    _SubgroupTable = base.CreateObjectSet<SubgroupTable>("SubgroupTable");
                }
                return _SubgroupTable;
            }
        }

        /// <summary>
        /// Each getter touches only its own field, so reading one property never creates another
        /// set. The order in which properties are first read has no effect on what any of them
        /// returns.
        /// </summary>
        public ObjectSet<TreatmentPlanDetail> TreatmentPlanDetail
        {
            get
            {
                if ((_TreatmentPlanDetail == null))
                {
                    _TreatmentPlanDetail = base.CreateObjectSet<TreatmentPlanDetail>("TreatmentPlanDetail");
                }
                return _TreatmentPlanDetail;
            }
        }

        public ObjectSet<TreatmentSequenceDetail> TreatmentSequenceDetail
        {
            get
            {
                if ((_TreatmentSequenceDetail == null))
                {
                    _TreatmentSequenceDetail = base.CreateObjectSet<TreatmentSequenceDetail>("TreatmentSequenceDetail");
                }
                return _TreatmentSequenceDetail;
            }
        }

        public ObjectSet<TreatmentSequenceList> TreatmentSequenceList
        {
            get
            {
                if ((_TreatmentSequenceList == null))
                {
                    _TreatmentSequenceList = base.CreateObjectSet<TreatmentSequenceList>("TreatmentSequenceList");
                }
                return _TreatmentSequenceList;
            }
        }

        public ObjectSet<TreatmentSequenceListDetail> TreatmentSequenceListDetail
        {
            get
            {
                if ((_TreatmentSequenceListDetail == null))
                {
                    _TreatmentSequenceListDetail = base.CreateObjectSet<TreatmentSequenceListDetail>("TreatmentSequenceListDetail");
                }
                return _TreatmentSequenceListDetail;
            }
        }

        public ObjectSet<TreatmentSequenceTemplate> TreatmentSequenceTemplate
        {
            get
            {
                if ((_TreatmentSequenceTemplate == null))
                {
                    _TreatmentSequenceTemplate = base.CreateObjectSet<TreatmentSequenceTemplate>("TreatmentSequenceTemplate");
                }
                return _TreatmentSequenceTemplate;
            }
        }

        public ObjectSet<TreatmentSequenceTemplateDetail> TreatmentSequenceTemplateDetail
        {
            get
            {
                if ((_TreatmentSequenceTemplateDetail == null))
                {
                    _TreatmentSequenceTemplateDetail = base.CreateObjectSet<TreatmentSequenceTemplateDetail>("TreatmentSequenceTemplateDetail");
                }
                return _TreatmentSequenceTemplateDetail;
            }
        }

        public ObjectSet<TxCols> TxCols
        {
            get
            {
                if ((_TxCols == null))
                {
                    _TxCols = base.CreateObjectSet<TxCols>("TxCols");
                }
                return _TxCols;
            }
        }

        public ObjectSet<TxListDetail> TxListDetail
        {
            get
            {
                if ((_TxListDetail == null))
                {
                    _TxListDetail = base.CreateObjectSet<TxListDetail>("TxListDetail");
                }
                return _TxListDetail;
            }
        }

        public ObjectSet<TxLists> TxLists
        {
            get
            {
                if ((_TxLists == null))
                {
                    _TxLists = base.CreateObjectSet<TxLists>("TxLists");
                }
                return _TxLists;
            }
        }

        public ObjectSet<TxStyles> TxStyles
        {
            get
            {
                if ((_TxStyles == null))
                {
                    _TxStyles = base.CreateObjectSet<TxStyles>("TxStyles");
                }
                return _TxStyles;
            }
        }

        /// <summary>
        /// Workflow is the last set. Adding a set means adding a field of this shape, a getter and
        /// an AddTo method, each using the same set name string in CreateObjectSet and AddObject.
        /// </summary>
        public ObjectSet<Workflow> Workflow
        {
            get
            {
                if ((_Workflow == null))
                {
                    _Workflow = base.CreateObjectSet<Workflow>("Workflow");
                }
                return _Workflow;
            }
        }

        /// <summary>
        /// Stages assistant in the "Assistant" set in the Added state. Nothing is written until
        /// SaveChanges runs on this context. This has the same effect as
        /// Assistant.AddObject(assistant), but it never reads or fills _Assistant, so staging
        /// entities before any property is read leaves the cached fields null.
        /// </summary>
        public void AddToAssistant(Assistant assistant)
        {
            base.AddObject("Assistant", assistant);
        }

        public void AddToCategory(Category category)
        {
            base.AddObject("Category", category);
        }

        public void AddToChairGroup(ChairGroup chairGroup)
        {
            base.AddObject("ChairGroup", chairGroup);
        }

        public void AddToClass(Class @class)
        {
            base.AddObject("Class", @class);
        }

        public void AddToColorTheme(ColorTheme colorTheme)
        {
            base.AddObject("ColorTheme", colorTheme);
        }

        public void AddToColorThemeDetail(ColorThemeDetail colorThemeDetail)
        {
            base.AddObject("ColorThemeDetail", colorThemeDetail);
        }

        public void AddToContractClass(ContractClass contractClass)
        {
            base.AddObject("ContractClass", contractClass);
        }

        public void AddToContractTemplate(ContractTemplate contractTemplate)
        {
            base.AddObject("ContractTemplate", contractTemplate);
        }

        /// <summary>
        /// Passes the set name "ContractTemplateDetailSet", although the parameter type is
        /// ContractTemplateDetail. AddObject resolves the target set by this string alone, so it
        /// must agree with the string the ContractTemplateDetailSet getter uses.
        /// </summary>
        public void AddToContractTemplateDetailSet(ContractTemplateDetail contractTemplateDetail)
        {
            base.AddObject("ContractTemplateDetailSet", contractTemplateDetail);
        }

        public void AddToDataFrame(DataFrame dataFrame)
        {
            base.AddObject("DataFrame", dataFrame);
        }

        public void AddToGridCell(GridCell gridCell)
        {
            base.AddObject("GridCell", gridCell);
        }

        public void AddToGridColumn(GridColumn gridColumn)
        {
            base.AddObject("GridColumn", gridColumn);
        }

        public void AddToGridColumnApplied(GridColumnApplied gridColumnApplied)
        {
            base.AddObject("GridColumnApplied", gridColumnApplied);
        }

        public void AddToGridEmptyCell(GridEmptyCell gridEmptyCell)
        {
            base.AddObject("GridEmptyCell", gridEmptyCell);
        }

        public void AddToGridRow(GridRow gridRow)
        {
            base.AddObject("GridRow", gridRow);
        }

        public void AddToGridRowApplied(GridRowApplied gridRowApplied)
        {
            base.AddObject("GridRowApplied", gridRowApplied);
        }

        public void AddToGridTemplate(GridTemplate gridTemplate)
        {
            base.AddObject("GridTemplate", gridTemplate);
        }

        public void AddToGridTemplateApplied(GridTemplateApplied gridTemplateApplied)
        {
            base.AddObject("GridTemplateApplied", gridTemplateApplied);
        }

        public void AddToGridTemplateRegion(GridTemplateRegion gridTemplateRegion)
        {
            base.AddObject("GridTemplateRegion", gridTemplateRegion);
        }

        public void AddToGridTemplateRegionApplied(GridTemplateRegionApplied gridTemplateRegionApplied)
        {
            base.AddObject("GridTemplateRegionApplied", gridTemplateRegionApplied);
        }

        public void AddToGridTemplateStructure(GridTemplateStructure gridTemplateStructure)
        {
            base.AddObject("GridTemplateStructure", gridTemplateStructure);
        }

        public void AddToGridTemplateStructureDetails(GridTemplateStructureDetails gridTemplateStructureDetails)
        {
            base.AddObject("GridTemplateStructureDetails", gridTemplateStructureDetails);
        }

        public void AddToHeading(Heading heading)
        {
            base.AddObject("Heading", heading);
        }

        public void AddToLateFee(LateFee lateFee)
        {
            base.AddObject("LateFee", lateFee);
        }

        /// <summary>
        /// Related objects reachable through the entity's navigation properties that the context
        /// does not yet track are staged as well. For example, var o = new Office();
        /// ctx.AddToOffice(o); then ctx.Office.ToList() run before SaveChanges reads from the
        /// store, so o is not in the list. After SaveChanges the insert has run and o is tracked as
        /// Unchanged. If the context is disposed without SaveChanges, o is never written.
        /// </summary>
        public void AddToOffice(Office office)
        {
            base.AddObject("Office", office);
        }

        public void AddToOperatoryColumn(OperatoryColumn operatoryColumn)
        {
            base.AddObject("OperatoryColumn", operatoryColumn);
        }

        public void AddToOperatoryView(OperatoryView operatoryView)
        {
            base.AddObject("OperatoryView", operatoryView);
        }

        public void AddToOperatoryViewDetails(OperatoryViewDetails operatoryViewDetails)
        {
            base.AddObject("OperatoryViewDetails", operatoryViewDetails);
        }

        public void AddToOrthodontist(Orthodontist orthodontist)
        {
            base.AddObject("Orthodontist", orthodontist);
        }

        public void AddToProcedureGroup(ProcedureGroup procedureGroup)
        {
            base.AddObject("ProcedureGroup", procedureGroup);
        }

        /// <summary>
        /// Named after the set, not the type: it takes a Procedure and stages it in "ProcedureSet",
        /// the same set the ProcedureSet property queries.
        /// </summary>
        public void AddToProcedureSet(Procedure procedure)
        {
            base.AddObject("ProcedureSet", procedure);
        }

        public void AddToProcedures2ProcedureGroup(Procedures2ProcedureGroup procedures2ProcedureGroup)
        {
            base.AddObject("Procedures2ProcedureGroup", procedures2ProcedureGroup);
        }

        public void AddToProcedureType(ProcedureType procedureType)
        {
            base.AddObject("ProcedureType", procedureType);
        }

        public void AddToResponse(Response response)
        {
            base.AddObject("Response", response);
        }

        public void AddToStatus(Status status)
        {
            base.AddObject("Status", status);
        }

        public void AddToSubgroup(Subgroup subgroup)
        {
            base.AddObject("Subgroup", subgroup);
        }

        public void AddToSubgroupDetail(SubgroupDetail subgroupDetail)
        {
            base.AddObject("SubgroupDetail", subgroupDetail);
        }

        public void AddToSubgroupSmartValue(SubgroupSmartValue subgroupSmartValue)
        {
            base.AddObject("SubgroupSmartValue", subgroupSmartValue);
        }

        public void AddToSubgroupTable(SubgroupTable subgroupTable)
        {
            base.AddObject("SubgroupTable", subgroupTable);
        }

        public void AddToTreatmentPlanDetail(TreatmentPlanDetail treatmentPlanDetail)
        {
            base.AddObject("TreatmentPlanDetail", treatmentPlanDetail);
        }

        public void AddToTreatmentSequenceDetail(TreatmentSequenceDetail treatmentSequenceDetail)
        {
            base.AddObject("TreatmentSequenceDetail", treatmentSequenceDetail);
        }

        public void AddToTreatmentSequenceList(TreatmentSequenceList treatmentSequenceList)
        {
            base.AddObject("TreatmentSequenceList", treatmentSequenceList);
        }

        public void AddToTreatmentSequenceListDetail(TreatmentSequenceListDetail treatmentSequenceListDetail)
        {
            base.AddObject("TreatmentSequenceListDetail", treatmentSequenceListDetail);
        }

        public void AddToTreatmentSequenceTemplate(TreatmentSequenceTemplate treatmentSequenceTemplate)
        {
            base.AddObject("TreatmentSequenceTemplate", treatmentSequenceTemplate);
        }

        public void AddToTreatmentSequenceTemplateDetail(TreatmentSequenceTemplateDetail treatmentSequenceTemplateDetail)
        {
            base.AddObject("TreatmentSequenceTemplateDetail", treatmentSequenceTemplateDetail);
        }

        /// <summary>
        /// Takes a single TxCols entity despite the plural name. Staging several objects needs one
        /// call per object before SaveChanges.
        /// </summary>
        public void AddToTxCols(TxCols txCols)
        {
            base.AddObject("TxCols", txCols);
        }

        public void AddToTxListDetail(TxListDetail txListDetail)
        {
            base.AddObject("TxListDetail", txListDetail);
        }

        public void AddToTxLists(TxLists txLists)
        {
            base.AddObject("TxLists", txLists);
        }

        public void AddToTxStyles(TxStyles txStyles)
        {
            base.AddObject("TxStyles", txStyles);
        }

        /// <summary>
        /// Like every AddTo method above, this passes the same string its property passes to
        /// CreateObjectSet. Entities staged here and rows read through Workflow therefore belong to
        /// the same entity set.
        /// </summary>
        public void AddToWorkflow(Workflow workflow)
        {
            base.AddObject("Workflow", workflow);
        }
    }
}
