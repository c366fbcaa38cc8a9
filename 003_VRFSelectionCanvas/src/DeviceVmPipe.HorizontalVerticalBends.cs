/*
 * Picks one or two free bend points for a pipe and appends them to a list the caller passes in. It
 * works from the pipe's own points, the point its first point is connected to, and the upstream
 * device's angle and vertical-mirror flag. It first compares the pipe's last point with that start
 * connection point, then walks a decision tree. The tree branches on the device angle (0, 90, 180,
 * 270 or the open ranges between them), then on the mirror flag, then on which side of the start
 * connection the end lies, and in some branches on where the end's own connection sits. Bend
 * coordinates come from the largest, smallest or mean X and Y over all pipe points, sometimes
 * pushed 50 further out. In several branches nothing is appended, and when the start connection is
 * a Branch2 point the upstream device is mirror-flipped instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;

namespace VRFSelectionCanvas
{
    public partial class DeviceVmPipe: DesignerItemViewModelBase
    {
        /// <summary>
        /// Appends zero, one or two new PointModel bends to OrthoList and never removes or reorders
        /// what is already there. It reads Points[0].m_ConnectedPoint unconditionally, so the pipe
        /// needs at least one point and its first point must be connected. Past the distance checks
        /// it also reads m_UpstreamDev, its m_DeviceData and the start connection's
        /// m_VirtualDisplayPoint. Bends are built from aggregates over every pipe point, so
        /// intermediate points shift the Max, Min and mean values as much as the endpoints do.
        /// </summary>
        private void GetPipeHorizontalVerticalList(List<PointModel> OrthoList)
        {
            // Set only when the start connection's position is Branch2. In the branches where the
            // end lies on the "wrong" side, this flag decides whether the upstream device is
            // mirror-flipped; when it is false those branches add nothing.
            bool IsStartPointIsBranchPointOrAutoPipeLine = false;

            if (Points[0].m_ConnectedPoint.PointPosition == PointPosition.Branch2)
            {
                IsStartPointIsBranchPointOrAutoPipeLine = true;
            }

            // NewFormPoint is the first bend appended. NewToPoint is a second bend used where the
            // route needs two corners to step around the pipe's extent. Each branch that sets
            // NewToPoint also sets NewFormPoint, so OrthoList grows by 0, 1 or 2.
            PointModel NewFormPoint = null;
            PointModel NewToPoint = null;
            // The distance tests run before any device state is read. Example: start connection at
            // (100,200). A last point at (130,500) gives |130-100| = 30 < 50, so this empty branch
            // is taken and nothing is added. A last point at (400,220) gives an X gap of 300 but a
            // Y gap of 20 < 50, so the method returns.
            if (Math.Abs(Points.Last().X - Points[0].m_ConnectedPoint.X) < 50)
            {

            }
            else if (Math.Abs(Points.Last().Y - Points[0].m_ConnectedPoint.Y) < 50)
            {
                // With the end within 50 vertically of the start connection, no bend is added and
                // no flip happens.
                return;
            }

            else
            {
                bool IsStartConnectPointCoordinateXGreater = Points[0].m_ConnectedPoint.m_VirtualDisplayPoint.X < Points[0].m_ConnectedPoint.X;
                bool IsStartConnectPointCoordinateYGreater = Points[0].m_ConnectedPoint.m_VirtualDisplayPoint.Y < Points[0].m_ConnectedPoint.Y;
                // True when the last pipe point has a smaller X than the start connection point.
                // The next line makes the same test for Y. These two flags decide most branches
                // below. Example: last point (80,300) against start connection (100,200) gives X
                // true and Y false.
                bool IsEndPointConnectPointCoordinateXGreater = Points.Last().X < Points[0].m_ConnectedPoint.X;
                bool IsEndPointConnectPointCoordinateYGreater = Points.Last().Y < Points[0].m_ConnectedPoint.Y;
                // These stay null unless the last point is itself connected. Every later test is
                // written as "!= null && == value", so an unconnected end always falls to the else
                // side of those tests.
                bool? IsEndConnectPointCoordinateXGreater = null;
                bool? IsEndConnectPointCoordinateYGreater = null;
                // The guard is needed because m_ConnectedPoint and its m_VirtualDisplayPoint are
                // read only here. An unconnected end would otherwise have no connection to compare
                // against. Each flag is true when the end connection's virtual display point has a
                // smaller coordinate than the last point.
                if (Points.Last().IsPointConnected)
                {
                    IsEndConnectPointCoordinateXGreater = Points.Last().m_ConnectedPoint.m_VirtualDisplayPoint.X < Points.Last().X;
                    IsEndConnectPointCoordinateYGreater = Points.Last().m_ConnectedPoint.m_VirtualDisplayPoint.Y < Points.Last().Y;
                }

                // The angle cases are tested in ascending order: exactly 0, 90, 180 and 270, and
                // the open ranges between them. Any angle outside them, such as a negative value
                // or 360 and above, matches no case and adds nothing.
                if (m_UpstreamDev.Angle == 0)
                {

                    // At angle 0 the Y side of the end is tested first. With mirroring on, an end
                    // with smaller Y gets a single corner. Otherwise the device may be flipped.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsEndPointConnectPointCoordinateYGreater)
                        {
                            if (IsEndPointConnectPointCoordinateXGreater)
                            {
                                // The corner takes the pipe's largest X and smallest Y. Example:
                                // points (100,300) and (20,80) give (100,80).
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                            }
                            else
                            {
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                            }
                        }
                        else
                        {
                            // The device is flipped only when the start is a Branch2 connection.
                            // For any other start, this branch adds no bend.
                            if (IsStartPointIsBranchPointOrAutoPipeLine)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                    }
                    else
                    {
                        // Unmirrored at angle 0, the Y outcomes are the other way round from the
                        // mirrored case. A smaller-Y end leads to a possible flip, and a larger-Y
                        // end gets a corner.
                        if (IsEndPointConnectPointCoordinateYGreater)
                        {
                            if (IsStartPointIsBranchPointOrAutoPipeLine)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                        else
                        {
                            if (IsEndPointConnectPointCoordinateXGreater)
                            {
                                // Both corners use the largest X. The X side of the end chooses
                                // between the largest Y (smaller-X end) and the smallest Y
                                // (otherwise).
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                            }
                            else
                            {
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);

                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle > 0 && m_UpstreamDev.Angle < 90)
                {
                    // For angles strictly between 0 and 90 with mirroring on, the end's Y side is
                    // tested first, then its X side. Some cases also look at the end connection's
                    // flags to choose between one corner and a two-point detour.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsEndPointConnectPointCoordinateYGreater)
                        {
                            if (IsEndPointConnectPointCoordinateXGreater)
                            {
                                // A two-point detour 50 past the pipe's largest X, running from
                                // the largest Y to the smallest Y. Example: points with X in
                                // 100..400 and Y in 50..300 give (450,300) then (450,50).
                                NewFormPoint = new PointModel(Points.Max(p => p.X) + 50, Points.Max(p => p.Y), PointStatus.IsFree);
                                NewToPoint = new PointModel(Points.Max(p => p.X) + 50, Points.Min(p => p.Y), PointStatus.IsFree);
                            }
                            else
                            {
                                // Only a connected end whose connection has a larger or equal Y
                                // than the last point takes this path. An unconnected end goes to
                                // the single corner below.
                                if (IsEndConnectPointCoordinateYGreater != null && IsEndConnectPointCoordinateYGreater == false)
                                {
                                    // Within that case, an end connection with a smaller X than
                                    // the last point uses the same detour past the largest X.
                                    // Otherwise the vertical run sits at the mean X.
                                    if (IsEndConnectPointCoordinateXGreater != null && IsEndConnectPointCoordinateXGreater == true)
                                    {
                                        NewFormPoint = new PointModel(Points.Max(p => p.X) + 50, Points.Max(p => p.Y), PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Max(p => p.X) + 50, Points.Min(p => p.Y), PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // The vertical run is placed at the mean X of all pipe
                                        // points. Example: X values 100, 200 and 600 sum to 900,
                                        // and 900 / 3 = 300, giving bends (300, maxY) then (300,
                                        // minY).
                                        NewFormPoint = new PointModel(Points.Sum(p => p.X) / Points.Count, Points.Max(p => p.Y), PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Sum(p => p.X) / Points.Count, Points.Min(p => p.Y), PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    // A single corner at the largest X and largest Y, used when
                                    // the end is unconnected or its connection has a smaller Y.
                                    NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                                }

                            }
                        }
                        else
                        {
                            // With a larger-or-equal Y end, the X side decides. A smaller-X end
                            // leads to a possible flip, and any other end gets the corner at the
                            // largest X and smallest Y.
                            if (IsEndPointConnectPointCoordinateXGreater)
                            {
                                if (IsStartPointIsBranchPointOrAutoPipeLine)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                            else
                            {
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                            }
                        }
                    }
                    else
                    {
                        // Unmirrored in (0,90), X is tested before Y, the reverse of the mirrored
                        // branch. A smaller-X end gets bends, and a larger-or-equal X end leads to
                        // a flip or a single corner.
                        if (IsEndPointConnectPointCoordinateXGreater)
                        {
                            if (IsEndPointConnectPointCoordinateYGreater)
                            {
                                // A two-point detour 50 past the largest Y, running horizontally
                                // from the largest X to the smallest X. Example: Y max 300 gives
                                // (maxX,350) then (minX,350).
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y) + 50, PointStatus.IsFree);
                                NewToPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y) + 50, PointStatus.IsFree);
                            }
                            else
                            {
                                // Only a connected end whose connection has a larger or equal X
                                // takes this path. Within it, a smaller-Y connection reuses the
                                // +50 detour, and any other value uses a run at the mean Y.
                                if (IsEndConnectPointCoordinateXGreater != null && IsEndConnectPointCoordinateXGreater == false)
                                {
                                    if (IsEndConnectPointCoordinateYGreater != null && IsEndConnectPointCoordinateYGreater == true)
                                    {
                                        NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y) + 50, PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y) + 50, PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // The horizontal run is placed at the mean Y over all pipe
                                        // points, from the largest X to the smallest X.
                                        NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Sum(p => p.Y) / Points.Count, PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Min(p => p.X), Points.Sum(p => p.Y) / Points.Count, PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    // A single corner at the largest X and largest Y, used for an
                                    // unconnected end or one whose connection has a smaller X.
                                    NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                                }
                            }
                        }
                        else
                        {
                            // With a larger-or-equal X end, a smaller-Y end leads to a possible
                            // flip. Any other end gets the corner at the smallest X and largest Y.
                            if (IsEndPointConnectPointCoordinateYGreater)
                            {
                                if (IsStartPointIsBranchPointOrAutoPipeLine)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                            else
                            {
                                NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle == 90)
                {
                    // At exactly 90 with mirroring on, a smaller-X end leads only to a possible
                    // flip. Any other end gets one corner at the largest Y, with X chosen by the
                    // end's Y side.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsEndPointConnectPointCoordinateXGreater)
                        {

                            if (IsStartPointIsBranchPointOrAutoPipeLine)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                        else
                        {

                            // A smaller-Y end takes the largest X. The else branch takes the
                            // smallest X. Both corners share the largest Y.
                            if (IsEndPointConnectPointCoordinateYGreater)
                            {
                                //横右上
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);

                            }
                            else
                            {
                                //横向（下）            
                                NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                            }
                        }
                    }
                    else
                    {
                        // Unmirrored at 90, a smaller-X end gets one corner at the largest Y. Its
                        // X is the smallest for a smaller-Y end and the largest otherwise.
                        if (IsEndPointConnectPointCoordinateXGreater)
                        {
                            if (IsEndPointConnectPointCoordinateYGreater)
                            {
                                //左上
                                NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                            }
                            else
                            {
                                //横左下
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);

                            }
                        }
                        else
                        {
                            // Unlike most branches, a non-Branch2 start still gets a bend here.
                            // The Branch2 case flips the device and adds nothing, while other
                            // starts get one corner at the largest Y.
                            if (IsStartPointIsBranchPointOrAutoPipeLine)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                            else
                            {
                                // A smaller-Y end takes the largest X, and any other end takes the
                                // smallest X.
                                if (IsEndPointConnectPointCoordinateYGreater)
                                {
                                    //横左上
                                    NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                                }
                                else
                                {
                                    //横右上
                                    NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);

                                }

                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle > 90 && m_UpstreamDev.Angle < 180)
                {
                    // For angles strictly between 90 and 180 with mirroring on, the X side is
                    // tested first. A smaller-X end with smaller Y leads to a possible flip, and
                    // one with larger-or-equal Y gets the corner at the largest X and Y.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsEndPointConnectPointCoordinateXGreater)
                        {
                            if (IsEndPointConnectPointCoordinateYGreater)
                            {
                                if (IsStartPointIsBranchPointOrAutoPipeLine)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                            else
                            {
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);

                            }
                        }
                        else
                        {
                            // A larger-or-equal X end with smaller Y gets a detour 50 past the
                            // largest Y, running from the smallest X to the largest X. This is the
                            // same pair of points as the connected case just below.
                            if (IsEndPointConnectPointCoordinateYGreater)
                            {
                                //横右上
                                NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y) + 50, PointStatus.IsFree); NewToPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y) + 50, PointStatus.IsFree);
                            }
                            else
                            {
                                // Only a connected end whose connection has a smaller X than the
                                // last point reaches the two-point choices. A smaller-Y connection
                                // reuses the +50 detour, and any other value runs at the mean Y.
                                // An unconnected end gets a single corner instead.
                                if (IsEndConnectPointCoordinateXGreater != null && IsEndConnectPointCoordinateXGreater == true)
                                {
                                    if (IsEndConnectPointCoordinateYGreater != null && IsEndConnectPointCoordinateYGreater == true)
                                    {
                                        NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y) + 50, PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y) + 50, PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // The horizontal run sits at the mean Y, from the smallest
                                        // X to the largest X. Example: Y values 50, 100 and 300
                                        // give 450 / 3 = 150.
                                        NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Sum(p => p.Y) / Points.Count, PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Max(p => p.X), Points.Sum(p => p.Y) / Points.Count, PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    // A single corner at the smallest X and largest Y.
                                    NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                                }

                            }
                        }
                    }
                    else
                    {
                        // Unmirrored in (90,180), the Y side is tested first. A smaller-Y end gets
                        // vertical detours or a corner. A larger-or-equal Y end gets a corner or a
                        // flip.
                        if (IsEndPointConnectPointCoordinateYGreater)
                        {
                            if (IsEndPointConnectPointCoordinateXGreater)
                            {
                                // Only a connected end whose connection has a larger or equal Y
                                // than the last point takes the two-point paths. An unconnected
                                // end goes to the single corner at the smallest X and largest Y.
                                if (IsEndConnectPointCoordinateYGreater != null && IsEndConnectPointCoordinateYGreater == false)
                                {
                                    if (IsEndConnectPointCoordinateXGreater != null && IsEndConnectPointCoordinateXGreater == true)
                                    {
                                        // A smaller-X end connection gives a vertical run at the
                                        // mean X from the largest Y to the smallest Y. Otherwise
                                        // the run is moved 50 below the smallest X.
                                        NewFormPoint = new PointModel(Points.Sum(p => p.X) / Points.Count, Points.Max(p => p.Y), PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Sum(p => p.X) / Points.Count, Points.Min(p => p.Y), PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // Example: X min 100 gives bends (50, maxY) then (50,
                                        // minY).
                                        NewFormPoint = new PointModel(Points.Min(p => p.X) - 50, Points.Max(p => p.Y), PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Min(p => p.X) - 50, Points.Min(p => p.Y), PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                                }
                            }
                            else
                            {
                                // A smaller-Y end with larger-or-equal X always gets the detour 50
                                // below the smallest X, whatever its connection state.
                                NewFormPoint = new PointModel(Points.Min(p => p.X) - 50, Points.Max(p => p.Y), PointStatus.IsFree);
                                NewToPoint = new PointModel(Points.Min(p => p.X) - 50, Points.Min(p => p.Y), PointStatus.IsFree);
                            }
                        }
                        else
                        {
                            // A larger-or-equal Y end with smaller X gets a corner at the smallest
                            // X and Y. Any other end leads to a possible flip.
                            if (IsEndPointConnectPointCoordinateXGreater)
                            {
                                NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                            }
                            else
                            {
                                if (IsStartPointIsBranchPointOrAutoPipeLine)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle == 180)
                {
                    // At exactly 180 with mirroring on, a smaller-Y end leads only to a possible
                    // flip. Otherwise bends sit at the smallest X.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsEndPointConnectPointCoordinateYGreater)
                        {
                            if (IsStartPointIsBranchPointOrAutoPipeLine)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                        else
                        {
                            // A connected end whose connection has a smaller X than the last point
                            // always gets one corner. A null or larger-or-equal connection flag
                            // goes to the else branch, where a larger-or-equal X end gets a mean-Y
                            // run instead.
                            if (IsEndConnectPointCoordinateXGreater != null && IsEndConnectPointCoordinateXGreater == false)
                            {
                                if (IsEndPointConnectPointCoordinateXGreater)
                                {
                                    NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                                }
                                else
                                {
                                    // A single corner at the smallest X and largest Y.
                                    NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                                }
                            }
                            else
                            {
                                if (IsEndPointConnectPointCoordinateXGreater)
                                {
                                    NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                                }
                                else
                                {
                                    // The horizontal run at the mean Y spans from the smallest X
                                    // to the largest X.
                                    NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Sum(p => p.Y) / Points.Count, PointStatus.IsFree);
                                    NewToPoint = new PointModel(Points.Max(p => p.X), Points.Sum(p => p.Y) / Points.Count, PointStatus.IsFree);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Unmirrored at 180, the Y outcomes are the other way round. A smaller-Y
                        // end gets bends, and a larger-or-equal Y end leads to a possible flip.
                        if (IsEndPointConnectPointCoordinateYGreater)
                        {
                            if (IsEndPointConnectPointCoordinateXGreater)
                            {
                                NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                            }
                            else
                            {
                                // With larger-or-equal X, the run sits at the mean Y from the
                                // smallest X to the largest X, the same pair as in the mirrored
                                // branch.
                                NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Sum(p => p.Y) / Points.Count, PointStatus.IsFree);
                                NewToPoint = new PointModel(Points.Max(p => p.X), Points.Sum(p => p.Y) / Points.Count, PointStatus.IsFree);
                            }
                        }
                        else
                        {
                            if (IsStartPointIsBranchPointOrAutoPipeLine)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle > 180 && m_UpstreamDev.Angle < 270)
                {
                    // For angles strictly between 180 and 270 with mirroring on, the Y side is
                    // tested first. A smaller-Y end gets a corner or a possible flip, and a
                    // larger-or-equal Y end gets vertical detours.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsEndPointConnectPointCoordinateYGreater)
                        {
                            if (IsEndPointConnectPointCoordinateXGreater)
                            {
                                // A single corner at the smallest X and largest Y.
                                NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                            }
                            else
                            {
                                if (IsStartPointIsBranchPointOrAutoPipeLine)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                        }
                        else
                        {
                            if (IsEndPointConnectPointCoordinateXGreater)
                            {
                                // Only a connected end whose connection has a smaller Y than the
                                // last point takes the two-point choices here. An unconnected end
                                // goes to the single corner at the smallest X and Y.
                                if (IsEndConnectPointCoordinateYGreater != null && IsEndConnectPointCoordinateYGreater == true)
                                {
                                    if (IsEndConnectPointCoordinateXGreater != null && IsEndConnectPointCoordinateXGreater == true)
                                    {
                                        // The vertical run sits at the mean X and goes from the
                                        // smallest Y to the largest Y. That is upward in Y, the
                                        // reverse of the matching (90,180) case.
                                        NewFormPoint = new PointModel(Points.Sum(p => p.X) / Points.Count, Points.Min(p => p.Y), PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Sum(p => p.X) / Points.Count, Points.Max(p => p.Y), PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // The detour is 50 below the smallest X. Example: X min
                                        // 120 gives (70, minY) then (70, maxY).
                                        NewFormPoint = new PointModel(Points.Min(p => p.X) - 50, Points.Min(p => p.Y), PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Min(p => p.X) - 50, Points.Max(p => p.Y), PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                                }
                            }
                            else
                            {
                                // A larger-or-equal X end always gets the detour 50 below the
                                // smallest X, whatever its connection state.
                                NewFormPoint = new PointModel(Points.Min(p => p.X) - 50, Points.Min(p => p.Y), PointStatus.IsFree);
                                NewToPoint = new PointModel(Points.Min(p => p.X) - 50, Points.Max(p => p.Y), PointStatus.IsFree);
                            }
                        }
                    }
                    else
                    {
                        // Unmirrored in (180,270), the X side is tested first. A smaller-X end
                        // gets a corner or a possible flip, and a larger-or-equal X end gets
                        // horizontal detours or a corner.
                        if (IsEndPointConnectPointCoordinateXGreater)
                        {
                            if (IsEndPointConnectPointCoordinateYGreater)
                            {
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                            }
                            else
                            {
                                if (IsStartPointIsBranchPointOrAutoPipeLine)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                        }
                        else
                        {
                            if (IsEndPointConnectPointCoordinateYGreater)
                            {
                                // Only a connected end whose connection has a smaller X takes the
                                // two-point choices. A smaller-Y connection gives a run at the
                                // mean Y, and any other value a run 50 below the smallest Y.
                                if (IsEndConnectPointCoordinateXGreater != null && IsEndConnectPointCoordinateXGreater == true)
                                {
                                    if (IsEndConnectPointCoordinateYGreater != null && IsEndConnectPointCoordinateYGreater == true)
                                    {
                                        NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Sum(p => p.Y) / Points.Count, PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Max(p => p.X), Points.Sum(p => p.Y) / Points.Count, PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // Example: Y min 80 gives (minX,30) then (maxX,30).
                                        NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Min(p => p.Y) - 50, PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Max(p => p.X), Points.Min(p => p.Y) - 50, PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    // A single corner at the smallest X and Y, for an unconnected
                                    // end or one whose connection has a larger or equal X.
                                    NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                                }
                            }
                            else
                            {
                                // A larger-or-equal X end with larger-or-equal Y always gets the
                                // horizontal detour 50 below the smallest Y.
                                NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Min(p => p.Y) - 50, PointStatus.IsFree);
                                NewToPoint = new PointModel(Points.Max(p => p.X), Points.Min(p => p.Y) - 50, PointStatus.IsFree);
                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle == 270)
                {
                    // At exactly 270 with mirroring on, a smaller-X end gets one corner at the
                    // smallest Y. Its X is the largest for a smaller-Y end and the smallest
                    // otherwise. A larger-or-equal X end leads only to a possible flip.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsEndPointConnectPointCoordinateXGreater)
                        {
                            if (IsEndPointConnectPointCoordinateYGreater)
                            {
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                            }
                            else
                            {
                                NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                            }
                        }
                        else
                        {
                            if (IsStartPointIsBranchPointOrAutoPipeLine)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                    }
                    else
                    {
                        // Unmirrored at 270, the X outcomes are the other way round. A smaller-X
                        // end leads to a possible flip, and any other end gets a corner at the
                        // smallest Y.
                        if (IsEndPointConnectPointCoordinateXGreater)
                        {
                            if (IsStartPointIsBranchPointOrAutoPipeLine)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                        else
                        {
                            // A smaller-Y end takes the smallest X, and any other end takes the
                            // largest X.
                            if (IsEndPointConnectPointCoordinateYGreater)
                            {
                                NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                            }
                            else
                            {
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle > 270 && m_UpstreamDev.Angle < 360)
                {
                    // For angles strictly between 270 and 360 with mirroring on, a smaller-X end
                    // gets horizontal detours or a corner. A larger-or-equal X end gets a corner
                    // or a possible flip.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsEndPointConnectPointCoordinateXGreater)
                        {
                            if (IsEndPointConnectPointCoordinateYGreater)
                            {
                                // Only a connected end whose connection has a larger or equal X
                                // takes the two-point choices. A smaller-Y connection gives a run
                                // at the mean Y, and any other value a run 50 below the smallest
                                // Y.
                                if (IsEndConnectPointCoordinateXGreater != null && IsEndConnectPointCoordinateXGreater == false)
                                {
                                    if (IsEndConnectPointCoordinateYGreater != null && IsEndConnectPointCoordinateYGreater == true)
                                    {
                                        NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Sum(p => p.Y) / Points.Count, PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Min(p => p.X), Points.Sum(p => p.Y) / Points.Count, PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // The run goes from the largest X to the smallest X.
                                        // Example: Y min 40 gives (maxX,-10) then (minX,-10), so
                                        // bend coordinates can go negative.
                                        NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Min(p => p.Y) - 50, PointStatus.IsFree);
                                        NewToPoint = new PointModel(Points.Min(p => p.X), Points.Min(p => p.Y) - 50, PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                                }
                            }
                            else
                            {
                                // A smaller-X end with larger-or-equal Y always gets the detour 50
                                // below the smallest Y.
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Min(p => p.Y) - 50, PointStatus.IsFree);
                                NewToPoint = new PointModel(Points.Min(p => p.X), Points.Min(p => p.Y) - 50, PointStatus.IsFree);
                            }
                        }
                        else
                        {
                            if (IsEndPointConnectPointCoordinateYGreater)
                            {
                                // A single corner at the smallest X and Y.
                                NewFormPoint = new PointModel(Points.Min(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                            }
                            else
                            {
                                if (IsStartPointIsBranchPointOrAutoPipeLine)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Unmirrored in (270,360), a smaller-Y end gets a possible flip or a
                        // corner at the largest X and Y. Any other end gets vertical detours or a
                        // corner past the largest X.
                        if (IsEndPointConnectPointCoordinateYGreater)
                        {
                            if (IsEndPointConnectPointCoordinateXGreater)
                            {
                                if (IsStartPointIsBranchPointOrAutoPipeLine)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                            else
                            {
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Max(p => p.Y), PointStatus.IsFree);
                            }
                        }
                        else
                        {
                            // A smaller-X end is handled first, before any end-connection test. It
                            // gets a detour 50 past the largest X, going from the smallest Y to
                            // the largest Y.
                            if (IsEndPointConnectPointCoordinateXGreater)
                            {
                                NewFormPoint = new PointModel(Points.Max(p => p.X) + 50, Points.Min(p => p.Y), PointStatus.IsFree);
                                NewToPoint = new PointModel(Points.Max(p => p.X) + 50, Points.Max(p => p.Y), PointStatus.IsFree);
                            }
                            else if (IsEndConnectPointCoordinateYGreater != null && IsEndConnectPointCoordinateYGreater == true)
                            {
                                // Reached only for a connected end whose connection has a smaller
                                // Y. A smaller-X connection reuses the +50 detour, and any other
                                // value gives a run at the mean X.
                                if (IsEndConnectPointCoordinateXGreater != null && IsEndConnectPointCoordinateXGreater == true)
                                {
                                    NewFormPoint = new PointModel(Points.Max(p => p.X) + 50, Points.Min(p => p.Y), PointStatus.IsFree);
                                    NewToPoint = new PointModel(Points.Max(p => p.X) + 50, Points.Max(p => p.Y), PointStatus.IsFree);
                                }
                                else
                                {
                                    // Example: X values 100 and 500 give a mean of 300, so the
                                    // bends are (300, minY) then (300, maxY).
                                    NewFormPoint = new PointModel(Points.Sum(p => p.X) / Points.Count, Points.Min(p => p.Y), PointStatus.IsFree);
                                    NewToPoint = new PointModel(Points.Sum(p => p.X) / Points.Count, Points.Max(p => p.Y), PointStatus.IsFree);
                                }
                            }
                            else
                            {
                                // A single corner at the largest X and smallest Y, for an
                                // unconnected end or one whose connection has a larger or equal Y.
                                NewFormPoint = new PointModel(Points.Max(p => p.X), Points.Min(p => p.Y), PointStatus.IsFree);
                            }
                        }
                    }
                }



                // From is appended before To, so the list keeps the route's order of corners. A
                // branch that only flipped the device, or matched no angle, leaves both null and
                // appends nothing.
                if (NewFormPoint != null)
                    OrthoList.Add(NewFormPoint);

                if (NewToPoint != null)
                    OrthoList.Add(NewToPoint);
            }

        }
    }
}
