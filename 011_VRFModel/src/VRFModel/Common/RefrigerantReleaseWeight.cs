/*
 * Stores refrigerant release weights keyed by a release-location type and an operating mode, as a
 * list of RefReleaseWeight entries. AddRefreleaseWeight appends without looking for an existing
 * pair. GetRefReleaseWeight returns the weight of the first matching entry, so when a pair was
 * added twice, the earlier entry wins. Copy builds a new list whose entries carry weights copied
 * through Weight.Copy.
 */
using System;
using System.Linq;
using VRFModel.Enum;
using VRFCommon.Units;
using System.Collections.ObjectModel;

namespace VRFModel.Common
{
    /// <summary>
    /// 不同运行模式下制冷剂泄漏量
    /// </summary>
    [Serializable]
    public class RefrigerantReleaseWeight
    {
        /// <summary>
        /// 不同运行下对应的制冷剂泄漏量集合
        /// </summary>
        public ObservableCollection<RefReleaseWeight> m_ReleaseWeights
        {
            get
            {
                return releaseWeights;
            }
            // Replaces the list reference outright; Add, Get and Copy all read this property, so
            // it must not be given null.
            set
            {
                releaseWeights = value;
            }
        }

        /// <summary>
        /// 增加制冷剂泄漏量
        /// </summary>
        /// <param name="areaType">排放制冷剂场所</param>
        /// <param name="operatingMode">运行模式</param>
        /// <param name="RefReleaseWeight">制冷剂泄漏量</param>
        public void AddRefreleaseWeight(ReleasableRefrigerantType areaType, OperatingModeType operatingMode, Weight RefReleaseWeight)
        {
            RefReleaseWeight refReleaseWeight = new RefReleaseWeight();
            refReleaseWeight.m_ReleasableRefrigerantType = areaType;
            refReleaseWeight.OperatingMode = operatingMode;
            refReleaseWeight.ReleaseWeight = RefReleaseWeight;
            // Adding a pair that already exists creates a second entry, and GetRefReleaseWeight
            // never reaches that later entry.
            this.m_ReleaseWeights.Add(refReleaseWeight);

        }

        /// <summary>
        /// 获取制冷剂泄漏量
        /// </summary>
        /// <param name="areaType">排放制冷剂场所</param>
        /// <param name="operatingMode">运行模式</param>
        /// <returns>制冷剂泄漏量</returns>
        public Weight GetRefReleaseWeight(ReleasableRefrigerantType areaType, OperatingModeType operatingMode)
        {
            // Linear search; an entry matches only when both its location type and its mode equal
            // the arguments.
            RefReleaseWeight releaseWei = m_ReleaseWeights.FirstOrDefault(item =>
                {
                    if (item.m_ReleasableRefrigerantType == areaType && item.OperatingMode == operatingMode)
                        return true;
                    else
                        return false;
                });
            if (releaseWei != null)
            {
                return releaseWei.ReleaseWeight;
            }

            // With no match the caller gets default(Weight) and cannot tell a missing pair from a
            // stored default weight.
            return default(Weight);
        }

        /// <summary>
        /// 拷贝制冷剂泄漏量
        /// </summary>
        /// <returns> 拷贝后的制冷剂泄漏量</returns>
        public RefrigerantReleaseWeight Copy()
        {
            RefrigerantReleaseWeight refrigerantReleaseWeight = new RefrigerantReleaseWeight();
            foreach (RefReleaseWeight item in this.m_ReleaseWeights)
            {
                RefReleaseWeight refReleaseWeight = new RefReleaseWeight();
                refReleaseWeight.m_ReleasableRefrigerantType = item.m_ReleasableRefrigerantType;
                refReleaseWeight.OperatingMode = item.OperatingMode;
                // The weight is cloned rather than shared, so edits to the copy's weights do not
                // reach this instance.
                refReleaseWeight.ReleaseWeight = item.ReleaseWeight.Copy();
                refrigerantReleaseWeight.m_ReleaseWeights.Add(refReleaseWeight);
            }
            return refrigerantReleaseWeight;
        }

        /// <summary>
        /// 制冷剂泄漏量集合
        /// </summary>
        private ObservableCollection<RefReleaseWeight> releaseWeights = new ObservableCollection<RefReleaseWeight>();
    }
}
