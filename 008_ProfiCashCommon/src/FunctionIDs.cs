/*
 * Holds a fixed registry of Guid identifiers, one per named entry, plus one list that gathers them
 * all. The static constructor runs in three steps. It creates the empty All list, parses each
 * literal into its static readonly field, and only once every field is set uses reflection to copy
 * the value of each public static field into All. Callers either read single identifiers through
 * the fields or enumerate All. Both views come from the same one-time type initialization, so they
 * agree as long as every identifier field stays public, static and of type Guid.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ProfiCash.Common
{
	/// <summary>
	/// A static class has no instances, so every member is reached through the type name. The first
	/// use of any member runs the static constructor once, before that member is returned.
	/// </summary>
	public static class FunctionIDs
	{
		/// <summary>
		/// Each identifier field is static readonly with no initializer, so only the static
		/// constructor can set it. Until that assignment runs, the field holds its default value,
		/// which is why the reflection step must come after every assignment.
		/// </summary>
		public static readonly Guid StandardCategory;

		/// <summary>
		/// Fields are declared in the same order as they are assigned in the static constructor, so
		/// a new entry can be added at the matching spot in both lists. The order has no effect on
		/// the values themselves or on the contents of All.
		/// </summary>
		public static readonly Guid AccountInfoPage;

		public static readonly Guid AccountInfoPageGroup;

		public static readonly Guid TransactionOverviewButton;

		public static readonly Guid TransactionOverviewAllAccountsButton;

		public static readonly Guid AccountBalancesButton;

		public static readonly Guid ReservationItemsButton;

		public static readonly Guid AccountPreviewButton;

		public static readonly Guid ElectronicBankStatementsButton;

		public static readonly Guid TransactionSumsSubItem;

		public static readonly Guid TransactionsSumPerDayButton;

		public static readonly Guid TransactionsSumPerCategoryButton;

		public static readonly Guid DepotinformationPageGroup;

		public static readonly Guid DepotinformationButton;

		public static readonly Guid CashManagementPageGroup;

		public static readonly Guid RebookingAdviceButton;

		public static readonly Guid CashManagementButton;

		public static readonly Guid DataTransferPage;

		public static readonly Guid JobsPageGroup;

		public static readonly Guid CreateJobGallery;

		public static readonly Guid HbciJobGalleryItemGroup;

		public static readonly Guid CreateHbciJobSendOrderGalleryItem;

		public static readonly Guid CreateHbciJobSendForeignOrderGalleryItem;

		public static readonly Guid CreateHbciJobGetTransactionsGalleryItem;

		public static readonly Guid CreateHbciJobGetBankStatementsGalleryItem;

		public static readonly Guid CreateHbciJobGetFinanceGroupDataGalleryItem;

		public static readonly Guid CreateHbciJobGetExchangeRatesGalleryItem;

		public static readonly Guid CreateHbciJobGetStatusProtocolGalleryItem;

		public static readonly Guid CreateHbciExternalFileJobGalleryItemGroup;

		public static readonly Guid CreateHbciJobSendSepaXmlFileGalleryItem;

		public static readonly Guid CreateHbciJobSendDtazvFileGalleryItem;

		public static readonly Guid CreateEbicsJobGalleryItemGroup;

		public static readonly Guid CreateEbicsJobSendOrderGalleryItem;

		public static readonly Guid CreateEbicsJobSendForeignOrderGalleryItem;

		public static readonly Guid CreateEbicsJobGetTransactionsGalleryItem;

		public static readonly Guid CreateEbicsExternalFileJobGalleryItemGroup;

		public static readonly Guid CreateEbicsJobSendSepaXmlFileGalleryItem;

		public static readonly Guid CreateEbicsJobSendDtazvFileGalleryItem;

		public static readonly Guid CreateEbicsJobSendReceiveFileGalleryItem;

		public static readonly Guid CreateEbicsJobGetPaymentRequestGalleryItem;

		public static readonly Guid CreateEbicsJobSendPaymentRequestSepaXmlGalleryItem;

		public static readonly Guid CreateEbicsJobSendPaymentRequestGalleryItem;

		public static readonly Guid CreateEbicsJobGetPaymentRequestStatusGalleryItem;

		public static readonly Guid CreateEbicsJobGetVOPStatusReport;

		public static readonly Guid SignJobSubItem;

		public static readonly Guid SignJobHbciButton;

		public static readonly Guid SignJobEbicsButton;

		public static readonly Guid DataTransferPageGroup;

		/// <summary>
		/// Its value differs from the EditExchangeRateButton value only in the first group of hex
		/// digits; see that assignment.
		/// </summary>
		public static readonly Guid JobExecutionButton;

		public static readonly Guid ReleaseFilePageGroup;

		public static readonly Guid ReleaseFileSubItem;

		public static readonly Guid ReleaseFileHbciZVButton;

		public static readonly Guid ReleaseFileEbicsVEUButton;

		public static readonly Guid ImportExportPageGroup;

		public static readonly Guid ImportExportDescriptionsButton;

		public static readonly Guid ExecuteImportSubItem;

		public static readonly Guid ImportJobsButton;

		public static readonly Guid ImportCalculatoryJobsButton;

		public static readonly Guid ImportPayeePayerButton;

		public static readonly Guid ImportBanksButton;

		public static readonly Guid ImportCamtSwiftButton;

		public static readonly Guid ImportSepaJobsFromDtaFileButton;

		public static readonly Guid ImportSepaXmlFileButton;

		public static readonly Guid ExecuteExportSubItem;

		public static readonly Guid ExportJobsButton;

		public static readonly Guid ExportCalculatoryJobsButton;

		public static readonly Guid ExportPayeePayerButton;

		public static readonly Guid ExportBanksButton;

		public static readonly Guid ExportHistoryButton;

		public static readonly Guid ExportTransactionVolumeAndBalanceButton;

		public static readonly Guid ExportCamtFileButton;

		public static readonly Guid ExportMt940FileButton;

		public static readonly Guid ExportBankboyFileButton;

		public static readonly Guid ExportSapFileButton;

		public static readonly Guid ExportEurodataFileButton;

		public static readonly Guid ExportSwissphoneFileButton;

		public static readonly Guid ExportWilkenFileButton;

		public static readonly Guid ExportDbaseFileButton;

		public static readonly Guid MiscellaneousJobsPageGroup;

		public static readonly Guid ManageRejectableDebitsButton;

		public static readonly Guid PrepaidHandyButton;

		public static readonly Guid FinanceGroupDataButton;

		public static readonly Guid InternationalPaymentOrderPage;

		public static readonly Guid InternationalPaymentOrdersPageGroup;

		public static readonly Guid CreateInternationalPaymentOrderButton;

		public static readonly Guid EditInternationalPaymentOrderButton;

		public static readonly Guid ShowDueInternationalPaymentOrdersButton;

		public static readonly Guid ShowInternationalPaymentOrderHistoryButton;

		public static readonly Guid DtazvFilePageGroup;

		public static readonly Guid DtazvFileCreateButton;

		public static readonly Guid DtazvFileRepeatButton;

		public static readonly Guid DtazvFileCancelButton;

		public static readonly Guid DtazvFileDeleteButton;

		public static readonly Guid ExternalDtazvFileSubItem;

		public static readonly Guid ExternalDtazvFileImportButton;

		public static readonly Guid ExternalDtazvFileShowButton;

		public static readonly Guid InternationalMasterDataPageGroup;

		public static readonly Guid InternationalPayeesButton;

		public static readonly Guid InternationalOrderGroupsButton;

		public static readonly Guid PaymentOrderPage;

		public static readonly Guid PaymentOrdersPageGroup;

		public static readonly Guid RequestToPayPageGroup;

		public static readonly Guid CreatePaymentOrderButton;

		/// <summary>
		/// Its value differs from the RequestToPayButton value only in the final hex digit; see
		/// that assignment.
		/// </summary>
		public static readonly Guid EditPaymentOrderButton;

		public static readonly Guid RequestToPayButton;

		public static readonly Guid ShowRequestToPayOrdersButton;

		public static readonly Guid ShowRequestToPayOrdersHistoryButton;

		public static readonly Guid ShowRequestToPayOrdersStatusButton;

		public static readonly Guid ShowRequestToPayRequestsButton;

		public static readonly Guid ShowDuePaymentOrdersButton;

		public static readonly Guid AppointedAndRecurringJobsButton;

		public static readonly Guid ManualAccountEntryButton;

		public static readonly Guid CheckSubmissionButton;

		public static readonly Guid ShowOrderHistoryButton;

		public static readonly Guid CalculatoryPaymentOrdersSubItem;

		public static readonly Guid CreateCalculatoryPaymentOrderButton;

		public static readonly Guid EditCalculatoryPaymentOrderButton;

		public static readonly Guid SepaFilePageGroup;

		public static readonly Guid CreateSepaFileButton;

		public static readonly Guid RepeatSepaFileButton;

		public static readonly Guid CancelSepaFileButton;

		public static readonly Guid DeleteSepaFileButton;

		public static readonly Guid PaymentOrderMasterDataPageGroup;

		public static readonly Guid MasterDataPayeesPayerButton;

		public static readonly Guid MasterDataOrderGroupsButton;

		public static readonly Guid MasterDataMandatesButton;

		public static readonly Guid MasterDataCreditorIdentifierButton;

		public static readonly Guid InternationalRegistrationSubItem;

		public static readonly Guid CreateInternationalRegistrationFileButton;

		public static readonly Guid OpenInternationalRegistrationPortalButton;

		public static readonly Guid InternationalRegistrationDataButton;

		public static readonly Guid PaymentOrderPresetsSubItem;

		public static readonly Guid EditCategoriesButton;

		public static readonly Guid EditNotesButton;

		public static readonly Guid EditPurposesButton;

		public static readonly Guid EditEndToEndButton;

		public static readonly Guid SettingsPage;

		public static readonly Guid BankAccessPageGroup;

		public static readonly Guid HbciAdministrationButton;

		public static readonly Guid EbicsBpdManagementButton;

		public static readonly Guid EbicsKeyManagementButton;

		public static readonly Guid ApplicantAccountGroup;

		public static readonly Guid EditApplicantAccountsButton;

		public static readonly Guid ManageMassDataPageGroup;

		public static readonly Guid MassDeleteButton;

		public static readonly Guid MassChangesSubItem;

		public static readonly Guid MassChangeOrdersButton;

		public static readonly Guid MassChangeCategoriesButton;

		public static readonly Guid MassChangeTransactionVolumesCategoriesButton;

		public static readonly Guid MassChangeIbanBicUpdateButton;

		public static readonly Guid MiscellaneousSettingsPageGroup;

		public static readonly Guid InternetOptionsButton;

		public static readonly Guid ResetDefaultsButton;

		public static readonly Guid AssignmentCriteriaButton;

		public static readonly Guid AdditionalDataSubItem;

		public static readonly Guid EditBanksButton;

		public static readonly Guid EditExchangeRateButton;

		public static readonly Guid EditCurrenciesButton;

		public static readonly Guid EditCountriesButton;

		public static readonly Guid PrinterSettingsButton;

		public static readonly Guid ServicePage;

		public static readonly Guid BankServicesPageGroup;

		public static readonly Guid ContactSupportButton;

		public static readonly Guid RemoteAccessButton;

		public static readonly Guid ReportsPageGroup;

		public static readonly Guid TransactionSumReportsSubItem;

		public static readonly Guid TransactionSumReportsAsList;

		public static readonly Guid TransactionSumReportsAsStatementList;

		/// <summary>
		/// This entry is a plain public static Guid like every other field, so the reflection loop
		/// includes it in All. Code that enumerates All receives it alongside the other
		/// identifiers.
		/// </summary>
		public static readonly Guid Separator;

		public static readonly Guid BackupBackstageTab;

		public static readonly Guid ProtocolsBackstageTab;

		public static readonly Guid PrinterSetupBackstageButton;

		public static readonly Guid ProgramUpdateBackstageButton;

		public static readonly Guid WindowsBackstageTab;

		public static readonly Guid AdministrationBackstageTab;

		public static readonly Guid LicenseInfoBackstageButton;

		public static readonly Guid LoggedInUsersBackstageButton;

		public static readonly Guid ApplicationInfoBackstageTab;

		public static readonly Guid CreateDatabaseBackupButton;

		public static readonly Guid RestoreDatabaseBackupButton;

		public static readonly Guid ShowProtocolButton;

		public static readonly Guid ShowEbicsProtocolButton;

		public static readonly Guid ShowHbciProtocolButton;

		public static readonly Guid RepeatPrintButton;

		public static readonly Guid ShowCompanyManagementButton;

		public static readonly Guid DeleteCompanyButton;

		public static readonly Guid ReorganizeCompanyButton;

		public static readonly Guid ImportVrnwsDataButton;

		public static readonly Guid ImportPciDataButton;

		public static readonly Guid ManageUsersButton;

		public static readonly Guid ManageFunctionProfilesButton;

		public static readonly Guid ManageAccountProfilesButton;

		/// <summary>
		/// Last identifier declared. A field added after it must also be assigned before the
		/// reflection loop at the end of the static constructor, otherwise All captures its
		/// unassigned value.
		/// </summary>
		public static readonly Guid MaintenanceModeButton;

		/// <summary>
		/// Filled only by the static constructor, with the value of every public static field of
		/// this type. Its own backing storage is private, so the public-only reflection query does
		/// not pick up the list itself. With the fields declared above, it ends up holding 193
		/// entries. The list keeps duplicates, so two fields sharing a value would appear twice.
		/// Reflection promises no field order, so treat All as a collection of values rather than
		/// rely on index positions.
		/// </summary>
		public static List<Guid> All { get; }

		/// <summary>
		/// Runs once, before the first access to any member, in an order that must be kept: create
		/// All, assign every field, then reflect. Reflection reads the live field values, so moving
		/// the loop above any assignment would put that field's unassigned value into All. If any
		/// literal is malformed, new Guid(string) throws FormatException. That fails the whole type
		/// initialization, and every later use of the class then throws
		/// TypeInitializationException.
		/// </summary>
		static FunctionIDs()
		{
			// Created first so that the loop at the end has a list to add to; without it, the
			// first Add would throw NullReferenceException.
			All = new List<Guid>();
			// Each literal uses the hyphenated 8-4-4-4-12 hex form that the Guid(string)
			// constructor parses. A literal edited into a shape the parser rejects fails here,
			// during type initialization, rather than where the identifier is used.
			StandardCategory = new Guid("940665a9-9f26-4eac-b373-218659455af9");
			AccountInfoPage = new Guid("8a4257fd-c11b-41c7-a104-be8ae236a830");
			AccountInfoPageGroup = new Guid("e0a6fc4e-2414-4017-b72f-aa0bc5849504");
			TransactionOverviewButton = new Guid("a1c1cba7-eb36-4976-9e77-99d7b7977678");
			TransactionOverviewAllAccountsButton = new Guid("e898a815-7ad0-4a25-bae5-a61535ce7f94");
			AccountBalancesButton = new Guid("9fe6c4ef-2012-4a0c-addb-156535caf34a");
			ReservationItemsButton = new Guid("4ea34f5e-428d-402f-9c29-624baac71c43");
			AccountPreviewButton = new Guid("fcad0c66-d486-4d81-8605-3e5aa73f4dec");
			ElectronicBankStatementsButton = new Guid("6d885d39-8fd7-4082-b4e8-53e978696a4b");
			TransactionSumsSubItem = new Guid("26085eba-b4e4-4f70-9825-64c7a614092a");
			TransactionsSumPerDayButton = new Guid("e5189941-4137-4c1a-a1ba-e75ca5e1e01d");
			TransactionsSumPerCategoryButton = new Guid("abdfe955-2393-4a6c-8af0-c9e38c42f20b");
			DepotinformationPageGroup = new Guid("ddcded3d-cd30-40f3-90f9-c43318f383b5");
			DepotinformationButton = new Guid("20920783-ed15-4c53-8af6-9be9d9bb26de");
			CashManagementPageGroup = new Guid("03f0a0ac-1ffc-4203-98bf-85b2fea39fa2");
			RebookingAdviceButton = new Guid("f623d505-7884-4d99-aca5-4b53a4c330e4");
			CashManagementButton = new Guid("3b252e2d-78d3-4860-ad91-4db7ad5666e3");
			DataTransferPage = new Guid("5c07c961-7d87-4632-be7d-f00e116e6316");
			JobsPageGroup = new Guid("7a8e18a5-df38-49c8-bc1e-df4d428d7e61");
			CreateJobGallery = new Guid("8c18e803-99af-44a6-a50c-84769ce7ee2d");
			HbciJobGalleryItemGroup = new Guid("f08e41fd-a229-4a97-8509-e9457391c438");
			CreateHbciJobSendOrderGalleryItem = new Guid("6cc167a7-0741-4174-87a0-20399c0f54c2");
			CreateHbciJobSendForeignOrderGalleryItem = new Guid("67a7151b-df17-4a76-9211-ff6a7b7c3e6c");
			CreateHbciJobGetTransactionsGalleryItem = new Guid("1e3aceb7-41c9-4b78-80a0-92eee8a6da01");
			CreateHbciJobGetBankStatementsGalleryItem = new Guid("0322510e-a7a0-45bc-be30-e875051c7c0e");
			CreateHbciJobGetFinanceGroupDataGalleryItem = new Guid("c8d7498f-f12e-45e2-ad1d-7e2f430122fd");
			CreateHbciJobGetExchangeRatesGalleryItem = new Guid("15f9076c-af9b-457b-8b9a-eb1fb46f8c2d");
			CreateHbciJobGetStatusProtocolGalleryItem = new Guid("7839464a-7277-4d04-8718-c5751601bd3f");
			CreateHbciExternalFileJobGalleryItemGroup = new Guid("ef319157-50e8-4b01-a23d-deedacb3f148");
			CreateHbciJobSendSepaXmlFileGalleryItem = new Guid("ba358c70-7114-4b43-8535-3aab6f9d6032");
			CreateHbciJobSendDtazvFileGalleryItem = new Guid("4fb5a3fc-5a31-48c5-a823-b97f80b3538d");
			CreateEbicsJobGalleryItemGroup = new Guid("a6c37f19-0e34-40e7-9021-790eab83fd78");
			CreateEbicsJobSendOrderGalleryItem = new Guid("287d2773-c825-4cc9-b34d-d0856ad0f9f6");
			CreateEbicsJobSendForeignOrderGalleryItem = new Guid("98b5be0c-6ca4-460a-8be8-2ba5b08f2b3e");
			CreateEbicsJobGetTransactionsGalleryItem = new Guid("80424727-7ff5-4480-84be-9b6f7156a7bb");
			CreateEbicsExternalFileJobGalleryItemGroup = new Guid("9ebe38dc-8d8d-428e-81bc-7eb583c83e93");
			CreateEbicsJobSendSepaXmlFileGalleryItem = new Guid("eb5105fc-9c46-4a2b-99e5-f32e94b63eaa");
			CreateEbicsJobSendDtazvFileGalleryItem = new Guid("47dee146-1e28-45e8-b170-63b8ed8b8eb4");
			CreateEbicsJobSendReceiveFileGalleryItem = new Guid("3e09586d-5903-4fcd-aa35-6e734d403e57");
			CreateEbicsJobGetPaymentRequestGalleryItem = new Guid("503287b4-4699-4574-a0e7-02423aa52136");
			CreateEbicsJobSendPaymentRequestSepaXmlGalleryItem = new Guid("f33eca62-9018-481b-8a8c-4451bc3a4d3b");
			CreateEbicsJobSendPaymentRequestGalleryItem = new Guid("a1c84d3f-4442-4e8c-ad49-dd1cbb108ce2");
			CreateEbicsJobGetPaymentRequestStatusGalleryItem = new Guid("2da67141-09d7-4a02-a668-5336a1cd32e5");
			CreateEbicsJobGetVOPStatusReport = new Guid("1b1ae64f-8754-43c7-8ba2-7738d1320830");
			SignJobSubItem = new Guid("2b8fae52-0e92-4d65-b34e-737a6f01d3ce");
			SignJobHbciButton = new Guid("21a15f70-9f0e-458a-87a6-abe2ee3024a0");
			SignJobEbicsButton = new Guid("f26d6efc-b109-4e69-8671-34dd16acd992");
			DataTransferPageGroup = new Guid("5eef477b-c4bb-466f-be63-1bcdb2d70d3e");
			JobExecutionButton = new Guid("6cd2716c-dd5a-44c9-bb93-266f5ecd75d7");
			ReleaseFilePageGroup = new Guid("d7157659-1f2c-4d96-a4f0-49ec4ea3cef9");
			ReleaseFileSubItem = new Guid("1703d4c5-70ac-47a6-8f6c-9c1961fda18e");
			ReleaseFileHbciZVButton = new Guid("bcf4c0c7-0b56-4f90-a3b6-f141ec0c4e94");
			ReleaseFileEbicsVEUButton = new Guid("b37b3b13-13a0-4f13-a396-827bfdbfa1c2");
			ImportExportPageGroup = new Guid("4cb257ca-00a7-4ebf-bd8c-9db3fcec4fad");
			ImportExportDescriptionsButton = new Guid("4296e0bd-ec9b-4de0-a827-4609e72c1103");
			ExecuteImportSubItem = new Guid("252f009b-dbfc-43d7-9fa8-782a66cb5212");
			ImportJobsButton = new Guid("79ff2d4d-2616-4b0c-afbd-069e53ca4c58");
			ImportCalculatoryJobsButton = new Guid("b18f44f4-05dd-4040-a43c-f12bfab9b0e3");
			ImportPayeePayerButton = new Guid("5ff9abe4-40f7-439e-8fc6-cab51709cce9");
			ImportBanksButton = new Guid("baef58ed-c3d3-4f39-859b-f9ae4648a548");
			ImportCamtSwiftButton = new Guid("5ebb84f5-e9ee-4dd4-8cb2-98df35dc9bfd");
			ImportSepaJobsFromDtaFileButton = new Guid("c0dd6e24-aba8-402d-bf3a-5ebf0cb60da8");
			ImportSepaXmlFileButton = new Guid("57500f0d-b141-47ae-9937-b4496ccc755c");
			ExecuteExportSubItem = new Guid("ad087aa2-b820-4286-8cfc-f7638d2deee1");
			ExportJobsButton = new Guid("6a05404d-b1ed-40fa-90f8-43891f94a6af");
			ExportCalculatoryJobsButton = new Guid("1d7764db-fbf6-4729-863f-3376164c4b66");
			ExportPayeePayerButton = new Guid("d0b4d766-5ac7-4371-848b-2ca7bcdac33b");
			ExportBanksButton = new Guid("a526f59a-c36c-43b5-bb76-117f299c87ad");
			ExportHistoryButton = new Guid("25f073bd-ae18-47d3-9990-7c63794af504");
			ExportTransactionVolumeAndBalanceButton = new Guid("7b6259a8-2692-428e-aecc-e296943099af");
			ExportCamtFileButton = new Guid("8dfaf5eb-a8ed-4902-9cc5-bee1186011a9");
			ExportMt940FileButton = new Guid("e40fdf5c-1fab-44d8-b2a2-ac4276f087ed");
			ExportBankboyFileButton = new Guid("610d4f18-0b9b-4a63-b4f9-784aaaa40ca7");
			ExportSapFileButton = new Guid("a921f7ca-1ffd-40c9-8c35-d66054f89c80");
			ExportEurodataFileButton = new Guid("acaa8109-bad4-4b5e-9799-19962cac44a5");
			ExportSwissphoneFileButton = new Guid("4a316c4d-b68d-4b44-9847-867ed3991342");
			ExportWilkenFileButton = new Guid("6e898e79-20ba-4e01-b19a-216f9c7dc9bf");
			ExportDbaseFileButton = new Guid("c8057e47-81dd-4f53-afbf-83e674026e36");
			MiscellaneousJobsPageGroup = new Guid("fc849fe8-4edd-4ef6-8bf1-581a8bca8a98");
			ManageRejectableDebitsButton = new Guid("39e05549-9133-4101-97d9-13d54732eafc");
			PrepaidHandyButton = new Guid("54f3abbc-2a99-42d4-9f4a-5e56c35c2833");
			FinanceGroupDataButton = new Guid("48e5c2fc-b052-46f4-a4b6-e155241548b4");
			InternationalPaymentOrderPage = new Guid("bf7baa70-6a04-4e3f-89fc-22fc11519179");
			InternationalPaymentOrdersPageGroup = new Guid("1215e499-9601-4129-9747-9b914a974a79");
			CreateInternationalPaymentOrderButton = new Guid("25484311-3db0-48ca-bd8d-47de0525bafd");
			EditInternationalPaymentOrderButton = new Guid("f213d16f-d611-492c-a0fb-e0c869550244");
			ShowDueInternationalPaymentOrdersButton = new Guid("5d14666c-06bf-4b82-b1ae-81677332d98b");
			ShowInternationalPaymentOrderHistoryButton = new Guid("2096f5ff-dd84-4498-b84d-be77e2a9487e");
			DtazvFilePageGroup = new Guid("c13ec929-58d8-4546-b354-f69dcb49ec2e");
			DtazvFileCreateButton = new Guid("05365f1a-7f12-49d7-a493-4081f52ba940");
			DtazvFileRepeatButton = new Guid("e51929cc-6830-4a8a-baca-9dd75199f1b2");
			DtazvFileCancelButton = new Guid("2bc07b3a-2081-4143-b791-f3f8bf8a2790");
			DtazvFileDeleteButton = new Guid("ec1603df-c3de-4596-9b88-23f4be287a7a");
			ExternalDtazvFileSubItem = new Guid("64322f1b-bcc6-4ee6-8fae-cb58dd5503a2");
			ExternalDtazvFileImportButton = new Guid("3d2a699d-1ecf-4672-8141-21758fdbe52b");
			ExternalDtazvFileShowButton = new Guid("2b797cab-3e21-4c68-8d6e-a48d34e84d10");
			InternationalMasterDataPageGroup = new Guid("a117dbc4-dd11-4bd5-9dc1-8b7548d86ab2");
			InternationalPayeesButton = new Guid("63193c48-1a3d-4706-8314-ef8549759a03");
			InternationalOrderGroupsButton = new Guid("355f190f-a6fa-40ca-bffd-0a1772f9a7b0");
			PaymentOrderPage = new Guid("6b14f4b0-d614-41f5-8fed-f26f930bfdf4");
			PaymentOrdersPageGroup = new Guid("064640ad-34f1-4815-a73b-c031e936d758");
			RequestToPayPageGroup = new Guid("856827b3-674e-4c9b-996a-29cfd80b5aee");
			CreatePaymentOrderButton = new Guid("a91ff216-e8a7-4d43-8958-65a9a1725af6");
			// This literal and the RequestToPayButton literal below match in every group except
			// the final hex digit.
			EditPaymentOrderButton = new Guid("d66ba258-b7b9-44aa-b44c-3f71f36b1ef6");
			// Differs from the EditPaymentOrderButton value only in its last hex digit. Guid
			// equality compares all 16 bytes, so the two stay distinct values. An edit that made
			// them equal would leave All holding the same value twice, since nothing removes
			// duplicates.
			RequestToPayButton = new Guid("d66ba258-b7b9-44aa-b44c-3f71f36b1ef5");
			ShowRequestToPayOrdersButton = new Guid("d61c3067-d96d-4875-a0d8-3a4bab3df9ae");
			ShowRequestToPayOrdersHistoryButton = new Guid("32c8e02c-96c5-4236-b08a-06771ee2b744");
			ShowRequestToPayOrdersStatusButton = new Guid("08b95793-9059-4f5d-88fc-de1009687394");
			ShowRequestToPayRequestsButton = new Guid("31731507-4e4b-4e90-8ce9-46524107828e");
			ShowDuePaymentOrdersButton = new Guid("c48c9144-6de0-449e-929d-585d408b5270");
			AppointedAndRecurringJobsButton = new Guid("80fb8a15-f0bf-4e53-a19a-d321bced63c6");
			ManualAccountEntryButton = new Guid("7a81a707-3abc-41ee-bce1-565239be4e28");
			CheckSubmissionButton = new Guid("454771fb-f4ad-40f9-a9dc-b5e27b762866");
			ShowOrderHistoryButton = new Guid("67dd35eb-d0cb-451d-8fb4-5cfb4bdb7546");
			CalculatoryPaymentOrdersSubItem = new Guid("6f3a25dd-96ee-47fc-8b40-9f340f74820a");
			CreateCalculatoryPaymentOrderButton = new Guid("671ed443-76cf-43c9-97bc-b19d482252ac");
			EditCalculatoryPaymentOrderButton = new Guid("684267e8-4233-4727-97de-6c194017c364");
			SepaFilePageGroup = new Guid("239abee7-f8b7-4fe0-b754-83c22cb233da");
			CreateSepaFileButton = new Guid("af031ec0-2a00-4b54-bda9-2b1df5817112");
			RepeatSepaFileButton = new Guid("54976f99-d5dc-4192-9939-a6e23bc3aa6d");
			CancelSepaFileButton = new Guid("04ef9abd-1bb3-4a0c-80eb-22677d090432");
			DeleteSepaFileButton = new Guid("61fdd05c-dddf-4b09-ae2b-33a38ff5e26f");
			PaymentOrderMasterDataPageGroup = new Guid("328849bc-4dba-424b-ba44-e9228a43fdb4");
			MasterDataPayeesPayerButton = new Guid("c28d272d-1683-40eb-aaff-247e3b5698a7");
			MasterDataOrderGroupsButton = new Guid("68ab391d-0e08-4072-8862-f52cafecf2a8");
			MasterDataMandatesButton = new Guid("d1e3d750-a126-44da-ae6d-a11e8e8383f5");
			MasterDataCreditorIdentifierButton = new Guid("17e8fca0-05f8-424f-abf6-f76814f81140");
			InternationalRegistrationSubItem = new Guid("fe33fde8-a411-484f-aaaf-0b43384dea67");
			CreateInternationalRegistrationFileButton = new Guid("6251182d-9038-440a-a6f6-a3e1b862aa65");
			OpenInternationalRegistrationPortalButton = new Guid("90fe31d0-ebda-4c69-9e3c-ff09d2ac719a");
			InternationalRegistrationDataButton = new Guid("087e5590-8901-4e26-8af4-2e57e8aa44ab");
			PaymentOrderPresetsSubItem = new Guid("27c8911f-d994-4e8d-889f-7cd4e9920466");
			EditCategoriesButton = new Guid("6fc08bcb-b77f-4a22-a9b7-0aa17de7f432");
			EditNotesButton = new Guid("f1bbc3f2-e2ca-4fd7-a6f1-10aff336e48e");
			EditPurposesButton = new Guid("3c372f13-0e3d-4850-86c0-252cfd728e68");
			EditEndToEndButton = new Guid("3cfda680-d1f7-484e-b898-84994365ee6f");
			SettingsPage = new Guid("209ca240-9198-4fcb-b301-72adca042eab");
			BankAccessPageGroup = new Guid("ffff0119-05b5-435e-a5d5-3382bb252461");
			HbciAdministrationButton = new Guid("15caeb69-7512-40f3-88c1-168b9861cdae");
			EbicsBpdManagementButton = new Guid("50514e08-e5dd-4096-a4f8-cea14445ced8");
			EbicsKeyManagementButton = new Guid("eb70f06f-e66d-4ad1-9697-9b892d172192");
			ApplicantAccountGroup = new Guid("6dc563fc-e10a-45b9-832f-57ea2ff2a9bb");
			EditApplicantAccountsButton = new Guid("2b0f027a-2edc-4212-a800-4e793928beef");
			ManageMassDataPageGroup = new Guid("a3434f8c-6f86-428c-beac-3846ced09d65");
			MassDeleteButton = new Guid("e08f32b6-49cf-4c1e-ab6e-5cc2d8ca424d");
			MassChangesSubItem = new Guid("b6358901-4aff-4ca0-9595-85ab9a4fa2ea");
			MassChangeOrdersButton = new Guid("820c14a0-69da-4479-b6d0-d23e9fd0b978");
			MassChangeCategoriesButton = new Guid("0cc9ee68-2a0c-48f2-a610-6fcac32d9eb5");
			MassChangeTransactionVolumesCategoriesButton = new Guid("e07eb4ed-821c-45c9-ac37-9bd3bf0f906d");
			MassChangeIbanBicUpdateButton = new Guid("52e72f40-8b50-4de0-bbd9-29b5619d3aa2");
			MiscellaneousSettingsPageGroup = new Guid("b5a21799-05c5-47af-8fe6-dde0de041531");
			InternetOptionsButton = new Guid("6a7829b6-f61c-44c6-8c32-ff058076703f");
			ResetDefaultsButton = new Guid("c8504b7c-114b-47e9-873c-4e227b429a25");
			AssignmentCriteriaButton = new Guid("a21486bf-24c0-4e53-a32d-816133d7adbe");
			AdditionalDataSubItem = new Guid("f115d62c-c8bb-423d-bcc4-08a31c2f7b84");
			EditBanksButton = new Guid("3753629f-40d4-4af3-8098-dfa058100340");
			// Shares its last four groups with the JobExecutionButton literal and differs only in
			// the first group. That is enough for Guid equality to treat the two as different
			// values.
			EditExchangeRateButton = new Guid("6cd2617b-dd5a-44c9-bb93-266f5ecd75d7");
			EditCurrenciesButton = new Guid("300c0789-cefb-40af-97ef-1d3d0f41200c");
			EditCountriesButton = new Guid("a76fe459-fdcf-42b1-9216-bd281405a9ec");
			PrinterSettingsButton = new Guid("ac57746a-0bcd-4144-b5b8-c667fb88cf6f");
			ServicePage = new Guid("b9031efc-343d-456a-9833-7acbc9beb78b");
			BankServicesPageGroup = new Guid("54aaa60c-e88d-47a8-a12b-2444d87de683");
			ContactSupportButton = new Guid("d087fa64-72dd-44bf-8791-dc8521ef3b91");
			RemoteAccessButton = new Guid("2e73c222-6170-45b7-a2d1-2e593304d8f8");
			ReportsPageGroup = new Guid("5a0cc50e-7ddd-43d9-a5c4-59cecd4ad27d");
			TransactionSumReportsSubItem = new Guid("05302872-0ccd-4165-8a55-e1e8833ae533");
			TransactionSumReportsAsList = new Guid("160f882e-b4d4-4ada-a3a9-ed33870132b3");
			TransactionSumReportsAsStatementList = new Guid("6f34285d-5348-463e-97a5-fe70f4fecf91");
			Separator = new Guid("6491c342-4c62-45eb-a31b-d337db98ab09");
			BackupBackstageTab = new Guid("5cb27821-f89f-4613-8151-5fe699414030");
			ProtocolsBackstageTab = new Guid("0a94c1aa-d7a7-4a8b-99a0-f5a3ffe4ac9d");
			PrinterSetupBackstageButton = new Guid("933fd87b-3fa7-4895-8902-c9bd906b9251");
			ProgramUpdateBackstageButton = new Guid("2b868298-933b-41fa-9bc7-db053b13d05c");
			WindowsBackstageTab = new Guid("9b8d46ef-d56b-4ac7-8acf-4c4fc8ba4b9b");
			AdministrationBackstageTab = new Guid("64139cc8-cac8-4974-b86c-33061c2a10fd");
			LicenseInfoBackstageButton = new Guid("3639ce0d-af4c-4a5f-9ce3-a03ecb0b2afe");
			LoggedInUsersBackstageButton = new Guid("28eca364-888c-400b-b748-c4a5c9bf0e8c");
			ApplicationInfoBackstageTab = new Guid("3fea5307-8008-40c5-9439-d41bbbb3efa6");
			CreateDatabaseBackupButton = new Guid("cac2a4fb-f09c-4bfa-bce4-2d67b5e2a458");
			RestoreDatabaseBackupButton = new Guid("dcf25f55-dd9b-427e-af29-3ecfc0e78259");
			ShowProtocolButton = new Guid("825b645d-3878-45f3-b4f9-71ca18075a49");
			ShowEbicsProtocolButton = new Guid("21981206-2b5b-4266-b63e-2d34d4f72f85");
			ShowHbciProtocolButton = new Guid("433de43e-4067-4270-bbfb-c62e3943be4f");
			RepeatPrintButton = new Guid("ca46e053-2822-43bf-990a-3e2e546ba209");
			ShowCompanyManagementButton = new Guid("a0920bff-58d4-4434-9307-caf3fad71cc1");
			DeleteCompanyButton = new Guid("ef06adbe-e823-4a5f-b1a4-341c144b1026");
			ReorganizeCompanyButton = new Guid("24ecefe8-c7bb-4266-b691-8564d79c1e83");
			ImportVrnwsDataButton = new Guid("89b98b27-e8c6-4169-a5a1-954684a1dd9e");
			ImportPciDataButton = new Guid("2964f685-3140-4602-952e-aed6c26ff668");
			ManageUsersButton = new Guid("37b27a2d-af9c-4d51-abd6-dac5354e798c");
			ManageFunctionProfilesButton = new Guid("3a437efa-e72c-47e9-8e63-a85e849d0908");
			ManageAccountProfilesButton = new Guid("f1444c42-750c-4959-918f-e4e966d76d11");
			// Final assignment; the reflection step below relies on this and every earlier
			// assignment having already completed.
			MaintenanceModeButton = new Guid("67a2a8c9-b54f-4b55-b2dd-a4b0d3da8ab2");
			// Selects only public static fields declared on this type itself. Every such field
			// here is a readonly Guid identifier, and the All property is not among them because
			// its storage is private. DeclaredOnly leaves out inherited members.
			FieldInfo[] fields = typeof(FunctionIDs).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly);
			// Walks the array in whatever order reflection returned it. Declaration order is not
			// guaranteed, so the order of All may differ from the order of the fields above.
			for (int i = 0; i < fields.Length; i++)
			{
				// GetValue(null) reads a static field, so no instance is passed. The value comes
				// back boxed as object and the cast unboxes it to Guid. If a public static field
				// of any other type were added to this class, the cast would throw
				// InvalidCastException inside the static constructor and the type would fail to
				// initialize.
				All.Add((Guid)fields[i].GetValue(null));
			}
		}
	}
}
