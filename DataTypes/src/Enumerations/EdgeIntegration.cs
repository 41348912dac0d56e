/*
 * Serializable integrations and features, numbered explicitly from 1 to 50 with no gaps. Members
 * 29 to 41, 44 and 45 carry Obsolete with the same message, so any reference to them raises a
 * warning at build time, while their numbers stay declared.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations {
	[Serializable]
	public enum EdgeIntegration {
		PatientTracker = 1,

		TreatmentHub = 2,

		EdgeImaging = 3,

		EdgeAnimations = 4,

		HrManager = 5,

		Dolphin = 6,

		EdgeReminders = 7,

		HouseCalls = 8,

		CensusFactSheet = 9,

		OrthoBanc = 10,

		Sesame = 11,

		DemandForce = 12,

		InVivo = 13,

		KodakOms = 14,

		Orchestrate = 15,

		SureSmile = 16,

		XWebCreditCard = 17,

		XWebAch = 18,

		ElementCreditCard = 19,

		ElementAch = 20,

		OnlineForms = 21,

		ClaimConnect = 22,

		OrthoCad = 23,

		VancoSwipe = 24,

		Gaidge = 25,

		bLink = 26,

		PandaPerio = 27,

		PresenterMode = 28,

        /// <summary>
        /// Members 29 through 41, covering operating system and word processor entries, are all
        /// marked Obsolete; EdgeMobile resumes the active members at 42.
        /// </summary>
        [Obsolete("This is no longer tracked as a feature")]
		Xp_64Bit = 29,

        [Obsolete ("This is no longer tracked as a feature")]
		Xp_32Bit = 30,

        [Obsolete ("This is no longer tracked as a feature")]
		Vista_64Bit = 31,

        [Obsolete ("This is no longer tracked as a feature")]
		Vista_32Bit = 32,

        [Obsolete ("This is no longer tracked as a feature")]
		Win7_64Bit = 33,

        [Obsolete ("This is no longer tracked as a feature")]
		Win7_32Bit = 34,

        [Obsolete ("This is no longer tracked as a feature")]
		Win8_64Bit = 35,

        [Obsolete ("This is no longer tracked as a feature")]
		Win8_32Bit = 36,

        [Obsolete ("This is no longer tracked as a feature")]
		Word2007 = 37,

        [Obsolete ("This is no longer tracked as a feature")]
		Word2010_32Bit = 38,

        [Obsolete ("This is no longer tracked as a feature")]
		Word2010_64Bit = 39,

        [Obsolete ("This is no longer tracked as a feature")]
		Word2013_32Bit = 40,

        [Obsolete ("This is no longer tracked as a feature")]
		Word2013_64Bit = 41,

		EdgeMobile = 42,

		TeleVox = 43,

        /// <summary>
        /// Two more Obsolete members sit at 44 and 45, after TeleVox, and the active members
        /// continue from 46 to 50.
        /// </summary>
        [Obsolete("This is no longer tracked as a feature")]
        Win8_1_64Bit = 44,

        [Obsolete ("This is no longer tracked as a feature")]
        Win8_1_32Bit = 45,

        Invisalign = 46,

        Dimaxis = 47,

        PatientRewards = 48,

        MotionView = 49,

        Dentma = 50
	}
}
