/*
 * Borderless panel for picking an indoor unit by hand and showing its cooling and heating
 * capacity. The constructor takes control texts from the "hand1" XML section, swaps in English
 * type names when needed and picks the capacity unit from Init.UNIT. Choosing a type fills the
 * model list from 内机列表 through the shared OleDb connection and clears IndoorUnit.ds. Choosing a
 * model stores its record in IndoorUnit.ds and shows its capacities in the chosen units.
 * IndoorUnit.ds is thus state shared with other code, and in this file only these two handlers set
 * and reset it.
 */
using fennoVex.ADO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace fennoVex
{
    public class Hand : Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private ComboBox cbohandtype;
        private ComboBox cbohandmodel;
        /// <summary>
        /// lblhandcold and lblhandhot show the values. cbohandcold and cbohandhot only pick the
        /// unit ("KW" or "Kbtu/h"), which decides the column that is read.
        /// </summary>
        private Label lblhandcold;
        private Label lblhandhot;
        private ComboBox cbohandcold;
        private ComboBox cbohandhot;
        /// <summary>
        /// Each control whose Name is a key of the "hand1" section for the given language gets that
        /// text; controls without a key keep their designer text.
        /// </summary>
        private void getxml(string name)
        {
            foreach (Control item in this.Controls)
            {
                foreach (var key in XmlOperator.ReadXML(name, "hand1").Keys)
                {
                    if (key == item.Name)
                    {
                        item.Text = XmlOperator.ReadXML(name, "hand1")[item.Name];
                    }
                }
            }
        }
        private System.ComponentModel.IContainer components = null;

        public Hand()
        {
            InitializeComponent();
            // Compared with the literal names. For any other value the designer's Chinese texts
            // and type list stay.
            switch (Init.selectlangle)
            {
                case "English":
                    getxml(Init.selectlangle);
                    // English replaces the seven designer items with these eleven names. They must
                    // match both the case labels of comboBox1_SelectedIndexChanged and the 内机类型英语
                    // values queried by getIndrModel.
                    this.cbohandtype.Items.Clear();
                    cbohandtype.Items.Add("High ESP fan coil(with water pump)");
                    cbohandtype.Items.Add("Low ESP fan coil(with water pump)");
                    cbohandtype.Items.Add("Large fan coil(without water pump)");
                    cbohandtype.Items.Add("Wall-mounted");
                    cbohandtype.Items.Add("Standard 4-way cassette");
                    cbohandtype.Items.Add("Floor ceiling");
                    cbohandtype.Items.Add("Console");
                    cbohandtype.Items.Add("Super High Duct Type");
                    cbohandtype.Items.Add("1 Way Cassette");
                    cbohandtype.Items.Add("Air Handler");
                    cbohandtype.Items.Add("100% Fresh Air Handler Unit");
                    break;
                case "Chinese":
                    getxml(Init.selectlangle);
                    break;
            }
            

            // Sets the unit combos' Text, which cbohandmodel_SelectedIndexChanged reads to choose
            // columns. Any other Init.UNIT keeps the designer's "KW".
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    cbohandcold.Text = "Kbtu/h";
                    cbohandhot.Text = "Kbtu/h";
                    break;
                case "Metric unit":
                    cbohandcold.Text = "KW";
                    cbohandhot.Text = "KW";
                    break;
            }

        }

        /// <summary>
        /// Appends to the given combo the 客户化 of every 内机列表 row whose type in the current language
        /// equals indrType. Callers clear the combo first, or the models pile up.
        /// </summary>
        private void getIndrModel(string indrType, ComboBox combox) {
            string strSqlActive = "select 客户化 from 内机列表 where ";
            bool hasParam = false;
            // Init.ENGLISH picks the 内机类型英语 column. Every other language uses 内机类型, so a Chinese
            // type name can only match there.
            if (Init.selectlangle.Equals(Init.ENGLISH))
            {
                strSqlActive = strSqlActive + " 内机类型英语 = ?";
                hasParam = true;
            }
            else
            {
                strSqlActive = strSqlActive + " 内机类型 = ?";
                hasParam = true;
            }
            OleDbDataAdapter oda = new OleDbDataAdapter(strSqlActive, mainHome.con);
            if (hasParam)
            {
                // OleDb binds ? placeholders by position, so the parameter name does not matter.
                // Passing the value as a parameter keeps type names with quotes or parentheses
                // intact.
                oda.SelectCommand.Parameters.AddWithValue("@indrType", indrType);
            }
            DataSet ds = new DataSet();
            // Fill opens mainHome.con if it is closed and closes it again afterwards.
            oda.Fill(ds);
            if(ds.Tables.Count>0){
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // The cast expects every 客户化 value to be a non-null string.
                    string txt = (string)ds.Tables[0].Rows[i]["客户化"];
                    combox.Items.Add(txt);
                }
            }

            
        }
          

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every known type, English or Chinese, clears the model list and its text, then
            // reloads it. The Chinese labels use full-width parentheses like the designer items,
            // so a half-width variant falls to default.
            switch ((string)cbohandtype.SelectedItem)
            {
                case "High ESP fan coil(with water pump)":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "Large fan coil(without water pump)":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "Wall-mounted":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "Standard 4-way cassette":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "Low ESP fan coil(with water pump)":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "Floor ceiling":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "Console":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "Super High Duct Type":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "1 Way Cassette":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "Air Handler":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "100% Fresh Air Handler Unit":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "高静压风管机（带水泵）":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "大风管（不带水泵）":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "壁挂机":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "四面出风天井机":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "低静压风管机（带水泵）":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "座吊机":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "座挂机":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "超高静压风管机":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "单面出风天井机":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "新风机":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;
                case "新风机(100% fresh)":
                    cbohandmodel.Items.Clear();
                    cbohandmodel.Text = "";
                    getIndrModel((string)cbohandtype.SelectedItem, cbohandmodel);
                    break;

                default:
                    // An unlisted type leaves the old models in place and only reports the type.
                    MessageBox.Show("Unknown indoor type:"+cbohandtype.SelectedItem);
                    break;
            }
            // Runs on every type change, known or not, so no model record from the previous type
            // survives.
            IndoorUnit.ds = null;

            
        }
        private void cbohandmodel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the pick into Text, which the queries below use as the model key.
            this.cbohandmodel.Text = (string)cbohandmodel.SelectedItem;

            // Keeps the whole record for other code that reads IndoorUnit.ds. The labels below
            // query getAccess(11, ...) again and take Rows[0], so the model must return at least
            // one row.
            IndoorUnit.ds = IndoorUnit.db.getAccess(11, cbohandmodel.Text);

            // "KW" reads the 国际制 columns and "Kbtu/h" the 英制 ones; any other unit text leaves the
            // label as it was. Changing the unit alone refreshes nothing, because no handler is
            // wired to the unit combos.
            switch (cbohandhot.Text)
            {
                case "KW":
                    lblhandhot.Text = IndoorUnit.db.getAccess(11, cbohandmodel.Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                    break;
                case "Kbtu/h":
                    lblhandhot.Text = IndoorUnit.db.getAccess(11, cbohandmodel.Text).Tables[0].Rows[0]["制热量英制"].ToString();
                    break;
            }
            switch (cbohandcold.Text)
            {
                case "KW":
                    lblhandcold.Text = IndoorUnit.db.getAccess(11, cbohandmodel.Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                    break;
                case "Kbtu/h":
                    lblhandcold.Text = IndoorUnit.db.getAccess(11, cbohandmodel.Text).Tables[0].Rows[0]["制冷量英制"].ToString();
                    break;
            }
        }



        /// <summary>
        /// InitializeComponent leaves components null, so disposal falls through to Form's own,
        /// which disposes the added controls.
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
        /// Designer layout: the type list starts with seven Chinese names, the capacity labels read
        /// "unknown" until a model is chosen, and both unit combos start at "KW". The constructor
        /// may override the type list and the units.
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
            "大风管（不带水泵）",
            "壁挂机",
            "四面出风天井机",
            "座吊机",
            "座挂机"});
            this.cbohandtype.Location = new System.Drawing.Point(148, 26);
            this.cbohandtype.Name = "cbohandtype";
            this.cbohandtype.Size = new System.Drawing.Size(183, 20);
            this.cbohandtype.TabIndex = 4;
            this.cbohandtype.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // cbohandmodel
            // 
            this.cbohandmodel.FormattingEnabled = true;
            this.cbohandmodel.Location = new System.Drawing.Point(148, 66);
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
            // Hand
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
            this.Name = "Hand";
            this.Text = "Hand";
            this.ResumeLayout(false);
            this.PerformLayout();

        }








    }
}
