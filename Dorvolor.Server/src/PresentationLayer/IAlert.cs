using System.ServiceModel;
using System.Collections.Generic;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using System.Diagnostics.CodeAnalysis;

namespace Dorvolor.Server.PresentationLayer {

	/// <summary>
	/// The IAlert service contract
	/// </summary>
	[ServiceContract]
	public interface IAlert : IBasePresentationLayerContract {

		/// <summary>
		/// Gets the default alerts
		/// </summary>
		/// <returns>the default alerts</returns>
		[OperationContract]
		[SuppressMessage( "Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int" )]
		List<DefaultAlert> GetDefaultAlerts();

		/// <summary>
		/// Saves the default alerts
		/// </summary>
		/// <param name="defaultAlerts">the default alerts</param>
		[OperationContract]
		void SaveDefaultAlerts( List<DefaultAlert> defaultAlerts );

		/// <summary>
		/// Gets the alerts for the patient
		/// </summary>
		/// <param name="patientId">The patient Id</param>
		/// <param name="alertType">The target alert type</param>
		/// <returns>the alerts</returns>
		[OperationContract]
		List<Alert> GetAlerts( int patientId, AlertType alertType );
	}
}
