using DatabaseNative;
using ProfiCash.Helpers;

namespace ProfiCash.OnlineBanking.HBCI
{
    /// <summary>
    /// Calls into the native online-banking core that concern the whole program.
    /// </summary>
    public static class HBCIHelper
    {
        /// <summary>
        /// Leaves the current company before another one logs in: stops the HBCI session of the
        /// native core and closes the company's database. Returns 1 when that succeeded.
        /// </summary>
        public static int ChangeCompany()
        {
            WindowMessageHandler.HbciStop();
            return new CDatabaseNative().CloseDataBase();
        }
    }
}
