/*
 * Draws one heat-recovery system into a CAD drawing through a BaseAutoCadHelper, in three separate
 * public passes: a piping schematic (DrawHeatRecoveryPiping), a wiring diagram (DrawHeatRecovery)
 * and a device layout (DrawHeatRecoveryDevice). The piping pass walks the device graph recursively
 * from the outdoor main pipe and inserts labelled blocks as it goes. Before it places a sibling
 * branch it asks CalculatePipingHeight_HeatRec and CalculatePipingWidth_HeatRec how much room the
 * earlier subtree needs, so the two do not overlap. The piping and wiring passes do not draw
 * connector lines straight away; they collect point lists in a dictionary field keyed by string
 * and send each list to ConnectLine at the very end. Every pass must start at its public method,
 * because that method stores the helper in the cad field that all private methods use.
 */
using BaseCAD;
using static VRFSelector.Common.PageConst;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel;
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

namespace VRFSelector.Common
{
    /// <summary>
    /// Only one instance exists, reached through Instance. The helper and both line dictionaries
    /// are instance fields that each public pass reassigns at its start, so a second pass begun on
    /// the same instance before the first finishes would swap out the first pass's helper and line
    /// lists.
    /// </summary>
    public class OutPutHeatRecovery
    {
        /// <summary>
        /// Stays null until Instance is first read; after that every caller receives this same
        /// object.
        /// </summary>
        static OutPutHeatRecovery instance = null;
        /// <summary>
        /// Assigned at the top of DrawHeatRecoveryPiping, DrawHeatRecovery and
        /// DrawHeatRecoveryDevice. Every private drawing method reads it without checking, so they
        /// assume one of those entry points has already run.
        /// </summary>
        BaseAutoCadHelper cad;

        /// <summary>
        /// Connector polylines for the piping pass. Keys usually join a device guid with a
        /// bracketed suffix and a tag, such as "{guid}[1]Line". A new dictionary replaces it on
        /// each DrawHeatRecoveryPiping call, and its lists are drawn only after the whole recursion
        /// has returned. Helpers test Keys.Contains before Add, so a second visit with the same key
        /// appends points to the existing list instead of throwing.
        /// </summary>
        Dictionary<string, List<Point>> PipingLineDic;
        /// <summary>
        /// Wiring counterpart of PipingLineDic, replaced on each DrawHeatRecovery call. Most keys
        /// include Guid.NewGuid() and so cannot repeat. The fixed keys "OduToNextPoint", "GCLine"
        /// and "CCHeatRecLine" are each added at most once per pass; a second Add of any of them
        /// would throw ArgumentException.
        /// </summary>
        Dictionary<string, List<Point>> WringLineDic;
        /// <summary>
        /// Private, so the only way to get an instance is the Instance property.
        /// </summary>
        private OutPutHeatRecovery()
        {

        }
        /// <summary>
        /// Builds the instance on the first read and returns the same object on every later read.
        /// </summary>
        public static OutPutHeatRecovery Instance
        {
            get
            {
                if (OutPutHeatRecovery.instance == null)
                {
                    OutPutHeatRecovery.instance = new OutPutHeatRecovery();
                }
                return OutPutHeatRecovery.instance;
            }
        }
        /// <summary>
        /// Entry point for the piping schematic. currentSys.m_PipingSys must be a
        /// HeatRecoveryPipingSys, because the result of the as-cast is dereferenced without a null
        /// test. The method labels the main pipe, draws the outdoor chain, then the indoor tree,
        /// and only at the end turns every collected point list into a polyline. Blocks go into the
        /// drawing during the walk; lines come afterwards.
        /// </summary>
        public void DrawHeatRecoveryPiping(int x, int y, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            try
            {
                // Must be stored before any helper runs, since all of them insert blocks through
                // this field.
                cad = _cad;
                // A fresh dictionary per pass, so keys left over from an earlier drawing cannot
                // collide with this one. DrawPipingMainLine_HeatRec adds its fixed key without a
                // check and relies on this reset.
                PipingLineDic = new Dictionary<string, List<Point>>();
                // A null result here fails on the first member access inside
                // DrawPipingMainLine_HeatRec.
                HeatRecoveryPipingSys pipingRecSys = currentSys.m_PipingSys as HeatRecoveryPipingSys;
                // Worked example: with x = 0 and y = 0 the main-pipe label goes at (100, -150),
                // the outdoor chain starts at (150, -150) and the indoor tree at (150, -200).
                // Later rows in this class are reached by subtracting from Y.
                Point startPoint = new Point() { X = 0, Y = 0 };
                startPoint.X += x;
                startPoint.Y += y;
                startPoint.X += 100;
                startPoint.Y -= 150;
                // Point is a struct, so each callee receives a copy. Nothing a callee does moves
                // startPoint here, which is why the two offsets below are taken from the label
                // position.
                DrawPipingMainLine_HeatRec(pipingRecSys, startPoint);
                startPoint.X += 50;
                // Outdoor units start 50 to the right of the main-pipe label.
                DrawPipingXOutdoor_HeatRec(pipingRecSys, startPoint);
                startPoint.Y -= 50;
                // The indoor tree starts 50 lower again. The main line's last point ends 25 below
                // this position at the same X, which joins the main pipe to the first indoor
                // device.
                DrawPipingXIndoor_HeatRec(pipingRecSys, startPoint);
                // Each collected list becomes one polyline. The second argument 5 is passed
                // unchanged to every ConnectLine call in this class.
                foreach (KeyValuePair<string, List<Point>> item in PipingLineDic)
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
        /// Places the MARKETL4 label for the outdoor main pipe at startPoint and records the fixed
        /// four-point "PipingMainLine" polyline that runs from it down to the indoor start.
        /// </summary>
        private void DrawPipingMainLine_HeatRec(HeatRecoveryPipingSys pipingRecSys, Point startPoint)
        {
            try
            {
                object tempObj = null;

                Point tempPoint = new Point() { X = 0, Y = 0 };
                // Units are read from the global settings once, so every figure printed below uses
                // the user's current pipe-dimension and length units.
                PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;
                LengthUnit lengthUnit = UnitsSetting.LengthUnit;
                // The dictionary is new, so the ContainsKey guards below never find a key here.
                // The same guard-then-Add pattern repeats in almost every block label in this
                // file.
                Dictionary<string, string> tempDic = new Dictionary<string, string>();
                // "QGGYQGYG" holds three main-pipe sizes joined by slashes, in the order
                // m_douGaseLow, m_douGaseHigh, m_douLiquid; for example 15.88, 19.05 and 9.52 give
                // "15.88/19.05/9.52".
                if (!tempDic.ContainsKey("QGGYQGYG"))
                {
                    tempDic.Add("QGGYQGYG", string.Format("{0}/{1}/{2}", pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow.GetValue(pipeDimensionUnit),
                        pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseHigh.GetValue(pipeDimensionUnit), pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLiquid.GetValue(pipeDimensionUnit)));
                }
                // "GCWTS" holds the pipe length, the length symbol and the elbow count in
                // parentheses. A length of 12.5 with 3 elbows gives "12.5", then the symbol, then
                // "(3)".
                if (!tempDic.ContainsKey("GCWTS"))
                {
                    tempDic.Add("GCWTS", string.Format("{0}{1}({2})", pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.GetValue(lengthUnit, 1),
                      UnitsSymbol.LengthSymbol, pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows));
                }
                // The block name, insertion point and attribute dictionary are passed to the
                // helper; colour 0 is then applied, as after every insertion in this class.
                tempObj = cad.InsertBlock(Layer.Layer0, startPoint.X, startPoint.Y, "MARKETL4", tempDic);
                cad.SetEntityColor(tempObj, 0);

                // A plain Add is used without a Contains check; this works only because
                // PipingLineDic was replaced just before this method runs.
                PipingLineDic.Add("PipingMainLine", new List<Point>());
                // Worked example from start (100, -150): the points are (100, -175), (75, -175),
                // (75, -225) and (150, -225). The last point sits 25 below the indoor start (150,
                // -200), where the first indoor device is drawn.
                tempPoint.X = startPoint.X;
                tempPoint.Y = startPoint.Y - 25;
                PipingLineDic["PipingMainLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                tempPoint.X -= 25;
                PipingLineDic["PipingMainLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                tempPoint.Y -= 50;
                PipingLineDic["PipingMainLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                tempPoint.X += 75;
                PipingLineDic["PipingMainLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The outdoor walk starts at the main pipe's upstream device rather than at its downstream
        /// one, which the indoor walk uses.
        /// </summary>
        private void DrawPipingXOutdoor_HeatRec(HeatRecoveryPipingSys pipingRecSys, Point startPoint)
        {
            try
            {
                DrawPipingXOutdoor_HeatRec_RecursiveFunction(pipingRecSys, pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Draws one outdoor device and recurses. Only ODU and BranchY draw anything; every other
        /// type ends that path. A BranchY handles its Pipe2 chain to the right first, then returns
        /// to startPoint.X + 50 for Pipe1, so the two outdoor units of a split sit side by side.
        /// </summary>
        private void DrawPipingXOutdoor_HeatRec_RecursiveFunction(HeatRecoveryPipingSys pipingRecSys, BaseConnDev device, Point startPoint)
        {
            try
            {
                object tempObj = null;
                // A local copy, so shifting it here moves neither the caller's point nor the point
                // a sibling branch uses.
                Point tempPoint = new Point() { X = startPoint.X, Y = startPoint.Y };
                Dictionary<string, string> tempDic = new Dictionary<string, string>();
                // device.m_UpstreamDev must not be null. The device attached straight to the main
                // pipe first gets a LINE block at its start, which joins it to the main-pipe
                // label.
                if (device.m_UpstreamDev.m_DevType == DevType.MainPipe)
                {
                    tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE", tempDic);
                    cad.SetEntityColor(tempObj, 0);
                }
                // Types with an empty case draw nothing and do not recurse, so the outdoor picture
                // ends there.
                switch (device.m_DevType)
                {
                    case DevType.IDU:
                        break;
                    case DevType.ODU:
                        P_ODU tempOdu = device as P_ODU;
                        // An ODU fed straight from the main pipe moves 50 right and gets a POLYL
                        // block, so it sits past the LINE block drawn above. An ODU reached
                        // through a BranchY keeps the X it was given.
                        if (tempOdu.m_UpstreamDev.m_DevType == DevType.MainPipe)
                        {
                            tempPoint.X += 50;
                            tempDic.Clear();
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "POLYL", tempDic);
                            cad.SetEntityColor(tempObj, 0);
                        }
                        // Cleared so the ODU block receives only its own MODEL attribute.
                        tempDic.Clear();
                        if (!tempDic.ContainsKey("MODEL"))
                        {
                            tempDic.Add("MODEL",
                                string.IsNullOrWhiteSpace(tempOdu.m_BasicUnit.m_strModelCustomer) ?
                                    "" :
                                    tempOdu.m_BasicUnit.m_strModelCustomer);
                        }
                        // The ODU block sits 150 above the pipe row it was reached on.
                        tempPoint.Y += 150;
                        tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "ODU", tempDic);
                        cad.SetEntityColor(tempObj, 0);
                        break;
                    case DevType.BranchY:
                        // A BranchY is drawn left to right: BRANCHY1_1 with the Pipe1 label at X +
                        // 50, a LINE block at X + 100 and MARKETL2_1 with the Pipe2 label at X +
                        // 150. From X = 150 these land at 200, 250 and 300.
                        BranchY tempBranchY = device as BranchY;
                        PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;
                        LengthUnit lengthUnit = UnitsSetting.LengthUnit;
                        tempPoint.X += 50;
                        tempDic.Clear();
                        if (!tempDic.ContainsKey("NAME"))
                        {
                            tempDic.Add("NAME",
                                string.IsNullOrWhiteSpace(tempBranchY.m_strModelCustomer) ?
                                    "" :
                                    tempBranchY.m_strModelCustomer);
                        }
                        if (!tempDic.ContainsKey("QGGYQGYG"))
                        {
                            tempDic.Add("QGGYQGYG", string.Format("{0}/{1}/{2}", tempBranchY.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                tempBranchY.m_Pipe1.m_douGaseHigh.GetValue(pipeDimensionUnit), tempBranchY.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                        }
                        if (!tempDic.ContainsKey("GCWTS"))
                        {
                            tempDic.Add("GCWTS", string.Format("{0}{1}({2})", tempBranchY.m_Pipe1.m_douLength.GetValue(lengthUnit, 1),
                              UnitsSymbol.LengthSymbol, tempBranchY.m_Pipe1.m_iElbows));
                        }
                        tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "BRANCHY1_1", tempDic);
                        cad.SetEntityColor(tempObj, 0);
                        tempPoint.X += 50;
                        // The LINE block receives the same dictionary as the branch, so it is
                        // handed NAME and the Pipe1 values too.
                        tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE", tempDic);
                        cad.SetEntityColor(tempObj, 0);
                        tempPoint.X += 50;
                        // Cleared so the Pipe2 marker shows only Pipe2's sizes and length, not
                        // NAME or Pipe1's values.
                        tempDic.Clear();
                        if (!tempDic.ContainsKey("QGGYQGYG"))
                        {
                            tempDic.Add("QGGYQGYG", string.Format("{0}/{1}/{2}", tempBranchY.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit),
                                tempBranchY.m_Pipe2.m_douGaseHigh.GetValue(pipeDimensionUnit), tempBranchY.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                        }
                        if (!tempDic.ContainsKey("GCWTS"))
                        {
                            tempDic.Add("GCWTS", string.Format("{0}{1}({2})", tempBranchY.m_Pipe2.m_douLength.GetValue(lengthUnit, 1),
                              UnitsSymbol.LengthSymbol, tempBranchY.m_Pipe2.m_iElbows));
                        }
                        tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "MARKETL2_1", tempDic);
                        cad.SetEntityColor(tempObj, 0);
                        // When Pipe2 leads to an ODU, a POLYL block goes 50 further right and the
                        // ODU is drawn from there. It gets no further shift because its upstream
                        // is the branch, not the main pipe. Otherwise the next device starts right
                        // at the marker position.
                        if (tempBranchY.m_Pipe2.m_NextDev.m_DevType == DevType.ODU)
                        {
                            tempPoint.X += 50;
                            tempDic.Clear();
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "POLYL", tempDic);
                            cad.SetEntityColor(tempObj, 0);
                            DrawPipingXOutdoor_HeatRec_RecursiveFunction(pipingRecSys, tempBranchY.m_Pipe2.m_NextDev, tempPoint);
                        }
                        else
                        {
                            DrawPipingXOutdoor_HeatRec_RecursiveFunction(pipingRecSys, tempBranchY.m_Pipe2.m_NextDev, tempPoint);
                        }
                        // Back to the branch's own start plus 50, so Pipe1's device shares the X
                        // of BRANCHY1_1. From start 150 this puts Pipe1's ODU at X 200 and Pipe2's
                        // ODU at X 350.
                        tempPoint.X = startPoint.X;
                        tempPoint.Y = startPoint.Y;
                        tempPoint.X += 50;
                        DrawPipingXOutdoor_HeatRec_RecursiveFunction(pipingRecSys, tempBranchY.m_Pipe1.m_NextDev, tempPoint);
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
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The indoor walk starts at the device just downstream of the main pipe, the same device
        /// the device-layout and accessory passes start from.
        /// </summary>
        private void DrawPipingXIndoor_HeatRec(HeatRecoveryPipingSys pipingRecSys, Point startPoint)
        {
            try
            {
                // The main pipe's m_NextDev must not be null, because the recursive function reads
                // its m_DevType at once.
                DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Draws one indoor device, then recurses into its downstream devices. It places each one
        /// with heights from CalculatePipingHeight_HeatRec and widths from
        /// CalculatePipingWidth_HeatRec so subtrees do not overlap, and records connector lines in
        /// PipingLineDic. IDU, BranchY, BranchYCombined and the four ModeCvert types draw; every
        /// other type ends the walk. Layout grows right and downward in steps of 25 and 50 units.
        /// </summary>
        private void DrawPipingXIndoor_HeatRec_RecursiveFunction(HeatRecoveryPipingSys pipingRecSys, BaseConnDev baseConnDev, Point startPoint)
        {
            try
            {
                object tempObj = null;
                Point tempPoint = new Point() { X = startPoint.X, Y = startPoint.Y };
                Dictionary<string, string> tempDic = new Dictionary<string, string>();

                // Units are read once per call and used for every pipe label written in this call.
                PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;

                LengthUnit lengthUnit = UnitsSetting.LengthUnit;
                EnergyUnit capacityUnit = UnitsSetting.CapacityUnit;
                // baseConnDev must not be null; its m_DevType alone chooses the branch below.
                switch (baseConnDev.m_DevType)
                {
                    // An IDU gets two attribute sets: tempDic for the unit block and tempDic2 for
                    // the parameter-list block placed beside or below it.
                    case DevType.IDU:
                        tempDic.Clear();
                        P_IDU tempIdu = baseConnDev as P_IDU;
                        if (!tempDic.ContainsKey("NAME"))
                        {
                            tempDic.Add("NAME",
                                string.IsNullOrWhiteSpace(tempIdu.m_IDU.m_IDUName) ?
                                    "" :
                                    tempIdu.m_IDU.m_IDUName);
                        }
                        // "FAILTOODU" is "H:" followed by m_douFailToODU and the length symbol;
                        // GetValue is called with 2 here, not 1 as elsewhere. A value of 3.5 gives
                        // "H:3.5" plus the symbol.
                        if (!tempDic.ContainsKey("FAILTOODU"))
                        {
                            string strFailToOdu = string.Format("{0}:{1}{2}", "H",
                                tempIdu.m_IDU.m_IDUDgnContext.m_douFailToODU.GetValue(UnitsSetting.LengthUnit, 2),
                                UnitsSymbol.LengthSymbol);
                            tempDic.Add("FAILTOODU", strFailToOdu);
                        }
                        // A second dictionary, because the parameter list is a separate block with
                        // its own attribute names.
                        Dictionary<string, string> tempDic2 = new Dictionary<string, string>();

                        if (!tempDic2.ContainsKey("MODEL"))
                        {
                            tempDic2.Add("MODEL",
                                string.IsNullOrWhiteSpace(tempIdu.m_IDU.m_IDUInfo.m_strModelCustomer) ?
                                    "" :
                                    tempIdu.m_IDU.m_IDUInfo.m_strModelCustomer);
                        }

                        // The as-cast yields null for any other design-context type. In that case
                        // the figure in parentheses is left out of ZL, ZR and XR.
                        NormalIDUDgnContext tempIDUDgnContext = tempIdu.m_IDU.m_IDUDgnContext as NormalIDUDgnContext;
                        // "ZL" is m_douCapa_C / m_douActual_C, followed by m_douCoolingLoad in
                        // parentheses when the context allows. Values 5.6, 5.2 and 4.8 give
                        // "5.6/5.2(4.8)".
                        if (!tempDic2.ContainsKey("ZL"))
                        {
                            string strZl;
                            if (tempIDUDgnContext != null)
                            {
                                strZl = string.Format("{0}/{1}({2})",
                                    tempIdu.m_IDU.m_IDUInfo.m_douCapa_C.GetValue(capacityUnit, 1),
                                    tempIdu.m_IDU.m_IDUInfo.m_douActual_C.GetValue(capacityUnit, 1),
                                    tempIDUDgnContext.m_douCoolingLoad.GetValue(capacityUnit, 1)
                                    );
                            }
                            else
                            {
                                strZl = string.Format("{0}/{1}",
                                    tempIdu.m_IDU.m_IDUInfo.m_douCapa_C.GetValue(capacityUnit, 1),
                                    tempIdu.m_IDU.m_IDUInfo.m_douActual_C.GetValue(capacityUnit, 1)
                                    );
                            }
                            tempDic2.Add("ZL", strZl);
                        }
                        // "ZR" follows the ZL pattern with the _H fields and m_douHeatingLoad.
                        if (!tempDic2.ContainsKey("ZR"))
                        {
                            string strZr;
                            if (tempIDUDgnContext != null)
                            {
                                strZr = string.Format("{0}/{1}({2})",
                                    tempIdu.m_IDU.m_IDUInfo.m_douCapa_H.GetValue(capacityUnit, 1),
                                    tempIdu.m_IDU.m_IDUInfo.m_douActual_H.GetValue(capacityUnit, 1),
                                    tempIDUDgnContext.m_douHeatingLoad.GetValue(capacityUnit, 1)
                                    );
                            }
                            else
                            {
                                strZr = string.Format("{0}/{1}",
                                    tempIdu.m_IDU.m_IDUInfo.m_douCapa_H.GetValue(capacityUnit, 1),
                                    tempIdu.m_IDU.m_IDUInfo.m_douActual_H.GetValue(capacityUnit, 1)
                                    );
                            }
                            tempDic2.Add("ZR", strZr);
                        }
                        // "XR" puts "--" in the first slot, then m_douActual_S, then
                        // m_douSensibleLoad in parentheses when available; for example
                        // "--/4.1(3.9)".
                        if (!tempDic2.ContainsKey("XR"))
                        {
                            string strXR;
                            if (tempIDUDgnContext != null)
                            {
                                strXR = string.Format("{0}/{1}({2})",
                                    "--",
                                    tempIdu.m_IDU.m_IDUInfo.m_douActual_S.GetValue(capacityUnit, 1),
                                    tempIDUDgnContext.m_douSensibleLoad.GetValue(capacityUnit, 1)
                                    );
                            }
                            else
                            {
                                strXR = string.Format("{0}/{1}",
                                    "--",
                                    tempIdu.m_IDU.m_IDUInfo.m_douActual_S.GetValue(capacityUnit, 1)
                                    );
                            }
                            tempDic2.Add("XR", strXR);
                        }
                        // Marks an IDU that hangs off a BranchYCombined whose upstream is a
                        // Parallel ModeCvert4 or ModeCvert8. The combined branch's upstream is
                        // cast and read without a null test, so any BranchYCombined feeding an IDU
                        // must itself sit under a BaseModeCvert.
                        bool blnIsAttaModeCvert2SC = false;
                        if (tempIdu.m_UpstreamDev.m_DevType == DevType.BranchYCombined)
                        {
                            BranchCombined tempCombined = tempIdu.m_UpstreamDev as BranchCombined;
                            BaseModeCvert tempCombinedUpstreamModeCvert = tempCombined.m_UpstreamDev as BaseModeCvert;
                            if (tempCombinedUpstreamModeCvert.m_ModeCvertType == ModeCvertType.Parallel)
                            {
                                if (tempCombined.m_UpstreamDev.m_DevType == DevType.ModeCvert4 ||
                                    tempCombined.m_UpstreamDev.m_DevType == DevType.ModeCvert8)
                                {
                                    blnIsAttaModeCvert2SC = true;
                                }
                            }
                        }
                        // && binds before ||, so the flag is true when the IDU's direct upstream
                        // is a Parallel ModeCvert4 or ModeCvert8, or when the combined-branch case
                        // above holds. Those IDUs hang below a converter port, so they use the
                        // vertical block pair.
                        BaseModeCvert tempUpstreamModeCvert = tempIdu.m_UpstreamDev as BaseModeCvert;
                        bool blnIsCvert2OrCvert2SC = (tempUpstreamModeCvert != null) &&
                            (tempUpstreamModeCvert.m_ModeCvertType == ModeCvertType.Parallel &&
                            (tempIdu.m_UpstreamDev.m_DevType == DevType.ModeCvert4 ||
                            tempIdu.m_UpstreamDev.m_DevType == DevType.ModeCvert8)) ||
                            blnIsAttaModeCvert2SC;
                        // Vertical pair: IDU2 at the point and PARALIST1 50 below it. Horizontal
                        // pair: IDU1 and PARALIST 50 to its right. From (300, -250) the list lands
                        // at (300, -300) in the first case and (350, -250) in the second.
                        if (blnIsCvert2OrCvert2SC)
                        {
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "IDU2", tempDic);
                            cad.SetEntityColor(tempObj, 0);
                            tempPoint.Y -= 50;
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "PARALIST1", tempDic2);
                            cad.SetEntityColor(tempObj, 0);
                        }
                        else
                        {
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "IDU1", tempDic);
                            cad.SetEntityColor(tempObj, 0);
                            tempPoint.X += 50;
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "PARALIST", tempDic2);
                            cad.SetEntityColor(tempObj, 0);
                        }
                        break;
                    case DevType.ODU:
                        break;
                    case DevType.BranchY:
                        // NAME becomes "m_DevName:model". It is empty whenever the model text is
                        // blank, even if the device has a name.
                        BranchY tempBranchY = baseConnDev as BranchY;
                        tempDic.Clear();
                        if (!tempDic.ContainsKey("NAME"))
                        {
                            tempDic.Add("NAME",
                                string.IsNullOrWhiteSpace(tempBranchY.m_strModelCustomer) ?
                                    "" :
                                    string.Format("{0}:{1}", tempBranchY.m_DevName, tempBranchY.m_strModelCustomer));
                        }
                        if (!tempDic.ContainsKey("QGGYQGYG"))
                        {
                            tempDic.Add("QGGYQGYG", string.Format("{0}/{1}/{2}", tempBranchY.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                tempBranchY.m_Pipe1.m_douGaseHigh.GetValue(pipeDimensionUnit), tempBranchY.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                        }
                        if (!tempDic.ContainsKey("GCWTS"))
                        {
                            tempDic.Add("GCWTS", string.Format("{0}{1}({2})", tempBranchY.m_Pipe1.m_douLength.GetValue(lengthUnit, 1),
                              UnitsSymbol.LengthSymbol, tempBranchY.m_Pipe1.m_iElbows));
                        }

                        // BRANCHY2_1 carries the Pipe1 label at the branch's start; Pipe1's device
                        // is drawn 50 to its right.
                        tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "BRANCHY2_1", tempDic);
                        cad.SetEntityColor(tempObj, 0);
                        tempPoint.X += 50;
                        // A BranchY nested on Pipe1 gets 25 extra units and a short bridge at Y -
                        // 25 under key "{guid}[0]Line". From start (150, -200) the bridge runs
                        // (200, -225) to (225, -225) and the nested branch is drawn at (225,
                        // -200).
                        if (tempBranchY.m_Pipe1.m_NextDev.m_DevType == DevType.BranchY)
                        {
                            string keyString = string.Format("{0}[{1}]Line", tempBranchY.m_GuidSelf, "0");
                            if (!PipingLineDic.Keys.Contains(keyString))
                            {
                                PipingLineDic.Add(keyString, new List<Point>());
                            }
                            PipingLineDic[keyString].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y - 25 });
                            tempPoint.X += 25;
                            PipingLineDic[keyString].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y - 25 });
                        }
                        // Pipe1's whole subtree is drawn before Pipe2, so Pipe2 can be placed
                        // below everything Pipe1 used.
                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, tempBranchY.m_Pipe1.m_NextDev, tempPoint);
                        // The Pipe1 subtree height is computed from the device graph alone, not
                        // from what was drawn, and it sets how far down the Pipe2 row starts.
                        int pipingHeight = CalculatePipingHeight_HeatRec(tempBranchY.m_Pipe1.m_NextDev);
                        string strKeyStr = string.Format("{0}[{1}]Line", tempBranchY.m_GuidSelf, "1");
                        if (!PipingLineDic.Keys.Contains(strKeyStr))
                        {
                            PipingLineDic.Add(strKeyStr, new List<Point>());
                        }
                        // The vertical feed "{guid}[1]Line" runs at X + 25 from Y - 50 down to Y -
                        // height. Worked example: start (150, -200) with Pipe1 leading to a
                        // BranchY of two IDUs gives height 100. The line runs (175, -250) to (175,
                        // -300), MARKETL1_1 goes at (150, -300) and Pipe2's device at (200, -300).
                        // With a single IDU, height 50 makes both points (175, -250).
                        tempPoint.X = startPoint.X;
                        tempPoint.Y = startPoint.Y;
                        tempPoint.X += 25;
                        PipingLineDic[strKeyStr].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y - 50 });
                        tempPoint.Y -= pipingHeight;
                        PipingLineDic[strKeyStr].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                        // Cleared so the Pipe2 marker carries only Pipe2's values.
                        tempDic.Clear();
                        if (!tempDic.ContainsKey("QGGYQGYG"))
                        {
                            tempDic.Add("QGGYQGYG", string.Format("{0}/{1}/{2}", tempBranchY.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit),
                                tempBranchY.m_Pipe2.m_douGaseHigh.GetValue(pipeDimensionUnit), tempBranchY.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                        }
                        if (!tempDic.ContainsKey("GCWTS"))
                        {
                            tempDic.Add("GCWTS", string.Format("{0}{1}({2})", tempBranchY.m_Pipe2.m_douLength.GetValue(lengthUnit, 1),
                              UnitsSymbol.LengthSymbol, tempBranchY.m_Pipe2.m_iElbows));
                        }
                        // Back to the branch's X for the marker, then 50 right for Pipe2's device.
                        tempPoint.X -= 25;
                        tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "MARKETL1_1", tempDic);
                        cad.SetEntityColor(tempObj, 0);
                        tempPoint.X += 50;
                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, tempBranchY.m_Pipe2.m_NextDev, tempPoint);
                        break;
                    case DevType.BranchT4:
                        break;
                    case DevType.BranchT8:
                        break;
                    case DevType.BranchYCombined:
                        // A combined branch has one downstream device, reached through m_ToIDU.
                        BranchCombined tempBranchCombined = baseConnDev as BranchCombined;
                        tempDic.Clear();
                        if (!tempDic.ContainsKey("NAME"))
                        {
                            tempDic.Add("NAME",
                                string.IsNullOrWhiteSpace(tempBranchCombined.m_strModelCustomer) ?
                                    "" :
                                    tempBranchCombined.m_strModelCustomer);
                        }
                        BaseModeCvert cur_baseModeCvert = tempBranchCombined.m_UpstreamDev as BaseModeCvert;
                        // && binds before ||. The branch is drawn horizontally (BRANCHCOMBINED1,
                        // next device 50 right) when its upstream is a Series converter or any
                        // ModeCvert2. Otherwise it uses BRANCHCOMBINED2 with the next device 50
                        // below. A null cast affects only the Series test; the ModeCvert2 test
                        // reads m_UpstreamDev directly.
                        if (cur_baseModeCvert != null && cur_baseModeCvert.m_ModeCvertType == ModeCvertType.Series ||
                            tempBranchCombined.m_UpstreamDev.m_DevType == DevType.ModeCvert2)
                        {
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "BRANCHCOMBINED1", tempDic);
                            cad.SetEntityColor(tempObj, 0);
                            tempPoint.X += 50;
                        }
                        else
                        {
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "BRANCHCOMBINED2", tempDic);
                            cad.SetEntityColor(tempObj, 0);
                            tempPoint.Y -= 50;
                        }
                        // m_ToIDU.m_NextDev must not be null, because the recursive call reads its
                        // type straight away.
                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, tempBranchCombined.m_ToIDU.m_NextDev, tempPoint);

                        break;
                    case DevType.ModeCvert1:
                        // Both ModeCvert1 modes label Pipe1 with "QGYG" (m_douGaseLow /
                        // m_douLiquid, two values) and "GCYTS". Parallel draws MODECVERT1; Series
                        // draws MODECVERT1_SC and also chains to the next converter below.
                        ModeCvert1 modeCvert1;
                        modeCvert1 = baseConnDev as ModeCvert1;

                        tempDic.Clear();
                        // Parallel: a single port whose device sits 50 to the right.
                        if (modeCvert1.m_ModeCvertType == ModeCvertType.Parallel)
                        {
                            if (!tempDic.ContainsKey("NAME"))
                            {
                                tempDic.Add("NAME",
                                    string.IsNullOrWhiteSpace(modeCvert1.m_ModeConverter.m_ModeCvertModelCustomer) ?
                                        "" :
                                        string.Format("{0}:{1}", modeCvert1.m_DevName, modeCvert1.m_ModeConverter.m_ModeCvertModelCustomer));
                            }
                            if (!tempDic.ContainsKey("QGYG"))
                            {
                                tempDic.Add("QGYG", string.Format("{0}/{1}",
                                    modeCvert1.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert1.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCYTS"))
                            {
                                tempDic.Add("GCYTS", string.Format("{0}{1}({2})",
                                    modeCvert1.m_Pipe1.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert1.m_Pipe1.m_iElbows));
                            }
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "MODECVERT1", tempDic);
                            cad.SetEntityColor(tempObj, 0);
                            tempPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, modeCvert1.m_Pipe1.m_NextDev, tempPoint);
                        }
                        else
                        {
                            if (!tempDic.ContainsKey("NAME"))
                            {
                                tempDic.Add("NAME",
                                    string.IsNullOrWhiteSpace(modeCvert1.m_ModeConverter.m_ModeCvertModelCustomer) ?
                                        "" :
                                        string.Format("{0}:{1}", modeCvert1.m_DevName, modeCvert1.m_ModeConverter.m_ModeCvertModelCustomer));
                            }
                            if (!tempDic.ContainsKey("QGYG"))
                            {
                                tempDic.Add("QGYG", string.Format("{0}/{1}",
                                    modeCvert1.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert1.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCYTS"))
                            {
                                tempDic.Add("GCYTS", string.Format("{0}{1}({2})",
                                    modeCvert1.m_Pipe1.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert1.m_Pipe1.m_iElbows));
                            }
                            // "QGYG_SC" lists m_Pipe_Next's values as high gas, low gas, liquid.
                            // The high-gas value comes first here, unlike in "QGGYQGYG".
                            if (!tempDic.ContainsKey("QGYG_SC"))
                            {
                                tempDic.Add("QGYG_SC", string.Format("{0}/{1}/{2}",
                                    modeCvert1.m_Pipe_Next.m_douGaseHigh.GetValue(pipeDimensionUnit),
                                    modeCvert1.m_Pipe_Next.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert1.m_Pipe_Next.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCYTS_SC"))
                            {
                                tempDic.Add("GCYTS_SC", string.Format("{0}{1}({2})",
                                    modeCvert1.m_Pipe_Next.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert1.m_Pipe_Next.m_iElbows));
                            }
                            // Pipe1's device is drawn first, 50 right. The series line afterwards
                            // needs Pipe1's subtree height to know how far down the next converter
                            // goes.
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "MODECVERT1_SC", tempDic);
                            cad.SetEntityColor(tempObj, 0);
                            tempPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, modeCvert1.m_Pipe1.m_NextDev, tempPoint);
                            // The key uses the guid of the device after m_Pipe_Next with the tag
                            // "[0]pipeModeCvertSeries".
                            string strKey_ModeCvert2Serial = string.Format("{0}[{1}]pipeModeCvertSeries",
                                modeCvert1.m_Pipe_Next.m_NextDev.m_GuidSelf, "0");
                            if (!PipingLineDic.Keys.Contains(strKey_ModeCvert2Serial))
                            {
                                PipingLineDic.Add(strKey_ModeCvert2Serial, new List<Point>());
                            }
                            // Worked example: start (150, -200) with a Pipe1 subtree of height
                            // 100. The first point is (200, -275), LINE goes at (200, -300), the
                            // second point is (200, -325) and the next converter is drawn at (250,
                            // -300). With height 50 both points are (200, -275).
                            PipingLineDic[strKey_ModeCvert2Serial].Add(new Point()
                            {
                                X = startPoint.X + 50,
                                Y = startPoint.Y - 75
                            });
                            int tempModeCvert1SCHeight = CalculatePipingHeight_HeatRec(modeCvert1.m_Pipe1.m_NextDev);
                            tempPoint.Y -= tempModeCvert1SCHeight;
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE", new Dictionary<string, string>());
                            cad.SetEntityColor(tempObj, 0);
                            PipingLineDic[strKey_ModeCvert2Serial].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y - 25 });
                            tempPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, modeCvert1.m_Pipe_Next.m_NextDev, tempPoint);
                        }

                        break;
                    // Both ModeCvert2 modes handle Pipe1 and Pipe2 the same way; Series also
                    // labels and chains m_Pipe_Next. In each mode the converter block is inserted
                    // last, after every port label has been added to tempDic.
                    case DevType.ModeCvert2:
                        ModeCvert2 modeCvert2;
                        modeCvert2 = baseConnDev as ModeCvert2;
                        tempDic.Clear();
                        if (modeCvert2.m_ModeCvertType == ModeCvertType.Parallel)
                        {
                            if (!tempDic.ContainsKey("NAME"))
                            {
                                tempDic.Add("NAME",
                                    string.IsNullOrWhiteSpace(modeCvert2.m_ModeConverter.m_ModeCvertModelCustomer) ?
                                        "" :
                                        string.Format("{0}:{1}", modeCvert2.m_DevName, modeCvert2.m_ModeConverter.m_ModeCvertModelCustomer));
                            }
                            // When Pipe1 goes into a BranchYCombined, both ports feed that one
                            // combined device. Both port labels are written, a single recursion
                            // draws the combined device 50 right, and Pipe2 is skipped below.
                            if (modeCvert2.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
                            {
                                if (!tempDic.ContainsKey("QGYG1"))
                                {
                                    tempDic.Add("QGYG1", string.Format("{0}/{1}",
                                        modeCvert2.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                        modeCvert2.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                                }
                                if (!tempDic.ContainsKey("GCWTS1"))
                                {
                                    tempDic.Add("GCWTS1", string.Format("{0}{1}({2})",
                                        modeCvert2.m_Pipe1.m_douLength.GetValue(lengthUnit, 1),
                                        UnitsSymbol.LengthSymbol,
                                        modeCvert2.m_Pipe1.m_iElbows));
                                }
                                if (!tempDic.ContainsKey("QGYG2"))
                                {
                                    tempDic.Add("QGYG2", string.Format("{0}/{1}",
                                        modeCvert2.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit),
                                        modeCvert2.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                                }
                                if (!tempDic.ContainsKey("GCWTS2"))
                                {
                                    tempDic.Add("GCWTS2", string.Format("{0}{1}({2})",
                                        modeCvert2.m_Pipe2.m_douLength.GetValue(lengthUnit, 1),
                                        UnitsSymbol.LengthSymbol,
                                        modeCvert2.m_Pipe2.m_iElbows));
                                }
                                // The combined device goes right beside the converter; its
                                // orientation comes from the BranchYCombined case.
                                tempPoint.X += 50;
                                DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys,
                                    modeCvert2.m_Pipe1.m_NextDev, tempPoint);
                            }
                            else
                            {
                                if (!tempDic.ContainsKey("QGYG1"))
                                {
                                    tempDic.Add("QGYG1", string.Format("{0}/{1}",
                                        modeCvert2.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                        modeCvert2.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                                }
                                if (!tempDic.ContainsKey("GCWTS1"))
                                {
                                    tempDic.Add("GCWTS1", string.Format("{0}{1}({2})",
                                        modeCvert2.m_Pipe1.m_douLength.GetValue(lengthUnit, 1),
                                        UnitsSymbol.LengthSymbol,
                                        modeCvert2.m_Pipe1.m_iElbows));
                                }
                                // Otherwise a LINE block goes 50 right, receiving the current
                                // tempDic, and Pipe1's device goes 100 right.
                                Dictionary<string, string> tempDicIndoorPipeLine = new Dictionary<string, string>();

                                tempPoint.X += 50;
                                tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE", tempDic);
                                cad.SetEntityColor(tempObj, 0);
                                tempPoint.X += 50;
                                DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys,
                                    modeCvert2.m_Pipe1.m_NextDev, tempPoint);
                            }
                            // Pipe2 gets its own row below Pipe1 unless it feeds a
                            // BranchYCombined, which Pipe1's handling already covers.
                            if (modeCvert2.m_Pipe2.m_NextDev.m_DevType != DevType.BranchYCombined)
                            {
                                if (!tempDic.ContainsKey("QGYG2"))
                                {
                                    tempDic.Add("QGYG2", string.Format("{0}/{1}",
                                        modeCvert2.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit),
                                        modeCvert2.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                                }
                                if (!tempDic.ContainsKey("GCWTS2"))
                                {
                                    tempDic.Add("GCWTS2", string.Format("{0}{1}({2})",
                                        modeCvert2.m_Pipe2.m_douLength.GetValue(lengthUnit, 1),
                                        UnitsSymbol.LengthSymbol,
                                        modeCvert2.m_Pipe2.m_iElbows));
                                }
                                // The Pipe2 row starts at (start.X + 50, start.Y - 50).
                                tempPoint.X = startPoint.X;
                                tempPoint.Y = startPoint.Y;
                                tempPoint.X += 50;
                                tempPoint.Y -= 50;
                                // If Pipe1's subtree is no taller than 50, a plain LINE block
                                // reaches Pipe2's device. Otherwise a POLYL1 block and a vertical
                                // line drop Pipe2's device below Pipe1's subtree.
                                int modeCvert2Pipe1Height = CalculatePipingHeight_HeatRec(modeCvert2.m_Pipe1.m_NextDev);
                                if (Math.Abs(tempPoint.Y - startPoint.Y) >= modeCvert2Pipe1Height)
                                {
                                    tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE", new Dictionary<string, string>());
                                    cad.SetEntityColor(tempObj, 0);
                                    tempPoint.X += 50;
                                    DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys,
                                        modeCvert2.m_Pipe2.m_NextDev, tempPoint);
                                }
                                else
                                {
                                    // Worked example for Parallel: start (150, -200) with Pipe1
                                    // height 150. POLYL1 goes at (200, -250), the line runs (225,
                                    // -300) to (225, -350), POLYL2 goes at (225, -350) and Pipe2's
                                    // device at (275, -350).
                                    tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "POLYL1", tempDic);
                                    cad.SetEntityColor(tempObj, 0);
                                    tempPoint.Y -= 50;
                                    // The format string has a literal "[1]" and no {1}
                                    // placeholder, so the key is "{guid}[1]ModeCover2_Pipe_Line"
                                    // and the "1" argument is not in it.
                                    string strKey_Cvert2Pipe2 = string.Format("{0}[1]ModeCover2_Pipe_Line",
                                        modeCvert2.m_GuidSelf,
                                        "1");
                                    tempPoint.X += 25;
                                    if (!PipingLineDic.Keys.Contains(strKey_Cvert2Pipe2))
                                    {
                                        PipingLineDic.Add(strKey_Cvert2Pipe2, new List<Point>());
                                    }
                                    PipingLineDic[strKey_Cvert2Pipe2].Add(new Point()
                                    {
                                        X = tempPoint.X,
                                        Y = tempPoint.Y
                                    });
                                    tempPoint.Y = startPoint.Y - modeCvert2Pipe1Height;
                                    PipingLineDic[strKey_Cvert2Pipe2].Add(new Point()
                                    {
                                        X = tempPoint.X,
                                        Y = tempPoint.Y
                                    });

                                    tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "POLYL2", new Dictionary<string, string>());
                                    cad.SetEntityColor(tempObj, 0);
                                    tempPoint.X += 50;
                                    DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys,
                                        modeCvert2.m_Pipe2.m_NextDev, tempPoint);
                                }
                            }
                            // The converter block goes back at the start, carrying every label
                            // collected above, including Pipe2's labels added inside the branch.
                            tempPoint.X = startPoint.X;
                            tempPoint.Y = startPoint.Y;
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "MODECVERT2", tempDic);
                            cad.SetEntityColor(tempObj, 0);
                        }
                        else
                        {
                            // Series mode: the same port handling as Parallel, then the
                            // m_Pipe_Next chain and the MODECVERT2_SC block.
                            if (!tempDic.ContainsKey("NAME"))
                            {
                                tempDic.Add("NAME",
                                    string.IsNullOrWhiteSpace(modeCvert2.m_ModeConverter.m_ModeCvertModelCustomer) ?
                                        "" :
                                        string.Format("{0}:{1}", modeCvert2.m_DevName, modeCvert2.m_ModeConverter.m_ModeCvertModelCustomer));
                            }
                            // As in Parallel, a combined device on Pipe1 takes both ports and sits
                            // 50 right of the converter.
                            if (modeCvert2.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
                            {
                                if (!tempDic.ContainsKey("QGYG1"))
                                {
                                    tempDic.Add("QGYG1", string.Format("{0}/{1}",
                                        modeCvert2.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                        modeCvert2.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                                }
                                if (!tempDic.ContainsKey("GCWTS1"))
                                {
                                    tempDic.Add("GCWTS1", string.Format("{0}{1}({2})",
                                        modeCvert2.m_Pipe1.m_douLength.GetValue(lengthUnit, 1),
                                        UnitsSymbol.LengthSymbol,
                                        modeCvert2.m_Pipe1.m_iElbows));
                                }
                                if (!tempDic.ContainsKey("QGYG2"))
                                {
                                    tempDic.Add("QGYG2", string.Format("{0}/{1}",
                                        modeCvert2.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit),
                                        modeCvert2.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                                }
                                if (!tempDic.ContainsKey("GCWTS2"))
                                {
                                    tempDic.Add("GCWTS2", string.Format("{0}{1}({2})",
                                        modeCvert2.m_Pipe2.m_douLength.GetValue(lengthUnit, 1),
                                        UnitsSymbol.LengthSymbol,
                                        modeCvert2.m_Pipe2.m_iElbows));
                                }
                                tempPoint.X += 50;
                                DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys,
                                    modeCvert2.m_Pipe1.m_NextDev, tempPoint);
                            }
                            else
                            {
                                if (!tempDic.ContainsKey("QGYG1"))
                                {
                                    tempDic.Add("QGYG1", string.Format("{0}/{1}",
                                        modeCvert2.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                        modeCvert2.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                                }
                                if (!tempDic.ContainsKey("GCWTS1"))
                                {
                                    tempDic.Add("GCWTS1", string.Format("{0}{1}({2})",
                                        modeCvert2.m_Pipe1.m_douLength.GetValue(lengthUnit, 1),
                                        UnitsSymbol.LengthSymbol,
                                        modeCvert2.m_Pipe1.m_iElbows));
                                }
                                Dictionary<string, string> tempDicIndoorPipeLine = new Dictionary<string, string>();

                                tempPoint.X += 50;
                                tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE", tempDic);
                                cad.SetEntityColor(tempObj, 0);
                                tempPoint.X += 50;
                                DrawPipingXIndoor_HeatRec_RecursiveFunction(
                                    pipingRecSys, modeCvert2.m_Pipe1.m_NextDev, tempPoint);
                            }
                            // Pipe2's own row, skipped when it feeds a BranchYCombined.
                            if (modeCvert2.m_Pipe2.m_NextDev.m_DevType != DevType.BranchYCombined)
                            {
                                if (!tempDic.ContainsKey("QGYG2"))
                                {
                                    tempDic.Add("QGYG2", string.Format("{0}/{1}",
                                        modeCvert2.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit),
                                        modeCvert2.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                                }
                                if (!tempDic.ContainsKey("GCWTS2"))
                                {
                                    tempDic.Add("GCWTS2", string.Format("{0}{1}({2})",
                                        modeCvert2.m_Pipe2.m_douLength.GetValue(lengthUnit, 1),
                                        UnitsSymbol.LengthSymbol,
                                        modeCvert2.m_Pipe2.m_iElbows));
                                }
                                tempPoint.X = startPoint.X;
                                tempPoint.Y = startPoint.Y;
                                tempPoint.X += 50;
                                tempPoint.Y -= 50;
                                int modeCvert2Pipe1Height = CalculatePipingHeight_HeatRec(modeCvert2.m_Pipe1.m_NextDev);
                                if (Math.Abs(tempPoint.Y - startPoint.Y) >= modeCvert2Pipe1Height)
                                {
                                    tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE", new Dictionary<string, string>());
                                    cad.SetEntityColor(tempObj, 0);
                                    tempPoint.X += 50;
                                    DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys,
                                        modeCvert2.m_Pipe2.m_NextDev, tempPoint);
                                }
                                else
                                {
                                    // Here the line's X is tempPoint.X + 25, but tempPoint.X
                                    // itself is not moved. So POLYL2 sits at start.X + 50 and
                                    // Pipe2's device at start.X + 100. From start (150, -200) with
                                    // Pipe1 height 150: POLYL1 at (200, -250), line (225, -300) to
                                    // (225, -350), POLYL2 at (200, -350), device at (250, -350).
                                    tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "POLYL1", tempDic);
                                    cad.SetEntityColor(tempObj, 0);
                                    tempPoint.Y -= 50;
                                    string strKey_Cvert2Pipe2 = string.Format("{0}[1]ModeCover2_Pipe_Line",
                                        modeCvert2.m_GuidSelf,
                                        "1");
                                    if (!PipingLineDic.Keys.Contains(strKey_Cvert2Pipe2))
                                    {
                                        PipingLineDic.Add(strKey_Cvert2Pipe2, new List<Point>());
                                    }
                                    PipingLineDic[strKey_Cvert2Pipe2].Add(new Point()
                                    {
                                        X = tempPoint.X + 25,
                                        Y = tempPoint.Y
                                    });
                                    tempPoint.Y = startPoint.Y - modeCvert2Pipe1Height;
                                    PipingLineDic[strKey_Cvert2Pipe2].Add(new Point()
                                    {
                                        X = tempPoint.X + 25,
                                        Y = tempPoint.Y
                                    });

                                    tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "POLYL2", new Dictionary<string, string>());
                                    cad.SetEntityColor(tempObj, 0);
                                    tempPoint.X += 50;
                                    DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys,
                                        modeCvert2.m_Pipe2.m_NextDev, tempPoint);
                                }
                                // Both paths leave X at start.X + 100; stepping back 50 returns it
                                // to start.X + 50 for the series line.
                                tempPoint.X -= 50;
                            }
                            // The series labels for m_Pipe_Next use the key "GCWTS_SC", while
                            // ModeCvert1 uses "GCYTS_SC".
                            if (!tempDic.ContainsKey("QGYG_SC"))
                            {
                                tempDic.Add("QGYG_SC", string.Format("{0}/{1}/{2}",
                                    modeCvert2.m_Pipe_Next.m_douGaseHigh.GetValue(pipeDimensionUnit),
                                    modeCvert2.m_Pipe_Next.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert2.m_Pipe_Next.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS_SC"))
                            {
                                tempDic.Add("GCWTS_SC", string.Format("{0}{1}({2})",
                                    modeCvert2.m_Pipe_Next.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert2.m_Pipe_Next.m_iElbows));
                            }
                            // The series block goes at the original start, after all labels are
                            // present.
                            tempObj = cad.InsertBlock(Layer.Layer0, startPoint.X, startPoint.Y, "MODECVERT2_SC", tempDic);
                            cad.SetEntityColor(tempObj, 0);

                            // The first point is (start.X + 50, start.Y - 125). The second point
                            // is placed after dropping from tempPoint by Pipe2's subtree height.
                            // If Pipe2 fed a combined device, tempPoint is still on Pipe1's row.
                            string strKey_ModeCvert2Serial = string.Format("{0}[{1}]pipeModeCvertSeries",
                                modeCvert2.m_Pipe_Next.m_NextDev.m_GuidSelf, "0");
                            if (!PipingLineDic.Keys.Contains(strKey_ModeCvert2Serial))
                            {
                                PipingLineDic.Add(strKey_ModeCvert2Serial, new List<Point>());
                            }
                            PipingLineDic[strKey_ModeCvert2Serial].Add(new Point()
                            {
                                X = startPoint.X + 50,
                                Y = startPoint.Y - 125
                            });
                            // Worked example from the LINE path with start (150, -200): tempPoint
                            // is (200, -250). A Pipe2 height of 100 puts LINE at (200, -350), the
                            // second point at (200, -375) and the next converter at (250, -350).
                            int tempModeCvert2SCHeight = CalculatePipingHeight_HeatRec(modeCvert2.m_Pipe2.m_NextDev);
                            tempPoint.Y -= tempModeCvert2SCHeight;
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE", new Dictionary<string, string>());
                            cad.SetEntityColor(tempObj, 0);
                            PipingLineDic[strKey_ModeCvert2Serial].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y - 25 });
                            tempPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, modeCvert2.m_Pipe_Next.m_NextDev, tempPoint);
                        }
                        break;
                    // ModeCvert4 labels four ports with "QGYG1".."QGYG4" (low gas / liquid) and
                    // "GCWTS1".."GCWTS4". Parallel hangs the ports below the block; Series fans
                    // them out row by row and chains to the next converter.
                    case DevType.ModeCvert4:
                        ModeCvert4 modeCvert4;
                        modeCvert4 = baseConnDev as ModeCvert4;
                        tempDic.Clear();
                        if (modeCvert4.m_ModeCvertType == ModeCvertType.Parallel)
                        {
                            if (!tempDic.ContainsKey("NAME"))
                            {
                                tempDic.Add("NAME",
                                    string.IsNullOrWhiteSpace(modeCvert4.m_ModeConverter.m_ModeCvertModelCustomer) ?
                                        "" :
                                        string.Format("{0}:{1}", modeCvert4.m_DevName, modeCvert4.m_ModeConverter.m_ModeCvertModelCustomer));
                            }
                            if (!tempDic.ContainsKey("QGYG1"))
                            {
                                tempDic.Add("QGYG1", string.Format("{0}/{1}",
                                    modeCvert4.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert4.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS1"))
                            {
                                tempDic.Add("GCWTS1", string.Format("{0}{1}({2})",
                                    modeCvert4.m_Pipe1.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert4.m_Pipe1.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG2"))
                            {
                                tempDic.Add("QGYG2", string.Format("{0}/{1}",
                                    modeCvert4.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert4.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS2"))
                            {
                                tempDic.Add("GCWTS2", string.Format("{0}{1}({2})",
                                    modeCvert4.m_Pipe2.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert4.m_Pipe2.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG3"))
                            {
                                tempDic.Add("QGYG3", string.Format("{0}/{1}",
                                    modeCvert4.m_Pipe3.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert4.m_Pipe3.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS3"))
                            {
                                tempDic.Add("GCWTS3", string.Format("{0}{1}({2})",
                                    modeCvert4.m_Pipe3.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert4.m_Pipe3.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG4"))
                            {
                                tempDic.Add("QGYG4", string.Format("{0}/{1}",
                                    modeCvert4.m_Pipe4.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert4.m_Pipe4.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS4"))
                            {
                                tempDic.Add("GCWTS4", string.Format("{0}{1}({2})",
                                    modeCvert4.m_Pipe4.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert4.m_Pipe4.m_iElbows));
                            }
                            // The block goes first, then the ports are laid right to left on the
                            // row 50 below: Pipe4 at start.X + 150, Pipe3 at + 100, Pipe2 at + 50,
                            // Pipe1 at start.X. Each call receives a copy of tempPoint.
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "MODECVERT4", tempDic);
                            cad.SetEntityColor(tempObj, 0);

                            // The running height is threaded through all four port calls. Each
                            // call returns either the larger of the old and new heights or a sum,
                            // and the next port uses it to push a combined device or nested
                            // subtree below what is already drawn to its right.
                            int tempHeight = 0;

                            tempPoint.X += 150;
                            tempPoint.Y -= 50;
                            // preCupipe is the port just to the right, or null for the rightmost
                            // one. A combined device shared by two adjacent ports is drawn only
                            // once, when the left port of the pair is reached.
                            tempHeight = ModeCvertPipingHeightCal(pipingRecSys, modeCvert4.m_Pipe4, null, tempHeight, tempPoint);

                            tempPoint.X -= 50;
                            tempHeight = ModeCvertPipingHeightCal(pipingRecSys, modeCvert4.m_Pipe3, modeCvert4.m_Pipe4, tempHeight, tempPoint);

                            tempPoint.X -= 50;
                            tempHeight = ModeCvertPipingHeightCal(pipingRecSys, modeCvert4.m_Pipe2, modeCvert4.m_Pipe3, tempHeight, tempPoint);

                            tempPoint.X -= 50;
                            tempHeight = ModeCvertPipingHeightCal(pipingRecSys, modeCvert4.m_Pipe1, modeCvert4.m_Pipe2, tempHeight, tempPoint);
                        }
                        else
                        {
                            if (!tempDic.ContainsKey("NAME"))
                            {
                                tempDic.Add("NAME",
                                    string.IsNullOrWhiteSpace(modeCvert4.m_ModeConverter.m_ModeCvertModelCustomer) ?
                                        "" :
                                        string.Format("{0}:{1}", modeCvert4.m_DevName, modeCvert4.m_ModeConverter.m_ModeCvertModelCustomer));
                            }
                            if (!tempDic.ContainsKey("QGYG1"))
                            {
                                tempDic.Add("QGYG1", string.Format("{0}/{1}",
                                    modeCvert4.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert4.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS1"))
                            {
                                tempDic.Add("GCWTS1", string.Format("{0}{1}({2})",
                                    modeCvert4.m_Pipe1.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert4.m_Pipe1.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG2"))
                            {
                                tempDic.Add("QGYG2", string.Format("{0}/{1}",
                                    modeCvert4.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert4.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS2"))
                            {
                                tempDic.Add("GCWTS2", string.Format("{0}{1}({2})",
                                    modeCvert4.m_Pipe2.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert4.m_Pipe2.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG3"))
                            {
                                tempDic.Add("QGYG3", string.Format("{0}/{1}",
                                    modeCvert4.m_Pipe3.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert4.m_Pipe3.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS3"))
                            {
                                tempDic.Add("GCWTS3", string.Format("{0}{1}({2})",
                                    modeCvert4.m_Pipe3.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert4.m_Pipe3.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG4"))
                            {
                                tempDic.Add("QGYG4", string.Format("{0}/{1}",
                                    modeCvert4.m_Pipe4.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert4.m_Pipe4.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS4"))
                            {
                                tempDic.Add("GCWTS4", string.Format("{0}{1}({2})",
                                    modeCvert4.m_Pipe4.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert4.m_Pipe4.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG_SC"))
                            {
                                tempDic.Add("QGYG_SC", string.Format("{0}/{1}/{2}",
                                    modeCvert4.m_Pipe_Next.m_douGaseHigh.GetValue(pipeDimensionUnit),
                                    modeCvert4.m_Pipe_Next.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert4.m_Pipe_Next.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS_SC"))
                            {
                                tempDic.Add("GCWTS_SC", string.Format("{0}{1}({2})",
                                    modeCvert4.m_Pipe_Next.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert4.m_Pipe_Next.m_iElbows));
                            }
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "MODECVERT4_SC", tempDic);
                            cad.SetEntityColor(tempObj, 0);

                            int pipeHeigt = 0;
                            int pipeWigth = 0;
                            // The ports are laid bottom up: Pipe4's row is at start.Y - 150 and
                            // each later port is 50 higher. Each one starts further right by the
                            // width of the previous port's subtree. pipeToParentPointX, fixed at
                            // start.X + 50, is the shared left end of every port's feed line.
                            tempPoint.X += 50;
                            tempPoint.Y -= 150;
                            int pipeToParentPointX = tempPoint.X;
                            // Suffixes go "0", "1", "0", "1" for Pipe4 down to Pipe1, and each key
                            // includes the downstream device's guid. Two ports with the same
                            // downstream device and the same suffix add their points to one list.
                            string strKey_Cvert4Pipe4ToParent = string.Format("{0}[{1}]pipeModeCvertToDownStream",
                                modeCvert4.m_Pipe4.m_NextDev.m_GuidSelf,
                                "0");
                            if (!PipingLineDic.Keys.Contains(strKey_Cvert4Pipe4ToParent))
                            {
                                PipingLineDic.Add(strKey_Cvert4Pipe4ToParent, new List<Point>());
                            }
                            // Pipe4's feed line has both ends at X start.X + 50, since no width
                            // has been added yet, so its two points coincide.
                            PipingLineDic[strKey_Cvert4Pipe4ToParent].Add(new Point()
                            {
                                X = pipeToParentPointX,
                                Y = tempPoint.Y - 25
                            });
                            PipingLineDic[strKey_Cvert4Pipe4ToParent].Add(new Point()
                            {
                                X = tempPoint.X,
                                Y = tempPoint.Y - 25
                            });
                            // The port is drawn at the current point; the returned height is not
                            // used in the layout below.
                            pipeHeigt = ModeCvertPipingHeightCal(pipingRecSys, modeCvert4.m_Pipe4, null, 0, tempPoint);
                            // Worked example: Pipe4 leading to a BranchY of two IDUs gives width
                            // 100 + 50 = 150. Pipe3 then starts at start.X + 200 on the row
                            // start.Y - 100.
                            pipeWigth = CalculatePipingWidth_HeatRec(modeCvert4.m_Pipe4.m_NextDev);
                            tempPoint.X += pipeWigth;
                            tempPoint.Y += 50;


                            // Pipe3's feed line runs at its row's Y - 25 from the shared left X to
                            // its shifted start.
                            string strKey_Cvert4Pipe3ToParent = string.Format("{0}[{1}]pipeModeCvertToDownStream",
                               modeCvert4.m_Pipe3.m_NextDev.m_GuidSelf,
                               "1");
                            if (!PipingLineDic.Keys.Contains(strKey_Cvert4Pipe3ToParent))
                            {
                                PipingLineDic.Add(strKey_Cvert4Pipe3ToParent, new List<Point>());
                            }
                            PipingLineDic[strKey_Cvert4Pipe3ToParent].Add(new Point()
                            {
                                X = pipeToParentPointX,
                                Y = tempPoint.Y - 25
                            });
                            PipingLineDic[strKey_Cvert4Pipe3ToParent].Add(new Point()
                            {
                                X = tempPoint.X,
                                Y = tempPoint.Y - 25
                            });


                            pipeHeigt = ModeCvertPipingHeightCal(pipingRecSys, modeCvert4.m_Pipe3, modeCvert4.m_Pipe4, 0, tempPoint);
                            pipeWigth = CalculatePipingWidth_HeatRec(modeCvert4.m_Pipe3.m_NextDev);
                            tempPoint.X += pipeWigth;
                            tempPoint.Y += 50;


                            string strKey_Cvert4Pipe2 = string.Format("{0}[{1}]pipeModeCvertToDownStream",
                               modeCvert4.m_Pipe2.m_NextDev.m_GuidSelf,
                               "0");
                            if (!PipingLineDic.Keys.Contains(strKey_Cvert4Pipe2))
                            {
                                PipingLineDic.Add(strKey_Cvert4Pipe2, new List<Point>());
                            }
                            PipingLineDic[strKey_Cvert4Pipe2].Add(new Point()
                            {
                                X = pipeToParentPointX,
                                Y = tempPoint.Y - 25
                            });
                            PipingLineDic[strKey_Cvert4Pipe2].Add(new Point()
                            {
                                X = tempPoint.X,
                                Y = tempPoint.Y - 25
                            });

                            pipeHeigt = ModeCvertPipingHeightCal(pipingRecSys, modeCvert4.m_Pipe2, modeCvert4.m_Pipe3, 0, tempPoint);
                            pipeWigth = CalculatePipingWidth_HeatRec(modeCvert4.m_Pipe2.m_NextDev);
                            tempPoint.X += pipeWigth;
                            tempPoint.Y += 50;

                            string strKey_Cvert4Pipe1 = string.Format("{0}[{1}]pipeModeCvertToDownStream",
                                modeCvert4.m_Pipe1.m_NextDev.m_GuidSelf,
                                "1");
                            if (!PipingLineDic.Keys.Contains(strKey_Cvert4Pipe1))
                            {
                                PipingLineDic.Add(strKey_Cvert4Pipe1, new List<Point>());
                            }
                            PipingLineDic[strKey_Cvert4Pipe1].Add(new Point()
                            {
                                X = pipeToParentPointX,
                                Y = tempPoint.Y - 25
                            });
                            PipingLineDic[strKey_Cvert4Pipe1].Add(new Point()
                            {
                                X = tempPoint.X,
                                Y = tempPoint.Y - 25
                            });
                            pipeHeigt = ModeCvertPipingHeightCal(pipingRecSys, modeCvert4.m_Pipe1, modeCvert4.m_Pipe2, 0, tempPoint);

                            // After the four ports Y has returned to start.Y. Moving back to the
                            // shared X and down 150 gives the series-line position.
                            tempPoint.X = pipeToParentPointX;
                            tempPoint.Y -= 150;
                            string strKey_ModeCvert4Serial = string.Format("{0}[{1}]pipeModeCvertSeries",
                                modeCvert4.m_Pipe_Next.m_NextDev.m_GuidSelf, "0");
                            if (!PipingLineDic.Keys.Contains(strKey_ModeCvert4Serial))
                            {
                                PipingLineDic.Add(strKey_ModeCvert4Serial, new List<Point>());
                            }
                            // The first point is (start.X + 50, start.Y - 225).
                            PipingLineDic[strKey_ModeCvert4Serial].Add(new Point()
                            {
                                X = startPoint.X + 50,
                                Y = startPoint.Y - 225
                            });

                            // The drop below that uses Pipe4's subtree height. With height 100,
                            // LINE goes at (start.X + 50, start.Y - 250), the second point is at
                            // start.Y - 275 and the next converter at (start.X + 100, start.Y -
                            // 250).
                            int tempModeCvert4SCHeight = CalculatePipingHeight_HeatRec(modeCvert4.m_Pipe4.m_NextDev);
                            tempPoint.Y -= tempModeCvert4SCHeight;
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE", new Dictionary<string, string>());
                            cad.SetEntityColor(tempObj, 0);
                            PipingLineDic[strKey_ModeCvert4Serial].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y - 25 });
                            tempPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, modeCvert4.m_Pipe_Next.m_NextDev, tempPoint);
                        }
                        break;
                    // ModeCvert8 follows ModeCvert4 with eight ports, "QGYG1".."QGYG8" and
                    // "GCWTS1".."GCWTS8", using 350 where ModeCvert4 uses 150.
                    case DevType.ModeCvert8:
                        ModeCvert8 modeCvert8;
                        modeCvert8 = baseConnDev as ModeCvert8;
                        tempDic.Clear();
                        if (modeCvert8.m_ModeCvertType == ModeCvertType.Parallel)
                        {
                            if (!tempDic.ContainsKey("NAME"))
                            {
                                tempDic.Add("NAME",
                                    string.IsNullOrWhiteSpace(modeCvert8.m_ModeConverter.m_ModeCvertModelCustomer) ?
                                        "" :
                                        string.Format("{0}:{1}", modeCvert8.m_DevName, modeCvert8.m_ModeConverter.m_ModeCvertModelCustomer));
                            }
                            if (!tempDic.ContainsKey("QGYG1"))
                            {
                                tempDic.Add("QGYG1", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS1"))
                            {
                                tempDic.Add("GCWTS1", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe1.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe1.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG2"))
                            {
                                tempDic.Add("QGYG2", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS2"))
                            {
                                tempDic.Add("GCWTS2", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe2.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe2.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG3"))
                            {
                                tempDic.Add("QGYG3", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe3.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe3.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS3"))
                            {
                                tempDic.Add("GCWTS3", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe3.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe3.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG4"))
                            {
                                tempDic.Add("QGYG4", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe4.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe4.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS4"))
                            {
                                tempDic.Add("GCWTS4", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe4.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe4.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG5"))
                            {
                                tempDic.Add("QGYG5", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe5.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe5.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS5"))
                            {
                                tempDic.Add("GCWTS5", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe5.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe5.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG6"))
                            {
                                tempDic.Add("QGYG6", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe6.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe6.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS6"))
                            {
                                tempDic.Add("GCWTS6", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe6.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe6.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG7"))
                            {
                                tempDic.Add("QGYG7", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe7.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe7.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS7"))
                            {
                                tempDic.Add("GCWTS7", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe7.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe7.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG8"))
                            {
                                tempDic.Add("QGYG8", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe8.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe8.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS8"))
                            {
                                tempDic.Add("GCWTS8", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe8.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe8.m_iElbows));
                            }
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "MODECVERT8", tempDic);
                            cad.SetEntityColor(tempObj, 0);

                            int tempHeight = 0;

                            // Parallel ports run right to left from start.X + 350 (Pipe8) to
                            // start.X (Pipe1), 50 apart, on the row 50 below the block.
                            tempPoint.X += 350;
                            tempPoint.Y -= 50;
                            // Each port passes the pipe to its right as preCupipe, as in
                            // ModeCvert4, so a shared combined device is drawn once.
                            tempHeight = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe8, null, tempHeight, tempPoint);

                            tempPoint.X -= 50;
                            tempHeight = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe7, modeCvert8.m_Pipe8, tempHeight, tempPoint);

                            tempPoint.X -= 50;
                            tempHeight = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe6, modeCvert8.m_Pipe7, tempHeight, tempPoint);

                            tempPoint.X -= 50;
                            tempHeight = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe5, modeCvert8.m_Pipe6, tempHeight, tempPoint);

                            tempPoint.X -= 50;
                            tempHeight = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe4, modeCvert8.m_Pipe5, tempHeight, tempPoint);

                            tempPoint.X -= 50;
                            tempHeight = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe3, modeCvert8.m_Pipe4, tempHeight, tempPoint);

                            tempPoint.X -= 50;
                            tempHeight = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe2, modeCvert8.m_Pipe3, tempHeight, tempPoint);

                            tempPoint.X -= 50;
                            tempHeight = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe1, modeCvert8.m_Pipe2, tempHeight, tempPoint);
                        }
                        else
                        {
                            // Series: all eight port labels plus the m_Pipe_Next labels go into
                            // MODECVERT8_SC.
                            if (!tempDic.ContainsKey("NAME"))
                            {
                                tempDic.Add("NAME",
                                    string.IsNullOrWhiteSpace(modeCvert8.m_ModeConverter.m_ModeCvertModelCustomer) ?
                                        "" :
                                        string.Format("{0}:{1}", modeCvert8.m_DevName, modeCvert8.m_ModeConverter.m_ModeCvertModelCustomer));
                            }
                            if (!tempDic.ContainsKey("QGYG1"))
                            {
                                tempDic.Add("QGYG1", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS1"))
                            {
                                tempDic.Add("GCWTS1", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe1.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe1.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG2"))
                            {
                                tempDic.Add("QGYG2", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS2"))
                            {
                                tempDic.Add("GCWTS2", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe2.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe2.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG3"))
                            {
                                tempDic.Add("QGYG3", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe3.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe3.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS3"))
                            {
                                tempDic.Add("GCWTS3", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe3.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe3.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG4"))
                            {
                                tempDic.Add("QGYG4", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe4.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe4.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS4"))
                            {
                                tempDic.Add("GCWTS4", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe4.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe4.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG5"))
                            {
                                tempDic.Add("QGYG5", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe5.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe5.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS5"))
                            {
                                tempDic.Add("GCWTS5", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe5.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe5.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG6"))
                            {
                                tempDic.Add("QGYG6", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe6.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe6.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS6"))
                            {
                                tempDic.Add("GCWTS6", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe6.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe6.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG7"))
                            {
                                tempDic.Add("QGYG7", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe7.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe7.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS7"))
                            {
                                tempDic.Add("GCWTS7", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe7.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe7.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG8"))
                            {
                                tempDic.Add("QGYG8", string.Format("{0}/{1}",
                                    modeCvert8.m_Pipe8.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe8.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS8"))
                            {
                                tempDic.Add("GCWTS8", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe8.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe8.m_iElbows));
                            }
                            if (!tempDic.ContainsKey("QGYG_SC"))
                            {
                                tempDic.Add("QGYG_SC", string.Format("{0}/{1}/{2}",
                                    modeCvert8.m_Pipe_Next.m_douGaseHigh.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe_Next.m_douGaseLow.GetValue(pipeDimensionUnit),
                                    modeCvert8.m_Pipe_Next.m_douLiquid.GetValue(pipeDimensionUnit)));
                            }
                            if (!tempDic.ContainsKey("GCWTS_SC"))
                            {
                                tempDic.Add("GCWTS_SC", string.Format("{0}{1}({2})",
                                    modeCvert8.m_Pipe_Next.m_douLength.GetValue(lengthUnit, 1),
                                    UnitsSymbol.LengthSymbol,
                                    modeCvert8.m_Pipe_Next.m_iElbows));
                            }
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "MODECVERT8_SC", tempDic);
                            cad.SetEntityColor(tempObj, 0);

                            int pipeHeigt = 0;
                            int pipeWigth = 0;
                            // Pipe8's row is at start.Y - 350. The seven later +50 steps bring Y
                            // back to start.Y by the time Pipe1 is drawn.
                            tempPoint.X += 50;
                            tempPoint.Y -= 350;
                            int pipeToParentPointX = tempPoint.X;
                            // The key suffixes alternate "0", "1" from Pipe8 down to Pipe1, as in
                            // ModeCvert4.
                            string strKey_Cvert8Pipe8ToParent = string.Format("{0}[{1}]pipeModeCvertToDownStream",
                                modeCvert8.m_Pipe8.m_NextDev.m_GuidSelf,
                                "0");
                            if (!PipingLineDic.Keys.Contains(strKey_Cvert8Pipe8ToParent))
                            {
                                PipingLineDic.Add(strKey_Cvert8Pipe8ToParent, new List<Point>());
                            }
                            PipingLineDic[strKey_Cvert8Pipe8ToParent].Add(new Point()
                            {
                                X = pipeToParentPointX,
                                Y = tempPoint.Y - 25
                            });
                            PipingLineDic[strKey_Cvert8Pipe8ToParent].Add(new Point()
                            {
                                X = tempPoint.X,
                                Y = tempPoint.Y - 25
                            });
                            pipeHeigt = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe8, null, 0, tempPoint);
                            pipeWigth = CalculatePipingWidth_HeatRec(modeCvert8.m_Pipe8.m_NextDev);
                            tempPoint.X += pipeWigth;
                            tempPoint.Y += 50;

                            string strKey_Cvert8Pipe7ToParent = string.Format("{0}[{1}]pipeModeCvertToDownStream",
                               modeCvert8.m_Pipe7.m_NextDev.m_GuidSelf,
                               "1");
                            if (!PipingLineDic.Keys.Contains(strKey_Cvert8Pipe7ToParent))
                            {
                                PipingLineDic.Add(strKey_Cvert8Pipe7ToParent, new List<Point>());
                            }
                            PipingLineDic[strKey_Cvert8Pipe7ToParent].Add(new Point()
                            {
                                X = pipeToParentPointX,
                                Y = tempPoint.Y - 25
                            });
                            PipingLineDic[strKey_Cvert8Pipe7ToParent].Add(new Point()
                            {
                                X = tempPoint.X,
                                Y = tempPoint.Y - 25
                            });

                            pipeHeigt = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe7, modeCvert8.m_Pipe8, 0, tempPoint);
                            pipeWigth = CalculatePipingWidth_HeatRec(modeCvert8.m_Pipe7.m_NextDev);
                            tempPoint.X += pipeWigth;
                            tempPoint.Y += 50;


                            string strKey_Cvert8Pipe6ToParent = string.Format("{0}[{1}]pipeModeCvertToDownStream",
                               modeCvert8.m_Pipe6.m_NextDev.m_GuidSelf,
                               "0");
                            if (!PipingLineDic.Keys.Contains(strKey_Cvert8Pipe6ToParent))
                            {
                                PipingLineDic.Add(strKey_Cvert8Pipe6ToParent, new List<Point>());
                            }
                            PipingLineDic[strKey_Cvert8Pipe6ToParent].Add(new Point()
                            {
                                X = pipeToParentPointX,
                                Y = tempPoint.Y - 25
                            });
                            PipingLineDic[strKey_Cvert8Pipe6ToParent].Add(new Point()
                            {
                                X = tempPoint.X,
                                Y = tempPoint.Y - 25
                            });

                            pipeHeigt = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe6, modeCvert8.m_Pipe7, 0, tempPoint);
                            pipeWigth = CalculatePipingWidth_HeatRec(modeCvert8.m_Pipe6.m_NextDev);
                            tempPoint.X += pipeWigth;
                            tempPoint.Y += 50;


                            string strKey_Cvert8Pipe5ToParent = string.Format("{0}[{1}]pipeModeCvertToDownStream",
                               modeCvert8.m_Pipe5.m_NextDev.m_GuidSelf,
                               "1");
                            if (!PipingLineDic.Keys.Contains(strKey_Cvert8Pipe5ToParent))
                            {
                                PipingLineDic.Add(strKey_Cvert8Pipe5ToParent, new List<Point>());
                            }
                            PipingLineDic[strKey_Cvert8Pipe5ToParent].Add(new Point()
                            {
                                X = pipeToParentPointX,
                                Y = tempPoint.Y - 25
                            });
                            PipingLineDic[strKey_Cvert8Pipe5ToParent].Add(new Point()
                            {
                                X = tempPoint.X,
                                Y = tempPoint.Y - 25
                            });
                            pipeHeigt = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe5, modeCvert8.m_Pipe6, 0, tempPoint);
                            pipeWigth = CalculatePipingWidth_HeatRec(modeCvert8.m_Pipe5.m_NextDev);
                            tempPoint.X += pipeWigth;
                            tempPoint.Y += 50;


                            string strKey_Cvert8Pipe4ToParent = string.Format("{0}[{1}]pipeModeCvertToDownStream",
                               modeCvert8.m_Pipe4.m_NextDev.m_GuidSelf,
                               "0");
                            if (!PipingLineDic.Keys.Contains(strKey_Cvert8Pipe4ToParent))
                            {
                                PipingLineDic.Add(strKey_Cvert8Pipe4ToParent, new List<Point>());
                            }
                            PipingLineDic[strKey_Cvert8Pipe4ToParent].Add(new Point()
                            {
                                X = pipeToParentPointX,
                                Y = tempPoint.Y - 25
                            });
                            PipingLineDic[strKey_Cvert8Pipe4ToParent].Add(new Point()
                            {
                                X = tempPoint.X,
                                Y = tempPoint.Y - 25
                            });
                            pipeHeigt = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe4, modeCvert8.m_Pipe5, 0, tempPoint);
                            pipeWigth = CalculatePipingWidth_HeatRec(modeCvert8.m_Pipe4.m_NextDev);
                            tempPoint.X += pipeWigth;
                            tempPoint.Y += 50;


                            string strKey_Cvert8Pipe3ToParent = string.Format("{0}[{1}]pipeModeCvertToDownStream",
                               modeCvert8.m_Pipe3.m_NextDev.m_GuidSelf,
                               "1");
                            if (!PipingLineDic.Keys.Contains(strKey_Cvert8Pipe3ToParent))
                            {
                                PipingLineDic.Add(strKey_Cvert8Pipe3ToParent, new List<Point>());
                            }
                            PipingLineDic[strKey_Cvert8Pipe3ToParent].Add(new Point()
                            {
                                X = pipeToParentPointX,
                                Y = tempPoint.Y - 25
                            });
                            PipingLineDic[strKey_Cvert8Pipe3ToParent].Add(new Point()
                            {
                                X = tempPoint.X,
                                Y = tempPoint.Y - 25
                            });
                            pipeHeigt = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe3, modeCvert8.m_Pipe4, 0, tempPoint);
                            pipeWigth = CalculatePipingWidth_HeatRec(modeCvert8.m_Pipe3.m_NextDev);
                            tempPoint.X += pipeWigth;
                            tempPoint.Y += 50;


                            string strKey_Cvert8Pipe2ToParent = string.Format("{0}[{1}]pipeModeCvertToDownStream",
                               modeCvert8.m_Pipe2.m_NextDev.m_GuidSelf,
                               "0");
                            if (!PipingLineDic.Keys.Contains(strKey_Cvert8Pipe2ToParent))
                            {
                                PipingLineDic.Add(strKey_Cvert8Pipe2ToParent, new List<Point>());
                            }
                            PipingLineDic[strKey_Cvert8Pipe2ToParent].Add(new Point()
                            {
                                X = pipeToParentPointX,
                                Y = tempPoint.Y - 25
                            });
                            PipingLineDic[strKey_Cvert8Pipe2ToParent].Add(new Point()
                            {
                                X = tempPoint.X,
                                Y = tempPoint.Y - 25
                            });
                            pipeHeigt = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe2, modeCvert8.m_Pipe3, 0, tempPoint);
                            pipeWigth = CalculatePipingWidth_HeatRec(modeCvert8.m_Pipe2.m_NextDev);
                            tempPoint.X += pipeWigth;
                            tempPoint.Y += 50;


                            string strKey_Cvert8Pipe1ToParent = string.Format("{0}[{1}]pipeModeCvertToDownStream",
                               modeCvert8.m_Pipe1.m_NextDev.m_GuidSelf,
                               "1");
                            if (!PipingLineDic.Keys.Contains(strKey_Cvert8Pipe1ToParent))
                            {
                                PipingLineDic.Add(strKey_Cvert8Pipe1ToParent, new List<Point>());
                            }
                            PipingLineDic[strKey_Cvert8Pipe1ToParent].Add(new Point()
                            {
                                X = pipeToParentPointX,
                                Y = tempPoint.Y - 25
                            });
                            PipingLineDic[strKey_Cvert8Pipe1ToParent].Add(new Point()
                            {
                                X = tempPoint.X,
                                Y = tempPoint.Y - 25
                            });
                            pipeHeigt = ModeCvertPipingHeightCal(pipingRecSys, modeCvert8.m_Pipe1, modeCvert8.m_Pipe2, 0, tempPoint);

                            // Back to the shared X and down 350 for the series line.
                            tempPoint.X = pipeToParentPointX;
                            tempPoint.Y -= 350;
                            string strKey_ModeCvert4Serial = string.Format("{0}[{1}]pipeModeCvertSeries",
                                modeCvert8.m_Pipe_Next.m_NextDev.m_GuidSelf, "0");
                            if (!PipingLineDic.Keys.Contains(strKey_ModeCvert4Serial))
                            {
                                PipingLineDic.Add(strKey_ModeCvert4Serial, new List<Point>());
                            }
                            // The first point is (start.X + 50, start.Y - 425).
                            PipingLineDic[strKey_ModeCvert4Serial].Add(new Point()
                            {
                                X = startPoint.X + 50,
                                Y = startPoint.Y - 425
                            });
                            // The drop uses Pipe8's subtree height, then the next converter is
                            // drawn 50 right of the LINE block.
                            int tempModeCvert8SCHeight = CalculatePipingHeight_HeatRec(modeCvert8.m_Pipe8.m_NextDev);
                            tempPoint.Y -= tempModeCvert8SCHeight;
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE", new Dictionary<string, string>());
                            cad.SetEntityColor(tempObj, 0);
                            PipingLineDic[strKey_ModeCvert4Serial].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y - 25 });
                            tempPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, modeCvert8.m_Pipe_Next.m_NextDev, tempPoint);
                        }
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
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Width of a subtree, starting with no width already used.
        /// </summary>
        private int CalculatePipingWidth_HeatRec(BaseConnDev baseConnDev)
        {
            try
            {
                return CalculatePipingWidth_HeatRec(baseConnDev, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Gives horizontal room for a subtree. Only an IDU under a BranchY (50) and a BranchY (100
        /// plus the larger of its two branch heights) add anything; every other type returns 0. The
        /// BranchY term uses heights, not widths. Example: a BranchY with one IDU and one nested
        /// BranchY of two IDUs has branch heights 50 and 100, so the width is 200.
        /// </summary>
        private int CalculatePipingWidth_HeatRec(BaseConnDev baseConnDev, int preWidth)
        {
            try
            {
                int width = 0;
                // baseConnDev must not be null; for an IDU its m_UpstreamDev must not be null
                // either.
                switch (baseConnDev.m_DevType)
                {
                    // An IDU's width depends only on what feeds it.
                    case DevType.IDU:
                        switch (baseConnDev.m_UpstreamDev.m_DevType)
                        {
                            case DevType.IDU:
                                break;
                            case DevType.BranchY:
                                width += 50;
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
                        }
                        break;
                    case DevType.ODU:
                        break;
                    case DevType.BranchY:
                        width += 100;
                        BranchY tempBranchY = baseConnDev as BranchY;
                        int branchPipe1Height = CalculatePipingHeight_HeatRec(tempBranchY.m_Pipe1.m_NextDev);
                        int branchPipe2Height = CalculatePipingHeight_HeatRec(tempBranchY.m_Pipe2.m_NextDev);
                        // The larger branch height wins; equal heights take Pipe2's value, which
                        // is the same number.
                        width += branchPipe1Height > branchPipe2Height ? branchPipe1Height : branchPipe2Height;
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
                }
                return width;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Height of a subtree when nothing has been reserved yet.
        /// </summary>
        private int CalculatePipingHeight_HeatRec(BaseConnDev baseConnDev)
        {
            try
            {
                return CalculatePipingHeight_HeatRec(baseConnDev, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Gives the vertical room a subtree needs. preHeight is the room already used by earlier
        /// ports or branches at the same level. It lets IDUs under Parallel ModeCvert4/8 and
        /// combined branches return less, or 0, when they fit within it. Types with empty cases
        /// return 0.
        /// </summary>
        private int CalculatePipingHeight_HeatRec(BaseConnDev baseConnDev, int preHeight)
        {
            try
            {
                int height = 0;
                switch (baseConnDev.m_DevType)
                {
                    // An IDU's height depends on its upstream device's type; upstreams not listed
                    // add nothing.
                    case DevType.IDU:
                        switch (baseConnDev.m_UpstreamDev.m_DevType)
                        {
                            case DevType.IDU:
                                break;
                            case DevType.ODU:
                                break;
                            case DevType.BranchY:
                                height += 50;
                                break;
                            case DevType.BranchT4:
                                break;
                            case DevType.BranchT8:
                                break;
                            case DevType.BranchYCombined:
                                height += 100;
                                break;
                            // ModeCvert1 and ModeCvert2 give 50 in both modes.
                            case DevType.ModeCvert1:
                                ModeCvert1 upstreamModeCvert1 = baseConnDev.m_UpstreamDev as ModeCvert1;
                                if (upstreamModeCvert1.m_ModeCvertType == ModeCvertType.Parallel)
                                {
                                    height += 50;
                                }
                                else
                                {
                                    height += 50;
                                }
                                break;
                            case DevType.ModeCvert2:
                                ModeCvert2 upstreamModeCvert2 = baseConnDev.m_UpstreamDev as ModeCvert2;
                                if (upstreamModeCvert2.m_ModeCvertType == ModeCvertType.Parallel)
                                {
                                    height += 50;
                                }
                                else
                                {
                                    height += 50;
                                }

                                break;
                            // Under a Parallel ModeCvert4 or ModeCvert8 the height is set, not
                            // added: 150 when preHeight is below 150, 100 otherwise. Series gives
                            // 50.
                            case DevType.ModeCvert4:
                                ModeCvert4 upstreamModeCvert4 = baseConnDev.m_UpstreamDev as ModeCvert4;
                                if (upstreamModeCvert4.m_ModeCvertType == ModeCvertType.Parallel)
                                {
                                    if (preHeight < 150)
                                    {
                                        height = 150;
                                    }
                                    else
                                    {
                                        height = 100;
                                    }
                                }
                                else
                                {
                                    height += 50;
                                }
                                break;
                            case DevType.ModeCvert8:
                                ModeCvert8 upstreamModeCvert8 = baseConnDev.m_UpstreamDev as ModeCvert8;
                                if (upstreamModeCvert8.m_ModeCvertType == ModeCvertType.Parallel)
                                {
                                    if (preHeight < 150)
                                    {
                                        height = 150;
                                    }
                                    else
                                    {
                                        height = 100;
                                    }
                                }
                                else
                                {
                                    height += 50;
                                }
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
                        }
                        break;
                    case DevType.ODU:
                        break;
                    // Both branches are added together, and the second receives the first's result
                    // as preHeight. Two IDUs give 50 + 50 = 100.
                    case DevType.BranchY:
                        BranchY tempBranchY = baseConnDev as BranchY;
                        height += CalculatePipingHeight_HeatRec(tempBranchY.m_Pipe1.m_NextDev, height);
                        height += CalculatePipingHeight_HeatRec(tempBranchY.m_Pipe2.m_NextDev, height);
                        break;
                    case DevType.BranchT4:
                        // BranchT4 and BranchT8 count as a fixed 200.
                        height += 200;
                        break;
                    case DevType.BranchT8:
                        height += 200;
                        break;
                    // A combined branch's height depends on the converter above it; other upstream
                    // types give 0.
                    case DevType.BranchYCombined:
                        BranchCombined tempBranchCombined = baseConnDev as BranchCombined;

                        switch (baseConnDev.m_UpstreamDev.m_DevType)
                        {
                            // Under a ModeCvert2 it is the downstream subtree's height, raised to
                            // at least 100. A single IDU gives 100.
                            case DevType.ModeCvert2:
                                height += CalculatePipingHeight_HeatRec(tempBranchCombined.m_ToIDU.m_NextDev, height);
                                if (height < 100)
                                {
                                    height = 100;
                                }
                                break;
                            // Under a ModeCvert4 or ModeCvert8 it is 50 plus the subtree. A lone
                            // IDU gives 100 + 50 = 150, which becomes 0 when preHeight is already
                            // 150 or more. This lets a second IDU column beside an equally tall
                            // one add nothing.
                            case DevType.ModeCvert4:
                            case DevType.ModeCvert8:
                                height += 50;
                                height += CalculatePipingHeight_HeatRec(tempBranchCombined.m_ToIDU.m_NextDev, height);
                                if (tempBranchCombined.m_ToIDU.m_NextDev.m_DevType == DevType.IDU)
                                {
                                    if (height <= preHeight)
                                    {
                                        height = 0;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    // Pipe1's subtree, plus the whole chain after m_Pipe_Next when the converter
                    // is Series.
                    case DevType.ModeCvert1:
                        ModeCvert1 modevert1 = baseConnDev as ModeCvert1;
                        height += CalculatePipingHeight_HeatRec(modevert1.m_Pipe1.m_NextDev);
                        if (modevert1.m_ModeCvertType == ModeCvertType.Series)
                        {
                            height += CalculatePipingHeight_HeatRec(modevert1.m_Pipe_Next.m_NextDev);
                        }
                        break;
                    // When Pipe1 feeds a combined device, both ports share it, so it is counted
                    // once.
                    case DevType.ModeCvert2:
                        ModeCvert2 modevert2 = baseConnDev as ModeCvert2;
                        if (modevert2.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
                        {
                            height += CalculatePipingHeight_HeatRec(modevert2.m_Pipe1.m_NextDev);
                        }
                        else
                        {
                            height += CalculatePipingHeight_HeatRec(modevert2.m_Pipe1.m_NextDev);
                            height += CalculatePipingHeight_HeatRec(modevert2.m_Pipe2.m_NextDev);
                        }
                        if (modevert2.m_ModeCvertType == ModeCvertType.Series)
                        {
                            height += CalculatePipingHeight_HeatRec(modevert2.m_Pipe_Next.m_NextDev);
                        }
                        break;
                    // Series ModeCvert4 reserves 150, plus Pipe4's subtree, plus the chain after
                    // m_Pipe_Next. This matches the drawing, which drops the series line by 150
                    // plus Pipe4's subtree height.
                    case DevType.ModeCvert4:
                        ModeCvert4 modeCvert4 = baseConnDev as ModeCvert4;
                        if (modeCvert4.m_ModeCvertType == ModeCvertType.Series)
                        {
                            height += 150;
                            height += CalculatePipingHeight_HeatRec(modeCvert4.m_Pipe4.m_NextDev);
                            height += CalculatePipingHeight_HeatRec(modeCvert4.m_Pipe_Next.m_NextDev);

                        }
                        else
                        {
                            // Pre and Cur let CalculateModeCvertPipe count a combined device
                            // shared by several ports only once.
                            BranchCombined modeCver4_Combined_Pre = null;
                            BranchCombined modeCver4_Combined_Cur = null;
                            height += CalculateModeCvertPipe(modeCvert4.m_Pipe1, ref modeCver4_Combined_Pre, ref modeCver4_Combined_Cur, height);
                            height += CalculateModeCvertPipe(modeCvert4.m_Pipe2, ref modeCver4_Combined_Pre, ref modeCver4_Combined_Cur, height);
                            height += CalculateModeCvertPipe(modeCvert4.m_Pipe3, ref modeCver4_Combined_Pre, ref modeCver4_Combined_Cur, height);
                            height += CalculateModeCvertPipe(modeCvert4.m_Pipe4, ref modeCver4_Combined_Pre, ref modeCver4_Combined_Cur, height);
                            // Worked example: four IDUs on the four ports give 150 for Pipe1, then
                            // 100 each for the rest. Each of those is at most the 150 already
                            // reserved, so each becomes 0. The total is 150 + 50 = 200.
                            height += 50;
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 modeCvert8 = baseConnDev as ModeCvert8;
                        // Series ModeCvert8 reserves 350 plus Pipe8's subtree and the next chain;
                        // Parallel repeats the per-port sum over eight ports.
                        if (modeCvert8.m_ModeCvertType == ModeCvertType.Series)
                        {
                            height += 350;

                            height += CalculatePipingHeight_HeatRec(modeCvert8.m_Pipe8.m_NextDev);
                            height += CalculatePipingHeight_HeatRec(modeCvert8.m_Pipe_Next.m_NextDev);
                        }
                        else
                        {
                            // Same once-per-combined bookkeeping as the four-port case.
                            BranchCombined modeCver8_Combined_Pre = null;
                            BranchCombined modeCver8_Combined_Cur = null;
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe1, ref modeCver8_Combined_Pre, ref modeCver8_Combined_Cur, height);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe2, ref modeCver8_Combined_Pre, ref modeCver8_Combined_Cur, height);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe3, ref modeCver8_Combined_Pre, ref modeCver8_Combined_Cur, height);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe4, ref modeCver8_Combined_Pre, ref modeCver8_Combined_Cur, height);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe5, ref modeCver8_Combined_Pre, ref modeCver8_Combined_Cur, height);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe6, ref modeCver8_Combined_Pre, ref modeCver8_Combined_Cur, height);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe7, ref modeCver8_Combined_Pre, ref modeCver8_Combined_Cur, height);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe8, ref modeCver8_Combined_Pre, ref modeCver8_Combined_Cur, height);
                            height += 50;
                        }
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
                    // An XDev takes 50.
                    case DevType.XDev:
                        height += 50;
                        break;
                }
                return height;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Gives one converter port's share of the height. A combined device is counted the first
        /// time it is reached: the Pre reference holds the last combined device seen, and a
        /// repeated guid adds 0. Ports with other devices do not clear Pre. An XDev adds 0. An IDU
        /// counts in full only when it is taller than preHeight, otherwise 0.
        /// </summary>
        private int CalculateModeCvertPipe(CuPipe cuPipe, ref BranchCombined modeCver4_Combined_Pre, ref BranchCombined modeCver4_Combined_Cur, int preHeight)
        {
            int height = 0;
            // m_NextDev must not be null.
            if (cuPipe.m_NextDev.m_DevType == DevType.BranchYCombined)
            {
                modeCver4_Combined_Cur = cuPipe.m_NextDev as BranchCombined;
                // Only a different guid counts again, so two adjacent ports into the same combined
                // device reserve its height once.
                if (modeCver4_Combined_Pre == null || modeCver4_Combined_Cur.m_GuidSelf != modeCver4_Combined_Pre.m_GuidSelf)
                {
                    modeCver4_Combined_Pre = modeCver4_Combined_Cur;
                    height += CalculatePipingHeight_HeatRec(cuPipe.m_NextDev, preHeight);
                }
                else
                {
                    height += 0;
                }
            }
            else
            {
                // An XDev port adds nothing here, although CalculatePipingHeight_HeatRec on an
                // XDev would give 50.
                if (cuPipe.m_NextDev.m_DevType == DevType.XDev)
                {

                }
                else
                {
                    // Any other device is measured with the running height as preHeight.
                    height += CalculatePipingHeight_HeatRec(cuPipe.m_NextDev, preHeight);
                    if (cuPipe.m_NextDev.m_DevType == DevType.IDU)
                    {
                        if (height <= preHeight)
                        {
                            height = 0;
                        }
                    }
                }
            }
            return height;
        }
        /// <summary>
        /// Draws one converter port at tempPoint (a copy) and returns the updated running height.
        /// The downstream device's m_UpstreamDev must be a BaseModeCvert, since the cast result is
        /// read without a null test. Parallel ports hang their devices below the port; Series ports
        /// extend to the right.
        /// </summary>
        private int ModeCvertPipingHeightCal(HeatRecoveryPipingSys pipingRecSys, CuPipe curretnCupipe, CuPipe preCupipe, int height, Point tempPoint)
        {
            try
            {
                // The mode is read from the converter this pipe leaves.
                BaseModeCvert tempModeCvert = curretnCupipe.m_NextDev.m_UpstreamDev as BaseModeCvert;
                if (tempModeCvert.m_ModeCvertType == ModeCvertType.Parallel)
                {
                    object tempObj = null;
                    // A Parallel XDev port draws nothing and returns the height unchanged.
                    if (curretnCupipe.m_NextDev.m_DevType == DevType.XDev)
                    {
                        return height;
                    }
                    else if (curretnCupipe.m_NextDev.m_DevType == DevType.BranchYCombined)
                    {
                        BranchCombined tempBranchCombined = curretnCupipe.m_NextDev as BranchCombined;

                        // A combined device is drawn only when the port to the right leads to the
                        // same combined device. The first port of such a pair, or a port with no
                        // right neighbour, draws nothing and returns the height unchanged.
                        if (preCupipe == null)
                        {

                        }
                        else
                        {
                            // A neighbour leading anywhere else, or to a different combined
                            // device, also draws nothing here.
                            if (preCupipe.m_NextDev.m_DevType == DevType.BranchYCombined)
                            {
                                BranchCombined preBranchCombined = preCupipe.m_NextDev as BranchCombined;
                                if (preBranchCombined.m_GuidSelf == tempBranchCombined.m_GuidSelf)
                                {
                                    Dictionary<string, string> tempDic = new Dictionary<string, string>();
                                    if (!tempDic.ContainsKey("NAME"))
                                    {
                                        tempDic.Add("NAME",
                                            string.IsNullOrWhiteSpace(tempBranchCombined.m_strModelCustomer) ?
                                                "" :
                                                tempBranchCombined.m_strModelCustomer);
                                    }
                                    // BRANCHCOMBINED2 goes at the port, with its downstream device
                                    // 50 below.
                                    tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "BRANCHCOMBINED2", tempDic);
                                    cad.SetEntityColor(tempObj, 0);
                                    // An IDU under it is drawn at (X, Y - 50). The running height
                                    // becomes the larger of itself and the IDU's height measured
                                    // against it.
                                    if (tempBranchCombined.m_ToIDU.m_NextDev.m_DevType == DevType.IDU)
                                    {
                                        tempPoint.Y -= 50;
                                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, tempBranchCombined.m_ToIDU.m_NextDev, tempPoint);
                                        int iduHeight = CalculatePipingHeight_HeatRec(tempBranchCombined.m_ToIDU.m_NextDev, height);
                                        if (iduHeight > height)
                                        {
                                            height = iduHeight;
                                        }
                                    }
                                    else
                                    {
                                        // For a non-IDU downstream, a vertical line at X + 25
                                        // drops from Y - 50 by the running height, so the subtree
                                        // clears rows used by ports to the right. Port (300, -250)
                                        // with height 150: line (325, -300) to (325, -450), POLYL2
                                        // at (300, -450), subtree at (350, -450). The result is
                                        // 150 plus the subtree height.
                                        tempPoint.Y -= 50;
                                        tempPoint.X += 25;
                                        // The key uses the combined device's guid with
                                        // "[0]pipeToNextDevLine".
                                        string tempLineKey = string.Format("{0}[{1}]pipeToNextDevLine", curretnCupipe.m_NextDev.m_GuidSelf, "0");
                                        if (!PipingLineDic.Keys.Contains(tempLineKey))
                                        {
                                            PipingLineDic.Add(tempLineKey, new List<Point>());
                                        }
                                        PipingLineDic[tempLineKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                        tempPoint.Y -= height;
                                        PipingLineDic[tempLineKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                        tempPoint.X -= 25;
                                        tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "POLYL2", new Dictionary<string, string>());
                                        cad.SetEntityColor(tempObj, 0);
                                        tempPoint.X += 50;
                                        // The subtree height is added before drawing, so the
                                        // returned value covers both the drop and the subtree.
                                        height += CalculatePipingHeight_HeatRec(tempBranchCombined.m_ToIDU.m_NextDev, height);
                                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, tempBranchCombined.m_ToIDU.m_NextDev, tempPoint);
                                    }
                                }
                                else
                                {

                                }

                            }
                            else
                            {

                            }
                        }
                    }
                    else
                    {
                        // A plain IDU port: LINE1 at the port and the IDU 50 below it. The height
                        // becomes the larger of the running value and the IDU's own height,
                        // measured with preHeight 0.
                        if (curretnCupipe.m_NextDev.m_DevType == DevType.IDU)
                        {

                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE1", new Dictionary<string, string>());
                            cad.SetEntityColor(tempObj, 0);
                            tempPoint.Y -= 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, curretnCupipe.m_NextDev, tempPoint);
                            int iduHeight = CalculatePipingHeight_HeatRec(curretnCupipe.m_NextDev);
                            if (iduHeight > height)
                            {
                                height = iduHeight;
                            }
                        }
                        else
                        {
                            // For any other device the running height is first reduced by 50 and
                            // then used as the drop. Port (300, -250) with height 150: LINE1 at
                            // (300, -250), line (325, -300) to (325, -400), POLYL2 at (300, -400),
                            // subtree at (350, -400). The result is 100 plus the subtree height.
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE1", new Dictionary<string, string>());
                            cad.SetEntityColor(tempObj, 0);
                            string tempLineKey = string.Format("{0}[{1}]pipeToIduLine", curretnCupipe.m_NextDev.m_GuidSelf, "0");
                            if (!PipingLineDic.Keys.Contains(tempLineKey))
                            {
                                PipingLineDic.Add(tempLineKey, new List<Point>());
                            }
                            tempPoint.Y -= 50;
                            // The 50 taken off here is not added back, so the returned height
                            // starts from the reduced value.
                            height -= 50;
                            tempPoint.X += 25;
                            PipingLineDic[tempLineKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                            tempPoint.Y -= height;
                            PipingLineDic[tempLineKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                            tempPoint.X -= 25;
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "POLYL2", new Dictionary<string, string>());
                            cad.SetEntityColor(tempObj, 0);
                            height += CalculatePipingHeight_HeatRec(curretnCupipe.m_NextDev);
                            tempPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, curretnCupipe.m_NextDev, tempPoint);
                        }
                    }
                }
                else
                {
                    // Series ports lay their devices out horizontally, and heights are added
                    // rather than compared.
                    object tempObj = null;
                    if (curretnCupipe.m_NextDev.m_DevType == DevType.XDev)
                    {
                        // An XDev adds its 50 and nothing is drawn.
                        height += CalculatePipingHeight_HeatRec(curretnCupipe.m_NextDev);
                        return height;
                    }
                    else if (curretnCupipe.m_NextDev.m_DevType == DevType.BranchYCombined)
                    {
                        BranchCombined tempBranchCombined = curretnCupipe.m_NextDev as BranchCombined;

                        if (preCupipe == null)
                        {

                        }
                        else
                        {
                            if (preCupipe.m_NextDev.m_DevType == DevType.BranchYCombined)
                            {
                                BranchCombined preBranchCombined = preCupipe.m_NextDev as BranchCombined;
                                if (preBranchCombined.m_GuidSelf == tempBranchCombined.m_GuidSelf)
                                {
                                    Dictionary<string, string> tempDic = new Dictionary<string, string>();
                                    if (!tempDic.ContainsKey("NAME"))
                                    {
                                        tempDic.Add("NAME",
                                            string.IsNullOrWhiteSpace(tempBranchCombined.m_strModelCustomer) ?
                                                "" :
                                                tempBranchCombined.m_strModelCustomer);
                                    }
                                    // BRANCHCOMBINED1 is drawn horizontally, again only for the
                                    // second port of a shared pair.
                                    tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "BRANCHCOMBINED1", tempDic);
                                    cad.SetEntityColor(tempObj, 0);
                                    if (tempBranchCombined.m_ToIDU.m_NextDev.m_DevType == DevType.IDU)
                                    {
                                        // An IDU goes 50 to the right; the height becomes the
                                        // larger of itself and the IDU's height.
                                        tempPoint.X += 50;
                                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, tempBranchCombined.m_ToIDU.m_NextDev, tempPoint);
                                        int iduHeight = CalculatePipingHeight_HeatRec(tempBranchCombined.m_ToIDU.m_NextDev, height);
                                        if (iduHeight > height)
                                        {
                                            height = iduHeight;
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise POLYL2 goes at the port, the subtree 50 right,
                                        // and its height is added.
                                        tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "POLYL2", new Dictionary<string, string>());
                                        cad.SetEntityColor(tempObj, 0);
                                        tempPoint.X += 50;
                                        height += CalculatePipingHeight_HeatRec(tempBranchCombined.m_ToIDU.m_NextDev, height);
                                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, tempBranchCombined.m_ToIDU.m_NextDev, tempPoint);
                                    }
                                }
                                else
                                {

                                }
                            }
                            else
                            {

                            }
                        }
                    }
                    else
                    {
                        // A plain IDU: LINE at the port, the IDU 50 right, and its height added.
                        if (curretnCupipe.m_NextDev.m_DevType == DevType.IDU)
                        {
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE", new Dictionary<string, string>());
                            cad.SetEntityColor(tempObj, 0);
                            tempPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, curretnCupipe.m_NextDev, tempPoint);
                            height += CalculatePipingHeight_HeatRec(curretnCupipe.m_NextDev);
                        }
                        else
                        {
                            // For any other device, a 100-long line at Y - 25 bridges from X + 50
                            // to X + 150, and the subtree starts at X + 150. Port (200, -150): the
                            // line runs (250, -175) to (350, -175) and the subtree is drawn at
                            // (350, -150).
                            tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "LINE", new Dictionary<string, string>());
                            cad.SetEntityColor(tempObj, 0);
                            string tempLineKey = string.Format("{0}[{1}]pipeToIduLine", curretnCupipe.m_NextDev.m_GuidSelf, "0");
                            if (!PipingLineDic.Keys.Contains(tempLineKey))
                            {
                                PipingLineDic.Add(tempLineKey, new List<Point>());
                            }
                            tempPoint.X += 50;
                            PipingLineDic[tempLineKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y - 25 });
                            tempPoint.X += 100;
                            PipingLineDic[tempLineKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y - 25 });
                            height += CalculatePipingHeight_HeatRec(curretnCupipe.m_NextDev);
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, curretnCupipe.m_NextDev, tempPoint);
                        }
                    }

                }
                return height;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Entry point for the wiring diagram. currentSys.m_WringSys must be a
        /// HeatRecoveryWringSys, since the cast result is dereferenced. The method draws the global
        /// controller and the outdoor-unit stack, then a column of mode converters at start.X +
        /// 400, each with its branches' indoor units and controllers. It closes with the line to
        /// the local central controller and a matching-resistance block, then draws every collected
        /// wiring line.
        /// </summary>
        public void DrawHeatRecovery(double x, double y, double offsetX, double offsetY, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            try
            {
                // Stored before any helper runs, as in the piping pass.
                cad = _cad;
                // A fresh dictionary, so the fixed keys added during this pass do not collide with
                // an earlier run.
                WringLineDic = new Dictionary<string, List<Point>>();
                object tempObj;
                // The as-cast gives null for any other wiring-system type; later member reads
                // would then fail.
                HeatRecoveryWringSys tempWringSys = currentSys.m_WringSys as HeatRecoveryWringSys;
                double newX = offsetX + x;
                double newY = offsetY + y;
                // The (int) cast truncates toward zero: 10.7 becomes 10 and -10.7 becomes -10.
                Point tempPointStartPoint = new Point((int)newX, (int)newY);
                Point tempPoint = new Point();
                // Both helpers receive copies of the start point, since Point is a struct; the
                // offset each one applies stays inside it.
                DrawGlobalControlGroup(tempWringSys, tempPointStartPoint);

                DrawWringODU(tempWringSys, tempPointStartPoint);

                // With no converters, only the controller and the outdoor units are drawn.
                if (tempWringSys.m_ModeCvert.Count > 0)
                {
                    // All converters share this X; only the anchor's Y moves down after each one.
                    Point tempAnchorPoint = new Point() { X = tempPointStartPoint.X, Y = tempPointStartPoint.Y };

                    tempAnchorPoint.X += 400;
                    tempAnchorPoint.Y -= 50;
                    tempPoint.X = tempAnchorPoint.X;
                    tempPoint.Y = tempAnchorPoint.Y - 12;
                    // This ends the outdoor-unit chain at (start.X + 400, start.Y - 62). The
                    // "OduToNextPoint" entry exists only if DrawWringODU drew at least one outdoor
                    // unit.
                    WringLineDic["OduToNextPoint"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                    string strBeforeKey = string.Empty;
                    for (int i = 0; i < tempWringSys.m_ModeCvert.Count; i++)
                    {
                        W_ModeCvert tempHeatRecModeCvert = tempWringSys.m_ModeCvert[i];
                        // A guid key per converter. Each converter's list is the link to the next
                        // converter and is finished on the next iteration.
                        string strKey = string.Format("{0}[{1}]Line", System.Guid.NewGuid(), i);
                        WringLineDic.Add(strKey, new List<Point>());
                        // Closes the previous converter's link with two points, (anchor.X - 12,
                        // anchor.Y) then (anchor.X, anchor.Y - 12), which reach this converter.
                        if (!string.IsNullOrEmpty(strBeforeKey))
                        {
                            tempPoint.X = tempAnchorPoint.X - 12;
                            tempPoint.Y = tempAnchorPoint.Y;
                            WringLineDic[strBeforeKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                            tempPoint.X += 12;
                            tempPoint.Y -= 12;
                            WringLineDic[strBeforeKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                        }
                        // Every converter except the last starts its link at (anchor.X, anchor.Y -
                        // 12) and steps diagonally to (anchor.X - 12, anchor.Y - 24). The last
                        // converter is linked through "CCHeatRecLine" instead.
                        if (i < tempWringSys.m_ModeCvert.Count - 1)
                        {
                            WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });

                            tempPoint.X -= 12;
                            tempPoint.Y -= 12;
                            WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                        }
                        Dictionary<string, string> tempHeatRecModeCvertAttrisDic = new Dictionary<string, string>();
                        Point tempHeatRecModeCvertPoint = new Point() { X = 0, Y = 0 };
                        Point tempNextHeatRecModeCvertPoint = new Point() { X = 0, Y = 0 };

                        // Each type reads m_Branch by index up to its port count (1, 2, 4 or 8),
                        // so the branch list must have at least that many entries. A type not
                        // listed draws nothing and does not move the anchor.
                        switch (tempHeatRecModeCvert.m_ModeCvert.m_DevType)
                        {
                            case DevType.ModeCvert1:
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("MODEL"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("MODEL",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer) ?
                                            "" :
                                            tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("IND"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("IND",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("1D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("1D1D2",
                                         string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[0].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[0].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("POWERINFO"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("POWERINFO",
                                            string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString()) ?
                                                    "" :
                                                    tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString());
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("LN"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("LN",
                                            string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_PowerTerminal) ?
                                                    "" :
                                                    tempHeatRecModeCvert.m_PowerTerminal);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("BREAK"))
                                {
                                    // "BREAK" is the breaker value, "A", a comma, the wire
                                    // diameter and its symbol. Breaker "16" and diameter "2.5"
                                    // give "16A,2.5" plus the symbol.
                                    string wringDia = tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetWringDia();
                                    string breaker = tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker(tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModel);

                                    string strBreak = string.Format("{0}{1},{2}{3}", breaker, "A", wringDia, VRFCommon.Units.UnitsSymbol.WringDiaSymbol);
                                    tempHeatRecModeCvertAttrisDic.Add("BREAK",
                                           string.IsNullOrWhiteSpace(strBreak) ?
                                                    "" :
                                                    strBreak);
                                }
                                tempObj = cad.InsertBlock(Layer.Layer0, tempAnchorPoint.X, tempAnchorPoint.Y, "NCHS1C", tempHeatRecModeCvertAttrisDic);
                                cad.SetEntityColor(tempObj, 0);
                                tempHeatRecModeCvertPoint.X = tempAnchorPoint.X;
                                tempHeatRecModeCvertPoint.Y = tempAnchorPoint.Y;
                                // The branches' indoor units are drawn to the right. Through ref,
                                // the lowest point returned by the last branch with units comes
                                // back, or (0, 0) if no branch has any.
                                DrawHeatRecIdu(tempAnchorPoint, tempHeatRecModeCvert, ref tempNextHeatRecModeCvertPoint);
                                // The next anchor drops by a fixed step, 150 for ModeCvert1,
                                // unless the indoor column reaches lower; in that case it goes 50
                                // below that column. Magnitudes are compared. With anchor Y -50,
                                // units ending at -400 give -450, and units ending at -100 give
                                // -200.
                                if (Math.Abs(tempNextHeatRecModeCvertPoint.Y) >= Math.Abs(tempAnchorPoint.Y - 150))
                                {
                                    tempAnchorPoint.Y = tempNextHeatRecModeCvertPoint.Y - 50;
                                }
                                else
                                {
                                    tempAnchorPoint.Y -= 150;
                                }
                                break;
                            case DevType.ModeCvert2:
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("MODEL"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("MODEL",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer) ?
                                            "" :
                                            tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("D"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("D",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("1D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("1D1D2",
                                         string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[0].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[0].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("2D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("2D1D2",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[1].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[1].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("POWERINFO"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("POWERINFO",
                                            string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString()) ?
                                                    "" :
                                                    tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString());
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("LN"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("LN",
                                            string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_PowerTerminal) ?
                                                    "" :
                                                    tempHeatRecModeCvert.m_PowerTerminal);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("BREAK"))
                                {
                                    string wringDia = tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetWringDia();
                                    string breaker = tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker(tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModel);

                                    string strBreak = string.Format("{0}{1},{2}{3}", breaker, "A", wringDia, VRFCommon.Units.UnitsSymbol.WringDiaSymbol);
                                    tempHeatRecModeCvertAttrisDic.Add("BREAK",
                                           string.IsNullOrWhiteSpace(strBreak) ?
                                                    "" :
                                                    strBreak);
                                }
                                tempObj = cad.InsertBlock(Layer.Layer0, tempAnchorPoint.X, tempAnchorPoint.Y, "NCHS2C", tempHeatRecModeCvertAttrisDic);
                                cad.SetEntityColor(tempObj, 0);
                                tempHeatRecModeCvertPoint.X = tempAnchorPoint.X;
                                tempHeatRecModeCvertPoint.Y = tempAnchorPoint.Y;
                                DrawHeatRecIdu(tempAnchorPoint, tempHeatRecModeCvert, ref tempNextHeatRecModeCvertPoint);
                                // ModeCvert2 uses a step of 200.
                                if (Math.Abs(tempNextHeatRecModeCvertPoint.Y) >= Math.Abs(tempAnchorPoint.Y - 200))
                                {
                                    tempAnchorPoint.Y = tempNextHeatRecModeCvertPoint.Y - 50;
                                }
                                else
                                {
                                    tempAnchorPoint.Y -= 200;
                                }
                                break;
                            case DevType.ModeCvert4:
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("MODEL"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("MODEL",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer) ?
                                            "" :
                                            tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("IND"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("IND",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("1D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("1D1D2",
                                         string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[0].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[0].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("2D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("2D1D2",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[1].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[1].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("3D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("3D1D2",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[2].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[2].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("4D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("4D1D2",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[3].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[3].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("POWERINFO"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("POWERINFO",
                                            string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString()) ?
                                                    "" :
                                                    tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString());
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("LN"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("LN",
                                            string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_PowerTerminal) ?
                                                    "" :
                                                    tempHeatRecModeCvert.m_PowerTerminal);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("BREAK"))
                                {
                                    string wringDia = tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetWringDia();
                                    string breaker = tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker(tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModel);

                                    string strBreak = string.Format("{0}{1},{2}{3}", breaker, "A", wringDia, VRFCommon.Units.UnitsSymbol.WringDiaSymbol);
                                    tempHeatRecModeCvertAttrisDic.Add("BREAK",
                                           string.IsNullOrWhiteSpace(strBreak) ?
                                                    "" :
                                                    strBreak);
                                }
                                tempObj = cad.InsertBlock(Layer.Layer0, tempAnchorPoint.X, tempAnchorPoint.Y, "NCHS4C", tempHeatRecModeCvertAttrisDic);
                                cad.SetEntityColor(tempObj, 0);
                                tempHeatRecModeCvertPoint.X = tempAnchorPoint.X;
                                tempHeatRecModeCvertPoint.Y = tempAnchorPoint.Y;
                                DrawHeatRecIdu(tempAnchorPoint, tempHeatRecModeCvert, ref tempNextHeatRecModeCvertPoint);
                                // ModeCvert4 uses a step of 250.
                                if (Math.Abs(tempNextHeatRecModeCvertPoint.Y) >= Math.Abs(tempAnchorPoint.Y - 250))
                                {
                                    tempAnchorPoint.Y = tempNextHeatRecModeCvertPoint.Y - 50;
                                }
                                else
                                {
                                    tempAnchorPoint.Y -= 250;
                                }
                                break;
                            case DevType.ModeCvert8:
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("MODEL"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("MODEL",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer) ?
                                            "" :
                                            tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("IND"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("IND",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("1D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("1D1D2",
                                         string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[0].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[0].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("2D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("2D1D2",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[1].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[1].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("3D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("3D1D2",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[2].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[2].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("4D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("4D1D2",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[3].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[3].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("5D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("5D1D2",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[4].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[4].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("6D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("6D1D2",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[5].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[5].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("7D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("7D1D2",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[6].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[6].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("8D1D2"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("8D1D2",
                                        string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_Branch[7].m_D1D2) ?
                                            "" :
                                            tempHeatRecModeCvert.m_Branch[7].m_D1D2);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("POWERINFO"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("POWERINFO",
                                            string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString()) ?
                                                    "" :
                                                    tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString());
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("LN"))
                                {
                                    tempHeatRecModeCvertAttrisDic.Add("LN",
                                            string.IsNullOrWhiteSpace(tempHeatRecModeCvert.m_PowerTerminal) ?
                                                    "" :
                                                    tempHeatRecModeCvert.m_PowerTerminal);
                                }
                                if (!tempHeatRecModeCvertAttrisDic.ContainsKey("BREAK"))
                                {
                                    string wringDia = tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetWringDia();
                                    string breaker = tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker(tempHeatRecModeCvert.m_ModeCvert.m_ModeConverter.m_ModeCvertModel);

                                    string strBreak = string.Format("{0}{1},{2}{3}", breaker, "A", wringDia, VRFCommon.Units.UnitsSymbol.WringDiaSymbol);
                                    tempHeatRecModeCvertAttrisDic.Add("BREAK",
                                           string.IsNullOrWhiteSpace(strBreak) ?
                                                    "" :
                                                    strBreak);
                                }
                                tempObj = cad.InsertBlock(Layer.Layer0, tempAnchorPoint.X, tempAnchorPoint.Y, "NCHS8C", tempHeatRecModeCvertAttrisDic);
                                cad.SetEntityColor(tempObj, 0);
                                tempHeatRecModeCvertPoint.X = tempAnchorPoint.X;
                                tempHeatRecModeCvertPoint.Y = tempAnchorPoint.Y;
                                DrawHeatRecIdu(tempAnchorPoint, tempHeatRecModeCvert, ref tempNextHeatRecModeCvertPoint);
                                // ModeCvert8 uses a step of 350.
                                if (Math.Abs(tempNextHeatRecModeCvertPoint.Y) >= Math.Abs(tempAnchorPoint.Y - 350))
                                {
                                    tempAnchorPoint.Y = tempNextHeatRecModeCvertPoint.Y - 50;
                                }
                                else
                                {
                                    tempAnchorPoint.Y -= 350;
                                }
                                break;
                        }
                        // Remembered so the next iteration can finish this converter's link.
                        strBeforeKey = strKey;
                        if (i == tempWringSys.m_ModeCvert.Count - 1)
                        {
                            Point endHeatRecModeCvert4Point = new Point() { X = 0, Y = 0 };
                            Point secondHeatRecModeCvert4Point = new Point() { X = 0, Y = 0 };
                            // 200 per outdoor unit, the same step DrawWringODU uses, so this is
                            // the depth of the outdoor stack.
                            int tempHeatRecLineStartPointOffsetY = tempWringSys.m_ODU.Count * 200;
                            WringLineDic.Add("CCHeatRecLine", new List<Point>());
                            // If the last converter sits lower than the outdoor stack, the closing
                            // line runs straight left at its level. Otherwise it first drops to
                            // start.Y - offset - 62. With 2 units and start Y 0 the offset is 400;
                            // a converter at -250 gives |-262| not greater than 400, so the line
                            // drops to -462.
                            if (Math.Abs(tempHeatRecModeCvertPoint.Y - 12) > Math.Abs(tempHeatRecLineStartPointOffsetY))
                            {
                                tempPoint.X = tempHeatRecModeCvertPoint.X;
                                tempPoint.Y = tempHeatRecModeCvertPoint.Y - 12;
                                WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                // With a local central controller, the line runs left to X - 113,
                                // makes a 12-unit notch down and back up, and continues to X -
                                // 150. There CC is placed, MR goes 150 further left, and the line
                                // ends at (X - 250, Y - 24). tempWringSys is the same object as
                                // currentSys.m_WringSys, so the null test and the NAME lookup
                                // refer to the same controller.
                                if (tempWringSys.m_LocalCentralController != null)
                                {
                                    tempPoint.X += -113;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    tempPoint.X -= 12;
                                    tempPoint.Y -= 12;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    tempPoint.X -= 12;
                                    tempPoint.Y += 12;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    tempPoint.X = tempHeatRecModeCvertPoint.X - 150;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    endHeatRecModeCvert4Point.X = tempPoint.X;
                                    endHeatRecModeCvert4Point.Y = tempPoint.Y;
                                    secondHeatRecModeCvert4Point.X = tempPoint.X - 150;
                                    secondHeatRecModeCvert4Point.Y = tempPoint.Y;
                                    tempPoint.X += -88;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    tempPoint.X -= 12;
                                    tempPoint.Y -= 12;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    Dictionary<string, string> tempDic_CC = new Dictionary<string, string>();
                                    if (!tempDic_CC.ContainsKey("NAME"))
                                    {
                                        tempDic_CC.Add("NAME",
                                            string.IsNullOrWhiteSpace(currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer) ?
                                                "" :
                                                currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer);
                                    }
                                    tempObj = cad.InsertBlock(Layer.Layer0, endHeatRecModeCvert4Point.X, endHeatRecModeCvert4Point.Y, "CC", tempDic_CC);
                                    cad.SetEntityColor(tempObj, 0);
                                    Dictionary<string, string> tempDic_MR = new Dictionary<string, string>();
                                    if (!tempDic_MR.ContainsKey("NAME"))
                                    {
                                        tempDic_MR.Add("NAME",
                                            "Matching resistance");
                                    }
                                    tempObj = cad.InsertBlock(Layer.Layer0, secondHeatRecModeCvert4Point.X, secondHeatRecModeCvert4Point.Y, "MR", tempDic_MR);
                                    cad.SetEntityColor(tempObj, 0);
                                }
                                else
                                {
                                    // Without a controller, MR goes 150 left of the converter. The
                                    // line runs to X - 88 and ends at (X - 100, Y - 24).
                                    secondHeatRecModeCvert4Point.X = tempPoint.X - 150;
                                    secondHeatRecModeCvert4Point.Y = tempPoint.Y;
                                    tempPoint.X += -88;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    tempPoint.X -= 12;
                                    tempPoint.Y -= 12;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    Dictionary<string, string> tempDic_MR = new Dictionary<string, string>();
                                    if (!tempDic_MR.ContainsKey("NAME"))
                                    {
                                        tempDic_MR.Add("NAME",
                                            "Matching resistance");
                                    }
                                    tempObj = cad.InsertBlock(Layer.Layer0, secondHeatRecModeCvert4Point.X, secondHeatRecModeCvert4Point.Y, "MR", tempDic_MR);
                                    cad.SetEntityColor(tempObj, 0);
                                }
                            }
                            else
                            {
                                // The line steps diagonally 12 left and down, then drops to just
                                // below the outdoor stack.
                                tempPoint.X = tempHeatRecModeCvertPoint.X;
                                tempPoint.Y = tempHeatRecModeCvertPoint.Y - 12;
                                WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                tempPoint.X -= 12;
                                tempPoint.Y -= 12;
                                WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                // For example, start Y 0 with 2 units gives Y = 0 - 400 - 50 - 12
                                // = -462.
                                tempPoint.Y = tempPointStartPoint.Y - tempHeatRecLineStartPointOffsetY - 50 - 12;
                                WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                // Same controller layout as above, except CC goes 12 further left,
                                // at converter X - 162.
                                if (tempWringSys.m_LocalCentralController != null)
                                {
                                    tempPoint.X += -113;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    tempPoint.X -= 12;
                                    tempPoint.Y -= 12;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    tempPoint.X -= 12;
                                    tempPoint.Y += 12;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    tempPoint.X = tempHeatRecModeCvertPoint.X - 150;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    endHeatRecModeCvert4Point.X = tempPoint.X - 12;
                                    endHeatRecModeCvert4Point.Y = tempPoint.Y;
                                    secondHeatRecModeCvert4Point.X = tempPoint.X - 150;
                                    secondHeatRecModeCvert4Point.Y = tempPoint.Y;
                                    tempPoint.X += -88;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    tempPoint.X -= 12;
                                    tempPoint.Y -= 12;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    Dictionary<string, string> tempDic_CC = new Dictionary<string, string>();
                                    if (!tempDic_CC.ContainsKey("NAME"))
                                    {
                                        tempDic_CC.Add("NAME",
                                            string.IsNullOrWhiteSpace(currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer) ?
                                                "" :
                                                currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer);
                                    }
                                    tempObj = cad.InsertBlock(Layer.Layer0, endHeatRecModeCvert4Point.X, endHeatRecModeCvert4Point.Y, "CC", tempDic_CC);
                                    cad.SetEntityColor(tempObj, 0);
                                    Dictionary<string, string> tempDic_MR = new Dictionary<string, string>();
                                    if (!tempDic_MR.ContainsKey("NAME"))
                                    {
                                        tempDic_MR.Add("NAME",
                                            "Matching resistance");
                                    }
                                    tempObj = cad.InsertBlock(Layer.Layer0, secondHeatRecModeCvert4Point.X, secondHeatRecModeCvert4Point.Y, "MR", tempDic_MR);
                                    cad.SetEntityColor(tempObj, 0);
                                }
                                else
                                {
                                    secondHeatRecModeCvert4Point.X = tempPoint.X - 150;
                                    secondHeatRecModeCvert4Point.Y = tempPoint.Y;
                                    tempPoint.X += -88;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    tempPoint.X -= 12;
                                    tempPoint.Y -= 12;
                                    WringLineDic["CCHeatRecLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    Dictionary<string, string> tempDic_MR = new Dictionary<string, string>();
                                    if (!tempDic_MR.ContainsKey("NAME"))
                                    {
                                        tempDic_MR.Add("NAME",
                                            "Matching resistance");
                                    }
                                    tempObj = cad.InsertBlock(Layer.Layer0, secondHeatRecModeCvert4Point.X, secondHeatRecModeCvert4Point.Y, "MR", tempDic_MR);
                                    cad.SetEntityColor(tempObj, 0);
                                }
                            }
                        }
                    }
                }
                // Wiring lines are drawn only after every block is in place, one polyline per key.
                foreach (KeyValuePair<string, List<Point>> item in WringLineDic)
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
        /// Draws the global controller to the left of the bottom outdoor unit and records its
        /// "GCLine". It does this only when IsGlobalControlGroupIDListEmpty() returns true and a
        /// group whose guid equals GetFirstGlobalControlGroupIDList() is found in the current
        /// project.
        /// </summary>
        private void DrawGlobalControlGroup(BaseWringSys WringSys, Point p)
        {
            // The lookup and all drawing happen only on this branch; otherwise nothing is drawn.
            if (WringSys.IsGlobalControlGroupIDListEmpty() == true)
            {
                Project tempCurrProject = ProjectHelper.GetCurrProject();
                // Groups come from the project returned by ProjectHelper.GetCurrProject().
                // FirstOrDefault gives null when no guid matches, and then nothing is drawn.
                ControlGroup tempControlGroup = tempCurrProject.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == WringSys.GetFirstGlobalControlGroupIDList());
                if (tempControlGroup != null)
                {
                    object tempObj = null;
                    Point tempPoint = new Point();
                    Point tempGlobalControlOffsetPoint = new Point();

                    // p is a copy, so this only affects this method. It moves to the bottom
                    // outdoor unit's row: 3 units put it 400 lower, and 0 units move it 200 up.
                    p.Y = p.Y - 200 * (WringSys.m_ODU.Count - 1);
                    tempGlobalControlOffsetPoint.X = p.X - 150;
                    tempGlobalControlOffsetPoint.Y = p.Y;


                    // "GCLine" runs from (p.X, Y - 62) left to (p.X - 113, Y - 62), then up and
                    // left to (p.X - 125, Y - 50), ending at the CC1 block placed at (p.X - 150,
                    // Y).
                    WringLineDic.Add("GCLine", new List<Point>());
                    tempPoint.X = p.X;
                    tempPoint.Y = p.Y - 50 - 12;
                    WringLineDic["GCLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                    tempPoint.X = tempGlobalControlOffsetPoint.X + 25 + 12;
                    WringLineDic["GCLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                    tempPoint.X -= 12;
                    tempPoint.Y += 12;
                    WringLineDic["GCLine"].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });

                    Dictionary<string, string> tempDic = new Dictionary<string, string>();
                    if (!tempDic.ContainsKey("NAME"))
                    {
                        tempDic.Add("NAME",
                            string.IsNullOrWhiteSpace(tempControlGroup.m_GlobalController.m_strModelCustomer) ?
                                "" :
                                tempControlGroup.m_GlobalController.m_strModelCustomer);
                    }
                    // CC1 shows the global controller's customer model, or an empty string.
                    tempObj = cad.InsertBlock(Layer.Layer0, tempGlobalControlOffsetPoint.X, tempGlobalControlOffsetPoint.Y, "CC1", tempDic);
                    cad.SetEntityColor(tempObj, 0);
                }
            }
        }
        /// <summary>
        /// Draws the outdoor units downward, 200 apart, starting at p, and records the line that
        /// links each unit to the next. The first unit also starts "OduToNextPoint", which
        /// DrawHeatRecovery extends to the first converter.
        /// </summary>
        private void DrawWringODU(BaseWringSys WringSys, Point p)
        {
            object tempObj = null;

            Point tempPoint = new Point();

            for (int i = 0; i < WringSys.m_ODU.Count; i++)
            {
                W_ODU tempOdu = WringSys.m_ODU[i];
                // Guid keys make each link's key unique.
                string strKey = string.Format("{0}{1}oduLine", Guid.NewGuid(), i);

                // p is a copy; stepping it down here does not move the caller's start point.
                if (i > 0)
                {
                    p.Y -= 200;
                }
                // The first unit starts "OduToNextPoint" at (p.X + 100, p.Y - 62).
                if (i == 0)
                {
                    tempPoint.X = p.X + 100;
                    tempPoint.Y = p.Y - 50 - 12;
                    WringLineDic.Add("OduToNextPoint",
                        new List<Point>() { new Point() { X = tempPoint.X, Y = tempPoint.Y } }
                        );
                }
                // Each unit except the last links to the next. With p at (0, 0): (100, -62), (112,
                // -74), (112, -250), (100, -262), which is the next unit's point at -200 - 62. The
                // cast truncates p.Y - 62.5 toward zero, so -62.5 becomes -62.
                if (i < WringSys.m_ODU.Count - 1)
                {
                    WringLineDic.Add(strKey, new List<Point>());
                    tempPoint.X = p.X + 100;
                    tempPoint.Y = (int)(p.Y - 50 - 12.5);
                    WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });

                    tempPoint.Y -= 12;
                    tempPoint.X += 12;
                    WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });

                    tempPoint.Y -= 176;
                    WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });

                    tempPoint.Y -= 12;
                    tempPoint.X -= 12;
                    WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                }

                Dictionary<string, string> tempDic = new Dictionary<string, string>();
                if (!tempDic.ContainsKey("MODEL"))
                {
                    tempDic.Add("MODEL",
                            string.IsNullOrWhiteSpace(tempOdu.m_ODU.m_strModelCustomer) ?
                                    "" :
                                    tempOdu.m_ODU.m_strModelCustomer);
                }
                if (!tempDic.ContainsKey("MASTER"))
                {
                    // One of two fixed labels, chosen by m_IsMaster.
                    tempDic.Add("MASTER",
                            tempOdu.m_IsMaster ?
                            "主机" :
                            "从机");
                }
                if (!tempDic.ContainsKey("D"))
                {
                    tempDic.Add("D",
                            string.IsNullOrWhiteSpace(tempOdu.m_D1D2) ?
                                    "" :
                                    tempOdu.m_D1D2);
                }
                if (!tempDic.ContainsKey("G"))
                {
                    tempDic.Add("G",
                            string.IsNullOrWhiteSpace(tempOdu.m_G1G2) ?
                                    "" :
                                    tempOdu.m_G1G2);
                }
                if (!tempDic.ContainsKey("XJ"))
                {

                    // "XJ" uses the same breaker-and-diameter format as the converters' BREAK,
                    // with no blank test.
                    string wringDia = tempOdu.m_ODU.m_DevElectric.GetWringDia();
                    string breaker = tempOdu.m_ODU.m_DevElectric.GetBreaker(tempOdu.m_ODU.m_strModel);

                    string strXj = string.Format("{0}{1},{2}{3}", breaker, "A", wringDia, VRFCommon.Units.UnitsSymbol.WringDiaSymbol);
                    tempDic.Add("XJ",
                            strXj
                            );
                }
                if (!tempDic.ContainsKey("LN"))
                {
                    tempDic.Add("LN",
                            string.IsNullOrWhiteSpace(tempOdu.m_PowerTerminal) ?
                                    "" :
                                    tempOdu.m_PowerTerminal);
                }
                if (!tempDic.ContainsKey("POWERINFO"))
                {
                    // m_ElectricSource is written through ToString with no blank test.
                    tempDic.Add("POWERINFO",
                            tempOdu.m_ODU.m_ElectricSource.ToString());
                }
                tempObj = cad.InsertBlock(Layer.Layer0, p.X, p.Y, "ODU", tempDic);
                cad.SetEntityColor(tempObj, 0);
            }
        }
        /// <summary>
        /// For each converter branch that has indoor units, draws a wiring line from the branch
        /// port 300 to the right, then the units in a column. preIduPointOffset comes back through
        /// ref after each branch, holding the point 150 below that branch's last unit; the next
        /// branch reads it to avoid crossing that column.
        /// </summary>
        private void DrawHeatRecIdu(Point modeCvertPoint, W_ModeCvert currentModeCvert, ref Point preIduPointOffset)
        {
            Point tempPoint = new Point() { X = 0, Y = 0 };

            if (currentModeCvert.m_Branch.Count > 0)
            {
                Point tempAnchorBranchPoint = new Point() { X = 0, Y = 0 };
                // -100000 marks that no riser X has been recorded yet.
                Point tempComparePreIduLineHeight = new Point() { X = -100000, Y = -100000 };
                for (int i = 0; i < currentModeCvert.m_Branch.Count; i++)
                {
                    // Port position = converter position plus a per-type, per-index offset.
                    Point tempOffsetPoint = GetModeCvertBranchOffsetPoint(currentModeCvert.m_ModeCvert.m_DevType, i);
                    tempOffsetPoint.X += modeCvertPoint.X;
                    tempOffsetPoint.Y += modeCvertPoint.Y;

                    W_ModeCvertBranch tempModeCvertBranch = currentModeCvert.m_Branch[i];
                    string strKey = string.Format("{0}[{1}]Line", Guid.NewGuid(), i);

                    // Branches without indoor units draw nothing and leave preIduPointOffset as it
                    // was.
                    if (tempModeCvertBranch.m_IDUs.Count > 0)
                    {
                        WringLineDic.Add(strKey, new List<Point>());
                        tempPoint.X = tempOffsetPoint.X;
                        tempPoint.Y = tempOffsetPoint.Y;

                        WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                        // The first branch goes straight 300 right. The riser X is recorded 12
                        // left of that end.
                        if (i == 0)
                        {
                            tempPoint.X += 300;
                            WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                            tempComparePreIduLineHeight.X = tempPoint.X - 12;
                            tempComparePreIduLineHeight.Y = tempPoint.Y;
                        }
                        else
                        {
                            // A later branch whose port is above the bottom of the previous column
                            // must detour. It runs to a riser, drops to 74 below the previous
                            // returned point, then goes right to port.X + 300. Each further detour
                            // uses a riser 24 left of the last one: a recorded X of 438 gives 414,
                            // then 390.
                            if (Math.Abs(tempPoint.Y) < Math.Abs(preIduPointOffset.Y))
                            {
                                if ((tempComparePreIduLineHeight.X == -100000) || (tempComparePreIduLineHeight.Y == -100000))
                                {
                                    tempPoint.X += 300;
                                    WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    tempComparePreIduLineHeight.X = tempPoint.X - 12;
                                    tempComparePreIduLineHeight.Y = tempPoint.Y;
                                }
                                else
                                {
                                    // The first riser is 24 left of the recorded X, and it becomes
                                    // the new recorded X.
                                    tempPoint.X = tempComparePreIduLineHeight.X - 24;
                                    WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                    tempComparePreIduLineHeight.X = tempPoint.X;
                                    tempComparePreIduLineHeight.Y = tempPoint.Y;
                                }
                                // The column then starts 12 below the previous returned point,
                                // because the anchor is this Y plus 62.
                                tempPoint.Y = preIduPointOffset.Y - 50 - 24;
                                WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });

                                tempPoint.X = tempOffsetPoint.X + 300;
                                WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                            }
                            else
                            {
                                tempPoint.X += 300;
                                WringLineDic[strKey].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });
                                tempComparePreIduLineHeight.X = tempPoint.X - 12;
                                tempComparePreIduLineHeight.Y = tempPoint.Y;
                            }
                        }
                        // The column's anchor is 62 above the line end, so the first unit's
                        // connection point (Y - 62) lands on the line.
                        tempAnchorBranchPoint.X = tempPoint.X;
                        tempAnchorBranchPoint.Y = tempPoint.Y + 50 + 12;
                        // The returned point feeds the next branch's detour test.
                        preIduPointOffset = WringDrawIduHeatRec(tempModeCvertBranch.m_IDUs, tempAnchorBranchPoint);
                    }
                }
            }
        }
        /// <summary>
        /// Gives the offset of converter port i from the converter block. Every port is 150 to the
        /// right. Index 0 is 12 below for every type. Other indices depend on the type: for example
        /// ModeCvert4 index 2 gives (150, -112) and ModeCvert8 index 2 gives (150, -62). Pairs with
        /// no case, such as ModeCvert1 index 1 or any index from 8 up, keep Y at 0.
        /// </summary>
        private Point GetModeCvertBranchOffsetPoint(DevType type, int i)
        {
            try
            {
                Point tempPoint = new Point() { X = 0, Y = 0 };
                // The X offset is the same for every port.
                tempPoint.X += 150;
                switch (i)
                {
                    // Only the Y offset varies by index.
                    case 0:
                        tempPoint.Y -= 12;
                        break;
                    case 1:
                        switch (type)
                        {
                            case DevType.ModeCvert1:
                                break;
                            case DevType.ModeCvert2:
                                tempPoint.Y += -88;
                                break;
                            case DevType.ModeCvert4:
                                tempPoint.Y += -38;
                                break;
                            case DevType.ModeCvert8:
                                tempPoint.Y += -38;
                                break;
                        }
                        break;
                    case 2:
                        switch (type)
                        {
                            case DevType.ModeCvert1:
                                break;
                            case DevType.ModeCvert2:
                                break;
                            case DevType.ModeCvert4:
                                tempPoint.Y += -112;
                                break;
                            case DevType.ModeCvert8:
                                tempPoint.Y += -62;
                                break;
                        }
                        break;
                    case 3:
                        switch (type)
                        {
                            case DevType.ModeCvert1:
                                break;
                            case DevType.ModeCvert2:
                                break;
                            case DevType.ModeCvert4:
                                tempPoint.Y += -138;
                                break;
                            case DevType.ModeCvert8:
                                tempPoint.Y += -88;
                                break;
                        }
                        break;
                    case 4:
                        switch (type)
                        {
                            case DevType.ModeCvert1:
                                break;
                            case DevType.ModeCvert2:
                                break;
                            case DevType.ModeCvert4:
                                break;
                            case DevType.ModeCvert8:
                                tempPoint.Y += -162;
                                break;
                        }
                        break;
                    case 5:
                        switch (type)
                        {
                            case DevType.ModeCvert1:
                                break;
                            case DevType.ModeCvert2:
                                break;
                            case DevType.ModeCvert4:
                                break;
                            case DevType.ModeCvert8:
                                tempPoint.Y += -188;
                                break;
                        }
                        break;
                    case 6:
                        switch (type)
                        {
                            case DevType.ModeCvert1:
                                break;
                            case DevType.ModeCvert2:
                                break;
                            case DevType.ModeCvert4:
                                break;
                            case DevType.ModeCvert8:
                                tempPoint.Y += -212;
                                break;
                        }
                        break;
                    case 7:
                        switch (type)
                        {
                            case DevType.ModeCvert1:
                                break;
                            case DevType.ModeCvert2:
                                break;
                            case DevType.ModeCvert4:
                                break;
                            case DevType.ModeCvert8:
                                tempPoint.Y += -238;
                                break;
                        }
                        break;
                }
                return tempPoint;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Draws a column of indoor units from startPoint, 150 apart, each with its controllers. It
        /// records a link line between neighbours and returns the point 150 below the last unit. A
        /// null or empty list draws nothing and returns startPoint.
        /// </summary>
        private Point WringDrawIduHeatRec(ObservableCollection<W_IDU> iduList, Point startPoint)
        {
            try
            {
                object tempObj = null;
                Point tempPoint = new Point();
                Point tempWringPoint = new Point() { X = 0, Y = 0 };
                tempPoint.X = startPoint.X;
                tempPoint.Y = startPoint.Y;
                // A null list is tested separately from an empty one.
                if (iduList != null)
                {
                    if (iduList.Count > 0)
                    {
                        for (int i = 0; i < iduList.Count; i++)
                        {
                            W_IDU tempW_IDU = iduList[i];
                            // Each unit except the last links to the next. From Y = -100: (X,
                            // -162), (X - 12, -174), (X - 12, -300), (X, -312), which is the next
                            // unit's point at -250 - 62.
                            if (i < iduList.Count - 1)
                            {
                                string strKey = string.Format("{0}[{1}]iduLine", Guid.NewGuid(), i);
                                WringLineDic.Add(strKey, new List<Point>());
                                tempWringPoint.X = tempPoint.X;
                                tempWringPoint.Y = tempPoint.Y - 50 - 12;
                                WringLineDic[strKey].Add(new Point() { X = tempWringPoint.X, Y = tempWringPoint.Y });

                                tempWringPoint.X -= 12;
                                tempWringPoint.Y -= 12;
                                WringLineDic[strKey].Add(new Point() { X = tempWringPoint.X, Y = tempWringPoint.Y });

                                tempWringPoint.Y -= 126;
                                WringLineDic[strKey].Add(new Point() { X = tempWringPoint.X, Y = tempWringPoint.Y });

                                tempWringPoint.X += 12;
                                tempWringPoint.Y -= 12;
                                WringLineDic[strKey].Add(new Point() { X = tempWringPoint.X, Y = tempWringPoint.Y });
                            }


                            Dictionary<string, string> tempDic = new Dictionary<string, string>();
                            if (!tempDic.ContainsKey("TYPE"))
                            {
                                tempDic.Add("TYPE",
                                        string.IsNullOrWhiteSpace(tempW_IDU.m_IDU.m_IDUName) ?
                                                "" :
                                                tempW_IDU.m_IDU.m_IDUName);
                            }
                            if (!tempDic.ContainsKey("MODEL"))
                            {
                                tempDic.Add("MODEL",
                                        string.IsNullOrWhiteSpace(tempW_IDU.m_IDU.m_IDUInfo.m_strModelCustomer) ?
                                                "" :
                                                tempW_IDU.m_IDU.m_IDUInfo.m_strModelCustomer);
                            }
                            if (!tempDic.ContainsKey("D1D2"))
                            {
                                tempDic.Add("D1D2",
                                        string.IsNullOrWhiteSpace(tempW_IDU.m_D1D2) ?
                                                "" :
                                                tempW_IDU.m_D1D2);
                            }
                            if (!tempDic.ContainsKey("H1H2"))
                            {
                                tempDic.Add("H1H2",
                                        string.IsNullOrWhiteSpace(tempW_IDU.m_H1H2) ?
                                                "" :
                                                tempW_IDU.m_H1H2);
                            }
                            if (!tempDic.ContainsKey("LN"))
                            {
                                // Only null is treated as missing here; a whitespace-only terminal
                                // is written as it is.
                                tempDic.Add("LN",
                                        tempW_IDU.m_PowerTerminal == null ?
                                                "" :
                                                tempW_IDU.m_PowerTerminal);
                            }
                            if (!tempDic.ContainsKey("POWERINFO"))
                            {
                                tempDic.Add("POWERINFO",
                                        string.IsNullOrWhiteSpace(tempW_IDU.m_IDU.m_IDUInfo.m_ElectricSource.ToString()) ?
                                                "" :
                                                tempW_IDU.m_IDU.m_IDUInfo.m_ElectricSource.ToString());
                            }
                            if (!tempDic.ContainsKey("BREAK"))
                            {
                                string wringDia = tempW_IDU.m_IDU.m_IDUInfo.m_DevElectric.GetWringDia();
                                string breaker = tempW_IDU.m_IDU.m_IDUInfo.m_DevElectric.GetBreaker(tempW_IDU.m_IDU.m_IDUInfo.m_strModel);

                                string strBreak = string.Format("{0}{1},{2}{3}", breaker, "A", wringDia, VRFCommon.Units.UnitsSymbol.WringDiaSymbol);
                                tempDic.Add("BREAK",
                                        string.IsNullOrWhiteSpace(strBreak) ?
                                                "" :
                                                strBreak);
                            }
                            // IDU1 is used when the first controller is of type LC with a
                            // non-blank model, and IDU otherwise. && short-circuits, so index 0 is
                            // read only when at least one controller exists.
                            if (tempW_IDU.m_IDU.m_obController.Count > 0 && !string.IsNullOrWhiteSpace(tempW_IDU.m_IDU.m_obController[0].m_Model) && tempW_IDU.m_IDU.m_obController[0].m_ControllerType == ControllerType.LC)
                            {
                                tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "IDU1", tempDic);
                            }
                            else
                            {
                                tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "IDU", tempDic);
                            }
                            cad.SetEntityColor(tempObj, 0);
                            // Controllers are placed beside this unit before the point moves down.
                            WringDrawHeatRecController(tempW_IDU, tempPoint);
                            // The next unit goes 150 lower; after the loop this is the point
                            // returned to the caller.
                            tempPoint.Y -= 150;
                        }
                    }
                }
                return tempPoint;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Draws an IDU's controllers in a row starting at (IDU.X + 350, IDU.Y - 50), 100 apart.
        /// The first controller also gets empty "XS" and "XJ" attributes; each controller uses WR2
        /// when its type is LC, WR otherwise. An IDU with no controllers draws nothing.
        /// </summary>
        private void WringDrawHeatRecController(W_IDU iduItem, Point iduPoint)
        {
            try
            {
                if (iduItem.m_IDU.m_obController.Count > 0)
                {
                    object tempObj = null;
                    Point controlTempPoint = new Point();
                    controlTempPoint.X = iduPoint.X + 250 + 100;
                    controlTempPoint.Y = iduPoint.Y - 50;
                    for (int i = 0; i < iduItem.m_IDU.m_obController.Count; i++)
                    {
                        Controller tempController = iduItem.m_IDU.m_obController[i];
                        Dictionary<string, string> tempDic = new Dictionary<string, string>();
                        // Only the first controller's block receives the extra empty XS and XJ
                        // attributes.
                        if (i == 0)
                        {
                            if (!tempDic.ContainsKey("XS"))
                            {
                                tempDic.Add("XS", "");
                            }
                            if (!tempDic.ContainsKey("XJ"))
                            {
                                tempDic.Add("XJ", "");
                            }
                            if (!tempDic.ContainsKey("NAME"))
                            {
                                tempDic.Add("NAME",
                                        string.IsNullOrWhiteSpace(tempController.m_ModelCustomer) ?
                                                "" :
                                                tempController.m_ModelCustomer);
                            }
                            if (tempController.m_ControllerType == ControllerType.LC)
                            {
                                tempObj = cad.InsertBlock(Layer.Layer0, controlTempPoint.X, controlTempPoint.Y, "WR2", tempDic);
                            }
                            else
                            {
                                tempObj = cad.InsertBlock(Layer.Layer0, controlTempPoint.X, controlTempPoint.Y, "WR", tempDic);
                            }
                            cad.SetEntityColor(tempObj, 0);
                        }
                        else
                        {
                            if (!tempDic.ContainsKey("NAME"))
                            {
                                tempDic.Add("NAME",
                                    string.IsNullOrWhiteSpace(tempController.m_ModelCustomer) ?
                                        "" :
                                        tempController.m_ModelCustomer);
                            }
                            if (tempController.m_ControllerType == ControllerType.LC)
                            {
                                tempObj = cad.InsertBlock(Layer.Layer0, controlTempPoint.X, controlTempPoint.Y, "WR2", tempDic);
                            }
                            else
                            {
                                tempObj = cad.InsertBlock(Layer.Layer0, controlTempPoint.X, controlTempPoint.Y, "WR", tempDic);
                            }
                            cad.SetEntityColor(tempObj, 0);
                        }
                        // Each controller goes 100 to the right of the previous one.
                        controlTempPoint.X += 100;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Entry point for the device layout. currentSys.m_PipingSys must be a
        /// HeatRecoveryPipingSys. The outdoor frame and its units are drawn at (x + 1000, y +
        /// 1000), the accessories pass runs from the same point, and the indoor frame and units are
        /// drawn 30000 further right.
        /// </summary>
        public void DrawHeatRecoveryDevice(int x, int y, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            try
            {
                cad = _cad;

                HeatRecoveryPipingSys pipingSys = currentSys.m_PipingSys as HeatRecoveryPipingSys;
                Point startPoint = new Point() { X = 0, Y = 0 };
                startPoint.X += x;
                startPoint.Y += y;
                startPoint.X += 1000;
                startPoint.Y += 1000;
                // Each call receives a copy of startPoint, so their internal offsets do not change
                // it here.
                DrawDeviceXOutdoor_HeatRec(pipingSys, startPoint);
                DrawDeviceAccessories_HeatRec(pipingSys, startPoint);

                // The indoor frame sits 30000 right of the outdoor one, at (x + 31000, y + 1000).
                startPoint.X += 30000;
                DrawDeviceXIndoor_HeatRec(pipingSys, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void DrawDeviceXOutdoor_HeatRec(HeatRecoveryPipingSys pipingSys, Point startPoint)
        {
            try
            {
                // The device passed in is the main pipe's upstream device, the same starting point
                // as the outdoor piping walk.
                DrawDeviceXOutdoor_HeatRec_RecursiveFunction(pipingSys, pipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Draws one SYSTEMFRAME at startPoint and a row of outdoor basic-unit blocks; it does not
        /// call itself. The row comes from m_OutdoorPipingSys.m_SysODU.m_obBasicUnits.
        /// </summary>
        private void DrawDeviceXOutdoor_HeatRec_RecursiveFunction(HeatRecoveryPipingSys pipingSys, BaseConnDev device, Point startPoint)
        {
            try
            {
                object tempObj = null;
                Point tempPoint = new Point() { X = startPoint.X, Y = startPoint.Y };
                Dictionary<string, string> tempDic = new Dictionary<string, string>();
                tempDic.Clear();
                // SYSTEMNAME is the language text for "W12114" on its own, or the system name, a
                // space and that text.
                if (!tempDic.ContainsKey("SYSTEMNAME"))
                {
                    tempDic.Add("SYSTEMNAME",
                        string.IsNullOrWhiteSpace(pipingSys.GetSystemName()) ?
                            LanguageHelper.GetControlLanguage("W12114") :
                            pipingSys.GetSystemName() + " " + LanguageHelper.GetControlLanguage("W12114"));
                }
                tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "SYSTEMFRAME", tempDic, 1, 1, 1);
                cad.SetEntityColor(tempObj, 0);
                // The first unit lands 2000 right of start and 14000 above it, with each next unit
                // 6000 further right. With x = 0 and y = 0 the units sit at X 3000, 9000, 15000 on
                // Y 15000.
                tempPoint.X -= 4000;
                tempPoint.Y += 14000;

                foreach (BasicUnit basic in pipingSys.m_OutdoorPipingSys.m_SysODU.m_obBasicUnits)
                {
                    tempPoint.X += 6000;
                    tempDic.Clear();
                    if (!tempDic.ContainsKey("MODEL"))
                    {
                        tempDic.Add("MODEL",
                                    string.IsNullOrWhiteSpace(basic.m_strModelCustomer) ?
                                            "" :
                                            basic.m_strModelCustomer);
                    }
                    // The block name comes from each unit's m_BlockName; the three 1 arguments are
                    // passed with it.
                    tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, basic.m_BlockName, tempDic, 1, 1, 1);
                    cad.SetEntityColor(tempObj, 0);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void DrawDeviceXIndoor_HeatRec(HeatRecoveryPipingSys pipingSys, Point startPoint)
        {
            try
            {
                // The device passed in is the main pipe's downstream device; only its piping
                // system's indoor list is read.
                DrawDeviceXIndoor_HeatRec_RecursiveFunction(pipingSys, pipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Draws one SYSTEMFRAME at startPoint and a grid of indoor-unit blocks from
        /// m_IndoorPipingSys.m_SysIDU; it does not call itself. SYSTEMNAME uses the "W40001" text
        /// in the same pattern as the outdoor frame.
        /// </summary>
        private void DrawDeviceXIndoor_HeatRec_RecursiveFunction(HeatRecoveryPipingSys pipingSys, BaseConnDev baseConnDev, Point startPoint)
        {
            try
            {
                object tempObj = null;
                Point tempPoint = new Point() { X = startPoint.X, Y = startPoint.Y };
                Dictionary<string, string> tempDic = new Dictionary<string, string>();
                tempDic.Clear();
                if (!tempDic.ContainsKey("SYSTEMNAME"))
                {
                    tempDic.Add("SYSTEMNAME",
                        string.IsNullOrWhiteSpace(pipingSys.GetSystemName()) ?
                            LanguageHelper.GetControlLanguage("W40001") :
                            pipingSys.GetSystemName() + " " + LanguageHelper.GetControlLanguage("W40001"));
                }
                tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, "SYSTEMFRAME", tempDic, 1, 1, 1);
                cad.SetEntityColor(tempObj, 0);
                // Units are 2400 apart, the first at start.X + 800, 15000 above the frame.
                tempPoint.X -= 1600;
                tempPoint.Y += 15000;
                int i = 0;
                foreach (SystemIDU basic in pipingSys.m_IndoorPipingSys.m_SysIDU)
                {
                    tempPoint.X += 2400;
                    tempDic.Clear();
                    if (!tempDic.ContainsKey("NAME"))
                    {
                        tempDic.Add("NAME",
                          string.IsNullOrWhiteSpace(basic.m_IDUName) ?
                              "" :
                              basic.m_IDUName);
                    }
                    if (!tempDic.ContainsKey("MODEL"))
                    {
                        tempDic.Add("MODEL",
                            string.IsNullOrWhiteSpace(basic.m_IDUInfo.m_strModelCustomer) ?
                                    "" :
                                    basic.m_IDUInfo.m_strModelCustomer);
                    }
                    tempObj = cad.InsertBlock(Layer.Layer0, tempPoint.X, tempPoint.Y, basic.m_IDUInfo.m_BlockName, tempDic, 1, 1, 1);
                    cad.SetEntityColor(tempObj, 0);
                    i++;
                    // After every 10th unit, X moves back 24000 and Y drops 2000, so the 11th unit
                    // lands at start.X + 800 on Y start.Y + 13000.
                    if ((i % 10) == 0)
                    {
                        tempPoint.X += -2400 * 10;
                        tempPoint.Y += -2000;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Starts from the main pipe's downstream device, like the indoor device pass, using the
        /// same startPoint as the outdoor frame.
        /// </summary>
        public void DrawDeviceAccessories_HeatRec(HeatRecoveryPipingSys pipingSys, Point startPoint)
        {
            try
            {
                DrawDeviceAccessories_HeatRec_RecursiveFunction(pipingSys, pipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void DrawDeviceAccessories_HeatRec_RecursiveFunction(HeatRecoveryPipingSys pipingSys, BaseConnDev baseConnDev, Point startPoint)
        {
            try
            {
                object tempObj = null;
                Point tempPoint = new Point() { X = startPoint.X, Y = startPoint.Y };
                Dictionary<string, string> tempDic = new Dictionary<string, string>();


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
