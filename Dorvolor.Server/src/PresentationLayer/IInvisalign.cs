namespace Dorvolor.Server.PresentationLayer
{
	using System.Collections.Generic;
	using Dorvolor.DataTypes;
	using Dorvolor.DataTypes.DataClasses;


    /// <summary>
    /// WCF contract for clear-aligner patient enrollment. SavePatients applies the requested
    /// changes in bulk.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IInvisalign : IBasePresentationLayerContract, IBaseServiceContract
    {

        /// <summary>
        /// Used to retrieve a list of all Invisalign users.
        /// </summary>
        /// <returns>Returns a list of all Invisalign users.</returns>
        [System.ServiceModel.OperationContractAttribute()]
        List<InvisalignPatient> GetPatients();

        /// <summary>
        /// Used to bulk update a list of Invisalign users with regard to Invisalign enrollment.
        /// </summary>
        /// <param name="patients">A list of all Invisalign users, along with the requested update to their account.</param>
        [System.ServiceModel.OperationContractAttribute()]
        void SavePatients(List<InvisalignPatient> patients);

    }
}
