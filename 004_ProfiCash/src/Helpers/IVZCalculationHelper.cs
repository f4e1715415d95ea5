/*
 * Moves a due date forward by one period of a schedule that occurs anzahl times a year, updating
 * next in place. Only the calendar date is kept, and the method always returns 0.
 */
using System;

namespace ProfiCash.Helpers
{
    public static class IVZCalculationHelper
    {
        public static int CalcFaellig(DateTime first, int anzahl, ref DateTime next)
        {
            int d1 = next.Day;
            int m1 = next.Month;
            int y1 = next.Year;
            DateTime PF2;

            // 52 gives 7 * (52 / 52) = 7 days, and 26 gives 7 * 2 = 14 days.
            if (anzahl == 52 || anzahl == 26)
            {
                PF2 = new DateTime(y1, m1, d1);
                PF2 = PF2.AddDays(7 * (52 / anzahl));
            }
            else
            {
                switch ('M')
                {
                    default:
                        {
                            PF2 = new DateTime(y1, m1, d1);
                            // Integer division: 4 gives 3 months, 5 gives 2, and 0 throws
                            // DivideByZeroException; AddMonths clamps the day, so 31 January plus
                            // one month becomes the last day of February.
                            PF2 = PF2.AddMonths(12 / anzahl);
                            break;
                        }
                    case 'U':
                        {
                            int d = first.Day;
                            PF2 = new DateTime(y1, m1, d);
                            PF2 = PF2.AddMonths(12 / anzahl);
                            break;
                        }
                }
            }
            next = PF2;
            return 0;
        }
    }
}
