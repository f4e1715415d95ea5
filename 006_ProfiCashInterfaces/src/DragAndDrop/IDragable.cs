/*
 * Decides whether a given item from an items source may be dragged.
 */
namespace ProfiCash.Interfaces.DragAndDrop
{
    public interface IDragable
    {
        bool CanDrag(object itemsSource, IDragableItem dragableItem);
    }
}
