namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Index numbers of the customer (alias), customer account (Kto2) and position (Mnd1) indexes.
    /// </summary>
    public static class Idx
    {
        public enum X
        {
            AliasIdx = 1,
            KtoIdx = 2,
            Mnd1Idx = 1
        }
    }
}
