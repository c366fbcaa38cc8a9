/*
 * Keeps the indoor piping of a system as a tree of linked devices. Each pipe points down through
 * m_NextDev, each device points back up through m_UpstreamDev, and empty pipe ends hold XDev
 * placeholders. Three lists mirror the tree: unit wrappers in m_obIDU, Y and combined branches in
 * m_obBranch, and mode converters in m_obModeCvert. A handler on the system's unit list adds,
 * removes and swaps wrappers, while InitConnection and the Add, Replace and Del methods build or
 * relink the tree and then have its root recompute positions through SetPosition_Idr. A unit above
 * one converter port's limit is fed through a BranchCombined spread over two adjacent ports, and
 * the remaining methods walk the finished tree to collect pipes and to measure lengths, equivalent
 * lengths and m_douFailToODU differences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Windows;
using System.Collections.Specialized;
using VRFCommon;
using VRFCommon.Units;

using VRFModel.IndoorUnit;
using VRFModel.Enum;
using VRFModel.Common;

using VRFProject.IndoorUnit;
using VRFProject.Piping.Enum;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.Helper;

namespace VRFProject.Piping.PipingSys
{
    /// <summary>
    /// Serializable, so instance state such as the converter list is saved with the object, while
    /// the static helper at the bottom is not, and the unit-list handler is attached again once
    /// loading has finished.
    /// </summary>
    [Serializable]
    public class HR_IndoorPipingSys : BaseIndoorPipingSys
    {
        #region "成员变量"

        /// <summary>
        /// Every converter placed in the tree, in insertion order; InitBranch builds its chain of Y
        /// branches in this order, and Copy fills this backing field directly rather than going
        /// through the setter.
        /// </summary>
        private ObservableCollection<BaseModeCvert> _obModeCvert = new ObservableCollection<BaseModeCvert>();
        public ObservableCollection<BaseModeCvert> m_obModeCvert
        {
            get { return _obModeCvert; }
            set { UpdateProper(ref _obModeCvert, value, "m_obModeCvert"); }
        }

        #endregion
        /// <summary>
        /// Builds a layout bound to a system's unit list with no devices placed; the outdoor model
        /// and unit-system flag stored here are passed to every later ModeConverterSelect call, and
        /// IsCopy is only handed on to the base constructor.
        /// </summary>
        public HR_IndoorPipingSys(ObservableCollection<SystemIDU> SysIDU, string oduModel,  bool IsMetric, bool IsCopy)
            : base(SysIDU, null, IsCopy)
        {
            // m_SysIDU is read right after the base constructor returns, so the base must leave it
            // non-null; this constructor wraps none of the units already in the list, so only
            // changes made from now on reach SysIDU_CollectionChanged.
            m_SysIDU.CollectionChanged += new NotifyCollectionChangedEventHandler(SysIDU_CollectionChanged);
            ODUModel = oduModel;
            this.IsMetric = IsMetric;
        }

        /// <summary>
        /// Runs after deserialization has rebuilt the object graph and attaches the handler to the
        /// restored unit list, so that changes to m_SysIDU after loading keep m_obIDU in step.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializingMethod(StreamingContext Context)
        {
            m_SysIDU.CollectionChanged += new NotifyCollectionChangedEventHandler(SysIDU_CollectionChanged);
        }

        #region "属性"

        /// <summary>
        /// Outdoor model string passed with IsMetric to every ModeConverterSelect call;
        /// CheckODUModel reports when it is unset, NameODUModel replaces it, and Copy carries it
        /// over to the copy.
        /// </summary>
        private string ODUModel { get; set; }
        /// <summary>
        /// Unit-system flag passed with ODUModel to ModeConverterSelect; Copy hands this value to
        /// the new system's constructor.
        /// </summary>
        private bool IsMetric { get; set; }
        #endregion

        #region "公共方法"

        /// <summary>
        /// Mirrors m_SysIDU into m_obIDU: each added unit gets a new wrapper, each removed unit's
        /// wrapper is unhooked from the tree and dropped, and each replaced unit is swapped inside
        /// its existing wrapper so that the tree links stay valid. Move and Reset notifications
        /// match no case and change nothing.
        /// </summary>
        private void SysIDU_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (SystemIDU IndoorUnit in e.NewItems)
                    {
                        // Wrapper choice: an AHUKIT flagged m_bIsComponent becomes a P_CombineKIT,
                        // any other AHUKIT a P_AHUKIT, and every other unit a plain P_IDU. The new
                        // wrapper is only appended to m_obIDU; it is not linked into the tree
                        // until InitConnection or a ReplaceXDev call places it.
                        if (IndoorUnit.m_IDUInfo is AHUKIT)
                        {
                            AHUKIT ahu = IndoorUnit.m_IDUInfo as AHUKIT;
                            if (ahu.m_bIsComponent)
                            {
                                P_CombineKIT cb = new P_CombineKIT(IndoorUnit);
                                m_obIDU.Add(cb);
                            }
                            else
                            {
                                P_AHUKIT pAHU = new P_AHUKIT(IndoorUnit);
                                m_obIDU.Add(pAHU);
                            }
                        }
                        else
                        {
                            P_IDU pIDU = new P_IDU(IndoorUnit);
                            m_obIDU.Add(pIDU);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (SystemIDU IndoorUnit in e.OldItems)
                    {
                        // Wrappers are matched by the GUID of the unit they wrap, because the
                        // event carries the removed SystemIDU and not the wrapper; a removed unit
                        // that has no wrapper is ignored.
                        P_IDU delpIDU = m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IndoorUnit.m_GuidSelf);
                        if (delpIDU != null)
                        {
                            // DelIDU runs while the wrapper is still in m_obIDU, so for an
                            // unlinked wrapper its m_obIDU.Contains test is true and the relayout
                            // from m_obIDU[0] is skipped; removing from the list first would take
                            // the other path.
                            DelIDU(delpIDU);
                            m_obIDU.Remove(delpIDU);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // Old and new items are paired by index, so each old unit at position i is
                    // replaced by the new unit at the same position of NewItems.
                    for (int i = 0; i < e.OldItems.Count; i++)
                    {
                        SystemIDU OldIndoorUnit = e.OldItems[i] as SystemIDU;
                        P_IDU delpIDU = m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == OldIndoorUnit.m_GuidSelf);
                        if (delpIDU != null)
                        {
                            // Only the wrapped SystemIDU changes: the wrapper object, its position
                            // and every pipe that points at it stay as they are, and
                            // ReplaceModeCverIdu then reshapes the tree if the new capacity needs
                            // a different hook-up.
                            delpIDU.m_IDU = e.NewItems[i] as SystemIDU;
                            ReplaceModeCverIdu(delpIDU);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Adjusts the hook-up of a wrapper whose unit was just swapped. Under a BranchCombined, a
        /// unit now within the converter's per-branch limit takes the pair's first port alone and a
        /// placeholder takes the second. Directly under a ModeCvert1, a unit now above its total
        /// limit, above the two-port converter's per-branch limit and at most 28.14 gets a new
        /// ModeCvert2 with a combined branch in the old converter's place. A still-oversize unit
        /// under a combined branch, or a ModeCvert1 case failing the two-port rule, is left as is;
        /// any other direct case only re-lays out.
        /// </summary>
        public void ReplaceModeCverIdu(P_IDU oldsIdu)
        {
            try
            {
                if (oldsIdu.m_UpstreamDev != null && oldsIdu.m_UpstreamDev.m_DevType == DevType.BranchYCombined)
                //有combinedBranch
                {
                    // The combined branch is taken to hang from a converter, and oldmodeCvert
                    // supplies the per-branch limit that decides whether the merge is still
                    // needed.
                    BranchCombined oldCombBranch = oldsIdu.m_UpstreamDev as BranchCombined;
                    BaseModeCvert oldmodeCvert = oldCombBranch.m_UpstreamDev as BaseModeCvert;
                    // Example: with a per-branch limit of 10 and a new unit of 7, 7 <= 10 so the
                    // merge is undone; with a new unit of 16 the test fails and the combined
                    // branch and layout stay untouched.
                    if (oldsIdu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= oldmodeCvert.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue)
                    {
                        // The placeholder takes whichever port of the pair the unit does not get
                        // back, so both ports still hold a device after the combined branch goes
                        // away.
                        XDev tempX = new XDev();
                        // The link to the combined branch is cut first; each case below then
                        // points the wrapper at the converter itself.
                        oldsIdu.m_UpstreamDev = null;
                        switch (oldCombBranch.m_UpstreamDev.m_DevType)
                        {
                            case DevType.ModeCvert2:
                                // A ModeCvert2 has a single pair, so no port test is needed: port
                                // 1 gets the unit and port 2 the placeholder.
                                ModeCvert2 oldCvert2 = oldCombBranch.m_UpstreamDev as ModeCvert2;
                                oldCvert2.m_Pipe1.m_NextDev = oldsIdu;
                                oldCvert2.m_Pipe2.m_NextDev = tempX;
                                oldsIdu.m_UpstreamDev = oldCvert2;
                                tempX.m_UpstreamDev = oldCvert2;
                                break;
                            case DevType.ModeCvert4:
                                ModeCvert4 oldCvert4 = oldCombBranch.m_UpstreamDev as ModeCvert4;
                                // The combined branch sits on both ports of one pair, so comparing
                                // each pair's first port by GUID finds it and only that pair is
                                // rewritten. The first port of every pair must hold a device here,
                                // since m_GuidSelf is read on it without a null test.
                                if (oldCvert4.m_Pipe1.m_NextDev.m_GuidSelf == oldCombBranch.m_GuidSelf)//那么只能是1或2了
                                {
                                    oldCvert4.m_Pipe1.m_NextDev = oldsIdu;
                                    oldCvert4.m_Pipe2.m_NextDev = tempX;
                                }
                                if (oldCvert4.m_Pipe3.m_NextDev.m_GuidSelf == oldCombBranch.m_GuidSelf)//那么只能是3或4了
                                {
                                    oldCvert4.m_Pipe3.m_NextDev = oldsIdu;
                                    oldCvert4.m_Pipe4.m_NextDev = tempX;
                                }
                                oldsIdu.m_UpstreamDev = oldCvert4;
                                tempX.m_UpstreamDev = oldCvert4;
                                break;
                            case DevType.ModeCvert8:
                                // Same pair search over four pairs, (1,2), (3,4), (5,6) and (7,8),
                                // each tested through its first port.
                                ModeCvert8 oldCvert8 = oldCombBranch.m_UpstreamDev as ModeCvert8;
                                if (oldCvert8.m_Pipe1.m_NextDev.m_GuidSelf == oldCombBranch.m_GuidSelf)//那么只能是1或2了
                                {
                                    oldCvert8.m_Pipe1.m_NextDev = oldsIdu;
                                    oldCvert8.m_Pipe2.m_NextDev = tempX;
                                }
                                if (oldCvert8.m_Pipe3.m_NextDev.m_GuidSelf == oldCombBranch.m_GuidSelf)//那么只能是3或4了
                                {
                                    oldCvert8.m_Pipe3.m_NextDev = oldsIdu;
                                    oldCvert8.m_Pipe4.m_NextDev = tempX;
                                }
                                if (oldCvert8.m_Pipe5.m_NextDev.m_GuidSelf == oldCombBranch.m_GuidSelf)//那么只能是5或6了
                                {
                                    oldCvert8.m_Pipe5.m_NextDev = oldsIdu;
                                    oldCvert8.m_Pipe6.m_NextDev = tempX;
                                }
                                if (oldCvert8.m_Pipe7.m_NextDev.m_GuidSelf == oldCombBranch.m_GuidSelf)//那么只能是7或8了
                                {
                                    oldCvert8.m_Pipe7.m_NextDev = oldsIdu;
                                    oldCvert8.m_Pipe8.m_NextDev = tempX;
                                }
                                oldsIdu.m_UpstreamDev = oldCvert8;
                                tempX.m_UpstreamDev = oldCvert8;
                                break;
                        }
                        // The dissolved combined branch leaves m_obBranch so the pipe lists,
                        // length walks and deletion code no longer see it.
                        m_obBranch.Remove(oldCombBranch);
                        // The placeholder is now linked under the converter, so the root found
                        // from it is the root of the whole tree and the relayout covers the
                        // rewired pair.
                        BaseConnDev root = tempX.GetRoot();
                        root.SetPosition_Idr(root.m_ReferPoisiton, true);
                    }
                }
                else//只有简单的一层。
                {
                    // Here the wrapper hangs directly from its upstream device; the cast gives
                    // null unless that device is a ModeCvert1, which sends the call to the plain
                    // relayout at the end.
                    ModeCvert1 oldCvert1 = oldsIdu.m_UpstreamDev as ModeCvert1;
                    // The bound tested here is the one-port converter's m_MaxTotalIDUCapa, while
                    // the next test uses the two-port converter's m_MaxIDUCapaOfBranch.
                    if (oldCvert1 != null && oldsIdu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > oldCvert1.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                    {
                        // Example: if the two-port converter's per-branch limit were 10, a unit of
                        // 22 satisfies 10 < 22 <= 28.14 and the ModeCvert1 is swapped for a
                        // ModeCvert2; a unit of 30 fails the upper bound and nothing changes.
                        if (instatnce.ModeConverterSelect(2, ODUModel, IsMetric).m_MaxIDUCapaOfBranch.CalcValue < oldsIdu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue && oldsIdu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= 28.14)
                        {
                            ModeCvert2 modecvert2 = new ModeCvert2();
                            modecvert2.m_ModeConverter = instatnce.ModeConverterSelect(2, ODUModel, IsMetric);
                            BranchCombined Comb = new BranchCombined();
                            // Both ports of the new converter point at the same combined branch,
                            // and only that branch points at the unit; the rest of the class
                            // recognises a merged pair by two ports sharing one device.
                            Comb.m_ToIDU.m_NextDev = oldsIdu;
                            oldsIdu.m_UpstreamDev = Comb;
                            modecvert2.m_Pipe1.m_NextDev = Comb;
                            modecvert2.m_Pipe2.m_NextDev = Comb;
                            Comb.m_UpstreamDev = modecvert2;
                            // The new converter and combined branch join their lists here so
                            // GetAllPipes, the length walks and the delete methods can find them.
                            m_obModeCvert.Add(modecvert2);
                            m_obBranch.Add(Comb);
                            // A single-port converter hangs from a Y-branch, directly from the
                            // main pipe, or from the through-pipe of a converter before it. The
                            // new converter takes its place on that device.
                            BranchY by = oldCvert1.m_UpstreamDev as BranchY;//变为一层的上游分支应该只能是Y型。
                            // Reference tests decide which leg of the Y branch held the old
                            // converter; each leg is tested on its own, and a failed cast skips
                            // both tests.
                            if (by != null && by.m_Pipe1.m_NextDev == oldCvert1)
                            {
                                by.m_Pipe1.m_NextDev = modecvert2;
                            }
                            if (by != null && by.m_Pipe2.m_NextDev == oldCvert1)
                            {
                                by.m_Pipe2.m_NextDev = modecvert2;
                            }
                            if (oldCvert1.m_UpstreamDev is P_MainPipe)
                            {
                                (oldCvert1.m_UpstreamDev as P_MainPipe).m_Pipe.m_NextDev = modecvert2;
                            }
                            if (oldCvert1.m_UpstreamDev is BaseModeCvert)
                            {
                                (oldCvert1.m_UpstreamDev as BaseModeCvert).m_Pipe_Next.m_NextDev = modecvert2;
                            }
                            // The new converter takes over the old one's upstream link and
                            // reference position; the old converter's own links are left as they
                            // were and it is only dropped from m_obModeCvert below.
                            modecvert2.m_UpstreamDev = oldCvert1.m_UpstreamDev;
                            modecvert2.m_ReferPoisiton = oldCvert1.m_ReferPoisiton;
                            // The root is taken from the new converter, so the repositioning
                            // covers it also when it hangs directly from the main pipe.
                            m_obModeCvert.Remove(oldCvert1);
                            BaseConnDev root = modecvert2.GetRoot();
                            root.SetPosition_Idr(root.m_ReferPoisiton, true);
                        }
                    }
                    else
                    {
                        // No reshaping is needed, yet positions are still recomputed from the
                        // wrapper's root so the tree is laid out with the swapped unit in place.
                        BaseConnDev root = oldsIdu.GetRoot();
                        root.SetPosition_Idr(root.m_ReferPoisiton, true);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the default tree. With no units the result is a lone placeholder; otherwise each
        /// unit gets its own converter and the converters are joined by a chain of Y branches whose
        /// top device is returned. InitModeCvert appends to m_obModeCvert and InitBranch reads it
        /// from index 0, so the tree covers only the current units when the list starts empty, as
        /// Reset leaves it.
        /// </summary>
        public BaseConnDev InitConnection()
        {
            if (m_obIDU.Count == 0)
            {
                // The placeholder returned for an empty system has no upstream link and is
                // registered in no list.
                XDev tempB1 = new XDev();
                return tempB1;
            }
            else
            {
                InitModeCvert();
                return InitBranch(0);
            }
        }
        /// <summary>
        /// Returns the layout to the state InitConnection expects: branch and converter lists
        /// emptied and every wrapper detached, marked unplaced with NaN coordinates and stripped of
        /// its design context. The wrappers themselves stay in m_obIDU.
        /// </summary>
        public void Reset()
        {
            m_obBranch.Clear();
            m_obModeCvert.Clear();
            foreach (var idu in m_obIDU)
            {
                // NaN coordinates are the same unplaced marker DelIDU writes.
                idu.m_ReferPoisiton = new Point(double.NaN, double.NaN);
                idu.m_UpstreamDev = null;
                idu.m_IDU.m_IDUDgnContext.Clear();
            }
        }

        /// <summary>
        /// Recursively chains converters from index i on: each Y branch takes converter i on its
        /// first leg and the rest of the chain on its second, and the last converter is returned
        /// bare. Example with C0, C1, C2: the result is Y0(C0, Y1(C1, C2)), returned as Y0, and Y1
        /// enters m_obBranch before Y0 because each branch is added after its recursive call. n
        /// converters give n-1 branches and a recursion n-1 levels deep.
        /// </summary>
        private BaseConnDev InitBranch(int i)
        {
            if (i + 1 < m_obModeCvert.Count)
            {
                BranchY Bpipe = new BranchY();
                BaseModeCvert tempI = m_obModeCvert[i];
                Bpipe.m_Pipe1.m_NextDev = tempI;
                tempI.m_UpstreamDev = Bpipe;
                BaseConnDev temp = InitBranch(i + 1);
                Bpipe.m_Pipe2.m_NextDev = temp;
                temp.m_UpstreamDev = Bpipe;
                m_obBranch.Add(Bpipe);
                return Bpipe;
            }
            // With a single converter no Y branch is made and the converter itself is the top of
            // the tree.
            return m_obModeCvert[i];
        }

        /// <summary>
        /// Gives every unit in m_obIDU its own converter in list order, which becomes the order of
        /// m_obModeCvert and so the order of the Y chain. A unit within the one-port converter's
        /// per-branch limit hangs from a new ModeCvert1; a unit above the two-port converter's
        /// per-branch limit and at most 28.14 hangs through a BranchCombined spread over both ports
        /// of a new ModeCvert2; any other unit is only logged.
        /// </summary>
        private void InitModeCvert()
        {
            for (int i = 0; i < m_obIDU.Count; i++)
            {
                P_IDU pidu = m_obIDU[i];

                // AHU kits get fresh connecting pipes every time the tree is rebuilt, replacing
                // any left from the previous tree.
                if (pidu is P_AHUKIT)
                {
                    var tempAHU = pidu as P_AHUKIT;
                    tempAHU.m_PipeLiquidToAHU = new CuPipe();
                    tempAHU.m_PipeGaseLowToAHU = new CuPipe();
                }
                //暂时把AHUKIT内机容量极限作为普通内机

                if (pidu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= instatnce.ModeConverterSelect(1, ODUModel, IsMetric).m_MaxIDUCapaOfBranch.CalcValue)
                {
                    // Example: with a one-port per-branch limit of 10, a unit of 8 lands here on
                    // port 1; the converter has no upstream link until InitBranch gives it one.
                    ModeCvert1 Cvert1 = new ModeCvert1();
                    Cvert1.m_ModeConverter = instatnce.ModeConverterSelect(1, ODUModel, IsMetric);
                    Cvert1.m_Pipe1.m_NextDev = pidu;
                    pidu.m_UpstreamDev = Cvert1;
                    m_obModeCvert.Add(Cvert1);
                }
                else if (instatnce.ModeConverterSelect(2, ODUModel, IsMetric).m_MaxIDUCapaOfBranch.CalcValue < pidu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue && pidu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= 28.14)
                {
                    // Port 1 and port 2 both point at the combined branch, and only the combined
                    // branch points at the unit, the shape the rest of the class looks for when it
                    // tests two ports for the same device.
                    ModeCvert2 Cvert2 = new ModeCvert2();
                    Cvert2.m_ModeConverter = instatnce.ModeConverterSelect(2, ODUModel, IsMetric);
                    BranchCombined Comb = new BranchCombined();
                    Comb.m_ToIDU.m_NextDev = pidu;
                    pidu.m_UpstreamDev = Comb;
                    Cvert2.m_Pipe1.m_NextDev = Comb;
                    Cvert2.m_Pipe2.m_NextDev = Comb;
                    Comb.m_UpstreamDev = Cvert2;
                    m_obModeCvert.Add(Cvert2);
                    // The combined branch is registered in m_obBranch even though it is reached
                    // only through the converter's ports, so GetConnIDUPipe and the delete methods
                    // see it.
                    m_obBranch.Add(Comb);
                }
                else
                {
                    // The logged unit stays in m_obIDU with no upstream link and no converter, so
                    // it is absent from the tree InitBranch builds.
                    VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, "InitModeCvert()发现内机容量超过28kW");
                }
            }
        }

        /// <summary>
        /// Returns true when no outdoor model is set, that is when ODUModel is null or empty.
        /// </summary>
        public bool CheckODUModel()
        {
            return string.IsNullOrEmpty(ODUModel) ? true : false;
        }
        /// <summary>
        /// Replaces the outdoor model used by later ModeConverterSelect calls; converters already
        /// placed keep the module they were given.
        /// </summary>
        public void NameODUModel(string Model)
        {
            ODUModel = Model;
        }

        /// <summary>
        /// Creates an unlinked converter of the requested size, copying baseCvert through the copy
        /// constructor and selecting its module by port count. The switch is on baseCvert's
        /// m_ModeCvertType, so the template decides the layout: Parallel puts placeholders only on
        /// the branch ports, Series also on m_Pipe_Next. Every placeholder gets a grid position
        /// relative to pt, and the converter joins m_obModeCvert with no upstream link; an
        /// unmatched DevType or converter type returns null and adds nothing.
        /// </summary>
        public BaseConnDev AddEmptyModeCvert(DevType DevType, Point pt, BaseModeCvert baseCvert)
        {
            BaseConnDev CvertBranch = null;
            switch (baseCvert.m_ModeCvertType)
            {
                case ModeCvertType.Parallel:
                    switch (DevType)
                    {
                        case DevType.ModeCvert1:
                            ModeCvert1 Cvert1 = new ModeCvert1(baseCvert);//这里使用克隆体，是为了减少查找模块的次数。
                            Cvert1.m_ModeConverter = instatnce.ModeConverterSelect(1, ODUModel, IsMetric);
                            Cvert1.m_ReferPoisiton = pt;
                            // One-port parallel layout: the only port's placeholder sits one step
                            // right of pt at the same height.
                            PipeAddXDev(Cvert1, Cvert1.m_Pipe1, new Point(pt.X + 1, pt.Y));
                            m_obModeCvert.Add(Cvert1);
                            CvertBranch = Cvert1;
                            break;
                        case DevType.ModeCvert2:
                            ModeCvert2 Cvert2 = new ModeCvert2(baseCvert);
                            Cvert2.m_ModeConverter = instatnce.ModeConverterSelect(2, ODUModel, IsMetric);
                            Cvert2.m_ReferPoisiton = pt;
                            PipeAddXDev(Cvert2, Cvert2.m_Pipe1, new Point(pt.X + 1, pt.Y));
                            // Two-port layout stacks the placeholders at (pt.X+1, pt.Y) and
                            // (pt.X+1, pt.Y+1).
                            PipeAddXDev(Cvert2, Cvert2.m_Pipe2, new Point(pt.X + 1, pt.Y + 1));
                            m_obModeCvert.Add(Cvert2);
                            CvertBranch = Cvert2;
                            break;
                        case DevType.ModeCvert4:
                            ModeCvert4 Cvert4 = new ModeCvert4(baseCvert);
                            // The count given to ModeConverterSelect matches the requested port
                            // count, 1, 2, 4 or 8, in every case of both layouts.
                            Cvert4.m_ModeConverter = instatnce.ModeConverterSelect(4, ODUModel, IsMetric);
                            Cvert4.m_ReferPoisiton = pt;
                            // Parallel four-port layout puts the ports in one row below pt: for pt
                            // = (10, 5) they land at (11, 6), (12, 6), (13, 6) and (14, 6).
                            PipeAddXDev(Cvert4, Cvert4.m_Pipe1, new Point(pt.X + 1, pt.Y + 1));
                            PipeAddXDev(Cvert4, Cvert4.m_Pipe2, new Point(pt.X + 2, pt.Y + 1));
                            PipeAddXDev(Cvert4, Cvert4.m_Pipe3, new Point(pt.X + 3, pt.Y + 1));
                            PipeAddXDev(Cvert4, Cvert4.m_Pipe4, new Point(pt.X + 4, pt.Y + 1));
                            m_obModeCvert.Add(Cvert4);
                            CvertBranch = Cvert4;
                            break;
                        case DevType.ModeCvert8:
                            ModeCvert8 Cvert8 = new ModeCvert8(baseCvert);
                            Cvert8.m_ModeConverter = instatnce.ModeConverterSelect(8, ODUModel, IsMetric);
                            Cvert8.m_ReferPoisiton = pt;
                            // Parallel eight-port layout continues the same row: ports 1 to 8 at
                            // pt.X+1 to pt.X+8, all at pt.Y+1.
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe1, new Point(pt.X + 1, pt.Y + 1));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe2, new Point(pt.X + 2, pt.Y + 1));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe3, new Point(pt.X + 3, pt.Y + 1));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe4, new Point(pt.X + 4, pt.Y + 1));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe5, new Point(pt.X + 5, pt.Y + 1));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe6, new Point(pt.X + 6, pt.Y + 1));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe7, new Point(pt.X + 7, pt.Y + 1));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe8, new Point(pt.X + 8, pt.Y + 1));
                            m_obModeCvert.Add(Cvert8);
                            CvertBranch = Cvert8;
                            break;
                    }
                    break;
                // Series templates add a placeholder on m_Pipe_Next as well, one row below the
                // ports or below their loop.
                case ModeCvertType.Series:
                    switch (DevType)
                    {
                        case DevType.ModeCvert1:
                            ModeCvert1 Cvert1 = new ModeCvert1(baseCvert);
                            Cvert1.m_ModeConverter = instatnce.ModeConverterSelect(1, ODUModel, IsMetric);
                            Cvert1.m_ReferPoisiton = pt;
                            // Series one-port layout: the port to the right of pt and m_Pipe_Next
                            // one row lower at (pt.X+1, pt.Y+1).
                            PipeAddXDev(Cvert1, Cvert1.m_Pipe1, new Point(pt.X + 1, pt.Y));
                            PipeAddXDev(Cvert1, Cvert1.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 1));
                            m_obModeCvert.Add(Cvert1);
                            CvertBranch = Cvert1;
                            break;
                        case DevType.ModeCvert2:
                            ModeCvert2 Cvert2 = new ModeCvert2(baseCvert);
                            Cvert2.m_ModeConverter = instatnce.ModeConverterSelect(2, ODUModel, IsMetric);
                            Cvert2.m_ReferPoisiton = pt;
                            PipeAddXDev(Cvert2, Cvert2.m_Pipe1, new Point(pt.X + 1, pt.Y));
                            PipeAddXDev(Cvert2, Cvert2.m_Pipe2, new Point(pt.X + 1, pt.Y + 1));
                            // Series two-port layout stacks port 1, port 2 and m_Pipe_Next at rows
                            // pt.Y, pt.Y+1 and pt.Y+2.
                            PipeAddXDev(Cvert2, Cvert2.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 2));
                            m_obModeCvert.Add(Cvert2);
                            CvertBranch = Cvert2;
                            break;
                        case DevType.ModeCvert4:
                            ModeCvert4 Cvert4 = new ModeCvert4(baseCvert);
                            Cvert4.m_ModeConverter = instatnce.ModeConverterSelect(4, ODUModel, IsMetric);
                            Cvert4.m_ReferPoisiton = pt;
                            // Series four-port layout forms a loop: for pt = (10, 5), ports 1 and
                            // 2 at (11, 5) and (12, 5), ports 3 and 4 back at (12, 8) and (11, 8),
                            // and m_Pipe_Next below at (11, 9).
                            PipeAddXDev(Cvert4, Cvert4.m_Pipe1, new Point(pt.X + 1, pt.Y));
                            PipeAddXDev(Cvert4, Cvert4.m_Pipe2, new Point(pt.X + 2, pt.Y));
                            PipeAddXDev(Cvert4, Cvert4.m_Pipe3, new Point(pt.X + 2, pt.Y + 3));
                            PipeAddXDev(Cvert4, Cvert4.m_Pipe4, new Point(pt.X + 1, pt.Y + 3));
                            PipeAddXDev(Cvert4, Cvert4.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 4));
                            m_obModeCvert.Add(Cvert4);
                            CvertBranch = Cvert4;
                            break;
                        case DevType.ModeCvert8:
                            ModeCvert8 Cvert8 = new ModeCvert8(baseCvert);
                            Cvert8.m_ModeConverter = instatnce.ModeConverterSelect(8, ODUModel, IsMetric);
                            Cvert8.m_ReferPoisiton = pt;
                            // Series eight-port layout: ports 1 to 4 run right along pt.Y, ports 5
                            // to 8 run back left along pt.Y+3, and m_Pipe_Next sits below at
                            // (pt.X+1, pt.Y+4).
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe1, new Point(pt.X + 1, pt.Y));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe2, new Point(pt.X + 2, pt.Y));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe3, new Point(pt.X + 3, pt.Y));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe4, new Point(pt.X + 4, pt.Y));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe5, new Point(pt.X + 4, pt.Y + 3));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe6, new Point(pt.X + 3, pt.Y + 3));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe7, new Point(pt.X + 2, pt.Y + 3));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe8, new Point(pt.X + 1, pt.Y + 3));
                            PipeAddXDev(Cvert8, Cvert8.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 4));
                            m_obModeCvert.Add(Cvert8);
                            CvertBranch = Cvert8;
                            break;
                    }
                    break;
            }
            return CvertBranch;
        }

        /// <summary>
        /// 更新分支
        /// </summary>
        /// <param name="Dev"></param>
        public void UpdateModeCvert(BaseConnDev Dev,Mes mes)
        {
            // Applies a change of a converter's m_ModeCvertType, which is read here as already
            // set. Turning Parallel cuts off whatever hung on m_Pipe_Next and lays it out as a
            // tree of its own; turning Series first runs the series capacity check and either
            // reverts to Parallel with P20027 or puts a placeholder on m_Pipe_Next. Dev must be a
            // BaseModeCvert, since the cast result is used without a null test.
            DevType type = Dev.m_DevType;
            Point pt = Dev.m_ReferPoisiton;
            BaseModeCvert baseCvert = Dev as BaseModeCvert;
            if (baseCvert.m_ModeCvertType == ModeCvertType.Parallel)
            {
                if (baseCvert.m_Pipe_Next.m_NextDev != null)
                {
                    // The detached device keeps its own subtree but loses its upstream link, so
                    // the relayout from its root covers only the part that was cut off.
                    var tempDev = baseCvert.m_Pipe_Next.m_NextDev;
                    if (tempDev != null) tempDev.m_UpstreamDev = null;
                    baseCvert.m_Pipe_Next.m_NextDev = null;
                    BaseConnDev root = tempDev.GetRoot();
                    root.SetPosition_Idr(root.m_ReferPoisiton, true);
                }
            }
            else if (baseCvert.m_ModeCvertType == ModeCvertType.Series)
            {
                // baseCvert fills both the place and the device arguments of the same capacity
                // helper that IsXDevCanBeReplace calls with a placeholder and a new device.
                if(PipingHelper.IsOverModeCvertSeriesCapaLimit(this,baseCvert,baseCvert))
                {
                    // mes is cleared first, so P20027 is the only message reported; the type goes
                    // back to Parallel and the early return skips the placeholder and the
                    // relayout.
                    mes.Clear();
                    mes.Add(MesType.Error, "P20027");
                    baseCvert.m_ModeCvertType = ModeCvertType.Parallel;
                    return;
                }

                switch (type)
                {
                    case DevType.ModeCvert1:
                        var Cvert1 = Dev as ModeCvert1;
                        Cvert1.m_ReferPoisiton = pt;
                        // The offsets match the Series layouts of AddEmptyModeCvert: pt.Y+1 for
                        // one port, pt.Y+2 for two and pt.Y+4 for four and eight. PipeAddXDev
                        // overwrites m_Pipe_Next, so anything already hung there is no longer on
                        // the pipe.
                        PipeAddXDev(Cvert1, Cvert1.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 1));
                        break;
                    case DevType.ModeCvert2:
                        var Cvert2 = Dev as ModeCvert2;
                        Cvert2.m_ReferPoisiton = pt;
                        PipeAddXDev(Cvert2, Cvert2.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 2));
                        break;
                    case DevType.ModeCvert4:
                        var Cvert4 = Dev as ModeCvert4;
                        Cvert4.m_ReferPoisiton = pt;
                        PipeAddXDev(Cvert4, Cvert4.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 4));
                        break;

                    case DevType.ModeCvert8:
                        var Cvert8 = Dev as ModeCvert8;
                        Cvert8.m_ReferPoisiton = pt;
                        PipeAddXDev(Cvert8, Cvert8.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 4));
                        break;
                }
            }
            //重新计算位置。
            BaseConnDev root2 = Dev.GetRoot();
            root2.SetPosition_Idr(root2.m_ReferPoisiton, true);
        }
         /// <summary>
         /// Only BranchY can be added empty; any other type returns null without creating anything.
         /// </summary>
         public BaseConnDev AddEmptyBranch(DevType DevType, Point pt)
        {
            BaseConnDev AddBranch = null;
            switch (DevType)
            {
                case DevType.BranchY:
                    AddBranch = AddBranchY(pt);
                    break;
            }
            return AddBranch;
        }
        /// <summary>
        /// Builds an unlinked Y branch with placeholders on both legs at (pt.X+1, pt.Y) and
        /// (pt.X+1, pt.Y+1), and registers it in m_obBranch so deletion and the pipe lists can find
        /// it.
        /// </summary>
        private BranchY AddBranchY(Point pt)
        {
            BranchY BranchY = new BranchY();
            BranchY.m_ReferPoisiton = pt;
            PipeAddXDev(BranchY, BranchY.m_Pipe1, new Point(pt.X + 1, pt.Y));
            PipeAddXDev(BranchY, BranchY.m_Pipe2, new Point(pt.X + 1, pt.Y + 1));
            m_obBranch.Add(BranchY);
            return BranchY;
        }


        /// <summary>
        /// 把一个设备的管道给XDev管道
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="Pipe"></param>
        /// <param name="pt"></param>
        private void PipeAddXDev(BaseConnDev Dev, CuPipe Pipe, Point pt)
        {
            // Links a new placeholder both ways, pipe to placeholder and placeholder back to the
            // owning device. Whatever the pipe pointed at before is replaced on the pipe, but that
            // device's own upstream link is left as it was.
            XDev tempX = new XDev();
            tempX.m_ReferPoisiton = pt;
            Pipe.m_NextDev = tempX;
            tempX.m_UpstreamDev = Dev;
        }

        /// <summary>
        /// Dispatches a deletion by device type; combined branches, placeholders, the main pipe and
        /// any other type match no case and nothing is deleted.
        /// </summary>
        public void DelDev(BaseConnDev Dev)
        {
            switch (Dev.m_DevType)
            {
                case DevType.IDU:
                case DevType.AHUKIT:
                    P_IDU tempI = Dev as P_IDU;
                    DelIDU(tempI);
                    break;
                case DevType.BranchY:
                    BaseBranch tempB = Dev as BaseBranch;
                    DelBranch(tempB);
                    break;
                case DevType.ModeCvert1:
                case DevType.ModeCvert2:
                case DevType.ModeCvert4:
                case DevType.ModeCvert8:
                    BaseModeCvert tempC = Dev as BaseModeCvert;
                    DelModeCvert(tempC);
                    break;
            }
        }
        /// <summary>
        /// Unhooks a unit wrapper from the tree and puts a placeholder in the slot it leaves. The
        /// wrapper stays in m_obIDU unless the caller removes it, and m_IsConnectUpstream is
        /// cleared on every path. When the helper finds no converter above the unit, the method
        /// returns early and the unit stays linked.
        /// </summary>
        private void DelIDU(P_IDU IDU)
        {
            IDU.m_IsConnectUpstream = false;
            //先致连分支成为孤立的设备
            //目前套用现有的叉接方式
            if (IDU.m_UpstreamDev == null)//当上载分支为空的时候，还有两种情况。第一种还是要断开的，第二种为断开。
            {
                // An unlinked wrapper that is still in m_obIDU triggers no relayout; only one
                // already removed from the list causes the tree of the first remaining unit to be
                // laid out again.
                if (m_obIDU.Contains(IDU) == false)//断开了直接会失去指向
                {
                    //应该重新计算计算XDev的位置。
                    BaseConnDev root1 = m_obIDU[0].GetRoot();
                    root1.SetPosition_Idr(root1.m_ReferPoisiton, true);
                }
                // NaN coordinates mark the wrapper as unplaced, the same marker Reset writes.
                IDU.m_ReferPoisiton = new Point() { X = double.NaN, Y = double.NaN };
            }
            else
            {
                XDev tempX = new XDev();
                // The helper's result is expected to hang from a converter, whose per-branch limit
                // is read next and decides which of the two paths below is taken.
                BaseConnDev uConn = HR_PipingSelectHelper.FindDevConnModeCvertDirected(IDU);
                if (uConn == null)
                {
                    return;
                }
                BaseModeCvert baseCvert = uConn.m_UpstreamDev as BaseModeCvert;
                Energy tempEnergy = baseCvert.m_ModeConverter.m_MaxIDUCapaOfBranch;

                // Example: with a per-branch limit of 10, a unit of 8 only needs its slot refilled
                // with a placeholder, while a unit of 16 sits on a combined branch and takes the
                // path below, which frees both ports of its pair.
                if (baseCvert != null && IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= tempEnergy.CalcValue)
                {
                    switch (IDU.m_UpstreamDev.m_DevType)
                    {
                        case DevType.BranchY:
                            BranchY Y = IDU.m_UpstreamDev as BranchY;
                            // The leg is found by reference; when the unit is not on pipe 1, pipe
                            // 2 is taken without a test.
                            if (Y.m_Pipe1.m_NextDev == IDU)
                            {
                                Y.m_Pipe1.m_NextDev = tempX;

                            }
                            else
                            {
                                Y.m_Pipe2.m_NextDev = tempX;
                            }

                            tempX.m_UpstreamDev = Y;
                            break;
                        case DevType.ModeCvert1:
                            ModeCvert1 Cvert1 = IDU.m_UpstreamDev as ModeCvert1;
                            // A one-port converter has a single port, so it is refilled without a
                            // test.
                            Cvert1.m_Pipe1.m_NextDev = tempX;
                            tempX.m_UpstreamDev = Cvert1;
                            break;
                        case DevType.ModeCvert2:
                            ModeCvert2 Cvert2 = IDU.m_UpstreamDev as ModeCvert2;
                            if (Cvert2.m_Pipe1.m_NextDev == IDU)
                            {
                                Cvert2.m_Pipe1.m_NextDev = tempX;

                            }
                            else
                            {
                                Cvert2.m_Pipe2.m_NextDev = tempX;
                            }

                            tempX.m_UpstreamDev = Cvert2;
                            break;
                        case DevType.ModeCvert4:
                            ModeCvert4 Cvert4 = IDU.m_UpstreamDev as ModeCvert4;
                            if (Cvert4.m_Pipe1.m_NextDev == IDU)
                            {
                                // Only a unit on port 1 passes its reference position to the
                                // placeholder; placeholders on the other ports keep the position a
                                // new XDev starts with.
                                tempX.m_ReferPoisiton = IDU.m_ReferPoisiton;
                                Cvert4.m_Pipe1.m_NextDev = tempX;
                            }
                            else if (Cvert4.m_Pipe2.m_NextDev == IDU)
                            {
                                Cvert4.m_Pipe2.m_NextDev = tempX;
                            }
                            else if (Cvert4.m_Pipe3.m_NextDev == IDU)
                            {
                                Cvert4.m_Pipe3.m_NextDev = tempX;
                            }
                            else
                            {
                                // The final else takes port 4 without a test, so the unit is
                                // expected to be on one of the four ports.
                                Cvert4.m_Pipe4.m_NextDev = tempX;
                            }

                            tempX.m_UpstreamDev = Cvert4;
                            break;
                        case DevType.ModeCvert8:
                            ModeCvert8 Cvert8 = IDU.m_UpstreamDev as ModeCvert8;
                            if (Cvert8.m_Pipe1.m_NextDev == IDU)
                            {
                                tempX.m_ReferPoisiton = IDU.m_ReferPoisiton;
                                Cvert8.m_Pipe1.m_NextDev = tempX;
                            }
                            else if (Cvert8.m_Pipe2.m_NextDev == IDU)
                            {
                                Cvert8.m_Pipe2.m_NextDev = tempX;
                            }
                            else if (Cvert8.m_Pipe3.m_NextDev == IDU)
                            {
                                Cvert8.m_Pipe3.m_NextDev = tempX;
                            }
                            else if (Cvert8.m_Pipe4.m_NextDev == IDU)
                            {
                                Cvert8.m_Pipe4.m_NextDev = tempX;
                            }
                            else if (Cvert8.m_Pipe5.m_NextDev == IDU)
                            {
                                Cvert8.m_Pipe5.m_NextDev = tempX;
                            }
                            else if (Cvert8.m_Pipe6.m_NextDev == IDU)
                            {
                                Cvert8.m_Pipe6.m_NextDev = tempX;
                            }
                            else if (Cvert8.m_Pipe7.m_NextDev == IDU)
                            {
                                Cvert8.m_Pipe7.m_NextDev = tempX;
                            }
                            else
                            {
                                Cvert8.m_Pipe8.m_NextDev = tempX;
                            }
                            tempX.m_UpstreamDev = Cvert8;
                            break;
                    }
                }
                else
                {
                    //当内机大于单个分支能连接的最大容量时
                    if (IDU.m_UpstreamDev is BranchCombined)//把本来已经为一级的，还进行操作。
                    {
                        // A combined branch under a converter occupies a whole port pair; both
                        // ports get fresh placeholders and the branch leaves m_obBranch, so the
                        // pair is free again.
                        BranchCombined tempBC = IDU.m_UpstreamDev as BranchCombined;
                        if (tempBC.m_UpstreamDev is BaseModeCvert)
                        {
                            XDev temp2X = new XDev();
                            XDev temp3X = new XDev();
                            switch (tempBC.m_UpstreamDev.m_DevType)
                            {
                                case DevType.ModeCvert2:
                                    ModeCvert2 tempC2 = tempBC.m_UpstreamDev as ModeCvert2;
                                    tempC2.m_Pipe1.m_NextDev = temp2X;
                                    tempC2.m_Pipe2.m_NextDev = temp3X;
                                    temp2X.m_UpstreamDev = tempC2;
                                    temp3X.m_UpstreamDev = tempC2;
                                    break;
                                case DevType.ModeCvert4:
                                    ModeCvert4 tempC4 = tempBC.m_UpstreamDev as ModeCvert4;
                                    // A combined branch on a four-port converter sits on pair
                                    // (1,2) or (3,4); only the first pair passes the branch's
                                    // position to its new placeholder.
                                    if (tempC4.m_Pipe1.m_NextDev == tempBC)
                                    {
                                        temp2X.m_ReferPoisiton = tempBC.m_ReferPoisiton;
                                        tempC4.m_Pipe1.m_NextDev = temp2X;
                                        tempC4.m_Pipe2.m_NextDev = temp3X;
                                    }
                                    else
                                    {
                                        tempC4.m_Pipe3.m_NextDev = temp2X;
                                        tempC4.m_Pipe4.m_NextDev = temp3X;
                                    }
                                    temp2X.m_UpstreamDev = tempC4;
                                    temp3X.m_UpstreamDev = tempC4;
                                    break;
                                case DevType.ModeCvert8:
                                    ModeCvert8 tempC8 = tempBC.m_UpstreamDev as ModeCvert8;
                                    // On an eight-port converter the pairs are (1,2), (3,4), (5,6)
                                    // and (7,8), and a branch found on none of the first three is
                                    // taken to be on (7,8).
                                    if (tempC8.m_Pipe1.m_NextDev == tempBC)
                                    {
                                        temp2X.m_ReferPoisiton = tempBC.m_ReferPoisiton;
                                        tempC8.m_Pipe1.m_NextDev = temp2X;
                                        tempC8.m_Pipe2.m_NextDev = temp3X;
                                    }
                                    else if (tempC8.m_Pipe3.m_NextDev == tempBC)
                                    {
                                        tempC8.m_Pipe3.m_NextDev = temp2X;
                                        tempC8.m_Pipe4.m_NextDev = temp3X;
                                    }
                                    else if (tempC8.m_Pipe5.m_NextDev == tempBC)
                                    {
                                        tempC8.m_Pipe5.m_NextDev = temp2X;
                                        tempC8.m_Pipe6.m_NextDev = temp3X;
                                    }
                                    else
                                    {
                                        tempC8.m_Pipe7.m_NextDev = temp2X;
                                        tempC8.m_Pipe8.m_NextDev = temp3X;
                                    }
                                    temp2X.m_UpstreamDev = tempC8;
                                    temp3X.m_UpstreamDev = tempC8;
                                    break;
                            }
                            // The first new placeholder stands in for tempX, so the relayout at
                            // the end starts from a device linked into the converter's tree.
                            tempX = temp2X;
                            m_obBranch.Remove(tempBC);
                        }

                        else
                        {
                            // A large unit whose combined branch does not hang from a converter is
                            // only logged, and no ports are rewired.
                            VRFHelper.Logger.Log(LogType.Error, "容量超过14.2kW的内机没有合并分支");
                        }
                    }
                    else//当只有单层时，直接删除不会有影响
                    {
                        // With no combined branch, only a ModeCvert1 upstream has its port
                        // refilled with the placeholder, and the case is logged whatever the
                        // upstream device is.
                        if (IDU.m_UpstreamDev is BaseModeCvert)
                        {
                            switch (IDU.m_UpstreamDev.m_DevType)
                            {
                                case DevType.ModeCvert1:
                                    ModeCvert1 Cvert1 = IDU.m_UpstreamDev as ModeCvert1;
                                    Cvert1.m_Pipe1.m_NextDev = tempX;
                                    tempX.m_UpstreamDev = Cvert1;
                                    break;
                            }
                        }
                        VRFHelper.Logger.Log(LogType.Error, "容量超过14.2kW的内机没有合并分支");
                    }
                }
                // The wrapper is detached last, after the slot above it has been refilled, and the
                // relayout starts from the placeholder that took its place.
                IDU.m_ReferPoisiton = new Point() { X = double.NaN, Y = double.NaN };
                IDU.m_UpstreamDev = null;
                BaseConnDev root = tempX.GetRoot();
                root.SetPosition_Idr(root.m_ReferPoisiton, true);
            }
        }

        /// <summary>
        /// Deletes a Y branch: both children lose their upstream link and become separate subtrees,
        /// the branch's slot upstream gets a placeholder, each resulting tree is laid out, and the
        /// branch leaves m_obBranch. Children are kept, not deleted, and any converters or units
        /// below stay in their lists. Any other branch type is ignored.
        /// </summary>
        private void DelBranch(BaseBranch DelBranch)
        {
            if (DelBranch is BranchY)
            {
                BranchY tempBranchY = DelBranch as BranchY;
                BaseConnDev UpstreamDev = tempBranchY.m_UpstreamDev;
                BaseConnDev Dev2 = tempBranchY.m_Pipe1.m_NextDev;
                BaseConnDev Dev3 = tempBranchY.m_Pipe2.m_NextDev;
                if (Dev2 != null) Dev2.m_UpstreamDev = null;
                if (Dev3 != null) Dev3.m_UpstreamDev = null;
                //把两个分支断开，方便赋值
                if (UpstreamDev != null)
                {
                    XDev temp1X = new XDev();
                    switch (UpstreamDev.m_DevType)
                    {
                        case DevType.MainPipe:
                            P_MainPipe PMainPipe = UpstreamDev as P_MainPipe;
                            // A branch fed straight by the main pipe leaves the placeholder on the
                            // main pipe itself.
                            PMainPipe.m_Pipe.m_NextDev = temp1X;
                            temp1X.m_UpstreamDev = PMainPipe;
                            break;
                        case DevType.BranchY:
                            BranchY tempByr1 = UpstreamDev as BranchY;
                            // Equals finds which leg held the deleted branch, and the second leg
                            // is taken when the first does not match; the first leg must hold a
                            // device, since Equals is called on it.
                            if (tempByr1.m_Pipe1.m_NextDev.Equals(DelBranch))
                            {
                                tempByr1.m_Pipe1.m_NextDev = temp1X;
                            }
                            else
                            {
                                tempByr1.m_Pipe2.m_NextDev = temp1X;
                            }
                            temp1X.m_UpstreamDev = tempByr1;
                            break;
                        case DevType.ModeCvert1:
                            ModeCvert1 tempCvert1 = UpstreamDev as ModeCvert1;
                            tempCvert1.m_Pipe1.m_NextDev = temp1X;
                            temp1X.m_UpstreamDev = tempCvert1;
                            break;
                        case DevType.ModeCvert2:
                            ModeCvert2 tempCvert2 = UpstreamDev as ModeCvert2;
                            if (tempCvert2.m_Pipe1.m_NextDev.Equals(DelBranch))
                            {
                                tempCvert2.m_Pipe1.m_NextDev = temp1X;
                            }
                            else
                            {
                                tempCvert2.m_Pipe2.m_NextDev = temp1X;
                            }
                            temp1X.m_UpstreamDev = tempCvert2;
                            break;
                        case DevType.ModeCvert4:
                            ModeCvert4 tempCvert4 = UpstreamDev as ModeCvert4;
                            if (tempCvert4.m_Pipe1.m_NextDev.Equals(DelBranch))
                            {
                                // As in DelIDU, only a branch on port 1 passes its position to the
                                // placeholder.
                                temp1X.m_ReferPoisiton = DelBranch.m_ReferPoisiton;
                                tempCvert4.m_Pipe1.m_NextDev = temp1X;
                            }
                            else if (tempCvert4.m_Pipe2.m_NextDev.Equals(DelBranch))
                            {
                                tempCvert4.m_Pipe2.m_NextDev = temp1X;
                            }
                            else if (tempCvert4.m_Pipe3.m_NextDev.Equals(DelBranch))
                            {
                                tempCvert4.m_Pipe3.m_NextDev = temp1X;
                            }
                            else
                            {
                                tempCvert4.m_Pipe4.m_NextDev = temp1X;
                            }
                            temp1X.m_UpstreamDev = tempCvert4;
                            break;
                        case DevType.ModeCvert8:
                            ModeCvert8 tempCvert8 = UpstreamDev as ModeCvert8;
                            if (tempCvert8.m_Pipe1.m_NextDev.Equals(DelBranch))
                            {
                                temp1X.m_ReferPoisiton = DelBranch.m_ReferPoisiton;
                                tempCvert8.m_Pipe1.m_NextDev = temp1X;
                            }
                            else if (tempCvert8.m_Pipe2.m_NextDev.Equals(DelBranch))
                            {
                                tempCvert8.m_Pipe2.m_NextDev = temp1X;
                            }
                            else if (tempCvert8.m_Pipe3.m_NextDev.Equals(DelBranch))
                            {
                                tempCvert8.m_Pipe3.m_NextDev = temp1X;
                            }
                            else if (tempCvert8.m_Pipe4.m_NextDev.Equals(DelBranch))
                            {
                                tempCvert8.m_Pipe4.m_NextDev = temp1X;
                            }
                            else if (tempCvert8.m_Pipe5.m_NextDev.Equals(DelBranch))
                            {
                                tempCvert8.m_Pipe5.m_NextDev = temp1X;
                            }
                            else if (tempCvert8.m_Pipe6.m_NextDev.Equals(DelBranch))
                            {
                                tempCvert8.m_Pipe6.m_NextDev = temp1X;
                            }
                            else if (tempCvert8.m_Pipe7.m_NextDev.Equals(DelBranch))
                            {
                                tempCvert8.m_Pipe7.m_NextDev = temp1X;
                            }
                            else
                            {
                                tempCvert8.m_Pipe8.m_NextDev = temp1X;
                            }
                            temp1X.m_UpstreamDev = tempCvert8;
                            break;
                        // For these upstream types no slot is rewritten, so the placeholder has no
                        // link into the tree and the relayout below covers only itself.
                        case DevType.BranchA:
                        case DevType.BranchT4:
                        case DevType.BranchT8:
                        case DevType.BranchYCombined:
                            //暂时不需要
                            break;
                    }
                    // Relays out the upstream tree, which now holds the placeholder where the
                    // branch was.
                    BaseConnDev root1 = temp1X.GetRoot();
                    root1.SetPosition_Idr(root1.m_ReferPoisiton, true);
                }
                // With their upstream links cut, the two former children are laid out as trees of
                // their own, apart from the tree they left.
                BaseConnDev root2 = Dev2.GetRoot();
                root2.SetPosition_Idr(root2.m_ReferPoisiton, true);
                BaseConnDev root3 = Dev3.GetRoot();
                root3.SetPosition_Idr(root3.m_ReferPoisiton, true);
                //重新计算下游的树的坐标
                m_obBranch.Remove(DelBranch);
            }
        }

        /// <summary>
        /// Deletes a converter. Whatever hangs on m_Pipe_Next is cut off and laid out alone, every
        /// port occupant loses its upstream link, and each combined branch on a port pair is
        /// dropped together with its link to the unit. The converter's slot upstream then gets a
        /// placeholder and the converter leaves m_obModeCvert. Units and branches below stay in
        /// their lists, now unlinked.
        /// </summary>
        private void DelModeCvert(BaseModeCvert DelModeCvert)
        {
            XDev tempX = new XDev();
            BaseConnDev downStream = DelModeCvert.m_Pipe_Next.m_NextDev;//记录第一个下游管道
            if (downStream != null)
            {
                downStream.m_UpstreamDev = null;
                BaseConnDev downRoot = downStream.GetRoot();//计算下游的，方便删除过后的xDev直到下游管道中
                downRoot.SetPosition_Idr(downRoot.m_ReferPoisiton, true);
            }
            switch (DelModeCvert.m_DevType)
            {
                case DevType.ModeCvert1:
                    ModeCvert1 tempCvert1 = DelModeCvert as ModeCvert1;
                    BaseConnDev Dev2_1 = tempCvert1.m_Pipe1.m_NextDev;
                    if (Dev2_1 != null) Dev2_1.m_UpstreamDev = null;
                    break;
                case DevType.ModeCvert2:
                    ModeCvert2 tempCvert2 = DelModeCvert as ModeCvert2;
                    BaseConnDev Dev2_2 = tempCvert2.m_Pipe1.m_NextDev;
                    BaseConnDev Dev3_2 = tempCvert2.m_Pipe2.m_NextDev;
                    // Two ports holding the same BranchCombined mark a merged pair: the unit below
                    // the branch is unlinked and the branch dropped, while an ordinary pair just
                    // has each occupant unlinked. The branch's m_ToIDU must hold a device here, as
                    // its upstream link is cleared without a test.
                    if (Dev2_2 == Dev3_2 && Dev2_2 is BranchCombined)
                    {
                        BranchCombined tempComBranch = Dev2_2 as BranchCombined;
                        tempComBranch.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(tempComBranch);
                    }
                    else
                    {
                        if (Dev2_2 != null)
                        {
                            Dev2_2.m_UpstreamDev = null;
                        }
                        if (Dev3_2 != null)
                        {
                            Dev3_2.m_UpstreamDev = null;
                        }
                    }
                    break;
                case DevType.ModeCvert4:
                    ModeCvert4 tempCvert4 = DelModeCvert as ModeCvert4;
                    BaseConnDev Dev2_4 = tempCvert4.m_Pipe1.m_NextDev;
                    BaseConnDev Dev3_4 = tempCvert4.m_Pipe2.m_NextDev;
                    BaseConnDev Dev4_4 = tempCvert4.m_Pipe3.m_NextDev;
                    BaseConnDev Dev5_4 = tempCvert4.m_Pipe4.m_NextDev;
                    // A four-port converter is handled as the pairs (1,2) and (3,4), each tested
                    // on its own for a shared combined branch.
                    if (Dev2_4 == Dev3_4 && Dev2_4 is BranchCombined)
                    {
                        BranchCombined tempComBranch = Dev2_4 as BranchCombined;
                        tempComBranch.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(tempComBranch);
                    }
                    else
                    {
                        if (Dev2_4 != null)
                        {
                            Dev2_4.m_UpstreamDev = null;
                        }
                        if (Dev3_4 != null)
                        {
                            Dev3_4.m_UpstreamDev = null;
                        }
                    }
                    if (Dev4_4 == Dev5_4 && Dev4_4 is BranchCombined)
                    {
                        BranchCombined tempComBranch = Dev4_4 as BranchCombined;
                        tempComBranch.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(tempComBranch);
                    }
                    else
                    {
                        if (Dev4_4 != null)
                        {
                            Dev4_4.m_UpstreamDev = null;
                        }
                        if (Dev5_4 != null)
                        {
                            Dev5_4.m_UpstreamDev = null;
                        }
                    }
                    break;
                case DevType.ModeCvert8:
                    ModeCvert8 tempCvert8 = DelModeCvert as ModeCvert8;
                    BaseConnDev Dev2_8 = tempCvert8.m_Pipe1.m_NextDev;
                    BaseConnDev Dev3_8 = tempCvert8.m_Pipe2.m_NextDev;
                    BaseConnDev Dev4_8 = tempCvert8.m_Pipe3.m_NextDev;
                    BaseConnDev Dev5_8 = tempCvert8.m_Pipe4.m_NextDev;
                    BaseConnDev Dev6_8 = tempCvert8.m_Pipe5.m_NextDev;
                    BaseConnDev Dev7_8 = tempCvert8.m_Pipe6.m_NextDev;
                    BaseConnDev Dev8_8 = tempCvert8.m_Pipe7.m_NextDev;
                    BaseConnDev Dev9_8 = tempCvert8.m_Pipe8.m_NextDev;
                    // Eight ports are handled as four independent pairs, (1,2), (3,4), (5,6) and
                    // (7,8), with the same merged-pair test as above.
                    if (Dev2_8 == Dev3_8 && Dev2_8 is BranchCombined)
                    {
                        BranchCombined tempComBranch = Dev2_8 as BranchCombined;
                        tempComBranch.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(tempComBranch);
                    }
                    else
                    {
                        if (Dev2_8 != null)
                        {
                            Dev2_8.m_UpstreamDev = null;
                        }
                        if (Dev3_8 != null)
                        {
                            Dev3_8.m_UpstreamDev = null;
                        }
                    }
                    if (Dev4_8 == Dev5_8 && Dev4_8 is BranchCombined)
                    {
                        BranchCombined tempComBranch = Dev4_8 as BranchCombined;
                        tempComBranch.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(tempComBranch);
                    }
                    else
                    {
                        if (Dev4_8 != null)
                        {
                            Dev4_8.m_UpstreamDev = null;
                        }
                        if (Dev5_8 != null)
                        {
                            Dev5_8.m_UpstreamDev = null;
                        }
                    }
                    if (Dev6_8 == Dev7_8 && Dev6_8 is BranchCombined)
                    {
                        BranchCombined tempComBranch = Dev6_8 as BranchCombined;
                        tempComBranch.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(tempComBranch);
                    }
                    else
                    {
                        if (Dev6_8 != null)
                        {
                            Dev6_8.m_UpstreamDev = null;
                        }
                        if (Dev7_8 != null)
                        {
                            Dev7_8.m_UpstreamDev = null;
                        }
                    }
                    if (Dev8_8 == Dev9_8 && Dev8_8 is BranchCombined)
                    {
                        BranchCombined tempComBranch = Dev8_8 as BranchCombined;
                        tempComBranch.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(tempComBranch);
                    }
                    else
                    {
                        if (Dev8_8 != null)
                        {
                            Dev8_8.m_UpstreamDev = null;
                        }
                        if (Dev9_8 != null)
                        {
                            Dev9_8.m_UpstreamDev = null;
                        }
                    }
                    break;
            }
            // The converter's slot upstream is one of three kinds: a Y branch leg found by
            // reference, the m_Pipe_Next of a converter before it in a series, or the main pipe;
            // any other upstream, including none, is left without a placeholder.
            if (DelModeCvert.m_UpstreamDev is BranchY)
            {
                BranchY tempB = DelModeCvert.m_UpstreamDev as BranchY;
                if (tempB.m_Pipe1.m_NextDev == DelModeCvert)
                {
                    tempB.m_Pipe1.m_NextDev = tempX;
                }
                else
                {
                    tempB.m_Pipe2.m_NextDev = tempX;
                }
                tempX.m_UpstreamDev = tempB;
            }
            else if (DelModeCvert.m_UpstreamDev is BaseModeCvert)
            {
                BaseModeCvert tempC = DelModeCvert.m_UpstreamDev as BaseModeCvert;
                tempC.m_Pipe_Next.m_NextDev = tempX;
                tempX.m_UpstreamDev = tempC;
            }
            else if (DelModeCvert.m_UpstreamDev is P_MainPipe)
            {
                P_MainPipe tempM = DelModeCvert.m_UpstreamDev as P_MainPipe;
                XDev tempXX = new XDev();
                tempM.m_Pipe.m_NextDev = tempXX;
                tempXX.m_UpstreamDev = tempM;
            }
            // The converter leaves the list before the relayout, which starts from tempX.
            m_obModeCvert.Remove(DelModeCvert);
            BaseConnDev downRoot1 = tempX.GetRoot();
            downRoot1.SetPosition_Idr(downRoot1.m_ReferPoisiton, true);
        }

        #endregion

        #region "XDev-替换"
        /// <summary>
        /// 判断X能不能被替换
        /// </summary>
        /// <param name="xDev"></param>
        /// <param name="ReplacedDev"></param>
        /// <returns></returns>
        public bool IsXDevCanBeReplace(XDev xDev, BaseConnDev ReplacedDev, Mes mes)
        {
            // Decides whether ReplacedDev may take the slot of xDev, appending message codes to
            // whatever mes already holds. IsReplace starts true and every rule is checked even
            // after one fails, so several codes can pile up. Any device may go onto a placeholder
            // hanging from the main pipe, and device types not listed below are always allowed.
            Boolean IsReplace = true;
            if (((xDev.m_UpstreamDev is P_MainPipe)) == false)
            {
                switch (ReplacedDev.m_DevType)
                {
                    case DevType.ModeCvert1:
                    case DevType.ModeCvert2:
                    case DevType.ModeCvert4:
                    case DevType.ModeCvert8:
                        BaseModeCvert tempModecvert = ReplacedDev as BaseModeCvert;
                        // Converter rules: IsModeCvertCanReplace must hold,
                        // IsOverModeCvertSeriesCounts adds P20025,
                        // IsOverModeCvertSeriesBranchCount adds P20026, IsExistModeCvertUpstream
                        // rejects, and IsOverModeCvertSeriesCapaLimit adds P20027. Two of the five
                        // rejections carry no message.
                        if (!PipingHelper.IsModeCvertCanReplace(xDev))
                        {
                            IsReplace = false;
                        }
                        if (PipingHelper.IsOverModeCvertSeriesCounts(xDev, tempModecvert))
                        {
                            mes.Add(MesType.Error, "P20025");
                            IsReplace = false;
                        }
                        if (PipingHelper.IsOverModeCvertSeriesBranchCount(xDev,tempModecvert))
                        {
                            mes.Add(MesType.Error, "P20026");
                            IsReplace = false;
                        }
                        if (PipingHelper.IsExistModeCvertUpstream(xDev))
                        {
                            IsReplace = false;
                        }
                        if (PipingHelper.IsOverModeCvertSeriesCapaLimit(this, xDev, ReplacedDev))
                        {
                            mes.Add(MesType.Error, "P20027");
                            IsReplace = false;
                        }
                        break;
                    case DevType.BranchY:
                        // A Y branch is refused when IsModeCvertPipeNextDev holds for the slot, or
                        // when both the upstream converter test on the slot and the downstream
                        // test on the branch hold; it must also pass both capacity checks against
                        // the converter directly above the slot.
                        if (PipingHelper.IsModeCvertPipeNextDev(xDev))
                        {
                            IsReplace = false;
                        }
                        else
                        {
                            BranchY tempBy = ReplacedDev as BranchY;
                            if (PipingHelper.IsExistModeCvertUpstream(xDev))
                            {
                                if (PipingHelper.IsExistModeCvertDownstream(tempBy))
                                {
                                    IsReplace = false;
                                }
                            }
                            // The capacity is summed over the subtree the new branch already
                            // carries, so a branch placed with units below it is checked with all
                            // of them.
                            Energy tempEnergy = HR_PipingSelectHelper.CalcDevTotalCapa(tempBy);
                            BaseModeCvert tempCC = xDev.m_UpstreamDev as BaseModeCvert;
                            if (HR_PipingCheckHelper.CheckModeCvertTotalCapOverLimit(tempCC, tempEnergy))
                            {
                                IsReplace = false;
                            }
                            if (HR_PipingCheckHelper.CheckModeCvertBranchCapOverLimit(xDev, tempEnergy))
                            {
                                IsReplace = false;
                            }
                        }
                        break;
                    case DevType.IDU:
                    case DevType.AHUKIT:
                        // Unit rules: the slot must not pass IsModeCvertPipeNextDev, the helper
                        // must find a converter-facing device above it, and capacity must be at
                        // most 28.14; a unit above the per-branch limit also needs room for a
                        // combined branch directly on a converter.
                        if (PipingHelper.IsModeCvertPipeNextDev(xDev))
                        {
                            IsReplace = false;
                        }
                        else
                        {
                            //如果是Modecvert的时候，插入分支
                            P_IDU tempPIDU = ReplacedDev as P_IDU;
                            BaseConnDev tempCvertBC = HR_PipingSelectHelper.FindDevConnModeCvertDirected(xDev);
                            // No converter-facing device above the slot rejects at once, with no
                            // message and without the later checks.
                            if (tempCvertBC == null) return false;
                            BaseModeCvert tempCC = tempCvertBC.m_UpstreamDev as BaseModeCvert;
                            Double branchMaxIDUCapa = tempCC.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue;
                            if (tempPIDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > 28.14)
                            {
                                IsReplace = false;
                            }
                            else
                            {
                                // Example: with a per-branch limit of 10, a unit of 16 satisfies
                                // 10 < 16 < 28.14 and needs a combined branch, which is refused
                                // when the helper's result is a Y branch; a unit of 8 skips this
                                // block.
                                if (branchMaxIDUCapa < tempPIDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue && tempPIDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue < 28.14)
                                {
                                    if (tempCvertBC is BranchY)
                                    {
                                        IsReplace = false;
                                    }
                                    else
                                    {
                                        // The converter found by FindRecentlyModeCvert must pass
                                        // IsEnoughCombinedBranch for this slot; finding none
                                        // refuses the unit.
                                        BaseModeCvert baseCvert = HR_PipingSelectHelper.FindRecentlyModeCvert(xDev.m_UpstreamDev);
                                        if (baseCvert != null)
                                        {
                                            IsReplace = HR_PipingSelectHelper.IsEnoughCombinedBranch(baseCvert, xDev);
                                        }
                                        else
                                        {
                                            IsReplace = false;
                                        }
                                    }
                                }
                                if (HR_PipingCheckHelper.CheckModeCvertTotalCapOverLimit(tempCC, tempPIDU.m_IDU.m_IDUInfo.m_douUnitCapa))
                                {
                                    IsReplace = false;
                                }
                                // Exceeding the per-branch limit refuses the unit only when the
                                // slot is not directly on a converter, since directly on a
                                // converter ReplaceXDev feeds such a unit through a new combined
                                // branch.
                                if (HR_PipingCheckHelper.CheckModeCvertBranchCapOverLimit(xDev, tempPIDU.m_IDU.m_IDUInfo.m_douUnitCapa))
                                {
                                    if (!(xDev.m_UpstreamDev is BaseModeCvert))
                                    {
                                        IsReplace = false;
                                    }
                                }
                            }

                            // The series capacity check runs for every unit past the through-pipe
                            // test, including ones already refused above, so P20027 can be added
                            // alongside other failures.
                            if (PipingHelper.IsOverModeCvertSeriesCapaLimit(this, xDev, ReplacedDev))
                            {
                                mes.Add(MesType.Error, "P20027");
                                IsReplace = false;
                            }
                        }
                        break;
                    default:
                        IsReplace = true;
                        break;
                }
            }
            return IsReplace;
        }

        /// <summary>
        /// 这个功能的函数由于没有Undo和Redo等功能，写的有点乱，接下来的过程由于图的问题，为了避免增加顺序不统一的情况
        /// 所以就不重写代码了。
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="ReplacedDev"></param>
        /// <returns></returns>
        public BaseConnDev ReplaceXDev(XDev Dev, BaseConnDev ReplacedDev)
        {
            // Places ReplacedDev where placeholder Dev is: the device takes Dev's position, an
            // overload is chosen by the device's runtime type, and the tree is laid out from the
            // returned root. The AHUKIT test comes before the P_IDU test because a P_AHUKIT is
            // also a P_IDU, as m_obIDU holding one shows; reversed, kits would miss their fresh
            // pipes. Each cast supplies the static type that makes the compiler pick the matching
            // overload.
            ReplacedDev.m_ReferPoisiton = new Point(Dev.m_ReferPoisiton.X, Dev.m_ReferPoisiton.Y);
            BaseConnDev returnRoot = null;
            if (ReplacedDev is BranchY)
            {
                BranchY temp1Y = ReplacedDev as BranchY;
                if (temp1Y != null)
                {
                    returnRoot = ReplaceXDev(Dev, temp1Y);
                }
            }
            else if (ReplacedDev.m_DevType == DevType.AHUKIT)
            {
                P_AHUKIT temp2AHU = ReplacedDev as P_AHUKIT;
                if (temp2AHU != null)
                {
                    // A kit placed through this path always gets new m_PipeLiquidToAHU and
                    // m_PipeGaseLowToAHU pipes, replacing any it carried.
                    temp2AHU.m_PipeLiquidToAHU = new CuPipe();
                    temp2AHU.m_PipeGaseLowToAHU = new CuPipe();
                    returnRoot = ReplaceXDev(Dev, temp2AHU);
                }
            }
            else if (ReplacedDev is P_IDU)
            {
                P_IDU destP_IDU = ReplacedDev as P_IDU;
                if (destP_IDU != null)
                {
                    returnRoot = ReplaceXDev(Dev, destP_IDU);
                }
            }
            else if (ReplacedDev is BaseModeCvert)
            {
                BaseModeCvert tempBModeCvert = ReplacedDev as BaseModeCvert;
                returnRoot = ReplaceXDev(Dev, tempBModeCvert);
            }

            returnRoot.SetPosition_Idr(returnRoot.m_ReferPoisiton, true);
            return returnRoot;
        }
        public BaseConnDev ReplaceAHUKIT(BaseConnDev Dev, BaseConnDev ReplacedDev)
        {
            // Puts an AHU kit where an existing device Dev stands. A throwaway placeholder copies
            // Dev's upstream link without being put on any pipe, and ReplaceAHUXDev finds Dev's
            // port by unit GUID rather than by placeholder reference. The kit takes Dev's position
            // and gets fresh connecting pipes before being linked.
            XDev tempX = new XDev();
            tempX.m_UpstreamDev = Dev.m_UpstreamDev;
            ReplacedDev.m_ReferPoisiton = new Point(Dev.m_ReferPoisiton.X, Dev.m_ReferPoisiton.Y);
            BaseConnDev returnRoot = null;
            P_AHUKIT temp2AHU = ReplacedDev as P_AHUKIT;
            if (temp2AHU != null)
            {
                temp2AHU.m_PipeLiquidToAHU = new CuPipe();
                temp2AHU.m_PipeGaseLowToAHU = new CuPipe();
                returnRoot = ReplaceAHUXDev(tempX, temp2AHU);
            }
            returnRoot.SetPosition_Idr(returnRoot.m_ReferPoisiton, true);
            return returnRoot;
        }
        public BaseConnDev ReplaceAHUXDev(XDev tempX, P_IDU IDU)
        {
            // Works like the P_IDU overload of ReplaceXDev, but ports are matched with IsPIDUEqual
            // against the wrapper already there. Example: if an old wrapper of unit G sits on port
            // 2 of a ModeCvert2 and the new kit also wraps G, port 2 is overwritten with the kit.
            // The unit's upstream link is set first so the converter search can climb from it.
            IDU.m_UpstreamDev = tempX.m_UpstreamDev;
            BaseConnDev tempBC = HR_PipingSelectHelper.FindDevConnModeCvertDirected(IDU);
            // Returns null when no converter-facing device is found, with the unit's upstream link
            // already set.
            if (tempBC == null) return null;
            BaseModeCvert tempCC = tempBC.m_UpstreamDev as BaseModeCvert;
            Energy branchMaxIDUCapa = tempCC.m_ModeConverter.m_MaxIDUCapaOfBranch;
            if (IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= branchMaxIDUCapa.CalcValue)
            {
                switch (tempX.m_UpstreamDev.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY temp1Y = tempX.m_UpstreamDev as BranchY;
                        if (IsPIDUEqual(temp1Y.m_Pipe1.m_NextDev, IDU))
                        {
                            temp1Y.m_Pipe1.m_NextDev = IDU;
                        }
                        if (IsPIDUEqual(temp1Y.m_Pipe2.m_NextDev, IDU))
                        {
                            temp1Y.m_Pipe2.m_NextDev = IDU;
                        }
                        break;
                    case DevType.ModeCvert1:
                        ModeCvert1 temp1Cvert1 = tempX.m_UpstreamDev as ModeCvert1;
                        temp1Cvert1.m_Pipe1.m_NextDev = IDU;
                        // The converter check runs after the port is filled, so it sees the new
                        // occupant.
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(temp1Cvert1);
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 temp1Cvert2 = tempX.m_UpstreamDev as ModeCvert2;
                        if (IsPIDUEqual(temp1Cvert2.m_Pipe1.m_NextDev, IDU))
                        {
                            temp1Cvert2.m_Pipe1.m_NextDev = IDU;
                        }
                        if (IsPIDUEqual(temp1Cvert2.m_Pipe2.m_NextDev, IDU))
                        {
                            temp1Cvert2.m_Pipe2.m_NextDev = IDU;
                        }
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(temp1Cvert2);
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 temp1Cvert4 = tempX.m_UpstreamDev as ModeCvert4;
                        if (IsPIDUEqual(temp1Cvert4.m_Pipe1.m_NextDev, IDU))
                        {
                            temp1Cvert4.m_Pipe1.m_NextDev = IDU;

                        }
                        else if (IsPIDUEqual(temp1Cvert4.m_Pipe2.m_NextDev, IDU))
                        {
                            temp1Cvert4.m_Pipe2.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(temp1Cvert4.m_Pipe3.m_NextDev, IDU))
                        {
                            temp1Cvert4.m_Pipe3.m_NextDev = IDU;
                        }
                        else
                        {
                            temp1Cvert4.m_Pipe4.m_NextDev = IDU;
                        }
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(temp1Cvert4);
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 temp1Cvert8 = tempX.m_UpstreamDev as ModeCvert8;
                        if (IsPIDUEqual(temp1Cvert8.m_Pipe1.m_NextDev, IDU))
                        {
                            temp1Cvert8.m_Pipe1.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(temp1Cvert8.m_Pipe2.m_NextDev, IDU))
                        {
                            temp1Cvert8.m_Pipe2.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(temp1Cvert8.m_Pipe3.m_NextDev, IDU))
                        {
                            temp1Cvert8.m_Pipe3.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(temp1Cvert8.m_Pipe4.m_NextDev, IDU))
                        {
                            temp1Cvert8.m_Pipe4.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(temp1Cvert8.m_Pipe5.m_NextDev, IDU))
                        {
                            temp1Cvert8.m_Pipe5.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(temp1Cvert8.m_Pipe6.m_NextDev, IDU))
                        {
                            temp1Cvert8.m_Pipe6.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(temp1Cvert8.m_Pipe7.m_NextDev, IDU))
                        {
                            temp1Cvert8.m_Pipe7.m_NextDev = IDU;
                        }
                        else
                        {
                            temp1Cvert8.m_Pipe8.m_NextDev = IDU;
                        }
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(temp1Cvert8);
                        break;
                }
            }
            else if (branchMaxIDUCapa.CalcValue < IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue && IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= 28.14)
            {
                //如果超过限制的话，判断是否已经有了合并分支
                switch (tempX.m_UpstreamDev.m_DevType)
                {
                    // For an oversize unit only an existing combined branch is reused: when the
                    // slot's upstream is a BranchYCombined, tempBC is read as that branch and its
                    // unit is overwritten if the GUIDs match; a Y branch or any other upstream
                    // changes nothing.
                    case DevType.BranchY:
                        break;
                    case DevType.BranchYCombined:
                        BranchCombined tempCombined = tempBC as BranchCombined;
                        if (IsPIDUEqual(tempCombined.m_ToIDU.m_NextDev, IDU))
                        {
                            tempCombined.m_ToIDU.m_NextDev = IDU;
                        }
                        break;
                }
            }

            // The root is found from the placeholder, whose upstream link still points into the
            // tree.
            BaseConnDev returnRoot = tempX.GetRoot();
            return returnRoot;
        }

        /// <summary>
        /// 如果传进来的IDU类型与模块的类型相符合则返回相等类型
        /// </summary>
        /// <param name="p_IDU"></param>
        /// <param name="iDU"></param>
        /// <returns></returns>
        private bool IsPIDUEqual(object p_IDU, P_IDU iDU)
        {
            // Matches wrappers by the GUID of the unit they wrap rather than by reference, so a
            // new wrapper of the same unit counts as equal; null, placeholders and other devices
            // give false.
            if (p_IDU is P_IDU)
            {
                if (((P_IDU)p_IDU).m_IDU.m_GuidSelf == iDU.m_IDU.m_GuidSelf)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 把XDev替换成IDU的操作。
        /// BaseConnDev的子类只有当插入规格与上游规格相同的设备的时候，才需要创建新的设备。
        /// 否则替换。
        /// </summary>
        /// <param name="tempX"></param>
        /// <param name="IDU"></param>
        /// <returns></returns>
        public BaseConnDev ReplaceXDev(XDev tempX, P_IDU IDU)
        {
            // Puts a unit wrapper on the slot of placeholder tempX. Its upstream link is set first
            // because the converter search starts from the unit. Within the per-branch limit the
            // unit takes the leg or port holding tempX; above it and at most 28.14, a two-, four-
            // or eight-port converter gets a new combined branch over the pair containing that
            // port, while a Y-branch or one-port upstream links it to no pipe. The root is
            // returned for the caller to lay out.
            IDU.m_UpstreamDev = tempX.m_UpstreamDev;
            BaseConnDev tempBC = HR_PipingSelectHelper.FindDevConnModeCvertDirected(IDU);
            // No converter-facing device above the slot returns null, with the unit's upstream
            // link already set.
            if (tempBC == null) return null;
            BaseModeCvert tempCC = tempBC.m_UpstreamDev as BaseModeCvert;
            Energy branchMaxIDUCapa = tempCC.m_ModeConverter.m_MaxIDUCapaOfBranch;
            if (IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= branchMaxIDUCapa.CalcValue)
            {
                switch (tempX.m_UpstreamDev.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY temp1Y = tempX.m_UpstreamDev as BranchY;
                        // Both legs are tested by reference to tempX, so only the leg holding it
                        // is changed.
                        if (temp1Y.m_Pipe1.m_NextDev == tempX)
                        {
                            temp1Y.m_Pipe1.m_NextDev = IDU;
                        }
                        if (temp1Y.m_Pipe2.m_NextDev == tempX)
                        {
                            temp1Y.m_Pipe2.m_NextDev = IDU;
                        }
                        break;
                    case DevType.ModeCvert1:
                        ModeCvert1 temp1Cvert1 = tempX.m_UpstreamDev as ModeCvert1;
                        temp1Cvert1.m_Pipe1.m_NextDev = IDU;
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(temp1Cvert1);
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 temp1Cvert2 = tempX.m_UpstreamDev as ModeCvert2;
                        if (temp1Cvert2.m_Pipe1.m_NextDev == tempX)
                        {
                            temp1Cvert2.m_Pipe1.m_NextDev = IDU;
                        }
                        if (temp1Cvert2.m_Pipe2.m_NextDev == tempX)
                        {
                            temp1Cvert2.m_Pipe2.m_NextDev = IDU;
                        }
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(temp1Cvert2);
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 temp1Cvert4 = tempX.m_UpstreamDev as ModeCvert4;
                        if (temp1Cvert4.m_Pipe1.m_NextDev == tempX)
                        {
                            temp1Cvert4.m_Pipe1.m_NextDev = IDU;

                        }
                        else if (temp1Cvert4.m_Pipe2.m_NextDev == tempX)
                        {
                            temp1Cvert4.m_Pipe2.m_NextDev = IDU;
                        }
                        else if (temp1Cvert4.m_Pipe3.m_NextDev == tempX)
                        {
                            temp1Cvert4.m_Pipe3.m_NextDev = IDU;
                        }
                        else
                        {
                            temp1Cvert4.m_Pipe4.m_NextDev = IDU;
                        }
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(temp1Cvert4);
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 temp1Cvert8 = tempX.m_UpstreamDev as ModeCvert8;
                        if (temp1Cvert8.m_Pipe1.m_NextDev == tempX)
                        {
                            temp1Cvert8.m_Pipe1.m_NextDev = IDU;
                        }
                        else if (temp1Cvert8.m_Pipe2.m_NextDev == tempX)
                        {
                            temp1Cvert8.m_Pipe2.m_NextDev = IDU;
                        }
                        else if (temp1Cvert8.m_Pipe3.m_NextDev == tempX)
                        {
                            temp1Cvert8.m_Pipe3.m_NextDev = IDU;
                        }
                        else if (temp1Cvert8.m_Pipe4.m_NextDev == tempX)
                        {
                            temp1Cvert8.m_Pipe4.m_NextDev = IDU;
                        }
                        else if (temp1Cvert8.m_Pipe5.m_NextDev == tempX)
                        {
                            temp1Cvert8.m_Pipe5.m_NextDev = IDU;
                        }
                        else if (temp1Cvert8.m_Pipe6.m_NextDev == tempX)
                        {
                            temp1Cvert8.m_Pipe6.m_NextDev = IDU;
                        }
                        else if (temp1Cvert8.m_Pipe7.m_NextDev == tempX)
                        {
                            temp1Cvert8.m_Pipe7.m_NextDev = IDU;
                        }
                        else
                        {
                            temp1Cvert8.m_Pipe8.m_NextDev = IDU;
                        }
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(temp1Cvert8);
                        break;
                }
            }
            else if (branchMaxIDUCapa.CalcValue < IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue && IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= 28.14)
            {
                //如果超过限制的话，判断是否已经有了合并分支
                switch (tempX.m_UpstreamDev.m_DevType)
                {
                    case DevType.BranchY:
                        break;
                    case DevType.ModeCvert2:
                        // A two-port converter's only pair is both its ports, so they are pointed
                        // at the new combined branch directly and the branch at the unit.
                        ModeCvert2 tempC2 = tempX.m_UpstreamDev as ModeCvert2;
                        BranchCombined tempC2Com = new BranchCombined();
                        IDU.m_UpstreamDev = tempC2Com;
                        tempC2Com.m_ToIDU.m_NextDev = IDU;
                        tempC2Com.m_UpstreamDev = tempC2;
                        tempC2.m_Pipe1.m_NextDev = tempC2Com;
                        tempC2.m_Pipe2.m_NextDev = tempC2Com;
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(tempC2);
                        m_obBranch.Add(tempC2Com);
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 tempC4 = tempX.m_UpstreamDev as ModeCvert4;
                        BranchCombined tempC4Com = new BranchCombined();
                        // On larger converters the pair is the one containing tempX's port, for
                        // example port 6 of a ModeCvert8 gives pair (5,6). FindCombineBranch
                        // receives the converter, both pair pipes, the unit and the new branch;
                        // only pair (1,2) gives the branch a position, one step right of the
                        // placeholder.
                        if (tempC4.m_Pipe1.m_NextDev == tempX)
                        {
                            tempC4Com.m_ReferPoisiton = new Point() { X = tempX.m_ReferPoisiton.X + 1, Y = tempX.m_ReferPoisiton.Y };
                            HR_PipingSelectHelper.FindCombineBranch(tempC4, tempC4.m_Pipe1, tempC4.m_Pipe2, IDU, tempC4Com);
                        }
                        else if (tempC4.m_Pipe2.m_NextDev == tempX)
                        {
                            tempC4Com.m_ReferPoisiton = new Point() { X = tempX.m_ReferPoisiton.X + 1, Y = tempX.m_ReferPoisiton.Y };
                            HR_PipingSelectHelper.FindCombineBranch(tempC4, tempC4.m_Pipe1, tempC4.m_Pipe2, IDU, tempC4Com);
                        }
                        else if (tempC4.m_Pipe3.m_NextDev == tempX)
                        {
                            HR_PipingSelectHelper.FindCombineBranch(tempC4, tempC4.m_Pipe3, tempC4.m_Pipe4, IDU, tempC4Com);
                        }
                        else
                        {
                            HR_PipingSelectHelper.FindCombineBranch(tempC4, tempC4.m_Pipe3, tempC4.m_Pipe4, IDU, tempC4Com);
                        }
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(tempC4);
                        // The combined branch joins m_obBranch so deletion and pipe collection can
                        // find it.
                        m_obBranch.Add(tempC4Com);
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 tempC8 = tempX.m_UpstreamDev as ModeCvert8;
                        BranchCombined tempC8Com = new BranchCombined();
                        if (tempC8.m_Pipe1.m_NextDev == tempX)
                        {
                            tempC8Com.m_ReferPoisiton = new Point() { X = tempX.m_ReferPoisiton.X + 1, Y = tempX.m_ReferPoisiton.Y };
                            HR_PipingSelectHelper.FindCombineBranch(tempC8, tempC8.m_Pipe1, tempC8.m_Pipe2, IDU, tempC8Com);
                        }
                        else if (tempC8.m_Pipe2.m_NextDev == tempX)
                        {
                            tempC8Com.m_ReferPoisiton = new Point() { X = tempX.m_ReferPoisiton.X + 1, Y = tempX.m_ReferPoisiton.Y };
                            HR_PipingSelectHelper.FindCombineBranch(tempC8, tempC8.m_Pipe1, tempC8.m_Pipe2, IDU, tempC8Com);
                        }
                        else if (tempC8.m_Pipe3.m_NextDev == tempX)
                        {
                            HR_PipingSelectHelper.FindCombineBranch(tempC8, tempC8.m_Pipe3, tempC8.m_Pipe4, IDU, tempC8Com);
                        }
                        else if (tempC8.m_Pipe4.m_NextDev == tempX)
                        {
                            HR_PipingSelectHelper.FindCombineBranch(tempC8, tempC8.m_Pipe3, tempC8.m_Pipe4, IDU, tempC8Com);
                        }
                        else if (tempC8.m_Pipe5.m_NextDev == tempX)
                        {
                            HR_PipingSelectHelper.FindCombineBranch(tempC8, tempC8.m_Pipe5, tempC8.m_Pipe6, IDU, tempC8Com);
                        }
                        else if (tempC8.m_Pipe6.m_NextDev == tempX)
                        {
                            HR_PipingSelectHelper.FindCombineBranch(tempC8, tempC8.m_Pipe5, tempC8.m_Pipe6, IDU, tempC8Com);
                        }
                        else if (tempC8.m_Pipe7.m_NextDev == tempX)
                        {
                            HR_PipingSelectHelper.FindCombineBranch(tempC8, tempC8.m_Pipe7, tempC8.m_Pipe8, IDU, tempC8Com);
                        }
                        else
                        {
                            HR_PipingSelectHelper.FindCombineBranch(tempC8, tempC8.m_Pipe7, tempC8.m_Pipe8, IDU, tempC8Com);
                        }
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(tempC8);
                        m_obBranch.Add(tempC8Com);
                        break;
                }
            }

            BaseConnDev returnRoot = tempX.GetRoot();
            return returnRoot;
        }

        public BaseConnDev ReplaceXDev(XDev tempX, BranchY branch)
        {
            // Links a Y branch into tempX's slot and sets the branch's upstream link to tempX's
            // upstream. Converter ports are matched by reference to tempX, and two-, four- and
            // eight-port converters then run their branch-use check, while a ModeCvert1 runs none.
            // Any other upstream, such as the main pipe, leaves the branch unlinked.
            switch (tempX.m_UpstreamDev.m_DevType)
            {
                case DevType.BranchY:
                    BranchY temp1Y = tempX.m_UpstreamDev as BranchY;
                    if (temp1Y.m_Pipe1.m_NextDev == tempX)
                    {
                        temp1Y.m_Pipe1.m_NextDev = branch;
                    }
                    if (temp1Y.m_Pipe2.m_NextDev == tempX)
                    {
                        temp1Y.m_Pipe2.m_NextDev = branch;
                    }
                    branch.m_UpstreamDev = tempX.m_UpstreamDev;
                    break;
                case DevType.ModeCvert1:
                    ModeCvert1 temp1Cvert1 = tempX.m_UpstreamDev as ModeCvert1;
                    branch.m_UpstreamDev = tempX.m_UpstreamDev;
                    temp1Cvert1.m_Pipe1.m_NextDev = branch;
                    break;
                case DevType.ModeCvert2:
                    ModeCvert2 temp1Cvert2 = tempX.m_UpstreamDev as ModeCvert2;
                    if (temp1Cvert2.m_Pipe1.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert2.m_Pipe1.m_NextDev = branch;
                    }
                    else if (temp1Cvert2.m_Pipe2.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert2.m_Pipe2.m_NextDev = branch;
                    }
                    PipingHelper.CheckModeCvertBranchUsedLessLimit(temp1Cvert2);
                    break;
                case DevType.ModeCvert4:
                    ModeCvert4 temp1Cvert4 = tempX.m_UpstreamDev as ModeCvert4;
                    if (temp1Cvert4.m_Pipe1.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert4.m_Pipe1.m_NextDev = branch;

                    }
                    else if (temp1Cvert4.m_Pipe2.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert4.m_Pipe2.m_NextDev = branch;
                    }
                    else if (temp1Cvert4.m_Pipe3.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert4.m_Pipe3.m_NextDev = branch;
                    }
                    else
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert4.m_Pipe4.m_NextDev = branch;
                    }
                    PipingHelper.CheckModeCvertBranchUsedLessLimit(temp1Cvert4);
                    break;
                case DevType.ModeCvert8:
                    ModeCvert8 temp1Cvert8 = tempX.m_UpstreamDev as ModeCvert8;
                    if (temp1Cvert8.m_Pipe1.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert8.m_Pipe1.m_NextDev = branch;
                    }
                    else if (temp1Cvert8.m_Pipe2.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert8.m_Pipe2.m_NextDev = branch;
                    }
                    else if (temp1Cvert8.m_Pipe3.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert8.m_Pipe3.m_NextDev = branch;
                    }
                    else if (temp1Cvert8.m_Pipe4.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert8.m_Pipe4.m_NextDev = branch;
                    }
                    else if (temp1Cvert8.m_Pipe5.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert8.m_Pipe5.m_NextDev = branch;
                    }
                    else if (temp1Cvert8.m_Pipe6.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert8.m_Pipe6.m_NextDev = branch;
                    }
                    else if (temp1Cvert8.m_Pipe7.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert8.m_Pipe7.m_NextDev = branch;
                    }
                    else
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert8.m_Pipe8.m_NextDev = branch;
                    }
                    PipingHelper.CheckModeCvertBranchUsedLessLimit(temp1Cvert8);
                    break;
            }
            BaseConnDev returnRoot = tempX.GetRoot();
            return returnRoot;
        }

        public BaseConnDev ReplaceXDev(XDev tempX, BaseModeCvert baseCvert)
        {
            // Links a converter into tempX's slot. Under a Y branch it takes the leg that held
            // tempX; under a converter it becomes that converter's successor on m_Pipe_Next
            // whichever port tempX was on. Any other upstream leaves it unlinked.
            if ((tempX.m_UpstreamDev) is BranchY)
            {
                BranchY temp1Y = tempX.m_UpstreamDev as BranchY;
                if (temp1Y.m_Pipe1.m_NextDev == tempX)
                {
                    temp1Y.m_Pipe1.m_NextDev = baseCvert;
                }
                if (temp1Y.m_Pipe2.m_NextDev == tempX)
                {
                    temp1Y.m_Pipe2.m_NextDev = baseCvert;
                }
                baseCvert.m_UpstreamDev = tempX.m_UpstreamDev;
            }
            else if ((tempX.m_UpstreamDev) is BaseModeCvert)
            {
                switch (tempX.m_UpstreamDev.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY temp1Y = tempX.m_UpstreamDev as BranchY;
                        if (temp1Y.m_Pipe1.m_NextDev == tempX)
                        {
                            temp1Y.m_Pipe1.m_NextDev = baseCvert;
                        }
                        if (temp1Y.m_Pipe2.m_NextDev == tempX)
                        {
                            temp1Y.m_Pipe2.m_NextDev = baseCvert;
                        }
                        baseCvert.m_UpstreamDev = tempX.m_UpstreamDev;
                        break;
                    case DevType.ModeCvert1:
                        ModeCvert1 temp1Cvert1 = tempX.m_UpstreamDev as ModeCvert1;
                        baseCvert.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert1.m_Pipe_Next.m_NextDev = baseCvert;
                        // The series connection check runs after the link so it sees the new
                        // successor.
                        PipingHelper.CheckModeCvertSeriesConnectionLimit(temp1Cvert1);
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 temp1Cvert2 = tempX.m_UpstreamDev as ModeCvert2;
                        baseCvert.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert2.m_Pipe_Next.m_NextDev = baseCvert;
                        PipingHelper.CheckModeCvertSeriesConnectionLimit(temp1Cvert2);
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 temp1Cvert4 = tempX.m_UpstreamDev as ModeCvert4;
                        baseCvert.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert4.m_Pipe_Next.m_NextDev = baseCvert;
                        PipingHelper.CheckModeCvertSeriesConnectionLimit(temp1Cvert4);
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 temp1Cvert8 = tempX.m_UpstreamDev as ModeCvert8;
                        baseCvert.m_UpstreamDev = tempX.m_UpstreamDev;
                        temp1Cvert8.m_Pipe_Next.m_NextDev = baseCvert;
                        PipingHelper.CheckModeCvertSeriesConnectionLimit(temp1Cvert8);
                        break;
                }
            }
            BaseConnDev returnRoot = tempX.GetRoot();
            return returnRoot;
        }

        #endregion

        #region  "管道各种计算方法"

        /// <summary>
        /// 计算内机到合并分支和分歧管的最大长度总和
        /// </summary>
        /// <param name="limitValue"></param>
        /// <param name="PathPipes">返回大于某个长度的管道的集合</param>
        /// <returns></returns>
        public double GetLengthIDU_BranchCombined_ModeCvert(double limitValue, List<BasePipe> PathPipes = null)
        {
            // Returns the longest pipe from a combined branch to its unit over all units, and
            // appends every such pipe longer than limitValue to PathPipes. Units not under a
            // combined branch count as 0. Example: pipes of 3, 7 and 12 with a limit of 10 give 12
            // and add only the 12 pipe. With PathPipes left null the list is local and the caller
            // gets only the number.
            double maxLength = 0.0;
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }

            foreach (P_IDU idu in m_obIDU)
            {
                double tempMaxLength = GetLengthIDU_BranchCombined_ModeCvert(idu, limitValue, PathPipes);
                if (tempMaxLength > maxLength)
                {
                    maxLength = tempMaxLength;
                }
            }
            return maxLength;
        }

        private double GetLengthIDU_BranchCombined_ModeCvert(P_IDU idu, double limitValue, List<BasePipe> PathPipes = null)
        {
            // Each test only asks whether a pair's first port holds some combined branch, not this
            // unit's, so on four- and eight-port converters the same m_ToIDU can be counted once
            // per merged pair. The maximum is unaffected, but PathPipes can receive the same pipe
            // more than once.
            double returnLength = 0.0;
            List<double> ltLengths = new List<double>();

            if (idu.m_UpstreamDev is BranchCombined)
            {
                BranchCombined bc = idu.m_UpstreamDev as BranchCombined;
                if (bc.m_UpstreamDev is ModeCvert2)
                {
                    ModeCvert2 modeCvert2 = bc.m_UpstreamDev as ModeCvert2;
                    if (modeCvert2.m_Pipe1.m_NextDev is BranchCombined && bc.m_ToIDU.m_NextDev is P_IDU)
                    {
                        ltLengths.Add(bc.m_ToIDU.m_douLength.CalcValue);
                        if (bc.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(bc.m_ToIDU);
                        }
                    }
                    returnLength = ltLengths.Max();
                }
                else if (bc.m_UpstreamDev is ModeCvert4)
                {
                    ModeCvert4 modeCvert4 = bc.m_UpstreamDev as ModeCvert4;

                    if (modeCvert4.m_Pipe1.m_NextDev is BranchCombined && bc.m_ToIDU.m_NextDev is P_IDU)
                    {
                        ltLengths.Add(bc.m_ToIDU.m_douLength.CalcValue);
                        if (bc.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(bc.m_ToIDU);
                        }
                    }
                    if (modeCvert4.m_Pipe3.m_NextDev is BranchCombined && bc.m_ToIDU.m_NextDev is P_IDU)
                    {
                        ltLengths.Add(bc.m_ToIDU.m_douLength.CalcValue);
                        if (bc.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(bc.m_ToIDU);
                        }
                    }
                    returnLength = ltLengths.Max();
                }
                else if (bc.m_UpstreamDev is ModeCvert8)
                {
                    ModeCvert8 modeCvert8 = bc.m_UpstreamDev as ModeCvert8;

                    if (modeCvert8.m_Pipe1.m_NextDev is BranchCombined && bc.m_ToIDU.m_NextDev is P_IDU)
                    {
                        ltLengths.Add(bc.m_ToIDU.m_douLength.CalcValue);
                        if (bc.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(bc.m_ToIDU);
                        }
                    }
                    if (modeCvert8.m_Pipe3.m_NextDev is BranchCombined && bc.m_ToIDU.m_NextDev is P_IDU)
                    {
                        ltLengths.Add(bc.m_ToIDU.m_douLength.CalcValue);
                        if (bc.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(bc.m_ToIDU);
                        }
                    }
                    if (modeCvert8.m_Pipe5.m_NextDev is BranchCombined && bc.m_ToIDU.m_NextDev is P_IDU)
                    {
                        ltLengths.Add(bc.m_ToIDU.m_douLength.CalcValue);
                        if (bc.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(bc.m_ToIDU);
                        }
                    }
                    if (modeCvert8.m_Pipe7.m_NextDev is BranchCombined && bc.m_ToIDU.m_NextDev is P_IDU)
                    {
                        ltLengths.Add(bc.m_ToIDU.m_douLength.CalcValue);
                        if (bc.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(bc.m_ToIDU);
                        }
                    }
                    returnLength = ltLengths.Max();
                }
            }
            return returnLength;
        }

        /// <summary>
        /// 获取第一个分支
        /// </summary>
        /// <returns></returns>
        public BaseConnDev GetIndoorFirstBranch()
        {
            // The first branch is a branch in m_obBranch fed by the main pipe; failing that, a
            // converter fed by it; null when nothing hangs from a main pipe.
            BaseConnDev returnDev = null;
            returnDev = m_obBranch.FirstOrDefault(item => item.m_UpstreamDev is P_MainPipe);
            if (returnDev == null)
            {
                returnDev = m_obModeCvert.FirstOrDefault(item => item.m_UpstreamDev is P_MainPipe);
            }
            return returnDev;
        }

        /// <summary>
        /// 同时返回最大的值
        /// </summary>
        /// <returns></returns>
        public void GetFirstBranchToAllIDUTotalLength(Dictionary<P_IDU, List<object>> dicIDUs)
        {
            // Fills dicIDUs with each reachable unit mapped to the ordered devices and pipes on
            // its path down from the first branch. dicIDUs must not already hold any of those
            // units, since Dictionary.Add throws on a duplicate key.
            BaseConnDev Root = GetIndoorFirstBranch();
            GetFirstBranchToAllIDUTotalLength(Root, new List<object>(), dicIDUs);
        }

        private void GetFirstBranchToAllIDUTotalLength(BaseConnDev Dev, List<object> ltDevs, Dictionary<P_IDU, List<object>> dicIDUs)
        {
            // Each fork copies the path list before its first leg's pipe is added, so every leg
            // ends with the shared prefix plus its own pipe. Example: Y branch B with units U1 and
            // U2 gives U1 the path [B, B.m_Pipe1] and U2 [B, B.m_Pipe2]. m_Pipe_Next is never
            // followed, and placeholders and unlisted types end a path without an entry.
            switch (Dev.m_DevType)
            {
                case DevType.IDU:
                case DevType.AHUKIT:
                    P_IDU tempI = Dev as P_IDU;
                    dicIDUs.Add(tempI, ltDevs);
                    break;
                case DevType.BranchY:
                    BranchY tempBy = Dev as BranchY;
                    ltDevs.Add(Dev);
                    var tempLt = new List<object>(ltDevs);
                    ltDevs.Add(tempBy.m_Pipe1);
                    tempLt.Add(tempBy.m_Pipe2);
                    GetFirstBranchToAllIDUTotalLength(tempBy.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    GetFirstBranchToAllIDUTotalLength(tempBy.m_Pipe2.m_NextDev, tempLt, dicIDUs);
                    break;
                case DevType.BranchYCombined:
                    BranchCombined tempBC = Dev as BranchCombined;
                    ltDevs.Add(Dev);
                    ltDevs.Add(tempBC.m_ToIDU);
                    GetFirstBranchToAllIDUTotalLength(tempBC.m_ToIDU.m_NextDev, ltDevs, dicIDUs);
                    break;
                case DevType.ModeCvert1:
                    ModeCvert1 tempC1 = Dev as ModeCvert1;
                    ltDevs.Add(Dev);
                    ltDevs.Add(tempC1.m_Pipe1);
                    GetFirstBranchToAllIDUTotalLength(tempC1.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    break;
                case DevType.ModeCvert2:
                    ModeCvert2 tempC2 = Dev as ModeCvert2;
                    ltDevs.Add(Dev);
                    // A merged pair is walked once through its combined branch, which adds itself
                    // and its m_ToIDU; the pair's port pipes are not put on the path.
                    if (tempC2.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(tempC2.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    }
                    else
                    {
                        var tempLt2 = new List<object>(ltDevs);
                        ltDevs.Add(tempC2.m_Pipe1);
                        tempLt2.Add(tempC2.m_Pipe2);
                        GetFirstBranchToAllIDUTotalLength(tempC2.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(tempC2.m_Pipe2.m_NextDev, tempLt2, dicIDUs);
                    }
                    break;
                case DevType.ModeCvert4:
                    ModeCvert4 tempC4 = Dev as ModeCvert4;
                    ltDevs.Add(Dev);
                    // The copies are taken after the converter is added, so every port path starts
                    // with the prefix and the converter; pair (1,2) keeps using ltDevs itself and
                    // the other pairs use the copies.
                    var tempLt4 = new List<object>(ltDevs);
                    var tempLt4_2 = new List<object>(ltDevs);
                    var tempLt4_3 = new List<object>(ltDevs);
                    if (tempC4.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(tempC4.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    }
                    else
                    {
                        ltDevs.Add(tempC4.m_Pipe1);
                        tempLt4.Add(tempC4.m_Pipe2);
                        GetFirstBranchToAllIDUTotalLength(tempC4.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(tempC4.m_Pipe2.m_NextDev, tempLt4, dicIDUs);
                    }
                    if (tempC4.m_Pipe3.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(tempC4.m_Pipe3.m_NextDev, tempLt4_2, dicIDUs);
                    }
                    else
                    {
                        tempLt4_2.Add(tempC4.m_Pipe3);
                        tempLt4_3.Add(tempC4.m_Pipe4);
                        GetFirstBranchToAllIDUTotalLength(tempC4.m_Pipe3.m_NextDev, tempLt4_2, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(tempC4.m_Pipe4.m_NextDev, tempLt4_3, dicIDUs);
                    }
                    break;
                case DevType.ModeCvert8:
                    ModeCvert8 tempC8 = Dev as ModeCvert8;
                    ltDevs.Add(Dev);
                    var tempLt8_1 = new List<object>(ltDevs);
                    var tempLt8_2 = new List<object>(ltDevs);
                    var tempLt8_3 = new List<object>(ltDevs);
                    var tempLt8_4 = new List<object>(ltDevs);
                    var tempLt8_5 = new List<object>(ltDevs);
                    var tempLt8_6 = new List<object>(ltDevs);
                    var tempLt8_7 = new List<object>(ltDevs);
                    if (tempC8.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(tempC8.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    }
                    else
                    {
                        ltDevs.Add(tempC8.m_Pipe1);
                        tempLt8_1.Add(tempC8.m_Pipe2);
                        GetFirstBranchToAllIDUTotalLength(tempC8.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(tempC8.m_Pipe2.m_NextDev, tempLt8_1, dicIDUs);
                    }
                    if (tempC8.m_Pipe3.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(tempC8.m_Pipe3.m_NextDev, tempLt8_2, dicIDUs);
                    }
                    else
                    {
                        tempLt8_2.Add(tempC8.m_Pipe3);
                        tempLt8_3.Add(tempC8.m_Pipe4);
                        GetFirstBranchToAllIDUTotalLength(tempC8.m_Pipe3.m_NextDev, tempLt8_2, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(tempC8.m_Pipe4.m_NextDev, tempLt8_3, dicIDUs);
                    }
                    if (tempC8.m_Pipe5.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(tempC8.m_Pipe5.m_NextDev, tempLt8_4, dicIDUs);
                    }
                    else
                    {
                        tempLt8_4.Add(tempC8.m_Pipe5);
                        tempLt8_5.Add(tempC8.m_Pipe6);
                        GetFirstBranchToAllIDUTotalLength(tempC8.m_Pipe5.m_NextDev, tempLt8_4, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(tempC8.m_Pipe6.m_NextDev, tempLt8_5, dicIDUs);
                    }
                    if (tempC8.m_Pipe7.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(tempC8.m_Pipe7.m_NextDev, tempLt8_6, dicIDUs);
                    }
                    else
                    {
                        tempLt8_6.Add(tempC8.m_Pipe7);
                        tempLt8_7.Add(tempC8.m_Pipe8);
                        GetFirstBranchToAllIDUTotalLength(tempC8.m_Pipe7.m_NextDev, tempLt8_6, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(tempC8.m_Pipe8.m_NextDev, tempLt8_7, dicIDUs);
                    }
                    break;
            }
        }

        /// <summary>
        /// 获取离连接分支最远或最近的内机的距离
        /// </summary>
        /// <param name="longLength"></param>
        /// <param name="Flag">0表示最近的，1表示最远的</param>
        /// <returns></returns>
        public double GetFarthestOrNearestIDULength(Dictionary<P_IDU, List<object>> dicIDUs, ref List<BasePipe> ltPipes, int LengthFlag, int Flag)
        {
            // Flag 1 picks the largest path length over all units, any other value the smallest;
            // LengthFlag goes on to CalcTotalLength. ltPipes is replaced by the winning path's
            // pipes, ties keep the first unit found, and an empty dicIDUs returns double.MinValue
            // or double.MaxValue with ltPipes left as passed.
            double returnValue = 0.0;
            if (Flag == 1)
            {
                returnValue = double.MinValue;
                foreach (P_IDU idu in dicIDUs.Keys)
                {
                    List<object> ltDevs = dicIDUs[idu];
                    List<BasePipe> ltBase = new List<BasePipe>();
                    double temp = CalcTotalLength(ltDevs, ltBase, LengthFlag);
                    if (temp > returnValue)
                    {
                        returnValue = temp;
                        ltPipes = ltBase;
                    }
                }
            }
            else
            {
                returnValue = double.MaxValue;
                foreach (P_IDU idu in dicIDUs.Keys)
                {
                    List<object> ltDevs = dicIDUs[idu];
                    List<BasePipe> ltBase = new List<BasePipe>();
                    double temp = CalcTotalLength(ltDevs, ltBase, LengthFlag);
                    if (temp < returnValue)
                    {
                        returnValue = temp;
                        ltPipes = ltBase;
                    }
                }
            }
            return returnValue;
        }


        private double CalcTotalLength(List<object> ltDevs, List<BasePipe> ltPipes, int LengthFlag)
        {
            // LengthFlag 0 sums the pipe lengths on the path; 1 also adds 0.5 per elbow, 0.5 per Y
            // or combined branch and each converter's IDU-port count; any other value gives 0.
            // Pipes go into ltPipes for 0 and 1. Example: [Y, pipe 4 with 2 elbows, ModeCvert2
            // with one IDU port, pipe 3] gives 7 for 0 and 0.5 + 5 + 1 + 3 = 9.5 for 1.
            double returnValue = 0.0;
            if (LengthFlag == 0)//真实距离
            {
                foreach (object obj in ltDevs)
                {
                    if (obj is BasePipe)
                    {
                        BasePipe tempP = obj as BasePipe;
                        returnValue += tempP.m_douLength.CalcValue;
                        ltPipes.Add(tempP);
                    }
                }
            }
            else if (LengthFlag == 1)
            {
                foreach (object obj in ltDevs)
                {
                    if (obj is BasePipe)
                    {
                        BasePipe tempP = obj as BasePipe;
                        returnValue += tempP.m_douLength.CalcValue;
                        // Example: a pipe of length 4 with 3 elbows contributes 4 + 1.5 = 5.5.
                        returnValue += (tempP.m_iElbows * 0.5);
                        ltPipes.Add(tempP);
                    }
                    else if (obj is BaseConnDev)
                    {
                        BaseConnDev tempDev = obj as BaseConnDev;
                        switch (tempDev.m_DevType)
                        {
                            case DevType.BranchY:
                            case DevType.BranchYCombined:
                                returnValue += 0.5;
                                break;
                            case DevType.ModeCvert1:
                                ModeCvert1 tempCvert1 = tempDev as ModeCvert1;
                                // The converter's full IDU-port count is added once per converter
                                // on the path, whichever port the path leaves by.
                                returnValue += CalcModeCvertEquivalLength(tempCvert1);
                                break;
                            case DevType.ModeCvert2:
                                ModeCvert2 tempCvert2 = tempDev as ModeCvert2;
                                returnValue += CalcModeCvertEquivalLength(tempCvert2);
                                break;
                            case DevType.ModeCvert4:
                                ModeCvert4 tempCvert4 = tempDev as ModeCvert4;
                                returnValue += CalcModeCvertEquivalLength(tempCvert4);
                                break;
                            case DevType.ModeCvert8:
                                ModeCvert8 tempCvert8 = tempDev as ModeCvert8;
                                returnValue += CalcModeCvertEquivalLength(tempCvert8);
                                break;
                        }
                    }
                }
            }
            return returnValue;
        }

        private double CalcModeCvertEquivalLength(ModeCvert1 Cvert)
        {
            // Each overload counts the converter's ports, all of them and not only the one on a
            // path, whose next device is DevType.IDU, at 1.0 each; AHU kits, placeholders and
            // combined branches do not count. Every port must hold a device, since m_DevType is
            // read without a null test.
            int Count = 0;
            if (Cvert.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            return Count * 1.0;
        }

        private double CalcModeCvertEquivalLength(ModeCvert2 Cvert)
        {
            int Count = 0;
            if (Cvert.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            if (Cvert.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            return Count * 1.0;
        }

        private double CalcModeCvertEquivalLength(ModeCvert4 Cvert)
        {
            // Example: a four-port converter feeding three units and holding one placeholder gives
            // 3.0.
            int Count = 0;
            if (Cvert.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            if (Cvert.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            if (Cvert.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            if (Cvert.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            return Count * 1.0;
        }

        private double CalcModeCvertEquivalLength(ModeCvert8 Cvert)
        {
            int Count = 0;
            if (Cvert.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            if (Cvert.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            if (Cvert.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            if (Cvert.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            if (Cvert.m_Pipe5.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            if (Cvert.m_Pipe6.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            if (Cvert.m_Pipe7.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            if (Cvert.m_Pipe8.m_NextDev.m_DevType == DevType.IDU)
            {
                Count++;
            }
            return Count * 1.0;
        }

        /// <summary>
        /// 从第一个分支到所有内机一共的长度
        /// </summary>
        /// <param name="Dev"></param>
        /// <returns></returns>
        private double CalcTotalLength(BaseConnDev Dev, int factor)
        {
            // Sums the pipes of the tree under Dev: a pipe ending at a unit counts in full, one
            // ending at a branch or converter counts times factor, and one ending at a placeholder
            // counts nothing. Example: a Y branch with a 2 leg to a unit and a 5 leg to a
            // ModeCvert1 whose 3 port feeds a unit gives 2 + 3 + 5 = 10 for factor 1 and 5 for
            // factor 0. m_Pipe_Next is not followed.
            double TotalLength = 0.0;
            switch (Dev.m_DevType)
            {
                case DevType.BranchY:
                    BranchY byr = Dev as BranchY;
                    double branchY1Length = CalcTotalLength(byr.m_Pipe1, factor);
                    double branchY2Length = CalcTotalLength(byr.m_Pipe2, factor);
                    TotalLength = branchY1Length + branchY2Length;
                    break;
                case DevType.ModeCvert1:
                    ModeCvert1 cvert1 = Dev as ModeCvert1;
                    TotalLength = CalcTotalLength(cvert1.m_Pipe1, factor);//距离
                    break;
                case DevType.ModeCvert2:
                    ModeCvert2 cvert2 = Dev as ModeCvert2;
                    TotalLength = CalcTotalLength_Cvert(cvert2.m_Pipe1, cvert2.m_Pipe2, factor);
                    break;
                case DevType.ModeCvert4:
                    ModeCvert4 cvert4 = Dev as ModeCvert4;
                    TotalLength += CalcTotalLength_Cvert(cvert4.m_Pipe1, cvert4.m_Pipe2, factor);
                    TotalLength += CalcTotalLength_Cvert(cvert4.m_Pipe3, cvert4.m_Pipe4, factor);
                    break;
                case DevType.ModeCvert8:
                    ModeCvert8 cvert8 = Dev as ModeCvert8;
                    TotalLength += CalcTotalLength_Cvert(cvert8.m_Pipe1, cvert8.m_Pipe2, factor);
                    TotalLength += CalcTotalLength_Cvert(cvert8.m_Pipe3, cvert8.m_Pipe4, factor);
                    TotalLength += CalcTotalLength_Cvert(cvert8.m_Pipe5, cvert8.m_Pipe6, factor);
                    TotalLength += CalcTotalLength_Cvert(cvert8.m_Pipe7, cvert8.m_Pipe8, factor);
                    break;
            }
            return TotalLength;
        }

        private double CalcTotalLength(CuPipe Pipe, int factor)
        {
            double TotalLength = 0.0;
            // A unit counts the pipe itself, a branch or converter its subtree plus the pipe times
            // factor, and a combined branch only its m_ToIDU, so the converter's port pipe into it
            // adds nothing.
            switch (Pipe.m_NextDev.m_DevType)
            {
                case DevType.IDU:
                case DevType.AHUKIT:
                    TotalLength = Pipe.m_douLength.CalcValue;
                    break;
                case DevType.BranchY:
                    BranchY byr = Pipe.m_NextDev as BranchY;
                    double branchY1Length = CalcTotalLength(byr.m_Pipe1, factor);
                    double branchY2Length = CalcTotalLength(byr.m_Pipe2, factor);
                    // Example with factor 2: a 3 pipe into a Y branch whose legs sum to 7
                    // contributes 7 + 6 = 13.
                    TotalLength = branchY1Length + branchY2Length + (Pipe.m_douLength.CalcValue * factor);
                    break;
                case DevType.BranchYCombined:
                    BranchCombined comBranch = Pipe.m_NextDev as BranchCombined;
                    TotalLength = CalcTotalLength(comBranch.m_ToIDU, factor);
                    break;
                case DevType.ModeCvert1:
                    ModeCvert1 cvert1 = Pipe.m_NextDev as ModeCvert1;
                    double cvert1Length = CalcTotalLength(cvert1.m_Pipe1, factor);
                    TotalLength = cvert1Length + (Pipe.m_douLength.CalcValue * factor);
                    break;
                case DevType.ModeCvert2:
                    ModeCvert2 cvert2 = Pipe.m_NextDev as ModeCvert2;
                    TotalLength = CalcTotalLength_Cvert(cvert2.m_Pipe1, cvert2.m_Pipe2, factor);
                    TotalLength += (Pipe.m_douLength.CalcValue * factor);
                    break;
                case DevType.ModeCvert4:
                    ModeCvert4 cvert4 = Pipe.m_NextDev as ModeCvert4;
                    TotalLength += CalcTotalLength_Cvert(cvert4.m_Pipe1, cvert4.m_Pipe2, factor);
                    TotalLength += CalcTotalLength_Cvert(cvert4.m_Pipe3, cvert4.m_Pipe4, factor);
                    TotalLength += (Pipe.m_douLength.CalcValue * factor);
                    break;
                case DevType.ModeCvert8:
                    ModeCvert8 cvert8 = Pipe.m_NextDev as ModeCvert8;
                    TotalLength += CalcTotalLength_Cvert(cvert8.m_Pipe1, cvert8.m_Pipe2, factor);
                    TotalLength += CalcTotalLength_Cvert(cvert8.m_Pipe3, cvert8.m_Pipe4, factor);
                    TotalLength += CalcTotalLength_Cvert(cvert8.m_Pipe5, cvert8.m_Pipe6, factor);
                    TotalLength += CalcTotalLength_Cvert(cvert8.m_Pipe7, cvert8.m_Pipe8, factor);
                    TotalLength += (Pipe.m_douLength.CalcValue * factor);
                    break;
            }
            return TotalLength;
        }

        private double CalcTotalLength_Cvert(CuPipe Pipe1, CuPipe Pipe2, int factor)
        {
            // Both ports of a merged pair point at the same combined branch, so only port 1 is
            // walked and its unit counted once; otherwise each port is walked.
            double TotalLength = 0.0;
            if (Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
            {
                TotalLength = CalcTotalLength(Pipe1, factor);
            }
            else
            {
                double Pipe1Length = CalcTotalLength(Pipe1, factor);
                double Pipe2Length = CalcTotalLength(Pipe2, factor);
                TotalLength = Pipe1Length + Pipe2Length;
            }
            return TotalLength;
        }

        /// <summary>
        /// 从第一个分支起，到最后一级IDU为止，一共的长度
        /// </summary>
        /// <returns></returns>
        public double CalcTotalLengthFromFirstBranch(int factor)
        {
            // Measured from the first branch down, so the pipe feeding the first branch is not
            // part of the total.
            double totalLength = 0.0;
            BaseConnDev baseConnDev = GetIndoorFirstBranch(); //取得首个分支
            totalLength = CalcTotalLength(baseConnDev, factor);
            return totalLength;
        }

        public double FirstBranchToFarestIDULength(int Flag)
        {
            // Flag here is the length mode handed on as LengthFlag, 0 plain or 1 equivalent, while
            // the farthest unit is always chosen; the winning path's pipes are computed and
            // discarded.
            double returnValue = 0.0;
            List<BasePipe> PathPipes = new List<BasePipe>();
            Dictionary<P_IDU, List<object>> dicIDUs = new Dictionary<P_IDU, List<object>>();

            GetFirstBranchToAllIDUTotalLength(dicIDUs);

            returnValue = GetFarthestOrNearestIDULength(dicIDUs, ref PathPipes, Flag, 1);
            return returnValue;
        }

        public double FirstBranchToFarestIDULength(int Flag, ref List<BasePipe> PathPipes)
        {
            // Same as the overload above but returns the farthest path's pipes through PathPipes;
            // a null list is replaced by an empty one, which stays empty when no unit is reached.
            double returnValue = 0.0;
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }

            Dictionary<P_IDU, List<object>> dicIDUs = new Dictionary<P_IDU, List<object>>();
            GetFirstBranchToAllIDUTotalLength(dicIDUs);
            returnValue = GetFarthestOrNearestIDULength(dicIDUs, ref PathPipes, Flag, 1);
            return returnValue;
        }

        public double FirstModeCvertSeriesFarestIDULength(int Flag, ref List<BasePipe> PathPipes)
        {
            // Measures from each series chain head instead of from the first branch, then picks
            // the farthest unit across all chains in the same length modes.
            double returnValue = 0.0;
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }

            Dictionary<P_IDU, List<object>> dicIDUs = new Dictionary<P_IDU, List<object>>();
            GetFirstModeCvertSeriesToAllIDUTotalLength(dicIDUs);
            returnValue = GetFarthestOrNearestIDULength(dicIDUs, ref PathPipes, Flag, 1);
            return returnValue;
        }

        private void GetFirstModeCvertSeriesToAllIDUTotalLength(Dictionary<P_IDU, List<object>> dicIDUs)
        {
            // A chain head is a Series converter whose upstream is not a converter, including one
            // with no upstream at all; converters further along a chain are reached only through
            // the walk.
            foreach (var item in m_obModeCvert)
            {
                if (item.m_ModeCvertType == ModeCvertType.Series && !(item.m_UpstreamDev is BaseModeCvert))
                {
                    GetFirstModeCvertSeriesToAllIDUTotalLength(item, new List<object>(), dicIDUs);
                }
            }
        }

        private void GetFirstModeCvertSeriesToAllIDUTotalLength(BaseConnDev Dev, List<object> ltDevs, Dictionary<P_IDU, List<object>> dicIDUs)
        {
            // Builds paths as GetFirstBranchToAllIDUTotalLength does, except that a Series
            // converter also sends a copy of the path, taken right after the converter, along
            // m_Pipe_Next. Example: head C1 with U1 on port 1 and C2 on m_Pipe_Next, whose port 1
            // feeds U2: U1 gets [C1, C1.m_Pipe1] and U2 gets [C1, C1.m_Pipe_Next, C2, C2.m_Pipe1].
            switch (Dev.m_DevType)
            {
                case DevType.IDU:
                case DevType.AHUKIT:
                    P_IDU tempI = Dev as P_IDU;
                    dicIDUs.Add(tempI, ltDevs);
                    break;
                case DevType.BranchY:
                    BranchY tempBy = Dev as BranchY;
                    ltDevs.Add(Dev);
                    var tempLt = new List<object>(ltDevs);
                    ltDevs.Add(tempBy.m_Pipe1);
                    tempLt.Add(tempBy.m_Pipe2);
                    GetFirstModeCvertSeriesToAllIDUTotalLength(tempBy.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    GetFirstModeCvertSeriesToAllIDUTotalLength(tempBy.m_Pipe2.m_NextDev, tempLt, dicIDUs);
                    break;
                case DevType.BranchYCombined:
                    BranchCombined tempBC = Dev as BranchCombined;
                    ltDevs.Add(Dev);
                    ltDevs.Add(tempBC.m_ToIDU);
                    GetFirstModeCvertSeriesToAllIDUTotalLength(tempBC.m_ToIDU.m_NextDev, ltDevs, dicIDUs);
                    break;
                case DevType.ModeCvert1:
                    ModeCvert1 tempC1 = Dev as ModeCvert1;
                    ltDevs.Add(Dev);
                    // The copy for m_Pipe_Next is taken before port 1's pipe is added, so the
                    // series path does not include that port pipe.
                    var tempLt1_2 = new List<object>(ltDevs);
                    ltDevs.Add(tempC1.m_Pipe1);
                    GetFirstModeCvertSeriesToAllIDUTotalLength(tempC1.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    if (tempC1.m_ModeCvertType == ModeCvertType.Series)
                    {
                        tempLt1_2.Add(tempC1.m_Pipe_Next);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC1.m_Pipe_Next.m_NextDev, tempLt1_2, dicIDUs);
                    }
                    break;
                case DevType.ModeCvert2:
                    ModeCvert2 tempC2 = Dev as ModeCvert2;
                    ltDevs.Add(Dev);
                    var tempLt2_1 = new List<object>(ltDevs);

                    if (tempC2.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC2.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    }
                    else
                    {
                        var tempLt2 = new List<object>(ltDevs);
                        ltDevs.Add(tempC2.m_Pipe1);
                        tempLt2.Add(tempC2.m_Pipe2);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC2.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC2.m_Pipe2.m_NextDev, tempLt2, dicIDUs);
                    }
                    if (tempC2.m_ModeCvertType == ModeCvertType.Series)
                    {
                        tempLt2_1.Add(tempC2.m_Pipe_Next);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC2.m_Pipe_Next.m_NextDev, tempLt2_1, dicIDUs);
                    }
                    break;
                case DevType.ModeCvert4:
                    ModeCvert4 tempC4 = Dev as ModeCvert4;
                    ltDevs.Add(Dev);
                    var tempLt4_1 = new List<object>(ltDevs);
                    var tempLt4_2 = new List<object>(ltDevs);
                    var tempLt4_3 = new List<object>(ltDevs);
                    var tempLt4_4 = new List<object>(ltDevs);
                    if (tempC4.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC4.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    }
                    else
                    {
                        ltDevs.Add(tempC4.m_Pipe1);
                        tempLt4_1.Add(tempC4.m_Pipe2);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC4.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC4.m_Pipe2.m_NextDev, tempLt4_1, dicIDUs);
                    }
                    if (tempC4.m_Pipe3.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC4.m_Pipe3.m_NextDev, tempLt4_2, dicIDUs);
                    }
                    else
                    {
                        tempLt4_2.Add(tempC4.m_Pipe3);
                        tempLt4_3.Add(tempC4.m_Pipe4);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC4.m_Pipe3.m_NextDev, tempLt4_2, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC4.m_Pipe4.m_NextDev, tempLt4_3, dicIDUs);
                    }
                    if (tempC4.m_ModeCvertType == ModeCvertType.Series)
                    {
                        tempLt4_4.Add(tempC4.m_Pipe_Next);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC4.m_Pipe_Next.m_NextDev, tempLt4_4, dicIDUs);
                    }
                    break;
                case DevType.ModeCvert8:
                    ModeCvert8 tempC8 = Dev as ModeCvert8;
                    ltDevs.Add(Dev);
                    var tempLt8_1 = new List<object>(ltDevs);
                    var tempLt8_2 = new List<object>(ltDevs);
                    var tempLt8_3 = new List<object>(ltDevs);
                    var tempLt8_4 = new List<object>(ltDevs);
                    var tempLt8_5 = new List<object>(ltDevs);
                    var tempLt8_6 = new List<object>(ltDevs);
                    var tempLt8_7 = new List<object>(ltDevs);
                    var tempLt8_9 = new List<object>(ltDevs);
                    if (tempC8.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    }
                    else
                    {
                        ltDevs.Add(tempC8.m_Pipe1);
                        tempLt8_1.Add(tempC8.m_Pipe2);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe2.m_NextDev, tempLt8_1, dicIDUs);
                    }
                    if (tempC8.m_Pipe3.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe3.m_NextDev, tempLt8_2, dicIDUs);
                    }
                    else
                    {
                        tempLt8_2.Add(tempC8.m_Pipe3);
                        tempLt8_3.Add(tempC8.m_Pipe4);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe3.m_NextDev, tempLt8_2, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe4.m_NextDev, tempLt8_3, dicIDUs);
                    }
                    if (tempC8.m_Pipe5.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe5.m_NextDev, tempLt8_4, dicIDUs);
                    }
                    else
                    {
                        tempLt8_4.Add(tempC8.m_Pipe5);
                        tempLt8_5.Add(tempC8.m_Pipe6);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe5.m_NextDev, tempLt8_4, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe6.m_NextDev, tempLt8_5, dicIDUs);
                    }
                    if (tempC8.m_Pipe7.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe7.m_NextDev, tempLt8_6, dicIDUs);
                    }
                    else
                    {
                        tempLt8_6.Add(tempC8.m_Pipe7);
                        tempLt8_7.Add(tempC8.m_Pipe8);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe7.m_NextDev, tempLt8_6, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe8.m_NextDev, tempLt8_7, dicIDUs);
                    }
                    if (tempC8.m_ModeCvertType == ModeCvertType.Series)
                    {
                        tempLt8_9.Add(tempC8.m_Pipe_Next);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(tempC8.m_Pipe_Next.m_NextDev, tempLt8_9, dicIDUs);
                    }
                    break;
            }
        }

        public double BetweenModeCvertSeriesMaxLength(ref List<BasePipe> PathPipes)
        {
            // Looks at most two links down from each converter not fed by a converter: a successor
            // with its own converter successor counts both m_Pipe_Next lengths, otherwise only the
            // first. Example: C1 to C2 over 6 and C2 to C3 over 4 gives 10. PathPipes is cleared
            // and refilled only when a longer chain is found, so with no chains it stays as passed
            // and 0 is returned.
            double returnValue = 0.0;
            double length = 0;
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }

            foreach (var cvert in m_obModeCvert)
            {
                if (!(cvert.m_UpstreamDev is BaseModeCvert))
                {
                    if (cvert.m_Pipe_Next.m_NextDev is BaseModeCvert)
                    {
                        BaseModeCvert temp1Cvert = cvert.m_Pipe_Next.m_NextDev as BaseModeCvert;
                        if (temp1Cvert.m_Pipe_Next.m_NextDev is BaseModeCvert)
                        {
                            length = cvert.m_Pipe_Next.m_douLength.CalcValue + temp1Cvert.m_Pipe_Next.m_douLength.CalcValue;
                            if (length > returnValue)
                            {
                                PathPipes.Clear();
                                returnValue = length;
                                PathPipes.Add(cvert.m_Pipe_Next);
                                PathPipes.Add(temp1Cvert.m_Pipe_Next);
                            }
                        }
                        else
                        {
                            length = cvert.m_Pipe_Next.m_douLength.CalcValue;
                            if (length > returnValue)
                            {
                                PathPipes.Clear();
                                returnValue = length;
                                PathPipes.Add(cvert.m_Pipe_Next);
                            }
                        }
                    }
                }
            }
            return returnValue;
        }

        public double ModeCvertSeriesMaxFall(List<BaseConnDev> ModeCverts = null)
        {
            if (ModeCverts == null)
            {
                ModeCverts = new List<BaseConnDev>();
            }
            double returnValue = 0.0;
            double length = 0.0;

            // From each converter not fed by a converter, compares m_douFailToODU across up to
            // three converters in the chain, pairs (first, second), (second, third) and (first,
            // third), and keeps the largest absolute difference with its pair. Example: values 2,
            // -1 and 5 give 3, 6 and 3, so the result is 6 with the second and third converters.
            foreach (BaseModeCvert cvert in m_obModeCvert)
            {
                if (!(cvert.m_UpstreamDev is BaseModeCvert))
                {
                    if (cvert.m_Pipe_Next.m_NextDev is BaseModeCvert)
                    {
                        BaseModeCvert temp1Cvert = cvert.m_Pipe_Next.m_NextDev as BaseModeCvert;
                        length = Math.Abs((cvert.m_douFailToODU.CalcValue - temp1Cvert.m_douFailToODU.CalcValue));
                        if (length > returnValue)
                        {
                            returnValue = length;
                            ModeCverts.Clear();
                            ModeCverts.Add(cvert);
                            ModeCverts.Add(temp1Cvert);
                        }
                        if (temp1Cvert.m_Pipe_Next.m_NextDev is BaseModeCvert)
                        {
                            BaseModeCvert temp2Cvert = temp1Cvert.m_Pipe_Next.m_NextDev as BaseModeCvert;
                            length = Math.Abs((temp1Cvert.m_douFailToODU.CalcValue - temp2Cvert.m_douFailToODU.CalcValue));
                            if (length > returnValue)
                            {
                                returnValue = length;
                                ModeCverts.Clear();
                                ModeCverts.Add(temp1Cvert);
                                ModeCverts.Add(temp2Cvert);
                            }
                            length = Math.Abs(cvert.m_douFailToODU.CalcValue - temp2Cvert.m_douFailToODU.CalcValue);
                            if (length > returnValue)
                            {
                                returnValue = length;
                                ModeCverts.Clear();
                                ModeCverts.Add(cvert);
                                ModeCverts.Add(temp2Cvert);
                            }
                        }
                    }
                }
            }
            return returnValue;
        }

        public double MaxFall_IDU_ODU_Above(List<BaseConnDev> IDUs = null)
        {
            if (IDUs == null)
            {
                IDUs = new List<BaseConnDev>();
            }
            double returnValue = 0.0;
            double length = 0.0;
            // Largest positive m_douFailToODU among the units; the search starts at 0, so with no
            // unit above 0 the result is 0 and IDUs is left untouched. Ties keep the first unit,
            // and a null IDUs gets a local list the caller never sees.
            for (int i = 0; i < m_obIDU.Count; i++)
            {
                length = m_obIDU[i].m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue;
                if (length > returnValue)
                {
                    returnValue = length;
                    IDUs.Clear();
                    IDUs.Add(m_obIDU[i]);
                }
            }
            return returnValue;
        }

        public double MaxFall_IDU_ODU_Below(List<BaseConnDev> IDUs = null)
        {
            if (IDUs == null)
            {
                IDUs = new List<BaseConnDev>();
            }
            // Mirror of the search above for the most negative value; with no unit below 0 the
            // result is 0.
            double returnValue = 0.0;
            double length = 0.0;
            for (int i = 0; i < m_obIDU.Count; i++)
            {
                length = m_obIDU[i].m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue;
                if (length < returnValue)
                {
                    returnValue = length;
                    IDUs.Clear();
                    IDUs.Add(m_obIDU[i]);
                }
            }
            return returnValue;
        }

        public double MaxFall_IDUs(List<BaseConnDev> IDUs)
        {
            if (IDUs == null)
            {
                IDUs = new List<BaseConnDev>();
            }
            // Compares every pair of units once, n(n-1)/2 comparisons, keeping the pair with the
            // largest absolute difference of m_douFailToODU. Example: values -3, 2 and 8 give 11
            // for the pair (-3, 8). Fewer than two units give 0 and leave IDUs as passed.
            double returnValue = 0.0;
            double length;
            for (int i = 0; i < m_obIDU.Count; i++)
            {
                for (int j = i + 1; j < m_obIDU.Count; j++)
                {
                    P_IDU idu1, idu2;
                    idu1 = m_obIDU[i];
                    idu2 = m_obIDU[j];
                    length = Math.Abs(idu1.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue - idu2.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue);
                    if (length > returnValue)
                    {
                        returnValue = length;
                        IDUs.Clear();
                        IDUs.Add(idu1);
                        IDUs.Add(idu2);
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// 获取到内机的图纸
        /// </summary>
        /// <returns></returns>
        public List<CuPipe> GetConnIDUPipe()
        {
            // Collects pipes that end at a unit or converter: Y and T branch legs chosen by
            // CheckNextDev, every combined branch's m_ToIDU whatever it feeds, converter ports
            // whose next device is DevType.IDU exactly, and through pipes chosen by CheckNextDev.
            // AHU kits match neither test, and every converter port must hold a device, since its
            // type is read without a test.
            List<CuPipe> p = new List<CuPipe>();
            foreach (var item in m_obBranch)
            {
                switch (item.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY branchY = item as BranchY;
                        if (CheckNextDev(branchY.m_Pipe1))
                        {
                            p.Add(branchY.m_Pipe1);
                        }
                        if (CheckNextDev(branchY.m_Pipe2))
                        {
                            p.Add(branchY.m_Pipe2);
                        }
                        break;
                    case DevType.BranchYCombined:
                        BranchCombined branchCombined = item as BranchCombined;
                        p.Add(branchCombined.m_ToIDU);
                        break;
                    case DevType.BranchT4:
                        BranchT4 branchT4 = item as BranchT4;
                        if (CheckNextDev(branchT4.m_Pipe1))
                        {
                            p.Add(branchT4.m_Pipe1);
                        }
                        if (CheckNextDev(branchT4.m_Pipe2))
                        {
                            p.Add(branchT4.m_Pipe2);
                        }
                        if (CheckNextDev(branchT4.m_Pipe3))
                        {
                            p.Add(branchT4.m_Pipe3);
                        }
                        if (CheckNextDev(branchT4.m_Pipe4))
                        {
                            p.Add(branchT4.m_Pipe4);
                        }
                        break;
                    case DevType.BranchT8:
                        BranchT8 branchT8 = item as BranchT8;
                        if (CheckNextDev(branchT8.m_Pipe1))
                        {
                            p.Add(branchT8.m_Pipe1);
                        }
                        if (CheckNextDev(branchT8.m_Pipe2))
                        {
                            p.Add(branchT8.m_Pipe2);
                        }
                        if (CheckNextDev(branchT8.m_Pipe3))
                        {
                            p.Add(branchT8.m_Pipe3);
                        }
                        if (CheckNextDev(branchT8.m_Pipe4))
                        {
                            p.Add(branchT8.m_Pipe4);
                        }
                        if (CheckNextDev(branchT8.m_Pipe5))
                        {
                            p.Add(branchT8.m_Pipe5);
                        }
                        if (CheckNextDev(branchT8.m_Pipe6))
                        {
                            p.Add(branchT8.m_Pipe6);
                        }
                        if (CheckNextDev(branchT8.m_Pipe7))
                        {
                            p.Add(branchT8.m_Pipe7);
                        }
                        if (CheckNextDev(branchT8.m_Pipe8))
                        {
                            p.Add(branchT8.m_Pipe8);
                        }
                        break;
                }
            }
            foreach (var item in m_obModeCvert)
            {
                switch (item.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 modeCvert1 = item as ModeCvert1;
                        if (modeCvert1.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert1.m_Pipe1);
                        }
                        if (CheckNextDev(modeCvert1.m_Pipe_Next))
                        {
                            p.Add(modeCvert1.m_Pipe_Next);
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 modeCvert2 = item as ModeCvert2;
                        if (modeCvert2.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert2.m_Pipe1);
                        }
                        if (modeCvert2.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert2.m_Pipe2);
                        }
                        if (CheckNextDev(modeCvert2.m_Pipe_Next))
                        {
                            p.Add(modeCvert2.m_Pipe_Next);
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 modeCvert4 = item as ModeCvert4;
                        if (modeCvert4.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert4.m_Pipe1);
                        }
                        if (modeCvert4.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert4.m_Pipe2);
                        }
                        if (modeCvert4.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert4.m_Pipe3);
                        }
                        if (modeCvert4.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert4.m_Pipe4);
                        }
                        if (CheckNextDev(modeCvert4.m_Pipe_Next))
                        {
                            p.Add(modeCvert4.m_Pipe_Next);
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 modeCvert8 = item as ModeCvert8;
                        if (modeCvert8.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert8.m_Pipe1);
                        }
                        if (modeCvert8.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert8.m_Pipe2);
                        }
                        if (modeCvert8.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert8.m_Pipe3);
                        }
                        if (modeCvert8.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert8.m_Pipe4);
                        }
                        if (modeCvert8.m_Pipe5.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert8.m_Pipe5);
                        }
                        if (modeCvert8.m_Pipe6.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert8.m_Pipe6);
                        }
                        if (modeCvert8.m_Pipe7.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert8.m_Pipe7);
                        }
                        if (modeCvert8.m_Pipe8.m_NextDev.m_DevType == DevType.IDU)
                        {
                            p.Add(modeCvert8.m_Pipe8);
                        }
                        if (CheckNextDev(modeCvert8.m_Pipe_Next))
                        {
                            p.Add(modeCvert8.m_Pipe_Next);
                        }
                        break;
                }
            }
            return p;
        }

        private bool CheckNextDev(CuPipe cupie)
        {
            // True only for a pipe ending at an IDU or at a converter of any size; a null end,
            // placeholders, branches and AHU kits give false.
            if (cupie.m_NextDev == null)
                return false;
            if (cupie.m_NextDev.m_DevType != DevType.IDU && cupie.m_NextDev.m_DevType != DevType.ModeCvert1 && cupie.m_NextDev.m_DevType != DevType.ModeCvert2 &&
                cupie.m_NextDev.m_DevType != DevType.ModeCvert4 && cupie.m_NextDev.m_DevType != DevType.ModeCvert8)
                return false;

            return true;
        }

        public List<CuPipe> GetAllPipes()
        {
            // Collects every pipe the layout owns: both legs of each Y branch whatever they feed,
            // each Series converter's m_Pipe_Next, a ModeCvert1's port, other converters' ports
            // through AddPipe_ModeCvert, the pipe of each BlockValve1 in m_obBlockValve, and each
            // AHU kit's two connecting pipes. Combined branches add nothing from m_obBranch; their
            // m_ToIDU arrives through AddPipe_ModeCvert, so it is listed once.
            List<CuPipe> p = new List<CuPipe>();
            foreach (var item in m_obBranch)
            {
                switch (item.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY branchY = item as BranchY;
                        p.Add(branchY.m_Pipe1);
                        p.Add(branchY.m_Pipe2);
                        break;
                    case DevType.BranchYCombined:
                        break;
                }
            }
            foreach (var item in m_obModeCvert)
            {
                if (item.m_ModeCvertType == ModeCvertType.Series)
                {
                    p.Add(item.m_Pipe_Next);
                }
                switch (item.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 modeCvert1 = item as ModeCvert1;
                        p.Add(modeCvert1.m_Pipe1);
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 modeCvert2 = item as ModeCvert2;
                        AddPipe_ModeCvert(p, modeCvert2.m_Pipe1, modeCvert2.m_Pipe2);
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 modeCvert4 = item as ModeCvert4;
                        AddPipe_ModeCvert(p, modeCvert4.m_Pipe1, modeCvert4.m_Pipe2);
                        AddPipe_ModeCvert(p, modeCvert4.m_Pipe3, modeCvert4.m_Pipe4);
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 modeCvert8 = item as ModeCvert8;
                        AddPipe_ModeCvert(p, modeCvert8.m_Pipe1, modeCvert8.m_Pipe2);
                        AddPipe_ModeCvert(p, modeCvert8.m_Pipe3, modeCvert8.m_Pipe4);
                        AddPipe_ModeCvert(p, modeCvert8.m_Pipe5, modeCvert8.m_Pipe6);
                        AddPipe_ModeCvert(p, modeCvert8.m_Pipe7, modeCvert8.m_Pipe8);
                        break;
                }
            }
            foreach (var item in m_obBlockValve)
            {
                switch (item.m_DevType)
                {
                    case DevType.BlockValveStandard:
                        break;
                    case DevType.BlockValve1:
                        BlockValve1 blockValve1 = item as BlockValve1;
                        p.Add(blockValve1.m_Pipe1);
                        break;
                    case DevType.BlockValve2:
                        break;
                    case DevType.BlockValve4:
                        break;
                    case DevType.BlockValve8:
                        break;
                }
            }
            foreach (var item in m_obIDU)
            {
                switch (item.m_DevType)
                {
                    case DevType.AHUKIT:
                        P_AHUKIT pAHUKIT = item as P_AHUKIT;
                        p.Add(pAHUKIT.m_PipeLiquidToAHU);
                        p.Add(pAHUKIT.m_PipeGaseLowToAHU);
                        break;
                }
            }

            return p;
        }

        /// <summary>
        /// 如果有合并分支
        /// </summary>
        /// <param name="Pipe1"></param>
        private void AddPipe_ModeCvert(List<CuPipe> Pipes, CuPipe Pipe1, CuPipe Pipe2)
        {
            // A merged pair contributes only its combined branch's m_ToIDU, once; otherwise each
            // port pipe is added unless it ends at a placeholder. Both ports must hold a device,
            // as their types are read without a test.
            if (Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
            {
                BranchCombined branch = Pipe1.m_NextDev as BranchCombined;
                Pipes.Add(branch.m_ToIDU);
            }
            else
            {
                if (Pipe1.m_NextDev.m_DevType != DevType.XDev) Pipes.Add(Pipe1);
                if (Pipe2.m_NextDev.m_DevType != DevType.XDev) Pipes.Add(Pipe2);
            }
        }
        #endregion

        #region "获取距离"
        /// <summary>
        /// 取得距离内机的长度
        /// </summary>
        /// <param name="IDU"></param>
        /// <param name="IsNearestBranch"></param>
        /// <param name="IsIncludeMainPipe"></param>
        /// <param name="IsEquiveLength"></param>
        /// <returns></returns>
        public double GetLengthFromIDUToOtherUnit(P_IDU IDU, bool IsNearestBranch, bool IsIncludeMainPipe, bool IsEquiveLength)
        {
            // Starts the upward walk at the unit's direct upstream device. IsNearestBranch stops
            // after the first device, IsIncludeMainPipe adds the main pipe when the walk reaches
            // it, and IsEquiveLength adds 0.5 per elbow, 0.5 per Y or combined branch and each
            // converter's IDU-port count.
            return GetLengthFromIDUToOtherUnit(IDU, IDU.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);

        }

        private double GetLengthFromIDUToOtherUnit(BaseConnDev Dev, BaseConnDev UpstreamDev, bool IsNearestBranch, bool IsIncludeMainPipe, bool IsEquiveLength)
        {
            // Adds the pipe from UpstreamDev down to Dev and, unless IsNearestBranch, recurses
            // with UpstreamDev as the new Dev; a null or unlisted upstream ends the walk with 0.
            // Example: a unit on a ModeCvert1 port of 3 with 2 elbows, the converter on a Y leg of
            // 5, the Y on a main pipe of 10: nearest and plain gives 3, full and plain with main
            // pipe 18, full equivalent with main pipe (3 + 1 + 1) + (5 + 0.5) + 10 = 20.5.
            double TotalLength = 0.0;
            if (UpstreamDev == null)
            {
                return 0;
            }
            switch (UpstreamDev.m_DevType)
            {
                case DevType.BranchYCombined:
                    BranchCombined tempC = UpstreamDev as BranchCombined;
                    // For a combined branch the pipe counted is its m_ToIDU; one level up, the
                    // converter's ports into the branch are skipped, so the merged link is counted
                    // once.
                    TotalLength += tempC.m_ToIDU.m_douLength.CalcValue;
                    if (IsEquiveLength)
                    {
                        TotalLength += 0.5;//分支
                        TotalLength += (tempC.m_ToIDU.m_iElbows * 0.5);
                    }
                    if (IsNearestBranch == false)
                    {
                        TotalLength += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                    }
                    break;
                case DevType.BranchY:
                    BranchY tempBranchY = UpstreamDev as BranchY;
                    // The leg is matched by reference to Dev, and in equivalent mode the branch's
                    // 0.5 is added whichever leg matched.
                    if (tempBranchY.m_Pipe1.m_NextDev == Dev)
                    {
                        TotalLength += tempBranchY.m_Pipe1.m_douLength.CalcValue;
                        if (IsEquiveLength)
                        {
                            TotalLength += (tempBranchY.m_Pipe1.m_iElbows * 0.5);
                        }
                    }
                    if (tempBranchY.m_Pipe2.m_NextDev == Dev)
                    {
                        TotalLength += tempBranchY.m_Pipe2.m_douLength.CalcValue;
                        if (IsEquiveLength)
                        {
                            TotalLength += (tempBranchY.m_Pipe2.m_iElbows * 0.5);
                        }
                    }
                    if (IsEquiveLength)
                    {
                        TotalLength += 0.5;//分支
                    }
                    if (IsNearestBranch == false)
                    {
                        TotalLength += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                    }
                    break;
                case DevType.ModeCvert1:
                    ModeCvert1 tempCvert1 = UpstreamDev as ModeCvert1;
                    TotalLength += tempCvert1.m_Pipe1.m_douLength.CalcValue;
                    if (IsEquiveLength)
                    {
                        TotalLength += (tempCvert1.m_Pipe1.m_iElbows * 0.5);
                        TotalLength += CalcModeCvertEquivalLength(tempCvert1);
                    }
                    if (IsNearestBranch == false)
                    {
                        TotalLength += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                    }
                    break;
                case DevType.ModeCvert2:
                    ModeCvert2 tempCvert2 = UpstreamDev as ModeCvert2;
                    // When Dev is a combined branch no port pipe is added, since both ports of its
                    // pair point at it and its m_ToIDU was counted one level down.
                    if (Dev is BranchCombined == false)
                    {
                        if (tempCvert2.m_Pipe1.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert2.m_Pipe1.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert2.m_Pipe1.m_iElbows * 0.5);
                            }
                        }
                        if (tempCvert2.m_Pipe2.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert2.m_Pipe2.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert2.m_Pipe2.m_iElbows * 0.5);
                            }
                        }
                    }
                    if (IsEquiveLength)
                    {
                        TotalLength += CalcModeCvertEquivalLength(tempCvert2);
                    }
                    if (IsNearestBranch == false)
                    {
                        TotalLength += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                    }
                    break;
                case DevType.ModeCvert4:
                    ModeCvert4 tempCvert4 = UpstreamDev as ModeCvert4;
                    if (Dev is BranchCombined == false)
                    {
                        if (tempCvert4.m_Pipe1.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert4.m_Pipe1.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert4.m_Pipe1.m_iElbows * 0.5);
                            }
                        }
                        if (tempCvert4.m_Pipe2.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert4.m_Pipe2.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert4.m_Pipe2.m_iElbows * 0.5);
                            }
                        }
                        if (tempCvert4.m_Pipe3.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert4.m_Pipe3.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert4.m_Pipe3.m_iElbows * 0.5);
                            }
                        }
                        if (tempCvert4.m_Pipe4.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert4.m_Pipe4.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert4.m_Pipe4.m_iElbows * 0.5);
                            }
                        }
                    }
                    if (IsEquiveLength)
                    {
                        TotalLength += CalcModeCvertEquivalLength(tempCvert4);
                    }
                    if (IsNearestBranch == false)
                    {
                        TotalLength += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                    }
                    break;
                case DevType.ModeCvert8:
                    ModeCvert8 tempCvert8 = UpstreamDev as ModeCvert8;
                    if (Dev is BranchCombined == false)
                    {
                        if (tempCvert8.m_Pipe1.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert8.m_Pipe1.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert8.m_Pipe1.m_iElbows * 0.5);
                            }
                        }
                        if (tempCvert8.m_Pipe2.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert8.m_Pipe2.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert8.m_Pipe2.m_iElbows * 0.5);
                            }
                        }
                        if (tempCvert8.m_Pipe3.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert8.m_Pipe3.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert8.m_Pipe3.m_iElbows * 0.5);
                            }
                        }
                        if (tempCvert8.m_Pipe4.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert8.m_Pipe4.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert8.m_Pipe4.m_iElbows * 0.5);
                            }
                        }
                        if (tempCvert8.m_Pipe5.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert8.m_Pipe5.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert8.m_Pipe5.m_iElbows * 0.5);
                            }
                        }
                        if (tempCvert8.m_Pipe6.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert8.m_Pipe6.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert8.m_Pipe6.m_iElbows * 0.5);
                            }
                        }
                        if (tempCvert8.m_Pipe7.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert8.m_Pipe7.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert8.m_Pipe7.m_iElbows * 0.5);
                            }
                        }
                        if (tempCvert8.m_Pipe8.m_NextDev == Dev)
                        {
                            TotalLength += tempCvert8.m_Pipe8.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                TotalLength += (tempCvert8.m_Pipe8.m_iElbows * 0.5);
                            }
                        }
                    }
                    if (IsEquiveLength)
                    {
                        TotalLength += CalcModeCvertEquivalLength(tempCvert8);
                    }
                    if (IsNearestBranch == false)
                    {
                        TotalLength += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                    }
                    break;
                case DevType.MainPipe:
                    if (IsIncludeMainPipe)
                    {
                        P_MainPipe maimPipe = UpstreamDev as P_MainPipe;
                        // The main pipe ends the recursion, and its length is added only when
                        // IsIncludeMainPipe is set.
                        TotalLength = maimPipe.m_Pipe.m_douLength.CalcValue;
                        if (IsEquiveLength)
                        {
                            TotalLength += (maimPipe.m_Pipe.m_iElbows * 0.5);
                        }
                    }
                    break;
            }
            return TotalLength;
        }
        #endregion

        /// <summary>
        /// Builds a copy bound to PrjSys's unit list. A device whose GUID is already in ListOfGuid
        /// is reused from there, so a device shared with other copies stays one object; the rest
        /// are copied with the same map passed along. Branches, converters and units are handled in
        /// that order, and IsMetric comes from this system.
        /// </summary>
        public override BaseIndoorPipingSys Copy(ProjectSystem PrjSys, ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            HR_IndoorPipingSys returnSys = new HR_IndoorPipingSys(PrjSys.m_SysIDU, PrjSys.m_ODUInfo.m_strModel, IsMetric, true);

            foreach (var item in m_obBranch)
            {
                if (ListOfGuid.ContainsKey(item.m_GuidSelf))
                {
                    returnSys.m_obBranch.Add(ListOfGuid[item.m_GuidSelf] as BaseBranch);
                }
                else
                {
                    returnSys.m_obBranch.Add(item.Copy(ref ListOfGuid) as BaseBranch);
                }
            }
            foreach (var item in m_obModeCvert)
            {
                if (ListOfGuid.ContainsKey(item.m_GuidSelf))
                {
                    returnSys._obModeCvert.Add(ListOfGuid[item.m_GuidSelf] as BaseModeCvert);
                }
                else
                {
                    returnSys._obModeCvert.Add(item.Copy(ref ListOfGuid) as BaseModeCvert);
                }
            }
            foreach (var item in m_obIDU)
            {
                if (ListOfGuid.ContainsKey(item.m_GuidSelf))
                {
                    returnSys.m_obIDU.Add(ListOfGuid[item.m_GuidSelf] as P_IDU);
                }
                else
                {
                    returnSys.m_obIDU.Add(item.Copy(ref ListOfGuid) as P_IDU);
                }
            }
            // Set after construction so the copy keeps this system's outdoor model rather than the
            // one read from PrjSys.
            returnSys.ODUModel = this.ODUModel;
            // The constructor has already attached the copy's handler to the target system's unit
            // list. It is detached and attached again so the copy holds exactly one subscription.
            returnSys.m_SysIDU.CollectionChanged -= new NotifyCollectionChangedEventHandler(returnSys.SysIDU_CollectionChanged);
            returnSys.m_SysIDU.CollectionChanged += new NotifyCollectionChangedEventHandler(returnSys.SysIDU_CollectionChanged);
            return returnSys;
        }
        #region "判断这个函数，与Helper类别之间的关系"
        /// <summary>
        /// Shared helper used for every ModeConverterSelect call; being static, it is not part of
        /// the serialized state and is initialised once for the type.
        /// </summary>
        private static HR_PipingSelectHelper instatnce = HR_PipingSelectHelper.GetInstance();
        #endregion
    }
}
