/*
 * Code-behind of a user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin
{
    public partial class KartenleserView : UserControl
    {
        public KartenleserView()
        {
            InitializeComponent();
        }
    }
}
