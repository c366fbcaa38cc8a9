/*
 * Builds a borderless WinForms panel that gathers room inputs and computes a cooling load from
 * them. The inputs are room type, a cooling-load index per unit area, room area, indoor dry-bulb
 * and relative humidity, and outdoor dry-bulb. The constructor copies its controls into static
 * fields, so other classes can read them through the static getters, and gettbroompa can repeat
 * the OK button's load formula. The three condition boxes read from and write back to Base fields,
 * so their values carry over to the next instance. OK passes the load and conditions to
 * heatWorkingparam.getjudge and locks the inputs on success; Cancel unlocks them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fennoVex.ADO;
using System.Linq;

namespace fennoVex
{
    public class heatRoom : Form
    {

        /// <summary>
        /// Set to 1 by the OK handler once all inputs are filled, at the same moment
        /// heatCold.coldset and heatHot.hotset are cleared to 0.
        /// </summary>
        public static int roomset = 0;
        /// <summary>
        /// The static control fields are null until a heatRoom has been constructed. After that
        /// they point at the most recently built instance's controls.
        /// </summary>
        private static TextBox tbroominganpa;
        private static TextBox tbroominxiangpa;
        private static TextBox tbroomoutganpa;
        private static TextBox tbcoldpa;
        private static TextBox tbroomareapa;
        private static Label lblzhibiaopa;
        private static ComboBox cboroomareaunitpa;
        private static ComboBox cboroominganpa;
        private static ComboBox cboroomoutganpa;
        public static ComboBox getcboroomoutganpa()
        {
            return cboroomoutganpa;
        }

        public static ComboBox getcboroominganpa()
        {
            return cboroominganpa;
        }

        public static ComboBox getcboroomareaunitpa()
        {
            return cboroomareaunitpa;
        }

        public static Label getlblzhibiaopa()
        {
            return lblzhibiaopa;
        }
        public static TextBox gettbcoldpa()
        {
            return tbcoldpa;
        }

        public static TextBox gettbroomareapa()
        {
            return tbroomareapa;
        }
        public static TextBox gettbroominganpa()
        {
            return tbroominganpa;
        }

        public static TextBox gettbroomoutganpa()
        {
            return tbroomoutganpa;
        }

        public static TextBox gettbroominxiangpa()
        {
            return tbroominxiangpa;
        }

        /// <summary>
        /// Repeats the OK button's formula from the static controls, returning 0 when the area-unit
        /// text is neither m² nor ft². Only the integer part of the area is used, so "12.7" counts
        /// as 12. An empty or non-numeric box makes double.Parse throw.
        /// </summary>
        public static double gettbroompa()
        {
            double cool = 0;
            if (getlblzhibiaopa().Text == "W/m²")
            {
                // The metric index with m² area gives index × area / 1000, for example 100 × 10 /
                // 1000 = 1.
                switch (getcboroomareaunitpa().Text)
                {
                    case "m²":
                        cool = double.Parse(gettbcoldpa().Text.Trim()) * double.Parse(gettbroomareapa().Text.Split('.')[0].Trim()) / 1000;
                        break;
                    // Example: 100 × 10 / 1000 / 3.28 / 3.28 ≈ 0.093.
                    case "ft²":
                        cool = double.Parse(gettbcoldpa().Text.Trim()) * double.Parse(gettbroomareapa().Text.Split('.')[0].Trim()) / 1000 / 3.28 / 3.28;
                        break;
                }
            }
            else
            {
                // Any index label other than W/m² takes this branch, which is the Kbtu/ft² set by
                // the imperial unit choice.
                switch (getcboroomareaunitpa().Text)
                {
                    // 0.3048 × 0.3048 ≈ 0.0929. Example: 3.412 × 10 / 0.0929 / 3.412 ≈ 107.6.
                    case "m²":
                        cool = double.Parse(gettbcoldpa().Text.Trim()) * double.Parse(gettbroomareapa().Text.Split('.')[0].Trim()) / 0.3048 / 0.3048 / 3.412;
                        break;
                    // For example, 3.412 × 100 / 3.412 = 100.
                    case "ft²":
                        cool = double.Parse(gettbcoldpa().Text.Trim()) * double.Parse(gettbroomareapa().Text.Split('.')[0].Trim()) / 3.412;
                        break;
                }
            }
            return cool;
        }
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private ComboBox cbtype;
        private TextBox tbcold;
        private TextBox tbroonarea;
        private Label lblzhibiao;
        private TextBox tbingan;
        private TextBox tbinxiang;

        private TextBox tboutgan;
        private Button button1;
        private Button button2;
        private ComboBox cboroomareaunit;
        private ComboBox cboroomingan;
        private ComboBox cboroomoutgan;
        private IContainer components = null;

        /// <summary>
        /// Checks every top-level control against the keys of the "room1" section for the given
        /// language and copies the matching text onto the control. The XML is read once per control
        /// and again for each match. Controls without a key keep their designer text.
        /// </summary>
        private void getxml(String name)
        {
            foreach (Control ct in this.Controls)
            {
                foreach (String key in XmlOperator.ReadXML(name, "room1").Keys)
                {
                    if (key == ct.Name)
                    {
                        ct.Text = XmlOperator.ReadXML(name, "room1")[ct.Name];
                    }
                }
            }
        }
        /// <summary>
        /// The order matters here: the controls must exist before the static fields point at them.
        /// Writing the Base values into the boxes also raises their TextChanged handlers, which
        /// store the same values straight back.
        /// </summary>
        public heatRoom()
        {
            InitializeComponent();
            cboroominganpa = cboroomingan;
            cboroomoutganpa = cboroomoutgan;
            // The area box always starts at 10, whatever was entered last time.
            tbroonarea.Text = "10";
            tbingan.Text = Base.baseganqiucoldorroomin;
            tbinxiang.Text = Base.basexiangduicoldorroom;
            tboutgan.Text = Base.baseganqiucoldorroomout;
            tbroominganpa = tbingan;
            tbroomoutganpa = tboutgan;
            tbroominxiangpa = tbinxiang;
            tbcoldpa = tbcold;
            tbroomareapa = tbroonarea;
            lblzhibiaopa = lblzhibiao;
            cboroomareaunitpa = cboroomareaunit;
            switch (Init.selectlangle)
            {
                // The English list is rebuilt from the English name column, sorted by name.
                // Dictionary.Add throws if two rows share the same English name.
                case "English":
                    getxml(Init.selectlangle);
                    cbtype.Items.Clear();
                    Dictionary<string, int> types = new Dictionary<string, int>();
                    DataSet gyepResult = database.getuser(1);
                    for (int i = 0; i < gyepResult.Tables[0].Rows.Count; i++)
                    {
                        types.Add(gyepResult.Tables[0].Rows[i]["建筑类型及房间名称英语"].ToString(), i);
                    }
                    types = types.OrderBy(entry => entry.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
                    foreach (KeyValuePair<string, int> pair in types)
                    {
                        cbtype.Items.Add(pair.Key);
                    }
                    // Since the list is DropDownList, this selects the matching item if one
                    // exists. That raises SelectedIndexChanged, which fills tbcold from the
                    // database.
                    cbtype.Text = "Barroom or Café";
                    break;
                case "Chinese":
                    getxml(Init.selectlangle);
                    cbtype.Text = "酒吧、咖啡";
                    break;
            }
            // The index label set here later chooses the formula branch. If UNIT matches neither
            // case, the designer defaults of m², ℃ and W/m² remain.
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    cboroomareaunit.Text = "ft²";
                    cboroomingan.Text = "℉";
                    cboroomoutgan.Text = "℉";
                    lblzhibiao.Text = "Kbtu/ft²";
                    break;
                case "Metric unit":
                    cboroomareaunit.Text = "m²";
                    cboroomingan.Text = "℃";
                    cboroomoutgan.Text = "℃";
                    lblzhibiao.Text = "W/m²";
                    break;
            }
        }

        /// <summary>
        /// getcoolLoad runs first, before any input check, with the current index text and room
        /// type and a column name chosen by the unit system. The load is then computed as in
        /// gettbroompa, and both groups of inputs must be non-empty before getjudge is called.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    database.getcoolLoad(tbcold.Text, cbtype.Text, "冷负荷指标英制编辑");
                    break;
                case "Metric unit":
                    database.getcoolLoad(tbcold.Text, cbtype.Text, "冷负荷指标编辑");
                    break;
            }
            // An empty index or an empty integer part of the area stops the handler here, so no
            // load is computed. An area like ".5" counts as empty.
            if (tbcold.Text.Trim() == "" || tbroonarea.Text.Split('.')[0].Trim() == "")
            {
                MessageBox.Show(Init.roomarea);
            }
            else
            {
                double cool = 0;
                if (lblzhibiao.Text == "W/m²")
                {
                    switch (cboroomareaunit.Text)
                    {
                        case "m²":
                            cool = double.Parse(tbcold.Text.Trim()) * double.Parse(tbroonarea.Text.Split('.')[0].Trim()) / 1000;
                            break;
                        case "ft²":
                            cool = double.Parse(tbcold.Text.Trim()) * double.Parse(tbroonarea.Text.Split('.')[0].Trim()) / 1000 / 3.28 / 3.28;
                            break;
                    }
                }
                else
                {
                    switch (cboroomareaunit.Text)
                    {
                        case "m²":
                            cool = double.Parse(tbcold.Text.Trim()) * double.Parse(tbroonarea.Text.Split('.')[0].Trim()) / 0.3048 / 0.3048 / 3.412;
                            break;
                        case "ft²":
                            cool = double.Parse(tbcold.Text.Trim()) * double.Parse(tbroonarea.Text.Split('.')[0].Trim()) / 3.412;
                            break;
                    }
                }
                // The temperatures pass only their integer part ("26.5" goes as "26"), while
                // humidity is passed whole.
                if (tbingan.Text.Split('.')[0].Trim() == "" || tbinxiang.Text.Trim() == "" || tboutgan.Text.Split('.')[0].Trim() == "")
                {
                    MessageBox.Show(Init.gongkuang);
                }
                else
                {
                    // These flags are set before getjudge runs, so they change even when getjudge
                    // returns false.
                    roomset = 1;
                    heatCold.coldset = 0;
                    heatHot.hotset = 0;
                    // The load is passed with the unit string "KW". Only a true result locks the
                    // inputs, reports through Init.qingjiancha, refreshes heatpublicunit and
                    // enables the recommendation control.
                    if (heatWorkingparam.getjudge(tbingan.Text.Split('.')[0].Trim(), tbinxiang.Text.Trim(), tboutgan.Text.Split('.')[0].Trim(), cool, "KW"))
                    {
                        heatAddindoor.getrbcoldselect().Enabled = false;
                        heatAddindoor.getrbhotselect().Enabled = false;
                        cbtype.Enabled = false;
                        cboroomareaunit.Enabled = false;
                        cboroomingan.Enabled = false;
                        cboroomoutgan.Enabled = false;
                        tbcold.Enabled = false;
                        tbingan.Enabled = false;
                        tbinxiang.Enabled = false;
                        tboutgan.Enabled = false;
                        tbroonarea.Enabled = false;
                        MessageBox.Show(Init.qingjiancha);
                        heatpublicunit.getunit();
                        heatsoftwarerecommend.getsofttuijianpa().Enabled = true;
                    }
                }
            }
        }
        /// <summary>
        /// A public entry point that runs the same unlock steps as the Cancel button.
        /// </summary>
        public void getquxiaoroom(object sender, EventArgs e)
        {
            button2_Click(sender, e);
        }
        /// <summary>
        /// Reverses the OK lockout, re-enabling every input and heatAddindoor's two radio buttons,
        /// and disables the recommendation control again. It does not reset roomset.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            heatAddindoor.getrbcoldselect().Enabled = true;
            heatAddindoor.getrbhotselect().Enabled = true;
            cbtype.Enabled = true;
            cboroomareaunit.Enabled = true;
            cboroomingan.Enabled = true;
            cboroomoutgan.Enabled = true;
            tbcold.Enabled = true;
            tbingan.Enabled = true;
            tbinxiang.Enabled = true;
            tboutgan.Enabled = true;
            tbroonarea.Enabled = true;
            heatsoftwarerecommend.getsofttuijianpa().Enabled = false;
        }

        /// <summary>
        /// Accepts only digits with at most one '.'. Anything else, including a minus sign, only
        /// shows a warning and does not clear the box. Empty text passes the check.
        /// </summary>
        private void tbingan_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            Boolean isInt = true;
            String str = tbingan.Text.Trim();
            char[] chars = str.ToArray();

            for (int i = 0; i < chars.Length; i++)
            {
                if (!Char.IsDigit(chars[i]))
                {
                    if (chars[i].Equals('.'))
                    {
                        count++;
                    }
                    else
                    {
                        isInt = false;
                    }
                }
            }
            if (!isInt || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
            // An empty box is stored as null instead of "", so Base holds null until something is
            // typed.
            if (string.IsNullOrEmpty(str))
            {
                str = null;
            }
            Base.baseganqiucoldorroomin = str;
        }

        /// <summary>
        /// Uses the same digit-and-one-dot check as the indoor dry-bulb box, storing the humidity
        /// text, or null, into Base.basexiangduicoldorroom.
        /// </summary>
        private void tbinxiang_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            Boolean isInt = true;
            String str = tbinxiang.Text.Trim();
            char[] chars = str.ToArray();

            for (int i = 0; i < chars.Length; i++)
            {
                if (!Char.IsDigit(chars[i]))
                {
                    if (chars[i].Equals('.'))
                    {
                        count++;
                    }
                    else
                    {
                        isInt = false;
                    }
                }
            }
            if (!isInt || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
            if (string.IsNullOrEmpty(str))
            {
                str = null;
            }
            Base.basexiangduicoldorroom = str;
        }

        /// <summary>
        /// Uses the same check as the indoor dry-bulb box, storing the outdoor text, or null, into
        /// Base.baseganqiucoldorroomout.
        /// </summary>
        private void tboutgan_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            Boolean isInt = true;
            String str = tboutgan.Text.Trim();
            char[] chars = str.ToArray();

            for (int i = 0; i < chars.Length; i++)
            {
                if (!Char.IsDigit(chars[i]))
                {
                    if (chars[i].Equals('.'))
                    {
                        count++;
                    }
                    else
                    {
                        isInt = false;
                    }
                }
            }
            if (!isInt || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
            if (string.IsNullOrEmpty(str))
            {
                str = null;
            }
            Base.baseganqiucoldorroomout = str;
        }

        /// <summary>
        /// Looks up the chosen type, using table index 9 for English names and 2 for Chinese, and
        /// takes the first row's index in the column for the current unit system. A lookup with no
        /// rows makes Rows[0] throw.
        /// </summary>
        private void cbtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (Init.selectlangle)
            {
                case "English":
                    switch (Init.UNIT)
                    {
                        case "Imperial unit":
                            tbcold.Text = (String)heatIndoorUnit.db.getAccess(9, (String)cbtype.SelectedItem).Tables[0].Rows[0]["冷负荷指标英制编辑"];
                            break;
                        case "Metric unit":
                            tbcold.Text = (String)heatIndoorUnit.db.getAccess(9, (String)cbtype.SelectedItem).Tables[0].Rows[0]["冷负荷指标编辑"];
                            break;
                    }
                    break;
                case "Chinese":
                    switch (Init.UNIT)
                    {
                        case "Imperial unit":
                            tbcold.Text = (String)heatIndoorUnit.db.getAccess(2, (String)cbtype.SelectedItem).Tables[0].Rows[0]["冷负荷指标英制编辑"];
                            break;
                        case "Metric unit":
                            tbcold.Text = (String)heatIndoorUnit.db.getAccess(2, (String)cbtype.SelectedItem).Tables[0].Rows[0]["冷负荷指标编辑"];
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Unlike the temperature boxes, invalid input here is cleared. The clear raises this
        /// handler again with empty text, which passes.
        /// </summary>
        private void tbcold_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            Boolean isInt = true;
            String str = tbcold.Text.Trim();
            char[] chars = str.ToArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (!Char.IsDigit(chars[i]))
                {
                    if (chars[i].Equals('.'))
                    {
                        count++;
                    }
                    else
                    {
                        isInt = false;
                    }
                }
            }
            if (!isInt || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
                tbcold.Text = "";
            }
        }

        /// <summary>
        /// Uses the same check and clearing as tbcold. Because a dot is allowed, a decimal area can
        /// be typed, but the calculations keep only its integer part.
        /// </summary>
        private void tbroonarea_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            Boolean isInt = true;
            String str = tbroonarea.Text.Trim();
            char[] chars = str.ToArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (!Char.IsDigit(chars[i]))
                {
                    if (chars[i].Equals('.'))
                    {
                        count++;
                    }
                    else
                    {
                        isInt = false;
                    }
                }
            }
            if (!isInt || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
                tbroonarea.Text = "";
            }
        }

        /// <summary>
        /// The tooltip is shown only under the imperial setting, and a new ToolTip is created on
        /// every hover.
        /// </summary>
        private void label2_MouseHover(object sender, EventArgs e)
        {
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                ToolTip t = new ToolTip();
                t.AutoPopDelay = 10000;
                t.InitialDelay = 200;
                t.ReshowDelay = 200;
                t.ShowAlways = true;
                t.IsBalloon = true;
                t.SetToolTip(label2, "Index of cooling load in unit area");
            }
        }

        /// <summary>
        /// components is only ever null here, since InitializeComponent never assigns it, so only
        /// base.Dispose does any work.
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
        /// Creates and lays out all controls and wires their event handlers. The Chinese type list
        /// and default units set here are overwritten by the constructor for English or for a known
        /// unit system.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.cbtype = new ComboBox();
            this.tbcold = new TextBox();
            this.tbroonarea = new TextBox();
            this.lblzhibiao = new Label();
            this.tbingan = new TextBox();
            this.tbinxiang = new TextBox();
            this.tboutgan = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.cboroomareaunit = new ComboBox();
            this.cboroomingan = new ComboBox();
            this.cboroomoutgan = new ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 7);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "房间类型";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(9, 38);
            this.label2.Name = "label2";
            this.label2.Size = new Size(113, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "单位面积冷负荷指标";
            this.label2.MouseHover += new EventHandler(this.label2_MouseHover);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 63);
            this.label3.Name = "label3";
            this.label3.Size = new Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "房间面积";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 98);
            this.label4.Name = "label4";
            this.label4.Size = new Size(29, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "室内";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(69, 101);
            this.label5.Name = "label5";
            this.label5.Size = new Size(53, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "干球温度";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(69, 132);
            this.label6.Name = "label6";
            this.label6.Size = new Size(53, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "相对湿度";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 166);
            this.label7.Name = "label7";
            this.label7.Size = new Size(29, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "室外";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(69, 166);
            this.label8.Name = "label8";
            this.label8.Size = new Size(53, 12);
            this.label8.TabIndex = 7;
            this.label8.Text = "干球温度";
            // 
            // cbtype
            // 
            this.cbtype.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbtype.FormattingEnabled = true;
            this.cbtype.Items.AddRange(new object[] {
            "旅游旅馆：客房（标准层）",
            "酒吧、咖啡",
            "中餐厅、宴会厅",
            "中庭、接待",
            "大会议室（不允许吸烟）",
            "理发、美容",
            "健身房、保龄球",
            "科研、办公",
            "医院：一般手术室",
            "X光、B超、CT诊断",
            "影剧院：观众席",
            "休息厅（允许吸烟）",
            "体育馆：比赛馆",
            "公寓、住宅",
            "餐馆"});
            this.cbtype.Location = new Point(116, 4);
            this.cbtype.Name = "cbtype";
            this.cbtype.Size = new Size(185, 20);
            this.cbtype.TabIndex = 8;
            this.cbtype.SelectedIndexChanged += new EventHandler(this.cbtype_SelectedIndexChanged);
            // 
            // tbcold
            // 
            this.tbcold.Location = new Point(128, 34);
            this.tbcold.Name = "tbcold";
            this.tbcold.Size = new Size(100, 21);
            this.tbcold.TabIndex = 9;
            this.tbcold.TextChanged += new EventHandler(this.tbcold_TextChanged);
            // 
            // tbroonarea
            // 
            this.tbroonarea.Location = new Point(128, 61);
            this.tbroonarea.Name = "tbroonarea";
            this.tbroonarea.Size = new Size(100, 21);
            this.tbroonarea.TabIndex = 10;
            this.tbroonarea.TextChanged += new EventHandler(this.tbroonarea_TextChanged);
            // 
            // lblzhibiao
            // 
            this.lblzhibiao.AutoSize = true;
            this.lblzhibiao.Location = new Point(250, 38);
            this.lblzhibiao.Name = "lblzhibiao";
            this.lblzhibiao.Size = new Size(29, 12);
            this.lblzhibiao.TabIndex = 11;
            this.lblzhibiao.Text = "W/m²";
            // 
            // tbingan
            // 
            this.tbingan.Location = new Point(179, 95);
            this.tbingan.Name = "tbingan";
            this.tbingan.Size = new Size(100, 21);
            this.tbingan.TabIndex = 12;
            this.tbingan.TextChanged += new EventHandler(this.tbingan_TextChanged);
            // 
            // tbinxiang
            // 
            this.tbinxiang.Location = new Point(179, 130);
            this.tbinxiang.Name = "tbinxiang";
            this.tbinxiang.Size = new Size(100, 21);
            this.tbinxiang.TabIndex = 13;
            this.tbinxiang.TextChanged += new EventHandler(this.tbinxiang_TextChanged);
            // 
            // tboutgan
            // 
            this.tboutgan.Location = new Point(179, 163);
            this.tboutgan.Name = "tboutgan";
            this.tboutgan.Size = new Size(100, 21);
            this.tboutgan.TabIndex = 14;
            this.tboutgan.TextChanged += new EventHandler(this.tboutgan_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new Point(47, 191);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 15;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(176, 190);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 16;
            this.button2.Text = "Cancle";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // cboroomareaunit
            // 
            this.cboroomareaunit.FormattingEnabled = true;
            this.cboroomareaunit.Items.AddRange(new object[] {
            "m²",
            "ft²"});
            this.cboroomareaunit.Location = new Point(252, 61);
            this.cboroomareaunit.Name = "cboroomareaunit";
            this.cboroomareaunit.Size = new Size(68, 20);
            this.cboroomareaunit.TabIndex = 17;
            this.cboroomareaunit.Text = "m²";
            // 
            // cboroomingan
            // 
            this.cboroomingan.FormattingEnabled = true;
            this.cboroomingan.Items.AddRange(new object[] {
            "℃",
            "℉"});
            this.cboroomingan.Location = new Point(287, 98);
            this.cboroomingan.Name = "cboroomingan";
            this.cboroomingan.Size = new Size(44, 20);
            this.cboroomingan.TabIndex = 18;
            this.cboroomingan.Text = "℃";
            // 
            // cboroomoutgan
            // 
            this.cboroomoutgan.FormattingEnabled = true;
            this.cboroomoutgan.Items.AddRange(new object[] {
            "℃",
            "℉"});
            this.cboroomoutgan.Location = new Point(287, 163);
            this.cboroomoutgan.Name = "cboroomoutgan";
            this.cboroomoutgan.Size = new Size(44, 20);
            this.cboroomoutgan.TabIndex = 20;
            this.cboroomoutgan.Text = "℃";
            // 
            // heatRoom
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = Color.FromArgb(216, 229, 250);
            this.ClientSize = new Size(343, 218);
            this.Controls.Add(this.cboroomoutgan);
            this.Controls.Add(this.cboroomingan);
            this.Controls.Add(this.cboroomareaunit);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tboutgan);
            this.Controls.Add(this.tbinxiang);
            this.Controls.Add(this.tbingan);
            this.Controls.Add(this.lblzhibiao);
            this.Controls.Add(this.tbroonarea);
            this.Controls.Add(this.tbcold);
            this.Controls.Add(this.cbtype);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "heatRoom";
            this.Text = "Room";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
