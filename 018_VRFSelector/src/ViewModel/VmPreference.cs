using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using VRFCommon.Helper;
using VRFDataBase;
using VRFModel.Piping;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.ReportModel;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 偏好设置：单位、视图、价格、计算设置，登录信息（语言），项目与数据库的配管管径可用状态
    /// </summary>
    public class VmPreference : BaseViewModel
    {
        private Preference preferenceInfo;
        private ObservableCollection<PipingDiaState> pipingDiaList = new ObservableCollection<PipingDiaState>();
        private ObservableCollection<PipingDiaState> pipingDiaDBList = new ObservableCollection<PipingDiaState>();
        private bool cancelAuthorize;

        /// <summary>
        /// 以当前生效的设置为起点（首次时为默认设置）
        /// </summary>
        public VmPreference()
        {
            VmPreference current = PageConst.PreferenceUnitsModel;
            preferenceInfo = current != null ? current.PreferenceInfo : new Preference();
            vmLogin = current != null ? current.vmLogin : new VmLogin();
            InitPipingDiaList();
        }

        public Preference PreferenceInfo
        {
            get { return preferenceInfo; }
            set { UpdateProperty(ref preferenceInfo, value, "PreferenceInfo"); }
        }

        public VmLogin vmLogin { get; set; }

        /// <summary>
        /// 取消认可（确定时清除登录账户）
        /// </summary>
        public bool CancelAuthorize
        {
            get { return cancelAuthorize; }
            set { UpdateProperty(ref cancelAuthorize, value, "CancelAuthorize"); }
        }

        /// <summary>
        /// 项目的配管管径（副本，确定时写回项目）
        /// </summary>
        public ObservableCollection<PipingDiaState> PipingDiaList
        {
            get { return pipingDiaList; }
            set { UpdateProperty(ref pipingDiaList, value, "PipingDiaList"); }
        }

        /// <summary>
        /// 数据库的配管管径
        /// </summary>
        public ObservableCollection<PipingDiaState> PipingDiaDBList
        {
            get { return pipingDiaDBList; }
            set { UpdateProperty(ref pipingDiaDBList, value, "PipingDiaDBList"); }
        }

        /// <summary>
        /// 由当前项目与数据库读入管径列表
        /// </summary>
        public void InitPipingDiaList()
        {
            var project = PageConst.ProjectHelper == null ? null : PageConst.ProjectHelper.GetCurrProject();
            PipingDiaList = new ObservableCollection<PipingDiaState>();
            if (project != null && project.m_pipingDiaStates != null)
            {
                foreach (var item in project.m_pipingDiaStates)
                    PipingDiaList.Add(item.Copy());
            }
            PipingDiaDBList = new ObservableCollection<PipingDiaState>();
            var thicknesses = DBPipingThicknessHelper.GetInstance().GetPipingThicknesses();
            foreach (var thick in thicknesses)
            {
                PipingDiaState state = new PipingDiaState();
                state.m_PipingDim = thick.PipingDim;
                state.m_PipingDiaM = VRFCommon.Units.PipeDimensionCvrt.GetPipingDia(thick.PipingDim, VRFCommon.Units.Enum.CalcType.Metric);
                state.m_PipingDiaI = VRFCommon.Units.PipeDimensionCvrt.GetPipingDia(thick.PipingDim, VRFCommon.Units.Enum.CalcType.Imperial);
                state.m_IsAvailable = !thick.IsUnAvailable;
                PipingDiaDBList.Add(state);
            }
            UpdateEnabled(PipingDiaList);
            UpdateEnabled(PipingDiaDBList);
        }

        /// <summary>
        /// 勾选或取消一个管径后设置相邻管径能否再改：不可用的管径的相邻管径必须保持可用
        /// </summary>
        public void SetpPipingDiaInEnable(int index, bool isAvailable, bool isProject)
        {
            var list = isProject ? PipingDiaList : PipingDiaDBList;
            if (index < 0 || index >= list.Count) return;
            list[index].m_IsEnabled = isAvailable && IsNeighbourAvailable(list, index) && index != list.Count - 1;
        }

        private static bool IsNeighbourAvailable(ObservableCollection<PipingDiaState> list, int index)
        {
            bool prev = index == 0 || list[index - 1].m_IsAvailable;
            bool next = index == list.Count - 1 || list[index + 1].m_IsAvailable;
            return prev && next;
        }

        private static void UpdateEnabled(ObservableCollection<PipingDiaState> list)
        {
            for (int i = 0; i < list.Count; i++)
                list[i].m_IsEnabled = list[i].m_IsAvailable && IsNeighbourAvailable(list, i) && i != list.Count - 1;
        }

        public void SavePipingDiaToProj(ObservableCollection<PipingDiaState> pipingDiaStates)
        {
            var project = PageConst.ProjectHelper.GetCurrProject();
            if (project == null) return;
            project.m_pipingDiaStates = new ObservableCollection<PipingDiaState>(pipingDiaStates.Select(item => item.Copy()));
        }

        public void SavePipingDiaToDB()
        {
            DBPipingThicknessHelper.GetInstance().UpdatePipingDiaState(PipingDiaDBList);
        }

        /// <summary>
        /// 把项目的管径可用状态设为数据库的（保存按钮）
        /// </summary>
        public void UpdateProjectPipingDiaToDatabase()
        {
            foreach (var dbItem in PipingDiaDBList)
            {
                var item = PipingDiaList.FirstOrDefault(m => m.m_PipingDim == dbItem.m_PipingDim);
                if (item != null)
                {
                    dbItem.m_IsAvailable = item.m_IsAvailable;
                    dbItem.m_IsEnabled = item.m_IsEnabled;
                }
            }
            SavePipingDiaToDB();
        }

        /// <summary>
        /// 保存语言（登录设置中按语言列表的序号保存）
        /// </summary>
        public void SavePreference(string language)
        {
            PreferenceInfo.LanguageStr = language;
            int index = LanguageHelper.languageList.Keys.ToList().IndexOf(language);
            if (vmLogin != null && vmLogin.userInfo != null && index >= 0)
            {
                vmLogin.userInfo.Language = index;
                vmLogin.SaveLastTime();
            }
        }

        /// <summary>
        /// 报告的章节设置：PreferenceSetting.xml 中 SelectTab/Current 下各章节（元素名为章节键，值为是否输出）；
        /// 没有设置文件时输出全部章节
        /// </summary>
        public ChapterSetting Get()
        {
            ChapterSetting setting = new ChapterSetting();
            ObservableCollection<NodeXChapter> chapters = new ObservableCollection<NodeXChapter>();
            string configPath = AppDataPathHelper.GetUserConfigFilePath("PreferenceSetting.xml");
            XElement current = File.Exists(configPath) ? XDocument.Load(configPath).Root.Element("SelectTab")?.Element("Current") : null;
            if (current != null)
            {
                foreach (XElement item in current.Descendants())
                {
                    bool isChecked;
                    NodeXChapter node = new NodeXChapter { m_DealText = item.Name.LocalName, Nodes = new ObservableCollection<NodeXChapter>() };
                    node.Checked = bool.TryParse(item.Attribute("Checked")?.Value ?? item.Value, out isChecked) ? isChecked : (bool?)null;
                    chapters.Add(node);
                }
            }
            else
            {
                string keys = "RT2 RT2.1 RT2.2 RT2.3 RT3 VRF VRF3.1 VRF3.2 VRF3.3 VRF3.4 VRF3.5 VRF3.6 VRF3.7 Umatch Umatch3.1 Umatch3.1.1 Umatch3.1.2 Umatch3.1.3 "
                    + "Umatch3.2 Umatch3.3 Umatch3.3.1 Umatch3.3.2 RoofTop RT3.1 RT3.1.1 RT3.1.2 RT3.2 RT4 RT5 RT6 RT7 RT8 RT9";
                foreach (string key in keys.Split(' '))
                    chapters.Add(new NodeXChapter { m_DealText = key, Nodes = new ObservableCollection<NodeXChapter>() });
            }
            setting.LoadSetting(chapters);
            return setting;
        }
    }
}
