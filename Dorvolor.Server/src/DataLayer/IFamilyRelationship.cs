using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// WCF service interface providing operations on FamilyRelationship objects.
    /// </summary>
    [ServiceContract]
    public interface IFamilyRelationship:IBaseDataLayerContract
    {
        /// <summary>
        /// Returns list of FamilyRelationships.
        /// </summary>
        [OperationContract]
        List<FamilyRelationship> GetFamilyRelationships();

        /// <summary>
        /// Gets the Family Member Photo from DB.
        /// </summary>
        [OperationContract]
        byte[] GetFamilyMemberPhoto(int familyMemberId);

        /// <summary>
        /// Sets the Family Member Photo in DB.
        /// </summary>
        [OperationContract]
        void SetFamilyMemberPhoto(int familyMemberId, byte[] imageBytes);
    }
}
