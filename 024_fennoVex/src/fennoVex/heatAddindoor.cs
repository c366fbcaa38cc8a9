/*
 * Builds the dialog for adding an indoor unit: the top panel picks how the load is given (room
 * type, cooling load or heating load), and each choice embeds its own input form in the middle
 * panel. The bottom panel embeds either the recommendation form or a manual-selection form. The
 * constructor copies the name box and the three load-mode radio buttons into static fields, so
 * other code can read the current choice through the static getters and getAllocatedLoadByType.
 * The Add button checks the name, saves the unit through heatIndoorUnit, then clears all three
 * input forms.
 */
using System;
using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// 室内机添加 
    /// </summary>
    public partial class heatAddindoor : Form
    {
        public heatAddindoor()//选型界面
        {
            InitializeComponent();

            // The default name is "IDU" followed by heatIndoorUnit.a; with a = 3 the box shows
            // "IDU3". It is set again the same way after each successful add.
            tbroom.Text = "IDU" + heatIndoorUnit.a;
            // Room-type input is shown first because rbroom is checked in the designer. The room
            // field is already built, since field initializers run before the constructor body.
            panel2.Controls.Clear();    //室内机生成模块
            room.TopLevel = false;
            room.Dock = DockStyle.Fill;
            panel2.Controls.Add(room);
            room.Show();
            // soft is static, so each new dialog replaces the instance used by
            // radioButton4_CheckedChanged.
            soft = new heatsoftwarerecommend();    //软件推荐模块  
            panel3.Controls.Clear();
            soft.TopLevel = false;
            soft.Dock = DockStyle.Fill;
            panel3.Controls.Add(soft);
            soft.Show();
            // Mono's ShowDialog disables every form shown before it, these two as well: enable them
            // again once the dialog is up.
            Load += delegate { room.Enabled = true; soft.Enabled = true; };
            // Each new dialog overwrites these static copies, so the getters always refer to the
            // most recently built dialog.
            rbcoldselect = rbcold;
            rbhotselect = rbhot;
            rbroomselect = rbroom;
            tbroompa = tbroom;
            // Only "English" and "Chinese" load captions from XML; any other value keeps the
            // designer text.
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


        private static heatsoftwarerecommend soft;//定义软件推荐
        private static TextBox tbroompa;//房间名称
        private static RadioButton rbroomselect;//房间类型
        private static RadioButton rbcoldselect;//冷负荷
        private static RadioButton rbhotselect;//热负荷
        /// <summary>
        /// 返回名称
        /// </summary>
        /// <returns></returns>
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
        /// 获取分配冷量
        /// </summary>
        /// <returns></returns>
        public static double getAllocatedLoadByType()
        {
            // The fields read here are set only in the constructor, so a heatAddindoor must be
            // built before this is called. If no mode is checked, load stays 0.
            double load = 0;
            if (rbroomselect.Checked == true)
            {
                load = heatRoom.gettbroompa();
            }
            else if (rbcoldselect.Checked == true)
            {

                load = heatCold.getColdLoad();
            }
            else if (rbhotselect.Checked == true)
            {

                load = heatHot.getHotLoad();
            }
            if (load != 0)
            {
                // Example: a room load of 17.06 becomes Math.Round(17.06 / 3.412, 3) = 5. A zero
                // load skips the division and is returned as 0.
                load = Math.Round(load / 3.412, 3);
            }

            return load;
        }

        public static string getCoolingOrHeatSelection()
        {
            // Room-type and cooling-load modes both count as "Cooling". Any other state, including
            // no mode checked, returns "Heating".
            if (rbroomselect.Checked == true || rbcoldselect.Checked == true)
            {
                return "Cooling";
            }
            else
            {

                return "Heating";
            }
        }

        #region 室内机生成模块
        /// <summary>
        /// Each form is created once per dialog and reused when the mode changes, so values typed
        /// in one mode are kept after switching away and back.
        /// </summary>
        private heatHot hot = new heatHot();//定义热负荷
        private heatCold clod = new heatCold();//定义冷负荷
        private heatRoom room = new heatRoom();//定义名称

        /// <summary>
        /// 根据房间选择类型来添加类-RADIOBUTON
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being unchecked as well as the one being
            // checked, so this test acts only on the newly selected mode. The cold and hot
            // handlers use the same test.
            if (rbroom.Checked == true)
            {
                panel2.Controls.Clear();
                room.TopLevel = false;
                room.Dock = DockStyle.Fill;
                panel2.Controls.Add(room);
                room.Show();
            }
        }//根据房间选择类型来添加类

        /// <summary>
        /// 软件推荐添加类-RMDIOBUTTON
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            if (rbsoft.Checked == true)
            {
                panel3.Controls.Clear();
                soft.TopLevel = false;
                soft.Dock = DockStyle.Fill;
                panel3.Controls.Add(soft);
                // The working parameters come from the first mode whose set flag is 1, tested in
                // the order hot, room, cold. Hot and cold parse the load text with double.Parse,
                // which throws FormatException if the text is not a number.
                if (heatHot.hotset == 1)
                {
                    heatWorkingparam.gethotjudge(heatHot.gettbhotinganpa().Text, heatHot.gettbhotoutganpa().Text, heatHot.gettbhotoutxiangpa().Text, double.Parse(heatHot.gettbhothotpa().Text), heatHot.getcbohotunitpa().Text);
                }//热负荷软件推荐里面的工作参数
                else if (heatRoom.roomset == 1)//房间类型软件推荐里面的工作参数
                {
                    // Room mode takes its load as a double straight from heatRoom and always
                    // passes the unit "KW".
                    heatWorkingparam.getjudge(heatRoom.gettbroominganpa().Text,
                        heatRoom.gettbroominxiangpa().Text, heatRoom.gettbroomoutganpa().Text, heatRoom.gettbroompa(), "KW");//房间类型软件推荐里面的工作参数
                }
                else if (heatCold.coldset == 1) { 
                    heatWorkingparam.getjudge(heatCold.gettbcoldinganpa().Text,
                        heatCold.gettbcoldinxiangpa().Text, heatCold.gettbcoldoutganpa().Text, double.Parse(heatCold.gettbcoldcoldpa().Text), heatCold.getcbocoldunitpa().Text);
                }//冷负荷软件推荐中的工作参数
                soft.Show();
            }
        }

        /// <summary>
        /// 冷负荷单选框-RADIOBUTTON
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbcold_CheckedChanged(object sender, EventArgs e)

        {
            if (rbcold.Checked == true)
            {
                panel2.Controls.Clear();
                clod.TopLevel = false;
                clod.Dock = DockStyle.Fill;
                panel2.Controls.Add(clod);
                clod.Show();
            }
        }
        /// <summary>
        /// 热负荷单选框-RADIOBUTTON
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbhot_CheckedChanged(object sender, EventArgs e)
        {
            if (rbhot.Checked == true)
            {
                panel2.Controls.Clear();
                hot.TopLevel = false;
                hot.Dock = DockStyle.Fill;
                panel2.Controls.Add(hot);
                hot.Show();
            }
        }
        #endregion
        /// <summary>
        /// 手动选择类-RADIOBUTTON
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbhand_CheckedChanged(object sender, EventArgs e)
        {
            if (rbhand.Checked == true)
            {
                // A new heatHand is built on every switch, so manual choices are not kept, unlike
                // soft, which is reused.
                heatHand hand = new heatHand();
                panel3.Controls.Clear();
                hand.TopLevel = false;
                hand.Dock = DockStyle.Fill;
                panel3.Controls.Add(hand);
                hand.Show();
            }
        }


        /// <summary>
        /// 关闭按钮关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 检查房间名是否合法。除去空格；如果包含'-'，弹出对话框返回false，否则返回true
        /// </summary>
        /// <param name="tb"></param>
        /// <returns></returns>
        private bool checkIfTextBoxValid(System.Windows.Forms.TextBox tb)       //不能有空格
        {
            bool valid = true;
            // Spaces are removed from the text box itself. The hyphen check below runs whether or
            // not spaces were found. For example, "Room 1-A" becomes "Room1-A" and is then
            // rejected.
            if (tb.Text.Contains(" "))
                tb.Text = tb.Text.Replace(" ", "");
            {
                if (tb.Text.Contains("-"))
                {
                    // For a language other than English or Chinese, no message is shown, but the
                    // name is still rejected.
                    switch (Init.selectlangle)
                    {
                        case "English":
                            System.Windows.Forms.MessageBox.Show("Room name cannot contain'-'!");
                            break;
                        case "Chinese":
                            System.Windows.Forms.MessageBox.Show("房间名不能包含'-'！");
                            break;
                    }
                    valid = false;
                }
            }
            return valid;
        }
        
        /// <summary>
        /// 保存信息并添加室内机事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            if (checkIfTextBoxValid (tbroom))       //检查是否有空格和'-'
            {
                // addIN is expected to leave the new unit's data in heatIndoorUnit.ds. A null ds
                // means nothing is stored or announced.
                heatIndoorUnit.addIN();//保存信息并添加室内机事件
                if (heatIndoorUnit.ds != null)
                {
                    // The box is refilled from heatIndoorUnit.a as it stands after addIN, so the
                    // next unit gets a fresh default name.
                    tbroom.Text = "IDU" + heatIndoorUnit.a;//添加房间名称
                    heat.dsarray.Add(heatIndoorUnit.ds);
                    switch (Init.selectlangle)
                    {
                        case "English":
                            System.Windows.Forms.MessageBox.Show("Successful!");
                            break;
                        case "Chinese":
                            System.Windows.Forms.MessageBox.Show("添加成功");
                            break;
                    }
                }

                // The three input forms are cleared after every valid attempt, even when ds was
                // null.
                hot.getquxaio(sender, e);//清空室内机模块添加数据
                clod.getquxiaocold(sender, e);//清空室内机模块添加数据
                room.getquxiaoroom(sender, e);//清空室内机模块添加数据
            }
            
}

        /// <summary>
        /// 设置内置型号
        /// </summary>
        /// <param name="name"></param>
        private void getxml(string name)
        {
            #region 添加界面根据XML文件设置内置型号
            /*获取窗体EMBEDED里面的控件-------------*/
            foreach (Control control in this.panel1.Controls)
            {
                // Controls inside panel1, the three load-mode radio buttons, are translated here
                // because this.Controls lists only top-level controls. ReadXML is called again for
                // each control and each match.
                foreach (string key in XmlOperator.ReadXML(name, "addindoor").Keys)
                {
                    if (key == control.Name)
                        control.Text = XmlOperator.ReadXML(name, "addindoor")[control.Name];
                }
            }/*获取窗体EMBEDED里面的控件-------------*/
            /*获取窗体里面的控件-------------*/
            foreach (Control control in this.Controls)
            {
                // Only top-level controls are translated here. Controls of the forms embedded in
                // panel2 and panel3 are not changed, and controls with no matching key keep their
                // designer text.
                foreach (string key in XmlOperator.ReadXML(name, "addindoor").Keys)
                {
                    if (key == control.Name)
                        control.Text = XmlOperator.ReadXML(name, "addindoor")[control.Name];
                }
            }/*获取窗体里面的控件-------------*/
            #endregion
        }
    }
}
