using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Microsoft.Xaml.Behaviors;

namespace ProfiCash.Behaviors
{
    /// <summary>
    /// Hands what the user types into a text box to the editor's typed-payee commands: the ID and
    /// name commands take AutoSuggestEditTextChangedEventArgs with the given Reason on every change,
    /// the IBAN command takes ProcessNewValueEventArgs once, when the typed text is taken (the box
    /// loses the focus or Enter is pressed). Text set by a binding is not handed on.
    /// </summary>
    public class TextInputCommandBehavior : Behavior<TextBox>
    {
        public static readonly DependencyProperty TextChangedCommandProperty =
            DependencyProperty.Register("TextChangedCommand", typeof(ICommand), typeof(TextInputCommandBehavior));

        public static readonly DependencyProperty NewValueCommandProperty =
            DependencyProperty.Register("NewValueCommand", typeof(ICommand), typeof(TextInputCommandBehavior));

        public static readonly DependencyProperty ReasonProperty =
            DependencyProperty.Register("Reason", typeof(AutoSuggestEditChangeTextReason), typeof(TextInputCommandBehavior));

        public ICommand TextChangedCommand
        {
            get { return (ICommand)GetValue(TextChangedCommandProperty); }
            set { SetValue(TextChangedCommandProperty, value); }
        }

        public ICommand NewValueCommand
        {
            get { return (ICommand)GetValue(NewValueCommandProperty); }
            set { SetValue(NewValueCommandProperty, value); }
        }

        public AutoSuggestEditChangeTextReason Reason
        {
            get { return (AutoSuggestEditChangeTextReason)GetValue(ReasonProperty); }
            set { SetValue(ReasonProperty, value); }
        }

        private bool typed;

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.TextChanged += OnTextChanged;
            AssociatedObject.LostFocus += OnLostFocus;
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.TextChanged -= OnTextChanged;
            AssociatedObject.LostFocus -= OnLostFocus;
            AssociatedObject.PreviewKeyDown -= OnPreviewKeyDown;
            base.OnDetaching();
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only typing happens while the box has the keyboard focus.
            if (!AssociatedObject.IsKeyboardFocusWithin)
            {
                return;
            }

            typed = true;
            var text = AssociatedObject.Text;
            TextChangedCommand?.Execute(new AutoSuggestEditTextChangedEventArgs(text, Reason));
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            TakeNewValue();
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                TakeNewValue();
            }
        }

        private void TakeNewValue()
        {
            // Text the command's own bindings write back meanwhile is not typed, so the flag is
            // cleared after it.
            if (typed)
            {
                NewValueCommand?.Execute(new ProcessNewValueEventArgs(AssociatedObject.Text));
                typed = false;
            }
        }
    }
}
