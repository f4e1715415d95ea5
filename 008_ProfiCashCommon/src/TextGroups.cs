namespace ProfiCash.Common
{
    /// <summary>
    /// Numbers of text groups in the text table, as passed to ITextService.GetByNr.
    /// </summary>
    public enum TextGroups
    {
        ORDER_TYPE_UNIVERSAL_PAYMENT = 3000,
        ORDER_TYPE_EU = 10100
    }
}
