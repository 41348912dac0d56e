/*
 * Declares the WCF contract for miscellaneous charges and charge groups: listing active or all
 * charges, bulk saves, and a late-fee lookup that returns a single int.
 */
namespace Dorvolor.Server.DataLayer {
    using System.Collections.Generic;
    using System.ServiceModel;
    using Dorvolor.DataTypes.DataModel;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.Enumerations;
    using Dorvolor.DataTypes.DataClasses;

    [ServiceContract]
    public interface IMiscCharge : IBaseDataLayerContract, IBaseServiceContract {
        /// <summary>
        /// Gets Active Misc Charges
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<MiscellaneousCharge> GetActiveMiscCharges();

        [OperationContract]
        List<MiscellaneousCharge> GetMiscellaneousCharges();

        [OperationContract]
        void SaveMiscellaneousCharges(List<MiscellaneousCharge> chargesToSave);

        [OperationContract]
        int GetLateFeeId();
    
        /// <summary>
        /// Charge groups take an includeInactive flag, while charges use separate active and full
        /// getters instead.
        /// </summary>
        [OperationContract]
        List<MiscChargeGroup> GetMiscellaneousChargeGroups(bool includeInactive);
    
        [OperationContract]
        void SaveMiscellaneousChargeGroups(List<MiscChargeGroup> chargeGroups);
    }
}
