/*
 * Declares a docked, data-loading position list with model initialisation and an asynchronous
 * ReloadData.
 */
using System.Threading.Tasks;
using ProfiCash.Interfaces.ViewModels.Base;
namespace ProfiCash.Interfaces.ViewModels;
public interface IPositionListViewModel : IDockingViewModel, ILoadDataViewModel
{
    void InitFromModel(string t="");
    Task ReloadData();
}
