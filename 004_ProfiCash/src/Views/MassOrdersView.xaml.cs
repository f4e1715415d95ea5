/*
 * WPF user control whose only code loads its XAML-defined content at construction.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// Interaktionslogik für MassOrdersView.xaml
    /// </summary>
    public partial class MassOrdersView : UserControl
    {
        public MassOrdersView()
        {
            InitializeComponent();
        }
    }
}
