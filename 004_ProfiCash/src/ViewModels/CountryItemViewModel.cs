/*
 * Exposes the fields of one ICountry model for editing. Each value is read from DataStore.Model
 * and changes are written through DataStore.SetData. Once InitFromModel has run, a change reported
 * for LanCode looks up items of the parent country editor with the same code and copies that
 * item's values in, so entering a known code fills in the other fields. Save passes a new item's
 * values to the matching existing item, stamps the save time and stores the model through
 * ICountryService. A failed update is reported through the main window.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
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
    [IoCRegistration(typeof(ICountryItemViewModel), IoCInstantiationType.Transient)]
    public class CountryItemViewModel : BaseItemViewModel<ICountry>, ICountryItemViewModel
    {
        /// <summary>
        /// Currency codes offered for the LanWae fields. The list is filled once per instance from
        /// ICurrencyService.GetAllWaeKz while the object is being constructed. The service must
        /// therefore be resolvable through IoC before any instance is created, and codes added
        /// later do not appear in an existing instance.
        /// </summary>
        private ObservableCollection<string> listLanWae = new ObservableCollection<string>(IoC.Get<ICurrencyService>().GetAllWaeKz());
        public CountryItemViewModel()
        {
        }

        /// <summary>
        /// Every property here follows the same pattern. The getter yields null while no model is
        /// loaded. The setter writes only when a model exists and the value differs by
        /// object.Equals, so assigning null over null, or 5 over 5, does nothing.
        /// </summary>
        public int? LanCode
        {
            get => DataStore.Model?.LanCode;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.LanCode, value))
                {
                    // Property writes go through DataStore.SetData. Save is the only place in this
                    // class that assigns a model field directly.
                    DataStore.SetData(this, () => DataStore.Model.LanCode, value);
                }
            }
        }

        public string LanBez
        {
            get => DataStore.Model?.LanBez;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.LanBez, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LanBez, value);
                }
            }
        }

        public string LanKurzBez
        {
            get => DataStore.Model?.LanKurzBez;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.LanKurzBez, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LanKurzBez, value);
                }
            }
        }
        public string LanWae1
        {
            get => DataStore.Model?.LanWae1;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.LanWae1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LanWae1, value);
                }
            }
        }

        public string LanWae2
        {
            get => DataStore.Model?.LanWae2;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.LanWae2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LanWae2, value);
                }
            }
        }

        public string LanWae3
        {
            get => DataStore.Model?.LanWae3;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.LanWae3, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LanWae3, value);
                }
            }
        }

        public string LanLeit
        {
            get => DataStore.Model?.LanLeit;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.LanLeit, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LanLeit, value);
                }
            }
        }

        public string LanIso
        {
            get => DataStore.Model?.LanIso;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.LanIso, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LanIso, value);
                }
            }
        }

        public int? Lan3611
        {
            get => DataStore.Model?.Lan3611;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.Lan3611, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Lan3611, value);
                }
            }
        }

        public string LanZus
        {
            get => DataStore.Model?.LanZus;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.LanZus, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LanZus, value);
                }
            }
        }

        /// <summary>
        /// Save overwrites the model's LanDat with the current time before storing it, so a date
        /// entered here lasts only until the next save.
        /// </summary>
        public DateTime? LanDat
        {
            get => DataStore.Model?.LanDat;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.LanDat, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LanDat, value);
                }
            }
        }

        public ObservableCollection<string> ListLanWae
        {
            get => listLanWae;
        }

        /// <summary>
        /// The handler is subscribed after base.InitFromModel. Events raised while the model is
        /// being loaded therefore do not reach it, and the code lookup starts with the first later
        /// LanCode change.
        /// </summary>
        public override void InitFromModel(ICountry model)
        {
            base.InitFromModel(model);
            this.PropertyChanged += ItemViewModel_PropertyChanged;
        }
        /// <summary>
        /// Only LanCode changes start the lookup; edits to any other field are ignored here.
        /// </summary>
        private void ItemViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "LanCode")
            {
                update();
            }
        }
        /// <summary>
        /// Trace of the cases. If LanCode is null, nothing happens. If LanCode is 0, the values of
        /// a freshly constructed Models.Country are copied in. For any other code, say 5, the
        /// parent's ItemViewModels are searched for LanCode 5, and values are copied only when
        /// exactly one item matches. With zero or several matches, the fields stay as entered.
        /// </summary>
        private void update()
        {
            if (LanCode == null)
            {
                return;
            }
            if (LanCode == 0)
            {
                fillModel(new Models.Country());
                return;
            }
            var matches = (Parent as ICountryEditorViewModel).ItemViewModels.Where(x => x.LanCode == LanCode);
            if (matches != null && matches.Count() == 1)
            {
                fillModel(matches.ElementAt(0).DataStore.Model);
            }
        }
        /// <summary>
        /// Copies the code, ISO code, both names, the three currency fields and the date. LanLeit,
        /// LanZus and Lan3611 are not copied and keep their current values.
        /// </summary>
        private void fillModel(ICountry model)
        {
            // The handler is detached while copying. Assigning LanCode here, if that raises
            // PropertyChanged, therefore cannot start update again and recurse. The handler is
            // attached again once all fields are set.
            this.PropertyChanged -= ItemViewModel_PropertyChanged;
            LanCode = model.LanCode;
            LanIso = model.LanIso;
            LanBez = model.LanBez;
            LanKurzBez = model.LanKurzBez;
            LanWae1 = model.LanWae1;
            LanWae2 = model.LanWae2;
            LanWae3 = model.LanWae3;
            LanDat = model.LanDat;
            this.PropertyChanged += ItemViewModel_PropertyChanged;
        }

        /// <summary>
        /// For a new item, the parent's existing item with an equal LanCode receives this item's
        /// values and becomes the parent's selection. Nullable Equals also counts two null codes as
        /// equal. That item gets LanDat before the timestamp below is set, so it keeps the earlier
        /// date.
        /// </summary>
        public override bool Save(bool closeAfterSave)
        {
            if (IsNew)
            {
                var item = (Parent as CountryEditorViewModel).ItemViewModels.FirstOrDefault(x => x.LanCode.Equals(LanCode));
                if (item != null)
                {
                    item.LanCode = LanCode;
                    item.LanIso = LanIso;
                    item.LanBez = LanBez;
                    item.LanKurzBez = LanKurzBez;
                    item.LanWae1 = LanWae1;
                    item.LanWae2 = LanWae2;
                    item.LanWae3 = LanWae3;
                    item.LanDat = LanDat;
                    (Parent as CountryEditorViewModel).SelectedItemViewModel = item;
                }
            }
            var service = IoC.Get<ICountryService>();
            // The time is assigned directly on the model, which bypasses the LanDat setter and
            // SetData, immediately before the update call.
            DataStore.Model.LanDat = DateTime.Now;
            // base.Save runs with closeAfterSave only after a successful service update. On
            // failure, the error message is shown and false is returned, while the new timestamp
            // stays on the model.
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
