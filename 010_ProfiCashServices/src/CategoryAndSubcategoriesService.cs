/*
 * Builds category and subcategory pick-list entries on top of the inherited category table access.
 * GetCats reads all category rows through the base GetAll2 and groups them by Kategorie. It yields
 * one entry for each category, listing that category's non-empty subcategories. These entries can
 * be preceded by a placeholder entry and by a synthetic entry for a requested category that is not
 * stored. Create, the explicit FromCursor, Delete and Update translate between the combined entry
 * and a single base ICategory row, with SelectedSubcategory carried as UKategorie.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Models;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Services.Database;
using ProfiCash.Models;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(ICategoryAndSubcategoriesService))]
    public class CategoryAndSubcategoriesService : CategoryService, ICategoryAndSubcategoriesService
    {
        /// <summary>
        /// Hides the inherited GetAll. cancelToken is not passed on, and GetCats runs with no
        /// requested category and no placeholder.
        /// </summary>
        public new IEnumerable<ICategoryAndSubcategories> GetAll(CancellationToken cancelToken = default)
        {
            return GetCats();
        }

        /// <summary>
        /// Lazy iterator: GetAll2 is called again on each enumeration. Example: rows (Haus,""),
        /// (Haus,Strom) and (Auto,Sprit), with categorie Haus, subcategorie Miete and nullText "-",
        /// yield ("-",["-"]), then (Haus,["-",Strom,Miete], selected Miete), then
        /// (Auto,["-",Sprit], selected "-").
        /// </summary>
        public IEnumerable<ICategoryAndSubcategories> GetCats(string categorie = "", string subcategorie = "", string nullText = null)
        {
            if (nullText != null)
            {
                var n = new CategoryAndSubcategories
            {
                Category = nullText,
                SelectedSubcategory = nullText,
            };
                n.Subcategories.Add(nullText);
                yield return n;
            }
            var dogs = GetAll2();
            var overdogs = dogs.Select(x => x.Kategorie).Distinct();
            // A null or empty categorie fails the Length test. The synthetic entry therefore
            // appears only for a non-empty name that is absent from the stored categories.
            if (categorie?.Length > 0 && !overdogs.Contains(categorie))
            {
                ICategoryAndSubcategories c = new CategoryAndSubcategories
                {
                    Category = categorie,
                    SelectedSubcategory = nullText != null ? nullText : "",
                };
                if (nullText != null)
                {
                    c.Subcategories.Add(nullText);
                }
                if (subcategorie?.Length > 0)
                {
                    c.SelectedSubcategory = subcategorie;
                    c.Subcategories.Add(subcategorie);
                }
                yield return c;
            }
            foreach (var overdog in overdogs)
            {
                ICategoryAndSubcategories x = new CategoryAndSubcategories
                {
                    Category = overdog,
                    SelectedSubcategory = nullText != null ? nullText : "",
                };
                if (nullText != null)
                {
                    x.Subcategories.Add(nullText);
                }
                // Rows with an empty UKategorie add nothing to the list.
                x.Subcategories.AddRange(dogs.Where(dog => dog.Kategorie == overdog && dog.UKategorie.Length > 0).Select(dog => dog.UKategorie));
                // The requested subcategory is added at most once and becomes the selection of the
                // matching category.
                if (x.Category == categorie && subcategorie?.Length > 0)
                {
                    if (!x.Subcategories.Contains(subcategorie))
                    {
                        x.Subcategories.Add(subcategorie);
                    }
                    x.SelectedSubcategory = subcategorie;
                }
                yield return x;
            }
        }

        public ICategoryAndSubcategories Create()
        {
            return new CategoryAndSubcategories();
        }

        ICategoryAndSubcategories IService<ICategoryAndSubcategories>.FromCursor(ICursor c)
        {
            // Reads the row through the inherited ICategory mapping. Subcategories is not filled
            // here.
            ICategory cat = FromCursor(c);
            return new CategoryAndSubcategories { Category = cat.Kategorie, SelectedSubcategory = cat.UKategorie };
        }

        public bool Delete(ICategoryAndSubcategories data)
        {
            // Only Category and SelectedSubcategory reach the base Delete; the Subcategories list
            // is ignored.
            ICategory cat = new ProfiCash.Models.Category();
            cat.Kategorie = data.Category;
            cat.UKategorie = data.SelectedSubcategory;
            return base.Delete(cat);
        }

        public bool Update(ICategoryAndSubcategories data)
        {
            // Same mapping as Delete: the base Update receives one category/subcategory pair.
            ICategory cat = new ProfiCash.Models.Category();
            cat.Kategorie = data.Category;
            cat.UKategorie = data.SelectedSubcategory;
            return base.Update(cat);
        }
    }
}
