/*
 * Holds the ordered ribbon items shown as favorites and whether that list is expanded. The list is
 * copied from the given sequence at construction, and because the property has only a getter,
 * later changes can only alter its contents.
 */
namespace ProfiCash.ViewModels
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using Interfaces.ViewModels;
  using Interfaces.ViewModels.Ribbon;
  using Base;

  public class FavoriteMenuItemViewModel : PropertyChangedBase, IFavoriteMenuItemViewModel
  {
    #region Fields

    private bool isExpanded;

    #endregion

    #region Constructor

    public FavoriteMenuItemViewModel(IEnumerable<IRibbonItemViewModel> ribbonItemViewModels)
    {
      this.RibbonItemViewModels = new ObservableCollection<IRibbonItemViewModel>(ribbonItemViewModels);
    }

    #endregion 

    #region Properties

    public ObservableCollection<IRibbonItemViewModel> RibbonItemViewModels { get; }

    public bool IsExpanded
    {
      get => this.isExpanded;
      set
      {
        this.isExpanded = value;
        this.RaisePropertyChanged(() => this.IsExpanded);
      }
    }

    #endregion
  }
}
