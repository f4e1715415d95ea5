// ReSharper disable RedundantUsingDirective
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using Environment = System.Environment;
using Dock = DevExpress.Xpf.LayoutControl.Dock;


namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Visible and Label raise a change notification on every set, even when the value is
    /// unchanged.
    /// </summary>
    public abstract class Ask5ElementBase : PropertyChangedBase
    {
        #region private fields

        private bool visible;
        private string label;

        #endregion

        #region public properties

        //NotifyPropertyChanged
        public bool Visible
        {
            get => visible;
            set { visible = value; RaisePropertyChanged(() => Visible); }
        }

        public string Label
        {
            get => label;
            set { label = value; RaisePropertyChanged(() => Label); }
        }

        #endregion
    }

    public class Ask5Button : Ask5ElementBase
    {
        #region public properties

        public bool Enable
        {
            get => enable;
            set { enable = value; RaisePropertyChanged(() => Enable); }

        }

        #endregion

        #region private properties

        private bool enable;

        #endregion
    }

    public class Ask5TextBlock : Ask5ElementBase
    {
    }

    /// <summary>
    /// Changes to IsChecked reach the handler that Init attaches, which keeps CheckBoxIsChecked
    /// and, for action 24400, the default button's enabled state in step with the box.
    /// </summary>
    public class Ask5CheckBox : Ask5ElementBase
    {
        #region public properties

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                RaisePropertyChanged(() => IsChecked);
            }
        }

        #endregion

        #region private properties

        private bool isChecked;

        #endregion
    }
    /// <summary>
    /// A message dialog with up to five buttons, two alternative text blocks and an optional
    /// checkbox. Init fills the elements, a button command records its number in ButtonPressed and
    /// closes the dialog, and callers then read ButtonPressed and CheckBoxIsChecked.
    /// </summary>
    [IoCRegistration(typeof(IAsk5DialogViewModel), IoCInstantiationType.InstancePerDependency)]
    public class Ask5DialogViewModel : DockingViewModel, IAsk5DialogViewModel
    {
        #region public properties

        /// <summary>
        /// Stays 0 until a button command runs. After that it is 1 for the default button and 2 to
        /// 5 for Button1 to Button4.
        /// </summary>
        public int ButtonPressed { get; private set; }

        public int CheckBoxIsChecked { get; private set; }

        /// <summary>
        /// Each command is created on first access and cached in its backing field, so bindings get
        /// the same instance every time.
        /// </summary>
        public ICommand DefaultButtonCommand => defaultButtonCommand ?? (defaultButtonCommand = new DelegateCommand(() => { DoButtonCommand(1); }));

        public ICommand Button1Command => button1Command ?? (button1Command = new DelegateCommand(() => { DoButtonCommand(2); }));

        public ICommand Button2Command => button2Command ?? (button2Command = new DelegateCommand(() => { DoButtonCommand(3); }));

        public ICommand Button3Command => button3Command ?? (button3Command = new DelegateCommand(() => { DoButtonCommand(4); }));

        public ICommand Button4Command => button4Command ?? (button4Command = new DelegateCommand(() => { DoButtonCommand(5); }));

        public Ask5Button DefaultButton { get; } = new Ask5Button();
        public Ask5Button Button1 { get; } = new Ask5Button();
        public Ask5Button Button2 { get; } = new Ask5Button();
        public Ask5Button Button3 { get; } = new Ask5Button();
        public Ask5Button Button4 { get; } = new Ask5Button();
        public Ask5TextBlock TextBlock1 { get; } = new Ask5TextBlock();
        public Ask5TextBlock TextBlock2 { get; } = new Ask5TextBlock();
        public Ask5CheckBox CheckBox { get; private set; } = new Ask5CheckBox();

        #endregion

        #region private ICommands

        private ICommand defaultButtonCommand;
        private ICommand button1Command;
        private ICommand button2Command;
        private ICommand button3Command;
        private ICommand button4Command;

        #endregion

        #region constructors

        /// <summary>
        /// Every instance gets a fresh Guid, so two open dialogs never share an identifier.
        /// </summary>
        public Ask5DialogViewModel() : base(Guid.NewGuid(), string.Empty, Dock.Client, Orientation.Horizontal)
        {
        }

        #endregion

        #region public methods

        /// <summary>
        /// A button is hidden when its text is null or whitespace. Otherwise every '~' becomes '_'
        /// to mark the access key; with no '~', '_' is put in front so the first letter becomes the
        /// key. For example, "Ja~Nein" gives "Ja_Nein" and "Abbruch" gives "_Abbruch".
        /// </summary>
        public void Init(string defaultButtonText, string button1Text, string button2Text, string button3Text, string button4Text, string text, int action, string textCheckBox, int isChecked)
        {
            if (defaultButtonText == null || defaultButtonText.Trim() == String.Empty)
            {
                DefaultButton.Visible = false;
            }
            else
            {
                DefaultButton.Visible = true;
                DefaultButton.Label = defaultButtonText.Contains('~') ? defaultButtonText.Replace('~', '_') : "_" + defaultButtonText;
                // Action 24400 starts the default button disabled; checking the box enables it.
                // The later no-checkbox branch enables it again.
                DefaultButton.Enable = action != 24400;
            }

            if (button1Text == null || button1Text.Trim() == String.Empty)
            {
                Button1.Visible = false;
            }
            else
            {
                Button1.Visible = true;
                Button1.Label = button1Text.Contains('~') ? button1Text.Replace('~', '_') : "_" + button1Text;
            }

            if (button2Text == null || button2Text.Trim() == String.Empty)
            {
                Button2.Visible = false;
            }
            else
            {
                Button2.Visible = true;
                Button2.Label = button2Text.Contains('~') ? button2Text.Replace('~', '_') : "_" + button2Text;
            }

            if (button3Text == null || button3Text.Trim() == String.Empty)
            {
                Button3.Visible = false;
            }
            else
            {
                Button3.Visible = true;
                Button3.Label = button3Text.Contains('~') ? button3Text.Replace('~', '_') : "_" + button3Text;
            }

            if (button4Text == null || button4Text.Trim() == String.Empty)
            {
                Button4.Visible = false;
            }
            else
            {
                Button4.Visible = true;
                Button4.Label = button4Text.Contains('~') ? button4Text.Replace('~', '_') : "_" + button4Text;
            }

            // Exactly one visible button shows the text in TextBlock1. None, or two or more, show
            // it in TextBlock2, and the other block is hidden. Precondition: text must not be
            // null, because Replace is called on it.
            if ((DefaultButton.Visible && !Button1.Visible && !Button2.Visible && !Button3.Visible && !Button4.Visible) ||
                (!DefaultButton.Visible && Button1.Visible && !Button2.Visible && !Button3.Visible && !Button4.Visible) ||
                (!DefaultButton.Visible && !Button1.Visible && Button2.Visible && !Button3.Visible && !Button4.Visible) ||
                (!DefaultButton.Visible && !Button1.Visible && !Button2.Visible && Button3.Visible && !Button4.Visible) ||
                (!DefaultButton.Visible && !Button1.Visible && !Button2.Visible && !Button3.Visible && Button4.Visible))
            {
                TextBlock1.Visible = true;
                TextBlock2.Visible = false;
                // Each "\n" in the text is replaced by Environment.NewLine, so "a\nb" is shown as
                // two lines.
                TextBlock1.Label = text.Replace("\n", Environment.NewLine);
            }
            else
            {
                TextBlock1.Visible = false;
                TextBlock2.Visible = true;
                TextBlock2.Label = text.Replace("\n", Environment.NewLine);
            }

            if (textCheckBox == null || textCheckBox.Trim() == String.Empty)
            {
                CheckBox.Visible = false;
                // This runs after the button setup and overrides the 24400 rule: with no checkbox
                // shown, the default button is always enabled.
                DefaultButton.Enable = true;
            }
            else
            {
                CheckBox.Visible = true;
                CheckBox.Label = textCheckBox;
                // Only 1 means checked; any other value, such as 0 or 2, starts the box unchecked
                // and stores 0.
                CheckBox.IsChecked = isChecked == 1;
                CheckBoxIsChecked = isChecked == 1 ? 1 : 0;
            }

            // CheckBoxIsChecked takes the initial state above and is updated here when the box
            // changes. Each call to Init adds another
            // handler.
            CheckBox.PropertyChanged += (sender, args) =>
            {
                // The action is captured from this Init call. Handlers added by earlier calls keep
                // their own action value.
                if (action == 24400)
                {
                    DefaultButton.Enable = ((Ask5CheckBox)sender).IsChecked;
                }

                CheckBoxIsChecked = ((Ask5CheckBox)sender).IsChecked ? 1 : 0;
            };
        }

        #endregion

        #region private methods

        /// <summary>
        /// The ID is stored before Close, so it is already set by the time the dialog has closed.
        /// </summary>
        private void DoButtonCommand(int buttonID)
        {
            ButtonPressed = buttonID;
            Close();
        }

        #endregion
    }
}
