/*
 * Loads the application's XAML resource dictionaries by category and keeps each in a static cache
 * after its first load. Lookups by key or by key prefix first ensure the category's dictionary is
 * loaded, then read from the cached copy. GetResource without a category reads the
 * application-wide resources directly and does not use the cache.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace ProfiCash.Helpers
{
    public static class ResourceHelper
    {
        /// <summary>
        ///     The key is the type and the value is the dictionary that contains all the resources.
        /// </summary>
        private static Dictionary<ResourceType, ResourceDictionary> dictionaryCache = new Dictionary<ResourceType, ResourceDictionary>();

        /// <summary>
        /// Loads the category's dictionary on first use, then casts the entry for the key to T; a
        /// value of another type makes the cast throw.
        /// </summary>
        public static T GetResource<T>(string key, ResourceType type)
        {
            CreateCacheIfNecessary(type);
            return (T)dictionaryCache[type][key];
        }

        public static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Lazy: nothing is loaded until enumeration starts, then every key whose text starts with
        /// the prefix yields its cast value.
        /// </summary>
        public static IEnumerable<T> GetResourcesStartingWith<T>(string prefix, ResourceType type)
        {
            CreateCacheIfNecessary(type);

            var dictionary = dictionaryCache[type];
            foreach (var key in dictionary.Keys)
                if (key.ToString().StartsWith(prefix))
                    yield return (T)dictionary[key];
        }

        /// <summary>
        /// Maps the category to a XAML path inside this assembly; an unlisted category throws
        /// ArgumentException before anything is cached.
        /// </summary>
        private static void CreateCacheIfNecessary(ResourceType type)
        {
            if (!dictionaryCache.ContainsKey(type))
            {
                string baseUri;
                switch (type)
                {
                    case ResourceType.Brushes:
                        baseUri = "Resources/Brushes";
                        break;
                    case ResourceType.Converters:
                        baseUri = "Resources/Converters";
                        break;
                    case ResourceType.PrintDataTemplates:
                        baseUri = "Resources/PrintDataTemplates";
                        break;
                    case ResourceType.GenericStyles:
                        baseUri = "Styles/Generic";
                        break;
                    case ResourceType.Layouts:
                        baseUri = "Styles/Layout";
                        break;
                    case ResourceType.SizeDefinitions:
                        baseUri = "Styles/SizeDefinitions";
                        break;
                    case ResourceType.TextEditStyles:
                        baseUri = "Styles/TextEditStyles";
                        break;
                    case ResourceType.DragAndDropTemplates:
                        baseUri = "Resources/DragAndDropTemplates";
                        break;
                    default:
                        throw new ArgumentException("Unknown resource type.");
                }

                // The pack URI names this assembly, e.g. Brushes resolves to its
                // Resources/Brushes.xaml component, and assigning Source loads that XAML into the
                // dictionary.
                var resourceDictionary = new ResourceDictionary
                {
                    Source =
                        new Uri(
                            "pack://application:,,,/" + Assembly.GetExecutingAssembly().FullName + ";component/" +
                            baseUri + ".xaml", UriKind.Absolute)
                };
                // Stored so later calls for this category reuse the loaded dictionary instead of
                // parsing the XAML again.
                dictionaryCache[type] = resourceDictionary;
            }
        }
    }
}
