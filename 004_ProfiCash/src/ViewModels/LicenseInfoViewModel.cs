/*
 * Presents license data for backend dialog 244. The StringMember, CheckbuttonMember and
 * CaptionMember properties carry the ids of that dialog's fields, module checkboxes and buttons,
 * and InitFromModel wires them up around a first CallBackend. Each LicenseModule row reads its
 * active state live from one module checkbox and learns of changes through that checkbox's
 * PropertyChanged event. The commands forward button presses to the backend by id and are enabled
 * according to the matching caption member.
 */
using DatabaseNative;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Display row for one license module; it keeps no active flag of its own but evaluates the
    /// supplied delegate on every read of IsActive.
    /// </summary>
    public class LicenseModule : PropertyChangedBase
    {
        private Func<bool> active;

        public LicenseModule(string Name, Func<bool> active)
        {
            this.Name = Name;
            this.active = active;
            ChangedInfo = "";
        }

        /// <summary>
        /// Reacts only to "Checked" changes of the checkbox it is subscribed to: it re-announces
        /// IsActive and sets ChangedInfo to one of two fixed notes, chosen by the new IsActive
        /// value.
        /// </summary>
        public void Module_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Checked")
            {
                RaisePropertyChanged(() => IsActive);
                ChangedInfo = IsActive ? "(wurde aktiviert)" : "(wurde deaktiviert)";
                RaisePropertyChanged(() => ChangedInfo);
            }
        }

        public String Name { get; set; }

        public Boolean IsActive
        {
            get
            {
                return active();
            }
        }

        /// <summary>
        /// Stays empty until the linked checkbox changes; LicenseCheck resets it to empty before
        /// each check.
        /// </summary>
        public String ChangedInfo { get; set; }
    }
    
    [IoCRegistration(typeof(ILicenseInfoViewModel), IoCInstantiationType.Transient)]
    public class LicenseInfoViewModel : BackendViewModel, ILicenseInfoViewModel
    {
        /// <summary>
        /// Dialog id passed to every CallBackend call in this class.
        /// </summary>
        private const int DIALOG_ID = 244;

        private string moduleText;
        public string ModuleText
        {
            get { return moduleText; }
            set { Set(ref moduleText, value, nameof(ModuleText)); }
        }

        public ObservableCollection<LicenseModule> LicenseModuleList { get; set; }
        
        /* commands */
        public ICommand LicenseEditCommand { get; private set; }
        public ICommand LicenseSaveCommand { get; private set; }
        public ICommand OpenLicenseInfoCommand { get; private set; }
        public ICommand LicenseCheckCommand { get; private set; }

        /* members */
        public StringMember BLZ { get; } = new StringMember { Id = 7 };
        public StringMember CustomerId { get; } = new StringMember { Id = 9 };
        public StringMember LicenseKey { get; } = new StringMember { Id = 5 };
        public StringMember LicenseStatusText { get; } = new StringMember { Id = 15 };
        public StringMember ModuleStatusText { get; } = new StringMember { Id = 22 };
        
        public CheckbuttonMember ModulHbci { get; } = new CheckbuttonMember { Id = 17 };
        public CheckbuttonMember ModulDfue { get; } = new CheckbuttonMember { Id = 18 };
        public CheckbuttonMember ModulAzv { get; } = new CheckbuttonMember { Id = 19 };
        public CheckbuttonMember ModulCmm { get; } = new CheckbuttonMember { Id = 20 };
        public CheckbuttonMember ModulWp { get; } = new CheckbuttonMember { Id = 21 };
        
        /* captions */
        public CaptionMember DLG_244_PUSHBUTTON_SPEICHERN { get; } = new CaptionMember { Id = 1, Default = Captions.SaveCaption };
        public CaptionMember DLG_244_PUSHBUTTON_CHECK_LIZENZ { get; } = new CaptionMember { Id = 12, Default = Captions.Lic_OnlChk };
        public CaptionMember DLG_244_PUSHBUTTON_NEU { get; } = new CaptionMember { Id = 13, Default = Captions.Lic_New };
        public CaptionMember DLG_244_PUSHBUTTON_INTERNET { get; } = new CaptionMember { Id = 14, Default = Captions.Lic_Internet };
        public CaptionMember DLG_244_PUSHBUTTON_LIZENZINFO { get; } = new CaptionMember { Id = 11, Default = Captions.Lic_Show };
        public StringMember DLG_244_TEXT_3 { get; } = new StringMember { Id = 3 };
        public StringMember DLG_244_TEXT_5 { get; } = new StringMember { Id = 6 };
        public StringMember DLG_244_TEXT_6 { get; } = new StringMember { Id = 8 };
        public StringMember DLG_244_TEXT_25 { get; } = new StringMember { Id = 23 };
        public CaptionMember DLG_244_PUSHBUTTON_HELP { get; }= new CaptionMember { Id = 10, Default = Captions.Help };
        
        public LicenseInfoViewModel() : base(Captions.BackstageButton_LicenseInfoCaption)
        {

        }

        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();

            // Attached before the first CallBackend, so a Value assigned synchronously during that
            // call already updates ModuleText.
            ModuleStatusText.PropertyChanged += ModuleStatusText_PropertyChanged;

            // Called with an empty action, so only CallBackend's own handling of dialog 244 takes
            // place.
            CallBackend(DIALOG_ID, (db, win) => { });

            // This order fixes the indexes used below: entry 0 must belong to ModulHbci and entry
            // 4 to ModulWp.
            LicenseModuleList = new ObservableCollection<LicenseModule> { 
                new LicenseModule(Captions.Lic_Mod_HBCI, delegate() { return ModulHbci.Checked; } ),
                new LicenseModule(Captions.Lic_Mod_EBICS, delegate() { return ModulDfue.Checked; } ),
                new LicenseModule(Captions.Lic_Mod_AZV, delegate() { return ModulAzv.Checked; } ),
                new LicenseModule(Captions.Lic_Mod_Cash, delegate() { return ModulCmm.Checked; } ),
                new LicenseModule(Captions.Lic_Mod_Wert, delegate() { return ModulWp.Checked; } ),
            };

            // Each checkbox notifies only its own row. These handlers are added after the first
            // CallBackend, so if that call runs synchronously, Checked values set during it leave
            // ChangedInfo empty.
            ModulHbci.PropertyChanged += LicenseModuleList[0].Module_PropertyChanged;
            ModulDfue.PropertyChanged += LicenseModuleList[1].Module_PropertyChanged;
            ModulAzv.PropertyChanged += LicenseModuleList[2].Module_PropertyChanged;
            ModulCmm.PropertyChanged += LicenseModuleList[3].Module_PropertyChanged;
            ModulWp.PropertyChanged += LicenseModuleList[4].Module_PropertyChanged;

            // Each CanExecute reads the Enabled flag of the caption member for the same button, so
            // availability follows the backend's state for that button.
            LicenseCheckCommand = new DelegateCommand(LicenseCheck, () => DLG_244_PUSHBUTTON_CHECK_LIZENZ.Enabled);
            LicenseEditCommand = new DelegateCommand(LicenseEdit, () => DLG_244_PUSHBUTTON_NEU.Enabled);
            LicenseSaveCommand = new DelegateCommand(LicenseSave, () => DLG_244_PUSHBUTTON_SPEICHERN.Enabled);
            OpenLicenseInfoCommand = new DelegateCommand(OpenLicenseInfo, () => DLG_244_PUSHBUTTON_LIZENZINFO.Enabled);
        }
        
        private void ModuleStatusText_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
                ModuleText = $"{ModuleStatusText.Value}{Captions.Lic_Module}";
        }
        
        private void LicenseEdit()
        {
            CallBackend(DIALOG_ID, (db, win) => 
            {
                // 13 is the Id of DLG_244_PUSHBUTTON_NEU, whose Enabled flag guards this command;
                // the same pairing holds for 1, 11 and 12 in the methods below.
                db.dlg_button(win, 13);
            });
        }
        
        private void LicenseSave()
        {
            CallBackend(DIALOG_ID, (db, win) =>
            {
                db.dlg_button(win, 1);
            });
        }
        
        private void OpenLicenseInfo()
        {
            CallBackend(DIALOG_ID, (db, win) =>
            {
                db.dlg_button(win, 11);
            });
        }
        
        private void LicenseCheck()
        {
            // Clears every row's note first, so afterwards only changes caused by this check are
            // shown.
            foreach (var liz in LicenseModuleList)
            {
                liz.ChangedInfo = "";
                liz.RaisePropertyChanged(() => liz.ChangedInfo);
            }

            CallBackend(DIALOG_ID, (db, win) =>
            {
                // Unlike the other buttons, this press runs on a thread-pool task that is not
                // awaited, so the callback returns before the backend's check finishes.
                System.Threading.Tasks.Task.Run(() => db.dlg_button(win, 12));
            });
        }
        
        protected override void ExecuteCancelCommand()
        {
            // Cancel only closes the view; no backend button is sent.
            this.Close();
        }
    }
}
