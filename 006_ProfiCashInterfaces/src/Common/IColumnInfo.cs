/*
 * Describes one grid column as settable data: the bound field, header, format, mask, alignment,
 * width and visibility, plus grouping and sorting state and commands to change or clear the sort.
 * Templates and styles are held as string resource keys rather than as the resources themselves.
 * The member types come from WPF and the DevExpress grid and editor libraries, so an
 * implementation can copy each value onto a real column.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace ProfiCash.Interfaces.Common
{
    public interface IColumnInfo
    {
        ICommand ChangeSortOrderCommand { get; }
        ICommand ClearSortingCommand { get; }
        string CellStyleKey { get; set; }
        string CellTemplateKey { get; set; }
        string PrintCellStyleKey { get; set; }
        string DisplayFormat { get; set; }
        string DisplayTemplateKey { get; set; }
        string GroupValueTemplateKey { get; set; }
        string HeaderTemplateKey { get; set; }
        string EditFormTemplateKey { get; set; }
        string CustomColumnFilterPopupTemplateKey { get; set; }
        string FieldName { get; set; }

        /// <summary>
        /// Header is typed object, so it can hold plain text or any other content.
        /// </summary>
        object Header { get; set; }
        string Mask { get; set; }
        MaskType MaskType { get; set; }
        bool ReadOnly { get; set; }
        int GroupIndex { get; set; }
        int SortIndex { get; set; }
        GridColumnWidth Width { get; set; }
        /// <summary>
        /// SortOrder is a direction, while SortMode is a separate setting from another DevExpress
        /// namespace.
        /// </summary>
        DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        TextWrapping TextWrapping { get; set; }
        bool AcceptReturns { get; set; }
        IValueConverter Converter { get; set; }
        HorizontalAlignment HorizontalHeaderContentAlignment { get; set; }
        DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment EditSettingsHorizontalAlignment { get; set; }
        VerticalAlignment EditSettingsVerticalAlignment { get; set; }
        DevExpress.Xpf.Core.BestFitMode BestFit { get; set; }
        bool FixedWidth { get; set; }
        bool IsVisible { get; set; }
        DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        /// <summary>
        /// MaxLength is nullable, unlike the other numeric members, so it can be left unset.
        /// </summary>
        int? MaxLength { get; set; }
        bool ShowInColumnChooser { get; set; }
    }
}
