/*
 * Shows the application logbook in a dockable view. The constructor loads the protocol named
 * "LOGBUCH" from the file protocol service and publishes it through Logbuch for binding.
 */
using System;
using System.Windows.Controls;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(ILogbuchViewModel), IoCInstantiationType.Transient)]
    public class LogbuchViewModel : DockingViewModel, ILogbuchViewModel
    {
        private IFileProtocol logbuch;

        public IFileProtocol Logbuch
        {
            get { return logbuch; }
            set { Set(ref logbuch, value); }
        }

        public LogbuchViewModel() : base(Guid.Empty, "Profi cash Logbuch") 
        {
            Logbuch = IoC.Get<IFileProtocolService>().GetProtocol("LOGBUCH");
            // Raises the change notification for Logbuch explicitly, whatever Set did with the
            // value.
            RaisePropertyChanged("Logbuch");
        }

    }
}
