/*
 * Builds a grid view model from text. SetHeadings turns a tab-separated headings string into
 * ColumnInfo entries and a parallel list of column types. SetRow parses each row string into typed
 * cells and places them at the row's line number in Values. Selection lives in SelectedValues when
 * MultiSelect is on and in SelectedValue otherwise, and each change is passed to the abstract
 * NotifySelect so a subclass can mirror it. The selectionPending flag, shared with subclasses,
 * suppresses those calls while the collections are reset or filled internally.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;
using ProfiCash.Converters;

namespace ProfiCash.ViewModels.Base
{
    using Common;
    using Common.Collections;
    using Common.Resources;
    using Interfaces.Common;
    using System.Windows;

    public abstract class GenericTableMember : TMember<string>
    {
        protected Dictionary<string, GenericGridRowData> dict = new Dictionary<string, GenericGridRowData>();

        public delegate string[] RowSplitterDelegate(string row);
        
        protected string headingsValue = string.Empty;
        /// <summary>
        /// Holds one ColumnType per heading, in column order, parallel to Columns. SetRow uses its
        /// index to choose how each cell is parsed.
        /// </summary>
        protected List<ColumnType> columnTypes = new List<ColumnType>();

        /// <summary>
        /// Raised once per column after the column is added to Columns. It carries the column index
        /// and the trimmed caption so listeners can adjust the column.
        /// </summary>
        public event EventHandler<ColumnInfoAddedEventArgs> ColumnInfoAdded;

        public class ColumnInfoAddedEventArgs : EventArgs
        {
            public ColumnInfo NewColumnInfo { get; set; }
            public int ColumnNumber { get; set; }

            public string OriginalCaption { get; set; }
        }

        protected GenericTableMember()
        {
            // Subscribing through the property creates the collection, so every later change to
            // SelectedValues passes through HandleCollectionChanged.
            SelectedValues.CollectionChanged += HandleCollectionChanged;
        }

        void HandleCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // A Reset clears every selection via NotifySelect(null, false), even in single-select
            // mode. Add reports the new items as selected, while Remove and Replace report only
            // the old items as deselected, so items brought in by a Replace are not reported. Item
            // reports are sent only when MultiSelect is on.
            bool select = true;
            System.Collections.IList l = null;
            // Returns before any report while internal code is filling or clearing the collection.
            if (selectionPending) {
               return;
            }
            if (args.Action == NotifyCollectionChangedAction.Reset)
            {
                NotifySelect(null, false);
            }
            if (args.Action == NotifyCollectionChangedAction.Add)
            {
                l = args.NewItems;
            }
            if (args.Action == NotifyCollectionChangedAction.Remove)
            {
                select = false;
                l = args.OldItems;
            }
            if (args.Action == NotifyCollectionChangedAction.Replace)
            {
                select = false;
                l = args.OldItems;
            }
            if (l != null && MultiSelect)
            {
                foreach (var item in l)
                {
                    // Items that are not GenericGridRowData reach NotifySelect as null, which the
                    // subclasses here treat as the clear-all case.
                    var it = item as GenericGridRowData;
                    NotifySelect(it, select);
                }
            }
        }
        public ObservableCollection<IColumnInfo> Columns { get { return columns ?? (columns = new ObservableCollection<IColumnInfo>()); } }
        public ObservableRangeCollection<GenericGridRowData> Values { get { return values ?? (values = new ObservableRangeCollection<GenericGridRowData>()); } }
        public ObservableCollection<GenericGridRowData> SelectedValues { get { return selectedValues ?? (selectedValues = new ObservableCollection<GenericGridRowData>()); } }
        public bool MultiSelect { get; set; } = true;
        /// <summary>
        /// In single-select mode a real change first deselects the previous row and then selects
        /// the new one through NotifySelect. Assigning the same row sends nothing, and so does any
        /// change while MultiSelect is on.
        /// </summary>
        public GenericGridRowData SelectedValue
        {
            get { return selectedValue; }
            set
            {
                var oldValue = selectedValue;
                if (Set(ref selectedValue, value)) {
                    if (!MultiSelect) { 
                        if (oldValue != null)
                        {
                            NotifySelect(oldValue, false);
                        }
                        if (value != null)
                        {
                            NotifySelect(value, true);
                        }
                    }
                }
            }
        }
        public string Headings { set { SetHeadings(value); } }

        /// <summary>
        /// Optional custom splitter for row text; when it is null, SetRow splits on tab characters.
        /// </summary>
        public RowSplitterDelegate RowSplitter;

        //
        // Summary:
        //     Row relative to this member.
        protected void SetRow(int lnum, int sel, string r)
        {
            bool found = false;
            GenericGridRowData roww;
            // If an entry exists with the same selection state, there is nothing to do. If its
            // state differs, the row is not rebuilt and only the selection below is updated.
            if (dict.TryGetValue((lnum + 58).ToString() + r, out roww))
            {
                found = true;
                if (roww.sel == sel)
                {
                    return;
                }
            }
            if (!found)
            {
                roww = new GenericGridRowData();
                var ci = 0;
                roww.Text = r;
                roww.LNum = lnum;
                string[] splitted;
                if (RowSplitter != null)
                {
                    splitted = RowSplitter(r);
                }
                else
                {
                    splitted = r.Split('\t');
                }

                // Cells are trimmed before parsing, and a cell whose column has a type is parsed
                // by that type. If parsing throws FormatException, or the row has more cells than
                // there are column types, the cell is stored as a string. In that case the
                // column's mask is also removed so the grid does not apply a numeric or date mask
                // to text.
                var values = splitted.Select(s => s.Trim()).ToArray();
                foreach (var v in values)
                {
                    if (columnTypes.Count >= (ci + 1))
                    {
                        try
                        {
                            roww.CellValues[ci] = columnTypes[ci].CreateGridCellValue(v);
                        }
                        catch (System.FormatException)
                        {
                            roww.CellValues[ci] = ColumnType.String.CreateGridCellValue(v);
                            if (Columns.Count >= (ci + 1))
                            {
                                Columns[ci].Mask = null;
                                Columns[ci].MaskType = DevExpress.Xpf.Editors.MaskType.None;
                            }
                        }
                    }
                    else
                    {
                        roww.CellValues[ci] = ColumnType.String.CreateGridCellValue(v);
                        if (Columns.Count >= (ci + 1))
                        {
                            Columns[ci].Mask = null;
                            Columns[ci].MaskType = DevExpress.Xpf.Editors.MaskType.None;
                        }
                    }
                    ci++;
                }
                // Columns the row text did not reach get the empty value of their type, so every
                // typed column has a cell.
                for (; ci < columnTypes.Count; ci++)
                {
                    roww.CellValues[ci] = columnTypes[ci].CreateEmptyGridCellValue();
                }
                // Rows are placed by line number. With 4 rows, lnum 4 appends and lnum 1 replaces
                // row 1. Lnum 6 first appends blank rows for 4 and 5, then adds this row at 6.
                if (Values.Count == lnum)
                {
                    Values.Add(roww);
                }
                else if (Values.Count > lnum)
                {
                    Values.RemoveAt(lnum);
                    Values.Insert(lnum, roww);
                }
                else
                {
                    while (Values.Count < lnum)
                    {
                        Values.Add(new GenericGridRowData());
                    }
                    Values.Add(roww);
                }
            }
            roww.sel = sel;
            // Adding to SelectedValues fires HandleCollectionChanged, and so NotifySelect, unless
            // selectionPending was already set by the caller. The saved flag is put back so the
            // assignment cannot leave it changed.
            if (sel != 0)
            {
                var spending = selectionPending;
                if (MultiSelect)
                {
                    SelectedValues.Add(roww);
                }
                else
                {
                    SelectedValue = roww;
                }
                selectionPending = spending;
            }
        }

        //
        // Summary:
        //     Row as String<lsel:r>
        protected void SetRow(string t)
        {
            var ci1 = t.IndexOf(':');
            var lnumString = t.Substring(0, ci1);
            var ci2 = t.IndexOf(':', ci1 + 1);
            var selString = t.Substring(ci1 + 1, ci2 - ci1 - 1);
            var rowText = t.Substring(ci2 + 1);
            SetRow(int.Parse(lnumString), int.Parse(selString), rowText);
        }

        protected abstract void NotifySelect(GenericGridRowData rowInfo, bool select);

        //
        // Summary:
        //     Headings string e.g. "Column1\t.2FLD|Column2\t.2FLD|Column3\tD|Column4\tR"
        protected void SetHeadings(string t)
        {
            // A literal backslash-t sequence becomes a real tab first, so both forms separate
            // columns. Identical headings return early and keep the rows already loaded.
            t = t.Replace("\\t", "\t");
            if (t == headingsValue)
            {
                return;
            }
            headingsValue = t;
            Columns.Clear();
            Values.Clear();
            dict.Clear();
            // The selection is cleared with selectionPending set, so HandleCollectionChanged does
            // not report the reset through NotifySelect.
            var spending = selectionPending;
            selectionPending = true;
            SelectedValues.Clear();
            SelectedValue = null;
            selectionPending = spending;
            columnTypes.Clear();

            var ci = 0;
            var colCount = t.Split('\t').Length;
            foreach (var colDef in t.Split('\t'))
            {
                // Each tab-separated definition is "type|caption" or just "caption". With exactly
                // two parts the first is the type code; otherwise the type is "S". The caption is
                // always the last part, so ".2FLD|Column2" gives type code ".2FLD" and caption
                // "Column2".
                var rx = colDef.Split('|');
                var caption = rx[rx.Length-1];
                var typeDef = rx.Length == 2 ? rx[0] : "S";

                var columnType = typeDef.FromString();

                var temp_caption = caption?.Trim();
                var read_only = true;
                
                // A caption starting with a space right-aligns both cells and header, and the
                // space is trimmed from the shown header. Empty captions align left.
                var is_left = string.IsNullOrEmpty(caption) || caption[0] != ' ';

                // Every column is read-only and shares the width by star sizing. A lone column
                // gets a minimum width of 800 instead of 50.
                var ct = new ColumnInfo
                {
                    FieldName = GenericGridRowData.GetPropertyName(ci) + ".Value",
                    Header = temp_caption,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = read_only,
                    EditSettingsHorizontalAlignment = is_left ? DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left : DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right,
                    HorizontalHeaderContentAlignment = is_left ? HorizontalAlignment.Left : HorizontalAlignment.Right,
                    Width = new DevExpress.Xpf.Grid.GridColumnWidth(1, DevExpress.Xpf.Grid.GridColumnUnitType.Star),
                    MinWidth = (colCount == 1) ? 800 : 50,
                };
                switch (columnType)
                {
                    case ColumnType.Date:
                        ct.MaskType = DevExpress.Xpf.Editors.MaskType.DateTimeAdvancingCaret;
                        ct.Mask = FormatStrings.DateMask;
                        break;

                    case ColumnType.Decimal:
                        ct.MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                        ct.Mask = FormatStrings.AmountMask;
                        break;

                    case ColumnType.Amount:
                        ct.MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                        ct.Mask = FormatStrings.AmountMask;
                        // The style key is the type code without its first character, so a code
                        // "XY" gives the key "Y".
                        ct.CellStyleKey = typeDef.Remove(0, 1);
                        break;

                    case ColumnType.Integer:
                        ct.MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                        ct.Mask = FormatStrings.IntegerMask;
                        break;

                    case ColumnType.IBAN:
                        ct.Converter = new IbanToFormattedIban();
                        break;
                }

                Columns.Add(ct);
                // The event fires after the column is in Columns but before its type is added to
                // columnTypes.
                ColumnInfoAdded?.Invoke(this, new ColumnInfoAddedEventArgs { NewColumnInfo = ct, ColumnNumber = ci , OriginalCaption = temp_caption});
                ci++;
                columnTypes.Add(columnType);
            }
            RaisePropertyChanged(() => Values);
        }

        protected volatile bool selectionPending;
        private ObservableCollection<IColumnInfo> columns;
        private ObservableRangeCollection<GenericGridRowData> values;
        private ObservableCollection<GenericGridRowData> selectedValues;
        protected GenericGridRowData selectedValue;
        /// <summary>
        /// Cursor into SelectedValues, used by TableMember.IsSelected when the backend walks the
        /// selection one row at a time.
        /// </summary>
        protected int selectedIdx;

        /// <summary>
        /// Does nothing, because the table is filled through SetHeadings and SetRow, not from a
        /// string value.
        /// </summary>
        public override void FromString(string value)
        {
        }

        public override string AsString()
        {
            return string.Empty;
        }
    }
}
