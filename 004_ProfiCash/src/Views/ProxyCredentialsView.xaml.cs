/*
 * Constructs the proxy credentials view by loading its XAML markup.
 */
using System.Windows;

namespace ProfiCash.Views
{
    public partial class ProxyCredentialsView
    {
        public ProxyCredentialsView()
        {
            InitializeComponent();
        }
    }
}
