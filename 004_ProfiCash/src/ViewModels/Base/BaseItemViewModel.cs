/*
 * Base for the item view models shown in an editor's detail area. Save(true) and Close report back
 * to the parent through IsDetailVisible, Save marks the current model state as unchanged, and
 * Saved notifies listeners. IsNew and the parent's IsRestrictedInEditMode together decide whether
 * the fields are read-only.
 */
using System;
using System.Windows.Input;
using ProfiCash.Common;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models.Base;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.ViewModels.Base
{
    public abstract class BaseItemViewModel<T> : ViewModelItemBase<T>
        where T : IModel
    {
        private ProfiCash.Common.DelegateCommand closeCommand;

        private bool isNew;

        private IMasterDetailViewModel parent;

        private DelegateCommand saveCommand;

        #region Constructors
        public BaseItemViewModel()
        {
        }
        #endregion

        #region Properties

        #region Public Members

        #region Events
        #endregion

        #region Commands

        #endregion

        public IMasterDetailViewModel Parent
        {
            get => parent;
            set
            {
                parent = value;
                RaisePropertyChanged(() => Parent);
            }
        }
        #region Methods

        #endregion

        #endregion

        #endregion

        #region Methods

        #region Public Members

        #region Events
        #endregion

        #region Commands

        #endregion

        #region Methods

        #region Private Methods
        #endregion

        #region Protected Methods
        #endregion

        #endregion

        #region ISaveViewModel Members

        public event EventHandler Saved;
        #region Properties

        /// <summary>
        /// The command always saves with closing; CanSave decides when it is enabled.
        /// </summary>
        public ICommand SaveCommand => saveCommand ?? (saveCommand = new DelegateCommand(() => { Save(true); }, CanSave));

        #endregion

        #region Methods

        #endregion

        #region ICloseViewModel Members

        #region Properties

        public ICommand CloseCommand => closeCommand ?? (closeCommand = new ProfiCash.Common.DelegateCommand(Close, () => true));

        #endregion

        #region Methods
        #endregion

        #endregion


        #endregion

        #endregion



        #endregion

        public virtual void Undo()
        {
            IsNew = false;
            // IsNew is cleared before the data store goes back to its last refreshed state.
            DataStore.Undo();
        }

        /// <summary>
        /// Takes the model as it is now as the unchanged state, as Save does after saving.
        /// </summary>
        public virtual void Refresh()
        {
            DataStore.Refresh(DataStore.Model);
        }
        public virtual bool Save(bool closeAfterSave)
        {
            // With false nothing happens and the result is still true; with true the item stops
            // being new, becomes the unchanged state, closes the detail area and raises Saved, in
            // that order.
            if (closeAfterSave)
            {
                IsNew = false;
                DataStore.Refresh(DataStore.Model);
                Close();
                OnSaved();
            }
            return true;
        }

        public virtual bool CanUndo()
        {
            return HasChanges;
        }

        public virtual bool CanRefresh()
        {
            return HasChanges;
        }

        public virtual bool CanSave()
        {
            // Saving needs unsaved changes and a valid state.
            return HasChanges && IsValid;
        }

        public bool IsNew
        {
            get => isNew;
            set
            {
                isNew = value;
                RaisePropertyChanged(() => IsNew);
                // PropertyIsReadOnly is derived from IsNew, so it is notified as well.
                RaisePropertyChanged(() => PropertyIsReadOnly);
            }
        }

        /// <summary>
        /// New items can always be edited; otherwise fields are read-only when the parent restricts
        /// edit mode or when there is no parent.
        /// </summary>
        public bool PropertyIsReadOnly => !IsNew && (Parent?.IsRestrictedInEditMode ?? true);
        
        public virtual void Close()
        {
            // Closing only hides the parent's detail area and leaves the data unchanged.
            if (parent != null) 
                parent.IsDetailVisible = false;
        }

        protected virtual void OnSaved()
        {
            Saved?.Invoke(this, EventArgs.Empty);
        }


        private void boo()
        {
            Save(true);
        }
    }
}
