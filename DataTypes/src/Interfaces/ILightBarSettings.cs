using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Interfaces
{
    
    /// <summary>
    /// Display and filter settings for the light-bar queue. These are bound through
    /// INotifyPropertyChanged, so setters should raise PropertyChanged.
    /// </summary>
    public interface ILightBarSettings : INotifyPropertyChanged
    {
        #region property ChairId
        /// <summary>
        /// Property ChairId
        /// </summary>
        int ChairId { get; set; }
        #endregion

        #region property Chairs
        /// <summary>
        /// Property Chairs
        /// </summary>
        List<GridColumnApplied> Chairs { get; set; }
        #endregion

        #region property OfficeFilterId
        /// <summary>
        /// Property OfficeFilterId
        /// </summary>
        int OfficeFilterId { get; set; } 
        #endregion

        #region property OrthodontistFilterId
        /// <summary>
        /// Property OrthodontistFilterId
        /// </summary>
        int OrthodontistFilterId { get; set; }
        #endregion

        #region property QueueSize
        /// <summary>
        /// Property QueueSize
        /// </summary>
        int QueueSize { get; set; }
        #endregion

        #region property Style
        /// <summary>
        /// Property Style
        /// </summary>
        LightBarStyle Style { get; set; }
        #endregion

        #region property Orientation
        /// <summary>
        /// Property Orientation
        /// </summary>
        Orientation Orientation { get; set; }
        #endregion

        #region property WaitThreshold
        /// <summary>
        /// Property WaitThreshold
        /// </summary>
        int WaitThreshold { get; set; }
        #endregion

        #region property IsOrderedByQueue
        /// <summary>
        /// Property IsOrderedByQueue
        /// </summary>
        bool IsOrderedByQueue { get; set; }
        #endregion

        #region property IsOrthodontistsCombined
        /// <summary>
        /// Property IsOrthodontistsCombined
        /// </summary>
        bool IsOrthodontistsCombined { get; set; }
        #endregion

        #region property IsNameHidden
        /// <summary>
        /// Property IsNameHidden
        /// </summary>
[Obsolete]
        bool IsNameHidden { get; set; }
        #endregion

        #region property IsLastNameVisible
        /// <summary>
        /// Property IsLastNameVisible
        /// </summary>
        bool IsLastNameVisible { get; set; }
        #endregion

        #region property IsNickNameVisible
        /// <summary>
        /// Property IsNickNameVisible
        /// </summary>
        bool IsNickNameVisible { get; set; }
        #endregion

        #region property IsProcedureHidden
        /// <summary>
        /// Property IsProcedureHidden
        /// </summary>
        bool IsProcedureHidden { get; set; }
        #endregion

        #region property IsOrthodontistHidden
        /// <summary>
        /// Property IsOrthodontistHidden
        /// </summary>
        bool IsOrthodontistHidden { get; set; }
        #endregion

        #region property IsAssistantHidden
        /// <summary>
        /// Property IsAssistantHidden
        /// </summary>
        bool IsAssistantHidden { get; set; }
        #endregion

        #region property IsQueueNumberOnLeft
        /// <summary>
        /// Property IsQueueNumberOnLeft
        /// </summary>
        bool IsQueueNumberOnLeft { get; set; }
        #endregion
    }
}
