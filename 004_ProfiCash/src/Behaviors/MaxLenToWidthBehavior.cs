/*
 * Gives DevExpress text editors inside the attached element a fixed width derived from their
 * MaxLength, or from type-specific default lengths when MaxLength is not set. On Loaded, every
 * TextEdit found in the visual tree that has no positive Width is measured. The width is applied,
 * MaxWidth is pinned to it, and centered or stretched editors are aligned left. Combo boxes also
 * receive a popup width when they have none. The Disable attached property excludes an element and
 * its entire subtree from all of this.
 */
using Microsoft.Xaml.Behaviors;
using DevExpress.Xpf.Editors;
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using System.Collections.Generic;

namespace ProfiCash.Behaviors
{
    public class MaxLenToWidthBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Setting this to true on an element keeps FindVisualChildren from yielding that element
        /// or anything below it.
        /// </summary>
        public static readonly DependencyProperty DisableProperty =
            DependencyProperty.RegisterAttached("Disable", typeof(bool),
                typeof(MaxLenToWidthBehavior), new FrameworkPropertyMetadata(default(bool)));
        public static void SetDisable(UIElement element, bool value)
        {
            element.SetValue(DisableProperty, value);
        }

        public static bool GetDisable(UIElement element)
        {
            return (bool)element.GetValue(DisableProperty);
        }

        /// <summary>
        /// These resource strings are parsed once, when the type is initialized, using the
        /// invariant culture, so a value such as "1.5" reads the same under a German locale. A
        /// malformed string makes the parse throw during that initialization.
        /// </summary>
        public static readonly double COMBOBOX_POPUP_WIDTH_FACTOR = double.Parse(ProfiCash.Common.Resources.FormatStrings.ComboboxPopUpWidthFactor, CultureInfo.InvariantCulture);
        public static readonly int COMBOBOX_DEFAULT_LENGTH = int.Parse(ProfiCash.Common.Resources.FormatStrings.ComboboxDefaultLength, CultureInfo.InvariantCulture);
        public static readonly int DATE_DEFAULT_LENGTH = int.Parse(ProfiCash.Common.Resources.FormatStrings.DateDefaultLength, CultureInfo.InvariantCulture);
        public static readonly int LENGTH_3 = int.Parse(ProfiCash.Common.Resources.FormatStrings.Length3, CultureInfo.InvariantCulture);

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }

        void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            SetWidthForAllEditFields();
        }

        void SetWidthForAllEditFields()
        {
            var edits = FindVisualChildren<TextEdit>(AssociatedObject);

            foreach (TextEdit edit in edits)
            {
                // Editors with an explicit positive Width are left untouched. An unset Width is
                // NaN, and NaN > 0 is false, so such editors are processed.
                if (!(edit.Width > 0))
                {
                    // MaxLength NICHT gesetzt
                    if (edit.MaxLength <= 0)
                    {
                        SetDefaultWidth(edit);
                    }
                    // MaxLength gesetzt
                    else
                    {
                        SetNewWidthByMaxLength(edit);
                    }
                }
            }
        }

        /// <summary>
        /// Yields every descendant of type T in depth-first, pre-order order, including matches
        /// nested inside other matches. If depObj itself is marked Disable, nothing is yielded. A
        /// disabled child is neither yielded nor descended into, because the recursive call for it
        /// returns immediately.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null && depObj is UIElement element && !GetDisable(element))
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T && !(child is UIElement childElement && GetDisable(childElement)))
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        static void SetDefaultWidth(TextEdit edit)
        {
            double newWidth;
            int editDefaultWidth = Common.EditFieldWidthCalculator.DEFAULT_FIELD_LENGTH;

            // DateEdit is checked before PopupBaseEdit because a DateEdit is also a PopupBaseEdit
            // and would otherwise get the combo box length.
            if (edit is DateEdit)
            {
                newWidth = Common.EditFieldWidthCalculator.CalcWidth(edit, DATE_DEFAULT_LENGTH);
            }
            else if (edit is PopupBaseEdit)
            {
                newWidth = Common.EditFieldWidthCalculator.CalcWidth(edit, COMBOBOX_DEFAULT_LENGTH);
            }
            else
            {
                // A read-only plain editor whose text has more characters than the default length
                // is widened to the text's character count, so the shown value is not cut off.
                if(edit.IsReadOnly && !string.IsNullOrEmpty(edit.Text) && edit.Text.Length > editDefaultWidth)
                {
                    editDefaultWidth = edit.Text.Length;
                }

                newWidth = Common.EditFieldWidthCalculator.CalcWidth(edit, editDefaultWidth);
            }
            setNewWidth(edit, newWidth);
        }

        /// <summary>
        /// setzt neue Breite tzom Edit field
        /// </summary>
        static void setNewWidth(TextEdit edit, double newWidth)
        {
            // For a combo box, the popup width is set to the field width times the factor, but
            // only when no usable popup width exists (zero or less, NaN or infinite). For example,
            // a width of 200 with a factor of 1.5 gives a 300-wide popup. The size grip is enabled
            // only in that case.
            if(edit is ComboBoxEdit)
            {
                // für ComboBoxEdit SizeGrip wird gesetzt
                var comboEdit = edit as ComboBoxEdit;
                comboEdit.Width = newWidth;
                double popupWidth = comboEdit.Width * COMBOBOX_POPUP_WIDTH_FACTOR;
                if (comboEdit.PopupWidth <= 0 || double.IsNaN(comboEdit.PopupWidth) || double.IsInfinity(comboEdit.PopupWidth))
                {
                    comboEdit.PopupWidth = popupWidth;
                    comboEdit.ShowSizeGrip = true;
                }
            } 
            else
            {
                edit.Width = newWidth;
			}

            // Pinning MaxWidth to Width keeps layout from growing the editor. Editors aligned
            // Center or Stretch are switched to Left, while Right-aligned editors keep their
            // alignment.
            edit.MaxWidth = edit.Width;
			if((edit.HorizontalAlignment == HorizontalAlignment.Center || edit.HorizontalAlignment == HorizontalAlignment.Stretch))
			{
				edit.HorizontalAlignment = HorizontalAlignment.Left;
			}
        }

        static void SetNewWidthByMaxLength(TextEdit edit)
        {
            var newWidth = Common.EditFieldWidthCalculator.CalcWidthByMaxLength(edit);
            // The computed width is applied only when the calculator returns a double. Otherwise
            // the width is left alone, but the mask adjustment below still runs.
            if(newWidth is double)
                setNewWidth(edit, (double)newWidth);

            // Set flexible mask for numeric decimal fields
            if (edit.MaskType == MaskType.Numeric)
            {
                // A numeric mask of "d" in either case is replaced with a pattern sized to
                // MaxLength. MaxLength is always positive on this path. For example, a MaxLength
                // of 5 turns "0" into "####0". A null mask fails the comparison and is kept.
                if (edit.Mask?.ToLower() == "d")
                {
                    edit.Mask = "0".PadLeft(edit.MaxLength, '#');
                }
            }
        }
    }
}
