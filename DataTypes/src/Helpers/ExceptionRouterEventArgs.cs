using System;

namespace Dorvolor.DataTypes.Helpers
{
    /// <summary>
    ///   Event handler that is invoked after one of the Error Router handlers have completed.
    /// </summary>
    public class ExceptionRouterEventArgs : EventArgs
    {
        #region Instance Properties

        public Exception Exception { get; set; }
        /// <summary>
        /// Tells the handler whether to show the exception to the user.
        /// </summary>
        public bool DisplayException { get; set; }

        #endregion
    }
}
