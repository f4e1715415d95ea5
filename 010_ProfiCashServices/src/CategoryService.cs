/*
 * Reads and writes category rows, each a pair of a category name and a subcategory name, through
 * DatabaseConnector cursors on table ident 23000, and assembles them into a tree-like view. A row
 * with an empty subcategory stands for the category itself, and rows with the same category and a
 * non-empty subcategory are its children. Keyed reads, updates and deletes use IdxKat1 on the two
 * columns. FromCursor and ToCursor are the only mapping between cursor columns and ICategory.
 * SaveNewCat and UpdateCat build on Update, and UpdateCat first writes the category's own row when
 * it is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;

namespace ProfiCash.Services
{
    /// <summary>
    /// Registered for ICategoryService as a single instance, so one object serves all callers. The
    /// ident field is its only state.
    /// </summary>
    [IoCRegistration(typeof(ICategoryService), IoCInstantiationType.SingleInstance)]
    public class CategoryService : Service, ICategoryService
    {
        /// <summary>
        /// Table ident used by GetAll, the keyed lookups and Update. GetAll2, GetCategories and
        /// GetSubCategories pass 23000 as a literal, so changing this field does not redirect them.
        /// </summary>
        protected int ident = 23000;
        public int Ident => this.ident;

        public IEnumerable<ICategory> GetAll(CancellationToken cancelToken = new CancellationToken())
        {
            // The result is lazy: each time it is enumerated, FromCursor runs again and builds new
            // Category objects. The token is handed to the cursor rather than checked here.
            return DatabaseConnector.OpenCursor(this.ident, cancelToken).Select(FromCursor);
        }

        public ICategory GetByPK(string kategorie, string ukategorie)
        {
            // Looks up an exact match on both key columns. SingleOrDefault gives null when no row
            // matches and throws if the cursor yields more than one.
            return DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxKat1(kategorie, ukategorie), QueryOperator.Equal).Select(FromCursor).SingleOrDefault();
                
        }

        public bool Delete(ICategory data)
        {
            // Only the first matching cursor position is deleted, because the loop returns on its
            // first pass. False means no stored row had this key.
            foreach (ICursor c in DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxKat1(data.Kategorie, data.UKategorie), QueryOperator.Equal))
            {
                return c.Delete();
            }
            return false;
        }

        public bool Update(ICategory data)
        {
            // An existing row with the same key is overwritten in place and its Update result is
            // returned. The loop never reaches a second pass.
            foreach (ICursor c in DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxKat1(data.Kategorie, data.UKategorie), QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }
            // No row matched, so the table is opened directly. The conn?. operator turns a failed
            // Get into a null table, which gives a false result.
            using (DatabaseConnector conn = DatabaseConnector.Get(null))
            using (ITable table = conn?.OpenTable(this.ident))
            {
                if (table == null)
                    return false;

                ICursor cur = table.OpenCursor(1);
                // The cursor is positioned and cleared before ToCursor fills both columns, and
                // Update then writes the key that was not found above.
                cur.Top(0);
                cur.Clear();
                ToCursor(cur, data);
                return cur.Update();
            }
        }

        public ICategory Create()
        {
            return new Category();
        }

        /// <summary>
        /// The column ids here must match ToCursor one for one.
        /// </summary>
        public ICategory FromCursor(ICursor c)
        {
            var o = new Category();
            o.Kategorie = c.GetString(23000);
            o.UKategorie = c.GetString(23001);
            return o;
        }

        private void ToCursor(ICursor c, ICategory from)
        {
            c.SetString(23000, from.Kategorie);
            c.SetString(23001, from.UKategorie);
        }
        /// <summary>
        /// Reads the same table as GetAll, but with the ident written as a literal and without a
        /// cancellation token.
        /// </summary>
        public IEnumerable<ICategory> GetAll2()
        {
            return DatabaseConnector.OpenCursor(23000, 1, -1, 0, false, null, QueryOperator.Equal).Select(FromCursor);
        }
        public IEnumerable<string> GetCategories()
        {
            // Keeps only rows with a null or empty subcategory, which are the category rows
            // themselves, and returns their names in cursor order.
            return DatabaseConnector.OpenCursor(23000, 1, -1, 0, false, null, QueryOperator.Equal).Select(FromCursor).Where(x => string.IsNullOrEmpty(x.UKategorie)).Select(x => x.Kategorie);
        }

        public IEnumerable<string> GetSubCategories(string category)
        {
            // A null or empty category returns null rather than an empty sequence, so callers must
            // check before enumerating.
            if (string.IsNullOrEmpty(category))
            {
                return null;
            }
            // The comparison is case-sensitive, and the category's own row passes the filter, so
            // the result includes an empty string. Example: rows (Auto,"") and (Auto,Tank) give ""
            // and Tank.
            return DatabaseConnector.OpenCursor(23000, 1, -1, 0, false, null, QueryOperator.Equal).Select(FromCursor).Where(x => category.Equals(x.Kategorie)).Select(x => x.UKategorie);
        }

        /// <summary>
        /// This is an iterator, so nothing runs until the caller enumerates. It yields an optional
        /// placeholder entry, then possibly an entry for a categorie that is not stored, then one
        /// entry per stored category. Each stored entry has its subcategories gathered into
        /// Children and UKategorie set to the selected one.
        /// </summary>
        public IEnumerable<ICategory> GetAllWithChildren(string categorie = "", string subcategorie = "", bool withNullTextObject = false)
        {
            // Placeholder text, used both as UKategorie and as the first child when
            // withNullTextObject is true.
            var nullText = "nicht verwenden";
            if (withNullTextObject)
            {
                var nullObject = Create();
                nullObject.Kategorie = nullText;
                nullObject.UKategorie = nullText;
                nullObject.Children.Add(nullText);
                yield return nullObject;
            }
            // The query in all is not materialized, so each Contains and foreach enumerates it
            // again, and Select rebuilds the objects through FromCursor. Changes made to an outer
            // object are therefore not seen in the inner loop.
            var all = GetAll();
            if ((categorie?.Length ?? 0) > 0)
            {
                var newObject = Create();
                newObject.Kategorie = categorie;
                newObject.UKategorie = "";
                // Whether the requested category counts as stored depends on the equality that
                // Category gives to Contains.
                if (!all.Contains(newObject))
                {
                    if (withNullTextObject)
                    {
                        newObject.UKategorie = nullText;
                        newObject.Children.Add(nullText);
                    }
                    // Replaces the placeholder value just set with the requested subcategory or an
                    // empty string. The placeholder child added above stays in Children.
                    newObject.UKategorie = subcategorie?.Length > 0 ? subcategorie : "";
                    if (!all.Contains(newObject))
                    {
                        if (subcategorie?.Length > 0)
                        {
                            newObject.UKategorie = subcategorie;
                            newObject.Children.Add(subcategorie);
                        }
                    }
                    // Yielded before the stored categories, so a category supplied by the caller
                    // appears even though it is not saved.
                    yield return newObject;
                }
            }
            foreach (var category in all)
            {
                // Only category rows, those with an empty subcategory, produce output. Subcategory
                // rows serve only as children in the inner loop.
                if (category.UKategorie.Length == 0)
                {
                    if (withNullTextObject)
                    {
                        category.UKategorie = nullText;
                        category.Children.Add(nullText);
                    }
                    else
                    {
                        category.UKategorie = "";
                    }

                    var isNewUCatAdded = false;
                    foreach (var ucategory in all)
                    {
                        // The category's own row has an empty subcategory and is skipped, so
                        // Children holds only real subcategories after the optional placeholder.
                        // Example: rows (Auto,""), (Auto,Tank) and (Auto,Wartung) with
                        // withNullTextObject give Children [nicht verwenden, Tank, Wartung].
                        if (ucategory.Kategorie.Equals(category.Kategorie) && ucategory.UKategorie.Length > 0)
                        {
                            category.Children.Add(ucategory.UKategorie);
                            // A stored subcategory equal to the requested one becomes the
                            // selection. An empty subcategorie never matches, because of the
                            // Length check above.
                            if (ucategory.UKategorie.Equals(subcategorie))
                            {
                                category.UKategorie = subcategorie;
                                isNewUCatAdded = true;
                            }
                        }
                    }
                    // The requested subcategory is not stored yet; it is inserted at position 1,
                    // right after the placeholder when one is present, or first if Children is
                    // empty at that point.
                    if (category.Kategorie.Equals(categorie) && !isNewUCatAdded)
                    {
                        if (subcategorie?.Length > 0)
                        {
                            category.UKategorie = subcategorie;
                            // Math.Min keeps the index valid, since inserting at 1 into an empty
                            // list would throw.
                            category.Children.Insert(Math.Min(1, category.Children.Count), subcategorie);
                        }
                    }
                    yield return category;
                }
            }
        }
        /// <summary>
        /// Returns true only when a row was written. A new category with a subcategory goes through
        /// UpdateCat, which also stores the category row. A new category alone is written as its
        /// own row. A new subcategory of a known category is written directly. An empty newCat, an
        /// empty newUCat for a known category, or an already stored pair returns false.
        /// </summary>
        public bool SaveNewCat(string newCat, string newUCat)
        {
            if (!string.IsNullOrEmpty(newCat))
            {
                // Materialized once, so the lookups below read one snapshot instead of enumerating
                // the cursor again.
                var all = GetAll().ToArray();
                // This matches any row of that category, not just its own row, so a category known
                // only through subcategory rows counts as existing.
                var exists = all.FirstOrDefault(x => x.Kategorie == newCat);
                if (exists == null)
                {
                    if (!string.IsNullOrEmpty(newUCat))
                    {
                        var existsU = all.FirstOrDefault(x => x.Kategorie == newCat && x.UKategorie == newUCat);
                        if (existsU == null)
                        {
                            existsU = Create();
                            existsU.Kategorie = newCat;
                            existsU.UKategorie = newUCat;
                            return UpdateCat(existsU);
                        }
                    }
                    else
                    {
                        exists = Create();
                        exists.Kategorie = newCat;
                        exists.UKategorie = "";
                        return Update(exists);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(newUCat))
                    {
                        var existsU = all.FirstOrDefault(x => x.Kategorie == newCat && x.UKategorie == newUCat);
                        if (existsU == null)
                        {
                            existsU = Create();
                            existsU.Kategorie = newCat;
                            existsU.UKategorie = newUCat;
                            return Update(existsU);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Makes sure the category's own row exists before writing data. Example: for data
        /// (Auto,Tank) with no (Auto,"") row, it first writes (Auto,""), restores Tank, then writes
        /// (Auto,Tank). The first write's result is ignored and the second's is returned.
        /// </summary>
        public bool UpdateCat(ICategory data)
        {
            var oldCat = data.Kategorie;
            var oldUCat = data.UKategorie;
            if (GetByPK(oldCat, "") == null)
            {
                // Keine Kategorie entweder neuanlegen oder vorhandene ändern
                data.UKategorie = "";
                Update(data);
                data.UKategorie = oldUCat;
            }
            return Update(data);
        }


        /// <summary>
        /// Key over the category and subcategory columns. It differs from IdxKat1 only in the first
        /// base argument, and the lookups in this class use IdxKat1.
        /// </summary>
        public class IdxKat0 : Index
        {
            public IdxKat0(string kategorie, string ukategorie) : base(0, new[] { 23000, 23001 })
            {
                this.StoreValues(kategorie, ukategorie);
            }
        }
        /// <summary>
        /// Key for the exact-match lookups in GetByPK, Delete and Update.
        /// </summary>
        public class IdxKat1 : Index
        {
            public IdxKat1(string kategorie, string ukategorie) : base(1, new[] { 23000, 23001 })
            {
                this.StoreValues(kategorie, ukategorie);
            }
        }
    }
}
