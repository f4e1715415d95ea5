using System.Collections.Generic;
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    /// <summary>
    /// A Kategorie and UKategorie pair plus a read-only Children list, which callers fill rather
    /// than replace.
    /// </summary>
    public interface ICategory : IModel
    {
        string Kategorie { get; set; }
        string UKategorie { get; set; }

        List<string> Children { get; }
    }
}
