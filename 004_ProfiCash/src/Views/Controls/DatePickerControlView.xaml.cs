/*
 * User control code-behind that builds its content from XAML and adds nothing more.
 */
using System.Windows.Controls;

namespace ProfiCash.Views.Controls
{
    public partial class DatePickerControlView : UserControl
    {
        public DatePickerControlView()
        {
            InitializeComponent();
        }
    }
}
