using System;
using System.Collections.Generic;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
    /// <summary>
    /// Tells the ribbon control which categories left the ribbon view model and which were added;
    /// either list may be null.
    /// </summary>
    public class RibbonPageCategoriesChangedEventArgs : EventArgs
    {
        public RibbonPageCategoriesChangedEventArgs(IEnumerable<IRibbonPageCategoryViewModel> oldCategories, IEnumerable<IRibbonPageCategoryViewModel> newCategories)
        {
            OldCategories = oldCategories;
            NewCategories = newCategories;
        }

        public IEnumerable<IRibbonPageCategoryViewModel> OldCategories { get; }

        public IEnumerable<IRibbonPageCategoryViewModel> NewCategories { get; }
    }
}
