/*
 * Drives backend dialog DLG as a data-entry form. CreateDialog opens it through CallBackend, and
 * each public member mirrors one backend control by its Id. The country list is loaded from
 * ICountryService when the view model is built. Choosing a country writes its LanIso and LanBez
 * into the Id 12 and Id 14 members and presses button 13. After the dialog is created,
 * InitFromModel wires change events on five list members and two edit members, so each change is
 * reported with dlg_char. OK and cancel press buttons 1 and 2, and the view closes only when the
 * backend returns a positive code.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IDataReportingInputZ4ViewModel), IoCInstantiationType.PerRequest)]
    public class DataReportingInputZ4ViewModel : BackendViewModel, IDataReportingInputZ4ViewModel
    {
        /// <summary>
        /// Dialog number passed to every CallBackend call in this class; every member Id below is a
        /// control number within this dialog.
        /// </summary>
        private const int DLG = 323;

        private ICountryService countryService;

        public DataReportingInputZ4ViewModel(string title = null) : base(title ?? Captions.DataReporting_Z4_Title)
        {
            // The service is taken from Caliburn.Micro's IoC container, not from the constructor.
            // All countries are loaded once here, before InitFromModel searches them for the
            // backend's current value.
            countryService = Caliburn.Micro.IoC.Get<ICountryService>();
            Countries.AddRange(countryService.GetAll());
        }

        private ObservableRangeCollection<ICountry> countries;
        public ObservableRangeCollection<ICountry> Countries
        {
            // Created on first access, so the constructor's AddRange and any binding share one
            // instance; the collection has no setter and is never replaced.
            get { return countries ?? (countries = new ObservableRangeCollection<ICountry>()); }
        }

        private ICountry selectedCountry;
        public ICountry SelectedCountry
        {
            get { return selectedCountry; }
            set
            {
                // The field is stored and change notification raised first, even when the backend
                // already holds the same LanIso.
                Set(ref selectedCountry, value);
                // Backend fields are written only when the LanIso differs. InitFromModel picks a
                // country whose LanIso equals the loaded value, for example "AT" against "AT", so
                // that selection sends nothing. Choosing null clears both fields and presses the
                // button, unless the value was already null.
                if (DLG_323_EDIT_LKZ.Value != value?.LanIso)
                {
                    DLG_323_EDIT_LKZ.Value = value?.LanIso;
                    DLG_323_EDIT_LKZBEZ.Value = value?.LanBez;
                    // Button 13 is DLG_323_PUSHBUTTON_SUCHLKZ. It is pressed after both fields are
                    // written, so the backend sees the new LanIso and LanBez together.
                    PressBackendButton(DLG_323_PUSHBUTTON_SUCHLKZ.Id);
                }                
            }
        }

        public override void InitFromModel(String t = "")
        {
            base.InitFromModel();
            // CreateDialog throws if the backend does not report success, so in that case no
            // selection is made and no handler is attached.
            CreateDialog(t);
            // With no matching code the selection is left unset, so the loaded code and name are
            // kept and no search press is sent.
            var matchingCountry = Countries.Where(country => country.LanIso == DLG_323_EDIT_LKZ.Value).FirstOrDefault();
            if (matchingCountry != null)
                SelectedCountry = matchingCountry;
            // Handlers are attached only after the dialog is created and the country is matched,
            // so values the backend fills in during creation are not sent back through dlg_char.
            // Each lambda passes its own member, so one method serves all five lists.
            DLG_323_LISTBUTTON_ART.PropertyChanged += (sender, e) => SListMemberChanged(DLG_323_LISTBUTTON_ART, e);
            DLG_323_LISTBUTTON_BELEGART.PropertyChanged += (sender, e) => SListMemberChanged(DLG_323_LISTBUTTON_BELEGART, e);
            DLG_323_LISTBUTTON_WAREN.PropertyChanged += (sender, e) => SListMemberChanged(DLG_323_LISTBUTTON_WAREN, e);
            DLG_323_LISTBUTTON_LST.PropertyChanged += (sender, e) => SListMemberChanged(DLG_323_LISTBUTTON_LST, e);
            DLG_323_LISTBUTTON_VERRECHKZ.PropertyChanged += (sender, e) => SListMemberChanged(DLG_323_LISTBUTTON_VERRECHKZ, e);
            // Of the edit members, only the Id 10 and Id 27 members report their changes to the
            // backend from this class.
            DLG_323_EDIT_BETRAG.PropertyChanged += DLG_323_EDIT_BETRAG_PropertyChanged;
            DLG_323_EDIT_ISIN.PropertyChanged += DLG_323_EDIT_ISIN_PropertyChanged;
        }

        private void CreateDialog(string t = "")
        {
            // The empty delegate does no work; CallBackend is used only to reach dialog DLG with
            // the text t and to return its code.
            int rc = CallBackend(DLG, delegate (CDatabaseNative db, System.IntPtr win)
            {
            }, t);
            // Any code other than 1 counts as failure and is raised as DlgCreateException(0).
            if (rc != 1)
                throw new DlgCreateException(0);
        }

        private void SListMemberChanged(SListMember member, PropertyChangedEventArgs e)
        {
            // Both single and multiple selection changes are forwarded; any other property name is
            // ignored.
            if (e.PropertyName == nameof(SListMember.SelectedItem) || e.PropertyName == nameof(SListMember.SelectedItems))
            {
                BackendDlgChar(member.Id);
            }
        }

        private void DLG_323_EDIT_BETRAG_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Value change is sent, as control Id 10 to dlg_char.
            if (e.PropertyName == nameof(DLG_323_EDIT_BETRAG.Value))
            {
                BackendDlgChar(DLG_323_EDIT_BETRAG.Id);
            }
        }

        private void DLG_323_EDIT_ISIN_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DLG_323_EDIT_ISIN.Value))
            {
                BackendDlgChar(DLG_323_EDIT_ISIN.Id);
            }
        }

        #region General

        protected override void ExecuteOkCommand()
        {
            // 1 is the Id of DLG_323_PUSHBUTTON_OK, so OK presses that backend button.
            DoBeenden(1);
        }

        protected override bool CanExecuteOkCommand()
        {
            // OK is available exactly when the backend has enabled control 1.
            return DLG_323_PUSHBUTTON_OK.Enabled;
        }

        protected override void ExecuteCancelCommand()
        {
            // 2 is the Id of DLG_CANCEL.
            DoBeenden(2);
        }

        protected override bool CanExecuteCancelCommand()
        {
            return DLG_CANCEL.Enabled;
        }

        public void DoBeenden(int action)
        {
            // The view closes only on a positive return code; 0 or a negative code leaves it open.
            int rc = PressBackendButton(action);
            if (rc > 0)
            {
                Close();
            }
        }

        /// <summary>
        /// Each Id is the backend control number that PressBackendButton and BackendDlgChar send to
        /// dlg_button and dlg_char. The CanExecute checks read Enabled from the Id 1 and Id 2
        /// members.
        /// </summary>
        public CaptionMember DLG_323_PUSHBUTTON_OK { get; } = new CaptionMember
        {
            Id = 1,
            Default = Captions.SaveCaption
        };

        public StringMember DLG_323_TEXT_55 { get; } = new StringMember
        {
            Id = 3
        };

        public SListMember DLG_323_LISTBUTTON_ART { get; } = new SListMember
        {
            Id = 4
        };

        public StringMember DLG_323_TEXT_57 { get; } = new StringMember
        {
            Id = 5
        };

        public SListMember DLG_323_LISTBUTTON_BELEGART { get; } = new SListMember
        {
            Id = 6
        };

        public StringMember DLG_323_TEXT_59 { get; } = new StringMember
        {
            Id = 7
        };

        public SListMember DLG_323_LISTBUTTON_LST { get; } = new SListMember
        {
            Id = 8
        };

        public StringMember DLG_323_TEXT_61 { get; } = new StringMember
        {
            Id = 9
        };

        public StringMember DLG_323_EDIT_BETRAG { get; } = new StringMember
        {
            Id = 10
        };

        public StringMember DLG_323_TEXT_63 { get; } = new StringMember
        {
            Id = 11
        };

        /// <summary>
        /// The SelectedCountry setter compares the chosen LanIso with this value and writes it
        /// here. InitFromModel reads it to preselect a country.
        /// </summary>
        public StringMember DLG_323_EDIT_LKZ { get; } = new StringMember
        {
            Id = 12
        };

        /// <summary>
        /// Pressed by the SelectedCountry setter after a different LanIso is chosen.
        /// </summary>
        public CaptionMember DLG_323_PUSHBUTTON_SUCHLKZ { get; } = new CaptionMember
        {
            Id = 13,
            Default = string.Empty
        };

        /// <summary>
        /// Receives the chosen country's LanBez.
        /// </summary>
        public StringMember DLG_323_EDIT_LKZBEZ { get; } = new StringMember
        {
            Id = 14
        };

        public StringMember DLG_323_TEXT_67 { get; } = new StringMember
        {
            Id = 15
        };

        public SListMember DLG_323_LISTBUTTON_VERRECHKZ { get; } = new SListMember
        {
            Id = 16
        };

        public CaptionMember DLG_323_GROUPBOX_69 { get; } = new CaptionMember
        {
            Id = 17,
            Default = string.Empty
        };

        public StringMember DLG_323_TEXT_70 { get; } = new StringMember
        {
            Id = 18
        };

        public StringMember DLG_323_EDIT_ZWECK { get; } = new StringMember
        {
            Id = 19
        };

        public CaptionMember DLG_323_GROUPBOX_72 { get; } = new CaptionMember
        {
            Id = 20,
            Default = string.Empty
        };

        public StringMember DLG_323_TEXT_73 { get; } = new StringMember
        {
            Id = 21
        };

        public SListMember DLG_323_LISTBUTTON_WAREN { get; } = new SListMember
        {
            Id = 22
        };

        public StringMember DLG_323_TEXT_75 { get; } = new StringMember
        {
            Id = 23
        };

        public StringMember DLG_323_EDIT_WARENBEZ { get; } = new StringMember
        {
            Id = 24
        };

        public CaptionMember DLG_323_GROUPBOX_77 { get; } = new CaptionMember
        {
            Id = 25,
            Default = string.Empty
        };

        public StringMember DLG_323_TEXT_78 { get; } = new StringMember
        {
            Id = 26
        };

        public StringMember DLG_323_EDIT_ISIN { get; } = new StringMember
        {
            Id = 27
        };

        public StringMember DLG_323_TEXT_80 { get; } = new StringMember
        {
            Id = 28
        };

        public StringMember DLG_323_EDIT_STUECKZAHL { get; } = new StringMember
        {
            Id = 29
        };

        public StringMember DLG_323_TEXT_82 { get; } = new StringMember
        {
            Id = 30
        };

        public StringMember DLG_323_EDIT_NAME { get; } = new StringMember
        {
            Id = 31
        };

        public StringMember DLG_323_TEXT_84 { get; } = new StringMember
        {
            Id = 32
        };

        public CaptionMember DLG_323_GROUPBOX_85 { get; } = new CaptionMember
        {
            Id = 33,
            Default = string.Empty
        };

        /// <summary>
        /// Id 2 is declared after the others; DoBeenden(2) from ExecuteCancelCommand presses it.
        /// </summary>
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember
        {
            Id = 2,
            Default = Captions.Quit
        };

        private int PressBackendButton(int buttonId)
        {
            // rc stays 0 if the callback is not run, and DoBeenden then does not close.
            int rc = 0;
            CallBackend(DLG, (CDatabaseNative db, System.IntPtr win) =>
            {
                rc = db.dlg_button(win, buttonId);
            });
            return rc;
        }

        private int BackendDlgChar(int buttonId)
        {
            int rc = 0;
            CallBackend(DLG, (CDatabaseNative db, System.IntPtr win) =>
            {
                // dlg_char reports a change on control buttonId, where dlg_button reports a press;
                // the change handlers ignore the returned code.
                rc = db.dlg_char(win, buttonId);
            });
            return rc;
        }

        #endregion
    }
}
