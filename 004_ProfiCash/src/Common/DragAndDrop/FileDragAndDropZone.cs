using System.Collections.Specialized;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.Common.DragAndDrop
{
    /// <summary>
    /// Defines an individual region that will accept dragged and dropped
    /// files.
    /// </summary>
    public class FileDragAndDropZone : PropertyChangedBase, IFileDragAndDropZone
    {
        /// <summary>
        /// Indicates whether the zone is currently hovered.
        /// </summary>
        private bool isHovered;

        #region Public Interface
        /// <summary>
        /// Defines the label of the drop zone.
        /// </summary>
        public string Label
        { get; set; }

        /// <summary>
        /// Defines the description of the drop zone.
        /// </summary>
        public string Description
        { get; set; }

        /// <summary>
        /// The callback delegate to act on a successful drop for this zone.
        /// </summary>
        public DelegateCommand<StringCollection> Command
        { get; set; }

        /// <summary>
        /// Defines whether the drop zone allows dragging and dropping
        /// on the region.
        /// </summary>
        public bool Allowed
        { get; set; }

        /// <summary>
        /// Indicates whether this zone is currently hovered
        /// rather than showing its default state.
        /// </summary>
        public bool IsHovered
        {
            get
            {
                return this.isHovered;
            }

            set
            {
                // The notification is raised only when the value actually changes, so setting the
                // same hover state again triggers no binding updates.
                if (this.isHovered != value)
                {
                    this.isHovered = value;
                    this.RaisePropertyChanged(() => IsHovered);
                }
            }
        }
        #endregion
    }
}
