namespace ProfiCash.Helpers
{
    /// <summary>
    /// What a foreign-trade report takes from the order it belongs to: the sender's name, the
    /// alias of the sender's account and the currency.
    /// </summary>
    public class MeldeOrderDetails
    {
        public string Absname { get; set; }

        public string AAlias { get; set; }

        public string WKZ { get; set; }
    }
}
