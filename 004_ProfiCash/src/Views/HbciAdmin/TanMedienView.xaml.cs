/*
 * User control with no code-behind logic; the constructor only builds the content declared in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;

namespace ProfiCash.Views.HbciAdmin
{
    public partial class TanMedienView : UserControl
    {
        public TanMedienView()
        {
            InitializeComponent();
        }
    }
}
