// Stand-in for the Facebook C# SDK's FacebookClient, written from its caller in ClientControls
// (FacebookIntegration). Facebook is a remote service that this build can't reach: this plain
// stand-in posts nothing, and every PostAsync completes with an error that says so.
using System;
using System.Threading;

namespace Facebook
{
    public class FacebookClient
    {
        public FacebookClient(string accessToken)
        {
        }

        public event EventHandler<FacebookApiEventArgs> PostCompleted;

        public event EventHandler<FacebookUploadProgressChangedEventArgs> UploadProgressChanged;

        /// <summary>
        /// Completes on a pool thread, as an asynchronous post does, with an error: no Facebook
        /// service is reached from here.
        /// </summary>
        public void PostAsync(string path, object parameters)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                var error = new InvalidOperationException("Facebook can't be reached: no Facebook service is available to post " + path + ".");
                var handler = PostCompleted;
                if (handler != null)
                {
                    handler(this, new FacebookApiEventArgs(error, false, null));
                }
            });
        }
    }
}
