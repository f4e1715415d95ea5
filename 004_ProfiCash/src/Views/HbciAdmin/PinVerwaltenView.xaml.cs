/*
 * Code-behind of a user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin
{
    public partial class PinVerwaltenView : UserControl
    {
        public PinVerwaltenView()
        {
            InitializeComponent();
        }
    }
}
