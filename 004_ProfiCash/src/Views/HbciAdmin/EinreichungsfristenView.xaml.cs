/*
 * User control code-behind that builds its content from XAML and adds nothing more.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin
{
    public partial class EinreichungsfristenView : UserControl
    {
        public EinreichungsfristenView()
        {
            InitializeComponent();
        }
    }
}
