/*
 * Renders a photovoltaic piping diagram from a grid of block nodes onto a vectShapes_photovoltaic
 * board. On a verifying pass it also works out pipe diameters, branch-pipe models, pipe lengths
 * and a refrigerant supplement. reDraw is the entry point: with verify false it clears the board
 * and draws images, default length labels and model counts. With verify true it redraws the same
 * grid in REDRAW mode, querying the database for diameters and branch models and writing pipe
 * records into the shared LINENODE_TABLE. Afterwards it reads the length and diameter labels back
 * from the board's element-position dictionary, keyed "NodeType-row-col", checks them against
 * database ceilings and computes refrigerant totals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using WindowsApplication1;

namespace fennoVex.drawPicture
{
    using util = WindowsApplication1.util;
    /// <summary>
    /// Implements drawPicture for one board. The getters hand out the class's own dictionary
    /// objects rather than copies. LENGTH_INFO, COOLANT_INFO and the count dictionaries stay the
    /// same objects across passes, while PIPE_DICT is replaced on each verification.
    /// </summary>
    class PhotovoltaicPipeLine : drawPicture
    {

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Drawing target that also owns the element-position dictionary the verify pass reads
        /// lengths and diameters back from, so a label takes part in the checks only if it is
        /// registered there.
        /// </summary>
        private vectShapes_photovoltaic board;
        /// <summary>
        /// Grid indexed [row, col]. Every cell must hold a BlockNode, with empty cells typed
        /// NodeType.Null, because drawing calls methods on each one. Replaced by each reDraw call.
        /// </summary>
        private util.BlockNode[,] blockNodeTable;
        /// <summary>
        /// Connection obtained once in the constructor and passed to every database lookup. The
        /// lookups pass different numbers to getStaticAccess: 3 for indoor type, 4 for outdoor
        /// diameters, 11 and 12 for pipe diameters, 13 for branch model and 16 for refrigerant per
        /// length.
        /// </summary>
        private OleDbConnection con;

        /// <summary>
        /// Mode switch read by every draw method. False draws the first pass: images, default
        /// length labels and model counting. True draws the verification layer (diameter labels,
        /// branch models, LINENODE_TABLE records) on top of the shapes already on the board.
        /// </summary>
        private bool REDRAW;
        /// <summary>
        /// Outcome of the last checkLengthValidation; drawVerifyResult uses it to choose between
        /// the refrigerant text and the red notice.
        /// </summary>
        private bool isLengthValid;
        /// <summary>
        /// Returned by isThisFormVerified and set only by a verifying reDraw, so a non-verifying
        /// redraw leaves the previous value in place.
        /// </summary>
        private bool isPipeLinePicValid;
        /// <summary>
        /// 不同管径管长度字典
        /// </summary>
        private Dictionary<string, Dictionary<string, double>> PIPE_DICT;
        /// <summary>
        /// 图纸中的光伏信息
        /// </summary>
        private Dictionary<string, string> vrfBoardInfo;

        /// <summary>
        /// 管道长度校验结果提示语
        /// </summary>
        private class LengthCheckingResult
        {
            /// <summary>
            /// Messages that checkLengthValidation stores in LENGTH_CHECKING_RESULT. OK is only the
            /// initial value; the other three match the three checks in the order they are tried.
            /// </summary>
            public static readonly String OK = Init.guandaochangduizhangchang;
            public static readonly String TOTAL_LENGTH_EXCEED = Init.guandaochangduchao300;
            public static readonly String FURTHEST_INDOOR_LENGTH_EXCEED = Init.guandao120;
            public static readonly String FIRTHESTBRANCH_INDOOR_LENGTH_EXCEED = Init.guandao40;
        }
        /// <summary>
        /// Overwritten by the constructor argument. drawOutdoorBlock draws the connector to the
        /// right of the outdoor image only when it equals "PhotovoltaicPipeLine".
        /// </summary>
        private String className = "PhotovoltaicPipeLine";

        /// <summary>
        /// Cell size in pixels. drawAirconditionerPipePicture steps columns by gridWidth * 3 / 2
        /// and rows by gridWidth, so with 100 each cell is 150 wide and 100 high.
        /// </summary>
        private int gridWidth = 100;
        /// <summary>
        /// Used for vertical offsets inside a cell and for placement below the grid; the row step
        /// itself uses gridWidth, not this value.
        /// </summary>
        private int gridHeight = 100;


        /// <summary>
        /// Largest and smallest summed label length from an indoor unit up the tree, set by
        /// getAllIndoorToFirstBranch. Their difference goes into LENGTH_INFO as the
        /// farthest-to-nearest difference.
        /// </summary>
        private double IDR_TO_FIRST_BRANCH_MAX;
        private double IDR_TO_FIRST_BRANCH_MIN;
        /// <summary>
        /// Copy of IDR_TO_FIRST_BRANCH_MAX used for the farthest-unit check.
        /// </summary>
        private double FurthestIndoorLength;
        /// <summary>
        /// Furthest path minus the label at (0, 1), that is, the part of the furthest path after
        /// the main pipe.
        /// </summary>
        private double FirstBranchToFurthestIndoorLength;
        /// <summary>
        /// Name of the grid node with the longest path; appended in brackets to the notice when
        /// either of the last two length checks fails.
        /// </summary>
        private String FurthestIndoorName = "";
        /// <summary>
        /// Indoor height different related
        /// </summary>
        private double DELTAHEIGHT_UPPER_MAX;
        /// <summary>
        /// Receives the most negative indoor deltaHeight, or 0 when no unit has a negative value;
        /// checkLengthValidation negates it for LENGTH_INFO.
        /// </summary>
        private double DELTAHEIGHT_LOWER_MIN;
        /// <summary>
        /// Spread of deltaHeight over all indoor units, highest minus lowest.
        /// </summary>
        private double DELTAHEIGHT_IDU;
        /// <summary>
        /// indoor related
        /// </summary>
        private Dictionary<int, HeatRecoveryPipeLine.IDR_MSG> INDOOR_DICT = new Dictionary<int, HeatRecoveryPipeLine.IDR_MSG>();
        /// <summary>
        /// Number of drawn indoor units per model string. A first-pass draw adds one for each
        /// indoor block, and changeIndoorTypeToCountDict moves counts between models.
        /// </summary>
        public Dictionary<string, int> INDOOR_TYPE_T0_COUNT = new Dictionary<string, int>();
        /// <summary>
        /// Number of drawn outdoor units per model string, kept the same way as the indoor counts.
        /// </summary>
        public Dictionary<string, int> OUTDOOR_TYPE_T0_COUNT = new Dictionary<string, int>();
        /// <summary>
        /// Branch model name to the number of branches using it; cleared at the start of each
        /// verifying reDraw and refilled by drawBranchBlock.
        /// </summary>
        private Dictionary<string, int> BRANCHPIPE_DICT = new Dictionary<string, int>();
        /// <summary>
        /// Cache of capacity to branch model from query 13; only successful lookups are stored.
        /// </summary>
        private Dictionary<int, string> BRANCH_CAPACITY_DICT = new Dictionary<int, string>();

        /// <summary>
        /// Pipe records shared with PhotovoltaicPipeForm.lineNodeTableList for this project. The
        /// array object itself is held, so records written by setLineNodeInfo are visible through
        /// that list.
        /// </summary>
        private util.LineInfo[,] LINENODE_TABLE;

        /// <summary>
        /// Sum of the A and B refrigerant terms from the last verification, in kg or OZ depending
        /// on Init.UNIT.
        /// </summary>
        private double TotalCoolant = 0;
        /// <summary>
        /// Pipe-length refrigerant term in kg, computed when Init.UNIT is UNIT_INTERNATIONVER.
        /// </summary>
        private double CoolantSupplementOfA = 0;
        private double CoolantSupplementOfB = 0;
        /// <summary>
        /// Pipe-length term for the other unit setting, computed from the OZ/inch rate.
        /// </summary>
        private double CoolantSupplementOfA_Pound;
        private double CoolantSupplementOfB_Pound;
        /// <summary>
        /// Sum of all length labels, set by getTotalLength.
        /// </summary>
        private double TotalLength = 0;


        /// <summary>
        /// Starts as OK and is overwritten only when a check fails. A later passing check leaves
        /// the old message in place, and drawVerifyResult does not show it in that case.
        /// </summary>
        private String LENGTH_CHECKING_RESULT = LengthCheckingResult.OK;

        /// <summary>
        /// Length labels (keys starting with "Length") collected from the board during the last
        /// verification.
        /// </summary>
        private Dictionary<String, Ele> LENGTHDICT = new Dictionary<String, Ele>();
        /// <summary>
        /// Cache of diameter string to its {"kg/m", "OZ/inch"} values from query 16.
        /// </summary>
        private Dictionary<String, Dictionary<String, double>> DiameterToCoolantUnitDict = new Dictionary<String, Dictionary<String, double>>();
        /// <summary>
        /// Cache of length ceilings keyed by LowTempPipeLine.PipeType strings. A missing database
        /// row yields 0 and is not cached.
        /// </summary>
        private Dictionary<String, double> MAX_PIPE_LENGTH_DICT = new Dictionary<String, double>();

        /**管道长度信息和冷媒信息*/
        private Dictionary<String, double> LENGTH_INFO = new Dictionary<string, double>();
        /// <summary>
        /// Holds four keys, PipeBolut_Coolant_Kg/Pound and ModuleBolut_Coolant_Kg/Pound, which are
        /// removed and re-added on each verification so they reflect the latest pass.
        /// </summary>
        private Dictionary<String, double> COOLANT_INFO = new Dictionary<string, double>();



        /// <summary>
        /// Stores the board and grid and prepares empty pipe totals without drawing anything; a
        /// caller must run reDraw or drawAirconditionerPipePicture to put shapes on the board.
        /// projectId must have an entry in PhotovoltaicPipeForm.lineNodeTableList.
        /// </summary>
        public PhotovoltaicPipeLine(vectShapes_photovoltaic board, util.BlockNode[,] blockNodeTable, String className, int projectId)
        {

            LINENODE_TABLE = PhotovoltaicPipeForm.lineNodeTableList[projectId];

            this.con = ADO.database.getOleDbConnection();
            this.board = board;
            this.vrfBoardInfo = board.vrfBoardInfo;
            this.blockNodeTable = blockNodeTable;
            this.className = className;
            REDRAW = false;
            isPipeLinePicValid = false;
            // Gives PIPE_DICT its four empty inner dictionaries, so getPipeDict returns a usable
            // structure even before any verification.
            initPipeDict();

        }
        /// <summary>
        /// Rebuilds PIPE_DICT with empty gas/liquid, mm/inch inner dictionaries. The old outer
        /// dictionary is cleared before being replaced, so a reference obtained earlier from
        /// getPipeDict becomes empty instead of keeping stale totals. Called by the constructor and
        /// at the start of each getRelativeLength.
        /// </summary>
        private void initPipeDict()
        {
            if (PIPE_DICT != null)
            {
                PIPE_DICT.Clear();
            }
            PIPE_DICT = new Dictionary<string, Dictionary<string, double>>();
            PIPE_DICT.Add("gas_mm", new Dictionary<string, double>());
            PIPE_DICT.Add("liquid_mm", new Dictionary<string, double>());
            PIPE_DICT.Add("gas_inch", new Dictionary<string, double>());
            PIPE_DICT.Add("liquid_inch", new Dictionary<string, double>());
        }


        /// <summary>
        /// Counts one more unit of this model: a new model starts at 1, and an existing one goes
        /// from n to n + 1.
        /// </summary>
        private void addToIndoorTypeToCountDict(String indoorModel)
        {
            if (!INDOOR_TYPE_T0_COUNT.ContainsKey(indoorModel))
            {
                INDOOR_TYPE_T0_COUNT.Add(indoorModel, 1);
            }
            else
            {
                int i = INDOOR_TYPE_T0_COUNT[indoorModel];
                INDOOR_TYPE_T0_COUNT[indoorModel] = i + 1;
            }
        }
        /// <summary>
        /// Takes one unit away from the model's count. The key is kept even at 0, so counts can
        /// reach 0 or below; an unknown model only logs an error.
        /// </summary>
        private void deleteFromIndoorTypeToCountDict(String preIndoorModel)
        {

            if (INDOOR_TYPE_T0_COUNT.ContainsKey(preIndoorModel))
            {
                int i = INDOOR_TYPE_T0_COUNT[preIndoorModel];
                INDOOR_TYPE_T0_COUNT[preIndoorModel] = i - 1;
            }
            else
            {
                log.Error("INDOOR_TYPE_TO_COUNT_DICT " + INDOOR_TYPE_T0_COUNT.Keys + "do not cantain :" + preIndoorModel);
            }
        }
        private void deleteFromOutdoorTypeToCountDict(String preOutdoorModel)
        {

            if (OUTDOOR_TYPE_T0_COUNT.ContainsKey(preOutdoorModel))
            {
                int i = OUTDOOR_TYPE_T0_COUNT[preOutdoorModel];
                OUTDOOR_TYPE_T0_COUNT[preOutdoorModel] = i - 1;
            }
            else
            {
                log.Error("OUTDOOR_TYPE_TO_COUNT_DICT " + OUTDOOR_TYPE_T0_COUNT.Keys + "do not cantain :" + preOutdoorModel);
            }
        }

        /// <summary>
        /// Moves one count from the previous indoor model to the new one. When both names are equal
        /// nothing changes and an error is logged. newIndoorModel must not be null, since Equals is
        /// called on it.
        /// </summary>
        public void changeIndoorTypeToCountDict(util.Position pos, String newIndoorModel, String preIndoorModel)
        {

            util.BlockNode bNode = blockNodeTable[pos.row, pos.col];
            if (!newIndoorModel.Equals(preIndoorModel))
            {
                addToIndoorTypeToCountDict(newIndoorModel);
                deleteFromIndoorTypeToCountDict(preIndoorModel);
            }
            else
            {
                log.Error("new model and old model is the same!");
            }

        }



        /// <summary>
        /// Outdoor counterpart of changeIndoorTypeToCountDict: one count moves from the previous
        /// model to the new one, and equal names only log an error.
        /// </summary>
        public void changeOutdoorTypeToCountDict(util.Position pos, String newOutdoorModel, String preOutdoorModel)
        {

            util.BlockNode bNode = blockNodeTable[pos.row, pos.col];
            if (!newOutdoorModel.Equals(preOutdoorModel))
            {
                addToOutdoorTypeToCountDict(newOutdoorModel);
                deleteFromOutdoorTypeToCountDict(preOutdoorModel);
            }
            else
            {
                log.Error("new model and old model is the same!");
            }

        }
        /// <summary>
        /// Counts one more outdoor unit of this model, starting at 1 for a new model.
        /// </summary>
        private void addToOutdoorTypeToCountDict(String outdoorModel)
        {

            if (!OUTDOOR_TYPE_T0_COUNT.ContainsKey(outdoorModel))
            {
                OUTDOOR_TYPE_T0_COUNT.Add(outdoorModel, 1);
            }
            else
            {
                int i = OUTDOOR_TYPE_T0_COUNT[outdoorModel];
                OUTDOOR_TYPE_T0_COUNT[outdoorModel] = i + 1;
            }

        }

        /// <summary>
        /// System redraw caused by compelete pipeLine;
        /// getPipeLineLength;
        /// </summary>
        /// <param name="newBlockNodeTable"></param>
        public void reDraw(util.BlockNode[,] newBlockNodeTable, bool verify)
        {
            // Verify mode keeps every existing shape, so the first-pass length labels stay in the
            // element-position dictionary for the checks, with whatever text they hold now. It
            // also clears the branch counts that drawBranchBlock will refill. Non-verify mode
            // wipes the board and draws from scratch.
            if (verify)
            {
                REDRAW = true;
                BRANCHPIPE_DICT.Clear();
            }
            else
            {
                board.getShapes().removeAllObject();
                REDRAW = false;
            }


            // The new grid must be in place before drawing, since every draw method and the later
            // checks read blockNodeTable.
            blockNodeTable = newBlockNodeTable;
            drawAirconditionerPipePicture(0, 0);
            if (REDRAW)
            {
                // Drawing has to come first, because it registers the diameter and branch labels
                // that the checks and getRelativeLength read. checkLengthValidation then fills
                // LENGTHDICT, which the refrigerant calculation on the next line needs.
                isLengthValid = checkLengthValidation();
                // The refrigerant total is computed even when the length check fails, but
                // drawVerifyResult shows it only when the check passed.
                TotalCoolant = getCoolantOfADelta(LENGTHDICT) + getCoolantOfB();
                if (isLengthValid)
                {

                    isPipeLinePicValid = true;
                }
                else
                {
                    isPipeLinePicValid = false;
                }

                // The legend and result box are added only in verify mode.
                drawTips();
                drawVerifyResult();
            }
            board.redraw(true);

        }

        /// <summary>
        /// Draws the result box one row below the grid, treating the grid as at least 3 rows, which
        /// keeps the box below the legend drawn by drawTips (y up to 390). With 5 rows the box
        /// spans (0, 600) to (250, 700). It is registered under NodeType.Result at Position(rows,
        /// 0), a row index just past the grid.
        /// </summary>
        private void drawVerifyResult()
        {
            int rows = blockNodeTable.GetLength(0);
            rows = Math.Max(rows, 3);

            Point startPoint = new Point(0, gridHeight * (rows + 1));
            Point endPoint = new Point(startPoint.X + gridWidth * 2 + gridWidth / 2, startPoint.Y + gridHeight);
            board.drawRectangle(startPoint, endPoint);

            util.Position pos = new util.Position(rows, 0);
            BoxTesto textBox = new BoxTesto(startPoint.X + 5, startPoint.Y + 20, endPoint.X, startPoint.Y + 20, pos, util.NodeType.Result);// Result
            if (isLengthValid)
            {
                board.addToElePositionDict(util.NodeType.Result, pos, textBox);//Result
                String text = "Result:\nRefrigerant supplement:\n" + TotalCoolant;
                // Only UNIT_INTERNATIONVER gets "kg"; every other unit setting is labelled "(OZ)".
                if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                {
                    text += "kg";
                }
                else
                {
                    text += "(OZ)";
                }

                board.drawText(textBox, text);
            }
            else
            {
                board.addToElePositionDict(util.NodeType.Result, pos, textBox);
                board.drawText(textBox, "Notice:\n" + LENGTH_CHECKING_RESULT, System.Drawing.Color.Red);
            }
        }
        /// <summary>
        /// 描述的一个一个branch及其子节点的空调配管图
        /// </summary>
        public void drawAirconditionerPipePicture(int startX, int startY)
        {

            // Walks the grid row by row and places cell (i, j) at x = startX + j * 150, y = startY
            // + i * 100 with the default sizes. For example, cell (2, 3) starts at (450, 200) when
            // called with (0, 0).
            int treeHigh = blockNodeTable.GetLength(0);
            int treeWidth = blockNodeTable.GetLength(1);
            for (int i = 0; i < treeHigh; i++)
            {
                for (int j = 0; j < treeWidth; j++)
                {
                    Point s = new Point(startX + j * gridWidth * 3 / 2, startY + i * gridWidth);
                    Point t = new Point(s.X + gridWidth * 3 / 2, s.Y + gridWidth);
                    String testString = blockNodeTable[i, j].getNodeName();
                    drawBlock(s, t, blockNodeTable[i, j], i, j);
                }
            }
        }
        //绘制空调配管图解释
        private void drawTips()
        {
            // Places the legend two rows below its base position: a 100-pixel rule at y = 333 and
            // a text box from y = 315 to 390. The text explains the "gas x liquid" format used by
            // the diameter labels.
            int dalta = gridHeight * 2;
            Point upper_left1 = new Point(0, gridHeight + gridHeight / 3 + dalta);
            Point upper_right1 = new Point(gridWidth, upper_left1.Y);
            board.drawLine(upper_left1, upper_right1);

            BoxTesto textBox = new BoxTesto(0, gridHeight + 15 + dalta, gridWidth * 4 / 3, gridHeight * 2 - 10 + dalta);
            String text = ("axb" + "\n" + "a:Gas pipe diameter(mm)" + "\n" + "b:Liquid pipe diameter(mm)");
            // British units switch the legend to inches; any other setting keeps millimetres.
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                text = ("axb" + "\n" + "a:Gas pipe diameter(in)" + "\n" + "b:Liquid pipe diameter(in)");
            }
            board.drawText(textBox, text);
        }
        /// <summary>
        /// 渲染每个block，图片和文本
        /// </summary>
        /// <param name="s"></param>
        /// <param name="t"></param>
        /// <param name="bNode"></param>
        /// <param name="i"></param>
        /// <param name="j"></param>
        private void drawBlock(Point s, Point t, util.BlockNode bNode, int i, int j)
        {
            // Dispatches on node type; NodeType.Null and any type not listed here draw nothing.
            // Corner and vertical connector lines are drawn at x offset gridWidth, the same x
            // where branch images are centred, and a vertical line spans one cell height.
            util.NodeType type = bNode.type;
            if (type == util.NodeType.Null)
            {
                //nothing to do
            }
            else if (type == util.NodeType.Outdoor)
            {
                drawOutdoorBlock(bNode, s);
            }
            else if (type == util.NodeType.Indoor)
            {
                drawIndoorBlock(bNode, s);
            }
            else if (type == util.NodeType.LeftDownCorner)
            {
                board.drawDownCornerLine(bNode, s.X + gridWidth, s.Y);
            }
            else if (type == util.NodeType.Line)
            {
                board.drawVerticalLine(s.X + gridWidth, s.Y, gridHeight);
            }
            else if (type == util.NodeType.Branch)
            {
                drawBranchBlock(bNode, s);
            }
        }


        /// <summary>
        /// Splits the node name at its first dash: "A-B12" gives model "B12" and a fixed type
        /// label, while a name without a dash is used whole as the model with an empty type. The
        /// count and the image are added only in the first pass; the name text box is registered
        /// under NodeType.Outdoor in both passes.
        /// </summary>
        public void drawOutdoorBlock(util.BlockNode bNode, Point start)
        {
            String outdoorModel = bNode.getNodeName();
            String type = "";
            String model = "";
            if (outdoorModel.Contains("-"))
            {
                type = "光伏";
                model = outdoorModel.Substring(outdoorModel.IndexOf("-") + 1, outdoorModel.Length - outdoorModel.IndexOf("-") - 1);
            }
            else
            {

                model = outdoorModel;
            }
            if (!REDRAW)
            {
                addToOutdoorTypeToCountDict(model);

                System.Drawing.Bitmap picture = Properties.Resources.guangfu;

                Point left_up = new Point(start.X, start.Y);
                Point right_down = new Point(start.X + gridHeight, start.Y + gridHeight);
                board.drawImgBox(left_up, right_down, util.NodeType.Outdoor, bNode.pos, type, model, picture);

            }
            RichTextBox textBox = new RichTextBox();
            int capacity = bNode.getChildrenCapacity(bNode, blockNodeTable);
            textBox.Text = outdoorModel;

            BoxTesto outextBox = new BoxTesto(start.X, start.Y, start.X + gridWidth, start.Y + 20, bNode.pos, util.NodeType.Outdoor);
            board.addToElePositionDict(util.NodeType.Outdoor, bNode.pos, outextBox);


            board.getShapes().addTextBox(outextBox, textBox, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);


            // The connector runs 50 pixels from the image's right edge at mid-height; other
            // className values draw no connector.
            if (className == "PhotovoltaicPipeLine")
            {
                Point left = new Point(start.X + gridWidth, start.Y + gridHeight / 2);
                Point right = new Point(left.X + gridWidth / 2, left.Y);
                board.drawLine(left, right);
            }



        }

        private void drawPVpannel(Point start)
        {
            Point left_down = new Point(start.X + gridWidth / 2, start.Y + gridHeight);
            Point right_down = new Point(left_down.X, left_down.Y + gridHeight / 2);

            System.Drawing.Bitmap picture = Properties.Resources.vrf_board;

            Point left_up = new Point(start.X, right_down.Y);
            Point right_up = new Point(left_up.X + gridWidth, left_up.Y + gridHeight);
            board.drawImgBox(left_up, right_up, util.NodeType.PVPannel, new util.Position(1, 0), "PVPannel", "PVPannel", picture);


            String model = this.vrfBoardInfo["model"];
            int serial = int.Parse(this.vrfBoardInfo["serial"]);
            int parallel = int.Parse(this.vrfBoardInfo["parallel"]);
            String param = model + "\n" + serial + "x" + parallel;


            if (className == "PhotovoltaicPipeLine")
            {
                Point s = new Point(right_up.X, left_up.Y);
                Point t = new Point(s.X + gridWidth, s.Y + gridHeight);
                board.drawRectangle(s, t);
                BoxTesto param_text = new BoxTesto(s.X + 2, s.Y + 10, t.X - 2, t.Y - 10);
                board.drawText(param_text, param);

            }
            else if (className == "PhotovoltaicTransmission")
            {
                Point s = new Point(left_up.X, right_up.Y);
                Point t = new Point(s.X + gridWidth, s.Y + gridHeight);
                board.drawRectangle(s, t);
                BoxTesto param_text = new BoxTesto(s.X + 2, s.Y + 10, t.X - 2, t.Y - 10);
                board.drawText(param_text, param);

            }
            else if (className == "PhotovoltaicPower")
            {
                Point p = new Point(start.X + gridHeight / 2, right_up.Y - gridHeight - gridHeight / 2 - 20);
                Point q = new Point(p.X, p.Y + gridHeight / 2 + 20);
                board.drawLine(p, q);
                Point s = new Point(left_up.X, right_up.Y);
                Point t = new Point(s.X + gridWidth, s.Y + gridHeight);
                board.drawRectangle(s, t);
                BoxTesto param_text = new BoxTesto(s.X + 2, s.Y + 10, t.X - 2, t.Y - 10);
                board.drawText(param_text, param);

            }

        }

        /// <summary>
        /// Looks up the display type of an indoor model, first in the in-memory model dictionary
        /// from VRFIndoorUnit, then through query 3. The database column depends on
        /// Init.selectlangle. Languages other than English and Chinese, or a missing row, give an
        /// empty string.
        /// </summary>
        public String getIndoorType(String model)
        {
            String type = "";
            Dictionary<String, VRFIndoorUnit.IndoorItem> allIndoorItemsDict = VRFIndoorUnit.getIndoorModelDict();
            if (allIndoorItemsDict.ContainsKey(model))
            {

                VRFIndoorUnit.IndoorItem indoorItem = allIndoorItemsDict[model];
                type = indoorItem.getType();

            }
            else
            {
                System.Data.DataSet ds = fennoVex.ADO.database.getStaticAccess(con, 3, model);
                if (ds.Tables.Count > 0)
                {
                    System.Data.DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        switch (Init.selectlangle)
                        {
                            case "English":
                                type = (String)dt.Rows[0][("内机类型英语")];
                                break;
                            case "Chinese":
                                type = (String)dt.Rows[0][("内机类型")];
                                break;
                        }
                    }
                }
            }
            return type;
        }
        /// <summary>
        /// Chooses a small image for an indoor type text. The first seven checks use Contains and
        /// the last four Equals, and the first matching branch wins, so reordering them can change
        /// which image a type gets. An unmatched type falls back to indoor01; for languages other
        /// than English and Chinese the blank bitmap created first is returned.
        /// </summary>
        public System.Drawing.Bitmap getIndoorPicture(String type)
        {
            Bitmap indoor_img = new Bitmap(gridWidth / 2 + 20, gridHeight / 2 + 20);
            switch (Init.selectlangle)
            {
                case "English":
                    if (type.Contains("Low ESP fan coil(with water pump)"))
                    {
                        indoor_img = Properties.Resources.dijing_small;
                    }
                    else if (type.Contains("High ESP fan coil(with water pump)"))
                    {
                        indoor_img = Properties.Resources.gaojing_small;
                    }
                    else if (type.Contains("Large fan coil(without water pump)"))
                    {
                        indoor_img = Properties.Resources.dafengguan_small;
                    }
                    else if (type.Contains("Wall-mounted"))
                    {
                        indoor_img = Properties.Resources.bigua_small;
                    }
                    else if (type.Contains("Standard 4-way cassette"))
                    {
                        indoor_img = Properties.Resources.simian_small;
                    }
                    else if (type.Contains("Floor ceiling"))
                    {
                        indoor_img = Properties.Resources.zuodiao_small;
                    }
                    else if (type.Contains("Console"))
                    {
                        indoor_img = Properties.Resources.zuogua_small;
                    }
                    else if (type.Equals("Super High Duct Type"))
                    {
                        indoor_img = Properties.Resources.superhigh_small;
                    }
                    else if (type.Equals("1 Way Cassette"))
                    {
                        indoor_img = Properties.Resources._1way_small;
                    }
                    else if (type.Equals("Air Handler"))
                    {
                        indoor_img = Properties.Resources.airhandler_small;
                    }
                    else if (type.Equals("100% Fresh Air Handler Unit"))
                    {
                        indoor_img = Properties.Resources._100airhandler_small;
                    }
                    else
                    {
                        indoor_img = Properties.Resources.indoor01;
                    }
                    break;
                case "Chinese":
                    if (type.Contains("低静压风管机"))
                    {
                        indoor_img = Properties.Resources.dijing_small;
                    }
                    else if (type.Contains("高静压风管机"))
                    {
                        indoor_img = Properties.Resources.gaojing_small;
                    }
                    else if (type.Contains("大风管"))
                    {
                        indoor_img = Properties.Resources.dafengguan_small;
                    }
                    else if (type.Contains("壁挂机"))
                    {
                        indoor_img = Properties.Resources.bigua_small;
                    }
                    else if (type.Contains("四面出风"))
                    {
                        indoor_img = Properties.Resources.simian_small;
                    }
                    else if (type.Contains("座吊机"))
                    {
                        indoor_img = Properties.Resources.zuodiao_small;
                    }
                    else if (type.Contains("座挂机"))
                    {
                        indoor_img = Properties.Resources.zuogua_small;
                    }
                    else if (type.Equals("超高静压风管机"))
                    {
                        indoor_img = Properties.Resources.superhigh_small;
                    }
                    else if (type.Equals("单面出风天井机"))
                    {
                        indoor_img = Properties.Resources._1way_small;
                    }
                    else if (type.Equals("新风机"))
                    {
                        indoor_img = Properties.Resources.airhandler_small;
                    }
                    else if (type.Equals("新风机(100% fresh)"))
                    {
                        indoor_img = Properties.Resources._100airhandler_small;
                    }
                    else
                    {
                        indoor_img = Properties.Resources.indoor01;
                    }
                    break;
                default:
                    break;
            }
            return indoor_img;
        }

        /// <summary>
        /// Indoor names have the form tips-model, split at the first dash: "R1-M22" gives tips "R1"
        /// and model "M22", and only then is the type looked up. Without a dash the whole name is
        /// the model, tips and type stay empty, and getIndoorPicture uses its fallback image.
        /// </summary>
        public void drawIndoorBlock(util.BlockNode bNode, Point start)
        {
            String indoorModel = bNode.getNodeName();
            String type = "";
            String model = indoorModel;
            String tips = "";
            if (indoorModel.Contains("-"))
            {
                tips = indoorModel.Split('-')[0];
                model = indoorModel.Substring(indoorModel.IndexOf('-') + 1, indoorModel.Length - indoorModel.IndexOf('-') - 1);
                type = getIndoorType(model);
            }


            // Horizontal pipe stub on the left half of the cell, 50 pixels long at mid-height;
            // both passes place their labels relative to it.
            Linea length_line = new Linea(start.X, start.Y + gridWidth / 2, start.X + gridWidth / 2, start.Y + gridWidth / 2);

            // First pass: the Length label registered at the unit's position starts as "3m" or
            // "10ft". getLineLength, getTotalLength and getRelativeLength later parse this label.
            if (!REDRAW)
            {
                addToIndoorTypeToCountDict(model);
                board.getShapes().addLine(length_line, board.CreationPenColor, board.CreationPenWidth);
                String length = "3m";
                if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    length = "10ft";
                }

                BoxTesto length_text = new BoxTesto(length_line.getX(), length_line.getY() + 15, length_line.getX() + gridWidth / 2, length_line.getY() + 35, bNode.pos, util.NodeType.Length);//Length
                board.addToElePositionDict(util.NodeType.Length, bNode.pos, length_text);
                board.drawText(length_text, "" + length);
            }

            // Verify pass: diameters come from query 11 by the unit's capacity. The "gas x liquid"
            // label is registered under NodeType.Line at the same position as the Length label,
            // which is how getRelativeLength pairs a length with its diameter.
            if (REDRAW)
            {
                Dictionary<String, String> indoorPipeLineDictionary = getPipeDimensions(11, bNode.capacity);
                if (indoorPipeLineDictionary != null)
                {
                    if (indoorPipeLineDictionary.Count > 0)
                    {
                        String pipeLineDiameter = "";
                        if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                        {
                            // setLineNodeInfo takes liquid before gas, the reverse of the label
                            // order.
                            setLineNodeInfo(bNode, indoorPipeLineDictionary["liquid_mm"], indoorPipeLineDictionary["gas_mm"]);
                            pipeLineDiameter = indoorPipeLineDictionary["gas_mm"] + "x" + indoorPipeLineDictionary["liquid_mm"];
                        }
                        else if (Init.UNIT == Init.UNIT_BRITISH)
                        {
                            pipeLineDiameter = indoorPipeLineDictionary["gas_inch"] + "x" + indoorPipeLineDictionary["liquid_inch"];
                            setLineNodeInfo(bNode, indoorPipeLineDictionary["liquid_inch"], indoorPipeLineDictionary["gas_inch"]);
                        }
                        Point s = new Point(length_line.getX() - 15, length_line.getY() - 20);
                        Point t = new Point(s.X + gridWidth / 2, s.Y + 20);
                        BoxTesto b = new BoxTesto(s.X, s.Y, t.X, t.Y, bNode.pos, util.NodeType.Line);
                        board.drawText(b, pipeLineDiameter);
                        board.addToElePositionDict(util.NodeType.Line, bNode.pos, b);

                    }
                }
            }

            // The image, frame and model text are drawn in both passes.
            System.Drawing.Bitmap picture = getIndoorPicture(type);



            Point left_up = new Point(start.X + gridWidth / 2, start.Y + gridHeight / 4);
            Point right_down = new Point(start.X + gridHeight, start.Y + 3 * gridHeight / 4);
            board.drawImgBox(left_up, right_down, util.NodeType.Indoor, bNode.pos, type, indoorModel, picture);


            Point s1 = new Point(start.X + gridWidth, start.Y + 5);
            Point t1 = new Point(s1.X + gridWidth + 10, s1.Y + gridHeight - 5);

            board.drawRectangle(s1, t1);

            RichTextBox textBox = new RichTextBox();
            textBox.Text = (tips + "\n" + model);
            BoxTesto l = new BoxTesto(s1.X + 2, s1.Y + gridHeight / 2 - 20, s1.X + 2, t1.Y - 20, bNode.pos, util.NodeType.Indoor);

            // Registered under NodeType.Indoor, so getLengthDict lists this unit for the
            // path-length checks.
            board.addToElePositionDict(util.NodeType.Indoor, bNode.pos, l);
            board.getShapes().addTextBox(l, textBox, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);





        }



        /// <summary>
        /// Records a pipe's diameters in LINENODE_TABLE at the node's cell. A new record gets the
        /// default length of 3, or 10 in British units. An existing record keeps its length; only
        /// its diameters and name are updated.
        /// </summary>
        void setLineNodeInfo(util.BlockNode node, String liquid, String gas)
        {
            double length = 3;
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                length = 10;
            }
            util.Position tempPos = node.pos;
            // The pipe at (0, 1) is stored in the outdoor cell (0, 0). A new record there is typed
            // Outdoor, while an existing one is renamed with the node's own type.
            if (tempPos.row == 0 && tempPos.col == 1)
            {
                tempPos = new util.Position(tempPos.row, tempPos.col - 1);

                util.LineInfo lineInfo = LINENODE_TABLE[tempPos.row, tempPos.col];
                if (lineInfo == null)
                {
                    LINENODE_TABLE[tempPos.row, tempPos.col] = new util.LineInfo(liquid, gas, length, tempPos, util.NodeType.Outdoor);
                }
                else
                {
                    lineInfo.gasDiameter = gas;
                    lineInfo.liquidDiameter = liquid;
                    lineInfo.setName(node.type);
                }
            }
            else
            {
                util.LineInfo lineInfo = LINENODE_TABLE[tempPos.row, tempPos.col];
                if (lineInfo == null)
                {
                    LINENODE_TABLE[tempPos.row, tempPos.col] = new util.LineInfo(liquid, gas, length, tempPos, node.type);
                }
                else
                {
                    lineInfo.gasDiameter = gas;
                    lineInfo.liquidDiameter = liquid;
                    lineInfo.setName(node.type);
                }
            }








        }


        /// <summary>
        /// The first pass draws the branch image centred on x = start.X + gridWidth, three
        /// connector lines and a default length label. The verify pass adds the diameter of the
        /// pipe entering the branch and the branch model. bNode.father must be set and the cell to
        /// the right must exist, since the verify pass reads both.
        /// </summary>
        public void drawBranchBlock(util.BlockNode bNode, Point start)
        {

            String b = bNode.getNodeName();
            util.Position branch_pos = bNode.pos;
            util.BlockNode father = bNode.father;
            if (!REDRAW)
            {
                System.Drawing.Bitmap picture = Properties.Resources.branch;

                Point s = new Point(start.X + gridWidth - 13, start.Y + gridWidth / 2 - 15);
                Point t = new Point(start.X + gridWidth + 13, start.Y + gridWidth / 2 + 20);
                board.drawImgBox(s, t, util.NodeType.Indoor, bNode.pos, "", b, picture);
                board.drawVerticalLine(start.X + gridWidth, start.Y + gridWidth / 2 + 10, gridWidth / 2 - 10);
                board.drawHorizentalLine(start.X, start.Y + gridWidth / 2, gridWidth - 10);
                board.drawHorizentalLine(start.X + gridWidth + 10, start.Y + gridWidth / 2, gridWidth / 2 - 10);
                String length = "3m";
                if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    length = "10ft";
                }
                Point s1 = new Point(start.X + 20, start.Y + gridHeight / 2 + 15);
                Point t1 = new Point(s1.X + 40, s1.Y + 20);
                BoxTesto length_text = new BoxTesto(s1.X, s1.Y, t1.X, t1.Y, bNode.pos, util.NodeType.Length);//Length
                board.addToElePositionDict(util.NodeType.Length, bNode.pos, length_text);
                board.drawText(length_text, "" + length);
            }

            if (REDRAW)
            {


                util.BlockNode current;
                int capacity = bNode.getChildrenCapacity(bNode, blockNodeTable);
                Dictionary<String, String> parentPipeLineDimensions = new Dictionary<String, String>();
                // The entering pipe's size comes from the outdoor unit when the parent is outdoor,
                // or from query 12 by total child capacity when the parent is another branch. Any
                // other parent leaves the dictionary empty and no diameter label is drawn.
                if (father.type == util.NodeType.Outdoor)
                {
                    String parentName = father.getNodeName();
                    // Outdoor names are cut at the first space and then after the first dash:
                    // "A-B7 x2" becomes "A-B7" and then "B7".
                    if (parentName.Contains(" "))
                    {
                        parentName = parentName.Split(' ')[0];
                    }
                    String parentModel = parentName.Substring(parentName.IndexOf("-") + 1, parentName.Length - parentName.IndexOf("-") - 1);
                    parentPipeLineDimensions = getOutdoorPipeDimensions(parentModel);
                }
                else if (father.type == util.NodeType.Branch)
                {

                    parentPipeLineDimensions = getPipeDimensions(12, capacity);
                }

                if (parentPipeLineDimensions != null)
                {
                    if (parentPipeLineDimensions.Count > 0)
                    {
                        String pipeLineDiameter = "";
                        if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                        {
                            // Column-1 branches below row 0 write no pipe record; every other
                            // branch, including the one at (0, 1), does.
                            if (branch_pos.col != 1 || (branch_pos.row == 0 && branch_pos.col == 1))
                            {
                                setLineNodeInfo(bNode, parentPipeLineDimensions["liquid_mm"], parentPipeLineDimensions["gas_mm"]);
                            }

                            pipeLineDiameter = parentPipeLineDimensions["gas_mm"] + "x" + parentPipeLineDimensions["liquid_mm"];
                        }
                        else if (Init.UNIT == Init.UNIT_BRITISH)
                        {

                            if (branch_pos.col != 1 || (branch_pos.row == 0 && branch_pos.col == 1))
                            {
                                setLineNodeInfo(bNode, parentPipeLineDimensions["liquid_inch"], parentPipeLineDimensions["gas_inch"]);
                            }

                            pipeLineDiameter = parentPipeLineDimensions["gas_inch"] + "x" + parentPipeLineDimensions["liquid_inch"];
                        }
                        Point s = new Point(start.X, start.Y + gridHeight / 2 - 20);
                        Point t = new Point(s.X + gridWidth / 2, s.Y + 20);
                        BoxTesto diameterText = new BoxTesto(s.X, s.Y, t.X, t.Y, bNode.pos, util.NodeType.Line);
                        board.addToElePositionDict(util.NodeType.Line, bNode.pos, diameterText);
                        board.drawText(diameterText, pipeLineDiameter);

                    }
                }


                RichTextBox branchTextBox = new RichTextBox();
                current = blockNodeTable[branch_pos.row, branch_pos.col + 1];
                int branchPipeLength = gridWidth / 2;
                int current_capacity = current.getChildrenCapacity(current, blockNodeTable);
                // The branch model is chosen by total child capacity, counted in BRANCHPIPE_DICT
                // and written back as the node's name, so later passes see the model name instead
                // of the original one.
                String branchPipeName = getDivergentTubeModel(capacity);
                addToBranchPipeDict(branchPipeName);
                branchTextBox.Text = branchPipeName;
                bNode.setNodeName(branchPipeName);
                BoxTesto mboxTesto = new BoxTesto(start.X + gridWidth / 2 + 30, start.Y + 20, start.X + gridWidth / 2 + 30, start.Y + 40);
                board.addToElePositionDict(util.NodeType.Branch, bNode.pos, mboxTesto);
                board.getShapes().addTextBox(mboxTesto, branchTextBox, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);
            }

        }

        /// <summary>
        /// Adds one to the count for this branch model, starting at 1.
        /// </summary>
        private void addToBranchPipeDict(String branchPipeName)
        {
            if (BRANCHPIPE_DICT.ContainsKey(branchPipeName))
            {
                int count = BRANCHPIPE_DICT[branchPipeName];
                BRANCHPIPE_DICT.Remove(branchPipeName);
                BRANCHPIPE_DICT.Add(branchPipeName, ++count);
            }
            else
            {
                BRANCHPIPE_DICT.Add(branchPipeName, 1);
            }
        }
        /// <summary>
        /// Returns the live count dictionary; the next verifying reDraw clears and rebuilds its
        /// contents.
        /// </summary>
        public Dictionary<string, int> getBranchPipeDict()
        {
            return BRANCHPIPE_DICT;
        }



        /// <summary>
        /// Cached capacity-to-model lookup. A failed lookup returns "Unknown" without caching it,
        /// so the database is asked again next time.
        /// </summary>
        private String getDivergentTubeModel(int capacity)
        {
            if (BRANCH_CAPACITY_DICT.ContainsKey(capacity))
            {
                return BRANCH_CAPACITY_DICT[capacity];
            }
            else
            {
                System.Data.DataSet ds = fennoVex.ADO.database.getStaticAccess(con, 13, capacity.ToString());
                if (ds.Tables.Count > 0)
                {
                    System.Data.DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        String model = (String)dt.Rows[0][("客户化")];
                        BRANCH_CAPACITY_DICT.Add(capacity, model);
                        return model;
                    }
                }
            }

            return "Unknown";
        }
        /// <summary>
        /// Reads gas and liquid sizes in both unit systems for an outdoor model through query 4.
        /// Returns null when no row is found, which drawBranchBlock checks for.
        /// </summary>
        private Dictionary<String, String> getOutdoorPipeDimensions(String model)
        {

            System.Data.DataSet ds = fennoVex.ADO.database.getStaticAccess(con, 4, model.ToString());
            if (ds.Tables.Count > 0)
            {
                System.Data.DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    String gas_mm = (String)dt.Rows[0][("气管尺寸国际制")];
                    String gas_inch = (String)dt.Rows[0][("气管尺寸英制")];
                    String liquid_mm = (String)dt.Rows[0][("液管尺寸国际制")];
                    String liquid_inch = (String)dt.Rows[0][("液管尺寸英制")];
                    Dictionary<String, String> setToDict = new Dictionary<string, string>();
                    setToDict.Add("gas_mm", gas_mm);
                    setToDict.Add("gas_inch", gas_inch);
                    setToDict.Add("liquid_mm", liquid_mm);
                    setToDict.Add("liquid_inch", liquid_inch);
                    return setToDict;
                }
            }

            return null;
        }
        /// <summary>
        /// Returns the same four keys for indoor or branch pipes. type is the query number (11 from
        /// drawIndoorBlock, 12 from drawBranchBlock), and the capacity is passed in string form, so
        /// 56 becomes "56".
        /// </summary>
        private Dictionary<String, String> getPipeDimensions(int type, double capacity)
        {

            System.Data.DataSet ds = fennoVex.ADO.database.getStaticAccess(con, type, capacity.ToString());
            if (ds.Tables.Count > 0)
            {
                System.Data.DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    String gas_mm = (String)dt.Rows[0][("气管管径毫米")];
                    String gas_inch = (String)dt.Rows[0][("气管管径英寸")];
                    String liquid_mm = (String)dt.Rows[0][("液管管径毫米")];
                    String liquid_inch = (String)dt.Rows[0][("液管管径英寸")];
                    Dictionary<String, String> setToDict = new Dictionary<string, string>();
                    setToDict.Add("gas_mm", gas_mm);
                    setToDict.Add("gas_inch", gas_inch);
                    setToDict.Add("liquid_mm", liquid_mm);
                    setToDict.Add("liquid_inch", liquid_inch);
                    return setToDict;
                }
            }

            return null;
        }

        public void drawModelBlock(util.BlockNode bNode, Point start)
        {

        }

        public double getTotalCoolantSupplement()
        {
            return this.TotalCoolant;
        }

        /// <summary>
        /// Sums every length label by loading its RTF into a RichTextBox to get plain text, then
        /// stripping the unit: "3m" gives 3 and "10ft" gives 10. Text with neither suffix adds 0,
        /// while a non-numeric number part makes Double.Parse throw. The sum is also stored in
        /// TotalLength.
        /// </summary>
        public double getTotalLength(Dictionary<String, Ele> LengthDict)
        {
            double total = 0;
            foreach (String key in LengthDict.Keys)
            {
                BoxTesto lengthText = (BoxTesto)LengthDict[key];
                RichTextBox lengthTextBox = new RichTextBox();
                lengthTextBox.Rtf = lengthText.rtf;
                String lengthString = lengthTextBox.Text;
                double length = 0;
                if (lengthString.EndsWith("m"))
                {
                    length = Double.Parse(lengthString.Substring(0, lengthString.Length - 1));
                }
                else if (lengthString.EndsWith("ft"))
                {
                    length = Double.Parse(lengthString.Substring(0, lengthString.Length - 2));
                }


                total += length;
            }
            this.TotalLength = total;

            return total;
        }


        /// <summary>
        /// Reads the length label at one position through the key "Length-row-col"; a position
        /// without a label yields 0.
        /// </summary>
        private double getLineLength(util.Position pos)
        {
            String key = util.NodeType.Length.ToString() + "-" + pos.row + "-" + pos.col;
            Dictionary<String, Ele> allItemsDict = board.getElementPositonDict();
            double length = 0;
            if (allItemsDict.ContainsKey(key))
            {
                BoxTesto lengthText = (BoxTesto)allItemsDict[key];
                RichTextBox lengthTextBox = new RichTextBox();
                lengthTextBox.Rtf = lengthText.rtf;
                String lengthString = lengthTextBox.Text;
                if (lengthString.EndsWith("m"))
                {
                    length = Double.Parse(lengthString.Substring(0, lengthString.Length - 1));
                }
                else if (lengthString.EndsWith("ft"))
                {
                    length = Double.Parse(lengthString.Substring(0, lengthString.Length - 2));
                }
            }
            return length;

        }

        /// <summary>
        /// For every indoor unit, computes its path length, stores it on the unit's IDR_MSG, and
        /// tracks the longest and shortest paths and the height statistics. For example,
        /// deltaHeights -4, 2 and 6 give a lowest value of -4, a highest positive value of 6 and a
        /// spread of 10. With no indoor units the max stays 0, the min stays 10000, the name comes
        /// from cell (0, 0) and the spread becomes -2000.
        /// </summary>
        private void getAllIndoorToFirstBranch()
        {

            double max = 0;
            double min = 10000;
            int max_row = 0, max_col = 0;
            int min_row = 0;

            double deltaHeightUpperMax = 0;
            double deltaHeightUpperMin = 1000;
            double deltaHeightLowerMax = 0;
            double deltaHeightLowerMin = -1000;
            double deltaHeightMax = -1000;
            double deltaHeightMin = 1000;
            foreach (int rowKey in INDOOR_DICT.Keys)
            {
                HeatRecoveryPipeLine.IDR_MSG msg = INDOOR_DICT[rowKey];
                double temp = getIndoorToFirstBranch(rowKey, msg.col);
                msg.length_to_fristbranch = temp;
                if (temp > max)
                {
                    max = temp;
                    max_row = rowKey;
                    max_col = msg.col;
                }
                if (temp < min)
                {
                    min = temp;
                    min_row = rowKey;
                }

                // Heights come from the grid node at the unit's stored row and column.
                double deltaHeight = blockNodeTable[msg.row, msg.col].deltaHeight;
                if (deltaHeight > deltaHeightMax)
                {
                    deltaHeightMax = deltaHeight;
                }
                if (deltaHeight < deltaHeightMin)
                {
                    deltaHeightMin = deltaHeight;
                }
                // A height of exactly 0 counts toward the overall spread but toward neither the
                // below nor the above group.
                if (deltaHeight < 0)
                {
                    if (deltaHeight < deltaHeightLowerMax)
                    {
                        deltaHeightLowerMax = deltaHeight;
                    }
                    if (deltaHeight > deltaHeightLowerMin)
                    {
                        deltaHeightLowerMin = deltaHeight;
                    }
                }
                else if (deltaHeight > 0)
                {
                    if (deltaHeight > deltaHeightUpperMax)
                    {
                        deltaHeightUpperMax = deltaHeight;
                    }
                    if (deltaHeight < deltaHeightUpperMin)
                    {
                        deltaHeightUpperMin = deltaHeight;
                    }
                }



            }

            this.FurthestIndoorName = blockNodeTable[max_row, max_col].getNodeName();

            this.IDR_TO_FIRST_BRANCH_MAX = max;
            this.IDR_TO_FIRST_BRANCH_MIN = min;

            // Only the most negative and the largest positive heights are stored.
            this.DELTAHEIGHT_LOWER_MIN = deltaHeightLowerMax;
            this.DELTAHEIGHT_UPPER_MAX = deltaHeightUpperMax;
            this.DELTAHEIGHT_IDU = deltaHeightMax - deltaHeightMin;
        }

        private double getMax(double a, double b, double c)
        {
            double temp = -1000;
            if (a > temp)
            {
                temp = a;
            }
            if (b > temp)
            {
                temp = b;
            }
            if (c > temp)
            {
                temp = c;
            }
            return temp;
        }

        /// <summary>
        /// 获取某距离内机的距离
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private double getIndoorToFirstBranch(int row, int col)
        {
            // Starts with the unit's own length label, then walks father links adding the label of
            // each Branch or Model ancestor. It stops at the node at (0, 0), whose label is not
            // added. A unit below two branches with default labels sums 3 + 3 + 3 = 9. Every chain
            // must reach (0, 0), since the loop has no other exit.
            double length = 0;

            util.BlockNode tmp = blockNodeTable[row, col];
            util.BlockNode father = tmp.father;
            length += getLineLength(tmp.pos);

            while (!(father.pos.row == 0 && father.pos.col == 0))
            {
                if (father.type == util.NodeType.Branch)
                {
                    double templen = getLineLength(father.pos);
                    length += templen;
                }
                else if (father.type == util.NodeType.Model)
                {
                    double templen = getLineLength(father.pos);
                    length += templen;
                }

                father = father.father;
            }
            return length;


        }

        /// <summary>
        /// 获取最远室内机距离
        /// </summary>
        /// <returns></returns>
        private double getFurthestIndoorPipeLength()
        {
            double length = 0;

            util.Position furthestPosition = getFurthestIndoor();

            util.BlockNode tmp = blockNodeTable[furthestPosition.row, furthestPosition.col];
            util.BlockNode father = tmp.father;

            this.FurthestIndoorName = tmp.getNodeName();
            length += getLineLength(tmp.pos);

            while (!(father.pos.row == 0 && father.pos.col == 0))
            {
                if (father.type == util.NodeType.Branch)
                {
                    length += getLineLength(father.pos);
                }

                father = father.father;
            }
            return length;

        }

        private util.Position getFurthestIndoor()
        {
            int height = blockNodeTable.GetLength(0);
            int width = blockNodeTable.GetLength(1);
            util.Position topEnd = new util.Position(-1, -1);
            util.Position rightEnd = new util.Position(-1, -1);
            for (int j = 0; j < width; j++)
            {
                util.BlockNode topEndBNode = blockNodeTable[height - 1, j];
                if (topEndBNode.type == util.NodeType.Indoor)
                {
                    topEnd = topEndBNode.pos;
                    break;
                }
            }

            for (int i = height - 1; i >= 0; i--)
            {
                util.BlockNode rightEndBNode = blockNodeTable[i, width - 1];
                if (rightEndBNode.type == util.NodeType.Indoor)
                {
                    rightEnd = rightEndBNode.pos;
                    break;
                }
            }
            return getMaxPosition(topEnd, rightEnd);
        }

        private util.Position getMaxPosition(util.Position a, util.Position b)
        {
            if ((a.row + a.col) > (b.row + b.col))
            {
                return a;
            }
            return b;
        }
        /// <summary>
        /// Order matters: getLengthDict rebuilds INDOOR_DICT, which getAllIndoorToFirstBranch
        /// iterates. The furthest path includes the label at (0, 1), so subtracting that main pipe
        /// length leaves the part after the first branch.
        /// </summary>
        private bool checkLengthValidation()
        {

            Dictionary<String, Ele> allItemsDict = board.getElementPositonDict();

            LENGTHDICT = getLengthDict(allItemsDict);
            TotalLength = getTotalLength(LENGTHDICT);
            getAllIndoorToFirstBranch();

            FurthestIndoorLength = IDR_TO_FIRST_BRANCH_MAX;
            double mainPipeLength = getLineLength(new util.Position(0, 1));
            FirstBranchToFurthestIndoorLength = FurthestIndoorLength - mainPipeLength;

            // LENGTH_INFO is cleared and refilled on each check. EQUIVALENT_FARTHEST_LENGTH is set
            // to 0 here, HEIGHT_ODU_IDU_LOWER receives the largest positive height and
            // HEIGHT_ODU_IDU_UPER the negated lowest one.
            LENGTH_INFO.Clear();
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.TOTAL_LENGTH, this.TotalLength);
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.EQUIVALENT_FARTHEST_LENGTH, 0);
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.EQUIVALENT_FIRST_BRANCH, this.FirstBranchToFurthestIndoorLength);

            LENGTH_INFO.Add(LowTempPipeLine.PipeType.ACTURE_FARTHEST_LENGTH, this.FurthestIndoorLength);
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.MAIN_PIPE, mainPipeLength);
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.DIFFERENCE_FARTHEST_AND_NEAREST_LENGTH, IDR_TO_FIRST_BRANCH_MAX - IDR_TO_FIRST_BRANCH_MIN);
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.HEIGHT_IDU, this.DELTAHEIGHT_IDU);
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.HEIGHT_ODU_IDU_LOWER, this.DELTAHEIGHT_UPPER_MAX);
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.HEIGHT_ODU_IDU_UPER, (-1) * this.DELTAHEIGHT_LOWER_MIN);

            // Checks run in order and the first failure sets the message and returns false. If
            // TotalLength exceeds the TOTAL_LENGTH ceiling, the other two checks are not made.
            if (TotalLength > getPipeLengthCeiling(LowTempPipeLine.PipeType.TOTAL_LENGTH))
            {
                LENGTH_CHECKING_RESULT = LengthCheckingResult.TOTAL_LENGTH_EXCEED;
                return false;
            }
            else if (FurthestIndoorLength > getPipeLengthCeiling(LowTempPipeLine.PipeType.ACTURE_FARTHEST_LENGTH))
            {
                LENGTH_CHECKING_RESULT = LengthCheckingResult.FURTHEST_INDOOR_LENGTH_EXCEED + "\n[" + FurthestIndoorName + "]"; ;
                return false;
            }
            else if (FirstBranchToFurthestIndoorLength > getPipeLengthCeiling(LowTempPipeLine.PipeType.EQUIVALENT_FIRST_BRANCH))
            {
                LENGTH_CHECKING_RESULT = LengthCheckingResult.FIRTHESTBRANCH_INDOOR_LENGTH_EXCEED + "\n[" + FurthestIndoorName + "]"; ;
                return false;
            }

            return true;



        }

        /// <summary>
        /// Charges refrigerant only for equivalent length beyond an allowance. In metric units the
        /// allowance is 20, charged at the kg/m rate for "9.52". Otherwise it is 65.617, with the
        /// excess times 12 charged at the OZ/inch rate for "3/8". With relLength 35 in metric units
        /// and rate r, the term is 15 * r. Both results are rounded to three decimals and written
        /// to COOLANT_INFO, and the one matching Init.UNIT is returned. The rate row must exist,
        /// since the lookup result is indexed directly.
        /// </summary>
        private double getCoolantOfADelta(Dictionary<String, Ele> LengthDict)
        {

            double relLength = getRelativeLength(LengthDict);
            CoolantSupplementOfA = 0;
            CoolantSupplementOfA_Pound = 0;
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                if (relLength > 20)
                {
                    CoolantSupplementOfA = (relLength - 20) * getCoolantSupplementUnit("9.52")["kg/m"];
                }
            }
            else
            {
                if (relLength > 65.617)
                {
                    //pounds
                    CoolantSupplementOfA_Pound = (relLength - 65.617) * 1 * 12 * getCoolantSupplementUnit("3/8")["OZ/inch"];
                }
            }
            CoolantSupplementOfA = Math.Round(CoolantSupplementOfA, 3);
            CoolantSupplementOfA_Pound = Math.Round(CoolantSupplementOfA_Pound, 3);
            if (COOLANT_INFO.ContainsKey("PipeBolut_Coolant_Kg"))
            {
                COOLANT_INFO.Remove("PipeBolut_Coolant_Kg");
            }
            if (COOLANT_INFO.ContainsKey("PipeBolut_Coolant_Pound"))
            {
                COOLANT_INFO.Remove("PipeBolut_Coolant_Pound");
            }
            COOLANT_INFO.Add("PipeBolut_Coolant_Kg", CoolantSupplementOfA);
            COOLANT_INFO.Add("PipeBolut_Coolant_Pound", CoolantSupplementOfA_Pound);
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                return CoolantSupplementOfA_Pound;
            }
            return CoolantSupplementOfA;

        }

        /// <summary>
        /// Builds the equivalent length used for refrigerant and refills PIPE_DICT. Only length
        /// labels with a diameter label at the same position count. The unit is stripped according
        /// to Init.UNIT rather than the suffix: one character in metric, two in British. Metric
        /// liquid "9.52" counts fully and "6.35" at 0.4, so 10 at 9.52 plus 5 at 6.35 gives 12.
        /// British "3/8" and "2/5" are weighted the same way. Other liquid sizes are added to
        /// PIPE_DICT but not to the result.
        /// </summary>
        private double getRelativeLength(Dictionary<String, Ele> LengthDict)
        {
            double relLength = 0;

            Dictionary<String, Ele> allItemsDict = board.getElementPositonDict();
            initPipeDict();
            foreach (String key in LengthDict.Keys)
            {

                BoxTesto lengthText = (BoxTesto)LengthDict[key];


                String lineKey = util.NodeType.Line + "-" + lengthText.getPos().row + "-" + lengthText.getPos().col;
                if (allItemsDict.ContainsKey(lineKey))
                {
                    RichTextBox lengthTextBox = new RichTextBox();
                    lengthTextBox.Rtf = lengthText.rtf;
                    String lengthString = lengthTextBox.Text;

                    double length = 0;
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        lengthString = lengthString.Substring(0, lengthTextBox.Text.Length - 1);
                        length = Double.Parse(lengthString);
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        lengthString = lengthString.Substring(0, lengthTextBox.Text.Length - 2);
                        length = Double.Parse(lengthString);
                    }
                    BoxTesto pipeDiameterText = (BoxTesto)allItemsDict[lineKey];
                    RichTextBox pipeDiameterTextBox = new RichTextBox();
                    pipeDiameterTextBox.Rtf = pipeDiameterText.rtf;



                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        // The diameter label reads "gas x liquid", as written by the draw methods.
                        String gasDiameter = pipeDiameterTextBox.Text.Split('x')[0];
                        String liquidDiameter = pipeDiameterTextBox.Text.Split('x')[1];
                        addToPipeDict(gasDiameter, liquidDiameter, length);
                       
                        if (liquidDiameter.Equals("9.52"))
                        {
                            relLength += length;
                        }
                        else if (liquidDiameter.Equals("6.35"))
                        {
                            relLength += length * 0.4;
                        }                      
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        String gasDiameter = pipeDiameterTextBox.Text.Split('x')[0];
                        String liquidDiameter = pipeDiameterTextBox.Text.Split('x')[1];
                        addToPipeDict_Inch(gasDiameter, liquidDiameter, length);

                        if (liquidDiameter.Equals("3/8"))
                        {
                            relLength += length;
                        }
                        else if (liquidDiameter.Equals("2/5"))
                        {
                            relLength += (length * 0.4);
                        }
                    }

                }

            }
            showPipeDict();
            return relLength;
        }

        private void showPipeDict()
        {
        }

        /// <summary>
        /// Accumulates metric lengths per gas diameter and per liquid diameter; adding 10 and then
        /// 5 at "9.52" leaves 15 under that key.
        /// </summary>
        private void addToPipeDict(String gasDiameter, String liquidDiameter, double length)
        {
            Dictionary<String, double> dict1 = PIPE_DICT["gas_mm"];
            Dictionary<String, double> dict2 = PIPE_DICT["liquid_mm"];
            Dictionary<String, double> dict3 = PIPE_DICT["gas_inch"];
            Dictionary<String, double> dict4 = PIPE_DICT["liquid_inch"];
            if (dict1.ContainsKey(gasDiameter))
            {
                double value = dict1[gasDiameter];
               
                dict1.Remove(gasDiameter);
                dict1.Add(gasDiameter, value + length);
            }
            else
            {
                dict1.Add(gasDiameter, length);
            }

            if (dict2.ContainsKey(liquidDiameter))
            {
                double value = dict2[liquidDiameter];

                dict2.Remove(liquidDiameter);
                dict2.Add(liquidDiameter, value + length);
            }
            else
            {
                dict2.Add(liquidDiameter, length);
            }
        }
        /// <summary>
        /// Same accumulation for inch sizes, through addDiameterAndLength.
        /// </summary>
        private void addToPipeDict_Inch(String gasDiameter, String liquidDiameter, double length)
        {
            Dictionary<String, double> dict3 = PIPE_DICT["gas_inch"];
            Dictionary<String, double> dict4 = PIPE_DICT["liquid_inch"];
            addDiameterAndLength(dict3, gasDiameter, length);
            addDiameterAndLength(dict4, liquidDiameter, length);
        }
        /// <summary>
        /// Adds length to the diameter's running total, or starts the total; removing and re-adding
        /// the key has the same effect as assigning the new sum.
        /// </summary>
        private void addDiameterAndLength(Dictionary<String, double> lengthDict, String diameter, double length)
        {

            if (lengthDict.ContainsKey(diameter))
            {
                double value = lengthDict[diameter];
                value += length;
                lengthDict.Remove(diameter);
                lengthDict.Add(diameter, value);
            }
            else
            {
                lengthDict.Add(diameter, length);
            }
        }

        /// <summary>
        /// Public cached lookup of refrigerant per length for a diameter via query 16; both columns
        /// are parsed with double.Parse. A missing row returns null and is not cached.
        /// </summary>
        public Dictionary<string, double> getCoolantSupplementUnit(String diameter)
        {
            if (DiameterToCoolantUnitDict.ContainsKey(diameter))
            {
                return DiameterToCoolantUnitDict[diameter];
            }
            else
            {
                System.Data.DataSet ds = fennoVex.ADO.database.getStaticAccess(con, 16, diameter.ToString());
                if (ds.Tables.Count > 0)
                {
                    System.Data.DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        String kg_m = (String)dt.Rows[0][("千克每米")];
                        String oz_inch = (String)dt.Rows[0][("OZ每英寸")];

                        Dictionary<String, double> coolantUnit = new Dictionary<string, double>();
                        coolantUnit.Add("kg/m", double.Parse(kg_m));
                        coolantUnit.Add("OZ/inch", double.Parse(oz_inch));
                        DiameterToCoolantUnitDict.Add(diameter, coolantUnit);
                        return coolantUnit;
                    }
                }
                return null;
            }

        }
        /// <summary>
        /// Clears INDOOR_DICT, then sorts the board's elements by key prefix: Length labels are
        /// returned, and each Indoor element adds its position keyed by row. Because the key is the
        /// row, two indoor elements in one row make Dictionary.Add throw.
        /// </summary>
        private Dictionary<String, Ele> getLengthDict(Dictionary<String, Ele> ElePositionDict)
        {
            Dictionary<String, Ele> LengthDict = new Dictionary<String, Ele>();
            INDOOR_DICT.Clear();
            foreach (String key in ElePositionDict.Keys)
            {
                Ele e = ElePositionDict[key];
                if (key.StartsWith(util.NodeType.Length.ToString()))
                {
                    LengthDict.Add(key, ElePositionDict[key]);
                }
                else if (key.StartsWith(util.NodeType.Indoor.ToString()))
                {
                    util.Position tmpPos = e.getPos();
                    INDOOR_DICT.Add(tmpPos.row, new HeatRecoveryPipeLine.IDR_MSG(tmpPos.row, tmpPos.col));
                }


            }
            return LengthDict;
        }


        /// <summary>
        /// Resets the module refrigerant terms to 0, refreshes their two COOLANT_INFO entries and
        /// contributes 0 to TotalCoolant.
        /// </summary>
        private double getCoolantOfB()
        {
            this.CoolantSupplementOfB = 0;
            this.CoolantSupplementOfB_Pound = 0;

            if (COOLANT_INFO.ContainsKey("ModuleBolut_Coolant_Kg"))
            {
                COOLANT_INFO.Remove("ModuleBolut_Coolant_Kg");
            }
            if (COOLANT_INFO.ContainsKey("ModuleBolut_Coolant_Pound"))
            {
                COOLANT_INFO.Remove("ModuleBolut_Coolant_Pound");
            }
            COOLANT_INFO.Add("ModuleBolut_Coolant_Kg", this.CoolantSupplementOfB);
            COOLANT_INFO.Add("ModuleBolut_Coolant_Pound", this.CoolantSupplementOfB_Pound);
            return 0;


        }

        /// <summary>
        /// Cached allowable length for a pipe type from query 2, read from the Allowable_m column,
        /// which must hold a double for the cast to succeed. A missing row returns 0 without
        /// caching, so any positive length fails that check.
        /// </summary>
        private double getPipeLengthCeiling(String pipeType)
        {
            if (MAX_PIPE_LENGTH_DICT.ContainsKey(pipeType))
            {
                return MAX_PIPE_LENGTH_DICT[pipeType];
            }
            else
            {
                System.Data.DataSet ds = fennoVex.ADO.database.getStaticAccessWithTreepleParas(con, 2, pipeType);
                if (ds.Tables.Count > 0)
                {
                    System.Data.DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        double max_length_m = 0;
                        max_length_m = (double)dt.Rows[0][("Allowable_m")];
                        MAX_PIPE_LENGTH_DICT.Add(pipeType, max_length_m);
                        return max_length_m;
                    }
                }
                return 0;
            }
        }

        #region drawPicture 接口
        /// <summary>
        /// True only when the latest verifying reDraw passed the length checks.
        /// </summary>
        public bool isThisFormVerified()
        {
            return isPipeLinePicValid;
        }
        /// <summary>
        /// Returns the current PIPE_DICT object; the next verification replaces it and clears the
        /// one returned here.
        /// </summary>
        public Dictionary<String, Dictionary<String, double>> getPipeDict()
        {
            return PIPE_DICT;
        }
        public void menuCmd(Init.PictureType picType, int step)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Empty until the first verification fills it; the same object is cleared and refilled
        /// afterwards.
        /// </summary>
        public Dictionary<String, double> GetLengthInfo()
        {
            return LENGTH_INFO;
        }
        /// <summary>
        /// Same object across passes; its entries appear after the first verification.
        /// </summary>
        public Dictionary<String, double> GetCoolanInfo()
        {
            return COOLANT_INFO;
        }
        public Dictionary<String, int> GetTransmissionControllerInfo()
        {
            throw new NotSupportedException();
        }
        public Dictionary<String, int> GetTransmissionTeleControllerInfo()
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Model-to-count dictionary filled while drawing indoor blocks in the first pass.
        /// </summary>
        public Dictionary<string, int> GetIndoorModelToTypeDict()
        {
            return INDOOR_TYPE_T0_COUNT;
        }
        /// <summary>
        /// Model-to-count dictionary filled while drawing outdoor blocks in the first pass.
        /// </summary>
        public Dictionary<string, int> GetOutdoorModelToTypeDict()
        {
            return OUTDOOR_TYPE_T0_COUNT;
        }

        #endregion
    }
}
