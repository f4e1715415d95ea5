/*
 * Runs the main window's work after login and rebuilds its workspace. After login,
 * OnLoginCompleted raises LoginCompleted and then runs currency and order-group checks. These
 * checks run on every login but change only records that still hold an outdated value, and they
 * report saved foreign orders that need manual review. LoadDesktopForUserCore clears the ribbon
 * and docking views, builds file drop zones and the initial docking views on a worker thread, then
 * selects the dashboard. It runs again when a license check after login reports changed license
 * flags. CloseAllDockingViews closes the non-singleton docking views only if every one of them
 * agrees to close.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.DragAndDrop;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.Properties;
using ProfiCash.Services;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using IoC = Caliburn.Micro.IoC;

namespace ProfiCash.ViewModels.Base
{
    public partial class MainWindowViewModel : ViewModelBase, IMainWindowViewModel, ISupportServices
    {

        /// <summary>
        /// Moves the Sierra Leone country record and stored foreign payee accounts from currency
        /// code SLL to SLE. The country message appears only when the country record still needs
        /// changing. The account pass runs on every call, so accounts added later with SLL are
        /// still converted.
        /// </summary>
        public void checkSierraLeoneCurrency()
        {
            var countryService = IoC.Get<ICountryService>();

            var country = countryService.GetByPK((int)AvailableCountry.SierraLeone);

            // Only a country record not yet on SLE is rewritten, so the notice is shown once, not
            // on every login.
            if (country.LanWae1 != "SLE")
            {
                country.LanWae1 = "SLE";
                countryService.Update(country);

                var message =
                    "Sierra Leone hat die Währung von SLL auf SLE gewechselt\n\nProfi cash ändert daher die Währung für Sierra Leone auf SLE und stellt die Bankverbindungen von Auslandszahlungsempfängern, die in SLL geführt werden, ebenfalls auf SLE um.";

                IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, global::ProfiCash.Common.Resources.Captions.ApplicationName, MessageBoxButton.OK,
                    MessageBoxImage.Asterisk, MessageBoxResult.OK);
            }

            //Currency auf SLE setzen wenn in Datenbank noch SLL steht..
            var foreignCustomerAccountsService = new ForeignCustomerAccountsService();
            var foreignCustomerAccounts = foreignCustomerAccountsService.GetAll();
            // Every foreign customer account is loaded and checked, and each one still holding SLL
            // is saved with SLE.
            foreach (var foreignCustomerAccount in foreignCustomerAccounts)
            {
                if (foreignCustomerAccount.BanWae == "SLL")
                {
                    foreignCustomerAccount.BanWae = "SLE";
                    foreignCustomerAccountsService.Update(foreignCustomerAccount);
                }
            }
            // Saved foreign orders are only reported, not converted, because their amount may also
            // need adjusting by the user.
            var foreignOrdersService = new ForeignOrdersService();
            var foreignOrders = foreignOrdersService.GetAll();
            foreach (var foreignOrder in foreignOrders)
            {
                if (foreignOrder.AufWkz == "SLL")
                {
                    var message =
                    "Es wurden gespeicherte Auslandsaufträge mit der Währung SLL gefunden.\n\nBitte prüfen Sie diese und passen Sie die Währung und den Betrag gegebenenfalls an.";

                    IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, global::ProfiCash.Common.Resources.Captions.ApplicationName, MessageBoxButton.OK,
                        MessageBoxImage.Asterisk, MessageBoxResult.OK);
                    // One message is enough however many orders match, so the loop stops at the
                    // first SLL order.
                    break;
                }
            }
        }
        /// <summary>
        /// Applies the same ANG to XCG migration as the Sierra Leone check, but to two country
        /// records, Curacao and Sint Maarten. Each record is checked and reported on its own, so up
        /// to two country messages can appear before the account and order passes.
        /// </summary>
        public void checkCuracaoCurrency()
        {
            var countryService = IoC.Get<ICountryService>();

            var country = countryService.GetByPK((int)AvailableCountry.Curacao);

            if (country.LanWae1 != "XCG")
            {
                country.LanWae1 = "XCG";
                countryService.Update(country);

                var message =
                    "Curacao hat die Währung von ANG auf XCG gewechselt\n\nProfi cash ändert daher die Währung für Curacao auf XCG und stellt die Bankverbindungen von Auslandszahlungsempfängern, die in ANG geführt werden, ebenfalls auf XCG um.";

                IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, global::ProfiCash.Common.Resources.Captions.ApplicationName, MessageBoxButton.OK,
                    MessageBoxImage.Asterisk, MessageBoxResult.OK);
            }

            // The same country service is reused for the second country. Its result replaces the
            // Curacao record in the local variable, which is no longer needed after its update.
            country = countryService.GetByPK((int)AvailableCountry.SintMaarten);
            if (country.LanWae1 != "XCG")
            {
                country.LanWae1 = "XCG";
                countryService.Update(country);

                var message =
                    "Sint Maarten (St Martin(NL)) hat die Währung von ANG auf XCG gewechselt\n\nProfi cash ändert daher die Währung für Sint Maarten (St Martin(NL)) auf XCG und stellt die Bankverbindungen von Auslandszahlungsempfängern, die in ANG geführt werden, ebenfalls auf XCG um.";

                IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, global::ProfiCash.Common.Resources.Captions.ApplicationName, MessageBoxButton.OK,
                    MessageBoxImage.Asterisk, MessageBoxResult.OK);
            }

            //Currency auf XCG setzen wenn in Datenbank noch ANG steht..
            var foreignCustomerAccountsService = new ForeignCustomerAccountsService();
            var foreignCustomerAccounts = foreignCustomerAccountsService.GetAll();
            // Both countries shared ANG, so a single pass converts every ANG payee account to XCG.
            foreach (var foreignCustomerAccount in foreignCustomerAccounts)
            {
                if (foreignCustomerAccount.BanWae == "ANG")
                {
                    foreignCustomerAccount.BanWae = "XCG";
                    foreignCustomerAccountsService.Update(foreignCustomerAccount);
                }
            }
            var foreignOrdersService = new ForeignOrdersService();
            var foreignOrders = foreignOrdersService.GetAll();
            // Stops after the first ANG order, so the user sees at most one notice for all of
            // them.
            foreach (var foreignOrder in foreignOrders)
            {
                if (foreignOrder.AufWkz == "ANG")
                {
                    var message =
                    "Es wurden gespeicherte Auslandsaufträge mit der Währung ANG gefunden.\n\nBitte prüfen Sie diese und passen Sie die Währung und den Betrag gegebenenfalls an.";

                    IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, global::ProfiCash.Common.Resources.Captions.ApplicationName, MessageBoxButton.OK,
                        MessageBoxImage.Asterisk, MessageBoxResult.OK);
                    break;
                }
            }
        }
        /// <summary>
        /// Moves Bulgaria and stored foreign payee accounts from BGN to EUR, but only once the
        /// activation time has been reached. By default that time is the built-in date. It can be
        /// overridden by key BulgarianCurrency in section activationDates of dates.ini, which sits
        /// in the folder held in configuration key "daten" of section "INI".
        /// </summary>
        public void checkBulgarianCurrency()
        {
            DateTime activationDate = new DateTime(2026, 1, 1); //in dates.ini

            ConfigurationService configurationService = new ConfigurationService();
            // The configured folder and the file name are joined with a backslash, so the setting
            // holds a folder path without a trailing separator.
            var dateIniPath = configurationService.GetValue<String>("daten", "INI");
            var iniFilePath = dateIniPath + "\\dates.ini";

            FileInfo iniFile = new FileInfo(iniFilePath);
            var iniFileHelper = new IniFileHelper(iniFile.FullName);
            string activationDateString = iniFileHelper.IniReadValue("activationDates", "BulgarianCurrency");
            // An empty value read from the file keeps the built-in default date.
            if ("" != activationDateString)
            {
                try
                {
                    // The value must match the pattern exactly, including the literal T. A value
                    // without the time part, or with a different separator, fails to parse, and
                    // the catch then keeps the default.
                    activationDate = DateTime.ParseExact(activationDateString, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    // leave default date
                }
            }

            // Before the activation time nothing is touched, neither the country nor the accounts
            // or orders, so the whole check simply repeats on the next login.
            if (DateTime.Now < activationDate)
            {
                return;
            }

            var countryService = IoC.Get<ICountryService>();

            var country = countryService.GetByPK((int)AvailableCountry.Bulgaria);

            // The country record is rewritten and the message shown only while it is not yet EUR.
            if (country.LanWae1 != "EUR")
            {

                country.LanWae1 = "EUR";
                countryService.Update(country);

                var message =
                "Bulgarien hat die Währung von BGN auf EUR gewechselt\n\nProfi cash ändert daher die Währung für Bulgarien auf EUR und stellt die Bankverbindungen von Auslandszahlungsempfängern, die in BGN geführt werden, ebenfalls auf EUR um.";

                IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, global::ProfiCash.Common.Resources.Captions.ApplicationName, MessageBoxButton.OK,
                    MessageBoxImage.Asterisk, MessageBoxResult.OK);
            }

            //Currency auf EUR setzen wenn in Datenbank noch BGN steht..
            var foreignCustomerAccountsService = new ForeignCustomerAccountsService();
            var foreignCustomerAccounts = foreignCustomerAccountsService.GetAll();
            // Each stored payee account still in BGN is switched to EUR and saved one by one.
            foreach (var foreignCustomerAccount in foreignCustomerAccounts)
            {
                if (foreignCustomerAccount.BanWae == "BGN")
                {
                    foreignCustomerAccount.BanWae = "EUR";
                    foreignCustomerAccountsService.Update(foreignCustomerAccount);
                }
            }
            var foreignOrdersService = new ForeignOrdersService();
            var foreignOrders = foreignOrdersService.GetAll();
            // As in the other currency checks, BGN orders are only announced once, not changed.
            foreach (var foreignOrder in foreignOrders)
            {
                if (foreignOrder.AufWkz == "BGN")
                {
                    var message =
                    "Es wurden gespeicherte Auslandsaufträge mit der Währung BGN gefunden.\n\nBitte prüfen Sie diese und passen Sie die Währung und den Betrag gegebenenfalls an.";

                    IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, global::ProfiCash.Common.Resources.Captions.ApplicationName, MessageBoxButton.OK,
                        MessageBoxImage.Asterisk, MessageBoxResult.OK);
                    break;
                }
            }
        }

        /// <summary>
        /// Sets up the state that checkOrderTypeInOrderGroup repairs. It takes the first order
        /// group with key "66", saves it with key "56", and sets the INI flag back to "offen" so
        /// the check runs again. First throws when no group has key "66".
        /// </summary>
        public void insertWrongOrderTypeInOrderGroupOnlyForTest()
        {
            var orderGroupService = IoC.Get<IOrderGroupService>();

            var orderGroup = orderGroupService.GetAll().Where(x => x.TxtSchl == "66").First();

            orderGroup.TxtSchl = "56";
            orderGroupService.Update(orderGroup);

            var configurationService = IoC.Get<IConfigurationService>();
            configurationService.SetValue("pruefeOrderTypeInOrderGroup", "offen", "INI");
        }

        /// <summary>
        /// Replaces the order type key of every order group whose non-empty key is not among the
        /// permitted order types with "66", logs each change and informs the user. An INI flag
        /// makes the check run until it has completed once.
        /// </summary>
        public void checkOrderTypeInOrderGroup()
        {
            var configurationService = IoC.Get<IConfigurationService>();
            // Any value other than "erledigt", including a missing value, lets the check run.
            var state = configurationService.GetValue<String>("pruefeOrderTypeInOrderGroup", "INI");

            //der Wert aus der INI Datei wird nur eingelesen und wieder gesetzt, wenn die Methode auf erledigt gesetzt ist
            if (state != null && state == "erledigt")
                return;




            var textService = IoC.Get<ITextService>();
            // The permitted keys are the first seven text entries returned for the two order type
            // text groups, minus key "18". Because the sequence is lazy, this text lookup runs
            // again each time a group is tested.
            var orderTypes = textService.GetByNr((int)TextGroups.ORDER_TYPE_EU, (int)TextGroups.ORDER_TYPE_UNIVERSAL_PAYMENT).Take(7).Where(x => x.KeyField != "18");


            var orderGroupService = IoC.Get<IOrderGroupService>();
            // A group counts as wrong when its key is non-empty and no permitted entry has the
            // same key. For example, if "56" is not among the permitted keys, a group with "56"
            // matches. SingleOrDefault throws if two permitted entries share a key.
            if (orderGroupService.GetAll().Where(x => x.TxtSchl.Length > 0 && orderTypes.SingleOrDefault(y => y.KeyField == x.TxtSchl) == null).Count() > 0)
            {
                // The same filter is built again and enumerated lazily, so the groups are read
                // once more for the update loop.
                var orderGroupsToChange = orderGroupService.GetAll().Where(x => x.TxtSchl.Length > 0 && orderTypes.SingleOrDefault(y => y.KeyField == x.TxtSchl) == null);

                Log.Info("Es sind Auftrags-Gruppen mit falschen Auftrags-Arten vorhanden!");

                foreach (var orderGroup in orderGroupsToChange)
                {
                    // Every wrong group is set to the same key, "66", whatever its previous key
                    // was.
                    orderGroup.TxtSchl = "66";
                    orderGroupService.Update(orderGroup);
                    Log.Info(string.Format("Auftrags-Art für Auftrags-Gruppe {0} angepasst.", orderGroup.Nr));
                }

                var message =
                "Es sind Auftrags-Gruppen mit falschen Auftrags-Arten vorhanden!\n\nProfi cash ändert daher die Auftrags-Art bei diesen Gruppen\nauf SEPA-Überweisung.";

                IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, global::ProfiCash.Common.Resources.Captions.ApplicationName, MessageBoxButton.OK,
                    MessageBoxImage.Asterisk, MessageBoxResult.OK);
            }


            // erledigt setzen, damit beim nächsten Start die Prüfung nicht durchgeführt wird
            // BugNr.: 135334
            configurationService.SetValue("pruefeOrderTypeInOrderGroup", "erledigt", "INI");
        }

        #region Methods

        /// <summary>
        /// The flag is set before subscribers run, so OnLicenseCheckPerformed knows a later license
        /// change needs a workspace reload. The data checks run after LoginCompleted handlers, in
        /// the fixed order shown.
        /// </summary>
        private void OnLoginCompleted(bool loginOk)
        {
            loginCompleted = true;
            LoginCompleted?.Invoke(this, loginOk);
            checkCroatiaCurrency();
            checkSierraLeoneCurrency();
            checkCuracaoCurrency();
            checkBulgarianCurrency();
            checkOrderTypeInOrderGroup();
        }

        /// <summary>
        /// Saves the open docking views to the user settings as a dictionary from UniqueName to the
        /// name of the IoC instantiation type. Views that are not persistable or have no UniqueName
        /// are skipped.
        /// </summary>
        private void SaveOpenViewModels()
        {
            var openViewModelNames = new SerializableStringDictionary();

            foreach (var item in this.DockingViewModels)
            {
                if (item.IsPersistable && !string.IsNullOrEmpty(item.UniqueName))
                {
                    openViewModelNames.Add(item.UniqueName, IoCRegistrationAttribute.GetInstantiationType(item).ToString());
                }
            }

            Settings.Default.MainWindowItemNames = openViewModelNames;
            Settings.Default.Save();
        }

        /// <summary>
        /// Rebuilds the whole workspace for a user: theme, ribbon, drop zones and docking views.
        /// When licenseVM is given, it is passed to the view unlinking, which the license change
        /// reload relies on. It leaves the loading decorator visible, so callers must hide it
        /// afterwards.
        /// </summary>
        private async Task LoadDesktopForUserCore(IUser user, IDialogViewModel licenseVM = null)
        {
            DockingViewModelsLoaded = false;

            PreviousDockingViewModelsUnloading?.Invoke(this, EventArgs.Empty);

            // Falls back to Office2016White when the saved theme name matches none of the known
            // themes.
            this.Theme = Theme.Themes.FirstOrDefault(x => x.Name == Settings.Default.ThemeName) ?? Theme.Office2016White;

            setStartWindowLayout();

            RestoreRibbonLayout();

            // Remove old docking views

            RibbonViewModel?.Categories.ToArray().ForEach(x => RibbonViewModel.Categories.Remove(x));
            // Copies to an array first, because removing items while enumerating the live
            // collection would throw.
            this.DockingViewModels.ToArray().ForEach(x => this.DockingViewModels.Remove(x));
            DockingViewModelRegistry.Instance.Clear();

            if (null != licenseVM)
            {
                ViewRegistry.Instance.UnlinkAll(new List<IPropertyChangedBase> { licenseVM });
            }
            else
            {
                ViewRegistry.Instance.UnlinkAll();
            }

            BlurEffectVisible = false;

            // wait 10 ms
            await Task.Run(() => Thread.Sleep(10));

            LoadingDecoratorVisible = true;

            // wait 10 ms
            await Task.Run(() => Thread.Sleep(10));

            // User must be set before the ribbon is initialised and filtered for this user's
            // access.
            User = user;

            var ribbonViewModel = IoC.Get<IRibbonViewModel>();
            ribbonViewModel.Initialize();
            ribbonViewModel.ManageUserAccess(user);

            RestoreRibbonLayout(false); // do not restore layout again, but only after InitialDockingViewModels are present

            List<IDockingViewModel> dockingViewModels=null;
            // The drop zones and initial views are built off the UI thread, which is why
            // RegisterFileDropZones locks the zone collection. The result comes back through the
            // captured variable after the await.
            await Task.Run(() => {
                // Load new docking views
                RegisterFileDropZones();
                dockingViewModels = GetInitialDockingViewModels(ribbonViewModel.Categories);
            });


            RibbonViewModel = ribbonViewModel;

            // If no initial views are returned, DockingViewModelsLoaded stays false and
            // InitialDockingViewModelsLoaded is not raised.
            if (dockingViewModels != null)
            {
                dockingViewModels.ForEach(x => { Log.Info("View " + x.DisplayName + " opened."); DockingViewModels.Add(x); });

                Log.Info("Firing InitialDockingViewModelsLoaded event");
                DockingViewModelsLoaded = true;
                InitialDockingViewModelsLoaded?.Invoke(this, EventArgs.Empty);

                // The dashboard, when present, is initialised and selected. Otherwise the first
                // initial view is selected.
                var dashboardViewModel = (IDashboardViewModel)dockingViewModels.FirstOrDefault(x => x is IDashboardViewModel);
                if (dashboardViewModel != null)
                {
                    dashboardViewModel.Initialize();

                    SelectedDockingViewModel = dashboardViewModel;
                }
                else
                {
                    SelectedDockingViewModel = dockingViewModels.First();
                }
            }
            RefreshCompanyEnabledSettings();

            // The update check runs only for interactive logins, and then for users not excluded
            // from updates, or for the user named "master" in every case. It is queued at Loaded
            // priority so it starts after the UI has rendered.
            if (!IsAutologin)
            {
                if (!User.NoUpdate || User.UserValue == "master")
                {
                    await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => checkForUpdate()));
                }
            }
        }

        private void checkForUpdate()
        {
            var programUpdate = IoC.Get<IProgramUpdateViewModel>();
            programUpdate.StartupUpdateCheck();
        }

        /// <summary>
        /// Rebuilds the four file drop zones: import, convert, and external HBCI and EBICS jobs.
        /// Import and convert are always allowed, while the HBCI and EBICS zones are enabled only
        /// when the current license includes that channel.
        /// </summary>
        private void RegisterFileDropZones()
        {
            var license = IoC.Get<IAccessControlService>().GetLicense();

            // The main window reads the zones under this lock while they are rebuilt off the UI thread.
            lock (FileDragAndDropZones)
            {
                FileDragAndDropZones.Clear();

                FileDragAndDropZones.Add(new FileDragAndDropZone()
                {
                    Label = global::ProfiCash.Common.Resources.Captions.FileDaD_ImportCaption,
                    Description = global::ProfiCash.Common.Resources.Captions.FileDaD_ImportDescription,
                    Command = new global::ProfiCash.Common.DelegateCommand<StringCollection>(x => ImportFiles(x), x => CanImportFiles(x)),
                    Allowed = true
                });

                FileDragAndDropZones.Add(new FileDragAndDropZone()
                {
                    Label = global::ProfiCash.Common.Resources.Captions.FileDaD_ConvertCaption,
                    Description = global::ProfiCash.Common.Resources.Captions.FileDaD_ConvertDescription,
                    Command = new global::ProfiCash.Common.DelegateCommand<StringCollection>(x => ConvertFiles(x), x => CanConvertFiles(x)),
                    Allowed = true
                });

                FileDragAndDropZones.Add(new FileDragAndDropZone()
                {
                    Label = global::ProfiCash.Common.Resources.Captions.FileDaD_JobExternHBCICaption,
                    Description = global::ProfiCash.Common.Resources.Captions.FileDaD_JobExternHBCIDescription,
                    Command = new global::ProfiCash.Common.DelegateCommand<StringCollection>(x => ImportJobsHBCI(x), x => CanImportJobsHBCI(x)),
                    Allowed = license.HasHBCI
                });

                FileDragAndDropZones.Add(new FileDragAndDropZone()
                {
                    Label = global::ProfiCash.Common.Resources.Captions.FileDaD_JobExternEBICSCaption,
                    Description = global::ProfiCash.Common.Resources.Captions.FileDaD_JobExternEBICSDescription,
                    Command = new global::ProfiCash.Common.DelegateCommand<StringCollection>(x => ImportJobsEBICS(x), x => CanImportJobsEBICS(x)),
                    Allowed = license.HasEBICS
                });
            }

        }

        /// <summary>
        /// Closes every docking view except the singletons and the given types, and works all or
        /// nothing. Each view is selected, so the user sees it, and asked to confirm. The first
        /// refusal restores the previous selection and returns false with nothing closed.
        /// </summary>
        public async Task<bool> CloseAllDockingViews(params Type[] exceptions)
        {
            // Pending loads are cancelled first, so no view finishes loading while the views are
            // being closed.
            await CancelAllLoadingViewModels(exceptions);
            var selected = SelectedDockingViewModel;
            // Materialised into a list, because the source query reads DockingViewModels, which
            // the loop below modifies.
            var remove = GetNonDefaultDockingViewModels(exceptions).ToList();
            foreach (var item in remove)
            {
                item.IsSelected = true;
                if (item.ConfirmClose() == false)
                {
                    selected.IsSelected = true;
                    return false;
                }
            }

            // Each view is removed from both registries and then from the collection, so no
            // registry keeps a closed view.
            while (remove.Any())
            {
                DockingViewModelRegistry.Instance.Remove(remove[0]);
                ViewRegistry.Instance.UnlinkView(remove[0]);
                this.DockingViewModels.Remove(remove[0]);
                remove.RemoveAt(0);
            }
            return true;
        }

        /// <summary>
        /// Returns a lazy query over DockingViewModels that leaves out the favourite menu,
        /// applicant account and dashboard views, plus any view whose instantiation type equals one
        /// of the exclude types. With no arguments, only those three are left out.
        /// </summary>
        public IEnumerable<IDockingViewModel> GetNonDefaultDockingViewModels(params Type[] exclude)
        {
            /*
            We have to make sure that every "singleton" IDockingViewModel gets excluded.
            Otherwise we may run into problems if, for example, the FavoriteMenuItems is open and the user switches to another profile
            (which for some reasons unloads all exisiting profie's docking view models)
            */
            return this.DockingViewModels
                .Where(x => IoCRegistrationAttribute.GetInstantiationType(x) != typeof(IFavoriteMenuItemsViewModel) &&
                    IoCRegistrationAttribute.GetInstantiationType(x) != typeof(IApplicantAccountMainViewModel) &&
                    IoCRegistrationAttribute.GetInstantiationType(x) != typeof(IDashboardViewModel))
                .Where(x =>
                {
                    foreach (var item in exclude)
                    {
                        if (IoCRegistrationAttribute.GetInstantiationType(x) == item)
                        {
                            return false;
                        }
                    }
                    return true;
                });
        }

        #endregion

        #region ILicenseAware Implementation

        /// <summary>
        /// Records the license before a check, so OnLicenseCheckPerformed can compare flags
        /// afterwards.
        /// </summary>
        public void OnBeforeLicenseCheck()
        {
            currentLicense = IoC.Get<IAccessControlService>().GetLicense();
        }

        /// <summary>
        /// Reloads the workspace when the license flags differ from the snapshot taken in
        /// OnBeforeLicenseCheck, but only after login has completed. Before login, the normal login
        /// flow builds the workspace. Since the method is async void, exceptions from the reload
        /// are not returned to the caller.
        /// </summary>
        public async void OnLicenseCheckPerformed()
        {
            var license = IoC.Get<IAccessControlService>().GetLicense();

            if (license.LicenseFlags != currentLicense.LicenseFlags)
            {
                if (loginCompleted)
                {
                    // license has changed after login..
                    // we need to reload the workspace..

                    licenseVM?.Hide();

                    // The license dialog is hidden during the rebuild and passed in, then shown
                    // again once the loading decorator that the rebuild left visible is hidden.
                    await LoadDesktopForUserCore(user, licenseVM);

                    LoadingDecoratorVisible = false;

                    licenseVM?.Show();
                }
            }
        }

        #endregion

        #region Mvvm Methods

        public void Close()
        {
            // Closes the window through the window service registered with the view model's
            // ServiceContainer.
            ServiceContainer.GetService<ICurrentWindowService>().Close();
        }

        public void DisableRibbon()
        {
            // Does nothing while no ribbon view model has been assigned yet, and the same holds
            // for EnableRibbon.
            this.RibbonViewModel?.DisableRibbon();
        }

        public void EnableRibbon()
        {
            this.RibbonViewModel?.EnableRibbon();
        }

        public void SaveRibbonLayout()
        {
            var ribbonControlService = ServiceContainer.GetService<IRibbonControlService>();
            // Saving is skipped when no ribbon control service is registered with the
            // ServiceContainer.
            if (null != ribbonControlService)
            {
                ribbonControlService.SaveLayout();
            }
        }
        #endregion
    }
}
