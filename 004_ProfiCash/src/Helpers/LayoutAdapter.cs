/*
 * Routes docking view models to one of three named layout groups according to the interfaces they
 * implement; anything that is not a docking view model goes to the main window area.
 */
using DevExpress.Xpf.Docking;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Helpers
{
    public class LayoutAdapter : ILayoutAdapter
    {
        private const string FavoritesGroupName = "FavoritesLayoutGroup";

        private const string AccountsGroupName = "ApplicantAccountsLayoutGroup";

        private const string MainWindowGroupName = "MainWindowArea";
        public string Resolve(DockLayoutManager owner, object item)
        {
            var dockingViewModel = item as IDockingViewModel;

            if (dockingViewModel == null)
            {
                return MainWindowGroupName;
            }

            // Checked before favorites, so a view model implementing both interfaces lands in the
            // accounts group.
            if (dockingViewModel is IApplicantAccountMainViewModel)
            {
                return AccountsGroupName;
            }

            if (dockingViewModel is IFavoriteMenuItemsViewModel)
            {
                return FavoritesGroupName;
            }

            return MainWindowGroupName;
        }
    }
}
