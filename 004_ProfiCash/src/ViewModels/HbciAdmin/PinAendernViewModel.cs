/*
 * Collects a new PIN entered twice and checks its length against the bounds passed to the
 * constructor. It also checks that both entries match, then hands the PIN to a caller-supplied
 * function. Any failure is written to DialogMessage instead, and Cancel clears the entries.
 */
using System;
using System.Windows.Input;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.ViewModels.HbciAdmin;
using ProfiCash.ViewModels.Base;


namespace ProfiCash.ViewModels.HbciAdmin
{
    [IoCRegistration(typeof(IPinAendernViewModel))]
    public class PinAendernViewModel : PropertyChangedBase, IPinAendernViewModel
    {
        /// <summary>
        ///  Konstruktor
        /// </summary>
        public PinAendernViewModel(int pinmin, int pinmax, Func<string, int> pinAendern)
        {
            // Bounds and callback come from the caller, so this view model holds no dialog object
            // of its own.
            this.pinmin = pinmin;
            this.pinmax = pinmax;
            NeuePin = null;
            this.pinAendern = pinAendern;
        }


        /// <summary>
        /// neue PIN
        /// </summary>
        public string NeuePin { get; set; }

        /// <summary>
        /// Eingabe 1
        /// </summary>
        private string pin1;
        /// <summary>
        /// Eingabe 1
        /// </summary>
        public string Pin1
        {
            get { return pin1; }
            set { Set(ref pin1, value); }
        }

        /// <summary>
        /// Eingabe 2
        /// </summary>
        private string pin2;
        /// <summary>
        /// Eingabe 2
        /// </summary>
        public string Pin2
        {
            get { return pin2; }
            set { Set(ref pin2, value);}
        }

        /// <summary>
        /// Mindestlaenge Pin
        /// </summary>
        private int pinmin;

        /// <summary>
        /// Maximallaenge Pin
        /// </summary>
        private int pinmax;


        /// <summary>
        /// Funktion zum Ändern der PIN
        /// </summary>
        private Func<string, int> pinAendern;

        /// <summary>
        /// Fehlermeldung
        /// </summary>
        private string dialogMessage;
        /// <summary>
        /// Fehlermeldung
        /// </summary>
        public string DialogMessage
        {
            get { return dialogMessage; }
            set { Set(ref dialogMessage, value); }
        }

        public ICommand OkCommand
        {
            get
            {
                // The can-execute is always true, so the button stays enabled and Ok does all the
                // checks.
                return new DelegateCommand(
                    Ok,
                    () => { return true; });
            }
        }
        private void Ok()
        {
            // The checks run in order: null or too short, then too long, then mismatch. The first
            // failure sets its message and returns. With pinmin 5 and pinmax 8, "1234" is too
            // short, "123456789" too long, and "12345" against "12346" a mismatch. A null Pin2
            // also counts as a mismatch.
            if (Pin1 == null || Pin1.Length < pinmin)
            {
                DialogMessage = string.Format("Die neue PIN muss mindestens {0} Zeichen lang sein!", pinmin);
                return;
            }
            else if (Pin1.Length > pinmax)
            {
                DialogMessage = string.Format("Die neue PIN darf maximal {0} Zeichen lang sein!", pinmax);
                return;
            }
            else if (!Pin1.Equals(Pin2))
            {
                DialogMessage = "Die PIN wurde falsch wiederholt!";
                return;

            }
            DialogMessage = "";
            // At this point Pin2 equals Pin1. NeuePin keeps the accepted value readable after Ok.
            NeuePin = Pin2;
            pinAendern(NeuePin);
        }
        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(
                    Cancel, 
                    () => { return true; });
            }
        }
        private void Cancel()
        {
            // Cancel calls nothing and leaves DialogMessage holding its last text.
            this.NeuePin = null;
            this.Pin1 = null;
            this.Pin2 = null;
        }
    }
}
