/*
 * Shows a borderless panel where the user picks an indoor unit type and model, sees that model's
 * cooling and heating capacity in KW or Kbtu/h, and is warned when the model is below the required
 * load. The constructor copies each instance control into a static field, so other classes reach
 * the most recently built form through the static getters. Choosing a type fills the model list
 * from database rows filtered by the load. Which load is used depends on the heatCold.coldset and
 * heatRoom.roomset flags. Choosing a model caches its row in heatIndoorUnit.ds and refreshes both
 * capacity labels, and the button validates the load before calling heatpublicunit.getunit.
 */
using fennoVex.ADO;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace fennoVex
{
	public class heatsoftwarerecommend : Form
	{
		/// <summary>
		/// The static fields below stay null until a form is constructed, and each new form
		/// overwrites them.
		/// </summary>
		private static ComboBox cbsoftmodel;

		private static ComboBox cbsofttype;

		private static Label lblsoftcold;

		private static Label lblsofthot;

		private static ComboBox cbosoftcold;

		private static ComboBox cbosofthot;

		private static Button softtuijianpa;

		/// <summary>
		/// Holds the type name used for database lookups. In Chinese mode it is the combo text as
		/// shown; in English mode it is mapped back through the database.
		/// </summary>
		public static string strunitchinese;

		private IContainer components = null;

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

		private Button softtuijian;

		/// <summary>
		/// Sets the text of each control whose Name matches a key in the "soft" section of the
		/// named language XML. Controls with no matching key keep their designer text.
		/// </summary>
		private void getxml(string name)
		{
			Control.ControlCollection controls = base.Controls;
			foreach (Control c in controls)
			{
				foreach (object key in XmlOperator.ReadXML(name, "soft").Keys)
				{
					string keyName = (string)key;
					if (keyName == c.Name)
					{
						c.Text = XmlOperator.ReadXML(name, "soft")[c.Name];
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
		/// InitializeComponent must run first, or the static fields would capture null controls.
		/// </summary>
		public heatsoftwarerecommend()
		{
			InitializeComponent();
			cbsoftmodel = cbsoftwaremodel;
			cbsofttype = cbsoftwaretype;
			lblsoftcold = lblsoftwarecold;
			lblsofthot = lblsoftwarehot;
			cbosofthot = cbosoftwarehot;
			cbosoftcold = cbosoftwarecold;
			softtuijianpa = softtuijian;
			// English mode replaces the designer's Chinese type items with 13 English ones in a
			// different order, so the type handler maps them back by text rather than by index.
			// Any other language value leaves the designer items as they are.
			switch (Init.selectlangle)
			{
				case "English":
					getxml(Init.selectlangle);
					cbsoftwaretype.Items.Clear();
					cbsoftwaretype.Items.Add("High ESP fan coil(with water pump)");
					cbsoftwaretype.Items.Add("Medium ESP fan coil(with water pump)");
					cbsoftwaretype.Items.Add("Low ESP fan coil(with water pump)");
					cbsoftwaretype.Items.Add("Large fan coil(without water pump)");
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
			// Any unit value other than these two leaves both unit boxes at the designer default
			// "KW".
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
			strunitchinese = cbsoftwaretype.Text;
		}

		/// <summary>
		/// Re-reads the selected model's row and shows the cooling capacity from the column
		/// matching the chosen unit. With no model chosen, nothing is queried.
		/// </summary>
		private void cbosoftwarecold_SelectedIndexChanged(object sender, EventArgs e)
		{
			cbosoftwarecold.Text = (string)cbosoftwarecold.SelectedItem;
			switch (getcbosoftcold().Text)
			{
				case "KW":
					if (!(getcbsoft().Text == ""))
					{
						getlblsoftcold().Text = heatIndoorUnit.db.getAccess(11, getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
					}
					break;
				case "Kbtu/h":
					if (!(getcbsoft().Text == ""))
					{
						getlblsoftcold().Text = heatIndoorUnit.db.getAccess(11, getcbsoft().Text).Tables[0].Rows[0]["制冷量英制"].ToString();
					}
					break;
			}
		}

		/// <summary>
		/// Does the same as the cooling handler, using the heating capacity columns.
		/// </summary>
		private void cbosoftwarehot_SelectedIndexChanged(object sender, EventArgs e)
		{
			cbosoftwarehot.Text = (string)cbosoftwarehot.SelectedItem;
			switch (getcbosofthot().Text)
			{
				case "KW":
					if (!(getcbsoft().Text == ""))
					{
						getlblsofthot().Text = heatIndoorUnit.db.getAccess(11, getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
					}
					break;
				case "Kbtu/h":
					if (!(getcbsoft().Text == ""))
					{
						getlblsofthot().Text = heatIndoorUnit.db.getAccess(11, getcbsoft().Text).Tables[0].Rows[0]["制热量英制"].ToString();
					}
					break;
			}
		}

		private void cbsoftwaretype_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (Init.selectlangle)
			{
				case "English":
					// Looks up the 内机类型 value for the English item text; it throws if the lookup
					// returns no row.
					strunitchinese = database.getAccessinordoor(2, cbsoftwaretype.Text).Tables[0].Rows[0]["内机类型"].ToString();
					break;
				case "Chinese":
					strunitchinese = cbsoftwaretype.Text;
					break;
			}
			// Cooling mode queries with code 0 for KW or 3 for Kbtu/h against paxiuzhengcool. Room
			// mode always uses code 0. Heating mode uses 5 or 7 against paxiuzhengHot. Each branch
			// clears the model list before refilling it from the 客户化 column.
			if (heatCold.coldset == 1)
			{
				double paxiuzhengcool = heatWorkingparam.paxiuzhengcool;
				DataSet modelRongliang;
				switch (heatCold.getcbocoldunitpa().Text)
				{
					case "KW":
						modelRongliang = database.getmodelRongliang(0, strunitchinese, paxiuzhengcool);
						cbsoftwaremodel.Items.Clear();
						cbsoftwaremodel.Text = "";
						// An empty result returns with the list already cleared, skipping the
						// reset of heatIndoorUnit.ds below, so an earlier cached row survives.
						if (modelRongliang.Tables[0].Rows.Count == 0)
						{
							return;
						}
						for (int i = 0; i < modelRongliang.Tables[0].Rows.Count; i++)
						{
							cbsoftwaremodel.Items.Add(modelRongliang.Tables[0].Rows[i]["客户化"]);
						}
						break;
					case "Kbtu/h":
						modelRongliang = database.getmodelRongliang(3, strunitchinese, paxiuzhengcool);
						cbsoftwaremodel.Items.Clear();
						cbsoftwaremodel.Text = "";
						if (modelRongliang.Tables[0].Rows.Count == 0)
						{
							return;
						}
						for (int j = 0; j < modelRongliang.Tables[0].Rows.Count; j++)
						{
							cbsoftwaremodel.Items.Add(modelRongliang.Tables[0].Rows[j]["客户化"]);
						}
						break;
				}
			}
			else if (heatRoom.roomset == 1)
			{
				double paxiuzhengcool2 = heatWorkingparam.paxiuzhengcool;
				DataSet modelRongliang2 = database.getmodelRongliang(0, strunitchinese, paxiuzhengcool2);
				cbsoftwaremodel.Items.Clear();
				cbsoftwaremodel.Text = "";
				if (modelRongliang2.Tables[0].Rows.Count == 0)
				{
					return;
				}
				for (int k = 0; k < modelRongliang2.Tables[0].Rows.Count; k++)
				{
					cbsoftwaremodel.Items.Add(modelRongliang2.Tables[0].Rows[k]["客户化"]);
				}
			}
			else
			{
				double paxiuzhengHot = heatWorkingparam.paxiuzhengHot;
				DataSet modelRongliang3;
				switch (heatHot.getcbohotunitpa().Text)
				{
					case "KW":
						modelRongliang3 = database.getmodelRongliang(5, strunitchinese, paxiuzhengHot);
						cbsoftwaremodel.Items.Clear();
						cbsoftwaremodel.Text = "";
						if (modelRongliang3.Tables[0].Rows.Count == 0)
						{
							return;
						}
						for (int l = 0; l < modelRongliang3.Tables[0].Rows.Count; l++)
						{
							cbsoftwaremodel.Items.Add(modelRongliang3.Tables[0].Rows[l]["客户化"]);
						}
						break;
					case "Kbtu/h":
						modelRongliang3 = database.getmodelRongliang(7, strunitchinese, paxiuzhengHot);
						cbsoftwaremodel.Items.Clear();
						cbsoftwaremodel.Text = "";
						if (modelRongliang3.Tables[0].Rows.Count == 0)
						{
							return;
						}
						for (int m = 0; m < modelRongliang3.Tables[0].Rows.Count; m++)
						{
							cbsoftwaremodel.Items.Add(modelRongliang3.Tables[0].Rows[m]["客户化"]);
						}
						break;
				}
			}
			// Drops the cached model row because the model list has changed.
			heatIndoorUnit.ds = null;
		}

		/// <summary>
		/// Caches the chosen model's row, warns if it is undersized, then refreshes both capacity
		/// labels in their current units. Rows[0] requires the model query to return at least one
		/// row.
		/// </summary>
		private void cbsoftwaremodel_SelectedIndexChanged(object sender, EventArgs e)
		{
			cbsoftwaremodel.Text = (string)cbsoftwaremodel.SelectedItem;
			heatIndoorUnit.ds = heatIndoorUnit.db.getAccess(11, cbsoftwaremodel.Text);
			if (modeltoosmall(heatIndoorUnit.ds.Tables[0].Rows[0]))
			{
				MessageBox.Show("您选的机型偏小");
			}
			switch (getcbosofthot().Text)
			{
				case "KW":
					getlblsofthot().Text = heatIndoorUnit.db.getAccess(11, getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
					break;
				case "Kbtu/h":
					getlblsofthot().Text = heatIndoorUnit.db.getAccess(11, getcbsoft().Text).Tables[0].Rows[0]["制热量英制"].ToString();
					break;
			}
			switch (getcbosoftcold().Text)
			{
				case "KW":
					getlblsoftcold().Text = heatIndoorUnit.db.getAccess(11, getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
					break;
				case "Kbtu/h":
					getlblsoftcold().Text = heatIndoorUnit.db.getAccess(11, getcbsoft().Text).Tables[0].Rows[0]["制冷量英制"].ToString();
					break;
			}
		}

		/// <summary>
		/// Compares the model's capacity, in the same unit as the load, against the required load.
		/// For example, in cooling mode with KW, a 制冷量国际制 value of 3.6 against paxiuzhengcool 4.0
		/// gives true. Room mode always reads the KW cooling column, matching its code-0 query. The
		/// cast requires the column to hold a double.
		/// </summary>
		private static bool modeltoosmall(DataRow row)
		{
			if (heatCold.coldset == 1)
			{
				return (double)row[heatCold.getcbocoldunitpa().Text == "KW" ? "制冷量国际制" : "制冷量英制"] < heatWorkingparam.paxiuzhengcool;
			}
			if (heatRoom.roomset == 1)
			{
				return (double)row["制冷量国际制"] < heatWorkingparam.paxiuzhengcool;
			}
			return (double)row[heatHot.getcbohotunitpa().Text == "KW" ? "制热量国际制" : "制热量英制"] < heatWorkingparam.paxiuzhengHot;
		}

		/// <summary>
		/// Runs the validation that matches the current mode, and returns without action if it
		/// fails. Room mode always passes "KW" as the unit.
		/// </summary>
		private void softtuijian_Click(object sender, EventArgs e)
		{
			if (heatCold.coldset == 1)
			{
				double paxiuzhengcool = heatWorkingparam.paxiuzhengcool;
				if (!heatWorkingparam.getjudgenew(paxiuzhengcool, heatCold.getcbocoldunitpa().Text, cbsoftwaretype.Text))
				{
					return;
				}
			}
			else if (heatRoom.roomset == 1)
			{
				double paxiuzhengcool2 = heatWorkingparam.paxiuzhengcool;
				if (!heatWorkingparam.getjudgenew(paxiuzhengcool2, "KW", cbsoftwaretype.Text))
				{
					return;
				}
			}
			else
			{
				double paxiuzhengHot = heatWorkingparam.paxiuzhengHot;
				if (!heatWorkingparam.gethotjudgenew(paxiuzhengHot, heatHot.getcbohotunitpa().Text, cbsoftwaretype.Text))
				{
					return;
				}
			}
			// Reached only after the mode's validation has returned true.
			heatpublicunit.getunit();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout, loads the default Chinese type list and wires the four
		/// SelectedIndexChanged handlers and the Click handler. The recommend button starts
		/// disabled and is exposed to other classes through getsofttuijianpa.
		/// </summary>
		private void InitializeComponent()
		{
			label1 = new Label();
			label3 = new Label();
			label5 = new Label();
			lblsoftwarecold = new Label();
			label7 = new Label();
			lblsoftwarehot = new Label();
			cbsoftwaretype = new ComboBox();
			cbsoftwaremodel = new ComboBox();
			cbosoftwarecold = new ComboBox();
			cbosoftwarehot = new ComboBox();
			softtuijian = new Button();
			SuspendLayout();
			label1.AutoSize = true;
			label1.Location = new Point(3, 22);
			label1.Name = "label1";
			label1.Size = new Size(53, 12);
			label1.TabIndex = 0;
			label1.Text = "内机类型";
			label3.AutoSize = true;
			label3.Location = new Point(3, 56);
			label3.Name = "label3";
			label3.Size = new Size(53, 12);
			label3.TabIndex = 2;
			label3.Text = "内机型号";
			label5.AutoSize = true;
			label5.Location = new Point(3, 94);
			label5.Name = "label5";
			label5.Size = new Size(41, 12);
			label5.TabIndex = 4;
			label5.Text = "制冷量";
			lblsoftwarecold.AutoSize = true;
			lblsoftwarecold.Location = new Point(131, 94);
			lblsoftwarecold.Name = "lblsoftwarecold";
			lblsoftwarecold.Size = new Size(29, 12);
			lblsoftwarecold.TabIndex = 5;
			lblsoftwarecold.Text = "unknown";
			label7.AutoSize = true;
			label7.Location = new Point(3, 136);
			label7.Name = "label7";
			label7.Size = new Size(41, 12);
			label7.TabIndex = 6;
			label7.Text = "制热量";
			lblsoftwarehot.AutoSize = true;
			lblsoftwarehot.Location = new Point(131, 136);
			lblsoftwarehot.Name = "lblsoftwarehot";
			lblsoftwarehot.Size = new Size(29, 12);
			lblsoftwarehot.TabIndex = 7;
			lblsoftwarehot.Text = "unknown";
			cbsoftwaretype.FormattingEnabled = true;
			cbsoftwaretype.Items.AddRange(new object[13]
			{
				"低静压风管机（带水泵）",
				"中静压风管机（带水泵）",
				"壁挂机",
				"四面出风天井机",
				"八面出风天井机",
				"座吊机",
				"座挂机",
				"高静压风管机（带水泵）",
				"大风管（不带水泵）",
				"超高静压风管机",
				"单面出风天井机",
				"新风机",
				"新风机(100% fresh)"
			});
			cbsoftwaretype.Location = new Point(112, 19);
			cbsoftwaretype.Name = "cbsoftwaretype";
			cbsoftwaretype.Size = new Size(160, 20);
			cbsoftwaretype.TabIndex = 8;
			cbsoftwaretype.SelectedIndexChanged += new EventHandler(cbsoftwaretype_SelectedIndexChanged);
			cbsoftwaremodel.FormattingEnabled = true;
			cbsoftwaremodel.Location = new Point(112, 56);
			cbsoftwaremodel.Name = "cbsoftwaremodel";
			cbsoftwaremodel.Size = new Size(160, 20);
			cbsoftwaremodel.TabIndex = 9;
			cbsoftwaremodel.SelectedIndexChanged += new EventHandler(cbsoftwaremodel_SelectedIndexChanged);
			cbosoftwarecold.FormattingEnabled = true;
			cbosoftwarecold.Items.AddRange(new object[2]
			{
				"KW",
				"Kbtu/h"
			});
			cbosoftwarecold.Location = new Point(198, 91);
			cbosoftwarecold.Name = "cbosoftwarecold";
			cbosoftwarecold.Size = new Size(74, 20);
			cbosoftwarecold.TabIndex = 10;
			cbosoftwarecold.Text = "KW";
			cbosoftwarecold.SelectedIndexChanged += new EventHandler(cbosoftwarecold_SelectedIndexChanged);
			cbosoftwarehot.FormattingEnabled = true;
			cbosoftwarehot.Items.AddRange(new object[2]
			{
				"KW",
				"Kbtu/h"
			});
			cbosoftwarehot.Location = new Point(198, 133);
			cbosoftwarehot.Name = "cbosoftwarehot";
			cbosoftwarehot.Size = new Size(74, 20);
			cbosoftwarehot.TabIndex = 11;
			cbosoftwarehot.Text = "KW";
			cbosoftwarehot.SelectedIndexChanged += new EventHandler(cbosoftwarehot_SelectedIndexChanged);
			softtuijian.Enabled = false;
			softtuijian.Location = new Point(281, 19);
			softtuijian.Name = "softtuijian";
			softtuijian.Size = new Size(45, 23);
			softtuijian.TabIndex = 12;
			softtuijian.Text = "推荐";
			softtuijian.UseVisualStyleBackColor = true;
			softtuijian.Click += new EventHandler(softtuijian_Click);
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			AutoScroll = true;
			BackColor = Color.FromArgb(216, 229, 250);
			ClientSize = new Size(343, 171);
			Controls.Add(softtuijian);
			Controls.Add(cbosoftwarehot);
			Controls.Add(cbosoftwarecold);
			Controls.Add(cbsoftwaremodel);
			Controls.Add(cbsoftwaretype);
			Controls.Add(lblsoftwarehot);
			Controls.Add(label7);
			Controls.Add(lblsoftwarecold);
			Controls.Add(label5);
			Controls.Add(label3);
			Controls.Add(label1);
			FormBorderStyle = FormBorderStyle.None;
			Name = "heatsoftwarerecommend";
			Text = "softwarerecommend";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
