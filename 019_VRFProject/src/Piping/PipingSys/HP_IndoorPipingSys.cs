/*
 * Maintains the indoor side of a heat-pump piping system as a tree of connection devices and keeps
 * that tree in step with the system's indoor units. Changes to the indoor-unit collections create,
 * swap or remove wrapper objects in m_obIDU, and m_obIDU's own change handler keeps each wrapper's
 * kit-conversion event subscribed. In the tree, a pipe's m_NextDev points down and m_UpstreamDev
 * points up. Edits here rewrite both directions, put an XDev placeholder on an outlet they empty,
 * keep m_obBranch listing the branch fittings, and then have PipingHelper.SetPosition_Idr
 * recompute positions from the affected root. Query methods walk the tree from the first indoor
 * branch to collect per-unit paths and sum pipe lengths, with fixed equivalent-length allowances
 * for elbows and fittings. They also report height differences and pipe lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;

using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.Common;
using VRFCommon.Units;

using VRFProject.IndoorUnit;
using VRFProject.Piping.Helper;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.OutdoorUnit;

namespace VRFProject.Piping.PipingSys
{
    /// <summary>
    /// Heat-pump indoor piping system: builds, edits, validates and measures the device tree over
    /// the wrapper list m_obIDU and the fitting list m_obBranch of its base class.
    /// </summary>
    [Serializable]
    public class HP_IndoorPipingSys : BaseIndoorPipingSys
    {
        #region Construct
        /// <summary>
        /// Wires the events that keep the tree synchronized. Changes in m_SysIDU, and in m_SysXRZ
        /// when present, feed SysIDU_CollectionChanged; changes in m_obIDU feed
        /// m_obIDU_CollectionChanged. Wrappers already in m_obIDU are subscribed here, because the
        /// list handler only sees later changes. m_SysIDU is dereferenced without a null check, so
        /// it must be non-null.
        /// </summary>
        public HP_IndoorPipingSys(ObservableCollection<SystemIDU> obSysIDU, ObservableCollection<SystemIDU> SysXRZ, bool IsCopy)
            : base(obSysIDU, SysXRZ, IsCopy)
        {
            // Both source collections share one handler, so a unit added to either becomes a
            // wrapper in the same m_obIDU.
            m_SysIDU.CollectionChanged += SysIDU_CollectionChanged;
            if (m_SysXRZ != null)
                m_SysXRZ.CollectionChanged += SysIDU_CollectionChanged;

            if (m_obIDU != null)
            {
                // From here on, any wrapper added, removed or replaced in m_obIDU has its
                // conversion event attached or detached by m_obIDU_CollectionChanged, including
                // the in-place swaps made by the conversion methods.
                m_obIDU.CollectionChanged += new NotifyCollectionChangedEventHandler(m_obIDU_CollectionChanged);
            }

            foreach (P_IDU item in m_obIDU)
            {
                // Kits and single units raise different events: a kit reports turning into a
                // single unit, and any other wrapper reports turning into a kit, so each wrapper
                // gets one matching handler.
                if (item is P_CombineKIT)
                {
                    P_CombineKIT combinedKit = item as P_CombineKIT;
                    combinedKit.CombineKITHaveChangedToSingleUnitEvent += CombinedKIT_CombineKITHaveChangedToSingleUnitEvent;
                }
                else
                {
                    item.SingleUnitHaveChangedToCombineKITEvent += IDU_SingleUnitHaveChangedToCombineKITEvent;
                }
            }
        }

        /// <summary>
        /// 单元机转组合套件触发事件
        /// </summary>
        /// <param name="SysIDU"></param>
        private void IDU_SingleUnitHaveChangedToCombineKITEvent(SystemIDU SysIDU)
        {
            // The same SystemIDU is both the lookup key, through its m_GuidSelf finding the
            // current wrapper, and the source of the new P_CombineKIT.
            SingleUnitToCombinedKIT(SysIDU, SysIDU);
        }

        /// <summary>
        /// 组合套件转单元机触发事件
        /// </summary>
        /// <param name="SysIDU"></param>
        private void CombinedKIT_CombineKITHaveChangedToSingleUnitEvent(SystemIDU SysIDU)
        {
            // Mirrors the kit case: the SystemIDU's GUID finds the current P_CombineKIT, which
            // CombinedKITToSingleUnit swaps for a P_AHUKIT built from the same SystemIDU.
            CombinedKITToSingleUnit(SysIDU, SysIDU);
        }
        #endregion

        /// <summary>
        /// 反序列化后SysXRZ形同SysIDU，再订阅事件即可
        /// </summary>
        /// <param name="Context"></param>
        [OnDeserialized()]
        internal void OnDeserializingMethod(StreamingContext Context)
        {
            #region 订阅事件

            // The constructor does not run when the object is rebuilt by deserialization, so the
            // collection handlers it attaches are attached again here once the object graph is
            // complete.
            m_SysIDU.CollectionChanged += SysIDU_CollectionChanged;
            if (m_SysXRZ != null)
                m_SysXRZ.CollectionChanged += SysIDU_CollectionChanged;

            if (m_obIDU != null)
            {
                m_obIDU.CollectionChanged += new NotifyCollectionChangedEventHandler(m_obIDU_CollectionChanged);
            }

            // Per-wrapper handlers are removed before being added so each ends up attached once
            // even if it was already present; removing a handler that is not attached leaves the
            // event unchanged.
            foreach (P_IDU item in m_obIDU)
            {
                if (item is P_CombineKIT)
                {
                    P_CombineKIT combinedKit = item as P_CombineKIT;
                    combinedKit.CombineKITHaveChangedToSingleUnitEvent -= CombinedKIT_CombineKITHaveChangedToSingleUnitEvent;
                    combinedKit.CombineKITHaveChangedToSingleUnitEvent += CombinedKIT_CombineKITHaveChangedToSingleUnitEvent;
                }
                else
                {
                    item.SingleUnitHaveChangedToCombineKITEvent -= IDU_SingleUnitHaveChangedToCombineKITEvent;
                    item.SingleUnitHaveChangedToCombineKITEvent += IDU_SingleUnitHaveChangedToCombineKITEvent;
                }
            }
            #endregion
        }
        #region SysIDU

        /// <summary>
        /// 删除或添加系统室内机来更新管路系统室内机
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SysIDU_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Turns changes in the system indoor-unit collections into changes of m_obIDU; Move
            // and Reset actions match no case and change nothing.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        // Chooses the wrapper from the unit's info. An AHUKIT marked as a
                        // component becomes a P_CombineKIT, any other AHUKIT becomes a P_AHUKIT,
                        // and everything else becomes a plain P_IDU. New wrappers have no
                        // upstream, so they are not yet in the tree.
                        foreach (SystemIDU item in e.NewItems)
                        {
                            if (item.m_IDUInfo is AHUKIT)
                            {
                                AHUKIT mAHUKIT = item.m_IDUInfo as AHUKIT;
                                if (mAHUKIT.m_bIsComponent)
                                {
                                    P_CombineKIT combinedKit = new P_CombineKIT(item);
                                    m_obIDU.Add(combinedKit);
                                }
                                else
                                {
                                    P_AHUKIT ahuKIT = new P_AHUKIT(item);
                                    m_obIDU.Add(ahuKIT);
                                }
                            }
                            else
                            {
                                P_IDU pIDU = new P_IDU(item);
                                if (item.m_IDUInfo.m_IDUType == IDUType.Umatch_FC)
                                {
                                    // Umatch_FC units are inserted at the index equal to the
                                    // number of Umatch_FC wrappers already present, which keeps
                                    // them as a leading block when they already form one. With
                                    // [FC, FC, A, B] the count is 2, so the new unit lands at
                                    // index 2, giving [FC, FC, FC, A, B].
                                    m_obIDU.Insert(m_obIDU.Count(p => p.m_IDU.m_IDUInfo.m_IDUType == IDUType.Umatch_FC), pIDU);
                                }
                                else
                                {
                                    m_obIDU.Add(pIDU);
                                }
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    {
                        // Each removed unit is matched to its wrapper by m_GuidSelf; a unit with
                        // no wrapper is ignored.
                        foreach (SystemIDU IndoorUnit in e.OldItems)
                        {
                            P_IDU pIDU = m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IndoorUnit.m_GuidSelf);
                            if (pIDU != null)
                            {
                                // Kits go through DelDev so their BranchYCombinedKIT fitting is
                                // detached from the tree before the kit is cleared. Any other
                                // wrapper is unhooked by DelIDU, which leaves an XDev placeholder
                                // on its outlet.
                                if (pIDU is P_CombineKIT)
                                {
                                    DelDev(pIDU as P_CombineKIT);
                                }
                                else if (pIDU is P_IDU)
                                {
                                    DelIDU(pIDU);
                                }

                                // Removing the wrapper last raises m_obIDU's Remove action, which
                                // detaches its conversion event.
                                m_obIDU.Remove(pIDU);
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    {
                        // Old and new items are paired by index. The existing wrapper keeps its
                        // place in m_obIDU and all its tree links and only has its SystemIDU
                        // exchanged, so no relayout follows.
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            SystemIDU OldSysIDU = e.OldItems[i] as SystemIDU;
                            SystemIDU SysIDU = e.NewItems[i] as SystemIDU;

                            //判断设备是否存在
                            P_IDU pIDU = m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == OldSysIDU.m_GuidSelf);
                            //替换室内机
                            pIDU.m_IDU = e.NewItems[i] as SystemIDU;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps conversion-event subscriptions in step with m_obIDU membership. Replace must be
        /// handled because assigning through the list indexer, as the conversion methods do, raises
        /// Replace rather than a Remove followed by an Add.
        /// </summary>
        private void m_obIDU_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        // A kit gets the kit-to-single handler and any other wrapper the
                        // single-to-kit handler, the same split the constructor uses.
                        foreach (P_IDU item in e.NewItems)
                        {
                            if (item is P_CombineKIT)
                            {
                                P_CombineKIT combinedKit = item as P_CombineKIT;
                                combinedKit.CombineKITHaveChangedToSingleUnitEvent += CombinedKIT_CombineKITHaveChangedToSingleUnitEvent;
                            }
                            else
                            {
                                item.SingleUnitHaveChangedToCombineKITEvent += IDU_SingleUnitHaveChangedToCombineKITEvent;
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (P_IDU item in e.OldItems)
                        {
                            // The as-cast gives null for non-kit wrappers, which selects the
                            // single-unit event for them.
                            P_CombineKIT combinedKit = item as P_CombineKIT;
                            if (combinedKit != null)
                            {
                                combinedKit.CombineKITHaveChangedToSingleUnitEvent -= CombinedKIT_CombineKITHaveChangedToSingleUnitEvent;
                            }
                            else
                            {
                                item.SingleUnitHaveChangedToCombineKITEvent -= IDU_SingleUnitHaveChangedToCombineKITEvent;
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    {
                        // The outgoing wrapper is unsubscribed before the incoming one is
                        // subscribed, so after a kit/unit swap only the new wrapper's event
                        // reaches this object.
                        foreach (P_IDU item in e.OldItems)
                        {
                            P_CombineKIT combinedKit = item as P_CombineKIT;
                            if (combinedKit != null)
                            {
                                combinedKit.CombineKITHaveChangedToSingleUnitEvent -= CombinedKIT_CombineKITHaveChangedToSingleUnitEvent;
                            }
                            else
                            {
                                item.SingleUnitHaveChangedToCombineKITEvent -= IDU_SingleUnitHaveChangedToCombineKITEvent;
                            }
                        }

                        foreach (P_IDU item in e.NewItems)
                        {
                            P_CombineKIT combinedKit = item as P_CombineKIT;
                            if (combinedKit != null)
                            {
                                combinedKit.CombineKITHaveChangedToSingleUnitEvent += CombinedKIT_CombineKITHaveChangedToSingleUnitEvent;
                            }
                            else
                            {
                                item.SingleUnitHaveChangedToCombineKITEvent += IDU_SingleUnitHaveChangedToCombineKITEvent;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 单个室内机转换成组合套件
        /// </summary>
        /// <param name="OldSysIDU"></param>
        /// <param name="NewSysIDU"></param>
        private void SingleUnitToCombinedKIT(SystemIDU OldSysIDU,SystemIDU NewSysIDU)
        {
            //新的组合套件
            P_CombineKIT combinedKit = new P_CombineKIT(NewSysIDU);
            // The current wrapper is found by GUID; the new kit takes its place both in the tree
            // and in m_obIDU.
            P_IDU pIDU = m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == OldSysIDU.m_GuidSelf);

            pIDU.ReleaseRefer();

            // An unattached unit needs no rewiring: the kit inherits its position and replaces it
            // in m_obIDU, which raises Replace and swaps the event subscriptions.
            BaseConnDev UpstreamDev = pIDU.m_UpstreamDev;
            if (UpstreamDev == null)
            {
                combinedKit.m_ReferPoisiton = pIDU.m_ReferPoisiton;
                int i = m_obIDU.IndexOf(pIDU);
                m_obIDU[i] = combinedKit;
            }
            else
            {

                // InitCombinedKIT gives the kit a BranchYCombinedKIT fitting with the kit units on
                // its outlets and registers it in m_obBranch; the switch below hangs that fitting
                // where the old unit was.
                BranchYCombinedKIT combine = InitCombinedKIT(combinedKit);

                // Upstream types not listed, such as a translator, get no rewiring; the fitting
                // stays unlinked while the kit still replaces the unit in m_obIDU below.
                switch (UpstreamDev.m_DevType)
                {
                    // On a main pipe the fitting takes the main pipe's m_IdrPoint and the kit sits
                    // one column to its right: an m_IdrPoint of (3, 5) puts the fitting at (3, 5)
                    // and the kit at (4, 5).
                    case DevType.MainPipe:
                        P_MainPipe pM = UpstreamDev as P_MainPipe;
                        pM.m_Pipe.m_NextDev = combine;
                        combine.m_UpstreamDev = pM;
                        combine.m_ReferPoisiton = pM.m_IdrPoint;
                        combinedKit.m_ReferPoisiton = new Point(combine.m_ReferPoisiton.X + 1, combine.m_ReferPoisiton.Y);
                        break;
                    // On a BranchY, whichever outlet held the old unit now holds the fitting,
                    // which takes over the unit's position; the kit again goes one column right.
                    case DevType.BranchY:
                        BranchY pB = UpstreamDev as BranchY;
                        if (pB.m_Pipe1.m_NextDev == pIDU)
                        {
                            pB.m_Pipe1.m_NextDev = combine;
                            combine.m_UpstreamDev = pB;
                        }
                        if (pB.m_Pipe2.m_NextDev == pIDU)
                        {
                            pB.m_Pipe2.m_NextDev = combine;
                            combine.m_UpstreamDev = pB;
                        }
                        combine.m_ReferPoisiton = pIDU.m_ReferPoisiton;
                        combinedKit.m_ReferPoisiton = new Point(combine.m_ReferPoisiton.X + 1, combine.m_ReferPoisiton.Y);
                        break;
                    // Under a BranchT4 the outlet that held the unit is given a new XDev
                    // placeholder instead of the fitting, and the fitting gets no upstream. The
                    // fitting is placed one row below the unit: a unit at (6, 2) gives the fitting
                    // (6, 3) and the kit (7, 3).
                    case DevType.BranchT4:
                        BranchT4 pT4 = UpstreamDev as BranchT4;
                        XDev xDev = new XDev();
                        if (pT4.m_Pipe1.m_NextDev == pIDU)
                        {
                            pT4.m_Pipe1.m_NextDev = xDev;
                            xDev.m_UpstreamDev = pT4;
                        }
                        if (pT4.m_Pipe2.m_NextDev == pIDU)
                        {
                            pT4.m_Pipe2.m_NextDev = xDev;
                            xDev.m_UpstreamDev = pT4;
                        }
                        if (pT4.m_Pipe3.m_NextDev == pIDU)
                        {
                            pT4.m_Pipe3.m_NextDev = xDev;
                            xDev.m_UpstreamDev = pT4;
                        }
                        if (pT4.m_Pipe4.m_NextDev == pIDU)
                        {
                            pT4.m_Pipe4.m_NextDev = xDev;
                            xDev.m_UpstreamDev = pT4;
                        }
                        combine.m_ReferPoisiton = new Point(pIDU.m_ReferPoisiton.X, pIDU.m_ReferPoisiton.Y + 1);
                        combinedKit.m_ReferPoisiton = new Point(combine.m_ReferPoisiton.X + 1, combine.m_ReferPoisiton.Y);
                        break;
                    // BranchT8 is handled like BranchT4 across eight outlets: the matching outlet
                    // gets an XDev and the fitting is placed one row lower without an upstream.
                    case DevType.BranchT8:
                        BranchT8 pT8 = UpstreamDev as BranchT8;
                        XDev xDev2 = new XDev();
                        if (pT8.m_Pipe1.m_NextDev == pIDU)
                        {
                            pT8.m_Pipe1.m_NextDev = xDev2;
                            xDev2.m_UpstreamDev = pT8;
                        }
                        if (pT8.m_Pipe2.m_NextDev == pIDU)
                        {
                            pT8.m_Pipe2.m_NextDev = xDev2;
                            xDev2.m_UpstreamDev = pT8;
                        }
                        if (pT8.m_Pipe3.m_NextDev == pIDU)
                        {
                            pT8.m_Pipe3.m_NextDev = xDev2;
                            xDev2.m_UpstreamDev = pT8;
                        }
                        if (pT8.m_Pipe4.m_NextDev == pIDU)
                        {
                            pT8.m_Pipe4.m_NextDev = xDev2;
                            xDev2.m_UpstreamDev = pT8;
                        }
                        if (pT8.m_Pipe5.m_NextDev == pIDU)
                        {
                            pT8.m_Pipe5.m_NextDev = xDev2;
                            xDev2.m_UpstreamDev = pT8;
                        }
                        if (pT8.m_Pipe6.m_NextDev == pIDU)
                        {
                            pT8.m_Pipe6.m_NextDev = xDev2;
                            xDev2.m_UpstreamDev = pT8;
                        }
                        if (pT8.m_Pipe7.m_NextDev == pIDU)
                        {
                            pT8.m_Pipe7.m_NextDev = xDev2;
                            xDev2.m_UpstreamDev = pT8;
                        }
                        if (pT8.m_Pipe8.m_NextDev == pIDU)
                        {
                            pT8.m_Pipe8.m_NextDev = xDev2;
                            xDev2.m_UpstreamDev = pT8;
                        }
                        combine.m_ReferPoisiton = new Point(pIDU.m_ReferPoisiton.X, pIDU.m_ReferPoisiton.Y + 1);
                        combinedKit.m_ReferPoisiton = new Point(combine.m_ReferPoisiton.X + 1, combine.m_ReferPoisiton.Y);
                        break;
                }

                // The indexer assignment keeps the kit at the unit's index in m_obIDU and raises
                // Replace, so the kit's event takes over from the unit's.
                int index = m_obIDU.IndexOf(pIDU);
                m_obIDU[index] = combinedKit;
            }

           
        }

        /// <summary>
        /// 组合套件转换成单个室内机
        /// </summary>
        /// <param name="OldSysIDU"></param>
        /// <param name="NewSysIDU"></param>
        private void CombinedKITToSingleUnit(SystemIDU OldSysIDU, SystemIDU NewSysIDU)
        {
            //新的单个室内机
            P_IDU pIDU = new P_AHUKIT(NewSysIDU);

            // Looks up the kit wrapper by GUID; the replacement built above is always a P_AHUKIT
            // created from the new SystemIDU.
            P_IDU oldpIDU = m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == OldSysIDU.m_GuidSelf);

            P_CombineKIT combineKIT = oldpIDU as P_CombineKIT;

            oldpIDU.ReleaseRefer();
            combineKIT.ReleaseRefer();

            // A kit's upstream is the BranchYCombinedKIT set by InitCombinedKIT, so null here
            // means the kit was never laid out and only a position copy and an in-place swap are
            // needed.
            BaseConnDev UpstreamDev = oldpIDU.m_UpstreamDev;
            if (UpstreamDev == null)
            {
                pIDU.m_ReferPoisiton = oldpIDU.m_ReferPoisiton;
                int i = m_obIDU.IndexOf(oldpIDU);
                m_obIDU[i] = pIDU;
            }
            else
            {
                // Only a kit hanging from its BranchYCombinedKIT is converted; a kit with any
                // other non-null upstream leaves m_obIDU and the tree unchanged.
                if (UpstreamDev is BranchYCombinedKIT)
                {
                    //BranchYCombinedKIT
                    BranchYCombinedKIT combine = UpstreamDev as BranchYCombinedKIT;
                    // A fitting that was never attached is dropped from m_obBranch, and the unit
                    // inherits the kit's position.
                    if (combine.m_UpstreamDev == null)
                    {
                        pIDU.m_ReferPoisiton = oldpIDU.m_ReferPoisiton;
                        m_obBranch.Remove(combine);
                        int i = m_obIDU.IndexOf(oldpIDU);
                        m_obIDU[i] = pIDU;
                    }
                    else
                    {
                        // The unit takes the fitting's place on its parent. On a main pipe it is
                        // positioned at m_IdrPoint; on a BranchY it goes into whichever outlet
                        // held the fitting and takes the fitting's position. Other parent types
                        // are not rewired, but the fitting is still removed below.
                        switch (combine.m_UpstreamDev.m_DevType)
                        {
                            case DevType.MainPipe:
                                {
                                    P_MainPipe pM = UpstreamDev.m_UpstreamDev as P_MainPipe;
                                    pM.m_Pipe.m_NextDev = pIDU;
                                    pIDU.m_UpstreamDev = pM;
                                    pIDU.m_ReferPoisiton = pM.m_IdrPoint;
                                }
                                break;
                            case DevType.BranchY:
                                {
                                    BranchY pB = UpstreamDev.m_UpstreamDev as BranchY;
                                    if (pB.m_Pipe1.m_NextDev == combine)
                                    {
                                        pB.m_Pipe1.m_NextDev = pIDU;
                                        pIDU.m_UpstreamDev = pB;
                                    }
                                    if (pB.m_Pipe2.m_NextDev == combine)
                                    {
                                        pB.m_Pipe2.m_NextDev = pIDU;
                                        pIDU.m_UpstreamDev = pB;
                                    }
                                    pIDU.m_ReferPoisiton = combine.m_ReferPoisiton;
                                }
                                break;
                        }
                        // The kit fitting leaves m_obBranch, along with the nested 2-way branch
                        // of a three-unit kit.
                        m_obBranch.Remove(combine);
                        if (combine.m_Pipe2.m_NextDev.m_DevType == DevType.BranchY)
                        {
                            m_obBranch.Remove(combine.m_branch);
                        }

                        // The swap raises Replace on m_obIDU, moving the event subscription from
                        // the kit to the new unit.
                        int i = m_obIDU.IndexOf(oldpIDU);
                        m_obIDU[i] = pIDU;
                    }

                }
            }
        }

        #endregion

        #region InitConnection

        /// <summary>
        /// 初始化数据
        /// </summary>
        public BaseConnDev InitConnection()
        {
            // An empty system yields a lone XDev placeholder rather than null, so callers get a
            // device to attach.
            if (m_obIDU.Count == 0)
            {
                return new XDev();
            }

            // Builds the tree from index 0. InitPipingSys only appends to m_obBranch, and
            // InitCombinedKIT reuses a kit's existing fitting. Reset clears m_obBranch and every
            // wrapper's upstream, which is what lets a rebuild start fresh.
            return InitPipingSys(0);
        }

        /// <summary>
        /// 初始化管路系统
        /// </summary>
        /// <param name="i">设备位置</param>
        private BaseConnDev InitPipingSys(int i)
        {
            // Builds a ladder: every wrapper but the last hangs on Pipe1 of its own new BranchY,
            // whose Pipe2 carries the rest, and the last wrapper sits on the previous branch's
            // Pipe2. For units A, B, C the result is Y1(Pipe1 A, Pipe2 Y2(Pipe1 B, Pipe2 C)) with
            // two branches registered. A single unit is returned on its own with no branch.
            // Recursion depth equals the wrapper count.
            P_IDU IDU = m_obIDU[i];
            //AHUKIT初始化PipeLiquidToAHU和PipeGaseLowToAHU
            P_AHUKIT ahuKIT = IDU as P_AHUKIT;
            // Each build gives an AHUKIT new m_PipeLiquidToAHU and m_PipeGaseLowToAHU objects;
            // data on the previous pipe objects is not carried over.
            if (ahuKIT != null)
            {
                ahuKIT.m_PipeLiquidToAHU = new CuPipe();
                ahuKIT.m_PipeGaseLowToAHU = new CuPipe();
            }

            if (i + 1 < m_obIDU.Count)
            {
                // A kit appears in the ladder as its BranchYCombinedKIT fitting, so the kit's own
                // units hang below that fitting rather than directly on the ladder branch.
                if (IDU is P_CombineKIT)
                {
                    P_CombineKIT CombinedKit = IDU as P_CombineKIT;
                    BranchY BY = new BranchY();
                    BranchYCombinedKIT combine = InitCombinedKIT(CombinedKit);
                    BY.m_Pipe1.m_NextDev = combine;
                    combine.m_UpstreamDev = BY;
                    // The rest of the ladder is built before this branch is registered, so
                    // m_obBranch receives deeper branches first: for A, B, C it holds Y2 before
                    // Y1.
                    BaseConnDev Dev = InitPipingSys(i + 1);
                    BY.m_Pipe2.m_NextDev = Dev;
                    Dev.m_UpstreamDev = BY;

                    m_obBranch.Add(BY);
                    // The returned branch has no upstream. The caller must attach it, and until
                    // then GetIndoorFirstBranch cannot find it.
                    return BY;
                }
                else
                {
                    BranchY BY = new BranchY();
                    BY.m_Pipe1.m_NextDev = IDU;
                    IDU.m_UpstreamDev = BY;
                    BaseConnDev Dev = InitPipingSys(i + 1);
                    BY.m_Pipe2.m_NextDev = Dev;
                    Dev.m_UpstreamDev = BY;

                    m_obBranch.Add(BY);
                    return BY;
                }
            }
            else
            {
                // The last wrapper is returned bare, or as its kit fitting; the caller one level
                // up sets its upstream to the branch above.
                if (IDU is P_CombineKIT)
                {
                    P_CombineKIT CombinedKit = IDU as P_CombineKIT;
                    BranchYCombinedKIT combine = InitCombinedKIT(CombinedKit);
                    return combine;
                }
                else
                {
                    return IDU;
                }
            }
        }

        /// <summary>
        /// 重置树
        /// </summary>
        public void Reset()
        {
            // Clears m_obBranch, marks each wrapper as unplaced with a NaN position and no
            // upstream, and clears each unit's m_IDUDgnContext. Branch and XDev objects are not
            // modified; they just leave the list.
            m_obBranch.Clear();
            foreach (P_IDU IDU in m_obIDU)
            {
                // NaN coordinates are the marker used throughout this class for a device without a
                // position.
                IDU.m_ReferPoisiton = new Point(double.NaN, double.NaN);
                IDU.m_UpstreamDev = null;
                IDU.m_IDU.m_IDUDgnContext.Clear();
            }
        }
        #endregion


        #region Branch

        /// <summary>
        /// 添加汇流接头
        /// </summary>
        /// <param name="Dev1"></param>
        /// <param name="Dev2"></param>
        public void AddBranch(BaseConnDev Dev1, BaseConnDev Dev2)
        {
            // Joins two existing devices under a new BranchY and registers it; the branch's own
            // upstream and position are left to the caller. Only the upstream links of Dev1 and
            // Dev2 are overwritten, so a previous parent's outlet is not cleared here.
            BranchY BY = new BranchY();
            BY.m_Pipe1.m_NextDev = Dev1;
            BY.m_Pipe2.m_NextDev = Dev2;

            Dev1.m_UpstreamDev = BY;
            Dev2.m_UpstreamDev = BY;

            m_obBranch.Add(BY);
        }

        /// <summary>
        /// 从图形界面上添加分歧接头
        /// </summary>
        /// <param name="DevType"></param>
        /// <returns>分歧接头的位置</returns>
        public BaseConnDev AddEmptyBranch(DevType DevType, Point pt)
        {
            // Creates an unattached fitting at pt with an XDev on every outlet. A type other than
            // BranchY, BranchT4 or BranchT8 yields null and creates nothing.
            BaseConnDev branch = null;
            switch (DevType)
            {
                case DevType.BranchY:
                    branch = AddBranchY(pt);
                    break;
                case DevType.BranchT4:
                    branch = AddBranchT4(pt);
                    break;
                case DevType.BranchT8:
                    branch = AddBranchT8(pt);
                    break;
            }
            return branch;
        }

        /// <summary>
        /// 增加BranchY设备
        /// </summary>
        /// <param name="pt">BranchY主干坐标</param>
        /// <returns></returns>
        BranchY AddBranchY(Point pt)
        {
            // Outlets are placed one column right of pt, with Pipe1 on pt's row and Pipe2 one row
            // lower: pt (2, 3) gives (3, 3) and (3, 4).
            BranchY branchy = new BranchY();
            branchy.m_ReferPoisiton = pt;
            PipeAddXDev(branchy, branchy.m_Pipe1, new Point(pt.X + 1, pt.Y));
            PipeAddXDev(branchy, branchy.m_Pipe2, new Point(pt.X + 1, pt.Y + 1));

            m_obBranch.Add(branchy);
            return branchy;
        }

        /// <summary>
        /// 增加BranchT4设备
        /// </summary>
        /// <param name="pt">BranchT4主干坐标</param>
        /// <returns></returns>
        BranchT4 AddBranchT4(Point pt)
        {
            // Outlets form a diagonal with outlet k at (X + k, Y + 5 - k), so pt (0, 0) gives (1,
            // 4), (2, 3), (3, 2), (4, 1), with Pipe1 lowest and furthest left.
            BranchT4 branch = new BranchT4();
            branch.m_ReferPoisiton = pt;
            PipeAddXDev(branch, branch.m_Pipe1, new Point(pt.X + 1, pt.Y + 4));
            PipeAddXDev(branch, branch.m_Pipe2, new Point(pt.X + 2, pt.Y + 3));
            PipeAddXDev(branch, branch.m_Pipe3, new Point(pt.X + 3, pt.Y + 2));
            PipeAddXDev(branch, branch.m_Pipe4, new Point(pt.X + 4, pt.Y + 1));

            m_obBranch.Add(branch);
            return branch;
        }

        /// <summary>
        /// 增加BranchT8设备
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        BranchT8 AddBranchT8(Point pt)
        {
            // Same diagonal with eight outlets: outlet k sits at (X + k, Y + 9 - k), so pt (0, 0)
            // puts Pipe1 at (1, 8) and Pipe8 at (8, 1).
            BranchT8 branch = new BranchT8();
            branch.m_ReferPoisiton = pt;
            PipeAddXDev(branch, branch.m_Pipe1, new Point(pt.X + 1, pt.Y + 8));
            PipeAddXDev(branch, branch.m_Pipe2, new Point(pt.X + 2, pt.Y + 7));
            PipeAddXDev(branch, branch.m_Pipe3, new Point(pt.X + 3, pt.Y + 6));
            PipeAddXDev(branch, branch.m_Pipe4, new Point(pt.X + 4, pt.Y + 5));
            PipeAddXDev(branch, branch.m_Pipe5, new Point(pt.X + 5, pt.Y + 4));
            PipeAddXDev(branch, branch.m_Pipe6, new Point(pt.X + 6, pt.Y + 3));
            PipeAddXDev(branch, branch.m_Pipe7, new Point(pt.X + 7, pt.Y + 2));
            PipeAddXDev(branch, branch.m_Pipe8, new Point(pt.X + 8, pt.Y + 1));

            m_obBranch.Add(branch);
            return branch;
        }

        /// <summary>
        /// BaseConnDev接头放到Pipe后面
        /// </summary>
        /// <param name="branchT"></param>
        /// <param name="Pipe"></param>
        /// <param name="pt"></param>
        void PipeAddXDev(BaseBranch branchT, CuPipe Pipe, Point pt)
        {
            // Links a fresh placeholder in both directions, pipe to XDev and XDev back to the
            // owning branch, so later replacements can find the outlet starting from the XDev.
            XDev x = new XDev();
            x.m_ReferPoisiton = pt;

            Pipe.m_NextDev = x;
            x.m_UpstreamDev = branchT;
        }

        #endregion

        #region Delete

        /// <summary>
        /// 删除接线
        /// </summary>
        /// <param name="Dev">设备</param>
        /// <param name="IsTraversal">是否遍历删除</param>
        public void DelDev(BaseConnDev Dev, bool IsTraversal = false)
        {
            // Null is accepted and ignored, which lets DelBranch pass all eight downstream slots
            // even when a BranchY left six of them null.
            if (Dev == null)
            {
                return;
            }
            // Dispatches on the device type; ODU and any type not listed are left alone.
            switch (Dev.m_DevType)
            {
                case DevType.IDU:
                case DevType.AHUKIT:
                    {
                        P_IDU IDU = Dev as P_IDU;
                        DelIDU(IDU);
                        break;
                    }
                case DevType.ODU:
                    {
                        break;
                    }
                case DevType.BranchY:
                case DevType.BranchT4:
                case DevType.BranchT8:
                    {
                        BaseBranch branch = Dev as BaseBranch;
                        // IsTraversal is forwarded only in this case, so only branch deletions
                        // cascade into the devices below.
                        DelBranch(branch, IsTraversal);
                        break;
                    }
                case DevType.CombineKIT:
                    {
                        P_CombineKIT combinedKit = Dev as P_CombineKIT;
                        // For an attached kit the fitting goes first. DelDev on the fitting
                        // reaches DelBranchYCombinedKIT, which puts an XDev on the fitting's
                        // parent outlet and clears the kit's upstream. The following
                        // DelCombinedKIT then finds no upstream and only clears the kit's
                        // position.
                        if (combinedKit.m_UpstreamDev != null)
                        {
                            //将组合套件上的所有管路删除
                            DelDev(Dev.m_UpstreamDev);
                        }
                        //然后删除组合套件
                        DelCombinedKIT(combinedKit);
                        break;
                    }
                case DevType.BranchYCombinedKIT:
                    {
                        BranchYCombinedKIT branchYCombinedKIT = Dev as BranchYCombinedKIT;
                        DelBranchYCombinedKIT(branchYCombinedKIT);
                        break;
                    }
            }
        }

        /// <summary>
        /// 删除居前BranchYCombined，保留组合套件
        /// </summary>
        /// <param name="branchYCombinedKIT"></param>
        public void DelBranchYCombinedKIT(BranchYCombinedKIT branchYCombinedKIT)
        {
            // Takes a kit's fitting out of the tree while keeping the kit in m_obIDU. The parent
            // outlet gets an XDev, positions are recomputed, and the fitting leaves m_obBranch,
            // together with the nested branch of a three-unit kit.
            BaseConnDev UpstreamDev = branchYCombinedKIT.m_UpstreamDev;
            if (UpstreamDev != null)
            {
                XDev xDev0 = new XDev();
                // Only main-pipe and BranchY parents have their outlet replaced; for other parent
                // types the outlet is left as it is while the fitting still loses its upstream.
                switch (UpstreamDev.m_DevType)
                {
                    case DevType.MainPipe:
                        {
                            P_MainPipe pM = UpstreamDev as P_MainPipe;
                            xDev0.m_UpstreamDev = pM;
                            pM.m_Pipe.m_NextDev = xDev0;
                        }
                        break;
                    case DevType.BranchY:
                        {
                            BranchY pB = UpstreamDev as BranchY;
                            if (pB.m_Pipe1.m_NextDev == branchYCombinedKIT)
                            {
                                xDev0.m_UpstreamDev = pB;
                                pB.m_Pipe1.m_NextDev = xDev0;
                            }
                            if (pB.m_Pipe2.m_NextDev == branchYCombinedKIT)
                            {
                                xDev0.m_UpstreamDev = pB;
                                pB.m_Pipe2.m_NextDev = xDev0;
                            }
                        }
                        break;
                }

                branchYCombinedKIT.m_UpstreamDev = null;

                // Positions are recomputed from the device GetRoot returns for the old parent,
                // starting at that device's stored position, so the new XDev and its neighbours
                // get coordinates.
                BaseConnDev Root = PipingHelper.GetRoot(UpstreamDev);
                PipingHelper.SetPosition_Idr(Root, Root.m_ReferPoisiton);
            }

            // The kit is unhooked from the fitting, while the kit's units keep their upstream
            // links to the fitting that is leaving m_obBranch.
            branchYCombinedKIT.m_CombinedKIT.m_UpstreamDev = null;
            m_obBranch.Remove(branchYCombinedKIT);
            if (branchYCombinedKIT.m_Pipe2.m_NextDev.m_DevType == DevType.BranchY)
            {
                m_obBranch.Remove(branchYCombinedKIT.m_branch);
            }


        }

        /// <summary>
        /// 删除分歧接头
        /// </summary>
        /// <param name="DelBranch"></param>
        public void DelBranch(BaseBranch DelBranch, bool IsTraversal = false)
        {
            // Removes a branch fitting. Each connected outlet is given an XDev and its device
            // detached, the parent's outlet gets an XDev, positions are recomputed, and the branch
            // leaves m_obBranch. With IsTraversal the detached devices are then deleted too;
            // otherwise they remain as unattached devices.
            BaseConnDev Up = null;
            BaseConnDev Down1 = null;
            BaseConnDev Down2 = null;
            BaseConnDev Down3 = null;
            BaseConnDev Down4 = null;
            BaseConnDev Down5 = null;
            BaseConnDev Down6 = null;
            BaseConnDev Down7 = null;
            BaseConnDev Down8 = null;

            // The downstream devices are captured before rewiring, because the outlets are
            // overwritten with XDevs and the cascade at the end needs the originals.
            switch (DelBranch.m_DevType)
            {
                case DevType.BranchY:
                    {
                        BranchY branch = DelBranch as BranchY;

                        Up = branch.m_UpstreamDev;
                        Down1 = branch.m_Pipe1.m_NextDev;
                        Down2 = branch.m_Pipe2.m_NextDev;

                        // ReplaceDevToXDev puts a new XDev on this branch's outlet and clears the
                        // child's upstream. It changes nothing when the child has no upstream, and
                        // then the child stays on the outlet.
                        if (Down1 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branch.m_Pipe1.m_NextDev, new XDev(),false);
                            // Clears the child's upstream even when ReplaceDevToXDev skipped it,
                            // so no detached child keeps pointing at the removed branch.
                            Down1.m_UpstreamDev = null;
                        }

                        if (Down2 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branch.m_Pipe2.m_NextDev, new XDev(),false);
                            Down2.m_UpstreamDev = null;
                        }
                    }
                    break;
                // BranchT4 and BranchT8 repeat the BranchY steps for four and eight outlets.
                case DevType.BranchT4:
                    {
                        BranchT4 branchT4 = DelBranch as BranchT4;
                        Up = branchT4.m_UpstreamDev;
                        Down1 = branchT4.m_Pipe1.m_NextDev;
                        Down2 = branchT4.m_Pipe2.m_NextDev;
                        Down3 = branchT4.m_Pipe3.m_NextDev;
                        Down4 = branchT4.m_Pipe4.m_NextDev;

                        if (Down1 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branchT4.m_Pipe1.m_NextDev, new XDev(),false);
                            Down1.m_UpstreamDev = null;
                        }
                        if (Down2 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branchT4.m_Pipe2.m_NextDev, new XDev(),false);
                            Down2.m_UpstreamDev = null;
                        }
                        if (Down3 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branchT4.m_Pipe3.m_NextDev, new XDev(),false);
                            Down3.m_UpstreamDev = null;
                        }
                        if (Down4 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branchT4.m_Pipe4.m_NextDev, new XDev(),false);
                            Down4.m_UpstreamDev = null;
                        }
                    }
                    break;
                case DevType.BranchT8:
                    {
                        BranchT8 branchT8 = DelBranch as BranchT8;
                        Up = branchT8.m_UpstreamDev;
                        Down1 = branchT8.m_Pipe1.m_NextDev;
                        Down2 = branchT8.m_Pipe2.m_NextDev;
                        Down3 = branchT8.m_Pipe3.m_NextDev;
                        Down4 = branchT8.m_Pipe4.m_NextDev;
                        Down5 = branchT8.m_Pipe5.m_NextDev;
                        Down6 = branchT8.m_Pipe6.m_NextDev;
                        Down7 = branchT8.m_Pipe7.m_NextDev;
                        Down8 = branchT8.m_Pipe8.m_NextDev;

                        if (Down1 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branchT8.m_Pipe1.m_NextDev, new XDev(),false);
                            Down1.m_UpstreamDev = null;
                        }
                        if (Down2 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branchT8.m_Pipe2.m_NextDev, new XDev(),false);
                            Down2.m_UpstreamDev = null;
                        }
                        if (Down3 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branchT8.m_Pipe3.m_NextDev, new XDev(),false);
                            Down3.m_UpstreamDev = null;
                        }
                        if (Down4 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branchT8.m_Pipe4.m_NextDev, new XDev(),false);
                            Down4.m_UpstreamDev = null;
                        }
                        if (Down5 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branchT8.m_Pipe5.m_NextDev, new XDev(),false);
                            Down5.m_UpstreamDev = null;
                        }
                        if (Down6 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branchT8.m_Pipe6.m_NextDev, new XDev(),false);
                            Down6.m_UpstreamDev = null;
                        }
                        if (Down7 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branchT8.m_Pipe7.m_NextDev, new XDev(),false);
                            Down7.m_UpstreamDev = null;
                        }
                        if (Down8 != null)
                        {
                            //其他节点指向替换节点
                            ReplaceDevToXDev(branchT8.m_Pipe8.m_NextDev, new XDev(),false);
                            Down8.m_UpstreamDev = null;
                        }
                    }
                    break;
            }


            // Parent side: a main pipe, translator, BranchY or BranchA parent gets an XDev where
            // the branch was, pointing back at that parent.
            if (Up != null)
            {
                XDev x = new XDev();
                switch (Up.m_DevType)
                {
                    case DevType.MainPipe:
                        {
                            P_MainPipe pM = Up as P_MainPipe;
                            pM.m_Pipe.m_NextDev = x;
                            x.m_UpstreamDev = pM;
                        }
                        break;
                    case DevType.Translator:
                        {
                            P_Translator pT = Up as P_Translator;
                            pT.m_ToIndoor.m_NextDev = x;
                            x.m_UpstreamDev = pT;
                        }
                        break;
                    case DevType.BranchY:
                    case DevType.BranchA:
                        {
                            BranchY pB = Up as BranchY;
                            if (pB.m_Pipe1.m_NextDev.Equals(DelBranch))
                            {
                                pB.m_Pipe1.m_NextDev = x;
                            }
                            if (pB.m_Pipe2.m_NextDev.Equals(DelBranch))
                            {
                                pB.m_Pipe2.m_NextDev = x;
                            }
                            x.m_UpstreamDev = pB;
                        }
                        break;
                }
                // Layout restarts from GetRoot of the old parent so the new XDev and the rest of
                // that tree get fresh positions; an unattached branch causes no relayout.
                BaseConnDev Root = PipingHelper.GetRoot(Up);
                PipingHelper.SetPosition_Idr(Root, Root.m_ReferPoisiton);
            }            

            m_obBranch.Remove(DelBranch);

            // The cascade uses the captured, already detached devices. DelDev runs with its
            // default IsTraversal of false, so it goes one level: a branch below is removed but
            // its own children are only detached, and XDevs match no DelDev case.
            if (IsTraversal)
            {
                DelDev(Down1);
                DelDev(Down2);
                DelDev(Down3);
                DelDev(Down4);
                DelDev(Down5);
                DelDev(Down6);
                DelDev(Down7);
                DelDev(Down8);
            }
        }

        /// <summary>
        /// 删除室内机
        /// </summary>
        /// <param name="IDU"></param>
        public void DelIDU(P_IDU IDU)
        {
            // Detaches a unit. It is always marked unconnected and unplaced, even when it has no
            // upstream and nothing else happens.
            IDU.m_IsConnectUpstream = false;
            IDU.m_ReferPoisiton = new Point
            {
                X = double.NaN,
                Y = double.NaN
            };
            if (IDU.m_UpstreamDev == null)
            {
                return;
            }
            XDev x = new XDev();
            // The unit's outlet gets an XDev pointing back at the parent; main pipe, BranchY,
            // BranchA, BranchT4 and BranchT8 parents are handled.
            switch (IDU.m_UpstreamDev.m_DevType)
            {
                case DevType.MainPipe:
                    {
                        P_MainPipe pM = IDU.m_UpstreamDev as P_MainPipe;
                        pM.m_Pipe.m_NextDev = x;
                        x.m_UpstreamDev = pM;
                    }
                    break;
                case DevType.BranchY:
                case DevType.BranchA:
                    {
                        BranchY pB = IDU.m_UpstreamDev as BranchY;
                        if (pB.m_Pipe1.m_NextDev == IDU)
                        {
                            pB.m_Pipe1.m_NextDev = x;
                        }
                        if (pB.m_Pipe2.m_NextDev == IDU)
                        {
                            pB.m_Pipe2.m_NextDev = x;
                        }
                        x.m_UpstreamDev = pB;
                    }
                    break;
                case DevType.BranchT4:
                    {
                        BranchT4 pT4 = IDU.m_UpstreamDev as BranchT4;
                        // The T outlets are searched from 1 to 3, and a unit not found there is
                        // taken to be on Pipe4; the BranchT8 case does the same, with Pipe8 as the
                        // fallback.
                        if (pT4.m_Pipe1.m_NextDev == IDU)
                        {
                            pT4.m_Pipe1.m_NextDev = x;
                        }
                        else if (pT4.m_Pipe2.m_NextDev == IDU)
                        {
                            pT4.m_Pipe2.m_NextDev = x;
                        }
                        else if (pT4.m_Pipe3.m_NextDev == IDU)
                        {
                            pT4.m_Pipe3.m_NextDev = x;
                        }
                        else
                        {
                            pT4.m_Pipe4.m_NextDev = x;
                        }
                        x.m_UpstreamDev = pT4;
                    }
                    break;
                case DevType.BranchT8:
                    {
                        BranchT8 pT8 = IDU.m_UpstreamDev as BranchT8;
                        if (pT8.m_Pipe1.m_NextDev == IDU)
                        {
                            pT8.m_Pipe1.m_NextDev = x;
                        }
                        else if (pT8.m_Pipe2.m_NextDev == IDU)
                        {
                            pT8.m_Pipe2.m_NextDev = x;
                        }
                        else if (pT8.m_Pipe3.m_NextDev == IDU)
                        {
                            pT8.m_Pipe3.m_NextDev = x;
                        }
                        else if (pT8.m_Pipe4.m_NextDev == IDU)
                        {
                            pT8.m_Pipe4.m_NextDev = x;
                        }
                        else if (pT8.m_Pipe5.m_NextDev == IDU)
                        {
                            pT8.m_Pipe5.m_NextDev = x;
                        }
                        else if (pT8.m_Pipe6.m_NextDev == IDU)
                        {
                            pT8.m_Pipe6.m_NextDev = x;
                        }
                        else if (pT8.m_Pipe7.m_NextDev == IDU)
                        {
                            pT8.m_Pipe7.m_NextDev = x;
                        }
                        else
                        {
                            pT8.m_Pipe8.m_NextDev = x;
                        }
                        x.m_UpstreamDev = pT8;
                    }
                    break;
            }
            // Positions are recomputed from GetRoot of the new XDev so its coordinates, and those
            // of its siblings, follow the change.
            IDU.m_UpstreamDev = null;
            BaseConnDev Root = PipingHelper.GetRoot(x);
            PipingHelper.SetPosition_Idr(Root, Root.m_ReferPoisiton);
        }

        /// <summary>
        /// 删除组合套件KIT，删除组合套件，需要删除对应的_UpstreamDev上的所有管路
        /// </summary>
        /// <param name="CombineKIT"></param>
        public void DelCombinedKIT(P_CombineKIT CombineKIT)
        {
            //去除位置
            CombineKIT.m_ReferPoisiton = new Point
            {
                X = double.NaN,
                Y = double.NaN
            };
            // An unattached kit only loses its position. For an attached kit, its
            // BranchYCombinedKIT is swapped for a plain BranchY with an XDev on each outlet at the
            // fitting's position, leaving an open two-way branch where the kit was.
            if (CombineKIT.m_UpstreamDev == null)
            {
                return;
            }


            XDev xDev0 = new XDev();
            XDev x = new XDev();
            BranchY pB = new BranchY();

            // The kit's upstream is taken to be its BranchYCombinedKIT; the as-cast gives null for
            // anything else.
            BranchYCombinedKIT pDele = CombineKIT.m_UpstreamDev as BranchYCombinedKIT;
            if (pDele.m_UpstreamDev != null)
            {
                // Main-pipe and BranchY parents are rewired to the new BranchY. For an unattached
                // fitting the new branch is still built and registered, with no upstream.
                switch (pDele.m_UpstreamDev.m_DevType)
                {
                    case DevType.MainPipe:
                        {
                            P_MainPipe pM = pDele.m_UpstreamDev as P_MainPipe;
                            pM.m_Pipe.m_NextDev = pB;
                            pB.m_UpstreamDev = pM;
                        }
                        break;
                    case DevType.BranchY:
                        {
                            BranchY pB2 = pDele.m_UpstreamDev as BranchY;
                            if (pB2.m_Pipe1.m_NextDev == pDele)
                            {
                                pB2.m_Pipe1.m_NextDev = pB;
                                pB.m_UpstreamDev = pB2;
                            }
                            if (pB2.m_Pipe2.m_NextDev == pDele)
                            {
                                pB2.m_Pipe2.m_NextDev = pB;
                                pB.m_UpstreamDev = pB2;
                            }
                        }
                        break;
                }
            }
            pB.m_Pipe1.m_NextDev = xDev0;
            xDev0.m_UpstreamDev = pB;
            pB.m_Pipe2.m_NextDev = x;
            x.m_UpstreamDev = pB;
            // The new branch takes the fitting's stored position, so layout from the root starts
            // the two XDevs where the kit's outlets were.
            pB.m_ReferPoisiton = pDele.m_ReferPoisiton;

            CombineKIT.m_UpstreamDev = null;
            // The fitting leaves m_obBranch and the new BranchY enters it; positions are then
            // recomputed from GetRoot of the new branch.
            m_obBranch.Remove(pDele);
            m_obBranch.Add(pB);

            BaseConnDev Root = PipingHelper.GetRoot(pB);
            PipingHelper.SetPosition_Idr(Root, Root.m_ReferPoisiton);
        }
        #endregion

        #region Replace

        /// <summary>
        /// 判断是否能进行替换操作
        /// </summary>
        /// <param name="xDev"></param>
        /// <param name="ReplacedDev"></param>
        /// <returns></returns>
        public bool IsXDevCanBeReplace(XDev xDev, BaseConnDev ReplacedDev)
        {
            // Checks whether ReplacedDev may be dropped onto the XDev's outlet. Only BranchT4 and
            // BranchT8 outlets are restricted; a placeholder with no upstream, or one on a BranchY
            // or main pipe, accepts any device.
            bool replaceOK = true;
            switch (ReplacedDev.m_DevType)
            {
                case DevType.IDU:
                case DevType.AHUKIT:
                    {
                        P_IDU IDU = ReplacedDev as P_IDU;
                        //如果是四分歧和八分歧的分歧接头，容量小于16 KW
                        if (xDev.m_UpstreamDev is BranchT4)
                        {
                            // On a BranchT4 a unit's capacity must be at most 16, with 16 itself
                            // passing. The branch's current total plus the unit must not exceed
                            // 40, and HP_PipingCheckHelper.IsBranchIDUConnInOrder must accept the
                            // outlet. With a total of 30, a unit of 12 gives 42 and is refused,
                            // while a unit of 10 gives exactly 40 and is accepted.
                            if (IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > 16)
                            {
                                replaceOK = false;
                            }

                            BranchT4 BT4 = xDev.m_UpstreamDev as BranchT4;
                            Energy totalCapa = HP_PipingCheckHelper.CalcBranchTTotalCapa(BT4);
                            if (totalCapa.CalcValue + IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > 40)
                            {
                                replaceOK = false;
                            }

                            if (!HP_PipingCheckHelper.IsBranchIDUConnInOrder(BT4, xDev))
                            {
                                replaceOK = false;
                            }
                        }
                        else if (xDev.m_UpstreamDev is BranchT8)
                        {
                            // BranchT8 applies the 16 limit and the order check but no
                            // total-capacity limit.
                            if (IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > 16)
                            {
                                replaceOK = false;
                            }

                            BranchT8 BT8 = xDev.m_UpstreamDev as BranchT8;
                            if (!HP_PipingCheckHelper.IsBranchIDUConnInOrder(BT8, xDev))
                            {
                                replaceOK = false;
                            }
                        }
                        break;
                    }
                case DevType.BranchY:
                case DevType.BranchT4:
                case DevType.BranchT8:
                case DevType.CombineKIT:
                case DevType.P_KIT:
                    {
                        // Branches, kits and P_KIT devices cannot go on a T-branch outlet; the
                        // private ReplaceXDev for branches likewise does no rewiring under
                        // BranchT4 or BranchT8.
                        if (xDev.m_UpstreamDev is BranchT4 || xDev.m_UpstreamDev is BranchT8)
                        {
                            replaceOK = false;
                        }
                        else
                        {
                            replaceOK = true;
                        }
                        break;
                    }
                default:
                    {
                        // Any other device type is accepted wherever the placeholder sits.
                        replaceOK = true;
                        break;
                    }
            }
            return replaceOK;
        }

        /// <summary>
        /// 将一个XDev替换为一个设备
        /// </summary>
        /// <param name="Dev">要替换的设备</param>
        /// <param name="ReplacedDev">被替换掉的设备</param>
        /// <returns>替换点的设备，用于一旦生成替换点就进行位置相对设置（因一旦生成位置会直接指定，而不会像前面所述Clear设备位置坐标）</returns>
        public BaseConnDev ReplaceXDev(XDev Dev, BaseConnDev ReplacedDev)
        {
            // Public dispatcher. ReplacedDev is cast to its concrete type so that compile-time
            // overload resolution picks the matching private ReplaceXDev; without the cast the
            // call would resolve back to this method. Positions are then laid out from the
            // returned root. A device type not listed, such as P_KIT, returns null and changes
            // nothing.
            BaseConnDev Res = null;
            // Branch types are recognized by class; the others are recognized by m_DevType.
            if (ReplacedDev is BaseBranch)
            {
                BaseBranch branch = ReplacedDev as BaseBranch;
                if (branch != null)
                {
                    Res = ReplaceXDev(Dev, branch);
                    //设置位置
                    PipingHelper.SetPosition_Idr(Res, Res.m_ReferPoisiton);
                }
            }
            else if (ReplacedDev.m_DevType == DevType.IDU)
            {
                P_IDU IDU = ReplacedDev as P_IDU;
                if (IDU != null)
                {
                    Res = ReplaceXDev(Dev, IDU);
                    //设置位置
                    PipingHelper.SetPosition_Idr(Res, Res.m_ReferPoisiton);
                }
            }
            else if (ReplacedDev.m_DevType == DevType.AHUKIT)
            {
                P_AHUKIT ahuKit = ReplacedDev as P_AHUKIT;
                // An AHUKIT gets fresh m_PipeLiquidToAHU and m_PipeGaseLowToAHU objects before it
                // is linked, as InitPipingSys also does.
                if (ahuKit != null)
                {
                    //如果是AHUKIT,需重新搞一套PipeLiquidToAHU和PipeGaseLowToAHU
                    ahuKit.m_PipeLiquidToAHU = new CuPipe()
                    {
                    };
                    ahuKit.m_PipeGaseLowToAHU = new CuPipe()
                    {
                    };

                    Res = ReplaceXDev(Dev, ahuKit);
                    //设置位置
                    PipingHelper.SetPosition_Idr(Res, Res.m_ReferPoisiton);
                }
            }
            else if (ReplacedDev.m_DevType == DevType.CombineKIT)
            {
                P_CombineKIT combinedKit = ReplacedDev as P_CombineKIT;
                if (combinedKit != null)
                {
                    // For a kit, the private overload returns GetRoot of the fitting's parent.
                    // When that root is a P_MainPipe, layout starts at the main pipe's m_IdrPoint
                    // and the main pipe's first device is returned instead of the pipe.
                    Res = ReplaceXDev(Dev, combinedKit);
                    if (Res is P_MainPipe)//如果换的是个P_MainPipe（也就是如果组合套件的前置设备是个P_MainPipe的话）
                    {
                        P_MainPipe mainPipe = Res as P_MainPipe;

                        //P_MainPipe的情况设置换成的BranchYCombinedKIT的位置
                        PipingHelper.SetPosition_Idr(Res, mainPipe.m_IdrPoint);
                        //同时从换掉的Pipe的下一个继续遍历设置位置
                        Res = mainPipe.m_Pipe.m_NextDev;
                    }
                    else
                    {
                        PipingHelper.SetPosition_Idr(Res, Res.m_ReferPoisiton);
                    }
                }
            }
            else if (ReplacedDev.m_DevType == DevType.XDev)
            {
                XDev x = ReplacedDev as XDev;
                if (x != null)
                {
                    Res = ReplaceXDev(Dev, x);
                    //设置位置
                    PipingHelper.SetPosition_Idr(Res, Res.m_ReferPoisiton);
                }
            }

            return Res;
        }


        /// <summary>
        /// 替换AHUKIT
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="ReplacedDev"></param>
        /// <returns></returns>
        public BaseConnDev ReplaceAHUKIT(BaseConnDev Dev, BaseConnDev ReplacedDev)
        {
            //暂存上一个对象
            XDev tempX = new XDev();
            // Puts a new AHUKIT wrapper into the slot of Dev. A temporary XDev carries Dev's
            // upstream, the new wrapper takes Dev's position and fresh AHU pipes, and
            // ReplaceAHUXDev finds the outlet by unit GUID. Relinking happens only when
            // ReplacedDev's type is AHUKIT.
            tempX.m_UpstreamDev = Dev.m_UpstreamDev;

            ReplacedDev.m_ReferPoisiton = new Point(Dev.m_ReferPoisiton.X, Dev.m_ReferPoisiton.Y);

            BaseConnDev returnRoot = null;
            //如果是AHUKIT,需重新搞一套PipeLiquidToAHU和PipeGaseLowToAHU
            if (ReplacedDev.m_DevType == DevType.AHUKIT)
            {
                P_AHUKIT ahuKit = ReplacedDev as P_AHUKIT;
                if (ahuKit != null)
                {
                    ahuKit.m_PipeLiquidToAHU = new CuPipe()
                    {
                    };
                    ahuKit.m_PipeGaseLowToAHU = new CuPipe()
                    {
                    };

                    returnRoot = ReplaceAHUXDev(tempX, ahuKit);
                }
            }

            PipingHelper.SetPosition_Idr(returnRoot, returnRoot.m_ReferPoisiton, true);
            return returnRoot;
        }

        /// <summary>
        /// AHUKIT替换XDev
        /// </summary>
        /// <param name="tempX"></param>
        /// <returns></returns>
        public BaseConnDev ReplaceAHUXDev(XDev tempX, P_IDU IDU)
        {
            //设备替换分支，为替换后的Dev赋值UpstreamDev
            IDU.m_UpstreamDev = tempX.m_UpstreamDev;
                    
            // Unlike the private ReplaceXDev overloads, the outlet is found by comparing unit
            // GUIDs through IsPIDUEqual rather than by XDev identity, because tempX is never in
            // the tree. It therefore replaces an outlet that already holds a wrapper of the same
            // SystemIDU.
            switch (tempX.m_UpstreamDev.m_DevType)
            {
                case DevType.BranchY:
                    {
                        BranchY Y = tempX.m_UpstreamDev as BranchY;
                        //将新Dev替换原Dev的指向
                        if (this.IsPIDUEqual(Y.m_Pipe1.m_NextDev, IDU))
                        {
                            Y.m_Pipe1.m_NextDev = IDU;
                        }
                        if (this.IsPIDUEqual(Y.m_Pipe2.m_NextDev, IDU))
                        {
                            Y.m_Pipe2.m_NextDev = IDU;
                        }
                        break;
                    }
                case DevType.BranchT4:
                    {
                        #region 容量校验
                        // A unit above 16 leaves every T4 outlet unchanged, the same limit
                        // IsXDevCanBeReplace applies.
                        if (IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > 16)
                        {
                            break;
                        }
                        #endregion

                        #region 分支顺序校验
                        BranchT4 BT4 = tempX.m_UpstreamDev as BranchT4;
                        // Outlets 1 to 3 are compared, and Pipe4 is the fallback, so a unit whose
                        // GUID matches none of them still lands on Pipe4; the BranchT8 case below
                        // uses Pipe8 the same way.
                        if (this.IsPIDUEqual(BT4.m_Pipe1.m_NextDev, IDU))
                        {
                            BT4.m_Pipe1.m_NextDev = IDU;
                        }
                        else if (this.IsPIDUEqual(BT4.m_Pipe2.m_NextDev, IDU))
                        {
                            BT4.m_Pipe2.m_NextDev = IDU;
                        }
                        else if (this.IsPIDUEqual(BT4.m_Pipe3.m_NextDev, IDU))
                        {
                            BT4.m_Pipe3.m_NextDev = IDU;
                        }
                        else
                        {
                            BT4.m_Pipe4.m_NextDev = IDU;
                        }
                        #endregion

                        break;
                    }
                case DevType.BranchT8:
                    {
                        #region 容量校验
                        if (IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > 16)
                        {
                            break;
                        }
                        #endregion
                        #region 分支顺序校验

                        BranchT8 BT8 = tempX.m_UpstreamDev as BranchT8;
                        if (this.IsPIDUEqual(BT8.m_Pipe1.m_NextDev, IDU))
                        {
                            BT8.m_Pipe1.m_NextDev = IDU;
                        }
                        else if (this.IsPIDUEqual(BT8.m_Pipe2.m_NextDev, IDU))
                        {
                            BT8.m_Pipe2.m_NextDev = IDU;
                        }
                        else if (this.IsPIDUEqual(BT8.m_Pipe3.m_NextDev, IDU))
                        {
                            BT8.m_Pipe3.m_NextDev = IDU;
                        }
                        else if (this.IsPIDUEqual(BT8.m_Pipe4.m_NextDev, IDU))
                        {
                            BT8.m_Pipe4.m_NextDev = IDU;
                        }
                        else if (this.IsPIDUEqual(BT8.m_Pipe5.m_NextDev, IDU))
                        {
                            BT8.m_Pipe5.m_NextDev = IDU;
                        }
                        else if (this.IsPIDUEqual(BT8.m_Pipe6.m_NextDev, IDU))
                        {
                            BT8.m_Pipe6.m_NextDev = IDU;
                        }
                        else if (this.IsPIDUEqual(BT8.m_Pipe7.m_NextDev, IDU))
                        {
                            BT8.m_Pipe7.m_NextDev = IDU;
                        }
                        else
                        {
                            BT8.m_Pipe8.m_NextDev = IDU;
                        }
                        #endregion

                        break;
                    }
                // Other parent types, including a main pipe, are not relinked; the result is still
                // GetRoot of the temporary XDev.
                default:
                    break;
            }

            //找出新Dev的Root部分
            return PipingHelper.GetRoot(tempX);
        }

        /// <summary>
        /// Compares wrappers by unit identity: true only when p_IDU is a P_IDU whose SystemIDU has
        /// the same m_GuidSelf as iDU's; null or any other object gives false.
        /// </summary>
        private bool IsPIDUEqual(object p_IDU, P_IDU iDU)
        {
            if (p_IDU is P_IDU)
            {
                if ((p_IDU as P_IDU).m_IDU.m_GuidSelf == iDU.m_IDU.m_GuidSelf)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// XDev替换为其他所有BaseConnDev Dev
        /// </summary>
        /// <param name="ReplacedDev">被替换掉的设备</param>
        /// <param name="tempX">替换成的XDev</param>
        /// <param name="IsTraversal">是否遍历</param>
        /// <returns>替换点，用于设置其他相对位置，避免全部清空</returns>
        public BaseConnDev ReplaceDevToXDev(BaseConnDev ReplacedDev, XDev tempX, bool IsTraversal = false)
        {
            // Detaches ReplacedDev by putting tempX into its parent's outlet. A null or unattached
            // device returns null and changes nothing, which DelBranch and CanvasDisConnect call
            // it with.
            if (ReplacedDev == null || ReplacedDev.m_UpstreamDev == null)
            {
                return null;
            }
            //设备替换分支，为替换后的Dev赋值UpstreamDev
            tempX.m_UpstreamDev = ReplacedDev.m_UpstreamDev;

            // Main pipe, BranchY, BranchT4 and BranchT8 parents are rewired. BranchY checks both
            // outlets; the T branches search in order and use their last outlet as the fallback.
            switch (ReplacedDev.m_UpstreamDev.m_DevType)
            {
                case DevType.MainPipe:
                    {
                        P_MainPipe pipe = ReplacedDev.m_UpstreamDev as P_MainPipe;
                        pipe.m_Pipe.m_NextDev = tempX;
                        break;
                    }
                case DevType.BranchY:
                    {
                        BranchY Y = ReplacedDev.m_UpstreamDev as BranchY;
                        //将新Dev替换原Dev的指向
                        if (Y.m_Pipe1.m_NextDev == ReplacedDev)
                        {
                            Y.m_Pipe1.m_NextDev = tempX;
                        }
                        if (Y.m_Pipe2.m_NextDev == ReplacedDev)
                        {
                            Y.m_Pipe2.m_NextDev = tempX;
                        }
                        break;
                    }
                case DevType.BranchT4:
                    {
                        BranchT4 T4 = ReplacedDev.m_UpstreamDev as BranchT4;
                        //将新Dev替换原Dev的指向
                        if (T4.m_Pipe1.m_NextDev == ReplacedDev)
                        {
                            T4.m_Pipe1.m_NextDev = tempX;
                        }
                        else if (T4.m_Pipe2.m_NextDev == ReplacedDev)
                        {
                            T4.m_Pipe2.m_NextDev = tempX;
                        }
                        else if (T4.m_Pipe3.m_NextDev == ReplacedDev)
                        {
                            T4.m_Pipe3.m_NextDev = tempX;
                        }
                        else
                        {
                            T4.m_Pipe4.m_NextDev = tempX;
                        }
                        break;
                    }
                case DevType.BranchT8:
                    {
                        BranchT8 T8 = ReplacedDev.m_UpstreamDev as BranchT8;
                        //将新Dev替换原Dev的指向
                        if (T8.m_Pipe1.m_NextDev == ReplacedDev)
                        {
                            T8.m_Pipe1.m_NextDev = tempX;
                        }
                        else if (T8.m_Pipe2.m_NextDev == ReplacedDev)
                        {
                            T8.m_Pipe2.m_NextDev = tempX;
                        }
                        else if (T8.m_Pipe3.m_NextDev == ReplacedDev)
                        {
                            T8.m_Pipe3.m_NextDev = tempX;
                        }
                        else if (T8.m_Pipe4.m_NextDev == ReplacedDev)
                        {
                            T8.m_Pipe4.m_NextDev = tempX;
                        }
                        else if (T8.m_Pipe5.m_NextDev == ReplacedDev)
                        {
                            T8.m_Pipe5.m_NextDev = tempX;
                        }
                        else if (T8.m_Pipe6.m_NextDev == ReplacedDev)
                        {
                            T8.m_Pipe6.m_NextDev = tempX;
                        }
                        else if (T8.m_Pipe7.m_NextDev == ReplacedDev)
                        {
                            T8.m_Pipe7.m_NextDev = tempX;
                        }
                        else
                        {
                            T8.m_Pipe8.m_NextDev = tempX;
                        }
                        break;
                    }
                default:
                    break;
            }

            //将旧设备上游设置为Null，新设备代替
            ReplacedDev.m_UpstreamDev = null;

            //遍历
            if (IsTraversal)
            {
                // Deleting after detaching means DelDev sees a device with no upstream: a unit
                // only loses its position, while a branch cascades into its children because
                // IsTraversal is true here.
                DelDev(ReplacedDev, IsTraversal);
            }
            //找出新Dev的Root部分
            //从Root部分设置相对位置
            return PipingHelper.GetRoot(tempX);
        }

        /// <summary>
        /// 将XDev替换为室内机
        /// </summary>
        /// <param name="tempX"></param>
        /// <param name="IDU"></param>
        /// <returns></returns>
        BaseConnDev ReplaceXDev(XDev tempX, P_IDU IDU)
        {
            //设备替换分支，为替换后的Dev赋值UpstreamDev
            IDU.m_UpstreamDev = tempX.m_UpstreamDev;

            // Outlets are matched by reference to tempX, so tempX must be the placeholder
            // currently in the tree. The unit's upstream is set before the switch, even when the
            // capacity check leaves the XDev on the outlet; CanvasConnect then reports false for
            // an IDU because the pipe does not hold it.
            switch (tempX.m_UpstreamDev.m_DevType)
            {
                case DevType.BranchY:
                    {
                        BranchY Y = tempX.m_UpstreamDev as BranchY;
                        //将新Dev替换原Dev的指向
                        if (Y.m_Pipe1.m_NextDev == tempX)
                        {
                            Y.m_Pipe1.m_NextDev = IDU;
                        }
                        if (Y.m_Pipe2.m_NextDev == tempX)
                        {
                            Y.m_Pipe2.m_NextDev = IDU;
                        }
                        break;
                    }
                case DevType.BranchT4:
                    {
                        #region 容量校验
                        // Units above 16 are not placed on a T4 outlet.
                        if (IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > 16)
                        {
                            break;
                        }
                        #endregion
                        #region 分支顺序校验
                        BranchT4 BT4 = tempX.m_UpstreamDev as BranchT4;
                        // Pipe4 is the fallback when tempX is not found on outlets 1 to 3; the T8
                        // case below uses Pipe8 the same way.
                        if (BT4.m_Pipe1.m_NextDev == tempX)
                        {
                            BT4.m_Pipe1.m_NextDev = IDU;
                        }
                        else if (BT4.m_Pipe2.m_NextDev == tempX)
                        {
                            BT4.m_Pipe2.m_NextDev = IDU;
                        }
                        else if (BT4.m_Pipe3.m_NextDev == tempX)
                        {
                            BT4.m_Pipe3.m_NextDev = IDU;
                        }
                        else
                        {
                            BT4.m_Pipe4.m_NextDev = IDU;
                        }
                        #endregion

                        break;
                    }
                case DevType.BranchT8:
                    {
                        #region 容量校验
                        if (IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > 16)
                        {
                            break;
                        }
                        #endregion

                        #region 分支顺序校验
                        BranchT8 BT8 = tempX.m_UpstreamDev as BranchT8;
                        if (BT8.m_Pipe1.m_NextDev == tempX)
                        {
                            BT8.m_Pipe1.m_NextDev = IDU;
                        }
                        else if (BT8.m_Pipe2.m_NextDev == tempX)
                        {
                            BT8.m_Pipe2.m_NextDev = IDU;
                        }
                        else if (BT8.m_Pipe3.m_NextDev == tempX)
                        {
                            BT8.m_Pipe3.m_NextDev = IDU;
                        }
                        else if (BT8.m_Pipe4.m_NextDev == tempX)
                        {
                            BT8.m_Pipe4.m_NextDev = IDU;
                        }
                        else if (BT8.m_Pipe5.m_NextDev == tempX)
                        {
                            BT8.m_Pipe5.m_NextDev = IDU;
                        }
                        else if (BT8.m_Pipe6.m_NextDev == tempX)
                        {
                            BT8.m_Pipe6.m_NextDev = IDU;
                        }
                        else if (BT8.m_Pipe7.m_NextDev == tempX)
                        {
                            BT8.m_Pipe7.m_NextDev = IDU;
                        }
                        else
                        {
                            BT8.m_Pipe8.m_NextDev = IDU;
                        }
                        #endregion
                        break;
                    }
                default:
                    break;
            }
            //找出新Dev的Root部分
            return PipingHelper.GetRoot(tempX);
        }

        /// <summary>
        /// XDev替换为XDev
        /// </summary>
        /// <param name="tempX"></param>
        /// <param name="NewXDev"></param>
        /// <returns></returns>
        BaseConnDev ReplaceXDev(XDev tempX, XDev NewXDev)
        {
            //设备替换分支，为替换后的Dev赋值UpstreamDev
            NewXDev.m_UpstreamDev = tempX.m_UpstreamDev;

            // Swaps one placeholder for another on a branch outlet. A placeholder on a main pipe
            // or any other parent is not swapped, though NewXDev's upstream is still set.
            switch (tempX.m_UpstreamDev.m_DevType)
            {
                case DevType.BranchY:
                    {
                        BranchY Y = tempX.m_UpstreamDev as BranchY;
                        //将新Dev替换原Dev的指向
                        if (Y.m_Pipe1.m_NextDev == tempX)
                        {
                            Y.m_Pipe1.m_NextDev = NewXDev;
                        }
                        if (Y.m_Pipe2.m_NextDev == tempX)
                        {
                            Y.m_Pipe2.m_NextDev = NewXDev;
                        }
                        break;
                    }
                case DevType.BranchT4:
                    {
                        BranchT4 T4 = tempX.m_UpstreamDev as BranchT4;
                        //将新Dev替换原Dev的指向
                        if (T4.m_Pipe1.m_NextDev == tempX)
                        {
                            T4.m_Pipe1.m_NextDev = NewXDev;
                        }
                        else if (T4.m_Pipe2.m_NextDev == tempX)
                        {
                            T4.m_Pipe2.m_NextDev = NewXDev;
                        }
                        else if (T4.m_Pipe3.m_NextDev == tempX)
                        {
                            T4.m_Pipe3.m_NextDev = NewXDev;
                        }
                        else
                        {
                            T4.m_Pipe4.m_NextDev = NewXDev;
                        }
                        break;
                    }
                case DevType.BranchT8:
                    {
                        BranchT8 T8 = tempX.m_UpstreamDev as BranchT8;
                        //将新Dev替换原Dev的指向
                        if (T8.m_Pipe1.m_NextDev == tempX)
                        {
                            T8.m_Pipe1.m_NextDev = NewXDev;
                        }
                        else if (T8.m_Pipe2.m_NextDev == tempX)
                        {
                            T8.m_Pipe2.m_NextDev = NewXDev;
                        }
                        else if (T8.m_Pipe3.m_NextDev == tempX)
                        {
                            T8.m_Pipe3.m_NextDev = NewXDev;
                        }
                        else if (T8.m_Pipe4.m_NextDev == tempX)
                        {
                            T8.m_Pipe4.m_NextDev = NewXDev;
                        }
                        else if (T8.m_Pipe5.m_NextDev == tempX)
                        {
                            T8.m_Pipe5.m_NextDev = NewXDev;
                        }
                        else if (T8.m_Pipe6.m_NextDev == tempX)
                        {
                            T8.m_Pipe6.m_NextDev = NewXDev;
                        }
                        else if (T8.m_Pipe7.m_NextDev == tempX)
                        {
                            T8.m_Pipe7.m_NextDev = NewXDev;
                        }
                        else
                        {
                            T8.m_Pipe8.m_NextDev = NewXDev;
                        }
                        break;
                    }
                default:
                    break;
            }
            //找出新Dev的Root部分
            return PipingHelper.GetRoot(tempX);
        }

        /// <summary>
        /// XDev替换为组合套件
        /// </summary>
        /// <param name="tempX"></param>
        /// <param name="CombineKIT"></param>
        /// <returns></returns>
        BaseConnDev ReplaceXDev(XDev tempX, P_CombineKIT CombineKIT)
        {
            // InitCombinedKIT supplies the kit's fitting, building and registering it if the kit
            // has none. The fitting then takes the placeholder's outlet on a BranchY or a main
            // pipe.
            BranchYCombinedKIT combine = InitCombinedKIT(CombineKIT);
            //设备替换分支，为替换后的Dev赋值UpstreamDev
            combine.m_UpstreamDev = tempX.m_UpstreamDev;

            switch (tempX.m_UpstreamDev.m_DevType)
            {
                case DevType.BranchY:
                    {
                        BranchY Y = tempX.m_UpstreamDev as BranchY;
                        //将新Dev替换原Dev的指向
                        if (Y.m_Pipe1.m_NextDev == tempX)
                        {
                            Y.m_Pipe1.m_NextDev = combine;
                        }
                        if (Y.m_Pipe2.m_NextDev == tempX)
                        {
                            Y.m_Pipe2.m_NextDev = combine;
                        }
                        break;
                    }
                case DevType.MainPipe:
                    {
                        P_MainPipe pMP = tempX.m_UpstreamDev as P_MainPipe;
                        pMP.m_Pipe.m_NextDev = combine;
                        break;
                    }
            }

            // The root is looked up from the fitting's parent; the public dispatcher then checks
            // whether it is a P_MainPipe to choose where layout starts.
            return PipingHelper.GetRoot(combine.m_UpstreamDev);
        }

        /// <summary>
        /// XDev替换为Branch
        /// </summary>
        /// <param name="tempX"></param>
        /// <param name="branch"></param>
        /// <returns></returns>
        BaseConnDev ReplaceXDev(XDev tempX, BaseBranch branch)
        {
            // Only a BranchY outlet takes the branch; BranchT4, BranchT8 and other parents match
            // no rewiring case, in line with IsXDevCanBeReplace refusing branches under T
            // branches.
            branch.m_UpstreamDev = tempX.m_UpstreamDev;

            switch (tempX.m_UpstreamDev.m_DevType)
            {
                case DevType.BranchY:
                    {
                        BranchY Y = tempX.m_UpstreamDev as BranchY;
                        //将新Dev替换原Dev的指向
                        if (Y.m_Pipe1.m_NextDev == tempX)
                        {
                            Y.m_Pipe1.m_NextDev = branch;
                        }
                        if (Y.m_Pipe2.m_NextDev == tempX)
                        {
                            Y.m_Pipe2.m_NextDev = branch;
                        }
                        break;
                    }
                case DevType.BranchT4:
                case DevType.BranchT8:
                default:
                    break;
            }

            //找出新Dev的Root部分
            return PipingHelper.GetRoot(tempX);
        }
        #endregion

        #region 得到IndoorFirstBranch
        /// <summary>
        /// 得到IndoorFirstBranch
        /// </summary>
        /// <returns></returns>
        public BaseBranch GetIndoorFirstBranch()
        {
            //与设备直接相连的分歧
            BaseBranch branch = m_obBranch.FirstOrDefault(item =>
                   item.m_UpstreamDev is P_MainPipe
                   || item.m_UpstreamDev is P_Translator
                   || (item.m_UpstreamDev != null && item.m_UpstreamDev.m_DevType == DevType.BranchA)
                );
            // Returns the first fitting in m_obBranch whose upstream is a main pipe, a translator
            // or a BranchA, or null. A ladder from InitConnection is not found until its top
            // branch is attached.
            return branch;
        }

        /// <summary>
        /// 得到IndorFirstBranch（重载）
        /// </summary>
        /// <param name="_hW_GeneratorOutdoorPipingSys"></param>
        /// <returns></returns>
        public BaseBranch GetIndoorFirstBranch(HW_GeneratorOutdoorPipingSys _hW_GeneratorOutdoorPipingSys)
        {
            BaseBranch firstBranch = m_obBranch.FirstOrDefault(item =>
                       item.m_UpstreamDev is P_MainPipe
                       || item.m_UpstreamDev is P_Translator
                       || (item.m_UpstreamDev != null && item.m_UpstreamDev.m_DevType == DevType.BranchA)
                    );

            // Falls back to the first device on the generator system's main pipe, used only if it
            // is a BranchY and null otherwise; that branch need not be registered in m_obBranch.
            if (firstBranch == null)
            {
                //与设备直接相连的分歧
                firstBranch = _hW_GeneratorOutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev as BranchY;
            }
            return firstBranch;
        }

        public BaseBranch GetIndoorFirstBranch(HW_TranslatorOutdoorPipingSys _hW_TranslatorOutdoorPipingSys)
        {
            BaseBranch firstBranch = m_obBranch.FirstOrDefault(item =>
                       item.m_UpstreamDev is P_MainPipe
                       || item.m_UpstreamDev is P_Translator
                       || (item.m_UpstreamDev != null && item.m_UpstreamDev.m_DevType == DevType.BranchA)
                    );
            // Same fallback through the translator system's main pipe.
            if (firstBranch == null)
            {
                //与设备直接相连的分歧
                firstBranch = _hW_TranslatorOutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev as BranchY;
            }
            return firstBranch;
        }
        #endregion

        #region 组合套件初始化

        /// <summary>
        /// 组合套件初始化
        /// </summary>
        /// <param name="CombinedKIT"></param>
        /// <returns></returns>
        public BranchYCombinedKIT InitCombinedKIT(P_CombineKIT CombinedKIT)
        {
            // A kit that already has an upstream returns it as its BranchYCombinedKIT, or null if
            // the upstream is something else; nothing new is built or registered then.
            if (CombinedKIT.m_UpstreamDev == null)
            {
                // Two-unit kit: the fitting's outlets lead directly to m_KIT_1 and m_KIT_2. The
                // fitting's own upstream and position are left for the caller.
                if (CombinedKIT.m_KIT_3 == null)
                {
                    BranchYCombinedKIT BY = new BranchYCombinedKIT();
                    CombinedKIT.m_UpstreamDev = BY;
                    BY.m_CombinedKIT = CombinedKIT;
                    BY.m_Pipe1.m_NextDev = CombinedKIT.m_KIT_1;
                    CombinedKIT.m_KIT_1.m_UpstreamDev = BY;
                    BY.m_Pipe2.m_NextDev = CombinedKIT.m_KIT_2;
                    CombinedKIT.m_KIT_2.m_UpstreamDev = BY;

                    m_obBranch.Add(BY);
                    return BY;
                }
                else
                {
                    // Three-unit kit: m_KIT_1 hangs on Pipe1, and Pipe2 leads to the fitting's
                    // nested m_branch, whose outlets carry m_KIT_2 and m_KIT_3. Both fittings are
                    // registered in m_obBranch.
                    BranchYCombinedKIT BY = new BranchYCombinedKIT();
                    CombinedKIT.m_UpstreamDev = BY;
                    BY.m_CombinedKIT = CombinedKIT;

                    BY.m_Pipe1.m_NextDev = CombinedKIT.m_KIT_1;
                    CombinedKIT.m_KIT_1.m_UpstreamDev = BY;

                    BY.m_Pipe2.m_NextDev = BY.m_branch;
                    BY.m_branch.m_UpstreamDev = BY;

                    BY.m_branch.m_Pipe1.m_NextDev = CombinedKIT.m_KIT_2;
                    CombinedKIT.m_KIT_2.m_UpstreamDev = BY.m_branch;

                    BY.m_branch.m_Pipe2.m_NextDev = CombinedKIT.m_KIT_3;
                    CombinedKIT.m_KIT_3.m_UpstreamDev = BY.m_branch;

                    m_obBranch.Add(BY);
                    m_obBranch.Add(BY.m_branch);

                    return BY;
                }
            }
            else
            {
                return CombinedKIT.m_UpstreamDev as BranchYCombinedKIT;
            }
        }
        #endregion

        #region 增加管路的功能，增加分支节点
        #region 计算 IDU 到 分支节点 的长度
        /// <summary>
        /// 得到第一个分支到所有室内机的路径
        /// </summary>
        /// <param name="dicIDUs">室内机及其路径上的设备和管路</param>
        public void GetFirstBranchToAllIDUTotalLength(Dictionary<P_IDU, List<object>> dicIDUs)
        {
            //得到驱动主机直接的第一个分歧
            BaseBranch firtBranch = GetIndoorFirstBranch();
            // With no first branch the dictionary stays empty, and the length queries that use it
            // then return 0.
            if (firtBranch != null)
            {
                GetFirstBranchToAllIDUTotalLength(firtBranch, new List<object>(), dicIDUs);
            }
        }

        /// <summary>
        /// 得到驱动主机到所有室内机的之间（不包含组合套件内部管路）的管路
        /// </summary>
        /// <param name="Dev">设备</param>
        /// <param name="ltDevs">当前路径上的设备和管路</param>
        /// <param name="dicIDUs">室内机及其路径上的设备和管路</param>
        void GetFirstBranchToAllIDUTotalLength(BaseConnDev Dev, List<object> ltDevs, Dictionary<P_IDU, List<object>> dicIDUs)
        {
            // Depth-first walk recording, for each reachable unit, the devices and pipes from the
            // first branch down to it. A branch adds itself, copies the list for each outlet after
            // the first and appends that outlet's pipe; the first outlet reuses the incoming list.
            // For Y1(Pipe1 A, Pipe2 Y2(Pipe1 B, Pipe2 C)): A gets Y1, Y1.Pipe1; B gets Y1,
            // Y1.Pipe2, Y2, Y2.Pipe1; C gets Y1, Y1.Pipe2, Y2, Y2.Pipe2.
            switch (Dev.m_DevType)
            {
                case DevType.IDU:
                case DevType.CombineKIT:
                case DevType.P_KIT:
                case DevType.AHUKIT:
                    {
                        P_IDU IDU = Dev as P_IDU;
                        // Dictionary.Add throws on a duplicate key, so a wrapper must be reachable
                        // by only one path.
                        dicIDUs.Add(IDU, ltDevs);
                        break;
                    }
                case DevType.BranchY:
                    {
                        BranchY pBranch = Dev as BranchY;
                        ltDevs.Add(Dev);
                        var ltDevs2 = new List<object>(ltDevs);
                        ltDevs.Add(pBranch.m_Pipe1);
                        ltDevs2.Add(pBranch.m_Pipe2);
                        GetFirstBranchToAllIDUTotalLength(pBranch.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(pBranch.m_Pipe2.m_NextDev, ltDevs2, dicIDUs);
                        break;
                    }
                case DevType.BranchYCombinedKIT:
                    {
                        BranchYCombinedKIT branchYCombinedKIT = Dev as BranchYCombinedKIT;
                        ltDevs.Add(Dev);
                        var ltDevs2 = new List<object>(ltDevs);
                        ltDevs.Add(branchYCombinedKIT.m_Pipe1);
                        ltDevs2.Add(branchYCombinedKIT.m_Pipe2);
                        GetFirstBranchToAllIDUTotalLength(branchYCombinedKIT.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        // The kit's second outlet is followed only when it leads to a nested
                        // BranchY, as in a three-unit kit; in a two-unit kit the unit on Pipe2
                        // gets no entry.
                        if (branchYCombinedKIT.m_Pipe2.m_NextDev.m_DevType == DevType.BranchY)
                        {
                            GetFirstBranchToAllIDUTotalLength(branchYCombinedKIT.m_Pipe2.m_NextDev, ltDevs2, dicIDUs);
                        }
                        break;
                    }
                // A BranchYCombined device passes the walk on through its single m_ToIDU pipe, and
                // a ModeCvert1 device through m_Pipe1.
                case DevType.BranchYCombined:
                    {
                        BranchCombined branch = Dev as BranchCombined;
                        ltDevs.Add(Dev);
                        ltDevs.Add(branch.m_ToIDU);
                        GetFirstBranchToAllIDUTotalLength(branch.m_ToIDU.m_NextDev, ltDevs, dicIDUs);
                        break;
                    }
                case DevType.ModeCvert1:
                    {
                        ModeCvert1 modeCvert = Dev as ModeCvert1;
                        ltDevs.Add(Dev);
                        ltDevs.Add(modeCvert.m_Pipe1);
                        GetFirstBranchToAllIDUTotalLength(modeCvert.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        break;
                    }
                case DevType.BranchT4:
                    {
                        BranchT4 branchT4 = Dev as BranchT4;
                        ltDevs.Add(Dev);
                        var ltDevs2 = new List<object>(ltDevs);
                        var ltDevs3 = new List<object>(ltDevs);
                        var ltDevs4 = new List<object>(ltDevs);

                        ltDevs.Add(branchT4.m_Pipe1);
                        ltDevs2.Add(branchT4.m_Pipe2);
                        ltDevs3.Add(branchT4.m_Pipe3);
                        ltDevs4.Add(branchT4.m_Pipe4);
                        GetFirstBranchToAllIDUTotalLength(branchT4.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(branchT4.m_Pipe2.m_NextDev, ltDevs2, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(branchT4.m_Pipe3.m_NextDev, ltDevs3, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(branchT4.m_Pipe4.m_NextDev, ltDevs4, dicIDUs);
                        break;
                    }
                case DevType.BranchT8:
                    {
                        BranchT8 branchT8 = Dev as BranchT8;
                        ltDevs.Add(Dev);
                        var ltDevs2 = new List<object>(ltDevs);
                        var ltDevs3 = new List<object>(ltDevs);
                        var ltDevs4 = new List<object>(ltDevs);
                        var ltDevs5 = new List<object>(ltDevs);
                        var ltDevs6 = new List<object>(ltDevs);
                        var ltDevs7 = new List<object>(ltDevs);
                        var ltDevs8 = new List<object>(ltDevs);

                        ltDevs.Add(branchT8.m_Pipe1);
                        ltDevs2.Add(branchT8.m_Pipe2);
                        ltDevs3.Add(branchT8.m_Pipe3);
                        ltDevs4.Add(branchT8.m_Pipe4);
                        ltDevs5.Add(branchT8.m_Pipe5);
                        ltDevs6.Add(branchT8.m_Pipe6);
                        ltDevs7.Add(branchT8.m_Pipe7);
                        ltDevs8.Add(branchT8.m_Pipe8);
                        GetFirstBranchToAllIDUTotalLength(branchT8.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(branchT8.m_Pipe2.m_NextDev, ltDevs2, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(branchT8.m_Pipe3.m_NextDev, ltDevs3, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(branchT8.m_Pipe4.m_NextDev, ltDevs4, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(branchT8.m_Pipe5.m_NextDev, ltDevs5, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(branchT8.m_Pipe6.m_NextDev, ltDevs6, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(branchT8.m_Pipe7.m_NextDev, ltDevs7, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(branchT8.m_Pipe8.m_NextDev, ltDevs8, dicIDUs);
                        break;
                    }
                // These types end the walk without an entry, as does any type not listed, such as
                // an XDev on an open outlet.
                case DevType.ODU:
                case DevType.BranchA:
                case DevType.HRGenerator:
                case DevType.P_HRGenerator:
                    break;
            }
        }


        /// <summary>
        /// 得到第一个分支到最远/近的室内机之间的长度
        /// </summary>
        /// <param name="Flag">选最远/最近标志，1=最远，其他=最近</param>
        /// <returns></returns>
        public double GetFarthestOrNearestIDULength(Dictionary<P_IDU, List<object>> dicIDUs, ref List<BasePipe> ltPipes, int LengthFlag, int Flag)
        {
            // Picks the longest path among dicIDUs when Flag is 1 and the shortest for any other
            // Flag, measured by CalcTotalLength in mode LengthFlag. The chosen path's pipes are
            // appended to ltPipes without clearing it. An empty dictionary returns 0 and adds
            // nothing. Comparisons are strict, so among equal lengths the first in the
            // dictionary's enumeration order wins.
            double fnLength = 0;
            if (dicIDUs.Count > 0)
            {
                List<BasePipe> FarestPipes = new List<BasePipe>();
                if (Flag == 1)
                {
                    fnLength = double.MinValue;
                    foreach (P_IDU IDU in dicIDUs.Keys)
                    {
                        List<object> ltDevs = dicIDUs[IDU];
                        //得到单条管路的长度
                        List<BasePipe> ltTempPipes = new List<BasePipe>();
                        double fn = CalcTotalLength(ltDevs, ltTempPipes, LengthFlag);
                        if (fn > fnLength)
                        {
                            fnLength = fn;
                            FarestPipes = ltTempPipes;
                        }
                    }
                }
                else
                {
                    fnLength = double.MaxValue;
                    foreach (P_IDU IDU in dicIDUs.Keys)
                    {
                        List<object> ltDevs = dicIDUs[IDU];
                        List<BasePipe> ltTempPipes = new List<BasePipe>();
                        //得到单条管路的长度
                        double fn = CalcTotalLength(ltDevs, ltTempPipes, LengthFlag);
                        if (fn < fnLength)
                        {
                            fnLength = fn;
                            FarestPipes = ltTempPipes;
                        }
                    }
                }
                ltPipes.AddRange(FarestPipes);
            }
            return fnLength;
        }

        private double CalcTotalLength(List<object> ltDevs, List<BasePipe> ltPipes, int LengthFlag)
        {
            double l = 0;
            // LengthFlag 0 sums the pipes' m_douLength, and 1 gives the equivalent length; any
            // other value returns 0 and collects no pipes.
            if (LengthFlag == 0)//计算长度
            {
                foreach (var dev in ltDevs)
                {
                    if (dev is BasePipe)
                    {
                        BasePipe pipe = dev as BasePipe;
                        l += pipe.m_douLength.CalcValue;
                        ltPipes.Add(pipe);
                    }
                }
            }
            else if (LengthFlag == 1)//计算当量长度
            {
                // Equivalent length adds 0.5 per elbow on each pipe, 0.5 per BranchY, BranchA or
                // BranchYCombinedKIT, and for a T branch the number of its outlets leading to an
                // IDU. Take a path of Y1, a pipe of 10 with 2 elbows, a BranchT4 with 3 IDU
                // outlets and a pipe of 5 with none: it gives 0.5 + 11 + 3 + 5 = 19.5.
                foreach (var dev in ltDevs)
                {
                    if (dev is BasePipe)
                    {
                        BasePipe pipe = dev as BasePipe;
                        l += pipe.m_douLength.CalcValue;
                        l += pipe.m_iElbows * 0.5;
                        ltPipes.Add(pipe);
                    }
                    else if (dev is BaseConnDev)//分歧接头的当量长度
                    {
                        BaseConnDev mBaseDev = dev as BaseConnDev;
                        switch (mBaseDev.m_DevType)
                        {
                            case DevType.BranchY:
                                {
                                    l += 0.5;
                                    break;
                                }
                            case DevType.BranchA:
                                {
                                    l += 0.5;
                                    break;
                                }
                            case DevType.BranchYCombinedKIT:
                                {
                                    l += 0.5;
                                    break;
                                }
                            case DevType.BranchT4:
                                {
                                    BranchT4 T4 = mBaseDev as BranchT4;
                                    l += CalcBranchTEquivalLength(T4);
                                    break;
                                }
                            case DevType.BranchT8:
                                {
                                    BranchT8 T8 = mBaseDev as BranchT8;
                                    l += CalcBranchTEquivalLength(T8);
                                    break;
                                }
                        }
                    }
                }
            }
            return l;
        }

        private double CalcBranchTEquivalLength(BranchT4 branchT)
        {
            // Counts outlets whose next device is of type IDU, at 1.0 each. AHUKIT, kit and XDev
            // outlets add nothing, so a T4 with two IDUs, an AHUKIT and an open outlet gives 2.0.
            int branches = 0;
            if (branchT.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
            {
                ++branches;
            }
            if (branchT.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
            {
                ++branches;
            }
            if (branchT.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
            {
                ++branches;
            }
            if (branchT.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
            {
                ++branches;
            }
            return branches * 1.0;
        }

        private double CalcBranchTEquivalLength(BranchT8 branchT)
        {
            int branches = 0;
            if (branchT.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
            {
                ++branches;
            }
            if (branchT.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
            {
                ++branches;
            }
            if (branchT.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
            {
                ++branches;
            }
            if (branchT.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
            {
                ++branches;
            }
            if (branchT.m_Pipe5.m_NextDev.m_DevType == DevType.IDU)
            {
                ++branches;
            }
            if (branchT.m_Pipe6.m_NextDev.m_DevType == DevType.IDU)
            {
                ++branches;
            }
            if (branchT.m_Pipe7.m_NextDev.m_DevType == DevType.IDU)
            {
                ++branches;
            }
            if (branchT.m_Pipe8.m_NextDev.m_DevType == DevType.IDU)
            {
                ++branches;
            }
            return branches * 1.0;
        }

        /// <summary>
        /// 计算管路长度，根据标志是否除以分支接管的数量
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="factor">1,将不进行处理; 2,根据分支数量将除以2; 4,根据分支数量将除以4 </param>
        /// <returns></returns>
        private double CalcTotalLength(BaseConnDev Dev, int factor)
        {
            // Total pipe length beneath a branch. A pipe ending at a unit counts once, a pipe
            // feeding a further branch counts factor times plus that branch's subtree, and the
            // branch's own feed pipe is not included. For Y1 with Pipe1 of 3 to a unit and Pipe2
            // of 4 to Y2, whose outlets are 2 and 5, factor 2 gives 3 + (2 + 5 + 4 × 2) = 18.
            double length = 0;
            switch (Dev.m_DevType)
            {
                // For a kit fitting, the two outlet pipes are added directly; for a three-unit kit
                // the nested branch is then added through the pipe overload.
                case DevType.BranchYCombinedKIT:
                    {
                        BranchYCombinedKIT branchYCombinedKIT = Dev as BranchYCombinedKIT;
                        length = branchYCombinedKIT.m_Pipe1.m_douLength.CalcValue + branchYCombinedKIT.m_Pipe2.m_douLength.CalcValue;
                        if (branchYCombinedKIT.m_Pipe2.m_NextDev.m_DevType == DevType.BranchY)
                        {
                            length += CalcTotalLength(branchYCombinedKIT.m_Pipe2, factor);
                        }
                        break;
                    }
                case DevType.BranchY:
                    {
                        BranchY Y = Dev as BranchY;
                        double len1 = CalcTotalLength(Y.m_Pipe1, factor);
                        double len2 = CalcTotalLength(Y.m_Pipe2, factor);
                        length = len1 + len2;
                        break;
                    }
                case DevType.BranchT4:
                    {
                        BranchT4 T4 = Dev as BranchT4;
                        double len1 = CalcTotalLength(T4.m_Pipe1, factor);
                        double len2 = CalcTotalLength(T4.m_Pipe2, factor);
                        double len3 = CalcTotalLength(T4.m_Pipe3, factor);
                        double len4 = CalcTotalLength(T4.m_Pipe4, factor);

                        length = len1 + len2 + len3 + len4;
                        break;
                    }
                case DevType.BranchT8:
                    {
                        BranchT8 T8 = Dev as BranchT8;
                        double len1 = CalcTotalLength(T8.m_Pipe1, factor);
                        double len2 = CalcTotalLength(T8.m_Pipe2, factor);
                        double len3 = CalcTotalLength(T8.m_Pipe3, factor);
                        double len4 = CalcTotalLength(T8.m_Pipe4, factor);
                        double len5 = CalcTotalLength(T8.m_Pipe5, factor);
                        double len6 = CalcTotalLength(T8.m_Pipe6, factor);
                        double len7 = CalcTotalLength(T8.m_Pipe7, factor);
                        double len8 = CalcTotalLength(T8.m_Pipe8, factor);

                        length = len1 + len2 + len3 + len4 + len5 + len6 + len7 + len8;
                        break;
                    }
                // BranchA and types not listed contribute 0.
                case DevType.BranchA:
                    break;
            }


            return length;
        }

        /// <summary>
        /// 计算管路的总长度，包含到下一个设备的当前管路
        /// </summary>
        /// <param name="Pipe"></param>
        /// <param name="factor"></param>
        /// <returns></returns>
        private double CalcTotalLength(CuPipe Pipe, int factor)
        {
            // Length of a pipe plus everything below it, chosen by the device it feeds. A pipe
            // into a unit counts once; a pipe into a BranchY, BranchT4 or BranchT8 counts factor
            // times, plus the subtree. For a BranchYCombinedKIT only its two outlet pipes are
            // counted, not the pipe leading to it, and an XDev or any unlisted type gives 0.
            double length = 0;
            switch (Pipe.m_NextDev.m_DevType)
            {
                case DevType.IDU:
                case DevType.CombineKIT:
                case DevType.P_KIT:
                case DevType.AHUKIT:
                    {
                        length = Pipe.m_douLength.CalcValue;
                        break;
                    }
                case DevType.BranchYCombinedKIT:
                    {
                        BranchYCombinedKIT branchYCombinedKIT = Pipe.m_NextDev as BranchYCombinedKIT;
                        length = branchYCombinedKIT.m_Pipe1.m_douLength.CalcValue + branchYCombinedKIT.m_Pipe2.m_douLength.CalcValue;
                        break;
                    }
                case DevType.BranchY:
                    {
                        BranchY Y = Pipe.m_NextDev as BranchY;
                        double len1 = CalcTotalLength(Y.m_Pipe1, factor);
                        double len2 = CalcTotalLength(Y.m_Pipe2, factor);
                        // With factor 2, a pipe of 4 into a BranchY contributes 8 on top of the
                        // two outlet subtrees.
                        length = len1 + len2 + Pipe.m_douLength.CalcValue * factor;
                        break;
                    }
                case DevType.BranchT4:
                    {
                        BranchT4 T4 = Pipe.m_NextDev as BranchT4;
                        double len1 = CalcTotalLength(T4.m_Pipe1, factor);
                        double len2 = CalcTotalLength(T4.m_Pipe2, factor);
                        double len3 = CalcTotalLength(T4.m_Pipe3, factor);
                        double len4 = CalcTotalLength(T4.m_Pipe4, factor);

                        length = len1 + len2 + len3 + len4 + Pipe.m_douLength.CalcValue * factor;
                        break;
                    }
                case DevType.BranchT8:
                    {
                        BranchT8 T8 = Pipe.m_NextDev as BranchT8;
                        double len1 = CalcTotalLength(T8.m_Pipe1, factor);
                        double len2 = CalcTotalLength(T8.m_Pipe2, factor);
                        double len3 = CalcTotalLength(T8.m_Pipe3, factor);
                        double len4 = CalcTotalLength(T8.m_Pipe4, factor);
                        double len5 = CalcTotalLength(T8.m_Pipe5, factor);
                        double len6 = CalcTotalLength(T8.m_Pipe6, factor);
                        double len7 = CalcTotalLength(T8.m_Pipe7, factor);
                        double len8 = CalcTotalLength(T8.m_Pipe8, factor);

                        length = len1 + len2 + len3 + len4 + len5 + len6 + len7 + len8 + Pipe.m_douLength.CalcValue * factor;
                        break;
                    }
                case DevType.ODU:
                case DevType.BranchA:
                case DevType.HRGenerator:
                case DevType.P_HRGenerator:
                    break;
            }
            return length;
        }
        #endregion

        #region 从第一个BranchY到室内机的长度

        /// <summary>
        /// 计算管路长度，根据标志是否除以分支接管的数量
        /// </summary>
        /// <param name="factor">1,将不进行处理; 2,根据分支数量将除以2; 4,根据分支数量将除以4 </param>
        /// <returns></returns>
        public double CalcTotalLengthFromFirstBranch(int factor)
        {
            // Returns 0 when no first branch is found.
            double length = 0;
            BaseBranch firstBranch = GetIndoorFirstBranch();

            if (firstBranch != null)
            {
                length = CalcTotalLength(firstBranch, factor);
            }

            return length;
        }


        /// <summary>
        /// 从第一个Branch开始得到FirstBranchToFarestIDULength
        /// </summary>
        /// <param name="Flag"></param>
        /// <returns></returns>
        public double FirstBranchToFarestIDULength(int Flag)
        {
            // Flag is passed as the length mode, 0 for pipe length and 1 for equivalent length,
            // while the selection is fixed to the farthest unit.
            double fnLength = 0;
            List<BasePipe> pipes = new List<BasePipe>();
            Dictionary<P_IDU, List<object>> dicIDUs = new Dictionary<P_IDU, List<object>>();

            //得到IDU到BranchT的所有管路长度
            this.GetFirstBranchToAllIDUTotalLength(dicIDUs);

            fnLength = this.GetFarthestOrNearestIDULength(dicIDUs, ref pipes, Flag, 1);

            return fnLength;
        }


        /// <summary>
        /// 从第一个Branch开始得到FirstBranchToFarestIDULength
        /// </summary>
        /// <param name="Flag"></param>
        /// <param name="PathPipes">所计算最远室内机路径上的管路集合</param>
        /// <returns></returns>
        public double FirstBranchToFarestIDULength(int Flag, ref List<BasePipe> PathPipes)
        {
            // A null PathPipes is replaced with a new list, and the farthest path's pipes are
            // appended to it.
            double fnLength = 0;
            if (PathPipes == null)
                PathPipes = new List<BasePipe>();

            BaseBranch firstBranch = GetIndoorFirstBranch();
            Dictionary<P_IDU, List<object>> dicIDUs = new Dictionary<P_IDU, List<object>>();

            //得到IDU到BranchT的所有管路长度
            this.GetFirstBranchToAllIDUTotalLength(dicIDUs);
            fnLength = this.GetFarthestOrNearestIDULength(dicIDUs, ref PathPipes, Flag, 1);
            return fnLength;
        }

        #endregion

        #region IDU最大高差
        /// <summary>
        /// Calc IDU to ODU max height
        /// </summary>
        /// <param name="IDUs"></param>
        /// <returns></returns>
        public double MaxFall_IDU_ODU_Above(List<BaseConnDev> IDUs = null)
        {
            // Highest m_douFailToODU above 0 among the wrappers. The maximum starts at 0, so if no
            // value is above 0 the result is 0 and IDUs is untouched. Otherwise IDUs ends holding
            // the single unit found, with the first one winning ties. Values 3, -2, 5 give 5 with
            // the third unit.
            if (IDUs == null)
            {
                IDUs = new List<BaseConnDev>();
            }

            Double IDUToODUMaxFail = 0;
            Double fnfail = 0;
            for (int i = 0; i < this.m_obIDU.Count; i++)
            {
                fnfail = this.m_obIDU[i].m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue;
                if (fnfail > IDUToODUMaxFail)
                {
                    IDUToODUMaxFail = fnfail;
                    IDUs.Clear();
                    IDUs.Add(this.m_obIDU[i]);
                }
            }
            return IDUToODUMaxFail;
        }

        /// <summary>
        /// Calc IDU to ODU max height
        /// </summary>
        /// <param name="IDUs"></param>
        /// <returns></returns>
        public double MaxFall_IDU_ODU_Below(List<BaseConnDev> IDUs = null)
        {
            // Mirror of the method above for values below 0: values 3, -2, -7 give -7 with the
            // third unit, and a system with no value below 0 gives 0.
            if (IDUs == null)
            {
                IDUs = new List<BaseConnDev>();
            }

            Double IDUToODUMaxFail = 0;
            Double fnfail = 0;
            for (int i = 0; i < this.m_obIDU.Count; i++)
            {
                fnfail = this.m_obIDU[i].m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue;
                if (fnfail < IDUToODUMaxFail)
                {
                    IDUToODUMaxFail = fnfail;

                    IDUs.Clear();
                    IDUs.Add(this.m_obIDU[i]);
                }
            }
            return IDUToODUMaxFail;
        }

        public double MaxFall_IDUs(List<BaseConnDev> IDUs = null)
        {
            if (IDUs == null)
            {
                IDUs = new List<BaseConnDev>();
            }

            // Largest absolute difference of m_douFailToODU over all pairs of wrappers, with the
            // pair recorded in IDUs. Values 5, -2, 1 give pair differences 7, 3 and 3, so the
            // result is 7 with the first two units. Fewer than two wrappers give 0, and the work
            // grows with the square of the wrapper count.
            double IDUToODUMaxFall = 0;
            for (int i = 0; i < this.m_obIDU.Count; i++)
            {
                for (int j = i + 1; j < this.m_obIDU.Count; j++)
                {

                    P_IDU IDU1 = this.m_obIDU[i];
                    P_IDU IDU2 = this.m_obIDU[j];

                    double fn = Math.Abs(IDU1.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue - IDU2.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue);

                    if (IDUToODUMaxFall < fn)
                    {
                        IDUToODUMaxFall = fn;
                        //记录下这两个室内机
                        IDUs.Clear();
                        IDUs.Add(IDU1);
                        IDUs.Add(IDU2);
                    }
                }
            }

            return IDUToODUMaxFall;
        }
        #endregion

        #region 得到所有管路

        /// <summary>
        /// 获取空调系统中所有连接室内机的管路
        /// </summary>
        /// <returns></returns>
        public List<CuPipe> GetConnIDUPipe()
        {
            // Collects pipes from branch outlets to units, reading only fittings in m_obBranch.
            // Both outlets of a kit fitting are taken; for BranchY, BranchT4 and BranchT8 only
            // outlets whose next device has type IDU, so AHUKIT and kit outlets are left out.
            List<CuPipe> Pipes = new List<CuPipe>();

            foreach (BaseBranch temp in m_obBranch)
            {
                switch (temp.m_DevType)
                {
                    case DevType.BranchYCombinedKIT:
                        {
                            BranchYCombinedKIT Y = temp as BranchYCombinedKIT;
                            //BranchYCombinedKIT里的主干接头不需要核查，默认布管后为绝对正确的
                            Pipes.Add(Y.m_Pipe1);
                            Pipes.Add(Y.m_Pipe2);
                            break;
                        }
                    case DevType.BranchY:
                        {
                            BranchY Y = temp as BranchY;
                            if (Y.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(Y.m_Pipe1);
                            }
                            if (Y.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(Y.m_Pipe2);
                            }
                            break;
                        }
                    case DevType.BranchT4:
                        {
                            BranchT4 T4 = temp as BranchT4;
                            if (T4.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(T4.m_Pipe1);
                            }
                            if (T4.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(T4.m_Pipe2);
                            }
                            if (T4.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(T4.m_Pipe3);
                            }
                            if (T4.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(T4.m_Pipe4);
                            }
                            break;
                        }
                    case DevType.BranchT8:
                        {
                            BranchT8 T8 = temp as BranchT8;
                            if (T8.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(T8.m_Pipe1);
                            }
                            if (T8.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(T8.m_Pipe2);
                            }
                            if (T8.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(T8.m_Pipe3);
                            }
                            if (T8.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(T8.m_Pipe4);
                            }
                            if (T8.m_Pipe5.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(T8.m_Pipe5);
                            }
                            if (T8.m_Pipe6.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(T8.m_Pipe6);
                            }
                            if (T8.m_Pipe7.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(T8.m_Pipe7);
                            }
                            if (T8.m_Pipe8.m_NextDev.m_DevType == DevType.IDU)
                            {
                                Pipes.Add(T8.m_Pipe8);
                            }
                            break;
                        }
                    case DevType.BranchA:
                        break;
                }
            }
            return Pipes;
        }


        /// <summary>
        /// 获取系统中所有的管路
        /// </summary>
        /// <returns></returns>
        public List<CuPipe> GetAllPipes()
        {
            // Gathers the pipes owned by fittings in m_obBranch, by BlockValve1 valves in
            // m_obBlockValve, and by AHUKIT wrappers in m_obIDU. Pipes are not de-duplicated, and
            // no main pipe is added here.
            List<CuPipe> Pipes = new List<CuPipe>();
            foreach (BaseBranch temp in m_obBranch)
            {
                switch (temp.m_DevType)
                {
                    case DevType.BranchYCombinedKIT:
                        {
                            BranchYCombinedKIT BY = temp as BranchYCombinedKIT;
                            Pipes.Add(BY.m_Pipe1);
                            Pipes.Add(BY.m_Pipe2);
                            Pipes.Add(BY.m_Pipe1Symmetry);
                            Pipes.Add(BY.m_Pipe2Symmetry);
                            Pipes.Add(BY.m_PipeLiquidToAHU);
                            Pipes.Add(BY.m_PipeGaseLowToAHU);

                            break;
                        }
                    case DevType.BranchY:
                        {
                            BranchY Y = temp as BranchY;
                            Pipes.Add(Y.m_Pipe1);
                            Pipes.Add(Y.m_Pipe2);
                            // A BranchY whose upstream is a kit fitting, that is, the nested
                            // branch of a three-unit kit, also contributes its symmetry pipes.
                            if (Y.m_UpstreamDev is BranchYCombinedKIT)
                            {
                                Pipes.Add(Y.m_Pipe1Symmetry);
                                Pipes.Add(Y.m_Pipe2Symmetry);
                            }
                            break;
                        }
                    case DevType.BranchT4:
                        {
                            BranchT4 T4 = temp as BranchT4;
                            Pipes.Add(T4.m_Pipe1);
                            Pipes.Add(T4.m_Pipe2);
                            Pipes.Add(T4.m_Pipe3);
                            Pipes.Add(T4.m_Pipe4);
                            break;
                        }
                    case DevType.BranchT8:
                        {
                            BranchT8 T8 = temp as BranchT8;
                            Pipes.Add(T8.m_Pipe1);
                            Pipes.Add(T8.m_Pipe2);
                            Pipes.Add(T8.m_Pipe3);
                            Pipes.Add(T8.m_Pipe4);
                            Pipes.Add(T8.m_Pipe5);
                            Pipes.Add(T8.m_Pipe6);
                            Pipes.Add(T8.m_Pipe7);
                            Pipes.Add(T8.m_Pipe8);
                            break;
                        }
                    case DevType.BranchA:
                        break;
                }
            }

            // Among block valves, only BlockValve1 contributes a pipe.
            foreach (BaseBlockValve temp in m_obBlockValve)
            {
                switch (temp.m_DevType)
                {
                    case DevType.BlockValveStandard:
                        break;
                    case DevType.BlockValve1:
                        {
                            BlockValve1 B1 = temp as BlockValve1;
                            Pipes.Add(B1.m_Pipe1);
                            break;
                        }
                    case DevType.BlockValve2:
                        {
                            break;
                        }
                    case DevType.BlockValve4:
                        {
                            break;
                        }
                    case DevType.BlockValve8:
                        {
                            break;
                        }
                }
            }

            foreach (P_IDU item in m_obIDU)
            {
                switch (item.m_DevType)
                {
                    case DevType.AHUKIT:
                        {
                            P_AHUKIT ahuKIT = item as P_AHUKIT;
                            Pipes.Add(ahuKIT.m_PipeLiquidToAHU);
                            Pipes.Add(ahuKIT.m_PipeGaseLowToAHU);
                            break;
                        }
                    default:
                        {
                            break;
                        }

                }
            }

            return Pipes;
        }
        #endregion

        #region 判断设备连接节点节点到其他室内机设备节点路程
        /// <summary>
        /// 判断设备连接节点节点到其他室内机设备节点路程
        /// </summary>
        /// <param name="IDU"></param>
        /// <returns></returns>
        public double GetLengthFromIDUToOtherUnit(P_IDU IDU, bool IsNearestBranch, bool IsIncludeMainPipe, bool IsEquiveLength)
        {
            // Length from the unit upward through its parents; the flags choose whether to stop at
            // the first branch, whether to include the main pipe and whether to use equivalent
            // length.
            return GetLengthFromIDUToOtherUnit(IDU, IDU.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
        }

        /// <summary>
        /// 先根据Index判断为设备连接的管路，再从上游开始遍历其他设备节点，计算节点到其余设备路程
        /// IsNearestBranch为是否只计算到最近的Branch的路程
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="UpstreamDev"></param>
        /// <returns></returns>
        private double GetLengthFromIDUToOtherUnit(BaseConnDev Dev, BaseConnDev UpstreamDev, bool IsNearestBranch, bool IsIncludeMainPipe, bool IsEquiveLength)
        {
            // Walks upward from Dev. At each branch it adds the outlet pipe leading to Dev and,
            // with IsEquiveLength, 0.5 per elbow plus the fitting allowance: 0.5 for a Y or kit
            // fitting, or the IDU-outlet count for a T branch. It then recurses to the parent
            // unless IsNearestBranch. A unit on Y2.Pipe1 (4, 1 elbow), with Y2 on Y1.Pipe2 (6, no
            // elbows) and Y1 on the main pipe (10, 2 elbows), gives 4 + 0.5 + 0.5 + 6 + 0.5 + 10 +
            // 1 = 22.5 when equivalent length and the main pipe are included, or 5 when stopping
            // at the nearest branch.
            double len = 0;
            // An unattached device has length 0.
            if (UpstreamDev == null)
            {
                return 0;
            }
            switch (UpstreamDev.m_DevType)
            {
                #region BranchY
                case DevType.BranchY:
                case DevType.BranchA:
                    {
                        BranchY Y = UpstreamDev as BranchY;
                        if (Y.m_Pipe1.m_NextDev == Dev)
                        {
                            len += Y.m_Pipe1.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += Y.m_Pipe1.m_iElbows * 0.5;
                            }
                        }
                        if (Y.m_Pipe2.m_NextDev == Dev)
                        {
                            len += Y.m_Pipe2.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += Y.m_Pipe2.m_iElbows * 0.5;
                            }
                        }
                        if (IsEquiveLength)
                        {
                            len += 0.5;
                        }
                        if (!IsNearestBranch)
                        {
                            len += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                        }
                    }
                    break;
                #endregion
                case DevType.BranchYCombinedKIT:
                    {
                        BranchYCombinedKIT BYC = UpstreamDev as BranchYCombinedKIT;
                        if (BYC.m_Pipe1.m_NextDev == Dev)
                        {
                            len += BYC.m_Pipe1.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += BYC.m_Pipe1.m_iElbows * 0.5;
                            }
                        }
                        if (BYC.m_Pipe2.m_NextDev == Dev)
                        {
                            len += BYC.m_Pipe2.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += BYC.m_Pipe2.m_iElbows * 0.5;
                            }
                        }
                        if (IsEquiveLength)
                        {
                            len += 0.5;
                        }
                        if (!IsNearestBranch)
                        {
                            len += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                        }
                        break;
                    }
                #region BranchT4
                case DevType.BranchT4:
                    {
                        BranchT4 T4 = UpstreamDev as BranchT4;
                        if (T4.m_Pipe1.m_NextDev == Dev)
                        {
                            len += T4.m_Pipe1.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += T4.m_Pipe1.m_iElbows * 0.5;
                            }
                        }
                        if (T4.m_Pipe2.m_NextDev == Dev)
                        {
                            len += T4.m_Pipe2.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += T4.m_Pipe2.m_iElbows * 0.5;
                            }
                        }
                        if (T4.m_Pipe3.m_NextDev == Dev)
                        {
                            len += T4.m_Pipe3.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += T4.m_Pipe3.m_iElbows * 0.5;
                            }
                        }
                        if (T4.m_Pipe4.m_NextDev == Dev)
                        {
                            len += T4.m_Pipe4.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += T4.m_Pipe4.m_iElbows * 0.5;
                            }
                        }
                        if (IsEquiveLength)
                        {
                            len += CalcBranchTEquivalLength(T4);
                        }
                        if (!IsNearestBranch)
                        {
                            len += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                        }
                    }
                    break;
                #endregion
                #region BranchT8
                case DevType.BranchT8:
                    {
                        BranchT8 T8 = UpstreamDev as BranchT8;
                        if (T8.m_Pipe1.m_NextDev == Dev)
                        {
                            len += T8.m_Pipe1.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += T8.m_Pipe1.m_iElbows * 0.5;
                            }
                        }
                        if (T8.m_Pipe2.m_NextDev == Dev)
                        {
                            len += T8.m_Pipe2.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += T8.m_Pipe2.m_iElbows * 0.5;
                            }
                        }
                        if (T8.m_Pipe3.m_NextDev == Dev)
                        {
                            len += T8.m_Pipe3.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += T8.m_Pipe3.m_iElbows * 0.5;
                            }
                        }
                        if (T8.m_Pipe4.m_NextDev == Dev)
                        {
                            len += T8.m_Pipe4.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += T8.m_Pipe4.m_iElbows * 0.5;
                            }
                        }
                        if (T8.m_Pipe5.m_NextDev == Dev)
                        {
                            len += T8.m_Pipe5.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += T8.m_Pipe5.m_iElbows * 0.5;
                            }
                        }
                        if (T8.m_Pipe6.m_NextDev == Dev)
                        {
                            len += T8.m_Pipe6.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += T8.m_Pipe6.m_iElbows * 0.5;
                            }
                        }
                        if (T8.m_Pipe7.m_NextDev == Dev)
                        {
                            len += T8.m_Pipe7.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += T8.m_Pipe7.m_iElbows * 0.5;
                            }
                        }
                        if (T8.m_Pipe8.m_NextDev == Dev)
                        {
                            len += T8.m_Pipe8.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += T8.m_Pipe8.m_iElbows * 0.5;
                            }
                        }
                        if (IsEquiveLength)
                        {
                            len += CalcBranchTEquivalLength(T8);
                        }
                        if (!IsNearestBranch)
                        {
                            len += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                        }
                    }
                    break;
                #endregion
                // The main pipe ends the walk; its length counts only with IsIncludeMainPipe, and
                // no fitting allowance is added for it.
                case DevType.MainPipe:
                    {
                        if (IsIncludeMainPipe)
                        {
                            P_MainPipe pM = UpstreamDev as P_MainPipe;
                            len = pM.m_Pipe.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                len += pM.m_Pipe.m_iElbows * 0.5;
                            }
                        }
                    }
                    break;
                // A translator adds its m_ToIndoor pipe and a fixed 1 for equivalent length, and
                // continues above the translator unless IsNearestBranch.
                case DevType.Translator:
                    {
                        P_Translator translator = UpstreamDev as P_Translator;
                        len += translator.m_ToIndoor.m_douLength.CalcValue;
                        //如果计算当量长度需额外考虑分歧的当量长度
                        if (IsEquiveLength)
                        {
                            len += 1;
                        }
                        if (!IsNearestBranch)
                        {
                            len += GetLengthFromIDUToOtherUnit(translator, translator.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                        }
                        break;
                    }
                // Unit, ODU and unlisted parents add nothing.
                case DevType.IDU:
                case DevType.ODU:
                    break;
            }
            return len;
        }
        #endregion
        #endregion

        #region Canvas

        /// <summary>
        /// 组件放到画布上，建立连接
        /// </summary>
        /// <param name="pipe">组件的前置管路</param>
        /// <param name="device">画布设备</param>
        /// <returns>成功返回True,否则返回False</returns>
        public override bool CanvasConnect(BasePipe pipe, BaseConnDev device)
        {
            // Connects device to the outlet of pipe: a different occupant is first detached into a
            // placeholder, the placeholder is then replaced by the device, and positions are
            // recomputed. Returns false for a null device, and for an IDU that did not end up on
            // the pipe.
            if (device == null)
            {
                return false;
            }
            // When the pipe holds another device, that device is detached: through
            // ReplaceDevToXDev if it has a parent, so the parent's outlet gets the XDev, or
            // otherwise by overwriting the pipe's next device.
            if (!(pipe.m_NextDev is XDev))
            {
                if (pipe.m_NextDev != device)//如果设备不相同
                {
                    if (pipe.m_NextDev.m_UpstreamDev != null)
                    {
                        ReplaceDevToXDev(pipe.m_NextDev, new XDev());
                    }
                    else
                    {
                        pipe.m_NextDev = new XDev();
                    }
                }
            }

            XDev xDev = pipe.m_NextDev as XDev;
            if (xDev != null)
            {
                // A placeholder whose parent is not the device itself is replaced through the
                // public ReplaceXDev, which applies the T-branch capacity limit for units.
                // Otherwise the device is put on the pipe directly, and its upstream is not set
                // here.
                if (xDev.m_UpstreamDev != null && xDev.m_UpstreamDev.m_GuidSelf != device.m_GuidSelf)
                {
                    //替换的XDev的设备，将XDev替换为该设备
                    ReplaceXDev(xDev, device);
                }
                else
                {
                    //直接替换
                    pipe.m_NextDev = device;
                }
            }

            switch (device.m_DevType)
            {
                case DevType.IDU:
                    // When ReplaceXDev declined, for example for a unit above 16 on a T outlet,
                    // the pipe still holds the XDev and the connection is reported as failed.
                    if (pipe.m_NextDev != device)
                    {
                        return false;
                    }
                    break;
                case DevType.BranchY:
                case DevType.BranchT4:
                case DevType.BranchT8:
                    {
                        BaseBranch branch = device as BaseBranch;
                        if (branch != null)
                        {
                            // A branch is added to m_obBranch only once, so reconnecting a branch
                            // on the canvas does not list it twice.
                            if (!m_obBranch.Contains(branch))
                            {
                                m_obBranch.Add(branch);
                            }
                        }
                        break;
                    }
            }

            //设置设备上游管路的相对位置
            CanvasSetUpStreamDevPosition_Idr(device);

            return true;
        }


        /// <summary>
        /// 根据画布当前设备来设置画布设备的相对位置
        /// </summary>
        /// <param name="device"></param>
        public override void CanvasSetUpStreamDevPosition_Idr(BaseConnDev device)
        {
            //在当前界面需要重新设置PipingRoot的内容，因为后面Undo会用到PipingRoot,所以就在此更新完+
            BaseConnDev rootInCanvas = PipingHelper.GetRootInCanvas(device);
            // When the canvas root is a main pipe, layout starts at its m_IdrPoint for the main
            // pipe's first device; otherwise layout starts at the root's own stored position.
            P_MainPipe rootInCanvasMainPipe = rootInCanvas as P_MainPipe;
            if (rootInCanvasMainPipe != null)
            {
                PipingHelper.SetPosition_Idr(rootInCanvasMainPipe.m_Pipe.m_NextDev, rootInCanvasMainPipe.m_IdrPoint);
            }
            else
            {
                //注意，此处不需要跨设备遍历修改所有坐标，因为此处会将单没有连通的设备，然后依次进行Canvas. 操作，当该设备之前都已经连接，设备之后的通过函数体内的PipcivHelper.setPosition_Idr操作
                PipingHelper.SetPosition_Idr(rootInCanvas, rootInCanvas.m_ReferPoisiton);
            }
        }

        /// <summary>
        /// 从画布中删除
        /// </summary>
        /// <param name="pipe">前置管路</param>
        /// <param name="device">设备</param>
        public override void CanvasDisConnect(BasePipe pipe, BaseConnDev device)
        {
            // Disconnects device, taking pipe's next device when device is null. The device's
            // outlet gets a fresh XDev and the device loses its position. A branch not sitting on
            // a main pipe leaves m_obBranch, and positions are then recomputed from the XDev's
            // canvas root.
            XDev xDev = new XDev();
            if (device == null)
            {
                if (pipe != null)
                {
                    //暂时不考虑设备和管路都没有的情况
                    device = pipe.m_NextDev;
                }
            }
            //管路已经不可能为null,所以先判断管路下一设备是否为null
            if (pipe != null && device.m_UpstreamDev == null)
            {
                pipe.m_NextDev = xDev;
            }

            // ReplaceDevToXDev does nothing for an unattached device; for an attached one it moves
            // the parent's outlet to xDev and sets xDev's upstream to that parent.
            if (device != null)
            {
                //将替换device上的所有指向替换为XDev
                ReplaceDevToXDev(device, xDev);


                //分离时需要清空此设备自身的坐标
                device.m_ReferPoisiton = new Point
                {
                    X = double.NaN,
                    Y = double.NaN
                };

                switch (device.m_DevType)
                {
                    case DevType.BranchY:
                    case DevType.BranchT4:
                    case DevType.BranchT8://删除分歧接头
                        {
                            BaseBranch branch = device as BaseBranch;
                            if (branch != null)
                            {
                                // By this point the branch's upstream is null in every case, since
                                // ReplaceDevToXDev either found it null or cleared it. When pipe
                                // is given and xDev's parent is a main pipe, the branch was on the
                                // main pipe and stays registered.
                                if (branch.m_UpstreamDev == null)//画布里面有些前置设备是空的，删除之前先判断不为空，否则在下面重置管路数据的时候会出问题
                                {
                                    if (pipe != null && xDev.m_UpstreamDev is P_MainPipe)
                                    {
                                        //如果要删除的管路的前置是画布中主管的管路，此时是连到了主管上并没有形成分歧接头，当前设备是BranchY类型，不要进进行下面的操作
                                    }
                                    else
                                    {
                                        if (m_obBranch.Contains(branch))
                                        {
                                            m_obBranch.Remove(branch);
                                        }
                                    }
                                }

                            }

                            break;
                        }
                }
            }

            //设置设备上游管路的相对位置
            CanvasSetUpStreamDevPosition_Idr(xDev);

        }

        #endregion

        #region 复制
        /// <summary>
        /// 复制HP管路系统
        /// </summary>
        /// <param name="PrjSys">系统设备</param>
        /// <param name="ListOfGuid">GUID跟踪表</param>
        /// <returns></returns>
        public override BaseIndoorPipingSys Copy(ProjectSystem PrjSys, ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            // The copy is built over PrjSys's own indoor-unit collections with IsCopy true, so its
            // constructor subscribes to them; fittings and wrappers are then filled in from this
            // system's lists.
            HP_IndoorPipingSys mPipingSys = new HP_IndoorPipingSys(PrjSys.m_SysIDU, PrjSys.m_SysXRZ, true);
            foreach (BaseBranch b in this.m_obBranch)
            {
                // ListOfGuid maps original GUIDs to copies already made, so an object reached
                // again reuses its copy instead of being duplicated; fittings are processed before
                // wrappers.
                if (ListOfGuid.ContainsKey(b.m_GuidSelf))
                {
                    mPipingSys.m_obBranch.Add(ListOfGuid[b.m_GuidSelf] as BaseBranch);
                }
                else
                {
                    mPipingSys.m_obBranch.Add(b.Copy(ref ListOfGuid) as BaseBranch);
                }
            }

            foreach (P_IDU p in this.m_obIDU)
            {
                if (ListOfGuid.ContainsKey(p.m_GuidSelf))
                {
                    // Adding to the copy's m_obIDU raises its Add action, which subscribes each
                    // wrapper's conversion event in the new system.
                    mPipingSys.m_obIDU.Add(ListOfGuid[p.m_GuidSelf] as P_IDU);
                }
                else
                {
                    mPipingSys.m_obIDU.Add(p.Copy(ref ListOfGuid) as P_IDU);
                }
            }
            return mPipingSys;
        }
        #endregion
    }
}
