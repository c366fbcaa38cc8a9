/*
 * Draws three CAD views of a heat-water system through one shared instance: a wiring diagram
 * (DrawHeatWater), a piping diagram (DrawHeatWaterPiping) and a device overview
 * (DrawGeneratorDevice). Each entry point stores the passed BaseAutoCadHelper in cad and then
 * walks the project data, inserting named blocks with attribute dictionaries at integer
 * coordinates it computes itself. Connection lines are not drawn as they are found. Their points
 * are gathered in WringLineDic or PipingLineDic and handed to ConnectLine after every block has
 * been placed. Rows are stacked toward lower Y at fixed steps, such as 200 between outdoor units
 * and generators and 150 between indoor units in the wiring view. In the piping view the outdoor
 * pass must run before the indoor pass, because it sets outdoorPolyPoint, which the indoor pass
 * reads.
 */
using BaseCAD;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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
using static VRFCommon.Units.UnitsSymbol;

namespace VRFSelector.Common
{
    /// <summary>
    /// 输出平面布置图 水地暖类型
    /// </summary>
    public class OutPutHeatWater_Generator
    {
        /// <summary>
        /// Backing field for Instance, created on first access. Because every caller shares this
        /// one object, cad, the two line dictionaries and outdoorPolyPoint are also shared between
        /// calls. For that reason each public entry point reassigns the state it uses before it
        /// draws anything.
        /// </summary>
        private static OutPutHeatWater_Generator instance;

        /// <summary>
        /// Drawing target used by every private helper. It is set at the start of DrawHeatWater,
        /// DrawHeatWaterPiping and DrawGeneratorDevice. A helper that runs before any of these has
        /// been called would find it null.
        /// </summary>
        private BaseAutoCadHelper cad;

        /// <summary>
        /// 配管图连线专用
        /// </summary>
        private Dictionary<string, List<Point>> PipingLineDic;

        /// <summary>
        /// 接线图连线专用
        /// </summary>
        private Dictionary<string, List<Point>> WringLineDic;

        /// <summary>
        /// Horizontal anchor for the outdoor side of the piping view. DrawHeatWaterPiping resets
        /// it, DrawPipingXOutdoor_HeatWater computes it, and the indoor recursion reads its X to
        /// end the line drawn from each top-level branch.
        /// </summary>
        private Point outdoorPolyPoint;

        /// <summary>
        /// The constructor is private, so the Instance property is the only way to obtain an
        /// object.
        /// </summary>
        private OutPutHeatWater_Generator() { }

        public static OutPutHeatWater_Generator Instance
        {
            get
            {
                // The instance is created lazily on the first read and returned unchanged on every
                // later read.
                if (instance == null)
                {
                    instance = new OutPutHeatWater_Generator();
                }
                return instance;
            }
        }

        /// <summary>
        /// 绘制接线图主入口
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="offsetX">右偏移后的坐标楚</param>
        /// <param name="offsetY">下偏移后的坐标楚</param>
        /// <param name="currentSys"></param>
        /// <param name="_cad"></param>
        public void DrawHeatWater(double x, double y, double offsetX, double offsetY, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            // The catch rethrows the caught exception. A failure part-way through therefore
            // reaches the caller before the ConnectLine loop runs: blocks already inserted stay in
            // the drawing, but none of the collected connection lines are drawn.
            try
            {
                // A new dictionary is needed on each call because helpers use fixed keys such as
                // "GCLine" and "OduToNextPoint", and Dictionary.Add throws ArgumentException if a
                // key from an earlier call were still present.
                WringLineDic = new Dictionary<string, List<Point>>();
                cad = _cad;

                // The "as" cast yields null when the wiring system is some other type.
                // DrawGlobalControlGroup and DrawWringODU then fail with NullReferenceException on
                // their first member access, while WringDrawIduHeatWater uses a direct cast that
                // would throw InvalidCastException.
                HeatWaterWring heatWaterWring = currentSys.m_WringSys as HeatWaterWring;
                double odupoint_X = offsetX + x;
                double odupoint_Y = offsetY + y;
                // The sums are truncated to int when stored in Point. For example, x = 1000.7 and
                // offsetX = 0 give X = 1000, and negative fractions are truncated toward zero.
                Point point = new Point() { X = (int)odupoint_X, Y = (int)odupoint_Y };

                // The order matters. DrawWringODU creates the "OduToNextPoint" entry, and
                // WringDrawIduHeatWater later looks it up and appends to it, so the outdoor units
                // must be drawn before the indoor column.
                DrawGlobalControlGroup(heatWaterWring, point);

                DrawWringODU(heatWaterWring, point);

                double iduDrawPoint_X = offsetX + x;
                double iduDrawPoint_Y = offsetY + y;

                // The indoor column sits 400 units right of the outdoor units. With the outdoor
                // point at X = 1000, "OduToNextPoint" starts at 1100 (outdoor X + 100) and is
                // extended to the column at 1400, giving a horizontal run of 300.
                iduDrawPoint_X += 400;
                iduDrawPoint_Y += 0;

                WringDrawIduHeatWater(currentSys, iduDrawPoint_X, iduDrawPoint_Y);

                // Each key's point list is connected into one line. Lists that received no points
                // are passed to ConnectLine as well.
                foreach (var item in WringLineDic)
                {
                    cad.ConnectLine(item.Value, 5);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制GC
        /// </summary>
        /// <param name="WringSys"></param>
        /// <param name="p"></param>
        private void DrawGlobalControlGroup(BaseWringSys WringSys, Point p)
        {
            // The global controller block and its line are drawn only when
            // IsGlobalControlGroupIDListEmpty returns true. The group is then resolved through
            // GetFirstGlobalControlGroupIDList.
            if (WringSys.IsGlobalControlGroupIDListEmpty())
            {
                //GC
                Project nowproject = PageConst.ProjectHelper.GetCurrProject();
                // The group is found by matching its GUID in the current project's centralized
                // control list. If nothing matches, no block is drawn and no line is recorded.
                ControlGroup globcontrolgroup = nowproject.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == WringSys.GetFirstGlobalControlGroupIDList());
                if (globcontrolgroup != null)
                {
                    object gclockEn = null;
                    Point linePoint;
                    linePoint = new Point();
                    Point globcontrolP;
                    globcontrolP = new Point();
                    // The controller block is placed 150 units left of the first outdoor unit, on
                    // the same row.
                    globcontrolP.X = p.X - 150;
                    globcontrolP.Y = p.Y;
                    WringLineDic.Add("GCLine", new List<Point>());
                    linePoint.X = p.X;
                    // The "GCLine" path is traced for p = (1000, 2000): (1000, 1938), then left to
                    // (887, 1938), which is 850 + 25 + 12, then diagonally to (875, 1950). The
                    // final point is offset 12 in each direction, which gives a short bevel into
                    // the controller block.
                    linePoint.Y = p.Y - 50 - 12;
                    WringLineDic["GCLine"].Add(new Point() { X = linePoint.X, Y = linePoint.Y });
                    linePoint.X = globcontrolP.X + 25 + 12;
                    WringLineDic["GCLine"].Add(new Point() { X = linePoint.X, Y = linePoint.Y });
                    linePoint.X -= 12;
                    linePoint.Y += 12;
                    WringLineDic["GCLine"].Add(new Point() { X = linePoint.X, Y = linePoint.Y });

                    Dictionary<string, string> globwringoduiduattrs = new Dictionary<string, string>();
                    if (!globwringoduiduattrs.ContainsKey("NAME"))
                    {
                        // A model name that is null, empty or whitespace becomes "". The block
                        // therefore always receives a non-null NAME attribute.
                        globwringoduiduattrs.Add("NAME", string.IsNullOrWhiteSpace(globcontrolgroup.m_GlobalController.m_strModelCustomer) ? "" : globcontrolgroup.m_GlobalController.m_strModelCustomer);
                    }
                    gclockEn = cad.InsertBlock(Layer.Data, globcontrolP.X, globcontrolP.Y, "CC1", globwringoduiduattrs, 100, 100, 1, 0);
                    cad.SetEntityColor(gclockEn, (int)AutoCAD_Color.Black);
                }
            }
        }

        /// <summary>
        /// 绘制室外机设备
        /// </summary>
        /// <param name="WringSys"></param>
        /// <param name="p"></param>
        private void DrawWringODU(BaseWringSys WringSys, Point p)
        {
            object lockEn = null;
            Point newpoint;
            newpoint = new Point();

            // p is a System.Drawing.Point passed by value, so the downward shifts in this loop do
            // not move the caller's point. DrawHeatWater recomputes the indoor origin from its own
            // offsets anyway.
            for (int i = 0; i < WringSys.m_ODU.Count; i++)
            {
                W_ODU odu = WringSys.m_ODU[i];
                // The key combines a new GUID with the index, so repeated calls and repeated
                // systems never produce a duplicate key in WringLineDic.
                string oduKeyName = string.Format("{0}{1}oduLine", Guid.NewGuid(), i);
                if (i > 0)
                {
                    // Each outdoor unit after the first is drawn 200 units lower than the previous
                    // one. With p.Y = 2000 the units sit at 2000, 1800, 1600, and so on.
                    p.Y -= 200;
                }
                if (i == 0)
                {
                    // "OduToNextPoint" starts at the first unit's connector, (X + 100, Y - 62).
                    // WringDrawIduHeatWater later appends the point that carries this line over to
                    // the indoor column. If m_ODU is empty, the key is never added and that later
                    // lookup throws KeyNotFoundException.
                    newpoint.X = p.X + 100;
                    newpoint.Y = p.Y - 50 - 12;
                    WringLineDic.Add("OduToNextPoint", new List<Point>() { new Point() { X = newpoint.X, Y = newpoint.Y } });
                }

                // Every unit except the last gets a four-point link down to the next unit, so n
                // units produce n - 1 links.
                if (i < WringSys.m_ODU.Count - 1)
                {
                    //连线
                    WringLineDic.Add(oduKeyName, new List<Point>());
                    newpoint.X = p.X + 100;
                    // Traced for p = (1000, 2000): 2000 - 62.5 = 1937.5, truncated to 1937. The
                    // link then runs (1100, 1937) → (1112, 1925) → (1112, 1749) → (1100, 1737).
                    // The next unit, at Y = 1800, has its connector at 1800 - 62.5, truncated to
                    // 1737, so the link ends exactly on it.
                    newpoint.Y = (int)(p.Y - 50 - 12.5);

                    WringLineDic[oduKeyName].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                    newpoint.Y = newpoint.Y - 12;
                    newpoint.X = newpoint.X + 12;
                    WringLineDic[oduKeyName].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                    newpoint.Y = newpoint.Y - 176;
                    WringLineDic[oduKeyName].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                    newpoint.Y = newpoint.Y - 12;
                    newpoint.X = newpoint.X - 12;
                    WringLineDic[oduKeyName].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                }

                Dictionary<string, string> wringoduattrs = new Dictionary<string, string>();
                if (!wringoduattrs.ContainsKey("MODEL"))
                {
                    // The ODU block attributes are built from a fresh dictionary. Blank model
                    // names become "".
                    wringoduattrs.Add("MODEL", string.IsNullOrWhiteSpace(odu.m_ODU.m_strModelCustomer) ? "" : odu.m_ODU.m_strModelCustomer);
                }
                if (!wringoduattrs.ContainsKey("MASTER"))
                {
                    // MASTER receives one of two fixed labels, chosen by odu.m_IsMaster.
                    wringoduattrs.Add("MASTER", odu.m_IsMaster ? "主机" : "从机");
                }
                if (!wringoduattrs.ContainsKey("D"))
                {
                    wringoduattrs.Add("D", string.IsNullOrWhiteSpace(odu.m_D1D2) ? "" : odu.m_D1D2);
                }
                if (!wringoduattrs.ContainsKey("G"))
                {
                    wringoduattrs.Add("G", string.IsNullOrWhiteSpace(odu.m_G1G2) ? "" : odu.m_G1G2);
                }
                if (!wringoduattrs.ContainsKey("XJ"))
                {
                    // XJ combines the breaker rating and wire diameter from m_DevElectric as
                    // "{breaker}A,{diameter}{symbol}". For example, a breaker of "20" and a
                    // diameter of "2.5" give "20A,2.5" followed by UnitsSymbol.WringDiaSymbol.
                    string wireDia = odu.m_ODU.m_DevElectric.GetWringDia();
                    string breaker = odu.m_ODU.m_DevElectric.GetBreaker(odu.m_ODU.m_strModel);
                    string XJstr = string.Format("{0}{1},{2}{3}", breaker, "A", wireDia, UnitsSymbol.WringDiaSymbol);
                    wringoduattrs.Add("XJ", XJstr);
                }
                if (!wringoduattrs.ContainsKey("LN"))
                {
                    wringoduattrs.Add("LN", string.IsNullOrWhiteSpace(odu.m_PowerTerminal) ? "" : odu.m_PowerTerminal);
                }
                if (!wringoduattrs.ContainsKey("POWERINFO"))
                {
                    // POWERINFO is the ToString form of the unit's m_ElectricSource value, with no
                    // blank check.
                    wringoduattrs.Add("POWERINFO", odu.m_ODU.m_ElectricSource.ToString());
                }

                lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "ODU", wringoduattrs, 100, 100, 1, 0);
                cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
            }
        }

        /// <summary>
        /// Draws the indoor column of the wiring view: generators first, then indoor units, each in
        /// its own row with a link to the row below. One running point, newpoint, carries the end
        /// of each link into the next, so the generator chain flows into the indoor chain without a
        /// separate joint.
        /// </summary>
        private void WringDrawIduHeatWater(ProjectSystem currentSys, double iduOffsetX, double iduOffsetY)
        {
            try
            {
                Point iduDrawPoint;
                iduDrawPoint = new Point();
                Point newpoint;
                newpoint = new Point();

                object lockEn = null;
                iduDrawPoint.X = (int)iduOffsetX;
                iduDrawPoint.Y = (int)iduOffsetY;

                // Here a direct cast is used, so a wiring system of another type throws
                // InvalidCastException instead of producing null.
                HeatWaterWring heatWaterWring = (HeatWaterWring)currentSys.m_WringSys;

                newpoint.X = iduDrawPoint.X;
                newpoint.Y = iduDrawPoint.Y;

                // When the system has generators, each one takes a 200-unit row at the top of the
                // column, above all indoor units.
                if (heatWaterWring.m_Generator.Count > 0)
                {
                    //热水机线连接
                    for (int i = 0; i < heatWaterWring.m_Generator.Count; i++)
                    {
                        W_Generator wGenerator = heatWaterWring.m_Generator[i];
                        // The first generator completes "OduToNextPoint" at (column X, column Y -
                        // 62). This point lies level with the first outdoor unit's connector.
                        if (i == 0)
                        {
                            newpoint.X = iduDrawPoint.X;
                            newpoint.Y = iduDrawPoint.Y - 50 - 12;
                            WringLineDic["OduToNextPoint"].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                        }
                        // The key is made unique by a new GUID. Unlike the outdoor loop, the last
                        // generator also gets a link, and that link ends at the first indoor
                        // unit's connector.
                        string generatorKeyName = string.Format("{0}[{1}]generatorLine", Guid.NewGuid(), i);
                        WringLineDic.Add(generatorKeyName, new List<Point>());
                        newpoint.X = newpoint.X;
                        newpoint.Y = newpoint.Y;
                        WringLineDic[generatorKeyName].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                        // The link runs from (nx, ny) to (nx - 12, ny - 12), then down to ny -
                        // 188, then back to (nx, ny - 200). newpoint keeps the final position, so
                        // the next iteration starts 200 lower, matching the row step applied to
                        // iduDrawPoint at the end of the loop.
                        newpoint.X -= 12;
                        newpoint.Y -= 12;
                        WringLineDic[generatorKeyName].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                        newpoint.Y -= 176;
                        WringLineDic[generatorKeyName].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                        newpoint.X += 12;
                        newpoint.Y -= 12;
                        WringLineDic[generatorKeyName].Add(new Point() { X = newpoint.X, Y = newpoint.Y });

                        Dictionary<string, string> wringheatwaterattrs = new Dictionary<string, string>();
                        if (!wringheatwaterattrs.ContainsKey("MODEL"))
                        {
                            wringheatwaterattrs.Add("MODEL", string.IsNullOrWhiteSpace(wGenerator.m_generator.m_UnitModelCustomer) ? "" : wGenerator.m_generator.m_UnitModelCustomer);
                        }
                        if (!wringheatwaterattrs.ContainsKey("D1D2"))
                        {
                            // D1D2 and H1H2 are copied from the wiring record as they are. Unlike
                            // the other attributes, they get no blank-to-empty substitution.
                            wringheatwaterattrs.Add("D1D2", wGenerator.m_D1D2);
                        }
                        if (!wringheatwaterattrs.ContainsKey("H1H2"))
                        {
                            wringheatwaterattrs.Add("H1H2", wGenerator.m_H1H2);
                        }
                        if (!wringheatwaterattrs.ContainsKey("POWERINFO"))
                        {
                            wringheatwaterattrs.Add("POWERINFO", string.IsNullOrWhiteSpace(wGenerator.m_generator.m_ElectricSource.ToString()) ? "" : wGenerator.m_generator.m_ElectricSource.ToString());
                        }
                        // BREAK is left empty for generators, whereas indoor units fill it with
                        // the breaker and wire string.
                        if (!wringheatwaterattrs.ContainsKey("BREAK"))
                        {
                            wringheatwaterattrs.Add("BREAK", "");
                        }
                        if (!wringheatwaterattrs.ContainsKey("LN"))
                        {
                            wringheatwaterattrs.Add("LN", wGenerator.m_PowerTerminal);
                        }

                        // The generator block and its controller share the current row origin.
                        // WringDrawGeneratorController receives a copy of iduDrawPoint, so its own
                        // offsets do not affect this loop.
                        lockEn = cad.InsertBlock(Layer.Data, iduDrawPoint.X, iduDrawPoint.Y, "Generator1", wringheatwaterattrs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        //绘制控制器
                        WringDrawGeneratorController(wGenerator, iduDrawPoint);
                        // This advances to the next generator row. After G generators, the indoor
                        // units start 200 × G below the column origin.
                        iduDrawPoint.Y -= 200;
                    }
                }

                // Indoor units come from the system's m_SysIDU list, not from the wiring record.
                // The wiring record is used only to look up the LN terminal.
                for (int i = 0; i < currentSys.m_SysIDU.Count; i++)
                {
                    SystemIDU iduItem = currentSys.m_SysIDU[i];
                    // The first indoor unit completes "OduToNextPoint" only when there are no
                    // generators. For example, with the column at Y = 2000, newpoint moves from
                    // 2000 to 1938. When generators exist, the last generator link already ends at
                    // this connector.
                    if (i == 0 && heatWaterWring.m_Generator.Count == 0)
                    {
                        newpoint.X = newpoint.X;
                        newpoint.Y = newpoint.Y - 62;
                        WringLineDic["OduToNextPoint"].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                    }

                    // Links between indoor units are 150 long: the path goes to (nx - 12, ny -
                    // 12), down 126, then to (nx, ny - 150). This matches the 150 step applied to
                    // iduDrawPoint. The last unit gets no link here; WringDrawLocalCCMR draws what
                    // follows it.
                    if (i < currentSys.m_SysIDU.Count - 1)
                    {
                        string iduKeyName = string.Format("{0}[{1}]iduLine", Guid.NewGuid(), i);
                        WringLineDic.Add(iduKeyName, new List<Point>());
                        newpoint.X = newpoint.X;
                        newpoint.Y = newpoint.Y;
                        WringLineDic[iduKeyName].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                        newpoint.X -= 12;
                        newpoint.Y -= 12;
                        WringLineDic[iduKeyName].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                        newpoint.Y -= 126;
                        WringLineDic[iduKeyName].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                        newpoint.X += 12;
                        newpoint.Y -= 12;
                        WringLineDic[iduKeyName].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                    }

                    Dictionary<string, string> wringheatwateriduattrs = new Dictionary<string, string>();
                    if (!wringheatwateriduattrs.ContainsKey("TYPE"))
                    {
                        wringheatwateriduattrs.Add("TYPE", string.IsNullOrWhiteSpace(iduItem.m_IDUName) ? "" : iduItem.m_IDUName);
                    }
                    if (!wringheatwateriduattrs.ContainsKey("MODEL"))
                    {
                        wringheatwateriduattrs.Add("MODEL", string.IsNullOrWhiteSpace(iduItem.m_IDUInfo.m_strModelCustomer) ? "" : iduItem.m_IDUInfo.m_strModelCustomer);
                    }
                    if (!wringheatwateriduattrs.ContainsKey("D1D2"))
                    {
                        // D1D2 and H1H2 are fixed literal texts for indoor units, not values read
                        // from the unit.
                        wringheatwateriduattrs.Add("D1D2", "D1D2");
                    }
                    if (!wringheatwateriduattrs.ContainsKey("H1H2"))
                    {
                        wringheatwateriduattrs.Add("H1H2", "H1H2");
                    }
                    if (!wringheatwateriduattrs.ContainsKey("POWERINFO"))
                    {
                        wringheatwateriduattrs.Add("POWERINFO", string.IsNullOrWhiteSpace(iduItem.m_IDUInfo.m_ElectricSource.ToString()) ? "" : iduItem.m_IDUInfo.m_ElectricSource.ToString());
                    }
                    if (!wringheatwateriduattrs.ContainsKey("BREAK"))
                    {
                        // BREAK uses the same "{breaker}A,{diameter}{symbol}" format as the
                        // outdoor XJ attribute. Since the format always adds "A" and a comma, the
                        // blank check never yields "".
                        string wireDia = iduItem.m_IDUInfo.m_DevElectric.GetWringDia();
                        string breaker = iduItem.m_IDUInfo.m_DevElectric.GetBreaker(iduItem.m_IDUInfo.m_strModel);
                        string XJstr = string.Format("{0}{1},{2}{3}", breaker, "A", wireDia, UnitsSymbol.WringDiaSymbol);
                        wringheatwateriduattrs.Add("BREAK", string.IsNullOrWhiteSpace(XJstr) ? "" : XJstr);
                    }
                    if (!wringheatwateriduattrs.ContainsKey("LN"))
                    {
                        // The LN terminal is matched by GUID between the system unit and the
                        // wiring record's indoor list. If no record matches, the attribute is "".
                        W_IDU datou = heatWaterWring.m_IDU.FirstOrDefault(x => x.m_IDU.m_GuidSelf == iduItem.m_GuidSelf);
                        wringheatwateriduattrs.Add("LN", datou == null ? "" : datou.m_PowerTerminal);
                    }

                    // The variant block IDU1 is used when the first controller has a non-blank
                    // model and is of type LC. Otherwise, including when the unit has no
                    // controllers, the plain IDU block is used.
                    if (iduItem.m_obController.Count > 0 && !string.IsNullOrWhiteSpace(iduItem.m_obController[0].m_Model) && iduItem.m_obController[0].m_ControllerType == ControllerType.LC)
                    {
                        lockEn = cad.InsertBlock(Layer.Data, iduDrawPoint.X, iduDrawPoint.Y, "IDU1", wringheatwateriduattrs, 100, 100, 1, 0);
                    }
                    else
                    {
                        lockEn = cad.InsertBlock(Layer.Data, iduDrawPoint.X, iduDrawPoint.Y, "IDU", wringheatwateriduattrs, 100, 100, 1, 0);
                    }
                    cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                    //绘制控制器
                    WringDrawController(iduItem, iduDrawPoint);
                    // The matching resistance routine is called for every indoor unit. It checks
                    // the index itself and draws only for the last one.
                    WringDrawLocalCCMR(currentSys, iduDrawPoint, i);
                    // This step must stay equal to the 150 used by the indoor links above.
                    // Otherwise the links would end away from the next unit's connector.
                    iduDrawPoint.Y -= 150;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制控制器
        /// </summary>
        /// <param name="iduItem"></param>
        /// <param name="iduPoint"></param>
        private void WringDrawController(SystemIDU iduItem, Point iduPoint)
        {
            // Controllers are laid out in a row to the right of their indoor unit.
            object lockEn = null;
            //控制器连线
            if (iduItem.m_obController.Count > 0)
            {
                Point drawcurentPoint;
                drawcurentPoint = new Point();
                // The first controller sits at (unit X + 350, unit Y - 50), and each drawn
                // controller moves the next one 100 to the right. For a unit at (1400, 1700),
                // controllers go at 1750, 1850, and so on.
                drawcurentPoint.X = iduPoint.X + 250 + 100;
                drawcurentPoint.Y = iduPoint.Y - 50;
                for (int i = 0; i < iduItem.m_obController.Count; i++)
                {
                    Controller ctrller = iduItem.m_obController[i];
                    // Controllers shared between several units get a bracket line instead of, or
                    // in addition to, their own block. Which applies depends on
                    // m_IsFirstIDUControl.
                    if (ctrller.m_IsMultiControl)
                    {
                        // The bracket reference is 100 left and 5 below the controller slot, which
                        // is the slot's left edge.
                        Point firstDrawPoint = new Point(drawcurentPoint.X - 100, drawcurentPoint.Y - 5);
                        // Each multi-control entry gets a new key under the unit's GUID. When the
                        // first-unit controller is at index 0, the key is still added but no
                        // points go into it, so its list stays empty.
                        string attKey = string.Format("{0}[{1}]WiringConnLine", Guid.NewGuid(), iduItem.m_GuidSelf);
                        WringLineDic.Add(attKey, new List<Point>());

                        if (ctrller.m_IsFirstIDUControl)
                        {
                            //集中器第一从控
                            if (i != 0)
                            {
                                // For a first-unit controller that is not first in the row, the
                                // bracket starts one slot further left. It forms a flat cap 200
                                // wide and 15 high: (fx, fy), (fx + 15, fy + 15), (fx + 185, fy +
                                // 15), (fx + 200, fy). Drawing then continues and inserts the
                                // controller block.
                                firstDrawPoint.X -= 100;
                                //左上角点
                                WringLineDic[attKey].Add(new Point() { X = firstDrawPoint.X, Y = firstDrawPoint.Y });
                                //右上角点
                                WringLineDic[attKey].Add(new Point() { X = firstDrawPoint.X + 15, Y = firstDrawPoint.Y + 15 });

                                //左下角点
                                WringLineDic[attKey].Add(new Point() { X = firstDrawPoint.X + 185, Y = firstDrawPoint.Y + 15 });
                                //右下角点
                                WringLineDic[attKey].Add(new Point() { X = firstDrawPoint.X + 200, Y = firstDrawPoint.Y });
                            }
                        }
                        else
                        {
                            //集中器中间从控
                            if (i == 0)
                            {
                                // A controller shared with a later unit draws a vertical bracket
                                // rising 150 from the slot, the same distance as the indoor row
                                // step. The bracket therefore reaches the corresponding slot of
                                // the unit drawn one row above.
                                WringLineDic[attKey].Add(new Point() { X = firstDrawPoint.X, Y = firstDrawPoint.Y });
                                WringLineDic[attKey].Add(new Point() { X = firstDrawPoint.X + 15, Y = firstDrawPoint.Y + 15 });

                                WringLineDic[attKey].Add(new Point() { X = firstDrawPoint.X + 15, Y = firstDrawPoint.Y + 135 });
                                WringLineDic[attKey].Add(new Point() { X = firstDrawPoint.X, Y = firstDrawPoint.Y + 150 });
                            }
                            else
                            {
                                // The same vertical bracket is used, shifted one slot left to line
                                // up with the cap drawn for a first-unit controller at this index.
                                firstDrawPoint.X -= 100;
                                //middle
                                WringLineDic[attKey].Add(new Point() { X = firstDrawPoint.X, Y = firstDrawPoint.Y });
                                WringLineDic[attKey].Add(new Point() { X = firstDrawPoint.X + 15, Y = firstDrawPoint.Y + 15 });

                                WringLineDic[attKey].Add(new Point() { X = firstDrawPoint.X + 15, Y = firstDrawPoint.Y + 135 });
                                WringLineDic[attKey].Add(new Point() { X = firstDrawPoint.X, Y = firstDrawPoint.Y + 150 });
                            }
                            // No block is drawn for a shared controller on later units, and the
                            // slot is not advanced. The next controller therefore takes the same X
                            // position.
                            continue;
                        }
                    }

                    Dictionary<string, string> newblockidu1ControllerAttrs = new Dictionary<string, string>();
                    // Only the first controller in the row gets the XS and XJ attributes. It uses
                    // block WR, or WR2 for LC controllers. Later controllers get only NAME and use
                    // WR1, or WR2 for LC.
                    if (i == 0)
                    {
                        if (!newblockidu1ControllerAttrs.ContainsKey("XS"))
                        {
                            newblockidu1ControllerAttrs.Add("XS", "");
                        }
                        if (!newblockidu1ControllerAttrs.ContainsKey("XJ"))
                        {
                            newblockidu1ControllerAttrs.Add("XJ", "");
                        }
                        if (!newblockidu1ControllerAttrs.ContainsKey("NAME"))
                        {
                            newblockidu1ControllerAttrs.Add("NAME", string.IsNullOrWhiteSpace(ctrller.m_ModelCustomer) ? "" : ctrller.m_ModelCustomer);
                        }

                        if (ctrller.m_ControllerType == ControllerType.LC)
                        {
                            lockEn = cad.InsertBlock(Layer.Data, drawcurentPoint.X, drawcurentPoint.Y, "WR2", newblockidu1ControllerAttrs, 100, 100, 1, 0);
                        }
                        else
                        {
                            lockEn = cad.InsertBlock(Layer.Data, drawcurentPoint.X, drawcurentPoint.Y, "WR", newblockidu1ControllerAttrs, 100, 100, 1, 0);
                        }
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                    }
                    else
                    {
                        if (!newblockidu1ControllerAttrs.ContainsKey("NAME"))
                        {
                            newblockidu1ControllerAttrs.Add("NAME", string.IsNullOrWhiteSpace(ctrller.m_ModelCustomer) ? "" : ctrller.m_ModelCustomer);
                        }

                        if (ctrller.m_ControllerType == ControllerType.LC)
                        {
                            lockEn = cad.InsertBlock(Layer.Data, drawcurentPoint.X, drawcurentPoint.Y, "WR2", newblockidu1ControllerAttrs, 100, 100, 1, 0);
                        }
                        else
                        {
                            lockEn = cad.InsertBlock(Layer.Data, drawcurentPoint.X, drawcurentPoint.Y, "WR1", newblockidu1ControllerAttrs, 100, 100, 1, 0);
                        }
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                    }
                    // Advances only after a block has been inserted. Shared controllers skip this
                    // step through the continue above.
                    drawcurentPoint.X += 100;
                }
            }
        }

        /// <summary>
        /// 绘制匹配电阻同调节器
        /// </summary>
        /// <param name="currentSys"></param>
        /// <param name="iduDrawPoint"></param>
        /// <param name="iduCount"></param>
        private void WringDrawLocalCCMR(ProjectSystem currentSys, Point iduDrawPoint, int iduCount)
        {
            // This method runs after the last indoor unit's block has been drawn, and adds the
            // closing part of the bus. It draws the optional local central controller and the
            // matching resistance block, either level with that unit or lowered to the bottom of
            // the outdoor stack.
            try
            {
                object lockEn = null;
                Point newPoint;
                newPoint = new Point();

                //只有最后一个才绘制
                if (iduCount == (currentSys.m_SysIDU.Count - 1) && currentSys.m_WringSys.m_WringSysType == WringSysType.HeatWater)
                {
                    // The two heights estimate how tall each column is. For 2 outdoor units, 2 ×
                    // 150 + 1 × 50 = 350. For 3 indoor units, 3 × 100 + 2 × 50 = 400. Generators
                    // are not counted in either figure.
                    int oduHeight = currentSys.m_WringSys.m_ODU.Count * 150 + (currentSys.m_WringSys.m_ODU.Count - 1) * 50;
                    int iduHeight = currentSys.m_SysIDU.Count * 100 + (currentSys.m_SysIDU.Count - 1) * 50;
                    // When the indoor column is at least 50 taller (400 - 350 = 50 in the
                    // example), the end pieces are drawn beside the last indoor unit. Otherwise
                    // they are dropped to a lower row by the else branch.
                    if ((iduHeight - oduHeight) >= 50)
                    {
                        Point CCpoint;
                        CCpoint = new Point();
                        Point mrpoint;
                        mrpoint = new Point();
                        // With a local central controller, the resistance block moves one more
                        // step left so that the controller sits between it and the indoor unit.
                        if (currentSys.m_WringSys.m_LocalCentralController != null)
                        {
                            //绘制调节器及线
                            mrpoint.X = iduDrawPoint.X - 150;
                            mrpoint.Y = iduDrawPoint.Y - 50 - 12;
                            WringLineDic.Add("CCIduLine", new List<Point>());

                            // The "CCIduLine" path for the last unit at (ix, iy) runs (ix, iy -
                            // 62) → (ix - 113, iy - 62) → (ix - 125, iy - 74) → (ix - 137, iy -
                            // 62) → (ix - 150, iy - 62). The 12-unit dip in the middle forms a
                            // V-shaped notch.
                            newPoint.X = iduDrawPoint.X;
                            newPoint.Y = iduDrawPoint.Y - 50 - 12;
                            WringLineDic["CCIduLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X += -113;
                            WringLineDic["CCIduLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X -= 12;
                            newPoint.Y -= 12;
                            WringLineDic["CCIduLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X -= 12;
                            newPoint.Y += 12;
                            WringLineDic["CCIduLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X = mrpoint.X;
                            WringLineDic["CCIduLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            Dictionary<string, string> ccAttrs = new Dictionary<string, string>();
                            if (!ccAttrs.ContainsKey("NAME"))
                            {
                                ccAttrs.Add("NAME", string.IsNullOrWhiteSpace(currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer) ? "" : currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer);
                            }
                            //调节器
                            lockEn = cad.InsertBlock(Layer.Data, mrpoint.X, mrpoint.Y, "CC", ccAttrs, 100, 100, 1, 0);
                            cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                            // The resistance block goes 150 left of the controller. "MRCCLine"
                            // continues from (ix - 150, iy - 62) to (ix - 238, iy - 62), then
                            // bevels to (ix - 250, iy - 74).
                            CCpoint.X = mrpoint.X - 150;
                            CCpoint.Y = mrpoint.Y;

                            WringLineDic.Add("MRCCLine", new List<Point>());
                            WringLineDic["MRCCLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X = CCpoint.X + 50 + 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X -= 12;
                            newPoint.Y -= 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });
                        }
                        else
                        {
                            // Without a controller, the resistance block takes the controller's
                            // place at (ix - 150, iy - 62). The line runs (ix, iy - 62) → (ix -
                            // 88, iy - 62) → (ix - 100, iy - 74).
                            CCpoint.X = iduDrawPoint.X - 150;
                            CCpoint.Y = iduDrawPoint.Y - 50 - 12;

                            //绘制线
                            WringLineDic.Add("MRCCLine", new List<Point>());

                            newPoint.X = iduDrawPoint.X;
                            newPoint.Y = iduDrawPoint.Y - 50 - 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X = CCpoint.X + 50 + 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X -= 12;
                            newPoint.Y -= 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });
                        }


                        Dictionary<string, string> mrAttrs = new Dictionary<string, string>();
                        if (!mrAttrs.ContainsKey("NAME"))
                        {
                            // The resistance label is a fixed English text, unlike the other NAME
                            // values, which come from model data.
                            mrAttrs.Add("NAME", "Matching resistance");
                        }

                        lockEn = cad.InsertBlock(Layer.Data, CCpoint.X, CCpoint.Y, "MR", mrAttrs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                    }
                    else
                    {
                        Point CCpoint;
                        CCpoint = new Point();
                        Point mrpoint;
                        mrpoint = new Point();

                        // "LastIduToNext" first bevels 12 to the lower left, then drops straight
                        // down to the row where the end pieces are drawn.
                        WringLineDic.Add("LastIduToNext", new List<Point>());
                        newPoint.X = iduDrawPoint.X;
                        newPoint.Y = iduDrawPoint.Y - 50 - 12;
                        WringLineDic["LastIduToNext"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                        newPoint.X -= 12;
                        newPoint.Y -= 12;
                        WringLineDic["LastIduToNext"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                        // This simplifies to iy - 200 - (oduHeight - iduHeight). For 2 outdoor and
                        // 2 indoor units, the heights are 350 and 250, so the row lands 300 below
                        // the last unit, level with the bottom of the outdoor stack.
                        newPoint.Y = iduDrawPoint.Y - 100 - (oduHeight - iduHeight + 100);
                        WringLineDic["LastIduToNext"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                        // The controller and resistance layout here mirrors the first branch.
                        // Every Y is taken from the lowered row, and the horizontal lines start at
                        // ix - 12, the bottom of the drop.
                        if (currentSys.m_WringSys.m_LocalCentralController != null)
                        {
                            //绘制调节器及线
                            mrpoint.X = iduDrawPoint.X - 150;
                            mrpoint.Y = newPoint.Y;
                            WringLineDic.Add("CCIduLine", new List<Point>());
                            WringLineDic["CCIduLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            // ix - 100 - 25 + 12 equals ix - 113. This is the same notch start as
                            // in the first branch, measured from the indoor unit's X.
                            newPoint.X = iduDrawPoint.X - 100 - 25 + 12;
                            WringLineDic["CCIduLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X -= 12;
                            newPoint.Y -= 12;
                            WringLineDic["CCIduLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X -= 12;
                            newPoint.Y += 12;
                            WringLineDic["CCIduLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X = mrpoint.X;
                            WringLineDic["CCIduLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            Dictionary<string, string> ccAttrs = new Dictionary<string, string>();
                            if (!ccAttrs.ContainsKey("NAME"))
                            {
                                ccAttrs.Add("NAME", string.IsNullOrWhiteSpace(currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer) ? "" : currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer);
                            }
                            //调节器
                            lockEn = cad.InsertBlock(Layer.Data, mrpoint.X, mrpoint.Y, "CC", ccAttrs, 100, 100, 1, 0);
                            cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                            CCpoint.X = mrpoint.X - 150;
                            CCpoint.Y = newPoint.Y;

                            WringLineDic.Add("MRCCLine", new List<Point>());
                            WringLineDic["MRCCLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X = CCpoint.X + 50 + 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X -= 12;
                            newPoint.Y -= 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });
                        }
                        else
                        {
                            // Without a controller, the resistance block sits 150 left of the unit
                            // on the lowered row. "MRCCLine" starts at the bottom of the drop.
                            CCpoint.X = iduDrawPoint.X - 150;
                            CCpoint.Y = newPoint.Y;
                            //绘制线
                            WringLineDic.Add("MRCCLine", new List<Point>());
                            WringLineDic["MRCCLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X = CCpoint.X + 50 + 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });

                            newPoint.X -= 12;
                            newPoint.Y -= 12;
                            WringLineDic["MRCCLine"].Add(new Point() { X = newPoint.X, Y = newPoint.Y });
                        }

                        Dictionary<string, string> mrAttrs = new Dictionary<string, string>();
                        if (!mrAttrs.ContainsKey("NAME"))
                        {
                            mrAttrs.Add("NAME", "Matching resistance");
                        }

                        // The resistance block is inserted after its lines have been recorded.
                        // This order has no effect on the result, because the lines are drawn only
                        // by DrawHeatWater's final loop.
                        lockEn = cad.InsertBlock(Layer.Data, CCpoint.X, CCpoint.Y, "MR", mrAttrs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Draw Piping

        /// <summary>
        /// 绘制配管
        /// </summary>
        /// <param name="currentSys"></param>
        /// <param name="_cad"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void DrawHeatWaterPiping(int x, int y, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            // If drawing fails, the catch rethrows before the PipingLineDic loop runs, so no
            // collected piping lines are drawn.
            try
            {
                // This reset is required because DrawPipingXOutdoor_HeatWater adds to
                // outdoorPolyPoint.X with +=, and a value left over from an earlier call would
                // shift the result.
                outdoorPolyPoint = new Point();
                PipingLineDic = new Dictionary<string, List<Point>>();
                cad = _cad;

                // A piping system of another type gives null here. The first member access in the
                // main line routine would then throw NullReferenceException.
                HeatWater_GeneratorPipingSys pipingWaterSys = currentSys.m_PipingSys as HeatWater_GeneratorPipingSys;

                Point startPoint = new Point() { X = 0, Y = 0 };
                startPoint.X += x;
                startPoint.Y += y;

                // The whole piping view starts 100 right of and 150 below the requested origin.
                // For (0, 0), the main line label sits at (100, -150).
                startPoint.X += 100;
                startPoint.Y -= 150;

                DrawPipingMainLine_HeatWater(pipingWaterSys, startPoint);

                // The outdoor tree starts 50 right of the main line label, on the same row. The
                // indoor tree then starts another 50 lower, at (x + 150, y - 200).
                startPoint.X += 50;
                DrawPipingXOutdoor_HeatWater(pipingWaterSys, startPoint);

                startPoint.Y -= 50;
                DrawPipingXIndoor_HeatWater(pipingWaterSys, startPoint);

                // Lines are connected only after both trees are drawn. Each key's list, including
                // the branch-to-outdoor lines that depend on outdoorPolyPoint, becomes one
                // polyline.
                foreach (var item in PipingLineDic)
                {
                    cad.ConnectLine(item.Value, 5);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制 配管 主管信息
        /// </summary>
        /// <param name="pipingWaterSys"></param>
        /// <param name="startPoint"></param>
        private void DrawPipingMainLine_HeatWater(HeatWater_GeneratorPipingSys pipingWaterSys, Point startPoint)
        {
            try
            {
                object lockEn = null;
                Point newpoint = new Point() { X = 0, Y = 0 };
                // The current unit settings decide which unit the values on the labels are shown
                // in.
                PipeDimensionUnit pipedimunit = UnitsSetting.PipeDimensionUnit;
                LengthUnit lgthunit = UnitsSetting.LengthUnit;

                //总管
                Dictionary<string, string> pipingoutdoormainpipeAttrs = new Dictionary<string, string>();
                if (!pipingoutdoormainpipeAttrs.ContainsKey("QGYG"))//气管液管
                {
                    // QGYG is written as "gas/liquid", using the main pipe's m_douGaseLow and
                    // m_douLiquid converted to the pipe dimension unit.
                    pipingoutdoormainpipeAttrs.Add("QGYG", string.Format("{0}/{1}", pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow.GetValue(pipedimunit), pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLiquid.GetValue(pipedimunit)));
                }
                if (!pipingoutdoormainpipeAttrs.ContainsKey("GCWTS"))//管长、弯头数
                {
                    // GCWTS is written as length, length symbol, then elbow count in parentheses.
                    // For example, a length of 12.5 with 3 elbows gives "12.5", then the symbol,
                    // then "(3)".
                    pipingoutdoormainpipeAttrs.Add("GCWTS", string.Format("{0}{1}({2})", pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.GetValue(lgthunit, 1), UnitsSymbol.LengthSymbol, pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows));
                }
                lockEn = cad.InsertBlock(Layer.Data, startPoint.X, startPoint.Y, "MARKETL2", pipingoutdoormainpipeAttrs, 100, 100, 1, 0);
                cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                //绘制线段折线
                PipingLineDic.Add("PipingMainLine", new List<Point>());
                // The main line hook is traced for a start of (100, -150): (100, -175) → (75,
                // -175) → (75, -225) → (150, -225). The end lies 50 right of the start, and the
                // indoor tree begins at X = 150.
                newpoint.X = startPoint.X;
                newpoint.Y = startPoint.Y - 25;
                PipingLineDic["PipingMainLine"].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                newpoint.X -= 25;
                PipingLineDic["PipingMainLine"].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                newpoint.Y -= 50;
                PipingLineDic["PipingMainLine"].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
                newpoint.X += 75;
                PipingLineDic["PipingMainLine"].Add(new Point() { X = newpoint.X, Y = newpoint.Y });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制 配管 室外机分管
        /// </summary>
        /// <param name="pipingWaterSys"></param>
        /// <param name="startPoint"></param>
        private void DrawPipingXOutdoor_HeatWater(HeatWater_GeneratorPipingSys pipingWaterSys, Point startPoint)
        {
            try
            {
                //绘制室外机分管
                DrawPipingXOutdoor_HeatWater_RecursiveFunction(pipingWaterSys, pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev, startPoint);
                // The anchor lands right of all outdoor units, at start X + total width - 50. For
                // two units under one Y branch, the width is 300, so with start X = 150 the anchor
                // is at X = 400. POLYL2 is placed there and POLYL1 50 further right.
                outdoorPolyPoint.X += startPoint.X + CalculatePipingWidth_XOutdoor_HeatWater(pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev) + 50 - 100;
                outdoorPolyPoint.Y = startPoint.Y;

                object lockEn = null;
                //绘制室外机分线
                lockEn = cad.InsertBlock(Layer.Data, outdoorPolyPoint.X, outdoorPolyPoint.Y, "POLYL2", new Dictionary<string, string>(), 100, 100, 1, 0);
                cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                outdoorPolyPoint.X += 50;
                lockEn = cad.InsertBlock(Layer.Data, outdoorPolyPoint.X, outdoorPolyPoint.Y, "POLYL1", new Dictionary<string, string>(), 100, 100, 1, 0);
                cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Recursively draws the outdoor side of the piping view. It starts at the device upstream
        /// of the main pipe and places branch symbols and pipe labels left to right, with outdoor
        /// unit blocks 150 above the row. Only ODU and BranchY produce output; every other device
        /// type is ignored.
        /// </summary>
        private void DrawPipingXOutdoor_HeatWater_RecursiveFunction(HeatWater_GeneratorPipingSys pipingWaterSys, BaseConnDev device, Point startPoint)
        {
            try
            {
                object lockEn = null;

                // The method works on a copy of the start point. This lets the BranchY case return
                // to the original X before drawing its first pipe.
                Point p = new Point() { X = startPoint.X, Y = startPoint.Y };

                Dictionary<string, string> attributs = new Dictionary<string, string>();

                //设备向上游添加光线
                if (device.m_UpstreamDev.m_DevType == DevType.MainPipe)
                {
                    // A device fed directly from the main pipe gets a LINE block at its start
                    // position.
                    lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "LINE", attributs, 100, 100, 1, 0);
                    cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                }

                switch (device.m_DevType)
                {
                    case DevType.IDU:
                        break;

                    case DevType.ODU:
                        P_ODU oDU = device as P_ODU;
                        // An outdoor unit fed directly from the main pipe gets a POLYL connector
                        // 50 to the right. A unit reached through a branch gets none, because the
                        // branch draws its own connector.
                        if (oDU.m_UpstreamDev.m_DevType == DevType.MainPipe)
                        {
                            p.X += 50;

                            attributs.Clear();
                            lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "POLYL", attributs, 100, 100, 1, 0);
                            cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                        }

                        attributs.Clear();
                        if (!attributs.ContainsKey("MODEL"))
                        {
                            attributs.Add("MODEL", string.IsNullOrWhiteSpace(oDU.m_BasicUnit.m_strModelCustomer) ? "" : oDU.m_BasicUnit.m_strModelCustomer);
                        }

                        // Outdoor unit blocks sit 150 above the pipe row.
                        p.Y += 150;
                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "ODU", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                        break;

                    case DevType.BranchY:
                        // For one branch at X = 150, the positions are: BRANCHY1 with the first
                        // pipe's label data at 200, LINE at 250, MARKETL2 with the second pipe's
                        // data at 300, and POLYL at 350 if an outdoor unit follows. The second
                        // pipe's device is drawn from 350, and the first pipe's device from 200.
                        BranchY br = device as BranchY;

                        PipeDimensionUnit pipedimunit = UnitsSetting.PipeDimensionUnit;
                        LengthUnit lgthunit = UnitsSetting.LengthUnit;

                        p.X += 50;
                        attributs.Clear();
                        if (!attributs.ContainsKey("NAME"))
                        {
                            attributs.Add("NAME", string.IsNullOrWhiteSpace(br.m_strModelCustomer) ? "" : br.m_strModelCustomer);
                        }
                        if (!attributs.ContainsKey("QGYG"))//气管液管
                        {
                            attributs.Add("QGYG", string.Format("{0}/{1}", br.m_Pipe1.m_douGaseLow.GetValue(pipedimunit), br.m_Pipe1.m_douLiquid.GetValue(pipedimunit)));
                        }
                        if (!attributs.ContainsKey("GCWTS"))//管长、弯头数
                        {
                            attributs.Add("GCWTS", string.Format("{0}{1}({2})", br.m_Pipe1.m_douLength.GetValue(lgthunit, 1), UnitsSymbol.LengthSymbol, br.m_Pipe1.m_iElbows));
                        }

                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "BRANCHY1", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        p.X += 50;
                        // The LINE block receives the same dictionary just used for BRANCHY1, so
                        // it still carries NAME, QGYG and GCWTS.
                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "LINE", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        p.X += 50;
                        attributs.Clear();
                        if (!attributs.ContainsKey("QGYG"))//气管液管
                        {
                            attributs.Add("QGYG", string.Format("{0}/{1}", br.m_Pipe2.m_douGaseLow.GetValue(pipedimunit), br.m_Pipe2.m_douLiquid.GetValue(pipedimunit)));
                        }
                        if (!attributs.ContainsKey("GCWTS"))//管长、弯头数
                        {
                            attributs.Add("GCWTS", string.Format("{0}{1}({2})", br.m_Pipe2.m_douLength.GetValue(lgthunit, 1), UnitsSymbol.LengthSymbol, br.m_Pipe2.m_iElbows));
                        }

                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "MARKETL2", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        //向下连线
                        if (br.m_Pipe2.m_NextDev.m_DevType == DevType.ODU)
                        {
                            // When the second pipe ends at an outdoor unit, a POLYL connector is
                            // drawn before the recursion and the unit is placed 50 further right.
                            p.X += 50;
                            attributs.Clear();
                            lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "POLYL", attributs, 100, 100, 1, 0);
                            cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                            DrawPipingXOutdoor_HeatWater_RecursiveFunction(pipingWaterSys, br.m_Pipe2.m_NextDev, p);
                        }
                        else
                        {
                            DrawPipingXOutdoor_HeatWater_RecursiveFunction(pipingWaterSys, br.m_Pipe2.m_NextDev, p);
                        }

                        // After the second pipe's subtree, drawing returns to start X + 50 for the
                        // first pipe. Its device therefore lands under the BRANCHY1 symbol.
                        p.X = startPoint.X;
                        p.Y = startPoint.Y;
                        p.X += 50;
                        DrawPipingXOutdoor_HeatWater_RecursiveFunction(pipingWaterSys, br.m_Pipe1.m_NextDev, p);
                        break;

                    case DevType.BranchT4:
                        break;

                    case DevType.BranchT8:
                        break;

                    case DevType.BranchYCombined:
                        break;

                    case DevType.ModeCvert1:
                        break;

                    case DevType.ModeCvert2:
                        break;

                    case DevType.ModeCvert4:
                        break;

                    case DevType.ModeCvert8:
                        break;

                    case DevType.WaterTank:
                        break;

                    case DevType.HeatingRoom:
                        break;

                    case DevType.Generator:
                        break;

                    case DevType.Translator:
                        break;

                    case DevType.GeneratorBranch:
                        break;

                    case DevType.SanTong:
                        break;

                    case DevType.XDev:
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 计算室外机线高度
        /// </summary>
        /// <param name="baseConnDev"></param>
        /// <returns></returns>
        private int CalculatePipingWidth_XOutdoor_HeatWater(BaseConnDev baseConnDev)
        {
            try
            {
                int iwidth = 0;

                switch (baseConnDev.m_DevType)
                {
                    case DevType.MainPipe:
                        break;

                    case DevType.IDU:
                        break;

                    case DevType.ODU:
                        // Each outdoor unit adds 150 to the width. A Y branch adds the widths of
                        // both of its subtrees, and all other device types count as 0.
                        iwidth += 150;
                        break;

                    case DevType.BranchY:
                        BranchY branchY = baseConnDev as BranchY;
                        iwidth += CalculatePipingWidth_XOutdoor_HeatWater(branchY.m_Pipe1.m_NextDev);
                        iwidth += CalculatePipingWidth_XOutdoor_HeatWater(branchY.m_Pipe2.m_NextDev);
                        break;

                    case DevType.BranchA:
                        break;

                    case DevType.BranchT4:
                        break;

                    case DevType.BranchT8:
                        break;

                    case DevType.BranchYCombined:
                        break;

                    case DevType.ModeCvert1:
                        break;

                    case DevType.ModeCvert2:
                        break;

                    case DevType.ModeCvert4:
                        break;

                    case DevType.ModeCvert8:
                        break;

                    case DevType.WaterTank:
                        break;

                    case DevType.HeatingRoom:
                        break;

                    case DevType.Generator:
                        break;

                    case DevType.Translator:
                        break;

                    case DevType.GeneratorBranch:
                        break;

                    case DevType.SanTong:
                        break;

                    case DevType.XDev:
                        break;

                    default:
                        break;
                }

                return iwidth;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制室内机管
        /// </summary>
        /// <param name="pipingWaterSys"></param>
        /// <param name="startPoint"></param>
        private void DrawPipingXIndoor_HeatWater(HeatWater_GeneratorPipingSys pipingWaterSys, Point startPoint)
        {
            try
            {
                // The indoor tree starts at the device downstream of the main pipe, not at the
                // main pipe itself.
                DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, pipingWaterSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制室内机管递归函数
        /// </summary>
        private void DrawPipingXIndoor_HeatWater_RecursiveFunction(HeatWater_GeneratorPipingSys pipingWaterSys, BaseConnDev baseConnDev, Point startPoint)
        {
            try
            {
                object lockEn = null;
                Point p;
                // Each call uses its own copy of the start point. Branch cases rely on this to
                // reset X and Y before drawing their second leg.
                p = new Point() { X = startPoint.X, Y = startPoint.Y };
                Dictionary<string, string> attributs = new Dictionary<string, string>();

                //单位
                PipeDimensionUnit pipedimunit = UnitsSetting.PipeDimensionUnit;
                LengthUnit lgthunit = UnitsSetting.LengthUnit;
                // Capacity values in the PARALIST labels are shown in the configured capacity
                // unit.
                EnergyUnit epyunit = UnitsSetting.CapacityUnit;

                switch (baseConnDev.m_DevType)
                {
                    case DevType.MainPipe:
                        break;

                    case DevType.IDU:
                        attributs.Clear();
                        // An indoor unit is drawn as LINE at its start, the IDU block 50 right,
                        // and PARALIST 100 right. It takes 50 of height in
                        // CalculatePipingHeight_HeatWater.
                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "LINE", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        attributs.Clear();
                        P_IDU idu = baseConnDev as P_IDU;
                        if (!attributs.ContainsKey("NAME"))
                        {
                            attributs.Add("NAME", string.IsNullOrWhiteSpace(idu.m_IDU.m_IDUName) ? "" : idu.m_IDU.m_IDUName);
                        }
                        if (!attributs.ContainsKey("FAILTOODU"))
                        {
                            // FAILTOODU is written as "H:", the value with one decimal place, then
                            // the length symbol. For example, a value of 3.25 prints as "H:3.3"
                            // with the "0.0" format (or "H:3.2", depending on how the value is
                            // rounded), followed by the symbol.
                            string failtoODUStr = string.Format("{0}:{1:0.0}{2}", "H", idu.m_IDU.m_IDUDgnContext.m_douFailToODU.GetValue(UnitsSetting.LengthUnit, 2), UnitsSymbol.LengthSymbol);
                            attributs.Add("FAILTOODU", failtoODUStr);
                        }

                        p.X += 50;
                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "IDU", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        attributs.Clear();
                        if (!attributs.ContainsKey("MODEL"))
                        {
                            attributs.Add("MODEL", string.IsNullOrWhiteSpace(idu.m_IDU.m_IDUInfo.m_strModelCustomer) ? "" : idu.m_IDU.m_IDUInfo.m_strModelCustomer);
                        }
                        // The "as" cast gives null for any other design context type. The ZL, ZR
                        // and XR lines would then throw NullReferenceException.
                        NormalIDUDgnContext normalOptimizeContext = idu.m_IDU.m_IDUDgnContext as NormalIDUDgnContext;
                        if (!attributs.ContainsKey("ZL"))
                        {
                            // ZL and ZR are written as "rated/actual(load)" for cooling and
                            // heating. XR has no rated value, so its first part is the literal
                            // "--".
                            string zl = string.Format("{0}/{1}({2})", idu.m_IDU.m_IDUInfo.m_douCapa_C.GetValue(epyunit, 1), idu.m_IDU.m_IDUInfo.m_douActual_C.GetValue(epyunit, 1), normalOptimizeContext.m_douCoolingLoad.GetValue(epyunit, 1));
                            attributs.Add("ZL", zl);
                        }
                        if (!attributs.ContainsKey("ZR"))
                        {
                            string zr = string.Format("{0}/{1}({2})", idu.m_IDU.m_IDUInfo.m_douCapa_H.GetValue(epyunit, 1), idu.m_IDU.m_IDUInfo.m_douActual_H.GetValue(epyunit, 1), normalOptimizeContext.m_douHeatingLoad.GetValue(epyunit, 1));
                            attributs.Add("ZR", zr);
                        }
                        if (!attributs.ContainsKey("XR"))
                        {
                            string xr = string.Format("{0}/{1}({2})", "--", idu.m_IDU.m_IDUInfo.m_douActual_S.GetValue(epyunit, 1), normalOptimizeContext.m_douSensibleLoad.GetValue(epyunit, 1));
                            attributs.Add("XR", xr);
                        }

                        p.X += 50;

                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "PARALIST", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                        break;

                    case DevType.ODU:
                        break;

                    case DevType.BranchY:
                    case DevType.BranchA:
                        // BranchY and BranchA share this drawing code, which reads the device
                        // through BranchY.
                        BranchY br = baseConnDev as BranchY;

                        attributs.Clear();
                        if (!attributs.ContainsKey("NAME"))
                        {
                            attributs.Add("NAME", string.IsNullOrWhiteSpace(br.m_strModelCustomer) ? "" : string.Format("{0}:{1}", br.m_DevName, br.m_strModelCustomer));
                        }
                        if (!attributs.ContainsKey("QGYG"))//气管液管
                        {
                            attributs.Add("QGYG", string.Format("{0}/{1}", br.m_Pipe1.m_douGaseLow.GetValue(pipedimunit), br.m_Pipe1.m_douLiquid.GetValue(pipedimunit)));
                        }
                        if (!attributs.ContainsKey("GCWTS"))//管长、弯头数
                        {
                            attributs.Add("GCWTS", string.Format("{0}{1}({2})", br.m_Pipe1.m_douLength.GetValue(lgthunit, 1), UnitsSymbol.LengthSymbol, br.m_Pipe1.m_iElbows));
                        }
                        // BRANCHY2 is drawn at the branch start with the first pipe's label data.
                        // The second pipe is labelled further down, where its leg starts.
                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "BRANCHY2", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        //判断是否是分支管分支
                        if (br.m_UpstreamDev.m_DevType == DevType.MainPipe)
                        {
                            // Only branches fed directly by the main pipe get a line at Y - 25. It
                            // runs from 50 right of the branch across to outdoorPolyPoint.X, so
                            // the outdoor pass must already have set that anchor.
                            p.Y -= 25;
                            p.X += 50;
                            string attrKey1 = string.Format("{0}[{1}]FirstBranchToGenratorLine", br.m_GuidSelf, 1);
                            if (!PipingLineDic.Keys.Contains(attrKey1))
                            {
                                PipingLineDic.Add(attrKey1, new List<Point>());
                            }

                            PipingLineDic[attrKey1].Add(new Point() { X = p.X, Y = p.Y });

                            p.X = outdoorPolyPoint.X;
                            PipingLineDic[attrKey1].Add(new Point() { X = p.X, Y = p.Y });
                        }

                        // Y is restored for the first leg. For a top-level branch, X stays 50
                        // right, so its first-pipe device is drawn one step further right than for
                        // a nested branch.
                        p.Y = startPoint.Y;
                        switch (br.m_Pipe1.m_NextDev.m_DevType)
                        {
                            case DevType.MainPipe:
                                break;

                            case DevType.IDU:
                                // An indoor unit on the first pipe starts 50 right of the current
                                // X.
                                p.X += 50;
                                DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, br.m_Pipe1.m_NextDev, p);
                                break;

                            case DevType.ODU:
                                break;

                            case DevType.GeneratorBranch:
                                // A top-level branch whose first pipe feeds a generator branch or
                                // another Y branch gets a POLYL3 block. This block is passed the
                                // dictionary still holding this branch's NAME, QGYG and GCWTS.
                                if (br.m_UpstreamDev.m_DevType == DevType.MainPipe)
                                {
                                    lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "POLYL3", attributs, 100, 100, 1, 0);
                                    cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                                }
                                p.X += 50;

                                DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, br.m_Pipe1.m_NextDev, p);
                                break;

                            case DevType.BranchY:
                            case DevType.BranchA:
                                if (br.m_UpstreamDev.m_DevType == DevType.MainPipe)
                                {
                                    lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "POLYL3", attributs, 100, 100, 1, 0);
                                    cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                                }
                                p.X += 50;

                                DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, br.m_Pipe1.m_NextDev, p);
                                break;

                            case DevType.BranchT4:
                                break;

                            case DevType.BranchT8:
                                break;

                            case DevType.BranchYCombined:
                                break;

                            case DevType.ModeCvert1:
                                break;

                            case DevType.ModeCvert2:
                                break;

                            case DevType.ModeCvert4:
                                break;

                            case DevType.ModeCvert8:
                                break;

                            case DevType.WaterTank:
                                break;

                            case DevType.HeatingRoom:
                                break;

                            case DevType.Generator:
                                // A generator on the first pipe is drawn at the current X without
                                // an extra 50 step.
                                DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, br.m_Pipe1.m_NextDev, p);
                                break;

                            case DevType.Translator:
                                break;

                            case DevType.SanTong:
                                break;

                            case DevType.XDev:
                                break;
                        }

                        //绘制线段折线
                        int height = CalculatePipingHeight_HeatWater(br.m_Pipe1.m_NextDev);

                        // The key is the branch GUID followed by the literal text "[1]Line". The
                        // trailing "1" argument does not appear in it.
                        string linekeyName = string.Format("{0}[1]Line", br.m_GuidSelf, "1");
                        if (!PipingLineDic.Keys.Contains(linekeyName))
                        {
                            PipingLineDic.Add(linekeyName, new List<Point>());
                        }
                        // The vertical connector hangs 25 right of the branch start. For a first
                        // pipe ending in one indoor unit (height 50), both points sit at start Y -
                        // 50. For a Y branch with two indoor units below it (height 100), the line
                        // runs from Y - 50 to Y - 100.
                        p.X = startPoint.X;
                        p.Y = startPoint.Y;
                        p.Y -= 50;
                        p.X += 25;
                        // A generator branch on the first pipe has height 0. The line then starts
                        // at Y - 100 and rises to Y - 50, and the second leg is placed at Y - 100.
                        if (br.m_Pipe1.m_NextDev.m_DevType == DevType.GeneratorBranch)
                        {
                            p.Y -= 50;
                        }
                        PipingLineDic[linekeyName].Add(new Point() { X = p.X, Y = p.Y });

                        p.Y -= (height - 50);
                        PipingLineDic[linekeyName].Add(new Point() { X = p.X, Y = p.Y });

                        //绘制第二段
                        attributs.Clear();

                        if (!attributs.ContainsKey("QGYG"))//气管液管
                        {
                            attributs.Add("QGYG", string.Format("{0}/{1}", br.m_Pipe2.m_douGaseLow.GetValue(pipedimunit), br.m_Pipe2.m_douLiquid.GetValue(pipedimunit)));
                        }
                        if (!attributs.ContainsKey("GCWTS"))//管长、弯头数
                        {
                            attributs.Add("GCWTS", string.Format("{0}{1}({2})", br.m_Pipe2.m_douLength.GetValue(lgthunit, 1), UnitsSymbol.LengthSymbol, br.m_Pipe2.m_iElbows));
                        }

                        p.X -= 25;
                        if (br.m_Pipe1.m_NextDev.m_DevType == DevType.GeneratorBranch)
                        {
                            p.Y -= 50;
                        }
                        // MARKETL1 labels the second pipe at the start X, level with the bottom of
                        // the connector. Its device is then drawn 50 further right.
                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "MARKETL1", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        p.X += 50;
                        DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, br.m_Pipe2.m_NextDev, p);
                        break;

                    case DevType.BranchT4:
                        break;

                    case DevType.BranchT8:
                        break;

                    case DevType.BranchYCombined:
                        break;

                    case DevType.ModeCvert1:
                        break;

                    case DevType.ModeCvert2:
                        break;

                    case DevType.ModeCvert4:
                        break;

                    case DevType.ModeCvert8:
                        break;

                    case DevType.WaterTank:
                        // A water tank ends its path: one WATERTANK block is drawn with name and
                        // fall data, and there is no further recursion.
                        P_WaterTank tank = baseConnDev as P_WaterTank;

                        attributs.Clear();
                        if (!attributs.ContainsKey("NAME"))
                        {
                            attributs.Add("NAME", string.IsNullOrWhiteSpace(tank.m_WaterTank.m_UnitModelCustomer) ? "" : string.Format("{0}:{1}", tank.m_DevName, tank.m_WaterTank.m_UnitModelCustomer));
                        }
                        if (!attributs.ContainsKey("FAILTOODU"))
                        {
                            // The tank's fall to the outdoor unit uses the same "H:" plus
                            // one-decimal format as indoor units.
                            string failtoODUStr = string.Format("{0}:{1:0.0}{2}", "H", tank.m_WaterTank.m_FallToODU.GetValue(UnitsSetting.LengthUnit, 2), UnitsSymbol.LengthSymbol);
                            attributs.Add("FAILTOODU", failtoODUStr);
                        }

                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "WATERTANK", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        break;

                    case DevType.HeatingRoom:
                        P_HeatingRoom heatingRoom = baseConnDev as P_HeatingRoom;

                        attributs.Clear();
                        if (!attributs.ContainsKey("NAME"))
                        {
                            // Heating rooms get an empty NAME and no further recursion. They take
                            // 100 of height.
                            attributs.Add("NAME", "");
                        }

                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "HEATINGROOM", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                        break;

                    case DevType.Generator:
                        P_Generator generator = baseConnDev as P_Generator;

                        attributs.Clear();
                        if (!attributs.ContainsKey("NAME"))
                        {
                            attributs.Add("NAME", string.IsNullOrWhiteSpace(generator.m_Generator.m_UnitModelCustomer) ? "" : string.Format("{0}:{1}", generator.m_DevName, generator.m_Generator.m_UnitModelCustomer));
                        }
                        if (!attributs.ContainsKey("FAILTOODU"))
                        {
                            string failtoODUStr = string.Format("{0}:{1:0.0}{2}", "H", generator.m_Generator.m_FallToODU.GetValue(UnitsSetting.LengthUnit, 2), UnitsSymbol.LengthSymbol);
                            attributs.Add("FAILTOODU", failtoODUStr);
                        }

                        // The generator symbol depends on what feeds it. GENERATOR1 is used under
                        // a BranchY or BranchA, GENERATOR2 under a generator branch, and no symbol
                        // for any other upstream type, although the label and the next device are
                        // still drawn.
                        switch (generator.m_UpstreamDev.m_DevType)
                        {
                            case DevType.MainPipe:
                                break;

                            case DevType.IDU:

                                break;

                            case DevType.ODU:
                                break;

                            case DevType.BranchY:
                            case DevType.BranchA:
                                lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "GENERATOR1", attributs, 100, 100, 1, 0);
                                cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                                break;

                            case DevType.BranchT4:
                                break;

                            case DevType.BranchT8:
                                break;

                            case DevType.BranchYCombined:
                                break;

                            case DevType.ModeCvert1:
                                break;

                            case DevType.ModeCvert2:
                                break;

                            case DevType.ModeCvert4:
                                break;

                            case DevType.ModeCvert8:
                                break;

                            case DevType.WaterTank:
                                break;

                            case DevType.HeatingRoom:
                                break;

                            case DevType.Generator:
                                break;

                            case DevType.Translator:
                                break;

                            case DevType.GeneratorBranch:
                                lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "GENERATOR2", attributs, 100, 100, 1, 0);
                                cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                                break;

                            case DevType.SanTong:
                                break;

                            case DevType.XDev:
                                break;
                        }

                        attributs.Clear();
                        if (!attributs.ContainsKey("QGYG"))//气管液管
                        {
                            // QGYG for a water pipe is the diameter string as stored, not a
                            // gas/liquid pair.
                            attributs.Add("QGYG", string.Format("{0}", generator.m_WaterPipe.m_strDiameter));
                        }
                        if (!attributs.ContainsKey("GCWTS"))//管长、弯头数
                        {
                            attributs.Add("GCWTS", string.Format("{0}{1}({2})", generator.m_WaterPipe.m_douLength.GetValue(lgthunit, 1), UnitsSymbol.LengthSymbol, generator.m_WaterPipe.m_iElbows));
                        }
                        // The water pipe label sits 50 right of the generator, and the next device
                        // 100 right.
                        p.X += 50;
                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "MARKETL2", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        p.X += 50;
                        DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, generator.m_WaterPipe.m_NextDev, p);
                        break;

                    case DevType.Translator:
                        // A translator draws two legs. The tank leg goes right on the same row,
                        // and the indoor leg is placed below the tank leg's subtree.
                        P_Translator translator = baseConnDev as P_Translator;

                        attributs.Clear();
                        if (!attributs.ContainsKey("NAME"))
                        {
                            attributs.Add("NAME", string.IsNullOrWhiteSpace(translator.m_Translator.m_UnitModelCustomer) ? "" : string.Format("{0}:{1}", translator.m_DevName, translator.m_Translator.m_UnitModelCustomer));
                        }
                        if (!attributs.ContainsKey("FAILTOODU"))
                        {
                            string failtoODUStr = string.Format("{0}:{1:0.0}{2}", "H", translator.m_Translator.m_FallToODU.GetValue(UnitsSetting.LengthUnit, 2), UnitsSymbol.LengthSymbol);
                            attributs.Add("FAILTOODU", failtoODUStr);
                        }

                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "TRANSLATOR", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        //绘制到水箱
                        p.X += 100;
                        // The tank leg is labelled 100 right of the translator with m_ToWaterTank
                        // data, and its device is drawn 150 right.
                        attributs.Clear();
                        if (!attributs.ContainsKey("QGYG"))//气管液管
                        {
                            attributs.Add("QGYG", string.Format("{0}/{1}", translator.m_ToWaterTank.m_douGaseLow.GetValue(pipedimunit), translator.m_ToWaterTank.m_douLiquid.GetValue(pipedimunit)));
                        }
                        if (!attributs.ContainsKey("GCWTS"))//管长、弯头数
                        {
                            attributs.Add("GCWTS", string.Format("{0}{1}({2})", translator.m_ToWaterTank.m_douLength.GetValue(lgthunit, 1), UnitsSymbol.LengthSymbol, translator.m_ToWaterTank.m_iElbows));
                        }

                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "MARKETL2", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        p.X += 50;
                        DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, translator.m_ToWaterTank.m_NextDev, p);

                        //还原绘制出水
                        p.X = startPoint.X;
                        p.Y = startPoint.Y;
                        // The indoor leg drops by the tank subtree's height. For a single water
                        // tank this is 100, so MARKETL5 and the indoor devices sit 100 lower,
                        // starting at start X + 50.
                        p.Y -= CalculatePipingHeight_HeatWater(translator.m_ToWaterTank.m_NextDev);

                        p.X += 50;

                        attributs.Clear();
                        if (!attributs.ContainsKey("QGYG"))//气管液管
                        {
                            attributs.Add("QGYG", string.Format("{0}/{1}", translator.m_ToIndoor.m_douGaseLow.GetValue(pipedimunit), translator.m_ToIndoor.m_douLiquid.GetValue(pipedimunit)));
                        }
                        if (!attributs.ContainsKey("GCWTS"))//管长、弯头数
                        {
                            attributs.Add("GCWTS", string.Format("{0}{1}({2})", translator.m_ToIndoor.m_douLength.GetValue(lgthunit, 1), UnitsSymbol.LengthSymbol, translator.m_ToIndoor.m_iElbows));
                        }

                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "MARKETL5", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        p.X += 50;
                        DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, translator.m_ToIndoor.m_NextDev, p);
                        break;

                    case DevType.GeneratorBranch:
                        // A generator branch draws the m_ToGenerator2 leg on the current row and
                        // the m_ToGenerator1 leg 200 higher. The BRANCHY1 symbol itself carries
                        // the m_ToGenerator1 pipe data.
                        BranchGenerator brannwater = baseConnDev as BranchGenerator;

                        attributs.Clear();
                        if (!attributs.ContainsKey("NAME"))
                        {
                            attributs.Add("NAME", string.IsNullOrWhiteSpace(brannwater.m_strModelCustomer) ? "" : string.Format("{0}:{1}", brannwater.m_DevName, brannwater.m_strModelCustomer));
                        }
                        if (!attributs.ContainsKey("QGYG"))//气管液管
                        {
                            attributs.Add("QGYG", string.Format("{0}/{1}", brannwater.m_ToGenerator1.m_douGaseLow.GetValue(pipedimunit), brannwater.m_ToGenerator1.m_douLiquid.GetValue(pipedimunit)));
                        }
                        if (!attributs.ContainsKey("GCWTS"))//管长、弯头数
                        {
                            attributs.Add("GCWTS", string.Format("{0}{1}({2})", brannwater.m_ToGenerator1.m_douLength.GetValue(lgthunit, 1), UnitsSymbol.LengthSymbol, brannwater.m_ToGenerator1.m_iElbows));
                        }
                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "BRANCHY1", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        //绘制支管1(经过热水器)
                        p.X += 100;

                        // The m_ToGenerator2 device is drawn 100 right of the branch. Its pipe
                        // label is then placed between the two, at 50 right.
                        DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, brannwater.m_ToGenerator2.m_NextDev, p);

                        //绘制热水器同分支管连接线
                        attributs.Clear();
                        if (!attributs.ContainsKey("QGYG"))//气管液管
                        {
                            attributs.Add("QGYG", string.Format("{0}/{1}", brannwater.m_ToGenerator2.m_douGaseLow.GetValue(pipedimunit), brannwater.m_ToGenerator2.m_douLiquid.GetValue(pipedimunit)));
                        }
                        if (!attributs.ContainsKey("GCWTS"))//管长、弯头数
                        {
                            attributs.Add("GCWTS", string.Format("{0}{1}({2})", brannwater.m_ToGenerator2.m_douLength.GetValue(lgthunit, 1), UnitsSymbol.LengthSymbol, brannwater.m_ToGenerator2.m_iElbows));
                        }

                        lockEn = cad.InsertBlock(Layer.Data, (double)p.X - 50, p.Y, "MARKETL2", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        //绘制连线(热水器和分支管)
                        string attrKey = string.Format("{0}[1]Line", brannwater.m_GuidSelf, "1");
                        if (!PipingLineDic.Keys.Contains(attrKey))
                        {
                            PipingLineDic.Add(attrKey, new List<Point>());
                        }

                        // The joining line runs from (X + 25, Y) up to (X + 25, Y + 175), then
                        // right to (X + 100, Y + 175), measured from the branch start. It ends
                        // where the upper leg is drawn.
                        PipingLineDic[attrKey].Add(new Point() { X = p.X - 75, Y = p.Y });
                        // Y is raised 200 before the points are added and is not restored. The
                        // m_ToGenerator1 device is therefore drawn at (branch X + 100, branch Y +
                        // 200).
                        p.Y += 200;
                        PipingLineDic[attrKey].Add(new Point() { X = p.X - 75, Y = p.Y - 25 });
                        PipingLineDic[attrKey].Add(new Point() { X = p.X, Y = p.Y - 25 });

                        //绘制支管2
                        DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, brannwater.m_ToGenerator1.m_NextDev, p);
                        break;

                    case DevType.SanTong:
                        // A three-way joint draws its first water pipe to the right on the same
                        // row and its second pipe below the first pipe's subtree.
                        SanTong santon = baseConnDev as SanTong;
                        attributs.Clear();
                        if (!attributs.ContainsKey("NAME"))
                        {
                            attributs.Add("NAME", "");
                        }

                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "SANTON", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        //绘制第一支管段线
                        attributs.Clear();
                        if (!attributs.ContainsKey("QGYG"))//气管液管
                        {
                            attributs.Add("QGYG", string.Format("{0}", santon.m_WaterPipe1.m_strDiameter));
                        }
                        if (!attributs.ContainsKey("GCWTS"))//管长、弯头数
                        {
                            attributs.Add("GCWTS", string.Format("{0}{1}({2})", santon.m_WaterPipe1.m_douLength.GetValue(lgthunit, 1), UnitsSymbol.LengthSymbol, santon.m_WaterPipe1.m_iElbows));
                        }

                        // The first pipe is labelled 50 right of the joint, and its device is
                        // drawn 100 right.
                        p.X += 50;
                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "MARKETL2", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                        p.X += 50;

                        //绘制下一个支管段
                        DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, santon.m_WaterPipe1.m_NextDev, p);

                        //绘制支管段分歧连接线

                        int pHeight = CalculatePipingHeight_HeatWater(santon.m_WaterPipe1.m_NextDev);
                        //起始点
                        p.X = startPoint.X + 25;
                        // The connector hangs 25 right of the joint, starting 50 below it.
                        p.Y = startPoint.Y - 50;

                        // The connector length is the first subtree's height minus 50. A water
                        // tank (100) gives a line from Y - 50 to Y - 100, and the second pipe's
                        // label lands at (joint X, Y - 100).
                        pHeight -= 50;
                        string attrKey2 = string.Format("{0}[1]SantongSecondBranchLine", santon.m_GuidSelf, 1);

                        if (!PipingLineDic.Keys.Contains(attrKey2))
                        {
                            PipingLineDic.Add(attrKey2, new List<Point>());
                        }
                        PipingLineDic[attrKey2].Add(new Point() { X = p.X, Y = p.Y });
                        p.Y -= pHeight;
                        PipingLineDic[attrKey2].Add(new Point() { X = p.X, Y = p.Y });

                        //绘制第二分管段
                        attributs.Clear();

                        if (!attributs.ContainsKey("QGYG"))//气管液管
                        {
                            attributs.Add("QGYG", string.Format("{0}", santon.m_WaterPipe2.m_strDiameter));
                        }
                        if (!attributs.ContainsKey("GCWTS"))//管长、弯头数
                        {
                            attributs.Add("GCWTS", string.Format("{0}{1}({2})", santon.m_WaterPipe2.m_douLength.GetValue(lgthunit, 1), UnitsSymbol.LengthSymbol, santon.m_WaterPipe2.m_iElbows));
                        }

                        // The second pipe's label sits at the joint's X, and its device is drawn
                        // 50 to the right.
                        p.X -= 25;
                        lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "MARKETL1", attributs, 100, 100, 1, 0);
                        cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                        p.X += 50;
                        DrawPipingXIndoor_HeatWater_RecursiveFunction(pipingWaterSys, santon.m_WaterPipe2.m_NextDev, p);

                        break;

                    case DevType.XDev:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 计算管的高度
        /// </summary>
        /// <param name="baseConnDev"></param>
        /// <returns></returns>
        private int CalculatePipingHeight_HeatWater(BaseConnDev baseConnDev)
        {
            try
            {
                // The height of a subtree decides how far below it the sibling leg of a Y branch,
                // three-way joint or translator is drawn. Device types not handled below
                // contribute 0.
                int iheight = 0;

                switch (baseConnDev.m_DevType)
                {
                    case DevType.IDU:
                        // An indoor unit counts as 50.
                        iheight += 50;
                        break;

                    case DevType.ODU:
                        break;

                    case DevType.BranchY:
                        BranchY branchY = baseConnDev as BranchY;
                        // A Y branch counts as the sum of its two subtrees. With two indoor units
                        // below it, that is 50 + 50 = 100. BranchA is not listed and counts as 0.
                        iheight += CalculatePipingHeight_HeatWater(branchY.m_Pipe1.m_NextDev);
                        iheight += CalculatePipingHeight_HeatWater(branchY.m_Pipe2.m_NextDev);
                        break;

                    case DevType.BranchT4:
                        break;

                    case DevType.BranchT8:
                        break;

                    case DevType.BranchYCombined:
                        break;

                    case DevType.ModeCvert1:
                        break;

                    case DevType.ModeCvert2:
                        break;

                    case DevType.ModeCvert4:
                        break;

                    case DevType.ModeCvert8:
                        break;

                    case DevType.WaterTank:
                        // Water tanks and heating rooms each count as 100.
                        iheight += 100;
                        break;

                    case DevType.HeatingRoom:
                        iheight += 100;
                        break;

                    case DevType.Generator:
                        P_Generator pGenerator = baseConnDev as P_Generator;
                        int mpheight = CalculatePipingHeight_HeatWater(pGenerator.m_WaterPipe.m_NextDev);
                        // A generator counts at least 100. With one indoor unit after it, the
                        // subtree is 50, so the result is 100. With a subtree of 150, the result
                        // is 150.
                        iheight += mpheight <= 100 ? 100 : mpheight;
                        break;

                    case DevType.Translator:
                        P_Translator TranslatorParent = baseConnDev as P_Translator;
                        // A translator stacks its two legs, so its height is the sum of both
                        // subtrees.
                        iheight += CalculatePipingHeight_HeatWater(TranslatorParent.m_ToWaterTank.m_NextDev);
                        iheight += CalculatePipingHeight_HeatWater(TranslatorParent.m_ToIndoor.m_NextDev);
                        break;

                    case DevType.GeneratorBranch:
                        break;

                    case DevType.SanTong:
                        SanTong santon = baseConnDev as SanTong;
                        int santonheight = 0;
                        santonheight += CalculatePipingHeight_HeatWater(santon.m_WaterPipe1.m_NextDev);
                        santonheight += CalculatePipingHeight_HeatWater(santon.m_WaterPipe2.m_NextDev);
                        // A three-way joint counts at least 50. A water tank plus a heating room
                        // gives 100 + 100 = 200.
                        iheight += (santonheight <= 50 ? 50 : santonheight);
                        iheight = iheight;
                        break;

                    case DevType.XDev:
                        break;
                }

                return iheight;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Draw Piping

        #region Draw Wiring

        /// <summary>
        /// 绘制热水器控制组合器
        /// </summary>
        /// <param name="iduItem"></param>
        /// <param name="iduPoint"></param>
        private void WringDrawGeneratorController(W_Generator iduItem, Point iduPoint)
        {
            try
            {
                object lockEn = null;

                //控制器连线

                Point drawcurentPoint;
                drawcurentPoint = new Point();
                // The generator's controller uses the same slot as an indoor unit's first
                // controller: 350 right of the row origin and 50 lower.
                drawcurentPoint.X = iduPoint.X + 250 + 100;
                drawcurentPoint.Y = iduPoint.Y - 50;

                Dictionary<string, string> newblockidu1ControllerAttrs = new Dictionary<string, string>();
                if (!newblockidu1ControllerAttrs.ContainsKey("XS"))
                {
                    newblockidu1ControllerAttrs.Add("XS", "");
                }
                if (!newblockidu1ControllerAttrs.ContainsKey("XJ"))
                {
                    newblockidu1ControllerAttrs.Add("XJ", "");
                }
                // NAME is a fixed model text for generator controllers. XS and XJ are left empty,
                // and the block is the same WR used by an indoor unit's first controller.
                newblockidu1ControllerAttrs.Add("NAME", "XK57");
                lockEn = cad.InsertBlock(Layer.Data, drawcurentPoint.X, drawcurentPoint.Y, "WR", newblockidu1ControllerAttrs, 100, 100, 1, 0);
                cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                drawcurentPoint.X += 50;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Draw Wiring


        #region 预留

        /// <summary>
        /// 绘制传感器
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="currentSys"></param>
        /// <param name="cad"></param>
        public void DrawHeatWaterDevice(int x, int y, ProjectSystem currentSys, BaseAutoCadHelper cad)
        {

        }

        #endregion


        #region Draw Device

        /// <summary>
        /// 绘制模块机设备连接图
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="currentSys"></param>
        /// <param name="_cad"></param>
        public void DrawGeneratorDevice(int x, int y, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            try
            {
                // The device view sets cad itself but does not touch the line dictionaries,
                // because it inserts blocks only.
                cad = _cad;
                HeatWater_GeneratorPipingSys pipingPumpSys = currentSys.m_PipingSys as HeatWater_GeneratorPipingSys;
                Point startPoint = new Point() { X = 0, Y = 0 };
                startPoint.X += x;
                startPoint.Y += y;
                // The device view starts 1000 right of and 1000 above the requested origin. The
                // indoor frame is placed 30000 further right, clear of the outdoor frame.
                startPoint.X += 1000;
                startPoint.Y += 1000;
                DrawDeviceXOutdoor_Generator(pipingPumpSys, startPoint);
                DrawDeviceAccessories_Generator(pipingPumpSys, startPoint);
                startPoint.X += 30000;
                DrawDeviceXIndoor_Generator(pipingPumpSys, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Forwards to the outdoor device layout, passing the device upstream of the main pipe as
        /// the starting device.
        /// </summary>
        private void DrawDeviceXOutdoor_Generator(HeatWater_GeneratorPipingSys pipingSys, Point startPoint)
        {
            try
            {
                DrawDeviceXOutdoor_Generator_RecursiveFunction(pipingSys, pipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Draws the outdoor frame and then every basic unit of the outdoor system side by side
        /// above it. The blocks here use scale 1, unlike the 100 used in the wiring and piping
        /// views. The device argument is passed in but not read. Units are taken from
        /// m_SysODU.m_obBasicUnits, not from the piping tree.
        /// </summary>
        private void DrawDeviceXOutdoor_Generator_RecursiveFunction(HeatWater_GeneratorPipingSys pipingSys, BaseConnDev device, Point startPoint)
        {
            try
            {
                object lockEn = null;

                Point p = new Point() { X = startPoint.X, Y = startPoint.Y };

                Dictionary<string, string> attributes = new Dictionary<string, string>();

                attributes.Clear();
                if (!attributes.ContainsKey("SYSTEMNAME"))
                {
                    // The frame title is the system name followed by a space and a localized text.
                    // A blank system name gives the localized text alone.
                    attributes.Add("SYSTEMNAME", string.IsNullOrWhiteSpace(pipingSys.GetSystemName()) ? LanguageHelper.GetControlLanguage("W12114") : pipingSys.GetSystemName() + " " + LanguageHelper.GetControlLanguage("W12114"));
                }
                lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "SYSTEMFRAME", attributes, 1, 1, 1, 0);
                cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                // Units start 4000 left of and 14000 above the frame origin. Each one first moves
                // 6000 right, so for a frame at X = 1000 the units land at 3000, 9000, 15000 and
                // so on.
                p.X -= 4000;
                p.Y += 14000;

                foreach (BasicUnit oduitem in pipingSys.m_OutdoorPipingSys.m_SysODU.m_obBasicUnits)
                {
                    p.X += 6000;

                    attributes.Clear();
                    if (!attributes.ContainsKey("MODEL"))
                    {
                        attributes.Add("MODEL", string.IsNullOrWhiteSpace(oduitem.m_strModelCustomer) ? "" : oduitem.m_strModelCustomer);
                    }

                    // Each unit is drawn with its own m_BlockName, so the block shape depends on
                    // the unit data, not on a fixed name.
                    lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, oduitem.m_BlockName, attributes, 1, 1, 1, 0);
                    cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Forwards to the indoor device layout, passing the device downstream of the main pipe.
        /// The layout itself reads the indoor system's unit list.
        /// </summary>
        private void DrawDeviceXIndoor_Generator(HeatWater_GeneratorPipingSys pipingSys, Point startPoint)
        {
            try
            {
                DrawDeviceXIndoor_Generator_RecursiveFunction(pipingSys, pipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Draws the indoor frame and lays out the indoor units in rows of ten above it. Block
        /// names come from each unit's info, and scale 1 is used as in the outdoor layout.
        /// </summary>
        private void DrawDeviceXIndoor_Generator_RecursiveFunction(HeatWater_GeneratorPipingSys pipingSys, BaseConnDev baseConnDev, Point startPoint)
        {
            try
            {
                object lockEn = null;

                Point p = new Point() { X = startPoint.X, Y = startPoint.Y };

                Dictionary<string, string> attributes = new Dictionary<string, string>();

                attributes.Clear();
                if (!attributes.ContainsKey("SYSTEMNAME"))
                {
                    // Same title rule as the outdoor frame, with a different localized text
                    // appended.
                    attributes.Add("SYSTEMNAME", string.IsNullOrWhiteSpace(pipingSys.GetSystemName()) ? LanguageHelper.GetControlLanguage("W40001") : pipingSys.GetSystemName() + " " + LanguageHelper.GetControlLanguage("W40001"));
                }
                lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, "SYSTEMFRAME", attributes, 1, 1, 1, 0);
                cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                // Units start 1600 left of and 15000 above the frame origin.
                p.X -= 1600;

                p.Y += 15000;

                int indoorcunt = 0;
                foreach (SystemIDU iduitem in pipingSys.m_IndoorPipingSys.m_SysIDU)
                {
                    // Each unit first moves 2400 right. For a frame at X = 31000, the first unit
                    // lands at 31800 and the tenth at 31000 - 1600 + 24000 = 53400.
                    p.X += 2400;

                    attributes.Clear();
                    if (!attributes.ContainsKey("NAME"))
                    {
                        attributes.Add("NAME", string.IsNullOrWhiteSpace(iduitem.m_IDUName) ? "" : iduitem.m_IDUName);
                    }
                    if (!attributes.ContainsKey("MODEL"))
                    {
                        attributes.Add("MODEL", string.IsNullOrWhiteSpace(iduitem.m_IDUInfo.m_strModelCustomer) ? "" : iduitem.m_IDUInfo.m_strModelCustomer);
                    }

                    lockEn = cad.InsertBlock(Layer.Data, p.X, p.Y, iduitem.m_IDUInfo.m_BlockName, attributes, 1, 1, 1, 0);
                    cad.SetEntityColor(lockEn, (int)AutoCAD_Color.Black);

                    indoorcunt++;

                    // After every tenth unit, X moves back by 24000 (ten steps) and Y drops by
                    // 2000. The eleventh unit therefore returns to the first column, one row
                    // lower.
                    if (indoorcunt % 10 == 0)
                    {
                        p.X -= 24000;
                        p.Y -= 2000;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制Device附件
        /// </summary>
        /// <param name="pipingPumpSys"></param>
        /// <param name="startPoint"></param>
        public void DrawDeviceAccessories_Generator(HeatWater_GeneratorPipingSys pipingPumpSys, Point startPoint)
        {
            try
            {
                DrawDeviceAccessories_Generator_RecursiveFunction(pipingPumpSys, pipingPumpSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void DrawDeviceAccessories_Generator_RecursiveFunction(HeatWater_GeneratorPipingSys pipingPumpSys, BaseConnDev baseConnDev, Point startPoint)
        {
            try
            {
                object lockEn = null;

                Point p = new Point() { X = startPoint.X, Y = startPoint.Y };

                Dictionary<string, string> attributes = new Dictionary<string, string>();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Draw Device
    }
}
