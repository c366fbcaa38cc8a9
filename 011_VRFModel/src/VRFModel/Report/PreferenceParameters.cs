using System;

namespace VRFModel.Report
{
    [Serializable]
    public class PreferenceParameters
    {   
		/// <summary>
		/// This carries no doc comment; only its name describes it, and the class places no rule on
		/// its value.
		/// </summary>
		public string m_AttributeLang {get;set;}
		
		/// <summary>
		/// Nothing in this class assigns or checks this id, so any uniqueness has to come from
		/// whoever fills it.
		/// </summary>
		public int m_id {get;set;}
		
		///<summary>
		///参数属性
		///</summary>       
		public string m_AttributeName {get;set;}
		
		///<summary>
		///单位是否为公制
		///</summary>       
		public bool m_IsMetric {get;set;}
		

        /// <summary>
        /// 参数类型
        /// </summary>       
        public VRFCommon.Enum.ParametersType m_ParametersType { get; set; }
		
		///<summary>
		///单位
		///</summary>       
		public string m_Unit {get;set;}
		
		///<summary>
		///排序编号
		///</summary>       
		public string m_SortNumber {get;set;}
		
		///<summary>
		///是否有单位
		///</summary>       
		public bool m_IsUnit {get;set;}
		
		/// <summary>
		/// Free text, with no format rule set here.
		/// </summary>
		public string m_Remark {get;set;}
		
		///<summary>
		///界面是否显示
		///</summary>       
		public bool m_IsShow {get;set;}
    }
}
