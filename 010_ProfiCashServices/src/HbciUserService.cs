/*
 * Keeps HBCI user records in the table with ident 60000, each row holding 43 typed fields numbered
 * 60000 to 60042. FromCursor and ToCursor map those fields to and from the model, and every read
 * and write path goes through them. Key lookups, Delete and Update use IdxHbci1 on user plus HBCI
 * id. The current-user variants first ask the injected user service for the user value.
 * SetHbciOhneUpd and SetHbciAutoQtg change one flag by reading the row, changing it and calling
 * Update.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(Interfaces.Services.IHbciUserService), IoCInstantiationType.SingleInstance)]
    public class HbciUserService : Service, Interfaces.Services.IHbciUserService
    {
        protected int ident = 60000;
        public int Ident => ident;

        public HbciUserService(IUserService userService)
        {
            this.userService = userService;
        }

        private IUserService userService;

        public IEnumerable<Interfaces.Models.IHbciUser> GetHbciUsers(string user)
        {
            // Reads every row and keeps those whose field 60000 (USER) equals the argument by
            // ordinal string comparison. ToArray enumerates the whole cursor before returning.
            return DatabaseConnector.OpenCursor(60000)
                .Where(x => x.GetString(60000)==user)
                .Select(o => FromCursor(o)).ToArray();
        }

        public IEnumerable<Interfaces.Models.IHbciUser> GetHbciUsers()
        {
            // Same scan as the overload above, filtered on the current user's value.
            var user = userService.GetCurrentUser().UserValue;
            return DatabaseConnector.OpenCursor(60000)
                .Where(x => x.GetString(60000) == user)
                .Select(o => FromCursor(o)).ToArray();
        }

        public IEnumerable<Interfaces.Models.IHbciUser> GetAll(System.Threading.CancellationToken cancelToken = default)
        {
            // Unlike GetHbciUsers, the Select is left unmaterialized, so mapping happens only as
            // the caller enumerates.
            return DatabaseConnector.OpenCursor(ident, cancelToken).Select(o => FromCursor(o));
        }

        public Interfaces.Models.IHbciUser GetHbciUser(string hbciid)
        {
            var user = userService.GetCurrentUser().UserValue;
            // Scoped to the current user, because the IdxHbci1 key pairs a user with an HBCI id.
            return GetByPK(user, hbciid);
        }

        public Interfaces.Models.IHbciUser GetByPK(string user, string hbciid)
        {
            // Returns null without a match; SingleOrDefault throws if more than one row shares the
            // user and HBCI id.
            return DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxHbci1(user,hbciid), QueryOperator.Equal)
                .Select(o=>FromCursor(o)).SingleOrDefault();
        }

        public bool Delete(Interfaces.Models.IHbciUser data)
        {
            // Deletes only the first row found under the key and returns false if there is none.
            foreach(var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxHbci1(data.USER, data.HBCIID), QueryOperator.Equal))
            {
                return c.Delete();
            }
            return false;
        }

        public bool Update(Interfaces.Models.IHbciUser data)
        {
            // An existing row gets all 43 fields from data, so every field is written, not just
            // the changed ones.
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxHbci1(data.USER, data.HBCIID), QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }
            // With no matching row, the fields go onto a cleared cursor of a newly opened table,
            // so Update inserts as well. A table that cannot be opened gives false.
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

        public Interfaces.Models.IHbciUser Create()
        {
            return new Models.HbciUser();
        }

        public Interfaces.Models.IHbciUser FromCursor(Interfaces.Services.Database.ICursor c)
        {
            // Field ids run from 60000 to 60042 in property order. Each getter's type must match
            // the stored column; for example, MTT_NR is read as long and MTT_DATUM as DateTime.
            return new Models.HbciUser()
            {
                USER = c.GetString(60000),
                HBCIID = c.GetString(60001),
                BLZ = c.GetInt(60002),
                BENUTZER = c.GetString(60003),
                KUNDENID = c.GetString(60004),
                PIN = c.GetString(60005),
                KOMMPARA = c.GetInt(60006),
                MEDIUM = c.GetInt(60007),
                VERFAHREN = c.GetInt(60008),
                ADRESSE_1 = c.GetString(60009),
                ADRESSE_2 = c.GetString(60010),
                ZUSATZ_2 = c.GetString(60011),
                SICHDAT = c.GetString(60012),
                ID_SICHDAT = c.GetString(60013),
                NAME_SICHD = c.GetString(60014),
                FLAG = c.GetString(60015),
                OKOMMPARA = c.GetInt(60016),
                OADRESSE = c.GetString(60017),
                OZUSATZ = c.GetString(60018),
                MTT_DATUM = c.GetDateTime(60019),
                MTT_NR = c.GetLong(60020),
                MTT_STATUS = c.GetInt(60021),
                OHNE_UPD = c.GetBool(60022),
                KEYNR = c.GetInt(60023),
                MODLEN = c.GetInt(60024),
                ZSV_TLN = c.GetString(60025),
                ZSV_ALIAS = c.GetString(60026),
                ZSV_TANMED = c.GetString(60027),
                ZSV = c.GetInt(60028),
                ZSV_1 = c.GetString(60029),
                ZSV_2 = c.GetString(60030),
                ZSV_3 = c.GetString(60031),
                ZSV_4 = c.GetString(60032),
                ZSV_5 = c.GetString(60033),
                ZSV_6 = c.GetString(60034),
                ZSV_7 = c.GetString(60035),
                ZSV_8 = c.GetString(60036),
                ZSV_9 = c.GetString(60037),
                ZSV_10 = c.GetString(60038),
                CID = c.GetString(60039),
                AUTO_QTG = c.GetBool(60040),
                AZS = c.GetInt(60041),
                AZS_1 = c.GetInt(60042)
            };
        }
        private void ToCursor(Interfaces.Services.Database.ICursor c, Interfaces.Models.IHbciUser from)
        {
            // Mirrors FromCursor with the same ids and setter types. A field added to only one of
            // the two mappings is lost on a read and Update round trip.
            c.SetString(60000, from.USER);
            c.SetString(60001, from.HBCIID);
            c.SetInt(60002, from.BLZ);
            c.SetString(60003, from.BENUTZER);
            c.SetString(60004, from.KUNDENID);
            c.SetString(60005, from.PIN);
            c.SetInt(60006, from.KOMMPARA);
            c.SetInt(60007, from.MEDIUM);
            c.SetInt(60008, from.VERFAHREN);
            c.SetString(60009, from.ADRESSE_1);
            c.SetString(60010, from.ADRESSE_2);
            c.SetString(60011, from.ZUSATZ_2);
            c.SetString(60012, from.SICHDAT);
            c.SetString(60013, from.ID_SICHDAT);
            c.SetString(60014, from.NAME_SICHD);
            c.SetString(60015, from.FLAG);
            c.SetInt(60016, from.OKOMMPARA);
            c.SetString(60017, from.OADRESSE);
            c.SetString(60018, from.OZUSATZ);
            c.SetDateTime(60019, from.MTT_DATUM);
            c.SetLong(60020, from.MTT_NR);
            c.SetInt(60021, from.MTT_STATUS);
            c.SetBool(60022, from.OHNE_UPD);
            c.SetInt(60023, from.KEYNR);
            c.SetInt(60024, from.MODLEN);
            c.SetString(60025, from.ZSV_TLN);
            c.SetString(60026, from.ZSV_ALIAS);
            c.SetString(60027, from.ZSV_TANMED);
            c.SetInt(60028, from.ZSV);
            c.SetString(60029, from.ZSV_1);
            c.SetString(60030, from.ZSV_2);
            c.SetString(60031, from.ZSV_3);
            c.SetString(60032, from.ZSV_4);
            c.SetString(60033, from.ZSV_5);
            c.SetString(60034, from.ZSV_6);
            c.SetString(60035, from.ZSV_7);
            c.SetString(60036, from.ZSV_8);
            c.SetString(60037, from.ZSV_9);
            c.SetString(60038, from.ZSV_10);
            c.SetString(60039, from.CID);
            c.SetBool(60040, from.AUTO_QTG);
            c.SetInt(60041, from.AZS);
            c.SetInt(60042, from.AZS_1);
        }

        /// <summary>
        /// Index number 0 with the same key fields as IdxHbci1, which is the one the lookups here
        /// use.
        /// </summary>
        public class IdxHbci0 : Index
        {
            public IdxHbci0(string user, string hbciid) : base(0, 60000, 60001)
            {
                StoreValues(user, hbciid);
            }
        }

        public class IdxHbci1 : Index
        {
            public IdxHbci1(string user, string hbciid) : base(1, 60000, 60001)
            {
                StoreValues(user, hbciid);
            }
        }
        public class IdxHbci2 : Index
        {
            /// <summary>
            /// Key of BLZ (int field 60002), BENUTZER, KUNDENID and USER, with field ids in the
            /// same order as the values given to StoreValues.
            /// </summary>
            public IdxHbci2(int blz, string benutzer, string kundenid, string user) : base(2, 60002, 60003, 60004, 60000)
            {
                StoreValues(blz, benutzer, kundenid, user);
            }
        }

        public bool SetHbciOhneUpd(string hbciid, bool isOhneUpd)
        {
            // A row for the current user and hbciid must exist, because GetByPK returns null
            // otherwise and the flag assignment throws. Update then finds the row and rewrites it
            // with the new OHNE_UPD.
            var user = userService.GetCurrentUser().UserValue;
            var hu = GetByPK(user, hbciid);
            hu.OHNE_UPD = isOhneUpd;
            return Update(hu);
        }

        public bool SetHbciAutoQtg(string hbciid, bool isAutoQtg)
        {
            // Same read, change and Update cycle as SetHbciOhneUpd, here for AUTO_QTG.
            var user = userService.GetCurrentUser().UserValue;
            var hu = GetByPK(user, hbciid);
            hu.AUTO_QTG = isAutoQtg;
            return Update(hu);
        }
    }
}
