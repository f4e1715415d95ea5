using DevExpress.Xpf.Grid;

namespace ProfiCash.Common
{
    /// <summary>
    /// The table view the program's grids are declared with (common:TableViewEx in the views).
    /// </summary>
    public class TableViewEx : TableView
    {
    }
}
