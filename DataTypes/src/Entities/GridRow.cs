/*
 * Represents one grid row as an Entity Framework entity holding a row number, an optional time and
 * display time, a web flag and a link to its GridTemplate. It also holds the GridEmptyCell
 * collection on the same relationship that GridEmptyCell.GridRow uses. Mapped setters report
 * changes to the EF tracker, and unmapped helpers implement IGridRow by exposing the cells as
 * IGridCell views, counts and add and remove methods. Deletion is tracked by hand in
 * EntityStateTracker through IsDeleted, as on the cells. Cells linked to a row read and write
 * their Time through this row's grTime.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.GridInterfaces;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// IsReference = true lets the row and the cells in GridEmptyCells point back at each other in
    /// data-contract serialization without duplication or endless recursion.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "DorvolorMasterModel", Name = "GridRow")]
    public class GridRow : EntityObject, IGridRow
    {
        #region Factory Method

        /// <summary>
        /// Create a new GridRow object.
        /// </summary>
        /// <param name="grid">Initial value of the grid property.</param>
        /// <param name="grRowNumber">Initial value of the grRowNumber property.</param>
        public static GridRow CreateGridRow(global::System.Int32 grid, global::System.Int32 grRowNumber)
        {
            // Only the key and the row number are set here; grTime, grDisplayTime and grOnWeb stay
            // null.
            GridRow gridRow = new GridRow();
            gridRow.grid = grid;
            gridRow.grRowNumber = grRowNumber;
            return gridRow;
        }

        #endregion Factory Method

        #region Primitive Properties

        /// <summary>
        /// This is the key column. As with geid on the cell, the setter skips assignment and
        /// notification when the value is unchanged. IsDeleted uses a positive value here to choose
        /// between Modified and Added.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public global::System.Int32 grid
        {
            get
            {
                return _grid;
            }
            set
            {
                if (_grid != value)
                {
                    ReportPropertyChanging("grid");
                    _grid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("grid");
                }
            }
        }
        private global::System.Int32 _grid;

        /// <summary>
        /// This is nullable, and a GridEmptyCell linked to this row takes its Time from here when
        /// it has a value. The Time property below requires it to have a value.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.DateTime? grTime
        {
            get
            {
                return _grTime;
            }
            set
            {
                ReportPropertyChanging("grTime");
                _grTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("grTime");
            }
        }
        private Nullable<global::System.DateTime> _grTime;

        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String grDisplayTime
        {
            get
            {
                return _grDisplayTime;
            }
            set
            {
                ReportPropertyChanging("grDisplayTime");
                _grDisplayTime = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("grDisplayTime");
            }
        }
        private global::System.String _grDisplayTime;

        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Int32 grRowNumber
        {
            get
            {
                return _grRowNumber;
            }
            set
            {
                ReportPropertyChanging("grRowNumber");
                _grRowNumber = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("grRowNumber");
            }
        }
        private global::System.Int32 _grRowNumber;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public global::System.Byte? grOnWeb
        {
            get
            {
                return _grOnWeb;
            }
            set
            {
                ReportPropertyChanging("grOnWeb");
                _grOnWeb = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("grOnWeb");
            }
        }
        private Nullable<global::System.Byte> _grOnWeb;

        #endregion Primitive Properties
        #region Navigation Properties

        
        /// <summary>
        /// This is the collection end of the relationship whose other end is GridEmptyCell.GridRow,
        /// so adding a cell here links that cell to this row. The setter ignores null and keeps the
        /// current collection.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridEmptyCell_2__13", "GridEmptyCell")]
        public EntityCollection<GridEmptyCell> GridEmptyCells
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridEmptyCell>("DorvolorMasterModel.FK_GridEmptyCell_2__13", "GridEmptyCell");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridEmptyCell>("DorvolorMasterModel.FK_GridEmptyCell_2__13", "GridEmptyCell", value);
                }
            }
        }
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridRow_1__13", "GridTemplate")]
        public GridTemplate GridTemplate
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridRow_1__13", "GridTemplate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridRow_1__13", "GridTemplate").Value = value;
            }
        }
        [DataMember]
        [Browsable(false)]
        public EntityReference<GridTemplate> GridTemplateReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridRow_1__13", "GridTemplate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridRow_1__13", "GridTemplate", value);
                }
            }
        }
        #endregion Navigation Properties

        /// <summary>
        /// Only the time of day is read and written. The getter uses grTime.Value, which throws
        /// InvalidOperationException when grTime is null. The setter builds a DateTime on a fixed
        /// date from Hours, Minutes and Seconds, so days and milliseconds are dropped: a TimeSpan
        /// of 1 day 02:30:15.500 is stored with time of day 02:30:15. Negative components make the
        /// DateTime constructor throw.
        /// </summary>
        public TimeSpan Time
        {
            get { return grTime.Value.TimeOfDay; }
            set { grTime = new DateTime(2000, 01, 01, value.Hours, value.Minutes, value.Seconds); }
        }

        /// <summary>
        /// This is an unmapped payload of any type. It is sent with data-contract serialization and
        /// raises no change notification.
        /// </summary>
        private Object _content;

        [DataMember]
        public Object Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }

        /// <summary>
        /// This aliases grRowNumber, so change events carry only that name.
        /// </summary>
        public Int32 RowNumber
        {
            get
            {
                return grRowNumber;
            }
            set
            {
                grRowNumber = value;
            }
        }

        /// <summary>
        /// This is hand-kept state, separate from EF's EntityState. It starts as Unchanged, and in
        /// this class only IsDeleted changes it.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;
        [DataMember]
        public EntityState EntityStateTracker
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

        /// <summary>
        /// This stays null until a caller assigns a list.
        /// </summary>
        [DataMember]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        /// <summary>
        /// This counts every cell in the collection, including those whose EntityStateTracker is
        /// Deleted.
        /// </summary>
        public Int32 GridEntityCellsTotalCount
        {
            get
            {
                return GridEmptyCells.Count;
            }
        }

        /// <summary>
        /// This copies the collection and counts the cells not marked Deleted in
        /// EntityStateTracker. Example: with 5 cells of which 2 are marked deleted, the total is 5
        /// and the active count is 3.
        /// </summary>
        public Int32 GridEntityCellsActiveCount
        {
            get
            {
                return GridEmptyCells.ToList().FindAll(cell => cell.EntityStateTracker != EntityState.Deleted).Count;
            }
        }

        /// <summary>
        /// This is a lazy cast view, so each enumeration walks the live collection.
        /// </summary>
        public IEnumerable<IGridCell> GridEntityCellEnumerator
        {
            get
            {
                return GridEmptyCells.Cast<IGridCell>();
            }
        }

        /// <summary>
        /// Each call returns a fresh list copy, and changing that list does not change the
        /// collection.
        /// </summary>
        public List<IGridCell> GridEntityCellsList
        {
            get
            {
                return GridEntityCellEnumerator.ToList();
            }
        }

        /// <summary>
        /// This casts with as and has no type check, so an IGridCell that is not a GridEmptyCell is
        /// passed to Add as null. AddGridCell skips such cells instead.
        /// </summary>
        public void GridEntityCellsAdd(IGridCell cellToAdd)
        {
            GridEmptyCells.Add(cellToAdd as GridEmptyCell);
        }

        /// <summary>
        /// Removal works the same way; RemoveGridCell checks the type first.
        /// </summary>
        public void GridEntityCellsRemove(IGridCell cellToRemove)
        {
            GridEmptyCells.Remove(cellToRemove as GridEmptyCell);
        }

        /// <summary>
        /// Only a GridTemplate is accepted; any other value, null included, throws
        /// ArgumentException, so the link is cleared through GridTemplate.
        /// </summary>
        public IGridTemplateBase GridTemplateEntity
        {
            get
            {
                return GridTemplate;
            }
            set
            {
                if (value is GridTemplate)
                    GridTemplate = value as GridTemplate;
                else throw new ArgumentException();
            }
        }

        /// <summary>
        /// This is a read-only snapshot taken when read, so cells added or removed later do not
        /// show up in it.
        /// </summary>
        public ReadOnlyCollection<IGridCell> GridCells
        {
            get { return GridEmptyCells.Cast<IGridCell>().ToList().AsReadOnly(); }
        }

        /// <summary>
        /// This follows the same rule as GridEmptyCell.IsDeleted, keyed on grid. Undeleting a row
        /// with grid 0 makes it Added, and with a positive grid Modified; setting false on a row
        /// not marked deleted changes nothing.
        /// </summary>
        public Boolean IsDeleted
        {
            get { return EntityStateTracker == EntityState.Deleted; }
            set
            {
                if (value)
                    EntityStateTracker = EntityState.Deleted;
                else if (!value && EntityStateTracker == EntityState.Deleted)
                    EntityStateTracker = grid > 0 ? EntityState.Modified : EntityState.Added;
            }
        }
        
        /// <summary>
        /// Cells of any type other than GridEmptyCell are ignored without error.
        /// </summary>
        public void AddGridCell(IGridCell cell)
        {
            if (cell is GridEmptyCell)
                GridEmptyCells.Add(cell as GridEmptyCell);
        }

        public void RemoveGridCell(IGridCell cell)
        {
            if (cell is GridEmptyCell)
                GridEmptyCells.Remove(cell as GridEmptyCell);
        }
    }
}
