/*
 * Reads Verification-of-Payee responses into a VoPResponse and can add amounts taken from the
 * submitted payment file. ParseVoPResponseFile picks a reader from the file suffix. Single XML
 * files and every ZIP entry are deserialized into a pain.002 Document and mapped by
 * ParsePain002File, which uses getMatchTxInfo for each listed transaction. The ZIP path also finds
 * each entry's original payment file under the configured data folder, enriches that part through
 * GetAdditionalOrderInfo, and merges all parts into one result. Text files describe a single
 * payment as key=value lines. Failures are reported through the response's error and errorMessage
 * fields.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Models.VerificationOfPayee;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ProfiCash.Helpers
{
    /// <summary>
    /// Registered as a single instance, so one object serves every caller; the lazily created
    /// logger is its only state.
    /// </summary>
    [IoCRegistration(typeof(IVOPFileHelper), IoCInstantiationType.Single)]
    public class VOPFileHelper : IVOPFileHelper
    {
        private Logger logger;
        /// <summary>
        /// The logger is created on first access and then reused; only ParseTxtFile writes to it.
        /// </summary>
        protected Logger Log
        {
            get
            {
                if (logger == null)
                    logger = Logger.Get("vopreport");
                return logger;
            }
        }
        #region IVOPFileHelper

        /// <summary>
        /// The suffix decides the reader, compared case-insensitively. ext is appended only when
        /// the name ends in VOP, so "abc.vop" with ext "zip" becomes "abc.vop.zip" and goes to the
        /// ZIP reader, while "abc.xml" ignores ext. Any other suffix returns null instead of a
        /// response, so callers must check for null.
        /// </summary>
        public VoPResponse ParseVoPResponseFile(string fileName, string ext, bool isSignMode)
        {
            var filePath = fileName;
            if (filePath.EndsWith("VOP", StringComparison.OrdinalIgnoreCase))
            {
                filePath += "." + ext;
            }
            if (filePath.EndsWith("XML", StringComparison.OrdinalIgnoreCase))
                return ProcessPain002File(filePath, isSignMode);
            else if (filePath.EndsWith("ZIP", StringComparison.OrdinalIgnoreCase))
                return ProcessPain002Zip(filePath, isSignMode);
            else if (filePath.EndsWith("TXT", StringComparison.OrdinalIgnoreCase))
                return ParseTxtFile(filePath, isSignMode);
            else
            return null;
        }

        //for batch
        private VoPResponse ProcessPain002Zip(string zipFilePath, bool isSignMode)
        {
            // The "daten" value from the INI section is the base data folder, and its "vop"
            // subfolder is where original payment files are looked up.
            var settings = IoC.Get<IConfigurationService>();
            var sp = settings.GetValue<string>("daten", "INI");
            // This object collects the merged result, and error stays false unless a part or an
            // exception sets it.
            var response = new VoPResponse { error = false };
            response.isSignMode = isSignMode;
            var responses = new List<VoPResponse>();
            try
            {
                var count = 0;
                var countWithoutAssignment = 0;
                // A missing file returns an error response at once, without the message box that
                // the catch block shows.
                if (!File.Exists(zipFilePath))
                {
                    response.error = true;
                    response.errorMessage = "File does not exist.";
                    return response;
                }

                using (var fileStream = new FileStream(zipFilePath, FileMode.Open))
                using (var zipStream = new ZipArchive(fileStream))
                {
                    // Each entry is read as a pain.002 Document. If any entry fails to open or
                    // deserialize, the whole run jumps to the catch, so earlier parts are never
                    // merged.
                    foreach (var xmlFile in zipStream.Entries)
                    {
                        count++;
                        using (var xmlReader = new StreamReader(xmlFile.Open()))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(Document));
                            var xmlVop = serializer.Deserialize(xmlReader) as Document;
                            var responsePart = ParsePain002File(xmlVop, isSignMode);
                            //get OriginalMsgId and search the original payment file in {daten}\vop\{OriginalMsgId:_}.xml
                            var id = responsePart.OrgnlMsgId.Replace(":", "_");
                            var vopFolder = Path.Combine(sp, "vop");
                            var orgFilePath = Path.Combine(vopFolder, id) + ".xml";
                            // The id comes from the response content, so the path is checked to
                            // resolve inside the vop folder before it is read or deleted.
                            var isInVopFolder = IsInsideFolder(vopFolder, orgFilePath);
                            if (isInVopFolder && File.Exists(orgFilePath))
                            {
                                // This fills amounts, sums and the part's warning text from the
                                // original payment; a cross-check is requested.
                                var succ = GetAdditionalOrderInfo(responsePart, orgFilePath, true);
                            }
                            else
                            {
                                // Parts without an original file keep only the control sum and
                                // zero sub-sums, which is what the warning appended after the
                                // merge refers to.
                                countWithoutAssignment++;
                            }
                            responses.Add(responsePart);
                            // Deleting the original after use means each payment file can be
                            // matched once; File.Delete does not fail when the file is already
                            // absent.
                            if (isInVopFolder)
                                File.Delete(orgFilePath);
                        }
                    }
                }
                //merge responses
                if (responses.Any())
                {
                    // Legal notices are taken from the first part only, while the per-part notices
                    // of the other entries are not copied.
                    if (responses.FirstOrDefault() != null)
                        response.legal_notice.AddRange(responses.FirstOrDefault().legal_notice);
                    foreach (var current in responses)
                    {
                        // The merged error is true if any part failed. Error texts are joined
                        // without a separator and warnings with a newline.
                        response.error = response.error || current.error;
                        if (!string.IsNullOrEmpty(current.errorMessage))
                            response.errorMessage += current.errorMessage;
                        if (!string.IsNullOrEmpty(current.warningMessage))
                            response.warningMessage += (string.IsNullOrEmpty(response.warningMessage) ? string.Empty : "\n") + current.warningMessage;
                        response.closeMatchList.AddRange(current.closeMatchList);
                        response.noMatchList.AddRange(current.noMatchList);
                        response.notApplList.AddRange(current.notApplList);
                        // Counts and sums are plain totals over all parts, for example parts with
                        // 3 and 2 matches give numberMatch 5.
                        response.numberCloseMatch += current.numberCloseMatch;
                        response.numberMatch += current.numberMatch;
                        response.numberNoMatch += current.numberNoMatch;
                        response.numberNotAppl += current.numberNotAppl;
                        response.numberTotal += current.numberTotal;
                        response.sumMatch += current.sumMatch;
                        response.sumCloseMatch += current.sumCloseMatch;
                        response.sumNoMatch += current.sumNoMatch;
                        response.sumNotAppl += current.sumNotAppl;
                        response.sumTotal += current.sumTotal;
                    }
                    // With two unassigned parts this appends a new line saying that no assignment
                    // was possible for 2 payment files.
                    if (countWithoutAssignment > 0)
                        response.warningMessage += $"\nZu {countWithoutAssignment} Zahlungsdateien konnte keine Zuordung erfolgen.\nDie angezeigte Betragssumme kann abweichen.";
                }
            }
            catch (Exception ex)
            {
                // An IOException, including a locked file, is reported as "file not found";
                // anything else counts as an invalid response file. Both are shown to the user
                // with the exception text.
                if (ex is IOException)
                    response.errorMessage = "Die Datei konnte nicht gefunden werden.\n" + zipFilePath;
                else
                    response.errorMessage = "Die Antwortdatei ist ungültig.\n" + zipFilePath;
                response.error = true;
                IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(response.errorMessage + "\n\nException:\n" + ex.Message);
            }
            return response;
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // Both paths are made absolute, and the base gets exactly one trailing separator, so
            // "C:\daten\vop2\x.xml" does not count as inside "C:\daten\vop". The comparison
            // ignores case.
            var baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        //for single downloaded response (order confirmation in order might not match with zip!)
        private VoPResponse ProcessPain002File(string xmlFilePath, bool isSignMode)
        {
            // Unlike the ZIP path, no original payment file is looked up here, so amounts and
            // sub-sums stay unset.
            var response = new VoPResponse();
            response.isSignMode = isSignMode;
            try
            {
                // Load Xml File
                var xDoc = new XmlDocument();
                // With no resolver, Load fetches no external DTDs or entities.
                xDoc.XmlResolver = null;
                xDoc.Load(xmlFilePath);
                var root = xDoc.DocumentElement;
                // The root gets a default namespace declaration and the document is written back
                // out as text, so when that text is deserialized, unprefixed elements are read in
                // the pain.002.001.10 namespace.
                root.SetAttribute("xmlns", "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10");
                var sw = new StringWriter();
                var xw = new XmlTextWriter(sw);
                xDoc.WriteTo(xw);
                var strReader = new StringReader(sw.ToString());
                // Now create StringReader 
                // that can be used to build a XmlTextReader
                // and set it to the XmlSerializer
                var ser = new System.Xml.Serialization.XmlSerializer(typeof(Document));
                Document xmlVop = null;
                xmlVop = ser.Deserialize(strReader) as Document;
                // On success the parsed response replaces the initial one; isSignMode is passed
                // through.
                response = ParsePain002File(xmlVop, isSignMode);
            }
            catch (Exception ex)
            {
                if (ex is IOException)
                    response.errorMessage = "Die Datei konnte nicht gefunden werden.\n" + xmlFilePath;
                else
                response.errorMessage = "Die Antwortdatei ist ungültig.\n" + xmlFilePath;
                // Error handling matches the ZIP path: a message text, the error flag, and a
                // message box.
                response.error = true;
                IoC.Get<IMainWindowViewModel>().ShowMessageBoxError(response.errorMessage + "\n\nException:\n" + ex.Message);
            }

            return response;
        }

        /// <summary>
        /// If the document, its report or its group info is missing, an empty response is returned
        /// with only isSignMode set and no error flag. A non-numeric transaction count makes
        /// int.Parse throw, and the calling readers report that as an invalid file.
        /// </summary>
        private VoPResponse ParsePain002File(Document xmlVop, bool isSignMode)
        {
            var response = new VoPResponse();
            response.isSignMode = isSignMode;
            if (xmlVop != null && xmlVop.CstmrPmtStsRpt != null && xmlVop.CstmrPmtStsRpt.OrgnlGrpInfAndSts != null)
            {
                // Header
                // OriginalMessageIdentification
                response.OrgnlMsgId = xmlVop.CstmrPmtStsRpt.OrgnlGrpInfAndSts.OrgnlMsgId;
                // OriginalNumberOfTransactions
                response.numberTotal = int.Parse(xmlVop.CstmrPmtStsRpt.OrgnlGrpInfAndSts.OrgnlNbOfTxs);
                // OriginalControlSum
                response.sumTotal = xmlVop.CstmrPmtStsRpt.OrgnlGrpInfAndSts.OrgnlCtrlSum;
                //info for bank
                if (xmlVop.CstmrPmtStsRpt.OrgnlGrpInfAndSts != null && xmlVop.CstmrPmtStsRpt.OrgnlGrpInfAndSts.StsRsnInf != null &&
                   xmlVop.CstmrPmtStsRpt.OrgnlGrpInfAndSts.StsRsnInf.Length > 0)
                {
                    // Additional-info lines from the group status reasons are collected as legal
                    // notices.
                    foreach (var info in xmlVop.CstmrPmtStsRpt.OrgnlGrpInfAndSts.StsRsnInf)
                    {
                        if (info.AddtlInf != null) response.legal_notice.AddRange(info.AddtlInf);
                    }
                }


                if (xmlVop.CstmrPmtStsRpt.OrgnlPmtInfAndSts != null)
                {
                    //look out for payment information
                    foreach (var pmtInfo in xmlVop.CstmrPmtStsRpt.OrgnlPmtInfAndSts)
                    {
                        if (pmtInfo.NbOfTxsPerSts != null)
                        {
                            //get number of statuses
                            foreach (var txCount in pmtInfo.NbOfTxsPerSts)
                            {
                                // Counts are summed over all payment blocks by status code, and
                                // unknown codes are ignored. For example, RCVC 3 and RVNM 1 give
                                // numberMatch 3 and numberNoMatch 1.
                                if (txCount.DtldSts == "RCVC")
                                    response.numberMatch += int.Parse(txCount.DtldNbOfTxs);
                                else if (txCount.DtldSts == "RVMC")
                                    response.numberCloseMatch += int.Parse(txCount.DtldNbOfTxs);
                                else if (txCount.DtldSts == "RVNM")
                                    response.numberNoMatch += int.Parse(txCount.DtldNbOfTxs);
                                else if (txCount.DtldSts == "RVNA")
                                    response.numberNotAppl += int.Parse(txCount.DtldNbOfTxs);
                            }

                            // Transaction details are read only inside a block that also has
                            // status counts. RCVC transactions are not listed;
                            // GetAdditionalOrderInfo later treats unlisted payments as matches.
                            if (pmtInfo.TxInfAndSts != null)
                            {
                                //get transaction infos
                                foreach (var payment in pmtInfo.TxInfAndSts)
                                {
                                    if (payment.TxSts == "RVMC")
                                    {
                                        var tx = getMatchTxInfo(payment);
                                        response.closeMatchList.Add(tx);
                                    }
                                    else if (payment.TxSts == "RVNM")
                                    {
                                        var tx = getMatchTxInfo(payment);
                                        response.noMatchList.Add(tx);
                                    }
                                    else if (payment.TxSts == "RVNA")
                                    {
                                        var tx = getMatchTxInfo(payment);
                                        response.notApplList.Add(tx);
                                    }
                                }
                            }
                        }
                    }//eo payment infos
                }

            }//eo root StatusReport

            return response;
        }

        /// <summary>
        /// Builds one list entry from the original reference. The IBAN is the account id item as
        /// text. The creditor name is filled only when the party is a PartyIdentification135. Only
        /// the first status reason is used: its first additional-info line becomes actual_name and
        /// its reason item becomes reasonCode.
        /// </summary>
        private VoPMatchTxInfo getMatchTxInfo(PaymentTransaction105 transaction)
        {
            var result = new VoPMatchTxInfo();
            result.id = transaction.OrgnlEndToEndId;
            result.iban = transaction.OrgnlTxRef.CdtrAcct.Id.Item.ToString();
            if (transaction.OrgnlTxRef.Cdtr.Item is PartyIdentification135 myDbtr)
            {
                result.creditor_name = myDbtr.Nm;
            }
            if (transaction.StsRsnInf != null)
            {
                if (transaction.StsRsnInf[0].AddtlInf != null)
                    result.actual_name = transaction.StsRsnInf[0].AddtlInf[0];
                if (transaction.StsRsnInf[0].Rsn != null)
                    result.reasonCode = transaction.StsRsnInf[0].Rsn.Item;
            }
            return result;
        }

        private VoPResponse ParseTxtFile(string txtfile, bool isSignMode)
        {
            Log.Trace("ParseTxtFile: " + txtfile);
            var result = new VoPResponse();
            // Gathers the single payment's IBAN and deviating name while lines are read.
            var match = new VoPMatchTxInfo(); ;
            var legalNotice = new List<string>();
            // The code starts as the opt-out value and isOptOut starts true. Both change only when
            // a VOP_PRUEFERGEBNIS line is seen.
            var code = VopMatch.Code(VopMatch.Type.OptOut);
            result.isOptOut = true;
            result.isSignMode = isSignMode;
            try
            {
                // Encoding.Default reads the file in the system's default code page.
                using (StreamReader sr = new StreamReader(txtfile, Encoding.Default))
                {
                    string line;
                    bool isLegalNotice = false;
                    var countLegal = 0;
                    while ((line = sr.ReadLine()) != null)
                    {
                        Log.Trace("ParseTxtFile: " + line);
                        // Lines between the AUFKLAERUNGSTEXT ... BEGIN and ... END markers are
                        // kept verbatim as notice text, and key lines are recognised only outside
                        // that block.
                        if (line.StartsWith("AUFKLAERUNGSTEXT") && line.EndsWith("BEGIN")) isLegalNotice = true;
                        else if (line.StartsWith("AUFKLAERUNGSTEXT") && line.EndsWith("END")) isLegalNotice = false;
                        else if (isLegalNotice)
                        {
                            legalNotice.Add(line);
                            countLegal++;
                        }
                        else if (line.StartsWith("IBAN_EMPFAENGER=")) match.iban = line.Split('=')[1];
                        else if (line.StartsWith("ABWEICHENDER_EMPFAENGERNAME=")) match.actual_name = line.Split('=')[1];
                        else if (line.StartsWith("VOP_PRUEFERGEBNIS=")) { code = line.Split('=')[1]; result.isOptOut = false; }
                        else if (line.StartsWith("GRUND_RVNA=")) result.errorMessage = line.Split('=')[1];
                    }
                }
            }
            catch (Exception ex)
            {
                // No message box is shown here, and lines read before the failure are still turned
                // into a result below.
                if (ex is IOException)
                    result.errorMessage = "Die Datei konnte nicht gefunden werden.\n" + txtfile;
                else
                result.errorMessage = "Die Antwortdatei ist ungültig.\n" + txtfile;
                result.error = true;
            }

            // Each notice line is prefixed with the final result code and a space.
            foreach (var legal in legalNotice) result.legal_notice.Add(code + " " + legal);

            // An opt-out keeps every count at zero. Otherwise numberTotal is 1, and at most one
            // list gets an entry with an empty id. A match code, or an unknown one, adds no list
            // entry, and Pending is counted as not applicable.
            if (!result.isOptOut)
            {
                result.numberTotal = 1;
                if (code.Equals(VopMatch.Code(VopMatch.Type.NoMatch)))
                {
                    result.numberNoMatch = 1;
                    result.noMatchList.Add(new VoPMatchTxInfo { creditor_name = match.creditor_name, iban = match.iban, id = string.Empty });
                }
                else if (code.Equals(VopMatch.Code(VopMatch.Type.CloseMatch)))
                {
                    result.numberCloseMatch = 1;
                    result.closeMatchList.Add(new VoPMatchTxInfo { creditor_name = match.creditor_name, iban = match.iban, id = string.Empty, actual_name = match.actual_name });
                }
                else if (code.Equals(VopMatch.Code(VopMatch.Type.NotApplicable)) || code.Equals(VopMatch.Code(VopMatch.Type.Pending)))
                {
                    result.numberNotAppl = 1;
                    result.notApplList.Add(new VoPMatchTxInfo { creditor_name = match.creditor_name, iban = match.iban, id = string.Empty, reasonCode = match.reasonCode });
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false when the file is missing, or when the parser returns null or reports that
        /// the file is not a payment file. Otherwise it counts and sums all payments, and takes
        /// that sum as sumTotal only if the response had none.
        /// </summary>
        public bool GetAdditionalOrderInfo(VoPResponse response, string filePath, bool doCrossCheck = true)
        {
            //read info from original payment
            if (!File.Exists(filePath))
                return false;

            var xmlParser = IoC.Get<IXmlParser>().Pain00100109(filePath);
            if (xmlParser == null || !xmlParser.IsPaymentFile) return false;
            var paymentInfos = xmlParser.GetPaymentInformations(filePath);
            var num = 0;
            var sum = new decimal();
            //get cross check info
            foreach (var current in paymentInfos) { num += 1; sum += current.Amount; }
            if (response.sumTotal == 0) response.sumTotal = sum;
            var numMatchCheck = 0;
            response.sumNoMatch = 0;
            // Entries are paired with payments by exact, case-sensitive IBAN equality, and each
            // paired payment is removed. With two no-match entries for IBAN X and payments of 10
            // and 20 to X, the amounts become 10 and 20 and sumNoMatch becomes 30. Because
            // payments are consumed, the order no-match, then close match, then not applicable
            // decides which list claims a shared IBAN.
            foreach (var current in response.noMatchList)
            {
                var paymentInfo =
                    paymentInfos.Where(x => x.IBAN.Equals(current.iban)).FirstOrDefault();
                if (paymentInfo != null)
                {
                    numMatchCheck++;
                    response.sumNoMatch += paymentInfo.Amount;
                    current.amount = paymentInfo.Amount;
                    if (string.IsNullOrEmpty(current.creditor_name))
                        current.creditor_name = paymentInfo.Name;
                    paymentInfos.Remove(paymentInfo);
                }
                else
                {
                    // An unpaired entry gets amount 0 and a placeholder name if it has none.
                    current.amount = 0;
                    if (string.IsNullOrEmpty(current.creditor_name))
                        current.creditor_name = "NAME NICHT ERMITTELBAR";
                }
            }
            // Same pairing as above, applied to the close matches with the payments still left.
            var numCloseMatchCheck = 0;
            response.sumCloseMatch = 0;
            foreach (var current in response.closeMatchList)
            {
                var paymentInfo =
                    paymentInfos.Where(x => x.IBAN.Equals(current.iban)).FirstOrDefault();
                if (paymentInfo != null)
                {
                    numCloseMatchCheck++;
                    response.sumCloseMatch += paymentInfo.Amount;
                    current.amount = paymentInfo.Amount;
                    if (string.IsNullOrEmpty(current.creditor_name))
                        current.creditor_name = paymentInfo.Name;
                    paymentInfos.Remove(paymentInfo);
                }
                else
                {
                    current.amount = 0;
                    if (string.IsNullOrEmpty(current.creditor_name))
                        current.creditor_name = "NAME NICHT ERMITTELBAR";
                }
            }
            // Same pairing again for not-applicable entries, using whatever the two earlier loops
            // left.
            var numNotApplCheck = 0;
            response.sumNotAppl = 0;
            foreach (var current in response.notApplList)
            {
                var paymentInfo =
                    paymentInfos.Where(x => x.IBAN.Equals(current.iban)).FirstOrDefault();
                if (paymentInfo != null)
                {
                    numNotApplCheck++;
                    response.sumNotAppl += paymentInfo.Amount;
                    current.amount = paymentInfo.Amount;
                    if (string.IsNullOrEmpty(current.creditor_name))
                        current.creditor_name = paymentInfo.Name;
                    paymentInfos.Remove(paymentInfo);
                }
                else
                {
                    current.amount = 0;
                    if (string.IsNullOrEmpty(current.creditor_name))
                        current.creditor_name = "NAME NICHT ERMITTELBAR";
                }
            }

            //not delivered payments have to be matches
            var numMatch = 0;
            response.sumMatch = 0;
            // For an opt-out the totals are replaced by the payment file's count and sum, and
            // sumMatch stays 0. Otherwise every payment still left counts as a match; for example,
            // 5 payments minus 1 no-match and 1 close match leave 3.
            if (response.isOptOut)
            {
                response.numberTotal = num;
                response.sumTotal = sum;
            }
            else
            {
                foreach (var current in paymentInfos) { numMatch += 1; response.sumMatch += current.Amount; }
            }
            var warningCount = 0;
            // Resetting the warning drops any warning the response carried before this call.
            response.warningMessage = string.Empty;
            // Each mismatch between the response and the payment file is logged and counted. Two
            // mismatches give "2 Warnungen: ..." and one gives "Warnung: ...". Opt-out responses
            // and calls without a cross-check skip this.
            if (!response.isOptOut && doCrossCheck)
            {
                if (num != response.numberTotal) { warningCount++; LogbuchHelper.WriteMessage("Empfängerüberprüfung Warnung: Anzahl Gesamt=" + response.numberTotal + ", gefunden in Zahlung=" + num); };
                if (numMatch != response.numberMatch) { warningCount++; LogbuchHelper.WriteMessage("Empfängerüberprüfung Warnung: Matches=" + response.numberMatch + ", gefunden in Zahlung=" + numMatch); };
                if (numCloseMatchCheck != response.numberCloseMatch) { warningCount++; LogbuchHelper.WriteMessage("Empfängerüberprüfung Warnung: CloseMatches=" + response.numberCloseMatch + ", gefunden in Zahlung=" + numCloseMatchCheck); };
                if (numMatchCheck != response.numberNoMatch) { warningCount++; LogbuchHelper.WriteMessage("Empfängerüberprüfung Warnung: NoMatches=" + response.numberNoMatch + ", gefunden in Zahlung=" + numMatchCheck); };
                if (numNotApplCheck != response.numberNotAppl) { warningCount++; LogbuchHelper.WriteMessage("Empfängerüberprüfung Warnung: NotApplicable=" + response.numberNotAppl + ", gefunden in Zahlung=" + numNotApplCheck); };
                if (sum != response.sumTotal) { warningCount++; LogbuchHelper.WriteMessage("Empfängerüberprüfung Warnung: Summe Betrag=" + response.sumTotal + ", Summe Betrag Zahlung=" + sum); };
                if (warningCount > 0)
                {
                    var warnings = (warningCount == 1) ? "Warnung" : warningCount + " Warnungen";
                    response.warningMessage = warnings + ": Die Rückmeldungen zur Empfängerüberprüfung passen nicht vollständig zur eingereichten Zahlung.\n Bitte prüfen Sie zunächst die Information aus dem Logbuch!";
                }
            }

            // The result is true whenever the payment file was read, even when warnings were
            // produced.
            return true;
        }

        #endregion IVOPFileHelper
    }
}
