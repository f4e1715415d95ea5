/*
 * Code-behind with no logic of its own; the constructor just loads its XAML.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin.NewHbciIdWizzard
{
    public partial class HbciWizzard2b : UserControl
    {
        public HbciWizzard2b()
        {
            InitializeComponent();
        }
    }
}
