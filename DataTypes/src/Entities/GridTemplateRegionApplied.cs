/*
 * Maps one GridTemplateRegionApplied row to an Entity Framework entity and exposes it through
 * IGridTemplateRegion, so code written against that interface reads it the same way as
 * GridTemplateRegion. The gga-prefixed scalars hold the stored values and report each write to the
 * object context; the interface properties read and write those scalars. ColumnTitle comes from
 * gcaTitle, while TemplateId and TimeIncrement come from GridTemplateApplied. Column and template
 * details arrive through the GridColumnApplied and GridTemplateApplied references. These must be
 * set or loaded before the template, assistant, office and orthodontist properties are read, since
 * those throw InvalidOperationException on a null reference.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes.GridInterfaces;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// IsReference = true lets the data-contract serializer write a column or template object
    /// shared by several regions once and point back to it, instead of copying it per region.
    /// </summary>
    [Serializable]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "DorvolorMasterModel", Name = "GridTemplateRegionApplied")]
    public class GridTemplateRegionApplied : global::System.Data.Objects.DataClasses.EntityObject, IEntityStateTracking, IGridTemplateRegion
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new GridTemplateRegionApplied object.
        ///
        /// <param name="ggaid">Initial value of the ggaid property.</param>
        /// <param name="ggaStartTime">Initial value of the ggaStartTime property.</param>
        /// <param name="ggaLength">Initial value of the ggaLength property.</param>
        /// <param name="ggaClass">Initial value of the ggaClass property.</param>
        /// <param name="ggaStatus">Initial value of the ggaStatus property.</param>
        /// </summary>
        public static GridTemplateRegionApplied CreateGridTemplateRegionApplied(Int32 ggaid, global::System.TimeSpan ggaStartTime, Int32 ggaLength, Int32 ggaClass, Int16 ggaStatus)
        {
            // Only the non-nullable scalars are filled here. ggaEndTime stays null and both
            // references stay empty, so EndTime and the throwing getters fail on a freshly created
            // object until those are assigned.
            GridTemplateRegionApplied gridTemplateRegionApplied = new GridTemplateRegionApplied();
            gridTemplateRegionApplied.ggaid = ggaid;
            gridTemplateRegionApplied.ggaStartTime = ggaStartTime;
            gridTemplateRegionApplied.ggaLength = ggaLength;
            gridTemplateRegionApplied.ggaClass = ggaClass;
            gridTemplateRegionApplied.ggaStatus = ggaStatus;
            return gridTemplateRegionApplied;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// ggaid is the entity key. Its setter skips the change reports when the value is
        /// unchanged, which no other setter in this class does.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Int32 ggaid
        {
            get
            {
                return _ggaid;
            }
            set
            {
                if (_ggaid != value)
                {
                    ReportPropertyChanging("ggaid");
                    // SetValidValue returns a non-nullable Int32 as is. The surrounding
                    // Changing/Changed calls are what record the write with the change tracker and
                    // raise the property-change events.
                    _ggaid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ggaid");
                }
            }
        }
        private Int32 _ggaid;

    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.TimeSpan ggaStartTime
        {
            get
            {
                return _ggaStartTime;
            }
            set
            {
                // There is no equality check here, so writing the same start time still raises
                // both change reports.
                ReportPropertyChanging("ggaStartTime");
                _ggaStartTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ggaStartTime");
            }
        }
        private global::System.TimeSpan _ggaStartTime;

    
        /// <summary>
        /// ggaEndTime is the only nullable scalar. It is null after CreateGridTemplateRegionApplied
        /// and for stored rows without an end time.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.TimeSpan> ggaEndTime
        {
            get
            {
                return _ggaEndTime;
            }
            set
            {
                ReportPropertyChanging("ggaEndTime");
                _ggaEndTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ggaEndTime");
            }
        }
        private Nullable<global::System.TimeSpan> _ggaEndTime;

    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Int32 ggaLength
        {
            get
            {
                return _ggaLength;
            }
            set
            {
                ReportPropertyChanging("ggaLength");
                // The length is stored as given and is not checked against ggaStartTime or
                // ggaEndTime.
                _ggaLength = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ggaLength");
            }
        }
        private Int32 _ggaLength;

    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Int32 ggaClass
        {
            get
            {
                return _ggaClass;
            }
            set
            {
                ReportPropertyChanging("ggaClass");
                _ggaClass = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ggaClass");
            }
        }
        private Int32 _ggaClass;

    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Int16 ggaStatus
        {
            get
            {
                return _ggaStatus;
            }
            set
            {
                ReportPropertyChanging("ggaStatus");
                _ggaStatus = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ggaStatus");
            }
        }
        private Int16 _ggaStatus;

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridTemplateRegionApplied_GridColumnApplied", "GridColumnApplied")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Dorvolor.DataTypes.Entities.GridColumnApplied GridColumnApplied
        {
            get
            {
                // This returns the currently related GridColumnApplied, or null when none has been
                // attached or loaded. ColumnNumber and ColumnTitle map that null to 0 and an empty
                // string, while the other column-based getters throw.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.GridColumnApplied>("DorvolorMasterModel.FK_GridTemplateRegionApplied_GridColumnApplied", "GridColumnApplied").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.GridColumnApplied>("DorvolorMasterModel.FK_GridTemplateRegionApplied_GridColumnApplied", "GridColumnApplied").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<Dorvolor.DataTypes.Entities.GridColumnApplied> GridColumnAppliedReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.GridColumnApplied>("DorvolorMasterModel.FK_GridTemplateRegionApplied_GridColumnApplied", "GridColumnApplied");
            }
            set
            {
                // Null is ignored rather than clearing anything. A non-null EntityReference is
                // bound into this entity's relationship manager through
                // InitializeRelatedReference, as happens when one arrives through deserialization.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Dorvolor.DataTypes.Entities.GridColumnApplied>("DorvolorMasterModel.FK_GridTemplateRegionApplied_GridColumnApplied", "GridColumnApplied", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridTemplateRegionApplied_GridTemplateApplied", "GridTemplateApplied")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Dorvolor.DataTypes.Entities.GridTemplateApplied GridTemplateApplied
        {
            get
            {
                // This is null until a template is attached or loaded, and TemplateId and
                // TimeIncrement both throw in that case.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.GridTemplateApplied>("DorvolorMasterModel.FK_GridTemplateRegionApplied_GridTemplateApplied", "GridTemplateApplied").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.GridTemplateApplied>("DorvolorMasterModel.FK_GridTemplateRegionApplied_GridTemplateApplied", "GridTemplateApplied").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<Dorvolor.DataTypes.Entities.GridTemplateApplied> GridTemplateAppliedReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.GridTemplateApplied>("DorvolorMasterModel.FK_GridTemplateRegionApplied_GridTemplateApplied", "GridTemplateApplied");
            }
            set
            {
                // Assigning null here leaves the current template relationship as it was.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Dorvolor.DataTypes.Entities.GridTemplateApplied>("DorvolorMasterModel.FK_GridTemplateRegionApplied_GridTemplateApplied", "GridTemplateApplied", value);
                }
            }
        }

        #endregion
        #region IEntityStateTracking Implementation
        #region DataMember EntityStateTracker

        /// <summary>
        /// This state flag is separate from Entity Framework's EntityState and starts as Unchanged.
        /// Scalar writes do not touch it; only direct assignment to EntityStateTracker does.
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
        /// This is null until a caller assigns a list, so readers must guard against null before
        /// iterating.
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
                return ggaStartTime;
            }
            set
            {
                ggaStartTime = value;
            }
        }

        public TimeSpan EndTime
        {
            get
            {
                // If ggaEndTime has no value, Nullable<T>.Value throws InvalidOperationException
                // here. The setter always stores a value, so the null case only comes through
                // ggaEndTime directly.
                return ggaEndTime.Value;
            }
            set
            {
                ggaEndTime = value;
            }
        }

        public int Length
        {
            get
            {
                return ggaLength;
            }
            set
            {
                ggaLength = value;
            }
        }

        public int ClassId
        {
            get
            {
                return ggaClass;
            }
            set
            {
                ggaClass = value;
            }
        }

        public int Status
        {
            get
            {
                return ggaStatus;
            }
            set
            {
                // The cast truncates to 16 bits unless overflow checking is on. For example,
                // passing 40000 stores -25536, so Status values must fit in Int16.
                ggaStatus = (Int16)value;
            }
        }

        public int ColumnNumber
        {
            get
            {
                // A missing column reads as column 0 instead of failing.
                if (GridColumnApplied == null)
                    return 0;

                return GridColumnApplied.gcaColumnNumber;
            }
        }

        public string ColumnTitle
        {
            get
            {
                if (GridColumnApplied == null)
                    return string.Empty;

                // The title comes from gcaTitle on the applied column, not from a name field.
                return GridColumnApplied.gcaTitle;
            }
        }

        public int TemplateId
        {
            get
            {
                // There is no fallback for the template id: a null GridTemplateApplied throws
                // InvalidOperationException.
                if(GridTemplateApplied == null)
                    throw new InvalidOperationException();

                return GridTemplateApplied.gtaid;
            }
        }

        public int AssistantId
        {
            get
            {
                // The column must exist for any assistant, office or orthodontist lookup; only the
                // objects below it may be null.
                if(GridColumnApplied == null)
                    throw new InvalidOperationException();

                return GridColumnApplied.AssistantId;
            }
        }

        public string AssistantAbbr
        {
            get
            {
                if(GridColumnApplied == null)
                    throw new InvalidOperationException();

                // A missing Assistant gives an empty abbreviation rather than an exception.
                return GridColumnApplied.Assistant == null ? string.Empty : GridColumnApplied.Assistant.asAbbr;
            }
        }

        public int OfficeId
        {
            get
            {
                if (GridColumnApplied == null)
                    throw new InvalidOperationException();

                return GridColumnApplied.OfficeId;
            }
        }

        public string OfficeAbbr
        {
            get
            {
                if (GridColumnApplied == null)
                    throw new InvalidOperationException();

                return GridColumnApplied.Office == null ? string.Empty : GridColumnApplied.Office.ofAbbr;
            }
        }

        public int OrthodontistId
        {
            get
            {
                if (GridColumnApplied == null)
                    throw new InvalidOperationException();

                // The orthodontist id is read through the related object and becomes 0 when that
                // object is null, while AssistantId and OfficeId are taken straight from the
                // column.
                return GridColumnApplied.Orthodontist == null ? 0 : GridColumnApplied.Orthodontist.orid;
            }
        }

        public string OrthodontistAbbr
        {
            get
            {
                if (GridColumnApplied == null)
                    throw new InvalidOperationException();

                // A null column throws, but a null Orthodontist only yields an empty string.
                return GridColumnApplied.Orthodontist == null ? string.Empty : GridColumnApplied.Orthodontist.orAbbr;
            }
        }

        public int TimeIncrement
        {
            get
            {
                if (GridTemplateApplied == null)
                    throw new InvalidOperationException();

                // The interval comes from the related GridTemplateApplied, so this also throws
                // while that reference is null.
                return GridTemplateApplied.gtaInterval;
            }
        }

        #endregion
    }
}
