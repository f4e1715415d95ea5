/*
 * Code-behind with no logic of its own; the constructor loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin
{
    public partial class TanVerfahrenView : UserControl
    {
        public TanVerfahrenView()
        {
            InitializeComponent();
        }
    }
}
