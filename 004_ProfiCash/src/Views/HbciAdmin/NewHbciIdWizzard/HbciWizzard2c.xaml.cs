/*
 * Only loads this control's XAML markup; the code-behind adds no further behaviour.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin.NewHbciIdWizzard
{
    public partial class HbciWizzard2c : UserControl
    {
        public HbciWizzard2c()
        {
            InitializeComponent();
        }
    }
}
