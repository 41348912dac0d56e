/*
 * An Entity Framework entity for one applied grid column, mapped to the GridColumnApplied type of
 * the EDM model named in its attributes. Its scalar properties store values through
 * StructuralObject.SetValidValue and raise change notifications for EF's tracker. Its navigation
 * properties resolve related rows through the RelationshipManager by relationship and role name. A
 * separate set of members keeps its own EntityStateTracker, independent of EF's state, and that
 * tracker drives IsDeleted and the active cell count. Wrapper properties swap missing references
 * for shared placeholder objects with id 0, and their setters turn those placeholders back into
 * null references.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.GridInterfaces;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.Interfaces;


namespace Dorvolor.DataTypes.Entities
{
    
   
    /// <summary>
    /// IsReference = true makes the DataContractSerializer write an object reachable by more than
    /// one path once and refer to it afterwards, instead of copying it; only members marked
    /// DataMember are serialized.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="GridColumnApplied")]
    public class GridColumnApplied : global::System.Data.Objects.DataClasses.EntityObject, IGridColumn
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new GridColumnApplied object.
        /// </summary>
        /// <param name="gcaid">Initial value of the gcaid property.</param>
        /// <param name="gcaTitle">Initial value of the gcaTitle property.</param>
        /// <param name="gcaColumnNumber">Initial value of the gcaColumnNumber property.</param>
        /// <param name="gcaOpIdEntry">Initial value of the gcaOpIdEntry property.</param>
        /// <param name="gcaOpEntryDate">Initial value of the gcaOpEntryDate property.</param>
        public static GridColumnApplied CreateGridColumnApplied(int gcaid, string gcaTitle, int gcaColumnNumber, int gcaOpIdEntry, global::System.DateTimeOffset gcaOpEntryDate)
        {
            // Only the five non-nullable scalars are set here; every navigation reference and
            // collection starts empty until the caller links it.
            GridColumnApplied gridColumnApplied = new GridColumnApplied();
            gridColumnApplied.gcaid = gcaid;
            gridColumnApplied.gcaTitle = gcaTitle;
            gridColumnApplied.gcaColumnNumber = gcaColumnNumber;
            gridColumnApplied.gcaOpIdEntry = gcaOpIdEntry;
            gridColumnApplied.gcaOpEntryDate = gcaOpEntryDate;
            return gridColumnApplied;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// The entity key. Unlike the other scalar setters, this one reports a change only when the
        /// value actually differs.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public int gcaid
        {
            get
            {
                return _gcaid;
            }
            set
            {
                if (_gcaid != value)
                {
                    ReportPropertyChanging("gcaid");
                    // For a non-nullable int, SetValidValue passes the value through unchanged.
                    _gcaid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("gcaid");
                }
            }
        }
        private int _gcaid;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string gcaTitle
        {
            get
            {
                return _gcaTitle;
            }
            set
            {
                ReportPropertyChanging("gcaTitle");
                // The false argument marks the string as non-nullable, so EF's SetValidValue
                // throws rather than storing a null title.
                _gcaTitle = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("gcaTitle");
            }
        }
        private string _gcaTitle;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int gcaColumnNumber
        {
            get
            {
                return _gcaColumnNumber;
            }
            set
            {
                // There is no equality check here, so assigning the current number still raises
                // both notifications, and on an attached entity this marks the property modified.
                ReportPropertyChanging("gcaColumnNumber");
                _gcaColumnNumber = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gcaColumnNumber");
            }
        }
        private int _gcaColumnNumber;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int gcaOpIdEntry
        {
            get
            {
                return _gcaOpIdEntry;
            }
            set
            {
                ReportPropertyChanging("gcaOpIdEntry");
                _gcaOpIdEntry = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gcaOpIdEntry");
            }
        }
        private int _gcaOpIdEntry;
        
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public global::System.DateTimeOffset gcaOpEntryDate
        {
            get
            {
                return _gcaOpEntryDate;
            }
            set
            {
                ReportPropertyChanging("gcaOpEntryDate");
                _gcaOpEntryDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gcaOpEntryDate");
            }
        }
        private global::System.DateTimeOffset _gcaOpEntryDate;

        #endregion

        #region Local Variables

        /// <summary>
        /// These static placeholders are shared by every GridColumnApplied instance and are created
        /// lazily by the wrapper getters. Any change made to one through a wrapper is therefore
        /// seen by all columns.
        /// </summary>
        private static Assistant _blankAssistant;

        private static ChairGroup _blankChairGroup;

        private static Office _blankOffice;

        private static Orthodontist _blankOrthodontist;

        #endregion
      
        #region Navigation Properties

        /// <summary>
        /// Reads the Value of the EntityReference for this relationship role, which is null when
        /// nothing is related or loaded. Setting it relinks the existing reference rather than
        /// replacing the reference object.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridColumnApplied_Assistant", "Assistant")]
        public Assistant Assistant
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Assistant>("DorvolorMasterModel.FK_GridColumnApplied_Assistant", "Assistant").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Assistant>("DorvolorMasterModel.FK_GridColumnApplied_Assistant", "Assistant").Value = value;
            }
        }
       
        /// <summary>
        /// Get the reference to the navigation property.
        /// </summary>  
        [Browsable(false)]
        [DataMember]
        public EntityReference<Assistant> AssistantReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Assistant>("DorvolorMasterModel.FK_GridColumnApplied_Assistant", "Assistant");
            }
            set
            {
                // A null value is ignored, so the current reference object stays in place. A
                // non-null value is handed to InitializeRelatedReference under the same
                // relationship and role name.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Assistant>("DorvolorMasterModel.FK_GridColumnApplied_Assistant", "Assistant", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridColumnApplied_ChairGroup", "ChairGroup")]
        public ChairGroup ChairGroup
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChairGroup>("DorvolorMasterModel.FK_GridColumnApplied_ChairGroup", "ChairGroup").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChairGroup>("DorvolorMasterModel.FK_GridColumnApplied_ChairGroup", "ChairGroup").Value = value;
            }
        }

        /// <summary>
        /// Get the reference to the navigation property.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<ChairGroup> ChairGroupReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChairGroup>("DorvolorMasterModel.FK_GridColumnApplied_ChairGroup", "ChairGroup");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ChairGroup>("DorvolorMasterModel.FK_GridColumnApplied_ChairGroup", "ChairGroup", value);
                }
            }
        }

        /// <summary>
        /// The one-to-many side of the cell relationship. All add, remove and count members below
        /// operate on this live collection.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridCell_GridColumnApplied", "GridCell")]
        public EntityCollection<GridCell> GridCells
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridCell>("DorvolorMasterModel.FK_GridCell_GridColumnApplied", "GridCell");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridCell>("DorvolorMasterModel.FK_GridCell_GridColumnApplied", "GridCell", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridColumnApplied_GridTemplateApplied", "GridTemplateApplied")]
        public GridTemplateApplied GridTemplateApplied
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplateApplied>("DorvolorMasterModel.FK_GridColumnApplied_GridTemplateApplied", "GridTemplateApplied").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplateApplied>("DorvolorMasterModel.FK_GridColumnApplied_GridTemplateApplied", "GridTemplateApplied").Value = value;
            }
        }
 
        /// <summary>
        /// Get the reference to the navigation property.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<GridTemplateApplied> GridTemplateAppliedReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplateApplied>("DorvolorMasterModel.FK_GridColumnApplied_GridTemplateApplied", "GridTemplateApplied");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GridTemplateApplied>("DorvolorMasterModel.FK_GridColumnApplied_GridTemplateApplied", "GridTemplateApplied", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridColumnApplied_Office", "Office")]
        public Office Office
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Office>("DorvolorMasterModel.FK_GridColumnApplied_Office", "Office").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Office>("DorvolorMasterModel.FK_GridColumnApplied_Office", "Office").Value = value;
            }
        }
  
        /// <summary>
        /// Get the reference to the navigation property.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Office> OfficeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Office>("DorvolorMasterModel.FK_GridColumnApplied_Office", "Office");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Office>("DorvolorMasterModel.FK_GridColumnApplied_Office", "Office", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridColumnApplied_Orthodontist", "Orthodontist")]
        public Orthodontist Orthodontist
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Orthodontist>("DorvolorMasterModel.FK_GridColumnApplied_Orthodontist", "Orthodontist").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Orthodontist>("DorvolorMasterModel.FK_GridColumnApplied_Orthodontist", "Orthodontist").Value = value;
            }
        }

        /// <summary>
        /// Get the reference to the navigation property.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Orthodontist> OrthodontistReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Orthodontist>("DorvolorMasterModel.FK_GridColumnApplied_Orthodontist", "Orthodontist");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Orthodontist>("DorvolorMasterModel.FK_GridColumnApplied_Orthodontist", "Orthodontist", value);
                }
            }
        }
  
        /// <summary>
        /// The collection of related applied template regions. As with GridCells, assigning null is
        /// ignored.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridTemplateRegionApplied_GridColumnApplied", "GridTemplateRegionApplied")]
        public EntityCollection<GridTemplateRegionApplied> GridTemplateRegionApplied
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridTemplateRegionApplied>("DorvolorMasterModel.FK_GridTemplateRegionApplied_GridColumnApplied", "GridTemplateRegionApplied");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridTemplateRegionApplied>("DorvolorMasterModel.FK_GridTemplateRegionApplied_GridColumnApplied", "GridTemplateRegionApplied", value);
                }
            }
        }

        

        /// <summary>
        /// Returns a new read-only copy on every call, so later changes to GridCells do not show up
        /// in a list already returned, and the copy itself cannot be used to add or remove cells.
        /// </summary>
        ReadOnlyCollection<IGridCell> IGridColumn.GridCells
        {
            get { return GridCells.Cast<IGridCell>().ToList().AsReadOnly(); }
        }

        #endregion

        #region Non EF Implementations
     
        /// <summary>
        /// Notes are not EF-mapped and carry no DataMember, so they are neither stored nor
        /// serialized with the entity.
        /// </summary>
        private List<GridNote> _notes;

        public List<GridNote> Notes
        {
            // Created on first read, so callers never see null.
            get { return _notes ?? (_notes = new List<GridNote>()); }
        }

        /// <summary>
        /// Uses the custom EntityStateTracker, not EF's EntityState. Setting true always marks
        /// Deleted. Setting false only acts when the tracker is currently Deleted: a positive gcaid
        /// means the row already exists and becomes Modified, and anything else becomes Added. For
        /// example, a new column with gcaid 0 that is deleted and then restored ends up Added.
        /// </summary>
        public bool IsDeleted
        {
            get { return EntityStateTracker == EntityState.Deleted; }
            set
            {
                if (value)
                    EntityStateTracker = EntityState.Deleted;
                else if (!value && EntityStateTracker == EntityState.Deleted)
                    EntityStateTracker = gcaid > 0 ? EntityState.Modified : EntityState.Added;
            }
        }

        /// <summary>
        /// A plain auto property with no link to gcaid and no DataMember.
        /// </summary>
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// -1 is the "not captured" marker. Until a value is assigned, OriginalColumnNumber follows
        /// gcaColumnNumber. After assigning 3, it stays 3 even if gcaColumnNumber later becomes 5.
        /// Assigning -1 makes it follow the live number again. The value is not serialized.
        /// </summary>
        private int _originalColumnNumber = -1;
        public int OriginalColumnNumber 
        {
            get { return _originalColumnNumber != -1 ? _originalColumnNumber : gcaColumnNumber; }
            set { _originalColumnNumber = value; }
        }

        /// <summary>
        /// Null or any IGridCell that is not a GridCell is ignored without an error.
        /// </summary>
        public void AddGridCell(IGridCell cell)
        {
            var gridCell = cell as GridCell;
            if (gridCell != null)
                GridCells.Add(gridCell);
        }

        /// <summary>
        /// Like AddGridCell, anything that is not a GridCell is ignored.
        /// </summary>
        public void RemoveGridCell(IGridCell cell)
        {
            var gridCell = cell as GridCell;
            if (gridCell != null)
                GridCells.Remove(gridCell);
        }
        #endregion

        #region IGridItemEntity Implementation

        /// <summary>
        /// Never returns null. With no related Assistant it returns the shared placeholder, which
        /// has asid 0 and abbreviation Messages.Any. The setter treats null and any asid of 0, the
        /// placeholder included, as clearing the reference. This way a value read from the getter
        /// and written back never links the placeholder as a real entity.
        /// </summary>
        public Assistant AssistantWrapper
        {
            get
            {
                if (Assistant != null) return Assistant;
                if (_blankAssistant == null)
                {
                    _blankAssistant = new Assistant();
                    _blankAssistant.asAbbr = Messages.Any;
                    _blankAssistant.asid = 0;
                }
                return _blankAssistant;
            }
            set
            {
                if (value == null || value.asid == 0)
                    Assistant = null;
                else
                    Assistant = value;
            }
        }

        /// <summary>
        /// Same placeholder scheme as AssistantWrapper: a missing office reads as the shared office
        /// with ofid 0, and writing null or ofid 0 clears Office.
        /// </summary>
        public Office OfficeWrapper
        {
            get
            {
                if (Office != null) return Office;

                if (_blankOffice == null)
                {
                    _blankOffice = new Office();
                    _blankOffice.ofAbbr = Messages.Any;
                    _blankOffice.ofid = 0;
                }
                return _blankOffice;
            }
            set
            {
                if (value == null || value.ofid == 0)
                    Office = null;
                else
                    Office = value;
            }
        }

        /// <summary>
        /// Same placeholder scheme: a missing orthodontist reads as the shared orthodontist with
        /// orid 0, and writing null or orid 0 clears Orthodontist.
        /// </summary>
        public Orthodontist OrthodontistWrapper
        {
            get
            {
                if (Orthodontist != null) return Orthodontist;

                if (_blankOrthodontist == null)
                {
                    _blankOrthodontist = new Orthodontist();
                    _blankOrthodontist.orAbbr = Messages.Any;
                    _blankOrthodontist.orid = 0;
                }
                return _blankOrthodontist;
            }
            set
            {
                if (value == null || value.orid == 0)
                    Orthodontist = null;
                else
                    Orthodontist = value;
            }
        }

        /// <summary>
        /// Same placeholder scheme: a missing chair group reads as the shared group with cgid 0,
        /// and writing null or cgid 0 clears ChairGroup.
        /// </summary>
        public ChairGroup ChairGroupWrapper
        {
            get
            {
                if (ChairGroup != null) return ChairGroup;

                if (_blankChairGroup == null)
                {
                    _blankChairGroup = new ChairGroup();
                    _blankChairGroup.cgAbbr = Messages.Any;
                    _blankChairGroup.cgid = 0;
                }
                return _blankChairGroup;
            }
            set
            {
                if (value == null || value.cgid == 0)
                    ChairGroup = null;
                else
                    ChairGroup = value;
            }
        }

        /// <summary>
        /// Read-only in effect. The getter derives the id from the related Office, or 0 when there
        /// is none, and the setter discards its value. To change the office, set Office or
        /// OfficeWrapper instead.
        /// </summary>
        public int OfficeId
        {
            get
            {
                return Office != null ? Office.ofid : 0;
            }
            set
            {

            }
        }

        /// <summary>
        /// Derived from the related Orthodontist's orid, or 0 when there is none. Assignments are
        /// discarded.
        /// </summary>
        public int DoctorId
        {
            get
            {
                return Orthodontist != null ? Orthodontist.orid : 0;
            }
            set
            {
                
            }
        }

        /// <summary>
        /// Derived from the related Assistant's asid, or 0 when there is none. Assignments are
        /// discarded.
        /// </summary>
        public int AssistantId
        {
            get
            {
                return Assistant != null ? Assistant.asid : 0;
            }
            set
            {

            }
        }
        /// <summary>
        /// Derived from the related ChairGroup's cgid, or 0 when there is none. Assignments are
        /// discarded.
        /// </summary>
        public int ColumnGroup
        {
            get
            {
                return ChairGroup != null ? ChairGroup.cgid : 0;
            }
            set
            {
                
            }
        }
        /// <summary>
        /// An alias for gcaTitle, so writes go through its non-null check and change reporting.
        /// </summary>
        public string ColumnTitle
        {
            get
            {
                return gcaTitle;
            }
            set
            {
                gcaTitle = value;
            }
        }
        /// <summary>
        /// An alias for gcaColumnNumber, so every write is reported as a change even when the value
        /// is the same.
        /// </summary>
        public int ColumnNumber
        {
            get
            {
                return gcaColumnNumber;
            }
            set
            {
                gcaColumnNumber = value;
            }
        }

        /// <summary>
        /// Serialized with the contract but not EF-mapped, so it is not persisted through this
        /// entity.
        /// </summary>
        [DataMember]
        public DateTime Date
        {
            get;
            set;
        }

        /// <summary>
        /// Serialized but not EF-mapped, like Date.
        /// </summary>
        [DataMember]
        public bool IsDisplayed
        {
            get;
            set;
        }

        /// <summary>
        /// A state kept apart from EF's own EntityState. It starts as Unchanged and is serialized,
        /// so it survives DataContract round trips. IsDeleted and the active cell count both read
        /// it.
        /// </summary>
        [DataMember]
        public EntityState EntityStateTracker
        {
            get { return _entityState; }
            set { _entityState = value; }
        }

        private EntityState _entityState = EntityState.Unchanged;

        /// <summary>
        /// Null until a caller assigns a list. Nothing in this class fills it.
        /// </summary>
        [DataMember]
        public List<ChangedEntityReferenceHelper> ChangedReferences
        {
            get;
            set;
        }
        /// <summary>
        /// Counts every cell in the collection, including cells whose tracker is Deleted.
        /// </summary>
        public int GridEntityCellsTotalCount
        {
            get { return GridCells.Count; }
        }
        public int GridEntityCellsActiveCount
        {
            // Counts only cells whose EntityStateTracker is not Deleted. With four cells, one of
            // them marked Deleted, the total is 4 and the active count is 3.
            get { return GridCells.ToList().FindAll(cell => cell.EntityStateTracker != EntityState.Deleted).Count; }
        }
        /// <summary>
        /// A lazy cast over the live collection, so enumerating it while adding or removing cells
        /// works against the current contents.
        /// </summary>
        public IEnumerable<IGridCell> GridEntityCellEnumerator
        {
            get { return GridCells.Cast<IGridCell>(); }
        }
        /// <summary>
        /// A new list built from the enumerator on each read; changes to it do not reach GridCells.
        /// </summary>
        public List<IGridCell> GridEntityCellsList
         {
             get { return GridEntityCellEnumerator.ToList(); }
         }
         /// <summary>
         /// Unlike AddGridCell there is no type filter. A cell that is not a GridCell is passed to
         /// Add as null.
         /// </summary>
         public void GridEntityCellsAdd(IGridCell cellToAdd)
         {
             GridCells.Add(cellToAdd as GridCell);
         }
         /// <summary>
         /// Also unfiltered: a cell that is not a GridCell reaches Remove as null.
         /// </summary>
         public void GridEntityCellsRemove(IGridCell cellToRemove)
         {
             GridCells.Remove(cellToRemove as GridCell);
         }
         /// <summary>
         /// The getter returns the related GridTemplateApplied, which may be null. The setter
         /// throws ArgumentException for any other type and also for null, because a null value
         /// fails the is test. To clear the template, assign GridTemplateApplied directly.
         /// </summary>
         public IGridTemplateBase GridTemplateEntity
         {
             get
             {
                 return GridTemplateApplied;
             }
             set
             {
                 if (!(value is GridTemplateApplied))
                     throw new ArgumentException();
                 GridTemplateApplied = value as GridTemplateApplied;
             }
         }
#endregion
    }
}
