using System;
using System.Runtime.Serialization;

using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Not mapped to a table. It only carries a report and its rendered label file between
    /// services.
    /// </summary>
    [DataContract]
    public class QuickLabel
    {
        #region Properties

        /// <summary>
        /// Report details for the label.
        /// </summary>
        [DataMember]
        public EdgeReport ReportDetails
        { get; set; }

        #endregion Properties

        #region Fields

        /// <summary>
        /// Raw bytes of PDF or TIF label.
        /// </summary>
        [DataMember]
        public Byte[] FileBytes
        { get; set; }

        /// <summary>
        /// Has no DataMember, so under the DataContract it is not serialized and resets to false on
        /// the receiving side.
        /// </summary>
        public Boolean IsChanged
        { get; set; }

        #endregion Fields
    }
}
