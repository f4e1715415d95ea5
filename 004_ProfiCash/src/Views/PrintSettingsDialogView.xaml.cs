/*
 * Constructs the print settings dialog view by loading its XAML markup.
 */
using System.Windows;

namespace ProfiCash.Views
{
    public partial class PrintSettingsDialogView
    {
        public PrintSettingsDialogView()
        {
            InitializeComponent();
        }
    }
}
