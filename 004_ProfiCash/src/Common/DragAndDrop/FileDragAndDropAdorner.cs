using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ProfiCash.Interfaces.DragAndDrop;

namespace ProfiCash.Common.DragAndDrop
{
    /// <summary>
    /// Defines the view that will be applied as an overlay to the <see cref="FileDragDropHandler"/> to instruct users
    /// to drop files into the provided drop zones.
    /// </summary>
    public class FileDragAndDropAdorner : Adorner
    {
        /// <summary>
        /// Reference to the adorner layer owning this adorner instance.
        /// </summary>
        private readonly AdornerLayer adornerLayer;

        /// <summary>
        /// The framework element to which this adorner has been applied.
        /// </summary>
        private readonly FrameworkElement adornedElement;

        /// <summary>
        /// The content presenter used to define the actual visual object.
        /// </summary>
        private readonly ContentPresenter contentPresenter;

        /// <summary>
        /// Defines all visual verisions of the adorner.
        /// </summary>
        private readonly VisualCollection visualCollection;

        /// <summary>
        /// Defines the drop zones shown by the adorner.
        /// </summary>
        public List<IFileDragAndDropZone> Zones
        { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="adornedElement">
        /// The element to which this adorner as been applied.
        /// </param>
        /// <param name="adornerLayer">
        /// The layer to which this adorner belongs.
        /// </param>
        /// <param name="zones">
        /// Descriptions of drop zones within the adorned element that we can drop files onto.
        /// </param>
        /// <param name="fileDragAndDropTemplate">
        /// The template used to display the adorner.
        /// </param>
        public FileDragAndDropAdorner(FrameworkElement adornedElement, AdornerLayer adornerLayer, List<IFileDragAndDropZone> zones, DataTemplate fileDragAndDropTemplate)
            : base(adornedElement)
        {
            // The adorner is its own DataContext and content, so the template binds directly to
            // Zones.
            DataContext = this;
            this.adornerLayer = adornerLayer;
            this.adornedElement = adornedElement;
            Zones = zones;

            contentPresenter = new ContentPresenter();
            // The presenter is its only visual child, so the visual-child overrides below must
            // stay in step with this collection.
            visualCollection = new VisualCollection(this);

            visualCollection.Add(contentPresenter);
            contentPresenter.Content = this;
            contentPresenter.DataContext = this;
            contentPresenter.ContentTemplate = fileDragAndDropTemplate;

            // The constructor adds the adorner to the layer itself, and Detach removes it; a
            // caller that skips Detach leaves the overlay in place.
            this.adornerLayer.Add(this);
        }

        /// <summary>
        /// Removes this adorner from the <see cref="AdornerLayer"/> to which it belongs.
        /// </summary>
        public void Detach()
        {
            adornerLayer.Remove(this);
        }

        /// <summary>
        /// Forces the adorner to fill the bounds of the adorned control.
        /// </summary>
        /// <param name="finalSize">
        /// The size supplied to this adorner by the adorned control.
        /// </param>
        /// <returns>
        /// The final size used by this adorner.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            contentPresenter.Arrange(new Rect(finalSize));
            return finalSize;
        }

        /// <summary>
        /// Obtains the visual child at the supplied index.
        /// </summary>
        /// <param name="index">
        /// Indicates the visual index to obtain.
        /// </param>
        /// <returns>
        /// The visual child at the defined index.
        /// </returns>
        protected override Visual GetVisualChild(int index)
        {
            return visualCollection[index];
        }

        /// <summary>
        /// Measures the size required by the adorner.
        /// </summary>
        /// <param name="constraint">
        /// The constraining size for the adorner.
        /// </param>
        /// <returns>
        /// The actual size used by the adorner.
        /// </returns>
        protected override Size MeasureOverride(Size constraint)
        {
            // The constraint is ignored, and the adorner asks for the adorned element's current
            // rendered size so the overlay covers it exactly.
            return new Size(adornedElement.ActualWidth, adornedElement.ActualHeight);
        }

        /// <summary>
        /// Provides access to the number of actual visuals currently defined to the adorner.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return visualCollection.Count; }
        }
    }
}
