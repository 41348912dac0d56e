/*
 * Represents a named view as an Entity Framework entity, keyed by ovid, with a byte flag for
 * inactivity and a link to its OperatoryViewDetails rows. Scalar setters report each change to the
 * EF change tracker around StructuralObject.SetValidValue. IsInactive and ActiveStatus expose the
 * byte flag as a bool and as localized text from Messages. EntityStateTracker and
 * ChangedReferences hold a separately serialized state for IEntityStateTracking.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="OperatoryView")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
	public class OperatoryView : EntityObject, IEntityStateTracking
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new OperatoryView object.
        /// </summary>
        /// <param name="ovid">Initial value of the ovid property.</param>
        /// <param name="ovName">Initial value of the ovName property.</param>
        /// <param name="ovInactive">Initial value of the ovInactive property.</param>
        public static OperatoryView CreateOperatoryView(int ovid, string ovName, byte ovInactive)
        {
            // Assigns through the setters, so each initial value raises change notifications like
            // any later edit.
            OperatoryView operatoryView = new OperatoryView();
            operatoryView.ovid = ovid;
            operatoryView.ovName = ovName;
            operatoryView.ovInactive = ovInactive;
            return operatoryView;
        }

        #endregion
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int ovid
        {
            get
            {
                return _ovid;
            }
            set
            {
                // Skips the notification pair when the key is set to its current value.
                if (_ovid != value)
                {
                    ReportPropertyChanging("ovid");
                    _ovid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ovid");
                }
            }
        }
        private int _ovid;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string ovName
        {
            get
            {
                return _ovName;
            }
            set
            {
                ReportPropertyChanging("ovName");
                // False marks ovName as required, so SetValidValue refuses null.
                _ovName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ovName");
            }
        }
        private string _ovName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte ovInactive
        {
            get
            {
                return _ovInactive;
            }
            set
            {
                // Unlike ovid, this setter reports a change even when the new byte equals the old
                // one.
                ReportPropertyChanging("ovInactive");
                _ovInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ovInactive");
            }
        }
        private byte _ovInactive;

        #endregion
        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_OperatoryViewDetails_OperatoryView", "OperatoryViewDetails")]
        public EntityCollection<OperatoryViewDetails> OperatoryViewDetails
        {
            get
            {
                // Resolved through the RelationshipManager under
                // FK_OperatoryViewDetails_OperatoryView; a null assignment below is ignored.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OperatoryViewDetails>("DorvolorMasterModel.FK_OperatoryViewDetails_OperatoryView", "OperatoryViewDetails");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OperatoryViewDetails>("DorvolorMasterModel.FK_OperatoryViewDetails_OperatoryView", "OperatoryViewDetails", value);
                }
            }
        }

        #endregion
        public bool IsInactive 
        { 
            // Only the value 1 counts as inactive; 0, 2 or any other byte reads as active.
            get { return ovInactive == 1; }
            set 
            {
                // Notifies listeners about the derived ActiveStatus text, since its value depends
                // on ovInactive. The ovInactive assignment in between raises its own reported
                // change, so the order is ActiveStatus changing, then ovInactive changing and
                // changed, then ActiveStatus changed.
                OnPropertyChanging("ActiveStatus");
                // Writes only 1 or 0, so a stored value such as 2 becomes 0 when false is
                // assigned.
                if (value)
                {
                    ovInactive = 1;
                }
                else
                {
                    ovInactive = 0;
                }
                OnPropertyChanged("ActiveStatus");
            }
        }
        public string ActiveStatus
        {
            get
            {
                // For example, ovInactive 1 gives Messages.Inactive and ovInactive 0 gives
                // Messages.Active.
                return IsInactive ? Messages.Inactive : Messages.Active;
            }
        }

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
                // Stored without notifications, so this value is independent of the EntityState EF
                // keeps for the object.
                _entityState = value;
            }
        }
        /// <summary>
        /// Starts as Unchanged until the caller marks the entity otherwise.
        /// </summary>
        private EntityState _entityState=EntityState.Unchanged;

        /// <summary>To keep track of references.</summary>
        [DataMemberAttribute()]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set;}
    }
}
