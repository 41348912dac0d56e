// Stand-in for the Facebook C# SDK's event arguments, media objects and OAuth result, written
// from their callers in ClientControls (FacebookIntegration). A plain stand-in: see FacebookClient.
using System;
using System.ComponentModel;
using System.IO;

namespace Facebook
{
    public class FacebookApiEventArgs : AsyncCompletedEventArgs
    {
        private readonly object _result;

        public FacebookApiEventArgs(Exception error, bool cancelled, object result)
            : base(error, cancelled, null)
        {
            _result = result;
        }

        public object GetResultData()
        {
            return _result;
        }
    }

    public class FacebookUploadProgressChangedEventArgs : EventArgs
    {
        public FacebookUploadProgressChangedEventArgs(long bytesSent, long totalBytesToSend)
        {
            BytesSent = bytesSent;
            TotalBytesToSend = totalBytesToSend;
        }

        public long BytesSent { get; private set; }

        public long TotalBytesToSend { get; private set; }
    }

    public class FacebookMediaObject
    {
        public string ContentType { get; set; }

        public string FileName { get; set; }

        public FacebookMediaObject SetValue(byte[] value)
        {
            return this;
        }
    }

    public class FacebookMediaStream : IDisposable
    {
        public string ContentType { get; set; }

        public string FileName { get; set; }

        public Stream Value { get; private set; }

        public FacebookMediaStream SetValue(Stream value)
        {
            Value = value;
            return this;
        }

        public void Dispose()
        {
            if (Value != null)
            {
                Value.Dispose();
            }
        }
    }

    /// <summary>The answer of a Facebook sign-in.</summary>
    public class FacebookOAuthResult
    {
        public FacebookOAuthResult(bool isSuccess, string accessToken, string errorDescription)
        {
            IsSuccess = isSuccess;
            AccessToken = accessToken;
            ErrorDescription = errorDescription;
        }

        public bool IsSuccess { get; private set; }

        public string AccessToken { get; private set; }

        public string ErrorDescription { get; private set; }
    }
}
