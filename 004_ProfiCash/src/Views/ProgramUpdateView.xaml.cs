/*
 * Code-behind of the program update control; construction only loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class ProgramUpdateView : UserControl
    {
        public ProgramUpdateView()
        {
            InitializeComponent();
        }
    }
}
