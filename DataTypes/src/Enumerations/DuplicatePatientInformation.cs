/*
 * Serializable duplicate patient checks with power-of-two values from 1 to 16, each one occupying
 * its own bit.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations {
	[Serializable()]
	public enum DuplicatePatientInformation {
		FirstAndLastName = 1,
		PrimaryCode = 2,
		SecondaryCode = 4,
		NoPrimaryCodeAfterAlreadySet = 8,
		FirstAndLastNameAndBirthdate = 16
	}
}
