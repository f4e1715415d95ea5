namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Security media of an EBICS bank access, as ids for IBpdService.GetBpdForEbicsWithMedium: A
    /// for EBICS 2.x, Ds and Ki for EBICS 3.0.
    /// </summary>
    public enum BpdSecuritiesTypes
    {
        A,
        Ds,
        Ki
    }
}
