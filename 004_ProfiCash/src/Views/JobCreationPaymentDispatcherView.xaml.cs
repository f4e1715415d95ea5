/*
 * Constructs the payment dispatcher job creation view by loading its XAML markup.
 */
namespace ProfiCash.Views
{
    public partial class JobCreationPaymentDispatcherView
    {
        public JobCreationPaymentDispatcherView()
        {
            InitializeComponent();
        }
    }
}
