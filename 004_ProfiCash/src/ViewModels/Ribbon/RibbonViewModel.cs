/*
 * Builds and keeps the main window's ribbon tree of categories, pages, groups, sub-menus,
 * galleries and buttons, plus the backstage entries, with every leaf calling a method of the main
 * window view model. Initialize empties both collections, builds the standard category and the
 * backstage entries, and hands the resulting function list to the access control service.
 * ManageUserAccess then walks only what Initialize has built, applies the user's permitted
 * controls and module licences through RibbonAccess, and sets visibility and enabled state. Every
 * change to Categories is passed on as CategoriesChanged. DisableRibbon and EnableRibbon share one
 * counter, so nested disables must each be matched.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
    /// <summary>
    /// The ribbon of the main window: one category with a page per part of the program, its
    /// groups and buttons (each button runs the main window method of its job), and the backstage
    /// menu. A new instance is built for every desktop load.
    /// </summary>
    [IoCRegistration(typeof(IRibbonViewModel), IoCInstantiationType.MultiInstance)]
    public class RibbonViewModel : RibbonBaseItemViewModel, IRibbonViewModel
    {
        /// <summary>
        /// Every sub-menu, gallery, gallery item and button built in this class gets this same
        /// style value, so changing it changes all of them at once; none of them gets a glyph
        /// either.
        /// </summary>
        private const RibbonItemStyles ItemStyle = 0;

        /// <summary>
        /// Every button action and availability check built below is a method group or lambda on
        /// this instance, so all of them act on the main window this ribbon was created for.
        /// </summary>
        private readonly IMainWindowViewModel mainWindowViewModel;
        /// <summary>
        /// Asked for the controls a user may use in ManageUserAccess, and given the function tree
        /// and master-only controls at the end of Initialize.
        /// </summary>
        private readonly IAccessControlService accessControlService;
        /// <summary>
        /// Both commands are created on first read of their property and then kept for the lifetime
        /// of this instance.
        /// </summary>
        private ICommand showCompanyLoginCommand;
        private ICommand showHelpCommand;
        /// <summary>
        /// Number of DisableRibbon calls not yet matched by EnableRibbon; EnableRibbon never lets
        /// it go below zero.
        /// </summary>
        private int disableCount;

        /// <summary>
        /// The ribbon is the root of the item tree: it has no parent and an empty ID, and the
        /// standard category built in Initialize names it as parent.
        /// </summary>
        public RibbonViewModel(IMainWindowViewModel mainWindowViewModel, IAccessControlService accessControlService)
            : base(null, Captions.RibbonBackstageMenuCaption, Guid.Empty, null)
        {
            this.mainWindowViewModel = mainWindowViewModel;
            this.accessControlService = accessControlService;
            // Subscribed before Initialize can fill the collection, so every later insert, replace
            // and remove reaches CategoriesChanged.
            Categories.CollectionChanged += Categories_CollectionChanged;
        }

        /// <summary>
        /// Raised for every change of Categories, with the categories removed and added, so the
        /// ribbon control can follow.
        /// </summary>
        public event EventHandler<RibbonPageCategoriesChangedEventArgs> CategoriesChanged;

        /// <summary>
        /// Only changed in place and never replaced, so the single handler attached in the
        /// constructor sees every change.
        /// </summary>
        public ObservableCollection<IRibbonPageCategoryViewModel> Categories { get; } = new ObservableCollection<IRibbonPageCategoryViewModel>();

        /// <summary>
        /// The entries of the backstage menu: tabs holding the RibbonBackstageMenu* view models and
        /// buttons.
        /// </summary>
        public ObservableCollection<IRibbonBackstageItemViewModel> BackstageItems { get; } = new ObservableCollection<IRibbonBackstageItemViewModel>();

        /// <summary>
        /// Both delegates are method groups bound on first read, so the main window's own check
        /// decides whether the login command can run.
        /// </summary>
        public ICommand ShowCompanyLoginCommand => showCompanyLoginCommand ?? (showCompanyLoginCommand = new DelegateCommand(mainWindowViewModel.ShowCompanyLoginView, mainWindowViewModel.CanShowCompanyLoginView));

        /// <summary>
        /// Built without an availability check, unlike the login command; it opens the help viewer
        /// through HelpProvider.
        /// </summary>
        public ICommand ShowHelpCommand => showHelpCommand ?? (showHelpCommand = new DelegateCommand(() => HelpProvider.OpenHelpViewer(string.Empty)));

        private void Categories_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // OldItems is null for an insert and NewItems is null for a remove. Both are null for
            // a Reset, which is why Initialize removes categories one by one. ToArray copies the
            // items so handlers get a stable list. A Replace gives one old and one new category.
            CategoriesChanged?.Invoke(this, new RibbonPageCategoriesChangedEventArgs(
                e.OldItems?.Cast<IRibbonPageCategoryViewModel>().ToArray(),
                e.NewItems?.Cast<IRibbonPageCategoryViewModel>().ToArray()));
        }

        #region Categories

        public void AddOrUpdateCategory(IRibbonPageCategoryViewModel ribbonCategory, int index = 1)
        {
            // Categories are matched by ID, not by reference, so a freshly built category with a
            // known ID takes the place of the old object.
            var existing = Categories.FirstOrDefault(x => x.ID == ribbonCategory.ID);
            if (existing != null)
            {
                // Replacing at the old index keeps the category's position, and the collection
                // reports it as one Replace, with the old category in OldCategories and the new
                // one in NewCategories.
                Categories[Categories.IndexOf(existing)] = ribbonCategory;
            }
            else
            {
                // The index is clamped to the range 0 to Count. With one category and the default
                // index 1, the new category goes last. With an empty list, index 1 becomes 0, and
                // a negative index also becomes 0.
                Categories.Insert(Math.Max(0, Math.Min(index, Categories.Count)), ribbonCategory);
            }
        }

        /// <summary>
        /// Context-sensitive categories go behind the program's own ones.
        /// </summary>
        public void AddOrUpdateContextSensitiveCategory(IRibbonPageCategoryViewModel ribbonCategory)
        {
            // Count as index appends the category; if its ID is already present, it keeps the old
            // category's position instead.
            AddOrUpdateCategory(ribbonCategory, Categories.Count);
        }

        public void RemoveCategory(IRibbonPageCategoryViewModel ribbonCategory)
        {
            // Removes by the collection's own equality check, not by ID as AddOrUpdateCategory
            // matches. A category that is not in the list raises no change and so no
            // CategoriesChanged.
            Categories.Remove(ribbonCategory);
        }

        #endregion

        #region Rights and licence

        public void ManageUserAccess(IUser currentUser)
        {
            // The permitted control names go into a set, so duplicates collapse and each lookup
            // during the walk is cheap.
            var permittedControls = new HashSet<string>(accessControlService.GetPermittedControls(currentUser));

            foreach (var category in Categories)
            {
                foreach (var page in category.Pages)
                {
                    // RibbonAccess.Apply gets each page with ChildrenOf as its way down the tree,
                    // so it can reach groups, items and their nested children without knowing the
                    // view model types.
                    RibbonAccess.Apply(page, ChildrenOf, permittedControls);
                }

                // The category itself is enabled and disabled by DisableRibbon/EnableRibbon only.
                category.VisibilityUpdateFunc = () => RibbonAccess.IsLicensed(category) && category.Pages.Any(x => x.IsVisible);
                // The rule is stored on the category so it can be evaluated again later, and it is
                // evaluated once now. A category shows only when it is licensed and at least one
                // of its pages is visible after Apply. With no pages, Any is false. Each lambda
                // reads its own category, because the foreach variable is new on every pass.
                category.IsVisible = category.VisibilityUpdateFunc();
            }

            foreach (var item in BackstageItems)
            {
                // Only a tab that lists lockable controls is judged control by control; every
                // other entry, whether a button or a tab without such controls, is judged as one
                // function. Reading IsLockable may resolve the tab's view model through IoC if the
                // tab was never opened.
                var lockedAsOneFunction = !(item is IRibbonBackstageTabViewModel tab && tab.IsLockable);
                item.IsEnabled = RibbonAccess.IsBackstageItemEnabled(item, lockedAsOneFunction, permittedControls);
            }
        }

        public void RefreshVisibility()
        {
            foreach (var category in Categories)
            {
                // Walks each category again with ChildrenOf but, unlike ManageUserAccess, does not
                // ask the access control service for permissions.
                RibbonAccess.Refresh(category, ChildrenOf);
            }
        }

        /// <summary>
        /// Maps each level of the tree to its children: a category to its pages, a page to its
        /// groups, a group to its items, and an item with children to Children. Anything else, such
        /// as a button or gallery item, is a leaf and yields an empty sequence, which
        /// GetFunctionList uses to spot functions. The first matching case wins.
        /// </summary>
        private static IEnumerable<IRibbonBaseItemViewModel> ChildrenOf(IRibbonBaseItemViewModel item)
        {
            switch (item)
            {
                case IRibbonPageCategoryViewModel category:
                    return category.Pages;
                case IRibbonPageViewModel page:
                    return page.Groups;
                case IRibbonPageGroupViewModel group:
                    return group.Items;
                case IRibbonItemWithChildrenViewModel itemWithChildren:
                    return itemWithChildren.Children;
                default:
                    return Enumerable.Empty<IRibbonBaseItemViewModel>();
            }
        }

        /// <summary>
        /// Every disable must be followed by an enable; the categories are enabled again only when
        /// the last one came.
        /// </summary>
        public void DisableRibbon()
        {
            // Counting lets callers nest: after two disables, the categories come back only with
            // the second enable.
            disableCount++;
            foreach (var category in Categories)
            {
                // Only the categories are disabled; the backstage entries keep the state
                // ManageUserAccess gave them.
                category.IsEnabled = false;
            }
        }

        public void EnableRibbon()
        {
            // An enable without a pending disable leaves the counter at zero instead of making it
            // negative.
            if (disableCount > 0)
            {
                disableCount--;
            }

            // Worked example: Disable, Disable, Enable leaves the count at 1, so the categories
            // stay disabled, and the next Enable brings it to 0 and enables them. At zero, every
            // category is set enabled, even if no disable was pending.
            if (disableCount == 0)
            {
                foreach (var category in Categories)
                {
                    category.IsEnabled = true;
                }
            }
        }

        public bool IsDfueTimerOn()
        {
            // Any non-null timer reference counts as on; the timer's own running state is not
            // looked at.
            return mainWindowViewModel.DfueCheckTimer != null;
        }

        /// <summary>
        /// Ribbon buttons can be dragged onto the favourites.
        /// </summary>
        public bool CanDrag(object itemsSource, IDragableItem dragableItem)
        {
            // Only the dragged item's type decides; itemsSource is ignored, so every ribbon item,
            // button or not, may be dragged.
            return dragableItem is IRibbonItemViewModel;
        }

        #endregion

        #region Building the ribbon

        public void Initialize()
        {
            // Removes from a copy, because changing Categories while enumerating it throws. One
            // Remove per category makes CategoriesChanged name each category that leaves, which
            // Clear would not do because it raises a Reset with no old items.
            foreach (var category in Categories.ToArray())
            {
                Categories.Remove(category);
            }

            // BackstageItems has no collection handler here, so a single Clear is enough.
            BackstageItems.Clear();

            // The standard category is parented to this ribbon, uses a transparent colour and is
            // marked as the default. The Add...Page calls below fill its Pages in the order they
            // are called.
            var standardCategory = new RibbonPageCategoryViewModel(this, Captions.RibbonCategory_DefaultCaption, FunctionIDs.StandardCategory, Colors.Transparent, true);
            AddAccountInfoPage(standardCategory);
            AddDataTransferPage(standardCategory);
            AddInternationalPaymentOrderPage(standardCategory);
            AddPaymentOrderPage(standardCategory);
            AddSettingsPage(standardCategory);
            AddServicePage(standardCategory);
            // First is the account info page because it was added first. First throws on an empty
            // list, so this line must stay after the Add...Page calls.
            standardCategory.Pages.First().IsSelected = true;
            // Inserted at index 0 only after its pages are filled, so the CategoriesChanged it
            // raises carries a complete category ahead of any context categories.
            AddOrUpdateCategory(standardCategory, 0);

            // Backstage entries are built after the ribbon pages, so GetFunctionList lists ribbon
            // functions first. Both must exist before SetFunctionTree below reads them.
            AddBackstageItems();

            // The function profiles offer exactly the functions of this ribbon.
            accessControlService.SetFunctionTree(GetFunctionList(), accessControlService.GetMasterOnlyControls().ToList());
        }

        private void AddAccountInfoPage(RibbonPageCategoryViewModel category)
        {
            // A short local for the many main window methods below; actions are passed as method
            // groups or as lambdas, and both end in a call on the same instance.
            var mw = mainWindowViewModel;
            // Page, Group, Sub and Button each create an item and attach it to its parent at once,
            // so the order of calls is the order of the lists and the tree is complete when they
            // return.
            var page = Page(category, Captions.RibbonPage_AccountInfoCaption, FunctionIDs.AccountInfoPage);

            var group = Group(page, Captions.RibbonPageGroup_AccountInfoCaption, FunctionIDs.AccountInfoPageGroup);
            Button(group, Captions.RibbonButton_ShowTransactionsCaption, FunctionIDs.TransactionOverviewButton, () => mw.ShowTransactionVolumes(), mw.CanShowTransactionVolumes);
            Button(group, Captions.RibbonButton_ShowTransactionsAllAccountsCaption, FunctionIDs.TransactionOverviewAllAccountsButton, () => mw.ShowTransactionVolumesAllAccounts(), mw.CanShowTransactionVolumesAllAccounts);
            Button(group, Captions.RibbonButton_ShowAccountBalancesCaption, FunctionIDs.AccountBalancesButton, mw.ShowBalanceOverviewView, mw.CanShowBalanceOverviewView);
            Button(group, Captions.RibbonButton_ShowReservationItemsCaption, FunctionIDs.ReservationItemsButton, mw.ShowReservationPositionView, mw.CanShowReservationPositionView);
            Button(group, Captions.RibbonButton_ShowAccountPreviewCaption, FunctionIDs.AccountPreviewButton, mw.ShowAccountPreviewView, mw.CanShowAccountPreviewView);
            Button(group, Captions.RibbonButton_ShowElectronicBankStatementsCaption, FunctionIDs.ElectronicBankStatementsButton, mw.ShowOverviewElectronicalAccountStatementsView, mw.CanShowOverviewElectronicalAccountStatementsView);
            // A sub-menu holding buttons; it lives in the group's Items, and its buttons go into
            // the sub-menu's Children through Button.
            var sums = Sub(group, Captions.RibbonSubItem_TransactionSumsCaption, FunctionIDs.TransactionSumsSubItem);
            // MassSelectionButton builds a button whose action opens the selection dialog for the
            // given tag; the tag, not the caption, picks the dialog.
            MassSelectionButton(sums, Captions.RibbonButton_TransactionsSumPerDay, FunctionIDs.TransactionsSumPerDayButton, DlgTags.SLD_LISTE, Captions.RibbonButton_TransactionsSumPerDay_FavoriteCaption);
            MassSelectionButton(sums, Captions.RibbonButton_TransactionsSumPerCategory, FunctionIDs.TransactionsSumPerCategoryButton, DlgTags.AUSWERT_KAT, Captions.RibbonButton_TransactionsSumPerCategory_FavoriteCaption);

            // This group carries ModuleLicenseFlag.WP as its RequiredLicense, and the next group
            // carries CMM; the first group of the page has none.
            group = Group(page, Captions.RibbonPageGroup_DepotinformationCaption, FunctionIDs.DepotinformationPageGroup, ModuleLicenseFlag.WP);
            Button(group, Captions.RibbonButton_DepotinformationCaption, FunctionIDs.DepotinformationButton, mw.ShowDepotinformationView, mw.CanShowDepotinformationView);

            group = Group(page, Captions.RibbonPageGroup_CashManagementCaption, FunctionIDs.CashManagementPageGroup, ModuleLicenseFlag.CMM);
            Button(group, Captions.RibbonButton_RebookingAdviceCaption, FunctionIDs.RebookingAdviceButton, mw.ShowRebookingAdvisor, mw.CanShowRebookingAdvisor);
            Button(group, Captions.RibbonButton_CashManagementParameter, FunctionIDs.CashManagementButton, mw.ShowCashManagementParameterView, mw.CanShowCashManagementParameterView);
        }

        private void AddDataTransferPage(RibbonPageCategoryViewModel category)
        {
            var mw = mainWindowViewModel;
            var page = Page(category, Captions.RibbonPage_DataTransferCaption, FunctionIDs.DataTransferPage);

            var group = Group(page, Captions.RibbonPageGroup_JobsCaption, FunctionIDs.JobsPageGroup);
            // The gallery is built here instead of through a helper: no glyphs, the shared
            // ItemStyle, and it is added to the group's Items by hand.
            var gallery = new RibbonGalleryViewModel(group, Captions.RibbonSplitButton_CreateJobCaption, FunctionIDs.CreateJobGallery, null, null, ItemStyle);
            group.Items.Add(gallery);

            // GalleryGroup takes the licence flag without a default, so each of the four gallery
            // groups names its own, HBCI or EBICS.
            var galleryGroup = GalleryGroup(gallery, Captions.RibbonGalleryItemGroup_CreateHbciJob, FunctionIDs.HbciJobGalleryItemGroup, ModuleLicenseFlag.HBCI);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateHbciJob_SendOrder, FunctionIDs.CreateHbciJobSendOrderGalleryItem, mw.ShowJobCreationPaymentHBCIView, mw.CanShowJobCreationPaymentHBCIView, Captions.RibbonGalleryItem_CreateHbciJob_SendOrder_FavoriteCaption);
            // An entry can carry a licence flag of its own as well; here the foreign order item
            // carries AZV inside the HBCI group.
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateHbciJob_SendForeignOrder, FunctionIDs.CreateHbciJobSendForeignOrderGalleryItem, mw.ShowHbciJob_SendForeignOrderView, mw.CanShowHbciJob_SendForeignOrderView, Captions.RibbonGalleryItem_CreateHbciJob_SendForeignOrder_FavoriteCaption, ModuleLicenseFlag.AZV);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateHbciJob_GetTransactions, FunctionIDs.CreateHbciJobGetTransactionsGalleryItem, mw.ShowJobCreationFetchHBCIView, mw.CanShowJobCreationFetchHBCIView, Captions.RibbonGalleryItem_CreateHbciJob_GetTransactions_FavoriteCaption);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateHbciJob_GetBankStatements, FunctionIDs.CreateHbciJobGetBankStatementsGalleryItem, mw.ShowElectronicalAccountStatementJobView, mw.CanShowElectronicalAccountStatementJobView, Captions.RibbonGalleryItem_CreateHbciJob_GetBankStatements_FavoriteCaption);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateHbciJob_GetFinanceGroupData, FunctionIDs.CreateHbciJobGetFinanceGroupDataGalleryItem, mw.ShowDataFinanceGroupJobView, mw.CanShowDataFinanceGroupJobView, Captions.RibbonGalleryItem_CreateHbciJob_GetFinanceGroupData_FavoriteCaption);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateHbciJob_GetExchangeRates, FunctionIDs.CreateHbciJobGetExchangeRatesGalleryItem, mw.ShowForeignExchangeJobView, mw.CanShowForeignExchangeJobView, Captions.RibbonGalleryItem_CreateHbciJob_GetExchangeRates_FavoriteCaption);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateHbciJob_GetStatusProtocol, FunctionIDs.CreateHbciJobGetStatusProtocolGalleryItem, mw.ShowProtocolJobView, mw.CanShowProtocolJobView, Captions.RibbonGalleryItem_CreateHbciJob_GetStatusProtocol_FavoriteCaption);

            galleryGroup = GalleryGroup(gallery, Captions.RibbonGalleryItemGroup_CreateHbciExternalFileJob, FunctionIDs.CreateHbciExternalFileJobGalleryItemGroup, ModuleLicenseFlag.HBCI);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateHbciJob_SendSepaXmlFile, FunctionIDs.CreateHbciJobSendSepaXmlFileGalleryItem, mw.ShowJobCreationPaymentSEPA_HBCIView, mw.CanShowJobCreationPaymentSEPA_HBCIView, Captions.RibbonGalleryItem_CreateHbciJob_SendSepaXmlFile_FavoriteCaption);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateHbciJob_SendDtazvFile, FunctionIDs.CreateHbciJobSendDtazvFileGalleryItem, mw.ShowJobCreationPaymentDTAZVView, mw.CanShowJobCreationPaymentDTAZVView, Captions.RibbonGalleryItem_CreateHbciJob_SendDtazvFile_FavoriteCaption, ModuleLicenseFlag.AZV);

            galleryGroup = GalleryGroup(gallery, Captions.RibbonGalleryItemGroup_CreateEbicsJob, FunctionIDs.CreateEbicsJobGalleryItemGroup, ModuleLicenseFlag.EBICS);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateEbicsJob_SendOrder, FunctionIDs.CreateEbicsJobSendOrderGalleryItem, mw.ShowJobCreationPaymentEBICSView, mw.CanShowJobCreationPaymentEBICSView, Captions.RibbonGalleryItem_CreateEbicsJob_SendOrder_FavoriteCaption);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateEbicsJob_SendForeignOrder, FunctionIDs.CreateEbicsJobSendForeignOrderGalleryItem, mw.ShowEbicsJob_SendForeignOrderView, mw.CanShowEbicsJob_SendForeignOrderView, Captions.RibbonGalleryItem_CreateEbicsJob_SendForeignOrder_FavoriteCaption, ModuleLicenseFlag.AZV);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateEbicsJob_GetTransactions, FunctionIDs.CreateEbicsJobGetTransactionsGalleryItem, mw.ShowJobCreationFetchEBICSView, mw.CanShowJobCreationFetchEBICSView, Captions.RibbonGalleryItem_CreateEbicsJob_GetTransactions_FavoriteCaption);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateEbicsJob_SendRequestToPay, FunctionIDs.CreateEbicsJobSendPaymentRequestGalleryItem, mw.ShowJobCreation_EBICS_PAYMENTREQUESTS_SENDEN_View, mw.CanShowJobCreation_EBICS_PAYMENTREQUESTS_SENDEN_View, Captions.RibbonGalleryItem_CreateEbicsJob_SendRequestToPay_FavoriteCaption);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateEbicsJob_GetRequestToPayStatus, FunctionIDs.CreateEbicsJobGetPaymentRequestStatusGalleryItem, mw.ShowJobCreation_EBICS_PAYMENTREQUESTS_Status_View, mw.CanShowJobCreation_EBICS_PAYMENTREQUESTS_Status_View, Captions.RibbonGalleryItem_CreateEbicsJob_GetRequestToPayStatus_FavoriteCaption);
            // This entry passes no favourite caption, so favoriteCaption stays null, unlike the
            // other entries of this group.
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateEbicsJob_VOP_StatusReportCaption, FunctionIDs.CreateEbicsJobGetVOPStatusReport, mw.ShowJobCreation_EBICS_PAYMENTREQUESTS_VOP_Status_Report_View, mw.CanShowJobCreation_EBICS_VOP_Status_Report_View);

            galleryGroup = GalleryGroup(gallery, Captions.RibbonGalleryItemGroup_CreateEbicsExternalFileJob, FunctionIDs.CreateEbicsExternalFileJobGalleryItemGroup, ModuleLicenseFlag.EBICS);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateEbicsJob_SendSepaXmlFile, FunctionIDs.CreateEbicsJobSendSepaXmlFileGalleryItem, mw.ShowJobCreationPaymentSEPA_EBICSView, mw.CanShowJobCreationPaymentSEPA_EBICSView, Captions.RibbonGalleryItem_CreateEbicsJob_SendSepaXmlFile_FavoriteCaption);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateEbicsJob_SendDtazvFile, FunctionIDs.CreateEbicsJobSendDtazvFileGalleryItem, mw.ShowJobCreationExternalFile_EBICS_DTAZV_EXTERN_View, mw.CanShowJobCreationExternalFile_EBICS_DTAZV_EXTERN_View, Captions.RibbonGalleryItem_CreateEbicsJob_SendDtazvFile_FavoriteCaption, ModuleLicenseFlag.AZV);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateEbicsJob_SendReceiveFile, FunctionIDs.CreateEbicsJobSendReceiveFileGalleryItem, mw.ShowJobCreationExternalFile_EBICS_SENDEN_HOLEN_View, mw.CanShowJobCreationExternalFile_EBICS_SENDEN_HOLEN_View, Captions.RibbonGalleryItem_CreateEbicsJob_SendReceiveFile_FavoriteCaption);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateEbicsJob_GetRequestToPayRequests, FunctionIDs.CreateEbicsJobGetPaymentRequestGalleryItem, mw.ShowJobCreationExternalFile_EBICS_PAYMENTREQUESTS_HOLEN_View, mw.CanShowJobCreationExternalFile_EBICS_PAYMENTREQUESTS_HOLEN_View, Captions.RibbonGalleryItem_CreateEbicsJob_GetRequestToPayRequests_FavoriteCaption);
            GalleryItem(galleryGroup, Captions.RibbonGalleryItem_CreateEbicsJob_SendRequestToPaySepaXml, FunctionIDs.CreateEbicsJobSendPaymentRequestSepaXmlGalleryItem, mw.ShowJobCreationExternalFile_EBICS_PAYMENTREQUESTS_SENDEN_View, mw.CanShowJobCreationExternalFile_EBICS_PAYMENTREQUESTS_SENDEN_View, Captions.RibbonGalleryItem_CreateEbicsJob_SendRequestToPaySepaXml_FavoriteCaption);

            // Each signing button carries the licence flag of its own transfer method, HBCI or
            // EBICS, rather than the sub-menu carrying one.
            var sign = Sub(group, Captions.RibbonSubItem_SignJobCaption, FunctionIDs.SignJobSubItem);
            Button(sign, Captions.RibbonButton_SignJob_Hbci, FunctionIDs.SignJobHbciButton, mw.ShowJobExecutionEUHBCIView, mw.CanShowJobExecutionEUHBCIView, Captions.RibbonButton_SignJob_Hbci_FavoriteCaption, ModuleLicenseFlag.HBCI);
            Button(sign, Captions.RibbonButton_SignJob_Ebics, FunctionIDs.SignJobEbicsButton, mw.ShowJobExecutionEUEBICSView, mw.CanShowJobExecutionEUEBICSView, Captions.RibbonButton_SignJob_Ebics_FavoriteCaption, ModuleLicenseFlag.EBICS);

            group = Group(page, Captions.RibbonPageGroup_DataTransferCaption, FunctionIDs.DataTransferPageGroup);
            Button(group, Captions.RibbonButton_JobExecutionCaption, FunctionIDs.JobExecutionButton, () => mw.ShowJobExecutionDFUEView(), mw.CanShowJobExecutionDFUEView);

            group = Group(page, Captions.RibbonPageGroup_ReleaseFileCaption, FunctionIDs.ReleaseFilePageGroup);
            var release = Sub(group, Captions.RibbonSubItem_ReleaseFileCaption, FunctionIDs.ReleaseFileSubItem);
            // The favourite caption is passed as null only to reach the licence parameter by
            // position.
            Button(release, Captions.RibbonButton_ReleaseFileHbciZV, FunctionIDs.ReleaseFileHbciZVButton, mw.ShowReleaseHbciFileView, mw.CanShowReleaseHbciFileView, null, ModuleLicenseFlag.HBCI);
            Button(release, Captions.RibbonButton_ReleaseFileEbicsVEU, FunctionIDs.ReleaseFileEbicsVEUButton, mw.ShowReleaseEbicsVEUFileView, mw.CanShowReleaseEbicsVEUFileView, null, ModuleLicenseFlag.EBICS);

            group = Group(page, Captions.RibbonPageGroup_ImportExportCaption, FunctionIDs.ImportExportPageGroup);
            Button(group, Captions.RibbonButton_ImportExportDescriptions, FunctionIDs.ImportExportDescriptionsButton, mw.ShowImportDescriptionView, mw.CanShowImportDescriptionView);

            // The import and export buttons open the selection dialog with the tag of their file
            // kind; the SEPA file imports read the file through the backend with their tag.
            var import = Sub(group, Captions.RibbonSubItem_ExecuteImportCaption, FunctionIDs.ExecuteImportSubItem);
            MassSelectionButton(import, Captions.RibbonButton_ImportJobs, FunctionIDs.ImportJobsButton, DlgTags.X_IMP_AUF);
            MassSelectionButton(import, Captions.RibbonButton_ImportCalculatoryJobs, FunctionIDs.ImportCalculatoryJobsButton, DlgTags.X_IMP_K_AUF);
            MassSelectionButton(import, Captions.RibbonButton_ImportPayeePayer, FunctionIDs.ImportPayeePayerButton, DlgTags.X_IMP_KND);
            MassSelectionButton(import, Captions.RibbonButton_ImportBanks, FunctionIDs.ImportBanksButton, DlgTags.X_IMP_BNK);
            Button(import, Captions.RibbonButton_ImportCamtSwift, FunctionIDs.ImportCamtSwiftButton, mw.ImportCamtSwiftFile, mw.CanImportCamtSwiftFile);
            // Both SEPA imports call ImportDtaFile and CanImportDtaFile and differ only by the
            // dialog tag each lambda captures.
            Button(import, Captions.RibbonButton_ImportSepaJobsFromDtaFile, FunctionIDs.ImportSepaJobsFromDtaFileButton, () => mw.ImportDtaFile(DlgTags.DTA2XMLEINLESEN), () => mw.CanImportDtaFile(DlgTags.DTA2XMLEINLESEN));
            Button(import, Captions.RibbonButton_ImportSepaXmlFile, FunctionIDs.ImportSepaXmlFileButton, () => mw.ImportDtaFile(DlgTags.SEPA_EINLESEN), () => mw.CanImportDtaFile(DlgTags.SEPA_EINLESEN));

            var export = Sub(group, Captions.RibbonSubItem_ExecuteExportCaption, FunctionIDs.ExecuteExportSubItem);
            MassSelectionButton(export, Captions.RibbonButton_ExportJobs, FunctionIDs.ExportJobsButton, DlgTags.X_EXP_AUF);
            MassSelectionButton(export, Captions.RibbonButton_ExportCalculatoryJobs, FunctionIDs.ExportCalculatoryJobsButton, DlgTags.X_EXP_K_AUF);
            MassSelectionButton(export, Captions.RibbonButton_ExportPayeePayer, FunctionIDs.ExportPayeePayerButton, DlgTags.X_EXP_KND);
            MassSelectionButton(export, Captions.RibbonButton_ExportBanks, FunctionIDs.ExportBanksButton, DlgTags.X_EXP_BNK);
            MassSelectionButton(export, Captions.RibbonButton_ExportHistory, FunctionIDs.ExportHistoryButton, DlgTags.X_EXP_HIS);
            MassSelectionButton(export, Captions.RibbonButton_ExportTransactionVolumeAndBalance, FunctionIDs.ExportTransactionVolumeAndBalanceButton, DlgTags.X_EXP_UMZ);
            MassSelectionButton(export, Captions.RibbonButton_ExportCamtFile, FunctionIDs.ExportCamtFileButton, DlgTags.X_EXP_UMS_CAMT);
            MassSelectionButton(export, Captions.RibbonButton_ExportMt940File, FunctionIDs.ExportMt940FileButton, DlgTags.X_EXP_UMS_MT940);
            MassSelectionButton(export, Captions.RibbonButton_ExportBankboyFile, FunctionIDs.ExportBankboyFileButton, DlgTags.X_EXP_UMS_BANKBOY);
            MassSelectionButton(export, Captions.RibbonButton_ExportSapFile, FunctionIDs.ExportSapFileButton, DlgTags.X_EXP_UMS_SAP);
            MassSelectionButton(export, Captions.RibbonButton_ExportEurodataFile, FunctionIDs.ExportEurodataFileButton, DlgTags.X_EXP_UMS_ED);
            MassSelectionButton(export, Captions.RibbonButton_ExportSwissphoneFile, FunctionIDs.ExportSwissphoneFileButton, DlgTags.X_EXP_UMS_SP);
            MassSelectionButton(export, Captions.RibbonButton_ExportWilkenFile, FunctionIDs.ExportWilkenFileButton, DlgTags.X_EXP_UMS_WILKEN);
            // The dBase export is the only entry in this sub-menu that calls a main window method
            // of its own instead of MassSelectionButton.
            Button(export, Captions.RibbonButton_ExportDbaseFile, FunctionIDs.ExportDbaseFileButton, mw.ExportDbaseFile, mw.CanExportDbaseFile);

            group = Group(page, Captions.RibbonPageGroup_MiscellaneousJobsCaption, FunctionIDs.MiscellaneousJobsPageGroup);
            // The miscellaneous group holds three plain buttons, each with its own main window
            // action and availability check.
            Button(group, Captions.RibbonButton_ManageRejectableDebits, FunctionIDs.ManageRejectableDebitsButton, mw.ShowManagementReturnableSepaDebitsView, mw.CanShowManagementReturnableSepaDebitsView);
            Button(group, Captions.RibbonButton_PrepaidHandy, FunctionIDs.PrepaidHandyButton, mw.ShowPrepaidHandy2View, mw.CanShowPrepaidHandy2View);
            Button(group, Captions.RibbonButton_GetFinanceGroupData, FunctionIDs.FinanceGroupDataButton, mw.ShowDataFinanceGroupView, mw.CanShowDataFinanceGroupView);
        }

        private void AddInternationalPaymentOrderPage(RibbonPageCategoryViewModel category)
        {
            var mw = mainWindowViewModel;
            // The AZV flag sits on the page itself, so none of its groups or buttons below carries
            // a flag of its own.
            var page = Page(category, Captions.RibbonPage_InternationalPaymentOrderCaption, FunctionIDs.InternationalPaymentOrderPage, ModuleLicenseFlag.AZV);

            var group = Group(page, Captions.RibbonPageGroup_InternationalPaymentOrdersCaption, FunctionIDs.InternationalPaymentOrdersPageGroup);
            Button(group, Captions.RibbonButton_CreateInternationalOrderCaption, FunctionIDs.CreateInternationalPaymentOrderButton, () => mw.ShowInternationalPaymentOrderView(), mw.CanShowInternationalPaymentOrderView);
            Button(group, Captions.RibbonButton_EditInternationalOrderCaption, FunctionIDs.EditInternationalPaymentOrderButton, () => mw.ShowForeignOrdersGrid(), mw.CanShowForeignOrdersGrid);
            Button(group, Captions.RibbonButton_ShowDueInternationalOrdersCaption, FunctionIDs.ShowDueInternationalPaymentOrdersButton, () => mw.ShowDueForeignOrdersGrid(), mw.CanShowDueForeignOrdersGrid);
            Button(group, Captions.RibbonButton_ShowInternationalOrderHistoryCaption, FunctionIDs.ShowInternationalPaymentOrderHistoryButton, () => mw.ShowForeignHistoricalOrderGrid(), mw.CanShowForeignHistoricalOrderGrid);

            group = Group(page, Captions.RibbonPageGroup_DtazvFileCaption, FunctionIDs.DtazvFilePageGroup);
            // These four buttons pass a favourite caption of their own, which
            // RibbonButtonViewModel receives as favoriteCaption.
            Button(group, Captions.RibbonButton_DtazvFileCreate, FunctionIDs.DtazvFileCreateButton, mw.ShowDtazvCreateView, mw.CanShowDtazvCreateView, Captions.RibbonButton_DtazvFileCreate_FavoriteCaption);
            Button(group, Captions.RibbonButton_DtazvFileRepeat, FunctionIDs.DtazvFileRepeatButton, mw.ShowDtazvRepeatView, mw.CanShowDtazvRepeatView, Captions.RibbonButton_DtazvFileRepeat_FavoriteCaption);
            Button(group, Captions.RibbonButton_DtazvFileCancel, FunctionIDs.DtazvFileCancelButton, mw.ShowDtazvCancelView, mw.CanShowDtazvCancelView, Captions.RibbonButton_DtazvFileCancel_FavoriteCaption);
            Button(group, Captions.RibbonButton_DtazvFileDelete, FunctionIDs.DtazvFileDeleteButton, mw.ShowDtazvDeleteView, mw.CanShowDtazvDeleteView, Captions.RibbonButton_DtazvFileDelete_FavoriteCaption);
            // The external file sub-menu holds two buttons, read and show, both wrapped in
            // lambdas.
            var externalFile = Sub(group, Captions.RibbonSplitButton_ExternalDtazvFileCaption, FunctionIDs.ExternalDtazvFileSubItem);
            Button(externalFile, Captions.RibbonButton_ExternalDtazvFileImport, FunctionIDs.ExternalDtazvFileImportButton, () => mw.ReadExternalDtazvFile(), mw.CanReadExternalDtazvFile);
            Button(externalFile, Captions.RibbonButton_ExternalDtazvFileShow, FunctionIDs.ExternalDtazvFileShowButton, () => mw.ShowExternalDtazvFile(), mw.CanShowExternalDtazvFile);

            group = Group(page, Captions.RibbonPageGroup_InternationalMasterDataCaption, FunctionIDs.InternationalMasterDataPageGroup);
            Button(group, Captions.RibbonButton_AzvPayeesCaption, FunctionIDs.InternationalPayeesButton, mw.ShowForeignPayerView, mw.CanShowForeignPayerView);
            Button(group, Captions.RibbonButton_AzvOrderGroupsCaption, FunctionIDs.InternationalOrderGroupsButton, mw.ShowForeignOrderGroupView, mw.CanShowForeignOrderGroupView);
        }

        private void AddPaymentOrderPage(RibbonPageCategoryViewModel category)
        {
            var mw = mainWindowViewModel;
            var page = Page(category, Captions.RibbonPage_PaymentOrderCaption, FunctionIDs.PaymentOrderPage);

            var group = Group(page, Captions.RibbonPageGroup_PaymentOrdersCaption, FunctionIDs.PaymentOrdersPageGroup);
            // NewPayment and CanNewPayment are passed as method groups, so the button calls them
            // directly.
            Button(group, Captions.RibbonButton_CreateOrderCaption, FunctionIDs.CreatePaymentOrderButton, mw.NewPayment, mw.CanNewPayment);
            Button(group, Captions.RibbonButton_EditOrdersCaption, FunctionIDs.EditPaymentOrderButton, () => mw.ShowPaymentOrderGrid(), mw.CanShowPaymentOrderGrid);
            Button(group, Captions.RibbonButton_ShowDueOrdersCaption, FunctionIDs.ShowDuePaymentOrdersButton, () => mw.ShowDueOrdersGrid(), mw.CanShowDueOrdersGrid);
            Button(group, Captions.RibbonButton_AppointedAndRecurringJobsCaption, FunctionIDs.AppointedAndRecurringJobsButton, mw.ShowScheduledOrderManagementView, mw.CanShowScheduledOrderManagementView);
            Button(group, Captions.RibbonButton_ManualAccountEntry, FunctionIDs.ManualAccountEntryButton, () => mw.ShowManualAccountEntries(), mw.CanShowManualAccountEntries);
            Button(group, Captions.RibbonButton_CheckSubmission, FunctionIDs.CheckSubmissionButton, () => mw.ShowCheckDeposit(), mw.CanShowCheckDeposit);
            Button(group, Captions.RibbonButton_ShowOrderHistoryCaption, FunctionIDs.ShowOrderHistoryButton, () => mw.ShowHistoricalOrderGrid(), mw.CanShowHistoricalOrderGrid);
            // The calculatory order sub-menu holds a create and an edit button.
            var calculatory = Sub(group, Captions.RibbonSubItem_CalculatoryPaymentOrdersCaption, FunctionIDs.CalculatoryPaymentOrdersSubItem);
            Button(calculatory, Captions.RibbonButton_CalculatoryPaymentOrderCreate, FunctionIDs.CreateCalculatoryPaymentOrderButton, mw.CreateImputedOrder, mw.CanCreateImputedOrder);
            Button(calculatory, Captions.RibbonButton_CalculatoryPaymentOrderEdit, FunctionIDs.EditCalculatoryPaymentOrderButton, mw.EditImputedOrders, mw.CanEditImputedOrders);

            group = Group(page, Captions.RibbonPageGroup_RequestToPayCaption, FunctionIDs.RequestToPayPageGroup);
            // Five request-to-pay buttons follow; each pairs a main window action with its own
            // availability check.
            Button(group, Captions.RibbonButton_PaymentRequestCaption, FunctionIDs.RequestToPayButton, () => mw.ShowRequestToPayRequest(), mw.CanShowRequestToPay);
            Button(group, Captions.RibbonButton_ShowRequestToPayOrders, FunctionIDs.ShowRequestToPayOrdersButton, () => mw.ShowRequestToPayOrdersGrid(), mw.CanShowRequestToPayOrdersGrid);
            Button(group, Captions.RibbonButton_ShowRequestToPayOrdersHistory, FunctionIDs.ShowRequestToPayOrdersHistoryButton, () => mw.ShowRequestToPayOrdersHistoryGrid(), mw.CanShowRequestToPayOrdersHistoryGrid);
            Button(group, Captions.RibbonButton_ShowRequestToPayOrdersStatus, FunctionIDs.ShowRequestToPayOrdersStatusButton, () => mw.ShowRequestToPayOrdersStatusGrid(), mw.CanShowRequestToPayOrdersStatusGrid);
            Button(group, Captions.RibbonButton_ShowIncomingRequestToPay, FunctionIDs.ShowRequestToPayRequestsButton, () => mw.ShowIncomingRequestToPayRequest(), mw.CanShowIncomingRequestToPay);

            group = Group(page, Captions.RibbonPageGroup_SEPAFileCaption, FunctionIDs.SepaFilePageGroup);
            Button(group, Captions.RibbonButton_SEPA_XML_DATEI_ERSTELLEN, FunctionIDs.CreateSepaFileButton, mw.ShowSepaXMLCreateView, mw.CanShowSepaXMLCreateView, Captions.RibbonButton_SEPA_XML_DATEI_ERSTELLEN_FavoriteCaption);
            Button(group, Captions.RibbonButton_SEPA_XML_WIEDERHOLEN, FunctionIDs.RepeatSepaFileButton, mw.ShowSepaXMLRepeatView, mw.CanShowSepaXMLRepeatView, Captions.RibbonButton_SEPA_XML_WIEDERHOLEN_FavoriteCaption);
            Button(group, Captions.RibbonButton_SEPA_XML_STORNIEREN, FunctionIDs.CancelSepaFileButton, mw.ShowSepaXMLCancelView, mw.CanShowSepaXMLCancelView, Captions.RibbonButton_SEPA_XML_STORNIEREN_FavoriteCaption);
            Button(group, Captions.RibbonButton_SEPA_XML_LOESCHEN, FunctionIDs.DeleteSepaFileButton, mw.ShowSepaXMLDeleteView, mw.CanShowSepaXMLDeleteView, Captions.RibbonButton_SEPA_XML_LOESCHEN_FavoriteCaption);

            group = Group(page, Captions.RibbonPageGroup_PaymentOrderMasterData, FunctionIDs.PaymentOrderMasterDataPageGroup);
            Button(group, Captions.RibbonButton_PayeesPayerCaption, FunctionIDs.MasterDataPayeesPayerButton, mw.ShowRemitteeAndPayerView, mw.CanShowRemitteeAndPayerView);
            Button(group, Captions.RibbonButton_OrderGroupsCaption, FunctionIDs.MasterDataOrderGroupsButton, () => mw.ShowOrderGroupEditor(), mw.CanShowOrderGroupEditor);
            Button(group, Captions.RibbonButton_MandatesCaption, FunctionIDs.MasterDataMandatesButton, mw.ShowPositionListView, mw.CanShowPositionListView);
            Button(group, Captions.RibbonButton_CreditorIdentifierMaintenance, FunctionIDs.MasterDataCreditorIdentifierButton, mw.ShowCreditorIdentifierView, mw.CanShowCreditorIdentifierView);
            // Registration and preset entries sit in two sub-menus of the master data group, built
            // the same way as the other sub-menus.
            var registration = Sub(group, Captions.RibbonSubItem_InternationalRegistrationCaption, FunctionIDs.InternationalRegistrationSubItem);
            Button(registration, Captions.RibbonButton_InternationalRegistrationFileCreate, FunctionIDs.CreateInternationalRegistrationFileButton, mw.ShowDataReportingGridView, mw.CanShowDataReportingGridView);
            Button(registration, Captions.RibbonButton_InternationalRegistrationPortalOpen, FunctionIDs.OpenInternationalRegistrationPortalButton, mw.OpenRegistrationPortal, mw.CanOpenRegistrationPortal);
            Button(registration, Captions.RibbonButton_InternationalRegistrationData, FunctionIDs.InternationalRegistrationDataButton, mw.ShowDataReportingView, mw.CanShowDataReportingView);
            var presets = Sub(group, Captions.RibbonSubItem_PaymentOrderPresets, FunctionIDs.PaymentOrderPresetsSubItem);
            Button(presets, Captions.RibbonButton_EditCategoryCaption, FunctionIDs.EditCategoriesButton, () => mw.ShowCategoryEditor(), mw.CanShowCategoryEditor);
            Button(presets, Captions.RibbonButton_EditNotesCaption, FunctionIDs.EditNotesButton, () => mw.ShowNoteEditor(), mw.CanShowNoteEditor);
            Button(presets, Captions.RibbonButton_EditPurposeCaption, FunctionIDs.EditPurposesButton, () => mw.ShowPurposeEditor(), mw.CanShowPurposeEditor);
            Button(presets, Captions.RibbonButton_EditEndToEndCaption, FunctionIDs.EditEndToEndButton, () => mw.ShowEndToEndEditor(), mw.CanShowEndToEndEditor);
        }

        private void AddSettingsPage(RibbonPageCategoryViewModel category)
        {
            var mw = mainWindowViewModel;
            var page = Page(category, Captions.RibbonPage_SettingsCaption, FunctionIDs.SettingsPage);

            var group = Group(page, Captions.RibbonPageGroup_BankAccessCaption, FunctionIDs.BankAccessPageGroup);
            // Each bank access button carries the licence flag of its own transfer method, so HBCI
            // and EBICS entries are gated separately.
            Button(group, Captions.RibbonButton_HbciAdministrationCaption, FunctionIDs.HbciAdministrationButton, mw.ShowHbciAdmin2, mw.CanShowHbciAdmin2, null, ModuleLicenseFlag.HBCI);
            Button(group, Captions.RibbonButton_EbicsBpdManagement, FunctionIDs.EbicsBpdManagementButton, mw.ShowEbicsBpdAdministrationView, mw.CanShowEbicsBpdAdministrationView, null, ModuleLicenseFlag.EBICS);
            Button(group, Captions.RibbonButton_EbicsKeyManagement, FunctionIDs.EbicsKeyManagementButton, mw.ShowEbicsKeyAdministrationView, mw.CanShowEbicsKeyAdministrationView, null, ModuleLicenseFlag.EBICS);

            group = Group(page, Captions.RibbonPageGroup_ApplicantAccountCaption, FunctionIDs.ApplicantAccountGroup);
            Button(group, Captions.RibbonButton_EditApplicantAccounts_Caption, FunctionIDs.EditApplicantAccountsButton, () => mw.ShowAccountListView(), mw.CanShowAccountListView);

            group = Group(page, Captions.RibbonPageGroup_ManageMassDataCaption, FunctionIDs.ManageMassDataPageGroup);
            Button(group, Captions.RibbonButton_MassDelete, FunctionIDs.MassDeleteButton, mw.ShowMassDeleteView, mw.CanShowMassDeleteView);
            var massChanges = Sub(group, Captions.RibbonSubItem_MassChangesCaption, FunctionIDs.MassChangesSubItem);
            Button(massChanges, Captions.RibbonButton_MassOrdersCaption, FunctionIDs.MassChangeOrdersButton, mw.ShowMassChangePaymentOrdersView, mw.CanShowMassChangePaymentOrdersView, Captions.RibbonButton_MassOrders_FavoriteCaption);
            Button(massChanges, Captions.RibbonButton_MassCategoriesCaption, FunctionIDs.MassChangeCategoriesButton, mw.ShowMassChangeCategoriesView, mw.CanShowMassChangeCategoriesView, Captions.RibbonButton_MassCategories_FavoriteCaption);
            MassSelectionButton(massChanges, Captions.RibbonButton_MassTransactionVolumeCategorization, FunctionIDs.MassChangeTransactionVolumesCategoriesButton, DlgTags.MASSAEND_KAT);
            Button(massChanges, Captions.RibbonButton_MassIbanBicUpdateCaption, FunctionIDs.MassChangeIbanBicUpdateButton, mw.ShowMassIbanBicUpdateView, mw.CanShowMassIbanBicUpdateView);

            group = Group(page, Captions.RibbonPageGroup_MiscellaneousSettingsCaption, FunctionIDs.MiscellaneousSettingsPageGroup);
            Button(group, Captions.RibbonButton_InternetOptions, FunctionIDs.InternetOptionsButton, mw.ShowInternetOptionsView, mw.CanShowInternetOptionsView);
            // ResetDefaults has no availability check. RibbonButtonViewModel treats a null
            // canExecute as true, so only the button's visibility and enabled state gate it.
            Button(group, Captions.RibbonButton_ResetDefaults, FunctionIDs.ResetDefaultsButton, mw.ResetDefaults, null);
            Button(group, Captions.RibbonButton_AssignmentCriteria, FunctionIDs.AssignmentCriteriaButton, () => mw.ShowAssignmentCriteriaView(), mw.CanShowAssignmentCriteriaView);
            var additionalData = Sub(group, Captions.RibbonSubItem_AdditionalDataCaption, FunctionIDs.AdditionalDataSubItem);
            Button(additionalData, Captions.RibbonButton_EditBanksCaption, FunctionIDs.EditBanksButton, () => mw.ShowBankEditor(), mw.CanShowBankEditor);
            Button(additionalData, Captions.RibbonButton_EditExchangeRateCaption, FunctionIDs.EditExchangeRateButton, () => mw.ShowExchangeRateEditor(), mw.CanShowExchangeRateEditor);
            Button(additionalData, Captions.RibbonButton_EditCurrenciesCaption, FunctionIDs.EditCurrenciesButton, () => mw.ShowCurrencyEditor(), mw.CanShowCurrencyEditor);
            Button(additionalData, Captions.RibbonButton_EditCountryCaption, FunctionIDs.EditCountriesButton, () => mw.ShowCountryEditor(), mw.CanShowCountryEditor);
            // Added after the sub-menu, so it follows it in the group's Items; the backstage
            // printer entry calls the same main window method under its own ID.
            Button(group, Captions.RibbonButton_PrinterSettingsCaption, FunctionIDs.PrinterSettingsButton, mw.ShowPrinterSettingsDialog, mw.CanShowPrinterSettingsDialog);
        }

        private void AddServicePage(RibbonPageCategoryViewModel category)
        {
            var mw = mainWindowViewModel;
            var page = Page(category, Captions.RibbonPage_ServiceCaption, FunctionIDs.ServicePage);

            var group = Group(page, Captions.RibbonPageGroup_BankServicesCaption, FunctionIDs.BankServicesPageGroup);
            Button(group, Captions.RibbonButton_ContactSupportCaption, FunctionIDs.ContactSupportButton, mw.ShowContactSupportView, mw.CanShowContactSupportView);
            Button(group, Captions.RibbonButton_RemoteAccess, FunctionIDs.RemoteAccessButton, mw.ShowRemoteAccessView, mw.CanShowRemoteAccessView);

            group = Group(page, Captions.RibbonPageGroup_StandardReportsCaption, FunctionIDs.ReportsPageGroup);
            // The report sub-menu holds two selection-dialog buttons, each with its own dialog tag
            // and favourite caption.
            var reports = Sub(group, Captions.RibbonSubItem_TransactionSumReportsCaption, FunctionIDs.TransactionSumReportsSubItem);
            MassSelectionButton(reports, Captions.RibbonButton_TransactionSumReportsAsList, FunctionIDs.TransactionSumReportsAsList, DlgTags.UMS_LISTE, Captions.RibbonButton_TransactionSumReportsAsList_FavoriteCaption);
            MassSelectionButton(reports, Captions.RibbonButton_TransactionSumReportsAsStatementList, FunctionIDs.TransactionSumReportsAsStatementList, DlgTags.AUS_LISTE, Captions.RibbonButton_TransactionSumReportsAsStatementList_FavoriteCaption);
        }

        /// <summary>
        /// The backstage menu: tabs with the RibbonBackstageMenu* pages and buttons that run a main
        /// window method, in the order of their function IDs.
        /// </summary>
        private void AddBackstageItems()
        {
            // The order of the Add calls below is the order of the menu entries.
            var mw = mainWindowViewModel;
            // A tab gets only its caption and ID here; its content view model is built later, when
            // CreateAndInitViewModel is called.
            BackstageItems.Add(new RibbonBackstageTabViewModel<IRibbonBackstageMenuBackupViewModel>(Captions.BackstageButton_Backup, FunctionIDs.BackupBackstageTab));
            BackstageItems.Add(new RibbonBackstageTabViewModel<IRibbonBackstageMenuProtocolsViewModel>(Captions.BackstageButton_Protocols, FunctionIDs.ProtocolsBackstageTab));
            // Buttons go through BackstageButton, so running one first closes the backstage menu.
            BackstageItems.Add(BackstageButton(Captions.BackstageButton_PrinterSetup, FunctionIDs.PrinterSetupBackstageButton, mw.ShowPrinterSettingsDialog, mw.CanShowPrinterSettingsDialog));
            BackstageItems.Add(BackstageButton(Captions.BackstageButton_ProgramUpdate, FunctionIDs.ProgramUpdateBackstageButton, mw.ShowProgramUpdateView, mw.CanShowProgramUpdateView));
            BackstageItems.Add(new RibbonBackstageTabViewModel<IRibbonBackstageMenuDashboardViewModel>(Captions.BackstageButton_Windows, FunctionIDs.WindowsBackstageTab));
            BackstageItems.Add(new RibbonBackstageTabViewModel<IRibbonBackstageMenuAdministrationViewModel>(Captions.BackstageButton_Administration, FunctionIDs.AdministrationBackstageTab));
            BackstageItems.Add(BackstageButton(Captions.BackstageButton_LicenseInfoCaption, FunctionIDs.LicenseInfoBackstageButton, mw.ShowLicenseInfoView, mw.CanShowLicenseInfoView));
            BackstageItems.Add(BackstageButton(Captions.BackstageButton_LoggedInUserCaption, FunctionIDs.LoggedInUsersBackstageButton, mw.ShowLoggedInUserView, mw.CanShowLoggedInUserView));
            BackstageItems.Add(new RibbonBackstageTabViewModel<IRibbonBackstageMenuApplicationInfoViewModel>(Captions.BackstageButton_ProgramInfo, FunctionIDs.ApplicationInfoBackstageTab));
        }

        private RibbonBackstageButtonViewModel BackstageButton(string caption, Guid id, Action execute, Func<bool> canExecute)
        {
            // canExecute is passed through unchanged; RibbonBackstageButtonViewModel combines it
            // with the entry's own IsEnabled.
            return new RibbonBackstageButtonViewModel(caption, id, () =>
            {
                // The menu is closed before the method runs; if BackstageMenuService is null,
                // closing is skipped and the method still runs.
                mainWindowViewModel.BackstageMenuService?.CloseBackstageMenu();
                execute();
            }, canExecute);
        }

        /// <summary>
        /// One entry per function for the function profiles: page caption, ID, caption and the
        /// caption of the group or menu the function sits in. Backstage functions follow under the
        /// backstage caption; a function that stands in two places is listed once.
        /// </summary>
        private List<Tuple<string, Guid, string, string>> GetFunctionList()
        {
            var functions = new List<Tuple<string, Guid, string, string>>();

            // Local recursive walk: only items for which ChildrenOf yields nothing become entries.
            // Pages, groups, sub-menus and galleries are only walked through, so a page or group
            // left empty would itself be listed.
            void AddFunctions(string pageCaption, IRibbonBaseItemViewModel item)
            {
                var children = ChildrenOf(item).ToList();
                if (children.Count == 0)
                {
                    // Item4 is the caption of the item's direct parent: the group for a button in
                    // a group, or the sub-menu or gallery group for nested items. It is null when
                    // there is no parent.
                    functions.Add(Tuple.Create(pageCaption, item.ID, item.Caption, item.Parent?.Caption));
                }

                children.ForEach(x => AddFunctions(pageCaption, x));
            }

            // Walking from pages rather than categories gives each function its page caption as
            // Item1, and no category becomes an entry.
            foreach (var page in Categories.SelectMany(x => x.Pages))
            {
                AddFunctions(page.Caption, page);
            }

            foreach (var item in BackstageItems)
            {
                if (item is IRibbonBackstageTabViewModel tab && tab.IsLockable)
                {
                    // The tab is cast to read its lockable controls, which a
                    // RibbonBackstageTabViewModel takes from its content view model or from one
                    // resolved through IoC.
                    var lockableControls = ((IRibbonBackstageTabLockableControlCollection)tab).LockableControls;
                    // One entry per lockable control, with the backstage caption as Item1 and the
                    // tab's caption as the parent caption.
                    functions.AddRange(lockableControls.Select(x => Tuple.Create(Captions.RibbonBackstageMenuCaption, x.ID, x.Caption, item.Caption)));
                }
                else
                {
                    // The explicit cast types the null, so Tuple.Create infers string for Item4
                    // and the tuple fits the list.
                    functions.Add(Tuple.Create(Captions.RibbonBackstageMenuCaption, item.ID, item.Caption, (string)null));
                }
            }

            // Grouping by ID keeps, for each ID, the first entry in the order added, so ribbon
            // entries win over backstage ones. Example: entries with IDs A, B, A give A (the first
            // one) and B.
            return functions.GroupBy(x => x.Item2).Select(x => x.First()).ToList();
        }

        private RibbonPageViewModel Page(RibbonPageCategoryViewModel category, string caption, Guid id, ModuleLicenseFlag requiredLicense = ModuleLicenseFlag.None)
        {
            // The licence flag is set in an initializer after construction; pages built without
            // one get ModuleLicenseFlag.None.
            var page = new RibbonPageViewModel(category, caption, id) { RequiredLicense = requiredLicense };
            // Attached at once, so the order of Page calls is the order of category.Pages.
            category.Pages.Add(page);
            return page;
        }

        private RibbonPageGroupViewModel Group(RibbonPageViewModel page, string caption, Guid id, ModuleLicenseFlag requiredLicense = ModuleLicenseFlag.None)
        {
            // Same pattern as Page: the licence flag is set in an initializer and the group is
            // appended to page.Groups at once.
            var group = new RibbonPageGroupViewModel(page, caption, id) { RequiredLicense = requiredLicense };
            page.Groups.Add(group);
            return group;
        }

        private RibbonSubViewModel Sub(RibbonPageGroupViewModel group, string caption, Guid id)
        {
            // Sub-menus get no glyphs, no licence flag and the shared ItemStyle, and they are
            // appended to the group's Items.
            var sub = new RibbonSubViewModel(group, caption, id, null, null, ItemStyle);
            group.Items.Add(sub);
            return sub;
        }

        private RibbonGalleryItemGroupViewModel GalleryGroup(RibbonGalleryViewModel gallery, string caption, Guid id, ModuleLicenseFlag requiredLicense)
        {
            // The group is appended to the gallery's Children, which is where ChildrenOf and
            // GetFunctionList find it.
            var galleryGroup = new RibbonGalleryItemGroupViewModel(gallery, caption, id) { RequiredLicense = requiredLicense };
            gallery.Children.Add(galleryGroup);
            return galleryGroup;
        }

        private void GalleryItem(RibbonGalleryItemGroupViewModel galleryGroup, string caption, Guid id, Action execute, Func<bool> canExecute, string favoriteCaption = null, ModuleLicenseFlag requiredLicense = ModuleLicenseFlag.None)
        {
            // Each gallery item goes into its group's Children with the action, availability
            // check, favourite caption and licence flag given.
            galleryGroup.Children.Add(new RibbonGalleryItemViewModel(galleryGroup, caption, id, null, null, ItemStyle, execute, canExecute, favoriteCaption: favoriteCaption) { RequiredLicense = requiredLicense });
        }

        private void Button(IRibbonBaseItemViewModel parent, string caption, Guid id, Action execute, Func<bool> canExecute, string favoriteCaption = null, ModuleLicenseFlag requiredLicense = ModuleLicenseFlag.None)
        {
            // favoriteCaption is named because allowDropOnFavorite and tooltip come before it in
            // the button's constructor and keep their defaults, so dragging onto the favourites
            // stays off.
            var button = new RibbonButtonViewModel(parent, caption, id, null, null, ItemStyle, execute, canExecute, favoriteCaption: favoriteCaption) { RequiredLicense = requiredLicense };
            // A button can hang from a group or from any item with children. Any other parent
            // fails the cast below with an InvalidCastException.
            if (parent is IRibbonPageGroupViewModel group)
            {
                group.Items.Add(button);
            }
            else
            {
                ((IRibbonItemWithChildrenViewModel)parent).Children.Add(button);
            }
        }

        /// <summary>
        /// A button that opens the selection dialog of the backend with the given dialog tag.
        /// </summary>
        private void MassSelectionButton(IRibbonBaseItemViewModel parent, string caption, Guid id, string dialogTag, string favoriteCaption = null)
        {
            // Both lambdas capture dialogTag, so each button keeps its own tag, and the check runs
            // on every CanExecute query rather than once.
            Button(parent, caption, id, () => mainWindowViewModel.ShowMassSelectionView(dialogTag), () => mainWindowViewModel.CanShowMassSelectionView(dialogTag), favoriteCaption);
        }

        #endregion
    }
}
