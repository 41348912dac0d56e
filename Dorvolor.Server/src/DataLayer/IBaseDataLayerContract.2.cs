using Dorvolor.DataTypes.Enumerations;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.DataLayer
{
    public partial interface IBaseDataLayerContract
    {


    }
}
