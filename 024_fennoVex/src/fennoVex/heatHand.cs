/*
 * Lets the user pick an indoor unit by type and then by model, and shows that model's cooling and
 * heating capacity. The constructor loads captions through getxml, replaces the type list with
 * English names when English is selected, and sets both capacity unit boxes from Init.UNIT.
 * Choosing a type clears the model list, refills it from the indoor unit table through
 * getIndrModel, and resets heatIndoorUnit.ds. Choosing a model loads its data into
 * heatIndoorUnit.ds and fills the two capacity labels from the first returned row, using the
 * column that matches each unit box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;

namespace fennoVex
{
    public class heatHand : System.Windows.Forms.Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        /// <summary>
        /// Its items must match the case labels in comboBox1_SelectedIndexChanged and the type
        /// values stored in the database, both for the designer's Chinese list and for the English
        /// list added in the constructor.
        /// </summary>
        private ComboBox cbohandtype;
        /// <summary>
        /// Filled only by getIndrModel; its selection drives the capacity lookup in
        /// cbohandmodel_SelectedIndexChanged.
        /// </summary>
        private ComboBox cbohandmodel;
        /// <summary>
        /// Hold the capacity values of the selected model and show the designer text until a model
        /// is chosen.
        /// </summary>
        private Label lblhandcold;
        private Label lblhandhot;
        /// <summary>
        /// Unit selectors whose Text picks which capacity column is read; any text other than "KW"
        /// or "Kbtu/h" leaves the matching label unchanged.
        /// </summary>
        private ComboBox cbohandcold;
        private ComboBox cbohandhot;

        /// <summary>
        /// Copies captions from the "hand1" section for the given language onto the form's
        /// top-level controls whose Name equals a key; controls with no matching key keep their
        /// designer text, and controls nested inside containers are not visited.
        /// </summary>
        private void getxml(string name)
        {
            foreach (Control m in Controls)
            {
                // The section is read again for each control, and once more for each match.
                foreach (string key in XmlOperator.ReadXML(name, "hand1").Keys)
                {
                    if (key == m.Name)
                    {
                        m.Text = XmlOperator.ReadXML(name, "hand1")[m.Name];
                    }
                }
            }
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public heatHand()
        {
            // Must run first, since every later step reads or writes the designer-created
            // controls.
            InitializeComponent();
            // A language other than "English" or "Chinese" gets no captions from XML and keeps the
            // Chinese designer list.
            switch (Init.selectlangle)
            {
                case "English":
                    getxml(Init.selectlangle);
                    // These entries replace the designer's Chinese list and are the strings that
                    // getIndrModel matches against the English type column, so each one must also
                    // appear as a case in comboBox1_SelectedIndexChanged.
                    cbohandtype.Items.Clear();
                    cbohandtype.Items.Add("High ESP fan coil(with water pump)");
                    cbohandtype.Items.Add("Medium ESP fan coil(with water pump)");
                    cbohandtype.Items.Add("Low ESP fan coil(with water pump)");
                    cbohandtype.Items.Add("Large fan coil(without water pump)");
                    cbohandtype.Items.Add("Wall-mounted");
                    cbohandtype.Items.Add("1 Way Cassette");
                    cbohandtype.Items.Add("Standard 4-way cassette");
                    cbohandtype.Items.Add("8 Way Cassette");
                    cbohandtype.Items.Add("Floor ceiling");
                    cbohandtype.Items.Add("Console");
                    cbohandtype.Items.Add("Super High Duct Type");
                    cbohandtype.Items.Add("Air Handler");
                    cbohandtype.Items.Add("100% Fresh Air Handler Unit");
                    break;
                case "Chinese":
                    getxml(Init.selectlangle);
                    break;
            }
            // Runs after getxml, so these unit texts override any caption loaded for the two unit
            // boxes; an unrecognized Init.UNIT leaves the designer default "KW".
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    this.cbohandcold.Text = "Kbtu/h";
                    this.cbohandhot.Text = "Kbtu/h";
                    break;
                case "Metric unit":
                    this.cbohandcold.Text = "KW";
                    this.cbohandhot.Text = "KW";
                    break;
            }
        }

        /// <summary>
        /// Appends to combox the value of column 客户化 for every row of 内机列表 whose type equals
        /// indrType; it does not clear the box, so callers clear it first.
        /// </summary>
        private void getIndrModel(string indrType, ComboBox combox)
        {
            string querySql = "select 客户化 from 内机列表 where ";
            // The type column depends on the language because indrType is the text shown in
            // cbohandtype, which is either English or Chinese.
            if (Init.selectlangle.Equals(Init.ENGLISH))
            {
                querySql += " 内机类型英语 = ?";
            }
            else
            {
                querySql += " 内机类型 = ?";
            }
            OleDbDataAdapter ada = new OleDbDataAdapter(querySql,
                mainHome.con);
            // OleDb binds "?" placeholders by position, so the parameter name plays no part in
            // matching; only the order of AddWithValue calls counts.
            ada.SelectCommand.Parameters.AddWithValue("@indrType", indrType);
            DataSet dataSet = new DataSet();
            // The query runs on the shared mainHome.con; a type with no rows leaves the box empty.
            ada.Fill(dataSet);
            if (dataSet.Tables.Count > 0)
            {
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    // The direct string cast throws InvalidCastException if a row holds DBNull in
                    // this column.
                    string str = (string)(dataSet.Tables[0].Rows[i]["客户化"]);
                    combox.Items.Add(str);
                }
            }
        }
        /// <summary>
        /// Every known type, English or Chinese, is handled the same way: the model list and its
        /// text are emptied, then the models for the selected type are loaded.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null SelectedItem, as after the selection is cleared, casts to a null string and
            // falls through to the default branch.
            switch ((String)cbohandtype.SelectedItem)
            {
                case "High ESP fan coil(with water pump)":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "Large fan coil(without water pump)":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "Wall-mounted":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "Standard 4-way cassette":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "Low ESP fan coil(with water pump)":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "Floor ceiling":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "Console":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "Super High Duct Type":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "1 Way Cassette":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "Air Handler":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "100% Fresh Air Handler Unit":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "8 Way Cassette":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "Medium ESP fan coil(with water pump)":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }

                case "高静压风管机（带水泵）":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "大风管（不带水泵）":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "壁挂机":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "四面出风天井机":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "低静压风管机（带水泵）":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "座吊机":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "座挂机":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "超高静压风管机":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "单面出风天井机":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "新风机":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "新风机(100% fresh)":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "中静压风管机（带水泵）":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                case "八面出风天井机":
                    {
                        cbohandmodel.Items.Clear();
                        cbohandmodel.Text = "";
                        getIndrModel((String)cbohandtype.SelectedItem, cbohandmodel);
                        break;
                    }
                // An item with no case here shows this message and leaves the model list
                // unchanged, so any new type name needs its own case.
                default:
                    MessageBox.Show("Unknown indoor type:" + cbohandtype.SelectedItem);
                    break;
            }
            // Runs for every selection, unknown ones included, so any model data loaded for the
            // previous type is dropped.
            heatIndoorUnit.ds = null;
        }

        /// <summary>
        /// Loads the chosen model's record and fills the heating and cooling labels from the first
        /// row of the first table returned by heatIndoorUnit.db.getAccess(11, model).
        /// </summary>
        private void cbohandmodel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Text is synced so the lookups below use the selected model name.
            cbohandmodel.Text = (string)cbohandmodel.SelectedItem;
            // Kept in heatIndoorUnit.ds for use elsewhere; the label lookups below call getAccess
            // again instead of reading this value.
            heatIndoorUnit.ds = heatIndoorUnit.db.getAccess(11, cbohandmodel.Text);
            // Each unit text selects its own column: for example, "Kbtu/h" in cbohandhot reads
            // 制热量英制 and "KW" reads 制热量国际制. An empty result table makes Rows[0] throw.
            switch (cbohandhot.Text)
            {
                case "KW":
                    lblhandhot.Text = heatIndoorUnit.db.getAccess(11, cbohandmodel.Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                    break;
                case "Kbtu/h":
                    lblhandhot.Text = heatIndoorUnit.db.getAccess(11, cbohandmodel.Text).Tables[0].Rows[0]["制热量英制"].ToString();
                    break;
            }
            // The cooling label is chosen the same way but by cbohandcold alone, so the two labels
            // can show different units.
            switch (cbohandcold.Text)
            {
                case "KW":
                    lblhandcold.Text = heatIndoorUnit.db.getAccess(11, cbohandmodel.Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                    break;
                case "Kbtu/h":
                    lblhandcold.Text = heatIndoorUnit.db.getAccess(11, cbohandmodel.Text).Tables[0].Rows[0]["制冷量英制"].ToString();
                    break;
            }
        }


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so in that case only base.Dispose does
            // the work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbohandtype = new System.Windows.Forms.ComboBox();
            this.cbohandmodel = new System.Windows.Forms.ComboBox();
            this.lblhandcold = new System.Windows.Forms.Label();
            this.lblhandhot = new System.Windows.Forms.Label();
            this.cbohandcold = new System.Windows.Forms.ComboBox();
            this.cbohandhot = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(33, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "内机类型";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(33, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "内机型号";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(33, 109);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "制冷量";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(33, 141);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "制热量";
            // 
            // cbohandtype
            // 
            this.cbohandtype.FormattingEnabled = true;
            this.cbohandtype.Items.AddRange(new object[] {
            "高静压风管机（带水泵）",
            "低静压风管机（带水泵）",
            "中静压风管机（带水泵）",
            "大风管（不带水泵）",
            "壁挂机",
            "四面出风天井机",
            "八面出风天井机",
            "座吊机",
            "座挂机",
            "超高静压风管机",
            "单面出风天井机",
            "新风机",
            "新风机(100% fresh)"});
            this.cbohandtype.Location = new System.Drawing.Point(139, 23);
            this.cbohandtype.Name = "cbohandtype";
            this.cbohandtype.Size = new System.Drawing.Size(183, 20);
            this.cbohandtype.TabIndex = 4;
            this.cbohandtype.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // cbohandmodel
            // 
            this.cbohandmodel.FormattingEnabled = true;
            this.cbohandmodel.Location = new System.Drawing.Point(139, 63);
            this.cbohandmodel.Name = "cbohandmodel";
            this.cbohandmodel.Size = new System.Drawing.Size(183, 20);
            this.cbohandmodel.TabIndex = 5;
            this.cbohandmodel.SelectedIndexChanged += new System.EventHandler(this.cbohandmodel_SelectedIndexChanged);
            // 
            // lblhandcold
            // 
            this.lblhandcold.AutoSize = true;
            this.lblhandcold.Location = new System.Drawing.Point(170, 109);
            this.lblhandcold.Name = "lblhandcold";
            this.lblhandcold.Size = new System.Drawing.Size(29, 12);
            this.lblhandcold.TabIndex = 6;
            this.lblhandcold.Text = "unknown";
            // 
            // lblhandhot
            // 
            this.lblhandhot.AutoSize = true;
            this.lblhandhot.Location = new System.Drawing.Point(170, 141);
            this.lblhandhot.Name = "lblhandhot";
            this.lblhandhot.Size = new System.Drawing.Size(29, 12);
            this.lblhandhot.TabIndex = 7;
            this.lblhandhot.Text = "unknown";
            // 
            // cbohandcold
            // 
            this.cbohandcold.FormattingEnabled = true;
            this.cbohandcold.Items.AddRange(new object[] {
            "KW",
            "Kbtu/h"});
            this.cbohandcold.Location = new System.Drawing.Point(239, 106);
            this.cbohandcold.Name = "cbohandcold";
            this.cbohandcold.Size = new System.Drawing.Size(45, 20);
            this.cbohandcold.TabIndex = 8;
            this.cbohandcold.Text = "KW";
            // 
            // cbohandhot
            // 
            this.cbohandhot.FormattingEnabled = true;
            this.cbohandhot.Items.AddRange(new object[] {
            "KW",
            "Kbtu/h"});
            this.cbohandhot.Location = new System.Drawing.Point(239, 139);
            this.cbohandhot.Name = "cbohandhot";
            this.cbohandhot.Size = new System.Drawing.Size(45, 20);
            this.cbohandhot.TabIndex = 9;
            this.cbohandhot.Text = "KW";
            // 
            // heatHand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(343, 171);
            this.Controls.Add(this.cbohandhot);
            this.Controls.Add(this.cbohandcold);
            this.Controls.Add(this.lblhandhot);
            this.Controls.Add(this.lblhandcold);
            this.Controls.Add(this.cbohandmodel);
            this.Controls.Add(this.cbohandtype);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "heatHand";
            this.Text = "Hand";
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}
