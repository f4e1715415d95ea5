/*
 * Constructs the picklist dialog view by loading its XAML-declared layout.
 */
using System.Windows;

namespace ProfiCash.Views
{
    public partial class PicklistDialogView
    {
        public PicklistDialogView()
        {
            InitializeComponent();
        }
    }
}
