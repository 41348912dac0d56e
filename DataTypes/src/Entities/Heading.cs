/*
 * Maps a heading row of the DorvolorMasterModel to an Entity Framework entity with a key, optional
 * heading text, an optional sort order and an optional byte inactive value. A heading links to
 * many Category entities and to one DataFrame, both reached through the relationship manager by
 * association and role names that must match those declared in the conceptual model. Scalar
 * setters report each change to the tracker. Unlike GridTemplateStructureDetails and LateFee, it
 * carries no EntityStateTracker or ChangedReferences members.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="Heading")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Heading : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Heading object.
        /// </summary>
        /// <param name="heid">Initial value of the heid property.</param>
        public static Heading CreateHeading(global::System.Int32 heid)
        {
            // Only the key is required; heading text, sort order and inactive value all start as
            // null.
            Heading heading = new Heading();
            heading.heid = heid;
            return heading;
        }

        #endregion 

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 heid
        {
            get
            {
                return _heid;
            }
            set
            {
                // Skips notification when the current key is assigned again, so only a real change
                // of heid is reported as a key change.
                if (_heid != value)
                {
                    ReportPropertyChanging("heid");
                    _heid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("heid");
                }
            }
        }
        private global::System.Int32 _heid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String heHeading
        {
            get
            {
                return _heHeading;
            }
            set
            {
                // Passing true lets SetValidValue accept null, matching IsNullable=true for the
                // heading text.
                ReportPropertyChanging("heHeading");
                _heHeading = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("heHeading");
            }
        }
        private global::System.String _heHeading;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> heSortOrder
        {
            get
            {
                return _heSortOrder;
            }
            // Nullable, so null is stored and reported like any other value; no ordering rule is
            // applied here.
            set
            {
                ReportPropertyChanging("heSortOrder");
                _heSortOrder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("heSortOrder");
            }
        }
        private Nullable<global::System.Int32> _heSortOrder;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Byte> heInactive
        {
            get
            {
                return _heInactive;
            }
            // Held as a nullable byte rather than a bool; null, 0 and any other byte value are
            // stored as given, with no interpretation in this class.
            set
            {
                ReportPropertyChanging("heInactive");
                _heInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("heInactive");
            }
        }
        private Nullable<global::System.Byte> _heInactive;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK__Category__caHEid__6A9ADA9D", "Category")]
        public EntityCollection<Category> Category
        {
            // Returns the live EntityCollection for this relationship; it holds only Category
            // entities already loaded or added, so it can be empty until Load is called on it.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Category>("DorvolorMasterModel.FK__Category__caHEid__6A9ADA9D", "Category");
            }
            set
            {
                // A null assignment is ignored; a non-null collection is handed to
                // InitializeRelatedCollection and becomes the collection used for this
                // relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Category>("DorvolorMasterModel.FK__Category__caHEid__6A9ADA9D", "Category", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Heading_2__15", "DataFrame")]
        public DataFrame DataFrame
        {
            // Value is null when no DataFrame is attached or the reference has not been loaded.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataFrame>("DorvolorMasterModel.FK_Heading_2__15", "DataFrame").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataFrame>("DorvolorMasterModel.FK_Heading_2__15", "DataFrame").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DataFrame> DataFrameReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataFrame>("DorvolorMasterModel.FK_Heading_2__15", "DataFrame");
            }
            set
            {
                // A null value is ignored and the existing reference stays; a non-null one is
                // initialized as this relationship's reference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DataFrame>("DorvolorMasterModel.FK_Heading_2__15", "DataFrame", value);
                }
            }
        }

        #endregion
    }
}
