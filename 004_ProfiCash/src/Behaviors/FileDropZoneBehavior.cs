/*
 * Makes an element a drop target for dragged files and routes them to the drop zone object in its
 * data context. While files hover, the drag handlers set the cursor effect and mark the zone as
 * hovered. On drop, the hover mark is cleared and the file list goes to the zone's command, but
 * only if the zone allows it.
 */
using System.Collections.Specialized;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using ProfiCash.Interfaces.DragAndDrop;

namespace ProfiCash.Behaviors
{
    /// <summary>
    /// Makes the element a drop target for files that hands them to the file drop zone in its
    /// DataContext (one of MainWindowViewModel.FileDragAndDropZones): files dropped on an allowed
    /// zone go to its Command; the zone is hovered while files are dragged over it.
    /// </summary>
    public class FileDropZoneBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Read from the DataContext on every event, so a changed context is followed; it is null
        /// when the context is no zone.
        /// </summary>
        private IFileDragAndDropZone Zone => AssociatedObject.DataContext as IFileDragAndDropZone;

        protected override void OnAttached()
        {
            base.OnAttached();
            // Without AllowDrop, WPF raises no drag events on the element.
            AssociatedObject.AllowDrop = true;
            // DragEnter shares the DragOver handler, so the effect is already right on entry.
            AssociatedObject.DragEnter += OnDragOver;
            AssociatedObject.DragOver += OnDragOver;
            AssociatedObject.DragLeave += OnDragLeave;
            AssociatedObject.Drop += OnDrop;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DragEnter -= OnDragOver;
            AssociatedObject.DragOver -= OnDragOver;
            AssociatedObject.DragLeave -= OnDragLeave;
            AssociatedObject.Drop -= OnDrop;
            base.OnDetaching();
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            var zone = Zone;
            var files = Files(e);
            // Anything but Copy shows the no-drop cursor, for example for dragged text or a
            // refused command.
            e.Effects = zone != null && zone.Allowed && files != null && zone.Command.CanExecute(files) ? DragDropEffects.Copy : DragDropEffects.None;
            if (zone != null)
            {
                // Hovered is set even when the drop would be refused.
                zone.IsHovered = true;
            }
            e.Handled = true;
        }

        private void OnDragLeave(object sender, DragEventArgs e)
        {
            if (Zone != null)
            {
                Zone.IsHovered = false;
            }
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            var zone = Zone;
            var files = Files(e);
            if (zone == null)
            {
                // Without a zone the drop stays unhandled.
                return;
            }
            zone.IsHovered = false;
            if (zone.Allowed && files != null && zone.Command.CanExecute(files))
            {
                zone.Command.Execute(files);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Null when the data carries no file list; otherwise the paths are copied into the
        /// StringCollection the command takes.
        /// </summary>
        private static StringCollection Files(DragEventArgs e)
        {
            if (!(e.Data.GetData(DataFormats.FileDrop) is string[] paths))
            {
                return null;
            }
            var files = new StringCollection();
            files.AddRange(paths);
            return files;
        }
    }
}
