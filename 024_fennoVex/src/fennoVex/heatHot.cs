/*
 * Collects the heating-load inputs: the load with its unit, the outdoor dry-bulb temperature, the
 * outdoor relative humidity and the indoor dry-bulb temperature. The constructor publishes its
 * controls through static fields and getters so that other classes and getHotLoad can read them
 * without an instance, and it restores earlier inputs from Base, which the TextChanged handlers
 * keep up to date. The OK button validates the inputs, marks heating as the active mode, passes
 * the values to heatWorkingparam.gethotjudge and, on success, locks the inputs and enables the
 * recommendation control; Cancel unlocks them and disables that control again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace fennoVex
{
    public class heatHot : System.Windows.Forms.Form
    {

        //成员


        public static Control.ControlCollection hot1;



        /// <summary>
        /// The OK button sets this to 1 while setting heatRoom.roomset and heatCold.coldset to 0;
        /// Cancel leaves it unchanged.
        /// </summary>
        public static int hotset = 0;

        /// <summary>
        /// These statics are pointed at the instance controls in the constructor; they are null
        /// until a heatHot is built, and each later instance repoints them.
        /// </summary>
        static System.Windows.Forms.TextBox tbhotinganpa;
        static System.Windows.Forms.TextBox tbhotoutganpa;
        static System.Windows.Forms.TextBox tbhotoutxiangpa;
        static System.Windows.Forms.TextBox tbhothotpa;
        static System.Windows.Forms.ComboBox cbohotunitpa;
        static System.Windows.Forms.ComboBox cbohotoutganpa;
        static System.Windows.Forms.ComboBox cbohotinganpa;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbHotoutgan;
        private System.Windows.Forms.TextBox tbHotoutxiang;
        private System.Windows.Forms.TextBox tbHotingan;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox tbHothot;
        private System.Windows.Forms.ComboBox cbohotunit;
        private System.Windows.Forms.ComboBox cbohotoutgan;
        private System.Windows.Forms.ComboBox cbohotingan;

        #region 取得ComboBox相关属性的值


        /// <summary>
        /// The getters return the controls themselves, so callers can both read and change them.
        /// </summary>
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
        #endregion

        #region 取得TextBox相关属性的值
        public static TextBox gettbhothotpa()
        {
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
        #endregion

        /// <summary>
        /// The heat load in KW; a load in Kbtu/h is converted (10 Kbtu/h gives 2.93).
        /// </summary>
        public static double getHotLoad()
        {
            try
            {
                double hotLoad = System.Convert.ToDouble(tbhothotpa.Text.Trim());
                // Any unit text other than Init.CAP_KBTU is treated as KW.
                if (cbohotunitpa.Text.Equals(Init.CAP_KBTU))
                {
                    return hotLoad * 0.293;
                }
                return hotLoad;
            }
            catch (FormatException fe)
            {
                Console.WriteLine("Wrong number:{0}", fe.GetType().Name);
                MessageBox.Show("Please input correct number");
                // After the message, callers get 0, the same result as a typed zero.
                return 0;
            }
        }



        /// <summary>
        /// Loads captions like the other forms do, but from the "hot1" section and over the
        /// collection in hot1, so hot1 must be assigned before this runs.
        /// </summary>
        private void getxml(string name)
        {
            foreach (Control m in heatHot.hot1)
            {
                foreach (string key in XmlOperator.ReadXML(name, "hot1").Keys)
                {
                    if (key == m.Name)
                    {
                        m.Text = XmlOperator.ReadXML(name, "hot1")[m.Name];
                    }
                }
            }
        }
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public heatHot()
        {
            // Must come first, since the static fields and defaults below refer to the
            // designer-created controls.
            InitializeComponent();

            #region 获取textbox相关属性

            tbhotinganpa = this.tbHotingan;
            tbhotoutganpa = this.tbHotoutgan;
            tbhotoutxiangpa = this.tbHotoutxiang;
            tbhothotpa = this.tbHothot;

            #endregion

            #region 获取comboBox相关属性

            cbohotunitpa = this.cbohotunit;
            cbohotoutganpa = this.cbohotoutgan;
            cbohotinganpa = this.cbohotingan;

            #endregion

            // The load always starts at 10, whatever was entered before; this box has no
            // TextChanged handler, so nothing is stored for it.
            this.tbHothot.Text = "10";
            // Restored values pass through the TextChanged handlers wired in InitializeComponent,
            // which write them back to Base and warn while the form is built if a value is not a
            // plain number.
            this.tbHotingan.Text = Base.baseganqiuhot;
            this.tbHotoutxiang.Text = Base.basexiangduihot;
            this.tbHotoutgan.Text = Base.baseganqiuhotout;

            // Must come before getxml, which iterates hot1; for the first form built it would
            // otherwise still be null.
            hot1 = this.Controls;


            // Both languages load captions the same way; any other value keeps the designer
            // captions.
            switch (Init.selectlangle)
            {


                case "English":
                    getxml(Init.selectlangle);
                    break;
                case "Chinese":
                    getxml(Init.selectlangle);
                    break;
            }
            // Runs after getxml, so these unit texts override loaded captions; an unknown
            // Init.UNIT keeps "KW" and "℃".
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    this.cbohotunit.Text = "Kbtu/h";
                    this.cbohotoutgan.Text = "℉";
                    this.cbohotingan.Text = "℉";
                    break;
                case "Metric unit":
                    this.cbohotunit.Text = "KW";
                    this.cbohotoutgan.Text = "℃";
                    this.cbohotingan.Text = "℃";
                    break;
            }




        }

        #region 热Ok按钮单击事件

        //热计算的OK按钮单击事件，用于热计算配置参数

        private void button1_Click(object sender, EventArgs e)
        {
            // Only the text before the first space is checked, so " 10" counts as empty because
            // the split yields "" first.
            if (tbHothot.Text.Split(' ')[0].Trim() == "")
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
            else if ((tbHotingan.Text.Split('.')[0].Trim() == "") || (tbHotoutgan.Text.Split('.')[0].Trim() == "") || (tbHotoutxiang.Text.Trim() == ""))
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
                // The text before the first space is parsed in full, so "12.5" gives 12.5.
                double curHotHeatTotal;//获取热负荷
                if (!double.TryParse(tbHothot.Text.Split(' ')[0].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out curHotHeatTotal))
                {
                    // A load that does not parse stops here, before any mode flag changes.
                    MessageBox.Show(Init.xiaoshuouxzhengshu);
                    return;
                }
                // The flags are set before gethotjudge runs, so they stay set even when it rejects
                // the conditions and the inputs remain editable.
                heatHot.hotset = 1;
                heatRoom.roomset = 0;
                heatCold.coldset = 0;
                // Temperatures are checked and passed by their integer part only: "20.5" becomes
                // "20", and ".5" leaves an empty part that the earlier check reports as missing.
                // Humidity is passed whole.
                if (!heatWorkingparam.gethotjudge(tbHotingan.Text.Split('.')[0].Trim(), tbHotoutgan.Text.Split('.')[0].Trim(), tbHotoutxiang.Text.Trim(), curHotHeatTotal, cbohotunit.Text))
                {
                    return;
                }





                // Disabling the room and cold choices and every input keeps the accepted values
                // fixed until Cancel enables them again.
                heatAddindoor.getrbroomselect().Enabled = false;
                heatAddindoor.getrbcoldselect().Enabled = false;
                this.tbHothot.Enabled = false;
                this.tbHotingan.Enabled = false;
                this.tbHotoutgan.Enabled = false;
                this.tbHotoutxiang.Enabled = false;
                this.cbohotingan.Enabled = false;
                this.cbohotoutgan.Enabled = false;
                this.cbohotunit.Enabled = false;
                // Called only after a successful check, once the inputs are locked.
                heatpublicunit.getunit();
                switch (Init.selectlangle)
                {
                    case "English":
                        MessageBox.Show("After carefully check, make sure if you want to change please click cancel button");
                        break;
                    case "Chinese":
                        MessageBox.Show(Init.qingjiancha);
                        break;
                }
                // The recommendation control becomes usable only after a successful OK;
                // button2_Click turns it off again.
                heatsoftwarerecommend.getsofttuijianpa().Enabled = true;
            }

        }

        #endregion


        #region 取消按钮

        /// <summary>
        /// Public entry point so that other code can run the Cancel logic.
        /// </summary>
        public void getquxaio(object sender, EventArgs e)
        {
            button2_Click(sender, e);
        }
        /// <summary>
        /// Undoes the locking done by the OK button; the mode flags and the Base values are left
        /// unchanged.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            heatAddindoor.getrbroomselect().Enabled = true;
            heatAddindoor.getrbcoldselect().Enabled = true;
            this.tbHothot.Enabled = true;
            this.tbHotingan.Enabled = true;
            this.tbHotoutgan.Enabled = true;
            this.tbHotoutxiang.Enabled = true;
            this.cbohotingan.Enabled = true;
            this.cbohotoutgan.Enabled = true;
            this.cbohotunit.Enabled = true;
            heatsoftwarerecommend.getsofttuijianpa().Enabled = false;

        }


        #endregion

        #region 热输入的条件

        //点击热室外干球温度输入框
        private void tbHotoutgan_TextChanged(object sender, EventArgs e)
        {
            // Stored as typed, with no check; unlike the other two inputs, an empty box is stored
            // as "" rather than null. Its check lives in tbHotoutgan_Layout.
            string value = this.tbHotoutgan.Text.Trim();
            Base.baseganqiuhotout = value;
        }

        //点击热室外相对湿度输入框
        private void tbHotoutxiang_TextChanged(object sender, EventArgs e)
        {
            // Accepts only digits and dots: "-5" or "5%" marks the text as not a number, and
            // "1.2.3" fails on its two dots. Char.IsDigit also accepts non-ASCII Unicode digits.
            int decimalPoint = 0;
            bool isNumber = true;
            string value = this.tbHotoutxiang.Text.Trim();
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
            // The message only warns; the value is stored in Base either way.
            if (!isNumber || decimalPoint > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
            // An empty box is stored as null, not "".
            if (string.IsNullOrEmpty(value))
            {
                value = null;
            }
            Base.basexiangduihot = value;
        }

        //点击热室内干球温度输入框
        private void tbHotingan_TextChanged(object sender, EventArgs e)
        {
            // Uses the same check as the humidity box, so a negative indoor temperature such as
            // "-2" raises the warning.
            int decimalPoint = 0;
            bool isNumber = true;
            string value = this.tbHotingan.Text.Trim();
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
            if (string.IsNullOrEmpty(value))
            {
                value = null;
            }
            Base.baseganqiuhot = value;
        }

        //热室外干球温度输入框进行数据有效性验证
        private void tbHotoutgan_Layout(object sender, LayoutEventArgs e)
        {
            // The pattern allows an optional sign, digits and at most one dot, so "-3.5" and ""
            // pass while "3..5" fails; ECMAScript makes \d match ASCII digits only. The check runs
            // on Layout events, not on every keystroke.
            if (!System.Text.RegularExpressions.Regex.IsMatch(tbHotoutgan.Text, "^[+-]?\\d*[.]?\\d*$", System.Text.RegularExpressions.RegexOptions.ECMAScript))
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
        }
        #endregion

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
            this.label4.Location = new System.Drawing.Point(12, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "室外";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(66, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "干球温度";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(66, 106);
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
            this.label5.Location = new System.Drawing.Point(66, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "干球温度";
            // 
            // tbHotoutgan
            // 
            this.tbHotoutgan.Location = new System.Drawing.Point(179, 52);
            this.tbHotoutgan.Name = "tbHotoutgan";
            this.tbHotoutgan.Size = new System.Drawing.Size(100, 21);
            this.tbHotoutgan.TabIndex = 5;
            this.tbHotoutgan.TextChanged += new System.EventHandler(this.tbHotoutgan_TextChanged);
            this.tbHotoutgan.Layout += new System.Windows.Forms.LayoutEventHandler(this.tbHotoutgan_Layout);
            // 
            // tbHotoutxiang
            // 
            this.tbHotoutxiang.Location = new System.Drawing.Point(179, 103);
            this.tbHotoutxiang.Name = "tbHotoutxiang";
            this.tbHotoutxiang.Size = new System.Drawing.Size(100, 21);
            this.tbHotoutxiang.TabIndex = 6;
            this.tbHotoutxiang.TextChanged += new System.EventHandler(this.tbHotoutxiang_TextChanged);
            // 
            // tbHotingan
            // 
            this.tbHotingan.Location = new System.Drawing.Point(179, 133);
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
            this.tbHothot.Location = new System.Drawing.Point(179, 18);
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
            // heatHot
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
            this.Name = "heatHot";
            this.Text = "Hot";
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}
