/*
 * Entity Framework object-layer entity for one grid template applied to a date, holding scalar
 * columns that report changes to the object's change tracking, plus relationship collections of
 * cells, applied columns, applied rows and applied regions and a single reference to its
 * GridTemplate. The IGridTemplateBase members adapt those relationship collections to
 * interface-typed lists and add or remove members only when the argument is the matching entity
 * type. A second, hand-set state flag, EntityStateTracker, sits beside Entity Framework's own
 * state; the active counts, IsChanged and the time-range builder read it. GridTimes rebuilds
 * contiguous time ranges from the non-deleted rows on every read, using gtaInterval as a step in
 * minutes.
 */
#pragma warning disable 1591
namespace Dorvolor.DataTypes.Entities
{
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="GridTemplateApplied")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class GridTemplateApplied : EntityObject, Dorvolor.DataTypes.GridInterfaces.IGridTemplateBase
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new GridTemplateApplied object.
        /// </summary>
        /// <param name="gtaid">Initial value of the gtaid property.</param>
        /// <param name="gtaDate">Initial value of the gtaDate property.</param>
        /// <param name="gtaInterval">Initial value of the gtaInterval property.</param>
        /// <param name="gtaDoctorHours">Initial value of the gtaDoctorHours property.</param>
        /// <param name="gtaStaffHours">Initial value of the gtaStaffHours property.</param>
        /// <param name="gtaWorkHours">Initial value of the gtaWorkHours property.</param>
        /// <param name="gtaOpIdEntry">Initial value of the gtaOpIdEntry property.</param>
        /// <param name="gtaOpEntryDate">Initial value of the gtaOpEntryDate property.</param>
        public static GridTemplateApplied CreateGridTemplateApplied(global::System.Int32 gtaid, global::System.DateTime gtaDate, global::System.Int16 gtaInterval, global::System.Int32 gtaDoctorHours, global::System.Int32 gtaStaffHours, global::System.Int32 gtaWorkHours, global::System.Int32 gtaOpIdEntry, global::System.DateTimeOffset gtaOpEntryDate)
        {
            // Values are assigned through the property setters, so change notifications fire even
            // on this unattached object. gtaOpIdChange and gtaOpChangeDate are not parameters and
            // stay null.
            GridTemplateApplied gridTemplateApplied = new GridTemplateApplied();
            gridTemplateApplied.gtaid = gtaid;
            gridTemplateApplied.gtaDate = gtaDate;
            gridTemplateApplied.gtaInterval = gtaInterval;
            gridTemplateApplied.gtaDoctorHours = gtaDoctorHours;
            gridTemplateApplied.gtaStaffHours = gtaStaffHours;
            gridTemplateApplied.gtaWorkHours = gtaWorkHours;
            gridTemplateApplied.gtaOpIdEntry = gtaOpIdEntry;
            gridTemplateApplied.gtaOpEntryDate = gtaOpEntryDate;
            return gridTemplateApplied;
        }

        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gtaid
        {
            get
            {
                return _gtaid;
            }
            set
            {
                // Only the key property compares before reporting. Assigning its current value,
                // such as 0 on a new object, raises no change events. The other scalar setters
                // report on every assignment, even one with the same value.
                if (_gtaid != value)
                {
                    // The changing/changed pair brackets the assignment so the object's change
                    // tracking sees the old value before it is replaced and the new one after.
                    ReportPropertyChanging("gtaid");
                    _gtaid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("gtaid");
                }
            }
        }
        private global::System.Int32 _gtaid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime gtaDate
        {
            get
            {
                return _gtaDate;
            }
            set
            {
                ReportPropertyChanging("gtaDate");
                _gtaDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtaDate");
            }
        }
        private global::System.DateTime _gtaDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 gtaInterval
        {
            get
            {
                return _gtaInterval;
            }
            set
            {
                // The interval is read as a number of minutes by GenerateTimeRanges and is exposed
                // as TimeUnits through the interface.
                ReportPropertyChanging("gtaInterval");
                _gtaInterval = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtaInterval");
            }
        }
        private global::System.Int16 _gtaInterval;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gtaDoctorHours
        {
            get
            {
                return _gtaDoctorHours;
            }
            set
            {
                ReportPropertyChanging("gtaDoctorHours");
                _gtaDoctorHours = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtaDoctorHours");
            }
        }
        private global::System.Int32 _gtaDoctorHours;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gtaStaffHours
        {
            get
            {
                return _gtaStaffHours;
            }
            set
            {
                ReportPropertyChanging("gtaStaffHours");
                _gtaStaffHours = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtaStaffHours");
            }
        }
        private global::System.Int32 _gtaStaffHours;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gtaWorkHours
        {
            get
            {
                return _gtaWorkHours;
            }
            set
            {
                ReportPropertyChanging("gtaWorkHours");
                _gtaWorkHours = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtaWorkHours");
            }
        }
        private global::System.Int32 _gtaWorkHours;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gtaOpIdEntry
        {
            get
            {
                return _gtaOpIdEntry;
            }
            set
            {
                ReportPropertyChanging("gtaOpIdEntry");
                _gtaOpIdEntry = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtaOpIdEntry");
            }
        }
        private global::System.Int32 _gtaOpIdEntry;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTimeOffset gtaOpEntryDate
        {
            get
            {
                return _gtaOpEntryDate;
            }
            set
            {
                ReportPropertyChanging("gtaOpEntryDate");
                _gtaOpEntryDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtaOpEntryDate");
            }
        }
        private global::System.DateTimeOffset _gtaOpEntryDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> gtaOpIdChange
        {
            get
            {
                return _gtaOpIdChange;
            }
            set
            {
                // Nullable column. The factory method leaves it null, and the setter accepts null
                // as well as a value.
                ReportPropertyChanging("gtaOpIdChange");
                _gtaOpIdChange = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtaOpIdChange");
            }
        }
        private Nullable<global::System.Int32> _gtaOpIdChange;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTimeOffset> gtaOpChangeDate
        {
            get
            {
                return _gtaOpChangeDate;
            }
            set
            {
                ReportPropertyChanging("gtaOpChangeDate");
                _gtaOpChangeDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtaOpChangeDate");
            }
        }
        private Nullable<global::System.DateTimeOffset> _gtaOpChangeDate;

        #endregion

        #region NavigationProperties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridCell_GridTemplateApplied", "GridCell")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public EntityCollection<GridCell> GridCells
        {
            get
            {
                // The relationship manager looks up the collection by relationship name and target
                // role. Both strings must match the EdmRelationshipNavigationPropertyAttribute
                // above, or the lookup does not find this relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridCell>("DorvolorMasterModel.FK_GridCell_GridTemplateApplied", "GridCell");
            }
            set
            {
                // A null assignment is skipped, so the collection already held by the relationship
                // manager stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridCell>("DorvolorMasterModel.FK_GridCell_GridTemplateApplied", "GridCell", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridColumnApplied_GridTemplateApplied", "GridColumnApplied")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public EntityCollection<GridColumnApplied> GridColumnsApplied
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridColumnApplied>("DorvolorMasterModel.FK_GridColumnApplied_GridTemplateApplied", "GridColumnApplied");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridColumnApplied>("DorvolorMasterModel.FK_GridColumnApplied_GridTemplateApplied", "GridColumnApplied", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridRowApplied_GridTemplateApplied", "GridRowApplied")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public EntityCollection<GridRowApplied> GridRowsApplied
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridRowApplied>("DorvolorMasterModel.FK_GridRowApplied_GridTemplateApplied", "GridRowApplied");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridRowApplied>("DorvolorMasterModel.FK_GridRowApplied_GridTemplateApplied", "GridRowApplied", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridTemplateApplied_GridTemplate", "GridTemplate")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public GridTemplate GridTemplate
        {
            get
            {
                // Value is null when no related template is set or loaded. TemplateColor and
                // TemplateName depend on that null to fall back to their defaults.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridTemplateApplied_GridTemplate", "GridTemplate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridTemplateApplied_GridTemplate", "GridTemplate").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<GridTemplate> GridTemplateReference
        {
            get
            {
                // Returns the reference object itself rather than its Value, so callers can work
                // with the relationship, for example to load it. Browsable(false) hides it from
                // property-grid style designers.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridTemplateApplied_GridTemplate", "GridTemplate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridTemplateApplied_GridTemplate", "GridTemplate", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridTemplateRegionApplied_GridTemplateApplied", "GridTemplateRegionApplied")]
        public EntityCollection<GridTemplateRegionApplied> GridTemplateRegionsApplied
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridTemplateRegionApplied>("DorvolorMasterModel.FK_GridTemplateRegionApplied_GridTemplateApplied", "GridTemplateRegionApplied");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridTemplateRegionApplied>("DorvolorMasterModel.FK_GridTemplateRegionApplied_GridTemplateApplied", "GridTemplateRegionApplied", value);
                }
            }
        }

        #endregion
        #region GridTemplate Members

        /// <summary>
        /// Created lazily by Notes. It is not an Entity Framework property and has no DataMember,
        /// so it is kept only in memory on this instance.
        /// </summary>
        private System.Collections.Generic.List<DataClasses.GridNote> _notes;
        /// <summary>
        /// Reused across calls. GenerateTimeRanges clears and refills this same list, so a list
        /// returned earlier by GridTimes changes on the next read.
        /// </summary>
        private System.Collections.Generic.List<TimeRange> _timeRanges;

        /// <summary>
        /// Generates the TimeRange list from the active rows
        /// </summary>
        private void GenerateTimeRanges()
        {
            // The list is created once and then cleared, so its identity stays the same between
            // rebuilds.
            if (_timeRanges == null)
                _timeRanges = new System.Collections.Generic.List<TimeRange>();
            _timeRanges.Clear();
            // With no rows at all, the ranges stay empty.
            if (GridRowsApplied.Count == 0)
                return;
            // Copying into a plain List allows filtering and sorting without altering the
            // relationship collection.
            System.Collections.Generic.List<GridRowApplied> rows
                = new System.Collections.Generic.List<GridRowApplied>(GridRowsApplied);
            // Rows whose hand-set tracker says Deleted are dropped even though they are still in
            // the relationship collection.
            rows = rows.FindAll((GridRowApplied row) => row.EntityStateTracker != System.Data.EntityState.Deleted);
            // Ascending by time, so each row is compared only with the one directly after it.
            rows.Sort(((GridRowApplied row1, GridRowApplied row2) => TimeSpan.Compare(row1.Time, row2.Time)));
            // Holds the range being built. It is null between ranges, and the next row then opens
            // a new range.
            TimeRange range = null;
            for (int n = 0; n < rows.Count; n++)
            {
                GridRowApplied row = rows[n];
                TimeSpan start = row.Time;
                TimeSpan nextStartTime;
                // The last row has no successor, so a successor one minute past its slot end is
                // invented. That always exceeds start plus the interval and forces the open range
                // to close. With a 15-minute interval and a last row at 09:00, the invented next
                // start is 09:16, which is greater than 09:15.
                if (n == rows.Count-1)//last row
                {
                    nextStartTime = start + TimeSpan.FromMinutes(gtaInterval + 1);
                }
                else
                    nextStartTime = rows[n + 1].Time;
                // Opens a range at the first row, or at the first row after a gap closed the
                // previous range.
                if (range == null)
                    range = new TimeRange() { StartTime = start };
                // A range closes when the next row starts after this row's slot ends. With a
                // 15-minute interval and rows at 08:00, 08:15, 08:30 and 09:00, the checks give
                // 08:15 ≤ 08:15 and 08:30 ≤ 08:30 (stay open), then 09:00 > 08:45 (close
                // 08:00–08:45), and the last row yields 09:00–09:15. Rows with equal times never
                // pass this test and stay in one range.
                if (nextStartTime > (start + TimeSpan.FromMinutes(gtaInterval)))
                {
                    range.EndTime = (start + TimeSpan.FromMinutes(gtaInterval));
                    _timeRanges.Add(range);
                    range = null;
                }
            }
        }

        
        #region IGridTemplateBase Members

        /// <summary>
        /// Only GridColumnApplied instances are added. Any other IGridColumn implementation is
        /// ignored without an error.
        /// </summary>
        public void AddColumn(Dorvolor.DataTypes.GridInterfaces.IGridColumn column)
        {
            if (column is GridColumnApplied)
            {
                this.GridColumnsApplied.Add(column as GridColumnApplied);
            }
        }

        public void AddGridCell(Dorvolor.DataTypes.GridInterfaces.IGridCell cell)
        {
            if (cell is GridCell)
            {
                this.GridCells.Add(cell as GridCell);
            }
        }

        public void AddRow(Dorvolor.DataTypes.GridInterfaces.IGridRow row)
        {
            if (row is GridRowApplied)
            {
                this.GridRowsApplied.Add(row as GridRowApplied);
            }
        }

        /// <summary>
        /// The bool result of EntityCollection.Remove is discarded, so removing a column that is
        /// not in the collection does nothing visible.
        /// </summary>
        public void RemoveColumn(Dorvolor.DataTypes.GridInterfaces.IGridColumn column)
        {
            if (column is GridColumnApplied)
            {
                this.GridColumnsApplied.Remove(column as GridColumnApplied);
            }
        }

        public void RemoveGridCell(Dorvolor.DataTypes.GridInterfaces.IGridCell cell)
        {
            if (cell is GridCell)
            {
                this.GridCells.Remove(cell as GridCell);
            }
        }

        public void RemoveRow(Dorvolor.DataTypes.GridInterfaces.IGridRow row)
        {
            if (row is GridRowApplied)
            {
                this.GridRowsApplied.Remove(row as GridRowApplied);
            }
        }
        /// <summary>
        /// Read from the key column gtaid.
        /// </summary>
        public int TemplateId
        {
            get
            {
                return this.gtaid;
            }
            set
            {
            }
        }

        /// <summary>
        /// Backed by gtaInterval. The setter wraps the gtaInterval setter's own notifications in a
        /// TimeUnits changing/changed pair, so both names are reported.
        /// </summary>
        public int TimeUnits
        {
            get
            {
                return this.gtaInterval;
            }
            set
            {
                this.ReportPropertyChanging("TimeUnits");
                this.gtaInterval = (short) value;
                this.ReportPropertyChanged("TimeUnits");
            }
        }

        /// <summary>
        /// Each read builds a new list, so adding to or removing from the returned list does not
        /// change the entity. Use AddColumn and RemoveColumn for that. Rows marked Deleted in the
        /// tracker are included.
        /// </summary>
        public System.Collections.Generic.List<Dorvolor.DataTypes.GridInterfaces.IGridColumn> Columns
        {
            get
            {
                return (GridColumnsApplied.Cast<Dorvolor.DataTypes.GridInterfaces.IGridColumn>().ToList());
            }
            set
            {
            }
        }

        public System.Collections.Generic.List<Dorvolor.DataTypes.GridInterfaces.IGridRow> Rows
        {
            get
            {
                return (GridRowsApplied.Cast<Dorvolor.DataTypes.GridInterfaces.IGridRow>().ToList());
            }
            set
            {
            }
        }

        /// <summary>
        /// Writes go through the gtaDate setter and therefore raise its change notifications.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return this.gtaDate;
            }
            set
            {
                this.gtaDate = value;
            }
        }

        /// <summary>
        /// Returns every related cell as a new list, with no filtering on cell content or tracker
        /// state.
        /// </summary>
        public System.Collections.Generic.List<Dorvolor.DataTypes.GridInterfaces.IGridCell> EmptyCells
        {
            get
            {
                return (GridCells.Cast<Dorvolor.DataTypes.GridInterfaces.IGridCell>().ToList());
            }
            set
            {
            }
        }
        /// <summary>
        /// Plain field with no Edm attribute, so Entity Framework does not map or track it.
        /// DataMember includes it in data-contract serialization.
        /// </summary>
        [DataMemberAttribute()]
        public ushort ColumnOffset
        {
            get
            {
                return _columnOffset;
            }
            set
            {
                _columnOffset = value;
            }
        }
        private ushort _columnOffset;

        /// <summary>
        /// Reads and writes pass through to the related GridTemplate. Without one, the getter
        /// returns null and the setter does nothing.
        /// </summary>
        public int? TemplateColor
        {
            get
            {
                if (this.GridTemplate != null)
                {
                    return this.GridTemplate.TemplateColor;
                }
                return null;
            }
            set
            {
                if (this.GridTemplate != null)
                {
                    this.GridTemplate.TemplateColor = value;
                }
            }
        }

        /// <summary>
        /// Without a related GridTemplate the getter returns string.Empty and the setter does
        /// nothing. With one, it reads and writes the template's gtName.
        /// </summary>
        public string TemplateName
        {
            get
            {
                if (this.GridTemplate != null)
                {
                    return this.GridTemplate.gtName;
                }
                return string.Empty;
            }
            set
            {
                if (this.GridTemplate != null)
                {
                    this.GridTemplate.gtName = value;
                }
            }
        }

        /// <summary>
        /// returns all regions associated with original Template
        /// </summary>
        public System.Collections.Generic.List<Dorvolor.DataTypes.GridInterfaces.IGridTemplateRegion> CreateTemplateRegions()
        {
            // The helper results are appended in order: template regions first, then open-start
            // regions.
            System.Collections.Generic.List<Dorvolor.DataTypes.GridInterfaces.IGridTemplateRegion> regions
                = new System.Collections.Generic.List<Dorvolor.DataTypes.GridInterfaces.IGridTemplateRegion>();
            regions.AddRange(Dorvolor.DataTypes.Helpers.GridRegionHelper.CreateTemplateRegions(this));
            regions.AddRange(Dorvolor.DataTypes.Helpers.GridRegionHelper.CreateOpenStartRegions(this));
            return regions;
        }

        #region IGridEntity Members


        /// <summary>
        /// Counts every related cell, including those marked Deleted in the tracker. With 10 cells
        /// of which 3 are marked Deleted, this gives 10 and GridEntityCellsActiveCount gives 7.
        /// </summary>
        public int GridEntityCellsTotalCount
        {
            get { return GridCells.Count; }
        }

        /// <summary>
        /// Copies the cells to a list and keeps only those whose tracker is not Deleted. The count
        /// excludes tracker deletions only, not Entity Framework's own state.
        /// </summary>
        public int GridEntityCellsActiveCount
        {
            get 
            {
                return GridCells.ToList<GridCell>().FindAll( (cell) => cell.EntityStateTracker != System.Data.EntityState.Deleted).Count;
            }
        }

        /// <summary>
        /// Cast is deferred, so the sequence reflects the collection's contents at the time it is
        /// enumerated, not at the time the property is read.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Dorvolor.DataTypes.GridInterfaces.IGridCell> GridEntityCellEnumerator
        {
            get { return (GridCells.Cast<Dorvolor.DataTypes.GridInterfaces.IGridCell>()); }
        }

        /// <summary>
        /// Snapshot of the enumerator at the time of the call, including cells marked Deleted in
        /// the tracker.
        /// </summary>
        public System.Collections.Generic.List<Dorvolor.DataTypes.GridInterfaces.IGridCell> GridEntityCellsList
        {
            get { return (GridEntityCellEnumerator.ToList<Dorvolor.DataTypes.GridInterfaces.IGridCell>()); }
        }
        
        /// <summary>
        /// Unlike AddGridCell there is no type check. An argument that is not a GridCell reaches
        /// Add as null.
        /// </summary>
        public void GridEntityCellsAdd(Dorvolor.DataTypes.GridInterfaces.IGridCell cellToAdd)
        {
            this.GridCells.Add(cellToAdd as GridCell);
        }

        public void GridEntityCellsRemove(Dorvolor.DataTypes.GridInterfaces.IGridCell cellToRemove)
        {
            this.GridCells.Remove(cellToRemove as GridCell);
        }

        public int GridEntityColumnsTotalCount
        {
            get { return GridColumnsApplied.Count; }
        }

        /// <summary>
        /// Same filtering as the cell count: columns whose tracker says Deleted are left out.
        /// </summary>
        public int GridEntityColumnsActiveCount
        {
            get
            {
                return GridColumnsApplied.ToList<GridColumnApplied>().FindAll((col) => col.EntityStateTracker != System.Data.EntityState.Deleted).Count;
            }
        }

        public System.Collections.Generic.IEnumerable<Dorvolor.DataTypes.GridInterfaces.IGridColumn> GridEntityColumnEnumerator
        {
            get { return (GridColumnsApplied.Cast<Dorvolor.DataTypes.GridInterfaces.IGridColumn>()); }
        }

        public System.Collections.Generic.List<Dorvolor.DataTypes.GridInterfaces.IGridColumn> GridEntityColumnsList
        {
            get { return (GridEntityColumnEnumerator.ToList<Dorvolor.DataTypes.GridInterfaces.IGridColumn>()); }
        }

        public void GridEntityColumnsAdd(Dorvolor.DataTypes.GridInterfaces.IGridColumn columnToAdd)
        {
            this.GridColumnsApplied.Add(columnToAdd as GridColumnApplied);
        }

        /// <summary>
        /// The argument is converted with as, so an argument that is not a GridColumnApplied is
        /// passed to Remove as null.
        /// </summary>
        public void GridEntityColumnsRemove(Dorvolor.DataTypes.GridInterfaces.IGridColumn columnToRemove)
        {
            this.GridColumnsApplied.Remove(columnToRemove as GridColumnApplied);
        }

        public int GridEntityRowsTotalCount
        {
            get { return GridRowsApplied.Count; }
        }

        /// <summary>
        /// Counts rows not marked Deleted in the tracker. This is the same set of rows that
        /// GenerateTimeRanges builds its ranges from.
        /// </summary>
        public int GridEntityRowsActiveCount
        {
            get
            {
                return GridRowsApplied.ToList<GridRowApplied>().FindAll((row) => row.EntityStateTracker != System.Data.EntityState.Deleted).Count;
            }
        }

        public System.Collections.Generic.IEnumerable<Dorvolor.DataTypes.GridInterfaces.IGridRow> GridEntityRowEnumerator
        {
            get { return (GridRowsApplied.Cast<Dorvolor.DataTypes.GridInterfaces.IGridRow>()); }
        }

        public System.Collections.Generic.List<Dorvolor.DataTypes.GridInterfaces.IGridRow> GridEntityRowsList
        {
            get { return (GridEntityRowEnumerator.ToList<Dorvolor.DataTypes.GridInterfaces.IGridRow>()); }
        }

        public void GridEntityRowsAdd(Dorvolor.DataTypes.GridInterfaces.IGridRow rowToAdd)
        {
            this.GridRowsApplied.Add(rowToAdd as GridRowApplied);
        }

        public void GridEntityRowsRemove(Dorvolor.DataTypes.GridInterfaces.IGridRow rowToRemove)
        {
            this.GridRowsApplied.Remove(rowToRemove as GridRowApplied);
        }

        #endregion


        #region IBaseEntityChangeTracker Members

        /// <summary>
        /// Hand-set state kept separately from EntityObject.EntityState. It starts as Unchanged and
        /// changes only when a caller assigns it. DataMember carries it through data-contract
        /// serialization.
        /// </summary>
        [DataMemberAttribute()]
        public System.Data.EntityState EntityStateTracker
        {
            get
            {
                return _entityState;
            }
            set
            {
                _entityState = value;
            }
        }
        System.Data.EntityState _entityState = System.Data.EntityState.Unchanged;

        /// <summary>
        /// Auto-property with no initializer, so it is null until a caller assigns a list.
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        #endregion
        #endregion

        /// <summary>
        /// True when this entity or any related column, row or cell has a tracker state other than
        /// Unchanged. The checks stop at the first match. Applied regions are not examined.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                if (EntityStateTracker != System.Data.EntityState.Unchanged) return true;
                // FirstOrDefault returns null when no column matches, so a non-null result means
                // at least one column is Added, Modified or Deleted by the tracker.
                if ((GridColumnsApplied.FirstOrDefault((GridColumnApplied col) => col.EntityStateTracker != System.Data.EntityState.Unchanged) != null)) return true;
                if ((GridRowsApplied.FirstOrDefault((GridRowApplied row) => row.EntityStateTracker != System.Data.EntityState.Unchanged) != null)) return true;
                if ((GridCells.FirstOrDefault((GridCell cell) => cell.EntityStateTracker != System.Data.EntityState.Unchanged) != null)) return true;

                return false;
            }
        }

        /// <summary>
        /// Lazily creates the list on first read. Callers add and remove notes on the returned list
        /// itself, which is the same instance on every read.
        /// </summary>
        public System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.GridNote> Notes
        {
            get
            {
                if (_notes == null)
                    _notes = new System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.GridNote>();
                return _notes;
            }

        }

        /// <summary>
        /// Every read reruns GenerateTimeRanges against the current rows and the current
        /// gtaInterval, so rows or intervals changed in between are reflected.
        /// </summary>
        public System.Collections.Generic.List<TimeRange> GridTimes
        {
            get
            {
                GenerateTimeRanges();
                return _timeRanges;
            }

        }

        #endregion

        /// <summary>
        /// Plain properties with no DataMember and no Edm mapping. They are neither stored by
        /// Entity Framework nor included in data-contract serialization.
        /// </summary>
        public string OfficeName { get; set; }
        public string OrthodontistName { get; set; }
    }
}
