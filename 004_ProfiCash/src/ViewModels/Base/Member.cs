using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// One control of a native dialog, addressed by its control Id. BackendHelper finds the members
    /// among the view model's public properties, sets Parent and PropertyName, and routes every
    /// callback of the dialog for this Id to Callback. The commands every member answers:
    /// "rv" reads the value as text ("0:" followed by AsString()), "wv" writes it (FromString),
    /// "en" and "vi" switch Enabled and Visible ("0" or empty is off, anything else on), and "fo"
    /// moves the focus to the member. An unknown command is answered "1:".
    /// </summary>
    public abstract class Member : PropertyChangedBase
    {
        private bool visible = true;
        private bool enabled = true;
        private bool defaultVisibility = true;

        public int Id { get; set; }

        /// <summary>
        /// Name of the view model property holding this member; the focus service looks the
        /// control up by it.
        /// </summary>
        public string PropertyName { get; set; }

        public IMemberContainer Parent { get; set; }

        /// <summary>
        /// While true, a change event raised during a backend call waits until the call has
        /// returned (Parent.InvokeDelayed); false raises it at once, inside the call.
        /// </summary>
        public bool DeferredPropertyChangeEvents { get; set; } = true;

        /// <summary>
        /// Visibility the member starts with and returns to on Init.
        /// </summary>
        public bool DefaultVisibility
        {
            get => defaultVisibility;
            set
            {
                defaultVisibility = value;
                Visible = value;
            }
        }

        public bool Visible
        {
            get => visible;
            set => SetX(ref visible, value);
        }

        public bool Enabled
        {
            get => enabled;
            set => SetX(ref enabled, value);
        }

        public abstract void FromString(string value);

        public abstract string AsString();

        /// <summary>
        /// Resets the member before its dialog is created again.
        /// </summary>
        public virtual void Init()
        {
            Visible = DefaultVisibility;
            Enabled = true;
        }

        public virtual string Callback(DatabaseWrapper.CDataTransfer dt, string command, string parameter)
        {
            switch (command)
            {
                case "rv":
                    return "0:" + AsString();
                case "wv":
                    FromString(parameter);
                    return "0:";
                case "en":
                    Enabled = IsOn(parameter);
                    return "0:";
                case "vi":
                    Visible = IsOn(parameter);
                    return "0:";
                case "fo":
                    Parent?.Focus(this);
                    return "0:";
                default:
                    return "1:";
            }
        }

        protected static bool IsOn(string parameter)
        {
            return !string.IsNullOrEmpty(parameter) && parameter != "0";
        }

        /// <summary>
        /// Stores the value and raises the change of propertyName, deferred as
        /// DeferredPropertyChangeEvents says; false if the value was already set.
        /// </summary>
        protected bool SetX<TValue>(ref TValue field, TValue value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<TValue>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            if (DeferredPropertyChangeEvents && Parent != null)
            {
                Parent.InvokeDelayed(() => RaisePropertyChanged(propertyName));
            }
            else
            {
                RaisePropertyChanged(propertyName);
            }
            return true;
        }

        protected void Debug(string text)
        {
            System.Diagnostics.Debug.Write(text);
        }
    }
}
