using DevExpress.Xpf.Grid;

namespace ProfiCash.Common
{
    /// <summary>
    /// A grid whose master rows can be expanded or collapsed all at once.
    /// </summary>
    public class GridControlEx : GridControl
    {
        /// <summary>
        /// Expands the detail of every visible data row; group rows are skipped.
        /// </summary>
        public void ExpandAllMasterRows()
        {
            for (int i = 0; i < VisibleRowCount; i++)
            {
                int rowHandle = GetRowHandleByVisibleIndex(i);
                if (!IsGroupRowHandle(rowHandle) && !IsMasterRowExpanded(rowHandle))
                {
                    ExpandMasterRow(rowHandle);
                }
            }
        }

        /// <summary>
        /// Collapses the detail of every visible data row that is expanded.
        /// </summary>
        public void CollapseAllMasterRows()
        {
            for (int i = 0; i < VisibleRowCount; i++)
            {
                int rowHandle = GetRowHandleByVisibleIndex(i);
                if (!IsGroupRowHandle(rowHandle) && IsMasterRowExpanded(rowHandle))
                {
                    CollapseMasterRow(rowHandle, null);
                }
            }
        }
    }
}
