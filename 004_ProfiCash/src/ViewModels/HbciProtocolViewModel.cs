/*
 * Shows the HBCI protocol in a dockable view. The constructor fetches the protocol named "HBCI"
 * from the file protocol service and publishes it through HbciProtocol, so each transient instance
 * reflects the protocol as it was when that instance was created.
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
    [IoCRegistration(typeof(IHbciProtocolViewModel), IoCInstantiationType.Transient)]
    public class HbciProtocolViewModel : DockingViewModel, IHbciProtocolViewModel
    {
        private IFileProtocol hbciProtocol;

        public IFileProtocol HbciProtocol
        {
            get { return hbciProtocol; }
            set { Set(ref hbciProtocol, value); }
        }

        public HbciProtocolViewModel() : base(Guid.Empty, "HBCI Protokoll") 
        {
            HbciProtocol = IoC.Get<IFileProtocolService>().GetProtocol("HBCI");
            // Notifies bindings about HbciProtocol explicitly, whatever Set did with the value.
            RaisePropertyChanged("HbciProtocol");
        }

    }
}
