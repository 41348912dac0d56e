/*
 * Declares WCF operations for schools. It offers a small list form and a full list, and saves the
 * full list back in one call.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface ISchool : IBasePresentationLayerContract
    {
        [OperationContract]
        List<SchoolSmall> GetSchoolListSmall();

        [OperationContract]
        List<School> GetSchools();

        [OperationContract]
        void SaveSchools(List<School> schools);
    }
}
