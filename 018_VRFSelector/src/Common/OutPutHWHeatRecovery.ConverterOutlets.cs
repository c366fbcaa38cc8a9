/*
 * Draws the piping that leaves a mode converter in a heat-recovery piping diagram, and returns the
 * height the caller uses to lay out the next branch. ModeCvertPipingHeightCal finds the converter
 * upstream of the current pipe's next device. It uses a downward layout for the Parallel converter
 * type and a rightward layout for any other type. It inserts CAD blocks through cad at tempPoint,
 * appends riser and run endpoints to the shared PipingLineDic, and passes the downstream device to
 * DrawPipingXIndoor_HeatRec_RecursiveFunction. The height is either increased or kept at the
 * larger value, using CalculatePipingHeight_HeatRec results for the downstream device, and each
 * early exit returns the incoming height without drawing.
 */
using BaseCAD;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Threading;
using VRFProject.Piping;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFSelectionCanvas;

namespace VRFSelector.Common
{
    public partial class OutPutHWHeatRecovery
    {
        /// <summary>
        /// 模块分歧管的高度标注
        /// </summary>
        /// <param name="curretnCupipe"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private int ModeCvertPipingHeightCal(HWHeatRecoveryPipingSys pipingRecSys, CuPipe curretnCupipe, CuPipe preCupipe, int height, Point tempPoint)
        {
            // tempPoint is a System.Drawing.Point struct, so moving it here only shifts this
            // call's later inserts and the copies passed to the recursive drawing, not the
            // caller's point.
            try
            {
                // The converter is reached by going from the pipe to its next device and back to
                // that device's upstream device; the as-cast gives null when that device is not a
                // BaseModeCvert.
                BaseModeCvert curretnModeCovert = curretnCupipe.m_NextDev.m_UpstreamDev as BaseModeCvert;             //当前管段之前的模块分歧管
                // Parallel converters place their outlets downward (Y decreases); the other type
                // places them to the right (X increases).
                if (curretnModeCovert.m_ModeCvertType == ModeCvertType.Parallel)
                {
                    if (curretnCupipe.m_NextDev.m_DevType == DevType.BranchT4)            //如果当前管段的下一设备是集管
                    {
                        // In the parallel layout a header (BranchT4) adds nothing to the height,
                        // while the other layout adds its computed height.
                        return height;
                    }
                    else if (curretnCupipe.m_NextDev.m_DevType == DevType.BranchYCombined)    //如果当前管段的下一个设备是组合分歧管
                    {
                        BranchCombined curretnBranchCombined = curretnCupipe.m_NextDev as BranchCombined;

                        if (preCupipe == null)         //如果前一个设备是室外机
                        {
                            // With no previous pipe, the combined branch comes straight after the
                            // outdoor unit, and nothing is drawn for it here.
                            return height;
                        }

                        else
                        {
                            if (preCupipe.m_NextDev.m_DevType == DevType.BranchYCombined) //如果前一个设备是组合分歧管
                            {
                                BranchCombined preBranchCombined = preCupipe.m_NextDev as BranchCombined;

                                // The block is drawn only when the previous pipe feeds this same
                                // combined branch, matched by GUID; a different combined branch
                                // falls through to the final return with height unchanged.
                                if (preBranchCombined.m_GuidSelf == curretnBranchCombined.m_GuidSelf) //如果前一个组合分歧管跟当前的组合分歧管是同一个
                                {
                                    Dictionary<string, string> blockPara1 = new Dictionary<string, string>();       //模块分歧管的属性值的字段
                                    if (!blockPara1.ContainsKey("NAME"))
                                    {
                                        // The NAME attribute holds the customer model, and a blank
                                        // or whitespace-only model is written as an empty string.
                                        blockPara1.Add("NAME", string.IsNullOrWhiteSpace(curretnBranchCombined.m_strModelCustomer) ? "" : curretnBranchCombined.m_strModelCustomer);
                                    }
                                    object blkID = cad.InsertBlock(Layer.Equipment, tempPoint.X, tempPoint.Y, "BRANCHCOMBINED2", blockPara1);
                                    cad.SetEntityColor(blkID, (int)Layer.Equipment);

                                    // The device after the combined branch's indoor-side pipe
                                    // decides whether a riser is drawn.
                                    if (curretnBranchCombined.m_ToIDU.m_NextDev.m_DevType == DevType.IDU)  //如果下一个设备是室内机
                                    {
                                        // An indoor unit is drawn 50 units below the block, and
                                        // the height keeps the larger of its current value and the
                                        // two-argument computed value, so this branch never lowers
                                        // it.
                                        tempPoint.Y -= 50;
                                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, curretnBranchCombined.m_ToIDU.m_NextDev, tempPoint);
                                        int tempHeight = CalculatePipingHeight_HeatRec(curretnBranchCombined.m_ToIDU.m_NextDev, height);
                                        if (tempHeight > height)                                                  //以高度较高的为标准
                                        {
                                            height = tempHeight;
                                        }
                                    }
                                    else     //如果下一个设备不是室内机
                                    {

                                        // Any other device gets a vertical riser 25 units right of
                                        // the block. Its endpoints go under a key built from the
                                        // combined branch GUID, index 0 and pipeToNextDevLine, so
                                        // repeated calls for the same device append to one list.
                                        tempPoint.Y -= 50;
                                        tempPoint.X += 25;
                                        string key = string.Format("{0}[{1}]{2}", curretnCupipe.m_NextDev.m_GuidSelf, 0, "pipeToNextDevLine");
                                        if (!PipingLineDic.Keys.Contains(key))
                                        {
                                            PipingLineDic.Add(key, new List<Point>());
                                        }
                                        PipingLineDic[key].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });//记录立管的起始点
                                        // The riser length is the height as it stands before the
                                        // downstream height is added.
                                        tempPoint.Y -= height;                                               //移动到立管的点
                                        PipingLineDic[key].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });//记录立管的终点
                                        tempPoint.X -= 25;
                                        blkID = cad.InsertBlock(Layer.Equipment, tempPoint.X, tempPoint.Y, "POLYL2");//绘制分支管
                                        cad.SetEntityColor(blkID, (int)Layer.Equipment);
                                        // After the POLYL2 block at the riser foot, the downstream
                                        // device is drawn 50 units right of it, and height grows
                                        // by that device's two-argument computed height.
                                        tempPoint.X += 50;
                                        height += CalculatePipingHeight_HeatRec(curretnBranchCombined.m_ToIDU.m_NextDev, height);             //计算下一个设备为起点的高度且加上原有的高度作为标准
                                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, curretnBranchCombined.m_ToIDU.m_NextDev, tempPoint);
                                    }
                                }
                            }
                            else
                            {
                                return height;
                            }
                        }
                    }
                    else     //如果当前管段的下一个设备不是集管和靠下一个设备
                    {
                        if (curretnCupipe.m_NextDev.m_DevType == DevType.IDU)   //如果下一个设备是室内机
                        {
                            // A LINE1 block is placed at the current point and the indoor unit is
                            // drawn 50 units below it; the height keeps the larger value, using
                            // the one-argument CalculatePipingHeight_HeatRec.
                            object blkID = cad.InsertBlock(Layer.Equipment, tempPoint.X, tempPoint.Y, "LINE1");
                            cad.SetEntityColor(blkID, (int)Layer.Equipment);
                            tempPoint.Y -= 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, curretnCupipe.m_NextDev, tempPoint);
                            int tempHeight = CalculatePipingHeight_HeatRec(curretnCupipe.m_NextDev);                //以下一个设备为起点的高度
                            if (tempHeight > height)                                                                 //以高度较大的为高度标准
                            {
                                height = tempHeight;
                            }
                        }
                        else     //如果下一个设备不是室内机，绘制从室外机到下一个设备(除了室内机)的管道
                        {
                            object blkID = cad.InsertBlock(Layer.Equipment, tempPoint.X, tempPoint.Y, "LINE1");
                            cad.SetEntityColor(blkID, (int)Layer.Equipment);
                            // This key uses the next device's own GUID with pipeToIduLine, so it
                            // is kept apart from the combined-branch riser key.
                            string key = string.Format("{0}[{1}]{2}", curretnCupipe.m_NextDev.m_GuidSelf, 0, "pipeToIduLine");
                            if (!PipingLineDic.Keys.Contains(key))
                            {
                                PipingLineDic.Add(key, new List<Point>());
                            }
                            tempPoint.Y -= 50;
                            // The 50-unit step down is also subtracted from height, so the step
                            // plus the riser equals the incoming height. Example: tempPoint (100,
                            // 500) and height 300 give a riser from (125, 450) to (125, 200), a
                            // POLYL2 block at (100, 200) and downstream drawing from (150, 200),
                            // returning 250 plus the downstream height.
                            height -= 50;
                            tempPoint.X += 25;
                            PipingLineDic[key].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });//记录立管的起始点
                            tempPoint.Y -= height;                                               //移动到立管的点
                            PipingLineDic[key].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y });//记录立管的终点
                            tempPoint.X -= 25;
                            blkID = cad.InsertBlock(Layer.Equipment, tempPoint.X, tempPoint.Y, "POLYL2");  //绘制分支管
                            cad.SetEntityColor(blkID, (int)Layer.Equipment);
                            // The downstream height is added after the riser endpoints are
                            // recorded, so it does not change the riser length.
                            height += CalculatePipingHeight_HeatRec(curretnCupipe.m_NextDev);//计算下一个设备为起点的高度且加上原有的高度作为标准
                            tempPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, curretnCupipe.m_NextDev, tempPoint);
                        }
                    }
                }
                else         //如果是富士模块分歧管
                {
                    if (curretnCupipe.m_NextDev.m_DevType == DevType.BranchT4)            //如果当前管段的下一设备是集管
                    {
                        // In the rightward layout a header adds its computed height and returns at
                        // once, without drawing anything.
                        height += CalculatePipingHeight_HeatRec(curretnCupipe.m_NextDev);
                        return height;
                    }
                    else if (curretnCupipe.m_NextDev.m_DevType == DevType.BranchYCombined)    //如果当前管段的下一个设备是组合分歧管
                    {
                        BranchCombined curretnBranchCombined = curretnCupipe.m_NextDev as BranchCombined;

                        // As in the parallel layout, a combined branch right after the outdoor
                        // unit is left undrawn.
                        if (preCupipe == null)         //如果前一个设备是室外机
                        {
                            return height;
                        }

                        else
                        {
                            if (preCupipe.m_NextDev.m_DevType == DevType.BranchYCombined) //如果前一个设备是组合分歧管
                            {
                                BranchCombined preBranchCombined = preCupipe.m_NextDev as BranchCombined;

                                if (preBranchCombined.m_GuidSelf == curretnBranchCombined.m_GuidSelf) //如果前一个组合分歧管跟当前的组合分歧管是同一个
                                {
                                    Dictionary<string, string> blockPara1 = new Dictionary<string, string>();       //模块分歧管的属性值的字段
                                    if (!blockPara1.ContainsKey("NAME"))
                                    {
                                        blockPara1.Add("NAME", string.IsNullOrWhiteSpace(curretnBranchCombined.m_strModelCustomer) ? "" : curretnBranchCombined.m_strModelCustomer);
                                    }
                                    // This layout uses BRANCHCOMBINED1 instead of BRANCHCOMBINED2
                                    // and places the downstream device 50 units to the right
                                    // rather than below.
                                    object blkID = cad.InsertBlock(Layer.Equipment, tempPoint.X, tempPoint.Y, "BRANCHCOMBINED1", blockPara1);
                                    cad.SetEntityColor(blkID, (int)Layer.Equipment);

                                    if (curretnBranchCombined.m_ToIDU.m_NextDev.m_DevType == DevType.IDU) //如果下一个设备是室内机
                                    {
                                        tempPoint.X += 50;
                                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, curretnBranchCombined.m_ToIDU.m_NextDev, tempPoint);
                                        // An indoor unit behind the combined branch keeps the
                                        // larger height, the same rule as in the parallel layout.
                                        int tempHeight = CalculatePipingHeight_HeatRec(curretnBranchCombined.m_ToIDU.m_NextDev, height);
                                        if (tempHeight > height)                                                  //以高度较高的为标准
                                        {
                                            height = tempHeight;
                                        }
                                    }
                                    else                 //如果下一个设备不是室内机
                                    {
                                        tempPoint.X += 50;
                                        // For any other device, height grows by the two-argument
                                        // result instead of keeping the larger value, and no riser
                                        // points are recorded in this layout.
                                        height += CalculatePipingHeight_HeatRec(curretnBranchCombined.m_ToIDU.m_NextDev, height);
                                        DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, curretnBranchCombined.m_ToIDU.m_NextDev, tempPoint);
                                    }
                                }
                            }
                            else
                            {
                                return height;
                            }
                        }
                    }
                    else     //如果当前管段的下一个设备不是集管和靠下一个设备
                    {
                        if (curretnCupipe.m_NextDev.m_DevType == DevType.IDU)      //如果下一个设备是室内机
                        {
                            // This layout inserts the LINE block rather than LINE1.
                            object blkID = cad.InsertBlock(Layer.Equipment, tempPoint.X, tempPoint.Y, "LINE");
                            cad.SetEntityColor(blkID, (int)Layer.Equipment);
                            tempPoint.X += 50;
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, curretnCupipe.m_NextDev, tempPoint);
                            // Unlike the parallel layout, an indoor unit here adds its height
                            // rather than keeping the larger value.
                            height += CalculatePipingHeight_HeatRec(curretnCupipe.m_NextDev);                                 //以下一个设备为起点的高度且加上原有的高度作为标准
                        }
                        else     //如果下一个设备不是室内机，绘制从室外机到下一个设备(除了室内机)的管道
                        {
                            object blkID = cad.InsertBlock(Layer.Equipment, tempPoint.X, tempPoint.Y, "LINE");
                            cad.SetEntityColor(blkID, (int)Layer.Equipment);
                            string key = string.Format("{0}[{1}]{2}", curretnCupipe.m_NextDev.m_GuidSelf, 0, "pipeToIduLine");
                            if (!PipingLineDic.Keys.Contains(key))
                            {
                                PipingLineDic.Add(key, new List<Point>());
                            }
                            tempPoint.X += 50;
                            // The run is recorded horizontally, 25 units below the point. Example:
                            // tempPoint (100, 500) records (150, 475) and (250, 475), and the
                            // downstream device is drawn from (250, 500).
                            PipingLineDic[key].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y - 25 });//记录管道的起始点
                            tempPoint.X += 100;
                            PipingLineDic[key].Add(new Point() { X = tempPoint.X, Y = tempPoint.Y - 25 });//记录管道的终点
                            // The height grows by the one-argument result, the same as for an
                            // indoor unit in this layout.
                            height += CalculatePipingHeight_HeatRec(curretnCupipe.m_NextDev);              //下一个设备
                            DrawPipingXIndoor_HeatRec_RecursiveFunction(pipingRecSys, curretnCupipe.m_NextDev, tempPoint);
                        }
                    }
                }
                // Every branch that draws ends here, and so does a combined branch whose GUID does
                // not match the previous one, with height unchanged.
                return height;
            }
            catch (Exception e)
            {
                // Any failure, including a null from one of the as-casts being used, is rethrown
                // to the caller; nothing inserted before the failure is removed here.
                throw e;
            }
        }
    }
}
