/*
 * Represents one configurable column as an Entity Framework entity. It has a key, a property name,
 * a title and an optional description, and is linked to the OperatoryViewDetails rows that use it.
 * Scalar setters pass values through StructuralObject.SetValidValue between ReportPropertyChanging
 * and ReportPropertyChanged, so the context's change tracker sees each edit. Beside EF's own
 * tracking, EntityStateTracker and ChangedReferences carry a separate, serializable state for
 * IEntityStateTracking. ColumnTitle turns ocPropertyName into display text by looking up a
 * same-named property on Messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="OperatoryColumn")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class OperatoryColumn : EntityObject, IEntityStateTracking
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new OperatoryColumn object.
        /// </summary>
        /// <param name="ocid">Initial value of the ocid property.</param>
        /// <param name="ocPropertyName">Initial value of the ocPropertyName property.</param>
        /// <param name="ocTitle">Initial value of the ocTitle property.</param>
        public static OperatoryColumn CreateOperatoryColumn(int ocid, string ocPropertyName, string ocTitle)
        {
            // Sets the three required values through their property setters, so each assignment
            // raises the usual change notifications; ocDescription stays null.
            OperatoryColumn operatoryColumn = new OperatoryColumn();
            operatoryColumn.ocid = ocid;
            operatoryColumn.ocPropertyName = ocPropertyName;
            operatoryColumn.ocTitle = ocTitle;
            return operatoryColumn;
        }

        #endregion
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int ocid
        {
            get
            {
                return _ocid;
            }
            set
            {
                // Assigning the current key again is a no-op, and no change notification is raised
                // for it.
                if (_ocid != value)
                {
                    ReportPropertyChanging("ocid");
                    _ocid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ocid");
                }
            }
        }
        private int _ocid;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string ocPropertyName
        {
            get
            {
                return _ocPropertyName;
            }
            set
            {
                ReportPropertyChanging("ocPropertyName");
                // Passing false marks the value as non-nullable, so SetValidValue rejects null
                // here.
                _ocPropertyName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ocPropertyName");
            }
        }
        private string _ocPropertyName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string ocTitle
        {
            get
            {
                return _ocTitle;
            }
            set
            {
                ReportPropertyChanging("ocTitle");
                _ocTitle = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ocTitle");
            }
        }
        private string _ocTitle;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ocDescription
        {
            get
            {
                return _ocDescription;
            }
            set
            {
                ReportPropertyChanging("ocDescription");
                // Passing true lets ocDescription hold null, unlike the other two strings.
                _ocDescription = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ocDescription");
            }
        }
        private string _ocDescription;

        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_OperatoryViewDetails_OperatoryColumn", "OperatoryViewDetails")]
        public EntityCollection<OperatoryViewDetails> OperatoryViewDetails
        {
            get
            {
                // The collection comes from the RelationshipManager under the
                // FK_OperatoryViewDetails_OperatoryColumn relationship rather than from a backing
                // field.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OperatoryViewDetails>("DorvolorMasterModel.FK_OperatoryViewDetails_OperatoryColumn", "OperatoryViewDetails");
            }
            set
            {
                // Assigning null is silently ignored and leaves the existing related collection in
                // place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OperatoryViewDetails>("DorvolorMasterModel.FK_OperatoryViewDetails_OperatoryColumn", "OperatoryViewDetails", value);
                }
            }
        }

        #endregion

        /// <summary>Tracks the state of the specified POCO instance.</summary>
        [DataMemberAttribute()]
        public EntityState EntityStateTracker
        {
            get
            {
                return _entityState;
            }
            set
            {
                // A plain field write, with no ReportPropertyChanging or ReportPropertyChanged
                // calls, so EF's own state is not affected by this value.
                _entityState = value;
            }
        }
        /// <summary>
        /// New and deserialized-by-constructor instances start as Unchanged until the caller sets
        /// another state.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;

        /// <summary>To keep track of references.</summary>
        [DataMemberAttribute()]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set;}

        public String ColumnTitle
        {
            get
            {
                // Reflection runs on every read of ColumnTitle; nothing is cached.
                var messagesClassProperties = typeof (Messages).GetProperties();
                // The match is exact and case-sensitive on the property name, so "patientName"
                // would not match a Messages property "PatientName". A null ocPropertyName matches
                // nothing.
                PropertyInfo columnPropertyInfo = messagesClassProperties.ToList().Find(prop => prop.Name == ocPropertyName);
                // With no matching property the raw name is shown. For example, ocPropertyName
                // "ChairNo" with no Messages.ChairNo yields "ChairNo", and a null name yields
                // null.
                if (columnPropertyInfo == null)
                {
                    // Seems like the column name does not match the ocPropertyName value (or not Localized for this property)
                    return ocPropertyName;
                }
                // The null target reads the property as static, and the result is cast to string.
                return (string) columnPropertyInfo.GetValue(null, null);
            }
        }

    }
}
