using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Threading;
using Dorvolor.Client;
using Dorvolor.Client.Controls;
using Dorvolor.Client.Helpers;
using Dorvolor.Client.Login;
using Dorvolor.Client.Settings;

namespace DorvolorClient
{
    /// <summary>
    /// The client program's start: logs in, sets the client's services going, shows WindowMain,
    /// and stops them again on exit.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            DispatcherUnhandledException += App_DispatcherUnhandledException;

            Globals.MainApplication = this;
            GlobalLogger.Init();
            Globals.SetupProxy();
            Globals.PublishVersion = ClientVersionHelper.GetPublishVersion();

            // The login window checks the installation's activation and the server's answer; the
            // program ends when the login is refused or cancelled.
            if (WindowLogin.Login() != true)
            {
                Shutdown();
                return;
            }

            // A step of the start that fails ends the program once its error has been shown.
            try
            {
                GlobalLogger.UploadErrorLog();
                Globals.LatestPublishVersion = ClientVersionHelper.GetLatestPublishVersion();
                HistoryCategoryManager.LoadHistoryCategoryInfo();
                Globals.UploadManager.Setup(Globals.OperatorId, Globals.Data.ImagingDataAccess);
                Globals.UploadManager.StartUpload();
                IpcHost.Default.OpenHost();

                MainWindow = new WindowMain();
                MainWindow.Show();
            }
            catch (Exception ex)
            {
                ExceptionManager.HandleClientException(ex, false);
                new OurErrorMessageWindow(ex, GlobalLogger.IsInternetConnectionAvailable, NetworkInterface.GetIsNetworkAvailable()).ShowDialog();
                Shutdown();
                return;
            }
            ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            if (Globals.IsLoggedIn)
            {
                Globals.UploadManager.StopUpload();
                IpcHost.Default.CloseHost();
                // The server-stored settings that the start and its screens load; one whose load
                // failed is not saved over the stored one.
                foreach (OurSettingsBase settings in new OurSettingsBase[] { DorvolorMain.Default, Modules.Default, Integrations.IsLoaded ? Integrations.Default : null })
                {
                    if (settings != null && settings.HasBeenLoaded)
                    {
                        settings.Save();
                    }
                }
                Globals.ClearData();
            }

            base.OnExit(e);
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ExceptionManager.HandleClientException(e.Exception);
            e.Handled = true;
        }
    }
}
