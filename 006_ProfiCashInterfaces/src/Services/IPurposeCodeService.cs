/*
 * Reads allowed purpose codes as IText items or as a string-to-string dictionary, or returns one
 * code by its key.
 */
using ProfiCash.Interfaces.Models;
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Services
{
    public interface IPurposeCodeService
    {
        IEnumerable<IText> ReadAllowedPurposeCodes();
        IDictionary<string, string> GetAllowedPurposeCodesAsMap();
        IText GetPurposeCode(string key);
    }
}
