/*
 * Code-behind holding just the constructor that builds this user control's XAML tree.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;

namespace ProfiCash.Views.HbciAdmin
{
    public partial class SiHsdPfadView : UserControl
    {
        public SiHsdPfadView()
        {
            InitializeComponent();
        }
    }
}
