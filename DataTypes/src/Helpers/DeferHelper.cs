using System;
using System.Threading;

namespace Dorvolor.DataTypes.Helpers
{
    /// <summary>
    ///     Class to facilitate deferring object destruction to that of another object
    /// </summary>
    public class DeferHelper : IDisposable
    {
        private bool _isDisposed;
        private EventHandler _disposedEventHandler;

        #region IDisposable implementation
        /// <summary>
        ///     Raised when disposed.
        /// </summary>
        public event EventHandler Disposed
        {
            add
            {
                EventHandler original;
                EventHandler newValue;
                // Retry until no other thread replaced the handler list between the read and the
                // exchange. Delegates are immutable, so each pass builds a fresh combined list.
                do
                {
                    original = _disposedEventHandler;
                    newValue = (EventHandler)Delegate.Combine(original, value);
                }
                while (original != Interlocked.CompareExchange(ref _disposedEventHandler, newValue, original));
            }
            remove
            {
                EventHandler original;
                EventHandler newValue;
                // Same lock-free retry as add. Removing a handler that was never added leaves the
                // list unchanged.
                do
                {
                    original = _disposedEventHandler;
                    newValue = (EventHandler)Delegate.Remove(original, value);
                }
                while (original != Interlocked.CompareExchange(ref _disposedEventHandler, newValue, original));
            }
        }
        #endregion

        /// <summary>
        /// Runs only if Dispose() was never called. Finalization takes the false path and never
        /// raises Disposed.
        /// </summary>
        ~DeferHelper()
        {
            Dispose(false);
        }

        /// <summary>
        ///     Internal helper purely for calling <see cref="_disposedEventHandler"/>, so that the
        ///     Interlocked pattern doesn't need to be duplicated across IDisposable implementations.
        /// </summary>
        private void RaiseDisposedEvent()
        {
            // Read the field once so that a concurrent remove emptying the list can't turn the
            // null check into a call on null.
            var handler = _disposedEventHandler;
            if (handler != null) handler(this, new EventArgs());
        }

        /// <summary>
        ///     Helper that everything that directly or indirectly needs IDisposable can use,
        ///     so that the code is easier to maintain. Called on finalization, or Dispose if available.
        /// </summary>
        /// <param name="disposing">Indicates in disposal (true) or finalization (false) should occur.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
            }

            // Set this here too, in case an exception is thrown
            // Another call to Dispose should never result in everything being run twice anyway.
            _isDisposed = true;
        }

        /// <summary>
        /// Listeners are notified before the boolean overload runs, so they see the object before
        /// its cleanup.
        /// </summary>
        public void Dispose()
        {
            // MSDN Pattern for partially overriding dispose:
            //   http://msdn.microsoft.com/en-us/library/fs2xkftw%28v=vs.100%29.aspx

            // To provide an event per this pattern, simply override the virtual Dispose methods
            RaiseDisposedEvent();

            // Use the boolean overload
            Dispose(true);

            // Don't run a finalizer on this object if it exists.
            GC.SuppressFinalize(this);
        }
    }
}
