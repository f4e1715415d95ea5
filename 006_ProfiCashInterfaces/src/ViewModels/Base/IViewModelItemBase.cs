/*
 * Item view model bound to a model type T that must implement IModel. InitFromModel takes a model,
 * DataStore holds an IDataStore<T>, and HasChanges, IsValid and HasChanged report edit state.
 * ViewMode's members get the values 0, 1 and 2 from their order.
 */
using System;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.ViewModels.Base
{
    public enum ViewMode
    {
        Dialog,
        Docked,
        Backstage,
    }

    public interface IViewModelItemBase<T> : IViewModelBase where T : IModel
    {
        #region Properties
        IDataStore<T> DataStore { get; set; }

        bool HasChanges { get; }

        bool IsValid { get; }
        
        #endregion

        #region Events
        event EventHandler HasChanged;
        #endregion
        
        #region Methods
        void RaiseAllPropertiesChanged();
        void InitFromModel(T model);
        #endregion
    }
}
