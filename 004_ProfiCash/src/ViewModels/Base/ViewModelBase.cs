using System;
using DevExpress.Mvvm;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Common;

namespace ProfiCash.ViewModels.Base
{
   /// <summary>Base implementation for all ViewModels.</summary>
   public abstract class ViewModelBase : PropertyChangedBase, IViewModelBase
   {
      #region fields

      /// <summary>Holds the windowHandle.</summary>
      protected IntPtr WindowHandle = IntPtr.Zero;

      #endregion

      /// <summary>Holds the DateTime.MinValue.</summary>
      public DateTime NullDate { get; set; } = DateTime.MinValue;

      #region methods

      /// <summary>Called when [window handle available].</summary>
      /// <param name="ptr">The WindowHandle.</param>
      public void OnWindowHandleAvailable(IntPtr ptr)
      {
         // WindowHandle stays IntPtr.Zero until this is called.
         WindowHandle = ptr;
      }

      /// <summary>
      /// View models are editable unless a subclass overrides this.
      /// </summary>
      public virtual bool IsReadOnly => false;

      #endregion
   }
}
