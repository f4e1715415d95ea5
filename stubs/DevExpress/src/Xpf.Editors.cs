// Stand-in for the DevExpress WPF editors (DevExpress.Xpf.Editors and its sub-namespaces), written
// from the project's callers. Editors hold their value and settings (dependency properties where
// bindings set them); the two that views show, the date and the combo box editor, show a plain
// WPF DatePicker and ComboBox (WPF does not run here, so this is built, not run); the others show
// nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Editors
{
    public enum MaskType
    {
        None,
        Numeric,
        DateTime,
        DateTimeAdvancingCaret,
        RegEx,
    }

    public enum ButtonKind
    {
        Repeat,
    }

    public enum AutoSuggestEditChangeTextReason
    {
        ByKeyboard,
        ManualInput,
    }

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public delegate void EditValueChangingEventHandler(object sender, EditValueChangingEventArgs e);

    /// <summary>
    /// These arguments carry no old or new value in this stub, unlike DevExpress, whose
    /// EditValueChangingEventArgs also give OldValue and NewValue.
    /// </summary>
    public class EditValueChangingEventArgs : RoutedEventArgs
    {
        public bool IsCancel { get; set; }
    }

    public class ProcessNewValueEventArgs : RoutedEventArgs
    {
        public ProcessNewValueEventArgs(string displayText)
        {
            DisplayText = displayText;
        }

        public string DisplayText { get; }
    }

    public class AutoSuggestEditQuerySubmittedEventArgs : RoutedEventArgs
    {
        public AutoSuggestEditQuerySubmittedEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    public class AutoSuggestEditSuggestionChosenEventArgs : RoutedEventArgs
    {
        public AutoSuggestEditSuggestionChosenEventArgs(object selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public object SelectedItem { get; }
    }

    public class AutoSuggestEditTextChangedEventArgs : RoutedEventArgs
    {
        public AutoSuggestEditTextChangedEventArgs(string text, AutoSuggestEditChangeTextReason reason)
        {
            Text = text;
            Reason = reason;
        }

        public string Text { get; }

        public AutoSuggestEditChangeTextReason Reason { get; }
    }

    public abstract class ButtonInfoBase : FrameworkContentElement
    {
        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.Register("Visibility", typeof(Visibility), typeof(ButtonInfoBase), new PropertyMetadata(Visibility.Visible));
    }

    public class ButtonInfo : ButtonInfoBase
    {
        public ButtonKind ButtonKind { get; set; }

        public DataTemplate Template { get; set; }
    }

    /// <summary>An editor: its value (EditValue) and whether it may be edited.</summary>
    public abstract class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(BaseEdit),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(BaseEdit), new PropertyMetadata(false));

        public event EditValueChangedEventHandler EditValueChanged;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BaseEdit)d).EditValueChanged?.Invoke(d, new EditValueChangedEventArgs(e.OldValue, e.NewValue));
        }
    }

    /// <summary>A text editor: the text is the edit value as text.</summary>
    public abstract class TextEditBase : BaseEdit
    {
        /// <summary>
        /// Text can only be read in this stub, and is the edit value as text, unlike DevExpress,
        /// where Text is a dependency property that can be set.
        /// </summary>
        public string Text => EditValue?.ToString() ?? string.Empty;

        /// <summary>
        /// DisplayText here is always Text, with no display format or mask applied, unlike
        /// DevExpress, which formats the edit value for display.
        /// </summary>
        public string DisplayText => Text;

        public int MaxLength { get; set; }

        public string Mask { get; set; }

        public MaskType MaskType { get; set; }

        public int SelectionStart { get; set; }

        /// <summary>The inner element that takes the text; none here, as nothing is shown.</summary>
        public FrameworkElement EditCore => null;
    }

    public class TextEdit : TextEditBase
    {
    }

    public abstract class PopupBaseEdit : TextEdit
    {
        /// <summary>Raised when the popup opens; no popup opens here, as nothing is shown.</summary>
        public static readonly RoutedEvent PopupOpenedEvent =
            EventManager.RegisterRoutedEvent("PopupOpened", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(PopupBaseEdit));

        public event RoutedEventHandler PopupOpened
        {
            add { AddHandler(PopupOpenedEvent, value); }
            remove { RemoveHandler(PopupOpenedEvent, value); }
        }

        /// <summary>The element shown in the popup; none here, as nothing is shown.</summary>
        public FrameworkElement PopupElement => null;
    }

    /// <summary>Shows a WPF DatePicker bound to the edit value.</summary>
    public class DateEdit : PopupBaseEdit
    {
        public DateEdit()
        {
            var picker = new FrameworkElementFactory(typeof(DatePicker));
            picker.SetBinding(DatePicker.SelectedDateProperty, new Binding(nameof(EditValue)) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
            Template = new ControlTemplate(typeof(DateEdit)) { VisualTree = picker };
        }
    }

    public class MemoEdit : PopupBaseEdit
    {
    }

    public class ComboBoxEditPropertyProvider
    {
        public bool ShowWaitIndicator { get; set; }
    }

    /// <summary>
    /// Shows a WPF ComboBox of ItemsSource (else Items). A choice raises EditValueChanging first;
    /// when that is cancelled the combo box goes back to the edit value, else the choice becomes it.
    /// </summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ComboBoxEdit), new PropertyMetadata(null));

        private ComboBox combo;
        private bool syncing;

        public ComboBoxEdit()
        {
            var factory = new FrameworkElementFactory(typeof(ComboBox), "PART_Combo");
            Template = new ControlTemplate(typeof(ComboBoxEdit)) { VisualTree = factory };
            EditValueChanged += (sender, e) => Show(EditValue);
        }

        public event EditValueChangingEventHandler EditValueChanging;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string DisplayMember { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            combo = GetTemplateChild("PART_Combo") as ComboBox;
            if (combo == null)
            {
                return;
            }
            combo.DisplayMemberPath = DisplayMember;
            combo.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ItemsSource)) { Source = this, TargetNullValue = Items, FallbackValue = Items });
            Show(EditValue);
            combo.SelectionChanged += (sender, e) =>
            {
                if (syncing || Equals(combo.SelectedItem, EditValue))
                {
                    return;
                }
                var changing = new EditValueChangingEventArgs();
                EditValueChanging?.Invoke(this, changing);
                if (changing.IsCancel)
                {
                    Show(EditValue);
                }
                else
                {
                    SetCurrentValue(EditValueProperty, combo.SelectedItem);
                }
            };
        }

        private void Show(object value)
        {
            if (combo != null && !Equals(combo.SelectedItem, value))
            {
                syncing = true;
                combo.SelectedItem = value;
                syncing = false;
            }
        }

        public double PopupWidth { get; set; } = double.NaN;

        public bool ShowSizeGrip { get; set; }

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

        public ComboBoxEditPropertyProvider PropertyProvider { get; } = new ComboBoxEditPropertyProvider();

        /// <summary>Adds the editor's command buttons to its button list.</summary>
        protected virtual void InsertCommandButtonInfo(IList<ButtonInfoBase> collection)
        {
        }
    }

    public class AutoSuggestEdit : TextEdit
    {
        public string TextMember { get; set; }
    }
}

namespace DevExpress.Xpf.Editors.DateNavigator
{
    public class DateNavigator : Control
    {
        public DateTime? FocusedDate { get; set; }
    }
}

namespace DevExpress.Xpf.Editors.Helpers
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool visible && visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility visibility && visibility == Visibility.Visible;
        }
    }

    public static class ThemeHelper
    {
        /// <summary>The theme an editor is shown in: the application's theme.</summary>
        public static string GetEditorThemeName(DependencyObject editor)
        {
            return ApplicationThemeHelper.ApplicationThemeName;
        }
    }
}

namespace DevExpress.Xpf.Editors.Themes
{
    public enum ComboBoxThemeKeys
    {
        WaitIndicator,
    }

    /// <summary>Resource key of a combo box style of a theme.</summary>
    public class ComboBoxEditThemeKeyExtension : ThemeKeyExtensionBase<ComboBoxThemeKeys>
    {
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    using DevExpress.Xpf.Editors;

    public enum EditSettingsHorizontalAlignment
    {
        Default,
        Left,
        Right,
    }

    /// <summary>How a grid column edits and shows its cells.</summary>
    public abstract class BaseEditSettings : FrameworkContentElement
    {
        public EditSettingsHorizontalAlignment HorizontalContentAlignment { get; set; }

        public string DisplayFormat { get; set; }

        public IValueConverter DisplayTextConverter { get; set; }
    }

    public class TextEditSettings : BaseEditSettings
    {
        public bool AcceptsReturn { get; set; }

        public string Mask { get; set; }

        public MaskType MaskType { get; set; }

        public bool MaskUseAsDisplayFormat { get; set; }

        public int MaxLength { get; set; }

        public TextWrapping TextWrapping { get; set; }
    }

    public class DateEditSettings : TextEditSettings
    {
    }
}
