namespace ProfiCash.Common
{
    /// <summary>
    /// Keys of countries in the country table (the three-digit country numbers of the foreign
    /// trade statistics, the numbering in which Croatia is 92).
    /// </summary>
    public enum AvailableCountry
    {
        Bulgaria = 68,
        SierraLeone = 264,
        Curacao = 633,
        SintMaarten = 634
    }
}
