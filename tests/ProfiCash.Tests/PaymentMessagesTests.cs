/*
 * Drives the request-to-pay, status-report, payee-verification, payment-summary and
 * reporting-export helpers with files built from string templates. Small builders assemble minimal
 * pain.013, pain.014 and pain.001 documents from a few varying parts, and Zip packs several
 * documents into one archive. Each test writes its input into the data folder next to the ini
 * path, or passes it as a stream. The results are read back from the returned print document, from
 * the stored records or from the helper's return code. The constructor makes IoC resolve from this
 * test's container and Dispose restores the previous resolver, because IoC is static and shared by
 * every test.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Caliburn.Micro;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.Models;
using ProfiCash.Models.ExternalSectorReport;
using ProfiCash.ViewModels.Print;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The request-to-pay and verification-of-payee messages as the jobs of the main program read
    /// them: the files are written here with their ISO 20022 element names and handed to the
    /// helpers in 004; the services come from the container over the native backend's record
    /// store (DatabaseLayerTests' setup), through IoC as the program wires it. The payee
    /// verification's XML and ZIP answers (pain.002) are read by methods that also call the WPF
    /// message box, so they cannot run under Mono; its text answer can.
    /// </summary>
    [Collection("Native backend")]
    public class PaymentMessagesTests : BackendServiceTests
    {
        /// <summary>
        /// The expected printouts show these IBANs in groups of four characters.
        /// </summary>
        private const string DebtorIban = "DE02100100000000004712";
        private const string CreditorIban = "DE89370400440532013000";

        /// <summary>
        /// Captured when the test object is created, so Dispose can restore the resolver that the
        /// constructor replaces.
        /// </summary>
        private readonly Func<Type, string, object> savedGetInstance = IoC.GetInstance;
        private readonly string daten;

        public PaymentMessagesTests()
        {
            // Registered per request, so every IoC lookup of IXmlParser made by the helpers gets a
            // new XmlParser.
            services.RegisterPerRequest(typeof(IXmlParser), null, typeof(XmlParser));
            IoC.GetInstance = services.GetInstance;
            // The data folder is the daten directory beside the file that WPCINIPATH names.
            // CreateDirectory leaves an existing folder as it is.
            daten = Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("WPCINIPATH")), "daten");
            Directory.CreateDirectory(daten);
        }

        public override void Dispose()
        {
            // Restored before the base class disposes of the container that the replaced resolver
            // reads from.
            IoC.GetInstance = savedGetInstance;
            base.Dispose();
        }

        /// <summary>
        /// Flattens the PrintString values of all print rows into one array, so assertions can look
        /// for a text regardless of its row or position. Other print element types are dropped by
        /// OfType.
        /// </summary>
        private static string[] Texts(IDocument document) =>
            ((Document)document).PrintRows.SelectMany(r => r.PrintStrings).OfType<PrintString>().Select(s => s.Value).ToArray();

        /// <summary>
        /// Group header with the given NbOfTxs and a fixed control sum of 30.50, which equals two
        /// blocks of 15.25. The PmtInf blocks are appended unchanged.
        /// </summary>
        private static string Request(int nbOfTxs, params string[] pmtInfs) =>
            "<Document xmlns='urn:iso:std:iso:20022:tech:xsd:pain.013.001.07'><CdtrPmtActvtnReq><GrpHdr><MsgId>RTP-1</MsgId>"
            + "<CreDtTm>2024-05-01T09:30:00</CreDtTm><NbOfTxs>" + nbOfTxs + "</NbOfTxs><CtrlSum>30.50</CtrlSum>"
            + "<InitgPty><Nm>Lieferant GmbH</Nm></InitgPty></GrpHdr>" + string.Concat(pmtInfs) + "</CdtrPmtActvtnReq></Document>";

        /// <summary>
        /// One payment request per PmtInf, always for 15.25 EUR. ustrd is inserted raw inside
        /// RmtInf so callers can pass several Ustrd elements, and nclsdFile (empty by default)
        /// follows it inside the transaction. The debtor name is longer than the control list's
        /// column, so the list prints it shortened with three dots.
        /// </summary>
        private static string PmtInf(string debtorIban, string creditorIban, string e2e, string ustrd, string nclsdFile = "") =>
            "<PmtInf><PmtInfId>PMT-" + e2e + "</PmtInfId><PmtMtd>TRF</PmtMtd><ReqdExctnDt><DtTm>2024-05-20T00:00:00</DtTm></ReqdExctnDt>"
            + "<XpryDt><DtTm>2024-05-10T00:00:00</DtTm></XpryDt><Dbtr><Nm>Kunde mit einem sehr langen Namen für die Liste</Nm></Dbtr>"
            + "<DbtrAcct><Id><IBAN>" + debtorIban + "</IBAN></Id></DbtrAcct><DbtrAgt><FinInstnId><BICFI>DEUTDEFFXXX</BICFI></FinInstnId></DbtrAgt>"
            + "<CdtTrfTx><PmtId><EndToEndId>" + e2e + "</EndToEndId></PmtId><PmtTpInf><LclInstrm><Prtry>NOTPROVIDED</Prtry></LclInstrm></PmtTpInf>"
            + "<PmtCond><AmtModAllwd>true</AmtModAllwd><EarlyPmtAllwd>false</EarlyPmtAllwd><GrntedPmtReqd>false</GrntedPmtReqd></PmtCond>"
            + "<Amt><InstdAmt Ccy='EUR'>15.25</InstdAmt></Amt><ChrgBr>SLEV</ChrgBr><CdtrAgt><FinInstnId><BICFI>COBADEFFXXX</BICFI></FinInstnId></CdtrAgt>"
            + "<Cdtr><Nm>Lieferant GmbH</Nm><Id><OrgId><Othr><Id>ORG-1</Id></Othr></OrgId></Id></Cdtr>"
            + "<CdtrAcct><Id><IBAN>" + creditorIban + "</IBAN></Id></CdtrAcct><RmtInf>" + ustrd + "</RmtInf>" + nclsdFile + "</CdtTrfTx></PmtInf>";

        /// <summary>
        /// A status report for message RTP-1, payment info PMT-1 and transaction E2E-1, with the
        /// given creation time and status. The StsRsnInf element is written only when a reason code
        /// is given.
        /// </summary>
        private static string StatusReport(string created, string txSts, string reason = "") =>
            "<Document xmlns='urn:iso:std:iso:20022:tech:xsd:pain.014.001.07'><CdtrPmtActvtnReqStsRpt>"
            + "<GrpHdr><MsgId>STS-1</MsgId><CreDtTm>" + created + "</CreDtTm><InitgPty><Nm>Zahlerbank</Nm></InitgPty></GrpHdr>"
            + "<OrgnlGrpInfAndSts><OrgnlMsgId>RTP-1</OrgnlMsgId><OrgnlMsgNmId>pain.013.001.07</OrgnlMsgNmId><OrgnlCreDtTm>2024-05-01T09:30:00Z</OrgnlCreDtTm></OrgnlGrpInfAndSts>"
            + "<OrgnlPmtInfAndSts><OrgnlPmtInfId>PMT-1</OrgnlPmtInfId><TxInfAndSts><OrgnlEndToEndId>E2E-1</OrgnlEndToEndId><TxSts>" + txSts + "</TxSts>"
            + (reason == "" ? "" : "<StsRsnInf><Rsn><Cd>" + reason + "</Cd></Rsn></StsRsnInf>")
            + "<OrgnlTxRef><Amt><InstdAmt Ccy='EUR'>15.25</InstdAmt></Amt><DbtrAcct><Id><IBAN>" + DebtorIban + "</IBAN></Id></DbtrAcct>"
            + "<CdtrAcct><Id><IBAN>" + CreditorIban + "</IBAN></Id></CdtrAcct></OrgnlTxRef></TxInfAndSts></OrgnlPmtInfAndSts></CdtrPmtActvtnReqStsRpt></Document>";

        /// <summary>
        /// A pain.001 transfer file with one transaction per tuple, holding only the amount, the
        /// creditor name and the IBAN. These are the fields the payee-verification test looks up by
        /// IBAN.
        /// </summary>
        private static string Payments(params (string iban, string name, string amount)[] payments) =>
            "<Document xmlns='urn:iso:std:iso:20022:tech:xsd:pain.001.001.09'><CstmrCdtTrfInitn><PmtInf>"
            + string.Concat(payments.Select(p => "<CdtTrfTxInf><Amt><InstdAmt Ccy='EUR'>" + p.amount + "</InstdAmt></Amt><Cdtr><Nm>" + p.name
                + "</Nm></Cdtr><CdtrAcct><Id><IBAN>" + p.iban + "</IBAN></Id></CdtrAcct></CdtTrfTxInf>"))
            + "</PmtInf></CstmrCdtTrfInitn></Document>";

        /// <summary>
        /// Writes each document as entryN.xml into a folder named after the archive plus .entries,
        /// then zips that folder. The folder is left on disk, and ZipFile throws if the archive
        /// already exists.
        /// </summary>
        private static void Zip(string zip, params string[] entries)
        {
            var folder = zip + ".entries";
            Directory.CreateDirectory(folder);
            for (int i = 0; i < entries.Length; i++)
            {
                File.WriteAllText(Path.Combine(folder, "entry" + i + ".xml"), entries[i]);
            }
            ZipFile.CreateFromDirectory(folder, zip);
        }

        [Fact]
        public void RequestToPayControlList_PrintsEachRequestOfTheJobsFile_AndRefusesAFileThatDoesNotAddUp()
        {
            File.WriteAllText(Path.Combine(daten, "RTP0012.XML"), Request(2,
                PmtInf(DebtorIban, CreditorIban, "E2E-1", "<Ustrd>Rechnung 1</Ustrd>"),
                PmtInf(DebtorIban, CreditorIban, "E2E-2", "<Ustrd>Rechnung 2</Ustrd>")));

            // The order list for job 12: the document name carries the job number and the creditor
            // IBAN in groups of four, and createListe is given the file's base name without
            // extension.
            var document = RequestToPayFileHelper.createListe(12, "Anna", "Bank", "RTP0012", (int)RequestToPayFileHelper.ListType.AUFTRAG);

            Assert.Equal("Kontroll-Liste zum ZA Job Nr. 12 für Zahlungsanforderung bei IBAN DE89 3704 0044 0532 0130 00", document.DocumentName);
            var texts = Texts(document);
            Assert.Contains("Zahlungsanforderung Nr. 2:", texts);
            Assert.Contains("Lieferant GmbH", texts);
            Assert.Contains("Kunde mit einem sehr langen Name...", texts);
            Assert.Contains("DE02 1001 0000 0000 0047 12", texts);
            Assert.Contains("E2E-2", texts);
            Assert.Contains("Rechnung 1", texts);
            // After listing, no file with the extension XM$ is left beside the job file.
            Assert.False(File.Exists(Path.Combine(daten, "RTP0012.XM$")));

            var mixed = Path.Combine(daten, "mixed.xml");
            File.WriteAllText(mixed, Request(2,
                PmtInf(DebtorIban, CreditorIban, "E2E-1", "<Ustrd>R</Ustrd>"),
                PmtInf(DebtorIban, "DE12500105170648489890", "E2E-2", "<Ustrd>R</Ustrd>")));
            // A file whose two requests name different creditor IBANs is refused with return code
            // 2 and no payment infos.
            var refused = RequestToPayFileHelper.getRtpFile(mixed);
            Assert.Equal(2, refused.FileInfo.rc);
            Assert.Null(refused.PaymentInfos);

            // A header announcing three transactions with only one PmtInf present gives return
            // code 3.
            File.WriteAllText(mixed, Request(3, PmtInf(DebtorIban, CreditorIban, "E2E-1", "<Ustrd>R</Ustrd>")));
            Assert.Equal(3, RequestToPayFileHelper.getRtpFile(mixed).FileInfo.rc);
        }

        [Fact]
        public void IncomingRequestToPay_IsReadIntoAnOrder_CreatingThePayeesAccount_OrRefusedForAnUnknownAccount()
        {
            // The debtor IBAN is stored as applicant account GIRO, so the incoming request can be
            // matched to it.
            Get<IApplicantAccountService>().Update(new ApplicantAccount { Alias = "GIRO", BLZ = 10010000, KtoNr = 4712, IBAN = DebtorIban, WKZ = "EUR", Kategorie = "Bank" });
            // The expected result strips the AT-41 label with the end-to-end id, and the AT-05 and
            // AT-87 labels. The two Ustrd texts are joined with a space and split after 35
            // characters into Zweck1 and Zweck2.
            string ustrd = "<Ustrd>AT-41/E2E-1/AT-05/Rechnung 4711 vom 30.04.2024 für die Lieferung</Ustrd><Ustrd>AT-87/Kundennummer 99</Ustrd>";
            // The enclosure is expected to be saved in the data folder under its name without the
            // slash, followed by the end-to-end id in brackets, with .docx for the WORD format.
            string enclosure = "<NclsdFile><Id>DOC-1</Id><IsseDt><DtTm>2024-04-30T00:00:00</DtTm></IsseDt><Nm>Re/4711</Nm><Frmt><Cd>WORD</Cd></Frmt><Nclsr>QUJD</Nclsr></NclsdFile>";

            RequestToPayOrderFile read;
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(Request(1, PmtInf(DebtorIban, CreditorIban, "E2E-1", ustrd, enclosure)))))
            {
                read = RequestToPayFileHelper.getRtpOrderFromRtpFile(stream);
            }

            // The order is still read with return code 2, whose third message names the creditor
            // IBAN. The payee is then found as a new customer account whose alias is the
            // creditor's name.
            Assert.Equal(2, read.FileInfo.rc);
            Assert.Contains(CreditorIban, read.FileInfo.Message[2]);
            var order = read.Order;
            Assert.Equal(new object[] { "GIRO", 10010000, 4712L, DebtorIban }, new object[] { order.AAlias, order.ABLZ, order.AKtoNr, order.AIBAN });
            // The creditor's bank code 37040044 and account 532013000 are characters 5 to 12 and
            // 13 to 22 of the German IBAN, with leading zeros dropped.
            Assert.Equal(new object[] { "Lieferant GmbH", CreditorIban, 37040044, 532013000L, "ORG-1" }, new object[] { order.ZName, order.ZIBAN, order.ZBLZ, order.ZKtoNr, order.ZOrgId });
            Assert.Equal(new object[] { 15.25m, "EUR", "E2E-1", "PMT-E2E-1", true, false }, new object[] { order.Betrag, order.WKZ, order.E2E_Ref, order.OriPmtInf, order.AendBetr, order.AendDatum });
            // The expiry date becomes Abldat and the requested execution date becomes Zahldat.
            Assert.Equal(new DateTime(2024, 5, 10), order.Abldat);
            Assert.Equal(new DateTime(2024, 5, 20), order.Zahldat);
            Assert.Equal(new[] { "Rechnung 4711 vom 30.04.2024 für di", "e Lieferung Kundennummer 99" }, new[] { order.Zweck1, order.Zweck2 });
            Assert.Equal(Path.Combine(daten, "Re4711(E2E-1).docx"), order.BelegPath);
            Assert.Equal("ABC", File.ReadAllText(order.BelegPath));
            Assert.Equal("Lieferant GmbH", Get<ICustomerAccountService>().GetAll().Single(a => a.IBAN == CreditorIban).Alias);

            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(Request(1, PmtInf("DE12500105170648489890", CreditorIban, "E2E-2", "<Ustrd>R</Ustrd>")))))
            {
                read = RequestToPayFileHelper.getRtpOrderFromRtpFile(stream);
            }
            // An unknown debtor IBAN gives return code 91 and the alias UNBEKANNT, while the payee
            // alias is still filled in.
            Assert.Equal(91, read.FileInfo.rc);
            Assert.Equal("UNBEKANNT", read.Order.AAlias);
            Assert.Equal("Lieferant GmbH", read.Order.ZAlias);

            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes("<Document/>")))
            {
                // A document without the request structure gives return code 99.
                Assert.Equal(99, RequestToPayFileHelper.getRtpOrderFromRtpFile(stream).FileInfo.rc);
            }
        }

        [Fact]
        public void RequestToPayStatusReports_UpdateTheRequestTheyAnswer_UnlessItHasANewerStatus()
        {
            var requests = Get<IRequestToPayService>();
            // Request 7's OrderId equals the reports' original payment-info id. Its stored update
            // stamp lies after the acceptance's creation time and before the rejection's.
            requests.Update(new RequestToPay { LfdNr = 7, OrderId = "PMT-1", Status = "SENT", AAlias = "GIRO", ZIBAN = DebtorIban, UpdateDatum = new DateTime(2024, 5, 2), UpdateZeit = "12:00:00" });
            var job = Path.Combine(daten, "CD40007.ZIP");
            // Three entries: a rejection with reason AM04, an older acceptance and a text that is
            // not XML.
            Zip(job,
                StatusReport("2024-05-03T10:15:30Z", "RJCT", "AM04"),
                StatusReport("2024-05-01T20:00:00Z", "ACCP"),
                "<kein XML");

            // Processing job 7 applies the archive's reports to the stored requests and lists one
            // outcome per entry; the archive is deleted afterwards.
            var document = RequestToPayStatusFileHelper.ProcessStatusFile(7, "Anna", "Bank", job);

            var stored = requests.GetByPK(7);
            // The report's UTC creation time is stored as a local date and an HH:mm:ss time. The
            // expectation is computed the same way, so it holds in any time zone.
            var reportTime = new DateTime(2024, 5, 3, 10, 15, 30, DateTimeKind.Utc).ToLocalTime();
            // Status and reason code are stored joined by a slash.
            Assert.Equal("RJCT/AM04", stored.Status);
            Assert.Equal(reportTime.Date, stored.UpdateDatum);
            Assert.Equal(reportTime.ToString("HH:mm:ss"), stored.UpdateZeit);
            var texts = Texts(document);
            // One outcome per entry is expected: unmatched, already newer and updated. The texts
            // are sorted ordinally, so the order of the entries in the list does not matter.
            Assert.Equal(new[] { "Es konnte kein Zahlungsauftrag zugeordnet werden!", "Zugeordneter Zahlungsauftrag hat bereits neueren Status!", "Zugeordneter Zahlungsauftrag wurde aktualisiert!" },
                texts.Where(t => t.Contains("Zahlungsauftrag")).OrderBy(t => t, StringComparer.Ordinal).ToArray());
            Assert.Contains("RJCT/AM04", texts);
            Assert.Contains("Abgelehnt", texts);
            Assert.Contains("AM04", texts);
            Assert.False(File.Exists(job));
        }

        [Fact]
        public void RequestToPayAnswer_ThatHoldsNoStatusReport_IsStillListed()
        {
            // An answer file holding a pain.013 request rather than a status report. The list is
            // still produced and shows the payee heading.
            File.WriteAllText(Path.Combine(daten, "RTA0003.XML"), Request(1, PmtInf(DebtorIban, CreditorIban, "E2E-1", "<Ustrd>R</Ustrd>")));

            var document = RequestToPayStatusFileHelper.CreateListe(3, "Anna", "Bank", "RTA0003");

            Assert.Contains("Zahlungsempfänger", Texts(document));
        }

        [Fact]
        public void PayeeVerificationOfASingleOrder_ReadsTheBanksTextAnswer_AndTakesTheAmountFromThePaymentFile()
        {
            // The text answer and the payment file share a base name and differ only in extension.
            var vop = new VOPFileHelper();
            var answer = Path.Combine(daten, "J0002.TXT");
            var payment = Path.ChangeExtension(answer, "XML");
            File.WriteAllText(payment, Payments(("DE11", "Meier", "10.00")));
            // Lines between the AUFKLAERUNGSTEXT markers form the notice text. The key=value lines
            // give the payee IBAN, the name the bank found and the check result RVMC, which is
            // counted as a close match.
            File.WriteAllLines(answer, new[] { "AUFKLAERUNGSTEXT BEGIN", "Bitte prüfen", "AUFKLAERUNGSTEXT END", "IBAN_EMPFAENGER=DE11", "ABWEICHENDER_EMPFAENGERNAME=Maier GmbH", "VOP_PRUEFERGEBNIS=RVMC" }, Encoding.Default);

            var response = vop.ParseVoPResponseFile(answer, "TXT", false);
            // Parsing reads only the answer. GetAdditionalOrderInfo then takes each IBAN's amount
            // and creditor name from the payment file, so the close match gets 10.00 and the name
            // given in the order.
            Assert.True(vop.GetAdditionalOrderInfo(response, payment, false));

            Assert.False(response.isOptOut);
            Assert.Equal(new[] { 1, 1, 0 }, new[] { response.numberTotal, response.numberCloseMatch, response.numberNoMatch });
            var close = response.closeMatchList.Single();
            Assert.Equal(new object[] { "DE11", "Meier", "Maier GmbH", 10.00m }, new object[] { close.iban, close.creditor_name, close.actual_name, close.amount });
            Assert.Equal(new[] { 10.00m, 0m, 10.00m }, new[] { response.sumCloseMatch, response.sumMatch, response.sumTotal });
            // The legal notice is the check result followed by the notice text.
            Assert.Equal(new[] { "RVMC Bitte prüfen" }, response.legal_notice);

            // an answer without a check result is an opt-out: its totals are the payment file's
            File.WriteAllLines(answer, new[] { "IBAN_EMPFAENGER=DE11" }, Encoding.Default);
            var optOut = vop.ParseVoPResponseFile(answer, "TXT", false);
            Assert.True(vop.GetAdditionalOrderInfo(optOut, payment, false));
            Assert.True(optOut.isOptOut);
            Assert.Empty(optOut.closeMatchList);
            Assert.Equal(new[] { 1m, 10.00m }, new[] { optOut.numberTotal, optOut.sumTotal });
            // A missing payment file makes GetAdditionalOrderInfo return false.
            Assert.False(vop.GetAdditionalOrderInfo(optOut, Path.Combine(daten, "fehlt.XML"), false));
        }

        [Fact]
        public void PaymentFileWithoutTheOptionalControlSum_IsSummarisedAsSepaTransfers()
        {
            var file = Path.Combine(daten, "UEB0004.XML");
            // The group header has no CtrlSum, and the single PmtInf declares two transactions
            // with service level SEPA.
            File.WriteAllText(file, "<Document xmlns='urn:iso:std:iso:20022:tech:xsd:pain.001.001.09'><CstmrCdtTrfInitn><GrpHdr><MsgId>M-1</MsgId>"
                + "<CreDtTm>2024-05-01T09:30:00</CreDtTm><NbOfTxs>2</NbOfTxs><InitgPty><Nm>Anna</Nm></InitgPty></GrpHdr><PmtInf><PmtInfId>P-1</PmtInfId>"
                + "<PmtMtd>TRF</PmtMtd><NbOfTxs>2</NbOfTxs><PmtTpInf><SvcLvl><Cd>SEPA</Cd></SvcLvl></PmtTpInf></PmtInf></CstmrCdtTrfInitn></Document>");

            var summary = new XmlParser().SepaPain(file).GetPaymentSummaryInformation(false, file);

            // Expected: a credit transfer, one payment info, two transactions and VopType 2.
            Assert.Equal(new object[] { true, 1, 2, 2 }, new object[] { summary.IsCreditTransfer, summary.CountPaymentInformation, summary.CountTransactions, summary.VopType });
        }

        [Fact]
        public void DirectInvestmentReport_IsExportedWithTheSecuritysNameAndItsCount()
        {
            var report = new DataReporting { Formular = "Z4", Buchdatum = new DateTime(2024, 5, 2), ISIN = "DE0007164600", ISINBEZ = "SAP SE", WertpAnz = 25 };

            // The file is written into the parent of the given folder, and its name holds the
            // prefix, the form in lower case and an underscore.
            new MeldedatenExportHelper().CreateXMLFile("MELD", new[] { (IDataReporting)report }.ToList(), daten);

            var file = Directory.GetFiles(Path.GetDirectoryName(daten)).Single(f => f.Contains("MELD_z4_"));
            using (var reader = File.OpenText(file))
            {
                // The file is read back with XmlSerializer. The security's name and count end up
                // in the payment of the single direct-investment section.
                var payment = ((zabilc1meldung)new XmlSerializer(typeof(zabilc1meldung)).Deserialize(reader)).BEREICHDIREKTINVESTITIONEN.Single().ZAHLUNG;
                Assert.Equal(new object[] { "SAP SE", 25m }, new object[] { payment.WERTPAPIERBEZEICHNUNG, payment.STUECKZAHL });
            }
        }
    }
}
