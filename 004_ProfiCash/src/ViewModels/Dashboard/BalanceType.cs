/*
 * Two-member enum, Buch or Valuta, in the dashboard namespace.
 */
namespace ProfiCash.ViewModels.Dashboard
{
    public enum BalanceType
    {
        Buch,
        Valuta
    }
}
