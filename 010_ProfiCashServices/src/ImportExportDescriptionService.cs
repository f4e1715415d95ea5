/*
 * Reads, writes and builds import/export description records in the table named by ident. Each
 * record is a header of layout settings plus 86 numbered position/pattern pairs. Keyed operations
 * find a record through IdxDes1 on db_typ and db_alias, then move data between model and cursor
 * with FromCursor and ToCursor, which must stay column-for-column in step. When the key lookup
 * finds nothing, the update and print paths write the model into a fresh table cursor instead.
 * GetDefaultDescription gets a type's field list from the native library through
 * GetDatabaseFieldList and GetImportExportDbFieldDefinition, and turns each field into a default
 * position and pattern.
 */
using DatabaseNative;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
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
    /// <summary>
    /// Service for description records whose only own state is the table number in ident. Methods
    /// taking an IDbContext run on that context's connection and use its native dialog window. The
    /// others call DatabaseConnector without a caller-supplied context.
    /// </summary>
    public class ImportExportDescriptionService
        : Service, IImportExportDescriptionService
    {
        /// <summary>
        /// Table number used by every keyed lookup, delete, update and print call, and exposed
        /// through Ident. GetAllByType passes TableID.ImportExportDescription directly instead, so
        /// a subclass that changes this field does not redirect that method.
        /// </summary>
        protected int ident = TableID.ImportExportDescription;

        /// <inheritdoc />
        public int Ident => ident;

        #region IService<IImportExportDescription>

        /// <inheritdoc />
        public IEnumerable<IImportExportDescription> GetAll(CancellationToken cancelToken = default)
        {
            // No key is passed here, unlike the keyed lookups below; the cancellation token goes
            // straight to the connector.
            var c = DatabaseConnector.OpenCursor(ident, cancelToken);
            // Select is deferred, so FromCursor builds each model only while the caller enumerates
            // the result, not when this method returns.
            return c.Select(x => FromCursor(x));
        }

        /// <inheritdoc />
        public IImportExportDescription GetByPK(string db_typ, string db_alias)
        {
            // Looks the record up through IdxDes1, with both key parts compared for equality.
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxDes1(db_typ, db_alias), QueryOperator.Equal);
            // SingleOrDefault gives null when no row matches and throws InvalidOperationException
            // if the key matches more than one row.
            return c.Select(x => FromCursor(x)).SingleOrDefault();
        }

        /// <inheritdoc />
        public bool Delete(IImportExportDescription data)
        {
            // Same lookup as GetByPK, built from the model's own key fields, so only db_typ and
            // db_alias of data decide which row is deleted.
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxDes1(data.db_typ, data.db_alias), QueryOperator.Equal);
            foreach (var item in c)
            {
                // Returns from inside the loop, so at most the first matching row is deleted, and
                // its Delete result becomes the method's result.
                return item.Delete();
            }
            // Reached only when the key matched no row.
            return false;
        }

        /// <inheritdoc />
        public bool Update(IImportExportDescription data)
        {
            // Update works as an upsert: an existing row with the same key is overwritten, and
            // otherwise a new row is written further down.
            var c = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxDes1(data.db_typ, data.db_alias), QueryOperator.Equal);
            foreach (var item in c)
            {
                // ToCursor also rewrites db_typ and db_alias, with the same values that matched
                // the key, before the row is written back.
                ToCursor(item, data);
                // Returning here means the insert path below runs only when the lookup yielded no
                // row.
                return item.Update();
            }

            // if the key was not found, insert it
            using var ctx = DatabaseConnector.Get(null);
            // DatabaseConnector.Get(null) may yield null, and the null-conditional then leaves tbl
            // null, so the method reports false without writing. Both using declarations dispose
            // table and context when the method returns, after the final cursor.Update.
            using var tbl = ctx?.OpenTable(ident);
            if (tbl == null)
            {
                return false;
            }

            var cursor = tbl.OpenCursor();
            // The order Top, Clear, ToCursor, Update matters: ToCursor has to run after Clear so
            // that the copied model fields are the values that Update writes.
            cursor.Top();
            cursor.Clear();
            ToCursor(cursor, data);
            return cursor.Update();
        }

        /// <inheritdoc />
        public IImportExportDescription Create()
        {
            // Returns a new model with its default values; GetDefaultDescription starts from this
            // object and fills it by reflection.
            return new ImportExportDescription();
        }
        #endregion IService<IImportExportDescription>

        /// <inheritdoc />
        public IImportExportDescription FromCursor(ICursor c)
        {
            // Reads each column at its DatabaseColumn index with the getter that matches its type.
            // That is 12 header columns, then the 86 pos_feld/des_feld pairs, then db_mitname,
            // db_alias and db_mitvorz, 187 columns in all. ToCursor writes the same 187 columns,
            // so adding a column means changing both methods and DatabaseColumn together.
            return new ImportExportDescription()
            {
                db_typ = c.GetString((int)DatabaseColumn.ImportExportDescription_db_typ),
                db_trsatz = c.GetString((int)DatabaseColumn.ImportExportDescription_db_trsatz),
                db_trfeld = c.GetString((int)DatabaseColumn.ImportExportDescription_db_trfeld),
                db_lenzeil = c.GetInt((int)DatabaseColumn.ImportExportDescription_db_lenzeil),
                db_anzzeil = c.GetInt((int)DatabaseColumn.ImportExportDescription_db_anzzeil),
                db_lensatz = c.GetInt((int)DatabaseColumn.ImportExportDescription_db_lensatz),
                db_startsa = c.GetInt((int)DatabaseColumn.ImportExportDescription_db_startsa),
                db_mitcrlf = c.GetBool((int)DatabaseColumn.ImportExportDescription_db_mitcrlf),
                db_mithoch = c.GetBool((int)DatabaseColumn.ImportExportDescription_db_mithoch),
                db_art = c.GetInt((int)DatabaseColumn.ImportExportDescription_db_art),
                db_zeisatz = c.GetInt((int)DatabaseColumn.ImportExportDescription_db_zeisatz),
                db_fname = c.GetString((int)DatabaseColumn.ImportExportDescription_db_fname),
                pos_feld1 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld1),
                des_feld1 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld1),
                pos_feld2 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld2),
                des_feld2 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld2),
                pos_feld3 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld3),
                des_feld3 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld3),
                pos_feld4 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld4),
                des_feld4 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld4),
                pos_feld5 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld5),
                des_feld5 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld5),
                pos_feld6 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld6),
                des_feld6 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld6),
                pos_feld7 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld7),
                des_feld7 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld7),
                pos_feld8 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld8),
                des_feld8 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld8),
                pos_feld9 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld9),
                des_feld9 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld9),
                pos_feld10 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld10),
                des_feld10 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld10),
                pos_feld11 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld11),
                des_feld11 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld11),
                pos_feld12 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld12),
                des_feld12 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld12),
                pos_feld13 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld13),
                des_feld13 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld13),
                pos_feld14 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld14),
                des_feld14 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld14),
                pos_feld15 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld15),
                des_feld15 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld15),
                pos_feld16 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld16),
                des_feld16 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld16),
                pos_feld17 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld17),
                des_feld17 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld17),
                pos_feld18 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld18),
                des_feld18 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld18),
                pos_feld19 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld19),
                des_feld19 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld19),
                pos_feld20 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld20),
                des_feld20 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld20),
                pos_feld21 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld21),
                des_feld21 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld21),
                pos_feld22 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld22),
                des_feld22 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld22),
                pos_feld23 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld23),
                des_feld23 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld23),
                pos_feld24 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld24),
                des_feld24 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld24),
                pos_feld25 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld25),
                des_feld25 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld25),
                pos_feld26 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld26),
                des_feld26 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld26),
                pos_feld27 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld27),
                des_feld27 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld27),
                pos_feld28 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld28),
                des_feld28 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld28),
                pos_feld29 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld29),
                des_feld29 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld29),
                pos_feld30 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld30),
                des_feld30 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld30),
                pos_feld31 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld31),
                des_feld31 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld31),
                pos_feld32 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld32),
                des_feld32 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld32),
                pos_feld33 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld33),
                des_feld33 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld33),
                pos_feld34 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld34),
                des_feld34 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld34),
                pos_feld35 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld35),
                des_feld35 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld35),
                pos_feld36 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld36),
                des_feld36 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld36),
                pos_feld37 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld37),
                des_feld37 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld37),
                pos_feld38 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld38),
                des_feld38 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld38),
                pos_feld39 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld39),
                des_feld39 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld39),
                pos_feld40 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld40),
                des_feld40 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld40),
                pos_feld41 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld41),
                des_feld41 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld41),
                pos_feld42 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld42),
                des_feld42 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld42),
                pos_feld43 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld43),
                des_feld43 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld43),
                pos_feld44 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld44),
                des_feld44 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld44),
                pos_feld45 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld45),
                des_feld45 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld45),
                pos_feld46 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld46),
                des_feld46 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld46),
                pos_feld47 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld47),
                des_feld47 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld47),
                pos_feld48 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld48),
                des_feld48 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld48),
                pos_feld49 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld49),
                des_feld49 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld49),
                pos_feld50 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld50),
                des_feld50 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld50),
                pos_feld51 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld51),
                des_feld51 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld51),
                pos_feld52 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld52),
                des_feld52 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld52),
                pos_feld53 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld53),
                des_feld53 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld53),
                pos_feld54 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld54),
                des_feld54 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld54),
                pos_feld55 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld55),
                des_feld55 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld55),
                pos_feld56 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld56),
                des_feld56 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld56),
                pos_feld57 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld57),
                des_feld57 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld57),
                pos_feld58 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld58),
                des_feld58 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld58),
                pos_feld59 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld59),
                des_feld59 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld59),
                pos_feld60 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld60),
                des_feld60 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld60),
                pos_feld61 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld61),
                des_feld61 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld61),
                pos_feld62 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld62),
                des_feld62 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld62),
                pos_feld63 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld63),
                des_feld63 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld63),
                pos_feld64 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld64),
                des_feld64 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld64),
                pos_feld65 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld65),
                des_feld65 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld65),
                pos_feld66 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld66),
                des_feld66 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld66),
                pos_feld67 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld67),
                des_feld67 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld67),
                pos_feld68 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld68),
                des_feld68 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld68),
                pos_feld69 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld69),
                des_feld69 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld69),
                pos_feld70 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld70),
                des_feld70 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld70),
                pos_feld71 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld71),
                des_feld71 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld71),
                pos_feld72 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld72),
                des_feld72 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld72),
                pos_feld73 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld73),
                des_feld73 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld73),
                pos_feld74 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld74),
                des_feld74 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld74),
                pos_feld75 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld75),
                des_feld75 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld75),
                pos_feld76 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld76),
                des_feld76 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld76),
                pos_feld77 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld77),
                des_feld77 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld77),
                pos_feld78 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld78),
                des_feld78 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld78),
                pos_feld79 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld79),
                des_feld79 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld79),
                pos_feld80 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld80),
                des_feld80 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld80),
                pos_feld81 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld81),
                des_feld81 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld81),
                pos_feld82 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld82),
                des_feld82 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld82),
                pos_feld83 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld83),
                des_feld83 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld83),
                pos_feld84 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld84),
                des_feld84 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld84),
                pos_feld85 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld85),
                des_feld85 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld85),
                pos_feld86 = c.GetInt((int)DatabaseColumn.ImportExportDescription_pos_feld86),
                des_feld86 = c.GetString((int)DatabaseColumn.ImportExportDescription_des_feld86),
                db_mitname = c.GetBool((int)DatabaseColumn.ImportExportDescription_db_mitname),
                db_alias = c.GetString((int)DatabaseColumn.ImportExportDescription_db_alias),
                db_mitvorz = c.GetBool((int)DatabaseColumn.ImportExportDescription_db_mitvorz)
            };
        }

        /// <summary>
        /// Copies every model property into the cursor's current row. Callers then commit with
        /// Update, or, in PrintList, press the print button. The column list and value types mirror
        /// FromCursor exactly, so a record read and written back keeps all 187 columns.
        /// </summary>
        private void ToCursor(ICursor c, IImportExportDescription from)
        {
            // The key columns are written like any other, so on the insert path the new row takes
            // its db_typ and db_alias from the model.
            c.SetString((int)DatabaseColumn.ImportExportDescription_db_typ, from.db_typ);
            c.SetString((int)DatabaseColumn.ImportExportDescription_db_trsatz, from.db_trsatz);
            c.SetString((int)DatabaseColumn.ImportExportDescription_db_trfeld, from.db_trfeld);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_db_lenzeil, from.db_lenzeil);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_db_anzzeil, from.db_anzzeil);
            // GetDefaultDescription sets db_lensatz to the summed width of its counted patterns;
            // it is stored here as a plain integer.
            c.SetInt((int)DatabaseColumn.ImportExportDescription_db_lensatz, from.db_lensatz);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_db_startsa, from.db_startsa);
            c.SetBool((int)DatabaseColumn.ImportExportDescription_db_mitcrlf, from.db_mitcrlf);
            c.SetBool((int)DatabaseColumn.ImportExportDescription_db_mithoch, from.db_mithoch);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_db_art, from.db_art);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_db_zeisatz, from.db_zeisatz);
            c.SetString((int)DatabaseColumn.ImportExportDescription_db_fname, from.db_fname);
            // Each numbered pair is written position first, then pattern. The number in the
            // property name is the field's DbIndex plus one as GetDefaultDescription assigns them,
            // so DbIndex 0 lands in pos_feld1 and des_feld1.
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld1, from.pos_feld1);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld1, from.des_feld1);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld2, from.pos_feld2);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld2, from.des_feld2);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld3, from.pos_feld3);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld3, from.des_feld3);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld4, from.pos_feld4);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld4, from.des_feld4);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld5, from.pos_feld5);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld5, from.des_feld5);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld6, from.pos_feld6);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld6, from.des_feld6);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld7, from.pos_feld7);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld7, from.des_feld7);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld8, from.pos_feld8);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld8, from.des_feld8);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld9, from.pos_feld9);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld9, from.des_feld9);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld10, from.pos_feld10);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld10, from.des_feld10);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld11, from.pos_feld11);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld11, from.des_feld11);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld12, from.pos_feld12);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld12, from.des_feld12);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld13, from.pos_feld13);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld13, from.des_feld13);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld14, from.pos_feld14);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld14, from.des_feld14);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld15, from.pos_feld15);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld15, from.des_feld15);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld16, from.pos_feld16);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld16, from.des_feld16);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld17, from.pos_feld17);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld17, from.des_feld17);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld18, from.pos_feld18);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld18, from.des_feld18);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld19, from.pos_feld19);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld19, from.des_feld19);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld20, from.pos_feld20);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld20, from.des_feld20);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld21, from.pos_feld21);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld21, from.des_feld21);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld22, from.pos_feld22);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld22, from.des_feld22);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld23, from.pos_feld23);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld23, from.des_feld23);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld24, from.pos_feld24);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld24, from.des_feld24);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld25, from.pos_feld25);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld25, from.des_feld25);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld26, from.pos_feld26);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld26, from.des_feld26);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld27, from.pos_feld27);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld27, from.des_feld27);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld28, from.pos_feld28);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld28, from.des_feld28);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld29, from.pos_feld29);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld29, from.des_feld29);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld30, from.pos_feld30);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld30, from.des_feld30);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld31, from.pos_feld31);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld31, from.des_feld31);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld32, from.pos_feld32);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld32, from.des_feld32);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld33, from.pos_feld33);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld33, from.des_feld33);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld34, from.pos_feld34);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld34, from.des_feld34);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld35, from.pos_feld35);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld35, from.des_feld35);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld36, from.pos_feld36);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld36, from.des_feld36);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld37, from.pos_feld37);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld37, from.des_feld37);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld38, from.pos_feld38);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld38, from.des_feld38);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld39, from.pos_feld39);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld39, from.des_feld39);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld40, from.pos_feld40);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld40, from.des_feld40);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld41, from.pos_feld41);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld41, from.des_feld41);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld42, from.pos_feld42);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld42, from.des_feld42);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld43, from.pos_feld43);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld43, from.des_feld43);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld44, from.pos_feld44);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld44, from.des_feld44);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld45, from.pos_feld45);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld45, from.des_feld45);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld46, from.pos_feld46);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld46, from.des_feld46);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld47, from.pos_feld47);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld47, from.des_feld47);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld48, from.pos_feld48);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld48, from.des_feld48);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld49, from.pos_feld49);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld49, from.des_feld49);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld50, from.pos_feld50);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld50, from.des_feld50);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld51, from.pos_feld51);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld51, from.des_feld51);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld52, from.pos_feld52);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld52, from.des_feld52);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld53, from.pos_feld53);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld53, from.des_feld53);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld54, from.pos_feld54);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld54, from.des_feld54);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld55, from.pos_feld55);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld55, from.des_feld55);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld56, from.pos_feld56);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld56, from.des_feld56);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld57, from.pos_feld57);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld57, from.des_feld57);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld58, from.pos_feld58);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld58, from.des_feld58);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld59, from.pos_feld59);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld59, from.des_feld59);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld60, from.pos_feld60);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld60, from.des_feld60);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld61, from.pos_feld61);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld61, from.des_feld61);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld62, from.pos_feld62);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld62, from.des_feld62);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld63, from.pos_feld63);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld63, from.des_feld63);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld64, from.pos_feld64);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld64, from.des_feld64);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld65, from.pos_feld65);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld65, from.des_feld65);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld66, from.pos_feld66);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld66, from.des_feld66);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld67, from.pos_feld67);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld67, from.des_feld67);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld68, from.pos_feld68);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld68, from.des_feld68);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld69, from.pos_feld69);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld69, from.des_feld69);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld70, from.pos_feld70);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld70, from.des_feld70);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld71, from.pos_feld71);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld71, from.des_feld71);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld72, from.pos_feld72);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld72, from.des_feld72);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld73, from.pos_feld73);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld73, from.des_feld73);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld74, from.pos_feld74);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld74, from.des_feld74);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld75, from.pos_feld75);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld75, from.des_feld75);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld76, from.pos_feld76);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld76, from.des_feld76);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld77, from.pos_feld77);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld77, from.des_feld77);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld78, from.pos_feld78);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld78, from.des_feld78);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld79, from.pos_feld79);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld79, from.des_feld79);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld80, from.pos_feld80);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld80, from.des_feld80);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld81, from.pos_feld81);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld81, from.des_feld81);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld82, from.pos_feld82);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld82, from.des_feld82);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld83, from.pos_feld83);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld83, from.des_feld83);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld84, from.pos_feld84);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld84, from.des_feld84);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld85, from.pos_feld85);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld85, from.des_feld85);
            c.SetInt((int)DatabaseColumn.ImportExportDescription_pos_feld86, from.pos_feld86);
            c.SetString((int)DatabaseColumn.ImportExportDescription_des_feld86, from.des_feld86);
            c.SetBool((int)DatabaseColumn.ImportExportDescription_db_mitname, from.db_mitname);
            // db_alias, the second IdxDes1 key part, is written here rather than next to db_typ. A
            // model from GetDefaultDescription called without a name carries whatever alias Create
            // gave it.
            c.SetString((int)DatabaseColumn.ImportExportDescription_db_alias, from.db_alias);
            c.SetBool((int)DatabaseColumn.ImportExportDescription_db_mitvorz, from.db_mitvorz);
        }

        /// <summary>
        /// Builds an unsaved description whose pairs follow the native field list of the given
        /// type. Each field gets a consecutive position starting at 1 and a pattern derived from
        /// its data type and length. The header gets fixed defaults, with db_lensatz set to the
        /// summed pattern width. db_typ is never assigned here, so it stays as Create left it.
        /// </summary>
        public IImportExportDescription GetDefaultDescription(ImportExportDescriptionType descriptionType, string? name = null)
        {
            var desc = Create();
            // The runtime type is used for the reflection calls below, so the pos_feldN and
            // des_feldN properties must exist on the concrete model class that Create returns.
            var descType = desc.GetType();
            // Running total of counted pattern widths; it becomes db_lensatz after the loop.
            var index = 0;
            // Position for the next field. It grows by one per field, including fields whose
            // pattern is empty or starts with '!'.
            var pos = 1;
            // Enumerating this list drives the native queries. Fields arrive in ascending DbIndex
            // order, because GetDatabaseFieldList assigns DbIndex from its increasing loop
            // counter.
            foreach (var field in GetDatabaseFieldList(descriptionType))
            {
                string? des = null;
                switch (field.DataType)
                {
                    case ImportExportDbFieldDataTypes.boolean:
                        // A boolean field always takes the one-character pattern L, so it adds 1
                        // to the record length.
                        des = "L";
                        break;
                    case ImportExportDbFieldDataTypes.text:
                        // Text repeats 'a' once per character of field length, so Length 5 gives
                        // aaaaa; Length 0 gives an empty pattern.
                        des = new string('a', field.Length);
                        break;
                    case ImportExportDbFieldDataTypes.date:
                        // Dates take a fixed ten-character pattern whatever their Length, so each
                        // date field adds 10 to db_lensatz.
                        des = "TT.MM.JJJJ";
                        break;
                    case ImportExportDbFieldDataTypes.number:
                    case ImportExportDbFieldDataTypes.UnsignedNumber:
                    case ImportExportDbFieldDataTypes.LetterNumber:
                        // The three numeric kinds all repeat 'n' Length times before the optional
                        // comma.
                        des = new string('n', field.Length);
                        if (field.Decimals > 0)
                        {
                            // The comma goes Decimals places from the right and adds one to the
                            // width. For example, Length 8 and Decimals 2 give nnnnnn,nn, nine
                            // characters. If Decimals is larger than Length, the insert index is
                            // negative and Insert throws ArgumentOutOfRangeException.
                            des = des.Insert(des.Length - field.Decimals, ",");
                        }
                        break;
                    case ImportExportDbFieldDataTypes.numberformatted:
                        // Formatted numbers use the text pattern, 'a' repeated Length times,
                        // rather than 'n'.
                        des = new string('a', field.Length);
                        break;
                    default:
                        // Any other DataType value stops the whole build with
                        // NotSupportedException naming the field and its type.
                        throw new NotSupportedException("Unsupported data type for import/export field " +
                            field.Fieldname + ": " + field.DataType.ToString());
                }

                // For quick job imports some fields are overridden after the type-based pattern is
                // chosen, keyed by DbIndex, the zero-based slot that is one less than the N in
                // des_feldN.
                if (descriptionType == ImportExportDescriptionType.ImportJobsQuick)
                {
                    // These override patterns start with '!', so the fields keep a position but
                    // add nothing to db_lensatz in the check below.
                    if (field.DbIndex == 25) des = "!heute";
                    if (field.DbIndex == 26) des = "!heute";
                    // Also starts with '!', so it is left out of the record length like the two
                    // above.
                    if (field.DbIndex == 28) des = "!e  (e";
                    // DbIndex 32 copies the pattern and position already stored in slot 25, which
                    // belongs to DbIndex 24. Fields arrive in ascending order, so that slot is
                    // filled by now if the native list yielded it; otherwise it still holds
                    // Create's values.
                    if (field.DbIndex == 32)
                    {
                        des = desc.des_feld25;
                        // Resetting pos also shifts every later field. If pos_feld25 is 20, this
                        // field gets 20 and the next field gets 21, because ++pos continues from
                        // the copied value.
                        pos = desc.pos_feld25;
                    }
                }
                // Only non-empty patterns that do not start with '!' count toward the record
                // length. A pattern copied from slot 25 counts again here.
                if (!string.IsNullOrEmpty(des) && des[0] != '!')
                {
                    index += des.Length;
                }

                // Slot N is DbIndex + 1, so DbIndex 0 fills pos_feld1. A DbIndex of 86 or more has
                // no such property, so GetProperty returns null and the SetValue call throws
                // NullReferenceException.
                descType.GetProperty($"pos_feld{field.DbIndex + 1}").SetValue(desc, pos);
                // The pattern is stored even when it is empty. A zero-length text or numeric field
                // still occupies a slot and a position.
                descType.GetProperty($"des_feld{field.DbIndex + 1}").SetValue(desc, des);
                ++pos;
            }

            // Record length is the sum of counted widths. For example, a boolean, a five-character
            // text and an 8.2 number give 1 + 5 + 9 = 15.
            desc.db_lensatz = index;
            desc.db_mitcrlf = false;
            desc.db_lenzeil = 0;
            desc.db_anzzeil = 0;
            desc.db_startsa = 0;
            // The remaining header values are the same for every descriptionType: db_trfeld is a
            // semicolon, db_mitname and db_mithoch are true, db_mitcrlf and db_mitvorz are false,
            // the counts and start values are zero, and db_art is 1.
            desc.db_trfeld = ";";
            desc.db_mitvorz = false;
            desc.db_mitname = true;
            desc.db_mithoch = true;
            desc.db_zeisatz = 0;
            desc.db_art = 1;
            // db_alias is set only when a name is given. Null keeps Create's value, while an empty
            // string is stored as empty.
            if (name != null)
            {
                desc.db_alias = name;
            }

            return desc;
        }

        /// <inheritdoc />
        public IEnumerable<IImportExportDescription> GetAllByType(ImportExportDescriptionType descriptionType,
            IDbContext ctx)
        {
            // The switch maps the type to its stored db_typ code. The codes match the LegacyType
            // values in GetDescriptionTypes and must change together with them. An enum value not
            // listed keeps the empty string, so only rows with an empty db_typ are returned.
            var descTypeString = string.Empty;
            switch (descriptionType)
            {
                case ImportExportDescriptionType.ImportCustomers:
                    descTypeString = "IMP_KND";
                    break;
                case ImportExportDescriptionType.ImportBanks:
                    descTypeString = "IMP_BNK";
                    break;
                case ImportExportDescriptionType.ImportJobs:
                    descTypeString = "IMP_AUF";
                    break;
                // ImportJobs and ImportJobsQuick share IMP_AUF, so both types return the same
                // rows.
                case ImportExportDescriptionType.ImportJobsQuick:
                    descTypeString = "IMP_AUF";
                    break;
                case ImportExportDescriptionType.ExportCustomers:
                    descTypeString = "EXP_KND";
                    break;
                case ImportExportDescriptionType.ExportBanks:
                    descTypeString = "EXP_BNK";
                    break;
                case ImportExportDescriptionType.ExportJobs:
                    descTypeString = "EXP_AUF";
                    break;
                case ImportExportDescriptionType.ExportHistory:
                    descTypeString = "EXP_HIS";
                    break;
                case ImportExportDescriptionType.ExportBalances:
                    descTypeString = "EXP_SSL";
                    break;
                case ImportExportDescriptionType.ExportTransactionVolumes:
                    descTypeString = "EXP_UMZ";
                    break;
            }

            // ctx as DbContext gives null when ctx is null or another IDbContext implementation.
            // The overload below passes null deliberately to reach this path.
            var c = DatabaseConnector.OpenCursor(ctx as DbContext, TableID.ImportExportDescription, 1);
            // Filtering happens in memory after FromCursor has built each row's model, and only
            // while the caller enumerates the result.
            return c.Select(x => FromCursor(x)).Where(x => x.db_typ == descTypeString);
        }
        /// <inheritdoc />
        public IEnumerable<IImportExportDescription> GetAllByType(ImportExportDescriptionType descriptionType)
        {
            // Delegates with a null context, so the lookup runs without a caller-supplied
            // connection.
            return GetAllByType(descriptionType, null);
        }

        /// <summary>
        /// Iterator that asks a new native handle about the field slots of a description type, one
        /// call per slot index. It yields a definition for each slot the native call marks with 1.
        /// Nothing runs until the caller starts enumerating.
        /// </summary>
        public IEnumerable<IImportExportDbFieldDefinition> GetDatabaseFieldList(ImportExportDescriptionType descriptionType)
        {
            var dbNat = new CDatabaseNative();
            var index = 0;
            // mandatory and dbIndex are filled by reference on each call, and the same variables
            // are reused for the next slot.
            int mandatory = 0, dbIndex = 0, result;

            // The loop ends on the first negative result. Any non-negative result other than 1
            // skips the slot but still advances index, so the yielded DbIndex values can have
            // gaps.
            while ((result = dbNat.get_imex_tab_info((int)descriptionType, index, ref mandatory, ref dbIndex)) > -1)
            {
                if (result == 1)
                {
                    // The slot counter index becomes the field's DbIndex, while the returned
                    // dbIndex is passed as the first argument of the field description query.
                    // mandatory becomes true for any non-zero value.
                    yield return GetImportExportDbFieldDefinition(dbIndex, index, Convert.ToBoolean(mandatory), dbNat);
                }
                ++index;
            }

            // Runs once the native list is exhausted, which happens only after the caller has
            // consumed the last yielded field.
            dbNat.CloseDataBase();
        }

        /// <inheritdoc />
        public bool Update(IImportExportDescription data, IDbContext ctx)
        {
            // ctxInternal is null when ctx is not a DbContext. ctx itself is dereferenced for
            // dbNat and window below, so it must not be null.
            var ctxInternal = ctx as DbContext;
            // Same key lookup as the context-free Update, but on the caller's context.
            var c = DatabaseConnector.OpenCursor(ctxInternal, ident, 1, 1, 0, false, new IdxDes1(data.db_typ, data.db_alias), QueryOperator.Equal);
            foreach (var item in c)
            {
                // The model is copied into the row before the button check, and the row is
                // committed through item.Update only when that check passes.
                ToCursor(item, data);
                // wenn update zu star betätigt wurde dann ausfürhen
                if (ctx.dbNat.dlg_button(ctx.window, 1)
                    == (int)Buttons.Update)
                {
                    return item.Update();
                }
                // Updaten wurde nicht auswählt
                return false;
            }

            // if the key was not found, insert it
            using var dbc = DatabaseConnector.Get(ctxInternal);
            // Insert fallback on the same context. A null connection or table ends with false
            // before the dialog is queried at all.
            using var tbl = dbc?.OpenTable(ident);
            if (tbl == null)
            {
                return false;
            }

            // Fresh cursor for the new row; as in the context-free Update, ToCursor must follow
            // Clear.
            var cursor = tbl.OpenCursor();

            // keine alten Daten auswählen
            cursor.Top();
            cursor.Clear();
            ToCursor(cursor, data);
            // nur wenn update zu star betätigt wurde ausführen
            if (ctx.dbNat.dlg_button(ctx.window, 1)
                == (int)Buttons.Update)
            {
                return cursor.Update();
            }
            // Updaten wurde nicht auswählt
            return false;
        }

        /// <inheritdoc />
        public void PrintList(IImportExportDescription data, IDbContext ctx)
        {
            // Fills a cursor with the model and triggers the print button of the context's dialog.
            // It makes no Update call, and ctx must be non-null because dbNat and window are read
            // from it.
            var ctxInternal = ctx as DbContext;
            // Same key lookup as the context-bound Update.
            var c = DatabaseConnector.OpenCursor(ctxInternal, ident, 1, 1, 0, false, new IdxDes1(data.db_typ, data.db_alias), QueryOperator.Equal);
            foreach (var item in c)
            {
                ToCursor(item, data);
                // The button's return value is ignored, and the method returns after the first
                // matching row.
                ctx.dbNat.dlg_button(ctx.window, (int)Buttons.Print);
                return;
            }

            // When no row matches, the model is written into a fresh cleared cursor and printed
            // from there. A missing connection or table returns silently without printing.
            using var dbc = DatabaseConnector.Get(ctxInternal);
            using var tbl = dbc?.OpenTable(ident);
            if (tbl == null)
            {
                return;
            }

            var cursor = tbl.OpenCursor();

            // keine alten Daten auswählen
            cursor.Top();
            cursor.Clear();
            ToCursor(cursor, data);
            ctx.dbNat.dlg_button(ctx.window, (int)Buttons.Print);
            return;
        }

        /// <inheritdoc />
        public IEnumerable<IImportExportDescriptionTypeDefinition> GetDescriptionTypes()
        {
            // Yields the ten description types in a fixed order, each with caption, enum value,
            // stored code, mask number, and direction and amount flags. New objects are created on
            // each enumeration. The LegacyType codes match the db_typ strings in GetAllByType.
            yield return new ImportExportDescriptionTypeDefinition { Name = Captions.ImpExpDesc_TypeImportCustomersCaption, Value = ImportExportDescriptionType.ImportCustomers, LegacyType = "IMP_KND", MaskID = 1093, IsImport = true, HasAmounts = false };
            yield return new ImportExportDescriptionTypeDefinition { Name = Captions.ImpExpDesc_TypeImportBanksCaption, Value = ImportExportDescriptionType.ImportBanks, LegacyType = "IMP_BNK", MaskID = 1095, IsImport = true, HasAmounts = false };
            yield return new ImportExportDescriptionTypeDefinition { Name = Captions.ImpExpDesc_TypeImportJobsCaption, Value = ImportExportDescriptionType.ImportJobs, LegacyType = "IMP_AUF", MaskID = 1096, IsImport = true, HasAmounts = true };
            // Quick job import differs from ImportJobs only in caption, Value and MaskID, so
            // records of both types are stored under the same code.
            yield return new ImportExportDescriptionTypeDefinition { Name = Captions.ImpExpDesc_TypeImportJobsQuickCaption, Value = ImportExportDescriptionType.ImportJobsQuick, LegacyType = "IMP_AUF", MaskID = 1256, IsImport = true, HasAmounts = true };
            // From here on IsImport is false. HasAmounts is true for the job, history, balance and
            // volume types and false for customers and banks, in both directions.
            yield return new ImportExportDescriptionTypeDefinition { Name = Captions.ImpExpDesc_TypeExportCustomersCaption, Value = ImportExportDescriptionType.ExportCustomers, LegacyType = "EXP_KND", MaskID = 1098, IsImport = false, HasAmounts = false };
            yield return new ImportExportDescriptionTypeDefinition { Name = Captions.ImpExpDesc_TypeExportBanksCaption, Value = ImportExportDescriptionType.ExportBanks, LegacyType = "EXP_BNK", MaskID = 1099, IsImport = false, HasAmounts = false };
            yield return new ImportExportDescriptionTypeDefinition { Name = Captions.ImpExpDesc_TypeExportJobsCaption, Value = ImportExportDescriptionType.ExportJobs, LegacyType = "EXP_AUF", MaskID = 1100, IsImport = false, HasAmounts = true };
            yield return new ImportExportDescriptionTypeDefinition { Name = Captions.ImpExpDesc_TypeExportHistoryCaption, Value = ImportExportDescriptionType.ExportHistory, LegacyType = "EXP_HIS", MaskID = 1101, IsImport = false, HasAmounts = true };
            yield return new ImportExportDescriptionTypeDefinition { Name = Captions.ImpExpDesc_TypeExportBalancesCaption, Value = ImportExportDescriptionType.ExportBalances, LegacyType = "EXP_SSL", MaskID = 1155, IsImport = false, HasAmounts = true };
            yield return new ImportExportDescriptionTypeDefinition { Name = Captions.ImpExpDesc_TypeExportTransactionVolumesCaption, Value = ImportExportDescriptionType.ExportTransactionVolumes, LegacyType = "EXP_UMZ", MaskID = 1154, IsImport = false, HasAmounts = true };
        }

        /// <summary>
        /// Queries the native library for one field's name, type code, length and decimals and
        /// turns them into a definition. fld_descr_db and index go to get_db_fld_descr unchanged.
        /// </summary>
        private IImportExportDbFieldDefinition GetImportExportDbFieldDefinition(int fld_descr_db, int index, bool mandatory, CDatabaseNative dbNat)
        {
            // field descr by db
            byte[] field_name = new byte[255], field_descr = new byte[255];
            // Length and decimals arrive by reference; GetDefaultDescription uses them to size
            // patterns and place the comma.
            int fldlen = 0, flddec = 0;
            // Name and type code come back in the 255-byte buffers, which AsString turns into
            // strings for the switch and the definition.
            dbNat.get_db_fld_descr(fld_descr_db, index, field_name, field_descr, ref fldlen, ref flddec);

            // The initial text value is replaced in every case, and an unknown code throws rather
            // than falling back to text.
            ImportExportDbFieldDataTypes datatyp = ImportExportDbFieldDataTypes.text;
            // Codes are case-sensitive: N maps to number and n to UnsignedNumber, while C maps to
            // text and c to LetterNumber.
            switch (field_descr.AsString())
            {
                case "L":
                    datatyp = ImportExportDbFieldDataTypes.boolean;
                    break;
                case "C":
                    datatyp = ImportExportDbFieldDataTypes.text;
                    break;
                case "N":
                    datatyp = ImportExportDbFieldDataTypes.number;
                    break;
                case "n":
                    datatyp = ImportExportDbFieldDataTypes.UnsignedNumber;
                    break;
                case "c":
                    datatyp = ImportExportDbFieldDataTypes.LetterNumber;
                    break;
                case "D":
                    datatyp = ImportExportDbFieldDataTypes.date;
                    break;
                case "Z":
                    datatyp = ImportExportDbFieldDataTypes.numberformatted;
                    break;
                default:
                    // Thrown during enumeration of GetDatabaseFieldList, so it also stops
                    // GetDefaultDescription, reporting the field name and the unrecognized code.
                    throw new NotSupportedException($"Unknown datatype for field {field_name.AsString()}: {field_descr.AsString()}");
            }

            // Fieldname and Description both take the native name. DbIndex is the slot counter
            // from GetDatabaseFieldList, which decides the pos_feldN/des_feldN slot in
            // GetDefaultDescription.
            return new ImportExportDbFieldDefinition()
            {
                DbIndex = index,
                Fieldname = field_name.AsString(),
                Description = field_name.AsString(),
                DataType = datatyp,
                Length = fldlen,
                Decimals = flddec,
                Mandatory = mandatory
            };
        }

        /// <summary>
        /// Two-part index over db_typ and db_alias in that order, passing 0 as the first base
        /// argument and storing the key values for a lookup.
        /// </summary>
        public class IdxDes0 : ProfiCash.Services.Database.Index
        {
            public IdxDes0(string db_typ, string db_alias) : base(0,
                (int)DatabaseColumn.ImportExportDescription_db_typ,
                (int)DatabaseColumn.ImportExportDescription_db_alias)
            {
                StoreValues(db_typ, db_alias);
            }
        }

        /// <summary>
        /// Same key columns as IdxDes0 but with 1 as the first base argument. Every keyed lookup in
        /// this class builds this variant.
        /// </summary>
        public class IdxDes1 : ProfiCash.Services.Database.Index
        {
            public IdxDes1(string db_typ, string db_alias) : base(1,
                (int)DatabaseColumn.ImportExportDescription_db_typ,
                (int)DatabaseColumn.ImportExportDescription_db_alias)
            {
                // Values are stored in the same order as the columns given to the base, db_typ
                // first, then db_alias.
                StoreValues(db_typ, db_alias);
            }
        }
    }
}
