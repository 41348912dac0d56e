using System;
using System.Linq;
using System.Windows;
using System.Windows.Navigation;
using Facebook;

namespace Dorvolor.Client.Controls.ClientControls.FacebookIntegration
{
    /// <summary>
    /// Shows Facebook's sign-in page for the application and reads the answer from the page it
    /// redirects to. FacebookOAuthResult stays null when the window is closed before an answer.
    /// </summary>
    public partial class LoginDialog : Window
    {
        private const string RedirectUri = "https://www.facebook.com/connect/login_success.html";

        public LoginDialog(string appId, string extendedPermissions)
        {
            InitializeComponent();

            browser.Navigate(new Uri(string.Format("https://www.facebook.com/dialog/oauth?client_id={0}&redirect_uri={1}&response_type=token&display=popup&scope={2}",
                Uri.EscapeDataString(appId), Uri.EscapeDataString(RedirectUri), Uri.EscapeDataString(extendedPermissions))));
        }

        public FacebookOAuthResult FacebookOAuthResult { get; private set; }

        private void browser_Navigated(object sender, NavigationEventArgs e)
        {
            if (e.Uri == null || !e.Uri.GetLeftPart(UriPartial.Path).Equals(RedirectUri, StringComparison.OrdinalIgnoreCase))
                return;

            // The token comes in the fragment, an error in the query: "#access_token=...&expires_in=..."
            // or "?error=access_denied&error_description=...".
            var values = (e.Uri.Fragment.TrimStart('#') + "&" + e.Uri.Query.TrimStart('?')).Split('&')
                .Select(pair => pair.Split(new[] { '=' }, 2)).Where(pair => pair.Length == 2)
                .ToDictionary(pair => pair[0], pair => Uri.UnescapeDataString(pair[1].Replace('+', ' ')));

            string accessToken, errorDescription;
            values.TryGetValue("access_token", out accessToken);
            values.TryGetValue("error_description", out errorDescription);
            FacebookOAuthResult = new FacebookOAuthResult(!string.IsNullOrEmpty(accessToken), accessToken, errorDescription);
            Close();
        }
    }
}
