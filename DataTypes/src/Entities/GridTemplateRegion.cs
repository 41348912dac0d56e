/*
 * Maps one GridTemplateRegion row to an Entity Framework entity and exposes it through the
 * IGridTemplateRegion interface. The gg-prefixed scalar properties hold the stored values and
 * report every write to the object context through ReportPropertyChanging/ReportPropertyChanged.
 * The interface properties only read and write those same scalars, so both paths change the same
 * state. Column and template details come through the GridColumn and GridTemplate relationship
 * references. These must be set or loaded before the template, assistant, office and orthodontist
 * properties are read, because those throw InvalidOperationException on a null reference.
 * EntityStateTracker and ChangedReferences travel with the object when it is serialized.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes.GridInterfaces;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// IsReference = true makes the data-contract serializer write each shared object once and
    /// refer back to it afterwards, so a column or template reached from several regions is not
    /// duplicated in the serialized graph.
    /// </summary>
    [Serializable]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "DorvolorMasterModel", Name = "GridTemplateRegion")]
    public class GridTemplateRegion : global::System.Data.Objects.DataClasses.EntityObject, IEntityStateTracking, IGridTemplateRegion
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new GridTemplateRegion object.
        ///
        /// <param name="ggid">Initial value of the ggid property.</param>
        /// <param name="ggStartTime">Initial value of the ggStartTime property.</param>
        /// <param name="ggLength">Initial value of the ggLength property.</param>
        /// <param name="ggClass">Initial value of the ggClass property.</param>
        /// <param name="ggStatus">Initial value of the ggStatus property.</param>
        /// </summary>
        public static GridTemplateRegion CreateGridTemplateRegion(Int32 ggid, global::System.TimeSpan ggStartTime, Int32 ggLength, Int32 ggClass, Int16 ggStatus)
        {
            // The factory fills only the non-nullable scalars: ggEndTime stays null and both
            // navigation references stay empty. EndTime and the template- and column-based getters
            // that throw will therefore fail until those are set.
            GridTemplateRegion gridTemplateRegion = new GridTemplateRegion();
            gridTemplateRegion.ggid = ggid;
            gridTemplateRegion.ggStartTime = ggStartTime;
            gridTemplateRegion.ggLength = ggLength;
            gridTemplateRegion.ggClass = ggClass;
            gridTemplateRegion.ggStatus = ggStatus;
            return gridTemplateRegion;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// ggid is the entity key. Its setter is the only one in this class that compares before
        /// reporting, so assigning the value it already holds raises no change notifications at
        /// all.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Int32 ggid
        {
            get
            {
                return _ggid;
            }
            set
            {
                if (_ggid != value)
                {
                    ReportPropertyChanging("ggid");
                    // For a non-nullable Int32, SetValidValue returns the value unchanged. The
                    // Changing/Changed pair around it is what tells the change tracker, and any
                    // PropertyChanging/PropertyChanged listeners, about the write.
                    _ggid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ggid");
                }
            }
        }
        private Int32 _ggid;

    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.TimeSpan ggStartTime
        {
            get
            {
                return _ggStartTime;
            }
            set
            {
                // Unlike the key setter, this reports a change even when the new TimeSpan equals
                // the current one, so every assignment notifies the tracker.
                ReportPropertyChanging("ggStartTime");
                _ggStartTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ggStartTime");
            }
        }
        private global::System.TimeSpan _ggStartTime;

    
        /// <summary>
        /// This is the only nullable scalar: ggEndTime may hold no value, which is its state after
        /// CreateGridTemplateRegion and for any stored row without an end time.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> ggEndTime
        {
            get
            {
                return _ggEndTime;
            }
            set
            {
                ReportPropertyChanging("ggEndTime");
                _ggEndTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ggEndTime");
            }
        }
        private Nullable<global::System.TimeSpan> _ggEndTime;

    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Int32 ggLength
        {
            get
            {
                return _ggLength;
            }
            set
            {
                // ggLength is stored as given; nothing in this class derives it from, or checks it
                // against, the start and end times.
                ReportPropertyChanging("ggLength");
                _ggLength = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ggLength");
            }
        }
        private Int32 _ggLength;

    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Int32 ggClass
        {
            get
            {
                return _ggClass;
            }
            set
            {
                ReportPropertyChanging("ggClass");
                _ggClass = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ggClass");
            }
        }
        private Int32 _ggClass;

    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Int16 ggStatus
        {
            get
            {
                return _ggStatus;
            }
            set
            {
                ReportPropertyChanging("ggStatus");
                _ggStatus = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ggStatus");
            }
        }
        private Int16 _ggStatus;

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridTemplateRegion_GridColumn", "GridColumn")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Dorvolor.DataTypes.Entities.GridColumn GridColumn
        {
            get
            {
                // This reads the current end of the FK_GridTemplateRegion_GridColumn relationship,
                // which is null when no column has been attached or loaded. ColumnNumber and
                // ColumnTitle turn that null into 0 and an empty string, while the other
                // column-based getters throw.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.GridColumn>("DorvolorMasterModel.FK_GridTemplateRegion_GridColumn", "GridColumn").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.GridColumn>("DorvolorMasterModel.FK_GridTemplateRegion_GridColumn", "GridColumn").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<Dorvolor.DataTypes.Entities.GridColumn> GridColumnReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.GridColumn>("DorvolorMasterModel.FK_GridTemplateRegion_GridColumn", "GridColumn");
            }
            set
            {
                // A null reference object is ignored. A non-null one is passed to
                // InitializeRelatedReference, which wires an EntityReference that arrived
                // separately, for example through deserialization, into this entity's relationship
                // manager.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Dorvolor.DataTypes.Entities.GridColumn>("DorvolorMasterModel.FK_GridTemplateRegion_GridColumn", "GridColumn", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridTemplateRegion_GridTemplate", "GridTemplate")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Dorvolor.DataTypes.Entities.GridTemplate GridTemplate
        {
            get
            {
                // This is null until a template is attached or loaded, and TemplateId and
                // TimeIncrement throw InvalidOperationException in that case.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.GridTemplate>("DorvolorMasterModel.FK_GridTemplateRegion_GridTemplate", "GridTemplate").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.GridTemplate>("DorvolorMasterModel.FK_GridTemplateRegion_GridTemplate", "GridTemplate").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<Dorvolor.DataTypes.Entities.GridTemplate> GridTemplateReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.GridTemplate>("DorvolorMasterModel.FK_GridTemplateRegion_GridTemplate", "GridTemplate");
            }
            set
            {
                // As with GridColumnReference, assigning null leaves the existing template
                // relationship untouched.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Dorvolor.DataTypes.Entities.GridTemplate>("DorvolorMasterModel.FK_GridTemplateRegion_GridTemplate", "GridTemplate", value);
                }
            }
        }

        #endregion
        #region IEntityStateTracking Implementation
        #region DataMember EntityStateTracker

        /// <summary>
        /// This flag is kept apart from Entity Framework's own EntityState and starts as Unchanged.
        /// Nothing in this class updates it when the scalar setters run, so it changes only when a
        /// caller assigns it.
        /// </summary>
        private global::System.Data.EntityState _entityState = global::System.Data.EntityState.Unchanged;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.EntityState EntityStateTracker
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
        #endregion
        #region DataMember ChangedReferences

        /// <summary>
        /// This auto-property has no initializer, so it is null until assigned and readers need a
        /// null check before iterating it.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public List<Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        #endregion
        #endregion

        #region IGridTemplateRegion Members

        public TimeSpan StartTime
        {
            get
            {
                return ggStartTime;
            }
            set
            {
                ggStartTime = value;
            }
        }

        public TimeSpan EndTime
        {
            get
            {
                // Reading EndTime while ggEndTime holds no value throws InvalidOperationException
                // from Nullable<T>.Value. The setter always stores a value, so a missing end time
                // can only come through ggEndTime itself.
                return ggEndTime.Value;
            }
            set
            {
                ggEndTime = value;
            }
        }

        public int Length
        {
            get
            {
                return ggLength;
            }
            set
            {
                ggLength = value;
            }
        }

        public int ClassId
        {
            get
            {
                return ggClass;
            }
            set
            {
                ggClass = value;
            }
        }

        public int Status
        {
            get
            {
                return ggStatus;
            }
            set
            {
                // The narrowing cast keeps only the low 16 bits unless the project compiles with
                // overflow checking. For example, 40000 would be stored as -25536, so callers
                // should stay within Int16 range.
                ggStatus = (Int16)value;
            }
        }

        public int ColumnNumber
        {
            get
            {
                // A region without a column reads as column 0 rather than throwing, unlike the
                // assistant, office and orthodontist properties below.
                if (GridColumn == null)
                    return 0;

                return GridColumn.gcColumnNumber;
            }
        }

        public string ColumnTitle
        {
            get
            {
                if (GridColumn == null)
                    return string.Empty;

                return GridColumn.gcName;
            }
        }

        public int TemplateId
        {
            get
            {
                // Template-derived values have no fallback, so the template reference must be set
                // or loaded before TemplateId is read.
                if (GridTemplate == null)
                    throw new InvalidOperationException();

                return GridTemplate.gtid;
            }
        }


        public int TimeIncrement
        {
            get
            {
                if (GridTemplate == null)
                    throw new InvalidOperationException();

                return GridTemplate.gtInterval;
            }
        }

        public int AssistantId
        {
            get
            {
                // The column itself must be present, but the related Assistant under it may be
                // missing, as AssistantAbbr handles.
                if(GridColumn == null)
                    throw new InvalidOperationException();

                return GridColumn.AssistantId;
            }
        }

        public string AssistantAbbr
        {
            get
            {
                if (GridColumn == null)
                    throw new InvalidOperationException();

                // A missing Assistant yields an empty abbreviation instead of an exception.
                return GridColumn.Assistant == null ? string.Empty : GridColumn.Assistant.asAbbr;
            }
        }

        public int OfficeId
        {
            get
            {
                if (GridColumn == null)
                    throw new InvalidOperationException();

                return GridColumn.OfficeId;
            }
        }

        public string OfficeAbbr
        {
            get
            {
                if (GridColumn == null)
                    throw new InvalidOperationException();

                return GridColumn.Office == null ? string.Empty : GridColumn.Office.ofAbbr;
            }
        }

        public int OrthodontistId
        {
            get
            {
                if (GridColumn == null)
                    throw new InvalidOperationException();

                // AssistantId and OfficeId come straight from the column, whereas this id is read
                // through the related Orthodontist object and falls back to 0 when that object is
                // null.
                return GridColumn.Orthodontist == null ? 0 : GridColumn.Orthodontist.orid;
            }
        }

        public string OrthodontistAbbr
        {
            get
            {
                if (GridColumn == null)
                    throw new InvalidOperationException();

                // Both checks apply here: a null column throws, while a null Orthodontist gives an
                // empty string.
                return GridColumn.Orthodontist == null ? string.Empty : GridColumn.Orthodontist.orAbbr;
            }
        }

        #endregion
    }
}
