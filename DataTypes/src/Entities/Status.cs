/*
 * Defines the Status entity: a key stid, a required stApptRequired byte, several nullable columns,
 * and a related Workflow. Setters report each mapped change to the context. EntityStateTracker is
 * serialized with the entity and raises only the PropertyChanging and PropertyChanged events, so
 * the context does not track it. Equals and GetHashCode compare instances by stid alone. Two
 * Status objects therefore count as one in dictionaries and sets whenever their keys match,
 * whatever their other values are.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Dorvolor.DataTypes.Entities
{
    #region Entities
    
    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="Status")]
    public class Status : EntityObject, IEntityStateTracking
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Status object.
        /// </summary>
        /// <param name="stid">Initial value of the stid property.</param>
        /// <param name="stApptRequired">Initial value of the stApptRequired property.</param>
        public static Status CreateStatus(global::System.Int32 stid, global::System.Byte stApptRequired)
        {
            // stApptRequired is the only required non-key column. stAbbr, stDescr and the nullable
            // numbers stay null until they are set.
            Status status = new Status();
            status.stid = stid;
            status.stApptRequired = stApptRequired;
            return status;
        }
        #endregion
        #region Primitive Properties
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int stid
        {
            get
            {
                return _stid;
            }
            set
            {
                // Re-assigning the same stid raises no notifications. Because equality and hashing
                // use stid, a real change here also changes how this instance compares.
                if (_stid != value)
                {
                    ReportPropertyChanging("stid");
                    _stid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("stid");
                }
            }
        }
        private int _stid;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string stAbbr
        {
            get
            {
                return _stAbbr;
            }
            set
            {
                ReportPropertyChanging("stAbbr");
                // Null is accepted here, because stAbbr is nullable. The same is true of stDescr
                // and stLayResponse.
                _stAbbr = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("stAbbr");
            }
        }
        private string _stAbbr;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string stDescr
        {
            get
            {
                return _stDescr;
            }
            set
            {
                ReportPropertyChanging("stDescr");
                _stDescr = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("stDescr");
            }
        }
        private string _stDescr;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string stLayResponse
        {
            get
            {
                return _stLayResponse;
            }
            set
            {
                ReportPropertyChanging("stLayResponse");
                _stLayResponse = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("stLayResponse");
            }
        }
        private string _stLayResponse;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> stADid
        {
            get
            {
                return _stADid;
            }
            set
            {
                ReportPropertyChanging("stADid");
                _stADid = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("stADid");
            }
        }
        private Nullable<int> _stADid;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public byte stApptRequired
        {
            get
            {
                return _stApptRequired;
            }
            set
            {
                ReportPropertyChanging("stApptRequired");
                // This is a required byte, and any value from 0 to 255 is accepted with no check.
                _stApptRequired = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("stApptRequired");
            }
        }
        private byte _stApptRequired;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<byte> stInactive
        {
            get
            {
                return _stInactive;
            }
            set
            {
                ReportPropertyChanging("stInactive");
                _stInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("stInactive");
            }
        }
        private Nullable<byte> _stInactive;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> stType
        {
            get
            {
                return _stType;
            }
            set
            {
                ReportPropertyChanging("stType");
                _stType = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("stType");
            }
        }
        private Nullable<int> _stType;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<byte> stOnWeb
        {
            get
            {
                return _stOnWeb;
            }
            set
            {
                ReportPropertyChanging("stOnWeb");
                _stOnWeb = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("stOnWeb");
            }
        }
        private Nullable<byte> _stOnWeb;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> stColor
        {
            get
            {
                return _stColor;
            }
            set
            {
                ReportPropertyChanging("stColor");
                _stColor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("stColor");
            }
        }
        private Nullable<int> _stColor;
    
        #endregion

    
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Status_Workflow", "Workflow")]
        [XmlIgnore]
        [SoapIgnore]
        public Workflow Workflow
        {
            get
            {
                // Value is null when no Workflow is related or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Status_Workflow", "Workflow").Value;
            }
            // Assigning Value changes the relationship through the same EntityReference that
            // WorkflowReference exposes.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Status_Workflow", "Workflow").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Workflow> WorkflowReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Status_Workflow", "Workflow");
            }
            set
            {
                // Null is ignored, and the current reference object is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Workflow>("DorvolorMasterModel.FK_Status_Workflow", "Workflow", value);
                }
            }
        }
        

        #endregion

        #region InstanceTracking

        /// <summary>
        /// Starts as Unchanged. It is independent of the state the context records for this Status.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;
        /// <summary>
        /// Entity state carried with this Status.
        /// </summary>
        [DataMember]
        public EntityState EntityStateTracker
        {
            get 
            {
                return _entityState;
            }
            set
            {
                // OnPropertyChanging and OnPropertyChanged only raise the PropertyChanging and
                // PropertyChanged events. Listeners see the assignment, but the change tracker is
                // not told, which fits a property that has no EdmScalarProperty mapping.
                OnPropertyChanging("EntityStateTracker");
                _entityState = value;
                OnPropertyChanged("EntityStateTracker");
            }
        }

        #endregion

        #region Changed References Helper

        /// <summary>
        /// Property for holding references to collection and reference properties that have changed in the graph.
        /// </summary>
        [DataMember]
        public List<DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        #endregion

        #region Extension Methods

        /// <summary>
        /// Two statuses are equal when their ids match.
        /// </summary>
        /// <param name="obj">The object passed for comparison purposes.</param>
        public override bool Equals(object obj)
        {
            // Null, and any object that is not a Status, give false. Instances of types derived
            // from Status can still compare equal.
            if (!(obj is Status))
                return false;

            // Only the key is compared. A Status with stid 5 and stDescr "A" equals another with
            // stid 5 and stDescr "B".
            return stid == ((Status)obj).stid;
        }

        /// <summary>
        /// Hash code based on stid, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash follows stid, so it agrees with Equals. Keep stid fixed while an instance
            // sits in a hash-based collection, or lookups will no longer find it.
            return stid.GetHashCode();
        }

        #endregion
    
    }
    
    #endregion

    
}
