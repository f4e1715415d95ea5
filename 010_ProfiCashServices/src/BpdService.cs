/*
 * Stores and loads Bpd records in a database table opened through the id in ident, converting
 * between cursor fields and Bpd properties with FromCursor and ToCursor. Lookups, deletes and
 * updates all use index 1 on the user and name fields. Update rewrites a matching row, or clears a
 * cursor and writes a new row when none exists. GetBpdForEbicsWithMedium scans the whole table,
 * filters the rows, and checks for cancellation after each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IBpdService))]
    public class BpdService : Service, IBpdService
    {
        /// <summary>
        /// Table id passed to OpenCursor and OpenTable by GetAll, GetByPK, Delete and Update, and
        /// exposed through Ident.
        /// </summary>
        protected int ident = 35000;

        /// <summary>
        /// Returns an empty list for null or empty versions, or when no connection or table is
        /// available. ebicsVersions is enumerated again for each row by Contains. For example, with
        /// versions {2, 3}, a row with user "A", medium "M", 0 in field 35002 and version 3 is
        /// kept; the same row with version 4 is dropped.
        /// </summary>
        public IList<IBpd> GetBpdForEbicsWithMedium(IEnumerable<int> ebicsVersions, CancellationToken cancelToken = default)
        {
            IList<IBpd> l = new List<IBpd>();

            if (ebicsVersions == null || !ebicsVersions.Any())
            {
                return l;
            }

            using (var connection = Database.DatabaseConnector.Get())
            using (var table = connection?.OpenTable(35000))
            {
                if (table == null)
                {
                    return l;
                }

                var c = table.OpenCursor();
                // Top returns false on an empty table, which skips the loop and leaves the list
                // empty.
                if (c.Top())
                {
                    do
                    {
                        var user = c.GetString(35000);
                        // The medium test uses field 35018, which FromCursor maps to MEDIUM_ID,
                        // not MEDIUM in 35017.
                        var medium = c.GetString(35018);
                        var preseed = c.GetLong(35002);
                        var ebicsVersion = c.GetInt(35020);

                        // A row is kept only if user and medium are non-blank, field 35002
                        // reads 0 and its version (35020) is in the list.
                        if (!string.IsNullOrWhiteSpace(user)
                            && preseed == 0
                            && ebicsVersions.Contains(ebicsVersion)
                            && !string.IsNullOrWhiteSpace(medium))
                        {
                            l.Add(this.FromCursor(c));
                        }

                        // Checked after each row. A cancellation throws
                        // OperationCanceledException, and the rows collected so far are not
                        // returned.
                        cancelToken.ThrowIfCancellationRequested();
                    }
                    while (c.Next());
                }
            }

            return l;
        }


        public int Ident
        {
            get
            {
                return ident;
            }
        }

        public IEnumerable<IBpd> GetAll(CancellationToken cancelToken = default) => Database.DatabaseConnector.OpenCursor(ident, cancelToken)
                .Select(this.FromCursor);

        /// <summary>
        /// Matches on (user, bpdname) through index 1. SingleOrDefault returns null when no row
        /// matches and throws if more than one does.
        /// </summary>
        public IBpd GetByPK(string user, string bpdname) => Database.DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxBpd1(user, bpdname), QueryOperator.Equal)
                .Select(this.FromCursor)
                .SingleOrDefault();

        /// <summary>
        /// Deletes only the first row found for the key and returns the cursor's result; false when
        /// no row matches.
        /// </summary>
        public bool Delete(IBpd data)
        {
            foreach (var c in Database.DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxBpd1(data.USER, data.BPDNAME), QueryOperator.Equal))
            {
                return c.Delete();
            }

            return false;
        }

        /// <summary>
        /// Rewrites the first matching row if one exists.
        /// </summary>
        public bool Update(IBpd data)
        {
            foreach (var c in Database.DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxBpd1(data.USER, data.BPDNAME), QueryOperator.Equal))
            {
                this.ToCursor(c, data);
                return c.Update();
            }

            // No matching row: the cursor is positioned with Top and cleared before the fields are
            // written, so the Update call stores the data as a new record. Returns false when no
            // table can be opened.
            using (var connection = Database.DatabaseConnector.Get())
            using (var table = connection?.OpenTable(this.ident))
            {
                if (table == null)
                {
                    return false;
                }

                var c = table.OpenCursor();
                c.Top();
                c.Clear();

                this.ToCursor(c, data);

                return c.Update();
            }
        }

        public IBpd Create()
        {
            return new Bpd();
        }

        /// <summary>
        /// Index definitions by index number and field ids. IdxBpd2 lists the name field before the
        /// user field. Only IdxBpd1 is used in this class.
        /// </summary>
        public class IdxBpd0 : ProfiCash.Services.Database.Index
        {
            public IdxBpd0(string user, string bpdname) : base(0, new int[] { 35000, 35001 })
            {
                StoreValues(new object[] { user, bpdname });
            }
        }

        public class IdxBpd1 : ProfiCash.Services.Database.Index
        {
            public IdxBpd1(string user, string bpdname) : base(1, new int[] { 35000, 35001 })
            {
                StoreValues(new object[] { user, bpdname });
            }
        }

        public class IdxBpd2 : ProfiCash.Services.Database.Index
        {
            public IdxBpd2(string bpdname, string user) : base(2, new int[] { 35001, 35000 })
            {
                StoreValues(new object[] { bpdname, user });
            }
        }

        /// <summary>
        /// Maps fields 35000 to 35028 onto Bpd properties, skipping 35027. Field 35002 is read here
        /// as an int into BLZ, while GetBpdForEbicsWithMedium reads it as a long.
        /// </summary>
        public IBpd FromCursor(ICursor c)
        {
            return new Bpd()
            {
                USER = c.GetString(35000),
                BPDNAME = c.GetString(35001),
                BLZ = c.GetInt(35002),
                UERID = c.GetString(35003),
                PASS = c.GetString(35004),
                SKEY_A004 = c.GetString(35005),
                SKEY = c.GetString(35006),
                DFUEVERF = c.GetInt(35007),
                ANZPINS = c.GetInt(35008),
                KNDID = c.GetString(35009),
                HOSTNUA = c.GetString(35010),
                URL = c.GetString(35011),
                HOSTNAME = c.GetString(35012),
                HOSTEBICS = c.GetString(35013),
                BPZ = c.GetInt(35014),
                KOMPR_G = c.GetBool(35015),
                KOMPR_P = c.GetBool(35016),
                MEDIUM = c.GetString(35017),
                MEDIUM_ID = c.GetString(35018),
                STATUS = c.GetString(35019),
                EBICSVERS = c.GetInt(35020),
                BGLZETTEL = c.GetBool(35021),
                OHNE_VEU = c.GetBool(35022),
                EU_VERSION = c.GetInt(35023),
                LEN_A00 = c.GetInt(35024),
                LEN_X00 = c.GetInt(35025),
                LEN_E00 = c.GetInt(35026),
                PROTOKOLL = c.GetBool(35028),
            };
        }
        /// <summary>
        /// Writes every mapped field, including both key fields, onto the current cursor row; 35027
        /// is not set. The caller must call Update to store the row.
        /// </summary>
        private void ToCursor(ICursor c, IBpd from)
        {
            c.SetString(35000, from.USER);
            c.SetString(35001, from.BPDNAME);
            c.SetInt(35002, from.BLZ);
            c.SetString(35003, from.UERID);
            c.SetString(35004, from.PASS);
            c.SetString(35005, from.SKEY_A004);
            c.SetString(35006, from.SKEY);
            c.SetInt(35007, from.DFUEVERF);
            c.SetInt(35008, from.ANZPINS);
            c.SetString(35009, from.KNDID);
            c.SetString(35010, from.HOSTNUA);
            c.SetString(35011, from.URL);
            c.SetString(35012, from.HOSTNAME);
            c.SetString(35013, from.HOSTEBICS);
            c.SetInt(35014, from.BPZ);
            c.SetBool(35015, from.KOMPR_G);
            c.SetBool(35016, from.KOMPR_P);
            c.SetString(35017, from.MEDIUM);
            c.SetString(35018, from.MEDIUM_ID);
            c.SetString(35019, from.STATUS);
            c.SetInt(35020, from.EBICSVERS);
            c.SetBool(35021, from.BGLZETTEL);
            c.SetBool(35022, from.OHNE_VEU);
            c.SetInt(35023, from.EU_VERSION);
            c.SetInt(35024, from.LEN_A00);
            c.SetInt(35025, from.LEN_X00);
            c.SetInt(35026, from.LEN_E00);
            c.SetBool(35028, from.PROTOKOLL);
        }
    }
}
