/*
 * Opens URLs and maps a small set of named link ids to URLs. Failures are logged and reported to
 * the user in an error box instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Helpers
{
    public static class UrlHelper
    {
        private static readonly Logger Log = Logger.Get( typeof( ProfiCash.Helpers.UrlHelper ) );

        private static string GetUrl( UrlID urlID )
        {
            // Ids without a case return null, which OpenUrl then ignores.
            string m_url = null;
            switch (urlID)
            {
                case UrlID.InfoFile:
                    {
                        string path = System.Windows.Forms.Application.StartupPath;
                        Uri uri = new Uri(System.IO.Path.Combine(path, "info.htm"));
                        m_url = uri.AbsoluteUri;
                        break;
                    }
            }
            return(m_url );
        }

        public static void OpenUrl( string url )
        {
            try
            {
                if (url != null)
                {
                    System.Diagnostics.Process.Start(url);
                }
            }
            catch( Exception e )
            {
                // Any exception from starting the target, including one caused by a bad URL, is
                // logged and shown through the main window view model rather than propagated.
                Log.Error( $"Error trying to open URL \"{url}\": ", e );
                string message = string.Format(Captions.UrlHelper_OpenUrlError_Caption, url);
                IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, Captions.Dialog_Error_Title, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
            }
        }

        public static void OpenUrl( UrlID urlID )
        {
            OpenUrl(GetUrl(urlID));
        }

        public enum UrlID
        {
            InfoFile
        }
    }
}
