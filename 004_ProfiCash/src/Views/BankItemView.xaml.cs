using System.Windows.Controls;

namespace ProfiCash.Views
{
    /// <summary>
    /// The detail area of the editor: the fields of the item being edited or added, Save and Close.
    /// </summary>
    public partial class BankItemView : UserControl
    {
        public BankItemView()
        {
            InitializeComponent();
        }
    }
}
