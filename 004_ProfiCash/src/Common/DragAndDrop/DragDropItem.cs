/*
 * Carries the state of one drag-over or drop to an IDropable. It holds the target collection, the
 * target item's view model, the dragged data object, the source view models and the requested
 * placement. DropBehavior builds a new one for every event it evaluates and passes it to CanDrop
 * and Drop. Every property has a public setter, so a receiver can change the instance.
 */
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.DragAndDrop;

namespace ProfiCash.Common.DragAndDrop
{
    public class DragDropItem : IDragDropItem
    {
        public DragDropItem(object targetItems, IDropableItem targetItemDataContext, object sourceItems, IDragable sourceDataContext, IDragableItem sourceItemDataContext, DropPlacement dropPlacement)
        {
            TargetItems             = targetItems;
            TargetItemDataContext   = targetItemDataContext;
            SourceItems             = sourceItems;
            SourceDataContext       = sourceDataContext;
            SourceItemDataContext   = sourceItemDataContext;
            DropPlacement           = dropPlacement;
        }

        public object TargetItems { get; set; }
        public IDropableItem TargetItemDataContext { get; set; }
        public object SourceItems { get; set; }
        public IDragable SourceDataContext { get; set; }
        public IDragableItem SourceItemDataContext { get; set; }
        public DropPlacement DropPlacement { get; set; }
    }
}
