/*
 * Attached MinLines and MaxLines properties for DevExpress TextEdit controls, which pass the value
 * on to the inner TextBox. Setting the property only subscribes a Loaded handler. That handler
 * reads the current value and writes it to the TextBox once the editor has loaded and its EditCore
 * exists.
 */
using System.Windows;

using DevExpress.Xpf.Editors;
using System.Windows.Controls;

namespace ProfiCash.Helpers
{
    public class TextEditHelper
    {
        #region MinLines Property

        public static readonly DependencyProperty MinLinesProperty =
           DependencyProperty.RegisterAttached("MinLines", typeof(int),
           typeof(TextEditHelper), new FrameworkPropertyMetadata(OnMinLinesPropertyChanged));

        public static int GetMinLines(DependencyObject d)
        {
            return (int)d.GetValue(MinLinesProperty);
        }

        public static void SetMinLines(DependencyObject d, int value)
        {
            d.SetValue(MinLinesProperty, value);
        }

        /// <summary>
        /// d must be a TextEdit, otherwise the cast throws. Each value change adds another Loaded
        /// handler, and a value set after loading is applied only when Loaded fires again.
        /// </summary>
        private static void OnMinLinesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TextEdit)d).Loaded += TextEditMinLinesProperty_Loaded;
        }

        private static void TextEditMinLinesProperty_Loaded(object sender, RoutedEventArgs e)
        {
            TextEdit textEdit = sender as TextEdit;
            // Assumes EditCore is a TextBox; any other edit core makes this cast throw.
            var edit = (TextBox)textEdit.EditCore;
            edit.MinLines = (int)textEdit.GetValue(MinLinesProperty);
        }

        #endregion



        #region MaxLines Property

        public static readonly DependencyProperty MaxLinesProperty =
          DependencyProperty.RegisterAttached("MaxLines", typeof(int),
          typeof(TextEditHelper), new FrameworkPropertyMetadata(OnMaxLinesPropertyChanged));

        public static int GetMaxLines(DependencyObject d)
        {
            return (int)d.GetValue(MaxLinesProperty);
        }

        public static void SetMaxLines(DependencyObject d, int value)
        {
            d.SetValue(MaxLinesProperty, value);
        }

        /// <summary>
        /// Works like the MinLines handler, including one extra Loaded subscription per value
        /// change.
        /// </summary>
        private static void OnMaxLinesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TextEdit)d).Loaded += TextEditMaxLinesProperty_Loaded;
        }

        private static void TextEditMaxLinesProperty_Loaded(object sender, RoutedEventArgs e)
        {
            TextEdit textEdit = sender as TextEdit;
            var edit = (TextBox)textEdit.EditCore;
            edit.MaxLines = (int)textEdit.GetValue(MaxLinesProperty);
        }

        #endregion



    }
}
