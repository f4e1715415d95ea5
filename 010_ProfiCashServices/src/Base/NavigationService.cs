using System;
using System.Windows;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Services.Base
{
    [IoCRegistration(typeof(INavigationService))]
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Main view model for accessing main view docking collection
        /// </summary>
        private readonly IMainWindowViewModel mainViewModel;

        /// <summary>
        /// Constructor
        /// </summary>
        public NavigationService(IMainWindowViewModel mainViewModel)
        {
            this.mainViewModel = mainViewModel;
        }

        /// <summary>
        /// async void, so exceptions are not observed by the caller. A data transfer view disables
        /// every docking view except itself until it closes.
        /// </summary>
        public async void NavigateTo<T>(Action<T> initFunc = null, Action<T, bool> postShowFunc = null, string identity = "")
            where T : class, IDockingViewModel
        {
            var viewModel = await mainViewModel.SelectAndAddViewModelIfNotExists<T>(initFunc, postShowFunc, identity);

            // Make main view model read only if transfer mode is active
            // closes IMP - 232
            // Set IsEnabled to false on each visible view model
            if (viewModel is IDataTransferViewModel)
            {
                foreach (var view in mainViewModel.DockingViewModels)
                {
                    view.IsEnabled = false;
                }

                // Each navigation to a data transfer view adds another handler, and closing
                // re-enables every view.
                viewModel.Closed += DataTransferViewClosed;
                viewModel.IsEnabled = true;
            }
        }

        private void DataTransferViewClosed(object sender, EventArgs e)
        {
            // Reset IsEnabled to true on each visible view model
            // in case of single sign on error another data transfer view might still be visible
            foreach (var view in mainViewModel.DockingViewModels)
            {
                view.IsEnabled = true;
            }
        }

        public void ShowDialog(string title, IDialogViewModel viewModel)
        {
            this.mainViewModel.ShowDialog(title, viewModel);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return this.mainViewModel.ShowMessageBox(messageBoxText, caption, buttons, icon, defaultResult);
        }
    }
}
