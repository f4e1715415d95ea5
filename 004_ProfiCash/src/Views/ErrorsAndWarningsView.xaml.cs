/*
 * Constructs the errors and warnings view, loading its XAML-declared controls when it is created.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class ErrorsAndWarningsView
    {
        public ErrorsAndWarningsView()
        {
            InitializeComponent();
        }
    }
}
