namespace WindowsApplication1.util
{
    /// <summary>
    /// The pipe that ends at a cell of the block-node table: its diameters (as read from the pipe
    /// tables), its length and the node type it leads to, which names the pipe in the reports.
    /// A two-pipe run has gasDiameter; a heat-recovery three-pipe run has low/highGasDiameter.
    /// </summary>
    public class LineInfo
    {
        public string liquidDiameter;
        public string gasDiameter;
        public string lowGasDiameter;
        public string highGasDiameter;
        public double length;
        public Position pos;
        public string name;
        public bool middleBranch;

        public LineInfo(double length, Position pos, NodeType type)
        {
            this.length = length;
            this.pos = pos;
            setName(type);
        }

        public LineInfo(string liquid, string gas, double length, Position pos, NodeType type)
            : this(length, pos, type)
        {
            this.liquidDiameter = liquid;
            this.gasDiameter = gas;
        }

        public LineInfo(string liquid, string gas, double length, Position pos, NodeType type, bool middleBranch)
            : this(liquid, gas, length, pos, type)
        {
            this.middleBranch = middleBranch;
        }

        public LineInfo(string liquid, string lowGas, string highGas, double length, Position pos, NodeType type)
            : this(length, pos, type)
        {
            this.liquidDiameter = liquid;
            this.lowGasDiameter = lowGas;
            this.highGasDiameter = highGas;
        }

        public LineInfo(string liquid, string lowGas, string highGas, double length, Position pos, NodeType type, bool middleBranch)
            : this(liquid, lowGas, highGas, length, pos, type)
        {
            this.middleBranch = middleBranch;
        }

        public void setName(NodeType type)
        {
            this.name = type.ToString();
        }

        public override string ToString()
        {
            return name + "[" + pos + "] liquid:" + liquidDiameter + ",gas:" + (gasDiameter ?? lowGasDiameter + "/" + highGasDiameter) + ",length:" + length;
        }
    }
}
