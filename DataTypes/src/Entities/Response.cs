/*
 * Defines the Response entity, whose only required column is the key rsid. Every other scalar is
 * nullable and can be left unset. Setters report each change to the context before and after they
 * write the backing field. Category and DataFrame are single related entities reached through the
 * relationship manager, each with a paired EntityReference property. Unlike ProcedureGroup,
 * ProcedureType and Status, this type carries no EntityStateTracker or ChangedReferences.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Dorvolor.DataTypes.Entities
{
    #region Entities
    
    /// <summary>
    /// Without IEntityStateTracking, this entity has no serialized state of its own, and nothing
    /// here records how it changed.
    /// </summary>
    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="Response")]
    public class Response : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Response object.
        /// </summary>
        /// <param name="rsid">Initial value of the rsid property.</param>
        public static Response CreateResponse(global::System.Int32 rsid)
        {
            // Only rsid is required. rsResponse, rsLayResponse and the nullable numbers keep their
            // defaults, which are null, until they are set.
            Response response = new Response();
            response.rsid = rsid;
            return response;
        }
        #endregion
        #region Primitive Properties
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int rsid
        {
            get
            {
                return _rsid;
            }
            set
            {
                // Re-assigning the same rsid raises no notifications, so an attached entity never
                // reports a key change it did not have.
                if (_rsid != value)
                {
                    ReportPropertyChanging("rsid");
                    _rsid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("rsid");
                }
            }
        }
        private int _rsid;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string rsResponse
        {
            get
            {
                return _rsResponse;
            }
            set
            {
                ReportPropertyChanging("rsResponse");
                // The true flag lets SetValidValue accept null, matching IsNullable=true, so
                // clearing the text never throws.
                _rsResponse = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("rsResponse");
            }
        }
        private string _rsResponse;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string rsLayResponse
        {
            get
            {
                return _rsLayResponse;
            }
            set
            {
                ReportPropertyChanging("rsLayResponse");
                _rsLayResponse = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("rsLayResponse");
            }
        }
        private string _rsLayResponse;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> rsSortOrder
        {
            get
            {
                return _rsSortOrder;
            }
            set
            {
                ReportPropertyChanging("rsSortOrder");
                // Any int, or null, is stored. The setter applies no range or ordering rule.
                _rsSortOrder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("rsSortOrder");
            }
        }
        private Nullable<int> _rsSortOrder;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> rsADid
        {
            get
            {
                return _rsADid;
            }
            set
            {
                ReportPropertyChanging("rsADid");
                _rsADid = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("rsADid");
            }
        }
        private Nullable<int> _rsADid;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<byte> rsInactive
        {
            get
            {
                return _rsInactive;
            }
            set
            {
                ReportPropertyChanging("rsInactive");
                // A nullable byte has three states (null, 0 and other values), so callers must
                // handle null separately from 0.
                _rsInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("rsInactive");
            }
        }
        private Nullable<byte> _rsInactive;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<byte> rsTyped
        {
            get
            {
                return _rsTyped;
            }
            set
            {
                ReportPropertyChanging("rsTyped");
                _rsTyped = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("rsTyped");
            }
        }
        private Nullable<byte> _rsTyped;
    
        #endregion

    
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK__Response__rsCAid__6B8EFED6", "Category")]
        public Category Category
        {
            get
            {
                // Value is null until a Category has been loaded or assigned. Reading it does not
                // query the store.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("DorvolorMasterModel.FK__Response__rsCAid__6B8EFED6", "Category").Value;
            }
            // Setting Value through the EntityReference replaces the relationship, which
            // CategoryReference then reflects.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("DorvolorMasterModel.FK__Response__rsCAid__6B8EFED6", "Category").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Category> CategoryReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("DorvolorMasterModel.FK__Response__rsCAid__6B8EFED6", "Category");
            }
            set
            {
                // A null reference is ignored. A non-null one is attached as the initial related
                // reference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("DorvolorMasterModel.FK__Response__rsCAid__6B8EFED6", "Category", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Response_2__15", "DataFrame")]
        public DataFrame DataFrame
        {
            get
            {
                // Like Category, this returns null when no DataFrame is related or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataFrame>("DorvolorMasterModel.FK_Response_2__15", "DataFrame").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataFrame>("DorvolorMasterModel.FK_Response_2__15", "DataFrame").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataFrame>("DorvolorMasterModel.FK_Response_2__15", "DataFrame");
            }
            set
            {
                // Null is skipped, so the existing DataFrameReference object stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DataFrame>("DorvolorMasterModel.FK_Response_2__15", "DataFrame", value);
                }
            }
        }

        #endregion

    }
    
    #endregion

    
}
