/*
 * Code-behind for the WizzardCustomer control that holds no logic beyond calling
 * InitializeComponent when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views.RemitteeAndPayerAdmin
{
    /// <summary>
    /// Interaction logic for WizzardCustomer
    /// </summary>
    public partial class WizzardCustomer : UserControl
    {
        public WizzardCustomer()
        {
            InitializeComponent();
        }
    }
}
