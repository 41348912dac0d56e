/*
 * Sets Silent on the ActiveX object behind a WPF WebBrowser, read through a non-public property by
 * reflection. Before the first navigation that object is null, so the method instead waits for
 * Navigated and retries from there.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Dorvolor.DataTypes.ExtensionMethods
{
    public static class ControlExtensionMethods
    {
        public static void SuppressScriptingErrors(this WebBrowser browser)
        {

            dynamic activeX = browser.GetType().InvokeMember("ActiveXInstance", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, browser, new object[] { });

            if (activeX == null)
            {
                // Need to Navigate first
                browser.Navigated += WebBrowser_Navigated;
            }
            else
            {
                activeX.Silent = true;
            }
        }

        private static void WebBrowser_Navigated(object sender, NavigationEventArgs e)
        {
            var webBrowser = sender as WebBrowser;
            if (webBrowser == null)
                return;

            // Unsubscribing first keeps the retry to one run per subscription.
            webBrowser.Navigated -= WebBrowser_Navigated;
            webBrowser.SuppressScriptingErrors();
        }
    }
}
