/*
 * Provides stateless geometry routines for a WPF pipe-layout canvas, working on PointModel, Point
 * and DeviceVm rectangles: distances, bearings, projections, polygon measures, and builders that
 * turn a set of devices into an orthogonal trunk polyline. The trunk builders follow one flow.
 * Devices are ordered greedily, either one by one or after GroupDevicesByProximity and
 * SortGroupsByArrangement. Each device or group gets an OffsetEdge lying offsetDistance outside
 * its rectangle, FindOptimalCrossingPoints picks where consecutive edges join, and ManhattanRoute
 * fills the gaps with L-shaped runs that detour around padded device and group rectangles.
 * Quick-connect helpers project device connectors onto an existing main pipe to choose the device
 * to attach first; FindIntersectionsWithPerpendicularLine also writes the winning connector
 * position back onto the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using System.Collections.ObjectModel;

namespace VRFSelectionCanvas.Helpers
{
    /// <summary>
    /// 几何计算的辅助类
    /// </summary>
    public static class GeometricCalculationHelper
    {
        /// <summary>
        /// 判断是否两个点在X轴相距较远
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns>true:相距较远 false:相距较近</returns>
        public static bool IsXOverY(PointModel p1, PointModel p2)
        {
            // Compares the horizontal gap with the vertical gap; equal gaps return false. For
            // (0,0) and (30,20) the X gap 30 exceeds 20, so the result is true; for (0,0) and
            // (20,20) it is false.
            return Math.Abs(p1.X - p2.X) > Math.Abs(p1.Y - p2.Y);
        }


        /// <summary>
        /// 获取快速连接时选中设备用于计算的点
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<PointModel> GetPointsOfQuickConnectSeletedDevices()
        {
            ObservableCollection<PointModel> Points = new ObservableCollection<PointModel>();

            return Points;
        }






        /// <summary>
        /// 射线法寻找距离参考点最小的点  当折线上存在点与参考点x或Y坐标相同时 从这些点中选择距离最小的
        /// </summary>
        /// <param name="polyline">折线</param>
        /// <param name="pm">参考点</param>
        /// <returns></returns>
        public static Point GetClosestIntersection(List<Point> polyline, Point pm)
        {
            // Returns the point nearest pm among the places where the polyline meets the
            // horizontal and vertical lines through pm. When there are none, it returns the
            // nearest polyline vertex instead.
            double minDistance = 0;

            // Segments lying exactly on either line add both their endpoints, so the list can hold
            // duplicates. Duplicates do not change which point is nearest.
            List<Point> intersections = new List<Point>();
            intersections.AddRange(FindIntersectionsWithHorizontalLine(polyline, pm.Y));
            intersections.AddRange(FindIntersectionsWithVerticalLine(polyline, pm.X));

            // Fallback when neither line meets the polyline. Example: pm (0,0) and polyline
            // (5,5)→(10,5) cross neither y 0 nor x 0, so the vertex (5,5), about 7.07 away, is
            // returned.
            if (intersections.Count == 0)
            {
                Point closestPoint = polyline[0];
                minDistance = CalculateDistance(pm, closestPoint);

                for (int i = 1; i < polyline.Count; i++)
                {
                    double dist = CalculateDistance(pm, polyline[i]);
                    if (dist < minDistance)
                    {
                        minDistance = dist;
                        closestPoint = polyline[i];
                    }
                }
                return closestPoint;
            }
            else
            {
                // Only a strictly smaller distance replaces the current best, so ties keep the
                // earlier point. Example: polyline (-10,5)→(10,5) with pm (0,0) meets x 0 at
                // (0,5), which is returned at distance 5.
                Point closestPoint = intersections[0];
                minDistance = CalculateDistance(pm, closestPoint);
                foreach (var point in intersections)
                {
                    double dist = CalculateDistance(pm, point);
                    if (dist < minDistance)
                    {
                        minDistance = dist;
                        closestPoint = point;
                    }
                }
                return closestPoint;
            }
        }




        public static int GetIndexOfPointOnLine(ObservableCollection<PointModel> Points, PointModel insertPipe, double Accuracy)
        {
            int IndexOfPointOnLine = -1;
            // Scans the segments in order and returns the index of the end vertex of the first
            // segment that holds insertPipe within Accuracy. A hit on Points[0]→Points[1]
            // therefore yields 1, and -1 means no segment matched. A point exactly on vertex
            // Points[1] matches the earlier segment, so it also yields 1.
            for (int i = 1; i < Points.Count; i++)
            {
                if (IsPointOnLineSegment(insertPipe, Points[i - 1], Points[i], Accuracy))
                {
                    IndexOfPointOnLine = i;
                    break;
                }
            }
            return IndexOfPointOnLine;
        }


        //是否两个点位置重合
        public static bool GetResultOfTwoPointEqual(PointModel pA, PointModel pB)
        {
            // Exact floating-point equality with no tolerance, so points that differ by 1e-9 count
            // as different.
            return pA.X == pB.X && pA.Y == pB.Y;
        }






        /// <summary>
        /// 使用距离之和判断是否点在线段上
        /// </summary>
        /// <param name="point"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="Accuracy">误差</param>
        /// <returns></returns>
        public static bool IsPointOnLineSegment(PointModel point, PointModel start, PointModel end, double Accuracy)
        {
            // A point is on the segment when its distances to the two ends add up to the segment
            // length; any step off the segment makes the sum larger. Example: start (0,0), end
            // (10,0) and point (5,1) give 2×√26 ≈ 10.198, an error of 0.198. That fails at
            // Accuracy 0.1 but passes at 0.2. A point beyond an end, such as (12,0), fails by
            // twice its overshoot (12 + 2 − 10 = 4).
            double Len1 = GetDistanceBetweenPoints(point, start);
            double Len2 = GetDistanceBetweenPoints(point, end);
            double len = GetDistanceBetweenPoints(start, end);
            double error = Math.Abs(Len1 + Len2 - len);
            return error <= Accuracy; // 点在线段上的话误差 0，可根据需求调整
        }





        /// <summary>
        /// 去除共线的中间点
        /// </summary>
        public static void RemoveCollinearPoints(List<PointModel> points, double accuracy = 1e-1)
        {
            // Edits the caller's list in place. After a removal i is not advanced, so the new
            // middle point is tested against the same predecessor. For (0,0),(5,0),(10,0),(10,5)
            // the point (5,0) is removed, and (10,0) is then kept as a corner. Lists with fewer
            // than three points are left unchanged. A middle point that doubles back past a
            // neighbour is not between them, so it stays.
            int i = 1;
            while (i < points.Count - 1)
            {
                if (IsPointOnLineSegment(points[i], points[i - 1], points[i + 1], accuracy))
                {
                    points.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }






        public static double GetDistanceBetweenPoints(PointModel point1, PointModel point2)
        {
            double dx = point1.X - point2.X;
            double dy = point1.Y - point2.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }







        /// <summary>
        /// 获取设备列表的中心点
        /// </summary>
        /// <param name="devices"></param>
        /// <returns></returns>
        public static PointModel GetAbsoluteCenterPointOfDevices(List<DeviceVm> devices)
        {
            // Takes the midpoint of the extreme Left and Top values and ignores device sizes, so
            // the result is the centre of the box spanned by the devices' top-left corners.
            // Devices at Left 0 and 200, each 100 wide, give X 100 here but 150 from
            // GetCenterPointOfDevices. An empty list makes LINQ Min throw
            // InvalidOperationException.
            double CenterLeft = (devices.Min(item => item.Left) + devices.Max(item => item.Left)) / 2;
            double CenterTop = (devices.Min(item => item.Top) + devices.Max(item => item.Top)) / 2;
            return new PointModel(CenterLeft, CenterTop, PointStatus.IsFree);
        }




        /// <summary>
        /// 获取设备列表的中心点
        /// </summary>
        /// <param name="devices"></param>
        /// <returns></returns>
        public static PointModel GetCenterPointOfDevices(List<DeviceVm> devices)
        {
            // Centre of the full bounding box, widths and heights included. Left 0 and 200 with
            // width 100 give (0 + 300) / 2 = 150. An empty list throws from Min, as above.
            double CenterLeft = (devices.Min(item => item.Left) + devices.Max(item => item.Left + item.ItemWidth)) / 2;
            double CenterTop = (devices.Min(item => item.Top) + devices.Max(item => item.Top + item.ItemHeight)) / 2;
            return new PointModel(CenterLeft, CenterTop, PointStatus.IsFree);
        }




        /// <summary>
        /// 按阵列方式排序设备（按距离衔接，形成平滑路径）
        /// </summary>
        public static List<DeviceVm> SortDevicesByArrangement(List<DeviceVm> devices, PointModel startReference = null, bool startFromFarthest = false)
        {
            // Null or empty input returns a new empty list. Otherwise the result is a new list
            // holding every input device once, and the input list is not modified.
            if (devices == null || devices.Count == 0)
                return new List<DeviceVm>();

            // The longer side of the bounding box sets the layout axis, and equal sides count as
            // horizontal. The axis matters only when no startReference is given, where it decides
            // whether the leftmost or the topmost centre starts the chain.
            double widthRange = devices.Max(d => d.Left + d.ItemWidth) - devices.Min(d => d.Left);
            double heightRange = devices.Max(d => d.Top + d.ItemHeight) - devices.Min(d => d.Top);
            bool isPrimaryXLayout = widthRange >= heightRange;

            if (devices.Count <= 1)
                return new List<DeviceVm>(devices);

            List<DeviceVm> remainingDevices = new List<DeviceVm>(devices);
            List<DeviceVm> sortedList = new List<DeviceVm>();

            // 1 寻找起始点
            int startIndex = 0;
            // With a reference point, the start device is chosen by Manhattan distance from its
            // centre to the reference. The nearest device is taken normally, or the farthest when
            // startFromFarthest is set, so the chain can begin at its far end. Ties keep the lower
            // index because only a strictly better distance replaces the choice.
            if (startReference != null)
            {
                if (startFromFarthest)
                {
                    // 从选择的设备链中选择最远端（需要反向）
                    double maxDist = double.MinValue;
                    for (int i = 0; i < remainingDevices.Count; i++)
                    {
                        PointModel center = remainingDevices[i].GetCenterPositionPoint();
                        double dist = Math.Abs(center.X - startReference.X) + Math.Abs(center.Y - startReference.Y);
                        if (dist > maxDist)
                        {
                            maxDist = dist;
                            startIndex = i;
                        }
                    }
                }
                else
                {
                    // 选择距连接起点最近的设备链（正接）
                    double minDist = double.MaxValue;
                    for (int i = 0; i < remainingDevices.Count; i++)
                    {
                        PointModel center = remainingDevices[i].GetCenterPositionPoint();
                        double dist = Math.Abs(center.X - startReference.X) + Math.Abs(center.Y - startReference.Y);
                        if (dist < minDist)
                        {
                            minDist = dist;
                            startIndex = i;
                        }
                    }
                }
            }
            else
            {
                // 从最左/最上开始（正接）
                double minCoord = double.MaxValue;
                // Without a reference, the device whose centre is smallest on the layout axis
                // starts. For a wide layout with centre X values 50, 300 and 20, the device at 20
                // is chosen.
                for (int i = 0; i < remainingDevices.Count; i++)
                {
                    double coord = isPrimaryXLayout ? (remainingDevices[i].Left + remainingDevices[i].ItemWidth / 2) : (remainingDevices[i].Top + remainingDevices[i].ItemHeight / 2);
                    if (coord < minCoord)
                    {
                        minCoord = coord;
                        startIndex = i;
                    }
                }
            }

            sortedList.Add(remainingDevices[startIndex]);
            remainingDevices.RemoveAt(startIndex);

            // 2 贪心：每次选距当前链尾部最近的设备
            while (remainingDevices.Count > 0)
            {
                // Nearest-neighbour chaining: each step appends the remaining device whose centre
                // is closest to the last appended one, and ties keep the lower index. Squared
                // distance orders candidates the same way as distance, so no square root is
                // needed. Example: centres at X 0, 100 and 50, starting at 0, are chained 0, 50,
                // 100. The choice is local at each step, and n devices take about n²/2
                // comparisons.
                DeviceVm lastDevice = sortedList[sortedList.Count - 1];
                PointModel lastCenter = lastDevice.GetCenterPositionPoint();

                int nearestIndex = 0;
                double nearestDistSq = double.MaxValue;

                for (int i = 0; i < remainingDevices.Count; i++)
                {
                    PointModel candidateCenter = remainingDevices[i].GetCenterPositionPoint();
                    // 使用欧式距离平方作为排序依据
                    double dx = lastCenter.X - candidateCenter.X;
                    double dy = lastCenter.Y - candidateCenter.Y;
                    double distSq = dx * dx + dy * dy;

                    if (distSq < nearestDistSq)
                    {
                        nearestDistSq = distSq;
                        nearestIndex = i;
                    }
                }

                sortedList.Add(remainingDevices[nearestIndex]);
                remainingDevices.RemoveAt(nearestIndex);
            }

            return sortedList;
        }

        /// <summary>
        /// 根据排序后的设备链生成主管几何路径点
        /// Left side: (FixedCoord, MinCoord) → (FixedCoord, MaxCoord) - 垂直路径
        /// Top/Bottom side: (MinCoord, FixedCoord) → (MaxCoord, FixedCoord) - 水平路径
        /// </summary>
        public static List<PointModel> GenerateMainPipeTrunk(List<DeviceVm> sortedDevices, double offsetDistance, PointModel offsetReference)
        {
            // Returns an empty list for null or empty input. Otherwise the trunk is assembled from
            // per-device edges, crossing pairs and Manhattan routes.
            List<PointModel> trunkPoints = new List<PointModel>();
            if (sortedDevices == null || sortedDevices.Count == 0) return trunkPoints;

            // The offset is clamped to at least 100, so a smaller, zero or negative offsetDistance
            // still keeps the trunk 100 units clear of each device.
            offsetDistance = Math.Max(offsetDistance, 100);

            // 1. 采集每个设备的偏置边 (OffsetEdge)
            List<OffsetEdge> edges = new List<OffsetEdge>();
            // Each device contributes one OffsetEdge, placed from the offset between its centre
            // and its connection point. A horizontal component at least as large as the vertical
            // one gives a vertical edge at offsetDistance beyond the left or right side, spanning
            // the device height plus offsetDistance at each end. Example: a device at Left 0, Top
            // 0, 200×100, offset 100, with the connection to the right, gives FixedCoord 300 and
            // range -100..200.
            foreach (var device in sortedDevices)
            {
                PointModel center = device.GetCenterPositionPoint();
                PointModel connect = device.GetConnectionPositionPoint();
                double dx = connect.X - center.X;
                double dy = connect.Y - center.Y;

                OffsetEdge edge = new OffsetEdge { Device = device };

                if (Math.Abs(dx) >= Math.Abs(dy)) // Left/Right 方向
                {
                    edge.IsVertical = true;
                    edge.FixedCoord = dx >= 0 ? device.Left + device.ItemWidth + offsetDistance : device.Left - offsetDistance;
                    edge.MinCoord = device.Top - offsetDistance;
                    edge.MaxCoord = device.Top + device.ItemHeight + offsetDistance;
                }
                else // Top/Bottom 方向
                {
                    edge.IsVertical = false;
                    edge.FixedCoord = dy >= 0 ? device.Top + device.ItemHeight + offsetDistance : device.Top - offsetDistance;
                    edge.MinCoord = device.Left - offsetDistance;
                    edge.MaxCoord = device.Left + device.ItemWidth + offsetDistance;
                }

                edges.Add(edge);
            }

            // 单设备：直接生成单段主管
            if (edges.Count == 1)
            {
                // A single device yields three points on its edge line: one level with the device
                // centre, the edge midpoint, and the MaxCoord end.
                var e = edges[0];
                PointModel devCenter = e.Device.GetCenterPositionPoint();
                PointModel mid = e.GetMidPoint();

                if (e.IsVertical)
                {
                    trunkPoints.Add(new PointModel(mid.X, devCenter.Y, PointStatus.IsFree));
                    trunkPoints.Add(mid);
                    trunkPoints.Add(new PointModel(mid.X, e.MaxCoord, PointStatus.IsFree));
                }
                else
                {
                    trunkPoints.Add(new PointModel(devCenter.X, mid.Y, PointStatus.IsFree));
                    trunkPoints.Add(mid);
                    trunkPoints.Add(new PointModel(e.MaxCoord, mid.Y, PointStatus.IsFree));
                }
                return trunkPoints;
            }

            // 2. 计算每对相邻偏置边的最优交汇点
            List<PointModel[]> intersections = new List<PointModel[]>();
            // One crossing pair is computed per adjacent pair of edges, in chain order. Element
            // [0] lies on the earlier edge and [1] on the later one; for perpendicular edges that
            // meet, both can be the same point.
            for (int i = 0; i < edges.Count - 1; i++)
            {
                // No group boxes are passed here, so crossings avoid only the padded device
                // rectangles.
                intersections.Add(FindOptimalCrossingPoints(edges[i], edges[i + 1], sortedDevices, offsetDistance));
            }

            // 3. 组装两端
            OffsetEdge firstEdge = edges[0];
            PointModel firstIntersection = intersections[0][0];
            // The trunk begins on the first edge's line, level with the first device's centre, and
            // then steps to the first crossing point.
            PointModel firstDevice = firstEdge.Device.GetCenterPositionPoint();

            // 起点 P0：在第一个设备的中心-偏置边的平行线上（水平或垂直方向）
            if (firstEdge.IsVertical)
                trunkPoints.Add(new PointModel(firstIntersection.X, firstDevice.Y, PointStatus.IsFree));
            else
                trunkPoints.Add(new PointModel(firstDevice.X, firstIntersection.Y, PointStatus.IsFree));

            // 添加第一个交汇点
            trunkPoints.Add(firstIntersection);

            // 4. 遍历交汇点，生成直角连线
            for (int i = 0; i < intersections.Count; i++)
            {
                PointModel current = intersections[i][0];
                PointModel nextPoint = intersections[i][1];

                if (i == 0)
                {
                    // 第一段：从初始点直接 Manhattan 路由到第一个交汇点
                    List<PointModel> seg = ManhattanRoute(current, nextPoint, sortedDevices, offsetDistance);
                    // ManhattanRoute puts its own start first, and that point is already the last
                    // trunk vertex, so copying begins at index 1 to avoid a duplicate vertex.
                    for (int j = 1; j < seg.Count; j++) trunkPoints.Add(seg[j]);
                }
                else
                {
                    // 非第一个交汇点：先从前一个点到当前点，然后到交汇点
                    PointModel prev = trunkPoints[trunkPoints.Count - 1];
                    // For later pairs the trunk ends at the previous pair's point on edge i, while
                    // this pair leaves the same edge from a possibly different position. The two
                    // are joined only when they differ by more than 0.1 on an axis, which avoids
                    // zero-length segments.
                    if (Math.Abs(prev.X - current.X) > 0.1 || Math.Abs(prev.Y - current.Y) > 0.1)
                    {
                        List<PointModel> segConnect = ManhattanRoute(prev, current, sortedDevices, offsetDistance);
                        for (int j = 1; j < segConnect.Count; j++) trunkPoints.Add(segConnect[j]);
                    }

                    List<PointModel> seg = ManhattanRoute(current, nextPoint, sortedDevices, offsetDistance);
                    for (int j = 1; j < seg.Count; j++) trunkPoints.Add(seg[j]);
                }
            }

            // 5. 收尾端点（两端各 1 点）
            OffsetEdge lastEdge = edges[edges.Count - 1];
            // The trunk closes at one end of the last edge, chosen away from where the last
            // crossing arrives.
            PointModel lastIntersection = intersections[intersections.Count - 1][1];
            PointModel lastDevice = lastEdge.Device.GetCenterPositionPoint();

            if (lastEdge.IsVertical)
            {
                // 终点取偏置边的端点（MaxCoord 或 MinCoord）
                double lastX = lastIntersection.Y < lastDevice.Y
                    ? lastEdge.MaxCoord
                    : lastEdge.MinCoord;
                // For a vertical last edge, a crossing above the device centre (smaller Y) leads
                // to MaxCoord, and one at or below it leads to MinCoord. The chosen value becomes
                // the Y of the final point.
                trunkPoints.Add(new PointModel(lastIntersection.X, lastX, PointStatus.IsFree));
            }
            else
            {
                // 终点取偏置边的端点（MaxCoord 或 MinCoord）
                double lastY = lastIntersection.X < lastDevice.X
                    ? lastEdge.MaxCoord
                    : lastEdge.MinCoord;
                // Mirror case for a horizontal last edge: a crossing left of the device centre
                // ends at MaxCoord, otherwise at MinCoord, and the chosen value becomes the X of
                // the final point.
                trunkPoints.Add(new PointModel(lastY, lastIntersection.Y, PointStatus.IsFree));
            }

            return trunkPoints;
        }

        /// <summary>
        /// 使用简单公式生成落地机主管路径
        /// 公式：固定值 + 最小值 + 最大值 进行绘制
        /// </summary>
        /// <param name="sortedDevices">排序后的设备列表</param>
        /// <param name="offsetDistance">管路偏移距离</param>
        /// <param name="offsetReference">偏移参考点</param>
        /// <returns>主管路径点列表</returns>
        public static List<PointModel> GenerateOutdoorStraightTrunk(List<DeviceVm> sortedDevices, double offsetDistance, PointModel offsetReference)
        {
            // Builds one straight run along a single offset side of the whole group's bounding
            // box, whatever the number of devices. Null or empty input returns an empty list.
            List<PointModel> trunkPoints = new List<PointModel>();
            if (sortedDevices == null || sortedDevices.Count == 0) return trunkPoints;

            // The same lower bound of 100 applies to the offset as in GenerateMainPipeTrunk.
            offsetDistance = Math.Max(offsetDistance, 100);

            // 1. 计算总体边界框 (Bounding Box)
            double minLeft = sortedDevices.Min(d => d.Left);
            double maxRight = sortedDevices.Max(d => d.Left + d.ItemWidth);
            double minTop = sortedDevices.Min(d => d.Top);
            double maxBottom = sortedDevices.Max(d => d.Top + d.ItemHeight);

            // 2. 计算偏移参考中心点
            double centerX = (minLeft + maxRight) / 2;
            // The centre of the bounding box is what offsetReference is compared against when
            // choosing the side and the point order.
            double centerY = (minTop + maxBottom) / 2;

            // 3. 确定主轴方向
            // 如果宽度 > 高度，则主轴为水平方向 (IsPrimaryX = true)
            // 否则主轴为垂直方向 (IsPrimaryX = false)
            bool isPrimaryXLayout = (maxRight - minLeft) > (maxBottom - minTop);

            // 4. 确定偏移方向 (根据参考点决定线在哪一侧)
            bool isOffsetDirectionTop;
            bool isOffsetDirectionRight;

            // The layout test above uses strict >, so a square box counts as vertical, whereas
            // SortDevicesByArrangement uses >=. Only one direction flag matters in each layout;
            // the other is set to a constant. Example: box X 0..400, Y 0..100, offset 100 and
            // reference (200,-50) give a horizontal layout. The reference Y -50 is above the
            // centre Y 50, so the line goes below the box.
            if (isPrimaryXLayout)
            {
                // 主轴: 水平 (Horizon) -> 偏移: 垂直 (Top/Bottom)
                // 参考点 Y 在中心点上方时为 true（偏移到设备组下侧），否则为 false（偏移到上侧）
                isOffsetDirectionRight = false;
                isOffsetDirectionTop = offsetReference.Y < centerY;
            }
            else
            {
                // 主轴: 垂直 (Vertical) -> 偏移: 水平 (Left/Right)
                // 参考点 X 在中心点左侧时为 true（偏移到设备组右侧），否则为 false（偏移到左侧）
                isOffsetDirectionTop = true;
                isOffsetDirectionRight = offsetReference.X < centerX;
            }

            // 5. 计算最终线段的参数 (FIXED, MIN, MAX)
            double fixedCoord;
            double minCoord;
            double maxCoord;

            // Continuing the example: FixedCoord = 100 + 100 = 200 and the run spans X -100..500,
            // extending offsetDistance past the box at both ends.
            OffsetEdge Edge = new OffsetEdge();
            if (isPrimaryXLayout)
            {
                // 主轴为X (水平线)，偏移轴为Y
                Edge.IsVertical = false;
                // FIXED: Y 轴向外/内偏移
                Edge.FixedCoord = isOffsetDirectionTop
                    ? maxBottom + offsetDistance
                    : minTop - offsetDistance;

                // MIN/MAX: X 轴覆盖整个设备组并进行扩展
                Edge.MinCoord = minLeft - offsetDistance;
                Edge.MaxCoord = maxRight + offsetDistance;
            }
            else
            {
                // 主轴为Y (垂直线)，偏移轴为X
                Edge.IsVertical = true;
                // FIXED: X 轴向外/内偏移
                Edge.FixedCoord = isOffsetDirectionRight
                    ? maxRight + offsetDistance
                    : minLeft - offsetDistance;

                // MIN/MAX: Y 轴覆盖整个设备组并进行扩展
                Edge.MinCoord = minTop - offsetDistance;
                Edge.MaxCoord = maxBottom + offsetDistance;
            }

            // 6. 生成几何路径点
            if (sortedDevices.Count == 1)
            {
                // 单设备直线连接生成：两点构成一条线
                if (Edge.IsVertical)
                {
                    // 垂直线：根据偏移方向选择起点和终点的Y值
                    bool useMinCoord = offsetReference.Y >= centerY;
                    trunkPoints.Add(new PointModel(Edge.FixedCoord,
                        useMinCoord ? Edge.MinCoord : Edge.MaxCoord, PointStatus.IsFree));
                    trunkPoints.Add(new PointModel(Edge.FixedCoord,
                        useMinCoord ? Edge.MaxCoord : Edge.MinCoord, PointStatus.IsFree));
                }
                else
                {
                    // 水平线：根据偏移方向选择起点和终点的X值
                    bool useMinCoord = offsetReference.X >= centerX;
                    // For a horizontal run, a reference at or right of the centre starts at
                    // MinCoord (left). In the example the reference X 200 equals the centre X, so
                    // the points are (-100,200) then (500,200).
                    trunkPoints.Add(new PointModel(useMinCoord ? Edge.MinCoord : Edge.MaxCoord,
                        Edge.FixedCoord, PointStatus.IsFree));
                    trunkPoints.Add(new PointModel(useMinCoord ? Edge.MaxCoord : Edge.MinCoord,
                        Edge.FixedCoord, PointStatus.IsFree));
                }
                return trunkPoints;
            }
            else
            {
                // 多设备情况：直接使用边的Min/Max值生成固定方向的直线
                if (Edge.IsVertical)
                {
                    // 垂直线：根据偏移方向选择起点和终点的Y值
                    bool useMinCoord = offsetReference.Y >= centerY;
                    trunkPoints.Add(new PointModel(Edge.FixedCoord,
                        useMinCoord ? Edge.MinCoord : Edge.MaxCoord, PointStatus.IsFree));
                    trunkPoints.Add(new PointModel(Edge.FixedCoord,
                        useMinCoord ? Edge.MaxCoord : Edge.MinCoord, PointStatus.IsFree));
                }
                else
                {
                    // 水平线：根据偏移方向选择起点和终点的X值
                    bool useMinCoord = offsetReference.X >= centerX;
                    trunkPoints.Add(new PointModel(useMinCoord ? Edge.MinCoord : Edge.MaxCoord,
                        Edge.FixedCoord, PointStatus.IsFree));
                    trunkPoints.Add(new PointModel(useMinCoord ? Edge.MaxCoord : Edge.MinCoord,
                        Edge.FixedCoord, PointStatus.IsFree));
                }
                return trunkPoints;
            }
        }

        /// <summary>
        /// 空间聚类（间隙 小于 maxGap 的设备归为一组）
        /// 迭代合并：直到没有更近的组为止
        /// </summary>
        public static List<GroupRect> GroupDevicesByProximity(List<DeviceVm> devices, double maxGap = 200)
        {
            // 初始：每个设备一组
            List<List<DeviceVm>> groups = new List<List<DeviceVm>>();
            // Each device starts in its own group, and the closest pair of groups is merged
            // repeatedly, measured by the gap between their bounding boxes. Merging stops once the
            // closest pair is at least maxGap apart. Touching or overlapping boxes have gap 0 and
            // always merge. An empty input yields an empty result.
            foreach (var d in devices)
                groups.Add(new List<DeviceVm> { d });

            // 每次找最近的两组合并，直到没有任何一对组在 maxGap 内
            bool hasMerge = true;
            while (hasMerge)
            {
                hasMerge = false;
                double bestDist = double.MaxValue;
                int bestIdxA = -1, bestIdxB = -1;

                // Every pass compares all pairs and recomputes each gap from the group members, so
                // the full run costs roughly n³ work for n devices. Ties keep the pair found
                // first.
                for (int idxA = 0; idxA < groups.Count; idxA++)
                {
                    for (int idxB = idxA + 1; idxB < groups.Count; idxB++)
                    {
                        double dist = GetBoundingBoxGap(groups[idxA], groups[idxB]);
                        if (dist < bestDist)
                        {
                            bestDist = dist;
                            bestIdxA = idxA;
                            bestIdxB = idxB;
                        }
                    }
                }

                // Example with maxGap 200: boxes at X 0..100 and X 250..350 on the same rows are
                // 150 apart and merge. A third box at X 600..700 is then 250 from the merged box
                // and stays alone. The merged group takes the earlier group's slot, so group order
                // follows first members.
                if (bestDist < maxGap)
                {
                    // 将靠后索引的组并入靠前索引的组
                    groups[bestIdxA].AddRange(groups[bestIdxB]);
                    groups.RemoveAt(bestIdxB);
                    hasMerge = true;
                }
            }

            // 计算每组的包围盒
            List<GroupRect> result = new List<GroupRect>(groups.Count);
            foreach (var group in groups)
                result.Add(GroupRect.FromDevices(group));

            return result;
        }

        /// <summary>
        /// 计算两组设备包围盒之间的最短间隙距离
        /// </summary>
        private static double GetBoundingBoxGap(List<DeviceVm> groupA, List<DeviceVm> groupB)
        {
            // On each axis the gap is the distance between the facing sides, or 0 when the ranges
            // overlap, and the two axis gaps combine as a Euclidean length. Example: A at X
            // 0..100, Y 0..100 and B at X 130..200, Y 140..200 give dx 30 and dy 40, so the gap is
            // 50.
            double aLeft = groupA.Min(d => d.Left);
            double aRight = groupA.Max(d => d.Left + d.ItemWidth);
            double aTop = groupA.Min(d => d.Top);
            double aBottom = groupA.Max(d => d.Top + d.ItemHeight);

            double bLeft = groupB.Min(d => d.Left);
            double bRight = groupB.Max(d => d.Left + d.ItemWidth);
            double bTop = groupB.Min(d => d.Top);
            double bBottom = groupB.Max(d => d.Top + d.ItemHeight);

            double dx = Math.Max(0, Math.Max(aLeft, bLeft) - Math.Min(aRight, bRight));
            double dy = Math.Max(0, Math.Max(aTop, bTop) - Math.Min(aBottom, bBottom));
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// 对组列表按阵列顺序排序（与设备阵列排序同理，但用包围盒中心点距离）
        /// </summary>
        public static List<GroupRect> SortGroupsByArrangement(List<GroupRect> groups, PointModel startReference)
        {
            // Uses the same chaining as SortDevicesByArrangement, but on bounding-box centres. The
            // start is the group nearest the reference by Manhattan distance, or the first group
            // when the reference is null. Each next group is the nearest by Euclidean distance to
            // the last one. The input list is left as it is and a new list is returned.
            if (groups == null || groups.Count == 0)
                return new List<GroupRect>();
            if (groups.Count == 1)
                return new List<GroupRect>(groups);

            List<GroupRect> result = new List<GroupRect>(groups);
            List<GroupRect> sorted = new List<GroupRect>();

            // 寻找起始组（距参考点最近的组中心点）
            int startIdx = 0;
            if (startReference != null)
            {
                double minDist = double.MaxValue;
                for (int i = 0; i < result.Count; i++)
                {
                    double dist = Math.Abs(result[i].CenterX - startReference.X) + Math.Abs(result[i].CenterY - startReference.Y);
                    if (dist < minDist)
                    {
                        minDist = dist;
                        startIdx = i;
                    }
                }
            }

            sorted.Add(result[startIdx]);
            result.RemoveAt(startIdx);

            // 贪心：每次选距最后一组中心点最近的下一个
            while (result.Count > 0)
            {
                GroupRect last = sorted[sorted.Count - 1];
                int nearestIdx = 0;
                double nearestDist = double.MaxValue;

                for (int i = 0; i < result.Count; i++)
                {
                    double dx = last.CenterX - result[i].CenterX;
                    double dy = last.CenterY - result[i].CenterY;
                    double dist = Math.Sqrt(dx * dx + dy * dy);
                    if (dist < nearestDist)
                    {
                        nearestDist = dist;
                        nearestIdx = i;
                    }
                }

                sorted.Add(result[nearestIdx]);
                result.RemoveAt(nearestIdx);
            }

            return sorted;
        }

        /// <summary>
        /// 为分组室内机生成总管路径
        /// 多设备组：沿组包围盒的偏置边走管；单设备组：使用设备自身的偏置边
        /// </summary>
        /// <param name="indoorGroupRects">输出空调组包围盒</param>
        public static List<PointModel> GenerateGroupedIndoorTrunk(
            List<DeviceVm> devices, double offsetDistance, PointModel offsetReference, PointModel sortReference,
            out List<GroupRect> indoorGroupRects)
        {
            // The out list is set before any early return, so callers always receive a list, empty
            // for null or empty input.
            indoorGroupRects = new List<GroupRect>();
            List<PointModel> trunkPoints = new List<PointModel>();
            if (devices == null || devices.Count == 0) return trunkPoints;

            offsetDistance = Math.Max(offsetDistance, 100);

            // 空间分组 + 阵列排序 + 输出
            var groups = GroupDevicesByProximity(devices);
            groups = SortGroupsByArrangement(groups, sortReference);
            // The caller receives the same sorted list that drives the routing below, so group
            // order in the output matches trunk order.
            indoorGroupRects = groups;  // 返回空调组包围盒

            // 为每个组创建偏置边
            List<OffsetEdge> edges = new List<OffsetEdge>();
            foreach (var group in groups)
            {
                OffsetEdge edge = new OffsetEdge();

                // A lone device gets an edge placed from its connection point exactly as in
                // GenerateMainPipeTrunk, with the same example values.
                if (group.DeviceCount == 1)
                {
                    // 单设备组：与 GenerateMainPipeTrunk 相同的偏置边逻辑
                    var device = group.Devices[0];
                    PointModel center = device.GetCenterPositionPoint();
                    PointModel connect = device.GetConnectionPositionPoint();
                    double dx = connect.X - center.X;
                    double dy = connect.Y - center.Y;

                    if (Math.Abs(dx) >= Math.Abs(dy)) // Left/Right 方向
                    {
                        edge.IsVertical = true;
                        edge.FixedCoord = dx >= 0 ? device.Left + device.ItemWidth + offsetDistance : device.Left - offsetDistance;
                        edge.MinCoord = device.Top - offsetDistance;
                        edge.MaxCoord = device.Top + device.ItemHeight + offsetDistance;
                    }
                    else // Top/Bottom 方向
                    {
                        edge.IsVertical = false;
                        edge.FixedCoord = dy >= 0 ? device.Top + device.ItemHeight + offsetDistance : device.Top - offsetDistance;
                        edge.MinCoord = device.Left - offsetDistance;
                        edge.MaxCoord = device.Left + device.ItemWidth + offsetDistance;
                    }
                }
                else
                {
                    // 多设备组：根据设备中心的分布范围决定主轴方向
                    double groupW = group.Devices.Max(d => d.Left + d.ItemWidth / 2) - group.Devices.Min(d => d.Left + d.ItemWidth / 2);
                    double groupH = group.Devices.Max(d => d.Top + d.ItemHeight / 2) - group.Devices.Min(d => d.Top + d.ItemHeight / 2);
                    bool isHorizontalSpread = groupW >= groupH; // 左右分布→主轴水平

                    if (isHorizontalSpread)
                    {
                        // 水平分布：根据参考点偏置到组的下侧或上侧
                        edge.IsVertical = false;
                        edge.FixedCoord = offsetReference.Y < group.CenterY ? group.Bottom + offsetDistance : group.Top - offsetDistance;
                        edge.MinCoord = group.Left - offsetDistance;
                        edge.MaxCoord = group.Right + offsetDistance;
                    }
                    else
                    {
                        // 垂直分布：根据参考点偏置到组的右侧或左侧
                        edge.IsVertical = true;
                        edge.FixedCoord = offsetReference.X < group.CenterX ? group.Right + offsetDistance : group.Left - offsetDistance;
                        edge.MinCoord = group.Top - offsetDistance;
                        edge.MaxCoord = group.Bottom + offsetDistance;
                    }
                }

                edges.Add(edge);
            }

            // 单设备组且只有一个组 → 直接取偏置边中点
            if (edges.Count == 1 && groups[0].DeviceCount == 1)
            {
                var e = edges[0];
                trunkPoints.Add(e.GetMidPoint());
            }
            // 多设备组只有一个组 → 沿偏置边生成一段主管
            else if (edges.Count == 1)
            {
                // A single multi-device group yields its whole edge as a two-point run from
                // MinCoord to MaxCoord.
                var e = edges[0];
                if (e.IsVertical)
                {
                    // 垂直偏置边
                    trunkPoints.Add(new PointModel(e.FixedCoord, e.MinCoord, PointStatus.IsFree));
                    trunkPoints.Add(new PointModel(e.FixedCoord, e.MaxCoord, PointStatus.IsFree));
                }
                else
                {
                    // 水平偏置边
                    trunkPoints.Add(new PointModel(e.MinCoord, e.FixedCoord, PointStatus.IsFree));
                    trunkPoints.Add(new PointModel(e.MaxCoord, e.FixedCoord, PointStatus.IsFree));
                }
            }
            else
            {
                // 多组：使用阵列排序后的 groups[] 做路径计算（不修改输出）
                var groupsForRouting = groups;

                // 计算每对相邻偏置边的最优交汇点
                List<PointModel[]> intersections = new List<PointModel[]>();
                for (int i = 0; i < edges.Count - 1; i++)
                {
                    // Crossing pairs are checked against both the padded device rectangles and the
                    // padded group boxes, so the connectors between edges stay out of every group
                    // box.
                    intersections.Add(FindOptimalCrossingPoints(edges[i], edges[i + 1], devices, offsetDistance, groupsForRouting));
                }

                // 第一组起点
                OffsetEdge firstEdge = edges[0];
                GroupRect firstGroup = groups[0];
                PointModel firstIntersection = intersections[0][0];

                // A single-device first group starts at its edge midpoint. A multi-device first
                // group starts at the edge end farther from the first crossing: a crossing at or
                // past the edge midpoint starts at MinCoord, otherwise at MaxCoord, so the trunk
                // covers that group's whole edge. Example: edge Y -100..500 with the crossing at Y
                // 350, at or past 200, starts at Y -100.
                if (firstGroup.DeviceCount == 1)
                {
                    trunkPoints.Add(firstEdge.GetMidPoint());
                }
                else
                {
                    // 多设备组：交点在偏置边上
                    double intersectionCoord = firstEdge.IsVertical ? firstIntersection.Y : firstIntersection.X;
                    double edgeMid = (firstEdge.MinCoord + firstEdge.MaxCoord) / 2;
                    bool useHigh = intersectionCoord >= edgeMid;
                    if (firstEdge.IsVertical)
                        trunkPoints.Add(new PointModel(firstEdge.FixedCoord, useHigh ? firstEdge.MinCoord : firstEdge.MaxCoord, PointStatus.IsFree));
                    else
                        trunkPoints.Add(new PointModel(useHigh ? firstEdge.MinCoord : firstEdge.MaxCoord, firstEdge.FixedCoord, PointStatus.IsFree));
                }

                // 添加第一个交汇点
                trunkPoints.Add(firstIntersection);

                // 遍历交汇点，生成 Manhattan 路由
                for (int i = 0; i < intersections.Count; i++)
                {
                    PointModel current = intersections[i][0];
                    PointModel nextPoint = intersections[i][1];

                    // Each crossing pair is joined by a Manhattan route with depth 5 that treats
                    // group boxes as obstacles. Index 1 onward is copied because the route's first
                    // point is already on the trunk.
                    List<PointModel> seg = ManhattanRoute(current, nextPoint, devices, offsetDistance, 5, groupsForRouting);
                    for (int j = 1; j < seg.Count; j++) trunkPoints.Add(seg[j]);

                    // Between pairs, the trunk moves from the arrival point on edge i+1 to that
                    // edge's next departure point by running along the edge. It first steps onto
                    // the edge line level with the arrival, then slides along it to the departure.
                    // Example: a vertical edge at X 600 with arrival (600,120) and departure
                    // (600,380) adds (600,120) and (600,380).
                    if (i < intersections.Count - 1)
                    {
                        OffsetEdge nextEdge = edges[i + 1];
                        GroupRect ng = groupsForRouting[i + 1];
                        PointModel nextIntersection = intersections[i + 1][0];

                        if (ng.DeviceCount > 1)
                        {
                            // 下一个组如果 > 1 个设备，插入小Z字对齐到 edge
                            if (nextEdge.IsVertical)
                            {
                                trunkPoints.Add(new PointModel(nextEdge.FixedCoord, nextPoint.Y, PointStatus.IsFree));
                                trunkPoints.Add(new PointModel(nextEdge.FixedCoord, nextIntersection.Y, PointStatus.IsFree));
                            }
                            else
                            {
                                trunkPoints.Add(new PointModel(nextPoint.X, nextEdge.FixedCoord, PointStatus.IsFree));
                                trunkPoints.Add(new PointModel(nextIntersection.X, nextEdge.FixedCoord, PointStatus.IsFree));
                            }
                        }
                        else
                        {
                            // 单设备组：判断交点是否已在下一条偏置边上
                            bool inRange = nextEdge.IsVertical
                                ? Math.Abs(nextPoint.X - nextEdge.FixedCoord) < 0.5
                                : Math.Abs(nextPoint.Y - nextEdge.FixedCoord) < 0.5;

                            // For a single-device group, when the arrival already lies within 0.5
                            // of the edge line, only the departure point is added. Otherwise the
                            // same two-step alignment is used as for multi-device groups.
                            if (inRange)
                            {
                                // 交点已在 edge 上 → 直接用 edge 对齐
                                if (nextEdge.IsVertical)
                                    trunkPoints.Add(new PointModel(nextEdge.FixedCoord, nextIntersection.Y, PointStatus.IsFree));
                                else
                                    trunkPoints.Add(new PointModel(nextIntersection.X, nextEdge.FixedCoord, PointStatus.IsFree));
                            }
                            else
                            {
                                // 交点不在 edge → Z 字转向（水平/垂直交替）
                                if (nextEdge.IsVertical)
                                {
                                    trunkPoints.Add(new PointModel(nextEdge.FixedCoord, nextPoint.Y, PointStatus.IsFree));
                                    trunkPoints.Add(new PointModel(nextEdge.FixedCoord, nextIntersection.Y, PointStatus.IsFree));
                                }
                                else
                                {
                                    trunkPoints.Add(new PointModel(nextPoint.X, nextEdge.FixedCoord, PointStatus.IsFree));
                                    trunkPoints.Add(new PointModel(nextIntersection.X, nextEdge.FixedCoord, PointStatus.IsFree));
                                }
                            }
                        }
                    }
                }

                // 末端接到最后一个 Edge
                OffsetEdge lastEd = edges[edges.Count - 1];
                // The trunk ends at the end of the last edge farther from the final arrival: an
                // arrival below the edge midpoint goes to MaxCoord, otherwise to MinCoord.
                // Example: edge X -100..500 with arrival X 100, below 200, ends at X 500.
                PointModel lastIntersection = intersections[intersections.Count - 1][1];
                double lastIntCoord = lastEd.IsVertical ? lastIntersection.Y : lastIntersection.X;
                double lastMid = (lastEd.MinCoord + lastEd.MaxCoord) / 2;
                bool lastUseHigh = lastIntCoord < lastMid;

                // 从最后交点接到偏置边的端点
                trunkPoints.Add(lastIntersection);
                if (lastEd.IsVertical)
                    trunkPoints.Add(new PointModel(lastEd.FixedCoord, lastUseHigh ? lastEd.MaxCoord : lastEd.MinCoord, PointStatus.IsFree));
                else
                    trunkPoints.Add(new PointModel(lastUseHigh ? lastEd.MaxCoord : lastEd.MinCoord, lastEd.FixedCoord, PointStatus.IsFree));

                // 卡片避障后验：逐段检查，仅对碰撞段插入绕行
                List<PointModel> checkedPoints = new List<PointModel> { trunkPoints[0] };
                for (int i = 0; i < trunkPoints.Count - 1; i++)
                {
                    PointModel p1 = trunkPoints[i];
                    PointModel p2 = trunkPoints[i + 1];

                    // 检查是否碰到任何组的空调包围盒卡片
                    bool collides = false;
                    foreach (var gr in groups)
                    {
                        double minX = Math.Min(p1.X, p2.X);
                        double maxX = Math.Max(p1.X, p2.X);
                        double minY = Math.Min(p1.Y, p2.Y);
                        double maxY = Math.Max(p1.Y, p2.Y);
                        if (minX < gr.Right + offsetDistance && maxX > gr.Left - offsetDistance &&
                            minY < gr.Bottom + offsetDistance && maxY > gr.Top - offsetDistance)
                        {
                            collides = true;
                            break;
                        }
                    }

                    // A detour's first point equals p1, which is already in checkedPoints, so it
                    // is skipped; its last point is p2, which keeps the next iteration consistent.
                    if (collides)
                    {
                        List<PointModel> detour = ManhattanRoute(p1, p2, devices, offsetDistance, 5, groupsForRouting);
                        for (int j = 1; j < detour.Count; j++)
                            checkedPoints.Add(detour[j]);
                    }
                    else
                    {
                        checkedPoints.Add(p2);
                    }
                }
                trunkPoints = checkedPoints;
            }

            return trunkPoints;
        }


        /// <summary>
        /// 计算两条偏移边的最优点对，使直角线连接最短且避开设备（不逐段绕行）
        /// </summary>
        private static PointModel[] FindOptimalCrossingPoints(OffsetEdge e1, OffsetEdge e2, List<DeviceVm> devices, double padding, List<GroupRect> groupRects = null)
        {
            // Returns [point on e1, point on e2] for a right-angled connector to join. Every
            // branch that fails its collision test falls back to the two edge midpoints.
            PointModel p1, p2;

            if (e1.IsVertical == e2.IsVertical)
            {
                // 同轴平行边
                double range1Min = e1.MinCoord, range1Max = e1.MaxCoord;
                double range2Min = e2.MinCoord, range2Max = e2.MaxCoord;
                double overlapMin = Math.Max(range1Min, range2Min);
                double overlapMax = Math.Min(range1Max, range2Max);

                // Parallel edges whose ranges overlap are joined straight across the middle of the
                // overlap. Ranges that only touch count as overlapping. Example: vertical edges at
                // X 300 and X 700 with Y ranges -100..200 and 50..400 overlap on 50..200, giving
                // (300,125) and (700,125).
                if (overlapMin <= overlapMax)
                {
                    double mid = (overlapMin + overlapMax) / 2;
                    p1 = e1.IsVertical ? new PointModel(e1.FixedCoord, mid, PointStatus.IsFree) : new PointModel(mid, e1.FixedCoord, PointStatus.IsFree);
                    p2 = e2.IsVertical ? new PointModel(e2.FixedCoord, mid, PointStatus.IsFree) : new PointModel(mid, e2.FixedCoord, PointStatus.IsFree);
                }
                else
                {
                    // Without overlap, the facing ends are used: if e1's range comes first, e1's
                    // MaxCoord faces e2's MinCoord; otherwise e1's MinCoord faces e2's MaxCoord.
                    // Example: ranges -100..200 and 300..600 give gapStart 200, gapEnd 300 and
                    // gapMid 250.
                    double gapStart = (range1Max <= range2Min) ? range1Max : range1Min;
                    double gapEnd = (range1Max <= range2Min) ? range2Min : range2Max;
                    double gapMid = (gapStart + gapEnd) / 2;

                    if (e1.IsVertical)
                    {
                        p1 = new PointModel(e1.FixedCoord, gapStart, PointStatus.IsFree);
                        p2 = new PointModel(e2.FixedCoord, gapEnd, PointStatus.IsFree);
                        PointModel m1 = new PointModel((e1.FixedCoord + e2.FixedCoord) / 2, gapMid, PointStatus.IsFree);
                        var path = new List<PointModel> { p1, new PointModel(e1.FixedCoord, gapMid, PointStatus.IsFree), m1, new PointModel(e2.FixedCoord, gapMid, PointStatus.IsFree), p2 };
                        // The candidate connector runs along e1 to gapMid, across to e2's line
                        // through the point midway between the edges, then along e2 to gapEnd. It
                        // is accepted only if none of its four segments hits a padded device or
                        // group box.
                        if (IsPathCollisionFree(path, devices, padding, groupRects))
                            return new[] { p1, p2 };
                    }
                    else
                    {
                        p1 = new PointModel(gapStart, e1.FixedCoord, PointStatus.IsFree);
                        p2 = new PointModel(gapEnd, e2.FixedCoord, PointStatus.IsFree);
                        PointModel m2 = new PointModel(gapMid, (e1.FixedCoord + e2.FixedCoord) / 2, PointStatus.IsFree);
                        var path = new List<PointModel> { p1, new PointModel(gapMid, e1.FixedCoord, PointStatus.IsFree), m2, new PointModel(gapMid, e2.FixedCoord, PointStatus.IsFree), p2 };
                        if (IsPathCollisionFree(path, devices, padding, groupRects))
                            return new[] { p1, p2 };
                    }

                    // A blocked gap connector falls back to the edge midpoints without trying
                    // other positions.
                    return new[] { e1.GetMidPoint(), e2.GetMidPoint() };
                }

                // 平行边有重叠，单段碰撞检测
                if (!IsAnySegmentIntersectingDevice(p1, p2, devices, null, padding, groupRects))
                    return new[] { p1, p2 };

                // A straight join across an overlap is tested as one segment; if that segment is
                // blocked, the midpoints are used instead.
                return new[] { e1.GetMidPoint(), e2.GetMidPoint() };
            }
            else
            {
                // 垂直边 vs 水平边：直角直连检测
                OffsetEdge vE = e1.IsVertical ? e1 : e2;
                OffsetEdge hE = e1.IsVertical ? e2 : e1;

                double fixedX = vE.FixedCoord;
                double fixedY = hE.FixedCoord;

                // 判断交点是否落在两条边的范围内
                bool inRangeV = fixedY >= vE.MinCoord - 0.1 && fixedY <= vE.MaxCoord + 0.1;
                bool inRangeH = fixedX >= hE.MinCoord - 0.1 && fixedX <= hE.MaxCoord + 0.1;

                // When that corner lies on both edges, with 0.1 of slack, both returned points are
                // the corner itself. Example: vertical edge X 300, Y -100..200 and horizontal edge
                // Y 150, X 250..600 meet at (300,150).
                if (inRangeV && inRangeH)
                {
                    // 理想直角：两边在边界处直接相交
                    PointModel pt = new PointModel(fixedX, fixedY, PointStatus.IsFree);
                    return new[] { pt, pt };
                }

                // 交点不在范围内：各自截取到边上的最近点，经交点生成 L 形路径
                double cY = Math.Max(vE.MinCoord, Math.Min(vE.MaxCoord, fixedY));
                double cX = Math.Max(hE.MinCoord, Math.Min(hE.MaxCoord, fixedX));

                PointModel q1 = new PointModel(fixedX, cY, PointStatus.IsFree);
                PointModel q2 = new PointModel(cX, fixedY, PointStatus.IsFree);
                PointModel middle = new PointModel(fixedX, fixedY, PointStatus.IsFree);

                var zPath = new List<PointModel> { q1, middle, q2 };

                // The L path through the corner is tested, then its ends are reordered so that the
                // first returned point belongs to e1.
                if (IsPathCollisionFree(zPath, devices, padding, groupRects))
                    return new[] { e1.IsVertical ? q1 : q2, e1.IsVertical ? q2 : q1 };

                // 获取两条边的中点保底
                return new[] { e1.GetMidPoint(), e2.GetMidPoint() };
            }
        }

        /// <summary>
        /// 检查路径点列表中是否有设备碰撞
        /// </summary>
        private static bool IsPathCollisionFree(List<PointModel> path, List<DeviceVm> devices, double padding, List<GroupRect> groupRects = null)
        {
            // True when every consecutive segment of the path clears all padded devices and group
            // boxes. A path with fewer than two points has no segments and returns true.
            for (int i = 0; i < path.Count - 1; i++)
            {
                if (IsAnySegmentIntersectingDevice(path[i], path[i + 1], devices, null, padding, groupRects))
                    return false;
            }
            return true;
        }



        /// <summary>
        /// 检查直线是否穿过任何设备的包围框
        /// </summary>
        public static bool IsAnySegmentIntersectingDevice(PointModel p1, PointModel p2, List<DeviceVm> allDevices, DeviceVm excludeDevice)
        {
            // Uses no padding and no group boxes, so only the plain device rectangles are tested.
            return IsAnySegmentIntersectingDevice(p1, p2, allDevices, excludeDevice, 0, null);
        }

        /// <summary>
        /// 检查线段是否与设备碰撞（支持组矩形碰撞）
        /// </summary>
        public static bool IsAnySegmentIntersectingDevice(PointModel p1, PointModel p2, List<DeviceVm> allDevices, DeviceVm excludeDevice, double padding, List<GroupRect> groupRects = null)
        {
            // Tests whether the segment's bounding box overlaps each device rectangle grown by
            // padding on every side. For horizontal or vertical segments this is an exact segment
            // test; for a slanted segment it tests the box the segment spans. excludeDevice is
            // skipped by reference, but group boxes are always tested, including one that contains
            // excludeDevice.
            foreach (var device in allDevices)
            {
                if (device == excludeDevice)
                    continue;

                double dLeft = device.Left - padding;
                double dTop = device.Top - padding;
                double dRight = device.Left + device.ItemWidth + padding;
                double dBottom = device.Top + device.ItemHeight + padding;

                double sMinX = Math.Min(p1.X, p2.X);
                double sMaxX = Math.Max(p1.X, p2.X);
                double sMinY = Math.Min(p1.Y, p2.Y);
                double sMaxY = Math.Max(p1.Y, p2.Y);

                // The inequalities are strict, so a segment lying exactly on the grown boundary
                // does not count. Example: a device at Left 0, Top 0, 100×50 with padding 10 grows
                // to -10..110 by -10..60. A horizontal segment at Y 60 does not hit it; one at Y
                // 59 running from X 200 to X -50 does.
                if (sMinX < dRight && sMaxX > dLeft && sMinY < dBottom && sMaxY > dTop)
                    return true;
            }

            // 组矩形碰撞（空调组包围盒不可穿透）
            if (groupRects != null)
            {
                double sMinX = Math.Min(p1.X, p2.X);
                double sMaxX = Math.Max(p1.X, p2.X);
                double sMinY = Math.Min(p1.Y, p2.Y);
                double sMaxY = Math.Max(p1.Y, p2.Y);
                foreach (var g in groupRects)
                {
                    double gLeft = g.Left - padding;
                    double gTop = g.Top - padding;
                    double gRight = g.Left + g.Width + padding;
                    double gBottom = g.Top + g.Height + padding;
                    if (sMinX < gRight && sMaxX > gLeft && sMinY < gBottom && sMaxY > gTop)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 返回与线段碰撞的首个设备（没有则返回 null）
        /// </summary>
        public static DeviceVm FindFirstIntersectingDevice(PointModel p1, PointModel p2, List<DeviceVm> allDevices, DeviceVm excludeDevice)
        {
            return FindFirstIntersectingDevice(p1, p2, allDevices, excludeDevice, 0, null);
        }

        public static DeviceVm FindFirstIntersectingDevice(PointModel p1, PointModel p2, List<DeviceVm> allDevices, DeviceVm excludeDevice, double padding, List<GroupRect> groupRects = null)
        {
            // Uses the same overlap rule, but returns the first blocker in list order, not the one
            // nearest along the segment. Devices are checked before group boxes, so a device hit
            // takes precedence over a group hit.
            foreach (var device in allDevices)
            {
                if (device == excludeDevice)
                    continue;

                double dLeft = device.Left - padding;
                double dTop = device.Top - padding;
                double dRight = device.Left + device.ItemWidth + padding;
                double dBottom = device.Top + device.ItemHeight + padding;

                double sMinX = Math.Min(p1.X, p2.X);
                double sMaxX = Math.Max(p1.X, p2.X);
                double sMinY = Math.Min(p1.Y, p2.Y);
                double sMaxY = Math.Max(p1.Y, p2.Y);

                if (sMinX < dRight && sMaxX > dLeft && sMinY < dBottom && sMaxY > dTop)
                    return device;
            }

            // 组矩形碰撞：返回该组中的第一个设备（用于引导绕行）
            if (groupRects != null)
            {
                double sMinX = Math.Min(p1.X, p2.X);
                double sMaxX = Math.Max(p1.X, p2.X);
                double sMinY = Math.Min(p1.Y, p2.Y);
                double sMaxY = Math.Max(p1.Y, p2.Y);
                foreach (var g in groupRects)
                {
                    double gLeft = g.Left - padding;
                    double gTop = g.Top - padding;
                    double gRight = g.Left + g.Width + padding;
                    double gBottom = g.Top + g.Height + padding;
                    if (sMinX < gRight && sMaxX > gLeft && sMinY < gBottom && sMaxY > gTop)
                    {
                        // A group hit is reported through the group's first device, which
                        // ManhattanRoute then detours around by its corners. A group with no
                        // devices is passed over.
                        if (g.Devices != null && g.Devices.Count > 0)
                            return g.Devices[0];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 获取设备的 4 个角点（留有padding）
        /// </summary>
        private static List<PointModel> GetDeviceCorners(DeviceVm device, double padding)
        {
            // Corners of the rectangle grown by padding. Because the collision tests are strict,
            // these points count as just outside the grown box.
            return new List<PointModel>
            {
                new PointModel(device.Left - padding, device.Top - padding, PointStatus.IsFree),                             // 左上 (0)
                new PointModel(device.Left + device.ItemWidth + padding, device.Top - padding, PointStatus.IsFree),          // 右上 (1)
                new PointModel(device.Left - padding, device.Top + device.ItemHeight + padding, PointStatus.IsFree),          // 左下 (2)
                new PointModel(device.Left + device.ItemWidth + padding, device.Top + device.ItemHeight + padding, PointStatus.IsFree), // 右下 (3)
            };
        }

        /// <summary>
        /// 找到离某点最近的设备角点
        /// </summary>
        private static PointModel FindNearestCorner(PointModel from, DeviceVm device, double padding)
        {
            // Picks the corner with the smallest Manhattan distance from the given point; ties go
            // to the earlier corner. Example: a device 0..100 by 0..50 with padding 10, seen from
            // (150,-30): top-right (110,-10) is 40 + 20 = 60 away and wins.
            List<PointModel> corners = GetDeviceCorners(device, padding);
            PointModel nearest = corners[0];
            double minDist = double.MaxValue;
            foreach (var c in corners)
            {
                double dist = Math.Abs(c.X - from.X) + Math.Abs(c.Y - from.Y);
                if (dist < minDist)
                {
                    minDist = dist;
                    nearest = c;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Manhattan 路由：生成 dx → dy 的正交路径，避开重叠设备。
        /// 当路径撞到设备时，递归选择设备角点作为中间路由点绕行。
        /// </summary>
        /// <param name="start">起点</param>
        /// <param name="end">终点</param>
        /// <param name="devices">全部设备列表</param>
        /// <param name="padding">避开留白距离</param>
        /// <param name="maxDepth">最大递归深度</param>
        /// <returns>包含起点和终点的路径点列表</returns>
        public static List<PointModel> ManhattanRoute(PointModel start, PointModel end, List<DeviceVm> devices, double padding, int maxDepth = 5, List<GroupRect> groupRects = null)
        {
            // The returned path includes both start and end, except when they coincide within 0.1
            // on both axes, where it holds only start. Callers that copy from index 1 then add
            // nothing.
            List<PointModel> path = new List<PointModel>();

            // 起点终点重合
            if (Math.Abs(start.X - end.X) < 0.1 && Math.Abs(start.Y - end.Y) < 0.1)
            {
                path.Add(start);
                return path;
            }

            // 两种 L 型过渡
            PointModel dogLegA = new PointModel(end.X, start.Y, PointStatus.IsFree); // dx → dy
            PointModel dogLegB = new PointModel(start.X, end.Y, PointStatus.IsFree); // dy → dx

            // 两种路径检测碰撞
            DeviceVm obsA1 = FindFirstIntersectingDevice(start, dogLegA, devices, null, padding, groupRects);
            DeviceVm obsA2 = FindFirstIntersectingDevice(dogLegA, end, devices, null, padding, groupRects);
            DeviceVm blocker = obsA1 ?? obsA2;

            DeviceVm obsB1 = FindFirstIntersectingDevice(start, dogLegB, devices, null, padding, groupRects);
            DeviceVm obsB2 = FindFirstIntersectingDevice(dogLegB, end, devices, null, padding, groupRects);
            DeviceVm blockerB = obsB1 ?? obsB2;

            // 两条路径都通过 → 任选A
            if (blocker == null && blockerB == null)
            {
                path.Add(start);
                path.Add(dogLegA);
                path.Add(end);
                return path;
            }

            // dx → dy 无碰撞
            if (blocker == null)
            {
                path.Add(start);
                path.Add(dogLegA);
                path.Add(end);
                return path;
            }

            // dy → dx 无碰撞
            if (blockerB == null)
            {
                path.Add(start);
                path.Add(dogLegB);
                path.Add(end);
                return path;
            }

            // 都有碰撞 → 判断是否到递归限制，如果到了限制则放弃避障
            if (maxDepth <= 0)
            {
                // When both Ls are blocked and the depth budget is spent, the horizontal-first L
                // is returned even though it collides.
                path.Add(start);
                path.Add(dogLegA);
                path.Add(end);
                return path;
            }

            // 以距起点最近的障碍设备角点为中间路由点，分两段递归绕行
            DeviceVm workingBlocker = obsA1 ?? obsB1 ?? obsA2 ?? obsB2;
            PointModel alternativePoints = FindNearestCorner(start, workingBlocker, padding);//返回设备角落点
            List<PointModel> route1 = ManhattanRoute(start, alternativePoints, devices, padding, maxDepth - 1, groupRects);
            List<PointModel> route2 = ManhattanRoute(alternativePoints, end, devices, padding, maxDepth - 1, groupRects);

            path.AddRange(route1);
            // route2 begins with the corner that route1 already ends on, so it is appended from
            // index 1.
            for (int i = 1; i < route2.Count; i++) path.Add(route2[i]);

            return path;
        }

        /// <summary>
        /// 检查 Manhattan 路径中是否存在 L 型起始段的回退（水平/垂直方向反转）。
        /// Type A: Dx 先于 Dy；Type B: Dy 先于 Dx。
        /// </summary>
        private static bool IsLTypeBacktracking(bool isTypeA, double dx, double dy, double fwdDx, double fwdDy)
        {
            // Reports backtracking when, on either axis, the move and the forward direction are
            // both nonzero and have opposite signs; zero components never count. Example: forward
            // (1,0) with move (-50,30) backtracks, because X goes left against a rightward
            // forward. Forward (1,0) with move (50,-30) does not.
            if (isTypeA)
            {
                if (dx != 0 && fwdDx != 0 && (dx > 0) != (fwdDx > 0)) return true;
                if (dy != 0 && fwdDy != 0 && (dy > 0) != (fwdDy > 0)) return true;
            }
            else
            {
                if (dy != 0 && fwdDy != 0 && (dy > 0) != (fwdDy > 0)) return true;
                if (dx != 0 && fwdDx != 0 && (dx > 0) != (fwdDx > 0)) return true;
            }
            return false;
        }

        /// <summary>
        /// L 型连接：选择无回退的 Manhattan 路径，引导管线绕行
        /// </summary>
        public static List<PointModel> GenerateOrthogonalPathWithAvoidance(PointModel start, PointModel end, double fwdDx, double fwdDy, List<DeviceVm> devices, DeviceVm targetDevice, double padding, int maxDepth = 5)
        {
            // The returned path leaves out start and ends with end, so callers append it after a
            // point they already hold, and the recursive pieces concatenate without duplicates.
            // targetDevice is left out of every collision check.
            List<PointModel> path = new List<PointModel>();
            double dx = end.X - start.X;
            double dy = end.Y - start.Y;

            // 两种 L 型拐点
            PointModel corner1 = new PointModel(end.X, start.Y, PointStatus.IsFree);   // Type A: Dx→Dy
            PointModel corner2 = new PointModel(start.X, end.Y, PointStatus.IsFree);   // Type B: Dy→Dx

            // 判断两种 L 型是否与前进方向相反
            bool aBacktracks = IsLTypeBacktracking(true, dx, dy, fwdDx, fwdDy);
            bool bBacktracks = IsLTypeBacktracking(false, dx, dy, fwdDx, fwdDy);

            // 选择规则：无回退者优先；都回退时沿前进主轴的跨度较小者优先
            bool useTypeA;
            // Example of the both-backtrack rule: forward (1,0) with move (-50,30) makes X the
            // forward axis, so axisF is 50 and axisO is 30. Since 50 > 30, the vertical-first L is
            // chosen. With no backtracking, the L starts along the dominant forward axis, and X
            // wins ties.
            if (aBacktracks && !bBacktracks) useTypeA = false;
            else if (!aBacktracks && bBacktracks) useTypeA = true;
            else if (aBacktracks && bBacktracks)
            {
                double axisF = Math.Abs(fwdDx) >= Math.Abs(fwdDy) ? Math.Abs(dx) : Math.Abs(dy);
                double axisO = Math.Abs(fwdDx) >= Math.Abs(fwdDy) ? Math.Abs(dy) : Math.Abs(dx);
                useTypeA = axisF <= axisO;
            }
            else useTypeA = Math.Abs(fwdDx) >= Math.Abs(fwdDy); // 最后备选：对齐优先

            PointModel corner = useTypeA ? corner1 : corner2;

            List<PointModel> testPath = new List<PointModel> { start };
            // The corner is dropped when it coincides with start within 0.1, so a straight move is
            // tested as one segment.
            if (Math.Abs(corner.X - start.X) > 0.1 || Math.Abs(corner.Y - start.Y) > 0.1)
                testPath.Add(corner);
            testPath.Add(end);

            // 检测碰撞任意设备
            DeviceVm obstacle = FindIntersectingDevice(testPath, devices, targetDevice, padding);
            // A clear path, or a spent depth budget, returns the L directly even if it still
            // collides.
            if (obstacle == null || maxDepth <= 0)
            {
                for (int k = 1; k < testPath.Count; k++) path.Add(testPath[k]);
                return path;
            }

            // 绕行：选择更近边的方向（水平或垂直），起点终点对齐避障设备边缘
            double minX = obstacle.Left - padding;
            double minY = obstacle.Top - padding;
            double maxX = obstacle.Left + obstacle.ItemWidth + padding;
            double maxY = obstacle.Top + obstacle.ItemHeight + padding;

            // 决定绕行方向：若有方向趋势（fwdDx/fwdDy 非零），按趋势方向绕行
            // 否则根据起点与障碍设备中心的位置关系决定
            PointModel detourStart, detourEnd;
            bool horizontal;

            // A move wider than it is tall detours along the top or bottom; otherwise it detours
            // along the left or right. A nonzero forward component on the other axis picks the
            // side; otherwise the side is that of the obstacle's centre line nearer to start.
            // Example: start (0,40), end (300,40), forward (1,0), obstacle 100..200 by 0..60,
            // padding 10: 40 > 30 gives detourY 70, so the detour runs from (0,70) to (300,70).
            if (Math.Abs(dx) >= Math.Abs(dy))
            {
                // X 跨越较大 - 水平绕行：选择上方（minY）或下方（maxY）
                double detourY;
                if (fwdDy != 0)
                {
                    detourY = fwdDy < 0 ? minY : maxY; // 向上/下移动 → 按此绕行
                }
                else
                {
                    detourY = start.Y > obstacle.Top + obstacle.ItemHeight / 2 ? maxY : minY; // start 在下半 → 从下方绕行
                }
                detourStart = new PointModel(start.X, detourY, PointStatus.IsFree);
                detourEnd = new PointModel(end.X, detourY, PointStatus.IsFree);
                horizontal = true;
            }
            else
            {
                // Y 跨越较大 - 垂直绕行：选择左方（minX）或右方（maxX）
                double detourX;
                if (fwdDx != 0)
                {
                    detourX = fwdDx < 0 ? minX : maxX;
                }
                else
                {
                    detourX = start.X > obstacle.Left + obstacle.ItemWidth / 2 ? maxX : minX;
                }
                detourStart = new PointModel(detourX, start.Y, PointStatus.IsFree);
                detourEnd = new PointModel(detourX, end.Y, PointStatus.IsFree);
                horizontal = false;
            }

            // 起点 → 避障边缘（递归正交路由）
            double mergeDx = detourStart.X - start.X, mergeDy = detourStart.Y - start.Y;
            // On each axis the move onto the detour line serves as the forward hint, falling back
            // to the caller's forward component where that axis has no move. Each recursive piece
            // receives one less depth.
            double mergeFx = mergeDx != 0 ? mergeDx : fwdDx;
            double mergeFy = mergeDy != 0 ? mergeDy : fwdDy;
            if (Math.Abs(mergeDx) > 0.1 || Math.Abs(mergeDy) > 0.1)
            {
                List<PointModel> seg1 = GenerateOrthogonalPathWithAvoidance(start, detourStart, mergeFx, mergeFy, devices, targetDevice, padding, maxDepth - 1);
                path.AddRange(seg1);
            }

            // 沿避障边缘：如仍有碰撞则递归绕行
            double crossDx = detourEnd.X - detourStart.X, crossDy = detourEnd.Y - detourStart.Y;
            if (Math.Abs(crossDx) > 0.1 || Math.Abs(crossDy) > 0.1)
            {
                List<PointModel> crossPath = new List<PointModel> { detourStart, detourEnd };
                DeviceVm crossObstacle = FindIntersectingDevice(crossPath, devices, targetDevice, padding);
                // The run along the detour line is recursed only when it is itself blocked and
                // more than one level of depth remains; otherwise its end is appended directly.
                if (crossObstacle != null && maxDepth > 1)
                {
                    List<PointModel> segCross = GenerateOrthogonalPathWithAvoidance(detourStart, detourEnd, crossDx, crossDy, devices, targetDevice, padding, maxDepth - 1);
                    path.AddRange(segCross);
                }
                else
                {
                    path.Add(detourEnd);
                }
            }

            // 避障边缘 → 终点
            double exitDx = end.X - detourEnd.X, exitDy = end.Y - detourEnd.Y;
            if (Math.Abs(exitDx) > 0.1 || Math.Abs(exitDy) > 0.1)
            {
                // The exit from the detour line to end uses its own displacement as the forward
                // hint, so it prefers the L that does not turn back.
                List<PointModel> seg2 = GenerateOrthogonalPathWithAvoidance(detourEnd, end, exitDx, exitDy, devices, targetDevice, padding, maxDepth - 1);
                path.AddRange(seg2);
            }

            return path;
        }

        /// <summary>
        /// 查找路径中与设备碰撞的首个设备
        /// </summary>
        public static DeviceVm FindIntersectingDevice(List<PointModel> points, List<DeviceVm> devices, DeviceVm excludeDevice, double padding)
        {
            // Checks segments in path order and, for each segment, devices in list order, so the
            // result is a device hit by the earliest blocked segment. A path with fewer than two
            // points returns null.
            for (int i = 0; i < points.Count - 1; i++)
            {
                foreach (DeviceVm d in devices)
                {
                    if (d == excludeDevice) continue;
                    if (IsOrthogonalSegmentIntersectingDevice(points[i], points[i + 1], d, padding))
                        return d;
                }
            }
            return null;
        }

        /// <summary>
        /// 检测单个轴对齐线段是否与设备包围盒碰撞（含 padding 缓冲）
        /// </summary>
        public static bool IsOrthogonalSegmentIntersectingDevice(PointModel p1, PointModel p2, DeviceVm device, double padding)
        {
            // Applies the same padded-box overlap rule with strict comparisons to one device; the
            // test is exact for axis-aligned segments.
            double dLeft = device.Left - padding;
            double dTop = device.Top - padding;
            double dRight = device.Left + device.ItemWidth + padding;
            double dBottom = device.Top + device.ItemHeight + padding;

            double sMinX = Math.Min(p1.X, p2.X);
            double sMaxX = Math.Max(p1.X, p2.X);
            double sMinY = Math.Min(p1.Y, p2.Y);
            double sMaxY = Math.Max(p1.Y, p2.Y);

            return sMinX < dRight && sMaxX > dLeft && sMinY < dBottom && sMaxY > dTop;
        }

        /// <summary>
        /// 快速连接时按设备在主管上的位置选择设备，使阵列按当前视觉排列方向优先排列
        /// </summary>
        /// <param name="mainPipe"></param>
        /// <param name="devices"></param>
        /// <param name="IsReverse">true延伸点（idn=0） false起始点（idn=count-1）</param>
        /// <param name="IsSkipLast">在获取管段超出临界点的判断时 在Count-2而不是Count-1</param>
        /// <returns></returns>
        public static int GetIndexOfRecentDevice(DeviceVmPipe mainPipe, List<DeviceVm> devices, bool IsReverse, bool IsSkipLast = false)
        {
            // 按管段中的位置（idx）排序，同位置取距离最近的设备
            // IsReverse=true（延伸，插入到末尾）：选最大 idx
            // IsReverse=false（起始，插入到开头）：选最小 idx
            int indexOfRecentDevice = 0;
            // Each device is projected onto the main pipe with
            // FindIntersectionsWithPerpendicularLine, which also records the winning connector
            // position on that device. The segment holding the foot is then found with a 0.01
            // tolerance.
            double minDist = double.MaxValue;
            int bestIdx = IsReverse ? int.MinValue : int.MaxValue;

            for (int i = 0; i < devices.Count; i++)
            {
                PointModel pm = FindIntersectionsWithPerpendicularLine(mainPipe.Points, devices[i], IsSkipLast);
                int idx = GetIndexOfPointOnLine(mainPipe.Points, pm, 0.01);

                // Extending (IsReverse) prefers the foot on the highest-numbered segment and
                // breaks ties by distance from the foot to that segment's end vertex Points[idx].
                // Starting prefers the lowest segment and breaks ties by distance to its start
                // vertex Points[idx - 1]. Example: feet on segments ending at vertices 2, 3 and 3
                // with IsReverse choose, of the two on 3, the one nearer Points[3].
                if (IsReverse)
                {
                    // 延伸：选最靠近末端（最大 idx）的设备
                    double dist = GetDistanceBetweenPoints(pm, mainPipe.Points[idx]);
                    if (idx > bestIdx)
                    {
                        bestIdx = idx;
                        minDist = dist;
                        indexOfRecentDevice = i;
                    }
                    else if (idx == bestIdx)
                    {
                        if (dist < minDist)
                        {
                            minDist = dist;
                            indexOfRecentDevice = i;
                        }
                    }
                }
                else
                {
                    // 起始：选最靠近起点（最小 idx）的设备
                    double dist = GetDistanceBetweenPoints(pm, mainPipe.Points[idx - 1]);
                    if (idx < bestIdx)
                    {
                        bestIdx = idx;
                        minDist = dist;
                        indexOfRecentDevice = i;
                    }
                    else if (idx == bestIdx)
                    {
                        if (dist < minDist)
                        {
                            minDist = dist;
                            indexOfRecentDevice = i;
                        }
                    }
                }
            }
            return indexOfRecentDevice;
        }







        /// <summary>
        /// 快速连接时寻找距离鼠标点最近的设备
        /// </summary>
        /// <param name="devices"></param>
        /// <param name="pm"></param>
        /// <returns></returns>
        public static int GetIndexOfRecentDevice(List<DeviceVm> devices, PointModel pm)
        {
            // Finds the device centre nearest pm by Euclidean distance. Ties keep the lower index,
            // and an empty list returns 0.
            int indexOfRecentDevice = 0;
            double minDist = double.MaxValue;
            //寻找距离pm最近的点
            for (int i = 0; i < devices.Count; i++)
            {
                double dist = GetDistanceBetweenPoints(devices[i].GetCenterPositionPoint(), pm);
                if (dist < minDist)
                {
                    minDist = dist;
                    indexOfRecentDevice = i;
                }
            }
            return indexOfRecentDevice;
        }





        /// <summary>
        /// 折管点合并
        /// </summary>
        /// <param name="preFirst"></param>
        /// <param name="first"></param>
        /// <param name="next"></param>
        /// <param name="afterNext"></param>
        /// <returns></returns>
        public static List<PointModel> GetOrthoPointModelList(PointModel preFirst, PointModel first, PointModel next, PointModel afterNext, ref List<PointModel> removeList)
        {
            // Builds one or two bridging points that join the run preFirst→first to the run
            // next→afterNext with right angles. It adds first and/or next to removeList when
            // keeping them would make the pipe fold back. When either run has no movement, the
            // result is empty.
            List<PointModel> pointModelList = new List<PointModel>();
            /* True:left
             * False:right
            */
            bool? direction1 = null;

            /* True:top
             * False:bottom
            */
            bool? direction2 = null;

            // direction3 and direction4 use the same encoding as direction1 and direction2, but
            // for the move from afterNext into next. True therefore means afterNext lies to the
            // right of next, or below it on a Y-down canvas.
            bool? direction3 = null;
            bool? direction4 = null;

            if (first.X - preFirst.X != 0)
            {
                if (first.X - preFirst.X != 0)
                {
                    if (first.X - preFirst.X > 0)
                    {
                        direction1 = false;
                    }
                    else
                    {
                        direction1 = true;
                    }
                }
            }

            if (first.Y - preFirst.Y != 0)
            {
                if (first.Y - preFirst.Y > 0)
                {
                    direction2 = false;
                }
                else
                {
                    direction2 = true;
                }

            }

            if (next.X - afterNext.X != 0)
            {
                if (next.X - afterNext.X != 0)
                {
                    if (next.X - afterNext.X > 0)
                    {
                        direction3 = false;
                    }
                    else
                    {
                        direction3 = true;
                    }
                }

            }


            if (next.Y - afterNext.Y != 0)
            {
                if (next.Y - afterNext.Y > 0)
                {
                    direction4 = false;
                }
                else
                {
                    direction4 = true;
                }
            }

            PointModel temPoint = null;
            // When the first run moves in both X and Y, X decides, because the horizontal branch
            // is tested first and the vertical one only when there is no X movement.
            if (direction1.HasValue)
            {
                if (direction1.Value)
                {
                    //左
                    if (direction3.HasValue)
                    {
                        // The first run heads left and the second run heads right, so the pipe
                        // turns back and a single corner joins the runs at the smaller X. Example:
                        // first (50,0) and next (80,40) give (50,40).
                        if (direction3.Value)
                        {
                            if (first.X < next.X)
                            {
                                temPoint = new PointModel(first.X, next.Y, PointStatus.IsFree);
                            }
                            else
                            {
                                temPoint = new PointModel(next.X, first.Y, PointStatus.IsFree);
                            }

                            pointModelList.Add(temPoint);
                        }
                        else
                        {
                            // Both runs head left, so a Z is formed with two points on the
                            // vertical line midway between first and next. When first is left of
                            // next the link would double back, so both are marked for removal.
                            // Example: first (50,0), next (0,40) give (25,0) and (25,40) with
                            // nothing removed.
                            if (first.X < next.X)
                            {
                                removeList.Add(first);
                                removeList.Add(next);
                            }

                            temPoint = new PointModel((first.X + next.X) / 2, first.Y, PointStatus.IsFree);

                            pointModelList.Add(temPoint);

                            temPoint = new PointModel((first.X + next.X) / 2, next.Y, PointStatus.IsFree);

                            pointModelList.Add(temPoint);
                        }
                    }
                    else if (direction4.HasValue) // next和afterNext的X相同
                    {
                        // Horizontal then vertical: a single corner at (next.X, first.Y). first is
                        // marked when it lies left of next, against the leftward run. next is
                        // marked when the corner falls on afterNext's side of it, where keeping
                        // next would fold the pipe back.
                        if (first.X < next.X)
                        {
                            removeList.Add(first);
                        }

                        if (direction4.Value)
                        {
                            if (next.Y < first.Y)
                            {
                                removeList.Add(next);
                            }
                        }
                        else
                        {
                            if (next.Y > first.Y)
                            {
                                removeList.Add(next);
                            }
                        }

                        temPoint = new PointModel(next.X, first.Y, PointStatus.IsFree);

                        pointModelList.Add(temPoint);
                    }
                }
                else
                {
                    //右
                    if (direction3.HasValue)
                    {
                        // Rightward mirror of the leftward cases: both runs heading right form the
                        // midway Z, marking both points when first is right of next, while the
                        // other combinations give one corner.
                        if (direction3.Value)
                        {
                            if (first.X > next.X)
                            {
                                removeList.Add(first);
                                removeList.Add(next);
                            }

                            temPoint = new PointModel((first.X + next.X) / 2, first.Y, PointStatus.IsFree);

                            pointModelList.Add(temPoint);

                            temPoint = new PointModel((first.X + next.X) / 2, next.Y, PointStatus.IsFree);

                            pointModelList.Add(temPoint);
                        }
                        else
                        {
                            if (first.X > next.X)
                            {
                                temPoint = new PointModel(first.X, next.Y, PointStatus.IsFree);
                            }
                            else
                            {
                                temPoint = new PointModel(next.X, first.Y, PointStatus.IsFree);
                            }

                            pointModelList.Add(temPoint);
                        }
                    }
                    else if (direction4.HasValue) // next和afterNext的X相同
                    {
                        // Same single-corner rule as the leftward horizontal-then-vertical case,
                        // with first marked when it lies right of next.
                        if (first.X > next.X)
                        {
                            removeList.Add(first);
                        }

                        if (direction4.Value)
                        {
                            if (next.Y < first.Y)
                            {
                                removeList.Add(next);
                            }
                        }
                        else
                        {
                            if (next.Y > first.Y)
                            {
                                removeList.Add(next);
                            }
                        }

                        temPoint = new PointModel(next.X, first.Y, PointStatus.IsFree);

                        pointModelList.Add(temPoint);
                    }
                }

            }
            else if (direction2.HasValue)
            {
                // The vertical-first cases mirror the horizontal ones with X and Y swapped. A
                // horizontal second run gets one corner at (first.X, next.Y). A second run heading
                // the same way gets two points on the horizontal line midway between first.Y and
                // next.Y. An opposite run gets one corner.
                if (direction2.Value)
                {
                    //上
                    if (direction3.HasValue)
                    {
                        // first is marked when next lies below it, against the upward run; next is
                        // marked when the corner falls on afterNext's side of it.
                        if (first.Y < next.Y)
                        {
                            removeList.Add(first);
                        }

                        if (direction3.Value)
                        {
                            if (next.X < first.X)
                            {
                                removeList.Add(next);
                            }
                        }
                        else
                        {
                            if (next.X > first.X)
                            {
                                removeList.Add(next);
                            }
                        }

                        temPoint = new PointModel(first.X, next.Y, PointStatus.IsFree);

                        pointModelList.Add(temPoint);
                    }
                    else if (direction4.HasValue)
                    {
                        if (direction4.Value)
                        {
                            //上 上
                            if (first.Y < next.Y)
                            {
                                temPoint = new PointModel(next.X, first.Y, PointStatus.IsFree);
                            }
                            else
                            {
                                temPoint = new PointModel(first.X, next.Y, PointStatus.IsFree);
                            }

                            pointModelList.Add(temPoint);
                        }
                        else
                        {
                            //上 下
                            if (first.Y < next.Y)
                            {
                                removeList.Add(first);
                                removeList.Add(next);
                            }

                            // Example: first (0,100), reached moving up, and next (40,20), with
                            // afterNext above it, give (0,60) and (40,60). Nothing is removed
                            // because first lies below next's row.
                            temPoint = new PointModel(first.X, (first.Y + next.Y) / 2, PointStatus.IsFree);

                            pointModelList.Add(temPoint);

                            temPoint = new PointModel(next.X, (first.Y + next.Y) / 2, PointStatus.IsFree);

                            pointModelList.Add(temPoint);
                        }
                    }
                }
                else
                {
                    //下
                    if (direction3.HasValue)
                    {
                        // first is marked when next lies above it, against the downward run; next
                        // is marked under the same afterNext-side rule as above.
                        if (next.Y < first.Y)
                        {
                            removeList.Add(first);
                        }

                        if (direction3.Value)
                        {
                            if (next.X < first.X)
                            {
                                removeList.Add(next);
                            }
                        }
                        else
                        {
                            if (next.X > first.X)
                            {
                                removeList.Add(next);
                            }
                        }

                        temPoint = new PointModel(first.X, next.Y, PointStatus.IsFree);

                        pointModelList.Add(temPoint);
                    }
                    else if (direction4.HasValue)
                    {
                        // Downward then upward into next, as seen from afterNext, forms a Z
                        // through the midway row; both points are marked when first lies below
                        // next.
                        if (direction4.Value)
                        {
                            //下 上
                            if (first.Y > next.Y)
                            {
                                removeList.Add(first);
                                removeList.Add(next);
                            }

                            temPoint = new PointModel(first.X, (first.Y + next.Y) / 2, PointStatus.IsFree);

                            pointModelList.Add(temPoint);

                            temPoint = new PointModel(next.X, (first.Y + next.Y) / 2, PointStatus.IsFree);

                            pointModelList.Add(temPoint);
                        }
                        else
                        {
                            //下 下
                            if (first.Y > next.Y)
                            {
                                temPoint = new PointModel(next.X, first.Y, PointStatus.IsFree);
                            }
                            else
                            {
                                temPoint = new PointModel(first.X, next.Y, PointStatus.IsFree);
                            }

                            pointModelList.Add(temPoint);
                        }
                    }
                }
            }

            return pointModelList;
        }




        /// <summary>
        /// 获取矩形的中心
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public static Point GetCenterPointBetweemTwoPoint(Point point1, Point point2)
        {
            // Midpoint of the two points, which is also the centre of the axis-aligned rectangle
            // having them as opposite corners.
            double middlePointX = (point1.X + point2.X) / 2;
            double middlePointY = (point1.Y + point2.Y) / 2;
            return new Point(middlePointX, middlePointY);
        }




        /// <summary>
        /// 获取多边形（温控器）的中心点
        /// </summary>
        /// <param name="Points"></param>
        /// <returns></returns>
        public static Point GetCenterPointOfPolygon(PointCollection Points)
        {
            // Averages the vertices instead of computing the area centroid, so a ring that repeats
            // its first point at the end counts that point twice. An empty collection gives NaN
            // from 0/0.
            double centroidX = 0;
            double centroidY = 0;
            int numPoints = Points.Count;

            foreach (Point point in Points)
            {
                centroidX += point.X;
                centroidY += point.Y;
            }

            centroidX /= numPoints;
            centroidY /= numPoints;

            return new Point(centroidX, centroidY);
        }














        /// <summary>
        /// 计算不规则多边形面积
        /// </summary>
        /// <param name="Points"></param>
        /// <returns></returns>
        public static double GetArea(PointCollection Points)
        {
            // Shoelace sum over every edge, including the closing edge from the last vertex to the
            // first. Example: square (0,0),(10,0),(10,10),(0,10) sums 0 + 100 + 100 + 0 = 200,
            // giving area 100. Vertex order can be clockwise or counter-clockwise because the
            // absolute value is taken.
            int n = Points.Count;
            double area = 0.0;

            // 使用鞋带公式累加相邻顶点的叉积
            for (int i = 0; i < n - 1; i++)
            {
                area += Points[i].X * Points[i + 1].Y - Points[i + 1].X * Points[i].Y;
            }
            area += Points[n - 1].X * Points[0].Y - Points[0].X * Points[n - 1].Y;

            // 最后用求得的Math.abs(area) / 2，即为该多边形的面积
            return Math.Abs(area) / 2;
        }




        /// <summary>
        /// 计算周长
        /// </summary>
        /// <param name="Points"></param>
        /// <returns></returns>
        public static double GetPerimeter(PointCollection Points, bool IsClose = true)
        {
            // Closed mode adds the edge from the last vertex back to the first through the modulo;
            // open mode sums consecutive pairs only. Example: (0,0),(3,0),(3,4) gives 3 + 4 + 5 =
            // 12 closed and 7 open.
            int n = Points.Count;
            double perimeter = 0.0;

            if (IsClose)
            {
                for (int i = 0; i < n; i++)
                {
                    // 计算当前边长
                    perimeter += GetDistanceBetweenPoints(new PointModel(Points[i], PointStatus.IsFree), new PointModel(Points[(i + 1) % n], PointStatus.IsFree));   //计算 (x1,y1)->(x2,y2) 的距离
                }
            }
            else
            {
                for (int i = 0; i < n - 1; i++)   //计算 (x1,y1)->(x2,y2)->(x3,y3)... 的距离
                {
                    // 计算当前边长
                    perimeter += GetDistanceBetweenPoints(new PointModel(Points[i], PointStatus.IsFree), new PointModel(Points[(i + 1) % n], PointStatus.IsFree));
                }
            }

            // 返回总周长
            return perimeter;
        }








        /// <summary>
        /// 获取管线拐角数（优先级数）
        /// </summary>
        /// <param name="Points"></param>
        /// <returns></returns>
        public static int GetElbowsOfPipe(ObservableCollection<PointModel> Points)
        {
            // Counts interior vertices whose two segments are not in a straight line; the
            // endpoints never count, so a two-point pipe has 0 elbows. Example:
            // (0,0),(10,0),(20,0),(20,10) has one elbow, at (20,0).
            int PriorityNumber = 0;
            if (Points.Count >= 2)
            {
                for (int i = 1; i < Points.Count - 1; i++)
                {
                    if (IsWhetherItIsElbow(Points[i - 1], Points[i], Points[i + 1]))
                    {
                        PriorityNumber++;
                    }
                }
            }
            return PriorityNumber;
        }





        /// <summary>
        /// 判断是否为回弯
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        private static bool IsWhetherItIsElbow(PointModel p1, PointModel center, PointModel p2)
        {
            // A vertex is an elbow when its angle is below 180 degrees. GetAngleBetweenTwoPipe
            // never exceeds 180, so only an exactly straight pass-through returns false, and a
            // 90-degree turn returns true. The comparison has no tolerance.
            double Angle = GetAngleBetweenTwoPipe(center, p1, p2);

            if (180 - Angle <= 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }




        /// <summary>
        /// 获取两段管线构成的角度
        /// </summary>
        /// <param name="center"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static double GetAngleBetweenTwoPipe(PointModel center, PointModel p1, PointModel p2)
        {
            // Takes the absolute difference of the two bearings from center and folds it into
            // 0..180. Example: bearings 350 and 10 differ by 340, which folds to 20.
            double angle1 = GetAngleBetweenTwoPoint(center, p1);
            double angle2 = GetAngleBetweenTwoPoint(center, p2);

            double degree = Math.Abs(angle1 - angle2);

            if (degree > 180)
            {
                degree = 360 - degree;
            }

            return degree;
        }




        /// <summary>
        /// 获取两个点之间的角度
        /// </summary>
        /// <param name="center"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static double GetAngleBetweenTwoPoint(PointModel center, PointModel p)
        {
            // Bearing from center to p in degrees, normalised to [0, 360). With WPF's downward Y
            // axis, 90 degrees points down the screen: center (0,0) with p (0,10) gives 90, and
            // with p (0,-10) gives 270. Coincident points give 0.
            double dx = p.X - center.X;
            double dy = p.Y - center.Y;
            double radians = Math.Atan2(dy, dx);
            double degrees = radians * (180 / Math.PI);

            if (degrees < 0)
            {
                degrees += 360;
            }

            return degrees;
        }





        /// <summary>
        /// 根据α值，计算出第一个拐点的坐标
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="angle"></param>
        /// <param name="distance"></param>
        /// <returns></returns>
        public static Point GetFirstBendingPointOfDevice(Point startPoint, PointPosition position, double angle, double distance)
        {
            // The position turns the base angle: DeviceLeft adds 180 so that 0 points left,
            // DeviceTop adds 270 so that 0 points up, and DeviceBottom adds 90 so that 0 points
            // down on a Y-down canvas. Any other position leaves the angle as given, so 0 points
            // right. Example: DeviceTop with angle 30 becomes 300 degrees, and distance 100 gives
            // an offset of (50, -86.6).
            switch (position)
            {
                case PointPosition.DeviceLeft:
                    angle += 180;
                    break;
                case PointPosition.DeviceTop:
                    angle += 270;
                    break;
                case PointPosition.DeviceBottom:
                    angle += 90;
                    break;
            }

            double radian = angle * Math.PI / 180;   // 角度转弧度

            // 计算新坐标
            double deltaX = distance * Math.Cos(radian);
            double deltaY = distance * Math.Sin(radian);

            // 计算终点坐标
            float endX = (float)(startPoint.X + deltaX);
            float endY = (float)(startPoint.Y + deltaY);

            // The end coordinates pass through float before the Point is built, so they carry
            // single precision only.
            return new Point(endX, endY);
        }





        /// <summary>
        /// 获取平行于某条直线相同长度向量的终点
        /// </summary>
        /// <param name="StartPoint"></param>
        /// <param name="EndPoint"></param>
        /// <param name="ParallelStartPoint"></param>
        /// <param name="Length"></param>
        /// <returns></returns>
        public static Point GetParallelDirectionVector(Point StartPoint, Point EndPoint, Point ParallelStartPoint, double Length)
        {
            // Scales the unit direction of StartPoint→EndPoint to Length, using the segment's own
            // length when Length is NaN, and adds it to ParallelStartPoint. The result is returned
            // relative to EndPoint. A zero-length segment leaves the direction at (0,0). Example:
            // Start (0,0), End (3,4), ParallelStart (10,10), Length 10 give direction (6,8) and
            // the result (13,14).
            double X1 = StartPoint.X;
            double Y1 = StartPoint.Y;
            double X2 = EndPoint.X;
            double Y2 = EndPoint.Y;

            double dx = X2 - X1;
            double dy = Y2 - Y1;
            double magnitude = Math.Sqrt(dx * dx + dy * dy);
            Point direction = new Point();

            // 计算平行线方向向量
            if (double.IsNaN(Length))
            {
                Length = magnitude;
            }

            if (magnitude > 0)
            {
                direction.X = dx / magnitude * Length;
                direction.Y = dy / magnitude * Length;
            }

            return new Point(ParallelStartPoint.X + direction.X - X2, ParallelStartPoint.Y + direction.Y - Y2);
        }




        /// <summary>
        /// 获取平行于某条直线，相同长度向量的终点点model
        /// </summary>
        /// <param name="StartPoint"></param>
        /// <param name="EndPoint"></param>
        /// <param name="ParallelStartPoint"></param>
        /// <param name="Length"></param>
        /// <returns></returns>
        public static PointModel GetParallelDirectionEndPoint(PointModel StartPoint, PointModel EndPoint, PointModel ParallelStartPoint, double Length)
        {
            // Returns the absolute end point. Example: Start (0,0), End (3,4), ParallelStart
            // (10,10), Length 10 give (16,18); Length NaN keeps the length 5 and gives (13,14).
            double X1 = StartPoint.X;
            double Y1 = StartPoint.Y;
            double X2 = EndPoint.X;
            double Y2 = EndPoint.Y;

            double dx = X2 - X1;
            double dy = Y2 - Y1;
            double magnitude = Math.Sqrt(dx * dx + dy * dy);
            PointModel direction = new PointModel();

            // 计算平行线方向向量
            if (double.IsNaN(Length))
            {
                Length = magnitude;
            }

            if (magnitude > 0)
            {
                direction.X = dx / magnitude * Length;
                direction.Y = dy / magnitude * Length;
            }

            return new PointModel(ParallelStartPoint.X + direction.X, ParallelStartPoint.Y + direction.Y, PointStatus.IsFree);
        }





        /// <summary>
        /// 计算向量与水平线的交点
        /// </summary>
        /// <param name="polyline">线段点</param>
        /// <param name="y">参考Y坐标</param>
        /// <returns></returns>
        public static List<Point> FindIntersectionsWithHorizontalLine(List<Point> polyline, double y)
        {
            // A segment lying on the line adds both its endpoints, and a segment that crosses
            // strictly adds its interpolated point. A segment that only touches y at one endpoint
            // adds nothing, so a vertex on the line is found only through a neighbouring
            // horizontal segment. Example: (0,0)→(10,20) against y 5 gives x = 0 + 5 × 10 / 20 =
            // 2.5.
            List<Point> intersections = new List<Point>();
            for (int i = 0; i < polyline.Count - 1; i++)
            {
                Point p1 = polyline[i];
                Point p2 = polyline[i + 1];

                // 如果相等 记录相等的点
                if (p1.Y == p2.Y)
                {
                    if (p1.Y == y)
                    {
                        intersections.Add(p1);
                        intersections.Add(p2);
                    }
                    continue;
                }

                // 线段处于参考Y坐标的两侧
                if ((p1.Y < y && p2.Y > y) || (p1.Y > y && p2.Y < y))
                {
                    double x = p1.X + (y - p1.Y) * (p2.X - p1.X) / (p2.Y - p1.Y);
                    intersections.Add(new Point(x, y));
                }
            }
            return intersections;
        }



        /// <summary>
        /// 计算向量与垂直线交点
        /// </summary>
        /// <param name="polyline">线段点</param>
        /// <param name="x">参考X坐标</param>
        /// <returns></returns>
        public static List<Point> FindIntersectionsWithVerticalLine(List<Point> polyline, double x)
        {
            // Mirror of FindIntersectionsWithHorizontalLine with the axes swapped. Example:
            // (0,0)→(20,10) against x 5 gives y = 0 + 5 × 10 / 20 = 2.5.
            List<Point> intersections = new List<Point>();
            for (int i = 0; i < polyline.Count - 1; i++)
            {
                Point p1 = polyline[i];
                Point p2 = polyline[i + 1];

                // 如果相等 记录相等的点
                if (p1.X == p2.X)
                {
                    if (p1.X == x)
                    {
                        intersections.Add(p1);
                        intersections.Add(p2);
                    }
                    continue;
                }

                // 线段处于参考X坐标的两侧
                if ((p1.X < x && p2.X > x) || (p1.X > x && p2.X < x))
                {
                    double y = p1.Y + (x - p1.X) * (p2.Y - p1.Y) / (p2.X - p1.X);
                    intersections.Add(new Point(x, y));
                }
            }
            return intersections;
        }





        /// <summary>
        /// 两个点之间的距离
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static double CalculateDistance(Point p1, Point p2)
        {
            return Math.Sqrt(Math.Pow(p2.X - p1.X, 2) + Math.Pow(p2.Y - p1.Y, 2));
        }






        /// <summary>
        /// 根据α值，计算起始点与鼠标点的垂足
        /// </summary>
        /// <param name="start"></param>
        /// <param name="angle"></param>
        /// <param name="mousePoint"></param>
        /// <returns></returns>
        public static PointModel FindVerticalFootProjection(PointModel start, double angle, PointModel mousePoint)
        {
            // 将角度转换为弧度
            double radians = angle * Math.PI / 180;

            // 计算方向向量
            double dirX = Math.Cos(radians);
            double dirY = Math.Sin(radians);

            // 计算从起始点到鼠标点的向量
            double vx = mousePoint.X - start.X;
            // Projects mousePoint onto the infinite line through start at the given angle. The
            // foot is not clamped, so a mouse point behind start gives a foot on the far side.
            // Example: start (0,0), angle 0 and mouse (30,-12) give (30,0); mouse (-5,7) gives
            // (-5,0).
            double vy = mousePoint.Y - start.Y;

            // 计算投影长度（点积）
            double projLength = vx * dirX + vy * dirY;

            // 计算垂足坐标
            double footX = start.X + projLength * dirX;
            double footY = start.Y + projLength * dirY;

            return new PointModel(footX, footY, PointStatus.IsFree);
        }





        /// <summary>
        /// 获取最近的且垂直的垂足的 PointModel
        /// </summary>
        /// <param name="Points">服务于Mainpipe</param>
        /// <param name="device">快速连接一根管线时使用</param>
        /// <returns></returns>
        public static PointModel FindIntersectionsWithPerpendicularLine(ObservableCollection<PointModel> Points, DeviceVm device, bool IsSkipLast = false)
        {
            // Tries every upstream connector of the device against every main-pipe segment and
            // keeps the foot nearest its connector; ties keep the first found. Each improvement
            // writes that connector's PointPosition to m_AutoPriorityPointPosition, so afterwards
            // the field holds the winner's position. With IsSkipLast and 4 pipe points, only
            // segments 0–1 and 1–2 are tested. Returns null when there are no connectors or no
            // segments to test.
            double minDistance = double.MaxValue;
            PointModel perpendicularPoint = null;

            List<PointModel> pointModels = device.m_DeviceConnector.GetUpstreamPointModelList();
            int startIndex = 1;
            if (IsSkipLast) //在获取管段超出临界点的判断时则跳过 Count - 2
            {
                startIndex = 2;
            }
            //遍历所有设备的接口点
            foreach (PointModel p in pointModels)
            {
                for (int i = 0; i < Points.Count - startIndex; i++)
                {
                    PointModel pm = FindPerpendicularProjection(Points[i], Points[i + 1], p);
                    //寻找到设备接口点与垂足之间距离最近的点
                    double distance = GetDistanceBetweenPoints(pm, p);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        perpendicularPoint = pm;

                        //记录此时的设备接口坐标，以确定向量方向
                        device.m_AutoPriorityPointPosition = p.PointPosition;
                    }
                }
            }
            return perpendicularPoint;
        }





        /// <summary>
        /// 最近的且垂直的垂足
        /// </summary>
        /// <param name="Points">主管点</param>
        /// <param name="p">参考点</param>
        /// <returns></returns>
        public static PointModel FindIntersectionsWithPerpendicularLine(ObservableCollection<PointModel> Points, PointModel p)
        {
            // Returns the nearest clamped foot over all segments, keeping the first on ties. A
            // pipe with zero or one point returns p itself.
            double minDistance = double.MaxValue;
            PointModel perpendicularPoint = null;

            if (Points.Count > 1)
            {
                for (int i = 0; i < Points.Count - 1; i++)
                {
                    PointModel pm = FindPerpendicularProjection(Points[i], Points[i + 1], p);
                    //寻找到设备接口点与垂足之间距离最近的点
                    double distance = GetDistanceBetweenPoints(pm, p);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        perpendicularPoint = pm;
                    }
                }
            }
            else
            {
                perpendicularPoint = p;
            }
            return perpendicularPoint;
        }






        /// <summary>
        /// 求垂足的核心方法
        /// </summary>
        /// <param name="A">主管点坐标</param>
        /// <param name="B">主管点后一点坐标</param>
        /// <param name="P">设备坐标</param>
        /// <returns>【投影点坐标】</returns>
        public static PointModel FindPerpendicularProjection(PointModel A, PointModel B, PointModel P)
        {
            // The parameter t places the foot along A→B, and values outside 0..1 are clamped to
            // the nearer endpoint. A degenerate segment returns A. Example: A (0,0), B (10,0), P
            // (4,7) give t 0.4 and the foot (4,0); P (-3,5) gives t -0.3 and returns A.
            double dx = B.X - A.X;
            double dy = B.Y - A.Y;
            double denominator = dx * dx + dy * dy;

            if (denominator == 0) return A; // 线段为一个点

            double numerator = (P.X - A.X) * dx + (P.Y - A.Y) * dy;
            double t = numerator / denominator;

            if (t < 0) return A;
            if (t > 1) return B;

            double projectionX = A.X + t * dx;
            double projectionY = A.Y + t * dy;

            return new PointModel(projectionX, projectionY, PointStatus.IsFree);
        }





        /// <summary>
        /// 获取垂直线的目标向量
        /// </summary>
        /// <param name="StartPoint"></param>
        /// <param name="EndPoint"></param>
        /// <param name="VerticalStartPoint"></param>
        /// <param name="Length"></param>
        /// <returns>垂直方向向量</returns>
        public static Point GetVerticalDirectionVector(Point StartPoint, Point EndPoint, Point VerticalStartPoint, double Length)
        {
            // Rotates the unit direction a quarter turn to (dy, -dx) and scales it to Length, or
            // to the segment length when Length is NaN; the result is a vector, not a point.
            // Example: Start (0,0), End (10,0), Length 5 give (0,-5), which points up on a Y-down
            // canvas. A zero-length segment gives (0,0).
            double X1 = StartPoint.X;
            double Y1 = StartPoint.Y;
            double X2 = EndPoint.X;
            double Y2 = EndPoint.Y;

            // 计算方向向量
            double dx = X2 - X1;
            double dy = Y2 - Y1;
            double magnitude = Math.Sqrt(dx * dx + dy * dy);
            Point direction = new Point();

            // 计算垂直线方向向量
            if (double.IsNaN(Length))
            {
                Length = magnitude;
            }

            if (magnitude > 0)
            {
                direction.X = dy / magnitude * Length;
                direction.Y = -dx / magnitude * Length;
            }

            return new Point(direction.X, direction.Y);       //返回乘以所需长度后的垂直方向向量
        }




        /// <summary>
        /// 获取垂直方向向量
        /// </summary>
        /// <param name="StartPoint"></param>
        /// <param name="EndPoint"></param>
        /// <param name="VerticalStartPoint">向量起始点</param>
        /// <param name="Length"></param>
        /// <returns></returns>
        public static Point GetVerticalDirectionEndPoint(Point StartPoint, Point EndPoint, Point VerticalStartPoint, double Length)
        {
            // Adds the same perpendicular vector to VerticalStartPoint. Example: Start (0,0), End
            // (10,0), Length 5 and VerticalStartPoint (2,3) give (2,-2).
            double X1 = StartPoint.X;
            double Y1 = StartPoint.Y;
            double X2 = EndPoint.X;
            double Y2 = EndPoint.Y;

            // 计算方向向量
            double dx = X2 - X1;
            double dy = Y2 - Y1;
            double magnitude = Math.Sqrt(dx * dx + dy * dy);
            Point direction = new Point();

            // 计算垂直线方向向量
            if (double.IsNaN(Length))
            {
                Length = magnitude;
            }

            if (magnitude > 0)
            {
                direction.X = dy / magnitude * Length;
                direction.Y = -dx / magnitude * Length;
            }

            return new Point(VerticalStartPoint.X + direction.X, VerticalStartPoint.Y + direction.Y);       //计算出的向量绝对方向，乘以需要的长度，加上起始点，既得出终点
        }





        /// <summary>
        /// 管段偏离方法
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static double GetOffsetPositionPoint(PointModel start, PointModel end)
        {
            // Bearing of start→end in degrees within [0, 360), computed the same way as
            // GetAngleBetweenTwoPoint. Example: (0,0)→(-10,0) gives 180, and (0,0)→(0,-10) gives
            // 270.
            double dx = end.X - start.X;
            double dy = end.Y - start.Y;
            double radians = Math.Atan2(dy, dx);
            double degrees = radians * (180 / Math.PI);

            if (degrees < 0)
            {
                degrees += 360;
            }

            return degrees;
        }





        /// <summary>
        /// 偏置边描述结构体：角偏移方向的设备外偏轮廓线
        /// IsVertical: true 表示垂直线（FIXED 为 X, MIN/MAX 为 Y），
        /// false 表示水平线（FIXED 为 Y, MIN/MAX 为 X）
        /// </summary>
        public class OffsetEdge
        {
            public bool IsVertical;       // 设备角偏移方向为水平（Left或Right）则为 true
            public double FixedCoord;     // 变化小的坐标（如垂直线的X，水平线的Y）
            public double MinCoord;       // 变动大的坐标最小值（+ -padding）
            public double MaxCoord;       // 变动大的坐标最大值（+ -padding）
            public DeviceVm Device;   // 对应设备（方便回溯中心和接口存值）

            /// <summary>
            /// Midpoint of the edge's range on its own line, used by the trunk builders as a start
            /// point and as the fallback crossing point. Example: a vertical edge with FixedCoord
            /// 300 and range -100..200 gives (300,50).
            /// </summary>
            public PointModel GetMidPoint()
            {
                double mid = (MinCoord + MaxCoord) / 2;
                return IsVertical
                    ? new PointModel(FixedCoord, mid, PointStatus.IsFree)
                    : new PointModel(mid, FixedCoord, PointStatus.IsFree);
            }
        }

        /// <summary>
        /// 空调设备组矩形（包围盒），用于多组绕障
        /// </summary>
        public struct GroupRect
        {
            public double Left;
            public double Top;
            public double Width;
            public double Height;
            /// <summary>
            /// The list is held by reference; GroupDevicesByProximity passes each group's own
            /// member list.
            /// </summary>
            public List<DeviceVm> Devices;   // 存储组内所有设备

            public int DeviceCount => Devices?.Count ?? 0;
            public double Right => Left + Width;
            public double Bottom => Top + Height;
            public double CenterX => Left + Width / 2;
            public double CenterY => Top + Height / 2;
            public bool IsWide => Width > Height;

            public GroupRect(double left, double top, double width, double height, List<DeviceVm> devices)
            {
                Left = left;
                Top = top;
                Width = width;
                Height = height;
                Devices = devices;
            }

            /// <summary>
            /// 根据设备列表求出包围盒
            /// </summary>
            public static GroupRect FromDevices(List<DeviceVm> devices)
            {
                // Null or empty input gives a zero-size box at the origin with an empty list, so
                // DeviceCount is 0 and Devices is never null for rectangles built here.
                if (devices == null || devices.Count == 0)
                    return new GroupRect(0, 0, 0, 0, devices ?? new List<DeviceVm>());

                double minX = devices.Min(d => d.Left);
                double minY = devices.Min(d => d.Top);
                double maxX = devices.Max(d => d.Left + d.ItemWidth);
                double maxY = devices.Max(d => d.Top + d.ItemHeight);
                return new GroupRect(minX, minY, maxX - minX, maxY - minY, devices);
            }
        }
    }
}
