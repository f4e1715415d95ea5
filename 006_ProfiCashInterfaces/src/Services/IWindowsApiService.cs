/*
 * Creates a mail from a subject, message text, a set of receivers and a set of file names.
 */
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Services
{
    public interface IWindowsApiService
    {
        void CreateMail(string subject, string message, IEnumerable<string> receivers, IEnumerable<string> fileNames);
    }
}
