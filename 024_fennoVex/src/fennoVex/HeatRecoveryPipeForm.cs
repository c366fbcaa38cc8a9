/*
 * Shows one heat recovery pipe board per system, a system being one BlockNode grid from the
 * constructor's list. Each radio button swaps the board embedded in the right panel, and the
 * button checks the shown system and records its verification result and length items. Boards and
 * their vector shapes are created lazily and cached by system index, so image and DXF exports and
 * the model, branch and converter counts also work for systems never shown. The grid list is
 * static and shared through static accessors. The constructor must store the grids before building
 * per-system tables, and must run InitializeComponent before attaching a board or adding radio
 * buttons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WindowsApplication1;
using WindowsApplication1.util;
using fennoVex.drawPicture;
using fennoVex.ADO;

namespace fennoVex
{
    public partial class HeatRecoveryPipeForm : Form
    {
        /// <summary>
        /// Board of the most recently attached system, set only in attachPipeBoard. The getters
        /// that delegate to it (verification, coolant supplement, pipe dictionary, branch pipe
        /// counts) answer for the shown system, not for a chosen index.
        /// </summary>
        private fennoVex.drawPicture.drawPicture pictureBoard;
        /// <summary>
        /// One grid per system, indexed by system number. It is static so that resetBlockNode and
        /// the static getters reach it without an instance, and constructing a new form replaces it
        /// for every caller.
        /// </summary>
        private static List<BlockNode[,]> blockNodeTable;
        /// <summary>
        /// One LineInfo grid per system, with the same row and column counts as that system's block
        /// grid. It is rebuilt with all cells null each time a form is constructed.
        /// </summary>
        public static List<LineInfo[,]> lineNodeTableList; 
        /// <summary>
        /// Number of systems captured at construction. Every per-system loop here runs to this
        /// count rather than to the current size of the grid list.
        /// </summary>
        private int projectNumber;
        /// <summary>
        /// Vector shapes cached by system index. The DXF label helpers index this dictionary
        /// directly, so an entry must exist before a system is drawn, which is why
        /// drawAircondUnitDXF calls getVectShapesOf first.
        /// </summary>
        private Dictionary<int, vectShapes_heatrecovery> vectShapesList = new Dictionary<int, vectShapes_heatrecovery>();
        /// <summary>
        /// One embedded board form per system. It is created on first need, by either
        /// attachPipeBoard or getVectShapesOf, and reused when that system is selected again.
        /// </summary>
        private Dictionary<int, HeatRecoveryForm> pipeBoardDict = new Dictionary<int, HeatRecoveryForm>();
        /// <summary>
        /// Starts at 0, matching the first radio button, which is checked when the buttons are
        /// created.
        /// </summary>
        private int SelectedProjectID = 0;
        /// <summary>
        /// Cleared by the constructor and set by resetBlockNode whenever a cell of the shared grids
        /// is replaced.
        /// </summary>
        private static bool blockNodeChangedFlag;
        /// <summary>
        /// Holds one entry per system index. Each entry is false until button1_Click stores the
        /// board's verification result for that system.
        /// </summary>
        private Dictionary<int, bool> SYSTEM_CHECKED = new Dictionary<int, bool>();
        /// <summary>
        /// Length items returned by the check dialog, keyed by system index. A later check of the
        /// same system replaces the earlier list.
        /// </summary>
        private Dictionary<int, List<SystemCheck_Lowtemp.LengthItem>>
            LENGTH_INFO_ALL = new Dictionary<int, List<SystemCheck_Lowtemp.LengthItem>>();

       
        /// <summary>
        /// Position i holds system i's model-to-count dictionary. This list is filled together with
        /// the outdoor list below, and only once.
        /// </summary>
        private List<Dictionary<string, int>> INDOOR_MODEL_TO_COUNT_LIST = new List<Dictionary<string, int>>();
        private List<Dictionary<string, int>> OUTDOOR_MODEL_TO_COUNT_LIST = new List<Dictionary<string, int>>();
        private Dictionary<string, int> ALL_INDOOR_DICT = new Dictionary<string, int>();
        private Dictionary<string, int> ALL_OUTDOOR_DICT = new Dictionary<string, int>();
        /// <summary>
        /// Counts per branch name and per model converter name, summed over all systems. Both
        /// dictionaries are built together, on first request, by SearchTheBlockTable.
        /// </summary>
        private Dictionary<string,int> BranchListAndCount = new Dictionary<string,int>();
        private Dictionary<string,int> ModelConverterListAndCount = new Dictionary<string,int>();

        /// <summary>
        /// DXF layout units. A cell is 3 * indoorWidth / 2 = 3 units wide and indoorHeigth = 2
        /// units tall. Because these fields are ints, expressions like indoorWidth / 2 use integer
        /// division and yield exactly 1.
        /// </summary>
        private int indoorWidth = 2;
        private int indoorHeigth = 2;
        private int lineWidth = 5;
        private double textHeigth = 0.15;

        /// <summary>
        /// Taken from the most recent check dialog, whichever system it was run for.
        /// </summary>
        private double Correction_Capacity;

        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public HeatRecoveryPipeForm(List<BlockNode[,]> bNodeTable)
        {
            // From here on the system count is fixed for this form, even though resetBlockNode can
            // still swap individual cells.
            projectNumber = bNodeTable.Count;
            blockNodeChangedFlag = false;
            blockNodeTable = bNodeTable;

            // Both calls size their tables from blockNodeTable, so the grids must be stored first.
            intiPipeNodeList();
            initSystemChecked();

            // The designer controls must exist before attachPipeBoard fills panel2 and
            // showOutdoorPannel fills flowLayoutPanel1.
            InitializeComponent();
            attachPipeBoard(0);
            showOutdoorPannel();

            // Any other language value leaves the designer's texts in place.
            switch (Init.selectlangle)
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
        /// Sets the Text of each control in panel1 whose Name matches a key in the "lowtemp"
        /// section for the given language. Only direct children of panel1 are visited, so the radio
        /// buttons inside flowLayoutPanel1 keep their system names. The section is read again for
        /// every control and once more on each match.
        /// </summary>
        private void getxml(string name)
        {
            foreach (Control ctrl in panel1.Controls)
            {
                foreach (string key in XmlOperator.ReadXML(name, "lowtemp").Keys)
                {
                    if (key == ctrl.Name)
                    {
                        ctrl.Text = XmlOperator.ReadXML(name, "lowtemp")[ctrl.Name];
                    }
                }
            }
        }

        /// <summary>
        /// Clearing the previous list empties it for anyone still holding that reference. A new
        /// list then replaces it, with one all-null grid per system sized like that system's block
        /// grid.
        /// </summary>
        private void intiPipeNodeList()
        {
            if (lineNodeTableList != null)
            {
                lineNodeTableList.Clear();
            }
            lineNodeTableList = new List<LineInfo[,]>(projectNumber);
            for (int i = 0; i < projectNumber; i++)
            {
                BlockNode[,] bNodeTable = blockNodeTable[i];
                LineInfo[,] lNodeTable = new LineInfo[bNodeTable.GetLength(0), bNodeTable.GetLength(1)];
                lineNodeTableList.Add(lNodeTable);
            }
        }

        /// <summary>
        /// Collects the non-null cells of one system's line grid row by row, left to right within
        /// each row, and echoes each one to the console.
        /// </summary>
        public List<LineInfo> getSingleProjectPipeList(int projectId)
        {
            LineInfo[,] lineNodeTable = lineNodeTableList[projectId];
            List<LineInfo> pipeNodeList = new List<LineInfo>();
            for (int i = 0; i < lineNodeTable.GetLength(0); i++)
            {
                for (int j = 0; j < lineNodeTable.GetLength(1); j++)
                {
                    LineInfo pipeNode = lineNodeTable[i, j];
                    if (pipeNode != null)
                    {
                        pipeNodeList.Add(pipeNode);
                        Console.WriteLine("Line:{0}",pipeNode.ToString());
                    }
                }
            }
            return pipeNodeList;
        }

        /// <summary>
        /// Builds one list per system, in index order, by calling getSingleProjectPipeList for each
        /// system index.
        /// </summary>
        public List<List<LineInfo>> getAllPipeLine(int projectId)
        {
            List<List<LineInfo>> pipeLineList = new List<List<LineInfo>>();
            for (int i = 0; i < projectNumber; i++)
            {
                List<LineInfo> pipeNodeList = getSingleProjectPipeList(i);
                pipeLineList.Add(pipeNodeList);
            }
            return pipeLineList;
        }

        /// <summary>
        /// Returns the text after the first '-', so "K-123" gives "123". With no '-', IndexOf
        /// returns -1, the start becomes 0, and the whole name comes back unchanged.
        /// </summary>
        public string getIndoorModel(string indoorName)
        {
            string indoorModel = indoorName.Substring(indoorName.IndexOf('-') + 1, indoorName.Length - indoorName.IndexOf('-') - 1);
            return indoorModel;
        }

        /// <summary>
        /// Scans every system's grid row by row and keeps the Indoor cells. Every cell is
        /// dereferenced here, so no grid cell may be null.
        /// </summary>
        public List<BlockNode> getAllIndoorList()
        {
            List<BlockNode> indoorlist = new List<BlockNode>();
            for (int i = 0; i < projectNumber; i++)
            {
                BlockNode[,] bNodeTable = blockNodeTable[i];
                for (int row = 0; row < bNodeTable.GetLength(0); row++)
                {
                    for (int col = 0; col < bNodeTable.GetLength(1); col++)
                    {
                        BlockNode bNode = bNodeTable[row, col];
                        if (bNode.type == NodeType.Indoor)
                        {
                            indoorlist.Add(bNode);
                        }
                    }
                }
            }
            return indoorlist;
        }

        /// <summary>
        /// Only the outdoor list is tested, because both lists are filled in the same pass. For
        /// each system not yet shown, getVectShapesOf builds a board first, so the first call can
        /// be slow.
        /// </summary>
        private void initIndoorAndOutdoorModelCountList()
        {
            // Filled only once, when empty. List positions follow system order, and every system
            // is included.
            if (OUTDOOR_MODEL_TO_COUNT_LIST.Count == 0)
            {
                for (int projectID = 0; projectID < projectNumber; projectID++)
                {
                    vectShapes_heatrecovery shapes = getVectShapesOf(projectID);
                    Dictionary<string, int> indoorTypeToCount = shapes.getPictureBoard().GetIndoorModelToTypeDict();
                    Dictionary<string, int> outdoorTypeToCount = shapes.getPictureBoard().GetOutdoorModelToTypeDict();
                    INDOOR_MODEL_TO_COUNT_LIST.Add(indoorTypeToCount);
                    OUTDOOR_MODEL_TO_COUNT_LIST.Add(outdoorTypeToCount);
                }
            }
        }

        /// <summary>
        /// Returns the cached shapes for a system, filling the cache on a miss. A miss reuses the
        /// system's board from pipeBoardDict, or creates and stores one if it is absent or null,
        /// and then caches that board's shapes. attachPipeBoard later replaces the entry if the
        /// board hands back a different shapes object.
        /// </summary>
        private vectShapes_heatrecovery getVectShapesOf(int projectID)
        {
            if (!vectShapesList.ContainsKey(projectID))
            {
                HeatRecoveryForm heatRecoveryForm;
                if (!pipeBoardDict.TryGetValue(projectID, out heatRecoveryForm) || heatRecoveryForm == null)
                {
                    heatRecoveryForm = new HeatRecoveryForm(blockNodeTable[projectID], Init.PictureType.HeatRecoveryPipe, projectID);
                    pipeBoardDict[projectID] = heatRecoveryForm;
                }
                vectShapesList.Add(projectID, heatRecoveryForm.getVectShapes());
            }
            return vectShapesList[projectID];
        }

        /// <summary>
        /// Adds to the count already stored for the model, or inserts the model with this count.
        /// For example, "A" at 2 plus 3 becomes 5.
        /// </summary>
        private void addToIndoorTypeToCountDict(string indoorModel, int indoorCount, Dictionary<string, int> indoorDict)
        {
            if (!indoorDict.ContainsKey(indoorModel))
            {
                indoorDict.Add(indoorModel, indoorCount);
            }
            else
            {
                int oriCount = indoorDict[indoorModel];
                indoorDict[indoorModel] = indoorCount + oriCount;
            }
        }

        /// <summary>
        /// Same merge rule as the indoor version. A missing model is inserted with the given count,
        /// and an existing one has the count added.
        /// </summary>
        private void addToOutdoorTypeToCountDict(string outdoorModel, int outdoorCount, Dictionary<string, int> outdoorDict)
        {
            if (!outdoorDict.ContainsKey(outdoorModel))
            {
                outdoorDict.Add(outdoorModel, outdoorCount);
            }
            else
            {
                int oriCount = outdoorDict[outdoorModel];
                outdoorDict[outdoorModel] = oriCount + outdoorCount;
            }
        }

        /// <summary>
        /// Sums each indoor model's counts over all systems. For example, system 0 {A:2} and system
        /// 1 {A:1, B:4} give {A:3, B:4}. The result is a new dictionary on every call, so changes
        /// to it do not reach the cached per-system list.
        /// </summary>
        public Dictionary<string, int> getAllIndoorModelToTypeDict()
        {
            List<Dictionary<string, int>> outdoorToCountList = getIndoorModelToCountList();
            Dictionary<string, int> allIndoorDict = new Dictionary<string, int>();
            for (int index = 0; index < outdoorToCountList.Count; index++)
            {
                foreach(string outdoorModel in outdoorToCountList[index].Keys)
                {
                    addToIndoorTypeToCountDict(outdoorModel, outdoorToCountList[index][outdoorModel], allIndoorDict);
                }
            }
            return allIndoorDict;
        }

        /// <summary>
        /// Same summation for outdoor models, passed through showDict before it is returned.
        /// </summary>
        public Dictionary<string, int> getAllOutdoorModelToTypeDict()
        {
            List<Dictionary<string, int>> outdoorToCountList = getOutdoorModelToCountList();
            Dictionary<string, int> allOutdoorDict = new Dictionary<string, int>();

            for (int index = 0; index < outdoorToCountList.Count; index++)
            {
                foreach (string outdoorModel in outdoorToCountList[index].Keys)
                {
                    addToOutdoorTypeToCountDict(outdoorModel, outdoorToCountList[index][outdoorModel], allOutdoorDict);
                }
            }
            showDict(allOutdoorDict);
            return allOutdoorDict;
        }

        /// <summary>
        /// The first call of either getter builds both per-system lists; later calls return the
        /// same cached list.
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
            foreach(string model in dict.Keys)
            {
            }
        }

        /// <summary>
        /// Adds one unchecked entry per grid. The keys match the indexes the radio buttons carry in
        /// their Tag.
        /// </summary>
        private void initSystemChecked()
        {
            for (int i = 0; i < blockNodeTable.Count; i++)
            {
                SYSTEM_CHECKED.Add(i, false);
            }
        }

        /// <summary>
        /// Lists system indexes whose stored result is false, both those never checked and those
        /// whose last check did not verify.
        /// </summary>
        public List<int> getUncheckedFormList()
        {
            List<int> uncheckedFormList = new List<int>();
            foreach (int formID in SYSTEM_CHECKED.Keys)
            {
                bool isChecked = SYSTEM_CHECKED[formID];
                if (!isChecked)
                {
                    uncheckedFormList.Add(formID);
                }
            }
            return uncheckedFormList;
        }

        /// <summary>
        /// Returns the field itself rather than a copy, so callers see later checks and anything
        /// they change alters this form's data.
        /// </summary>
        public Dictionary<int, List<SystemCheck_Lowtemp.LengthItem>> getLengthInfoOfAllSystems()
        {
            return LENGTH_INFO_ALL;
        }

        /// <summary>
        /// Remove-then-add leaves exactly one entry per system, holding the most recent list.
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
        /// Adds one radio button per system. Its Tag is the system index and its text is the name
        /// of cell [0,0], which the DXF export treats as the outdoor unit. The first button is
        /// checked before the handler is attached, so that check does not reattach the board the
        /// constructor has already shown.
        /// </summary>
        private void showOutdoorPannel()
        {
            for (int i = 0; i < projectNumber; i++)
            {
                RadioButton radioButton = new RadioButton();
                radioButton.Width = 200;
                radioButton.Tag = i;
                radioButton.Text = blockNodeTable[i][0,0].getNodeName();
                if (i == 0 && !radioButton.Checked)
                {
                    radioButton.Checked = true;
                }
                radioButton.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
                radioButton.Show();
                flowLayoutPanel1.Controls.Add(radioButton);
            }
        }

        /// <summary>
        /// Takes the system index from the sender's Tag, makes it the selected system and embeds
        /// its board, showing a wait cursor while it does so.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            RadioButton selectedRadioButton = (RadioButton)sender;
            int projectID = (int)selectedRadioButton.Tag;
            SelectedProjectID = projectID;
            string outdoorName = blockNodeTable[projectID][0, 0].getNodeName();
            attachPipeBoard(projectID);
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Counts how often each key occurs. A new key starts at 1, and an existing key is removed
        /// and added back one higher.
        /// </summary>
        private void addToDict(Dictionary<string, int> dict, string key)
        {
            if (!dict.ContainsKey(key))
            {
                dict.Add(key, 1);
            }
            else
            {
                int count = dict[key];
                dict.Remove(key);
                dict.Add(key, count+1);
            }
        }

        /// <summary>
        /// Counts the Branch and Model cells of one system by node name. Every cell is
        /// dereferenced, so grid cells must not be null.
        /// </summary>
        private void SearchTheBlockTable(int projectID)
        {
            // These locals refer to the same dictionaries as the fields, so the counts land in the
            // fields directly.
            Dictionary<string, int> branch2Num = this.BranchListAndCount;
            Dictionary<string, int> mcn2Num = this.ModelConverterListAndCount;
            int rows = blockNodeTable[projectID].GetLength(0);
            int cols = blockNodeTable[projectID].GetLength(1);
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    BlockNode bNode = blockNodeTable[projectID][row, col];

                    if (bNode.type == NodeType.Branch)
                    {
                        string branchName = bNode.getNodeName();
                        addToDict(branch2Num, branchName);
                    }
                    else if (bNode.type == NodeType.Model)
                    {
                        string mcnName = bNode.getNodeName();
                        addToDict(mcn2Num, mcnName);    
                    }
                }
            }
            // The counts are added into the fields, so they sum over every system searched.
            this.BranchListAndCount = branch2Num;
            this.ModelConverterListAndCount = mcn2Num;
        }

        /// <summary>
        /// Builds both count dictionaries when this one is null or empty. Both are reset first so
        /// the rescan of all systems does not add onto older counts. For example, two systems that
        /// each hold one branch named "X" give X:2. If no grid has a branch, the result stays empty
        /// and every call rescans.
        /// </summary>
        public Dictionary<string, int> getBranchPipeListandCount()
        {
            if (BranchListAndCount == null || BranchListAndCount.Count == 0)
            {
                BranchListAndCount = new Dictionary<string, int>();
                ModelConverterListAndCount = new Dictionary<string, int>();
                for (int i = 0; i < projectNumber; i++)
                {
                    SearchTheBlockTable(i);
                }
            }
            return BranchListAndCount;
        }

        /// <summary>
        /// Mirrors getBranchPipeListandCount, but tests the converter dictionary. Either getter
        /// rebuilds both dictionaries together.
        /// </summary>
        public Dictionary<string, int> getModelConverterListandCount()
        {
            if (ModelConverterListAndCount == null || ModelConverterListAndCount.Count == 0)
            {
                BranchListAndCount = new Dictionary<string, int>();
                ModelConverterListAndCount = new Dictionary<string, int>();
                for (int i = 0; i < projectNumber; i++)
                {
                    SearchTheBlockTable(i);
                }
            }
            return ModelConverterListAndCount;
        }

        /// <summary>
        /// Replaces one cell of a system's grid in the shared table. The index and position must
        /// lie inside the grid, or indexing throws.
        /// </summary>
        public static void resetBlockNode(Position pos, BlockNode bNode, int proejctID)
        {
            blockNodeChangedFlag = true;
            blockNodeTable[proejctID][pos.row, pos.col] = bNode;
        }

        /// <summary>
        /// Returns the live grid, so writes to it change what every later scan, check and export
        /// sees.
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
        /// Embeds a system's board in panel2, reusing the cached form when present, and makes that
        /// board the target of pictureBoard.
        /// </summary>
        private void attachPipeBoard(int projectID)
        {
            HeatRecoveryForm lowTempForm = null;
            if (pipeBoardDict.ContainsKey(projectID))
            {
                lowTempForm = pipeBoardDict[projectID];
            }

            // A null entry, or no entry at all, leads to a new board for this system's grid.
            if (lowTempForm == null)
            {
                lowTempForm = new HeatRecoveryForm(blockNodeTable[projectID], Init.PictureType.HeatRecoveryPipe, projectID);
                if (!pipeBoardDict.ContainsKey(projectID))
                {
                    pipeBoardDict.Add(projectID, lowTempForm);
                }
            }

            // Keeps the shapes cache in step with the board. The casts to object make the test a
            // reference comparison, so the entry is replaced only when the board hands back a
            // different shapes object.
            if (!vectShapesList.ContainsKey(projectID))
            {
                vectShapesList.Add(projectID, lowTempForm.getVectShapes());
            }
            else
            {
                vectShapes_heatrecovery oldList = vectShapesList[projectID];
                if ((object)lowTempForm.getVectShapes() != (object)oldList)
                {
                    vectShapesList.Remove(projectID);
                    vectShapesList.Add(projectID, lowTempForm.getVectShapes());
                }
            }

            // From here on every pictureBoard-based method works on this system.
            pictureBoard = lowTempForm.getPictureBoard();
            // Removes the previous board from view only. Its form stays in pipeBoardDict for
            // reuse.
            panel2.Controls.Clear();
            // A form has to stop being top-level before WinForms lets it be added to another
            // control's Controls collection.
            lowTempForm.TopLevel = false;
            panel2.Controls.Add(lowTempForm);
            lowTempForm.Show();
        }

        /// <summary>
        /// Writes one JPG per system, including systems never shown.
        /// </summary>
        public void saveAllPipeImages(string path)
        {
            for (int i = 0; i < projectNumber; i++)
            {
                savePipeImages(path, i);
            }
        }

        private void savePipeImages(string path, int projectID)
        {
            // A system never shown gets its shapes created first.
            vectShapes_heatrecovery shapes = getVectShapesOf(projectID);
            if (shapes != null)
            {
                // The file is named by system index under the given folder, so system 2 with path
                // "out" is saved as "out\pipe2.jpg". The grid's row and column counts are passed
                // along as well.
                shapes.Saver(path + "\\pipe" + projectID + ".jpg", blockNodeTable[projectID].GetLength(0), blockNodeTable[projectID].GetLength(1), Init.PictureType.HeatRecoveryPipe);
            }
        }

        /// <summary>
        /// Reads from the shown board only. It is separate from getBranchPipeListandCount, which
        /// counts branch cells over all grids.
        /// </summary>
        public Dictionary<string, int> getBranchPipeListcount()
        {
            return pictureBoard.getBranchPipeDict();
        }

        /// <summary>
        /// Grids of different sizes are never the same. For equal sizes, a cell counts as changed
        /// only when both its capacity and its name differ; that case shows a message naming the
        /// position and returns false.
        /// </summary>
        private bool isBlockNodeTableSame(BlockNode[,] oldBlockNodeTable, BlockNode[,] newBlockNodeTable)
        {
            int oldRows = oldBlockNodeTable.GetLength(0);
            int oldCols = oldBlockNodeTable.GetLength(1);
            int newRows = newBlockNodeTable.GetLength(0);
            int newCols = newBlockNodeTable.GetLength(1);
            if (oldRows == newRows && oldCols == newCols)
            {
                for (int row = 0; row < oldRows; row++)
                {
                    for (int col = 0; col < oldCols; col++)
                    {
                        BlockNode oldBNode = oldBlockNodeTable[row, col];
                        BlockNode newBNode = newBlockNodeTable[row, col];
                        if (oldBNode.capacity != newBNode.capacity && oldBNode.getNodeName() != newBNode.getNodeName())
                        {
                            String output = String.Format("Position[{0},{1}]'s Capacity changed from {2} to {3}", row, col, oldBNode.capacity, newBNode.capacity);
                            MessageBox.Show(output);
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the grid, rebuilds the system's shapes from it, and redraws the current
        /// pictureBoard. The system's shapes must already be cached, and pictureBoard should belong
        /// to projectID, which holds for the selected system because attachPipeBoard sets both.
        /// </summary>
        private void reDraw(BlockNode[,] newBlockNodeTable, bool verify, int projectID)
        {
            blockNodeTable[projectID] = newBlockNodeTable;
            vectShapesList[projectID].initIndoorAndOutdoor(newBlockNodeTable);
            pictureBoard.reDraw(newBlockNodeTable, verify);
        }

        /// <summary>
        /// Looks up the model's rated value in the first row of the first table returned for query
        /// 4. No table or no row gives 0. The cell text goes through int.Parse, so text such as
        /// "12.5" throws.
        /// </summary>
        private int getOutdoorCapacity(string model)
        {
            DataSet set = database.getStaticAccess(mainHome.con, 4, model);
            int realCapacity=0;
            if (set.Tables.Count > 0)
            {
                DataTable table = set.Tables[0];
                if (table.Rows.Count > 0)
                {
                    realCapacity = int.Parse(table.Rows[0]["额定制冷量"].ToString());
                }
            }
            return realCapacity;
        }

        /// <summary>
        /// Checks the selected system: redraws with verification, works out the outdoor model and a
        /// coefficient, shows the check dialog, and then stores the dialog's length items and the
        /// board's verification result.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            reDraw(blockNodeTable[SelectedProjectID], true, SelectedProjectID);
            string outdoorName = blockNodeTable[SelectedProjectID][0, 0].getNodeName();
            // Outdoor model is the text after the first "-" in the name of cell [0,0].
            string outdoorModel = outdoorName.Substring(outdoorName.IndexOf("-") + 1, outdoorName.Length - outdoorName.IndexOf("-") - 1);
            double coff = 1;
            // The tree node at the same index as the system carries an optional percentage. For "A
            // 85%", the second space-separated token gives "85" and coff becomes 0.85. Text with a
            // '%' but no space before it fails at index [1], and text without '%' keeps coff at 1.
            string treeOutIndex = Schema.gettreeout().Nodes[SelectedProjectID].Text;
            if (treeOutIndex.Contains("%"))
            {
                string coffStr = treeOutIndex.Split(' ')[1].Split('%')[0];
                coff = double.Parse(coffStr) / 100;
            }

            // The board is redrawn with verification immediately before its length and coolant
            // info is read into the check dialog.
            reDraw(blockNodeTable[SelectedProjectID], true, SelectedProjectID);
            SystemCheck_Lowtemp sysCheck = new SystemCheck_Lowtemp(SelectedProjectID, pictureBoard.GetLengthInfo(), pictureBoard.GetCoolanInfo(), Init.PictureType.HeatRecoveryPipe, outdoorModel, getOutdoorCapacity(outdoorModel), coff);
            // Correction capacity is read when the dialog is built, before it is shown.
            Correction_Capacity = sysCheck.getCorrectionCapacity();
            // ShowDialog blocks until the user closes the dialog, so the length items read next
            // reflect the user's edits.
            sysCheck.ShowDialog();

            List<SystemCheck_Lowtemp.LengthItem> lengthInfo = sysCheck.getLengthInfo();
            addToAllSystemsLengthInfo(SelectedProjectID, lengthInfo);
            // Every index from 0 to the system count was added by initSystemChecked, so this
            // branch runs for any selected system. Remove-then-add stores the new result.
            if (SYSTEM_CHECKED.ContainsKey(SelectedProjectID))
            {
                SYSTEM_CHECKED.Remove(SelectedProjectID);
                bool checkResult = pictureBoard.isThisFormVerified();
                SYSTEM_CHECKED.Add(SelectedProjectID, checkResult);
                Console.WriteLine("Check System:{0},Result:{1}", SelectedProjectID, checkResult);
            }
            this.Cursor = Cursors.Arrow;
        }

        public double getCorrectionCapcity()
        {
            return Correction_Capacity;
        }

        /// <summary>
        /// Answers for the board last attached, not for any particular system index.
        /// </summary>
        public bool isThisFormVerified()
        {
            return pictureBoard.isThisFormVerified();
        }

        public double getTotalCoolantSupplement()
        {
            return pictureBoard.getTotalCoolantSupplement();
        }

        public Dictionary<string, Dictionary<string, double>> getPipeDict()
        {
            return pictureBoard.getPipeDict();
        }

        /// <summary>
        /// Indoor cells of one system, in row-major order. Every cell must be non-null.
        /// </summary>
        public List<BlockNode> getIndoorList(int projectID)
        {
            BlockNode[,] bNodeTable = blockNodeTable[projectID];
            int rows = bNodeTable.GetLength(0);
            int cols = bNodeTable.GetLength(1);
            List<BlockNode> indoorlist = new List<BlockNode>();
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    BlockNode bNode = bNodeTable[row, col];
                    if (bNode.type == NodeType.Indoor)
                    {
                        indoorlist.Add(bNode);
                    }
                }
            }
            return indoorlist;
        }

        
        /// <summary>
        /// Writes one DXF file per system into the folder.
        /// </summary>
        public void drawAllUnitDXF(string path)
        {
            for (int i = 0; i < projectNumber; i++)
            {
                drawAircondUnitDXF(path, i);
            }
        }

        /// <summary>
        /// Lays the grid out on a plane, one cell after another, and hands each cell to drawBlock.
        /// </summary>
        private void drawAircondUnitDXF(string path, int projectID)
        {
            DXFGraphAPI graphAPI = new DXFGraphAPI();
            // Makes sure this system's shapes are cached, since the label helpers index
            // vectShapesList directly.
            getVectShapesOf(projectID);
            BlockNode[,] bNodeTable = blockNodeTable[projectID];
            BlockNode outdoorNode = bNodeTable[0, 0];
            List<BlockNode> indoorlist = getIndoorList(projectID);
            int rows = bNodeTable.GetLength(0);
            int cols = bNodeTable.GetLength(1);
            string outdoorName = outdoorNode.getNodeName();
            string outdoorModel = getNodeModel(outdoorName);
            // A combination containing "+" shifts every column after the first right by
            // indoorWidth (2 units), making room beside the outdoor block.
            string combineStr = getOutdoorCombination(outdoorModel);
            int extendWidth = 0;
            if (combineStr.Contains("+"))
            {
                extendWidth = indoorWidth;
            }
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    // Column c starts at x = 3c and row r at y = -2r, so rows run downward. Row 0,
                    // column 0 gives s(0,0) and e(3,-2); row 1, column 2 gives s(6,-2) and e(9,0),
                    // or s(8,-2) and e(11,0) with the shift.
                    PointF s = new PointF(3 * col * indoorWidth/2, -row * indoorHeigth);
                    PointF e = new PointF(s.X + 3*indoorWidth/2, -s.Y - indoorHeigth);
                    if (col > 0)
                    {
                        s.X += extendWidth;
                        e.X += extendWidth;
                    }
                    drawBlock(graphAPI, bNodeTable[row, col], s, e, projectID);
                }
            }

            // The file name is a timestamp followed by "Project_" and the system index, joined to
            // the path with "//".
            DateTime time = DateTime.Now;
            string filename = time.ToString("yyyyMMddhhmmss");
            graphAPI.SaveDXFfile(path + "//" + filename + "Project_" + projectID + ".dxf");
        }

        /// <summary>
        /// Returns the text after the first "-", or the whole name when it has none. For example,
        /// "A-B-C" gives "B-C".
        /// </summary>
        public static string getNodeModel(string name)
        {
            String model = name;
            if (name.Contains("-"))
            {
                model = name.Substring(name.IndexOf("-") + 1, name.Length - name.IndexOf("-") - 1);
            }
            return model;
        }

        /// <summary>
        /// A model whose text contains "72", "96" or "120" anywhere is returned as is, without a
        /// query. Any other model is replaced by the value its first result row holds in the
        /// combination column.
        /// </summary>
        public string getOutdoorCombination(string model)
        {
            string com = model;
            if (model.Contains("72") || model.Contains("96") || model.Contains("120"))
            {
                return com;
            }
            DataSet set = database.getStaticAccess(heat.con, 4, model);
            if (set.Tables.Count > 0)
            {
                DataTable table = set.Tables[0];
                // A model without a row stays as it is; the column must hold a string, or the
                // cast throws.
                if (table.Rows.Count > 0)
                {
                    com = (String)table.Rows[0]["组合方式"];
                }
            }
            return com;
        }

        /// <summary>
        /// Chooses the drawing helper from the cell's node type. A type not listed here draws
        /// nothing.
        /// </summary>
        private void drawBlock(DXFGraphAPI graphAPI, BlockNode bNode, PointF s, PointF e, int projectID)
        {
            NodeType type = bNode.type;
            if (type == NodeType.Outdoor)
            {
                drawOutdoorBlock(graphAPI, bNode, s, e);
            }
            else if (type == NodeType.Line)
            {
                drawVerticalLineBlock(graphAPI, bNode, s, e);
            }
            else if (type == NodeType.LeftDownCorner)
            {
                drawDownCornerLine(graphAPI, bNode, s, e);
            }
            else if (type == NodeType.Branch)
            {
                drawBranchBlock(graphAPI, bNode, s, e, projectID);
            }
            else if (type == NodeType.Indoor)
            {
                drawIndoorBlock(graphAPI, bNode, s, e, projectID);
            }
            else if (type == NodeType.Model)
            {
                drawModeSwitcherBlock(graphAPI, bNode, s, e, projectID);
            }
            else if (type == NodeType.VLineGroup)
            {
                drawVerticalLineGroup(graphAPI, bNode, s, e, projectID);
            }
            else if (type == NodeType.CornerGroup)
            {
                drawCornerGroup(graphAPI, bNode, s, e, projectID);
            }
        }

        /// <summary>
        /// Draws the vertical pipes that pass through a cell below a model converter. The scan
        /// stops at the first child on this cell's row, or at the first child below it, and fistRow
        /// keeps that child's key. If no child sits on this row, straight verticals are drawn from
        /// index fistRow on. Otherwise, the fistRow pipe turns right at mid-height, and the later
        /// pipes run straight through.
        /// </summary>
        private void drawCornerGroup(DXFGraphAPI graphAPI, BlockNode bNode, PointF start, PointF e, int projectID)
        {
            Position pos = bNode.pos;
            BlockNode mcnNode = bNode.father;
            Dictionary<int, Position> childrenPosDict = mcnNode.childrenForModelConverter;
            int branches = childrenPosDict.Count;
            // With 3 children the spacing is (2 / 2f) / 4 = 0.25, so pipe i sits at start.X + 3 -
            // 0.25i.
            float deltaSpace = (indoorHeigth / 2f) / (branches + 1);
            Console.WriteLine("[{0}] Pos[{1},{2}]'s father's children number is {3}", this.GetType().ToString(), pos.row, pos.col, branches);

            int myRow = pos.row;
            int fistRow = -1;
            bool myRowExist = false;
            foreach (int childRow in childrenPosDict.Keys)
            {
                Position cPos = childrenPosDict[childRow];
                fistRow = childRow;
                if (myRow == cPos.row)
                {
                    myRowExist = true;
                    break;
                }
                else if (cPos.row > myRow)
                {
                    break;
                }
            }
            if (!myRowExist)
            {
                for (int i = fistRow; i < branches; i++)
                {
                    PointF p1 = new PointF(start.X + (indoorHeigth * 3 / 2) - i * deltaSpace, start.Y + indoorHeigth);
                    PointF p2 = new PointF(p1.X, p1.Y - indoorHeigth);
                    graphAPI.drawLine(p1.X, p1.Y, p2.X, p2.Y);
                }
            }
            else
            {
                // Example: with 3 children and fistRow 1, the pipe runs from (start.X + 2.75,
                // start.Y + 2) down to start.Y + 1, then right to start.X + 3. The i = 2 pipe then
                // runs straight at start.X + 2.5.
                PointF v1 = new PointF(start.X + (indoorWidth * 3 / 2) - fistRow * deltaSpace, start.Y + indoorHeigth);
                PointF v2 = new PointF(v1.X, v1.Y - indoorHeigth / 2);
                PointF v3 = new PointF(start.X + indoorHeigth * 3 / 2, v2.Y);
                List<PointF> tmpPointList = new List<PointF>();
                tmpPointList.Add(v1);
                tmpPointList.Add(v2);
                tmpPointList.Add(v3);
                drawLineList(graphAPI, tmpPointList);
                for (int i = fistRow + 1; i < branches; i++)
                {
                    PointF p1 = new PointF(start.X + (indoorHeigth * 3 / 2) - i * deltaSpace, start.Y + indoorHeigth);
                    PointF p2 = new PointF(p1.X, p1.Y - indoorHeigth);
                    graphAPI.drawLine(p1.X, p1.Y, p2.X, p2.Y);
                }
            }
        }

        /// <summary>
        /// Continues a branch's pipes downward through this cell, choosing the count from the
        /// father's name. "NCHS1B(U)" draws one full-height line at start.X + 2, the 2B, 4B and 8B
        /// names draw 2, 4 or 8 outlets, and any other name draws nothing.
        /// </summary>
        private void drawVerticalLineGroup(DXFGraphAPI graphAPI, BlockNode bNode, PointF start, PointF e, int projectID)
        {
            Position pos = bNode.pos;

            Console.WriteLine("[drawVerticalLineGroup]Pos:{0},{1}", pos.row, pos.col);
            BlockNode branchNode = bNode.father;
            String branchName = branchNode.getNodeName();
            Console.WriteLine("[{0}]drawVerticalLineGroup,Pos[{1},{2}]'s father is {3}", this.GetType().ToString(), pos.row, pos.col, branchName);
            int branches = 0;
            if (branchName == "NCHS1B(U)")
            {
                drawVerticalLine(new PointF(start.X + indoorWidth, start.Y), indoorHeigth, graphAPI);
            }
            else if (branchName == "NCHS2B(U)")
            {
                branches = 2;
                drawVLineGroup(start, branches, graphAPI);
            }
            else if (branchName == "NCHS4B(U)")
            {
                branches = 4;
                drawVLineGroup(start, branches, graphAPI);
            }
            else if (branchName == "NCHS8B(U)")
            {
                branches = 8;
                drawVLineGroup(start, branches, graphAPI);
            }
        }

        /// <summary>
        /// Draws branches - 1 full-height lines spaced by (2 / 2f) / (branches + 1). For 4 branches
        /// the spacing is 0.2, giving lines at start.X + 2.8, 2.6 and 2.4, each running from
        /// start.Y down to start.Y - 2.
        /// </summary>
        private void drawVLineGroup(PointF start, int branches, DXFGraphAPI graphAPI)
        {
            float deltaSpace = (indoorHeigth / 2f) / (branches + 1);
            for (int i = 0; i < branches - 1; i++)
            {
                PointF v1 = new PointF(start.X + (indoorWidth * 3 / 2) - (i + 1) * deltaSpace, start.Y);
                PointF v2 = new PointF(v1.X, v1.Y - indoorHeigth);
                graphAPI.drawLine(v1.X, v1.Y, v2.X, v2.Y);
            }
        }

        /// <summary>
        /// Draws a line from s straight down by the given length.
        /// </summary>
        private void drawVerticalLine(PointF s, float length, DXFGraphAPI graphAPI)
        {
            PointF p1 = new PointF(s.X, s.Y - length);
            graphAPI.drawLine(s.X, s.Y, p1.X, p1.Y);
        }

        /// <summary>
        /// Chooses the converter drawing by the node's name, passing along the number of children
        /// as the branch count. An unlisted name draws nothing.
        /// </summary>
        private void drawModeSwitcherBlock(DXFGraphAPI graphAPI, BlockNode bNode, PointF s, PointF e, int projectID)
        {
            String name = bNode.getNodeName();
            int branches = bNode.childrenForModelConverter.Count;
            if (name == "NCHS1B(U)")
            {
                drawModeSwitcher_1B(graphAPI, bNode, s, branches, projectID);
            }
            else if (name == "NCHS2B(U)")
            {
                drawModeSwitcher_2B(graphAPI, bNode, s, branches, projectID);
            }
            if (name == "NCHS4B(U)")
            {
                drawModeSwitcher_4B(graphAPI, bNode, s, branches, projectID);
            }
            if (name == "NCHS8B(U)")
            {
                drawModeSwitcher_8B(graphAPI, bNode, s, branches, projectID);
            }
        }

        /// <summary>
        /// Draws a single-outlet converter. PointF is a struct, so the 0.2 shift applies only to
        /// this call's copy. The box is drawn with arguments (s.X + 1, s.Y + 0.1, 1.2, 1.8) and
        /// labelled with the name. It gets an inlet line from s.X to s.X + 1 and an outlet line
        /// from s.X + 2 to s.X + 4, both at height s.Y + 1.
        /// </summary>
        private void drawModeSwitcher_1B(DXFGraphAPI graphAPI, BlockNode bNode, PointF s, int branches, int projectID)
        {
            Position pos = bNode.pos;
            s.X = s.X - 0.2f;
            graphAPI.drawRectangle(s.X + indoorWidth / 2, s.Y + 0.1, indoorWidth / 2 + 0.2, indoorHeigth - 0.2);
            String name = bNode.getNodeName();
            graphAPI.drawText(name, s.X + indoorWidth / 2, s.Y + indoorHeigth / 2 - 0.1, textHeigth);
            PointF p1 = new PointF(s.X, s.Y + indoorWidth / 2);
            PointF p2 = new PointF(p1.X + indoorWidth / 2, p1.Y);
            graphAPI.drawLine(p1.X, p1.Y, p2.X, p2.Y);
            attachPipeLengthAndDiameter(graphAPI, s, bNode, projectID);
            PointF v1 = new PointF(s.X + indoorWidth, s.Y + indoorWidth / 2);
            PointF v2 = new PointF(v1.X + indoorWidth, v1.Y);
            graphAPI.drawLine(v1.X, v1.Y, v2.X, v2.Y);
        }

        /// <summary>
        /// Draws the linked form only when there is exactly one child and its grid cell's capacity
        /// reaches MAX_CAPACITY. With one child, the dictionary must hold key 0, or the lookup
        /// throws.
        /// </summary>
        private void drawModeSwitcher_2B(DXFGraphAPI graphAPI, BlockNode bNode, PointF s, int branches, int projectID)
        {
            Dictionary<int, Position> posDict = bNode.childrenForModelConverter;
            if(posDict.Count == 1 )
            {
                Position currentPos = posDict[0];
                BlockNode branchNode = blockNodeTable[projectID][currentPos.row, currentPos.col];
                double capacity = branchNode.capacity;
                Console.WriteLine("Node:[{0}]'s capacity:{1}", branchNode.getNodeName(), capacity);
                if ( capacity >= HeatRecoveryPipeLine.MAX_CAPACITY)
                {
                    drawModelConverter_2B(graphAPI, s, bNode, branches, true, projectID);
                }
                else
                {
                    drawModelConverter_2B(graphAPI, s, bNode, branches, false, projectID);
                }
            }
            else
            {
                drawModelConverter_2B(graphAPI, s, bNode, branches, false, projectID);
            }
        }

        /// <summary>
        /// Draws the box, the label and the inlet the same way as the single-outlet form, then the
        /// outlets.
        /// </summary>
        private void drawModelConverter_2B(DXFGraphAPI graphAPI, PointF s, BlockNode bNode, int branches, bool linked, int projectID)
        {
            Position pos = bNode.pos;
            s.X = s.X - 0.2f;
            graphAPI.drawRectangle(s.X + indoorWidth / 2, s.Y + 0.1, indoorWidth / 2 + 0.2, indoorHeigth - 0.2);
            String name = bNode.getNodeName();
            graphAPI.drawText(name, s.X + indoorWidth / 2, s.Y + indoorHeigth / 2 - 0.1, textHeigth);
            PointF tempP1 = new PointF(s.X, s.Y + indoorWidth / 2);
            PointF tempP2 = new PointF(tempP1.X + indoorWidth / 2, tempP1.Y);
            graphAPI.drawLine(tempP1.X, tempP1.Y, tempP2.X, tempP2.Y);
            attachPipeLengthAndDiameter(graphAPI, s, bNode, projectID);
            
            // Linked: two outlets merge into one. One runs from (s.X + 2.2, s.Y + 1.25) right to
            // s.X + 3.2 and then down to s.Y + 1; the other runs straight at s.Y + 1 to that same
            // point.
            if (linked)
            {
                branches = 2;
                Console.WriteLine("[drawModelConverter_2B]Linked...");
                PointF p1 = new PointF(s.X + indoorHeigth + 0.2f, s.Y + 5f * indoorHeigth / 8f);
                PointF p2 = new PointF(p1.X + indoorHeigth / 2f, p1.Y);
                PointF v1 = new PointF(p2.X, s.Y + indoorHeigth / 2f);
                Console.WriteLine("[drawModelConverter_2B]P1:{0},{1}", p1.X, p1.Y);
                Console.WriteLine("[drawModelConverter_2B]P2:{0},{1}", p2.X, p2.Y);
                Console.WriteLine("[drawModelConverter_2B]v1:{0},{1}", v1.X, v1.Y);
                List<PointF> pointList = new List<PointF>();
                pointList.Add(p1);
                pointList.Add(p2);
                pointList.Add(v1);
                drawLineList(graphAPI, pointList);

                PointF p3 = new PointF(p1.X, s.Y + indoorHeigth / 2);
                PointF p4 = new PointF(p3.X + indoorHeigth / 2, p3.Y);
                graphAPI.drawLine(p3.X, p3.Y, p4.X, p4.Y);
                Console.WriteLine("[drawModelConverter_2B]P3:{0},{1}", p3.X, p3.Y);
                Console.WriteLine("[drawModelConverter_2B]P4:{0},{1}", p4.X, p4.Y);

            }
            else
            {
                // Outlet i starts 1.25 - i·d above s.Y and runs right to p1.X + 1 - i·d, where d =
                // 1 / (branches + 1). The first outlet drops to mid-height, and the rest drop to
                // s.Y. For 2 branches (d ≈ 0.333), outlet 1 runs from (s.X + 2.2, s.Y + 0.917) to
                // s.X + 2.867 and then down to s.Y. Each later outlet is lower and ends further
                // left, so no horizontal crosses an earlier drop.
                float deltaSpace = (indoorHeigth / 2f) / (branches + 1);
                Console.WriteLine("[drawModelConverter_2B]UnLinked,Branches:{0},DeltaSpace:{1}", branches, deltaSpace);
                List<PointF> pointList = new List<PointF>();
                for (int i = 0; i < branches; i++)
                {
                    PointF p1 = new PointF(s.X + indoorHeigth + 0.2f, s.Y - i * deltaSpace + 5f * indoorHeigth / 8f);
                    PointF p2 = new PointF(p1.X + indoorHeigth / 2 - deltaSpace * i, p1.Y);
                    PointF p3 = new PointF();
                    if (i == 0)
                    {
                        p3 = new PointF(p2.X, s.Y + indoorHeigth / 2);
                    }
                    else
                    {
                        p3 = new PointF(p2.X, s.Y);
                    }
                    Console.WriteLine("[drawModelConverter_2B]P1:{0},{1}",p1.X,p1.Y);
                    Console.WriteLine("[drawModelConverter_2B]P2:{0},{1}",p2.X,p2.Y);
                    Console.WriteLine("[drawModelConverter_2B]P3:{0},{1}",p3.X,p3.Y);
                    pointList.Add(p1);
                    pointList.Add(p2);
                    // Only adds the drop when it has length; a repeated endpoint would give a
                    // zero-length segment.
                    if (p3.Y != p2.Y)
                    {
                        pointList.Add(p3);
                    }
                    drawLineList(graphAPI, pointList);
                    pointList.Clear();
                }
            }
        }

        /// <summary>
        /// With up to 3 children, each child at or above MAX_CAPACITY takes two outlets, so the
        /// outlet count grows by the number of linked children. With 4 or more children, every
        /// outlet is drawn unlinked.
        /// </summary>
        private void drawModeSwitcher_4B(DXFGraphAPI graphAPI, BlockNode bNode, PointF s, int branches, int projectID)
        {
            Dictionary<int, Position> posDict = bNode.childrenForModelConverter;
            if (posDict.Count <= 3)
            {
                List<int> linkedRows = getLinkedPos(posDict, projectID);
                Console.WriteLine("[drawModelConverter_4B]LinkedRoes:{0}", linkedRows);
                if (linkedRows.Count > 0)
                {
                    drawModelConverter_4B(graphAPI, s, bNode, branches + linkedRows.Count, true, linkedRows, projectID);
                }
                else
                {
                    drawModelConverter_4B(graphAPI, s, bNode, branches, false, null, projectID);
                }
            }
            else
            {
                drawModelConverter_4B(graphAPI, s, bNode, branches, false, null, projectID);
            }
        }

        /// <summary>
        /// Returns, for each child whose capacity is not below MAX_CAPACITY, the index of its
        /// second outlet: its key + the number of earlier linked children + 1. For example, keys 0,
        /// 1 and 2 with 0 and 2 large give [1, 4], laying the outlets out as child 0, child 0,
        /// child 1, child 2, child 2.
        /// </summary>
        private List<int> getLinkedPos(Dictionary<int, Position> PosDict, int projectID)
        {
            List<int> linkedRows = new List<int>();
            foreach (int childRow in PosDict.Keys)
            {
                Position pos = PosDict[childRow];
                BlockNode childNode = blockNodeTable[projectID][pos.row, pos.col];
                if (!(childNode.capacity < HeatRecoveryPipeLine.MAX_CAPACITY))
                {
                    int linkedRow = childRow + linkedRows.Count+1;
                    linkedRows.Add(linkedRow);//记录需要连接的分支
                    Console.WriteLine("Node:[{0}]'s capacity:{1},Bigger than max:{2},LinkedRowIndex:{3}", childNode.getNodeName(), childNode.capacity, HeatRecoveryPipeLine.MAX_CAPACITY, linkedRow);
                }
            }
            return linkedRows;
        }

        /// <summary>
        /// Unlinked outlets follow the staggered layout of the two-outlet converter.
        /// </summary>
        private void drawModelConverter_4B(DXFGraphAPI graphAPI, PointF start, BlockNode bNode, int branches, bool linked, List<int> linkedRows, int projectID)
        {
            start.X = start.X - 0.2f;
            graphAPI.drawRectangle(start.X + indoorWidth / 2, start.Y + 0.1, indoorWidth / 2 + 0.2, indoorHeigth - 0.2);
            String name = bNode.getNodeName();
            graphAPI.drawText(name, start.X + indoorWidth / 2, start.Y + indoorHeigth / 2 - 0.1, textHeigth);
            PointF tempP1 = new PointF(start.X, start.Y + indoorWidth / 2);
            PointF tempP2 = new PointF(tempP1.X + indoorWidth / 2, tempP1.Y);
            graphAPI.drawLine(tempP1.X, tempP1.Y, tempP2.X, tempP2.Y);
            attachPipeLengthAndDiameter(graphAPI, start, bNode, projectID);
            if (!linked)
            {
                float deltaSpace = (indoorHeigth / 2f) / (branches + 1);
                List<PointF> pointList = new List<PointF>();
                for (int i = 0; i < branches; i++)
                {
                    PointF p1 = new PointF(start.X + indoorHeigth + 0.2f, start.Y - i * deltaSpace + 5f * indoorHeigth / 8f);
                    Console.WriteLine("[drawModelConverter_4B]i:{0},deltaSpace:{1},startY:{2},p1.Y:{3}", i, i * deltaSpace, start.Y, p1.Y);
                    PointF p2 = new PointF(p1.X + indoorHeigth / 2 - deltaSpace * i, p1.Y);
                    PointF p3;
                    if (i == 0)
                    {
                        p3 = new PointF(p2.X, start.Y + indoorHeigth / 2);
                    }
                    else
                    {
                        p3 = new PointF(p2.X, start.Y);
                    }
                    pointList.Add(p1);
                    pointList.Add(p2);
                    if (p3.Y != p2.Y)
                    {
                        pointList.Add(p3);
                    }
                    drawLineList(graphAPI, pointList);
                    pointList.Clear();
                }
            }
            else
            {
                // Linked case: the rows use the spacing d over all outlets, while the end x of
                // non-linked outlets uses d1 over outlets without the linked extras. Each linked
                // outlet rises by d to the previous outlet's row. Example with 3 outlets and
                // linkedRows [1]: d = 0.25 and d1 = 1/3. Outlet 0 ends at x + 3.2. Outlet 1 runs
                // at y + 1.0 to x + 2.95, then up to y + 1.25. Outlet 2 runs at y + 0.75 to x +
                // 2.867, then down to start.Y.
                float deltaSpace = (indoorHeigth / 2f) / (branches + 1);
                float deltaSpace_1 = (indoorHeigth / 2f) / (branches + 1 - linkedRows.Count);
                List<PointF> pointList = new List<PointF>();
                int cIndex = 0;
                for (int i = 0; i < branches; i++)
                {
                    PointF p1 = new PointF(start.X + indoorHeigth + 0.2f, start.Y - i * deltaSpace + 5f * indoorHeigth / 8f);
                    PointF p2;
                    if (!linkedRows.Contains(i))
                    {
                        //p2不是固定的，分支不连接的话，p2始终偏移p1一个单位
                        p2 = new PointF(p1.X + indoorHeigth / 2 - deltaSpace_1 * cIndex++, p1.Y);
                    }
                    else
                    {
                        p2 = new PointF(p1.X + indoorHeigth / 2 - i * deltaSpace, p1.Y);
                    }
                    PointF p3;
                    if (i == 0)
                    {
                        p3 = new PointF(p2.X, start.Y + indoorHeigth / 2);
                    }
                    else
                    {
                        if (linkedRows.Contains(i))
                        {
                            p3 = new PointF(p2.X, p2.Y + deltaSpace);
                        }
                        else
                        {
                            p3 = new PointF(p2.X, start.Y);
                        }
                    }
                    pointList.Add(p1);
                    pointList.Add(p2);
                    if (p3.Y != p2.Y)
                    {
                        pointList.Add(p3);
                    }
                    drawLineList(graphAPI, pointList);
                    pointList.Clear();
                }
            }
        }

        /// <summary>
        /// Joins consecutive points as a polyline, so n points give n - 1 segments, and fewer than
        /// two points draw nothing.
        /// </summary>
        private void drawLineList(DXFGraphAPI graphAPI, List<PointF> pointList)
        {
            int index = 0;
            while (index + 1 < pointList.Count)
            {
                PointF p1 = pointList[index];
                ++index;
                PointF p2 = pointList[index];
                graphAPI.drawLine(p1.X, p1.Y, p2.X, p2.Y);
            }
        }

        /// <summary>
        /// Places the pipe length and diameter labels for a cell, looking up keys such as
        /// "Length-3-2" and "Line-3-2" built from the enum names and the cell position. Each stored
        /// element must be a BoxTesto, or the cast throws. Its RTF is turned into plain text
        /// through a RichTextBox, and line breaks are removed from the diameter so it draws on one
        /// line.
        /// </summary>
        private void attachPipeLengthAndDiameter(DXFGraphAPI graphAPI, PointF start, BlockNode bNode, int projectID)
        {
            Position pos = bNode.pos;
            String lenKey = string.Concat(NodeType.Length, "-", pos.row, "-", pos.col);
            String lineKey = string.Concat(NodeType.Line, "-", pos.row, "-", pos.col);
            Dictionary<string, Ele> PostionToEle = vectShapesList[projectID].getElementPositonDict();
            if (PostionToEle.ContainsKey(lenKey))
            {
                BoxTesto lengthBox = (BoxTesto)(object)PostionToEle[lenKey];
                System.Windows.Forms.RichTextBox lenTextBox = new System.Windows.Forms.RichTextBox();
                lenTextBox.Rtf = lengthBox.rtf;
                String lengthText = lenTextBox.Text;
                graphAPI.drawText(lengthText, start.X - 0.2, start.Y + indoorHeigth / 2 - 0.2, textHeigth);
            }
            if (PostionToEle.ContainsKey(lineKey))
            {
                BoxTesto lineBox = (BoxTesto)(object)PostionToEle[lineKey];
                System.Windows.Forms.RichTextBox lineTextBox = new System.Windows.Forms.RichTextBox();
                lineTextBox.Rtf = lineBox.rtf;
                String lineDia = lineTextBox.Text;
                if (lineDia.Contains("\r\n"))
                {
                    lineDia = lineDia.Replace("\r\n", "");
                }
                if (lineDia.Contains("\n"))
                {
                    lineDia = lineDia.Replace("\n", "");
                }
                graphAPI.drawText(lineDia, start.X - 0.6, start.Y + indoorHeigth / 2 + 0.2, textHeigth);
            }
        }
        /// <summary>
        /// Same rule as the four-outlet converter with a limit of 7. With up to 7 children, the
        /// large ones become linked outlet pairs.
        /// </summary>
        private void drawModeSwitcher_8B(DXFGraphAPI graphAPI, BlockNode bNode, PointF s, int branches, int projectID)
        {
            Dictionary<int, Position> posDict = bNode.childrenForModelConverter;
            if (posDict.Count <= 7)
            {
                List<int> linkedRows = getLinkedPos(posDict, projectID);
                if (linkedRows.Count > 0)
                {
                    drawModelConverter_8B(graphAPI, s, bNode, branches + linkedRows.Count, true, linkedRows, projectID);
                }
                else
                {
                    drawModelConverter_8B(graphAPI, s, bNode, branches, false, null, projectID);
                }
            }
            else
            {
                drawModelConverter_8B(graphAPI, s, bNode, branches, false, null, projectID);
            }
        }

        /// <summary>
        /// Same geometry as drawModelConverter_4B, including the linked and unlinked outlet layouts
        /// and the worked spacings.
        /// </summary>
        private void drawModelConverter_8B(DXFGraphAPI graphAPI, PointF start, BlockNode bNode, int branches, bool linked, List<int> linkedRows, int projectID)
        {
            start.X = start.X - 0.2f;
            graphAPI.drawRectangle(start.X + indoorWidth / 2, start.Y + 0.1, indoorWidth / 2 + 0.2, indoorHeigth - 0.2);
            String name = bNode.getNodeName();
            graphAPI.drawText(name, start.X + indoorWidth / 2, start.Y + indoorHeigth / 2 - 0.1, textHeigth);
            PointF tempP1 = new PointF(start.X, start.Y + indoorWidth / 2);
            PointF tempP2 = new PointF(tempP1.X + indoorWidth / 2, tempP1.Y);
            graphAPI.drawLine(tempP1.X, tempP1.Y, tempP2.X, tempP2.Y);
            attachPipeLengthAndDiameter(graphAPI, start, bNode, projectID);
            if (!linked)
            {
                float deltaSpace = (indoorHeigth / 2f) / (branches + 1);
                List<PointF> pointList = new List<PointF>();
                for (int i = 0; i < branches; i++)
                {
                    PointF p1 = new PointF(start.X + indoorHeigth + 0.2f, start.Y - i * deltaSpace + 5f * indoorHeigth / 8f);
                    Console.WriteLine("[drawModelConverter_8B]i:{0},deltaSpace:{1},startY:{2},p1.Y:{3}", i, i * deltaSpace, start.Y, p1.Y);
                    PointF p2 = new PointF(p1.X + indoorHeigth / 2 - deltaSpace * i, p1.Y);
                    PointF p3;
                    if (i == 0)
                    {
                        p3 = new PointF(p2.X, start.Y + indoorHeigth / 2);
                    }
                    else
                    {
                        p3 = new PointF(p2.X, start.Y);
                    }
                    pointList.Add(p1);
                    pointList.Add(p2);
                    if (p3.Y != p2.Y)
                    {
                        pointList.Add(p3);
                    }
                    drawLineList(graphAPI, pointList);
                    pointList.Clear();
                }
            }
            else
            {
                Console.WriteLine("[drawModelConverter_8B]LinkedRows:{0},Linked:{1}", linkedRows, linked);
                float deltaSpace = (indoorHeigth / 2f) / (branches + 1);
                float deltaSpace_1 = (indoorHeigth / 2f) / (branches + 1 - linkedRows.Count);
                List<PointF> pointList = new List<PointF>();
                int cIndex = 0;
                for (int i = 0; i < branches; i++)
                {
                    PointF p1 = new PointF(start.X + indoorHeigth + 0.2f, start.Y - i * deltaSpace + 5f * indoorHeigth / 8f);
                    PointF p2;
                    if (!linkedRows.Contains(i))
                    {
                        //p2不是固定的，分支不连接的话，p2始终偏移p1一个单位
                        p2 = new PointF(p1.X + indoorHeigth / 2 - deltaSpace_1 * cIndex++, p1.Y);
                    }
                    else
                    {
                        p2 = new PointF(p1.X + indoorHeigth / 2 - i * deltaSpace, p1.Y);
                    }
                    PointF p3;
                    if (i == 0)
                    {
                        p3 = new PointF(p2.X, start.Y + indoorHeigth / 2);
                    }
                    else
                    {
                        if (linkedRows.Contains(i))
                        {
                            p3 = new PointF(p2.X, p2.Y + deltaSpace);
                        }
                        else
                        {
                            p3 = new PointF(p2.X, start.Y);
                        }
                    }
                    pointList.Add(p1);
                    pointList.Add(p2);
                    if (p3.Y != p2.Y)
                    {
                        pointList.Add(p3);
                    }
                    drawLineList(graphAPI, pointList);
                    pointList.Clear();
                }
            }
        }

        /// <summary>
        /// Draws a triangle centred at (s.X + 1, s.Y + 1), its corners 0.2 above and at ±0.15 wide,
        /// 0.2 below. The pipe through it stops at x ± 0.075, which is where the triangle's sides
        /// cross mid-height. A drop from the triangle's base reaches the cell's bottom at s.Y.
        /// </summary>
        private void drawBranchBlock(DXFGraphAPI graphAPI, BlockNode bNode, PointF s, PointF e, int projectID)
        {
            PointF posPoint = new PointF(s.X + indoorWidth / 2, s.Y + indoorHeigth / 2);
            PointF topPoint = new PointF(posPoint.X, posPoint.Y + 0.2f);
            PointF leftPoint = new PointF(posPoint.X - 0.15f, posPoint.Y - 0.2f);
            PointF rightPoint = new PointF(posPoint.X + 0.15f, posPoint.Y - 0.2f);
            graphAPI.drawLine(topPoint.X, topPoint.Y, leftPoint.X, leftPoint.Y);
            graphAPI.drawLine(leftPoint.X, leftPoint.Y, rightPoint.X, rightPoint.Y);
            graphAPI.drawLine(rightPoint.X, rightPoint.Y, topPoint.X, topPoint.Y);
            String name = bNode.getNodeName();
            graphAPI.drawText(name, rightPoint.X + 0.1, rightPoint.Y - 0.1, textHeigth);
            Position pos = bNode.pos;
            // The cell at [0,1] sits right beside the outdoor block, so its inlet starts one unit
            // further left to reach back toward it.
            if (pos.row == 0 && pos.col == 1)
            {
                graphAPI.drawLine(s.X - 1f, posPoint.Y, posPoint.X - 0.075, posPoint.Y);
            }
            else
            {
                graphAPI.drawLine(s.X, posPoint.Y, posPoint.X - 0.075, posPoint.Y);
            }
            graphAPI.drawLine(posPoint.X + 0.075, posPoint.Y, e.X, posPoint.Y);
            graphAPI.drawLine(posPoint.X, posPoint.Y - 0.2, posPoint.X, posPoint.Y - indoorHeigth / 2);
            String lengthKey = string.Concat(NodeType.Length, "-", pos.row, "-", pos.col);
            String lineKey = string.Concat(NodeType.Line, "-", pos.row, "-", pos.col);
            Dictionary<string, Ele> PostionToEle = vectShapesList[projectID].getElementPositonDict();
            if (PostionToEle.ContainsKey(lengthKey))
            {
                BoxTesto lengthBox = (BoxTesto)(object)PostionToEle[lengthKey];
                System.Windows.Forms.RichTextBox lenTextBox = new System.Windows.Forms.RichTextBox();
                lenTextBox.Rtf = lengthBox.rtf;
                String lengthText = lenTextBox.Text;
                graphAPI.drawText(lengthText, s.X - 0.1, s.Y + indoorHeigth / 2 - 0.2, textHeigth);
            }
            if (PostionToEle.ContainsKey(lineKey))
            {
                BoxTesto lineBox = (BoxTesto)(object)PostionToEle[lineKey];
                System.Windows.Forms.RichTextBox lineTextBox = new System.Windows.Forms.RichTextBox();
                lineTextBox.Rtf = lineBox.rtf;
                String lineDia = lineTextBox.Text;
                graphAPI.drawText(lineDia, s.X - 0.3, s.Y + indoorHeigth / 2 + 0.2, textHeigth);
            }
        }

        /// <summary>
        /// Pipe enters at the top centre (s.X + 1, s.Y + 2), turns at mid-height and runs right to
        /// the cell's end e.X.
        /// </summary>
        private void drawDownCornerLine(DXFGraphAPI graphAPI, BlockNode bNode, PointF s, PointF e)
        {
            PointF p1 = new PointF(s.X + indoorWidth / 2, s.Y + indoorHeigth);
            PointF v1 = new PointF(p1.X, p1.Y - indoorHeigth / 2);
            PointF p2 = new PointF(e.X, v1.Y);
            graphAPI.drawLine(p1.X, p1.Y, v1.X, v1.Y);
            graphAPI.drawLine(v1.X, v1.Y, p2.X, p2.Y);
        }

        /// <summary>
        /// Full-height vertical through the cell's centre, from s.Y to s.Y + 2.
        /// </summary>
        private void drawVerticalLineBlock(DXFGraphAPI graphAPI, BlockNode bnode, PointF s, PointF e)
        {
            PointF sk = new PointF(s.X + indoorWidth / 2, s.Y);
            PointF ed = new PointF(sk.X, sk.Y + indoorHeigth);
            Console.WriteLine("[drawVerticalLineBlock]Post[{0},{1}]", bnode.pos.row, bnode.pos.col);
            graphAPI.drawLine(sk.X, sk.Y, ed.X, ed.Y);
        }

        /// <summary>
        /// Draws the unit box with arguments (s.X + 1, s.Y + 0.1, 3, 1.8). The nickname sits above
        /// mid-height and the model (the text after the first "-") sits below it. An inlet line
        /// runs from s.X to s.X + 1 at mid-height, and the length and diameter labels go to its
        /// left.
        /// </summary>
        private void drawIndoorBlock(DXFGraphAPI graphAPI, BlockNode bNode, PointF s, PointF e, int projectID)
        {
            graphAPI.drawRectangle(s.X + indoorWidth / 2, s.Y + 0.1, indoorWidth * 3 / 2, indoorHeigth - 0.2);
            string bName = bNode.getNodeName();
            Position pos = bNode.pos;
            Console.WriteLine("[drawRectangle]Pos[{0},{1}],Name:{2}",pos.row,pos.col,bName);
            String indoorModel = bNode.getNodeName().Substring(bName.IndexOf("-") + 1, bName.Length - bName.IndexOf("-") - 1);
            graphAPI.drawText(bNode.getNickName(), s.X + indoorWidth / 2, s.Y + indoorHeigth / 2 + 0.2, textHeigth);
            graphAPI.drawText(indoorModel, s.X + indoorWidth / 2, s.Y + indoorHeigth / 2 - 0.1, textHeigth);
            graphAPI.drawLine(s.X, s.Y + indoorHeigth / 2, s.X + indoorHeigth / 2, s.Y + indoorHeigth / 2);
            String lenKey = string.Concat(NodeType.Length, "-", pos.row, "-", pos.col);
            String lineKey = string.Concat(NodeType.Line, "-", pos.row, "-", pos.col);
            Dictionary<string, Ele> PostionToEle = vectShapesList[projectID].getElementPositonDict();
            if (PostionToEle.ContainsKey(lenKey))
            {
                BoxTesto lengthBox = (BoxTesto)(object)PostionToEle[lenKey];
                System.Windows.Forms.RichTextBox lenTextBox = new System.Windows.Forms.RichTextBox();
                lenTextBox.Rtf = lengthBox.rtf;
                String lengthText = lenTextBox.Text;
                graphAPI.drawText(lengthText, s.X - 0.1, s.Y + indoorHeigth / 2 - 0.2, textHeigth);
            }
            if (PostionToEle.ContainsKey(lineKey))
            {
                BoxTesto lineBox = (BoxTesto)(object)PostionToEle[lineKey];
                System.Windows.Forms.RichTextBox lineTextBox = new System.Windows.Forms.RichTextBox();
                lineTextBox.Rtf = lineBox.rtf;
                String lineDia = lineTextBox.Text;
                graphAPI.drawText(lineDia, s.X - 0.2, s.Y + indoorHeigth / 2 + 0.2, textHeigth);
            }
        }

        /// <summary>
        /// Draws the outdoor box with arguments (s.X - 1, s.Y, 2.5, 2), with the nickname and the
        /// model (the text after the first "-") at its left. Its outlet pipe runs at mid-height
        /// from s.X + 1.5 to s.X + 3.9.
        /// </summary>
        private void drawOutdoorBlock(DXFGraphAPI graphAPI, BlockNode bNode, PointF s, PointF e)
        {
            graphAPI.drawRectangle(s.X - indoorHeigth / 2, s.Y, indoorWidth + 0.5, indoorHeigth);
            string bName = bNode.getNodeName();
            string outdoorModel = bNode.getNodeName().Substring(bName.IndexOf("-") + 1, bName.Length - bName.IndexOf("-") - 1);
            graphAPI.drawText(bNode.getNickName(), s.X - indoorHeigth / 2, s.Y + indoorHeigth / 2 + 0.3, textHeigth);
            graphAPI.drawText(outdoorModel, s.X - indoorHeigth / 2, s.Y + indoorHeigth / 2, textHeigth);
            graphAPI.drawLine(s.X + indoorHeigth / 2 + 0.5, s.Y + indoorHeigth / 2, s.X + indoorHeigth * 2 - 0.1, s.Y + indoorHeigth / 2);
        }
    }
}
