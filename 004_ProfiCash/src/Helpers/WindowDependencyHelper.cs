/*
 * Maps view-model interface types to window-dependency rules, and type names, optionally suffixed
 * with an identifier, to caption resources. Both tables are static dictionaries filled at type
 * initialization. GetDependecies and GetCaption only read them, and each returns null when its key
 * has no entry. WindowDependency and TypeDependency are the plain data classes that hold the
 * rules, and WindowMessage groups a message value with its two pointer parameters.
 */
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Helper;
using System;
using System.Collections.Generic;

namespace ProfiCash.Helpers
{
    public static class WindowDependencyHelper
    {
        /// <summary>
        /// Keyed by the exact view-model interface type. Entries with IsAll set to true leave
        /// DependencyTypes unset, so it stays null. Only the foreign-orders and mass-selection
        /// entries set IsAll to false and list TypeDependency items, and both list their own type
        /// with HasVariant set to true.
        /// </summary>
        private static Dictionary<Type, WindowDependency> dependecies = new Dictionary<Type, WindowDependency>()
        {
            {
                typeof(Interfaces.ViewModels.IForeignOrdersGridViewModel)
                    , new WindowDependency()
                    {
                        IsAll = false,
                        DependencyTypes = new TypeDependency[]
                        {
                            new TypeDependency()
                            {
                                HasVariant = false,
                                DependencyType = typeof(Interfaces.ViewModels.IDtazvProcessingViewModel)
                            }
                            ,new TypeDependency()
                            {
                                HasVariant = true,
                                DependencyType = typeof(Interfaces.ViewModels.IForeignOrdersGridViewModel)
                            }
                        }
                    }
            },
            {
                typeof(Interfaces.ViewModels.IJobCreationPaymentViewModel)
                , new WindowDependency()
                {
                    IsAll = true
                }
            },
            {
                typeof(Interfaces.ViewModels.IDtazvProcessingViewModel)
                , new WindowDependency()
                {
                    IsAll = true
                }
            },
             {
                 typeof(Interfaces.ViewModels.ICompanyManagementViewModel)
                 , new WindowDependency()
                 {
                     IsAll = true
                 }
             },
             {
                 typeof(Interfaces.ViewModels.IDataAcquisitionVrnwsViewModel)
                 , new WindowDependency()
                 {
                     IsAll = true
                 }
             },
             {
                 typeof(Interfaces.ViewModels.ILicenseInfoViewModel)
                 , new WindowDependency()
                 {
                     IsAll = true
                 }
             },
             {
                 typeof(Interfaces.ViewModels.IJobCreationExternalFileViewModel)
                 , new WindowDependency()
                 {
                     IsAll = true
                 }
             },
             {
                 typeof(Interfaces.ViewModels.IMassDeleteViewModel)
                 , new WindowDependency()
                 {
                     IsAll = true
                 }
             },
             {
                 typeof(Interfaces.ViewModels.IRebookingAdvisorViewModel)
                 , new WindowDependency()
                 {
                     IsAll = true
                 }
             },
             {
                typeof(Interfaces.ViewModels.IMassSelectionViewModel)
                , new WindowDependency()
                {
                    IsAll = false,
                    DependencyTypes = new TypeDependency[]
                    {
                        new TypeDependency()
                        {
                            // These four entries pair identities in both directions: konto with
                            // liste, and konto_sum with liste_sum. The same strings appear as
                            // suffixes in the caption keys below, such as
                            // "IMassSelectionViewModel_konto".
                            HasVariant = true,
                            DependencyType = typeof(Interfaces.ViewModels.IMassSelectionViewModel),
                            Identity = "konto",
                            DependentIdentity = "liste"
                        }
                        ,new TypeDependency()
                        {
                            HasVariant = true,
                            DependencyType = typeof(Interfaces.ViewModels.IMassSelectionViewModel),
                            Identity = "liste",
                            DependentIdentity = "konto"
                        }
                        ,new TypeDependency()
                        {
                            HasVariant = true,
                            DependencyType = typeof(Interfaces.ViewModels.IMassSelectionViewModel),
                            Identity = "konto_sum",
                            DependentIdentity = "liste_sum"
                        }
                        ,new TypeDependency()
                        {
                            HasVariant = true,
                            DependencyType = typeof(Interfaces.ViewModels.IMassSelectionViewModel),
                            Identity = "liste_sum",
                            DependentIdentity = "konto_sum"
                        }
                    }
                }
            },
        };

        /// <summary>
        /// Keys follow the format GetCaption builds: a type's Name, optionally followed by "_" and
        /// an identifier. Only IDtazvProcessingViewModel has a key without a suffix.
        /// </summary>
        private static Dictionary<string, string> captions = new Dictionary<string, string>()
        {
            {
                "IForeignOrdersGridViewModel_dueOrder"
                , Captions.RibbonButton_EditInternationalOrderCaption
            },
            {
                "IForeignOrdersGridViewModel_notDue"
                , Captions.RibbonButton_ShowDueInternationalOrdersCaption
             },
            {
                "IDtazvProcessingViewModel"
                , Captions.DtazvProcessing_TITLE_1
             },
            {
                "IMassSelectionViewModel_liste"
                , Captions.MassSelection_Title_1119
             },
            {
                "IMassSelectionViewModel_konto"
                , Captions.MassSelection_Title_1118
             },
            {
                "IMassSelectionViewModel_liste_sum"
                , Captions.MassSelection_Title_1284
             },
            {
                "IMassSelectionViewModel_konto_sum"
                , Captions.MassSelection_Title_1238
             },
        };

        /// <summary>
        /// Callers must handle a null result, both for unlisted types and for DependencyTypes on
        /// IsAll entries.
        /// </summary>
        public static WindowDependency GetDependecies(Type type)
        {
            if (dependecies.ContainsKey(type))
            {
                return dependecies[type];
            }
            return null;
        }

        public static string GetCaption(Type type, string identifier = "")
        {
            // Name carries no namespace, so only the simple interface name is matched. For
            // example, IMassSelectionViewModel with "liste_sum" gives
            // "IMassSelectionViewModel_liste_sum". With an empty identifier the key is just
            // "IMassSelectionViewModel", which has no entry, so null is returned. The same applies
            // to IForeignOrdersGridViewModel, whose keys exist only with the "dueOrder" and
            // "notDue" suffixes.
            string key = string.IsNullOrEmpty(identifier) ? type.Name : type.Name + "_" + identifier;

            if (captions.ContainsKey(key))
            {
                return captions[key];
            }
            return null;
        }
    }

    /// <summary>
    /// Rule for one window type: IsAll marks the entries that carry no list, and DependencyTypes
    /// lists the related types when IsAll is false.
    /// </summary>
    public class WindowDependency
    {
        public bool IsAll { get; set; }
        public TypeDependency[] DependencyTypes { get; set; }
    }

    public class TypeDependency
    {
        public bool HasVariant { get; set; }
        public Type DependencyType { get; set; }
        /// <summary>
        /// Identity and DependentIdentity default to empty strings rather than null, so entries
        /// that leave them unset, such as the foreign-orders ones, hold "" in both.
        /// </summary>
        public string Identity { get; set; } = string.Empty;
        public string DependentIdentity { get; set; } = string.Empty;
    }

    /// <summary>
    /// Groups a WM value with the LParam and WParam pointers that go with it.
    /// </summary>
    public class WindowMessage
    {
        public WM Message { get; set; }
        public IntPtr LParam { get; set; }
        public IntPtr WParam { get; set; }
    }
}
