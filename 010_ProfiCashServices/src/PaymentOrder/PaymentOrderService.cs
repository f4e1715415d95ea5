/*
 * Reads and writes payment orders in a native database table chosen by ident, mapping each record
 * to an IPaymentOrder through the fixed field ids in FromCursor and ToCursor. Plain lookups and
 * scans go through DatabaseConnector cursors and the nested Idx index classes. The Do* methods
 * work on an IDbContext whose native dialog window checks a record with dlg_pruef_ before it is
 * stored. New records get their LfdNr from a counter on the current company, drawn only after that
 * check passes. DoWriteChanges and DoUpdate raise a Notify message after a successful store.
 */
using DatabaseNative;
using DevExpress.Mvvm.Native;
using ProfiCash.Common.Extensions;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;

namespace ProfiCash.Services.PaymentOrder
{
    public partial class PaymentOrderService : Service, IPaymentOrderService
    {
        /// <summary>
        /// Both services are used only by nextNumber, to read and advance the company's order
        /// counter.
        /// </summary>
        private IUserService userService;
        private ICompanyService companyService;

        /// <summary>
        /// Lazily enumerates every record of the ident table through an unfiltered cursor, mapping
        /// each one with FromCursor; the cancel token is handed to the cursor.
        /// </summary>
        public IEnumerable<IPaymentOrder> GetAll(CancellationToken cancelToken = default)
        {
            return DatabaseConnector
                .OpenCursor(ident, cancelToken)
                .Select(FromCursor);
        }

        /// <summary>
        /// Looks up one record by LfdNr through index 1 with an equality query limited to one hit,
        /// and returns null when nothing matches.
        /// </summary>
        public IPaymentOrder GetByPK(long lfdnr)
        {
            return DatabaseConnector
                .OpenCursor(ident, max: 1, skip: 1, top: 0, desc: false, new IdxIzv1(lfdnr), QueryOperator.Equal)
                .Select(FromCursor)
                .SingleOrDefault();
        }

        /// <summary>
        /// Finds the record with data's LfdNr and deletes it; returns false both when no record
        /// matches and when the delete itself fails.
        /// </summary>
        public bool Delete(IPaymentOrder data)
        {
            foreach (var cursor in DatabaseConnector.OpenCursor(ident, max: 1, skip: 1, top: 0, desc: false, new IdxIzv1(data.LfdNr), QueryOperator.Equal))
            {
                if (cursor.Delete())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Writes data over the stored record with the same LfdNr, or inserts it when none exists;
        /// the LfdNr is written as given and no new number is drawn.
        /// </summary>
        public bool Update(IPaymentOrder data)
        {
            foreach (var cursor in DatabaseConnector.OpenCursor(ident, max: 1, skip: 1, top: 0, desc: false, new IdxIzv1(data.LfdNr), QueryOperator.Equal))
            {
                ToCursor(cursor, data);
                // The return inside the loop means only the first match is written, and the insert
                // below runs only when the lookup yields nothing.
                return cursor.Update();
            }
            // There is no CTX so we have to add a new entry
            using (var ctx = DatabaseConnector.Get())
            {
                using (var table = ctx?.OpenTable(ident))
                {
                    if (table == null) return false;

                    var cursor = table.OpenCursor();
                    // Top(0) and Clear give a blank record, so the inserted row starts empty
                    // before ToCursor fills every mapped field.
                    cursor.Top(0);
                    cursor.Clear();
                    // update the index and defaults  
                    ToCursor(cursor, data);
                    return cursor.Update();
                }
            }
        }

        public IPaymentOrder Create()
        {
            // IsImputedOder is false for the default ident 20000 and true for any other ident
            // value.
            return new Models.PaymentOrder.PaymentOrder {IsImputedOder = this.ident != 20000};
        }

        /// <summary>
        /// Maps field ids 20000 through 20052 one-to-one onto the model's properties; ToCursor uses
        /// the same ids, so a field added or renumbered here must change there too.
        /// </summary>
        public IPaymentOrder FromCursor(ICursor c)
        {
            var result = new Models.PaymentOrder.PaymentOrder
            {
                LfdNr = c.GetLong(20000),
                AAlias = c.GetString(20001),
                ABLZ = c.GetInt(20002),
                AKtoNr = c.GetLong(20003),
                EAlias = c.GetString(20004),
                EBLZ = c.GetInt(20005),
                EKtoNr = c.GetLong(20006),
                EIBAN = c.GetString(20007),
                WKZ = c.GetString(20008),
                Betrag = c.GetDecimal(20009),
                faellig = c.GetDateTime(20010),
                Beginn = c.GetDateTime(20011),
                Ende = c.GetDateTime(20012),
                Turnus = c.GetString(20013),
                Gruppe = c.GetInt(20014),
                TxtSchl = c.GetString(20015),
                Jahr = c.GetString(20016),
                Brutto = c.GetDecimal(20017),
                Skontopro = c.GetDecimal(20018),
                Skontoabs = c.GetDecimal(20019),
                Zweck1 = c.GetString(20020),
                Zweck2 = c.GetString(20021),
                Zweck3 = c.GetString(20022),
                Zweck4 = c.GetString(20023),
                Zweck5 = c.GetString(20024),
                Zweck6 = c.GetString(20025),
                Zweck7 = c.GetString(20026),
                Zweck8 = c.GetString(20027),
                Zweck9 = c.GetString(20028),
                Zweck10 = c.GetString(20029),
                Zweck11 = c.GetString(20030),
                Zweck12 = c.GetString(20031),
                Zweck13 = c.GetString(20032),
                Zweck14 = c.GetString(20033),
                Absname = c.GetString(20034),
                Empname = c.GetString(20035),
                Absname_1 = c.GetString(20036),
                Empname_1 = c.GetString(20037),
                BelegNr = c.GetString(20038),
                Kategorie = c.GetString(20039),
                UKategorie = c.GetString(20040),
                Fibu = c.GetString(20041),
                Mwstpro = c.GetDecimal(20042),
                Mwstabs = c.GetDecimal(20043),
                bank_vw = c.GetBool(20044),
                Ref_Auftr = c.GetString(20045),
                Ref_Mandat = c.GetString(20046),
                Dat_Mandat = c.GetDateTime(20047),
                LS_Art = c.GetInt(20048),
                PurpCode = c.GetString(20049),
                abweichAG = c.GetString(20050),
                abweichKnd = c.GetString(20051),
                XXX = c.GetString(20052),
                IsImputedOder = this.ident != 20000,
            };
            return result;
        }

        /// <summary>
        /// Writes every mapped property into the cursor's current record without storing it;
        /// callers follow with Update, or run dlg_pruef_ on the record held in a dialog context.
        /// </summary>
        void ToCursor(ICursor c, IPaymentOrder from)
        {
            // Field 20000 is the LfdNr, the key component that every index in
            // PaymentOrderServiceIndex ends on.
            c.SetLong(20000, from.LfdNr);
            c.SetString(20001, from.AAlias);
            c.SetInt(20002, from.ABLZ);
            c.SetLong(20003, from.AKtoNr);
            c.SetString(20004, from.EAlias);
            c.SetInt(20005, from.EBLZ);
            c.SetLong(20006, from.EKtoNr);
            c.SetString(20007, from.EIBAN);
            c.SetString(20008, from.WKZ);
            c.SetDecimal(20009, from.Betrag);
            c.SetDateTime(20010, from.faellig);
            c.SetDateTime(20011, from.Beginn);
            c.SetDateTime(20012, from.Ende);
            c.SetString(20013, from.Turnus);
            c.SetInt(20014, from.Gruppe);
            c.SetString(20015, from.TxtSchl);
            c.SetString(20016, from.Jahr);
            c.SetDecimal(20017, from.Brutto);
            c.SetDecimal(20018, from.Skontopro);
            c.SetDecimal(20019, from.Skontoabs);
            c.SetString(20020, from.Zweck1);
            c.SetString(20021, from.Zweck2);
            c.SetString(20022, from.Zweck3);
            c.SetString(20023, from.Zweck4);
            c.SetString(20024, from.Zweck5);
            c.SetString(20025, from.Zweck6);
            c.SetString(20026, from.Zweck7);
            c.SetString(20027, from.Zweck8);
            c.SetString(20028, from.Zweck9);
            c.SetString(20029, from.Zweck10);
            c.SetString(20030, from.Zweck11);
            c.SetString(20031, from.Zweck12);
            c.SetString(20032, from.Zweck13);
            c.SetString(20033, from.Zweck14);
            c.SetString(20034, from.Absname);
            c.SetString(20035, from.Empname);
            c.SetString(20036, from.Absname_1);
            c.SetString(20037, from.Empname_1);
            c.SetString(20038, from.BelegNr);
            c.SetString(20039, from.Kategorie);
            c.SetString(20040, from.UKategorie);
            c.SetString(20041, from.Fibu);
            c.SetDecimal(20042, from.Mwstpro);
            c.SetDecimal(20043, from.Mwstabs);
            c.SetBool(20044, from.bank_vw);
            c.SetString(20045, from.Ref_Auftr);
            c.SetString(20046, from.Ref_Mandat);
            c.SetDateTime(20047, from.Dat_Mandat);
            c.SetInt(20048, from.LS_Art);
            c.SetString(20049, from.PurpCode);
            c.SetString(20050, from.abweichAG);
            c.SetString(20051, from.abweichKnd);
            c.SetString(20052, from.XXX);
        }

        /// <summary>
        /// Being protected and read through the virtual Ident, the table id can differ in a derived
        /// class, which also flips IsImputedOder in Create and FromCursor.
        /// </summary>
        public virtual int Ident => this.ident;

        protected int ident = 20000;
        public decimal SessionSaldo { get; set; } = 0.0m;

        public PaymentOrderService(ICompanyService companyService, IUserService userService)
        {
            this.companyService = companyService;
            this.userService = userService;
        }

        /// <summary>
        /// Same index-1 lookup as GetByPK, but also rejects a hit whose LfdNr differs from number
        /// and returns null then.
        /// </summary>
        public IPaymentOrder GetPaymentOrderByNumber(int number)
        {
            var result = DatabaseConnector
                .OpenCursor(ident, max: 1, skip: 1, top: 0, desc: false, new IdxIzv1(number), QueryOperator.Equal)
                .Select(FromCursor)
                .SingleOrDefault();

            return result != null && result.LfdNr == number ? result : null;
        }

        /// <summary>
        /// Sets the defaults of a fresh order: Turnus gets a fixed code, the due and start dates
        /// become now, and the end and mandate dates are set to DateTime.MinValue.
        /// </summary>
        public void Init(IPaymentOrder data)
        {
            data.Turnus = "e  (e";
            data.faellig = DateTime.Now;
            data.Beginn = DateTime.Now;
            data.Ende = DateTime.MinValue;
            data.Dat_Mandat = DateTime.MinValue;
        }

        /// <summary>
        /// Gathers the inputs of the native SEPA lead-time call berechne_SEPA_LS_vorlauf and
        /// returns its result; hh and mm are zeroed and then passed to that call by reference.
        /// </summary>
        public int GetLatestDeliveryDate(string txtSchl, bool bank_vw, int? ablz, IApplicantAccount aAccount, DateTime faelligDate, int? ls_art, out int hh, out int mm, out bool isSpaetesterVersandVisible, char pm = '-')
        {
            const int DOMGUT_EBICS_VW = 0x0243, DOMGUT_FINTS_VW = 0x0228, DOMGUT_EBICS_NV = 0x0222;
            var versandShrt = 0;
            const string BVW_EBICS = "EBICS", BVW_FINTS = "FINTS";
            // Sign handed to the native call as a character code: 45 is '-', switched to 43 ('+')
            // only when pm is '+'.
            sbyte vorzeichen = 45;
            var domFinTep = DOMGUT_FINTS_VW;
            if (pm == '+')
            {
                vorzeichen = 43;
            }

            // txtSchl must be a numeric string: Convert.ToInt32 throws FormatException otherwise
            // and gives 0 for null.
            var isDomTep = Convert.ToInt32(txtSchl);
            // Only text keys 16 and 17 make the latest-send fields visible, and only when a due
            // date is set. bank_vw then selects DOMGUT_EBICS_VW; without it, 16 selects
            // DOMGUT_EBICS_NV and 17 keeps DOMGUT_FINTS_VW. For example, key 16 without bank_vw
            // gives DOMGUT_EBICS_NV.
            if (isDomTep == 17 || isDomTep == 16)
            {
                isSpaetesterVersandVisible = faelligDate > DateTime.MinValue;
                if (bank_vw)
                    domFinTep = DOMGUT_EBICS_VW;
                else if (isDomTep == 16)
                {
                    domFinTep = DOMGUT_EBICS_NV;
                }
            }
            else
            {
                isSpaetesterVersandVisible = false;
            }


            // A null ablz formats as an empty string before AsCString.
            var banOften = ablz.ToString().AsCString();
            byte[] bevorzug = BVW_FINTS.AsCString();
            // EBICS is preferred when the account has a Bpd value other than "keine"; a null
            // account, an empty Bpd or "keine" leaves FINTS.
            if (!string.IsNullOrEmpty(aAccount?.Bpd))
                if (aAccount?.Bpd != "keine")
                    bevorzug = BVW_EBICS.AsCString();
            var modus = 0;
            // A null ls_art sends mode 0.
            if (ls_art.HasValue)
                modus = ls_art.Value;
            // The due date becomes its yyyyMMdd digits parsed as an int; DateTime.MinValue formats
            // as 00010101 and so yields 10101.
            var aufgabedatum = Convert.ToInt32(string.Format("{0:yyyyMMdd}", faelligDate));
            hh = mm = 0;
            // The local versandShrt fills both ref slots of the native call and is not used
            // afterwards.
            return new CDatabaseNative().berechne_SEPA_LS_vorlauf(ref versandShrt, ref versandShrt, ref hh, ref mm, isDomTep, modus, aufgabedatum,
                vorzeichen, banOften, bevorzug, domFinTep);
        }

        /// <summary>
        /// Advances a due date by one period of a schedule with anzahl dates per year. 0 leaves it
        /// unchanged, and 52 and 26 add 1 and 2 weeks. Any other count adds 12/anzahl whole months
        /// with integer division: 12 gives 1, 4 gives 3, 1 gives 12 and 5 gives 2, while counts
        /// above 12 add nothing.
        /// </summary>
        public void IzvFaellig(DateTime first, int anzahl, out DateTime next)
        {
            next = first;
            switch (anzahl)
            {
                case 0:
                    break;
                case 52:
                case 26:
                    next = CultureInfo.InvariantCulture.Calendar.AddWeeks(first, 52 / anzahl);
                    break;
                default:
                    next = CultureInfo.InvariantCulture.Calendar.AddMonths(first, 12 / anzahl);
                    break;
            }
        }

        /// <summary>
        /// Reads the current company's IzvNr, stores IzvNr + 1 back through the company service and
        /// returns it, so 41 becomes 42. The cast requires the concrete CompanyService. Each call
        /// consumes a number whether or not the caller's later write succeeds.
        /// </summary>
        protected virtual Int64 nextNumber(ICompanyService _companyService, IUserService _userService)
        {
            var company = ((CompanyService)_companyService).GetCurrentCompany(_userService.GetCurrentUser());
            var result = company.IzvNr + 1;
            company.IzvNr = result;
            _companyService.Update(company);
            return result;
        }

        /// <summary>
        /// Copies into to every public property of from whose name also exists on to and whose
        /// value differs, and returns the names it copied. Note that fval holds to's value and tval
        /// holds from's. Null and "" count as equal in either direction: to.Zweck1 = null against
        /// from.Zweck1 = "" copies nothing, while "A" against "B" sets "B" and reports "Zweck1".
        /// </summary>
        protected static String[] dynCopy(object to, object from)
        {
            var result = new List<string>();
            var fromprops = from.GetType().GetProperties();
            var toprops = to.GetType().GetProperties();
            var toDict = new Dictionary<string, PropertyInfo>();
            toprops.ForEach(i => toDict.Add(i.Name, i));
            fromprops.ForEach(f =>
            {
                string name = f.Name;
                if (toDict.TryGetValue(name, out var t))
                {
                    object fval = t.GetValue(to);
                    object tval = f.GetValue(from);
                    if (fval == null)
                        if (Equals("", tval))
                            fval = "";
                    if (tval == null)
                        if (Equals("", fval))
                            tval = "";

                    if (!Equals(fval, tval))
                    {
                        t.SetValue(to, tval);
                        result.Add(name);
                    }
                }
            });
            return result.ToArray();
        }


        /// <summary>
        /// Acts only with a context: it puts data into a blank record of table tableident and runs
        /// func(hlp). When func returns non-null, it reads the cursor back and copies the changed
        /// properties into data, returning their names. The array func returns serves only as a
        /// null check, and every other path returns null.
        /// </summary>
        public String[] OpenCollectiveInvoice(IPaymentOrder data, IDbContext dbContext, int tableident, object hlp,
            Func<object, String[]> func)
        {
            if (dbContext != null)
            {
                using (var db = DatabaseConnector.Get(dbContext))
                using (var table = db?.OpenTable(tableident))
                {
                    if (table == null) return null;

                    var cursor = table.OpenCursor();
                    cursor.Top(0);
                    cursor.Clear();
                    // update the index and defaults  
                    ToCursor(cursor, data);
                    if (func(hlp) == null) return null;
                    return dynCopy(data, this.FromCursor(cursor));
                }
            }

            return null;
        }

        /// <summary>
        /// Calls func(hlp) only when the index-1 seek for lfdnr in table tableident succeeds and
        /// field 20000 of the positioned record equals lfdnr.
        /// </summary>
        public void PrintPaymentOrder(IPaymentOrder data, IDbContext dbContext, int tableident, Int64 lfdnr, object hlp,
            Action<object> func)
        {
            if (dbContext != null)
            {
                using (var db = DatabaseConnector.Get(dbContext))
                using (var table = db?.OpenTable(tableident))
                {
                    if (table == null) return;

                    var cursor = table.OpenCursor();
                    if (cursor.IdxEqual(new IdxIzv1(lfdnr)) && (cursor.GetLong(20000) == lfdnr))
                    {
                        func(hlp);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the dialog tag passed to dlg_create, one value for a new order (LfdNr 0) and
        /// another for an existing one; a derived service can override it.
        /// </summary>
        public virtual String getTag(bool isNew)
        {
            return isNew ? "1257" : "1258";
        }


        /// <summary>
        /// Creates a native dialog context only when dbContext is null and stores it back through
        /// ref, so later calls reuse it; an existing context is returned unchanged and keeps the
        /// tag it was created with.
        /// </summary>
        private IDbContext EnsureContext(ref IDbContext dbContext, String tag)
        {
            if (dbContext == null)
            {
                var con = new CDatabaseNative();
                IntPtr windows = IntPtr.Zero;
                con.dlg_create(ref windows, 221, IntPtr.Zero, tag);
                dbContext = new DbContext(con, ident, windows);
            }

            return dbContext;
        }

        /// <summary>
        /// Runs the native check on data without keeping it: the context's record is saved,
        /// overwritten with data, checked with dlg_pruef_ and restored, so only the result
        /// survives; 1 means it passed.
        /// </summary>
        public bool DoBackendValidation(ref IDbContext dbContext, IPaymentOrder data, int idx = 1)
        {
            EnsureContext(ref dbContext, getTag(data.LfdNr == 0));
            // on CTX always backup Clist and restore after
            ICursor c = new Cursor((DbContext) dbContext, idx);
            dbContext.dbNat.saveAuftragRecord(dbContext.window);
            ToCursor(c, data);
            var pruef = dbContext.dbNat.dlg_pruef_(dbContext.window);
            dbContext.dbNat.restoreAuftragRecord(dbContext.window);
            return (pruef == 1);
        }

        /// <summary>
        /// Uses the same backup and check as DoBackendValidation, but a passing check stores the
        /// record and raises schgitem. If the check or the store fails, pruef ends as 0 and the
        /// saved record is restored, so the context keeps its earlier content.
        /// </summary>
        public bool DoWriteChanges(ref IDbContext dbContext, IPaymentOrder data, int idx = 1)
        {
            EnsureContext(ref dbContext, getTag(data.LfdNr == 0));
            // on CTX
            // always backup Clist and restore after
            ICursor c = new Cursor((DbContext) dbContext, idx);
            dbContext.dbNat.saveAuftragRecord(dbContext.window);
            ToCursor(c, data); // store data object to c
            var pruef = dbContext.dbNat.dlg_pruef_(dbContext.window);
            if (pruef == 1)
            {
                if (c.Update())
                {
                    Notify("schgitem", null, "IPaymentOrder", data.LfdNr.ToString(), null, null);
                    return true;
                }
                else
                    pruef = 0;
            }

            if (pruef != 1)
                dbContext.dbNat.restoreAuftragRecord(dbContext.window);
            return pruef == 1;
        }

        /// <summary>
        /// Inserts data as a new record: a blank record is filled and checked first, and only a
        /// passing check draws a number from nextNumber.
        /// </summary>
        public bool DoWriteNew(ref IDbContext dbContext, IPaymentOrder data, int idx = 1)
        {

            EnsureContext(ref dbContext, getTag(data.LfdNr == 0));

            ICursor c = new Cursor((DbContext) dbContext, idx);
            // update the index and defaults    
            c.Top(0);
            c.Clear();
            ToCursor(c, data);
            var pruef = dbContext.dbNat.dlg_pruef_(dbContext.window);
            if (1 == pruef)
            {
                data.LfdNr = nextNumber(this.companyService, this.userService);
                // This second write puts the new LfdNr into field 20000; the first ran with the
                // old value, so the check saw the order before numbering.
                ToCursor(c, data);
                if (c.Update())
                {
                    return true;
                }
                // At this point the company counter has already advanced and data keeps the number
                // it drew.
                return false;
            }

            // A failed check resets LfdNr to 0, so data still reads as new.
            data.LfdNr = 0;
            return false;
        }

        /// <summary>
        /// Saves data through its own dialog context, created here and destroyed in finally, and
        /// returns 0 on success. A nonzero LfdNr updates the matching record; otherwise a new
        /// record is numbered and inserted.
        /// </summary>
        public int DoUpdate(IPaymentOrder data)
        {
            var nat = new CDatabaseNative();
            IntPtr windows = IntPtr.Zero;
            nat.dlg_create(ref windows, 221, IntPtr.Zero, getTag(data.LfdNr == 0));

            IDbContext dbContext = new DbContext(nat, ident, windows);


            try
            {
                // A nonzero LfdNr with no matching record yields nothing in the loop and falls
                // through to the insert below, where it receives a fresh number.
                if (data.LfdNr != 0)
                {
                    foreach (var cursor in DatabaseConnector
                        .OpenCursor(dbContext, ident, max: 1, skip: 1, top: 0, desc: false, new IdxIzv1(data.LfdNr),
                            QueryOperator.Equal))
                    {
                        if (dbContext != null)
                        {
                            // on CTX
                            // always backup Clist and restore after
                            dbContext.dbNat.saveAuftragRecord(dbContext.window);
                            ToCursor(cursor, data); // store data object to c
                            var pruef = dbContext.dbNat.dlg_pruef_(dbContext.window);
                            if (pruef == 1)
                            {
                                if (cursor.Update())
                                {
                                    Notify("schgitem", null, "IPaymentOrder", data.LfdNr.ToString(), null, null);
                                    return 0;
                                }
                            }

                            // pruef == 0 || Update == false 
                            return 1;
                        }

                        // there is no attached process with a window (CTX) so we store it in a cursor returned by table open

                        ToCursor(cursor, data);
                        return cursor.Update() ? 0 : 1;
                    }
                }

                // create a new one
                using (var db = DatabaseConnector.Get(dbContext))
                using (var table = db?.OpenTable(ident))
                {
                    if (table == null) return 1;

                    var cursor = table.OpenCursor();
                    // update the index and defaults    
                    cursor.Top(0);
                    cursor.Clear();
                    ToCursor(cursor, data);

                    // Without a context the check is skipped and treated as passed.
                    var pruef = 1;
                    if (dbContext != null)
                        pruef = dbContext.dbNat.dlg_pruef_(dbContext.window);
                    if (1 == pruef)
                    {
                        // As in DoWriteNew, the number is drawn only after the check passes and is
                        // then written into the record again.
                        data.LfdNr = nextNumber(this.companyService, this.userService);
                        ToCursor(cursor, data);

                        if (cursor.Update())
                        {
                            // New records raise sadditem, while updates raise schgitem.
                            Notify("sadditem", null, "IPaymentOrder", data.LfdNr.ToString(), null, null);
                            return 0;
                        }
                    }

                    // On failure in the insert path, data goes back to LfdNr 0 and the check value
                    // is returned, which is 1 when the check passed but Update did not.
                    data.LfdNr = 0;
                    return pruef;
                }
            }
            finally
            {
                // Runs on every exit, including the early returns inside the cursor loop, so the
                // dialog window created above is released on each return path.
                nat.dlg_destroy(dbContext.window);
            }
        }


        /// <summary>
        /// Lazily yields the records whose payee alias equals alias, walking index 3 forward. Each
        /// other argument filters only when it is non-empty and is compared as text: blz "1234"
        /// matches EBLZ 1234, and datum matches Dat_Mandat formatted as yyyyMMdd. The database and
        /// table stay open until the caller finishes or disposes the enumeration.
        /// </summary>
        public IEnumerable<IPaymentOrder> GetByCustomerAccountPosition(string alias, string blz, string konto, string iban,
            string referenz, String datum)
        {
            using (var db = DatabaseConnector.Get())
            using (var table = db?.OpenTable(ident))
            {
                if (table == null) yield break; 

                var cursor = table.OpenCursor();

                // IdxGreaterOrEqual starts at the first entry not below (alias, 0); if no entry
                // has this alias, it lands on a later one and the alias check below ends the scan
                // at once.
                bool ok = cursor.IdxGreaterOrEqual(new IdxIzv3(alias, 0));
                if (ok)
                {
                    IPaymentOrder rec;
                    do
                    {
                        rec = FromCursor(cursor);
                        // The scan stops at the first record with another payee alias. Records
                        // that fail any other criterion are skipped.
                        if (rec.EAlias != alias)
                            break;

                        // more criterias
                        bool match = true;
                        if (blz != "")
                            if (rec.EBLZ.ToString() != blz)
                                match = false;

                        if (konto != "")
                            if (rec.EKtoNr.ToString() != konto)
                                match = false;

                        if (iban != "")
                            if (rec.EIBAN != iban)
                                match = false;

                        if (referenz != "")
                            if (rec.Ref_Mandat != referenz)
                                match = false;
                        if (datum != "")
                            if (rec.Dat_Mandat.ToString("yyyyMMdd") != datum)
                                match = false;

                        if (match)
                            yield return rec;
                        ok = cursor.Next();
                    } while (ok && rec.EAlias == alias);
                }
            }
        }

        /// <summary>
        /// Reads the order currently held in the context's record through a cursor on index 1; the
        /// cast requires the concrete DbContext.
        /// </summary>
        public IPaymentOrder GetFromContext(IDbContext ctx)
        {
            ICursor c = new Cursor((DbContext)ctx, 1);
            return FromCursor(c);
        }

        /// <summary>
        /// Writes order into the context's record without storing it or running the check.
        /// </summary>
        public void WriteToContext(IDbContext ctx, IPaymentOrder order)
        {
            ICursor c = new Cursor((DbContext)ctx, 1);
            this.ToCursor(c, order);
        }

        /// <summary>
        /// Delegates to DatabaseConnector with this service's ident and index 1, returning whatever
        /// fnc builds from the cursor.
        /// </summary>
        public IPaymentOrder WithCursor(IDbContext ctx, Func<ICursor, IPaymentOrder> fnc)
        {
            return DatabaseConnector.WithCursorFromContext(ctx, ident, 1, fnc);
        }

        // The function gets the Next PaymentOrder specified in the Param nr. 
        // IEnumerable is used to iterate one result or no result
        // Finally it send a null output, if there is no result. 
        public IEnumerable<IPaymentOrder> GetNextByPk(Int64 nr)
        {
            // Positions on nr through index 1 and steps one record forward. If nr is missing or is
            // the last record, it wraps to the first record of the unfiltered ascending cursor.
            // Only an empty table yields a single null.
            var found = false;
            foreach (var cur in DatabaseConnector
                .OpenCursor(ident, max: 1, skip: 1, top: 0, desc: false, new IdxIzv1(nr), QueryOperator.Equal))
            {
                if (cur.Next())
                {
                    found = true;
                    yield return FromCursor(cur);
                }
            }
            if (!found)
            {
                foreach (var cur in DatabaseConnector
                    .OpenCursor(ident, max: 1, skip: 1, top: 0, desc: false, null, QueryOperator.Equal))
                {
                    found = true;
                    yield return FromCursor(cur);
                }
            }

            if (!found)
            {
                yield return null;
            }
        }

        //same for prev
        public IEnumerable<IPaymentOrder> GetPrevByPk(Int64 nr)
        {
            // Mirrors GetNextByPk: it steps back from nr, and when nr is missing or first it takes
            // the top of a descending unfiltered cursor, that is, the last record.
            var found = false;
            foreach (var cur in DatabaseConnector
                .OpenCursor(ident, max: 1, skip: 1, top: 0, desc: false, new IdxIzv1(nr), QueryOperator.Equal))
            {
                if (cur.Previous())
                {
                    found = true;
                    yield return FromCursor(cur);
                }
            }
            if (!found)
            {
                foreach (var cur in DatabaseConnector
                    .OpenCursor(ident, max: 1, skip: 1, top: 0, desc: true, null, QueryOperator.Equal))
                {
                    found = true;
                    yield return FromCursor(cur);
                }
            }

            if (!found)
            {
                yield return null;
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="eiban">Empfaenger Iban</param>
        /// <param name="eblz">Empfaenger BLZ</param>
        /// <param name="ektonr">Empfaenger Kontonummer</param>
        /// <param name="name">empfaenger Name</param>
        /// <returns>letzte gefundene Lastschrift mit der angegegen parametern</returns>
        public IPaymentOrder GetLastPaymentOrder(string eiban, int eblz, long ektonr, string name)
        {
            // Walks backwards from Bottom(0) with Previous and returns the first record whose
            // IBAN, bank code, account number and field 20004 all equal the arguments, or null.
            // The name argument is compared against field 20004, which FromCursor maps to EAlias,
            // not Empname.
            using (var db = DatabaseConnector.Get())
            using (var table = db?.OpenTable(ident))
            {
                if (table == null) return null;
                var cursor = table.OpenCursor();
                cursor.Bottom(0);
                do
                {
                    var feiban = cursor.GetString(20007);
                    var feblz = cursor.GetInt(20005);
                    var fektonr = cursor.GetLong(20006);
                    var fname = cursor.GetString(20004);

                    if (feiban == eiban && feblz == eblz && fektonr == ektonr && fname == name)
                    {
                        return (FromCursor(cursor));
                    }
                } while (cursor.Previous());

                return null;
            }
        }

        /// <summary>
        ///  all orders of an ordering account alias
        /// </summary>
        /// <param name="alias">the ordering account alias</param>
        /// <returns>all orders for the account alias</returns>
        public IEnumerable<IPaymentOrder> GetAllOrdersbyAlias(string alias)
        {
            // Reads every record in index-3 order from the lowest key ("", 0) and yields those
            // whose ordering alias AAlias equals alias. Index 3 sorts by payee alias, so the whole
            // table is scanned whatever alias is given.
            using (var db = DatabaseConnector.Get())
            using (var table = db?.OpenTable(ident))
            {
                if (table == null) yield break;
                var cursor = table.OpenCursor();

                bool ok = cursor.IdxGreaterOrEqual(new IdxIzv3("", 0));
                if (ok)
                {
                    do
                    {
                        var result = FromCursor(cursor);

                        if (result.AAlias.ToString() == alias)
                        {
                            yield return result;
                        }
                        ok = cursor.Next();
                    } while (ok);
                }
            }
        }
    }
}
