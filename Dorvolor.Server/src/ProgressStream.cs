/*
 * Wraps another stream. While it is read, it reports the read position as a percentage to a
 * BackgroundWorker and stops reading when cancellation is requested. The total behind the
 * percentage is whatever SetLength last recorded, not the base stream's length, so progress is
 * reported only after SetLength is called with a positive value. Writes, seeks, flushes and
 * position changes pass straight to the base stream.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace Dorvolor.Server
{
    public class ProgressStream : Stream
    {
        public const long Infinite = 0L;
        Stream _baseStream;
        BackgroundWorker _worker;
        long _byteCount;
        long _streamLength;
        long _start;

        protected long CurrentMilliseconds
        {
            get
            {
                // Environment.TickCount is milliseconds since system start as an int, and it wraps
                // around after about 24.9 days.
                return Environment.TickCount;
            }
        }

        public override bool CanRead
        {
            get
            {
                return _baseStream.CanRead;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return _baseStream.CanSeek;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return _baseStream.CanWrite;
            }
        }

        public override long Length
        {
            get
            {
                // Returns the recorded total, 0 until SetLength is called, rather than the base
                // stream's length.
                return _streamLength;
            }
        }

        public override long Position
        {
            get
            {
                return _baseStream.Position;
            }
            set
            {
                _baseStream.Position = value;
            }
        }

        public ProgressStream(Stream baseStream, BackgroundWorker worker)
            : this(baseStream)
        {
            this._worker = worker;
        }

        public ProgressStream(Stream baseStream)
        {
            // Validate inputs
            if (baseStream == null)
            {
                throw new ArgumentNullException("baseStream");
            }

            _baseStream = baseStream;
            _start = CurrentMilliseconds;
            _byteCount = 0;
            _streamLength = 0;
        }

        public override void Flush()
        {
            _baseStream.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // A pending cancellation makes Read return 0, which readers treat as end of stream.
            if (_worker != null && _worker.CancellationPending)
            {
                return 0;
            }

            if (_worker != null && _streamLength > 0)
            {
                // Uses the position before this read, truncated to an int: position 2500 of 10000
                // reports 25, and position 1 of 3 reports 33.
                _worker.ReportProgress((int)(100.0 * _baseStream.Position / _streamLength));
            }

            return _baseStream.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return _baseStream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            // Only records the expected total for progress reporting; the base stream is not
            // resized.
            _streamLength = value;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _baseStream.Write(buffer, offset, count);
        }

        public override string ToString()
        {
            return _baseStream.ToString();
        }

        protected void Reset()
        {
            long elapsedMs = CurrentMilliseconds - _start;

            // Restart the measurement once more than a second has passed
            if (elapsedMs > 1000)
            {
                // Reset counter
                _byteCount = 0;
                _start = CurrentMilliseconds;
            }
        }
    }
}
