/*
 * Code-behind with no logic of its own; the constructor loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class MassDeleteView : UserControl
    {
        public MassDeleteView()
        {
            InitializeComponent();
        }
    }
}
