/*
 * A user control whose code does nothing beyond building its XAML-declared content.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin.NewHbciIdWizzard
{
    public partial class HbciWizzard2a : UserControl
    {
        public HbciWizzard2a()
        {
            InitializeComponent();
        }
    }
}
