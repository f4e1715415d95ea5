/*
 * Constructs the external file job creation view by loading its XAML markup.
 */
namespace ProfiCash.Views
{
    public partial class JobCreationExternalFileView
    {
        public JobCreationExternalFileView()
        {
            InitializeComponent();
        }
    }
}
