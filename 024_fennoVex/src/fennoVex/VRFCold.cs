/*
 * Takes a cooling load and the indoor and outdoor design conditions and checks them. When
 * VRFWorkingparam.getjudge accepts them, it locks the inputs and enables the software
 * recommendation. Each text box writes its trimmed text back to Base on every change, and the
 * constructor reads those Base values in again, so entries outlive the form. The controls of the
 * latest instance are also kept in static fields, which the static getters and getColdLoad read,
 * so a VRFCold must have been built before those are called. Cancel unlocks the inputs and
 * disables the recommendation again.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace fennoVex
{
    public partial class VRFCold : Form
    {

        /// <summary>
        /// Set to 1 on OK once the inputs pass the empty and number checks, while VRFRoom.roomset
        /// and VRFHot.hotset go to 0; this marks cooling load as the chosen mode.
        /// </summary>
        public static int coldset = 0;
        private static ComboBox cbocoldinganunitpa;
        private static TextBox tbcoldinganpa;
        private static TextBox tbcoldinxiangpa;
        private static TextBox tbcoldoutganpa;
        private static TextBox tbcoldcoldpa;
        private static ComboBox cbocoldunitpa;
        private  static ComboBox cbocoldoutganunitpa;
        /// <summary>
        /// Set in the constructor before getxml runs, because getxml walks this collection.
        /// </summary>
        public static Control.ControlCollection cold1;//上下文

        /// <summary>
        /// 获取XML文件信息并完成翻译
        /// </summary>
        /// <param name="name"></param>
        private void getxml(String name)
        {
            // Only controls whose Name is a key in the language's cold1 section get new text; the
            // rest keep their designer text.
            foreach (Control c in cold1)
            {
                foreach (String key in XmlOperator.ReadXML(name, "cold1").Keys)
                {

                    if (key == c.Name)
                    {
                        c.Text = XmlOperator.ReadXML(name, "cold1")[c.Name];
                    }
                }

            }

        }
        public VRFCold()
        {
            InitializeComponent();
            // These assignments fire the TextChanged handlers wired in InitializeComponent. A Base
            // value holding anything other than digits and one dot therefore shows the number
            // message while the form opens. Each temperature and humidity handler also writes its
            // value back to Base.
            tbColdcold.Text = "10";
            tbColdingan.Text = Base.baseganqiucoldorroomin;
            tbColdinxiang.Text = Base.basexiangduicoldorroom;
            tbColdoutgan.Text = Base.baseganqiucoldorroomout;
            // These static fields give the static getters access to the controls of the most
            // recently built VRFCold. Each new instance replaces them.
            tbcoldinganpa = tbColdingan;
            tbcoldinxiangpa = tbColdinxiang;
            tbcoldoutganpa = tbColdoutgan;
            tbcoldcoldpa = tbColdcold;
            cbocoldunitpa = cbocoldunit;
            cbocoldinganunitpa = cbocoldinganunit;
            cbocoldoutganunitpa = cbocoldoutganunit;
            cold1 = this.Controls;
            // Any other language value skips getxml and keeps the designer's Chinese texts.
            switch (Init.selectlangle)
            {
                case "English": getxml(Init.selectlangle); break;
                case "Chinese": getxml(Init.selectlangle); break;
            }
            // Any other unit value keeps the designer defaults of KW and ℃.
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    cbocoldunit.Text = "Kbtu/h";
                    cbocoldinganunit.Text = "℉";
                    cbocoldoutganunit.Text = "℉";
                    break;
                case "Metric unit":
                    cbocoldunit.Text = "KW";
                    cbocoldinganunit.Text = "℃";
                    cbocoldoutganunit.Text = "℃";
                    break;
            }
        }

        /// <summary>
        /// 获取制冷量
        /// </summary>
        /// <returns></returns>
        public static double getColdLoad()
        {
            double cooling = 0; //冷负荷
            try
            {

                // Empty or non-numeric text throws FormatException, which is caught here: a
                // message is shown and 0 is returned.
                cooling = Convert.ToDouble(tbcoldcoldpa.Text.Trim());
                if (cbocoldunitpa.Text.Equals(Init.CAP_KBTU))
                {
                    // Converts when the unit box shows Init.CAP_KBTU; for example, 10 becomes 10 ×
                    // 0.293 = 2.93. Any other unit text returns the number as entered.
                    return (double)(cooling * 0.293);
                }
                return cooling;
            }
            catch (FormatException ex)
            {
                Console.WriteLine("Wrong number:{0}", ex.GetType().Name);
                MessageBox.Show("Please input correct number");
                return 0;
            }
        }
        public static ComboBox getcbocoldoutganunitpa()
        {
            return cbocoldoutganunitpa;
        }

        public static ComboBox getcbocoldinganunitpa()
        {
            return cbocoldinganunitpa;
        }
        public static ComboBox getcbocoldunitpa()
        {
            return cbocoldunitpa;
        }
        public static TextBox gettbcoldinganpa()
        {
            return tbcoldinganpa;
        }
        public static TextBox gettbcoldinxiangpa()
        {
            return tbcoldinxiangpa;
        }
        public static TextBox gettbcoldoutganpa()
        {
            return tbcoldoutganpa;
        }
        public static TextBox gettbcoldcoldpa()
        {
            return tbcoldcoldpa;
        }
        //提交冷负荷
        private void button1_Click(object sender, EventArgs e)
        {
            // Only the part before the first '.' is tested, so ".5" counts as empty. Relative
            // humidity is later checked whole, while the two temperatures are checked only up to
            // the first '.'.
            if (tbColdcold.Text.Split('.')[0].Trim() == "")
            {
                switch (Init.selectlangle)
                {
                    case "English": MessageBox.Show("Please enter the cooling load"); break;
                    case "Chinese": MessageBox.Show("请输入冷负荷"); break;
                }
            }
            else if (tbColdingan.Text.Split('.')[0].Trim() == "" || tbColdinxiang.Text.Trim() == "" || tbColdoutgan.Text.Split('.')[0].Trim() == "")
            {
                switch (Init.selectlangle)
                {
                    case "English": MessageBox.Show("Please enter the condition"); break;
                    case "Chinese": MessageBox.Show(Init.gongkuang); break;
                }
            }
            else
            {
                double coldtemp;
                // Only the integer part is parsed, so "12.7" gives coldtemp 12. Text such as "1a"
                // fails to parse and stops the method here.
                if (!double.TryParse(tbColdcold.Text.Split('.')[0].Trim(), out coldtemp))
                {
                    MessageBox.Show(Init.xiaoshuouxzhengshu);
                    return;
                }
                // The mode flags are set before getjudge runs, so they keep these values even when
                // getjudge returns false.
                VRFCold.coldset = 1;
                VRFRoom.roomset = 0;
                VRFHot.hotset = 0;
                // getjudge receives the temperatures cut at the first '.' (for example, "26.5" as
                // "26"), the humidity text unchanged, the whole-number load and the load's unit
                // text.
                if (VRFWorkingparam.getjudge(tbColdingan.Text.Split('.')[0].Trim(), tbColdinxiang.Text.Trim(), tbColdoutgan.Text.Split('.')[0].Trim(), coldtemp, cbocoldunit.Text))
                {
                    VRFRoom.roomset = 0;
                    VRFHot.hotset = 0;
                    // Locking the inputs and the other two mode choices keeps the accepted values
                    // fixed; button2_Click undoes this.
                    VRFAddindoor.getrbhotselect().Enabled = false;//选中后 其他不可选
                    VRFAddindoor.getrbroomselect().Enabled = false;
                    tbColdcold.Enabled = false;
                    tbColdingan.Enabled = false;
                    tbColdinxiang.Enabled = false;
                    tbColdoutgan.Enabled = false;
                    cbocoldinganunit.Enabled = false;
                    cbocoldoutganunit.Enabled = false;
                    cbocoldunit.Enabled = false;
                    switch (Init.selectlangle)
                    {
                        case "English": MessageBox.Show("After carefully check, make sure if you want to change please click cancel button"); break;
                        case "Chinese": MessageBox.Show(Init.qingjiancha); break;
                    }
                    VRFpublicunit.getunit();//获取当前单位
                    VRFsoftwarerecommend.getsofttuijianpa().Enabled = true;
                }
            }
        }
        //获取取消的方法
        public void getquxiaocold(object sender, EventArgs e)
        {
            // Public so that code outside this form can run the same unlock as the Cancel button.
            button2_Click(sender, e);//实现取消功能
        }
        /// <summary>
        /// 取消冷负荷
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Undoes every lock set by a successful OK; coldset is left as it is.
            VRFAddindoor.getrbhotselect().Enabled = true;
            VRFAddindoor.getrbroomselect().Enabled = true;
            tbColdcold.Enabled = true;
            tbColdingan.Enabled = true;
            tbColdinxiang.Enabled = true;
            tbColdoutgan.Enabled = true;
            cbocoldinganunit.Enabled = true;
            cbocoldoutganunit.Enabled = true;
            cbocoldunit.Enabled = true;
            VRFsoftwarerecommend.getsofttuijianpa().Enabled = false;
        }

        /// <summary>
        /// 冷干球温度的文本框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbColdingan_TextChanged(object sender, EventArgs e)
        {
            // Accepts digits and at most one '.': "26.5" passes, while "2.6.5" or "-5" shows the
            // message. The text is stored in Base either way.
            int count = 0;
            bool flag = true;
            string str = tbColdingan.Text.Trim();
            foreach (char c in str.ToArray<char>())
            {
                if (!Char.IsDigit(c))
                {
                    if (c.Equals('.'))//判断如果是小数
                    {
                        count++;
                    }
                    else
                    {
                        flag = false;

                    }
                }
            }
            if (!flag || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
            if (string.IsNullOrEmpty(str))
            {
                // Empty text is stored in Base as null rather than as an empty string.
                str = null;
            }
            Base.baseganqiucoldorroomin = str; 


        }
        /// <summary>
        /// 冷相对湿度的文本框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbColdinxiang_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            bool flag = true;
            string str = tbColdinxiang.Text.Trim();
            foreach (char c in str.ToArray<char>())
            {
                if (!Char.IsDigit(c))
                {
                    if (c.Equals('.'))//判断如果是小数
                    {
                        count++;
                    }
                    else
                    {
                        flag = false;

                    }
                }
            }
            if (!flag || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);

            }
            if (string.IsNullOrEmpty(str))
            {
                str = null;
            }
            // Same check as tbColdingan_TextChanged; the humidity goes to
            // Base.basexiangduicoldorroom.
            Base.basexiangduicoldorroom = str;

        }
        /// <summary>
        /// 室外干球温度的文本框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbColdoutgan_TextChanged(object sender, EventArgs e)
        {
            int count = 0;
            bool flag = true;
            string str = tbColdoutgan.Text.Trim();
            foreach (char c in str.ToArray<char>())
            {
                if (!Char.IsDigit(c))
                {
                    if (c.Equals('.'))//判断如果是小数
                    {
                        count++;
                    }
                    else
                    {
                        flag = false;

                    }
                }
            }
            if (!flag || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
            if (string.IsNullOrEmpty(str))
            {
                str = null;
            }
            // Same check as the indoor temperature; the text goes to Base.baseganqiucoldorroomout.
            Base.baseganqiucoldorroomout = str;

        }

        /// <summary>
        /// 冷量文本框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbColdcold_TextChanged(object sender, EventArgs e)
        {
            // Same check as the other boxes, but the load is not stored in Base, so the
            // constructor always starts it at 10.
            int count = 0;
            bool flag = true;
            string str = tbColdcold.Text.Trim();
            foreach (char c in str.ToArray<char>())
            {
                if (!Char.IsDigit(c))
                {
                    if (c.Equals('.'))//判断如果是小数
                    {
                        count++;
                    }
                    else
                    {
                        flag = false;

                    }
                }
            }
            if (!flag || count > 1)
            {
                MessageBox.Show(Init.xiaoshuouxzhengshu);
            }
        }

    }
}
