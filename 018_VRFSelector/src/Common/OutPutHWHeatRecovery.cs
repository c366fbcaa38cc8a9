/*
 * Draws a heat-recovery piping schematic into a CAD drawing through one shared instance.
 * DrawHeatRecoveryPiping stores the CAD helper, resets the polyline dictionary and shifts the
 * caller's origin. It then draws the main-pipe label and bend, the outdoor tree and the indoor
 * tree, in that order, from one moving start point. The outdoor tree is walked recursively from
 * the main pipe's upstream device: each Y-branch lays its second pipe's chain out along the row
 * and its first pipe's chain from 50 units right of where the branch was entered. Point lists
 * gathered in PipingLineDic are connected into lines only after all parts are drawn.
 */
using BaseCAD;
using System;
using System.Collections.Generic;
using System.Windows;
using VRFProject.Piping;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.IndoorUnit;
using System.Drawing;
using VRFCommon.Units.Enum;
using VRFCommon.Units;

namespace VRFSelector.Common
{
    public partial class OutPutHWHeatRecovery
    {
        /// <summary>
        /// Created on the first read of Instance and then reused, so cad and PipingLineDic carry
        /// over between calls until the next DrawHeatRecoveryPiping overwrites them.
        /// </summary>
        static OutPutHWHeatRecovery instance = null;
        /// <summary>
        /// CAD helper used by every drawing method here; it is set at the start of
        /// DrawHeatRecoveryPiping, so the private helpers rely on that call running first.
        /// </summary>
        BaseAutoCadHelper cad = null;
        /// <summary>
        /// Named point lists, one per polyline; DrawPipingMainLine_HeatRec adds the
        /// "PipingMainLine" entry, and every entry is passed to ConnectLine at the end of
        /// DrawHeatRecoveryPiping.
        /// </summary>
        Dictionary<string, List<System.Drawing.Point>> PipingLineDic = null;
        Dictionary<string, List<System.Drawing.Point>> WringLineDic = null;

        /// <summary>
        /// Private so that the only instance is the one handed out by Instance.
        /// </summary>
        private OutPutHWHeatRecovery()
        {

        }

        /// <summary>
        /// Builds the instance lazily on first access and returns the same one afterwards.
        /// </summary>
        public static OutPutHWHeatRecovery Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OutPutHWHeatRecovery();
                }

                return instance;
            }
        }

        /// <summary>
        /// (x, y) is the caller's reference corner: with x = 0 and y = 0 the main-line label sits
        /// at (100, -150), the outdoor tree starts at (150, -150) and the indoor tree at (150,
        /// -200). currentSys.m_PipingSys is read as a HWHeatRecoveryPipingSys.
        /// </summary>
        public void DrawHeatRecoveryPiping(int x, int y, VRFProject.OutdoorUnit.ProjectSystem currentSys, BaseAutoCadHelper _cad)
        {
            try
            {
                cad = _cad;
                // A new dictionary on each run, because DrawPipingMainLine_HeatRec adds its fixed
                // key with Add, which throws if the key is already present.
                PipingLineDic = new Dictionary<string, List<System.Drawing.Point>>();
                HWHeatRecoveryPipingSys pipingSys = currentSys.m_PipingSys as HWHeatRecoveryPipingSys;
                System.Drawing.Point startPoint = new System.Drawing.Point { X = 0, Y = 0 };

                startPoint.X += x;
                startPoint.Y += y;

                startPoint.X += 100;//PipingMainLine起點
                startPoint.Y -= 150; //PipingMainLine起點

                DrawPipingMainLine_HeatRec(pipingSys, startPoint);
                // Outdoor devices begin one 50-unit step right of the main-line label, which is
                // where the main-line step path ends.
                startPoint.X += 50;

                //1.2 Outdoor
                DrawPipingXOutdoor_HeatRec(pipingSys, startPoint);

                //1.3 Indoor
                startPoint.Y -= 50;
                // The indoor side uses the same X as the outdoor row and sits 50 units below it.
                DrawPipingXIndoor_HeatRec(pipingSys, startPoint);



                //1.4 Line
                foreach (KeyValuePair<string, List<System.Drawing.Point>> kvp in PipingLineDic)
                {
                    // Each collected point list becomes one connected line, drawn only after all
                    // blocks are placed.
                    cad.ConnectLine(kvp.Value, 5);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Labels the main pipe and records its bend. QGGYQGYG joins the low-pressure gas,
        /// high-pressure gas and liquid sizes with slashes, in the current pipe-dimension unit.
        /// GCWTS is the length, then the unit symbol, then the elbow count in parentheses, so
        /// length L with symbol S and 2 elbows gives "LS(2)".
        /// </summary>
        void DrawPipingMainLine_HeatRec(HWHeatRecoveryPipingSys pipingRecSys, System.Drawing.Point startPoint)
        {
            try
            {
                object newEntity = null;
                System.Drawing.Point currentPoint = new System.Drawing.Point { X = 0, Y = 0 };
                PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;
                LengthUnit lengthUnit = UnitsSetting.LengthUnit;
                //1.1
                Dictionary<string, string> dicAttFlag = new Dictionary<string, string>();
                if (!dicAttFlag.ContainsKey("QGGYQGYG"))
                {
                    dicAttFlag.Add("QGGYQGYG", string.Format("{0}/{1}/{2}", pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow.GetValue(pipeDimensionUnit),
                        pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseHigh.GetValue(pipeDimensionUnit),
                        pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLiquid.GetValue(pipeDimensionUnit)));
                }

                if (!dicAttFlag.ContainsKey("GCWTS"))
                {
                    dicAttFlag.Add("GCWTS", string.Format("{0}{1}({2})",
                        pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.GetValue(lengthUnit,1),
                        UnitsSymbol.LengthSymbol,
                        pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows));
                }

                // The label is placed on the start point itself; the bend path begins 25 units
                // below it.
                newEntity = cad.InsertBlock(Layer.PIPING, startPoint.X, startPoint.Y, "MARKETL4", dicAttFlag);
                cad.SetEntityColor(newEntity, 0);

                //1.3
                PipingLineDic.Add("PipingMainLine", new List<System.Drawing.Point>());
                //1.3.1
                currentPoint.X = startPoint.X;
                // Four points make a step: down 25, left 25, down 50, then right 75. From (100,
                // -150) this gives (100, -175), (75, -175), (75, -225), (150, -225), ending at the
                // X where the outdoor tree starts.
                currentPoint.Y = startPoint.Y - 25;
                PipingLineDic["PipingMainLine"].Add(new System.Drawing.Point { X = currentPoint.X, Y = currentPoint.Y });
                //1.3.2
                currentPoint.X = currentPoint.X - 25;
                PipingLineDic["PipingMainLine"].Add(new System.Drawing.Point { X = currentPoint.X, Y = currentPoint.Y });

                //1.3.3
                currentPoint.Y = currentPoint.Y - 50;
                PipingLineDic["PipingMainLine"].Add(new System.Drawing.Point { X = currentPoint.X, Y = currentPoint.Y });

                //1.3.4
                currentPoint.X = currentPoint.X + 75;
                PipingLineDic["PipingMainLine"].Add(new System.Drawing.Point { X = currentPoint.X, Y = currentPoint.Y });


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The outdoor walk starts from the device upstream of the main pipe, while the indoor walk
        /// starts from the device downstream of it.
        /// </summary>
        void DrawPipingXOutdoor_HeatRec(HWHeatRecoveryPipingSys pipingRecSys, System.Drawing.Point startPoint)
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
        /// Draws one device and recurses into the devices after it. currentPoint is a copy because
        /// Point is a struct, so shifts made here never move the caller's point. Device types other
        /// than ODU and BranchY draw nothing beyond the possible LINE block, and the walk on that
        /// path stops there.
        /// </summary>
        void DrawPipingXOutdoor_HeatRec_RecursiveFunction(HWHeatRecoveryPipingSys pipingRecSys, BaseConnDev device, System.Drawing.Point startPoint)
        {
            try
            {
                object newEntity = null;
                System.Drawing.Point currentPoint = new System.Drawing.Point { X = startPoint.X, Y = startPoint.Y };
                Dictionary<string, string> dicAttFlag = new Dictionary<string, string>();

                //1.1
                if (device.m_UpstreamDev.m_DevType == DevType.MainPipe)
                {
                    // A device fed straight from the main pipe gets a LINE block at its entry
                    // point, joining it to the main line.
                    newEntity = cad.InsertBlock(Layer.PIPING, currentPoint.X, currentPoint.Y, "LINE", dicAttFlag);
                    cad.SetEntityColor(newEntity, 0);
                }


                switch (device.m_DevType)
                {
                    case DevType.XDev:
                        break;
                    case DevType.ODU:
                        //1.2
                        P_ODU odu = device as P_ODU;

                        //1.2.1
                        if (odu.m_UpstreamDev.m_DevType == DevType.MainPipe)
                        {
                            // An outdoor unit fed straight from the main pipe gets its own POLYL
                            // connector 50 units right; units behind a Y-branch get theirs from
                            // the branch code.
                            currentPoint.X += 50;
                            dicAttFlag.Clear();

                            newEntity = cad.InsertBlock(Layer.PIPING, currentPoint.X, currentPoint.Y, "POLYL", dicAttFlag);
                            cad.SetEntityColor(newEntity, 0);
                        }

                        //1.2.2
                        dicAttFlag.Clear();

                        if (!dicAttFlag.ContainsKey("MODEL"))
                        {
                            // A null or whitespace customer model becomes an empty attribute.
                            dicAttFlag.Add("MODEL", string.IsNullOrWhiteSpace(odu.m_BasicUnit.m_strModelCustomer) ? "" : odu.m_BasicUnit.m_strModelCustomer);
                        }

                        // Outdoor units are drawn 150 units above the row they hang from.
                        currentPoint.Y += 150;
                        newEntity = cad.InsertBlock(Layer.PIPING, currentPoint.X, currentPoint.Y, "ODU", dicAttFlag);
                        cad.SetEntityColor(newEntity, 0);

                        break;
                    case DevType.IDU:
                        break;
                    case DevType.BranchY:
                        //1.2
                        BranchY branchY = device as BranchY;
                        PipeDimensionUnit pipeDimensionUnit = UnitsSetting.PipeDimensionUnit;
                        LengthUnit lengthUnit = UnitsSetting.LengthUnit;
                        //1.2.1
                        currentPoint.X += 50;
                        dicAttFlag.Clear();
                        if (!dicAttFlag.ContainsKey("NAME"))
                        {
                            dicAttFlag.Add("NAME", string.IsNullOrWhiteSpace(branchY.m_strModelCustomer) ? "" : branchY.m_strModelCustomer);
                        }
                        if (!dicAttFlag.ContainsKey("QGGYQGYG"))
                        {
                            dicAttFlag.Add("QGGYQGYG", string.Format("{0}/{1}/{2}", branchY.m_Pipe1.m_douGaseLow.GetValue(pipeDimensionUnit), branchY.m_Pipe1.m_douGaseHigh.GetValue(pipeDimensionUnit),
                                                                                    branchY.m_Pipe1.m_douLiquid.GetValue(pipeDimensionUnit)));
                        }

                        if (!dicAttFlag.ContainsKey("GCWTS"))
                        {
                            dicAttFlag.Add("GCWTS", string.Format("{0}{1}({2})", branchY.m_Pipe1.m_douLength.GetValue(lengthUnit,1),
                                                                                 UnitsSymbol.LengthSymbol,
                                                                                 branchY.m_Pipe1.m_iElbows));
                        }

                        newEntity = cad.InsertBlock(Layer.PIPING, currentPoint.X, currentPoint.Y, "BRANCHY1_1", dicAttFlag);
                        cad.SetEntityColor(newEntity, 0);

                        currentPoint.X += 50;//**************1.2.3
                        // dicAttFlag is not cleared first, so this LINE block receives the
                        // branch's NAME and first-pipe attributes.
                        newEntity = cad.InsertBlock(Layer.PIPING, currentPoint.X, currentPoint.Y, "LINE", dicAttFlag);
                        cad.SetEntityColor(newEntity, 0);

                        //1.2.4
                        currentPoint.X += 50;
                        dicAttFlag.Clear();
                        if (!dicAttFlag.ContainsKey("QGGYQGYG"))
                        {
                            dicAttFlag.Add("QGGYQGYG", string.Format("{0}/{1}/{2}", branchY.m_Pipe2.m_douGaseLow.GetValue(pipeDimensionUnit), branchY.m_Pipe2.m_douGaseHigh.GetValue(pipeDimensionUnit),
                                                                                    branchY.m_Pipe2.m_douLiquid.GetValue(pipeDimensionUnit)));
                        }

                        if (!dicAttFlag.ContainsKey("GCWTS"))
                        {
                            dicAttFlag.Add("GCWTS", string.Format("{0}{1}({2})", branchY.m_Pipe2.m_douLength.GetValue(lengthUnit,1),
                                                                                 UnitsSymbol.LengthSymbol,
                                                                                 branchY.m_Pipe2.m_iElbows));
                        }
                        newEntity = cad.InsertBlock(Layer.PIPING, currentPoint.X, currentPoint.Y, "MARKETL2_1", dicAttFlag);
                        cad.SetEntityColor(newEntity, 0);

                        //1.2.5
                        if (branchY.m_Pipe2.m_NextDev.m_DevType == DevType.ODU)
                        {
                            currentPoint.X +=50;
                            dicAttFlag.Clear();
                            newEntity = cad.InsertBlock(Layer.PIPING, currentPoint.X, currentPoint.Y, "POLYL", dicAttFlag);
                            cad.SetEntityColor(newEntity, 0);

                            DrawPipingXOutdoor_HeatRec_RecursiveFunction(pipingRecSys, branchY.m_Pipe2.m_NextDev, currentPoint);
                        }
                        else
                        {
                            DrawPipingXOutdoor_HeatRec_RecursiveFunction(pipingRecSys, branchY.m_Pipe2.m_NextDev, currentPoint);
                        }

                        // Returns to the branch's entry point, so the first pipe's device is drawn
                        // at the BRANCHY1_1 block's X. Example: a branch entered at (150, -150)
                        // puts BRANCHY1_1 at (200, -150), LINE at (250, -150) and MARKETL2_1 at
                        // (300, -150). An outdoor unit on the second pipe then gets POLYL at (350,
                        // -150) and the unit at (350, 0), and an outdoor unit on the first pipe
                        // lands at (200, 0), as long as neither unit's upstream is the main pipe.
                        currentPoint.X = startPoint.X;
                        currentPoint.Y = startPoint.Y;
                        currentPoint.X += 50;
                        DrawPipingXOutdoor_HeatRec_RecursiveFunction(pipingRecSys, branchY.m_Pipe1.m_NextDev, currentPoint);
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
        /// The indoor walk starts from the device downstream of the main pipe.
        /// </summary>
        void DrawPipingXIndoor_HeatRec(HWHeatRecoveryPipingSys pipingRecSys, System.Drawing.Point startPoint)
        {
            try
            {
                DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, pipingRecSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev, startPoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
