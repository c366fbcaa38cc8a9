/*
 * Keeps the canvas colour and style settings shown in the settings UI in step with one of two
 * stores: the current project's settings model, or a per-user XML file that is seeded from a
 * bundled resource file the first time it is needed. The constructor makes sure that XML file
 * exists, then Init reads the project's IsUsingProjectSetting flag to pick a store. Init loads the
 * custom colours and every ColorMannagement entry into the shared CanvasUISetting, then rebuilds
 * the five point gradient brushes. Save, SaveToAnotherSource and the reset methods write back into
 * the project model or patch XML attributes in place, and every XML access first goes through
 * XmlExistsCheck.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;
using VRFCommon;
using VRFCommon.Enum;
using VRFCommon.Helper;
using VRFModel.Enum;
using VRFProject.Canvas;
using VRFProject.Project;
using static VRFSelector.Common.PageConst;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.DrawingModel;
using VRFSelectionCanvas.Model;

namespace VRFSelector.View.SelectionCanvasControls.ViewModel
{
    /// <summary>
    /// Each bindable setter passes its own property name as a string to UpdateProperty, so renaming
    /// a property means changing that string too, or bindings stop hearing about changes.
    /// </summary>
    public class VmCanvasUISetting : BaseViewModel
    {
        /// <summary>
        /// canvasUISetting must exist before Init runs, because both branches of Init write into
        /// it. XmlExistsCheck is called here only to create the user XML file, and its returned
        /// path is discarded.
        /// </summary>
        public VmCanvasUISetting()
        {
            canvasUISetting = new CanvasUISetting();
            XmlExistsCheck();
            Init();
        }

        private CanvasUISetting canvasUISetting;

        public CanvasUISetting CanvasUISetting
        {
            get { return canvasUISetting; }
            set
            {
                UpdateProperty(ref canvasUISetting, value, "CanvasUISetting");
            }
        }

        /// <summary>
        /// Lazily created on the first GetInstance call and reused after that; because the
        /// constructor is public, an instance made with new is a separate object with its own
        /// CanvasUISetting.
        /// </summary>
        private static VmCanvasUISetting Instance;
        /// <summary>
        /// 获取其实例
        /// </summary>
        public static VmCanvasUISetting GetInstance()
        {
            if (Instance == null)
            {
                Instance = new VmCanvasUISetting();
            }

            return Instance;
        }

        /// <summary>
        /// <para>1.初始化界面操作UI</para>
        /// <para>2.判断加载项目保存到项目的配置还是外部(System))</para>
        /// </summary>
        public void Init()
        {
            // The flag on the project's settings model decides the source: true loads from the
            // project model, false loads from the user XML file.
            VRFProject.Project.Project project = GetProject();
            if (project.m_CanvasUISettingModel.IsUsingProjectSetting)
            {
                // The project branch takes the custom colour array straight from the model, then
                // lets CanvasUISetting.Init fill the remaining colour entries from the same model.
                canvasUISetting.CustomColors = project.m_CanvasUISettingModel.CustomColors;
                CanvasUISetting.Init(project.m_CanvasUISettingModel);
            }
            else
            {
                // The local branch reads the custom colour array from the XML file, then
                // GetColorMannagement rebuilds each colour entry from its XML element.
                CanvasUISetting.CustomColors = VmCanvasUISetting.GetCustomColors();
                GetColorMannagement();
            }

            // Whichever store was used, the point brushes are rebuilt afterwards from the colours
            // just loaded, and only then is the UI initialised.
            InitPointFillColor();
            canvasUISetting.InitUI();
        }

        #region 2025.04.07 加载页面服自动选择存储源

        /// <summary>
        /// isProject and isLocal work as a pair of radio choices set by InitUISelect. Their setters
        /// reload only when the new value is true; setting either to false just raises the change
        /// notice.
        /// </summary>
        private bool isProject;

        public bool IsProject
        {
            get
            {
                return isProject;
            }
            set
            {
                UpdateProperty(ref isProject, value, "IsProject");
                // Choosing the project source reloads the colours from the project model, as Init
                // does, but it does not call InitUI.
                if (isProject)
                {
                    VRFProject.Project.Project project = GetProject();
                    CanvasUISetting.CustomColors = project.m_CanvasUISettingModel.CustomColors;
                    CanvasUISetting.Init(project.m_CanvasUISettingModel);
                    InitPointFillColor();
                }
            }
        }

        private bool isLocal;

        public bool IsLocal
        {
            get
            {
                return isLocal;
            }
            set
            {
                UpdateProperty(ref isLocal, value, "IsLocal");
                // Choosing the local source reloads from the XML file and rebuilds the point
                // brushes.
                if (isLocal)
                {
                    CanvasUISetting.CustomColors = GetCustomColors();
                    GetColorMannagement();

                    InitPointFillColor();
                }
            }
        }
        /// <summary>
        /// 2025.02.28 IsProject局部变量提升为全局变量
        /// </summary>
        public VRFProject.Project.Project GetProject()
        {
            return ProjectHelper.GetCurrProject();
        }

        /// <summary>
        /// Exactly one of the pair ends up true. Only that assignment triggers a reload; the false
        /// one only notifies.
        /// </summary>
        public void InitUISelect()
        {
            if (GetProject().m_CanvasUISettingModel.IsUsingProjectSetting)
            {
                IsProject = true;
                IsLocal = false;
            }
            else
            {
                IsProject = false;
                IsLocal = true;
            }
        }
        #endregion

        #region 页面显示界面控制UI
        /// <summary>
        /// 2024.08.09 添加窗口填充渐变色
        /// </summary>
        private RadialGradientBrush tipsPanel = new RadialGradientBrush
        {
            GradientStops = new GradientStopCollection
            {
                new GradientStop(Colors.LightBlue, 0),
                new GradientStop(Colors.SkyBlue, 0.5),
                new GradientStop(Colors.Blue, 1)
            }
        };

        /// <summary>
        /// These five brushes are the point fills for the free, over, drag, lock and drawing
        /// states. InitPointFillColor replaces them as whole new objects, so each replacement goes
        /// through its setter and notifies.
        /// </summary>
        private RadialGradientBrush isFree;

        public RadialGradientBrush IsFree
        {
            get
            {
                return isFree;
            }
            set
            {
                UpdateProperty(ref isFree, value, "IsFree");
            }
        }

        private RadialGradientBrush isOver;

        public RadialGradientBrush IsOver
        {
            get
            {
                return isOver;
            }
            set
            {
                UpdateProperty(ref isOver, value, "IsOver");
            }
        }

        private RadialGradientBrush isDrag;

        public RadialGradientBrush IsDrag
        {
            get
            {
                return isDrag;
            }
            set
            {
                UpdateProperty(ref isDrag, value, "IsDrag");
            }
        }

        private RadialGradientBrush isLock;

        public RadialGradientBrush IsLock
        {
            get
            {
                return isLock;
            }
            set
            {
                UpdateProperty(ref isLock, value, "IsLock");
            }
        }

        private RadialGradientBrush isDrawing;

        public RadialGradientBrush IsDrawing
        {
            get
            {
                return isDrawing;
            }
            set
            {
                UpdateProperty(ref isDrawing, value, "IsDrawing");
            }
        }

        /// <summary>
        /// Unlike the point brushes, this gradient is fixed at construction and is never rebuilt
        /// from the settings.
        /// </summary>
        public RadialGradientBrush TipsPanel
        {
            get
            {
                return tipsPanel;
            }
            set
            {
                UpdateProperty(ref tipsPanel, value, "TipsPanel");
            }
        }

        /// <summary>
        /// For each of the five point states this builds a radial gradient from three setting
        /// types, placing the Start colour at offset 0, the Mid colour at 0.5 and the End colour at
        /// 1, each converted through ColorCustomerToColor.
        /// </summary>
        public void InitPointFillColor()
        {
            IsFree = new RadialGradientBrush
            {
                GradientStops = new GradientStopCollection
                {
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointFreeStartColor), 0),
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointFreeMidColor), 0.5),
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointFreeEndColor), 1)
                }
            };

            IsOver = new RadialGradientBrush
            {
                GradientStops = new GradientStopCollection
                {
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointOverStartColor), 0),
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointOverMidColor), 0.5),
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointOverEndColor), 1)
                }
            };
            IsDrag = new RadialGradientBrush
            {
                GradientStops = new GradientStopCollection
                {
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointDragStartColor), 0),
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointDragMidColor), 0.5),
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointDragEndColor), 1)
                }
            };
            IsLock = new RadialGradientBrush
            {
                GradientStops = new GradientStopCollection
                {
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointLockStartColor), 0),
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointLockMidColor), 0.5),
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointLockEndColor), 1)
                }
            };
            IsDrawing = new RadialGradientBrush
            {
                GradientStops = new GradientStopCollection
                {
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointDrawingStartColor), 0),
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointDrawingMidColor), 0.5),
                    new GradientStop(CanvasUISetting.ColorCustomerToColor(UISettingType.pointDrawingEndColor), 1)

                }
            };
            // Assigning Size runs UpdateConnectSize, so the free state's size is copied into all
            // five point entries. For example, if the free size is 6 and the lock size is 8, then
            // after this line all five are 6.
            Size = CanvasUISetting.PointFreeColor.Size;
        }
        /// <summary>
        /// 2024.08.16 加载点位颜色
        /// </summary>
        /// <param name="pointType">点位类型</param>
        public void LoadPointColor(string pointType)
        {
            // The comparison is exact and case-sensitive on the five strings "Free", "Lock",
            // "Over", "Drag" and "Draw"; note that the drawing state uses "Draw". Any other string
            // leaves ColorStart, ColorMid, ColorEnd and Size as they were. In every branch
            // DefaultColor feeds the start, Color1 the mid and Color2 the end.
            if (pointType == "Free")
            {
                this.ColorStart = CanvasUISetting.PointFreeColor.DefaultColor;
                this.ColorMid = CanvasUISetting.PointFreeColor.Color1;
                this.ColorEnd = CanvasUISetting.PointFreeColor.Color2;
                // As in the other branches, this Size assignment spreads the chosen state's size
                // to all five point entries. Loading "Lock" with size 8 leaves every point state
                // at 8.
                this.Size = CanvasUISetting.PointFreeColor.Size;
            }
            else if (pointType == "Lock")
            {
                this.ColorStart = CanvasUISetting.PointLockColor.DefaultColor;
                this.ColorMid = CanvasUISetting.PointLockColor.Color1;
                this.ColorEnd = CanvasUISetting.PointLockColor.Color2;
                this.Size = CanvasUISetting.PointLockColor.Size;
            }
            else if (pointType == "Over")
            {
                this.ColorStart = CanvasUISetting.PointOverColor.DefaultColor;

                this.ColorMid = CanvasUISetting.PointOverColor.Color1;

                this.ColorEnd = CanvasUISetting.PointOverColor.Color2;

                this.Size = CanvasUISetting.PointOverColor.Size;
            }
            else if (pointType == "Drag")
            {
                this.ColorStart = CanvasUISetting.PointDragColor.DefaultColor;
                this.ColorMid = CanvasUISetting.PointDragColor.Color1;
                this.ColorEnd = CanvasUISetting.PointDragColor.Color2;
                this.Size = CanvasUISetting.PointDragColor.Size;
            }
            else if (pointType == "Draw")
            {
                this.ColorStart = CanvasUISetting.PointDrawingColor.DefaultColor;
                this.ColorMid = CanvasUISetting.PointDrawingColor.Color1;
                this.ColorEnd = CanvasUISetting.PointDrawingColor.Color2;
                this.Size = CanvasUISetting.PointDrawingColor.Size;
            }

        }

        /// <summary>
        /// colorStart, colorMid and colorEnd hold the colours of the point state last picked by
        /// LoadPointColor.
        /// </summary>
        private ColorCustomer colorStart;

        public ColorCustomer ColorStart
        {
            get { return colorStart; }
            set
            {
                UpdateProperty(ref colorStart, value, "ColorStart");
            }
        }

        private ColorCustomer colorMid;

        public ColorCustomer ColorMid
        {
            get { return colorMid; }
            set
            {
                UpdateProperty(ref colorMid, value, "ColorMid");
            }
        }

        private ColorCustomer colorEnd;

        public ColorCustomer ColorEnd
        {
            get { return colorEnd; }
            set
            {
                UpdateProperty(ref colorEnd, value, "ColorEnd");
            }
        }

        /// <summary>
        /// size is one value shared by all point states; whenever it is set, it is pushed into each
        /// of the five point entries.
        /// </summary>
        private double size;

        public double Size
        {
            get { return size; }
            set
            {
                UpdateProperty(ref size, value, "Size");
                // This runs after the notification, so bound views see the new Size before the
                // point entries in CanvasUISetting are updated.
                UpdateConnectSize();
            }
        }

        #endregion

        #region UI设置读写操作
        /// <summary>
        /// 保存到另一个源
        /// </summary>
        public void Save(bool isUpdateToProject)
        {
            // When isUpdateToProject is true, everything goes into the project model whatever the
            // flag says. Otherwise the settings are saved to the store the project flag currently
            // selects.
            if (isUpdateToProject)
            {
                // Enum.GetValues also yields the Mid and End values. SaveUISetting maps a state's
                // Start, Mid and End to the same entry, so each point entry is rebuilt three times
                // with the same result.
                foreach (UISettingType uISettingType in Enum.GetValues(typeof(UISettingType)))
                {
                    SaveUISetting(uISettingType);
                }

                SaveCustomColors();
            }
            else
            {
                if (GetProject().m_CanvasUISettingModel.IsUsingProjectSetting)
                {
                    foreach (UISettingType uISettingType in Enum.GetValues(typeof(UISettingType)))
                    {
                        SaveUISetting(uISettingType);
                    }
                    SaveCustomColors();
                }
                else
                {
                    // The local store is written by updating the existing XML file in place.
                    SaveColorToXml();
                }
            }
        }

        /// <summary>
        /// 保存到另外来源
        /// </summary>
        /// <param name="ToLocal"></param>
        public void SaveToAnotherSource(bool ToLocal)
        {
            // Unlike Save, the project flag is ignored here: true always writes the XML file and
            // false always writes the project model.
            if (ToLocal)
            {
                SaveColorToXml();
            }
            else
            {
                foreach (UISettingType uISettingType in Enum.GetValues(typeof(UISettingType)))
                {
                    SaveUISetting(uISettingType);
                }
                SaveCustomColors();
            }
        }

        /// <summary>
        /// 保存 UI颜色模型
        /// </summary>
        /// <param name="uISettingType">枚举类型</param>
        public void SaveUISetting(UISettingType uISettingType)
        {
            // The current project is fetched on each call, so the write goes to whichever project
            // is current at that moment.
            VRFProject.Project.Project project = ProjectHelper.GetCurrProject();
            CanvasUISettingModel uISettingModel = project.m_CanvasUISettingModel;
            switch (uISettingType)
            {
                // The ColorType passed to CreateColorCustomer follows the entry's shape: MixColor
                // for pipe and device, MixColor_2 for the five point states, and Single for the
                // remaining entries.
                case UISettingType.pipeColor:
                    uISettingModel.PipeColor = canvasUISetting.CreateColorCustomer(ColorType.MixColor, canvasUISetting.PipeColor);
                    break;

                case UISettingType.deviceColor:
                    uISettingModel.DeviceColor = canvasUISetting.CreateColorCustomer(ColorType.MixColor, canvasUISetting.DeviceColor);
                    break;

                case UISettingType.pointFreeStartColor:
                case UISettingType.pointFreeMidColor:
                case UISettingType.pointFreeEndColor:
                    uISettingModel.PointFreeColor = canvasUISetting.CreateColorCustomer(ColorType.MixColor_2, canvasUISetting.PointFreeColor);
                    break;

                case UISettingType.pointLockStartColor:
                case UISettingType.pointLockMidColor:
                case UISettingType.pointLockEndColor:
                    uISettingModel.PointLockColor = canvasUISetting.CreateColorCustomer(ColorType.MixColor_2, canvasUISetting.PointLockColor);
                    break;

                case UISettingType.pointOverStartColor:
                case UISettingType.pointOverMidColor:
                case UISettingType.pointOverEndColor:
                    uISettingModel.PointOverColor = canvasUISetting.CreateColorCustomer(ColorType.MixColor_2, canvasUISetting.PointOverColor);
                    break;

                case UISettingType.pointDragStartColor:
                case UISettingType.pointDragMidColor:
                case UISettingType.pointDragEndColor:
                    uISettingModel.PointDragColor = canvasUISetting.CreateColorCustomer(ColorType.MixColor_2, canvasUISetting.PointDragColor);
                    break;

                case UISettingType.pointDrawingStartColor:
                case UISettingType.pointDrawingMidColor:
                case UISettingType.pointDrawingEndColor:
                    uISettingModel.PointDrawingColor = canvasUISetting.CreateColorCustomer(ColorType.MixColor_2, canvasUISetting.PointDrawingColor);
                    break;

                case UISettingType.canvasFillColor:
                    uISettingModel.CanvasFillColor = canvasUISetting.CreateColorCustomer(ColorType.Single, canvasUISetting.CanvasFillColor);
                    break;

                case UISettingType.areaRulerColor:
                    uISettingModel.AreaRulerColor = canvasUISetting.CreateColorCustomer(ColorType.Single, canvasUISetting.AreaRulerColor);
                    break;

                case UISettingType.backgroudColor:
                    uISettingModel.BackgroudColor = canvasUISetting.CreateColorCustomer(ColorType.Single, canvasUISetting.BackgroudColor);
                    break;

                case UISettingType.DeviceInfoColor:
                    uISettingModel.DeviceInfoColor = canvasUISetting.CreateColorCustomer(ColorType.Single, canvasUISetting.DeviceInfoColor);
                    break;

                case UISettingType.DeviceWindColor:
                    uISettingModel.DeviceWindColor = canvasUISetting.CreateColorCustomer(ColorType.Single, canvasUISetting.DeviceWindColor);
                    break;

                // Setting types not listed above leave the project model unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// 保存Project自定义的常用颜色
        /// </summary>
        public void SaveCustomColors()
        {
            VRFProject.Project.Project project = ProjectHelper.GetCurrProject();
            // The UI's custom colour array is assigned to the project model as it stands.
            project.m_CanvasUISettingModel.CustomColors = canvasUISetting.CustomColors;
        }

        /// <summary>
        /// 保存Xml自定义的常用颜色
        /// </summary>
        public void SaveCustomColors(int[] colors)
        {
            // XmlExistsCheck creates the file if it is missing, so the File.Exists test only fails
            // if that creation left no file. In that case nothing is written.
            string TempPath = XmlExistsCheck();
            if (File.Exists(TempPath))
            {
                XElement root = XElement.Load(TempPath);
                foreach (XElement xElement in root.Elements("Colors"))
                {
                    // The counter restarts for each Colors element. The array must have at least
                    // as many entries as there are Color children, which is 16 in a newly created
                    // file, or indexing it throws IndexOutOfRangeException.
                    int i = 0;
                    foreach (var item in xElement.Elements("Color"))
                    {
                        item.SetAttributeValue("Value", colors[i]);
                        i++;
                    }
                }
                root.Save(TempPath);
            }
        }

        /// <summary>
        /// 保存颜色到Xml
        /// </summary>
        public void SaveColorToXml()
        {
            //保存常用颜色
            SaveCustomColors(canvasUISetting.CustomColors);
            //保存界面效果
            string TempPath = XmlExistsCheck();
            // Only elements already in the file are updated. A setting with no
            // ColorMannagementModel element is not written here.
            if (File.Exists(TempPath))
            {
                XElement root = XElement.Load(TempPath);

                foreach (XElement xElement in root.Elements("ColorMannagementModel"))
                {
                    // The setting type is stored as its integer value. A missing UISettingType
                    // element or Value attribute, or a value that is not an integer, makes this
                    // line throw.
                    UISettingType EM = (UISettingType)int.Parse(xElement.Element("UISettingType").Attribute("Value").Value);

                    //获取当前的属性
                    ColorMannagement colorMannagement = GetColor(EM);

                    // Element returns null when a child is missing, so each entry needs Thickness,
                    // Size and Opcity children, or these lines throw.
                    xElement.Element("Thickness").SetAttributeValue("Value", colorMannagement.Thickness);
                    xElement.Element("Size").SetAttributeValue("Value", colorMannagement.Size);
                    xElement.Element("Opcity").SetAttributeValue("Value", colorMannagement.Opcity);
                    // i is the position among the ColorCustomerModel children: 0 takes
                    // DefaultColor, 1 takes Color1 and 2 takes Color2. Any children after the
                    // third are left unchanged.
                    int i = 0;
                    foreach (XElement colorCustomerModel in xElement.Elements("ColorCustomerModel"))
                    {
                        if (i == 0)
                        {
                            colorCustomerModel.SetAttributeValue("A", colorMannagement.DefaultColor.A);
                            colorCustomerModel.SetAttributeValue("R", colorMannagement.DefaultColor.R);
                            colorCustomerModel.SetAttributeValue("G", colorMannagement.DefaultColor.G);
                            colorCustomerModel.SetAttributeValue("B", colorMannagement.DefaultColor.B);
                        }
                        if (i == 1)
                        {
                            colorCustomerModel.SetAttributeValue("A", colorMannagement.Color1.A);
                            colorCustomerModel.SetAttributeValue("R", colorMannagement.Color1.R);
                            colorCustomerModel.SetAttributeValue("G", colorMannagement.Color1.G);
                            colorCustomerModel.SetAttributeValue("B", colorMannagement.Color1.B);
                        }

                        if (i == 2)
                        {
                            colorCustomerModel.SetAttributeValue("A", colorMannagement.Color2.A);
                            colorCustomerModel.SetAttributeValue("R", colorMannagement.Color2.R);
                            colorCustomerModel.SetAttributeValue("G", colorMannagement.Color2.G);
                            colorCustomerModel.SetAttributeValue("B", colorMannagement.Color2.B);
                        }


                        //2025.02.26 不同颜色类型退出机制
                        if (colorMannagement.ColorType == ColorType.Single)
                        {
                            // A Single entry stops after child 0, a MixColor entry stops after
                            // child 1, and any other type goes on through child 2. So a pipe entry
                            // has two children written and a point entry has three.
                            break;
                        }
                        //2025.02.26 双色类型只更新前两个元素
                        if (colorMannagement.ColorType == ColorType.MixColor && i == 1)
                        {
                            break;
                        }
                        i++;
                    }
                }

                // Saving once after the loop means a failure partway through the loop leaves the
                // file as it was on disk.
                root.Save(TempPath);
            }
        }

        /// <summary>
        /// 通过UI获取最新的颜色
        /// </summary>
        private ColorMannagement GetColor(UISettingType uISettingType)
        {
            // A state's Start, Mid and End values all return the same point entry. Any value not
            // listed falls back to AreaRulerColor.
            switch (uISettingType)
            {
                case UISettingType.pipeColor:
                    return CanvasUISetting.PipeColor;

                case UISettingType.deviceColor:
                    return CanvasUISetting.DeviceColor;

                case UISettingType.pointFreeStartColor:
                case UISettingType.pointFreeMidColor:
                case UISettingType.pointFreeEndColor:
                    return CanvasUISetting.PointFreeColor;

                case UISettingType.pointLockStartColor:
                case UISettingType.pointLockMidColor:
                case UISettingType.pointLockEndColor:
                    return CanvasUISetting.PointLockColor;

                case UISettingType.pointOverStartColor:
                case UISettingType.pointOverMidColor:
                case UISettingType.pointOverEndColor:
                    return CanvasUISetting.PointOverColor;

                case UISettingType.pointDragStartColor:
                case UISettingType.pointDragMidColor:
                case UISettingType.pointDragEndColor:
                    return CanvasUISetting.PointDragColor;

                case UISettingType.pointDrawingStartColor:
                case UISettingType.pointDrawingMidColor:
                case UISettingType.pointDrawingEndColor:
                    return CanvasUISetting.PointDrawingColor;

                case UISettingType.canvasFillColor:
                    return CanvasUISetting.CanvasFillColor;

                case UISettingType.backgroudColor:
                    return CanvasUISetting.BackgroudColor;

                case UISettingType.areaRulerColor:
                    return CanvasUISetting.AreaRulerColor;

                case UISettingType.DeviceInfoColor:
                    return CanvasUISetting.DeviceInfoColor;

                case UISettingType.DeviceWindColor:
                    return CanvasUISetting.DeviceWindColor;
                default:
                    return CanvasUISetting.AreaRulerColor;
            }
        }

        /// <summary>
        ///  Xml配置文件更新及创建 => 2025.02.18 增加管道颜色装置颜色 设备颜色设置
        /// </summary>
        /// <returns></returns>
        static string XmlExistsCheck()
        {
            // The file is created only when it is missing; an existing file is never changed here.
            // The path is returned in both cases, so callers can use this to resolve the path.
            string TempPath = AppDataPathHelper.GetUserConfigFilePath("CanvasUISetting.xml");
            if (!File.Exists(TempPath))
            {
                XDocument doc = new XDocument(new XDeclaration("1.0", "utf-8", null));

                XElement customSetting = new XElement("CustomSetting");

                customSetting.Add(new XComment("xhz 2025.02.07 用户自定义颜色设置  十进制转十六进制"));

                // The new file gets one Colors element holding 16 Color children, all with the
                // same Value. GetCustomColors reads 16 slots from them.
                customSetting.Add(new XElement("Colors", Enumerable.Range(0, 16).Select(i => new XElement("Color", new XAttribute("Value", "3289650")))));

                // The bundled template is read from the application base directory; if it is
                // missing, XElement.Load throws, and no user file is created.
                XElement root = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resourse", "Config", "CanvasUISetting.xml"));

                foreach (UISettingType EM in Enum.GetValues(typeof(UISettingType)))
                {
                    // Each point state keeps a single entry, keyed by its Start value, so the Mid
                    // and End values are skipped here and only Start and the non-point types are
                    // looked up.
                    switch (EM)
                        //不加这个判断的话会读取连线端口的参数===2025.02.20
                    {
                        case UISettingType.pointFreeMidColor:

                        case UISettingType.pointFreeEndColor:

                        case UISettingType.pointLockMidColor:

                        case UISettingType.pointLockEndColor:

                        case UISettingType.pointOverMidColor:

                        case UISettingType.pointOverEndColor:

                        case UISettingType.pointDragMidColor:

                        case UISettingType.pointDragEndColor:

                        case UISettingType.pointDrawingMidColor:

                        case UISettingType.pointDrawingEndColor:
                            break;
                        default:
                            // Only the first template element whose UISettingType matches is used.
                            // Parsing throws if any template element lacks that child or its Value
                            // attribute.
                            XElement EMElement = root.Elements("ColorMannagementModel").FirstOrDefault(item => Int32.Parse(item.Element("UISettingType").Attribute("Value").Value) == (int)EM);

                            // A type with no template element is left out.
                            // IsAnyUISettingNullOrEmpty will try the template again later and add
                            // the element if it appears.
                            if (EMElement != null)
                            {
                                customSetting.Add(new XComment(EM.ToDescription()));
                                // Each copied entry is preceded by an XML comment holding the
                                // type's description, to make the saved file readable.
                                customSetting.Add(EMElement);
                            }

                            break;
                    }
                }

                doc.Add(customSetting);

                doc.Save(TempPath);
            }
            return TempPath;
        }

        /// <summary>
        /// 获取颜色值
        /// </summary>
        public static int[] GetCustomColors()
        {
            // Slots default to 0, so a file with fewer than 16 Color elements leaves the rest at
            // 0. More than 16 throws IndexOutOfRangeException. If there are several Colors
            // elements, each one overwrites from index 0.
            int[] CustomColors = new int[16];
            string TempPath = XmlExistsCheck();
            if (File.Exists(TempPath))
            {
                XElement root = XElement.Load(TempPath);

                foreach (XElement xEle in root.Elements("Colors"))
                {
                    int i = 0;
                    foreach (var item in xEle.Elements("Color"))
                    {
                        // The explicit int conversion on XAttribute throws when the Value
                        // attribute is missing or not an integer.
                        int colors = (int)item.Attribute("Value");
                        CustomColors[i] = colors;
                        i++;
                    }
                }
            }
            return CustomColors;
        }

        //2025.02.18 设置装置的颜色管理
        /// <summary>
        /// 颜色量测管理
        /// </summary>
        public void GetColorMannagement()
        {
            string TempPath = XmlExistsCheck();

            if (File.Exists(TempPath))
            {
                // Missing entries are patched from the template and saved before the file is
                // loaded on the next line. Swapping these two steps would leave the patched
                // entries out of this load.
                IsAnyUISettingNullOrEmpty(TempPath);
                XElement root = XElement.Load(TempPath);
                foreach (XElement xElement in root.Elements("ColorMannagementModel"))
                {
                    UISettingType EM = (UISettingType)int.Parse(xElement.Element("UISettingType").Attribute("Value").Value);

                    double Thickness = Double.Parse(xElement.Element("Thickness").Attribute("Value").Value);

                    double Size = Double.Parse(xElement.Element("Size").Attribute("Value").Value);

                    double Opcity = Double.Parse(xElement.Element("Opcity").Attribute("Value").Value);

                    ColorType colorType = (ColorType)Int32.Parse(xElement.Element("ColorType").Attribute("Value").Value);
                    // Colour children are read in document order, so their order must match what
                    // the ColorMannagement constructor expects.
                    List<ColorCustomer> ocs = InitColorMannagement(xElement.Elements("ColorCustomerModel"));

                    switch (EM)
                    {
                        case UISettingType.pipeColor:
                            // Pipe and device entries read ocs[0] and ocs[1], so they need at
                            // least two ColorCustomerModel children. Point entries need three and
                            // single entries need one. Fewer children throws
                            // ArgumentOutOfRangeException.
                            CanvasUISetting.PipeColor = new ColorMannagement(colorType, ocs[0], Thickness, Size, Opcity, ocs[1], null);
                            break;

                        case UISettingType.deviceColor:
                            CanvasUISetting.DeviceColor = new ColorMannagement(colorType, ocs[0], Thickness, Size, Opcity, ocs[1], null);
                            break;

                        case UISettingType.pointFreeStartColor:
                        case UISettingType.pointFreeMidColor:
                        case UISettingType.pointFreeEndColor:
                            CanvasUISetting.PointFreeColor = new ColorMannagement(colorType, ocs[0], Thickness, Size, Opcity, ocs[1], ocs[2]);
                            break;

                        case UISettingType.pointLockStartColor:
                        case UISettingType.pointLockMidColor:
                        case UISettingType.pointLockEndColor:
                            CanvasUISetting.PointLockColor = new ColorMannagement(colorType, ocs[0], Thickness, Size, Opcity, ocs[1], ocs[2]);
                            break;

                        case UISettingType.pointOverStartColor:
                        case UISettingType.pointOverMidColor:
                        case UISettingType.pointOverEndColor:
                            CanvasUISetting.PointOverColor = new ColorMannagement(colorType, ocs[0], Thickness, Size, Opcity, ocs[1], ocs[2]);
                            break;

                        case UISettingType.pointDragStartColor:
                        case UISettingType.pointDragMidColor:
                        case UISettingType.pointDragEndColor:
                            CanvasUISetting.PointDragColor = new ColorMannagement(colorType, ocs[0], Thickness, Size, Opcity, ocs[1], ocs[2]);
                            break;

                        case UISettingType.pointDrawingStartColor:
                        case UISettingType.pointDrawingMidColor:
                        case UISettingType.pointDrawingEndColor:
                            CanvasUISetting.PointDrawingColor = new ColorMannagement(colorType, ocs[0], Thickness, Size, Opcity, ocs[1], ocs[2]);
                            break;

                        case UISettingType.canvasFillColor:
                            // Single-colour entries pass null for both extra colours.
                            CanvasUISetting.CanvasFillColor = new ColorMannagement(colorType, ocs[0], Thickness, Size, Opcity, null, null);
                            break;

                        case UISettingType.backgroudColor:
                            CanvasUISetting.BackgroudColor = new ColorMannagement(colorType, ocs[0], Thickness, Size, Opcity, null, null);
                            break;

                        case UISettingType.areaRulerColor:
                            CanvasUISetting.AreaRulerColor = new ColorMannagement(colorType, ocs[0], Thickness, Size, Opcity, null, null);
                            break;

                        case UISettingType.DeviceInfoColor:
                            CanvasUISetting.DeviceInfoColor = new ColorMannagement(colorType, ocs[0], Thickness, Size, Opcity, null, null);
                            break;

                        case UISettingType.DeviceWindColor:
                            CanvasUISetting.DeviceWindColor = new ColorMannagement(colorType, ocs[0], Thickness, Size, Opcity, null, null);
                            break;
                        // Elements whose type is not listed are read and parsed but ignored, so
                        // they still have to parse cleanly.
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        ///  领取模型颜色管理
        /// </summary>
        /// <param name="xElements"></param>
        /// <returns></returns>
        public List<ColorCustomer> InitColorMannagement(IEnumerable<XElement> xElements)
        {
            // The list follows the order of xElements. An empty sequence gives an empty list,
            // which later indexing by GetColorMannagement cannot use.
            List<ColorCustomer> colors = new List<ColorCustomer>();

            foreach (XElement ColorCustomerModel in xElements)
            {
                // A missing A, R, G or B attribute throws NullReferenceException on Value, and
                // text that is not an integer throws FormatException.
                int A = int.Parse(ColorCustomerModel.Attribute("A").Value);

                int R = int.Parse(ColorCustomerModel.Attribute("R").Value);

                int G = int.Parse(ColorCustomerModel.Attribute("G").Value);

                int B = int.Parse(ColorCustomerModel.Attribute("B").Value);

                colors.Add(new ColorCustomer(A, R, G, B));
            }
            return colors;
        }

        /// <summary>
        /// 只要UI有一个元素出差，我们就从系统赋予默认配置
        /// </summary>
        /// <param name="FilePath"></param>
        void IsAnyUISettingNullOrEmpty(string FilePath)
        {
            // This checks only that an entry for each needed type is present, not its content. A
            // present but broken entry still fails later when it is parsed.
            XElement root = XElement.Load(FilePath);
            foreach (UISettingType uISettingType in Enum.GetValues(typeof(UISettingType)))
            {
                switch (uISettingType)
                {
                    case UISettingType.pointFreeMidColor:

                    case UISettingType.pointFreeEndColor:

                    case UISettingType.pointLockMidColor:

                    case UISettingType.pointLockEndColor:

                    case UISettingType.pointOverMidColor:

                    case UISettingType.pointOverEndColor:

                    case UISettingType.pointDragMidColor:

                    case UISettingType.pointDragEndColor:

                    case UISettingType.pointDrawingMidColor:

                    case UISettingType.pointDrawingEndColor:
                        break;
                    default:
                        // root is passed to GetUISettingFromResourse, which appends to it. Later
                        // lookups in this loop therefore see entries added earlier, and the file
                        // is saved after each addition.
                        XElement ColorMannagementModel = root.Elements("ColorMannagementModel").FirstOrDefault(item => Int32.Parse(item.Element("UISettingType").Attribute("Value").Value) == (int)uISettingType);
                        if (ColorMannagementModel == null)
                        {
                            GetUISettingFromResourse(root, FilePath, uISettingType);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// If the template file is missing, or has no element for the type, the user file is left
        /// unchanged.
        /// </summary>
        void GetUISettingFromResourse(XElement root, string TempPath, UISettingType uISettingType)
        {
            string TempPath1 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resourse", "Config", "CanvasUISetting.xml");
            if (File.Exists(TempPath1))
            {
                XElement root1 = XElement.Load(TempPath1);

                foreach (XElement xElement in root1.Elements("ColorMannagementModel"))
                {
                    // The search scans the whole template on every pass, so the first pass already
                    // decides the result. The break means the element is added and saved at most
                    // once.
                    XElement ColorMannagementModel = root1.Elements("ColorMannagementModel").FirstOrDefault(item => Int32.Parse(item.Element("UISettingType").Attribute("Value").Value) == (int)uISettingType);
                    if (ColorMannagementModel != null)
                    {
                        // The same description comment that XmlExistsCheck writes goes before the
                        // added entry, then the whole root is saved to the user file path.
                        root.Add(new XComment(uISettingType.ToDescription()));

                        root.Add(ColorMannagementModel);

                        root.Save(TempPath);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 更新联线大小
        /// </summary>
        private void UpdateConnectSize()
        {
            // All five point states end up with the same size. Because the Size setter calls this,
            // every Size assignment, including those in InitPointFillColor and LoadPointColor,
            // overwrites the size stored for each state.
            CanvasUISetting.PointFreeColor.Size = Size;
            CanvasUISetting.PointDragColor.Size = Size;
            CanvasUISetting.PointDrawingColor.Size = Size;
            CanvasUISetting.PointOverColor.Size = Size;
            CanvasUISetting.PointLockColor.Size = Size;
        }
        #endregion
        /// <summary>
        /// 重置Project的UI配置
        /// </summary>
        public void ReSetProjectUISetting()
        {
            // The project model resets itself, then the UI reloads from it the way the project
            // branch of Init does, without calling InitUI.
            VRFProject.Project.Project project = ProjectHelper.GetCurrProject();
            CanvasUISettingModel uISettingModel = project.m_CanvasUISettingModel;
            uISettingModel.ResetProjectUISetting();
            canvasUISetting.CustomColors = project.m_CanvasUISettingModel.CustomColors;
            CanvasUISetting.Init(project.m_CanvasUISettingModel);
            InitPointFillColor();
        }

        /// <summary>
        /// 重置Xml的UI配置
        /// </summary>
        public void ReSetXmlUISetting()
        {
            // The XML is reset first, then Init reloads. Init still follows the project flag, so
            // when the project source is active the UI shows the project's colours rather than the
            // reset XML values.
            ResSetColorToXml();
            Init();
        }

        /// <summary>
        /// 重置默认颜色配置
        /// </summary>
        public void ResSetColorToXml()
        {
            // The project settings model is used here to supply default values: an array of custom
            // colours, and one ColorMannagementModel per setting type.
            VRFProject.Project.Project project = ProjectHelper.GetCurrProject();
            CanvasUISettingModel uISettingModel = project.m_CanvasUISettingModel;

            // The reset colour array is written through the same path as a normal save, so it must
            // have at least as many entries as the file has Color elements.
            SaveCustomColors(uISettingModel.ReSetCustomColors());

            string TempPath = XmlExistsCheck();
            if (File.Exists(TempPath))
            {
                XElement root = XElement.Load(TempPath);

                foreach (XElement xElement in root.Elements("ColorMannagementModel"))
                {
                    UISettingType EM = (UISettingType)int.Parse(xElement.Element("UISettingType").Attribute("Value").Value);

                    // Defaults are requested for each type found in the file, so entries missing
                    // from the file are not added back here.
                    ColorMannagementModel colorMannagement = uISettingModel.ReSetXmlUISetting(EM);

                    xElement.Element("Thickness").SetAttributeValue("Value", colorMannagement.Thickness);
                    xElement.Element("Size").SetAttributeValue("Value", colorMannagement.Size);
                    xElement.Element("Opcity").SetAttributeValue("Value", colorMannagement.Opcity);
                    int i = 0;
                    // The same write rules as SaveColorToXml apply, driven by the reset model's
                    // ColorType: a single colour stops after one child, a two-colour entry after
                    // two, and other types write three.
                    foreach (XElement colorCustomerModel in xElement.Elements("ColorCustomerModel"))
                    {
                        if (i == 0)
                        {
                            colorCustomerModel.SetAttributeValue("A", colorMannagement.DefaultColor.A);
                            colorCustomerModel.SetAttributeValue("R", colorMannagement.DefaultColor.R);
                            colorCustomerModel.SetAttributeValue("G", colorMannagement.DefaultColor.G);
                            colorCustomerModel.SetAttributeValue("B", colorMannagement.DefaultColor.B);
                        }
                        if (i == 1)
                        {
                            colorCustomerModel.SetAttributeValue("A", colorMannagement.Color1.A);
                            colorCustomerModel.SetAttributeValue("R", colorMannagement.Color1.R);
                            colorCustomerModel.SetAttributeValue("G", colorMannagement.Color1.G);
                            colorCustomerModel.SetAttributeValue("B", colorMannagement.Color1.B);
                        }

                        if (i == 2)
                        {
                            colorCustomerModel.SetAttributeValue("A", colorMannagement.Color2.A);
                            colorCustomerModel.SetAttributeValue("R", colorMannagement.Color2.R);
                            colorCustomerModel.SetAttributeValue("G", colorMannagement.Color2.G);
                            colorCustomerModel.SetAttributeValue("B", colorMannagement.Color2.B);
                        }

                        //2025.02.26 不同颜色类型退出机制
                        if (colorMannagement.ColorType == ColorType.Single)
                        {
                            break;
                        }
                        //2025.02.26 双色类型只更新前两个元素
                        if (colorMannagement.ColorType == ColorType.MixColor && i == 1)
                        {
                            break;
                        }
                        i++;
                    }
                }

                // The file is written once, after every entry has been reset.
                root.Save(TempPath);
            }
        }
    }
}
