/*
 * A WinForms panel that collects room data for a cooling-load step: room type, load index per unit
 * area, area, and indoor and outdoor design conditions. The constructor fills fields from the
 * shared Base values, applies language text from XML, and sets the unit captions from Init.UNIT.
 * It then copies its input controls into static fields, so other forms can read them through the
 * static getters. OK computes the load in kW and passes it with the conditions to
 * Workingparam.getjudge, then locks the inputs. Cancel unlocks them.
 */
using fennoVex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using fennoVex.ADO;

namespace fennoVex
{
    /// <summary>
    /// The static control fields belong to the class, not to one form, so the getters return
    /// controls of whichever Room was constructed last, and null before any Room is built.
    /// </summary>
    public class Room : Form
    {
        //房间类型未定
        public static int roomset = 0;

        //获得设置
        private void getxml(string name)
        {
            // Only the form's top-level controls are visited; a control whose Name matches a key
            // of the "room1" section of the language file takes that value as its Text.
            foreach (Control con in this.Controls)
            {
                // The XML is read again for every control, and once more for each matching key.
                foreach (string key in XmlOperator.ReadXML(name, "room1").Keys)
                {
                    if (key == con.Name)
                    {
                        con.Text = XmlOperator.ReadXML(name, "room1")[con.Name];
                    }
                }
            }
        }

        //窗口调用读取公共参数
        public Room()
        {
            // The fields below are set after InitializeComponent, so their TextChanged handlers
            // run here and write the same text back into Base, or null if it is empty.
            InitializeComponent();
            //调节里
            tbroonarea.Text = "10";
            // Setting Text raises tbingan_TextChanged, which writes the value back to
            // Base.baseganqiucoldorroomin.
            tbingan.Text = Base.baseganqiucoldorroomin;
            tbinxiang.Text = Base.basexiangduicoldorroom;
            tboutgan.Text = Base.baseganqiucoldorroomout;
            //给值到控件
            tbroominganpa = tbingan;
            // From here the shared getters see these controls; anything that calls them must run
            // after this constructor.
            tbroomoutganpa = tboutgan;
            tbroominxiangpa = tbinxiang;
            tbcoldpa = tbcold;
            tbroomareapa = tbroonarea;
            lblzhibiaopa = lblzhibiao;
            cboroomareaunitpa = cboroomareaunit;
            cboroominganpa = cboroomingan;
            cboroomoutganpa = cboroomoutgan;
            switch (Init.selectlangle)
            {

                // In English the designer's Chinese item list is replaced with English names from
                // the first table of database.getuser(1).
                case "English":
                    getxml(Init.selectlangle);
                    //清空设备
                    cbtype.Items.Clear();
                    // Each name is a dictionary key, so a repeated name in the table makes Add
                    // throw ArgumentException.
                    Dictionary<string, int> dic = new Dictionary<string, int>();
                    DataSet ds = database.getuser(1);
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // The stored row index is never read again; only the keys, in sorted
                        // order, reach the combo box.
                        dic.Add(ds.Tables[0].Rows[i]["建筑类型及房间名称英语"].ToString(), i);
                    }
                    //按首字母排序
                    dic = dic.OrderBy(entry => entry.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
                    foreach (KeyValuePair<string, int> kvp in dic)
                    {
                        cbtype.Items.Add(kvp.Key);
                    }
                    // When an item with this text is in the list, setting Text selects it, which
                    // raises cbtype_SelectedIndexChanged and fills tbcold from the database.
                    cbtype.Text = "Barroom or Café";
                    break;
                case "Chinese":
                    // In Chinese the designer's item list is kept, and the default text is one of
                    // its entries.
                    getxml(Init.selectlangle);
                    cbtype.Text = "酒吧、咖啡";
                    break;
            }
            // Only these two unit strings set the captions; any other value keeps the designer
            // defaults of m², ℃ and W/m².
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    cboroomareaunit.Text = "ft²";
                    cboroomingan.Text = "℉";
                    cboroomoutgan.Text = "℉";
                    // gettbroompa and button1_Click choose their formula from this caption, so it
                    // must match one of the strings they test.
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

        //第二个界面传回参数内容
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
        /// Gives the room load in kW from the shared controls, with the same formulas as
        /// button1_Click, so other forms can get it without the OK button. It returns 0 when the
        /// area unit text is neither m² nor ft².
        /// </summary>
        public static double gettbroompa()
        {
            double tbroompa = 0;
            if (getlblzhibiaopa().Text == "W/m²")
            {
                switch (getcboroomareaunitpa().Text)
                {
                    case "m²":
                        //科学计算法KW
                        tbroompa = double.Parse(gettbcoldpa().Text.Trim()) * double.Parse(gettbroomareapa().Text.Split('.')[0].Trim()) / 1000;
                        break;
                    case "ft²":
                        // Example: 200 W/m² on "100" ft² gives 200*100/1000/3.28/3.28 ≈ 1.86.
                        tbroompa = double.Parse(gettbcoldpa().Text.Trim()) * double.Parse(gettbroomareapa().Text.Split('.')[0].Trim()) / 1000 / 3.28 / 3.28;
                        break;
                }
            }
            else
            {
                // Any caption other than "W/m²" takes this branch, the Imperial "Kbtu/ft²" case
                // included.
                switch (getcboroomareaunitpa().Text)
                {
                    case "m²":
                        tbroompa = double.Parse(gettbcoldpa().Text.Trim()) * double.Parse(gettbroomareapa().Text.Split('.')[0].Trim()) / 0.3048 / 0.3048 / 3.412;
                        break;
                    case "ft²":
                        // Example: index 10 on "100" ft² gives 10*100/3.412 ≈ 293.08.
                        tbroompa = double.Parse(gettbcoldpa().Text.Trim()) * double.Parse(gettbroomareapa().Text.Split('.')[0].Trim()) / 3.412;
                        break;
                }
            }
            return tbroompa;
        }

        //确定按钮按下事件
        private void button1_Click(object sender, EventArgs e)
        {
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    // The index and room type go to database.getcoolLoad before any field is
                    // checked, with the column name chosen by the unit system.
                    database.getcoolLoad(tbcold.Text, cbtype.Text, "冷负荷指标英制编辑");
                    break;
                case "Metric unit":
                    database.getcoolLoad(tbcold.Text, cbtype.Text, "冷负荷指标编辑");
                    break;
            }
            // The area check uses only the text before the first '.', so ".5" counts as empty and
            // shows the Init.roomarea message.
            if (tbcold.Text.Trim() == "" || tbroonarea.Text.Split('.')[0].Trim() == "")
            {
                MessageBox.Show(Init.roomarea);
            }else  {

                // Same calculation as gettbroompa, but read from this form's own controls; the
                // result stays 0 for an unknown area unit.
                double tbroompa = 0;
                if (lblzhibiao.Text == "W/m²")
                {
                    switch (cboroomareaunit.Text)
                    {
                        case "m²":
                            //科学计算法KW
                            tbroompa = double.Parse(tbcold.Text.Trim()) * double.Parse(tbroonarea.Text.Split('.')[0].Trim()) / 1000;
                            break;
                        case "ft²":
                            tbroompa = double.Parse(tbcold.Text.Trim()) * double.Parse(tbroonarea.Text.Split('.')[0].Trim()) / 1000 / 3.28 / 3.28;
                            break;
                    }
                }
                else
                {
                    switch (cboroomareaunit.Text)
                    {
                        case "m²":
                            tbroompa = double.Parse(tbcold.Text.Trim()) * double.Parse(tbroonarea.Text.Split('.')[0].Trim()) / 0.3048 / 0.3048 / 3.412;
                            break;
                        case "ft²":
                            tbroompa = double.Parse(tbcold.Text.Trim()) * double.Parse(tbroonarea.Text.Split('.')[0].Trim()) / 3.412;
                            break;
                    }
                }
                // Both temperatures are checked on their whole-number part, and the humidity on
                // its full text.
                if (tbingan.Text.Split('.')[0].Trim() == "" || tbinxiang.Text.Trim() == "" || tboutgan.Text.Split('.')[0].Trim() == "")
                {
                    MessageBox.Show(Init.gongkuang);
                }
                else
                {
                    // The flags are set before getjudge, so they keep these values even when
                    // getjudge fails and the method returns with the inputs still editable.
                    roomset = 1;
                    Cold.coldset = 0;
                    Hot.hotset = 0;
                    // The temperatures go in as whole-number text, and the load is tagged "KW",
                    // the unit the code above produces.
                    if (!Workingparam.getjudge(tbingan.Text.Split('.')[0].Trim(), tbinxiang.Text.Trim(), tboutgan.Text.Split('.')[0].Trim(), tbroompa, "KW"))
                    {
                        return;
                    }
                    // The cold and heat choices on Addindoor are locked while the room data is
                    // fixed; button2_Click unlocks them.
                    Addindoor.getrbcoldselect().Enabled = false;
                    Addindoor.getrbhotselect().Enabled = false;
                    //按钮和控件的变换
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
                    // Units are refreshed before the recommend control is enabled, and only after
                    // all checks pass.
                    publicunit.getunit();
                    softwarerecommend.getsofttuijian().Enabled = true;
                }
            }

        }
        /// <summary>
        /// A public way for other forms to run the Cancel logic through the same event signature.
        /// </summary>
        public void getquxiaoroom(object sender, EventArgs e)
        {
            button2_Click(sender, e);
        }
        /// <summary>
        /// Undoes the locking done by button1_Click and turns off the recommend control; roomset
        /// and the Cold and Hot flags are left as they are.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Addindoor.getrbcoldselect().Enabled = true;
            Addindoor.getrbhotselect().Enabled = true;
            //按钮和控件的变换
            cbtype.Enabled = true;
            cboroomareaunit.Enabled = true;
            cboroomingan.Enabled = true;
            cboroomoutgan.Enabled = true;
            tbcold.Enabled = true;
            tbingan.Enabled = true;
            tbinxiang.Enabled = true;
            tboutgan.Enabled = true;
            tbroonarea.Enabled = true;
            softwarerecommend.getsofttuijian().Enabled = false;
        }
        /// <summary>
        /// Accepts digits and at most one '.'. Other characters, including a minus sign, or a
        /// second '.' show Init.xiaoshuouxzhengshu, but the text is kept and still stored.
        /// </summary>
        private void tbingan_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            bool filter = true;
            string str = tbingan.Text.Trim();
            char[] CharList = str.ToArray();
            foreach (char chr in CharList)
            {
                if (!Char.IsDigit(chr))
                {
                    if (chr.Equals('.'))
                    {
                        count++;
                    }
                    else
                    {
                        filter = false;
                    }
                }
            }
            if (!filter || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
            if (string.IsNullOrEmpty(str))
            {
                str = null;//保证str为null 而不是""
            }
            // Whatever was typed, valid or not, goes into Base, with empty text stored as null.
            Base.baseganqiucoldorroomin = str;
        }
        private void tbinxiang_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            bool filter = true;
            string str = tbinxiang.Text.Trim();
            char[] CharList = str.ToArray();
            foreach (char chr in CharList)
            {
                if (!Char.IsDigit(chr))
                {
                    if (chr.Equals('.'))
                    {
                        count++;
                    }
                    else
                    {
                        filter = false;
                    }
                }
            }
            if (!filter || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
            if (string.IsNullOrEmpty(str))
            {
                str = null;//保证str为null 而不是""
            }
            // Relative humidity goes to Base.basexiangduicoldorroom under the same rules as the
            // indoor temperature.
            Base.basexiangduicoldorroom = str;
        }
        private void tboutgan_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            bool filter = true;
            string str = tboutgan.Text.Trim();
            char[] CharList = str.ToArray();
            foreach (char chr in CharList)
            {
                if (!Char.IsDigit(chr))
                {
                    if (chr.Equals('.'))
                    {
                        count++;
                    }
                    else
                    {
                        filter = false;
                    }
                }
            }
            if (!filter || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
            if (string.IsNullOrEmpty(str))
            {
                str = null;//保证str为null 而不是""
            }
            // Outdoor dry-bulb text goes to Base.baseganqiucoldorroomout under the same rules.
            Base.baseganqiucoldorroomout = str;
        }

        /// <summary>
        /// Loads the load index for the chosen room type from the first row that getAccess returns.
        /// The query id depends on the language (9 for English names, 2 for Chinese) and the column
        /// on the unit system.
        /// </summary>
        private void cbtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            database dba = new database();//读表该房间类型对应指标
            switch (Init.selectlangle)
            {
                case "English":
                    switch (Init.UNIT)
                    {
                        case "Imperial unit":
                            // The cast needs the cell to hold a string; the Chinese Imperial case
                            // below uses ToString instead.
                            tbcold.Text=(string)IndoorUnit.db.getAccess(9, (string)cbtype.SelectedItem).Tables[0].Rows[0]["冷负荷指标英制编辑"];
                            break;
                        case "Metric unit":
                            tbcold.Text = (string)IndoorUnit.db.getAccess(9, (string)cbtype.SelectedItem).Tables[0].Rows[0]["冷负荷指标编辑"];
                            break;
                    }
                    break;
                case "Chinese":
                    switch (Init.UNIT)
                    {
                        case "Imperial unit":
                            tbcold.Text=IndoorUnit.db.getAccess(2, (string)cbtype.SelectedItem).Tables[0].Rows[0]["冷负荷指标英制编辑"].ToString();
                            break;
                        case "Metric unit":
                            tbcold.Text = (string)IndoorUnit.db.getAccess(2, (string)cbtype.SelectedItem).Tables[0].Rows[0]["冷负荷指标编辑"];
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Unlike the condition fields, a bad value here is cleared. Clearing raises this handler
        /// again with empty text, which passes the check.
        /// </summary>
        private void tbcold_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            bool filter = true;
            string str = tbcold.Text.Trim();
            char[] CharList = str.ToArray();
            foreach (char chr in CharList)
            {
                if (!Char.IsDigit(chr))
                {
                    if (chr.Equals('.'))
                    {
                        count++;
                    }
                    else
                    {
                        filter = false;
                    }
                }
            }
            if (!filter || count > 1)
            {
                // Index and area are not copied to Base; they are read from the controls when OK
                // is pressed or through the static getters.
                MessageBox.Show(Init.xiaoshuouxzhengshu);
                tbcold.Text = "";
            }
        }

        /// <summary>
        /// Same check as tbcold: digits and one '.' only, otherwise the message is shown and the
        /// field is cleared.
        /// </summary>
        private void tbroonarea_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            bool filter = true;
            string str = tbroonarea.Text.Trim();
            char[] CharList = str.ToArray();
            foreach (char chr in CharList)
            {
                if (!Char.IsDigit(chr))
                {
                    if (chr.Equals('.'))
                    {
                        count++;
                    }
                    else
                    {
                        filter = false;
                    }
                }
            }
            if (!filter || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
                tbroonarea.Text = "";
            }
        }

        /// <summary>
        /// The English tooltip on the index label appears only when Init.UNIT equals
        /// Init.UNIT_BRITISH, and a new ToolTip is made on each hover.
        /// </summary>
        private void label2_MouseHover(object sender, EventArgs e)
        {
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                ToolTip b_tooltip = new ToolTip();
                b_tooltip.AutoPopDelay = 10000;
                b_tooltip.InitialDelay = 200;
                b_tooltip.ReshowDelay = 200;
                b_tooltip.ShowAlways = true;
                b_tooltip.IsBalloon = true;//气泡显示
                b_tooltip.SetToolTip(label2, "Index of cooling load in unit area");
            }
        }

        //初始化
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cbtype = new System.Windows.Forms.ComboBox();
            this.tbcold = new System.Windows.Forms.TextBox();
            this.tbroonarea = new System.Windows.Forms.TextBox();
            this.lblzhibiao = new System.Windows.Forms.Label();
            this.tbingan = new System.Windows.Forms.TextBox();
            this.tbinxiang = new System.Windows.Forms.TextBox();
            this.tboutgan = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.cboroomareaunit = new System.Windows.Forms.ComboBox();
            this.cboroomingan = new System.Windows.Forms.ComboBox();
            this.cboroomoutgan = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "房间类型";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "单位面积冷负荷指标";
            this.label2.MouseHover += new System.EventHandler(this.label2_MouseHover);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "房间面积";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 98);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "室内";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(54, 101);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "干球温度";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(54, 132);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "相对湿度";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 166);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "室外";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(69, 166);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 7;
            this.label8.Text = "干球温度";
            // 
            // cbtype
            // 
            this.cbtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
            this.cbtype.Location = new System.Drawing.Point(116, 4);
            this.cbtype.Name = "cbtype";
            this.cbtype.Size = new System.Drawing.Size(185, 20);
            this.cbtype.TabIndex = 8;
            this.cbtype.SelectedIndexChanged += new System.EventHandler(this.cbtype_SelectedIndexChanged);
            // 
            // tbcold
            // 
            this.tbcold.Location = new System.Drawing.Point(128, 34);
            this.tbcold.Name = "tbcold";
            this.tbcold.Size = new System.Drawing.Size(100, 21);
            this.tbcold.TabIndex = 9;
            this.tbcold.TextChanged += new System.EventHandler(this.tbcold_TextChanged);
            // 
            // tbroonarea
            // 
            this.tbroonarea.Location = new System.Drawing.Point(128, 61);
            this.tbroonarea.Name = "tbroonarea";
            this.tbroonarea.Size = new System.Drawing.Size(100, 21);
            this.tbroonarea.TabIndex = 10;
            this.tbroonarea.TextChanged += new System.EventHandler(this.tbroonarea_TextChanged);
            // 
            // lblzhibiao
            // 
            this.lblzhibiao.AutoSize = true;
            this.lblzhibiao.Location = new System.Drawing.Point(250, 38);
            this.lblzhibiao.Name = "lblzhibiao";
            this.lblzhibiao.Size = new System.Drawing.Size(29, 12);
            this.lblzhibiao.TabIndex = 11;
            this.lblzhibiao.Text = "W/m²";
            // 
            // tbingan
            // 
            this.tbingan.Location = new System.Drawing.Point(160, 95);
            this.tbingan.Name = "tbingan";
            this.tbingan.Size = new System.Drawing.Size(100, 21);
            this.tbingan.TabIndex = 12;
            this.tbingan.TextChanged += new System.EventHandler(this.tbingan_TextChanged);
            // 
            // tbinxiang
            // 
            this.tbinxiang.Location = new System.Drawing.Point(160, 130);
            this.tbinxiang.Name = "tbinxiang";
            this.tbinxiang.Size = new System.Drawing.Size(100, 21);
            this.tbinxiang.TabIndex = 13;
            this.tbinxiang.TextChanged += new System.EventHandler(this.tbinxiang_TextChanged);
            // 
            // tboutgan
            // 
            this.tboutgan.Location = new System.Drawing.Point(160, 163);
            this.tboutgan.Name = "tboutgan";
            this.tboutgan.Size = new System.Drawing.Size(100, 21);
            this.tboutgan.TabIndex = 14;
            this.tboutgan.TextChanged += new System.EventHandler(this.tboutgan_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(47, 191);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 15;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(176, 190);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 16;
            this.button2.Text = "Cancle";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // cboroomareaunit
            // 
            this.cboroomareaunit.FormattingEnabled = true;
            this.cboroomareaunit.Items.AddRange(new object[] {
            "m²",
            "ft²"});
            this.cboroomareaunit.Location = new System.Drawing.Point(252, 61);
            this.cboroomareaunit.Name = "cboroomareaunit";
            this.cboroomareaunit.Size = new System.Drawing.Size(68, 20);
            this.cboroomareaunit.TabIndex = 17;
            this.cboroomareaunit.Text = "m²";
            // 
            // cboroomingan
            // 
            this.cboroomingan.FormattingEnabled = true;
            this.cboroomingan.Items.AddRange(new object[] {
            "℃",
            "℉"});
            this.cboroomingan.Location = new System.Drawing.Point(287, 98);
            this.cboroomingan.Name = "cboroomingan";
            this.cboroomingan.Size = new System.Drawing.Size(44, 20);
            this.cboroomingan.TabIndex = 18;
            this.cboroomingan.Text = "℃";
            // 
            // cboroomoutgan
            // 
            this.cboroomoutgan.FormattingEnabled = true;
            this.cboroomoutgan.Items.AddRange(new object[] {
            "℃",
            "℉"});
            this.cboroomoutgan.Location = new System.Drawing.Point(287, 163);
            this.cboroomoutgan.Name = "cboroomoutgan";
            this.cboroomoutgan.Size = new System.Drawing.Size(44, 20);
            this.cboroomoutgan.TabIndex = 20;
            this.cboroomoutgan.Text = "℃";
            // 
            // Room
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(343, 218);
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
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Room";
            this.Text = "Room";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Designer captions; getxml can replace their Text when their Name is a key in the
        /// language file.
        /// </summary>
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        /// <summary>
        /// A drop-down list, so only listed room types can be chosen; its SelectedItem is the
        /// lookup key for getAccess.
        /// </summary>
        private ComboBox cbtype;
        /// <summary>
        /// Load index per unit area, in the unit shown by lblzhibiao.
        /// </summary>
        private TextBox tbcold;
        /// <summary>
        /// Room area; only its whole-number part is used in the load formulas.
        /// </summary>
        private TextBox tbroonarea;
        /// <summary>
        /// Its text chooses the load formula, so "W/m²" and "Kbtu/ft²" are the values that matter.
        /// </summary>
        private Label lblzhibiao;
        private TextBox tbingan;
        private TextBox tbinxiang;
        private TextBox tboutgan;
        /// <summary>
        /// These static copies are set in the constructor and exposed by the static getters to
        /// other forms.
        /// </summary>
        private static Label lblzhibiaopa;
        private static TextBox tbroominganpa;
        private static TextBox tbroominxiangpa;
        private static TextBox tbroomoutganpa;
        private static TextBox tbcoldpa;
        private static TextBox tbroomareapa;
        private static ComboBox cboroomareaunitpa;
        private Button button1;
        private Button button2;
        /// <summary>
        /// Its text picks the m² or ft² formula; since the box is editable, any other text leaves
        /// the load at 0.
        /// </summary>
        private ComboBox cboroomareaunit;
        private ComboBox cboroomingan;
        private ComboBox cboroomoutgan;
        private static ComboBox cboroominganpa;
        private static ComboBox cboroomoutganpa;
        /// <summary>
        /// The designer code creates no components, so this stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose; the base Form then
            // frees the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
