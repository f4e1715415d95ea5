/*
 * Chooses which colour the value applies to: Foreground is 0, Background is 1.
 */
namespace ProfiCash.Converters
{
    public enum FileDragAndDropAdornerColorType
    {
        Foreground,
        Background
    }
}
