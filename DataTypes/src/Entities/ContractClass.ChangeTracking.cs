/*
 * Adds change-tracking state to the ContractClass entity so that it travels with the object in
 * data contract serialization. The state is an entity state value, wrapped in change
 * notifications, plus a list of changed entity references.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.Entities
{
    #region Selection partial
    using System;
    using System.Collections.Generic;
    using System.Data.Objects.DataClasses;

    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="ContractClass")]
    public partial class ContractClass : EntityObject
    {
        [DataMemberAttribute()]
        public System.Data.EntityState EntityStateTracker
        {
            get
            {
                return _entityState;
            }
            set
            {
                // Change events wrap the write so property change listeners see it.
                this.OnPropertyChanging("EntityStateTracker");
                this._entityState = value;
                this.OnPropertyChanged("EntityStateTracker");
            }
        }
        /// <summary>
        /// Has no initializer, so it is null until it is assigned or filled on deserialization.
        /// </summary>
        [DataMemberAttribute()]
        public List<Helpers.ChangedEntityReferenceHelper> ChangedReferences
        {
            get; set;
        }
    /// <summary>
    /// Defaults to Unchanged, so a newly constructed entity reports Unchanged until
    /// EntityStateTracker is written.
    /// </summary>
    private System.Data.EntityState _entityState = System.Data.EntityState.Unchanged; 
    }
    #endregion


}
