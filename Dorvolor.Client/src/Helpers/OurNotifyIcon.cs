/*
 * Shows tray balloon messages through one shared NotifyIcon, which is created lazily and guarded
 * by a lock. DisplayMessage creates or reuses the icon and stamps the display time. When a balloon
 * closes, the icon is hidden and disposed, unless a message appeared within the last 30 seconds;
 * in that case a pool thread retries after 30 seconds. CleanUp skips that wait.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Client.Properties;

namespace Dorvolor.Client.Helpers
{
    public static class OurNotifyIcon
    {
        #region Private Fields
        private static readonly object NotifyIconLock = new object();
        private static DateTime _lastMessageDisplayTime;
        #endregion

        #region Accessors
        private static NotifyIcon NotifyIcon
        {
            get;
            set;
        }
        #endregion

        private static void NotifyIcon_BalloonTipClosed(object sender, EventArgs e)
        {
            CloseNotifyIcon();
        }

        public static void CleanUp()
        {
            CloseNotifyIcon(true);
        }

        private static void CloseNotifyIcon(bool forceClose = false)
        {
            //don't close it if the message was just displayed
            var elapsedTime = DateTime.Now - _lastMessageDisplayTime;
            // Each retry checks the latest display time again, so new messages keep pushing the
            // close back.
            if (elapsedTime.TotalSeconds < 30.0 && !forceClose)
            {
                //... and also deal with multiple balloon tips being displayed consecutively
                ThreadPool.QueueUserWorkItem(obj =>
                {
                    Thread.Sleep(30000);
                    CloseNotifyIcon();
                });
                return;
            }

            //now its safe to close it
            lock (NotifyIconLock)
            {
                if (NotifyIcon == null)
                    return;

                NotifyIcon.BalloonTipClosed -= NotifyIcon_BalloonTipClosed;
                NotifyIcon.Visible = false;
                NotifyIcon.Icon.Dispose();
                NotifyIcon.Dispose();
                NotifyIcon = null;
            }
        }

        public static void DisplayMessage(string message, string title, OurNotifyToolTipIcon icon = OurNotifyToolTipIcon.Info, string hoverTitle = "Selvinor Edge Notification")
        {
            // For example, a 200-character message becomes its first 150 characters plus "...".
            if (message.Length > 150)
            {
                message = message.Substring(0, 150) + "...";
            }
            lock (NotifyIconLock)
            {
                if (NotifyIcon == null)
                {
                    NotifyIcon = 
                        new NotifyIcon
                            {
                                Icon = Resources.EdgeLogo,
                                Text = hoverTitle,
                            };

                    NotifyIcon.BalloonTipClosed += NotifyIcon_BalloonTipClosed;
                }
               
                NotifyIcon.Visible = true;
                // The balloon timeout is 20000 ms. The cast relies on OurNotifyToolTipIcon values
                // matching ToolTipIcon.
                NotifyIcon.ShowBalloonTip(20000, title, message, (ToolTipIcon)icon);
                _lastMessageDisplayTime = DateTime.Now;
            }
        }

    }
}
