namespace WindowsApplication1.util
{
    /// <summary>
    /// A cell of the block-node table: row and column.
    /// </summary>
    public class Position
    {
        public int row;
        public int col;

        public Position(int row, int col)
        {
            this.row = row;
            this.col = col;
        }

        public override string ToString()
        {
            return row + "-" + col;
        }
    }
}
