/*
 * Translates the WPF user interface by looking up display strings in static dictionaries filled
 * from XML language files, and manages those files and the list of installed languages.
 * getXMLLanguageList must run before GetLanguageDic, because languageList maps each language name
 * to the content file name that GetLanguageDic opens. GetLanguageDic fills dicLanguage, which
 * every lookup and control-setting method reads. GetElement and GetVisualElement then walk a
 * control tree, and LoadControlLanguage dispatches each element by type to a setter that reads the
 * element's ControlInfo.LangProperty key. writeLanguage, deleteLanguage and writeLanguageContent
 * save the user-folder XML and then copy it into the application's Resourse folders, ignoring copy
 * failures.
 */
using static VRFSelector.Common.PageConst;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Media;
using System.Xml.Linq;
using VRFModel.Common;
using VRFSelector.View;
using VRFSelector.View.ViewCommon;
using ViewCommon = VRFSelector.View.ViewCommon;
using VRFSelector.ViewModel.Model.LanguageModel;
using VRFCommon.Helper;
using VRFDataBase;
using VRFCommon;

namespace VRFSelector.Common
{
    /// <summary>
    /// 多语言帮助类
    /// </summary>
    public class LanguageHelper
    {
        #region 变量

        /// <summary>
        /// Active translations, mapping key to display text. Every GetControlLanguage overload and
        /// every control setter in this class reads only this dictionary, so switching language
        /// means reloading it and then re-walking the UI.
        /// </summary>
        public static readonly Dictionary<string, string> dicLanguage = new Dictionary<string, string>();
        /// <summary>
        /// Second translation table, filled only when GetLanguageDic is called with IsTemp true.
        /// This leaves dicLanguage, and so the visible UI, untouched.
        /// </summary>
        public static readonly Dictionary<string, string> dicTempLanguage = new Dictionary<string, string>();
        /// <summary>
        /// 系统支持的语言集合
        /// </summary>
        public static Dictionary<string, string> languageList = new Dictionary<string, string>();
        /// <summary>
        /// 语言配置文件路径
        /// </summary>
        private static string LanguageXMLPath =VRFCommon.Helper.AppDataPathHelper.GetUserConfigFilePath("Language.xml");

        /// <summary>
        /// 语言文件所在文件夹
        /// </summary>
        private static string LanguageContentPath =VRFCommon.Helper.AppDataPathHelper.GetLanguageContentFolder() + "\\";
        #endregion

        /// <summary>
        /// 获取语言配置信息
        /// </summary>
        /// <param name="Language">语言</param>
        /// <param name="IsTemp">是否加载临时语言信息</param>
        public static void GetLanguageDic(string Language, bool IsTemp)
        {

            // Every exception is logged and swallowed. An unknown language name makes
            // languageList[Language] throw KeyNotFoundException before either dictionary is
            // cleared, so the previous translations stay in place.
            try
            {
                // LanguageContentPath already ends with a backslash, so plain concatenation yields
                // a full path to the language's content file.
                string path = LanguageContentPath + languageList[Language];
                // When the file is missing, nothing is cleared or loaded, and the old dictionary
                // contents remain.
                if (File.Exists(path))
                {
                    XElement el = XElement.Load(path);
                    IEnumerable<XElement> element = from item in el.Descendants("string")
                                                    select item;
                    // Both branches build the same key to text map from each string element's Key
                    // attribute and inner text; only the target dictionary differs.
                    if (IsTemp)
                    {
                        // The clear happens before parsing, so a string element without a Key
                        // attribute throws partway through and leaves the dictionary only partly
                        // refilled.
                        dicTempLanguage.Clear();
                        foreach (XElement list in element)
                        {
                            string key = list.Attribute("Key").Value;
                            // On a duplicate key the first occurrence wins; later ones are logged
                            // and skipped rather than overwriting it.
                            if (dicTempLanguage.Keys.Contains(key))
                            {
                                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, "GetLanguageDic()存在重复键：" + key);
                            }
                            else
                            {
                                dicTempLanguage.Add(key, list.Value);
                            }
                        }
                    }
                    else
                    {
                        dicLanguage.Clear();
                        foreach (XElement list in element)
                        {
                            // Same per-element rule as the temporary branch: the first value for a
                            // key is kept and duplicates are only logged.
                            string key = list.Attribute("Key").Value;
                            if (dicLanguage.Keys.Contains(key))
                            {
                                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, "GetLanguageDic()存在重复键：" + key);
                            }
                            else
                            {
                                dicLanguage.Add(key, list.Value);
                            }

                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Parse errors, missing attributes and unknown language names all end here without
                // rethrowing.
                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, ex);
            }
        }

        /// <summary>
        /// 获取当前控件要显示的语言信息
        /// </summary>
        /// <param name="key">控件key值，若为空，则返回为空</param>
        /// <returns></returns>
        public static string GetControlLanguage(string key)
        {
            // A null or empty key skips the lookup and is returned unchanged, as is any key with
            // no translation, so untranslated UI shows the raw key.
            if (!string.IsNullOrEmpty(key))
            {
                if (dicLanguage.ContainsKey(key))
                {
                    return dicLanguage[key];
                }
            }
            return key;
        }

        /// <summary>
        /// Joins the translations of several keys with single spaces and skips keys that are empty
        /// or untranslated. For example, with K1 mapped to "Save", K2 unknown and K3 mapped to
        /// "All", the result is "Save All". It returns null when no key is found.
        /// </summary>
        public static string GetControlLanguageAppendString(params string[] keys)
        {
            string value = null;
            foreach (var key in keys)
            {
                if (!string.IsNullOrEmpty(key))
                {
                    if (dicLanguage.ContainsKey(key))
                    {
                        // The first found text starts the result. Because the check is
                        // whitespace-based, a first translation that is only spaces gets replaced
                        // by the next one rather than joined to it.
                        if (string.IsNullOrWhiteSpace(value))
                            value = dicLanguage[key];
                        else
                            value += " " + dicLanguage[key];
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// 获取当前控件要显示的语言信息，多用于combobox等
        /// </summary>
        /// <param name="key">控件key值，若为空，则返回为空</param>
        /// <param name="index">数组要返回多个值的部分在该语言中的索引</param>
        /// <returns></returns>
        public static string GetControlLanguage(string key, int index)
        {
            // key must not be null, since Dictionary.ContainsKey throws on null.
            if (dicLanguage.ContainsKey(key))
            {
                // The translation holds comma-separated choices and index picks one:
                // "Low,Mid,High" with index 1 returns "Mid". An index outside the split array
                // throws IndexOutOfRangeException.
                string[] arr = dicLanguage[key].Split(',');
                return arr[index];
            }
            else
                return key;
        }

        /// <summary>
        /// Public entry for a logical-tree pass: translates the element itself, then recurses into
        /// each FrameworkElement child.
        /// </summary>
        public static void GetElement(FrameworkElement element)
        {
            GetNextElement(element);
        }

        private static void GetNextElement(FrameworkElement element)
        {
            LoadControlLanguage(element);
            // Logical children only, so parts created by control templates are not reached here;
            // GetVisualElement covers those.
            IEnumerable list = LogicalTreeHelper.GetChildren(element);
            foreach (var item in list)
            {
                if (item is FrameworkElement)
                {
                    GetNextElement(item as FrameworkElement);
                }
            }
        }

        /// <summary>
        /// 获取Element
        /// </summary>
        /// <param name="element"></param>
        public static void GetVisualElement(FrameworkElement element)
        {
            // Visual-tree counterpart of GetElement; it reaches template-generated elements, but
            // only once templates have been applied.
            GetNextVisualElement(element);
        }

        /// <summary>
        /// 查找子元素
        /// </summary>
        /// <param name="element"></param>
        private static void GetNextVisualElement(FrameworkElement element)
        {
            // The element is translated before its children, so a parent's own setter runs before
            // any descendant's.
            LoadControlLanguage(element);
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (var i = 0; i < count; i++)
            {
                DependencyObject d = VisualTreeHelper.GetChild(element, i);
                if (d is FrameworkElement)
                {
                    GetNextVisualElement(d as FrameworkElement);
                }
            }
        }

        /// <summary>
        /// 对控件进行语言处理
        /// </summary>
        /// <param name="element">控件对象</param>
        private static void LoadControlLanguage(FrameworkElement element)
        {
            // Branch order matters where types derive from one another: RibbonButton is tested
            // inside Button, ListView inside ListBox, and RibbonCheckBox inside CheckBox, so the
            // more specific setter wins. Elements matching no branch are left as they are.
            if (element is Window)
            {
                LoadWinLanguage(element as Window);
            }
            else if (element is Page)
            {
                // Page, TreeView and TabControl only leave this method; the tree walkers still
                // recurse into their children.
                return;
            }
            else if (element is Button)
            {
                if (element is RibbonButton)
                    LoadRibbonButtonLanguage(element as RibbonButton);
                else
                {
                    LoadButtonLanguage(element as Button);
                    Button button = element as Button;
                    // A ToolTip that is a FrameworkElement is translated through this same
                    // dispatch. A plain string ToolTip becomes null after the cast, matches no
                    // branch, and is left alone.
                    if (button.ToolTip != null)
                        LoadControlLanguage(button.ToolTip as FrameworkElement);
                }
            }
            else if (element is TextBlock)
            {
                LoadTextBlockLanguage(element as TextBlock);
            }
            else if (element is ListBox)
            {
                if (element is ListView)
                {
                    LoadListViewLanguage(element as ListView);
                }
                else
                {
                    LoadListBoxLanguage(element as ListBox);
                }
            }
            else if (element is ComboBox)
            {
                LoadComboBoxLanguage(element as ComboBox);
            }
            else if (element is DataGrid)
            {
                LoadDataGrid(element as DataGrid);
            }
            else if (element is TreeView)
            {
                return;
            }
            else if (element is UserControl)
            {
                UserControl userControl = element as UserControl;
            }
            else if (element is TabControl)
            {
                return;
            }
            else if (element is Slider)
            {
                Slider slider = element as Slider;
                if (slider.ToolTip != null)
                    LoadControlLanguage(slider.ToolTip as FrameworkElement);
            }
            else if (element is GroupBox)
            {
                LoadGroupBoxLanguage(element as GroupBox);
            }
            else if (element is RadioButton)
            {
                LoadRadioButtonLanguage(element as RadioButton);
            }
            else if (element is CheckBox)
            {
                if (element is RibbonCheckBox)
                    LoadRibbonCheckBox(element as RibbonCheckBox);
                else
                    LoadCheckBoxLanguage(element as CheckBox);
            }
            else if (element is TabItem)
            {
                LoadTabItemLanguage(element as TabItem);
            }
            else if (element is MenuItem)
            {
                LoadMenuItemLanguage(element as MenuItem);
            }
            else if (element is Image)
            {
                LoadImageLanguage(element as Image);
            }
            else if (element is TextBox)
            {
                LoadTextBoxLanguage(element as TextBox);
            }
            else if (element is ToolTip)
            {
                LoadToolTipLanguage(element as ToolTip);
            }
            else if ((element as Canvas) != null)//解决菜单中多语言无效的问题
            {
                // Handles the canvas's context menu items through the dispatch and re-walks each
                // child canvas subtree through GetNextElement.
                Canvas cs = element as Canvas;
                if (cs != null)
                {
                    if (cs.ContextMenu != null)
                    {
                        foreach (var item in cs.ContextMenu.Items)
                        {
                            LoadControlLanguage(item as FrameworkElement);
                        }
                    }

                    for (int i = 0; i < cs.Children.Count; i++)
                    {
                        GetNextElement(cs.Children[i] as FrameworkElement);
                    }
                }
            }
            else if (element is ScrollViewer)
            {
                // For a ScrollViewer only its context menu items are translated here; its content
                // is reached by the caller's tree walk.
                ScrollViewer scrollViewer = element as ScrollViewer;
                if (scrollViewer != null)
                {
                    if (scrollViewer.ContextMenu != null)
                    {
                        foreach (var item in scrollViewer.ContextMenu.Items)
                        {
                            LoadControlLanguage(item as FrameworkElement);
                        }
                    }
                }
            }
            else if (element is RibbonToggleButton)
            {
                // After the label, a FrameworkElement ToolTip is translated the same way as for
                // ordinary buttons.
                LoadRibbonToggleButtonLanguage(element as RibbonToggleButton);
                RibbonToggleButton button = element as RibbonToggleButton;
                if (button.ToolTip != null)
                    LoadControlLanguage(button.ToolTip as FrameworkElement);
            }
            else if (element is RibbonSplitButton)
            {
                LoadRibbonSplitButtonLanguage(element as RibbonSplitButton);
            }
            else if (element is RibbonGalleryCategory)
            {
                LoadRibbonGalleryCategoryLanguage(element as RibbonGalleryCategory);
            }
            else if (element is RibbonGroup)
            {
                LoadRibbonGroupLanguage(element as RibbonGroup);
            }
            else if (element is RibbonTab)
            {
                LoadRibbonTabLanguage(element as RibbonTab);
            }

        }

        #region 根据控件类型加载控件语言
        /// <summary>
        /// Each column's header comes from its own Lang key, because columns are not
        /// FrameworkElements and the tree walkers never visit them.
        /// </summary>
        private static void LoadDataGrid(DataGrid grid)
        {
            foreach (var col in grid.Columns)
            {
                LoadDataGridTemplateColumn(col);
            }
        }

        private static void LoadDataGridTemplateColumn(DataGridColumn column)
        {
            // Columns, like every setter below except TextBox, require Lang to be set, because
            // ToString is called on its value directly. A key with no translation leaves the
            // existing header.
            string keyHeader = column.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(keyHeader))
            {
                column.Header = dicLanguage[keyHeader];
            }
        }
        /// <summary>
        /// 设置Window的语言
        /// </summary>
        /// <param name="win"></param>
        private static void LoadWinLanguage(Window win)
        {
            // The window's Lang key controls its Title, leaving its content to the tree walk.
            string key = win.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                win.Title = dicLanguage[key];
            }
        }

        /// <summary>
        /// 设置Page页面元素的语言
        /// </summary>
        private static void LoadPageLanguage()
        {

        }

        /// <summary>
        /// 设置Button的语言
        /// </summary>
        /// <param name="btn"></param>
        private static void LoadButtonLanguage(Button btn)
        {
            string key = btn.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                btn.Content = dicLanguage[key];
            }
        }

        /// <summary>
        /// 设置TextBlock的语言
        /// </summary>
        /// <param name="tb"></param>
        private static void LoadTextBlockLanguage(TextBlock tb)
        {
            string key = tb.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                tb.Text = dicLanguage[key];
            }

        }

        private static void LoadDataGridLanguage(DataGrid tb)
        {
        }

        /// <summary>
        /// 设置ComboBox语言
        /// </summary>
        /// <param name="cb"></param>
        private static void LoadComboBoxLanguage(ComboBox cb)
        {
            // The translation for a ComboBox is a comma-separated list that becomes the items.
            string key = cb.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                // The selected index is captured before ItemsSource is replaced, so the generic
                // branch can restore the same position in the translated list.
                int selectIndex = cb.SelectedIndex;
                string[] array = new string[] { };
                array = dicLanguage[key].Split(',');
                // Key "W10006" fills the box from the area table in the database instead of from
                // the split text.
                if (key == "W10006")
                {
                    int listCount;
                    // If the first translated item contains any Latin letter, each area shows
                    // AreaName; otherwise it shows Remark.
                    Regex r = new Regex("[a-zA-Z]+");
                    bool ifEnglish = r.IsMatch(array[0]);
                    var tempList = new List<AreaVM>();
                    DBAreaHelper.Init().GetArea(out listCount).ForEach(x =>
                    {
                        // IDs are shifted down by one from Area_ID: a row with Area_ID 1 gets ID
                        // 0.
                        AreaVM tempArea = new AreaVM(x.Area_ID - 1, ifEnglish ? x.AreaName : x.Remark);
                        tempList.Add(tempArea);
                    });
                    cb.ItemsSource = tempList;
                    // These member paths are matched by name against AreaVM's properties, so they
                    // must keep the exact spelling used there.
                    cb.DisplayMemberPath = "DispalyName";
                    cb.SelectedValuePath = "ID";
                    if (ProjectHelper.GetCurrProject() != null)
                    {
                        var indextemp = (int)ProjectHelper.GetCurrProject().m_ProjectContext.m_Area - 1;
                        var containsIndex = tempList.FindIndex(p => p.ID == ((int)ProjectHelper.GetCurrProject().m_ProjectContext.m_Area) - 1);
                    }
                    // With no current project the first area is selected. Otherwise the item whose
                    // ID equals the project's m_Area minus one is selected; for m_Area 3 that is
                    // ID 2. FindIndex returns -1 when nothing matches, which leaves no selection.
                    cb.SelectedIndex = ProjectHelper.GetCurrProject() == null
                        ? 0 : tempList.FindIndex(p => p.ID == ((int)ProjectHelper.GetCurrProject().m_ProjectContext.m_Area) - 1);
                }
                else
                {
                    // The string array replaces ItemsSource; the previous index is reapplied by
                    // position, not by value.
                    cb.ItemsSource = array;
                    cb.SelectedIndex = selectIndex;
                }
            }

        }

        /// <summary>
        /// 设置TabControl的语言
        /// </summary>
        /// <param name="tc"></param>
        private static void LoadTabControlLanguage(TabItem tc)
        {
            // Sets a TabItem header from its Lang key; LoadControlLanguage uses
            // LoadTabItemLanguage for TabItems instead.
            string key = tc.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                tc.Header = dicLanguage[key];
            }
        }

        /// <summary>
        /// 设置GroupBox的语言
        /// </summary>
        /// <param name="gb"></param>
        private static void LoadGroupBoxLanguage(GroupBox gb)
        {
            // GroupBox text lives in Header, not Content.
            string key = gb.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                gb.Header = dicLanguage[key];
            }
        }

        /// <summary>
        /// 设置RadioButton的语言
        /// </summary>
        /// <param name="rd"></param>
        private static void LoadRadioButtonLanguage(RadioButton rd)
        {
            string key = rd.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                rd.Content = dicLanguage[key];
            }
        }

        /// <summary>
        /// 设置CheckBox的语言
        /// </summary>
        /// <param name="Chk"></param>
        private static void LoadCheckBoxLanguage(CheckBox Chk)
        {
            // A Lang value of the form "contentKey,toolTipKey" sets both Content and ToolTip. For
            // "K1,K2", K1 gives the content and K2 the tooltip; any third part is ignored.
            string key = Chk.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (key.Contains(","))
            {
                // A value with a comma always splits into at least two parts. With a trailing
                // comma, keys[1] is empty and simply isn't found.
                string[] keys = key.Split(',');
                if (dicLanguage.ContainsKey(keys[0]))
                {
                    Chk.Content = dicLanguage[keys[0]];
                }
                if (dicLanguage.ContainsKey(keys[1]))
                {                //--------------------------为了通过方法获取ToolTip的语言
                    Chk.ToolTip = dicLanguage[keys[1]];
                }
            }
            else
            {
                // Without a comma the whole value is a single content key and the ToolTip is left
                // unchanged.
                if (dicLanguage.ContainsKey(key))
                {
                    Chk.Content = dicLanguage[key];
                }
            }
        }

        /// <summary>
        /// 设置TabItem的语言
        /// </summary>
        /// <param name="tb"></param>
        private static void LoadTabItemLanguage(TabItem tb)
        {
            string key = tb.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                tb.Header = dicLanguage[key];
            }

        }

        /// <summary>
        /// 设置MenuItem的语言
        /// </summary>
        /// <param name="MI"></param>
        private static void LoadMenuItemLanguage(MenuItem MI)
        {
            string key = MI.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                MI.Header = dicLanguage[key];
            }

        }

        /// <summary>
        /// 设置Image的语言(主要是设置Image的ToolTip多语言)
        /// </summary>
        /// <param name="image"></param>
        private static void LoadImageLanguage(Image image)
        {
            // For images the key translates the ToolTip, since an Image has no text of its own.
            string key = image.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                image.ToolTip = dicLanguage[key];
            }

        }
        private static void LoadTextBoxLanguage(TextBox textBox)
        {
            // TextBox is the only setter that tolerates a missing Lang value; when it is null, the
            // box is skipped.
            if (textBox.GetValue(ViewCommon.ControlInfo.LangProperty) != null)
            {
                string key = textBox.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
                if (dicLanguage.ContainsKey(key))
                {
                    // A found translation overwrites the whole Text, replacing whatever the box
                    // held.
                    textBox.Text = dicLanguage[key];
                }
            }
        }
        private static void LoadToolTipLanguage(ToolTip toolTip)
        {
            // The ToolTip's Content is replaced by the translated text.
            string key = toolTip.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                toolTip.Content = dicLanguage[key];
            }
        }

        private static void LoadRibbonButtonLanguage(RibbonButton button)
        {
            // Ribbon buttons show their text through Label rather than Content.
            string key = button.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                button.Label = dicLanguage[key];
            }
        }


        private static void LoadRibbonToggleButtonLanguage(RibbonToggleButton button)
        {
            // Translates the Label; LoadControlLanguage then translates a FrameworkElement ToolTip
            // separately.
            string key = button.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                button.Label = dicLanguage[key];
            }
        }

        private static void LoadRibbonSplitButtonLanguage(RibbonSplitButton button)
        {
            // Ribbon split buttons also show their text through Label.
            string key = button.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                button.Label = dicLanguage[key];
            }
        }

        private static void LoadRibbonGalleryCategoryLanguage(RibbonGalleryCategory button)
        {
            // Gallery categories show their text through Header.
            string key = button.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {

                button.Header = dicLanguage[key];

            }
        }
        private static void LoadRibbonGroupLanguage(RibbonGroup group)
        {
            // Ribbon groups show their text through Header.
            string key = group.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                group.Header = dicLanguage[key];
            }
        }
        private static void LoadRibbonTabLanguage(RibbonTab tab)
        {
            // Ribbon tabs show their text through Header.
            string key = tab.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                tab.Header = dicLanguage[key];
            }
        }
        private static void LoadRibbonCheckBox(RibbonCheckBox checkBox)
        {
            // RibbonCheckBox uses Label and, unlike LoadCheckBoxLanguage, takes no comma-separated
            // tooltip key.
            string key = checkBox.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();
            if (dicLanguage.ContainsKey(key))
            {
                checkBox.Label = dicLanguage[key];
            }
        }

        /// <summary>
        /// 设置ListBox多语言
        /// </summary>
        /// <param name="listbox"></param>
        private static void LoadListBoxLanguage(ListBox listbox)
        {
            // Translates the generated container of each item. Items whose container has not been
            // generated yet (ContainerFromItem returns null) are skipped.
            foreach (var item in listbox.Items)
            {
                ListBoxItem Element = listbox.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                if (Element != null)
                {
                    // Forcing layout on an unloaded container applies its template, so the visual
                    // children that LoadLang walks exist.
                    if (!Element.IsLoaded)
                    {
                        Element.UpdateLayout();
                    }
                    LoadLang(Element);
                }
            }
        }

        private static void LoadListViewLanguage(ListView listbox)
        {
            // Only GridView columns are translated, each header from the column's own Lang key. A
            // ListView using another View is left as it is.
            GridView view = listbox.View as GridView;
            if (view != null)
            {
                foreach (GridViewColumn gvc in view.Columns)
                {
                    string key = gvc.GetValue(ViewCommon.ControlInfo.LangProperty).ToString();

                    if (dicLanguage.ContainsKey(key))
                    {
                        gvc.Header = dicLanguage[key];
                    }
                }
            }
        }
        /// <summary>
        /// Combines both walks for list containers: a logical-tree pass from this element, then a
        /// recursive visual-tree pass that repeats it for each visual child. An element reachable
        /// both ways may be translated more than once.
        /// </summary>
        private static void LoadLang(FrameworkElement Element)
        {
            GetNextElement(Element);
            int count = VisualTreeHelper.GetChildrenCount(Element);
            if (count > 0)
            {
                for (var i = 0; i < count; i++)
                {
                    DependencyObject d = VisualTreeHelper.GetChild(Element, i);
                    if (d is FrameworkElement)
                    {
                        LoadLang(d as FrameworkElement);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search that checks each child before descending into it, returning the first
        /// visual descendant of type T, or null if there is none. obj itself is never returned.
        /// </summary>
        public static T FindFirstVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            for (var index = 0; index < VisualTreeHelper.GetChildrenCount(obj); ++index)
            {
                var depObj = VisualTreeHelper.GetChild(obj, index);
                if (depObj != null && depObj is T)
                    return (T)depObj;

                var returnStatement = FindFirstVisualChild<T>(depObj);
                if (returnStatement != null)
                    return returnStatement;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// 读取支持的语言种类
        /// </summary>
        public static void getXMLLanguageList()
        {
            // The list is loaded only once per process; later calls return at once, even after the
            // file on disk changes.
            if (languageList.Count > 0)
            {
                return;
            }
            else
            {
                // The XML is loaded outside any try, so a missing or malformed config file
                // propagates to the caller.
                XDocument XMLDoc = XDocument.Load(LanguageXMLPath);
                XElement X_Root = XMLDoc.Root; //<Langugage> root根节点

                IEnumerable<XElement> X_Language = X_Root.Elements("Language");
                foreach (XElement node in X_Language)
                {
                    // XAttribute.ToString yields name="value", so splitting on the double quote
                    // and taking element 1 extracts the value; name="English" becomes English. The
                    // element's text is the content file name.
                    string att = node.Attribute("name").ToString();
                    // A repeated language name makes Dictionary.Add throw, which also propagates.
                    languageList.Add(att.Split("\"".ToCharArray())[1], node.Value);
                }
            }
        }

        /// <summary>
        /// Rewrites the whole config file from languageList, with a Root element holding one
        /// Language element per entry. Each element has a name attribute and the file name as its
        /// text.
        /// </summary>
        public static void writeLanguage()
        {
            XDocument XMLDoc = new XDocument();
            XElement X_Root = new XElement("Root");  //新建Root节点

            XMLDoc.Add(X_Root);
            foreach (KeyValuePair<string, string> nodeStr in languageList)
            {
                XElement xe = new XElement("Language", nodeStr.Value);
                xe.SetAttributeValue("name", nodeStr.Key);
                X_Root.Add(xe);
            }
            // The user-folder copy is saved first, and any save failure propagates. Only the
            // following copy into the application's Resourse\Config folder has its errors ignored.
            XMLDoc.Save(LanguageXMLPath);
            try
            {
                System.IO.File.Copy(LanguageXMLPath, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resourse", "Config", "Language.xml"), true);
            }
            catch
            { }
        }

        /// <summary>
        /// 删除语言
        /// </summary>
        /// <param name="languageName"></param>
        public static void deleteLanguage(string languageName)
        {
            // Removes the Language entry whose name attribute matches, then deletes that
            // language's content file from both the user content folder and the application's
            // Resourse\Language folder.
            XDocument XMLDoc = XDocument.Load(LanguageXMLPath);

            // Only the first matching entry is removed; any later entries with the same name
            // remain in the file.
            var query = XMLDoc.Descendants("Language").FirstOrDefault
                (item => item.Attribute("name").Value == languageName);
            if (query != null)
            {
                // The file name is read before Remove, because the removed element is needed to
                // locate the files to delete.
                string path = query.Value;
                query.Remove();
                XMLDoc.Save(LanguageXMLPath);

                string path1 = System.IO.Path.Combine(LanguageContentPath, path);
                try
                {
                    // Each deletion is guarded separately, so a failure in one folder does not
                    // stop the other.
                    if (System.IO.File.Exists(path1))
                        System.IO.File.Delete(path1);
                }
                catch
                { }

                string path2 = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resourse", "Language", path);
                try
                {
                    if (System.IO.File.Exists(path2))
                        System.IO.File.Delete(path2);
                }
                catch
                { }

            }
            else
            {
                // With no match, message L0018 is shown and the unchanged document is saved back.
                PageCommon.ShowMsg(GetControlLanguage("L0018"));  //删除元素为空。
                XMLDoc.Save(LanguageXMLPath);
            }
            // In both branches the saved config is then copied into the application folder,
            // ignoring failures.
            try
            {
                System.IO.File.Copy(LanguageXMLPath, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resourse", "Config", "Language.xml"), true);
            }
            catch
            { }
        }

        /// <summary>
        /// 更新语言文件内容
        /// </summary>
        /// <param name="languageContentCollection"></param>
        /// <param name="newLanguageFileName"></param>
        public static void writeLanguageContent(ObservableCollection<LanguageSetting> languageContentCollection, string newLanguageFileName)
        {
            // Builds a new content file whose strings root holds one string element per entry,
            // keyed by m_Key. Any exception skips the save and the success message without being
            // reported.
            try
            {
                XDocument XMLDoc = new XDocument();
                XElement X_Root = new XElement("strings");  //新建Root节点

                XMLDoc.Add(X_Root);
                foreach (var listItem in languageContentCollection)
                {
                    XElement xe = null;
                    // Blank new text falls back to the current language's text, so every key is
                    // still written. A null m_NewLanguageContent makes Trim throw, which the outer
                    // catch absorbs.
                    if (string.IsNullOrEmpty(listItem.m_NewLanguageContent.Trim()))
                    {
                        xe = new XElement("string", listItem.m_CurrentLanguageContent);
                    }
                    else
                    {
                        xe = new XElement("string", listItem.m_NewLanguageContent);
                    }
                    xe.SetAttributeValue("Key", listItem.m_Key);
                    X_Root.Add(xe);
                }
                // The file name is appended to the content folder path, overwriting any existing
                // file of that name. The copy into Resourse\Language ignores its own failures.
                XMLDoc.Save(LanguageContentPath + newLanguageFileName);
                try
                {
                    System.IO.File.Copy(LanguageContentPath + newLanguageFileName, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resourse", "Language", newLanguageFileName), true);
                }
                catch
                { }
                // The success message L0012 appears only after the user-folder save succeeds.
                PageCommon.ShowMsg(GetControlLanguage("L0012"));    //保存成功！
            }
            catch (Exception)
            {
            }

        }
    }

    /// <summary>
    /// Empty class with no members.
    /// </summary>
    public class Messenger
    {
    }

}
