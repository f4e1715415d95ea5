/*
 * Wraps one model of type T with a dirty flag and an IsDirtyChanged event. Callers write values
 * through SetData, naming the sender's property by expression and optionally a separate model
 * property. Refresh swaps in a new model, and Undo reverts.
 */
using System;
using System.Linq.Expressions;
using ProfiCash.Interfaces.Models.Base;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.Common
{
    public interface IDataStore<T> where T : IModel
    {
        T Model { get; }

        bool IsDirty { get; set; }

        event EventHandler IsDirtyChanged;

        void SetData<T2>(IPropertyChangedBase sender, Expression<Func<T2>> propertyExpression, object value);

        void SetDeactivate(bool newValue);

        void SetData<T2>(IPropertyChangedBase sender, Expression<Func<T2>> senderPropertyExpression,
            Expression<Func<T2>> modelPropertyExpression, object value);

        void Refresh(T newModel);

        void RaisePropertyChanged(IPropertyChangedBase b);

        void Undo();
    }
}
