/*
 * Code-behind of a user control whose constructor only loads its XAML-declared layout.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.ForeignAffairs
{
    public partial class ForeignAccountView : UserControl
    {
        public ForeignAccountView()
        {
            InitializeComponent();
        }
    }
}
