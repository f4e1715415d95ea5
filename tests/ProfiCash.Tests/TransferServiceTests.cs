/*
 * Checks the services behind the data-transfer jobs against the native record store. The
 * bank-parameter services read a .hbp file in a temporary data folder that is set through the
 * configuration service. The HBCI user, HBCI account and BPD services store and find records by
 * compound keys. The wizard's last page copies the chosen id into its model, and the reporting
 * service finds records by payment order, history and foreign history.
 */
using System;
using System.IO;
using System.Linq;
using ProfiCash.Interfaces.Services;
using ProfiCash.Models;
using ProfiCash.Models.PaymentOrder;
using ProfiCash.ViewModels.HbciAdmin;
using ProfiCash.ViewModels.HbciAdmin.NewHbciIdWizzard;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The services of the data-transfer jobs (HBCI accesses and bank parameters, verification of
    /// payee, reporting data), set up as MasterDataServiceTests describes.
    /// </summary>
    [Collection("Native backend")]
    public class TransferServiceTests : BackendServiceTests
    {
        [Fact]
        public void BankParameterAndVopParameterServices_ReadTheBanksParameterFile()
        {
            // the program keeps a bank's parameters in <daten>\<bank code>.hbp, daten from the settings
            var config = Get<IConfigurationService>();
            // A GUID-named folder per run, written as the daten setting in the Einstell INI so the
            // parameter services read from it.
            var dataFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pc-hbp-" + Guid.NewGuid().ToString("N"))).FullName;
            config.SetValue("daten", dataFolder, "INI", ConfigFile.Einstell);
            try
            {
                // File for bank code 10010000: HICDNS versions 5 and 6, a HIVPPS section with
                // SEPA=J and a HIVOOS section.
                File.WriteAllText(dataFolder + "\\" + 10010000 + ".hbp",
                    "[HICDNS5]\nMIN_VORLAUFZEIT=1\nMAX_VORLAUFZEIT=9\n[HICDNS6]\nBETRAG_AENDERBAR=1\nMIN_VORLAUFZEIT=2\nMAX_VORLAUFZEIT=90\n" +
                    "[HIVPPS]\nV=1\nSEPA=J\n[HIVOOS]\nV=1\nHKCCM=1\n");
                var parameters = Get<IBankParameterService>();

                // the highest numbered section counts; Has… asks for the bare section
                var transfers = parameters.ReadHICDNS(10010000);
                Assert.Equal(6, transfers.Version);
                Assert.True(transfers.IsBetragEditable);
                Assert.Equal(90, transfers.MaxVorlaufzeit);
                Assert.False(parameters.HasHICDNS(10010000));
                // SEPA=J makes verification mandatory for the lower-case type sepa but not for DS.
                Assert.True(parameters.isVOPMandatoryForType(10010000, "sepa"));
                Assert.False(parameters.isVOPMandatoryForType(10010000, "DS"));
                Assert.Equal(new[] { 1, 0, 2 }, new[] { 1, 4, 2 }.Select(type => parameters.getHIVOOSoptOut(10010000, type)));
                Assert.NotNull(parameters.ReadHIVOOS(10010000));
                // A bank code without a .hbp file gives null and false rather than an exception.
                Assert.Null(parameters.ReadHIVOOS(20020000));
                Assert.False(parameters.HasHIVPPS(20020000));

                var vop = Get<IVopParameterService>();
                Assert.True(vop.CanVopOptOut("GIRO", 4711, 10010000, 2));
                // For a bank without a parameter file, CanVopOptOut returns null rather than
                // false.
                Assert.Null(vop.CanVopOptOut("GIRO", 4711, 20020000, 2));
            }
            finally
            {
                Directory.Delete(dataFolder, true);
                // After the recursive delete, any .hbp file left in the temp folder under a name
                // starting with the folder's name is removed as well.
                foreach (var file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(dataFolder) + "*.hbp"))
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void HbciUserHbciAccountAndBpdServices_KeepEachUsersAccessesAndBankParameters()
        {
            var hbciUsers = Get<IHbciUserService>();
            // Users are keyed by USER and HBCIID, so the id H1 can exist for two users.
            Assert.True(hbciUsers.Update(new HbciUser { USER = "Adam", HBCIID = "H2", BLZ = 10010000 }));
            Assert.True(hbciUsers.Update(new HbciUser { USER = "Adam", HBCIID = "H1" }));
            Assert.True(hbciUsers.Update(new HbciUser { USER = "Berg", HBCIID = "H1" }));
            // One user's records are returned ordered by id, although H2 was stored first.
            Assert.Equal(new[] { "H1", "H2" }, hbciUsers.GetHbciUsers("Adam").Select(u => u.HBCIID));
            Assert.Equal(10010000, hbciUsers.GetByPK("Adam", "H2").BLZ);
            Assert.Null(hbciUsers.GetByPK("Berg", "H2"));
            Assert.True(hbciUsers.Delete(hbciUsers.GetByPK("Adam", "H1")));

            var hbciAccounts = Get<IHbciAccountService>();
            // HBCI accounts are keyed by KTOID and USER.
            Assert.True(hbciAccounts.Update(new HbciAccount { KTOID = "GIRO", USER = "Adam", HBCIID = "H2" }));
            Assert.Equal("H2", hbciAccounts.GetByPK("GIRO", "Adam").HBCIID);
            Assert.Null(hbciAccounts.GetByPK("GIRO", "Berg"));

            var bpd = Get<IBpdService>();
            Assert.True(bpd.Update(new Bpd { USER = "Adam", BPDNAME = "VB", BLZ = 1 }));
            // Update with an existing USER and BPDNAME replaces the record rather than adding one:
            // BLZ becomes 2 and GetAll holds one record.
            Assert.True(bpd.Update(new Bpd { USER = "Adam", BPDNAME = "VB", BLZ = 2 }));
            Assert.Equal(2, bpd.GetByPK("Adam", "VB").BLZ);
            Assert.Single(bpd.GetAll());
            Assert.True(bpd.Delete(bpd.GetByPK("Adam", "VB")));
            Assert.Null(bpd.GetByPK("Adam", "VB"));
        }

        [Fact]
        public void NewHbciIdWizardsLastPage_StoresTheIdentifierAsChosen()
        {
            var page = HbciWizzard4ViewModel.Create();
            // SelectedHbciId writes through to the model's HbciParameter, so the model is assigned
            // first.
            page.HbciWizzardModel = new HbciWizzardModel { HbciParameter = new HbciParameter() };
            page.SelectedHbciId = "H3";
            Assert.Equal("H3", page.HbciWizzardModel.HbciParameter.HbciId);
        }

        [Fact]
        public void DataReportingService_FindsTheReportsOfAnOrderAndOfItsHistory()
        {
            var reports = Get<IDataReportingService>();
            // Three reports of order 5: one without a history number, one in history 9, and one in
            // history 9 with IZV0_AZV1 set to 1. Each lookup is expected to return only its own
            // record.
            Assert.True(reports.Update(new DataReporting { LfdNrAuf = 5, Timestamp = 1, Formular = "Z4" }));
            Assert.True(reports.Update(new DataReporting { LfdNrAuf = 5, LfdNrHis = 9, Timestamp = 2 }));
            Assert.True(reports.Update(new DataReporting { LfdNrAuf = 5, LfdNrHis = 9, Timestamp = 3, IZV0_AZV1 = 1 }));

            Assert.Equal(new long[] { 1 }, reports.GetByPaymentOrder(new PaymentOrder { LfdNr = 5 }, null).Select(r => r.Timestamp));
            Assert.Equal(new long[] { 2 }, reports.GetByHistOrder(new History { LfdNr = 9, LfdNrIZV = 5 }, null).Select(r => r.Timestamp));
            Assert.Equal(new long[] { 3 }, reports.GetByAzvHistOrder(new ForeignHistory { HisLfd = 9, HisAuflfd = 5 }, null).Select(r => r.Timestamp));
            Assert.Equal("Z4", reports.GetByPK(5, 0, 1, 0).Formular);
            // Changing the last key part finds nothing.
            Assert.Null(reports.GetByPK(5, 0, 1, 1));
            Assert.True(reports.Delete(reports.GetByPK(5, 0, 1, 0)));
            // After the delete, the order has no reports left.
            Assert.Empty(reports.GetByPaymentOrder(new PaymentOrder { LfdNr = 5 }, null));
        }
    }
}
