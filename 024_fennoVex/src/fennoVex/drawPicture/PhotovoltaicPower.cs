/*
 * Draws a photovoltaic wiring diagram on a vectShapes_photovoltaic board from a grid of BlockNode
 * items. The grid is scanned into an outdoor list and an indoor list. drawAirconditionerPowerNet
 * then visits every cell of a layout four columns wide: outdoor units and a power box go in column
 * 0, indoor units in column 2, and their supply wiring in column 3. Power supply, MCA and MOP
 * figures come from IndoorUnit's model dictionary or from database queries, and are written as
 * text beside the lines. Unit pictures, line drawing and controller counts are delegated to the
 * PhotovoltaicTransmission built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data.OleDb;
using WindowsApplication1;
using WindowsApplication1.util;
using fennoVex.ADO;
using System.Data;

namespace fennoVex.drawPicture
{
    //光伏接线
    class PhotovoltaicPower : drawPicture
    {
        private vectShapes_photovoltaic board;
        private Shapes shapes;
        private PhotovoltaicTransmission trasmissionLine;
        private string className = "PhotovoltaicPower";
        /// <summary>
        /// One layout cell is gridWidth by gridHeight board units, and every position in drawBlock
        /// is an offset from these two values.
        /// </summary>
        int gridWidth = 100;
        int gridHeight = 100;

        private BlockNode[,] blockNodeTable;

        /// <summary>
        /// Rebuilt by initIndoorAndOutdoor, and indexed directly by the row number in drawBlock, so
        /// list order is vertical drawing order.
        /// </summary>
        List<BlockNode> INDOOR_LIST = new List<BlockNode>();
        List<BlockNode> OUTDOOR_LIST = new List<BlockNode>();

        public PhotovoltaicPower(vectShapes_photovoltaic board, BlockNode[,] blockNodeTable, int projectId)
        {
            this.board = board;
            this.shapes = board.getShapes();
            this.blockNodeTable = blockNodeTable;

            // The transmission helper receives the table given here; reDraw later reassigns only
            // this class's blockNodeTable field.
            this.trasmissionLine = new PhotovoltaicTransmission(board, this.blockNodeTable, className, projectId);
        }

        private void initIndoorAndOutdoor()
        {
            OUTDOOR_LIST.Clear();
            INDOOR_LIST.Clear();

            // Scans row by row, then column by column, so units are listed in grid reading order.
            // Every cell must be non-null because its type is read directly, and cells of any
            // other NodeType are skipped.
            int row = this.blockNodeTable.GetLength(0);
            int col = this.blockNodeTable.GetLength(1);

            for (int i = 0; i < row; ++i)
            {
                for (int j = 0; j < col; ++j)
                {
                    BlockNode bNode = this.blockNodeTable[i, j];
                    if (bNode.type == NodeType.Outdoor)
                    {
                        OUTDOOR_LIST.Add(bNode);
                    }
                    else if (bNode.type == NodeType.Indoor)
                    {
                        INDOOR_LIST.Add(bNode);
                    }
                }
            }
        }

        public void reDraw(BlockNode[,] newBlockNodeTable, bool verify)
        {
            // The old shapes are removed before drawing so the new diagram does not stack on the
            // previous one; board.redraw then shows the result.
            this.board.getShapes().removeAllObject();
            this.blockNodeTable = newBlockNodeTable;
            this.drawAirconditionerPowerNet(0, 0);
            this.board.redraw(true);
        }


        public void drawAirconditionerPowerNet(int startX, int startY)
        {
            //初始化室内机和室外机列表
            if (blockNodeTable != null)
            {
                // When the table is null the lists from the previous call are kept and drawn
                // again.
                initIndoorAndOutdoor();
            }

            // The +1 reserves the row after the last outdoor unit for the power box. For example,
            // 2 outdoor and 5 indoor units give max(3, 5) = 5 rows, while 3 outdoor and 1 indoor
            // give 4.
            int rowSize = System.Math.Max(OUTDOOR_LIST.Count + 1, INDOOR_LIST.Count);
            int colSize = 4;

            //绘制
            for (int row = 0; row < rowSize; ++row)
            {
                for (int col = 0; col < colSize; ++col)
                {
                    drawBlock(row, col, startX, startY);
                }
            }
        }

        //绘制块
        private void drawBlock(int row, int col, int startX, int startY)
        {
            if (col == 0)
            {
                Point ptForStart = new Point(startX + col * gridWidth, startY + row * gridHeight);
                // The corner one cell plus 10 units to the right and one cell below the cell
                // start; the power box hangs off its X.
                Point ptForEnd_Outdoor = new Point(ptForStart.X + gridWidth + 10, ptForStart.Y + gridHeight);

                if (row < OUTDOOR_LIST.Count)
                {
                    drawOutdoorBlock(OUTDOOR_LIST[row], ptForStart);
                }
                else if (row == OUTDOOR_LIST.Count)
                {
                    //绘制电力盒
                    Point ptStart = new Point(ptForEnd_Outdoor.X, ptForStart.Y - gridHeight + 20);
                    // The box starts 80 units above this row's top, so it sits mostly in the row
                    // of the last outdoor unit. With startX 0, startY 0 and row 2 it spans
                    // (110,120) to (220,210).
                    Point ptEnd = new Point(ptStart.X + gridWidth + 10, ptStart.Y + gridHeight - 10);
                    this.board.drawRectangle(ptStart, ptEnd);

                    //绘制供电器
                    Point ptPower = ptEnd;
                    // The supply line runs 75 units right from the box's lower-right corner, then
                    // 50 units up.
                    Point ptStop = new Point(ptPower.X + 3 * gridWidth / 4, ptPower.Y);
                    Point ptTurn = new Point(ptStop.X, ptPower.Y - gridHeight / 2);

                    List<Point> list = new List<Point>();
                    list.Add(ptPower);
                    list.Add(ptStop);
                    list.Add(ptTurn);
                    this.trasmissionLine.drawLineList(list);

                    Dictionary<string, string> dict = null;
                    // row > 0 means there is at least one outdoor unit, and the figures shown are
                    // those of the last one in the list. With no outdoor units the box and line
                    // are drawn without any text.
                    if (row > 0)
                    {
                        BlockNode bNode = OUTDOOR_LIST[row - 1];
                        string model = bNode.getNodeName().Split(' ')[0];
                        // Keeps the first space-separated token of the node name and then the part
                        // after its first "-". For example, "AB-123 x" gives "AB-123" and then
                        // "123". If there is no "-", IndexOf returns -1 and the whole token is
                        // kept.
                        string cabinet_model = model.Substring(model.IndexOf("-") + 1, model.Length - model.IndexOf("-") - 1);
                        dict = this.getOutdoorPower(cabinet_model);
                    }
                    if (dict != null && dict.Count != 0)
                    {
                        string power_supply = dict["power_supply"];
                        string mca = dict["mca"];
                        string mop = dict["mop"];

                        //绘制供电
                        Point ptPowerSupply = new Point(ptStart.X + 2, ptStart.Y + gridHeight / 2);
                        Point ptPowerSupplyEnd = new Point(ptPowerSupply.X + 40, ptPowerSupply.Y + 20);
                        this.board.drawText(ptPowerSupply, ptPowerSupplyEnd, power_supply);

                        //绘制MCA MOP
                        if (mca != "" && mop != "")
                        {
                            // Both values must be non-empty. getOutdoorPower builds them with
                            // ToString, which turns a DBNull cell into an empty string, so missing
                            // data suppresses this label.
                            Point ptTips = new Point(ptStop.X - 50, ptStop.Y - 20);
                            Point ptTipseEnd = ptStop;
                            this.board.drawText(ptTips, ptTipseEnd, mca + "A," + mop + "A");
                        }

                    }

                    //提示信息
                    drawTips(new Point(ptForStart.X, ptForEnd_Outdoor.Y + gridHeight * 2));

                    // Labels the three phases 50 units left of and 20 units above the line start,
                    // using a zero-size text box anchored at one point.
                    Point pt_L1L2L3_Start = new Point(ptPower.X - gridWidth / 2, ptPower.Y - 20);
                    BoxTesto rectForText_L1L2L3 = new BoxTesto(pt_L1L2L3_Start.X, pt_L1L2L3_Start.Y, pt_L1L2L3_Start.X, pt_L1L2L3_Start.Y);
                    this.board.drawText(rectForText_L1L2L3, "L1.L2.L3");
                }
            }
            else if (col == 1)
            {
                // Column 1 draws nothing and leaves a blank gap between the outdoor side and the
                // indoor units.
                return;
            }
            else if (col == 2)
            {
                if (row < INDOOR_LIST.Count)
                {
                    // col + 1 shifts indoor units one further cell right, to startX + 300.
                    Point ptForStart = new Point(startX + (col + 1) * gridWidth, startY + row * gridHeight);
                    trasmissionLine.drawIndoorBlock(INDOOR_LIST[row], ptForStart);
                }
            }
            else if (col == 3)
            {
                if (row < INDOOR_LIST.Count)
                {
                    BlockNode bNode = INDOOR_LIST[row];
                    string modelWithNoBracket = bNode.getNodeName();
                    // Unlike the outdoor case, the name is not split on spaces: everything after
                    // the first "-" of the full name is used as the lookup key.
                    string model = modelWithNoBracket.Substring(modelWithNoBracket.IndexOf("-") + 1, modelWithNoBracket.Length - modelWithNoBracket.IndexOf("-") - 1);
                    // Starts at the bottom edge of this row, at x = startX + 460. The horizontal
                    // run then goes 200 units right to ptForPower.
                    Point ptStart = new Point(startX + (col + 1) * gridWidth + gridWidth / 2 + 10, startY + (row + 1) * gridHeight);
                    Point ptForPower = new Point(ptStart.X + 2 * gridWidth, ptStart.Y);

                    Point ptPowerSupply;
                    //获取供电信息
                    Dictionary<string, string> dict = this.getIndoorPowerDict(3, model);
                    //绘制
                    if (row == 0)
                    {
                        // The first unit's riser stops halfway up its row, and the shared power
                        // supply text is drawn only here.
                        ptPowerSupply = new Point(ptForPower.X, ptForPower.Y - gridHeight / 2);

                        if (dict != null && dict.Count != 0)
                        {
                            Point ptPowerSupplyStart = new Point(ptStart.X + gridWidth - 10, ptPowerSupply.Y + 5);
                            Point ptPowerSupplyEnd = new Point(ptForPower.X, ptPowerSupplyStart.Y + 20);
                            this.board.drawText(ptPowerSupplyStart, ptPowerSupplyEnd, dict["power_supply"]);
                           
                        }
                    }
                    else
                    {
                        // Later risers climb a full cell and end exactly at the previous row's
                        // ptForPower. For row 2 this is y = startY + 300 rising to startY + 200,
                        // so all risers join into one vertical bus.
                        ptPowerSupply = new Point(ptForPower.X, ptForPower.Y - gridHeight);
                    }

                    List<Point> list = new List<Point>();
                    list.Add(ptStart);
                    list.Add(ptForPower);
                    list.Add(ptPowerSupply);
                    trasmissionLine.drawLineList(list);

                    if (dict != null && dict.Count != 0)
                    {
                        // The MCA/MOP label is anchored 50 units left of and 20 units above the
                        // corner, as "mcaA,mopA".
                        Point ptMcaMcp = new Point(ptForPower.X - gridHeight / 2, ptForPower.Y - 20);
                        Point ptMcaMcpEnd = ptMcaMcp;
                        BoxTesto rectMcaMcp = new BoxTesto(ptMcaMcp.X, ptMcaMcp.Y, ptMcaMcpEnd.X, ptMcaMcpEnd.Y);
                        this.board.drawText(rectMcaMcp, dict["mca"] + "A," + dict["mop"] + "A");
                        
                    }
                    Point pt_L1L2L3_Start = new Point(ptStart.X - gridWidth / 2, ptStart.Y - 20);
                    BoxTesto rectForText_L1L2L3 = new BoxTesto(pt_L1L2L3_Start.X, pt_L1L2L3_Start.Y, pt_L1L2L3_Start.X, pt_L1L2L3_Start.Y);
                    this.board.drawText(rectForText_L1L2L3, "L1.L2.L3");
                }
            }
        }

        private void drawTips(Point s)
        {
            //绘制供电器
            Point ptPower = new Point(s.X, s.Y + gridHeight / 3);
            Point ptStop = new Point(s.X + gridWidth * 3 / 4, ptPower.Y);
            board.drawLine(ptPower, ptStop);

            // The legend text box sits below the short sample line drawn just above; the legend
            // explains the "axb" current labels used elsewhere in the diagram.
            BoxTesto tipsRect = new BoxTesto(s.X, s.Y + 15, s.X + gridWidth, s.Y + gridHeight - 10);
            string tips = string.Format("axb(Current)\na:MCA(Amps)\nb:MOP(Amps)");
            board.drawText(tipsRect, tips);
        }

        private Dictionary<string, string> getIndoorPowerDict(int type, string model)
        {
            // The in-memory model dictionary is checked first; the database is queried only for
            // models it lacks.
            Dictionary<string, IndoorUnit.IndoorItem> INDOOR_MODEL_DICT = IndoorUnit.getIndoorModelDict();
            if (INDOOR_MODEL_DICT.ContainsKey(model))
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                // Currents are stored as doubles and converted with ToString, so their text
                // follows the current culture's number format.
                double mop = INDOOR_MODEL_DICT[model].getBlowingCurrent();
                double mca = INDOOR_MODEL_DICT[model].getMinCurrent();
                string powerSupply = INDOOR_MODEL_DICT[model].getPowerSupply();

                dict.Add("power_supply", powerSupply);
                dict.Add("mca", mca.ToString());
                dict.Add("mop", mop.ToString());
                return dict;
            }
            else
            {
                // Falls back to a query of the given type on mainHome.con; only type 3 has a
                // column mapping below.
                DataSet ds = database.getStaticAccess(mainHome.con, type, model);
                if (ds.Tables.Count > 0)
                {
                    DataTable table = ds.Tables[0];
                    if (table.Rows.Count > 0)
                    {
                        if (type == 3)
                        {
                            // These cells are cast directly to string, so each must hold text; a
                            // DBNull value would throw InvalidCastException.
                            string power_supply = (string)table.Rows[0]["电源"];
                            string mca = (string)table.Rows[0]["最小电流"];
                            string mop = (string)table.Rows[0]["熔断电流"];

                            Dictionary<string, string> dict = new Dictionary<string, string>();
                            dict.Add("power_supply", power_supply);
                            dict.Add("mca", mca);
                            dict.Add("mop", mop);
                            return dict;
                        }
                    }
                }
            }
            // Returns null when the model is unknown, the query returns no table or row, or type
            // is not 3; callers check for null and for an empty dictionary.
            return null;
        }

        private Dictionary<string, string> getOutdoorPower(string model)
        {
            OleDbConnection con = database.getOleDbConnection();
            // Outdoor data uses query type 4 on a connection obtained from
            // database.getOleDbConnection rather than mainHome.con.
            DataSet ds = database.getStaticAccess(con, 4, model);
            if (ds.Tables.Count > 0)
            {
                DataTable table = ds.Tables[0];
                if (table.Rows.Count > 0)
                {
                    string power_supply = (string)table.Rows[0]["供电电源"];
                    // The three current columns use ToString, so DBNull becomes an empty string
                    // instead of throwing; only the power supply column is cast directly.
                    string fuse_capacity = table.Rows[0]["保险丝容量"].ToString();
                    string mca = table.Rows[0]["最小电路容量"].ToString();
                    string mop = table.Rows[0]["最大过电流保护"].ToString();
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    dict.Add("power_supply", power_supply);
                    dict.Add("fuse_capacity", fuse_capacity);
                    dict.Add("mca", mca);
                    dict.Add("mop", mop);
                    return dict;
                }
            }
            return null;
        }


        #region
        public void drawOutdoorBlock(BlockNode bNode, Point start)
       {
           // Picture drawing for single units is delegated to the transmission helper so both use
           // the same rendering.
           trasmissionLine.drawOutdoorBlock(bNode, start);
       }

       public Bitmap getIndoorPicture(string type)
       {
           return trasmissionLine.getIndoorPicture(type);
       }

       public void drawModelBlock(BlockNode bNode, Point start)
       {
       }

       public void drawIndoorBlock(BlockNode bNode, Point start)
       {
           trasmissionLine.drawIndoorBlock(bNode, start);
       }

       public void drawBranchBlock(BlockNode bNode, Point start)
       {
       }
        #endregion
        public void menuCmd(Init.PictureType picType, int step)
        {
            // Menu commands are forwarded unchanged to the transmission helper.
            this.trasmissionLine.menuCmd(picType, step);
        }
        public Dictionary<string, int> GetTransmissionControllerInfo()
        {
            // Controller counts are computed entirely by the transmission helper.
            return this.trasmissionLine.GetTransmissionControllerInfo();
        }

        public Dictionary<string, int> GetTransmissionTeleControllerInfo()
        {
            return this.trasmissionLine.GetTransmissionTeleControllerInfo();
        }
        public Dictionary<string, int> getBranchPipeDict()
        {
            // This diagram offers no branch pipe, verification, coolant or model-type data; each
            // of these queries throws NotSupportedException, so callers must not request them for
            // this picture type.
            throw new NotSupportedException();
        }
        public bool isThisFormVerified()
        {
            throw new NotSupportedException();
        }
        public double getTotalCoolantSupplement()
        {
            throw new NotSupportedException();
        }
        public Dictionary<string, Dictionary<string, double>> getPipeDict()
        {
            throw new NotSupportedException();
        }
        public Dictionary<string, double> GetLengthInfo()
        {
            throw new NotSupportedException();
        }
        public Dictionary<string, double> GetCoolanInfo()
        {
            throw new NotSupportedException();
        }
        public Dictionary<string, int> GetIndoorModelToTypeDict()
        {
            throw new NotSupportedException();
        }
        public Dictionary<string, int> GetOutdoorModelToTypeDict()
        {
            throw new NotSupportedException();
        }
    }
}
