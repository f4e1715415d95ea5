/*
 * User control code-behind that builds its content from XAML and adds nothing more.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin.NewHbciIdWizzard
{
    public partial class HbciWizzard3a : UserControl
    {
        public HbciWizzard3a()
        {
            InitializeComponent();
        }
    }
}
