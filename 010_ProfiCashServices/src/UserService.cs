/*
 * Reads and writes user records of the table whose ident is 32000 through DatabaseConnector
 * cursors. FromCursor turns each row into a User and ToCursor writes it back, both using the same
 * field number for every property. Lookups go either through a keyed index on company number and
 * user value or through a full scan filtered in memory. The ProfileType overloads take the cursor
 * index from the profile type and, via OpenPkCursor, one of the IdxUsr key classes. The current
 * user comes from the main window view model, and UserKeyDir combines that lookup with an update.
 */
namespace ProfiCash.Services
{
    using ProfiCash.Common.Attributes;
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.Services;
    using ProfiCash.Interfaces.Services.Database;
    using ProfiCash.Interfaces.ViewModels.Base;
    using ProfiCash.Models;
    using ProfiCash.Services.Database;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public class UserService : Service, IUserService
    {
        /// <summary>
        /// Source of GetCurrentUser; when it is null, GetCurrentUser returns null.
        /// </summary>
        private IMainWindowViewModel mainWindowViewModel;

        public UserService(IMainWindowViewModel mainWindowViewModel)
        {
            this.mainWindowViewModel = mainWindowViewModel;
        }

        /// <summary>
        /// Table ident used through Ident. GetUsers, GetUser and GetProfiles pass the literal 32000
        /// instead, so changing ident in a derived class does not redirect those methods.
        /// </summary>
        protected int ident = 32000;

        #region Overrides of ServiceBase

        /// <inheritdoc />
        public int Ident => this.ident;

        /// <inheritdoc />
        public IEnumerable<IUser> GetAll(CancellationToken cancelToken = default)
        {
            // Select is deferred, so rows are converted only while the caller enumerates the
            // result.
            return DatabaseConnector.OpenCursor(this.Ident, cancelToken).Select(this.FromCursor);
        }

        /// <inheritdoc />
        public IUser GetByPK(int frmnr, string uservalue)
        {
            // Looks up index 1 with the key (frmnr, uservalue) and an equality match;
            // SingleOrDefault yields null when no row matches.
            return DatabaseConnector.OpenCursor(this.Ident, 1, 1, 0, false, new IdxUsr1(frmnr, uservalue), QueryOperator.Equal).Select(this.FromCursor).SingleOrDefault();
        }

        /// <inheritdoc />
        public bool Delete(IUser data)
        {
            // The loop returns during its first pass, so only the first matching row is deleted.
            // False means either no row matched or cursor.Delete failed.
            foreach (var cursor in DatabaseConnector.OpenCursor(this.Ident, 1, 1, 0, false, new IdxUsr1(data.FrmNr, data.UserValue), QueryOperator.Equal))
            {
                return cursor.Delete();
            }

            return false;
        }

        /// <inheritdoc />
        public bool Update(IUser data)
        {
            // An existing row with the same key is overwritten in full by ToCursor, every field of
            // data included.
            foreach (var cursor in DatabaseConnector.OpenCursor(this.Ident, 1, 1, 0, false, new IdxUsr1(data.FrmNr, data.UserValue), QueryOperator.Equal))
            {
                this.ToCursor(cursor, data);
                return cursor.Update();
            }

            // No row matched, so a cursor on index 1 is moved to the top and cleared, then every
            // field is set from data before cursor.Update. A missing database or table returns
            // false.
            using (var db = DatabaseConnector.Get())
            {
                using (var table = db?.OpenTable(this.Ident))
                {
                    if (table == null)
                    {
                        return false;
                    }

                    var cursor = table.OpenCursor(1);
                    cursor.Top();
                    cursor.Clear();
                    this.ToCursor(cursor, data);
                    return cursor.Update();
                }
            }
        }

        /// <inheritdoc />
        public IUser Create()
        {
            return new User();
        }

        /// <summary>
        /// Maps fields 32000 to 32046 in order onto User properties; ToCursor uses the same
        /// numbers, so a field added to one must be added to the other.
        /// </summary>
        public IUser FromCursor(ICursor cursor)
        {
            return new User
            {
                FrmNr = cursor.GetInt(32000),
                UserValue = cursor.GetString(32001),
                Passwort = cursor.GetString(32002),
                Dat_erl = cursor.GetBool(32003),
                Dta_erl = cursor.GetBool(32004),
                Sta_erl = cursor.GetBool(32005),
                Dfue_erl = cursor.GetBool(32006),
                Tan_erl = cursor.GetBool(32007),
                Verw_erl = cursor.GetBool(32008),
                EU_PW_A004 = cursor.GetString(32009),
                EU_PW = cursor.GetString(32010),
                EU_SK_A004 = cursor.GetString(32011),
                EU_SKPATH = cursor.GetString(32012),
                EU_PWSPEI = cursor.GetBool(32013),
                Uschr_erl = cursor.GetBool(32014),
                RKF = cursor.GetString(32015),
                Menu = cursor.GetString(32016),
                WinPos = cursor.GetString(32017),
                Field199Pos = cursor.GetString(32018),
                Field209Pos = cursor.GetString(32019),
                SPK = cursor.GetString(32020),
                HBCIKeyDir = cursor.GetString(32021),
                Split_erl = cursor.GetBool(32022),
                Gesperrt = cursor.GetBool(32023),
                Anz_fehl = cursor.GetInt(32024),
                Max_fehl = cursor.GetInt(32025),
                Kto_neu = cursor.GetBool(32026),
                Proxy_User = cursor.GetString(32027),
                Proxy_Pass = cursor.GetString(32028),
                EU_US_A004 = cursor.GetString(32029),
                EU_US_A003 = cursor.GetString(32030),
                FTAMKeyDir = cursor.GetString(32031),
                Field225Pos = cursor.GetString(32032),
                Field228Pos = cursor.GetString(32033),
                Icons = cursor.GetString(32034),
                PassTage = cursor.GetInt(32035),
                PassDatum = cursor.GetDateTime(32036),
                TxtSchl = cursor.GetString(32037),
                ProxyAuth = cursor.GetBool(32038),
                User_Art = cursor.GetString(32039),
                Profil_M = cursor.GetString(32040),
                Profil_K = cursor.GetString(32041),
                VRRS_Name = cursor.GetString(32042),
                VRRS_Pass = cursor.GetString(32043),
                NoUpdate = cursor.GetBool(32044),
                Field251Pos = cursor.GetString(32045),
                Iconstyle = cursor.GetInt(32046)
            };
        }

        /// <summary>
        /// Writes all 47 fields, keys included, so every update replaces the whole record from the
        /// object rather than only changed properties.
        /// </summary>
        private void ToCursor(ICursor cursor, IUser from)
        {
            cursor.SetInt(32000, from.FrmNr);
            cursor.SetString(32001, from.UserValue);
            cursor.SetString(32002, from.Passwort);
            cursor.SetBool(32003, from.Dat_erl);
            cursor.SetBool(32004, from.Dta_erl);
            cursor.SetBool(32005, from.Sta_erl);
            cursor.SetBool(32006, from.Dfue_erl);
            cursor.SetBool(32007, from.Tan_erl);
            cursor.SetBool(32008, from.Verw_erl);
            cursor.SetString(32009, from.EU_PW_A004);
            cursor.SetString(32010, from.EU_PW);
            cursor.SetString(32011, from.EU_SK_A004);
            cursor.SetString(32012, from.EU_SKPATH);
            cursor.SetBool(32013, from.EU_PWSPEI);
            cursor.SetBool(32014, from.Uschr_erl);
            cursor.SetString(32015, from.RKF);
            cursor.SetString(32016, from.Menu);
            cursor.SetString(32017, from.WinPos);
            cursor.SetString(32018, from.Field199Pos);
            cursor.SetString(32019, from.Field209Pos);
            cursor.SetString(32020, from.SPK);
            cursor.SetString(32021, from.HBCIKeyDir);
            cursor.SetBool(32022, from.Split_erl);
            cursor.SetBool(32023, from.Gesperrt);
            cursor.SetInt(32024, from.Anz_fehl);
            cursor.SetInt(32025, from.Max_fehl);
            cursor.SetBool(32026, from.Kto_neu);
            cursor.SetString(32027, from.Proxy_User);
            cursor.SetString(32028, from.Proxy_Pass);
            cursor.SetString(32029, from.EU_US_A004);
            cursor.SetString(32030, from.EU_US_A003);
            cursor.SetString(32031, from.FTAMKeyDir);
            cursor.SetString(32032, from.Field225Pos);
            cursor.SetString(32033, from.Field228Pos);
            cursor.SetString(32034, from.Icons);
            cursor.SetInt(32035, from.PassTage);
            cursor.SetDateTime(32036, from.PassDatum);
            cursor.SetString(32037, from.TxtSchl);
            cursor.SetBool(32038, from.ProxyAuth);
            cursor.SetString(32039, from.User_Art);
            cursor.SetString(32040, from.Profil_M);
            cursor.SetString(32041, from.Profil_K);
            cursor.SetString(32042, from.VRRS_Name);
            cursor.SetString(32043, from.VRRS_Pass);
            cursor.SetBool(32044, from.NoUpdate);
            cursor.SetString(32045, from.Field251Pos);
            cursor.SetInt(32046, from.Iconstyle);
        }

        #endregion Overrides of ServiceBase

        /// <inheritdoc />
        public IEnumerable<IUser> GetUsers(int companyId)
        {
            // Scans the whole table, filters by company number in memory and materializes with
            // ToArray, so the cursor is consumed before returning.
            return DatabaseConnector.OpenCursor(32000)
                .Where(x => x.GetInt(32000) == companyId)
                .Select(this.FromCursor).ToArray();
        }

        /// <inheritdoc />
        public IUser GetUser(string userName, int companyId)
        {
            // Matches the user value case-insensitively through ToLower on both sides, within one
            // company. userName must not be null, and the first hit in cursor order wins.
            return DatabaseConnector.OpenCursor(32000)
                .Where(x => x.GetString(32001).ToLower() == userName.ToLower() && x.GetInt(32000) == companyId)
                .Select(this.FromCursor).FirstOrDefault();
        }

        /// <inheritdoc />
        public IUser GetCurrentUser()
        {
            // Null when no main window view model was injected or it holds no user.
            return this.mainWindowViewModel?.User;
        }

        /// <inheritdoc />
        public bool Update(IUser data, int frmNr, string userValue)
        {
            // The row is found by the old key (frmNr, userValue) and written only if data keeps
            // the stored user value. This overload can change the company number and other fields,
            // but it returns false for a changed user value or a missing row.
            foreach (var cursor in DatabaseConnector.OpenCursor(this.Ident, 1, 1, 0, false, new IdxUsr1(frmNr, userValue), QueryOperator.Equal))
            {
                if (data.UserValue != this.FromCursor(cursor).UserValue)
                {
                    return false;
                }

                this.ToCursor(cursor, data);
                return cursor.Update();
            }

            return false;
        }

        /// <inheritdoc />
        public IEnumerable<IUser> GetProfiles(ProfileType profileType)
        {
            // Iterator method: nothing is read before the first MoveNext, and the database and
            // table stay open until the caller finishes or disposes the enumeration.
            using (var db = DatabaseConnector.Get())
            {
                using (var table = db?.OpenTable(32000))
                {
                    if (table == null)
                    {
                        yield break;
                    }

                    // The profile type's integer value selects the cursor index; Top returning
                    // false means an empty index and an empty sequence.
                    var cursor = table.OpenCursor((int)profileType);
                    if (cursor.Top())
                        do
                        {
                            var x = this.FromCursor(cursor);
                            // Adds the raw 40 bytes of field 32016, the same field FromCursor
                            // reads as the Menu string.
                            x.MenuBytes = cursor.GetBytes(32016, 40);
                            yield return x;
                        } while (cursor.Next());
                }
            }
        }

        /// <inheritdoc />
        public IUser GetUser(string userName)
        {
            // Exact, case-sensitive match on user value across all companies; if several companies
            // share the value, the first row found is returned.
            return DatabaseConnector.OpenCursor(32000)
                .Where(x => x.GetString(32001) == userName)
                .Select(this.FromCursor).FirstOrDefault();
        }

        /// <inheritdoc />
        public IEnumerable<IUser> GetAll(ProfileType profileType, CancellationToken cancelToken = default)
        {
            // Uses the profile type as index number and passes limit -1, the same value
            // OpenPkCursor has as its default.
            return DatabaseConnector.OpenCursor(this.Ident, (int)profileType, limit: -1, cancelToken: cancelToken)
                .Select(this.FromCursor);
        }

        /// <summary>
        /// With a user value, the key class depends on the profile type: g_user uses IdxUsr2,
        /// g_city IdxUsr3, g_template IdxUsr4 and any other type IdxUsr1. All of them use fields
        /// 32000 and 32001 and an equality match. Without a user value no key is given, and every
        /// profile type opens the same unkeyed cursor. Every branch passes 1 as third argument and
        /// forwards skip and reverse.
        /// </summary>
        protected IEnumerable<ICursor> OpenPkCursor(int identi, ProfileType profileType, int limit = -1, int skip = 0, bool reverse = false, int frmnr = 0, string uservalue = null)
        {
            if (uservalue != null)
            {
                switch (profileType)
                {
                    case ProfileType.g_user:
                        return DatabaseConnector.OpenCursor(identi, (int)profileType, 1, skip, reverse, new IdxUsr2(frmnr, uservalue), QueryOperator.Equal);

                    case ProfileType.g_city:
                        return DatabaseConnector.OpenCursor(identi, (int)profileType, 1, skip, reverse, new IdxUsr3(frmnr, uservalue), QueryOperator.Equal);

                    case ProfileType.g_template:
                        return DatabaseConnector.OpenCursor(identi, (int)profileType, 1, skip, reverse, new IdxUsr4(frmnr, uservalue), QueryOperator.Equal);

                    default:
                        return DatabaseConnector.OpenCursor(identi, (int)profileType, 1, skip, reverse, new IdxUsr1(frmnr, uservalue), QueryOperator.Equal);
                };
            }
            else
            {
                switch (profileType)
                {
                    case ProfileType.g_user:
                        return DatabaseConnector.OpenCursor(identi, (int)profileType, 1, skip, reverse);

                    case ProfileType.g_city:
                        return DatabaseConnector.OpenCursor(identi, (int)profileType, 1, skip, reverse);

                    case ProfileType.g_template:
                        return DatabaseConnector.OpenCursor(identi, (int)profileType, 1, skip, reverse);

                    default:
                        return DatabaseConnector.OpenCursor(identi, (int)profileType, 1, skip, reverse);
                };
            }
        }

        /// <inheritdoc />
        public IUser GetByPK(ProfileType profileType, int frmnr, string uservalue)
        {
            // SingleOrDefault gives null when the key matches no row.
            return this.OpenPkCursor(this.Ident, profileType, frmnr: frmnr, uservalue: uservalue).Select(this.FromCursor).SingleOrDefault();
        }

        /// <inheritdoc />
        public bool Delete(ProfileType profileType, IUser data)
        {
            // Besides the key, User_Art must match. A record with the same company and user value
            // but another User_Art is not deleted, and false comes back when no row passes.
            foreach (ICursor cursor in this.OpenPkCursor(this.Ident, profileType, frmnr: data.FrmNr, uservalue: data.UserValue))
            {
                var x = this.FromCursor(cursor);
                if (data.UserValue == x.UserValue && data.FrmNr == x.FrmNr && data.User_Art == x.User_Art)
                {
                    return cursor.Delete();
                }
            }

            return false;
        }

        /// <inheritdoc />
        public bool Update(ProfileType profileType, IUser data, int frmNr = 0, string userValue = "")
        {
            // An empty userValue (the default) takes both key parts from data and ignores frmNr.
            // Update(p, d) looks up (d.FrmNr, d.UserValue), while Update(p, d, 5, "old") looks up
            // (5, "old") and can rewrite that row with d's key. A null userValue is not empty and
            // takes the second path.
            var useV = userValue == string.Empty ? data.UserValue : userValue;
            var frm = userValue == string.Empty ? data.FrmNr : frmNr;

            foreach (ICursor cursor in this.OpenPkCursor(this.Ident, profileType, frmnr: frm, uservalue: useV))
            {
                var x = this.FromCursor(cursor);
                // User_Art must also match before the row is overwritten with every field of data.
                if (x.FrmNr == frm && x.UserValue == useV && x.User_Art == data.User_Art)
                {
                    this.ToCursor(cursor, data);
                    return cursor.Update();
                }
            }

            // Only the key-from-data path falls back to writing a cleared cursor on the profile
            // type's index; with an explicit old key, a missing row returns false.
            if (userValue == string.Empty)
            {
                using (var db = DatabaseConnector.Get())
                {
                    using (var table = db?.OpenTable(this.Ident))
                    {
                        if (table == null)
                        {
                            return false;
                        }

                        var cursor = table.OpenCursor((int)profileType);
                        cursor.Top();
                        cursor.Clear();
                        this.ToCursor(cursor, data);
                        return cursor.Update();
                    }
                }
            }

            return false;
        }

        /// <inheritdoc />
        public string UserKeyDir(string keyDir = null)
        {
            // Reads the record by user value alone, so a current user must be set; if several
            // companies share that user value, the first match is used.
            var user = this.GetUser(this.GetCurrentUser().UserValue);
            var dir = user.HBCIKeyDir;

            // With a keyDir, the stored HBCIKeyDir is replaced through Update, and the result is
            // the new directory on success and null on failure. Without one, the stored value is
            // returned unchanged.
            if (keyDir is not null)
            {
                user.HBCIKeyDir = keyDir;
                if (this.Update(user))
                {
                    dir = keyDir;
                }
                else
                {
                    dir = null;
                }
            }

            return dir;
        }

        #region Indexklassen

        /// <summary>
        ///   Index IdxUsr0 im Ident BM_USERS.
        ///
        /// FrmNr, UserValue.
        /// </summary>
        public class IdxUsr0 : Index
        {
            /// <summary>
            ///   Initialisiere neuen IdxUsr0 von FrmNr, UserValue.
            /// </summary>
            public IdxUsr0(int frmnr, string uservalue) : base(0, new int[] { 32000, 32001 }) => this.StoreValues(frmnr, uservalue);
        }

        /// <summary>
        ///   Index IdxUsr1 im Ident BM_USERS.
        ///
        /// FrmNr, UserValue.
        /// </summary>
        public class IdxUsr1 : Index
        {
            /// <summary>
            ///   Initialisiere neuen IdxUsr1 von FrmNr, UserValue.
            /// </summary>
            public IdxUsr1(int frmnr, string uservalue) : base(1, new int[] { 32000, 32001 }) => this.StoreValues(frmnr, uservalue);
        }

        /// <summary>
        ///   Index IdxUsr2 im Ident BM_USERS.
        ///
        /// FrmNr, UserValue.
        /// </summary>
        public class IdxUsr2 : Index
        {
            /// <summary>
            ///   Initialisiere neuen IdxUsr2 von FrmNr, UserValue.
            /// </summary>
            public IdxUsr2(int frmnr, string uservalue) : base(2, new int[] { 32000, 32001 }) => this.StoreValues(frmnr, uservalue);
        }

        /// <summary>
        ///   Index IdxUsr3 im Ident BM_USERS.
        ///
        /// FrmNr, UserValue.
        /// </summary>
        public class IdxUsr3 : Index
        {
            /// <summary>
            ///   Initialisiere neuen IdxUsr3 von FrmNr, UserValue.
            /// </summary>
            public IdxUsr3(int frmnr, string uservalue) : base(3, new int[] { 32000, 32001 }) => this.StoreValues(frmnr, uservalue);
        }

        /// <summary>
        ///   Index IdxUsr4 im Ident BM_USERS.
        ///
        /// FrmNr, UserValue.
        /// </summary>
        public class IdxUsr4 : Index
        {
            /// <summary>
            ///   Initialisiere neuen IdxUsr4 von FrmNr, UserValue.
            /// </summary>
            public IdxUsr4(int frmnr, string uservalue) : base(4, new int[] { 32000, 32001 }) => this.StoreValues(frmnr, uservalue);
        }

        #endregion Indexklassen
    }
}
