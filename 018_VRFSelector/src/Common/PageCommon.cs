/*
 * Static helpers shared by the WPF pages: they navigate the main window's frame, show modal and
 * modeless dialogs, resolve image files under the application folder, and write localized status
 * text into text blocks held on PageConst. They also format numbers, temperatures and times, and
 * deep-copy objects through binary serialization. AddPipingGroup and RemovePipingGroup put a
 * piping group's visuals onto a Canvas and take them off again, and the two must stay in step. The
 * save methods render a canvas into a static bitmap, scale it by the image-clarity preference, and
 * write it out as a PNG; SaveCanvasToImage empties the canvas afterward.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Reflection;
using System.Windows.Controls;
using System.IO;
using VRFSelector.View;
using VRFModel;
using VRFModel.Common;
using VRFCommon;
using VRFSelectionCanvas;
using VRFSelector.View.PipingCompoent;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.UserControls;
using VRFSelector.ViewModel.Model.PipingModel;
using Size = System.Windows.Size;

namespace VRFSelector.Common
{
    /// <summary>
    /// Every member is static and there is no instance state. Most methods read or write static
    /// members of PageConst, so those members must be assigned before the methods run. The only
    /// mutable field here is rtb, and both canvas-saving methods overwrite it.
    /// </summary>
    public class PageCommon
    {
        /// <summary>
        /// Upper bound on width times height that IsSizeSafe accepts. IsSizeSafe returns false only
        /// when the product is strictly greater than this value.
        /// </summary>
        private const int MAX_SAFE_PIXELS = 240863261;

        #region 初始化相关
        /// <summary>
        /// 初始化数据网格固定信息
        /// </summary>
        public static void InitApplication()
        {
            // The result of ReadStaticXML for DataGridConfig.xml is stored in the static
            // PageConst.DsDataGridColumn, so anything that reads that member needs this method to
            // have run first, normally at startup.
            PageConst.DsDataGridColumn = XmlHelper.ReadStaticXML("DataGridConfig.xml");
        }
        #endregion


        #region 通用页面跳转
        /// <summary>
        /// 跳转到指定页面
        /// </summary>
        public static void ShowNavigatePage(string uri)
        {
            // A null MainPage makes this method a silent no-op, so it can be called before the
            // main window exists without throwing.
            if (PageConst.MainPage != null)
            {
                // The string is parsed as a relative URI, for example "View/PageBuilding.xaml".
                // Setting Frame.Source starts navigation and replaces the frame's current content
                // with the page loaded from that path.
                PageConst.MainPage.winFrame.Source = new Uri(uri, UriKind.Relative);
            }
        }

        /// <summary>
        /// 根据按钮名称跳转页面
        /// </summary>
        public static void ShowPage(string name)
        {
            // An empty path means the switch did not choose a XAML page. The final navigation
            // block tests for that case before it sets the frame source.
            var pagepath = string.Empty;
            // Button names are matched exactly and case-sensitively. Any name not listed,
            // including null, falls to the default welcome-page branch.
            switch (name)
            {
                case "BtnBuilding":
                    pagepath = "View/PageBuilding.xaml";
                    break;
                case "BtnIndoorUnits":
                    pagepath = "View/PageIndoor.xaml";
                    break;
                case "BtnOutdoorUnits":
                    pagepath = "View/PageOutdoor.xaml";
                    break;
                // The piping page is not loaded by URI. An instance from PagePiping.CreateInstance
                // is passed to Frame.Navigate, and pagepath stays empty, so the URI step at the
                // end is skipped.
                case "BtnPiping":
                    PagePiping page = PagePiping.CreateInstance();
                    PageConst.MainPage.winFrame.Navigate(page);
                    break;
                case "BtnWring":
                    pagepath = "View/PageWring.xaml";
                    break;
                case "BtnCentralizedController":
                    pagepath = "View/PageCentralizedController.xaml";
                    break;
                case "BtnPreview":
                    pagepath = "View/PagePreview.xaml";
                    break;
                case "BtnReport":
                    pagepath = "View/PageReport.xaml";
                    break;
                case "BtnDrawing":
                    // The drawing page is likewise navigated to as an object from
                    // CreateInstance(false), not as a XAML path. The final block also excludes
                    // this name explicitly.
                    PageDrawing pageDrawing = PageDrawing.CreateInstance(false);
                    PageConst.MainPage.winFrame.Navigate(pageDrawing);
                    break;
                // The default branch selects the welcome page and collapses the project name and
                // its separator. The header height set here can still be changed by the check that
                // follows the switch.
                default:
                    pagepath = "View/PageWelcome_New.xaml";
                    PageConst.MainPage.HeadMenu.Height = new GridLength(0);
                    // The project name text is reset to the localized string for key W60007 before
                    // it is hidden.
                    PageConst.MainPage.ProjectName.Text = LanguageHelper.GetControlLanguage("W60007");
                    PageConst.MainPage.ProjectName.Visibility = Visibility.Collapsed;
                    PageConst.MainPage.ProjectNameSplit.Visibility = Visibility.Collapsed;
                    break;
            }

            // This runs after the switch, so its header height is the one that stays. Only a name
            // containing "pageWelcome", matched case-sensitively, gives a 0-high header; every
            // other name gives a header 35 units high.
            if (!name.Contains("pageWelcome"))
            {
                PageConst.MainPage.HeadMenu.Height = new GridLength(35);
            }
            else
            {
                PageConst.MainPage.HeadMenu.Height = new GridLength(0);
            }

            // A XAML path is loaded only when the main page exists and a path was chosen. For
            // example, "BtnReport" sets Source to "View/PageReport.xaml", while "BtnPiping" and
            // "BtnDrawing" have already navigated inside the switch.
            if (PageConst.MainPage != null && !string.IsNullOrEmpty(pagepath) && name != "BtnPiping" && name != "BtnDrawing")
            {
                PageConst.MainPage.winFrame.Source = new Uri(pagepath, UriKind.Relative);
            }
        }
        #endregion

        #region 对话框、消息框相关

        /// <summary>
        /// 显示自定义对话框
        /// </summary>
        public static bool? ShowDialog(string msg)
        {
            // The message box comes from UCMessgaeBox.CreateDiolog with the given text and is then
            // shown modally, so this method blocks until the user closes it.
            var Dialog = UCMessgaeBox.CreateDiolog(msg);
            Dialog.ShowDialog();
            // The nullable Result is whatever the dialog set before it closed. It is passed back
            // unchanged, so callers must handle true, false and null.
            var Result = Dialog.Result;
            return Result;
        }

        /// <summary>
        /// 显示对话框
        /// </summary>
        public static void ShowDialog(Window win)
        {
            // A null window is ignored. The modal result of ShowDialog is discarded, so callers
            // that need it must call ShowDialog on the window themselves.
            if (win != null)
            {
                win.ShowDialog();
            }
        }

        /// <summary>
        /// 非模式窗口显示
        /// </summary>
        public static void Show(Window win)
        {
            // Show is modeless: it returns at once and the window stays open next to its owner. A
            // null window is ignored.
            if (win != null)
            {
                win.Show();
            }
        }
        #endregion

        #region 加载资源相关
        /// <summary>
        /// 获取图片的完整路径
        /// </summary>
        public static string LoadImg(string path)
        {
            // Images are looked up in the Resourse\Image folder under the application base
            // directory. The folder name is used exactly as spelled here.
            var relativePath = @"Resourse\Image\";
            // The path is built by plain string concatenation, not Path.Combine. For example,
            // "logo.png" becomes BaseDirectory + "Resourse\Image\logo.png", so path should be a
            // file name or a subpath with backslashes and no leading separator.
            var fullPath = AppDomain.CurrentDomain.BaseDirectory + relativePath + path;

            // The path is returned only if the file exists. Callers get an empty string, not an
            // exception, for a missing image and should check for it before building a URI.
            if (File.Exists(fullPath))
            {
                return fullPath;
            }
            return string.Empty;
        }

        /// <summary>
        /// 读取资源
        /// </summary>
        public static ImageSource LoadImgSourse(string path)
        {
            // Uses the same folder convention as LoadImg but makes no existence check, so what
            // happens for a missing file depends on how BitmapImage loads from the URI.
            var relativePath = @"Resourse\Image\";
            var fullPath = AppDomain.CurrentDomain.BaseDirectory + relativePath + path;
            // new Uri(fullPath) needs an absolute path. BaseDirectory supplies it, so the result
            // is a file URI for the image.
            ImageSource imgSource = new BitmapImage(new Uri(fullPath));
            return imgSource;
        }
        #endregion

        #region 页面消息右下角信息提示框相关
        /// <summary>
        /// 显示多语言命令
        /// </summary>
        public static void ShowMsg(Mes msg)
        {
            // Only the first tip in the Mes is turned into text; see the private GetMessagae(Mes).
            // A Mes with no tips yields an empty string, which clears the status text.
            string retMsg = GetMessagae(msg);
            PageConst.TxtMsg.Text = retMsg;
        }

        /// <summary>
        /// 显示非多语言命令
        /// </summary>
        public static void ShowMsg(string msg)
        {
            // The string is shown as given, with no language lookup. PageConst.TxtMsg must already
            // refer to a live text block.
            PageConst.TxtMsg.Text = msg;
        }

        /// <summary>
        /// 显示多语言命令
        /// </summary>
        public static string GetMessagae(string LangKey, object paramters)
        {
            // LangKey is used as a resource key for LanguageHelper. The initial assignment is
            // replaced in both branches below.
            var retMsg = LangKey;
            // With no parameters the localized string is returned as is, so any {0}-style
            // placeholders in it are left unfilled.
            if (paramters == null)
            {
                retMsg = LanguageHelper.GetControlLanguage(LangKey);
            }
            else
            {
                // A non-null paramters must be an object[]; any other type becomes null through
                // the as-cast, and string.Format rejects a null argument array with
                // ArgumentNullException. For example, a localized "{0} of {1}" with new object[] {
                // 2, 5 } gives "2 of 5".
                var p = paramters as object[];
                retMsg = string.Format(LanguageHelper.GetControlLanguage(LangKey), p);
            }
            return retMsg;
        }

        /// <summary>
        /// 显示关于信息框
        /// </summary>
        public static bool? ShowDialogAbout(string msg)
        {
            // The about box from UCMessgaeBoxAbout.CreateDiolog is shown modally and blocks until
            // it is closed.
            var Dialog = UCMessgaeBoxAbout.CreateDiolog(msg);
            Dialog.ShowDialog();

            // True is returned whatever the user did, so this result says nothing about how the
            // dialog was closed.
            return true;
        }
        #endregion

        #region 进度条
        /// <summary>
        /// 显示模块对话框加载进度条
        /// </summary>
        public static UCMessgaeBoxLoading ShowDialogProgress(string msg)
        {
            // This method only creates the loading dialog and hands it back; it does not call Show
            // here. The caller decides when to display it and is responsible for closing it when
            // the work finishes.
            UCMessgaeBoxLoading Dialog = UCMessgaeBoxLoading.CreateDiolog(msg);
            return Dialog;
        }
        #endregion

        #region 室外机编辑提示
        /// <summary>
        /// 显示多语言命令
        /// </summary>
        public static void ShowEditOutdoorMsg(Mes msg)
        {
            // Same lookup as ShowMsg(Mes), but the text goes to PageConst.TxtEditOduMsg, the
            // outdoor-unit editing message, instead of the general TxtMsg.
            string retMsg = GetMessagae(msg);
            PageConst.TxtEditOduMsg.Text = retMsg;
        }

        /// <summary>
        /// 显示多语言命令
        /// </summary>
        public static void ShowMsg(Tip tip)
        {
            // This ShowMsg overload takes a single Tip. Unlike the Mes and string overloads, it
            // writes to TxtEditOduMsg, not TxtMsg.
            var retMsg = string.Empty;
            if (tip.m_Paramters == null)
            {
                // With null parameters the localized text for m_LangKey is used unformatted.
                retMsg = LanguageHelper.GetControlLanguage(tip.m_LangKey);
            }
            else
            {
                // m_Paramters is cast to object[], so it must be an object[] when it is not null.
                // Other types become a null array, which string.Format rejects.
                retMsg = string.Format(LanguageHelper.GetControlLanguage(tip.m_LangKey), tip.m_Paramters as object[]);
            }
            PageConst.TxtEditOduMsg.Text = retMsg;
        }

        /// <summary>
        /// 获取国际化语言后的字符串。
        /// </summary>
        /// <param name="msg">Mes类型。(此类型为国际化字符串转换类)</param>
        /// <returns>国际化之后的字符串。</returns>
        private static string GetMessagae(Mes msg)
        {
            // Starts empty so that a Mes without tips gives an empty string rather than null.
            var retMsg = string.Empty;
            // Only index 0 is read; any further tips in m_Tips are ignored by every caller of this
            // method.
            if (msg.m_Tips.Count > 0)
            {
                var tip = msg.m_Tips[0];
                // Same rule as the public overloads: with null parameters the localized string is
                // used verbatim, otherwise it is used as a composite format string.
                if (tip.m_Paramters == null)
                {
                    retMsg = LanguageHelper.GetControlLanguage(tip.m_LangKey);
                }
                else
                {
                    retMsg = string.Format(LanguageHelper.GetControlLanguage(tip.m_LangKey), tip.m_Paramters as object[]);
                }
            }
            return retMsg;
        }
        #endregion

        #region 深拷贝
        /// <summary>
        /// 深拷贝诶
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static object DeepClone(object obj)
        {
            // The whole object graph is written into an in-memory stream and read straight back,
            // which yields new instances of every serialized object. The stream is disposed when
            // the using block ends.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // BinaryFormatter has no surrogate selector here, and its streaming context is
                // marked Clone, which serialization callbacks on the types can test. Every type
                // reached from obj must be marked [Serializable], or Serialize throws
                // SerializationException.
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
                formatter.Serialize(memoryStream, obj);
                // The stream must be rewound to position 0 after writing. Otherwise Deserialize
                // would start reading at the end of the data and fail.
                memoryStream.Position = 0;
                // The copy is returned as object, so callers cast it back. Fields marked
                // [NonSerialized] come back with their default values.
                return formatter.Deserialize(memoryStream);
            }
        }
        #endregion

        #region 数据格式化
        /// <summary>
        /// 两个小数位
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static double DoubleToString(double num)
        {
            // "{0:N2}" rounds to two decimals and inserts group separators using the current
            // culture. For example, 1234.567 becomes "1,234.57" under an English culture.
            string srNum = string.Format("{0:N2}", num);
            return Convert.ToDouble(srNum);
        }

        /// <summary>
        /// 只允许两个小数位
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static string ConvertToString(double num)
        {
            // The text keeps the culture's group separators and always shows two decimals. For
            // example, 1234.5 becomes "1,234.50" and 0 becomes "0.00" under an English culture.
            string srNum = string.Format("{0:N2}", num);
            return srNum;
        }

        /// <summary>
        /// Parses with the current culture. double.TryParse sets its out value to 0 on failure, so
        /// null, empty or non-numeric input returns 0, and the NaN set below does not survive the
        /// call.
        /// </summary>
        public static double ConvertToDouble(string str)
        {
            double value = double.NaN;
            bool success = double.TryParse(str, out value);

            return value;
        }

        //将温度转换为带温度符号的显示值
        public static string ConvertTemp(string Temp)
        {
            // The comparison is exact and case-sensitive: only "F" and "C" map to a degree sign,
            // and anything else, including "f" or null, returns an empty string.
            if (Temp == "F")
                return "℉";
            else if (Temp == "C")
                return "℃";
            else
                return "";
        }

        /// <summary>
        /// 获取小数位标识符
        /// </summary>
        /// <returns></returns>
        public static char GetDecimalsSymbol()
        {
            // Formatting the fixed value 0.5 with the current culture shows which character that
            // culture uses between the integer and fractional parts.
            double d = 0.5;
            // ToString uses the current culture, so the result is "0.5", "0,5", or a form with
            // some other separator character.
            string str = d.ToString();
            char c = '.';
            if (str.Contains("."))
            {
                c = '.';
            }
            else if (str.Contains(","))
            {
                c = ',';
            }
            else
            {
                // For any other separator, the character after the leading "0" is taken. For
                // example, a culture printing "0·5" gives '·'.
                c = str[1];
            }
            return c;
        }
        #endregion 数据格式化

        #region 获取UTC时间

        /// <summary>
        /// 获取UTC时间，默认是差8个小时
        /// </summary>
        /// <param name="localTime"></param>
        /// <returns></returns>
        public static DateTime GetUTCTime(DateTime localTime)
        {
            // ToUniversalTime applies the offset of the machine's time zone. A value whose Kind is
            // Utc is returned unchanged, and Unspecified is treated as local time.
            DateTime utcTime = localTime.ToUniversalTime();
            return utcTime;
        }

        /// <summary>
        /// 获取当前系统的时间
        /// </summary>
        /// <param name="utcTime"></param>
        /// <returns></returns>
        public static DateTime GetLocalTime(DateTime utcTime)
        {
            // ToLocalTime converts using the machine's time zone. A value whose Kind is already
            // Local is returned unchanged, and Unspecified is treated as UTC.
            DateTime localTime = utcTime.ToLocalTime();
            return localTime;
        }
        #endregion

        #region 获取ProjectGuid

        /// <summary>
        /// Returns the string from the GuidAttribute of the assembly this code is compiled into,
        /// not the entry assembly.
        /// </summary>
        public static string GetProjectGuid()
        {
            // GetCustomAttribute returns null when the assembly has no GuidAttribute.
            Attribute attribute = Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(GuidAttribute));
            // If the attribute is missing, the as-cast gives null and reading Value throws
            // NullReferenceException, so the assembly needs the attribute.
            string projectGuid = (attribute as GuidAttribute).Value;
            return projectGuid;
        }

        #endregion


        #region 管路数据配置相关

        /// <summary>
        /// 添加当前页面管路组件
        /// </summary>
        public static void AddPipingGroup(Canvas PipingCanvas, PipingGroup PipingGroups)
        {
            // Each element of the group contributes its attached visuals first, and the element
            // itself is added after them. A Canvas draws later children above earlier ones when
            // ZIndex is equal, so each device sits on top of its own pipes and labels.
            foreach (VP_BaseDevELe element in PipingGroups.m_EleColl)
            {
                // Types without a case here, such as XDev, only get the element itself added by
                // the line after the switch.
                switch (element.m_Type)
                {
                    // Only the outdoor unit flagged m_IsLast gets its unit label on the canvas.
                    // The other outdoor units in the group are added without one.
                    case PipingCompoentType.ODU:
                        var odu = element as VP_ODU;
                        if (odu.m_IsLast)
                        {
                            PipingCanvas.Children.Add(odu.m_UnitMark);
                        }
                        break;
                    // Indoor units add their height-difference control and unit label. Both are
                    // added unconditionally, so both must be non-null, because adding a null child
                    // throws.
                    case PipingCompoentType.IDU:
                        var idu = element as VP_IDU;
                        PipingCanvas.Children.Add(idu.m_ctlHeightDiff);
                        PipingCanvas.Children.Add(idu.m_UnitMark);
                        break;
                    // The AHU kit's liquid and low-pressure gas pipes are each optional. When a
                    // pipe exists, its diameter label and length-and-elbow label go with it.
                    case PipingCompoentType.AHUKIT:
                        var ahukit = element as VP_AHUKIT;
                        PipingCanvas.Children.Add(ahukit.m_ctlHeightDiff);
                        PipingCanvas.Children.Add(ahukit.m_UnitMark);
                        if (ahukit.m_PipeLiquidToAHU != null)
                        {
                            PipingCanvas.Children.Add(ahukit.m_PipeLiquidToAHU);
                            PipingCanvas.Children.Add(ahukit.m_PipeLiquidToAHU.m_PipingDiameter);
                            PipingCanvas.Children.Add(ahukit.m_PipeLiquidToAHU.m_PipingLengthAndElbow);
                        }
                        if (ahukit.m_PipeGaseLowToAHU != null)
                        {
                            PipingCanvas.Children.Add(ahukit.m_PipeGaseLowToAHU);
                            PipingCanvas.Children.Add(ahukit.m_PipeGaseLowToAHU.m_PipingDiameter);
                            PipingCanvas.Children.Add(ahukit.m_PipeGaseLowToAHU.m_PipingLengthAndElbow);
                        }
                        break;
                    // The combined kit adds its unit label and height-difference control. The kit
                    // element is added after the switch.
                    case PipingCompoentType.CombineKIT:
                        var kit = element as VP_CombineKIT;
                        PipingCanvas.Children.Add(kit.m_UnitMark);
                        PipingCanvas.Children.Add(kit.m_ctlHeightDiff);
                        break;
                    // The Y-branch combined kit always adds both pipes, their symmetry copies and
                    // the liquid pipe to the AHU, with all their labels, so all of them must be
                    // non-null. Only the low-pressure gas pipe is checked for null.
                    case PipingCompoentType.BranchYCombineKIT:
                        var combineKit = element as VP_BranchYCombinedKIT;
                        PipingCanvas.Children.Add(combineKit.m_BranchNameAndModel);
                        PipingCanvas.Children.Add(combineKit.m_VarPipe_T);
                        PipingCanvas.Children.Add(combineKit.m_VarPipe_1);
                        PipingCanvas.Children.Add(combineKit.m_VarPipe_2);
                        PipingCanvas.Children.Add(combineKit.m_Pipe1);
                        PipingCanvas.Children.Add(combineKit.m_Pipe2);
                        PipingCanvas.Children.Add(combineKit.m_Pipe1.m_PipingDiameter);
                        PipingCanvas.Children.Add(combineKit.m_Pipe1.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(combineKit.m_Pipe2.m_PipingDiameter);
                        PipingCanvas.Children.Add(combineKit.m_Pipe2.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(combineKit.m_PipeLiquidToAHU);
                        PipingCanvas.Children.Add(combineKit.m_PipeLiquidToAHU.m_PipingDiameter);
                        PipingCanvas.Children.Add(combineKit.m_PipeLiquidToAHU.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(combineKit.m_Pipe1Symmetry);
                        PipingCanvas.Children.Add(combineKit.m_Pipe2Symmetry);
                        PipingCanvas.Children.Add(combineKit.m_Pipe1Symmetry.m_PipingDiameter);
                        PipingCanvas.Children.Add(combineKit.m_Pipe1Symmetry.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(combineKit.m_Pipe2Symmetry.m_PipingDiameter);
                        PipingCanvas.Children.Add(combineKit.m_Pipe2Symmetry.m_PipingLengthAndElbow);
                        if (combineKit.m_PipeGaseLowToAHU != null)
                        {
                            PipingCanvas.Children.Add(combineKit.m_PipeGaseLowToAHU);
                            PipingCanvas.Children.Add(combineKit.m_PipeGaseLowToAHU.m_PipingDiameter);
                            PipingCanvas.Children.Add(combineKit.m_PipeGaseLowToAHU.m_PipingLengthAndElbow);
                        }
                        break;
                    // BranchY and BranchY_Odr share one layout: name and model label, the variable
                    // pipes T, 1 and 2, then the two outgoing pipes and their labels.
                    case PipingCompoentType.BranchY:
                    case PipingCompoentType.BranchY_Odr:
                        var branchy = element as VP_BranchY;
                        PipingCanvas.Children.Add(branchy.m_BranchNameAndModel);
                        PipingCanvas.Children.Add(branchy.m_VarPipe_T);
                        PipingCanvas.Children.Add(branchy.m_VarPipe_1);
                        PipingCanvas.Children.Add(branchy.m_VarPipe_2);
                        PipingCanvas.Children.Add(branchy.m_Pipe1);
                        PipingCanvas.Children.Add(branchy.m_Pipe2);
                        PipingCanvas.Children.Add(branchy.m_Pipe1.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchy.m_Pipe1.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(branchy.m_Pipe2.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchy.m_Pipe2.m_PipingLengthAndElbow);
                        // Symmetry pipes are drawn only when both exist. If either is null,
                        // neither is added, which keeps the pair together on the canvas.
                        if (branchy.m_Pipe1Symmetry != null && branchy.m_Pipe2Symmetry != null)
                        {
                            PipingCanvas.Children.Add(branchy.m_Pipe1Symmetry);
                            PipingCanvas.Children.Add(branchy.m_Pipe2Symmetry);
                            PipingCanvas.Children.Add(branchy.m_Pipe1Symmetry.m_PipingDiameter);
                            PipingCanvas.Children.Add(branchy.m_Pipe1Symmetry.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(branchy.m_Pipe2Symmetry.m_PipingDiameter);
                            PipingCanvas.Children.Add(branchy.m_Pipe2Symmetry.m_PipingLengthAndElbow);
                        }
                        break;
                    // The four-way branch adds all four pipes, the five variable pipes (T and 1 to
                    // 4) and every pipe's labels, with no null checks.
                    case PipingCompoentType.BranchT4:
                        var branchT4 = element as VP_BranchT4;
                        PipingCanvas.Children.Add(branchT4.m_BranchNameAndModel);
                        PipingCanvas.Children.Add(branchT4.m_Pipe1);
                        PipingCanvas.Children.Add(branchT4.m_Pipe2);
                        PipingCanvas.Children.Add(branchT4.m_Pipe3);
                        PipingCanvas.Children.Add(branchT4.m_Pipe4);
                        PipingCanvas.Children.Add(branchT4.m_VarPipe_T);
                        PipingCanvas.Children.Add(branchT4.m_VarPipe_1);
                        PipingCanvas.Children.Add(branchT4.m_VarPipe_2);
                        PipingCanvas.Children.Add(branchT4.m_VarPipe_3);
                        PipingCanvas.Children.Add(branchT4.m_VarPipe_4);
                        PipingCanvas.Children.Add(branchT4.m_Pipe1.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchT4.m_Pipe1.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(branchT4.m_Pipe2.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchT4.m_Pipe2.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(branchT4.m_Pipe3.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchT4.m_Pipe3.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(branchT4.m_Pipe4.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchT4.m_Pipe4.m_PipingLengthAndElbow);
                        break;
                    // The eight-way branch follows the same pattern as BranchT4 for eight pipes:
                    // the pipes, the variable pipes T and 1 to 8, then each pipe's diameter and
                    // length labels.
                    case PipingCompoentType.BranchT8:
                        var branchT8 = element as VP_BranchT8;
                        PipingCanvas.Children.Add(branchT8.m_BranchNameAndModel);
                        PipingCanvas.Children.Add(branchT8.m_Pipe1);
                        PipingCanvas.Children.Add(branchT8.m_Pipe2);
                        PipingCanvas.Children.Add(branchT8.m_Pipe3);
                        PipingCanvas.Children.Add(branchT8.m_Pipe4);
                        PipingCanvas.Children.Add(branchT8.m_Pipe5);
                        PipingCanvas.Children.Add(branchT8.m_Pipe6);
                        PipingCanvas.Children.Add(branchT8.m_Pipe7);
                        PipingCanvas.Children.Add(branchT8.m_Pipe8);
                        PipingCanvas.Children.Add(branchT8.m_VarPipe_T);
                        PipingCanvas.Children.Add(branchT8.m_VarPipe_1);
                        PipingCanvas.Children.Add(branchT8.m_VarPipe_2);
                        PipingCanvas.Children.Add(branchT8.m_VarPipe_3);
                        PipingCanvas.Children.Add(branchT8.m_VarPipe_4);
                        PipingCanvas.Children.Add(branchT8.m_VarPipe_5);
                        PipingCanvas.Children.Add(branchT8.m_VarPipe_6);
                        PipingCanvas.Children.Add(branchT8.m_VarPipe_7);
                        PipingCanvas.Children.Add(branchT8.m_VarPipe_8);
                        PipingCanvas.Children.Add(branchT8.m_Pipe1.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchT8.m_Pipe1.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(branchT8.m_Pipe2.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchT8.m_Pipe2.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(branchT8.m_Pipe3.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchT8.m_Pipe3.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(branchT8.m_Pipe4.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchT8.m_Pipe4.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(branchT8.m_Pipe5.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchT8.m_Pipe5.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(branchT8.m_Pipe6.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchT8.m_Pipe6.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(branchT8.m_Pipe7.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchT8.m_Pipe7.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(branchT8.m_Pipe8.m_PipingDiameter);
                        PipingCanvas.Children.Add(branchT8.m_Pipe8.m_PipingLengthAndElbow);
                        break;
                    // The single mode converter always adds its outgoing pipe with its labels. The
                    // continuation pipe m_Pipe_Next is optional.
                    case PipingCompoentType.ModeCvert1:
                        var modeCvert1 = element as VP_ModeCvert1;
                        PipingCanvas.Children.Add(modeCvert1.m_BranchNameAndModel);
                        PipingCanvas.Children.Add(modeCvert1.m_Pipe1);
                        PipingCanvas.Children.Add(modeCvert1.m_Pipe1.m_PipingDiameter);
                        PipingCanvas.Children.Add(modeCvert1.m_Pipe1.m_PipingLengthAndElbow);
                        // m_Pipe_Next is added with its two labels only when it exists. The same
                        // rule holds for every mode-converter case below.
                        if (modeCvert1.m_Pipe_Next != null)
                        {
                            PipingCanvas.Children.Add(modeCvert1.m_Pipe_Next);
                            PipingCanvas.Children.Add(modeCvert1.m_Pipe_Next.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert1.m_Pipe_Next.m_PipingLengthAndElbow);
                        }
                        break;
                    // Both outgoing pipes of the two-port converter are always added. Which labels
                    // accompany them depends on whether m_BranchC exists.
                    case PipingCompoentType.ModeCvert2:
                        var modeCvert2 = element as VP_ModeCvert2;
                        PipingCanvas.Children.Add(modeCvert2.m_BranchNameAndModel);
                        PipingCanvas.Children.Add(modeCvert2.m_Pipe1);
                        PipingCanvas.Children.Add(modeCvert2.m_Pipe2);
                        if (modeCvert2.m_Pipe_Next != null)
                        {
                            PipingCanvas.Children.Add(modeCvert2.m_Pipe_Next);
                            PipingCanvas.Children.Add(modeCvert2.m_Pipe_Next.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert2.m_Pipe_Next.m_PipingLengthAndElbow);
                        }
                        // When m_BranchC exists, its pipe to the indoor unit, name label and
                        // variable pipe T are drawn, and the labels of m_Pipe1 and m_Pipe2 are
                        // left off. Otherwise those two pipes' labels are shown.
                        if (modeCvert2.m_BranchC != null)
                        {
                            PipingCanvas.Children.Add(modeCvert2.m_BranchC);
                            PipingCanvas.Children.Add(modeCvert2.m_BranchC.m_PipeToIDU);
                            PipingCanvas.Children.Add(modeCvert2.m_BranchC.m_BranchNameAndModel);
                            PipingCanvas.Children.Add(modeCvert2.m_BranchC.m_VarPipe_T);
                            PipingCanvas.Children.Add(modeCvert2.m_BranchC.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert2.m_BranchC.m_PipeToIDU.m_PipingLengthAndElbow);
                        }
                        else
                        {
                            PipingCanvas.Children.Add(modeCvert2.m_Pipe1.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert2.m_Pipe1.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert2.m_Pipe2.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert2.m_Pipe2.m_PipingLengthAndElbow);
                        }
                        break;
                    // The four-port converter treats its pipes as two pairs. m_BranchC1 decides
                    // the labels for pipes 1 and 2, and m_BranchC2 decides them for pipes 3 and 4.
                    case PipingCompoentType.ModeCvert4:
                        var modeCvert4 = element as VP_ModeCvert4;
                        PipingCanvas.Children.Add(modeCvert4.m_BranchNameAndModel);
                        PipingCanvas.Children.Add(modeCvert4.m_Pipe1);
                        PipingCanvas.Children.Add(modeCvert4.m_Pipe2);
                        PipingCanvas.Children.Add(modeCvert4.m_Pipe3);
                        PipingCanvas.Children.Add(modeCvert4.m_Pipe4);
                        if (modeCvert4.m_Pipe_Next != null)
                        {
                            PipingCanvas.Children.Add(modeCvert4.m_Pipe_Next);
                            PipingCanvas.Children.Add(modeCvert4.m_Pipe_Next.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert4.m_Pipe_Next.m_PipingLengthAndElbow);
                        }
                        // If BranchC1 exists, its indoor pipe and labels replace the diameter and
                        // length labels of pipes 1 and 2. Those two pipes stay on the canvas
                        // either way.
                        if (modeCvert4.m_BranchC1 != null)
                        {
                            PipingCanvas.Children.Add(modeCvert4.m_BranchC1);
                            PipingCanvas.Children.Add(modeCvert4.m_BranchC1.m_PipeToIDU);
                            PipingCanvas.Children.Add(modeCvert4.m_BranchC1.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert4.m_BranchC1.m_PipeToIDU.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert4.m_BranchC1.m_VarPipe_T);
                        }
                        else
                        {
                            PipingCanvas.Children.Add(modeCvert4.m_Pipe1.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert4.m_Pipe1.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert4.m_Pipe2.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert4.m_Pipe2.m_PipingLengthAndElbow);
                        }
                        // The same choice for the second pair: BranchC2 present means its visuals
                        // are added, and absent means pipes 3 and 4 get their own labels.
                        if (modeCvert4.m_BranchC2 != null)
                        {
                            PipingCanvas.Children.Add(modeCvert4.m_BranchC2);
                            PipingCanvas.Children.Add(modeCvert4.m_BranchC2.m_PipeToIDU);
                            PipingCanvas.Children.Add(modeCvert4.m_BranchC2.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert4.m_BranchC2.m_PipeToIDU.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert4.m_BranchC2.m_VarPipe_T);
                        }
                        else
                        {
                            PipingCanvas.Children.Add(modeCvert4.m_Pipe3.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert4.m_Pipe3.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert4.m_Pipe4.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert4.m_Pipe4.m_PipingLengthAndElbow);
                        }
                        break;
                    // The eight-port converter repeats the pairing across four pairs: C1 covers
                    // pipes 1 and 2, C2 covers 3 and 4, C3 covers 5 and 6, and C4 covers 7 and 8.
                    case PipingCompoentType.ModeCvert8:
                        var modeCvert8 = element as VP_ModeCvert8;
                        PipingCanvas.Children.Add(modeCvert8.m_BranchNameAndModel);
                        PipingCanvas.Children.Add(modeCvert8.m_Pipe1);
                        PipingCanvas.Children.Add(modeCvert8.m_Pipe2);
                        PipingCanvas.Children.Add(modeCvert8.m_Pipe3);
                        PipingCanvas.Children.Add(modeCvert8.m_Pipe4);
                        PipingCanvas.Children.Add(modeCvert8.m_Pipe5);
                        PipingCanvas.Children.Add(modeCvert8.m_Pipe6);
                        PipingCanvas.Children.Add(modeCvert8.m_Pipe7);
                        PipingCanvas.Children.Add(modeCvert8.m_Pipe8);
                        if (modeCvert8.m_Pipe_Next != null)
                        {
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe_Next);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe_Next.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe_Next.m_PipingLengthAndElbow);
                        }
                        // For each of the four pairs below, a present branch adds its indoor pipe,
                        // the pipe's labels and its variable pipe T. An absent branch adds the two
                        // pipes' own labels.
                        if (modeCvert8.m_BranchC1 != null)
                        {
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC1);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC1.m_PipeToIDU);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC1.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC1.m_PipeToIDU.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC1.m_VarPipe_T);
                        }
                        else
                        {
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe1.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe1.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe2.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe2.m_PipingLengthAndElbow);
                        }
                        if (modeCvert8.m_BranchC2 != null)
                        {
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC2);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC2.m_PipeToIDU);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC2.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC2.m_PipeToIDU.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC2.m_VarPipe_T);
                        }
                        else
                        {
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe3.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe3.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe4.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe4.m_PipingLengthAndElbow);
                        }
                        if (modeCvert8.m_BranchC3 != null)
                        {
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC3);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC3.m_PipeToIDU);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC3.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC3.m_PipeToIDU.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC3.m_VarPipe_T);
                        }
                        else
                        {
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe5.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe5.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe6.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe6.m_PipingLengthAndElbow);
                        }
                        if (modeCvert8.m_BranchC4 != null)
                        {
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC4);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC4.m_PipeToIDU);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC4.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC4.m_PipeToIDU.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert8.m_BranchC4.m_VarPipe_T);
                        }
                        else
                        {
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe7.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe7.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe8.m_PipingDiameter);
                            PipingCanvas.Children.Add(modeCvert8.m_Pipe8.m_PipingLengthAndElbow);
                        }
                        break;
                    // The translator always adds its pipe to the water tank, its pipe to the
                    // indoor side, its model and height-difference controls, and both pipes'
                    // labels.
                    case  PipingCompoentType.Translator:
                        var translator = element as VP_Translator;
                        PipingCanvas.Children.Add(translator.m_PipeToWaterTank);
                        PipingCanvas.Children.Add(translator.m_PipeToIdr);
                        PipingCanvas.Children.Add(translator.m_ctlTranslatorModel);
                        PipingCanvas.Children.Add(translator.m_ctlHeightDiff);
                        PipingCanvas.Children.Add(translator.m_PipeToWaterTank.m_PipingDiameter);
                        PipingCanvas.Children.Add(translator.m_PipeToWaterTank.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(translator.m_PipeToIdr.m_PipingDiameter);
                        PipingCanvas.Children.Add(translator.m_PipeToIdr.m_PipingLengthAndElbow);
                        break;
                    // For the generator, the pipe to the outdoor unit is optional. The water pipe
                    // to the next device and its labels are added without a null check.
                    case PipingCompoentType.Generator:
                        var Generator = element as VP_Generator;
                        PipingCanvas.Children.Add(Generator.m_ctlGeneratorModel);
                        PipingCanvas.Children.Add(Generator.m_ctlHeightDiff);
                        if (Generator.m_PipeToODU != null)
                        {
                            PipingCanvas.Children.Add(Generator.m_PipeToODU);
                            PipingCanvas.Children.Add(Generator.m_PipeToODU.m_PipingDiameter);
                            PipingCanvas.Children.Add(Generator.m_PipeToODU.m_PipingLengthAndElbow);
                        }
                        // m_WatertPipeToNext is required for a generator. RemovePipingGroup also
                        // takes it off without checking for null.
                        PipingCanvas.Children.Add(Generator.m_WatertPipeToNext);
                        PipingCanvas.Children.Add(Generator.m_WatertPipeToNext.m_PipingDiameter);
                        PipingCanvas.Children.Add(Generator.m_WatertPipeToNext.m_PipingLengthAndElbow);
                        break;
                    // The heat-recovery generator differs from Generator in that its water pipe
                    // onward is optional and it has no pipe to the outdoor unit.
                    case PipingCompoentType.HRGenerator:
                        var HRGenerator = element as VP_HRGenerator;
                        PipingCanvas.Children.Add(HRGenerator.m_ctlGeneratorModel);
                        PipingCanvas.Children.Add(HRGenerator.m_ctlHeightDiff);
                        if (HRGenerator.m_WatertPipeToNext != null)
                        {
                            PipingCanvas.Children.Add(HRGenerator.m_WatertPipeToNext);
                            PipingCanvas.Children.Add(HRGenerator.m_WatertPipeToNext.m_PipingDiameter);
                            PipingCanvas.Children.Add(HRGenerator.m_WatertPipeToNext.m_PipingLengthAndElbow);
                        }
                        break;
                    // The generator branch adds its pipe to the outdoor unit, both pipes to the
                    // generators, the variable pipes T, 1 and 2, its name label, and every pipe's
                    // labels.
                    case PipingCompoentType.GeneratorBranch:
                        var GeneratorBranch = element as VP_GeneratorBranch;
                        PipingCanvas.Children.Add(GeneratorBranch.m_PipeToODU);
                        PipingCanvas.Children.Add(GeneratorBranch.m_PipeToGenerator1);
                        PipingCanvas.Children.Add(GeneratorBranch.m_PipeToGenerator2);
                        PipingCanvas.Children.Add(GeneratorBranch.m_VarPipe_T);
                        PipingCanvas.Children.Add(GeneratorBranch.m_VarPipe_1);
                        PipingCanvas.Children.Add(GeneratorBranch.m_VarPipe_2);
                        PipingCanvas.Children.Add(GeneratorBranch.m_BranchNameAndModel);
                        PipingCanvas.Children.Add(GeneratorBranch.m_PipeToODU.m_PipingDiameter);
                        PipingCanvas.Children.Add(GeneratorBranch.m_PipeToODU.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(GeneratorBranch.m_PipeToGenerator1.m_PipingDiameter);
                        PipingCanvas.Children.Add(GeneratorBranch.m_PipeToGenerator1.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(GeneratorBranch.m_PipeToGenerator2.m_PipingDiameter);
                        PipingCanvas.Children.Add(GeneratorBranch.m_PipeToGenerator2.m_PipingLengthAndElbow);
                        break;
                    // The tee adds only its two water pipes and their labels, and the tee element
                    // follows after the switch.
                    case PipingCompoentType.SanTong:
                        var SanTong = element as VP_SanTong;
                        PipingCanvas.Children.Add(SanTong.m_WaterPipe1);
                        PipingCanvas.Children.Add(SanTong.m_WaterPipe2);
                        PipingCanvas.Children.Add(SanTong.m_WaterPipe1.m_PipingDiameter);
                        PipingCanvas.Children.Add(SanTong.m_WaterPipe1.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Add(SanTong.m_WaterPipe2.m_PipingDiameter);
                        PipingCanvas.Children.Add(SanTong.m_WaterPipe2.m_PipingLengthAndElbow);
                        break;
                    // The water tank adds its model control and height-difference control.
                    case PipingCompoentType.WaterTank:
                        var WaterTank = element as VP_WaterTank;
                        PipingCanvas.Children.Add(WaterTank.m_ctlWaterTankModel);
                        PipingCanvas.Children.Add(WaterTank.m_ctlHeightDiff);
                        break;
                    // Floor heating adds only its heat-load control besides the element itself.
                    case PipingCompoentType.FloorHeating:
                        var FloorHeating = element as VP_FloorHeating;
                        PipingCanvas.Children.Add(FloorHeating.m_ctlHeatLoad);
                        break;
                }

                // Adding a child that already has a parent panel throws InvalidOperationException.
                // A group must therefore be removed, for example with RemovePipingGroup, before it
                // is added to this or another canvas again.
                PipingCanvas.Children.Add(element);
            }

            // The group's region outline is optional. When present, it is added after all of the
            // group's elements and so draws above them.
            if (PipingGroups.m_GroupRegion != null)
            {
                PipingCanvas.Children.Add(PipingGroups.m_GroupRegion);
            }
        }

        /// <summary>
        /// 移除当前页面管路组件
        /// </summary>
        public static void RemovePipingGroup(Canvas PipingCanvas, PipingGroup PipingGroups)
        {
            // Mirrors AddPipingGroup case by case, so that every visual added for a group is
            // detached again. A change to the visuals of a type in one method needs the same
            // change in the other.
            foreach (VP_BaseDevELe element in PipingGroups.m_EleColl)
            {
                // Any type not listed here only has the element itself removed after the switch.
                switch (element.m_Type)
                {
                    // Only the outdoor unit flagged m_IsLast had a unit label added, so only its
                    // label is removed.
                    case PipingCompoentType.ODU:
                        var odu = element as VP_ODU;
                        if (odu.m_IsLast)
                        {
                            PipingCanvas.Children.Remove(odu.m_UnitMark);
                        }
                        break;
                    case PipingCompoentType.IDU:
                        var idu = element as VP_IDU;
                        PipingCanvas.Children.Remove(idu.m_ctlHeightDiff);
                        PipingCanvas.Children.Remove(idu.m_UnitMark);
                        break;
                    case PipingCompoentType.AHUKIT:
                        var ahukit = element as VP_AHUKIT;
                        PipingCanvas.Children.Remove(ahukit.m_ctlHeightDiff);
                        PipingCanvas.Children.Remove(ahukit.m_UnitMark);
                        if (ahukit.m_PipeLiquidToAHU != null)
                        {
                            PipingCanvas.Children.Remove(ahukit.m_PipeLiquidToAHU);
                            PipingCanvas.Children.Remove(ahukit.m_PipeLiquidToAHU.m_PipingDiameter);
                            PipingCanvas.Children.Remove(ahukit.m_PipeLiquidToAHU.m_PipingLengthAndElbow);
                        }
                        if (ahukit.m_PipeGaseLowToAHU != null)
                        {
                            PipingCanvas.Children.Remove(ahukit.m_PipeGaseLowToAHU);
                            PipingCanvas.Children.Remove(ahukit.m_PipeGaseLowToAHU.m_PipingDiameter);
                            PipingCanvas.Children.Remove(ahukit.m_PipeGaseLowToAHU.m_PipingLengthAndElbow);
                        }
                        break;
                    // The combined-kit element is removed here together with its label and height
                    // control. The line after the switch removes the same element again.
                    case PipingCompoentType.CombineKIT:
                        var kit = element as VP_CombineKIT;
                        PipingCanvas.Children.Remove(kit);
                        PipingCanvas.Children.Remove(kit.m_UnitMark);
                        PipingCanvas.Children.Remove(kit.m_ctlHeightDiff);
                        break;
                    case PipingCompoentType.BranchYCombineKIT:
                        var combineKit = element as VP_BranchYCombinedKIT;
                        PipingCanvas.Children.Remove(combineKit.m_BranchNameAndModel);
                        PipingCanvas.Children.Remove(combineKit.m_VarPipe_T);
                        PipingCanvas.Children.Remove(combineKit.m_VarPipe_1);
                        PipingCanvas.Children.Remove(combineKit.m_VarPipe_2);
                        PipingCanvas.Children.Remove(combineKit.m_Pipe1);
                        PipingCanvas.Children.Remove(combineKit.m_Pipe2);
                        PipingCanvas.Children.Remove(combineKit.m_Pipe1.m_PipingDiameter);
                        PipingCanvas.Children.Remove(combineKit.m_Pipe1.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(combineKit.m_Pipe2.m_PipingDiameter);
                        PipingCanvas.Children.Remove(combineKit.m_Pipe2.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(combineKit.m_PipeLiquidToAHU);
                        PipingCanvas.Children.Remove(combineKit.m_PipeLiquidToAHU.m_PipingDiameter);
                        PipingCanvas.Children.Remove(combineKit.m_PipeLiquidToAHU.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(combineKit.m_Pipe1Symmetry);
                        PipingCanvas.Children.Remove(combineKit.m_Pipe2Symmetry);
                        PipingCanvas.Children.Remove(combineKit.m_Pipe1Symmetry.m_PipingDiameter);
                        PipingCanvas.Children.Remove(combineKit.m_Pipe1Symmetry.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(combineKit.m_Pipe2Symmetry.m_PipingDiameter);
                        PipingCanvas.Children.Remove(combineKit.m_Pipe2Symmetry.m_PipingLengthAndElbow);
                        if (combineKit.m_PipeGaseLowToAHU != null)
                        {
                            PipingCanvas.Children.Remove(combineKit.m_PipeGaseLowToAHU);
                            PipingCanvas.Children.Remove(combineKit.m_PipeGaseLowToAHU.m_PipingDiameter);
                            PipingCanvas.Children.Remove(combineKit.m_PipeGaseLowToAHU.m_PipingLengthAndElbow);
                        }
                        break;
                    // XDev elements have no attached visuals here; only the element itself is
                    // removed.
                    case PipingCompoentType.XDev:
                        var xdev = element as VP_XEle;
                        PipingCanvas.Children.Remove(xdev);
                        break;
                    // Both Y-branch types remove the same set of visuals that AddPipingGroup added
                    // for them.
                    case PipingCompoentType.BranchY:
                    case PipingCompoentType.BranchY_Odr:
                        var branchy = element as VP_BranchY;
                        PipingCanvas.Children.Remove(branchy.m_BranchNameAndModel);
                        PipingCanvas.Children.Remove(branchy.m_VarPipe_T);
                        PipingCanvas.Children.Remove(branchy.m_VarPipe_1);
                        PipingCanvas.Children.Remove(branchy.m_VarPipe_2);
                        PipingCanvas.Children.Remove(branchy.m_Pipe1);
                        PipingCanvas.Children.Remove(branchy.m_Pipe2);
                        PipingCanvas.Children.Remove(branchy.m_Pipe1.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchy.m_Pipe1.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(branchy.m_Pipe2.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchy.m_Pipe2.m_PipingLengthAndElbow);
                        // The same both-or-neither rule as in AddPipingGroup: symmetry pipes are
                        // removed only when both exist.
                        if (branchy.m_Pipe1Symmetry != null && branchy.m_Pipe2Symmetry != null)
                        {
                            PipingCanvas.Children.Remove(branchy.m_Pipe1Symmetry);
                            PipingCanvas.Children.Remove(branchy.m_Pipe2Symmetry);
                            PipingCanvas.Children.Remove(branchy.m_Pipe1Symmetry.m_PipingDiameter);
                            PipingCanvas.Children.Remove(branchy.m_Pipe1Symmetry.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(branchy.m_Pipe2Symmetry.m_PipingDiameter);
                            PipingCanvas.Children.Remove(branchy.m_Pipe2Symmetry.m_PipingLengthAndElbow);
                        }
                        break;
                    case PipingCompoentType.BranchT4:
                        var branchT4 = element as VP_BranchT4;
                        PipingCanvas.Children.Remove(branchT4.m_BranchNameAndModel);
                        PipingCanvas.Children.Remove(branchT4.m_Pipe1);
                        PipingCanvas.Children.Remove(branchT4.m_Pipe2);
                        PipingCanvas.Children.Remove(branchT4.m_Pipe3);
                        PipingCanvas.Children.Remove(branchT4.m_Pipe4);
                        PipingCanvas.Children.Remove(branchT4.m_VarPipe_T);
                        PipingCanvas.Children.Remove(branchT4.m_VarPipe_1);
                        PipingCanvas.Children.Remove(branchT4.m_VarPipe_2);
                        PipingCanvas.Children.Remove(branchT4.m_VarPipe_3);
                        PipingCanvas.Children.Remove(branchT4.m_VarPipe_4);
                        PipingCanvas.Children.Remove(branchT4.m_Pipe1.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchT4.m_Pipe1.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(branchT4.m_Pipe2.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchT4.m_Pipe2.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(branchT4.m_Pipe3.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchT4.m_Pipe3.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(branchT4.m_Pipe4.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchT4.m_Pipe4.m_PipingLengthAndElbow);
                        break;
                    case PipingCompoentType.BranchT8:
                        var branchT8 = element as VP_BranchT8;
                        PipingCanvas.Children.Remove(branchT8.m_BranchNameAndModel);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe1);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe2);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe3);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe4);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe5);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe6);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe7);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe8);
                        PipingCanvas.Children.Remove(branchT8.m_VarPipe_T);
                        PipingCanvas.Children.Remove(branchT8.m_VarPipe_1);
                        PipingCanvas.Children.Remove(branchT8.m_VarPipe_2);
                        PipingCanvas.Children.Remove(branchT8.m_VarPipe_3);
                        PipingCanvas.Children.Remove(branchT8.m_VarPipe_4);
                        PipingCanvas.Children.Remove(branchT8.m_VarPipe_5);
                        PipingCanvas.Children.Remove(branchT8.m_VarPipe_6);
                        PipingCanvas.Children.Remove(branchT8.m_VarPipe_7);
                        PipingCanvas.Children.Remove(branchT8.m_VarPipe_8);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe1.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe1.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe2.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe2.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe3.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe3.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe4.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe4.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe5.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe5.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe6.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe6.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe7.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe7.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe8.m_PipingDiameter);
                        PipingCanvas.Children.Remove(branchT8.m_Pipe8.m_PipingLengthAndElbow);
                        break;
                    // The mode-converter cases remove the optional continuation pipe and, for each
                    // port pair, either the branch visuals or the pipes' own labels. These are the
                    // same choices that AddPipingGroup made.
                    case PipingCompoentType.ModeCvert1:
                        var modeCvert1 = element as VP_ModeCvert1;
                        PipingCanvas.Children.Remove(modeCvert1.m_BranchNameAndModel);
                        PipingCanvas.Children.Remove(modeCvert1.m_Pipe1);
                        PipingCanvas.Children.Remove(modeCvert1.m_Pipe1.m_PipingDiameter);
                        PipingCanvas.Children.Remove(modeCvert1.m_Pipe1.m_PipingLengthAndElbow);
                        if (modeCvert1.m_Pipe_Next != null)
                        {
                            PipingCanvas.Children.Remove(modeCvert1.m_Pipe_Next);
                            PipingCanvas.Children.Remove(modeCvert1.m_Pipe_Next.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert1.m_Pipe_Next.m_PipingLengthAndElbow);
                        }
                        break;
                    // The two-port converter: m_BranchC decides which labels are detached, just as
                    // it decided which were added.
                    case PipingCompoentType.ModeCvert2:
                        var modeCvert2 = element as VP_ModeCvert2;
                        PipingCanvas.Children.Remove(modeCvert2.m_BranchNameAndModel);
                        PipingCanvas.Children.Remove(modeCvert2.m_Pipe1);
                        PipingCanvas.Children.Remove(modeCvert2.m_Pipe2);
                        if (modeCvert2.m_Pipe_Next != null)
                        {
                            PipingCanvas.Children.Remove(modeCvert2.m_Pipe_Next);
                            PipingCanvas.Children.Remove(modeCvert2.m_Pipe_Next.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert2.m_Pipe_Next.m_PipingLengthAndElbow);
                        }
                        // If BranchC exists, its four visuals and its indoor pipe's labels are
                        // removed. Otherwise the labels of pipes 1 and 2 are removed.
                        if (modeCvert2.m_BranchC != null)
                        {
                            PipingCanvas.Children.Remove(modeCvert2.m_BranchC);
                            PipingCanvas.Children.Remove(modeCvert2.m_BranchC.m_BranchNameAndModel);
                            PipingCanvas.Children.Remove(modeCvert2.m_BranchC.m_VarPipe_T);
                            PipingCanvas.Children.Remove(modeCvert2.m_BranchC.m_PipeToIDU);
                            PipingCanvas.Children.Remove(modeCvert2.m_BranchC.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert2.m_BranchC.m_PipeToIDU.m_PipingLengthAndElbow);
                        }
                        else
                        {
                            PipingCanvas.Children.Remove(modeCvert2.m_Pipe1.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert2.m_Pipe1.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert2.m_Pipe2.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert2.m_Pipe2.m_PipingLengthAndElbow);
                        }
                        break;

                    // The four-port converter removes by pairs: C1 covers pipes 1 and 2, and C2
                    // covers pipes 3 and 4.
                    case PipingCompoentType.ModeCvert4:
                        var modeCvert4 = element as VP_ModeCvert4;
                        PipingCanvas.Children.Remove(modeCvert4.m_BranchNameAndModel);
                        PipingCanvas.Children.Remove(modeCvert4.m_Pipe1);
                        PipingCanvas.Children.Remove(modeCvert4.m_Pipe2);
                        PipingCanvas.Children.Remove(modeCvert4.m_Pipe3);
                        PipingCanvas.Children.Remove(modeCvert4.m_Pipe4);
                        if (modeCvert4.m_Pipe_Next != null)
                        {
                            PipingCanvas.Children.Remove(modeCvert4.m_Pipe_Next);
                            PipingCanvas.Children.Remove(modeCvert4.m_Pipe_Next.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert4.m_Pipe_Next.m_PipingLengthAndElbow);
                        }
                        if (modeCvert4.m_BranchC1 != null)
                        {
                            PipingCanvas.Children.Remove(modeCvert4.m_BranchC1);
                            PipingCanvas.Children.Remove(modeCvert4.m_BranchC1.m_PipeToIDU);
                            PipingCanvas.Children.Remove(modeCvert4.m_BranchC1.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert4.m_BranchC1.m_PipeToIDU.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert4.m_BranchC1.m_VarPipe_T);
                        }
                        else
                        {
                            PipingCanvas.Children.Remove(modeCvert4.m_Pipe1.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert4.m_Pipe1.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert4.m_Pipe2.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert4.m_Pipe2.m_PipingLengthAndElbow);
                        }
                        if (modeCvert4.m_BranchC2 != null)
                        {
                            PipingCanvas.Children.Remove(modeCvert4.m_BranchC2);
                            PipingCanvas.Children.Remove(modeCvert4.m_BranchC2.m_PipeToIDU);
                            PipingCanvas.Children.Remove(modeCvert4.m_BranchC2.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert4.m_BranchC2.m_PipeToIDU.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert4.m_BranchC2.m_VarPipe_T);
                        }
                        else
                        {
                            PipingCanvas.Children.Remove(modeCvert4.m_Pipe3.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert4.m_Pipe3.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert4.m_Pipe4.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert4.m_Pipe4.m_PipingLengthAndElbow);
                        }
                        break;
                    // The eight-port converter removes by four pairs, C1 to C4 over pipes 1 and 2,
                    // 3 and 4, 5 and 6, and 7 and 8, exactly as they were added.
                    case PipingCompoentType.ModeCvert8:
                        var modeCvert8 = element as VP_ModeCvert8;
                        PipingCanvas.Children.Remove(modeCvert8.m_BranchNameAndModel);
                        PipingCanvas.Children.Remove(modeCvert8.m_Pipe1);
                        PipingCanvas.Children.Remove(modeCvert8.m_Pipe2);
                        PipingCanvas.Children.Remove(modeCvert8.m_Pipe3);
                        PipingCanvas.Children.Remove(modeCvert8.m_Pipe4);
                        PipingCanvas.Children.Remove(modeCvert8.m_Pipe5);
                        PipingCanvas.Children.Remove(modeCvert8.m_Pipe6);
                        PipingCanvas.Children.Remove(modeCvert8.m_Pipe7);
                        PipingCanvas.Children.Remove(modeCvert8.m_Pipe8);
                        if (modeCvert8.m_Pipe_Next != null)
                        {
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe_Next);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe_Next.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe_Next.m_PipingLengthAndElbow);
                        }
                        if (modeCvert8.m_BranchC1 != null)
                        {
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC1);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC1.m_PipeToIDU);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC1.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC1.m_PipeToIDU.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC1.m_VarPipe_T);
                        }
                        else
                        {
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe1.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe1.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe2.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe2.m_PipingLengthAndElbow);
                        }
                        if (modeCvert8.m_BranchC2 != null)
                        {
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC2);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC2.m_PipeToIDU);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC2.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC2.m_PipeToIDU.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC2.m_VarPipe_T);
                        }
                        else
                        {
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe3.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe3.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe4.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe4.m_PipingLengthAndElbow);
                        }
                        if (modeCvert8.m_BranchC3 != null)
                        {
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC3);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC3.m_PipeToIDU);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC3.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC3.m_PipeToIDU.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC3.m_VarPipe_T);
                        }
                        else
                        {
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe5.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe5.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe6.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe6.m_PipingLengthAndElbow);
                        }
                        if (modeCvert8.m_BranchC4 != null)
                        {
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC4);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC4.m_PipeToIDU);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC4.m_PipeToIDU.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC4.m_PipeToIDU.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert8.m_BranchC4.m_VarPipe_T);
                        }
                        else
                        {
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe7.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe7.m_PipingLengthAndElbow);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe8.m_PipingDiameter);
                            PipingCanvas.Children.Remove(modeCvert8.m_Pipe8.m_PipingLengthAndElbow);
                        }
                        break;
                    // The translator removes both pipes, its two controls and all four pipe
                    // labels.
                    case PipingCompoentType.Translator:
                        var translator = element as VP_Translator;
                        PipingCanvas.Children.Remove(translator.m_PipeToWaterTank);
                        PipingCanvas.Children.Remove(translator.m_PipeToIdr);
                        PipingCanvas.Children.Remove(translator.m_ctlTranslatorModel);
                        PipingCanvas.Children.Remove(translator.m_ctlHeightDiff);
                        PipingCanvas.Children.Remove(translator.m_PipeToWaterTank.m_PipingDiameter);
                        PipingCanvas.Children.Remove(translator.m_PipeToWaterTank.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(translator.m_PipeToIdr.m_PipingDiameter);
                        PipingCanvas.Children.Remove(translator.m_PipeToIdr.m_PipingLengthAndElbow);
                        break;
                    // The generator's pipe to the outdoor unit is removed only when it exists,
                    // matching the optional add. The onward water pipe is removed unconditionally.
                    case PipingCompoentType.Generator:
                        var Generator = element as VP_Generator;
                        PipingCanvas.Children.Remove(Generator.m_ctlGeneratorModel);
                        PipingCanvas.Children.Remove(Generator.m_ctlHeightDiff);
                        if (Generator.m_PipeToODU != null)
                        {
                            PipingCanvas.Children.Remove(Generator.m_PipeToODU);
                            PipingCanvas.Children.Remove(Generator.m_PipeToODU.m_PipingDiameter);
                            PipingCanvas.Children.Remove(Generator.m_PipeToODU.m_PipingLengthAndElbow);
                        }
                        PipingCanvas.Children.Remove(Generator.m_WatertPipeToNext);
                        PipingCanvas.Children.Remove(Generator.m_WatertPipeToNext);
                        PipingCanvas.Children.Remove(Generator.m_WatertPipeToNext.m_PipingDiameter);
                        PipingCanvas.Children.Remove(Generator.m_WatertPipeToNext.m_PipingLengthAndElbow);
                        break;
                    // For the heat-recovery generator the onward water pipe is optional here as
                    // well, and its labels go with it.
                    case PipingCompoentType.HRGenerator:
                        var HRGenerator = element as VP_HRGenerator;
                        PipingCanvas.Children.Remove(HRGenerator.m_ctlGeneratorModel);
                        PipingCanvas.Children.Remove(HRGenerator.m_ctlHeightDiff);
                        if (HRGenerator.m_WatertPipeToNext != null)
                        {
                            PipingCanvas.Children.Remove(HRGenerator.m_WatertPipeToNext);
                            PipingCanvas.Children.Remove(HRGenerator.m_WatertPipeToNext.m_PipingDiameter);
                            PipingCanvas.Children.Remove(HRGenerator.m_WatertPipeToNext.m_PipingLengthAndElbow);
                        }
                        break;
                    // The generator branch removes all three pipes, the three variable pipes, its
                    // name label and the six pipe labels.
                    case PipingCompoentType.GeneratorBranch:
                        var GeneratorBranch = element as VP_GeneratorBranch;
                        PipingCanvas.Children.Remove(GeneratorBranch.m_PipeToODU);
                        PipingCanvas.Children.Remove(GeneratorBranch.m_PipeToGenerator1);
                        PipingCanvas.Children.Remove(GeneratorBranch.m_PipeToGenerator2);
                        PipingCanvas.Children.Remove(GeneratorBranch.m_VarPipe_T);
                        PipingCanvas.Children.Remove(GeneratorBranch.m_VarPipe_1);
                        PipingCanvas.Children.Remove(GeneratorBranch.m_VarPipe_2);
                        PipingCanvas.Children.Remove(GeneratorBranch.m_BranchNameAndModel);
                        PipingCanvas.Children.Remove(GeneratorBranch.m_PipeToODU.m_PipingDiameter);
                        PipingCanvas.Children.Remove(GeneratorBranch.m_PipeToODU.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(GeneratorBranch.m_PipeToGenerator1.m_PipingDiameter);
                        PipingCanvas.Children.Remove(GeneratorBranch.m_PipeToGenerator1.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(GeneratorBranch.m_PipeToGenerator2.m_PipingDiameter);
                        PipingCanvas.Children.Remove(GeneratorBranch.m_PipeToGenerator2.m_PipingLengthAndElbow);
                        break;
                    // The tee removes its two water pipes and their labels.
                    case PipingCompoentType.SanTong:
                        var SanTong = element as VP_SanTong;
                        PipingCanvas.Children.Remove(SanTong.m_WaterPipe1);
                        PipingCanvas.Children.Remove(SanTong.m_WaterPipe2);
                        PipingCanvas.Children.Remove(SanTong.m_WaterPipe1.m_PipingDiameter);
                        PipingCanvas.Children.Remove(SanTong.m_WaterPipe1.m_PipingLengthAndElbow);
                        PipingCanvas.Children.Remove(SanTong.m_WaterPipe2.m_PipingDiameter);
                        PipingCanvas.Children.Remove(SanTong.m_WaterPipe2.m_PipingLengthAndElbow);
                        break;
                    // The water tank removes its model control and height-difference control.
                    case PipingCompoentType.WaterTank:
                        var WaterTank = element as VP_WaterTank;
                        PipingCanvas.Children.Remove(WaterTank.m_ctlWaterTankModel);
                        PipingCanvas.Children.Remove(WaterTank.m_ctlHeightDiff);
                        break;
                    // Floor heating removes its heat-load control.
                    case PipingCompoentType.FloorHeating:
                        var FloorHeating = element as VP_FloorHeating;
                        PipingCanvas.Children.Remove(FloorHeating.m_ctlHeatLoad);
                        break;
                }
                // Each device element is detached after its attachments, the reverse of the add
                // order within a group.
                PipingCanvas.Children.Remove(element);
            }

            // The region outline is removed last, matching its position at the end of
            // AddPipingGroup.
            if (PipingGroups.m_GroupRegion != null)
            {
                PipingCanvas.Children.Remove(PipingGroups.m_GroupRegion);
            }
        }
        #endregion

        #region 图片生成相关

        /// <summary>
        /// Shared by both save methods. It holds the bitmap only during one save and is set back to
        /// null afterward, so two saves running at once would overwrite each other's bitmap.
        /// </summary>
        private static RenderTargetBitmap rtb = null;

        /// <summary>
        /// 将Canvas保存为图片
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="dpi"></param>
        /// <param name="filename"></param>
        public static void SaveCanvasToImage(Canvas canvas, int dpi, string filename)
        {
            // Canvas measures its children with unlimited space whatever size is passed, so a zero
            // size still works. Arrange then places the canvas at the origin with its current
            // RenderSize, and UpdateLayout completes the pass so that children have current render
            // sizes before the bounds are computed.
            canvas.Measure(new Size(0, 0));
            canvas.Arrange(new Rect(canvas.RenderSize));
            canvas.UpdateLayout();

            // The bitmap covers the children's bounding box plus padding rather than the canvas's
            // own size, so content placed beyond the visible area is still captured.
            Size Sz = GetMiniSize(canvas);
            // In HD mode both the pixel size and the DPI are doubled. For example, 1000×800 at 96
            // DPI becomes 2000×1600 at 192 DPI, so the same content is rendered at twice the
            // resolution instead of being shrunk.
            SetImageHDX(ref Sz, ref dpi);
            // The width and height are truncated to whole pixels. For example, 490.7 becomes 490,
            // which can trim a fraction of a pixel from the right or bottom edge.
            rtb = new RenderTargetBitmap(
                    (int) Sz.Width, (int) Sz.Height, dpi, dpi, PixelFormats.Pbgra32);
            // The canvas is drawn from its own origin, so content at negative coordinates falls
            // outside the bitmap.
            rtb.Render(canvas);

            // Writing failures are logged inside SaveRTBAsPNG and not rethrown, so this method
            // returns normally even if no file was written.
            SaveRTBAsPNG(rtb, filename);

            if (rtb != null)
            {
                // Clear wipes the pixel content, and the static reference is dropped so the large
                // bitmap can be collected. The forced collection and the wait for finalizers then
                // reclaim it before the method continues.
                rtb.Clear();
                rtb = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            // Layout is invalidated and refreshed so that the canvas recomputes its size after the
            // zero-size measure used for rendering.
            canvas.InvalidateArrange();
            canvas.InvalidateMeasure();
            canvas.UpdateLayout();
            // All children are removed, so the canvas is empty when this method returns. Callers
            // that want to display or save it again must repopulate it, for example with
            // AddPipingGroup.
            canvas.Children.Clear();
        }

        /// <summary>
        /// 将Canvas保存为图片
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="dpi"></param>
        /// <param name="filename"></param>
        public static void SaveSelectionCanvasToImage(DesignerCanvas canvas, int dpi, string filename)
        {
            // Unlike SaveCanvasToImage, no layout pass or bounding-box search is done. The current
            // RenderSize is used, so the canvas must already have been arranged, and content
            // outside that size is not captured.
            Size Sz = canvas.RenderSize;
            // The image-clarity preference is applied here as well, doubling size and DPI in HD
            // mode.
            SetImageHDX(ref Sz, ref dpi);
            rtb = new RenderTargetBitmap(
                    (int) Sz.Width, (int) Sz.Height, dpi, dpi, PixelFormats.Pbgra32);

            if (rtb != null)
            {
                // This method leaves the canvas's children in place, unlike SaveCanvasToImage, so
                // the designer canvas keeps its content after saving.
                rtb.Render(canvas);

                SaveRTBAsPNG(rtb, filename);

                // The same cleanup as in SaveCanvasToImage: the pixels are cleared, the static
                // reference is dropped, and a collection is forced so the large bitmap is freed
                // promptly.
                rtb.Clear();
                rtb = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// 判断图片大小
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private static bool IsSizeSafe(int width, int height)
        {
            //png的最大限制
            if ((long)width * height > MAX_SAFE_PIXELS)
                return false;
            // Reached when width times height, computed in long so that, for example, 50000×50000
            // = 2,500,000,000 does not wrap around as an int would, is at most MAX_SAFE_PIXELS. A
            // product equal to the limit counts as allowed.
            return true;
        }

        /// <summary>
        /// 保存图片
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="filename"></param>
        private static void SaveRTBAsPNG(RenderTargetBitmap bmp, string filename)
        {
            // The PNG encoder receives one frame created from the rendered bitmap. PNG encoding is
            // lossless, so the file keeps the exact pixels of the bitmap.
            var enc = new PngBitmapEncoder();
            enc.Frames.Add(BitmapFrame.Create(bmp));

            // fs is declared outside the try so that the finally block can reach it after a
            // failure.
            FileStream fs = null;
            try
            {
                // File.Create overwrites an existing file of the same name and creates a new one
                // otherwise. A missing directory or a denied path throws, and the catch below
                // handles it.
                using (fs = File.Create(filename))
                {
                    enc.Save(fs);
                }
            }
            catch (Exception ex)
            {
                // Any failure while creating the file or encoding the image is logged as an error
                // and not propagated, so callers cannot tell from this method whether the file
                // exists.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            finally
            {
                //释放文件所占用的资源
                if (fs != null)
                {
                    // The stream is closed here even though the using block has already disposed
                    // it; repeating Close and Dispose on a FileStream has no further effect.
                    fs.Close();
                    fs.Dispose();
                }

                //释放生成图片时png编辑器占用的资源
                if (enc != null && enc.Frames.Count > 0)
                {
                    // The encoder's frame list is emptied so it no longer references the bitmap
                    // frame.
                    enc.Frames.Clear();
                    enc = null;
                }

                // A collection is forced and finalizers are awaited so that memory used by the
                // encoder and frame is released before the method returns.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// 获得Canvas的最小范围
        /// </summary>
        private static Size GetMiniSize(Canvas canvas)
        {
            // The size starts at zero and grows to the right and bottom edges of the children.
            // Only positions set through Canvas.Left and Canvas.Top are taken into account.
            Size Sz = new Size(0, 0);
            foreach (UIElement child in canvas.Children)
            {
                // Canvas.GetLeft and Canvas.GetTop return NaN for a child with no position set,
                // and such a child is placed at 0.
                double _left = Canvas.GetLeft(child);
                double _top = Canvas.GetTop(child);

                _left = double.IsNaN(_left) ? 0 : _left;
                _top = double.IsNaN(_top) ? 0 : _top;

                // This Measure call is given the size accumulated so far. The size read next is
                // RenderSize from the last arrange pass, not the DesiredSize that this call
                // computes.
                child.Measure(Sz);
                var childSz = child.RenderSize;
                // A child whose render size is NaN is left out of the bounds.
                if (double.IsNaN(childSz.Width) || double.IsNaN(childSz.Height))
                {
                    continue;
                }
                // Each child extends the bounds to its right edge plus a 60-unit margin and its
                // bottom edge plus a 35-unit margin. For example, a child at left 200 and top 100
                // with size 80×40 needs 340 wide and 175 high.
                Sz.Width = Math.Max(Sz.Width, _left + childSz.Width + 60);
                Sz.Height = Math.Max(Sz.Height, _top + childSz.Height + 35);
            }
            // Fixed padding is added once after the loop: 100 in height and 150 in width. The
            // child above therefore gives a final size of 490×275, and an empty canvas gives
            // 150×100, so the result is never zero.
            Sz.Height += 100;
            Sz.Width += 150;

            return Sz;
        }

        /// <summary>
        /// 根据设置确定图片清晰度
        /// </summary>
        private static void SetImageHDX(ref Size Sz, ref int Dpi)
        {
            // A scale factor of 1 keeps the size and DPI unchanged. Values of the clarity
            // preference not handled below also keep this factor.
            var iFlag = 1;
            // The preference is read through PageConst.PreferenceUnitsModel, so that chain must be
            // loaded before an image is saved.
            switch (PageConst.PreferenceUnitsModel.PreferenceInfo.Views.m_ImageClarity)
            {
                // HD doubles the scale factor. The factor scales both dimensions and the DPI
                // together.
                case VRFCommon.Views.ImageClarity.HD:
                    iFlag = 2;
                    break;
                case VRFCommon.Views.ImageClarity.Default:
                    break;
            }
            // Both dimensions are multiplied by the factor, and the caller sees the change through
            // ref. For example, in HD mode 490×275 becomes 980×550.
            Sz.Width *= iFlag;
            Sz.Height *= iFlag;
            // The DPI is scaled by the same factor as the pixel size, so content keeps its
            // proportions in the bitmap. For example, 96 becomes 192 in HD mode.
            Dpi = Dpi*iFlag;
        }
        #endregion
    }
}
