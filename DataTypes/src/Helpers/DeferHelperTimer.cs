/*
 * Queues a thread-pool work item that sleeps for the given number of milliseconds and then calls
 * Dispose, so the helper disposes itself on a pool thread after that delay.
 */
using System.Threading;

namespace Dorvolor.DataTypes.Helpers
{
    public class DeferHelperTimer : DeferHelper
    {
        public int MillisecondWait { get; private set; }

        public DeferHelperTimer(int millisecondWait)
        {
            MillisecondWait = millisecondWait;
            ThreadPool.QueueUserWorkItem(
                state =>
                    {
                        Thread.Sleep(millisecondWait);
                        Dispose();
                    });
        }
    }
}
