/*
 * Code-behind for a grid user control; the constructor builds its XAML-declared content and adds
 * no logic.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaction logic for ForeignHistoricalOrderGridView.xaml
    /// </summary>
    public partial class ForeignHistoricalOrderGridView : UserControl
    {
        public ForeignHistoricalOrderGridView()
        {
            InitializeComponent();
        }

    }
}
