/*
 * Drives the wizard step where the user enters or picks a bank code (BLZ). Each change of Blz
 * filters the bank list, validates the code, and writes the code, bank info and the access address
 * from the DLG190 dialog into the shared wizard model. Forward navigation is enabled only when
 * both the code and the address are valid. The address flag is updated by listening to property
 * changes on the wizard's parameter object.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.HbciAdmin.Common;
using ProfiCash.ViewModels.HbciAdmin.Dialoge;
using ProfiCash.Interfaces.Services;
using ProfiCash.Services;
using DevExpress.Mvvm;

namespace ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard
{
    public class HbciWizzard2aViewModel : WizardViewModelBase,ISupportWizardNextCommand
    {
        #region Properties

        private bool waringEnabled ;
		public bool WaringEnabled 
		{
			get => waringEnabled;
			set => Set(ref waringEnabled, value);
		}

        /// <summary>
        /// Static, so all instances share it; every constructor call rebuilds it from the bank
        /// service.
        /// </summary>
        private static List<BankInfo> bankInfoList;

        private List<BankInfo> bankList;
        public List<BankInfo> BankList
        {
            get => bankList;
            set => Set(ref bankList, value);
        }

        public string HbciId { get; set; }
       
        public string Sicherheitsverfahren { get; set; }
        private bool isValidBlz;
        private bool isValidZugangsadresse;

        private string blz;
        public string Blz
        {
            get => blz;
            set
            {
                Set(ref blz, value);
                // Clearing the address first means a code that turns out invalid leaves no stale
                // address. The ZugangsAdresse handler then clears the address flag, if the
                // parameter object reports the change.
                if(HbciWizzardModel != null)
                    HbciWizzardModel.HbciParameter.ZugangsAdresse = "";
                // Case-insensitive substring match on each bank's Info text. A null code shows the
                // full list.
                BankList = blz == null ? bankInfoList : bankInfoList.FindAll(b=>b.Info.IndexOf(blz, System.StringComparison.OrdinalIgnoreCase) >= 0);
                // A unique match is taken as the chosen bank even if the text is only part of a
                // code or name. For example, typing a fragment that matches only one bank's Info
                // selects that bank.
                if (bankList != null &&  bankList.Count == 1)
                {
                    if (HbciWizzardModel != null)
                    {
                        string newBlz = bankList[0].BLZ.ToString();
                        HbciWizzardModel.HbciParameter.Bankleitzahl = newBlz;
                        HbciWizzardModel.HbciParameter.ZugangsAdresse = dlg190.UpdateBlz(newBlz);
                        HbciWizzardModel.HbciParameter.BankInfo = bankList[0];
                        isValidBlz = true;
                        WaringEnabled = false;

                    }
                }
                else
                {
                    // With zero or several matches, the text itself must parse as an int and pass
                    // the native check. For example, "370" matching several banks is accepted only
                    // if blz_ok(370) is non-zero.
                    var  blzInt = 0;
                    isValidBlz = blz != null && int.TryParse(blz, out blzInt);
                    if (isValidBlz)
                    {
                        isValidBlz = isBlzOk(blzInt);
                    }
                    if (isValidBlz)
                    {
                        HbciWizzardModel.HbciParameter.Bankleitzahl = blz;
                        HbciWizzardModel.HbciParameter.ZugangsAdresse = dlg190.UpdateBlz(blz);
                        // No matching bank record exists here, so a BankInfo is built from just
                        // the numeric code.
                        HbciWizzardModel.HbciParameter.BankInfo = new BankInfo(new Models.Bank{BLZ=int.Parse(blz) });
                        WaringEnabled = false;
                    }
                    else
                    {
                        WaringEnabled = true;
                    }
                }
                
                // Resetting the selection lets the same bank be picked again later. The
                // SelectedBank setter ignores null, so this does not loop back into Blz.
                SelectedBank = null;
            }
        }


        private BankInfo selectedBank;
        public BankInfo SelectedBank 
		{
			get => selectedBank;
			set
			{
                var oldValue = selectedBank;
                Set(ref selectedBank, value); 
                // Picking a bank routes through the Blz setter, so a pick is validated the same
                // way as typed text.
                if (selectedBank != null && oldValue!=value)
                    Blz = string.Format("{0}", selectedBank.BLZ);
			}
		}

        #endregion
        #region Create

        protected HbciWizzard2aViewModel()
        {
            // Configure NavigationButtons
            ShowBack = true;
            AllowBack = true;
            ShowNext = true;
            // Next stays disabled until CanGoForward reports a valid code and address.
            AllowNext = false;
            ShowFinish = false;
            ShowCancel = true;
            AllowCancel = true;

            // get banks
            bankInfoList = new List<BankInfo>();
            IBankService bankService = Caliburn.Micro.IoC.Get<IBankService>();
            var list = bankService.GetAll();
            foreach( var item in list)
            {
                var b = (Models.Bank)item;
                bankInfoList.Add(new BankInfo(b));
            }

            isValidZugangsadresse = false;
            isValidBlz = false;
            WaringEnabled = false;
        } 
        
        public static HbciWizzard2aViewModel Create()
        {
            return new HbciWizzard2aViewModel();
        }

        #endregion
        private static bool isDesignMode = System.ComponentModel.DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject());

        /// <summary>
        /// Created once per process, and only outside the designer, because the designer cannot
        /// load native code.
        /// </summary>
        private static DatabaseNative.CDatabaseNative dbNat = isDesignMode ? null : new DatabaseNative.CDatabaseNative();

        #region WizzardViewModelBase 

        public  string Header => "Neuanlage eines HBCI-Zugangs";
        public  string Description => "Wählen Sie eine beliebige Bezeichnung für Ihren HBCI-Zugang und legen die Art des Sicherheitsmediums fest";

        #endregion

        #region ISupportWizardNextCommand

        /// <summary>
        /// Both flags are set only by the Blz setter and by the ZugangsAdresse handler.
        /// </summary>
        public bool CanGoForward => isValidBlz && isValidZugangsadresse;

        public void OnGoForward(CancelEventArgs e)
        {
            // Copies the chosen code and address into the DLG190 edit fields before moving to the
            // next step.
            dlg190.DLG_190_EDIT_BLZ.Value = HbciWizzardModel.HbciParameter.Bankleitzahl;
            dlg190.DLG_190_EDIT_ADRESSE_TCP.Value = HbciWizzardModel.HbciParameter.ZugangsAdresse;
            GoForward();
        }

        protected void GoForward()
        {
            string control = nameof(Views.HbciAdmin.NewHbciIdWizzard.HbciWizzard3a);
            
            // Passes the same model on, so the next step sees the values written here.
            Navigate(control, Model);
        }

        #endregion


        #region HbciWizzardModel

        private HbciWizzardModel hbciWizzardModel;
        public HbciWizzardModel HbciWizzardModel
        {
            get => hbciWizzardModel;
            set => Set(ref hbciWizzardModel, value);
        }

        private DLG190 dlg190;


        #endregion
        #region WizzardViewModelBase Overrides

        protected override void OnModelChanged()
        {
            HbciWizzardModel = (HbciWizzardModel)Model;
            // All address lookups in the Blz setter go through this dialog instance, so it must be
            // set before Blz is assigned below.
            dlg190 = HbciWizzardModel.Dlg119.DLG_190;
            // A handler is added each time the model changes, and none is ever removed here. It is
            // added before Blz is set, so the address that a stored code fills in is checked.
            HbciWizzardModel.HbciParameter.PropertyChanged += HbciParameter_PropertyChanged;
            // "0" is treated as "no code yet", so the filter and validation are skipped for it.
            if (HbciWizzardModel.HbciParameter.Bankleitzahl != "0")
                Blz = HbciWizzardModel.HbciParameter.Bankleitzahl;
        }

        private void HbciParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if( e.PropertyName == "ZugangsAdresse")
            {
                // An address counts as valid only with more than three characters. For example,
                // "abc" fails and "abcd" passes.
                if (HbciWizzardModel.HbciParameter.ZugangsAdresse != null && HbciWizzardModel.HbciParameter.ZugangsAdresse.Length > 3)
                    isValidZugangsadresse = true;
                else
                    isValidZugangsadresse = false;
            }
        }

        private bool isBlzOk(int num)
        {
            if (isDesignMode)
            {
                // design mode does not support native code
                return true;
            }
            // The native check reports a valid code as non-zero.
            return dbNat.blz_ok(num) != 0;
        }

        #endregion
    }
}
