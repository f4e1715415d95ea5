/*
 * Base for view models that wrap one model in a data store and report validation through both
 * IDataErrorInfo and INotifyDataErrorInfo. InitFromModel builds the store, and InitializeDataStore
 * must come after it: it clears the dirty flag and hooks the store's dirty-change event so
 * HasChanged fires. Subclasses run Validate chains that add or remove per-property errors in
 * notifyValidationErrors and raise ErrorsChanged. The indexer records the IDataErrorInfo text of
 * each property it is asked about in validationErrors, which IsValid reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using ProfiCash.Common;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.Base;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.ViewModels.Base
{
    public abstract partial class ViewModelItemBase<T> : ViewModelBase
        , IDataErrorInfo
        , INotifyDataErrorInfo
        , IViewModelItemBase<T>
      where T : IModel
    {
        /// <summary>
        /// Errors per property for INotifyDataErrorInfo. Through ValidationChain a property gets at
        /// most one message, since an existing key is never appended to.
        /// </summary>
        protected ValidationErrorsDictionary notifyValidationErrors = new ValidationErrorsDictionary();

        /// <summary>
        /// Last IDataErrorInfo text per property, rewritten by the indexer on each read; an empty
        /// string means no error.
        /// </summary>
        protected Dictionary<string, string> validationErrors = new Dictionary<string, string>();

        protected ViewModelItemBase()
        { }

        public virtual void InitFromModel(T model)
        {
            // Replaces any earlier store, and handlers that InitializeDataStore attached to the
            // earlier store are not moved to the new one.
            DataStore = new DataStore<T>(model);
        }

        public event EventHandler HasChanged;

        public IDataStore<T> DataStore { get; set; }

        /// <summary>
        /// False while no store exists, so the indexer reports no errors before InitFromModel.
        /// </summary>
        public virtual bool HasChanges => DataStore != null && DataStore.IsDirty;

        private void DataStore_IsDirtyChanged(object sender, EventArgs e)
        {
            OnHasChanged();
        }

        public void RaiseAllPropertiesChanged()
        {
            DataStore.RaisePropertyChanged(this);
        }

        /// <summary>
        /// Writes a model property through the data store; the view model property of the same
        /// name is told.
        /// </summary>
        protected void SetData<T2>(Expression<Func<T2>> propertyExpression, object value)
        {
            DataStore.SetData(this, propertyExpression, value);
        }

        protected virtual void OnHasChanged()
        {
            HasChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void InitializeDataStore()
        {
            // Clearing the flag before subscribing keeps this reset from reaching HasChanged.
            // Calling the method twice subscribes twice, so HasChanged would fire twice per
            // change.
            DataStore.IsDirty = false;
            DataStore.IsDirtyChanged += DataStore_IsDirtyChanged;
        }

        public void Refresh(T model)
        {
            DataStore.Refresh(model);
        }

        #region INotifyDataErrorInfo Members

        #region ValidationChain

        /// <summary>
        /// Validate returns this on success and null on failure. A chain written with ?. therefore
        /// stops at the first failing check, and later properties in it keep their previous error
        /// state.
        /// </summary>
        protected class ValidationChain
        {
            private ViewModelItemBase<T> viewModelItemBase;

            public ValidationChain(ViewModelItemBase<T> viewModelItemBase)
            {
                this.viewModelItemBase = viewModelItemBase;
            }

            public ValidationChain Validate(string propertyName, bool error, string errMsg = "")
            {
                if (error)
                {
                    // An existing error is kept as it is, so a second failure with another message
                    // neither changes the text nor raises ErrorsChanged.
                    if (!viewModelItemBase.notifyValidationErrors.ContainsKey(propertyName))
                    {
                        viewModelItemBase.notifyValidationErrors.AppendError(propertyName, errMsg);
                        viewModelItemBase.RaiseErrorsChanged(propertyName);
                    }

                    return null;
                }

                // A passing check drops the whole error list of the property, and it notifies only
                // when there was one.
                if (viewModelItemBase.notifyValidationErrors.ContainsKey(propertyName))
                {
                    viewModelItemBase.notifyValidationErrors.Remove(propertyName);
                    viewModelItemBase.RaiseErrorsChanged(propertyName);
                }

                return this;
            }
        }

        /// <summary>
        /// Starts a fresh chain on this view model. Example: Validate("A", true,
        /// "x")?.Validate("B", false) records x for A, raises ErrorsChanged for A once, and never
        /// reaches B.
        /// </summary>
        protected ValidationChain Validate(string propertyName, bool error, string errMsg = "")
        {
            ValidationChain validationChain = new ValidationChain(this);
            return validationChain.Validate(propertyName, error, errMsg);
        }

        #endregion ValidationChain

        public virtual IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name asks for entity-level errors, which are not kept here.
            if (string.IsNullOrEmpty(propertyName))
            {
                return null;
            }

            return notifyValidationErrors.ContainsKey(propertyName) ? notifyValidationErrors[propertyName] : null;
        }

        /// <summary>
        /// True as soon as any property has a non-empty list; keys with null or empty lists do not
        /// count.
        /// </summary>
        public virtual bool HasErrors => notifyValidationErrors.Any((x) => x.Value != null && x.Value.Any());

        #endregion INotifyDataErrorInfo Members

        #region INotifyDataErrorInfo Members

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Holds () =&gt; Property lambdas for the RaiseErrorsChanged overload that takes
        /// IPropertyExpressionEnumerable.
        /// </summary>
        protected class PropertyExpressionList : List<Expression<Func<object>>>, IPropertyExpressionEnumerable
        {
            #region Constructors

            public PropertyExpressionList()
                : base()
            {
            }

            public PropertyExpressionList(int capacity)
                : base(capacity)
            {
            }

            public PropertyExpressionList(IPropertyExpressionEnumerable collection)
                : base(collection)
            {
            }

            #endregion Constructors
        }

        protected class ValidationErrorsDictionary : Dictionary<string, List<string>>
        {
            #region Constructors

            public ValidationErrorsDictionary()
                : base()
            {
            }

            #endregion Constructors

            #region Methods

            public void AppendError(string key, string error)
            {
                // A key that is present with a null list gets a fresh list, so the Add below never
                // runs on null.
                if (!ContainsKey(key) || this[key] == null)
                {
                    this[key] = new List<string>();
                }

                this[key].Add(error);
            }

            #endregion Methods
        }

        /// <summary>
        /// Each body must be a plain member access such as () =&gt; Name. A value-type property
        /// boxed to object puts a conversion node around it, and the cast then fails. Nothing is
        /// raised when no handler is attached.
        /// </summary>
        protected void RaiseErrorsChanged(IPropertyExpressionEnumerable propertyExpressions)
        {
            if (ErrorsChanged != null)
            {
                if (propertyExpressions.Any())
                {
                    foreach (var propertyExpression in propertyExpressions)
                    {
                        ErrorsChanged(this, new DataErrorsChangedEventArgs(((MemberExpression)propertyExpression.Body).Member.Name));
                    }
                }
            }
        }

        protected void RaiseErrorsChanged(string property)
        {
            if (ErrorsChanged != null)
            {
                // Null or empty names are dropped instead of raised.
                if (!string.IsNullOrEmpty(property))
                {
                    ErrorsChanged(this, new DataErrorsChangedEventArgs(property));
                }
            }
        }

        #endregion INotifyDataErrorInfo Members

        #region IDataErrorInfo Members

        /// <summary>
        /// Covers only properties the view has already queried through the indexer, so an unqueried
        /// property counts as valid.
        /// </summary>
        public virtual bool IsValid => validationErrors.All(x => string.IsNullOrEmpty(x.Value));

        public virtual string Error => string.Empty;

        public virtual string this[string propertyName]
        {
            get
            {
                string result = string.Empty;

                // Before the first change no text is looked up, so a freshly loaded item shows no
                // errors. The empty result still overwrites any earlier entry for the property.
                if (HasChanges)
                {
                    result = IDataErrorInfoHelper.GetErrorText(this, propertyName);
                }

                validationErrors[propertyName] = result;

                return result;
            }
        }

        #endregion IDataErrorInfo Members
    }
}
