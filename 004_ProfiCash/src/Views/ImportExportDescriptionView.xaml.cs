using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class ImportExportDescriptionView : UserControl
    {
        public ImportExportDescriptionView()
        {
            InitializeComponent();
        }
    }
}
