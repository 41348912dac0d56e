/*
 * Defines the GridColumn entity and adapts it to the grid column interface. Scalar properties
 * notify the Entity Framework change tracker on assignment. Related assistant, chair group,
 * template, office and orthodontist records are read and written through the RelationshipManager,
 * which also holds the collections of empty cells and template regions. The interface members wrap
 * these relations: when a relation is unset, the wrapper getters return shared placeholder objects
 * with id 0, and the setters treat id 0 as "no relation". A separate EntityStateTracker value
 * records whether the column is added, modified or deleted, apart from Entity Framework's own
 * state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Dorvolor.DataTypes.Helpers;
using Office = Dorvolor.DataTypes.Entities.Office;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// With IsReference set to true, the data contract serializer keeps object identity, so an
    /// entity reached along several paths in a graph is written once and referenced after that.
    /// Only members marked DataMember cross the wire.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "DorvolorMasterModel", Name = "GridColumn")]
    public class GridColumn : EntityObject, Dorvolor.DataTypes.GridInterfaces.IGridColumn
    {
        private int _gcid;
        private string _gcName;
        private byte _gcDoctor;
        private byte _gcOffice;
        private byte _gcAssistant;
        private int _gcColumnNumber;
        private Nullable<byte> _gcOnWeb;

        /// <summary>
        /// These placeholders are static and created lazily by the wrapper getters. Every column
        /// that lacks the matching relation returns the same instance, so a change made to one of
        /// them is seen by all columns.
        /// </summary>
        private static Dorvolor.DataTypes.Entities.Assistant _blankAssistant;
        private static Dorvolor.DataTypes.Entities.ChairGroup _blankChairGroup;
        private static Dorvolor.DataTypes.Entities.Office _blankOffice;
        private static Dorvolor.DataTypes.Entities.Orthodontist _blankOrthodontist;

        /// <summary>
        /// This field is filled only by the Notes getter. It carries no DataMember, so the list is
        /// not part of the data contract.
        /// </summary>
        private List<Dorvolor.DataTypes.DataClasses.GridNote> _notes;

        /// <summary>
        /// This state starts as Unchanged and is independent of EntityObject.EntityState. Only code
        /// that writes EntityStateTracker or IsDeleted moves it.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;

        /// <summary>
        /// The factory sets the key and the four required non-nullable scalars through their
        /// property setters, so change notifications fire. gcName and gcOnWeb stay null, and no
        /// navigation relation is set.
        /// </summary>
        public static GridColumn CreateGridColumn(int gcid, byte gcDoctor, byte gcOffice, byte gcAssistant, int gcColumnNumber)
        {
            GridColumn gridColumnToReturn = new GridColumn();

            gridColumnToReturn.gcid = gcid;
            gridColumnToReturn.gcDoctor = gcDoctor;
            gridColumnToReturn.gcOffice = gcOffice;
            gridColumnToReturn.gcAssistant = gcAssistant;
            gridColumnToReturn.gcColumnNumber = gcColumnNumber;

            return gridColumnToReturn;
        }

        #region Primitive Properties

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int gcid
        {
            get { return this._gcid; }
            set
            {
                // Because of the equality check, assigning the current key value raises no change
                // events. The other setters report a change on every assignment, even when the
                // value is the same.
                if (this._gcid != value)
                {
                    this.ReportPropertyChanging("gcid");
                    this._gcid = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("gcid");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string gcName
        {
            get { return this._gcName; }
            set
            {
                this.ReportPropertyChanging("gcName");
                // Passing true as the nullable flag lets null through. The non-nullable setters
                // use the overload that has no such flag.
                this._gcName = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("gcName");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public byte gcDoctor
        {
            get { return this._gcDoctor; }
            set
            {
                this.ReportPropertyChanging("gcDoctor");
                this._gcDoctor = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("gcDoctor");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public byte gcOffice
        {
            get { return this._gcOffice; }
            set
            {
                this.ReportPropertyChanging("gcOffice");
                this._gcOffice = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("gcOffice");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public byte gcAssistant
        {
            get { return this._gcAssistant; }
            set
            {
                this.ReportPropertyChanging("gcAssistant");
                this._gcAssistant = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("gcAssistant");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int gcColumnNumber
        {
            get { return this._gcColumnNumber; }
            set
            {
                this.ReportPropertyChanging("gcColumnNumber");
                this._gcColumnNumber = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("gcColumnNumber");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<byte> gcOnWeb
        {
            get { return this._gcOnWeb; }
            set
            {
                this.ReportPropertyChanging("gcOnWeb");
                // Null is a valid value here and stands for "not set", matching IsNullable = true
                // in the attribute.
                this._gcOnWeb = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("gcOnWeb");
            }
        }

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridColumn_2__13", "Assistant")]
        public Assistant Assistant
        {
            // The relationship name and role strings must match the model exactly. Reading Value
            // returns null when no related entity is attached or loaded.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Assistant>("DorvolorMasterModel.FK_GridColumn_2__13", "Assistant").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Assistant>("DorvolorMasterModel.FK_GridColumn_2__13", "Assistant").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Assistant> AssistantReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Assistant>("DorvolorMasterModel.FK_GridColumn_2__13", "Assistant"); }
            set
            {
                // A null assignment is ignored, so the existing reference object stays in place
                // and can never be replaced by null.
                if (value != null)
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Assistant>("DorvolorMasterModel.FK_GridColumn_2__13", "Assistant", value);
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridColumn_ChairGroup", "ChairGroup")]
        public ChairGroup ChairGroup
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChairGroup>("DorvolorMasterModel.FK_GridColumn_ChairGroup", "ChairGroup").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChairGroup>("DorvolorMasterModel.FK_GridColumn_ChairGroup", "ChairGroup").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<ChairGroup> ChairGroupReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChairGroup>("DorvolorMasterModel.FK_GridColumn_ChairGroup", "ChairGroup"); }
            set
            {
                if (value != null)
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ChairGroup>("DorvolorMasterModel.FK_GridColumn_ChairGroup", "ChairGroup", value);
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridColumn_3__13", "GridTemplate")]
        public GridTemplate GridTemplate
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridColumn_3__13", "GridTemplate").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridColumn_3__13", "GridTemplate").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<GridTemplate> GridTemplateReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridColumn_3__13", "GridTemplate"); }
            set
            {
                if (value != null)
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridColumn_3__13", "GridTemplate", value);
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridColumn_4__13", "Office")]
        public Office Office
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Office>("DorvolorMasterModel.FK_GridColumn_4__13", "Office").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Office>("DorvolorMasterModel.FK_GridColumn_4__13", "Office").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Office> OfficeReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Office>("DorvolorMasterModel.FK_GridColumn_4__13", "Office"); }
            set
            {
                if (value != null)
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Office>("DorvolorMasterModel.FK_GridColumn_4__13", "Office", value);
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridColumn_5__13", "Orthodontist")]
        public Orthodontist Orthodontist
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Orthodontist>("DorvolorMasterModel.FK_GridColumn_5__13", "Orthodontist").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Orthodontist>("DorvolorMasterModel.FK_GridColumn_5__13", "Orthodontist").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Orthodontist> OrthodontistReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Orthodontist>("DorvolorMasterModel.FK_GridColumn_5__13", "Orthodontist"); }
            set
            {
                if (value != null)
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Orthodontist>("DorvolorMasterModel.FK_GridColumn_5__13", "Orthodontist", value);
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridEmptyCell_1__13", "GridEmptyCell")]
        public EntityCollection<GridEmptyCell> GridEmptyCells
        {
            // The getter returns the live collection held by the RelationshipManager. Adding to it
            // or removing from it changes the entity's relations directly.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridEmptyCell>("DorvolorMasterModel.FK_GridEmptyCell_1__13", "GridEmptyCell"); }
            set
            {
                if (value != null)
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridEmptyCell>("DorvolorMasterModel.FK_GridEmptyCell_1__13", "GridEmptyCell", value);
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridTemplateRegion_GridColumn", "GridTemplateRegion")]
        public EntityCollection<GridTemplateRegion> GridTemplateRegion
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridTemplateRegion>("DorvolorMasterModel.FK_GridTemplateRegion_GridColumn", "GridTemplateRegion"); }
            set
            {
                // As with the reference setters, null is ignored. A non-null collection is handed
                // to InitializeRelatedCollection rather than copied here.
                if (value != null)
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridTemplateRegion>("DorvolorMasterModel.FK_GridTemplateRegion_GridColumn", "GridTemplateRegion", value);
            }
        }

        #endregion

        #region IGridColumn Members

        public List<Dorvolor.DataTypes.DataClasses.GridNote> Notes
        {
            get
            {
                // The getter never returns null. The first read creates the list, and later reads
                // return that same instance.
                if (this._notes == null)
                    this._notes = new List<Dorvolor.DataTypes.DataClasses.GridNote>();

                return this._notes;
            }
        }

        /// <summary>
        /// This is a plain auto-property stored apart from gcid. Nothing in this class copies one
        /// into the other.
        /// </summary>
        public int Id { get; set; }

        public Dorvolor.DataTypes.Entities.Assistant AssistantWrapper
        {
            get
            {
                // When no assistant is related, callers get the shared placeholder instead of
                // null. Its abbreviation is Messages.Any and its asid is 0, so it can appear as an
                // "any" choice in a list.
                if (this.Assistant == null)
                {
                    if (_blankAssistant == null)
                    {
                        _blankAssistant = new Assistant();
                        _blankAssistant.asAbbr = Messages.Any;
                        _blankAssistant.asid = 0;
                    }
                    return _blankAssistant;
                }

                return this.Assistant;
            }
            set
            {
                // Both null and an entry with asid 0 clear the relation. Selecting the placeholder
                // from the getter therefore sets Assistant to null, and the next read returns the
                // placeholder again.
                if (value == null || value.asid == 0)
                {
                    this.Assistant = null;
                    return;
                }

                this.Assistant = value;
            }
        }

        public Dorvolor.DataTypes.Entities.Office OfficeWrapper
        {
            get
            {
                // This follows the same pattern as AssistantWrapper. A missing office yields the
                // shared placeholder with ofid 0, and the setter clears the relation for null or
                // ofid 0.
                if (this.Office == null)
                {
                    if (_blankOffice == null)
                    {
                        _blankOffice = new Office();
                        _blankOffice.ofAbbr = Messages.Any;
                        _blankOffice.ofid = 0;
                    }
                    return _blankOffice;
                }

                return this.Office;
            }
            set
            {
                if (value == null || value.ofid == 0)
                {
                    this.Office = null;
                    return;
                }

                this.Office = value;
            }
        }

        public Dorvolor.DataTypes.Entities.Orthodontist OrthodontistWrapper
        {
            get
            {
                // This follows the same pattern for orthodontists. The placeholder has orid 0, and
                // assigning null or an entry with orid 0 removes the relation.
                if (this.Orthodontist == null)
                {
                    if (_blankOrthodontist == null)
                    {
                        _blankOrthodontist = new Orthodontist();
                        _blankOrthodontist.orAbbr = Messages.Any;
                        _blankOrthodontist.orid = 0;
                    }
                    return _blankOrthodontist;
                }

                return this.Orthodontist;
            }
            set
            {
                if (value == null || value.orid == 0)
                {
                    this.Orthodontist = null;
                    return;
                }

                this.Orthodontist = value;
            }
        }

        public Dorvolor.DataTypes.Entities.ChairGroup ChairGroupWrapper
        {
            get
            {
                // This follows the same pattern for chair groups. The placeholder has cgid 0, and
                // assigning null or an entry with cgid 0 removes the relation.
                if (this.ChairGroup == null)
                {
                    if (_blankChairGroup == null)
                    {
                        _blankChairGroup = new ChairGroup();
                        _blankChairGroup.cgAbbr = Messages.Any;
                        _blankChairGroup.cgid = 0;
                    }
                    return _blankChairGroup;
                }

                return this.ChairGroup;
            }
            set
            {
                if (value == null || value.cgid == 0)
                {
                    this.ChairGroup = null;
                    return;
                }

                this.ChairGroup = value;
            }
        }

        public int OfficeId
        {
            get
            {
                // The value comes from the related office, and 0 means no office is related. This
                // matches the id the OfficeWrapper placeholder carries.
                if (this.Office != null) return this.Office.ofid;
                return 0;
            }
            set
            {
           
            }
        }

        public int DoctorId
        {
            get
            {
                // DoctorId reads the id of the related Orthodontist and returns 0 when none is
                // related.
                if (this.Orthodontist != null) return this.Orthodontist.orid;
                return 0;
            }
            set
            {
           
            }
        }

        public int AssistantId
        {
            get
            {
                // AssistantId reads asid from the related Assistant and returns 0 when none is
                // related.
                if (this.Assistant != null) return this.Assistant.asid;
                return 0;
            }
            set
            {
           
            }
        }

        public int ColumnGroup
        {
            get
            {
                // ColumnGroup is the cgid of the related ChairGroup, or 0 when the column has no
                // chair group.
                if (this.ChairGroup != null) return this.ChairGroup.cgid;
                return 0;
            }
            set
            {
           
            }
        }

        public string ColumnTitle
        {
            // ColumnTitle forwards to gcName, so it raises gcName's change notifications and
            // accepts null.
            get { return this.gcName; }
            set { this.gcName = value; }
        }

        public int ColumnNumber
        {
            // ColumnNumber forwards to gcColumnNumber, which reports a change on every assignment.
            get { return this.gcColumnNumber; }
            set { this.gcColumnNumber = value; }
        }

        /// <summary>
        /// Date and IsDisplayed are data contract members but have no EdmScalarProperty, so the
        /// entity model does not map them.
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public bool IsDisplayed { get; set; }

        /// <summary>
        /// Because this is a DataMember, the add, modify or delete state travels with the
        /// serialized column. The receiving side can then see, for example, a column marked
        /// Deleted.
        /// </summary>
        [DataMember]
        public EntityState EntityStateTracker { get { return this._entityState; } set { this._entityState = value; } }

        /// <summary>
        /// This property is never assigned in this class, so it stays null until something outside
        /// sets it.
        /// </summary>
        [DataMember]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set; }


        public int GridEntityCellsTotalCount
        {
            // The total counts every cell in the collection, including cells whose tracker says
            // Deleted.
            get { return GridEmptyCells.Count; }
        }

        public int GridEntityCellsActiveCount
        {
            // Cells marked Deleted are left out of this count. For example, with 5 cells of which
            // 2 are marked Deleted, GridEntityCellsTotalCount is 5 and this count is 3. ToList
            // makes a copy first, so the count is taken from a snapshot.
            get { return this.GridEmptyCells.ToList<GridEmptyCell>().FindAll(cell => cell.EntityStateTracker != EntityState.Deleted).Count; }
        }

        public IEnumerable<Dorvolor.DataTypes.GridInterfaces.IGridCell> GridEntityCellEnumerator
        {
            // The cells are cast lazily, so each enumeration walks the live collection at that
            // moment.
            get { return this.GridEmptyCells.Cast<Dorvolor.DataTypes.GridInterfaces.IGridCell>(); }
        }

        public List<Dorvolor.DataTypes.GridInterfaces.IGridCell> GridEntityCellsList
        {
            // Each read builds a new list. Adding to or removing from the result does not change
            // the column's cells.
            get { return GridEntityCellEnumerator.ToList<Dorvolor.DataTypes.GridInterfaces.IGridCell>(); }
        }

        public void GridEntityCellsAdd(Dorvolor.DataTypes.GridInterfaces.IGridCell cellToAdd)
        {
            // The cast uses 'as', so a cell of any type other than GridEmptyCell reaches Add as
            // null. AddGridCell below skips such cells instead.
            this.GridEmptyCells.Add(cellToAdd as GridEmptyCell);
        }

        public void GridEntityCellsRemove(Dorvolor.DataTypes.GridInterfaces.IGridCell cellToRemove)
        {
            // Here too 'as' turns a cell of another type into null before Remove is called.
            // RemoveGridCell below skips such cells instead.
            this.GridEmptyCells.Remove(cellToRemove as GridEmptyCell);
        }

        public Dorvolor.DataTypes.GridInterfaces.IGridTemplateBase GridTemplateEntity
        {
            get { return this.GridTemplate; }
            set 
            {
                // Only a concrete GridTemplate is accepted. Any other implementation, and also
                // null, raises ArgumentException, so this property cannot clear the template.
                if (value is GridTemplate) this.GridTemplate = value as GridTemplate;
                else throw new ArgumentException();
            }
        }

        /// <summary>
        /// If Entity was marked as deleted by user, do not break this flag by another scopes
        /// </summary>
        public bool IsDeleted
        {
            // The flag is derived from EntityStateTracker alone, with no separate field, so
            // writing either property updates the other.
            get { return this.EntityStateTracker == EntityState.Deleted; }
            set
            {
                // Setting true always marks the column Deleted. Setting false changes the state
                // only when it is currently Deleted: a column with gcid above 0 becomes Modified,
                // and one with gcid 0 or less becomes Added. For example, a new column with gcid 0
                // that is deleted and then restored returns to Added.
                if (value) this.EntityStateTracker = EntityState.Deleted;
                else
                    if (!value && this.EntityStateTracker == EntityState.Deleted)
                        this.EntityStateTracker = this.gcid > 0 ? EntityState.Modified : EntityState.Added;
            }
        }

        #region GridEntityCore bridge

        public System.Collections.ObjectModel.ReadOnlyCollection<Dorvolor.DataTypes.GridInterfaces.IGridCell> GridCells
        {
            // The result is a read-only snapshot. Cells added to or removed from GridEmptyCells
            // after this call do not appear in it.
            get { return GridEmptyCells.Cast<Dorvolor.DataTypes.GridInterfaces.IGridCell>().ToList().AsReadOnly(); }
        }

        public void AddGridCell(Dorvolor.DataTypes.GridInterfaces.IGridCell cell)
        {
            // Cells that are not GridEmptyCell are ignored, and no error is raised. The same type
            // check guards RemoveGridCell.
            if (cell is GridEmptyCell) GridEmptyCells.Add(cell as GridEmptyCell);
        }

        public void RemoveGridCell(Dorvolor.DataTypes.GridInterfaces.IGridCell cell)
        {
            if (cell is GridEmptyCell) GridEmptyCells.Remove(cell as GridEmptyCell);
        }

        #endregion

        #endregion

    }

}
