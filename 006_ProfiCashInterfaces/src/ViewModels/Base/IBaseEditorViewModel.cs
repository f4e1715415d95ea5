/*
 * Declares the generic contract for a list editor: item view models of type T, each over a model
 * of type TModel, sit in ItemViewModels with a single and a multiple selection, are shown through
 * Columns, are changed by the New, Edit and Delete commands, and use a settable database context.
 */
namespace ProfiCash.Interfaces.ViewModels.Base
{
  using System.Collections.ObjectModel;
  using System.Windows.Input;
  using ProfiCash.Common.Collections;
  using ProfiCash.Interfaces.Common;
  using ProfiCash.Interfaces.Models.Base;
  using ProfiCash.Interfaces.Services.Database;

  public interface IBaseEditorViewModel<T, TModel> : IBaseEditorViewModel
    where T : IBaseItemViewModel<TModel>
    where TModel : IModel
  {
    #region Properties

    IDbContext DbContext
    {
      get;
      set;
    }

    ObservableCollection<IColumnInfo> Columns { get; }

    ObservableRangeCollection<T> ItemViewModels { get; }

    ObservableRangeCollection<T> SelectedItemViewModels { get; }

    T SelectedItemViewModel
    {
      get;
      set;
    }

    #endregion Properties

    #region Commands

    /// <summary>Gets the edit command</summary>
    ICommand EditCommand { get; }

    ICommand NewCommand { get; }
    ICommand DeleteCommand { get; }

    #endregion Commands
  }
}
