/*
 * Keeps one shared, lazily created list of indoor design conditions, loaded from the user
 * configuration file UserDesignCondition.xml and written back to it. Loading reads each
 * Indoor/DesignCondition element into an IdrDgnCnd, passing each of the three temperatures through
 * a Temperature object: it sets CalcValue and takes UIValue. Save does the reverse and rebuilds
 * the Indoor element from the collection. Add, remove and move calls change only the bound
 * collection, so nothing reaches the file until Save runs, and Update drops unsaved edits by
 * reloading the file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using VRFCommon;
using VRFCommon.Helper;
using VRFCommon.Units;
using static VRFSelector.Common.PageConst;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.IndoorModel;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// PageIndoorDesignConRight 设计工况界面编辑类
    /// </summary>
    public class VmIdrDgnCnd : BaseViewModel
    {
        #region 单例设计模式。

        /// <summary>
        ///构造函数
        /// </summary>
        private VmIdrDgnCnd()
        {
            // The collection must exist before InitDgnCnd runs, because InitDgnCnd adds each
            // loaded condition to it.
            m_ObIdrDgnCnd = new ObservableCollection<IdrDgnCnd>();
            _IsEdit = false;
            // Captured once, when the single instance is built; the shown code never sets it
            // again.
            CurrentUnit = PreferenceUnitsModel.PreferenceInfo.Units;
            InitDgnCnd();
        }

        private static VmIdrDgnCnd Instance;

        /// <summary>
        /// 实例
        /// </summary>
        /// <returns></returns>
        public static VmIdrDgnCnd GetInstance()
        {
            // The first call builds the instance and so reads the configuration file; later calls
            // return the same object with any edits it holds.
            if (Instance == null)
            {
                Instance = new VmIdrDgnCnd();
            }
            return Instance;
        }

        #endregion 单例设计模式。

        public PreferenceUnits CurrentUnit { get; private set; }

        #region ObservableCollection<IdrDgnCnd>

        private ObservableCollection<IdrDgnCnd> _ObIdrDgnCnd; //实例化 Model 的对象。

        public ObservableCollection<IdrDgnCnd> m_ObIdrDgnCnd
        {
            get { return _ObIdrDgnCnd; }
            set
            {
                UpdateProperty<ObservableCollection<IdrDgnCnd>>(ref _ObIdrDgnCnd, value, "m_ObIdrDgnCnd");
            }
        }

        #endregion ObservableCollection<IdrDgnCnd>

        #region _IsEdit 是否编辑状态的属性变更。

        private bool _IsEdit;

        public bool m_IsEdit
        {
            get
            {
                return _IsEdit;
            }

            set
            {
                UpdateProperty<bool>(ref _IsEdit, value, "m_IsEdit");
            }
        }

        #endregion _IsEdit 是否编辑状态的属性变更。

        private void InitDgnCnd()
        {
            string path = AppDataPathHelper.GetUserConfigFilePath("UserDesignCondition.xml");
            XDocument xDocument = XDocument.Load(path);
            XElement xRoot = xDocument.Root;
            // Relative humidity is stored by Save as a percentage and read back here as a fraction
            // when present.
            IEnumerable<XElement> Indoor = xRoot.Element("Indoor").Elements("DesignCondition");
            foreach (XElement xe in Indoor)
            {
                IdrDgnCnd DgnCnd = new IdrDgnCnd();
                DgnCnd.m_DgnName = xe.Element("CndName").Value;
                // Each of the three temperatures is read the same way: the text is parsed, set as
                // CalcValue, and the resulting UIValue is stored on the model.
                double val = ValueExtensions.ToDoubleForDB(xe.Element("InDBT_C").Value);
                Temperature tem = new Temperature();
                tem.CalcValue = val;
                val = ValueExtensions.ToDoubleForDB(xe.Element("InWBT_C").Value);
                Temperature temwb = new Temperature();
                temwb.CalcValue = val;
                val = ValueExtensions.ToDoubleForDB(xe.Element("InDBT_H").Value);
                Temperature temh = new Temperature();
                temh.CalcValue = val;
                DgnCnd.m_DB_C = tem.UIValue;
                DgnCnd.m_WB_C = temwb.UIValue;
                DgnCnd.m_DB_H = temh.UIValue;
                // When this element is missing, m_RH keeps whatever value a new IdrDgnCnd starts
                // with.
                XElement rh = xe.Element("RelativeHumidity_C");
                if (rh != null)
                    DgnCnd.m_RH = ValueExtensions.ToDoubleForDB(rh.Value) / 100d;
                m_ObIdrDgnCnd.Add(DgnCnd);
            }
        }

        #region FindByWndow 选中设计工况。

        public delegate void SelectIdrDgnCndHandler(IdrDgnCnd dgn);

        public event SelectIdrDgnCndHandler SelectIdrDgnCndHandlerEvent;

        /// <summary>
        /// Passes the chosen condition to every handler attached to the selection event; does
        /// nothing when no handler is attached.
        /// </summary>
        public void SelectIdrDgnCnd(IdrDgnCnd dgn)
        {
            if (SelectIdrDgnCndHandlerEvent != null)
            {
                SelectIdrDgnCndHandlerEvent(dgn);
            }
        }

        #endregion FindByWndow 选中设计工况。

        #region 增 删 移动。

        public void AddInrDgnCnd()
        {
            // Adds a blank condition, which the next Save writes like any other.
            m_ObIdrDgnCnd.Add(new IdrDgnCnd());
        }

        public void Remove(IdrDgnCnd dgn)
        {
            m_ObIdrDgnCnd.Remove(dgn);
        }

        public void MoveUp(IdrDgnCnd dgn)
        {
            int index = m_ObIdrDgnCnd.IndexOf(dgn);
            // IndexOf returns -1 for an item that is not in the list, so this guard skips that
            // case as well as the first item.
            if (index > 0)
                m_ObIdrDgnCnd.Move(index, index - 1);
        }

        public void MoveDown(IdrDgnCnd dgn)
        {
            int index = m_ObIdrDgnCnd.IndexOf(dgn);
            // The last item stays in place.
            if (index < m_ObIdrDgnCnd.Count - 1)
                m_ObIdrDgnCnd.Move(index, index + 1);
        }

        #endregion 增 删 移动。

        #region 保存配置文件。

        public void Save()
        {
            string path = AppDataPathHelper.GetUserConfigFilePath("UserDesignCondition.xml");
            // The file is loaded again so that content outside Indoor is kept; RemoveAll then
            // drops every existing child of Indoor before the collection is written back in its
            // current order.
            XDocument xDocument = XDocument.Load(path);
            XElement xRoot = xDocument.Root;
            xRoot.Element("Indoor").RemoveAll();
            foreach (IdrDgnCnd dgn in m_ObIdrDgnCnd)
            {
                XElement element = new XElement("DesignCondition");
                Temperature tem = new Temperature();
                tem.UIValue = dgn.m_DB_C;
                Temperature temwb = new Temperature();
                temwb.UIValue = dgn.m_WB_C;
                Temperature temh = new Temperature();
                temh.UIValue = dgn.m_DB_H;
                element.Add(new XElement("CndName", dgn.m_DgnName));
                element.Add(new XElement("InDBT_C", tem.CalcValue));
                element.Add(new XElement("InWBT_C", temwb.CalcValue));
                element.Add(new XElement("InDBT_H", temh.CalcValue));
                // Always written, as a percentage with two decimals: an m_RH of 0.456 becomes
                // "45.60", which loading turns back into 0.456.
                element.Add(new XElement("RelativeHumidity_C", string.Format("{0:F2}", dgn.m_RH * 100d)));
                xRoot.Element("Indoor").Add(element);
            }
            xDocument.Save(path);
        }

        /// <summary>
        /// 更新界面
        /// </summary>
        public void Update()
        {
            //先清空数据
            for (int i = 0; i < m_ObIdrDgnCnd.Count; i++)
            {
                // Decrementing i after each RemoveAt keeps the loop at index 0, so items are
                // removed one at a time from the front until the list is empty, and each removal
                // raises its own change notification before the file is read again.
                m_ObIdrDgnCnd.RemoveAt(i);
                i--;
            }
            InitDgnCnd();
        }

        private static String basePath = AppDataPathHelper.GetUserConfigFilePath("UserDesignCondition.xml");

        #endregion 保存配置文件。
    }
}
