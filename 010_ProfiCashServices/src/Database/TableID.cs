namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Table idents.
    /// </summary>
    public static class TableID
    {
        public const int ImportExportDescription = Constants.DesIdent;
    }
}
