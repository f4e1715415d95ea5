/*
 * Extends the event-to-command binding so that a grid row double-click runs the command only when
 * a row was actually hit and the grid has a current item.
 */
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Behaviors
{
    public class EventToCommandEx : EventToCommand
    {
        protected override void OnAttached()
        {
            base.OnAttached();
        }

        protected override void OnEvent(object sender, object eventArgs)
        {
            if (eventArgs is RowDoubleClickEventArgs e)
            {
                if (AssociatedObject is TableView grid)
                {
                    // A double-click on headers or on empty grid space is dropped here.
                    if(!e.HitInfo.InRow)
                        return;

                    var systemDataGrid = grid.DataControl as GridControl;
                    if (systemDataGrid != null && systemDataGrid.CurrentItem == null)
                        return;
                }
            }

            // Every other event, and every accepted double-click, goes through the normal command
            // execution.
            base.OnEvent(sender, eventArgs);
        }
    }
}
