/*
 * Draws a low-temperature power wiring diagram onto a vectShapes board from a grid of BlockNode
 * cells. reDraw clears the board and swaps in a new node table. drawAirconditionerPowerNet then
 * sorts the nodes into outdoor and indoor lists and calls drawBlock for every cell of a
 * rows-by-four layout. Column 0 holds the outdoor units and a supply box, column 2 the indoor
 * units, and column 3 each indoor unit's supply line and ratings. Ratings come from the IndoorUnit
 * model dictionary or from database.getStaticAccess queries. The remaining drawPicture members
 * either delegate to a LowTempTransmission instance or throw NotSupportedException.
 */
using fennoVex.ADO;
using fennoVex.Properties;
using Ionic.Zip;
using log4net;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WindowsApplication1;
using WindowsApplication1.util;
	
	
using Color = System.Drawing.Color;
using HYPoint = System.Drawing.Point;
using Font = System.Drawing.Font;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;
using Pen = System.Drawing.Pen;
using Rectangle = System.Drawing.Rectangle;
using Brush = System.Drawing.Brush;
using SolidBrush = System.Drawing.SolidBrush;
using Image = System.Drawing.Image;
using Bitmap = System.Drawing.Bitmap;
using CheckBox = System.Windows.Forms.CheckBox;


namespace fennoVex.drawPicture
{
    class LowTempPower : drawPicture
    {
        OleDbConnection con;
        vectShapes board;
        Shapes shapes;

        /// <summary>
        /// Size in pixels of one layout cell; every coordinate in drawBlock, drawTips and
        /// drawOutdoorBlock is a multiple or fraction of these two values.
        /// </summary>
        private int gridWidth = 100;
        private int gridHeight = 100;

        /// <summary>
        /// Shares the same board and initial node table; it draws the indoor blocks and every
        /// polyline.
        /// </summary>
        private LowTempTransmission trasmissionLine;

        private BlockNode[,] blockNodeTable;

        /// <summary>
        /// Rebuilt on each draw by initIndoorAndOutdoor; the list index is the layout row the node
        /// is drawn in.
        /// </summary>
        private List<BlockNode> INDOOR_LIST = new List<BlockNode> ();
        private List<BlockNode> OUTDOOR_LIST = new List<BlockNode>();
        /// <summary>
        /// Set by drawOutdoorBlock to the number of models in the outdoor combination from its most
        /// recent call.
        /// </summary>
        private int CombinedOutdoorCount = 0;

        public LowTempPower(vectShapes board, BlockNode[,] blockNodeTable, int projectId)
        {
            // The connection opened here is used for the outdoor queries, while getIndoorPowerDict
            // queries through mainHome.con instead.
            this.con = database.getOleDbConnection();
            this.board = board;
            this.shapes = board.getShapes();
            this.blockNodeTable = blockNodeTable;
            // reDraw later replaces only this class's blockNodeTable field; the transmission
            // object is not handed the new table here.
            this.trasmissionLine = new LowTempTransmission(board, this.blockNodeTable, projectId);
        }
        private void initIndoorAndOutdoor()
        {
            // Clearing first keeps repeated draws from appending the same nodes twice.
            OUTDOOR_LIST.Clear();
            INDOOR_LIST.Clear();
            int rowSize = blockNodeTable.GetLength(0);
            int colSize = blockNodeTable.GetLength(1);
            // Row-major scan, so each list keeps the table's top-to-bottom, left-to-right order;
            // cells of any other type are ignored.
            for (int row = 0; row < rowSize; row++)
            {
                for (int col = 0; col < colSize; col++)
                {
                    BlockNode bNode = blockNodeTable[row, col];
                    if (bNode.type == NodeType.Outdoor)
                    {
                        OUTDOOR_LIST.Add(bNode);
                    }
                    if (bNode.type == NodeType.Indoor)
                    {
                        INDOOR_LIST.Add(bNode);
                    }
                }
            }
        }
        /// <summary>
        /// 重新绘制图板,删除绘图板里面的所有图形，重新绘图
        /// </summary>
        public void reDraw(BlockNode[,] newBlockNodeTable, bool verify)
        {
            // Shapes are removed before drawing so the new diagram does not overlap the old one,
            // and board.redraw runs last to display the result.
            board.getShapes().removeAllObject();
            this.blockNodeTable = newBlockNodeTable;
            this.drawAirconditionerPowerNet(0, 0);
            board.redraw(true);
        }
        /// <summary>
        /// 绘制低温电源
        /// </summary>
        public void drawAirconditionerPowerNet(int startX, int startY)
        {
            // With no table the lists keep whatever the previous draw left in them.
            if (blockNodeTable != null)
            {
                this.initIndoorAndOutdoor();
            }
            // One extra row beyond the outdoor units is needed for the supply box drawn at row
            // OUTDOOR_LIST.Count. For example, 2 outdoor and 5 indoor units give 5 rows, while 2
            // outdoor and 1 indoor give 3, so row 2 still hosts the supply box.
            int row = Math.Max(OUTDOOR_LIST.Count + 1, INDOOR_LIST.Count);
            int col = 4;
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    drawBlock(i, j, startX, startY);
                }
            }
        }
        private void drawBlock(int row, int col, int startX, int startY)
        {
            // Column 0 draws the outdoor side, column 1 is left blank as spacing, and columns 2
            // and 3 draw the indoor side; the indoor block is placed one column further right, at
            // (col + 1) * gridWidth.
            if (col == 0)
            {
                Point s = new Point(startX + col * gridWidth, startY + row * gridHeight);
                Point d = new Point(s.X + gridWidth + 10, s.Y + gridHeight);
                if (row < OUTDOOR_LIST.Count)
                {
                    drawOutdoorBlock(OUTDOOR_LIST[row], s);
                }
                else if (row == OUTDOOR_LIST.Count)
                {
                    // The supply box is 10 pixels wider than a cell: with start (0,0) at row 2, s
                    // is (0,200) and d is (110,300). The feed line then runs 75 pixels right from
                    // d to p1 and rises 50 pixels to p2.
                    board.drawRectangle(s, d);
                    Point tempD = d;
                    Point p1 = new Point(tempD.X +  3 * gridWidth / 4 , tempD.Y);
                    Point p2 = new Point(p1.X, tempD.Y - gridHeight / 2);

                    List<Point> point1 = new List<Point>();
                    point1.Add(tempD);
                    point1.Add(p1);
                    point1.Add(p2);
                    this.trasmissionLine.drawLineList(point1);
                    // This row is reached only after all outdoor units, so the last outdoor unit
                    // supplies the ratings; with no outdoor unit none are drawn.
                    Dictionary<string, string> outdoorPower = null;
                    if (row > 0)
                    {
                        BlockNode bNode = OUTDOOR_LIST[row - 1];
                        // The model is the text of the first space-separated word that follows its
                        // first '-'. For example, "X-AB 12" becomes "X-AB" and then "AB". With no
                        // '-', IndexOf returns -1 and the whole word is kept.
                        string nodeInfo = bNode.getNodeName().Split(new Char[] { ' ' })[0];
                        string model = nodeInfo.Substring(nodeInfo.IndexOf("-") + 1, nodeInfo.Length - nodeInfo.IndexOf("-") - 1);
                        outdoorPower = getOutdoorPower(model);
                    }
                    if (outdoorPower != null && outdoorPower.Count != 0)
                    {
                        string outPowerStr = outdoorPower["power_supply"];
                        string mca = outdoorPower["mca"];
                        string mop = outdoorPower["mop"];
                        Point ptPowerSupply = new Point(s.X + 2, s.Y + gridHeight / 2);
                        Point ptPowerSupplyEnd = new Point(ptPowerSupply.X + gridHeight, ptPowerSupply.Y + 20);
                        board.drawText(ptPowerSupply, ptPowerSupplyEnd, outPowerStr);
                        // The MCA/MOP label is drawn only when both values are non-empty, for
                        // example "10" and "16" give "10A,16A".
                        if (mca != "" && mop != "")
                        {
                            Point ptMcaMcp = new Point(p1.X - 50, p1.Y - 20);
                            Point ptMcaMcpEnd = new Point(p1.X, p1.Y);
                            board.drawText(ptMcaMcp, ptMcaMcpEnd, mca + "A," + mop + "A");
                        }
                    }

                    // The legend sits directly below the supply box, starting at its left edge and
                    // bottom.
                    this.drawTips(new Point(s.X, d.Y));

                    Point p = new Point(tempD.X - gridWidth / 2, tempD.Y - 20);
                    BoxTesto text2 = new BoxTesto(p.X, p.Y, p.X, p.Y);
                    board.drawText(text2, "L1.L2.L3");
                }
            }
            else if (col == 1)
            {
                return;
            }
            else if (col == 2)
            {
                if (row < INDOOR_LIST.Count)
                {
                    // Cell x is 3 * gridWidth, so indoor blocks start 300 pixels to the right of
                    // startX.
                    Point s = new Point(startX + (col + 1) * gridWidth, startY + row * gridHeight);
                    this.trasmissionLine.drawIndoorBlock(INDOOR_LIST[row], s);
                }
            }
            else if (col == 3)
            {
                if (row < INDOOR_LIST.Count)
                {
                    BlockNode bNode = INDOOR_LIST[row];
                    string nodeInfo = bNode.getNodeName();
                    // Unlike the outdoor case, the full node name is used, with no split on
                    // spaces, before taking the text after the first '-'.
                    string model = nodeInfo.Substring(nodeInfo.IndexOf("-") + 1, nodeInfo.Length - nodeInfo.IndexOf("-") - 1);
                    // p1 lies on the bottom edge of the indoor row: x is startX + 460 and y is
                    // startY + (row + 1) * 100, with p2 200 pixels to its right.
                    Point p1 = new Point(startX + (col + 1) * gridWidth + gridWidth / 2 + 10, startY + (row + 1) * gridHeight);
                    Point p2 = new Point(p1.X + 2 * gridWidth, p1.Y);
                    Point p3;
                    // Type 3 is the only query type getIndoorPowerDict turns into a dictionary.
                    Dictionary<string, string> powerDict = getIndoorPowerDict(3, model);
                    // Row 0 rises only half a cell and carries the power supply text. Every later
                    // row rises a full cell, so its p3 meets the previous row's p2 and the
                    // vertical segments join into one continuous bus; row 1's p3 is at startY +
                    // 100, the same as row 0's p2.
                    if (row == 0)
                    {
                        p3 = new Point(p2.X, p2.Y - gridHeight / 2);
                        if (powerDict != null && powerDict.Count != 0)
                        {
                            Point ptPowerSupply = new Point(p1.X + gridWidth - 10, p3.Y + 5);
                            Point ptPowerSupplyEnd = new Point(p2.X, ptPowerSupply.Y + 20);
                            board.drawText(ptPowerSupply, ptPowerSupplyEnd, powerDict["power_supply"]);
                        }
                    }
                    else
                    {
                        p3 = new Point(p2.X, p2.Y - gridHeight);
                    }
                    List<Point> point1 = new List<Point>();
                    point1.Add(p1);
                    point1.Add(p2);
                    point1.Add(p3);
                    this.trasmissionLine.drawLineList(point1);
                    if (powerDict != null && powerDict.Count != 0)
                    {
                        // Start and end are the same point, so the label box has zero size and is
                        // anchored half a cell left of p2 and 20 pixels above it.
                        Point ptMcaMcp = new Point(p2.X - (gridHeight / 2), p2.Y - 20);
                        Point ptMcaMcpEnd = new Point(ptMcaMcp.X, ptMcaMcp.Y);
                        BoxTesto text = new BoxTesto(ptMcaMcp.X, ptMcaMcp.Y, ptMcaMcpEnd.X, ptMcaMcpEnd.Y);
                        board.drawText(text, powerDict["mca"] + "A," + powerDict["mop"] + "A");
                    }
                    Point p = new Point(p1.X - gridWidth / 2, p1.Y - 20);
                    BoxTesto text2 = new BoxTesto(p.X, p.Y, p.X, p.Y);
                    board.drawText(text2, "L1.L2.L3");
                }
            }

        }

        private void drawTips(Point s)
        {
            // Draws a 75-pixel rule one third of a cell below s, with the MCA/MOP legend text box
            // starting 15 pixels below s.
            Point tips_lineHor = new Point(s.X, s.Y +  gridHeight / 3);
            Point tips_lineEndHor = new Point(s.X + gridWidth * 3 / 4, tips_lineHor.Y);
            board.drawLine(tips_lineHor, tips_lineEndHor);
            BoxTesto text1 = new BoxTesto(s.X, s.Y + 15, s.X + gridWidth, s.Y + gridHeight - 10);
            string tips = "axb(Current)" + "\na:MCA(Amps)\nb:MOP(Amps)";
            board.drawText(text1, tips);
        }
        /// <summary>
        /// 若内机列表中不存在该机型，查询导入数据库的内机电源，返回电源的容量
        /// </summary>
        private Dictionary<string, string> getIndoorPowerDict(int type, string model)
        {
            // Models in the loaded indoor dictionary take priority. Only when the model is absent
            // does the method fall back to a database query.
            Dictionary<string, IndoorUnit.IndoorItem> indoorDict = IndoorUnit.getIndoorModelDict();
            if (indoorDict.ContainsKey(model))
            {
                Dictionary<string, string> Pdict = new Dictionary<string, string>();
                // The mca value is taken from getMinCurrent and the mop value from
                // getBlowingCurrent; both are turned into strings by concatenation.
                double minCurrent = indoorDict[model].getBlowingCurrent();
                double maxCurrent = indoorDict[model].getMinCurrent();
                string powerSupply = indoorDict[model].getPowerSupply();
                Pdict.Add("power_supply", powerSupply);
                Pdict.Add("mca", maxCurrent+"");
                Pdict.Add("mop", minCurrent+"");
                return Pdict;
            }
            else
            {
                // Returns null when the query yields no table, no rows, or a type other than 3, so
                // callers check for null and for an empty dictionary.
                DataSet ds = database.getStaticAccess(mainHome.con, type, model);
                if (ds.Tables.Count > 0)
                {
                    DataTable indoorPowner = ds.Tables[0];
                    if (indoorPowner.Rows.Count > 0)
                    {
                        if (type == 3)
                        {
                            string power_supply = (string)indoorPowner.Rows[0]["电源"];
                            string mca = (string)indoorPowner.Rows[0]["最小电流"];
                            string mop = (string)indoorPowner.Rows[0]["熔断电流"];
                            Dictionary<string, string> powerDict = new Dictionary<string, string>();
                            powerDict.Add("power_supply",power_supply);
                            powerDict.Add("mca",mca);
                            powerDict.Add("mop", mop);
                            return powerDict;
                        }
                    }
                }
                return null;
            }
        }
        private Dictionary<string, string> getOutdoorPower(string model)
        {
            // Query type 4 reads the outdoor table; only the first matching row is used. The power
            // supply column is cast to string, while the others go through ToString. The
            // fuse_capacity entry is filled here but drawBlock reads only power_supply, mca and
            // mop.
            DataSet ds = database.getStaticAccess(con, 4, model);
            if (ds.Tables.Count > 0)
            {
                DataTable outdoorPower = ds.Tables[0];
                if (outdoorPower.Rows.Count > 0)
                {
                    string power_supply1 = (string)outdoorPower.Rows[0]["供电电源"];
                    string fuse_capacity1 = outdoorPower.Rows[0]["保险丝容量"].ToString();
                    string mca1 = outdoorPower.Rows[0]["最小电路容量"].ToString();
                    string mop1 = outdoorPower.Rows[0]["最大过电流保护"].ToString();
                    Dictionary<string, string> powerDict = new Dictionary<string, string>();
                    powerDict.Add("power_supply",power_supply1);
                    powerDict.Add("fuse_capacity",fuse_capacity1);
                    powerDict.Add("mca",mca1);
                    powerDict.Add("mop",mop1);
                    return powerDict;
                }
            }
            return null;
        }
        public void drawOutdoorBlock(BlockNode bNode, Point start)
        {
            // The combination is always derived from the first outdoor node, not from bNode.
            // bNode.pos.row then selects which model of that combination is drawn.
            string nodeName = OUTDOOR_LIST[0].getNodeName();
            string info = "";
            string model = LowTempPipeLine.getNodeModel(nodeName);
            string combination = LowTempPipeLine.getOutdoorCombination(model);
            // A trailing '+' is ensured so Split always produces one trailing empty entry. For
            // example, "A+B" becomes "A+B+", which splits to ["A","B",""], giving a count of 2.
            // Both "A" and "B" are drawable.
            if (!combination.EndsWith("+"))
            {
                combination += "+";
            }
            string[] modelList = combination.Split(new char[] { '+' });
            CombinedOutdoorCount = modelList.Length - 1;
            for (int i = 0; i < modelList.Length - 1; i++)
            {
                if (bNode.pos.row != i)
                {
                    continue;
                }
                Bitmap outdoorImg = Resources.rehuishou;
                Point s1 = new Point(start.X, start.Y);
                // The image box uses gridHeight for both sides, while the model caption above it
                // spans gridWidth and is 20 pixels tall.
                Point p1 = new Point(start.X + gridHeight, start.Y + gridHeight);
                this.board.drawImgBox(s1, p1, NodeType.Outdoor, bNode.pos, info, modelList[i], outdoorImg);
                RichTextBox rich = new RichTextBox();
                rich.Text = modelList[i];
                BoxTesto text = new BoxTesto(start.X, start.Y, start.X + gridWidth, start.Y + 20, bNode.pos, NodeType.Outdoor);
                board.getShapes().addTextBox(text, rich, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);
            }
        }
        /// <summary>
        /// 得到室外机的组合方式
        /// </summary>
        public string getOutdoorCombination(string model)
        {
            string combination = model;
            // Models containing any of these four substrings are treated as single units and
            // returned unchanged without a query. Otherwise the 组合方式 column of the first type-4
            // row is used, and the model itself is returned when no row is found.
            if (model.Contains("36") || model.Contains("48") || model.Contains("72") || model.Contains("96"))
            {
                return model;
            }
            else
            {
                DataSet ds = database.getStaticAccess(con, 4, model);
                if (ds.Tables.Count > 0)
                {
                    DataTable outdoorPower = ds.Tables[0];
                    if (outdoorPower.Rows.Count > 0)
                    {
                        combination = (string)outdoorPower.Rows[0]["组合方式"];
                    }
                }
                return combination;
            }
        }
        /// <summary>
        /// 返回类型为type的Bitmap
        /// </summary>
        public Bitmap getIndoorPicture(string type)
        {
            // The next several members only forward to the LowTempTransmission instance, so indoor
            // pictures, menu commands and controller counts all come from that object.
            return this.trasmissionLine.getIndoorPicture(type);
        }

        /// <summary>
        /// 绘制系统模块
        /// </summary>
        public void drawModelBlock(BlockNode bNode, Point start)
        { }
        public void drawIndoorBlock(BlockNode bNode, Point start)
        {
            this.trasmissionLine.drawIndoorBlock(bNode, start);
        }
        public void drawBranchBlock(BlockNode bNode, Point start)
        { }
        public void menuCmd(Init.PictureType picType, int step)
        {
            this.trasmissionLine.menuCmd(picType, step);
        }
        public Dictionary<string, int> GetTransmissionControllerInfo()
        {
            return this.trasmissionLine.GetTransmissionControllerInfo();
        }

        public Dictionary<string, int> GetTransmissionTeleControllerInfo()
        {
            return this.trasmissionLine.GetTransmissionTeleControllerInfo();
        }
        /// <summary>
        /// This member and every one after it throw NotSupportedException, so callers must not
        /// request pipe, coolant, length, verification or model-type data from this diagram.
        /// </summary>
        public Dictionary<string, int> getBranchPipeDict()
        {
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
