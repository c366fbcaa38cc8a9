/*
 * Shows the piping layout of each refrigerant system in a low-temperature design and lets the user
 * switch between systems, run a system check, and export JPEG images and DXF drawings. Every
 * system is a BlockNode grid held in the static blockNodeTable list. Other code reads and replaces
 * these grids through the static accessors, and the grids are shared with the list the caller
 * passed in. A Form1 board is built for a system the first time it is shown or its shapes are
 * needed, then cached in pipeBoardDict, with its vectShapes mirrored in vectShapesList.
 * pictureBoard always refers to the board on display, so the check, redraw and pipe or coolant
 * queries act on the selected system only.
 */
using System;
using System.Windows.Forms;
using WindowsApplication1.util;
using fennoVex.ADO;
using System.Collections.Generic;
using fennoVex.drawPicture;
using System.Drawing;
using WindowsApplication1;
using System.Data;
using System.Reflection;

namespace fennoVex
{
    public class LowTempPipeForm : Form
    {

        /// <summary>
        /// Logger used only by showDict to write dictionary contents at debug level.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger
   (MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Keyed by system ID. A system gets its entry when attachPipeBoard displays it or when
        /// getVectShapes first needs it.
        /// </summary>
        Dictionary<int, vectShapes> vectShapesList = new Dictionary<int, vectShapes>();
        /// <summary>
        /// Board of the system attached most recently. It is set by attachPipeBoard and stays null
        /// until the constructor attaches system 0.
        /// </summary>
        drawPicture.drawPicture pictureBoard;
        /// <summary>
        /// One embedded board per system ID. Reusing the same board when the user switches back
        /// keeps that board's drawing state.
        /// </summary>
        Dictionary<int, Form1> pipeBoardDict = new Dictionary<int, Form1>();
 
        /// <summary>
        /// Starts at 0 to match the constructor, which shows system 0. The radio handler updates
        /// it, and button1_Click reads it to choose which system to check.
        /// </summary>
        int SelectedProjectID = 0;//当前选定的系统ID

        /// <summary>
        /// Static, so every instance of this form shares it, and each new form replaces it.
        /// resetBlockNode and reDraw write into it.
        /// </summary>
        private static List<BlockNode[,]> blockNodeTable = null;//管路结构列表
        /// <summary>
        /// Fixed from the list count at construction. Later loops use this value, not
        /// blockNodeTable.Count.
        /// </summary>
        private int projectNumber;//系统数量
        /// <summary>
        /// Holds one LineInfo grid per system, sized like that system's BlockNode grid. This form
        /// only allocates the cells, which start null; getSingleProjectPipeList skips the null
        /// ones.
        /// </summary>
        public static List<LineInfo[,]> lineNodeTableList;//线条列表
        /// <summary>
        /// Cleared when a form is constructed and set by resetBlockNode whenever a grid cell is
        /// replaced.
        /// </summary>
        private static bool blockNodeChangedFlag;

        /// <summary>
        /// Set from the most recent check dialog and stays 0 until the check button has run once.
        /// </summary>
        private double Correction_Capacity = 0;//修正值
        /// <summary>
        /// Holds length items per system ID. addToAllSystemsLengthInfo replaces a system's entry
        /// each time that system is checked.
        /// </summary>
        private Dictionary<int, List<SystemCheck_Lowtemp.LengthItem>> LENGTH_INFO_ALL = new Dictionary<int, List<SystemCheck_Lowtemp.LengthItem>>();//系统，高差信息
        /// <summary>
        /// Every system starts as false. After a check, the entry becomes the board's own verified
        /// flag, so running a check does not by itself mark the system as checked.
        /// </summary>
        private Dictionary<int, bool> SYSTEM_CHECKED = new Dictionary<int, bool>();//系统列表中已校验的有哪些

        /// <summary>
        /// One dictionary per system, rebuilt by initIndoorAndOutdoorModelCountList.
        /// </summary>
        List<Dictionary<string, int>> INDOOR_MODEL_TO_COUNT_LIST = new List<Dictionary<string, int>>();//室内机型和数量，按系统分类
        List<Dictionary<string, int>> OUTDOOR_MODEL_TO_COUNT_LIST = new List<Dictionary<string, int>>();//室外机型和数量，按系统分类
        //所有系统的内外机型号和数量，以后如果需要计算费用的话，这个必须有
        Dictionary<string, int> ALL_INDOOR_DICT = new Dictionary<string, int>();
        Dictionary<string, int> ALL_OUTDOOR_DICT = new Dictionary<string, int>();
        /// <summary>
        /// DXF cell size in drawing units. Expressions such as indoorWidth / 2 use integer division
        /// and give 1.
        /// </summary>
        private int indoorWidth = 2;
        private int indoorHeigth = 2;
        private int lineWidth = 5;
        /// <summary>
        /// Text height passed to every drawText call in the DXF export.
        /// </summary>
        double textHeigth = 0.15;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only direct children of panel1 are visited, which are button1 and flowLayoutPanel1; the
        /// radio buttons inside the flow panel keep their text. A control whose name matches a key
        /// in the language's lowtemp section takes that value as its text. ReadXML runs again for
        /// every control and again for each match.
        /// </summary>
        private void getxml(string name)//读取组件文本信息
        {
            foreach (Control v in panel1.Controls)
            {
                foreach (String key in XmlOperator.ReadXML(name, "lowtemp").Keys)
                {

                    if (key == v.Name)
                    {
                        v.Text = XmlOperator.ReadXML(name, "lowtemp")[v.Name];
                    }
                }
            }

        }
        /// <summary>
        /// The order matters. projectNumber and blockNodeTable must be set before the line and
        /// check tables are sized from them. InitializeComponent must run before attachPipeBoard
        /// and showOutdoorPannel, because those use panel2 and flowLayoutPanel1. Any language other
        /// than the two cases keeps the designer text.
        /// </summary>
        public LowTempPipeForm(List<BlockNode[,]> bNodeTable)
        {
            projectNumber = bNodeTable.Count;
            blockNodeChangedFlag = false;
            // Keeps the caller's list object itself, not a copy, so grid replacements made here
            // also show in the caller's list.
            blockNodeTable = bNodeTable;
            intiPipeNodeList();
            initSystemChecked();
            InitializeComponent();
            attachPipeBoard(0);//初始化第0系统
            showOutdoorPannel();//系统列表
            switch (Init.selectlangle)//读取组件文本信息
            {
                case "English":
                    getxml(Init.selectlangle);
                    break;
                case "Chinese":
                    getxml(Init.selectlangle);
                    break;

            }
        }
        /// <summary>
        /// 初始化每个系统的线条
        /// </summary>
        private void intiPipeNodeList()
        {
            // Clearing first also empties the list for any code still holding the previous form's
            // reference, before a new list takes its place.
            if (lineNodeTableList != null)
            {
                lineNodeTableList.Clear();//clear
            }
            lineNodeTableList = new List<LineInfo[,]>(projectNumber);
            for (int i = 0; i < projectNumber; i++)
            {
                BlockNode[,] bNodeTable = blockNodeTable[i];//每个系统的管路矩阵
                LineInfo[,] lineTable = new LineInfo[bNodeTable.GetLength(0), bNodeTable.GetLength(1)];//为该结构创建一个同结构的线条矩阵
                lineNodeTableList.Add(lineTable);////线条矩阵加入到矩阵列表
            }
        }
        /// <summary>
        /// 获取单个系统的管路列表
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public List<LineInfo> getSingleProjectPipeList(int projectId)//获取指定系统的线条列表
        {
            // Throws if projectId is outside 0 to projectNumber-1. Cells are scanned row by row,
            // so lines come out in row-major order, and each one is also written to the console.
            LineInfo[,] lineNodeTable = lineNodeTableList[projectId];
            List<LineInfo> lineNodeList = new List<LineInfo>();
            for (int i = 0; i < lineNodeTable.GetLength(0); i++)
            {
                for (int j = 0; j < lineNodeTable.GetLength(1); j++)
                {
                    LineInfo cNode = lineNodeTable[i, j];
                    if (cNode != null)
                    {
                        lineNodeList.Add(cNode);
                        Console.WriteLine("Line:{0}",cNode.ToString());
                    }
                }
            }
            return lineNodeList;//返回线条列表。
        }

        /// <summary>
        /// 获取所有管路
        /// </summary>
        /// <returns></returns>
        public List<List<LineInfo>> getAllPipeLine(int projectId)
        {
            // Builds one inner list per system, and the index of each inner list equals the system
            // ID.
            List<List<LineInfo>> allLineTable = new List<List<LineInfo>>();
            for (int i = 0; i < projectNumber; i++)
            {
                List<LineInfo> oneProjectPipeList = getSingleProjectPipeList(i);
                allLineTable.Add(oneProjectPipeList);
            }
            return allLineTable;
        }
        /// <summary>
        /// 按类型到所有块节点列表
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private List<BlockNode> getBlockNodeListByType(NodeType type)
        {
            // Covers every system, row by row. Every cell must be non-null, because the type of
            // each cell is read without a check.
            List<BlockNode> nodeList = new List<BlockNode>();
            for (int i = 0; i < projectNumber; i++)
            {
                BlockNode[,] bTable = blockNodeTable[i];
                for (int ii = 0; ii < bTable.GetLength(0); ii++)
                {
                    for (int j = 0; j < bTable.GetLength(1); j++)
                    {
                        BlockNode bNode = bTable[ii, j];
                        if (bNode.type == type)
                        {
                            nodeList.Add(bNode);
                        }
                    }
                }
            }
            return nodeList;

        }
        /// <summary>
        /// 获取室内机列表
        /// </summary>
        /// <returns></returns>
        public List<BlockNode> getAllIndoorList()
        {
            return getBlockNodeListByType(NodeType.Indoor);
        }
        /// <summary>
        /// 获取所有的室内机型
        /// </summary>
        /// <returns></returns>
        public string getIndoorModel(string indoorName)
        {
            // Returns everything after the first dash. For example "S1-ABC" gives "ABC" and
            // "S1-A-B" gives "A-B". A name with no dash has IndexOf -1, so Substring(0, Length)
            // returns the whole name.
            string model = indoorName.Substring(indoorName.IndexOf('-') + 1, indoorName.Length - indoorName.IndexOf('-') - 1);//系统*-*室内机型号
            return model;
        }
        /// <summary>
        /// 以系统列表的方式，初始化室内机和对应数量，室外机和对应数量
        /// </summary>
        private void initIndoorAndOutdoorModelCountList()
        {
            // Rebuilt on every call from every system, in system order. A system never shown
            // gets its board created for the count.
            INDOOR_MODEL_TO_COUNT_LIST.Clear();
            OUTDOOR_MODEL_TO_COUNT_LIST.Clear();
            for (int projectId = 0; projectId < projectNumber; projectId++)
            {
                // Builds the board if needed, so systems the user never opened are counted as
                // well.
                vectShapes vectShapesTable = getVectShapes(projectId);
                Dictionary<string, int> indoorModeToCountlDict = vectShapesTable.getPictureBoard().GetIndoorModelToTypeDict();
                Dictionary<string, int> ootdoorModeToCountlDict = vectShapesTable.getPictureBoard().GetOutdoorModelToTypeDict();
                INDOOR_MODEL_TO_COUNT_LIST.Add(indoorModeToCountlDict);
                OUTDOOR_MODEL_TO_COUNT_LIST.Add(ootdoorModeToCountlDict);
            }

        }
        //使用一个基准方法添加型号和其对应的台数。
        private void addToIndoorTypeToCountDict(string indoorModel, int indoorCount, Dictionary<string, int> indoorDict)
        {
            // Merges a count into the dictionary. A new model is added, and an existing one is
            // summed: a model held at 2 with 3 added becomes 5.
            if (!indoorDict.ContainsKey(indoorModel))
            {
                indoorDict.Add(indoorModel, indoorCount);
            }
            else
            {
                int preIndoorCount = indoorDict[indoorModel];
                indoorDict[indoorModel] = indoorCount + preIndoorCount;

            }
        }
        private void addToOutdoorTypeToCountDict(string outdoorModel, int outdoorCount, Dictionary<string, int> outdoorDict)
        {
            if (!outdoorDict.ContainsKey(outdoorModel))
            {
                outdoorDict.Add(outdoorModel, outdoorCount);
            }
            else
            {
                int preOutdoorCount = outdoorDict[outdoorModel];
                outdoorDict[outdoorModel] = preOutdoorCount + outdoorCount;
            }
        }
        /// <summary>
        /// 获取所有室内机型和数量
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> getAllIndoorModelToTypeDict()
        {
            // Each call rebuilds every system's dictionary through getVectShapes and then merges
            // them. For example, {A:2} in system 0 and {A:1, B:4} in system 1 give {A:3, B:4}.
            List<Dictionary<string, int>> indoorModelToCountList = getIndoorModelToCountList();
            Dictionary<string, int> allIndoorModelToTypeDict = new Dictionary<string, int>();
            for (int i = 0; i < indoorModelToCountList.Count; i++)
            {
                foreach (string indoorModel in indoorModelToCountList[i].Keys)
                {
                    addToIndoorTypeToCountDict(indoorModel, indoorModelToCountList[i][indoorModel], allIndoorModelToTypeDict);
                }
            }
            return allIndoorModelToTypeDict;
        }
        /// <summary>
        /// 获取所有的室外机型号和对应数量
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> getAllOutdoorModelToTypeDict()
        {
            
            // getOutdoorModelToCountList rebuilds both the indoor and outdoor lists, not just the
            // outdoor one.
            List<Dictionary<string, int>> outdoorModelToCountList = getOutdoorModelToCountList();
            Dictionary<string, int> allOutdoorModelToTypeDict = new Dictionary<string, int>();
            for (int i = 0; i < outdoorModelToCountList.Count; i++)
            {
                foreach (string outdoorModel in outdoorModelToCountList[i].Keys)
                {
                    addToOutdoorTypeToCountDict(outdoorModel, outdoorModelToCountList[i][outdoorModel], allOutdoorModelToTypeDict);
                }
            }
            return allOutdoorModelToTypeDict;
        }
        /// <summary>
        /// Returns the field itself, so the next call of either getter clears and refills a list a
        /// caller may still be holding.
        /// </summary>
        public List<Dictionary<string, int>> getIndoorModelToCountList()
        {
            initIndoorAndOutdoorModelCountList();
            return INDOOR_MODEL_TO_COUNT_LIST;

        }
        public List<Dictionary<string, int>> getOutdoorModelToCountList()
        {
            initIndoorAndOutdoorModelCountList();
            return OUTDOOR_MODEL_TO_COUNT_LIST;
        }
        private void showDictList(List<Dictionary<string, int>> dictList)
        {
            for (int i = 0; i < dictList.Count; i++)
            {
                showDict(dictList[i]);
            }
        }
        private void showDict(Dictionary<string, int> dict)
        {
            foreach (string key in dict.Keys)
            {
                log.Debug("Key["+key+"],Value:[" + dict[key] + "]");
            }
        }
        /// <summary>
        /// Adds keys 0 to Count-1 with Dictionary.Add. It is called once from the constructor, and
        /// a second call would throw on the duplicate keys.
        /// </summary>
        private void initSystemChecked()
        {
            for (int i = 0; i < blockNodeTable.Count; i++)
            {
                SYSTEM_CHECKED.Add(i, false);
            }
        }
        public Dictionary<int, List<SystemCheck_Lowtemp.LengthItem>> getLengthInfoOfAllSystems()
        {
            return LENGTH_INFO_ALL;
        }
        /// <summary>
        /// Removes any earlier entry first, so the latest check result for a system replaces the
        /// previous one.
        /// </summary>
        private void addToAllSystemsLengthInfo(int systemID, List<SystemCheck_Lowtemp.LengthItem> lengthInfo)
        {
            if (LENGTH_INFO_ALL.ContainsKey(systemID))
            {
                LENGTH_INFO_ALL.Remove(systemID);
            }
            LENGTH_INFO_ALL.Add(systemID, lengthInfo);
        }
        /// <summary>
        /// 所有的单元系统的选项
        /// </summary>
        private void showOutdoorPannel()
        {
            // Each radio button's label is the name in its system's cell [0,0], and its Tag holds
            // the system ID that the handler reads back. The first button is checked before the
            // handler is attached, so the constructor's attachPipeBoard(0) is not repeated.
            for (int i = 0; i < projectNumber; i++)
            {
                RadioButton radioButton = new RadioButton();
                radioButton.Width = 200;
                radioButton.Tag = i;
                radioButton.Text = blockNodeTable[i][0, 0].getNodeName();
                if (i == 0 && !radioButton.Checked)
                {
                    radioButton.Checked = true;
                }
                radioButton.CheckedChanged += radioButton_CheckedChanged;
                radioButton.Show();
                this.flowLayoutPanel1.Controls.Add(radioButton);
            }
        }
        /// <summary>
        /// 室外机选择事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            RadioButton curRb = (RadioButton)sender;
            // Tag was set to the system index in showOutdoorPannel, so this unboxing always finds
            // an int.
            int projectID = (int)curRb.Tag;
            // Set before attaching, so the check button afterwards works on the newly selected
            // system.
            this.SelectedProjectID = projectID;//当前选定的系统ID
            string nodeName = blockNodeTable[projectID][0, 0].getNodeName();
            attachPipeBoard(projectID);
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Replaces a single grid cell in the shared table and raises the changed flag. Nothing is
        /// redrawn here; a later reDraw or board rebuild picks up the change.
        /// </summary>
        public static void resetBlockNode(Position pos, BlockNode bNode, int projectID)
        {
            blockNodeChangedFlag = true;
            blockNodeTable[projectID][pos.row, pos.col] = bNode;//系统列表，次序对应系统ID主要使用在换热器搭配的计算上
        }
        /// <summary>
        /// Returns the live grid, so changes made by the caller affect this form's data.
        /// </summary>
        public static BlockNode[,] getBlockNodeTable(int projectID)
        {
            return blockNodeTable[projectID];
        }
        public static List<BlockNode[,]> getBlockNodeList()
        {
            return blockNodeTable;
        }
        /// <summary>
        /// Looks up the cached board or creates and caches one. It then refreshes the cached
        /// vectShapes if the board now holds a different object (compared by reference), and swaps
        /// the board into panel2. Clearing panel2 first makes sure only one board is embedded at a
        /// time.
        /// </summary>
        private void attachPipeBoard(int projectID)
        {
            Form1 pipeBoard = null;
            if (pipeBoardDict.ContainsKey(projectID))
            {
                pipeBoard = pipeBoardDict[projectID];
            }
            if (pipeBoard == null)//加载新系统的时候
            {
                pipeBoard = new Form1(blockNodeTable[projectID], Init.PictureType.LowTempPipe, projectID);
                if (!pipeBoardDict.ContainsKey(projectID))
                {
                    pipeBoardDict.Add(projectID, pipeBoard);
                }
            }
            // It is kept pointing at the board's current vectShapes. getVectShapes also fills it
            // for systems not yet displayed.
            if (!vectShapesList.ContainsKey(projectID))
            {
                vectShapesList.Add(projectID, pipeBoard.getVectShapes());
            }
            else
            {
                vectShapes curShap = vectShapesList[projectID];
                if (pipeBoard.getVectShapes() != curShap)
                {
                    vectShapesList.Remove(projectID);
                    vectShapesList.Add(projectID, pipeBoard.getVectShapes());
                }
            }
            // A board whose own ID does not match gets a fresh board built for display. The fresh
            // board is not stored in pipeBoardDict.
            int curProjectId = pipeBoard.getProjectID();
            if (curProjectId != projectID)
            {
                pipeBoard = new Form1(blockNodeTable[projectID], Init.PictureType.LowTempPipe, projectID);
            }
            this.pictureBoard = pipeBoard.getPictureBoard();
            this.panel2.Controls.Clear();
            // A Form can only be added as a child control once TopLevel is false; WinForms throws
            // otherwise.
            pipeBoard.TopLevel = false;
            this.panel2.Controls.Add(pipeBoard);
            pipeBoard.Show();
        }
        /// <summary>
        /// 取得系统的vectShapes，系统界面未打开过时先创建但不显示
        /// </summary>
        private vectShapes getVectShapes(int projectID)
        {
            // Builds the board without showing it. The cache entry is then overwritten with the
            // board's current vectShapes every time, so the returned object is never an older one.
            if (!pipeBoardDict.ContainsKey(projectID))
            {
                pipeBoardDict.Add(projectID, new Form1(blockNodeTable[projectID], Init.PictureType.LowTempPipe, projectID));
            }
            vectShapesList[projectID] = pipeBoardDict[projectID].getVectShapes();
            return vectShapesList[projectID];
        }
        /// <summary>
        /// 保存多个项目图片
        /// </summary>
        public void saveAllProjectImages(string path)
        {
            // Writes one JPEG per system into path. System 2, for example, goes to path\pipe2.jpg.
            for (int i = 0; i < projectNumber; i++)
            {
                savePipeImages(path, i);
            }
        }
        private void savePipeImages(string path, int projectID)
        {
            // A system that has never been displayed gets its board created first.
            if (getVectShapes(projectID) != null)
            {
                // Passes the grid's row count and column count so the image is sized to that
                // system's layout.
                vectShapesList[projectID].Saver(path + "\\pipe" + projectID + ".jpg", blockNodeTable[projectID].GetLength(0), blockNodeTable[projectID].GetLength(1), Init.PictureType.LowTempPipe);
            }
        }
        /// <summary>
        /// Reads from the displayed board only, not from every system.
        /// </summary>
        public Dictionary<string, int> getBranchPipeListcount()
        {
            return pictureBoard.getBranchPipeDict();
        }
        /// <summary>
        /// Returns false when the dimensions differ. With equal dimensions it returns false, after
        /// a message box, only when a cell's capacity and its name both differ. A cell where only
        /// one of the two changed still counts as the same.
        /// </summary>
        private bool isBlockNodeTableSame(BlockNode[,] oldBlockNodeTable, BlockNode[,] newBlockNodeTable)
        {
            int oldibNum = oldBlockNodeTable.GetLength(0);
            int oldjbNum = oldBlockNodeTable.GetLength(1);
            int curibNum = newBlockNodeTable.GetLength(0);
            int curjbNum = newBlockNodeTable.GetLength(1);
            if (oldibNum == curibNum && oldjbNum == curjbNum)
            {
                for (int i = 0; i < oldibNum; i++)
                {
                    for (int j = 0; j < oldjbNum; j++)
                    {
                        BlockNode preBlock = oldBlockNodeTable[i, j];
                        BlockNode curBlock = newBlockNodeTable[i, j];
                        if (preBlock.capacity != curBlock.capacity && preBlock.getNodeName() != curBlock.getNodeName())
                        {
                            string msg = string.Format("Position[{0},{1}]'s Capacity changed from {2} to {3}", i, j, preBlock.capacity, curBlock.capacity);
                            MessageBox.Show(msg);
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Stores the new grid in the shared list and re-initialises that system's shapes. The
        /// redraw itself goes to pictureBoard, which is the displayed board whatever projectID is.
        /// vectShapesList must already hold projectID, or the lookup throws.
        /// </summary>
        public void reDraw(BlockNode[,] newBlockNodeTable,bool verify,int projectID)
        {
            blockNodeTable[projectID] = newBlockNodeTable;
            vectShapesList[projectID].initIndoorAndOutdoor(newBlockNodeTable);
            pictureBoard.reDraw(newBlockNodeTable,verify);//重新绘制，包括线条的长度，布局等
        }

        /// <summary>
        /// Looks up the model and parses the 额定制冷量 column of the first row as an int. The result is
        /// 0 when there is no table or no row, and int.Parse throws on text that is not an integer.
        /// </summary>
        private int getOutdoorCapacity(string model)
        {
            
            DataSet staticData = database.getStaticAccess(mainHome.con,4, model);//型号
            int ratedCapacity = 0;
            if (staticData.Tables.Count > 0)
            {
                DataTable staticTable = staticData.Tables[0];
                if (staticTable.Rows.Count > 0)
                {
                    ratedCapacity = int.Parse(staticTable.Rows[0]["额定制冷量"].ToString());
                }
            }
            return ratedCapacity;
        }
        /// <summary>
        /// 校验系统
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // The model is the text after the first dash in the name at cell [0,0] of the selected
            // system.
            string modelName = (blockNodeTable[SelectedProjectID][0, 0]).getNodeName();//部分模块管路的第0行第0列是换热器，另外某些，是室外机。
            string model = modelName.Substring(modelName.IndexOf("-") + 1, modelName.Length - modelName.IndexOf("-") - 1);
            string tvo = OutDoorUnit.gettreeout().Nodes[SelectedProjectID].Text;

            double percentageOfSimultaneityRatio = 0;//同时使用率
            // The ratio is the second space-separated token of the tree node text, taken up to the
            // '%'. For example "Sys 80% ..." gives "80", which becomes 0.8. Text without a '%'
            // leaves the ratio at 0.
            if (tvo.Contains("%"))
            {
                string percentageStr = tvo.Split(' ')[1].Split('%')[0];

                percentageOfSimultaneityRatio = (double.Parse(percentageStr) / 100);
            }
            // Redraws with verification on before reading the board, so the dialog receives
            // up-to-date lengths and coolant data.
            reDraw(blockNodeTable[SelectedProjectID], true, SelectedProjectID);
            SystemCheck_Lowtemp frm = new SystemCheck_Lowtemp(SelectedProjectID, this.pictureBoard.GetLengthInfo(), this.pictureBoard.GetCoolanInfo(), Init.PictureType.LowTempPipe, model, getOutdoorCapacity(model), percentageOfSimultaneityRatio);
            // The correction value is read when the dialog is constructed, before it is shown. The
            // length items are read after the dialog closes.
            Correction_Capacity = frm.getCorrectionCapacity();
            frm.ShowDialog();
            List<SystemCheck_Lowtemp.LengthItem> lengthInfo = frm.getLengthInfo();
            addToAllSystemsLengthInfo(SelectedProjectID, lengthInfo);
            //检查完毕，修改是否已检查标记。
            if (SYSTEM_CHECKED.ContainsKey(SelectedProjectID))
            {
                SYSTEM_CHECKED.Remove(SelectedProjectID);
                // The stored flag is the board's verification result, not simply whether a check
                // ran.
                bool thisFormVerified = this.pictureBoard.isThisFormVerified();
                SYSTEM_CHECKED.Add(SelectedProjectID, thisFormVerified);
            }
            this.Cursor = Cursors.Arrow;


        }
        /// <summary>
        /// 获取未校验系统列表的系统ID
        /// </summary>
        /// <returns></returns>
        public List<int> getUncheckedFormList()
        {
            // Lists every system ID whose flag is false, in the dictionary's enumeration order,
            // which is not sorted.
            List<int> uncheckedFormProjectIdList = new List<int>();
            foreach (int projectID in SYSTEM_CHECKED.Keys)
            {
                bool isChecked = SYSTEM_CHECKED[projectID];
                if (!isChecked)
                {
                    uncheckedFormProjectIdList.Add(projectID);
                }
            }
            return uncheckedFormProjectIdList;
        }
        /// <summary>
        /// 获取系统的总补充制冷剂
        /// </summary>
        /// <returns></returns>
        public double getTotalCoolantSupplement()
        {
            return pictureBoard.getTotalCoolantSupplement();
        }
        /// <summary>
        /// 修正值获取
        /// </summary>
        /// <returns></returns>
        public double getCorrectionCapcity()
        {
            return Correction_Capacity;
        }
        /// <summary>
        /// 获取DXF必须的管路列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, Dictionary<string, double>> getPipeDict()
        {
            return pictureBoard.getPipeDict();
        }
        /// <summary>
        /// 获取单独一个项目的室内机清单
        /// </summary>
        /// <param name="projectID"></param>
        /// <returns></returns>
        public List<BlockNode> getIndoorList(int projectID)
        {
            // Same scan as getBlockNodeListByType but for a single system, so every cell of that
            // grid must be non-null.
            BlockNode[,] blockNodes;
            blockNodes = blockNodeTable[projectID];
            int ilen = blockNodes.GetLength(0);
            int jlen = blockNodes.GetLength(1);
            List<BlockNode> indoorList = new List<BlockNode>();
            for (int i = 0; i < ilen; i++)
            {
                for (int j = 0; j < jlen; j++)
                {
                    BlockNode bNode = blockNodes[i, j];
                    if (bNode.type == NodeType.Indoor)
                    {
                        indoorList.Add(bNode);
                    }
                }
            }
            return indoorList;
        }

        public void drawAllUnitDXF(string path)
        {
            // Writes one DXF file per system into path.
            for (int i = 0; i < projectNumber; i++)
            {
                drawAircondUnitDXF(path, i);
            }
        }
        public string getOutdoorCombination(string model)
        {
            // The test is a substring match, so any model containing those digits anywhere, such
            // as one with "360", also skips the lookup. A row that is found replaces the model
            // with its 组合方式 value, cast to string.
            string combination = model;
            // Models containing 36, 48, 72 or 96 are returned unchanged. Any other model is looked
            // up; one without a row is also returned unchanged, as in LowTempPipeLine.
            if (!(model.Contains("36") || model.Contains("48") || model.Contains("72") || model.Contains("96")))
            {

                DataSet staticData = database.getStaticAccess(heat.con,4, model);
                if (staticData.Tables.Count > 0)
                {
                    DataTable staticTable = staticData.Tables[0];
                    if (staticTable.Rows.Count > 0)
                    {
                        combination = (string)staticTable.Rows[0]["组合方式"];
                    }
                }
    
            }
            return combination;
        }
        /// <summary>
        /// 绘制空调DXF图形
        /// </summary>
        /// <param name="path"></param>
        private void drawAircondUnitDXF(string path, int projectID)
        {

            // Lays out each cell (i,j) with its top-left corner at x = j*2 and y = -i*2, so rows
            // go downward. When the combination contains '+', every column after the first is
            // shifted right by one extra cell width. For example (1,1) starts at x = 2 + 2 = 4.
            BlockNode[,] blockNodes = blockNodeTable[projectID];//获取块矩阵，每个块矩阵表示一个绘制单元，在绘制dxf的时候，借鉴此关系。
            DXFGraphAPI dxfGraph = new DXFGraphAPI();//dxf绘图对象
            BlockNode firstNode = blockNodes[0, 0];//第一个节点，应该是外机
            List<BlockNode> indoorList = getIndoorList(SelectedProjectID);
            //先根据室外机的类型
            string outdoorModel = HeatRecoveryPipeForm.getNodeModel(firstNode.getNodeName());
            string combination = getOutdoorCombination(outdoorModel);
            int betweenIndoorLen = 0;
            if (combination.Contains("+"))
            {
                betweenIndoorLen = indoorWidth;//归一化
            }
            int ilen = blockNodes.GetLength(0);
            int jlen = blockNodes.GetLength(1);
            for (int i = 0; i < ilen; i++)
            {
                for (int j = 0; j < jlen; j++)
                {
                    Point spoint = new Point(j * indoorWidth, -i * indoorHeigth);
                    // For example, cell (1,0) starts at (0,-2), and the end Y is -(-2) - 2 = 0.
                    Point epoint = new Point(spoint.X + indoorWidth, -spoint.Y - indoorHeigth);
                    if (j > 0)
                    {
                        spoint.X = spoint.X + betweenIndoorLen;
                        epoint.X = epoint.X + betweenIndoorLen;
                    }
                    drawBlock(dxfGraph, blockNodes[i, j], spoint, epoint, projectID);
                }
            }
            DateTime time = DateTime.Now;
            // The "hh" in the format is a 12-hour clock. The system ID in the file name keeps
            // systems saved within the same second apart.
            string fileName = time.ToString("yyyyMMddhhmmss");
            dxfGraph.SaveDXFfile(path + "//" + fileName + "Project_" + projectID + ".dxf");

        }
        /// <summary>
        /// 绘制块
        /// </summary>
        /// <param name="graphAPI">DXF绘图对象</param>
        /// <param name="bNode">被绘制的块节点</param>
        /// <param name="s">开始点</param>
        /// <param name="e">结束点</param>
        private void drawBlock(DXFGraphAPI graphAPI, BlockNode bNode, Point s, Point e, int projectID)
        {
            // Cell types other than the five listed draw nothing.
            NodeType type = bNode.type;
            switch (type)
            {
                case NodeType.Outdoor: drawOutdoorBlock(graphAPI, bNode, s, e); break;//绘制室外机,必须位于第0行，位于第0行的还有换热器
                case NodeType.Line: drawVerticalLineBlock(graphAPI, bNode, s, e); break; //绘制竖线
                case NodeType.LeftDownCorner: drawDownCornerLine(graphAPI, bNode, s, e); break;//绘制下拐角
                case NodeType.Branch: drawBranchBlock(graphAPI, bNode, s, e, projectID); break;//绘制分歧管
                case NodeType.Indoor: drawIndoorBlock(graphAPI, bNode, s, e, projectID); break;//绘制室内机
            }
        }
        /// <summary>
        /// The centre t is s plus (1,1), because of integer division. The triangle's apex is 0.2
        /// above t and its base corners are 0.15 to either side and 0.2 below. Pipe lines run from
        /// the cell's left edge to just left of the triangle, from just right of it to e.X, and
        /// downward from the base.
        /// </summary>
        private void drawBranchBlock(DXFGraphAPI graphAPI,BlockNode bNode,Point s,Point e,int projectID)
        {
            // 绘制三角形
            PointF t = new PointF(s.X + indoorWidth / 2,s.Y +indoorHeigth / 2);
            PointF t1 = new PointF(t.X, t.Y + 0.2f);
            PointF t2 = new PointF(t.X - 0.15f, t.Y - 0.2f);
            PointF t3 = new PointF(t.X + 0.15f, t.Y - 0.2f);

            graphAPI.drawLine(t1.X, t1.Y, t2.X, t2.Y);
            graphAPI.drawLine(t2.X, t2.Y, t3.X, t3.Y);
            graphAPI.drawLine(t3.X, t3.Y, t1.X, t1.Y);
            //绘制标题
            string nodeTitle = bNode.getNodeName();
            graphAPI.drawText(nodeTitle,t3.X+0.1,t3.Y-0.1,textHeigth);
            //分隔点
            graphAPI.drawLine(s.X, t.Y, t.X-0.075, t.Y);//左竖线
            graphAPI.drawLine(t.X + 0.075, t.Y, e.X, t.Y);
            graphAPI.drawLine(t.X, t.Y - 0.2, t.X,t.Y- indoorHeigth/2);//下竖线
             ///获取管路数据
            Position pos = bNode.pos;
            // NodeType values turn into their member names here, so the keys look like
            // "Length-2-3" and "Line-2-3", matching element keys by grid position.
            string lenStr = NodeType.Length + "-" + pos.row + "-" + pos.col;
            string ptStr = NodeType.Line + "-" + pos.row + "-" + pos.col;
            Dictionary<string, Ele> lenLinePositionDict = getVectShapes(projectID).getElementPositonDict();
            if (lenLinePositionDict.ContainsKey(lenStr))
            {
                // Throws if the element stored under the key is not a BoxTesto. Loading the RTF
                // into a RichTextBox turns it into plain text for the DXF.
                BoxTesto lenBox = (BoxTesto)lenLinePositionDict[lenStr];
                RichTextBox richlenBox = new RichTextBox();
                richlenBox.Rtf = lenBox.rtf;
                string goutText = richlenBox.Text;
                graphAPI.drawText(goutText,s.X-0.1,s.Y+indoorHeigth/2-0.2,textHeigth);//绘制长度文字
            }
            if (lenLinePositionDict.ContainsKey(ptStr))
            {
                BoxTesto LineBox = (BoxTesto)lenLinePositionDict[ptStr];
                RichTextBox richBox = new RichTextBox();
                richBox.Rtf = LineBox.rtf;
                string goutText = richBox.Text;
                graphAPI.drawText(goutText, s.X-0.3,s.Y+indoorHeigth/2+0.2, textHeigth);

            }
        }
        /// <summary>
        /// Draws a vertical line from the top centre of the cell down half its height, then a
        /// horizontal line right to e.X. For example s = (2,-4) gives p = (3,-2) and the turn at
        /// (3,-3).
        /// </summary>
        private void drawDownCornerLine(DXFGraphAPI graphAPI, BlockNode bNode, Point s, Point e)
        {
            Point p = new Point(s.X + indoorWidth / 2, s.Y + indoorHeigth);
            Point leftpoint = new Point(p.X, p.Y - indoorHeigth / 2);
            Point rightpoint = new Point(e.X, leftpoint.Y);


            graphAPI.drawLine(p.X, p.Y, leftpoint.X, leftpoint.Y);
            graphAPI.drawLine(leftpoint.X, leftpoint.Y, rightpoint.X, rightpoint.Y);
        }

        private void drawVerticalLineBlock(DXFGraphAPI graphAPI, BlockNode bNode, Point s, Point e)
        {
            // Draws a vertical line the full height of the cell, at its horizontal centre.
            Point spoint = new Point(s.X + indoorWidth / 2, s.Y);
            Point epoint = new Point(spoint.X, spoint.Y + indoorHeigth);
            graphAPI.drawLine(spoint.X, spoint.Y, epoint.X, epoint.Y);
        }
        /// <summary>
        /// 绘制室内机
        /// </summary>
        /// <param name="graphAPI"></param>
        /// <param name="bNode"></param>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void drawIndoorBlock(DXFGraphAPI graphAPI, BlockNode bNode, Point s, Point e, int projectID)
        {
            // With the current sizes the arguments are s.X+1, s.Y+0.1, 3 and 1.8; indoorWidth*3/2
            // is integer arithmetic that gives 3.
            graphAPI.drawRectangle(s.X + indoorWidth / 2, s.Y + 0.1, indoorWidth * 3 / 2, indoorHeigth - 0.2);
            string indoorTitle = bNode.getNodeName();
            string indoorModel = bNode.getNodeName().Substring(indoorTitle.IndexOf("-") + 1, indoorTitle.Length - indoorTitle.IndexOf("-") - 1);
            graphAPI.drawText(bNode.getNickName(), s.X + indoorWidth / 2, s.Y + indoorHeigth / 2 + 0.2, textHeigth);
            graphAPI.drawText(indoorModel, s.X + indoorWidth / 2, s.Y + indoorHeigth / 2 - 0.1, textHeigth);
            //先绘制基础管线
            graphAPI.drawLine(s.X, s.Y + indoorHeigth / 2, s.X + indoorHeigth / 2, s.Y + indoorHeigth / 2);
            ///获取管路数据
            Position pos = bNode.pos;
            // These keys find the length and pipe label elements for this cell's grid position,
            // the same way as for branches.
            string lenStr = NodeType.Length + "-" + pos.row + "-" + pos.col;
            string ptStr = NodeType.Line + "-" + pos.row + "-" + pos.col;
            Dictionary<string, Ele> lenLinePositionDict = getVectShapes(projectID).getElementPositonDict();
            if (lenLinePositionDict.ContainsKey(lenStr))
            {
                BoxTesto lenBox = (BoxTesto)lenLinePositionDict[lenStr];
                RichTextBox richlenBox = new RichTextBox();
                richlenBox.Rtf = lenBox.rtf;
                string goutText = richlenBox.Text;
                graphAPI.drawText(goutText,s.X-0.1,s.Y+indoorHeigth/2-0.2,textHeigth);//绘制长度文字
            }
            if (lenLinePositionDict.ContainsKey(ptStr))
            {
                BoxTesto LineBox = (BoxTesto)lenLinePositionDict[ptStr];
                RichTextBox richBox = new RichTextBox();
                richBox.Rtf = LineBox.rtf;
                string goutText = richBox.Text;
                graphAPI.drawText(goutText, s.X -0.4,s.Y+indoorHeigth/2+0.2, textHeigth);

            }
        }
        /// <summary>
        /// 绘制室外机
        /// </summary>
        /// <param name="graphAPI"></param>
        /// <param name="bNode"></param>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void drawOutdoorBlock(DXFGraphAPI graphAPI, BlockNode bNode, Point s, Point e)
        {
            // The rectangle starts half a cell to the left (s.X-1) and is 2.5 wide. The stub line
            // runs from s.X+1.5 to s.X+2.
            graphAPI.drawRectangle(s.X - indoorHeigth / 2, s.Y, indoorWidth + 0.5, indoorHeigth);
            string outdoorTitle = bNode.getNodeName();
            string outdoorModel = bNode.getNodeName().Substring(outdoorTitle.IndexOf("-") + 1, outdoorTitle.Length - outdoorTitle.IndexOf("-") - 1);
            graphAPI.drawText(bNode.getNickName(), s.X - indoorHeigth / 2, s.Y + indoorHeigth / 2 + 0.3, textHeigth);
            graphAPI.drawText(outdoorModel, s.X - indoorHeigth / 2, s.Y + indoorHeigth / 2, textHeigth);
            graphAPI.drawLine(s.X + indoorHeigth / 2 + 0.5, s.Y + indoorHeigth / 2, s.X + indoorHeigth, s.Y + indoorHeigth / 2);
        }

        #region BaseSetting
        /// <summary>
        /// 清理资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's container only when disposing from code, then hands over to
            // the base Form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Location = new System.Drawing.Point(7, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(262, 548);
            this.panel1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(4, 6);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(253, 290);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(20, 340);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(215, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "校验系统";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Location = new System.Drawing.Point(276, 7);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(803, 548);
            this.panel2.TabIndex = 1;
            // 
            // LowTempPipeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(1089, 564);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LowTempPipeForm";
            this.Text = "LowTempPipe";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The left column, holding the system list and the check button; getxml localises its
        /// direct children.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The host area for whichever system board is on display.
        /// </summary>
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Holds one radio button per system, added by showOutdoorPannel.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        #endregion


    }

}
