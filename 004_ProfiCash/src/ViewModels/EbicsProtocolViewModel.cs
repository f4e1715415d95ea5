/*
 * Shows the EBICS protocol in a dockable view. The constructor loads the protocol named "EBICS"
 * from the file protocol service and exposes it through a bindable property, so each new instance
 * holds the protocol as it was when the instance was built.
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
    [IoCRegistration(typeof(IEbicsProtocolViewModel), IoCInstantiationType.Transient)]
    public class EbicsProtocolViewModel : DockingViewModel, IEbicsProtocolViewModel
    {
        private IFileProtocol ebicsProtocol;

        public IFileProtocol EbicsProtocol
        {
            get { return ebicsProtocol; }
            set
            {
                Set(ref ebicsProtocol, value);
            }
        }

        public EbicsProtocolViewModel() : base(Guid.Empty, "EBICS Protokoll") 
        {
            EbicsProtocol = IoC.Get<IFileProtocolService>().GetProtocol("EBICS");
            // Raises the change notification for EbicsProtocol explicitly after the assignment,
            // whatever Set did with the value.
            RaisePropertyChanged("EbicsProtocol");
        }

    }
}
