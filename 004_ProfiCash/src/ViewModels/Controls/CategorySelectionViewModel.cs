using ProfiCash.Interfaces.Models;
using ProfiCash.ViewModels.Base;
using System.Collections.Generic;
using System.Linq;

namespace ProfiCash.ViewModels.Controls;

/// <summary>
/// Category and subcategory choice of an editor. AllCategories holds the category rows
/// (category with subcategory); Categories lists each category once and SubCategories the
/// subcategories of the selected category. EditCategoryItem and EditSubCategoryItem hold text
/// typed into the boxes that is no entry of the lists yet.
/// </summary>
public class CategorySelectionViewModel : PropertyChangedBase
{
    private IEnumerable<ICategory> allCategories = Enumerable.Empty<ICategory>();
    private string selectedCategory;
    private string selectedSubCategory;
    private string editCategoryItem;
    private string editSubCategoryItem;

    public IEnumerable<ICategory> AllCategories
    {
        get => allCategories;
        set
        {
            if (Set(ref allCategories, value ?? Enumerable.Empty<ICategory>()))
            {
                RaisePropertyChanged(nameof(Categories));
                RaisePropertyChanged(nameof(SubCategories));
            }
        }
    }

    public IEnumerable<string> Categories => AllCategories.Select(c => c.Kategorie).Where(k => !string.IsNullOrEmpty(k)).Distinct().ToList();

    public IEnumerable<string> SubCategories => AllCategories.Where(c => c.Kategorie == SelectedCategory)
        .Select(c => c.UKategorie).Where(u => !string.IsNullOrEmpty(u)).Distinct().ToList();

    public string SelectedCategory
    {
        get => selectedCategory;
        set
        {
            if (Set(ref selectedCategory, value))
            {
                RaisePropertyChanged(nameof(SubCategories));
            }
        }
    }

    public string SelectedSubCategory
    {
        get => selectedSubCategory;
        set => Set(ref selectedSubCategory, value);
    }

    public string EditCategoryItem
    {
        get => editCategoryItem;
        set => Set(ref editCategoryItem, value);
    }

    public string EditSubCategoryItem
    {
        get => editSubCategoryItem;
        set => Set(ref editSubCategoryItem, value);
    }
}
