/*
 * Holds the heating design conditions: heat load, outdoor dry-bulb, outdoor relative humidity and
 * indoor dry-bulb, each with a unit box. The constructor copies its controls into static fields,
 * so other classes reach the most recently built form through the static getters and getHotLoad.
 * It also prefills the fields from Base. The TextChanged handlers write edits back to Base, so
 * values carry over to the next instance. OK validates the entries, asks
 * VRFWorkingparam.gethotjudge to accept them, then locks the inputs and enables the recommendation
 * control. Cancel unlocks them and disables that control again.
 */
using fennoVex.ADO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace fennoVex
{
    public class VRFHot : Form
    {
        private Label label4;
        private Label label2;
        private Label label3;
        private Label label1;
        private Label label5;
        private TextBox tbHotoutgan;
        private TextBox tbHotoutxiang;
        private TextBox tbHotingan;
        private Button button1;
        private Button button2;
        private Label label15;
        private TextBox tbHothot;
        private ComboBox cbohotunit;
        private ComboBox cbohotoutgan;
        private ComboBox cbohotingan;
        /// <summary>
        /// Controls of the latest instance. getxml walks this collection, so it must be assigned
        /// before getxml runs.
        /// </summary>
        public static Control.ControlCollection hot1;
        /// <summary>
        /// Set to 1 by OK, while VRFRoom.roomset and VRFCold.coldset are zeroed. Cancel does not
        /// reset it.
        /// </summary>
        public static int hotset = 0;
        
        /// <summary>
        /// Sets the Text of each control in hot1 whose Name matches a key in the "hot1" section for
        /// the given language.
        /// </summary>
        private void getxml(string name)
        {
            foreach (Control item in hot1)
            {
                foreach (var key in XmlOperator.ReadXML(name, "hot1").Keys)
                {
                    if (key == item.Name)
                    {
                        item.Text = XmlOperator.ReadXML(name, "hot1")[item.Name];
                    }
                }
            }
        }
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Static handles to this form's inputs. They stay null until a VRFHot is built, and each
        /// new instance overwrites them.
        /// </summary>
        private static TextBox tbhotinganpa, tbhotoutganpa, tbhotoutxiangpa, tbhothotpa;
        private static ComboBox cbohotunitpa, cbohotoutganpa, cbohotinganpa;
        public VRFHot()
        {
            InitializeComponent();
            tbhotinganpa = this.tbHotingan;
            tbhotoutganpa = this.tbHotoutgan;
            tbhotoutxiangpa = this.tbHotoutxiang;
            tbhothotpa = this.tbHothot;
            cbohotunitpa = this.cbohotunit;
            cbohotoutganpa = this.cbohotoutgan;
            cbohotinganpa = this.cbohotingan;

            // The handlers are already wired, so setting these texts can fire TextChanged. That
            // writes the trimmed value back to Base and may show the number warning.
            tbHothot.Text = "10";
            tbHotingan.Text = Base.baseganqiuhot;
            tbHotoutxiang.Text = Base.basexiangduihot;
            tbHotoutgan.Text = Base.baseganqiuhotout;
            hot1 = this.Controls;
            switch (Init.selectlangle)
            {
                case "English":
                    getxml(Init.selectlangle);
                    break;
                case "Chinese":
                    getxml(Init.selectlangle);
                    break;
            }
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    cbohotunit.Text = "Kbtu/h";
                    cbohotoutgan.Text = "℉";
                    cbohotingan.Text = "℉";
                    break;
                case "Metric unit":
                    cbohotunit.Text = "KW";
                    cbohotoutgan.Text = "℃";
                    cbohotingan.Text = "℃";
                    break;
            }


        }

        public static double getHotLoad()
        {
            double HotLoad = 0;
            try
            {
                HotLoad = System.Convert.ToDouble(tbhothotpa.Text.Trim());
                if (cbohotunitpa.Text.Equals(Init.CAP_KBTU))
                {
                    return HotLoad * 0.293;
                }
                else
                {
                    return HotLoad;
                }
            }
            catch (FormatException fe)
            {
                Console.WriteLine("Wrong number:{0}", fe.GetType().Name);
                MessageBox.Show("Please input correct number");
                return 0;
            }
        }
        public static ComboBox getcbohotinganpa()
        {
            return cbohotinganpa;
        }
        public static ComboBox getcbohotoutganpa()
        {
            return cbohotoutganpa;
        }
        public static ComboBox getcbohotunitpa()
        {
            return cbohotunitpa;
        }

        public static TextBox gettbhothotpa() {
            return tbhothotpa;
        }
        public static TextBox gettbhotinganpa()
        {
            return tbhotinganpa;
        }

        public static TextBox gettbhotoutganpa()
        {
            return tbhotoutganpa;
        }

        public static TextBox gettbhotoutxiangpa()
        {
            return tbhotoutxiangpa;
        }

        //激活选项
        private void button1_Click(object sender, EventArgs e)
        {
            // Only the part before the first space is checked, so " 12" with a leading space
            // counts as missing.
            if (this.tbHothot.Text.Split(' ')[0].Trim() == "")
            {
                switch (Init.selectlangle)
                {
                    case "English":
                        MessageBox.Show("Please enter the heat load");
                        break;
                    case "Chinese":
                        MessageBox.Show("请输入热负荷");
                        break;
                }
            }
            else if (tbHotingan.Text.Split('.')[0].Trim() == ""  || tbHotoutgan.Text.Split('.')[0].Trim() == "" || tbHotoutxiang.Text.Trim() == "")
            {
                switch (Init.selectlangle)
                {
                    case "English":
                        MessageBox.Show("Please enter the condition");
                        break;
                    case "Chinese":
                        MessageBox.Show(Init.gongkuang);
                        break;
                }
            }
            else
            {
                // The whole load is parsed. For example, "12.5" gives reitotal 12.5.
                double reitotal;
                if (!double.TryParse(tbHothot.Text.Trim(), out reitotal))
                {
                    MessageBox.Show(Init.xiaoshuouxzhengshu);
                    return;
                }
                // The mode flags are set before gethotjudge runs, so they stay set even when it
                // rejects the input.
                VRFHot.hotset = 1;
                VRFRoom.roomset = 0;
                VRFCold.coldset = 0;
                // Only the integer part of each temperature is passed, so "20.7" becomes "20". The
                // humidity text and the parsed load are passed whole, with the load's unit text.
                if (!VRFWorkingparam.gethotjudge(tbHotingan.Text.Split('.')[0].Trim(), tbHotoutgan.Text.Split('.')[0].Trim(), tbHotoutxiang.Text.Trim(), reitotal, cbohotunit.Text))
                {
                    return;
                }
                // On acceptance, the room and cold choices and every input here are disabled until
                // Cancel runs.
                VRFAddindoor.getrbroomselect().Enabled = false;
                VRFAddindoor.getrbcoldselect().Enabled = false;
                this.tbHothot.Enabled = false;
                this.tbHotingan.Enabled = false;
                this.tbHotoutgan.Enabled = false;
                this.tbHotoutxiang.Enabled = false;
                this.cbohotingan.Enabled = false;
                this.cbohotoutgan.Enabled = false;
                this.cbohotunit.Enabled = false;
                VRFpublicunit.getunit();
                switch (Init.selectlangle)
                {
                    case "English":
                        MessageBox.Show("After carefully check, make sure if you want to change please click cancel button");
                        break;
                    case "Chinese":
                        MessageBox.Show(Init.qingjiancha);
                        break;
                }

                VRFsoftwarerecommend.getsofttuijianpa().Enabled = true;
            }


        }
        /// <summary>
        /// Gives other code a public way to run the Cancel steps.
        /// </summary>
        public void getquxaio(object sender, EventArgs e)
        {
            button2_Click(sender, e);
        }
        //取消选项
        private void button2_Click(object sender, EventArgs e)
        {

            VRFAddindoor.getrbroomselect().Enabled = true;
            VRFAddindoor.getrbcoldselect().Enabled = true;
            this.tbHothot.Enabled = true;
            this.tbHotingan.Enabled = true;
            this.tbHotoutgan.Enabled = true;
            this.tbHotoutxiang.Enabled = true;
            this.cbohotingan.Enabled = true;
            this.cbohotoutgan.Enabled = true;
            this.cbohotunit.Enabled = true;
            VRFsoftwarerecommend.getsofttuijianpa().Enabled = false;

        }
        //室外干球温度
        private void tbHotoutgan_TextChanged(object sender, EventArgs e)
        {
            string value;
            value = tbHotoutgan.Text.Trim();
            Base.baseganqiuhotout = value;
        }
        //相对湿度
        private void tbHotoutxiang_TextChanged(object sender, EventArgs e)
        {
            int decimalPoint = 0;
            Boolean isNumber = true;
            string value = tbHotoutxiang.Text.Trim();

            char[] charValue = value.ToArray();
            for (int i = 0; i < charValue.Length; i++)
            {
                if (!Char.IsDigit(charValue[i]))
                {
                    if (charValue[i].Equals('.'))
                    {
                        decimalPoint++;
                    }
                    else
                    {
                        isNumber = false;
                    }

                }
            }
            if (!isNumber || decimalPoint > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }

            if (String.IsNullOrEmpty(value))
            {
                value = null;
            }
            Base.basexiangduihot = value;
        }
        //室内干球温度
        private void tbHotingan_TextChanged(object sender, EventArgs e)
        {
            int decimalPoint = 0;
            Boolean isNumber = true;
            string value = tbHotingan.Text.Trim();
            char[] charValue = value.ToArray();
            for (int i = 0; i < charValue.Length; i++)
            {
                if (!Char.IsDigit(charValue[i]))
                {
                    if (charValue[i].Equals('.'))
                    {
                        decimalPoint++;
                    }
                    else
                    {
                        isNumber = false;
                    }

                }
            }
            if (!isNumber || decimalPoint > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }

            if (String.IsNullOrEmpty(value))
            {
                value = null;
            }

            Base.baseganqiuhot = value;
        }

        /// <summary>
        /// Runs when focus leaves the outdoor field. The pattern allows an optional sign, digits,
        /// one optional '.' and more digits, so "-5.5" passes and "5..5" warns. ECMAScript limits
        /// \d to ASCII digits. Every part is optional, so "", "-" and "." also pass. The check only
        /// warns.
        /// </summary>
        private void tbHotoutgan_Leave(object sender, EventArgs e)
        {
            bool isNum = Regex.IsMatch(tbHotoutgan.Text, @"^[+-]?\d*[.]?\d*$", RegexOptions.ECMAScript);
            if (!isNum)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }


        }

        /// <summary>
        /// Disposes the designer container when disposing, then the base form.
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
        /// Builds the layout. The load box has no handlers. The three condition boxes get
        /// TextChanged handlers, and the outdoor dry-bulb box also gets Leave. The unit boxes
        /// default to "KW" and "℃".
        /// </summary>
        private void InitializeComponent()
        {
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbHotoutgan = new System.Windows.Forms.TextBox();
            this.tbHotoutxiang = new System.Windows.Forms.TextBox();
            this.tbHotingan = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.tbHothot = new System.Windows.Forms.TextBox();
            this.cbohotunit = new System.Windows.Forms.ComboBox();
            this.cbohotoutgan = new System.Windows.Forms.ComboBox();
            this.cbohotingan = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "室外";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(47, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "干球温度";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(47, 105);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "相对湿度";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 133);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "室内";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(68, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "干球温度";
            // 
            // tbHotoutgan
            // 
            this.tbHotoutgan.Location = new System.Drawing.Point(165, 52);
            this.tbHotoutgan.Name = "tbHotoutgan";
            this.tbHotoutgan.Size = new System.Drawing.Size(100, 21);
            this.tbHotoutgan.TabIndex = 5;
            this.tbHotoutgan.TextChanged += new System.EventHandler(this.tbHotoutgan_TextChanged);
            this.tbHotoutgan.Leave += new System.EventHandler(this.tbHotoutgan_Leave);
            // 
            // tbHotoutxiang
            // 
            this.tbHotoutxiang.Location = new System.Drawing.Point(165, 103);
            this.tbHotoutxiang.Name = "tbHotoutxiang";
            this.tbHotoutxiang.Size = new System.Drawing.Size(100, 21);
            this.tbHotoutxiang.TabIndex = 6;
            this.tbHotoutxiang.TextChanged += new System.EventHandler(this.tbHotoutxiang_TextChanged);
            // 
            // tbHotingan
            // 
            this.tbHotingan.Location = new System.Drawing.Point(165, 133);
            this.tbHotingan.Name = "tbHotingan";
            this.tbHotingan.Size = new System.Drawing.Size(100, 21);
            this.tbHotingan.TabIndex = 7;
            this.tbHotingan.TextChanged += new System.EventHandler(this.tbHotingan_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(46, 179);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(201, 179);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 9;
            this.button2.Text = "Cancle";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(35, 21);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(41, 12);
            this.label15.TabIndex = 10;
            this.label15.Text = "热负荷";
            // 
            // tbHothot
            // 
            this.tbHothot.Location = new System.Drawing.Point(165, 18);
            this.tbHothot.Name = "tbHothot";
            this.tbHothot.Size = new System.Drawing.Size(100, 21);
            this.tbHothot.TabIndex = 11;
            // 
            // cbohotunit
            // 
            this.cbohotunit.FormattingEnabled = true;
            this.cbohotunit.Items.AddRange(new object[] {
            "KW",
            "Kbtu/h"});
            this.cbohotunit.Location = new System.Drawing.Point(289, 18);
            this.cbohotunit.Name = "cbohotunit";
            this.cbohotunit.Size = new System.Drawing.Size(42, 20);
            this.cbohotunit.TabIndex = 12;
            this.cbohotunit.Text = "KW";
            // 
            // cbohotoutgan
            // 
            this.cbohotoutgan.FormattingEnabled = true;
            this.cbohotoutgan.Items.AddRange(new object[] {
            "℃",
            "℉"});
            this.cbohotoutgan.Location = new System.Drawing.Point(289, 52);
            this.cbohotoutgan.Name = "cbohotoutgan";
            this.cbohotoutgan.Size = new System.Drawing.Size(41, 20);
            this.cbohotoutgan.TabIndex = 13;
            this.cbohotoutgan.Text = "℃";
            // 
            // cbohotingan
            // 
            this.cbohotingan.FormattingEnabled = true;
            this.cbohotingan.Items.AddRange(new object[] {
            "℃",
            "℉"});
            this.cbohotingan.Location = new System.Drawing.Point(289, 133);
            this.cbohotingan.Name = "cbohotingan";
            this.cbohotingan.Size = new System.Drawing.Size(42, 20);
            this.cbohotingan.TabIndex = 15;
            this.cbohotingan.Text = "℃";
            // 
            // VRFHot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(343, 218);
            this.Controls.Add(this.cbohotingan);
            this.Controls.Add(this.cbohotoutgan);
            this.Controls.Add(this.cbohotunit);
            this.Controls.Add(this.tbHothot);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tbHotingan);
            this.Controls.Add(this.tbHotoutxiang);
            this.Controls.Add(this.tbHotoutgan);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "VRFHot";
            this.Text = "Hot";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
