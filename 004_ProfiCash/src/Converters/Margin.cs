/*
 * Selects one side of a margin: Left 0, Top 1, Right 2, Bottom 3.
 */
namespace ProfiCash.Converters
{
    public enum Margin
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
