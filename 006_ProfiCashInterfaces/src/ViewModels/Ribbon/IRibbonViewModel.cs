/*
 * Top-level ribbon contract that owns the observable category list and the methods that add,
 * update and remove categories. It also covers setup, per-user access, enabling, disabling and
 * visibility refresh, and two commands. The tree it heads runs from categories to pages to groups
 * to items, and each level exposes its children as an observable collection.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Ribbon
{
    public interface IRibbonViewModel : IDragable, IRibbonBaseItemViewModel, ILicensedModuleViewModel
    {
        ObservableCollection<IRibbonPageCategoryViewModel> Categories { get; }

        void AddOrUpdateCategory(IRibbonPageCategoryViewModel ribbonCategory, int index = 1);

        void RemoveCategory(IRibbonPageCategoryViewModel ribbonCategory);

        void Initialize();

        void AddOrUpdateContextSensitiveCategory(IRibbonPageCategoryViewModel ribbonCategory);

        void ManageUserAccess(IUser currentUser);

        ICommand ShowCompanyLoginCommand { get; }
        ICommand ShowHelpCommand { get; }

        void DisableRibbon();
        void EnableRibbon();

        void RefreshVisibility();
        bool IsDfueTimerOn();
    }
}
