/*
 * A borderless WinForms form that collects a heating load with its unit, the outdoor dry-bulb
 * temperature and relative humidity, and the indoor dry-bulb temperature. The constructor copies
 * its controls into static fields, so the static getters and getHotLoad let other classes read
 * them, and it seeds the boxes from Base fields that the TextChanged handlers keep updated, so a
 * new instance starts from the last typed values. OK validates the inputs and hands them to
 * Workingparam.gethotjudge; on success it locks the inputs and enables the recommendation control,
 * and Cancel undoes that.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using fennoVex;
using System.Text.RegularExpressions;

namespace fennoVex
{
    public partial class Hot : Form
    {
        /// <summary>
        /// Holds the control collection of the most recently constructed instance; getxml iterates
        /// it, so it must be assigned before getxml runs.
        /// </summary>
        public static Control.ControlCollection hot1;
        public Hot()
        {
          

            InitializeComponent();
            // Each new instance overwrites these static references, so the static getters always
            // return the controls of the last form created.
            tbhotinganpa = tbHotingan;
            tbhotoutganpa = tbHotoutgan;
            tbhotoutxiangpa = tbHotoutxiang;
            tbhothotpa = tbHothot;
            cbohotunitpa = cbohotunit;
            cbohotoutganpa = cbohotoutgan;
            cbohotinganpa = cbohotingan;
            // Setting Text fires the TextChanged handlers, which write the trimmed text back to
            // Base and can already show a message box if the stored text is not numeric.
            tbHothot.Text = "10";
            tbHotingan.Text = Base.baseganqiuhot;
            tbHotoutxiang.Text = Base.basexiangduihot;
            tbHotoutgan.Text = Base.baseganqiuhotout;
            hot1 = this.Controls;

            // Any other language value keeps the designer texts.
            switch (Init.selectlangle)
            {
                case "English":
                    getxml(Init.selectlangle);
                    break;
                case "Chinese":
                    getxml(Init.selectlangle);
                    break;
            }

            // Any other unit value keeps the designer defaults of KW and ℃.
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
        /// <summary>
        /// 获取XML
        /// </summary>
        private void getxml(string name)
        {
            // Only the form's top-level controls are visited; a control takes the text stored
            // under its own Name in the "hot1" section, and ReadXML is called again for each
            // control and each match.
            foreach (Control con in hot1)
            {
                foreach (string key in XmlOperator.ReadXML(name, "hot1").Keys)
                {
                    if (key == con.Name)
                    {
                        con.Text = XmlOperator.ReadXML(name, "hot1")[con.Name];
                    }
                }
            }
        }
        /// <summary>
        /// 获取热负荷
        /// </summary>
        public static double getHotLoad()
        {
            double HotLoad = 0;
            try
            {
                // Requires a Hot instance to have been constructed. When the unit box equals
                // Init.CAP_KBTU, the value is scaled by 0.293, so 10 gives 2.93; otherwise it is
                // returned unchanged. Only FormatException is caught here: non-numeric text shows
                // a message and yields 0.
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
        /// <summary>
        /// 获取室内
        /// </summary>
        public static ComboBox getcbohotinganpa()
        {
            return cbohotinganpa;
        }
        /// <summary>
        /// 获取室外
        /// </summary>
        public static ComboBox getcbohotoutganpa()
        {
            return cbohotoutganpa;
        }
        public static ComboBox getcbohotunitpa()
        {
            return cbohotunitpa;
        }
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
        private void button1_Click(object sender, EventArgs e)
        {
            // The load counts as missing when the text before the first space is empty after
            // trimming.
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
                return;
            }
            else if (tbHotingan.Text.Split('.')[0].Trim() == "" || tbHotoutgan.Text.Split('.')[0].Trim() == "" || tbHotoutxiang.Text.Trim() == "")
            {
                // Temperatures count as missing when the part before the first '.' is empty, so
                // ".5" is treated as missing; this branch only shows a message and locks nothing.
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

                // The whole load is parsed; the temperatures passed below keep only the part
                // before the first '.'.
                double capacity;
                if (!double.TryParse(tbHothot.Text.Trim(), out capacity))
                {
                    MessageBox.Show(Init.xiaoshuouxzhengshu);
                    return;
                }
                // Marks heating as the active load mode and clears the room and cold flags; this
                // happens before gethotjudge, so the flags stay set even when it returns false.
                hotset = 1;
                Room.roomset = 0;
                Cold.coldset = 0;
                // Temperatures are passed as the part before the first '.', so "21.7" becomes
                // "21"; the humidity is passed whole after trimming, along with the parsed load
                // and the unit text.
                if (Workingparam.gethotjudge(tbHotingan.Text.Split('.')[0].Trim(), tbHotoutgan.Text.Split('.')[0].Trim(), tbHotoutxiang.Text.Trim(), capacity, cbohotunit.Text))
                {
                    Addindoor.getrbroomselect().Enabled = false;
                    Addindoor.getrbcoldselect().Enabled = false;
                    tbHothot.Enabled = false;
                    tbHotingan.Enabled = false;
                    tbHotoutgan.Enabled = false;
                    tbHotoutxiang.Enabled = false;
                    cbohotingan.Enabled = false;
                    cbohotoutgan.Enabled = false;
                    cbohotunit.Enabled = false;
                    publicunit.getunit();

                    switch (Init.selectlangle)
                    {
                        case "English":
                            MessageBox.Show("After carefully check, make sure if you want to change please click cancel button");
                            break;
                        case "Chinese":
                            MessageBox.Show(Init.qingjiancha);
                            break;
                    }
                    // Enabled only after a successful check; button2_Click disables it again.
                    softwarerecommend.getsofttuijian().Enabled = true;
                }
            }
        }
        /// <summary>
        /// Public entry point that lets other code trigger the same reset as the Cancel button.
        /// </summary>
        public void getquxaio(object sender,EventArgs e)
        {
            button2_Click(sender, e);
        }
        private void button2_Click(object sender, EventArgs e)
        {
            // Re-enables everything that a successful OK disabled, but does not reset hotset.
            Addindoor.getrbroomselect().Enabled = true;
            Addindoor.getrbcoldselect().Enabled = true;
            tbHothot.Enabled = true;
            tbHotingan.Enabled = true;
            tbHotoutgan.Enabled = true;
            tbHotoutxiang.Enabled = true;
            cbohotingan.Enabled = true;
            cbohotoutgan.Enabled = true;
            cbohotunit.Enabled = true;
            softwarerecommend.getsofttuijian().Enabled = false;
        }
        public static int hotset = 0;
        private static TextBox tbhotinganpa;
        private static TextBox tbhotoutganpa;
        private static TextBox tbhotoutxiangpa;
        private static TextBox tbhothotpa;
        private static ComboBox cbohotunitpa;
        private static ComboBox cbohotoutganpa;
        private static ComboBox cbohotinganpa;

        private void tbHotoutgan_TextChanged(object sender, EventArgs e)
        {
            // Unlike the other two boxes, an empty value is stored as an empty string rather than
            // null, and the numeric check for this box runs on Leave instead of on every change.
            string name = tbHotoutgan.Text.Trim();
            Base.baseganqiuhotout = name;


        }

        private void tbHotoutxiang_TextChanged(object sender, EventArgs e)
        {
            // Accepts only digits with at most one '.', so "12.5.1" and "-5" both trigger the
            // message. The text is stored in Base even when invalid, and an empty value is stored
            // as null.
            int decimalPoint = 0;
            bool isNumber = true;
            string name = tbHotoutxiang.Text.Trim();
            char[] charValue = name.ToArray();
            for (int i = 0; i < charValue.Length; i++)
            {
                if (!Char.IsDigit(charValue[i]))
                {
                    if (charValue[i].Equals('.'))
                        decimalPoint++;
                    else
                        isNumber = false;
                }
            }
            if (!isNumber || decimalPoint > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
            if (string.IsNullOrEmpty(name))
            {
                name = null;
            }
            Base.basexiangduihot = name;
        }

        private void tbHotingan_TextChanged(object sender, EventArgs e)
        {
            // Same digit-and-single-point check as the humidity box, storing the result in
            // Base.baseganqiuhot.
            int decimalPoint = 0;
            bool isNumber = true;
            string name = tbHotingan.Text.Trim();
            char[] charValue = name.ToArray();
            for (int i = 0; i < charValue.Length; i++)
            {
                if (!Char.IsDigit(charValue[i]))
                {
                    if (charValue[i].Equals('.'))
                        decimalPoint++;
                    else
                        isNumber = false;
                }
            }
            if (!isNumber || decimalPoint > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
            if (string.IsNullOrEmpty(name))
            {
                name = null;
            }
            Base.baseganqiuhot = name;
        }

        private void tbHotoutgan_Leave(object sender, EventArgs e)
        {
            // The pattern allows an optional sign, digits and at most one '.', so an empty box,
            // "-" or "." also pass; ECMAScript mode limits \d to ASCII digits. A mismatch only
            // shows a message and does not keep focus in the box.
            if (!Regex.IsMatch(tbHotoutgan.Text, @"^[+-]?\d*[.]?\d*$", RegexOptions.ECMAScript))
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
        }
    }
}
