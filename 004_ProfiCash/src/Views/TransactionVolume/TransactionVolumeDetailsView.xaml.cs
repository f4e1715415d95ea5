/*
 * Code-behind for a transaction details view that adds two keyboard and layout behaviours.
 * OnEditorGridKeyDown moves Tab focus along a fixed chain of named editors: Info, Category,
 * SubCategory, Amount, WKZ, Commit, then Cancel. It finds the next editor by searching the view's
 * visual children by name. SplitEntriesEditorGrid_IsVisibleChanged disables the split entries
 * table's vertical scrollbar while the editor grid is visible and sets it back to Auto when the
 * grid is hidden.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;

namespace ProfiCash.Views.TransactionVolume
{
    /// <summary>
    /// Interaction logic for TransactionVolumeDetailsView
    /// </summary>
    public partial class TransactionVolumeDetailsView
    {
        public TransactionVolumeDetailsView()
        {
            this.InitializeComponent();
        }

        private void OnEditorGridKeyDown(object sender, KeyEventArgs e)
        {
            var focusedElement = sender as Control;
            var focusedElementName = focusedElement?.Name;

            // A sender that is not a Control leaves the name null, and the key is left untouched.
            if (focusedElementName == null)
                return;

            if (e.Key != Key.Tab)
                return;

            string focusTargetName = null;
            Control focusTarget = null;

            // A name outside this chain leaves focusTargetName null.
            switch (focusedElementName)
            {
                case "PART_Editor_Info":
                    focusTargetName = "PART_Editor_Category";
                    break;
                case "PART_Editor_Category":
                    focusTargetName = "PART_Editor_SubCategory";
                    break;
                case "PART_Editor_SubCategory":
                    focusTargetName = "PART_Editor_Amount";
                    break;
                case "PART_Editor_Amount":
                    focusTargetName = "PART_Editor_WKZ";
                    break;
                case "PART_Editor_WKZ":
                    focusTargetName = "PART_Editor_Commit";
                    break;
                case "PART_Editor_Commit":
                    focusTargetName = "PART_Editor_Cancel";
                    break;
            }

            // Takes the first Control child whose Name equals the target. For example, Tab pressed
            // in PART_Editor_Amount searches for PART_Editor_WKZ.
            focusTarget = VisualTreeExtensions.VisualChildren(this, false)
                      .FirstOrDefault(x => x is Control && string.Equals(((Control) x).Name, focusTargetName)) as
                  Control;

            // When no child matches, e stays unhandled and Tab keeps its normal navigation.
            if (focusTarget != null)
            {
                focusTarget.Focus();

                // Marking the event handled stops the default Tab handling from moving focus a
                // second time.
                e.Handled = true;
            }
        }

        private void SplitEntriesEditorGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue carries the grid's new IsVisible state as a boxed bool.
            if ((bool) e.NewValue)
            {
                this.SplitEntriesTableView.VerticalScrollbarVisibility = ScrollBarVisibility.Disabled;
            }
            else
            {
                this.SplitEntriesTableView.VerticalScrollbarVisibility = ScrollBarVisibility.Auto;
            }
        }
    }
}
