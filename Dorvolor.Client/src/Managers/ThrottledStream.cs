using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Dorvolor.Client.Managers
{
    /// <summary>
    /// Read-only wrapper the upload manager streams to the server: each read returns at most one
    /// block, waits as long as needed to stay under the byte rate, and reports the percentage read
    /// so far to the worker. A read returns 0 (end of stream) once the worker is asked to cancel.
    /// </summary>
    public class ThrottledStream : Stream
    {
        private readonly Stream _baseStream;
        private readonly long _bytesPerSecond;
        private readonly int _blockSize;
        private readonly BackgroundWorker _worker;
        private readonly Stopwatch _stopwatch = new Stopwatch();
        private long _bytesRead;

        public ThrottledStream(Stream baseStream, long bytesPerSecond, int blockSize, BackgroundWorker worker)
        {
            _baseStream = baseStream;
            _bytesPerSecond = bytesPerSecond;
            _blockSize = blockSize;
            _worker = worker;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (_worker != null && _worker.CancellationPending)
            {
                return 0;
            }

            _stopwatch.Start();
            int read = _baseStream.Read(buffer, offset, Math.Min(count, _blockSize));
            _bytesRead += read;

            // Sleeps until the bytes read so far fit the rate since the first read.
            long dueMilliseconds = _bytesRead * 1000 / _bytesPerSecond;
            if (dueMilliseconds > _stopwatch.ElapsedMilliseconds)
            {
                Thread.Sleep((int)Math.Min(int.MaxValue, dueMilliseconds - _stopwatch.ElapsedMilliseconds));
            }

            if (_worker != null && _worker.WorkerReportsProgress && Length > 0)
            {
                _worker.ReportProgress((int)(_bytesRead * 100 / Length));
            }

            return read;
        }

        public override bool CanRead { get { return true; } }

        public override bool CanSeek { get { return false; } }

        public override bool CanWrite { get { return false; } }

        public override long Length { get { return _baseStream.Length; } }

        public override long Position
        {
            get { return _bytesRead; }
            set { throw new NotSupportedException(); }
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _baseStream.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
