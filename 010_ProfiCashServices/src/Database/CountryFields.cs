/*
 * Gives the country table's field ids names, each copied from a Constants member. As C# constants
 * their values are compiled into every caller, so a changed Constants value only reaches callers
 * once they are rebuilt.
 */
namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Field ids of the country table (17000).
    /// </summary>
    public static class CountryFields
    {
        public const int LAN_CODE = Constants.LanCode;
        public const int LAN_BEZ = Constants.LanBez;
        public const int LAN_KURZBEZ = Constants.LanKurzbez;
        public const int LAN_WAE1 = Constants.LanWae1;
        public const int LAN_WAE2 = Constants.LanWae2;
        public const int LAN_WAE3 = Constants.LanWae3;
        public const int LAN_LEIT = Constants.LanLeit;
        public const int LAN_ISO = Constants.LanIso;
        public const int LAN_3611 = Constants.LanCode3611;
        public const int LAN_ZUS = Constants.LanZusatz;
        public const int LAN_DAT = Constants.LanDatum;
    }
}
