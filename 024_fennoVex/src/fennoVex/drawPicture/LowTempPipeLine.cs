using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WindowsApplication1.util;
using System.Data.OleDb;
using WindowsApplication1;
using System.Reflection;
using System.Data;
using System.Drawing;
using fennoVex.ADO;
using fennoVex.Properties;
using fennoVex.drawPicture;
using Util = WindowsApplication1.util;

namespace fennoVex.drawPicture
{
    /// <summary>
    /// Draws the low-temperature piping diagram on a vectShapes board from a grid of BlockNodes.
    /// With REDRAW false it lays out units, branch images and editable length labels. With REDRAW
    /// true it sizes each pipe from the database, fills LINENODE_TABLE, checks lengths and computes
    /// the refrigerant charge.
    /// </summary>
    class LowTempPipeLine: drawPicture
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private String className = "LowTempPipeLine";
        private vectShapes board;
        private Util.BlockNode[,] blockNodeTable;
        private static OleDbConnection con;
        /// <summary>
        /// Key used for every branch joint between combined outdoor units. Table 20 maps it to the
        /// displayed name.
        /// </summary>
        private static String branchPipeForODU= "ML01/A";

        /// <summary>
        /// One grid cell measures 100 px. Block positions and text boxes are computed from these
        /// values.
        /// </summary>
        private int gridWidth = 100;
        private int gridHeight = 100;

        /// <summary>
        /// True during a verify pass. Pipe sizes, line info and checks are produced only then.
        /// </summary>
        private bool REDRAW;
        private bool isLengthValid;
        private bool isPipeLinePicValid;


        private Dictionary<string,Dictionary<string,double>> PIPE_DICT;
        /// <summary>
        /// Keyed by grid row, one indoor unit per row. Rebuilt in getLengthDict.
        /// </summary>
        private Dictionary<int, HeatRecoveryPipeLine.IDR_MSG> INDOOR_DICT = new Dictionary<int, HeatRecoveryPipeLine.IDR_MSG>();

        /// <summary>
        /// 室内机类型对应的数量
        /// </summary>
        public Dictionary<string, int> INDOOR_TYPE_T0_COUNT = new Dictionary<string, int>();
        /// <summary>
        /// 室外机类型对应的数量
        /// </summary>
        public Dictionary<string, int> OUTDOOR_TYPE_T0_COUNT = new Dictionary<string, int>();

        private double MAIN_PIPE_LENGTH = 0.0;
        private double IDR_TO_NEAREST_BRANCH_MAX = 0.0;
        private double IDR_TO_FIRST_BRANCH_MAX = 0.0;
        /// <summary>
        /// Starts high so the first measured indoor length replaces it.
        /// </summary>
        private double IDR_TO_FIRST_BRANCH_MIN = 10000.0;
        private double FurthestIndoorLength = 0;
        private double FirstBranchToFurthestIndoorLength = 0;
        private double DELTAHEIGHT_UPPER_MAX = 0.0;
        private double DELTAHEIGHT_LOWER_MIN =0.0;
        private double DELTAHEIGHT_IDU = 0.0;
        private String FurthestIndoorName = "";
        /// <summary>
        /// Shared with LowTempPipeForm and filled per cell by setLineNodeInfo during verify.
        /// </summary>
        Util.LineInfo[,] LINENODE_TABLE;

        private int FRESH100IDus = 0;
        private int IDUs = 0;

        private bool ODU_COMBINATION = false;
        private int ODU_COMBINATION_COUNT = 1;
        String ODU_Model = "";
        String ODU_Type = "";
        String ODU_Combination = "";
        int ODU_Capacity = 0;

        /// <summary>
        /// Cache of outdoor pipe sizes per model, filled on first successful read.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> OUTDOORMODEL_TO_PIPE = new Dictionary<string, Dictionary<string,string>>();
        private Dictionary<string, int> BRANCHPIPE_DICT = new Dictionary<string, int>();

        private Position MAIN_PIPE_POS;
        /// <summary>
        /// Cache of branch model per downstream capacity.
        /// </summary>
        private Dictionary<int, String> BRANCH_CAPACITY_DICT = new Dictionary<int, string>();
        public LowTempPipeLine(vectShapes board, Util.BlockNode[,] blockNodeTable,string className,int projectId)
        {
            // This is the project's own table from LowTempPipeForm, not a copy, so setLineNodeInfo
            // writes are visible there.
            LINENODE_TABLE = LowTempPipeForm.lineNodeTableList[projectId];
            con = database.getOleDbConnection();
            this.board = board;
            this.blockNodeTable = blockNodeTable;
            this.className = className;
            this.REDRAW = false;
            this.isPipeLinePicValid = false;
            initPipeDict();
        }

        /// <summary>
        /// 添加室内机到统计字典
        /// </summary>
        /// <param name="indoorModel"></param>
        private void addToIndoorTypeToCountDict(string indoorModel)
        {
            if (!INDOOR_TYPE_T0_COUNT.ContainsKey(indoorModel)){
                INDOOR_TYPE_T0_COUNT.Add(indoorModel, 1);
            }else{
                int count = INDOOR_TYPE_T0_COUNT[indoorModel];
                INDOOR_TYPE_T0_COUNT[indoorModel] = count + 1;
            }
        }

        /// <summary>
        /// 从室内机统计字典删除
        /// </summary>
        /// <param name="preIndoorModel"></param>
        private void deleteFromIndoorTypeToCountDict(string preIndoorModel)
        {
            // The count is lowered but the key is never removed, so a model can stay listed with
            // 0.
            if (INDOOR_TYPE_T0_COUNT.ContainsKey(preIndoorModel))
            {
                int count = INDOOR_TYPE_T0_COUNT[preIndoorModel];
                INDOOR_TYPE_T0_COUNT[preIndoorModel] = count-1;
            }else{
                log.Error("INDOOR_TYPE_TO_COUNT_DICT " + INDOOR_TYPE_T0_COUNT.Keys + "do not cantain :" + preIndoorModel);
            }
        }

        /// <summary>
        /// 室外机统计字典删除
        /// </summary>
        /// <param name="preOutdoorModel"></param>
        private void deleteFromOutdoorTypeToCountDict(string preOutdoorModel)
        {
            // The count is lowered but the key is never removed, so a model can stay listed with
            // 0.
            if (OUTDOOR_TYPE_T0_COUNT.ContainsKey(preOutdoorModel))
            {
                int count = OUTDOOR_TYPE_T0_COUNT[preOutdoorModel];
                OUTDOOR_TYPE_T0_COUNT[preOutdoorModel] = count - 1;
            }else{
                log.Error("OUTDOOR_TYPE_TO_COUNT_DICT " + OUTDOOR_TYPE_T0_COUNT.Keys + "do not cantain :" + preOutdoorModel);
            }
        }

        /// <summary>
        /// 更新统计字典
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="newIndoorModel"></param>
        /// <param name="preIndoorModel"></param>
        public void changeIndoorTypeToCountDict(Position pos, String newIndoorModel, String preIndoorModel)
        {
            Util.BlockNode bNode = blockNodeTable[pos.row, pos.col];
            // Same model on both sides leaves the counts unchanged.
            if (!newIndoorModel.Equals(preIndoorModel))
            {
                this.addToIndoorTypeToCountDict(newIndoorModel);
                this.deleteFromIndoorTypeToCountDict(preIndoorModel);
            }else{
                log.Error("new model and old model is the same!");
            }

        }
        /// <summary>
        /// 更新统计字典
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="newOutdoorModel"></param>
        /// <param name="preOutdoorModel"></param>
        public void changeOutdoorTypeToCountDict(Position pos, String newOutdoorModel, String preOutdoorModel)
        {
            Util.BlockNode bNode = blockNodeTable[pos.row, pos.col];
            // Same model on both sides leaves the counts unchanged.
            if (!newOutdoorModel.Equals(preOutdoorModel))
            {
                this.addToOutdoorTypeToCountDict(newOutdoorModel);
                this.deleteFromOutdoorTypeToCountDict(preOutdoorModel);
            }else{
                log.Error("new model and old model is the same!");
            }

        }
        /// <summary>
        /// 添加到统计字典
        /// </summary>
        /// <param name="outdoorModel"></param>
        private void addToOutdoorTypeToCountDict(string outdoorModel)
        {
            if (!OUTDOOR_TYPE_T0_COUNT.ContainsKey(outdoorModel))
            {
                OUTDOOR_TYPE_T0_COUNT.Add(outdoorModel, 1);
            }
            else
            {
                int count = OUTDOOR_TYPE_T0_COUNT[outdoorModel];
                OUTDOOR_TYPE_T0_COUNT[outdoorModel] = count + 1;
            }
        }
        /// <summary>
        /// 初始化管路容量字典
        /// </summary>
        private void initPipeDict()
        {
            // The old dictionary is emptied before being replaced. A caller still holding it from
            // getPipeDict sees it empty, not refreshed.
            if (PIPE_DICT != null)
            {
                PIPE_DICT.Clear();
            }
#region 与英寸制对应的
            this.PIPE_DICT = new Dictionary<string, Dictionary<string, double>>();
            {
                this.PIPE_DICT.Add("gas_mm", new Dictionary<string, double>());
                this.PIPE_DICT.Add("gas_inch", new Dictionary<string, double>());
                this.PIPE_DICT.Add("liquid_mm", new Dictionary<string, double>());
                this.PIPE_DICT.Add("liquid_inch", new Dictionary<string, double>());
            }
#endregion
        }

        public void reDraw(Util.BlockNode[,] newBlockNodeTable,bool verify)
        {
            if (verify)
            {
                this.REDRAW = true;
                this.BRANCHPIPE_DICT.Clear();
            }else{
                board.getShapes().removeAllObject();
                this.REDRAW = false;
                this.IDUs = 0;
                this.INDOOR_TYPE_T0_COUNT.Clear();
                this.OUTDOOR_TYPE_T0_COUNT.Clear();
            }
            this.blockNodeTable = newBlockNodeTable;
            drawAirconditionerPipePicture(0,0);
            if (REDRAW)
            {
                isLengthValid = checkLengthValidation();
                TotalCoolant = getCoolantOfADelta(LENGTHDICT)+getCoolantOfB();
                if (isLengthValid)
                {
                    isPipeLinePicValid = true;
                }else{
                    isPipeLinePicValid = false;
                }
                drawTips();
                this.drawVerifyResult();

            }
            board.redraw(true);
        }

        /// <summary>
        /// 展示校验结果判断
        /// </summary>
        private void drawVerifyResult()
        {
            int row_capacity = this.blockNodeTable.GetLength(0);
            // At least three rows are reserved so the box never overlaps the tips drawn at about
            // y=333. Example: 2 rows gives y = 4*100 = 400.
            row_capacity = Math.Max(row_capacity, 3);
            Point resultStart = new Point(0, (row_capacity + 1) * gridHeight);
            // The box is 3.5 grid widths wide and one grid height tall.
            Point resultEnd = new Point(resultStart.X + 3 * this.gridWidth + this.gridWidth / 2, resultStart.Y + this.gridHeight);
            this.board.drawRectangle(resultStart, resultEnd);
            Position resultPos = new Position(row_capacity, 0);
            BoxTesto resultBox = new BoxTesto(resultStart.X + 5, resultStart.Y + 20,
                    resultEnd.X, resultStart.Y + 20, resultPos, NodeType.Result);

            if (isLengthValid){
                this.board.addToElePositionDict(NodeType.Result, resultPos, resultBox);
                String UNIT="Kg";
                // Only the metric setting shows kg. Every other setting is labelled as ounces.
                if (Init.UNIT==Init.UNIT_INTERNATIONVER)
                {
                    UNIT = "kg";
                }
                else
                {
                    UNIT = "(OZ)";
                }
                String resultText = "Result:\nRefrigerant supplement:\n" + TotalCoolant+UNIT;
                this.board.drawText(resultBox, resultText);
            }else{
                this.board.addToElePositionDict(Util.NodeType.Result, resultPos, resultBox);
                this.board.drawText(resultBox, "Notice:\n" + LENGTH_CHECKING_RESULT, System.Drawing.Color.Red);
            }
        }

        /// <summary>
        /// 获取模型名
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static String getNodeModel(String name)
        {
            string model = name;
            if (name.Contains("-"))
            {
                // Returns the text after the first "-". A name without "-" is returned whole.
                // Example: "A-B-C" gives "B-C".
                model = name.Substring(name.IndexOf("-") + 1, name.Length - name.IndexOf("-") - 1);
            }
            return model;
        }

        /// <summary>
        /// 绘制空调管路图
        /// </summary>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        public void drawAirconditionerPipePicture(int startX, int startY)
        {
            int rows = this.blockNodeTable.GetLength(0);
            int cols = this.blockNodeTable.GetLength(1);

            Util.BlockNode rootNode = this.blockNodeTable[0, 0];
            string model = LowTempPipeLine.getNodeModel(rootNode.getNodeName());
            string combination = LowTempPipeLine.getOutdoorCombination(model);

            int addtioinal = 0;
            // A "+" in the combination means several outdoor units with branch pipes between them.
            // Every column after 0 is shifted right by one grid width to make room. Example:
            // column 2 starts at 3*2*100/2 + 100 = 400.
            if (combination.Contains("+"))
            {
                addtioinal = this.gridWidth;
            }
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    // A cell is 1.5 grid widths wide and one grid width tall. Rows use gridWidth
                    // as the height; it equals gridHeight (both 100).
                    Point s = new Point(startX+3 * col * this.gridWidth / 2, startY+row * this.gridWidth );
                    Point t = new Point(s.X + 3 * this.gridWidth / 2, s.Y + this.gridWidth);
                    if (col>0)
                    {
                        s.X += addtioinal;
                        t.X += addtioinal;
                    }
                    string nodeName = this.blockNodeTable[row, col].getNodeName();
                    drawBlock(s, t, this.blockNodeTable[row, col], row, col);
                }

            }
        }
        private void drawTips()
        {
            // Fixed position under the first three rows, at y = 300 + 33.
            Point tipsStart = new Point(0, this.gridHeight * 3 + this.gridHeight / 3);
            Point tipsEnd = new Point(this.gridWidth, tipsStart.Y);
            this.board.drawLine(tipsStart, tipsEnd);
            BoxTesto tipsBox = new BoxTesto(0, this.gridHeight * 3 + 15, this.gridWidth * 4 / 3 + 20, 4 * this.gridHeight - 10);
            String tips = "axb\na:Gas pipe diameter(mm)\nb:Liquid pipe diameter(mm)";
            if (Init.UNIT==Init.UNIT_BRITISH)
            {
                tips ="axb\na:Gas pipe diameter(in)\nb:Liquid pipe diameter(in)";
            }
            this.board.drawText(tipsBox, tips);
        }

        /// <summary>
        /// 绘制基本单元
        /// </summary>
        /// <param name="s"></param>
        /// <param name="t"></param>
        /// <param name="bNode"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        private void drawBlock(Point s, Point t, Util.BlockNode bNode, int row, int col)
        {

            Util.NodeType type = bNode.type;
            // Null cells draw nothing. Types not listed here are skipped as well.
            if (type == NodeType.Null)
            {
                return;
            }
            else if (type == NodeType.Outdoor)
            {
                this.drawOutdoorBlock(bNode, s);
            }
            else if (type == NodeType.Indoor)
            {
                this.drawIndoorBlock(bNode, s);
            }
            else if (type == NodeType.LeftDownCorner)
            {
                this.board.drawDownCornerLine(bNode, s.X + this.gridWidth, s.Y);
            }
            else if (type == NodeType.Line)
            {
                this.board.drawVerticalLine(s.X + this.gridWidth, s.Y, this.gridHeight);
            }
            else if (type == NodeType.Branch)
            {
                this.drawBranchBlock(bNode, s);
            }
        }
        /// <summary>
        /// 获取室外机容量
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private int getOutdoorCapacity(string model)
        {
            DataSet ds = database.getStaticAccess(con, 4, model);
            int capacity = 0;
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Returns 0 when the model has no row. int.Parse throws if the column is not a
                    // whole number.
                    capacity = int.Parse(dt.Rows[0]["额定制冷量"].ToString());
                }
            }
            return capacity;
        }
        /// <summary>
        /// 获取室外机组合方式
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string getOutdoorCombination(string model)
        {
            String combination = model;
            // Models containing any of these substrings are returned unchanged, without a lookup.
            // A model with no row is also returned unchanged, so it counts as a single unit unless
            // it contains "+".
            if (model.Contains("36") || model.Contains("48") || model.Contains("72") || model.Contains("96"))
            {
                return model;

            }
            DataSet ds = database.getStaticAccess(con, 4, model);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    combination = (String)dt.Rows[0]["组合方式"];
                }
            }
            return combination;
        }

        /// <summary>
        /// 绘制室外机块
        /// </summary>
        /// <param name="bNode"></param>
        /// <param name="start"></param>
        public void drawOutdoorBlock(Util.BlockNode bNode, Point start)
        {
            string nodeName = bNode.getNodeName();
            String outdoorType = "";
            String outdoorModel = "";
            if (nodeName.Contains("-"))
            {
                outdoorType = "低温";
                outdoorModel= nodeName.Substring(nodeName.IndexOf("-") + 1, nodeName.Length - nodeName.IndexOf("-") - 1);
            }
            else
            {
                outdoorModel = nodeName;
            }

            // ODU_Model, ODU_Type, ODU_Combination and ODU_Capacity are refreshed only on a layout
            // pass. A verify pass reuses the values from the last layout pass.
            if (!REDRAW){
                this.ODU_Model = outdoorModel;
                this.ODU_Type = LowTempPipeLine.getOutdoorType(ODU_Model);
                this.ODU_Combination = getOutdoorCombination(outdoorModel);
                this.ODU_Capacity = this.getOutdoorCapacity(outdoorModel);
            }

            if (!this.ODU_Combination.Contains("+"))
            {
                this.ODU_COMBINATION = false;
                this.ODU_COMBINATION_COUNT = 1;
                if (!REDRAW)
                {
                    // A single outdoor unit is counted once per layout pass.
                    this.addToOutdoorTypeToCountDict(outdoorModel);
                    Image img = Resources.rehuishou;
                    Point imgS = new Point(start.X, start.Y);
                    Point imgE = new Point(start.X + gridHeight, start.Y + gridHeight);
                    this.board.drawImgBox(imgS, imgE, NodeType.Outdoor, bNode.pos, outdoorType, outdoorModel, img);
                    bNode.capacity = getOutdoorCapacity(outdoorModel);
                }
                RichTextBox textBox = new RichTextBox();
                int capacity = bNode.getChildrenCapacity(bNode, blockNodeTable);
                textBox.Text = nodeName;
                BoxTesto nodeNameBox = new BoxTesto(start.X, start.Y, start.X + gridWidth, start.Y + 20, bNode.pos, NodeType.Outdoor);
                this.board.addToElePositionDict(NodeType.Outdoor, bNode.pos, nodeNameBox);
                this.board.getShapes().addTextBox(nodeNameBox, textBox,
                    this.board.CreationPenColor, this.board.CreationFillColor, this.board.CreationPenWidth, this.board.CreationFilled);
                if (this.className.Equals("LowTempPipeLine"))
                {
                    Point lineS = new Point(start.X + gridWidth, start.Y + gridHeight / 2);
                    Point lineE = new Point(lineS.X + gridWidth / 2, lineS.Y);
                    this.board.drawLine(lineS, lineE);
                }
            }
            else
            {
                String[] nodes = this.ODU_Combination.Split('+');
                this.ODU_COMBINATION = true;
                this.ODU_COMBINATION_COUNT = nodes.Length;
                // For a combination, only the node at row 0 draws anything. It stacks one unit per
                // part of the combination downward, at rows 0..n-1.
                if (bNode.pos.row!=0)
                {
                    return;
                }
                for (int i = 0; i < nodes.Length; i++)
                {
                    Point odustart = new Point(start.X, start.Y+i*gridHeight);
                    drawSingleOutdoor(nodes[i],odustart,new Position(i,0));

                    //draw  outdoor pipe
                    Point pipeStart = new Point(odustart.X + gridWidth,odustart.Y);
                    // Column -1 gives these pipes positions that cannot collide with the grid's
                    // own cells in the element dictionary.
                    drawBranchPipe(i, nodes.Length, pipeStart,new Position(i,-1));

                }
            }
        }
        /// <summary>
        /// 获取室外机适用的分歧管
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private string getBranchPipeForOdu(string model)
        {
            String branchPipe = model;
            DataSet ds = database.getStaticAccess(con, 20, model);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    branchPipe = (String)dt.Rows[0]["客户化"];
                }
            }
            return branchPipe;
        }
        /// <summary>
        /// 绘制分歧管和室外机之间的管道
        /// 其中分歧管是室外机的孩子，分歧管在室外机的左边
        /// </summary>
        /// <param name="row">第几个室外机，从0开始</param>
        /// <param name="totalODUs">共几个室外机</param>
        /// <param name="start"></param>
        private void drawBranchPipe(int row,int totalODUs,Point start,Position pos)
        {
            bool isMiddle = false;
            if(row==0){
                // All outdoor-side branch pipes use the same fixed key, translated to a display
                // name through table 20.
                String branchPipe = this.getBranchPipeForOdu(LowTempPipeLine.branchPipeForODU);
                this.drawSingleBranchPipe(start, pos, branchPipe,row,isMiddle);
            }else if(row<totalODUs-1){
                isMiddle=true;
                String branchPipe = this.getBranchPipeForOdu(LowTempPipeLine.branchPipeForODU);
                this.drawSingleBranchPipe(start, pos, branchPipe,row,isMiddle);
            }else if (row == totalODUs - 1)
            {
                Point lineS = new Point(start.X, start.Y + gridHeight / 2);
                Point lineE = new Point(lineS.X+gridWidth, lineS.Y);
                Point lineE1 = new Point(lineE.X, start.Y);
                this.board.drawLine(lineS, lineE);
                this.board.drawLine(lineE, lineE1);
            }
        }

        /// <summary>
        /// 绘制分歧管和室外机的管段
        /// </summary>
        /// <param name="start"></param>
        /// <param name="branchName"></param>
        /// <param name="row"></param>
        /// <param name="middle"></param>
        private void drawSingleBranchPipe(Point start,Position pos,String branchName,int row,bool middle)
        {
            //绘制分歧管
            Point branchPipeS = new Point(start.X + this.gridWidth  - 13, start.Y+gridWidth/2 - 15);
            Point branchPipeE = new Point(start.X + this.gridWidth  + 13, start.Y+ gridWidth/2+ 20);
            // Row 0 draws the plain branch image and row 1 the centre image. Other rows get only
            // the lines.
            if (row==0)
            {
                this.board.drawImgBox(branchPipeS, branchPipeE, NodeType.Branch,pos, "", branchName,Resources.branch);
            }
            else if (row == 1)
            {
                this.board.drawImgBox(branchPipeS, branchPipeE, NodeType.Branch, pos, "", branchName, Resources.branch_center);
            }
            this.board.drawVerticalLine(start.X + this.gridWidth, start.Y + this.gridWidth / 2 + 10, this.gridWidth / 2 - 10);
            this.board.drawHorizentalLine(start.X, start.Y + this.gridWidth / 2, this.gridWidth - 10);
            if (row == 0)
            {
                this.board.drawHorizentalLine(start.X + this.gridWidth + 10, start.Y + this.gridWidth / 2, this.gridWidth / 2-10);
            }else if (row == 1)
            {
                this.board.drawVerticalLine(start.X+ this.gridWidth , start.Y, this.gridWidth / 2 - 10);
                // The pipe between combined outdoor units starts at 3 m (10 ft), like every other
                // default segment.
                String length="3m";
                if (Init.UNIT==Init.UNIT_BRITISH)
                {
                    length = "10ft";
                }
                BoxTesto lengthBox = new BoxTesto(start.X + this.gridWidth + 10, start.Y, start.X + this.gridWidth + 30, start.Y + 20, pos, NodeType.Length);
                this.board.addToElePositionDict(Util.NodeType.Length, pos, lengthBox);
                this.board.drawText(lengthBox, length);
            }
            //绘制管段长度
            if (REDRAW){
                //增加记录
                this.addToBranchPipeDict(branchName);
                RichTextBox textBox = new RichTextBox();
                textBox.Text = branchName;
                BoxTesto nodeNameBox = new BoxTesto(start.X + this.gridWidth + 5, start.Y + 20, start.X + this.gridWidth + 10, start.Y + 40);
                this.board.addToElePositionDict(Util.NodeType.Branch, pos, nodeNameBox);
                this.board.getShapes().addTextBox(nodeNameBox, textBox,
                this.board.CreationPenColor, this.board.CreationFillColor, this.board.CreationPenWidth, this.board.CreationFilled);
            }
        }

        /// <summary>
        /// 绘制单个室外机
        /// </summary>
        /// <param name="outdoorModel"></param>
        /// <param name="start"></param>
        /// <param name="pos"></param>
        private void drawSingleOutdoor(string outdoorModel, Point start,Position pos)
        {
            Image img = Resources.rehuishou;
            Point imgS = new Point(start.X, start.Y);
            Point imgE = new Point(start.X + gridHeight, start.Y + gridHeight);
            this.board.drawImgBox(imgS, imgE, NodeType.Outdoor, pos, "",outdoorModel, img);

            RichTextBox textBox = new RichTextBox();
            textBox.Text = outdoorModel;
            BoxTesto nodeNameBox = new BoxTesto(start.X, start.Y, start.X + gridWidth, start.Y + 20, pos, NodeType.Outdoor);
            this.board.addToElePositionDict(Util.NodeType.Outdoor, pos, nodeNameBox);
            this.board.getShapes().addTextBox(nodeNameBox, textBox,
                this.board.CreationPenColor, this.board.CreationFillColor, this.board.CreationPenWidth, this.board.CreationFilled);
            //draw only in caculate mode
            if (this.className.Equals("LowTempPipeLine"))
            {
                Point lineS = new Point(start.X + gridWidth, start.Y + gridHeight / 2);
                Point lineE = new Point(lineS.X + gridWidth / 2, lineS.Y);
                this.board.drawLine(lineS, lineE);
                //室外机管路验证图
                if (REDRAW)
                {
                    Dictionary<string, string> pipeInfo = getPipeDimensionsOfOutdoor(outdoorModel);
                    if (pipeInfo!=null&&pipeInfo.Count>0)
                    {
                        String pipeDimensions = "";
                        BlockNode node = this.blockNodeTable[pos.row, pos.col];
                        // A combination's extra outdoor units have no node of their own in the
                        // grid, so the cell is filled in here, named "ODU<row>-<model>".
                        if (node.pos==null)
                        {
                            node.pos = pos;
                            node.type = NodeType.Outdoor;
                            node.setNodeName("ODU" + pos.row+"-" + outdoorModel);

                        }
                        if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                        {
                            this.setLineNodeInfo(node, pipeInfo["liquid_mm"], pipeInfo["gas_mm"]);
                            pipeDimensions = pipeInfo["gas_mm"] + "x" + pipeInfo["liquid_mm"];
                        }
                        else if (Init.UNIT == Init.UNIT_BRITISH)
                        {
                            this.setLineNodeInfo(node, pipeInfo["liquid_inch"], pipeInfo["gas_inch"]);
                            pipeDimensions = pipeInfo["gas_inch"] + "x" + pipeInfo["liquid_inch"];
                        }
                        BoxTesto lengthBox = new BoxTesto(lineS.X, start.Y + 15, lineS.X + gridHeight / 2, start.Y + 50, pos, Util.NodeType.Line);
                        this.board.drawText(lengthBox, pipeDimensions);
                        this.board.addToElePositionDict(NodeType.Line, pos, lengthBox);
                    }else{
                        log.Debug("Outdoor[" + outdoorModel + "]'s Dimensions is null!");
                    }
                }
                else
                {
                    //draw pipe dimensions
                    String length = "3m";
                    if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        length = "10ft";
                    }
                    BoxTesto lengthBox = new BoxTesto(lineS.X + 20, lineS.Y + 15, lineS.X + gridWidth / 2, lineS.Y + 35, pos, Util.NodeType.Length);
                    this.board.addToElePositionDict(Util.NodeType.Length, pos, lengthBox);
                    this.board.drawText(lengthBox, length);
                    // In a combination, each part is counted separately in the outdoor model
                    // counts.
                    this.addToOutdoorTypeToCountDict(outdoorModel);
                }
            }

        }

        /// <summary>
        /// 获取室外机管路尺寸
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private Dictionary<string, string> getPipeDimensionsOfOutdoor(string model)
        {
            // Cached per model after a successful read. A model with no row returns null and is
            // queried again next time.
            if (OUTDOORMODEL_TO_PIPE.ContainsKey(model))
            {
                return this.OUTDOORMODEL_TO_PIPE[model];
            }
            Dictionary<string, string> pipeDict = new Dictionary<string, string>();
            DataSet ds = database.getStaticAccess(con, 4, model);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    String gasDiameter_mm = dt.Rows[0]["气管尺寸国际制"].ToString();
                    String gasDiameter_inch = dt.Rows[0]["气管尺寸英制"].ToString();
                    String liquidDiameter_mm = dt.Rows[0]["液管尺寸国际制"].ToString();
                    String liquidDiameter_inch = dt.Rows[0]["液管尺寸英制"].ToString();
                    pipeDict.Add("gas_mm", gasDiameter_mm);
                    pipeDict.Add("gas_inch", gasDiameter_inch);
                    pipeDict.Add("liquid_mm", liquidDiameter_mm);
                    pipeDict.Add("liquid_inch", liquidDiameter_inch);
                    OUTDOORMODEL_TO_PIPE.Add(model, pipeDict);
                    log.Debug("[mm]Low gas :" + gasDiameter_mm + ",liquid:" + liquidDiameter_mm);
                }else{
                    return null;
                }
            }
            return pipeDict;
        }


        /// <summary>
        /// 通过室内机名称获取室内机类型
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string getIndoorType(String model)
        {
            // The in-memory model list is checked first. The database is queried only for models
            // not in it. An unknown language gives "".
            String type = "";
            Dictionary<string,IndoorUnit.IndoorItem> dict = IndoorUnit.getIndoorModelDict();
            if (dict.ContainsKey(model))
            {
                IndoorUnit.IndoorItem item = dict[model];
                if (Init.selectlangle.Equals(Init.ENGLISH))
                {
                    type = item.getTypeEnglish();
                }
                else if (Init.selectlangle.Equals(Init.CHINESE))
                {
                    type = item.getType();
                }
            }
            else
            {
                DataSet ds = database.getStaticAccess(con, 3, model);
                if (ds.Tables.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        switch (Init.selectlangle)
                        {
                            case "English":
                                type = (String)dt.Rows[0]["内机类型英语"];
                                break;
                            case "Chinese":
                                type = (String)dt.Rows[0]["内机类型"];
                                break;
                        }
                    }
                }
            }
            return type;
        }
        /// <summary>
        /// 根据室内机类型获取图片
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Bitmap getIndoorPicture(String type)
        {
            // Blank image returned for a language other than English or Chinese. The type strings
            // below must match the database text exactly.
            Bitmap img = new Bitmap(gridWidth/2+20,gridHeight/2+20);
            Console.WriteLine("Lowtemp Pipe line indoor type:{0}",type);
            switch (Init.selectlangle)
            {
                case "English":
                    if (type.Equals("Low ESP fan coil(with water pump)"))
                    {
                        img = Resources.dijing_small;
                    }else if (type.Equals("Medium ESP fan coil(with water pump)"))
                    {
                        img = Resources.zhongjingya_small;
                    }else if (type.Equals("High ESP fan coil(with water pump)"))
                    {
                        img = Resources.gaojing_small;
                    }else if (type.Equals("Large fan coil(without water pump)"))
                    {
                        img = Resources.dafengguan_small;
                    }else if (type.Equals("Wall-mounted"))
                    {
                        img = Resources.bigua_small;
                    }else if (type.Equals("Standard 4-way cassette"))
                    {
                        img = Resources.simian_small;
                    }else if (type.Equals("8 Way Cassette"))
                    {
                        img = Resources._8waycassette_small;
                    }else if (type.Equals("Floor ceiling"))
                    {
                        img = Resources.zuodiao_small;
                    }else if (type.Equals("Console"))
                    {
                        img = Resources.zuogua_small;
                    }
                    else if (type.Equals("Super High Duct Type"))
                    {
                        img = Resources.superhigh_small;
                    }
                    else if (type.Equals("1 Way Cassette"))
                    {
                        img = Resources._1way_small;
                    }else if (type.Equals("Air Handler"))
                    {
                        img = Resources.airhandler_small;
                    }else if (type.Equals("100% Fresh Air Handler Unit"))
                    {
                        img = Resources._100airhandler_small;
                    }else{
                        // An unknown type shows a message each time a unit is drawn and falls back
                        // to a generic indoor image.
                        MessageBox.Show("Unknown Indoor Type:" + type);
                        img = Resources.indoor01;
                    }
                    break;
                case "Chinese":
                    if (type.Equals("低静压风管机（带水泵）")){ img = Resources.dijing_small; }
                    else if (type.Equals("中静压风管机（带水泵）")){ img = Resources.zhongjingya_small;}
                    else if (type.Equals("高静压风管机（带水泵）")){ img = Resources.gaojing_small;}
                    else if (type.Equals("大风管（不带水泵）")){ img = Resources.dafengguan_small;}
                    else if (type.Equals("壁挂机")){ img = Resources.bigua_small;}
                    else if (type.Equals("四面出风")){ img = Resources.simian_small;}
                    else if (type.Equals("八面出风")){img = Resources._8waycassette_small;}
                    else if (type.Equals("座吊机")){ img = Resources.zuodiao_small;}
                    else if (type.Equals("座挂机")){ img = Resources.zuogua_small;}
                    else if (type.Equals("超高静压风管机")){img = Resources.superhigh_small;}
                    else if (type.Equals("单面出风天井机")){img = Resources._1way_small;}
                    else if (type.Equals("新风机")){img = Resources.airhandler_small;}
                    else if (type.Equals("新风机(100% fresh)")){img = Resources._100airhandler_small;}
                    else
                    {
                        MessageBox.Show("Unknown Indoor Type:" + type);
                        img = Resources.indoor01;
                    }
                    break;
                default:
                    break;
            }
            return img;
        }

        /// <summary>
        /// 添加室内机尺寸和长度
        /// </summary>
        /// <param name="lengthDict"></param>
        /// <param name="diameter"></param>
        /// <param name="length"></param>
        private void addDiameterAndLength(Dictionary<string,double> lengthDict,string diameter,double length)
        {
            // Adds to any length already stored for the same diameter string. Example: 3 then 5
            // gives 8.
            if (lengthDict.ContainsKey(diameter))
            {
                double addValue = lengthDict[diameter];
                addValue += length;
                lengthDict.Remove(diameter);
                lengthDict.Add(diameter, addValue);
            }
            else
            {
                lengthDict.Add(diameter, length);
            }
        }

        /// <summary>
        /// 绘制室内机节点
        /// </summary>
        /// <param name="bNode"></param>
        /// <param name="start"></param>
        public void drawIndoorBlock(Util.BlockNode bNode, Point start)
        {
            int indoorRowNum = bNode.pos.row;
            String indoorName = bNode.getNodeName();
            String indoorTypeName = "";//室内机类型名字
            String indoorModel = indoorName;//室内机名字
            String indoorBoxName = "";//连接室内机的分歧管名字
            if (indoorName.Contains("-"))
            {
                // Indoor names are "<branch box>-<model>". Without a "-", the type stays empty and
                // the picture falls back to the unknown-type image.
                indoorBoxName = indoorName.Split('-')[0];
                indoorModel = indoorName.Substring(indoorName.IndexOf('-') + 1, indoorName.Length - indoorName.IndexOf('-') - 1);
                //通过内机名字去数据库查类型名字
                indoorTypeName = getIndoorType(indoorModel);
                log.Debug("IndoorModel:" + indoorModel + ",IndoorType:" + indoorTypeName);
            }
            Linea line = new Linea(start.X, start.Y + this.gridWidth / 2, start.X + this.gridWidth / 2, start.Y + this.gridWidth / 2);
            if (!REDRAW)
            {
                // Indoor units and model counts are added only on a layout pass, so a verify pass
                // does not count them twice.
                this.IDUs += 1;
                this.addToIndoorTypeToCountDict(indoorModel);

                this.board.getShapes().addLine(line, this.board.CreationPenColor, this.board.CreationPenWidth);
                String length="3m";
                if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    length = "10ft";
                }
                BoxTesto lengthBox = new BoxTesto(line.getX(), line.getY() + 15, line.getX() + gridWidth / 2, line.getY() + 35, bNode.pos, NodeType.Length);
                this.board.addToElePositionDict(Util.NodeType.Length, bNode.pos, lengthBox);
                this.board.drawText(lengthBox, length);
            }
            if (REDRAW)
            {
                // The pipe from the branch to the indoor unit is sized by the unit's own capacity
                // and the outdoor type.
                Dictionary<string, string> pipeInfo = getPipeDimensionsBetweenBranchAndIdu(this.ODU_Type,bNode.capacity);
                if (pipeInfo!=null && pipeInfo.Count > 0)
                {
                    String pipeDimensions = "";
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        this.setLineNodeInfo(bNode, pipeInfo["liquid_mm"], pipeInfo["gas_mm"]);
                        pipeDimensions = pipeInfo["gas_mm"] + "x" + pipeInfo["liquid_mm"];
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        pipeDimensions = pipeInfo["gas_inch"] + "x" + pipeInfo["liquid_inch"];
                        this.setLineNodeInfo(bNode, pipeInfo["liquid_inch"], pipeInfo["gas_inch"]);
                    }
                    //draw pipe dimensions
                    Point s = new Point(line.getX() - 15, line.getY() - 20);
                    Point t = new Point(s.X + gridWidth / 2, s.Y + 20);
                    BoxTesto lengthBox = new BoxTesto(s.X, s.Y, t.X, t.Y, bNode.pos, Util.NodeType.Line);
                    this.board.drawText(lengthBox, pipeDimensions);
                    this.board.addToElePositionDict(NodeType.Line, bNode.pos, lengthBox);
                }
            }

            Image img = getIndoorPicture(indoorTypeName);
            Point imgS = new Point(start.X + gridWidth / 2, start.Y + gridHeight / 4);
            Point imgE = new Point(start.X + gridHeight, start.Y + 3 * gridHeight / 4);
            this.board.drawImgBox(imgS, imgE, NodeType.Indoor,bNode.pos, indoorTypeName,indoorName, img);
            //绘制室内机节点名称
            Point s1 = new Point(start.X + gridWidth, start.Y + 5);
            Point t1 = new Point(s1.X + gridWidth+10, s1.Y + gridHeight - 5);
            this.board.drawRectangle(s1, t1);
            RichTextBox textBox = new RichTextBox();
            textBox.Text = indoorBoxName + "\n" + indoorModel;
            BoxTesto nodeNameBox = new BoxTesto(s1.X + 2, s1.Y + gridHeight / 2 - 20, s1.X + 2, t1.Y - 20, bNode.pos, NodeType.Indoor);
            this.board.addToElePositionDict(NodeType.Indoor, bNode.pos, nodeNameBox);
            this.board.getShapes().addTextBox(nodeNameBox, textBox,
                this.board.CreationPenColor, this.board.CreationFillColor, this.board.CreationPenWidth, this.board.CreationFilled);
        }

        private void setLineNodeInfo(Util.BlockNode node,string liquid,string gas){
            // The default length matches the default label drawn in layout mode: 3 m or 10 ft.
            double lineLen = 3.0;
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                lineLen = 10.0;
            }
            Position pos = node.pos;
            // Cell (0,1) is the main pipe. For a single outdoor unit its line is stored at (0,0)
            // and typed Outdoor. For a combination it stays at (0,1) with the node's own type.
            if (pos.row==0&&pos.col==1)
            {
                if (!this.ODU_COMBINATION)
                {
                    pos=new Position(pos.row,pos.col-1);
                }
                LineInfo line_ = this.LINENODE_TABLE[pos.row, pos.col];
                NodeType nodeType = node.type;
                if (!this.ODU_COMBINATION)
                {
                   nodeType = NodeType.Outdoor;
                }
                // An existing entry keeps its length and gets only new diameters and name.
                if (line_==null)
                {
                    this.LINENODE_TABLE[pos.row, pos.col] = new LineInfo(liquid, gas, lineLen, pos,nodeType);
                }else{
                    line_.gasDiameter = gas;
                    line_.liquidDiameter = liquid;
                    line_.setName(nodeType);

                }
            }else{
                LineInfo line_ = this.LINENODE_TABLE[pos.row, pos.col];
                bool isMiddle = false;
                if (node.type==NodeType.Branch && this.ODU_COMBINATION)
                {
                    // In a combination, branches on rows strictly between the first and last
                    // outdoor unit are marked middle branches.
                    if (pos.row>0 && pos.row<this.ODU_COMBINATION_COUNT-1)
                    {
                        isMiddle = true;
                    }
                }
                if (line_ == null)
                {
                    this.LINENODE_TABLE[pos.row, pos.col] = new LineInfo(liquid, gas, lineLen, pos, node.type,isMiddle);
                }
                else
                {
                    line_.gasDiameter = gas;
                    line_.liquidDiameter = liquid;
                    line_.middleBranch = isMiddle;
                    line_.setName(node.type);
                }
            }
        }

        /// <summary>
        /// 检查分歧管是否和主管路连接
        /// </summary>
        /// <param name="bNode"></param>
        /// <param name="father"></param>
        /// <returns></returns>
        private bool checkIfMainPipeBranch(Util.BlockNode bNode, Util.BlockNode father,Position pos)
        {
            // True only for the branch at (0,2) whose grandfather is the outdoor unit.
            if (pos.row==0&&pos.col==2)
            {
                Util.BlockNode iRNode = father.father;
                if (iRNode != null && iRNode.type == Util.NodeType.Outdoor)
                {
                    return true;
                }
            }
            return false;
        }

        private bool checkIfMainPipeLengthExceed(double length)
        {
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                return length > 50.00;
            }else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                // 164.042 ft is 50 m, so both units apply the same limit. Any other unit setting
                // never exceeds.
                return length > 164.042;
            }
            return false;
        }

        /// <summary>
        /// 绘制分歧管
        /// </summary>
        /// <param name="bNode"></param>
        /// <param name="start"></param>
        public void drawBranchBlock(Util.BlockNode bNode, Point start)
        {
            String nodeName = bNode.getNodeName();
            Position pos = bNode.pos;
            Util.BlockNode fatherNode = bNode.father;
            if (!REDRAW)
            {
                //只绘制分歧管图片
                Image img = Resources.branch;
                Point s = new Point(start.X + this.gridWidth - 13, start.Y + gridWidth/2 - 15);
                Point t = new Point(start.X + this.gridWidth + 13, start.Y + gridWidth/2+ 20);
                this.board.drawImgBox(s, t,NodeType.Branch, bNode.pos, "", nodeName, img);
                this.board.drawVerticalLine(start.X + this.gridWidth, start.Y + this.gridWidth / 2 + 10, this.gridWidth / 2 - 10);
                this.board.drawHorizentalLine(start.X, start.Y + this.gridWidth / 2, this.gridWidth-10);
                this.board.drawHorizentalLine(start.X + this.gridWidth + 10, start.Y + this.gridWidth / 2, this.gridWidth / 2 - 10);
                String length="3m";
                if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    length = "10ft";
                }

                Point lengthNameS = new Point(start.X + 20, start.Y + gridHeight / 2 + 15);
                Point lengthNameT = new Point(lengthNameS.X + 40, lengthNameS.Y + 20);
                BoxTesto lengthBox = new BoxTesto(lengthNameS.X, lengthNameS.Y, lengthNameT.X, lengthNameT.Y, bNode.pos, Util.NodeType.Length);
                this.board.addToElePositionDict(Util.NodeType.Length, bNode.pos, lengthBox);
                this.board.drawText(lengthBox, length);
            }
            else
            {
                // The pipe from this branch toward the outdoor unit is sized by the total capacity
                // downstream of the branch, not by this node's own capacity.
                int branchNodeCapacity = bNode.getChildrenCapacity(bNode, this.blockNodeTable);
                log.DebugFormat("bNode:{0} children capacity:{1}", bNode.getNodeName(), branchNodeCapacity);
                if (bNode.pos.row == 4 && bNode.pos.col == 3)
                {
                    log.DebugFormat("branch node is:{0}", bNode.getNodeName());
                }
                Dictionary<string, string> pipeInfo = new Dictionary<string, string>();
                // A branch whose father is the outdoor unit sits on the main pipe. Its length
                // label is taken as the main pipe length, and its size comes from the outdoor
                // unit's own row.
                if (fatherNode.type == NodeType.Outdoor)
                {
                    string model = fatherNode.getNodeName();
                    // Only the text before the first space is used, then the part after the first
                    // "-". Example: "ODU-ABC 2" gives "ABC".
                    if (model.Contains(" "))
                    {
                        model = model.Split(' ')[0];
                    }
                    double length = getLineLength(pos);
                    this.MAIN_PIPE_POS = pos;
                    this.MAIN_PIPE_LENGTH = length;
                    String fatherNodeModel = model.Substring(model.IndexOf("-") + 1, model.Length - model.IndexOf("-") - 1);
                    pipeInfo = this.getOutdoorPipeDimensions(fatherNodeModel);
                    // For a combined outdoor system whose main pipe is longer than 50 m (164.042
                    // ft), the liquid line is forced to 19.05 mm / 3/4 in, overriding the database
                    // value.
                    if (this.ODU_Combination.Contains("+"))
                    {
                        if (checkIfMainPipeLengthExceed(MAIN_PIPE_LENGTH))
                        {
                            pipeInfo["liquid_mm"] = "19.05";
                            pipeInfo["liquid_inch"] = "3/4";
                        }
                    }
                }
                else if (fatherNode.type == NodeType.Branch)
                {
                    pipeInfo = getPipeDimensionsBetweenBranch(this.ODU_Type, branchNodeCapacity);
                }
                if (pipeInfo != null && pipeInfo.Count > 0)
                {
                    String pipeDimensions = "";
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        // In column 1, only row 0 records line info. Other rows in column 1 still
                        // show the size label.
                        if (pos.col != 1 || pos.row == 0 && pos.col == 1)
                        {
                            this.setLineNodeInfo(bNode, pipeInfo["liquid_mm"], pipeInfo["gas_mm"]);
                        }
                        pipeDimensions = pipeInfo["gas_mm"] + "x" + pipeInfo["liquid_mm"];
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        if (pos.col != 1 || pos.row == 0 && pos.col == 1)
                        {
                            this.setLineNodeInfo(bNode, pipeInfo["liquid_inch"], pipeInfo["gas_inch"]);
                        }
                        pipeDimensions = pipeInfo["gas_inch"] + "x" + pipeInfo["liquid_inch"];
                    }
                    //draw pipe dimensions
                    Point s = new Point(start.X, start.Y + gridHeight / 2 - 20);
                    Point t = new Point(s.X + gridWidth / 2, s.Y + 20);
                    BoxTesto lengthBox = new BoxTesto(s.X, s.Y, t.X, t.Y, pos, Util.NodeType.Line);
                    this.board.addToElePositionDict(NodeType.Line, bNode.pos, lengthBox);
                    this.board.drawText(lengthBox, pipeDimensions);
                }
                else
                {
                    MessageBox.Show("can not find pipe dimension of node:" + bNode.getNodeName());
                }
                #region draw branch name
                RichTextBox textBox = new RichTextBox();
                // Reads the cell to the right, so a branch must never sit in the last column.
                Util.BlockNode brotherNode = blockNodeTable[pos.row, pos.col + 1];
                int width = gridWidth / 2;
                int brotherCapacity = brotherNode.getChildrenCapacity(brotherNode, this.blockNodeTable);

                // The branch is renamed to the model chosen by capacity. After a verify pass,
                // getNodeName returns that model rather than the name it had before.
                string modelName = this.getDivergentTubeModel(branchNodeCapacity);
                this.addToBranchPipeDict(modelName);
                textBox.Text = modelName;
                bNode.setNodeName(modelName);
                BoxTesto nodeNameBox = new BoxTesto(start.X + gridWidth / 2 + 30, start.Y + 20, start.X + gridWidth / 2 + 30, start.Y + 40);
                this.board.addToElePositionDict(NodeType.Branch, bNode.pos, nodeNameBox);
                this.board.getShapes().addTextBox(nodeNameBox, textBox,
                this.board.CreationPenColor, this.board.CreationFillColor, this.board.CreationPenWidth, this.board.CreationFilled);
                #endregion

            }
        }

        private void addToBranchPipeDict(String branchPipeName)
        {
            // Counts how many branches of each model the diagram uses.
            if (BRANCHPIPE_DICT.ContainsKey(branchPipeName))
            {
                int count = BRANCHPIPE_DICT[branchPipeName];
                BRANCHPIPE_DICT.Remove(branchPipeName);
                BRANCHPIPE_DICT.Add(branchPipeName, ++count);
            }else{
                BRANCHPIPE_DICT.Add(branchPipeName, 1);
            }
        }

        public Dictionary<string, int> getBranchPipeDict()
        {
            return this.BRANCHPIPE_DICT;
        }

        private String getDivergentTubeModel(int capacity)
        {
            // The cache is keyed by capacity alone, so a hit does not look at ODU_Type. An empty
            // result ("") is not cached and is queried again next time.
            if (BRANCH_CAPACITY_DICT.ContainsKey(capacity))
            {
                return BRANCH_CAPACITY_DICT[capacity];
            }

            // A row matches when min < capacity <= max. A capacity equal to a table minimum falls
            // into the lower range.
            string sql = "select * from 低温热泵分歧管 where 外机类型 = ?";
            sql += " and 下游内机制冷量总和最小值 < ?";
            sql += " and 下游内机制冷量总和最大值 >= ?";
            OleDbDataAdapter dapter = new OleDbDataAdapter(sql, mainHome.con);
            // OLE DB binds "?" parameters by position, not by name, so these three calls must stay
            // in the same order as the placeholders.
            dapter.SelectCommand.Parameters.AddWithValue("@oduType", this.ODU_Type ?? "");
            dapter.SelectCommand.Parameters.AddWithValue("@minCapacity", capacity);
            dapter.SelectCommand.Parameters.AddWithValue("@maxCapacity", capacity);
            DataSet ds = new DataSet();
            dapter.Fill(ds);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    String name = (string)dt.Rows[0]["客户化"];
                    BRANCH_CAPACITY_DICT.Add(capacity, name);
                    return name;
                }
            }
            return "";
        }

        /// <summary>
        /// 获取室外机的管路尺寸
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private Dictionary<string, string> getOutdoorPipeDimensions(string model)
        {
            DataSet ds = database.getStaticAccess(con, 4, model);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    String gasDiameter_mm = dt.Rows[0]["气管尺寸国际制"].ToString();
                    String gasDiameter_inch = dt.Rows[0]["气管尺寸英制"].ToString();
                    String liquidDiameter_mm = dt.Rows[0]["液管尺寸国际制"].ToString();
                    String liquidDiameter_inch = dt.Rows[0]["液管尺寸英制"].ToString();
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    dict.Add("gas_mm", gasDiameter_mm);
                    dict.Add("gas_inch", gasDiameter_inch);
                    dict.Add("liquid_mm", liquidDiameter_mm);
                    dict.Add("liquid_inch", liquidDiameter_inch);
                    return dict;
                }
            }
            return null;
        }


        /// <summary>
        /// 获取分歧管之间的管路尺寸
        /// </summary>
        /// <param name="oduType"></param>
        /// <param name="capacity"></param>
        /// <returns></returns>
        private Dictionary<string, string> getPipeDimensionsBetweenBranch(string oduType, double capacity)
        {
            string sql = "select * from 低温系统分歧管间管路 where 外机类型 = ?";
            sql += " and 下游内机制冷量总和最小值 < ?";
            sql += " and 下游内机制冷量总和最大值 >= ?";
            OleDbDataAdapter dapter = new OleDbDataAdapter(sql, mainHome.con);
            dapter.SelectCommand.Parameters.AddWithValue("@oduType", oduType ?? "");
            // The two modes share one board. With verify false the board is cleared and the layout
            // is drawn with default "3m"/"10ft" length labels. With verify true nothing is
            // cleared, so the Length boxes from the earlier layout pass stay in the element
            // dictionary, and pipe sizing and the length checks read them back.
            dapter.SelectCommand.Parameters.AddWithValue("@minCapacity", capacity);
            dapter.SelectCommand.Parameters.AddWithValue("@maxCapacity", capacity);
            DataSet ds = new DataSet();
            dapter.Fill(ds);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    String gasDiameter_mm = dt.Rows[0]["气管管径毫米"].ToString();
                    String gasDiameter_inch = dt.Rows[0]["气管管径英寸"].ToString();
                    String liquidDiameter_mm = dt.Rows[0]["液管管径毫米"].ToString();
                    String liquidDiameter_inch = dt.Rows[0]["液管管径英寸"].ToString();
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    // Must run before the coolant sum. checkLengthValidation refills LENGTHDICT
                    // and INDOOR_DICT, and getCoolantOfADelta reads LENGTHDICT.
                    dict.Add("gas_mm", gasDiameter_mm);
                    dict.Add("gas_inch", gasDiameter_inch);
                    dict.Add("liquid_mm", liquidDiameter_mm);
                    dict.Add("liquid_inch", liquidDiameter_inch);
                    return dict;
                }
            }
            System.Windows.Forms.MessageBox.Show("can not find pipe dimensions of odu type:" + oduType + " and capacity:" + capacity);
            // The tips and result box are drawn after TotalCoolant and LENGTH_CHECKING_RESULT are
            // set, because the result text shows them.
            return null;
        }

        /// <summary>
        /// 获取分歧管到室内机之间的管号
        /// </summary>
        /// <param name="oduType"></param>
        /// <param name="capacity"></param>
        /// <returns></returns>
        private Dictionary<string, string> getPipeDimensionsBetweenBranchAndIdu(string oduType, double capacity)
        {
            string sql = "select * from 低温系统分歧管到内机间管路 where 外机类型 = ?";
            sql += " and 内机制冷量最小值 < ?";
            sql += " and 内机制冷量最大值 >= ?";
            OleDbDataAdapter dapter = new OleDbDataAdapter(sql, mainHome.con);
            dapter.SelectCommand.Parameters.AddWithValue("@oduType", oduType ?? "");
            dapter.SelectCommand.Parameters.AddWithValue("@minCapacity", capacity);
            dapter.SelectCommand.Parameters.AddWithValue("@maxCapacity", capacity);
            DataSet ds = new DataSet();
            dapter.Fill(ds);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    String gasDiameter_mm = dt.Rows[0]["气管管径毫米"].ToString();
                    String gasDiameter_inch = dt.Rows[0]["气管管径英寸"].ToString();
                    String liquidDiameter_mm = dt.Rows[0]["液管管径毫米"].ToString();
                    String liquidDiameter_inch = dt.Rows[0]["液管管径英寸"].ToString();
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    dict.Add("gas_mm", gasDiameter_mm);
                    dict.Add("gas_inch", gasDiameter_inch);
                    dict.Add("liquid_mm", liquidDiameter_mm);
                    dict.Add("liquid_inch", liquidDiameter_inch);
                    return dict;
                }
            }
            System.Windows.Forms.MessageBox.Show("can not find pipe dimensions of odu type:" + oduType + " and capacity:" + capacity);
            return null;
        }


        /// <summary>
        /// 获取管路尺寸
        /// </summary>
        /// <param name="type"></param>
        /// <param name="capacity"></param>
        /// <returns></returns>
        private Dictionary<string, string> getPipeDimensions(int type, double capacity)
        {
            DataSet ds = database.getStaticAccess(con, type, capacity.ToString());
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    String gasDiameter_mm = dt.Rows[0]["气管管径毫米"].ToString();
                    String gasDiameter_inch = dt.Rows[0]["气管管径英寸"].ToString();
                    String liquidDiameter_mm = dt.Rows[0]["液管管径毫米"].ToString();
                    String liquidDiameter_inch = dt.Rows[0]["液管管径英寸"].ToString();
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    dict.Add("gas_mm", gasDiameter_mm);
                    dict.Add("gas_inch", gasDiameter_inch);
                    dict.Add("liquid_mm", liquidDiameter_mm);
                    dict.Add("liquid_inch", liquidDiameter_inch);
                    return dict;
                }
            }
            return null;
        }

        /// <summary>
        /// Model blocks draw nothing in this diagram.
        /// </summary>
        public void drawModelBlock(Util.BlockNode bNode, Point start)
        {
        }


        /// <summary>
        /// 获取冷媒补充量
        /// </summary>
        /// <returns></returns>
        public double getTotalCoolantSupplement()
        {
            return TotalCoolant;
        }
        /// <summary>
        /// 计算管路总长度
        /// </summary>
        /// <param name="LengthDict"></param>
        /// <returns></returns>
        public double getTotalLength(Dictionary<string, Ele> LengthDict)
        {
            double total = 0.0;
            MAIN_PIPE_LENGTH = 0.0;
            Dictionary<string, Ele> ElePositionDict = this.board.getElementPositonDict();
            foreach (string key in LengthDict.Keys)
            {
                BoxTesto box = (BoxTesto)LengthDict[key];
                RichTextBox textbox = new RichTextBox();
                textbox.Rtf = box.rtf;
                String length = textbox.Text;
                double tmp = 0.0;
                // Labels are "<number>m" or "<number>ft". Any other ending adds 0 to the total.
                if (length.EndsWith("m"))
                {
                    tmp = Double.Parse(length.Substring(0, length.Length - 1));
                }else if (length.EndsWith("ft"))
                {
                    tmp = Double.Parse(length.Substring(0, length.Length - 2));
                }
                total += tmp;

                // The label at cell (0,1) becomes MAIN_PIPE_LENGTH. This replaces whatever
                // drawBranchBlock stored, and leaves 0 when that cell has no label.
                if (box.getPos().row == 0 && box.getPos().col == 1)
                {
                    MAIN_PIPE_LENGTH = tmp;
                }
                String index = Util.NodeType.Indoor.ToString() + "-" + box.getPos().row + "-" + box.getPos()
                        .col;
                // A Length label at a position that also holds an Indoor element is an indoor
                // pipe. Only the longest one is kept. The field is never lowered within this
                // object.
                if (ElePositionDict.ContainsKey(index))
                {
                    if (tmp > this.IDR_TO_NEAREST_BRANCH_MAX)
                    {
                        this.IDR_TO_NEAREST_BRANCH_MAX = tmp;
                    }
                }
            }
            this.TotalLength = total;
            return total;
        }

        private double getLineLength(Position pos)
        {
            // Reads the user-editable length label at a cell. A missing label or unknown unit
            // gives 0.
            String index = Util.NodeType.Length.ToString() + "-" + pos.row + "-"
                       + pos.col;
            Dictionary<string, Ele> ElePositionDict = this.board.getElementPositonDict();

            double temp = 0.0;
            if (ElePositionDict.ContainsKey(index))
            {

                BoxTesto box = (BoxTesto)ElePositionDict[index];
                RichTextBox textbox = new RichTextBox();
                textbox.Rtf = box.rtf;
                String length = textbox.Text;
                if (length.EndsWith("m"))
                {
                    temp = Double.Parse(length.Substring(0, length.Length - 1));
                }
                else if (length.EndsWith("ft"))
                {
                    temp = Double.Parse(length.Substring(0, length.Length - 2));
                }
            }
            return temp;
        }

        /// <summary>
        /// 获取所有室内机到第一个分歧管之间的距离
        /// </summary>
        /// <returns></returns>
        private void getAllIndoorToFirstBranch()
        {
            double IDRMaximum = 0;
            double IDRToFirstBranchMinimun = 10000;
            int first = 0;
            int second = 0;
            int e = 0;

            double upper = 0;
            double upperMax = 1000;
            double lower = 0;
            double lowerMin = -1000;
            double subUpper = 1000;
            double subLower = -1000;
            foreach (int key in INDOOR_DICT.Keys)
            {
                HeatRecoveryPipeLine.IDR_MSG msg = INDOOR_DICT[key];
                double length = getIndoorToFirstBranch(key,msg.col);
                msg.length_to_fristbranch = length;
                if (length > IDRMaximum)
                {
                    IDRMaximum = length;
                    first = key;
                    second = msg.col;
                }
                // Starting at 10000 lets the first measured length become the minimum.
                if (length < IDRToFirstBranchMinimun)
                {
                    IDRToFirstBranchMinimun = length;
                    e = key;
                }
                // subLower/subUpper track the highest and lowest height over all indoor units.
                // lower and upper track the most negative and most positive. Example: heights -5,
                // 2, 8 give lower -5, upper 8, spread 13.
                double deltaHeight = this.blockNodeTable[msg.row, msg.col].deltaHeight;
                if (deltaHeight>subLower)
                {
                    subLower = deltaHeight;
                }
                if (deltaHeight<subUpper)
                {
                    subUpper = deltaHeight;
                }
                if (deltaHeight < 0)
                {
                    if (deltaHeight<lower)
                    {
                        lower = deltaHeight;
                    }
                    if (deltaHeight > lowerMin)
                    {
                        lowerMin = deltaHeight;
                    }
                }else if (deltaHeight > 0)
                {
                    if (deltaHeight>upper)
                    {
                        upper = deltaHeight;
                    }
                    if (deltaHeight<upperMax)
                    {
                        upperMax = deltaHeight;
                    }
                }
            }
            this.FurthestIndoorName = blockNodeTable[first, second].getNodeName();
            this.IDR_TO_FIRST_BRANCH_MAX = IDRMaximum;
            this.IDR_TO_FIRST_BRANCH_MIN = IDRToFirstBranchMinimun;
            this.DELTAHEIGHT_LOWER_MIN = lower;
            this.DELTAHEIGHT_UPPER_MAX = upper;
            // With no indoor units this is -1000 - 1000 = -2000, and the furthest name falls back
            // to the node at (0,0).
            this.DELTAHEIGHT_IDU = subLower-subUpper;
            Console.WriteLine("Max:{0}", this.DELTAHEIGHT_IDU);
        }

        /// <summary>
        /// Values at or below -1000 are never returned; the result is then -1000.
        /// </summary>
        private double getMax(double a,double b,double c){
            double max = -1000.00;
            if (a>max)
	        {
                max = a;
	        }
            if (b > max)
            {
                max = b;
            }
            if (c > max)
            {
                max = c;
            }
            return max;
        }

        /// <summary>
        /// 获取室内机到第一个分歧管之间的距离
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private double getIndoorToFirstBranch(int row,int col)
        {
            double length = 0.0;
            Util.BlockNode bottomNode = blockNodeTable[row, col];
            Util.BlockNode pointer = bottomNode.father;
            length += getLineLength(bottomNode.pos);
            // Walks up the father chain to the outdoor unit at (0,0), adding lengths at Branch and
            // Model cells only. The chain must reach (0,0). Example: indoor 3 + two branches at 3
            // each gives 9.
            while (pointer.pos.row != 0 || pointer.pos.col != 0)
            {
                if (pointer.type == Util.NodeType.Branch)
                {
                    double t = getLineLength(pointer.pos);
                    length += t;
                }else if (pointer.type == Util.NodeType.Model)
                {
                    double t = getLineLength(pointer.pos);
                    length += t;
                }
                pointer = pointer.father;
            }
            return length;
        }

        /// <summary>
        /// 获取距离最远的节点位置
        /// </summary>
        /// <returns></returns>
        private Util.Position getFurthestIndoor()
        {
            int rows = this.blockNodeTable.GetLength(0);
            int cols = this.blockNodeTable.GetLength(1);
            // If no indoor unit is found on the bottom row or last column, (-1,-1) is used.
            Util.Position rightPos = new Util.Position(-1, -1);
            Util.Position bottomPos = new Util.Position(-1, -1);
            for (int col = 0; col < cols; col++)
            {
                Util.BlockNode bottomNode = blockNodeTable[rows - 1, col];
                if (bottomNode.type == Util.NodeType.Indoor)
                {
                    rightPos = bottomNode.pos;
                    break;
                }

            }
            for (int row = rows - 1; row >= 0; row--)
            {
                Util.BlockNode rightNode = blockNodeTable[row, cols - 1];
                if (rightNode.type == Util.NodeType.Indoor)
                {
                    bottomPos = rightNode.pos;
                    break;
                }
            }

            return this.getMaxPosition(rightPos, bottomPos);
        }

        private Util.Position getMaxPosition(Position a, Position b)
        {
            // The position with the larger row+col wins. Ties go to b.
            if ((a.row + a.col) > (b.row + b.col))
            {
                return a;
            }else{
                return b;
            }
        }
        #region 一些属性
        /// <summary>
        /// Stays OK until a check fails. A later passing verify does not set it back.
        /// </summary>
        private String LENGTH_CHECKING_RESULT = LengthCheckingResult.OK;
        private Dictionary<string, Ele> LENGTHDICT = new Dictionary<string, Ele>();
        private double TotalCoolant = 0.0;
        private double CoolantSupplementOfA = 0.0;
        private double CoolantSupplementOfA_Pound = 0.0;
        private double CoolantSupplementOfB = 0.0;
        private double CoolantSupplementOfB_Pound = 0.0;
        private double TotalLength = 0.0;
        /// <summary>
        /// Per-diameter coolant rates, kept for the life of this object.
        /// </summary>
        private Dictionary<string, Dictionary<string, double>> DiameterToCoolantUnitDict = new Dictionary<string, Dictionary<string, double>>();
        private Dictionary<String, double> MAX_PIPE_LENGTH_DICT = new Dictionary<string, double>();

        private class LengthCheckingResult
        {
            public static readonly string OK = Init.guandaochangduizhangchang;
            public static readonly string TOTAL_LENGTH_EXCEED = Init.guandaochangduchao300;
            public static readonly string FURTHEST_INDOOR_LENGTH_EXCEED = Init.guandao120;
            public static readonly string FIRTHESTBRANCH_INDOOR_LENGTH_EXCEED = Init.guandao40;
            public static readonly string IDU_TO_NEAREST_BRANCH = Init.guandao41;
            public static readonly string MAIN_PIPE_EXCEED = Init.guandao42;
            public static readonly string FARTHES_NEAREST_LENGTH_EXCEED = Init.guandao43;
        }
        public class PipeType
        {
            public static readonly string TOTAL_LENGTH = "Total length";
            public static readonly string ACTURE_FARTHEST_LENGTH = "Length of farthest pipe(Actual length)";
            public static readonly string EQUIVALENT_FARTHEST_LENGTH = "Length of farthest pipe(Equivalent length)";
            public static readonly string EQUIVALENT_FIRST_BRANCH = "Equivalent from the first branch to the farthest IDU";
            public static readonly string HEIGHT_ODU_IDU_UPER = "Height difference between ODU & IDU(ODU at upper)";
            public static readonly string HEIGHT_ODU_IDU_LOWER = "Height difference between ODU & IDU(ODU at lower)";
            public static readonly string HEIGHT_IDU = "Height difference between IDU";
            public static readonly string DIFFERENCE_FARTHEST_AND_NEAREST_LENGTH = "Difference of the pipelength from the farthest IDU to the nearest IDU";
            public static readonly string MAIN_PIPE = "Maximum length of Main pipe";
            public static readonly string NEAEST_IDU = "From IDU to its nearest branch";
        }
        #endregion

        /// <summary>
        /// 绘制完验证是否合法
        /// </summary>
        /// <returns></returns>
        private bool checkLengthValidation()
        {
            Dictionary<string, Ele> ElePositionDict = this.board.getElementPositonDict();
            // Order matters. getLengthDict rebuilds INDOOR_DICT, which getAllIndoorToFirstBranch
            // reads. getTotalLength sets TotalLength, which getFarthestIduLengthCeil reads below.
            this.LENGTHDICT = getLengthDict(ElePositionDict);
            this.TotalLength = getTotalLength(LENGTHDICT);
            getAllIndoorToFirstBranch();
            FurthestIndoorLength = IDR_TO_FIRST_BRANCH_MAX;
            double main_pipe_length = getLineLength(new Position(0, 1));
            // The measured path to the furthest indoor unit includes the main pipe, so the main
            // pipe is subtracted to get the length from the first branch. Example: 20 m furthest
            // minus 8 m main gives 12 m.
            FirstBranchToFurthestIndoorLength = FurthestIndoorLength - main_pipe_length;
            Console.WriteLine("[checkLengthValidation]FurthestIndoorLength:{0},main_pipe_length:{1}",FurthestIndoorLength,main_pipe_length);
            // Cleared first because Add throws on a key left from the previous verify pass.
            LENGTH_INFO.Clear();
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.TOTAL_LENGTH, this.TotalLength);
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.EQUIVALENT_FIRST_BRANCH, this.FirstBranchToFurthestIndoorLength);
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.ACTURE_FARTHEST_LENGTH, this.FurthestIndoorLength);
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.HEIGHT_IDU, this.DELTAHEIGHT_IDU);
            // The largest positive height difference is reported as the ODU-lower case. The most
            // negative one, with its sign flipped, is reported as the ODU-upper case.
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.HEIGHT_ODU_IDU_LOWER, this.DELTAHEIGHT_UPPER_MAX);
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.HEIGHT_ODU_IDU_UPER, -this.DELTAHEIGHT_LOWER_MIN);
            // These three figures are reported only for heat-pump outdoor units.
            if (this.ODU_Type.Equals("heatpump"))
            {
                LENGTH_INFO.Add(LowTempPipeLine.PipeType.DIFFERENCE_FARTHEST_AND_NEAREST_LENGTH, this.IDR_TO_FIRST_BRANCH_MAX - this.IDR_TO_FIRST_BRANCH_MIN);
                LENGTH_INFO.Add(LowTempPipeLine.PipeType.MAIN_PIPE, this.MAIN_PIPE_LENGTH);
                LENGTH_INFO.Add(LowTempPipeLine.PipeType.NEAEST_IDU, this.IDR_TO_NEAREST_BRANCH_MAX);
            }
            LENGTH_INFO.Add(LowTempPipeLine.PipeType.EQUIVALENT_FARTHEST_LENGTH,this.getFarthestIduLengthCeil());

            #region check pipe length
            // Only total length, actual furthest length and first-branch length are enforced here.
            // The first limit exceeded sets the message and stops. A ceiling not found in the
            // database comes back as 0, so any positive length then fails.
            if (this.TotalLength > this.getPipeLengthCeiling(PipeType.TOTAL_LENGTH))
            {
                this.LENGTH_CHECKING_RESULT = LengthCheckingResult.TOTAL_LENGTH_EXCEED;
                return false;
            }
            else if (this.FurthestIndoorLength > getPipeLengthCeiling(PipeType.ACTURE_FARTHEST_LENGTH))
            {
                this.LENGTH_CHECKING_RESULT = LengthCheckingResult.FURTHEST_INDOOR_LENGTH_EXCEED + "\n[" + this.FurthestIndoorName + "]";
                return false;
            }
            else if (this.FirstBranchToFurthestIndoorLength > getPipeLengthCeiling(PipeType.EQUIVALENT_FIRST_BRANCH))
            {
                this.LENGTH_CHECKING_RESULT = LengthCheckingResult.FIRTHESTBRANCH_INDOOR_LENGTH_EXCEED + "\n[" + this.FurthestIndoorName + "]";
                return false;
            }
            #endregion
            return true;
        }

        /// <summary>
        /// 获取最远室内机长度上限
        /// </summary>
        /// <returns></returns>
        private double getFarthestIduLengthCeil()
        {
            // The ceiling starts at the base 40 m and is raised to 90 m only when none of three
            // conditions holds: total length of at least 1000 m, a spread above 40 m between the
            // furthest and nearest indoor unit to the first branch, or any indoor pipe of at least
            // 40 m. Example: total 600, spread 25, longest indoor pipe 10 gives 90.
            double ceilLength = 40.00;
            if (Init.UNIT.Equals(Init.UNIT_INTERNATIONVER))
            {
                //总长度达到1000米时取基本上限
                if (this.TotalLength >= 1000)
                {
                    return ceilLength;
                }
                //最远和最近室内机到第一分歧管的长度差超过40米时取基本上限
                if (this.IDR_TO_FIRST_BRANCH_MAX - this.IDR_TO_FIRST_BRANCH_MIN > ceilLength)
                {
                    return ceilLength;
                }

                //存在室内机到最近分歧管的长度达到40米时取基本上限
                if (this.checkIfAllIDUtoNearestBranchExceed(ceilLength))
                {
                    return ceilLength;
                }

                ceilLength = 90.00;
            }
            else if (Init.UNIT.Equals(Init.UNIT_BRITISH))
            {
                // Imperial versions of the same rule: 131.25 ft base, 295.25 ft raised, 3280.75 ft
                // total.
                ceilLength = 131.25;
                //总长度达到上限时取基本上限
                if (this.TotalLength >= 3280.75)
                {
                    return ceilLength;
                }

                //最远和最近室内机到第一分歧管的长度差超限时取基本上限
                if (this.IDR_TO_FIRST_BRANCH_MAX - this.IDR_TO_FIRST_BRANCH_MIN > ceilLength)
                {
                    return ceilLength;
                }

                //存在室内机到最近分歧管的长度超限时取基本上限
                if (this.checkIfAllIDUtoNearestBranchExceed(ceilLength))
                {
                    return ceilLength;
                }

                ceilLength = 295.25;
            }

            return ceilLength;
        }


        /// <summary>
        /// 遍历所有的室内机是否存在和分歧管连接而且到分歧管之间的长度大于40米的情况
        /// </summary>
        /// <returns></returns>
        private bool checkIfAllIDUtoNearestBranchExceed(double ceilLength)
        {
            int row_num = this.blockNodeTable.GetLength(0);
            int col_num = this.blockNodeTable.GetLength(1);

            for (int row = 0; row < row_num; row++)
            {
                // Checks every indoor unit in a row, right to left, skipping column 0. Returns on
                // the first pipe at or above the ceiling.
                for (int col = col_num - 1; col > 0; col--)
                {
                    Util.BlockNode node = this.blockNodeTable[row, col];
                    log.DebugFormat("Node[{0},{1}] name is:{2}", row, col, node.getNodeName());
                    if (node.type == NodeType.Indoor)
                    {
                        double tempLength = getLineLength(new Position(row, col));
                        if (tempLength>=ceilLength)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 计算A阀冷媒补充量
        /// </summary>
        /// <returns></returns>
        private double getCoolantOfADelta(Dictionary<string, Ele> LengthDict)
        {
            // Low-temperature units charge only for the weighted length above 20 m (65.617 ft), at
            // the rate of the 9.52 mm pipe. Example: a weighted length of 50 m gives 30 m times
            // that kg/m rate.
            if (ODU_Type.Equals("lowtemp"))
	        {
                double realTotalLength = getRelativeLength(LengthDict);
                this.CoolantSupplementOfA = 0.0;
                this.CoolantSupplementOfA_Pound = 0.0;

                if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                {
                    if (realTotalLength > 20.0)
                    {
                        this.CoolantSupplementOfA = (realTotalLength - 20) * getCoolantSupplementUnit("9.52")["kg/m"];
                    }
                }
                else
                {
                    if (realTotalLength > 65.617)
                    {
                        // Feet are turned into inches (x12) because the database rate is per inch.
                        this.CoolantSupplementOfA_Pound = (realTotalLength - 65.617) * 12 * getCoolantSupplementUnit("9.52")["OZ/inch"];
                        log.Debug("[UNIT_BRITISH]" + this.GetType().ToString() + ",CoolantADelta:" + this.CoolantSupplementOfA);
                    }
                }
	        }
            else if (ODU_Type.Equals("heatpump"))
            {
                // Heat-pump units charge on every pipe by its own liquid diameter. The same figure
                // goes into both the kg and the pound field, and Init.UNIT decides which one is
                // returned.
                double total_coolant_of_a = getCoolantByLengthType(LengthDict);
                this.CoolantSupplementOfA = total_coolant_of_a;
                this.CoolantSupplementOfA_Pound = total_coolant_of_a;
            }
            // Rounded to three decimals before being stored and shown.
            CoolantSupplementOfA = Math.Round(CoolantSupplementOfA, 3);
            CoolantSupplementOfA_Pound = Math.Round(CoolantSupplementOfA_Pound, 3);

            // Remove then Add replaces the previous verify pass's value, because Add alone throws
            // on an existing key.
            if (COOLANT_INFO.ContainsKey("PipeBolut_Coolant_Kg")){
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
            }else{
                return this.CoolantSupplementOfA;
            }

        }

        /// <summary>
        /// 根据实际长度计算冷媒补充量，而不是按排除20/30米之外的长度来
        /// </summary>
        /// <param name="LengthDict"></param>
        /// <returns></returns>
        private double getCoolantByLengthType(Dictionary<string, Ele> LengthDict)
        {
            double total_coolant = 0.00;
            Dictionary<string, Ele> ElePositionDict = this.board.getElementPositonDict();
            // Emptied before summing, so PIPE_DICT holds only this pass's totals per diameter.
            this.initPipeDict();
            foreach (string key in LengthDict.Keys)
            {
                BoxTesto box = (BoxTesto)LengthDict[key];
                //定位到管路尺寸字体的位置
                String index = Util.NodeType.Line.ToString() + "-" + box.getPos().row + "-"
                        + box.getPos().col;
                // A Length label counts only when a pipe-size Line label exists at the same grid
                // position. Lengths without a size are skipped.
                if (ElePositionDict.ContainsKey(index))
                {
                    //获取管路类型
                    RichTextBox textbox = new RichTextBox();
                    textbox.Rtf = box.rtf;
                    String length = textbox.Text;
                    double tmp = 0.0;
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        // The metric label ends in "m", so one character is dropped. Example: "3m"
                        // gives 3.
                        length = length.Substring(0, textbox.Text.Length - 1);
                        tmp = double.Parse(length);
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        length = length.Substring(0, textbox.Text.Length - 2);
                        tmp = double.Parse(length);
                    }
                    //定位到管路信息的位置
                    BoxTesto pipeBox = (BoxTesto)ElePositionDict[index];
                    RichTextBox pipe = new RichTextBox();
                    pipe.Rtf = pipeBox.rtf;
                    // The size label is "gas x liquid". Index 0 is gas and index 1 is liquid. Line
                    // breaks are stripped below because the label box may wrap.
                    String[] pipeInfo = pipe.Text.Split('x');
                    if (pipeInfo.Length != 2 && pipeInfo.Length != 3)
	                {
                        MessageBox.Show("wrong length info:"+pipe.Text);
	                }
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        String gasDiameter = pipeInfo[0].Replace("\n", "").Trim();
                        String liquidDiameter = pipeInfo[1].Replace("\n", "").Trim();
                        addToPipeDict(gasDiameter, liquidDiameter, tmp);
                        Dictionary<string, double> dict = getCoolantSupplementUnit(liquidDiameter);
                        if (dict != null)
                        {
                            total_coolant += tmp * dict["kg/m"];
                        }
                        else
                        {
                            MessageBox.Show("can not find liquidPipeDiameter of " + liquidDiameter);
                        }
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        String gasDiameter = pipeInfo[0].Replace("\n", "").Trim();
                        String liquidDiameter = pipeInfo[1].Replace("\n", "").Trim();
                        addToPipeDict_Inch(gasDiameter, liquidDiameter, tmp);
                        Dictionary<string, double> dict = getCoolantSupplementUnit(liquidDiameter);
                        if (dict != null)
                        {
                            total_coolant += tmp * dict["OZ/inch"];
                        }
                        else
                        {
                            MessageBox.Show("can not find liquidPipeDiameter of " + liquidDiameter);
                        }
                    }
                }

            }
            log.DebugFormat("coolant supply:{0}",total_coolant);
            return total_coolant;
        }

        /// <summary>
        /// 计算特定类型室外机管路所需冷媒补充量
        /// </summary>
        /// <param name="LengthDict"></param>
        /// <returns></returns>
        private double getRelativeLength(Dictionary<string, Ele> LengthDict)
        {
            double ret = 0.0;
            Dictionary<string, Ele> ElePositionDict = this.board.getElementPositonDict();
            // Emptied before summing, so PIPE_DICT holds only this pass's totals per diameter.
            this.initPipeDict();
            foreach (string key in LengthDict.Keys)
            {
                BoxTesto box = (BoxTesto)LengthDict[key];
                //定位到管路尺寸字体的位置
                String index = Util.NodeType.Line.ToString() + "-" + box.getPos().row + "-"
                        + box.getPos().col;
                if (ElePositionDict.ContainsKey(index))
                {
                    //获取管路类型
                    RichTextBox textbox = new RichTextBox();
                    textbox.Rtf = box.rtf;
                    String length = textbox.Text;
                    double tmp = 0.0;
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        length = length.Substring(0, textbox.Text.Length - 1);
                        tmp = double.Parse(length);
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        length = length.Substring(0, textbox.Text.Length - 2);
                        tmp = double.Parse(length);
                    }
                    //定位到管路信息的位置
                    BoxTesto pipeBox = (BoxTesto)ElePositionDict[index];
                    RichTextBox pipe = new RichTextBox();
                    pipe.Rtf = pipeBox.rtf;
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        String gasDiameter = pipe.Text.Split('x')[0];
                        String liquidDiameter = pipe.Text.Split('x')[1];
                        addToPipeDict(gasDiameter, liquidDiameter, tmp);
                        // Only 9.52 mm (3/8) liquid pipe counts at full length and 6.35 mm (1/4)
                        // at 0.4. Any other diameter adds nothing. Example: 30 m of 9.52 plus 10 m
                        // of 6.35 gives 34 m. The strings must match exactly; they are not trimmed
                        // here.
                        if (liquidDiameter.Equals("9.52"))
                        {
                            ret += tmp;
                        }
                        else if (liquidDiameter.Equals("6.35"))
                        {
                            ret += tmp * 0.4;
                        }
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        String gasDiameter = pipe.Text.Split('x')[0];
                        String liquidDiameter = pipe.Text.Split('x')[1];
                        addToPipeDict_Inch(gasDiameter, liquidDiameter, tmp);
                        if (liquidDiameter.Equals("3/8"))
                        {
                            ret += tmp;
                        }
                        else if (liquidDiameter.Equals("1/4"))
                        {
                            ret += tmp * 0.4;
                        }
                    }
                }

            }
            Console.WriteLine("RelativeLength:" + ret);
            return ret;
        }

        /// <summary>
        /// 根据室外机名称获取类型
        /// </summary>
        /// <param name="outdoorModel"></param>
        /// <returns></returns>
        public static string getOutdoorType(string outdoorModel)
        {
            // Static and callable before any instance exists, so the shared connection is opened
            // on demand.
            if (con==null)
            {
                con = database.getOleDbConnection();
            }
            DataSet ds = database.getStaticAccess(con, 28, outdoorModel);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    string type = (String)dt.Rows[0]["外机类型"];
                    log.DebugFormat("odu type of mode:{0} is :{1}",outdoorModel,type);
                    return type;
                }
            }
            // Returns null after showing the message. Callers that compare ODU_Type with Equals
            // need a non-null value.
            MessageBox.Show("can not find outdoor type of model:"+outdoorModel);
            return null;
        }

        /// <summary>
        /// 管路计数
        /// </summary>
        /// <param name="gasDiameter"></param>
        /// <param name="liquidDiameter"></param>
        /// <param name="length"></param>
        private void addToPipeDict(string gasDiameter, string liquidDiameter, double length)
        {
            Dictionary<string, double> gasPipeDict = PIPE_DICT["gas_mm"];
            Dictionary<string, double> liquidPipeDict = PIPE_DICT["liquid_mm"];
            Dictionary<string, double> gasPipeDict_Inch = PIPE_DICT["gas_inch"];
            Dictionary<string, double> liquidPipeDict_Inch = PIPE_DICT["liquid_inch"];
            #region 和气管尺寸相关
            // Totals pipe length per diameter string in the metric dictionaries only.
            if (gasPipeDict.ContainsKey(gasDiameter))
            {
                double count = gasPipeDict[gasDiameter];
                gasPipeDict.Remove(gasDiameter);
                gasPipeDict.Add(gasDiameter, count + length);
            }
            else
            {
                gasPipeDict.Add(gasDiameter, length);
            }
            #endregion

            #region 和液管尺寸相关
            if (liquidPipeDict.ContainsKey(liquidDiameter))
            {
                double count = liquidPipeDict[liquidDiameter];
                liquidPipeDict.Remove(liquidDiameter);
                liquidPipeDict.Add(liquidDiameter, count + length);
            }
            else
            {
                liquidPipeDict.Add(liquidDiameter, length);
            }
            #endregion
        }

        private void addToPipeDict_Inch(string gasDiameter, string liquidDiameter, double length)
        {
            Dictionary<string, double> gasPipeDict_Inch = PIPE_DICT["gas_inch"];
            Dictionary<string, double> liquidPipeDict_Inch = PIPE_DICT["liquid_inch"];
            #region 和气管尺寸相关

            // Same totaling for the inch dictionaries.
            addDiameterAndLength(gasPipeDict_Inch, gasDiameter, length);

            #endregion

            #region 和液管尺寸相关
            addDiameterAndLength(liquidPipeDict_Inch, liquidDiameter, length);
            #endregion
        }


        /// <summary>
        /// 获取单位管路冷媒补充量
        /// </summary>
        /// <param name="diameter"></param>
        /// <returns></returns>
        public Dictionary<string, double> getCoolantSupplementUnit(string diameter)
        {
            // Cached per diameter string, so "9.52" and "9.52 " are separate entries. A miss
            // returns null and is not cached.
            if (this.DiameterToCoolantUnitDict.ContainsKey(diameter))
            {
                return this.DiameterToCoolantUnitDict[diameter];
            }

            DataSet ds = database.getStaticAccess(con, 16, diameter.ToString());
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    String kg_per_meter = (string)dt.Rows[0]["千克每米"];
                    String kg_per_inch = (string)dt.Rows[0]["OZ每英寸"];
                    Dictionary<string, double> dict = new Dictionary<string, double>();
                    // The columns are stored as text, so a non-numeric value makes double.Parse
                    // throw.
                    dict.Add("kg/m", double.Parse(kg_per_meter));
                    dict.Add("OZ/inch", double.Parse(kg_per_inch));
                    this.DiameterToCoolantUnitDict.Add(diameter, dict);
                    return dict;
                }
            }
            return null;
        }

        /// <summary>
        /// 筛选出长度的Ele，同时返回所有的室内机
        /// </summary>
        /// <param name="ElePositionDict"></param>
        /// <returns></returns>
        private Dictionary<string, Ele> getLengthDict(Dictionary<string, Ele> ElePositionDict)
        {
            Dictionary<string, Ele> LengthDict = new Dictionary<string, Ele>();
            this.INDOOR_DICT.Clear();
            foreach (String key in ElePositionDict.Keys)
            {
                Ele temp = ElePositionDict[key];
                // Keys have the form "<NodeType>-row-col", so the prefix decides the element kind.
                if (key.StartsWith(Util.NodeType.Length.ToString()))
                {
                    LengthDict.Add(key, ElePositionDict[key]);
                }
                else if (key.StartsWith(Util.NodeType.Indoor.ToString()))
                {
                    Position pos = temp.getPos();
                    // INDOOR_DICT is keyed by row, so it assumes at most one Indoor label per row.
                    // A second one in the same row makes Add throw.
                    this.INDOOR_DICT.Add(pos.row, new HeatRecoveryPipeLine.IDR_MSG(pos.row, pos.col));
                }
            }
            return LengthDict;
        }

        /// <summary>
        /// 获取B阀冷媒补充量
        /// </summary>
        /// <returns></returns>
        private double getCoolantOfB()
        {
            this.CoolantSupplementOfB = 0.0;
            this.CoolantSupplementOfB_Pound = 0.0;
            // The B charge applies only to combined outdoor systems. A single unit leaves both B
            // fields at 0.
            if (this.ODU_Combination.Contains("+"))
            {
                CoolantSupplementOfB = 0.0;
                this.CoolantSupplementOfB_Pound = 0.0;
                // Must run before the query, because it recounts FRESH100IDus, and that count is
                // subtracted from IDUs below.
                int capacity = getTotalCapacityOfAllIndoors();
                // Ratio of indoor to outdoor capacity. Example: 280 / 224 = 1.25. An ODU_Capacity
                // of 0 (model not found) makes the ratio infinite.
                double ratio = (double)capacity / (double)this.ODU_Capacity;
                log.DebugFormat("idu capacity:{0},odu capacity:{1},idu/odu ratio c is:{2},outdoor combination:{3}", capacity, this.ODU_Capacity, ratio, this.ODU_Combination);
                Dictionary<int, int> odu_ctg = HeatRecoveryPipeLine.getOutdoorCombinationDict(this.ODU_Combination);
                foreach (int result in odu_ctg.Keys)
                {
                    int ODU_COUNT = odu_ctg[result];

                    // Fresh-air units are excluded from the indoor count passed to the lookup.
                    DataSet ds = database.getCoolanBOfHeatRecovery(con, result, ratio, this.IDUs - this.FRESH100IDus);
                    if (ds.Tables.Count > 0)
                    {
                        DataTable dt = ds.Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            double supplyKg = (double)dt.Rows[0]["Refrigerant_Charging_B_Kg"];
                            double supplyPound = (double)dt.Rows[0]["Refrigerant_Charging_B_Pound"];
                            // Each entry of the combination dictionary maps a value to how many
                            // units share it, so the per-unit charge is multiplied by that count.
                            CoolantSupplementOfB += (supplyKg * ODU_COUNT);
                            CoolantSupplementOfB_Pound += (supplyPound * ODU_COUNT);
                        }
                    }
                }
            }
            log.DebugFormat("additional coolant supply of b is:{0}kg, {1} pound ", CoolantSupplementOfB, CoolantSupplementOfB_Pound);
            // Indexer assignment replaces the value left from the previous verify pass.
            COOLANT_INFO["ModuleBolut_Coolant_Kg"]=CoolantSupplementOfB;
            COOLANT_INFO["ModuleBolut_Coolant_Pound"] = CoolantSupplementOfB_Pound;
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                return CoolantSupplementOfB_Pound;
            }else{
                return CoolantSupplementOfB;
            }
        }

        /// <summary>
        /// 统计所有室内机的制冷量总和
        /// </summary>
        /// <returns></returns>
        private int getTotalCapacityOfAllIndoors()
        {
            this.FRESH100IDus = 0;
            int ret = 0;
            int row_num = this.blockNodeTable.GetLength(0);
            int col_num = this.blockNodeTable.GetLength(1);
            for (int row = 0; row < row_num; row++)
            {
                // Scans each row from the right and stops at the first indoor unit, so only the
                // rightmost indoor unit of a row counts. Column 0 is never checked.
                for (int col = col_num - 1; col > 0; col--)
                {
                    Util.BlockNode node = this.blockNodeTable[row, col];
                    log.DebugFormat("Node[{0},{1}] name is:{2}", row, col, node.getNodeName());
                    if (node.type == NodeType.Indoor)
                    {
                        // Units whose name contains this marker are counted as 100% fresh-air
                        // units and contribute no capacity.
                        if (node.getNodeName().Contains("VALVAFEN-NDX"))
                        {
                            this.FRESH100IDus++;
                            log.InfoFormat("node[{0},{1}] is 100% fresh air, do not calc capacity, indoor name:{2}!", row, col,node.getNodeName());
                        }
                        else
                        {
                            ret += node.getCapacity();
                        }
                        break;
                    }
                }
            }
            return ret;
        }

        private double getPipeLengthCeiling(String pipeType)
        {
            String index = pipeType;
            if (MAX_PIPE_LENGTH_DICT.ContainsKey(index))
            {
                return MAX_PIPE_LENGTH_DICT[index];
            }
            DataSet ds=null;
            // Table 2 is used for low-temperature units and table 1 for heat pumps. The first
            // value read for a pipe type is cached and returned from then on.
            if (ODU_Type.Equals("lowtemp"))
            {
                ds = database.getStaticAccessWithTreepleParas(con, 2, pipeType);
            }else if (ODU_Type.Equals("heatpump")){
                ds = database.getStaticAccessWithTreepleParas(con, 1, pipeType);
            }

            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    double value = 0.00;
                    if (Init.UNIT.Equals(Init.UNIT_BRITISH))
                    {
                        value = (double)dt.Rows[0]["Allowable_feet"];
                    }
                    else
                    {
                        value = (double)dt.Rows[0]["Allowable_m"];
                    }
                    MAX_PIPE_LENGTH_DICT.Add(index, value);
                    return value;
                }
            }
            // 0 when no row matches. The checks compare against it, so a missing limit fails any
            // positive length.
            return 0.0;
        }


        #region  Implementation of drawPicture
        /// <summary>
        /// 是否校验通过
        /// </summary>
        /// <returns></returns>
        public bool isThisFormVerified()
        {
            return this.isPipeLinePicValid;
        }

        public Dictionary<string, Dictionary<string, double>> getPipeDict()
        {
            return this.PIPE_DICT;
        }

        #region for overload printing
        private Dictionary<string, double> LENGTH_INFO = new Dictionary<string, double>();
        private Dictionary<string, double> COOLANT_INFO = new Dictionary<string, double>();

        public Dictionary<string, double> GetLengthInfo()
        {
            return LENGTH_INFO;
        }

        public Dictionary<string, double> GetCoolanInfo()
        {
            return COOLANT_INFO;
        }

        public Dictionary<string, int> GetIndoorModelToTypeDict()
        {
            return this.INDOOR_TYPE_T0_COUNT;
        }

        public Dictionary<string, int> GetOutdoorModelToTypeDict()
        {
            return this.OUTDOOR_TYPE_T0_COUNT;
        }
        #endregion

        #endregion
        public void menuCmd(Init.PictureType picType, int step)
        {
            throw new NotSupportedException();
        }
        public Dictionary<string, int> GetTransmissionControllerInfo()
        {
            throw new NotSupportedException();
        }
        public Dictionary<string, int> GetTransmissionTeleControllerInfo()
        {
            throw new NotSupportedException();
        }
    }
}
