/*
 * Draws a photovoltaic system diagram onto the given vectShapes_photovoltaic canvas as soon as a
 * PhotovoltaicBoard is constructed. drawBoardsArray walks a grid of rows by cols+1 cells. Column 0
 * holds the outdoor unit, drawn once at the top, and every other cell holds one panel image. Wires
 * overlap across cells: the outdoor block draws a bus and a vertical drop, and each panel draws a
 * left stub back toward that drop and, except in the last column, a right wire into the next
 * panel. A labelled box below column 0 then shows pvBoardName.
 */
using System;
using System.Drawing;
using WindowsApplication1;
using WindowsApplication1.util;
using System.Windows.Forms;

namespace fennoVex.drawPicture
{
    /// <summary>
    /// 添加光伏板系统图绘制
    ///        光伏板aaa:
    ///   1   |  -|   |  -|   |  -|   |  -|...|  -|
    ///   0   |室外|- |#*|- |#*|- |#*|- |#*|...|#*|
    ///   0次*|总线|- |#*|- |#*|- |#*|- |#*|...|#*|
    ///   0次*| .. |- |#*|- |#*|- |#*|- |#*|...|#*|
    ///   0次*| .. |- |#*|- |#*|- |#*|- |#*|...|#*|
    ///        1#    2#    3#     4#    ....   8#
    /// </summary>
    class PhotovoltaicBoard
    {
        private vectShapes_photovoltaic board;
        private int rows;
        private int cols;
        private BlockNode outdoorNode;
        private String pvBoardName;
        /// <summary>
        /// Panel columns step by twice GRID_WIDTH, leaving a gap for wiring, while rows step by one
        /// GRID_HEIGTH.
        /// </summary>
        private int GRID_WIDTH = 100;
        private int GRID_HEIGTH = 100;

        public PhotovoltaicBoard(vectShapes_photovoltaic board, int serial, int paral,BlockNode outdoorNode, String pvBoardName)
        {
            this.board = board;
            this.rows = serial;
            this.cols = paral;
            this.outdoorNode = outdoorNode;
            this.pvBoardName = pvBoardName;

            // Drawing happens in the constructor, so every field must be assigned before this
            // call.
            drawBoardsArray();
        }

        private void drawBoardsArray()
        {
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < (cols + 1); c++)
                {
                    if (c == 0)
                    {
                        if (r == 0)
                        {
                            drawOutdoorBlock(r, c);
                        }
                    }
                    else
                    {
                        drawPVBoardBlock(r, c);
                    }
                }
            }
            drawPvBoardInfo(rows);
        }
        private void drawPvBoardInfo(int row)
        {
            // Sits just below the last panel row: rows = 3 gives a box from (0,300) to (100,400).
            Point start = new Point(0, row * GRID_HEIGTH);
            Point end = new Point(start.X + GRID_WIDTH, start.Y + GRID_HEIGTH);
            board.drawRectangle(start, end);

            BoxTesto boxTesto2 = new BoxTesto(start.X + 10, start.Y + GRID_HEIGTH / 2 -10, end.X, start.Y + GRID_HEIGTH / 2+20);
            board.drawText(boxTesto2, pvBoardName);
        }
        private void drawOutdoorBlock(int row, int col)
        {
            String outdoorName = outdoorNode.getNodeName();
            Console.WriteLine("OutdoorName:{0}",outdoorName);
            Point start = new Point(col * 2 * GRID_WIDTH, row * 2 * GRID_HEIGTH);
            Point end = new Point(start.X + GRID_WIDTH, start.Y + GRID_HEIGTH);

            BoxTesto boxTesto = new BoxTesto(start.X , end.Y, start.X + GRID_HEIGTH, end.Y + GRID_HEIGTH / 2);
            board.drawText(boxTesto, outdoorName);

            System.Drawing.Bitmap image1 = Properties.Resources.guangfu;
            board.drawImgBox(start, end, NodeType.Outdoor, new Position(row, col), "photovoltaic", "", image1);

            // 光伏板总线
            Linea line1 = new Linea(end.X, start.Y + GRID_HEIGTH / 2, end.X + GRID_WIDTH + 20, start.Y + GRID_HEIGTH / 2);
            board.drawLine(line1);


            // 垂直线到下面节点，模拟室外单元单光伏箱的分组分路接线
            Linea line2 = new Linea(end.X + GRID_WIDTH / 2, line1.getY(), end.X + GRID_HEIGTH / 2, end.Y + (rows - 1) * GRID_HEIGTH - GRID_HEIGTH / 2);
            board.drawLine(line2);
        }

        private void drawPVBoardBlock(int row, int col)
        {
            Point start = new Point(col * 2 * GRID_WIDTH, row * GRID_HEIGTH);
            Point end = new Point(start.X + GRID_WIDTH, start.Y + GRID_HEIGTH);

            System.Drawing.Bitmap image1 = Properties.Resources.vrf_board;
            board.drawImgBox(start, end, NodeType.PVPannel, new Position(row, col), "PVPannel", "", image1);

            // 接线
            Linea line1 = new Linea(start.X - GRID_WIDTH / 2, start.Y + GRID_HEIGTH / 2, start.X + 20, start.Y + GRID_HEIGTH / 2);
            board.drawLine(line1);

            // The last column gets no right wire, since nothing lies to its right.
            if (col != cols)
            {
                // col 1 gives x 280 to 420, reaching 20 into the next panel, which starts at 400.
                Linea line2 = new Linea(end.X - 20, start.Y + GRID_HEIGTH / 2, end.X + GRID_WIDTH + 20, start.Y + GRID_HEIGTH / 2);
                board.drawLine(line2);
            }
        }
    }
}
