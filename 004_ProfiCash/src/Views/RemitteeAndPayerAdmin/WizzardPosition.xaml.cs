/*
 * Code-behind for the WizzardPosition control that holds no logic beyond calling
 * InitializeComponent when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views.RemitteeAndPayerAdmin
{
    /// <summary>
    /// Interaction logic for WizzardPosition
    /// </summary>
    public partial class WizzardPosition : UserControl
    {
        public WizzardPosition()
        {
            InitializeComponent();
        }
    }
}
