/*
 * Wraps a DLG119 object for the card-reader settings. The constructor subscribes to
 * PropertyChanged on two radio buttons and the chip-TAN checkbox and forwards each change to
 * DLG119's RADIOBUTTON or CHECKBOX_CHIPTAN. Ok calls the stored KartenleserSpeichern delegate. Ok
 * and Cancel both set the two can-execute flags to false.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.ViewModels.HbciAdmin;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;

namespace ProfiCash.ViewModels.HbciAdmin
{
    [IoCRegistration(typeof(IKartenleserViewModel))]
    public class KartenleserViewModel : PropertyChangedBase, IKartenleserViewModel
    {
        private Func<int> speichern;

        private string dialogMessage;
        public string DialogMessage { get => dialogMessage; set => Set(ref dialogMessage, value); }

        private DLG119 dlg119;
        public DLG119 DLG119 { get => dlg119; set => Set(ref dlg119, value); }

        #region Konstruktor
        public KartenleserViewModel(DLG119 dlg119)
        {
            DLG119 = dlg119;
            speichern = dlg119.KartenleserSpeichern;
            // Both radio buttons share one handler, which passes the sender and event args to
            // DLG119 unchanged.
            dlg119.DLG_119_RADIOBUTTON_PCSC.PropertyChanged += RADIOBUTTON_PropertyChanged;
            dlg119.DLG_119_RADIOBUTTON_CTAPI.PropertyChanged += RADIOBUTTON_PropertyChanged;
            dlg119.DLG_119_CHECKBOX_CHIPTAN.PropertyChanged += DLG_119_CHECKBOX_CHIPTAN_PropertyChanged;
            // Both commands start disabled. Their can-execute lambdas read these flags each time
            // they are queried.
            canCancelCommand = false;
            canOkCommand = false;
        }
        #endregion Konstruktor

        #region Events

        private void DLG_119_CHECKBOX_CHIPTAN_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            bool ischecked = dlg119.DLG_119_CHECKBOX_CHIPTAN.Checked;
            // Runs on any property change of the checkbox, not only on a change of Checked.
            dlg119.CHECKBOX_CHIPTAN();
        }
        private void RADIOBUTTON_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            dlg119.RADIOBUTTON(sender, e);
        }
        #endregion Events
        #region OkCommand
        private bool canOkCommand { get; set; }

        public ICommand OkCommand
        {
            get
            {
                return new DelegateCommand(
                    Ok,
                    () => { return canOkCommand; });
            }
        }

        private void Ok()
        {
            // The flags are cleared before speichern is called, so both commands report disabled
            // from this point on.
            canCancelCommand = false;
            canOkCommand = false;
            speichern();
        }
        #endregion OkCommand

        #region CancelCommand
        private bool canCancelCommand { get; set; }

        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(
                    Cancel,
                    () => { return canCancelCommand; });
            }
        }

        private void Cancel()
        {
            // Cancel only clears the flags and calls nothing on DLG119.
            canCancelCommand = false;
            canOkCommand = false;
        }
        #endregion CancelCommand
    }
}
