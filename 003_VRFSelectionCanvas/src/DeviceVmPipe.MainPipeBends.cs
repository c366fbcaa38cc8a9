/*
 * Computes the bend points for a device pipe's main run and appends them to the caller's list. The
 * method reads the pipe's own Points, the upstream connection held by the first point, the
 * optional downstream connection held by the last point, and the upstream device's Angle and
 * vertical mirror flag. From these it picks one leaf of a large case table. A leaf either adds one
 * corner taken from the bounding box of the points, or adds two points that form a jog offset by
 * 50 or placed at the mean coordinate. In the remaining case, when the upstream connection is a
 * Branch2 point, it asks the upstream device to flip itself and adds nothing. An end closer than
 * 50 to the upstream connection on either axis produces no bends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;

namespace VRFSelectionCanvas
{
    public partial class DeviceVmPipe : DesignerItemViewModelBase
    {
        /// <summary>
        /// Get pipe base main Point list
        /// </summary>
        /// <param name="OrthoList"></param>
        private void GetPipeBaseMainPipeList(List<PointModel> OrthoList)
        {
            // The flag is true only when the first point is attached to a Branch2 connection
            // point. Every leaf below that would flip the upstream device checks this flag first.
            // For any other upstream point position those leaves add nothing and change nothing.
            bool bIsUpstreamDeviceBranchkit = false;
            // The first point must already be connected, because m_ConnectedPoint is read with no
            // null check. Points must also be non-empty, so later averages never divide by a zero
            // Count.
            var pointPosition = this.Points[0].m_ConnectedPoint.PointPosition;
            switch (pointPosition)
            {
                case PointPosition.Branch2:
                    bIsUpstreamDeviceBranchkit = true;
                    break;
                default:
                    break;
            }

            // Both stay null unless a leaf assigns them. A null point is skipped when the list is
            // filled at the end, so a leaf can add zero, one or two points.
            PointModel newLeft = null;
            PointModel newRight = null;

            // The same threshold is used on both axes. For example, with the upstream connection
            // at (100,100) and the last point at (130,400), the X gap is 30. That is below 50, so
            // no bend is added even though the Y gap is large.
            double DoubleCheckWidth = 50;
            if (Math.Abs(Points.Last().X - Points[0].m_ConnectedPoint.X) < DoubleCheckWidth)
            {
                return;
            }

            // The else branch is reached only when both gaps are at least 50, so every bend below
            // spans a real offset in X and in Y.
            if (Math.Abs(Points.Last().Y - Points[0].m_ConnectedPoint.Y) < DoubleCheckWidth)
            {
                return;
            }
            else
            {
                var IsHorizontalGreaterThanOrEqualTo = Points[0].m_ConnectedPoint.m_VirtualDisplayPoint.X < Points[0].m_ConnectedPoint.X;
                var IsVerticalGreaterThanOrEqualTo = Points[0].m_ConnectedPoint.m_VirtualDisplayPoint.Y < Points[0].m_ConnectedPoint.Y;
                // This is a strict less-than test. It is true when the end of the pipe has a
                // smaller X than the upstream connection point, and false when the X values are
                // equal.
                var IsHorizontalGreaterThanOrEqualTo_ConnectedPoint = Points.Last().X < Points[0].m_ConnectedPoint.X;
                // This is also strict: it is true when the last point's Y is smaller than the
                // upstream connection's Y. The pair of flags selects a quadrant within each angle
                // branch.
                var IsVerticalGreaterThanOrEqualTo_ConnectedPoint = Points.Last().Y < Points[0].m_ConnectedPoint.Y;

                // These stay null when the last point has no downstream connection. Later tests
                // compare them with == true or == false, so null always falls into the else arm of
                // such a test.
                bool? IsHorizontalGreaterThan_ConnectedPoint = null; 
                bool? IsVerticalGreaterThan_ConnectedPoint = null;

                if (Points.Last().IsPointConnected)
                {
                    // Both flags are assigned together. Inside any branch where one of them has
                    // tested as true or false, the other is therefore non-null as well.
                    IsHorizontalGreaterThan_ConnectedPoint = Points.Last().m_ConnectedPoint.m_VirtualDisplayPoint.X < Points.Last().X;
                    IsVerticalGreaterThan_ConnectedPoint = Points.Last().m_ConnectedPoint.m_VirtualDisplayPoint.Y < Points.Last().Y;
                }

                // Angles are matched as exact values 0, 90, 180 and 270 or as open ranges between
                // them. An angle below 0, at or above 360, or matching none of these leaves both
                // points null, so nothing is added.
                if (m_UpstreamDev.Angle == 0)
                {
                    // In every angle branch the mirror flag swaps which quadrant flips the device
                    // and which quadrants receive corners. Each of the sixteen angle and flag
                    // combinations has exactly one quadrant that may call VerticalMirrorFlip.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                // The corner is taken from the bounding box of all pipe points.
                                // With points (300,400) and (100,100), this gives (300,100).
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                // The end is left of the upstream point but not above it in Y, so
                                // the corner uses the largest Y instead.
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }
                        }
                        else
                        {
                            // When the device is flipped, no point is added in this call. The
                            // outcome then depends on the device's new state.
                            if (bIsUpstreamDeviceBranchkit)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }

                    }
                    else
                    {
                        // With no mirror flip at angle 0, the quadrant with the smaller Y is the
                        // one that flips a branch kit.
                        if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (bIsUpstreamDeviceBranchkit)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                        else
                        {
                            if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                // The end has a larger-or-equal Y and a smaller X. The corner sits
                                // at the maximum X and maximum Y of the points.
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                // The end is to the right and not above, so with points (100,100)
                                // and (300,400) the corner is (300,100).
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle > 0 && m_UpstreamDev.Angle < 90)
                {
                    // Both bounds are exclusive, so exactly 0 and 90 are handled by their own
                    // branches.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                // Two points form a vertical jog 50 past the rightmost point. With
                                // a maximum X of 300, both points sit at X 350: the first at the
                                // maximum Y and the second at the minimum Y.
                                newLeft = new PointModel((Points.Max(p => p.X) + 50), (Points.Max(p => p.Y)), PointStatus.IsFree);
                                newRight = new PointModel((Points.Max(p => p.X) + 50), (Points.Min(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                // The downstream connection refines this quadrant. A false value
                                // leads to a two-point jog, while true or a missing connection
                                // leads to the single corner below.
                                if (IsVerticalGreaterThan_ConnectedPoint == false)
                                {
                                    if (IsHorizontalGreaterThan_ConnectedPoint == true)
                                    {
                                        // The horizontal flag is non-null here, because the
                                        // vertical flag was already found false.
                                        newLeft = new PointModel(Points.Max(p => p.X) + 50, (Points.Max(p => p.Y)), PointStatus.IsFree);
                                        newRight = new PointModel(Points.Max(p => p.X) + 50, (Points.Min(p => p.Y)), PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // The jog runs through the mean X. With point X values
                                        // 100, 200 and 600, both points get X 300, spanning from
                                        // the largest Y to the smallest.
                                        newLeft = new PointModel((Points.Sum(p => p.X) / Points.Count), (Points.Max(p => p.Y)), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Sum(p => p.X) / Points.Count), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    // Reached when the downstream vertical flag is true or null.
                                    newLeft = new PointModel((Points.Max(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                                }
                            }
                        }
                        else
                        {
                            // With the flip flag set and the end not above, the end's side in X
                            // decides between flipping and a single corner.
                            if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                if (bIsUpstreamDeviceBranchkit)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                            else
                            {
                                // The end is to the right, so the corner takes the maximum X and
                                // the minimum Y.
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                            }
                        }

                    }
                    else
                    {
                        // Without the flip flag, this range tests the X side first and then the Y
                        // side, the reverse of the flipped case.
                        if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                // These form a horizontal jog 50 beyond the largest Y, running
                                // from the maximum X to the minimum X.
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Max(p => p.Y) + 50), PointStatus.IsFree);
                                newRight = new PointModel((Points.Min(p => p.X)), (Points.Max(p => p.Y) + 50), PointStatus.IsFree);
                            }
                            else
                            {
                                if (IsHorizontalGreaterThan_ConnectedPoint == false)
                                {
                                    if (IsVerticalGreaterThan_ConnectedPoint == true)
                                    {
                                        newLeft = new PointModel((Points.Max(p => p.X)), (Points.Max(p => p.Y) + 50), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Min(p => p.X)), (Points.Max(p => p.Y) + 50), PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // Both points share the mean Y of the pipe points, giving
                                        // a horizontal segment from the maximum X to the minimum
                                        // X.
                                        newLeft = new PointModel((Points.Max(p => p.X)), (Points.Sum(p => p.Y) / Points.Count), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Min(p => p.X)), (Points.Sum(p => p.Y) / Points.Count), PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    newLeft = new PointModel((Points.Max(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                                }
                            }
                        }
                        else
                        {
                            // The end is not to the left. The end being above is the case that
                            // flips a branch kit.
                            if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                if (bIsUpstreamDeviceBranchkit)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                            else
                            {
                                // The corner pairs the minimum X with the maximum Y.
                                newLeft = new PointModel((Points.Min(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle == 90)
                {
                    // At exactly 90, only single corners are produced and never a two-point jog.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (bIsUpstreamDeviceBranchkit)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                        else
                        {
                            // The end is right of the upstream point. Its Y side picks between the
                            // two lower corners.
                            if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                newLeft = new PointModel((Points.Min(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }

                        }
                    }
                    else
                    {
                        // Without the mirror flag, the sides are swapped: an end to the left gets
                        // a corner, and an end to the right may flip.
                        if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                // The end is left and above. The corner pairs the minimum X with
                                // the maximum Y.
                                newLeft = new PointModel((Points.Min(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }

                        }
                        else
                        {
                            if (bIsUpstreamDeviceBranchkit)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle > 90 && m_UpstreamDev.Angle < 180)
                {
                    // Both bounds are exclusive. With the flip flag set, an end that is left and
                    // above is the case that flips a branch kit.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                if (bIsUpstreamDeviceBranchkit)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                            else
                            {
                                // The end is left but not above, so one corner is placed at the
                                // maximum X and maximum Y.
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }
                        }
                        else
                        {
                            if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                // The jog runs 50 past the largest Y, from the minimum X to the
                                // maximum X.
                                newLeft = new PointModel((Points.Min(p => p.X)), (Points.Max(p => p.Y) + 50), PointStatus.IsFree);
                                newRight = new PointModel((Points.Max(p => p.X)), (Points.Max(p => p.Y) + 50), PointStatus.IsFree);
                            }
                            else
                            {
                                if (IsHorizontalGreaterThan_ConnectedPoint == true)
                                {
                                    if (IsVerticalGreaterThan_ConnectedPoint == true)
                                    {
                                        newLeft = new PointModel((Points.Min(p => p.X)), (Points.Max(p => p.Y) + 50), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Max(p => p.X)), (Points.Max(p => p.Y) + 50), PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // Both points share the mean Y, spanning from the minimum
                                        // X to the maximum X.
                                        newLeft = new PointModel((Points.Min(p => p.X)), (Points.Sum(p => p.Y) / Points.Count), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Max(p => p.X)), (Points.Sum(p => p.Y) / Points.Count), PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    newLeft = new PointModel((Points.Min(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                                }
                            }

                        }
                    }
                    else
                    {
                        if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                if (IsVerticalGreaterThan_ConnectedPoint == false)
                                {
                                    if (IsHorizontalGreaterThan_ConnectedPoint == true)
                                    {
                                        // Both points take the mean X of the pipe points, running
                                        // from the largest Y to the smallest.
                                        newLeft = new PointModel(Points.Sum(p => p.X) / Points.Count, (Points.Max(p => p.Y)), PointStatus.IsFree);
                                        newRight = new PointModel(Points.Sum(p => p.X) / Points.Count, (Points.Min(p => p.Y)), PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // The jog sits 50 left of the leftmost point. With a
                                        // minimum X of 100, both points get X 50.
                                        newLeft = new PointModel((Points.Min(p => p.X) - 50), (Points.Max(p => p.Y)), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Min(p => p.X) - 50), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    newLeft = new PointModel((Points.Min(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                                }
                            }
                            else
                            {
                                newLeft = new PointModel((Points.Min(p => p.X) - 50), (Points.Max(p => p.Y)), PointStatus.IsFree);
                                newRight = new PointModel((Points.Min(p => p.X) - 50), (Points.Min(p => p.Y)), PointStatus.IsFree);
                            }
                        }
                        else
                        {
                            if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                // The end is left and not above, so the corner is the top-left of
                                // the bounding box, at minimum X and minimum Y.
                                newLeft = new PointModel((Points.Min(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                if (bIsUpstreamDeviceBranchkit)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle == 180)
                {
                    // At exactly 180 with the flip flag set, an end above is the case that flips a
                    // branch kit.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (bIsUpstreamDeviceBranchkit)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                        else
                        {
                            // A null flag, meaning no downstream connection, takes the else arm
                            // here together with true.
                            if (IsHorizontalGreaterThan_ConnectedPoint == false)
                            {
                                if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                                {
                                    newLeft = new PointModel((Points.Min(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                }
                                else
                                {
                                    newLeft = new PointModel((Points.Min(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                                }
                            }
                            else
                            {
                                if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                                {
                                    newLeft = new PointModel((Points.Min(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                }
                                else
                                {
                                    // This is reached only when the end is right and the
                                    // downstream point lies left of the last point or is missing.
                                    // The two points span the mean Y from the minimum X to the
                                    // maximum X.
                                    newLeft = new PointModel((Points.Min(p => p.X)), (Points.Sum(p => p.Y) / Points.Count), PointStatus.IsFree);
                                    newRight = new PointModel((Points.Max(p => p.X)), (Points.Sum(p => p.Y) / Points.Count), PointStatus.IsFree);
                                }
                            }
                        }

                    }
                    else
                    {
                        // Without the flip flag, an end above gets a bend and an end not above may
                        // flip.
                        if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                newLeft = new PointModel((Points.Min(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                // The end is above and to the right. Both points share the mean Y,
                                // giving a horizontal segment across the full X range.
                                newLeft = new PointModel((Points.Min(p => p.X)), (Points.Sum(p => p.Y) / Points.Count), PointStatus.IsFree);
                                newRight = new PointModel((Points.Max(p => p.X)), (Points.Sum(p => p.Y) / Points.Count), PointStatus.IsFree);
                            }

                        }
                        else
                        {
                            if (bIsUpstreamDeviceBranchkit)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle > 180 && m_UpstreamDev.Angle < 270)
                {
                    // Both bounds are exclusive. With the flip flag set, an end that is above and
                    // to the right is the case that flips a branch kit.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                newLeft = new PointModel((Points.Min(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                if (bIsUpstreamDeviceBranchkit)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                        }
                        else
                        {
                            if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                if (IsVerticalGreaterThan_ConnectedPoint == true)
                                {
                                    if (IsHorizontalGreaterThan_ConnectedPoint == true)
                                    {
                                        // Here the first point takes the minimum Y, so the order
                                        // runs from the smallest Y to the largest. This is the
                                        // reverse of the mean-X jogs in the other ranges.
                                        newLeft = new PointModel((Points.Sum(p => p.X) / Points.Count), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Sum(p => p.X) / Points.Count), (Points.Max(p => p.Y)), PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // The jog sits 50 left of the leftmost point, again
                                        // ordered from minimum Y to maximum Y.
                                        newLeft = new PointModel((Points.Min(p => p.X) - 50), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Min(p => p.X) - 50), (Points.Max(p => p.Y)), PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    // Reached when the downstream vertical flag is false or null.
                                    newLeft = new PointModel((Points.Min(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                }
                            }
                            else
                            {
                                newLeft = new PointModel((Points.Min(p => p.X) - 50), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                newRight = new PointModel((Points.Min(p => p.X) - 50), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }
                        }

                    }
                    else
                    {
                        // Without the flip flag, the X side is tested first. An end that is left
                        // and not above is the case that flips a branch kit.
                        if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                if (bIsUpstreamDeviceBranchkit)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                        }
                        else
                        {
                            if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                if (IsHorizontalGreaterThan_ConnectedPoint == true)
                                {
                                    if (IsVerticalGreaterThan_ConnectedPoint == true)
                                    {
                                        newLeft = new PointModel((Points.Min(p => p.X)), (Points.Sum(p => p.Y) / Points.Count), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Max(p => p.X)), (Points.Sum(p => p.Y) / Points.Count), PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // The jog lies 50 above the smallest Y. With a minimum Y
                                        // of 100, both points get Y 50, running from the minimum X
                                        // to the maximum X.
                                        newLeft = new PointModel((Points.Min(p => p.X)), (Points.Min(p => p.Y) - 50), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Max(p => p.X)), (Points.Min(p => p.Y) - 50), PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    // Reached when the downstream horizontal flag is false or
                                    // null.
                                    newLeft = new PointModel((Points.Min(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                }
                            }
                            else
                            {
                                newLeft = new PointModel((Points.Min(p => p.X)), (Points.Min(p => p.Y) - 50), PointStatus.IsFree);
                                newRight = new PointModel((Points.Max(p => p.X)), (Points.Min(p => p.Y) - 50), PointStatus.IsFree);
                            }
                        }
                    }
                }
                else if (m_UpstreamDev.Angle == 270)
                {
                    // At exactly 270 only single corners are produced. With the flip flag set, an
                    // end to the right is the case that may flip.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                // The end is left and above. The corner pairs the maximum X with
                                // the minimum Y.
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                newLeft = new PointModel((Points.Min(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                            }

                        }
                        else
                        {
                            if (bIsUpstreamDeviceBranchkit)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                    }
                    else
                    {
                        // Without the flip flag the sides are swapped: an end to the left may
                        // flip, and an end to the right gets a corner.
                        if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (bIsUpstreamDeviceBranchkit)
                            {
                                m_UpstreamDev.VerticalMirrorFlip(true);
                            }
                        }
                        else
                        {
                            if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                newLeft = new PointModel((Points.Min(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                            }

                        }
                    }
                }
                else if (m_UpstreamDev.Angle > 270 && m_UpstreamDev.Angle < 360)
                {
                    // Both bounds are exclusive, so this covers angles strictly between 270 and
                    // 360. A value of 360 or more matches nothing.
                    if (m_UpstreamDev.m_DeviceData.m_IsVerticalMirrorFlip)
                    {
                        if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                if (IsHorizontalGreaterThan_ConnectedPoint == false)
                                {
                                    if (IsVerticalGreaterThan_ConnectedPoint == true)
                                    {
                                        // Both points share the mean Y, ordered from the maximum X
                                        // to the minimum X. This is the reverse of the mean-Y
                                        // pairs at 180 degrees.
                                        newLeft = new PointModel((Points.Max(p => p.X)), (Points.Sum(p => p.Y) / Points.Count), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Min(p => p.X)), (Points.Sum(p => p.Y) / Points.Count), PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // The jog lies 50 above the smallest Y, running from the
                                        // maximum X to the minimum X.
                                        newLeft = new PointModel((Points.Max(p => p.X)), (Points.Min(p => p.Y) - 50), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Min(p => p.X)), (Points.Min(p => p.Y) - 50), PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    newLeft = new PointModel((Points.Max(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                }

                            }
                            else
                            {
                                // An end that is left and not above always gets this jog, whatever
                                // its downstream connection.
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Min(p => p.Y) - 50), PointStatus.IsFree);
                                newRight = new PointModel((Points.Min(p => p.X)), (Points.Min(p => p.Y) - 50), PointStatus.IsFree);
                            }
                        }
                        else
                        {
                            // The end is to the right. Being above gives a top-left corner, while
                            // not being above flips a branch kit.
                            if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                newLeft = new PointModel((Points.Min(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                if (bIsUpstreamDeviceBranchkit)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                        }

                    }
                    else
                    {
                        // Without the flip flag, an end that is above and to the left is the case
                        // that flips a branch kit.
                        if (IsVerticalGreaterThanOrEqualTo_ConnectedPoint)
                        {
                            if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                if (bIsUpstreamDeviceBranchkit)
                                {
                                    m_UpstreamDev.VerticalMirrorFlip(true);
                                }
                            }
                            else
                            {
                                newLeft = new PointModel((Points.Max(p => p.X)), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }
                        }
                        else
                        {
                            if (IsHorizontalGreaterThanOrEqualTo_ConnectedPoint)
                            {
                                // The jog runs 50 right of the rightmost point, ordered from the
                                // minimum Y to the maximum Y.
                                newLeft = new PointModel((Points.Max(p => p.X) + 50), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                newRight = new PointModel((Points.Max(p => p.X) + 50), (Points.Max(p => p.Y)), PointStatus.IsFree);
                            }
                            else
                            {
                                if (IsVerticalGreaterThan_ConnectedPoint == true)
                                {
                                    if (IsHorizontalGreaterThan_ConnectedPoint == true)
                                    {
                                        newLeft = new PointModel((Points.Max(p => p.X) + 50), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                        newRight = new PointModel((Points.Max(p => p.X) + 50), (Points.Max(p => p.Y)), PointStatus.IsFree);
                                    }
                                    else
                                    {
                                        // Both points take the mean X. For X values 100, 200 and
                                        // 600, that is 300, spanning from the smallest Y to the
                                        // largest.
                                        newLeft = new PointModel(Points.Sum(p => p.X) / Points.Count, (Points.Min(p => p.Y)), PointStatus.IsFree);
                                        newRight = new PointModel(Points.Sum(p => p.X) / Points.Count, (Points.Max(p => p.Y)), PointStatus.IsFree);
                                    }
                                }
                                else
                                {
                                    newLeft = new PointModel((Points.Max(p => p.X)), (Points.Min(p => p.Y)), PointStatus.IsFree);
                                }
                            }
                        }
                    }
                }
            }

            // Points are appended to whatever the caller's list already holds, and the list is
            // never cleared here. The first bend is always added before the second, so a two-point
            // jog keeps the order chosen by its leaf.
            if (newLeft != null)
            {
                OrthoList.Add(newLeft);
            }
            // The second point is assigned only together with the first, so the list never
            // receives it without newLeft before it.
            if (newRight != null)
            {
                OrthoList.Add(newRight);
            }
        }
    }
}
