using System;
using System.Diagnostics;

namespace Dorvolor.Client
{
    /// <summary>
    /// Times the section of code inside a using block. When enabled, the start callback (if any)
    /// runs on creation and the completed callback gets the elapsed milliseconds on Dispose; both
    /// receive the state, e.g. the name of the call. Disabled, it does nothing.
    /// </summary>
    public sealed class OurStopwatch : IDisposable
    {
        private readonly Action<long, object> _completed;
        private readonly object _state;
        private readonly Stopwatch _stopwatch;

        public OurStopwatch(Action<long, object> completed, Action<long, object> started, object state, bool isEnabled)
        {
            if (!isEnabled)
            {
                return;
            }

            _completed = completed;
            _state = state;
            _stopwatch = Stopwatch.StartNew();
            if (started != null)
            {
                started(0, state);
            }
        }

        public void Dispose()
        {
            if (_stopwatch == null)
            {
                return;
            }

            _stopwatch.Stop();
            if (_completed != null)
            {
                _completed(_stopwatch.ElapsedMilliseconds, _state);
            }
        }
    }
}
