using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Common;

namespace ProfiCash.ViewModels.Base
{
   /// <summary>Generic base that uses <see cref="T:System.ComponentModel.INotifyPropertyChanged"/> and virtual <see cref="M:System.ICloneable.Clone"/>.</summary>
   public abstract class PropertyChangedBase : IPropertyChangedBase, INotifyPropertyChanged, ICloneable, IDisposable
   {
      private Logger logger;

      /// <summary>Gets the logger for this type.</summary>
      /// <value><see cref="Logger"/>.</value>
      protected Logger Log
      {
         // The logger is created on first use and keyed to the runtime type, so subclasses log
         // under their own type.
         get { return logger ?? (logger = Logger.Get(GetType())); }
      }

      /// <summary>
      /// Creates a new object that is a copy of the current instance.
      /// </summary>
      /// <returns>A new object that is a copy of this instance.
      /// </returns>
      public virtual object Clone()
      {
         // MemberwiseClone is shallow, so reference fields are shared with the original. Clearing
         // PropertyChanged keeps the copy from notifying the original's subscribers.
         PropertyChangedBase propertyChangedBase = (PropertyChangedBase) this.MemberwiseClone();
         propertyChangedBase.PropertyChanged = null;
         return propertyChangedBase;
      }

      /// <summary>Sets the specified old value.</summary>
      /// <param name="oldValue">The value.</param>
      /// <param name="newValue">The new value.</param>
      /// <param name="propertyName">Name of the property.</param>
      /// <returns>True if property has been assigned.</returns>
      public bool Set<T>(ref T oldValue, T newValue, [CallerMemberName] string propertyName = null)
      {
         // Equal values raise no event and return false. Reference types compare with their Equals
         // override.
         if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
            return false;
         oldValue = newValue;

         // The field is assigned first, so handlers read the new value.
         PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

         return true;
      }

      /// <summary>
      /// Occurs when a property value changes.
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// Raises the property changed.
      /// </summary>
      /// <param name="propertyExpression">The property expression.</param>
      public virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
      {
         // The body must be a member access like () => Name. Any other expression throws
         // InvalidCastException.
         RaisePropertyChanged(
            ((MemberExpression) propertyExpression.Body).Member.Name);
      }

      /// <summary>Raises the dispose.</summary>
      public virtual void Dispose()
      {
         this.Dispose(true);
         GC.SuppressFinalize(this);
      }

      /// <summary>Warns the developer if this Validate method has been called with a nonexistent property name.</summary>
      /// <param name="propertyName">The property name.</param>
      [Conditional("DEBUG")]
      [DebuggerStepThrough]
      protected void VerifyPropertyName(string propertyName)
      {
         // Calls are compiled only in DEBUG builds. Only public properties are found by
         // GetProperty.
         if (this.GetType().GetProperty(propertyName) == null)
         {
            Debug.Fail("Invalid property name: " + propertyName);
         }
      }

      /// <summary>Raises the property changed.</summary>
      /// <param name="propertyName">The property name.</param>
      public virtual void RaisePropertyChanged(string propertyName)
      {
         if (this.PropertyChanged == null)
            return;
         this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }

      protected virtual void Dispose(bool disposing)
      {
      }

      /// <summary>Invokes the on UI thread.</summary>
      /// <param name="action">The action.</param>
      public static void InvokeOnUiThread(Action action)
      {
         // This needs Application.Current to be set. From a worker thread, the caller blocks until
         // the action finishes.
         var dispatcher = Application.Current.Dispatcher;
         if (dispatcher.CheckAccess())
            action();
         else
            dispatcher.Invoke(action);
      }

      /// <summary>Begins the invoke on UI thread.</summary>
      /// <param name="action">The action.</param>
      public static void BeginInvokeOnUiThread(Action action)
      {
         var dispatcher = Application.Current.Dispatcher;
         // On the UI thread the action runs at once instead of being queued. Ordering therefore
         // depends on the calling thread.
         if (dispatcher.CheckAccess())
            action();
         else
            dispatcher.BeginInvoke(action);
      }

      public bool IsDestroyed { get; set; }
   }
}
