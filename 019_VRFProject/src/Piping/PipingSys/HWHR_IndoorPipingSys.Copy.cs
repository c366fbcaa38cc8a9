/*
 * Deep-copies a hot-water heat-recovery indoor piping system into a new instance built for a given
 * project system. One GUID-to-object dictionary is passed by reference through the whole copy. For
 * each collection, the dictionary is checked first, so an element already copied under its GUID is
 * reused instead of copied twice. Otherwise the element's own Copy is called with the same
 * dictionary.
 */
using System;
using System.Collections.Generic;
using VRFCommon;
using VRFModel.Common;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.Helper;

namespace VRFProject.Piping.PipingSys
{
    public partial class HWHR_IndoorPipingSys : BaseIndoorPipingSys
    {
        public override BaseIndoorPipingSys Copy(ProjectSystem PrjSys, ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            // The new system is built from the target project system's indoor units, outdoor
            // model, metric flag and hot-water system, not from this instance's settings.
            HWHR_IndoorPipingSys CopyHWHR_IndoorPipingSys = new HWHR_IndoorPipingSys(
                PrjSys.m_SysIDU,
                PrjSys.m_ODUInfo.m_strModel,
                PrjSys.m_ODUInfo.IsMetric,
                PrjSys.m_HRHotWaterSystem,
                true);

            // The generator branch is copied before any collection and with the same dictionary,
            // so objects it records there are reused by the lookups below.
            CopyHWHR_IndoorPipingSys._GeneratorBranch = (BranchGenerator)this._GeneratorBranch.Copy(ref ListOfGuid);

            #region 管路

            foreach (BaseBranch branch in this.m_obBranch)
            {
                if (ListOfGuid.ContainsKey(branch.m_GuidSelf))
                {
                    CopyHWHR_IndoorPipingSys.m_obBranch.Add(ListOfGuid[branch.m_GuidSelf] as BaseBranch);
                }
                else
                {
                    // A branch not yet in the dictionary is copied here, and the same dictionary
                    // is passed on so nested objects can be shared.
                    CopyHWHR_IndoorPipingSys.m_obBranch.Add(branch.Copy(ref ListOfGuid) as BaseBranch);
                }
            }

            #endregion 管路

            #region 换热站

            foreach (BaseModeCvert baseCvt in this.m_obModeCvert)
            {
                if (ListOfGuid.ContainsKey(baseCvt.m_GuidSelf))
                {
                    CopyHWHR_IndoorPipingSys._obModeCvert.Add(ListOfGuid[baseCvt.m_GuidSelf] as BaseModeCvert);
                }
                else
                {
                    CopyHWHR_IndoorPipingSys._obModeCvert.Add(baseCvt.Copy(ref ListOfGuid) as BaseModeCvert);
                }
            }

            #endregion 换热站

            #region 换热业务用的小室内机

            // The target lists are cleared before filling, so the copy holds only this system's
            // heating rooms; branch, converter and indoor unit lists are not cleared.
            CopyHWHR_IndoorPipingSys._obHeatingRoom.Clear();
            foreach (P_HeatingRoom item in this._obHeatingRoom)
            {
                if (ListOfGuid.ContainsKey(item.m_GuidSelf))
                {
                    CopyHWHR_IndoorPipingSys._obHeatingRoom.Add(ListOfGuid[item.m_GuidSelf] as P_HeatingRoom);
                }
                else
                {
                    CopyHWHR_IndoorPipingSys._obHeatingRoom.Add(item.Copy(ref ListOfGuid) as P_HeatingRoom);
                }
            }

            #endregion 换热业务用的小室内机

            #region 换热业务超低温专用

            CopyHWHR_IndoorPipingSys._obGenerator.Clear();
            foreach (P_HRGenerator item in this._obGenerator)
            {
                if (ListOfGuid.ContainsKey(item.m_GuidSelf))
                {
                    CopyHWHR_IndoorPipingSys._obGenerator.Add(ListOfGuid[item.m_GuidSelf] as P_HRGenerator);
                }
                else
                {
                    CopyHWHR_IndoorPipingSys._obGenerator.Add(item.Copy(ref ListOfGuid) as P_HRGenerator);
                }
            }

            // Tees are only looked up, never copied. Each must already be in the dictionary from
            // an earlier copy in this method, or the indexer throws KeyNotFoundException.
            foreach (SanTong item in this._obSanTong)
            {
                CopyHWHR_IndoorPipingSys._obSanTong.Add(ListOfGuid[item.m_GuidSelf] as SanTong);
            }

            #endregion 换热业务超低温专用

            #region 换热业务用的蓄水箱

            // Water tanks skip the lookup and are always copied afresh. They are read from
            // _obWaterTank and added to m_obWaterTank.
            CopyHWHR_IndoorPipingSys.m_obWaterTank.Clear();
            foreach (P_WaterTank item in this._obWaterTank)
            {
                CopyHWHR_IndoorPipingSys.m_obWaterTank.Add((P_WaterTank)item.Copy(ref ListOfGuid));
            }

            #endregion 换热业务用的蓄水箱

            #region 室内机

            foreach (P_IDU item in this.m_obIDU)
            {
                if (ListOfGuid.ContainsKey(item.m_GuidSelf))
                {
                    CopyHWHR_IndoorPipingSys.m_obIDU.Add(ListOfGuid[item.m_GuidSelf] as P_IDU);
                }
                else
                {
                    CopyHWHR_IndoorPipingSys.m_obIDU.Add(item.Copy(ref ListOfGuid) as P_IDU);
                }
            }

            #endregion 室内机

            return CopyHWHR_IndoorPipingSys;
        }

        /// <summary>
        /// Static, so it is fetched once per type through GetInstance and not per copy.
        /// </summary>
        private static HR_PipingSelectHelper instatnce = HR_PipingSelectHelper.GetInstance();
    }
}
