using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The main program shows a view model through the view found by its name:
    /// ProfiCash.ViewModels.A.XViewModel -> ProfiCash.Views.A.XView (the view locator), and a wizard
    /// page XViewModel under the name IWizardService.Navigate is given, ProfiCash.Views.A.X. The built
    /// "Profi cash.exe" needs WPF, so its metadata is read without loading it.
    /// </summary>
    public class ViewLocatorTests
    {
        /// <summary>
        /// Screens of the program that are never shown: backend dialogs that other view models fill,
        /// save and close in code, the two base classes, and a wizard page no wizard navigates to.
        /// </summary>
        private static readonly string[] NotShown =
        {
            "DockingViewModel", "BackendViewModel", "NavViewModel", "DLG119", "DLG125", "DLG130", "DLG158", "DLG188", "DLG190",
            "Dlg148_TorderelViewModel", "Dlg178_SteuernFibuViewModel", "Dlg207_MandatsdatenViewModel",
            "Dlg211_AZV_WeisungsschluesselViewModel", "Dlg247_AZV_WeisungsschluesselListViewModel",
            "Win221DummyBackendViewModel", "Win222DummyBackendViewModel", "HbciWizzard3ViewModel",
        };

        [Fact]
        public void EveryShownViewModelHasTheViewItsNameLeadsTo()
        {
            var exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../../004_ProfiCash/bin/Debug/net48/Profi cash.exe"));
            Assert.True(File.Exists(exe), exe + " is not built");

            using (var pe = new PEReader(File.OpenRead(exe)))
            {
                var md = pe.GetMetadataReader();
                var types = md.TypeDefinitions.Where(h => md.GetTypeDefinition(h).GetDeclaringType().IsNil)
                    .ToDictionary(h => FullName(md, h), h => md.GetTypeDefinition(h));

                var missing = new List<string>();
                foreach (var viewModel in types.Where(t => t.Key.StartsWith("ProfiCash.ViewModels.", StringComparison.Ordinal)
                    && (t.Value.Attributes & TypeAttributes.Abstract) == 0 && !NotShown.Contains(md.GetString(t.Value.Name))))
                {
                    var kind = ShownAs(md, viewModel.Value);
                    if (kind == null)
                    {
                        continue;
                    }
                    var view = viewModel.Key.Replace(".ViewModels.", ".Views.");
                    if (view.EndsWith("ViewModel", StringComparison.Ordinal))
                    {
                        view = view.Substring(0, view.Length - (kind == "page" ? "ViewModel" : "Model").Length);
                    }
                    if (!types.ContainsKey(view))
                    {
                        missing.Add(viewModel.Key + " -> " + view);
                    }
                }
                Assert.True(missing.Count == 0, "No view: " + string.Join(", ", missing));
            }
        }

        /// <summary>"screen" for a docked screen or dialog, "page" for a wizard page, else null.</summary>
        private static string ShownAs(MetadataReader md, TypeDefinition type)
        {
            var handle = type.BaseType;
            while (true)
            {
                if (handle.Kind == HandleKind.TypeSpecification)
                {
                    // A generic base, DockingViewModel<T>: the blob names the generic type.
                    var blob = md.GetBlobReader(md.GetTypeSpecification((TypeSpecificationHandle)handle).Signature);
                    blob.ReadSignatureTypeCode();
                    blob.ReadSignatureTypeCode();
                    handle = blob.ReadTypeHandle();
                }
                if (handle.Kind != HandleKind.TypeDefinition)
                {
                    return null;
                }
                switch (FullName(md, (TypeDefinitionHandle)handle))
                {
                    case "ProfiCash.ViewModels.Base.DockingViewModel`1":
                        return "screen";
                    case "ProfiCash.ViewModels.Base.WizardViewModelBase":
                        return "page";
                }
                handle = md.GetTypeDefinition((TypeDefinitionHandle)handle).BaseType;
            }
        }

        private static string FullName(MetadataReader md, TypeDefinitionHandle handle)
        {
            var type = md.GetTypeDefinition(handle);
            return md.GetString(type.Namespace) + "." + md.GetString(type.Name);
        }
    }
}
