using System;
using System.Drawing;
using System.Windows.Forms;

namespace fennoVex
{
	/// <summary>
	/// Form for adding one indoor unit: a room name, a load source chosen in panel1 whose input
	/// form fills panel2, and a selection mode whose form fills panel3, and it adds the unit when
	/// the add button is clicked.
	/// </summary>
	public class VRFAddindoor : Form
	{
		/// <summary>
		/// One shared instance, replaced each time the constructor runs, so the panel3 recommend
		/// view always belongs to the latest form.
		/// </summary>
		private static VRFsoftwarerecommend soft; 
		private VRFHot hot = new VRFHot();
		private VRFCold clod = new VRFCold();
		private VRFRoom room = new VRFRoom();
		/// <summary>
		/// These static copies of the controls let other classes read this form's choices through
		/// the static getters below; they point at the most recently constructed form.
		/// </summary>
		private static TextBox tbroompa;
		private static RadioButton rbroomselect;
		private static RadioButton rbcoldselect;
		private static RadioButton rbhotselect;
		private System.ComponentModel.IContainer components = null;
		private Label label1;
		private TextBox tbroom;
		private RadioButton rbroom;
		private RadioButton rbcold;
		private RadioButton rbhot;
		private Panel panel1;
		private Panel panel2;
		private RadioButton rbsoft;
		private RadioButton rbhand;
		private Panel panel3;
		private Button button1;
		private Button button2;
		public VRFAddindoor()
		{
			InitializeComponent();
			// The default name is "IDU" followed by the current VRFIndoorUnit.a value, and it is
			// reset the same way after each successful add.
			tbroom.Text = "IDU"+VRFIndoorUnit.a;
            panel2.Controls.Clear();
            // A form must have TopLevel off before it can be added as a child control of a panel,
            // or Windows Forms throws.
            room.TopLevel = false;
            room.Dock = DockStyle.Fill;
            panel2.Controls.Add(room);
            room.Show();
            soft = new VRFsoftwarerecommend();
            panel3.Controls.Clear();
            soft.TopLevel = false;
            soft.Dock = DockStyle.Fill;
            panel3.Controls.Add(soft);
            soft.Show();
            // Mono's ShowDialog disables every form shown before it, these two as well: enable them
            // again once the dialog is up.
            Load += delegate { room.Enabled = true; soft.Enabled = true; };
            rbcoldselect = rbcold;
            rbhotselect = rbhot;
            rbroomselect = rbroom;

            tbroompa = tbroom;
   // Only "English" and "Chinese" load translated text; any other value leaves the designer's
   // Chinese captions.
   switch (Init.selectlangle)
			{
			case "English":
				getxml(Init.selectlangle);
				break;
			case "Chinese":
				getxml(Init.selectlangle);
				break;
 
			}
		}
		/// <summary>
		/// Replaces the Text of each control in panel1 and of each direct child of the form whose
		/// Name matches a key in the "addindoor" section. Controls inside panel2 and panel3 are not
		/// visited.
		/// </summary>
		private void getxml(string name)
    	{

      foreach (Control control in panel1.Controls)
      {
        foreach (string key in XmlOperator.ReadXML(name, "addindoor").Keys)
        {
          if (key == control.Name)
          {
            control.Text = XmlOperator.ReadXML(name, "addindoor")[control.Name];
          }
        }
      }
      foreach (Control control in Controls)
      {
        foreach (string key in XmlOperator.ReadXML(name, "addindoor").Keys)
        {
          if (key == control.Name)
          {
            control.Text = XmlOperator.ReadXML(name, "addindoor")[control.Name];
          }
        }
      }
    }

		public static TextBox gettbroompa()
		{
			return tbroompa;
		}
		public static RadioButton getrbroomselect()
		{
			return rbroomselect;
		}
		public static RadioButton getrbcoldselect()
		{
			return rbcoldselect;
		}
		public static RadioButton getrbhotselect()
		{
			return rbhotselect;
		}
		/// <summary>
		/// CheckedChanged fires on both check and uncheck, so only the newly checked button swaps
		/// panel2.
		/// </summary>
		void RadioButton1CheckedChanged(object sender, EventArgs e)
		{
            if (rbroom.Checked)
            {
                panel2.Controls.Clear();
                room.TopLevel = false;
                room.Dock = DockStyle.Fill;
                panel2.Controls.Add(room);
                room.Show();
            }
		}
		/// <summary>
		/// Takes the load from whichever source is checked and returns it divided by 3.412, rounded
		/// to 3 decimals: 12000 gives 3516.999. If no source is checked, it returns 0.
		/// </summary>
		public static double getAllocatedLoadByType()
		{
			double load=0;
			if(rbroomselect.Checked==true){
				load=VRFRoom.gettbroompa();
			}else if(rbcoldselect.Checked==true){
				load=VRFCold.getColdLoad();
			}else if(rbhotselect.Checked==true){
				load=VRFHot.getHotLoad();
			}
			return Math.Round(load/3.412,3);
		}
		/// <summary>
		/// The room and cooling-load sources both count as cooling. Any other state returns
		/// "Heating", including when nothing is checked.
		/// </summary>
		public static string getCoolingOrHeatSelection()
		{
			if(rbroomselect.Checked==true||rbcoldselect.Checked==true){
				return "Cooling";
			}else{
				return "Heating";
			}
		}
		
		/// <summary>
		/// Before the recommend view is shown, the first sub-form flag equal to 1 is picked, in the
		/// order hot, room, cold. Its inputs are passed to VRFWorkingparam. double.Parse throws on
		/// non-numeric load text.
		/// </summary>
		void RadioButton4CheckedChanged(object sender, EventArgs e)
		{
            if (rbsoft.Checked)
            {
                panel3.Controls.Clear();
                soft.TopLevel = false;
                soft.Dock = DockStyle.Fill;
                panel3.Controls.Add(soft);

                //机组选型
                if (VRFHot.hotset == 1)
                {
                    VRFWorkingparam.gethotjudge(VRFHot.gettbhotinganpa().Text, VRFHot.gettbhotoutganpa().Text, VRFHot.gettbhotoutxiangpa().Text, double.Parse(VRFHot.gettbhothotpa().Text), VRFHot.getcbohotunitpa().Text);
                }
                else if (VRFRoom.roomset == 1)
                {
                    // The room path takes its load as a number, so the unit is fixed to "KW".
                    VRFWorkingparam.getjudge(VRFRoom.gettbroominganpa().Text, VRFRoom.gettbroominxiangpa().Text, VRFRoom.gettbroomoutganpa().Text, VRFRoom.gettbroompa(),"KW");
                }
                else if (VRFCold.coldset == 1)
                {
                    VRFWorkingparam.getjudge(VRFCold.gettbcoldinganpa().Text, VRFCold.gettbcoldinxiangpa().Text, VRFCold.gettbcoldoutganpa().Text, double.Parse(VRFCold.gettbcoldcoldpa().Text), VRFCold.getcbocoldunitpa().Text);

                }
                soft.Show();
            }
		}
		void RbcoldCheckedChanged(object sender, EventArgs e)
		{
			if (rbcold.Checked) {
				panel2.Controls.Clear();
				clod.TopLevel = false;
				clod.Dock = DockStyle.Fill;
				panel2.Controls.Add(clod);
				clod.Show();
			}
		}
		void RbhotCheckedChanged(object sender, EventArgs e)
		{
			if (rbhot.Checked) {
				panel2.Controls.Clear();
				hot.TopLevel = false;
				hot.Dock = DockStyle.Fill;
				panel2.Controls.Add(hot);
				hot.Show();
			}
		}
		/// <summary>
		/// A fresh VRFHand is built on each switch, so earlier manual picks are not kept.
		/// </summary>
		void RbhandCheckedChanged(object sender, EventArgs e)
		{
            if (rbhand.Checked)
            {
                VRFHand hand = new VRFHand();
                panel3.Controls.Clear();
                hand.TopLevel = false;
                hand.Dock = DockStyle.Fill;
                panel3.Controls.Add(hand);
                hand.Show();
            }
		}
		void Button2Click(object sender, EventArgs e)
		{
			Close();

		}
		/// <summary>
		/// Strips spaces from the box in place, then rejects any name with '-': "Room - 1" becomes
		/// "Room-1" and returns false after the message.
		/// </summary>
		bool checkIfTextBoxValid(TextBox tb){
			if(tb.Text.Contains(" ")){
				tb.Text=tb.Text.Replace(" ","");
			}
			if(tb.Text.Contains("-")){
				switch (Init.selectlangle)
			{
			case "English":
				MessageBox.Show("Room name cannot contain\'-\'!");
				break;
			case "Chinese":
				MessageBox.Show("房间名称不能包含\'-\'!");
				break;
 
			}
				return false;
			}else{
				return true;
			}
		}
		
		/// <summary>
		/// The three sub-form calls run after any valid name, even when addIN left ds null and
		/// nothing was added to VRF.dsarray.
		/// </summary>
		void Button1Click(object sender, EventArgs e)
		{
			if(checkIfTextBoxValid(tbroom)){
				VRFIndoorUnit.addIN();
				if(VRFIndoorUnit.ds!=null){
					tbroom.Text="IDU"+VRFIndoorUnit.a;
					VRF.dsarray.Add(VRFIndoorUnit.ds);
					switch (Init.selectlangle)
					{
					case "English":
						MessageBox.Show("Successful!");
						break;
					case "Chinese":
						MessageBox.Show("添加成功");
						break;

					}
				}
				hot.getquxaio(sender, e);
				clod.getquxiaocold(sender,e);
				room.getquxiaoroom(sender, e);

			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// rbroom and rbsoft are checked before their CheckedChanged handlers are attached, so no
		/// handler fires here. This is why the constructor fills panel2 and panel3 itself.
		/// </summary>
		private void InitializeComponent()
		{
			label1 = new Label();
			tbroom = new TextBox();
			rbroom = new RadioButton();
			rbcold = new RadioButton();
			rbhot = new RadioButton();
			panel1 = new Panel();
			panel2 = new Panel();
			rbsoft = new RadioButton();
			rbhand = new RadioButton();
			panel3 = new Panel();
			button1 = new Button();
			button2 = new Button();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(12, 14);
			label1.Name = "label1";
			label1.Size = new Size(53, 12);
			label1.TabIndex = 0;
			label1.Text = "房间名称";
			// 
			// tbroom
			// 
			tbroom.Location = new Point(119, 11);
			tbroom.Name = "tbroom";
			tbroom.Size = new Size(100, 21);
			tbroom.TabIndex = 1;
			// 
			// rbroom
			// 
			rbroom.AutoSize = true;
			rbroom.Checked = true;
			rbroom.Location = new Point(3, 7);
			rbroom.Name = "rbroom";
			rbroom.Size = new Size(119, 16);
			rbroom.TabIndex = 2;
			rbroom.TabStop = true;
			rbroom.Text = "根据房间类型选型";
			rbroom.UseVisualStyleBackColor = true;
			rbroom.CheckedChanged += new EventHandler(RadioButton1CheckedChanged);
			// 
			// rbcold
			// 
			rbcold.AutoSize = true;
			rbcold.Location = new Point(126, 8);
			rbcold.Name = "rbcold";
			rbcold.Size = new Size(107, 16);
			rbcold.TabIndex = 3;
			rbcold.Text = "根据冷负荷选型";
			rbcold.UseVisualStyleBackColor = true;
			rbcold.CheckedChanged += new EventHandler(RbcoldCheckedChanged);
			// 
			// rbhot
			// 
			rbhot.AutoSize = true;
			rbhot.Location = new Point(239, 8);
			rbhot.Name = "rbhot";
			rbhot.Size = new Size(107, 16);
			rbhot.TabIndex = 4;
			rbhot.Text = "根据热负荷选型";
			rbhot.UseVisualStyleBackColor = true;
			rbhot.CheckedChanged += new EventHandler(RbhotCheckedChanged);
			// 
			// panel1
			// 
			panel1.BorderStyle = BorderStyle.FixedSingle;
			panel1.Controls.Add(rbroom);
			panel1.Controls.Add(rbhot);
			panel1.Controls.Add(rbcold);
			panel1.Location = new Point(10, 41);
			panel1.Name = "panel1";
			panel1.Size = new Size(345, 29);
			panel1.TabIndex = 5;
			// 
			// panel2
			// 
			panel2.BorderStyle = BorderStyle.FixedSingle;
			panel2.Location = new Point(10, 76);
			panel2.Name = "panel2";
			panel2.Size = new Size(343, 218);
			panel2.TabIndex = 6;
			// 
			// rbsoft
			// 
			rbsoft.AutoSize = true;
			rbsoft.Checked = true;
			rbsoft.Location = new Point(30, 300);
			rbsoft.Name = "rbsoft";
			rbsoft.Size = new Size(71, 16);
			rbsoft.TabIndex = 7;
			rbsoft.TabStop = true;
			rbsoft.Text = "软件推荐";
			rbsoft.UseVisualStyleBackColor = true;
			rbsoft.CheckedChanged += new EventHandler(RadioButton4CheckedChanged);
			// 
			// rbhand
			// 
			rbhand.AutoSize = true;
			rbhand.Location = new Point(194, 300);
			rbhand.Name = "rbhand";
			rbhand.Size = new Size(71, 16);
			rbhand.TabIndex = 8;
			rbhand.Text = "手动选择";
			rbhand.UseVisualStyleBackColor = true;
			rbhand.CheckedChanged += new EventHandler(RbhandCheckedChanged);
			// 
			// panel3
			// 
			panel3.BorderStyle = BorderStyle.FixedSingle;
			panel3.Location = new Point(10, 322);
			panel3.Name = "panel3";
			panel3.Size = new Size(343, 171);
			panel3.TabIndex = 9;
			// 
			// button1
			// 
			button1.FlatStyle = FlatStyle.Popup;
			button1.Location = new Point(58, 499);
			button1.Name = "button1";
			button1.Size = new Size(75, 23);
			button1.TabIndex = 10;
			button1.Text = "添加";
			button1.UseVisualStyleBackColor = true;
			button1.Click += new EventHandler(Button1Click);
			// 
			// button2
			// 
			button2.Location = new Point(190, 499);
			button2.Name = "button2";
			button2.Size = new Size(75, 23);
			button2.TabIndex = 11;
			button2.Text = "关闭";
			button2.UseVisualStyleBackColor = true;
			button2.Click += new EventHandler(Button2Click);
			// 
			// VRFAddindoor
			// 
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			AutoScroll = true;
			ClientSize = new Size(366, 528);
			Controls.Add(label1);
			Controls.Add(tbroom);
			Controls.Add(button1);
			Controls.Add(panel1);
			Controls.Add(button2);
			Controls.Add(panel2);
			Controls.Add(panel3);
			Controls.Add(rbsoft);
			Controls.Add(rbhand);
			Name = "VRFAddindoor";
			StartPosition = FormStartPosition.CenterScreen;
			Tag = "";
			Text = "Add IDU";
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
