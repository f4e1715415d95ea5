/*
 * Checks model classes that are bound to XML through XmlSerializer attributes, plus a few plain
 * model helpers. Write serializes an object and parses the text into an XDocument, so assertions
 * can name elements in their namespaces. Read turns text back into objects. The XML tests cover
 * three cases: an ISO 20022 payee-verification status report read from literal XML, sector report
 * classes written under hyphenated element names, and request-to-pay pain.013 and pain.014
 * messages sent out and read back through their choice elements. The last tests pin how
 * TransactionField converts values to and from text, and how keyless models behave in a HashSet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using ProfiCash.Interfaces.Models.AssignmentCriteria;
using ProfiCash.Models.AssignmentCriteria;
using ProfiCash.Models.ExternalSectorReport;
using ProfiCash.Services.Database;
using Xunit;
using Rtp = ProfiCash.Models.SepaRequestToPay.ActivationRequest;
using RtpStatus = ProfiCash.Models.SepaRequestToPay.StatusReport;
using Vop = ProfiCash.Models.VerificationOfPayee;

namespace ProfiCash.Tests
{
    public class ModelsTests
    {
        /// <summary>
        /// Serializing to a StringWriter keeps the text in memory. Parsing it again gives queryable
        /// elements with their namespaces resolved.
        /// </summary>
        private static XDocument Write<T>(T doc)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, doc);
                return XDocument.Parse(writer.ToString());
            }
        }

        /// <summary>
        /// XmlSerializer.Deserialize returns object, so the cast to T is needed. If the text does
        /// not match T's root element, the call throws InvalidOperationException.
        /// </summary>
        private static T Read<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        [Fact]
        public void VerificationOfPayeeResponse_IsReadByItsIsoElementNames()
        {
            // The default namespace on Document puts every child element into the pain.002.001.10
            // namespace. The classes must be bound to that namespace or nothing is read.
            const string xml = @"<Document xmlns='urn:iso:std:iso:20022:tech:xsd:pain.002.001.10'><CstmrPmtStsRpt>
<OrgnlGrpInfAndSts><OrgnlMsgId>MSG:1</OrgnlMsgId><OrgnlNbOfTxs>2</OrgnlNbOfTxs><OrgnlCtrlSum>12.50</OrgnlCtrlSum>
<StsRsnInf><AddtlInf>Hinweis</AddtlInf></StsRsnInf></OrgnlGrpInfAndSts>
<OrgnlPmtInfAndSts><NbOfTxsPerSts><DtldNbOfTxs>1</DtldNbOfTxs><DtldSts>RVMC</DtldSts></NbOfTxsPerSts>
<TxInfAndSts><OrgnlEndToEndId>E2E</OrgnlEndToEndId><TxSts>RVMC</TxSts>
<StsRsnInf><Rsn><Cd>ANNM</Cd></Rsn><AddtlInf>Max Mustermann</AddtlInf></StsRsnInf>
<OrgnlTxRef><Cdtr><Pty><Nm>Max Muster</Nm></Pty></Cdtr><CdtrAcct><Id><IBAN>DE89370400440532013000</IBAN></Id></CdtrAcct></OrgnlTxRef>
</TxInfAndSts></OrgnlPmtInfAndSts></CstmrPmtStsRpt></Document>";

            var report = Read<Vop.Document>(xml).CstmrPmtStsRpt;

            Assert.Equal("MSG:1", report.OrgnlGrpInfAndSts.OrgnlMsgId);
            // OrgnlNbOfTxs comes back as the string "2", while OrgnlCtrlSum is parsed into a
            // decimal.
            Assert.Equal("2", report.OrgnlGrpInfAndSts.OrgnlNbOfTxs);
            Assert.Equal(12.50m, report.OrgnlGrpInfAndSts.OrgnlCtrlSum);
            // StsRsnInf is an array and AddtlInf a collection inside each entry, hence the index
            // and Single.
            Assert.Equal("Hinweis", report.OrgnlGrpInfAndSts.StsRsnInf[0].AddtlInf.Single());
            var pmtInf = report.OrgnlPmtInfAndSts.Single();
            Assert.Equal("RVMC", pmtInf.NbOfTxsPerSts[0].DtldSts);
            var tx = pmtInf.TxInfAndSts.Single();
            Assert.Equal("E2E", tx.OrgnlEndToEndId);
            // Rsn is a choice type: the code from the Cd element lands in its Item property.
            Assert.Equal("ANNM", tx.StsRsnInf[0].Rsn.Item);
            Assert.Equal("Max Mustermann", tx.StsRsnInf[0].AddtlInf[0]);
            // Cdtr.Item is typed by whichever choice element was present. The Pty element must
            // produce a PartyIdentification135, and IsType requires exactly that type.
            Assert.Equal("Max Muster", Assert.IsType<Vop.PartyIdentification135>(tx.OrgnlTxRef.Cdtr.Item).Nm);
            // The IBAN choice element is stored as a plain string in Id.Item.
            Assert.Equal("DE89370400440532013000", tx.OrgnlTxRef.CdtrAcct.Id.Item);
        }

        [Fact]
        public void ExternalSectorReports_AreWrittenWithTheirElementNames()
        {
            // The asserted element names contain hyphens that the C# names drop, so this test pins
            // the XmlElement name mapping of each property.
            XNamespace c1 = "http://www.bundesbank.de/xmw/2025/ZABILC1";
            // ItemsElementName runs in parallel with Items, following XmlSerializer's
            // choice-identifier pattern. The entry at each index names the element under which the
            // item at the same index is written, so NAME1 puts "Firma" into a NAME1 element.
            var doc = new zabilc1meldung
            {
                ID = "1",
                MELDEMONAT = "2024-03",
                MELDEPFLICHTIGER = new meldepflichtiger
                {
                    MELDENUMMER = "4711",
                    ItemsElementName = new[] { ItemsChoiceType.NAME1 },
                    Items = new[] { "Firma" },
                },
                EINREICHER = new einreicher
                {
                    Items1ElementName = new[] { Items1ChoiceType.ORT, Items1ChoiceType.POSTLEITZAHLAUSLAND },
                    Items1 = new[] { "Wien", "1010" },
                },
                EINREICHERPERSON = new ansprechpartner { NACHNAME = "Muster" },
                BEREICHDIREKTINVESTITIONEN = new[]
                {
                    new positiondirinv { ZAHLUNG = new positiondirinvzahlung { BETRAG = new betragtsdeuro { Value = "12", einheit = "EUR" } } },
                },
            };

            var xml = Write(doc).Root;

            Assert.Equal(c1 + "AWV-MELDUNG-ZABILC1", xml.Name);
            Assert.Equal("Firma", (string)xml.Element(c1 + "MELDEPFLICHTIGER").Element(c1 + "NAME1"));
            // The choice value POSTLEITZAHLAUSLAND must come out as the hyphenated element
            // POSTLEITZAHL-AUSLAND.
            Assert.Equal("1010", (string)xml.Element(c1 + "EINREICHER").Element(c1 + "POSTLEITZAHL-AUSLAND"));
            Assert.Equal("Muster", (string)xml.Element(c1 + "EINREICHER-PERSON").Element(c1 + "NACHNAME"));
            var betrag = xml.Element(c1 + "BEREICH-DIREKTINVESTITIONEN").Element(c1 + "POSITION").Element(c1 + "ZAHLUNG").Element(c1 + "BETRAG");
            Assert.Equal("12", betrag.Value);
            // In betragtsdeuro, Value becomes the element's text and einheit becomes an attribute.
            Assert.Equal("EUR", (string)betrag.Attribute("einheit"));

            XNamespace c3 = "http://www.bundesbank.de/xmw/2025/ZABILC3";
            // The second report type has its own namespace and its own choice enums, so its
            // mapping is checked separately.
            var z10 = Write(new zabilc3meldung
            {
                MELDEPFLICHTIGER = new meldepflichtiger3 { ItemsElementName = new[] { ItemsChoiceType3.NAME1 }, Items = new[] { "Firma" } },
                EINREICHER = new einreicher3 { Items1ElementName = new[] { Items1ChoiceType3.POSTLEITZAHL }, Items1 = new[] { "10115" } },
            }).Root;
            Assert.Equal(c3 + "AWV-MELDUNG-ZABILC3", z10.Name);
            Assert.Equal("10115", (string)z10.Element(c3 + "EINREICHER").Element(c3 + "POSTLEITZAHL"));
            // Constructing an XmlSerializer already builds the type's whole mapping and throws
            // InvalidOperationException on conflicting attributes. Creating one for zabilc2meldung
            // checks that mapping without writing anything.
            Assert.NotNull(new XmlSerializer(typeof(zabilc2meldung)));
        }

        [Fact]
        public void RequestToPayMessages_RoundTripWithTheirChoiceElements()
        {
            XNamespace p13 = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07";
            // The due value carries a time of day. Choosing the DateTime choice writes it as DtTm,
            // so the time survives the round trip checked at Assert.Equal(due, ...).
            var due = new DateTime(2024, 5, 6, 23, 59, 59);
            var request = new Rtp.Document_EPC13320_V20_DS01
            {
                CdtrPmtActvtnReq = new Rtp.CreditorPaymentActivationRequestV07
                {
                    PmtInf = new[]
                    {
                        new Rtp.PaymentInstruction31
                        {
                            // PmtMtd is an enum and is written as its member name, TRF.
                            PmtMtd = Rtp.PaymentMethod7Code.TRF,
                            XpryDt = new Rtp.DateAndDateTime2Choice { Item = due, ItemElementName = Rtp.ItemChoiceType4.DateTime },
                            CdtTrfTx = new[]
                            {
                                new Rtp.CreditTransferTransaction35
                                {
                                    // ItemElementName set to Prtry decides that the string is
                                    // written under a Prtry element.
                                    PmtTpInf = new Rtp.PaymentTypeInformation26 { LclInstrm = new Rtp.LocalInstrument2Choice { Item = "NOTPROVIDED", ItemElementName = Rtp.ItemChoiceType2.Prtry } },
                                    Amt = new Rtp.AmountType4Choice { Item = new Rtp.ActiveOrHistoricCurrencyAndAmount { Value = 10.5m, Ccy = "EUR" } },
                                    ChrgBr = Rtp.ChargeBearerType1Code.SLEV,
                                    Cdtr = new Rtp.PartyIdentification135
                                    {
                                        Id = new Rtp.Party38Choice
                                        {
                                            Item = new Rtp.OrganisationIdentification29
                                            {
                                                Othr = new[] { new Rtp.GenericOrganisationIdentification1 { Id = "X1", SchmeNm = new Rtp.OrganisationIdentificationSchemeName1Choice { Item = "BOID", ItemElementName = Rtp.ItemChoiceType.Cd } } },
                                            },
                                        },
                                    },
                                    NclsdFile = new[] { new Rtp.Document12 { Frmt = new Rtp.DocumentFormat1Choice { Item = "DPDF" }, Nclsr = "QUJD" } },
                                },
                            },
                        },
                    },
                },
            };

            // Write needs the concrete document type as T, which var inference supplies here.
            var xml = Write(request);
            var pmtInf = xml.Root.Element(p13 + "CdtrPmtActvtnReq").Element(p13 + "PmtInf");
            Assert.Equal("TRF", (string)pmtInf.Element(p13 + "PmtMtd"));
            Assert.NotNull(pmtInf.Element(p13 + "XpryDt").Element(p13 + "DtTm"));
            var tx = pmtInf.Element(p13 + "CdtTrfTx");
            Assert.Equal("NOTPROVIDED", (string)tx.Element(p13 + "PmtTpInf").Element(p13 + "LclInstrm").Element(p13 + "Prtry"));
            // Amt's choice has no element-name property set. The expected InstdAmt element follows
            // from the item's type, and Ccy is written as an attribute.
            Assert.Equal("EUR", (string)tx.Element(p13 + "Amt").Element(p13 + "InstdAmt").Attribute("Ccy"));
            // Single also asserts that exactly one SchmeNm element occurs anywhere in the message.
            Assert.Equal("BOID", (string)tx.Descendants(p13 + "SchmeNm").Single().Element(p13 + "Cd"));

            // Reading the message back from its own text is what proves that each choice element
            // maps back to the right Item.
            var back = Read<Rtp.Document_EPC13320_V20_DS01>(xml.ToString()).CdtrPmtActvtnReq.PmtInf[0];
            Assert.Equal(due, back.XpryDt.Item);
            Assert.Equal(10.5m, back.CdtTrfTx[0].Amt.Item.Value);
            // The deserializer must rebuild Cdtr.Id.Item as an OrganisationIdentification29,
            // otherwise this cast throws.
            Assert.Equal("X1", ((Rtp.OrganisationIdentification29)back.CdtTrfTx[0].Cdtr.Id.Item).Othr[0].Id);
            // Frmt.Item was set without an element name and must still come back as the same
            // string.
            Assert.Equal("DPDF", back.CdtTrfTx[0].NclsdFile[0].Frmt.Item);

            XNamespace p14 = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07";
            var status = new RtpStatus.Document_EPC13320_V20_GBIC4
            {
                CdtrPmtActvtnReqStsRpt = new RtpStatus.CreditorPaymentActivationRequestStatusReportV07
                {
                    OrgnlPmtInfAndSts = new[]
                    {
                        new RtpStatus.OriginalPaymentInstruction31
                        {
                            // Only the transaction status and its reason are filled, so the report
                            // carries no other optional data.
                            TxInfAndSts = new[]
                            {
                                new RtpStatus.PaymentTransaction104
                                {
                                    // In this status report model, TxSts is a plain string and not
                                    // an enum.
                                    TxSts = "RJCT",
                                    StsRsnInf = new[] { new RtpStatus.StatusReasonInformation12 { Rsn = new RtpStatus.StatusReason6Choice { Item = RtpStatus.ExternalStatusReason1Code_EPC13320_V20_GBIC4.AM04 } } },
                                },
                            },
                        },
                    },
                },
            };
            var statusXml = Write(status);
            // The enum member AM04 is written as the text of the Cd element below Rsn.
            Assert.Equal("AM04", (string)statusXml.Descendants(p14 + "Rsn").Single().Element(p14 + "Cd"));
            // The test expects an unset acceptance time to be left out of the XML entirely.
            Assert.Null(statusXml.Descendants(p14 + "AccptncDtTm").SingleOrDefault());
            var statusBack = Read<RtpStatus.Document_EPC13320_V20_GBIC4>(statusXml.ToString());
            // Rsn.Item holds the enum boxed as an object, so the comparison goes through ToString.
            Assert.Equal("AM04", statusBack.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].StsRsnInf[0].Rsn.Item.ToString());
        }

        [Fact]
        public void TransactionField_SavesAndLoadsValuesOfItsKind_AndCutsTextToMaxLength()
        {
            // Each TransactionField converts values according to its Type. The test expects a
            // comma as the decimal separator and day.month.year dates.
            var amount = new TransactionField { Id = Constants.UmsBetrag, Type = TransactionFieldType.DecimalType, MaxLength = 10 };
            var date = new TransactionField { Id = Constants.UmsBudat, Type = TransactionFieldType.DateTimeType, MaxLength = 12 };
            var text = new TransactionField { Id = Constants.UmsZweck1, Type = TransactionFieldType.StringType, MaxLength = 5 };

            Assert.Equal("1234,5", amount.FormatValueToSaveIt(1234.5m));
            Assert.Equal(1234.5m, amount.LoadValue("1234,5"));
            Assert.Equal("31.12.2024", date.FormatValueToSaveIt(new DateTime(2024, 12, 31)));
            Assert.Equal(new DateTime(2024, 12, 31), date.LoadValue("31.12.2024"));
            Assert.Equal("Miete", text.LoadValue("Miete"));
            // Formatting null yields an empty string, not an exception.
            Assert.Equal(string.Empty, text.FormatValueToSaveIt(null));
            // ThrowsAny also accepts subclasses of FormatException, whatever exact type the parse
            // throws.
            Assert.ThrowsAny<FormatException>(() => amount.LoadValue("abc"));

            // A string longer than MaxLength (5 here) is cut to its first five characters. A
            // non-string value passes through unchanged even on a text field.
            Assert.Equal("Miete", text.ValueToMaxLength("Mieteingang"));
            Assert.Equal(1234.5m, text.ValueToMaxLength(1234.5m));
        }

        [Fact]
        public void ModelsWithoutKey_AreOneEntryInAHashSet()
        {
            // Two freshly created instances must count as equal with equal hash codes, so these
            // models do not use reference equality.
            Assert.Single(new HashSet<object> { new Models.Currency(), new Models.Currency() });
            Assert.Single(new HashSet<object> { new Models.Customer(), new Models.Customer() });
            Assert.Single(new HashSet<object> { new Models.ForeignCustomer(), new Models.ForeignCustomer() });
            Assert.Single(new HashSet<object> { new Models.Note(), new Models.Note() });
        }
    }
}
