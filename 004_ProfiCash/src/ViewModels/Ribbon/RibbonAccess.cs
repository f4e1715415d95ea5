using System;
using System.Collections.Generic;
using System.Linq;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
    /// <summary>
    /// The rules by which the ribbon shows and enables its items: the licence decides whether an
    /// item is shown, the user's rights whether it can be used. They work on the item interfaces
    /// only.
    /// </summary>
    public static class RibbonAccess
    {
        /// <summary>
        /// An item is licensed when its own module and the modules of all items above it are
        /// licensed, so an item keeps the licence of the group it sits in, also in the favourites.
        /// </summary>
        public static bool IsLicensed(IRibbonBaseItemViewModel item)
        {
            for (var current = item; current != null; current = current.Parent)
            {
                if (!LicenseCheckHelper.IsLicensed(current))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Applies licence and rights to the item and everything below it. An item without
        /// children is enabled when the permitted controls hold its ID and shown when it is
        /// licensed; an item with children is enabled when one of them is enabled and shown when
        /// it is licensed and one of them is shown. VisibilityUpdateFunc keeps the visibility rule,
        /// so Refresh can work it out again after a licence change.
        /// </summary>
        public static void Apply(IRibbonBaseItemViewModel item, Func<IRibbonBaseItemViewModel, IEnumerable<IRibbonBaseItemViewModel>> childrenOf, ICollection<string> permittedControls)
        {
            var children = childrenOf(item)?.ToList() ?? new List<IRibbonBaseItemViewModel>();

            foreach (var child in children)
            {
                Apply(child, childrenOf, permittedControls);
            }

            if (children.Count == 0)
            {
                item.IsEnabled = permittedControls.Contains(item.ID.ToString());
                item.VisibilityUpdateFunc = () => IsLicensed(item);
            }
            else
            {
                item.IsEnabled = children.Any(x => x.IsEnabled);
                item.VisibilityUpdateFunc = () => IsLicensed(item) && children.Any(x => x.IsVisible);
            }

            item.IsVisible = item.VisibilityUpdateFunc();
        }

        /// <summary>
        /// Works out IsVisible again for the item and everything below it, the children first.
        /// </summary>
        public static void Refresh(IRibbonBaseItemViewModel item, Func<IRibbonBaseItemViewModel, IEnumerable<IRibbonBaseItemViewModel>> childrenOf)
        {
            foreach (var child in childrenOf(item) ?? Enumerable.Empty<IRibbonBaseItemViewModel>())
            {
                Refresh(child, childrenOf);
            }

            if (item.VisibilityUpdateFunc != null)
            {
                item.IsVisible = item.VisibilityUpdateFunc();
            }
        }

        /// <summary>
        /// A backstage entry is enabled when its module is licensed and, if it stands for one
        /// function, when the permitted controls hold its ID. A tab whose controls are locked one
        /// by one stays enabled; its content locks the controls.
        /// </summary>
        public static bool IsBackstageItemEnabled(IRibbonBackstageItemViewModel item, bool lockedAsOneFunction, ICollection<string> permittedControls)
        {
            return LicenseCheckHelper.IsLicensed(item) && (!lockedAsOneFunction || permittedControls.Contains(item.ID.ToString()));
        }
    }
}
