/*
 * Draws a heat-recovery wiring diagram onto a vectShapes_heatrecovery board from a grid of
 * BlockNodes. drawAirconditionerTransmissonNet first sorts the table's nodes into outdoor and
 * indoor lists. It then walks a grid of six columns: outdoor units, two columns of polyline
 * wiring, indoor units, a wired controller, and a remote controller. Labelled elements are
 * registered in the board's element-position dictionary by type and position, and later passes
 * read that dictionary. menuCmd either adds link lines to the column 4 anchors or clears and
 * redraws everything. Controller counts are tallied from the same dictionary on first request and
 * then kept.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using WindowsApplication1;
using WindowsApplication1.util;
using System.Reflection;
using static fennoVex.Init;
using System.Windows.Forms;
using System.Data;
using fennoVex.ADO;

namespace fennoVex.drawPicture
{
    /// <summary>
    /// Holds the board, the block table and the per-drawing lists; reDraw can swap in a new table
    /// and rebuild the picture from scratch.
    /// </summary>
    class HeatRecoveryTransmission : drawPicture
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private vectShapes_heatrecovery board;
        private Shapes shapes;
        /// <summary>
        /// Shares the board and block table; it supplies node models, outdoor combinations, indoor
        /// types and indoor images.
        /// </summary>
        private HeatRecoveryPipeLine pipeLine;

        private String className = "HeatRecoveryTransmission";
        /// <summary>
        /// May be null, in which case drawing reuses whatever the indoor and outdoor lists already
        /// hold.
        /// </summary>
        private BlockNode[,] blockNodeTable;

        // board grid width
        private int gridWidth = 100;
        /// <summary>
        /// Cell size in pixels; most offsets below are fractions of it (for example gridHeight / 4
        /// = 25, gridHeight * 3 / 4 = 75).
        /// </summary>
        private int gridHeight = 100;
        /// <summary>
        /// Filled in row-major scan order of the table; the index of a node here is the diagram row
        /// it is drawn in.
        /// </summary>
        private List<BlockNode> INDOOR_LIST = new List<BlockNode>();
        private List<BlockNode> OUTDOOR_LIST = new List<BlockNode>();
        /// <summary>
        /// Number of units in the most recently drawn outdoor combination; column 1 wiring uses it
        /// to decide where the vertical trunk continues and where it stops.
        /// </summary>
        private int CombinedOutdoorCount = 0;

        /// <summary>
        /// Maps a controller display name to how many times it appears; once non-empty it is
        /// returned as-is, and reDraw does not reset it.
        /// </summary>
        private Dictionary<string, int> ControllerInfo = new Dictionary<string, int>();
        private Dictionary<string, int> TeleControllerInfo = new Dictionary<string, int>();

        /// <summary>
        /// The pipeline helper is built from the same board and table, so its lookups see the nodes
        /// being drawn here.
        /// </summary>
        public HeatRecoveryTransmission(vectShapes_heatrecovery board, BlockNode[,] blockNodeTable, int projectId)
        {
            this.board = board;
            this.shapes = board.getShapes();
            this.blockNodeTable = blockNodeTable;
            this.pipeLine = new HeatRecoveryPipeLine(board, blockNodeTable, className, projectId);
        }

        #region common methods

        /// <summary>
        /// Scans dimension 0 in the outer loop, so nodes are ordered row by row; node types other
        /// than Outdoor and Indoor are ignored.
        /// </summary>
        private void initIndoorAndOutdoor()
        {
            INDOOR_LIST.Clear();
            OUTDOOR_LIST.Clear();
            for (int i = 0; i < blockNodeTable.GetLength(0); i++)
            {
                for (int j = 0; j < blockNodeTable.GetLength(1); j++)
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
        }

        /// <summary>
        /// The grid has max(outdoor, indoor) rows and six columns (0 to 5). With 2 outdoor and 3
        /// indoor nodes and startX = startY = 0, there are 3 rows, and cell (1, 3) spans (300,100)
        /// to (400,200).
        /// </summary>
        public void drawAirconditionerTransmissonNet(int startX, int startY)
        {
            if (blockNodeTable != null)
            {
                // The lists must be rebuilt before the row count below is taken; otherwise the
                // grid size comes from an earlier table.
                initIndoorAndOutdoor();
            }
            // Columns that have no data for a row skip themselves, so the longer list sets the
            // height.
            int row = Math.Max(OUTDOOR_LIST.Count, INDOOR_LIST.Count);
            int col = 5;
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < col + 1; j++)
                {
                    Point s = new Point(startX + j * gridWidth, startY + i * gridWidth);
                    Point t = new Point(s.X + gridWidth, s.Y + gridWidth);

                    drawBlock(s, t, i, j);
                }
            }
        }

        /// <summary>
        /// Chooses what to draw from the column; columns 1 and 2 share one polyline routine that
        /// branches on the column again.
        /// </summary>
        private void drawBlock(Point s, Point t, int row, int col)
        {
            if (col == 0)
            {
                if (row < OUTDOOR_LIST.Count)
                {
                    drawOutdoorBlock(OUTDOOR_LIST[row], s);
                }
            }
            else if (col == 1)
            {
                drawPolygonalLine(s, t, row, col);
            }
            else if (col == 2)
            {
                drawPolygonalLine(s, t, row, col);
            }
            else if (col == 3)
            {
                if (row < INDOOR_LIST.Count)
                {
                    drawIndoorBlock(INDOOR_LIST[row], s);
                }
            }
            else if (col == 4)
            {
                drawControllerBlock(s, t, row, col);
            }
            else if (col == 5)
            {
                drawTeleController(s, t, row, col);
            }
        }
        /// <summary>
        /// Indoor names containing any of the three substrings count as ducted; drawTeleController
        /// draws no remote controller for those rows.
        /// </summary>
        public bool isIndoorDuctType(int row)
        {
            BlockNode bNode = INDOOR_LIST[row];
            if (bNode.getNodeName().Contains("PH/A") || bNode.getNodeName().Contains("PLS/A") || bNode.getNodeName().Contains("PHS/A"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up the display name for a model through static query 24 and returns the first
        /// row's "客户化" column; with no table or no rows the input model name is returned.
        /// </summary>
        static public string getTeleControllerCustomerType(string type)
        {
            string reType = type;
            DataSet controllerSet = database.getStaticAccess(database.getOleDbConnection(), 24, type);
            if (controllerSet.Tables.Count > 0)
            {
                DataTable myTable = controllerSet.Tables[0];
                if (myTable.Rows.Count > 0)
                {
                    reType = (string)myTable.Rows[0]["客户化"];
                }
            }
            return reType;
        }
        private void drawTeleController(Point s, Point t, int row, int col)
        {
            // The bounds check must come first, because isIndoorDuctType indexes INDOOR_LIST
            // directly; short-circuit evaluation keeps rows past the indoor count from reaching
            // it.
            if (row >= INDOOR_LIST.Count || isIndoorDuctType(row))
            {
                return;
            }
            // Shifts the cell one and a half grid widths right; at startX 0, column 5 starts at X
            // 500 and is moved to 650.
            s = new Point(s.X + gridWidth * 3 / 2, s.Y);
            t = new Point(t.X + gridWidth * 3 / 2, t.Y);
            Position pos = new Position(row, col);
            Bitmap image = fennoVex.Properties.Resources.YAP1F_small;
            string type = getTeleControllerCustomerType("YAP1F");
            Point imageStart = new Point(s.X, s.Y + gridHeight / 5);
            // The image is 75 wide and 60 high, starting 20 below the cell top.
            Point imageEnd = new Point(imageStart.X + gridHeight * 3 / 4, imageStart.Y + gridHeight * 3 / 5);
            board.drawImgBox(imageStart, imageEnd, NodeType.TeleController, pos, "", type, image);

            Point nameStart = new Point(imageStart.X + gridHeight / 5, imageStart.Y - gridHeight / 10);
            Point nameEnd = new Point(nameStart.X + gridHeight / 5, nameStart.Y + gridHeight / 10);
            // setNickName matters: loopAllElements counts remote controllers by the nickname of
            // entries registered under TeleController.
            BoxTesto nameText = new BoxTesto(nameStart.X, nameStart.Y, nameEnd.X, nameEnd.Y, pos, NodeType.Contoroller);
            nameText.setNickName(type);
            board.addToElePositionDict(NodeType.TeleController, pos, nameText);
            board.drawText(nameText, type);
        }

        /// <summary>
        /// Same lookup as the remote controller, using static query 22 and the same fallback to the
        /// input model name.
        /// </summary>
        static public string getWireControllerCustomerType(string type)
        {
            string reType = type;
            DataSet controllerSet = database.getStaticAccess(database.getOleDbConnection(), 22, type);
            if (controllerSet.Tables.Count > 0)
            {
                DataTable myTable = controllerSet.Tables[0];
                if (myTable.Rows.Count > 0)
                {
                    reType = (string)myTable.Rows[0]["客户化"];
                }
            }
            return reType;
        }

        /// <summary>
        /// Runs for every row, whether or not that row has an indoor unit, so each row gets a
        /// controller and its two anchors.
        /// </summary>
        private void drawControllerBlock(Point s, Point t, int row, int col)
        {
            Position pos = new Position(row, col);
            // Draw Line
            Point lineStart = new Point(s.X + gridWidth / 2 + 10, s.Y + gridHeight / 4 + 10);
            Point lineEnd = new Point(lineStart.X + gridWidth, lineStart.Y);
            // A zero-length line at lineStart registered at column 4; LinkAllControllerLine later
            // finds these column 4 Line entries and extends from them.
            Linea line1 = new Linea(lineStart.X, lineStart.Y, lineStart.X, lineStart.Y, pos, NodeType.Line);
            board.addToElePositionDict(NodeType.Line, pos, line1);
            board.drawLine(line1);

            // The second anchor sits at lineEnd and is registered at column 5, so it does not
            // trigger link lines.
            Linea line2 = new Linea(lineEnd.X, lineStart.Y, lineEnd.X, lineStart.Y, new Position(pos.row, pos.col + 1), NodeType.Line);
            board.addToElePositionDict(NodeType.Line, new Position(pos.row, pos.col + 1), line2);
            board.drawLine(line2);

            Point leftTextPos = new Point(lineStart.X - 30, lineStart.Y - 15);
            // This label is drawn but not registered, so dictionary scans never see it.
            BoxTesto h1h2 = new BoxTesto(leftTextPos.X, leftTextPos.Y, leftTextPos.X, leftTextPos.Y);
            board.drawText(h1h2, "H1.H2");

            // Draw Contoroller
            Bitmap image = fennoVex.Properties.Resources.xiankong_small;
            // The controller image is 50 by 50, with its left edge at the second anchor.
            Point imageStart = new Point(lineEnd.X, s.Y + gridHeight / 4);
            Point imageEnd = new Point(imageStart.X + gridHeight / 2, imageStart.Y + gridHeight / 2);
            string type = getWireControllerCustomerType("XK46");
            board.drawImgBox(imageStart, imageEnd, NodeType.Contoroller, pos, "", type, image);

            // The nickname holds the display name that loopAllElements counts.
            BoxTesto nameText = new BoxTesto(imageStart.X + 10, imageStart.Y - 10, imageStart.X, imageStart.Y, pos, NodeType.Contoroller);
            nameText.setNickName(type);
            board.addToElePositionDict(NodeType.Contoroller, pos, nameText);
            board.drawText(nameText, type);
        }
        #endregion

        #region draw block
        /// <summary>
        /// Column 1 joins the units of an outdoor combination with a vertical trunk a quarter cell
        /// in from the left. Column 2 carries the wiring from outdoor to indoor, with a trunk a
        /// quarter cell in from the right edge that branches to each indoor row.
        /// </summary>
        private void drawPolygonalLine(Point s, Point e, int row, int col)
        {
            if (col == 1)
            {
                if (row == 0)
                {
                    // With s=(100,0) and e=(200,100) the path is
                    // (125,100)→(125,75)→(100,50)→(200,50): the trunk starts up from the bottom,
                    // meets the unit's mid-left, and runs across to column 2.
                    Point first = new Point(s.X + gridWidth / 4, e.Y);
                    Point second = new Point(first.X, first.Y - gridHeight / 4);
                    Point third = new Point(s.X, s.Y + gridHeight / 2);
                    Point end = new Point(e.X, s.Y + gridHeight / 2);

                    List<Point> pointList = new List<Point>();
                    pointList.Add(first);
                    pointList.Add(second);
                    pointList.Add(third);
                    pointList.Add(end);

                    drawLineList(pointList);

                    // wire length text
                    String wire = "set wire";
                    Point wireStart = new Point(end.X - 40, end.Y - 20);
                    Point wireEnd = new Point(wireStart.X + 80, end.Y);
                    BoxTesto length = new BoxTesto(wireStart.X, wireStart.Y, wireEnd.X, wireEnd.Y, new Position(row, col), NodeType.Length);
                    board.addToElePositionDict(NodeType.Length, new Position(row, col), length);
                    board.drawText(length, wire);

                    // D1 D2 direction text
                    Point pdir = new Point(third.X - 30, third.Y);
                    BoxTesto d1d2 = new BoxTesto(pdir.X, pdir.Y, pdir.X, pdir.Y);
                    board.drawText(d1d2, "D1.D2");
                }
                else if (row < CombinedOutdoorCount - 1)
                {
                    Point first = new Point(s.X + gridWidth / 4, s.Y);
                    Point second = new Point(first.X, first.Y + gridHeight / 4);
                    Point third = new Point(s.X, s.Y + gridHeight / 2);
                    Point fourr = new Point(first.X, first.Y + gridHeight * 3 / 4);
                    Point end = new Point(first.X, e.Y);

                    List<Point> pointList = new List<Point>();
                    pointList.Add(first);
                    pointList.Add(second);
                    pointList.Add(third);
                    pointList.Add(fourr);
                    pointList.Add(end);

                    drawLineList(pointList);
                }
                else if (row == CombinedOutdoorCount - 1)
                {
                    Point first = new Point(s.X + gridWidth / 4, s.Y);
                    Point second = new Point(first.X, first.Y + gridHeight / 4);
                    Point third = new Point(s.X, s.Y + gridHeight / 2);

                    board.drawLine(first, second);
                    board.drawLine(second, third);
                }
            }
            else if (col == 2)
            {
                if (row == 0)
                {
                    // With s=(200,0) and e=(300,100): (200,50)→(300,50)→(275,75)→(275,100) carries
                    // the line across and then bends down into the trunk for the rows below.
                    Point first = new Point(s.X, s.Y + gridHeight / 2);
                    Point second = new Point(e.X, first.Y);
                    Point third = new Point(e.X - gridHeight / 4, e.Y - gridHeight / 4);
                    Point end = new Point(third.X, e.Y);

                    List<Point> pointList = new List<Point>();
                    pointList.Add(first);
                    pointList.Add(second);
                    pointList.Add(third);
                    pointList.Add(end);

                    drawLineList(pointList);

                    // D1 D2 direction text
                    Point pdir = new Point(second.X - 5, second.Y + 10);
                    BoxTesto d1d2 = new BoxTesto(pdir.X, pdir.Y, pdir.X, pdir.Y);
                    board.drawText(d1d2, "D1.D2");
                }
                else if (row < INDOOR_LIST.Count)
                {
                    Point first = new Point(e.X - gridHeight / 4, s.Y);
                    Point second = new Point(first.X, s.Y + gridHeight / 4);
                    Point third = new Point(e.X, s.Y + gridHeight / 2);
                    Point fourr = new Point(first.X, s.Y + gridHeight * 3 / 4);
                    Point end = new Point(first.X, e.Y);

                    List<Point> pointList = new List<Point>();
                    pointList.Add(first);
                    pointList.Add(second);
                    pointList.Add(third);
                    // The last indoor row drops the lower half so the trunk ends at its branch.
                    if (row != INDOOR_LIST.Count - 1)
                    {
                        pointList.Add(fourr);
                        pointList.Add(end);
                    }

                    drawLineList(pointList);

                    // D1 D2 direction text
                    Point pdir = new Point(third.X - 5, third.Y + 10);
                    BoxTesto d1d2 = new BoxTesto(pdir.X, pdir.Y, pdir.X, pdir.Y);
                    board.drawText(d1d2, "D1.D2");
                }
            }
        }
        /// <summary>
        /// Draws segments between consecutive points, so n points give n-1 segments and fewer than
        /// two points draw nothing.
        /// </summary>
        public void drawLineList(List<Point> pointList)
        {
            int index = 0;
            while (index + 1 < pointList.Count)
            {
                Point s = pointList[index];
                index++;
                Point e = pointList[index];
                board.drawLine(s, e);
            }
        }
        public string getNodeModel(string name)
        {
            return pipeLine.getNodeModel(name);
        }
        /// <summary>
        /// Splits the node's outdoor combination on '+' and stacks one image per unit down column
        /// 0, one cell each, all sharing the node's position. Appending '+' guarantees a trailing
        /// empty element, which the loop skips: "A+B" becomes "A+B+", then ["A","B",""], giving a
        /// count of 2.
        /// </summary>
        public void drawOutdoorBlock(BlockNode bNode, Point start)
        {
            string nodeModel = pipeLine.getNodeModel(bNode.getNodeName());
            string outdoorCombination = HeatRecoveryPipeLine.getOutdoorCombination(nodeModel);
            if (!outdoorCombination.EndsWith("+"))
            {
                outdoorCombination += "+";
            }
            string[] outdoorArray = outdoorCombination.Split('+');
            // Stored for drawPolygonalLine, which draws column 1 for later rows after this has
            // run.
            CombinedOutdoorCount = outdoorArray.Length - 1;
            for (int i = 0; i < outdoorArray.Length - 1; i++)
            {
                Console.WriteLine("[HeatRecoveryTransmission.drawOutdoorBlock]Outdoor Index:{0},Name:{1}", i, outdoorArray[i]);
                Bitmap image = fennoVex.Properties.Resources.rehuishou;
                Point outdoorStart = new Point(start.X, start.Y + gridHeight * i);
                Point outdoorEnd = new Point(start.X + gridHeight, start.Y + gridHeight * (i + 1));
                board.drawImgBox(outdoorStart, outdoorEnd, NodeType.Outdoor, bNode.pos, "热回收", outdoorArray[i], image);

                RichTextBox richText = new RichTextBox();
                richText.Text = outdoorArray[i];
                // A label strip 20 pixels high across the top of each unit's cell.
                BoxTesto brandNameText = new BoxTesto(start.X, start.Y + gridHeight * i, start.X + gridWidth, start.Y + 20 + gridHeight * i, bNode.pos, NodeType.Outdoor);
                board.getShapes().addTextBox(brandNameText, richText, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);
            }
        }
        public Bitmap getIndoorPicture(string type)
        {
            return pipeLine.getIndoorPicture(type);
        }
        public void drawModelBlock(BlockNode bNode, Point start)
        { }
        /// <summary>
        /// Splits the node name at its first '-': the part before is the brand and the rest is the
        /// model, so "X-Y-Z" gives brand "X" and model "Y-Z". Without a '-', brand and type stay
        /// empty and the whole name is the model.
        /// </summary>
        public void drawIndoorBlock(BlockNode bNode, Point start)
        {
            int row = bNode.pos.row;
            string firstText = bNode.getNodeName();
            string brandName = "";
            string secondText = "";
            string moduleModel = firstText;
            if (firstText.Contains("-"))
            {
                brandName = firstText.Split('-')[0];
                moduleModel = firstText.Substring(firstText.IndexOf('-') + 1, firstText.Length - firstText.IndexOf('-') - 1);
                secondText = pipeLine.getIndoorType(moduleModel);
            }

            Bitmap bitmap = getIndoorPicture(secondText);
            // The image fills the left half of the cell, 25 to 75 pixels down; secondText picks
            // the picture.
            board.getShapes().addImgBox(NodeType.Indoor, bNode.pos, secondText, brandName, moduleModel, start.X, start.Y + gridHeight / 4, start.X + gridHeight / 2, start.Y + 3 * gridHeight / 4, bitmap, board.CreationPenColor, board.CreationPenWidth);

            // Draw IndoorCustomerDisplayname
            Point nameStart = new Point(start.X + gridWidth / 2, start.Y + 5);
            // The name frame starts mid-cell and is 110 wide, so it reaches 60 pixels into column
            // 4.
            Point nameEnd = new Point(nameStart.X + gridWidth + 10, nameStart.Y + gridHeight - 5);
            board.drawRectangle(nameStart, nameEnd);
            RichTextBox indoorNameRichText = new RichTextBox();
            indoorNameRichText.Text = brandName + "\n" + moduleModel;
            BoxTesto indoorNameText = new BoxTesto(nameStart.X + 2, nameStart.Y + gridHeight / 2 - 20,
                nameStart.X + 2, nameEnd.Y - 20);
            // Registered at the node's own position, so the dictionary entry follows the table
            // position rather than the diagram row.
            board.addToElePositionDict(NodeType.Indoor, bNode.pos, indoorNameText);
            board.getShapes().addTextBox(indoorNameText, indoorNameRichText, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);
        }

        public void drawBranchBlock(BlockNode bNode, Point start)
        { }
        #endregion

        #region other interface methods
        /// <summary>
        /// Wipes both the position dictionary and the shapes, then rebuilds from the origin, so
        /// anything added after drawing, such as link lines, is lost.
        /// </summary>
        public void reDraw(BlockNode[,] newBlockNodeTable, bool verify)
        {
            board.getElementPositonDict().Clear();
            board.getShapes().removeAllObject();
            this.blockNodeTable = newBlockNodeTable;// 第一步 必须有 因为后面要初始化 outdoor 和 indoor 列表
            drawAirconditionerTransmissonNet(0, 0);
            board.redraw(true);
        }
        #endregion
        /// <summary>
        /// Step 0 adds controller link lines and step 3 removes them; any other step does nothing.
        /// </summary>
        public void menuCmd(PictureType picType, int step)
        {
            if (step == 0)
            {
                LinkAllControllerLine();
            }
            else if (step == 3)
            {
                UnLinkeAllControllerLine();
            }
        }

        /// <summary>
        /// Removes the links by rebuilding the whole picture from the current table.
        /// </summary>
        private void UnLinkeAllControllerLine()
        {
            reDraw(blockNodeTable, false);
        }

        /**
         * If the controller has empty row to link
         * Then it will be linked with a new line
         */
        private void LinkAllControllerLine()
        {
            // New elements go into a separate dictionary because adding to curr while enumerating
            // its keys would make the foreach throw.
            Console.WriteLine("LinkController line...");
            Dictionary<string, Ele> curr = board.getElementPositonDict();
            Dictionary<string, Ele> newElementDict = new Dictionary<string, Ele>();
            foreach (string key in curr.Keys)
            {
                if (key.StartsWith(NodeType.Line.ToString()))
                {
                    Ele element = curr[key];
                    Console.WriteLine("NodeType:{0},Position:{1},{2}", key,element.getPos().row, element.getPos().col);
                    if (element.getPos().col == 4)
                    {
                        // This is the key of the column 6 link line on the same row; if the
                        // dictionary already has it, the row is skipped, so repeating step 0 does
                        // not add a second line.
                        String lineKey = NodeType.Line.ToString() + "-" + element.getPos().row + "-" + (element.getPos().col + 2);
                        if (!curr.ContainsKey(lineKey))
                        {
                            // The anchor from drawControllerBlock has zero length, so an anchor at
                            // (460,35) yields a line from (460,35) to (560,35), registered at
                            // column 6.
                            Linea line = new Linea(element.getX(), element.getY(), element.getX1() + 100, element.getY(), new Position(element.getPos().row, element.getPos().col + 2), NodeType.Line);
                            newElementDict.Add(lineKey, line);
                            // Draw line
                            board.drawLine(line);


                            String wireLength = "set wire";
                            // For an anchor X of 460 the label box spans (490,15) to (540,35),
                            // above the new line.
                            Point wireStart = new Point(element.getX() + gridWidth / 2 - 20, element.getY() - 20);
                            Point wireEnd = new Point(element.getX() + gridWidth / 2 + 30, element.getY());
                            BoxTesto length = new BoxTesto(wireStart.X, wireStart.Y, wireEnd.X, wireEnd.Y, element.getPos(), NodeType.Length);
                            String lengthKey = NodeType.Length.ToString() + "-" + element.getPos().row + "-" + element.getPos().col;
                            newElementDict.Add(lengthKey, length);
                            board.drawText(length, wireLength);
                        }
                    }
                }
            }
            // Length labels carry the anchor's column 4 position and are registered only as
            // Length, so the anchor keeps its Line key. Link lines carry column 6 and are
            // registered only as Line.
            foreach (String key in newElementDict.Keys)
            {
                Ele element = newElementDict[key];
                if (element.getPos().col == 4)
                {
                    board.addToElePositionDict(NodeType.Length, element.getPos(), element);
                }
                else
                {
                    board.addToElePositionDict(NodeType.Line, element.getPos(), element);
                }
            }
            // New entries are registered before this redraw, so the next call's duplicate check
            // sees them.
            board.redraw(true);
        }

        /// <summary>
        /// Splits each key on '-' and passes its second part on; that value only appears in console
        /// output. The key's first part picks out Contoroller or TeleController entries, whose
        /// nicknames are then counted.
        /// </summary>
        private  void loopAllElements(NodeType nodeType)
        {
            Dictionary<string, Ele> dict = board.getElementPositonDict();
            foreach (string key in dict.Keys)
            {
                string[] keys = key.Split('-');
                string eleType = keys[0];
                string controllerName = dict[key].getName();
                int col = int.Parse(key.Split('-')[1]);
                if (nodeType == NodeType.Contoroller)
                {
                    if (eleType == NodeType.Contoroller.ToString())
                    {
                        AddToControllerDict(col, dict[key].getNickName());
                    }
                }
                else if (nodeType == NodeType.TeleController)
                {
                    if (eleType == NodeType.TeleController.ToString())
                    {
                        AddToTeleControllerDict(col, dict[key].getNickName());
                    }
                }
            }
        }
        /// <summary>
        /// Increments the count for the name by removing and re-adding it; two controllers with the
        /// same display name give a count of 2. The row argument is only logged.
        /// </summary>
        public void AddToControllerDict(int row, string controllerName)
        {
            int currCount = 0;
            if (ControllerInfo.ContainsKey(controllerName))
            {
                currCount = ControllerInfo[controllerName];
                ControllerInfo.Remove(controllerName);
            }
            Console.WriteLine("Add Controller[{0}] to ControllerDict pos:{1}!", controllerName, row);
            ControllerInfo.Add(controllerName, currCount + 1);
        }
        public void AddToTeleControllerDict(int row, string teleControllerName)
        {
            int currCount = 0;
            if (TeleControllerInfo.ContainsKey(teleControllerName))
            {
                currCount = TeleControllerInfo[teleControllerName];
                TeleControllerInfo.Remove(teleControllerName);
            }
            Console.WriteLine("Add TeleController[{0}] to TeleControllerDict pos:{1}!", teleControllerName, row);
            TeleControllerInfo.Add(teleControllerName, currCount + 1);
        }

        /// <summary>
        /// Counts are gathered only while the cache is empty; if the board has no controllers, the
        /// scan runs again on every call.
        /// </summary>
        public Dictionary<string, int> GetTransmissionControllerInfo()
        {
            // 从位置表中查找
            if (ControllerInfo.Count == 0)
            {
                loopAllElements(NodeType.Contoroller);
            }
            return ControllerInfo;
        }

        /// <summary>
        /// Same lazy fill as the wired-controller counts, using the TeleController entries.
        /// </summary>
        public Dictionary<string, int> GetTransmissionTeleControllerInfo()
        {
            if (TeleControllerInfo.Count == 0)
            {
                loopAllElements(NodeType.TeleController);
            }
            return TeleControllerInfo;
        }
        /// <summary>
        /// This picture type provides no branch-pipe data, and calling this method throws.
        /// </summary>
        public Dictionary<string, int> getBranchPipeDict()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// No verification state exists here, and calling this method throws.
        /// </summary>
        public bool isThisFormVerified()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Coolant totals, like the pipe, length, coolant and model-type dictionaries below, are
        /// not available from this picture and throw when requested.
        /// </summary>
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
