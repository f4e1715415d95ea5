using ProfiCash.Common;
using ProfiCash.Interfaces.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ProfiCash.Helpers
{
    /// <summary>
    /// Registry for all dockable ViewModels.
    /// Needed for ViewModels with multiple instances, because IoC only returns single instance.
    /// </summary>
    public class DockingViewModelRegistry
    {
        private static Logger Log = Logger.Get<DockingViewModelRegistry>();

        #region Singleton

        /// <summary>
        /// Created on first access. Clear empties the registry, but the same instance stays in use.
        /// </summary>
        public static DockingViewModelRegistry Instance
        {
            get { return instance ?? (instance = new DockingViewModelRegistry()); }
        }

        private static DockingViewModelRegistry instance = null;

        #endregion

        /// <summary>
        /// Keyed by view model type, then by identity. A type is present only while it has at least
        /// one instance.
        /// </summary>
        private Dictionary<Type, Dictionary<string, IDockingViewModel>> dockingViewModelInstanceList;

        private DockingViewModelRegistry()
        {
            dockingViewModelInstanceList = new Dictionary<Type, Dictionary<string, IDockingViewModel>>();
        }

        /// <summary>
        /// Insert new instance for given type and identity.
        /// </summary>
        /// <param name="type">type of the viewmodel</param>
        /// <param name="identity">unique identity associated with the instance</param>
        /// <param name="viewModel">ViewModel instance</param>
        /// <exception cref="InvalidOperationException">Thrown if a ViewModel instance with same identity already exists</exception>
        public void Insert(Type type, string identity, IDockingViewModel viewModel)
        {
            // Identities must be unique per type; the same identity under another type is allowed.
            if (this.InstanceExists(type, identity))
            {
                throw new InvalidOperationException("ViewModel instance of type " + type.Name + " with identity \"" + identity + "\" is already registered!");
            }

            // The inner dictionary is created with the first instance of a type.
            if (!dockingViewModelInstanceList.ContainsKey(type))
            {
                dockingViewModelInstanceList[type] = new Dictionary<string, IDockingViewModel>();
            }

            Log.Debug("Adding ViewModel instance of type " + type.Name + " with identity \"" + identity + "\"");
            dockingViewModelInstanceList[type][identity] = viewModel;
        }

        /// <summary>
        /// Remove instance of given ViewModel from registry.
        /// </summary>
        /// <param name="viewModel">ViewModel instance</param>
        public void Remove(IDockingViewModel viewModel)
        {
            Type removeType = null;
            // Only the first type that holds the instance is changed.
            foreach (var typeInstances in dockingViewModelInstanceList)
            {
                if (typeInstances.Value.ContainsValue(viewModel))
                {
                    int instancesCount = typeInstances.Value.Count;
                    // Single throws if the same instance is registered under two identities of one
                    // type.
                    typeInstances.Value.Remove(typeInstances.Value.Single(x => x.Value == viewModel).Key);
                    removeType = typeInstances.Key;
                    if (typeInstances.Value.Count == instancesCount)
                    {
                        Log.Warn("Could NOT remove ViewModel instance (unique name = '" + viewModel.UniqueName + "') from registry!");
                    }
                    break;
                }
            }

            // Empty type entries are removed after the loop, because changing the outer dictionary
            // while enumerating it would throw.
            if (removeType != null)
            {
                if (!this.dockingViewModelInstanceList[removeType].Any())
                {
                    // there is no more instance for this viewmodel type, so remove the storage dictionary
                    Log.Debug("Removing ViewModel type " + removeType.Name + " from instance list");
                    dockingViewModelInstanceList.Remove(removeType);

                    var notStr = dockingViewModelInstanceList.ContainsKey(removeType) ? "NOT " : string.Empty;
                    Log.Debug("ViewModel instance type " + removeType.Name + " was " + notStr + " removed from instance list.");
                }
            }
            else
            {
                // An instance that is not registered is only logged; the caller is not told.
                Log.Warn("Could not remove ViewModel instance of type " + viewModel.GetType().Name + " from DockingViewModelRegistry!");
            }
        }

        /// <summary>
        /// Indicates whether a instance for the given type and identity already exists
        /// </summary>
        /// <param name="type">Viewmodel type</param>
        /// <param name="identity">ViewModel instance identity</param>
        public bool InstanceExists(Type type, string identity)
        {
            return dockingViewModelInstanceList.ContainsKey(type) && dockingViewModelInstanceList[type].ContainsKey(identity);
        }

        /// <summary>
        /// Returns viewmodel instance with given type, identity. Returns null if instance could not be found.
        /// </summary>
        /// <param name="type">Viewmodel type</param>
        /// <param name="identity">ViewModel instance Identity</param>
        /// <returns>IDockingViewModel instance</returns>
        public T GetInstance<T>(Type type, string identity)
            where T : class, IDockingViewModel
        {
            // Null when absent. A stored instance that is not a T makes the cast throw.
            return this.InstanceExists(type, identity) ? (T) dockingViewModelInstanceList[type][identity] : null;
        }

        /// <summary>
        /// Returns viewmodel instance with given type, identity. Returns null if instance could not be found.
        /// </summary>
        /// <param name="type">Viewmodel type</param>
        /// <param name="identity">ViewModel instance Identity</param>
        /// <returns>IDockingViewModel instance</returns>
        public IDockingViewModel GetInstance(Type type, string identity)
        {
            return this.InstanceExists(type, identity) ? dockingViewModelInstanceList[type][identity] : null;
        }

        /// <summary>
        /// Clear all stored ViewModel instances.
        /// </summary>
        public void Clear()
        {
            dockingViewModelInstanceList.Clear();
        }
    }
}
