/*
 * Print row kinds with explicit values, pinning each member to a fixed integer.
 */
namespace ProfiCash.ViewModels.Print
{
    public enum RowType
    {
        LEER = 0,
        NORMAL = 1,
        FETT = 2,
        VORSCHUB = 3,
        BG_COL1 = 4,
        UNDEFINED = 5,
        SEPARATOR = 6,
        SEITENUMBRUCH = 7
    }
}
