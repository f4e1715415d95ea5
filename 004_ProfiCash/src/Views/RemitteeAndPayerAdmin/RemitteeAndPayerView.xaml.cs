/*
 * Code-behind for the remittee and payer view that holds no logic beyond calling
 * InitializeComponent when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views.RemitteeAndPayerAdmin
{
    /// <summary>
    /// Interaction logic for RemitteeAndPayerView
    /// </summary>
    public partial class RemitteeAndPayerView
    {
        public RemitteeAndPayerView()
        {
            InitializeComponent();
        }
    }
}
