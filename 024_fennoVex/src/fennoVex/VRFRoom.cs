/*
 * A WinForms panel where the user picks a room type, enters a per-area cooling-load index and a
 * room area, and supplies indoor dry-bulb, humidity and outdoor dry-bulb values. On OK it works
 * out the room's cooling load in kW and passes it, with the temperatures, to
 * VRFWorkingparam.getjudge. It then locks the inputs and enables the recommendation control, and
 * Cancel unlocks them again. The constructor copies its controls into static fields so other forms
 * can read them through static getters and recompute the load with gettbroompa. The temperature
 * boxes write their text back to shared Base fields on every edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using System.Windows.Forms;
using fennoVex.ADO;
using System.Linq;
using fennoVex;
namespace fennoVex
{
public class VRFRoom : Form
	{
		/// <summary>
		/// Static mirrors of the instance controls, assigned in the constructor; they stay null
		/// until a VRFRoom is built, and each new instance overwrites them.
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
     /// Set to 1 by button1_Click once the inputs pass its empty-field checks, before getjudge is
     /// consulted, so it stays 1 even when getjudge rejects the values.
     /// </summary>
     public static int roomset = 0;
		public VRFRoom()
		{
			InitializeComponent();
			// Defaults the area to 10 and refills the temperature boxes from Base. Each assignment
			// fires its TextChanged handler, which writes the same value back to Base, or null if
			// it is empty.
			tbroonarea.Text ="10";
			tbingan.Text = Base.baseganqiucoldorroomin;
			tbinxiang.Text = Base.basexiangduicoldorroom;
			tboutgan.Text = Base.baseganqiucoldorroomout;
			// Publishes the controls to the static fields that the getters and gettbroompa read.
			tbroominganpa = tbingan;
			    tbroomoutganpa = tboutgan;
			tbroominxiangpa = tbinxiang;
			tbcoldpa = tbcold;
			tbroomareapa = tbroonarea;
            cboroomareaunitpa = cboroomareaunit;
            lblzhibiaopa = lblzhibiao;

			 cboroomoutganpa = cboroomoutgan;
			  cboroominganpa = cboroomingan;
			// In English mode the room-type list is rebuilt from the database's English-name
			// column. Duplicate names would make Dictionary.Add throw an ArgumentException, and
			// the stored row indexes are never read afterwards.
			if (Init.selectlangle == "English")
				{
					getxml(Init.selectlangle);
					cbtype.Items.Clear();
					Dictionary<string, int> di = new Dictionary<string, int>();
					DataSet shuiset = ADO.database.getuser(1);

					for (int i = 0; i < shuiset.Tables[0].Rows.Count; i++)
					{
						di.Add(shuiset.Tables[0].Rows[i]["建筑类型及房间名称英语"].ToString(), i);

					}

					// Sorts the names by key with the default string comparer before they are
					// added to cbtype.
					di = (from entry in di orderby entry.Key select entry).ToDictionary(pair => pair.Key, pair => pair.Value);
					foreach (KeyValuePair<string, int> kvp in di)
					{


						cbtype.Items.Add(kvp.Key);

					}
					// If this text matches a list item, it becomes the selection, and
					// cbtype_SelectedIndexChanged fills tbcold with that type's index.
					cbtype.Text = "Barroom or Café";
				}
				else if (Init.selectlangle == "Chinese")
				{
					getxml(Init.selectlangle);
					cbtype.Text = "酒吧、咖啡";

				}

			// lblzhibiao's text chooses the formula branch in button1_Click and gettbroompa. If
			// UNIT matches neither value, the designer's metric defaults stay in place.
			if (Init.UNIT == "Imperial unit")
			{
				cboroomareaunit.Text = "ft²";
				cboroomingan.Text = "℉";
				cboroomoutgan.Text = "℉";
				lblzhibiao.Text="Kbtu/ft²";
				
				
			}
			if (Init.UNIT == "Metric unit")
			{
				cboroomareaunit.Text = "m²";
				cboroomingan.Text = "℃";
				cboroomoutgan.Text = "℃";
				lblzhibiao.Text="W/m²";

			}
		}
	
		
        //获取室外温度风管机的控件对象
        public static ComboBox getcboroomoutganpa()
        {

            return cboroomoutganpa;
        }
		
		
		
        //获取室内温度风管机的控件对象
        public static ComboBox getcboroominganpa()
        {

            return cboroominganpa;
        }
       
		
        //获取单位设置的控件对象
        public static ComboBox getcboroomareaunitpa()
        {

            return cboroomareaunitpa;
        }
		
		 //获取单位设置的标签对象
        public static Label getlblzhibiaopa()
        {

            return lblzhibiaopa;
        }
		
		
        /// <summary>
        /// Walks only the form's direct child controls and, for each one whose Name is a key in the
        /// "room1" section for the given language, replaces its Text with that entry. ReadXML is
        /// called again for every control and every match.
        /// </summary>
        private void getxml(string name)
		{
			foreach (Control c in Controls)
			{

				foreach (string key in XmlOperator.ReadXML(name, "room1").Keys)
				{

					if (key == c.Name)
					{

						c.Text = XmlOperator.ReadXML(name, "room1")[c.Name];
					}

				}
			}
		}
		
		//获取冷负荷指标的对象
        public static TextBox gettbcoldpa()
        {

            return tbcoldpa;
        }
		
        //获取房间面积的控件对象
        public static TextBox gettbroomareapa()
        {

            return tbroomareapa;
        }
		
		
		  //获取室内温度干球的对象
        public static TextBox gettbroominganpa()
        {

            return tbroominganpa;
        }
        //获取室外温度的对象
        public static TextBox gettbroomoutganpa()
        {

            return tbroomoutganpa;
        }
		//获取室内温度湿球的对象
        public static TextBox gettbroominxiangpa()
        {

            return tbroominxiangpa;
        }
		
		//计算房间的冷负荷
        public static double gettbroompa()
        {
            double cold = 0;
            if (getlblzhibiaopa().Text == "W/m²")
            {
                switch (getcboroomareaunitpa().Text)
                {
                    case "m²":
                        cold = double.Parse(gettbcoldpa().Text.Trim()) * double.Parse(gettbroomareapa().Text.Split('.')[0].Trim()) / 1000;
                        break;
                    case "ft²":
                        // A W/m² index with an area in ft² divides by 3.28 twice to turn ft² into
                        // m².
                        cold = double.Parse(gettbcoldpa().Text.Trim()) * double.Parse(gettbroomareapa().Text.Split('.')[0].Trim()) / 1000 / 3.28 / 3.28;
                        break;


                }
            }
            else
            {
                switch (getcboroomareaunitpa().Text)
                {
                    case "m²":
                        // Any label other than W/m² is treated as Kbtu/ft². An m² area is divided
                        // by 0.3048² to give ft², and /3.412 turns kBtu/h into kW. For example,
                        // 0.05 × 100 ft² / 3.412 ≈ 1.47.
                        cold = double.Parse(gettbcoldpa().Text.Trim()) * double.Parse(gettbroomareapa().Text.Split('.')[0].Trim())/0.3048/0.3048 / 3.412;
                        break;
                    case "ft²":
                        cold = double.Parse(gettbcoldpa().Text.Trim()) * double.Parse(gettbroomareapa().Text.Split('.')[0].Trim()) / 3.412;
                        break;


                }

            }


            return cold;
        }
        private void button1_Click(object sender, EventArgs e)
        {
            	
				// Writes the current index back under the selected room type, in the column for
				// the active unit system. This happens before any of the input checks below.
				switch (Init.UNIT)
				{
					case "Imperial unit":
						ADO.database.getcoolLoad(tbcold.Text, cbtype.Text,  "冷负荷指标英制编辑");

						break;
					case "Metric unit":
						ADO.database.getcoolLoad(tbcold.Text, cbtype.Text, "冷负荷指标编辑");
						break;


				}
				// Rejects an empty or "." index, or an area with no integer part; for example,
				// ".5" splits to "" and is refused.
				if (tbcold.Text.Trim() == "" || tbcold.Text.Trim() == "." || tbroonarea.Text.Split('.')[0].Trim() == "")
				{
					
					MessageBox.Show(Init.roomarea);
					
				}
				else
				{
                    // Same load calculation as gettbroompa, but read from this instance's
                    // controls.
                    double cold =0;
                    if (lblzhibiao.Text == "W/m²")
                    {
                        switch (cboroomareaunit.Text)
                        {
                            case "m²":
                                cold = double.Parse(tbcold.Text.Trim()) * double.Parse(tbroonarea.Text.Split('.')[0].Trim()) / 1000;
                                break;
                            case "ft²":
                                cold = double.Parse(tbcold.Text.Trim()) * double.Parse(tbroonarea.Text.Split('.')[0].Trim()) / 1000 / 3.28 / 3.28;
                                break;


                        }
                    }
                    else
                    {
                        switch (cboroomareaunit.Text)
                        {
                            case "m²":
                                cold = double.Parse(tbcold.Text.Trim()) * double.Parse(tbroonarea.Text.Split('.')[0].Trim())/0.3048/0.3048 / 3.412;
                                break;
                            case "ft²":
                                cold = double.Parse(tbcold.Text.Trim()) * double.Parse(tbroonarea.Text.Split('.')[0].Trim()) / 3.412;
                                break;


                        }

                    }
                    // The dry-bulb values are checked and later passed by their integer part only,
                    // while the humidity text is used whole.
                    if (tbingan.Text.Split('.')[0].Trim()==""||
           tbinxiang.Text.Trim() == ""||
                            tboutgan.Text.Split('.')[0].Trim() == "")
                    {

                        MessageBox.Show(Init.gongkuang);
                        return;
                    }
                    // These flags are set before getjudge runs, so a false return leaves roomset
                    // at 1 and coldset and hotset at 0.
                    VRFRoom.roomset = 1;
					
					VRFCold.coldset = 0;
					VRFHot .hotset= 0;
                    // If getjudge returns false, nothing is locked and the recommendation control
                    // stays as it was.
                    if (!VRFWorkingparam.getjudge(tbingan.Text.Split('.')[0].Trim(),
                        tbinxiang.Text.Trim(),
                        tboutgan.Text.Split('.')[0].Trim(), cold,
                         "KW"))
                    {

                        return;
                    }

                    // Locks the cold/heat radio buttons on VRFAddindoor and every input here;
                    // button2_Click reverses each of these steps.
                    VRFAddindoor.getrbcoldselect().Enabled = false;
                    VRFAddindoor.getrbhotselect().Enabled = false;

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
                   
                // The unit refresh runs before the software-recommendation control is enabled.
                VRFpublicunit.getunit();
					VRFsoftwarerecommend.getsofttuijianpa().Enabled = true;


				}
        }
	
	
	
		//取消计算
        public void getquxiaoroom ( System.Object sender, System.EventArgs  e)
		{
           // A public entry so other forms can trigger the same cancel as button2.
           button2_Click(sender, e);
			
		}
        private void button2_Click(object sender, EventArgs e)
        {

				
            // Re-enables everything button1_Click locked and disables the recommendation control
            // again. roomset, coldset and hotset are left unchanged.
            VRFAddindoor.getrbcoldselect().Enabled = true;
			VRFAddindoor.getrbhotselect().Enabled = true;


            cbtype.Enabled = true;
            cboroomareaunit.Enabled = true;
            
            cboroomingan.Enabled = true;
            cboroomoutgan.Enabled = true;

            tbcold.Enabled = true;
            tbingan.Enabled = true;
            tbinxiang.Enabled = true;
            tboutgan.Enabled = true;
            tbroonarea.Enabled = true;
			VRFsoftwarerecommend.getsofttuijianpa().Enabled = false;
        }

        /// <summary>
        /// Accepts digits and at most one '.'; anything else, including a leading '-', shows a
        /// warning. For example, "2.5.1" gives count 2 and triggers it. The text is still stored in
        /// Base even when invalid, and empty text is stored as null.
        /// </summary>
        private void tbingan_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            string strNum = this.tbingan.Text.Trim();
            bool IsNumber = true;
            string regexjudge = strNum;
            char[] chArray = regexjudge.ToArray<char>();

            for (int i = 0; i < chArray.Length; i++)
            {

                if (!Char.IsDigit(chArray[i]))
                {
                    if (chArray[i].Equals('.'))
                    {
                        count++;

                    }
                    else
                    {
                        IsNumber = false;
                    }
                }
            }
            if (!IsNumber || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);

            }

            if (string.IsNullOrEmpty(strNum))
            {
                strNum = null;

            }

            Base.baseganqiucoldorroomin = strNum;
        }

        /// <summary>
        /// Same digit and single-dot check as tbingan_TextChanged, storing the humidity text in
        /// Base.basexiangduicoldorroom.
        /// </summary>
        private void tbinxiang_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            string strNum = this.tbinxiang.Text.Trim();
            bool IsNumber = true;
            string regexjudge = strNum;
            char[] chArray = regexjudge.ToArray<char>();

            for (int i = 0; i < chArray.Length; i++)
            {

                if (!Char.IsDigit(chArray[i]))
                {
                    if (chArray[i].Equals('.'))
                    {
                        count++;

                    }
                    else
                    {
                        IsNumber = false;
                    }
                }
            }
            if (!IsNumber || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);

            }

            if (string.IsNullOrEmpty(strNum))
            {
                strNum = null;

            }

            Base.basexiangduicoldorroom = strNum;
        }

        /// <summary>
        /// Same check again, storing the outdoor dry-bulb in Base.baseganqiucoldorroomout.
        /// </summary>
        private void tboutgan_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            string strNum = this.tboutgan.Text.Trim();
            bool IsNumber = true;
            string regexjudge = strNum;
            char[] chArray = regexjudge.ToArray<char>();

            for (int i = 0; i < chArray.Length; i++)
            {

                if (!Char.IsDigit(chArray[i]))
                {
                    if (chArray[i].Equals('.'))
                    {
                        count++;

                    }
                    else
                    {
                        IsNumber = false;
                    }
                }
            }
            if (!IsNumber || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);

            }

            if (string.IsNullOrEmpty(strNum))
            {
                strNum = null;

            }

            Base.baseganqiucoldorroomout = strNum;
        }

        /// <summary>
        /// Looks up the selected type's index in the column for the current unit system, using
        /// query code 9 in English mode and 2 in Chinese mode. It reads row 0 without checking, so
        /// a missing row throws an exception, and so does a DBNull value at the string cast.
        /// </summary>
        private void cbtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (Init.selectlangle)
            {
                case "English":

                    switch (Init.UNIT)
                    {
                        case "Imperial unit":
                            tbcold.Text = (string)VRFIndoorUnit.db.getAccess(9, (string)cbtype.SelectedItem).Tables[0].Rows[0]["冷负荷指标英制编辑"];
                            break;
                        case "Metric unit":
                            tbcold.Text = (string)VRFIndoorUnit.db.getAccess(9, (string)cbtype.SelectedItem).Tables[0].Rows[0]["冷负荷指标编辑"];
                            break;

                    }

                    break;

                //===========中文状态============
                //判断单位是公制英制
                case "Chinese":
                    switch (Init.UNIT)
                    {
                        case "Imperial unit":
                            tbcold.Text = (string)VRFIndoorUnit.db.getAccess(2, (string)cbtype.SelectedItem).Tables[0].Rows[0]["冷负荷指标英制编辑"];
                            break;
                        case "Metric unit":
                            tbcold.Text = (string)VRFIndoorUnit.db.getAccess(2, (string)cbtype.SelectedItem).Tables[0].Rows[0]["冷负荷指标编辑"];
                            break;

                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Unlike the temperature handlers, invalid text clears the box, which fires this handler
        /// again with empty text. Nothing is written to Base.
        /// </summary>
        private void tbcold_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            string strNum = this.tbcold.Text.Trim();
            bool IsNumber = true;
            string regexjudge = strNum;
            char[] chArray = regexjudge.ToArray<char>();

            for (int i = 0; i < chArray.Length; i++)
            {

                if (!Char.IsDigit(chArray[i]))
                {
                    if (chArray[i].Equals('.'))
                    {
                        count++;

                    }
                    else
                    {
                        IsNumber = false;
                    }
                }
            }
            if (!IsNumber || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
                this.tbcold.Text = "";

            }

            if (string.IsNullOrEmpty(strNum))
            {
                strNum = null;

            }
        }

        /// <summary>
        /// Same validation for the area, also clearing the box on invalid input. button1_Click and
        /// gettbroompa later use only the part before the dot.
        /// </summary>
        private void tbroonarea_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            string strNum = this.tbroonarea.Text.Trim();
            bool IsNumber = true;
            string regexjudge = strNum;
            char[] chArray = regexjudge.ToArray<char>();

            for (int i = 0; i < chArray.Length; i++)
            {

                if (!Char.IsDigit(chArray[i]))
                {
                    if (chArray[i].Equals('.'))
                    {
                        count++;

                    }
                    else
                    {
                        IsNumber = false;
                    }
                }
            }
            if (!IsNumber || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
                this.tbroonarea.Text = "";

            }

            if (string.IsNullOrEmpty(strNum))
            {
                strNum = null;

            }
        }

        /// <summary>
        /// Shows the English tooltip only when the unit system equals Init.UNIT_BRITISH. A new
        /// ToolTip object is created on every hover.
        /// </summary>
        private void label2_MouseHover(object sender, EventArgs e)
        {
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                ToolTip tt = new ToolTip();
                tt.AutoPopDelay = 10000;
                tt.InitialDelay = 200;
                tt.ReshowDelay = 200;
                tt.ShowAlways = true;
                tt.IsBalloon = true;
                tt.SetToolTip(this.label2, "Index of cooling load in unit area");

            }
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets Form release the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. cbtype is a DropDownList seeded with the Chinese room types, the unit
        /// boxes stay editable with metric defaults, and lblzhibiao starts as "W/m²". Each control
        /// is added to Controls, the collection that getxml walks.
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
            this.label4.Location = new Point(6, 98);
            this.label4.Name = "label4";
            this.label4.Size = new Size(29, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "室内";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(53, 101);
            this.label5.Name = "label5";
            this.label5.Size = new Size(53, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "干球温度";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(53, 132);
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
            this.tbingan.Location = new Point(160, 95);
            this.tbingan.Name = "tbingan";
            this.tbingan.Size = new Size(100, 21);
            this.tbingan.TabIndex = 12;
            this.tbingan.TextChanged += new EventHandler(this.tbingan_TextChanged);
            // 
            // tbinxiang
            // 
            this.tbinxiang.Location = new Point(160, 130);
            this.tbinxiang.Name = "tbinxiang";
            this.tbinxiang.Size = new Size(100, 21);
            this.tbinxiang.TabIndex = 13;
            this.tbinxiang.TextChanged += new EventHandler(this.tbinxiang_TextChanged);
            // 
            // tboutgan
            // 
            this.tboutgan.Location = new Point(160, 163);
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
            // VRFRoom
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
            this.Name = "VRFRoom";
            this.Text = "Room";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
