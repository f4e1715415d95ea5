/*
 * Stores and queries request-to-pay records in one database table, converting between cursor rows
 * and RequestToPay objects through the paired FromCursor and ToCursor mappers. Reads open a cursor
 * on the table, either over all rows or restricted to an equal LfdNr through IdxRtp1, and the
 * query helpers then filter the full set in memory with LINQ. Update both changes and inserts: it
 * tries the keyed row first and otherwise appends a new one. A record with LfdNr 0 first draws its
 * number from a counter kept on the current company. Status changes and alias renames load the
 * matching records, edit them and write each back through Update.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ProfiCash.Services
{
    public class RequestToPayService : Service, IRequestToPayService
    {
        /// <summary>
        /// Table identifier passed to every cursor and table call in this class, so all reads and
        /// writes target the request-to-pay table.
        /// </summary>
        protected int ident = ProfiCash.Services.Database.Identifier.RequestToPay;

        IUserService userService;
        ICompanyService companyService;
        public RequestToPayService(ICompanyService companyService, IUserService userService)
        {
            this.companyService = companyService;
            this.userService = userService;
        }

        /// <summary>
        /// Rows are mapped only as the result is iterated, and the query helpers below build on
        /// this full scan, so each alias, status, job or order lookup reads the whole table.
        /// </summary>
        public IEnumerable<IRequestToPay> GetAll(CancellationToken cancelToken = default(CancellationToken))
            => DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);

        /// <summary>
        /// Only lfdnr goes into the index lookup, so datum does not affect which row is found;
        /// SingleOrDefault gives null when no row matches and throws if several do.
        /// </summary>
        public IRequestToPay GetByPK(DateTime datum, int lfdnr)
        {
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxRtp1(lfdnr), QueryOperator.Equal);
            return c.Select(FromCursor).SingleOrDefault();
        }

        /// <summary>
        /// Deletes the first row whose LfdNr equals the record's and returns the cursor's delete
        /// result; with no matching row it returns false and the table is unchanged.
        /// </summary>
        public bool Delete(IRequestToPay data)
        {
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxRtp1(data.LfdNr), QueryOperator.Equal);
            foreach (var item in c)
                return item.Delete();

            return false;  // Satzanweisung nicht ausführbar, da identische Id noch nicht vorhanden ist
        }

        public bool Update(IRequestToPay data)
        {
            // A zero LfdNr marks a record without a number yet; it gets the next company counter
            // value before the keyed search, so the search runs with the new number and, with no
            // row found, the record is stored through the insert path below.
            if (data.LfdNr == 0)
                data.LfdNr = this.nextNumber(this.companyService, this.userService);

            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxRtp1(data.LfdNr), QueryOperator.Equal);
            foreach (var item in c)
            {
                ToCursor(item, data);
                return item.Update();
            }

            // No existing row: insert a new one. A null database or table yields false. This path
            // returns the cursor.Update result.
            using (var database = DatabaseConnector.Get())
            using (var table = database?.OpenTable(ident))
            {
                if (table == null)
                    return false;

                var cursor = table.OpenCursor();
                // Top(0) and Clear() run before ToCursor so the fields are written into an emptied
                // record that cursor.Update then stores.
                cursor.Top(0);
                cursor.Clear();
                ToCursor(cursor, data);
                return cursor.Update();
            }
        }
        /// <summary>
        /// Increments the current company's RtpNr, saves the company and returns the new value: a
        /// stored RtpNr of 41 yields 42, and the company is saved with 42. The company is saved
        /// before the request-to-pay row is written, so the number stays used even if the later
        /// insert returns false. The company service must be a CompanyService, as the current
        /// company is read through that type.
        /// </summary>
        protected virtual long nextNumber(ICompanyService _companyService, IUserService _userService)
        {
            ICompany company = ((CompanyService)_companyService).GetCurrentCompany(_userService.GetCurrentUser());
            long nr = company.RtpNr + 1;
            company.RtpNr = nr;
            _companyService.Update(company);
            return nr;
        }

        public IRequestToPay Create()
            => new RequestToPay();

        /// <summary>
        /// Every field read here has a matching write in ToCursor with the same identifier and
        /// type, so a new column needs an entry in both methods.
        /// </summary>
        public IRequestToPay FromCursor(ICursor c)
            => new RequestToPay
            {
                // Base fields
                AAlias = c.GetString(Identifier.RequestToPayAAlias),
                Abldat = c.GetDateTime(Identifier.RequestToPayAbldat),
                ABLZ = c.GetInt(Identifier.RequestToPayABLZ),
                Aendbetr = c.GetBool(Identifier.RequestToPayAendbetr),
                Aenddatum = c.GetBool(Identifier.RequestToPayAenddatum),
                AKtoNr = c.GetLong(Identifier.RequestToPayAKtoNr),
                Anfbeleg = c.GetBool(Identifier.RequestToPayAnfbeleg),
                Belegname = c.GetString(Identifier.RequestToPayBelegname),
                Belegpath = c.GetString(Identifier.RequestToPayBelegpath),
                Betrag = c.GetDecimal(Identifier.RequestToPayBetrag),
                E2e_ref = c.GetString(Identifier.RequestToPayE2e_ref),
                LfdNr = c.GetLong(Identifier.RequestToPayLfdNr),
                Status = c.GetString(Identifier.RequestToPayStatus),
                JobNr = c.GetInt(Identifier.RequestToPayJobNr),
                WKZ = c.GetString(Identifier.RequestToPayWKZ),
                Zahlart = c.GetString(Identifier.RequestToPayZahlart),
                Zahldat = c.GetDateTime(Identifier.RequestToPayZahldat),
                ZAlias = c.GetString(Identifier.RequestToPayZAlias),
                ZBLZ = c.GetInt(Identifier.RequestToPayZBLZ),
                ZIBAN = c.GetString(Identifier.RequestToPayZIBAN),
                ZKtoNr = c.GetLong(Identifier.RequestToPayZKtoNr),
                Zweck1 = c.GetString(Identifier.RequestToPayZweck1),
                Zweck2 = c.GetString(Identifier.RequestToPayZweck2),
                Zweck3 = c.GetString(Identifier.RequestToPayZweck3),
                Zweck4 = c.GetString(Identifier.RequestToPayZweck4),

                // Added fields
                UpdateDatum = c.GetDateTime(Identifier.RequestToPayUpdateDatum),
                UpdateZeit = c.GetString(Identifier.RequestToPayUpdateZeit),
                TurnoverNumber = c.GetLong(Identifier.RequestToPayTurnoverNumber),
                OrderId = c.GetString(Identifier.RequestToPayOrderId),
                ErstDatum = c.GetDateTime(Identifier.RequestToPayErstDatum)

            };

        private void ToCursor(ICursor c, IRequestToPay from)
        {
            // Base fields
            c.SetString(Identifier.RequestToPayAAlias, from.AAlias);
            c.SetDateTime(Identifier.RequestToPayAbldat, from.Abldat);
            c.SetInt(Identifier.RequestToPayABLZ, from.ABLZ);
            c.SetBool(Identifier.RequestToPayAendbetr, from.Aendbetr);
            c.SetBool(Identifier.RequestToPayAenddatum, from.Aenddatum);
            c.SetLong(Identifier.RequestToPayAKtoNr, from.AKtoNr);
            c.SetBool(Identifier.RequestToPayAnfbeleg, from.Anfbeleg);
            c.SetString(Identifier.RequestToPayBelegname, from.Belegname);
            c.SetString(Identifier.RequestToPayBelegpath, from.Belegpath);
            c.SetDecimal(Identifier.RequestToPayBetrag, from.Betrag);
            c.SetString(Identifier.RequestToPayE2e_ref, from.E2e_ref);
            c.SetLong(Identifier.RequestToPayLfdNr, from.LfdNr);
            c.SetString(Identifier.RequestToPayStatus, from.Status);
            c.SetInt(Identifier.RequestToPayJobNr, from.JobNr);
            c.SetString(Identifier.RequestToPayWKZ, from.WKZ);
            c.SetString(Identifier.RequestToPayZahlart, from.Zahlart);
            c.SetDateTime(Identifier.RequestToPayZahldat, from.Zahldat);
            c.SetString(Identifier.RequestToPayZAlias, from.ZAlias);
            c.SetInt(Identifier.RequestToPayZBLZ, from.ZBLZ);
            c.SetString(Identifier.RequestToPayZIBAN, from.ZIBAN);
            c.SetLong(Identifier.RequestToPayZKtoNr, from.ZKtoNr);
            c.SetString(Identifier.RequestToPayZweck1, from.Zweck1);
            c.SetString(Identifier.RequestToPayZweck2, from.Zweck2);
            c.SetString(Identifier.RequestToPayZweck3, from.Zweck3);
            c.SetString(Identifier.RequestToPayZweck4, from.Zweck4);

            // Added fields
            c.SetDateTime(Identifier.RequestToPayUpdateDatum, from.UpdateDatum);
            c.SetString(Identifier.RequestToPayUpdateZeit, from.UpdateZeit);
            c.SetLong(Identifier.RequestToPayTurnoverNumber, from.TurnoverNumber);
            c.SetString(Identifier.RequestToPayOrderId, from.OrderId);
            c.SetDateTime(Identifier.RequestToPayErstDatum, from.ErstDatum);
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IRequestToPayService
        /// reference; it runs the same LfdNr lookup as the public two-argument overload.
        /// </summary>
        IRequestToPay IRequestToPayService.GetByPK(long lfdnr)
        {
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxRtp1(lfdnr), QueryOperator.Equal);
            return c.Select(FromCursor).SingleOrDefault();
        }

        public void Init(IRequestToPay data)
        {
            // Both dates receive the current local time; every other field keeps the value already
            // on the object.
            data.Zahldat = DateTime.Now;
            data.Abldat = DateTime.Now;
        }

        /// <summary>
        /// Returns a list of Orders.
        /// </summary>
        /// <param name="alias">The AAlias of the target account</param>
        public IEnumerable<IRequestToPay> GetByAlias(string alias, CancellationToken cancelToken = default(CancellationToken)) => GetAll(cancelToken).Where(x => x.AAlias == alias).OrderBy(x => x.LfdNr);
        /// <summary>
        /// Returns a list of Orders.
        /// </summary>
        /// <param name="alias">The ZAlias of the receiver</param>
        public IEnumerable<IRequestToPay> GetByZAlias(string alias, CancellationToken cancelToken = default(CancellationToken)) => this.GetAll(cancelToken).Where(x => x.ZAlias == alias).OrderBy(x => x.LfdNr);

        /// <summary>
        /// Status is stored as the enum name, so this compares against
        /// RequestToPayStatus.ORDERCREATED.ToString() exactly (case-sensitive).
        /// </summary>
        public IEnumerable<IRequestToPay> GetAllCreatedOrders() => this.GetAll().Where(x => RequestToPayStatus.ORDERCREATED.ToString().Equals(x.Status));
        /// <summary>
        /// A null or empty alias disables the alias test; the Zahldat range includes both ends and
        /// compares full date and time, so an endDate at midnight leaves out payments later that
        /// day. ToList reads all matches at once, unlike the deferred queries above.
        /// </summary>
        public IEnumerable<IRequestToPay> Filter(DateTime startDate, DateTime endDate, string alias, CancellationToken cancelToken = default(CancellationToken))
        {
            return this.GetAll(cancelToken).Where(x => (string.IsNullOrEmpty(alias) || x.AAlias == alias) && (startDate <= x.Zahldat && x.Zahldat <= endDate)).ToList();
        }
        /// <summary>
        /// Compares the receiver alias ignoring case, so alias_old "abc" also renames records
        /// holding "ABC"; each renamed record is written back through Update, and the result is
        /// true whether or not any record matched.
        /// </summary>
        public bool ChangeIdName(string alias_old, string alias_new)
        {
            foreach (var rtp in this.GetAll().Where(x => x.ZAlias.Equals(alias_old, StringComparison.OrdinalIgnoreCase)))
            {
                rtp.ZAlias = alias_new;
                this.Update(rtp);
            }
            return true;
        }

        /// <summary>
        /// Each record of the job gets the enum name SENT as status, today's date and the time as
        /// HH:mm:ss text (at 14:05:09 UpdateZeit becomes "14:05:09"), and JobNr 0, so a repeated
        /// call with the same job number finds nothing. Returns true in all cases.
        /// </summary>
        public bool SetOrderStatusSent(int jobnr)
        {
            var rtps = this.GetAll().Where(x => x.JobNr == jobnr);
            foreach (var rtp in rtps)
            {
                rtp.Status = RequestToPayStatus.SENT.ToString();
                rtp.UpdateDatum = DateTime.Now;
                rtp.UpdateZeit = DateTime.Now.ToString("HH:mm:ss");
                rtp.JobNr = 0;
                this.Update(rtp);
            }
            return true;
        }

        /// <summary>
        /// Returns the first record whose OrderId equals orderId by ordinal, case-sensitive
        /// comparison, or null when none does.
        /// </summary>
        public IRequestToPay getOrderById(string orderId)
        {
            return this.GetAll().Where(x => x.OrderId.Equals(orderId)).FirstOrDefault();
        }
        /// <summary>
        /// Passes 0 and the LfdNr field to Index and stores lfdnr as the single key value; IdxRtp1
        /// below differs only in passing 1.
        /// </summary>
        public class IdxRtp0 : Index
        {
            public IdxRtp0(long lfdnr)
                : base(0, new int[] { ProfiCash.Services.Database.Identifier.RequestToPayLfdNr })
            {
                StoreValues(lfdnr);
            }
        }
        /// <summary>
        /// Key used by every lookup, delete and update in this class, holding one LfdNr value.
        /// </summary>
        public class IdxRtp1 : Index
        {
            public IdxRtp1(long lfdnr)
                : base(1, new int[] { ProfiCash.Services.Database.Identifier.RequestToPayLfdNr })
            {
                StoreValues(lfdnr);
            }
        }
    }
}
