/*
 * Maps a DataFrame row of the DorvolorMasterModel onto an Entity Framework EntityObject. It holds
 * a key, an optional description and three child collections of Category, Heading and Response
 * entities. Scalar setters report each change to EF's tracker between a pair of partial hooks, and
 * the collection setters can only initialize a relationship, never clear it. Unlike
 * ContractTemplate and ContractTemplateDetail, it does not implement IEntityStateTracking and
 * carries no EntityStateTracker or ChangedReferences.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// EF4 Entity
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="DataFrame")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class DataFrame : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DataFrame object.
        /// </summary>
        /// <param name="dfid">Initial value of the dfid property.</param>
        public static DataFrame CreateDataFrame(int dfid)
        {
            // Only the key is required; dfDescr stays null and the three collections start empty.
            DataFrame dataframe = new DataFrame();
            dataframe.dfid = dfid;
            return dataframe;
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int dfid
        {
            get
            {
                return _dfid;
            }
            set
            {
                // Setting the current key again is skipped entirely, so no hooks run and nothing
                // reaches the tracker.
                if (_dfid != value)
                {
                    dfidChanging(value);
                    ReportPropertyChanging("dfid");
                    _dfid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("dfid");
                    dfidChanged();
                }
            }
        }
        private int _dfid;
        /// <summary>
        /// These hooks lack the On prefix used by the other entities, but they work the same way
        /// and are compiled away when not implemented.
        /// </summary>
        partial void dfidChanging(int value);
        partial void dfidChanged();

    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string dfDescr
        {
            get
            {
                return _dfDescr;
            }
            set
            {
                dfDescrChanging(value);
                ReportPropertyChanging("dfDescr");
                // The true argument lets null through, matching IsNullable=true on the attribute.
                _dfDescr = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("dfDescr");
                dfDescrChanged();
            }
        }
        private string _dfDescr;
        partial void dfDescrChanging(string value);
        partial void dfDescrChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_Category_2__15", "Category")]
        public EntityCollection<Category> Category
        {
            get
            {
                // Returns the live Category collection; items added to it become related to this
                // DataFrame through the FK_Category_2__15 association.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Category>("DorvolorMasterModel.FK_Category_2__15", "Category");
            }
            set
            {
                // Null is ignored, so assigning null never clears or replaces the collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Category>("DorvolorMasterModel.FK_Category_2__15", "Category", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_Heading_2__15", "Heading")]
        public EntityCollection<Heading> Heading
        {
            get
            {
                // Same pattern as Category, for Heading entities linked by FK_Heading_2__15.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Heading>("DorvolorMasterModel.FK_Heading_2__15", "Heading");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Heading>("DorvolorMasterModel.FK_Heading_2__15", "Heading", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_Response_2__15", "Response")]
        public EntityCollection<Response> Response
        {
            get
            {
                // Same pattern again, for Response entities linked by FK_Response_2__15; its
                // setter likewise ignores null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Response>("DorvolorMasterModel.FK_Response_2__15", "Response");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Response>("DorvolorMasterModel.FK_Response_2__15", "Response", value);
                }
            }
        }

        #endregion

    }
}
