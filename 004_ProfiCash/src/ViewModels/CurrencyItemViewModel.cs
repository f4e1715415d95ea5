/*
 * Exposes one ICurrency model for editing, with data annotation attributes that state the allowed
 * format of each field. Getters read DataStore.Model, and setters write only real changes through
 * DataStore.SetData. After InitFromModel, each change to WaehKz runs a prefix lookup among the
 * parent currency editor's items and copies in the values of a single match. Save copies a new
 * item's values onto the matching existing item, stamps WaehDat and stores the model through
 * ICurrencyService. If that update fails, an error message is shown.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(ICurrencyItemViewModel), IoCInstantiationType.Transient)]
    public class CurrencyItemViewModel : BaseItemViewModel<ICurrency>, ICurrencyItemViewModel
    {
        public CurrencyItemViewModel()
        {
        }

        /// <summary>
        /// RegularExpressionAttribute must match the whole value, so WaehKz must be exactly three
        /// upper case letters such as EUR. Lower case eur fails, and so do four letters.
        /// </summary>
        [RequiredAttribute]
        [MaxLengthAttribute(3)]
        [RegularExpressionAttribute("[A-Z]{3,3}")]
        public string WaehKz
        {
            get => DataStore.Model?.WaehKz;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.WaehKz, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.WaehKz, value);
                }
            }
        }

        /// <summary>
        /// Allows up to 35 characters of any kind except line breaks. RegularExpressionAttribute
        /// lets a null or empty value pass.
        /// </summary>
        [MaxLengthAttribute(35)]
        [RegularExpressionAttribute(".{1,35}")]
        public string WaehBez
        {
            get => DataStore.Model?.WaehBez;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.WaehBez, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.WaehBez, value);
                }
            }
        }

        /// <summary>
        /// Required, and must be a single digit from 0 to 9. The pattern is checked against the
        /// number's text form, so 12 fails.
        /// </summary>
        [RequiredAttribute]
        [MaxLengthAttribute(1)]
        [RegularExpressionAttribute("[0-9]{1,1}")]
        public int? WaehNk
        {
            get => DataStore.Model?.WaehNk;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.WaehNk, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.WaehNk, value);
                }
            }
        }

        /// <summary>
        /// The pattern expects 1 to 10 digits, a comma and exactly two digits, such as 1234,50. The
        /// decimal is turned into text using the current culture, so 1234.50 fails under a culture
        /// with a point separator. 1234,5 fails because the second decimal digit is missing.
        /// </summary>
        [MaxLengthAttribute(17, 3)]
        [RegularExpressionAttribute("[0-9]{1,10},[0-9]{2,2}")]
        public decimal? WaehBet
        {
            get => DataStore.Model?.WaehBet;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.WaehBet, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.WaehBet, value);
                }
            }
        }

        [MaxLengthAttribute(8)]
        public DateTime? WaehDat
        {
            get => DataStore.Model?.WaehDat;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.WaehDat, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.WaehDat, value);
                }
            }
        }

        public override void InitFromModel(ICurrency model)
        {
            base.InitFromModel(model);
            this.PropertyChanged += CurrencyItemViewModel_PropertyChanged;
        }
        private void CurrencyItemViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName.Equals(nameof(WaehKz)))
            {
                update();
            }
        }
        /// <summary>
        /// Trace of the lookup. If WaehKz is null, a fresh Models.Currency is copied in. Otherwise
        /// every parent item whose WaehKz starts with the entered text counts as a match. Typing U
        /// when USD and UAH exist gives two matches, so nothing is copied. Typing US when only USD
        /// matches copies that item, which also replaces the typed US with USD.
        /// </summary>
        private void update()
        {
            if (WaehKz == null)
            {
                fillModel(new Models.Currency());
                return;
            }
            var matches = (Parent as ICurrencyEditorViewModel).ItemViewModels.Where(x => x.WaehKz.StartsWith(WaehKz));
            if (matches != null && matches.Count() == 1)
            {
                fillModel(matches.ElementAt(0).DataStore.Model);
            }
        }

        private void fillModel(ICurrency model)
        {
            // The handler is detached so that assigning WaehKz inside this method cannot start
            // update again.
            this.PropertyChanged -= CurrencyItemViewModel_PropertyChanged;
            WaehBet = model.WaehBet;
            WaehBez = model.WaehBez;
            WaehDat = model.WaehDat;
            WaehKz = model.WaehKz;
            WaehNk = model.WaehNk;
            this.PropertyChanged += CurrencyItemViewModel_PropertyChanged;
        }

        /// <summary>
        /// For a new item, the parent item whose WaehKz equals this one exactly (case sensitive)
        /// receives all five values and becomes the selection. It gets WaehDat before the new
        /// timestamp is set.
        /// </summary>
        public override bool Save(bool closeAfterSave)
        {
            if (IsNew)
            {
                var item = (Parent as CurrencyEditorViewModel).ItemViewModels.FirstOrDefault(x => x.WaehKz.Equals(WaehKz));
                if (item != null)
                {
                    item.WaehBet = WaehBet;
                    item.WaehBez = WaehBez;
                    item.WaehDat = WaehDat;
                    item.WaehKz = WaehKz;
                    item.WaehNk = WaehNk;
                    (Parent as CurrencyEditorViewModel).SelectedItemViewModel = item;
                }
            }
            var service = IoC.Get<ICurrencyService>();
            DataStore.Model.WaehDat = DateTime.Now;
            // base.Save runs only after the service update succeeds. Otherwise the error message
            // is shown and false is returned, and the timestamp set just above stays on the model.
            if (service.Update(DataStore.Model))
            {
                return base.Save(closeAfterSave);
            }
            else
            {
                IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                return false;
            }
        }
    }
}
