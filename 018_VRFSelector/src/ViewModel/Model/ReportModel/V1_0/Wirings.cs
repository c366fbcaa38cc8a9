/*
 * Data holder for one wiring section of a report: the diagram path plus the outdoor units, indoor
 * units, mode converters and generators, with the indoor units sortable by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFProject.Wring.WringDevice;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// 报表配线：配线图路径与系统中参与配线的设备
    /// </summary>
    public class Wirings
    {
        /// <summary>
        /// 配线图片路径
        /// </summary>
        public string m_WringDiagramFilePath { get; set; }

        public List<W_ODU> m_ODUs = new List<W_ODU>();

        public List<W_IDU> m_IDUs = new List<W_IDU>();

        public List<W_ModeCvert> m_ModeCvert { get; set; }

        public List<W_Generator> m_Generator { get; set; }

        /// <summary>
        /// 室内机按名称排序
        /// </summary>
        public void SortIDUs()
        {
            // Stable ordinal sort. Units with no m_IDU sort as an empty name and so come first,
            // and m_IDUs is replaced by a new list.
            if (m_IDUs != null)
                m_IDUs = m_IDUs.OrderBy(item => item.m_IDU == null ? string.Empty : item.m_IDU.m_IDUName, StringComparer.Ordinal).ToList();
        }
    }
}
