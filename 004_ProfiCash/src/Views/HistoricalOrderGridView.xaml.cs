/*
 * Constructs the historical order grid view, loading its XAML-declared content when it is created.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class HistoricalOrderGridView
    {
        public HistoricalOrderGridView()
        {
            InitializeComponent();
        }
    }
}
