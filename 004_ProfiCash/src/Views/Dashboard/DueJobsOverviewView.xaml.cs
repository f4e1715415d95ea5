/*
 * Code-behind of a user control whose constructor only loads its XAML-declared layout.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Dashboard
{
    public partial class DueJobsOverviewView : UserControl
    {
        public DueJobsOverviewView()
        {
            InitializeComponent();
        }
    }
}
