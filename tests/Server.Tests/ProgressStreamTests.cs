using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Dorvolor.Server.Tests
{
    public class ProgressStreamTests
    {
        [Fact]
        public void ReadsReportThePercentageReadBeforeEachChunk()
        {
            var reported = new List<int>();
            var allReported = new CountdownEvent(5);
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            worker.ProgressChanged += (s, e) => { lock (reported) reported.Add(e.ProgressPercentage); allReported.Signal(); };
            var stream = new ProgressStream(new MemoryStream(new byte[2048]), worker);
            stream.SetLength(2048);

            var buffer = new byte[512];
            int total = 0, read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                total += read;

            Assert.Equal(2048, total);
            Assert.True(allReported.Wait(5000));
            Assert.Equal(new[] { 0, 25, 50, 75, 100 }, reported.OrderBy(p => p));
        }

        [Fact]
        public void CancelledWorkerEndsTheStream()
        {
            var worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            var stream = new ProgressStream(new MemoryStream(new byte[100]), worker);
            worker.CancelAsync();

            Assert.Equal(0, stream.Read(new byte[10], 0, 10));
            Assert.Equal(0, stream.Position);
        }
    }
}
