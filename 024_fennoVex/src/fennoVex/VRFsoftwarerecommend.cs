#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using fennoVex.ADO;

#endregion

namespace fennoVex
{
    /// <summary>
    /// Panel for picking an indoor unit. Its key controls are copied into static fields, so the
    /// static getters always return the controls of the most recently constructed instance.
    /// </summary>
    public class VRFsoftwarerecommend : Form
    {
        private static ComboBox cbsoftmodel;

        private static ComboBox cbsofttype;

        private static Label lblsoftcold;

        private static Label lblsofthot;
        private static ComboBox cbosoftcold;
        private static ComboBox cbosofthot;

        private Label label1;

        private Label label3;

        private Label label5;

        private Label lblsoftwarecold;

        private Label label7;

        private Label lblsoftwarehot;

        private ComboBox cbsoftwaretype;

        private ComboBox cbsoftwaremodel;

        private ComboBox cbosoftwarecold;

        private ComboBox cbosoftwarehot;

        private static Button softtuijianpa;

        /// <summary>
        /// Type name in the form the database queries take: the Chinese type text, or the English
        /// type translated by lookup.
        /// </summary>
        public static string strunitchinese;
        private Button softtuijian;

        /// <summary>
        /// Overwrites the Text of each top-level control whose Name is a key in the "soft" section
        /// for the given language. Controls nested in containers are not visited, and names without
        /// a key keep their designer text.
        /// </summary>
        private void getxml(string name)
        {
            foreach (Control control in Controls)
            {
                var dictionary = XmlOperator.ReadXML(name, "soft");
                foreach (var key in dictionary.Keys)
                {
                    if (key == control.Name)
                    {
                        control.Text = XmlOperator.ReadXML(name, "soft")[control.Name];
                    }
                }
            }
        }



        public static Button getsofttuijianpa()
        {
            return softtuijianpa;
        }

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
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

       

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The static fields must be assigned after InitializeComponent has created the controls;
        /// before that, the getters return null.
        /// </summary>
        public VRFsoftwarerecommend()
        {
            InitializeComponent();
            cbsoftmodel = cbsoftwaremodel;
            cbsofttype = cbsoftwaretype;
            lblsoftcold = lblsoftwarecold;
            lblsofthot = lblsoftwarehot;
            cbosofthot = cbosoftwarehot;
            cbosoftcold = cbosoftwarecold;
            softtuijianpa = softtuijian;
            // English replaces the designer's Chinese type list. Chinese keeps the designer list
            // and only relabels the controls.
            switch (Init.selectlangle)
            {
                case "English":
                    getxml(Init.selectlangle);
                    cbsoftwaretype.Items.Clear();
                    cbsoftwaretype.Items.Add("High ESP fan coil(with water pump)");
                    cbsoftwaretype.Items.Add("Low ESP fan coil(with water pump)");
                    cbsoftwaretype.Items.Add("Large fan coil(without water pump)");
                    cbsoftwaretype.Items.Add("Wall-mounted");
                    cbsoftwaretype.Items.Add("Standard 4-way cassette");
                    cbsoftwaretype.Items.Add("Floor ceiling");
                    cbsoftwaretype.Items.Add("Console");
                    cbsoftwaretype.Items.Add("Super High Duct Type");
                    cbsoftwaretype.Items.Add("1 Way Cassette");
                    cbsoftwaretype.Items.Add("Air Handler");
                    cbsoftwaretype.Items.Add("100% Fresh Air Handler Unit");
                    break;
                case "Chinese":
                    getxml(Init.selectlangle);
                    break;
            }
            // These strings must match the "KW" and "Kbtu/h" items exactly, because every handler
            // switches on them. Any other Init.UNIT value leaves the designer default "KW".
            switch (Init.UNIT)
            {
                    case "Imperial unit":
                    this.cbosoftwarecold.Text = "Kbtu/h";
                    this.cbosoftwarehot.Text = "Kbtu/h";
                    break;
                    case "Metric unit":
                    this.cbosoftwarecold.Text = "KW";
                    this.cbosoftwarehot.Text = "KW";
                    break;
            }
            // Captures whatever text the type box holds after localization. It is replaced as soon
            // as a type is selected.
            strunitchinese = this.cbsoftwaretype.Text;
        }

        private void cbosoftwarecold_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the new selection into Text before the switch reads it, so the label follows
            // the unit just chosen.
            this.cbosoftwarecold.Text = (string) this.cbosoftwarecold.SelectedItem;
            switch (VRFsoftwarerecommend.getcbosoftcold().Text)
            {
                case "KW":
                    // With no model chosen, the label keeps its previous value. A chosen model is
                    // expected to return at least one row, because Rows[0] is read directly.
                    if (!(VRFsoftwarerecommend.getcbsoft().Text == ""))
                    {
                        VRFsoftwarerecommend.getlblsoftcold().Text = VRFIndoorUnit.db.getAccess(3, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                    }
                    break;
                case "Kbtu/h":
                    if (!(VRFsoftwarerecommend.getcbsoft().Text == ""))
                    {
                        VRFsoftwarerecommend.getlblsoftcold().Text = VRFIndoorUnit.db.getAccess(3, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量英制"].ToString();
                    }
                    break;
            }
        }

        private void cbosoftwarehot_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.cbosoftwarehot.Text = (string) this.cbosoftwarehot.SelectedItem;
            switch (VRFsoftwarerecommend.getcbosofthot().Text)
            {
                case "KW":
                    if (!(VRFsoftwarerecommend.getcbsoft().Text == ""))
                    {
                        VRFsoftwarerecommend.getlblsofthot().Text = VRFIndoorUnit.db.getAccess(3, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                    }
                    break;
                case "Kbtu/h":
                    if (!(VRFsoftwarerecommend.getcbsoft().Text == ""))
                    {
                        VRFsoftwarerecommend.getlblsofthot().Text = VRFIndoorUnit.db.getAccess(3, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量英制"].ToString();
                    }
                    break;
            }
        }

        private void cbsoftwaretype_SelectedIndexChanged(object sender, EventArgs e)
        {
            // English names are not stored in the database, so the Chinese type name is looked up
            // (column 内机类型). Chinese names are used as they are.
            switch (Init.selectlangle)
            {
                    case "English":
                    strunitchinese=
                        database.getAccessinordoor(2, this.cbsoftwaretype.Text).Tables[0].Rows[0]["内机类型"].ToString();
                    break;
                    case "Chinese":
                    strunitchinese = this.cbsoftwaretype.Text;
                    break;
            }

            // Order matters. A cooling load takes precedence over a room load, and heating is used
            // only when neither is set.
            if (VRFCold.coldset == 1)
            {
                double sumrl = VRFWorkingparam.paxiuzhengcool;
                switch (VRFCold.getcbocoldunitpa().Text)
                {
                    case "KW":
                        // Query mode 0 matches metric cooling capacity and mode 3 matches
                        // imperial. The room branch below always uses 0.
                        DataSet ds = database.getmodelRongliang(0,strunitchinese,sumrl);
                        // The list is cleared before the empty check so that models from an
                        // earlier type never stay on offer when nothing fits.
                        this.cbsoftwaremodel.Items.Clear();
                        this.cbsoftwaremodel.Text = "";
                        if (ds.Tables[0].Rows.Count == 0)
                        {
                            // An early return also skips clearing VRFIndoorUnit.ds at the end.
                            return;
                        }
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            this.cbsoftwaremodel.Items.Add(ds.Tables[0].Rows[i]["客户化"]);
                        }
                        break;
                    case "Kbtu/h":
                        DataSet ds1 = database.getmodelRongliang(3, strunitchinese, sumrl);
                        this.cbsoftwaremodel.Items.Clear();
                        this.cbsoftwaremodel.Text = "";
                        if (ds1.Tables[0].Rows.Count == 0)
                        {
                            return;
                        }
                        for (int j = 0; j < ds1.Tables[0].Rows.Count; j++)
                        {
                            this.cbsoftwaremodel.Items.Add(ds1.Tables[0].Rows[j]["客户化"]);
                        }
                        break;
                }
            }
            else if (VRFRoom.roomset == 1)
            {
                double sumrl = VRFWorkingparam.paxiuzhengcool;
                DataSet ds = database.getmodelRongliang(0, strunitchinese, sumrl);
                this.cbsoftwaremodel.Items.Clear();
                this.cbsoftwaremodel.Text = "";
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    this.cbsoftwaremodel.Items.Add(ds.Tables[0].Rows[i]["客户化"]);
                }
            }
            else
            {
               double Hotarearl = VRFWorkingparam.paxiuzhengHot;
                DataSet ds = null;
               switch (VRFHot.getcbohotunitpa().Text)
               {
                   case "KW":
                       // Heating uses query mode 5 for metric and mode 7 for imperial.
                       ds = database.getmodelRongliang(5,strunitchinese, Hotarearl);
                       this.cbsoftwaremodel.Items.Clear();
                       this.cbsoftwaremodel.Text = "";
                       if (ds.Tables[0].Rows.Count == 0)
                       {
                           return;
                       }
                       for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                       {
                           this.cbsoftwaremodel.Items.Add(ds.Tables[0].Rows[i]["客户化"]);
                       }
                       break;
                   case "Kbtu/h":
                       ds = database.getmodelRongliang(7,strunitchinese, Hotarearl);
                       this.cbsoftwaremodel.Items.Clear();
                       this.cbsoftwaremodel.Text = "";
                       if (ds.Tables[0].Rows.Count == 0)
                       {
                           return;
                       }
                       for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                       {
                           this.cbsoftwaremodel.Items.Add(ds.Tables[0].Rows[j]["客户化"]);
                       }
                       break;
               }
               
            }
            // Any earlier model selection is dropped, because the list of models has just been
            // rebuilt.
            VRFIndoorUnit.ds = null;
        }

        private void cbsoftwaremodel_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.cbsoftwaremodel.Text = (string)this.cbsoftwaremodel.SelectedItem;
            VRFIndoorUnit.ds = VRFIndoorUnit.db.getAccess(11, this.cbsoftwaremodel.Text);
            bool coolload = VRFCold.coldset == 1 || VRFRoom.roomset == 1;
            double needload = coolload ? VRFWorkingparam.paxiuzhengcool : VRFWorkingparam.paxiuzhengHot;
            string loadunit = VRFCold.coldset == 1 ? VRFCold.getcbocoldunitpa().Text : (VRFRoom.roomset == 1 ? "KW" : VRFHot.getcbohotunitpa().Text);
            string capcolumn = (coolload ? "制冷量" : "制热量") + (loadunit == "Kbtu/h" ? "英制" : "国际制");
            // The (double) cast unboxes the cell. It throws if the column holds any other type,
            // including DBNull.
            if ((double) VRFIndoorUnit.ds.Tables[0].Rows[0][capcolumn] < needload)
            {
                // Warns that the chosen model is undersized. The labels below are still updated.
                MessageBox.Show("您选的机型偏小");
            }
            // Both capacity labels are refreshed in the units currently shown. If the unit text is
            // neither value, the label is left unchanged.
            switch (VRFsoftwarerecommend.getcbosofthot().Text)
            {
                case "KW":
                    VRFsoftwarerecommend.getlblsofthot().Text = VRFIndoorUnit.db.getAccess(11, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                    break;
                case "Kbtu/h":
                    VRFsoftwarerecommend.getlblsofthot().Text = VRFIndoorUnit.db.getAccess(11, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量英制"].ToString();
                    break;
            }
            switch (VRFsoftwarerecommend.getcbosoftcold().Text)
            {
                case "KW":
                    VRFsoftwarerecommend.getlblsoftcold().Text = VRFIndoorUnit.db.getAccess(11, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                    break;
                case "Kbtu/h":
                    VRFsoftwarerecommend.getlblsoftcold().Text = VRFIndoorUnit.db.getAccess(11, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量英制"].ToString();
                    break;
            }
        }

        /// <summary>
        /// Recommends units only after the load check for the active branch passes. A failed check
        /// returns without calling getunit. The button starts disabled in InitializeComponent.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (VRFCold.coldset == 1)
            {
                double paxiuzhengrl = VRFWorkingparam.paxiuzhengcool ;
                if (!VRFWorkingparam.getjudgenew(paxiuzhengrl,VRFCold.getcbocoldunitpa().Text, this.cbsoftwaretype.Text))
                {
                    return;
                }
            }
            else if (VRFRoom.roomset == 1)
            {
                double Roomarearl = VRFWorkingparam.paxiuzhengcool;
                // A room load is always checked in kW, which matches the metric-only model query
                // for rooms.
                if (!VRFWorkingparam.getjudgenew(Roomarearl, "KW", this.cbsoftwaretype.Text))
                {
                    return;
                }
            }
            else
            {
                double hotarea = VRFWorkingparam.paxiuzhengHot;
                if (!VRFWorkingparam.gethotjudgenew(hotarea,VRFHot.getcbohotunitpa().Text, this.cbsoftwaretype.Text))
                {
                    return;
                }
                
            }
           
             VRFpublicunit.getunit();
        }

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
            this.lblsoftwarecold.Location = new System.Drawing.Point(131, 100);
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
            this.lblsoftwarehot.Location = new System.Drawing.Point(131, 142);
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
            "壁挂机",
            "四面出风天井机",
            "座吊机",
            "座挂机",
            "大风管（不带水泵）",
            "高静压风管机（带水泵）",
            "超高静压风管机",
            "单面出风天井机",
            "新风机",
            "新风机(100% fresh)"});
            this.cbsoftwaretype.Location = new System.Drawing.Point(112, 19);
            this.cbsoftwaretype.Name = "cbsoftwaretype";
            this.cbsoftwaretype.Size = new System.Drawing.Size(160, 20);
            this.cbsoftwaretype.TabIndex = 8;
            this.cbsoftwaretype.SelectedIndexChanged += new System.EventHandler(this.cbsoftwaretype_SelectedIndexChanged);
            // 
            // cbsoftwaremodel
            // 
            this.cbsoftwaremodel.FormattingEnabled = true;
            this.cbsoftwaremodel.Location = new System.Drawing.Point(112, 62);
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
            this.cbosoftwarecold.Location = new System.Drawing.Point(198, 97);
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
            this.cbosoftwarehot.Location = new System.Drawing.Point(198, 139);
            this.cbosoftwarehot.Name = "cbosoftwarehot";
            this.cbosoftwarehot.Size = new System.Drawing.Size(74, 20);
            this.cbosoftwarehot.TabIndex = 11;
            this.cbosoftwarehot.Text = "KW";
            this.cbosoftwarehot.SelectedIndexChanged += new System.EventHandler(this.cbosoftwarehot_SelectedIndexChanged);
            // 
            // softtuijian
            // 
            this.softtuijian.Enabled = false;
            this.softtuijian.Location = new System.Drawing.Point(282, 19);
            this.softtuijian.Name = "softtuijian";
            this.softtuijian.Size = new System.Drawing.Size(50, 23);
            this.softtuijian.TabIndex = 12;
            this.softtuijian.Text = "推荐";
            this.softtuijian.UseVisualStyleBackColor = true;
            this.softtuijian.Click += new System.EventHandler(this.button1_Click);
            // 
            // VRFsoftwarerecommend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(216, 229, 250);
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
            this.Name = "VRFsoftwarerecommend";
            this.Text = "softwarerecommend";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
