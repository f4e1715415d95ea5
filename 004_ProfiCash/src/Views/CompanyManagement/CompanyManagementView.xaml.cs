/*
 * Code-behind for a company management view whose only work is calling InitializeComponent in its
 * constructor.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.CompanyManagement
{
    /// <summary>
    /// Interaction logic for CompanyManagementView
    /// </summary>
    public partial class CompanyManagementView : UserControl
    {
        public CompanyManagementView()
        {
            InitializeComponent();
        }
    }
}
