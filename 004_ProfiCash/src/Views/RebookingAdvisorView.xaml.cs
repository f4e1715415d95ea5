/*
 * Constructs the rebooking advisor view, whose constructor calls InitializeComponent to build the
 * content declared in its XAML.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class RebookingAdvisorView
    {
        public RebookingAdvisorView()
        {
            InitializeComponent();
        }
    }
}
