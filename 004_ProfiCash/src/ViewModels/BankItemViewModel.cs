/*
 * Edits one bank record (IBank) through bindable pass-through properties and persists it through
 * IBankService. Saving a new record first looks up its BLZ as primary key and refuses a duplicate
 * with a message box; otherwise the model is written with the parent editor's DbContext, and only
 * then is the base Save called. Setting BlzId to a different number writes the new BLZ, reloads
 * the model stored under that key and announces every property again so bound controls refresh.
 */
using System.Linq.Expressions;
using Caliburn.Micro;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Services;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using System.Windows;
using ProfiCash.Common.Resources;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// The attribute names IBankItemViewModel with transient instantiation, so each resolution is
    /// meant to yield its own instance.
    /// </summary>
    [IoCRegistration(typeof(IBankItemViewModel), IoCInstantiationType.Transient)]
    public class BankItemViewModel : BaseItemViewModel<IBank>, IBankItemViewModel
    {
        public int[] MaxLengthArray { get; private set; } = new int[] { 8, 30, 30, 11 };

        public BankItemViewModel()
        {
        }

        public int? BLZ
        {
            get => DataStore.Model?.BLZ;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.BLZ, value))
                    DataStore.SetData(this, () => DataStore.Model.BLZ, value);
            }
        }

        public string Name
        {
            get => DataStore.Model?.Name;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Name, value))
                    DataStore.SetData(this, () => DataStore.Model.Name, value);
            }
        }

        public string Ort
        {
            get => DataStore.Model?.Ort;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Ort, value))
                    DataStore.SetData(this, () => DataStore.Model.Ort, value);
            }
        }

        public string PZV
        {
            get => DataStore.Model?.PZV;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.PZV, value))
                    DataStore.SetData(this, () => DataStore.Model.PZV, value);
            }
        }

        public string BIC
        {
            get => DataStore.Model?.BIC;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BIC, value))
                    DataStore.SetData(this, () => DataStore.Model.BIC, value);
            }
        }

        /// <summary>
        /// Text form of BLZ for display; Nullable&lt;int&gt;.ToString does not throw when BLZ holds
        /// no value.
        /// </summary>
        public string SBLZ => BLZ.ToString();

        /// <summary>
        /// Stops and returns false at the first failure, so base.Save runs only after the duplicate
        /// check and the service update both succeed. Parent must be an IBankEditorViewModel,
        /// because its DbContext is used for the update.
        /// </summary>
        public override bool Save(bool closeAfterSave)
        {
            var service = IoC.Get<IBankService>();
            if (IsNew)
            {
                // Only new records are checked: an existing record under this BLZ means the key is
                // taken, and nothing is written.
                if (service.GetByPK(BLZ.Value) != null)
                {
                    IoC.Get<IMainWindowViewModel>()
                       .ShowMessageBox($"Eine Bank mit dieser BLZ ist bereits vorhanden.", Captions.ApplicationName,
                                       MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                    return false;
                }
            }
            
            if (!service.Update(((IBankEditorViewModel)Parent).DbContext, DataStore.Model))
            {
                IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                return false;
            }

            return base.Save(closeAfterSave);
        }


        /// <summary>
        /// Setting a different number writes it into the current model through BLZ and then calls
        /// update(); for example, changing 100 to 200 looks up the bank stored under 200, and if
        /// none exists the current model simply keeps 200.
        /// </summary>
        public int BlzId
        {
            get => BLZ.Value;
            set
            {
                var tBLZ = BLZ;
                if (tBLZ != value)
                {
                    BLZ = value;
                    update();
                }
            }
        }

        /// <summary>
        /// A null BLZ makes the service create a fresh model instead of looking one up; a null
        /// result leaves everything as it is and raises no notifications.
        /// </summary>
        void update()
        {
            var service = IoC.Get<IBankService>();

            var tmpModel = BLZ != null ? service.GetByPK(BLZ.Value) : service.Create();

            if (tmpModel == null) return;

            InitFromModel(tmpModel);

            // After InitFromModel, each public property of the runtime type gets a PropertyChanged
            // notification, since all of them read from the model that was just initialised.
            foreach (var prop in GetType().GetProperties())
            {
                var propertyName = prop.Name;
                if (GetType().GetProperty(propertyName) != null)
                    RaisePropertyChanged(propertyName);
            }
        }

    }
}
