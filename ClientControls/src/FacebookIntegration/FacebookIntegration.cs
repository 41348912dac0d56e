/*
 * Signs a user in to Facebook through a modal dialog, then posts a text message, a photo or a
 * video to a target's feed, photos or videos edge. Each post method first calls Login, which
 * resets LastMessageId and stores the access token in _authResult, and then builds a new
 * FacebookClient with that token and posts asynchronously. When a post completes, the new id is
 * kept in LastMessageId, or the error is shown through the caller's dispatcher. Upload progress
 * and completion are re-raised to subscribers as this class's own events.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Facebook;
using static Dorvolor.Client.Globals;
using Microsoft.CSharp.RuntimeBinder;

namespace Dorvolor.Client.Controls.ClientControls.FacebookIntegration {
    public class FacebookIntegration {
        private const string AppId = "YOUR_FACEBOOK_APP_ID";
        private const string ExtendedPermissions = "user_about_me,publish_stream";
        /// <summary>
        /// The Authentication result returned by Facebook.
        /// Is NULL when we haven't asked for authentication yet. 
        /// </summary>
        private FacebookOAuthResult _authResult;
        /// <summary>
        /// Holds the id returned by the last successful post; Login clears it, so a failed or
        /// cancelled post leaves it empty.
        /// </summary>
        private string LastMessageId = string.Empty;


        public event EventHandler<ProgressEventArgs> RaiseUploadProgressEvent;
        public event EventHandler<FacebookApiEventArgs> RaiseUploadCompletedEvent;

        public void PostMessage(Dispatcher dispatcher, string location, string message) {
            if (!Login(dispatcher)) {
                return;
            }

            FacebookClient fb = new FacebookClient(_authResult.AccessToken);
            // Subscribed before the anonymous handler below, so subscribers get
            // RaiseUploadCompletedEvent first, on every outcome, including errors and
            // cancellation.
            fb.PostCompleted += fb_PostCompleted;

            fb.PostCompleted += delegate(object o, FacebookApiEventArgs e) {
                // Removing the handler while PostCompleted is being raised still lets it run for
                // this raise, because the delegate's invocation list is fixed when the event
                // fires.
                fb.PostCompleted -= fb_PostCompleted;

                if (e.Cancelled) {
                    return;
                }

                if (e.Error != null) {
                    // The box is shown through the dispatcher passed in, not the thread that
                    // raised PostCompleted, so it shows on that dispatcher's thread.
                    dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate {
                                                                                            OurMessageBox.Show(e.Error.Message, "Facebook Error", MainApplication.MainWindow);
                                                                                        }));
                    return;
                }
                dynamic result = e.GetResultData();
                LastMessageId = result.id;
            };

            dynamic parameters = new System.Dynamic.ExpandoObject();
            parameters.message = message;
            // The post is sent to location + "/feed", for example "me" becomes "me/feed".
            fb.PostAsync(location + "/feed", parameters);
        }

        public void PostPicture(Dispatcher dispatcher, string filename, string location, string message, string description) {
            if (!Login(dispatcher)) {
                return;
            }

            FacebookClient fb = new FacebookClient(_authResult.AccessToken);
            fb.UploadProgressChanged += fb_UploadProgressChanged;
            fb.PostCompleted += fb_PostCompleted;

            fb.PostCompleted += delegate(object o, FacebookApiEventArgs e) {
                fb.UploadProgressChanged -= fb_UploadProgressChanged;
                fb.PostCompleted -= fb_PostCompleted;

                if (e.Cancelled) {
                    return;
                }

                if (e.Error != null) {
                    dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate {
                                                                                            OurMessageBox.Show(e.Error.Message, "Facebook Error", MainApplication.MainWindow);
                                                                                        }));
                    return;
                }
                dynamic result = e.GetResultData();
                LastMessageId = result.id;
            };

            FileInfo fi = new FileInfo(filename);

            dynamic parameters = new System.Dynamic.ExpandoObject();
            // For example "Photo.JPG" gives "jpg", so the content type sent is "image/jpg".
            string contentType = fi.Extension.Replace(".", "").ToLower();
            parameters.title = message;
            parameters.description = description;
            parameters.message = message;
            parameters.source = new FacebookMediaObject {
                ContentType = "image/" + contentType,
                FileName = filename
            }.SetValue(File.ReadAllBytes(filename));
            fb.PostAsync(location + "/photos", parameters);
        }

        public void PostVideo(Dispatcher dispatcher, string filename, string location, string message, string description) {
            if (!Login(dispatcher)) {
                return;
            }

            FileInfo fi = new FileInfo(filename);
            // For example "clip.MP4" gives "mp4", so the content type sent is "video/mp4".
            string contentType = fi.Extension.Replace(".", "").ToLower();

            FacebookClient fb = new FacebookClient(_authResult.AccessToken);
            fb.UploadProgressChanged += fb_UploadProgressChanged;
            fb.PostCompleted += fb_PostCompleted;

            FacebookMediaStream attachment = new FacebookMediaStream {
                ContentType = "video/" + contentType,
                FileName = filename
            }.SetValue(File.OpenRead(filename));

            fb.PostCompleted += delegate(object o, FacebookApiEventArgs e) {
                fb.UploadProgressChanged -= fb_UploadProgressChanged;
                fb.PostCompleted -= fb_PostCompleted;
                // Disposes the stream before the cancellation and error checks, so it is closed
                // whatever the post's outcome.
                attachment.Dispose();

                if (e.Cancelled) {
                    return;
                }

                if (e.Error != null) {
                    dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate {
                                                                                            OurMessageBox.Show(e.Error.Message, "Facebook Error", MainApplication.MainWindow);
                                                                                        }));
                    return;
                }
                dynamic result = e.GetResultData();
                LastMessageId = result.id;
            };

            dynamic parameters = new System.Dynamic.ExpandoObject();
            parameters.title = message;
            parameters.description = description;
            // The video's message is set from the description, unlike PostPicture, which uses
            // message for both title and message.
            parameters.message = description;
            parameters.source = attachment;

            fb.PostAsync(location + "/videos", parameters);
        }

        private void fb_PostCompleted(object sender, FacebookApiEventArgs e) {
            OnRaiseUploadCompletedEvent(e);
        }

        private void fb_UploadProgressChanged(object sender, FacebookUploadProgressChangedEventArgs e) {
            // Passes the library's total and sent byte counts through as they are, with a fixed
            // label and 0.
            ProgressEventArgs progressEventArgs = new ProgressEventArgs("Uploading to Facebook", 0, e.TotalBytesToSend, e.BytesSent);
            OnRaiseUploadProgressEvent(progressEventArgs);
        }


        /// <summary>
        /// Invoke is synchronous, so the modal login dialog runs on the dispatcher's thread and
        /// this method waits until it closes before reading its result.
        /// </summary>
        private bool Login(Dispatcher dispatcher) {
            // Clearing LastMessageId here means every post starts with no id until its own
            // completion sets one.
            LastMessageId = string.Empty;
            LoginDialog fbLoginDlg = null;
            dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate {
                                                                        fbLoginDlg = new LoginDialog(AppId, ExtendedPermissions);
                                                                        fbLoginDlg.ShowDialog();
                                                                    }));
            return TakeLoggedInAction(fbLoginDlg.FacebookOAuthResult);
        }

        private bool TakeLoggedInAction(FacebookOAuthResult facebookOAuthResult) {
            // Any earlier token is dropped first, so a failed login leaves _authResult null.
            _authResult = null;
            if (facebookOAuthResult == null) {
                // A null result gives false with no message box.
                return false;
            }

            if (facebookOAuthResult.IsSuccess) {
                _authResult = facebookOAuthResult;
                return true;
            }
            // Unlike the post errors, this box is shown directly, on the thread that called Login.
            OurMessageBox.Show(facebookOAuthResult.ErrorDescription, "Facebook Error", MainApplication.MainWindow);
            return false;
        }

        protected void OnRaiseUploadProgressEvent(ProgressEventArgs e) {
            // Copying the delegate to a local first means an unsubscribe on another thread between
            // the null check and the call can't make the call null.
            EventHandler<ProgressEventArgs> handler = RaiseUploadProgressEvent;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnRaiseUploadCompletedEvent(FacebookApiEventArgs e) {
            // Uses the same local-copy pattern as the progress event, and gets the library's event
            // arguments unchanged.
            EventHandler<FacebookApiEventArgs> handler = RaiseUploadCompletedEvent;
            if (handler != null) {
                handler(this, e);
            }
        }
    }
}
