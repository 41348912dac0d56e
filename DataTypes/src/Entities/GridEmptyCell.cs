/*
 * Represents one grid cell as an Entity Framework entity: the mapped scalar columns hold position,
 * text, colors, icon, status and class, and three references tie the cell to a GridColumn, a
 * GridRow and a GridTemplate. Each mapped setter wraps its write in ReportPropertyChanging and
 * ReportPropertyChanged so the EF change tracker and bound views see it. A layer of unmapped
 * helper properties implements IGridCell on top of these columns. Some helpers alias a mapped
 * column under a neutral name, some supply defaults, and some defer to a linked row or template
 * before falling back to a local field. Deletion and newness are tracked by hand in
 * EntityStateTracker, separate from EF's own state, and IsDeleted is the way to flip it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Windows.Media;
using System.Xml.Serialization;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.GridInterfaces;
using Dorvolor.DataTypes.Helpers;
using System.Collections.Generic;
namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// IsReference = true makes the data-contract serializer keep object identity, so the cell, its
    /// row and the row's cell collection can refer to each other without being written twice or
    /// looping.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "DorvolorMasterModel", Name = "GridEmptyCell")]
    [DataContract(IsReference = true)]
    public class GridEmptyCell : EntityObject, IGridCell
    {
        #region Factory Method

        /// <summary>
        /// Create a new GridEmptyCell object.
        /// </summary>
        /// <param name="geid">Initial value of the geid property.</param>
        /// <param name="geRowNumber">Initial value of the geRowNumber property.</param>
        /// <param name="geColumnNumber">Initial value of the geColumnNumber property.</param>
        /// <param name="geEmptyStatus">Initial value of the geEmptyStatus property.</param>
        /// <param name="geEmptyClass">Initial value of the geEmptyClass property.</param>
        public static GridEmptyCell CreateGridEmptyCell(global::System.Int32 geid, global::System.Int32 geRowNumber, global::System.Int32 geColumnNumber, global::System.Int16 geEmptyStatus, global::System.Int32 geEmptyClass)
        {
            // Only the non-nullable columns are set here. Text, colors, icon and doctor time start
            // as null, and the helper fields keep their initializers, such as CellMode Normal and
            // EntityStateTracker Unchanged.
            GridEmptyCell gridemptycell = new GridEmptyCell();
            gridemptycell.geid = geid;
            gridemptycell.geRowNumber = geRowNumber;
            gridemptycell.geColumnNumber = geColumnNumber;
            gridemptycell.geEmptyStatus = geEmptyStatus;
            gridemptycell.geEmptyClass = geEmptyClass;
            return gridemptycell;
        }

        #endregion Factory Method

        #region Primitive Properties

        /// <summary>
        /// This is the key column, and its setter is the only one in the class that compares first:
        /// assigning the current id again stores nothing and raises no change events.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public global::System.Int32 geid
        {
            get
            {
                return _geid;
            }
            set
            {
                if (_geid != value)
                {
                    ReportPropertyChanging("geid");
                    _geid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("geid");
                }
            }
        }
        private global::System.Int32 _geid;

        /// <summary>
        /// Row reads and writes this value, so notifications for it carry only the name
        /// geRowNumber.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public global::System.Int32 geRowNumber
        {
            get
            {
                return _geRowNumber;
            }
            set
            {
                ReportPropertyChanging("geRowNumber");
                _geRowNumber = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("geRowNumber");
            }
        }
        private global::System.Int32 _geRowNumber;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public global::System.Int32 geColumnNumber
        {
            get
            {
                return _geColumnNumber;
            }
            set
            {
                ReportPropertyChanging("geColumnNumber");
                _geColumnNumber = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("geColumnNumber");
            }
        }
        private global::System.Int32 _geColumnNumber;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public global::System.String geEmptyText
        {
            get
            {
                return _geEmptyText;
            }
            set
            {
                ReportPropertyChanging("geEmptyText");
                // The second argument allows null, which matches IsNullable = true, so clearing
                // the text stores null instead of failing.
                _geEmptyText = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("geEmptyText");
            }
        }
        private global::System.String _geEmptyText;

        /// <summary>
        /// Null means no color has been chosen, and ForegroundColor then reports black.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<global::System.Int32> geEmptyForeColor
        {
            get
            {
                return _geEmptyForeColor;
            }
            set
            {
                ReportPropertyChanging("geEmptyForeColor");
                _geEmptyForeColor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("geEmptyForeColor");
            }
        }
        private Nullable<global::System.Int32> _geEmptyForeColor;

        
        
        /// <summary>
        /// Null means no color has been chosen, and BackgroundColor then reports white.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<global::System.Int32> geEmptyBackColor
        {
            get
            {
                return _geEmptyBackColor;
            }
            set
            {
                ReportPropertyChanging("geEmptyBackColor");
                _geEmptyBackColor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("geEmptyBackColor");
            }
        }
        private Nullable<global::System.Int32> _geEmptyBackColor;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<global::System.Int16> geEmptyIcon
        {
            get
            {
                return _geEmptyIcon;
            }
            set
            {
                ReportPropertyChanging("geEmptyIcon");
                _geEmptyIcon = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("geEmptyIcon");
            }
        }
        private Nullable<global::System.Int16> _geEmptyIcon;

        /// <summary>
        /// The value is stored as a short and exposed as GridCellStatus through CellStatus, which
        /// casts in both directions.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public global::System.Int16 geEmptyStatus
        {
            get
            {
                return _geEmptyStatus;
            }
            set
            {
                ReportPropertyChanging("geEmptyStatus");
                _geEmptyStatus = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("geEmptyStatus");
            }
        }
        private global::System.Int16 _geEmptyStatus;

        /// <summary>
        /// ClassId exposes this value under a second name.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public global::System.Int32 geEmptyClass
        {
            get
            {
                return _geEmptyClass;
            }
            set
            {
                ReportPropertyChanging("geEmptyClass");
                _geEmptyClass = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("geEmptyClass");
            }
        }
        private global::System.Int32 _geEmptyClass;

        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public global::System.Int16? geDoctorTime
        {
            get
            {
                return _geDoctorTime;
            }
            set
            {
                ReportPropertyChanging("geDoctorTime");
                _geDoctorTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("geDoctorTime");
            }
        }
        private Nullable<global::System.Int16> _geDoctorTime;

        #endregion Primitive Properties

        #region Navigation Properties

        /// <summary>
        /// The reference is resolved through the EF RelationshipManager by relationship name. The
        /// getter yields null when no GridColumn is related or loaded, and assigning null removes
        /// the relationship. XmlIgnore and SoapIgnore leave it out of XML and SOAP serialization,
        /// while DataMember keeps it in data-contract serialization.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridEmptyCell_1__13", "GridColumn")]
        public GridColumn GridColumn
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridColumn>("DorvolorMasterModel.FK_GridEmptyCell_1__13", "GridColumn").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridColumn>("DorvolorMasterModel.FK_GridEmptyCell_1__13", "GridColumn").Value = value;
            }
        }
        /// <summary>
        /// This gives direct access to the EntityReference itself, for example for Load or
        /// EntityKey. The setter initializes the reference only when given a non-null value, so
        /// null is ignored and the current reference stays.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public EntityReference<GridColumn> GridColumnReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridColumn>("DorvolorMasterModel.FK_GridEmptyCell_1__13", "GridColumn");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GridColumn>("DorvolorMasterModel.FK_GridEmptyCell_1__13", "GridColumn", value);
                }
            }
        }
        /// <summary>
        /// This follows the same pattern as GridColumn, for the row that owns the cell. The other
        /// end of this relationship is GridRow.GridEmptyCells, so setting either end updates the
        /// other through the RelationshipManager.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridEmptyCell_2__13", "GridRow")]
        public GridRow GridRow
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridRow>("DorvolorMasterModel.FK_GridEmptyCell_2__13", "GridRow").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridRow>("DorvolorMasterModel.FK_GridEmptyCell_2__13", "GridRow").Value = value;
            }
        }
        [DataMember]
        [Browsable(false)]
        public EntityReference<GridRow> GridRowReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridRow>("DorvolorMasterModel.FK_GridEmptyCell_2__13", "GridRow");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GridRow>("DorvolorMasterModel.FK_GridEmptyCell_2__13", "GridRow", value);
                }
            }
        }

        /// <summary>
        /// This follows the same pattern for the template. TemplateId falls back to a local id
        /// whenever this reference is null.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridEmptyCell_3__13", "GridTemplate")]
        public GridTemplate GridTemplate
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridEmptyCell_3__13", "GridTemplate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridEmptyCell_3__13", "GridTemplate").Value = value;
            }
        }
        [DataMember]
        [Browsable(false)]
        public EntityReference<GridTemplate> GridTemplateReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridEmptyCell_3__13", "GridTemplate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GridTemplate>("DorvolorMasterModel.FK_GridEmptyCell_3__13", "GridTemplate", value);
                }
            }
        }
        #endregion Navigation Properties

        #region Helper properties

        /// <summary>
        /// This is unmapped state, and its setter raises no change notification.
        /// </summary>
        private bool _isSelected;

        [DataMember]
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
            }
        }

        /// <summary>
        /// The getter returns the stored color as an int, or white converted by
        /// VPConverters.GetIntFromColor when none is stored. The setter always stores a non-null
        /// value, so once set, the white default no longer appears. Events nest in this order:
        /// BackgroundColor changing, geEmptyBackColor changing and changed, then BackgroundColor
        /// changed.
        /// </summary>
        public Int32 BackgroundColor
        {
            get
            {
                if (geEmptyBackColor == null)
                    return VPConverters.GetIntFromColor(Colors.White);
                return (Int32)geEmptyBackColor;
            }
            set
            {
                ReportPropertyChanging("BackgroundColor");
                geEmptyBackColor = (Int32?)value;
                ReportPropertyChanged("BackgroundColor");
            }
        }

        /// <summary>
        /// This mirrors BackgroundColor for the text color, with black as the default when
        /// geEmptyForeColor is null.
        /// </summary>
        public Int32 ForegroundColor
        {
            get
            {
                if (geEmptyForeColor == null)
                    return VPConverters.GetIntFromColor(Colors.Black);
                return (Int32)geEmptyForeColor;
            }
            set
            {
                ReportPropertyChanging("ForegroundColor");
                geEmptyForeColor = (Int32?)value;
                ReportPropertyChanged("ForegroundColor");
            }
        }
        /// <summary>
        /// Row and Column alias the mapped row and column numbers. They raise only the geRowNumber
        /// and geColumnNumber notifications, none named Row or Column.
        /// </summary>
        public Int32 Row { get { return geRowNumber; } set { geRowNumber = value; } }

        public Int32 Column { get { return geColumnNumber; } set { geColumnNumber = value; } }

        /// <summary>
        /// This aliases geEmptyText and raises change events under both names.
        /// </summary>
        public String Text { get { return geEmptyText; } set { ReportPropertyChanging("Text"); geEmptyText = value; ReportPropertyChanged("Text"); } }
        
        /// <summary>
        /// Date is not mapped to a column. It travels only through data-contract serialization and
        /// raises no change notification.
        /// </summary>
        private DateTime _date;
        [DataMember]
        public DateTime Date { get { return _date; } set { _date = value; } }

        private DateTime _time;
        [DataMember]
        public DateTime Time
        {
            get
            {
                // When a row is linked and has a time, the time comes from that row, and the local
                // _time is the fallback for an unlinked cell or a row with a null grTime.
                return GridRow != null && GridRow.grTime.HasValue ? GridRow.grTime.Value : _time;
            }
            // With a row linked, the value goes to the row's grTime and _time keeps its old value,
            // so after the row is unlinked the getter returns that older local time again.
            // Example: _time holds 08:00 and a linked row is set to 09:30; once GridRow is
            // cleared, Time reads 08:00.
            set
            {
                if (GridRow != null)
                    GridRow.grTime = value;
                else
                    _time = value;
            }
        }
        private Int32 _templateId;
        [DataMember]
        public Int32 TemplateId
        {
            get
            {
                // When a template is linked, setting a different TemplateId unlinks it and keeps
                // the new id locally; the template's own key is never changed.
                return GridTemplate != null ? GridTemplate.gtid : _templateId;
            }
            set
            {
                // Example: a linked template has gtid 7. Setting 7 changes nothing, while setting
                // 9 clears GridTemplate and stores 9 in _templateId, so the getter then returns 9.
                if (GridTemplate != null && GridTemplate.gtid != value)
                    GridTemplate = null;
                if (GridTemplate == null)
                    _templateId = value;
            }
        }

        /// <summary>
        /// This aliases geEmptyClass and raises change events under both names.
        /// </summary>
        public Int32 ClassId { get { return geEmptyClass; } set { ReportPropertyChanging("ClassId"); geEmptyClass = value; ReportPropertyChanged("ClassId"); } }

        /// <summary>
        /// Like IsSelected, this is an unmapped flag with no change notification.
        /// </summary>
        private bool _isNotDragDropTarget;
        [DataMember]
        public bool IsNotDragDropTarget
        {
            get
            {
                return _isNotDragDropTarget;
            }
            set
            {
                _isNotDragDropTarget = value;
            }
        }

        /// <summary>
        /// The stored short is cast to the enum and back. A stored number with no matching
        /// GridCellStatus member still casts without error and comes back as that number.
        /// </summary>
        public GridCellStatus CellStatus
        {
            get
            {
                return (GridCellStatus)geEmptyStatus;
            }
            set
            {
                ReportPropertyChanging("CellStatus");
                geEmptyStatus = (Int16)value;
                ReportPropertyChanged("CellStatus");
            }
        }

        /// <summary>
        /// This is unmapped and starts as Normal.
        /// </summary>
        private GridCellMode _cellMode = GridCellMode.Normal;
        [DataMember]
        public GridCellMode CellMode
        {
            get
            {
                return _cellMode;
            }
            set
            {
                ReportPropertyChanging("CellMode");
                _cellMode = value;
                ReportPropertyChanged("CellMode");
            }
        }

        /// <summary>
        /// This is unmapped and starts as an empty string, not null.
        /// </summary>
        private String _informationText = String.Empty;
        [DataMember]
        public String InformationText
        {
            get
            {
                return _informationText;
            }
            set
            {
                ReportPropertyChanging("InformationText");
                _informationText = value;
                ReportPropertyChanged("InformationText");
            }
        }

        /// <summary>
        /// This is hand-kept state, independent of EF's own EntityState on the object. It starts as
        /// Unchanged, and in this class only IsDeleted changes it; none of the mapped setters touch
        /// it.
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
        /// This is not initialized here, so it stays null until a caller assigns a list.
        /// </summary>
        [DataMember]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        /// <summary>
        /// This is the interface view of GridColumn. The setter accepts only a GridColumn: any
        /// other IGridColumn, and null as well, throws ArgumentException, so a relation must be
        /// cleared through GridColumn directly.
        /// </summary>
        public IGridColumn GridColumnEntity
        {
            get
            {
                return GridColumn;
            }
            set
            {
                if (value is GridColumn)
                    GridColumn = value as GridColumn;
                else throw new ArgumentException();
            }
        }

        /// <summary>
        /// This works like GridColumnEntity for the row: null or a non-GridRow value throws
        /// ArgumentException.
        /// </summary>
        public IGridRow GridRowEntity
        {
            get
            {
                return GridRow;
            }
            set
            {
                if (value is GridRow)
                    GridRow = value as GridRow;
                else throw new ArgumentException();
            }
        }

        /// <summary>
        /// This works like GridColumnEntity for the template: null or a non-GridTemplate value
        /// throws ArgumentException.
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
        /// Setting true marks the cell Deleted. Setting false acts only on a cell currently marked
        /// Deleted and restores Modified when geid &gt; 0, or Added otherwise. Example: a cell with
        /// geid 0 that is deleted and then undeleted becomes Added, and with geid 42 it becomes
        /// Modified. Setting false on a cell in any other state leaves it unchanged.
        /// </summary>
        public Boolean IsDeleted
        {
            get { return EntityStateTracker == EntityState.Deleted; }
            set
            {
                if (value)
                    EntityStateTracker = EntityState.Deleted;
                else if (!value && EntityStateTracker == EntityState.Deleted)
                    EntityStateTracker = geid > 0 ? EntityState.Modified : EntityState.Added;
            }
        }
        #endregion Helper properties
    }
}
