/*
 * A start-up dialog that collects a project name, language, region and unit system into static
 * fields, then passes control to a Base form when the confirm button is clicked. The constructor
 * applies a skin, registers the form in mainForm._init and preselects default list items so that
 * the change handlers record the first choices. btnTrue_Click either asks for an XML project file
 * and opens it through openProject or heatopenProject, or shows a new Base. It then sets which
 * Base controls are visible for the region and fills the static message strings in the chosen
 * language. Those message fields stay null until that click.
 */
using fennoVex;
using System;
using System.Windows.Forms;

namespace fennoVex
{
    public partial class Init : System.Windows.Forms.Form
    {
        /// <summary>
        /// Public static message texts. Each is null until btnTrue_Click assigns the text for the
        /// language held in selectlangle, and a later click with the other language overwrites
        /// them.
        /// </summary>
        public static string SUCCESS;
        public static string xiaoshuouxzhengshu;
        public static string AlterSuccess;
        public static string MANZUYAOQIU;
        public static string RONGLIANG;
        public static string roomBUneng;
        public static string moshizhuanhuaqixia;
        public static string moshi1;
        public static string moshi2;
        public static string moshi4;
        public static string moshi8;
        public static string fenzhibugou;
        public static string hebingfenzhi;
        public static string meigefenzhibunengcaoguo;
        public static string yicaoguo;
        public static string cixitongbunengfuzhi;
        public static string yaofuzhidexit;
        public static string meiyoukeyishanchu;
        public static string meigefenqiguanxiabunengcaoguo;
        public static string meigewaiji;
        public static string selectwaiji;
        public static string xitongbumanzuyaoqiu;
        public static string dianjibuguan;
        public static string qingjiancha;
        public static string roomarea;
        public static string gongkuang;
        public static string shineiganqiu;
        public static string xiangduishidu;
        public static string shiwaiganqiu;
        public static string shineiganHot;
        public static string xiangduiHot;
        public static string shiwaiganHot;
        public static string qingSelectUnit;
        public static string neijihefenqiguan;
        public static string meiyoumazurong;
        public static string qingSelectoutpu;
        public static string meiyoupipeideneiji;
        public static string guandaochangduizhangchang;
        public static string guandaochangduchao300;
        public static string guandaochangduchao1000;
        public static string guandao120;
        public static string guandao40;
        public static string guandao41;
        public static string guandao42;
        public static string guandao43;
        public static string nocopy;
        public static string chaoguo100;
        public static string yinzhiganqiuin;
        public static string cijixingmeiyou;
        /// <summary>
        /// Holds this form's project-name box so static code can reach it through gettbprojectpa.
        /// The constructor sets it, so it is null until an Init has been built and then points at
        /// the most recently built one.
        /// </summary>
        static TextBox tbprojectpa;

        /// <summary>
        /// Skin engine created and configured in the constructor. The field keeps a reference to it
        /// for as long as the form lives.
        /// </summary>
        private Sunisoft.IrisSkin.SkinEngine se = null;
        /// <summary>
        /// 记录正在运行的线程数
        /// </summary>
        public static int runningTasks = 0;
        /// <summary>
        /// 低温系统
        /// </summary>
        public static string LOW_TEMP_SYSTEM = "LowTemp";
        /// <summary>
        /// 光伏系统
        /// </summary>
        public static string PHOTOVOLTAIC_SYSTEM = "Photovoltaic";
        /// <summary>
        /// 热回收系统
        /// </summary>
        public static string HEAT_RECOVERY_SYSTEM = "HeatRecovery";
        /// <summary>
        /// 小户型系统
        /// </summary>
        public static string COMAPCT_SYSTEM = "Compact";
        /// <summary>
        /// 光伏系统(AUS)
        /// </summary>
        public static string AUS_PHOTOVOLTAIC_SYSTEM = "AusPhotovoltaic";
        /// <summary>
        /// 树形节点--内机
        /// </summary>
        public static string TREE_NODE_IDU = "IDU";
        /// <summary>
        /// 树形节点--外机
        /// </summary>
        public static string TREE_NODE_ODU = "ODU";
        /// <summary>
        /// 树形节点--分歧管
        /// </summary>
        public static string TREE_NODE_BRANCHEPIPE = "BranchPipe";
        /// <summary>
        /// 树形节点--模式转换器
        /// </summary>
        public static string TREE_NODE_MODESWITCHER = "NC";



        

        SoftRegister softReg = new SoftRegister();
        /// <summary>
        /// 温度、压力、容量、频率、风量、功率、ESP、Length单位
        /// 国际制
        /// 英制
        /// </summary>
        public static string UNIT_INTERNATIONVER = "Metric unit";
        public static string UNIT_BRITISH = "Imperial unit";
        /// <summary>
        /// Current unit system. It starts as metric, and in this class only
        /// comboBox1_SelectedIndexChanged_1 changes it, always to one of the two values above.
        /// </summary>
        public static string UNIT = UNIT_INTERNATIONVER;
        /// <summary>
        /// 单位制
        /// </summary>
        public static string ENGLISH = "English";
        public static string CHINESE = "Chinese";
        /// <summary>
        /// Compile-time constants with the same text as ENGLISH and CHINESE. Unlike those static
        /// fields, they cannot be reassigned.
        /// </summary>
        public const string EnglishVer = "English", ChineseVer = "Chinese";
        

        /// <summary>
        /// 容量单位
        /// </summary>
        public static string CAP_KW = "KW";
        public static string CAP_KBTU = "Kbtu/h";

        /// <summary>
        /// Read by btnTrue_Click. Only the exact literal it compares against takes the open-file
        /// path; null (the starting value) or any other text creates and shows a new Base instead.
        /// </summary>
        public static string project = null;
        public Init()
        {

            InitializeComponent();

            // Registering here lets btnTrue_Click hide and re-show this form through
            // mainForm._init. Init_Load assigns it again when the form loads.
            mainForm._init = this;
            
            se = new Sunisoft.IrisSkin.SkinEngine();
            se.SkinAllForm = true;
            //这里的skinfile是换肤的皮肤文件，次文件必需在DEBUG目录下面才可以，不然就找不到文件路径
            se.SkinDialogs = false;
            se.SkinFile = "MP10.ssk";
            // Published before any handler runs, so gettbprojectpa returns this form's text box.
            tbprojectpa = this.tbproject;
            
            // On a DropDownList combo box, setting Text selects the matching item and raises
            // SelectedIndexChanged, so selectlangle becomes "English" here. Without this line
            // selectlangle stays null until the user picks a language, and btnTrue_Click would
            // then leave every message string unset.
            cbocompany.Text = "English";

            // The same selection rule runs cboCountry_SelectedIndexChanged and
            // comboBox1_SelectedIndexChanged_1, so strcountry and UNIT get their starting values
            // here. The next lines also set strcountry directly.
            cboCountry.Text = "North America";
            comboBox1.Text = "Metric unit";
            strcountry = cboCountry.Text;
            // tbproject already holds "OA" from InitializeComponent, so strcompany starts as that
            // text even if the user never types.
            strcompany = this.tbproject.Text;
        }

        private void Init_Load(object sender, EventArgs e)
        {
            mainForm._init = this;
        }

        public static TextBox gettbprojectpa()
        {
            return tbprojectpa;
        }

        /// <summary>
        /// Static copies of the form's choices: strcompany follows the project-name box,
        /// selectlangle the language list and strcountry the region list. Each change handler below
        /// refreshes one of them.
        /// </summary>
        public static string strcompany;
        public static string selectlangle;
        public static string strcountry;
        private void btnTrue_Click(object sender, EventArgs e)
        {
            // The comparison is against an exact literal. Any other value, including null, goes to
            // the else branch and shows a fresh Base.
            if (project == "打开工程")
            {
                // The form is hidden while the file dialog runs modally, and is shown again only
                // on the cancel path below.
                mainForm._init.Visible = false;
                Base m_base = new Base();
                OpenFileDialog sFBrowser = new OpenFileDialog();
                sFBrowser.Title = "Please select system";
                sFBrowser.InitialDirectory = "C:\\";           
                sFBrowser.Filter = "xml|*.xml|all files|*.*";
                sFBrowser.ShowDialog();
                string selectedPath = sFBrowser.FileName;
                // FileName stays empty when the dialog is cancelled. Returning here also skips the
                // region and language setup below, so this form is shown again first.
                if (string.IsNullOrEmpty(selectedPath))
                {
                    mainForm._init.Visible = true;
                    return;
                }
                // The string openProject.projecttype returns for the chosen path picks the
                // handler. For a value matching neither label, nothing is opened and this form
                // stays hidden, yet the region and language steps below still run.
                switch (openProject.projecttype(selectedPath))
                {
                    case "低温":
                        // The matching Base click handler is called first, and the file is opened
                        // only after it returns. The second branch keeps the same order with
                        // heatopenProject.
                        m_base.btnNext_Click(sender, e);
                        openProject.openfile(selectedPath);
                        break;
                    case "热回收":
                        m_base.button2_Click(sender, e);
                        heatopenProject.openfile(selectedPath);
                        break;
                }
            }
            else
            {
                mainForm._init.Visible = false;
                Base s = new Base();
                s.Show();
            }
            // Only "North America" is handled, which is also the only item in the region list. The
            // static Base getters run after a Base has been constructed in either branch above.
            // The getlblcompa/getbtncompa pair is hidden while the other three pairs are shown,
            // and any other region leaves Base visibility untouched.
            switch (cboCountry.Text)
            {
                case "North America":
                    Base.getlbllowtemppa().Visible = true;
                    Base.getbtnlowtemppa().Visible = true;
                    Base.getlblguangfupa().Visible = true;
                    Base.getbtnguangfupa().Visible = true;
                    Base.getlblheatpa().Visible = true;
                    Base.getbtnheatpa().Visible = true;
                    Base.getlblcompa().Visible = false;
                    Base.getbtncompa().Visible = false;
                    break;
            }
            // selectlangle comes from the language list. If it is null or matches neither label,
            // no message field changes, so each keeps its earlier text or stays null.
            switch (selectlangle)
            {
                case "English":
                    {
                        SUCCESS = "Successful!";
                        xiaoshuouxzhengshu = "Please enter an integer or decimal";
                        AlterSuccess = "Revision success";
                        MANZUYAOQIU = "Diversity in range";
                        RONGLIANG = "Capacity is not within";
                        roomBUneng = "Room name cannot contain'-'!";
                        moshizhuanhuaqixia = "Can't connect mode converter under the mode converter";
                        moshi1 = "Model NCHS1B (U) connections only one";
                        moshi2 = "Model NCHS2B (U) can only connect the two";
                        moshi4 = "Model NCHS4B (U) connect only four";
                        moshi8 = "Model NCHS8B (U) connect only eight";
                        fenzhibugou = "The branch is not enough";
                        hebingfenzhi = "Merge Branches";
                        meigefenzhibunengcaoguo = "Capacity of each branch shall not be greater than 48 kbtu/h";
                        yicaoguo = "Beyond mode converter's maximum capacity";
                        cixitongbunengfuzhi = "Here only replication system";
                        yaofuzhidexit = "Please select to copy content";
                        meiyoukeyishanchu = "Can not delete the item";
                        meigefenqiguanxiabunengcaoguo = "All branch ports full";
                        meigewaiji = "Each machine can only connect a branch pipe outside or inside a machine";
                        selectwaiji = "Please choose the ODU";
                        xitongbumanzuyaoqiu = " System does not meet the requirements";
                        dianjibuguan = "Please click on the tube";
                        qingjiancha = "Confirmed. Click 'cancel' button if you want to choose again";
                        roomarea = "Please enter the room area";
                        gongkuang = "Please enter the condition";
                        shineiganqiu = "Dry bulb temperature in the 20 ~ 35℃";
                        xiangduishidu = "Relative humidity in 0.5 ~ 1";
                        shiwaiganqiu = "Outdoor design temperature at 10 ~ 54℃";
                        shineiganHot = "The dry bulb temperature 16 ~ 24℃";
                        shiwaiganHot = "Outdoor design temperature in  -20 ~ 14℃";
                        qingSelectUnit = "Please sellect the IDU";
                        neijihefenqiguan = "Mode converter is needed between IDU and mode converter";
                        meiyoumazurong = "Does not meet capacity requirements within the machine";
                        qingSelectoutpu = "Please select the output content";
                        meiyoupipeideneiji = "There is no matching within the machine";
                        guandaochangduizhangchang = "Pipe length in the normal range";
                        guandaochangduchao300 = "The total length of pipe exceeds limit (300m/984ft)!";
                        guandaochangduchao1000 = "The total length of pipe exceeds limit (1000m/3280.75ft)!";
                        // These English messages embed \n, so they break onto two lines wherever
                        // they are displayed; the Chinese counterparts have no line breaks.
                        // English limits are also given in both metres and feet, for example
                        // 120m/394ft.
                        guandao120 = "The pipe length of the following IDU to ODU exceeds \nlimit (120m/394ft) :";
                        guandao40 = "The pipe length of the following IDU to the first\n branch exceeds limit (40m/131.25ft) :";
                        guandao41 = "The following IDU to its nearest branch exceeds\n limit(10m/32.75ft):";
                        guandao42 = "The main pipe length exceeds limit(90m/295.25ft):";
                        guandao43 = "Difference of the pipe length from the farthest\n IDU to the nearest IDU exceeds limit(40m/131.25ft):";
                        nocopy = "Nothing to copy";
                        chaoguo100 = "When more than 100% capacity will decay";
                        yinzhiganqiuin = "Dry bulb temperature in 66.2 ~ 95℉";
                        cijixingmeiyou = "This model did not meet the requirements";


                        break;
                    }
                case "Chinese":
                    {
                        // A field assigned in only one branch would keep the other language's text
                        // after a switch, so both branches need to set the same fields.
                        SUCCESS = "添加成功";
                        xiaoshuouxzhengshu = "请输入一个整数或小数";
                        AlterSuccess = "修改成功";
                        MANZUYAOQIU = "满足要求";
                        RONGLIANG = "容量不在";
                        roomBUneng = "房间名称不能包含符号'-'!";
                        moshizhuanhuaqixia = "模式转换器下不能接模式转换器";
                        moshi1 = "型号NCHS1B(U)只能连接一个";
                        moshi2 = "型号NCHS2B(U)只能连接两个";
                        moshi4 = "型号NCHS4B(U)只能连接四个";
                        moshi8 = "型号NCHS8B(U)只能连接八个";
                        fenzhibugou = "分支不够";
                        hebingfenzhi = "合并分支";
                        meigefenzhibunengcaoguo = "每个分支容量不得大于48Kbtu/h";
                        yicaoguo = "已超过模式转换器最大容量";
                        cixitongbunengfuzhi = "此处只能复制系统";
                        yaofuzhidexit = "请选择要复制的内容";
                        meiyoukeyishanchu = "没有可以删除的项了";
                        meigefenqiguanxiabunengcaoguo = "每个分歧管只能连接两个";
                        meigewaiji = "每个外机只能连接一个分歧管或一个内机";
                        selectwaiji = "请选择外机";
                        xitongbumanzuyaoqiu = "系统不满足要求";
                        dianjibuguan = "请先点击布管";
                        qingjiancha = "请仔细检查，确定后如需更改请点取消键";
                        roomarea = "请输入房间面积";
                        gongkuang = "请输入工况";
                        shineiganqiu = "干球温度在20~35";
                        xiangduishidu = "相对湿度在0.5~1";
                        shiwaiganqiu = "室外设计温度在10~54";
                        shineiganHot = "干球温度在16~24";
                        shiwaiganHot = "室外设计温度在-20~14";
                        qingSelectUnit = "请选择内机";
                        neijihefenqiguan = "内机和分歧管需要连接模式转化器";
                        meiyoumazurong = "没有满足容量要求的内机!";
                        qingSelectoutpu = "请选择输出内容";
                        meiyoupipeideneiji = "没有匹配的内机";
                        guandaochangduizhangchang = "管道长度在正常范围";
                        guandaochangduchao300 = "管道总长度超过限制(300m)!";
                        guandaochangduchao1000 = "管道总长度超过限制(1000m)!";
                        guandao120 = "以下内机到外机的管道长度超过限制(120m):";
                        guandao40 = "以下内机到第一个分歧管的长度超过限制(40m):";
                        guandao41 = "以下内机到最近分歧管的长度超过限制(10m):";
                        guandao42 = "主管长度超过限制(90m):";
                        guandao43 = "最远内机与最近内机的管道长度差超过限制(40m):";
                        nocopy = "没有可以复制的内容了";
                        chaoguo100 = "当超过100%时能力会衰减";
                        yinzhiganqiuin = "干球温度在66.2-95℉";
                        cijixingmeiyou = "此机型没有满足要求的";
                        break;
                    }
            }
            
        }

       

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Fires on every edit, including the designer's initial "OA", so strcompany tracks the
            // box's current text.
            strcompany = this.tbproject.Text;
        }

        private void cbocompany_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is one of the two list strings, "Chinese" or "English", which
            // btnTrue_Click matches exactly in its language switch.
            selectlangle = (string)this.cbocompany.SelectedItem;

        }

        

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void comboBox1_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // Example: choosing "Imperial unit" fails both comparisons and sets UNIT_BRITISH,
            // while "Metric unit" matches the second comparison. The first literal is also
            // accepted, although this list never contains it.
            if (comboBox1.SelectedItem.Equals("国际制") || comboBox1.SelectedItem.Equals(UNIT_INTERNATIONVER))
            {
                UNIT = UNIT_INTERNATIONVER;
            }
            else
            {
                UNIT = UNIT_BRITISH;
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            // Runs only from button1, which the designer creates with Visible set to false, so it
            // cannot be reached through the visible form unless that button is shown.
            operateEXcelmethodPro.getexcel("123");
        }

        private void cboCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For a DropDownList, Text equals the selected item, so strcountry holds the chosen
            // region string that btnTrue_Click later matches.
            strcountry = cboCountry.Text;
        }

    }
}
