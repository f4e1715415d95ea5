/*
 * Purpose service: lookup by art and zweck, and separate lists from GetERefs and GetPurposes. It
 * builds a purpose from text and has UpdatePurpose and UpdateEnd2End next to the inherited Update.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Services
{
    public interface IPurposeService : IService<IPurpose>
    {
        IPurpose GetByPK(int art, string zweck);
        IEnumerable<IPurpose> GetERefs();
        IEnumerable<IPurpose> GetPurposes();
        IPurpose GetNew(string purposeText);
        bool UpdatePurpose(IPurpose data);
        bool UpdateEnd2End(IPurpose data);
    }
}
