using System.Collections.Generic;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.Server.BusinessLayer.Wrappers;
using Dorvolor.Server.BusinessLayer.Wrappers.CachableTypes;
using Dorvolor.Server.Contracts;
using Dorvolor.Server.BusinessLayer.Wrappers.Partials;
using Dorvolor.Server.BusinessLayer.Contracts;
using Dorvolor.Stubs.BusinessLayer;
using System.ServiceModel;
using Dorvolor.BusinessLayer;
using Dorvolor.DataTypes.Entities;
using Dorvolor.Server.Utilities;

namespace Dorvolor.Server.BusinessLayer
{
	/// <summary>
	/// WCF service contract for schools.
	/// </summary>
	[ServiceContract]
	public interface ISchool : IBaseBusinessLayerContract, IBaseServiceContract
	{
		/// <summary>
		/// Returns a smaller shape for lists. GetSchools returns full School objects, which are the
		/// type SaveSchools accepts.
		/// </summary>
		[OperationContract]
		List<SchoolSmall> GetSchoolListSmall();

		[OperationContract]
		List<School> GetSchools();

		[OperationContract]
		void SaveSchools(List<School> schools);
	}
}
