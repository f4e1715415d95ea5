/*
 * Four tab kinds whose implicit values run from zero to three.
 */
namespace ProfiCash.ViewModels.Print
{
    public enum TabType
    {
        VTAB,
        RTAB,
        LINIE,
        UNDEFINED
    }
}
