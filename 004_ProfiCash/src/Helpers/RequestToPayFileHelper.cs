/*
 * Builds printable documents for SEPA request-to-pay data and imports incoming requests.
 * ProcessRtpFile opens a zip of incoming messages and parses each entry with
 * getRtpOrderFromRtpFile. That method resolves accounts and customers through IoC services and may
 * create customer records or write an enclosed file. The importer then checks each parsed order
 * for duplicates, stores it, and reports it. createListe prints an outgoing job or received file:
 * getRtpFile first validates it with getInfoFromRtpFile, then reads it with
 * getPaymentsFromRtpFile. All output is a pipe-delimited print script written by the makePrint
 * helpers into a temporary file, which must be closed before a Document is built from it and is
 * deleted afterwards.
 */
using Caliburn.Micro;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.Models;
using ProfiCash.Models.SepaRequestToPay.ActivationRequest;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.IO.Compression;
using System.Xml.Serialization;
using ProfiCash.ViewModels.Print;
using Document = ProfiCash.ViewModels.Print.Document;

namespace ProfiCash.Helpers
{
    /// <summary>
    /// Stateless helpers; every method takes its input as arguments and reaches application
    /// services only through the Caliburn.Micro IoC container.
    /// </summary>
    public static class RequestToPayFileHelper
    {
        /// <summary>
        /// The lists createListe prints besides the pre-list (0): the control list of a job
        /// (the file in the data folder) and the list of a received file (given by its path).
        /// </summary>
        public enum ListType
        {
            /// <summary>
            /// Same data-folder branch in createListe as 0, but any listtype other than 0 gets the
            /// "Kontroll-Liste" prefix in the subject.
            /// </summary>
            AUFTRAG = 1,
            /// <summary>
            /// createListe compares its int listtype directly with 3, so this value switches it to
            /// treating the file argument as a full path.
            /// </summary>
            EMPFANG = 3
        }

        /// <summary>
        /// jobFile must be a zip archive whose entries are single request-to-pay XML messages.
        /// Every entry gets a numbered section in the print script, whether or not it could be
        /// imported. The zip is deleted once all entries are processed. The print script is deleted
        /// once the returned Document has been built from it.
        /// </summary>
        public static IDocument ProcessRtpFile
            (int jobNr, string jobUser, string jobBPDname, string jobFile)
        {   
            // The print script sits next to the job file. FileMode.Create overwrites a leftover
            // script from an earlier run.
            String jobFilePrint = jobFile + ".$$$";
            using (FileStream fs = new FileStream(jobFilePrint, FileMode.Create, FileAccess.Write))
            using (StreamWriter sw = new StreamWriter(fs))
            {
                makePrintLineSpace(sw);
                makePrintLine(sw, "Neue eingehende Zahlungsanforderungen:");
                makePrintLineSpace(sw);

                // Counts every zip entry, readable or not, so the section headings run 1, 2, 3 in
                // archive order.
                int i = 0;

                using (FileStream fs2 = new FileStream(jobFile, FileMode.Open))
                using (ZipArchive ar = new ZipArchive(fs2))
                {

                    foreach (ZipArchiveEntry zae in ar.Entries)
                    {
                        i++;
                        // The entry stream reads through fs2, so it is only usable while the
                        // archive's using block is still open.
                        Stream s = zae.Open();

                        // Neue Einzelposition im PDF-View
                        makePrintBeginBlock(sw);
                        makePrintLineSpace(sw);
                        makePrintLine(sw, string.Format("{0}. Zahlungsanforderung:", i));
                        makePrintLineSeparator(sw);

                        // get Order infos
                        RequestToPayOrderFile rtpinfo = getRtpOrderFromRtpFile(s);

                        if (rtpinfo != null) {
                            // The parser sets rc to 0 (clean) or 2 (payee account auto-created)
                            // for usable entries. It sets 91 (unknown debtor account), 93
                            // (IOException) or 99 (any other failure) for entries that are only
                            // reported.
                            if (rtpinfo.FileInfo.rc < 9)  // file can be read
                            {
                                //Zahlungsanforderung einpflegen
                                rtpinfo.Order.LfdNr = 0;    // must be 0
                                // Overwrites the timestamp the parser set, so the stored receive
                                // time is the moment of import rather than the moment of parsing.
                                rtpinfo.Order.RcvDtTm = DateTime.Now;

                                bool insert = true;

                                // check duplicates !!
                                var c3rservice = IoC.Get<IRequestToPayRequestService>();
                                // A non-null result counts as a duplicate. The dialog then lists
                                // the stored and the new order side by side and lets the user
                                // decide.
                                var existingRtpOrder = c3rservice.CheckOrder(rtpinfo.Order);

                                if (existingRtpOrder != null)
                                {
                                    // Yes/No dialog with Yes as the default. Only an explicit Yes
                                    // keeps the duplicate for import.
                                    MessageBoxResult result = IoC.Get<IMainWindowViewModel>().ShowMessageBox(
                                        "Eine Zahlungsanforderung mit gleicher Ende-zu-Ende-Referenz ist bereits vorhanden.\n\n"
                                        + "Basisdaten: Vorhandene / Neue Zahlungsanforderung\n"
                                        + "Zahlungsempfänger: " + existingRtpOrder.ZAlias + " / " + rtpinfo.Order.ZAlias + "\n"
                                        + "Ende-zu-Ende-Referenz: " + existingRtpOrder.E2E_Ref + " / " + rtpinfo.Order.E2E_Ref + "\n"
                                        + "Verwendungszweck 1: " + existingRtpOrder.Zweck1 + " / " + rtpinfo.Order.Zweck1 + "\n"
                                        + string.Format("Betrag: {0:N2} / {1:N2}\n\n", existingRtpOrder.Betrag, rtpinfo.Order.Betrag)
                                        + "Neue Zahlungsanforderung trotzdem importieren?\n",
                                        "Neue Zahlungsanforderung",
                                        MessageBoxButton.YesNo,
                                        MessageBoxImage.Question,
                                        MessageBoxResult.Yes);

                                    // When no duplicate was found, insert stays true without
                                    // asking.
                                    insert = (result == MessageBoxResult.Yes);
                                }

                                if (insert)
                                {
                                    string status = "RTPREQCRT";
                                    c3rservice.UpdateStatus(status, rtpinfo.Order);

                                    // The order block is printed only after storing, so the
                                    // printed data matches what was saved.
                                    printOrderInfos(sw, rtpinfo.Order);

                                    // A duplicate the user chose to import is still flagged in the
                                    // list with both the old and the new LfdNr.
                                    if (existingRtpOrder != null)
                                    {
                                        makePrintLine(sw, string.Format("Diese eingehende Zahlungsanforderung ist bereits vorhanden mit laufender Nummer {0}.", existingRtpOrder.LfdNr));
                                        makePrintLine(sw, string.Format("Die Zahlungsanforderung wurde jedoch trotzdem importiert mit laufender Nummer {0}!", rtpinfo.Order.LfdNr));
                                    }

                                    if (!string.IsNullOrEmpty(rtpinfo.FileInfo.Message[1]))
                                    {
                                        makePrintLine(sw, rtpinfo.FileInfo.Message[1]);
                                    }
                                    // Message[2] is filled by the parser only when it created a
                                    // payee account on the fly (rc 2).
                                    if (!string.IsNullOrEmpty(rtpinfo.FileInfo.Message[2]))
                                    {
                                        makePrintLine(sw, rtpinfo.FileInfo.Message[2]);
                                    }
                                }
                                else
                                {
                                    //line printed for list
                                    printOrderInfos(sw, rtpinfo.Order);
                                    // Reached only when the user answered No, so existingRtpOrder
                                    // cannot be null here.
                                    makePrintLine(sw, string.Format("Diese eingehende Zahlungsanforderung ist bereits vorhanden mit laufender Nummer {0}.", existingRtpOrder.LfdNr));
                                    makePrintLine(sw, "Die Zahlungsanforderung wurde nicht importiert!");

                                    // A declined duplicate may still have caused a payee account
                                    // to be created during parsing, so that note is printed even
                                    // though nothing was imported.
                                    if (!string.IsNullOrEmpty(rtpinfo.FileInfo.Message[2]))
                                    {
                                        makePrintLine(sw, rtpinfo.FileInfo.Message[2]);
                                    }
                                }
                                // Closes the block opened at the start of this entry. Only the
                                // readable branch writes the closing marker.
                                makePrintEndBlock(sw);
                            }
                            else  // file cannot be read
                            {
                                // For rc 91 the parser has filled the order's IBAN and name
                                // fields, so they can be shown. For 93 and 99 the order is mostly
                                // empty and only messages are printed.
                                if (rtpinfo.FileInfo.rc == 91)
                                {
                                    // OK-only warning; the entry is skipped regardless of the
                                    // answer.
                                    MessageBoxResult result = IoC.Get<IMainWindowViewModel>().ShowMessageBox(
                                        "Die Zahlungsanforderung wurde für ein unbekanntes Konto erstellt\n\n" +
                                        "Für das Konto mit IBAN " + rtpinfo.Order.AIBAN + "\n" +
                                        "Von " + rtpinfo.Order.ZName + " mit der IBAN " + rtpinfo.Order.ZIBAN + "\n\n" +
                                        "Die Zahlungsanforderung wird daher nicht importiert.\n" +
                                        "Im Anschluss erhalten Sie weitere Informationen zu dieser Zahlungsanforderung.",
                                        "Neue Zahlungsanforderung",
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Warning,
                                        MessageBoxResult.OK);

                                    //line printed for list
                                    printOrderInfos(sw, rtpinfo.Order);
                                }
                                // Prints whichever messages are set. Message[0] carries the
                                // failure text for 93/99, Message[1] the unknown-debtor text for
                                // 91.
                                makePrintLine(sw, "Diese eingehende Zahlungsanforderung kann nicht verarbeitet werden!");
                                if (!string.IsNullOrEmpty(rtpinfo.FileInfo.Message[0]))
                                {
                                    makePrintLine(sw, rtpinfo.FileInfo.Message[0]);
                                }
                                if (!string.IsNullOrEmpty(rtpinfo.FileInfo.Message[1]))
                                {
                                    makePrintLine(sw, rtpinfo.FileInfo.Message[1]);
                                }
                                if (!string.IsNullOrEmpty(rtpinfo.FileInfo.Message[2]))
                                {
                                    makePrintLine(sw, rtpinfo.FileInfo.Message[2]);
                                }
                            }
                        }
                        makePrintLineSpace(sw);
                    }
                    makePrintLineSpace(sw);
                }
            }
            // delete zip file of messages after processing (unzipping)
            File.Delete(jobFile);
            string headline = "Neue Zahlungsanforderungen";
            string subjectText = string.Format("Job Nr. {0} für neue Zahlungsanforderungen", jobNr);
            // The using blocks above have closed the print script before it is passed here; it is
            // deleted right after the Document is constructed.
            IDocument pdfDocument = new Document(jobFilePrint, subjectText);
            pdfDocument.DocumentTitle = subjectText;
            File.Delete(jobFilePrint);
            return pdfDocument;
        }

        /// <summary>
        /// Reads one request-to-pay message but maps only the first payment instruction and its
        /// first transaction into a single order. The debtor becomes the A side and must already
        /// exist as an applicant account. The creditor becomes the Z side; a missing customer and
        /// customer account are created. Any exception ends parsing with rc 93 (IOException) or 99,
        /// returning whatever fields were filled before the failure. Records already created and
        /// files already written are kept.
        /// </summary>
        public static RequestToPayOrderFile getRtpOrderFromRtpFile(Stream xmlFileStream)
		{
			RequestToPayOrderFile ret = new RequestToPayOrderFile();
			ret.FileInfo = new RequestToPayFileInfo(); 			
			ret.Order = new RequestToPayRequest();

			ret.FileInfo.XmlFilename = null;
			// Messages start empty, not null, so callers can test each slot with IsNullOrEmpty.
			ret.FileInfo.Message[0] = String.Empty;
			ret.FileInfo.Message[1] = String.Empty;
			ret.FileInfo.Message[2] = String.Empty;
			ret.Order.RcvDtTm = System.DateTime.Now;
			ret.FileInfo.rc = 0;
			XmlSerializer ser = new XmlSerializer(typeof(Document_EPC13320_V20_DS01));
			Document_EPC13320_V20_DS01 doc = null;
			try
			{
				doc = ser.Deserialize(xmlFileStream) as Document_EPC13320_V20_DS01;
				if (doc != null && doc.CdtrPmtActvtnReq != null)
				{
					if (doc.CdtrPmtActvtnReq.GrpHdr != null)
					{
						// int.Parse throws on a non-numeric NbOfTxs; the outer catch turns that
						// into rc 99.
						ret.FileInfo.NbOfTxsl = int.Parse(doc.CdtrPmtActvtnReq.GrpHdr.NbOfTxs);
						ret.FileInfo.Name = doc.CdtrPmtActvtnReq.GrpHdr.InitgPty.Nm;
						ret.FileInfo.CtrlSum = doc.CdtrPmtActvtnReq.GrpHdr.CtrlSum.ToString("N2");
						ret.Order.OriMsgId = doc.CdtrPmtActvtnReq.GrpHdr.MsgId;
						ret.Order.CrtDtTm = doc.CdtrPmtActvtnReq.GrpHdr.CreDtTm;
					}
					// The message's debtor becomes the applicant (A) side of the order.
					if (doc.CdtrPmtActvtnReq.PmtInf != null && doc.CdtrPmtActvtnReq.PmtInf[0].DbtrAcct != null)
					{
						ret.Order.OriPmtInf = doc.CdtrPmtActvtnReq.PmtInf[0].PmtInfId;
						string DbtrName = doc.CdtrPmtActvtnReq.PmtInf[0].Dbtr.Nm;
						string DbtrIBAN = doc.CdtrPmtActvtnReq.PmtInf[0].DbtrAcct.Id.Item.ToString();
						string DbtrBIC = doc.CdtrPmtActvtnReq.PmtInf[0].DbtrAgt.FinInstnId.BICFI;
                        var aaservice = IoC.Get<IApplicantAccountService>();
                        // The lookup uses the IBAN exactly as it appears in the XML.
                        IApplicantAccount existingApplicantAccount = aaservice.GetAccountByIban(DbtrIBAN);
						if (existingApplicantAccount != null)
						{
							ret.Order.AAlias = existingApplicantAccount.Alias;
							ret.Order.ABLZ   = existingApplicantAccount.BLZ;
							ret.Order.AKtoNr = existingApplicantAccount.KtoNr;
							ret.Order.ABIC   = DbtrBIC;
							ret.Order.AIBAN  = DbtrIBAN;
						}
						else
						{
							// Unknown account, cannot be imported
							ret.FileInfo.rc = 91;
							// rc 91 blocks payee auto-creation further down and makes
							// ProcessRtpFile skip the entry.
							ret.FileInfo.Message[1] =
								"Ein Konto " + DbtrName + " mit IBAN " + DbtrIBAN + " ist nicht als Auftraggeber vorhanden.";
							// Placeholder alias so printOrderInfos still has a non-null AAlias to
							// print for the skipped entry.
							ret.Order.AAlias = "UNBEKANNT";
							ret.Order.ABIC   = DbtrBIC;
							ret.Order.AIBAN  = DbtrIBAN;
						}
					}
					// Only the first transaction of the first payment instruction is read; further
					// ones in the same message are ignored.
					if (doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx != null)
					{
						ret.Order.E2E_Ref = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].PmtId.EndToEndId;
						ret.Order.Zahlart = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].PmtTpInf.LclInstrm.Item;
						ret.Order.AnfBeleg = false;
						// EarlyPmtAllwd becomes AendDatum and AmtModAllwd becomes AendBetr; these
						// are the two flags createDocumentRTP later prints as "change allowed /
						// not allowed".
						ret.Order.AendDatum = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].PmtCond.EarlyPmtAllwd;
						ret.Order.AendBetr = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].PmtCond.AmtModAllwd;
						ret.Order.Betrag = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].Amt.Item.Value;
						ret.Order.WKZ = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].Amt.Item.Ccy;
					}
					// The message's creditor becomes the Z side of the order.
					if (doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].CdtrAcct != null)
					{
						string CdtrName = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].Cdtr.Nm;
						String custIban = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].CdtrAcct.Id.Item.ToString();
						string CdtrBIC = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].CdtrAgt.FinInstnId.BICFI;

                        var cuaservice = IoC.Get<ICustomerAccountService>();
                        // Loads every customer account and matches the IBAN with a case-sensitive
                        // exact comparison against the XML value.
                        ICustomerAccount existingCustomerAccount = cuaservice.GetAll()
                                        .Where(x => x.IBAN.Equals(custIban)).FirstOrDefault();

                        // Auto-creation is skipped for rc 91 so that nothing is created for an
                        // entry that will not be imported.
                        if (existingCustomerAccount == null && ret.FileInfo.rc != 91) // nicht > nach der oberen Fehlerbehandlung
                        {
                            var custservice = IoC.Get<ICustomerService>();
                            // Customers are keyed by the creditor's name. A new customer is
                            // created only if no customer with that key exists.
                            var existingCustomer = custservice.GetByPK(CdtrName);
                            if (existingCustomer == null)
                            {
                                // create the indirectly new Zahlungspflichtiger
                                existingCustomer = custservice.GetNew(CdtrName);
                                existingCustomer.Name = CdtrName;
                                custservice.Update(existingCustomer);
                            }

							// Only 22-character German IBANs yield a BLZ and account number; any
							// other IBAN gives 0 and 0.
							Tuple<int, long> blzKtoNr = getBlzKontoFromIban(custIban);

                            // The tuple holds (BLZ, account number) but is passed as account
                            // number then BLZ. Example: DE89370400440532013000 gives GetNew(name,
                            // 532013000, 37040044).
                            existingCustomerAccount = cuaservice.GetNew(CdtrName, blzKtoNr.Item2, blzKtoNr.Item1);
                            existingCustomerAccount.IBAN = custIban;
                            existingCustomerAccount.Swift = CdtrBIC;
							cuaservice.Update(existingCustomerAccount);

                            // rc 2 is still below 9, so the order remains importable; the note in
                            // Message[2] is printed with it.
                            ret.FileInfo.rc = 2;
							ret.FileInfo.Message[2] = "Ein Konto für " + CdtrName + " mit IBAN " + custIban
								+ " war nicht als Zahlungsempfänger vorhanden und wurde nun automatisch angelegt.";
						}

						// With rc 91 no customer account was looked up or created, so the payee
						// fields are taken straight from the XML.
						if (ret.FileInfo.rc == 91)
						{
							ret.Order.ZAlias = CdtrName;
							ret.Order.ZIBAN  = custIban;
							ret.Order.ZBIC   = CdtrBIC;
							ret.Order.ZName  = CdtrName;
						}
						else
						{
							ret.Order.ZIBAN  = custIban;
							// In this branch existingCustomerAccount is either the one found or
							// the one just created, so it is not null.
							ret.Order.ZAlias = existingCustomerAccount.Alias;
							ret.Order.ZBLZ   = existingCustomerAccount.BLZ;
							ret.Order.ZKtoNr = existingCustomerAccount.KtoNr;
							ret.Order.ZBIC   = CdtrBIC;
							ret.Order.ZName  = CdtrName;
						}
					}
					try
					{
						// The as-cast yields null for a non-organisation identifier. That null, a
						// missing Othr list, or an empty one all throw, and the catch substitutes
						// "NOTPROVIDED".
						ret.Order.ZOrgId =   ((doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].Cdtr.Id.Item as OrganisationIdentification29).Othr[0].Id);
					}
					catch (Exception)
					{
                        ret.Order.ZOrgId = "NOTPROVIDED";
					}	
					ret.Order.Abldat  = doc.CdtrPmtActvtnReq.PmtInf[0].XpryDt.Item;
					ret.Order.Zahldat = doc.CdtrPmtActvtnReq.PmtInf[0].ReqdExctnDt.Item;
					if (doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].RmtInf != null)
					{
						// Example with E2E_Ref "E2E1": "AT-41/E2E1/AT-05/Invoice 7" becomes
						// "Invoice 7". Each prefix piece is removed only if the previous one
						// matched, so a different reference leaves "E2E1/AT-05/..." after "AT-41/"
						// is cut.
						string part1 = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].RmtInf.Ustrd[0];
						// remove !!AT-41/<E2E_Ref>/AT-05/
						if (part1.StartsWith("AT-41/"))
						{ 
							part1 = part1.Substring(6);
							if (part1.StartsWith(ret.Order.E2E_Ref))
							{
								part1 = part1.Substring(ret.Order.E2E_Ref.Length);
								if (part1.StartsWith("/AT-05/"))
								{
									part1 = part1.Substring(7);
								}
							}
						}
						string part2 = string.Empty;
						// The second unstructured line is used only when there are exactly two
						// lines, and a leading "AT-87/" is dropped from it.
						if (doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].RmtInf.Ustrd.Length == 2)
						{
							part2 += doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].RmtInf.Ustrd[1];
							if (part2.StartsWith("AT-87/"))
							{
								part2 = part2.Substring(6);
							}
						}
						// Always joined with a space, so a single-line text ends with a trailing
						// blank.
						string zweck = part1 + " " + part2;

						// Splits the text into 35-character chunks for Zweck1 to Zweck4. Example:
						// 80 characters give chunks at 0 (35), 35 (35) and 70 (10), so Zweck4
						// stays unset. From the fifth chunk on, the default case pushes i past the
						// end, so text beyond 140 characters is dropped.
						int zweckLF = 35, j = 1;
						for (int i=0;i<zweck.Length;j++,i+=zweckLF)
						{
							zweckLF = Math.Min(35, (zweck.Length - i));
							switch (j)
							{
								case 1: ret.Order.Zweck1 = zweck.Substring(i, zweckLF);
								    break;
								case 2: ret.Order.Zweck2 = zweck.Substring(i, zweckLF);
									break;
								case 3: ret.Order.Zweck3 = zweck.Substring(i, zweckLF);
									break;
								case 4: ret.Order.Zweck4 = zweck.Substring(i, zweckLF);
									break;
								default:
									i = zweck.Length + 1;
									break;
							}
						}
					}
					if (doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].NclsdFile != null)
					{
						// Invalid Base64 throws a FormatException, which ends parsing with rc 99.
						byte[] bi = Convert.FromBase64String(doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].NclsdFile[0].Nclsr);
						DateTime nIsseDt = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].NclsdFile[0].IsseDt.Item;
						string nId = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].NclsdFile[0].Id;
						string nNm = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].NclsdFile[0].Nm;
						string nFrmt = doc.CdtrPmtActvtnReq.PmtInf[0].CdtTrfTx[0].NclsdFile[0].Frmt.Item.ToString();
						// Format codes map to file extensions; an unknown code keeps ".pdf".
						string nFileExtension = ".pdf";
						
						if ("DPDF".Equals(nFrmt))
							nFileExtension = ".pdf";
						else if ("WORD".Equals(nFrmt))
							nFileExtension = ".docx";
						else if ("XSLT".Equals(nFrmt))
							nFileExtension = ".xslt";
						else if ("SDSH".Equals(nFrmt))
							nFileExtension = ".xlsx";
						else if ("DXML".Equals(nFrmt))
							nFileExtension = ".xml";

                        var confservice = IoC.Get<IConfigurationService>();
                        // The enclosed file goes into the data folder read from the DATEN value of
                        // the INI configuration.
                        string sDir = confservice.GetValue<string>("DATEN", "INI", ConfigFile.Ini);

						string fileName = nNm + "(" + ret.Order.E2E_Ref + ")" + nFileExtension;
						// Splitting on invalid file-name characters and concatenating removes
						// them, e.g. "Rechnung/1(E2E1).pdf" becomes "Rechnung1(E2E1).pdf". An
						// existing file of that name is overwritten by WriteAllBytes.
						fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars()));
						string filePath = Path.Combine(sDir, fileName);
						ret.Order.BelegName = nNm;
                        ret.Order.BelegPath = filePath;
						File.WriteAllBytes(filePath, bi);
					}
				}
			}
			catch (Exception e)
			{
					// Errors from deserialization, service calls and file writing all land here.
					if (e is IOException) 
				{
					ret.FileInfo.rc = 93;
					ret.FileInfo.Message[0] = "Die Datei konnte nicht gefunden werden.";
				}
				else
				{
					ret.FileInfo.rc = 99;
					ret.FileInfo.Message[0] = "Die Datei beinhaltet keine (gültigen) SEPA-Zahlungsanforderungen.";
				}
				return ret;
			}
			return ret;
		}

		/// <summary>
		/// Validates a job file without importing anything. It reads the group header and checks
		/// that every payment instruction's first transaction names the same creditor IBAN. It also
		/// compares the number of payment instructions with NbOfTxs. rc: 1 or 9 for
		/// read/deserialize failures, 2 for mixed IBANs, 3 for a count mismatch, 4 for an empty
		/// file.
		/// </summary>
		public static RequestToPayFileInfo getInfoFromRtpFile(string xmlFile)
		{
			int cntP = 0;
			RequestToPayFileInfo FileInfo = new RequestToPayFileInfo();
			FileInfo.XmlFilename = xmlFile;
			using (FileStream fs = new FileStream(xmlFile, FileMode.Open))
			{
					XmlSerializer ser = new XmlSerializer(typeof(Document_EPC13320_V20_DS01));
					Document_EPC13320_V20_DS01 doc = null;
				try
				{
					// Only the Deserialize call is inside this try; opening the FileStream happens
					// before it.
					doc = ser.Deserialize(fs) as Document_EPC13320_V20_DS01;
				} catch (Exception e)
				{
					if (e is IOException)
					{
                        FileInfo.rc = 1;
                        FileInfo.Message[0] = "Die Datei konnte nicht gefunden werden.";                        
					}
					else
					{
						FileInfo.rc = 9;
						FileInfo.Message[0] = "Die Datei beinhaltet keine (gültigen) SEPA-Zahlungsanforderungen.";
					}
					return FileInfo;
				}
				if (doc != null && doc.CdtrPmtActvtnReq != null)
				{
					if (doc.CdtrPmtActvtnReq.GrpHdr != null)
					{
						FileInfo.NbOfTxsl = int.Parse(doc.CdtrPmtActvtnReq.GrpHdr.NbOfTxs);
						FileInfo.Name = doc.CdtrPmtActvtnReq.GrpHdr.InitgPty.Nm;
						FileInfo.CtrlSum = doc.CdtrPmtActvtnReq.GrpHdr.CtrlSum.ToString("n2");
					}
					if (doc.CdtrPmtActvtnReq.PmtInf != null)
					{
						foreach (PaymentInstruction31 PmtInf in doc.CdtrPmtActvtnReq.PmtInf)
						{
							cntP++;
							// The first IBAN seen becomes FileInfo.Iban, which createListe prints
							// as the file's IBAN.
							string actIban = PmtInf.CdtTrfTx[0].CdtrAcct.Id.Item.ToString();
							if (FileInfo.Iban == null)
							{
								FileInfo.Iban = actIban;
							}
							else if (!FileInfo.Iban.Equals(actIban))
							{
								FileInfo.rc = 2;
								FileInfo.Message[0] =
									"Die externe Zahlungsanforderungsdatei enthält verschiedene Auftraggeber IBANs";
								break;
							}
						}
					}
				}
				// Runs after the loop and can override rc 2. Example: NbOfTxs 3, with the second
				// instruction's IBAN differing, breaks with cntP 2, so rc becomes 3 and the IBAN
				// message is replaced.
				if (cntP != FileInfo.NbOfTxsl)
				{
					FileInfo.rc = 3;
					FileInfo.Message[0] = String.Format("Die Anzahl der Transaktionen ({0}) stimmen nicht mit der Gesamtanzahl überein ({1}).",
						cntP, FileInfo.NbOfTxsl);
				}
				else if (cntP == 0)
				{
					FileInfo.rc = 4;
					FileInfo.Message[0] = "Die Datei beinhaltet keine SEPA-Zahlungsanforderungen.";
				}
			}
			return FileInfo;
		}

		/// <summary>
		/// No error handling: meant to run after getInfoFromRtpFile has accepted the file. Any read
		/// or structure problem throws to the caller. Yields one entry per payment instruction,
		/// built from its first transaction, with the amount formatted "n2" in the current culture.
		/// </summary>
		public static List<RequestToPayPaymentInfo> getPaymentsFromRtpFile(string xmlFile)
		{
			List<RequestToPayPaymentInfo> PayInfos = new List<RequestToPayPaymentInfo>();
			using (FileStream fs = new FileStream(xmlFile, FileMode.Open))
			{
				XmlSerializer ser = new XmlSerializer(typeof(Document_EPC13320_V20_DS01));
				Document_EPC13320_V20_DS01 doc = null;
				doc = ser.Deserialize(fs) as Document_EPC13320_V20_DS01;
					foreach (PaymentInstruction31 PmtInf in doc.CdtrPmtActvtnReq.PmtInf)
					{

						var payInfo = new RequestToPayPaymentInfo();
						payInfo.DbtrName = PmtInf.Dbtr.Nm;
						payInfo.DbtrIban = PmtInf.DbtrAcct.Id.Item.ToString();
						payInfo.CdtTrfTxName = PmtInf.CdtTrfTx[0].Cdtr.Nm;
						payInfo.CdtTrfTxIban = PmtInf.CdtTrfTx[0].CdtrAcct.Id.Item.ToString();
						payInfo.CdtTrfTxAmt = PmtInf.CdtTrfTx[0].Amt.Item.Value.ToString("n2");
						payInfo.CdtTrfTxCur = PmtInf.CdtTrfTx[0].Amt.Item.Ccy;
						// Only the first unstructured remittance line is kept for the list, with
						// its prefixes left in place.
						payInfo.CdtTrfTxUstrd = PmtInf.CdtTrfTx[0].RmtInf.Ustrd[0];
						payInfo.CdtTrfTxEndToEndId = PmtInf.CdtTrfTx[0].PmtId.EndToEndId;
						if (PmtInf.CdtTrfTx[0].NclsdFile != null)
						{
							payInfo.CdtTrfTxNclsdFileNm = PmtInf.CdtTrfTx[0].NclsdFile[0].Nm;
						}
						PayInfos.Add(payInfo);
					}
			}
			return PayInfos;
		}

		/// <summary>
		/// Payments are read only when validation returned rc 0; for any other rc the file is not
		/// read a second time.
		/// </summary>
		public static RequestToPayFile getRtpFile(string xmlFile)
		{
			RequestToPayFile rtpList = new RequestToPayFile();
            rtpList.FileInfo = getInfoFromRtpFile(xmlFile);
            if (rtpList.FileInfo.rc == 0)
            {
                rtpList.PaymentInfos = getPaymentsFromRtpFile(xmlFile);
            }
			return rtpList;
		}

		/// <summary>
		/// For listtype 0 or 1, file is a base name in the data folder: "JOB7" reads
		/// "&lt;data&gt;\JOB7.XML" and writes the print script to "&lt;data&gt;\JOB7.XM$". For
		/// listtype 3, file is a full path and the script is that path plus "$". The XML file is
		/// left in place; only the print script is deleted.
		/// </summary>
		public static IDocument createListe(int jobnr, string user, string bpdname, string file, int listtype = 0)
		{
            string xmlFilePath, xmlPrintAAPath;

            if (listtype != 3) // tmp-file rtp.XML
            {
                var confservice = IoC.Get<IConfigurationService>();
                string sDir = confservice.GetValue<string>("DATEN", "INI", ConfigFile.Ini);
                xmlFilePath = Path.Combine(sDir, file + ".XML");
                xmlPrintAAPath = Path.Combine(sDir, file + ".XM$");
            }
            else // z.B. _EINKAUFNEUERZA.XM$
            {
                xmlFilePath = file;
                xmlPrintAAPath = Path.Combine(file + "$");
            }

            // Validation and payment reading both reopen the XML file from disk.
            RequestToPayFile rtpList = getRtpFile(xmlFilePath);
            RequestToPayFileInfo FileInfo = rtpList.FileInfo;

            using (FileStream fs = new FileStream(xmlPrintAAPath, FileMode.Create, FileAccess.Write))
				using (StreamWriter sw = new StreamWriter(fs))
				{
					makePrintLineSpace(sw);
					makePrintLine(sw, "Sepa-Zahlungsanforderung erstellt von " + user + " mit " + bpdname);
					makePrintLineSpace(sw);
					makePrintLineTab2(sw, "Name: ", FileInfo.Name);
					makePrintLineTab2(sw, "IBAN: ", ConvertToIbanFormat(FileInfo.Iban));
					makePrintLineSpace(sw);
					// The sum line and the per-request numbering appear only when the header
					// reports more than one transaction.
					if (FileInfo.NbOfTxsl > 1)
					{
						makePrintLineTab2R(sw, " ", string.Format("Betragssumme über {0} Aufträge: {1} EUR", FileInfo.NbOfTxsl, FileInfo.CtrlSum));
						makePrintLineSpace(sw);
					}
					makePrintLineSeparator(sw);
					int i = 0;
					foreach (RequestToPayPaymentInfo payment in rtpList.PaymentInfos)
					{
						i++;
						if (FileInfo.NbOfTxsl > 1)
						{
							makePrintLine(sw, string.Format("Zahlungsanforderung Nr. {0}:", i));
						}
						// In this list the creditor of each transaction is shown as the ordering
						// party, the debtor as payer.
						makePrintLineTab4(sw, "Auftraggeber:", payment.CdtTrfTxName, "IBAN:", ConvertToIbanFormat(payment.CdtTrfTxIban));
						/* Ich gehe davon aus, dass die Zeilenlaenge gleich bleibt und so wie im Autrag gesetzt (35-40) ist.
						 * Wenn das nicht der Fall ist und die Zeile laenger ist, werden einfach die restlichen Zeichen weggelassen.
						 * Sollte bei der Anzeige/Druck auffallen, dass es bei einer Zeile unschoen ausschaut (>40), dann muessen wir hier eine Umbruchzeile einbauen
						 */
						string pDbtrName = payment.DbtrName.Length > 35 ? payment.DbtrName.Substring(0, 32) + "..." : payment.DbtrName;
						makePrintLineTab4(sw, "Zahler:", pDbtrName, "IBAN:", ConvertToIbanFormat(payment.DbtrIban));
						makePrintLineTab2(sw, "Verwendung:", payment.CdtTrfTxUstrd);
						makePrintLineTab2(sw, "Ende zu Ende Referenz:", payment.CdtTrfTxEndToEndId);
						if (!String.IsNullOrEmpty(payment.CdtTrfTxNclsdFileNm))
						{
							makePrintLineTab2(sw, "Beleg:", payment.CdtTrfTxNclsdFileNm);
						}
						makePrintLineTab2R(sw, "Betrag:", payment.CdtTrfTxAmt + " " + payment.CdtTrfTxCur);
						makePrintLineSpace(sw);
						makePrintLineSeparator(sw);
					}
					makePrintLineSpace(sw);
				}
			// 0 gives "Vorabliste", every other listtype "Kontroll-Liste". For listtype 3 the
			// subject is replaced with a shorter one using the unformatted IBAN.
			string prefix = listtype == 0 ? "Vorabliste" : "Kontroll-Liste";
			string headline = prefix + " Zahlungsanforderung";
			string subjectText = string.Format("{0} zum ZA Job Nr. {1} für Zahlungsanforderung bei IBAN {2}", prefix, jobnr, ConvertToIbanFormat(FileInfo.Iban));
			if (listtype == 3)
			{
				subjectText = "Zahlungsanforderung für IBAN " + FileInfo.Iban;
			}
			// Built from the closed print script, which is deleted right afterwards.
			IDocument pdfDocument = new Document(xmlPrintAAPath, subjectText);
			pdfDocument.DocumentTitle = subjectText;
            File.Delete(xmlPrintAAPath);
            return pdfDocument;
		}


        /// <summary>
        /// Creates a print document for a single request to pay
        /// </summary>
        /// <param name="viewModel">The request to pay editor view model</param>
        /// <returns></returns>
        public static IDocument createDocumentRTP(IRequestToPayEditorViewModel viewModel)
        {
            // The temporary print script goes to the data folder from the INI configuration.
            var confservice = IoC.Get<IConfigurationService>();
            string sDir = confservice.GetValue<string>("DATEN", "INI", ConfigFile.Ini);

            // Fixed file name, overwritten on each call. The finally block removes it whether
            // printing succeeds or throws.
            string tempPath = Path.Combine(sDir, "TmpViewModelRTP.VM$");

            try
            {
                var custservice = IoC.Get<ICustomerService>();
                // Customers are keyed by ZAlias; the customer's name is printed as an extra line
                // only when one is found.
                var existingCustomer = custservice.GetByPK(viewModel.ZAlias);

                using (FileStream fs = new FileStream(tempPath, FileMode.Create, FileAccess.Write))
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    makePrintLineTab2(sw, Captions.RTP_AAlias, viewModel.AAlias);
                    makePrintLineTab2(sw, Captions.RTP_LfdNr, viewModel.LfdNr.ToString());
                    makePrintLineTab2(sw, Captions.Por_ZahlPfl, viewModel.ZAlias);
                    if (existingCustomer != null)
                    {
                        makePrintLineTab2(sw, " ", existingCustomer.Name);
                    }
                    makePrintLineTab2(sw, Captions.IbanCaption, viewModel.ZIBAN);
                    makePrintLineSpace(sw);
                    makePrintLineSeparator(sw);
                    // A missing amount prints as "--,--" followed by the currency.
                    string betrag = (viewModel.Betrag != null) ? viewModel.Betrag.Value.ToString("n2") : "--,--";
                    makePrintLineTab2(sw, Captions.Izv_Betrag, betrag + " " + viewModel.WKZ);
                    // Zweckzeilen
                    makePrintLineTab2(sw, Captions.RTP_E2e_ref, viewModel.E2e_ref);
                    makePrintLineTab2(sw, Captions.Izv_Zweck, viewModel.Zweck1);
                    // Extra purpose lines are printed only when non-empty, under a blank caption
                    // so they line up with Zweck1.
                    if (viewModel.Zweck2.Length > 0)
                    {
                        makePrintLineTab2(sw, " ", viewModel.Zweck2);
                    }
                    if (viewModel.Zweck3.Length > 0)
                    {
                        makePrintLineTab2(sw, " ", viewModel.Zweck3);
                    }
                    if (viewModel.Zweck4.Length > 0)
                    {
                        makePrintLineTab2(sw, " ", viewModel.Zweck4);
                    }
                    makePrintLineSpace(sw);
                    makePrintLineSeparator(sw);
                    // A missing date prints as the short date of DateTime.MinValue, because
                    // GetValueOrDefault falls back to default(DateTime).
                    makePrintLineTab2(sw, Captions.RTP_Abldat, viewModel.Abldat.GetValueOrDefault().ToShortDateString());
                    makePrintLineTab2(sw, Captions.RTP_Zahldat, viewModel.Zahldat.GetValueOrDefault().ToShortDateString());
                    makePrintLineTab2(sw, Captions.RTP_RechnungNameCaption, viewModel.Belegname);
                    makePrintLineTab2(sw, " ", viewModel.Belegpath);
                    // A missing flag is printed as "not allowed".
                    makePrintLineTab2(sw, Captions.RTP_AendbetrCaption, viewModel.Aendbetr.GetValueOrDefault(false) ? "Betragsänderung erlaubt" : "Betragsänderung nicht erlaubt");
                    makePrintLineTab2(sw, Captions.RTP_AenddatumCaption, viewModel.Aenddatum.GetValueOrDefault(false) ? "Datumsänderung erlaubt" : "Datumsänderung nicht erlaubt");
                    makePrintLineTab2(sw, Captions.RTP_Zahlart, viewModel.Zahlart);
                    makePrintLineSpace(sw);
                    makePrintLineSeparator(sw);
                }
                string subjectText = string.Format("Zahlungsanforderung für {0} ({1})", viewModel.AAlias, viewModel.LfdNr);
                // The Document is constructed inside the try, so the finally delete runs only
                // after construction has finished.
                IDocument document = new Document(tempPath, subjectText);
                document.DocumentTitle = subjectText;
                return document;
            }
            finally
            {
                File.Delete(tempPath);
            }
        }

        /// <summary>
        /// Uppercases the value, removes spaces, and regroups it in blocks of four when it starts
        /// with two letters and a letter or digit. Example: "de89370400440532013000" becomes "DE89
        /// 3704 0044 0532 0130 00". Input that fails the check is returned unchanged, not
        /// uppercased. null stays null and "" stays "".
        /// </summary>
        public static string ConvertToIbanFormat(string value)
        {
            string formatedValue = (value != null) ? value.ToString() : null;

            if (!string.IsNullOrEmpty(formatedValue))
            {
                string trimmedvalue = formatedValue.ToUpper().Replace(" ", string.Empty);
                // The pattern is anchored only at the start, so only the first three characters
                // are checked.
                if (Regex.IsMatch(trimmedvalue, @"^[A-Z]{2}[A-Z0-9]"))
                {
                    formatedValue = Regex.Replace(trimmedvalue, ".{4}", "$0 ").Trim();
                    if (string.IsNullOrEmpty(formatedValue))
                    {
                        formatedValue = value.ToString();
                    }
                }
            }

            return formatedValue;
        }

        /// <summary>
        /// Reverses ConvertToIbanFormat by uppercasing and removing all spaces, with no pattern
        /// check. null and "" are returned as given.
        /// </summary>
        public static String ConvertIbanBack(string value)
        {
            string formatedValue = (value != null) ? value.ToString() : null;

            if (!string.IsNullOrEmpty(formatedValue))
            {
                string trimmedvalue = formatedValue.ToUpper().Replace(" ", string.Empty);
                formatedValue = trimmedvalue;
            }
            return formatedValue;
        }

        /// <summary>
        /// Prints one order block for the import list. Aliases longer than 38 characters are cut to
        /// 35 plus "...", so a printed alias never exceeds 38 characters. Optional purpose lines
        /// and document lines are skipped when empty.
        /// </summary>
        private static void printOrderInfos(StreamWriter sw, IRequestToPayRequest order)
        {
            string pAAlias = order.AAlias.Length > 38 ? order.AAlias.Substring(0, 35) + "..." : order.AAlias;
            string pZAlias = order.ZAlias.Length > 38 ? order.ZAlias.Substring(0, 35) + "..." : order.ZAlias;
            makePrintLineTab2(sw, "Zahlungsanforderung für Konto:", pAAlias);
            makePrintLineTab4(sw, "Zahlungsempfänger:", pZAlias, "IBAN:", ConvertToIbanFormat(order.ZIBAN));
            makePrintLineTab2(sw, "Ende zu Ende Referenz:", order.E2E_Ref);
            makePrintLineTab2(sw, "Verwendung:", order.Zweck1);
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
            makePrintLineTab2(sw, Captions.RTP_Zahldat + ":", order.Zahldat.ToShortDateString() ?? "");
            makePrintLineTab2(sw, Captions.RTP_Abldat + ":", order.Abldat.ToShortDateString() ?? "");
            // BelegPath is set by the parser only when an enclosed file was written to disk.
            if (!String.IsNullOrEmpty(order.BelegPath))
            {
                makePrintLineTab2(sw, "Rechnung mit Beleg:", order.BelegName);
                makePrintLineTab2(sw, "Ablageort des Belegs:", order.BelegPath);
            }
            // The amount goes on a right-aligned row, like the totals in createListe.
            makePrintLineTab2R(sw, "Betrag:", order.Betrag.ToString("N2") + " " + order.WKZ);
            makePrintLineSeparator(sw);
        }

        /// <summary>
        /// Each printed row is a PRINTROW header line followed by one pipe-delimited field line per
        /// text. This plain row has a single regular, left-aligned field with xkoo 2.
        /// </summary>
        private static void makePrintLine(StreamWriter sw, string text)
        {
            sw.WriteLine("PRINTROW|118|NORMAL");
            sw.WriteLine(text + "|Regular|10|118|Black|Left|2|");
        }

		/// <summary>
		/// A label/value row: the bold label uses xkoo 2 and the regular value xkoo 27. A null part
		/// omits only its field line; the row header is always written.
		/// </summary>
		private static void makePrintLineTab2(StreamWriter sw, string text1, string text2)
		{
			sw.WriteLine("PRINTROW|118|NORMAL");
			int xkoo = 2;
			if (text1 != null)
			{
				sw.WriteLine($"{text1}|Bold|10|118|Black|Left|{xkoo}|");
			}
			xkoo += 25;
			if (text2 != null)
			{
				sw.WriteLine($"{text2}|Regular|10|118|Black|Left|{xkoo}|");
			}
		}

		/// <summary>
		/// Like makePrintLineTab2, but the bold value is right-aligned with xkoo 118.
		/// </summary>
		private static void makePrintLineTab2R(StreamWriter sw, string text1, string text2)
		{
			sw.WriteLine("PRINTROW|118|NORMAL");
			int xkoo = 2;
			if (text1 != null)
			{
				sw.WriteLine($"{text1}|Bold|10|118|Black|Left|{xkoo}|");
			}
			xkoo = 118;
			if (text2 != null)
			{
				sw.WriteLine($"{text2}|Bold|10|118|Black|Right|{xkoo}|");
			}
		}

		/// <summary>
		/// Four fields on one row with xkoo 2, 27, 62 and 72, alternating bold labels and regular
		/// values; null texts are omitted.
		/// </summary>
		private static void makePrintLineTab4(StreamWriter sw, string text1, string text2, string text3, string text4)
		{
			sw.WriteLine("PRINTROW|118|NORMAL");
			int xkoo = 2;
			if (text1 != null)
			{
				sw.WriteLine($"{text1}|Bold|10|118|Black|Left|{xkoo}|");
			}
			xkoo += 25;
			if (text2 != null)
			{
				sw.WriteLine($"{text2}|Regular|10|118|Black|Left|{xkoo}|");
			}
			xkoo += 35;
			if (text3 != null)
			{
				sw.WriteLine($"{text3}|Bold|10|118|Black|Left|{xkoo}|");
			}
			xkoo += 10;
			if (text4 != null)
			{
				sw.WriteLine($"{text4}|Regular|10|118|Black|Left|{xkoo}|");
			}
		}

		private static void makePrintLineSeparator(StreamWriter sw)
		{
			sw.WriteLine("SEPARATOR|0|0");
		}

		/// <summary>
		/// A row marked LEER with no field lines, used as vertical spacing.
		/// </summary>
		private static void makePrintLineSpace(StreamWriter sw)
		{
			sw.WriteLine("PRINTROW|118|LEER");
		}

		/// <summary>
		/// ProcessRtpFile opens a block before each zip entry and closes it after a readable entry.
		/// </summary>
		private static void makePrintBeginBlock(StreamWriter sw)
		{
			sw.WriteLine("PRINTBLOCKSTART");
		}

		private static void makePrintEndBlock(StreamWriter sw)
		{
			sw.WriteLine("PRINTBLOCKEND");
		}

		/// <summary>
		/// Only for a 22-character IBAN starting with "DE": characters 4 to 11 are parsed as BLZ
		/// and 12 to 21 as account number. Example: DE89370400440532013000 gives (37040044,
		/// 532013000). Any other IBAN, or a part that does not parse, yields 0 for that value.
		/// </summary>
		private static Tuple<int, long> getBlzKontoFromIban(string iban)
        {
            int blz = 0;
            long kto = 0;
            if (iban.StartsWith("DE") && iban.Length == 22)
            {
                var blzs = iban.Substring(4, 8);
                var ktos = iban.Substring(12);
                int.TryParse(blzs, out blz);
                long.TryParse(ktos, out kto);
            }
            return Tuple.Create<int, long>(blz, kto);
        }
	}
}
