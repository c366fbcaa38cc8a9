/*
 * Maps piping devices of the project model to canvas elements and keeps each created element in
 * one static table keyed by the device's Guid. CreateCompoentByRootReferPt picks the element class
 * from a PipingCompoentType, passes in the device's offset from a root reference point and
 * registers the result. The other methods look elements up by Guid to read entrance or
 * branch-export positions, to refresh gas pipes on kit elements, or to return the element itself.
 * The table is shared across the process, so a lookup finds a Guid only after its element is
 * created. Entries stay until they are replaced or pruned by ClearChildrenWithoutUse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelector.View.PipingCompoent.Enum;

namespace VRFSelector.View.PipingCompoent
{
    /// <summary>
    /// 拓扑图元素工厂
    /// </summary>
    [Serializable]
    public class PipingCompoentFactory
    {
        /// <summary>
        /// 拓扑元素集合
        /// </summary>
        private static Dictionary<Guid, VP_BaseDevELe> dicEle = new Dictionary<Guid, VP_BaseDevELe>();

        /// <summary>
        /// 通过参考点创建画布元素
        /// </summary>
        /// <param name="type">元素类型</param>
        /// <param name="Dev">父级参考点</param>
        /// <param name="RootReferPt">根级参考点</param>
        /// <returns></returns>
        public static VP_BaseDevELe CreateCompoentByRootReferPt(PipingCompoentType type, VRFProject.Piping.PipingComponent.BaseConnDev Dev, Point RootReferPt)
        {
            // Stays null for a type the switch does not handle, or for a CombineKIT whose upstream
            // device is neither absent nor a generator; a null result is returned without being
            // registered.
            VP_BaseDevELe result = null;

            // Unset (NaN) coordinates on either point count as 0, so a missing coordinate does not
            // turn the vector into NaN; Dev itself must not be null, because its position is read
            // here.
            double ReferPtX = double.IsNaN(Dev.m_ReferPoisiton.X) ? 0 : Dev.m_ReferPoisiton.X;
            double ReferPtY = double.IsNaN(Dev.m_ReferPoisiton.Y) ? 0 : Dev.m_ReferPoisiton.Y;
            double RootReferPtX = double.IsNaN(RootReferPt.X) ? 0 : RootReferPt.X;
            double RootReferPtY = double.IsNaN(RootReferPt.Y) ? 0 : RootReferPt.Y;



            // The vector is the device's position relative to the root: a device at (120, 80) with
            // the root at (100, 50) gives (20, 30), and a NaN device X gives (-100, 30).
            var vector = new Point(ReferPtX - RootReferPtX, ReferPtY - RootReferPtY);
            // Each case casts Dev with as, so the model object must be of the class matching type;
            // otherwise the element constructor receives null.
            switch (type)
            {
                // The XDev case passes the device on as an XDev; the remaining cases follow the
                // same pattern with their own model and element classes.
                case PipingCompoentType.XDev:
                    VRFProject.Piping.PipingComponent.Device.XDev DevXEle = Dev as VRFProject.Piping.PipingComponent.Device.XDev;
                    VP_XEle Xele = new VP_XEle(DevXEle, vector);
                    result = Xele;
                    break;
                case PipingCompoentType.IDU:
                    VRFProject.Piping.PipingComponent.Device.P_IDU DevIDU = Dev as VRFProject.Piping.PipingComponent.Device.P_IDU;
                    VP_IDU IDU = new VP_IDU(DevIDU, vector);
                    result = IDU;
                    break;
                case PipingCompoentType.AHUKIT:
                    VRFProject.Piping.PipingComponent.Device.P_AHUKIT DevAHUKIT = Dev as VRFProject.Piping.PipingComponent.Device.P_AHUKIT;
                    VP_AHUKIT AHUKit = new VP_AHUKIT(DevAHUKIT, vector);
                    result = AHUKit;
                    break;
                case PipingCompoentType.CombineKIT:
                    // Only a combine kit with no upstream device or with a generator upstream gets
                    // an element; any other CombineKIT leaves result null, so nothing is created
                    // or registered for it.
                    if (Dev.m_UpstreamDev == null || Dev.m_UpstreamDev.m_DevType == DevType.Generator)//由主机节点或者发电机节点创立的combinebox直接上连主机
                    {
                        VRFProject.Piping.PipingComponent.Device.P_CombineKIT DevCombineKIT = Dev as VRFProject.Piping.PipingComponent.Device.P_CombineKIT;
                        VP_CombineKIT CombineKIT = new VP_CombineKIT(DevCombineKIT, vector);
                        result = CombineKIT;
                    }
                    break;
                case PipingCompoentType.BranchYCombineKIT:
                    VRFProject.Piping.PipingComponent.BranchYCombinedKIT DevBranchYCombinedKIT = Dev as VRFProject.Piping.PipingComponent.BranchYCombinedKIT;
                    VP_BranchYCombinedKIT VP_BranchYCombinedKIT = new VP_BranchYCombinedKIT(DevBranchYCombinedKIT, vector);
                    result = VP_BranchYCombinedKIT;
                    break;
                case PipingCompoentType.ODU:
                    VRFProject.Piping.PipingComponent.Device.P_ODU DevODU = Dev as VRFProject.Piping.PipingComponent.Device.P_ODU;
                    VP_ODU ODU = new VP_ODU(DevODU, vector);
                    result = ODU;
                    break;
                case PipingCompoentType.BranchY:
                    VRFProject.Piping.PipingComponent.BranchY DevBranchY = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    VP_BranchY BranchY = new VP_BranchY(DevBranchY, vector);
                    result = BranchY;
                    break;
                // BranchY_Odr reuses the BranchY model and element classes but fixes the element's
                // direction to BranchYDirection.Left_ODU through the three-argument constructor.
                case PipingCompoentType.BranchY_Odr:
                    VRFProject.Piping.PipingComponent.BranchY DevBranchY_Odr = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    VP_BranchY BranchY_Odr = new VP_BranchY(DevBranchY_Odr, BranchYDirection.Left_ODU, vector);
                    result = BranchY_Odr;
                    break;
                case PipingCompoentType.BranchT4:
                    VRFProject.Piping.PipingComponent.BranchT4 DevBranchT4 = Dev as VRFProject.Piping.PipingComponent.BranchT4;
                    VP_BranchT4 BranchT4 = new VP_BranchT4(DevBranchT4, vector);
                    result = BranchT4;
                    break;
                case PipingCompoentType.BranchT8:
                    VRFProject.Piping.PipingComponent.BranchT8 DevBranchT8 = Dev as VRFProject.Piping.PipingComponent.BranchT8;
                    VP_BranchT8 BranchT8 = new VP_BranchT8(DevBranchT8, vector);
                    result = BranchT8;
                    break;
                case PipingCompoentType.ModeCvert1:
                    VRFProject.Piping.PipingComponent.ModeCvert1 DevModeCvert1 = Dev as VRFProject.Piping.PipingComponent.ModeCvert1;
                    VP_ModeCvert1 ModeCvert1 = new VP_ModeCvert1(DevModeCvert1, vector);
                    result = ModeCvert1;
                    break;
                case PipingCompoentType.ModeCvert2:
                    VRFProject.Piping.PipingComponent.ModeCvert2 DevModeCvert2 = Dev as VRFProject.Piping.PipingComponent.ModeCvert2;
                    VP_ModeCvert2 ModeCvert2 = new VP_ModeCvert2(DevModeCvert2, vector);
                    result = ModeCvert2;
                    break;
                case PipingCompoentType.ModeCvert4:
                    VRFProject.Piping.PipingComponent.ModeCvert4 DevModeCvert4 = Dev as VRFProject.Piping.PipingComponent.ModeCvert4;
                    VP_ModeCvert4 ModeCvert4 = new VP_ModeCvert4(DevModeCvert4, vector);
                    result = ModeCvert4;
                    break;
                case PipingCompoentType.ModeCvert8:
                    VRFProject.Piping.PipingComponent.ModeCvert8 DevModeCvert8 = Dev as VRFProject.Piping.PipingComponent.ModeCvert8;
                    VP_ModeCvert8 ModeCvert8 = new VP_ModeCvert8(DevModeCvert8, vector);
                    result = ModeCvert8;
                    break;
                case PipingCompoentType.GeneratorBranch:  //发电机分支
                    VRFProject.Piping.PipingComponent.BranchGenerator DevGeneratorBranch = Dev as VRFProject.Piping.PipingComponent.BranchGenerator;
                    VP_GeneratorBranch GeneratorBranch = new VP_GeneratorBranch(DevGeneratorBranch, vector);
                    result = GeneratorBranch;
                    break;
                case PipingCompoentType.Generator:  //发电机
                    VRFProject.Piping.PipingComponent.Device.P_Generator DevGenerator = Dev as VRFProject.Piping.PipingComponent.Device.P_Generator;
                    VP_Generator Generator = new VP_Generator(DevGenerator, vector);
                    result = Generator;
                    break;
                case PipingCompoentType.HRGenerator:  //热水发电机
                    VRFProject.Piping.PipingComponent.Device.P_HRGenerator DevHRGenerator = Dev as VRFProject.Piping.PipingComponent.Device.P_HRGenerator;
                    VP_HRGenerator HRGenerator = new VP_HRGenerator(DevHRGenerator, vector);
                    result = HRGenerator;
                    break;
                case PipingCompoentType.Translator:  //转换器
                    var DevTranslator = Dev as VRFProject.Piping.PipingComponent.Device.P_Translator;
                    VP_Translator Translator = new VP_Translator(DevTranslator, vector);
                    result = Translator;
                    break;
                case PipingCompoentType.SanTong:  //分支三通
                    var DevSanTong = Dev as VRFProject.Piping.PipingComponent.SanTong;
                    VP_SanTong SanTong = new VP_SanTong(DevSanTong, vector);
                    result = SanTong;
                    break;
                case PipingCompoentType.WaterTank:  //蓄热水箱
                    VRFProject.Piping.PipingComponent.Device.P_WaterTank dev_WaterTank = Dev as VRFProject.Piping.PipingComponent.Device.P_WaterTank;
                    VP_WaterTank vP_WaterTank = new VP_WaterTank(dev_WaterTank, vector);
                    result = vP_WaterTank;
                    break;
                case PipingCompoentType.FloorHeating:  //地暖机组
                    VRFProject.Piping.PipingComponent.Device.P_HeatingRoom dev_FloorHeating = Dev as VRFProject.Piping.PipingComponent.Device.P_HeatingRoom;
                    VP_FloorHeating vP_FloorHeating = new VP_FloorHeating(dev_FloorHeating, vector);
                    result = vP_FloorHeating;
                    break;
            }
            // Registration keys on the device's own Guid, so the lookup methods below find this
            // element by the same ID that the model object carries.
            if (result != null)
            {
                AddEle(Dev.m_GuidSelf, result);
            }
            return result;
        }

        /// <summary>
        /// 添加设备
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="Ele"></param>
        private static void AddEle(Guid ID, VP_BaseDevELe Ele)
        {
            // Removing first lets a device be re-created: Dictionary.Add alone throws on an
            // existing key, so here the newer element replaces the older one.
            if (dicEle.Keys.Contains(ID))
            {
                dicEle.Remove(ID);
            }

            dicEle.Add(ID, Ele);
        }

        /// <summary>
        /// 获取元素的入口坐标
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static Point GetEleEntrancePoisition(Guid ID)
        {
            // (NaN, NaN) marks a Guid with no registered element, so callers can test the result
            // with double.IsNaN; if passed on as the root point to CreateCompoentByRootReferPt, it
            // is read as (0, 0).
            var result = new Point(Double.NaN, Double.NaN);

            if (dicEle.Keys.Contains(ID))
            {
                // The element computes its own entrance position; the factory only routes the
                // lookup to it.
                VP_BaseDevELe ele = dicEle[ID];
                result = ele.GetEntrancePosition();
            }

            return result;
        }

        /// <summary>
        /// 刷新AHU或者分歧Kit元素分支管
        /// </summary>
        /// <param name="DownstreamID">待刷新的画布元素GuidID</param>
        public static void RefreshDownStreamAHUGasePipe(Guid DownstreamID, VP_BaseDevELe vP_BaseDevELe)
        {
            // Only a VP_AHUKIT or VP_BranchYCombinedKIT element is refreshed with the given
            // element; an unregistered ID or any other element type does nothing.
            if (dicEle.Keys.Contains(DownstreamID))
            {
                VP_BaseDevELe dsEle = dicEle[DownstreamID];

                if (dsEle is VP_AHUKIT)
                {
                    VP_AHUKIT temp = dsEle as VP_AHUKIT;
                    temp.RefreshGasePipe(vP_BaseDevELe);
                }
                else if (dsEle is VP_BranchYCombinedKIT)
                {
                    VP_BranchYCombinedKIT temp = dsEle as VP_BranchYCombinedKIT;
                    temp.RefreshGasePipe(vP_BaseDevELe);
                }

            }
        }

        /// <summary>
        /// 获取元素的出口坐标
        /// </summary>
        /// <param name="UpstreamID"></param>
        /// <returns></returns>
        public static ExportPosition GetEleBranchExportPoisitionOfDownStream(Guid UpstreamID, VRFProject.Piping.PipingComponent.BaseConnDev DownstreamDev)
        {
            ExportPosition result = null;

            // Returns null when the upstream Guid has no element; otherwise the upstream element
            // itself works out the export position for the given downstream device.
            if (dicEle.Keys.Contains(UpstreamID))
            {
                VP_BaseDevELe ele = dicEle[UpstreamID];
                result = ele.GetEleBranchExportPositionOfDownStream(DownstreamDev);
            }

            return result;
        }

        /// <summary>
        /// 获取Guid对应的图元
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static VP_BaseDevELe GetVPEle(Guid ID)
        {
            // Returns null rather than throwing for an unknown Guid, unlike the dictionary
            // indexer.
            if (dicEle.Keys.Contains(ID))
            {
                return dicEle[ID];
            }
            else
                return null;
        }

        /// <summary>
        /// 清除画布父控件下无用的拓扑图元素
        /// </summary>
        public static void ClearChildrenWithoutUse()
        {
            // Drops each element whose Parent is null, meaning it is no longer attached to a
            // parent element. ElementAt re-walks the keys on every pass, so the dictionary is
            // never enumerated while it changes. After a removal the following key moves down to
            // the same index, and i-- makes the loop read that index again instead of skipping it.
            for (int i = 0; i < dicEle.Count; i++)
            {
                Guid key = dicEle.Keys.ElementAt(i);

                if (dicEle[key].Parent == null)
                {
                    dicEle.Remove(key);
                    i--;
                }
            }
        }
    }
}
