/*
 * Declares ICategory access keyed by the kategorie and ukategorie pair, lists of category and
 * subcategory names, and create and update calls that return a bool.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Services
{
    public interface ICategoryService : IService<ICategory>
    {
        ICategory GetByPK(string kategorie, string ukategorie);
        IEnumerable<ICategory> GetAllWithChildren(string kategorie = "", string uKategorie = "", bool withNullTextObject = false);

        IEnumerable<string> GetCategories();
        IEnumerable<string> GetSubCategories(string category);

        bool SaveNewCat(string newCat, string newUCat);
        bool UpdateCat(ICategory cat);
    }
}
