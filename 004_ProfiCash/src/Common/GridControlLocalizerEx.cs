using DevExpress.Utils.Localization;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Common
{
    /// <summary>
    /// The localizer of the grids' own texts that the grid views make active before they show a
    /// grid. The program asks for no text of its own through it, so each text is the grid's.
    /// </summary>
    public class GridControlLocalizerEx : XtraLocalizer<GridControlStringId>
    {
    }
}
