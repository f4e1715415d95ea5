/*
 * Builds DfueUserList for display from every entry that IDfueService.GetAll returns, once in the
 * constructor; later changes in the service are not picked up.
 */
using Caliburn.Micro;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Models;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(ILoggedInUserViewModel), IoCInstantiationType.Transient)]
    public class LoggedInUserViewModel : DockingViewModel, ILoggedInUserViewModel
    {
        #region Constants
        #endregion


        #region Properties
        public List<Dfue> DfueUserList { get; set; }
        #endregion


        #region Constructors
        public LoggedInUserViewModel() : base(Guid.Empty, Captions.BackstageButton_LoggedInUserCaption, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
        {
            DfueUserList = new List<Dfue>();

            var dfueService = IoC.Get<IDfueService>();

            foreach (var dfu in dfueService.GetAll())
            {
                // The explicit cast throws for an entry of another type instead of producing null,
                // so the null check only skips null entries.
                var dfuSoap = (Dfue)dfu;
                if (dfuSoap != null)
                    DfueUserList.Add(dfuSoap);
            }
        }
        #endregion
    }
}
