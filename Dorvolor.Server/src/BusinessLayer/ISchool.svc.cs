/*
 * Declares the WCF contract for reading schools in small and full form and for saving the full
 * list.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using System.ServiceModel;
using Dorvolor.DataTypes.Entities;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface ISchool : IBaseBusinessLayerContract, IBaseServiceContract
	{
		/// <summary>
		/// SchoolSmall is a lighter type than the School list returned by GetSchools.
		/// </summary>
		[OperationContract]
		List<SchoolSmall> GetSchoolListSmall();

		[OperationContract]
		List<School> GetSchools();

		[OperationContract]
		void SaveSchools(List<School> schools);
	}
}
