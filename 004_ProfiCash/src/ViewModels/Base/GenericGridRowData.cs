using System.Collections.Generic;

namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// One row of a backend table: its text as the backend sent it, its line number, the backend's
    /// selection flag and the typed cells by column. The grid binds column n to the property
    /// GetPropertyName(n) (A for the first column) plus ".Value"; a column without a cell gives
    /// null.
    /// </summary>
    public class GenericGridRowData
    {
        private const string PropertyNames = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        public Dictionary<int, GridCellValue> CellValues { get; } = new Dictionary<int, GridCellValue>();

        public string Text { get; set; }

        public int LNum { get; set; }

        public int sel;

        public static string GetPropertyName(int column)
        {
            return PropertyNames[column].ToString();
        }

        public dynamic A => Cell(0);

        public dynamic B => Cell(1);

        public dynamic C => Cell(2);

        public dynamic D => Cell(3);

        public dynamic E => Cell(4);

        public dynamic F => Cell(5);

        public dynamic G => Cell(6);

        public dynamic H => Cell(7);

        public dynamic I => Cell(8);

        public dynamic J => Cell(9);

        public dynamic K => Cell(10);

        public dynamic L => Cell(11);

        public dynamic M => Cell(12);

        public dynamic N => Cell(13);

        public dynamic O => Cell(14);

        public dynamic P => Cell(15);

        public dynamic Q => Cell(16);

        public dynamic R => Cell(17);

        public dynamic S => Cell(18);

        public dynamic T => Cell(19);

        public dynamic U => Cell(20);

        public dynamic V => Cell(21);

        public dynamic W => Cell(22);

        public dynamic X => Cell(23);

        public dynamic Y => Cell(24);

        public dynamic Z => Cell(25);

        private GridCellValue Cell(int column)
        {
            return CellValues.TryGetValue(column, out GridCellValue cell) ? cell : null;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
