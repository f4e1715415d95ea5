/*
 * Stores and migrates per-user menu permission rows in the table identified by ident, where each
 * row is keyed by user, a numeric art and a function id string, and the migration treats a row's
 * presence as the permission. Reads go through DatabaseConnector cursors and are mapped by
 * FromCursor. Writes go through Update, which rewrites a matching row or inserts a new one, and
 * through Delete. Two static tables link older numbering schemes to the new function Guids:
 * menuMapping turns legacy permission bits into Guids during migration, and legacyTagMapping turns
 * legacy menu tags into Guids for callers. PerformMigration reads profiles from the injected user
 * service and writes rows through ModifyPermission, which turns any failed write into an exception
 * that PerformMigration catches and reports as false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;

namespace ProfiCash.Services
{
    /// <summary>
    /// Registered under IMenurightsService through the IoCRegistration attribute; the constructor
    /// needs an IUserService, which supplies the profiles that PerformMigration walks.
    /// </summary>
    [IoCRegistration(typeof(IMenurightsService))]
    public class MenurightsService : Service, IMenurightsService
    {
        private IUserService userService;
        /// <summary>
        /// Table identifier passed to every OpenCursor and OpenTable call here and returned by
        /// Ident; record fields are addressed separately as 34000 (user), 34001 (art) and 34002
        /// (menue), as FromCursor and ToCursor show.
        /// </summary>
        protected int ident = 34000;

        public MenurightsService(IUserService userService)
        {
            this.userService = userService;
        }

        /// <summary>
        /// Returns every row whose user field equals userId and whose art field equals art. The
        /// filter runs as LINQ over a cursor on the whole table rather than through an index, so
        /// each row is read and compared. Where and Select run only when the caller enumerates the
        /// result. String == is ordinal, so a null userId matches only rows whose GetString(34000)
        /// returns null.
        /// </summary>
        public IEnumerable<IMenurights> GetByUserAndType(string userId, int art, CancellationToken cancelToken = default)
        {
            return DatabaseConnector.OpenCursor(ident, cancelToken)
                .Where(x => x.GetString(34000) == userId && x.GetInt(34001) == art)
                .Select(FromCursor);
        }

        // Map new function IDs to the legacy menu permission bits
        private static readonly Dictionary<Guid, int[]> menuMapping = new Dictionary<Guid, int[]>
        {
            // Bank
            { FunctionIDs.TransactionOverviewButton, new []{77} },
            { FunctionIDs.TransactionOverviewAllAccountsButton, new []{77} },
            { FunctionIDs.TransactionsSumPerDayButton, new []{143} },
            { FunctionIDs.TransactionsSumPerCategoryButton, new []{145} },
            { FunctionIDs.AccountBalancesButton, new []{138} },
            { FunctionIDs.ReservationItemsButton, new []{206} },
            { FunctionIDs.AccountPreviewButton, new []{146} },
            { FunctionIDs.ElectronicBankStatementsButton, new []{219} },
            { FunctionIDs.DepotinformationButton, new []{291} },
            { FunctionIDs.RebookingAdviceButton, new []{287} },
            { FunctionIDs.CashManagementButton, new []{289} },

            { FunctionIDs.CreatePaymentOrderButton, new []{59} },
            { FunctionIDs.EditPaymentOrderButton, new []{60} },
            { FunctionIDs.ShowDuePaymentOrdersButton, new []{69, 70} },
            { FunctionIDs.AppointedAndRecurringJobsButton, new []{199} },
            { FunctionIDs.CreateCalculatoryPaymentOrderButton, new []{63} },
            { FunctionIDs.EditCalculatoryPaymentOrderButton, new []{65} },
            { FunctionIDs.ManualAccountEntryButton, new []{66} },
            { FunctionIDs.CheckSubmissionButton, new []{67} },
            { FunctionIDs.ShowOrderHistoryButton, new []{61} },

            { FunctionIDs.CreateSepaFileButton, new []{73} },
            { FunctionIDs.RepeatSepaFileButton, new []{74} },
            { FunctionIDs.CancelSepaFileButton, new []{75} },
            { FunctionIDs.DeleteSepaFileButton, new []{76} },

            { FunctionIDs.MasterDataPayeesPayerButton, new []{95} },
            { FunctionIDs.MasterDataOrderGroupsButton, new []{101} },

            { FunctionIDs.CreateInternationalRegistrationFileButton, new []{247} },
            { FunctionIDs.OpenInternationalRegistrationPortalButton, new []{249} },
            { FunctionIDs.InternationalRegistrationDataButton, new []{250} },

            { FunctionIDs.MasterDataMandatesButton, new []{243} },
            { FunctionIDs.MasterDataCreditorIdentifierButton, new []{244} },
            { FunctionIDs.EditCategoriesButton, new []{103} },
            { FunctionIDs.EditNotesButton, new []{105} },
            { FunctionIDs.EditPurposesButton, new []{106} },
            { FunctionIDs.EditEndToEndButton, new []{252} },

            { FunctionIDs.CreateInternationalPaymentOrderButton, new []{257} },
            { FunctionIDs.EditInternationalPaymentOrderButton, new []{258} },
            { FunctionIDs.ShowDueInternationalPaymentOrdersButton, new []{261} },
            { FunctionIDs.ShowInternationalPaymentOrderHistoryButton, new []{259} },

            { FunctionIDs.DtazvFileCreateButton, new []{262} },
            { FunctionIDs.DtazvFileRepeatButton, new []{263} },
            { FunctionIDs.DtazvFileCancelButton, new []{265} },
            { FunctionIDs.DtazvFileDeleteButton, new []{266} },
            { FunctionIDs.ExternalDtazvFileShowButton, new []{267} },
            { FunctionIDs.ExternalDtazvFileImportButton, new []{268} },

            { FunctionIDs.InternationalPayeesButton, new []{269} },
            { FunctionIDs.InternationalOrderGroupsButton, new []{285} },

            // Communication
            { FunctionIDs.CreateHbciJobSendOrderGalleryItem, new []{79} },
            { FunctionIDs.CreateHbciJobSendForeignOrderGalleryItem, new []{283} },
            { FunctionIDs.CreateHbciJobGetTransactionsGalleryItem, new []{81} },
            { FunctionIDs.CreateHbciJobGetBankStatementsGalleryItem, new []{203} },
            { FunctionIDs.CreateHbciJobGetFinanceGroupDataGalleryItem, new []{234} },
            { FunctionIDs.CreateHbciJobGetExchangeRatesGalleryItem, new []{294} },
            { FunctionIDs.CreateHbciJobGetStatusProtocolGalleryItem, new []{217} },

            { FunctionIDs.CreateEbicsJobSendOrderGalleryItem, new []{82} },
            { FunctionIDs.CreateEbicsJobSendForeignOrderGalleryItem, new []{284} },
            { FunctionIDs.CreateEbicsJobGetTransactionsGalleryItem, new []{85} },
            { FunctionIDs.CreateHbciJobSendSepaXmlFileGalleryItem, new []{86} },
            { FunctionIDs.CreateHbciJobSendDtazvFileGalleryItem, new []{202} },
            { FunctionIDs.CreateEbicsJobSendSepaXmlFileGalleryItem, new []{87} },
            { FunctionIDs.CreateEbicsJobSendDtazvFileGalleryItem, new []{212} },
            { FunctionIDs.CreateEbicsJobSendReceiveFileGalleryItem, new []{89} },

            { FunctionIDs.SignJobHbciButton, new []{91} },
            { FunctionIDs.SignJobEbicsButton, new []{92} },
            { FunctionIDs.JobExecutionButton, new []{93} },

            { FunctionIDs.ReleaseFileEbicsVEUButton, new []{222} },
            { FunctionIDs.ReleaseFileHbciZVButton, new []{292} },

            { FunctionIDs.CreateEbicsJobSendPaymentRequestSepaXmlGalleryItem, new []{298} },
            { FunctionIDs.CreateEbicsJobSendPaymentRequestGalleryItem, new []{299} },
            { FunctionIDs.CreateEbicsJobGetPaymentRequestGalleryItem, new []{297} },
            { FunctionIDs.CreateEbicsJobGetPaymentRequestStatusGalleryItem, new []{296} },

            // Exchange
            { FunctionIDs.ImportExportDescriptionsButton, new []{26, 27, 28, 29, 31, 33, 34, 35, 36, 37} },
            { FunctionIDs.ImportJobsButton, new []{39} },
            { FunctionIDs.ImportCalculatoryJobsButton, new []{41} },
            { FunctionIDs.ImportPayeePayerButton, new []{42} },
            { FunctionIDs.ImportBanksButton, new []{43} },

            { FunctionIDs.ImportCamtSwiftButton, new []{9} },
            { FunctionIDs.ImportSepaJobsFromDtaFileButton, new []{241} },
            { FunctionIDs.ImportSepaXmlFileButton, new []{10} },

            { FunctionIDs.ExportJobsButton, new []{45} },
            { FunctionIDs.ExportCalculatoryJobsButton, new []{46} },
            { FunctionIDs.ExportPayeePayerButton, new []{47} },
            { FunctionIDs.ExportBanksButton, new []{49} },
            { FunctionIDs.ExportHistoryButton, new []{50} },
            { FunctionIDs.ExportTransactionVolumeAndBalanceButton, new []{51} },

            { FunctionIDs.ExportCamtFileButton, new []{254} },
            { FunctionIDs.ExportMt940FileButton, new []{52} },
            { FunctionIDs.ExportBankboyFileButton, new []{53} },
            { FunctionIDs.ExportSapFileButton, new []{196} },
            { FunctionIDs.ExportEurodataFileButton, new []{197} },
            { FunctionIDs.ExportSwissphoneFileButton, new []{235} },
            { FunctionIDs.ExportWilkenFileButton, new []{239} },
            { FunctionIDs.ExportDbaseFileButton, new []{204} },

            { FunctionIDs.ManageRejectableDebitsButton, new []{245} },
            { FunctionIDs.PrepaidHandyButton, new []{218} },
            { FunctionIDs.FinanceGroupDataButton, new []{253} },

            { FunctionIDs.ContactSupportButton, new []{54} },
            { FunctionIDs.RemoteAccessButton, new []{205} },

            // Reports
            { FunctionIDs.TransactionSumReportsAsList, new []{140} },
            { FunctionIDs.TransactionSumReportsAsStatementList, new []{141} },

            // Management
            { FunctionIDs.HbciAdministrationButton, new []{110} },
            { FunctionIDs.EbicsBpdManagementButton, new []{220} },
            { FunctionIDs.EbicsKeyManagementButton, new []{221} },
            { FunctionIDs.EditApplicantAccountsButton, new []{98} },

            { FunctionIDs.MassDeleteButton, new []{118, 274, 119, 121, 122, 134} },
            { FunctionIDs.MassChangeOrdersButton, new []{125} },
            { FunctionIDs.MassChangeCategoriesButton, new []{251} },
            { FunctionIDs.MassChangeTransactionVolumesCategoriesButton, new []{126} },
            { FunctionIDs.MassChangeIbanBicUpdateButton, new []{233} },
            { FunctionIDs.InternetOptionsButton, new []{157} },
            { FunctionIDs.AssignmentCriteriaButton, new []{107} },
            { FunctionIDs.EditBanksButton, new []{97} },
            { FunctionIDs.EditExchangeRateButton, new []{271} },
            { FunctionIDs.EditCurrenciesButton, new []{270} },
            { FunctionIDs.EditCountriesButton, new []{273} },

            { FunctionIDs.PrinterSettingsButton, new []{295} },
            { FunctionIDs.CreateDatabaseBackupButton, new []{12} },
            { FunctionIDs.RestoreDatabaseBackupButton, new []{13} },
            { FunctionIDs.ShowProtocolButton, new []{15} },
            { FunctionIDs.ShowEbicsProtocolButton, new []{17} },
            { FunctionIDs.ShowHbciProtocolButton, new []{18} },
            { FunctionIDs.RepeatPrintButton, new []{20} },
            { FunctionIDs.PrinterSetupBackstageButton, new []{22} },
            { FunctionIDs.ProgramUpdateBackstageButton, new []{23} },

            { FunctionIDs.ShowCompanyManagementButton, new []{108} },
            { FunctionIDs.DeleteCompanyButton, new []{4} },
            { FunctionIDs.ReorganizeCompanyButton, new []{5} },

            { FunctionIDs.ImportVrnwsDataButton, new []{213} },
            { FunctionIDs.ImportPciDataButton, new []{207} },

            { FunctionIDs.ManageUsersButton, new []{236} },
            { FunctionIDs.ManageFunctionProfilesButton, new []{237} },
            { FunctionIDs.ManageAccountProfilesButton, new []{238} },

            // Application
            { FunctionIDs.ApplicationInfoBackstageTab, new []{186} },
            { FunctionIDs.LicenseInfoBackstageButton, new []{186} },
            { FunctionIDs.LoggedInUsersBackstageButton, new []{186} },
        };

        /// <summary>
        /// Translates a legacy menu tag into the function Guids it maps to in legacyTagMapping; for
        /// example tag 1009 yields both transaction overview Guids and tag 1165 yields three
        /// backstage Guids.
        /// </summary>
        public IEnumerable<Guid> GetFunctionIdByLegacyMenuTag(int tag)
        {
            if(legacyTagMapping.ContainsKey(tag)) {
                return legacyTagMapping[tag];
            }

            // Any tag not in the table ends here, so callers always get a sequence they can
            // enumerate without a null check.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Legacy menu tag to function Guids. Several tags can share one Guid: 1121 and 1122 both
        /// map to ShowDuePaymentOrdersButton, ten tags map to ImportExportDescriptionsButton and
        /// six to MassDeleteButton. One tag can carry several Guids, such as 1009 with two and 1165
        /// with three. Keys must stay unique, because a duplicate key in a collection initializer
        /// makes Dictionary.Add throw during static initialization, and the class could then not be
        /// used at all.
        /// </summary>
        private static readonly Dictionary<int, Guid[]> legacyTagMapping = new Dictionary<int, Guid[]>
        {
            { 1009, new []{FunctionIDs.TransactionOverviewButton, FunctionIDs.TransactionOverviewAllAccountsButton} },
            { 1238, new []{FunctionIDs.TransactionsSumPerDayButton} },
            { 1284, new []{FunctionIDs.TransactionsSumPerCategoryButton} },
            { 1014, new []{FunctionIDs.AccountBalancesButton} },
            { 1333, new []{FunctionIDs.ReservationItemsButton} },
            { 1097, new []{FunctionIDs.AccountPreviewButton} },
            { 1347, new []{FunctionIDs.ElectronicBankStatementsButton} },
            { 1153, new []{FunctionIDs.DepotinformationButton} },
            { 1401, new []{FunctionIDs.RebookingAdviceButton} },
            { 1400, new []{FunctionIDs.CashManagementButton} },

            { 1257, new []{FunctionIDs.CreatePaymentOrderButton} },
            { 1258, new []{FunctionIDs.EditPaymentOrderButton} },
            { 1121, new []{FunctionIDs.ShowDuePaymentOrdersButton} },
            { 1122, new []{FunctionIDs.ShowDuePaymentOrdersButton} },
            { 1328, new []{FunctionIDs.AppointedAndRecurringJobsButton} },
            { 1261, new []{FunctionIDs.CreateCalculatoryPaymentOrderButton} },
            { 1262, new []{FunctionIDs.EditCalculatoryPaymentOrderButton} },
            { 1149, new []{FunctionIDs.ManualAccountEntryButton} },
            { 1273, new []{FunctionIDs.CheckSubmissionButton} },
            { 1019, new []{FunctionIDs.ShowOrderHistoryButton} },

            { 1039, new []{FunctionIDs.CreateSepaFileButton} },
            { 1040, new []{FunctionIDs.RepeatSepaFileButton} },
            { 1041, new []{FunctionIDs.CancelSepaFileButton} },
            { 1042, new []{FunctionIDs.DeleteSepaFileButton} },

            { 1004, new []{FunctionIDs.MasterDataPayeesPayerButton} },
            { 1022, new []{FunctionIDs.MasterDataOrderGroupsButton} },

            { 1369, new []{FunctionIDs.CreateInternationalRegistrationFileButton} },
            { 1370, new []{FunctionIDs.OpenInternationalRegistrationPortalButton} },
            { 1372, new []{FunctionIDs.InternationalRegistrationDataButton} },

            { 1302, new []{FunctionIDs.MasterDataMandatesButton} },
            { 1365, new []{FunctionIDs.MasterDataCreditorIdentifierButton} },
            { 1246, new []{FunctionIDs.EditCategoriesButton} },
            { 1247, new []{FunctionIDs.EditNotesButton} },
            { 1248, new []{FunctionIDs.EditPurposesButton} },
            { 1374, new []{FunctionIDs.EditEndToEndButton} },

            { 1053, new []{FunctionIDs.CreateInternationalPaymentOrderButton} },
            { 1055, new []{FunctionIDs.EditInternationalPaymentOrderButton} },
            { 1300, new []{FunctionIDs.ShowDueInternationalPaymentOrdersButton} },
            { 1081, new []{FunctionIDs.ShowInternationalPaymentOrderHistoryButton} },

            { 1378, new []{FunctionIDs.DtazvFileCreateButton} },
            { 1379, new []{FunctionIDs.DtazvFileRepeatButton} },
            { 1380, new []{FunctionIDs.DtazvFileCancelButton} },
            { 1381, new []{FunctionIDs.DtazvFileDeleteButton} },
            { 1383, new []{FunctionIDs.ExternalDtazvFileShowButton} },
            { 1384, new []{FunctionIDs.ExternalDtazvFileImportButton} },

            { 1385, new []{FunctionIDs.InternationalPayeesButton} },
            { 1340, new []{FunctionIDs.InternationalOrderGroupsButton} },

            { 1036, new []{FunctionIDs.CreateHbciJobSendOrderGalleryItem} },
            { 1398, new []{FunctionIDs.CreateHbciJobSendForeignOrderGalleryItem} },
            { 1035, new []{FunctionIDs.CreateHbciJobGetTransactionsGalleryItem} },
            { 1086, new []{FunctionIDs.CreateHbciJobGetBankStatementsGalleryItem} },
            { 1044, new []{FunctionIDs.CreateHbciJobGetFinanceGroupDataGalleryItem} },
            { 1343, new []{FunctionIDs.CreateHbciJobGetExchangeRatesGalleryItem} },
            { 1345, new []{FunctionIDs.CreateHbciJobGetStatusProtocolGalleryItem} },

            { 1029, new []{FunctionIDs.CreateEbicsJobSendOrderGalleryItem} },
            { 1399, new []{FunctionIDs.CreateEbicsJobSendForeignOrderGalleryItem} },
            { 1060, new []{FunctionIDs.CreateEbicsJobGetTransactionsGalleryItem} },
            { 1160, new []{FunctionIDs.CreateHbciJobSendSepaXmlFileGalleryItem} },
            { 1135, new []{FunctionIDs.CreateHbciJobSendDtazvFileGalleryItem} },
            { 1301, new []{FunctionIDs.CreateEbicsJobSendSepaXmlFileGalleryItem} },
            { 1341, new []{FunctionIDs.CreateEbicsJobSendDtazvFileGalleryItem} },
            { 1048, new []{FunctionIDs.CreateEbicsJobSendReceiveFileGalleryItem} },

            { 1405, new []{FunctionIDs.CreateEbicsJobSendPaymentRequestSepaXmlGalleryItem} },
            { 1406, new []{FunctionIDs.CreateEbicsJobSendPaymentRequestGalleryItem} },
            { 1404, new []{FunctionIDs.CreateEbicsJobGetPaymentRequestGalleryItem} },

            { 1070, new []{FunctionIDs.SignJobHbciButton} },
            { 1071, new []{FunctionIDs.SignJobEbicsButton} },
            { 1032, new []{FunctionIDs.JobExecutionButton} },

            { 1350, new []{FunctionIDs.ReleaseFileEbicsVEUButton} },
            { 1403, new []{FunctionIDs.ReleaseFileHbciZVButton} },

            { 1256, new []{FunctionIDs.ImportExportDescriptionsButton} },
            { 1096, new []{FunctionIDs.ImportExportDescriptionsButton} },
            { 1093, new []{FunctionIDs.ImportExportDescriptionsButton} },
            { 1095, new []{FunctionIDs.ImportExportDescriptionsButton} },
            { 1100, new []{FunctionIDs.ImportExportDescriptionsButton} },
            { 1098, new []{FunctionIDs.ImportExportDescriptionsButton} },
            { 1099, new []{FunctionIDs.ImportExportDescriptionsButton} },
            { 1101, new []{FunctionIDs.ImportExportDescriptionsButton} },
            { 1155, new []{FunctionIDs.ImportExportDescriptionsButton} },
            { 1154, new []{FunctionIDs.ImportExportDescriptionsButton} },

            { 1104, new []{FunctionIDs.ImportJobsButton} },
            { 1263, new []{FunctionIDs.ImportCalculatoryJobsButton} },
            { 1102, new []{FunctionIDs.ImportPayeePayerButton} },
            { 1103, new []{FunctionIDs.ImportBanksButton} },

            { 1073, new []{FunctionIDs.ImportCamtSwiftButton} },
            { 1362, new []{FunctionIDs.ImportSepaJobsFromDtaFileButton} },
            { 1078, new []{FunctionIDs.ImportSepaXmlFileButton} },

            { 1108, new []{FunctionIDs.ExportJobsButton} },
            { 1264, new []{FunctionIDs.ExportCalculatoryJobsButton} },
            { 1106, new []{FunctionIDs.ExportPayeePayerButton} },
            { 1107, new []{FunctionIDs.ExportBanksButton} },
            { 1105, new []{FunctionIDs.ExportHistoryButton} },
            { 1109, new []{FunctionIDs.ExportTransactionVolumeAndBalanceButton} },

            { 1376, new []{FunctionIDs.ExportCamtFileButton} },
            { 1245, new []{FunctionIDs.ExportMt940FileButton} },
            { 1274, new []{FunctionIDs.ExportBankboyFileButton} },
            { 1315, new []{FunctionIDs.ExportSapFileButton} },
            { 1325, new []{FunctionIDs.ExportEurodataFileButton} },
            { 1144, new []{FunctionIDs.ExportSwissphoneFileButton} },
            { 1360, new []{FunctionIDs.ExportWilkenFileButton} },
            { 1322, new []{FunctionIDs.ExportDbaseFileButton} },

            { 1366, new []{FunctionIDs.ManageRejectableDebitsButton} },
            { 1346, new []{FunctionIDs.PrepaidHandyButton} },
            { 1375, new []{FunctionIDs.FinanceGroupDataButton} },

            { 1083, new []{FunctionIDs.ContactSupportButton} },
            { 1334, new []{FunctionIDs.RemoteAccessButton} },

            { 1118, new []{FunctionIDs.TransactionSumReportsAsList} },
            { 1119, new []{FunctionIDs.TransactionSumReportsAsStatementList} },

            { 1287, new []{FunctionIDs.HbciAdministrationButton} },
            { 1348, new []{FunctionIDs.EbicsBpdManagementButton} },
            { 1349, new []{FunctionIDs.EbicsKeyManagementButton} },
            { 1016, new []{FunctionIDs.EditApplicantAccountsButton} },

            { 1065, new []{FunctionIDs.MassDeleteButton} },
            { 1390, new []{FunctionIDs.MassDeleteButton} },
            { 1066, new []{FunctionIDs.MassDeleteButton} },
            { 1067, new []{FunctionIDs.MassDeleteButton} },
            { 1113, new []{FunctionIDs.MassDeleteButton} },
            { 1080, new []{FunctionIDs.MassDeleteButton} },
            { 1254, new []{FunctionIDs.MassChangeOrdersButton} },
            { 1373, new []{FunctionIDs.MassChangeCategoriesButton} },
            { 1255, new []{FunctionIDs.MassChangeTransactionVolumesCategoriesButton} },
            { 1033, new []{FunctionIDs.MassChangeIbanBicUpdateButton} },
            { 1134, new []{FunctionIDs.InternetOptionsButton} },
            { 1218, new []{FunctionIDs.AssignmentCriteriaButton} },
            { 1003, new []{FunctionIDs.EditBanksButton} },
            { 1388, new []{FunctionIDs.EditExchangeRateButton} },
            { 1387, new []{FunctionIDs.EditCurrenciesButton} },
            { 1389, new []{FunctionIDs.EditCountriesButton} },

            { 1386, new []{FunctionIDs.PrinterSettingsButton} },
            { 1087, new []{FunctionIDs.CreateDatabaseBackupButton} },
            { 1088, new []{FunctionIDs.RestoreDatabaseBackupButton} },
            { 1043, new []{FunctionIDs.ShowProtocolButton} },
            { 1047, new []{FunctionIDs.ShowEbicsProtocolButton} },
            { 1298, new []{FunctionIDs.ShowHbciProtocolButton} },
            { 1074, new []{FunctionIDs.RepeatPrintButton} },
            { 1058, new []{FunctionIDs.PrinterSetupBackstageButton} },
            { 1195, new []{FunctionIDs.ProgramUpdateBackstageButton} },

            { 1024, new []{FunctionIDs.ShowCompanyManagementButton} },
            { 1063, new []{FunctionIDs.DeleteCompanyButton} },
            { 1068, new []{FunctionIDs.ReorganizeCompanyButton} },

            { 1342, new []{FunctionIDs.ImportVrnwsDataButton} },
            { 1336, new []{FunctionIDs.ImportPciDataButton} },

            { 1148, new []{FunctionIDs.ManageUsersButton} },
            { 1359, new []{FunctionIDs.ManageFunctionProfilesButton} },
            { 1361, new []{FunctionIDs.ManageAccountProfilesButton} },

            { 1165, new []{FunctionIDs.ApplicationInfoBackstageTab, FunctionIDs.LicenseInfoBackstageButton, FunctionIDs.LoggedInUsersBackstageButton} },
        };

        /// <summary>
        /// Runs one of two migrations over every user and menu profile, chosen by mode, and returns
        /// true when the loop finishes. Mode 0 grants function rows from each profile's legacy menu
        /// bit array. Mode 1 grants the two transaction sum report functions to profiles that
        /// already hold either transaction overview function. Any other mode walks the profiles
        /// without writing and still returns true. Rows written before an exception are not undone
        /// by this method.
        /// </summary>
        public bool PerformMigration(int mode)
        {
            // Profiles of type User and of type Menu are both migrated; Concat is lazy, so the
            // combined sequence is only enumerated inside the try block.
            var profiles = userService.GetProfiles(ProfileType.User);
            var admins = userService.GetProfiles(ProfileType.Menu);
            var allProfiles = profiles.Concat(admins);

            // Only the User-type list is checked: when it is empty the method returns false and
            // writes nothing, even if Menu-type profiles exist.
            if(!profiles.Any()) {
                // no profiles loaded, no migration needed
                return false;
            }

            try {
                // Do the migration
                foreach(var user in allProfiles) {
                    // The profile whose UserValue is exactly "master" is never migrated; the
                    // comparison is case-sensitive.
                    if(user.UserValue == "master") {
                        continue;
                    }

                    // Mode 0 handles only profiles whose User_Art is non-empty, or whose Profil_M
                    // is null or empty. A profile with an empty User_Art and a non-empty Profil_M
                    // is skipped and gets no rows, not even ResetDefaultsButton.
                    if(mode == 0) {
                        // migrate old menu permissions to new ones, only migrate certain new ones.
                        if(!string.IsNullOrEmpty(user.User_Art) || string.IsNullOrEmpty(user.Profil_M)) {

                            // BitArray numbers bits from the least significant bit of the first
                            // byte, so index n is bit n % 8 of byte n / 8; bit 77, for example, is
                            // bit 5 of byte 9 (9 * 8 + 5). The highest index in menuMapping is
                            // 299, so MenuBytes needs at least 38 bytes for the loop to finish. A
                            // lower index makes the indexer throw ArgumentOutOfRangeException,
                            // which the outer catch turns into false. A null MenuBytes makes the
                            // constructor throw ArgumentNullException.
                            var permissionBits = new BitArray(user.MenuBytes);

                            // Each menuMapping entry is tested against the bits, and its Guid is
                            // granted when all of its listed bits are set. MassDeleteButton, for
                            // example, needs bits 118, 274, 119, 121, 122 and 134 all set. Some
                            // bits appear under several Guids (77 under both transaction overview
                            // buttons, 186 under three backstage entries), so one legacy bit can
                            // produce several rows. Nothing is revoked here; an entry whose bits
                            // fail is just skipped.
                            foreach(var mapping in menuMapping) {
                                var anyPermission = false;

                                // These two Guids need only one of their bits instead of all:
                                // ShowDuePaymentOrdersButton is granted with bit 69 or bit 70, and
                                // ImportExportDescriptionsButton with any of its ten bits.
                                if(mapping.Key == FunctionIDs.ShowDuePaymentOrdersButton ||
                                   mapping.Key == FunctionIDs.ImportExportDescriptionsButton) {
                                    anyPermission = mapping.Value.Any(x => permissionBits[x]);
                                } else {
                                    anyPermission = mapping.Value.All(x => permissionBits[x]);
                                }

                                if(anyPermission) {
                                    ModifyPermission(user, mapping.Key, true);
                                }
                            }

                            // ResetDefaultsButton is granted to every profile that passes the mode
                            // 0 filter, whatever its bits are, after the mapped Guids.
                            ModifyPermission(user, FunctionIDs.ResetDefaultsButton, true);
                        }
                    } else if(mode == 1) {
                        // changed how the user data transaction sum lists are stored. This has to be migrated.
                        var art = user.User_Art == "M" ? AccessType.Profile : AccessType.UserDefinition;

                        // Mode 1 looks rows up under AccessType.Profile when User_Art is "M" and
                        // under AccessType.UserDefinition otherwise. GetByPK finds rows written by
                        // ModifyPermission only if those enum values equal the 1 and 0 it stores.
                        // The menue key is the Guid's ToString() form, the same form
                        // ModifyPermission writes, so both sides must keep using it. A profile
                        // with neither overview row gets nothing.
                        if(GetByPK(user.UserValue, (int)art, FunctionIDs.TransactionOverviewButton.ToString()) != null ||
                           GetByPK(user.UserValue, (int)art, FunctionIDs.TransactionOverviewAllAccountsButton.ToString()) != null) {
                            ModifyPermission(user, FunctionIDs.TransactionSumReportsAsList, true);
                            ModifyPermission(user, FunctionIDs.TransactionSumReportsAsStatementList, true);
                        }

                    }
                }

                // Reached only when every lookup and write in the loop succeeded.
                return true;
            } catch(Exception) {
                // Every exception type is caught, so callers see only false and cannot tell a
                // failed write from a failed bit lookup.
                return false;
            }
        }

        /// <summary>
        /// Writes (create true) or removes (create false) the single row for this profile and
        /// function, keyed by user, art and the Guid's ToString() form. Update rewrites a matching
        /// row or inserts one, so granting twice, or rerunning a migration, leaves one row. A false
        /// result from Update or Delete becomes a bare Exception, which is how PerformMigration
        /// detects failure. Delete also returns false when no row matches, so removing an absent
        /// permission throws.
        /// </summary>
        private void ModifyPermission(IUser user, Guid functionID, bool create)
        {
            var data = Create();
            // The numeric Art for "M" must stay equal to (int)AccessType.Profile so that GetByPK in
            // mode 1 finds these rows.
            data.Art = user.User_Art == "M" ? 1 : 0;
            data.User = user.UserValue;
            data.Menue = functionID.ToString();
            var success = false;

            if(create) {
                success = Update(data);
            } else {
                success = Delete(data);
            }

            if(!success) {
                throw new Exception();
            }
        }

        #region Auto Generated

        /// <summary>
        /// Returns the same table identifier that every query in this class uses.
        /// </summary>
        public int Ident
        {
            get { return ident; }
        }

        /// <summary>
        /// Maps every row of the table through FromCursor, with no filter and in whatever order the
        /// cursor yields them.
        /// </summary>
        public IEnumerable<IMenurights> GetAll(CancellationToken cancelToken = default)
        {
            return DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);
        }

        /// <summary>
        /// Looks up one row by the full key through index 1, with an equality match on user, art
        /// and menue. SingleOrDefault returns null when nothing matches and throws
        /// InvalidOperationException if more than one row comes back. PerformMigration treats the
        /// null result as the permission being absent. No cancellation token is passed in, so the
        /// lookup cannot be cancelled.
        /// </summary>
        public IMenurights GetByPK(
            string user,
            int art,
            string menue)
        {
            return DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxMen1(user, art, menue), QueryOperator.Equal, default(CancellationToken))
                        .Select(FromCursor)
                        .SingleOrDefault();
        }

        /// <summary>
        /// Deletes the first row the key lookup yields and returns the cursor's own result; the
        /// return inside the loop means at most one row is touched. With no matching row the loop
        /// body never runs and the result is false.
        /// </summary>
        public bool Delete(IMenurights data)
        {
            foreach(var cursor in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxMen1(data.User, data.Art, data.Menue), QueryOperator.Equal, default(CancellationToken))) {
                return cursor.Delete();
            }

            return false;
        }

        /// <summary>
        /// Upsert keyed on user, art and menue. If a row matches, its fields are rewritten from
        /// data and saved; since ToCursor writes only those key fields, the row keeps the same
        /// values. Otherwise a new record is written through a fresh cursor on the table.
        /// </summary>
        public bool Update(IMenurights data)
        {
            foreach(var cursor in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxMen1(data.User, data.Art, data.Menue), QueryOperator.Equal, default(CancellationToken))) {
                ToCursor(cursor, data);
                return cursor.Update();
            }

            // Reached only when no row matched. When DatabaseConnector.Get returns null,
            // database?.OpenTable gives null, and a using over null is allowed, so that case ends
            // at the null check with false instead of throwing.
            using (var database = DatabaseConnector.Get())
            using (var table = database?.OpenTable(ident)) {
                if(table == null) { return false; }

                // Insert path: the three fields from data are set after Top(0) and Clear on a
                // cursor for index 1, and Update stores them and returns the cursor's result.
                var cursor = table.OpenCursor(1);
                cursor.Top(0);
                cursor.Clear();
                ToCursor(cursor, data);
                return cursor.Update();
            }
        }

        #region Index Declarations

        /// <summary>
        /// Key over user, art and menue (fields 34000, 34001, 34002) for index number 0;
        /// StoreValues receives the values in the same order as the field list.
        /// </summary>
        public class IdxMen0 : Index
        {
            public IdxMen0 (
                string user,
                int art,
                string menue) : base(0, new [] { 34000, 34001, 34002 })
            {
                StoreValues(new object[] { user, art, menue });
            }
        }

        /// <summary>
        /// Same three fields as IdxMen0 but on index number 1, which is the index GetByPK, Delete
        /// and Update query with.
        /// </summary>
        public class IdxMen1 : Index
        {
            public IdxMen1 (
                string user,
                int art,
                string menue) : base(1, new [] { 34000, 34001, 34002 })
            {
                StoreValues(new object[] { user, art, menue });
            }
        }
        #endregion

        /// <summary>
        /// Returns an empty Menurights for the caller to fill; nothing is stored until it is passed
        /// to Update.
        /// </summary>
        public IMenurights Create()
        {
            return new Menurights();
        }

        /// <summary>
        /// Builds a Menurights from the cursor's current record: field 34000 becomes User, 34001
        /// Art and 34002 Menue. ToCursor writes the same three fields, so the two must change
        /// together.
        /// </summary>
        public IMenurights FromCursor(ICursor c)
        {
            return new Menurights() {
                User = c.GetString(34000),
                Art = c.GetInt(34001),
                Menue = c.GetString(34002)
            };
        }

        /// <summary>
        /// Copies User, Art and Menue into the cursor's current record without saving; the Update
        /// call in the caller's path saves it.
        /// </summary>
        private void ToCursor(ICursor c, IMenurights from)
        {
            c.SetString(34000, from.User);
            c.SetInt(34001, from.Art);
            c.SetString(34002, from.Menue);
        }
        #endregion
    }
}
