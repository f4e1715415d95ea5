using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.Services;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace ProfiCash.ViewModels.Ribbon
{
    [IoCRegistration(typeof(IRibbonBackstageMenuApplicationInfoViewModel), IoCInstantiationType.Instance)]
    public class RibbonBackstageMenuApplicationInfoViewModel : RibbonBackstageTabContentBaseViewModel, IRibbonBackstageMenuApplicationInfoViewModel
    {
        private IMainWindowViewModel mainWindowViewModel;

        /// <summary>
        /// Each instance gets a new Guid as ID, and passes the program info caption, client docking
        /// and horizontal orientation to the base.
        /// </summary>
        public RibbonBackstageMenuApplicationInfoViewModel(IMainWindowViewModel mainWindowViewModel) : base(Guid.NewGuid(), Common.Resources.Captions.BackstageButton_ProgramInfo, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
        {
            this.mainWindowViewModel = mainWindowViewModel;
        }

        /// <summary>
        /// Resolves the service from the IoC container and calls GetInfoHtm again on every read.
        /// </summary>
        public IFileInfoHtm InfoHtm => Caliburn.Micro.IoC.Get<IFileInfoHtmService>().GetInfoHtm();

        public string VersionText { get => VersionHelper.ApplicationTitleAndVersion; }
        public string CopyrightText { get => VersionHelper.ApplicationCopyright; }

        private ICommand showInfoCommand;
        public ICommand ShowInfoCommand
        {
            // Created on first read and then reused. The backstage menu is closed before the info
            // view is shown, and CanShowInfoFileView decides whether the command can run.
            get { return showInfoCommand ?? (showInfoCommand = new DelegateCommand(
            () =>
            {
                mainWindowViewModel.BackstageMenuService.CloseBackstageMenu();
                mainWindowViewModel.ShowInfoFileView();
            },
            mainWindowViewModel.CanShowInfoFileView)); }
        }

    }
}
