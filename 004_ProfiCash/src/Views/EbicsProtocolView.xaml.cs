/*
 * User control code-behind that builds its content from XAML and adds nothing.
 */
using System.Windows.Controls;

namespace ProfiCash.Views
{
    public partial class EbicsProtocolView : UserControl
    {
        public EbicsProtocolView()
        {
            InitializeComponent();
        }
    }
}
