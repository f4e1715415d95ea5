/*
 * Extends the DevExpress AutoSuggestEdit with a bindable SelectedItem property. Its change
 * callback writes into EditValue, so setting the item from a view model also updates the editor's
 * text.
 */
using System.Windows;
using DevExpress.Xpf.Editors;

namespace ProfiCash.Common
{
    public class AutoSuggestEditEx : AutoSuggestEdit
    {
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(AutoSuggestEditEx),
                                        new FrameworkPropertyMetadata(OnSelectedItemPropertyChanged));

        private static void OnSelectedItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d != null && d is AutoSuggestEditEx)
            {
                var editor = (AutoSuggestEditEx)d;
                // With TextMember "Name" and a new item whose Name is "Alpha", reflection reads
                // that property and EditValue becomes "Alpha". With no TextMember or a null item,
                // the item itself (or null) is written.
                if (!string.IsNullOrEmpty(editor.TextMember) && e.NewValue != null)
                {
                    var valueType = e.NewValue.GetType();
                    editor.EditValue = valueType.GetProperty(editor.TextMember).GetValue(e.NewValue);
                }
                else
                    editor.EditValue = e.NewValue;
            }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
    }
}
