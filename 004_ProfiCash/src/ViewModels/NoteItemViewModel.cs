/*
 * Wraps an INote model and its Info text. On Save, the model is written through INoteService
 * before the base class is allowed to finish the save.
 */
using System;
using System.Linq.Expressions;
using Caliburn.Micro;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using ProfiCash.Interfaces.Models;
using ProfiCash.Common.Attributes;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(INoteItemViewModel), IoCInstantiationType.PerRequest)]
    public class NoteItemViewModel : BaseItemViewModel<INote>, INoteItemViewModel
    {

        #region Properties

        /// <summary>
        /// ContayerProperty Info
        /// </summary>
        public string Info
        {
            get
            {
                if (DataStore.Model != null)
                    return DataStore.Model?.Info;
                else
                    return default;
            }
            set
            {
                if (DataStore.Model != null)
                    if (!System.Object.Equals(DataStore.Model?.Info, value))
                        DataStore.SetData(this, () => DataStore.Model.Info, value);
            }
        }

        /// <summary>
        /// The save counts as successful only when INoteService.Update returns true; only then does
        /// the base Save run, receiving closeAfterSave.
        /// </summary>
        public override bool Save(bool closeAfterSave)
        {
            // The service is fetched from the IoC container on every call to Save.
            INoteService service = IoC.Get<INoteService>();
            // When Update returns false, the main window shows its database update error and the
            // method returns false, so the base Save never runs.
            if (service.Update(DataStore.Model))
                return base.Save(closeAfterSave);
            else
                IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
            return false;
        }

        #endregion properties
    }
}
