/*
 * WPF user control code-behind; the sole constructor loads the XAML-declared content, with no
 * handlers or state here.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace ProfiCash.Views
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for ManualAccountEntriesView.xaml
    /// </summary>
    public partial class ManualAccountEntriesView : UserControl
    {
        public ManualAccountEntriesView()
        {
            InitializeComponent();
        }

    }
}
