/*
 * Drives backend dialog 245. Four time properties and four day properties read and write the
 * SelectedItem of list members whose Id values link them to that dialog's controls. The static
 * factory stores its argument, then InitFromModel registers a callback and opens the dialog
 * through CallBackend. Save, cancel and reset each send a button number to the same dialog; reset
 * then raises change notifications so the view rereads every property. Closing runs
 * EinreichungsfristenBeenden, then Beenden, which cancels and calls Close only once the backend
 * stops reporting the dialog as alive.
 */
using System;
using System.Runtime;
using System.Windows.Input;
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Interfaces.Services;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.HbciAdmin
{
    public class EinreichungsfristenViewModel : BackendViewModel
    {
        private string data;

        public EinreichungsfristenViewModel()
            : base(string.Empty)
        {
        }

        /// <summary>
        /// The getter joins hour list HH1 and minute list MM1 through stringToTime. The setter
        /// splits a DateTime back into the two selections. The other three time properties follow
        /// the same pattern with list pairs 3, 4 and 6.
        /// </summary>
        public System.DateTime UhrzeitLastschriftBasisEinmal
        {
            get { return stringToTime(DLG_245_LISTBUTTON_HH1.SelectedItem, DLG_245_LISTBUTTON_MM1.SelectedItem); }
            set
            {
                // No zero padding is applied: 9:05 becomes "9" and ":5". The minute entry carries
                // the colon so the getter can concatenate the two strings directly.
                DLG_245_LISTBUTTON_HH1.SelectedItem = value.Hour.ToString();
                DLG_245_LISTBUTTON_MM1.SelectedItem = ":" + value.Minute.ToString();
            }
        }

        public System.DateTime UhrzeitLastschriftFirmenEinmal
        {
            get { return stringToTime(DLG_245_LISTBUTTON_HH3.SelectedItem, DLG_245_LISTBUTTON_MM3.SelectedItem); }
            set
            {
                DLG_245_LISTBUTTON_HH3.SelectedItem = value.Hour.ToString();
                DLG_245_LISTBUTTON_MM3.SelectedItem = ":" + value.Minute.ToString();
            }
        }

        public System.DateTime UhrzeitLastschriftBasisWiederkehrend
        {
            get { return stringToTime(DLG_245_LISTBUTTON_HH4.SelectedItem, DLG_245_LISTBUTTON_MM4.SelectedItem); }
            set
            {
                DLG_245_LISTBUTTON_HH4.SelectedItem = value.Hour.ToString();
                DLG_245_LISTBUTTON_MM4.SelectedItem = ":" + value.Minute.ToString();
            }
        }

        public System.DateTime UhrzeitLastschriftFirmenWiederkehrend
        {
            get { return stringToTime(DLG_245_LISTBUTTON_HH6.SelectedItem, DLG_245_LISTBUTTON_MM6.SelectedItem); }
            set
            {
                DLG_245_LISTBUTTON_HH6.SelectedItem = value.Hour.ToString();
                DLG_245_LISTBUTTON_MM6.SelectedItem = ":" + value.Minute.ToString();
            }
        }

        /// <summary>
        /// Day properties pass the selected string of lists T1, T3, T4 and T6 through unchanged. T2
        /// and T5, like HH2/MM2 and HH5/MM5, have no wrapper property.
        /// </summary>
        public string TageLastschriftBasisEinmal
        {
            get { return DLG_245_LISTBUTTON_T1.SelectedItem; }
            set { DLG_245_LISTBUTTON_T1.SelectedItem = value; }
        }

        public string TageLastschriftFirmenEinmal
        {
            get { return DLG_245_LISTBUTTON_T3.SelectedItem; }
            set { DLG_245_LISTBUTTON_T3.SelectedItem = value; }

        }

        public string TageLastschriftBasisWiederkehrend
        {
            get { return DLG_245_LISTBUTTON_T4.SelectedItem; }
            set { DLG_245_LISTBUTTON_T4.SelectedItem = value; }
        }

        public string TageLastschriftFirmenWiederkehrend
        {
            get { return DLG_245_LISTBUTTON_T6.SelectedItem; }
            set { DLG_245_LISTBUTTON_T6.SelectedItem = value; }
        }

        /// <summary>
        /// Only entry point that sets data before initialisation. The parameterless constructor
        /// alone leaves the dialog unopened until InitFromModel is called.
        /// </summary>
        public static EinreichungsfristenViewModel EinreichungsfristenDialog(string data)
        {
            var viewModel = new EinreichungsfristenViewModel();
            viewModel.data = data;
            viewModel.InitFromModel(data);
            return viewModel;
        }

        public bool EinreichungsfristenBeenden()
        {
            // Short-circuits: when the backend no longer reports the dialog as alive, this returns
            // true without sending cancel. Otherwise Beenden decides.
            return !isAlive() || Beenden();
        }

        /// <summary>
        /// The base receives an empty string whatever t is; t goes only to the backend call. The
        /// callback is registered before CallBackend, so it is already in place while that call
        /// runs. The action passed is empty, so the call carries only the dialog number and t.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel("");
            RegisterCustomCallback(CustomCallback);
            CallBackend(DLG, (db, win) => { }, t, false);
        }

        /// <summary>
        /// Answers every backend callback with "0:", whatever the subject or data.
        /// </summary>
        private string CustomCallback(string subject, string data)
        {
            return "0:";
        }

        /// <summary>
        /// Dialog number passed to every CallBackend call in this class.
        /// </summary>
        int DLG = 245;

        /// <summary>
        /// Each member's Id links it to one control of the backend dialog. The properties above
        /// read and write these members and hold no state of their own.
        /// </summary>
        public ProfiCash.ViewModels.Base.StringMember DLG_245_GROUPBOX_FRST_OOFF { get; } = new ProfiCash.ViewModels.Base.StringMember { Id = 3 };
        public ProfiCash.ViewModels.Base.StringMember DLG_245_GROUPBOX_RCUR { get; } = new ProfiCash.ViewModels.Base.StringMember { Id = 15 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_T1 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 5 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_T2 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 8 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_T3 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 12 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_T4 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 17 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_T5 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 20 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_T6 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 24 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_HH1 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 6 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_HH2 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 9 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_HH3 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 13 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_HH4 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 18 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_HH5 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 21 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_HH6 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 25 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_MM1 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 7 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_MM2 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 10 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_MM3 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 14 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_MM4 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 19 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_MM5 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 22 };
        public ProfiCash.ViewModels.Base.SListMember DLG_245_LISTBUTTON_MM6 { get; } = new ProfiCash.ViewModels.Base.SListMember { Id = 26 };

        /// <summary>
        /// Sends cancel first, then asks the backend whether the dialog is still alive. If it is,
        /// the dialog stays open and false is returned; otherwise the view model closes and returns
        /// true.
        /// </summary>
        public bool Beenden()
        {
            cancel();
            if (isAlive())
            {
                return false;
            }
            Close();
            return true;
        }

        /// <summary>
        /// Parses the concatenated strings: "14" and ":30" become "14:30", which DateTime.TryParse
        /// reads as today at 14:30. Null or unparsable selections yield DateTime.MinValue, because
        /// TryParse sets its out value to that on failure.
        /// </summary>
        DateTime stringToTime(string hh, string mm)
        {
            DateTime date = DateTime.MinValue;
            DateTime.TryParse(hh + mm, out date);
            return date;
        }

        /// <summary>
        /// A new DelegateCommand is created on every read of this property.
        /// </summary>
        public ICommand ResetCommand => new DelegateCommand(reset);

        private void reset()
        {
            // Button 27 changes the list selections on the backend side. The eight notifications
            // that follow make the bindings reread all day and time properties.
            CallBackend(DLG, (db, win) => db.dlg_button(win, 27), "", false);
            RaisePropertyChanged(() => TageLastschriftBasisEinmal);
            RaisePropertyChanged(() => TageLastschriftBasisWiederkehrend);
            RaisePropertyChanged(() => TageLastschriftFirmenEinmal);
            RaisePropertyChanged(() => TageLastschriftFirmenWiederkehrend);
            RaisePropertyChanged(() => UhrzeitLastschriftBasisEinmal);
            RaisePropertyChanged(() => UhrzeitLastschriftBasisWiederkehrend);
            RaisePropertyChanged(() => UhrzeitLastschriftFirmenEinmal);
            RaisePropertyChanged(() => UhrzeitLastschriftFirmenWiederkehrend);
        }

        protected override void ExecuteOkCommand()
        {
            // OK only sends button 1 through speichern; it does not close the dialog.
            speichern();
        }

        void speichern()
        {
            CallBackend(DLG, (db, win) => db.dlg_button(win, 1), "", false);
        }

        void cancel()
        {
            // Beenden calls this before it checks isAlive.
            CallBackend(DLG, (db, win) => db.dlg_button(win, 2), "", false);
        }

        bool isAlive()
        {
            // ret starts at 0 and is set from dlg_alive inside the action. The dialog counts as
            // alive when that value is 0, and also when the action never assigns ret.
            var ret = 0;
            CallBackend(DLG, (db, win) => ret = db.dlg_alive(win), "", false);
            return ret == 0;
        }
    }
}
