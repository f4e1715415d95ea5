using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using ProfiCash.Interfaces.HelpViewerCommunication;
using System.ServiceModel;
using ProfiCash.Interfaces.Services;
using ProfiCash.Common.Resources;
using System.Windows.Controls;


namespace ProfiCash.Helpers
{
    /// <summary>
    /// The help provider classes allows us to set up help support in Profi cash. The user can press F1 in any
    /// window that we register with the help provider. This will launch a help viewer with the help topic theat
    /// is registered with the window.
    /// If there is already a running instance of the help viewer the provider will re-use it to prevent the 
    /// help viewer to run multiple instances.
    /// </summary>
    static class HelpProvider
    {
        #region Fields

        /// <summary>
        /// F1 is only enabled on elements whose HelpString is not null.
        /// </summary>
        public static readonly DependencyProperty HelpStringProperty =
            DependencyProperty.RegisterAttached("HelpString", typeof(string), typeof(HelpProvider));

        /// <summary>
        /// The unique <see cref="Guid"/> string of the current pipe connection to the help viewer instance.
        /// This string changes with every new connection.
        /// </summary>
        private static string GuidString;

        /// <summary>
        /// This is a flag to prevent multiple calls to the help viewer. Once the method finished the flag will be reset.
        /// </summary>
        private static bool isLaunching = false;

       
        #endregion

        #region Initialization and Class property creation

        public static string GetHelpString(DependencyObject d)
        {
            return (string)d.GetValue(HelpStringProperty);
        }

        public static void SetHelpString(DependencyObject d, string value)
        {
            d.SetValue(HelpStringProperty, value);
        }

        /// <summary>
        /// The class registers a class command binding for ApplicationCommands.Help and
        /// FrameworkElements. This binding will fire once the applications F1 button is 
        /// pressed. We can now use the HelpString attached property to provide a given
        /// help topic when launching the help.
        /// </summary>
        static HelpProvider()
        {

            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement),
                new CommandBinding(ApplicationCommands.Help,
                    new ExecutedRoutedEventHandler(Executed),
                    new CanExecuteRoutedEventHandler(CanExecute)));

        }

        #endregion

        #region Command Handling

        /// <summary>
        /// Only adttached properties can have a command attached.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CanExecute(object sender,
          CanExecuteRoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;

            if (GetHelpString(fe) != null)
            {
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// This method is fired whenever is F1 application function key is pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        #region WPF Methods
        private static void Executed(object sender,
          ExecutedRoutedEventArgs e)
        {
            string helpString = GetHelpString(sender as FrameworkElement);


            OpenHelpViewer(helpString);
        }
        #endregion
        /// <summary>
        /// This creates a random string that contains a specific number of random number
        /// characters (0-9). It is used to add a bit chars to the involved commadns transfered
        /// via the pipe.
        /// </summary>
        /// <returns></returns>
        private static string GenereateDisguiseString()
        {
            Random random = new Random();
            int x = random.Next(0, 32767);
            char[] chars = x.ToString().ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == '0')
                {
                    chars[i] = Convert.ToChar(random.Next(1, 9) + 48);
                }
            }
            return new string(chars);
        }

        /// <summary>
        /// This method launches the Profi cash help viwer. It makes
        /// one attempt to connect to an existing help viewer instance.
        /// If this fails the method starts the help viewer with the
        /// named pipe uri (proficash) as command line argument.
        /// </summary>
        /// <param name="helpString"></param>
        public static void OpenHelpViewer(string helpString)
        {
            if (!isLaunching)
            {
                isLaunching = true;
                Task.Run(() =>
                {
                    bool launchHelpViewerFailed = false;
                    if ( String.IsNullOrEmpty(GuidString))
                    {
                        // First start
                        launchHelpViewerFailed = true;
                    }
                    else
                    {
                        // Connect to running instance
                        ChannelFactory<IHelpViewerCommunication> pipeFactory =
                            new ChannelFactory<IHelpViewerCommunication>(new NetNamedPipeBinding(),
                            new EndpointAddress("net.pipe://localhost/proficash"));

                        IHelpViewerCommunication pipeProxy = pipeFactory.CreateChannel();

                        // Calls a service method with current help string     
                        try
                        {
                            pipeProxy.ShowHelp(helpString);
                            pipeFactory.Close();
                        }
                        catch (EndpointNotFoundException)
                        {
                            launchHelpViewerFailed = true;
                        }
                        catch (Exception)
                        {
                            pipeFactory.Abort();
                        }
                    }

                    if (launchHelpViewerFailed)
                    {
                        ExecuteHelpViewer(helpString);
                    }

                    // Cleared in every path, so the next F1 can launch again.
                    isLaunching = false;
                });
            }
        }
        #endregion

        #region Help Viewer start
        /// <summary>
        /// This method startes the help viewer with a given pipe URI. It will also provide
        /// a dissgised PID and a help topic uri as command line argument. Once launched with
        /// this command lone argument the help viewer will open the given help topic only.
        /// The provider will connect via the named pipe uri to the running instance of the help
        /// viwer. The connection is initialized with a guid that remanins the same as long as
        /// the connection is not reset. If the help provider looses the connection it will restart
        /// the help viwer with a new guid. 
        /// The help viewer is allowed to shutdown one time after a connnection was lost.
        /// </summary>
        /// <returns></returns>
        private static bool ExecuteHelpViewer(string helpString)
        {
            // create a new connection id
            Guid guid = Guid.NewGuid();
            // Each start creates a new connection id. A failed start still replaces it, so the
            // next F1 tries the pipe first.
            GuidString = guid.ToString("D");

            int pid = Process.GetCurrentProcess().Id;

            // Example: PID 4010 gives "1523" + "0" + "4010" + "0" + "8634". Because the random
            // parts contain no zeros, the first and last '0' always mark the PID, even when the
            // PID contains zeros.
            string disguisePid = string.Format(GenereateDisguiseString() + '0' + pid.ToString()
                + '0' + GenereateDisguiseString()
                );

            

            string applFolder = AppDomain.CurrentDomain.BaseDirectory;
            System.Diagnostics.ProcessStartInfo info = new ProcessStartInfo("HelpViewer.exe");
            info.WorkingDirectory = applFolder;
            // Quotes are removed from the topic so it stays a single quoted argument.
            info.Arguments = string.Format(
                  "-e " + GuidString 
                + " -p " + disguisePid 
                + " -s \"" + helpString?.Replace("\"", string.Empty) + "\""
                + " -l de");
            info.UseShellExecute = false;
            Process proc = new System.Diagnostics.Process();
            proc.StartInfo = info;
            try
            {
                proc.Start();
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Fehler beim Öffnen des Profi cash Hilfesystems.\n\n"+e.Message));
                return false;
            }
            
            return true;
        }
        #endregion

       
    }
}
