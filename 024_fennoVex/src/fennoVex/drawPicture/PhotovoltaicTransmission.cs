/*
 * Draws a wiring and control diagram for outdoor and indoor units onto a photovoltaic drawing
 * board, using a two-dimensional table of block nodes as input. drawAirconditionerTransmissonNet
 * first gathers the outdoor and indoor nodes into two lists. It then walks a grid of six columns,
 * with one row for each entry of the longer list, and drawBlock sends each cell by column to
 * outdoor, pipe, indoor, wire-controller or remote-controller drawing. Drawn elements are
 * registered in the board's element position dictionary, whose keys the code reads as
 * type-row-col. LinkAllControllerLine and the controller-count getters later scan that dictionary,
 * so they only see what the last draw registered.
 */
using fennoVex.Properties;
using WindowsApplication1;
using WindowsApplication1.util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace fennoVex.drawPicture
{
    class PhotovoltaicTransmission : drawPicture
    {
        /// <summary>
        /// Drawing surface for every draw call in this class, and owner of the element position
        /// dictionary that links and counts are read from.
        /// </summary>
        WindowsApplication1.vectShapes_photovoltaic board;
        WindowsApplication1.Shapes shapes;

        PhotovoltaicPipeLine pipeLine;

        /// <summary>
        /// Source grid, replaced by reDraw; when it is null the node lists keep whatever the
        /// previous draw left in them.
        /// </summary>
        BlockNode[,] blockNodeTable;

        string className = "PhotovoltaicTransmission";

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Cell size in drawing units. Row spacing in drawAirconditionerTransmissonNet also uses
        /// gridWidth, so changing only gridHeight moves shapes inside a cell without changing the
        /// row pitch.
        /// </summary>
        int gridWidth = 100;
        int gridHeight = 100;

        /// <summary>
        /// Filled in row-major scan order; a node's index in its list becomes its drawing row.
        /// </summary>
        List<BlockNode> INDOOR_LIST = new List<BlockNode>();
        List<BlockNode> OUTDOOR_LIST = new List<BlockNode>();

        /// <summary>
        /// Nickname-to-count tallies, built lazily by the Get...Info methods. Once a tally is
        /// non-empty it is returned without rescanning, and reDraw does not clear it.
        /// </summary>
        Dictionary<string, int> ControllerInfo = new Dictionary<string, int>();  //标注控制器信息，用于添加到材料统计表
        Dictionary<string, int> TeleControllerInfo = new Dictionary<string, int>();  //标注控制器信息，用于添加到材料统计表

        /// <summary>
        /// Builds a PhotovoltaicPipeLine on the same board and table; outdoor drawing and indoor
        /// picture and type lookup go through it. reDraw replaces this class's table field but does
        /// not rebuild pipeLine.
        /// </summary>
        public PhotovoltaicTransmission(WindowsApplication1.vectShapes_photovoltaic board, BlockNode[,] blockNodeTable,string className,int projectId)
        {
            this.board = board;
            this.shapes = board.getShapes();
            this.blockNodeTable = blockNodeTable;
            this.className = className;
            pipeLine = new PhotovoltaicPipeLine(board, blockNodeTable,this.className,projectId);
        }

        /// <summary>
        /// Init the indoorList and outdoorList
        /// </summary>
        private void initIndoorAndOutdoor()
        {
            // Cleared before each scan so that repeated draws do not append the same nodes twice.
            INDOOR_LIST.Clear();  //室内机集合
            OUTDOOR_LIST.Clear();  //室外机集合

            // Every cell must be non-null, because reading .type on a null cell throws; cells of
            // any other type are skipped.
            int row = blockNodeTable.GetLength(0);
            int col = blockNodeTable.GetLength(1);
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    //顺序添加室内机和室外机到集合中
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

        /// <summary>
        /// Draw The Transimission Net Picture
        /// </summary>
        /// <param name="startX">Start Position(x,y)</param>
        /// <param name="startY"></param>
        public void drawAirconditionerTransmissonNet(int startX, int startY)
        {

            if (blockNodeTable != null)
            {
                initIndoorAndOutdoor();
            }

            // One row for each entry of the longer list. For example, 2 outdoor and 5 indoor units
            // give 5 rows, and the rows past 2 get nothing in column 0.
            int row = Math.Max(OUTDOOR_LIST.Count, INDOOR_LIST.Count);
            int col = 5;

            for (int i = 0; i < row; i++)
            {
                // col is 5, but j runs from 0 to 5, so six columns (0 to 5) are drawn per row.
                for (int j = 0; j < col + 1; j++)
                {
                    // Cell (i, j) covers the area from (startX+100j, startY+100i) to 100 units
                    // right and down.
                    Point s = new Point(startX + j * gridWidth, startY + i * gridWidth);
                    Point t = new Point(s.X + gridWidth, s.Y + gridWidth);
                    drawBlock(s, t, i, j);
                }
            }
        }



        /// <summary>
        /// Draw the graphics for each node in the block Table of transmission Net
        /// </summary>
        /// <param name="s">The left-corner of this node in picture</param>
        /// <param name="t">The right-corner of this node in picture</param>
        /// <param name="row">The row of this node's position</param>
        /// <param name="col">The col of this node's position</param>
        private void drawBlock(Point s, Point t, int row, int col)
        {
            // Column map: 0 outdoor, 1 branch pipe, 2 water pipe, 3 indoor, 4 wire controller, 5
            // remote controller.
            if (col == 0)  //外机所在列
            {
                if (row < OUTDOOR_LIST.Count)   //如果集合中有外机
                {
                    drawOutdoorBlock(OUTDOOR_LIST[row], s);
                }
            }
            else if (col == 1)  //分歧管及水管的画法相同
            {
                // Columns 1 and 2 share one method, which tells them apart by col.
                drawPolygonalLine(s, t, row, col);
            }
            else if (col == 2)  //分歧管及水管的画法相同
            {
                drawPolygonalLine(s, t, row, col);
            }
            else if (col == 3)  //室内机所在列
            {
                if (row < INDOOR_LIST.Count)    //如果集合中有室内机
                {
                    drawIndoorBlock(INDOOR_LIST[row], s);
                }
            }
            else if (col == 4)
            {
                //控制器所在列，画出图标，并在左上角标注控制器名称
                drawControllerBlock(s, t, row, col);
            }
            else if (col == 5)
            {
                drawTeleController(s, t, row, col);
            }
        }

        /// <summary>
        /// 是否为风道机
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool isIndoorDuctType(int row)
        {
            // Caller must pass row < INDOOR_LIST.Count, or the list index throws. The match is a
            // plain substring test on the node name.
            BlockNode bNode = INDOOR_LIST[row];
            //如果室内机型名称包含"PH/A" "PLS/A" "PHS/A" 认为该室内机为风道机
            if (bNode.getNodeName().Contains("PH/A") || bNode.getNodeName().Contains("PLS/A") || bNode.getNodeName().Contains("PHS/A"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 绘制遥控器图形
        /// </summary>
        /// <param name="s"></param>
        /// <param name="t"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        private void drawTeleController(Point s, Point t, int row, int col)
        {
            //该行没有室内机或室内机为风道机时不绘制遥控器
            if (row >= INDOOR_LIST.Count || isIndoorDuctType(row))
                return;

            //画出在线遥控器的图标
            s = new Point(s.X + gridWidth * 3 / 2, s.Y);
            // Both corners move right by gridWidth*3/2 (150), so the remote-controller icon sits
            // to the right of its cell.
            t = new Point(t.X + gridWidth * 3 / 2, t.Y);

            // The position is (row, 5), which is the key used for the icon and for the counted
            // label.
            Position pos = new Position(row, col);
            Bitmap teleContollerPic = Resources.YAP1F_small;
            string teleContollerName = "YAP1F";
            string nodeInformation = teleContollerName;
            // Maps the fixed model "YAP1F" to its customer-facing type; that string becomes the
            // label text and the counted nickname.
            string controllerType = HeatRecoveryTransmission.getTeleControllerCustomerType(nodeInformation);
            // Icon box runs from (s.X, s.Y+20) to (s.X+75, s.Y+80), using gridHeight/5, 3/4 and
            // 3/5 of 100.
            Point locationOfTeleController = new Point(s.X, s.Y + gridHeight / 5);
            Point locationTwoOfTeleController = new Point(locationOfTeleController.X + gridHeight * 3 / 4, locationOfTeleController.Y + gridHeight * 3 / 5);
            board.drawImgBox(locationOfTeleController, locationTwoOfTeleController, NodeType.TeleController, pos, "", controllerType, teleContollerPic);

            // Registered under NodeType.TeleController, which is the type prefix loopAllElements
            // matches when counting remote controllers.
            BoxTesto contollerBox = new BoxTesto(locationOfTeleController.X + 20, locationOfTeleController.Y - 10, locationOfTeleController.X + 40, locationOfTeleController.Y, pos, NodeType.Contoroller);
            contollerBox.setNickName(controllerType);
            board.addToElePositionDict(NodeType.TeleController, pos, contollerBox);
            board.drawText(contollerBox, controllerType);
        }

        /// <summary>
        /// 绘制控制器和控制器线
        /// </summary>
        /// <param name="s"></param>
        /// <param name="t"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        private void drawControllerBlock(Point s, Point t, int row, int col)
        {
            // The position is (row, 4); the marker line, icon and label of this cell all use it.
            Position controllerPos = new Position(row, col);
            //控制线
            //第一段线，从室外机到控制器

            #region connection line
            Point s1 = new Point(s.X + gridWidth / 2 + 10, s.Y + gridHeight / 4 + 10);
            // s1 is (s.X+60, s.Y+35), and t1 is one grid width further right.
            Point t1 = new Point(s1.X + gridWidth, s1.Y);
            // Each marker line starts and ends at the same point. The column-4 marker is what
            // LinkAllControllerLine later extends into a visible 100-unit line at column 6.
            Linea line1 = new Linea(s1.X, s1.Y, s1.X, s1.Y, controllerPos, NodeType.Line);
            board.addToElePositionDict(NodeType.Line, controllerPos, line1);
            board.drawLine(line1);

            // Second marker at (row, 5), placed at t1.
            Linea line2 = new Linea(t1.X, s1.Y, t1.X, s1.Y, new Position(controllerPos.row, controllerPos.col + 1), NodeType.Line);
            board.addToElePositionDict(NodeType.Line, new Position(controllerPos.row, controllerPos.col + 1), line2);
            board.drawLine(line2);


            //第一条控制线的线长标注
            Point wireLength1 = new Point(s1.X - 30, s1.Y - 15);
            // This wire-length text is not added to the element dictionary, so the link and count
            // passes never see it.
            BoxTesto wireLengthText1 = new BoxTesto(wireLength1.X, wireLength1.Y, wireLength1.X, wireLength1.Y);
            board.drawText(wireLengthText1, "H1.H2");

            //第二段线，从控制器延伸出控制器图标
            Bitmap contollerPic = Resources.xiankong_small;
            // Controller icon is a 50 by 50 box whose top-left is (t1.X, s.Y+25).
            Point s2 = new Point(t1.X, s.Y + gridHeight / 4);
            Point t2 = new Point(s2.X + gridHeight / 2, s2.Y + gridHeight / 2);

            string controllerName = "XK46";
            // Maps the fixed model "XK46" to a customer name, which is used as the label text and
            // as the nickname that GetTransmissionControllerInfo counts.
            string customerName = HeatRecoveryTransmission.getWireControllerCustomerType(controllerName);
            board.drawImgBox(s2, t2, NodeType.Contoroller, controllerPos, "", customerName, contollerPic);
            BoxTesto contollerBox = new BoxTesto(s2.X + 10, s2.Y - 10, s2.X, s2.Y, controllerPos, NodeType.Contoroller);
            contollerBox.setNickName(customerName);
            // Registered as Contoroller at (row, 4); loopAllElements counts entries with this type
            // prefix.
            board.addToElePositionDict(NodeType.Contoroller, controllerPos, contollerBox);
            board.drawText(contollerBox, customerName);
            #endregion
        }

        /// <summary>
        /// Draw polyLine of Branchpipe and Waterpipe
        /// </summary>
        /// <param name="start">left-top corner of the block</param>
        /// <param name="end">right-bottom corner of the block</param>
        /// <param name="row">Row</param>
        /// <param name="col">Col</param>
        private void drawPolygonalLine(Point start, Point end, int row, int col)
        {
            // The branch-pipe column draws only on row 0; every other row is left empty.
            if (col == 1)   //Branchpipe B1 B2
            {
                if (row == 0)//室外机与第一个分歧管的连接线
                {
                    Point s1 = new Point(start.X + gridWidth / 4, end.Y);
                    Point s2 = new Point(s1.X, s1.Y - gridHeight / 4);
                    // Only s3 to s4 is drawn: a horizontal line across the middle of the cell,
                    // from (start.X, start.Y+50) to (end.X, start.Y+50).
                    Point s3 = new Point(start.X, start.Y + gridHeight / 2);
                    Point s4 = new Point(end.X, start.Y + gridHeight / 2);   //水平线
                    List<Point> pointList = new List<Point>();

                    board.drawLine(s3, s4);

                    #region 控制线及文字标注
                    string controllerLineLength = "set wire";
                    // Label box runs from (s4.X-40, s4.Y-20) to (s4.X+40, s4.Y) and is registered
                    // as Length at (0, 1).
                    Point LocationControllerLineLabel = new Point(s4.X - 40, s4.Y - 20);
                    Point LocationControllerLineLabel2 = new Point(LocationControllerLineLabel.X + 80, s4.Y);
                    BoxTesto controllerLineText = new BoxTesto(LocationControllerLineLabel.X, LocationControllerLineLabel.Y, LocationControllerLineLabel2.X, LocationControllerLineLabel2.Y, new Position(row, col), NodeType.Length);
                    board.addToElePositionDict(NodeType.Length, new Position(row, col), controllerLineText);
                    board.drawText(controllerLineText, controllerLineLength);
                    #endregion

                    //管长标注
                    Point label = new Point(s3.X - 30, s3.Y);
                    // The pipe-length text sits 30 units left of the line start and is not
                    // registered in the dictionary.
                    BoxTesto boxtestoLenght = new BoxTesto(label.X, label.Y, label.X, label.Y);
                    board.drawText(boxtestoLenght, "D1.D2");

                }
            }
            else if (col == 2)  //Water Pipe
            {
                if (row == 0)       //入水管    
                {
                    // Row 0 path, traced with start (200,0) and end (300,100): (200,50) → (300,50)
                    // → (275,75) → (275,100), a horizontal run and then a drop into the next row.
                    Point s1 = new Point(start.X, start.Y + gridHeight / 2);   //水平线
                    Point s2 = new Point(end.X, s1.Y);
                    //协议水管（从第一个分歧管延伸出来的水管）
                    Point s3 = new Point(end.X - gridHeight / 4, end.Y - gridHeight / 4);
                    Point s4 = new Point(s3.X, end.Y);
                    List<Point> pointList = new List<Point>();
                    pointList.Add(s1);
                    pointList.Add(s2);
                    pointList.Add(s3);
                    pointList.Add(s4);
                    drawLineList(pointList);

                    //管长标注
                    Point label = new Point(s2.X - 5, s2.Y + 10);
                    BoxTesto boxtestoLenght = new BoxTesto(label.X, label.Y, label.X, label.Y);
                    board.drawText(boxtestoLenght, "D1.D2");

                }
                else if (row < INDOOR_LIST.Count)
                {
                    // Traced with start (200,100) and end (300,200): (275,100) → (275,125) →
                    // (300,150) → (275,175) → (275,200), so the riser meets the next row's top at
                    // x=275.
                    Point s1 = new Point(end.X - gridHeight / 4, start.Y);
                    Point s2 = new Point(s1.X, start.Y + gridHeight / 4);    //竖线
                    Point s3 = new Point(end.X, start.Y + gridHeight / 2);   //水平线
                    Point s4 = new Point(s1.X, start.Y + gridHeight * 3 / 4);
                    Point s5 = new Point(s1.X, end.Y);
                    List<Point> pointList = new List<Point>();
                    pointList.Add(s1);
                    pointList.Add(s2);
                    pointList.Add(s3);
                    // On the last indoor row the path stops at (300,150), so the riser does not
                    // continue below the final indoor unit.
                    if (row != INDOOR_LIST.Count - 1)
                    {
                        pointList.Add(s4);
                        pointList.Add(s5);
                    }
                    drawLineList(pointList);

                    //管长标注

                    Point label = new Point(s3.X - 5, s3.Y + 10);
                    BoxTesto boxtestoLenght = new BoxTesto(label.X, label.Y, label.X, label.Y);
                    board.drawText(boxtestoLenght, "D1.D2");

                }
            }
        }

        public void drawLineList(List<Point> pointList)
        {
            // Draws a segment between each pair of consecutive points, with ++i advancing the
            // index inside the body. n points give n-1 segments, and 0 or 1 points draw nothing.
            for (int i = 0; i + 1 < pointList.Count; )
            {
                Point s = pointList[i];
                Point e = pointList[++i];
                board.drawLine(s, e);
            }
        }

        /// <summary>
        /// The outdoor drawing comes entirely from PhotovoltaicPipeLine.
        /// </summary>
        public void drawOutdoorBlock(BlockNode bNode, Point start)
        {
            pipeLine.drawOutdoorBlock(bNode, start);
        }

        /// <summary>
        /// 根据提供的type获取对应的室内机图片数据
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

        public void drawIndoorBlock(BlockNode bNode, Point start)
        {
            int col = bNode.pos.row;
            string nodeInformation = bNode.getNodeName();
            string capacity = "";
            string type = "";
            string modelStr = nodeInformation;
            // The name is split at the first '-': "36-X-Y" gives capacity "36" and model "X-Y".
            // With no dash, capacity and type stay "", and modelStr is the whole name.
            if (nodeInformation.Contains("-"))
            {
                capacity = nodeInformation.Split('-')[0];
                modelStr = nodeInformation.Substring(nodeInformation.IndexOf('-') + 1, nodeInformation.Length - nodeInformation.IndexOf('-') - 1);
                type = pipeLine.getIndoorType(modelStr);
            }
            // The picture is looked up by type, which may be "" when the name had no dash. The
            // icon box spans (start.X, start.Y+25) to (start.X+50, start.Y+75).
            Bitmap pic = getIndoorPicture(type);
            //根据容量信息构造并添加图片
            board.getShapes().addImgBox(NodeType.Indoor, bNode.pos, type, capacity, modelStr, start.X, start.Y + gridHeight / 4, start.X + gridHeight / 2, start.Y + 3 * gridHeight / 4, pic, board.CreationPenColor, board.CreationPenWidth);

            //画节点上方带方框的型号和容量	
            Point textBoxStart = new Point(start.X + gridWidth / 2, start.Y + 5);
            // The framing rectangle spans (start.X+50, start.Y+5) to (start.X+160, start.Y+100),
            // to the right of the icon.
            Point textBoxEnd = new Point(textBoxStart.X + gridWidth + 10, textBoxStart.Y + gridHeight - 5);
            board.drawRectangle(textBoxStart, textBoxEnd);
            // The RichTextBox only carries the text: capacity on the first line and model on the
            // second.
            RichTextBox RichTextTarget = new RichTextBox();
            RichTextTarget.Text = capacity + "\n" + modelStr;

            BoxTesto boxtestoIndoor = new BoxTesto(textBoxStart.X + 2, textBoxStart.Y + gridHeight / 2 - 20, textBoxStart.X + 2, textBoxEnd.Y - 20);
            // Keyed by the node's own pos from the table, not by its drawing row.
            board.addToElePositionDict(NodeType.Indoor, bNode.pos, boxtestoIndoor);
            board.getShapes().addTextBox(boxtestoIndoor, RichTextTarget, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);
        }

        public void drawBranchBlock(BlockNode bNode, Point start)
        {

        }

        /// <summary>
        /// Clears the dictionary and shapes before drawing, so old positions are not mixed with new
        /// ones; drawing always starts at the origin (0,0).
        /// </summary>
        public void reDraw(BlockNode[,] newBlockNodeTable, bool verify)
        {
            //Init The elePosition Dict
            board.getElementPositonDict().Clear();
            board.getShapes().removeAllObject();

            blockNodeTable = newBlockNodeTable;
            drawAirconditionerTransmissonNet(0, 0);
            board.redraw(true);
        }

        public void menuCmd(Init.PictureType picType, int step)
        {
            // Step 0 adds the controller links and step 3 removes them; any other step does
            // nothing.
            switch (step)
            {
                case 0:
                    LinkAllControllerLine();
                    break;
                case 3:
                    UnLinkeAllControllerLine();
                    break;
            }
        }

        private void UnLinkeAllControllerLine()
        {
            // Unlinking is a full redraw of the current table, which recreates only the
            // zero-length markers and so drops every link added before.
            reDraw(blockNodeTable, false);
        }

        private void LinkAllControllerLine()
        {
            // Works in two passes, because adding to eleDict while enumerating its Keys would make
            // the Dictionary enumerator throw; new items are collected in eleCollection first.
            Dictionary<string, Ele> eleDict = board.getElementPositonDict();


            Console.WriteLine("LinkController line...");
            //获取控件中的所有线条
            Dictionary<string, Ele> eleCollection = new Dictionary<string, Ele>();
            foreach (string key in eleDict.Keys)
            {
                if (key.StartsWith(NodeType.Line.ToString()))
                {
                    //根据key获取对应的position
                    Ele e = eleDict[key];

                    Console.WriteLine("NodeType:{0},Position:{1},{2}", key, e.getPos().row, e.getPos().col);
                    // Only the column-4 markers made by drawControllerBlock are extended.
                    if (e.getPos().col == 4)
                    {
                        // Checking for the column-6 key keeps a second link command from drawing
                        // duplicate lines.
                        string lineKey = NodeType.Line.ToString() + "-" + e.getPos().row + "-" + (e.getPos().col + 2);
                        //判断是否包含
                        if (!eleDict.ContainsKey(lineKey))
                        {
                            // The link runs horizontally from the marker's first point to 100
                            // units right of its second x. For a zero-length marker, that is
                            // exactly one grid width.
                            Linea line = new Linea(e.getX(), e.getY(), e.getX1() + 100, e.getY(), new Position(e.getPos().row, e.getPos().col + 2), NodeType.Line);
                            eleCollection.Add(lineKey, line);
                            board.drawLine(line);

                            //控制线和水管的线长标注
                            string controllerLineLength = "set wire";
                            Point LocationControllerLineLabel = new Point(e.getX() + gridWidth / 2 - 20, e.getY() - 20);
                            Point LocationControllerLineLabel2 = new Point(e.getX() + gridWidth / 2 + 30, e.getY());
                            // The label keeps the marker's column-4 position and is keyed as
                            // "Length-row-4".
                            BoxTesto controllerLineText = new BoxTesto(LocationControllerLineLabel.X, LocationControllerLineLabel.Y, LocationControllerLineLabel2.X, LocationControllerLineLabel2.Y, e.getPos(), NodeType.Length);
                            string textKey = NodeType.Length.ToString() + "-" + e.getPos().row + "-" + e.getPos().col;
                            eleCollection.Add(textKey, controllerLineText);
                            board.drawText(controllerLineText, controllerLineLength);
                        }
                    }
                }
            }

            //遍历eleCollection
            foreach (string key in eleCollection.Keys)
            {
                Ele line = eleCollection[key];


                // Column-4 entries are labels and column-6 entries are lines. For row 2,
                // "Length-2-4" is registered as Length at (2,4) and "Line-2-6" as Line at (2,6).
                if (line.getPos().col == 4)
                {
                    board.addToElePositionDict(NodeType.Length, line.getPos(), line);
                }
                else
                {
                    board.addToElePositionDict(NodeType.Line, line.getPos(), line);
                }
            }

            board.redraw(true);
        }

        /// <summary>
        /// 遍历控件集合
        /// </summary>
        /// <param name="nodeType"></param>
        private void loopAllElements(NodeType nodeType)
        {
            // Every dictionary key must split on '-' into at least two parts, with an integer
            // second part, or the index or int.Parse throws.
            Dictionary<string, Ele> dictControl = board.getElementPositonDict();
            foreach (string key in dictControl.Keys)
            {
                string[] arrStr = key.Split('-');
                string nodeTypeStr = arrStr[0];
                string name = dictControl[key].getName();
                int row = int.Parse(key.Split('-')[1]);
                if (nodeType == NodeType.Contoroller)
                {
                    if (nodeTypeStr == NodeType.Contoroller.ToString())
                    {
                        Ele ele = dictControl[key];
                        AddToControllerDict(row, ele.getNickName());
                    }
                }
                else if (nodeType == NodeType.TeleController)
                {
                    if (nodeTypeStr == NodeType.TeleController.ToString())
                    {
                        Ele ele = dictControl[key];
                        AddToTeleControllerDict(row, ele.getNickName());
                    }
                }
            }
        }

        /// <summary>
        /// 具体添加进入控制器数量的方法
        /// </summary>
        /// <param name="row"></param>
        /// <param name="controllerName"></param>
        public void AddToControllerDict(int row, string controllerName)
        {
            // Acts as an increment: the old count is read, removed, and re-added plus one. The row
            // is only used in the log line.
            int Num = 0;
            if (ControllerInfo.ContainsKey(controllerName))
            {
                Num = ControllerInfo[controllerName];
                ControllerInfo.Remove(controllerName);
            }
            Console.WriteLine("Add Controller[{0}] to ControllerDict pos:{1}!", controllerName, row);
            ControllerInfo.Add(controllerName, Num + 1);
        }

        /// <summary>
        /// 具体添加进遥控器的数量的方法
        /// </summary>
        /// <param name="row"></param>
        /// <param name="teleControllerName"></param>
        public void AddToTeleControllerDict(int row, string teleControllerName)
        {
            // Same increment scheme as AddToControllerDict, but on the remote-controller tally.
            int Num = 0;
            if (TeleControllerInfo.ContainsKey(teleControllerName))
            {
                Num = TeleControllerInfo[teleControllerName];
                TeleControllerInfo.Remove(teleControllerName);
            }
            Console.WriteLine("Add TeleController[{0}] to TeleControllerDict pos:{1}!", teleControllerName, row);
            TeleControllerInfo.Add(teleControllerName, Num + 1);
        }

        /// <summary>
        /// 获取控制器信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetTransmissionControllerInfo()
        {
            // The scan runs only while the tally is empty, so a drawing with no controllers is
            // rescanned on each call.
            if (ControllerInfo.Count == 0)
            {
                //从绘制的图中查询控制器个数
                loopAllElements(NodeType.Contoroller);
            }
            return ControllerInfo;
        }

        /// <summary>
        /// 获取遥控器信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetTransmissionTeleControllerInfo()
        {
            // Lazy in the same way: counts come from the last drawing that was registered, and
            // only when the tally is still empty.
            if (TeleControllerInfo.Count == 0)
            {
                //从绘制的图中查询控制器个数
                loopAllElements(NodeType.TeleController);
            }
            return TeleControllerInfo;
        }
        /// <summary>
        /// This member and each one below it throws NotSupportedException on every call.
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
