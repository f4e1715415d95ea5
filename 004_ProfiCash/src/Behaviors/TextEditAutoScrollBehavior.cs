/*
 * When the attached element is a DevExpress TextEdit, every edit value change focuses it and moves
 * the caret to the end of the text, so appended text stays in view. For any other element type
 * nothing is subscribed. The caret move is queued through Dispatcher.BeginInvoke and runs after
 * the current change has been processed. A null Text skips both the focus and the caret move.
 */
using System.Windows;
using DevExpress.Xpf.Editors;
using Microsoft.Xaml.Behaviors;

namespace ProfiCash.Behaviors
{
    class TextEditAutoScrollBehavior : Behavior<UIElement>
    {
        private TextEdit textEdit;

        protected override void OnAttached()
        {
            base.OnAttached();

            textEdit = AssociatedObject as TextEdit;

            if (textEdit == null)
            {
                return;
            }

            textEdit.EditValueChanged += TextEditEditValueChanged;
        }

        protected override void OnDetaching()
        {
            if (textEdit == null)
            {
                return;
            }

            textEdit.EditValueChanged -= TextEditEditValueChanged;
            base.OnDetaching();
        }

        private void TextEditEditValueChanged(object sender, RoutedEventArgs routedEventArgs)
        {
            if (textEdit.Text == null)
            {
                return;
            }

            textEdit.Focus();
            Dispatcher.BeginInvoke(
                new System.Action(() =>
                {
                    textEdit.SelectionStart = textEdit.Text.Length;
                })
            );
        }
    }
}
