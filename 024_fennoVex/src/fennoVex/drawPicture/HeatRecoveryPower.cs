/*
 * Draws a heat-recovery power-wiring diagram onto a vector board. Outdoor units are stacked in
 * column 0 with a power-supply block below them, and indoor units and their power feeds sit in
 * columns 2 and 3. reDraw clears the board's shapes, swaps in a new node grid and calls
 * drawAirconditionerPowerNet, which sorts the grid's nodes into outdoor and indoor lists and then
 * sends every cell of a rows-by-4 layout through drawBlock. Electrical ratings come from the
 * indoor model dictionary or from database lookups, and polylines and indoor blocks are handed to
 * the HeatRecoveryTransmission helper built in the constructor. Several drawPicture members are
 * forwarded to that helper, and others throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsApplication1;
using WindowsApplication1.util;

namespace fennoVex.drawPicture
{
    internal class HeatRecoveryPower : drawPicture
    {
        private vectShapes_heatrecovery board;
        private Shapes shapes;
        private HeatRecoveryTransmission trasmissionLine;

        /// <summary>
        /// Node grid that is scanned for outdoor and indoor units; reDraw replaces it before each
        /// drawing.
        /// </summary>
        private BlockNode[,] blockNodeTable;
        /// <summary>
        /// Size in pixels of one layout cell; every block, line and label position below is derived
        /// from these two values.
        /// </summary>
        private int gridWidth = 100;
        private int gridHeight = 100;

        /// <summary>
        /// Filled by initIndoorAndOutdoor in row-major scan order, and a node's index in its list
        /// is the drawing row it is placed on.
        /// </summary>
        private List<BlockNode> INDOOR_LIST = new List<BlockNode>();
        private List<BlockNode> OUTDOOR_LIST = new List<BlockNode>();

        public HeatRecoveryPower(vectShapes_heatrecovery board, BlockNode[,] blockNodeTable, int projectId)
        {
            this.board = board;
            shapes = board.getShapes();
            this.blockNodeTable = blockNodeTable;

            // The helper gets the same board and table, and it draws the polylines and indoor
            // blocks requested by drawBlock.
            trasmissionLine = new HeatRecoveryTransmission(board, this.blockNodeTable, projectId);
        }

        /// <summary>
        /// Rebuilds both lists by scanning the table row by row, so a node at [0,2] comes before
        /// one at [1,0]. The lists are cleared first because they persist between redraws and would
        /// otherwise gain duplicates. Every cell must be non-null, since node.type is read without
        /// a check, and nodes of other types are ignored.
        /// </summary>
        private void initIndoorAndOutdoor()
        {
            OUTDOOR_LIST.Clear();
            INDOOR_LIST.Clear();
            int row = blockNodeTable.GetLength(0);
            int col = blockNodeTable.GetLength(1);

            for (int i = 0; i < row; i++)
                for (int j = 0; j < col; j++)
                {
                    BlockNode node = blockNodeTable[i, j];
                    if (node.type == NodeType.Outdoor)
                    {
                        OUTDOOR_LIST.Add(node);
                    }
                    else if (node.type == NodeType.Indoor)
                    {
                        INDOOR_LIST.Add(node);
                    }
                }
        }

        public void reDraw(BlockNode[,] newBlockNodeTable, bool verify)
        {
            // Removing all shapes first keeps repeated redraws from stacking copies of the diagram
            // on the board.
            board.getShapes().removeAllObject();
            blockNodeTable = newBlockNodeTable;

            // The diagram is always laid out from the board origin.
            drawAirconditionerPowerNet(0, 0);

            board.redraw(true);
        }

        /// <summary>
        /// When blockNodeTable is null, the lists keep whatever they held from the previous call.
        /// </summary>
        public void drawAirconditionerPowerNet(int startX, int startY)
        {
            if (blockNodeTable != null)
            {
                initIndoorAndOutdoor();
            }
            // One extra outdoor row holds the power block under the last outdoor unit. For
            // example, 2 outdoor and 5 indoor units give max(3, 5) = 5 rows, and 3 outdoor and 1
            // indoor give 4 rows.
            int rows = Math.Max(OUTDOOR_LIST.Count + 1, INDOOR_LIST.Count);
            int cols = 4;

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    drawBlock(i, j, startX, startY);
                }
            }
        }

        /// <summary>
        /// Places one cell by its column. Column 0 holds outdoor units and their power block,
        /// column 1 stays empty as a gap, column 2 holds indoor units and column 3 holds indoor
        /// power lines.
        /// </summary>
        private void drawBlock(int row, int col, int startX, int startY)
        {
            if (col == 0)
            {
                Point block_start = new Point(startX + col * gridWidth, startY + row * gridHeight);
                // The block reaches 10 px past the cell width. For row 2 with origin 0, it runs
                // from (0,200) to (110,300).
                Point block_end = new Point(block_start.X + gridWidth + 10, block_start.Y + gridHeight);
                if (row < OUTDOOR_LIST.Count)
                { //OUTDOOR BLOCK
                    drawOutdoorBlock(OUTDOOR_LIST[row], block_start);
                }
                else if (row == OUTDOOR_LIST.Count && OUTDOOR_LIST.Count > 0)
                { //OUTDOOR POWER BLOCK
                    board.drawRectangle(block_start, block_end);
                    //Bypass Transmission Line
                    Point pw_start = block_end;
                    // The line runs right from the block's bottom-right corner by 3/4 of a cell,
                    // then up half a cell. From (110,300) that gives pw_end (185,300) and pw_mid
                    // (185,250), passed in the order start, end, mid.
                    Point pw_end = new Point(pw_start.X + 3 * gridWidth / 4, pw_start.Y);
                    Point pw_mid = new Point(pw_end.X, pw_start.Y - gridHeight / 2);

                    List<Point> transmissionLinePoints = new List<Point>();
                    transmissionLinePoints.Add(pw_start);
                    transmissionLinePoints.Add(pw_end);
                    transmissionLinePoints.Add(pw_mid);
                    trasmissionLine.drawLineList(transmissionLinePoints);

                    //Find outdoor power according to the model.
                    BlockNode outdoorNode = OUTDOOR_LIST[row - 1];
                    string name = outdoorNode.getNodeName().Split(' ')[0];
                    // Keeps the first space-separated word and takes the text after its first
                    // hyphen. "AB-123 x" yields "123", and with no hyphen IndexOf gives -1, so the
                    // whole word is kept.
                    string outdoorModel = name.Substring(name.IndexOf("-") + 1, name.Length - name.IndexOf("-") - 1);
                    Dictionary<string, string> outdoorPower = getOutdoorPower(outdoorModel);
                    if (outdoorPower != null && outdoorPower.Count != 0)
                    {
                        // getOutdoorPower adds all of the keys read here whenever it returns a
                        // dictionary.
                        string powerSupply = outdoorPower["power_supply"];
                        string mca = outdoorPower["mca"];
                        string mop = outdoorPower["mop"];

                        //Text box of power supply information.
                        Point txt_power_name_start = new Point(block_start.X + 2, block_start.Y + gridHeight / 2);
                        Point txt_power_name_end = new Point(txt_power_name_start.X + gridHeight, txt_power_name_start.Y + 20);

                        board.drawText(txt_power_name_start, txt_power_name_end, powerSupply);

                        //Text box of power current information
                        Point txt_power_current_start = new Point(pw_end.X - 50, pw_end.Y - 20);
                        Point txt_power_current_end = pw_end;

                        board.drawText(txt_power_current_start, txt_power_current_end, mca + "A," + mop + "A");
                    }

                    //tips info
                    drawTips(new Point(block_start.X, block_end.Y));

                    //Text box of power input.
                    Point txt_power_input_start = new Point(pw_start.X - gridWidth / 2, pw_start.Y - 20);
                    // A zero-size box anchored half a cell left of and 20 px above the line start
                    // labels the three-phase input.
                    BoxTesto boxText = new BoxTesto(txt_power_input_start.X, txt_power_input_start.Y, txt_power_input_start.X, txt_power_input_start.Y);
                    board.drawText(boxText, "L1.L2.L3");
                }
            }
            else if (col == 1)
            {
                return;
            }
            else if (col == 2)
            {
                if (row < INDOOR_LIST.Count)
                { //INDOOR BLOCK
                    // Indoor blocks use (col + 1) as their offset, so for col 2 they start at x =
                    // 300, leaving column 1 as empty space.
                    Point block_start = new Point(startX + (col + 1) * gridWidth, startY + row * gridHeight);
                    trasmissionLine.drawIndoorBlock(INDOOR_LIST[row], block_start);
                }
            }
            else if (col == 3)
            {
                if (row < INDOOR_LIST.Count)
                { //INDOOR POWER BLOCK
                    BlockNode indoorNode = INDOOR_LIST[row];
                    string indoorName = indoorNode.getNodeName();
                    // Unlike the outdoor case, the full node name is used here with no split on
                    // spaces before taking the text after the first hyphen.
                    string indoorModel = indoorName.Substring(indoorName.IndexOf("-") + 1, indoorName.Length - indoorName.IndexOf("-") - 1);

                    // With origin 0, row 0 gives start (460,100) and end (660,100), and row 1
                    // gives (460,200) and (660,200).
                    Point pw_end_start = new Point(startX + (col + 1) * gridWidth + gridWidth / 2 + 10, startY + (row + 1) * gridHeight);
                    Point pw_end_end = new Point(pw_end_start.X + 2 * gridWidth, pw_end_start.Y);

                    Point pw_end_mid;
                    // Type 3 selects the indoor branch of the database lookup when the model is
                    // not in the in-memory dictionary.
                    Dictionary<string, string> indoorPower = getIndoorPowerDict(3, indoorModel);
                    if (row == 0)
                    {
                        // The first row rises only half a cell, to y = 50 for row 0. Later rows
                        // rise a full cell, so row 1's riser reaches y = 100, where row 0's line
                        // ends, and the risers join into one vertical feed.
                        pw_end_mid = new Point(pw_end_end.X, pw_end_end.Y - gridHeight / 2);
                        //Text box of power supply information.
                        if (indoorPower != null && indoorPower.Count != 0) {
                            Point txt_power_name_start = new Point(pw_end_start.X + gridWidth - 10, pw_end_mid.Y + 5);
                            Point txt_power_name_end = new Point(pw_end_end.X, txt_power_name_start.Y + 20);

                            board.drawText(txt_power_name_start, txt_power_name_end, indoorPower["power_supply"]);
                        }
                    }
                    else
                    {
                        pw_end_mid = new Point(pw_end_end.X, pw_end_end.Y - gridHeight);
                    }

                    List<Point> indoor_power_line = new List<Point>();
                    indoor_power_line.Add(pw_end_start);
                    indoor_power_line.Add(pw_end_end);
                    indoor_power_line.Add(pw_end_mid);
                    //Bypass Transmission Line
                    trasmissionLine.drawLineList(indoor_power_line);

                    if (indoorPower != null && indoorPower.Count != 0)
                    {
                        //Text box of power current information
                        Point txt_power_current_start = new Point(pw_end_end.X - gridHeight / 2, pw_end_end.Y - 20);
                        Point txt_power_current_end = txt_power_current_start;
                        BoxTesto boxText = new BoxTesto(txt_power_current_start.X, txt_power_current_start.Y, txt_power_current_end.X, txt_power_current_end.Y);
                        board.drawText(boxText, indoorPower["mca"] + "A," + indoorPower["mop"] + "A");
                    }

                    //Text box of power input.
                    Point txt_power_input_start = new Point(pw_end_start.X - gridWidth / 2, pw_end_start.Y - 20);
                    BoxTesto boxText_input = new BoxTesto(txt_power_input_start.X, txt_power_input_start.Y, txt_power_input_start.X, txt_power_input_start.Y);
                    board.drawText(boxText_input, "L1.L2.L3");
                }
            }
        }

        /// <summary>
        /// Draws the legend for the "a,b" current labels. A rule 3/4 of a cell long runs a third of
        /// a cell below s, and the text box spans from 15 px below s to 10 px above the bottom of
        /// the cell.
        /// </summary>
        private void drawTips(Point s)
        {

            Point tips_lineHor = new Point(s.X, s.Y + (gridHeight / 3));
            Point tips_lineEndHor = new Point(s.X + gridWidth * 3 / 4, tips_lineHor.Y);
            board.drawLine(tips_lineHor, tips_lineEndHor);

            BoxTesto tipsBoxText = new BoxTesto(
                s.X,
                s.Y + 15,
                s.X + gridWidth,
                s.Y + gridHeight - 10
                );
            string tipsInfo = "axb(Current)\na:MCA(Amps)\nb:MOP(Amps)";

            board.drawText(tipsBoxText, tipsInfo);
        }

        /// <summary>
        /// Looks up the in-memory indoor model dictionary first and fills "mop" from the blowing
        /// current. Otherwise it queries the database by type and model, and only type 3 yields a
        /// result. It returns null when nothing is found, and callers check for null or empty
        /// before reading keys.
        /// </summary>
        private Dictionary<string, string> getIndoorPowerDict(int type, string model) {
            Dictionary<string, IndoorUnit.IndoorItem> indoorModelDict = IndoorUnit.getIndoorModelDict();
            if (indoorModelDict.ContainsKey(model))
            {
                Dictionary<string, string> indoorPower = new Dictionary<string, string>();
                double blowCurrent = indoorModelDict[model].getBlowingCurrent();
                double mca = indoorModelDict[model].getMinCurrent();
                string powerSupply = indoorModelDict[model].getPowerSupply();

                indoorPower.Add("power_supply", powerSupply);
                indoorPower.Add("mca", mca.ToString());
                indoorPower.Add("mop", blowCurrent.ToString());

                return indoorPower;
            }

            // Uses the shared connection on mainHome, unlike getOutdoorPower, which asks
            // ADO.database for its own connection.
            System.Data.DataSet modelSet = ADO.database.getStaticAccess(mainHome.con, type, model);
            if (modelSet.Tables.Count > 0)
            {
                System.Data.DataTable modelTable = modelSet.Tables[0];
                if (modelTable.Rows.Count > 0)
                {
                    switch (type)
                    {
                        case 3:
                            // These are direct string casts, so the three columns must hold text.
                            // Only the first row of the first table is read.
                            string powerSupply = (string)modelTable.Rows[0]["电源"];
                            string mca = (string)modelTable.Rows[0]["最小电流"];
                            string blowCurrent = (string)modelTable.Rows[0]["熔断电流"];
                            Dictionary<string, string> indoorPower = new Dictionary<string, string>();
                            indoorPower.Add("power_supply", powerSupply);
                            indoorPower.Add("mca", mca.ToString());
                            indoorPower.Add("mop", blowCurrent.ToString());

                            return indoorPower;
                        default:
                            break;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Queries category 4 for the model and reads only the first row. It returns null when no
        /// table or row comes back.
        /// </summary>
        private Dictionary<string, string> getOutdoorPower(string model)
        {
            OleDbConnection conn = ADO.database.getOleDbConnection();
            System.Data.DataSet outputSet = ADO.database.getStaticAccess(conn, 4, model);
            if (outputSet.Tables.Count > 0)
            {
                System.Data.DataTable outputTable = outputSet.Tables[0];
                if (outputTable.Rows.Count > 0)
                {
                    // Power supply is cast directly, while the other three columns go through
                    // ToString, so numeric values and DBNull also yield strings.
                    string powerSupply = (string)outputTable.Rows[0]["供电电源"];
                    string fuseCapacity = outputTable.Rows[0]["保险丝容量"].ToString();
                    string mca = outputTable.Rows[0]["最小电路容量"].ToString();
                    string mop = outputTable.Rows[0]["最大过电流保护"].ToString();

                    Dictionary<string, string> outdoorPower = new Dictionary<string, string>();
                    outdoorPower.Add("power_supply", powerSupply);
                    outdoorPower.Add("fuse_capacity", fuseCapacity);
                    outdoorPower.Add("mca", mca);
                    outdoorPower.Add("mop", mop);

                    return outdoorPower;
                }
            }
            return null;
        }

        /// <summary>
        /// Draws the piece of an outdoor combination that matches this node's row. The combination
        /// model is always taken from the first outdoor node's name, whichever node is passed in.
        /// </summary>
        public void drawOutdoorBlock(BlockNode bNode, Point start)
        {
            string outName = OUTDOOR_LIST[0].getNodeName();

            string indoorNum = "";
            string outModel = trasmissionLine.getNodeModel(outName);

            string outCombination = HeatRecoveryPipeLine.getOutdoorCombination(outModel);
            // Adding a trailing '+' makes Split end with one empty element, so Length - 1 counts
            // the pieces. For example, "A+B" becomes "A+B+", which splits into ["A","B",""],
            // giving 2.
            if (!outCombination.EndsWith("+"))
                outCombination += "+";

            string[] outdoorarrays = outCombination.Split('+');
            int outdoorCount = outdoorarrays.Length - 1;
            for (int j = 0; j < outdoorarrays.Length - 1; j++)
            {
                // Only the piece whose index equals the node's grid row is drawn, so an outdoor
                // node in row r shows the r-th piece of the combination.
                if (bNode.pos.row != j)
                {
                    continue;
                }
                System.Console.WriteLine("[HeatRecoveryTransmission.drawOutdoorBlock]Outdoor Index:{0},Name:{1}", j, outdoorarrays[j]);
                //draw a outdoor
                Bitmap imgOutdoor = Properties.Resources.rehuishou;
                Point outImgStart = new Point(start.X, start.Y);
                // The image fills a square one cell high and wide at the block start.
                Point outImgEnd = new Point(start.X + gridHeight, start.Y + gridHeight);

                board.drawImgBox(outImgStart, outImgEnd, NodeType.Outdoor, bNode.pos, indoorNum, outdoorarrays[j], imgOutdoor);

                // 创建文字对象
                System.Windows.Forms.RichTextBox roomTxt = new System.Windows.Forms.RichTextBox();
                roomTxt.Text = outdoorarrays[j];

                BoxTesto boxText = new BoxTesto(start.X, start.Y, start.X + gridWidth, start.Y + 20, bNode.pos, NodeType.Outdoor);
                board.getShapes().addTextBox(boxText, roomTxt, board.CreationPenColor, board.CreationFillColor,
                    board.CreationPenWidth, board.CreationFilled);
            }
        }

        public Bitmap getIndoorPicture(string type)
        {
            // Picture selection is handed to the transmission helper, so both diagrams use the
            // same indoor images.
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

        public void menuCmd(Init.PictureType picType, int step)
        {
            ((drawPicture)this.trasmissionLine).menuCmd(picType, step);
        }
        public Dictionary<string, int> GetTransmissionControllerInfo()
        {
            return this.trasmissionLine.GetTransmissionControllerInfo();
        }

        public Dictionary<string, int> GetTransmissionTeleControllerInfo()
        {
            return this.trasmissionLine.GetTransmissionTeleControllerInfo();
        }
        public Dictionary<string, int> getBranchPipeDict()
        {
            // This and the following members throw NotSupportedException, so callers must not call
            // them on this picture type.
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
