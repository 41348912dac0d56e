using System.Collections.Generic;
using System.ServiceModel;

using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.BusinessLayer {
    /// <summary>
    /// Service contract for aligner patient data. It is a simple pair of a load call and a batch
    /// save.
    /// </summary>
    [ServiceContract]
    public interface IInvisalign : IBaseBusinessLayerContract {
        /// <summary>
        /// Returns every aligner patient record, with no filter.
        /// </summary>
        [OperationContract]
        List<InvisalignPatient> GetPatients();

        /// <summary>
        /// Saves the Invisalign patient information.
        /// </summary>
        /// <param name="patients">The collection of Invisalign patient information.</param>
        [OperationContract]
        void SavePatients(List<InvisalignPatient> patients);
    }
}
