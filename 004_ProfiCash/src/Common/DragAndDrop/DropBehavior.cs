/*
 * Makes a framework element a drop target for drags started by an IDragBehavior. DragOver and Drop
 * both go through DoDragDropItem, which finds the target. That target can be an items control's
 * source, a ribbon button, the sender's own view model, or the view model of an enclosing document
 * panel. The method then packs the drag data into a DragDropItem and asks the IDropable whether it
 * accepts the drop. During a drag over, the answer and the pointer position go back to the drag
 * behavior. On a drop, the item is handed to Drop. DragLeave resets the drag behavior's indicator.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Ribbon;
using Microsoft.Xaml.Behaviors;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.ViewModels.Base;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace ProfiCash.Common.DragAndDrop
{
    public class DropBehavior : Behavior<FrameworkElement>
    {
        #region Fields

        /// <summary>
        /// All properties bind two-way by default, so view model bindings in XAML need no explicit
        /// Mode.
        /// </summary>
        public static readonly DependencyProperty CollectionProperty =
            DependencyProperty.Register("Collection", typeof(IEnumerable), typeof(DropBehavior), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty DropPlacementProperty =
            DependencyProperty.Register("DropPlacement", typeof(DropPlacement), typeof(DropBehavior), new FrameworkPropertyMetadata(default(DropPlacement), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty DropableProperty =
            DependencyProperty.Register("Dropable", typeof(IDropable), typeof(DropBehavior), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty ControlVisibilityOnDragDropProperty =
            DependencyProperty.Register("ControlVisibilityOnDragDrop", typeof(bool), typeof(DropBehavior), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Defaults to true. When it is false, every drop is refused without the IDropable being
        /// asked.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(DropBehavior), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        #endregion

        protected override void OnAttached()
        {
            base.OnAttached();
            // Drop events reach this element only while AllowDrop is true, which is why it is
            // switched on and off together with the handlers.
            AssociatedObject.AllowDrop = true;
            AssociatedObject.Drop += AssociatedObjectPreviewDrop;
            AssociatedObject.DragOver += AssociatedObjectDragOver;
            AssociatedObject.DragLeave += AssociatedObject_DragLeave;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.AllowDrop = false;
            AssociatedObject.Drop -= AssociatedObjectPreviewDrop;
            AssociatedObject.DragOver -= AssociatedObjectDragOver;
            AssociatedObject.DragLeave -= AssociatedObject_DragLeave;
        }

        #region Properties

        public IEnumerable Collection
        {
            get => (IEnumerable)GetValue(CollectionProperty);
            set => SetValue(CollectionProperty, value);
        }

        public DropPlacement DropPlacement
        {
            get => (DropPlacement)GetValue(DropPlacementProperty);
            set => SetValue(DropPlacementProperty, value);
        }

        public IDropable Dropable
        {
            get => (IDropable)GetValue(DropableProperty);
            set => SetValue(DropableProperty, value);
        }

        public bool ControlVisibilityOnDragDrop
        {
            get => (bool)GetValue(ControlVisibilityOnDragDropProperty);
            set => SetValue(ControlVisibilityOnDragDropProperty, value);
        }

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        #endregion

        private void AssociatedObjectDragOver(object sender, DragEventArgs e)
        {
            DoDragDropItem(sender, e);
        }

        private void AssociatedObjectPreviewDrop(object sender, DragEventArgs e)
        {
            DoDragDropItem(sender, e, doDrop: true);
        }

        /// <summary>
        /// Shared by drag over and drop. The doDrop flag decides whether the result is sent to the
        /// drag behavior or applied through IDropable.Drop.
        /// </summary>
        private void DoDragDropItem(object sender, DragEventArgs e, bool doDrop = false)
        {
            object targetItems = null;
            IDropableItem targetItemDataContext = null;
            FrameworkElement fe = null;

            var dragBehavior = e.Data.GetData(typeof(IDragBehavior)) as IDragBehavior;
            // Drags that did not place an IDragBehavior in the data object are ignored entirely,
            // including the opacity change below.
            if (dragBehavior == null)
                return;

            // With ControlVisibilityOnDragDrop set, the element becomes fully transparent on drop
            // and opaque again on each drag over.
            if (ControlVisibilityOnDragDrop)
                AssociatedObject.Opacity = doDrop ? 0 : 1;

            // Over an items control, its ItemsSource becomes the target collection, and the
            // control's DataContext becomes the source of the IDropable.
            if (sender is ItemsControl itemsControl)
            {
                fe = itemsControl;
                targetItems = itemsControl.ItemsSource;
            }

            if (sender is RibbonControl)
            {
                // When the pointer is over the caption of a ribbon page that is not selected, that
                // page is selected and the event ends here. In that pass there is no CanDrop check
                // and no adorner update.
                RibbonPageCaptionControl ribbonPageCaption = LayoutHelper.FindParentObject<RibbonPageCaptionControl>((DependencyObject)e.OriginalSource);
                if (ribbonPageCaption != null)
                {
                    var pageHeader = ribbonPageCaption.TemplatedParent as RibbonPageHeaderControl;
                    if (pageHeader.Ribbon.SelectedPage != pageHeader.Page)
                    {
                        pageHeader.Ribbon.SelectedPage = pageHeader.Page;
                        e.Handled = true;
                        return;
                    }
                }
                BarButtonItemLinkControl barButtonItemLink = LayoutHelper.FindParentObject<BarButtonItemLinkControl>((DependencyObject)e.OriginalSource);
                // Over a ribbon button link, the link's DataContext is used as the IDropable.
                if (barButtonItemLink != null)
                    fe = barButtonItemLink;
            }

            // With no target collection yet, the sender's own view model is used if it is an
            // IDropable. Otherwise the enclosing document panel's view model is selected, which
            // activates that panel during the drag, and it is used when it implements IDropable.
            if(targetItems == null && sender is FrameworkElement senderFe)
            {
                // User IDropable
                if (senderFe.DataContext is IDropable)
                {
                    fe = senderFe;
                }
                else
                {
                    // User IDropable of Parent
                    var documentPanel = senderFe.FindDataContextOfVisualParent<DocumentPanel>();
                    if (documentPanel != null && documentPanel.DataContext is IDockingViewModel vm)
                    {
                        vm.IsSelected = true;
                        if (vm is IDropable)
                            fe = documentPanel;
                    }
                }
            }

            // The bound Collection is used only when no ItemsSource was found.
            if (targetItems == null && Collection != null)
                targetItems = Collection;
            // A bound Dropable takes precedence over any DataContext found above.
            var dropable = Dropable;

            if (fe != null || dropable != null)
            {
                if (dropable == null)
                {
                    dropable = fe.DataContext as IDropable;
                    // An element was found but its DataContext is not an IDropable, and no
                    // Dropable is bound. For example, an items control whose view model lacks the
                    // interface leads to this exception.
                    if (dropable == null)
                        throw new Exception("DataContext does not implement IDropable");
                }

                // DataContext of Targe Item (TargetItem element)
                var targetItemFe = e.OriginalSource as FrameworkElement;
                if (targetItemFe != null)
                    targetItemDataContext = targetItemFe.DataContext as IDropableItem;

                var sourceDataContext = e.Data.GetData(typeof(IDragable)) as IDragable;
                var sourceItemDataContext = e.Data.GetData(typeof(IDragableItem)) as IDragableItem;
                // Retrieves whatever the drag source stored under the object type's format. It is
                // passed on as SourceItems.
                var anyItem = e.Data.GetData(typeof(object));
                var dragDropItem = new DragDropItem(targetItems, targetItemDataContext, anyItem, sourceDataContext, sourceItemDataContext, DropPlacement);
                // Because of short-circuit evaluation, CanDrop is not called at all while IsActive
                // is false.
                var canDrop = IsActive && dropable.CanDrop(dragDropItem);

                if (doDrop)
                {
                    if (canDrop)
                        dropable.Drop(dragDropItem);
                }
                else
                {
                    dragBehavior.CanDrop(canDrop);
                    // The adorner position is measured relative to the window that contains the
                    // attached element.
                    dragBehavior.UpdateAdorner(e.GetPosition(Window.GetWindow(AssociatedObject)));
                }

                // Only accepted events are marked handled, so a refused drag keeps bubbling to
                // drop targets further out. When neither a target element nor a Dropable was
                // found, the event is left untouched.
                e.Handled = canDrop;
            }
        }

        private void AssociatedObject_DragLeave(object sender, DragEventArgs e)
        {
            var dragBehavior = e.Data.GetData(typeof(IDragBehavior)) as IDragBehavior;
            if(dragBehavior != null)
            {
                // Passes null rather than true or false when the pointer leaves this target.
                dragBehavior.CanDrop(null);
            }
        }
    }
}
