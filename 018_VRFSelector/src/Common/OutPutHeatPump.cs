/*
 * Renders one heat-pump ProjectSystem into CAD drawing content through a BaseAutoCadHelper, in
 * three drawings: a piping schematic, a wiring diagram and an equipment layout. Each public entry
 * point stores the helper in the shared cad field and then walks the system model. The piping
 * routines recurse through the device tree on each side of the main pipe, the wiring routines
 * iterate outdoor units, indoor units and their controllers, and the layout routines place unit
 * blocks in rows. Blocks are inserted at once with attribute dictionaries, while connecting
 * polylines are collected as point lists in PipingLineDic or WringLineDic and drawn with
 * cad.ConnectLine only after all blocks are placed. Because cad and those dictionaries live on the
 * single shared instance, the piping and wiring entry points each start a fresh dictionary, and
 * the private helpers work only after an entry point has set them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using BaseCAD;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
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
using VRFSelectionLogic;
using VRFSelectionLogic.IndoorDesignContext;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;

namespace VRFSelector.Common
{
    /// <summary>
    /// Turns the piping, wiring and equipment data of one heat-pump system into CAD blocks and
    /// polylines; the private constructor means callers reach it only through Instance.
    /// </summary>
    public class OutPutHeatPump
    {
        /// <summary>
        /// Backing field for Instance: null until Instance is first read, then it holds the one
        /// object for as long as the class stays loaded.
        /// </summary>
        private static OutPutHeatPump instance;
        private OutPutHeatPump() { }
        /// <summary>
        /// Creates the object on first access and returns the same object afterwards, so the cad,
        /// PipingLineDic and WringLineDic fields below are shared by every caller.
        /// </summary>
        public static OutPutHeatPump Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OutPutHeatPump();

                }
                return instance;
            }
        }

        /// <summary>
        /// Set by each public Draw method from its _cad argument and used by every private helper;
        /// calling a private drawing helper before any entry point has run would find it null.
        /// </summary>
        private BaseAutoCadHelper cad;

        /// <summary>
        /// Polylines of the piping diagram, one point list per key, collected while blocks are
        /// placed and drawn in one pass at the end of DrawHeatPumpPiping. Keys are fixed names or a
        /// device GUID plus a suffix, so one device contributes at most one list per suffix.
        /// </summary>
        private Dictionary<string,List<System.Drawing.Point>> PipingLineDic;
        /// <summary>
        /// Polylines of the wiring diagram, filled by DrawHeatPump and the wiring helpers and drawn
        /// at its end. Fixed keys such as OduToNextPoint, GCLine, CCIduLine and MRCCLine may be
        /// added once per run, while per-unit keys include a fresh Guid so they cannot collide.
        /// </summary>
        private Dictionary<string,List<System.Drawing.Point>> WringLineDic;

        #region   制冷机组产品机型接管图

        /// <summary>
        /// Draws the piping schematic from (x, y): the main pipe label, then the outdoor branch
        /// row, then the indoor tree, and last every recorded polyline. The order matters because
        /// the helpers only record line points, and those are drawn after all blocks are in.
        /// </summary>
        public  void DrawHeatPumpPiping(int x, int y, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            try
            {
                // A fresh dictionary per call; without it, keys from an earlier drawing would be
                // drawn again and the fixed key PipingMainLine would make Dictionary.Add throw.
                PipingLineDic=new Dictionary<string, List<Point>>();
                cad = _cad;

                // as yields null when the system's piping is not a HeatPumpPipingSys, and the
                // first helper then throws on m_OutdoorPipingSys.
                var pipingPumpSys = currentSys.m_PipingSys as HeatPumpPipingSys;


                #region  
                Point startPoint = new Point();
               

                // startPoint begins at (0, 0), so these two lines move it to (x, y).
                startPoint.X += x;
                startPoint.Y += y;

                // Example: x = 0 and y = 0 put the main pipe label at (100, -150); the outdoor row
                // then starts at (150, -150) and the indoor tree at (150, -200).
                startPoint.X += 100;
                startPoint.Y -= 150;

                DrawPipingMainLine_HeatPump(pipingPumpSys, startPoint);
                // The outdoor row starts 50 to the right of the main pipe label, on the same Y.
                startPoint.X += 50;
                DrawPipingXOutdoor_HeatPump(pipingPumpSys, startPoint);   //X向外机部分

                // The indoor tree starts 50 lower than the outdoor row; the main pipe polyline
                // ends 25 lower again, at this same X.
                startPoint.Y -= 50;
                DrawPipingXIndoor_HeatPump(pipingPumpSys, startPoint);  //X向内机部分

                // Each point list becomes one connected line through cad.ConnectLine with the
                // value 5; lists are drawn in the dictionary's enumeration order.
                foreach (var kpv in PipingLineDic)
                {
                    cad.ConnectLine(kpv.Value, 5);
                }
                #endregion    
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        /// <summary>
        /// Places the main-pipe label block at startPoint and records the polyline from it to where
        /// the indoor tree begins. The label carries the main pipe sizes, its length and its elbow
        /// count.
        /// </summary>
        private void DrawPipingMainLine_HeatPump(HeatPumpPipingSys pipingPumpSys, Point startPoint)
        {
            try
            {
                object oEntityId = null;
                Point paramPoint = new Point();
                // Both units are read once from the global UnitsSetting, so every label in this
                // block uses the same units.
                PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;
                LengthUnit lengthUnit = UnitsSetting.LengthUnit;


                #region  
                Dictionary<string, string> odu = new Dictionary<string, string>();
                if (!odu.ContainsKey("QGYG"))
                {
                    // QGYG is the gas-low value, a slash, then the liquid value, both read in the
                    // current pipe dimension unit.
                    odu.Add("QGYG", string.Format("{0}/{1}", pipingPumpSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow.GetValue(pipeDimensionUnit), pipingPumpSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLiquid.GetValue(pipeDimensionUnit))); //气高液低
                }
                if (!odu.ContainsKey("GCWTS"))
                {
                    // GCWTS is the length, the length symbol, then the elbow count in parentheses;
                    // for example a length of 12.5, a symbol m and 3 elbows give 12.5m(3).
                    odu.Add("GCWTS", string.Format("{0}{1}({2})", pipingPumpSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.GetValue(lengthUnit,1), UnitsSymbol.LengthSymbol, pipingPumpSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows)); //管长弯头数
                }

                // Colour 0 is applied to each inserted block in this class; what 0 maps to is up
                // to the CAD helper.
                oEntityId = cad.InsertBlock(Layer.Piping, startPoint.X, startPoint.Y, "MARKETL2", odu);
                cad.SetEntityColor(oEntityId, 0);

                // Dictionary.Add throws if the key exists, so this method can run at most once per
                // PipingLineDic; DrawHeatPumpPiping ensures that by creating a new dictionary
                // first.
                PipingLineDic.Add("PipingMainLine", new List<Point>()); 
                // The path traced below, with startPoint (100, -150): (100, -175), (75, -175),
                // (75, -225), (150, -225). It ends at startPoint.X + 50, the X at which
                // DrawHeatPumpPiping starts the indoor tree.
                paramPoint.X = startPoint.X;
                paramPoint.Y = startPoint.Y - 25;               
                PipingLineDic["PipingMainLine"].Add(new Point { X = paramPoint.X, Y = paramPoint.Y });
                paramPoint.X -= 25;
                PipingLineDic["PipingMainLine"].Add(new Point { X = paramPoint.X, Y = paramPoint.Y });


                paramPoint.Y -= 50;//框体顶边
                PipingLineDic["PipingMainLine"].Add(new Point { X = paramPoint.X, Y = paramPoint.Y });
                paramPoint.X += 75;//接下来的管线Point位置变化了,管线要往右连接75
                PipingLineDic["PipingMainLine"].Add(new Point { X = paramPoint.X, Y = paramPoint.Y });

                #endregion
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        /// <summary>
        /// Heat-recovery counterpart of DrawPipingMainLine_HeatPump: same position and polyline,
        /// but a three-value size label and the MARKETL4 block.
        /// </summary>
        private void DrawPipingMainLine_HeatRec(HeatRecoveryPipingSys pipingRecSys, Point startPoint)
        {
            try
            {
                object oEntityId = null;
                Point paramPoint = new Point();
                PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;
                LengthUnit lengthUnit = UnitsSetting.LengthUnit;

                #region  
                Dictionary<string, string> odu = new Dictionary<string, string>();
                if (!odu.ContainsKey("QGGYQGYG"))
                {
                    // QGGYQGYG lists the gas-low, gas-high and liquid sizes in that order,
                    // separated by slashes.
                    odu.Add("QGGYQGYG", string.Format("{0}/{1}/{2}", pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow.GetValue(pipeDimensionUnit), pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseHigh.GetValue(pipeDimensionUnit), pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLiquid.GetValue(pipeDimensionUnit))); //气高液低
                }
                if (!odu.ContainsKey("GCWTS"))
                {
                    odu.Add("GCWTS", string.Format("{0}{1}({2})", pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.GetValue(lengthUnit,1), UnitsSymbol.LengthSymbol, pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows)); //管长弯头数
                }

                oEntityId = cad.InsertBlock(Layer.Piping, startPoint.X, startPoint.Y, "MARKETL4", odu);
                cad.SetEntityColor(oEntityId, 0);

                // Uses the same PipingMainLine key as the heat-pump version, so only one of the
                // two may run against a given PipingLineDic.
                PipingLineDic.Add("PipingMainLine", new List<Point>());
                paramPoint.X = startPoint.X;
                paramPoint.Y = startPoint.Y - 25;
                PipingLineDic["PipingMainLine"].Add(new Point { X = paramPoint.X, Y = paramPoint.Y });
                paramPoint.X -= 25;
                PipingLineDic["PipingMainLine"].Add(new Point { X = paramPoint.X, Y = paramPoint.Y });


                paramPoint.Y -= 50;//框体顶边
                PipingLineDic["PipingMainLine"].Add(new Point { X = paramPoint.X, Y = paramPoint.Y });
                paramPoint.X += 75;//接下来的管线Point位置变化了
                PipingLineDic["PipingMainLine"].Add(new Point { X = paramPoint.X, Y = paramPoint.Y });

                #endregion
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        /// <summary>
        /// Starts the outdoor row from the device recorded as the main pipe's upstream device.
        /// </summary>
        private void DrawPipingXOutdoor_HeatPump(HeatPumpPipingSys pipingPumpSys, Point startPoint)
        {
            try
            {
                DrawPipingXOutdoor_HeatPump_RecursiveFunction(pipingPumpSys, pipingPumpSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev, startPoint);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        /// <summary>
        /// Draws one outdoor-side device at startPoint and recurses into what hangs from it. Only
        /// ODU and BranchY draw their own blocks; a BranchY draws its Pipe2 side to the right
        /// first, then its Pipe1 side from startPoint.X + 50.
        /// </summary>
        private void DrawPipingXOutdoor_HeatPump_RecursiveFunction(HeatPumpPipingSys pipingPumpSys, BaseConnDev device, Point startPoint)
        {
            try
            {
                object oEntityId = null;
                // A copy of startPoint: Point is a struct, so moving paramPoint never shifts the
                // caller's point, and the BranchY case can restart from startPoint.
                Point paramPoint = new Point { X = startPoint.X, Y = startPoint.Y };
                Dictionary<string, string> odu = new Dictionary<string, string>();

                // Reads device.m_UpstreamDev.m_DevType, so the upstream device must be set.
                // DevType.MainPipe marks the root, which gets a leading LINE stub.
                switch (device.m_UpstreamDev.m_DevType)
                {
                    // The LINE stub goes at the unchanged startPoint, before the device's own
                    // blocks.
                    case DevType.MainPipe:
                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "LINE", odu);
                        cad.SetEntityColor(oEntityId, 0);
                        break;
                    default:
                        break;
                }

                switch (device.m_DevType)
                {
                    case DevType.IDU:
                        break;
                    case DevType.ODU:
                        #region 室外机单元
                        // as gives null if an object typed ODU is not a P_ODU, and the next line
                        // then throws.
                        P_ODU odu_Up = device as P_ODU;
                        // An ODU hanging directly off the main pipe gets a POLYL block 50 to the
                        // right and is drawn from there; an ODU reached through a BranchY's Pipe2
                        // already got its POLYL from the branch.
                        if (odu_Up.m_UpstreamDev.m_DevType == DevType.MainPipe)
                        {
                            paramPoint.X += 50;
                            odu = new Dictionary<string, string>();
                            oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "POLYL", odu);
                            cad.SetEntityColor(oEntityId, 0);
                        }

                        odu = new Dictionary<string, string>();
                        if (!odu.ContainsKey("MODEL"))
                        {
                            // A null or whitespace customer model becomes an empty attribute.
                            odu.Add("MODEL", string.IsNullOrWhiteSpace(odu_Up.m_BasicUnit.m_strModelCustomer) ? "" : odu_Up.m_BasicUnit.m_strModelCustomer);
                        }
                        // The ODU block is drawn 150 higher in Y than its connection point, so the
                        // unit sits above the pipe row.
                        paramPoint.Y += 150;                    
                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "ODU", odu);
                        cad.SetEntityColor(oEntityId, 0);
                        break;
                        #endregion
                    case DevType.BranchY:
                        #region 管路分支器DevType.BranchY
                        // Same rule as the ODU case: a BranchY type code on another class leaves
                        // pipingBranchY null and the label code throws.
                        BranchY pipingBranchY = device as BranchY;

                        PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;
                        LengthUnit lengthUnit = UnitsSetting.LengthUnit;


                        ///带命名的BranchY块                      
                        paramPoint.X += 50;
                        odu = new Dictionary<string, string>();
                        if (!odu.ContainsKey("NAME"))
                        {
                            odu.Add("NAME", string.IsNullOrWhiteSpace(pipingBranchY.m_strModelCustomer) ? "" : pipingBranchY.m_strModelCustomer);
                        }
                        if (!odu.ContainsKey("QGYG"))
                        {
                            // The branch block's labels describe Pipe1; Pipe2 gets its own
                            // MARKETL2 label two steps further right.
                            odu.Add("QGYG", string.Format("{0}/{1}", pipingBranchY.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit), pipingBranchY.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit))); //气高液低
                        }
                        if (!odu.ContainsKey("GCWTS"))
                        {
                            odu.Add("GCWTS", string.Format("{0}{1}({2})", pipingBranchY.m_Pipe1.m_douLength.GetValue(lengthUnit,1), UnitsSymbol.LengthSymbol, pipingBranchY.m_Pipe1.m_iElbows)); //管长弯头数
                        }

                        // With startPoint.X = 150 the blocks land at X 200 (BRANCHY1), 250 (LINE),
                        // 300 (MARKETL2) and 350 (POLYL, when Pipe2 leads to an ODU).
                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "BRANCHY1", odu);
                        cad.SetEntityColor(oEntityId, 0);


                        paramPoint.X += 50;
                        // The extra argument 200 is passed to InsertBlock with the LINE block, and
                        // this call reuses the branch label dictionary as its attributes.
                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "LINE", odu, 200);
                        cad.SetEntityColor(oEntityId, 0);


                        paramPoint.X += 50;
                        odu = new Dictionary<string, string>();
                        if (!odu.ContainsKey("QGYG"))
                        {
                            odu.Add("QGYG", string.Format("{0}/{1}", pipingBranchY.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit), pipingBranchY.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit))); //气高液低
                        }
                        if (!odu.ContainsKey("GCWTS"))
                        {
                            odu.Add("GCWTS", string.Format("{0}{1}({2})", pipingBranchY.m_Pipe2.m_douLength.GetValue(lengthUnit,1), UnitsSymbol.LengthSymbol, pipingBranchY.m_Pipe2.m_iElbows)); //管长弯头数
                        }
                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "MARKETL2", odu);
                        cad.SetEntityColor(oEntityId, 0);

                        // Both arms recurse into Pipe2's device; the ODU arm first adds a POLYL
                        // and moves 50 further right, the other arm recurses from the MARKETL2
                        // point.
                        if (pipingBranchY.m_Pipe2.m_NextDev.m_DevType == DevType.ODU)
                        {
                            paramPoint.X += 50;
                            odu = new Dictionary<string, string>();                            
                            oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "POLYL", odu);
                            cad.SetEntityColor(oEntityId, 0);

                            DrawPipingXOutdoor_HeatPump_RecursiveFunction(pipingPumpSys, pipingBranchY.m_Pipe2.m_NextDev, paramPoint);
                        }
                        else
                        {
                            //其他块不用塄线

                            DrawPipingXOutdoor_HeatPump_RecursiveFunction(pipingPumpSys, pipingBranchY.m_Pipe2.m_NextDev, paramPoint);
                        }
                       


                        // Reset to the branch's own start so the Pipe1 side is drawn from
                        // startPoint.X + 50 on the same Y, however far Pipe2 moved paramPoint.
                        // Pipe1 is drawn after Pipe2, so its blocks are inserted later.
                        paramPoint.X = startPoint.X;
                        paramPoint.Y = startPoint.Y;


                        paramPoint.X += 50;
                        DrawPipingXOutdoor_HeatPump_RecursiveFunction(pipingPumpSys, pipingBranchY.m_Pipe1.m_NextDev, paramPoint);
                        #endregion
                        break;
                    // These types, and any unlisted one, draw nothing of their own here; only the
                    // LINE stub above may have been placed for them.
                    case DevType.BranchT8:
                        break;
                    case DevType.BranchT4:
                        break;
                    case DevType.P_KIT:
                        break;
                    case DevType.CombineKIT:
                        break;
                    case DevType.AHUKIT:
                        break;
                    case DevType.BranchA:
                        break;
                    case DevType.BranchYCombinedKIT:
                        break;
                    case DevType.BranchYCombined:
                        break;
                    case DevType.SanTong:
                        break;
                    case DevType.HRGenerator:
                        break;
                    case DevType.P_HRGenerator:
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        /// <summary>
        /// Starts the indoor tree from the device at the downstream end of the main pipe
        /// (m_Pipe.m_NextDev).
        /// </summary>
        private void DrawPipingXIndoor_HeatPump(HeatPumpPipingSys pipingPumpSys, Point startPoint)
        {
            try
            {
                DrawPipingXIndoor_HeatPump_RecursiveFunction(pipingPumpSys, pipingPumpSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }
        /// <summary>
        /// Draws one indoor-side device at startPoint and recurses into its outlets. Y branches put
        /// their Pipe2 side below the whole Pipe1 subtree, using CalculatePipingHeight_HeatPump for
        /// the drop, and record the connecting verticals in PipingLineDic.
        /// </summary>
        private void DrawPipingXIndoor_HeatPump_RecursiveFunction(HeatPumpPipingSys pipingPumpSys, BaseConnDev baseConnDev, Point startPoint)
        {
            try
            {
                object oEntityId = null;
                Point paramPoint = new Point { X = startPoint.X, Y = startPoint.Y };

                #region 内机管路组件
                Dictionary<string, string> attributeDic = new Dictionary<string, string>();
                PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;
                LengthUnit lengthUnit = UnitsSetting.LengthUnit;
                // Capacity values below are read in the CapacityUnit setting.
                EnergyUnit energyUnit = UnitsSetting.CapacityUnit;

                switch (baseConnDev.m_DevType)
                {
                    // XDev draws only a LINE block and has no outlets to follow.
                    case DevType.XDev:
                        attributeDic = new Dictionary<string, string>();
                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "LINE", attributeDic);
                        cad.SetEntityColor(oEntityId, 0);
                        break;
                    case DevType.CombineKIT:
                        #region "KIT"

                        // A direct cast, so a CombineKIT type code on an object of another class
                        // throws InvalidCastException here.
                        P_CombineKIT combineKIT = (P_CombineKIT)baseConnDev;
                        // The kit count drives the LINE length and the block name: 3 kits give a
                        // LINE argument of 200 and the block KIT3, while a single kit gives 0,
                        // KIT1 and a -50 X offset.
                        int combineKITCount = combineKIT.KIT_List.Count; 

                        attributeDic = new Dictionary<string, string>();                      
                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "LINE", attributeDic, 100 * (combineKITCount-1));
                        cad.SetEntityColor(oEntityId, 0);

                        attributeDic = new Dictionary<string, string>();
                        if (!attributeDic.ContainsKey("FAILTOODU"))
                        {
                            // FAILTOODU is H: followed by the unit's m_douFailToODU read in the
                            // current length unit with a 0.0 format specifier, then the length
                            // symbol.
                            string failToODU = string.Format("{0}:{1:0.0}{2}",             
                                "H",
                                combineKIT.m_IDU.m_IDUDgnContext.m_douFailToODU.GetValue(UnitsSetting.LengthUnit,2),
                            UnitsSymbol.LengthSymbol);
                            attributeDic.Add("FAILTOODU", failToODU);
                        }

                        if (!attributeDic.ContainsKey("NAME"))
                        {
                            attributeDic.Add("NAME", string.IsNullOrWhiteSpace(combineKIT.m_IDU.m_IDUName) ? "" : combineKIT.m_IDU.m_IDUName);
                        }
                        paramPoint.X += 50;
                        // KIT and PARALIST are shifted 50 per kit beyond two; with startPoint.X =
                        // 150 and 3 kits, KIT3 is at 250 and PARALIST at 300.
                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X + 50 * (combineKITCount - 2), paramPoint.Y, "KIT" + combineKITCount, attributeDic);
                        cad.SetEntityColor(oEntityId, 0);


                        attributeDic = new Dictionary<string, string>();
                        if (!attributeDic.ContainsKey("MODEL"))
                        {
                            attributeDic.Add("MODEL", string.IsNullOrWhiteSpace(combineKIT.m_IDU.m_IDUInfo.m_strModelCustomer) ? "" : combineKIT.m_IDU.m_IDUInfo.m_strModelCustomer);
                        }


                        // Only a NormalIDUDgnContext carries load values; for any other context
                        // dgn is null and the labels below leave out the bracketed load.
                        BaseIDUDgnContext idu = combineKIT.m_IDU.m_IDUDgnContext;
                        NormalIDUDgnContext dgn = idu as NormalIDUDgnContext;

                        if (!attributeDic.ContainsKey("ZL"))
                        {
                            string ZL;

                            // ZL is m_douCapa_C/m_douActual_C with the cooling load in brackets
                            // when available; ZR below follows the same pattern with the _H fields
                            // and the heating load.
                            if (dgn != null)
                                ZL = string.Format("{0}/{1}({2})", combineKIT.m_IDU.m_IDUInfo.m_douCapa_C.GetValue(energyUnit, 1), combineKIT.m_IDU.m_IDUInfo.m_douActual_C.GetValue(energyUnit, 1), dgn.m_douCoolingLoad.GetValue(energyUnit,1));
                            else
                                ZL = string.Format("{0}/{1}", combineKIT.m_IDU.m_IDUInfo.m_douCapa_C.GetValue(energyUnit, 1), combineKIT.m_IDU.m_IDUInfo.m_douActual_C.GetValue(energyUnit, 1));

                            attributeDic.Add("ZL", ZL);
                        }
                        if (!attributeDic.ContainsKey("ZR"))
                        {
                            string ZR;

                            if (dgn != null)
                                ZR = string.Format("{0}/{1}({2})", combineKIT.m_IDU.m_IDUInfo.m_douCapa_H.GetValue(energyUnit, 1), combineKIT.m_IDU.m_IDUInfo.m_douActual_H.GetValue(energyUnit, 1), dgn.m_douHeatingLoad.GetValue(energyUnit, 1));
                            else
                                ZR = string.Format("{0}/{1}", combineKIT.m_IDU.m_IDUInfo.m_douCapa_H.GetValue(energyUnit, 1), combineKIT.m_IDU.m_IDUInfo.m_douActual_H.GetValue(energyUnit, 1));

                            attributeDic.Add("ZR", ZR);
                        }
                        if (!attributeDic.ContainsKey("XR"))
                        {
                            string XR;

                            // XR has no first value, so it starts with --, then m_douActual_S and,
                            // when available, the sensible load in brackets.
                            if (dgn != null)
                                XR = string.Format("{0}/{1}({2})", "--", combineKIT.m_IDU.m_IDUInfo.m_douActual_S.GetValue(energyUnit, 1), dgn.m_douSensibleLoad.GetValue(energyUnit, 1));
                            else
                                XR = string.Format("{0}/{1}", "--", combineKIT.m_IDU.m_IDUInfo.m_douActual_S.GetValue(energyUnit, 1));

                            attributeDic.Add("XR", XR);
                        }
                        paramPoint.X += 50;
                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X + 50 * (combineKITCount - 2), paramPoint.Y, "PARALIST", attributeDic);
                        cad.SetEntityColor(oEntityId, 0);
                        #endregion
                        break;
                    case DevType.IDU:
                        #region "IDU"
                        // The IDU sequence along X is LINE at startPoint, the IDU block 50 right,
                        // then PARALIST or MODEL 50 further; start X 150 gives 150, 200 and 250.
                        attributeDic = new Dictionary<string, string>();
                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "LINE", attributeDic);
                        cad.SetEntityColor(oEntityId, 0);


                        attributeDic = new Dictionary<string, string>();
                        // as again: an IDU type code on a class other than P_IDU leaves p_IDU null
                        // and the next access throws.
                        P_IDU p_IDU = baseConnDev as P_IDU;
                        if (!attributeDic.ContainsKey("FAILTOODU"))
                        {
                            string failToODU = string.Format("{0}:{1:0.0}{2}",             
                                "H",
                                p_IDU.m_IDU.m_IDUDgnContext.m_douFailToODU.GetValue(UnitsSetting.LengthUnit,2),
                            UnitsSymbol.LengthSymbol);
                            attributeDic.Add("FAILTOODU", failToODU);
                        }

                        if (!attributeDic.ContainsKey("NAME"))
                        {
                            attributeDic.Add("NAME", string.IsNullOrWhiteSpace(p_IDU.m_IDU.m_IDUName) ? "" : p_IDU.m_IDU.m_IDUName);
                        }
                        paramPoint.X += 50;
                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "IDU", attributeDic);
                        cad.SetEntityColor(oEntityId, 0);


                        attributeDic = new Dictionary<string, string>();
                        if (!attributeDic.ContainsKey("MODEL"))
                        {
                            attributeDic.Add("MODEL", string.IsNullOrWhiteSpace(p_IDU.m_IDU.m_IDUInfo.m_strModelCustomer) ? "" : p_IDU.m_IDU.m_IDUInfo.m_strModelCustomer);
                        }


                        BaseIDUDgnContext iduDgnContext = p_IDU.m_IDU.m_IDUDgnContext;
                        NormalIDUDgnContext iduDgn = iduDgnContext as NormalIDUDgnContext;
                        // A FreshAir_D unit skips ZL, ZR and XR and is drawn with the MODEL block,
                        // which gets only the MODEL attribute.
                        if (!(p_IDU.m_IDU.m_IDUInfo.m_IDUType == IDUType.FreshAir_D))//新风机没有制冷制热 只要型号和位置
                        {
                            if (!attributeDic.ContainsKey("ZL"))
                            {
                                string ZL;

                                if (iduDgn != null)
                                    ZL = string.Format("{0}/{1}({2})", p_IDU.m_IDU.m_IDUInfo.m_douCapa_C.GetValue(energyUnit, 1), p_IDU.m_IDU.m_IDUInfo.m_douActual_C.GetValue(energyUnit, 1), iduDgn.m_douCoolingLoad.GetValue(energyUnit,1));
                                else
                                    ZL = string.Format("{0}/{1}", p_IDU.m_IDU.m_IDUInfo.m_douCapa_C.GetValue(energyUnit, 1), p_IDU.m_IDU.m_IDUInfo.m_douActual_C.GetValue(energyUnit, 1));

                                attributeDic.Add("ZL", ZL);
                            }
                            if (!attributeDic.ContainsKey("ZR"))
                            {
                                string ZR;

                                if (iduDgn != null)
                                    ZR = string.Format("{0}/{1}({2})", p_IDU.m_IDU.m_IDUInfo.m_douCapa_H.GetValue(energyUnit, 1), p_IDU.m_IDU.m_IDUInfo.m_douActual_H.GetValue(energyUnit, 1), iduDgn.m_douHeatingLoad.GetValue(energyUnit, 1));
                                else
                                    ZR = string.Format("{0}/{1}", p_IDU.m_IDU.m_IDUInfo.m_douCapa_H.GetValue(energyUnit, 1), p_IDU.m_IDU.m_IDUInfo.m_douActual_H.GetValue(energyUnit, 1));

                                attributeDic.Add("ZR", ZR);
                            }
                            if (!attributeDic.ContainsKey("XR"))
                            {
                                string XR;

                                if (iduDgn != null)
                                    XR = string.Format("{0}/{1}({2})", "--", p_IDU.m_IDU.m_IDUInfo.m_douActual_S.GetValue(energyUnit, 1), iduDgn.m_douSensibleLoad.GetValue(energyUnit, 1));
                                else
                                    XR = string.Format("{0}/{1}", "--", p_IDU.m_IDU.m_IDUInfo.m_douActual_S.GetValue(energyUnit, 1));

                                attributeDic.Add("XR", XR);
                            }
                            paramPoint.X += 50;
                            oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "PARALIST", attributeDic);
                        }
                        else                        
                        {
                            paramPoint.X += 50;
                            oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "MODEL", attributeDic);
                        }
                        cad.SetEntityColor(oEntityId, 0);
                        #endregion
                        break;
                    // An ODU on the indoor side draws nothing and ends the recursion on that path.
                    case DevType.ODU:
                        break;
                    case DevType.BranchYCombinedKIT:
                        #region "Y型分支带KIT"
                        // Laid out like BranchY, except that the Pipe1 side is drawn by recursing
                        // into m_CombinedKIT, while the drop for Pipe2 is measured on
                        // m_Pipe1.m_NextDev.
                        BranchYCombinedKIT ByCkit = baseConnDev as BranchYCombinedKIT;
                        attributeDic = new Dictionary<string, string>();
                        if (!attributeDic.ContainsKey("NAME"))
                        {
                            // NAME is DevName:ModelCustomer, or empty when the customer model is
                            // blank even if DevName is set.
                            attributeDic.Add("NAME", string.IsNullOrWhiteSpace(ByCkit.m_strModelCustomer) ? "" : string.Format("{0}:{1}", ByCkit.m_DevName, ByCkit.m_strModelCustomer));
                        }
                        if (!attributeDic.ContainsKey("QGYG"))
                        {
                            attributeDic.Add("QGYG", string.Format("{0}/{1}", ByCkit.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit), ByCkit.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit))); //气高液低
                        }
                        if (!attributeDic.ContainsKey("GCWTS"))
                        {
                            attributeDic.Add("GCWTS", string.Format("{0}{1}({2})", ByCkit.m_Pipe1.m_douLength.GetValue(lengthUnit,1), UnitsSymbol.LengthSymbol, ByCkit.m_Pipe1.m_iElbows)); //管长弯头数
                        }

                        // BRANCHY2 sits at startPoint and carries the Pipe1 size and length
                        // labels.
                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "BRANCHY2", attributeDic);
                        cad.SetEntityColor(oEntityId, 0);

                        paramPoint.X += 50;
                        DrawPipingXIndoor_HeatPump_RecursiveFunction(pipingPumpSys, ByCkit.m_CombinedKIT, paramPoint);

                        // Measured before Pipe2 is drawn so Pipe2's row can be placed below the
                        // whole Pipe1 side.
                        int height = CalculatePipingHeight_HeatPump(ByCkit.m_Pipe1.m_NextDev);



                        /// “[1]长竖线”的路径记录
                        string xlineDicKey1 = string.Format("{0}[1]Line", ByCkit.m_GuidSelf,"1");
                        // The key is the device GUID plus [1]Line; the format ignores its second
                        // argument, so the key has the same shape BranchY builds with {1} set to
                        // 1. If the key exists already, points are appended to that list.
                        if (!PipingLineDic.Keys.Contains(xlineDicKey1))
                        {
                            PipingLineDic.Add(xlineDicKey1, new List<Point>());
                        }


                        paramPoint.X = startPoint.X;
                        paramPoint.Y = startPoint.Y;

                        // The vertical runs from (startPoint.X + 25, startPoint.Y - 50) to
                        // (startPoint.X + 25, startPoint.Y - height): with height 50 both points
                        // coincide, with height 150 the line is 100 long.
                        paramPoint.Y -= 50;
                        paramPoint.X += 25;
                        PipingLineDic[xlineDicKey1].Add(new Point { X = paramPoint.X, Y = paramPoint.Y});//最上面那个短横线的端点

                        paramPoint.Y -= height - 50;
                        PipingLineDic[xlineDicKey1].Add(new Point { X = paramPoint.X, Y = paramPoint.Y});

                        attributeDic = new Dictionary<string, string>();
                        if (!attributeDic.ContainsKey("QGYG"))
                        {
                            attributeDic.Add("QGYG", string.Format("{0}/{1}", ByCkit.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit), ByCkit.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit))); //气高液低
                        }
                        if (!attributeDic.ContainsKey("GCWTS"))
                        {
                            attributeDic.Add("GCWTS", string.Format("{0}{1}({2})", ByCkit.m_Pipe2.m_douLength.GetValue(lengthUnit,1), UnitsSymbol.LengthSymbol, ByCkit.m_Pipe2.m_iElbows)); //管长弯头数
                        }

                        // MARKETL1 goes at startPoint.X on the dropped row and the Pipe2 device
                        // starts 50 to its right.
                        paramPoint.X -= 25;

                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "MARKETL1", attributeDic);
                        cad.SetEntityColor(oEntityId, 0);
                        paramPoint.X += 50;
                        DrawPipingXIndoor_HeatPump_RecursiveFunction(pipingPumpSys, ByCkit.m_Pipe2.m_NextDev, paramPoint);
                        #endregion
                        break;
                    case DevType.BranchY:
                        #region "Y型分支器"
                        // as: if the object is not a BranchY, By is null and the next line throws.
                        BranchY By = baseConnDev as BranchY;
                        attributeDic = new Dictionary<string, string>();
                        if (!attributeDic.ContainsKey("NAME"))
                        {
                            attributeDic.Add("NAME", string.IsNullOrWhiteSpace(By.m_strModelCustomer) ? "" : string.Format("{0}:{1}", By.m_DevName, By.m_strModelCustomer));
                        }
                        if (!attributeDic.ContainsKey("QGYG"))
                        {
                            attributeDic.Add("QGYG", string.Format("{0}/{1}", By.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit), By.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit))); //气高液低
                        }
                        if (!attributeDic.ContainsKey("GCWTS"))
                        {
                            attributeDic.Add("GCWTS", string.Format("{0}{1}({2})", By.m_Pipe1.m_douLength.GetValue(lengthUnit,1), UnitsSymbol.LengthSymbol, By.m_Pipe1.m_iElbows)); //管长弯头数
                        }

                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "BRANCHY2", attributeDic);
                        cad.SetEntityColor(oEntityId, 0);
                        // Pipe1's device starts 50 right of the branch on the same row.
                        paramPoint.X += 50;

                        // A nested BranchY on Pipe1 gets an extra 25-long stub at Y - 25 and
                        // starts 25 further right. With paramPoint (200, -200) the stub runs from
                        // (200, -225) to (225, -225) and the nested branch starts at (225, -200).
                        if (By.m_Pipe1.m_NextDev.m_DevType == DevType.BranchY)
                        {
                            string xlineDicKey = string.Format("{0}[{1}]Line", By.m_GuidSelf, "0");
                            if (!PipingLineDic.Keys.Contains(xlineDicKey))
                            {
                                PipingLineDic.Add(xlineDicKey, new List<Point>());
                            }
                            PipingLineDic[xlineDicKey].Add(new Point { X = paramPoint.X, Y = paramPoint.Y - 25 });//最上面那个短横线的端点
                            paramPoint.X += 25;
                            PipingLineDic[xlineDicKey].Add(new Point { X = paramPoint.X, Y = paramPoint.Y - 25 });//最上面那个短横线的端点
                        }

                        DrawPipingXIndoor_HeatPump_RecursiveFunction(pipingPumpSys, By.m_Pipe1.m_NextDev, paramPoint);

                        // Worked example with startPoint (150, -200), Pipe1 a BranchY with two
                        // IDUs and Pipe2 an IDU: branchHeight = 50 + 50 = 100, so the vertical
                        // runs from (175, -250) to (175, -300), MARKETL1 is at (150, -300) and the
                        // Pipe2 IDU starts at (200, -300). The nested branch's own Pipe2 row lies
                        // at Y -250, between the two.
                        int branchHeight = CalculatePipingHeight_HeatPump(By.m_Pipe1.m_NextDev);

                        /// “[1]长竖线”的路径记录
                        string branchLineDicKey = string.Format("{0}[{1}]Line", By.m_GuidSelf,"1");
                        // Same [1]Line key shape as BranchYCombinedKIT; a device reached twice
                        // would extend one list rather than throw.
                        if (!PipingLineDic.Keys.Contains(branchLineDicKey))
                        {
                            PipingLineDic.Add(branchLineDicKey, new List<Point>());
                        }
                        paramPoint.X = startPoint.X;
                        paramPoint.Y = startPoint.Y;

                        paramPoint.Y -= 50;
                        paramPoint.X += 25;
                        PipingLineDic[branchLineDicKey].Add(new Point { X = paramPoint.X, Y = paramPoint.Y});//最上面那个短横线的端点

                        paramPoint.Y -= branchHeight - 50;
                        PipingLineDic[branchLineDicKey].Add(new Point { X = paramPoint.X, Y = paramPoint.Y});


                        attributeDic = new Dictionary<string, string>();
                        if (!attributeDic.ContainsKey("QGYG"))
                        {
                            attributeDic.Add("QGYG", string.Format("{0}/{1}", By.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit), By.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit))); //气高液低
                        }
                        if (!attributeDic.ContainsKey("GCWTS"))
                        {
                            attributeDic.Add("GCWTS", string.Format("{0}{1}({2})", By.m_Pipe2.m_douLength.GetValue(lengthUnit,1), UnitsSymbol.LengthSymbol, By.m_Pipe2.m_iElbows)); //管长弯头数
                        }

                        paramPoint.X -= 25;

                        oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "MARKETL1", attributeDic);
                        cad.SetEntityColor(oEntityId, 0);
                        paramPoint.X += 50;
                        DrawPipingXIndoor_HeatPump_RecursiveFunction(pipingPumpSys, By.m_Pipe2.m_NextDev, paramPoint);
                        break;
                        #endregion
                    case DevType.BranchT8:
                        #region BranchT8
                        // as: null if the object is not a BranchT8. The T8 block is inserted last,
                        // at startPoint, after FullPipingBranchIduParam has filled attributeDic
                        // with the values for outlets 1 to 8.
                        BranchT8 Bt8 = baseConnDev as BranchT8;
                        attributeDic = new Dictionary<string, string>();
                        if (!attributeDic.ContainsKey("NAME"))
                        {
                            attributeDic.Add("NAME", string.IsNullOrWhiteSpace(Bt8.m_strModelCustomer) ? "" : string.Format("{0}:{1}", Bt8.m_DevName, Bt8.m_strModelCustomer));
                        }

                        // Outlet parameter lists start 100 right of and 150 below the branch and
                        // step 100 per outlet; with startPoint (150, -200) they sit at X 250, 350
                        // up to 950 on Y -350. CalculatePipingHeight_HeatPump reserves 200 for
                        // this case.
                        paramPoint.X += 100;//t8块和管段保持100mm距离
                        paramPoint.Y -= 150;

                        // The same dictionary goes to every call, so it gathers IDU{n}NAME,
                        // IDU{n}FAILTOODU, QGYG{n} and GCWTS{n} for each outlet, plus MODEL, ZL,
                        // ZR and XR of the last outlet that had an IDU.
                        FullPipingBranchIduParam(attributeDic, Bt8.m_Pipe1, 1, paramPoint);
                        paramPoint.X += 100;
                        FullPipingBranchIduParam(attributeDic, Bt8.m_Pipe2, 2, paramPoint);
                        paramPoint.X += 100;
                        FullPipingBranchIduParam(attributeDic, Bt8.m_Pipe3, 3, paramPoint);
                        paramPoint.X += 100;
                        FullPipingBranchIduParam(attributeDic, Bt8.m_Pipe4, 4, paramPoint);
                        paramPoint.X += 100;
                        FullPipingBranchIduParam(attributeDic, Bt8.m_Pipe5, 5, paramPoint);
                        paramPoint.X += 100;
                        FullPipingBranchIduParam(attributeDic, Bt8.m_Pipe6, 6, paramPoint);
                        paramPoint.X += 100;
                        FullPipingBranchIduParam(attributeDic, Bt8.m_Pipe7, 7, paramPoint);
                        paramPoint.X += 100;
                        FullPipingBranchIduParam(attributeDic, Bt8.m_Pipe8, 8, paramPoint);

                        // startPoint, not paramPoint: the branch block is anchored at the branch
                        // point, while paramPoint has moved to the outlet columns.
                        oEntityId = cad.InsertBlock(Layer.Piping, startPoint.X, startPoint.Y, "BRANCHT8", attributeDic);
                        cad.SetEntityColor(oEntityId, 0);

                        #endregion
                        break;
                    case DevType.BranchT4:
                        #region BranchT4
                        // Mirrors the T8 case with four outlets, the last parameter list at
                        // startPoint.X + 400.
                        BranchT4 Bt4 = baseConnDev as BranchT4;
                        attributeDic = new Dictionary<string, string>();
                        if (!attributeDic.ContainsKey("NAME"))
                        {
                            attributeDic.Add("NAME", string.IsNullOrWhiteSpace(Bt4.m_strModelCustomer) ? "" : string.Format("{0}:{1}", Bt4.m_DevName, Bt4.m_strModelCustomer));
                        }
                        paramPoint.X += 100;//t4块和管段保持100mm距离
                        paramPoint.Y -= 150;

                        FullPipingBranchIduParam(attributeDic, Bt4.m_Pipe1, 1, paramPoint);
                        paramPoint.X += 100;
                        FullPipingBranchIduParam(attributeDic, Bt4.m_Pipe2, 2, paramPoint);
                        paramPoint.X += 100;
                        FullPipingBranchIduParam(attributeDic, Bt4.m_Pipe3, 3, paramPoint);
                        paramPoint.X += 100;
                        FullPipingBranchIduParam(attributeDic, Bt4.m_Pipe4, 4, paramPoint);

                        oEntityId = cad.InsertBlock(Layer.Piping, startPoint.X, startPoint.Y, "BRANCHT4", attributeDic);
                        cad.SetEntityColor(oEntityId, 0);

                        #endregion
                        break;
                    // These types draw nothing on the indoor side and end the recursion there.
                    case DevType.P_KIT:
                        break;
                    case DevType.BranchYCombined:
                        break;
                    case DevType.BranchA:
                        break;
                    case DevType.SanTong:
                        break;
                    case DevType.HRGenerator:
                        break;
                    case DevType.P_HRGenerator:
                        break;
                    default:
                        break;
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        #region 计算高度
        /// <summary>
        /// Returns how far down a subtree reaches below its branch point. BranchY adds both of its
        /// outlets, IDU and XDev count 50, T4 and T8 count 200, and every other type counts 0. For
        /// example, BranchY(IDU, BranchY(IDU, IDU)) gives 50 + (50 + 50) = 150. The callers use
        /// this value to push the Pipe2 outlet below the whole Pipe1 subtree, so any change here
        /// moves every later branch on the indoor row.
        /// </summary>
        private int CalculatePipingHeight_HeatPump(BaseConnDev baseConnDev)
        {
            try
            {
                int height = 0;

                switch (baseConnDev.m_DevType)
                {
                    // IDU has no body of its own and falls through to the XDev case, so both add
                    // 50.
                    case DevType.IDU:

                    case DevType.XDev:
                        height += 50;
                        break;
                    case DevType.ODU:
                        break;
                    case DevType.BranchY:
                        BranchY branchY = baseConnDev as BranchY;
                        // Recursion follows m_NextDev of both pipes; a null m_NextDev throws at
                        // its m_DevType, so every BranchY outlet in the tree must lead to a
                        // device.
                        height += CalculatePipingHeight_HeatPump(branchY.m_Pipe1.m_NextDev);
                        // Counting Pipe2 as well lets a parent branch clear this whole branch,
                        // including its Pipe2 row, not only its Pipe1 side.
                        height += CalculatePipingHeight_HeatPump(branchY.m_Pipe2.m_NextDev);
                        break;
                    case DevType.BranchT8:
                        height += 200;
                        break;
                    case DevType.BranchT4:
                        height += 200;
                        break;
                    case DevType.P_KIT:
                        break;
                    case DevType.AHUKIT:
                        break;
                    default:
                        break;
                }

                return height;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }
        #endregion

        #region 风盘列表参数拼串
        /// <summary>
        /// Adds one outlet of a T4 or T8 branch to the branch's attribute dictionary and, when the
        /// outlet leads to an IDU, inserts a PARALIST1 block for it at paramPoint. Indexed keys
        /// keep the outlets apart in the branch block; the ContainsKey checks keep the first value
        /// if an index repeats.
        /// </summary>
        private void FullPipingBranchIduParam(Dictionary<string, string> attributeDic, CuPipe pipe, int index, Point paramPoint)
        {
            try
            {
                object oEntityId = null;

                PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;
                LengthUnit lengthUnit = UnitsSetting.LengthUnit;
                EnergyUnit energyUnit = UnitsSetting.CapacityUnit;


                string df_IDU, df_failToODU, df_qygy, df_gcwts;
                // For index 3 the keys are IDU3NAME, IDU3FAILTOODU, QGYG3 and GCWTS3.
                df_IDU = string.Format("IDU{0}NAME", index);
                df_failToODU = string.Format("IDU{0}FAILTOODU", index);
                df_qygy = string.Format("QGYG{0}", index); ;
                df_gcwts = string.Format("GCWTS{0}", index); ;
                // The one null check on m_NextDev in this class; an empty outlet is handled like
                // one leading to a device that is not an IDU.
                if (pipe.m_NextDev != null && pipe.m_NextDev.m_DevType == DevType.IDU)
                {
                    #region 传有IDU

                    // as: null if the device is not a P_IDU, and the next member access then
                    // throws.
                    P_IDU pidu = pipe.m_NextDev as P_IDU;

                    if (!attributeDic.ContainsKey(df_failToODU))
                    {
                        // Unlike the other FAILTOODU labels, this one reads UIValue instead of
                        // GetValue with the length unit.
                        string failToODU = string.Format("{0}:{1:0.0}{2}",
                                "H",
                                pidu.m_IDU.m_IDUDgnContext.m_douFailToODU.UIValue,
                       VRFCommon.Units.UnitsSymbol.LengthSymbol);
                        attributeDic.Add(df_failToODU, failToODU);
                    }
                    if (!attributeDic.ContainsKey(df_IDU))
                    {
                        attributeDic.Add(df_IDU, string.IsNullOrWhiteSpace(pidu.m_IDU.m_IDUName) ? "" : pidu.m_IDU.m_IDUName);
                    }

                    // MODEL, ZL, ZR and XR carry no index, so they are cleared here and each
                    // outlet's PARALIST1 gets its own unit's values.
                    attributeDic.Remove("MODEL"); attributeDic.Remove("ZL"); attributeDic.Remove("ZR"); attributeDic.Remove("XR");
                    if (!attributeDic.ContainsKey("MODEL"))
                    {
                        attributeDic.Add("MODEL", string.IsNullOrWhiteSpace(pidu.m_IDU.m_IDUInfo.m_strModelCustomer) ? "" : pidu.m_IDU.m_IDUInfo.m_strModelCustomer);
                    }


                    BaseIDUDgnContext idu = pidu.m_IDU.m_IDUDgnContext;
                    NormalIDUDgnContext dgn = idu as NormalIDUDgnContext;

                    if (!attributeDic.ContainsKey("ZL"))
                    {
                        string ZL;

                        if (dgn != null)
                            ZL = string.Format("{0}/{1}({2})", pidu.m_IDU.m_IDUInfo.m_douCapa_C.GetValue(energyUnit, 1), pidu.m_IDU.m_IDUInfo.m_douActual_C.GetValue(energyUnit, 1), dgn.m_douCoolingLoad.GetValue(energyUnit,1));
                        else
                            ZL = string.Format("{0}/{1}", pidu.m_IDU.m_IDUInfo.m_douCapa_C.GetValue(energyUnit, 1), pidu.m_IDU.m_IDUInfo.m_douActual_C.GetValue(energyUnit, 1));

                        attributeDic.Add("ZL", ZL);
                    }
                    if (!attributeDic.ContainsKey("ZR"))
                    {
                        string ZR;

                        if (dgn != null)
                            ZR = string.Format("{0}/{1}({2})", pidu.m_IDU.m_IDUInfo.m_douCapa_H.GetValue(energyUnit, 1), pidu.m_IDU.m_IDUInfo.m_douActual_H.GetValue(energyUnit, 1), dgn.m_douHeatingLoad.GetValue(energyUnit, 1));
                        else
                            ZR = string.Format("{0}/{1}", pidu.m_IDU.m_IDUInfo.m_douCapa_H.GetValue(energyUnit, 1), pidu.m_IDU.m_IDUInfo.m_douActual_H.GetValue(energyUnit, 1));

                        attributeDic.Add("ZR", ZR);
                    }
                    if (!attributeDic.ContainsKey("XR"))
                    {
                        string XR;

                        if (dgn != null)
                            XR = string.Format("{0}/{1}({2})", "--", pidu.m_IDU.m_IDUInfo.m_douActual_S.GetValue(energyUnit, 1), dgn.m_douSensibleLoad.GetValue(energyUnit, 1));
                        else
                            XR = string.Format("{0}/{1}", "--", pidu.m_IDU.m_IDUInfo.m_douActual_S.GetValue(energyUnit, 1));

                        attributeDic.Add("XR", XR);
                    }


                    // PARALIST1 receives the whole shared dictionary, including indexed keys from
                    // earlier outlets, with MODEL, ZL, ZR and XR of this unit.
                    oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "PARALIST1", attributeDic);
                    cad.SetEntityColor(oEntityId, 0);
                    #endregion
                }
                else
                {
                    #region IDU不存在
                    // An outlet without an IDU still gets an empty name slot and its pipe labels,
                    // but no PARALIST1 block.
                    if (!attributeDic.ContainsKey(df_IDU))
                    {
                        attributeDic.Add(df_IDU, "");
                    }
                    #endregion
                }

                #region 管线参数

                // Pipe size and length labels are added for every outlet, with or without an IDU,
                // in the same format as the unindexed QGYG and GCWTS labels.
                if (!attributeDic.ContainsKey(df_qygy))
                {
                    attributeDic.Add(df_qygy, string.Format("{0}/{1}", pipe.m_douGaseLow.GetValue(pipeDimensionUnit), pipe.m_douLiquid.GetValue(pipeDimensionUnit))); //气高液低
                }
                if (!attributeDic.ContainsKey(df_gcwts))
                {
                    attributeDic.Add(df_gcwts, string.Format("{0}{1}({2})", pipe.m_douLength.GetValue(lengthUnit,1), UnitsSymbol.LengthSymbol, pipe.m_iElbows)); //管长弯头数
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }
        #endregion
        #endregion

        #region 制冷机组接线图
        /// <summary>
        /// Draws the wiring diagram: the global control group, then the outdoor units or, for
        /// RoofTop, only a connection point, then the indoor units with their controllers, and last
        /// every polyline recorded in WringLineDic. The outdoor column is anchored at (x + offsetX,
        /// y + offsetY) and the indoor column 400 to its right.
        /// </summary>
        public void DrawHeatPump(double x, double y, double offsetX, double offsetY, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            try
            {
                // New per call so fixed keys such as OduToNextPoint and GCLine can be added again
                // without Dictionary.Add throwing.
                WringLineDic = new Dictionary<string, List<Point>>();
                cad = _cad;

                // null when the wiring system is not a HeatPumpWringSys; DrawGlobalControlGroup
                // then throws on its first call through it.
                var wringSys = currentSys.m_WringSys as HeatPumpWringSys;

                //子系统偏移
                //横向偏移
                double sysX = offsetX + x;
                //纵向偏移
                double sysY = offsetY + y;

                // The casts truncate toward zero, so 120.7 becomes 120 and -3.5 becomes -3.
                Point pt = new Point { X = (int)sysX, Y = (int)sysY };
                // Point is a struct, so the Y shift DrawGlobalControlGroup applies to its copy
                // does not move pt.
                DrawGlobalControlGroup(currentSys, wringSys, pt);//全局控制组KIT+WR+竖线延长线+所选全局组
                // Each branch that leads on must create OduToNextPoint, because
                // WringDrawIduHeatPump appends the first indoor unit's point to it; for other
                // selector types the key is missing and that append throws KeyNotFoundException.
                switch (currentSys.m_SelectorType)
                {
                    case SelectorType.VRF:
                        DrawWringODU(wringSys, pt);
                        break;
                    case SelectorType.Umatch:
                        DrawWringODU(wringSys, pt);
                        break;
                    case SelectorType.RoofTop:
                        //接线点
                        Point connPoint = new Point();
                        // RoofTop draws no ODU blocks; the chain starts 33 right of and 62 below
                        // the anchor, so anchor (1200, 500) gives (1233, 438).
                        connPoint.X = pt.X + 33;
                        connPoint.Y = pt.Y - 50 - 12;
                        WringLineDic.Add("OduToNextPoint", new List<Point> { new Point { X = connPoint.X, Y = connPoint.Y } });
                        break;
                    default:
                        break;
                }

                #region 风盘输出
                #region -----室内机接线点(x,y)偏移
                //横向偏移
                x = offsetX + x;
                //纵向偏移
                y = offsetY + y;
                #endregion
                // x and y are recomputed from the same offsets as pt, then moved 400 right for the
                // indoor column; x = 1000 with offsetX = 200 puts the outdoor units at 1200 and
                // the indoor units at 1600. They stay double until WringDrawIduHeatPump truncates
                // them.
                x = x + 400;//接线块的x
                y = y + 0;
                #endregion
                #region 绘制户内机
                WringDrawIduHeatPump(currentSys, x, y);
                #endregion
                #region 依照路径画8字线
                // Drawn last so every helper, including the controller and MR paths, has already
                // added its points.
                foreach (var kpv in WringLineDic)
                {
                    cad.ConnectLine(kpv.Value, 5);
                }
                #endregion
                return;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        //全局控制组KIT+WR+竖线延长线+所选全局组
        private void DrawGlobalControlGroup(ProjectSystem currentSys, BaseWringSys WringSys, Point p)
        {
            try
            {
                // When this call returns true, the group whose m_GuidSelf equals
                // GetFirstGlobalControlGroupIDList() is looked up in the current project's
                // centralized control groups; if none matches, nothing is drawn.
                if (WringSys.IsGlobalControlGroupIDListEmpty())
                {
                    // The project comes from the global PageConst.ProjectHelper, not from
                    // currentSys.
                    Project project = PageConst.ProjectHelper.GetCurrProject();
                    var gc = project.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == WringSys.GetFirstGlobalControlGroupIDList());
                    if (gc != null)
                    {
                        object oEntityId1 = null;

                        Point branchPoint = new Point();
                        Point ggcPoint = new Point();

                        // Moves p to the row of the last outdoor unit, which DrawWringODU places
                        // 200 lower per unit: 3 units lower p.Y by 400, 1 unit leaves it, 0 units
                        // raise it by 200.
                        p.Y = p.Y - 200 * (WringSys.m_ODU.Count - 1);
                        ggcPoint.X = p.X - 150;  //A-150
                        ggcPoint.Y = p.Y;
                        // Fixed key, so this can be added once per run of DrawHeatPump.
                        WringLineDic.Add("GCLine", new List<Point>());
                        // GCLine runs from the outdoor connection height p.Y - 62 left to p.X -
                        // 113, then to (p.X - 125, p.Y - 50); p = (1200, 100) gives (1200, 38),
                        // (1087, 38), (1075, 50).
                        branchPoint.X = p.X;
                        branchPoint.Y = p.Y - 50 - 12;

                        WringLineDic["GCLine"].Add(new Point { X = branchPoint.X, Y = branchPoint.Y });//短横线朝向局控块
                        branchPoint.X = ggcPoint.X + 25 + 12;//PCB-25-12及连出去的竖线收尾坐标。
                        WringLineDic["GCLine"].Add(new Point { X = branchPoint.X, Y = branchPoint.Y });

                        branchPoint.X -= 12;
                        branchPoint.Y += 12;
                        WringLineDic["GCLine"].Add(new Point { X = branchPoint.X, Y = branchPoint.Y });


                        #region 局控KIT
                        Dictionary<string, string> gcCCDic = new Dictionary<string, string>();
                        if (!gcCCDic.ContainsKey("NAME"))
                        {
                            gcCCDic.Add("NAME", string.IsNullOrWhiteSpace(gc.m_GlobalController.m_strModelCustomer) ? "" : gc.m_GlobalController.m_strModelCustomer);
                        }
                        // The global controller block sits 150 left of the outdoor column, on the
                        // last outdoor unit's row.
                        oEntityId1 = cad.InsertBlock(Layer.Piping, ggcPoint.X, ggcPoint.Y, "CC1", gcCCDic);
                        cad.SetEntityColor(oEntityId1, 0);
                        #endregion

                        #region 混合系统网关控制块
                        // RoofTop systems also get the local gateway block 1 left of and 100 below
                        // p, named from m_WringSys.m_LocalGateway.
                        if (currentSys.m_SelectorType == SelectorType.RoofTop)
                        {
                            Dictionary<string, string> gatewayDic = new Dictionary<string, string>();
                            if (!gatewayDic.ContainsKey("NAME"))
                            {
                                gatewayDic.Add("NAME", string.IsNullOrWhiteSpace(currentSys.m_WringSys.m_LocalGateway.m_strModelCustomer) ? "" : currentSys.m_WringSys.m_LocalGateway.m_strModelCustomer);
                            }
                            Point gatewayPoint = new Point();
                            gatewayPoint.X = p.X - 1;
                            gatewayPoint.Y = p.Y - 100;
                            oEntityId1 = cad.InsertBlock(Layer.Piping, gatewayPoint.X, gatewayPoint.Y, "LocalController", gatewayDic);
                            cad.SetEntityColor(oEntityId1, 0);
                        }
                        #endregion
                    }
                }
                else
                {
                    // When the check above is false, only RoofTop systems draw anything: a
                    // LocalController block for the first indoor unit's first controller if that
                    // controller is a GC.
                    if (currentSys.m_SelectorType == SelectorType.RoofTop)
                    {

                        // Indexing [0] needs at least one system indoor unit.
                        var firstIdu = currentSys.m_SysIDU[0];
                        if (firstIdu.m_obController.Count > 0)
                        {
                            var firstController = firstIdu.m_obController[0];
                            if (firstController.m_ControllerType == ControllerType.GC)
                            {
                                object oEntityId1 = null;
                                Dictionary<string, string> localCCDic = new Dictionary<string, string>();
                                if (!localCCDic.ContainsKey("NAME"))
                                {
                                    localCCDic.Add("NAME", firstController.m_ModelCustomer);
                                }
                                Point ggcPoint = new Point();

                                // Same offsets as the gateway block in the other branch, but here
                                // p has not been shifted by the outdoor unit count.
                                ggcPoint.X = p.X - 1;
                                ggcPoint.Y = p.Y - 100;
                                oEntityId1 = cad.InsertBlock(Layer.Piping, ggcPoint.X, ggcPoint.Y, "LocalController", localCCDic);
                                cad.SetEntityColor(oEntityId1, 0);
                            }

                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        //外机输出
        private void DrawWringODU(BaseWringSys WringSys, Point p)
        {
            // Draws the outdoor units top to bottom, 200 apart, and records the control-line
            // chain: OduToNextPoint starts at the first unit, and a short link path joins each
            // unit to the next.
            object oEntityId1 = null;
            Point ClineDL = new Point();

            for (int odu_num = 0; odu_num < WringSys.m_ODU.Count; odu_num++)
            {
                W_ODU oduItem = WringSys.m_ODU[odu_num];

                // A new Guid per unit makes the key unique, so keys from different units or runs
                // never collide.
                string oduKey = string.Format("{0}{1}oduLine", Guid.NewGuid(), odu_num);

                //外机间y坐标不同
                if (odu_num > 0)
                {
                    // p is a by-value copy, so lowering it does not affect the caller; unit i is
                    // drawn at the original Y - 200 * i.
                    p.Y -= 200;
                }

                //全局控制器点号记录 cline传线的起点是100
                if (odu_num == 0)
                {
                    // The chain's first point is 100 right of and 62 below the first unit; the
                    // indoor drawing later appends its end point to this list.
                    ClineDL.X = p.X + 100;
                    ClineDL.Y = p.Y - 50 - 12;
                    WringLineDic.Add("OduToNextPoint", new List<Point> { new Point { X = ClineDL.X, Y = ClineDL.Y } });
                }
                //如果不是系统内最后一台外机,则需要向下一台外机传线
                if (odu_num < WringSys.m_ODU.Count - 1)
                {
                    // Only units with a successor get a link path. The (int) cast truncates toward
                    // zero, so p.Y = 1000 gives the points (X+100, 937), (X+112, 925), (X+112,
                    // 749), (X+100, 737), ending near the next unit's connection height 738, 200
                    // lower.
                    WringLineDic.Add(oduKey, new List<Point>());
                    ClineDL.X = p.X + 100;
                    ClineDL.Y = (int)(p.Y - 50 - 12.5);
                    WringLineDic[oduKey].Add(new Point { X = ClineDL.X, Y = ClineDL.Y });
                    ClineDL.Y = ClineDL.Y - 12;
                    ClineDL.X = ClineDL.X + 12;
                    WringLineDic[oduKey].Add(new Point { X = ClineDL.X, Y = ClineDL.Y });
                    ClineDL.Y = ClineDL.Y - 176;
                    WringLineDic[oduKey].Add(new Point { X = ClineDL.X, Y = ClineDL.Y });
                    ClineDL.Y = ClineDL.Y - 12;
                    ClineDL.X = ClineDL.X - 12;
                    WringLineDic[oduKey].Add(new Point { X = ClineDL.X, Y = ClineDL.Y });
                }

                Dictionary<string, string> odu = new Dictionary<string, string>();

                if (!odu.ContainsKey("MODEL"))
                {
                    odu.Add("MODEL", string.IsNullOrWhiteSpace(oduItem.m_ODU.m_strModelCustomer) ? "" : oduItem.m_ODU.m_strModelCustomer);
                }
                if (!odu.ContainsKey("MASTER"))
                {
                    // MASTER holds the text MASTER for the master unit and is empty otherwise.
                    odu.Add("MASTER", oduItem.m_IsMaster ? "MASTER" : "");
                }
                if (!odu.ContainsKey("D"))
                {
                    odu.Add("D", string.IsNullOrWhiteSpace(oduItem.m_D1D2) ? "" : oduItem.m_D1D2);
                }
                if (!odu.ContainsKey("G"))
                {
                    odu.Add("G", string.IsNullOrWhiteSpace(oduItem.m_G1G2) ? "" : oduItem.m_G1G2);
                }

                if (!odu.ContainsKey("XJ"))
                {
                    string WringDia = oduItem.m_ODU.m_DevElectric.GetWringDia();

                    string DevElectric = oduItem.m_ODU.m_DevElectric.GetBreaker(oduItem.m_ODU.m_strModel);

                    // XJ is the breaker value, the letter A, a comma, the wire diameter and
                    // WringDiaSymbol; breaker 16 and diameter 2.5 give 16A,2.5 followed by the
                    // symbol.
                    string breaker = string.Format("{0}{1},{2}{3}", DevElectric, "A", WringDia, UnitsSymbol.WringDiaSymbol);
                    odu.Add("XJ", breaker);
                }

                if (!odu.ContainsKey("LN"))
                {
                    odu.Add("LN", string.IsNullOrWhiteSpace(oduItem.m_PowerTerminal) ? "" : oduItem.m_PowerTerminal);
                }
                if (!odu.ContainsKey("POWERINFO"))
                {
                    // Concatenating with an empty string turns the electric source value into
                    // text.
                    odu.Add("POWERINFO", oduItem.m_ODU.m_ElectricSource + "");
                }

                // The block goes at the unit's row point; the control-line points above are
                // offsets from it.
                oEntityId1 = cad.InsertBlock(Layer.Piping, p.X, p.Y, "ODU", odu);
                cad.SetEntityColor(oEntityId1, 0);
            }
        }
        //户内机
        private void WringDrawIduHeatPump(ProjectSystem currentSys, double iduOffsetX, double iduOffsetY)
        {
            // Draws the indoor column from (iduOffsetX, iduOffsetY) downward, 150 per row: first
            // every XRZ unit, then the system indoor units in wiring-group order. It ends the
            // outdoor control chain at the first unit, links each row to the next, picks a block
            // per selector type and controller, and hands off to WringDrawController and
            // WringDrawLocalCCMR.
            try
            {
                Point iduPoint = new Point();
                Point IduClineDL = new Point();
                object oEntityId1 = null;
                // Truncated toward zero like pt in DrawHeatPump.
                iduPoint.X = (int)iduOffsetX;
                iduPoint.Y = (int)iduOffsetY;


                #region IDU输出部分
                // null for another wiring system type; the LN lookups below then throw.
                var wringSys = currentSys.m_WringSys as HeatPumpWringSys;

                //内机输出部分

                for (int xrz_num = 0; xrz_num < currentSys.m_SysXRZ.Count; xrz_num++)
                {
                    VRFProject.IndoorUnit.SystemIDU iduItem = currentSys.m_SysXRZ[xrz_num];
                    #region 连线块传线到
                    // The outdoor chain ends at the first XRZ row's connection point, (X, Y - 62).
                    if (xrz_num == 0)
                    {
                        IduClineDL.X = iduPoint.X;
                        IduClineDL.Y = iduPoint.Y - 50 - 12;
                        WringLineDic["OduToNextPoint"].Add(new Point { X = IduClineDL.X, Y = IduClineDL.Y });
                    }
                  

                    // Unlike the second loop, every XRZ row gets a link, including the last, which
                    // leads to the first system unit's row if there is one.
                    string iduKey = string.Format("{0}[{1}]iduLine", Guid.NewGuid(), xrz_num);
                    WringLineDic.Add(iduKey, new List<Point>());

                    // Link path for a row at Y = 500: (X, 438), (X - 12, 426), (X - 12, 300), (X,
                    // 288). The drops 12 + 126 + 12 equal the 150 row pitch, so it ends at the
                    // next row's connection point.
                    IduClineDL.X = iduPoint.X;
                    IduClineDL.Y = iduPoint.Y - 50 - 12;
                    WringLineDic[iduKey].Add(new Point { X = IduClineDL.X, Y = IduClineDL.Y });
                    IduClineDL.X = IduClineDL.X - 12;
                    IduClineDL.Y = IduClineDL.Y - 12;
                    WringLineDic[iduKey].Add(new Point { X = IduClineDL.X, Y = IduClineDL.Y });
                    IduClineDL.Y = IduClineDL.Y - 126;
                    WringLineDic[iduKey].Add(new Point { X = IduClineDL.X, Y = IduClineDL.Y });
                    IduClineDL.X = IduClineDL.X + 12;
                    IduClineDL.Y = IduClineDL.Y - 12;
                    WringLineDic[iduKey].Add(new Point { X = IduClineDL.X, Y = IduClineDL.Y });
                    #endregion
                    Dictionary<string, string> iduDic = new Dictionary<string, string>();
                    if (!iduDic.ContainsKey("TYPE"))
                    {
                        iduDic.Add("TYPE", string.IsNullOrWhiteSpace(iduItem.m_IDUName) ? "" : iduItem.m_IDUName);
                    }
                    if (!iduDic.ContainsKey("MODEL"))
                    {
                        iduDic.Add("MODEL", string.IsNullOrWhiteSpace(iduItem.m_IDUInfo.m_strModelCustomer) ? "" : iduItem.m_IDUInfo.m_strModelCustomer);
                    }
                    if (!iduDic.ContainsKey("D1D2"))
                    {
                        // D1D2 and H1H2 are fixed texts here, not unit data.
                        iduDic.Add("D1D2", "D1D2");
                    }
                    if (!iduDic.ContainsKey("H1H2"))
                    {
                        iduDic.Add("H1H2", "H1H2");
                    }


                    if (!iduDic.ContainsKey("POWERINFO"))
                    {
                        // An empty or whitespace electric source text becomes an empty attribute.
                        iduDic.Add("POWERINFO", string.IsNullOrWhiteSpace(iduItem.m_IDUInfo.m_ElectricSource + "")?"":(iduItem.m_IDUInfo.m_ElectricSource + ""));
                    }

                    if (!iduDic.ContainsKey("BREAK"))
                    {
                        string WringDia = iduItem.m_IDUInfo.m_DevElectric.GetWringDia();

                        string DevElectric = iduItem.m_IDUInfo.m_DevElectric.GetBreaker(iduItem.m_IDUInfo.m_strModel);

                        string breaker = string.Format("{0}{1},{2}{3}", DevElectric, "A", WringDia, UnitsSymbol.WringDiaSymbol);

                        iduDic.Add("BREAK", string.IsNullOrWhiteSpace(breaker)?"":breaker);
                    }
                    if (!iduDic.ContainsKey("LN"))
                    {
                        // First throws InvalidOperationException when no wiring entry matches this
                        // unit's GUID, so every drawn unit needs an m_WIDU entry.
                        var widuItem = wringSys.m_WIDU.First(x => x.m_IDU.m_GuidSelf == iduItem.m_GuidSelf);
                        iduDic.Add("LN", widuItem == null ? "" : widuItem.m_PowerTerminal);
                    }

                    // XRZ units are drawn with the IDU1 block whatever their controllers.
                    oEntityId1 = cad.InsertBlock(Layer.Piping, iduPoint.X, iduPoint.Y, "IDU1", iduDic);
                    cad.SetEntityColor(oEntityId1, 0);

                    // For non-VRF systems the MR and CC step is tried with the XRZ index;
                    // WringDrawLocalCCMR acts only when that index equals the last position in
                    // m_SysIDU.
                    if (currentSys.m_SelectorType != SelectorType.VRF)
                    {
                        WringDrawLocalCCMR(currentSys, iduPoint,xrz_num);
                    }
                    // Each row is 150 lower; the second loop continues from the point reached
                    // here.
                    iduPoint.Y = iduPoint.Y - 150;
                }

                #region 按接线组顺序排列内机
                // Reorders the system units: first those whose GUID appears in m_obWringGroups, in
                // that order, then the rest in their original order; units A, B, C with groups [C,
                // A] give C, A, B. A GUID matching no remaining unit, including a repeated one,
                // adds null, and the loop below then throws on it.
                var iduSortList = new ObservableCollection<VRFProject.IndoorUnit.SystemIDU>(currentSys.m_SysIDU);

                List<VRFProject.IndoorUnit.SystemIDU> sortIduList = new List<VRFProject.IndoorUnit.SystemIDU>();                           
                var widuSortList = currentSys.m_WringSys.m_obWringGroups;//排好序的widuSortList 
                foreach (var item in widuSortList)
                {
                    var iduItem = iduSortList.FirstOrDefault(p => p.m_GuidSelf == item);                    
                    sortIduList.Add(iduItem);
                    iduSortList.Remove(iduItem);
                }
                sortIduList.AddRange(iduSortList);
                iduSortList = new ObservableCollection<VRFProject.IndoorUnit.SystemIDU>(sortIduList);
                #endregion
                for (int sIdu_num = 0; sIdu_num < iduSortList.Count; sIdu_num++)
                {
                    VRFProject.IndoorUnit.SystemIDU iduItem = iduSortList[sIdu_num];
                    #region 连线块传线到
                    // True only when there are no XRZ units and this is the first unit; otherwise
                    // the outdoor chain already ends at the first XRZ row.
                    if (currentSys.m_SysXRZ.Count + sIdu_num == 0)
                    {
                        IduClineDL.X = iduPoint.X;
                        IduClineDL.Y = iduPoint.Y - 50 - 12;
                        WringLineDic["OduToNextPoint"].Add(new Point { X = IduClineDL.X, Y = IduClineDL.Y });
                    }

                    // The last unit gets no link to a next row.
                    if (sIdu_num < iduSortList.Count - 1)
                    {
                        string iduKey = string.Format("{0}[{1}]iduLine", Guid.NewGuid(), sIdu_num);
                        WringLineDic.Add(iduKey, new List<Point>());

                        IduClineDL.X = iduPoint.X;
                        IduClineDL.Y = iduPoint.Y - 50 - 12;
                        WringLineDic[iduKey].Add(new Point { X = IduClineDL.X, Y = IduClineDL.Y });
                        IduClineDL.X = IduClineDL.X - 12;
                        IduClineDL.Y = IduClineDL.Y - 12;
                        WringLineDic[iduKey].Add(new Point { X = IduClineDL.X, Y = IduClineDL.Y });
                        IduClineDL.Y = IduClineDL.Y - 126;
                        WringLineDic[iduKey].Add(new Point { X = IduClineDL.X, Y = IduClineDL.Y });
                        IduClineDL.X = IduClineDL.X + 12;
                        IduClineDL.Y = IduClineDL.Y - 12;
                        WringLineDic[iduKey].Add(new Point { X = IduClineDL.X, Y = IduClineDL.Y });
                    }
                    #endregion

                    Dictionary<string, string> iduDic = new Dictionary<string, string>();
                    if (!iduDic.ContainsKey("TYPE"))
                    {
                        iduDic.Add("TYPE", string.IsNullOrWhiteSpace(iduItem.m_IDUName) ? "" : iduItem.m_IDUName);
                    }
                    if (!iduDic.ContainsKey("MODEL"))
                    {
                        iduDic.Add("MODEL", string.IsNullOrWhiteSpace(iduItem.m_IDUInfo.m_strModelCustomer) ? "" : iduItem.m_IDUInfo.m_strModelCustomer);
                    }
                    // VRF draws IDU1 when the first controller is an LC with a model and IDU
                    // otherwise, then the controller blocks.
                    if (currentSys.m_SelectorType == SelectorType.VRF)
                    {
                        if (!iduDic.ContainsKey("D1D2"))
                        {
                            iduDic.Add("D1D2", "D1D2");
                        }
                        if (!iduDic.ContainsKey("H1H2"))
                        {
                            iduDic.Add("H1H2", "H1H2");
                        }
                        if (!iduDic.ContainsKey("POWERINFO"))
                        {
                            iduDic.Add("POWERINFO", string.IsNullOrWhiteSpace(iduItem.m_IDUInfo.m_ElectricSource + "") ? "" : (iduItem.m_IDUInfo.m_ElectricSource + ""));
                        }
                        if (!iduDic.ContainsKey("BREAK"))
                        {
                            string WringDia = iduItem.m_IDUInfo.m_DevElectric.GetWringDia();

                            string DevElectric = iduItem.m_IDUInfo.m_DevElectric.GetBreaker(iduItem.m_IDUInfo.m_strModel);

                            string breaker = string.Format("{0}{1},{2}{3}", DevElectric, "A", WringDia, UnitsSymbol.WringDiaSymbol);

                            iduDic.Add("BREAK", string.IsNullOrWhiteSpace(breaker) ? "" : breaker);
                        }
                        if (!iduDic.ContainsKey("LN"))
                        {
                            var widuItem = wringSys.m_WIDU.First(x => x.m_IDU.m_GuidSelf == iduItem.m_GuidSelf);
                            iduDic.Add("LN", widuItem == null ? "" : widuItem.m_PowerTerminal);
                        }

                        if (iduItem.m_obController.Count > 0 && !string.IsNullOrWhiteSpace(iduItem.m_obController[0].m_Model) && iduItem.m_obController[0].m_ControllerType == ControllerType.LC)
                        {
                            oEntityId1 = cad.InsertBlock(Layer.Piping, iduPoint.X, iduPoint.Y, "IDU1", iduDic);
                        }
                        else
                        {
                            oEntityId1 = cad.InsertBlock(Layer.Piping, iduPoint.X, iduPoint.Y, "IDU", iduDic);
                        }
                        cad.SetEntityColor(oEntityId1, 0);

                        WringDrawController(iduItem, iduPoint);
                    }
                    else if (currentSys.m_SelectorType == SelectorType.Umatch)
                    {
                        // Umatch leaves D1D2 empty and picks UMIDU2 for an LC or DB first
                        // controller with a model, UMIDU1 otherwise, then draws the controllers.
                        if (!iduDic.ContainsKey("D1D2"))
                        {
                            iduDic.Add("D1D2", "");
                        }
                        if (!iduDic.ContainsKey("H1H2"))
                        {
                            iduDic.Add("H1H2", "H1H2");
                        }
                        if (!iduDic.ContainsKey("POWERINFO"))
                        {
                            iduDic.Add("POWERINFO", string.IsNullOrWhiteSpace(iduItem.m_IDUInfo.m_ElectricSource + "") ? "" : (iduItem.m_IDUInfo.m_ElectricSource + ""));
                        }
                        if (!iduDic.ContainsKey("BREAK"))
                        {
                            string WringDia = iduItem.m_IDUInfo.m_DevElectric.GetWringDia();

                            string DevElectric = iduItem.m_IDUInfo.m_DevElectric.GetBreaker(iduItem.m_IDUInfo.m_strModel);

                            string breaker = string.Format("{0}{1},{2}{3}", DevElectric, "A", WringDia, UnitsSymbol.WringDiaSymbol);

                            iduDic.Add("BREAK", string.IsNullOrWhiteSpace(breaker) ? "" : breaker);
                        }
                        if (!iduDic.ContainsKey("LN"))
                        {
                            var widuItem = wringSys.m_WIDU.First(x => x.m_IDU.m_GuidSelf == iduItem.m_GuidSelf);
                            iduDic.Add("LN", widuItem == null ? "" : widuItem.m_PowerTerminal);
                        }

                        if (iduItem.m_obController.Count > 0 && !string.IsNullOrWhiteSpace(iduItem.m_obController[0].m_Model) && (iduItem.m_obController[0].m_ControllerType == ControllerType.LC || iduItem.m_obController[0].m_ControllerType == ControllerType.DB))
                        {
                            oEntityId1 = cad.InsertBlock(Layer.Piping, iduPoint.X, iduPoint.Y, "UMIDU2", iduDic);
                        }
                        else
                        {
                            oEntityId1 = cad.InsertBlock(Layer.Piping, iduPoint.X, iduPoint.Y, "UMIDU1", iduDic);
                        }
                        cad.SetEntityColor(oEntityId1, 0);
                        WringDrawController(iduItem, iduPoint);
                    }
                    else if (currentSys.m_SelectorType == SelectorType.RoofTop)
                    {
                        // RoofTop also counts GC for UMIDU2 and in that case draws no controller
                        // blocks; only the UMIDU1 arm calls WringDrawController.
                        if (!iduDic.ContainsKey("D1D2"))
                        {
                            iduDic.Add("D1D2", "");
                        }
                        if (!iduDic.ContainsKey("H1H2"))
                        {
                            iduDic.Add("H1H2", "H1H2");
                        }
                        if (!iduDic.ContainsKey("POWERINFO"))
                        {
                            iduDic.Add("POWERINFO", string.IsNullOrWhiteSpace(iduItem.m_IDUInfo.m_ElectricSource + "") ? "" : (iduItem.m_IDUInfo.m_ElectricSource + ""));
                        }
                        if (!iduDic.ContainsKey("BREAK"))
                        {
                            string WringDia = iduItem.m_IDUInfo.m_DevElectric.GetWringDia();

                            string DevElectric = iduItem.m_IDUInfo.m_DevElectric.GetBreaker(iduItem.m_IDUInfo.m_strModel);

                            string breaker = string.Format("{0}{1},{2}{3}", DevElectric, "A", WringDia, UnitsSymbol.WringDiaSymbol);


                            iduDic.Add("BREAK", string.IsNullOrWhiteSpace(breaker) ? "" : breaker);
                        }
                        if (!iduDic.ContainsKey("LN"))
                        {
                            var widuItem = wringSys.m_WIDU.First(x => x.m_IDU.m_GuidSelf == iduItem.m_GuidSelf);
                            iduDic.Add("LN", widuItem == null ? "" : widuItem.m_PowerTerminal);
                        }

                        if (iduItem.m_obController.Count > 0 && !string.IsNullOrWhiteSpace(iduItem.m_obController[0].m_Model) &&
                            (iduItem.m_obController[0].m_ControllerType == ControllerType.LC || iduItem.m_obController[0].m_ControllerType == ControllerType.DB ||
                            iduItem.m_obController[0].m_ControllerType == ControllerType.GC))
                        {
                            oEntityId1 = cad.InsertBlock(Layer.Piping, iduPoint.X, iduPoint.Y, "UMIDU2", iduDic);
                            cad.SetEntityColor(oEntityId1, 0);
                        }
                        else
                        {
                            oEntityId1 = cad.InsertBlock(Layer.Piping, iduPoint.X, iduPoint.Y, "UMIDU1", iduDic);
                            cad.SetEntityColor(oEntityId1, 0);

                            WringDrawController(iduItem, iduPoint);
                        }
                    }
                    if (currentSys.m_SelectorType == SelectorType.VRF)//a-MR b-局控
                    {
                        // Called only for NormalSys here; the XRZ loop above calls it for the
                        // other system types.
                        WringDrawLocalCCMR(currentSys, iduPoint, sIdu_num);
                    }
                    // For selector types other than these three no block is inserted, but the row
                    // still advances.
                    iduPoint.Y = iduPoint.Y - 150;
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        //户内机控制器块
        private void WringDrawController(VRFProject.IndoorUnit.SystemIDU iduItem, Point iduPoint)
        {
            // Draws the controller blocks of one indoor unit in a row to its right, starting at (X
            // + 350, Y - 50) and stepping 100 per drawn controller, and records multi-control link
            // paths in WringLineDic. Nothing is drawn when the unit has no controllers.
            if (iduItem.m_obController.Count > 0)
            {
                #region 控制器
                object oEntityId1 = null;

                Point controlDrawPoint = new Point();
                controlDrawPoint.X = iduPoint.X + 250 + 100;//100偏移控制器距最后一根线的100mm，相对控制块起点横坐标
                controlDrawPoint.Y = iduPoint.Y - 50;//-50跟随线下移    相对控制块起点纵坐标
                for (int iCount = 0; iCount < iduItem.m_obController.Count; iCount++)
                {
                    var controller = iduItem.m_obController[iCount];

                    // Multi-control controllers get one link key each; the parallel style then
                    // still draws the block, while the column style records only the link and
                    // skips the block.
                    if (controller.m_IsMultiControl)
                    {
                        #region 多控器连线
                        // The link path is anchored 100 left of and 5 below the current drawing
                        // point.
                        Point multiConPoint = new Point(controlDrawPoint.X - 100, controlDrawPoint.Y - 5);//100-5

                        string mulKey = string.Format("{0}[{1}]WiringConnLine", Guid.NewGuid(), iduItem.m_GuidSelf);
                        WringLineDic.Add(mulKey, new List<Point>());
                        if (controller.m_IsFirstIDUControl)//并列排布
                        {
                            // For the first parallel controller the key keeps an empty point list.
                            if (iCount == 0)
                            {
                            }
                            else
                            {
                                // The link runs from 200 left of the current drawing point, up 15
                                // and across, back to the drawing point's X, joining it to the
                                // previous controller block; drawing point X = 2050 gives a run
                                // from 1850 to 2050.
                                multiConPoint.X = multiConPoint.X - 100;//并列排布，自第二个控制器开始X偏移，退回起点
                                WringLineDic[mulKey].Add(new Point { X = multiConPoint.X, Y = multiConPoint.Y });
                                WringLineDic[mulKey].Add(new Point { X = multiConPoint.X + 15, Y = multiConPoint.Y + 15 });
                                WringLineDic[mulKey].Add(new Point { X = multiConPoint.X + 185, Y = multiConPoint.Y + 15 });
                                WringLineDic[mulKey].Add(new Point { X = multiConPoint.X + 200, Y = multiConPoint.Y });
                            }
                        }
                        else//竖列
                        {
                            // A column-style link rises 150, one indoor row, from 100 left of the
                            // drawing point; later ones start 100 further left.
                            if (iCount == 0)
                            {
                                WringLineDic[mulKey].Add(new Point { X = multiConPoint.X, Y = multiConPoint.Y });
                                WringLineDic[mulKey].Add(new Point { X = multiConPoint.X + 15, Y = multiConPoint.Y + 15 });
                                WringLineDic[mulKey].Add(new Point { X = multiConPoint.X + 15, Y = multiConPoint.Y + 135 });
                                WringLineDic[mulKey].Add(new Point { X = multiConPoint.X, Y = multiConPoint.Y + 150 });
                            }
                            else
                            {
                                multiConPoint.X = multiConPoint.X - 100;

                                WringLineDic[mulKey].Add(new Point { X = multiConPoint.X, Y = multiConPoint.Y });
                                WringLineDic[mulKey].Add(new Point { X = multiConPoint.X + 15, Y = multiConPoint.Y + 15 });
                                WringLineDic[mulKey].Add(new Point { X = multiConPoint.X + 15, Y = multiConPoint.Y + 135 });
                                WringLineDic[mulKey].Add(new Point { X = multiConPoint.X, Y = multiConPoint.Y + 150 });
                            }
                            // continue skips the block and the X step, so a column-style
                            // multi-control controller adds no block and does not push later
                            // controllers right.
                            continue;
                        }
                        #endregion
                    }

                    #region 控制器块输出
                    Dictionary<string, string> conDic = new Dictionary<string, string>();

                    // Only the first controller's block gets the empty XS and XJ attributes and
                    // uses WR unless it is an LC; later non-LC controllers use WR1, and an LC uses
                    // WR2 at any position.
                    if (iCount == 0)
                    {
                        if (!conDic.ContainsKey("XS"))
                        {
                            conDic.Add("XS", "");
                        }
                        if (!conDic.ContainsKey("XJ"))
                        {
                            conDic.Add("XJ", "");
                        }
                        if (!conDic.ContainsKey("NAME"))
                        {
                            conDic.Add("NAME", string.IsNullOrWhiteSpace(controller.m_ModelCustomer) ? "" : controller.m_ModelCustomer);
                        }
                        if (controller.m_ControllerType == ControllerType.LC)
                        {
                            oEntityId1 = cad.InsertBlock(Layer.Piping, controlDrawPoint.X, controlDrawPoint.Y, "WR2", conDic);

                        }
                        else
                        {
                            oEntityId1 = cad.InsertBlock(Layer.Piping, controlDrawPoint.X, controlDrawPoint.Y, "WR", conDic);
                        }
                    }
                    else
                    {
                        if (!conDic.ContainsKey("NAME"))
                        {
                            conDic.Add("NAME", string.IsNullOrWhiteSpace(controller.m_ModelCustomer) ? "" : controller.m_ModelCustomer);
                        }
                        if (controller.m_ControllerType == ControllerType.LC)
                        {
                            oEntityId1 = cad.InsertBlock(Layer.Piping, controlDrawPoint.X, controlDrawPoint.Y, "WR2", conDic);
                        }
                        else
                        {
                            oEntityId1 = cad.InsertBlock(Layer.Piping, controlDrawPoint.X, controlDrawPoint.Y, "WR1", conDic);
                        }
                    }
                    cad.SetEntityColor(oEntityId1, 0);
                    // A unit at X = 1600 gets controllers at 1950, 2050, 2150.
                    controlDrawPoint.X += 100;//并列排布生产块后X坐标偏移下一个控制器
                    #endregion
                }
                #endregion
            }
        }

        //户内机：(1)控制线MR CC块左右偏移150(2)点对点偏移数量需要多几条线
        private void WringDrawLocalCCMR(ProjectSystem currentSys, Point iduDrawPoint, int iduCount)
        {
            // Draws the centralized controller (CC, when one is set) and the MR block left of the
            // last indoor unit and links them to its control line. It acts only when iduCount is
            // the last index of m_SysIDU and the wiring system type is HeatPump. Its fixed keys
            // are added with Dictionary.Add, so within one DrawHeatPump run it may pass that check
            // only once.
            try
            {
                Point mrccdrawpoint = new Point();
                Point MRCCp = new Point();
                object oEntityId1 = null;
                #region 局控控制块
                if (iduCount == currentSys.m_SysIDU.Count - 1 && currentSys.m_WringSys.m_WringSysType == WringSysType.HeatPump)
                {
                    #region  单主控系统 容量计算+输出MR
                    //容量计算 最后一条线 和最后一个户内机绘制结束
                    int ODUHeight = currentSys.m_WringSys.m_ODU.Count * 150 + (currentSys.m_WringSys.m_ODU.Count - 1) * 50;
                    // ODUHeight counts n outdoor units of 150 with 50 gaps, totalIDU m indoor rows
                    // of 100 with 50 gaps: 2 outdoor units give 350, 3 indoor units 400 and 2
                    // indoor units 250. So 3 indoor units (gap 50) use the same-row layout and 2
                    // (gap -100) the lowered layout in the else branch.
                    int totalIDU = currentSys.m_SysIDU.Count * 100 + (currentSys.m_SysIDU.Count - 1) * 50;
                    if (!((totalIDU - ODUHeight) < 50))//间隙不小于50mm-->联控器与户内机同行
                    {
                        if (currentSys.m_WringSys.m_LocalCentralController != null)
                        {
                            Point ccp = new Point();

                            //CC块横坐标
                            ccp.X = iduDrawPoint.X - 150;
                            //CC块纵坐标
                            ccp.Y = iduDrawPoint.Y - 50 - 12;

                            // With a CC the line runs straight from the unit's connection point to
                            // X - 113, dips 12 to X - 125, comes back up at X - 137 and goes on to
                            // the CC at X - 150.
                            WringLineDic.Add("CCIduLine", new List<Point>());

                            MRCCp.X = iduDrawPoint.X;
                            MRCCp.Y = iduDrawPoint.Y - 50 - 12;
                            WringLineDic["CCIduLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });//户内机连线最上面的那条靠近块CC+MR
                            MRCCp.X = MRCCp.X - 113;
                            WringLineDic["CCIduLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            MRCCp.X = MRCCp.X - 12;
                            MRCCp.Y = MRCCp.Y - 12;
                            WringLineDic["CCIduLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            MRCCp.X = MRCCp.X - 12;
                            MRCCp.Y = MRCCp.Y + 12;
                            WringLineDic["CCIduLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            MRCCp.X = ccp.X ;
                             WringLineDic["CCIduLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            Dictionary<string, string> localCCDic = new Dictionary<string, string>();

                            if (!localCCDic.ContainsKey("NAME"))
                            {
                                localCCDic.Add("NAME", string.IsNullOrWhiteSpace(currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer) ? "" : currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer);
                            }

                            //左侧局控定制块
                            oEntityId1 = cad.InsertBlock(Layer.Piping, ccp.X, ccp.Y, "CC", localCCDic);
                            cad.SetEntityColor(oEntityId1, 0);

                            // MR sits another 150 left, at X - 300; MRCCLine continues from the CC
                            // point to X - 238 and ends at (X - 250, Y - 74).
                            mrccdrawpoint.X = ccp.X - 150;
                            mrccdrawpoint.Y = ccp.Y;

                            WringLineDic.Add("MRCCLine", new List<Point>());
                            WringLineDic["MRCCLine"].Add(new Point { X = MRCCp.X , Y = MRCCp.Y  });

                            MRCCp.X = mrccdrawpoint.X + 50 + 12;
                            WringLineDic["MRCCLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y }); 

                            MRCCp.X = MRCCp.X - 12;
                            MRCCp.Y = MRCCp.Y - 12;
                            WringLineDic["MRCCLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });//上面点是MR+CC的连接点
                        }
                        else
                        {
                            //MR块横坐标
                            mrccdrawpoint.X = iduDrawPoint.X - 150;
                            //MR块纵坐标
                            mrccdrawpoint.Y = iduDrawPoint.Y - 50 - 12;

                            // Without a CC the MR block takes the CC position at X - 150, and
                            // MRCCLine runs from the unit's connection point to X - 88, ending at
                            // (X - 100, Y - 74).
                            WringLineDic.Add("MRCCLine", new List<Point>());

                            MRCCp.X = iduDrawPoint.X;//IDU右侧
                            MRCCp.Y = iduDrawPoint.Y - 50 - 12;

                            WringLineDic["MRCCLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y }); 


                            MRCCp.X = mrccdrawpoint.X + 50 + 12;
                            WringLineDic["MRCCLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });
                        
                            MRCCp.X = MRCCp.X - 12;
                            MRCCp.Y = MRCCp.Y - 12;
                            WringLineDic["MRCCLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });//上面点是MR+CC的连接点           
                        }


                        Dictionary<string, string> mrCCDic = new Dictionary<string, string>();
                        if (!mrCCDic.ContainsKey("NAME"))
                        {
                            // The MR name attribute is fixed text, not project data.
                            mrCCDic.Add("NAME", "Matching resistance");
                        }

                        oEntityId1 = cad.InsertBlock(Layer.Piping, mrccdrawpoint.X, mrccdrawpoint.Y, "MR", mrCCDic);
                        cad.SetEntityColor(oEntityId1, 0);
                    }
                    else
                    {
                        #region 画控制线CC MR------相反的顺序绘制
                        #region（1）最后一台户内机向下连线
                        {
                            // When the indoor column is shorter than the outdoor one, the control
                            // line first drops from the last unit before turning left to CC and
                            // MR.
                            WringLineDic.Add("LastIduToNext", new List<Point>());

                            MRCCp.X = iduDrawPoint.X;
                            MRCCp.Y = iduDrawPoint.Y - 50 - 12;//偏移高度

                            WringLineDic["LastIduToNext"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            MRCCp.X = MRCCp.X - 12;
                            MRCCp.Y = MRCCp.Y - 12;//平褶线
                            WringLineDic["LastIduToNext"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            // The drop ends at iduDrawPoint.Y - 200 - ODUHeight + totalIDU;
                            // ODUHeight 350 and totalIDU 250 give iduDrawPoint.Y - 300.
                            MRCCp.Y = iduDrawPoint.Y - 100 - (ODUHeight - totalIDU + 100);
                            WringLineDic["LastIduToNext"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                        }
                        #endregion
                        #region（2）局控块和控制线
                        if (currentSys.m_WringSys.m_LocalCentralController != null)
                        {
                            mrccdrawpoint.X = iduDrawPoint.X - 150;
                            mrccdrawpoint.Y = MRCCp.Y;

                            WringLineDic.Add("CCIduLine", new List<Point>());

                            WringLineDic["CCIduLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            // X - 100 - 25 + 12 = X - 113, the same dip positions as the same-row
                            // layout, starting from the dropped end at X - 12.
                            MRCCp.X = iduDrawPoint.X - 100 - 25 + 12;
                            WringLineDic["CCIduLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            MRCCp.X = MRCCp.X - 12;
                            MRCCp.Y = MRCCp.Y - 12;
                            WringLineDic["CCIduLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            MRCCp.X = MRCCp.X - 12;
                            MRCCp.Y = MRCCp.Y + 12;
                            WringLineDic["CCIduLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            MRCCp.X = mrccdrawpoint.X;
                            WringLineDic["CCIduLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            Dictionary<string, string> localCCDic = new Dictionary<string, string>();

                            if (!localCCDic.ContainsKey("NAME"))
                            {
                                localCCDic.Add("NAME", string.IsNullOrWhiteSpace(currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer) ? "" : currentSys.m_WringSys.m_LocalCentralController.m_strModelCustomer);
                            }

                            //左侧局控定制块
                            oEntityId1 = cad.InsertBlock(Layer.Piping, mrccdrawpoint.X, mrccdrawpoint.Y, "CC", localCCDic);
                            cad.SetEntityColor(oEntityId1, 0);

                            // MR again 150 left of CC, at X - 300, on the dropped row.
                            mrccdrawpoint.X = mrccdrawpoint.X - 150;
                            mrccdrawpoint.Y = MRCCp.Y;

                            WringLineDic.Add("MRCCLine", new List<Point>());
                            WringLineDic["MRCCLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            MRCCp.X = mrccdrawpoint.X + 50 + 12;
                            WringLineDic["MRCCLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            MRCCp.X = MRCCp.X - 12;
                            MRCCp.Y = MRCCp.Y - 12;
                            WringLineDic["MRCCLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });//上面点是MR+CC的连接点           
                        }
                        else//无联级控制器
                        {
                            // Without a CC the MR is at X - 150 on the dropped row, and MRCCLine
                            // goes from (X - 12, dropped Y) to X - 88, ending at (X - 100, dropped
                            // Y - 12).
                            mrccdrawpoint.X = iduDrawPoint.X - 150;
                            mrccdrawpoint.Y = MRCCp.Y;
                            WringLineDic.Add("MRCCLine", new List<Point>());

                            WringLineDic["MRCCLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            MRCCp.X = mrccdrawpoint.X + 50 + 12;
                            WringLineDic["MRCCLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });

                            MRCCp.X = MRCCp.X - 12;
                            MRCCp.Y = MRCCp.Y - 12;
                            WringLineDic["MRCCLine"].Add(new Point { X = MRCCp.X, Y = MRCCp.Y });//上面点是MR+CC的连接点           
                        }
                        #endregion

                        #endregion

                        #region MR
                        Dictionary<string, string> mrCCDic = new Dictionary<string, string>();
                        if (!mrCCDic.ContainsKey("NAME"))
                        {
                            mrCCDic.Add("NAME", "Matching resistance");
                        }
                        oEntityId1 = cad.InsertBlock(Layer.Piping, mrccdrawpoint.X, mrccdrawpoint.Y, "MR", mrCCDic);
                        cad.SetEntityColor(oEntityId1, 0);
                        #endregion
                    }
                    #endregion
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }
        #endregion

        #region  制冷机组设备布置图
        //绘制设备布置图
        public void DrawHeatPumpDevice(int x, int y, ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            // Draws the equipment layout: the outdoor frame with its units and the accessory row
            // share the start point (x + 1000, y + 1000), and the indoor frame is 30000 to the
            // right. No polylines are recorded, so neither line dictionary is touched.
            try
            {
                cad = _cad;

                // null for another piping system type; the outdoor helper then throws.
                var pipingPumpSys = currentSys.m_PipingSys as HeatPumpPipingSys;


                #region  绘制设备布置图
                Point startPoint = new Point();

                startPoint.X += x;
                startPoint.Y += y;

                // With x = y = 0, outdoor and accessory blocks are laid out from (1000, 1000) and
                // the indoor frame from (31000, 1000).
                startPoint.X += 1000;
                startPoint.Y += 1000;

                DrawDeviceOutdoor_HeatPump(pipingPumpSys, startPoint);
                DrawDeviceAccessories_HeatPump(pipingPumpSys, startPoint);
                startPoint.X += 30000;
                DrawDeviceIndoor_HeatPump(pipingPumpSys, startPoint);
                #endregion
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        //系统外机布置图块输出(单主控\多主控)
        public void DrawDeviceOutdoor_HeatPump(HeatPumpPipingSys pipingPumpSys, Point startPoint)
        {
            try
            {
                DrawDeviceOutdoor_HeatPump_RecursiveFunction(pipingPumpSys, pipingPumpSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev, startPoint);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        /// <summary>
        /// Draws the outdoor SYSTEMFRAME block at startPoint and the basic units of the system's
        /// ODU in one row 14000 above it, 6000 apart.
        /// </summary>
        private void DrawDeviceOutdoor_HeatPump_RecursiveFunction(HeatPumpPipingSys pipingPumpSys, BaseConnDev device, Point startPoint)
        {
            try
            {
                object oEntityId = null;
                Point paramPoint = new Point { X = startPoint.X, Y = startPoint.Y };

                #region 系统框
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Clear();
                if (!dic.ContainsKey("SYSTEMNAME"))
                {
                    // SYSTEMNAME is the system name, a space and the W12114 language text, or that
                    // text alone when the name is blank.
                    dic.Add("SYSTEMNAME", string.IsNullOrWhiteSpace(pipingPumpSys.GetSystemName()) ? LanguageHelper.GetControlLanguage("W12114") : pipingPumpSys.GetSystemName() + " " + LanguageHelper.GetControlLanguage("W12114"));//室外系统
                }

                oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "SYSTEMFRAME", dic, 1, 1);
                cad.SetEntityColor(oEntityId, 0);
                #endregion

                #region 外机布置图块
                // The first unit lands at X + 2000 (-4000 + 6000) and Y + 14000; later ones follow
                // every 6000 with no wrap.
                paramPoint.X -= 4000;
                paramPoint.Y += 14000;

                foreach (var basicUnit in pipingPumpSys.m_OutdoorPipingSys.m_SysODU.m_obBasicUnits)
                {
                    paramPoint.X += 6000;
                    // dic is reused, so Clear drops the previous unit's MODEL before the new one
                    // is added.
                    dic.Clear();
                    if (!dic.ContainsKey("MODEL"))
                    {
                        dic.Add("MODEL", string.IsNullOrWhiteSpace(basicUnit.m_strModelCustomer) ? "" : basicUnit.m_strModelCustomer);
                    }

                    // The block name is taken from the unit's m_BlockName.
                    oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, basicUnit.m_BlockName, dic, 1, 1);
                    cad.SetEntityColor(oEntityId, 0);

                }
                #endregion
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }
        
        //系统内机布置图块输出
        public void DrawDeviceIndoor_HeatPump(HeatPumpPipingSys pipingPumpSys, Point startPoint)
        {
            try
            {
                DrawDeviceIndoor_HeatPump_RecursiveFunction(pipingPumpSys, pipingPumpSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        /// <summary>
        /// Draws the indoor SYSTEMFRAME at startPoint and the system's indoor units in rows of ten
        /// above it.
        /// </summary>
        private void DrawDeviceIndoor_HeatPump_RecursiveFunction(HeatPumpPipingSys pipingPumpSys, BaseConnDev baseConnDev, Point startPoint)
        {
            try
            {
                object oEntityId = null;
                Point paramPoint = new Point { X = startPoint.X, Y = startPoint.Y };

                #region 系统框
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Clear();
                if (!dic.ContainsKey("SYSTEMNAME"))
                {
                    // Same naming rule as the outdoor frame, with the W40001 text.
                    dic.Add("SYSTEMNAME", string.IsNullOrWhiteSpace(pipingPumpSys.GetSystemName()) ? LanguageHelper.GetControlLanguage("W40001") : pipingPumpSys.GetSystemName() + " " + LanguageHelper.GetControlLanguage("W40001"));//室内机系统
                }

                oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, "SYSTEMFRAME", dic, 1, 1);
                cad.SetEntityColor(oEntityId, 0);
                #endregion

                #region 内机布置图块
                // The first unit lands at X + 800 (-1600 + 2400) and Y + 15000, then every 2400.
                paramPoint.X -= 1600;
                paramPoint.Y += 15000;

                int all = 0;
                foreach (var iduItem in pipingPumpSys.m_IndoorPipingSys.m_SysIDU)
                {
                    paramPoint.X += 2400;
                    dic.Clear();
                    if (!dic.ContainsKey("NAME"))
                    {
                        dic.Add("NAME", string.IsNullOrWhiteSpace(iduItem.m_IDUName) ? "" : iduItem.m_IDUName);
                    }
                    if (!dic.ContainsKey("MODEL"))
                    {
                        dic.Add("MODEL", string.IsNullOrWhiteSpace(iduItem.m_IDUInfo.m_strModelCustomer) ? "" : iduItem.m_IDUInfo.m_strModelCustomer);
                    }

                    oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, iduItem.m_IDUInfo.m_BlockName, dic, 1, 1);
                    cad.SetEntityColor(oEntityId, 0);
                    all++;
                    // After every tenth unit X goes back 24000, ten steps of 2400, and Y drops
                    // 2000, so the 11th unit is again at X + 800, now at Y + 13000.
                    if (all % 10 == 0) //一行十个内机
                    {
                        paramPoint.X -= 24000;//返回24000回到x初始值
                        paramPoint.Y -= 2000;//换到下一行
                    }
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        //配件布置
        public void DrawDeviceAccessories_HeatPump(HeatPumpPipingSys pipingPumpSys, Point startPoint)
        {
            try
            {
                DrawDeviceAccessories_HeatPump_RecursiveFunction(pipingPumpSys, pipingPumpSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }

        /// <summary>
        /// Draws the XRZ units of the indoor piping system as layout blocks, starting 3000 above
        /// startPoint, with the same ten-per-row wrap as the indoor layout: the first at X + 800,
        /// the 11th again at X + 800 on Y + 1000.
        /// </summary>
        private void DrawDeviceAccessories_HeatPump_RecursiveFunction(HeatPumpPipingSys pipingPumpSys, BaseConnDev baseConnDev, Point startPoint)
        {
            try
            {
                object oEntityId = null;
                Point paramPoint = new Point { X = startPoint.X, Y = startPoint.Y };

                #region 配件布置图块
                paramPoint.X -= 1600;
                paramPoint.Y += 3000;

                int k = 0;
                var xrzList = pipingPumpSys.m_IndoorPipingSys.m_SysXRZ;
                foreach (var item in xrzList)
                {
                    paramPoint.X += 2400;
                    // A new dictionary per unit, so no attribute from the previous unit carries
                    // over.
                    Dictionary<string, string> dic = new Dictionary<string, string>();

                    if (!dic.ContainsKey("NAME"))
                    {
                        dic.Add("NAME", string.IsNullOrWhiteSpace(item.m_IDUName) ? "" : item.m_IDUName);
                    }
                    if (!dic.ContainsKey("MODEL"))
                    {
                        dic.Add("MODEL", string.IsNullOrWhiteSpace(item.m_IDUInfo.m_strModelCustomer) ? "" : item.m_IDUInfo.m_strModelCustomer);
                    }

                    oEntityId = cad.InsertBlock(Layer.Piping, paramPoint.X, paramPoint.Y, item.m_IDUInfo.m_BlockName, dic, 1, 1);
                    cad.SetEntityColor(oEntityId, 0);
                    k++;
                    if (k % 10 == 0)
                    {
                        paramPoint.X -= 24000;
                        paramPoint.Y -= 2000;
                    }
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                throw ex;
            }  
        }
        #endregion
    }
}
