/*
 * Ribbon command handlers on the main window view model, each paired with a Can method that always
 * returns true, so every command stays enabled under the Caliburn.Micro guard convention. The
 * IBAN/BIC update and the dBase export first ask for every docking view to be closed, then run a
 * native database call on a thread-pool thread. The other commands open or focus docking view
 * models through SelectAndAddViewModelIfNotExists and set each one up in an init callback. The
 * foreign historical grid cannot share the workspace with an open DTAZV processing view, so the
 * user is asked to close that view first.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Mvvm;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;

namespace ProfiCash.ViewModels.Base
{
   public partial class MainWindowViewModel : ViewModelBase, IMainWindowViewModel, ISupportServices
   {
      private static DateTime lastTime = DateTime.Now;

      /// <summary>Shows the mass IBAN BIC update view.</summary>
      public async void ShowMassIbanBicUpdateView()
      {
         // The native update runs only when this reports true; on false the method ends without
         // doing anything.
         var result = await this.CloseAllDockingViews();
         if (result)
         {
            await Task.Run(() =>
            {
               DatabaseNative.CDatabaseNative obj = new DatabaseNative.CDatabaseNative();
               // Convert.ToInt32(true) evaluates to 1, so all three arguments are 1.
               obj.add_IBAN_BIC(1, 1, Convert.ToInt32(true));
            });
         }
      }

      public bool CanShowMassIbanBicUpdateView() => true;

      /// <summary>Shows the historical order grid.</summary>
      public async Task ShowHistoricalOrderGrid() =>
         await this.SelectAndAddViewModelIfNotExists<IHistoricalOrderGridViewModel>(vm => { vm.Init(); });

      public bool CanShowHistoricalOrderGrid() => true;

      /// <summary>Shows the foreign historical order grid.</summary>
      public async Task ShowForeignHistoricalOrderGrid()
      {
         // GetType equality matches only the exact runtime type, so a subclass of
         // DtazvProcessingViewModel would not be found.
         var exists = DockingViewModels
            .Where(x => x.GetType() == typeof(DtazvProcessingViewModel))
            .FirstOrDefault();

         if (exists != null)
         {
            // OK is the default button; Cancel leaves the processing view open and opens no grid.
            var result = ShowMessageBox(
               string.Format(Captions.ForeignOrdersGridMessageBoxText, Captions.DtazvProcessing_TITLE_1),
               Captions.ForeignOrdersGridMessageBoxTitle, MessageBoxButton.OKCancel, MessageBoxImage.Question,
               MessageBoxResult.OK);

            if (result == MessageBoxResult.OK)
            {
               // The processing view is closed before the grid is added, so the two are never open
               // together.
               exists.Close();
               await this.SelectAndAddViewModelIfNotExists<IForeignHistoricalOrderGridViewModel>(vm =>
               {
                  vm.Init();
               });
            }
         }
         else
         {
            await this.SelectAndAddViewModelIfNotExists<IForeignHistoricalOrderGridViewModel>(vm =>
            {
               vm.Init();
            });
         }
      }
      public bool CanShowForeignHistoricalOrderGrid() => true;
      public async void ShowMassChangeCategoriesView()
      {
         try
         {
            // A DlgCreateException from creating or initialising the editor is swallowed, so the
            // command then does nothing.
            await this.SelectAndAddViewModelIfNotExists<ICategoryEditorViewModel>(vm => { vm.InitFromModel("0"); });
         }
         catch (DlgCreateException)
         {
            // nothing to do here
         }
      }
      public bool CanShowMassChangeCategoriesView() => true;
      public async void ExportDbaseFile()
      {
         var result = await this.CloseAllDockingViews();
         if (result)
         {
            await Task.Run(() =>
            {
               DatabaseNative.CDatabaseNative native = new DatabaseNative.CDatabaseNative();
               native.export_dbase_dateien();
            });
         }
      }
      public bool CanExportDbaseFile() => true;
      public async void ShowMassSelectionView(string tag)
      {
         try
         {
            string header = string.Empty;
            // Only four tags produce a header; any other tag, including null, leaves header empty.
            switch (tag)
            {
               case "1118":
                  header = "liste"; //$NON-NLS-1$
                  break;
               case "1119":
                  header = "konto"; //$NON-NLS-1$
                  break;
               case "1238":
                  header = "liste_sum"; //$NON-NLS-1$
                  break;
               case "1284":
                  header = "konto_sum"; //$NON-NLS-1$
                  break;
            }

            // A known tag opens a docked view whose header string goes in as both of the last two
            // arguments; an unknown tag opens the same view model as a dialog instead.
            if (!(header == ""))
            {
               await this.SelectAndAddViewModelCloseDepencies<IMassSelectionViewModel>(vm => { vm.InitFromModel(tag); },
                  null, header, header);
            }
            else
               await this.ShowDialog<IMassSelectionViewModel>(vm => { vm.InitFromModel(tag); });
         }
         catch (DlgCreateException)
         {
            // nothing to do here
         }
      }

      public bool CanShowMassSelectionView(string tag) => true;

      public bool CanShowDataReportingGridView() => true;

      public async void ShowDataReportingGridView() =>
         await this.SelectAndAddViewModelIfNotExists<IDataReportingGridViewModel>(vm => { vm.InitFromModel(""); });

      public bool CanCreateImputedOrder() => true;

      public async void CreateImputedOrder()
      {
         // The init callback builds a fresh imputed order: the service creates and initialises a
         // model, and it is assigned to the editor before InitFromModel so that the editor works
         // through that service.
         await this.SelectAndAddViewModelIfNotExists<IPaymentOrderEditorViewModel>(vm =>
         {
            var service = IoC.Get<IImputedOrderService>();
            var model = service.Create();
            service.Init(model);
            vm.PaymentOrderService = service;
            vm.InitFromModel(model);
         }, null, "new_imputed");
      }

      public bool CanEditImputedOrders() => true;

      public async void EditImputedOrders() =>
         await this.SelectAndAddViewModelIfNotExists<IImputedOrderGridViewModel>();

      #region Proxy

      /// <summary>Shows the proxy credentials view.</summary>
      /// <param name="credentialsEnteredCallback">The credentials entered callback.</param>
      public async Task<IProxyCredentialsViewModel> ShowProxyCredentialsView(
         Action<bool, string, string> credentialsEnteredCallback)
      {
         // The caller's callback goes to the dialog view model's Init, and that view model is
         // returned to the caller.
         var proxyCredentialsViewModel = await ShowDialog<IProxyCredentialsViewModel>(vm =>
         {
            vm.Init(credentialsEnteredCallback);
         });

         return proxyCredentialsViewModel;
      }

      #endregion Proxy

      #region PrinterSettingsButton

      /// <summary>Determines whether this instance can show printer settings dialog.</summary>
      /// <returns><c>true</c> if this instance can [can show printer settings dialog]; otherwise, <c>false</c>.</returns>
      public bool CanShowPrinterSettingsDialog() => true;

      /// <summary>Shows the printer settings dialog.</summary>
      public void ShowPrinterSettingsDialog()
      {
         var printersettingsViewModel = IoC.Get<IPrintSettingsDialogViewModel>();
         // Printers are loaded before the dialog is shown, so it opens with its printer list
         // filled.
         printersettingsViewModel.InitPrinters();
         
         Log.Debug("Opening printer settings dialog");
         
         this.ShowDialog(Captions.RibbonButton_PrinterSettingsCaption, printersettingsViewModel);
         
         Log.Debug("Printer settings dialog closed");
      }

      #endregion

      #region private deferred-viewmodel

      /// <summary>
      /// Records a view model type; the generic subclass adds an init callback, a post-show
      /// callback taking a bool, and an identity string, limited to reference types that implement
      /// IDockingViewModel.
      /// </summary>
      private class DeferredViewModel
      {
         public Type type { get; set; }
      }

      private class DeferredViewModel<T> : DeferredViewModel
         where T : class, IDockingViewModel
      {
         public Action<T> initFunc { get; set; }
         public Action<T, bool> postShowFunc { get; set; }
         public string identity { get; set; }
      }

      #endregion
   }
}
