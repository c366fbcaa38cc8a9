/*
 * Builds a window that draws a gas and liquid pipe diagram for each outdoor unit and the indoor
 * units under it, and saves those diagrams as image files or DXF files. The constructor reads a
 * TreeView whose root nodes are outdoor units and whose children are indoor units. It parses each
 * node's "model-name" text into Outdoor and Indoor objects and keeps one AircondUnit per outdoor
 * unit in a static list. Each unit gets a radio button in flowLayoutPanel2; choosing one rebuilds
 * flowLayoutPanel1 through showPipeline as rows of five cells (outdoor column, pipe drawing,
 * indoor picture, indoor button, filler), with pipe sizes and branch tube models looked up in the
 * database by summed cooling capacity. Saving pages the panel with scroll messages, and the static
 * y and height fields are shared between saveImage and the panel's Scroll handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fennoVex.ADO;
using static fennoVex.dao;
using static fennoVex.VRFIndoorUnit;
using System.Data.OleDb;
using System.Runtime.InteropServices;

namespace fennoVex
{
    public class VRFPipeline : Form
    {
        /// <summary>
        /// Win32 SendMessage, used to send WM_VSCROLL page-down and scroll-to-top messages to
        /// flowLayoutPanel1 while its content is captured.
        /// </summary>
        [DllImport("User32.dll")]
        static extern int SendMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

        /// <summary>
        /// Connection passed to every database.getStaticAccess lookup, so it must be set before the
        /// first showPipeline call.
        /// </summary>
        private OleDbConnection con;
        /// <summary>
        /// Instance field, initialised after the static fields below, so it evaluates to (60, 30):
        /// the vertical middle of a 60 px row.
        /// </summary>
        private PointF centerPoint = new PointF(bitmapOfIndorWidth, indoorHeight / 2);
        private static int indoorWidth = 120;
        private static int indoorHeight = 60;
        /// <summary>
        /// 60, because indoorHeight is initialised on the line before it; the pipe cell is five of
        /// these wide (300 px), and the vertical pipe sits at 3 × 60 = 180.
        /// </summary>
        private static int bitmapOfIndorWidth = indoorHeight;
        /// <summary>
        /// Win32 message and scroll codes: WM_VSCROLL asks for a vertical scroll, SB_TOP scrolls to
        /// the top, SB_PAGEDOWN scrolls one page down.
        /// </summary>
        private const int WM_VSCROLL = 0x115;
        private const int SB_TOP = 6;
        /// <summary>
        /// Set to 10 rows × 60 = 600 in the constructor; saveImage only raises height from zero
        /// when height is below this value.
        /// </summary>
        private static int maxHeight;
        private const int SB_PAGEDOWN = 3;
        /// <summary>
        /// Vertical offset inside the saved bitmap where the next panel capture is drawn; advanced
        /// by flowLayoutPanel1_Scroll and reset to 0 by saveImage.
        /// </summary>
        private static int y = 0;
        /// <summary>
        /// Content height still to be paged through while saving; saveImage sets it and the Scroll
        /// handler lowers it by one panel height per scroll.
        /// </summary>
        private static int height;
        private int currentOutdoorID = 0;
        /// <summary>
        /// Key is the outdoor index (also the radio button TabIndex); value holds that unit's
        /// indoor buttons in indoor order, filled the first time the unit is drawn.
        /// </summary>
        private Dictionary<int, List<Button>> outdoor2IndoorButtonList;
        /// <summary>
        /// Static so the static drawAircondUnitDXF can read it; each new form replaces it, so it
        /// reflects the last form built.
        /// </summary>
        private static List<AircondUnit> AircondionerUnitList;
        /// <summary>
        /// Index of the indoor button last clicked; -1 means none is selected.
        /// </summary>
        private static int currentIndorID = -1;
        private static VRFPipeline pipeline = null;
        public static VRFPipeline getInstance()
        {
            if (pipeline == null)
            {

            }
            return pipeline;
        }
        /// <summary>
        /// The order matters: designer controls must exist before the Scroll subscription, and con
        /// must be open before showOutdoorList, which draws the first unit and queries the
        /// database.
        /// </summary>
        public VRFPipeline(TreeView outdoor_unit)
        {
            InitializeComponent();
            con = database.getOleDbConnection();
            outdoor2IndoorButtonList = new Dictionary<int, List<Button>>();
            // Reset here so the count guard in showOutdoorList adds each outdoor unit exactly once
            // per form.
            AircondionerUnitList = new List<AircondUnit>();
            maxHeight = 10 * indoorHeight;
            flowLayoutPanel1.Scroll += new ScrollEventHandler(flowLayoutPanel1_Scroll);

            //树形结构的根节点为室外机信息
            TreeNodeCollection outdoorCollection = outdoor_unit.Nodes;
            // Only logs the tree; it does not change the nodes or any field.
            showTreeNodes(outdoorCollection);
            // An empty tree leaves both panels empty and the unit list empty.
            if (outdoorCollection.Count > 0)
            {
                showOutdoorList(outdoorCollection);
            }
        }


        /// <summary>
        /// Writes each outdoor node's text and the text of its child indoor nodes to the console,
        /// in tree order.
        /// </summary>
        public void showTreeNodes(TreeNodeCollection outdoorCollection)
        {

            foreach (TreeNode outdoorNode in outdoorCollection)//第一层root节点
            {
                string nodeText = outdoorNode.Text;
                Console.WriteLine("+++++OutdoorName++++" + nodeText);
                //nodeText用于解析出室外机型号
                TreeNodeCollection indoorCollection = outdoorNode.Nodes;//室内机节点

                foreach (TreeNode indoorNode in indoorCollection)
                {
                    string indoorName = indoorNode.Text;
                    Console.WriteLine("------IndoorName------" + indoorName);
                }
            }
        }

        public List<dao.AircondUnit> getAirconditionerUnitList()
        {
            return AircondionerUnitList;
        }

        //显示选择的室外机型样图
        private void showOutdoorList(TreeNodeCollection outdoorCollection)
        {
            Console.WriteLine("Show outdoor list...");
            for (int i = 0; i < outdoorCollection.Count; i++)
            {
                // The node text is expected as "model-name"; anything after the first space is cut
                // off and written back to the caller's TreeView node.
                TreeNode outdoorModelNode = outdoorCollection[i];
                //规范化室外机树形结构信息
                if (outdoorModelNode.Text.Contains(" "))
                {
                    outdoorModelNode.Text = outdoorModelNode.Text.Split(' ')[0];
                }

                //根TreeNode信息
                string outdoorModelNo = outdoorModelNode.Text.Substring(0, outdoorModelNode.Text.IndexOf('-'));
                // Splits at the first '-': "ABC-Unit" gives model "ABC" and name "Unit". Text with
                // no '-' makes Substring(0, -1) throw ArgumentOutOfRangeException.
                string outdoorModelName = outdoorModelNode.Text.Substring(outdoorModelNode.Text.IndexOf('-') + 1, (outdoorModelNode.Text.Length - (outdoorModelNode.Text.IndexOf('-') + 1)));//根TreeNode的中文名称
                Outdoor outdoor3 = new Outdoor(outdoorModelNo, outdoorModelName);

                //子TreeNode信息
                List<Indoor> indoorList = new List<Indoor>();
                int indoorCount = outdoorModelNode.Nodes.Count;
                TreeNodeCollection indoorModelTreeNodes = outdoorModelNode.Nodes;
                for (int j = 0; j < indoorCount; j++)
                {
                    TreeNode indoorModelTreeNode = indoorModelTreeNodes[j];
                    // Child nodes use the same "model-name" split as the root node and throw the
                    // same way when there is no '-'.
                    string indoorModelNo = indoorModelTreeNode.Text.Substring(0, indoorModelTreeNode.Text.IndexOf('-'));
                    //子TreeNode的中文名称
                    string indoorModelname = indoorModelTreeNode.Text.Substring(indoorModelTreeNode.Text.IndexOf('-') + 1, (indoorModelTreeNode.Text.Length - (indoorModelTreeNode.Text.IndexOf('-') + 1)));

                    Indoor indoor = new Indoor(indoorModelNo, indoorModelname);
                    indoorList.Add(indoor);
                }

                //生成室外机与室内机组合信息
                AircondUnit au = new AircondUnit(outdoor3, indoorList);
                // The list was emptied in the constructor, so this adds one AircondUnit per
                // outdoor node, at the same index as its radio button.
                if (AircondionerUnitList.Count < outdoorCollection.Count) {
                    AircondionerUnitList.Add(au);
                }
                //=============都添加完成

                outdoor2IndoorButtonList.Add(i, new List<Button>());
                RadioButton cb = new RadioButton();
                cb.Text = outdoor3.getDescription();
                cb.Width = 180;
                // TabIndex carries the outdoor index that rdb_CheckedChanged reads back as
                // currentOutdoorID.
                cb.TabIndex = i;
                cb.CheckedChanged += new EventHandler(rdb_CheckedChanged);
                flowLayoutPanel2.Controls.Add(cb);
                // The button list for unit 0 is still empty here, so the CheckedChanged handler
                // would not draw; the explicit showPipeline call draws unit 0 and fills its button
                // list.
                if(i == 0){
                    cb.Checked = true;
                    showPipeline(i, cb.Text);
                }
            }
        }


        //0.击后的文本信息	//1.被击后的按钮Index //2.左侧控制区按钮更新
        private void rdb_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged is raised on the button losing its check as well as on the one
            // gaining it, and item.Checked is not tested, so this can run for both.
            RadioButton item = (RadioButton)sender;
            string ControlText = item.Text;//获取的数据内容
            int TabIndex = item.TabIndex;
            currentOutdoorID = TabIndex;

            // Selection is cleared on the newly chosen unit's buttons, so a redraw of that unit
            // starts with its first highlighted button back to LightGray.
            clearSelectedButton(currentOutdoorID);
            //有样例数据，用户点击才会显示
            if (outdoor2IndoorButtonList[0].Count != 0)
            {
                // Tests unit 0's list rather than the chosen unit's: once unit 0 has been drawn,
                // every later selection redraws.
                showPipeline(currentOutdoorID, ControlText);
            }
        }

        //清除IndoorUnit选择状态
        private void clearSelectedButton(int outdoorIndex)
        {
            // Sets currentIndorID back to -1, then returns only the first AliceBlue button to
            // LightGray; the break leaves any later highlighted buttons as they are.
            List<Button> btnList = outdoor2IndoorButtonList[outdoorIndex];
            currentIndorID = -1;
            for (int i = 0; i < btnList.Count; i++)
            {
                Button baseButton = btnList[i];
                if (baseButton.BackColor == Color.AliceBlue)
                {
                    baseButton.BackColor = Color.LightGray;
                    break;
                }
            }
        }

        /// <summary>
        /// Lays out rows of five cells, 120 + 300 + 60 + 140 + 120 = 740 px wide, one row per
        /// indoor unit. There are at least three rows so the outdoor image, name box and legend
        /// always appear.
        /// </summary>
        private void showPipeline(int outdoorIndex, string outdoorName)
        {
            int indoorCount = AircondionerUnitList[outdoorIndex].getIndoorList().Count;
            Outdoor outdoor = AircondionerUnitList[outdoorIndex].getOutdoor();
            List<Indoor> indoorList = AircondionerUnitList[outdoorIndex].getIndoorList();
            // Removes the previous unit's cells; its indoor buttons survive in
            // outdoor2IndoorButtonList and are added again when that unit is drawn.
            flowLayoutPanel1.Controls.Clear();
            Pen pen = new Pen(Color.Blue, 3);
            // With 0, 1 or 2 indoors the rows past the indoor count are filler: blank pipe,
            // picture and description cells.
            int max = Math.Max(3, indoorCount);
            //最小三个空白图片MSG
            for (int i = 0; i < max; i++)
            {
                showOutdoorSpace(i, outdoor);
                showLineSpace(i, pen, indoorList);
                showIndoorImageSpace(i, indoorList);
                showIndoorDescriptionSpace(outdoorIndex, i, indoorList);
                showBlankSpace();
            }
            // With one indoor unit, one extra outdoor name box (index -1) is appended after the
            // last row.
            if (indoorCount == 1)
            {
                //乙字形管需要特殊处理
                showOutdoorSpace(-1, outdoor);
            }
            // Margins are zeroed after all cells are added so neighbouring bitmaps touch and pipe
            // lines run on across cell edges.
            foreach (Control item in flowLayoutPanel1.Controls)
            {
                item.Margin = new Padding(0, 0, 0, 0);
            }
        }

        //创建空白流水图
        private void showBlankSpace()
        {
            // Fifth cell of each row: a 120 × 60 picture box that keeps the row width at 740 px.
            PictureBox picBoxLine = new PictureBox();
            picBoxLine.Width = indoorWidth;
            picBoxLine.Height = indoorHeight;
            Bitmap objBitmap = new Bitmap(picBoxLine.Width, picBoxLine.Height);
            Graphics objGraphics = Graphics.FromImage(objBitmap);
            objGraphics.Clear(Color.White);
            flowLayoutPanel1.Controls.Add(picBoxLine);
        }

        //创建室外机九宫格的左侧部分
        private void showOutdoorSpace(int index, Outdoor outdoor)
        {
            // Index is the row number: row 0 shows the outdoor image, rows 1 and -1 a box with
            // name and model, row 2 the pipe legend, and rows 3 and up stay white.
            if (index == 0)
            {
                PictureBox picBoxLine = new PictureBox();
                picBoxLine.Width = indoorWidth;
                picBoxLine.Height = indoorHeight;
                picBoxLine.SizeMode = PictureBoxSizeMode.CenterImage;
                flowLayoutPanel1.Controls.Add(picBoxLine);
                picBoxLine.Image = Properties.Resources.diwen_small;
            }
            else
            {
                PictureBox picBoxLine = new PictureBox();
                picBoxLine.Width = indoorWidth;
                picBoxLine.Height = indoorHeight;
                Bitmap objBitmap = new Bitmap(indoorWidth, indoorHeight);
                Graphics objGraphics = Graphics.FromImage(objBitmap);
                objGraphics.Clear(Color.White);
                if (index == 1 || index == -1)
                {
                    string converted = outdoor.getName() + "\n" + outdoor.getModel();
                    objGraphics.DrawRectangle(Pens.Blue, 5, 5, indoorWidth - 10, indoorHeight - 10);
                    objGraphics.DrawString(converted, new Font("宋体", 8), Brushes.Black, new PointF(10, 10));
                }
                else if (index == 2)
                {
                    PointF sPointF = new PointF(3, indoorHeight / 2);
                    PointF ePointF = new PointF(indoorWidth / 2, indoorHeight / 2);
                    Pen pen = new Pen(Color.Blue, 1);
                    objGraphics.DrawLine(pen, sPointF, ePointF);
                    // The legend explains the "gas x liquid" size labels drawn on the pipes, such
                    // as the one from getPipeDimensions.
                    objGraphics.DrawString("axb", new Font("宋体", 8), Brushes.Blue, new PointF(sPointF.X, sPointF.Y - 13));
                    string greenTanLegend = "a:GasPipe" + "\n" + "b:LiquidPipe";
                    objGraphics.DrawString(greenTanLegend, new Font("宋体", 8), Brushes.Blue, new PointF(sPointF.X, sPointF.Y + 3));
                }
                flowLayoutPanel1.Controls.Add(picBoxLine);
                picBoxLine.Image = objBitmap;
            }
        }

        //创建用于展现距离的室内机九宫格
        private void showLineSpace(int index, Pen pen, List<Indoor> indoorList)
        {
            // The cell is 300 × 60 px. The vertical trunk runs at x = 180, the branch to the
            // indoor runs from about x = 183 to 300 at y = 30, and only row 0 has the main line
            // from x = 0.
            int indoorCount = indoorList.Count;
            PictureBox picBoxLine = new PictureBox();
            picBoxLine.Width = bitmapOfIndorWidth * 5;
            picBoxLine.Height = indoorHeight;
            Bitmap objBitmap = new Bitmap(picBoxLine.Width, picBoxLine.Height);
            Graphics objGraphics = Graphics.FromImage(objBitmap);
            objGraphics.Clear(Color.White);
            //多余的space就什么也不显示
            if (index > (indoorList.Count - 1))
            {
                flowLayoutPanel1.Controls.Add(picBoxLine);
                return;
            }
            //竖线向上画
            drawUpVerticalLine(index, objGraphics, pen, indoorList);
            // Every row except the last has units below it and so gets a branch tube. With
            // capacities 7000, 9000 and 12000, row 0 looks up the tube for 21000 and row 1 the
            // tube for 12000.
            if (index != indoorCount - 1)
            {
                // Always passes 0; since index < indoorCount - 1 here, indoorCount is at least 2
                // and the triangle is drawn.
                drawPolygan(0, indoorCount, objGraphics);
                //三通流水图流量指示
                double totalCapacity = getTotalCapacityOfDownStreamIndoors(index + 1, indoorCount, indoorList);
                string legend = "Used for Indoor Units";
                string modelNumber = getDivergentTubeModel(totalCapacity);
                Console.WriteLine("[Pipeline]Model_number:" + modelNumber);
                objGraphics.DrawString(modelNumber, new Font("宋体", 8), Brushes.Black, new PointF(3 * indoorHeight + 3, indoorHeight / 2 + 3));
            }
            // Only row 0 draws the main line from the outdoor cell, sized for the total of all
            // indoors (28000 in the example above).
            if (index == 0)
            {
                drawHorizentalLine(-1, objGraphics, pen, indoorList);
            }
            //横线向右画
            drawHorizentalLine(index, objGraphics, pen, indoorList);
            //竖线向下画
            drawDownVerticalLine(index, objGraphics, pen, indoorCount);
            // Control is added before its image is set; the bitmap is filled before either step,
            // so order does not affect what is drawn.
            flowLayoutPanel1.Controls.Add(picBoxLine);
            picBoxLine.Image = objBitmap;
        }

        //根据传入的流量大小，从数据库中获取乙字形管的型号，返回结果
        private string getDivergentTubeModel(double capacity)
        {
            //传入的参数一定要以字符串的形式
            DataSet ds = database.getStaticAccess(con, 13, capacity.ToString());
            if (ds.Tables.Count > 0)
            {
                DataTable mytable = ds.Tables[0];
                if (mytable.Rows.Count > 0)
                {
                    // Only the first row is used; with no table or no rows the method returns "",
                    // which draws nothing visible.
                    string modelNumber = (String)mytable.Rows[0]["型号"];
                    return modelNumber;
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        //创建室内机九宫格的图片部分
        private void showIndoorImageSpace(int index, List<Indoor> indoorList)
        {
            //对应的室内机有的话就展示在当前界面
            PictureBox picBoxLine = new PictureBox();
            // 60 px wide; it is added before the range check so filler rows keep the same column
            // width.
            picBoxLine.Width = indoorWidth / 2;
            picBoxLine.Height = indoorHeight;
            picBoxLine.SizeMode = PictureBoxSizeMode.CenterImage;
            flowLayoutPanel1.Controls.Add(picBoxLine);
            if (index > (indoorList.Count - 1))
            {
                return;
            }
            Indoor indoor = indoorList[index];
            string indoorModel = indoor.getModel();
            //通过indoor.model到可用的模型表里查找对应的image
            VRFIndoorUnit.IndoorItem indoorItem = getIndoorModelDict()[indoorModel];
            string type = indoorItem.getType();

            // Tests run in this order and the first substring found in the type wins; any type
            // matching none is logged and shown with the indoor04 image.
            if (type.Contains("低静压风管机"))
            {
                picBoxLine.Image = Properties.Resources.dijing_small;
            }
            else if (type.Contains("高静压风管机"))
            {
                picBoxLine.Image = Properties.Resources.gaojing_small;
            }
            else if (type.Contains("大风管"))
            {
                picBoxLine.Image = Properties.Resources.dafengguan_small;
            }
            else if (type.Contains("壁挂机"))
            {
                picBoxLine.Image = Properties.Resources.bigua_small;
            }
            else if (type.Contains("四面出风"))
            {
                picBoxLine.Image = Properties.Resources.simian_small;
            }
            else if (type.Contains("座吊机"))
            {
                picBoxLine.Image = Properties.Resources.zuodiao_small;
            }
            else if (type.Contains("座挂机"))
            {
                picBoxLine.Image = Properties.Resources.zuogua_small;
            }
            else
            {
                Console.WriteLine("[Pipeline]Wrong Indoor type:"+type);
                picBoxLine.Image = Properties.Resources.indoor04;
            }
        }

        //创建室内机九宫格的文本描述部分
        private void showIndoorDescriptionSpace(int outdoorIndex, int indoorIndex, List<Indoor> indoorList)
        {
            //对应的室内机有的话就展示在当前界面
            if (indoorIndex > (indoorList.Count - 1))
            {
                // 140 px (120 × 7 / 6) blank, the same width as the indoor buttons, so filler rows
                // line up.
                PictureBox picBoxBlank = new PictureBox();
                picBoxBlank.Width = indoorWidth * 7 / 6;
                picBoxBlank.Height = indoorHeight;
                flowLayoutPanel1.Controls.Add(picBoxBlank);
                return;
            }
            int indoorCount = AircondionerUnitList[outdoorIndex].getIndoorList().Count;
            // When this unit already has one button per indoor, the existing buttons are placed
            // again, keeping their colours and selection across redraws.
            if (outdoor2IndoorButtonList[outdoorIndex].Count == indoorCount)
            {
                Button btnColorChanged = outdoor2IndoorButtonList[outdoorIndex][indoorIndex];
                // Removing before adding keeps exactly one click handler attached; removing a
                // handler that is not attached has no effect.
                btnColorChanged.MouseClick -= new MouseEventHandler(IndoorButtonClick);
                btnColorChanged.MouseClick += new MouseEventHandler(IndoorButtonClick);
                flowLayoutPanel1.Controls.Add(btnColorChanged);
            }
            else
            {
                Indoor indoor = indoorList[indoorIndex];
                Button btnColorChanged = new Button();
                btnColorChanged.Width = indoorWidth * 7 / 6;
                btnColorChanged.Height = indoorHeight;
                btnColorChanged.Text = indoor.getName() + "\n" + indoor.getModel();
                btnColorChanged.BackColor = Color.LightGray;
                btnColorChanged.MouseClick += new MouseEventHandler(IndoorButtonClick);
                // TabIndex holds the indoor index, which IndoorButtonClick copies into
                // currentIndorID.
                btnColorChanged.TabIndex = indoorIndex;
                flowLayoutPanel1.Controls.Add(btnColorChanged);
                // Buttons are added in indoor order, so list position matches indoorIndex on later
                // redraws.
                outdoor2IndoorButtonList[outdoorIndex].Add(btnColorChanged);
            }
        }


        //画横线，方向向右
        private void drawHorizentalLine(int index, Graphics gph, Pen pen, List<Indoor> indoorList)
        {
            int indoorCount = indoorList.Count;
            // Index -1 is the main line: from x = 0 to 178 at y = 30, stopping 2 px short of the
            // vertical trunk at 180, labelled near its start.
            if (index == -1)
            {
                //0处的横线特殊处理，由出发点开始画起
                PointF srcPoint = new PointF(0, centerPoint.Y);
                PointF dstPoint = new PointF(3 * indoorHeight, indoorHeight / 2);
                gph.DrawLine(pen, srcPoint.X, srcPoint.Y, dstPoint.X - 2, dstPoint.Y);
                //主管分支处的管径大小显示
                double capacity = getTotalCapacityOfDownStreamIndoors(0, indoorList.Count, indoorList);
                // Size table 11, keyed by total capacity; no rows gives null and the label is
                // skipped.
                Dictionary<string, string> dic_dimension = getPipeDimensions(11, capacity);
                if (dic_dimension != null && dic_dimension.Count > 0)
                {
                    string dimensionText = dic_dimension["gas_mm"]+"x"+dic_dimension["liquid_mm"];
                    gph.DrawString(dimensionText, new Font("宋体", 8), Brushes.Black, new PointF(srcPoint.X+1, srcPoint.Y - 13));
                } 
            }
            else
            {
                // Branch from x = 183 to 300. On the last row the start moves left: by 5 when it
                // is the only indoor (183 - 5 = 178, the end of the main line), otherwise by 3
                // (183 - 3 = 180, the trunk).
                PointF srcPoint = new PointF(3 * indoorHeight + 3, centerPoint.Y);
                PointF dstPoint = new PointF(5 * indoorHeight, centerPoint.Y);
                int deltaX = 0;
                //最后一段要减去2个单位的长度
                if (index == indoorCount - 1)
                {
                    if(index == 0){
                        deltaX = 5;
                    }
                    else{
                        deltaX = 3;
                    }
                    
                    Console.WriteLine("[Pipeline.drawHorizentalLine]Index:" + index + ",deltaX:" + deltaX);
                }
                gph.DrawLine(pen, srcPoint.X-deltaX, srcPoint.Y, dstPoint.X, dstPoint.Y);
                string indoorModel = indoorList[index].getModel();
                //获取每个室内机的管径大小
                IndoorItem item = getIndoorModelDict()[indoorModel];
                // A branch carries only its own indoor, so its size uses that unit's capacity
                // alone, not the downstream total.
                double capacity = item.getCoolingCapacityBtu();
                Dictionary<string, string> dic_dimension = getPipeDimensions(11, capacity);
                if (dic_dimension != null && dic_dimension.Count > 0)
                {
                    string dimensionText = dic_dimension["gas_mm"] + "x" + dic_dimension["liquid_mm"];
                    gph.DrawString(dimensionText, new Font("宋体", 8), Brushes.Black, new PointF(4 * indoorHeight, srcPoint.Y - 13));
                }
            }
        }

        //画竖线
        private void drawVerticalLine(int index, Graphics gph, Pen pen, int indoorSize)
        {
            // Draws on the 60 px X of centerPoint between the middles of rows index - 1 and index,
            // shortened by 3 px except for the last row; index 0 or index ≥ indoorSize only logs.
            if (index < indoorSize && index > 0)
            {
                PointF startPoint = new PointF(centerPoint.X, (index - 1) * indoorHeight + centerPoint.Y + 5);
                PointF destPoint = new PointF(centerPoint.X, index * indoorHeight + centerPoint.Y);
                int nUnit = 3;
                if (index == indoorSize - 1)
                {
                    nUnit = 0;
                }
                gph.DrawLine(pen, startPoint.X, startPoint.Y, destPoint.X, destPoint.Y - nUnit);
            }
            else
            {
                Console.WriteLine("[drawVerticalLine]Index is out of range,invalid!");
            }
        }

        //画竖直向上的线,最下层indoor向上的管径最粗
        private void drawUpVerticalLine(int index, Graphics gph, Pen pen, List<Indoor> indoorList)
        {
            // Row 0 has nothing above it inside the trunk, so it gets no upward segment.
            if (index <= 0)
            {
                return;
            }
            PointF startPoint = new PointF(3 * indoorHeight, 0);
            // Runs from y = 0 to 27, just above the triangle apex at 25. On the last row it is
            // extended by 5 to 32 so it meets the branch at y = 30.
            PointF destPoint = new PointF(3 * indoorHeight, indoorHeight / 2 - 3);
            int nUnit = 0;
            int indoorCount = indoorList.Count;
            if (index == indoorCount - 1)
            {
                nUnit = 5;
            }
            else
            {
                //获取对应管径的大小
                double capacity = getTotalCapacityOfDownStreamIndoors(index, indoorCount, indoorList);
                Dictionary<string, string> dic_dimension = getPipeDimensions(12, capacity);
                if (dic_dimension != null && dic_dimension.Count > 0)
                {
                    string dimensionText = dic_dimension["gas_mm"] + "x" + dic_dimension["liquid_mm"];
                    gph.DrawString(dimensionText, new Font("宋体", 8), Brushes.Black, new PointF(indoorHeight * 3, startPoint.Y + 3));
                }
            }
            gph.DrawLine(pen, startPoint.X, startPoint.Y, destPoint.X, destPoint.Y + nUnit);

        }

        //获取当前流量
        private double getTotalCapacityOfDownStreamIndoors(int startIndex, int endIndex, List<Indoor> indoorList)
        {
            double totalCapacity = 0;
            for (int i = startIndex; i < endIndex; i++) {
                Indoor indoor = indoorList[i];
                string indoorModel = indoor.getModel();
                IndoorItem item = getIndoorModelDict()[indoorModel];
                double capacity = item.getCoolingCapacityBtu();
                totalCapacity += capacity;
            }
            return totalCapacity;
        }

        //根据当前流量获取对应的管径大小
        private Dictionary<string, string> getPipeDimensions(int type, double capacity)
        {
            //传入的参数一定要以字符串的形式
            DataSet ds = database.getStaticAccess(con, type, capacity.ToString());
            if (ds.Tables.Count > 0)
            {
                DataTable mytable = ds.Tables[0];
                if (mytable.Rows.Count > 0)
                {
                    // Only the first row is read; the four values go under fixed keys, and callers
                    // use gas_mm and liquid_mm for labels.
                    string gas_mm = (String)mytable.Rows[0]["气管管径毫米"];
                    string gas_inch = (String)mytable.Rows[0]["气管管径英寸"];
                    string liquid_mm = (string)mytable.Rows[0]["液管管径毫米"];
                    string liquid_inch = (string)mytable.Rows[0]["液管管径英寸"];
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add("gas_mm", gas_mm);
                    dic.Add("gas_inch", gas_inch);
                    dic.Add("liquid_mm", liquid_mm);
                    dic.Add("liquid_inch", liquid_inch);
                    return dic;
                }
            }
            return null;
        }

        //画竖直向下的线
        private void drawDownVerticalLine(int index, Graphics gph, Pen pen, int indoorSize)
        {
            // All rows but the last continue the trunk from y = 35 (below the triangle) to the
            // bottom edge, where the next row's upward segment starts at y = 0.
            if (index < indoorSize - 1)
            {
                PointF startPoint = new PointF(3 * indoorHeight, indoorHeight / 2 + 5);
                PointF destPoint = new PointF(3 * indoorHeight, indoorHeight);
                gph.DrawLine(pen, startPoint.X, startPoint.Y, destPoint.X, destPoint.Y);
            }
        }

        //画三通指向室内机的箭头
        private void drawPolygan(int index, int indoorSize, Graphics gph)
        {
            // Needs at least one indoor after index; otherwise it logs and draws nothing.
            if (index >= indoorSize - 1)
            {
                Console.WriteLine("[DrawPolygan]Index is out of range,invalid!");
                return;
            }
            // Outline triangle centred on the trunk at (180, 30): base at y = 35 from x = 175 to
            // 185, apex at y = 25.
            PointF startPoint = new PointF(3 * indoorHeight, indoorHeight / 2);
            PointF[] curvePoints = new PointF[3];
            curvePoints[0] = new PointF(startPoint.X - 5, startPoint.Y + 5);
            curvePoints[1] = new PointF(startPoint.X + 5, startPoint.Y + 5);
            curvePoints[2] = new PointF(startPoint.X, startPoint.Y - 5);
            gph.DrawPolygon(Pens.Black, curvePoints);
        }

        private void changeButtonColor(Button baseButton)
        {
            // Only LightGray and AliceBlue toggle; any other colour is left as is.
            if (baseButton.BackColor == Color.LightGray)
            {
                baseButton.BackColor = Color.AliceBlue;
            }
            else if (baseButton.BackColor == Color.AliceBlue)
            {
                baseButton.BackColor = Color.LightGray;
            }
        }

        //点击室内机的响应事件
        private void IndoorButtonClick(object sender, EventArgs e)
        {
            // Only the clicked button changes colour; others keep theirs, so several can be
            // AliceBlue at once.
            Button currentButton = (Button)sender;
            currentIndorID = currentButton.TabIndex;
            changeButtonColor(currentButton);
        }

        //指定outdoorIndex保存一张图片
        private void saveImage(int outdoorIndex, string path)
        {
            // maxHeight - panel height is 600 - 559 = 41; a y left at exactly that value is put
            // back to 0 before capturing.
            if (y == maxHeight - flowLayoutPanel1.Height)
            {
                y = 0;
            }
            // currentOutdoorID is set so the Scroll handler computes its clamp for the unit being
            // saved.
            int indoorCount = AircondionerUnitList[outdoorIndex].getIndoorList().Count;
            currentOutdoorID = outdoorIndex;
            // At least one panel height tall. With 5 indoors (300 px) the bitmap is 559 px; with
            // 20 it is 1200 px; the width is the panel width less 20 (763 px).
            int saveHeight = indoorCount * indoorHeight;
            if (saveHeight <= flowLayoutPanel1.Height)
            {
                saveHeight = flowLayoutPanel1.Height;
            }
            Bitmap origBmp = new Bitmap(flowLayoutPanel1.Width - 20, saveHeight);
            // The first capture draws the panel at offset y in the bitmap; the loop below draws
            // later pages at the y values the Scroll handler moves to.
            flowLayoutPanel1.DrawToBitmap(origBmp, new Rectangle(0, y, flowLayoutPanel1.Width - 20, saveHeight));
            // height is only raised from zero when content is taller than the panel; for shorter
            // content it stays 0 and the loop below does not run.
            if (height < maxHeight && indoorCount * indoorHeight > flowLayoutPanel1.Height)
            {
                height = indoorCount * indoorHeight;
            }
            // The loop relies on each SB_PAGEDOWN raising flowLayoutPanel1_Scroll, which lowers
            // height by the panel height each time; without that handler running, height never
            // drops and the loop does not end. With 20 units (height 1200) and a 559 px panel,
            // two pages are taken and height becomes 82.
            while (height > flowLayoutPanel1.Height)
            {
                SendMessage(flowLayoutPanel1.Handle, WM_VSCROLL, SB_PAGEDOWN, 0);
                flowLayoutPanel1.DrawToBitmap(origBmp, new Rectangle(0, y, flowLayoutPanel1.Width - 20, flowLayoutPanel1.Height));
            }
            // Scrolls back to the top and clears the shared state so the next save, or user
            // scrolling, starts from 0.
            SendMessage(flowLayoutPanel1.Handle, WM_VSCROLL, SB_TOP, 0);
            height = 0;
            y = 0;
            PictureBox pic = new PictureBox();
            pic.Width = flowLayoutPanel1.Width;
            pic.Height = origBmp.Height;
            pic.Image = origBmp;
            // A null or empty path still runs the capture and scrolling but saves no file.
            if (path == null || path.Length == 0)
            {
                return;
            }
            // File name is pipe plus the outdoor index, for example "pipe0.jpg" inside the given
            // folder.
            path = path + "\\" + "pipe" + outdoorIndex + ".jpg";
            origBmp.Save(path);
        }

        /// <summary>
        /// Each scroll, including one made by the user, lowers height by one panel height and,
        /// while height stays at or above 0, moves y down one page, clamped at content height minus
        /// panel height.
        /// </summary>
        private void flowLayoutPanel1_Scroll(object sender, ScrollEventArgs e)
        {
            int nv = e.NewValue;
            int ov = e.OldValue;
            height = height - flowLayoutPanel1.Height;
            if (height < 0)
            {
                return;
            }
            int indoorSize = AircondionerUnitList[currentOutdoorID].getIndoorList().Count;
            int nh = indoorSize * indoorHeight;
            // With 20 indoors (1200 px) and a 559 px panel the first page moves y from 0 to 559;
            // on the second, 559 + 559 is not below 641, so y is clamped to 641.
            if (y + flowLayoutPanel1.Height < (nh - flowLayoutPanel1.Height))
            {
                y += flowLayoutPanel1.Height;
            }

            else
            {
                y = nh - flowLayoutPanel1.Height;
            }
        }

        //交换室内机的位置，基于AircondUnit单位
        private void exchangeAircondUnitList(int outdoorID, int src_indoorID, int dst_indoorID)
        {
            // Swaps the two indoors' name and model in place, leaving the Indoor objects at their
            // list positions.
            AircondUnit practicData = AircondionerUnitList[outdoorID];
            Indoor src_indoor = practicData.getIndoorList()[src_indoorID];
            Indoor dst_indoor = practicData.getIndoorList()[dst_indoorID];
            //不改变室内机在ChannelManagement里的位置，只改变pipelineform里的房间名称及机型
            exchangeIndoor(src_indoor, dst_indoor);
        }

        /// <summary>
        /// Writes the outdoor description and every indoor description of one unit to the console.
        /// </summary>
        private void showAirconditionerUnitList(AircondUnit au)
        {
            dao.Outdoor outdoor = au.getOutdoor();
            List<Indoor> indoorList = au.getIndoorList();
            Console.WriteLine("++++++++Outdoor[" + outdoor.getDescription() + "]++++++++");
            foreach (Indoor item in indoorList)
            {
                Console.WriteLine("---------Indoor[" + item.getDescription() + "]---------");
            }
            Console.WriteLine();
        }

        //只交换name和model
        private void exchangeIndoor(Indoor srcIndoor, Indoor dstIndoor)
        {
            // Copies the source values into a temporary Indoor before the source is overwritten,
            // so the destination can receive the old values.
            string src_name = srcIndoor.getName();
            string src_model = srcIndoor.getModel();
            Indoor src_indoor = new Indoor(src_name, src_model);
            srcIndoor.setName(dstIndoor.getName());
            srcIndoor.setModel(dstIndoor.getModel());
            dstIndoor.setName(src_indoor.getName());
            dstIndoor.setModel(src_indoor.getModel());
        }

        /// <summary>
        /// Draws then saves each unit in turn, because saveImage captures whatever flowLayoutPanel1
        /// holds at the time; afterwards the panel shows the last unit while the radio selection
        /// does not change.
        /// </summary>
        public void saveAllUnitPipeImages(String savePath)
        {
            for (int i = 0; i < AircondionerUnitList.Count; i++)
            {
                AircondUnit au = AircondionerUnitList[i];
                dao.Outdoor outdoor = au.getOutdoor();
                drawAircondUnitPipeline(i, outdoor);
                saveAircondUnitPipeImage(i, savePath);
            }
        }

        private void drawAircondUnitPipeline(int index, dao.Outdoor outdoor)
        {
            showPipeline(index, outdoor.getDescription());
        }

        private void saveAircondUnitPipeImage(int i, string path)
        {
            saveImage(i, path);
        }

        public static void drawAircondUnitDXF(int outdoorIndex, string path)
        {
            // Reads the static list, so it uses the units from the last form built and needs no
            // instance.
            dao.AircondUnit au = AircondionerUnitList[outdoorIndex];
            Outdoor outdoor = au.getOutdoor();
            List<Indoor> indoorList = au.getIndoorList();
            DXFGraphAPI dxfGraph = new DXFGraphAPI();
            int startX = 2;
            int startY = 2;
            int bias = 5;
            double textHeight = 0.15;
            dxfGraph.drawRectangle(0, 0, startX, startY);
            dxfGraph.drawText(outdoor.getDescription(), 0, startY / 2, textHeight);
            // Integer division applies here: startY / 2 = 1 and bias / 2 = 2, so the outdoor line
            // runs at y = 1 from x = 2 to x = 4.
            dxfGraph.drawLine(startX, startY / 2, startX + bias / 2, startY / 2);
            int sizeOfIndoor = indoorList.Count;
            for (int i = 0; i < sizeOfIndoor; i++)
            {
                // Rows repeat every 3 units: for row i the branch runs at y = 1 + 3i from x = 4 to
                // 7, the indoor box is at (7, 3i) and its name at x = 7.2.
                dxfGraph.drawLine(startX + bias / 2, startX / 2 + i * 3 * startX / 2, startX + bias, startX / 2 + i * 3 * startX / 2);
                dxfGraph.drawRectangle(startX + bias, i * (3 * startX) / 2, startX, startY);
                dxfGraph.drawText(indoorList[i].getName(), 1.2 + 3 * startX, startY / 2 + i * startY * 3 / 2, textHeight);
                
                // Every row but the last adds a riser at x = 4 from y = 1 + 3i to 1 + 3(i + 1),
                // linking it to the next row's branch.
                if(i != sizeOfIndoor - 1)
                {
                    dxfGraph.drawLine(startX + bias / 2, startX / 2 + i * 3 * startX / 2, startX + bias / 2, startY / 2 + (i + 1) * (3 * startY) / 2);
                }
            }
            dxfGraph.SaveDXFfile(path + "//Outdoor_" + outdoorIndex + ".dxf");
        }
        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, which holds the two context menus, then lets Form
        /// dispose the rest.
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
        /// flowLayoutPanel1 is 783 × 559 with AutoScroll on; those sizes set the save bitmap width
        /// and the page step used while saving.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(61, 4);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(295, 4);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(783, 559);
            this.flowLayoutPanel1.TabIndex = 10;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(8, 9);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(280, 275);
            this.flowLayoutPanel2.TabIndex = 13;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(288, 559);
            this.panel1.TabIndex = 11;
            // 
            // VRFPipeline
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(1089, 564);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "VRFPipeline";
            this.Text = "PhotovoltaicBoardForm";
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Panel panel1;

    }
}
