using System;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Dialog asking for one line of text. The caller sets the label, the limits and a validator
    /// and reads InputText after the dialog returned OK; the OK and Cancel buttons are the caller's
    /// UICommands bound to OkCommand and CancelCommand.
    /// </summary>
    [IoCRegistration(typeof(IInputDialogViewModel), IoCInstantiationType.InstancePerDependency)]
    public class InputDialogViewModel : DockingViewModel, IInputDialogViewModel
    {
        private int maxLength;
        private string label;
        private string inputText;
        private string regExMask;
        private bool isInputValid = true;

        public InputDialogViewModel()
            : base(Guid.NewGuid(), string.Empty, Dock.None, System.Windows.Controls.Orientation.Horizontal)
        {
        }

        /// <summary>
        /// Longest text the input box takes.
        /// </summary>
        public int MaxLength
        {
            get { return maxLength; }
            set { Set(ref maxLength, value); }
        }

        public string Label
        {
            get { return label; }
            set { Set(ref label, value); }
        }

        /// <summary>
        /// Each change, that is every keystroke, is passed to ValidateFunc together with
        /// InputContext; OK is enabled while the last answer was true.
        /// </summary>
        public string InputText
        {
            get { return inputText; }
            set
            {
                Set(ref inputText, value);
                isInputValid = ValidateFunc == null || ValidateFunc(value, InputContext);
            }
        }

        /// <summary>
        /// Regular expression the input box masks the text with.
        /// </summary>
        public string RegExMask
        {
            get { return regExMask; }
            set { Set(ref regExMask, value); }
        }

        public Func<string, object, bool> ValidateFunc { get; set; }

        public object InputContext { get; set; }

        protected override bool CanExecuteOkCommand()
        {
            return isInputValid;
        }
    }
}
