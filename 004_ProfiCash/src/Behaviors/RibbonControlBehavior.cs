/*
 * Mirrors a RibbonViewModel's page categories into the RibbonControl it is attached to. Whenever
 * the DataContext changes, the behavior moves its CategoriesChanged subscription to the new view
 * model and adds that view model's existing categories; later change events remove the controls
 * bound to the old category view models and add controls for the new ones.
 */
using DevExpress.Mvvm.Native;
using Microsoft.Xaml.Behaviors;
using ProfiCash.Common;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.ViewModels.Ribbon;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Ribbon;

namespace ProfiCash.Behaviors
{
    public class RibbonControlBehavior : Behavior<RibbonControl>
    {
        private RibbonViewModel ribbonViewModel;

        protected override void OnAttached()
        {
            base.OnAttached();

            var ribbonControl = AssociatedObject;

            ribbonControl.DataContextChanged += RibbonControl_DataContextChanged;
        }

        private void RibbonControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var ribbonControl = AssociatedObject;

            if (ribbonViewModel != null)
            {
                ribbonViewModel.CategoriesChanged -= RibbonViewModel_CategoriesChanged;
            }

            // A DataContext that is not a RibbonViewModel leaves the field null, so no category
            // events are handled until a RibbonViewModel arrives.
            ribbonViewModel = ribbonControl.DataContext as RibbonViewModel;

            if (ribbonViewModel != null)
            {
                ribbonViewModel.CategoriesChanged += RibbonViewModel_CategoriesChanged;
            }

            if (ribbonViewModel?.Categories != null && ribbonViewModel.Categories.Any())
            {
                LoadCategories(ribbonViewModel.Categories.ToArray());
            }
        }

        private void RibbonViewModel_CategoriesChanged(object sender, RibbonPageCategoriesChangedEventArgs e)
        {
            if (e.OldCategories != null && e.OldCategories.Any())
            {
                // Each old category view model is matched to the control whose DataContext is that
                // same instance; SingleOrDefault throws if two controls share it.
                foreach (var page in e.OldCategories.Select(ribbonPageCategoryViewModel => AssociatedObject.Categories.SingleOrDefault(x => x.DataContext == ribbonPageCategoryViewModel)))
                {
                    AssociatedObject.Categories.Remove(page);
                }
            }

            if (e.NewCategories != null)
            {
                LoadCategories(e.NewCategories.ToArray());
            }
        }

        private void LoadCategories(IRibbonPageCategoryViewModel[] newCategories)
        {
            var convertedCategories = newCategories.ConvertCategoryViewModels();

            convertedCategories.ForEach(x =>
            {
                // Skips a category whose DataContext equals one already in the ribbon, so
                // reloading the same view models adds no duplicates; each added category selects
                // its first page, leaving the last added one's first page selected.
                if (AssociatedObject.Categories.All(y => !Equals(y.DataContext, x.DataContext)))
                {
                    AssociatedObject.Categories.Add(x);
                    AssociatedObject.SelectedPage = x.Pages.FirstOrDefault();
                }
            });
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            if (ribbonViewModel != null)
            {
                ribbonViewModel.CategoriesChanged -= RibbonViewModel_CategoriesChanged;
            }
        }
    }
}
