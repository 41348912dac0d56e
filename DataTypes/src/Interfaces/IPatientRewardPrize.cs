/*
 * A reward prize with optional point cost, quantity, image bytes, inventory flag, pending request
 * count and history. It raises INotifyPropertyChanged events so bound views can react to edits.
 * IsDirty and InactiveState have no setters, so the implementer derives or tracks them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface IPatientRewardPrize : INotifyPropertyChanged
    {
        string Name { get; set; }
        int Id { get; set; }
        int? PointCost { get; set; }
        int Quantity { get; set; }
        string UserDefined1 { get; set; }
        string UserDefined2 { get; set; }
        byte[] Image { get; set; }
        bool IsInactive { get; set; }
        bool IsInventoryTrackingEnabled { get; set; }
        int PendingRequestCount { get; set; }
        bool IsDirty { get; }
        string InactiveState { get; }
        List<PatientRewardPrizeHistory> History { get; set; }
    }
}
