namespace ProfiCash.Interfaces.DragAndDrop
{
    /// <summary>
    /// Marker of an item that dragged items can be dropped on.
    /// </summary>
    public interface IDropableItem
    {
    }
}
