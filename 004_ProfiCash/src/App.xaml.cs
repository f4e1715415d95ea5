using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using ProfiCash.Helpers;

namespace ProfiCash
{
    /// <summary>
    /// The program. On startup the command line is read (company preselection, automatic login),
    /// then the bootstrapper starts: it registers the native callbacks and the IoC container now
    /// and shows the main window and the login when the Startup event is raised.
    /// </summary>
    public partial class App : Application
    {
        private Bootstrapper bootstrapper;

        protected override void OnStartup(StartupEventArgs e)
        {
            // Bindings convert typed amounts and dates with the user's culture, not with en-US.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
            // A box bound with UpdateSourceTrigger=PropertyChanged keeps the text as typed ("100,"
            // or "01.06"), instead of showing the converted value after each keystroke.
            FrameworkCompatibilityPreferences.KeepTextBoxDisplaySynchronizedWithTextProperty = false;

            CommandLineParser.Parse(e.Args);

            // The bootstrapper hooks its OnStartup to the Startup event, which base.OnStartup
            // raises, so it is initialized first.
            bootstrapper = new Bootstrapper();
            bootstrapper.Init();

            base.OnStartup(e);
        }
    }
}
