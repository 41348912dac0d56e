/*
 * Process-wide router that passes client exceptions to whatever handlers are subscribed to
 * RouteException. Callers get the shared Instance, created lazily on first access, and call
 * HandleClientException. When nothing is subscribed, the exception is silently dropped.
 */
using System;
using System.Threading;

namespace Dorvolor.DataTypes.Helpers
{
    public class ExceptionRouter
    {
        #region Instance Properties

        private static ExceptionRouter _instance;

        public static ExceptionRouter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ExceptionRouter();
                }
                return _instance;
            }
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// The displayException flag, true by default, is only carried in the event args;
        /// subscribers decide whether to show the exception.
        /// </summary>
        public void HandleClientException(Exception ex, bool displayException = true)
        {
            OnRaiseRouteException(new ExceptionRouterEventArgs
            {
                Exception = ex,
                DisplayException = displayException
            });
        }

        private void OnRaiseRouteException(ExceptionRouterEventArgs exceptionRouterEventArgs)
        {
            EventHandler<ExceptionRouterEventArgs> handler = Interlocked.CompareExchange(ref RouteException, null, null);
            if (handler != null)
            {
                handler(this, exceptionRouterEventArgs);
            }
        }

        #endregion

        #region Instance Events

        public event EventHandler<ExceptionRouterEventArgs> RouteException;
        #endregion
    }
}
