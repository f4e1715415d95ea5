using System.Windows;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Interfaces.DragAndDrop
{
    public interface IDragBehavior 
    {
        /// <summary>
        /// Null means it is not known whether a drop is allowed.
        /// </summary>
        void CanDrop(bool? canDrop);
        void UpdateAdorner(Point Position);

    }
}
