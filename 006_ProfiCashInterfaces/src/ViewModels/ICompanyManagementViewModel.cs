/*
 * Adds to IBackendViewModel one operation that saves a company name passed as a string.
 */
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface ICompanyManagementViewModel : IBackendViewModel
    {   
        void SaveCompanyName(string neueFirmaName);
    }
}
