/*
 * Represents one applied grid row as an Entity Framework EntityObject with five stored scalar
 * fields, a collection of GridCell children and one parent GridTemplateApplied, all reached
 * through the RelationshipManager. Scalar setters bracket each write with ReportPropertyChanging
 * and ReportPropertyChanged so the change tracker sees the update. The IGridRow members at the end
 * adapt these to interface types and keep a separate, hand-set EntityStateTracker flag. IsDeleted
 * and the active cell count read that flag rather than the framework's own state. Content and
 * ChangedReferences travel only through data contract serialization and are not mapped columns.
 */
namespace Dorvolor.DataTypes.Entities
{
    using Dorvolor.DataTypes.GridInterfaces;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.Helpers;
    
    
    /// <summary>
    /// There are no comments for Dorvolor.DataTypes.GridRowApplied in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="GridRowApplied")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class GridRowApplied : EntityObject, IGridRow
    {
        
        #region Factory Method
        
        /// <summary>
        /// Create a new GridRowApplied object.
        /// </summary>
        /// <param name="graid">Initial value of the graid property.</param>
        /// <param name="graTime">Initial value of the graTime property.</param>
        /// <param name="graRowNumber">Initial value of the graRowNumber property.</param>
        /// <param name="graOpIdEntry">Initial value of the graOpIdEntry property.</param>
        /// <param name="graOpEntryDate">Initial value of the graOpEntryDate property.</param>
        public static GridRowApplied CreateGridRowApplied(int graid, global::System.DateTime graTime, int graRowNumber, int graOpIdEntry, global::System.DateTimeOffset graOpEntryDate)
        {
            // Sets every non-nullable scalar; the cell collection and template reference start
            // empty until assigned.
            GridRowApplied gridRowApplied = new GridRowApplied();
            gridRowApplied.graid = graid;
            gridRowApplied.graTime = graTime;
            gridRowApplied.graRowNumber = graRowNumber;
            gridRowApplied.graOpIdEntry = graOpIdEntry;
            gridRowApplied.graOpEntryDate = graOpEntryDate;
            return gridRowApplied;
        }

        #endregion
        #region Simple Properties
        
        private int _graid;
        /// <summary>
        /// There are no comments for Property graid in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int graid
        {
            get
            {
                return _graid;
            }
            set
            {
                // Only this key setter skips the change report when the value is equal; the other
                // scalar setters report on every assignment, even of the same value.
                if (_graid != value)
                {
                    // The Changing call must come before the write and the Changed call after it,
                    // so the tracker can record the old value before it is overwritten.
                    ReportPropertyChanging("graid");
                    _graid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("graid");
                }
            }
        }
        
        private global::System.DateTime _graTime;
        /// <summary>
        /// There are no comments for Property graTime in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime graTime
        {
            get
            {
                return _graTime;
            }
            set
            {
                ReportPropertyChanging("graTime");
                _graTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("graTime");
            }
        }
        
        private int _graRowNumber;
        /// <summary>
        /// There are no comments for Property graRowNumber in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int graRowNumber
        {
            get
            {
                return _graRowNumber;
            }
            set
            {
                ReportPropertyChanging("graRowNumber");
                _graRowNumber = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("graRowNumber");
            }
        }
        
        private int _graOpIdEntry;
        /// <summary>
        /// There are no comments for Property graOpIdEntry in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int graOpIdEntry
        {
            get
            {
                return _graOpIdEntry;
            }
            set
            {
                ReportPropertyChanging("graOpIdEntry");
                _graOpIdEntry = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("graOpIdEntry");
            }
        }
        
        private global::System.DateTimeOffset _graOpEntryDate;
        /// <summary>
        /// There are no comments for Property graOpEntryDate in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTimeOffset graOpEntryDate
        {
            get
            {
                return _graOpEntryDate;
            }
            set
            {
                ReportPropertyChanging("graOpEntryDate");
                _graOpEntryDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("graOpEntryDate");
            }
        }

        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// There are no comments for GridCells in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridCell_GridRowApplied", "GridCell")]
        public EntityCollection<GridCell> GridCells
        {
            get
            {
                // Gets this row's end of the FK_GridCell_GridRowApplied relationship, so adding or
                // removing here updates the relationship rather than a plain list.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridCell>("DorvolorMasterModel.FK_GridCell_GridRowApplied", "GridCell");
            }
            set
            {
                // A null value is ignored; a non-null collection is handed to
                // InitializeRelatedCollection to become this row's cell collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridCell>("DorvolorMasterModel.FK_GridCell_GridRowApplied", "GridCell", value);
                }
            }
        }
        
        /// <summary>
        /// There are no comments for GridTemplateApplied in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridRowApplied_GridTemplateApplied", "GridTemplateApplied")]
        public GridTemplateApplied GridTemplateApplied
        {
            get
            {
                // Returns the reference's Value, which is null when no template is set or it has
                // not been loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplateApplied>("DorvolorMasterModel.FK_GridRowApplied_GridTemplateApplied", "GridTemplateApplied").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplateApplied>("DorvolorMasterModel.FK_GridRowApplied_GridTemplateApplied", "GridTemplateApplied").Value = value;
            }
        }
        /// <summary>
        /// Call this method to browse related entities.
        /// This method will return EntityReference used for this relationship ('GridTemplateApplied' in 'FK_GridRowApplied_GridTemplateApplied' relationship).
        /// This is useful when you need to perform operations on an entity reference (such as adding or deleting a relationship), or to get entities referenced with deferred loading.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<GridTemplateApplied> GridTemplateAppliedReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplateApplied>("DorvolorMasterModel.FK_GridRowApplied_GridTemplateApplied", "GridTemplateApplied");
            }
            set
            {
                // Null is ignored here as well; a non-null reference is passed to
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GridTemplateApplied>("DorvolorMasterModel.FK_GridRowApplied_GridTemplateApplied", "GridTemplateApplied", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Exposes only the time of day stored in graTime.
        /// </summary>
        public TimeSpan Time
        {
            get
            {
                return graTime.TimeOfDay;
            }
            set
            {
                // The date is fixed at 2000-01-01, and Days and Milliseconds are dropped: a
                // TimeSpan of 1.02:30:15.500 is stored as 2000-01-01 02:30:15 and read back as
                // 02:30:15. A negative TimeSpan gives negative components, which the DateTime
                // constructor rejects with ArgumentOutOfRangeException.
                graTime = new DateTime(2000, 1, 1, value.Hours, value.Minutes, value.Seconds);
            }
        }

        /// <summary>
        /// Not an EDM property, so Content is never written to the database; it is carried only by
        /// the DataMember serialization.
        /// </summary>
        private object _content;

        [DataMember]
        public object Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Goes through graRowNumber so the change is reported to the tracker.
        /// </summary>
        public int RowNumber
        {
            get { return graRowNumber; }
            set { graRowNumber = value; }
        }

        /// <summary>
        /// A hand-maintained state flag, separate from the EntityState the base class gets from the
        /// context; it starts as Unchanged, and its setter reports no change.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;

        [DataMember]
        public EntityState EntityStateTracker
        {
            get { return _entityState; }
            set
            {
                _entityState = value;
            }
        }

        /// <summary>
        /// Never initialised here, so it stays null until a caller or the deserializer assigns a
        /// list.
        /// </summary>
        [DataMember]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        /// <summary>
        /// Counts every cell, including those whose EntityStateTracker is Deleted.
        /// </summary>
        public int GridEntityCellsTotalCount
        {
            get { return GridCells.Count; }
        }

        public int GridEntityCellsActiveCount
        {
            // Leaves out cells flagged Deleted: with 5 cells, 2 of them flagged, the total is 5
            // and this returns 3. ToList copies the collection before it is filtered.
            get { return GridCells.ToList().FindAll(cell => cell.EntityStateTracker != EntityState.Deleted).Count; }
        }

        public IEnumerable<IGridCell> GridEntityCellEnumerator
        {
            // A lazy cast, so each enumeration walks the current GridCells.
            get { return GridCells.Cast<IGridCell>(); }
        }

        public List<IGridCell> GridEntityCellsList
        {
            // A snapshot: adding to or removing from the returned list does not change GridCells.
            get { return GridEntityCellEnumerator.ToList(); }
        }

        public void GridEntityCellsAdd(IGridCell cellToAdd)
        {
            // A cell that is not a GridCell becomes null before it reaches Add, whereas
            // AddGridCell skips such a cell.
            GridCells.Add(cellToAdd as GridCell);
        }

        public void GridEntityCellsRemove(IGridCell cellToRemove)
        {
            // As with adding, a cell that is not a GridCell is passed on as null.
            GridCells.Remove(cellToRemove as GridCell);
        }

        public IGridTemplateBase GridTemplateEntity
        {
            get
            {
                // Null when no template is attached.
                return (IGridTemplateBase)GridTemplateApplied;
            }
            set
            {
                // Only a GridTemplateApplied is accepted; null or any other IGridTemplateBase
                // throws, so the template cannot be cleared through this property, only through
                // GridTemplateApplied.
                if (value is GridTemplateApplied)
                {
                    GridTemplateApplied = value as GridTemplateApplied;
                }
                else
                {
                    throw new ArgumentException();    
                }
            }
        }

        /// <summary>
        /// IGridRow callers get a read-only copy, while callers using the class type get the live
        /// EntityCollection of the same name.
        /// </summary>
        ReadOnlyCollection<IGridCell> IGridRow.GridCells
        {
            get { return GridCells.Cast<IGridCell>().ToList().AsReadOnly(); }
        }

        public bool IsDeleted
        {
            get
            {
                // Reads the hand-set flag, not the context's state.
                return EntityStateTracker == EntityState.Deleted;
            }
            set
            {
                if (value)
                {
                    // Marks the row Deleted whatever its earlier flag was.
                    EntityStateTracker = EntityState.Deleted;
                }
                else if (!value && EntityStateTracker == EntityState.Deleted)
                {
                    // Undeleting picks a state from the key: graid 42 becomes Modified, graid 0
                    // becomes Added. Setting false on a row that is not Deleted leaves its flag as
                    // it is.
                    EntityStateTracker = graid > 0 ? EntityState.Modified : EntityState.Added;
                }
            }
        }

        public void AddGridCell(IGridCell cell)
        {
            // A cell that is not a GridCell is skipped, so no null is passed to Add.
            if (cell is GridCell)
            {
                GridCells.Add(cell as GridCell);
            }
        }

        public void RemoveGridCell(IGridCell cell)
        {
            // A cell that is not a GridCell is skipped, as in AddGridCell.
            if (cell is GridCell)
            {
                GridCells.Remove(cell as GridCell);
            }
        }
    }
}
