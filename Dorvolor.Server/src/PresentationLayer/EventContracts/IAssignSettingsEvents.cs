/*
 * Declares one one-way WCF notification that delivers settings as a string together with an
 * AssignSettingsType value. The sender gets no reply.
 */
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
	[ServiceContract]
	public interface IAssignSettingsEvents : IBaseEventContract
	{
		[OperationContract(IsOneWay = true)]
		void OnAssignSettings(string settingsData, AssignSettingsType assignType);
	}
}
