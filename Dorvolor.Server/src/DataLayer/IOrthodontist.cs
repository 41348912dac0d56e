using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;
using System.Collections.Generic;
using Dorvolor.DataTypes.Entities;
using System.Data.SqlClient;

namespace Dorvolor.Server.DataLayer {
    /// <summary>
    /// Orthodontists. The Old operation returns the Entities type.
    /// </summary>
    [ServiceContract]
    public interface IOrthodontist : IBaseDataLayerContract, IBaseServiceContract{
        /// <summary>
        /// Returns the orthodontists as one string.
        /// </summary>
        [OperationContract]
        string GetOrthodontists();

        /// <summary>
        /// Gets orthodontist entities from the database.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.Orthodontist> GetOrthodontistEntities();

        /// <summary>
        /// Gets a specific orthodontist by orthodonist id. Returns null if not found.
        /// </summary>
        /// <param name="orthodontistId"></param>
        /// <returns></returns>

        [OperationContract]
        Dorvolor.DataTypes.DataModel.Orthodontist GetOrthodontist(int orthodontistId);

        /// <summary>
        /// Saves orthodontists.
        /// </summary>
        /// <param name="orthodontists"></param>
        [OperationContract]
        void SaveOrthodontists(List<Dorvolor.DataTypes.DataModel.Orthodontist> orthodontists);

        /// <summary>
        /// Returns Entities.Orthodontist, a different type from the DataModel version the other
        /// calls use.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.Entities.Orthodontist> GetOrthodontistEntitiesOld();
    }
}
