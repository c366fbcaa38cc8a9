/*
 * Hosts the photovoltaic pipe editor: a left panel with one radio button per project plus a check
 * button, and a right panel that shows one PhotovoltaicForm board per project, created on first
 * use and cached by project index. The block tables and line tables are static, so each new
 * instance replaces the tables of any earlier one, and resetBlockNode can edit cells without an
 * instance. Selecting a project attaches its board and sets pictureBoard, which the check button,
 * reDraw and the pass-through getters then use. Other methods total indoor and outdoor model
 * counts across projects, export each board as a JPEG and write each project's grid as a DXF
 * drawing.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WindowsApplication1;
using WindowsApplication1.util;

using System.Drawing;
using fennoVex.drawPicture;

namespace fennoVex {
    public partial class PhotovoltaicPipeForm : Form {
        /// <summary>
        /// Logger named after this class through the declaring type of the running method.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        //窗体图片
        private fennoVex.drawPicture.drawPicture pictureBoard;

        //项目个数、每个项目的结点信息、边信息
        private int projectNumber;
        /// <summary>
        /// Static and shared by every instance: index is the project id, and each array is that
        /// project's grid of blocks addressed as [row, col].
        /// </summary>
        private static List<BlockNode[,]> blockNodeTable;
        /// <summary>
        /// Same shape as the block grids, one array per project; cells start as null and only
        /// filled cells count as pipes.
        /// </summary>
        public static List<LineInfo[,]> lineNodeTableList;

        //记录在主机界面制作的block是否被修改，pipeForm更新时是否需要从新绘制上一步的图形(已支持)
        private static bool blockNodeChangedFlag;

        /// <summary>
        /// Outdoor unit information handed unchanged to every PhotovoltaicForm this class creates.
        /// </summary>
        private Dictionary<string, string> vrfBoardInfo;


        //VectShapes实例列表
        private Dictionary<int, vectShapes_photovoltaic> vectShapesList = new Dictionary<int, vectShapes_photovoltaic>();
        //PhotovoltaicForm实例列表
        private Dictionary<int, PhotovoltaicForm> pipeBoardDict = new Dictionary<int, PhotovoltaicForm>();



        //鼠标选中的项目ID
        private int SelectedProjectID = 0;
        //记录每一个System的管路长度信息
        //记录所有的System ，System是否被校验
        private Dictionary<int, List<SystemCheck_Lowtemp.LengthItem>> LENGTH_INFO_ALL = new Dictionary<int, List<SystemCheck_Lowtemp.LengthItem>>();
        /// <summary>
        /// Per-project verification flag; every project starts false, and only button1_Click
        /// updates a project.
        /// </summary>
        private Dictionary<int, bool> SYSTEM_CHECKED = new Dictionary<int, bool>();

        /// <summary>
        /// Rebuilt in place by initIndoorAndOutdoorModelCountList, so list index equals project id
        /// and the returned reference changes on the next call.
        /// </summary>
        private List<Dictionary<string, int>> INDOOR_MODEL_TO_COUNT_LIST = new List<Dictionary<string, int>>();
        private List<Dictionary<string, int>> OUTDOOR_MODEL_TO_COUNT_LIST = new List<Dictionary<string, int>>();
        private Dictionary<string, int> ALL_INDOOR_DICT = new Dictionary<string, int>();
        private Dictionary<string, int> ALL_OUTDOOR_DICT = new Dictionary<string, int>();
        /// <summary>
        /// Holds the value from the most recent check of any project and stays 0.0 until one is
        /// run.
        /// </summary>
        private double Correction_Capacity;

        //室内机的宽度
        private int indoorWidth = 2;
        //室内机的高度
        private int indoorHeigth = 2;
        private int lineWidth = 5;

        //DXF图写字大小
        private double textHeigth = 0.15;


        /// <summary>
        /// Only direct children of panel1 are visited (flowLayoutPanel1 and button1), so the radio
        /// buttons inside flowLayoutPanel1 keep their project names; a control whose Name has no
        /// key in the language section keeps its designer text.
        /// </summary>
        private void getxml(string name) {
            foreach (Control ctr in panel1.Controls) {
                foreach (string key in XmlOperator.ReadXML(name, "lowtemp").Keys) {
                    if (key == ctr.Name) {
                        // The XML is read again here rather than reusing the enumerated
                        // dictionary; the value stored under the control's Name becomes its Text.
                        ctr.Text = XmlOperator.ReadXML(name, "lowtemp")[ctr.Name];
                    }
                }
            }
        }

        //load的时候初始化
        public PhotovoltaicPipeForm(List<BlockNode[,]> bNodeTable, Dictionary<string, string> vrfBoardInfo) {
            // The project count is fixed here; later loops use it rather than the table's current
            // Count.
            this.projectNumber = bNodeTable.Count;
            PhotovoltaicPipeForm.blockNodeChangedFlag = false;
            // Must be set before intiPipeNodeList and initSystemChecked, which both read the
            // static table.
            PhotovoltaicPipeForm.blockNodeTable = bNodeTable;

            /*
             * 根据blockNodeTable生成lineNodeTableList,blockTable从mianhome上传下来,
             * 大小等于BlockTable,然后图上的所有地方都是null，Mouse Down的时候给某些地方填上去
             */
            this.intiPipeNodeList();
            //生成VRFOuterUnitBoard的时候外机的信息字典
            this.vrfBoardInfo = vrfBoardInfo;
            // InitializeComponent has to run before the next two calls, since they use panel2 and
            // flowLayoutPanel1.
            initSystemChecked();
            //初始化panel1和panel2，其实是右边绘图界面和左边按钮界面
            InitializeComponent();
            //加载左界面的Outdoor Unit选项，BlockTable上传的时候已经张了

            attachPipeBoard(0);
            // Adds the radio buttons after board 0 is shown; checking the first button here raises
            // no event, so SelectedProjectID stays 0 to match the board attached above.
            showOutdoorPannel();

            //中英文对比
            switch (fennoVex.Init.selectlangle) {
                // Only these two language values load texts; any other value leaves the designer
                // texts.
                case "English":
                    getxml(fennoVex.Init.selectlangle);
                    break;
                case "Chinese":
                    getxml(fennoVex.Init.selectlangle);
                    break;
            }
        }


        /*
         * 把int int存入lineNodeTableList
         * 单向管道信息，如果是single_pipe,lineNodeTableList[projectId][row, col] = null;
         * flow_up,lineNodeTableList[projectId][row, col]=lineInfo(Start,End Position,UP)
        */
        public List<List<LineInfo>> getAllPipeLine(int projectId) {
            // Builds one list per project, in project order, by calling getSingleProjectPipeList
            // for ids 0 to projectNumber - 1.
            List<List<LineInfo>> allPipeList = new List<List<LineInfo>>();
            for (int i = 0; i < projectNumber; i++) {
                List<LineInfo> pipeList = getSingleProjectPipeList(i);
                allPipeList.Add(pipeList);
            }
            return allPipeList;
        }
        //根据blockNodeTable生成LineTable,BLockTable的大小,默认生成null,根据图
        private void intiPipeNodeList() {
            // The old list object is emptied before being replaced, so any caller that still holds
            // it sees an empty list.
            if (lineNodeTableList != null) {
                lineNodeTableList.Clear();
            }
            lineNodeTableList = new List<LineInfo[,]>(this.projectNumber);
            for (int i = 0; i < projectNumber; i++) {
                BlockNode[,] bNode_table = blockNodeTable[i];
                // Each line grid takes the dimensions of its block grid so the same [row, col]
                // addresses both; every cell starts null.
                LineInfo[,] LineInfo_table = new LineInfo[bNode_table.GetLength(0), bNode_table.GetLength(1)];
                lineNodeTableList.Add(LineInfo_table);
            }
        }


        //同上
        public List<LineInfo> getSingleProjectPipeList(int projectId) {
            // Throws ArgumentOutOfRangeException when projectId is not below the number of line
            // grids.
            LineInfo[,] LineInfo_table = lineNodeTableList[projectId];
            List<LineInfo> pipeList = new List<LineInfo>();
            // Walks rows, then columns, so the pipes come out in row-major order; each pipe found
            // is also printed to the console.
            for (int i = 0; i < LineInfo_table.GetLength(0); i++) {
                for (int j = 0; j < LineInfo_table.GetLength(1); j++) {
                    LineInfo line = LineInfo_table[i, j];

                    if (line != null) {
                        pipeList.Add(line);
                        System.Console.WriteLine("Line:{0}", line.ToString());
                    }
                }
            }
            return pipeList;
        }
        //从Indoor名称（如“YGS-CDN76/T2”）中取出“-”之后的型号
        public string getIndoorModel(string indoorName) {
            // Keeps everything after the first '-', for example "X-Y1" gives "Y1"; with no '-',
            // IndexOf returns -1, so the whole name is returned.
            string model = indoorName.Substring(indoorName.IndexOf('-') + 1, indoorName.Length - indoorName.IndexOf('-') -1);
            return model;
        }

        //获取所有的Indoor
        public List<BlockNode> getAllIndoorList() {
            List<BlockNode> allIndoorList = new List<BlockNode>();
            // Every cell of every project is read through block.type, so each cell must hold a
            // BlockNode; indoor blocks are added project by project in row-major order.
            for (int projectId = 0; projectId < projectNumber; projectId++) {
                BlockNode[,] blockTable = blockNodeTable[projectId];
                for (int i = 0; i < blockTable.GetLength(0); i++) {
                    for (int j = 0; j < blockTable.GetLength(1); j++) {
                        BlockNode block = blockTable[i, j];
                        //取出所有的类型是Indoor
                        if (block.type == NodeType.Indoor) {
                            allIndoorList.Add(block);
                        }
                    }
                }
            }
            return allIndoorList;
        }

        //获取项目绘制过程中每个type：Outdoor,Indoor,每个selectedItemname 的数量
        private void initIndoorAndOutdoorModelCountList() {
            // The lists are rebuilt on every call from every project, in project order. A board
            // that has not been attached yet is created for the count.
            INDOOR_MODEL_TO_COUNT_LIST.Clear();
            OUTDOOR_MODEL_TO_COUNT_LIST.Clear();
            for (int projectId = 0; projectId < projectNumber; projectId++) {
                // Creates the project's board if it was never attached, then reads that board's
                // per-model counts.
                vectShapes_photovoltaic vectShape = getProjectVectShapes(projectId);
                Dictionary<string, int> indoorDict = vectShape.getPictureBoard().GetIndoorModelToTypeDict();
                Dictionary<string, int> outdoorDict = vectShape.getPictureBoard().GetOutdoorModelToTypeDict();
                INDOOR_MODEL_TO_COUNT_LIST.Add(indoorDict);
                OUTDOOR_MODEL_TO_COUNT_LIST.Add(outdoorDict);
            }
        }

        private void addToIndoorTypeToCountDict(string indoorModel, int indoorCount, Dictionary<string, int> indoorDict) {
            // Merges by summing: with {"A": 2}, adding ("A", 3) leaves {"A": 5}; a new model is
            // inserted with its count.
            if (!indoorDict.ContainsKey(indoorModel)) {
                indoorDict.Add(indoorModel, indoorCount);
            } else {
                int oldCount = indoorDict[indoorModel];
                indoorDict[indoorModel] = indoorCount + oldCount;
            }
        }


        private void addToOutdoorTypeToCountDict(string outdoorModel, int outdoorCount, Dictionary<string, int> outdoorDict) {
            // Same summing merge as the indoor version: {"B": 1} plus ("B", 4) gives {"B": 5}.
            if (!outdoorDict.ContainsKey(outdoorModel)) {
                outdoorDict.Add(outdoorModel, outdoorCount);
            } else {
                int oldCount = outdoorDict[outdoorModel];
                outdoorDict[outdoorModel]= oldCount  + outdoorCount;
            }
        }

        //生成室内机具体型号的数量列表
       public Dictionary<string,int>  getAllIndoorModelToTypeDict(){
            // Totals across projects, for example project 0 {"A": 2} and project 1 {"A": 1, "B":
            // 4} give {"A": 3, "B": 4}; each call rebuilds the per-project lists first.
            List<Dictionary<string, int>> indoorCountDictList = getIndoorModelToCountList();
            Dictionary<string, int> indoorModelToCountDict = new Dictionary<string, int>();
            for (int i=0;i<indoorCountDictList.Count;i++){
                foreach (string indoorModel in indoorCountDictList[i].Keys){
                    addToIndoorTypeToCountDict(indoorModel, indoorCountDictList[i][indoorModel], indoorModelToCountDict);
                }
            }
            this.showDict(indoorModelToCountDict);
            return indoorModelToCountDict;
        }

        public Dictionary<string, int> getAllOutdoorModelToTypeDict() {
            // Outdoor counterpart of getAllIndoorModelToTypeDict, summing each model's count over
            // all projects.
            List<Dictionary<string, int>> outdoorCountDictList = getOutdoorModelToCountList();
            Dictionary<string, int> outdoorModelToCountDict = new Dictionary<string, int>();
            for (int i = 0; i < outdoorCountDictList.Count; i++) {
                foreach (string outdoorModel in outdoorCountDictList[i].Keys) {
                    addToOutdoorTypeToCountDict(outdoorModel, outdoorCountDictList[i][outdoorModel], outdoorModelToCountDict);
                }
            }
            this.showDict(outdoorModelToCountDict);
            return outdoorModelToCountDict;
        }
        public List<Dictionary<string, int>> getIndoorModelToCountList() {
            // Rebuilds both lists on each call, so these results reflect the boards as they are
            // now and may create boards not yet shown.
            this.initIndoorAndOutdoorModelCountList();
            showDictList(INDOOR_MODEL_TO_COUNT_LIST);
            return INDOOR_MODEL_TO_COUNT_LIST;
        }

        public List<Dictionary<string, int>> getOutdoorModelToCountList() {
            this.initIndoorAndOutdoorModelCountList();
            showDictList(OUTDOOR_MODEL_TO_COUNT_LIST);
            
            return OUTDOOR_MODEL_TO_COUNT_LIST;
        }

        private void showDictList(List<Dictionary<string, int>> dictList) {
            for (int i = 0; i < dictList.Count; i++) {
                showDict(dictList[i]);
            }
        }
        private void showDict(Dictionary<string, int> dict) {
            foreach (string key in dict.Keys) {
            }
        }

        //加载按键的时候初始化
        private void initSystemChecked() {
            //把blockNodeTable所有的项目作为键，bool作为值，为了给每个项目做一个校验开关
            for (int projectId = 0; projectId < blockNodeTable.Count; projectId++) {
                // Keys run from 0 to Count - 1; Add would throw on a repeated key, so this must
                // run once, on the fresh dictionary.
                SYSTEM_CHECKED.Add(projectId, false);
            }
        }


        //获取所有的没有被完成校验的项目
        public List<int> getUncheckedFormList() {
            List<int> uncheckedList = new List<int>();
            // Collects every project whose flag is false; right after construction that is every
            // project.
            foreach (int key in SYSTEM_CHECKED.Keys) {
                bool check = SYSTEM_CHECKED[key];
                if (!check) {
                    uncheckedList.Add(key);
                }
            }
            return uncheckedList;

        }

        //获取全部系统的信息
        public Dictionary<int, List<SystemCheck_Lowtemp.LengthItem>> getLengthInfoOfAllSystems() {

            // Returns the live dictionary, which holds only systems checked through button1_Click,
            // keyed by project id.
            return LENGTH_INFO_ALL;
        }

        //一套系统的信息
        private void addToAllSystemsLengthInfo(int systemID, List<SystemCheck_Lowtemp.LengthItem> lengthInfo) {
            // A repeated check of the same system replaces its earlier length list instead of
            // throwing on a duplicate key.
            if (LENGTH_INFO_ALL.ContainsKey(systemID)) {
                LENGTH_INFO_ALL.Remove(systemID);
            }
            LENGTH_INFO_ALL.Add(systemID, lengthInfo);
        }



        //动态添加项目标签
        private void showOutdoorPannel() {
            //加载左界面的Outdoor Unit选项，BlockTable上传的时候已经张了
            for (int i = 0; i < projectNumber; i++) {
                // One button per project: Tag carries the project id for the handler, and Text is
                // the name of the block at [0, 0].
                RadioButton rb = new RadioButton();
                rb.Width = 200;
                rb.Tag = i;
                rb.Text = blockNodeTable[i][0, 0].getNodeName();
                //加载按钮的时候默认第一个checkChanged方法执行，,此时打开第0个界面，但是i==0不会解发checkChanged方法
                if (i == 0 && !rb.Checked) {
                    // The handler is attached only after this, so checking the first button here
                    // does not attach a board a second time.
                    rb.Checked = true;
                }
                rb.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
                rb.Show();
                flowLayoutPanel1.Controls.Add(rb);
            }
        }
        //每次鼠标选中按键变化的时候执行
        private void radioButton_CheckedChanged(object sender, EventArgs e) {
            // CheckedChanged fires on any change of state and rb.Checked is not tested here, so
            // this also runs for a button that is being unchecked.
            this.Cursor = Cursors.WaitCursor;
            RadioButton rb = (RadioButton)sender;
            int projectID = (int)rb.Tag;
            this.SelectedProjectID = projectID;
            string selectedItemName = blockNodeTable[projectID][0, 0].getNodeName();
            // SelectedProjectID is set before attaching so button1_Click and reDraw act on the
            // project whose board is now shown.
            this.attachPipeBoard(projectID);
            this.Cursor = Cursors.Arrow;

        }


        /**
	 * This action is only available when user update space block, not pipe block.
	 * This method can be used to notify vectShape_photovoltaic to redraw when user input a new position.
	 * While it has a serious constrains that the blockNodeTable constructed here must be the same with it in vectShape_photovoltaic.
	 * For example, you input an indoornode at position(2,2), that means indoor units are on odd-even-odd matrix in photovoltaic system.
	 * Then you cannot input a indoornode at position(2,4), vice versa.
	 * Unlike Ducting system which allow you to input any null block.
	 * Or you will get an dead-loop
	 * @param pos
	 * @param bNode
	 */
        public static void resetBlockNode(Position pos, BlockNode bNode, int projectID) {
            // Writes straight into the shared grid; a row or column outside the grid throws
            // IndexOutOfRangeException.
            blockNodeChangedFlag = true;
            blockNodeTable[projectID][pos.row, pos.col] = bNode;
        }


        //LowTempForm.cs生成blockNodeTable时候赋值
        public static BlockNode[,] getBlockNodeTable(int projectID) {
            // Returns the live grid, so changes made through it affect this form's later drawing
            // and checks.
            return blockNodeTable[projectID];
        }

        //MainHome获取低温pipe时候用的
        public static List<BlockNode[,]> getBlockNodeList() {
            return blockNodeTable;
        }
        //绑定光伏管路界面函数
        private void attachPipeBoard(int projectID) {
            // Boards are cached per project and reused, so a board keeps its drawing while other
            // projects are shown.
            PhotovoltaicForm pipeBorad = null;
            if (pipeBoardDict.ContainsKey(projectID)) {
                pipeBorad = pipeBoardDict[projectID];
            }
            //首次或加载BoardDict，每个Board有两个元素
            //pipeBoardDict:projectID,PhotovolatiForm对象
            //vectShapesList:projectID,pipeBorad.VectShapes
            if (pipeBorad == null) {
                // Created only when the project has none yet; the board receives the project's
                // current grid.
                pipeBorad = new PhotovoltaicForm(blockNodeTable[projectID], Init.PictureType.PhotovoltaicPipe, vrfBoardInfo, projectID);
                if (!pipeBoardDict.ContainsKey(projectID)) {
                    pipeBoardDict.Add(projectID, pipeBorad);
                }
            }

            //vectShapesList每次刷新
            if (!vectShapesList.ContainsKey(projectID)) {
                vectShapesList.Add(projectID, pipeBorad.getVectShapes());
            } else {
                vectShapes_photovoltaic oldPipeVectShape = vectShapesList[projectID];
                // Re-caches the shapes whenever the board now returns a different object, so the
                // list does not keep an outdated one.
                if (pipeBorad.getVectShapes() != oldPipeVectShape) {
                    vectShapesList.Remove(projectID);
                    vectShapesList.Add(projectID, pipeBorad.getVectShapes());
                }
            }

            // Every later use of pictureBoard (check, reDraw, getters) now refers to this
            // project's board.
            pictureBoard = pipeBorad.getPictureBoard();
            // Clear removes the previous board from the panel without disposing it, so it can be
            // shown again from the cache.
            panel2.Controls.Clear();
            // A Form must stop being top-level before it can be added to another control's
            // Controls collection.
            pipeBorad.TopLevel = false;
            panel2.Controls.Add(pipeBorad);
            pipeBorad.Show();
        }

        //取得项目的VectShapes，项目界面未打开时先创建但不显示
        private vectShapes_photovoltaic getProjectVectShapes(int projectID) {
            // Makes the board without adding it to panel2, so counting, image export and DXF
            // export work for projects never selected.
            if (!pipeBoardDict.ContainsKey(projectID)) {
                pipeBoardDict.Add(projectID, new PhotovoltaicForm(blockNodeTable[projectID], Init.PictureType.PhotovoltaicPipe, vrfBoardInfo, projectID));
            }
            vectShapes_photovoltaic shapes = pipeBoardDict[projectID].getVectShapes();
            // The indexer adds or overwrites, keeping vectShapesList in step with the board.
            vectShapesList[projectID] = shapes;
            return shapes;
        }

        //导出所有项目的管路图片
        public void saveAllProjectImages(String path) {

            // Writes one image per project, ids 0 to projectNumber - 1, into the same folder.
            for (int projectId = 0; projectId < projectNumber; projectId++) {
                savePipeImages(path, projectId);
            }
        }



        //保存单个项目的管路图片
        private void savePipeImages(String path, int projectID) {
            // A project whose board has not been attached yet gets its board created here.
            if (getProjectVectShapes(projectID) != null) {
                // The name joins folder, "pipe", id and ".jpg": folder "out" and id 2 give
                // "out\pipe2.jpg"; the grid size is passed along with the picture type.
                vectShapesList[projectID].Saver(path + "\\pipe" + projectID + ".jpg",
                    blockNodeTable[projectID].GetLength(0), blockNodeTable[projectID].GetLength(1), Init.PictureType.PhotovoltaicPipe);
            }
        }



        /*
         * 方法统计传入pictureBoard的单向管道统计数量整合
         */

        //光伏统计入口
        public Dictionary<string, int> getBranchPipeListcount() {
            // Counts come only from the board currently shown, not from every project.
            return pictureBoard.getBranchPipeDict();
        }

        //没用
        private bool isBlockNodeTableSame(BlockNode[,] oldBlockNodeTable, BlockNode[,] newBlockNodeTable) {
            int oldRow = oldBlockNodeTable.GetLength(0);
            int oldCol = oldBlockNodeTable.GetLength(1);
            int newRow = newBlockNodeTable.GetLength(0);
            int newCol = newBlockNodeTable.GetLength(1);
            if (oldRow == newRow && oldCol == newCol) {
                for (int i = 0; i < oldRow; i++) {
                    for (int j = 0; j < oldCol; j++) {
                        BlockNode oldBlock = oldBlockNodeTable[i, j];
                        BlockNode newBlock = newBlockNodeTable[i, j];
                        if (oldBlock.capacity != newBlock.capacity && oldBlock.getNodeName() != newBlock.getNodeName()) {
                            String info = string.Format("Position[{0},{1}]'s Capacity changed from {2} to {3}", i, j, oldBlock.capacity, newBlock.capacity);
                            System.Console.WriteLine("");
                            MessageBox.Show(info);
                            return false;
                        }
                    }
                }
                return true;
            }


            return false;
        }




        /*
         * 对对象整体重新绘制
         */

        //pictureBoard初始化+执行，Mouse Up绘图的时候调用
        //LowTempForm 里重绘图时候调用
        //PhotovoltaicForm LowTempForm里BlockEvent.cs
        public void reDraw(BlockNode[,] newBlockNodeTable, Boolean verify, int projectID) {
            // The grid is stored first so the shapes and board rebuild from the same table;
            // vectShapesList must already hold projectID, or a KeyNotFoundException is thrown.
            blockNodeTable[projectID] = newBlockNodeTable;
            vectShapesList[projectID].initIndoorAndOutdoor(newBlockNodeTable);
            // pictureBoard is the board last attached, so projectID should be the project
            // currently shown.
            pictureBoard.reDraw(newBlockNodeTable, verify);
        }

        //获取某个名字外机的容量
        private int getOutdoorCapacity(string model) {
            //ADO.database.getStaticAccess 主机
            DataSet temp = ADO.database.getStaticAccess(mainHome.con, 4, model);
            // Returns 0 when the query yields no table or no rows; otherwise the first row's named
            // column must parse as an int, or int.Parse throws.
            int capacity = 0;
            if (temp.Tables.Count > 0) {
                DataTable dt = temp.Tables[0];
                if (dt.Rows.Count > 0) {
                    capacity = int.Parse(dt.Rows[0]["额定制冷量"].ToString());
                }
            }
            return capacity;
        }

        //事件：点击校验系统
        private void button1_Click(object sender, EventArgs e) {


            this.Cursor = Cursors.WaitCursor;

            //调用 reDraw()重新绘图
            this.reDraw(blockNodeTable[SelectedProjectID], true, SelectedProjectID);


            string nodeName = blockNodeTable[SelectedProjectID][0, 0].getNodeName();
            // Same cut as getIndoorModel: the outdoor model is the text after the first '-' of the
            // [0, 0] block name.
            string outDoorName = nodeName.Substring(nodeName.IndexOf("-") + 1, nodeName.Length - nodeName.IndexOf("-") - 1);
            string modelValue = VRFOutDoorUnit.gettreeout().Nodes[SelectedProjectID].Text;
            double af = 0.0;
            if (modelValue.Contains("%")) {
                // Takes the second space-separated word up to '%': a node text "X 80%" gives 80.0;
                // text without '%' leaves the factor at 0.0.
                string x = modelValue.Split(' ')[1].Split('%')[0];
                af = double.Parse(x);
            }
            SystemCheck_Lowtemp LowTempForm = new SystemCheck_Lowtemp(SelectedProjectID, this.pictureBoard.GetLengthInfo(), pictureBoard.GetCoolanInfo(), Init.PictureType.PhotovoltaicPipe, outDoorName, getOutdoorCapacity(outDoorName), af);
            // Read before the dialog is shown, right after construction.
            Correction_Capacity = LowTempForm.getCorrectionCapacity();

            LowTempForm.ShowDialog();

            //get every line length info and add them into a big dictionary
            List<SystemCheck_Lowtemp.LengthItem> lengthInfo = LowTempForm.getLengthInfo();
            // Read after the modal dialog closes, so it holds what the dialog ended with.
            this.addToAllSystemsLengthInfo(SelectedProjectID, lengthInfo);

            //indicates that the selected system has been finished checking!
            if (this.SYSTEM_CHECKED.ContainsKey(SelectedProjectID)) {
                // The flag is replaced with the board's own verified state rather than set to
                // true, so a failed check leaves the project unchecked.
                this.SYSTEM_CHECKED.Remove(SelectedProjectID);
                bool isThisFormVerified = this.pictureBoard.isThisFormVerified();
                this.SYSTEM_CHECKED.Add(SelectedProjectID, isThisFormVerified);
            }

            this.Cursor = Cursors.Arrow;

        }
        public double getCorrectionCapcity() {
            // Value from the latest check of any project, not per project.
            return this.Correction_Capacity;
        }

        public bool isThisFormVerified() {
            // These three getters read the board currently shown.
            return this.pictureBoard.isThisFormVerified();
        }

        public double getTotalCoolantSupplement() {
            return this.pictureBoard.getTotalCoolantSupplement();
        }

        public Dictionary<string,Dictionary<string,double>> getPipeDict() {
            return this.pictureBoard.getPipeDict();
        }
        //传入完整的项目信息，传出所有的Indoor
        public List<BlockNode> getIndoorList(int projectID) {
            // Single-project version of getAllIndoorList; every cell must hold a BlockNode.
            BlockNode[,] blockTable = blockNodeTable[projectID];
            int rowCount = blockTable.GetLength(0);
            int colCount = blockTable.GetLength(1);
            List<BlockNode> indoorList = new List<BlockNode>();
            for (int i = 0; i < rowCount; i++) {
                for (int j = 0; j < colCount; j++) {
                    BlockNode block = blockTable[i, j];
                    //取出项目中block类型为Indoor的项目
                    if (block.type == NodeType.Indoor) {
                        indoorList.Add(block);
                    }
                }
            }
            return indoorList;
        }
        //项目配置信息
        public void drawAllUnitDXF(string path) {
            // One DXF file per project, each named with its id.
            for (int projectId = 0; projectId < projectNumber; projectId++) {
                drawAircondUnitDXF(path, projectId);
            }
        }

        //pipe.draw DXF
        private void drawAircondUnitDXF(string path, int projectID) {

            //完整的每个系统的项目信息，每个项目有一个图
            BlockNode[,] blockTable = blockNodeTable[projectID];

            //实列化一个CAD画图组件
            DXFGraphAPI graphAPI = new DXFGraphAPI();
            // The grid is walked row by row; each cell is a 2 by 2 unit box with rows going
            // downward.
            BlockNode blockOne = blockTable[0, 0];
            List<BlockNode> indoorList = getIndoorList(projectID);
            int rowCount = blockTable.GetLength(0);
            int colCount = blockTable.GetLength(1);
            //从第一个结点图位置，逐渐开始画项目，同时画图
            for (int i = 0; i < rowCount; i++) {
                for (int j = 0; j < colCount; j++) {
                    // Cell origin: row 1, column 3 gives s = (6, -2) and e = (8, 0); Point is
                    // integer, so only the integer sizes fit here.
                    Point s = new Point(j * indoorWidth, -i * indoorHeigth);
                    Point e = new Point(s.X + indoorWidth, -s.Y - indoorHeigth);
                    drawBlock(graphAPI, blockTable[i, j], s, e, projectID);
                }
            }
            DateTime a = DateTime.Now;
            // Timestamp prefix gives each export a fresh name, e.g. path + "//" + stamp +
            // "Project_0.dxf".
            string time_use = a.ToString("yyyyMMddhhmmss");
            //保存配置图
            graphAPI.SaveDXFfile(path + "//" + time_use + "Project_" + projectID + ".dxf");
        }
        //工程配置信息
        private void drawBlock(DXFGraphAPI graphAPI, BlockNode bNode, Point s, Point e, int projectID) {
            // Each of the five node types has its own drawer; a cell of any other type draws
            // nothing.
            NodeType type = bNode.type;
            if (type == NodeType.Outdoor) {
                drawOutdoorBlock(graphAPI, bNode, s, e);
            } else if (type == NodeType.Line) {
                drawVerticalLineBlock(graphAPI, bNode, s, e);
            } else if (type == NodeType.LeftDownCorner) {
                drawDownCornerLine(graphAPI, bNode, s, e);
            } else if (type == NodeType.Branch) {
                drawBranchBlock(graphAPI, bNode, s, e, projectID);
            } else if (type == NodeType.Indoor) {
                drawIndoorBlock(graphAPI, bNode, s, e, projectID);
            }
        }


        //drawBranchBlock，画三角标识，横工，竖工，单向管路的文字标识

        private void drawBranchBlock(DXFGraphAPI graphAPI, BlockNode bNode, Point s, Point e, int projectID) {
            // indoorWidth / 2 is integer division, giving 1, so E is the cell centre: s = (6, -2)
            // gives E = (7, -1), F = (7, -0.8), L = (6.85, -1.2) and M = (7.15, -1.2).
            PointF E = new PointF(s.X + indoorWidth / 2, s.Y + indoorHeigth / 2);
            PointF F = new PointF(E.X, E.Y + 0.2f);
            PointF L = new PointF(E.X - 0.15f, E.Y - 0.2f);
            PointF M = new PointF(E.X + 0.15f, E.Y - 0.2f);

            //画三角类型
            graphAPI.drawLine(F.X, F.Y, L.X, L.Y);
            graphAPI.drawLine(L.X, L.Y, M.X, M.Y);
            graphAPI.drawLine(M.X, M.Y, F.X, F.Y);

            string nodeName = bNode.getNodeName();
            graphAPI.drawText(nodeName, M.X + 0.1, M.Y - 0.1, textHeigth);

            //画横条1
            graphAPI.drawLine(s.X, E.Y, E.X - 0.075, E.Y);
            graphAPI.drawLine(E.X + 0.075, E.Y, e.X, E.Y);
            graphAPI.drawLine(E.X, E.Y - 0.2, E.X, E.Y - (indoorHeigth / 2));
            
            /*
             * 分支管路标识
             */

            Position pos = bNode.pos;
            // Keys use the enum names and the block's own position, e.g. a block at row 3, column
            // 4 gives "Length-3-4".
            string lengthKey = NodeType.Length + "-" + (pos.row) + "-" + (pos.col);
            string lineKey = NodeType.Line + "-" + (pos.row) + "-" + (pos.col);
            // May create the project's board if it has not been shown, since the labels live in
            // that board's element dictionary.
            Dictionary<string, Ele> dict = getProjectVectShapes(projectID).getElementPositonDict();

            //这个值维护在canvas了，电脑显示上的文字，可以自关联
            if (dict.ContainsKey(lengthKey)) {
                BoxTesto lengthKeyBox = (BoxTesto)dict[lengthKey];
                RichTextBox rt = new RichTextBox();
                // The box stores rich text; loading it into a RichTextBox yields the plain text
                // written to the DXF.
                rt.Rtf = lengthKeyBox.rtf;
                string textValue = rt.Text;
                graphAPI.drawText(textValue, s.X - 0.1, s.Y + indoorHeigth / 2 - 0.2, textHeigth);
            }
            if (dict.ContainsKey(lineKey)) {
                BoxTesto lineKeyBox = (BoxTesto)dict[lineKey];
                RichTextBox rt = new RichTextBox();
                rt.Rtf = lineKeyBox.rtf;
                string textValue = rt.Text;
                graphAPI.drawText(textValue, s.X - 0.3, s.Y + indoorHeigth / 2 + 0.2, textHeigth);
            }
        }
        private void drawDownCornerLine(DXFGraphAPI graphAPI, BlockNode bNode, Point s, Point e) {
            // Draws an L from the top centre down to mid-height and then right to the cell's right
            // edge: s = (0, 0), e = (2, 2) gives A = (1, 2), B = (1, 1), C = (2, 1).
            Point A = new Point(s.X + indoorWidth / 2, s.Y + indoorHeigth);
            Point B = new Point(A.X, A.Y - indoorHeigth / 2);
            Point C = new Point(e.X, B.Y);
            graphAPI.drawLine(A.X, A.Y, B.X, B.Y);
            graphAPI.drawLine(B.X, B.Y, C.X, C.Y);
        }
        private void drawVerticalLineBlock(DXFGraphAPI graphAPI, BlockNode bNode, Point s, Point e) {
            // A full-height line through the cell's horizontal centre, from s.Y to s.Y + 2.
            Point A = new Point(s.X + indoorWidth / 2, s.Y);
            Point B = new Point(A.X, A.Y + indoorHeigth);
            graphAPI.drawLine(A.X, A.Y, B.X, B.Y);
        }

        //画室内机
        private void drawIndoorBlock(DXFGraphAPI graphAPI, BlockNode bNode, Point s, Point e, int projectID) {
            // Box starts 1 unit right of the cell's left edge; indoorWidth * 3 / 2 is integer math
            // giving width 3, and height is 1.8.
            graphAPI.drawRectangle(s.X + indoorWidth / 2, s.Y + 0.1, indoorWidth * 3 / 2, indoorHeigth - 0.2);
                   
            //单元格标识
            string nodeName = bNode.getNodeName();
            // Shows the model part after the first '-', below the nickname.
            string value = (bNode.getNodeName()).Substring(nodeName.IndexOf("-") + 1, nodeName.Length - nodeName.IndexOf("-") - 1);
            graphAPI.drawText(bNode.getNickName(), s.X + indoorWidth / 2, s.Y + indoorHeigth / 2 + 0.2, textHeigth);
            graphAPI.drawText(value, s.X + indoorWidth / 2, s.Y + indoorHeigth / 2 - 0.1, textHeigth);

            //横工
            graphAPI.drawLine(s.X, s.Y + indoorHeigth / 2, s.X + indoorHeigth / 2, s.Y + indoorHeigth / 2);
            Position pos = bNode.pos;
            string lengthKey = NodeType.Length + "-" + (pos.row) + "-" + (pos.col);
            string lineKey = NodeType.Line + "-" + (pos.row) + "-" + (pos.col);
            Dictionary<string, Ele> dict = getProjectVectShapes(projectID).getElementPositonDict();
            //这个值维护在canvas了，电脑显示上的文字，可以自关联
            if (dict.ContainsKey(lengthKey)) {
                BoxTesto lengthKeyBox = (BoxTesto)dict[lengthKey];
                RichTextBox rt = new RichTextBox();
                rt.Rtf = lengthKeyBox.rtf;
                string textValue = rt.Text;
                graphAPI.drawText(textValue, s.X - 0.1, s.Y + indoorHeigth / 2 - 0.2, textHeigth);
            }
            if (dict.ContainsKey(lineKey)) {
                BoxTesto lineKeyBox = (BoxTesto)dict[lineKey];
                RichTextBox rt = new RichTextBox();
                rt.Rtf = lineKeyBox.rtf;
                string textValue = rt.Text;
                // Same label lookup as drawBranchBlock, with the line label placed 0.1 further
                // left.
                graphAPI.drawText(textValue, s.X - 0.4, s.Y + indoorHeigth / 2 + 0.2, textHeigth);
            }

        }

        //绘室外机
        private void drawOutdoorBlock(DXFGraphAPI graphAPI, BlockNode bNode, Point s, Point e) {
            // indoorHeigth / 2 is 1, so the box starts 1 unit left of the cell and is 2.5 wide and
            // 2 high.
            graphAPI.drawRectangle(s.X - indoorHeigth / 2, s.Y, indoorWidth + 0.5, indoorHeigth);
            string nodeName = bNode.getNodeName();
            string value = (bNode.getNodeName()).Substring(nodeName.IndexOf("-") + 1, nodeName.Length - nodeName.IndexOf("-") - 1);

            graphAPI.drawText(bNode.getNickName(), s.X - indoorHeigth / 2, s.Y + indoorHeigth / 2 + 0.3, textHeigth);
            graphAPI.drawText(value, s.X - indoorHeigth / 2, s.Y + indoorHeigth / 2, textHeigth);

            //竖工
            graphAPI.drawLine(s.X + indoorHeigth / 2 + 0.5, s.Y + indoorHeigth / 2, s.X + indoorHeigth, s.Y + indoorHeigth / 2);
        }
    }
}
