using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Ribbon;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.Properties;

namespace ProfiCash.Behaviors
{
    /// <summary>
    /// Saves and restores the layout of the main window's ribbon in the user settings: the page
    /// the user had selected, kept by the ID of its page view model. The main window restores the
    /// layout before the new ribbon's categories are shown, so a restored page is selected as soon
    /// as its category arrives in the ribbon.
    /// </summary>
    public class RibbonControlService : ServiceBase, IRibbonControlService
    {
        public static readonly DependencyProperty RibbonProperty = DependencyProperty.Register("Ribbon", typeof(RibbonControl), typeof(RibbonControlService), new PropertyMetadata(RibbonPropertyChanged));

        private string pendingPageId;

        public RibbonControl Ribbon
        {
            get { return (RibbonControl)GetValue(RibbonProperty); }
            set { SetValue(RibbonProperty, value); }
        }

        private static void RibbonPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var service = (RibbonControlService)d;

            if (e.OldValue is RibbonControl oldRibbon)
            {
                oldRibbon.Categories.CollectionChanged -= service.Categories_CollectionChanged;
            }

            if (e.NewValue is RibbonControl newRibbon)
            {
                newRibbon.Categories.CollectionChanged += service.Categories_CollectionChanged;
            }
        }

        private void Categories_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Queued, so the page is selected after the ribbon behaviour has selected the first
            // page of the new category.
            if (pendingPageId != null && e.NewItems != null)
            {
                Dispatcher.BeginInvoke(new Action(SelectPendingPage), DispatcherPriority.Loaded);
            }
        }

        public void SaveLayout()
        {
            // Without a ribbon or a selected page there is nothing to keep, and the saved layout
            // stays as it is.
            var selectedPage = Ribbon?.SelectedPage?.DataContext as IRibbonPageViewModel;
            if (selectedPage == null)
            {
                return;
            }

            Settings.Default.RibbonAndQuickAccessToolbarLayout = selectedPage.ID.ToString();
            Settings.Default.Save();
        }

        /// <summary>
        /// With @default the saved layout is dropped, so the ribbon keeps the page its view model
        /// selects first.
        /// </summary>
        public void RestoreLayout(bool @default = false)
        {
            if (@default)
            {
                pendingPageId = null;
                Settings.Default.RibbonAndQuickAccessToolbarLayout = string.Empty;
                Settings.Default.Save();
                return;
            }

            var layout = Settings.Default.RibbonAndQuickAccessToolbarLayout;
            pendingPageId = string.IsNullOrEmpty(layout) ? null : layout;
            SelectPendingPage();
        }

        private void SelectPendingPage()
        {
            var page = Ribbon?.Categories
                .SelectMany(x => x.Pages)
                .FirstOrDefault(x => (x.DataContext as IRibbonPageViewModel)?.ID.ToString() == pendingPageId);

            if (pendingPageId == null || page == null)
            {
                return;
            }

            pendingPageId = null;
            Ribbon.SelectedPage = page;
            ((IRibbonPageViewModel)page.DataContext).IsSelected = true;
        }
    }
}
