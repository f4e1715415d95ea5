/*
 * Column width units, named like the members of WPF's GridUnitType: Auto, Pixel and Star.
 */
namespace ProfiCash.Helpers
{
    public enum GridColumnWidthUnit
    {
        Auto,
        Pixel,
        Star
    }
}
