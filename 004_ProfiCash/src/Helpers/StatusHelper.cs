using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Helpers
{
    /// <summary>
    ///     The StatusHelper class uses the IoC container, that's why it's registered in the bootstrapper.
    /// </summary>
    public static class StatusHelper
    {
        private static readonly IMainWindowViewModel mainWindow;

        /// <summary>
        /// The main window is captured once, on first use of this class. If it is not registered by
        /// then, every later call is silently ignored.
        /// </summary>
        static StatusHelper()
        {
            mainWindow = IoC.Get<IMainWindowViewModel>();
        }

        public static void Show(string message)
        {
            // Empty messages are not logged, but they still overwrite the status text.
            if (!string.IsNullOrEmpty(message))
            { LogbuchHelper.WriteMessage("Statusanzeige: " + message); }
            if (mainWindow != null) mainWindow.SystemMessage = message;
        }

        public static void Clear()
        {
            if (mainWindow != null) mainWindow.SystemMessage = null;
        }
    }
}
