/*
 * A user control whose code does nothing beyond building its XAML content.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin
{
    public partial class TanGeneratorView : UserControl
    {
        public TanGeneratorView()
        {
            InitializeComponent();
        }
    }
}
