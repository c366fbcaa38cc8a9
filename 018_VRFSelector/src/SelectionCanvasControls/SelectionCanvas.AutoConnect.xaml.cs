/*
 * Connects every outdoor and indoor unit on the canvas with one pipe whose route is an orthogonal
 * polyline. Units are sorted into outdoor and indoor lists, and vertical pipes go to one list or
 * the other by their m_IndoorOutdoorType. Every other item is taken out of the collection and off
 * the canvas. The route starts with a trunk along the outdoor units and then joins a grouped
 * indoor trunk. It is then cleaned up in place by bounded loops that square off diagonal segments,
 * cut out small crossing loops, and remove reversals and short jogs. The finished points become a
 * DeviceVmPipe, which is added to the canvas and connected to the remaining devices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Logic;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using VRFSelectionCanvas.Helpers;

namespace VRFSelector.SelectionCanvasControls
{
    public partial class SelectionCanvas : UserControl
    {
        #region auto connect all devices
      
        /// <summary>
        /// deviceVms is changed in place: items that are not units or vertical pipes are removed
        /// from it. It must hold at least one outdoor unit, or the method only shows a message and
        /// returns.
        /// </summary>
        private void AutoConnectAllDevices(ObservableCollection<DeviceVm> deviceVms)
        {
            // Stays null when there are no indoor units, because only GenerateGroupedIndoorTrunk
            // fills it, through its out parameter.
            System.Collections.Generic.List<VRFSelectionCanvas.Helpers.GeometricCalculationHelper.GroupRect> normalPipeGroupRects = null;
            var outdoors = new ObservableCollection<VRFSelectionCanvas.DeviceVm>();
            var indoors = new ObservableCollection<VRFSelectionCanvas.DeviceVm>();

            // Holds items that are neither units nor vertical pipes. A vertical pipe with
            // IndoorOutdoorType.Default lands in none of the three lists, so it stays in deviceVms
            // but is left out of routing.
            var otherDevices = new ObservableCollection<VRFSelectionCanvas.SelectableDesignerItemViewModelBase>();
            foreach (var item in deviceVms.ToList())
            {
                var vmOutdoor = item as VRFSelectionCanvas.DeviceVmOutdoor;
                if (vmOutdoor != null)
                {
                    outdoors.Add(vmOutdoor);
                }
                else
                {
                    var vmIndoor = item as VRFSelectionCanvas.DeviceVmIndoor;
                    if (vmIndoor != null)
                    {
                        indoors.Add(vmIndoor);
                    }
                    else
                    {
                        var vmVerticalPipe = item as VRFSelectionCanvas.DeviceVmVerticalPipe;
                        if (vmVerticalPipe != null)
                        {
                            switch (vmVerticalPipe.m_IndoorOutdoorType)
                            {
                                case VRFSelectionCanvas.Enum.IndoorOutdoorType.Default:
                                    break;
                                case VRFSelectionCanvas.Enum.IndoorOutdoorType.Indoor:
                                    indoors.Add(vmVerticalPipe);
                                    break;
                                case VRFSelectionCanvas.Enum.IndoorOutdoorType.Outdoor:
                                    outdoors.Add(vmVerticalPipe);
                                    break;
                            }
                        }
                        else
                        {
                            //其他设备从列表中移除，并从画布也移除
                            otherDevices.Add(item);
                        }
                    }
                }
            }
            // Without outdoor units nothing is connected, and the non-unit items are kept.
            if (outdoors.Count == 0)
            {
                // This check runs before anything is removed, so a layout with no outdoor unit is
                // left exactly as it was.
                MessageBox.Show(VRFSelector.Common.LanguageHelper.GetControlLanguage("C30007"));
                return;
            }
            foreach (var other in otherDevices)
            {
                // The items came from deviceVms, so the cast back to DeviceVm removes the same
                // objects.
                deviceVms.Remove((DeviceVm)other);
            }
            //其他设备从画布也移除
            DeleteItemFromCanvas(otherDevices,false);

            //二、获取室内外机中心点
            VRFSelectionCanvas.Model.PointModel outdoorCenterPoint = VRFSelectionCanvas.Helpers.GeometricCalculationHelper.GetCenterPointOfDevices(outdoors.ToList());//获取室外机中心点
            VRFSelectionCanvas.Model.PointModel indoorCenterPoint = VRFSelectionCanvas.Helpers.GeometricCalculationHelper.GetCenterPointOfDevices(indoors.ToList());//获取室内机中心点

            // The pipe model is created here but used only at the end, when the finished point
            // list is wrapped into a DeviceVmPipe.
            var pipedata = canvasLogic.SetPipeModel(vmCanvas);//创建一个管道模型
            
            var allPathPoints = new System.Collections.Generic.List<VRFSelectionCanvas.Model.PointModel>();

            // ========== 第一步：室外机水平干管 ==========
            // 排序室外机
            var outdoorsSorted = VRFSelectionCanvas.Helpers.GeometricCalculationHelper.SortDevicesByArrangement(outdoors.ToList(), indoorCenterPoint, true);
            // 生成室外机走廊水平干管（作为基准线和起点）
            var outdoorTrunkPoints = VRFSelectionCanvas.Helpers.GeometricCalculationHelper.GenerateOutdoorStraightTrunk(outdoorsSorted, 100, indoorCenterPoint);
            // The outdoor trunk points start the shared allPathPoints list. Every later stage
            // reads and edits this one list in place.
            allPathPoints.AddRange(outdoorTrunkPoints);

            // ========== 第二步：室内机水平干管（基于室外机干管尾部走廊） ==========
            var localDevices = new System.Collections.Generic.List<VRFSelectionCanvas.DeviceVm>(outdoors.ToList());
            // localDevices holds both outdoor and indoor units and serves as the obstacle list for
            // every collision test below.
            localDevices.AddRange(indoors.ToList());
            // groupRects starts with the rectangle around the outdoor units. The indoor group
            // rectangles are added to it later, and each collision check also tests against these
            // rectangles.
            var outdoorGroupRect = VRFSelectionCanvas.Helpers.GeometricCalculationHelper.GroupRect.FromDevices(outdoors.ToList());
            var groupRects = new System.Collections.Generic.List<VRFSelectionCanvas.Helpers.GeometricCalculationHelper.GroupRect> { outdoorGroupRect };

            // With no indoor units, the path is just the outdoor trunk, but it still goes through
            // all the cleanup stages.
            if (indoors.Count > 0)
            {
                // 起点为室外机干管的终点（尾部）
                var outdoorTrunkEnd = outdoorTrunkPoints.Last();

                // 生成室内机分组干管
                var indoorTrunkPoints = VRFSelectionCanvas.Helpers.GeometricCalculationHelper.GenerateGroupedIndoorTrunk(indoors.ToList(), 100, outdoorCenterPoint, outdoorTrunkPoints.Last(), out normalPipeGroupRects);
                groupRects.AddRange(normalPipeGroupRects);
                
                // 连接室外机干管与室内机干管
                var iTrunkTag1 = indoorTrunkPoints[0];
                // 尝试插入水平拐角
                var interElbow1 = new VRFSelectionCanvas.Model.PointModel(iTrunkTag1.X, outdoorTrunkEnd.Y);
                // 尝试插入垂直拐角
                var interElbow2 = new VRFSelectionCanvas.Model.PointModel(outdoorTrunkEnd.X, iTrunkTag1.Y);

                // A candidate counts as safe only if both of its legs clear every device and group
                // rectangle, using clearance 100.
                bool isH1Safe = !VRFSelectionCanvas.Helpers.GeometricCalculationHelper.IsAnySegmentIntersectingDevice(outdoorTrunkEnd, interElbow1, localDevices, null, 100, groupRects) &&
                                !VRFSelectionCanvas.Helpers.GeometricCalculationHelper.IsAnySegmentIntersectingDevice(interElbow1, iTrunkTag1, localDevices, null, 100, groupRects);

                bool isH2Safe = !VRFSelectionCanvas.Helpers.GeometricCalculationHelper.IsAnySegmentIntersectingDevice(outdoorTrunkEnd, interElbow2, localDevices, null, 100, groupRects) &&
                                !VRFSelectionCanvas.Helpers.GeometricCalculationHelper.IsAnySegmentIntersectingDevice(interElbow2, iTrunkTag1, localDevices, null, 100, groupRects);

                // interElbow1 is preferred. interElbow2 is used only when the first fails and it
                // passes. If both fail, interElbow1 is used anyway.
                VRFSelectionCanvas.Model.PointModel interElbow;
                if (isH1Safe) interElbow = interElbow1;
                else if (isH2Safe) interElbow = interElbow2;
                else interElbow = interElbow1; // 默认

                // 只有在拐角点与起点出现明显偏差时，才插入拐角
                if (Math.Abs(interElbow.X - outdoorTrunkEnd.X) > 0.1 || Math.Abs(interElbow.Y - outdoorTrunkEnd.Y) > 0.1)
                {
                    allPathPoints.Add(interElbow);
                }

                allPathPoints.AddRange(indoorTrunkPoints);
            }

            // ========== 第三步：斜线段正交化与自动绕行 (AutoRoute) ==========
            var processedSegments = new System.Collections.Generic.HashSet<string>();
            int bypassAddedCount = 0;
            // After 50 bypass points have been added in total, any remaining diagonal segments are
            // recorded as processed and left diagonal.
            int maxBypassPointsTotal = 50;
            // Each pass fixes at most one diagonal segment and then breaks, so the next pass
            // rescans from the first segment. Passes stop when a full scan changes nothing, or
            // after 100 passes.
            int maxPasses = 100; // 增加最大 pass 次数以处理更多管排绕行
            int passCount = 0;
            bool hasChanges = true;

            while (hasChanges && passCount < maxPasses)
            {
                hasChanges = false;
                passCount++;

                // 遍历管排线段 M[k]->M[k+1]
                int k = 0;
                while (k < allPathPoints.Count - 1)
                {
                    var p1_k = allPathPoints[k];
                    var p2_k = allPathPoints[k + 1];

                    // A segment counts as orthogonal when its ends match within 0.1 in X or in Y.
                    bool isOrthogonal_k = Math.Abs(p1_k.X - p2_k.X) < 0.1 || Math.Abs(p1_k.Y - p2_k.Y) < 0.1;

                    if (!isOrthogonal_k)
                    {
                        string segKey = System.Math.Round(p1_k.X).ToString() + "," + System.Math.Round(p1_k.Y).ToString() + "->" + System.Math.Round(p2_k.X).ToString() + "," + System.Math.Round(p2_k.Y).ToString();
                        if (processedSegments.Contains(segKey))
                        {
                            k++;
                            continue;
                        }
                        
                        if (bypassAddedCount >= maxBypassPointsTotal)
                        {
                            processedSegments.Add(segKey);
                            k++;
                            continue;
                        }

                        // Either corner splits the diagonal into one horizontal and one vertical
                        // leg. For p1 (0,0) and p2 (200,30), hBypass is (200,0): a 200 horizontal
                        // run, then a 30 vertical one.
                        var hBypass = new VRFSelectionCanvas.Model.PointModel(p2_k.X, p1_k.Y);
                        var vBypass = new VRFSelectionCanvas.Model.PointModel(p1_k.X, p2_k.Y);

                        double dxGap = Math.Abs(p2_k.X - p1_k.X);
                        double dyGap = Math.Abs(p2_k.Y - p1_k.Y);

                        bool hBypass_valid = dxGap >= 50;
                        bool vBypass_valid = dyGap >= 50;

                        // The horizontal-first corner is taken whenever the X gap is at least 50,
                        // and the vertical-first corner whenever only the Y gap is. Neither is
                        // tested for collisions.
                        if (hBypass_valid)
                        {
                            allPathPoints.Insert(k + 1, hBypass);
                            bypassAddedCount += 1;
                            hasChanges = true;
                            break; 
                        }
                        else if (vBypass_valid)
                        {
                            allPathPoints.Insert(k + 1, vBypass);
                            bypassAddedCount += 1;
                            hasChanges = true;
                            break; 
                        }
                        else
                        {
                            // 水平和垂直间距均小于 50mm，无法直接插入拐点，改用 50 偏移绕行
                            double offset = 50.0;
                            // The detour first steps 50 away from p2 in Y, then goes 50 past p2 in
                            // X. For p1 (0,0) and p2 (30,20), targetY is -50 and farX is 80,
                            // giving (0,-50), (80,-50), (80,20) and then p2. If a gap is under
                            // 0.1, the step is taken from p1 instead.
                            double targetY = dyGap > 0.1 ? p1_k.Y + (p2_k.Y > p1_k.Y ? -offset : offset) : p1_k.Y - offset;
                            double farX = dxGap > 0.1 ? p2_k.X + (p2_k.X >= p1_k.X ? offset : -offset) : p1_k.X + offset;

                            var ob_v = new VRFSelectionCanvas.Model.PointModel(p1_k.X, targetY);
                            var ob_h = new VRFSelectionCanvas.Model.PointModel(farX, targetY);
                            var ob_v2 = new VRFSelectionCanvas.Model.PointModel(farX, p2_k.Y);

                            // Detour legs are checked with clearance 50, smaller than the 100 used
                            // for the trunk link.
                            bool safe1 = !VRFSelectionCanvas.Helpers.GeometricCalculationHelper.IsAnySegmentIntersectingDevice(p1_k, ob_v, localDevices, null, 50, groupRects) &&
                                         !VRFSelectionCanvas.Helpers.GeometricCalculationHelper.IsAnySegmentIntersectingDevice(ob_v, ob_h, localDevices, null, 50, groupRects) &&
                                         !VRFSelectionCanvas.Helpers.GeometricCalculationHelper.IsAnySegmentIntersectingDevice(ob_h, ob_v2, localDevices, null, 50, groupRects) &&
                                         !VRFSelectionCanvas.Helpers.GeometricCalculationHelper.IsAnySegmentIntersectingDevice(ob_v2, p2_k, localDevices, null, 50, groupRects);

                            if (safe1)
                            {
                                allPathPoints.Insert(k + 1, ob_v2);
                                allPathPoints.Insert(k + 1, ob_h);
                                // Inserting at k+1 in reverse order leaves the points in path
                                // order: ob_v, ob_h, ob_v2.
                                allPathPoints.Insert(k + 1, ob_v);
                                bypassAddedCount += 3;
                            }
                            else
                            {
                                // 反向偏离也试一下（兜底）
                                double targetY_back = p1_k.Y + (p2_k.Y > p1_k.Y ? offset : -offset);
                                // This is the mirrored detour. For the same p1 (0,0) and p2
                                // (30,20), it goes through (0,50), (-20,50) and (-20,20).
                                double farX_back = p2_k.X + (p2_k.X >= p1_k.X ? -offset : offset);
                                var ob_v_b = new VRFSelectionCanvas.Model.PointModel(p1_k.X, targetY_back);
                                var ob_h_b = new VRFSelectionCanvas.Model.PointModel(farX_back, targetY_back);
                                var ob_v2_b = new VRFSelectionCanvas.Model.PointModel(farX_back, p2_k.Y);

                                bool safe2 = !VRFSelectionCanvas.Helpers.GeometricCalculationHelper.IsAnySegmentIntersectingDevice(p1_k, ob_v_b, localDevices, null, 50, groupRects) &&
                                             !VRFSelectionCanvas.Helpers.GeometricCalculationHelper.IsAnySegmentIntersectingDevice(ob_v_b, ob_h_b, localDevices, null, 50, groupRects) &&
                                             !VRFSelectionCanvas.Helpers.GeometricCalculationHelper.IsAnySegmentIntersectingDevice(ob_h_b, ob_v2_b, localDevices, null, 50, groupRects) &&
                                             !VRFSelectionCanvas.Helpers.GeometricCalculationHelper.IsAnySegmentIntersectingDevice(ob_v2_b, p2_k, localDevices, null, 50, groupRects);

                                if (safe2)
                                {
                                    allPathPoints.Insert(k + 1, ob_v2_b);
                                    allPathPoints.Insert(k + 1, ob_h_b);
                                    allPathPoints.Insert(k + 1, ob_v_b);
                                    bypassAddedCount += 3;
                                }
                                else
                                {
                                    // When both detours collide, a single corner is inserted on
                                    // the side of the larger gap, without a collision check.
                                    var fallbackPoint = dxGap >= dyGap ? hBypass : vBypass;
                                    allPathPoints.Insert(k + 1, fallbackPoint);
                                    bypassAddedCount += 1;
                                }
                            }
                            // The key is recorded whichever of the three outcomes was used, so
                            // this diagonal is not handled again on a later pass.
                            processedSegments.Add(segKey);
                            hasChanges = true;
                            break;
                        }
                    }
                    k++;
                }

                // 每轮结束后移除共线点
                VRFSelectionCanvas.Helpers.GeometricCalculationHelper.RemoveCollinearPoints(allPathPoints);
            }

            // ========== 第四步：消除双重回折 Z字 与 穿过台阶 ==========
            int zsologeCounter = 0;
            // Each round cuts out at most one loop and then rescans. Rounds stop when nothing
            // changes, or after 300 rounds.
            bool changedZso = true;
            while (changedZso && zsologeCounter < 300)
            {
                changedZso = false;
                zsologeCounter++;

                // Segment start is paired with every axis-aligned segment that begins at least two
                // points later. Adjacent segments already share a point, so they are never paired.
                for (int start = 0; start < allPathPoints.Count - 1 ; start++)
                {
                    if (changedZso) break;

                    var p1 = allPathPoints[start];
                    var p2 = allPathPoints[start + 1];

                    bool isHSeg1 = Math.Abs(p1.Y - p2.Y) < 0.1;
                    bool isVSeg1 = Math.Abs(p1.X - p2.X) < 0.1;
                    if (!isHSeg1 && !isVSeg1) continue;

                    // 寻找与之相交的垂直线段 (需要间隔一个点)
                    for (int end = start + 2; end < allPathPoints.Count - 1; end++)
                    {
                        var p3 = allPathPoints[end];
                        var p4 = allPathPoints[end + 1];

                        bool isHSeg2 = Math.Abs(p3.Y - p4.Y) < 0.1;
                        bool isVSeg2 = Math.Abs(p3.X - p4.X) < 0.1;
                        if (!isHSeg2 && !isVSeg2) continue;

                        // Only perpendicular pairs can cross at a single point, so pairs with the
                        // same direction are skipped.
                        if (isHSeg1 == isHSeg2) continue; // 方向相同

                        double crossX, crossY;

                        if (isHSeg1)
                        {
                            // 第一段为横线，第二段为竖线
                            crossY = p1.Y;
                            crossX = p3.X;
                            double left1 = Math.Min(p1.X, p2.X), right1 = Math.Max(p1.X, p2.X);
                            double top2 = Math.Min(p3.Y, p4.Y), bottom2 = Math.Max(p3.Y, p4.Y);
                            // The crossing point must fall within both segments' extents, with a
                            // tolerance of 0.1.
                            if (crossX < left1 - 0.1 || crossX > right1 + 0.1) continue; // 不相交
                            if (crossY < top2 - 0.1 || crossY > bottom2 + 0.1) continue; // 不相交
                        }
                        else
                        {
                            // 第一段为竖线，第二段为横线
                            crossX = p1.X;
                            crossY = p3.Y;
                            double top1 = Math.Min(p1.Y, p2.Y), bottom1 = Math.Max(p1.Y, p2.Y);
                            double left2 = Math.Min(p3.X, p4.X), right2 = Math.Max(p3.X, p4.X);
                            if (crossY < top1 - 0.1 || crossY > bottom1 + 0.1) continue; // 不相交
                            if (crossX < left2 - 0.1 || crossX > right2 + 0.1) continue; // 不相交
                        }
                        
                        // 计算被跨越路径的包围盒周长
                        double minX = crossX, maxX = crossX, minY = crossY, maxY = crossY;
                        // The box covers the crossing point and every point from start+1 to end,
                        // which is the stretch of path the shortcut would skip.
                        for (int mid = start + 1; mid <= end; mid++)
                        {
                            var midP = allPathPoints[mid];
                            if (midP.X < minX) minX = midP.X;
                            if (midP.X > maxX) maxX = midP.X;
                            if (midP.Y < minY) minY = midP.Y;
                            if (midP.Y > maxY) maxY = midP.Y;
                        }

                        // Example path: (0,0), (100,0), (100,100), (50,100), (50,-50). Segment 0
                        // crosses segment 3 at (50,0). The box runs from 50 to 100 in X and 0 to
                        // 100 in Y, so its perimeter is 300.
                        double spidalLen = 2 * ((maxX - minX) + (maxY - minY));

                        // In that example, 300 is within the limit, so (100,0), (100,100) and
                        // (50,100) are replaced by (50,0), and the path becomes (0,0), (50,0),
                        // (50,-50). Loops whose box perimeter is over 2000 are kept.
                        if (spidalLen <= 2000.0) // 不超过 2000mm 可以直接消融 Z 字连接
                        {
                            int removable = end - start;
                            // end - start points are removed, all at index start+1, because each
                            // removal shifts the next point down into that slot.
                            for (int rm = 0; rm < removable; rm++) allPathPoints.RemoveAt(start + 1);

                            allPathPoints.Insert(start + 1, new VRFSelectionCanvas.Model.PointModel(crossX, crossY));
                            changedZso = true;
                            break;
                        }
                    }
                }
                VRFSelectionCanvas.Helpers.GeometricCalculationHelper.RemoveCollinearPoints(allPathPoints);
            }

            // ========== 第五步：消除台阶拐角（中间微小干扰） ==========
            int resoStepLimit = 100;
            int countStep = 0;
            bool changedStep = true;
            // Each round first removes reversals and then handles short segments. Rounds repeat
            // while anything changed, up to 100 rounds.
            while (changedStep && countStep < resoStepLimit)
            {
                changedStep = false;
                countStep++;

                // 移除同一直线上的回折点
                for (int i = 1; i < allPathPoints.Count - 1; i++)
                {
                    var prev = allPathPoints[i - 1];
                    var curr = allPathPoints[i];
                    var next = allPathPoints[i + 1];

                    bool isPrevHor = Math.Abs(prev.Y - curr.Y) < 0.1;
                    bool isPrevVer = Math.Abs(prev.X - curr.X) < 0.1;
                    bool isNextHor = Math.Abs(curr.Y - next.Y) < 0.1;
                    bool isNextVer = Math.Abs(curr.X - next.X) < 0.1;

                    bool isReturnStep = false;
                    if (isPrevHor && isNextHor) // 横线回折
                    {
                        // A negative product means the path turns back along the same line. For
                        // prev (0,0), curr (100,0), next (40,0), the product is 100 × -60, so curr
                        // is dropped and the path runs (0,0) to (40,0).
                        if ((curr.X - prev.X) * (next.X - curr.X) < -0.1) isReturnStep = true;
                    }
                    else if (isPrevVer && isNextVer) // 竖线回折
                    {
                        if ((curr.Y - prev.Y) * (next.Y - curr.Y) < -0.1) isReturnStep = true;
                    }

                    if (isReturnStep)
                    {
                        allPathPoints.RemoveAt(i); // 移除中间点
                        changedStep = true;
                        // Stepping back makes the point that moved into slot i get checked against
                        // its new neighbours.
                        i--; // 步进避免跳过
                    }
                }

                // ================ 步骤 D：消除长度过短（< 50mm）的花边（凸起或凹陷） ================
                // 寻找短线段
                List<int> shortIndices = new List<int>();
                // Scanning starts at 1, so the first segment is never treated as short. Only
                // axis-aligned segments under 50 long are collected.
                for (int i = 1; i < allPathPoints.Count - 1; i++)
                {
                    var p1s = allPathPoints[i];
                    var p2s = allPathPoints[i + 1];

                    if (Math.Abs(p1s.X - p2s.X) < 0.1 || Math.Abs(p1s.Y - p2s.Y) < 0.1)
                    {
                        double segLenShort = Math.Sqrt(Math.Pow(p2s.X - p1s.X, 2) + Math.Pow(p2s.Y - p1s.Y, 2));
                        if (segLenShort < 50.0) shortIndices.Add(i);
                    }
                }

                if (shortIndices.Count > 0)
                {
                    var handledIndices = new HashSet<int>();
                    var blockedIndices = new HashSet<int>();
                    foreach (int si in shortIndices.OrderBy(x => x))
                    {
                        // A segment is skipped when either of its ends is already scheduled for
                        // removal, or when its start was locked by an earlier move in this round.
                        if (handledIndices.Contains(si) || handledIndices.Contains(si + 1)) continue;
                        if (blockedIndices.Contains(si)) continue; // 本轮已发生平移的点受牵连，不能作为合并/平移起始点

                        var ps_left = allPathPoints[si];
                        var ps_right = allPathPoints[si + 1];
                        int n = allPathPoints.Count;

                        bool hasLeft = si > 0;
                        bool hasRight = si + 2 < n;

                        // hasLeft always holds because si is at least 1. hasRight fails only for
                        // the last segment, whose far point, the path's end point, is then
                        // scheduled for removal.
                        if (!hasLeft || !hasRight)
                        {
                            handledIndices.Add(si + 1);
                            changedStep = true;
                            continue;
                        }

                        var pl = allPathPoints[si - 1];
                        var pr = allPathPoints[si + 2];

                        double dlShort = Math.Sqrt(Math.Pow(ps_left.X - pl.X, 2) + Math.Pow(ps_left.Y - pl.Y, 2));
                        double drShort = Math.Sqrt(Math.Pow(ps_right.X - pr.X, 2) + Math.Pow(ps_right.Y - pr.Y, 2));

                        // isShortHor is true when both ends share X, which is when the short
                        // segment is vertical.
                        bool isShortHor = Math.Abs(ps_left.X - ps_right.X) < 0.1;
                        // The side whose neighbouring segment is shorter or equal is tried first,
                        // and the other side only if that fails.
                        bool preferLeft = dlShort <= drShort;

                        // 优先尝试将较短一侧的段平行平移，以实现最终的合并
                        bool movedPreferred = preferLeft ? TryTranslateAndCheckCollision(si, preferLeft, isShortHor, allPathPoints, localDevices, 100.0, groupRects) : TryTranslateAndCheckCollision(si, preferLeft, isShortHor, allPathPoints, localDevices, 100.0, groupRects);
                        bool isHandled = movedPreferred;

                        if (!isHandled)
                        {
                            isHandled = TryTranslateAndCheckCollision(si, !preferLeft, isShortHor, allPathPoints, localDevices, 100.0, groupRects);
                        }

                        // On success, point si+1 is scheduled for removal. The two indices on the
                        // side that was tried are locked until the next round recomputes the
                        // indices.
                        if (isHandled)
                        {
                            // 若执行了滑动 (Sliding Elimination)，则当前滑块 si 与 si+1 将发生合拢消失
                            changedStep = true;
                            handledIndices.Add(si + 1);

                            // 移动区块内的所有点已受牵连，将其锁定，直到下一轮重新计算
                            bool movedLeft = movedPreferred ? preferLeft : !preferLeft;
                            if (movedLeft)
                            {
                                blockedIndices.Add(si);
                                blockedIndices.Add(si - 1);
                            }
                            else
                            {
                                blockedIndices.Add(si + 1);
                                blockedIndices.Add(si + 2);
                            }
                        }
                    }
                    // Points are removed from the highest index down, so the indices still to be
                    // removed stay valid.
                    foreach (int idx in handledIndices.OrderByDescending(x => x))
                    {
                        if (idx >= 0 && idx < allPathPoints.Count)
                        {
                            allPathPoints.RemoveAt(idx);
                        }
                        changedStep = true;
                    }
                }
                // Run at the end of every round, so the next round's reversal and short-segment
                // checks see the reduced list.
                VRFSelectionCanvas.Helpers.GeometricCalculationHelper.RemoveCollinearPoints(allPathPoints);
            }

            // 创建管道点集
            var points = new ObservableCollection<VRFSelectionCanvas.Model.PointModel>(allPathPoints);
            //3.生成管道数据
            var pipe = new VRFSelectionCanvas.DeviceVmPipe(points, pipedata);
            //方式一：绘制连线
            vmDrawing.AddDeviceToCanvas(pipe, vmCanvas);
            //三、设置室内外机与总管的连线
            ConnectSelectedDevicesAndSelectedMainPipe(deviceVms, pipe);
        }

        #endregion
    }
}
