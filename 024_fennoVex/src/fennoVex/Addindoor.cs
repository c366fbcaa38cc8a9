/*
 * Collects a name, a load source and a model-selection mode for a new indoor unit, then adds it.
 * Room, Cold or Hot is embedded in panel2 and softwarerecommend or Hand in panel3, swapped by the
 * radio-button handlers. The constructor copies the name box and the three load radio buttons into
 * static fields, so the static getters read whichever Addindoor was constructed last and fail with
 * a null reference before any exists. The add button checks the name, calls IndoorUnit.addIN and
 * appends the resulting IndoorUnit.ds to mainHome.dsarray.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace fennoVex
{
    public partial class Addindoor : Form
    {
        /// <summary>
        /// Static and shared by all instances; each constructor replaces it.
        /// </summary>
        private static softwarerecommend soft;
        private static TextBox tbroompa;
        private static RadioButton rbroomselect;
        private static RadioButton rbcoldselect;
        private static RadioButton rbhotselect;
        public Addindoor()
        {
            InitializeComponent();
          
            // Only "English" and "Chinese" load translated text; any other value keeps the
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
            // The default name appends IndoorUnit.a, so a value of 3 gives "IDU3".
            tbroom.Text = "IDU" + IndoorUnit.a;
            // The designer sets rbroom.Checked before hooking CheckedChanged, so
            // radioButton1_CheckedChanged never runs at startup and room must be embedded here.
            panel2.Controls.Clear();
            room.TopLevel = false;
            room.Dock = DockStyle.Fill;
            panel2.Controls.Add(room);
            room.Show();
            // rbsoft is likewise checked before its handler is attached, so soft is embedded
            // directly as well.
            soft = new softwarerecommend();
            panel3.Controls.Clear();
            soft.TopLevel = false;
            soft.Dock = DockStyle.Fill;
            panel3.Controls.Add(soft);
            soft.Show();
            // Mono's ShowDialog disables every form shown before it, these two as well: enable them
            // again once the dialog is up.
            Load += delegate { room.Enabled = true; soft.Enabled = true; };
            // These copies are what the static getters below read.
            rbcoldselect = rbcold;
            rbhotselect = rbhot;
            rbroomselect = rbroom;
            tbroompa = tbroom;
        }
      
        public static TextBox gettbroompa()
        {
            return tbroompa;
        }
        public static RadioButton getrbroomselect()
        { return rbroomselect; }
        public static RadioButton getrbcoldselect()
        { return rbcoldselect; }
        public static RadioButton getrbhotselect()
        { return rbhotselect; }
        /// <summary>
        /// Field initializers run before the constructor body, so room already exists when the
        /// constructor embeds it.
        /// </summary>
        private Hot hot=new Hot ();
        private Cold clod=new Cold ();
        private Room room =new Room ();
        /// <summary>
        /// Sets Text on each control in panel1 and each top-level control whose Name matches a key
        /// exactly in the "addindoor" map; controls inside panel2 and panel3 are not visited.
        /// </summary>
        private void getxml(string name)
        {
            foreach (Control conp in panel1.Controls)
            {
                foreach (string key in XmlOperator.ReadXML(name, "addindoor").Keys)
                {
                    if (key == conp.Name)
                    {
                        conp.Text = XmlOperator.ReadXML(name, "addindoor")[conp.Name];
                    }
                }
            }

            foreach (Control con in this.Controls)
            {
                foreach (string key in XmlOperator.ReadXML(name, "addindoor").Keys)
                {
                    if (key == con.Name)
                    {
                        con.Text = XmlOperator.ReadXML(name, "addindoor")[con.Name];
                    }
                }
            }
        }


        /// <summary>
        /// Room-type selection counts as cooling; only the heating-load radio gives "Heating".
        /// </summary>
        public static string getCoolingOrHeatSelection()
        {

            if(rbroomselect.Checked || rbcoldselect.Checked)
            {
                return "Cooling";
            }
            else
            {
                return "Heating";
            }

        }

        /// <summary>
        /// Takes the load from the checked source, divides by 3.412 and rounds to 3 places: 10.0
        /// gives 2.931. With no source checked the result is 0.
        /// </summary>
        public static double getAllocatedLoadByType()
        {

            double result = 0.0;

            if (rbroomselect.Checked)
            {
                result = Room.gettbroompa();
            }
            else if (rbcoldselect.Checked)
            {
                result = Cold.getColdLoad();
            }
            else if (rbhotselect.Checked)
            {
                result = Hot.getHotLoad();
            }

            return Math.Round((result / 3.412), 3);

        }
        /// <summary>
        /// CheckedChanged fires for both the button losing and the one gaining the check, so only
        /// the checked side acts.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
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

        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            if (rbsoft.Checked)
            {
                panel3.Controls.Clear();
                soft.TopLevel = false;
                soft.Dock = DockStyle.Fill;
                panel3.Controls.Add(soft);

                // Re-runs Workingparam for the first of Hot, Room, Cold whose set flag is 1, in
                // that order; their load text must parse as a double or Double.Parse throws.
                if (Hot.hotset == 1)
                {
                    Workingparam.gethotjudge(Hot.gettbhotinganpa().Text, Hot.gettbhotoutganpa().Text, Hot.gettbhotoutxiangpa().Text, Double.Parse(Hot.gettbhothotpa().Text), Hot.getcbohotunitpa().Text);
                }
                else if (Room.roomset == 1)
                {
                    // The room path always passes "KW" as the unit, while the other two take it
                    // from their combo boxes.
                    Workingparam.getjudge(Room.gettbroominganpa().Text, Room.gettbroominxiangpa().Text, Room.gettbroomoutganpa().Text, Room.gettbroompa(), "KW");
                }
                else if (Cold.coldset == 1)
                {
                    Workingparam.getjudge(Cold.gettbcoldinganpa().Text, Cold.gettbcoldinxiangpa().Text, Cold.gettbcoldoutganpa().Text, Double.Parse(Cold.gettbcoldcoldpa().Text), Cold.getcbocoldunitpa().Text);
                }
                soft.Show();
            }
        }

        private void rbcold_CheckedChanged(object sender, EventArgs e)
        {

            if (rbcold.Checked)
            {
                panel2.Controls.Clear();
                clod.TopLevel = false;
                clod.Dock = DockStyle.Fill;
                panel2.Controls.Add(clod);
                clod.Show();


            }

        }

        private void rbhot_CheckedChanged(object sender, EventArgs e)
        {
            if (rbhot.Checked)
            {
                panel2.Controls.Clear();
                hot.TopLevel = false;
                hot.Dock = DockStyle.Fill;
                panel2.Controls.Add(hot);
                hot.Show();
            }
        }

        private void rbhand_CheckedChanged(object sender, EventArgs e)
        {
            if (rbhand.Checked)
            {
                // A new Hand is created on every switch, unlike the reused room, clod, hot and
                // soft forms.
                Hand hand = new Hand();
                panel3.Controls.Clear();
                hand.TopLevel = false;
                hand.Dock = DockStyle.Fill;
                panel3.Controls.Add(hand);
                hand.Show();
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Removes spaces from the box itself, so "IDU 1" becomes "IDU1" even when the name is then
        /// rejected for containing '-'.
        /// </summary>
        private Boolean checkIfTextBoxValid(TextBox tb)
        {

            if (tb.Text.Contains(" ") == true)
            {
                tb.Text = tb.Text.Replace(" ", "");
            }

            if (tb.Text.Contains("-") == true)
            {

                // For a language other than these two, the name is rejected with no message.
                switch (Init.selectlangle)
                {

                    case "English":
                        MessageBox.Show("Room name cannot contain symbols'-'!");
                        break;
                    case "Chinese":
                        MessageBox.Show(Init.roomBUneng);
                        break;
                }

                return false;

            }
            return true;

        }

        private void button1_Click(object sender, EventArgs e)
        {
           if(checkIfTextBoxValid(tbroom) == true)
            {
                IndoorUnit.addIN();
                // A null ds after addIN means nothing is appended and the name box keeps its text.
                if (IndoorUnit.ds != null)
                {
                    tbroom.Text = "IDU" + IndoorUnit.a;
                    mainHome.dsarray.Add(IndoorUnit.ds);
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
                // These three calls run after every valid click, whether or not a unit was added.
                hot.getquxaio(sender, e);
                clod.getquxiaocold(sender, e);
                room.getquxiaoroom(sender, e);
            }
            
        }

    }
}
