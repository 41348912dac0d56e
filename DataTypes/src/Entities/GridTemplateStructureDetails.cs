/*
 * Maps a grid template detail row of the DorvolorMasterModel to an Entity Framework entity object.
 * The row holds integer offsets, a length, two colours, a status and a class value, optional text,
 * and a reference to its parent GridTemplateStructure. Every scalar setter wraps its assignment in
 * ReportPropertyChanging and ReportPropertyChanged, so an attached object context's change tracker
 * records the edit and marks the entity modified. The data contract attributes let the object, its
 * parent reference and the two state-tracking members at the end travel through WCF serialization.
 * EntityStateTracker and ChangedReferences carry change information that is set only by code
 * assigning them.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Collections.Generic;
using Helpers = Dorvolor.DataTypes.Helpers;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="GridTemplateStructureDetails")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class GridTemplateStructureDetails : EntityObject, IEntityStateTracking
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new GridTemplateStructureDetails object.
        /// </summary>
        /// <param name="gsdid">Initial value of the gsdid property.</param>
        /// <param name="gsdChairOffset">Initial value of the gsdChairOffset property.</param>
        /// <param name="gsdTimeOffset">Initial value of the gsdTimeOffset property.</param>
        /// <param name="gsdLength">Initial value of the gsdLength property.</param>
        /// <param name="gsdBackColor">Initial value of the gsdBackColor property.</param>
        /// <param name="gsdForeColor">Initial value of the gsdForeColor property.</param>
        /// <param name="gsdStatus">Initial value of the gsdStatus property.</param>
        /// <param name="gsdClass">Initial value of the gsdClass property.</param>
        public static GridTemplateStructureDetails CreateGridTemplateStructureDetails(global::System.Int32 gsdid, global::System.Int32 gsdChairOffset, global::System.Int32 gsdTimeOffset, global::System.Int32 gsdLength, global::System.Int32 gsdBackColor, global::System.Int32 gsdForeColor, global::System.Int16 gsdStatus, global::System.Int32 gsdClass)
        {
            // Builds through the parameterless constructor and the public setters, so each
            // assignment below raises the same change notifications as an ordinary edit; gsdText
            // is not a parameter because it is nullable and simply starts as null.
            GridTemplateStructureDetails gridTemplateStructureDetails = new GridTemplateStructureDetails();
            gridTemplateStructureDetails.gsdid = gsdid;
            gridTemplateStructureDetails.gsdChairOffset = gsdChairOffset;
            gridTemplateStructureDetails.gsdTimeOffset = gsdTimeOffset;
            gridTemplateStructureDetails.gsdLength = gsdLength;
            gridTemplateStructureDetails.gsdBackColor = gsdBackColor;
            gridTemplateStructureDetails.gsdForeColor = gsdForeColor;
            gridTemplateStructureDetails.gsdStatus = gsdStatus;
            gridTemplateStructureDetails.gsdClass = gsdClass;
            return gridTemplateStructureDetails;
        }

        #endregion 

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gsdid
        {
            // Entity key of the row, as marked by EntityKeyProperty=true; its value identifies the
            // entity in the object context.
            get
            {
                return _gsdid;
            }
            set
            {
                // Skips both notifications when the same value is assigned again, so writing the
                // current key back, for example 7 over 7, raises no change on the key; any
                // different value is still reported as a key change.
                if (_gsdid != value)
                {
                    ReportPropertyChanging("gsdid");
                    _gsdid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("gsdid");
                }
            }
        }
        private global::System.Int32 _gsdid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gsdChairOffset
        {
            get
            {
                return _gsdChairOffset;
            }
            // SetValidValue returns an Int32 unchanged, so any value, including zero or a negative
            // offset, is stored as given; unlike the key setter, this one reports a change even
            // when the new value equals the old one.
            set
            {
                ReportPropertyChanging("gsdChairOffset");
                _gsdChairOffset = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gsdChairOffset");
            }
        }
        private global::System.Int32 _gsdChairOffset;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gsdTimeOffset
        {
            get
            {
                return _gsdTimeOffset;
            }
            set
            {
                ReportPropertyChanging("gsdTimeOffset");
                _gsdTimeOffset = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gsdTimeOffset");
            }
        }
        private global::System.Int32 _gsdTimeOffset;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gsdLength
        {
            get
            {
                return _gsdLength;
            }
            set
            {
                ReportPropertyChanging("gsdLength");
                _gsdLength = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gsdLength");
            }
        }
        private global::System.Int32 _gsdLength;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String gsdText
        {
            get
            {
                return _gsdText;
            }
            set
            {
                // The second argument true to SetValidValue allows null, matching IsNullable=true,
                // so clearing the text by assigning null is accepted.
                ReportPropertyChanging("gsdText");
                _gsdText = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("gsdText");
            }
        }
        private global::System.String _gsdText;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gsdBackColor
        {
            get
            {
                return _gsdBackColor;
            }
            // The colour is held as a plain Int32; no conversion to or from a colour type happens
            // in this class.
            set
            {
                ReportPropertyChanging("gsdBackColor");
                _gsdBackColor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gsdBackColor");
            }
        }
        private global::System.Int32 _gsdBackColor;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gsdForeColor
        {
            get
            {
                return _gsdForeColor;
            }
            set
            {
                ReportPropertyChanging("gsdForeColor");
                _gsdForeColor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gsdForeColor");
            }
        }
        private global::System.Int32 _gsdForeColor;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 gsdStatus
        {
            get
            {
                return _gsdStatus;
            }
            // Stored as Int16, and the factory parameter has the same type, so callers holding an
            // int status must cast it, and values outside -32768 to 32767 cannot be represented.
            set
            {
                ReportPropertyChanging("gsdStatus");
                _gsdStatus = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gsdStatus");
            }
        }
        private global::System.Int16 _gsdStatus;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gsdClass
        {
            get
            {
                return _gsdClass;
            }
            set
            {
                ReportPropertyChanging("gsdClass");
                _gsdClass = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gsdClass");
            }
        }
        private global::System.Int32 _gsdClass;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridTemplateStructureDetails_GridTemplateStructure", "GridTemplateStructure")]
        public GridTemplateStructure GridTemplateStructure
        {
            // Reads the parent through the relationship manager; Value is null when no parent is
            // attached or the reference has not been loaded yet, so callers may need to call Load
            // on GridTemplateStructureReference first.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplateStructure>("DorvolorMasterModel.FK_GridTemplateStructureDetails_GridTemplateStructure", "GridTemplateStructure").Value;
            }
            // Assigning a parent here replaces the related entity on the existing reference, and
            // assigning null removes the relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplateStructure>("DorvolorMasterModel.FK_GridTemplateStructureDetails_GridTemplateStructure", "GridTemplateStructure").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<GridTemplateStructure> GridTemplateStructureReference
        {
            // Exposes the underlying EntityReference itself, which can be loaded explicitly or
            // inspected for the parent's key without materializing the parent entity.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<GridTemplateStructure>("DorvolorMasterModel.FK_GridTemplateStructureDetails_GridTemplateStructure", "GridTemplateStructure");
            }
            set
            {
                // A null value is ignored, leaving the current reference in place; a non-null
                // reference is passed to InitializeRelatedReference so that reference becomes the
                // one this relationship uses, as happens when a serialized reference is restored.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<GridTemplateStructure>("DorvolorMasterModel.FK_GridTemplateStructureDetails_GridTemplateStructure", "GridTemplateStructure", value);
                }
            }
        }

        #endregion    
        #region EntityState Tracking
        
        /// <summary>
        /// Starts as Unchanged and is kept apart from the EntityState maintained by the object
        /// context; it is serialized as a data member and changes only when code assigns it.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;
        [DataMemberAttribute()]
        public EntityState EntityStateTracker
        {
            get
            {
                return _entityState;
            }
            // Plain assignment with no notification, so setting this flag neither marks the entity
            // modified nor raises PropertyChanged.
            set
            {
                _entityState = value;
            }
        }
        
        /// <summary>
        /// Has no initializer, so it is null until a caller assigns a list.
        /// </summary>
        [DataMemberAttribute()]
        public List<Helpers.ChangedEntityReferenceHelper> ChangedReferences
        { get; set; }

        #endregion
    }
}
