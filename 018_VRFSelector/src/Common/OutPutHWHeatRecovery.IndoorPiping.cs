/*
 * Renders the indoor side of a heat-recovery piping diagram by walking the device graph
 * depth-first, with one recursive call per device. Each call switches on the device type and fills
 * a dictionary of block attributes such as names, pipe sizes, lengths with elbow counts and
 * capacities. It then inserts named blocks through the shared cad object and recurses into each
 * downstream device at a shifted point. Where a device has a second branch, that branch is offset
 * using CalculatePipingHeight_HeatRec or CalculatePipingWidth_HeatRec applied to the first
 * branch's subtree. Connector lines are not drawn here: their end points are appended to point
 * lists in the shared PipingLineDic.
 */
using System;
using System.Collections.Generic;
using System.Linq;



using System.Windows.Threading;
using System.Data;
using VRFSelectionLogic;
using TalsaNor;
using System.Drawing;
using VRFProject.Piping;
using PipingComponent = VRFProject.Piping.PipingComponent;
using VRFCommon.Units.Enum;
using VRFCommon.Units;


namespace VRFSelector.Common
{
    public partial class OutPutHWHeatRecovery
    {
        #region  出图--水机--热回收
        /// <summary>
        /// Draws baseConnDev at startPoint and then, for devices with outgoing pipes, calls itself
        /// on each downstream device, so a single call on a root device renders its whole subtree.
        /// pipingRecSys is not read here; it is only handed on to the recursive calls and to
        /// ModeCvertPipingHeightCal. Point is a struct, so each recursive call works on its own
        /// copy of drawPoint and cannot move the caller's cursor. Whenever a second branch has to
        /// be laid out, the caller resets drawPoint from startPoint.
        /// </summary>
        private void DrawPipingXIndoor_HeatRec_RecursiveFunction(HWHeatRecoveryPipingSys pipingRecSys, PipingComponent.BaseConnDev baseConnDev, Point startPoint)
        {
            try
            {
                // Holds the entity returned by the most recent InsertBlock. It is only used to
                // pass that entity to SetEntityColor straight after each insert.
                object obj = null;
                //起始点
                Point drawPoint = new Point { X = startPoint.X, Y = startPoint.Y };

                // Attribute values for the block about to be inserted, keyed by the attribute tags
                // the CAD blocks expect. A new dictionary is created on every call, so a recursive
                // call cannot overwrite labels its caller is still collecting. Within one call,
                // each case clears the dictionary before filling it, and some cases clear and
                // refill it between two inserts.
                Dictionary<string, string> collkeyValuepair = new Dictionary<string, string>();

                // Display units are read from UnitsSetting at the start of every call. Pipe sizes
                // use pipeDimUnit, lengths use unitsLength and capacities use unitsCapacity. Each
                // device is therefore labelled with whatever the settings hold at the moment that
                // device is drawn.
                PipeDimensionUnit pipeDimUnit = UnitsSetting.PipeDimensionUnit;
                LengthUnit unitsLength = UnitsSetting.LengthUnit;
                EnergyUnit unitsCapacity = UnitsSetting.CapacityUnit;
                // Dispatches on the device type. ODU, BranchA, GeneratorBranch and XDev break
                // without drawing, and a type that matches no case also draws nothing. For those
                // devices this method neither inserts a block nor recurses further.
                switch (baseConnDev.m_DevType)
                {
                    // An indoor unit is a leaf. It gets a header block with its name and height
                    // and a frame block with its model and capacity figures, and it makes no
                    // recursive call.
                    case VRFProject.Piping.Enum.DevType.IDU:
                        #region IDU
                        //绘制室内机的名称
                        collkeyValuepair.Clear();

                        PipingComponent.Device.P_IDU pIDU = baseConnDev as PipingComponent.Device.P_IDU;
                        if (!collkeyValuepair.ContainsKey("NAME"))
                        {
                            // A blank or whitespace-only name is written as an empty string, so
                            // the NAME attribute is always supplied even when the unit has no
                            // usable name.
                            collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(pIDU.m_IDU.m_IDUName) ? "" : pIDU.m_IDU.m_IDUName);
                        }
                        if (!collkeyValuepair.ContainsKey("FAILTOODU"))
                        {
                            ////得到安装的位置高差 
                            string str_h = string.Format("{0}:{1}{2}", "H", pIDU.m_IDU.m_IDUDgnContext.m_douFailToODU.GetValue(UnitsSetting.LengthUnit, 2), UnitsSymbol.LengthSymbol);
                            // The height is converted with GetValue(UnitsSetting.LengthUnit, 2)
                            // and formatted as H:value followed by the length symbol. For example,
                            // a value of 3.5 with symbol m produces H:3.5m.
                            collkeyValuepair.Add("FAILTOODU", str_h);
                        }
                        //绘制室内机的图框
                        Dictionary<string, string> collkeyValuepair1 = new Dictionary<string, string>();
                        // The frame block gets its own dictionary because its tags (MODEL, ZL, ZR,
                        // XR) differ from the header's NAME and FAILTOODU. The two dictionaries go
                        // to two separate InsertBlock calls.
                        if (!collkeyValuepair1.ContainsKey("MODEL"))
                        {
                            collkeyValuepair1.Add("MODEL", string.IsNullOrWhiteSpace(pIDU.m_IDU.m_IDUInfo.m_strModelCustomer) ? "" : pIDU.m_IDU.m_IDUInfo.m_strModelCustomer);
                        }
                        // The as-cast gives null for any design context that is not a
                        // NormalIDUDgnContext. In that case the three capacity labels below leave
                        // out the bracketed load value.
                        var dgnContext = pIDU.m_IDU.m_IDUDgnContext as VRFSelectionLogic.IndoorDesignContext.NormalIDUDgnContext;
                        if (!collkeyValuepair1.ContainsKey("ZL"))
                        {
                            string str = "";
                            if (dgnContext != null)
                            {
                                // ZL reads rated/actual(cooling load), each value converted by
                                // GetValue(unitsCapacity, 1), for example 5.6/5.2(4.8). Without a
                                // normal design context it shortens to 5.6/5.2.
                                str = string.Format("{0}/{1}({2})", pIDU.m_IDU.m_IDUInfo.m_douCapa_C.GetValue(unitsCapacity, 1)
                                    , pIDU.m_IDU.m_IDUInfo.m_douActual_C.GetValue(unitsCapacity, 1), dgnContext.m_douCoolingLoad.GetValue(unitsCapacity, 1));
                            }
                            else
                            {
                                str = string.Format("{0}/{1}", pIDU.m_IDU.m_IDUInfo.m_douCapa_C.GetValue(unitsCapacity, 1)
                                    , pIDU.m_IDU.m_IDUInfo.m_douActual_C.GetValue(unitsCapacity, 1));
                            }
                            collkeyValuepair1.Add("ZL", str);
                        }
                        if (!collkeyValuepair1.ContainsKey("ZR"))
                        {
                            string str = "";
                            if (dgnContext != null)
                            {
                                // ZR uses the same rated/actual(load) layout with the heating
                                // figures, for example 6.3/6.0(5.5), or 6.3/6.0 without a normal
                                // design context.
                                str = string.Format("{0}/{1}({2})", pIDU.m_IDU.m_IDUInfo.m_douCapa_H.GetValue(unitsCapacity, 1)
                                    , pIDU.m_IDU.m_IDUInfo.m_douActual_H.GetValue(unitsCapacity, 1), dgnContext.m_douHeatingLoad.GetValue(unitsCapacity, 1));
                            }
                            else
                            {
                                str = string.Format("{0}/{1}", pIDU.m_IDU.m_IDUInfo.m_douCapa_H.GetValue(unitsCapacity, 1)
                                    , pIDU.m_IDU.m_IDUInfo.m_douActual_H.GetValue(unitsCapacity, 1));
                            }
                            collkeyValuepair1.Add("ZR", str);
                        }
                        if (!collkeyValuepair1.ContainsKey("XR"))
                        {
                            string str = "";
                            if (dgnContext != null)
                            {
                                // XR has no rated sensible value, so its first slot is the literal
                                // --. The label reads --/4.1(3.9), or --/4.1 when the design
                                // context is not a normal one.
                                str = string.Format("{0}/{1}({2})", "--"
                                    , pIDU.m_IDU.m_IDUInfo.m_douActual_S.GetValue(unitsCapacity, 1), dgnContext.m_douSensibleLoad.GetValue(unitsCapacity, 1));
                            }
                            else
                            {
                                str = string.Format("{0}/{1}", "--"
                                    , pIDU.m_IDU.m_IDUInfo.m_douActual_S.GetValue(unitsCapacity, 1));
                            }
                            collkeyValuepair1.Add("XR", str);
                        }
                        //当内机后面带有 换向阀时 的绘制
                        bool CvertOutDu = false;
                        // First test for the stacked layout: the unit hangs from a combined branch
                        // whose own upstream device is a parallel four- or eight-port converter.
                        // When this holds, CvertOutDu becomes true.
                        if (pIDU.m_UpstreamDev.m_DevType == VRFProject.Piping.Enum.DevType.BranchYCombined)
                        {
                            var CombinedOut = pIDU.m_UpstreamDev as PipingComponent.BranchCombined;
                            var CombinedConvertOut = CombinedOut.m_UpstreamDev as PipingComponent.BaseModeCvert;
                            if (CombinedConvertOut.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Parallel && (CombinedOut.m_UpstreamDev.m_DevType == VRFProject.Piping.Enum.DevType.ModeCvert4 || CombinedOut.m_UpstreamDev.m_DevType == VRFProject.Piping.Enum.DevType.ModeCvert8))
                            {
                                CvertOutDu = true;
                            }
                        }
                        // Second test: the unit hangs directly from a converter. The as-cast
                        // yields null for any upstream that is not a converter, and the null check
                        // below keeps that case out of the stacked layout.
                        var temp = pIDU.m_UpstreamDev as PipingComponent.BaseModeCvert;

                        // Chooses between two layouts. Under a parallel ModeCvert4 or ModeCvert8,
                        // reached directly or through a combined branch, the header and frame are
                        // stacked. Otherwise the unit uses the side-by-side layout. The | operator
                        // evaluates both operands, which gives the same truth value as ||.
                        if ((temp != null && temp.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Parallel && (pIDU.m_UpstreamDev.m_DevType == VRFProject.Piping.Enum.DevType.ModeCvert4 || pIDU.m_UpstreamDev.m_DevType == VRFProject.Piping.Enum.DevType.ModeCvert8)) | CvertOutDu)
                        {
                            //当内机后面带有 换向阀时 的绘制
                            //绘制IDU 的图头部分
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "IDU2", collkeyValuepair);
                            // For a start point of (100, 500), the stacked layout puts IDU2 at
                            // (100, 500) and PARALIST1 at (100, 450).
                            cad.SetEntityColor(obj, 0);
                            //绘制之后，将Y轴上移
                            drawPoint.Y -= 50;
                            //绘制室内机的图框
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "PARALIST1", collkeyValuepair1);
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                        }
                        else
                        {
                            //正常单个内机的绘制
                            //绘制IDU 的图头部分
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "IDU1", collkeyValuepair);
                            // For a start point of (100, 500), the side-by-side layout puts IDU1
                            // at (100, 500) and PARALIST at (150, 500).
                            cad.SetEntityColor(obj, 0);
                            //绘制之后X轴右移50
                            drawPoint.X += 50;
                            //绘制室内机的图框
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "PARALIST", collkeyValuepair1);
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                        }

                        #endregion
                        // The indoor unit case ends without a recursive call, which stops this
                        // path of the walk.
                        break;
                    // Outdoor units insert no block and do not recurse.
                    case VRFProject.Piping.Enum.DevType.ODU:
                        #region BranchHead
                        break;
                        #endregion
                    // A Y branch draws the device on its first pipe (m_Pipe1) on the same row to
                    // the right. The device on its second pipe (m_Pipe2) goes lower, at a Y offset
                    // equal to the value CalculatePipingHeight_HeatRec returns for the m_Pipe1
                    // subtree.
                    case VRFProject.Piping.Enum.DevType.BranchY:
                        #region BranchY
                        //管路线长为 50
                        var BranchY = baseConnDev as PipingComponent.BranchY;
                        collkeyValuepair.Clear();
                        //绘制Branch的名称
                        if (!collkeyValuepair.ContainsKey("NAME"))
                        {
                            // NAME joins the device name and customer model as name:model, for
                            // example Y1:model. If the customer model is blank, the whole label is
                            // empty even when a device name exists.
                            collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(BranchY.m_strModelCustomer) ? "" : $"{BranchY.m_DevName}:{BranchY.m_strModelCustomer}");
                        }
                        if (!collkeyValuepair.ContainsKey("QGGYQGYG"))
                        {
                            // QGGYQGYG lists the first pipe's low-pressure gas, high-pressure gas
                            // and liquid sizes, in that order and separated by slashes, each
                            // converted to the pipe-dimension unit.
                            collkeyValuepair.Add("QGGYQGYG", $"{BranchY.m_Pipe1.m_douGaseLow.GetValue(pipeDimUnit)}/{BranchY.m_Pipe1.m_douGaseHigh.GetValue(pipeDimUnit)}/{BranchY.m_Pipe1.m_douLiquid.GetValue(pipeDimUnit)}");
                        }
                        if (!collkeyValuepair.ContainsKey("GCWTS"))
                        {
                            // GCWTS is the pipe length with the length symbol, followed by the
                            // elbow count in brackets. For example, a length of 5 with symbol m
                            // and 2 elbows gives 5m(2).
                            collkeyValuepair.Add("GCWTS", $"{BranchY.m_Pipe1.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({BranchY.m_Pipe1.m_iElbows})");
                        }
                        //绘制三通第一个开关
                        obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "BRANCHY2_1", collkeyValuepair);
                        // BRANCHY2_1 is placed at the start point. The cursor then moves 50 to the
                        // right, to where the first pipe's device begins.
                        cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                        //绘制之后，将点位右移50
                        drawPoint.X += 50;

                        //如果上路下游是三通，绘制分歧线
                        if (BranchY.m_Pipe1.m_NextDev.m_DevType == VRFProject.Piping.Enum.DevType.BranchY)
                        {
                            // When the first pipe leads straight into another Y branch, a short
                            // horizontal connector is recorded. For a start point of (x, y) it
                            // runs from (x+50, y-25) to (x+75, y-25), and the nested branch then
                            // starts at x+75 instead of x+50. The key uses this branch's GUID with
                            // index 0, which keeps it apart from the vertical connector's index 1.
                            string key0 = $"{BranchY.m_GuidSelf}[{0}]Line";
                            // The point list is created the first time a key is seen. A later call
                            // with the same key appends to the existing list instead of replacing
                            // it.
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            drawPoint.X += 25;
                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                        }
                        //绘制管路的上路
                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, BranchY.m_Pipe1.m_NextDev, drawPoint);

                        //计算上路管路线长
                        int uph_ = CalculatePipingHeight_HeatRec(BranchY.m_Pipe1.m_NextDev);
                        //绘制竖线 起始点预处理
                        string key1_ = $"{BranchY.m_GuidSelf}[{1}]Line";
                        // The vertical connector between the two outlets is keyed by this branch's
                        // GUID with index 1. For a start point of (x, y) it runs from (x+25, y-50)
                        // down to (x+25, y-uph_). With uph_ = 150, that is (x+25, y-50) to (x+25,
                        // y-150).
                        if (!PipingLineDic.Keys.Contains(key1_))
                        {
                            PipingLineDic.Add(key1_, new List<Point>());
                        }
                        // Resetting to the start point undoes this call's own shifts: the 50 step,
                        // plus the extra 25 in the nested-branch case. The second outlet is
                        // therefore positioned relative to the branch itself.
                        drawPoint.X = startPoint.X;
                        drawPoint.Y = startPoint.Y;
                        drawPoint.X += 25;
                        PipingLineDic[key1_].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 50 });
                        drawPoint.Y -= uph_;
                        PipingLineDic[key1_].Add(new Point { X = drawPoint.X, Y = drawPoint.Y });
                        //绘制开关块之后，绘制下路的开关块
                        collkeyValuepair.Clear();
                        
                        // The dictionary was just cleared, so the second outlet's block carries
                        // only pipe labels and no NAME. The labels come from m_Pipe2 in the same
                        // formats as for the first pipe.
                        if (!collkeyValuepair.ContainsKey("QGGYQGYG"))
                        {
                            collkeyValuepair.Add("QGGYQGYG", $"{BranchY.m_Pipe2.m_douGaseLow.GetValue(pipeDimUnit)}/{BranchY.m_Pipe2.m_douGaseHigh.GetValue(pipeDimUnit)}/{BranchY.m_Pipe2.m_douLiquid.GetValue(pipeDimUnit)}");
                        }
                        if (!collkeyValuepair.ContainsKey("GCWTS"))
                        {
                            collkeyValuepair.Add("GCWTS", $"{BranchY.m_Pipe2.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({BranchY.m_Pipe2.m_iElbows})");
                        }
                        // Stepping back to x puts MARKETL1_1 at (x, y-uph_), directly left of the
                        // lower end of the vertical connector. Its downstream device then starts
                        // at (x+50, y-uph_). With uph_ = 150 these are (x, y-150) and (x+50,
                        // y-150).
                        drawPoint.X -= 25;
                        //绘制左边朝右的开关块
                        obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "MARKETL1_1", collkeyValuepair);
                        cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                        drawPoint.X += 50;
                        //绘制下路的管路
                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, BranchY.m_Pipe2.m_NextDev, drawPoint);
                        #endregion

                        break;
                    case VRFProject.Piping.Enum.DevType.BranchA:
                        #region BranchZ

                        break;
                        #endregion
                    // A combined branch draws one block and then continues with the single device
                    // on its m_ToIDU pipe. The block used and the direction of the continuation
                    // depend on the upstream device.
                    case VRFProject.Piping.Enum.DevType.BranchYCombined:
                        #region BranchCombined
                        var BranchCombined = baseConnDev as PipingComponent.BranchCombined;

                        collkeyValuepair.Clear();
                        //绘制Branch的名称
                        if (!collkeyValuepair.ContainsKey("NAME"))
                        {
                            // Unlike the Y branch label, this NAME holds only the customer model,
                            // without the device name.
                            collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(BranchCombined.m_strModelCustomer) ? "" : $"{BranchCombined.m_strModelCustomer}");
                        }

                        //绘制组合分歧管 第一个开关块 2~3
                        var upstreamdevCombined = BranchCombined.m_UpstreamDev as PipingComponent.BaseModeCvert;

                        // A combined branch fed by an SC converter, or by a two-port converter, is
                        // drawn inline to the right and carries the labels of that converter's
                        // first pipe when it has two ports. Any other upstream gets the BRANCHCOMBINED2 block, and the
                        // branch continues 50 units lower.
                        if ((upstreamdevCombined != null && upstreamdevCombined.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Series) || BranchCombined.m_UpstreamDev.m_DevType == VRFProject.Piping.Enum.DevType.ModeCvert2)
                        {
                            // Only a two-port converter upstream supplies port labels. For a
                            // series converter of another size, the cast gives null, and QGYG3 and
                            // GCWTS3 are left out of the dictionary.
                            var ModeCvert2_ = BranchCombined.m_UpstreamDev as PipingComponent.ModeCvert2;

                            if (ModeCvert2_ != null && !collkeyValuepair.ContainsKey("QGYG3"))
                            {
                                // QGYG3 takes the two-port converter's first pipe as low-pressure
                                // gas/liquid, so no high-pressure gas size appears in this label.
                                collkeyValuepair.Add("QGYG3", $"{ModeCvert2_.m_Pipe1.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert2_.m_Pipe1.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (ModeCvert2_ != null && !collkeyValuepair.ContainsKey("GCWTS3"))
                            {
                                collkeyValuepair.Add("GCWTS3", $"{ModeCvert2_.m_Pipe1.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert2_.m_Pipe1.m_iElbows})");
                            }
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "BRANCHCOMBINED1", collkeyValuepair);
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            // In the inline case the downstream device starts at (x+50, y). In the
                            // other case below, the cursor instead drops to (x, y-50) and the
                            // device starts directly under the block.
                            drawPoint.X += 50;
                        }
                        else
                        {
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "BRANCHCOMBINED2", collkeyValuepair);
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            drawPoint.Y -= 50;
                        }
                        //绘制分歧管路
                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, BranchCombined.m_ToIDU.m_NextDev, drawPoint);

                        #endregion
                        break;
                    // A one-port converter. In Parallel mode it draws MODECVERT1 and continues
                    // with m_Pipe1 to the right. In any other mode it draws MODECVERT1_SC and
                    // continues with m_Pipe1 to the right. It then continues the series chain
                    // through m_Pipe_Next, below the m_Pipe1 subtree.
                    case VRFProject.Piping.Enum.DevType.ModeCvert1:
                        #region ModeCvert1
                        var ModeCvert1 = baseConnDev as PipingComponent.ModeCvert1;
                        collkeyValuepair.Clear();
                        // Only Parallel is tested, so every other ModeCvertType value takes the
                        // series layout.
                        if (ModeCvert1.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Parallel)
                        {
                            //绘制换向阀的名称
                            if (!collkeyValuepair.ContainsKey("NAME"))
                            {
                                // NAME is DevName:customer model, or empty when the converter's
                                // customer model is blank.
                                collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(ModeCvert1.m_ModeConverter.m_ModeCvertModelCustomer) ? "" : $"{ModeCvert1.m_DevName}:{ModeCvert1.m_ModeConverter.m_ModeCvertModelCustomer}");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG"))
                            {
                                // QGYG is the outlet's low-pressure gas/liquid pair, and GCYTS is
                                // its length and elbow count. Note that the tag here is GCYTS, not
                                // the GCWTS used by most other blocks.
                                collkeyValuepair.Add("QGYG", $"{ModeCvert1.m_Pipe1.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert1.m_Pipe1.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCYTS"))
                            {
                                collkeyValuepair.Add("GCYTS", $"{ModeCvert1.m_Pipe1.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert1.m_Pipe1.m_iElbows})");
                            }
                            //绘制换向阀的开关块
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "MODECVERT1", collkeyValuepair);
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            drawPoint.X += 50;
                            //递归绘制管路
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert1.m_Pipe1.m_NextDev, drawPoint);
                        }
                        else
                        {
                            //绘制换向阀的名称
                            if (!collkeyValuepair.ContainsKey("NAME"))
                            {
                                collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(ModeCvert1.m_ModeConverter.m_ModeCvertModelCustomer) ? "" : $"{ModeCvert1.m_DevName}:{ModeCvert1.m_ModeConverter.m_ModeCvertModelCustomer}");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG"))
                            {
                                collkeyValuepair.Add("QGYG", $"{ModeCvert1.m_Pipe1.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert1.m_Pipe1.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCYTS"))
                            {
                                collkeyValuepair.Add("GCYTS", $"{ModeCvert1.m_Pipe1.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert1.m_Pipe1.m_iElbows})");
                            }
                            //绘制换向阀的图框
                            if (!collkeyValuepair.ContainsKey("QGYG_SC"))
                            {
                                // QGYG_SC describes the pipe to the next device in the chain. It
                                // has three sizes in the order high-pressure gas, low-pressure
                                // gas, liquid, which puts the two gas sizes in the opposite order
                                // to the Y branch label.
                                collkeyValuepair.Add("QGYG_SC", $"{ModeCvert1.m_Pipe_Next.m_douGaseHigh.GetValue(pipeDimUnit)}/{ModeCvert1.m_Pipe_Next.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert1.m_Pipe_Next.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCYTS_SC"))
                            {
                                collkeyValuepair.Add("GCYTS_SC", $"{ModeCvert1.m_Pipe_Next.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert1.m_Pipe_Next.m_iElbows})");
                            }
                            //绘制换向阀的开关块
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "MODECVERT1_SC", collkeyValuepair);
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            // The outlet device starts at (x+50, y) and is drawn first. The series
                            // connector and the next device in the chain are placed afterwards,
                            // below the outlet subtree.
                            drawPoint.X += 50;
                            /////绘制下游管路
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert1.m_Pipe1.m_NextDev, drawPoint);
                            ////绘制上路的线连接
                            string key0 = $"{ModeCvert1.m_Pipe_Next.m_NextDev.m_GuidSelf}[{0}]pipeModeCvertSeries";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            // The series connector is keyed by the GUID of the next device in the
                            // chain, not this converter's, with index 0 and the suffix
                            // pipeModeCvertSeries. For a start point of (x, y), its first point is
                            // (x+50, y-75).
                            PipingLineDic[key0].Add(new Point { X = startPoint.X + 50, Y = startPoint.Y - 75 });

                            //绘制竖线 起始点预处理
                            int uph = CalculatePipingHeight_HeatRec(ModeCvert1.m_Pipe1.m_NextDev);
                            // The chain continues below the outlet subtree. With uph = 100, the
                            // LINE block goes to (x+50, y-100), the connector's second point to
                            // (x+50, y-125), and the next device in the chain starts at (x+100,
                            // y-100).
                            drawPoint.Y -= uph;
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "LINE", new Dictionary<string, string>());
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });

                            drawPoint.X += 50;


                            // Only the device on m_Pipe_Next is recursed into here. Anything
                            // further along the chain is drawn by that call.
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert1.m_Pipe_Next.m_NextDev, drawPoint);
                        }
                        #endregion
                        break;
                    // A two-port converter. The device on m_Pipe1 is drawn on the start row and
                    // the device on m_Pipe2 on a lower row; whether m_Pipe2 needs a jog depends on
                    // the height of the m_Pipe1 subtree. The converter block is inserted last, at
                    // the start point, once the dictionary holds every port label. The
                    // non-Parallel branch also continues the series chain through m_Pipe_Next.
                    case VRFProject.Piping.Enum.DevType.ModeCvert2:
                        #region ModeCvert2
                        var ModeCvert2 = baseConnDev as PipingComponent.ModeCvert2;
                        collkeyValuepair.Clear();
                        if (ModeCvert2.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Parallel)
                        {
                            //绘制换向阀的名称
                            if (!collkeyValuepair.ContainsKey("NAME"))
                            {
                                collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(ModeCvert2.m_ModeConverter.m_ModeCvertModelCustomer) ? "" : $"{ModeCvert2.m_DevName}:{ModeCvert2.m_ModeConverter.m_ModeCvertModelCustomer}");
                            }


                            // When m_Pipe1 leads to something other than a combined branch, the
                            // port labels are filled from the pipe. A LINE block carrying them is
                            // inserted at (x+50, y), and the outlet device starts at (x+100, y).
                            if (ModeCvert2.m_Pipe1.m_NextDev.m_DevType != VRFProject.Piping.Enum.DevType.BranchYCombined)
                            {
                                if (!collkeyValuepair.ContainsKey("QGYG1"))
                                {
                                    collkeyValuepair.Add("QGYG1", $"{ModeCvert2.m_Pipe1.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert2.m_Pipe1.m_douLiquid.GetValue(pipeDimUnit)}");
                                }
                                if (!collkeyValuepair.ContainsKey("GCWTS1"))
                                {
                                    collkeyValuepair.Add("GCWTS1", $"{ModeCvert2.m_Pipe1.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert2.m_Pipe1.m_iElbows})");
                                }

                                drawPoint.X += 50;
                                obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "LINE", collkeyValuepair);
                                cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                drawPoint.X += 50;
                                //递归绘制管路
                                DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert2.m_Pipe1.m_NextDev, drawPoint);
                               
                            }
                            else
                            {
                                // When m_Pipe1 feeds a combined branch, all four port labels are
                                // set to empty strings, no LINE is inserted, and the combined
                                // branch starts at (x+50, y). QGYG2 and GCWTS2 now already exist,
                                // so the guarded adds for m_Pipe2 below leave them empty even when
                                // m_Pipe2 is an ordinary outlet.
                                if (!collkeyValuepair.ContainsKey("QGYG1"))
                                {
                                    collkeyValuepair.Add("QGYG1", "");
                                }
                                if (!collkeyValuepair.ContainsKey("GCWTS1"))
                                {
                                    collkeyValuepair.Add("GCWTS1", "");
                                }
                                if (!collkeyValuepair.ContainsKey("QGYG2"))
                                {
                                    collkeyValuepair.Add("QGYG2", "");
                                }
                                if (!collkeyValuepair.ContainsKey("GCWTS2"))
                                {
                                    collkeyValuepair.Add("GCWTS2", "");
                                }
                                drawPoint.X += 50;
                                //递归绘制管路
                                DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert2.m_Pipe1.m_NextDev, drawPoint);
                            }
                            // If m_Pipe2 feeds a combined branch, nothing is drawn for it here and
                            // the code goes straight on to the converter block.
                            if (ModeCvert2.m_Pipe2.m_NextDev.m_DevType != VRFProject.Piping.Enum.DevType.BranchYCombined)
                            {
                                if (!collkeyValuepair.ContainsKey("QGYG2"))
                                {
                                    collkeyValuepair.Add("QGYG2", $"{ModeCvert2.m_Pipe2.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert2.m_Pipe2.m_douLiquid.GetValue(pipeDimUnit)}");
                                }
                                if (!collkeyValuepair.ContainsKey("GCWTS2"))
                                {
                                    collkeyValuepair.Add("GCWTS2", $"{ModeCvert2.m_Pipe2.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert2.m_Pipe2.m_iElbows})");
                                }



                                // The cursor resets to the converter's start point and then steps
                                // to (x+50, y-50), the default row for the second outlet.
                                drawPoint.X = startPoint.X;
                                drawPoint.Y = startPoint.Y;

                                ///绘制支路管路
                                drawPoint.X += 50;
                                drawPoint.Y -= 50;
                                // ph is measured on the m_Pipe1 subtree. The second row is always
                                // exactly 50 below the start, so the test amounts to 50 >= ph.
                                // When it holds, the second outlet stays at y-50 with a straight
                                // LINE; when it fails, the outlet jogs down to y-ph.
                                int ph = CalculatePipingHeight_HeatRec(ModeCvert2.m_Pipe1.m_NextDev);
                                if (Math.Abs(drawPoint.Y - startPoint.Y) >= ph)
                                {

                                    // Straight case: LINE at (x+50, y-50), and the second outlet
                                    // device starts at (x+100, y-50).
                                    obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "LINE", new Dictionary<string, string>());

                                    cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                    drawPoint.X += 50;
                                    //递归绘制管路
                                    DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert2.m_Pipe2.m_NextDev, drawPoint);
                                }
                                else
                                {

                                    // Jog case, for example ph = 150 with a start point of (x, y).
                                    // POLYL1 goes at (x+50, y-50) with the port labels, and a
                                    // vertical connector is recorded from (x+75, y-100) to (x+75,
                                    // y-150). POLYL2 goes at (x+50, y-150), and the second outlet
                                    // device starts at (x+100, y-150).
                                    obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "POLYL1", collkeyValuepair);

                                    cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                    drawPoint.Y -= 50;

                                    string key0 = $"{ModeCvert2.m_GuidSelf}[{1}]ModeCover2_Pipe_Line";
                                    drawPoint.X += 25;
                                    if (!PipingLineDic.Keys.Contains(key0))
                                    {
                                        PipingLineDic.Add(key0, new List<Point>());
                                    }
                                    PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y });
                                    // The lower end of the jog is set from startPoint minus ph
                                    // rather than by a relative step. This lands the second outlet
                                    // exactly ph below the converter row, whatever the shifts
                                    // before it.
                                    drawPoint.Y = startPoint.Y - ph;
                                    PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y });
                                    drawPoint.X -= 25;
                                    //绘制管路
                                    obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "POLYL2", new Dictionary<string, string>());
                                    cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                    drawPoint.X += 50;
                                    //递归绘制管路
                                    DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert2.m_Pipe2.m_NextDev, drawPoint);
                                   
                                }
                            }
                            // MODECVERT2 is placed at the start point after both outlets are
                            // handled, so it receives the dictionary holding the labels for both
                            // ports or their empty replacements.
                            drawPoint.X = startPoint.X;
                            drawPoint.Y = startPoint.Y;
                            //绘制换向阀的开关块
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "MODECVERT2", collkeyValuepair);
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                        }
                        else
                        {
                            //绘制换向阀的名称
                            if (!collkeyValuepair.ContainsKey("NAME"))
                            {
                                collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(ModeCvert2.m_ModeConverter.m_ModeCvertModelCustomer) ? "" : $"{ModeCvert2.m_DevName}:{ModeCvert2.m_ModeConverter.m_ModeCvertModelCustomer}");
                            }

                            // Series mode, first outlet not a combined branch: as in Parallel
                            // mode, the labels are filled, a LINE goes at (x+50, y), and the
                            // outlet device starts at (x+100, y).
                            if (ModeCvert2.m_Pipe1.m_NextDev.m_DevType != VRFProject.Piping.Enum.DevType.BranchYCombined)
                            {
                                if (!collkeyValuepair.ContainsKey("QGYG1"))
                                {
                                    collkeyValuepair.Add("QGYG1", $"{ModeCvert2.m_Pipe1.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert2.m_Pipe1.m_douLiquid.GetValue(pipeDimUnit)}");
                                }
                                if (!collkeyValuepair.ContainsKey("GCWTS1"))
                                {
                                    collkeyValuepair.Add("GCWTS1", $"{ModeCvert2.m_Pipe1.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert2.m_Pipe1.m_iElbows})");
                                }

                                drawPoint.X += 50;
                                obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "LINE", collkeyValuepair);
                                cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                drawPoint.X += 50;
                                //递归绘制管路
                                DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert2.m_Pipe1.m_NextDev, drawPoint);
                            }
                            else
                            {
                                // Unlike the Parallel layout, a combined branch on m_Pipe1 here
                                // still gets real labels for both ports, taken from m_Pipe1 and
                                // m_Pipe2. The guarded adds for m_Pipe2 below then keep these
                                // values.
                                if (!collkeyValuepair.ContainsKey("QGYG1"))
                                {
                                    collkeyValuepair.Add("QGYG1", $"{ModeCvert2.m_Pipe1.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert2.m_Pipe1.m_douLiquid.GetValue(pipeDimUnit)}");
                                }
                                if (!collkeyValuepair.ContainsKey("GCWTS1"))
                                {
                                    collkeyValuepair.Add("GCWTS1", $"{ModeCvert2.m_Pipe1.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert2.m_Pipe1.m_iElbows})");
                                }
                                if (!collkeyValuepair.ContainsKey("QGYG2"))
                                {
                                    collkeyValuepair.Add("QGYG2", $"{ModeCvert2.m_Pipe2.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert2.m_Pipe2.m_douLiquid.GetValue(pipeDimUnit)}");
                                }
                                if (!collkeyValuepair.ContainsKey("GCWTS2"))
                                {
                                    collkeyValuepair.Add("GCWTS2", $"{ModeCvert2.m_Pipe2.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert2.m_Pipe2.m_iElbows})");
                                }
                                drawPoint.X += 50;
                                //递归绘制管路
                                DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert2.m_Pipe1.m_NextDev, drawPoint);
                            }
                            // The second outlet follows the same 50 >= ph rule as in Parallel
                            // mode. Afterwards the cursor moves back by 50, so it points at x+50
                            // on the row where the second outlet ended, either y-50 or y-ph. The
                            // series LINE is measured from there.
                            if (ModeCvert2.m_Pipe2.m_NextDev.m_DevType != VRFProject.Piping.Enum.DevType.BranchYCombined)
                            {
                                if (!collkeyValuepair.ContainsKey("QGYG2"))
                                {
                                    collkeyValuepair.Add("QGYG2", $"{ModeCvert2.m_Pipe2.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert2.m_Pipe2.m_douLiquid.GetValue(pipeDimUnit)}");
                                }
                                if (!collkeyValuepair.ContainsKey("GCWTS2"))
                                {
                                    collkeyValuepair.Add("GCWTS2", $"{ModeCvert2.m_Pipe2.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert2.m_Pipe2.m_iElbows})");
                                }

                                drawPoint.X = startPoint.X;
                                drawPoint.Y = startPoint.Y;

                                ///绘制支路管路
                                drawPoint.X += 50;
                                drawPoint.Y -= 50;
                                int ph = CalculatePipingHeight_HeatRec(ModeCvert2.m_Pipe1.m_NextDev);
                                if (Math.Abs(drawPoint.Y - startPoint.Y) >= ph)
                                {

                                    obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "LINE", new Dictionary<string, string>());

                                    cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                    drawPoint.X += 50;
                                    //递归绘制管路
                                    DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert2.m_Pipe2.m_NextDev, drawPoint);
                                }
                                else
                                {
                                    // Jog case: the points match the Parallel layout, but the
                                    // connector points are written as drawPoint.X + 25 without
                                    // moving the cursor, so POLYL2 still lands at (x+50, y-ph).
                                    obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "POLYL1", collkeyValuepair);

                                    cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                    drawPoint.Y -= 50;

                                    string key0 = $"{ModeCvert2.m_GuidSelf}[{1}]ModeCover2_Pipe_Line";
                                    if (!PipingLineDic.Keys.Contains(key0))
                                    {
                                        PipingLineDic.Add(key0, new List<Point>());
                                    }
                                    PipingLineDic[key0].Add(new Point { X = drawPoint.X + 25, Y = drawPoint.Y });
                                    drawPoint.Y = startPoint.Y - ph;
                                    PipingLineDic[key0].Add(new Point { X = drawPoint.X + 25, Y = drawPoint.Y });

                                    //绘制管路
                                    obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "POLYL2", new Dictionary<string, string>());
                                    cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                    drawPoint.X += 50;
                                    //递归绘制管路
                                    DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert2.m_Pipe2.m_NextDev, drawPoint);
                                }
                                drawPoint.X -= 50;
                            }

                            //绘制换向阀的图框
                            if (!collkeyValuepair.ContainsKey("QGYG_SC"))
                            {
                                collkeyValuepair.Add("QGYG_SC", $"{ModeCvert2.m_Pipe_Next.m_douGaseHigh.GetValue(pipeDimUnit)}/{ModeCvert2.m_Pipe_Next.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert2.m_Pipe_Next.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS_SC"))
                            {
                                collkeyValuepair.Add("GCWTS_SC", $"{ModeCvert2.m_Pipe_Next.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert2.m_Pipe_Next.m_iElbows})");
                            }
                            //绘制换向阀的开关块
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, startPoint.X, startPoint.Y, "MODECVERT2_SC", collkeyValuepair);
                            // MODECVERT2_SC is inserted at startPoint itself rather than at
                            // drawPoint, because drawPoint has been moved by the outlet layout.
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            //绘制前面的线连接
                            string key_ = $"{ModeCvert2.m_Pipe_Next.m_NextDev.m_GuidSelf}[{0}]pipeModeCvertSeries";
                            if (!PipingLineDic.Keys.Contains(key_))
                            {
                                PipingLineDic.Add(key_, new List<Point>());
                            }
                            // For a two-port converter the series connector starts at (x+50,
                            // y-125), which is 50 lower than the one-port converter's starting
                            // point of y-75.
                            PipingLineDic[key_].Add(new Point { X = startPoint.X + 50, Y = startPoint.Y - 125 });

                            //绘制竖线 起始点预处理
                            var uph = CalculatePipingHeight_HeatRec(ModeCvert2.m_Pipe2.m_NextDev);
                            // The chain drops below the second outlet's subtree, with drawPoint at
                            // x+50 on the second outlet's row. With that row at y-50 and uph =
                            // 100, the LINE lands at (x+50, y-150), the connector ends at (x+50,
                            // y-175), and the next device in the chain starts at (x+100, y-150).
                            // If m_Pipe2 feeds a combined branch, drawPoint is still wherever the
                            // first outlet's layout left it.
                            drawPoint.Y -= uph;
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "LINE", new Dictionary<string, string>());
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            if (!PipingLineDic.Keys.Contains(key_))
                            {
                                PipingLineDic.Add(key_, new List<Point>());
                            }
                            PipingLineDic[key_].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });

                            drawPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert2.m_Pipe_Next.m_NextDev, drawPoint);
                        }
                        #endregion

                        break;
                    // A four-port converter. Parallel mode draws the block and hands each port to
                    // ModeCvertPipingHeightCal along one row, from right to left, with no direct
                    // recursive call here. Series mode stacks the ports in rows 50 apart, records
                    // a horizontal connector for each port, and continues the chain through
                    // m_Pipe_Next below.
                    case VRFProject.Piping.Enum.DevType.ModeCvert4:
                        #region ModeCvert4
                        var ModeCvert4 = baseConnDev as PipingComponent.ModeCvert4;
                        collkeyValuepair.Clear();
                        if (ModeCvert4.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Parallel)
                        {
                            //绘制换向阀的名称
                            if (!collkeyValuepair.ContainsKey("NAME"))
                            {
                                // Every port label is filled up front in the same low-pressure
                                // gas/liquid and length(elbows) formats, because the single
                                // MODECVERT4 block carries all four ports.
                                collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(ModeCvert4.m_ModeConverter.m_ModeCvertModelCustomer) ? "" : $"{ModeCvert4.m_DevName}:{ModeCvert4.m_ModeConverter.m_ModeCvertModelCustomer}");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG1"))
                            {
                                collkeyValuepair.Add("QGYG1", $"{ModeCvert4.m_Pipe1.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert4.m_Pipe1.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS1"))
                            {
                                collkeyValuepair.Add("GCWTS1", $"{ModeCvert4.m_Pipe1.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert4.m_Pipe1.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG2"))
                            {
                                collkeyValuepair.Add("QGYG2", $"{ModeCvert4.m_Pipe2.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert4.m_Pipe2.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS2"))
                            {
                                collkeyValuepair.Add("GCWTS2", $"{ModeCvert4.m_Pipe2.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert4.m_Pipe2.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG3"))
                            {
                                collkeyValuepair.Add("QGYG3", $"{ModeCvert4.m_Pipe3.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert4.m_Pipe3.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS3"))
                            {
                                collkeyValuepair.Add("GCWTS3", $"{ModeCvert4.m_Pipe3.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert4.m_Pipe3.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG4"))
                            {
                                collkeyValuepair.Add("QGYG4", $"{ModeCvert4.m_Pipe4.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert4.m_Pipe4.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS4"))
                            {
                                collkeyValuepair.Add("GCWTS4", $"{ModeCvert4.m_Pipe4.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert4.m_Pipe4.m_iElbows})");
                            }

                            //绘制换向阀的开关块
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "MODECVERT4", collkeyValuepair);
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            // In Parallel mode, for a start point of (x, y), the ports sit at
                            // x+150, x+100, x+50 and x on row y-50, handled in order m_Pipe4 to
                            // m_Pipe1. Each call receives the port's pipe, the pipe of the port to
                            // its right (null for the rightmost), and uph1.
                            int uph = 0;
                            int uph1 = 0;
                            drawPoint.X += 150;
                            drawPoint.Y -= 50;
                            ///绘制4个管路
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert4.m_Pipe4, null, uph1, drawPoint);
                            // uph1 keeps the largest value returned so far. For example, returns
                            // of 100, 150 and 50 leave uph1 at 100, then 150, then 150, and each
                            // value is passed into the following call.
                            if (uph1 < uph)
                            {
                                uph1 = uph;
                            }
                            drawPoint.X -= 50;
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert4.m_Pipe3, ModeCvert4.m_Pipe4, uph1, drawPoint);
                            if (uph1 < uph)
                            {
                                uph1 = uph;
                            }
                            drawPoint.X -= 50;
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert4.m_Pipe2, ModeCvert4.m_Pipe3, uph1, drawPoint);
                            if (uph1 < uph)
                            {
                                uph1 = uph;
                            }
                            drawPoint.X -= 50;
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert4.m_Pipe1, ModeCvert4.m_Pipe2, uph1, drawPoint);
                            if (uph1 < uph)
                            {
                                uph1 = uph;
                            }

                        }
                        else
                        {
                            //绘制换向阀的名称
                            if (!collkeyValuepair.ContainsKey("NAME"))
                            {
                                collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(ModeCvert4.m_ModeConverter.m_ModeCvertModelCustomer) ? "" : $"{ModeCvert4.m_DevName}:{ModeCvert4.m_ModeConverter.m_ModeCvertModelCustomer}");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG1"))
                            {
                                collkeyValuepair.Add("QGYG1", $"{ModeCvert4.m_Pipe1.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert4.m_Pipe1.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS1"))
                            {
                                collkeyValuepair.Add("GCWTS1", $"{ModeCvert4.m_Pipe1.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert4.m_Pipe1.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG2"))
                            {
                                collkeyValuepair.Add("QGYG2", $"{ModeCvert4.m_Pipe2.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert4.m_Pipe2.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS2"))
                            {
                                collkeyValuepair.Add("GCWTS2", $"{ModeCvert4.m_Pipe2.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert4.m_Pipe2.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG3"))
                            {
                                collkeyValuepair.Add("QGYG3", $"{ModeCvert4.m_Pipe3.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert4.m_Pipe3.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS3"))
                            {
                                collkeyValuepair.Add("GCWTS3", $"{ModeCvert4.m_Pipe3.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert4.m_Pipe3.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG4"))
                            {
                                collkeyValuepair.Add("QGYG4", $"{ModeCvert4.m_Pipe4.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert4.m_Pipe4.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS4"))
                            {
                                collkeyValuepair.Add("GCWTS4", $"{ModeCvert4.m_Pipe4.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert4.m_Pipe4.m_iElbows})");
                            }

                            //绘制换向阀的图框
                            if (!collkeyValuepair.ContainsKey("QGYG_SC"))
                            {
                                collkeyValuepair.Add("QGYG_SC", $"{ModeCvert4.m_Pipe_Next.m_douGaseHigh.GetValue(pipeDimUnit)}/{ModeCvert4.m_Pipe_Next.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert4.m_Pipe_Next.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS_SC"))
                            {
                                collkeyValuepair.Add("GCWTS_SC", $"{ModeCvert4.m_Pipe_Next.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert4.m_Pipe_Next.m_iElbows})");
                            }
                            //绘制换向阀的开关块
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "MODECVERT4_SC", collkeyValuepair);
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            // In series mode, for a start point of (x, y), the port rows run from
                            // y-150 for m_Pipe4 up to y for m_Pipe1, in steps of 50. Every
                            // connector starts at headopoint = x+50.
                            int uph = 0;
                            int uph1 = 0;
                            /////绘制4个管路
                            drawPoint.X += 50;
                            drawPoint.Y -= 150;
                            var headopoint = drawPoint.X;

                            //绘制第4条连接管路
                            string key0 = $"{ModeCvert4.m_Pipe4.m_NextDev.m_GuidSelf}[{0}]pipeModeCvertToDownStream";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            // Each port's connector is recorded from headopoint to the current
                            // cursor X, at the row's Y minus 25, and keyed by the GUID of the
                            // port's downstream device. For m_Pipe4 the two points coincide at
                            // (x+50, y-175) because nothing has shifted the cursor yet.
                            PipingLineDic[key0].Add(new Point { X = headopoint, Y = drawPoint.Y - 25 });

                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert4.m_Pipe4, null, 0, drawPoint);
                            uph1 = CalculatePipingWidth_HeatRec(ModeCvert4.m_Pipe4.m_NextDev);
                            // The cursor moves right by the width CalculatePipingWidth_HeatRec
                            // returns for the m_Pipe4 subtree, so the next row's device starts
                            // past that width.
                            drawPoint.X += uph1;

                            //根据前置，进行指定
                            if (ModeCvert4.m_Pipe4.m_NextDev.m_GuidSelf == ModeCvert4.m_Pipe3.m_NextDev.m_GuidSelf)
                            {
                                // When m_Pipe4 and m_Pipe3 feed the same device, the width step is
                                // undone so both rows use the same X; for example, a width of 100
                                // moves x+50 to x+150 and back again. Ports 3 and 1 use index 1 in
                                // their keys and ports 4 and 2 use index 0, so two ports sharing a
                                // device still get separate connector lists.
                                drawPoint.X -= uph1;
                            }
                            // Moves the cursor to the m_Pipe3 row, from y-150 to y-100.
                            drawPoint.Y += 50;


                            //绘制第3条连接管路
                            key0 = $"{ModeCvert4.m_Pipe3.m_NextDev.m_GuidSelf}[{1}]pipeModeCvertToDownStream";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = headopoint, Y = drawPoint.Y - 25 });

                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert4.m_Pipe3, ModeCvert4.m_Pipe4, 0, drawPoint);

                            // The m_Pipe3 width is added with no shared-device check; that check
                            // only pairs ports 4 with 3 and 2 with 1.
                            uph1 = CalculatePipingWidth_HeatRec(ModeCvert4.m_Pipe3.m_NextDev);
                            drawPoint.X += uph1;
                            drawPoint.Y += 50;

                            //绘制第2条连接管路
                            key0 = $"{ModeCvert4.m_Pipe2.m_NextDev.m_GuidSelf}[{0}]pipeModeCvertToDownStream";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = headopoint, Y = drawPoint.Y - 25 });

                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert4.m_Pipe2, ModeCvert4.m_Pipe3, 0, drawPoint);

                            uph1 = CalculatePipingWidth_HeatRec(ModeCvert4.m_Pipe2.m_NextDev);
                            drawPoint.X += uph1;

                            //根据前置，进行指定
                            if (ModeCvert4.m_Pipe2.m_NextDev.m_GuidSelf == ModeCvert4.m_Pipe1.m_NextDev.m_GuidSelf)
                            {
                                // The same shared-device rule applies to ports 2 and 1. If both
                                // feed one device, the m_Pipe1 connector ends at the same X as the
                                // m_Pipe2 connector.
                                drawPoint.X -= uph1;
                            }
                            drawPoint.Y += 50;


                            //绘制第1条连接管路
                            key0 = $"{ModeCvert4.m_Pipe1.m_NextDev.m_GuidSelf}[{1}]pipeModeCvertToDownStream";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = headopoint, Y = drawPoint.Y - 25 });

                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert4.m_Pipe1, ModeCvert4.m_Pipe2, 0, drawPoint);
                            // After the four rows the cursor is back at x+50 and drops from y to
                            // y-150, the m_Pipe4 row.
                            drawPoint.X = headopoint;
                            drawPoint.Y -= 150;

                            //绘制主路连接
                            string key1 = $"{ModeCvert4.m_Pipe_Next.m_NextDev.m_GuidSelf}[{0}]pipeModeCvertSeries";
                            if (!PipingLineDic.Keys.Contains(key1))
                            {
                                PipingLineDic.Add(key1, new List<Point>());
                            }
                            // The series connector begins at (x+50, y-225), which is 75 below the
                            // m_Pipe4 row.
                            PipingLineDic[key1].Add(new Point { X = startPoint.X + 50, Y = startPoint.Y - 225 });

                            //绘制竖线 起始点预处理
                            var uph__ = CalculatePipingHeight_HeatRec(ModeCvert4.m_Pipe4.m_NextDev);
                            // The chain continues below the m_Pipe4 subtree only. With uph__ =
                            // 100, the LINE sits at (x+50, y-250), the connector ends at (x+50,
                            // y-275), and the next device in the chain starts at (x+100, y-250).
                            drawPoint.Y -= uph__;
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "LINE", new Dictionary<string, string>());
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            if (!PipingLineDic.Keys.Contains(key1))
                            {
                                PipingLineDic.Add(key1, new List<Point>());
                            }
                            PipingLineDic[key1].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });

                            drawPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert4.m_Pipe_Next.m_NextDev, drawPoint);
                        }
                        #endregion
                        break;
                    // An eight-port converter, laid out with the same scheme as the four-port one
                    // but with eight ports and correspondingly larger offsets.
                    case VRFProject.Piping.Enum.DevType.ModeCvert8:
                        #region ModeCvert8
                        var ModeCvert8 = baseConnDev as PipingComponent.ModeCvert8;
                        collkeyValuepair.Clear();
                        if (ModeCvert8.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Parallel)
                        {
                            //绘制换向阀的名称
                            if (!collkeyValuepair.ContainsKey("NAME"))
                            {
                                collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(ModeCvert8.m_ModeConverter.m_ModeCvertModelCustomer) ? "" : $"{ModeCvert8.m_DevName}:{ModeCvert8.m_ModeConverter.m_ModeCvertModelCustomer}");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG1"))
                            {
                                collkeyValuepair.Add("QGYG1", $"{ModeCvert8.m_Pipe1.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe1.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS1"))
                            {
                                collkeyValuepair.Add("GCWTS1", $"{ModeCvert8.m_Pipe1.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe1.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG2"))
                            {
                                collkeyValuepair.Add("QGYG2", $"{ModeCvert8.m_Pipe2.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe2.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS2"))
                            {
                                collkeyValuepair.Add("GCWTS2", $"{ModeCvert8.m_Pipe2.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe2.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG3"))
                            {
                                collkeyValuepair.Add("QGYG3", $"{ModeCvert8.m_Pipe3.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe3.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS3"))
                            {
                                collkeyValuepair.Add("GCWTS3", $"{ModeCvert8.m_Pipe3.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe3.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG4"))
                            {
                                collkeyValuepair.Add("QGYG4", $"{ModeCvert8.m_Pipe4.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe4.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS4"))
                            {
                                collkeyValuepair.Add("GCWTS4", $"{ModeCvert8.m_Pipe4.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe4.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG5"))
                            {
                                collkeyValuepair.Add("QGYG5", $"{ModeCvert8.m_Pipe5.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe5.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS5"))
                            {
                                collkeyValuepair.Add("GCWTS5", $"{ModeCvert8.m_Pipe5.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe5.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG6"))
                            {
                                collkeyValuepair.Add("QGYG6", $"{ModeCvert8.m_Pipe6.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe6.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS6"))
                            {
                                collkeyValuepair.Add("GCWTS6", $"{ModeCvert8.m_Pipe6.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe6.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG7"))
                            {
                                collkeyValuepair.Add("QGYG7", $"{ModeCvert8.m_Pipe7.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe7.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS7"))
                            {
                                collkeyValuepair.Add("GCWTS7", $"{ModeCvert8.m_Pipe7.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe7.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG8"))
                            {
                                collkeyValuepair.Add("QGYG8", $"{ModeCvert8.m_Pipe8.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe8.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS8"))
                            {
                                collkeyValuepair.Add("GCWTS8", $"{ModeCvert8.m_Pipe8.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe8.m_iElbows})");
                            }

                            //绘制换向阀的开关块
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "MODECVERT8", collkeyValuepair);
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            int uph = 0;
                            int uph1 = 0;
                            // In Parallel mode the ports run from x+350 for m_Pipe8 down to x for
                            // m_Pipe1, in steps of 50 on row y-50. uph1 again carries the running
                            // maximum into each call.
                            drawPoint.X += 350;
                            drawPoint.Y -= 50;
                            ///绘制8个管路
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe8, null, uph1, drawPoint);
                            if (uph1 < uph)
                            {
                                uph1 = uph;
                            }
                            drawPoint.X -= 50;
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe7, ModeCvert8.m_Pipe8, uph1, drawPoint);
                            if (uph1 < uph)
                            {
                                uph1 = uph;
                            }
                            drawPoint.X -= 50;
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe6, ModeCvert8.m_Pipe7, uph1, drawPoint);
                            if (uph1 < uph)
                            {
                                uph1 = uph;
                            }
                            drawPoint.X -= 50;
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe5, ModeCvert8.m_Pipe6, uph1, drawPoint);
                            if (uph1 < uph)
                            {
                                uph1 = uph;
                            }
                            drawPoint.X -= 50;
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe4, ModeCvert8.m_Pipe5, uph1, drawPoint);
                            if (uph1 < uph)
                            {
                                uph1 = uph;
                            }
                            drawPoint.X -= 50;
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe3, ModeCvert8.m_Pipe4, uph1, drawPoint);
                            if (uph1 < uph)
                            {
                                uph1 = uph;
                            }
                            drawPoint.X -= 50;
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe2, ModeCvert8.m_Pipe3, uph1, drawPoint);
                            if (uph1 < uph)
                            {
                                uph1 = uph;
                            }
                            drawPoint.X -= 50;
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe1, ModeCvert8.m_Pipe2, uph1, drawPoint);
                            if (uph1 < uph)
                            {
                                uph1 = uph;
                            }

                        }
                        else
                        {
                            //绘制换向阀的名称
                            if (!collkeyValuepair.ContainsKey("NAME"))
                            {
                                collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(ModeCvert8.m_ModeConverter.m_ModeCvertModelCustomer) ? "" : $"{ModeCvert8.m_DevName}:{ModeCvert8.m_ModeConverter.m_ModeCvertModelCustomer}");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG1"))
                            {
                                collkeyValuepair.Add("QGYG1", $"{ModeCvert8.m_Pipe1.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe1.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS1"))
                            {
                                collkeyValuepair.Add("GCWTS1", $"{ModeCvert8.m_Pipe1.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe1.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG2"))
                            {
                                collkeyValuepair.Add("QGYG2", $"{ModeCvert8.m_Pipe2.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe2.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS2"))
                            {
                                collkeyValuepair.Add("GCWTS2", $"{ModeCvert8.m_Pipe2.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe2.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG3"))
                            {
                                collkeyValuepair.Add("QGYG3", $"{ModeCvert8.m_Pipe3.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe3.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS3"))
                            {
                                collkeyValuepair.Add("GCWTS3", $"{ModeCvert8.m_Pipe3.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe3.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG4"))
                            {
                                collkeyValuepair.Add("QGYG4", $"{ModeCvert8.m_Pipe4.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe4.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS4"))
                            {
                                collkeyValuepair.Add("GCWTS4", $"{ModeCvert8.m_Pipe4.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe4.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG5"))
                            {
                                collkeyValuepair.Add("QGYG5", $"{ModeCvert8.m_Pipe5.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe5.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS5"))
                            {
                                collkeyValuepair.Add("GCWTS5", $"{ModeCvert8.m_Pipe5.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe5.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG6"))
                            {
                                collkeyValuepair.Add("QGYG6", $"{ModeCvert8.m_Pipe6.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe6.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS6"))
                            {
                                collkeyValuepair.Add("GCWTS6", $"{ModeCvert8.m_Pipe6.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe6.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG7"))
                            {
                                collkeyValuepair.Add("QGYG7", $"{ModeCvert8.m_Pipe7.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe7.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS7"))
                            {
                                collkeyValuepair.Add("GCWTS7", $"{ModeCvert8.m_Pipe7.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe7.m_iElbows})");
                            }
                            if (!collkeyValuepair.ContainsKey("QGYG8"))
                            {
                                collkeyValuepair.Add("QGYG8", $"{ModeCvert8.m_Pipe8.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe8.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS8"))
                            {
                                collkeyValuepair.Add("GCWTS8", $"{ModeCvert8.m_Pipe8.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe8.m_iElbows})");
                            }


                            //绘制换向阀的图框
                            if (!collkeyValuepair.ContainsKey("QGYG_SC"))
                            {
                                collkeyValuepair.Add("QGYG_SC", $"{ModeCvert8.m_Pipe_Next.m_douGaseHigh.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe_Next.m_douGaseLow.GetValue(pipeDimUnit)}/{ModeCvert8.m_Pipe_Next.m_douLiquid.GetValue(pipeDimUnit)}");
                            }
                            if (!collkeyValuepair.ContainsKey("GCWTS_SC"))
                            {
                                collkeyValuepair.Add("GCWTS_SC", $"{ModeCvert8.m_Pipe_Next.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({ModeCvert8.m_Pipe_Next.m_iElbows})");
                            }
                            //绘制换向阀的开关块
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "MODECVERT8_SC", collkeyValuepair);
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            int uph = 0;
                            int uph1 = 0;
                            /////绘制8个管路
                            drawPoint.X += 50;
                            // In series mode the rows run from y-350 for m_Pipe8 to y for m_Pipe1,
                            // in steps of 50, with each connector starting at headopoint = x+50.
                            // The shared-device checks pair ports 8 with 7, 6 with 5, 4 with 3,
                            // and 2 with 1.
                            drawPoint.Y -= 350;
                            var headopoint = drawPoint.X;


                            //绘制第8条连接管路
                            string key0 = $"{ModeCvert8.m_Pipe8.m_NextDev.m_GuidSelf}[{0}]pipeModeCvertToDownStream";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = headopoint, Y = drawPoint.Y - 25 });

                            // The m_Pipe8 connector is a single repeated point at (x+50, y-375),
                            // as with the first row of the four-port converter.
                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe8, null, 0, drawPoint);
                            uph1 = CalculatePipingWidth_HeatRec(ModeCvert8.m_Pipe8.m_NextDev);
                            drawPoint.X += uph1;

                            //根据前置，进行指定
                            if (ModeCvert8.m_Pipe8.m_NextDev.m_GuidSelf == ModeCvert8.m_Pipe7.m_NextDev.m_GuidSelf)
                            {
                                drawPoint.X -= uph1;
                            }
                            drawPoint.Y += 50;
                            //绘制第7条连接管路
                            key0 = $"{ModeCvert8.m_Pipe7.m_NextDev.m_GuidSelf}[{1}]pipeModeCvertToDownStream";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = headopoint, Y = drawPoint.Y - 25 });

                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe7, ModeCvert8.m_Pipe8, 0, drawPoint);

                            uph1 = CalculatePipingWidth_HeatRec(ModeCvert8.m_Pipe7.m_NextDev);
                            drawPoint.X += uph1;
                            drawPoint.Y += 50;


                            //绘制第6条连接管路
                            key0 = $"{ModeCvert8.m_Pipe6.m_NextDev.m_GuidSelf}[{0}]pipeModeCvertToDownStream";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = headopoint, Y = drawPoint.Y - 25 });

                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe6, ModeCvert8.m_Pipe7, 0, drawPoint);

                            uph1 = CalculatePipingWidth_HeatRec(ModeCvert8.m_Pipe6.m_NextDev);
                            drawPoint.X += uph1;
                            //根据前置，进行指定
                            if (ModeCvert8.m_Pipe6.m_NextDev.m_GuidSelf == ModeCvert8.m_Pipe5.m_NextDev.m_GuidSelf)
                            {
                                drawPoint.X -= uph1;
                            }
                            drawPoint.Y += 50;



                            //绘制第5条连接管路
                            key0 = $"{ModeCvert8.m_Pipe5.m_NextDev.m_GuidSelf}[{1}]pipeModeCvertToDownStream";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = headopoint, Y = drawPoint.Y - 25 });

                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe5, ModeCvert8.m_Pipe6, 0, drawPoint);

                            uph1 = CalculatePipingWidth_HeatRec(ModeCvert8.m_Pipe5.m_NextDev);
                            drawPoint.X += uph1;
                            drawPoint.Y += 50;


                            //绘制第4条连接管路
                            key0 = $"{ModeCvert8.m_Pipe4.m_NextDev.m_GuidSelf}[{0}]pipeModeCvertToDownStream";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = headopoint, Y = drawPoint.Y - 25 });

                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe4, ModeCvert8.m_Pipe5, 0, drawPoint);

                            uph1 = CalculatePipingWidth_HeatRec(ModeCvert8.m_Pipe4.m_NextDev);
                            drawPoint.X += uph1;
                            //根据前置，进行指定
                            if (ModeCvert8.m_Pipe4.m_NextDev.m_GuidSelf == ModeCvert8.m_Pipe3.m_NextDev.m_GuidSelf)
                            {
                                drawPoint.X -= uph1;
                            }
                            drawPoint.Y += 50;




                            //绘制第3条连接管路
                            key0 = $"{ModeCvert8.m_Pipe3.m_NextDev.m_GuidSelf}[{1}]pipeModeCvertToDownStream";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = headopoint, Y = drawPoint.Y - 25 });

                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe3, ModeCvert8.m_Pipe4, 0, drawPoint);

                            uph1 = CalculatePipingWidth_HeatRec(ModeCvert8.m_Pipe3.m_NextDev);
                            drawPoint.X += uph1;
                            drawPoint.Y += 50;


                            //绘制第2条连接管路
                            key0 = $"{ModeCvert8.m_Pipe2.m_NextDev.m_GuidSelf}[{0}]pipeModeCvertToDownStream";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = headopoint, Y = drawPoint.Y - 25 });

                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe2, ModeCvert8.m_Pipe3, 0, drawPoint);

                            uph1 = CalculatePipingWidth_HeatRec(ModeCvert8.m_Pipe2.m_NextDev);
                            drawPoint.X += uph1;
                            //根据前置，进行指定
                            if (ModeCvert8.m_Pipe2.m_NextDev.m_GuidSelf == ModeCvert8.m_Pipe1.m_NextDev.m_GuidSelf)
                            {
                                drawPoint.X -= uph1;
                            }

                            drawPoint.Y += 50;


                            //绘制第1条连接管路
                            key0 = $"{ModeCvert8.m_Pipe1.m_NextDev.m_GuidSelf}[{1}]pipeModeCvertToDownStream";
                            if (!PipingLineDic.Keys.Contains(key0))
                            {
                                PipingLineDic.Add(key0, new List<Point>());
                            }
                            PipingLineDic[key0].Add(new Point { X = headopoint, Y = drawPoint.Y - 25 });

                            PipingLineDic[key0].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });
                            uph = ModeCvertPipingHeightCal(pipingRecSys, ModeCvert8.m_Pipe1, ModeCvert8.m_Pipe2, 0, drawPoint);
                            // After the eighth row the cursor is back at (x+50, y) and drops to
                            // (x+50, y-350), the m_Pipe8 row.
                            drawPoint.X = headopoint;
                            drawPoint.Y -= 350;

                            //绘制主路连接
                            string key1 = $"{ModeCvert8.m_Pipe_Next.m_NextDev.m_GuidSelf}[{0}]pipeModeCvertSeries";
                            if (!PipingLineDic.Keys.Contains(key1))
                            {
                                PipingLineDic.Add(key1, new List<Point>());
                            }
                            // The series connector starts at (x+50, y-425), which is 75 below the
                            // m_Pipe8 row.
                            PipingLineDic[key1].Add(new Point { X = startPoint.X + 50, Y = startPoint.Y - 425 });

                            //绘制竖线 起始点预处理
                            var uph__ = CalculatePipingHeight_HeatRec(ModeCvert8.m_Pipe8.m_NextDev);
                            // With uph__ = 100, the LINE goes at (x+50, y-450), the connector ends
                            // at (x+50, y-475), and the next device in the chain starts at (x+100,
                            // y-450).
                            drawPoint.Y -= uph__;
                            obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "LINE", new Dictionary<string, string>());
                            cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                            if (!PipingLineDic.Keys.Contains(key1))
                            {
                                PipingLineDic.Add(key1, new List<Point>());
                            }
                            PipingLineDic[key1].Add(new Point { X = drawPoint.X, Y = drawPoint.Y - 25 });

                            drawPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, ModeCvert8.m_Pipe_Next.m_NextDev, drawPoint);
                        }
                        #endregion
                        break;
                    // A water tank is a leaf: it draws one WATERTANK block with its name and
                    // height, and makes no recursive call.
                    case VRFProject.Piping.Enum.DevType.WaterTank:
                        #region  WaterTank
                        var WaterTank = baseConnDev as PipingComponent.Device.P_WaterTank;
                        collkeyValuepair.Clear();
                        if (!collkeyValuepair.ContainsKey("NAME"))
                        {
                            collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(WaterTank.m_WaterTank.m_UnitModelCustomer) ? "" : $"{WaterTank.m_DevName}:{WaterTank.m_WaterTank.m_UnitModelCustomer}");
                        }
                        if (!collkeyValuepair.ContainsKey("FAILTOODU"))
                        {
                            ////得到安装的位置高差 
                            string str_h = string.Format("{0}:{1:0.0}{2}", "H", WaterTank.m_WaterTank.m_FallToODU.GetValue(UnitsSetting.LengthUnit, 2), UnitsSymbol.LengthSymbol);
                            // This format string gives the height value the 0.0 format specifier,
                            // which the indoor unit's height label does not use.
                            collkeyValuepair.Add("FAILTOODU", str_h);
                        }
                        //绘制水箱的开关块
                        obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "WATERTANK", collkeyValuepair);
                        cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                        #endregion
                        break;
                    // A heating room is a leaf, drawn as HEATINGROOM with an empty NAME attribute
                    // and no recursive call.
                    case VRFProject.Piping.Enum.DevType.HeatingRoom:
                        #region HeatingRoom
                        var HeatingRoom = baseConnDev as PipingComponent.Device.P_HeatingRoom;
                        collkeyValuepair.Clear();
                        if (!collkeyValuepair.ContainsKey("NAME"))
                        {
                            collkeyValuepair.Add("NAME", $"");
                        }
                        //绘制采暖房间的图框
                        obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "HEATINGROOM", collkeyValuepair);
                        cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                        #endregion
                        break;

                    // The generator block depends on the upstream device type. A water pipe block
                    // and the downstream device then follow on the same row.
                    case VRFProject.Piping.Enum.DevType.HRGenerator:
                        #region HRGenerator
                        var HRGenerator = baseConnDev as PipingComponent.Device.P_HRGenerator;
                        collkeyValuepair.Clear();
                        if (!collkeyValuepair.ContainsKey("NAME"))
                        {
                            collkeyValuepair.Add("NAME", string.IsNullOrWhiteSpace(HRGenerator.m_Generator.m_UnitModelCustomer) ? "" : $"{HRGenerator.m_DevName}:{HRGenerator.m_Generator.m_UnitModelCustomer}");
                        }
                        if (!collkeyValuepair.ContainsKey("FAILTOODU"))
                        {
                            ////得到安装的位置高差 
                            string str_h = string.Format("{0}:{1:0.0}{2}", "H", HRGenerator.m_Generator.m_FallToODU.GetValue(UnitsSetting.LengthUnit, 2), UnitsSymbol.LengthSymbol);
                            collkeyValuepair.Add("FAILTOODU", str_h);
                        }

                        // GENERATOR2 is inserted only for BranchY, BranchA, BranchYCombined and
                        // the four converter types. For every other upstream type no generator
                        // block appears, yet the water pipe and its downstream device are still
                        // drawn.
                        switch (HRGenerator.m_UpstreamDev.m_DevType)
                        {
                            case VRFProject.Piping.Enum.DevType.MainPipe:
                                break;
                            case VRFProject.Piping.Enum.DevType.IDU:
                                break;
                            case VRFProject.Piping.Enum.DevType.ODU:
                                break;
                            case VRFProject.Piping.Enum.DevType.BranchY:
                            case VRFProject.Piping.Enum.DevType.BranchA:
                                obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "GENERATOR2", collkeyValuepair);
                                cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                break;
                            case VRFProject.Piping.Enum.DevType.BranchYCombined:
                                var BranchCombined_ = HRGenerator.m_UpstreamDev as PipingComponent.BranchCombined;
                                if (BranchCombined_.m_UpstreamDev.m_DevType == VRFProject.Piping.Enum.DevType.ModeCvert2)
                                {
                                    obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "GENERATOR2", collkeyValuepair);
                                    cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                }
                                else
                                {
                                    obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "GENERATOR2", collkeyValuepair);
                                    cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                }
                                break;
                            case VRFProject.Piping.Enum.DevType.ModeCvert1:
                                obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "GENERATOR2", collkeyValuepair);
                                cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                break;
                            case VRFProject.Piping.Enum.DevType.ModeCvert2:
                                obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "GENERATOR2", collkeyValuepair);
                                cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                break;
                            case VRFProject.Piping.Enum.DevType.ModeCvert4:
                                obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "GENERATOR2", collkeyValuepair);
                                cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                break;
                            case VRFProject.Piping.Enum.DevType.ModeCvert8:
                                obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "GENERATOR2", collkeyValuepair);
                                cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                                break;
                            case VRFProject.Piping.Enum.DevType.WaterTank:
                                break;
                            case VRFProject.Piping.Enum.DevType.HeatingRoom:
                                break;
                            case VRFProject.Piping.Enum.DevType.Generator:
                                break;
                            case VRFProject.Piping.Enum.DevType.Translator:
                                break;
                            case VRFProject.Piping.Enum.DevType.GeneratorBranch:
                                break;
                            case VRFProject.Piping.Enum.DevType.SanTong:
                                break;
                            case VRFProject.Piping.Enum.DevType.XDev:
                                break;
                        }

                        //绘制连通的管路
                        collkeyValuepair.Clear();
                        // The dictionary is cleared so the pipe block carries only QGYG and GCWTS.
                        // QGYG is the water pipe's diameter string as stored, with no unit
                        // conversion, unlike the refrigerant pipe sizes.
                        if (!collkeyValuepair.ContainsKey("QGYG"))
                        {
                            collkeyValuepair.Add("QGYG", $"{HRGenerator.m_WaterPipe.m_strDiameter}");
                        }
                        if (!collkeyValuepair.ContainsKey("GCWTS"))
                        {
                            collkeyValuepair.Add("GCWTS", $"{HRGenerator.m_WaterPipe.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({HRGenerator.m_WaterPipe.m_iElbows})");
                        }
                        // MARKETL2 goes at (x+50, y), and the device on the water pipe starts at
                        // (x+100, y).
                        drawPoint.X += 50;
                        //绘制开关块
                        obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "MARKETL2", collkeyValuepair);
                        cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                        drawPoint.X += 50;
                        //递归绘制管路
                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, HRGenerator.m_WaterPipe.m_NextDev, drawPoint);
                        #endregion
                        break;
                    case VRFProject.Piping.Enum.DevType.GeneratorBranch:
                        #region WetDulb

                        break;
                    #endregion
                    // A water tee. SANTON goes at the start point and the first outlet continues
                    // to the right on the same row. The second outlet goes below, at a depth taken
                    // from the first outlet's subtree, following the same pattern as the Y branch.
                    case VRFProject.Piping.Enum.DevType.SanTong:
                        #region SanTong
                        var SanTong = baseConnDev as PipingComponent.SanTong;
                        collkeyValuepair.Clear();
                        if (!collkeyValuepair.ContainsKey("NAME"))
                        {
                            collkeyValuepair.Add("NAME", $"");
                        }
                        //绘制水管三通的名称的图框
                        obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "SANTON", collkeyValuepair);
                        cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                        //绘制管路
                        collkeyValuepair.Clear();
                        if (!collkeyValuepair.ContainsKey("QGYG"))
                        {
                            collkeyValuepair.Add("QGYG", $"{SanTong.m_WaterPipe1.m_strDiameter}");
                        }
                        if (!collkeyValuepair.ContainsKey("GCWTS"))
                        {
                            collkeyValuepair.Add("GCWTS", $"{SanTong.m_WaterPipe1.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({SanTong.m_WaterPipe1.m_iElbows})");
                        }

                        drawPoint.X += 50;
                        //绘制开关块
                        obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "MARKETL2", collkeyValuepair);
                        cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                        //下面是第一个支路的管路
                        drawPoint.X += 50;
                        //递归绘制管路
                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, SanTong.m_WaterPipe1.m_NextDev, drawPoint);

                        // The depth is reduced by 50 because the connector already starts 50 below
                        // the start row. With a height of 150, the connector runs from (x+25,
                        // y-50) to (x+25, y-150), ending at y minus the full height.
                        int maxHeoghtMedioo = CalculatePipingHeight_HeatRec(SanTong.m_WaterPipe1.m_NextDev);
                        drawPoint.X = startPoint.X + 25;
                        drawPoint.Y = startPoint.Y - 50;
                        maxHeoghtMedioo -= 50;
                        string keyL = $"{SanTong.m_GuidSelf}[{1}]SantongSecondBranchLine";
                        //绘制水管三通两个支路的连接竖线
                        if (!PipingLineDic.Keys.Contains(keyL))
                        {
                            PipingLineDic.Add(keyL, new List<Point>());
                        }
                        PipingLineDic[keyL].Add(new Point { X = drawPoint.X, Y = drawPoint.Y });
                        //绘制突变部分的管路绘制
                        drawPoint.Y -= maxHeoghtMedioo;
                        PipingLineDic[keyL].Add(new Point { X = drawPoint.X, Y = drawPoint.Y });

                        // The second outlet gets MARKETL1 at (x, y-h), and its downstream device
                        // starts at (x+50, y-h). With h = 150 these are (x, y-150) and (x+50,
                        // y-150).
                        drawPoint.X -= 25;
                        collkeyValuepair.Clear();
                        if (!collkeyValuepair.ContainsKey("QGYG"))
                        {
                            collkeyValuepair.Add("QGYG", $"{SanTong.m_WaterPipe2.m_strDiameter}");
                        }
                        if (!collkeyValuepair.ContainsKey("GCWTS"))
                        {
                            collkeyValuepair.Add("GCWTS", $"{SanTong.m_WaterPipe2.m_douLength.GetValue(unitsLength, 1)}{UnitsSymbol.LengthSymbol}({SanTong.m_WaterPipe2.m_iElbows})");
                        }
                        //绘制开关块
                        obj = cad.InsertBlock(BaseCAD.Layer.Layer0, drawPoint.X, drawPoint.Y, "MARKETL1", collkeyValuepair);
                        cad.SetEntityColor(obj, 0);//块内的图形全变成 ByBlock  颜色值 为0
                        //绘制管路
                        drawPoint.X += 50;
                        //递归绘制管路
                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, SanTong.m_WaterPipe2.m_NextDev, drawPoint);
                        #endregion
                        break;
                    case VRFProject.Piping.Enum.DevType.XDev:
                        #region POOL

                        break;
                        #endregion
                }
            }
            catch (Exception ex)
            {
                // Each recursion level catches and rethrows, so an exception raised while drawing
                // a deeply nested device passes through every enclosing call's handler on its way
                // to the original caller.
                throw ex;
            }
        }

        #endregion
    }
}
