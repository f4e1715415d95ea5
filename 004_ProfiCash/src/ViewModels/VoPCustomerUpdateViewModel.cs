/*
 * Docked panel that lists name-check results (IBAN, name in the order, actual name) and updates
 * the selected customers' stored names to the actual name. InitFromModel rebuilds the three grid
 * columns and loads the rows from the injected IVopNameCollection. doUpdate handles the selected
 * rows one by one and removes each processed row from the list. A row that could not be updated
 * gets an error box. Printing passes the current rows to VOPPrintHelper, and cancel also closes
 * the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.ViewModels.Base;
using LayoutDockStyle = DevExpress.Xpf.LayoutControl.Dock;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Empfängernamen anhand der Namensprüfung aktualisieren
    /// </summary>
    [IoCRegistration(typeof(IVoPCustomerUpdateViewModel), IoCInstantiationType.SingleInstance)]
    public class VoPCustomerUpdateViewModel : DockingViewModel, IVoPCustomerUpdateViewModel
    {
        private ICommand updateCommand;
        private VopNameList vopNameList;
        private IVopNameCollection vopNameCollection;
        private ICustomerService customerService;
        private IMainWindowViewModel mainWindowViewModel;
        public ICompanyService companyService;

        public ICommand UpdateCommand
        {
            get
            {
                // Created once; enabled only while at least one row is selected.
                return updateCommand ?? (updateCommand = new DelegateCommand(() => doUpdate(), () => CanUpdateCommand()));
            }
        }

        public VopNameList VopNameList
        {
            get
            {
                return vopNameList ?? (vopNameList = new VopNameList());
            }
        }

        /// <summary>
        /// Stores the injected services used by the fill, update and error paths.
        /// </summary>
        public VoPCustomerUpdateViewModel(IVopNameCollection vopNameCollection, ICustomerService customerService, IMainWindowViewModel mainWindowViewModel, ICompanyService companyService)
            : base(Guid.NewGuid(), Common.Resources.Captions.VoP_CustomerUpdate_Title, LayoutDockStyle.Left, Orientation.Vertical)
        {
            this.vopNameCollection = vopNameCollection;
            this.customerService = customerService;
            this.mainWindowViewModel = mainWindowViewModel;
            this.companyService = companyService;
        }

        public void InitFromModel(List<VopName> vopNameList)
        {
            FillVopNameList(vopNameList);
        }

        /// <summary>
        /// Spalten und Einträge der Tabelle füllen
        /// </summary>
        private void FillVopNameList(List<VopName> vopNameList)
        {
            // Columns and rows are cleared first, so each call shows one set of three columns.
            var columns = this.VopNameList.Columns;
            columns.Clear();
            this.VopNameList.Values.Clear();
            columns.Add(new ColumnInfo { MinWidth = 200, FieldName = "IBAN", Header = Common.Resources.Captions.VoP_CustomerUpdate_IBAN });
            columns.Add(new ColumnInfo { MinWidth = 300, FieldName = "OrderName", Header = Common.Resources.Captions.VoP_CustomerUpdate_OrderName });
            columns.Add(new ColumnInfo { MinWidth = 300, FieldName = "ActualName", Header = Common.Resources.Captions.VoP_CustomerUpdate_ActualName });
            // Rows are taken from the injected collection's GetList and added in one range call.
            this.VopNameList.Values.AddRange(vopNameCollection.GetList());
        }

        /// <summary>
        /// Ausgewählte Empfänger mit dem tatsächlichen Namen aktualisieren
        /// </summary>
        private void doUpdate()
        {
            // The selection is copied before the loop, because the loop removes rows from Values
            // as it goes.
            var selection = this.VopNameList.SelectedValues.ToList();
            foreach (VopName vopName in selection)
            {
                bool updated = false;
                // The current user and that user's company are looked up again for every row.
                IUser user = Caliburn.Micro.IoC.Get<IUserService>().GetCurrentUser();
                ICompany company = Caliburn.Micro.IoC.Get<ICompanyService>().GetByPK(user.FrmNr);

                // A row without an alias, or whose alias finds no customer, ends as not updated.
                if (vopName.Alias != null)
                {
                    ICustomer customer = customerService.GetByPK(vopName.Alias);
                    if (customer != null)
                    {
                        int result = 0;
                        // When the company's KundenID setting is on, the alias is first renamed to
                        // the actual name. Otherwise result stays 0 and only the name changes.
                        if (user != null && company.KundenID)
                        {
                            // Kunden-ID = Name, Alias mitziehen (max. 70 Zeichen)
                            CDatabaseNative dbNative = new CDatabaseNative();
                            string newAlias = vopName.ActualName;
                            // For example, an 85-character name becomes its first 70 characters as
                            // the alias, while Name below receives all 85.
                            if (vopName.ActualName.Length > 70)
                            {
                                newAlias = vopName.ActualName.Substring(0, 70);
                            }
                            result = dbNative.change_alias(customer.Alias.AsCString(), newAlias.AsCString());
                            // A negative result from change_alias leaves both alias and name
                            // unchanged, and the row counts as not updated.
                            if (result >= 0)
                            {
                                customer.Alias = newAlias;
                            }
                        }
                        if (result >= 0)
                        {
                            customer.Name = vopName.ActualName;
                            customerService.Update(customer);
                            updated = true;
                        }
                    }
                }

                // The error message is shown whenever no update happened.
                if (!updated)
                {
                    doUpateErroMesg(vopName);
                    // The alias of the failed row is cleared before the row leaves the list.
                    vopName.Alias = null;
                }
                // Every processed row is removed, whether it was updated or not.
                this.VopNameList.Values.Remove(vopName);
            }
        }

        private void doUpateErroMesg(VopName name)
        {
            // The text names the order name and IBAN of the failed row and is shown as an error
            // box without a title.
            string message = "Die Bankverbindung des Empfängers '" + name.OrderName + "'\nmit der IBAN " + name.IBAN
                + "\nexistiert in Profi cash nicht (mehr).\n\nEine Aktualisierung ist nicht möglich!";
            mainWindowViewModel.ShowMessageBoxError(message, null);
        }

        protected bool CanUpdateCommand()
        {
            // Update requires a non-empty selection.
            return this.VopNameList.SelectedValues.Any();
        }

        protected override bool CanExecutePrintCommand()
        {
            // Printing requires at least one row, whether selected or not.
            return this.VopNameList.Values.Any();
        }

        protected override void ExecutePrintCommand()
        {
            // Prints a copy of all current rows, not just the selection.
            IDocument document = VOPPrintHelper.CreateDocumentVopNameList(this.VopNameList.Values.ToList());
            VOPPrintHelper.PrintDocument(document);
        }

        protected override void ExecuteCancelCommand()
        {
            // Runs the base cancel handling first, then closes the panel.
            base.ExecuteCancelCommand();
            Close();
        }
    }
}
