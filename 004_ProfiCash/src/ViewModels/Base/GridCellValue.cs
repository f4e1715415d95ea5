namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// One cell of a backend table row; ColomnTypeMethods creates the typed cell for its column.
    /// </summary>
    public abstract class GridCellValue
    {
    }

    /// <summary>
    /// Cell with a value of the column's type; null is an empty cell.
    /// </summary>
    public class GridCellValue<T> : GridCellValue
    {
        public T Value { get; set; }
    }
}
