/*
 * User control whose constructor only runs the XAML loader; it adds no fields or handlers.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views.HbciAdmin.NewHbciIdWizzard
{
    public partial class HbciWizzard4 : UserControl
    {
        public HbciWizzard4()
        {
            InitializeComponent();
        }
    }
}
