/*
 * Tests the master-data services against the native backend, grouped by service. The tests sit in
 * the "Native backend" collection, so xUnit never runs them in parallel with the other tests of
 * that collection. Services come from the base class's Get. Where a test writes a key twice,
 * Update is expected to replace the row; the tests check key lookups, list order, filters, and
 * Delete reporting false once a row is gone. Several tests cross services: users feed access
 * control and internet options, companies feed settings, texts feed purpose codes, and a payment
 * order blocks deleting a customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProfiCash.Common;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Models;
using ProfiCash.Models.PaymentOrder;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The master-data services of the jobs, taken from the container as the program registers
    /// them, over the database layer and the native backend's record store. The backend is started
    /// by DatabaseLayerTests' own setup (an instance of it per test), on an empty temp data folder.
    /// </summary>
    [Collection("Native backend")]
    public class MasterDataServiceTests : BackendServiceTests
    {
        /// <summary>
        /// Accounts are keyed by alias, so the second GIRO Update overwrites Nr 2 with 0 rather
        /// than adding a row.
        /// </summary>
        [Fact]
        public void ApplicantAccountService_KeysByAlias_FiltersForPaymentOrders_AndDeletes()
        {
            var accounts = Get<IApplicantAccountService>();
            Assert.True(accounts.Update(new ApplicantAccount { Alias = "GIRO", Nr = 2, BLZ = 10010000, KtoNr = 4711, WKZ = "EUR", Kategorie = "Bank" }));
            Assert.True(accounts.Update(new ApplicantAccount { Alias = "USD", Nr = 1, BLZ = 10010000, KtoNr = 4712, WKZ = "USD", IBAN = "DE02100100000000004712", Kategorie = "Bank" }));
            Assert.True(accounts.Update(new ApplicantAccount { Alias = "FEST", Nr = 3, KtoNr = 4713, WKZ = "EUR", OhneZV = true, KtoArt = "80", Kategorie = "Fest" }));
            Assert.True(accounts.Update(new ApplicantAccount { Alias = "GIRO", Nr = 0, BLZ = 10010000, KtoNr = 4711, WKZ = "EUR", Kategorie = "Bank" }));

            // Aliases come back sorted, not in insertion order.
            Assert.Equal(new[] { "FEST", "GIRO", "USD" }, accounts.GetAllAlias());
            Assert.Equal(0, accounts.GetByPK("GIRO").Nr);
            Assert.Equal("GIRO", accounts.GetByAlias("GIRO").Alias);
            Assert.Null(accounts.GetByPK("NONE"));
            Assert.Null(accounts.GetByAlias("NONE"));
            // The category list is expected exactly as given: in this order, and with a trailing
            // empty entry although every account here has a category.
            Assert.Equal(new[] { "Fest", "Bank", "" }, accounts.GetAllCategories());
            // Only GIRO is offered for payment orders. USD and FEST are left out; USD differs from
            // GIRO in currency, FEST in OhneZV and KtoArt.
            Assert.Equal(new[] { "GIRO" }, accounts.GetAll4PaymentOrders().Select(a => a.Alias));
            // The account list keeps GIRO and USD but leaves out FEST.
            Assert.Equal(new[] { "GIRO", "USD" }, accounts.GetAll4AccountList().Select(a => a.Alias));
            Assert.Equal("USD", accounts.GetAccountByKtoNr(4712).Alias);
            Assert.Equal("USD", accounts.GetAccountByIban("DE02100100000000004712").Alias);
            Assert.Equal(new[] { "FEST" }, accounts.GetByKtoArt("80").Select(a => a.Alias));
            // Unknown aliases are skipped, and the found ones keep the requested order.
            Assert.Equal(new[] { "GIRO", "USD" }, accounts.GetByAliases(new[] { "GIRO", "NONE", "USD" }).Select(a => a.Alias));

            Assert.True(accounts.Delete(accounts.GetByPK("USD")));
            // A second delete of the removed alias reports false.
            Assert.False(accounts.Delete(new ApplicantAccount { Alias = "USD" }));
            Assert.Equal(new[] { "FEST", "GIRO" }, accounts.GetAllAlias());
        }

        /// <summary>
        /// Users are keyed by company number and name together. "Meier" therefore exists once in
        /// company 1 and once in company 2, and the fourth Update replaces the first row's
        /// password.
        /// </summary>
        [Fact]
        public void UserService_KeysByCompanyAndName_FindsNamesIgnoringCase_AndWillNotRename()
        {
            var users = Get<IUserService>();
            Assert.True(users.Update(new User { FrmNr = 1, UserValue = "Meier", Passwort = "x" }));
            Assert.True(users.Update(new User { FrmNr = 1, UserValue = "Adam" }));
            Assert.True(users.Update(new User { FrmNr = 2, UserValue = "Meier" }));
            Assert.True(users.Update(new User { FrmNr = 1, UserValue = "Meier", Passwort = "y" }));

            // GetAll orders by company, then by name.
            Assert.Equal(new[] { "1 Adam", "1 Meier", "2 Meier" }, users.GetAll().Select(u => u.FrmNr + " " + u.UserValue));
            Assert.Equal("y", users.GetByPK(1, "Meier").Passwort);
            Assert.Null(users.GetByPK(3, "Meier"));
            Assert.Equal(new[] { "Adam", "Meier" }, users.GetUsers(1).Select(u => u.UserValue));
            // Name lookup ignores case: "MEIER" finds the company-2 user.
            Assert.Equal(2, users.GetUser("MEIER", 2).FrmNr);

            // The overload taking the old key refuses to change the name from Meier to Berg, while
            // saving under the same name succeeds and updates the password.
            Assert.False(users.Update(new User { FrmNr = 1, UserValue = "Berg" }, 1, "Meier"));
            Assert.True(users.Update(new User { FrmNr = 1, UserValue = "Meier", Passwort = "z" }, 1, "Meier"));
            Assert.Equal("z", users.GetByPK(1, "Meier").Passwort);

            // After the deletion, a lowercase lookup in company 2 finds nobody.
            Assert.True(users.Delete(users.GetByPK(2, "Meier")));
            Assert.False(users.Delete(new User { FrmNr = 2, UserValue = "Meier" }));
            Assert.Null(users.GetUser("meier", 2));
        }

        /// <summary>
        /// Adam holds rights of his own. Berg holds none but names the profile "Buchhaltung". That
        /// profile is stored as a user row with User_Art "M" and Split_erl set, and it owns the
        /// EditBanks right.
        /// </summary>
        [Fact]
        public void AccessControlService_GrantsByTheUsersOwnRightsOrItsProfiles_AndMenurightsMigrationAddsTheSumReports()
        {
            var users = Get<IUserService>();
            var adam = new User { FrmNr = 1, UserValue = "Adam" };
            var berg = new User { FrmNr = 1, UserValue = "Berg", Profil_M = "Buchhaltung" };
            users.Update(adam);
            users.Update(berg);
            users.Update(new User { FrmNr = 1, UserValue = "Buchhaltung", User_Art = "M", Split_erl = true });
            var access = Get<IAccessControlService>();
            var overview = FunctionIDs.TransactionOverviewButton.ToString();
            access.add(access.create(AccessType.UserDefinition, "Adam", overview));
            access.add(access.create(AccessType.Profile, "Buchhaltung", FunctionIDs.EditBanksButton.ToString()));
            access.add(access.create(AccessType.UserDefinition, "Adam", FunctionIDs.ManageUsersButton.ToString()));

            // Adam's own right grants him the overview, which Berg lacks because neither he nor
            // his profile holds it. Berg gets EditBanks through the profile.
            Assert.True(access.HasPermission(overview, adam));
            Assert.False(access.HasPermission(overview, berg));
            Assert.True(access.HasPermission(FunctionIDs.EditBanksButton.ToString(), berg));
            // Although Adam was given ManageUsers, it is refused for him and granted to a user
            // named "master". GetPermittedControls lists only the overview for Adam.
            Assert.False(access.HasPermission(FunctionIDs.ManageUsersButton.ToString(), adam));
            Assert.True(access.HasPermission(FunctionIDs.ManageUsersButton.ToString(), new User { UserValue = "master" }));
            Assert.Equal(new[] { overview }, access.GetPermittedControls(adam));
            // GetProfileNames returns the one profile named by rights of type Profile.
            Assert.Equal(new[] { "Buchhaltung" }, access.GetProfileNames(AccessType.Profile));
            // Adam, who has no profile, may split entries; Berg, who uses the profile, may not.
            Assert.True(access.HasSplitEntryPermission(adam));
            Assert.False(access.HasSplitEntryPermission(berg));
            // On the fresh backend no module license is held, so only the None flag counts as
            // licensed.
            Assert.True(access.IsLicensed(ModuleLicenseFlag.None));
            Assert.False(access.IsLicensed(ModuleLicenseFlag.HBCI));

            // Migration for company 1 adds the sum-report right to Adam, who holds the overview
            // right, and not to Berg, who does not.
            Assert.True(Get<IMenurightsService>().PerformMigration(1));
            Assert.True(access.HasPermission(FunctionIDs.TransactionSumReportsAsList.ToString(), adam));
            Assert.False(access.HasPermission(FunctionIDs.TransactionSumReportsAsList.ToString(), berg));

            // delete is given a newly created right with the same type, name and control, and it
            // removes the stored one.
            access.delete(access.create(AccessType.UserDefinition, "Adam", overview));
            Assert.False(access.HasPermission(overview, adam));
        }

        [Fact]
        public void CompanyService_AndSettingsService_ReadTheUsersCompany()
        {
            var companies = Get<ICompanyService>();
            Assert.True(companies.Update(new Company { Nr = 2, Name = "Zwei", OhneKat = true, IzvNr = 7 }));
            Assert.True(companies.Update(new Company { Nr = 1, Name = "Eins" }));
            // Company 2 is written again under a new name, replacing the row.
            Assert.True(companies.Update(new Company { Nr = 2, Name = "Zwei GmbH", OhneKat = true, IzvNr = 7 }));

            // Companies come back ordered by number.
            Assert.Equal(new[] { "Eins", "Zwei GmbH" }, companies.GetAll().Select(c => c.Name));
            Assert.Equal(7, companies.GetByPK(2).IzvNr);
            Assert.Null(companies.GetByPK(3));
            var settings = Get<ISettingsService>();
            // Settings follow the user's company. Company 2 has OhneKat set, so categories are
            // off; company 1 has them on.
            Assert.False(settings.GetSettings(new User { FrmNr = 2 }).IsCategoriesEnabled());
            Assert.True(settings.GetSettings(new User { FrmNr = 1 }).IsCategoriesEnabled());

            Assert.True(companies.Delete(companies.GetByPK(1)));
            Assert.False(companies.Delete(new Company { Nr = 1 }));
        }

        /// <summary>
        /// An IConfigurationService whose GetValue always throws an IOException, while the integer
        /// getter returns the given default. It lets the purpose-code service be built on settings
        /// that fail to read.
        /// </summary>
        private class UnreadableSettings : IConfigurationService
        {
            public event EventHandler ContextChanged { add { } remove { } }
            public void AddNotifyListener(ChangeHandler handler, string identity = "") { }
            public void RemoveNotifyListener(ChangeHandler handler, string identity = "") { }
            public T GetValue<T>(string setting, string section = "INI", ConfigFile file = ConfigFile.Wpc) => throw new System.IO.IOException("settings unreadable");
            public void SetValue<T>(string setting, T value, string section = "INI", ConfigFile file = ConfigFile.Wpc) { }
            public int GetIntFromEinstellIni(string section, string entry, int defaultValue) => defaultValue;
            public void PutIntToEinstellIni(string section, string entry, int value) { }
        }

        [Fact]
        public void TextService_ReadsATextBlockAfterItsHeader_AndPurposeCodeService_DropsForbiddenCodes()
        {
            var texts = Get<ITextService>();
            // Text 10200 heads a block. Its value "3" is expected to set how many following texts
            // belong to the block, so 10204 is left out.
            Assert.True(texts.Update(new Text { Nr = 12001, TextValue = "01 Kontokorrent" }));
            Assert.True(texts.Update(new Text { Nr = 10200, TextValue = "3" }));
            Assert.True(texts.Update(new Text { Nr = 10201, TextValue = "SALA Gehalt" }));
            Assert.True(texts.Update(new Text { Nr = 10202, TextValue = "RENT Miete" }));
            Assert.True(texts.Update(new Text { Nr = 10203, TextValue = "TAXS Steuer" }));
            Assert.True(texts.Update(new Text { Nr = 10204, TextValue = "nicht im Block" }));

            // Block entries come back with the code before the first space cut away: "SALA Gehalt"
            // reads back as "Gehalt".
            Assert.Equal(new[] { "Gehalt", "Miete", "Steuer" }, texts.GetByNr(10200, 5000).Select(t => t.TextValue));
            // Number 10199 heads no block, so the list is empty.
            Assert.Empty(texts.GetByNr(10199));
            // KontoArt "" is expected to give the text of 12001 without its leading code. An
            // unknown KontoArt gives the fixed message exactly as spelled.
            Assert.Equal("Kontokorrent", texts.GetTextFromKontoArt(""));
            Assert.Equal("unkannte Kontoart", texts.GetTextFromKontoArt("7"));

            // Marking RENT in the ForbiddenPurpose file under section VWS removes it from the
            // allowed map.
            Get<IConfigurationService>().SetValue("RENT", "1", "VWS", ConfigFile.ForbiddenPurpose);
            var codes = Get<IPurposeCodeService>();
            Assert.Equal(new[] { "SALA", "TAXS" }, codes.GetAllowedPurposeCodesAsMap().Keys);
            // GetPurposeCode still returns RENT's full text, code included. An unknown code yields
            // text number 10999, although no such text was stored.
            Assert.Equal("RENT Miete", codes.GetPurposeCode("RENT").TextValue);
            Assert.Equal(10999, codes.GetPurposeCode("XXXX").Nr);
            // settings that cannot be read forbid no code
            Assert.Equal(new[] { "SALA", "RENT", "TAXS" }, new ProfiCash.Services.PurposeCodeService(texts, new UnreadableSettings()).ReadAllowedPurposeCodes().Select(c => c.KeyField));

            // A second Delete of the same number reports false.
            Assert.True(texts.Delete(texts.GetByPK(10204)));
            Assert.Null(texts.GetByPK(10204));
            Assert.False(texts.Delete(new Text { Nr = 10204 }));
        }

        [Fact]
        public void CustomerServices_SearchCustomers_AndKeepOrdersPositionsAndAccountsTogether()
        {
            var customers = Get<ICustomerService>();
            var accounts = Get<ICustomerAccountService>();
            var positions = Get<IPositionService>();
            Assert.True(customers.Update(new Customer { Alias = "MUELLER", Name = "Müller GmbH" }));
            Assert.True(customers.Update(new Customer { Alias = "MAIER", Name = "Maier KG" }));
            Assert.True(customers.Update(new Customer { Alias = "ZORN", Name = "Zorn" }));
            // GetNewByIban splits the German IBAN. After "DE89" come the eight digits 37040044,
            // taken as BLZ, and then 0532013000, read as the integer 532013000.
            var account = accounts.GetNewByIban("MUELLER", "DE89370400440532013000");
            Assert.Equal(37040044, account.BLZ);
            Assert.Equal(532013000, account.KtoNr);
            Assert.True(accounts.Update(account));
            // GetNew builds MAIER's account from account number 1234 and bank code 10010000.
            Assert.True(accounts.Update(accounts.GetNew("MAIER", 1234, 10010000)));
            // The position carries mandate reference M1 and its date; the payment order below
            // refers to it by these values.
            var mandate = new Position { Alias = "MUELLER", BLZ = 37040044, KtoNr = 532013000, IBAN = "DE89370400440532013000", Referenz = "M1", Datum = new DateTime(2024, 1, 2) };
            Assert.True(positions.Update(mandate));

            // The alias search matches by prefix and returns the results sorted. The name search
            // also matches by prefix, while the contains search ignores case ("gmbh" finds "Müller
            // GmbH").
            Assert.Equal(new[] { "MAIER", "MUELLER" }, customers.GetCustomersStartingWith("M", CustomerSearchType.Alias).Select(c => c.Alias));
            Assert.Equal(new[] { "Maier KG" }, customers.GetCustomersStartingWith("Mai", CustomerSearchType.Name).Select(c => c.Name));
            Assert.Equal(new[] { "MUELLER" }, customers.GetCustomersContaining("gmbh", CustomerSearchType.Name).Select(c => c.Alias));
            // An unknown alias maps to null instead of being dropped.
            Assert.Equal(new Dictionary<string, string> { ["ZORN"] = "Zorn", ["NONE"] = null }, customers.GetCustomerNames(new[] { "ZORN", "NONE" }));
            // The alias alone is not enough; the name must match too.
            Assert.Null(customers.GetFirstByAliasAndName("ZORN", "Zorn AG"));
            // MUELLER's account was saved with its IBAN, so a lookup with an empty IBAN finds
            // nothing.
            Assert.Null(accounts.GetByPK("MUELLER", 37040044, 532013000, ""));
            Assert.Equal(new[] { "M1" }, positions.GetPositionsByAliasAndAccount("MUELLER", 37040044, 532013000, "DE89370400440532013000").Select(p => p.Referenz));

            // an order of the payee's mandate keeps customer, account and mandate from being deleted
            Assert.True(customers.CanDelete("MUELLER"));
            // The order names MUELLER's bank data and mandate M1 with its date, which blocks
            // deleting the customer, the account and the mandate.
            Assert.True(Get<IPaymentOrderService>().Update(new PaymentOrder { LfdNr = 1, EAlias = "MUELLER", EBLZ = 37040044, EKtoNr = 532013000, EIBAN = "DE89370400440532013000", Ref_Mandat = "M1", Dat_Mandat = new DateTime(2024, 1, 2) }));
            Assert.False(customers.CanDelete("MUELLER"));
            Assert.False(accounts.CanDelete(account));
            Assert.False(positions.CanDelete(mandate));
            // MAIER's account, which no order uses, stays deletable.
            Assert.True(accounts.CanDelete(accounts.GetAccountsByAlias("MAIER").Single()));

            // With all three flags set, deleting MUELLER also removes its accounts and its
            // mandate, while MAIER's account remains.
            customers.DeleteCustomer(customers.GetByPK("MUELLER"), true, true, true);
            Assert.Null(customers.GetByPK("MUELLER"));
            Assert.Empty(accounts.GetAccountsByAlias("MUELLER"));
            Assert.Empty(positions.GetAll());
            Assert.Equal(new[] { "MAIER" }, accounts.GetAll().Select(a => a.Alias));
        }

        [Fact]
        public void OrderGroupNoteAndPurposeServices_KeepTheirEditorsLists()
        {
            var groups = Get<IOrderGroupService>();
            Assert.True(groups.Update(groups.GetNew(2, "Löhne")));
            Assert.True(groups.Update(groups.GetNew(1, "Mieten")));
            // The list starts with an entry "keine" that was never stored. The groups follow by
            // number: Mieten (1) before Löhne (2).
            Assert.Equal(new[] { "keine", "Mieten", "Löhne" }, groups.GetAllWithEmpty().Select(g => g.Name));
            Assert.Null(groups.GetByPK(3));
            Assert.True(groups.Delete(groups.GetByPK(1)));
            // Deleting group 1 again reports false.
            Assert.False(groups.Delete(groups.GetNew(1, "")));

            var notes = Get<INoteService>();
            // Notes are keyed by their text, and GetAll sorts them alphabetically.
            Assert.True(notes.Update(new Note { Info = "prüfen" }));
            Assert.True(notes.Update(new Note { Info = "erledigt" }));
            Assert.Equal(new[] { "erledigt", "prüfen" }, notes.GetAll().Select(n => n.Info));
            Assert.True(notes.Delete(notes.GetByPK("prüfen")));
            Assert.Null(notes.GetByPK("prüfen"));

            var purposes = Get<IPurposeService>();
            // Art 1 rows are end-to-end references and Art 0 rows are purposes. Each list holds
            // only its own kind, sorted by text.
            Assert.True(purposes.UpdateEnd2End(new Purpose { Art = 1, Zweck = "E2E-1" }));
            Assert.True(purposes.UpdatePurpose(new Purpose { Art = 0, Zweck = "Rechnung" }));
            Assert.True(purposes.UpdatePurpose(new Purpose { Art = 0, Zweck = "Abschlag" }));
            Assert.Equal(new[] { "Abschlag", "Rechnung" }, purposes.GetPurposes().Select(p => p.Zweck));
            Assert.Equal(new[] { "E2E-1" }, purposes.GetERefs().Select(p => p.Zweck));
            Assert.True(purposes.Delete(purposes.GetByPK(0, "Rechnung")));
            Assert.Null(purposes.GetByPK(0, "Rechnung"));
        }

        /// <summary>
        /// The save call sets the kind, not GetNew. Saving the same text twice under one kind keeps
        /// a single row, so two rows remain in all.
        /// </summary>
        [Fact]
        public void PurposeService_StoresNewTextsUnderTheKindTheyAreSavedAs()
        {
            var purposes = Get<IPurposeService>();
            Assert.True(purposes.UpdatePurpose(purposes.GetNew("Miete")));
            Assert.True(purposes.UpdatePurpose(purposes.GetNew("Miete")));
            Assert.True(purposes.UpdateEnd2End(purposes.GetNew("E2E-2")));
            Assert.True(purposes.UpdateEnd2End(purposes.GetNew("E2E-2")));
            Assert.Equal(new[] { "Miete" }, purposes.GetPurposes().Select(p => p.Zweck));
            Assert.Equal(new[] { "E2E-2" }, purposes.GetERefs().Select(p => p.Zweck));
            Assert.Equal(2, purposes.GetAll().Count());
        }

        [Fact]
        public void CategoryServices_StoreMainRowsWithSubcategories_AndGroupThem()
        {
            var categories = Get<ICategoryService>();
            // SaveNewCat refuses a pair that is already stored and an empty main category.
            Assert.True(categories.SaveNewCat("Kfz", "Tanken"));
            Assert.True(categories.SaveNewCat("Kfz", "Werkstatt"));
            Assert.True(categories.SaveNewCat("Büro", ""));
            Assert.False(categories.SaveNewCat("Kfz", "Tanken"));
            Assert.False(categories.SaveNewCat("", "Tanken"));

            Assert.Equal(new[] { "Büro", "Kfz" }, categories.GetCategories());
            // The subcategories include the empty one, which marks the main row. Kfz gets that row
            // although only subcategories were saved for it.
            Assert.Equal(new[] { "", "Tanken", "Werkstatt" }, categories.GetSubCategories("Kfz"));
            // GetAllWithChildren leaves the empty subcategory out of Children.
            Assert.Equal(new[] { "Büro:", "Kfz:Tanken,Werkstatt" }, categories.GetAllWithChildren().Select(c => c.Kategorie + ":" + string.Join(",", c.Children)));

            var grouped = Get<ICategoryAndSubcategoriesService>();
            // GetCats puts the given pair Neu/Eins first, although it was never saved, and follows
            // with the stored groups.
            Assert.Equal(new[] { "Neu:Eins", "Büro:", "Kfz:Tanken,Werkstatt" }, grouped.GetCats("Neu", "Eins").Select(c => c.Category + ":" + string.Join(",", c.Subcategories)));
            // Deleting the selected subcategory keeps the main row Kfz with its empty subcategory.
            Assert.True(grouped.Delete(new CategoryAndSubcategories { Category = "Kfz", SelectedSubcategory = "Tanken" }));
            Assert.Null(categories.GetByPK("Kfz", "Tanken"));
            Assert.NotNull(categories.GetByPK("Kfz", ""));
        }

        [Fact]
        public void CountryCurrencyAndExchangeRateServices_KeyByTheirCodes()
        {
            var countries = Get<ICountryService>();
            Assert.True(countries.Update(new Country { LanCode = 4, LanIso = "DE", LanBez = "Deutschland" }));
            Assert.True(countries.Update(new Country { LanCode = 1, LanIso = "FR", LanBez = "Frankreich" }));
            // Countries come back ordered by LanCode, FR (1) before DE (4). Rows with an empty
            // LanIso are filtered out before the comparison.
            Assert.Equal(new[] { "FR", "DE" }, countries.GetAll().Select(c => c.LanIso).Where(iso => iso != ""));
            Assert.Equal("Deutschland", countries.GetByPK(4).LanBez);
            Assert.Null(countries.GetByPK(5));
            Assert.True(countries.Delete(countries.GetByPK(1)));

            var currencies = Get<ICurrencyService>();
            Assert.True(currencies.Update(new Currency { WaehKz = "USD", WaehBez = "Dollar", WaehNk = 2 }));
            Assert.True(currencies.Update(new Currency { WaehKz = "CHF", WaehBez = "Franken", WaehNk = 2 }));
            // Currency codes come back sorted.
            Assert.Equal(new[] { "CHF", "USD" }, currencies.GetAllWaeKz());
            Assert.Null(currencies.GetByPK("EUR"));
            Assert.True(currencies.Delete(currencies.GetByPK("CHF")));
            Assert.False(currencies.Delete(new Currency { WaehKz = "CHF" }));

            var rates = Get<IExchangeRateService>();
            // Rates are keyed by currency alone, so the second USD rate replaces the first and
            // leaves one row with 1.09.
            Assert.True(rates.Update(new ExchangeRate { KurFremd = "USD", KurKurs = 1.08m, KurDatum = new DateTime(2024, 3, 1) }));
            Assert.True(rates.Update(new ExchangeRate { KurFremd = "USD", KurKurs = 1.09m, KurDatum = new DateTime(2024, 3, 2) }));
            Assert.Equal(1.09m, rates.GetByPK("USD").KurKurs);
            Assert.Single(rates.GetAll());
            Assert.Null(rates.GetByPK("JPY"));
        }

        [Fact]
        public void ConfigurationAndInternetOptionsServices_KeepProxySettingsInTheIniAndTheUser()
        {
            var config = Get<IConfigurationService>();
            // An unset setting reads as 0, and a value written with the default section and file
            // reads back.
            Assert.Equal(0, config.GetValue<int>("Provider"));
            config.SetValue("Tage", 14);
            Assert.Equal(14, config.GetValue<int>("Tage"));
            // A missing entry yields the caller's default until PutIntToEinstellIni writes it.
            Assert.Equal(5, config.GetIntFromEinstellIni("INI", "Fehlt", 5));
            config.PutIntToEinstellIni("INI", "Fehlt", 6);
            Assert.Equal(6, config.GetIntFromEinstellIni("INI", "Fehlt", 5));

            // The user row is created before the options are read and saved for company 1 and
            // Meier. With nothing saved, the provider reads as Keiner.
            Get<IUserService>().Update(new User { FrmNr = 1, UserValue = "Meier" });
            var options = Get<IInternetOptionsService>();
            Assert.Equal(InternetProvider.Keiner, options.Get(1, "Meier").Provider);
            var proxy = new InternetOptions { Provider = InternetProvider.Http_mit_Authentifizierung, Proxyadresse = "proxy", Proxyanschluss = "70000", Proxy_User = "pu", ProxyAuth = true };
            // Port 70000 is refused, with the error keyed by the field name Proxyanschluss. With
            // 8080 the same options save, and the provider, port and proxy user read back.
            Assert.False(options.Update(1, "Meier", proxy, out var errors));
            Assert.Equal(new[] { "Proxyanschluss" }, errors.Keys);
            proxy.Proxyanschluss = "8080";
            Assert.True(options.Update(1, "Meier", proxy, out _));

            var read = options.Get(1, "Meier");
            Assert.Equal(InternetProvider.Http_mit_Authentifizierung, read.Provider);
            Assert.Equal("8080", read.Proxyanschluss);
            Assert.Equal("pu", read.Proxy_User);
        }
    }
}
