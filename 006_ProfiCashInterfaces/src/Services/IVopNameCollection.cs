/*
 * Collects VopName entries through Create and Add. GetList returns them and Show displays them.
 */
using System.Collections.Generic;
namespace ProfiCash.Interfaces.Services
{
    public interface IVopNameCollection
    {
        IEnumerable<VopName> GetList();
        void Create();
        void Add(VopName vopName);
        void Show();
    }
}
