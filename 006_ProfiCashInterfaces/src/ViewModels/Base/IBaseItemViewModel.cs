namespace ProfiCash.Interfaces.ViewModels.Base
{
  using ProfiCash.Interfaces.Models.Base;

  /// <summary>
  /// Item view model that knows whether it is new, so saving inserts it rather than updating it.
  /// </summary>
  public interface IBaseItemViewModel<T> : IViewModelItemBase<T>
    where T : IModel
  {
    #region Properties

    /// <summary>
    /// Is ViewModel a new entry?
    /// If this is true, this entry will be saved, not updatet.
    /// </summary>
    bool IsNew { get; set; }

    /// <summary>
    /// Property to prevent changes
    /// </summary>
    bool PropertyIsReadOnly { get; }

    /// <summary>
    /// Master-detail owner of this item, set by the host.
    /// </summary>
    IMasterDetailViewModel Parent { get; set; }

    #endregion Properties
  }
}
