using System;
using Dorvolor.Server.PresentationLayer;
using Dorvolor.DataTypes;
using Dorvolor.Server.Common;
using System.ServiceModel;

using System.Collections.Generic;
using System.Linq;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Helpers
{
    /// <summary>
    /// Timing summary for one service. Count, AverageLength and TotalLength are recomputed only
    /// when Durations is assigned, so adding to the list afterwards leaves them unchanged.
    /// </summary>
    public class CommManagerCallLog
    {
        private List<long> _durations;
        /// <summary>
        /// Gets or sets the durations.
        /// </summary>
        /// <value>
        /// The durations.
        /// </value>
        public List<long> Durations
        {
            get
            {
                return _durations;
            }
            set
            {
                // Null resets all three values to 0. Pass null rather than an empty list, because
                // Average throws InvalidOperationException on an empty sequence.
                _durations = value;
                Count = _durations == null ? 0 : _durations.Count;
                AverageLength = _durations == null ? 0.0 : _durations.Average();
                TotalLength = _durations == null ? 0 : _durations.Sum();
            }
        }
        /// <summary>
        /// Gets or sets the name of the service.
        /// </summary>
        /// <value>
        /// The name of the service.
        /// </value>
        private string _serviceName;
        public string ServiceName
        {
            get
            {
                return _serviceName;
            }
            set
            {
                _serviceName = value;
                if (_serviceName != null)
                {
                    // Strips namespace text for display. Example:
                    // "Dorvolor.Server.PresentationLayer.ISystemData" becomes "ISystemData". The
                    // text is replaced wherever it occurs, not only at the start.
                    _serviceName = _serviceName.Replace("Dorvolor.Server.", "")
                        .Replace("PresentationLayer.", "");
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance has changed since the last time it was logged.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has changed; otherwise, <c>false</c>.
        /// </value>
        public bool IsChanged { get; set; }
        /// <summary>
        /// Gets the average length.
        /// </summary>
        /// <value>
        /// The length of the average.
        /// </value>
        public double AverageLength { get; private set; }
        /// <summary>
        /// Gets the total length.
        /// </summary>
        /// <value>
        /// The length of the total.
        /// </value>
        public long TotalLength { get; private set; }
        private int _count;
        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        public int Count
        {
            get
            {
                return _count;
            }
            private set
            {
                // IsChanged is set only when the count differs. A same-length list with other
                // durations leaves it as it was, and nothing in this class clears it.
                if (_count != value)
                {
                    IsChanged = true;
                }
                _count = value;
            }
        }
    }
}
