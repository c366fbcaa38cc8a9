/*
 * Lets the user pick an indoor unit type and then a model sized for the current load, and shows
 * that model's cooling and heating capacity in kW or Kbtu/h. Choosing a type fills the model list
 * with a capacity query that depends on the active mode (Cold.coldset first, then Room.roomset,
 * otherwise heating) and on that mode's unit. Choosing a model stores its record in IndoorUnit.ds,
 * warns if its capacity is below the load, and fills both capacity labels. The constructor copies
 * the designer controls into static fields so other classes can reach them through the static
 * getters.
 */
using fennoVex.ADO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// 软件推荐
    /// </summary>
    public class softwarerecommend : Form
    {
        //绑定通用控件
        private static ComboBox cbsoftmodel;
        /// <summary>
        /// These fields are static, so they refer to the controls of the most recently constructed
        /// form. They stay null until the first constructor has run.
        /// </summary>
        private static ComboBox cbsofttype;
        private static Label lblsoftcold;
        private static Label lblsofthot;
        private static ComboBox cbosoftcold;
        private static ComboBox cbosofthot;
        private static Button softtuijianpa;

        /// <summary>
        /// Type name passed to database.getmodelRongliang. In English mode it is read from the 内机类型
        /// column; in Chinese mode it is the combo text itself. Being static, it keeps the last
        /// value for as long as the program runs.
        /// </summary>
        public static string strunitchinese;


        /// <summary>
        /// 修改语言
        /// </summary>
        /// <param name="name"></param>
        void getxml(string name)
        {
            foreach (Control item in this.Controls)
            {
                foreach (var key in XmlOperator.ReadXML(name, "soft").Keys)
                {
                    if (key == item.Name)
                    {
                        item.Text = XmlOperator.ReadXML(name, "soft")[item.Name];

                    }
                }
            }
        }

        /// <summary>
        /// 获取控件
        /// </summary>
        /// <returns></returns>
        public static Button getsofttuijian()
        {
            return softtuijianpa;
        }
        /// <summary>
        /// Like getsofttuijian, each getter returns whatever the last constructor stored, or null
        /// if no form has been built yet.
        /// </summary>
        public static Label getlblsoftcold()
        {
            return lblsoftcold;
        }

        public static Label getlblsofthot()
        {
            return lblsofthot;
        }
        public static ComboBox getcbosofttype()
        {
            return cbsofttype;
        }
        public static ComboBox getcbsoft()
        {
            return cbsoftmodel;
        }
        public static ComboBox getcbosoftcold()
        {
            return cbosoftcold;
        }
        public static ComboBox getcbosofthot()
        {
            return cbosofthot;
        }


        /// <summary>
        /// The designer code creates no components, so this stays null and Dispose skips it.
        /// </summary>
        private IContainer components = null;

        #region 构造界面
        public softwarerecommend()
        {
            // InitializeComponent must run first, because the static fields below copy the control
            // references it creates.
            InitializeComponent();
            //绑定通用控件
            cbsoftmodel = cbsoftwaremodel;
            cbsofttype = cbsoftwaretype;
            lblsoftcold = lblsoftwarecold;
            lblsofthot = lblsoftwarehot;
            cbosofthot = cbosoftwarehot;
            cbosoftcold = cbosoftwarecold;
            softtuijianpa = softtuijian;
            // In English mode the Chinese designer items are replaced by twelve English names. The
            // type handler later maps each English name back to a stored type name. Any other
            // language value leaves the items and texts as the designer set them.
            switch (Init.selectlangle)
            {
                case "English":
                    getxml(Init.selectlangle);
                    cbsoftwaretype.Items.Clear();
                    cbsoftwaretype.Items.Add("High ESP fan coil(with water pump)");
                    cbsoftwaretype.Items.Add("Medium ESP fan coil(with water pump)");
                    cbsoftwaretype.Items.Add("Low ESP fan coil(with water pump)");
                    cbsoftwaretype.Items.Add("Wall-mounted");
                    cbsoftwaretype.Items.Add("8 Way Cassette");
                    cbsoftwaretype.Items.Add("Standard 4-way cassette");
                    cbsoftwaretype.Items.Add("1 Way Cassette");
                    cbsoftwaretype.Items.Add("Floor ceiling");
                    cbsoftwaretype.Items.Add("Console");
                    cbsoftwaretype.Items.Add("Super High Duct Type");
                    cbsoftwaretype.Items.Add("Air Handler");
                    cbsoftwaretype.Items.Add("100% Fresh Air Handler Unit");
                    break;
                case "Chinese":
                    getxml(Init.selectlangle);
                    break;
            }
            // Both capacity unit combos start in the project-wide unit. An unrecognised Init.UNIT
            // leaves the designer default "KW".
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    cbosoftwarecold.Text = "Kbtu/h";
                    cbosoftwarehot.Text = "Kbtu/h";
                    break;
                case "Metric unit":
                    cbosoftwarecold.Text = "KW";
                    cbosoftwarehot.Text = "KW";
                    break;
            }
        }


        #endregion


        /// <summary>
        /// 推荐能力修改
        /// </summary>
        private void cbosoftwarecold_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Text is copied from the selection before the switch reads it, so the label follows
            // the newly picked unit.
            cbosoftwarecold.Text = (string)cbosoftwarecold.SelectedItem;
            switch (getcbosoftcold().Text)
            {
                case "KW":
                    // An empty model text means no model has been chosen yet, so there is nothing
                    // to look up.
                    if (getcbsoft().Text != "")
                    {
                        // Reads the first row for the current model, so the lookup must return at
                        // least one row.
                        getlblsoftcold().Text = IndoorUnit.db.getAccess(3, getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();

                    }
                    break;
                case "Kbtu/h":
                    if (getcbsoft().Text != "")
                    {
                        getlblsoftcold().Text = IndoorUnit.db.getAccess(3, getcbsoft().Text).Tables[0].Rows[0]["制冷量英制"].ToString();
                    }
                    break;

            }
        }

        /// <summary>
        /// 推荐能力修改
        /// </summary>
        private void cbosoftwarehot_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors the cooling handler, but uses the 制热量 columns and the heating label.
            cbosoftwarehot.Text = (string)cbosoftwarehot.SelectedItem;
            switch (getcbosofthot().Text)
            {
                case "KW":
                    if (getcbsoft().Text != "")
                    {
                        getlblsofthot().Text = IndoorUnit.db.getAccess(3, getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();

                    }
                    break;
                case "Kbtu/h":
                    if (getcbsoft().Text != "")
                    {
                        getlblsofthot().Text = IndoorUnit.db.getAccess(3, getcbsoft().Text).Tables[0].Rows[0]["制热量英制"].ToString();
                    }
                    break;

            }
        }

        private void cbsoftwaretype_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If the language is neither value, strunitchinese keeps its previous value.
            switch (Init.selectlangle)
            {
                case "English":
                    strunitchinese = fennoVex.ADO.database.getAccessinordoor(2, cbsoftwaretype.Text).Tables[0].Rows[0]["内机类型"].ToString();
                    break;
                case "Chinese":
                    strunitchinese = cbsoftwaretype.Text;
                    break;
            }
            // The priority of the modes, cold, then room, then heating, is the same as in the
            // model handler and the recommend button.
            if (Cold.coldset == 1)
            {
                double paxiuzhengcool = Workingparam.paxiuzhengcool;
                switch (Cold.getcbocoldunitpa().Text)
                {
                    case "KW":
                        // Query code 0 is used for a cooling load in kW and 3 for Kbtu/h. Room
                        // mode below always uses 0, and heating uses 5 and 7. The list and the
                        // text are cleared before the query result is checked, so an empty result
                        // leaves an empty list.
                        DataSet dstcool = fennoVex.ADO.database.getmodelRongliang(0, strunitchinese, paxiuzhengcool);
                        cbsoftwaremodel.Items.Clear();
                        cbsoftwaremodel.Text = "";
                        if (dstcool.Tables[0].Rows.Count == 0)
                        {
                            // Returning here also skips the reset of IndoorUnit.ds at the end of
                            // the method.
                            return;
                        }
                        for (int i = 0; i < dstcool.Tables[0].Rows.Count; i++)
                        {
                            cbsoftwaremodel.Items.Add(dstcool.Tables[0].Rows[i]["客户化"]);
                        }
                        break;
                    case "Kbtu/h":
                        DataSet dstcoolim = fennoVex.ADO.database.getmodelRongliang(3, strunitchinese, paxiuzhengcool);
                        cbsoftwaremodel.Items.Clear();
                        cbsoftwaremodel.Text = "";
                        if (dstcoolim.Tables[0].Rows.Count == 0)
                        {
                            return;
                        }
                        for (int i = 0; i < dstcoolim.Tables[0].Rows.Count; i++)
                        {
                            cbsoftwaremodel.Items.Add(dstcoolim.Tables[0].Rows[i]["客户化"]);
                        }
                        break;
                }

            }
            else if (Room.roomset == 1)
            {
                // Room loads are treated as kW, so query 0 is used whatever unit any combo shows.
                double paxiuzhengcool = Workingparam.paxiuzhengcool;
                DataSet dstcool = fennoVex.ADO.database.getmodelRongliang(0, strunitchinese, paxiuzhengcool);
                cbsoftwaremodel.Items.Clear();
                cbsoftwaremodel.Text = "";
                if (dstcool.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                for (int i = 0; i < dstcool.Tables[0].Rows.Count; i++)
                {
                    cbsoftwaremodel.Items.Add(dstcool.Tables[0].Rows[i]["客户化"]);
                }
            }
            else
            {
                // In this branch the local variable holds the heating load, despite its name.
                double paxiuzhengcool = Workingparam.paxiuzhengHot;
                switch (Hot.getcbohotunitpa().Text)
                {
                    case "KW":
                        DataSet dstcool = fennoVex.ADO.database.getmodelRongliang(5, strunitchinese, paxiuzhengcool);
                        cbsoftwaremodel.Items.Clear();
                        cbsoftwaremodel.Text = "";
                        if (dstcool.Tables[0].Rows.Count == 0)
                        {
                            return;
                        }
                        for (int i = 0; i < dstcool.Tables[0].Rows.Count; i++)
                        {
                            cbsoftwaremodel.Items.Add(dstcool.Tables[0].Rows[i]["客户化"]);
                        }
                        break;
                    case "Kbtu/h":
                        DataSet dstcoolim = fennoVex.ADO.database.getmodelRongliang(7, strunitchinese, paxiuzhengcool);
                        cbsoftwaremodel.Items.Clear();
                        cbsoftwaremodel.Text = "";
                        if (dstcoolim.Tables[0].Rows.Count == 0)
                        {
                            return;
                        }
                        for (int i = 0; i < dstcoolim.Tables[0].Rows.Count; i++)
                        {
                            cbsoftwaremodel.Items.Add(dstcoolim.Tables[0].Rows[i]["客户化"]);
                        }
                        break;
                }
            }
            // The previously selected model's record is dropped, because it may not belong to the
            // new type's list.
            IndoorUnit.ds = null;
        }

        private void cbsoftwaremodel_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbsoftwaremodel.Text = (string)cbsoftwaremodel.SelectedItem;
            // This record is what the capacity check below reads.
            IndoorUnit.ds = IndoorUnit.db.getAccess(11, cbsoftwaremodel.Text);
            // The model's capacity is compared with the load of the active mode, in that mode's
            // unit (rooms always in kW). The column must hold a double; any other type throws.
            bool coolload = Cold.coldset == 1 || Room.roomset == 1;
            double needload = coolload ? Workingparam.paxiuzhengcool : Workingparam.paxiuzhengHot;
            string loadunit = Cold.coldset == 1 ? Cold.getcbocoldunitpa().Text : (Room.roomset == 1 ? "KW" : Hot.getcbohotunitpa().Text);
            // For example, cooling mode in Kbtu/h gives 制冷量英制, while heating mode in KW gives
            // 制热量国际制. If the stored value were 30 and the load 36, the warning would show.
            string capcolumn = (coolload ? "制冷量" : "制热量") + (loadunit == "Kbtu/h" ? "英制" : "国际制");
            if ((double)IndoorUnit.ds.Tables[0].Rows[0][capcolumn] < needload)
            {
                // This is only a warning. The capacity labels are still filled and the selection
                // stays.
                MessageBox.Show("您选的机型偏小");
            }
            // The labels follow each unit combo on its own, so cooling can be shown in kW while
            // heating is shown in Kbtu/h.
            switch (getcbosofthot().Text)
            {
                case "KW":
                    getlblsofthot().Text = IndoorUnit.db.getAccess(11, getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                    break;
                case "Kbtu/h":
                    getlblsofthot().Text = IndoorUnit.db.getAccess(11, getcbsoft().Text).Tables[0].Rows[0]["制热量英制"].ToString();
                    break;
            }
            switch (getcbosoftcold().Text)
            {
                case "KW":
                    getlblsoftcold().Text = IndoorUnit.db.getAccess(11, getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                    break;
                case "Kbtu/h":
                    getlblsoftcold().Text = IndoorUnit.db.getAccess(11, getcbsoft().Text).Tables[0].Rows[0]["制冷量英制"].ToString();
                    break;
            }
        }


        /// <summary>
        /// 推荐
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Each mode validates its own load. Room mode passes a fixed "KW", and heating uses
            // gethotjudgenew. If the check returns false, publicunit.getunit() is not reached.
            if (Cold.coldset == 1)
            {
                double result = Workingparam.paxiuzhengcool;
                if (!Workingparam.getjudgenew(result, Cold.getcbocoldunitpa().Text, cbsoftwaretype.Text))
                {
                    return;
                }

            }
            else if (Room.roomset == 1)
            {
                //控件判断

                double result = Workingparam.paxiuzhengcool;
                if (!Workingparam.getjudgenew(result, "KW", cbsoftwaretype.Text))
                {
                    return;
                }
            }
            else
            {
                double result = Workingparam.paxiuzhengHot;
                if (!Workingparam.gethotjudgenew(result, Hot.getcbohotunitpa().Text, cbsoftwaretype.Text))
                {
                    return;
                }
            }
            // This is only reached after the active mode's check has passed.
            publicunit.getunit();

        }

        #region 设计代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the container, if one exists, before the base form disposes its controls.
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
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblsoftwarecold = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblsoftwarehot = new System.Windows.Forms.Label();
            this.cbsoftwaretype = new System.Windows.Forms.ComboBox();
            this.cbsoftwaremodel = new System.Windows.Forms.ComboBox();
            this.cbosoftwarecold = new System.Windows.Forms.ComboBox();
            this.cbosoftwarehot = new System.Windows.Forms.ComboBox();
            this.softtuijian = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "内机类型";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "内机型号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 99);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "制冷量";
            // 
            // lblsoftwarecold
            // 
            this.lblsoftwarecold.AutoSize = true;
            this.lblsoftwarecold.Location = new System.Drawing.Point(129, 100);
            this.lblsoftwarecold.Name = "lblsoftwarecold";
            this.lblsoftwarecold.Size = new System.Drawing.Size(29, 12);
            this.lblsoftwarecold.TabIndex = 5;
            this.lblsoftwarecold.Text = "unknown";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 141);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "制热量";
            // 
            // lblsoftwarehot
            // 
            this.lblsoftwarehot.AutoSize = true;
            this.lblsoftwarehot.Location = new System.Drawing.Point(129, 142);
            this.lblsoftwarehot.Name = "lblsoftwarehot";
            this.lblsoftwarehot.Size = new System.Drawing.Size(29, 12);
            this.lblsoftwarehot.TabIndex = 7;
            this.lblsoftwarehot.Text = "unknown";
            // 
            // cbsoftwaretype
            // 
            this.cbsoftwaretype.FormattingEnabled = true;
            this.cbsoftwaretype.Items.AddRange(new object[] {
            "低静压风管机（带水泵）",
            "中静压风管机（带水泵）",
            "壁挂机",
            "四面出风天井机",
            "八面出风天井机",
            "座吊机",
            "座挂机",
            "高静压风管机（带水泵）",
            "超高静压风管机",
            "单面出风天井机",
            "新风机",
            "新风机(100% fresh)"});
            this.cbsoftwaretype.Location = new System.Drawing.Point(110, 19);
            this.cbsoftwaretype.Name = "cbsoftwaretype";
            this.cbsoftwaretype.Size = new System.Drawing.Size(160, 20);
            this.cbsoftwaretype.TabIndex = 8;
            this.cbsoftwaretype.SelectedIndexChanged += new System.EventHandler(this.cbsoftwaretype_SelectedIndexChanged);
            // 
            // cbsoftwaremodel
            // 
            this.cbsoftwaremodel.FormattingEnabled = true;
            this.cbsoftwaremodel.Location = new System.Drawing.Point(110, 62);
            this.cbsoftwaremodel.Name = "cbsoftwaremodel";
            this.cbsoftwaremodel.Size = new System.Drawing.Size(160, 20);
            this.cbsoftwaremodel.TabIndex = 9;
            this.cbsoftwaremodel.SelectedIndexChanged += new System.EventHandler(this.cbsoftwaremodel_SelectedIndexChanged);
            // 
            // cbosoftwarecold
            // 
            this.cbosoftwarecold.FormattingEnabled = true;
            this.cbosoftwarecold.Items.AddRange(new object[] {
            "KW",
            "Kbtu/h"});
            this.cbosoftwarecold.Location = new System.Drawing.Point(196, 97);
            this.cbosoftwarecold.Name = "cbosoftwarecold";
            this.cbosoftwarecold.Size = new System.Drawing.Size(74, 20);
            this.cbosoftwarecold.TabIndex = 10;
            this.cbosoftwarecold.Text = "KW";
            this.cbosoftwarecold.SelectedIndexChanged += new System.EventHandler(this.cbosoftwarecold_SelectedIndexChanged);
            // 
            // cbosoftwarehot
            // 
            this.cbosoftwarehot.FormattingEnabled = true;
            this.cbosoftwarehot.Items.AddRange(new object[] {
            "KW",
            "Kbtu/h"});
            this.cbosoftwarehot.Location = new System.Drawing.Point(196, 139);
            this.cbosoftwarehot.Name = "cbosoftwarehot";
            this.cbosoftwarehot.Size = new System.Drawing.Size(74, 20);
            this.cbosoftwarehot.TabIndex = 11;
            this.cbosoftwarehot.Text = "KW";
            this.cbosoftwarehot.SelectedIndexChanged += new System.EventHandler(this.cbosoftwarehot_SelectedIndexChanged);
            // 
            // softtuijian
            // 
            this.softtuijian.Enabled = false;
            this.softtuijian.Location = new System.Drawing.Point(276, 16);
            this.softtuijian.Name = "softtuijian";
            this.softtuijian.Size = new System.Drawing.Size(50, 23);
            this.softtuijian.TabIndex = 12;
            this.softtuijian.Text = "推荐";
            this.softtuijian.UseVisualStyleBackColor = true;
            this.softtuijian.Click += new System.EventHandler(this.button1_Click);
            // 
            // softwarerecommend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(343, 171);
            this.Controls.Add(this.softtuijian);
            this.Controls.Add(this.cbosoftwarehot);
            this.Controls.Add(this.cbosoftwarecold);
            this.Controls.Add(this.cbsoftwaremodel);
            this.Controls.Add(this.cbsoftwaretype);
            this.Controls.Add(this.lblsoftwarehot);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lblsoftwarecold);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "softwarerecommend";
            this.Text = "softwarerecommend";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblsoftwarecold;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblsoftwarehot;
        /// <summary>
        /// The constructor also copies these controls into the static fields above. The recommend
        /// button starts disabled in the designer and is exposed through getsofttuijian.
        /// </summary>
        private System.Windows.Forms.ComboBox cbsoftwaretype;

        private System.Windows.Forms.ComboBox cbsoftwaremodel;
        private System.Windows.Forms.ComboBox cbosoftwarecold;
        private System.Windows.Forms.ComboBox cbosoftwarehot;
        private System.Windows.Forms.Button softtuijian;

        #endregion
    }
}
