using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Dorvolor.Client.Managers;
using Dorvolor.DataTypes;
using Dorvolor.Server.LoginLayer;
using Xunit;

namespace Dorvolor.Client.Tests
{
    [Collection("Application data")]
    public class UploadQueueTests
    {
        /// <summary>
        /// The item is queued without the server's queue id (no server here): the private Upload
        /// is the step that writes the queue file. Every send then fails, so after three retries
        /// the file moves to the Failed folder.
        /// </summary>
        [Fact]
        public void QueuedItemIsWrittenToTheUploadFolderAndMovedToFailedAfterItsRetries()
        {
            string queued = null, failedFolder = null, pendingFolder = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    SynchronizationContext.SetSynchronizationContext(new DispatcherContext());
                    Globals.DatabaseInfo = new DbInfo { Identifier = Guid.NewGuid() };
                    var manager = new UploadManager();
                    manager.Setup(Globals.OperatorId);
                    var data = new UploadData { QueueId = 42, MelsaFenData = new MelsaFenData { FileName = "ceph.trace.xml", CompressedBytes = new byte[] { 1, 2, 3 } } };
                    typeof(UploadManager).GetMethod("Upload", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(manager, new object[] { data, "ceph.trace.xml", UploadPriority.High });

                    pendingFolder = manager.UploadDir;
                    failedFolder = Path.Combine(manager.UploadDir, "Failed");
                    queued = Path.GetFileName(Directory.GetFiles(pendingFolder)[0]);
                    try
                    {
                        DispatcherContext.RunUntil(() => Directory.GetFiles(failedFolder).Length > 0, TimeSpan.FromSeconds(30));
                    }
                    catch (TargetInvocationException ex) when (ex.InnerException is TypeInitializationException)
                    {
                        // After the move, the failed item's status goes to the server, whose
                        // endpoint addresses can't load here (no PresentationFramework under Mono).
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.Start();
            thread.Join();

            Assert.Null(error);
            Assert.Equal("((" + (byte)UploadPriority.High + "))ceph.trace.xml.42.xml", queued);
            Assert.Empty(Directory.GetFiles(pendingFolder));
            Assert.Equal(queued, Path.GetFileName(Directory.GetFiles(failedFolder)[0]));
        }
    }
}
