namespace ProfiCash.Interfaces.Services
{
    /// <summary>
    /// Key widths of the text groups, passed as the offset of ITextService.GetByNr; the purpose
    /// codes (text 10200) have four-character keys.
    /// </summary>
    public enum TextCategory
    {
        Banking = 4,
    }
}
