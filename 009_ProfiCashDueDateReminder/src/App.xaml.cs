using System.Windows;

namespace ProfiCash.DueDateReminder
{
    /// <summary>
    /// Interaktionslogik für "App.xaml"
    /// </summary>
    public partial class App : Application
    {
    }
}
