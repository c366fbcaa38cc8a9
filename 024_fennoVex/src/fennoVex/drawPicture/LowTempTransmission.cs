/*
 * Draws a wiring diagram onto a vector board from a grid of block nodes, and tallies the wired and
 * remote controllers placed on it. The table is scanned into outdoor and indoor lists, then laid
 * out as a grid of six columns. The columns are: outdoor units, two columns of polyline trunks,
 * indoor units, wired controllers and remote controllers. Each element is registered on the board
 * by type and row/column position. Later steps find elements through those registrations: the menu
 * step that extends controller wires, and the methods that count controllers by nickname. The
 * outdoor cell of a row must be drawn before that row's column-1 wiring, because it sets the
 * shared combined-unit count the wiring reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsApplication1;
using WindowsApplication1.util;
using System.Reflection;
using log4net;
using fennoVex.Properties;

namespace fennoVex.drawPicture
{
    class LowTempTransmission : drawPicture
    {
        /// <summary>
        /// Drawing surface; every line, text and image box, and the element-position registry, go
        /// through it.
        /// </summary>
        vectShapes board;
        Shapes shapes;
        /// <summary>
        /// Helper built with this class's name; used here for indoor pictures and indoor type
        /// lookup.
        /// </summary>
        LowTempPipeLine pipeLine;
        /// <summary>
        /// Source grid; only cells typed Outdoor or Indoor take part, and reDraw may replace it.
        /// </summary>
        BlockNode[,] blockNodeTable;

        private string className = "LowTempTransmission";
        /// <summary>
        /// Side length in pixels of one layout cell. drawAirconditionerTransmissonNet uses it for
        /// both axes, so cells are 100 by 100 squares.
        /// </summary>
        private int gridWidth = 100;
        private int gridHeight = 100;
        /// <summary>
        /// Filled in row-major table order, so list index, not table position, picks the diagram
        /// row a node lands on.
        /// </summary>
        private List<BlockNode> INDOOR_LIST = new List<BlockNode>();
        private List<BlockNode> OUTDOOR_LIST = new List<BlockNode>();
        /// <summary>
        /// Controller nickname mapped to how many times it appears; filled lazily by
        /// GetTransmissionControllerInfo.
        /// </summary>
        private Dictionary<string, int> ControllerInfo = new Dictionary<string, int>();
        private Dictionary<string, int> TeleControllerInfo = new Dictionary<string, int>();
        /// <summary>
        /// Number of units in the most recently drawn outdoor combination; drawPolygonalLine uses
        /// it to decide how far the column-1 trunk runs down.
        /// </summary>
        private int CombinedOutdoorCount = 0;

        public LowTempTransmission(vectShapes board, BlockNode[,] blockNodeTable, int projectId)
        {
            ControllerInfo.Clear();
            TeleControllerInfo.Clear();
            this.board = board;
            this.shapes = board.getShapes();
            this.blockNodeTable = blockNodeTable;
            // The pipeline shares the same board and table, so pictures and types it returns match
            // the current grid.
            this.pipeLine = new LowTempPipeLine(board, blockNodeTable, className, projectId);
        }

        private void initIndoorAndOutdoor()
        {
            // Cleared first so a redraw with a new table does not keep nodes from the previous
            // one.
            INDOOR_LIST.Clear();
            OUTDOOR_LIST.Clear();
            int rowCount = blockNodeTable.GetLength(0);
            int colCount = blockNodeTable.GetLength(1);
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < colCount; j++)
                {
                    BlockNode bNode = blockNodeTable[i, j];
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

        //新的思路：根据从小到大顺序计算出来坐标点
        public void drawAirconditionerTransmissonNet(int startX, int startY)
        {
            if (blockNodeTable != null)
            {
                initIndoorAndOutdoor();
            }
            // One diagram row per unit in the longer list; e.g. 2 outdoor and 5 indoor nodes give
            // 5 rows.
            int maxRow = Math.Max(OUTDOOR_LIST.Count, INDOOR_LIST.Count);
            int maxCol = 5;   //multisplit增加一个controller列
            for (int row = 0; row < maxRow; row++)
            {
                // Runs columns 0 through 5: the fifth column index plus the added
                // remote-controller column.
                for (int col = 0; col < maxCol + 1; col++)
                {
                    // Cell origin; both offsets use gridWidth, so with start (0,0) row 2 column 3
                    // spans (300,200) to (400,300).
                    Point sP = new Point(startX + col * gridWidth, startY + row * gridWidth);
                    Point eP = new Point(sP.X + gridWidth, sP.Y + gridWidth);
                    // Columns are visited left to right within each row, which puts the outdoor
                    // cell (column 0) before the column-1 wiring that reads CombinedOutdoorCount.
                    drawBlock(sP, eP, row, col);
                }
            }
        }

        private void drawBlock(Point s, Point t, int row, int col)
        {
            // Column 0 holds the outdoor unit for that row, if any; rows past the outdoor list
            // leave it empty.
            if (col == 0)
            {
                if (row < OUTDOOR_LIST.Count)
                {
                    drawOutdoorBlock(OUTDOOR_LIST[row], s);
                }
            }
            else if (col == 1)
            {
                // Columns 1 and 2 hold trunk wiring; drawPolygonalLine chooses the shape from the
                // column and the row.
                drawPolygonalLine(s, t, row, col);
            }
            else if (col == 2)
            {
                drawPolygonalLine(s, t, row, col);
            }
            else if (col == 3)
            {
                // Column 3 holds the indoor unit at the same list index as the row.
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
        /// Places a remote controller beside an indoor unit's row and registers its label under
        /// TeleController. Its nickname is the customer type, which loopAllElements later counts.
        /// </summary>
        private void drawTeleController(Point s, Point t, int row, int col)
        {
            // The row bound is tested first, so isIndoorDuctType never indexes past the indoor
            // list; rows it accepts draw nothing.
            if (row >= INDOOR_LIST.Count || isIndoorDuctType(row))
            {
                //DUCT室内机不绘制遥控器
            }
            else
            {
                // Shifted right by one and a half cells (150 px), so the remote sits past the
                // wired controller's image, which extends beyond its own cell.
                s = new System.Drawing.Point(s.X + gridWidth * 3 / 2, s.Y);
                t = new System.Drawing.Point(t.X + gridWidth * 3 / 2, t.Y);
                Position teleControllerPos = new Position(row, col);
                Bitmap controlerBitmap = Resources.YAP1F_small;
                string teleControllerCustomerType = HeatRecoveryTransmission.getTeleControllerCustomerType("YAP1F");
                Point point1 = new System.Drawing.Point(s.X, s.Y + gridHeight / 5);
                // Image box is 75 px wide and 60 px tall, starting 20 px below the cell top.
                Point point2 = new System.Drawing.Point(point1.X + gridHeight * 3 / 4, point1.Y + gridHeight * 3 / 5);
                board.drawImgBox(point1, point2, NodeType.TeleController, teleControllerPos, "", teleControllerCustomerType, controlerBitmap);
                BoxTesto bTxt = new BoxTesto(point1.X + 20, point1.Y - 10, point1.X + 40, point1.Y, teleControllerPos, NodeType.Contoroller);
                bTxt.setNickName(teleControllerCustomerType);
                // Registering the label under TeleController at (row, col) is what lets
                // loopAllElements find and count it later.
                board.addToElePositionDict(NodeType.TeleController, teleControllerPos, bTxt);
                board.drawText(bTxt, teleControllerCustomerType);
            }
        }

        /// <summary>
        /// True when the indoor node at this list index has a name containing any of the three
        /// listed substrings; the caller must keep row within the indoor list.
        /// </summary>
        public bool isIndoorDuctType(int row)
        {
            BlockNode outdoorBlock = INDOOR_LIST[row];
            if (outdoorBlock.getNodeName().Contains("PH/A") || outdoorBlock.getNodeName().Contains("PLS/A") || outdoorBlock.getNodeName().Contains("PHS/A"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Increments the count for a controller name; removing and re-adding the key stores the
        /// old count plus one. For example, a name seen twice ends at 2. The row is only logged.
        /// </summary>
        public void AddToControllerDict(int row, string controllerName)
        {
            int count = 0;
            if (ControllerInfo.ContainsKey(controllerName))
            {
                count = ControllerInfo[controllerName];
                ControllerInfo.Remove(controllerName);
            }
            Console.WriteLine("Add Controller[{0}] to ControllerDict pos:{1}!", controllerName, row);
            ControllerInfo.Add(controllerName, count + 1);
        }

        /// <summary>
        /// Same increment as AddToControllerDict, applied to remote-controller names.
        /// </summary>
        public void AddToTeleControllerDict(int row, string teleControllerName)
        {
            int count = 0;
            if (TeleControllerInfo.ContainsKey(teleControllerName))
            {
                count = TeleControllerInfo[teleControllerName];
                TeleControllerInfo.Remove(teleControllerName);
            }
            Console.WriteLine("Add TeleController[{0}] to TeleControllerDict pos:{1}!", teleControllerName, row);
            TeleControllerInfo.Add(teleControllerName, count + 1);
        }

        /// <summary>
        /// Draws the wired controller for a row, with its wire label and image. It registers two
        /// line records at columns 4 and 5, plus a controller label at column 4.
        /// </summary>
        private void drawControllerBlock(Point s, Point t, int row, int col)
        {
            Position controllerPos = new Position(row, col);
            // With 100 px cells, the anchor sits 60 px right of and 35 px below the cell origin.
            Point point1 = new System.Drawing.Point(s.X + gridWidth / 2 + 10, s.Y + gridHeight / 4 + 10);
            Point point2 = new System.Drawing.Point(point1.X + gridWidth, point1.Y);
            // Start and end are the same point. The record mainly fixes the row/column-4 anchor
            // whose coordinates LinkAllControllerLine reads and extends.
            Linea l1 = new Linea(point1.X, point1.Y, point1.X, point1.Y, controllerPos, NodeType.Line);
            board.addToElePositionDict(NodeType.Line, controllerPos, l1);
            board.drawLine(l1);
            // Second record is registered one column to the right (column 5), at the x of the
            // controller image.
            Linea l2 = new Linea(point2.X, point1.Y, point2.X, point1.Y, new Position(controllerPos.row, controllerPos.col + 1), NodeType.Line);
            board.addToElePositionDict(NodeType.Line, new Position(controllerPos.row, controllerPos.col + 1), l2);
            board.drawLine(l2);

            Point textP = new System.Drawing.Point(point1.X - 30, point1.Y - 15);
            BoxTesto tt = new BoxTesto(textP.X, textP.Y, textP.X, textP.Y);
            board.drawText(tt, "H1.H2");
            Bitmap controlerBitmap = Resources.xiankong_small;
            // Controller image is a 50 by 50 box starting at the second anchor's x, a quarter cell
            // below the top.
            Point point3 = new System.Drawing.Point(point2.X, s.Y + gridHeight / 4);
            Point point4 = new System.Drawing.Point(point3.X + gridHeight / 2, point3.Y + gridHeight / 2);
            string customerContrType = HeatRecoveryTransmission.getWireControllerCustomerType("XK46");
            board.drawImgBox(point3, point4, NodeType.Contoroller, controllerPos, "", customerContrType, controlerBitmap);
            BoxTesto bTxt = new BoxTesto(point3.X + 10, point3.Y - 10, point3.X, point3.Y, controllerPos, NodeType.Contoroller);
            bTxt.setNickName(customerContrType);
            // The label's nickname carries the customer type, which GetTransmissionControllerInfo
            // counts by scanning the registry.
            board.addToElePositionDict(NodeType.Contoroller, controllerPos, bTxt);
            board.drawText(bTxt, customerContrType);
        }


        /// <summary>
        /// Draws the trunk segment for one cell. Column 1 joins the stacked outdoor units on a
        /// vertical trunk a quarter cell from the left. Column 2 runs a trunk a quarter cell from
        /// the right, branching to each indoor row.
        /// </summary>
        private void drawPolygonalLine(Point s, Point e, int row, int col)
        {
            if (col == 1)
            {
                // First row: up from the bottom edge, over to the left middle, then straight
                // across to the right middle. This ties the outdoor side to column 2.
                if (row == 0)
                {
                    Point firstP = new Point(s.X + gridWidth / 4, e.Y);
                    Point secoP = new Point(firstP.X, firstP.Y - gridHeight / 4);
                    Point thirdP = new Point(s.X, s.Y + gridHeight / 2);
                    Point fourP = new Point(e.X, s.Y + gridHeight / 2);
                    List<Point> pointList = new List<Point>();
                    pointList.Add(firstP);
                    pointList.Add(secoP);
                    pointList.Add(thirdP);
                    pointList.Add(fourP);
                    drawLineList(pointList);
                    string setw = "set wire";
                    // The "set wire" label is centred on the right end of the crossbar and
                    // registered as a Length element at (row, 1).
                    Point tp1 = new Point(fourP.X - 40, fourP.Y - 20);
                    Point tp2 = new Point(tp1.X + 80, fourP.Y);
                    BoxTesto tt = new BoxTesto(tp1.X, tp1.Y, tp2.X, tp2.Y, new Position(row, col), NodeType.Length);
                    board.addToElePositionDict(NodeType.Length, new Position(row, col), tt);
                    board.drawText(tt, setw);
                    Point D1D2P = new Point(thirdP.X - 30, thirdP.Y);
                    BoxTesto tt2 = new BoxTesto(D1D2P.X, D1D2P.Y, D1D2P.X, D1D2P.Y);
                    board.drawText(tt2, "D1.D2");
                }
                else if (row < CombinedOutdoorCount - 1)
                {
                    Point firstP = new Point(s.X + gridWidth / 4, s.Y);
                    Point secoP = new Point(firstP.X, firstP.Y + gridHeight / 4);
                    Point thirdP = new Point(s.X, s.Y + gridHeight / 2);
                    Point fourP = new Point(firstP.X, firstP.Y + gridHeight * 3 / 4);
                    Point fiveP = new Point(firstP.X, e.Y);
                    List<Point> pointList = new List<Point>();
                    pointList.Add(firstP);
                    pointList.Add(secoP);
                    pointList.Add(thirdP);
                    pointList.Add(fourP);
                    pointList.Add(fiveP);
                    drawLineList(pointList);
                }
                else if (row == CombinedOutdoorCount - 1)
                {
                    Point firstP = new Point(s.X + gridWidth / 4, s.Y);
                    Point secoP = new Point(firstP.X, firstP.Y + gridHeight / 4);
                    Point thirdP = new Point(s.X, s.Y + gridHeight / 2);
                    board.drawLine(firstP, secoP);
                    board.drawLine(secoP, thirdP);
                }
            }
            else if (col == 2)
            {
                // First row: the crossbar from column 1 continues, then angles down to the trunk a
                // quarter cell left of the right edge and drops to the bottom.
                if (row == 0)
                {
                    Point firstP = new Point(s.X, s.Y + gridHeight / 2);
                    Point secoP = new Point(e.X, firstP.Y);
                    // e.Y minus a quarter cell equals s.Y plus three quarters, so the diagonal
                    // runs from the right middle down to the trunk.
                    Point thirdP = new Point(e.X - gridHeight / 4, e.Y - gridHeight / 4);
                    Point fourP = new Point(thirdP.X, e.Y);
                    List<Point> pointList = new List<Point>();
                    pointList.Add(firstP);
                    pointList.Add(secoP);
                    pointList.Add(thirdP);
                    pointList.Add(fourP);
                    drawLineList(pointList);
                    Point D1D2P = new Point(secoP.X - 5, secoP.Y + 10);
                    BoxTesto tt2 = new BoxTesto(D1D2P.X, D1D2P.Y, D1D2P.X, D1D2P.Y);
                    board.drawText(tt2, "D1.D2");
                }
                else if (row < INDOOR_LIST.Count)
                {
                    Point firstP = new Point(e.X - gridHeight / 4, s.Y);
                    Point secoP = new Point(firstP.X, s.Y + gridHeight / 4);
                    Point thirdP = new Point(e.X, s.Y + gridHeight / 2);
                    Point fourP = new Point(firstP.X, s.Y + gridHeight * 3 / 4);
                    Point fiveP = new Point(firstP.X, e.Y);
                    List<Point> pointList = new List<Point>();
                    pointList.Add(firstP);
                    pointList.Add(secoP);
                    pointList.Add(thirdP);
                    // The trunk continues below the branch except on the last indoor row, where
                    // the wiring ends.
                    if (row != INDOOR_LIST.Count - 1)
                    {
                        pointList.Add(fourP);
                        pointList.Add(fiveP);
                    }
                    drawLineList(pointList);
                    Point D1D2P = new Point(thirdP.X - 5, thirdP.Y + 10);
                    BoxTesto tt2 = new BoxTesto(D1D2P.X, D1D2P.Y, D1D2P.X, D1D2P.Y);
                    board.drawText(tt2, "D1.D2");
                }
            }

        }

        //绘制特定的线
        public void drawLineList(List<Point> pointList)
        {
            // Joins consecutive points, so n points give n-1 segments; e.g. 5 points draw 4 lines,
            // and fewer than 2 draw nothing.
            int index = 0;
            while (index + 1 < pointList.Count)
            {
                Point sp = pointList[index];
                Point ep = pointList[++index];
                board.drawLine(sp, ep);
            }
        }

        /// <summary>
        /// Draws each unit of an outdoor combination as its own image box, stacked one cell lower
        /// per unit, all sharing the node's position. It also sets CombinedOutdoorCount for the
        /// column-1 wiring.
        /// </summary>
        public void drawOutdoorBlock(BlockNode bNode, Point start)
        {
            string modelXX = LowTempPipeLine.getNodeModel(bNode.getNodeName());
            string oCombination = LowTempPipeLine.getOutdoorCombination(modelXX);   //排序后的组合获取
            // A trailing '+' is ensured so the split always yields one extra final element, which
            // the loop skips.
            if (!oCombination.EndsWith("+"))
            {
                oCombination = oCombination + "+";
            }
            string[] oCombinationArray = oCombination.Split('+');   //多联机可能有多个室外机组合
            // For "A+B" the string becomes "A+B+", splits into three parts, and gives a count of
            // 2. A combination already ending in '+' is not given a second one.
            CombinedOutdoorCount = oCombinationArray.Length - 1;
            for (int i = 0; i < oCombinationArray.Length - 1; i++)
            {
                Console.WriteLine("[HeatRecoveryTransmission.drawOutdoorBlock]Outdoor Index:{0},Name:{1}", i, oCombinationArray[i]);
                Bitmap img = Resources.rehuishou;
                Point point1 = new Point(start.X, start.Y + gridHeight * i);
                Point point2 = new Point(start.X + gridHeight, start.Y + gridHeight * (i + 1));
                board.drawImgBox(point1, point2, NodeType.Outdoor, bNode.pos, "热回收", oCombinationArray[i], img);
                RichTextBox richTextBox = new RichTextBox();
                richTextBox.Text = oCombinationArray[i];
                // The text box covers the top 20 px of each unit's cell; it is added to the shapes
                // but not registered in the element registry.
                BoxTesto bTxt = new BoxTesto(start.X, start.Y + gridHeight * i, start.X + gridWidth, start.Y + 20 + gridHeight * i, bNode.pos, NodeType.Outdoor);
                board.getShapes().addTextBox(bTxt, richTextBox, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);
            }
        }

        /// <summary>
        /// 获取室内机图片
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Bitmap getIndoorPicture(string type)
        {
            return pipeLine.getIndoorPicture(type);
        }

        public void drawModelBlock(BlockNode bNode, Point start)
        {
        }


        //绘制一个室内机block,start为block左上角的点，然后画室内机、边框和标签
        public void drawIndoorBlock(BlockNode bNode, Point start)
        {
            // A name with a dash is read as multiple-count, then model. The count comes before the
            // first dash, and the model is everything after that dash. With no dash, the whole
            // name is the model and the type stays empty.
            int i = bNode.pos.row;  //室内机行数
            string nodeName = bNode.getNodeName();
            string indoorMultipleNum = "";
            string IndoorType = "";
            string IndoorModel = nodeName;
            if (nodeName.Contains("-"))
            {
                indoorMultipleNum = nodeName.Split('-')[0];
                // Substring from the first dash on, so for "2-AB-C" the model is "AB-C" and the
                // count is "2".
                IndoorModel = nodeName.Substring(nodeName.IndexOf('-') + 1, nodeName.Length - nodeName.IndexOf('-') - 1);
                IndoorType = pipeLine.getIndoorType(IndoorModel);
            }
            Bitmap indoor_img = getIndoorPicture(IndoorType);
            // The picture fills the left half of the cell, from a quarter to three quarters of its
            // height.
            board.getShapes().addImgBox(NodeType.Indoor, bNode.pos, IndoorType, indoorMultipleNum, IndoorModel, start.X, start.Y + gridHeight / 4, start.X + gridHeight / 2, start.Y + gridHeight * 3 / 4, indoor_img,  board.CreationPenColor, board.CreationPenWidth);
            Point point1 = new Point(start.X + gridWidth / 2, start.Y + 5);
            // Frame runs from the cell's middle to 10 px past the next cell's middle, and from 5
            // px below the top to the bottom edge.
            Point point2 = new Point(point1.X + gridWidth + 10, point1.Y + gridHeight - 5);
            board.drawRectangle(point1, point2);
            RichTextBox richTextBox = new RichTextBox();
            richTextBox.Text = indoorMultipleNum + "\n" + IndoorModel;
            BoxTesto bTxt = new BoxTesto(point1.X + 2, point1.Y + gridHeight / 2 - 20, point1.X + 2, point2.Y - 20);
            // Registered at the node's table position, not the diagram row.
            board.addToElePositionDict(NodeType.Indoor, bNode.pos, bTxt);
            board.getShapes().addTextBox(bTxt, richTextBox, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);
        }

        public void drawBranchBlock(BlockNode bNode, Point start)
        {
        }

        /// <summary>
        /// Clears the registry and all shapes, swaps in the given table, and redraws the whole net
        /// from the origin. The verify flag is not read. ControllerInfo and TeleControllerInfo are
        /// not cleared, so earlier tallies are kept.
        /// </summary>
        public void reDraw(BlockNode[,] newBlockNodeTable, bool verify)
        {
            board.getElementPositonDict().Clear();
            board.getShapes().removeAllObject();
            blockNodeTable = newBlockNodeTable;
            drawAirconditionerTransmissonNet(0, 0);
            board.redraw(true);
        }

        /// <summary>
        /// Step 0 adds the extended controller wires; step 3 removes them by rebuilding the base
        /// picture. Other steps and picType have no effect.
        /// </summary>
        public void menuCmd(Init.PictureType picType, int step)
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

        private void UnLinkeAllControllerLine()
        {
            // Rebuilding from the same table leaves only what drawAirconditionerTransmissonNet
            // creates, which does not include column-6 lines.
            reDraw(blockNodeTable, false);
        }

        /// <summary>
        /// Extends each column-4 controller anchor by one cell into a column-6 line and adds a "set
        /// wire" label. Rows that already have a column-6 line are skipped, so repeat calls add
        /// nothing.
        /// </summary>
        private void LinkAllControllerLine()
        {
            //获取所有控制器位置和种类,所有室内机位置，建立链接
            //1.生成当前画的连接线
            Console.WriteLine("LinkController line...");
            Dictionary<string, Ele> tempDict = board.getElementPositonDict();
            // New elements are gathered here instead of being added during the loop, because
            // changing a Dictionary while enumerating it makes the enumerator throw.
            Dictionary<string, Ele> newLineDict = new Dictionary<string, Ele>();
            foreach (string key in tempDict.Keys)
            {
                if (key.StartsWith(NodeType.Line.ToString()))
                {
                    Ele line = tempDict[key];
                    Console.WriteLine("NodeType:{0},Position:{1},{2}", key, line.getPos().row, line.getPos().col);
                    if (line.getPos().col == 4)
                    {   //第4列控制器的连接线
                        // The check assumes registry keys of the form Type-row-col; for row 2 it
                        // looks for "Line-2-6".
                        string lineKey = NodeType.Line.ToString() + "-" + line.getPos().row + "-" + (line.getPos().col + 2);     //不在dict中，说明还不存在row行的线
                        if (!tempDict.ContainsKey(lineKey))
                        {
                            // Runs from the anchor's x to one cell past its end x. For an anchor
                            // at x=460 in column 4, the line runs from 460 to 560.
                            Linea l2 = new Linea(line.getX(), line.getY(), line.getX1() + gridWidth, line.getY(), new Position(line.getPos().row, line.getPos().col + 2), NodeType.Line);
                            newLineDict.Add(lineKey, l2);
                            board.drawLine(l2);
                            string setw = "set wire";
                            Point tp1 = new Point(line.getX() + gridWidth / 2 - 20, line.getY() - 20);
                            Point tp2 = new Point(line.getX() + gridWidth / 2 + 30, line.getY());
                            BoxTesto tt = new BoxTesto(tp1.X, tp1.Y, tp2.X, tp2.Y, line.getPos(), NodeType.Length);
                            // Keyed at the anchor's own position (column 4), which tells the
                            // second loop to register it as a Length element.
                            string lengthKey = NodeType.Length.ToString() + "-" + line.getPos().row + "-" + line.getPos().col;
                            newLineDict.Add(lengthKey, tt);
                            board.drawText(tt, setw);
                        }
                    }
                }
            }

            //为连接线添加相应的数据对象
            foreach (string newLineKey in newLineDict.Keys)
            {
                Ele newLine = newLineDict[newLineKey];
                // Entries at column 6 are the new lines and go in as Line. Entries at column 4 are
                // the labels and go in as Length.
                if (newLine.getPos().col != 4)
                {
                    board.addToElePositionDict(NodeType.Line, newLine.getPos(), newLine);
                }
                if (newLine.getPos().col == 4)
                {
                    board.addToElePositionDict(NodeType.Length, newLine.getPos(), newLine);
                }
            }
            //重画
            board.redraw(true);
        }

        /// <summary>
        /// Scans the whole registry and counts the nickname of every element whose key type matches
        /// the requested controller kind. The second dash-separated part of every key is parsed as
        /// an int before the type is compared, so each key must have a numeric second part.
        /// </summary>
        private void loopAllElements(NodeType nodeType)
        {
            Dictionary<string, Ele> tempDict = board.getElementPositonDict();
            foreach (string key in tempDict.Keys)
            {
                string keyType = key.Split('-')[0];
                string nickName = tempDict[key].getName();
                int row = Int32.Parse(key.Split('-')[1]);
                if (nodeType == NodeType.Contoroller)
                {
                    if (keyType == NodeType.Contoroller.ToString())
                    {
                        AddToControllerDict(row, tempDict[key].getNickName());
                    }
                }
                else if (nodeType == NodeType.TeleController)
                {
                    if (keyType == NodeType.TeleController.ToString())
                    {
                        AddToTeleControllerDict(row, tempDict[key].getNickName());
                    }
                }


            }
        }

        /// <summary>
        /// Get controller(126&58)Type From Transmission
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetTransmissionControllerInfo()
        {
            if (ControllerInfo.Count == 0)
            {
                loopAllElements(NodeType.Contoroller);
            }
            return ControllerInfo;
        }


        /// <summary>
        /// Get controller(Tele) Type From Transmission
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetTransmissionTeleControllerInfo()
        {
            if (TeleControllerInfo.Count == 0)
            {
                loopAllElements(NodeType.TeleController);
            }
            return TeleControllerInfo;
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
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
