namespace ProfiCash.Common
{
    /// <summary>
    /// Keys of the cell styles of the grids, as the column definitions name them (CellStyleKey,
    /// PrintCellStyleKey); the styles stand in the program's resources under these keys.
    /// </summary>
    public static class GridControlStyleDictionary
    {
        public const string AmountDetailCellStyle = nameof(AmountDetailCellStyle);

        public const string AmountDetailPrintCellStyle = nameof(AmountDetailPrintCellStyle);

        public const string ToolTipCellStyle = nameof(ToolTipCellStyle);
    }
}
