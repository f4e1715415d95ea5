/*
 * Code-behind for the WizzardAccount control that holds no logic beyond calling
 * InitializeComponent when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views.RemitteeAndPayerAdmin
{
    /// <summary>
    /// Interaction logic for WizzardAccount
    /// </summary>
    public partial class WizzardAccount : UserControl
    {
        public WizzardAccount()
        {
            InitializeComponent();
        }
    }
}
