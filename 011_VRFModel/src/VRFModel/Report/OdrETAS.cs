namespace VRFModel.Report
{
    /// <summary>
    /// 室外设备定额数据表
    /// </summary>
    public class OdrETAS
    {
        ///<summary>
        /// ODU 组合名称
        ///</summary>       
        public string m_Model { get; set; }

        ///<summary>
        /// 风管机EER
        ///</summary>       
        public string m_EERDucted { get; set; }

        ///<summary>
        /// 天井式EER
        ///</summary>       
        public string m_EERCassette { get; set; }

        ///<summary>
        /// 风管机COP
        ///</summary>       
        public string m_COPDucted { get; set; }

        ///<summary>
        /// 天井式COP
        ///</summary>       
        public string m_COPCassette { get; set; }

        ///<summary>
        /// 风管机SPL
        ///</summary>       
        public string m_SPLDucted { get; set; }

        ///<summary>
        /// 天井式SPL
        ///</summary>       
        public string m_SPLCassette { get; set; }

        ///<summary>
        /// 风管机NSC
        ///</summary>       
        public string m_NSCDucted { get; set; }

        ///<summary>
        /// 天井式NSC
        ///</summary>       
        public string m_NSCCassette { get; set; }

        ///<summary>
        /// 风管机NSH
        ///</summary>       
        public string m_NSHDucted { get; set; }

        ///<summary>
        /// 天井式NSH
        ///</summary>       
        public string m_NSHCassette { get; set; }

        ///<summary>
        /// 效果是否正常
        ///</summary>       
        public bool m_iSpacial { get; set; }
        /// <summary>
        /// The model name and the ratings are held as strings, so any number parsing happens
        /// wherever they are read.
        /// </summary>
        public OdrETAS()
		{}
    }
}
