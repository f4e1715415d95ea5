/*
 * Extends INotifyPropertyChanged with name- and expression-based raising; RaisePropertyChanged(()
 * => Name) names a property checked at compile time.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace ProfiCash.Interfaces.ViewModels.Base
{
    public interface IPropertyChangedBase : INotifyPropertyChanged, ICloneable
    {
        void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression);

        void RaisePropertyChanged(string propertyName);

        bool IsDestroyed { get; set; }
    }
}
