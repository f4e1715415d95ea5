/*
 * Carries one drag-and-drop operation: source and target items, their data contexts, and the
 * DropPlacement for the drop.
 */
using ProfiCash.Common.Enums;

namespace ProfiCash.Interfaces.DragAndDrop
{
    public interface IDragDropItem
    {
        object TargetItems { get; set; }
        IDropableItem TargetItemDataContext { get; set; }
        object SourceItems { get; set; }
        IDragable SourceDataContext { get; set; }
        IDragableItem SourceItemDataContext { get; set; }
        DropPlacement DropPlacement { get; set; }
    }
}
