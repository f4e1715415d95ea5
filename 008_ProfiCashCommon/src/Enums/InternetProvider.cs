namespace ProfiCash.Common.Enums
{
    /// <summary>
    /// Contains all possible connection types.
    /// </summary>
    public enum InternetProvider
    {
        /// <summary>
        /// Manuell ohne Meldungen (0)
        /// </summary>
        manuell_ohne_Meldungen,

        /// <summary>
        /// Manuell mit Meldungen (3)
        /// </summary>
        manuell_mit_Meldungen = 3,

        /// <summary>
        /// Dialup Connection? (4)
        /// </summary>
        Dialup_Connection,

        /// <summary>
        /// HTTP Proxy (10)
        /// </summary>
        HTTP_Proxy = 10,

        /// <summary>
        /// Socks5 Proxy (11)
        /// </summary>
        Socks5_Proxy,

        /// <summary>
        /// no proxy (0)
        /// </summary>
        Keiner = manuell_ohne_Meldungen,

        /// <summary>
        /// HTTP proxy with authentication (10)
        /// </summary>
        Http_mit_Authentifizierung = HTTP_Proxy,

        /// <summary>
        /// Socks5 proxy with authentication (11)
        /// </summary>
        Socks5_mit_Authentifizierung = Socks5_Proxy
    }
}
