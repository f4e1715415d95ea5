/*
 * Code-behind for a customer account view that holds no logic beyond calling InitializeComponent
 * when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Views.RemitteeAndPayerAdmin
{
    /// <summary>
    /// Interaction logic for CustomerAccountView
    /// </summary>
    public partial class CustomerAccountView
    {
        public CustomerAccountView()
        {
            InitializeComponent();
        }
    }
}
