/*
 * Declares a WCF service contract for schools with three operations: a lightweight SchoolSmall
 * list, the full School list, and a save that takes a whole list of School at once.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface ISchool : IBaseDataLayerContract
    {
        [OperationContract]
        List<SchoolSmall> GetSchoolListSmall();

        [OperationContract]
        List<School> GetSchools();

        [OperationContract]
        void SaveSchools(List<School> schools);
    }
}
