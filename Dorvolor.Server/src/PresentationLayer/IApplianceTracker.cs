using System;
using System.ServiceModel;
using System.Collections.Generic;

using Dorvolor.DataTypes;
using System.Diagnostics.CodeAnalysis;

namespace Dorvolor.Server.PresentationLayer {

	/// <summary>
	/// The IApplianceTracker service contract
	/// </summary>
	[ServiceContract]
	public interface IApplianceTracker : IBasePresentationLayerContract {

		/// <summary>
		/// Gets the sent appliances specified by the patient id
		/// </summary>
		/// <returns>The appliances</returns>
		[OperationContract]
		string GetSentAppliances();

		/// <summary>
		/// Gets the destinations
		/// </summary>
		/// <returns>the destinations</returns>
		[OperationContract]
		List<ApplianceDestination> GetDestinations();

		/// <summary>
		/// Gets the appliances
		/// </summary>
		/// <returns>the appliances</returns>
		[OperationContract]
		List<Appliance> GetAppliances();

		/// <summary>
		/// Saves the destinations
		/// </summary>
		/// <param name="destinations">the appliacne destinations</param>
		[OperationContract]
		void SaveDestinations( List<ApplianceDestination> destinations );

		/// <summary>
		/// Saves the appliances
		/// </summary>
		/// <param name="appliances">the appliances</param>
		[OperationContract]
		void SaveAppliances( List<Appliance> appliances );

		/// <summary>
		/// Updates the sent appliance
		/// </summary>
		/// <param name="patientId">the patient id</param>
		/// <param name="applianceTrackerId">the tracker to update</param>
		/// <param name="sent">date sent</param>
		/// <param name="expected">the date the patient should have received the appliance</param>
		/// <param name="completed">the date that the device was completed</param>
		/// <remarks>
		/// This method is not affected by Storeall and will overwrite nulls
		/// </remarks>
		[OperationContract( IsOneWay = true )]
		void UpdateSentAppliance( int patientId, int applianceTrackerId, DateTime? sent, DateTime? expected, DateTime? completed );

		/// <summary>
		/// Updates the sent appliance
		/// </summary>
		/// <param name="patientId">the patient id</param>
		/// <param name="applianceTrackerId">the tracker to update</param>
		/// <param name="sent">date sent</param>
		/// <param name="expected">the date the patient should have received the appliance</param>
		/// <param name="completed">the date that the device was completed</param>
		/// <param name="notes">the appliance note</param>
		/// <remarks>
		/// This method is not affected by Storeall and will overwrite nulls
		/// </remarks>
		[OperationContract( IsOneWay = true )]
		void UpdateSentAppliance2( int patientId, int applianceTrackerId, DateTime? sent, DateTime? expected, DateTime? completed, 
			[SuppressMessage( "Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string" )]
			string notes );

		/// <summary>
		/// Updates the sent appliance
		/// </summary>
		/// <param name="patientId">the patient id</param>
		/// <param name="applianceTrackerId">the tracker to update</param>
		/// <param name="sent">date sent</param>
		/// <param name="expected">the date the patient should have received the appliance</param>
		/// <param name="completed">the date that the device was completed</param>
		/// <param name="notes">the appliance note</param>
		/// <remarks>
		/// This method is not affected by Storeall and will overwrite nulls
		/// </remarks>
		[OperationContract( IsOneWay = true )]
		void UpdateSentApplianceExcludeNull( int patientId, int applianceTrackerId, DateTime? sent, DateTime? expected, DateTime? completed, string notes );
	}
}
