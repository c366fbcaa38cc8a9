/*
 * Builds a read-only check dialog for a refrigerant piping system. It compares measured pipe
 * lengths and height differences with limits read from database tables, shows the total added
 * coolant, and works out a corrected outdoor-unit capacity. The constructor does all the work in a
 * fixed order: it fills the grid, fills the coolant box, finds the height factor, then finds the
 * temperature factor. That order matters because the temperature step multiplies by the height
 * factor. Results stay on the instance for callers: a list of checked items and the corrected
 * capacity. A static list of indoor units whose pipe run is shorter than their height difference
 * is exposed through the nested limits class.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Text;
using WindowsApplication1.util;
using log4net;
using fennoVex.ADO;

namespace fennoVex.drawPicture
{
    /// <summary>
    /// Dialog form. Every check runs inside the constructor, so the grid, coolant text and
    /// corrected capacity are ready before the form is shown.
    /// </summary>
    public class SystemCheck_Lowtemp : System.Windows.Forms.Form
    {

        #region FIXED_PIPE_LENGTH    

        /**
     * Limitation of required pipe length among IDUS
     */
        public static class FIXED_PIPE_LENGTH
        {

            /// <summary>
            /// Limits are kept in pairs, a metre value and a feet value. The getters below pick one
            /// from the pair according to Init.UNIT.
            /// </summary>
            static readonly int MAX_MAIN_LENGTH_M = 90;
            static readonly int MAX_MAIN_LENGTH_FT = 295;

            /** * Max length m between IDU and the branch */
            static readonly int IDU_TO_BRANCH_M = 40;
            static readonly int IDU_TO_BRANCH_FT = 131;

            /** * Max length m between ODU and Hydro unit */
            static readonly int ODU_HYDRO_LENTH_M = 30;
            static readonly int ODU_HYDRO_LENTH_FT = 98;

            /** * Max height m from ODU to Hydro Unit*/
            static readonly int ODU_HYDRO_HEIGTH_M = 25;
            static readonly int ODU_HYDRO_HEIGTH_FT = 82;

            /** * Max length m from Hydro Unit to Water tank */
            static readonly int HYDRO_TANK_LENTH_M = 6;
            static readonly int HYDRO_TANK_LENTH_FT = 20;

            /// <summary>
            /// Returns the metre constant when Init.UNIT equals UNIT_INTERNATIONVER and the feet
            /// constant for any other unit setting. The other getters in this class follow the same
            /// rule.
            /// </summary>
            public static int getMaxMainLength()
            {
                if (Init.UNIT.Equals(Init.UNIT_INTERNATIONVER))
                {
                    return MAX_MAIN_LENGTH_M;
                }
                else
                {
                    return MAX_MAIN_LENGTH_FT;
                }
            }

            public static int getIduToBranchLength()
            {
                if (Init.UNIT.Equals(Init.UNIT_INTERNATIONVER))
                {
                    return IDU_TO_BRANCH_M;
                }
                else
                {
                    return IDU_TO_BRANCH_FT;
                }
            }

            public static int getOduToHydroHeigth()
            {
                if (Init.UNIT.Equals(Init.UNIT_INTERNATIONVER))
                {
                    return ODU_HYDRO_HEIGTH_M;
                }
                else
                {
                    return ODU_HYDRO_HEIGTH_FT;
                }
            }


            public static int getOduToHydroLength()
            {
                if (Init.UNIT.Equals(Init.UNIT_INTERNATIONVER))
                {
                    return ODU_HYDRO_LENTH_M;
                }
                else
                {
                    return ODU_HYDRO_LENTH_FT;
                }
            }


            public static int getHydroToWaterTankLength()
            {
                if (Init.UNIT.Equals(Init.UNIT_INTERNATIONVER))
                {
                    return HYDRO_TANK_LENTH_M;
                }
                else
                {
                    return HYDRO_TANK_LENTH_FT;
                }
            }


            /// <summary>
            /// Returns the shared static list of indoor unit names. It is null until a form
            /// instance finds at least one indoor unit whose pipe run is too short for its height.
            /// Each new form resets it to null, so the list belongs to the most recently built
            /// form.
            /// </summary>
            public static List<string> indoorLengthLack()
            {
                return INDOOR_LIST_LENGTH_LACK;
            }



        }
        #endregion

        /// <summary>
        /// Static, so it is shared by every instance. The constructor sets it to null, and the two
        /// grid loaders assign it only when the list they get is non-empty.
        /// </summary>
        private static List<string> INDOOR_LIST_LENGTH_LACK;

        /// <summary>
        /// Holds one checked grid row: the row label, both stored limits, the measured value and
        /// the result mark ("√", "x", "-" or empty). Values are set only in the constructor.
        /// </summary>
        public class LengthItem
        {
            private string lengthType;
            private double lengthLimit_M;
            private double lengthLimit_Feet;
            private double actualLength;
            private string result;

            public LengthItem(string type,double limit_m,double limit_f,double length,string result)
            {
                this.lengthType = type;
                this.lengthLimit_M = limit_m;
                this.lengthLimit_Feet = limit_f;
                this.actualLength = length;
                this.result = result;
            }

            public override String ToString()
            {

                return String.Format("Type:{0},Limit_Meter:{1},Limit_Feet:{2},ActuralLength:{3},Result:{4}", lengthType, lengthLimit_M, lengthLimit_Feet, actualLength,result);
            }

            public string getType()
            {
                return this.lengthType;
            }

            /// <summary>
            /// Despite the name, this returns the metre limit only under the international unit
            /// setting. Under any other setting it returns the feet limit.
            /// </summary>
            public double getLimit_M()
            {
                if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                {
                    return this.lengthLimit_M;
                }
                else
                {
                    return this.lengthLimit_Feet;
                }

            }

            public double getLimit_F()
            {
                return this.lengthLimit_Feet;
            }

            public double getActuralLength()
            {
                return this.actualLength;
            }

            public string getResult()
            {
                return this.result;
            }

        }

        /// <summary>
        /// Per-class log4net logger, keyed by the declaring type found through reflection.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private Init.PictureType systemType;
        private double INCH_EXCHANGE_METER = 0.3048;


        /// <summary>
        /// Maps pipe-type keys to measured lengths or heights. The constructor replaces it with the
        /// caller's dictionary. The height step reads the HEIGHT_IDU and TOTAL_LENGTH entries, and
        /// a missing key throws KeyNotFoundException.
        /// </summary>
        private Dictionary<String, Double> LengthInfo = new Dictionary<String, Double>();
        /// <summary>
        /// Holds coolant amounts under fixed kg and pound keys. The constructor replaces it with
        /// the caller's dictionary.
        /// </summary>
        private Dictionary<String, Double> CoolanInfo = new Dictionary<String, Double>();


        /// <summary>
        /// Sentinel for a length that cannot be measured. A row holding this value shows "-" in
        /// every value cell instead of a pass/fail mark.
        /// </summary>
        const double UNKWON_LENGTH = -10000;

        /// <summary>
        /// Filled by the grid loaders in the same order as the grid rows, except the extra
        /// indoor-shortfall row, which is not added here. It is cleared before each load.
        /// </summary>
        List<LengthItem> LENGHT_INFO_LIST = new List<LengthItem>();

        string ODU_MODEL = "UNKNOWN";
        double ODU_CAPACITY;
        double ODU_RATE;
        int selectedProjectId;
        string ODU_Type;

        /// <summary>
        /// Set by loadHeightAmandData. It stays 0 until that runs, so the capacity product is zero
        /// if the order of calls is changed.
        /// </summary>
        double HEIGHT_FACTOR;
        double TEMP_FACTOR;

        double CORRECTION_CAPACITY;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.DataGridViewTextBoxColumn PipeType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Allowable_m;
        private System.Windows.Forms.DataGridViewTextBoxColumn ActuralLength;
        private System.Windows.Forms.DataGridViewTextBoxColumn Result;

        /// <summary>
        /// Selects which pipeline form supplies the indoor nodes and line table for the indoor
        /// shortfall check. COMPACT has no branch there and yields an empty list.
        /// </summary>
        enum SystemType
        {
            LOWTEMPER,
            PHOTOVOLTAIC,
            HEATRECOVER,
            COMPACT
        }

        /// <summary>
        /// The rate is rounded to one decimal, half away from zero, because it is used as a lookup
        /// key for the temperature table; for example, 1.25 becomes 1.3. InitializeComponent must
        /// run first because the loaders write to the grid and text box.
        /// </summary>
        public SystemCheck_Lowtemp(int selectedProjectId, Dictionary<String, Double> lengthInfo, Dictionary<String, Double> coolanInfo,
            Init.PictureType systemType, string odr_model,double odr_capacity,double rate)
        {

            InitializeComponent();

            // Clears the shortfall list left by any earlier form before this instance computes its
            // own.
            INDOOR_LIST_LENGTH_LACK = null;

            this.selectedProjectId = selectedProjectId;

            this.LengthInfo = lengthInfo;
            this.CoolanInfo = coolanInfo;
            this.systemType = systemType;

            this.ODU_MODEL = odr_model;
            this.ODU_Type = LowTempPipeLine.getOutdoorType(odr_model);
            this.ODU_CAPACITY = odr_capacity;

            this.ODU_RATE = Math.Round(rate, 1, MidpointRounding.AwayFromZero);

            this.loadLengthData();
            this.loadCoolantData();

            // Height must come before temperature: loadTempAmandData computes CORRECTION_CAPACITY
            // from HEIGHT_FACTOR.
            this.loadHeightAmandData();
            this.loadTempAmandData();

            // Only English and Chinese have localized text. Any other language keeps the designer
            // text.
            switch (Init.selectlangle)
            {
                case "English":
                    this.getxml(Init.selectlangle);
                    break;
                case "Chinese":
                    this.getxml(Init.selectlangle);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Localizes column headers, top-level controls and the children of groupBox2. It matches
        /// each control's Name against the keys of the "system" section of the language XML.
        /// Controls inside groupBox1 other than the grid columns are not visited, and names with no
        /// matching key keep their current text.
        /// </summary>
        private void getxml(String name)
        {
            foreach (DataGridViewColumn dv in this.dataGridView1.Columns)
            {
                foreach (String key in XmlOperator.ReadXML(name, "system").Keys)
                {
                    if (key.Equals(dv.Name))
                    {
                        dv.HeaderText = XmlOperator.ReadXML(name, "system")[dv.Name];
                    }
                }

            }

            foreach (Control control in this.Controls)
            {
                foreach (String key in XmlOperator.ReadXML(name, "system").Keys)
                {
                    if (key.Equals(control.Name))
                    {
                        control.Text = XmlOperator.ReadXML(name, "system")[control.Name];
                    }
                }

            }

            foreach (Control control in this.groupBox2.Controls)
            {
                foreach (String key in XmlOperator.ReadXML(name, "system").Keys)
                {
                    if (key.Equals(control.Name))
                    {
                        control.Text = XmlOperator.ReadXML(name, "system")[control.Name];
                    }
                }

            }
        }

        /// <summary>
        /// Shows pipe coolant plus module coolant as one number. It reads the kg keys with a "(kg)"
        /// suffix under the international unit setting, and the pound keys with an "(OZ)" suffix
        /// otherwise.
        /// </summary>
        private void loadCoolantData()
        {

            DataGridViewRow dataRow = new DataGridViewRow();
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {

                textBox3.Text = (CoolanInfo["PipeBolut_Coolant_Kg"] + CoolanInfo["ModuleBolut_Coolant_Kg"]).ToString() + "(kg)";
            }
            else
            {

                textBox3.Text = (CoolanInfo["PipeBolut_Coolant_Pound"] + CoolanInfo["ModuleBolut_Coolant_Pound"]).ToString() + "(OZ)";

            }

            if (textBox3.Text.Equals("00"))
            {
                textBox3.Text = "0";
            }
        }

        /// <summary>
        /// Picks a temperature correction table from the system type and model text, then looks up
        /// a factor by rate, outdoor temperature and indoor temperature. It then sets the corrected
        /// capacity. A system type matched by none of the branches leaves the table name empty.
        /// </summary>
        private void loadTempAmandData()
        {


            string currentType = "";

            // Both temperatures are parsed from strings with Double.Parse, which throws on text
            // that is not numeric.
            double Odr_DBT = Double.Parse(Base.baseganqiucoldorroomout);
            double Idr_DBT = Double.Parse(Base.baseganqiucoldorroomin);


            Console.WriteLine("Before,Idr_DBT:{0},Odr_DBT:{1}", Idr_DBT, Odr_DBT);


            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                // Converts Fahrenheit to Celsius so the tables are always read in Celsius; for
                // example, 95 °F gives (95 − 32) / 1.8 = 35.
                Odr_DBT = (Odr_DBT - 32) / 1.8;
                Idr_DBT = (Idr_DBT - 32) / 1.8;
            }

            // The indoor dry-bulb temperature is kept within 20..34 so that it matches the table's
            // InDBT_ columns. Any value above 34 is set to 34.
            if (Idr_DBT < 20)
            {
                Idr_DBT = 20;
            }

            if (Idr_DBT > 34)
            {
                Idr_DBT = 34;
            }

            if (systemType == Init.PictureType.HeatRecoveryPipe)
            {
                if (ODU_MODEL.Contains("VQ72WM"))
                {
                    currentType = "热回收制冷温度修正72";
                }
                else
                {
                    currentType = "热回收制冷温度修正96";
                }
            }
            else if (systemType == Init.PictureType.LowTempPipe)
            {
                if (ODU_MODEL.Contains("36WL"))
                {
                    currentType = "低温制冷温度修正36";
                }
                else
                {
                    currentType = "低温制冷温度修正48";
                }
            }
            else if (systemType == Init.PictureType.PhotovoltaicPipe || systemType == Init.PictureType.CompactPipe)
            {
                if (ODU_MODEL.Contains("36WLT"))
                {
                    currentType = "光伏compact制冷温度修正36";
                }
                else
                {
                    currentType = "光伏compact制冷温度修正48";
                }
            }

            // Rounds up to whole degrees to form lookup keys; for example, 27.3 becomes 28. Only
            // the indoor value is clamped, so an outdoor value outside the table has no guard
            // here.
            int Odr_DBT_Index = (int)Math.Ceiling(Odr_DBT);
            int Idr_DBT_Index = (int)Math.Ceiling(Idr_DBT);

            double tempfactor = getTempCorrectionFactor(currentType, ODU_RATE, Odr_DBT_Index, Idr_DBT_Index);
            TEMP_FACTOR = tempfactor;

            // For example, a capacity of 10 with a height factor of 0.95 and a temperature factor
            // of 1.02 gives 9.69.
            CORRECTION_CAPACITY = ODU_CAPACITY * HEIGHT_FACTOR * TEMP_FACTOR;
        }

        /// <summary>
        /// Valid only after the constructor has finished, since it returns the value set by
        /// loadTempAmandData.
        /// </summary>
        public double getCorrectionCapacity()
        {
            return CORRECTION_CAPACITY;
        }

        /// <summary>
        /// Clamps the indoor height difference and the total pipe length to the table range for the
        /// system, snaps both to a multiple of 10, and reads the height correction factor. Heat
        /// recovery uses a height range of −90..50 and a length range of 10..165; every other type
        /// uses −40..50 and 10..150.
        /// </summary>
        private void loadHeightAmandData()
        {


            double height = 0;
            double pipeLength = 0;


            int maxHeight = 50;

            int midLowHeight = -90;

            int minLength = 10;

            int maxLength = 165;


            string currentType = "";

            //获得数据，并且对数据做调整。
            if (systemType == Init.PictureType.HeatRecoveryPipe)
            {
                // These repeat the defaults declared above, so each branch states its full range.
                maxHeight = 50;


                midLowHeight = -90;


                minLength = 10;
                maxLength = 165;

                height = LengthInfo[HeatRecoveryPipeLine.PipeType.HEIGHT_IDU];
                pipeLength = LengthInfo[HeatRecoveryPipeLine.PipeType.TOTAL_LENGTH];

                if (ODU_MODEL.Contains("VQ72WM"))
                {
                    currentType = "热回收高落差修正72";
                }
                else
                {
                    currentType = "热回收高落差修正96";
                }

            }
            else
            {

                maxHeight = 50;


                midLowHeight = -40;


                minLength = 10;
                maxLength = 150;

                height = LengthInfo[LowTempPipeLine.PipeType.HEIGHT_IDU];
                pipeLength = LengthInfo[LowTempPipeLine.PipeType.TOTAL_LENGTH];

                if (systemType == Init.PictureType.LowTempPipe)
                {

                    currentType = "低温系统高落差修正";



                }
                else if (systemType == Init.PictureType.PhotovoltaicPipe || systemType == Init.PictureType.CompactPipe)
                {

                    // A system type that is neither low-temperature, photovoltaic nor compact
                    // leaves the table name empty in this branch.
                    currentType = "光伏compact高落差修正";

                }

            }

            //根据限制，修正高差值和管长值。
            if (height < midLowHeight)
            {
                height = midLowHeight;
            }
            else if (height > maxHeight)
            {
                height = maxHeight;
            }

            if (pipeLength < minLength)
            {
                pipeLength = minLength;
            }
            else if (pipeLength > maxLength)
            {
                pipeLength = maxLength;
            }



            //把实际的高度和管长，变成10的整数倍。
            height += (height % 10) / 10 + 0.5 > 1.0 ? 10 - (height % 10) : -1 * (height % 10);
            pipeLength += (pipeLength % 10) / 10 + 0.5 > 1.0 ? 10 - (pipeLength % 10) : -1 * (pipeLength % 10);

            //采用相应的数据表格
            double factor = getHeightCorrectionFactor(currentType, (int)height, (int)pipeLength);

            HEIGHT_FACTOR = factor;
        }

        /// <summary>
        /// The row is chosen by the database helper from the table name, mode 1 and the height. The
        /// factor is read from the column named after the pipe length, for example "140". It falls
        /// back to 1 when no table or no row comes back. Double.Parse throws if the cell text is
        /// not numeric.
        /// </summary>
        private double getHeightCorrectionFactor(string tableName, int height, int pipeLength)
        {

            OleDbConnection conn = database.getOleDbConnection();
            DataSet set = database.getCorrectionFactor(conn, tableName, 1, height, pipeLength);

            double resultFactor = 1;

            if (set.Tables.Count > 0)
            {

                DataTable table = set.Tables[0];
                if (table.Rows.Count > 0)
                {
                    resultFactor = double.Parse(table.Rows[0][pipeLength.ToString()].ToString());
                }
            }

            return resultFactor;


        }

        /// <summary>
        /// Uses mode 2 with the rate and outdoor temperature to pick the row. The column is
        /// "InDBT_" plus the indoor temperature, for example "InDBT_27", since a whole-number
        /// double prints without decimals. It falls back to 1 when nothing is returned.
        /// </summary>
        private double getTempCorrectionFactor(string tableName, double rate, double odrDBT, double idrDBT)
        {
            OleDbConnection conn = database.getOleDbConnection();
            DataSet set = database.getCorrectionFactor(conn, tableName, 2, rate, odrDBT);

            double resultFactor = 1;

            if (set.Tables.Count > 0)
            {

                DataTable table = set.Tables[0];
                if (table.Rows.Count > 0)
                {

                    resultFactor = double.Parse(table.Rows[0]["InDBT_" + idrDBT].ToString());

                }
            }

            return resultFactor;

        }

        /// <summary>
        /// Returns the live list. Items added during construction are visible to the caller.
        /// </summary>
        public List<LengthItem> getLengthInfo()
        {
            return this.LENGHT_INFO_LIST;
        }

        /// <summary>
        /// Chooses the limit table and measurement source from the system type. A low-temperature
        /// system uses the low-temperature table only when the outdoor type is "lowtemp", and the
        /// heat recovery table when it is "heatpump". Any other outdoor type, and the compact
        /// system, adds no rows.
        /// </summary>
        private void loadLengthData()
        {

            LENGHT_INFO_LIST.Clear();

            if (systemType == Init.PictureType.LowTempPipe)
            {
                if (ODU_Type.Equals("lowtemp"))
                {
                    this.loadLengthData_LowTemp("低温系统管长限制");
                }
                else if(ODU_Type.Equals("heatpump"))
                {
                    this.loadLengthData_Heatrecovery(SystemType.LOWTEMPER);
                }

            }
            else if (systemType == Init.PictureType.HeatRecoveryPipe)
            {

                this.loadLengthData_Heatrecovery(SystemType.HEATRECOVER);

            }
            else if (systemType == Init.PictureType.PhotovoltaicPipe)
            {
                this.loadLengthData_Photovaltaic("光伏系统管长限制");
            }
           


        }


        /// <summary>
        /// Fills the grid from the heat recovery limit table. Each row's label is used directly as
        /// a key into LengthInfo. After the rows, it appends one summary row if any indoor unit's
        /// pipe run is shorter than its height difference. The type argument only chooses which
        /// pipeline supplies that check.
        /// </summary>
        private void loadLengthData_Heatrecovery(SystemType type)
        {

            string sql = "select * from 热回收管长限制条件";

            // Reads through the shared connection owned by mainHome. Fill opens and closes it if
            // it is not already open.
            OleDbDataAdapter adapter = new OleDbDataAdapter(sql, mainHome.con);

            DataSet ds = new DataSet();
            adapter.Fill(ds);

            dataGridView1.RowHeadersWidth = 45;
            dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string pipeType = (string)ds.Tables[0].Rows[i]["PipeType"];


                    // Rows for equivalent length are left out of the grid and of LENGHT_INFO_LIST
                    // entirely.
                    if (pipeType.Contains("(Equivalent length)"))
                    {
                        continue;
                    }



                    DataGridViewRow dataRow = new DataGridViewRow();

                    int count = dataGridView1.Rows.Add(dataRow);

                    dataGridView1.Rows[count].Cells[0].Value = pipeType;


                    double m = (double)ds.Tables[0].Rows[i]["Allowable_m"];
                    double feet = (double)ds.Tables[0].Rows[i]["Allowable_feet"];


                    // A label missing from LengthInfo shows a message box and gives 0. That 0 is
                    // then compared like a measured length.
                    double actualLength = GetActuralLength_Heatrecovery(pipeType);
                    // No conversion is applied; the same number is shown with an "ft" suffix under
                    // the British setting.
                    double actualLengthFt = actualLength;

                    string result = "";



                    if (actualLength != UNKWON_LENGTH)
                    {
                        if (Init.UNIT == Init.UNIT_BRITISH)
                        {
                            dataGridView1.Rows[count].Cells[1].Value = feet + "ft";
                            dataGridView1.Rows[count].Cells[2].Value = actualLengthFt + "ft";
                        }
                        else
                        {
                            dataGridView1.Rows[count].Cells[1].Value = m + "m";
                            dataGridView1.Rows[count].Cells[2].Value = actualLength + "m";

                        }


                        // Pass means measured ≤ limit, and equality counts as a pass; for example,
                        // 40 against a 40 m limit shows a green "√". If the unit setting is
                        // neither value, the display uses metres but cell 3 and result stay empty.
                        if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                        {
                            if (actualLength <= m)
                            {
                                result = "√";
                                dataGridView1.Rows[count].Cells[3].Value = result;
                                dataGridView1.Rows[count].Cells[3].Style.BackColor = Color.Green;
                            }
                            else
                            {
                                result = "x";
                                dataGridView1.Rows[count].Cells[3].Value = result;
                                dataGridView1.Rows[count].Cells[3].Style.BackColor = Color.Red;
                            }
                        }
                        else if (Init.UNIT == Init.UNIT_BRITISH)
                        {
                            if (actualLengthFt <= feet)
                            {
                                result = "√";
                                dataGridView1.Rows[count].Cells[3].Value = result;
                                dataGridView1.Rows[count].Cells[3].Style.BackColor = Color.Green;
                            }
                            else
                            {
                                result = "x";
                                dataGridView1.Rows[count].Cells[3].Value = result;
                                dataGridView1.Rows[count].Cells[3].Style.BackColor = Color.Red;
                            }
                        }

                    }
                    else
                    {
                        result = "-";
                        dataGridView1.Rows[count].Cells[1].Value = "-";
                        dataGridView1.Rows[count].Cells[2].Value = "-";
                        dataGridView1.Rows[count].Cells[3].Value = result;
                    }


                    LengthItem item = new LengthItem(pipeType, m, feet, actualLength, result);

                    LENGHT_INFO_LIST.Add(item);



                }

                // Runs once after all limit rows, so the summary row, if any, is always the last
                // grid row.
                List<string> indoorLengthLack = getIndoorLengthLackAccordingToSystem(type);

                if (indoorLengthLack != null && indoorLengthLack.Count > 0)
                {

                    INDOOR_LIST_LENGTH_LACK = indoorLengthLack;


                    DataGridViewRow dataRow = new DataGridViewRow();

                    int count = dataGridView1.Rows.Add(dataRow);

                    dataGridView1.Rows[count].Cells[0].Value = "Length of pipe from IDU to ODU is shorter than the height diffrence between them(streth the third column to see details)";
                    // The limit column holds a count such as "3 IDUS". The actual column holds the
                    // unit names, one per line.
                    dataGridView1.Rows[count].Cells[1].Value = indoorLengthLack.Count + " IDUS";
                    dataGridView1.Rows[count].Cells[2].Value = getFormatedStringBySplit(indoorLengthLack, '\n');

                    dataGridView1.Rows[count].Cells[3].Value = "x";
                    dataGridView1.Rows[count].Cells[3].Style.BackColor = Color.Red;

                }


            }


        }

        /// <summary>
        /// Photovoltaic limits share the low-temperature layout. The table name passed in also
        /// selects the photovoltaic branch for the indoor shortfall check.
        /// </summary>
        private void loadLengthData_Photovaltaic(string tableName)
        {

            this.loadLengthData_LowTemp(tableName);
        }


        /// <summary>
        /// Same grid-filling steps as the heat recovery loader. It differs in three ways:
        /// measurements come from a fixed label-to-key switch, the table name is a parameter, and
        /// the indoor check is chosen by a substring of that name.
        /// </summary>
        private void loadLengthData_LowTemp(string tableName)
        {

            string sql = "";
            sql = "select * from " + tableName;


            OleDbDataAdapter adapter = new OleDbDataAdapter(sql, mainHome.con);

            DataSet ds = new DataSet();
            adapter.Fill(ds);

            dataGridView1.RowHeadersWidth = 45;
            dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string pipeType = (string)ds.Tables[0].Rows[i]["PipeType"];


                    if (pipeType.Contains("(Equivalent length)"))
                    {
                        continue;
                    }




                    DataGridViewRow dataRow = new DataGridViewRow();

                    int count = dataGridView1.Rows.Add(dataRow);

                    dataGridView1.Rows[count].Cells[0].Value = pipeType;

                    double m = (double)ds.Tables[0].Rows[i]["Allowable_m"];
                    double feet = (double)ds.Tables[0].Rows[i]["Allowable_feet"];



                    // A label the switch does not know gives 0 rather than the unknown sentinel,
                    // so it is still compared with the limit.
                    double actualLength = GetActuralLength_Lowtemp(pipeType);


                    Console.WriteLine("Type:{0},Length:{1},Allowable length:{2}(m),Allowable length:{3}ft\n",
                        pipeType, actualLength, m,feet);


                    string result = "";



                    if (actualLength != UNKWON_LENGTH)
                    {
                        if (Init.UNIT == Init.UNIT_BRITISH)
                        {
                            dataGridView1.Rows[count].Cells[1].Value = feet + "ft";
                            dataGridView1.Rows[count].Cells[2].Value = actualLength + "ft";
                        }
                        else
                        {
                            dataGridView1.Rows[count].Cells[1].Value = m + "m";
                            dataGridView1.Rows[count].Cells[2].Value = actualLength + "m";

                        }


                        if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                        {
                            if (actualLength <= m)
                            {
                                result = "√";
                                dataGridView1.Rows[count].Cells[3].Value = result;
                                dataGridView1.Rows[count].Cells[3].Style.BackColor = Color.Green;
                            }
                            else
                            {
                                result = "x";
                                dataGridView1.Rows[count].Cells[3].Value = result;
                                dataGridView1.Rows[count].Cells[3].Style.BackColor = Color.Red;
                            }
                        }
                        else if (Init.UNIT == Init.UNIT_BRITISH)
                        {
                            if (actualLength <= feet)
                            {
                                result = "√";
                                dataGridView1.Rows[count].Cells[3].Value = result;
                                dataGridView1.Rows[count].Cells[3].Style.BackColor = Color.Green;
                            }
                            else
                            {
                                result = "x";
                                dataGridView1.Rows[count].Cells[3].Value = result;
                                dataGridView1.Rows[count].Cells[3].Style.BackColor = Color.Red;
                            }
                        }

                    }
                    else
                    {
                        result = "-";
                        dataGridView1.Rows[count].Cells[1].Value = "-";
                        dataGridView1.Rows[count].Cells[2].Value = "-";
                        dataGridView1.Rows[count].Cells[3].Value = result;
                    }


                    LengthItem item = new LengthItem(pipeType, m, feet, actualLength, result);

                    LENGHT_INFO_LIST.Add(item);

                }

                // The substring test matches the table name passed for the low-temperature path or
                // for the photovoltaic path. Any other name keeps this empty list and adds no
                // summary row.
                List<string> indoorLengthLack = new List<string>();


                if (tableName.Contains("低温"))
                {
                    indoorLengthLack = getIndoorLengthLackAccordingToSystem(SystemType.LOWTEMPER);
                }
                else if (tableName.Contains("光伏"))
                {
                    indoorLengthLack = getIndoorLengthLackAccordingToSystem(SystemType.PHOTOVOLTAIC);
                }


                if (indoorLengthLack != null && indoorLengthLack.Count > 0)
                {
                    INDOOR_LIST_LENGTH_LACK = indoorLengthLack;

                    DataGridViewRow dataRow = new DataGridViewRow();

                    int count = dataGridView1.Rows.Add(dataRow);

                    dataGridView1.Rows[count].Cells[0].Value = "Length of pipe from IDU to ODU is shorter than the height diffrence between them(streth the third column to see details)";
                    dataGridView1.Rows[count].Cells[1].Value = indoorLengthLack.Count + " IDUS";
                    dataGridView1.Rows[count].Cells[2].Value = getFormatedStringBySplit(indoorLengthLack, '\n');

                    dataGridView1.Rows[count].Cells[3].Value = "x";
                    dataGridView1.Rows[count].Cells[3].Style.BackColor = Color.Red;

                }



            }

        }

        /// <summary>
        /// Joins the names with the separator placed after every item, including the last; for
        /// example, "A" and "B" give "A\nB\n". An empty list gives an empty string.
        /// </summary>
        public static string getFormatedStringBySplit(List<string> indoors, char spliter)
        {
            StringBuilder builder = new StringBuilder();

            foreach (string indoor in indoors)
            {
                builder.Append(indoor);
                builder.Append(spliter);
            }

            return builder.ToString();
        }



        /// <summary>
        /// Gets the indoor node list and the line grid for the selected project from the pipeline
        /// form of the matching system, then runs the shortfall check. COMPACT falls through and
        /// returns an empty list.
        /// </summary>
        private List<string> getIndoorLengthLackAccordingToSystem(SystemType systype)
        {
            List<string> lengthLackIndoor = new List<string>();

            if (systype == SystemType.LOWTEMPER)
            {
                LowTempPipeForm pipeForm = mainHome.getPipeline();
                List<BlockNode> indoorList = pipeForm.getIndoorList(selectedProjectId);
                // The project id is used as an index into the static table collection, so it must
                // have an entry there.
                LineInfo[,] lineTable = LowTempPipeForm.lineNodeTableList[selectedProjectId];

                lengthLackIndoor = this.getIndoorLenthLack(indoorList, lineTable);
            }
            else if (systype == SystemType.HEATRECOVER)
            {
                HeatRecoveryPipeForm heatForm = heat.getheatPipeline();
                List<BlockNode> indoorList = heatForm.getIndoorList(selectedProjectId);
                LineInfo[,] lineTable = HeatRecoveryPipeForm.lineNodeTableList[selectedProjectId];

                lengthLackIndoor = this.getIndoorLenthLack(indoorList, lineTable);
            }

            else if (systype == SystemType.PHOTOVOLTAIC)
            {
                PhotovoltaicPipeForm photovlatilForm = VRF.getPipeline();
                List<BlockNode> indoorList = photovlatilForm.getIndoorList(selectedProjectId);
                LineInfo[,] lineTable = PhotovoltaicPipeForm.lineNodeTableList[selectedProjectId];
                lengthLackIndoor = this.getIndoorLenthLack(indoorList, lineTable);
            }

            return lengthLackIndoor;
        }


        /// <summary>
        /// For each indoor node, it sums the line lengths stored at the grid cells of the node and
        /// of each ancestor, following father links up to the root. Cells with no line add nothing.
        /// A node is listed when the absolute value of its height difference is greater than that
        /// sum; for example, lines of 5 and 8 give 13, and a deltaHeight of −15 is listed.
        /// </summary>
        private List<string> getIndoorLenthLack(List<BlockNode> indoorList, LineInfo[,] lineTable)
        {

            List<string> indoor_lengion_lack = new List<string>();
            for (int i = 0; i < indoorList.Count; i++)
            {

                double length = 0;
                BlockNode parNode = indoorList[i];

                do
                {
                    if (lineTable[parNode.pos.row, parNode.pos.col] != null)
                    {
                        length += lineTable[parNode.pos.row, parNode.pos.col].length;
                    }

                    parNode = parNode.father;
                }
                while (parNode != null);



                if (Math.Abs(indoorList[i].deltaHeight) > length)
                {
                   

                    indoor_lengion_lack.Add(indoorList[i].getNodeName());

                }


            }

            return indoor_lengion_lack;
        }

        /// <summary>
        /// Maps the fixed row labels to LengthInfo keys. Both first-branch labels read the same
        /// equivalent-length entry, and any other label returns 0.
        /// </summary>
        private double GetActuralLength_Lowtemp(string pipeType)
        {
            double actualLength = 0;
            switch (pipeType)
            {
                case "Total length":
                    actualLength = LengthInfo[LowTempPipeLine.PipeType.TOTAL_LENGTH];
                    break;
                case "Length of farthest pipe(Actual length)":
                    actualLength = LengthInfo[LowTempPipeLine.PipeType.ACTURE_FARTHEST_LENGTH];
                    break;
                case "Length of farthest pipe(Equivalent length)":
                    actualLength = LengthInfo[LowTempPipeLine.PipeType.EQUIVALENT_FARTHEST_LENGTH];
                    break;
                case "From the first branch to the farthest IDU":
                case "Equivalent from the first branch to the farthest IDU":
                    actualLength = LengthInfo[LowTempPipeLine.PipeType.EQUIVALENT_FIRST_BRANCH];
                    break;
                // Only the photovoltaic table lists these two rows; its line reports both lengths.
                case "Maximum length of Main pipe":
                    actualLength = LengthInfo[LowTempPipeLine.PipeType.MAIN_PIPE];
                    break;
                case "Difference of the pipelength from the farthest IDU to the nearest IDU":
                    actualLength = LengthInfo[LowTempPipeLine.PipeType.DIFFERENCE_FARTHEST_AND_NEAREST_LENGTH];
                    break;
                case "Height difference between ODU & IDU(ODU at upper)":
                    actualLength = LengthInfo[LowTempPipeLine.PipeType.HEIGHT_ODU_IDU_UPER];
                    break;
                case "Height difference between ODU & IDU(ODU at lower)":
                    actualLength = LengthInfo[LowTempPipeLine.PipeType.HEIGHT_ODU_IDU_LOWER];
                    break;
                case "Height difference between IDU":
                    actualLength = LengthInfo[LowTempPipeLine.PipeType.HEIGHT_IDU];
                    break;

            }

            return actualLength;
        }

        /// <summary>
        /// Uses the row label itself as the dictionary key. When the key is missing it shows a
        /// blocking message box and returns 0.
        /// </summary>
        private double GetActuralLength_Heatrecovery(string pipeType)
        {


            double actualLength = 0;

            if (this.LengthInfo.ContainsKey(pipeType))
            {
                return this.LengthInfo[pipeType];
            }
            else
            {
                MessageBox.Show("can not find pipe type:" + pipeType);
                return actualLength;

            }


        }


        /// <summary>
        /// Empty handler with no body. All loading is done in the constructor.
        /// </summary>
        private void SystemCheck_Lowtemp_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The OK and Cancel buttons both only close the form. Cancel is also the form's
        /// CancelButton with DialogResult.Cancel, so Esc closes the form as well.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {



            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Disposes designer components only when called from Dispose(true), then lets the base
        /// form release its own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The grid column order (pipe type, limit, actual length, result) fixes
        /// the cell indexes 0..3 that the loaders write to, and the column Names are the keys used
        /// for localization.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.PipeType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Allowable_m = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActuralLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PipeType,
            this.Allowable_m,
            this.ActuralLength,
            this.Result});
            this.dataGridView1.Location = new System.Drawing.Point(14, 20);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(707, 270);
            this.dataGridView1.TabIndex = 0;
            // 
            // PipeType
            // 
            this.PipeType.HeaderText = "管道类型";
            this.PipeType.Name = "PipeType";
            this.PipeType.ReadOnly = true;
            this.PipeType.Width = 400;
            // 
            // Allowable_m
            // 
            this.Allowable_m.HeaderText = "长度限制";
            this.Allowable_m.Name = "Allowable_m";
            this.Allowable_m.ReadOnly = true;
            this.Allowable_m.Width = 80;
            // 
            // ActuralLength
            // 
            this.ActuralLength.DataPropertyName = "Allowable_feet";
            this.ActuralLength.HeaderText = "实际长度";
            this.ActuralLength.Name = "ActuralLength";
            this.ActuralLength.ReadOnly = true;
            this.ActuralLength.Width = 80;
            // 
            // Result
            // 
            this.Result.DataPropertyName = "FittingPipe";
            this.Result.HeaderText = "校验结果";
            this.Result.Name = "Result";
            this.Result.ReadOnly = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Location = new System.Drawing.Point(50, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(741, 309);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "管长限制";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBox3);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(64, 361);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(424, 114);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "冷媒追加";
            // 
            // textBox3
            // 
            this.textBox3.Enabled = false;
            this.textBox3.Location = new System.Drawing.Point(268, 50);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(106, 21);
            this.textBox3.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "冷媒追加量";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(534, 411);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(700, 411);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "Cancle";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // SystemCheck_Lowtemp
            // 
            this.AcceptButton = this.button1;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(842, 501);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "SystemCheck_Lowtemp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SystemCheck";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
