namespace ProfiCash.Interfaces.DragAndDrop
{
    /// <summary>
    /// Marker of an item that can be dragged.
    /// </summary>
    public interface IDragableItem
    {
    }
}
