/*
 * Extends the DevExpress combo box with a wait-indicator button placed before its command buttons;
 * its visibility follows ShowWaitIndicator, and changes of that property are also forwarded to the
 * editor's PropertyProvider.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Editors.Themes;

namespace ProfiCash.Common
{
    public class ComboBoxEditEx : ComboBoxEdit
    {
        /// <summary>
        /// Registered as nullable bool with default false; both the change callback and the getter
        /// cast the value to bool.
        /// </summary>
        public static readonly DependencyProperty ShowWaitIndicatorProperty =
            DependencyProperty.Register("ShowWaitIndicator", typeof(bool?), typeof(ComboBoxEditEx),
                                        new FrameworkPropertyMetadata(false, OnShowWaitIndicatorChanged));

        public bool ShowWaitIndicator
        {
            get { return (bool)GetValue(ShowWaitIndicatorProperty); }
            set { SetValue(ShowWaitIndicatorProperty, value); }
        }

        private static void OnShowWaitIndicatorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = d as ComboBoxEditEx;
            if (editor != null)
            {
                var newValue = (bool)e.NewValue;
                editor.PropertyProvider.ShowWaitIndicator = newValue;
            }
        }

        protected override void InsertCommandButtonInfo(IList<ButtonInfoBase> collection)
        {
            base.InsertCommandButtonInfo(collection);
            // Index 0 puts the indicator ahead of the buttons the base class adds.
            collection.Insert(0, CreateWaitIndicatorButtonInfo());
        }

        protected virtual ButtonInfoBase CreateWaitIndicatorButtonInfo()
        {
            // The template is looked up from the current editor theme's wait-indicator resource;
            // if no DataTemplate is found, the as cast leaves Template null.
            var result = new ButtonInfo
            {
                ButtonKind = ButtonKind.Repeat,
                Template = FindResource(
                    new ComboBoxEditThemeKeyExtension { ResourceKey = ComboBoxThemeKeys.WaitIndicator, ThemeName = ThemeHelper.GetEditorThemeName(this) }) as DataTemplate
            };

            // Visibility is bound to this editor's own ShowWaitIndicator through
            // BoolToVisibilityConverter, so the button shows and hides without the change
            // callback.
            result.SetBinding(ButtonInfoBase.VisibilityProperty, new Binding
            {
                Source = this,
                Path = new PropertyPath("ShowWaitIndicator"),
                Converter = new BoolToVisibilityConverter()
            });

            return result;
        }
    }
}
