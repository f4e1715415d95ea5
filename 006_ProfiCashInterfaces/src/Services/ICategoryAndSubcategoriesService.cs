/*
 * Declares one query for category and subcategory entries; both filters default to empty strings
 * and nullText defaults to null.
 */
using System.Collections.Generic;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface ICategoryAndSubcategoriesService : IService<ICategoryAndSubcategories>
    {
        IEnumerable<ICategoryAndSubcategories> GetCats(string kategorie = "", string uKategorie = "", string nullText = null);
    }
}
