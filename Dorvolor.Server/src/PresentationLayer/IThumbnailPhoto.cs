/*
 * Reads thumbnail photos for operators, responsible parties, family members and professionals,
 * each addressed by its own int id. Getters return a ThumbnailWrapper while setters take raw
 * bytes, and operator photos can only be read through this contract.
 */
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract]
	public interface IThumbnailPhoto : IBasePresentationLayerContract
	{
		[OperationContract]
		ThumbnailWrapper GetOperatorPhoto(int operatorId);

		[OperationContract]
		ThumbnailWrapper GetResponsiblePartyPhoto(int responsiblePartyId);

		[OperationContract]
		void SetResponsiblePartyPhoto(int responsiblePartyId, byte[] imageBytes);

		[OperationContract]
		ThumbnailWrapper GetFamilyMemberPhoto(int familyMemberId);

		[OperationContract]
		void SetFamilyMemberPhoto(int familyMemberId, byte[] imageBytes);

		[OperationContract]
		ThumbnailWrapper GetProfessionalPhoto(int professionalId);

		[OperationContract]
		void SetProfessionalPhoto(int professionalId, byte[] imageBytes);
	}
}
