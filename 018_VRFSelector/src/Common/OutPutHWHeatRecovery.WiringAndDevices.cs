/*
 * Draws a heat-recovery system into a CAD drawing through the shared cad helper, in two layouts.
 * The wiring layout stacks the outdoor units in a column. For each mode-converter branch it routes
 * a polyline to a column of indoor or generator units, and each unit gets a row of controller
 * blocks beside it. Every polyline is stored as a point list in WringLineDic under a Guid-based
 * key, while blocks are inserted at once and coloured red. The device layout starts at
 * DrawHeatRecoveryDevice, which must run first because it assigns cad; it draws an outdoor frame
 * with its basic units, an accessories pass at the same point, and an indoor frame 30000 units to
 * the right holding a ten-per-row grid of indoor units. DrawHeatRecIdu passes the bottom of each
 * column into the next branch through a ref Point, so later branches detour below earlier ones.
 */
using BaseCAD;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFCommon;
using VRFCommon.Units;
using VRFModel.BMS;
using VRFModel.Enum;
using VRFModel.OutdoorUnit;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingSys;
using VRFProject.Wring;
using VRFProject.Wring.WringDevice;
using VRFSelector.Common;
using Point = System.Drawing.Point;

namespace VRFSelector.Common
{
    public partial class OutPutHWHeatRecovery
    {
        /// <summary>
        /// 绘制接线图室外机
        /// </summary>
        /// <param name="WringSys"></param>
        /// <param name="oduPoint"></param>
        private void DrawWringODU(BaseWringSys WringSys, Point oduPoint)
        {
            // blkId keeps only the handle of the latest insert so it can be coloured. oduPoint is
            // a System.Drawing.Point, a struct, so moving it down for each unit changes only this
            // method's copy, never the caller's.
            object blkId = null;
            Point linePoint = new Point();
            for (int i = 0; i < WringSys.m_ODU.Count; i++)
            {
                W_ODU oduItem = WringSys.m_ODU[i];
                // The fresh Guid keeps each key unique across calls and draws, so the Add below
                // cannot collide; the index only makes keys easier to read.
                string lineKey = string.Format("{0}{1}oduLine", Guid.NewGuid(), i);
                // Each further outdoor unit sits 200 units below the previous one; a start Y of
                // 5000 gives units at 5000, 4800, 4600 and so on.
                if (i > 0)
                {
                    oduPoint.Y -= 200;
                }
                // Only the first unit records the fixed "OduToNextPoint" key: a single point 100
                // right of and 62 below that unit, e.g. (1100, 4938) for a unit at (1000, 5000).
                // Because this key is fixed, Dictionary.Add throws ArgumentException if
                // WringLineDic still holds it from an earlier call. With an empty m_ODU list
                // nothing is drawn and no key is added.
                if (i == 0)
                {
                    linePoint.X = oduPoint.X + 100;
                    linePoint.Y = oduPoint.Y - 50 - 12;
                    WringLineDic.Add("OduToNextPoint", new List<Point>() { new Point() { X = linePoint.X, Y = linePoint.Y } });
                }
                // Every unit except the last gets a four-point connector that bows 12 units right.
                // For a unit at (1000, 5000) the points are (1100, 4937), (1112, 4925), (1112,
                // 4749), (1100, 4737). The next unit, 200 lower at 4800, starts its own line at
                // 4737, so the pieces join. The int cast truncates toward zero, so 4937.5 becomes
                // 4937 but -162.5 becomes -162.
                if (i < WringSys.m_ODU.Count - 1)
                {
                    WringLineDic.Add(lineKey, new List<Point>());
                    linePoint.X = oduPoint.X + 100;
                    linePoint.Y = (int)(oduPoint.Y - 50 - 12.5);
                    WringLineDic[lineKey].Add(linePoint);
                    linePoint.Y -= 12;
                    linePoint.X += 12;
                    WringLineDic[lineKey].Add(linePoint);
                    linePoint.Y -= 176;
                    WringLineDic[lineKey].Add(linePoint);
                    linePoint.Y -= 12;
                    linePoint.X -= 12;
                    WringLineDic[lineKey].Add(linePoint);
                }

                // A new attribute dictionary is built per unit, with keys matching the ODU block's
                // attribute tags. Null or whitespace values become "", so the block shows an empty
                // field instead of failing on null.
                Dictionary<string, string> dicPropValue = new Dictionary<string, string>();
                if (!dicPropValue.ContainsKey("MODEL"))
                {
                    dicPropValue.Add("MODEL", string.IsNullOrWhiteSpace(oduItem.m_ODU.m_strModelCustomer) ? "" : oduItem.m_ODU.m_strModelCustomer);
                }
                if (!dicPropValue.ContainsKey("MASTER"))
                {
                    // MASTER takes one of the two fixed labels according to m_IsMaster.
                    dicPropValue.Add("MASTER", oduItem.m_IsMaster ? "主机" : "从机");
                }
                if (!dicPropValue.ContainsKey("D"))
                {
                    dicPropValue.Add("D", string.IsNullOrWhiteSpace(oduItem.m_D1D2) ? "" : oduItem.m_D1D2);
                }
                if (!dicPropValue.ContainsKey("G"))
                {
                    dicPropValue.Add("G", string.IsNullOrWhiteSpace(oduItem.m_G1G2) ? "" : oduItem.m_G1G2);
                }
                if (!dicPropValue.ContainsKey("XJ"))
                {
                    // XJ is formatted as breaker rating, "A", a comma, then wire diameter and its
                    // unit symbol. GetBreaker is keyed by m_strModel, while the MODEL attribute
                    // shows m_strModelCustomer.
                    string wringDia = oduItem.m_ODU.m_DevElectric.GetWringDia();
                    string breaker = oduItem.m_ODU.m_DevElectric.GetBreaker(oduItem.m_ODU.m_strModel);
                    string breakerInfo = string.Format("{0}{1},{2}{3}", breaker, "A", wringDia, UnitsSymbol.WringDiaSymbol);
                    dicPropValue.Add("XJ", breakerInfo);
                }
                if (!dicPropValue.ContainsKey("LN"))
                {
                    dicPropValue.Add("LN", string.IsNullOrWhiteSpace(oduItem.m_PowerTerminal) ? "" : oduItem.m_PowerTerminal);
                }
                if (!dicPropValue.ContainsKey("POWERINFO"))
                {
                    dicPropValue.Add("POWERINFO", oduItem.m_ODU.m_ElectricSource.ToString());
                }

                // Every wiring-diagram block here is inserted with the arguments 100, 100, 1, 0,
                // while the device layout further down uses 1, 1, 1, 0.
                blkId = cad.InsertBlock(Layer.设备层, oduPoint.X, oduPoint.Y, "ODU", dicPropValue, 100, 100, 1, 0);
                cad.SetEntityColor(blkId, CADColorIndex.RED);
            }
        }

        /// <summary>
        /// 绘制模式转换器各支路的室内机
        /// </summary>
        /// <param name="modeCvertPoint"></param>
        /// <param name="currentModeCvert"></param>
        /// <param name="preIduPointOffset"></param>
        private void DrawHeatRecIdu(Point modeCvertPoint, W_ModeCvert currentModeCvert, ref Point preIduPointOffset)
        {
            // linePoint is reused across branches, and each branch resets it to its own exit point
            // before adding points. turnPoint starts at the -100000 sentinel, meaning no vertical
            // run has been placed yet; both detour branches test for it.
            Point linePoint = new Point() { X = 0, Y = 0 };
            if (currentModeCvert.m_Branch.Count > 0)
            {
                Point iduPoint = new Point() { X = 0, Y = 0 };
                Point turnPoint = new Point() { X = -100000, Y = -100000 };
                for (int i = 0; i < currentModeCvert.m_Branch.Count; i++)
                {
                    // A branch exit is the converter position plus a fixed offset from
                    // GetModeCvertBranchOffsetPoint, so every exit lies 150 right of the converter
                    // at a type-dependent height.
                    Point branchPoint = GetModeCvertBranchOffsetPoint(currentModeCvert.m_ModeCvert.m_DevType, i);
                    branchPoint.X += modeCvertPoint.X;
                    branchPoint.Y += modeCvertPoint.Y;
                    W_ModeCvertBranch branch = currentModeCvert.m_Branch[i];
                    string lineKey = string.Format("{0}[{1}]Line", Guid.NewGuid(), i);

                    // A branch with indoor units gets one of three routes. The first branch always
                    // runs 300 straight right. A later branch runs straight right unless its exit
                    // Y is smaller in magnitude than the point returned after the previous column,
                    // in which case it detours below that column.
                    if (branch.m_IDUs.Count > 0)
                    {
                        WringLineDic.Add(lineKey, new List<Point>());
                        linePoint.X = branchPoint.X;
                        linePoint.Y = branchPoint.Y;
                        WringLineDic[lineKey].Add(linePoint);
                        if (i == 0)
                        {
                            // After a straight route turnPoint is recorded 12 left of the column,
                            // where the unit connectors bow, so a later detour can step left of
                            // it.
                            linePoint.X += 300;
                            WringLineDic[lineKey].Add(linePoint);
                            turnPoint.X = linePoint.X - 12;
                            turnPoint.Y = linePoint.Y;
                        }
                        else if (Math.Abs(linePoint.Y) < Math.Abs(preIduPointOffset.Y))
                        {
                            // For a detour with no earlier turn, the route first runs 300 right
                            // like a straight one. Otherwise its vertical run sits 24 left of the
                            // last turn, so nested detours step leftwards instead of overlapping.
                            // The route then drops to 74 below the previous returned point and
                            // runs right to exit X + 300. Example, ModeCvert4 converter at (0,0):
                            // branch 0 exits (150,-12), runs to (450,-12), sets turnPoint
                            // (438,-12) and draws two units at Y 50 and -100, returning Y -250.
                            // Branch 1 exits at (150,-38); since |-38| < |-250| its points are
                            // (150,-38), (414,-38), (414,-324), (450,-324).
                            if (turnPoint.X == -100000 || turnPoint.Y == -100000)
                            {
                                linePoint.X += 300;
                                WringLineDic[lineKey].Add(linePoint);
                                turnPoint.X = linePoint.X - 12;
                                turnPoint.Y = linePoint.Y;
                            }
                            else
                            {
                                linePoint.X = turnPoint.X - 24;
                                WringLineDic[lineKey].Add(linePoint);
                                turnPoint.X = linePoint.X;
                                turnPoint.Y = linePoint.Y;
                            }
                            linePoint.Y = preIduPointOffset.Y - 50 - 24;
                            WringLineDic[lineKey].Add(linePoint);
                            linePoint.X = branchPoint.X + 300;
                            WringLineDic[lineKey].Add(linePoint);
                        }
                        else
                        {
                            linePoint.X += 300;
                            WringLineDic[lineKey].Add(linePoint);
                            turnPoint.X = linePoint.X - 12;
                            turnPoint.Y = linePoint.Y;
                        }
                        // The first unit is placed 62 above the route's end, because each unit's
                        // own line begins 62 below its insertion point. In the example above
                        // branch 1's units start at Y -262. The returned point, 150 below the last
                        // unit, feeds both the next branch's test and the caller through the ref
                        // parameter.
                        iduPoint.X = linePoint.X;
                        iduPoint.Y = linePoint.Y + 50 + 12;
                        preIduPointOffset = WringDrawIduHeatRec(branch.m_IDUs, iduPoint);
                    }

                    if (branch.m_Generators.Count > 0)
                    {
                        // Generator columns use the same three routes and share turnPoint and
                        // preIduPointOffset with indoor columns, so both kinds stack in one
                        // sequence.
                        WringLineDic.Add(lineKey, new List<Point>());
                        linePoint.X = branchPoint.X;
                        linePoint.Y = branchPoint.Y;
                        WringLineDic[lineKey].Add(linePoint);
                        if (i == 0)
                        {
                            linePoint.X += 300;
                            WringLineDic[lineKey].Add(linePoint);
                            turnPoint.X = linePoint.X - 12;
                            turnPoint.Y = linePoint.Y;
                        }
                        else if (Math.Abs(linePoint.Y) < Math.Abs(preIduPointOffset.Y))
                        {
                            if (turnPoint.X == -100000 || turnPoint.Y == -100000)
                            {
                                linePoint.X += 300;
                                WringLineDic[lineKey].Add(linePoint);
                                turnPoint.X = linePoint.X - 12;
                                turnPoint.Y = linePoint.Y;
                            }
                            else
                            {
                                linePoint.X = turnPoint.X - 24;
                                WringLineDic[lineKey].Add(linePoint);
                                turnPoint.X = linePoint.X;
                                turnPoint.Y = linePoint.Y;
                            }
                            linePoint.Y = preIduPointOffset.Y - 50 - 24;
                            WringLineDic[lineKey].Add(linePoint);
                            linePoint.X = branchPoint.X + 300;
                            WringLineDic[lineKey].Add(linePoint);
                        }
                        else
                        {
                            linePoint.X += 300;
                            WringLineDic[lineKey].Add(linePoint);
                            turnPoint.X = linePoint.X - 12;
                            turnPoint.Y = linePoint.Y;
                        }
                        iduPoint.X = linePoint.X;
                        iduPoint.Y = linePoint.Y + 50 + 12;
                        preIduPointOffset = WringDrawIduHeatRec(branch.m_Generators, iduPoint);
                    }
                }
            }
        }

        /// <summary>
        /// 获取模式转换器支路的偏移点
        /// </summary>
        /// <param name="type"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        private Point GetModeCvertBranchOffsetPoint(DevType type, int i)
        {
            try
            {
                // X is 150 for every branch; only Y depends on index and converter type. Index 0
                // gives -12 for any type. ModeCvert2 uses -12 and -88. ModeCvert4 uses -12, -38,
                // -112 and -138. ModeCvert8 uses -12, -38, -62, -88, -162, -188, -212 and -238.
                // Any pair not listed, such as index 2 on a ModeCvert2 or index 8 on any type,
                // leaves Y at 0, so that branch exits at (150, 0) relative to the converter.
                Point offsetPoint = new Point() { X = 0, Y = 0 };
                offsetPoint.X += 150;
                switch (i)
                {
                    case 0:
                        offsetPoint.Y -= 12;
                        break;
                    case 1:
                        switch (type)
                        {
                            case DevType.ModeCvert2:
                                offsetPoint.Y += -88;
                                break;
                            case DevType.ModeCvert4:
                                offsetPoint.Y += -38;
                                break;
                            case DevType.ModeCvert8:
                                offsetPoint.Y += -38;
                                break;
                        }
                        break;
                    case 2:
                        switch (type)
                        {
                            case DevType.ModeCvert4:
                                offsetPoint.Y += -112;
                                break;
                            case DevType.ModeCvert8:
                                offsetPoint.Y += -62;
                                break;
                        }
                        break;
                    case 3:
                        switch (type)
                        {
                            case DevType.ModeCvert4:
                                offsetPoint.Y += -138;
                                break;
                            case DevType.ModeCvert8:
                                offsetPoint.Y += -88;
                                break;
                        }
                        break;
                    case 4:
                        if (type == DevType.ModeCvert8)
                        {
                            offsetPoint.Y += -162;
                        }
                        break;
                    case 5:
                        if (type == DevType.ModeCvert8)
                        {
                            offsetPoint.Y += -188;
                        }
                        break;
                    case 6:
                        if (type == DevType.ModeCvert8)
                        {
                            offsetPoint.Y += -212;
                        }
                        break;
                    case 7:
                        if (type == DevType.ModeCvert8)
                        {
                            offsetPoint.Y += -238;
                        }
                        break;
                }
                return offsetPoint;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制接线图室内机(热回收)
        /// </summary>
        /// <param name="iduList"></param>
        /// <param name="startPoint"></param>
        /// <returns></returns>
        private Point WringDrawIduHeatRec(ObservableCollection<W_IDU> iduList, Point startPoint)
        {
            try
            {
                object blkId = null;
                // insertPoint starts as a copy of startPoint. For a null or empty list it is
                // returned unchanged, so the next branch then compares against this starting
                // point.
                Point insertPoint = new Point();
                Point linePoint = new Point() { X = 0, Y = 0 };
                insertPoint.X = startPoint.X;
                insertPoint.Y = startPoint.Y;
                if (iduList != null && iduList.Count > 0)
                {
                    for (int i = 0; i < iduList.Count; i++)
                    {
                        W_IDU iduItem = iduList[i];
                        // Consecutive units are joined by a connector that bows 12 left. For a
                        // unit at (450,50) the points are (450,-12), (438,-24), (438,-150),
                        // (450,-162). The next unit, 150 lower at Y -100, begins its own line at
                        // -162, so the two meet.
                        if (i < iduList.Count - 1)
                        {
                            string lineKey = string.Format("{0}[{1}]iduLine", Guid.NewGuid(), i);
                            WringLineDic.Add(lineKey, new List<Point>());
                            linePoint.X = insertPoint.X;
                            linePoint.Y = insertPoint.Y - 50 - 12;
                            WringLineDic[lineKey].Add(linePoint);
                            linePoint.X -= 12;
                            linePoint.Y -= 12;
                            WringLineDic[lineKey].Add(linePoint);
                            linePoint.Y -= 126;
                            WringLineDic[lineKey].Add(linePoint);
                            linePoint.X += 12;
                            linePoint.Y -= 12;
                            WringLineDic[lineKey].Add(linePoint);
                        }

                        // TYPE carries the unit's name and MODEL its customer-facing model. LN is
                        // only null-checked, so a whitespace terminal string is kept as it is,
                        // unlike the other fields.
                        Dictionary<string, string> dicPropValue = new Dictionary<string, string>();
                        if (!dicPropValue.ContainsKey("TYPE"))
                        {
                            dicPropValue.Add("TYPE", string.IsNullOrWhiteSpace(iduItem.m_IDU.m_IDUName) ? "" : iduItem.m_IDU.m_IDUName);
                        }
                        if (!dicPropValue.ContainsKey("MODEL"))
                        {
                            dicPropValue.Add("MODEL", string.IsNullOrWhiteSpace(iduItem.m_IDU.m_IDUInfo.m_strModelCustomer) ? "" : iduItem.m_IDU.m_IDUInfo.m_strModelCustomer);
                        }
                        if (!dicPropValue.ContainsKey("D1D2"))
                        {
                            dicPropValue.Add("D1D2", string.IsNullOrWhiteSpace(iduItem.m_D1D2) ? "" : iduItem.m_D1D2);
                        }
                        if (!dicPropValue.ContainsKey("H1H2"))
                        {
                            dicPropValue.Add("H1H2", string.IsNullOrWhiteSpace(iduItem.m_H1H2) ? "" : iduItem.m_H1H2);
                        }
                        if (!dicPropValue.ContainsKey("LN"))
                        {
                            dicPropValue.Add("LN", iduItem.m_PowerTerminal == null ? "" : iduItem.m_PowerTerminal);
                        }
                        if (!dicPropValue.ContainsKey("POWERINFO"))
                        {
                            string powerInfo = iduItem.m_IDU.m_IDUInfo.m_ElectricSource.ToString();
                            dicPropValue.Add("POWERINFO", string.IsNullOrWhiteSpace(powerInfo) ? "" : powerInfo);
                        }
                        // BREAK is built the same way as the outdoor unit's XJ, with breaker
                        // rating from the internal model and wire diameter with its unit symbol.
                        if (!dicPropValue.ContainsKey("BREAK"))
                        {
                            string wringDia = iduItem.m_IDU.m_IDUInfo.m_DevElectric.GetWringDia();
                            string breaker = iduItem.m_IDU.m_IDUInfo.m_DevElectric.GetBreaker(iduItem.m_IDU.m_IDUInfo.m_strModel);
                            string breakerInfo = string.Format("{0}{1},{2}{3}", breaker, "A", wringDia, UnitsSymbol.WringDiaSymbol);
                            dicPropValue.Add("BREAK", string.IsNullOrWhiteSpace(breakerInfo) ? "" : breakerInfo);
                        }

                        // The "IDU1" block is chosen only when the first controller has a
                        // non-blank model and is of type LC; otherwise "IDU" is used, including
                        // for units with no controllers. The Count check comes first, and &&
                        // short-circuits, so index 0 is never read from an empty collection.
                        if (iduItem.m_IDU.m_obController.Count > 0
                            && !string.IsNullOrWhiteSpace(iduItem.m_IDU.m_obController[0].m_Model)
                            && iduItem.m_IDU.m_obController[0].m_ControllerType == ControllerType.LC)
                        {
                            blkId = cad.InsertBlock(Layer.设备层, insertPoint.X, insertPoint.Y, "IDU1", dicPropValue, 100, 100, 1, 0);
                        }
                        else
                        {
                            blkId = cad.InsertBlock(Layer.设备层, insertPoint.X, insertPoint.Y, "IDU", dicPropValue, 100, 100, 1, 0);
                        }
                        cad.SetEntityColor(blkId, CADColorIndex.RED);
                        // Controllers are drawn after the unit and relative to its insertion
                        // point; the unit then moves 150 down for the next one, which also sets
                        // the returned bottom point.
                        WringDrawHeatRecController(iduItem, insertPoint);
                        insertPoint.Y -= 150;
                    }
                }
                return insertPoint;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制接线图机组(热回收)
        /// </summary>
        /// <param name="iduList"></param>
        /// <param name="startPoint"></param>
        /// <returns></returns>
        private Point WringDrawIduHeatRec(ObservableCollection<W_Generator> iduList, Point startPoint)
        {
            try
            {
                object blkId = null;
                Point insertPoint = new Point();
                Point linePoint = new Point() { X = 0, Y = 0 };
                // The generator overload has the same layout, return value and connector shape as
                // the indoor-unit overload, so DrawHeatRecIdu can treat both kinds of column
                // alike.
                insertPoint.X = startPoint.X;
                insertPoint.Y = startPoint.Y;
                if (iduList != null && iduList.Count > 0)
                {
                    for (int i = 0; i < iduList.Count; i++)
                    {
                        W_Generator generatorItem = iduList[i];
                        if (i < iduList.Count - 1)
                        {
                            string lineKey = string.Format("{0}[{1}]iduLine", Guid.NewGuid(), i);
                            WringLineDic.Add(lineKey, new List<Point>());
                            linePoint.X = insertPoint.X;
                            linePoint.Y = insertPoint.Y - 50 - 12;
                            WringLineDic[lineKey].Add(linePoint);
                            linePoint.X -= 12;
                            linePoint.Y -= 12;
                            WringLineDic[lineKey].Add(linePoint);
                            linePoint.Y -= 126;
                            WringLineDic[lineKey].Add(linePoint);
                            linePoint.X += 12;
                            linePoint.Y -= 12;
                            WringLineDic[lineKey].Add(linePoint);
                        }

                        Dictionary<string, string> dicPropValue = new Dictionary<string, string>();
                        // Names and model come from m_generator. BREAK is always left empty, and
                        // the block is always the plain "IDU" block, because no controller type is
                        // checked.
                        if (!dicPropValue.ContainsKey("TYPE"))
                        {
                            dicPropValue.Add("TYPE", string.IsNullOrWhiteSpace(generatorItem.m_generator.m_strGName) ? "" : generatorItem.m_generator.m_strGName);
                        }
                        if (!dicPropValue.ContainsKey("MODEL"))
                        {
                            dicPropValue.Add("MODEL", string.IsNullOrWhiteSpace(generatorItem.m_generator.m_UnitModelCustomer) ? "" : generatorItem.m_generator.m_UnitModelCustomer);
                        }
                        if (!dicPropValue.ContainsKey("D1D2"))
                        {
                            dicPropValue.Add("D1D2", string.IsNullOrWhiteSpace(generatorItem.m_D1D2) ? "" : generatorItem.m_D1D2);
                        }
                        if (!dicPropValue.ContainsKey("H1H2"))
                        {
                            dicPropValue.Add("H1H2", string.IsNullOrWhiteSpace(generatorItem.m_H1H2) ? "" : generatorItem.m_H1H2);
                        }
                        if (!dicPropValue.ContainsKey("LN"))
                        {
                            dicPropValue.Add("LN", generatorItem.m_PowerTerminal == null ? "" : generatorItem.m_PowerTerminal);
                        }
                        if (!dicPropValue.ContainsKey("POWERINFO"))
                        {
                            string powerInfo = generatorItem.m_generator.m_ElectricSource.ToString();
                            dicPropValue.Add("POWERINFO", string.IsNullOrWhiteSpace(powerInfo) ? "" : powerInfo);
                        }
                        if (!dicPropValue.ContainsKey("BREAK"))
                        {
                            dicPropValue.Add("BREAK", "");
                        }

                        blkId = cad.InsertBlock(Layer.设备层, insertPoint.X, insertPoint.Y, "IDU", dicPropValue, 100, 100, 1, 0);
                        cad.SetEntityColor(blkId, CADColorIndex.RED);
                        // The generator overload of WringDrawHeatRecController is chosen here
                        // because generatorItem is a W_Generator.
                        WringDrawHeatRecController(generatorItem, insertPoint);
                        insertPoint.Y -= 150;
                    }
                }
                return insertPoint;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制WR室内机和控制器(热回收)
        /// </summary>
        /// <param name="iduItem"></param>
        /// <param name="iduPoint"></param>
        private void WringDrawHeatRecController(W_IDU iduItem, Point iduPoint)
        {
            try
            {
                // When the unit has no controllers nothing is drawn. Otherwise they form a row
                // starting 350 right and 50 below the unit and stepping 100 right, e.g. a unit at
                // (450,50) gives controllers at (800,0), (900,0) and so on.
                if (iduItem.m_IDU.m_obController.Count > 0)
                {
                    object blkId = null;
                    Point insertPoint = new Point();
                    insertPoint.X = iduPoint.X + 250 + 100;
                    insertPoint.Y = iduPoint.Y - 50;
                    for (int i = 0; i < iduItem.m_IDU.m_obController.Count; i++)
                    {
                        Controller controller = iduItem.m_IDU.m_obController[i];
                        Dictionary<string, string> dicPropValue = new Dictionary<string, string>();
                        // Only the first controller gets the XS and XJ attributes, both empty;
                        // later ones carry NAME only. Each one uses the "WR2" block for LC type
                        // and "WR" otherwise.
                        if (i == 0)
                        {
                            if (!dicPropValue.ContainsKey("XS"))
                            {
                                dicPropValue.Add("XS", "");
                            }
                            if (!dicPropValue.ContainsKey("XJ"))
                            {
                                dicPropValue.Add("XJ", "");
                            }
                            if (!dicPropValue.ContainsKey("NAME"))
                            {
                                dicPropValue.Add("NAME", string.IsNullOrWhiteSpace(controller.m_ModelCustomer) ? "" : controller.m_ModelCustomer);
                            }

                            if (controller.m_ControllerType == ControllerType.LC)
                            {
                                blkId = cad.InsertBlock(Layer.设备层, insertPoint.X, insertPoint.Y, "WR2", dicPropValue, 100, 100, 1, 0);
                            }
                            else
                            {
                                blkId = cad.InsertBlock(Layer.设备层, insertPoint.X, insertPoint.Y, "WR", dicPropValue, 100, 100, 1, 0);
                            }
                            cad.SetEntityColor(blkId, CADColorIndex.RED);
                        }
                        else
                        {
                            if (!dicPropValue.ContainsKey("NAME"))
                            {
                                dicPropValue.Add("NAME", string.IsNullOrWhiteSpace(controller.m_ModelCustomer) ? "" : controller.m_ModelCustomer);
                            }

                            if (controller.m_ControllerType == ControllerType.LC)
                            {
                                blkId = cad.InsertBlock(Layer.设备层, insertPoint.X, insertPoint.Y, "WR2", dicPropValue, 100, 100, 1, 0);
                            }
                            else
                            {
                                blkId = cad.InsertBlock(Layer.设备层, insertPoint.X, insertPoint.Y, "WR", dicPropValue, 100, 100, 1, 0);
                            }
                            
                            cad.SetEntityColor(blkId, CADColorIndex.RED);
                        }
                        insertPoint.X += 100;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #region 绘制热回收机组内机
        /// <summary>
        /// 绘制WR室内机和控制器(热回收)
        /// </summary>
        /// <param name="iduItem"></param>
        /// <param name="iduPoint"></param>
        private void WringDrawHeatRecController(W_Generator iduItem, Point iduPoint)
        {
            try
            {
                // A generator unit gets exactly one "WR" controller with a fixed NAME literal and
                // empty XS and XJ. It is placed at the same offset as the first indoor-unit
                // controller: 350 right and 50 below.
                object blkId = null;
                Point insertPoint = new Point();
                insertPoint.X = iduPoint.X + 250 + 100;
                insertPoint.Y = iduPoint.Y - 50;


                Dictionary<string, string> dicPropValue = new Dictionary<string, string>();
                if (!dicPropValue.ContainsKey("XS"))
                {
                    dicPropValue.Add("XS", "");
                }
                if (!dicPropValue.ContainsKey("XJ"))
                {
                    dicPropValue.Add("XJ", "");
                }
                dicPropValue.Add("NAME", "XE70-11/H");
                blkId = cad.InsertBlock(Layer.设备层, insertPoint.X, insertPoint.Y, "WR", dicPropValue, 100, 100, 1, 0);
                cad.SetEntityColor(blkId, CADColorIndex.RED);
                insertPoint.X += 50;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion



        #region 绘制热回收机组外机
        /// <summary>
        /// 绘制机组数据(机外设备)
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="currentSys"></param>
        /// <param name="_cad"></param>
        public void DrawHeatRecoveryDevice(int x, int y, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            try
            {
                // cad must be assigned before anything is drawn, since the draw calls here use
                // this field. It replaces the helper for every later call on this object,
                // including the wiring methods.
                cad = _cad;
                // The as-cast yields null for any other piping system type, and the first member
                // access below then throws NullReferenceException.
                HWHeatRecoveryPipingSys pipingSys = currentSys.m_PipingSys as HWHeatRecoveryPipingSys;
                Point curPoint = new Point()
                {
                    X = 0,
                    Y = 0
                };
                curPoint.X += x;
                curPoint.Y += y;

                // The whole device layout is shifted 1000 right and 1000 up from (x, y). Outdoor
                // frame and accessories share that point, and the indoor frame sits 30000 further
                // right. Each callee gets its own copy of curPoint, so none of them can move it
                // for the next.
                curPoint.X += 1000;
                curPoint.Y += 1000;
                this.DrawDeviceXOutdoor_HeatRec(pipingSys, curPoint);
                this.DrawDeviceAccessories_HeatRec(pipingSys, curPoint);

                curPoint.X += 30000;
                this.DrawDeviceXIndoor_HeatRec(pipingSys, curPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 绘制室外机
        /// </summary>
        /// <param name="pipingSys"></param>
        /// <param name="startPoint"></param>
        private void DrawDeviceXOutdoor_HeatRec(HWHeatRecoveryPipingSys pipingSys, Point startPoint)
        {
            try
            {
                // The outdoor pass is handed the main pipe's upstream device together with the
                // start point.
                BaseConnDev baseConnDev = pipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev;
                this.DrawDeviceXOutdoor_HeatRec_RecursiveFunction(pipingSys, baseConnDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制室外机 迭代函数
        /// </summary>
        /// <param name="pipingSys"></param>
        /// <param name="device"></param>
        /// <param name="startPoint"></param>
        private void DrawDeviceXOutdoor_HeatRec_RecursiveFunction(HWHeatRecoveryPipingSys pipingSys, BaseConnDev device, Point startPoint)
        {
            try
            {
                // insertPoint starts as a copy of startPoint, so the frame is placed exactly at
                // the start point and the unit row is laid out relative to it.
                object blkId = null;
                Point insertPoint = new Point()
                {
                    X = startPoint.X,
                    Y = startPoint.Y
                };

                Dictionary<string, string> dicPropValue = new Dictionary<string, string>();
                dicPropValue.Clear();

                #region 系统块
                // SYSTEMNAME is the localized label alone when the system name is blank; otherwise
                // it is the name, a space, then the label.
                if (!dicPropValue.ContainsKey("SYSTEMNAME"))
                {
                    dicPropValue.Add("SYSTEMNAME", string.IsNullOrWhiteSpace(pipingSys.GetSystemName()) ? LanguageHelper.GetControlLanguage("W12114") :
                        pipingSys.GetSystemName() + " " + LanguageHelper.GetControlLanguage("W12114"));
                }

                blkId = cad.InsertBlock(Layer.设备层, insertPoint.X, insertPoint.Y, "SYSTEMFRAME", dicPropValue, 1, 1, 1, 0);
                cad.SetEntityColor(blkId, CADColorIndex.RED);
                #endregion

                // The row of basic units starts 2000 right of and 14000 above the frame point and
                // steps 6000 right. A frame at (1000,1000) puts units at (3000,15000),
                // (9000,15000) and so on. Each block name comes from the unit's own m_BlockName.
                insertPoint.X -= 4000;
                insertPoint.Y += 14000;

                foreach (BasicUnit basicUnit in pipingSys.m_OutdoorPipingSys.m_SysODU.m_obBasicUnits)
                {

                    insertPoint.X += 6000;

                    // The dictionary is cleared per unit, so the frame's SYSTEMNAME or the
                    // previous unit's MODEL never carries into this block.
                    dicPropValue.Clear();

                    if (!dicPropValue.ContainsKey("MODEL"))
                    {
                        dicPropValue.Add("MODEL", string.IsNullOrWhiteSpace(basicUnit.m_strModelCustomer) ? "" : basicUnit.m_strModelCustomer);
                    }

                    blkId = cad.InsertBlock(Layer.设备层, insertPoint.X, insertPoint.Y, basicUnit.m_BlockName, dicPropValue, 1, 1, 1, 0);
                    cad.SetEntityColor(blkId, CADColorIndex.RED);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绘制室内机(迭代调用)
        /// </summary>
        /// <param name="pipingSys"></param>
        /// <param name="startPoint"></param>
        private void DrawDeviceXIndoor_HeatRec(HWHeatRecoveryPipingSys pipingSys, Point startPoint)
        {
            try
            {
                // The indoor pass starts from the device after the main pipe, not from the
                // upstream device used by the outdoor pass.
                BaseConnDev baseConnDev = pipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev;
                this.DrawDeviceXIndoor_HeatRec_RecursiveFunction(pipingSys, baseConnDev, startPoint);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Draws a labelled indoor frame at startPoint, then one block per entry in m_SysIDU, using
        /// each unit's own block name with NAME and MODEL attributes. Units are laid out ten per
        /// row, with rows moving down from the top of the frame.
        /// </summary>
        private void DrawDeviceXIndoor_HeatRec_RecursiveFunction(HWHeatRecoveryPipingSys pipingSys, BaseConnDev baseConnDev, Point startPoint)
        {
            try
            {
                object blkId = null;
                Point insertPoint = new Point()
                {
                    X = startPoint.X,
                    Y = startPoint.Y
                };

                Dictionary<string, string> dicPropValue = new Dictionary<string, string>();
                dicPropValue.Clear();

                #region 系统块
                if (!dicPropValue.ContainsKey("SYSTEMNAME"))
                {
                    // This uses a different language key from the outdoor frame, so the two frames
                    // carry distinct labels after the same system-name prefix.
                    dicPropValue.Add("SYSTEMNAME", string.IsNullOrWhiteSpace(pipingSys.GetSystemName()) ? LanguageHelper.GetControlLanguage("W40001") :
                        pipingSys.GetSystemName() + " " + LanguageHelper.GetControlLanguage("W40001"));
                }

                blkId = cad.InsertBlock(Layer.设备层, insertPoint.X, insertPoint.Y, "SYSTEMFRAME", dicPropValue, 1, 1, 1, 0);
                cad.SetEntityColor(blkId, CADColorIndex.RED);
                #endregion

                // With x = y = 0 in DrawHeatRecoveryDevice the start point is (31000,1000). The
                // first unit lands at (31800,16000) and the tenth at (53400,16000), each 2400
                // apart.
                insertPoint.X -= 1600;
                insertPoint.Y += 15000;

                int xsIndoor = 0;
                foreach (SystemIDU iduItem in pipingSys.m_IndoorPipingSys.m_SysIDU)
                {
                    insertPoint.X += 2400;

                    dicPropValue.Clear();

                    if (!dicPropValue.ContainsKey("NAME"))
                    {
                        dicPropValue.Add("NAME", string.IsNullOrWhiteSpace(iduItem.m_IDUName) ? "" : iduItem.m_IDUName);
                    }

                    if (!dicPropValue.ContainsKey("MODEL"))
                    {
                        dicPropValue.Add("MODEL", string.IsNullOrWhiteSpace(iduItem.m_IDUInfo.m_strModelCustomer) ? "" : iduItem.m_IDUInfo.m_strModelCustomer);
                    }

                    blkId = cad.InsertBlock(Layer.设备层, insertPoint.X, insertPoint.Y, iduItem.m_IDUInfo.m_BlockName, dicPropValue, 1, 1, 1, 0);
                    cad.SetEntityColor(blkId, CADColorIndex.RED);

                    xsIndoor++;
                    // After every tenth unit X moves back 24000, exactly ten steps, and Y drops
                    // 2000. The eleventh unit therefore lands at (31800,14000), under the first.
                    if (xsIndoor % 10 == 0)
                    {
                        insertPoint.X -= 24000;
                        insertPoint.Y -= 2000;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// 绘制配件
        /// </summary>
        /// <param name="pipingPumpSys"></param>
        /// <param name="startPoint"></param>
        public void DrawDeviceAccessories_HeatRec(HWHeatRecoveryPipingSys pipingPumpSys, Point startPoint)
        {
            try
            {
                // Accessories begin from the device after the main pipe and use the same start
                // point as the outdoor frame. Being public, this pass can also be called without
                // going through DrawHeatRecoveryDevice.
                BaseConnDev baseConnDev = pipingPumpSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev;
                DrawDeviceAccessories_HeatRec_RecursiveFunction(pipingPumpSys, baseConnDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion


    }
}
