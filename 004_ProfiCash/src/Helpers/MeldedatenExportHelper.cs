/*
 * Builds XML report documents from a list of reporting records and writes each one to its own
 * file. CreateXMLFile walks the list, looks up order details for each record through
 * GetOrderDetailsByReport, and routes the record by its Formular value to CreateForZ4, CreateForZ8
 * or CreateForZ10. Each of these fills the same header, reporter and submitter sections from the
 * record, the order details, the applicant account, the Buba entry and the country table. The Z4
 * builder also adds a direct-investment payment section. An XmlSerializer for the matching type
 * then writes the document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using Caliburn.Micro;

using ProfiCash.Common;
using ProfiCash.Interfaces;
using ProfiCash.Interfaces.generated.Services;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Models.ExternalSectorReport;

namespace ProfiCash.Helpers
{
    /// <summary>
    /// Holds no per-call state beyond the service handles, so one instance can export several lists
    /// in turn.
    /// </summary>
    public class MeldedatenExportHelper
    {
        /// <summary>
        /// Each service handle is set once in the constructor and only read afterwards; every
        /// lookup in this class goes through GetByPK on one of them.
        /// </summary>
        private IPaymentOrderService _orderService;

        /// <summary>
        /// Used only for foreign records that have no history entry, keyed by LfdNrAuf.
        /// </summary>
        private IForeignOrdersService _foreignOrdersService;

        /// <summary>
        /// Used only for foreign records whose LfdNrHis is positive.
        /// </summary>
        private IForeignHistoryService _foreignHistoryService;

        private IForeignCustomerService _foreignCustomerService;

        /// <summary>
        /// Supplies the reporter's place and postal code, keyed by the AAlias from the order
        /// details.
        /// </summary>
        private IApplicantAccountService _accountService;

        /// <summary>
        /// Supplies the submitter section, keyed by the record's BUBAFrNr.
        /// </summary>
        private IBubaService _bubaService;

        /// <summary>
        /// Maps the submitter's numeric land value to a country whose LanIso goes into the XML.
        /// </summary>
        private ICountryService _countryService;

        /// <summary>
        /// Resolves every service from the Caliburn.Micro IoC locator, so the container must be
        /// configured before this helper is created.
        /// </summary>
        public MeldedatenExportHelper()
        {
            _orderService = IoC.Get<IPaymentOrderService>();
            _foreignOrdersService = IoC.Get<IForeignOrdersService>();
            _foreignCustomerService = IoC.Get<IForeignCustomerService>();
            _foreignHistoryService = IoC.Get<IForeignHistoryService>();
            _accountService = IoC.Get<IApplicantAccountService>();
            _bubaService = IoC.Get<IBubaService>();
            _countryService = IoC.Get<ICountryService>();
        }

        /// <summary>
        /// Writes one file per record whose Formular is Z4, Z8 or Z10 into path, and skips records
        /// with any other value without writing anything. When origMsgId is given, it replaces the
        /// generated VORGAENGERID on every document written in this call.
        /// </summary>
        public string CreateXMLFile(string filename, List<IDataReporting> dataReportingList, string path,
            string origMsgId = null)
        {
            // Stays empty when the list is empty; then the loop does nothing and no file is
            // written.
            string meldeMonat = "";

            if (dataReportingList.Any())
            {
                // Only the first record's booking date sets the month, formatted as four-digit
                // year, hyphen, two-digit month. Every document in the batch carries that same
                // month, even if later records were booked in another month.
                meldeMonat = dataReportingList.First().Buchdatum.ToString("yyyy-MM");
            }


            // One serializer per document type is built before the loop and reused for every
            // record, rather than being built again for each file.
            XmlSerializer zabilC1 = new XmlSerializer(typeof(zabilc1meldung));
            XmlSerializer zabilC2 = new XmlSerializer(typeof(zabilc2meldung));
            XmlSerializer zabilC3 = new XmlSerializer(typeof(zabilc3meldung));

            foreach (var dataReport in dataReportingList)
            {
                // Called for every record, even ones whose Formular matches none of the three
                // branches below.
                var orderDetails = GetOrderDetailsByReport(dataReport);

                // The three checks are independent ifs, but a Formular value can equal at most one
                // of the literals, so each record produces at most one file.
                if (dataReport.Formular == "Z4")
                {
                    zabilc1meldung oDoc = CreateForZ4(meldeMonat, dataReport, orderDetails);
                    // Overrides the random VORGAENGERID that the builder set, linking this
                    // document to an earlier message.
                    if (!string.IsNullOrEmpty(origMsgId)) oDoc.VORGAENGERID = origMsgId;

                    // The name joins path, a backslash, filename, a form tag and the new document
                    // ID; for example path "out" and filename "exp" give out\exp_z4_ followed by
                    // the GUID and ".xml". Because the ID is a fresh GUID, names within a batch do
                    // not collide.
                    string fn = path + "\\" + filename + "_z4_" + oDoc.ID + ".xml";

                    // StreamWriter creates or overwrites the file, and the using block flushes and
                    // closes it before the next record is handled.
                    using (TextWriter tw = new StreamWriter(fn))
                    {
                        zabilC1.Serialize(tw, oDoc);
                    }
                }

                // Same flow as the Z4 branch, but with the zabilc2meldung builder and serializer
                // and a _z8_ tag in the file name.
                if (dataReport.Formular == "Z8")
                {
                    zabilc2meldung oDoc = CreateForZ8(meldeMonat, dataReport, orderDetails);
                    if (!string.IsNullOrEmpty(origMsgId)) oDoc.VORGAENGERID = origMsgId;

                    string fn = path + "\\" + filename + "_z8_" + oDoc.ID + ".xml";

                    using (TextWriter tw = new StreamWriter(fn))
                    {
                        zabilC2.Serialize(tw, oDoc);
                    }
                }

                // Same flow again for zabilc3meldung, with a _z10_ tag in the file name.
                if (dataReport.Formular == "Z10")
                {
                    zabilc3meldung oDoc = CreateForZ10(meldeMonat, dataReport, orderDetails);
                    if (!string.IsNullOrEmpty(origMsgId)) oDoc.VORGAENGERID = origMsgId;

                    string fn = path + "\\" + filename + "_z10_" + oDoc.ID + ".xml";

                    using (TextWriter tw = new StreamWriter(fn))
                    {
                        zabilC3.Serialize(tw, oDoc);
                    }
                }
            }

            // The result is returned in every case as an empty string; the outcome of the export
            // exists only as the files written to disk.
            return String.Empty;
        }

        /// <summary>
        /// Creates a zabilc1meldung with a fresh ID and timestamp and a random VORGAENGERID, which
        /// the caller may overwrite. The reporter is keyed by BUBAFrNr and named from the order
        /// details. A single direct-investment entry is filled from the record. When a Buba entry
        /// exists, the submitter and contact person are added as well.
        /// </summary>
        private zabilc1meldung CreateForZ4(string meldeMonth, IDataReporting dataReport,
            MeldeOrderDetails orderDetails)
        {
            //Bereich Single Line Section

            var doc = new zabilc1meldung()
            {
                MELDEMONAT = meldeMonth,
                ZEITSTEMPEL = DateTime.Now,
                ID = Guid.NewGuid().ToString(),
                VORGAENGERID = Guid.NewGuid().ToString()
            };


            //Bereich Meldedaten

            doc.MELDEPFLICHTIGER = new meldepflichtiger
                { MELDENUMMER = dataReport.BUBAFrNr.ToString() };

            // These two lists are kept in lockstep: XmlSerializer's choice pattern reads
            // ItemsElementName[i] as the element name for Items[i], so an entry added to one list
            // without the other would misalign the output.
            List<ItemsChoiceType> resItemType = new List<ItemsChoiceType>();
            List<string> resItem = new List<string>();

            // GetOrderDetailsByReport always returns an object, so this branch runs for every
            // record; Absname may still be null if no order or customer was found.
            if (orderDetails != null)
            {
                resItemType.Add(ItemsChoiceType.NAME1);
                resItem.Add(orderDetails.Absname);
            }

            if (resItemType.Any() && resItem.Any())
            {
                doc.MELDEPFLICHTIGER.ItemsElementName = resItemType.ToArray();
                doc.MELDEPFLICHTIGER.Items = resItem.ToArray();
            }

            // Looks up the applicant account by the order's AAlias; when it is not found, ORT and
            // PLZ stay unset and are left out of the XML.
            var acc = _accountService.GetByPK(orderDetails.AAlias);

            if (acc != null)
            {
                // Adr3 is written as the place and Adr2 as the postal code.
                doc.MELDEPFLICHTIGER.ORT = acc.Adr3;
                doc.MELDEPFLICHTIGER.PLZ = acc.Adr2;
            }

            //Bereich Meldedaten im Aussenwirtschaftsdienst

            var direkt = new positiondirinvzahlung()
            {
                BETRAG = new betragtsdeuro()
                {
                    Value = dataReport.Betrag.ToString(),
                    einheit = orderDetails.WKZ
                },
                LAND = dataReport.LKZ,
                ISIN = dataReport.ISIN,
                WERTPAPIERBEZEICHNUNG = dataReport.ISINBEZ,
                STUECKZAHL = dataReport.WertpAnz
            };

            // A cancelled record puts the same payment block under STORNODERZAHLUNG instead of
            // ZAHLUNG; in both cases the section is a one-element array.
            if (dataReport.Storno)
            {
                doc.BEREICHDIREKTINVESTITIONEN = new[] { new positiondirinv() { STORNODERZAHLUNG = direkt } };
            }
            else
            {
                doc.BEREICHDIREKTINVESTITIONEN = new[] { new positiondirinv() { ZAHLUNG = direkt } };
            }

            //Bereich Einreicherdaten

            if (dataReport != null)
            {
                // Without a Buba entry for this number, EINREICHER and EINREICHERPERSON are never
                // assigned and the document has no submitter data.
                var buba = _bubaService.GetByPK(dataReport.BUBAFrNr);

                if (buba != null)
                {
                    // The submitter's MELDENUMMER is the same BUBAFrNr that was used for the
                    // reporter.
                    doc.EINREICHER = new einreicher
                    {
                        MELDENUMMER = dataReport.BUBAFrNr.ToString()
                    };

                    // Parallel element-name and value lists again, this time for the submitter's
                    // name choice.
                    List<ItemsChoiceType1> resItemTypeE =
                        new List<ItemsChoiceType1>();
                    List<string> resItemE = new List<string>();

                    resItemTypeE.Add(ItemsChoiceType1.NAME1);
                    resItemE.Add(buba.EinricherName);

                    if (resItemType.Any() && resItem.Any())
                    {
                        doc.EINREICHER.ItemsElementName = resItemTypeE.ToArray();
                        doc.EINREICHER.Items = resItemE.ToArray();
                    }

                    // Address choice list: ORT is always first, and LAND plus one postal code kind
                    // are added only when EinricherLand is filled. So it holds either one entry or
                    // three, in the order ORT, LAND, postal code.
                    List<Items1ChoiceType> resItemType2 =
                        new List<Items1ChoiceType>();
                    List<string> resItem2 = new List<string>();

                    resItemType2.Add(Items1ChoiceType.ORT);
                    resItem2.Add(buba.EinricherOrt);

                    if (!string.IsNullOrEmpty(buba.EinricherLand))
                    {
                        resItemType2.Add(Items1ChoiceType.LAND);
                        // EinricherLand holds a numeric country key as text; int.Parse throws a
                        // FormatException if it is not a plain integer, which ends the whole
                        // export at this record.
                        int landordnungsmerkmal = int.Parse(buba.EinricherLand);

                        // The country row turns the numeric key into an ISO code; that code is
                        // what the XML carries as LAND.
                        ICountry country = _countryService.GetByPK(landordnungsmerkmal);
                        resItem2.Add(country.LanIso);

                        // A German submitter gets the domestic POSTLEITZAHL element; any other
                        // country gets POSTLEITZAHLAUSLAND, filled from the separate foreign
                        // postal code field.
                        if (country.LanIso == "DE")
                        {
                            resItemType2.Add(
                                Items1ChoiceType.POSTLEITZAHL);
                            resItem2.Add(buba.EinricherPlz);
                        }
                        else
                        {
                            resItemType2.Add(
                                Items1ChoiceType.POSTLEITZAHLAUSLAND);
                            resItem2.Add(buba.EinricherPlzAusland);
                        }
                    }

                    if (resItemType2.Any() && resItem2.Any())
                    {
                        doc.EINREICHER.Items1ElementName = resItemType2.ToArray();
                        doc.EINREICHER.Items1 = resItem2.ToArray();
                    }

                    // Optional contact fields that are null, empty or whitespace become null, so
                    // XmlSerializer leaves those elements out instead of writing empty ones. The
                    // name and email fields are copied as they are.
                    doc.EINREICHERPERSON = new ansprechpartner
                    {
                        NUTZERKENNUNG = !string.IsNullOrWhiteSpace(buba.EinricherPersonNutzerkennung)
                            ? buba.EinricherPersonNutzerkennung
                            : null,
                        ANREDE = !string.IsNullOrWhiteSpace(buba.EinricherPersonAnrede)
                            ? buba.EinricherPersonAnrede
                            : null,
                        NACHNAME = buba.EinricherPersonNachname,
                        VORNAME = buba.EinricherPersonVorname,
                        EMAIL = buba.EinricherPersonEmail,
                        TELEFON = !string.IsNullOrWhiteSpace(buba.EinricherPersonPhone)
                            ? buba.EinricherPersonPhone
                            : null
                    };
                }
            }

            return doc;
        }

        /// <summary>
        /// Builds a zabilc2meldung in the same steps as CreateForZ4, using the 2-suffixed types,
        /// but with no direct-investment section: it holds only the header, reporter, submitter and
        /// contact person.
        /// </summary>
        private zabilc2meldung CreateForZ8(string meldeMonth, IDataReporting dataReport,
            MeldeOrderDetails orderDetails)
        {
            //Bereich Single Line Section

            var doc = new zabilc2meldung()
            {
                MELDEMONAT = meldeMonth,
                ZEITSTEMPEL = DateTime.Now,
                ID = Guid.NewGuid().ToString(),
                VORGAENGERID = Guid.NewGuid().ToString()
            };


            //Bereich Meldedaten

            doc.MELDEPFLICHTIGER = new meldepflichtiger2
                { MELDENUMMER = dataReport.BUBAFrNr.ToString() };

            List<ItemsChoiceType2>
                resItemType = new List<ItemsChoiceType2>();
            List<string> resItem = new List<string>();

            if (orderDetails != null)
            {
                resItemType.Add(ItemsChoiceType2.NAME1);
                resItem.Add(orderDetails.Absname);
            }

            if (resItemType.Any() && resItem.Any())
            {
                doc.MELDEPFLICHTIGER.ItemsElementName = resItemType.ToArray();
                doc.MELDEPFLICHTIGER.Items = resItem.ToArray();
            }

            // As in the Z4 builder, the account lookup supplies the reporter's place from Adr3 and
            // postal code from Adr2 when the account exists.
            var acc = _accountService.GetByPK(orderDetails.AAlias);

            if (acc != null)
            {
                doc.MELDEPFLICHTIGER.ORT = acc.Adr3;
                doc.MELDEPFLICHTIGER.PLZ = acc.Adr2;
            }


            //Bereich Einreicherdaten

            if (dataReport != null)
            {
                var buba = _bubaService.GetByPK(dataReport.BUBAFrNr);

                if (buba != null)
                {
                    doc.EINREICHER = new einreicher2
                    {
                        MELDENUMMER = dataReport.BUBAFrNr.ToString()
                    };

                    List<ItemsChoiceType2_1> resItemTypeE =
                        new List<ItemsChoiceType2_1>();
                    List<string> resItemE = new List<string>();

                    resItemTypeE.Add(ItemsChoiceType2_1.NAME1);
                    resItemE.Add(buba.EinricherName);

                    if (resItemType.Any() && resItem.Any())
                    {
                        doc.EINREICHER.ItemsElementName = resItemTypeE.ToArray();
                        doc.EINREICHER.Items = resItemE.ToArray();
                    }

                    List<Items1ChoiceType2>
                        resItemType2 = new List<Items1ChoiceType2>();
                    List<string> resItem2 = new List<string>();

                    resItemType2.Add(Items1ChoiceType2.ORT);
                    resItem2.Add(buba.EinricherOrt);

                    if (!string.IsNullOrEmpty(buba.EinricherLand))
                    {
                        resItemType2.Add(Items1ChoiceType2.LAND);
                        // Same rule as the Z4 builder: the numeric land key is parsed, resolved to
                        // a country, and its ISO code chooses between the domestic and foreign
                        // postal code.
                        int landordnungsmerkmal = int.Parse(buba.EinricherLand);

                        ICountry country = _countryService.GetByPK(landordnungsmerkmal);
                        resItem2.Add(country.LanIso);

                        if (country.LanIso == "DE")
                        {
                            resItemType2.Add(
                                Items1ChoiceType2.POSTLEITZAHL);
                            resItem2.Add(buba.EinricherPlz);
                        }
                        else
                        {
                            resItemType2.Add(
                                Items1ChoiceType2.POSTLEITZAHLAUSLAND);
                            resItem2.Add(buba.EinricherPlzAusland);
                        }
                    }

                    if (resItemType2.Any() && resItem2.Any())
                    {
                        doc.EINREICHER.Items1ElementName = resItemType2.ToArray();
                        doc.EINREICHER.Items1 = resItem2.ToArray();
                    }

                    doc.EINREICHERPERSON = new ansprechpartner2
                    {
                        NUTZERKENNUNG = !string.IsNullOrWhiteSpace(buba.EinricherPersonNutzerkennung)
                            ? buba.EinricherPersonNutzerkennung
                            : null,
                        ANREDE = !string.IsNullOrWhiteSpace(buba.EinricherPersonAnrede)
                            ? buba.EinricherPersonAnrede
                            : null,
                        NACHNAME = buba.EinricherPersonNachname,
                        VORNAME = buba.EinricherPersonVorname,
                        EMAIL = buba.EinricherPersonEmail,
                        TELEFON = !string.IsNullOrWhiteSpace(buba.EinricherPersonPhone)
                            ? buba.EinricherPersonPhone
                            : null
                    };
                }
            }

            return doc;
        }

        /// <summary>
        /// Builds a zabilc3meldung the same way as CreateForZ8, with the 3-suffixed types and no
        /// payment section.
        /// </summary>
        private zabilc3meldung CreateForZ10(string meldeMonth, IDataReporting dataReport, MeldeOrderDetails orderDetails)
        {
            //Bereich Single Line Section

            var doc = new zabilc3meldung()
            {
                MELDEMONAT = meldeMonth,
                ZEITSTEMPEL = DateTime.Now,
                ID = Guid.NewGuid().ToString(),
                VORGAENGERID = Guid.NewGuid().ToString()
            };


            //Bereich Meldedaten

            doc.MELDEPFLICHTIGER = new meldepflichtiger3
                { MELDENUMMER = dataReport.BUBAFrNr.ToString() };

            List<ItemsChoiceType3>
                resItemType = new List<ItemsChoiceType3>();
            List<string> resItem = new List<string>();

            if (orderDetails != null)
            {
                resItemType.Add(ItemsChoiceType3.NAME1);
                resItem.Add(orderDetails.Absname);
            }

            if (resItemType.Any() && resItem.Any())
            {
                doc.MELDEPFLICHTIGER.ItemsElementName = resItemType.ToArray();
                doc.MELDEPFLICHTIGER.Items = resItem.ToArray();
            }

            // Account lookup by AAlias; when nothing is found, the reporter has no place or postal
            // code.
            var acc = _accountService.GetByPK(orderDetails.AAlias);

            if (acc != null)
            {
                doc.MELDEPFLICHTIGER.ORT = acc.Adr3;
                doc.MELDEPFLICHTIGER.PLZ = acc.Adr2;
            }

            //Bereich Einreicherdaten

            if (dataReport != null)
            {
                var buba = _bubaService.GetByPK(dataReport.BUBAFrNr);

                if (buba != null)
                {
                    doc.EINREICHER = new einreicher3
                    {
                        MELDENUMMER = dataReport.BUBAFrNr.ToString()
                    };

                    List<ItemsChoiceType3_1> resItemTypeE =
                        new List<ItemsChoiceType3_1>();
                    List<string> resItemE = new List<string>();

                    resItemTypeE.Add(ItemsChoiceType3_1.NAME1);
                    resItemE.Add(buba.EinricherName);

                    if (resItemType.Any() && resItem.Any())
                    {
                        doc.EINREICHER.ItemsElementName = resItemTypeE.ToArray();
                        doc.EINREICHER.Items = resItemE.ToArray();
                    }

                    List<Items1ChoiceType3>
                        resItemType2 = new List<Items1ChoiceType3>();
                    List<string> resItem2 = new List<string>();

                    resItemType2.Add(Items1ChoiceType3.ORT);
                    resItem2.Add(buba.EinricherOrt);

                    if (!string.IsNullOrEmpty(buba.EinricherLand))
                    {
                        resItemType2.Add(Items1ChoiceType3.LAND);
                        int landordnungsmerkmal = int.Parse(buba.EinricherLand);

                        ICountry country = _countryService.GetByPK(landordnungsmerkmal);
                        resItem2.Add(country.LanIso);

                        // German submitters get POSTLEITZAHL, all others get POSTLEITZAHLAUSLAND,
                        // matching the other two builders.
                        if (country.LanIso == "DE")
                        {
                            resItemType2.Add(
                                Items1ChoiceType3.POSTLEITZAHL);
                            resItem2.Add(buba.EinricherPlz);
                        }
                        else
                        {
                            resItemType2.Add(
                                Items1ChoiceType3.POSTLEITZAHLAUSLAND);
                            resItem2.Add(buba.EinricherPlzAusland);
                        }
                    }

                    if (resItemType2.Any() && resItem2.Any())
                    {
                        doc.EINREICHER.Items1ElementName = resItemType2.ToArray();
                        doc.EINREICHER.Items1 = resItem2.ToArray();
                    }

                    doc.EINREICHERPERSON = new ansprechpartner3
                    {
                        NUTZERKENNUNG = !string.IsNullOrWhiteSpace(buba.EinricherPersonNutzerkennung)
                            ? buba.EinricherPersonNutzerkennung
                            : null,
                        ANREDE = !string.IsNullOrWhiteSpace(buba.EinricherPersonAnrede)
                            ? buba.EinricherPersonAnrede
                            : null,
                        NACHNAME = buba.EinricherPersonNachname,
                        VORNAME = buba.EinricherPersonVorname,
                        EMAIL = buba.EinricherPersonEmail,
                        TELEFON = !string.IsNullOrWhiteSpace(buba.EinricherPersonPhone)
                            ? buba.EinricherPersonPhone
                            : null
                    };
                }
            }

            return doc;
        }


        /// <summary>
        /// Gathers the sender name, account alias and currency for a record from one of three
        /// sources, chosen by IZV0_AZV1 and LfdNrHis. It always returns a new object; fields stay
        /// at their defaults when a lookup finds nothing.
        /// </summary>
        private MeldeOrderDetails GetOrderDetailsByReport(IDataReporting dataReport)
        {
            MeldeOrderDetails orderDetails = new MeldeOrderDetails();

            // A value of 1 selects the foreign path; any other value, not only 0, falls through to
            // the domestic payment order lookup.
            if (dataReport.IZV0_AZV1 == 1)
            {
                // A positive history number takes priority. Zero or a negative number falls back
                // to the foreign order looked up by LfdNrAuf.
                if (dataReport.LfdNrHis > 0L)
                {
                    IForeignHistory his = _foreignHistoryService.GetByPK(dataReport.LfdNrHis);

                    if (his != null)
                    {
                        // AAlias and WKZ come from the history entry itself, while the name comes
                        // from the linked customer. So a missing customer leaves only Absname
                        // unset.
                        IForeignCustomer cust = _foreignCustomerService.GetByPK(his.HisEmpId);
                        orderDetails.AAlias = his.HisAbsId;
                        orderDetails.WKZ = his.HisWkz;

                        if (cust != null)
                        {
                            orderDetails.Absname = cust.EmpName;
                        }
                    }
                }
                else
                {
                    // The same split as the history path: alias and currency come from the foreign
                    // order, and the name comes from the customer found through AufEmpId.
                    IForeignOrders order = _foreignOrdersService.GetByPK(dataReport.LfdNrAuf);

                    if (order != null)
                    {
                        IForeignCustomer cust = _foreignCustomerService.GetByPK(order.AufEmpId);
                        orderDetails.AAlias = order.AufAbsId;
                        orderDetails.WKZ = order.AufWkz;

                        if (cust != null)
                        {
                            orderDetails.Absname = cust.EmpName;
                        }
                    }
                }
            }
            else
            {
                // Domestic path: the payment order carries the name, alias and currency directly,
                // so no customer lookup is needed.
                IPaymentOrder order = _orderService.GetByPK(dataReport.LfdNrAuf);

                if (order != null)
                {
                    orderDetails.Absname = order.Absname;
                    orderDetails.AAlias = order.AAlias;
                    orderDetails.WKZ = order.WKZ;
                }
            }

            // Callers get a non-null object even when every lookup misses, which is why the
            // builders can read AAlias and WKZ without their own null check.
            return orderDetails;
        }
    }
}
