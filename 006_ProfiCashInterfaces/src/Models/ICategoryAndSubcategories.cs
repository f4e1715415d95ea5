using System.Collections.Generic;
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    /// <summary>
    /// Category with a settable Subcategories list and the chosen SelectedSubcategory.
    /// </summary>
    public interface ICategoryAndSubcategories : IModel
    {
        string Category { get; set; }
        string SelectedSubcategory { get; set; }
        List<string> Subcategories { get; set; }
    }
}
