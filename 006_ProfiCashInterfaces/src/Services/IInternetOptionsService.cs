/*
 * Reads, creates and updates internet options, either without arguments or for a given frmnr and
 * uservalue. Update returns errors through an out string dictionary.
 */
using ProfiCash.Interfaces.Models;
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Services
{
    public interface IInternetOptionsService
    {
        IInternetOptions Get();
        IInternetOptions Get(int frmnr, string uservalue);
        IInternetOptions Create();
        bool Update(int frmnr, string uservalue, IInternetOptions data, out Dictionary<string, string> errors);
    }
}
