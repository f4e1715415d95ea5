/*
 * Lets drop logic report a nullable drop verdict and move the adorner.
 */
using System.Windows;

namespace ProfiCash.Interfaces.DragAndDrop
{
    public interface IDragBehavior 
    {
        void CanDrop(bool? canDrop);
        void UpdateAdorner(Point Position);

    }
}
