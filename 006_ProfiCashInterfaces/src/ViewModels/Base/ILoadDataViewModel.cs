/*
 * Declares asynchronous data loading that can be aborted, with a flag for showing a loading panel.
 */
namespace ProfiCash.Interfaces.ViewModels.Base
{
  using System.Threading.Tasks;

  public interface ILoadDataViewModel
  {
    #region Methods

    Task LoadData();

    bool ShowLoadingPanel
    {
      get;
      set;
    }

    Task AbortLoading();
    #endregion Methods
  }
}
