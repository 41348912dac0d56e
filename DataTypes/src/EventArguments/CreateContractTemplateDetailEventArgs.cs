using System;
using System.Collections.Generic;
using System.Linq;

namespace Dorvolor.DataTypes.EventArguments
{
    /// <summary>
    /// Sent after contract template details are created. The list has no initializer and may be
    /// null.
    /// </summary>
    public class CreateContractTemplateDetailEventArgs : EventArgs
    {
      
            /// <summary>
        /// Holds a list of records that have just been created from the original contract template setup
        /// </summary>
        public List<DataClasses.ContractTemplateDetail> CreatedContractTemplateDetails { get; set; }

    }

}
