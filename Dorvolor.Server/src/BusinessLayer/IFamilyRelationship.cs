/*
 * Declares the WCF service contract for the list of family relationships and for reading and
 * storing a family member's photo as raw bytes; large images are limited by the binding's
 * message-size and array-length quotas.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface IFamilyRelationship : IBaseBusinessLayerContract
	{
		[OperationContract]
		List<FamilyRelationship> GetFamilyRelationships();

		[OperationContract]
		Byte[] GetFamilyMemberPhoto(int familyMemberId);

		[OperationContract]
		void SetFamilyMemberPhoto(int familyMemberId, Byte[] imageBytes);
	}
}
