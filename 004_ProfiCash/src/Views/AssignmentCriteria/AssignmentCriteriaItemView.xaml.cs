/*
 * A user control whose code does nothing beyond building its XAML-declared content on
 * construction.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.AssignmentCriteria
{
    public partial class AssignmentCriteriaItemView : UserControl
    {
        public AssignmentCriteriaItemView()
        {
            InitializeComponent();
        }
    }
}
