/*
 * Maps each VopMatch.Type to a four-letter code by its ordinal.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    public static class VopMatch
    {
        public enum Type
        { 
            Match,
            CloseMatch,
            NoMatch,
            NotApplicable,
            OptOut,
            MatchSummary, // results list for VoPMatchTx
            Pending
        }

        /// <summary>
        /// Order must match the enum: NoMatch is ordinal 2 and gets RVNM, and a cast value outside
        /// 0 to 6 throws IndexOutOfRangeException.
        /// </summary>
        static string[] codeList = { "RCVC", "RVMC", "RVNM", "RVNA", "OPTO", "MSUM", "PDNG" };

        public static string Code(Type type) {
            return codeList[(int)type];
        }
    }
}
