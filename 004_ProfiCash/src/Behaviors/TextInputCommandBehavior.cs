using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Microsoft.Xaml.Behaviors;

namespace ProfiCash.Behaviors
{
    /// <summary>
    /// Hands what the user types into a text box to the editor's typed-payee commands: the ID and
    /// name commands take AutoSuggestEditTextChangedEventArgs with the given Reason, the IBAN
    /// command takes ProcessNewValueEventArgs. Text set by a binding is not handed on.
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

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.TextChanged += OnTextChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.TextChanged -= OnTextChanged;
            base.OnDetaching();
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only typing happens while the box has the keyboard focus.
            if (!AssociatedObject.IsKeyboardFocusWithin)
            {
                return;
            }

            var text = AssociatedObject.Text;
            TextChangedCommand?.Execute(new AutoSuggestEditTextChangedEventArgs(text, Reason));
            NewValueCommand?.Execute(new ProcessNewValueEventArgs(text));
        }
    }
}
