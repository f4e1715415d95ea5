/*
 * Contract for UI navigation: it opens a docking view model by its type, shows a dialog view model
 * under a title, and shows a WPF message box whose MessageBoxResult is returned to the caller.
 */
using ProfiCash.Interfaces.ViewModels.Base;
using System;
using System.Windows;

namespace ProfiCash.Interfaces.Services.Base
{
    public interface INavigationService
    {
        /// <summary>
        /// Both callbacks are optional and null by default. The post-show callback also receives a
        /// bool. An empty identity is passed when none is given.
        /// </summary>
        void NavigateTo<T>(Action<T> initFunc = null, Action<T, bool> postShowFunc = null, string identity = "") where T : class, IDockingViewModel;
        void ShowDialog(string title, IDialogViewModel viewModel);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult);
    }
}
