/*
 * Adds convenience members to the grid-column entity on top of its change-tracked properties. A
 * read-only snapshot of the cells, flags for whether each nullable foreign key is set, and int
 * wrappers that treat 0 as "no value" let callers avoid working with the nullable keys directly. A
 * deleted flag handles the two cases differently: a column not yet saved is only detached from its
 * template, while a saved one is marked Deleted in its tracker. Cells go in and out through
 * methods that accept only the one cell type the column stores.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Dorvolor.DataTypes.GridInterfaces;
    using System.Diagnostics.CodeAnalysis;
    using Dorvolor.DataTypes.DataClasses;



    public partial class GridColumn
    {
        #region Properties
        /// <summary>
        /// Builds a new list from GridEmptyCells on each read, so the result is a snapshot: later
        /// additions or removals on GridEmptyCells do not show up in an already returned
        /// collection, and callers must use AddGridCell/RemoveGridCell to change it.
        /// </summary>
        public ReadOnlyCollection<IGridCell> GridCells
        {
            get { return GridEmptyCells.Cast<IGridCell>().ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Each filter flag is true only while its nullable key has a value; because the int
        /// wrappers below store 0 as null, assigning 0 through them turns the matching flag off.
        /// </summary>
        public bool IsAssistantFiltered
        {
            get { return AsstId.HasValue; }
        }

        public bool IsChairGroupFiltered
        {
            get { return ChairGroupId.HasValue; }
        }

        public bool IsOfficeFiltered
        {
            get { return OffId.HasValue; }
        }

        public bool IsOrthodontistFiltered
        {
            get { return OrthodontistId.HasValue; }
        }


        /// <summary>
        /// Created on first read and not marked as a data member, so notes are neither serialized
        /// nor seen by the change tracker.
        /// </summary>
        public List<GridNote> Notes { get { return _notes ?? (_notes = new List<GridNote>()); } }
        private List<GridNote> _notes = null;


        /// <summary>
        /// Alias for Name. Setting it always raises "ColumnTitle" and marks the entity Modified
        /// (unless Added or Deleted), even when the title is unchanged; "Name" is raised only when
        /// the value actually differs.
        /// </summary>
        public string ColumnTitle
        {
            get { return Name; }
            set
            {
                Name = value;
                OnPropertyChanged("ColumnTitle");
            }
        }

        /// <summary>
        /// Specifies that this entity is to be deleted when saved.
        /// </summary>
        public bool IsDeleted
        {
            // True either for an unsaved column that was soft-deleted through the override below,
            // or for any column whose tracker state is Deleted.
            get { return _isDeletedOverride || ChangeTracker.State == ObjectState.Deleted; }
            set
            {
                // An Added column has nothing stored yet, so it is not marked Deleted; instead it
                // is detached from its template (FixupGridTemplate removes it from the template's
                // GridColumns and clears TemplateId) and the template is kept so the deletion can
                // be undone.
                if (value && ChangeTracker.State == ObjectState.Added)
                {
                    _templateBeforeDelete = GridTemplate;
                    GridTemplate = null;
                    _isDeletedOverride = true;
                }
                else if (value)
                {
                    // Setting Deleted on the tracker is what HandleObjectStateChanging watches
                    // for; if the tracker raises ObjectStateChanging here, that handler clears all
                    // navigation properties.
                    ChangeTracker.State = ObjectState.Deleted;
                }
                else if (_isDeletedOverride)
                {
                    // Undo of the Added-column case: restoring GridTemplate runs FixupGridTemplate
                    // again, which re-adds this column to the template's GridColumns and copies
                    // the template Id back into TemplateId.
                    _isDeletedOverride = false;
                    GridTemplate = _templateBeforeDelete;
                    _templateBeforeDelete = null;
                }
                else if (!value && ChangeTracker.State == ObjectState.Deleted)
                {
                    // Id > 0 is taken as "already stored", so e.g. Id 12 becomes Modified while Id
                    // 0 goes back to Added.
                    ChangeTracker.State = Id > 0 ? ObjectState.Modified : ObjectState.Added;
                }
                // Raised on every assignment, including false when nothing was deleted;
                // OnPropertyChanged also marks an Unchanged or Modified entity as Modified.
                OnPropertyChanged("IsDeleted");
            }
        }
        private bool _isDeletedOverride = false;
        private GridTemplate _templateBeforeDelete = null;

        /// <summary>
        /// Maps the nullable AsstId to an int: null reads as 0 and writing 0 stores null. For
        /// example AssistantId = 5 sets AsstId to 5, and if a loaded Assistant has a different Id
        /// the AsstId setter drops that reference.
        /// </summary>
        public int AssistantId
        {
            get { return AsstId ?? 0; }
            set
            {
                AsstId = value != 0 ? value : (int?)null;
                OnPropertyChanged("AssistantId");
            }
        }


        /// <summary>
        /// Specifies the group to which the column belongs
        /// </summary>
        public int ColumnGroup
        {
            // Same 0-means-null mapping over ChairGroupId; a mismatched loaded ChairGroup is
            // dropped by the ChairGroupId setter.
            get { return ChairGroupId ?? 0; }
            set
            {
                ChairGroupId = value != 0 ? value : (int?)null;
                OnPropertyChanged("ColumnGroup");
            }
        }

        public int DoctorId                                                                                                                                                                                            
        {
            // Same 0-means-null mapping over OrthodontistId.
            get { return OrthodontistId ?? 0; }
            set
            {
                OrthodontistId = value != 0 ? value : (int?)null;
                OnPropertyChanged("DoctorId");
            }
        }

        public int OfficeId
        {
            // Same 0-means-null mapping over OffId.
            get { return OffId ?? 0; }
            set
            {
                OffId = value != 0 ? value : (int?)null;
                OnPropertyChanged("OfficeId");
            }
        }
        #endregion


        /// <summary>
        /// Sets the Date value
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Adds the specified item (IGridCell supported types only) to their Associated collections
        /// </summary>
        /// <param name="cell"></param>
        public void AddGridCell(IGridCell cell)
        {
            // Only GridEmptyCell instances are stored; any other IGridCell is silently ignored.
            // Adding to GridEmptyCells fires FixupGridEmptyCells, which sets the cell's GridColumn
            // to this column and records the addition when tracking is on.
            if ((cell as GridEmptyCell) != null)
            {
                this.GridEmptyCells.Add(cell as GridEmptyCell);
            }
        }

        /// <summary>
        /// Removes the item (IGridCell supported types only) from their Associated collections
        /// </summary>
        /// <param name="cell"></param>
        public void RemoveGridCell(IGridCell cell)
        {
            if ((cell as GridEmptyCell) != null)
            {
                // Removal also goes through FixupGridEmptyCells, which clears the cell's
                // back-reference only if it still points at this column.
                this.GridEmptyCells.Remove(cell as GridEmptyCell);
            }
        }
    }
}
