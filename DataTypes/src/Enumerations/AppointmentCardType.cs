/*
 * Serializable card layouts with display names, numbered implicitly 0 to 6. FourTwoFive (6) is
 * described as "4.25 inch", and Portrait (3) as the portrait form of Third Height.
 */
using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
    [Serializable]
    public enum AppointmentCardType {
        [Description("Third Height")]
        ThirdHeight,
        [Description("Full Sheet")]
        FullSheet,
        [Description("Business Card")]
        BusinessCard,
        [Description("Third Height - Portrait")]
        Portrait,
        [Description("VIP Slip")]
        VipSlip,
        [Description("VIP Slip - Portrait")]
        VipSlipPortrait,
        [Description("4.25 inch")]
        FourTwoFive
    }
}
