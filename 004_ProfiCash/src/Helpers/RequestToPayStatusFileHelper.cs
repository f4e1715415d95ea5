/*
 * Turns SEPA request-to-pay data into printable documents. ProcessStatusFile unpacks a zip of
 * status-report XML files and parses each entry with getInfoFromRtpStatusFile, then adds status
 * and reason texts. When an entry parses without error it also updates the matching stored order,
 * and it prints one block per entry. CreateListe runs the same parse-and-print for a single
 * extracted XML response but never touches stored orders, and CreateDocument prints the details
 * and current state of one received request. All three write a temporary file in a pipe-separated
 * row/cell layout through the private makePrintLine helpers, build a Document from that file, and
 * then delete it; the classes at the end are plain field containers.
 */
using Caliburn.Micro;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.Models.SepaRequestToPay.StatusReport;
using ProfiCash.ViewModels.Print;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;

namespace ProfiCash.Helpers
{
    /// <summary>
    /// The RequestToPayStatusFileHelper
    /// </summary>
    public static class RequestToPayStatusFileHelper
    {
        /// <summary>
        /// Shared column for right-aligned values in makePrintLineTab2R and makePrintLineTab2Rw;
        /// makePrintLineTab2Rw also uses it as the character count at which a long value is wrapped
        /// onto further rows.
        /// </summary>
        private static int TAB2POS = 80;

        /// <summary>
        /// Parse StatusFile and print InfraCodes
        /// </summary>
        /// <param name="jobNr"></param>
        /// <param name="jobUser"></param>
        /// <param name="jobBPDname"></param>
        /// <param name="jobFile"></param>
        /// <returns></returns>
        public static IDocument ProcessStatusFile(int jobNr, string jobUser, string jobBPDname, string jobFile)
        {
            // The print layout is written next to the input as "<jobFile>.$$$" and deleted at the
            // end, right after the Document has been created from it.
            var tempDoc = jobFile + ".$$$";
            using (var fs = new FileStream(tempDoc, FileMode.Create, FileAccess.Write))
            {
                using (var sw = new StreamWriter(fs))
                {
                    // Header written once before any entry: blank row, title row, blank row and
                    // separator.
                    makePrintLineSpace(sw);
                    makePrintLine(sw, "Statusinformationen zu Zahlungsanforderungen:");
                    makePrintLineSpace(sw);
                    makePrintLineSeparator(sw);

                    // Running entry number, starting at 1 for the first zip entry and shown as
                    // "Statusinformation Nummer n".
                    int cnt = 0;
                    // Datei entarchivieren
                    using (var fs1 = new FileStream(jobFile, FileMode.Open))
                    {
                        using (var archive = new ZipArchive(fs1))
                        {
                            // Every archive entry is treated as one status-report XML with no
                            // filter on name or extension, so an entry that is not a valid report
                            // yields rc 9 and still gets a printed block.
                            foreach (var entry in archive.Entries)
                            {
                                cnt++;
                                System.IO.Stream str = entry.Open();

                                RequestToPayStatusInfo statusInfo = getInfoFromRtpStatusFile(str);

                                // Status texts are derived even when parsing failed; in that case
                                // TxSts and the reason code hold whatever getInfoFromRtpStatusFile
                                // left unset.
                                setStatusInformation(ref statusInfo);

                                IRequestToPay rtpOrder = null;
                                // Only an entry parsed with rc 0 is matched to a stored order;
                                // otherwise rtpOrder stays null and printInfo reports that no
                                // order could be assigned.
                                if (statusInfo.rc == 0)
                                {
                                    rtpOrder = updateRtpOrder(ref statusInfo);
                                }

                                // Ausdruck
                                printInfo(sw, cnt, statusInfo, rtpOrder);
                            }
                        }
                    }
                }
            }

            // The input archive is removed once all entries have been processed, so the job file
            // cannot be read again afterwards.
            File.Delete(jobFile);

            // create Document
            var inhalt = "Statusinformationen zu Zahlungsanforderungen";
            var title = string.Format("Statusinformationen Job Nr. {0} für Zahlungsanforderung", jobNr);

            var document = new ProfiCash.ViewModels.Print.Document(tempDoc, title);
            document.DocumentTitle = title;
            File.Delete(tempDoc);
            return document;
        }

        /// <summary>
        /// Parse Response File and print
        /// </summary>
        /// <param name="jobnr"></param>
        /// <param name="user"></param>
        /// <param name="bpdname"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        public static IDocument CreateListe(int jobnr, string user, string bpdname, string file)
        {
            // get path of response files
            IConfigurationService config = IoC.Get<IConfigurationService>();
            // Directory of the response files, read from the configuration value under "DATEN" and
            // "INI"; both the XML input and the .XM$ output live there.
            string path = config.GetValue<string>("DATEN", "INI", ConfigFile.Default);

            // full path of extracted xml file
            string xmlResp = Path.Combine(path, file + ".XML");

            // final output document
            string doc = Path.Combine(path, file + ".XM$");
            using (var fs = new FileStream(doc, FileMode.Create, FileAccess.Write))
            {
                using (var sw = new StreamWriter(fs))
                {
                    // Datei lesen
                    using (Stream str = new FileStream(xmlResp, FileMode.Open))
                    {
                        // Unlike ProcessStatusFile, a single XML is read and no stored order is
                        // looked up or updated; rc is not checked here, so a read or parse failure
                        // shows up only as empty fields in the printout.
                        RequestToPayStatusInfo info = getInfoFromRtpStatusFile(str);

                        setStatusInformation(ref info);

                        // Ausdruck
                        printInfoForResponse(sw, info);
                    }
                }
            }

            var inhalt = "Beantwortung einer Zahlungsanforderung";
            var title = string.Format("Job Nr. {0} Antwort Zahlungsanforderung", jobnr);

            var document = new ProfiCash.ViewModels.Print.Document(doc, title);

            document.DocumentTitle = title;
            // The .XM$ output is deleted after the Document is built, while the .XML input stays
            // in place.
            File.Delete(doc);
            return document;
        }

        /// <summary>
        /// create document for print: request to pay
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static IDocument CreateDocument(IRequestToPayRequest order)
        {
            // temp file path
            var config = IoC.Get<IConfigurationService>();
            // The temp file goes into the same configured directory as the response files and is
            // named after the order's LfdNr, e.g. LfdNr 17 gives "rtpreq17.$$$".
            var tempPath = config.GetValue<string>("DATEN", "INI", ConfigFile.Default);
            var tempFileName = Path.Combine(tempPath, String.Format("rtpreq{0}.$$$", order.LfdNr));

            // document title
            var title = string.Format("Informationen zur Zahlungsanforderung Nr. {0} Stand {1}", order.LfdNr, DateTime.Now.ToString());

            // create temp document for print
            using (var fs = new FileStream(tempFileName, FileMode.Create, FileAccess.Write))
            {
                using (var sw = new StreamWriter(fs))
                {
                    // truncate names
                    string AName = order.AAlias.Length > 38 ? order.AAlias.Substring(0, 35) + "..." : order.AAlias;
                    string ZName = order.ZName.Length > 38 ? order.ZName.Substring(0, 35) + "..." : order.ZName;

                    makePrintLineTab2(sw, "Ausgestellt am", order.CrtDtTm.ToString());
                    makePrintLineTab2(sw, "Erhalten am", order.RcvDtTm.ToString());
                    makePrintLineSpace(sw);
                    makePrintLineTab2(sw, "Kontobezeichnung", AName);
                    // One row holding the payee name at position 32 and the IBAN label and value
                    // further right (see makePrintLineTab4).
                    makePrintLineTab4(sw, "Zahlungsempfänger", ZName,"IBAN", order.ZIBAN);
                    makePrintLineTab2(sw, "Ende-zu-Ende Referenz", order.E2E_Ref);
                    makePrintLineTab2(sw, "Verwendungszweck", order.Zweck1);
                    // Only non-empty extra purpose lines are printed, each with an empty label so
                    // it lines up under the first purpose line.
                    if (!String.IsNullOrEmpty(order.Zweck2))
                    {
                        makePrintLineTab2(sw, "", order.Zweck2);
                    }
                    if (!String.IsNullOrEmpty(order.Zweck3))
                    {
                        makePrintLineTab2(sw, "", order.Zweck3);
                    }
                    if (!String.IsNullOrEmpty(order.Zweck4))
                    {
                        makePrintLineTab2(sw, "", order.Zweck4);
                    }

                    makePrintLineTab2(sw, "Auftrags-ID", order.OriPmtInf);
                    // Amount with two decimals and the current culture's group separators,
                    // followed by the currency code.
                    makePrintLineTab2(sw, "Betrag", String.Format("{0:N2} {1}", order.Betrag, order.WKZ));
                    makePrintLineSpace(sw);

                    makePrintLineTab2(sw, "Zu beantworten bis", order.Abldat.ToShortDateString());
                    makePrintLineTab2(sw, "Zu bezahlen bis", order.Zahldat.ToShortDateString());

                    // The attachment block appears only when the request came with a document
                    // name.
                    if (!String.IsNullOrEmpty(order.BelegName))
                    {
                        makePrintLineSpace(sw);
                        makePrintLineTab2(sw, "Zahlungsanforderung mit Beleg", order.BelegName);
                        makePrintLineTab2(sw, "Ablageort beim Empfang", order.BelegPath);
                    }

                    // Status
                    makePrintLineSpace(sw);
                    // Each flag compares the stored status string with the name of one
                    // RequestToPayRequestStatus value; at most one can be true, and a status
                    // matching none of them falls through to the "unknown status" text below.
                    bool isNew = order.Status.Equals(RequestToPayRequestStatus.RECEIVED.ToString());
                    bool isChanged = order.Status.Equals(RequestToPayRequestStatus.RESPJOBREADY.ToString());
                    bool isRejected = order.Status.Equals(RequestToPayRequestStatus.RESPJOBSENT.ToString());
                    bool isInOrder = order.Status.Equals(RequestToPayRequestStatus.ORDERCREATED.ToString());
                    bool isHist = order.Status.Equals(RequestToPayRequestStatus.SENT.ToString());

                    // Response details are printed whenever a response code is stored, independent
                    // of which status flag is set.
                    if (!String.IsNullOrEmpty(order.RspStatus))
                    {
                        makePrintLine(sw, "Die Zahlungsanforderung wurde beantwortet");
                        makePrintLineTab2(sw, "Antwort-Code", order.RspStatus);
                        if (!String.IsNullOrEmpty(order.RspStatus))
                        {
                            // The code has the form "STATUS" or "STATUS/REASON"; e.g. "RJCT/X"
                            // prints the status text for RJCT and the reason text for X, while a
                            // code without a slash prints only the status line.
                            String[] status = order.RspStatus.Split('/');
                            makePrintLineTab2(sw, "Antwort-Status", RequestToPayStatusHelper.RequestToPayStatusToText(status[0]));
                            if (status.Length == 2)
                            {
                                makePrintLineTab2(sw, "Begründung", RequestToPayStatusHelper.RequestToPayReasonToText(status[1]));
                            }
                        }
                        // A changed amount or date is shown only for an ACWC response, and each
                        // only when it differs from the requested value.
                        if ("ACWC".Equals(order.RspStatus))
                        {
                            if (order.Betrag != order.RspBetrag)
                            {
                                makePrintLineTab2(sw, "Geänderter Zahlbetrag", String.Format("{0:N2} {1}", order.RspBetrag, order.WKZ));
                            }
                            if (order.Zahldat != order.RspZahlDat)
                            {
                                makePrintLineTab2(sw, "Geändertes Zahldatum", order.RspZahlDat.ToShortDateString());
                            }
                        }
                    }
                    // Aktuelle Bezahl-Situation
                    makePrintLineSpace(sw);
                    // Current payment situation: exactly one message, chosen by the first matching
                    // flag in this order.
                    if (isNew)
                    {
                        makePrintLine(sw, "Die Zahlungsanforderung ist noch nicht beantwortet worden");
                    }
                    else if (isChanged)
                    {
                        makePrintLine(sw, String.Format("Die Antwort der Zahlungsanforderung ist noch nicht versendet worden (Job Nr. {0})", order.JobNr));
                    }
                    else if (isRejected)
                    {
                        // Once the response is sent (RESPJOBSENT), an "AC…" response code
                        // means the request was accepted but no payment order exists yet. Any
                        // other code means it was refused.
                        if (order.RspStatus.StartsWith("AC"))
                        {
                            makePrintLine(sw, "Ein Auftrag zur Bezahlung der Zahlungsanforderung wurde noch nicht angelegt");
                        }
                        else
                        {
                            makePrintLine(sw, "Die Zahlungsanforderung wurde abgelehnt.");
                            makePrintLine(sw, "Ein Auftrag zur Bezahlung kann nicht mehr angelegt werden.");
                        }
                    }
                    else if (isInOrder)
                    {
                        // A positive JobNr means the payment order exists as a job; otherwise the
                        // order number is shown instead.
                        if (order.JobNr > 0)
                        {
                            makePrintLine(sw, String.Format("Auftrag zur Bezahlung ist als Job angelegt mit Nr. {0}", order.JobNr));
                        }
                        else
                        {
                            makePrintLine(sw, String.Format("Auftrag zur Bezahlung ist angelegt mit Nr. {0}", order.OrderNr));
                        }
                    }
                    else if (isHist)
                    {
                        makePrintLine(sw, String.Format("Der Auftrag zur Bezahlung der Zahlungsanforderung wurde versendet (hist. Auftrag Nr. {0})", order.OrderNr));
                    }
                    else
                    {
                        makePrintLine(sw, "Die Zahlungsanforderung hat einen unbekannten Status");
                    }

                    // The response deadline is reported as expired only while a response is still
                    // possible, i.e. not under SENT, ORDERCREATED or RESPJOBSENT. The comparison
                    // is against today's date, so a deadline of today is not yet expired.
                    if (!isHist && !isInOrder && !isRejected)
                    {
                        if (order.Abldat < DateTime.Now.Date)
                        {
                            makePrintLineSpace(sw);
                            makePrintLine(sw, "Die Frist zur Beantwortung der Zahlungsanforderung ist abgelaufen");
                            makePrintLine(sw, ("Ablaufdatum: " + order.Abldat.ToShortDateString()));
                        }
                    }
                    // The payment deadline warning appears for every status except SENT, so it can
                    // follow an open, answered or ordered request alike.
                    if (!isHist)
                    {
                        if (order.Zahldat < DateTime.Now.Date)
                        {
                            makePrintLineSpace(sw);
                            makePrintLine(sw, "Die Frist zur Bezahlung der Zahlungsanforderung ist abgelaufen");
                            makePrintLine(sw, ("Ablaufdatum: " + order.Zahldat.ToShortDateString()));
                        }
                    }

                    makePrintLineSpace(sw);
                    makePrintLineSeparator(sw);
                    makePrintLineSpace(sw);
                }
            }

            // create Document
            var document = new ProfiCash.ViewModels.Print.Document(tempFileName, title);
            document.DocumentTitle = title;
            File.Delete(tempFileName);
            return document;
        }

        /// <summary>
        /// get Information of StatusFile
        /// </summary>
        /// <param name="xmlFileStream"></param>
        /// <returns></returns>
        public static RequestToPayStatusInfo getInfoFromRtpStatusFile(Stream xmlFileStream)
        {
            // rc defaults to 0 for success; only the catch block changes it, to 1 for an
            // IOException and to 9 for any other exception.
            RequestToPayStatusInfo info = new RequestToPayStatusInfo();
            info.rc = 0;

            // The stream is read as given and not closed here, so disposing it stays with the
            // caller.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Document_EPC13320_V20_GBIC4));
            Document_EPC13320_V20_GBIC4 xx = null;

            try
            {
                xx = xmlSerializer.Deserialize(xmlFileStream) as Document_EPC13320_V20_GBIC4;

                // A root or report element that deserializes as null leaves every field at its
                // default while rc stays 0.
                if (xx != null && xx.CdtrPmtActvtnReqStsRpt != null)
                {
                    // Group header
                    if (xx.CdtrPmtActvtnReqStsRpt.GrpHdr != null)
                    {
                        info.MsgId = xx.CdtrPmtActvtnReqStsRpt.GrpHdr.MsgId;
                        // Timestamps are converted to local time; CreDtTm is later compared with
                        // the stored order's update time and written back to the order.
                        info.CreDtTm = xx.CdtrPmtActvtnReqStsRpt.GrpHdr.CreDtTm.ToLocalTime();
                        if (xx.CdtrPmtActvtnReqStsRpt.GrpHdr.InitgPty.Nm != null)
                        {
                            info.GrpHdrPtyName = xx.CdtrPmtActvtnReqStsRpt.GrpHdr.InitgPty.Nm;
                        }
                        else
                        {
                            info.GrpHdrPtyName = "";
                        }
                    }

                    // Original group info and status
                    if (xx.CdtrPmtActvtnReqStsRpt.OrgnlGrpInfAndSts != null)
                    {
                        info.OrgnlMsgId = xx.CdtrPmtActvtnReqStsRpt.OrgnlGrpInfAndSts.OrgnlMsgId;
                        info.OrgnlCreDtTm = xx.CdtrPmtActvtnReqStsRpt.OrgnlGrpInfAndSts.OrgnlCreDtTm.ToLocalTime();
                    }
                    // Original payment info and status
                    if (xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts != null && xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts.Length != 0)
                    {
                        // Only the first payment-info group and its first transaction are read;
                        // further groups or transactions in the same file are ignored.
                        info.OrgnlPmtInfId = xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].OrgnlPmtInfId;
                        if (xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts != null && xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts.Length != 0)
                        {
                            info.OrgnlEndToEndId = xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].OrgnlEndToEndId;
                            info.TxSts = xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].TxSts;
                            if (xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].StsRsnInf != null
                                && xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].StsRsnInf.Length != 0
                                && xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].StsRsnInf[0].Rsn != null)
                            {
                                // Only the code of the first reason entry is kept, as a string.
                                info.StsRsnInfCd = xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].StsRsnInf[0].Rsn.Item.ToString();
                            }
                            if (xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].OrgnlTxRef != null)
                            {
                                // Amount and both account identifiers come from the original
                                // transaction reference; the account ids are taken via ToString of
                                // their Item.
                                info.OrgnlTxRefAmt = xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].OrgnlTxRef.Amt.Item.Value;
                                info.OrgnlTxRefDbtrAcctIban = xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].OrgnlTxRef.DbtrAcct.Id.Item.ToString();
                                info.OrgnlTxRefCdtrAcctIban = xx.CdtrPmtActvtnReqStsRpt.OrgnlPmtInfAndSts[0].TxInfAndSts[0].OrgnlTxRef.CdtrAcct.Id.Item.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Serializer errors and exceptions raised while walking sub-elements that are
                // absent, such as a missing InitgPty or OrgnlTxRef.Amt, all land in the rc 9
                // branch.
                if (e is IOException)
                {
                    info.rc = 1;
                    info.Message = "Die Datei konnte nicht gefunden werden.";
                }
                else
                {
                    info.rc = 9;
                    info.Message = "Die Datei beinhaltet keine (gültigen) SEPA-Zahlungsanforderungen.";
                }
            }
            return info;
        }

        /// <summary>
        /// get text infos of status code
        /// </summary>
        /// <param name="rtpInfo"></param>
        private static void setStatusInformation(ref RequestToPayStatusInfo rtpInfo)
        {
            // The status text is always set, but the reason text only for RJCT, where a missing
            // reason code gets a fixed explanatory sentence. For other statuses StsRsnInfCdText
            // keeps its previous value, and the ref parameter lets the caller's variable carry the
            // result.
            rtpInfo.TxStsText = RequestToPayStatusHelper.RequestToPayStatusToText(rtpInfo.TxSts);

            if ("RJCT".Equals(rtpInfo.TxSts))
            {
                if (String.IsNullOrEmpty(rtpInfo.StsRsnInfCd))
                {
                    rtpInfo.StsRsnInfCdText = "Es wurde kein Grund für die Zurückweisung angegeben";
                }
                else
                {
                    rtpInfo.StsRsnInfCdText = RequestToPayStatusHelper.RequestToPayReasonToText(rtpInfo.StsRsnInfCd);
                }
            }
        }

        /// <summary>
        /// update request to pay order - if exist
        /// </summary>
        /// <param name="rtpInfo"></param>
        /// <returns></returns>
        private static IRequestToPay updateRtpOrder(ref RequestToPayStatusInfo rtpInfo)
        {
            // Looks up the stored order by the original payment-info id; when none exists, the
            // method returns null and leaves UpdateRc untouched.
            IRequestToPay order = null;
            IRequestToPayService service = IoC.Get<IRequestToPayService>();

            // get order from local database by id
            order = service.getOrderById(rtpInfo.OrgnlPmtInfId);

            // Datenpunkt vorhanden?
            if (order != null)
            {
                // is incoming StatusFile older than order
                if (rtpInfo.CreDtTm < getOrderUpdateDateTime(order))
                {
                    // UpdateRc 1 leaves the order unchanged. Example: a stored update at 14:30:05
                    // and a report created at 14:29:59 on the same day.
                    rtpInfo.UpdateRc = 1;
                }
                // is order already paid
                else if ("PAID".Equals(order.Status))
                {
                    // UpdateRc 2: an order whose status is PAID is never overwritten.
                    rtpInfo.UpdateRc = 2;
                }
                else
                {
                    // UpdateRc 0: the report's status replaces the stored one and its creation
                    // time becomes the order's update time, so an older report processed later is
                    // turned away by the check above.
                    rtpInfo.UpdateRc = 0;
                    order.Status = rtpInfo.TxSts;
                    
                    // A rejection is stored as status plus reason: TxSts RJCT with reason code X
                    // gives "RJCT/X", and an empty reason gives "RJCT/".
                    if (RequestToPayStatusHelper.RequestToPayCode(rtpInfo.TxSts) == RequestToPayStatus.RJCT)
                    {
                        // save status reason by code
                        order.Status += "/" + rtpInfo.StsRsnInfCd;
                    }
                    
                    setOrderUpdateDateTime(ref order, rtpInfo.CreDtTm);
                    // Persists the changed order through the service; the same instance is
                    // returned for printing.
                    service.Update(order);
                }
            }
            return order;
        }

        private static DateTime getOrderUpdateDateTime(IRequestToPay order)
        {
            // Combines the date UpdateDatum with the time string UpdateZeit, where an empty time
            // counts as midnight. Example: "14:30:05" parses to 52205 seconds, which are added to
            // UpdateDatum. A string TimeSpan.Parse cannot read makes this method throw.
            Double totalSec = string.IsNullOrEmpty(order.UpdateZeit) ? 0 : TimeSpan.Parse(order.UpdateZeit).TotalSeconds;
            return order.UpdateDatum.AddSeconds(totalSec);
        }

        private static void setOrderUpdateDateTime(ref IRequestToPay order, DateTime updateTime)
        {
            // Reverse of getOrderUpdateDateTime. The time is kept only to whole seconds, so
            // fractions of a second are dropped and later comparisons see the truncated value.
            order.UpdateDatum = updateTime.Date;
            order.UpdateZeit = updateTime.ToString("HH:mm:ss");
        }

        /// <summary>
        /// Prints one response block in the left-aligned two- and four-column layout; always
        /// returns true.
        /// </summary>
        private static bool printInfoForResponse(StreamWriter sw, RequestToPayStatusInfo rtpInfo)
        {
            // truncate name
            string pName = rtpInfo.GrpHdrPtyName == null ? "" : rtpInfo.GrpHdrPtyName.Length > 38 ? rtpInfo.GrpHdrPtyName.Substring(0, 35) + "..." : rtpInfo.GrpHdrPtyName;

            makePrintLineTab2(sw, "Konto", rtpInfo.OrgnlTxRefCdtrAcctIban);
            makePrintLineTab4(sw, "Zahlungsempfänger", pName, "IBAN", rtpInfo.OrgnlTxRefCdtrAcctIban);
            makePrintLineTab2(sw, "Ende-zu-Ende Referenz", rtpInfo.OrgnlEndToEndId);
            makePrintLineTab2(sw, "Betrag", rtpInfo.OrgnlTxRefAmt.ToString("n2"));
            makePrintLineTab2(sw, "Auftrags-ID", rtpInfo.OrgnlPmtInfId);
            // The status code is TxSts alone, or TxSts + "/" + reason when a reason code exists.
            string rc = string.IsNullOrEmpty(rtpInfo.StsRsnInfCd) ? "" : "/" + rtpInfo.StsRsnInfCd;
            makePrintLineTab2(sw, "Status-Code", rtpInfo.TxSts + rc);
            makePrintLineTab2(sw, "Status-Nachricht", rtpInfo.TxStsText);
            makePrintLineTab2(sw, "Status-Hinweis", rtpInfo.StsRsnInfCdText);
            makePrintLineTab2(sw, "Datum", rtpInfo.CreDtTm.ToString());

            makePrintLineSpace(sw);
            makePrintLineSeparator(sw);
            makePrintLineSpace(sw);
            return true;
        }

        /// <summary>
        /// Prints one numbered block per zip entry with values right-aligned at TAB2POS, wrapping
        /// the three free-text fields. A null order gives a fixed message. Otherwise UpdateRc picks
        /// the message (0 updated, 1 newer status present, 2 already paid, any other value an error
        /// text), followed by the order's number, status and update time. Always returns true.
        /// </summary>
        private static bool printInfo(StreamWriter sw, int num, RequestToPayStatusInfo rtpInfo, IRequestToPay order)
        {
            makePrintLine(sw, string.Format("Statusinformation Nummer {0}", num));
            makePrintLineTab2R(sw, "eigene IBAN", rtpInfo.OrgnlTxRefCdtrAcctIban);
            makePrintLineTab2R(sw, "Zahler IBAN", rtpInfo.OrgnlTxRefDbtrAcctIban);
            makePrintLineTab2R(sw, "Ende-zu-Ende Referenz", rtpInfo.OrgnlEndToEndId);
            makePrintLineTab2R(sw, "Betrag", rtpInfo.OrgnlTxRefAmt.ToString("n2"));
            makePrintLineTab2R(sw, "Auftrags-ID", rtpInfo.OrgnlPmtInfId);
            string rc = string.IsNullOrEmpty(rtpInfo.StsRsnInfCd) ? "" : "/" + rtpInfo.StsRsnInfCd;
            makePrintLineTab2R(sw, "Status-Code", rtpInfo.TxSts + rc);
            makePrintLineTab2Rw(sw, "Status-Nachricht", rtpInfo.TxStsText);
            makePrintLineTab2Rw(sw, "Status-Hinweis", rtpInfo.StsRsnInfCdText);
            makePrintLineTab2Rw(sw, "Datum", rtpInfo.CreDtTm.ToString());

            makePrintLineSpace(sw);
            if (order == null)
            {
                makePrintLine(sw, "Es konnte kein Zahlungsauftrag zugeordnet werden!");
            }
            else
            {
                if (rtpInfo.UpdateRc == 0)
                {
                    makePrintLine(sw, "Zugeordneter Zahlungsauftrag wurde aktualisiert!");
                }
                else if (rtpInfo.UpdateRc == 1)
                {
                    makePrintLine(sw, "Zugeordneter Zahlungsauftrag hat bereits neueren Status!");
                }
                else if (rtpInfo.UpdateRc == 2)
                {
                    makePrintLine(sw, "Zahlungsauftrag wurde bereits bezahlt und ist abgeschlossen!");
                }
                else
                {
                    makePrintLine(sw, "Fehler beim Aktualisieren des Status");
                }
                makePrintLineTab2R(sw, "Auftragsnummer", order.LfdNr.ToString());
                makePrintLineTab2R(sw, "Status", order.Status);
                // Shows the order's update time as rebuilt by getOrderUpdateDateTime; after an
                // update this is the report's creation time without fractions of a second.
                makePrintLineTab2R(sw, "Datum", getOrderUpdateDateTime(order).ToString());
            }

            makePrintLineSeparator(sw);
            makePrintLineSpace(sw);

            return true;
        }

        /// <summary>
        /// Full-width row. Each row in this layout is a PRINTROW line followed by one line per
        /// cell, with the text first and pipe-separated attributes after it; the last attribute is
        /// the horizontal position, here 2.
        /// </summary>
        private static void makePrintLine(StreamWriter sw, string text)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");
            sw.WriteLine(text + "|Regular|10|118|Black|Left|2|");
        }

        /// <summary>
        /// Splits 120 units evenly among the non-null texts and places the cells at 2, 2+w, 2+2w
        /// and 2+3w, advancing the position for each slot even when its text is null. Example: four
        /// texts give w 30 and positions 2, 32, 62, 92. The first text is bold.
        /// </summary>
        private static void makePrintLineTab(StreamWriter sw, string text1 = null, string text2 = null, string text3 = null, string text4 = null)
        {
            int tabs = 0;
            sw.WriteLine("PRINTROW|118|NORMAL");
            if (text1 != null)
            {
                tabs++;
            }
            if (text2 != null)
            {
                tabs++;
            }
            if (text3 != null)
            {
                tabs++;
            }
            if (text4 != null)
            {
                tabs++;
            }
            int tabpos = 120 / tabs; // Druckfensterbreite 120
            int pos = 2;
            int tab = pos;
            if (text1 != null)
            {
                sw.WriteLine(String.Format("{0}|Bold|10|118|Black|Left|{1}|", text1, tab));
            }
            tab += tabpos;
            if (text2 != null)
            {
                sw.WriteLine(String.Format("{0}|Regular|10|118|Black|Left|{1}|", text2, tab));
            }
            tab += tabpos;
            if (text3 != null)
            {
                sw.WriteLine(String.Format("{0}|Regular|10|118|Black|Left|{1}|", text3, tab));
            }
            tab += tabpos;
            if (text4 != null)
            {
                sw.WriteLine(String.Format("{0}|Regular|10|118|Black|Left|{1}|", text4, tab));
            }
        }

        /// <summary>
        /// Label in bold at position 2, value in regular type at 32; a null text simply leaves out
        /// its cell.
        /// </summary>
        private static void makePrintLineTab2(StreamWriter sw, string text1, string text2)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");
            int pos = 2;
            if (text1 != null)
            {
                sw.WriteLine(String.Format("{0}|Bold|10|118|Black|Left|{1}|", text1, pos));
            }
            pos += 30;
            if (text2 != null)
            {
                sw.WriteLine(String.Format("{0}|Regular|10|118|Black|Left|{1}|", text2, pos));
            }
        }
        /// <summary>
        /// Like makePrintLineTab2, but the value cell is right-aligned at TAB2POS (80).
        /// </summary>
        private static void makePrintLineTab2R(StreamWriter sw, string text1, string text2)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");
            int pos = 2;
            if (text1 != null)
            {
                sw.WriteLine(String.Format("{0}|Bold|10|118|Black|Left|{1}|", text1, pos));
            }
            pos = TAB2POS;
            if (text2 != null)
            {
                sw.WriteLine(String.Format("{0}|Regular|10|118|Black|Right|{1}|", text2, pos));
            }
        }
        /// <summary>
        /// Values shorter than TAB2POS characters (null counts as empty) go through
        /// makePrintLineTab2R unchanged. Longer values are split at spaces. A word is appended
        /// while chunk length plus word length stays below TAB2POS; otherwise the chunk is written
        /// right-aligned and a new row starts with a blank bold label. The first chunk starts with
        /// a space, later ones with the word that overflowed. A word of TAB2POS characters or more
        /// ends up alone on its row.
        /// </summary>
        private static void makePrintLineTab2Rw(StreamWriter sw, string text1, string text2)
        {

            if (text2 == null)
            {
                text2 = string.Empty;
            }
            if (text2.Length < TAB2POS)
            {
                makePrintLineTab2R(sw, text1, text2);
                return;
            }
            sw.WriteLine("PRINTROW|118|NORMAL");
            if (text1 != null)
            {
                sw.WriteLine(text1 + "|Bold|10|118|Black|Left|2|");
            }
            string[] texts = text2.Split(' ');
            string stext = "";
            foreach (string s in texts)
            {
                if (stext.Length + s.Length < TAB2POS)
                {
                    stext = stext + " " + s;
                }
                else
                {
                    sw.WriteLine(String.Format("{0}|Regular|10|118|Black|Right|{1}|", stext, TAB2POS));
                    sw.WriteLine("PRINTROW|118|NORMAL");
                    sw.WriteLine("      |Bold|10|118|Black|Left|2|");
                    stext = s;
                }
            }
            sw.WriteLine(String.Format("{0}|Regular|10|118|Black|Right|{1}|", stext, TAB2POS));
        }

        /// <summary>
        /// Four cells on one row: bold label at 2, its value at 32, a second bold label at 62 and
        /// its value at 72.
        /// </summary>
        private static void makePrintLineTab4(StreamWriter sw, string text1, string text2, string text3, string text4)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");
            int pos = 2;
            if (text1 != null)
            {
                sw.WriteLine(String.Format("{0}|Bold|10|118|Black|Left|{1}|", text1, pos));
            }
            pos += 30;
            if (text2 != null)
            {
                sw.WriteLine(String.Format("{0}|Regular|10|118|Black|Left|{1}|", text2, pos));
            }
            pos += 30;
            if (text3 != null)
            {
                sw.WriteLine(String.Format("{0}|Bold|10|118|Black|Left|{1}|", text3, pos));
            }
            pos += 10;
            if (text4 != null)
            {
                sw.WriteLine(String.Format("{0}|Regular|10|118|Black|Left|{1}|", text4, pos));
            }
        }

        /// <summary>
        /// Horizontal separator entry written between printed blocks.
        /// </summary>
        private static void makePrintLineSeparator(StreamWriter sw)
        {
            sw.WriteLine("SEPARATOR|0|0");
        }

        private static void makePrintLineSpace(StreamWriter sw)
        {
            // Empty spacer row used for vertical gaps.
            sw.WriteLine("PRINTROW|118|LEER");
        }

    }

    #region Struktur

    /// <summary>
    /// RequestToPayFileInfo
    /// </summary>
    public class RequestToPayFileInfo
    {
        public int rc;
        public int NbOfTxsl;
        public string CtrlSum;
        public string Name;
        public string Iban;
        /// <summary>
        /// Three message slots are allocated up front, each null until set.
        /// </summary>
        public string[] Message = new string[3];
        public string XmlFilename;
    }

    /// <summary>
    /// RequestToPayPaymentInfo
    /// </summary>
    public class RequestToPayPaymentInfo
    {
        /// <summary>
        /// All payment fields, the amount included, are held as strings.
        /// </summary>
        public string DbtrName;
        public string DbtrIban;
        public string CdtTrfTxEndToEndId;
        public string CdtTrfTxAmt;
        public string CdtTrfTxCur;
        public string CdtTrfTxName;
        public string CdtTrfTxIban;
        public string CdtTrfTxUstrd;
        public string CdtTrfTxNclsdFileNm;
    }

    /// <summary>
    /// RequestToPayFile
    /// </summary>
    public class RequestToPayFile
    {
        /// <summary>
        /// Pairs file-level data with the payment entries; PaymentInfos has no initializer and
        /// stays null until assigned.
        /// </summary>
        public RequestToPayFileInfo FileInfo;
        public List<RequestToPayPaymentInfo> PaymentInfos;
    }

    /// <summary>
    /// RequestToPayOrderFile
    /// Auftragsdaten für XML
    /// </summary>
    public class RequestToPayOrderFile
    {
        /// <summary>
        /// Same file-level record as in RequestToPayFile, combined with one order instead of a list
        /// of payment entries.
        /// </summary>
        public RequestToPayFileInfo FileInfo;
        public IRequestToPayRequest Order;
    }

    #endregion
}
