/*
 * Defines GridTemplate as an Entity Framework EntityObject mapped to the GridTemplate type of
 * DorvolorMasterModel, with fourteen scalar properties and five related collections. Every scalar
 * setter runs the same sequence: a partial Changing hook with the new value,
 * ReportPropertyChanging, SetValidValue into the backing field, ReportPropertyChanged, then a
 * partial Changed hook, so the change tracker and property-change listeners see each write. gtid
 * is the entity key and is the one setter that returns early when the value is equal. The
 * navigation properties hand out collections owned by the entity's RelationshipManager, looked up
 * by relationship name and role.
 */
namespace Dorvolor.DataTypes.Entities 
{
    #region usings
    using System;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    #endregion


    ///<summary>
    ///No Metadata Documentation available.
    ///</summary>
    [DataContract(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="GridTemplate")]
    public partial class GridTemplate : EntityObject, Dorvolor.DataTypes.GridInterfaces.IGridTemplateBase
    {
        /// <summary>
        /// Create a new GridTemplate object.
        /// </summary>
        /// <param name="gtid">Initial value of the gtid property.</param>
        /// <param name="gtName">Initial value of the gtName property.</param>
        /// <param name="gtInterval">Initial value of the gtInterval property.</param>
        /// <param name="gtInactive">Initial value of the gtInactive property.</param>
        /// <param name="gtDoctorHours">Initial value of the gtDoctorHours property.</param>
        /// <param name="gtStaffHours">Initial value of the gtStaffHours property.</param>
        /// <param name="gtWorkHours">Initial value of the gtWorkHours property.</param>
        /// <param name="gtLowVolumePercentThreshold">Initial value of the gtLowVolumePercentThreshold property.</param>
        /// <param name="gtLowVolumeAppointmentThreshold">Initial value of the gtLowVolumeAppointmentThreshold property.</param>
        /// <param name="gtMediumVolumePercentThreshold">Initial value of the gtMediumVolumePercentThreshold property.</param>
        /// <param name="gtMediumVolumeAppointmentThreshold">Initial value of the gtMediumVolumeAppointmentThreshold property.</param>
        public static GridTemplate CreateGridTemplate(int gtid, string gtName, short gtInterval, int gtInactive, int gtDoctorHours, int gtStaffHours, int gtWorkHours, double gtLowVolumePercentThreshold, int gtLowVolumeAppointmentThreshold, double gtMediumVolumePercentThreshold, int gtMediumVolumeAppointmentThreshold)
        {
            // Fills the eleven non-nullable properties through their setters, so each assignment
            // raises the same hooks and notifications as a later edit would. gtMaxAppts,
            // gtNumOfCharacters and gtTemplateColor are left null. A null gtName makes this call
            // throw, because its setter rejects null.
            return new GridTemplate
             {
                gtid = gtid, 
                gtName = gtName, 
                gtInterval = gtInterval, 
                gtInactive = gtInactive, 
                gtDoctorHours = gtDoctorHours, 
                gtStaffHours = gtStaffHours, 
                gtWorkHours = gtWorkHours, 
                gtLowVolumePercentThreshold = gtLowVolumePercentThreshold, 
                gtLowVolumeAppointmentThreshold = gtLowVolumeAppointmentThreshold, 
                gtMediumVolumePercentThreshold = gtMediumVolumePercentThreshold, 
                gtMediumVolumeAppointmentThreshold = gtMediumVolumeAppointmentThreshold, 
            };
        }
        #region Primitive Properties
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public int gtid
        {
            get
            {
                // The entity key; TemplateId returns it.
                return _gtid;
            }
            set
            {
                // Returns early on an equal value, so reassigning the current key raises no hooks
                // or notifications; the other setters have no such check.
                if (_gtid != value)
                {
                    // The Changing hook sees the new value while the field still holds the old
                    // one.
                    OngtidChanging(value);
                    ReportPropertyChanging("gtid");
                    // SetValidValue returns a value-type argument unchanged; only the string
                    // overload below performs a check.
                    _gtid = StructuralObject.SetValidValue(value);
                    // ReportPropertyChanged comes after the field write, so listeners read the new
                    // value.
                    ReportPropertyChanged("gtid");
                    // The Changed hook runs last, after listeners have been told.
                    OngtidChanged();
                }
            }
        }
        private int _gtid;
        /// <summary>
        /// Partial hooks with no body in this file; if no part of GridTemplate implements them, C#
        /// removes their calls, leaving only the notifications.
        /// </summary>
        partial void OngtidChanging(int value);
        partial void OngtidChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string gtName
        {
            get
            {
                // Read by TemplateName and by DescriptionAndStatus, which formats it ahead of the
                // Active or Inactive text.
                return _gtName;
            }
            set
            {
                OngtNameChanging(value);
                ReportPropertyChanging("gtName");
                // The false argument marks the value as required, so null throws a
                // ConstraintException after ReportPropertyChanging has run but before the field
                // changes.
                _gtName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("gtName");
                OngtNameChanged();
            }
        }
        private string _gtName;
        partial void OngtNameChanging(string value);
        partial void OngtNameChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> gtMaxAppts
        {
            get
            {
                // Nullable and absent from CreateGridTemplate, so it is null on a new object until
                // assigned.
                return _gtMaxAppts;
            }
            set
            {
                // Notifies on every assignment, the same value included; the setters below behave
                // the same way.
                OngtMaxApptsChanging(value);
                ReportPropertyChanging("gtMaxAppts");
                // For Nullable<int>, SetValidValue keeps null as null.
                _gtMaxAppts = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtMaxAppts");
                OngtMaxApptsChanged();
            }
        }
        private Nullable<int> _gtMaxAppts;
        partial void OngtMaxApptsChanging(Nullable<int> value);
        partial void OngtMaxApptsChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public short gtInterval
        {
            get
            {
                // GenerateTimeRanges converts it with TimeSpan.FromMinutes, and TimeUnits exposes
                // it as an int.
                return _gtInterval;
            }
            set
            {
                OngtIntervalChanging(value);
                ReportPropertyChanging("gtInterval");
                // Stored as short, the type that TimeUnits narrows its int argument to.
                _gtInterval = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtInterval");
                OngtIntervalChanged();
            }
        }
        private short _gtInterval;
        partial void OngtIntervalChanging(short value);
        partial void OngtIntervalChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public int gtInactive
        {
            get
            {
                // DescriptionAndStatus treats only 0 as active, and IsInactive treats only 1 as
                // inactive; the setter accepts any int.
                return _gtInactive;
            }
            set
            {
                OngtInactiveChanging(value);
                ReportPropertyChanging("gtInactive");
                // The value stays an int here; IsInactive is where it is mapped to a bool.
                _gtInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtInactive");
                OngtInactiveChanged();
            }
        }
        private int _gtInactive;
        partial void OngtInactiveChanging(int value);
        partial void OngtInactiveChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> gtNumOfCharacters
        {
            get
            {
                // Nullable like gtMaxAppts, and likewise left null by the factory.
                return _gtNumOfCharacters;
            }
            set
            {
                OngtNumOfCharactersChanging(value);
                ReportPropertyChanging("gtNumOfCharacters");
                _gtNumOfCharacters = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtNumOfCharacters");
                OngtNumOfCharactersChanged();
            }
        }
        private Nullable<int> _gtNumOfCharacters;
        partial void OngtNumOfCharactersChanging(Nullable<int> value);
        partial void OngtNumOfCharactersChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public int gtDoctorHours
        {
            get
            {
                // gtDoctorHours, gtStaffHours and gtWorkHours are required ints filled by
                // CreateGridTemplate; their setters store any value, zero or negative included.
                return _gtDoctorHours;
            }
            set
            {
                // The Changing hook receives the incoming value before any notification is raised.
                OngtDoctorHoursChanging(value);
                ReportPropertyChanging("gtDoctorHours");
                _gtDoctorHours = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtDoctorHours");
                OngtDoctorHoursChanged();
            }
        }
        private int _gtDoctorHours;
        partial void OngtDoctorHoursChanging(int value);
        partial void OngtDoctorHoursChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public int gtStaffHours
        {
            get
            {
                return _gtStaffHours;
            }
            set
            {
                OngtStaffHoursChanging(value);
                ReportPropertyChanging("gtStaffHours");
                _gtStaffHours = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtStaffHours");
                OngtStaffHoursChanged();
            }
        }
        /// <summary>
        /// Like every int field here, this starts at 0 when GridTemplate is created with new rather
        /// than through CreateGridTemplate.
        /// </summary>
        private int _gtStaffHours;
        partial void OngtStaffHoursChanging(int value);
        partial void OngtStaffHoursChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public int gtWorkHours
        {
            get
            {
                // Stored independently of gtDoctorHours and gtStaffHours; no setter compares the
                // three.
                return _gtWorkHours;
            }
            set
            {
                OngtWorkHoursChanging(value);
                ReportPropertyChanging("gtWorkHours");
                _gtWorkHours = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtWorkHours");
                OngtWorkHoursChanged();
            }
        }
        private int _gtWorkHours;
        partial void OngtWorkHoursChanging(int value);
        partial void OngtWorkHoursChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> gtTemplateColor
        {
            get
            {
                // Read and written through TemplateColor; null passes through SetValidValue
                // unchanged, and the factory leaves it null.
                return _gtTemplateColor;
            }
            set
            {
                OngtTemplateColorChanging(value);
                ReportPropertyChanging("gtTemplateColor");
                _gtTemplateColor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtTemplateColor");
                OngtTemplateColorChanged();
            }
        }
        private Nullable<int> _gtTemplateColor;
        partial void OngtTemplateColorChanging(Nullable<int> value);
        partial void OngtTemplateColorChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public double gtLowVolumePercentThreshold
        {
            get
            {
                // The two percent thresholds are doubles and the two appointment thresholds are
                // ints, all required by the factory; SetValidValue passes NaN or infinity through
                // unchanged.
                return _gtLowVolumePercentThreshold;
            }
            set
            {
                OngtLowVolumePercentThresholdChanging(value);
                ReportPropertyChanging("gtLowVolumePercentThreshold");
                _gtLowVolumePercentThreshold = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtLowVolumePercentThreshold");
                OngtLowVolumePercentThresholdChanged();
            }
        }
        private double _gtLowVolumePercentThreshold;
        partial void OngtLowVolumePercentThresholdChanging(double value);
        partial void OngtLowVolumePercentThresholdChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public int gtLowVolumeAppointmentThreshold
        {
            get
            {
                // Stored as given, with no comparison to the medium threshold.
                return _gtLowVolumeAppointmentThreshold;
            }
            set
            {
                OngtLowVolumeAppointmentThresholdChanging(value);
                ReportPropertyChanging("gtLowVolumeAppointmentThreshold");
                _gtLowVolumeAppointmentThreshold = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtLowVolumeAppointmentThreshold");
                OngtLowVolumeAppointmentThresholdChanged();
            }
        }
        /// <summary>
        /// Double fields start at 0.0 and int fields at 0 unless the factory or a setter assigns
        /// them.
        /// </summary>
        private int _gtLowVolumeAppointmentThreshold;
        partial void OngtLowVolumeAppointmentThresholdChanging(int value);
        partial void OngtLowVolumeAppointmentThresholdChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public double gtMediumVolumePercentThreshold
        {
            get
            {
                // No check ties it to gtLowVolumePercentThreshold, so medium may be set below low.
                return _gtMediumVolumePercentThreshold;
            }
            set
            {
                OngtMediumVolumePercentThresholdChanging(value);
                ReportPropertyChanging("gtMediumVolumePercentThreshold");
                _gtMediumVolumePercentThreshold = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtMediumVolumePercentThreshold");
                OngtMediumVolumePercentThresholdChanged();
            }
        }
        private double _gtMediumVolumePercentThreshold;
        partial void OngtMediumVolumePercentThresholdChanging(double value);
        partial void OngtMediumVolumePercentThresholdChanged();
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public int gtMediumVolumeAppointmentThreshold
        {
            get
            {
                // The last scalar property; like the others it goes through the full notify
                // sequence on every write.
                return _gtMediumVolumeAppointmentThreshold;
            }
            set
            {
                OngtMediumVolumeAppointmentThresholdChanging(value);
                ReportPropertyChanging("gtMediumVolumeAppointmentThreshold");
                _gtMediumVolumeAppointmentThreshold = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gtMediumVolumeAppointmentThreshold");
                OngtMediumVolumeAppointmentThresholdChanged();
            }
        }
        private int _gtMediumVolumeAppointmentThreshold;
        partial void OngtMediumVolumeAppointmentThresholdChanging(int value);
        partial void OngtMediumVolumeAppointmentThresholdChanged();
        #endregion

    
        #region Navigation Properties
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridColumn_3__13", "GridColumn")]
        public EntityCollection<GridColumn> GridColumns
        {
            // XmlIgnore and SoapIgnore leave these collections out of XML and SOAP serialization,
            // while DataMember keeps them in the data contract; IsReference on the class writes
            // each shared object once and refers back to it afterwards.
            get
            {
                // RelationshipManager keeps one collection per relationship name and role, so
                // every read returns the same instance. AddColumn, RemoveColumn and the
                // GridEntityColumns methods change the template's columns through this collection,
                // and IsChanged, AddedColumns and the column counts read it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridColumn>("DorvolorMasterModel.FK_GridColumn_3__13", "GridColumn");
            }
            set
            {
                // A null assignment is ignored and the existing collection stays; a non-null one
                // goes to InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridColumn>("DorvolorMasterModel.FK_GridColumn_3__13", "GridColumn", value);
                }
            }
        }
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridEmptyCell_3__13", "GridEmptyCell")]
        public EntityCollection<GridEmptyCell> GridEmptyCells
        {
            get
            {
                // The source for IsChanged, the empty-cell counts and EmptyCells.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridEmptyCell>("DorvolorMasterModel.FK_GridEmptyCell_3__13", "GridEmptyCell");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridEmptyCell>("DorvolorMasterModel.FK_GridEmptyCell_3__13", "GridEmptyCell", value);
                }
            }
        }
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridRow_1__13", "GridRow")]
        public EntityCollection<GridRow> GridRows
        {
            get
            {
                // The source for GridTimes, IsChanged, the row counts and Rows; GenerateTimeRanges
                // copies it before filtering and sorting, so this collection keeps its own order.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridRow>("DorvolorMasterModel.FK_GridRow_1__13", "GridRow");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridRow>("DorvolorMasterModel.FK_GridRow_1__13", "GridRow", value);
                }
            }
        }
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridTemplateApplied_GridTemplate", "GridTemplateApplied")]
        public EntityCollection<GridTemplateApplied> GridTemplateApplied
        {
            get
            {
                // Follows the same RelationshipManager pattern under its own relationship name.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridTemplateApplied>("DorvolorMasterModel.FK_GridTemplateApplied_GridTemplate", "GridTemplateApplied");
            }
            set
            {
                // Null assignments are skipped here too.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridTemplateApplied>("DorvolorMasterModel.FK_GridTemplateApplied_GridTemplate", "GridTemplateApplied", value);
                }
            }
        }
        ///<summary>
        ///No Metadata Documentation available.
        ///</summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridTemplateRegion_GridTemplate", "GridTemplateRegion")]
        public EntityCollection<GridTemplateRegion> GridTemplateRegions
        {
            get
            {
                // CreateTemplateRegions builds a new list through GridRegionHelper and does not
                // return this collection.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridTemplateRegion>("DorvolorMasterModel.FK_GridTemplateRegion_GridTemplate", "GridTemplateRegion");
            }
            set
            {
                // As with the other navigation setters, null is skipped.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridTemplateRegion>("DorvolorMasterModel.FK_GridTemplateRegion_GridTemplate", "GridTemplateRegion", value);
                }
            }
        }

        #endregion
    }
}
