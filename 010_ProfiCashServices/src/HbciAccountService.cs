/*
 * Stores and reads account-to-HBCI assignments in the table with ident 61000, whose rows hold
 * three strings: KTOID (61000), USER (61001) and HBCIID (61002). Every read maps rows through
 * FromCursor, and Update writes through ToCursor. Key lookups, deletes and updates all use the
 * IdxVkh1 key of account id plus user.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(Interfaces.Services.IHbciAccountService), IoCInstantiationType.SingleInstance)]
    public class HbciAccountService : Service, Interfaces.Services.IHbciAccountService
    {
        /// <summary>
        /// Table ident used by every DatabaseConnector call here; the index classes below repeat
        /// 61000 as a literal.
        /// </summary>
        protected int ident = 61000;
        public int Ident => ident;

        public HbciAccountService(Interfaces.Services.IUserService userService)
        {
            this.userService = userService;
        }

        private Interfaces.Services.IUserService userService;

        /// <summary>
        /// Each index class gives the base Index an index number, then the field ids of its key, in
        /// the same order as the values passed to StoreValues.
        /// </summary>
        public class IdxVkh0 : Index
        {
            public IdxVkh0(string ktoid, string user) : base(0, 61000, 61001)
            {
                StoreValues(ktoid, user);
            }
        }

        public class IdxVkh1 : Index
        {
            public IdxVkh1(string ktoid, string user) : base(1, 61000, 61001)
            {
                StoreValues(ktoid, user);
            }
        }

        public class IdxVkh2 : Index
        {
            public IdxVkh2(string user, string hbciid, string ktoid) : base(2, 61001, 61002, 61000)
            {
                StoreValues(user, hbciid, ktoid);
            }
        }

        public IEnumerable<Interfaces.Models.IHbciAccount> GetAll(System.Threading.CancellationToken cancelToken = default)
        {
            // The Select is not materialized, so rows become models only as the caller enumerates
            // them.
            return DatabaseConnector.OpenCursor(ident, cancelToken).Select(o => FromCursor(o));
        }

        public string GetHbciIdFromKtoId(string KtoId, string defaultId = null)
        {
            var current = userService.GetCurrentUser();
            var findHbciUser = GetByPK(KtoId, current.UserValue);
            // Falls back to defaultId and then to "keine" when no row exists or its HBCIID is
            // null; with no match and defaultId null, the result is "keine".
            return findHbciUser?.HBCIID ?? defaultId ?? "keine";
        }

        public Interfaces.Models.IHbciAccount GetByPK(string ktoid, string user)
        {
            // SingleOrDefault gives null when nothing matches and throws if the key finds more
            // than one row.
            return DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxVkh1(ktoid, user), QueryOperator.Equal)
                .Select(o => FromCursor(o)).SingleOrDefault();
        }

        public bool Delete(Interfaces.Models.IHbciAccount data)
        {
            // Only the first matching row is deleted; with no match the loop never runs and false
            // is returned.
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxVkh1(data.KTOID, data.USER), QueryOperator.Equal))
            {
                return c.Delete();
            }
            return false;
        }

        public bool Update(Interfaces.Models.IHbciAccount data)
        {
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxVkh1(data.KTOID, data.USER), QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }
            // Reached only when no row matches the key. The data goes onto a cleared cursor of a
            // newly opened table, so Update also adds rows. A table that cannot be opened gives
            // false.
            using (var connection = DatabaseConnector.Get(null, 0))
            using (var table = connection?.OpenTable(ident))
            {
                if (table == null) return false;
                var c = table.OpenCursor(1);
                c.Top(0);
                c.Clear();
                ToCursor(c, data);
                return c.Update();
            }
        }

        public Interfaces.Models.IHbciAccount Create()
        {
            return new Models.HbciAccount();
        }

        public Interfaces.Models.IHbciAccount FromCursor(Interfaces.Services.Database.ICursor c)
        {
            return new Models.HbciAccount()
            {
                KTOID = c.GetString(61000),
                USER = c.GetString(61001),
                HBCIID = c.GetString(61002)
            };
        }

        private void ToCursor(Interfaces.Services.Database.ICursor c, Interfaces.Models.IHbciAccount from)
        {
            c.SetString(61000, from.KTOID);
            c.SetString(61001, from.USER);
            c.SetString(61002, from.HBCIID);
        }
    }
}
