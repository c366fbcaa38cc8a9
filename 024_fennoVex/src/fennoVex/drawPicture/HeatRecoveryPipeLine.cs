/*
 * Draws a heat-recovery refrigerant piping diagram onto a vectShapes_heatrecovery board from a
 * grid of BlockNode cells. On a later verify pass it sizes each pipe, checks lengths against
 * database ceilings and totals the refrigerant to add. reDraw drives both passes. With verify
 * false it clears the board and draws every cell with fixed length labels, counting unit models.
 * With verify true it draws again over the kept shapes, looks up diameters by capacity or model,
 * records them in the shared LINENODE_TABLE and counts branch pipe models. It then reads the
 * length labels back from the board's position dictionary, validates them and turns lengths and
 * diameters into a refrigerant supplement shown in a result box; most lookups use the static OleDb
 * connection and several are cached in per-instance dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using fennoVex.ADO;
using log4net;
using WindowsApplication1;

using WindowsApplication1.util;
using fennoVex.Properties;

namespace fennoVex.drawPicture
{
    /// <summary>
    /// Keeps state between the create pass and later verify passes. One instance must be drawn with
    /// verify false before any verify draw, because only the create pass stores the outdoor
    /// capacity and combination text that getCoolantOfB reads; without it ODU_Combination is still
    /// null when the verify pass uses it.
    /// </summary>
    class HeatRecoveryPipeLine : drawPicture
    {
        #region 全局变量
        static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Drawing surface that also holds the element position dictionary. Lookups in this class
        /// build its keys as node type, row and column joined by hyphens, which is how length and
        /// diameter labels placed on one pass are found again on the verify pass.
        /// </summary>
        private vectShapes_heatrecovery board;
        /// <summary>
        /// Grid of layout cells indexed [row, col]. Cell [0,0] holds the outdoor unit, and the
        /// father chains of indoor cells are walked up to that cell when lengths are summed; reDraw
        /// replaces the whole grid.
        /// </summary>
        private BlockNode[,] blockNodeTable;
        /// <summary>
        /// Compared with the literal "HeatRecoveryPipeLine" to decide whether outdoor stub lines
        /// are drawn; the constructor overwrites this default with its argument.
        /// </summary>
        private String className = "HeatRecoveryPipeLine";
        //选择管路图的时候，默认的计算管长的branchPipe型号
        static String branchPipeForODU = "ML01/A";
        static int mainpipeLengthExceed = 50;

        /// <summary>
        /// Cell size in pixels. Columns are placed 1.5 widths apart and rows one width apart, and
        /// many offsets below are fractions of these, e.g. gridWidth / 2 = 50 and gridHeight / 4 =
        /// 25.
        /// </summary>
        private int gridWidth = 100;
        private int gridHeight = 100;
        /// <summary>
        /// Total pipe length per diameter text, split into four sub-dictionaries keyed gas_mm,
        /// gas_inch, liquid_mm and liquid_inch. It is rebuilt by initPipeDict at the start of each
        /// coolant calculation and handed out by getPipeDict.
        /// </summary>
        private Dictionary<string, Dictionary<string, double>> PIPE_DICT = new Dictionary<string, Dictionary<string, double>>();

        /// <summary>
        /// Static so the static getOutdoorCombination can query with it; every constructor replaces
        /// it with database.getOleDbConnection(), so all instances share whichever connection was
        /// opened last.
        /// </summary>
        private static OleDbConnection con;

        /// <summary>
        /// False on the create pass and true on the verify pass. Nearly every draw method branches
        /// on it: the create pass places fixed length labels and counts models, the verify pass
        /// looks up diameters and branch models.
        /// </summary>
        private bool REDRAW = false;
        /// <summary>
        /// Result of the last checkLengthValidation; isPipeLinePicValid is set from it in reDraw
        /// and is what isThisFormVerified reports.
        /// </summary>
        private bool isLengthValid;
        private bool isPipeLinePicValid;
        /// <summary>
        /// Length label of the pipe leaving the outdoor unit. The branch and converter draw methods
        /// set it from their own label, and getTotalLength resets it to 0 and sets it again from
        /// the label at (0,1); it is compared against the main pipe ceiling.
        /// </summary>
        private double MAIN_PIPE_LENGTH;
        /// <summary>
        /// Largest length label found at a position that also holds an indoor element, computed by
        /// getTotalLength.
        /// </summary>
        private double IDR_TO_NEAREST_BRANCH_MAX = 0;
        /// <summary>
        /// Largest and smallest summed length from an indoor unit back to the outdoor cell, from
        /// getAllIndoorToFirstBranch; their difference is one of the checked rules.
        /// </summary>
        private double IDR_TO_FIRST_BRANCH_MAX = 0;
        private double IDR_TO_FIRST_BRANCH_MIN = 0;
        /// <summary>
        /// Node name of the indoor with the largest summed length; appended to most failure
        /// messages so the result box names it.
        /// </summary>
        private string FurthestIndoorName = "";
        private double FurthestIndoorLength = 0;
        private double FirstBranchToFurthestIndoorLength = 0; //First branch to the furthest IDU,equivelent length of pipe;

        /// <summary>
        /// Height figures from the indoor nodes' deltaHeight: the largest positive value, the most
        /// negative value (0 when none is below) and the spread from highest to lowest.
        /// </summary>
        private double DELTAHEIGHT_UPPER_MAX;
        private double DELTAHEIGHT_LOWER_MIN;
        private double DELTAHEIGHT_IDU;
        //record idus info.
        private Dictionary<int, IDR_MSG> INDOOR_DICT = new Dictionary<int, IDR_MSG>();

        /// <summary>
        /// Grid position of one indoor unit plus its summed length back to the outdoor cell;
        /// created by getLengthDict and filled in by getAllIndoorToFirstBranch.
        /// </summary>
        public class IDR_MSG
        {
            public int row;
            public int col;
            /// <summary>
            /// Stays 0 until getAllIndoorToFirstBranch writes it.
            /// </summary>
            public double length_to_fristbranch;
            public IDR_MSG(int row, int col)
            {
                this.row = row;
                this.col = col;
            }
        }
        /// <summary>
        /// True when the outdoor combination text contains '+'. drawOutdoorBlock sets it, and cell
        /// [0,0] is drawn first by the row-major loop, so setLineNodeInfo and middle-branch marking
        /// see the right value for every later cell.
        /// </summary>
        private bool ODU_COMBINATION = false;
        /// <summary>
        /// Number of units in the combination, 1 for a single unit; branch rows strictly between 0
        /// and this count minus one are flagged as middle branches.
        /// </summary>
        private int ODU_COMBINATION_COUNT = 1;

        /// <summary>
        /// Count of indoor units per model from create passes; changeIndoorTypeToCountDict moves
        /// one count from the old model to the new one when a unit is swapped.
        /// </summary>
        public Dictionary<String, int> INDOOR_TYPE_T0_COUNT = new Dictionary<string, int>();
        /// <summary>
        /// Count of outdoor units per model from create passes, including each unit of a
        /// combination.
        /// </summary>
        public Dictionary<String, int> OUTDOOR_TYPE_T0_COUNT = new Dictionary<string, int>();

        /// <summary>
        /// Cache of outdoor diameter strings per model, filled by getPipeDimensionsOfOutdoor only
        /// when the query returns a row.
        /// </summary>
        private Dictionary<String, Dictionary<string, string>> OUTDOORMODEL_TO_PIPE = new Dictionary<string, Dictionary<string, string>>();
        //to record the branch Pipe data;
        private Dictionary<string, int> BRANCHPIPE_DICT = new Dictionary<string, int>();
        private Dictionary<int, String> BRANCH_CAPACITY_DICT = new Dictionary<int, string>();
        /// <summary>
        /// Total indoor capacity divided by ODU_Capacity, computed in getCoolantOfB and passed to
        /// the combination supplement query; e.g. 96000 / 120000 = 0.8.
        /// </summary>
        private double IDU_ODU_Capacity_Ratio;
        /// <summary>
        /// Rated capacity read on the create pass for the outdoor model; 0 when the model has no
        /// row.
        /// </summary>
        private int ODU_Capacity;
        /// <summary>
        /// Combination text of the outdoor model, e.g. several models joined by '+'; set only on
        /// create passes and read by getCoolantOfB.
        /// </summary>
        private string ODU_Combination;
        /// <summary>
        /// Model part of the outdoor cell's name, set at the start of every draw; a mode converter
        /// fed straight from the outdoor unit takes its main pipe sizes from this model.
        /// </summary>
        private string ODU_Model;
        /// <summary>
        /// Indoor units drawn, incremented on each create pass; IDUs minus FRESH100IDus is the unit
        /// count sent to the combination supplement query.
        /// </summary>
        private int IDUs;
        /// <summary>
        /// Indoor units whose names carry the fresh-air marker, recounted from 0 by
        /// getTotalCapacityOfAllIndoors.
        /// </summary>
        private int FRESH100IDus;
        /// <summary>
        /// A converter child whose capacity is at or above this gets two joined ports (see
        /// getLinkedPos and drawModelConverter_2B).
        /// </summary>
        public static int MAX_CAPACITY = 48000;

        /// <summary>
        /// Pipe supplement plus combination supplement from the last verify pass, in kg or ounces
        /// by unit setting.
        /// </summary>
        private double TotalCoolant = 0;
        /// <summary>
        /// Pipe (A) and combination (B) supplements in both unit systems; each is recomputed on
        /// every verify pass.
        /// </summary>
        private double CoolantSupplementOfA = 0;
        private double CoolantSupplementOfA_Pound = 0;
        private double CoolantSupplementOfB = 0;
        private double CoolantSupplementOfB_Pound = 0;

        /// <summary>
        /// Sum of every length label on the board, set by getTotalLength.
        /// </summary>
        private double TotalLength = 0;

        /// <summary>
        /// Per-project table shared through HeatRecoveryPipeForm.lineNodeTableList. setLineNodeInfo
        /// writes pipe diameters into it cell by cell, creating an entry on first use and updating
        /// it afterward, so values outlive this instance.
        /// </summary>
        private LineInfo[,] LINENODE_TABLE;


        /// <summary>
        /// Message for the first broken length rule, or the OK message; the result box shows it in
        /// red when validation fails.
        /// </summary>
        private String LENGTH_CHECKING_RESULT = LengthCheckingResult.OK;
        /// <summary>
        /// Length label boxes collected from the board on the last check, keyed as in the position
        /// dictionary; also fed to the pipe coolant calculation.
        /// </summary>
        private Dictionary<string, Ele> LENGTHDICT = new Dictionary<string, Ele>();

        /// <summary>
        /// Message texts from Init for each length rule; checkLengthValidation appends the furthest
        /// indoor's name to all of them except the total-length one.
        /// </summary>
        private class LengthCheckingResult
        {
            public static readonly String OK = Init.guandaochangduizhangchang;
            public static readonly String TOTAL_LENGTH_EXCEED = Init.guandaochangduchao1000;
            public static readonly String FURTHEST_INDOOR_LENGTH_EXCEED = Init.guandao120;
            public static readonly String FIRTHESTBRANCH_INDOOR_LENGTH_EXCEED = Init.guandao40;
            public static readonly String IDU_TO_NEAREST_BRANCH = Init.guandao41;
            public static readonly String MAIN_PIPE_EXCEED = Init.guandao42;
            public static readonly String FARTHES_NEAREST_LENGTH_EXCEED = Init.guandao43;
        }

        /// <summary>
        /// Names of the measured lengths. Each string is both a key in LENGTH_INFO and the value
        /// passed to the ceiling query in getPipeLengthCeiling, so editing the text changes which
        /// database row is matched.
        /// </summary>
        public static class PipeType
        {
            public static readonly String TOTAL_LENGTH = "Total length";
            public static readonly String ACTURE_FARTHEST_LENGTH = "Length of farthest pipe(Actual length)";
            public static readonly String EQUIVALENT_FARTHEST_LENGTH = "Length of farthest pipe(Equivalent length)";
            public static readonly String DIFFERENCE_FARTHEST_AND_NEAREST_LENGTH = "Difference of the pipelength from the farthest IDU to the nearest IDU";
            public static readonly String EQUIVALENT_FIRST_BRANCH = "Equivalent from the first branch to the farthest IDU";
            public static readonly String HEIGHT_ODU_IDU_UPER = "Height difference between ODU & IDU(ODU at upper)";
            public static readonly String HEIGHT_ODU_IDU_LOWER = "Height difference between ODU & IDU(ODU at lower)";
            public static readonly String HEIGHT_IDU = "Height difference between IDU";
            public static readonly String MAIN_PIPE = "Maximum length of Main pipe";
            public static readonly String NEAEST_IDU = "From IDU to its nearest branch";
        }

        /// <summary>
        /// Measured values keyed by PipeType names, cleared and refilled on every check and
        /// returned by GetLengthInfo.
        /// </summary>
        private Dictionary<string, double> LENGTH_INFO = new Dictionary<string, double>();
        /// <summary>
        /// Pipe and combination supplements under kg and pound keys, returned by GetCoolanInfo.
        /// </summary>
        private Dictionary<string, double> COOLANT_INFO = new Dictionary<string, double>();

        /// <summary>
        /// Per-diameter cache of coolant per unit length, holding both kg/m and OZ/inch, filled by
        /// getCoolantSupplementUnit.
        /// </summary>
        private Dictionary<String, Dictionary<String, double>> DiameterToCoolantUnitDict = new Dictionary<string, Dictionary<string, double>>();
        /// <summary>
        /// Cache of length ceilings per PipeType name; only names whose query found a row are
        /// cached.
        /// </summary>
        private Dictionary<String, double> MAX_PIPE_LENGTH_DICT = new Dictionary<string, double>();

        #endregion

        //构造函数
        public HeatRecoveryPipeLine(vectShapes_heatrecovery board, BlockNode[,] blockNodeTable, String className, int projectId)
        {
            // Takes the line table registered for this project; the form's list must already hold
            // an entry at projectId, or the indexer throws.
            LINENODE_TABLE = HeatRecoveryPipeForm.lineNodeTableList[projectId];
            // Replaces the shared static connection, affecting every instance and the static
            // getOutdoorCombination.
            con = database.getOleDbConnection();
            this.board = board;
            this.blockNodeTable = blockNodeTable;
            this.className = className;
            this.REDRAW = false;
            // The diagram counts as unverified until a verify draw passes the length check.
            this.isPipeLinePicValid = false;
            initPipeDict();
        }

        /// <summary>
        /// Records one pipe's diameters into LINENODE_TABLE at the node's position. A high_gas of
        /// "-1" marks a two-pipe run (gas and liquid) stored with a single gas diameter; any other
        /// value stores low and high gas separately as a three-pipe run.
        /// </summary>
        private void setLineNodeInfo(BlockNode node, String liquid, String low_gas, String high_gas)
        {
            // A missing node or position is only written to the console; nothing is stored.
            if (node == null || node.pos == null) {
                Console.WriteLine("Node:{0} is null!", node);
            }
            else
            {
                Console.WriteLine("Node:{0},post:{1}-->{2}, liquid:{3},low_gas:{4},high_gas:{5}", node.type,
                node.pos.row, node.pos.col, liquid, low_gas, high_gas);
               

                // Height given to a newly created entry: 3 in metric and 10 in British units.
                double sameEleHeight = 3;
                if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    sameEleHeight = 10;
                }
                Position pos = node.pos;
                // (0,1) is the pipe leaving the outdoor unit. For a single outdoor unit its
                // diameters are stored on cell (0,0) under the Outdoor type instead; for a
                // combination they stay at (0,1) under the node's own type.
                if (pos.row == 0 && pos.col == 1)
                {
                    //odu combination :6+8,row0&col0 = 6;
                    if (!ODU_COMBINATION)
                    {
                        pos = new Position(pos.row, pos.col - 1);
                    }
                    LineInfo linenode = LINENODE_TABLE[pos.row, pos.col];
                    NodeType name = node.type;
                    // The first write creates the entry; later writes only replace the diameters
                    // and the name, keeping any other values the entry already holds.
                    if (linenode == null)
                    {
                        if (!ODU_COMBINATION)
                        {
                            name = NodeType.Outdoor;
                        }
                        Console.WriteLine("Odu combination:{0}, nodeType:{1},pos:{2}-->{3}", ODU_COMBINATION, name, pos.row, pos.col);
                        //INDOOR
                        if (high_gas == "-1")
                        {
                            LINENODE_TABLE[pos.row, pos.col] = new LineInfo(liquid, low_gas, sameEleHeight, pos, name);
                        }
                        else
                        { //OUTDOOR
                            LINENODE_TABLE[pos.row, pos.col] = new LineInfo(liquid, low_gas, high_gas, sameEleHeight, pos, name);
                        }
                    }
                    else
                    {
                        // An existing entry fills either the single gas field or the low and high
                        // gas fields according to the same "-1" marker.
                        if (high_gas == "-1")
                        {
                            linenode.gasDiameter = low_gas;
                        }
                        else
                        {
                            linenode.lowGasDiameter = low_gas;
                            linenode.highGasDiameter = high_gas;
                        }
                        linenode.liquidDiameter = liquid;
                        linenode.setName(name);
                    }


                }
                else
                {
                    LineInfo linenode = LINENODE_TABLE[pos.row, pos.col];
                    // Only branch nodes between combined outdoor units are flagged: with a 3-unit
                    // combination only row 1 qualifies, since rows 0 and 2 fail the strict bounds.
                    Boolean middleBranch = false;
                    if (node.type == NodeType.Branch)
                    {
                        if (ODU_COMBINATION)
                        {
                            if (pos.row > 0 && pos.row < ODU_COMBINATION_COUNT - 1)
                            {
                                middleBranch = true;
                            }
                        }
                    }
                    if (linenode == null)
                    {
                        if (high_gas == "-1")
                        {
                            LINENODE_TABLE[pos.row, pos.col] = new LineInfo(liquid, low_gas, sameEleHeight, pos, node.type, middleBranch);
                        }
                        else
                        {
                            LINENODE_TABLE[pos.row, pos.col] = new LineInfo(liquid, low_gas, high_gas, sameEleHeight, pos, node.type, middleBranch);
                        }
                    }
                    else
                    {
                        if (high_gas == "-1")
                        {
                            linenode.gasDiameter = low_gas;
                        }
                        else
                        {
                            linenode.lowGasDiameter = low_gas;
                            linenode.highGasDiameter = high_gas;
                        }
                        linenode.liquidDiameter = liquid;
                        linenode.setName(node.type);
                        // Written on every update, so a node that is no longer a middle branch
                        // loses the flag.
                        linenode.middleBranch = middleBranch;
                    }
                }

            }

        }


        /// <summary>
        /// Starts a model at 1 or adds one to its count.
        /// </summary>
        private void addToIndoorTypeToCountDict(string indoorModel)
        {
            if (!INDOOR_TYPE_T0_COUNT.ContainsKey(indoorModel))
            {
                INDOOR_TYPE_T0_COUNT.Add(indoorModel, 1);
            }
            else
            {
                int value = INDOOR_TYPE_T0_COUNT[indoorModel];
                INDOOR_TYPE_T0_COUNT[indoorModel] = value + 1;
            }
        }

        /// <summary>
        /// Subtracts one from a model's count; the entry stays even at 0, and an unknown model is
        /// only logged.
        /// </summary>
        private void deleteFromIndoorTypeToCountDict(String preIndoorModel)
        {
            if (INDOOR_TYPE_T0_COUNT.ContainsKey(preIndoorModel))
            {
                int value = INDOOR_TYPE_T0_COUNT[preIndoorModel];
                INDOOR_TYPE_T0_COUNT[preIndoorModel] = value - 1;
            }
            else
            {
                log.Error("INDOOR_TYPE_TO_COUNT_DICT " + INDOOR_TYPE_T0_COUNT.Keys + "do not cantain :" + preIndoorModel);
            }
        }


        #region
        private void deleteFromOutdoorTypeToCountDict(String preOutdoorModel)
        {
            if (OUTDOOR_TYPE_T0_COUNT.ContainsKey(preOutdoorModel))
            {
                int value = OUTDOOR_TYPE_T0_COUNT[preOutdoorModel];
                OUTDOOR_TYPE_T0_COUNT[preOutdoorModel] = value - 1;
            }
            else
            {
                log.Error("OUTDOOR_TYPE_TO_COUNT_DICT " + OUTDOOR_TYPE_T0_COUNT.Keys + "do not cantain :" + preOutdoorModel);
            }
        }

        /// <summary>
        /// Moves one count from preIndoorModel to newIndoorModel; equal models are logged and the
        /// counts stay as they were. Equals is called on newIndoorModel, so it must not be null.
        /// </summary>
        public void changeIndoorTypeToCountDict(Position pos, String newIndoorModel, String preIndoorModel)
        {
            BlockNode bNode = blockNodeTable[pos.row, pos.col];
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
        /// Outdoor counterpart of changeIndoorTypeToCountDict: one count moves from the old model
        /// to the new, and equal models only log.
        /// </summary>
        public void changeOutdoorTypeToCountDict(Position pos, String newOutdoorModel, String preOutdoorModel)
        {
            BlockNode bNode = blockNodeTable[pos.row, pos.col];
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

        private void addToOutdoorTypeToCountDict(string outdoorModel)
        {
            if (!OUTDOOR_TYPE_T0_COUNT.ContainsKey(outdoorModel))
            {
                OUTDOOR_TYPE_T0_COUNT.Add(outdoorModel, 1);
            }
            else
            {
                int value = OUTDOOR_TYPE_T0_COUNT[outdoorModel];
                OUTDOOR_TYPE_T0_COUNT[outdoorModel] = value + 1;
            }

        }
        #endregion
        /// <summary>
        /// Gives PIPE_DICT four empty sub-dictionaries. The old instance is cleared before being
        /// replaced, so a caller still holding it from getPipeDict sees it emptied rather than
        /// updated.
        /// </summary>
        private void initPipeDict()
        {
            if (PIPE_DICT != null) PIPE_DICT.Clear();
            PIPE_DICT = new Dictionary<string, Dictionary<string, double>>();
            PIPE_DICT.Add("gas_mm", new Dictionary<string, double>());
            PIPE_DICT.Add("gas_inch", new Dictionary<string, double>());
            PIPE_DICT.Add("liquid_mm", new Dictionary<string, double>());
            PIPE_DICT.Add("liquid_inch", new Dictionary<string, double>());

        }

        /// <summary>
        /// verify true runs the check pass: branch counts restart and the board keeps its shapes,
        /// so the length labels from the create pass are still there to be read back; diameters are
        /// looked up, then lengths validated and coolant totalled. verify false clears every shape
        /// and draws the create pass with fixed lengths.
        /// </summary>
        public void reDraw(BlockNode[,] newBlockNodeTable, Boolean verify)
        {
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

            blockNodeTable = newBlockNodeTable;
            // Always drawn from the origin (0,0).
            drawAirconditionerPipePicture(0, 0);
            if (REDRAW)
            {
                // Must run before the coolant totals: it rebuilds LENGTHDICT and INDOOR_DICT, and
                // getCoolantOfADelta reads LENGTHDICT.
                isLengthValid = checkLengthValidation();


                // Coolant is totalled even when the length check fails; only the result box
                // decides whether to show it.
                TotalCoolant = getCoolantOfADelta(LENGTHDICT) + getCoolantOfB();

                if (isLengthValid)
                {
                    isPipeLinePicValid = true;
                }
                else
                {
                    isPipeLinePicValid = false;
                }
                drawTips();
                drawVerifyResult();
            }
            // The board is refreshed on both passes.
            board.redraw(true);
        }


        /// <summary>
        /// Draws the result box below the grid at row max(rows, 5), clear of the legend drawn by
        /// drawTips in rows 3 and 4; with 3 grid rows it starts at y = 500 and is 300 px wide and
        /// 100 high. A valid layout shows TotalCoolant followed by kg (metric) or (OZ) (any other
        /// setting); an invalid one shows LENGTH_CHECKING_RESULT in red.
        /// </summary>
        private void drawVerifyResult()
        {
            int blockNodeTable_row = blockNodeTable.GetLength(0);
            blockNodeTable_row = Math.Max(blockNodeTable_row, 5);
            Point different_point = new Point(0, blockNodeTable_row * gridHeight);

            Point different_end_point = new Point(different_point.X + 3 * gridWidth, different_point.Y + gridHeight);
            board.drawRectangle(different_point, different_end_point);
            Position pos = new Position(blockNodeTable_row, 0);
            BoxTesto box = new BoxTesto(different_point.X + 5, different_point.Y + 20, different_end_point.X, different_point.Y + 20, pos, NodeType.Result);
            if (isLengthValid)
            {
                board.addToElePositionDict(NodeType.Result, pos, box);
                String text = "Result:\nRefrigerant supplement:\n" + TotalCoolant;
                if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                {
                    text += "kg";
                }
                else
                {
                    text += "(OZ)";
                }
                board.drawText(box, text);
            }
            else
            {
                board.addToElePositionDict(NodeType.Result, pos, box);
                this.board.drawText(box, "Notice:\n" + LENGTH_CHECKING_RESULT, Color.Red);
            }
        }

        /// <summary>
        /// Returns everything after the first '-', e.g. "U1-AB12" gives "AB12"; a null name or one
        /// without '-' gives an empty string.
        /// </summary>
        public String getNodeModel(String name)
        {
            String model = "";
            if (name != null && name.Contains("-"))
            {
                model = name.Substring(name.IndexOf("-") + 1, name.Length - name.IndexOf("-") - 1);
            }
            return model;
        }


        /// <summary>
        /// Reads the capacity column of the first row from query 18 for the model. No table or no
        /// row gives 0; a value that is not an integer makes Int32.Parse throw.
        /// </summary>
        private int getOutdoorCapacity(String model)
        {

            DataSet dataSet = database.getStaticAccess(con, 18, model);
            int capacity = 0;
            if (dataSet.Tables.Count > 0)
            {
                DataTable dataTable = dataSet.Tables[0];
                if ((dataTable.Rows.Count) > 0)
                {
                    capacity = Int32.Parse((dataTable.Rows[0]["额定制冷量"]).ToString());

                }
            }

            return capacity;
        }
        /// <summary>
        /// Walks the grid row by row and passes each cell to drawBlock with its pixel rectangle.
        /// Cell (row, col) starts at x = startX + 150·col and y = startY + 100·row, so (1, 2)
        /// starts at (300, 100). When the outdoor model is a combination, every column after 0
        /// shifts right by one grid width, making room for the branch pipes drawn beside the
        /// stacked outdoor units.
        /// </summary>
        public void drawAirconditionerPipePicture(int startX, int startY)
        {


            int blockNodeTable_row = blockNodeTable.GetLength(0);
            int blockNodeTable_col = blockNodeTable.GetLength(1);
            BlockNode outDoorNode = blockNodeTable[0, 0];
            // ODU_Model is set on every pass before any cell is drawn, so converter blocks later
            // in the loop can use it.
            String nodeName = getNodeModel(outDoorNode.getNodeName());
            this.ODU_Model = nodeName;
            String combination = getOutdoorCombination(nodeName);
            int combinationOffset = 0;
            if (combination.Contains("+"))
            {
                combinationOffset = gridWidth;
            }

            for (int row = 0; row < blockNodeTable_row; row++)
            {
                for (int col = 0; col < blockNodeTable_col; col++)
                {
                    Point start = new Point(startX + 3 * col * gridWidth / 2, startY + row * gridWidth);
                    Point end = new Point(start.X + 3 * gridWidth / 2, start.Y + gridWidth);

                    if (col > 0)
                    {
                        start.X = start.X + combinationOffset;
                        end.X = end.X + combinationOffset;
                    }

                    String name = blockNodeTable[row, col].getNodeName();

                    drawBlock(start, end, blockNodeTable[row, col], row, col);
                }
            }

        }


        /// <summary>
        /// Draws the two legend entries at rows 3 and 4: a short line with the axb format used for
        /// two-pipe labels and one with the axbxc format used for three-pipe labels, in mm or
        /// inches by unit setting.
        /// </summary>
        private void drawTips()
        {
            //cool capacity
            Point pointX = new Point(0, gridHeight * 3 + gridHeight / 3);
            Point pointXX = new Point(gridWidth, pointX.Y);
            board.drawLine(pointX, pointXX);
            BoxTesto boxText = new BoxTesto(0, gridHeight * 3 + 15, gridWidth * 4 / 3 + 20, 4 * gridHeight - 10);
            String text = "axb\na:Gas pipe diameter(mm)\nb:Liquid pipe diameter(mm)";
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                text = "axb\na:Gas pipe diameter(in)\nb:Liquid pipe diameter(in)";
            }
            board.drawText(boxText, text);

            Point pointX2 = new Point(0, 4 * gridHeight + gridHeight / 3);
            Point point2X2 = new Point(gridWidth, pointX2.Y);
            board.drawLine(pointX2, point2X2);
            BoxTesto boxText2 = new BoxTesto(0, gridHeight * 4 + 15, gridWidth * 4 / 3 + 30, 5 * gridHeight - 10);
            String text2 = "axbxc\na:Low Gas pipe diameter(mm)\nb:High Gas pipe diameter(mm)\nc:Liquid pipe diameter(mm)";
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                text2 = "axbxc\na:Low Gas pipe diameter(in)\nb:High Gas pipe diameter(in)\nc:Liquid pipe diameter(in)";
            }
            board.drawText(boxText2, text2);
        }


        /// <summary>
        /// Dispatches a cell by node type; Null cells and types not listed draw nothing. Mode
        /// converter, vertical-group and corner-group handlers receive the grid position, while the
        /// others read it from the node.
        /// </summary>
        private void drawBlock(Point s, Point t, BlockNode bNode, int row, int col)
        {
            NodeType nodeType = bNode.type;
            if (nodeType == NodeType.Null)
            {
                return;
            }
            else if (nodeType == NodeType.Outdoor)
            {
                drawOutdoorBlock(bNode, s);
            }
            else if (nodeType == NodeType.Indoor)
            {
                drawIndoorBlock(bNode, s);
            }
            else if (nodeType == NodeType.LeftDownCorner)
            {
                // Corner and straight line cells draw at the cell's x + gridWidth, the same x as
                // the vertical line under a branch image, so runs line up down the column.
                board.drawDownCornerLine(bNode, s.X + gridWidth, s.Y);
            }
            else if (nodeType == NodeType.Line)
            {
                board.drawVerticalLine(s.X + gridWidth, s.Y, gridHeight);
            }
            else if (nodeType == NodeType.Branch)
            {
                drawBranchBlock(bNode, s);
            }
            else if (nodeType == NodeType.Model)
            {
                drawModelConverterBlock(bNode, s, new Position(row, col));
            }
            else if (nodeType == NodeType.VLineGroup)
            {
                drawVerticalLineGroup(bNode, s, new Position(row, col));
            }
            else if (nodeType == NodeType.CornerGroup)
            {
                drawCornerGroup(bNode, s, new Position(row, col));
            }
        }

        /// <summary>
        /// Draws a mode converter's bundle of port lines where it passes a cell below the
        /// converter. The father's childrenForModelConverter maps port index to child position, and
        /// lines sit offset = 50 / (ports + 1) apart leftward from the cell's right edge; 3 ports
        /// give offset 12, so port 1 is at x + 138.
        /// </summary>
        private void drawCornerGroup(BlockNode bNode, Point start, Position pos)
        {
            BlockNode father = bNode.father;
            Dictionary<int, Position> children = father.childrenForModelConverter;
            int subLineCount = children.Count;
            int offset = gridHeight / 2 / (subLineCount + 1);
            int currentRow = pos.row;
            // The loop stops at the first child in this row (linked) or the first child below it,
            // which relies on the children being enumerated in increasing row order. If neither is
            // found, row ends as the last key visited.
            int row = -1;
            Boolean linked = false;// indicate whether this branch is the two branches nodes' right one;
                                   //判断转弯画在哪一行
            foreach (int key in children.Keys)
            {

                Position childPos = children[key];
                row = key;
                if (currentRow == childPos.row)
                {
                    linked = true;
                    break;
                }
                else if (childPos.row > currentRow)
                {
                    break;
                }
            }
            // Not linked: lines from index row onward pass straight through the cell; earlier
            // ports have already turned off in rows above.
            if (!linked)
            {
                for (int i = row; i < subLineCount; i++)
                {
                    Point pointX1 = new Point(start.X + gridWidth * 3 / 2 - i * offset, start.Y);
                    Point pointX2 = new Point(pointX1.X, pointX1.Y + gridHeight);
                    board.drawLine(pointX1, pointX2);
                }
            }
            else
            {

                // Linked: this port's line runs from the top of the cell down to mid-height, then
                // right to the cell's right edge at x + 150 to reach the child; the later ports
                // continue straight down.
                Point pointX1 = new Point(start.X + gridWidth * 3 / 2 - row * offset, start.Y);
                Point pointX2 = new Point(pointX1.X, pointX1.Y + gridHeight / 2);
                Point pointX3 = new Point(start.X + gridWidth * 3 / 2, pointX2.Y);
                List<Point> pX1X2X3 = new List<Point>();
                pX1X2X3.Add(pointX1);
                pX1X2X3.Add(pointX2);
                pX1X2X3.Add(pointX3);
                drawLineList(pX1X2X3);
                for (int i = row + 1; i < subLineCount; i++)
                {
                    Point pointX4 = new Point(start.X + gridWidth * 3 / 2 - i * offset, start.Y);
                    Point pointX5 = new Point(pointX4.X, pointX4.Y + gridHeight);
                    board.drawLine(pointX4, pointX5);
                }
            }

        }

        /// <summary>
        /// Draws branches − 1 straight port lines through a cell, spaced 50 / (branches + 1) apart
        /// from the right edge: 4 ports give offset 10 and lines at x + 140, 130 and 120. Port 0
        /// bends into the converter's own row, so only ports 1 onward continue below.
        /// </summary>
        private void drawVLineGroup(Point start, int branches)
        {
            int offset = gridHeight / 2 / (branches + 1);
            for (int i = 0; i < branches - 1; i++)
            {
                Point pointX1 = new Point(start.X + gridWidth * 3 / 2 - (i + 1) * offset, start.Y);
                Point pointX2 = new Point(pointX1.X, pointX1.Y + gridHeight);
                board.drawLine(pointX1, pointX2);
            }
        }

        /// <summary>
        /// Continues a converter's port lines through a cell under it. The father's name is
        /// compared directly with the converter model strings: the one-port model gets a single
        /// line at x + gridWidth, the others get drawVLineGroup with 2, 4 or 8 ports, and any other
        /// name draws nothing.
        /// </summary>
        private void drawVerticalLineGroup(BlockNode bNode, Point start, Position pos)
        {
            BlockNode father = bNode.father;
            String model = father.getNodeName();
            int lineCounts = 0;
            if (model == "NCHS1B(U)")
            {
                board.drawVerticalLine(start.X + gridWidth, start.Y, gridHeight);

            }
            else if (model == "NCHS2B(U)")
            {
                lineCounts = 2;
                drawVLineGroup(start, lineCounts);
            }
            else if (model == "NCHS4B(U)")
            {
                lineCounts = 4;
                drawVLineGroup(start, lineCounts);
            }
            else if (model == "NCHS8B(U)")
            {
                lineCounts = 8;
                drawVLineGroup(start, lineCounts);
            }
        }


        /// <summary>
        /// Draws the outdoor cell. The create pass reads capacity and combination and stores them
        /// on the instance and the node. A single unit gets its picture (create pass only), a name
        /// box and a stub line to the right; a combination such as A+B+C is split, and each unit is
        /// drawn in its own row of column 0 with a branch pipe or corner beside it.
        /// </summary>
        public void drawOutdoorBlock(BlockNode bNode, Point start)
        {
            String odu_name = bNode.getNodeName();
            String odu_model = "";
            String combinaton = "";
            odu_model = getNodeModel(odu_name);
            combinaton = getOutdoorCombination(odu_model);
            if (!REDRAW)
            {
                ODU_Capacity = getOutdoorCapacity(odu_model);
                ODU_Combination = combinaton;
                bNode.capacity = ODU_Capacity;
                log.DebugFormat("Outdoor capacity:{0},Outdoor Model:{1},combination:{2}", ODU_Capacity, odu_model, combinaton);
            }


            // ODU_COMBINATION and its count are set on both passes before any other cell is drawn,
            // so setLineNodeInfo sees the right mode.
            if (!combinaton.Contains("+"))
            {
                ODU_COMBINATION = false;
                this.ODU_COMBINATION_COUNT = 1;
                if (!REDRAW)
                {
                    addToOutdoorTypeToCountDict(odu_model);
                    //1.室外机的picture
                    Bitmap picture = Resources.rehuishou;
                    Point pStart = new Point(start.X, start.Y);
                    Point pEnd = new Point(start.X + gridHeight, start.Y + gridHeight);
                    board.drawImgBox(pStart, pEnd, NodeType.Outdoor, bNode.pos, "", odu_model, picture);
                }

                //2.室外机的text
                RichTextBox text = new RichTextBox();
                int childrenCapacity = bNode.getChildrenCapacity(bNode, blockNodeTable);
                text.Text = odu_name;
                BoxTesto textBox = new BoxTesto(start.X, start.Y, start.X + gridWidth, start.Y + 20, bNode.pos, NodeType.Outdoor);
                board.addToElePositionDict(NodeType.Outdoor, bNode.pos, textBox);
                board.getShapes().addTextBox(textBox, text, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);
                // Stub line from the unit's right edge, half a grid width long, reaching toward
                // the pipe in column 1.
                if (className == "HeatRecoveryPipeLine")
                {
                    Point outdoor_start = new Point(start.X + gridWidth, start.Y + gridHeight / 2);
                    Point outdoor_end = new Point(outdoor_start.X + gridWidth / 2, outdoor_start.Y);
                    board.drawLine(outdoor_start, outdoor_end);
                }

            }
            else
            {

                String[] modelArray = combinaton.Split('+');
                this.ODU_COMBINATION = true;
                this.ODU_COMBINATION_COUNT = modelArray.Length;
                for (int row = 0; row < modelArray.Length; row++)
                {
                    Point offSetP = new Point(start.X, start.Y + row * gridHeight);
                    drawSingleOutdoor(modelArray[row], offSetP, new Position(row, 0), odu_model);
                    //draw branch
                    Point offSetP2 = new Point(offSetP.X + gridWidth, offSetP.Y);
                    // These pipes use position (row, −1); the fixed length label of row 1 is
                    // registered under it.
                    drawBranchPipe(row, modelArray.Length, offSetP2, new Position(row, -1));
                }
            }

        }

        /// <summary>
        /// Draws one branch pipe beside a combined outdoor unit, centred at x + gridWidth. Row 0
        /// uses the branch image and continues right toward column 1; row 1 uses the centre image,
        /// rises to row 0 and carries a fixed 3m or 10ft length label; later rows get lines only.
        /// On the verify pass the branch model name is labelled and counted in BRANCHPIPE_DICT.
        /// </summary>
        private void drawSingleBranchPipe(Point start, Position pos, String branchName, int row)
        {
            Point pX1 = new Point(start.X + gridWidth - 13, start.Y + gridWidth / 2 - 15);
            Point pX2 = new Point(start.X + gridWidth + 13, start.Y + gridWidth / 2 + 20);
            if (row == 0)
            {
                board.drawImgBox(pX1, pX2, NodeType.Branch, pos, "", branchName, Resources.branch);
            }
            else if (row == 1)
            {
                board.drawImgBox(pX1, pX2, NodeType.Branch, pos, "", branchName, Resources.branch_center);
            }
            // Vertical line from just below the image to the cell bottom, joining the unit in the
            // next row.
            board.drawVerticalLine(start.X + gridWidth, start.Y + gridWidth / 2 + 10, gridWidth / 2 - 10);
            board.drawHorizentalLine(start.X, start.Y + gridWidth / 2, gridWidth - 10);
            if (row == 0)
            {
                board.drawHorizentalLine(start.X + gridWidth + 10, start.Y + gridWidth / 2, gridWidth / 2 - 10);
            }
            else if (row == 1)
            {
                board.drawVerticalLine(start.X + gridWidth, start.Y, gridWidth / 2 - 10);
                String fixedLength = "3m";
                if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    fixedLength = "10ft";
                }

                BoxTesto boxTesto = new BoxTesto(start.X + gridWidth + 10, start.Y, start.X + gridWidth + 30, start.Y + 20, pos, NodeType.Length);
                board.addToElePositionDict(NodeType.Length, pos, boxTesto);
                board.drawText(boxTesto, fixedLength);
            }
            if (REDRAW)
            {
                RichTextBox richtextBox = new RichTextBox();
                addToBranchPipeDict(branchName);
                richtextBox.Text = branchName;
                BoxTesto boxTesto = new BoxTesto(start.X + gridWidth + 5, start.Y + 20, start.X + gridWidth + 10, start.Y + 40);
                board.addToElePositionDict(NodeType.Branch, pos, boxTesto);
                board.getShapes().addTextBox(boxTesto, richtextBox, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);
            }
        }

        /// <summary>
        /// Maps a model to the customer model column from query 26; if nothing is found the input
        /// string is returned unchanged.
        /// </summary>
        private String getBranchPipeForOdu(String model)
        {
            String forPipeModel = model;
            DataSet dataSet = database.getStaticAccess(con, 26, model);
            if (dataSet.Tables.Count > 0)
            {
                DataTable dataTable = dataSet.Tables[0];
                if ((dataTable.Rows.Count) > 0)
                {
                    forPipeModel = (string)(dataTable.Rows[0]["客户化"]);

                }
            }
            return forPipeModel;
        }




        /// <summary>
        /// 对于组合外机
        /// branch的画法：最后一台外机只画拐角连接线，其余画分歧管
        /// </summary>
        /// <param name="row"></param>
        /// <param name="totalODUs"></param>
        /// <param name="start"></param>
        /// <param name="pos"></param>
        private void drawBranchPipe(int row, int totalODUs, Point start, Position pos)
        {
            // With 3 units, rows 0 and 1 get a branch pipe and row 2 gets only a corner line from
            // its stub rising into the row above.
            if (row == 0)
            {
                //1 0 -1
                String forPipeModel = getBranchPipeForOdu(branchPipeForODU);
                drawSingleBranchPipe(start, pos, forPipeModel, row);
            }
            else if (row < totalODUs - 1)
            {
                //1 1 -1
                String forPipeModel = getBranchPipeForOdu(branchPipeForODU);
                drawSingleBranchPipe(start, pos, forPipeModel, row);
            }
            else if (row == totalODUs - 1)
            {
                //draw a right down corner line
                Point outdoorP1 = new Point(start.X, start.Y + gridHeight / 2);
                Point outdoorP2 = new Point(outdoorP1.X + gridWidth, outdoorP1.Y);
                Point outdoorP3 = new Point(outdoorP2.X, start.Y);
                board.drawLine(outdoorP1, outdoorP2);
                board.drawLine(outdoorP2, outdoorP3);
            }

        }


        /// <summary>
        /// Draws one unit of a combination at position (row, 0): picture, model name and stub line
        /// on both passes. The create pass adds the fixed length label and counts the unit's model;
        /// the verify pass looks up that model's three diameters, records them in the line table
        /// and labels the stub.
        /// </summary>
        private void drawSingleOutdoor(String outdoorModel, Point start, Position pos, String combinedOutdoorModel)
        {
            //1.室外机的picture
            Bitmap picture = Resources.rehuishou;
            Point pStart = new Point(start.X, start.Y);
            Point pEnd = new Point(start.X + gridHeight, start.Y + gridHeight);
            board.drawImgBox(pStart, pEnd, NodeType.Outdoor, pos, "", outdoorModel, picture);
            //2.室外机的text
            RichTextBox text = new RichTextBox();
            text.Text = outdoorModel;
            BoxTesto textBox = new BoxTesto(start.X, start.Y, start.X + gridWidth, start.Y + 20, pos, NodeType.Outdoor);
            board.addToElePositionDict(NodeType.Outdoor, pos, textBox);
            board.getShapes().addTextBox(textBox, text, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);
            if (className == "HeatRecoveryPipeLine")
            {
                Point outdoor_start = new Point(start.X + gridWidth, start.Y + gridHeight / 2);
                Point outdoor_end = new Point(outdoor_start.X + gridWidth / 2, outdoor_start.Y);
                board.drawLine(outdoor_start, outdoor_end);
                if (!REDRAW)
                {
                    String fixedLength = "3m";
                    if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        fixedLength = "10ft";
                    }
                    BoxTesto boxTesto = new BoxTesto(outdoor_start.X + 20, outdoor_start.Y + 15, outdoor_start.X + gridWidth / 2, outdoor_start.Y + 35, pos, NodeType.Length);
                    board.addToElePositionDict(NodeType.Length, pos, boxTesto);
                    board.drawText(boxTesto, fixedLength);
                    addToOutdoorTypeToCountDict(outdoorModel);
                }
                else
                {
                    Dictionary<string, string> pipe_dimensions = getPipeDimensionsOfOutdoor(outdoorModel);
                    if (pipe_dimensions != null && pipe_dimensions.Count != 0)
                    {
                        String dimensionText = "";
                        BlockNode bNode = blockNodeTable[pos.row, pos.col];
                        // A cell for an extra combined unit may have no position yet; it is given
                        // this one, the Outdoor type and a name of the form ODU<row>-<model> so
                        // setLineNodeInfo can store it.
                        if (bNode.pos == null)
                        {
                            bNode.pos = pos;
                            bNode.type = NodeType.Outdoor;
                            bNode.setNodeName("ODU"+pos.row+ "-"+outdoorModel);
                          
                        }
                        // Under any other unit setting nothing is recorded and the drawn label is
                        // empty.
                        if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                        {
                            setLineNodeInfo(bNode, pipe_dimensions["liquid_mm"], pipe_dimensions["low_gas_mm"], pipe_dimensions["high_gas_mm"]);
                            // The label reads low x high on the first line and x liquid on the
                            // second; the coolant pass later splits it on 'x' into three parts.
                            dimensionText = pipe_dimensions["low_gas_mm"] + "x" + pipe_dimensions["high_gas_mm"] + "\n" + "     x" + pipe_dimensions["liquid_mm"];

                        }
                        else if (Init.UNIT == Init.UNIT_BRITISH)
                        {
                            setLineNodeInfo(bNode, pipe_dimensions["liquid_inch"], pipe_dimensions["low_gas_inch"], pipe_dimensions["high_gas_inch"]);
                            dimensionText = pipe_dimensions["low_gas_inch"] + "x" + pipe_dimensions["high_gas_inch"] + "\n" + "     x" + pipe_dimensions["liquid_inch"];
                        }

                        BoxTesto boxTesto2 = new BoxTesto(outdoor_start.X, start.Y + 15, outdoor_start.X + gridHeight / 2, start.Y + 50, pos, NodeType.Line);
                        board.drawText(boxTesto2, dimensionText);
                        board.addToElePositionDict(NodeType.Line, pos, boxTesto2);
                    }

                }
            }



        }

        /// <summary>
        /// Cached lookup of an outdoor model's six diameter strings (low gas, high gas and liquid,
        /// in mm and inches) from query 18. A missing row returns null and a result with no table
        /// returns an empty dictionary; neither is cached, so the query runs again next time.
        /// </summary>
        private Dictionary<string, string> getPipeDimensionsOfOutdoor(String model)
        {
            if (OUTDOORMODEL_TO_PIPE.ContainsKey(model))
            {
                return OUTDOORMODEL_TO_PIPE[model];
            }
            else
            {
                Dictionary<string, string> pipeInfo = new Dictionary<string, string>();

                DataSet dataSet = database.getStaticAccess(con, 18, model);
                if (dataSet.Tables.Count > 0)
                {
                    DataTable dataTable = dataSet.Tables[0];
                    if ((dataTable.Rows.Count) > 0)
                    {
                        String low_gas_mm = (dataTable.Rows[0]["低压气管尺寸国际制"]).ToString();
                        String low_gas_inch = (dataTable.Rows[0]["低压气管尺寸英制"]).ToString();
                        String high_gas_mm = (dataTable.Rows[0]["高压气管尺寸国际制"]).ToString();
                        String high_gas_inch = (dataTable.Rows[0]["高压气管尺寸英制"]).ToString();
                        String liquid_mm = (dataTable.Rows[0]["液管尺寸国际制"]).ToString();
                        String liquid_inch = (dataTable.Rows[0]["液管尺寸英制"]).ToString();
                        pipeInfo.Add("low_gas_mm", low_gas_mm);
                        pipeInfo.Add("low_gas_inch", low_gas_inch);
                        pipeInfo.Add("high_gas_mm", high_gas_mm);
                        pipeInfo.Add("high_gas_inch", high_gas_inch);
                        pipeInfo.Add("liquid_mm", liquid_mm);
                        pipeInfo.Add("liquid_inch", liquid_inch);

                        OUTDOORMODEL_TO_PIPE.Add(model, pipeInfo);
                    }
                    else
                    {
                        return null;
                    }
                }

                return pipeInfo;
            }
        }

        /// <summary>
        /// 组合外机
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static String getOutdoorCombination(String model)
        {
            // Models containing any of these numbers are taken as single units and returned
            // unchanged without a query. Other models return the combination text from the
            // database, joined with '+', or themselves when they have no row.
            String combination = model;
            if (model.Contains("36") || model.Contains("48") || model.Contains("72") || model.Contains("96") || model.Contains("120"))
            {
                return model;
            }
            // Uses the static connection set by the most recent constructor.
            DataSet dataSet = database.getStaticAccess(con, 18, model);
            if (dataSet.Tables.Count > 0)
            {
                DataTable dataTable = dataSet.Tables[0];
                if (dataTable.Rows.Count > 0)
                {
                    combination = (string)(dataTable.Rows[0]["组合方式"]);
                }

            }
            return combination;

        }


        /// <summary>
        /// Finds the display type of an indoor model: first from heatIndoorUnit's model dictionary,
        /// otherwise from query 19, taking the English or Chinese type column by Init.selectlangle.
        /// Unknown models and other language settings give an empty string.
        /// </summary>
        public String getIndoorType(String model)
        {
            String type = "";

            Dictionary<string, heatIndoorUnit.IndoorItem> indoorModelDict = heatIndoorUnit.getIndoorModelDict();
            if (indoorModelDict.ContainsKey(model))
            {
                heatIndoorUnit.IndoorItem item = indoorModelDict[model];
                type = item.getType();
            }
            else
            {
                DataSet dataSet = database.getStaticAccess(con, 19, model);
                if (dataSet.Tables.Count > 0)
                {
                    DataTable dataTable = dataSet.Tables[0];
                    if ((dataTable.Rows.Count) > 0)
                    {
                        switch (Init.selectlangle)
                        {
                            case Init.EnglishVer:
                                type = (string)(dataTable.Rows[0]["内机类型英语"]);
                                break;
                            case Init.ChineseVer:
                                type = (string)(dataTable.Rows[0]["内机类型"]);
                                break;
                        }


                    }
                }
            }
            return type;
        }

        /// <summary>
        /// Picks the small picture for an indoor type text in the current language. Substring tests
        /// run before the exact matches, so a text containing an earlier substring takes that
        /// picture; unmatched text gets the generic indoor picture. For a language other than
        /// English or Chinese the result is a blank 70 × 70 bitmap (gridWidth / 2 + 20).
        /// </summary>
        public Bitmap getIndoorPicture(String type)
        {
            Bitmap indoor_picture = new Bitmap(gridWidth / 2 + 20, gridHeight / 2 + 20);
            switch (Init.selectlangle)
            {
                case Init.EnglishVer:
                    //低静压风管
                    if (type.Contains("Low ESP fan coil(with water pump)"))
                    {

                        indoor_picture = Resources.dijing_small;
                    }//中静压
                    else if (type.Contains("Medium ESP fan coil(with water pump)"))
                    {

                        indoor_picture = Resources.zhongjingya_small;
                    }
                    else if (type.Contains("High ESP fan coil(with water pump)"))
                    {

                        indoor_picture = Resources.gaojing_small;
                    }//大风管   
                    else if (type.Contains("Large fan coil(without water pump)"))
                    {
                        indoor_picture = Resources.dafengguan_small;
                    }//壁挂机
                    else if (type.Contains("Wall-mounted"))
                    {
                        indoor_picture = Resources.bigua_small;
                    }//四天花机  
                    else if (type.Contains("Standard 4-way cassette"))
                    {
                        indoor_picture = Resources.simian_small;
                    }
                    else if (type.Contains("8 Way Cassette"))
                    {
                        indoor_picture = Resources._8waycassette_small;
                    }//座地机
                    else if (type.Contains("Floor ceiling"))
                    {
                        indoor_picture = Resources.zuodiao_small;
                    }//座挂机 
                    else if (type.Contains("Console"))
                    {
                        indoor_picture = Resources.zuogua_small;
                    }
                    else if (type.Equals("Super High Duct Type"))
                    {
                        indoor_picture = Resources.superhigh_small;
                    }
                    else if (type.Equals("1 Way Cassette"))
                    {
                        indoor_picture = Resources._1way_small;
                    }
                    else if (type.Equals("Air Handler"))
                    {
                        indoor_picture = Resources.airhandler_small;
                    }
                    else if (type.Equals("100% Fresh Air Handler Unit"))
                    {
                        indoor_picture = Resources._100airhandler_small;
                    }
                    else
                    {
                        indoor_picture = Resources.indoor01;
                    }

                    break;
                case Init.ChineseVer:
                    if (type.Contains("低静压风管机"))
                    {

                        indoor_picture = Resources.dijing_small;
                    }//中静压
                    else if (type.Contains("中静压风管机"))
                    {

                        indoor_picture = Resources.zhongjingya_small;
                    }
                    else if (type.Contains("高静压风管机"))
                    {

                        indoor_picture = Resources.gaojing_small;
                    }//大风管   
                    else if (type.Contains("大风管"))
                    {
                        indoor_picture = Resources.dafengguan_small;
                    }//壁挂机
                    else if (type.Contains("壁挂机"))
                    {
                        indoor_picture = Resources.bigua_small;
                    }//四天花机  
                    else if (type.Contains("四面出风"))
                    {
                        indoor_picture = Resources.simian_small;
                    }
                    else if (type.Contains("八面出风"))
                    {
                        indoor_picture = Resources._8waycassette_small;
                    }//座地机
                    else if (type.Contains("座吊机"))
                    {
                        indoor_picture = Resources.zuodiao_small;
                    }//座挂机 
                    else if (type.Contains("座挂机"))
                    {
                        indoor_picture = Resources.zuogua_small;
                    }
                    else if (type.Equals("超高静压风管机"))
                    {
                        indoor_picture = Resources.superhigh_small;
                    }
                    else if (type.Equals("单面出风天井机"))
                    {
                        indoor_picture = Resources._1way_small;
                    }
                    else if (type.Equals("新风机"))
                    {
                        indoor_picture = Resources.airhandler_small;
                    }
                    else if (type.Equals("新风机(100% fresh)"))
                    {
                        indoor_picture = Resources._100airhandler_small;
                    }
                    else
                    {
                        indoor_picture = Resources.indoor01;
                    }
                    break;
                default:
                    break;
            }
            return indoor_picture;
        }

        /// <summary>
        /// Draws an indoor cell: the stub from the left edge to mid-cell, the picture and a framed
        /// label of index and model. The name is split at the first '-', e.g. "3-AB12" gives index
        /// "3" and model "AB12"; without '-' the whole name is the model and the type stays empty,
        /// which leads to the generic picture.
        /// </summary>
        public void drawIndoorBlock(BlockNode bNode, Point start)
        {
            int row = bNode.pos.row;

            String indoorModel = bNode.getNodeName();
            String indoor_name = "";
            String type = "";
            //1.index of the indoorUnit
            String ele = indoorModel;
            if (indoorModel.Contains("-"))
            {
                indoor_name = indoorModel.Split('-')[0];
                ele = indoorModel.Substring(indoorModel.IndexOf('-') + 1, indoorModel.Length - indoorModel.IndexOf('-') - 1);
                type = getIndoorType(ele);
            }
            Linea start1End1 = new Linea(start.X, start.Y + gridWidth / 2, start.X + gridWidth / 2, start.Y + gridWidth / 2);

            Bitmap indoor_picture;
            //绘制内机的管路
            if (!REDRAW)
            {
                // The create pass counts the unit and its model, adds the stub line and places the
                // fixed length label; the verify pass instead sizes the stub as a two-pipe run
                // from query 11 by the node's own capacity.
                this.IDUs += 1;
                addToIndoorTypeToCountDict(ele);
                board.getShapes().addLine(start1End1, board.CreationPenColor, board.CreationPenWidth);
                String fixedLength = "3m";
                if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    fixedLength = "10ft";
                }
                BoxTesto boxTesto = new BoxTesto(start1End1.getX() + 20, start1End1.getY() + 15, start1End1.getX() + gridWidth / 2, start1End1.getY() + 35, bNode.pos, NodeType.Length);
                board.addToElePositionDict(NodeType.Length, bNode.pos, boxTesto);
                board.drawText(boxTesto, fixedLength);
            }
            else
            {
                Dictionary<string, string> pipeUnit = getPipeDimensions(11, bNode.capacity);
                if (pipeUnit != null && pipeUnit.Count > 0)
                {
                    String dimensionText = "";

                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        // Recorded with high gas "-1", so setLineNodeInfo stores it as a two-pipe
                        // run; the label reads gas x liquid.
                        setLineNodeInfo(bNode, pipeUnit["liquid_mm"], pipeUnit["gas_mm"], "-1");
                        dimensionText = pipeUnit["gas_mm"] + "x" + pipeUnit["liquid_mm"];

                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        dimensionText = pipeUnit["gas_inch"] + "x" + pipeUnit["liquid_inch"];
                        setLineNodeInfo(bNode, pipeUnit["liquid_inch"], pipeUnit["gas_inch"], "-1");
                    }
                    Point indoorLinePoint1 = new Point(start1End1.getX() - 15, start1End1.getY() - 20);
                    Point indoorLinePoint2 = new Point(indoorLinePoint1.X + gridWidth / 2, indoorLinePoint1.Y + 20);
                    BoxTesto boxTesto2 = new BoxTesto(indoorLinePoint1.X + 16, indoorLinePoint1.Y, indoorLinePoint2.X, indoorLinePoint2.Y, bNode.pos, NodeType.Line);
                    board.drawText(boxTesto2, dimensionText);
                    board.addToElePositionDict(NodeType.Line, bNode.pos, boxTesto2);
                }
            }


            indoor_picture = getIndoorPicture(type);




            //绘制内机图形
            Point point1 = new Point(start.X + gridWidth / 2 + 2, start.Y + gridHeight / 4);
            Point point2 = new Point(start.X + gridHeight, start.Y + 3 * gridHeight / 4);
            board.drawImgBox(point1, point2, NodeType.Indoor, bNode.pos, type, indoorModel, indoor_picture);
            //绘制内机代码
            Point point3 = new Point(start.X + gridWidth, start.Y + 5);
            Point point4 = new Point(point3.X + gridWidth + 10, point3.Y + gridHeight - 5);
            board.drawRectangle(point3, point4);
            RichTextBox text = new RichTextBox();
            text.Text = indoor_name + "\n" + ele;
            BoxTesto textBox = new BoxTesto(point3.X + 2, point3.Y + gridHeight / 2 - 20, point3.X + 2, point4.Y - 20, bNode.pos, NodeType.Indoor);
            board.addToElePositionDict(NodeType.Indoor, bNode.pos, textBox);
            board.getShapes().addTextBox(textBox, text, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);


        }

        /// <summary>
        /// True when the main pipe is longer than 50 in metric or 164.042 in British units; other
        /// unit settings never count as exceeded. When it is true, callers swap in the sizes from
        /// revisePipeDimensions.
        /// </summary>
        private Boolean checkIfMainPipeLengthExceed(double length)
        {
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                return length > 50;
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                return length > 164.042;
            }
            return false;
        }

        /// <summary>
        /// Overwrites the six diameter entries with the first row for this model from the
        /// outdoor-to-first-branch pipe table, queried on mainHome.con. The dictionary passed in is
        /// changed in place and returned; with no matching row it comes back unchanged, so an empty
        /// input stays empty.
        /// </summary>
        private Dictionary<string, string> revisePipeDimensions(String model, Dictionary<string, string> pipe_dimensions)
        {
            String condition = "select * from 热回收外机与第一分歧管间连接管管径 where 外机型号 = ?";
            OleDbDataAdapter adapter = new OleDbDataAdapter(condition, mainHome.con);
            // The model goes in as a query parameter, with null sent as an empty string.
            adapter.SelectCommand.Parameters.AddWithValue("?", model ?? "");
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    String low_gas_mm = ds.Tables[0].Rows[0]["低压气管毫米(>=50)"].ToString();
                    String low_gas_inch = ds.Tables[0].Rows[0]["低压气管英寸(>=50)"].ToString();
                    String high_gas_mm = ds.Tables[0].Rows[0]["高压气管毫米(>=50)"].ToString();
                    String high_gas_inch = ds.Tables[0].Rows[0]["高压气管英寸(>=50)"].ToString();
                    String liquid_mm = ds.Tables[0].Rows[0]["液管毫米(>=50)"].ToString();
                    String liquid_inch = ds.Tables[0].Rows[0]["液管英寸(>=50)"].ToString();
                    pipe_dimensions["low_gas_mm"] = low_gas_mm;
                    pipe_dimensions["low_gas_inch"] = low_gas_inch;
                    pipe_dimensions["high_gas_mm"] = high_gas_mm;
                    pipe_dimensions["high_gas_inch"] = high_gas_inch;
                    pipe_dimensions["liquid_mm"] = liquid_mm;
                    pipe_dimensions["liquid_inch"] = liquid_inch;
                }
            }

            return pipe_dimensions;
        }

        /// <summary>
        /// for 介质回收
        /// </summary>
        /// <param name="bNode"></param>
        /// <param name="start"></param>
        public void drawBranchBlock(BlockNode bNode, Point start)
        {
            /**
             * 介质回收的branch管路与3管制的有所不同
             * 绘制branch的时候就绘制,connect管的管径
             */
            //1.绘制Branch  
            String preBranchName = bNode.getNodeName();
            // The create pass draws the branch image, its stubs and a fixed length label on the
            // incoming pipe. The verify pass sizes the incoming pipe (three-pipe from the outdoor
            // model when the father is the outdoor unit, two-pipe by downstream capacity
            // otherwise), labels it, then picks and counts the branch model and renames the node
            // to it.
            Position pos = bNode.pos;
            BlockNode fBlockNode = bNode.father;
            //第一个branch
            if (!REDRAW)
            {
                // The image is centred on x + gridWidth, where the vertical line down to the next
                // row starts.
                Bitmap picture = Resources.branch;
                Point pStart = new Point(start.X + gridWidth - 13, start.Y + gridWidth / 2 - 15);
                Point pEnd = new Point(start.X + gridWidth + 13, start.Y + gridWidth / 2 + 20);
                board.drawImgBox(pStart, pEnd, NodeType.Branch, bNode.pos, "", preBranchName, picture);
                board.drawVerticalLine(start.X + gridWidth, start.Y + gridWidth / 2 + 10, gridWidth / 2 - 10);
                board.drawHorizentalLine(start.X, start.Y + gridWidth / 2, gridWidth - 10);
                board.drawHorizentalLine(start.X + gridWidth + 10, start.Y + gridWidth / 2, gridWidth / 2 - 10);
                String fixedLength = "3m";
                if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    fixedLength = "10ft";
                }

                Point pointA = new Point(start.X + 30, start.Y + gridHeight / 2 + 15);
                Point pointAA = new Point(pointA.X + 20, pointA.Y + 20);

                BoxTesto boxTesto = new BoxTesto(pointA.X, pointA.Y, pointAA.X, pointAA.Y, bNode.pos, NodeType.Length);
                board.addToElePositionDict(NodeType.Length, bNode.pos, boxTesto);
                board.drawText(boxTesto, fixedLength);
            }
            else//不需要创建的时候，重绘
            {
                // Sum of capacities below this branch, used for the two-pipe size and for choosing
                // the branch model.
                int childrenCapacity = bNode.getChildrenCapacity(bNode, blockNodeTable);
                Dictionary<string, string> pipe_dimensions = new Dictionary<string, string>();
                String dimensionText = "";
                if (fBlockNode.type == NodeType.Outdoor)
                {
                    String model = fBlockNode.getNodeName();
                    // The outdoor name is cut at the first space and then after the first '-',
                    // e.g. "ODU-XY10 ext" gives "XY10"; a name without '-' is kept whole.
                    if (model.Contains(" "))
                    {
                        model = model.Split(' ')[0];
                    }
                    String name = model.Substring(model.IndexOf("-") + 1, model.Length - model.IndexOf("-") - 1);
                    pipe_dimensions = getOutdoorPipeDimensions(name);
                    // The incoming pipe of a branch hung from the outdoor unit is the main pipe;
                    // its label value decides whether enlarged sizes replace the standard ones.
                    double mainLineLength = getLineLength(pos);
                    MAIN_PIPE_LENGTH = mainLineLength;
                    if (pipe_dimensions != null && pipe_dimensions.Count > 0)
                    {
                        if (checkIfMainPipeLengthExceed(MAIN_PIPE_LENGTH))
                        {
                            pipe_dimensions = revisePipeDimensions(name, pipe_dimensions);
                        }
                        BlockNode bNode2 = blockNodeTable[pos.row, pos.col];
                        if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                        {
                            setLineNodeInfo(bNode2, pipe_dimensions["liquid_mm"], pipe_dimensions["low_gas_mm"], pipe_dimensions["high_gas_mm"]);
                            dimensionText = pipe_dimensions["low_gas_mm"] + "x" + pipe_dimensions["high_gas_mm"] + "\n" + "     x" + pipe_dimensions["liquid_mm"];
                        }
                        else if (Init.UNIT == Init.UNIT_BRITISH)
                        {
                            setLineNodeInfo(bNode2, pipe_dimensions["liquid_inch"], pipe_dimensions["low_gas_inch"], pipe_dimensions["high_gas_inch"]);
                            dimensionText = pipe_dimensions["low_gas_inch"] + "x" + pipe_dimensions["high_gas_inch"] + "\n" + "     x" + pipe_dimensions["liquid_inch"];
                        }
                    }

                }
                else if (fBlockNode.type == NodeType.Branch || fBlockNode.type == NodeType.Model)
                {
                    pipe_dimensions = getPipeDimensions(12, childrenCapacity);
                    if (pipe_dimensions != null && pipe_dimensions.Count > 0)
                    {

                        if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                        {
                            // Column 1 nodes below row 0 are not recorded in the line table; their
                            // label is still drawn.
                            if ((pos.row == 0 && pos.col == 1) || pos.col != 1)
                            {
                                setLineNodeInfo(bNode, pipe_dimensions["liquid_mm"], pipe_dimensions["gas_mm"], "-1");
                            }
                            dimensionText = pipe_dimensions["gas_mm"] + "x" + pipe_dimensions["liquid_mm"];

                        }
                        else if (Init.UNIT == Init.UNIT_BRITISH)
                        {
                            if ((pos.row == 0 && pos.col == 1) || pos.col != 1)
                            {
                                setLineNodeInfo(bNode, pipe_dimensions["liquid_inch"], pipe_dimensions["gas_inch"], "-1");
                            }
                            dimensionText = pipe_dimensions["gas_inch"] + "x" + pipe_dimensions["liquid_inch"];
                        }
                    }
                }
                // Nothing is labelled when no size was found.
                if (!dimensionText.Equals(""))
                {
                    Point outdoorLinePoint1 = new Point(start.X, start.Y + gridHeight / 2 - 20);
                    Point outdoorLinePoint2 = new Point(outdoorLinePoint1.X + gridWidth / 2, outdoorLinePoint1.Y + 20);
                    int move = -10;
                    // The label shifts 10 px left for the main pipe and 10 px right for other
                    // incoming pipes.
                    if (fBlockNode.type != NodeType.Outdoor)
                    {
                        move = 10;
                    }
                    BoxTesto boxTesto2 = new BoxTesto(outdoorLinePoint1.X + move, outdoorLinePoint1.Y, outdoorLinePoint2.X, outdoorLinePoint2.Y, bNode.pos, NodeType.Line);
                    board.addToElePositionDict(NodeType.Line, bNode.pos, boxTesto2);
                    board.drawText(boxTesto2, dimensionText);
                }

                RichTextBox text = new RichTextBox();
                // The node right of the branch sets the usage passed to getDivergentTubeModel: a
                // mode converter or an indoor unit; any other type queries with an empty usage.
                BlockNode node = blockNodeTable[pos.row, pos.col + 1];
                int nodeX = gridWidth / 2;
                int capacity = node.getChildrenCapacity(node, blockNodeTable);
                RichTextBox text2_2 = new RichTextBox();
                String dModel = getDivergentTubeModel(childrenCapacity, node.type);
                addToBranchPipeDict(dModel);
                text2_2.Text = dModel;
                // The node's name becomes the chosen branch model, so later reads of this node see
                // the model rather than its earlier name.
                bNode.setNodeName(dModel);

                BoxTesto textBox = new BoxTesto(start.X + gridWidth / 2 + 30, start.Y + 10, start.X + gridWidth / 2 + 30, start.Y + 30);
                board.addToElePositionDict(NodeType.Branch, bNode.pos, textBox);
                board.getShapes().addTextBox(textBox, text2_2, board.CreationPenColor, board.CreationFillColor, board.CreationPenWidth, board.CreationFilled);


            }
        }

        /// <summary>
        /// 添加入branchPipe_dict,key为branchPipe的型号，value为type = 1时，分歧管的数量。type = 2时为BranchPipe的数量。
        /// </summary>
        /// <param name="branchPipeName"></param>
        private void addToBranchPipeDict(String branchPipeName)
        {
            // Counts one more branch pipe of this model; reDraw clears the counts at the start of
            // each verify pass, so they reflect only that pass.
            if (BRANCHPIPE_DICT.ContainsKey(branchPipeName))
            {
                int value = BRANCHPIPE_DICT[branchPipeName];
                BRANCHPIPE_DICT.Remove(branchPipeName);
                BRANCHPIPE_DICT.Add(branchPipeName, value = value + 1);
            }
            else
            {
                BRANCHPIPE_DICT.Add(branchPipeName, 1);
            }
        }

        /// <summary>
        /// Returns the live dictionary, which the next verify pass clears and refills.
        /// </summary>
        public Dictionary<String, int> getBranchPipeDict()
        {
            return BRANCHPIPE_DICT;
        }

        /// <summary>
        /// Chooses a branch pipe model by usage and capacity through query 1, passing capacity /
        /// 3412.0 as text, so 34120 is sent as "10". Returns the customer model of the first row,
        /// or "Unknown" when none matches.
        /// </summary>
        private String getDivergentTubeModel(int capacity, NodeType childType)
        {
            String divideUsage = "Used for Mode Exchange Unit(3-pipe system)";
            String indoorUsage = "Used for Indoor Units";
            String usage = "";
            if (childType == NodeType.Model)
            {
                usage = divideUsage;
            }
            else if (childType == NodeType.Indoor)
            {
                usage = indoorUsage;
            }
            DataSet dataSet = database.getStaticAccess(con, 1, usage, (capacity / 3412.0).ToString());
            if (dataSet.Tables.Count > 0)
            {
                DataTable dataTable = dataSet.Tables[0];
                if ((dataTable.Rows.Count) > 0)
                {
                    String model = (string)(dataTable.Rows[0]["客户化"]);
                    return model;
                }
            }
            Console.WriteLine("can not get branch pipe type of capacity:{0}", capacity);
            return "Unknown";
        }

        /// <summary>
        /// Same six diameters as getPipeDimensionsOfOutdoor, but queried every time into a new
        /// dictionary, so revisePipeDimensions can change the result without touching the cache; no
        /// row gives null.
        /// </summary>
        private Dictionary<string, string> getOutdoorPipeDimensions(string model)
        {
            DataSet dataSet = database.getStaticAccess(con, 18, model);
            if (dataSet.Tables.Count > 0)
            {
                DataTable dataTable = dataSet.Tables[0];
                if ((dataTable.Rows.Count) > 0)
                {
                    String low_gas_mm = (dataTable.Rows[0]["低压气管尺寸国际制"]).ToString();
                    String low_gas_inch = (dataTable.Rows[0]["低压气管尺寸英制"]).ToString();
                    String high_gas_mm = (dataTable.Rows[0]["高压气管尺寸国际制"]).ToString();
                    String high_gas_inch = (dataTable.Rows[0]["高压气管尺寸英制"]).ToString();
                    String liquid_mm = (dataTable.Rows[0]["液管尺寸国际制"]).ToString();
                    String liquid_inch = (dataTable.Rows[0]["液管尺寸英制"]).ToString();

                    Dictionary<string, string> pipe_diemnsions = new Dictionary<string, string>();

                    pipe_diemnsions.Add("low_gas_mm", low_gas_mm);
                    pipe_diemnsions.Add("low_gas_inch", low_gas_inch);
                    pipe_diemnsions.Add("high_gas_mm", high_gas_mm);
                    pipe_diemnsions.Add("high_gas_inch", high_gas_inch);
                    pipe_diemnsions.Add("liquid_mm", liquid_mm);
                    pipe_diemnsions.Add("liquid_inch", liquid_inch);
                    return pipe_diemnsions;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up diameters by capacity, using type as the query id. Type 6 (mode converters)
        /// returns low gas, high gas and liquid keys; any other type, such as 11 for indoor stubs
        /// and 12 for branch runs, returns gas and liquid keys. No row gives null.
        /// </summary>
        private Dictionary<string, string> getPipeDimensions(int type, double capacity)
        {
            DataSet dataSet = database.getStaticAccess(con, type, capacity.ToString());
            if (dataSet.Tables.Count > 0)
            {
                DataTable dataTable = dataSet.Tables[0];
                if ((dataTable.Rows.Count) > 0)
                {
                    Dictionary<string, string> pipeInfo = new Dictionary<string, string>();
                    if (type != 6)
                    {

                        String gas_mm = (dataTable.Rows[0]["气管管径毫米"]).ToString();
                        String gas_inch = (dataTable.Rows[0]["气管管径英寸"]).ToString();
                        String liquid_mm = (dataTable.Rows[0]["液管管径毫米"]).ToString();
                        String liquid_inch = (dataTable.Rows[0]["液管管径英寸"]).ToString();
                        pipeInfo.Add("gas_mm", gas_mm);
                        pipeInfo.Add("gas_inch", gas_inch);
                        pipeInfo.Add("liquid_mm", liquid_mm);
                        pipeInfo.Add("liquid_inch", liquid_inch);
                    }
                    else
                    {
                        String low_gas_mm = (dataTable.Rows[0]["低压气管毫米"]).ToString();
                        String low_gas_inch = (dataTable.Rows[0]["低压气管英寸"]).ToString();
                        String high_gas_mm = (dataTable.Rows[0]["高压气管毫米"]).ToString();
                        String high_gas_inch = (dataTable.Rows[0]["高压气管英寸"]).ToString();
                        String liquid_mm = (dataTable.Rows[0]["液管毫米"]).ToString();
                        String liquid_inch = (dataTable.Rows[0]["液管英寸"]).ToString();
                        pipeInfo.Add("low_gas_mm", low_gas_mm);
                        pipeInfo.Add("low_gas_inch", low_gas_inch);
                        pipeInfo.Add("high_gas_mm", high_gas_mm);
                        pipeInfo.Add("high_gas_inch", high_gas_inch);
                        pipeInfo.Add("liquid_mm", liquid_mm);
                        pipeInfo.Add("liquid_inch", liquid_inch);
                    }
                    return pipeInfo;
                }

            }

            return null;
        }




        public void drawModelBlock(BlockNode bNode, Point start)
        {
        }


        /// <summary>
        /// Value from the last verify pass; 0 before any.
        /// </summary>
        public double getTotalCoolantSupplement()
        {
            return TotalCoolant;
        }

        #region verifyLength
        /// <summary>
        /// Sums every length label, taking each box's text from its RTF and dropping a trailing "m"
        /// or "ft"; other text counts 0, so labels 3m, 12m and 5m total 20. It also resets and sets
        /// MAIN_PIPE_LENGTH from the label at (0,1), and IDR_TO_NEAREST_BRANCH_MAX as the largest
        /// label at a position that also holds an indoor element.
        /// </summary>
        public double getTotalLength(Dictionary<string, Ele> LengthDict)
        {
            this.MAIN_PIPE_LENGTH = 0;
            this.IDR_TO_NEAREST_BRANCH_MAX = 0;
            int blockNodeTable_row = blockNodeTable.GetLength(0);
            int blockNodeTable_col = blockNodeTable.GetLength(1);
            double total = 0;
            Dictionary<string, Ele> elementPositonDict = board.getElementPositonDict();
            foreach (string key in LengthDict.Keys)
            {
                BoxTesto box = (BoxTesto)LengthDict[key];
                RichTextBox text = new RichTextBox();
                text.Rtf = box.rtf;
                String value = text.Text;
                double valueD = 0.0;
                // "m" is tested first; "10ft" ends in 't', so it reaches the second test.
                if (value.EndsWith("m"))
                {
                    valueD = Double.Parse(value.Substring(0, value.Length - 1));
                }
                else if (value.EndsWith("ft"))
                {
                    valueD = Double.Parse(value.Substring(0, value.Length - 2));
                }
                total = total + valueD;

                if (box.getPos().row == 0 && box.getPos().col == 1)
                {
                    MAIN_PIPE_LENGTH = valueD;
                }
                String eleName = NodeType.Indoor + "-" + box.getPos().row + "-" + box.getPos().col;
                if (elementPositonDict.ContainsKey(eleName))
                {
                    if (valueD > this.IDR_TO_NEAREST_BRANCH_MAX)
                    {
                        this.IDR_TO_NEAREST_BRANCH_MAX = valueD;
                    }
                }

            }
            TotalLength = total;
            return total;
        }

        /// <summary>
        /// Reads the length label stored for a position, parsed as in getTotalLength; a position
        /// without a label gives 0.
        /// </summary>
        private double getLineLength(Position pos)
        {
            String eleName = NodeType.Length + "-" + pos.row + "-" + pos.col;
            Dictionary<string, Ele> elementPositonDict = board.getElementPositonDict();
            double length = 0;
            if (elementPositonDict.ContainsKey(eleName))
            {
                BoxTesto box = (BoxTesto)elementPositonDict[eleName];
                RichTextBox text = new RichTextBox();
                text.Rtf = box.rtf;
                String value = text.Text;

                if (value.EndsWith("m"))
                {
                    length = Double.Parse(value.Substring(0, value.Length - 1));
                }
                else if (value.EndsWith("ft"))
                {
                    length = Double.Parse(value.Substring(0, value.Length - 2));
                }
            }

            return length;
        }


        /// <summary>
        /// 获得所有的室内机到分歧py管的长度。通过检测分歧py的位置题解实现的
        /// 
        /// </summary>
        private void getAllIndoorToFirstBranch()
        {
            // For each indoor in INDOOR_DICT the summed length to the outdoor cell is stored and
            // compared, and the maximum also records which cell is furthest. Heights split into
            // positives (largest kept) and negatives (most negative kept), and the spread is
            // highest minus lowest: deltas 2, −4 and 5 give upper 5, lower −4 and spread 9.
            double max = 0;
            double min = 10000;
            int idRow = 0;
            int idCol = 0;
            int toMinRow = 0;
            double deltaUpperMax = 0;
            double deltaUpperMin = 1000;
            double deltaLowerMin = 0;
            double deltaLowerMax = -1000;
            double deltaMin = 1000, deltaMax = -1000;
            // INDOOR_DICT must already be filled by getLengthDict. With it empty, the furthest
            // name comes from cell (0,0), the minimum stays 10000 and the spread is −1000 − 1000 =
            // −2000.
            foreach (int row in INDOOR_DICT.Keys)
            {
                IDR_MSG idr = INDOOR_DICT[row];
                double length = getIndoorToFirstBranch(row, idr.col);
                idr.length_to_fristbranch = length;
                if (length > max)
                {
                    max = length;
                    idRow = row;
                    idCol = idr.col;
                }

                if (length < min)
                {
                    min = length;
                    toMinRow = row;
                }
                // A height of exactly 0 counts toward the spread but toward neither the upper nor
                // the lower figure.
                double deltaHeight = blockNodeTable[idr.row, idr.col].deltaHeight;

                if (deltaHeight > deltaMax)
                {
                    deltaMax = deltaHeight;
                }
                if (deltaHeight < deltaMin)
                {
                    deltaMin = deltaHeight;
                }
                if (deltaHeight < 0)
                {
                    if (deltaHeight < deltaLowerMin)
                    {
                        deltaLowerMin = deltaHeight;
                    }
                    if (deltaHeight > deltaLowerMax)
                    {
                        deltaLowerMax = deltaHeight;
                    }
                }
                else if (deltaHeight > 0)
                {

                    if (deltaHeight > deltaUpperMax)
                    {
                        deltaUpperMax = deltaHeight;
                    }
                    if (deltaHeight < deltaUpperMin)
                    {

                        deltaUpperMin = deltaHeight;
                    }

                }



            }
            FurthestIndoorName = blockNodeTable[idRow, idCol].getNodeName();
            IDR_TO_FIRST_BRANCH_MAX = max;
            IDR_TO_FIRST_BRANCH_MIN = min;
            DELTAHEIGHT_LOWER_MIN = deltaLowerMin;
            DELTAHEIGHT_UPPER_MAX = deltaUpperMax;
            DELTAHEIGHT_IDU = deltaMax - deltaMin;
        }

        /// <summary>
        /// Largest of three values, but never below −1000: getMax(−2000, −3000, −4000) returns
        /// −1000.
        /// </summary>
        private double getMax(double a, double b, double c)
        {
            double max = -1000;
            if (a > max)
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
        /// 获取室内机到第一个分歧管或者py的长度。通过分歧py管的型号判断
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private double getIndoorToFirstBranch(int row, int col)
        {
            // Adds the indoor's own length label, then walks father links, adding the label of
            // each Branch or Model ancestor and stopping at the node at (0,0). Indoor 3, branch 5
            // and main branch at (0,1) 10 give 18. Every chain must reach (0,0); a null father on
            // the way throws.
            double length = 0;
            BlockNode b = blockNodeTable[row, col];
            BlockNode father = b.father;
            length += getLineLength(b.pos);
            while (father.pos.row != 0 || father.pos.col != 0)
            {
                NodeType type = father.type;
                if (type == NodeType.Branch)
                {
                    double curLength = getLineLength(father.pos);
                    length = length + curLength;
                }
                else if (type == NodeType.Model)
                {
                    double curLength = getLineLength(father.pos);
                    length = length + curLength;
                }
                father = father.father;
            }
            return length;
        }

        /// <summary>
        /// Takes the leftmost indoor in the bottom row and the lowest indoor in the rightmost
        /// column, then keeps the one with the larger row + col, ties going to the rightmost-column
        /// one: (4,2) against (3,4) gives (3,4). If neither search finds an indoor, (−1,−1) is
        /// returned.
        /// </summary>
        private Position getFurthestIndoor()
        {
            int blockNodeTable_row = blockNodeTable.GetLength(0);
            int blockNodeTable_col = blockNodeTable.GetLength(1);
            Position bottomPosition = new Position(-1, -1);
            Position rightPosition = new Position(-1, -1);
            for (int col = 0; col < blockNodeTable_col; col++)
            {
                BlockNode bNode = blockNodeTable[blockNodeTable_row - 1, col];
                if (bNode.type == NodeType.Indoor)
                {
                    bottomPosition = bNode.pos;
                    break;
                }
            }

            for (int row = blockNodeTable_row - 1; row >= 0; row--)
            {
                BlockNode bNode = blockNodeTable[row, blockNodeTable_col - 1];
                if (bNode.type == NodeType.Indoor)
                {
                    rightPosition = bNode.pos;
                    break;
                }
            }

            return getMaxPosition(bottomPosition, rightPosition);
        }

        /// <summary>
        /// Compares by row + col only.
        /// </summary>
        private Position getMaxPosition(Position a, Position b)
        {
            if (a.row + a.col > b.row + b.col)
            {
                return a;
            }
            else
            {
                return b;
            }
        }

        /// <summary>
        /// Recomputes every measured length from the labels now on the board and tests them in a
        /// fixed order; the first rule broken sets LENGTH_CHECKING_RESULT and returns false. A
        /// ceiling with no database row is 0, so any positive value then fails that rule.
        /// </summary>
        private Boolean checkLengthValidation()
        {
            Dictionary<string, Ele> elePositiondict = board.getElementPositonDict();
            // Must come first: it fills INDOOR_DICT for getAllIndoorToFirstBranch and picks out
            // the length labels the totals are built from.
            LENGTHDICT = getLengthDict(elePositiondict);
            TotalLength = getTotalLength(LENGTHDICT);
            getAllIndoorToFirstBranch();
            FurthestIndoorLength = IDR_TO_FIRST_BRANCH_MAX;
            // The furthest indoor's sum minus the main pipe label: 60 − 10 = 50.
            FirstBranchToFurthestIndoorLength = FurthestIndoorLength - getLineLength(new Position(0, 1));


            // Cleared before filling because Add throws on keys left from the previous check.
            LENGTH_INFO.Clear();
            LENGTH_INFO.Add(PipeType.TOTAL_LENGTH, TotalLength);
            LENGTH_INFO.Add(PipeType.EQUIVALENT_FIRST_BRANCH, FirstBranchToFurthestIndoorLength);
            LENGTH_INFO.Add(PipeType.DIFFERENCE_FARTHEST_AND_NEAREST_LENGTH, IDR_TO_FIRST_BRANCH_MAX - IDR_TO_FIRST_BRANCH_MIN);
            LENGTH_INFO.Add(PipeType.MAIN_PIPE, MAIN_PIPE_LENGTH);
            LENGTH_INFO.Add(PipeType.NEAEST_IDU, IDR_TO_NEAREST_BRANCH_MAX);
            LENGTH_INFO.Add(PipeType.ACTURE_FARTHEST_LENGTH, FurthestIndoorLength);
            LENGTH_INFO.Add(PipeType.HEIGHT_IDU, DELTAHEIGHT_IDU);
            LENGTH_INFO.Add(PipeType.HEIGHT_ODU_IDU_LOWER, DELTAHEIGHT_UPPER_MAX);
            LENGTH_INFO.Add(PipeType.HEIGHT_ODU_IDU_UPER, -DELTAHEIGHT_LOWER_MIN);
            // This entry holds the ceiling chosen by getFarthestIduLengthCeil rather than a
            // measured length.
            LENGTH_INFO.Add(PipeType.EQUIVALENT_FARTHEST_LENGTH, getFarthestIduLengthCeil());

            // Total length is checked first, and its message carries no indoor name.
            if (TotalLength > getPipeLengthCeiling(PipeType.TOTAL_LENGTH))
            {
                LENGTH_CHECKING_RESULT = LengthCheckingResult.TOTAL_LENGTH_EXCEED;
                return false;
            }
            else if (FirstBranchToFurthestIndoorLength > getPipeLengthCeiling(PipeType.EQUIVALENT_FIRST_BRANCH))
            {
                LENGTH_CHECKING_RESULT = LengthCheckingResult.FIRTHESTBRANCH_INDOOR_LENGTH_EXCEED + "\n[" + FurthestIndoorName + "]";
                return false;
            }
            else if ((IDR_TO_FIRST_BRANCH_MAX - IDR_TO_FIRST_BRANCH_MIN) > getPipeLengthCeiling(PipeType.DIFFERENCE_FARTHEST_AND_NEAREST_LENGTH))
            {
                LENGTH_CHECKING_RESULT = LengthCheckingResult.FARTHES_NEAREST_LENGTH_EXCEED + "\n[" + FurthestIndoorName + "]";
                return false;
            }
            else if (FurthestIndoorLength > getPipeLengthCeiling(PipeType.ACTURE_FARTHEST_LENGTH))
            {
                LENGTH_CHECKING_RESULT = LengthCheckingResult.FURTHEST_INDOOR_LENGTH_EXCEED + "\n[" + FurthestIndoorName + "]";
                return false;
            }
            else if (MAIN_PIPE_LENGTH > getPipeLengthCeiling(PipeType.MAIN_PIPE))
            {
                LENGTH_CHECKING_RESULT = LengthCheckingResult.MAIN_PIPE_EXCEED + "\n[" + FurthestIndoorName + "]";
                return false;
            }
            else if (IDR_TO_NEAREST_BRANCH_MAX > getPipeLengthCeiling(PipeType.NEAEST_IDU))
            {
                LENGTH_CHECKING_RESULT = LengthCheckingResult.IDU_TO_NEAREST_BRANCH + "\n[" + FurthestIndoorName + "]";
                return false;
            }

            return true;
        }
        /// <summary>
        /// 最远室内机的等效长度
        /// </summary>
        /// <returns></returns>
        private double getFarthestIduLengthCeil()
        {
            // Picks the allowed farthest length. Metric gives 40 unless total length is under
            // 1000, the farthest-minus-nearest difference is at most 40 and no indoor label
            // reaches 40, in which case it gives 90; British uses 131.25 or 295.25 with limits
            // 3280.75 and 131.25. Metric total 500, difference 30 and all indoor labels under 40
            // give 90; other unit settings keep 40.
            double farthestIndoorLengthF = 40;

            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                if (TotalLength >= 1000) return farthestIndoorLengthF;
                if ((IDR_TO_FIRST_BRANCH_MAX - IDR_TO_FIRST_BRANCH_MIN) > 40) return farthestIndoorLengthF;
                if (checkIfAllIDUtoNearestBranchExceed(40)) return farthestIndoorLengthF;
                farthestIndoorLengthF = 90;
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                farthestIndoorLengthF = 131.25;
                if (TotalLength >= 3280.75) return farthestIndoorLengthF;
                if ((IDR_TO_FIRST_BRANCH_MAX - IDR_TO_FIRST_BRANCH_MIN) > 131.25) return farthestIndoorLengthF;
                if (checkIfAllIDUtoNearestBranchExceed(131.25)) return farthestIndoorLengthF;
                farthestIndoorLengthF = 295.25;
            }

            return farthestIndoorLengthF;
        }

        /// <summary>
        /// Returns true as soon as any single indoor cell's own length label reaches ceilLength;
        /// columns are scanned right to left, and column 0 is never checked.
        /// </summary>
        private Boolean checkIfAllIDUtoNearestBranchExceed(double ceilLength)
        {
            int blockNodeTable_row = blockNodeTable.GetLength(0);
            int blockNodeTable_col = blockNodeTable.GetLength(1);
            for (int row = 0; row < blockNodeTable_row; row++)
            {
                for (int col = blockNodeTable_col - 1; col > 0; col--)
                {
                    BlockNode d = blockNodeTable[row, col];
                    log.DebugFormat("Node[{0},{1}] name is:{2}", row, col, d.getNodeName());
                    if (d.type == NodeType.Indoor)
                    {
                        Position curPos = new Position(row, col);
                        double length = getLineLength(curPos);
                        if (length >= ceilLength)
                            return true;
                    }

                }

            }
            return false;
        }

        #endregion


        #region coolant supplement of pipe
        /// <summary>
        /// 计算出管道的冷媒追加量
        /// </summary>
        /// <param name="LengthDict"></param>
        private double getCoolantOfADelta(Dictionary<string, Ele> LengthDict)
        {
            // Rounds the pipe supplement to 3 decimals, and both pipe entries in COOLANT_INFO
            // receive that rounded sum; the value returned follows the unit setting.
            double coolantOfA;
            coolantOfA = getCoolantByLengthType(LengthDict);
            CoolantSupplementOfA = coolantOfA;
            CoolantSupplementOfA_Pound = coolantOfA;

            CoolantSupplementOfA = Math.Round(CoolantSupplementOfA, 3);
            CoolantSupplementOfA_Pound = Math.Round(CoolantSupplementOfA_Pound, 3);
            // Removed before Add, because Add throws on an existing key.
            if (COOLANT_INFO.ContainsKey("PipeBolut_Coolant_Kg")) COOLANT_INFO.Remove("PipeBolut_Coolant_Kg");
            if (COOLANT_INFO.ContainsKey("PipeBolut_Coolant_Pound")) COOLANT_INFO.Remove("PipeBolut_Coolant_Pound");
            COOLANT_INFO.Add("PipeBolut_Coolant_Kg", CoolantSupplementOfA);
            COOLANT_INFO.Add("PipeBolut_Coolant_Pound", CoolantSupplementOfA_Pound);
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                return CoolantSupplementOfA_Pound;
            }
            else
            {
                return CoolantSupplementOfA;
            }


        }
        /// <summary>
        /// For each length label that has a diameter label at the same position, parses both and
        /// adds length × coolant per unit length of the liquid diameter; labels without a diameter
        /// label are skipped. PIPE_DICT is rebuilt with length per diameter along the way. 20 m of
        /// a liquid size at 0.05 kg/m adds 1.0.
        /// </summary>
        private double getCoolantByLengthType(Dictionary<string, Ele> LengthDict)
        {
            double supplyA = 0;
            Dictionary<string, Ele> elementPositonDict = board.getElementPositonDict();
            initPipeDict();
            foreach (string key in LengthDict.Keys)
            {

                BoxTesto lengthBox = (BoxTesto)LengthDict[key];
                String lineName = NodeType.Line + "-" + lengthBox.getPos().row + "-" + lengthBox.getPos().col;
                if (elementPositonDict.ContainsKey(lineName))
                {
                    RichTextBox lengthText = new RichTextBox();
                    lengthText.Rtf = lengthBox.rtf;
                    String lengthValueS = lengthText.Text;
                    double lengthValue = 0.0;
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        // The unit suffix is dropped by length alone: one character in metric
                        // ("12m"), two in British ("40ft").
                        lengthValueS = lengthValueS.Substring(0, lengthText.Text.Length - 1);
                        lengthValue = Double.Parse(lengthValueS);
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        lengthValueS = lengthValueS.Substring(0, lengthText.Text.Length - 2);
                        lengthValue = Double.Parse(lengthValueS);
                    }
                    BoxTesto textbox = (BoxTesto)elementPositonDict[lineName];
                    RichTextBox text = new RichTextBox();
                    text.Rtf = textbox.rtf;

                    // Two-pipe labels split into gas and liquid; three-pipe labels such as "a x
                    // b\n     x c" split into three, the middle part carrying the newline and
                    // spaces that Replace and Trim remove. Liquid is always the last part, and the
                    // first part (low gas on three-pipe runs) is filed as gas.
                    String[] pipeDiameters = text.Text.Split('x');
                    if (pipeDiameters.Length != 2 && pipeDiameters.Length != 3)
                    {
                        // A malformed label only raises a message box; processing goes on.
                        MessageBox.Show("wrong length info:" + text.Text);

                    }
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {

                        String gasDiameter = pipeDiameters[0].Replace("\n", "").Trim();
                        String liquidDiameter = "";
                        if (pipeDiameters.Length == 2)
                        {
                            liquidDiameter = pipeDiameters[1].Replace("\n", "").Trim();
                        }
                        else if (pipeDiameters.Length == 3)
                        {
                            liquidDiameter = pipeDiameters[2].Replace("\n", "").Trim();
                        }

                        addToPipeDict(gasDiameter, liquidDiameter, lengthValue);
                        Dictionary<string, double> diameterUnit = getCoolantSupplementUnit(liquidDiameter);
                        if (diameterUnit != null)
                        {
                            supplyA = supplyA + lengthValue * diameterUnit["kg/m"];
                        }
                        else
                        {
                            MessageBox.Show("can not find liquidPipeDiameter of " + liquidDiameter);
                        }
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {

                        String gasDiameter = pipeDiameters[0].Replace("\n", "").Trim();
                        String liquidDiameter = "";
                        if (pipeDiameters.Length == 2)
                        {
                            liquidDiameter = pipeDiameters[1].Replace("\n", "").Trim();
                        }
                        else if (pipeDiameters.Length == 3)
                        {
                            liquidDiameter = pipeDiameters[2].Replace("\n", "").Trim();
                        }

                        addToPipeDict_Inch(gasDiameter, liquidDiameter, lengthValue);
                        Dictionary<string, double> diameterUnit = getCoolantSupplementUnit(liquidDiameter);
                        if (diameterUnit != null)
                        {
                            supplyA = supplyA + lengthValue * diameterUnit["OZ/inch"];
                        }
                        else
                        {
                            MessageBox.Show("can not find liquidPipeDiameter of " + liquidDiameter);
                        }
                    }



                }

            }
            log.DebugFormat("coolant supply:{0}", supplyA);
            return supplyA;
        }

        /// <summary>
        /// Adds the length to the running metric totals for the gas and liquid diameters, starting
        /// a diameter at this length if it is new.
        /// </summary>
        private void addToPipeDict(String gasDiameter, String liquidDiameter, double length)
        {
            Dictionary<string, double> gas_dict = PIPE_DICT["gas_mm"];
            Dictionary<string, double> liquid_dict = PIPE_DICT["liquid_mm"];
            Dictionary<string, double> gas_inch_dict = PIPE_DICT["gas_inch"];
            Dictionary<string, double> liquid_inch_dict = PIPE_DICT["liquid_inch"];
            if (gas_dict.ContainsKey(gasDiameter))
            {
                double preL = gas_dict[gasDiameter];
                gas_dict.Remove(gasDiameter);
                gas_dict.Add(gasDiameter, preL + length);
            }
            else
            {
                gas_dict.Add(gasDiameter, length);
            }

            if (liquid_dict.ContainsKey(liquidDiameter))
            {
                double preL = liquid_dict[liquidDiameter];
                liquid_dict.Remove(liquidDiameter);
                liquid_dict.Add(liquidDiameter, preL + length);
            }
            else
            {
                liquid_dict.Add(liquidDiameter, length);
            }
        }

        /// <summary>
        /// Inch counterpart, adding to the gas_inch and liquid_inch totals.
        /// </summary>
        private void addToPipeDict_Inch(String gasDiameter, String liquidDiameter, double length)
        {
            Dictionary<string, double> gas_inch_dict = PIPE_DICT["gas_inch"];
            Dictionary<string, double> liquid_inch_dict = PIPE_DICT["liquid_inch"];
            addDiameterAndLength(gas_inch_dict, gasDiameter, length);
            addDiameterAndLength(liquid_inch_dict, liquidDiameter, length);
        }

        /// <summary>
        /// Adds length to the total for a diameter key, creating the key on first use: 5 then 7 for
        /// the same diameter gives 12.
        /// </summary>
        private void addDiameterAndLength(Dictionary<string, double> lengthDict, String diameter, double length)
        {
            if (lengthDict.ContainsKey(diameter))
            {
                double preValue = lengthDict[diameter];
                preValue += length;
                lengthDict.Remove(diameter);
                lengthDict.Add(diameter, preValue);
            }
            else
            {
                lengthDict.Add(diameter, length);
            }
        }


        /// <summary>
        /// 通过液管直径获得单位长度的冷媒追加量
        /// </summary>
        /// <param name="diameter"></param>
        /// <returns></returns>
        public Dictionary<String, double> getCoolantSupplementUnit(String diameter)
        {
            // Cached lookup of coolant per unit length for a liquid diameter, queried with id 16
            // in metric or 27 in British units. The row's kg/m and OZ/inch texts are both parsed
            // and cached together under the diameter text; no row gives null, which the caller
            // reports in a message box.
            if (DiameterToCoolantUnitDict.ContainsKey(diameter))
            {
                return DiameterToCoolantUnitDict[diameter];
            }
            DataSet dataSet = null;
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                dataSet = database.getStaticAccess(con, 16, diameter.ToString());
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                dataSet = database.getStaticAccess(con, 27, diameter.ToString());
            }

            if (dataSet.Tables.Count > 0)
            {
                DataTable dataTable = dataSet.Tables[0];
                if ((dataTable.Rows.Count) > 0)
                {
                    String kgm = (string)(dataTable.Rows[0]["千克每米"]);
                    String ozInch = (string)(dataTable.Rows[0]["OZ每英寸"]);
                    Dictionary<String, double> unit = new Dictionary<string, double>();
                    unit.Add("kg/m", Double.Parse(kgm));
                    unit.Add("OZ/inch", Double.Parse(ozInch));
                    DiameterToCoolantUnitDict.Add(diameter, unit);
                    return unit;
                }

            }
            return null;
        }


        #endregion




        /// <summary>
        /// Splits the board's position dictionary by key prefix: Length entries are returned, and
        /// each Indoor entry is recorded in INDOOR_DICT by its row after the dictionary is cleared.
        /// Because the key is the row, a second indoor element in the same row makes Add throw.
        /// </summary>
        private Dictionary<string, Ele> getLengthDict(Dictionary<string, Ele> ElePositionDict)
        {
            Dictionary<string, Ele> lengthBoxDict = new Dictionary<string, Ele>();
            INDOOR_DICT.Clear();
            foreach (string key in ElePositionDict.Keys)
            {
                Ele ele = ElePositionDict[key];
                if (key.StartsWith(NodeType.Length.ToString()))
                {
                    lengthBoxDict.Add(key, ElePositionDict[key]);
                }
                else if (key.StartsWith(NodeType.Indoor.ToString()))
                {
                    Position pos = ele.getPos();
                    INDOOR_DICT.Add(pos.row, new IDR_MSG(pos.row, pos.col));
                }

            }
            return lengthBoxDict;
        }


        /// <summary>
        /// 计算出组合外机的冷媒追加量
        /// </summary>
        /// <returns></returns>
        private double getCoolantOfB()
        {
            // Computes the combination supplement: for each capacity class in the combination it
            // queries the charge at the current indoor/outdoor ratio and non-fresh-air unit count,
            // and multiplies by the number of units in that class; two units of a class at 1.5 kg
            // give 3.0. Single units contribute 0.
            CoolantSupplementOfB = 0;
            CoolantSupplementOfB_Pound = 0;
            if (ODU_Combination.Contains("+"))//仅当为组合外机时有B
            {
                // Must run before the ratio and the query, since it also recounts FRESH100IDus,
                // which is subtracted from IDUs below.
                int idusCapacity = getTotalCapacityOfAllIndoors();
                // Both capacities are widened to double first, so the division is not truncated:
                // 96000 / 120000 gives 0.8, not 0.
                IDU_ODU_Capacity_Ratio = idusCapacity * 1.0 / (ODU_Capacity * 1.0);
                log.DebugFormat("idu capacity:{0},odu capacity:{1},idu/odu ratio c is:{2},outdoor combination:{3}", idusCapacity, ODU_Capacity, IDU_ODU_Capacity_Ratio, ODU_Combination);
                Dictionary<int, int> outdoorCombinaDict = getOutdoorCombinationDict(ODU_Combination);
                foreach (int capacity in outdoorCombinaDict.Keys)
                {
                    int count = outdoorCombinaDict[capacity];
                    DataSet dataSet = database.getCoolanBOfHeatRecovery(con, capacity, IDU_ODU_Capacity_Ratio, IDUs - FRESH100IDus);
                    if (dataSet.Tables.Count > 0)
                    {
                        DataTable dataTable = dataSet.Tables[0];
                        if ((dataTable.Rows.Count) > 0)
                        {
                            double b_kg = (double)(dataTable.Rows[0]["Refrigerant_Charging_B_Kg"]);
                            double b_pound = (double)(dataTable.Rows[0]["Refrigerant_Charging_B_Pound"]);
                            CoolantSupplementOfB = CoolantSupplementOfB + b_kg * count;
                            CoolantSupplementOfB_Pound = CoolantSupplementOfB_Pound + b_pound * count;
                        }
                    }
                }
            }
            // Indexer assignment replaces the entries left from the previous pass.
            COOLANT_INFO["ModuleBolut_Coolant_Kg"] = CoolantSupplementOfB;
            // The British figure is shown as ounces beside the pipe's ounces, so pounds x 16.
            COOLANT_INFO["ModuleBolut_Coolant_Pound"] = CoolantSupplementOfB_Pound * 16;
            log.Debug("Coolant Supplement Of B[Kg:" + CoolantSupplementOfB + ",Pound:" + CoolantSupplementOfB_Pound + "]");
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                return CoolantSupplementOfB_Pound * 16;
            }
            else
            {
                return CoolantSupplementOfB;
            }

        }

        /// <summary>
        /// Logs every key and value at debug level.
        /// </summary>
        public static void showDict(Dictionary<Int32, Int32> dict)
        {
            foreach (Int32 key in dict.Keys)
            {
                log.Debug("Key:" + key + ",Value:" + dict[key]);

            }
        }

        /// <summary>
        /// Counts units per capacity class in a combination text: "P72+Q96+R96" gives {72: 1, 96:
        /// 2}. Text without '+' is treated as a single unit, and parts that match no class are left
        /// out.
        /// </summary>
        public static Dictionary<int, int> getOutdoorCombinationDict(String outdoorCombination)
        {
            Dictionary<int, int> dict = new Dictionary<int, int>();
            log.DebugFormat("outdoor combination:{0}", outdoorCombination);
            if (outdoorCombination.Contains("+"))
            {
                String[] modelArray = outdoorCombination.Split('+');
                for (int row = 0; row < modelArray.Length; row++)
                {
                    dict = addToCombinationDict(modelArray[row], dict);
                }
            }
            else
            {
                dict = addToCombinationDict(outdoorCombination, dict);
            }
            showDict(dict);
            return dict;
        }

        /// <summary>
        /// Tests the substrings in the order 72, 96, 120, so a part containing more than one counts
        /// under the first; other parts leave the dictionary unchanged.
        /// </summary>
        private static Dictionary<int, int> addToCombinationDict(String outdoorModel, Dictionary<int, int> dict)
        {
            if (outdoorModel.Contains("72"))
            {
                dict = addSumToCombinationDict(72, dict);
            }
            else if (outdoorModel.Contains("96"))
            {
                dict = addSumToCombinationDict(96, dict);
            }
            else if (outdoorModel.Contains("120"))
            {
                dict = addSumToCombinationDict(120, dict);
            }
            return dict;
        }

        /// <summary>
        /// Adds one to a capacity's count, starting it at 1.
        /// </summary>
        private static Dictionary<int, int> addSumToCombinationDict(int capacity, Dictionary<int, int> dict)
        {
            if (dict.ContainsKey(capacity))
            {
                int value = dict[capacity];
                dict[capacity] = value + 1;
            }
            else
            {
                dict.Add(capacity, 1);
            }
            return dict;
        }

        /// <summary>
        /// Sums indoor capacities, taking at most one indoor per row: the scan runs from the last
        /// column leftward to column 1 and ends the row at the first Indoor cell. Units whose names
        /// contain the fresh-air marker substring are counted in FRESH100IDus instead of adding
        /// capacity.
        /// </summary>
        private int getTotalCapacityOfAllIndoors()
        {
            FRESH100IDus = 0;
            int sum = 0;
            int blockNodeTable_row = blockNodeTable.GetLength(0);
            int blockNodeTable_col = blockNodeTable.GetLength(1);
            for (int row = 0; row < blockNodeTable_row; row++)
            {
                for (int col = blockNodeTable_col - 1; col > 0; col--)
                {
                    BlockNode d = blockNodeTable[row, col];
                    log.DebugFormat("Node[{0},{1}] name is:{2}", row, col, d.getNodeName());
                    if (d.type == NodeType.Indoor)
                    {

                        if (d.getNodeName().Contains("VALVAFEN-NDX"))
                        {
                            FRESH100IDus += 1;
                            log.InfoFormat("node[{0},{1}] is 100% fresh air, do not calc capacity, indoor name:{2}!", row, col, d.getNodeName());
                        }
                        else
                        {
                            sum += d.getCapacity();
                        }
                        break;
                    }
                }
            }
            return sum;
        }

        /// <summary>
        /// Allowed value for a PipeType name from the Allowable_m column, cached once found; no row
        /// returns 0 and is not cached.
        /// </summary>
        private double getPipeLengthCeiling(String pipeType)
        {
            if (MAX_PIPE_LENGTH_DICT.ContainsKey(pipeType))
            {
                return MAX_PIPE_LENGTH_DICT[pipeType];
            }
            DataSet d = database.getStaticAccessWithTreepleParas(con, 1, pipeType);
            if (d.Tables.Count > 0)
            {
                DataTable t = d.Tables[0];
                if ((t.Rows.Count) > 0)
                {
                    double ceilingV = 0;
                    ceilingV = (double)(t.Rows[0]["Allowable_m"]);
                    MAX_PIPE_LENGTH_DICT.Add(pipeType, ceilingV);
                    return ceilingV;
                }
            }

            return 0;
        }


        /// <summary>
        /// True only after a verify pass whose length check passed.
        /// </summary>
        public Boolean isThisFormVerified()
        {
            return isPipeLinePicValid;
        }


        /// <summary>
        /// Returns the current PIPE_DICT instance, which the next coolant calculation clears and
        /// replaces.
        /// </summary>
        public Dictionary<string, Dictionary<string, double>> getPipeDict()
        {
            return PIPE_DICT;
        }

        /// <summary>
        /// Maps a converter's customer name to its model number via query 21; the name itself is
        /// returned when no row exists.
        /// </summary>
        private String getModelConverterType(String customerModel)
        {
            String model = customerModel;
            DataSet dataSet = database.getStaticAccess(con, 21, customerModel);
            if (dataSet.Tables.Count > 0)
            {
                DataTable dataTable = dataSet.Tables[0];
                if ((dataTable.Rows.Count) > 0)
                {
                    model = (string)(dataTable.Rows[0]["ModelNumber"]);

                }
            }

            return model;
        }


        /// <summary>
        /// 介质转换器的画法 
        /// ModelConveter需要根据内机的数量选择型号，同时需要显示出不用的线路，最多同时带8台内机。
        /// </summary>
        private void drawModelConverterBlock(BlockNode bNode, Point start, Position pos)
        {

            // Draws a mode converter by its model number, with branches set to the number of
            // entries in childrenForModelConverter; model numbers matching none of the four draw
            // nothing.
            String converterName = getModelConverterType(bNode.getNodeName());
            Console.WriteLine("ModelName:{0},CustomerName:{1}", converterName, bNode.getNodeName());
            int branches = bNode.childrenForModelConverter.Count;
            double length = getLineLength(pos);
            if (converterName == "NCHS1B(U)")
            {
                drawModelConverter_1B(start, pos, bNode.getNodeName());
            }
            else if (converterName == "NCHS2B(U)")
            {
                drawModelConverter_2B(start, pos, branches, bNode.getNodeName());
            }
            if (converterName == "NCHS4B(U)")
            {
                drawModelConverter_4B(start, pos, branches, bNode.getNodeName());
            }

            if (converterName == "NCHS8B(U)")
            {
                drawModelConverter_8B(start, pos, branches, bNode.getNodeName());
            }
        }

        /// <summary>
        /// Single-port converter: picture at the cell's left, name on top and one line from
        /// mid-cell to the right edge. The create pass puts a fixed length label on the incoming
        /// pipe at the cell's left edge. The verify pass sizes that pipe as three-pipe, by
        /// downstream capacity when fed from a branch, or from the outdoor model when fed directly,
        /// with enlarged sizes once the main pipe passes the limit.
        /// </summary>
        public void drawModelConverter_1B(Point start, Position pos, String name)
        {
            //1、介质转换器的图形绘制
            Bitmap picture = Resources.NCHS1B_U_;
            Point startP = new Point(start.X, start.Y + gridHeight / 8);
            Point endP = new Point(startP.X + gridHeight / 2, startP.Y + gridHeight * 3 / 4);

            board.drawImgBox(startP, endP, NodeType.Model, pos, name, name, picture);
            //2、介质转换器的文字绘制
            BoxTesto textBox = new BoxTesto(start.X, start.Y, start.X + gridWidth, start.Y + 20);
            board.drawText(textBox, name);
            //连接管
            //设备与分歧管道之间的连接管绘制
            if (!REDRAW)
            {
                String fixedLength = "3m";
                if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    fixedLength = "10ft";
                }
                BoxTesto boxTesto = new BoxTesto(start.X - 25, start.Y + 25, start.X, start.Y + 45, pos, NodeType.Length);
                board.addToElePositionDict(NodeType.Length, pos, boxTesto);
                board.drawText(boxTesto, fixedLength);
            }
            if (REDRAW)
            {
                BlockNode bNode = blockNodeTable[pos.row, pos.col];
                Dictionary<string, string> pipe_dimensions = new Dictionary<string, string>();
                if (bNode.father.type == NodeType.Branch)
                {
                    double capacity = bNode.getChildrenCapacity(bNode, blockNodeTable);
                    pipe_dimensions = getPipeDimensions(6, capacity);
                }
                else if (bNode.father.type == NodeType.Outdoor)
                {
                    MAIN_PIPE_LENGTH = getLineLength(pos);
                    if (checkIfMainPipeLengthExceed(MAIN_PIPE_LENGTH))
                    {
                        // The enlarged sizes are written into a fresh empty dictionary, so when
                        // the table has no row nothing is labelled.
                        pipe_dimensions = revisePipeDimensions(ODU_Model, pipe_dimensions);
                    }
                    else
                    {
                        pipe_dimensions = getOutdoorPipeDimensions(ODU_Model);
                    }
                }
                if (pipe_dimensions != null && pipe_dimensions.Count != 0)
                {
                    String dimensionText = "";
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        setLineNodeInfo(bNode, pipe_dimensions["liquid_mm"], pipe_dimensions["low_gas_mm"], pipe_dimensions["high_gas_mm"]);
                        // The label is low x high on one line and x liquid on the next, which the
                        // coolant pass splits into three parts.
                        dimensionText = pipe_dimensions["low_gas_mm"] + "x" + pipe_dimensions["high_gas_mm"] + "\n" + "x" + pipe_dimensions["liquid_mm"];
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        setLineNodeInfo(bNode, pipe_dimensions["liquid_inch"], pipe_dimensions["low_gas_inch"], pipe_dimensions["high_gas_inch"]);
                        dimensionText = pipe_dimensions["low_gas_inch"] + "x" + pipe_dimensions["high_gas_inch"] + "\n" + " x" + pipe_dimensions["liquid_inch"];
                    }

                    BoxTesto boxTesto2 = new BoxTesto(start.X - 45, start.Y + gridHeight / 2 + 10, start.X, start.Y + gridHeight, bNode.pos, NodeType.Line);
                    board.drawText(boxTesto2, dimensionText);
                    board.addToElePositionDict(NodeType.Line, pos, boxTesto2);

                }

            }
            //3、介质转换器与connect的连线绘制
            Point pointStart = new Point(start.X + gridWidth / 2, start.Y + gridHeight / 2);
            Point pointEnd = new Point(pointStart.X + gridWidth, pointStart.Y);
            board.drawLine(pointStart, pointEnd);
        }

        /// <summary>
        /// Two-port converter: if it feeds exactly one child and that child's capacity is at least
        /// MAX_CAPACITY, both ports are joined to it; otherwise each port gets its own line. The
        /// single child is read under key 0, so that key must exist.
        /// </summary>
        private void drawModelConverter_2B(Point start, Position pos, int branches, String modelConvertName)
        {
            BlockNode bNode = blockNodeTable[pos.row, pos.col];
            Dictionary<int, Position> childrenPos = bNode.childrenForModelConverter;
            if (childrenPos.Count == 1)
            {
                Position childPos = childrenPos[0];
                BlockNode childB = blockNodeTable[childPos.row, childPos.col];
                int capacity2 = childB.capacity;
                Console.WriteLine("Node:[{0}]'s capacity:{1}", childB.getNodeName(), capacity2);
                if (capacity2 >= MAX_CAPACITY)
                {
                    this.drawModelConverter_2B(start, pos, branches, true, modelConvertName);
                }
                else
                {
                    this.drawModelConverter_2B(start, pos, branches, false, modelConvertName);
                }

            }
            else
            {
                this.drawModelConverter_2B(start, pos, branches, false, modelConvertName);
            }
        }

        /// <summary>
        /// Draws the two-port converter; on the verify pass the incoming pipe is sized and labelled
        /// as in the single-port case.
        /// </summary>
        private void drawModelConverter_2B(Point start, Position pos, int branches, Boolean linked, String name)
        {
            //1、介质转换器的图形绘制
            Bitmap picture = Resources.NCHS2B_U_;
            Point startP = new Point(start.X, start.Y + gridWidth / 8);
            Point endP = new Point(startP.X + gridHeight / 2, startP.Y + gridHeight * 3 / 4);
            board.drawImgBox(startP, endP, NodeType.Model, pos, name, name, picture);
            //2、介质转换器的文字绘制
            BoxTesto textBox = new BoxTesto(start.X, start.Y, start.X + gridWidth, start.Y + 20);
            board.drawText(textBox, name);
            //*分歧py的连接管
            if (!REDRAW)
            {
                String fixedLength = "3m";
                if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    fixedLength = "10ft";
                }
                BoxTesto boxTesto = new BoxTesto(start.X - 25, start.Y + 25, start.X, start.Y + 45, pos, NodeType.Length);
                board.addToElePositionDict(NodeType.Length, pos, boxTesto);
                board.drawText(boxTesto, fixedLength);
            }
            if (REDRAW)
            {
                BlockNode bNode = blockNodeTable[pos.row, pos.col];
                int capacity = bNode.getChildrenCapacity(bNode, blockNodeTable);
                Dictionary<string, string> pipe_dimensions = new Dictionary<string, string>();
                if (bNode.father.type == NodeType.Branch)
                {
                    pipe_dimensions = getPipeDimensions(6, capacity);
                }
                else if (bNode.father.type == NodeType.Outdoor)
                {
                    MAIN_PIPE_LENGTH = getLineLength(pos);
                    if (checkIfMainPipeLengthExceed(MAIN_PIPE_LENGTH))
                    {
                        pipe_dimensions = revisePipeDimensions(this.ODU_Model, pipe_dimensions);
                    }
                    else
                    {
                        pipe_dimensions = getOutdoorPipeDimensions(ODU_Model);

                    }
                }
                if (pipe_dimensions != null && pipe_dimensions.Count != 0)
                {
                    String dimensionText = "";
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        setLineNodeInfo(bNode, pipe_dimensions["liquid_mm"], pipe_dimensions["low_gas_mm"], pipe_dimensions["high_gas_mm"]);
                        dimensionText = pipe_dimensions["low_gas_mm"] + "x" + pipe_dimensions["high_gas_mm"] + "\n" + "x" + pipe_dimensions["liquid_mm"];
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        setLineNodeInfo(bNode, pipe_dimensions["liquid_inch"], pipe_dimensions["low_gas_inch"], pipe_dimensions["high_gas_inch"]);
                        dimensionText = pipe_dimensions["low_gas_inch"] + "x" + pipe_dimensions["high_gas_inch"] + "\n" + " x" + pipe_dimensions["liquid_inch"];
                    }

                    BoxTesto boxTesto2 = new BoxTesto(start.X - 45, start.Y + gridHeight / 2 + 10, start.X, start.Y + gridHeight, bNode.pos, NodeType.Line);
                    board.drawText(boxTesto2, dimensionText);
                    board.addToElePositionDict(NodeType.Line, pos, boxTesto2);
                }
            }
            //3.介质转换器与分歧的连接管
            if (linked)
            {
                // Joined ports: an elbow from the upper quarter of the converter runs to x + 125
                // and turns down to mid-height, where the second port's straight line passes, so
                // both reach the same child. On the verify pass one extra branch pipe is counted,
                // chosen by the capacity of the node to the right.
                branches = 2;
                //if only have one branch connect with model converter and its capacity >= MAX_CAPACITY.
                Point point2 = new Point(start.X + gridWidth / 2, start.Y + gridHeight / 4);
                Point point3 = new Point(point2.X + gridWidth * 3 / 4, point2.Y);
                Point point4 = new Point(point3.X, point3.Y + gridHeight / 4);
                List<Point> pX1X2 = new List<Point>();
                pX1X2.Add(point2);
                pX1X2.Add(point3);
                pX1X2.Add(point4);
                drawLineList(pX1X2);
                //second branch is connected with model converter's line.
                Point pointStart = new Point(start.X + gridWidth / 2, start.Y + gridHeight / 2);
                Point pointEnd = new Point(pointStart.X + gridWidth, pointStart.Y);
                board.drawLine(pointStart, pointEnd);
                if (REDRAW)
                {
                    BlockNode nextB = blockNodeTable[pos.row, pos.col + 1];
                    int capacity2 = nextB.capacity;
                    String dModel = getDivergentTubeModel(capacity2, nextB.type);
                    addToBranchPipeDict(dModel);
                }
            }
            else
            {
                // Separate ports sit offset = 50 / (branches + 1) apart. Port 0 runs to x + 150
                // and bends to mid-height toward the child in this row; later ports end offset ×
                // row further left and drop to the cell bottom to continue below. With 2 ports
                // offset is 16: port 0 at y + 41, port 1 at y + 57 ending at x + 134.
                int offsetLength = gridHeight / 2 / (branches + 1);
                List<Point> list = new List<Point>();
                for (int row = 0; row < branches; row++)
                {

                    Point point0 = new Point(start.X + gridWidth / 2, start.Y + (row + 1) * offsetLength + gridHeight / 4);
                    Point point11 = new Point(point0.X + gridWidth - offsetLength * row, point0.Y);
                    Point point2;
                    if (row == 0)
                    {
                        point2 = new Point(point11.X, start.Y + gridHeight / 2);
                    }
                    else
                    {
                        point2 = new Point(point11.X, start.Y + gridHeight);
                    }
                    list.Add(point0);
                    list.Add(point11);
                    // The bend point is added only when its y differs from the horizontal end, so
                    // no zero-length segment is drawn.
                    if (point2.Y != point11.Y)
                    {
                        list.Add(point2);
                    }
                    drawLineList(list);
                    list.Clear();
                }
            }

        }

        /// <summary>
        /// Draws a polyline as segments between consecutive points; fewer than two points draw
        /// nothing. The pre-increment links point i to point i + 1 and advances the loop.
        /// </summary>
        public void drawLineList(List<Point> pointList)
        {
            int row = 0;
            while (row + 1 < pointList.Count)
            {
                Point start = pointList[row];
                Point end = pointList[++row];
                board.drawLine(start, end);
            }
        }

        /// <summary>
        /// Returns the drawing rows of extra lines that join a port to the one above, one for each
        /// child at or above MAX_CAPACITY. Each join inserts a line after its child's row and
        /// shifts later ones down: large children at keys 0 and 2 give rows 1 and 4.
        /// </summary>
        private List<int> getLinkedPos(Dictionary<int, Position> PosDict)
        {
            List<int> linkedRows = new List<int>();
            foreach (int key in PosDict.Keys)
            {

                Position childPos = PosDict[key];
                BlockNode childBNode = blockNodeTable[childPos.row, childPos.col];
                if (childBNode.capacity >= MAX_CAPACITY)
                {
                    int finalRow = key + linkedRows.Count + 1;
                    linkedRows.Add(finalRow);
                }
            }
            return linkedRows;
        }

        /// <summary>
        ///   4口介质转换器的实现
        /// </summary>
        /// <param name="start"></param>
        /// <param name="pos"></param>
        /// <param name="branches"></param>
        private void drawModelConverter_4B(Point start, Position pos, int branches, String modelConverterName)
        {
            // Four-port converter: ports are joined for large children only when there are at most
            // 3 children; the line count then grows by the number of joins.
            BlockNode node = blockNodeTable[pos.row, pos.col];
            Dictionary<int, Position> childrenPos = node.childrenForModelConverter;
            if (childrenPos.Count <= 3)
            {
                List<int> linkedRows = getLinkedPos(childrenPos);
                if (linkedRows.Count > 0)
                {
                    this.drawModelConverter_4B(start, pos, branches + linkedRows.Count, true, linkedRows, modelConverterName);
                }
                else
                {
                    this.drawModelConverter_4B(start, pos, branches, false, null, modelConverterName);
                }
            }
            else
            {
                this.drawModelConverter_4B(start, pos, branches, false, null, modelConverterName);
            }


        }

        /// <summary>
        /// Draws the four-port converter; the picture, name and incoming-pipe handling match the
        /// single-port case, and the line layout depends on whether any rows are joined.
        /// </summary>
        private void drawModelConverter_4B(Point start, Position pos, int branches, Boolean linked, List<int> linkedRows, String name)
        {
            //1、介质转换器的图形绘制
            Bitmap picture = Resources.NCHS4B_U_;
            Point startP = new Point(start.X, start.Y + gridWidth / 8);
            Point endP = new Point(startP.X + gridWidth / 2, startP.Y + gridHeight * 3 / 4);
            board.drawImgBox(startP, endP, NodeType.Model, pos, name, name, picture);
            //2、介质转换器的文字绘制
            BoxTesto textBox = new BoxTesto(start.X, start.Y, start.X + gridWidth, start.Y + 20);
            board.drawText(textBox, name);
            //*分歧py的连接管
            if (!REDRAW)
            {
                String fixedLength = "3m";
                if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    fixedLength = "10ft";
                }
                BoxTesto boxTesto = new BoxTesto(start.X - 25, start.Y + 25, start.X, start.Y + 45, pos, NodeType.Length);
                board.addToElePositionDict(NodeType.Length, pos, boxTesto);
                board.drawText(boxTesto, fixedLength);
            }
            if (REDRAW)
            {
                BlockNode bNode = blockNodeTable[pos.row, pos.col];
                Dictionary<string, string> pipe_dimensions = new Dictionary<string, string>();
                if (bNode.father.type == NodeType.Branch)
                {
                    double capacity = bNode.getChildrenCapacity(bNode, blockNodeTable);
                    pipe_dimensions = getPipeDimensions(6, capacity);
                }
                else if (bNode.father.type == NodeType.Outdoor)
                {
                    MAIN_PIPE_LENGTH = getLineLength(pos);
                    if (checkIfMainPipeLengthExceed(MAIN_PIPE_LENGTH))
                    {
                        pipe_dimensions = revisePipeDimensions(ODU_Model, pipe_dimensions);
                    }
                    else
                    {
                        pipe_dimensions = getOutdoorPipeDimensions(ODU_Model);
                    }

                }
                if (pipe_dimensions != null && pipe_dimensions.Count != 0)
                {
                    String dimensionText = "";
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        setLineNodeInfo(bNode, pipe_dimensions["liquid_mm"], pipe_dimensions["low_gas_mm"], pipe_dimensions["high_gas_mm"]);
                        dimensionText = pipe_dimensions["low_gas_mm"] + "x" + pipe_dimensions["high_gas_mm"] + "\n" + "x" + pipe_dimensions["liquid_mm"];
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        setLineNodeInfo(bNode, pipe_dimensions["liquid_inch"], pipe_dimensions["low_gas_inch"], pipe_dimensions["high_gas_inch"]);
                        dimensionText = pipe_dimensions["low_gas_inch"] + "x" + pipe_dimensions["high_gas_inch"] + "\n" + " x" + pipe_dimensions["liquid_inch"];
                    }
                    BoxTesto boxTesto2 = new BoxTesto(start.X - 45, start.Y + gridHeight / 2 + 10, start.X, start.Y + gridHeight, bNode.pos, NodeType.Line);
                    board.drawText(boxTesto2, dimensionText);
                    board.addToElePositionDict(NodeType.Line, pos, boxTesto2);
                }
            }
            // Without joins the layout matches the two-port case.
            if (!linked)
            {
                int offsetLength = gridHeight / 2 / (branches + 1);
                List<Point> lists = new List<Point>();
                for (int row = 0; row < branches; row++)
                {

                    Point point0 = new Point(start.X + gridWidth / 2, start.Y + (row + 1) * offsetLength + gridHeight / 4);
                    Point point11 = new Point(point0.X + gridWidth - offsetLength * row, point0.Y);
                    Point point2;
                    if (row == 0)
                    {
                        point2 = new Point(point11.X, start.Y + gridHeight / 2);
                    }
                    else
                    {
                        point2 = new Point(point11.X, start.Y + gridHeight);
                    }
                    lists.Add(point0);
                    lists.Add(point11);
                    if (point2.Y != point11.Y)
                    {
                        lists.Add(point2);
                    }
                    drawLineList(lists);
                    lists.Clear();
                }
            }
            else
            {
                // With joins, rows are spaced 50 / (lines + 1) apart vertically, while only
                // unjoined lines share the horizontal staggering, spaced 50 / (unjoined + 1).
                // Joined lines stop at half width and rise one row spacing to meet the line above.
                // Three lines with row 1 joined give spacings 12 and 16: row 0 ends at x + 150,
                // row 1 at x + 100 rising to row 0, row 2 at x + 134.
                int offsetLength = gridHeight / 2 / (branches + 1);
                int offsetLength2 = gridHeight / 2 / (branches + 1 - linkedRows.Count);
                List<Point> lists = new List<Point>();
                int singleRows = 0;
                for (int row = 0; row < branches; row++)
                {
                    Point point0 = new Point(start.X + gridWidth / 2, start.Y + (row + 1) * offsetLength + gridHeight / 4);
                    Point point11;
                    if (!linkedRows.Contains(row))
                    {
                        //这一条线并不与旁边的线相连接
                        point11 = new Point(point0.X + gridWidth - offsetLength2 * singleRows++, point0.Y);
                    }
                    else
                    {
                        point11 = new Point(point0.X + gridWidth / 2, point0.Y);
                    }
                    Point point2;
                    if (row == 0)
                    {
                        point2 = new Point(point11.X, start.Y + gridHeight / 2);
                    }
                    else
                    {
                        if (linkedRows.Contains(row))
                        {
                            point2 = new Point(point11.X, point11.Y - offsetLength);
                            // Each joined row counts one more branch pipe on the verify pass,
                            // chosen by the capacity of the node to the right of the converter.
                            if (REDRAW)
                            {
                                BlockNode nextB = blockNodeTable[pos.row, pos.col + 1];
                                int capacity2 = nextB.capacity;
                                String dModel = getDivergentTubeModel(capacity2, nextB.type);
                                addToBranchPipeDict(dModel);
                            }
                        }
                        else
                        {
                            point2 = new Point(point11.X, start.Y + gridHeight);
                        }

                    }
                    lists.Add(point0);
                    lists.Add(point11);
                    if (point2.Y != point11.Y)
                    {
                        lists.Add(point2);
                    }
                    drawLineList(lists);
                    lists.Clear();
                }
            }
        }

        /// <summary>
        /// 8口介质转换器的绘制
        /// 1)先判断需要的连线个数，绘制线
        /// 2)绘制图片
        /// </summary>
        /// <param name="start"></param>
        /// <param name="pos"></param>
        /// <param name="branches"></param>
        public void drawModelConverter_8B(Point start, Position pos, int branches, String modelConverterName)
        {
            // Eight-port converter: same rules as the four-port one, with joins allowed for up to
            // 7 children.
            BlockNode node = blockNodeTable[pos.row, pos.col];
            Dictionary<int, Position> childrenPos = node.childrenForModelConverter;
            if (childrenPos.Count <= 7)
            {
                List<int> linkedRows = getLinkedPos(childrenPos);
                if (linkedRows.Count > 0)
                {
                    this.drawModelConverter_8B(start, pos, branches + linkedRows.Count, true, linkedRows, modelConverterName);
                }
                else
                {
                    this.drawModelConverter_8B(start, pos, branches, false, null, modelConverterName);
                }
            }
            else
            {
                this.drawModelConverter_8B(start, pos, branches, false, null, modelConverterName);
            }

        }

        /// <summary>
        /// Draws the eight-port converter with the same picture, label, incoming-pipe and line
        /// layout rules as the four-port version.
        /// </summary>
        private void drawModelConverter_8B(Point start, Position pos, int branches, Boolean linked, List<int> linkedRows, String name)
        {
            //1、介质转换器的图形绘制
            Bitmap picture = Resources.NCHS8B_U_;
            Point startP = new Point(start.X, start.Y + gridWidth / 8);
            Point endP = new Point(startP.X + gridWidth / 2, startP.Y + gridHeight * 3 / 4);
            board.drawImgBox(startP, endP, NodeType.Model, pos, name, name, picture);
            //2、介质转换器的文字绘制
            BoxTesto textBox = new BoxTesto(start.X, start.Y, start.X + gridWidth, start.Y + 20);
            board.drawText(textBox, name);
            //分歧py管上的文字信息
            if (!REDRAW)
            {
                String fixedLength = "3m";
                if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    fixedLength = "10ft";
                }
                BoxTesto boxTesto = new BoxTesto(start.X - 25, start.Y + 25, start.X, start.Y + 45, pos, NodeType.Length);
                board.addToElePositionDict(NodeType.Length, pos, boxTesto);
                board.drawText(boxTesto, fixedLength);

            }
            if (REDRAW)
            {
                BlockNode bNode = blockNodeTable[pos.row, pos.col];
                Dictionary<string, string> pipe_dimensions = new Dictionary<string, string>();
                if (bNode.father.type == NodeType.Branch)
                {
                    double capacity = bNode.getChildrenCapacity(bNode, blockNodeTable);
                    pipe_dimensions = getPipeDimensions(6, capacity);
                }
                else if (bNode.father.type == NodeType.Outdoor)
                {
                    MAIN_PIPE_LENGTH = getLineLength(pos);
                    if (checkIfMainPipeLengthExceed(MAIN_PIPE_LENGTH))
                    {
                        pipe_dimensions = revisePipeDimensions(ODU_Model, pipe_dimensions);

                    }
                    else
                    {
                        pipe_dimensions = getOutdoorPipeDimensions(ODU_Model);
                    }
                }
                if (pipe_dimensions != null && pipe_dimensions.Count != 0)
                {
                    String dimensionText = "";
                    if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                    {
                        setLineNodeInfo(bNode, pipe_dimensions["liquid_mm"], pipe_dimensions["low_gas_mm"], pipe_dimensions["high_gas_mm"]);
                        dimensionText = pipe_dimensions["low_gas_mm"] + "x" + pipe_dimensions["high_gas_mm"] + "\n" + "x" + pipe_dimensions["liquid_mm"];
                    }
                    else if (Init.UNIT == Init.UNIT_BRITISH)
                    {
                        setLineNodeInfo(bNode, pipe_dimensions["liquid_inch"], pipe_dimensions["low_gas_inch"], pipe_dimensions["high_gas_inch"]);
                        dimensionText = pipe_dimensions["low_gas_inch"] + "x" + pipe_dimensions["high_gas_inch"] + "\n" + " x" + pipe_dimensions["liquid_inch"];
                    }
                    BoxTesto boxTesto2 = new BoxTesto(start.X - 45, start.Y + gridHeight / 2 + 10, start.X, start.Y + gridHeight, bNode.pos, NodeType.Line);
                    board.drawText(boxTesto2, dimensionText);
                    board.addToElePositionDict(NodeType.Line, pos, boxTesto2);
                }
            }
            if (!linked)
            {
                int offsetLength = gridHeight / 2 / (branches + 1);
                List<Point> lists = new List<Point>();
                for (int row = 0; row < branches; row++)
                {

                    Point point0 = new Point(start.X + gridWidth / 2, start.Y + (row + 1) * offsetLength + gridHeight / 4);
                    Point point11 = new Point(point0.X + gridWidth - offsetLength * row, point0.Y);
                    Point point2;
                    if (row == 0)
                    {
                        point2 = new Point(point11.X, start.Y + gridHeight / 2);
                    }
                    else
                    {
                        point2 = new Point(point11.X, start.Y + gridHeight);
                    }
                    lists.Add(point0);
                    lists.Add(point11);
                    if (point2.Y != point11.Y)
                    {
                        lists.Add(point2);
                    }
                    drawLineList(lists);
                    lists.Clear();
                }
            }
            else
            {
                int offsetLength = gridHeight / 2 / (branches + 1);
                int offsetLength2 = gridHeight / 2 / (branches + 1 - linkedRows.Count);
                List<Point> lists = new List<Point>();
                int singleRows = 0;
                for (int row = 0; row < branches; row++)
                {

                    Point point0 = new Point(start.X + gridWidth / 2, start.Y + (row + 1) * offsetLength + gridHeight / 4);
                    Point point11;
                    if (!linkedRows.Contains(row))
                    {
                        //这一条线并不与旁边的线相连接
                        point11 = new Point(point0.X + gridWidth - offsetLength2 * singleRows++, point0.Y);
                    }
                    else
                    {
                        //说明这一条线是和相邻的一条线是相连接的
                        point11 = new Point(point0.X + gridWidth / 2, point0.Y);
                    }
                    Point point2;
                    if (row == 0)
                    {
                        point2 = new Point(point11.X, start.Y + gridHeight / 2);
                    }
                    else
                    {
                        if (linkedRows.Contains(row))
                        {
                            point2 = new Point(point11.X, point11.Y - offsetLength);
                            if (REDRAW)
                            {
                                BlockNode nextB = blockNodeTable[pos.row, pos.col + 1];
                                int capacity2 = nextB.capacity;
                                String dModel = getDivergentTubeModel(capacity2, nextB.type);
                                addToBranchPipeDict(dModel);
                            }
                        }
                        else
                        {
                            point2 = new Point(point11.X, start.Y + gridHeight);
                        }
                    }
                    lists.Add(point0);
                    lists.Add(point11);
                    if (point2.Y != point11.Y)
                    {
                        lists.Add(point2);
                    }
                    drawLineList(lists);
                    lists.Clear();
                }
            }
        }


        /// <summary>
        /// Returns the live dictionary filled by the last length check.
        /// </summary>
        public Dictionary<string, double> GetLengthInfo()
        {
            return LENGTH_INFO;
        }

        /// <summary>
        /// Returns the live dictionary of pipe and combination supplements from the last verify
        /// pass.
        /// </summary>
        public Dictionary<string, double> GetCoolanInfo()
        {
            return COOLANT_INFO;
        }

        /// <summary>
        /// Returns the indoor model counts gathered on create passes.
        /// </summary>
        public Dictionary<string, int> GetIndoorModelToTypeDict()
        {
            return INDOOR_TYPE_T0_COUNT;
        }

        /// <summary>
        /// Returns the outdoor model counts gathered on create passes.
        /// </summary>
        public Dictionary<String, int> GetOutdoorModelToTypeDict()
        {
            return OUTDOOR_TYPE_T0_COUNT;
        }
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
