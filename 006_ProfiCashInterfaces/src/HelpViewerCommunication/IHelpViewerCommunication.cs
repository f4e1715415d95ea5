/*
 * WCF service contract with one operation that passes a help string to show.
 */
using System.ServiceModel;

namespace ProfiCash.Interfaces.HelpViewerCommunication
{
    [ServiceContract]
    public interface IHelpViewerCommunication
    {
        [OperationContract]
        void ShowHelp(string helpString);
    }
}
