/*
 * Defines WCF operations to read orthodontists as one string, as a DataModel list or by id, and to
 * save a list of them. The older Entities type is written with its full namespace because only
 * DataModel is imported.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.BusinessLayer {
    [ServiceContract]
    public interface IOrthodontist : IBaseBusinessLayerContract {
        [OperationContract]
        string GetOrthodontists();

        [OperationContract]
        List<Orthodontist> GetOrthodontistEntities();

        [OperationContract]
        Orthodontist GetOrthodontist(int orthodontistId);

        [OperationContract]
        void SaveOrthodontists(List<Orthodontist> orthodontists);

        [OperationContract]
        List<Dorvolor.DataTypes.Entities.Orthodontist> GetOrthodontistEntitiesOld();
    }
}
