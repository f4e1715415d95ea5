/*
 * Keeps one process-wide map from view models to their views so they can be detached explicitly.
 * Unlinking marks the view model destroyed, clears the view's DataContext and drops the entry. The
 * instance is created on first access, and LinkView replaces any view already linked to the same
 * view model.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Helpers
{
    /**
     * Custom solution to completely circumvent memory leaks introduced by Xceed and Caliburn Micro.
     */
    public class ViewRegistry
    {
        private static ViewRegistry instance;

        private Dictionary<IPropertyChangedBase, FrameworkElement> map;

        public static ViewRegistry Instance => instance ?? (instance = new ViewRegistry());

        private ViewRegistry()
        {
            map = new Dictionary<IPropertyChangedBase, FrameworkElement>();
        }

        public void LinkView(IPropertyChangedBase viewModel, FrameworkElement view)
        {
            map[viewModel] = view;
        }

        public void UnlinkView(IPropertyChangedBase viewModel)
        {
            // The flag is set even when the view model was never linked.
            viewModel.IsDestroyed = true;

            if (map.ContainsKey(viewModel))
            {
                map[viewModel].DataContext = null;
                map.Remove(viewModel);
            }
        }

        public void UnlinkAll(IList<IPropertyChangedBase> exceptions = null)
        {
            // Keys are collected first and removed afterwards, because removing from a Dictionary
            // while enumerating it throws.
            List<IPropertyChangedBase> viewsToRemove = new List<IPropertyChangedBase>();

            foreach (KeyValuePair<IPropertyChangedBase, FrameworkElement> entry in map)
            {
                // Entries in exceptions are kept unchanged; membership is checked with the list's
                // Contains.
                if (exceptions == null || !exceptions.Contains(entry.Key))
                {
                    entry.Key.IsDestroyed = true;

                    if (entry.Value != null)
                    {
                        entry.Value.DataContext = null;
                    }
                    
                    viewsToRemove.Add(entry.Key);
                }
            }

            foreach (IPropertyChangedBase viewModel in viewsToRemove)
            {
                map.Remove(viewModel);
            }
        }

        /// <summary>
        /// Drops all entries without marking view models destroyed or clearing their views'
        /// DataContext.
        /// </summary>
        public void Clear() => map.Clear();
    }
}
