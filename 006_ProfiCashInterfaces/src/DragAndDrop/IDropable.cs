/*
 * Checks whether a drag-drop item may be dropped, and performs the drop.
 */
namespace ProfiCash.Interfaces.DragAndDrop
{
    public interface IDropable
    {
        bool CanDrop(IDragDropItem dragDropItem);
        void Drop(IDragDropItem dragDropItem);
    }
}
