using System.Windows.Controls;

namespace ProfiCash.Views.User
{
    public partial class FunctionProfileView : UserControl
    {
        public FunctionProfileView()
        {
            InitializeComponent();
        }
    }
}
