/*
 * Supplies a DevExpress QueryGroupOperations handler that turns off adding custom filter
 * expressions; the static constructor stores it in QueryGroupOperationsHandler so it can be
 * attached through that property.
 */
using System;
using DevExpress.Xpf.Core.FilteringUI;

namespace ProfiCash.Helpers
{
    public static class DisableCustomFilterExpressions
    {
        public static EventHandler<QueryGroupOperationsEventArgs> QueryGroupOperationsHandler { get; set; }

        static DisableCustomFilterExpressions()
        {
            QueryGroupOperationsHandler = OnQueryGroupOperations;
        }

        public static void OnQueryGroupOperations(object sender, QueryGroupOperationsEventArgs e)
        {
            e.AllowAddCustomExpression = false;
        }
    }
}
