/*
 * Represents one cell of a grid as an Entity Framework entity that can be serialized as a data
 * contract. It maps the stored columns (key, class, row and column numbers, text, colours and
 * status) and three links, to an applied column, an applied row and an applied template. It also
 * exposes them through grid interface members. Most of those members forward to the mapped
 * properties, so a change made through either name lands in the same field and raises change
 * notifications. Extra values such as selection, mode, information text and a private deletion
 * tracker live only in the object and its serialized form, not in the mapped columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.GridInterfaces;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName = "DorvolorMasterModel", Name = "GridCell")]
    public class GridCell : EntityObject, IGridCell
    {
        #region Factory Method
        /// <summary>
        /// Backing state for Date, Time, TemplateId and IsNotDragDropTarget; none of these is a
        /// mapped column. Time and TemplateId fall back to these fields whenever no row or template
        /// is linked.
        /// </summary>
        private DateTime _date;
        private DateTime _time;
        private int _templateId;
        private bool _isNotDragDropTarget;

        /// <summary>
        /// Create a new GridCell object.
        /// </summary>
        public static GridCell CreateGridCell(int glid, int glClass, int glColumnNumber, int glRowNumber, int glForeColor, int glBackColor, short glStatus)
        {
            // Fills every non-nullable mapped column through its property setter, so each
            // assignment raises its changing/changed pair; glText stays null and no row, column or
            // template is linked.
            var gridCell = new GridCell();
            gridCell.glid = glid;
            gridCell.glClass = glClass;
            gridCell.glColumnNumber = glColumnNumber;
            gridCell.glRowNumber = glRowNumber;
            gridCell.glForeColor = glForeColor;
            gridCell.glBackColor = glBackColor;
            gridCell.glStatus = glStatus;
            return gridCell;
        }
        #endregion

        #region Primitive Properties

        /// <summary>
        /// Entity key. Unlike the other scalar setters, this one raises notifications and writes
        /// only when the new value differs from the current one, so assigning the same key again is
        /// a no-op.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public int glid
        {
            get
            {
                return _glid;
            }
            set
            {
                if (_glid != value)
                {
                    ReportPropertyChanging("glid");
                    _glid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("glid");
                }
            }
        }
        private int _glid;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int glClass
        {
            get
            {
                return _glClass;
            }
            set
            {
                // This and the other non-key scalar setters raise changing/changed on every
                // assignment, even when the value is unchanged.
                ReportPropertyChanging("glClass");
                _glClass = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("glClass");
            }
        }
        private int _glClass;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int glColumnNumber
        {
            get
            {
                return _glColumnNumber;
            }
            set
            {
                ReportPropertyChanging("glColumnNumber");
                _glColumnNumber = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("glColumnNumber");
            }
        }
        private int _glColumnNumber;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int glRowNumber
        {
            get
            {
                return _glRowNumber;
            }
            set
            {
                ReportPropertyChanging("glRowNumber");
                _glRowNumber = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("glRowNumber");
            }
        }
        private int _glRowNumber;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string glText
        {
            get
            {
                return _glText;
            }
            set
            {
                ReportPropertyChanging("glText");
                // The second argument marks the column as nullable, so a null text is stored as is
                // rather than rejected.
                _glText = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("glText");
            }
        }
        private string _glText;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int glForeColor
        {
            get
            {
                return _glForeColor;
            }
            set
            {
                ReportPropertyChanging("glForeColor");
                _glForeColor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("glForeColor");
            }
        }
        private int _glForeColor;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int glBackColor
        {
            get
            {
                return _glBackColor;
            }
            set
            {
                ReportPropertyChanging("glBackColor");
                _glBackColor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("glBackColor");
            }
        }
        private int _glBackColor;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public short glStatus
        {
            get
            {
                return _glStatus;
            }
            set
            {
                ReportPropertyChanging("glStatus");
                _glStatus = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("glStatus");
            }
        }
        private short _glStatus;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridCell_GridColumnApplied", "GridColumnApplied")]
        public GridColumnApplied GridColumnApplied
        {
            get
            {
                // Reads the related applied column through the relationship manager; the value is
                // null until a column is linked or loaded. The row and template properties below
                // follow the same pattern with their own relationship names.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridColumnApplied>("DorvolorMasterModel.FK_GridCell_GridColumnApplied", "GridColumnApplied").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridColumnApplied>("DorvolorMasterModel.FK_GridCell_GridColumnApplied", "GridColumnApplied").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<GridColumnApplied> GridColumnAppliedReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridColumnApplied>("DorvolorMasterModel.FK_GridCell_GridColumnApplied", "GridColumnApplied");
            }
            set
            {
                // Only a non-null reference object is attached; assigning null to this or the
                // other Reference properties is ignored and leaves the current link in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GridColumnApplied>("DorvolorMasterModel.FK_GridCell_GridColumnApplied", "GridColumnApplied", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridCell_GridRowApplied", "GridRowApplied")]
        public GridRowApplied GridRowApplied
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridRowApplied>("DorvolorMasterModel.FK_GridCell_GridRowApplied", "GridRowApplied").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridRowApplied>("DorvolorMasterModel.FK_GridCell_GridRowApplied", "GridRowApplied").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<GridRowApplied> GridRowAppliedReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridRowApplied>("DorvolorMasterModel.FK_GridCell_GridRowApplied", "GridRowApplied");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GridRowApplied>("DorvolorMasterModel.FK_GridCell_GridRowApplied", "GridRowApplied", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridCell_GridTemplateApplied", "GridTemplateApplied")]
        public GridTemplateApplied GridTemplateApplied
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplateApplied>("DorvolorMasterModel.FK_GridCell_GridTemplateApplied", "GridTemplateApplied").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplateApplied>("DorvolorMasterModel.FK_GridCell_GridTemplateApplied", "GridTemplateApplied").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<GridTemplateApplied> GridTemplateAppliedReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplateApplied>("DorvolorMasterModel.FK_GridCell_GridTemplateApplied", "GridTemplateApplied");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GridTemplateApplied>("DorvolorMasterModel.FK_GridCell_GridTemplateApplied", "GridTemplateApplied", value);
                }
            }
        }


        #endregion

        #region inherited interface members

        /// <summary>
        /// Plain auto-property with no change notification; it travels in the data contract but is
        /// not a mapped column.
        /// </summary>
        [DataMemberAttribute()]
        public bool IsSelected
        {
            get;
            set;
        }

        public int BackgroundColor
        {
            get
            {
                return glBackColor;
            }
            set
            {
                // The wrapper name is reported around the write, and the glBackColor setter
                // reports its own pair inside it. Subscribers therefore see both names, nested,
                // for one assignment; ForegroundColor, Text, ClassId and CellStatus work the same
                // way.
                ReportPropertyChanging("BackgroundColor");
                glBackColor = value;
                ReportPropertyChanged("BackgroundColor");
            }
        }
        public int ForegroundColor
        {
            get
            {
                return glForeColor;
            }
            set
            {
                ReportPropertyChanging("ForegroundColor");
                glForeColor = value;
                ReportPropertyChanged("ForegroundColor");
            }
        }

        public int Row
        {
            // Row and Column raise no notification under their own names; only the underlying
            // glRowNumber or glColumnNumber reports the change.
            get { return glRowNumber; }
            set { glRowNumber = value; }
        }

        public int Column
        {
            get { return glColumnNumber; }
            set { glColumnNumber = value; }
        }

        public string Text
        {
            get { return glText; }
            set
            {
                ReportPropertyChanging("Text");
                glText = value;
                ReportPropertyChanged("Text");
            }
        }

        [DataMemberAttribute()]
        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
            }
        }

        [DataMemberAttribute()]
        public DateTime Time
        {
            get
            {
                // With a row linked, the time lives on that row; the setter writes both the row
                // and the local field. For example, setting 10:00 while linked and then unlinking
                // leaves Time reading 10:00 from the local copy.
                if (GridRowApplied != null)
                    return GridRowApplied.graTime;
                return _time;
            }
            set
            {
                if (GridRowApplied != null)
                    GridRowApplied.graTime = value;
                _time = value;
            }
        }

        [DataMemberAttribute()]
        public int TemplateId
        {
            // Example: linked to a template whose gtaid is 5, setting 5 changes nothing; setting 7
            // unlinks the template and stores 7 locally, so the getter then returns 7. Without a
            // template, the value is simply stored.
            get
            {
                if (GridTemplateApplied != null)
                    return GridTemplateApplied.gtaid;
                return _templateId;
            }
            set
            {
                // With a template linked, a different value unlinks it and is kept locally; the
                // template's own key is never changed.
                if (GridTemplateApplied != null && GridTemplateApplied.gtaid != value)
                    GridTemplateApplied = null;
                if (GridTemplateApplied == null)
                    _templateId = value;
            }
        }

        public int ClassId
        {
            get
            {
                return glClass;
            }
            set
            {
                ReportPropertyChanging("ClassId");
                glClass = value;
                ReportPropertyChanged("ClassId");
            }
        }

        [DataMemberAttribute()]
        public bool IsNotDragDropTarget
        {
            get { return _isNotDragDropTarget; }
            set { _isNotDragDropTarget = value; }
        }

        [DataMemberAttribute()]
        public GridCellStatus CellStatus
        {
            // Plain cast of the stored short, with no range check; a stored status with no
            // matching enum member still comes back as that numeric value.
            get { return (GridCellStatus) glStatus; }
            set
            {
                ReportPropertyChanging("CellStatus");
                glStatus = (short)value;
                ReportPropertyChanged("CellStatus");
            }
        }

        /// <summary>
        /// A new cell starts in Edit mode and with empty information text; neither value is a
        /// mapped column.
        /// </summary>
        GridCellMode _cellMode = GridCellMode.Edit;
        [DataMemberAttribute()]
        public GridCellMode CellMode
        {
            get { return _cellMode; }
            set
            {
                ReportPropertyChanging("CellMode");
                _cellMode = value;
                ReportPropertyChanged("CellMode");
            }
        }

        string _informationText = string.Empty;
        [DataMemberAttribute()]
        public string InformationText
        {
            get { return _informationText; }
            set
            {
                ReportPropertyChanging("InformationText");
                _informationText = value;
                ReportPropertyChanged("InformationText");
            }
        }

        /// <summary>
        /// Deletion and change tracking kept by this class itself, starting at Unchanged. It is a
        /// separate field from the entity state that Entity Framework keeps for the object, and
        /// only IsDeleted and direct assignment change it.
        /// </summary>
        EntityState _entityState = EntityState.Unchanged;
        [DataMemberAttribute()]
        public EntityState EntityStateTracker
        {
            get { return _entityState; }
            set { _entityState = value; }
        }

        /// <summary>
        /// Null until a caller assigns a list; readers must handle null.
        /// </summary>
        [DataMemberAttribute()]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        #region Entity Interface Members

        public IGridColumn GridColumnEntity
        {
            get { return GridColumnApplied; }
            set
            {
                // The interface setters here and for row and template accept only the concrete
                // applied entity type. Any other implementation, and null, fails the type test and
                // throws ArgumentException, so a link cannot be cleared through these members.
                if (value is GridColumnApplied)
                {
                    GridColumnApplied = value as GridColumnApplied;
                }
                else throw new ArgumentException();
            }
        }

        public IGridRow GridRowEntity
        {
            get { return GridRowApplied; }
            set
            {
                if (value is GridRowApplied)
                {
                    GridRowApplied = value as GridRowApplied;
                }
                else throw new ArgumentException();
            }
        }

        public IGridTemplateBase GridTemplateEntity
        {
            get { return GridTemplateApplied; }
            set
            {
                if (value is GridTemplateApplied)
                {
                    GridTemplateApplied = value as GridTemplateApplied;
                }
                else throw new ArgumentException();
            }
        }

        public bool IsDeleted
        {
            get
            {
                // Reads only this class's own tracker, not the state Entity Framework holds.
                return EntityStateTracker == EntityState.Deleted;
            }
            set
            {
                // Setting true always marks Deleted. Setting false restores only a Deleted cell: a
                // positive key such as 12 means the row already exists, so it becomes Modified,
                // while a key of 0 becomes Added. Setting false on a cell that is not Deleted
                // leaves its state untouched.
                if (value)
                    EntityStateTracker = EntityState.Deleted;
                else
                {
                    if (!value && EntityStateTracker == EntityState.Deleted)
                        EntityStateTracker = glid > 0 ? EntityState.Modified : EntityState.Added;
                }
            }
        }

        #endregion

        #endregion

    }
}
