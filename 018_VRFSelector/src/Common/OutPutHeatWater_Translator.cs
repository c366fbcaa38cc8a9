/*
 * Draws a hot-water unit system into CAD through a shared BaseAutoCadHelper. DrawHeatWater builds
 * the wiring diagram, DrawHeatWaterPiping builds the piping diagram, and DrawTranslatorDevice lays
 * out outdoor and indoor unit blocks. Each public entry point stores the helper in the cad field
 * before calling the private helpers. Those helpers place blocks with InsertBlock and pass the
 * returned handle to SetEntityColor. In the two diagrams, wires and pipes are not drawn as their
 * points are computed. Their vertices are collected under unique keys in WringLineDic or
 * PipingLineDic, later helpers may append to lists started earlier, and the entry point turns each
 * list into a polyline at the very end. The piping diagram walks the pipe graph recursively from
 * the main pipe and uses a height calculation to reserve vertical room for each branch's subtree.
 */
using BaseCAD;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.BMS;
using VRFModel.Enum;
using VRFModel.OutdoorUnit;
using VRFProject.BMS;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFProject.Project;
using VRFProject.Wring;
using VRFProject.Wring.WringDevice;
using VRFSelectionLogic.IndoorDesignContext;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace VRFSelector.Common
{
    /// <summary>
    /// 热水中转机出图解析器
    /// </summary>
    public class OutPutHeatWater_Translator
    {
        #region 单例对象
        /// <summary>
        /// 定义静态的<see cref="OutPutHeatWater_Translator"/>类型的单例。
        /// </summary>
        private static OutPutHeatWater_Translator instance;

        /// <summary>
        /// 获取该类型的唯一实例。
        /// </summary>
        public static OutPutHeatWater_Translator Instance
        {
            get
            {
                // The instance is created on the first read of this property and returned
                // unchanged on later reads. As a result, the cad field and both line dictionaries
                // are shared between all callers and all drawing calls.
                if (instance == null)
                {
                    instance = new OutPutHeatWater_Translator();
                }

                return instance;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutPutHeatWater_Translator"/> class.
        /// </summary>
        private OutPutHeatWater_Translator()
        {

        }
        #endregion

        #region 参数定义
        /// <summary>
        /// 定义私有成员对象，用于描述Cad绘图操作。
        /// </summary>
        private BaseAutoCadHelper cad;
        /// <summary>
        /// 管线图标
        /// </summary>
        private Dictionary<string, List<Point>> PipingLineDic;
        /// <summary>
        /// 电器图标
        /// </summary>
        private Dictionary<string, List<Point>> WringLineDic;
        #endregion


        #region 接线图
        /// <summary>
        /// 绘制热水接线图
        /// </summary>
        /// <param name="x">X偏移</param>
        /// <param name="y">Y偏移</param>
        /// <param name="offsetX">前面空间总偏移</param>
        /// <param name="offsetY">前面空间总偏移</param>
        /// <param name="currentSys">当前选中的多联机系统</param>
        /// <param name="_cad">CAD接口</param>
        public void DrawHeatWater(double x, double y, double offsetX, double offsetY, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            // Order matters here: reset the wire dictionary and store the CAD helper, draw the
            // global controller and the outdoor units, then the generator and indoor column, and
            // only then emit the collected wires. The helpers read the cad field and write into
            // WringLineDic, so they only work after the first two assignments below.
            try
            {
                // A fresh dictionary is needed on every call. Several helpers register fixed keys
                // such as "OduToNextPoint", "GCLine", "CCIduLine" and "MRCCLine" with
                // Dictionary.Add, which throws ArgumentException if the key is already present
                // from a previous drawing.
                WringLineDic = new Dictionary<string, List<Point>>();
                cad = _cad;
                HeatWaterWring WringSys = currentSys.m_WringSys as HeatWaterWring;
                //偏移
                double startPointX = offsetX + x;
                double startPointY = offsetY + y;
                // The origin is truncated toward zero to whole drawing units. For example, offsetX
                // 1000 with x 0.7 gives X = 1000.
                Point outputPoint = new Point()
                {
                    X = (int)startPointX,
                    Y = (int)startPointY
                };
                // The outdoor units must be drawn before the indoor column, because DrawWringODU
                // creates the "OduToNextPoint" list that WringDrawIduHeatWater later indexes
                // directly. Point is a struct, so each helper gets its own copy of outputPoint and
                // cannot move it for the next call.
                DrawGlobalControlGroup(WringSys, outputPoint);
                DrawWringODU(WringSys, outputPoint);

                //室内机起始偏移
                double IDUOffsetX = offsetX + x;
                double IDUOffsetY = offsetY + y;
                // The generator and indoor column sits 400 units to the right of the outdoor
                // column and starts at the same height. For example, an origin of (1000,500) puts
                // the first generator or indoor block at (1400,500).
                IDUOffsetX += 400;
                IDUOffsetY += 0;
                WringDrawIduHeatWater(currentSys, IDUOffsetX, IDUOffsetY);
                // Wires are emitted only now because their lists are completed by different
                // helpers. For example, "OduToNextPoint" gets its first vertex in DrawWringODU and
                // its second in WringDrawIduHeatWater.
                foreach (var keypair in WringLineDic)
                {
                    cad.ConnectLine(keypair.Value, 5);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 接线图绘制全局控制组
        /// </summary>
        /// <param name="WringSys">当前系统</param>
        /// <param name="p"></param>
        private void DrawGlobalControlGroup(BaseWringSys WringSys, Point p)
        {
            //当线方案中全控组集合为空时，才绘制全局控制器
            if (WringSys.IsGlobalControlGroupIDListEmpty())
            {
                // A controller is drawn only if the wiring system's first global group ID matches
                // a control group of the current project. When nothing matches, FirstOrDefault
                // returns null and neither the block nor its wire is produced.
                Project project = PageConst.ProjectHelper.GetCurrProject();
                ControlGroup controlGroup = project.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == WringSys.GetFirstGlobalControlGroupIDList());
                if (controlGroup != null)
                {
                    object commonGCHandle = null;
                    Point signalLineStart = new Point();
                    Point outputPoint = new Point();
                    // The global controller block sits 150 units left of the first outdoor unit,
                    // at the same height.
                    outputPoint.X = p.X - 150;
                    outputPoint.Y = p.Y;

                    WringLineDic.Add("GCLine", new List<Point>());
                    //绘制管线
                    signalLineStart.X = p.X;
                    // Wire trace with p = (1000,500): it starts at the outdoor unit's signal
                    // height (1000,438), runs left to X = 850+25+12 = 887, then steps diagonally
                    // 12 down-left to (875,450), ending at the controller block.
                    signalLineStart.Y = p.Y - 50 - 12;
                    WringLineDic["GCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                    //前10距离
                    signalLineStart.X = outputPoint.X + 25 + 12;
                    WringLineDic["GCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                    //前2距离
                    signalLineStart.X -= 12;
                    signalLineStart.Y += 12;
                    WringLineDic["GCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                    //绘制图块
                    Dictionary<string, string> protDic = new Dictionary<string, string>();
                    if (!protDic.ContainsKey("NAME"))
                    {
                        // A blank customer model is written as an empty NAME attribute rather than
                        // null.
                        protDic.Add("NAME", string.IsNullOrWhiteSpace(controlGroup.m_GlobalController.m_strModelCustomer) ? "" :
                                                                                                        controlGroup.m_GlobalController.m_strModelCustomer);
                    }

                    // The block is inserted at outputPoint, that is (850,500) in the example
                    // above.
                    commonGCHandle = cad.InsertBlock(Layer.Default, outputPoint.X, outputPoint.Y, "CC1", protDic, 100, 100, 1, 0);
                    cad.SetEntityColor(commonGCHandle, 0);
                }
            }
        }

        /// <summary>
        /// 接线图绘制ODU
        /// </summary>
        /// <param name="WringSys">当前系统</param>
        /// <param name="p"></param>
        private void DrawWringODU(BaseWringSys WringSys, Point p)
        {
            // Outdoor units are stacked downward, 200 units apart, starting at p. Because p is a
            // struct copy, the p.Y changes in this loop do not reach the caller. Consecutive units
            // are joined by short wire segments, and the first unit also starts the wire that
            // leads over to the indoor column.
            object commonGCHandle = null;
            Point signalLineStart = new Point();
            for (int i = 0; i < WringSys.m_ODU.Count; i++)
            {
                W_ODU odu = WringSys.m_ODU[i];

                //WringLine
                string key = string.Format("{0}{1}oduLine", Guid.NewGuid(), i);

                if (i > 0)
                {
                    // With p.Y starting at 500, the units are placed at Y = 500, 300, 100, and so
                    // on.
                    p.Y -= 200;
                }

                if (i == 0)
                {
                    // This is the start of the wire to the first generator or indoor unit: 100
                    // units right of the unit and 62 below its origin, for example (1100,438). If
                    // m_ODU is empty this key is never created, and the later
                    // WringLineDic["OduToNextPoint"] lookups throw KeyNotFoundException.
                    signalLineStart.X = p.X + 100;
                    signalLineStart.Y = p.Y - 50 - 12;
                    WringLineDic.Add("OduToNextPoint", new List<Point>() { new Point() { X = signalLineStart.X, Y = signalLineStart.Y } });
                }

                // A link is drawn from each unit to the next one; the last unit gets no link.
                // Trace for the first of two units at Y 500: (1100,437), (1112,425), (1112,249),
                // (1100,237).
                if (i < WringSys.m_ODU.Count - 1)
                {
                    WringLineDic.Add(key, new List<Point>());
                    //左右偏移
                    signalLineStart.X = p.X + 100;
                    // The 12.5 offset is truncated by the int cast, so 500-62.5 = 437.5 becomes
                    // 437. This is one unit off from the 438 used for "OduToNextPoint".
                    signalLineStart.Y = (int)(p.Y - 50 - 12.5);
                    WringLineDic[key].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                    //前2距离
                    signalLineStart.Y -= 12;
                    signalLineStart.X += 12;
                    WringLineDic[key].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                    //前7距离
                    signalLineStart.Y -= 176;
                    // The three moves total 200 downward (12+176+12), the same as the unit
                    // spacing. The link therefore ends at 237, next to the next unit's signal
                    // height 300-62 = 238.
                    WringLineDic[key].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                    //后2距离
                    signalLineStart.Y -= 12;
                    signalLineStart.X -= 12;
                    WringLineDic[key].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                }


                //绘制图块
                Dictionary<string, string> protDic = new Dictionary<string, string>();
                if (!protDic.ContainsKey("MODEL"))
                {
                    // The block attributes come from the wiring record and its outdoor model.
                    // Blank strings become empty values.
                    protDic.Add("MODEL", string.IsNullOrWhiteSpace(odu.m_ODU.m_strModelCustomer) ? "" : odu.m_ODU.m_strModelCustomer);
                }
                if (!protDic.ContainsKey("MASTER"))
                {
                    // One of two fixed labels is chosen depending on m_IsMaster.
                    protDic.Add("MASTER", odu.m_IsMaster ? "主机" : "从机");
                }
                if (!protDic.ContainsKey("D"))
                {
                    protDic.Add("D", string.IsNullOrWhiteSpace(odu.m_D1D2) ? "" : odu.m_D1D2);
                }
                if (!protDic.ContainsKey("G"))
                {
                    protDic.Add("G", string.IsNullOrWhiteSpace(odu.m_G1G2) ? "" : odu.m_G1G2);
                }
                if (!protDic.ContainsKey("XJ"))
                {
                    // The XJ attribute combines the breaker rating and the wire diameter, as in
                    // breaker "20" and diameter "2.5" giving "20A,2.5" followed by
                    // UnitsSymbol.WringDiaSymbol.
                    string wringDia = odu.m_ODU.m_DevElectric.GetWringDia();
                    string breaker = odu.m_ODU.m_DevElectric.GetBreaker(odu.m_ODU.m_strModel);
                    string capacity = breaker + "A" + "," + wringDia + UnitsSymbol.WringDiaSymbol;
                    protDic.Add("XJ", capacity);
                }
                if (!protDic.ContainsKey("LN"))
                {
                    protDic.Add("LN", string.IsNullOrWhiteSpace(odu.m_PowerTerminal) ? "" : odu.m_PowerTerminal);
                }
                if (!protDic.ContainsKey("POWERINFO"))
                {
                    // The power source is written through its ToString value.
                    protDic.Add("POWERINFO", odu.m_ODU.m_ElectricSource.ToString());
                }
                // The outdoor block is drawn at the current stacked position p.
                commonGCHandle = cad.InsertBlock(Layer.Default, p.X, p.Y, "ODU", protDic, 100, 100, 1, 0);
                cad.SetEntityColor(commonGCHandle, 0);
            }
        }


        /// <summary>
        /// 接线图绘制热水机组
        /// </summary>
        /// <param name="currentSys">当前系统</param>
        /// <param name="iduOffsetX">室内机X偏移</param>
        /// <param name="iduOffsetY">室内机Y偏移</param>
        private void WringDrawIduHeatWater(ProjectSystem currentSys, double iduOffsetX, double iduOffsetY)
        {
            try
            {
                // Generators are drawn first, 200 apart, and the indoor units below them, 150
                // apart, all at one X. A single signalLineStart is carried across both loops, so
                // each link starts where the previous one ended. Each row also gets its controller
                // blocks, and the last indoor row gets the central controller and matching
                // resistor.
                Point iduDrawPoint = new Point();
                Point signalLineStart = new Point();
                object commonGCHandle = null;
                iduDrawPoint.X = (int)iduOffsetX;
                iduDrawPoint.Y = (int)iduOffsetY;

                HeatWaterWring WringSys = (HeatWaterWring)currentSys.m_WringSys;
                //绘制线
                signalLineStart.X = iduDrawPoint.X;
                signalLineStart.Y = iduDrawPoint.Y;

                // With no generators the loop is skipped. The indoor loop then closes
                // "OduToNextPoint" itself.
                if (WringSys.m_Generator.Count > 0)
                {
                    for (int i = 0; i < WringSys.m_Generator.Count; i++)
                    {
                        W_Generator item = WringSys.m_Generator[i];
                        if (i == 0)
                        {
                            // The first generator closes the outdoor wire horizontally at its own
                            // signal height. For example, from (1100,438) to (1400,438). This
                            // lookup depends on DrawWringODU having created the key.
                            signalLineStart.X = iduDrawPoint.X;
                            signalLineStart.Y = iduDrawPoint.Y - 50 - 12;
                            WringLineDic["OduToNextPoint"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                        }
                        // The key includes a fresh Guid, so each generator's link is unique.
                        string key = string.Format("{0}[{1}]generatorLine", Guid.NewGuid(), i);

                        // Unlike the outdoor and indoor loops, a link is added for every generator
                        // including the last, because the indoor units continue below it.
                        WringLineDic.Add(key, new List<Point>());
                        WringLineDic[key].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                        //前2距离
                        signalLineStart.X -= 12;
                        signalLineStart.Y -= 12;
                        WringLineDic[key].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                        //前17距离
                        signalLineStart.Y -= 176;
                        // Trace from (1400,438): (1388,426), then a 176 drop to (1388,250), then
                        // (1400,238). The total drop of 200 matches the generator spacing.
                        WringLineDic[key].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                        //后2距离
                        signalLineStart.X += 12;
                        signalLineStart.Y -= 12;
                        WringLineDic[key].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                        Dictionary<string, string> protDic = new Dictionary<string, string>();
                        if (!protDic.ContainsKey("MODEL"))
                        {
                            protDic.Add("MODEL", string.IsNullOrWhiteSpace(item.m_generator.m_UnitModelCustomer) ? "" : item.m_generator.m_UnitModelCustomer);
                        }
                        if (!protDic.ContainsKey("D1D2"))
                        {
                            // Generators take their D1D2 and H1H2 terminals from the wiring
                            // record. Indoor units below use the literal labels instead.
                            protDic.Add("D1D2", item.m_D1D2);
                        }
                        if (!protDic.ContainsKey("H1H2"))
                        {
                            protDic.Add("H1H2", item.m_H1H2);
                        }
                        if (!protDic.ContainsKey("POWERINFO"))
                        {
                            protDic.Add("POWERINFO", string.IsNullOrWhiteSpace(item.m_generator.m_ElectricSource.ToString()) ? "" : item.m_generator.m_ElectricSource.ToString());
                        }
                        if (!protDic.ContainsKey("BREAK"))
                        {
                            // The BREAK attribute is empty for generators. Indoor units get a
                            // breaker and wire-diameter text.
                            protDic.Add("BREAK", "");
                        }
                        if (!protDic.ContainsKey("LN"))
                        {
                            protDic.Add("LN", item.m_PowerTerminal);
                        }
                        // The generator block is drawn at the current row.
                        commonGCHandle = cad.InsertBlock(Layer.Default, iduDrawPoint.X, iduDrawPoint.Y, "Generator1", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);

                        // The generator's controller is drawn on the same row, 350 units to the
                        // right.
                        WringDrawGeneratorController(item, iduDrawPoint);
                        // After one generator at Y 500, the first indoor unit sits at 300. Its
                        // signal height 300-62 = 238 is exactly where the generator link ended.
                        iduDrawPoint.Y -= 200;
                    }
                }

                //当系统连接的室内机个数大于1个，则绘制线到室内机之间
                for (int iduCount = 0; iduCount < currentSys.m_SysIDU.Count; iduCount++)
                {
                    SystemIDU iduItem = currentSys.m_SysIDU[iduCount];

                    // With no generators, the wire from the outdoor unit ends straight below the
                    // column origin. For example, signalLineStart (1400,500) becomes (1400,438),
                    // so the segment is horizontal from (1100,438).
                    if (iduCount == 0 && WringSys.m_Generator.Count == 0)
                    {
                        signalLineStart.Y -= 62;
                        WringLineDic["OduToNextPoint"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                    }

                    // Indoor units are joined in sequence; the last one gets no link. Trace from
                    // (1400,438): (1388,426), (1388,300), (1400,288). The 150 drop matches the
                    // indoor spacing, and the next unit at Y 350 has signal height 288.
                    if (iduCount < currentSys.m_SysIDU.Count - 1)
                    {
                        string key = string.Format("{0}[{1}]iduLine", Guid.NewGuid(), iduCount);

                        WringLineDic.Add(key, new List<Point>());
                        WringLineDic[key].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                        //前2距离
                        signalLineStart.X -= 12;
                        signalLineStart.Y -= 12;
                        WringLineDic[key].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                        //前17距离
                        signalLineStart.Y -= 126;
                        WringLineDic[key].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                        //后2距离
                        signalLineStart.X += 12;
                        signalLineStart.Y -= 12;
                        WringLineDic[key].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                    }

                    Dictionary<string, string> protDic = new Dictionary<string, string>();
                    if (!protDic.ContainsKey("TYPE"))
                    {
                        protDic.Add("TYPE", string.IsNullOrWhiteSpace(iduItem.m_IDUName) ? "" : iduItem.m_IDUName);
                    }
                    if (!protDic.ContainsKey("MODEL"))
                    {
                        protDic.Add("MODEL", string.IsNullOrWhiteSpace(iduItem.m_IDUInfo.m_strModelCustomer) ? "" : iduItem.m_IDUInfo.m_strModelCustomer);
                    }
                    if (!protDic.ContainsKey("D1D2"))
                    {
                        // Indoor blocks always get the literal terminal labels "D1D2" and "H1H2",
                        // not values from the data.
                        protDic.Add("D1D2", "D1D2");
                    }
                    if (!protDic.ContainsKey("H1H2"))
                    {
                        protDic.Add("H1H2", "H1H2");
                    }
                    if (!protDic.ContainsKey("POWERINFO"))
                    {
                        protDic.Add("POWERINFO", string.IsNullOrWhiteSpace(iduItem.m_IDUInfo.m_ElectricSource.ToString()) ? "" : iduItem.m_IDUInfo.m_ElectricSource.ToString());
                    }
                    if (!protDic.ContainsKey("BREAK"))
                    {
                        // The BREAK attribute is built the same way as the outdoor XJ attribute:
                        // breaker + "A," + diameter + symbol.
                        string wringDia = iduItem.m_IDUInfo.m_DevElectric.GetWringDia();
                        string breaker = iduItem.m_IDUInfo.m_DevElectric.GetBreaker(iduItem.m_IDUInfo.m_strModel);
                        string capacity = breaker + "A" + "," + wringDia + UnitsSymbol.WringDiaSymbol;
                        protDic.Add("BREAK", string.IsNullOrWhiteSpace(capacity) ? "" : capacity);
                    }
                    if (!protDic.ContainsKey("LN"))
                    {
                        // First throws InvalidOperationException when no wiring record matches the
                        // indoor unit's guid. So every indoor unit of the system is expected to
                        // have a W_IDU entry in m_IDU.
                        W_IDU iduWring = WringSys.m_IDU.First(x => x.m_IDU.m_GuidSelf == iduItem.m_GuidSelf);
                        protDic.Add("LN", iduWring == null ? "" : iduWring.m_PowerTerminal);
                    }

                    // The "IDU1" block is chosen only when the first controller has a non-blank
                    // model and is of type LC. An indoor unit without controllers, or with any
                    // other first controller, gets "IDU".
                    if (iduItem.m_obController.Count > 0 && !string.IsNullOrWhiteSpace(iduItem.m_obController[0].m_Model)
                        && iduItem.m_obController[0].m_ControllerType == ControllerType.LC)
                    {
                        commonGCHandle = cad.InsertBlock(Layer.Default, iduDrawPoint.X, iduDrawPoint.Y, "IDU1", protDic, 100, 100, 1, 0);
                    }
                    else
                    {
                        commonGCHandle = cad.InsertBlock(Layer.Default, iduDrawPoint.X, iduDrawPoint.Y, "IDU", protDic, 100, 100, 1, 0);
                    }

                    cad.SetEntityColor(commonGCHandle, 0);

                    //绘制室内机所连接的控制器
                    WringDrawController(iduItem, iduDrawPoint);
                    WringDrawLocalCCMR(currentSys, iduDrawPoint, iduCount);

                    iduDrawPoint.Y -= 150;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 接线图绘制图块中的室内机的控制器
        /// </summary>
        /// <param name="iduItem">对应的控制器数据源</param>
        /// <param name="iduPoint"></param>
        private void WringDrawController(SystemIDU iduItem, Point iduPoint)
        {
            // Controllers are placed in a row to the right of the indoor unit, 100 apart. A
            // multi-control controller that is not the first indoor unit's controller only draws a
            // bracket up to the previous row and takes no place in the row.
            object commonGCHandle = null;

            if (iduItem.m_obController.Count > 0)
            {
                Point outputPoint = new Point();
                // Trace with iduPoint (1400,500): the first controller block goes to (1750,450).
                outputPoint.X = iduPoint.X + 250 + 100;
                outputPoint.Y = iduPoint.Y - 50;

                for (int i = 0; i < iduItem.m_obController.Count; i++)
                {
                    Controller controller = iduItem.m_obController[i];

                    //是否多联通
                    if (controller.m_IsMultiControl == true)
                    {
                        // The bracket starts 100 left of the current controller position and 5
                        // below it, for example (1650,445).
                        Point wiringConnLineStart = new Point(outputPoint.X - 100, outputPoint.Y - 5);

                        // The key combines a fresh Guid with the indoor unit's guid. A key is
                        // registered for every multi-control controller, even when no points are
                        // added to it.
                        string wiringConnLinekey = string.Format("{0}[{1}]WiringConnLine", Guid.NewGuid(), iduItem.m_GuidSelf);
                        WringLineDic.Add(wiringConnLinekey, new List<Point>());

                        //多联通是否第一个室内机
                        if (controller.m_IsFirstIDUControl == true)
                        {
                            //第一个控制器不绘制连接线
                            if (i > 0)
                            {
                                // When the first indoor unit shares its controller and this is not
                                // the first controller, a flat bracket 200 wide is drawn under the
                                // row. For i = 1 at X 1850: (1650,445), (1665,460), (1835,460),
                                // (1850,445). The controller block is still drawn afterward.
                                wiringConnLineStart.X -= 100;
                                WringLineDic[wiringConnLinekey].Add(new Point() { X = wiringConnLineStart.X, Y = wiringConnLineStart.Y });
                                WringLineDic[wiringConnLinekey].Add(new Point() { X = wiringConnLineStart.X + 15, Y = wiringConnLineStart.Y + 15 });
                                WringLineDic[wiringConnLinekey].Add(new Point() { X = wiringConnLineStart.X + 185, Y = wiringConnLineStart.Y + 15 });
                                WringLineDic[wiringConnLinekey].Add(new Point() { X = wiringConnLineStart.X + 200, Y = wiringConnLineStart.Y });
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                // The bracket rises 150 units, which is exactly the indoor row
                                // spacing, so it reaches the previous indoor unit's row. Trace:
                                // (1650,445), (1665,460), (1665,580), (1650,595). The continue
                                // skips the block and the 100 X step.
                                WringLineDic[wiringConnLinekey].Add(new Point() { X = wiringConnLineStart.X, Y = wiringConnLineStart.Y });
                                WringLineDic[wiringConnLinekey].Add(new Point() { X = wiringConnLineStart.X + 15, Y = wiringConnLineStart.Y + 15 });
                                WringLineDic[wiringConnLinekey].Add(new Point() { X = wiringConnLineStart.X + 15, Y = wiringConnLineStart.Y + 135 });
                                WringLineDic[wiringConnLinekey].Add(new Point() { X = wiringConnLineStart.X, Y = wiringConnLineStart.Y + 150 });
                            }
                            else
                            {
                                // For a later controller, the same vertical bracket is shifted 100
                                // further left.
                                wiringConnLineStart.X -= 100;
                                WringLineDic[wiringConnLinekey].Add(new Point() { X = wiringConnLineStart.X, Y = wiringConnLineStart.Y });
                                WringLineDic[wiringConnLinekey].Add(new Point() { X = wiringConnLineStart.X + 15, Y = wiringConnLineStart.Y + 15 });
                                WringLineDic[wiringConnLinekey].Add(new Point() { X = wiringConnLineStart.X + 15, Y = wiringConnLineStart.Y + 135 });
                                WringLineDic[wiringConnLinekey].Add(new Point() { X = wiringConnLineStart.X, Y = wiringConnLineStart.Y + 150 });
                            }
                            continue;
                        }
                    }

                    //绘制控制器
                    Dictionary<string, string> protDic = new Dictionary<string, string>();
                    // The first drawn controller gets empty XS and XJ attributes and the "WR"
                    // block. Later ones get only NAME and "WR1". An LC controller uses "WR2" in
                    // both cases.
                    if (i == 0)
                    {
                        if (!protDic.ContainsKey("XS"))
                        {
                            protDic.Add("XS", "");
                        }

                        if (!protDic.ContainsKey("XJ"))
                        {
                            protDic.Add("XJ", "");
                        }

                        if (!protDic.ContainsKey("NAME"))
                        {
                            protDic.Add("NAME", string.IsNullOrWhiteSpace(controller.m_ModelCustomer) ? "" : controller.m_ModelCustomer);
                        }

                        if (controller.m_ControllerType == ControllerType.LC)
                        {
                            commonGCHandle = cad.InsertBlock(Layer.Default, outputPoint.X, outputPoint.Y, "WR2", protDic, 100, 100, 1, 0);
                        }
                        else
                        {
                            commonGCHandle = cad.InsertBlock(Layer.Default, outputPoint.X, outputPoint.Y, "WR", protDic, 100, 100, 1, 0);
                        }

                        cad.SetEntityColor(commonGCHandle, 0);
                    }
                    else
                    {
                        if (!protDic.ContainsKey("NAME"))
                        {
                            protDic.Add("NAME", string.IsNullOrWhiteSpace(controller.m_ModelCustomer) ? "" : controller.m_ModelCustomer);
                        }

                        if (controller.m_ControllerType == ControllerType.LC)
                        {
                            commonGCHandle = cad.InsertBlock(Layer.Default, outputPoint.X, outputPoint.Y, "WR2", protDic, 100, 100, 1, 0);
                        }
                        else
                        {
                            commonGCHandle = cad.InsertBlock(Layer.Default, outputPoint.X, outputPoint.Y, "WR1", protDic, 100, 100, 1, 0);
                        }

                        cad.SetEntityColor(commonGCHandle, 0);
                    }

                    //重设室内机偏移量
                    outputPoint.X += 100;
                }
            }
        }

        /// <summary>
        /// 接线图绘制本地集中控制器和匹配电阻
        /// </summary>
        /// <param name="currentSys">当前系统</param>
        /// <param name="iduDrawPoint">室内机绘制位置</param>
        /// <param name="iduCount">室内机序号</param>
        private void WringDrawLocalCCMR(ProjectSystem currentSys, Point iduDrawPoint, int iduCount)
        {
            // This routine acts only for the last indoor unit of a hot-water wiring system. That
            // is why its fixed keys are added at most once per drawing. It places the optional
            // local central controller and the matching resistor to the left. It uses the height
            // difference between the indoor and outdoor stacks to decide whether they hang level
            // with the last indoor unit or below the outdoor stack.
            try
            {
                Point signalLineStart = new Point();
                // Outdoor stack height is 150 per unit plus 50 per gap. For example, 2 units give
                // 2*150 + 1*50 = 350.
                int oduHight = currentSys.m_WringSys.m_ODU.Count * 150 + (currentSys.m_WringSys.m_ODU.Count - 1) * 50;//ODU高度150，连接线高度50

                // Indoor stack height is 100 per unit plus 50 per gap. For example, 3 units give
                // 300+100 = 400. Generators are not counted.
                int iduHight = currentSys.m_SysIDU.Count * 100 + (currentSys.m_SysIDU.Count - 1) * 50;//室内机高度100，连接线高度50

                //室内机总高度比ODU总高度不小于50，或者连接室内机之间
                object commonGCHandle = null;
                if (iduCount == currentSys.m_SysIDU.Count - 1 && currentSys.m_WringSys.m_WringSysType == WringSysType.HeatWater)
                {
                    Point mrPoint = new Point();
                    // For example, 1 outdoor unit (150) and 3 indoor units (400) differ by 250.
                    // That is at least 50, so the controller and resistor are drawn level with the
                    // last indoor unit. With 2 outdoor units (350) and 2 indoor units (250), the
                    // difference is -100 and the else branch is taken.
                    if (iduHight - oduHight >= 50)
                    {
                        if (currentSys.m_WringSys.m_LocalCentralController != null)
                        {
                            Point localCCPoint = new Point();

                            //子系统集中控制器
                            localCCPoint.X = iduDrawPoint.X - 150;
                            // The controller sits 150 left of the last indoor unit, at its signal
                            // height. With iduDrawPoint (1400,200) that is (1250,138).
                            localCCPoint.Y = iduDrawPoint.Y - 50 - 12;

                            WringLineDic.Add("CCIduLine", new List<Point>());
                            //绘制线
                            signalLineStart.X = iduDrawPoint.X;
                            signalLineStart.Y = iduDrawPoint.Y - 50 - 12;
                            // Trace: (1400,138), then 113 left to (1287,138), a 12-unit notch
                            // up-and-down via (1275,126) and (1263,138), and finally (1250,138) at
                            // the controller.
                            WringLineDic["CCIduLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                            //前2距离
                            signalLineStart.X += -113;
                            WringLineDic["CCIduLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                            //前2距离
                            signalLineStart.X -= 12;
                            signalLineStart.Y -= 12;
                            WringLineDic["CCIduLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                            //前2距离
                            signalLineStart.X -= 12;
                            signalLineStart.Y += 12;
                            WringLineDic["CCIduLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                            signalLineStart.X = localCCPoint.X;
                            WringLineDic["CCIduLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                            //绘制图块
                            Dictionary<string, string> ccProtDic = new Dictionary<string, string>();
                            if (!ccProtDic.ContainsKey("NAME"))
                            {
                                ccProtDic.Add("NAME", string.IsNullOrWhiteSpace(currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer) ? "" : currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer);
                            }

                            // The controller block is drawn at localCCPoint.
                            commonGCHandle = cad.InsertBlock(Layer.Default, localCCPoint.X, localCCPoint.Y, "CC", ccProtDic, 100, 100, 1, 0);
                            cad.SetEntityColor(commonGCHandle, 0);

                            // The matching resistor sits another 150 to the left, for example
                            // (1100,138).
                            mrPoint.X = localCCPoint.X - 150;
                            mrPoint.Y = localCCPoint.Y;

                            WringLineDic.Add("MRCCLine", new List<Point>());
                            //绘制线
                            WringLineDic["MRCCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                            //左右偏移
                            signalLineStart.X = mrPoint.X + 50 + 12;
                            // The resistor wire continues from the controller's connection point.
                            // Trace: (1250,138), (1162,138), (1150,126).
                            WringLineDic["MRCCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                            //前2距离
                            signalLineStart.X -= 12;
                            signalLineStart.Y -= 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                        }
                        else
                        {
                            //子系统集中控制器
                            mrPoint.X = iduDrawPoint.X - 150;
                            // Without a local controller, the resistor takes the controller's
                            // place directly. With iduDrawPoint (1400,200), the resistor is at
                            // (1250,138) and the wire runs (1400,138), (1312,138), (1300,126).
                            mrPoint.Y = iduDrawPoint.Y - 50 - 12;

                            WringLineDic.Add("MRCCLine", new List<Point>());
                            //绘制线
                            signalLineStart.X = iduDrawPoint.X;
                            signalLineStart.Y = iduDrawPoint.Y - 50 - 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });


                            //左右偏移
                            signalLineStart.X = mrPoint.X + 50 + 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                            //前2距离
                            signalLineStart.X -= 12;
                            signalLineStart.Y -= 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                        }
                        //匹配电阻
                        Dictionary<string, string> mrProtDic = new Dictionary<string, string>();
                        if (!mrProtDic.ContainsKey("NAME"))
                        {
                            // The resistor label is a fixed English text.
                            mrProtDic.Add("NAME", "Matching resistance");
                        }

                        commonGCHandle = cad.InsertBlock(Layer.Default, mrPoint.X, mrPoint.Y, "MR", mrProtDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);

                    }
                    else
                    {
                        // Here the indoor stack is not at least 50 taller than the outdoor stack.
                        // The wire steps 12 left and down, then drops below the last indoor unit
                        // before turning left.
                        WringLineDic.Add("LastIduToNext", new List<Point>());
                        //绘制线
                        signalLineStart.X = iduDrawPoint.X;
                        signalLineStart.Y = iduDrawPoint.Y - 50 - 12;
                        WringLineDic["LastIduToNext"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                        //左右偏移
                        signalLineStart.X -= 12;
                        signalLineStart.Y -= 12;
                        WringLineDic["LastIduToNext"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                        //垂直
                        signalLineStart.Y = iduDrawPoint.Y - 100 - (oduHight - iduHight + 100);
                        // The formula is Y = iduY - 100 - (oduHight - iduHight + 100). With 2
                        // outdoor units (350), 2 indoor units (250) and the last unit at Y 350,
                        // this gives 350 - 100 - 200 = 50.
                        WringLineDic["LastIduToNext"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                        if (currentSys.m_WringSys.m_LocalCentralController != null)
                        {
                            Point localCCPoint = new Point();

                            //子系统集中控制器
                            localCCPoint.X = iduDrawPoint.X - 150;
                            // The controller is placed on the dropped level, 150 left of the
                            // column, for example (1250,50).
                            localCCPoint.Y = signalLineStart.Y;

                            WringLineDic.Add("CCIduLine", new List<Point>());
                            //绘制线
                            WringLineDic["CCIduLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                            //左右偏移
                            signalLineStart.X = iduDrawPoint.X - 100 - 25 + 12;
                            // X = iduX - 113, the same turning point as the level case. Trace with
                            // X 1400: (1388,50), (1287,50), (1275,38), (1263,50), (1250,50).
                            WringLineDic["CCIduLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                            //前2距离
                            signalLineStart.X -= 12;
                            signalLineStart.Y -= 12;
                            WringLineDic["CCIduLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                            //前2距离
                            signalLineStart.X -= 12;
                            signalLineStart.Y += 12;
                            WringLineDic["CCIduLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                            signalLineStart.X = localCCPoint.X;
                            WringLineDic["CCIduLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                            //绘制图块
                            Dictionary<string, string> ccProtDic = new Dictionary<string, string>();
                            if (!ccProtDic.ContainsKey("NAME"))
                            {
                                ccProtDic.Add("NAME", string.IsNullOrWhiteSpace(currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer) ? "" : currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer);
                            }

                            commonGCHandle = cad.InsertBlock(Layer.Default, localCCPoint.X, localCCPoint.Y, "CC", ccProtDic, 100, 100, 1, 0);
                            cad.SetEntityColor(commonGCHandle, 0);

                            mrPoint.X = localCCPoint.X - 150;
                            mrPoint.Y = localCCPoint.Y;

                            WringLineDic.Add("MRCCLine", new List<Point>());
                            //绘制线
                            WringLineDic["MRCCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                            //左右偏移
                            signalLineStart.X = mrPoint.X + 50 + 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                            //前2距离
                            signalLineStart.X -= 12;
                            signalLineStart.Y -= 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                        }
                        else
                        {
                            //子系统集中控制器
                            mrPoint.X = iduDrawPoint.X - 150;
                            // Without a controller, the resistor takes the controller's place on
                            // the dropped level.
                            mrPoint.Y = signalLineStart.Y;

                            WringLineDic.Add("MRCCLine", new List<Point>());
                            //绘制线
                            WringLineDic["MRCCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                            //左右偏移
                            signalLineStart.X = mrPoint.X + 50 + 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });
                            //前2距离
                            signalLineStart.X -= 12;
                            signalLineStart.Y -= 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = signalLineStart.X, Y = signalLineStart.Y });

                        }

                        //匹配电阻
                        Dictionary<string, string> mrProtDic = new Dictionary<string, string>();
                        if (!mrProtDic.ContainsKey("NAME"))
                        {
                            mrProtDic.Add("NAME", "Matching resistance");
                        }

                        // The resistor block is drawn at mrPoint.
                        commonGCHandle = cad.InsertBlock(Layer.Default, mrPoint.X, mrPoint.Y, "MR", mrProtDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 管线图
        /// <summary>
        /// 绘制热水管线图
        /// </summary>
        /// <param name="x">X偏移</param>
        /// <param name="y">Y偏移</param>
        /// <param name="currentSys">当前选中的多联机系统</param>
        /// <param name="_cad">CAD接口</param>
        public void DrawHeatWaterPiping(int x, int y, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            // The main pipe label and elbow are drawn, then the outdoor tree 50 units right, then
            // the indoor tree another 50 units down. Pipe vertices are collected in PipingLineDic
            // and drawn at the end.
            try
            {
                // A fresh dictionary keeps the fixed "PipingMainLine" key from colliding with a
                // previous drawing.
                PipingLineDic = new Dictionary<string, List<Point>>();

                cad = _cad;
                HeatWater_TranslatorPipingSys PipingSys = currentSys.m_PipingSys as HeatWater_TranslatorPipingSys;

                //起始偏移
                Point startPoint = new Point()
                {
                    X = 0,
                    Y = 0
                };
                startPoint.X += x;
                startPoint.Y += y;
                // For x = 0 and y = 0 the main pipe is at (100,-150). The outdoor tree then starts
                // at (150,-150) and the indoor tree at (150,-200).
                startPoint.X += 100;
                startPoint.Y -= 150;
                DrawPipingMainLine_HeatWater(PipingSys, startPoint);
                startPoint.X += 50;
                DrawPipingXOutdoor_HeatWater(PipingSys, startPoint);
                startPoint.Y -= 50;
                DrawPipingXIndoor_HeatWater(PipingSys, startPoint);

                // All collected pipe polylines are emitted last, once both recursive walks have
                // finished.
                foreach (var keypair in PipingLineDic)
                {
                    cad.ConnectLine(keypair.Value, 5);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region 绘制热水多联机系统管线 -- 主管线部分
        /// <summary>
        /// 绘制热水多联机系统管线 -- 主管线部分
        /// </summary>
        /// <param name="pipingWaterSys">多联机管线系统</param>
        /// <param name="startPoint">管线绘制开始位置</param>
        private void DrawPipingMainLine_HeatWater(HeatWater_TranslatorPipingSys pipingWaterSys, Point startPoint)
        {
            // The main pipe's diameters, length and elbow count are written on a label block at
            // startPoint, and a bent polyline is drawn below it.
            try
            {
                object commonGCHandle = null;

                Point linePoint = new Point()
                {
                    X = 0,
                    Y = 0
                };

                // Values are converted with the project's current display units.
                PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;
                LengthUnit lengthUnit = UnitsSetting.LengthUnit;

                Dictionary<string, string> protDic = new Dictionary<string, string>();
                if (!protDic.ContainsKey("QGYG"))
                {
                    // QGYG is formatted as "<gas>/<liquid>" pipe diameters in the pipe dimension
                    // unit.
                    protDic.Add("QGYG", string.Format("{0}/{1}",
                        pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow.GetValue(pipeDimensionUnit),
                        pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLiquid.GetValue(pipeDimensionUnit)));
                }
                if (!protDic.ContainsKey("GCWTS"))
                {
                    // GCWTS is formatted as "<length><length symbol>(<elbows>)". The 1 passed to
                    // GetValue is the same argument used for every length label in this file.
                    protDic.Add("GCWTS", string.Format("{0}{1}({2})",
                        pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.GetValue(lengthUnit, 1), UnitsSymbol.LengthSymbol,
                        pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows));
                }

                // The label block is drawn at the main pipe's start point.
                commonGCHandle = cad.InsertBlock(Layer.Default, startPoint.X, startPoint.Y, "MARKETL2", protDic, 100, 100, 1, 0);
                cad.SetEntityColor(commonGCHandle, 0);


                PipingLineDic.Add("PipingMainLine", new List<Point>());

                // Trace from (100,-150): (100,-175), (75,-175), (75,-225), (150,-225). The line
                // ends at the indoor tree's start X of 150.
                linePoint.X = startPoint.X;
                linePoint.Y = startPoint.Y - 25;
                PipingLineDic["PipingMainLine"].Add(new Point() { X = linePoint.X, Y = linePoint.Y });
                linePoint.X -= 25;
                PipingLineDic["PipingMainLine"].Add(new Point() { X = linePoint.X, Y = linePoint.Y });
                linePoint.Y -= 50;
                PipingLineDic["PipingMainLine"].Add(new Point() { X = linePoint.X, Y = linePoint.Y });
                linePoint.X += 75;
                PipingLineDic["PipingMainLine"].Add(new Point() { X = linePoint.X, Y = linePoint.Y });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 绘制热水多联机系统管线 -- 室外机部分

        /// <summary>
        /// 绘制热水多联机系统管线 -- 室外机部分
        /// </summary>
        /// <param name="pipingWaterSys">多联机管线系统</param>
        /// <param name="startPoint">管线绘制开始位置</param>
        private void DrawPipingXOutdoor_HeatWater(HeatWater_TranslatorPipingSys pipingWaterSys, Point startPoint)
        {
            try
            {
                // The outdoor walk starts at the device upstream of the main pipe and receives a
                // copy of startPoint.
                DrawPipingXOutdoor_HeatWater_RecursiveFunction(pipingWaterSys, pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制热水多联机系统管线 -- 室外机部分 -- 递归函数
        /// </summary>
        /// <param name="pipingWaterSys">多联机管线系统</param>
        /// <param name="device">递归到的管线对象</param>
        /// <param name="startPoint">管线绘制开始位置</param>
        private void DrawPipingXOutdoor_HeatWater_RecursiveFunction(HeatWater_TranslatorPipingSys pipingWaterSys, BaseConnDev device, Point startPoint)
        {
            // linePoint is a copy of startPoint, so any moves inside a call never reach the
            // caller. Each BranchY restarts from its own startPoint for its second child. Only ODU
            // and BranchY nodes produce blocks; the other types draw at most the initial LINE.
            try
            {
                object commonGCHandle = null;
                Point linePoint = new Point()
                {
                    X = startPoint.X,
                    Y = startPoint.Y
                };

                Dictionary<string, string> protDic = new Dictionary<string, string>();
                //到达管线的起点，绘制线
                if (device.m_UpstreamDev.m_DevType == DevType.MainPipe)
                {
                    commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "LINE", protDic, 100, 100, 1, 0);
                    cad.SetEntityColor(commonGCHandle, 0);
                }

                switch (device.m_DevType)
                {
                    // The remaining device types, from XDev through AHUKIT, draw nothing here and
                    // do not recurse.
                    case DevType.XDev://首个设备
                        break;
                    case DevType.ODU:
                        P_ODU pODU = device as P_ODU;

                        // An outdoor unit fed directly by the main pipe is shifted 50 right and
                        // gets a POLYL connector first.
                        if (pODU.m_UpstreamDev.m_DevType == DevType.MainPipe)
                        {
                            linePoint.X += 50;
                            protDic.Clear();
                            commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "POLYL", protDic, 100, 100, 1, 0);
                            cad.SetEntityColor(commonGCHandle, 0);
                        }

                        protDic.Clear();
                        if (!protDic.ContainsKey("MODEL"))
                        {
                            protDic.Add("MODEL", string.IsNullOrWhiteSpace(pODU.m_BasicUnit.m_strModelCustomer) ? "" : pODU.m_BasicUnit.m_strModelCustomer);
                        }
                        // The outdoor unit block is drawn 150 units above its pipe level.
                        linePoint.Y += 150;
                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "ODU", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);

                        break;
                    // Trace from (150,-150): BRANCHY1 with the first pipe's labels at (200,-150),
                    // LINE at (250,-150), and MARKETL2 with the second pipe's labels at
                    // (300,-150).
                    case DevType.BranchY:
                        BranchY branchY = device as BranchY;
                        PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;
                        LengthUnit lengthUnit = UnitsSetting.LengthUnit;

                        linePoint.X += 50;
                        protDic.Clear();
                        if (!protDic.ContainsKey("NAME"))
                        {
                            protDic.Add("NAME", string.IsNullOrWhiteSpace(branchY.m_strModelCustomer) ? "" : branchY.m_strModelCustomer);
                        }
                        if (!protDic.ContainsKey("QGYG"))
                        {
                            protDic.Add("QGYG", string.Format("{0}/{1}",
                                branchY.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                branchY.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                        }

                        if (!protDic.ContainsKey("GCWTS"))
                        {
                            protDic.Add("GCWTS", string.Format("{0}{1}({2})",
                                branchY.m_Pipe1.m_douLength.GetValue(lengthUnit, 1), UnitsSymbol.LengthSymbol,
                                branchY.m_Pipe1.m_iElbows));
                        }

                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "BRANCHY1", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);

                        linePoint.X += 50;
                        // This LINE block receives the same attribute dictionary that still holds
                        // the first pipe's labels.
                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "LINE", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);

                        linePoint.X += 50;
                        protDic.Clear();

                        if (!protDic.ContainsKey("QGYG"))
                        {
                            protDic.Add("QGYG", string.Format("{0}/{1}",
                                branchY.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit),
                                branchY.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                        }

                        if (!protDic.ContainsKey("GCWTS"))
                        {
                            protDic.Add("GCWTS", string.Format("{0}{1}({2})",
                                branchY.m_Pipe2.m_douLength.GetValue(lengthUnit, 1), UnitsSymbol.LengthSymbol,
                                branchY.m_Pipe2.m_iElbows));
                        }

                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "MARKETL2", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);


                        // When the second pipe ends in an outdoor unit, a POLYL connector is added
                        // 50 further right, at (350,-150). The recursion then continues from that
                        // point.
                        if (branchY.m_Pipe2.m_NextDev.m_DevType == DevType.ODU)
                        {
                            linePoint.X += 50;
                            protDic.Clear();
                            commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "POLYL", protDic, 100, 100, 1, 0);
                            cad.SetEntityColor(commonGCHandle, 0);

                            // The outdoor unit reached here is not fed by the main pipe, so the
                            // recursive call draws no POLYL and places the unit block at (350,0).
                            DrawPipingXOutdoor_HeatWater_RecursiveFunction(pipingWaterSys, branchY.m_Pipe2.m_NextDev, linePoint);
                        }
                        else
                        {
                            DrawPipingXOutdoor_HeatWater_RecursiveFunction(pipingWaterSys, branchY.m_Pipe2.m_NextDev, linePoint);
                        }


                        //递归
                        linePoint.X = startPoint.X;
                        // The first pipe is drawn from the branch's own start point, 50 to the
                        // right. In the trace that is (200,-150), so its outdoor unit lands at
                        // (200,0), left of the second pipe's unit.
                        linePoint.Y = startPoint.Y;

                        //branchY左右的支路来区分的不同的递归调用
                        linePoint.X += 50;
                        DrawPipingXOutdoor_HeatWater_RecursiveFunction(pipingWaterSys, branchY.m_Pipe1.m_NextDev, linePoint);

                        break;
                    case DevType.BranchA:
                        break;
                    case DevType.BranchT4:
                        break;
                    case DevType.BranchT8:
                        break;
                    case DevType.IDU:
                        break;
                    case DevType.BranchYCombined:
                        break;
                    case DevType.WaterTank:
                        break;
                    case DevType.Translator:
                        break;
                    case DevType.GeneratorBranch:
                        break;
                    case DevType.SanTong:
                        break;
                    case DevType.CombineKIT:
                        break;
                    case DevType.BranchYCombinedKIT:
                        break;
                    case DevType.HRGenerator:
                        break;
                    case DevType.P_HRGenerator:
                        break;
                    case DevType.AHUKIT:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 绘制热水多联机系统管线 -- 室内机部分
        /// <summary>
        /// 绘制热水多联机系统管线 -- 室内机部分
        /// </summary>
        /// <param name="pipingWaterSys">多联机管线系统</param>
        /// <param name="startPoint">管线绘制开始位置</param>
        private void DrawPipingXIndoor_HeatWater(HeatWater_TranslatorPipingSys pipingWaterSys, Point startPoint)
        {
            try
            {
                // The indoor walk starts at the device downstream of the main pipe.
                DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制热水多联机系统管线 -- 室内机部分
        /// </summary>
        /// <param name="pipingWaterSys">多联机管线系统</param>
        /// <param name="baseConnDev">递归到的管线对象</param>
        /// <param name="startPoint">管线绘制开始位置</param>
        private void DrawPipingXIndoor_HeatWater_RecursiveFunction(HeatWater_TranslatorPipingSys pipingWaterSys, BaseConnDev baseConnDev, Point startPoint)
        {
            // linePoint copies startPoint, so moves stay local to a call. IDU and WaterTank nodes
            // are leaves. BranchY and Translator nodes recurse into two children, and
            // CalculatePipingHeight_HeatWater tells them how far down the second child must start.
            try
            {
                object commonGCHandle = null;
                Point linePoint = new Point()
                {
                    X = startPoint.X,
                    Y = startPoint.Y
                };

                Dictionary<string, string> protDic = new Dictionary<string, string>();

                VRFSelectionLogic.IndoorDesignContext.NormalIDUDgnContext idu设计上下文;

                PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;
                LengthUnit lengthUnit = UnitsSetting.LengthUnit;
                EnergyUnit energyUnit = UnitsSetting.CapacityUnit;

                switch (baseConnDev.m_DevType)
                {
                    // These device types, and the other types with empty cases below, draw nothing
                    // and do not recurse.
                    case DevType.MainPipe://首个设备
                        break;
                    case DevType.XDev:
                        break;
                    case DevType.IDU:
                        protDic.Clear();
                        // An indoor unit is drawn as a LINE at the start point, the IDU block 50
                        // to the right, and a PARALIST block 100 to the right.
                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "LINE", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);

                        protDic.Clear();
                        P_IDU iduDevice = baseConnDev as P_IDU;

                        if (!protDic.ContainsKey("NAME"))
                        {
                            protDic.Add("NAME", string.IsNullOrWhiteSpace(iduDevice.m_IDU.m_IDUName) ? "" : iduDevice.m_IDU.m_IDUName);
                        }

                        if (!protDic.ContainsKey("FAILTOODU"))
                        {
                            // The fall height is formatted with one decimal after "H:", then the
                            // length symbol. For example, a value of 3.46 gives "H:3.5".
                            string failToODU = string.Format("{0}:{1:0.0}{2}",
                                "H", iduDevice.m_IDU.m_IDUDgnContext.m_douFailToODU.GetValue(UnitsSetting.LengthUnit, 2), UnitsSymbol.LengthSymbol);
                            protDic.Add("FAILTOODU", failToODU);
                        }

                        linePoint.X += 50;
                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "IDU", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);


                        protDic.Clear();
                        if (!protDic.ContainsKey("MODEL"))
                        {
                            protDic.Add("MODEL", string.IsNullOrWhiteSpace(iduDevice.m_IDU.m_IDUInfo.m_strModelCustomer) ? "" : iduDevice.m_IDU.m_IDUInfo.m_strModelCustomer);
                        }
                        // The ZL, ZR and XR labels read loads through this cast, so the design
                        // context is expected to be a NormalIDUDgnContext.
                        idu设计上下文 = iduDevice.m_IDU.m_IDUDgnContext as VRFSelectionLogic.IndoorDesignContext.NormalIDUDgnContext;
                        if (!protDic.ContainsKey("ZL"))
                        {
                            // ZL is formatted as "<cooling capacity>/<actual cooling>(<cooling
                            // load>)". ZR below uses the heating figures in the same pattern.
                            string param001 = string.Format("{0}/{1}({2})",
                                iduDevice.m_IDU.m_IDUInfo.m_douCapa_C.GetValue(energyUnit, 1),
                                iduDevice.m_IDU.m_IDUInfo.m_douActual_C.GetValue(energyUnit, 1),
                                idu设计上下文.m_douCoolingLoad.GetValue(energyUnit, 1));
                            protDic.Add("ZL", param001);
                        }

                        if (!protDic.ContainsKey("ZR"))
                        {
                            string param002 = string.Format("{0}/{1}({2})",
                                iduDevice.m_IDU.m_IDUInfo.m_douCapa_H.GetValue(energyUnit, 1),
                                iduDevice.m_IDU.m_IDUInfo.m_douActual_H.GetValue(energyUnit, 1),
                                idu设计上下文.m_douHeatingLoad.GetValue(energyUnit, 1));
                            protDic.Add("ZR", param002);
                        }

                        if (!protDic.ContainsKey("XR"))
                        {
                            // XR has no nominal value, so it starts with "--", followed by actual
                            // sensible capacity and sensible load.
                            string param003 = string.Format("{0}/{1}({2})",
                                "--",
                                iduDevice.m_IDU.m_IDUInfo.m_douActual_S.GetValue(energyUnit, 1),
                                idu设计上下文.m_douSensibleLoad.GetValue(energyUnit, 1));
                            protDic.Add("XR", param003);
                        }
                        // The PARALIST block with model and capacity figures sits 100 right of the
                        // start point.
                        linePoint.X += 50;
                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "PARALIST", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);
                        break;
                    case DevType.ODU:
                        break;
                    case DevType.BranchY:
                        // The BRANCHY2 block is drawn at the start point. The first child is drawn
                        // 50 to the right on the same level. A vertical pipe then drops by the
                        // first child's height, and the second child is labelled with MARKETL1 and
                        // drawn at that lower level.
                        BranchY branchY = baseConnDev as BranchY;

                        protDic.Clear();

                        if (!protDic.ContainsKey("NAME"))
                        {
                            // NAME is written as "<device name>:<model>", or empty when the
                            // customer model is blank.
                            protDic.Add("NAME", string.IsNullOrWhiteSpace(branchY.m_strModelCustomer) ? "" : string.Format("{0}{1}", branchY.m_DevName, ":" + branchY.m_strModelCustomer));
                        }

                        if (!protDic.ContainsKey("QGYG"))
                        {
                            protDic.Add("QGYG", string.Format("{0}/{1}",
                                branchY.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                branchY.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                        }

                        if (!protDic.ContainsKey("GCWTS"))
                        {
                            protDic.Add("GCWTS", string.Format("{0}{1}({2})",
                                branchY.m_Pipe1.m_douLength.GetValue(lengthUnit, 1), UnitsSymbol.LengthSymbol,
                                branchY.m_Pipe1.m_iElbows));
                        }

                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "BRANCHY2", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);


                        #region 太远的分支，绘制竖线

                        linePoint.X += 50;
                        // The first child is drawn before its height is measured, because the
                        // height only decides where the second child goes.
                        DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, branchY.m_Pipe1.m_NextDev, linePoint);
                        // The height is 50 per indoor unit and 100 per water tank below the first
                        // pipe. For example, a single indoor unit gives 50.
                        int pairBranchHeightLeft = CalculatePipingHeight_HeatWater(branchY.m_Pipe1.m_NextDev);
                        string keyV = string.Format("{0}[{1}]Line", branchY.m_GuidSelf, "1");

                        // The key is built from the branch's guid, so the Contains check keeps a
                        // second visit to the same branch from throwing on Add. The new points are
                        // appended to the existing list instead.
                        if (!PipingLineDic.Keys.Contains(keyV))
                        {
                            PipingLineDic.Add(keyV, new List<Point>());
                        }

                        #region 一条线情况下第二条线，要对应到第一条线的左右位置(218.418)

                        linePoint.X = startPoint.X;
                        linePoint.Y = startPoint.Y;
                        linePoint.Y -= 50;
                        linePoint.X += 25;
                        // Trace from (150,-200) with a first-pipe height of 100: the vertical pipe
                        // runs (175,-250) to (175,-300). With a height of 50, both points are
                        // (175,-250).
                        PipingLineDic[keyV].Add(new Point(linePoint.X, linePoint.Y));
                        linePoint.Y -= pairBranchHeightLeft - 50;
                        PipingLineDic[keyV].Add(new Point(linePoint.X, linePoint.Y));
                        #endregion

                        #endregion


                        #region 分流管-右

                        protDic.Clear();
                        if (!protDic.ContainsKey("QGYG"))
                        {
                            protDic.Add("QGYG", string.Format("{0}/{1}",
                                branchY.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit),
                                branchY.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                        }

                        if (!protDic.ContainsKey("GCWTS"))
                        {
                            protDic.Add("GCWTS", string.Format("{0}{1}({2})",
                                branchY.m_Pipe2.m_douLength.GetValue(lengthUnit, 1), UnitsSymbol.LengthSymbol,
                                branchY.m_Pipe2.m_iElbows));
                        }

                        // MARKETL1 is placed at the branch's X and one subtree-height lower, for
                        // example (150,-250) for a height of 50.
                        linePoint.X -= 25;
                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "MARKETL1", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);

                        linePoint.X += 50;
                        // The second child starts 50 right of the label, for example (200,-250).
                        // It stacks directly under the first child's rows.
                        DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, branchY.m_Pipe2.m_NextDev, linePoint);
                        #endregion
                        break;
                    case DevType.BranchA:
                        break;
                    case DevType.BranchT4:
                        break;
                    case DevType.BranchT8:
                        break;
                    case DevType.BranchYCombined:
                        break;
                    case DevType.WaterTank:

                        // A water tank is a leaf: it draws its labelled block at the start point
                        // and does not recurse.
                        P_WaterTank waterTank = baseConnDev as P_WaterTank;
                        protDic.Clear();
                        if (!protDic.ContainsKey("NAME"))
                        {
                            protDic.Add("NAME", string.IsNullOrWhiteSpace(waterTank.m_WaterTank.m_UnitModelCustomer) ? "" : string.Format("{0}{1}", waterTank.m_DevName, ":" + waterTank.m_WaterTank.m_UnitModelCustomer));
                        }

                        if (!protDic.ContainsKey("FAILTOODU"))
                        {
                            string failToODU = string.Format("{0}:{1:0.0}{2}",
                                "H", waterTank.m_WaterTank.m_FallToODU.GetValue(UnitsSetting.LengthUnit, 2), UnitsSymbol.LengthSymbol);
                            protDic.Add("FAILTOODU", failToODU);
                        }

                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "WATERTANK", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);
                        break;
                    case DevType.Translator:

                        // The translator block is drawn at the start point. The water-tank pipe is
                        // labelled to the right, with its subtree on the same level. The indoor
                        // pipe is labelled below the water-tank subtree, with its subtree beside
                        // that label.
                        P_Translator translator = baseConnDev as P_Translator;
                        protDic.Clear();
                        if (!protDic.ContainsKey("NAME"))
                        {
                            protDic.Add("NAME", string.IsNullOrWhiteSpace(translator.m_Translator.m_UnitModelCustomer) ? "" : string.Format("{0}{1}", translator.m_DevName, ":" + translator.m_Translator.m_UnitModelCustomer));
                        }

                        if (!protDic.ContainsKey("FAILTOODU"))
                        {
                            string failToODU = string.Format("{0}:{1:0.0}{2}",
                                "H", translator.m_Translator.m_FallToODU.GetValue(UnitsSetting.LengthUnit, 2), UnitsSymbol.LengthSymbol);
                            protDic.Add("FAILTOODU", failToODU);
                        }

                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "TRANSLATOR", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);

                        // The MARKETL2 label of the water-tank pipe is 100 right of the
                        // translator, and its subtree starts at 150.
                        linePoint.X += 100;
                        protDic.Clear();
                        if (!protDic.ContainsKey("QGYG"))
                        {
                            protDic.Add("QGYG", string.Format("{0}/{1}",
                                translator.m_ToWaterTank.m_douGaseLow.GetValue(pipeDimensionUnit),
                                translator.m_ToWaterTank.m_douLiquid.GetValue(pipeDimensionUnit)));
                        }

                        if (!protDic.ContainsKey("GCWTS"))
                        {
                            protDic.Add("GCWTS", string.Format("{0}{1}({2})",
                                translator.m_ToWaterTank.m_douLength.GetValue(lengthUnit, 1), UnitsSymbol.LengthSymbol,
                                translator.m_ToWaterTank.m_iElbows));
                        }

                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "MARKETL2", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);

                        linePoint.X += 50;
                        DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, translator.m_ToWaterTank.m_NextDev, linePoint);



                        linePoint.X = startPoint.X;
                        linePoint.Y = startPoint.Y;
                        // The indoor side drops by the water-tank subtree height. For a start of
                        // (150,-200) and a single tank of height 100, MARKETL5 lands at (200,-300)
                        // and the indoor subtree starts at (250,-300).
                        linePoint.Y -= CalculatePipingHeight_HeatWater(translator.m_ToWaterTank.m_NextDev);
                        linePoint.X += 50;
                        protDic.Clear();
                        if (!protDic.ContainsKey("QGYG"))
                        {
                            protDic.Add("QGYG", string.Format("{0}/{1}",
                                translator.m_ToIndoor.m_douGaseLow.GetValue(pipeDimensionUnit),
                                translator.m_ToIndoor.m_douLiquid.GetValue(pipeDimensionUnit)));
                        }

                        if (!protDic.ContainsKey("GCWTS"))
                        {
                            protDic.Add("GCWTS", string.Format("{0}{1}({2})",
                                translator.m_ToIndoor.m_douLength.GetValue(lengthUnit, 1), UnitsSymbol.LengthSymbol,
                                translator.m_ToIndoor.m_iElbows));
                        }

                        commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "MARKETL5", protDic, 100, 100, 1, 0);
                        cad.SetEntityColor(commonGCHandle, 0);

                        linePoint.X += 50;
                        DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, translator.m_ToIndoor.m_NextDev, linePoint);
                        break;
                    case DevType.GeneratorBranch:
                        break;
                    case DevType.SanTong:
                        break;
                    case DevType.CombineKIT:
                        break;
                    case DevType.BranchYCombinedKIT:
                        break;
                    case DevType.HRGenerator:
                        break;
                    case DevType.P_HRGenerator:
                        break;
                    case DevType.AHUKIT:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 绘制热水多联机系统管线 -- 室内机部分--图块高度
        /// </summary>
        /// <param name="baseConnDev">递归到的管线对象</param>
        /// <returns>图块高度</returns>
        private int CalculatePipingHeight_HeatWater(BaseConnDev baseConnDev)
        {
            // This returns how many drawing units a subtree occupies vertically. An indoor unit
            // counts 50 and a water tank 100. BranchY and Translator add up their two children,
            // and every other type counts 0. For example, a Translator feeding one tank and a
            // BranchY with two indoor units gives 100 + 50 + 50 = 200.
            try
            {
                int sumHeight = 0;

                switch (baseConnDev.m_DevType)
                {

                    case DevType.IDU:
                        sumHeight += 50;
                        break;
                    case DevType.ODU:
                        break;
                    case DevType.BranchY:
                        BranchY branchY = baseConnDev as BranchY;
                        // Both sides of a branch count, because they are stacked one under the
                        // other in the drawing.
                        sumHeight += CalculatePipingHeight_HeatWater(branchY.m_Pipe1.m_NextDev);
                        sumHeight += CalculatePipingHeight_HeatWater(branchY.m_Pipe2.m_NextDev);
                        break;
                    case DevType.BranchA:
                        break;
                    case DevType.BranchT4:
                        break;
                    case DevType.BranchT8:
                        break;
                    case DevType.BranchYCombined:
                        break;
                    case DevType.WaterTank:
                        sumHeight += 100;
                        break;
                    case DevType.Translator:
                        P_Translator translator = baseConnDev as P_Translator;
                        sumHeight += CalculatePipingHeight_HeatWater(translator.m_ToWaterTank.m_NextDev);
                        sumHeight += CalculatePipingHeight_HeatWater(translator.m_ToIndoor.m_NextDev);
                        break;
                    case DevType.GeneratorBranch:
                        break;
                    case DevType.SanTong:
                        break;
                    case DevType.CombineKIT:
                        break;
                    case DevType.BranchYCombinedKIT:
                        break;
                    case DevType.HRGenerator:
                        break;
                    case DevType.P_HRGenerator:
                        break;
                    case DevType.AHUKIT:
                        break;
                }

                // A node of a type not listed above returns 0.
                return sumHeight;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion



        #region 绘制接线图需要的支撑函数

        private void WringDrawGeneratorController(W_Generator iduItem, Point iduPoint)
        {
            // The generator's controller is drawn as a "WR" block 350 right and 50 below the
            // generator origin, matching the first controller position used for indoor units.
            try
            {
                object commonGCHandle = null;
                Point outputPoint = new Point();
                outputPoint.X = iduPoint.X + 250 + 100;
                outputPoint.Y = iduPoint.Y - 50;

                Dictionary<string, string> protDic = new Dictionary<string, string>();
                if (!protDic.ContainsKey("XS"))
                {
                    protDic.Add("XS", "");
                }

                if (!protDic.ContainsKey("XJ"))
                {
                    protDic.Add("XJ", "");
                }

                // The controller NAME is a fixed text rather than a value from the generator
                // record.
                protDic.Add("NAME", "XK57");

                // The controller block is drawn with the fixed attributes above.
                commonGCHandle = cad.InsertBlock(Layer.Default, outputPoint.X, outputPoint.Y, "WR", protDic, 100, 100, 1, 0);

                cad.SetEntityColor(commonGCHandle, 0);

                //重设室内机偏移量
                outputPoint.X += 50;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #endregion

        #region 绘制用作中转机的控制器
        /// <summary>
        /// 绘制用作中转机的控制器
        /// </summary>
        /// <param name="x">X偏移</param>
        /// <param name="y">Y偏移</param>
        /// <param name="currentSys">当前选中的多联机系统</param>
        /// <param name="_cad">CAD接口</param>
        public void DrawTranslatorDevice(int x, int y, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            // This only sets the CAD helper; it does not touch the line dictionaries. Outdoor
            // units are framed at the start point, and indoor units in a second frame 30000 units
            // to the right.
            try
            {
                cad = _cad;
                HeatWater_TranslatorPipingSys PipingSys = currentSys.m_PipingSys as HeatWater_TranslatorPipingSys;

                //起始偏移
                Point startPoint = new Point()
                {
                    X = 0,
                    Y = 0
                };
                startPoint.X += x;
                startPoint.Y += y;
                // For x = 0 and y = 0 the outdoor frame is at (1000,1000) and the indoor frame at
                // (31000,1000).
                startPoint.X += 1000;
                startPoint.Y += 1000;
                DrawDeviceXOutdoor_Translator(PipingSys, startPoint);
                DrawDeviceAccessories_Translator(PipingSys, startPoint);

                //室内机偏移
                startPoint.X += 30000;
                DrawDeviceXIndoor_Translator(PipingSys, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region 绘制热水出图需要的设备图块（IDU／ODU）
        /// <summary>
        /// 绘制热水多联机系统设备 -- 室外机部分
        /// </summary>
        /// <param name="pipingSys">多联机管线系统</param>
        /// <param name="startPoint">管线绘制开始位置</param>
        private void DrawDeviceXOutdoor_Translator(HeatWater_TranslatorPipingSys pipingSys, Point startPoint)
        {
            try
            {
                // The walk is given the device upstream of the main pipe. The method draws from
                // the outdoor unit list of the piping system.
                DrawDeviceXOutdoor_Translator_RecursiveFunction(pipingSys, pipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制水系统热水多联机系统设备 -- 室外机部分 -- 递归函数
        /// </summary>
        /// <param name="pipingSys">热水管线系统</param>
        /// <param name="device">递归到的管线对象</param>
        /// <param name="startPoint">管线绘制开始位置</param>
        private void DrawDeviceXOutdoor_Translator_RecursiveFunction(HeatWater_TranslatorPipingSys pipingSys, BaseConnDev device, Point startPoint)
        {
            // This draws a system frame titled with the system name, then places one block per
            // basic outdoor unit in a row above it, 6000 apart.
            try
            {
                object commonGCHandle = null;
                Point linePoint = new Point()
                {
                    X = startPoint.X,
                    Y = startPoint.Y
                };

                Dictionary<string, string> protDic = new Dictionary<string, string>();

                #region 系统标签
                protDic.Clear();
                if (!protDic.ContainsKey("SYSTEMNAME"))
                {
                    // The title is the system name, a space and a localized caption, or the
                    // caption alone when the name is blank.
                    protDic.Add("SYSTEMNAME",
                        string.IsNullOrWhiteSpace(pipingSys.GetSystemName()) ? LanguageHelper.GetControlLanguage("W12114") : (pipingSys.GetSystemName() + " " + LanguageHelper.GetControlLanguage("W12114")));
                }
                // Blocks in this layout are inserted with 1, 1 where the diagram methods pass 100,
                // 100.
                commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "SYSTEMFRAME", protDic, 1, 1, 1, 0);
                cad.SetEntityColor(commonGCHandle, 0);
                #endregion

                // The row starts 4000 left of and 14000 above the frame origin. Each unit first
                // moves 6000 right, so with the frame at (1000,1000) the units land at
                // (3000,15000), (9000,15000), and so on.
                linePoint.X -= 4000;
                linePoint.Y += 14000;

                foreach (BasicUnit item in pipingSys.m_OutdoorPipingSys.m_SysODU.m_obBasicUnits)
                {
                    linePoint.X += 6000;
                    protDic.Clear();
                    if (!protDic.ContainsKey("MODEL"))
                    {
                        protDic.Add("MODEL", string.IsNullOrWhiteSpace(item.m_strModelCustomer) ? "" : item.m_strModelCustomer);
                    }

                    // The block name comes from the unit data, so each model can use its own
                    // drawing.
                    commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, item.m_BlockName, protDic, 1, 1, 1, 0);
                    cad.SetEntityColor(commonGCHandle, 0);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制水系统热水多联机系统中转机设备（IDU） -- 室内机部分
        /// </summary>
        /// <param name="pipingSys">多联机管线系统</param>
        /// <param name="startPoint">管线绘制开始位置</param>
        private void DrawDeviceXIndoor_Translator(HeatWater_TranslatorPipingSys pipingSys, Point startPoint)
        {
            try
            {
                // The indoor layout is read from the indoor piping system's unit list.
                DrawDeviceXIndoor_Translator_RecursiveFunction(pipingSys, pipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制水系统热水多联机系统管线 -- 室内机部分
        /// </summary>
        /// <param name="pipingSys">多联机管线系统</param>
        /// <param name="baseConnDev">递归到的管线对象</param>
        /// <param name="startPoint">管线绘制开始位置</param>
        private void DrawDeviceXIndoor_Translator_RecursiveFunction(HeatWater_TranslatorPipingSys pipingSys, BaseConnDev baseConnDev, Point startPoint)
        {
            // This draws a frame titled with the system name and a different localized caption
            // than the outdoor frame. It places one block per indoor unit in rows of ten, 2400
            // apart, starting above the frame.
            try
            {
                object commonGCHandle = null;
                Point linePoint = new Point()
                {
                    X = startPoint.X,
                    Y = startPoint.Y
                };

                Dictionary<string, string> protDic = new Dictionary<string, string>();

                #region 系统标签
                protDic.Clear();
                if (!protDic.ContainsKey("SYSTEMNAME"))
                {
                    protDic.Add("SYSTEMNAME",
                        string.IsNullOrWhiteSpace(pipingSys.GetSystemName()) ? LanguageHelper.GetControlLanguage("W40001") : (pipingSys.GetSystemName() + " " + LanguageHelper.GetControlLanguage("W40001")));
                }
                commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, "SYSTEMFRAME", protDic, 1, 1, 1, 0);
                cad.SetEntityColor(commonGCHandle, 0);
                #endregion

                // Starting from the frame at (31000,1000), the first unit lands at (31800,16000)
                // and the tenth at (53400,16000).
                linePoint.X -= 1600;
                linePoint.Y += 15000;

                int count = 0;
                foreach (SystemIDU item in pipingSys.m_IndoorPipingSys.m_SysIDU)
                {
                    linePoint.X += 2400;
                    protDic.Clear();
                    if (!protDic.ContainsKey("NAME"))
                    {
                        protDic.Add("NAME", string.IsNullOrWhiteSpace(item.m_IDUName) ? "" : item.m_IDUName);
                    }
                    if (!protDic.ContainsKey("MODEL"))
                    {
                        protDic.Add("MODEL", string.IsNullOrWhiteSpace(item.m_IDUInfo.m_strModelCustomer) ? "" : item.m_IDUInfo.m_strModelCustomer);
                    }

                    // The block name comes from each unit's model data.
                    commonGCHandle = cad.InsertBlock(Layer.Default, linePoint.X, linePoint.Y, item.m_IDUInfo.m_BlockName, protDic, 1, 1, 1, 0);
                    cad.SetEntityColor(commonGCHandle, 0);

                    //重设室内机偏移量
                    count++;
                    // After every tenth unit, X moves back 24000 (ten steps of 2400) and Y moves
                    // down 2000. In the example, the eleventh unit lands at (31800,14000).
                    if (count % 10 == 0)
                    {
                        linePoint.X -= 24000;
                        linePoint.Y -= 2000;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制水系统热水多联机系统设备: 附属设备
        /// </summary>
        /// <param name="pipingPumpSys">水系统多联机管线系统</param>
        /// <param name="startPoint">管线绘制开始位置</param>
        public void DrawDeviceAccessories_Translator(HeatWater_TranslatorPipingSys pipingPumpSys, Point startPoint)
        {
            try
            {
                DrawDeviceAccessories_Translator_RecursiveFunction(pipingPumpSys, pipingPumpSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制水系统热水多联机系统设备: 附属设备, 递归函数
        /// </summary>
        /// <param name="pipingPumpSys">水系统多联机管线系统</param>
        /// <param name="baseConnDev">递归到的管线对象</param>
        /// <param name="startPoint">管线绘制开始位置</param>
        private void DrawDeviceAccessories_Translator_RecursiveFunction(HeatWater_TranslatorPipingSys pipingPumpSys, BaseConnDev baseConnDev, Point startPoint)
        {
            try
            {
                object commonGCHandle = null;
                Point outputPoint = new Point()
                {
                    X = startPoint.X,
                    Y = startPoint.Y
                };

                Dictionary<string, string> protDic = new Dictionary<string, string>();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #endregion
    }
}
