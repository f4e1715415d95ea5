using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models.Base;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Holds the model a view model edits. SetData writes one model property, remembers the value
    /// it had first so Undo can bring it back, marks the store dirty and tells the view model.
    /// Refresh (after saving or loading) starts again from a clean model. A deactivated store (a
    /// new item, SetDeactivate) has no earlier values, so Undo leaves its values as they are.
    /// </summary>
    public class DataStore<T> : IDataStore<T> where T : IModel
    {
        private readonly Dictionary<PropertyInfo, object> originalValues = new Dictionary<PropertyInfo, object>();
        private readonly List<IPropertyChangedBase> senders = new List<IPropertyChangedBase>();
        private bool isDirty;
        private bool deactivated;

        public DataStore(T model)
        {
            Model = model;
        }

        public T Model { get; private set; }

        public bool IsDirty
        {
            get => isDirty;
            set
            {
                if (isDirty != value)
                {
                    isDirty = value;
                    IsDirtyChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler IsDirtyChanged;

        public void SetData<T2>(IPropertyChangedBase sender, Expression<Func<T2>> propertyExpression, object value)
        {
            SetData(sender, propertyExpression, propertyExpression, value);
        }

        public void SetData<T2>(IPropertyChangedBase sender, Expression<Func<T2>> senderPropertyExpression,
            Expression<Func<T2>> modelPropertyExpression, object value)
        {
            var property = ModelProperty(modelPropertyExpression);
            if (!deactivated && !originalValues.ContainsKey(property))
            {
                originalValues[property] = property.GetValue(Model);
            }
            property.SetValue(Model, value);
            IsDirty = true;

            if (sender != null)
            {
                if (!senders.Contains(sender))
                {
                    senders.Add(sender);
                }
                sender.RaisePropertyChanged(((MemberExpression)senderPropertyExpression.Body).Member.Name);
            }
        }

        public void SetDeactivate(bool newValue)
        {
            deactivated = newValue;
            if (deactivated)
            {
                originalValues.Clear();
            }
        }

        public void Refresh(T newModel)
        {
            Model = newModel;
            originalValues.Clear();
            IsDirty = false;
            RaiseSendersChanged();
        }

        /// <summary>
        /// Tells b that all its properties changed.
        /// </summary>
        public void RaisePropertyChanged(IPropertyChangedBase b)
        {
            b.RaisePropertyChanged(string.Empty);
        }

        public void Undo()
        {
            foreach (var original in originalValues)
            {
                original.Key.SetValue(Model, original.Value);
            }
            originalValues.Clear();
            IsDirty = false;
            RaiseSendersChanged();
        }

        private void RaiseSendersChanged()
        {
            foreach (var sender in senders)
            {
                RaisePropertyChanged(sender);
            }
        }

        /// <summary>
        /// The property the expression names (() => DataStore.Model.X); where the model
        /// interface declares it read-only, the model's own writable property of that name.
        /// </summary>
        private PropertyInfo ModelProperty(LambdaExpression expression)
        {
            var property = (PropertyInfo)((MemberExpression)expression.Body).Member;
            if (!property.CanWrite)
            {
                property = Model.GetType().GetProperty(property.Name) ?? property;
            }
            return property;
        }
    }
}
