/*
 * Reads and writes numbered text records, each holding a Nr and a text value, and builds lookups
 * on them. Single records are found by equality on index 1. Update writes a cleared cursor when no
 * record has the given Nr. GetByNrFromPos reads a list whose header record holds the entry count
 * and can split each entry into a key prefix and the remaining text. The order-type lookups keep
 * that list in a static field shared by all instances, filled by whichever of them runs first,
 * while directive texts come from a fixed dictionary of resource captions.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using System;
using System.Collections.Generic;
using ProfiCash.Interfaces.Models;
using System.Linq;
using ProfiCash.Services.Database;
using ProfiCash.Common.Resources;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(ITextService), IoCInstantiationType.DEFAULT)]
    public class TextService : Service, ITextService
    {
        /// <summary>
        /// GetByNrFromPos passes the literal 25000 rather than this field.
        /// </summary>
        protected int ident = 25000;
        public int Ident => ident;

        public IEnumerable<IText> GetAll(System.Threading.CancellationToken cancelToken = default(System.Threading.CancellationToken))
        {
            return DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);
        }

        /// <summary>
        /// Returns null when no record has this Nr; SingleOrDefault throws on more than one.
        /// </summary>
        public IText GetByPK(int nr)
        {
            return DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxTxt1(nr), QueryOperator.Equal)
                .Select(FromCursor)
                .SingleOrDefault();
        }

        public bool Delete(IText data)
        {
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxTxt1(data.Nr), QueryOperator.Equal))
            {
                return c.Delete();
            }

            return false;
        }

        public bool Update(IText data)
        {
            // Nr is the key, so a changed Nr finds no row, and a new record is written below while
            // the old one stays.
            foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxTxt1(data.Nr), QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }

            // Reached only without a match; a null connector or table gives false.
            using (DatabaseConnector db = DatabaseConnector.Get())
            {
                using (ITable table = db?.OpenTable(ident))
                {
                    if (table == null) return false;

                    {
                        ICursor c = table.OpenCursor(1);
                        c.Top(0);
                        c.Clear();
                        ToCursor(c, data);
                        return c.Update();
                    }
                }
            }
        }

        public IText Create()
        {
            return new Text();
        }

        public IText FromCursor(ICursor c) 
        {
            return new Text
            {
                Nr = c.GetInt(25000),
                TextValue = c.GetString(25001)
            };
        }

        private void ToCursor(ICursor c, IText from)
        {
            c.SetInt(25000, from.Nr);
            c.SetString(25001, from.TextValue);
        }

        public class IdxTxt0 : Index
        {
            public IdxTxt0(int nr) : base(0, 25000) { StoreValues(nr); }
        }

        public class IdxTxt1 : Index
        {
            public IdxTxt1(int nr) : base(1, 25000) { StoreValues(nr); }
        }

        /// <summary>
        /// The Id constants are base numbers of text lists. An offset constant times 1000 is passed
        /// to GetByNr to have a key of that width cut off each text, as done with OrderTypesOffset.
        /// </summary>
        public const int IdOrderTypes = 10100;
        public const int OrderTypesOffset = 3;

        public const int IdTurnus = 10000;

        /// <summary>
        /// Static, so the first load serves every instance for the rest of the process and later
        /// edits to the list are not seen.
        /// </summary>
        private static IEnumerable<IText> orderTypeKeys;

        public const int IdKontoArt = 12000;

        public const int IdArt = 19000;

        public const int IdEntgelt = 19030;

        public const int IdWeisungsschluessel = 22000;

        public const int TurnusOffset = 2;

        public const int IdTurnusEbics = 10020;

        public const int IdPurpose = 10200;

        public const int PurposeOffset = 4;

        public string GetTextFromKontoArt(string kontoArt)
        {
            // A non-numeric or zero kontoArt falls back to 1, so "x" and "0" both read Nr 12001,
            // while "3" reads 12003.
            int x = 0;
            int.TryParse(kontoArt, out x);
            x = (x == 0 ? 1 : x);
            IText text = GetByPK(IdKontoArt + x);
            // The first three characters are dropped: the fallback gives "unkannte Kontoart", and
            // a stored text shorter than three characters makes Substring throw.
            return (text?.TextValue ?? "nn_unkannte Kontoart").Substring(3);
        }

        public IText GetNullObject(string text)
        {
            // Nr keeps its default value here, whereas GetNew sets -1.
            return new Text {TextValue = text};
        }

        public IText GetNew(string text)
        {
            return new Text
            {
                Nr = -1,
                TextValue = text
            };
        }

        public IEnumerable<IText> GetByNr(int number, int offset = 0)
        {
            return GetByNrFromPos(number, 0, offset);
        }

        /// <summary>
        /// The first record whose Nr equals number is the header, and its text is parsed as the
        /// count of entries that follow. Later records are collected until that count runs out or
        /// the cursor ends.
        /// </summary>
        public IEnumerable<IText> GetByNrFromPos(int number, int start = 0, int offset = 0)
        {
            List<IText> items = new List<IText>();

            int cnt = -1;

            foreach (IText item in DatabaseConnector.OpenCursor(25000, 1, -1, 0, false, new IdxTxt1(number), QueryOperator.Equal).Select(FromCursor))
            {
                if (cnt < 0)
                {
                    if (item.Nr == number)
                        cnt = Convert.ToInt32(item.TextValue);
                }
                else
                {
                    String txt = item.TextValue;

                    int o = offset;

                    // An offset above 1000 encodes a key width. For 3000 the width is 3, and "05
                    // Lastschrift" keeps "Lastschrift" as its text. An offset from 1 to 1000 is
                    // used as the width directly and leaves the text whole.
                    if (o > 1000)
                    {
                        o = o / 1000;
                        item.TextValue = txt.Substring(o);
                    }

                    int s = start;
                    if (s < 0)
                        s = 0;

                    // The key is taken from the original text at start, with negative starts
                    // treated as 0. With start 0 and width 3 the example above gets KeyField "05".
                    if (o > 0)
                        item.KeyField = txt.Substring(s, o).Trim();

                    items.Add(item);
                    // A header count of 0 becomes -1 here and never reaches 0, so collection runs
                    // to the end of the cursor.
                    if (--cnt == 0)
                        break;
                }
            }
            return items;
        }

        public string GetOrderTypeByTxtKey(string key)
        {
            if (orderTypeKeys == null)
                orderTypeKeys = GetByNr(TextService.IdOrderTypes, TextService.OrderTypesOffset*1000);

            // The first two characters of each KeyField are compared with key; the caller receives
            // the text after the key, or null when nothing matches.
            var result = orderTypeKeys.FirstOrDefault(x => x.KeyField.Substring(0, 2) == key);
            return result?.TextValue;
        }

        public bool isDebit(string txtSchlText)
        {
            if (orderTypeKeys == null)
                orderTypeKeys = GetByNr(TextService.IdOrderTypes, TextService.OrderTypesOffset*1000);

            string key = orderTypeKeys.FirstOrDefault(x => x.TextValue == txtSchlText)?.KeyField;
            // The result depends only on the numeric value of the looked-up key: below 50 counts
            // as a debit, so "05" gives true and "51" gives false. int.Parse throws on a
            // non-numeric or null key.
            return int.Parse(key) < 50;
        }

        /// <summary>
        /// Keys 1, 3, 5 and 8 are absent and resolve to null in GetDirectiveKeyText.
        /// </summary>
        private static readonly Dictionary<int, string> DirectiveTextDictionary = new Dictionary<int, string> {
            { 0, Captions.InternationalPaymentOrder_CB_ITEM_00 },
            { 2, Captions.InternationalPaymentOrder_CB_ITEM_02 },
            { 4, Captions.InternationalPaymentOrder_CB_ITEM_04 },
            { 6, Captions.InternationalPaymentOrder_CB_ITEM_06 },
            { 7, Captions.InternationalPaymentOrder_CB_ITEM_07 },
            { 9, Captions.InternationalPaymentOrder_CB_ITEM_09 },
            { 10, Captions.InternationalPaymentOrder_CB_ITEM_10 },
            { 11, Captions.InternationalPaymentOrder_CB_ITEM_11 },
            { 12, Captions.InternationalPaymentOrder_CB_ITEM_12 }
        };

        public string GetDirectiveKeyText(int key)
        {
            string text;
            // TryGetValue leaves text null for an unknown key, and that null is returned.
            DirectiveTextDictionary.TryGetValue(key, out text);
            return text;
        }

        /// <summary>
        /// This returns the static dictionary itself, so a caller that modifies it changes the
        /// texts for every instance.
        /// </summary>
        public Dictionary<int, string> DirectiveTextMappings => DirectiveTextDictionary;
    }
}
