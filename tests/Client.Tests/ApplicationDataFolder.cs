using System;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using Xunit;

namespace Dorvolor.Client.Tests
{
    /// <summary>
    /// Points the user's application data folder (XDG_CONFIG_HOME under Mono), where the client
    /// keeps its settings file and upload queue, at a fresh folder for the tests that use it.
    /// </summary>
    public class ApplicationDataFolder : IDisposable
    {
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ApplicationDataFolder()
        {
            Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
        }

        public string Folder { get; private set; }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previous);
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("Application data")]
    public class ApplicationDataCollection : ICollectionFixture<ApplicationDataFolder>
    {
    }

    /// <summary>
    /// Runs posted work on a dispatcher thread, as the client's UI thread does (Mono has no
    /// DispatcherSynchronizationContext).
    /// </summary>
    public class DispatcherContext : SynchronizationContext
    {
        private readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;

        public override void Post(SendOrPostCallback d, object state)
        {
            _dispatcher.BeginInvoke(DispatcherPriority.Normal, d, state);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            _dispatcher.Invoke(DispatcherPriority.Normal, d, state);
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>
        /// Runs the dispatcher until the condition holds or the time is up.
        /// </summary>
        public static void RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            var frame = new DispatcherFrame();
            var end = DateTime.Now + timeout;
            Action check = null;
            check = () =>
            {
                Thread.Sleep(50);
                if (condition() || DateTime.Now > end)
                    frame.Continue = false;
                else
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, check);
            };
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, check);
            Dispatcher.PushFrame(frame);
        }
    }
}
