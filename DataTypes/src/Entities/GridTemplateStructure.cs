/*
 * Maps one GridTemplateStructure row to an Entity Framework entity holding a key, gsOpEntryDate,
 * gsOpIdEntry and a required gsDescr, plus the GridTemplateStructureDetails collection related
 * through FK_GridTemplateStructureDetails_GridTemplateStructure. Scalar writes are reported to the
 * object context, and the EntityStateTracker and ChangedReferences members travel with it when it
 * is serialized.
 */
using System;
using System.Collections.Generic;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// IsReference = true lets the data-contract serializer keep a structure shared by several
    /// details as one object, rather than writing it once per detail.
    /// </summary>
    [Serializable]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "DorvolorMasterModel", Name = "GridTemplateStructure")]
    public class GridTemplateStructure : global::System.Data.Objects.DataClasses.EntityObject, IEntityStateTracking
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new GridTemplateStructure object.
        ///
        /// <param name="gsid">Initial value of the gsid property.</param>
        /// <param name="gsOpEntryDate">Initial value of the gsOpEntryDate property.</param>
        /// <param name="gsOpIdEntry">Initial value of the gsOpIdEntry property.</param>
        /// <param name="gsDescr">Initial value of the gsDescr property.</param>
        /// </summary>
        public static GridTemplateStructure CreateGridTemplateStructure(Int32 gsid, global::System.DateTimeOffset gsOpEntryDate, Int32 gsOpIdEntry, String gsDescr)
        {
            // Every non-nullable scalar is set here, and gsDescr goes through its validating
            // setter. A null description therefore makes the factory throw before it returns.
            GridTemplateStructure gridTemplateStructure = new GridTemplateStructure();
            gridTemplateStructure.gsid = gsid;
            gridTemplateStructure.gsOpEntryDate = gsOpEntryDate;
            gridTemplateStructure.gsOpIdEntry = gsOpIdEntry;
            gridTemplateStructure.gsDescr = gsDescr;
            return gridTemplateStructure;
        }
        #endregion
        #region Primitive Properties
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Int32 gsid
        {
            get
            {
                return _gsid;
            }
            set
            {
                // gsid is the key, and only this setter skips the change reports when the value is
                // unchanged.
                if (_gsid != value)
                {
                    ReportPropertyChanging("gsid");
                    _gsid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("gsid");
                }
            }
        }
        private Int32 _gsid;

    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTimeOffset gsOpEntryDate
        {
            get
            {
                return _gsOpEntryDate;
            }
            set
            {
                ReportPropertyChanging("gsOpEntryDate");
                // The timestamp is stored with its offset as given; no time zone conversion
                // happens here.
                _gsOpEntryDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gsOpEntryDate");
            }
        }
        private global::System.DateTimeOffset _gsOpEntryDate;

    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Int32 gsOpIdEntry
        {
            get
            {
                return _gsOpIdEntry;
            }
            set
            {
                ReportPropertyChanging("gsOpIdEntry");
                _gsOpIdEntry = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gsOpIdEntry");
            }
        }
        private Int32 _gsOpIdEntry;

    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String gsDescr
        {
            get
            {
                return _gsDescr;
            }
            set
            {
                ReportPropertyChanging("gsDescr");
                // With isNullable false, SetValidValue throws a ConstraintException for a null
                // string, so gsDescr can never be set to null; an empty string passes.
                _gsDescr = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("gsDescr");
            }
        }
        private global::System.String _gsDescr;

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridTemplateStructureDetails_GridTemplateStructure", "GridTemplateStructureDetails")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<Dorvolor.DataTypes.Entities.GridTemplateStructureDetails> GridTemplateStructureDetails
        {
            get
            {
                // This returns the related collection end, which is empty rather than null until
                // details are added or loaded.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Dorvolor.DataTypes.Entities.GridTemplateStructureDetails>("DorvolorMasterModel.FK_GridTemplateStructureDetails_GridTemplateStructure", "GridTemplateStructureDetails");
            }
            set
            {
                // Null is ignored, while a non-null collection is bound into the relationship
                // manager through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Dorvolor.DataTypes.Entities.GridTemplateStructureDetails>("DorvolorMasterModel.FK_GridTemplateStructureDetails_GridTemplateStructure", "GridTemplateStructureDetails", value);
                }
            }
        }

        #endregion
        #region IEntityStateTracking Implementation
        #region DataMember EntityStateTracker

        /// <summary>
        /// This flag is separate from Entity Framework's own state and starts as Unchanged. Scalar
        /// setters do not change it, so it only changes when assigned.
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
        /// There is no initializer, so this is null until set and callers must check before
        /// iterating.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public List<Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        #endregion
        #endregion
    }
}
