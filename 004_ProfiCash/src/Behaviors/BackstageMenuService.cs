/*
 * Exposes backstage menu operations to view models as a service bound to a BackstageViewControl.
 * When the bound control changes, the service moves its SelectedTabChanged subscription from the
 * old control to the new one. Selecting a tab whose view model reports dynamic content triggers
 * that view model's creation step through reflection, and CloseBackstageMenu closes whichever
 * control is currently bound.
 */
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Ribbon;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using System.Linq;
using System.Windows;

namespace ProfiCash.Behaviors
{
    public class BackstageMenuService : ServiceBase, IBackstageMenuService
    {
        public static readonly DependencyProperty BackstageViewProperty = DependencyProperty.Register("BackstageView", typeof(BackstageViewControl), typeof(BackstageMenuService), new PropertyMetadata(BackstageViewPropertyChanged));

        public BackstageViewControl BackstageView
        {
            get { return (BackstageViewControl)GetValue(BackstageViewProperty); }
            set { SetValue(BackstageViewProperty, value); }
        }

        /// <summary>
        /// The handler is detached from the previous control before it is attached to the new one,
        /// so a rebinding leaves exactly one subscription on the current control.
        /// </summary>
        static void BackstageViewPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var oldStorage = (BackstageViewControl)e.OldValue;
            if (oldStorage != null)
                oldStorage.SelectedTabChanged -= ((BackstageMenuService)d).BackstageView_SelectedTabChanged;

            var newStorage = (BackstageViewControl)e.NewValue;
            if (newStorage != null)
                newStorage.SelectedTabChanged += ((BackstageMenuService)d).BackstageView_SelectedTabChanged;
        }

        void BackstageView_SelectedTabChanged(object sender, RibbonPropertyChangedEventArgs e)
        {
            // Only a real change to a BackstageTabItem counts; reselecting the same tab or
            // selecting some other element does nothing.
            if (e.NewValue != e.OldValue && e.NewValue is BackstageTabItem item)
            {
                if (item.DataContext is IRibbonBackstageTabViewModel vm && vm.HasDynamicContent)
                {
                    // Erstellt und Initalisiert ViewModel mit generischen Type 
                    var type = vm.GetType();
                    // Only generic view model types go on to the reflective call.
                    if (type.GenericTypeArguments.Any())
                    {
                        // The method is looked up by name and invoked without arguments, so a
                        // generic tab view model must declare a public parameterless
                        // CreateAndInitViewModel.
                        type.GetMethod("CreateAndInitViewModel").Invoke(vm, null);
                    }
                }
            }
        }

        public void CloseBackstageMenu()
        {
            // Does nothing when no backstage control is bound.
            if (BackstageView != null)
                BackstageView.Close();
        }
    }
}
