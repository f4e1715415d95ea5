/*
 * Edits one exchange rate record through bindable properties that read from and write to the
 * IExchangeRate in the inherited DataStore.Model. Each setter applies the same null-model and
 * unchanged-value guards before calling DataStore.SetData. The euro rate is kept as text: its
 * setter rewrites dots to commas, and KurEurAsDecimal parses that text back to a number. Save
 * checks the foreign currency and the euro rate and stops with a message box if either is
 * unusable. Otherwise it writes the model through IExchangeRateService.Update before handing over
 * to the base Save.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using System;
using System.Linq.Expressions;
using System.Windows;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IExchangeRateItemViewModel), IoCInstantiationType.Instance)]
    public class ExchangeRateItemViewModel : Base.BaseItemViewModel<IExchangeRate>, IExchangeRateItemViewModel
    {
        #region Constructor

        public ExchangeRateItemViewModel()
        {

        }


        #endregion

        #region Property - KurFremd

        public String KurFremd
        {
            get
            {
                return DataStore.Model?.KurFremd;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.KurFremd, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.KurFremd, value);
                }
            }
        }

        #endregion

        #region Property - KurLand

        public String KurLand
        {
            get
            {
                return DataStore.Model?.KurLand;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.KurLand, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.KurLand, value);
                }
            }
        }

        #endregion

        #region Property - KURS

        public Decimal? KurKurs
        {
            get
            {
                return DataStore.Model?.KurKurs;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.KurKurs, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.KurKurs, value);
                }
            }
        }

        #endregion

        #region Property - GDATUM

        public DateTime? KurDatum
        {
            get
            {
                return DataStore.Model?.KurDatum;
            }
            set
            {
                // DateTime equality compares ticks only, so the same instant assigned with a
                // different Kind counts as unchanged.
                if (DataStore.Model != null && !Equals(DataStore.Model?.KurDatum, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.KurDatum, value);
                }
            }
        }

        #endregion

        #region Property - EUR

        public String KurEur
        {
            get
            {
                return DataStore.Model?.KurEur;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.KurEur, value))
                {
                    // Dots become commas before storing, e.g. "1.0856" is stored as "1,0856"; the
                    // Equals check above compares the raw input, so typing "1,08" as "1.08" still
                    // reaches SetData.
                    string newVal = value.Replace(".", ",");
                    DataStore.SetData(this, () => DataStore.Model.KurEur, newVal);
                }
            }
        }

        public Decimal? KurEurAsDecimal
        {
            get
            {
                // TryParse uses the current culture's number format, so the comma written by the
                // setter is read as a decimal separator only where that culture uses one.
                if(Decimal.TryParse(KurEur,out var result))
                {
                    return result;
                }
                // Null, empty or unparseable text yields null instead of an exception.
                return null;
            }
        }
        #endregion


        #region Public - Functions

        /// <summary>
        /// Returns false without touching the database when validation fails, and false after an
        /// error message when Update fails; only a successful Update reaches base.Save, which
        /// receives closeAfterSave unchanged.
        /// </summary>
        public override Boolean Save(Boolean closeAfterSave)
        {
          
            IExchangeRateService service = Caliburn.Micro.IoC.Get<IExchangeRateService>();

            //validate
            Boolean isNotValid = false;
            // The nested checks only set isNotValid, so every failing path falls through to the
            // single message below.
            if (DataStore.Model?.KurFremd != null)
            {
                if (DataStore.Model?.KurEur != null)
                {
                    string fremd = DataStore.Model?.KurFremd;
                    // KurFremd is known to be non-null here, so this catches only the empty
                    // string.
                    if (String.IsNullOrEmpty(fremd))
                    {
                        isNotValid = true;
                    }

                    string eur = DataStore.Model?.KurEur;

                    //check is decimal
                    decimal eurValue = 0;
                    // Empty euro text, text TryParse rejects, and values of zero or less all fail;
                    // e.g. "0,00" parses to 0 and is rejected, while "1,0856" passes where the
                    // current culture reads commas as decimal separators.
                    if(String.IsNullOrEmpty(eur))
                    {
                        isNotValid = true;
                    }
                    else if (!Decimal.TryParse(eur,out eurValue))
                    {
                        isNotValid = true;
                    }
                    //check is greater zero
                    else if (eurValue <= 0)
                    {
                        isNotValid = true;
                    }

                }
                else
                {
                    isNotValid = true;
                }
                
            }
            else
            {
                isNotValid = true;
            }

            if (isNotValid)
            {
                IMainWindowViewModel mainWindowViewModel = Caliburn.Micro.IoC.Get<IMainWindowViewModel>();
                // One generic message covers every validation failure and does not say which field
                // was wrong.
                mainWindowViewModel.ShowMessageBox("Bitte geben Sie einen gültigen Kurs ein.", "ExchangeRate", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);

                return false;
            }

            // The model is persisted first, so when Update returns false base.Save is never called
            // and closeAfterSave has no effect.
            if (service.Update(DataStore.Model))
            {
                return base.Save(closeAfterSave);
            }

            // The database error box is shown instead of the validation message, and Save reports
            // false.
            Caliburn.Micro.IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
            return false;
        }

        #endregion
    }
}
