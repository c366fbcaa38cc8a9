/*
 * Reads key/value pairs for piping or wiring drawings from the per-user GraphicHelper.xml,
 * choosing a section by drawing type and system kind. GetGraphicItem picks the section name: for
 * "Pipe" from the runtime type of the piping page's current view model, for "Wring" from the
 * SysType string. GraphicXMLHelper then loads the file and collects the items of that section. The
 * file is read again on every call.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using VRFCommon;
using VRFCommon.Helper;
using VRFSelector.ViewModel.PipingModel;

namespace VRFSelector.Common
{
    public class GraphicXML
    {
        static string str_FileName = AppDataPathHelper.GetUserConfigFilePath("GraphicHelper.xml");
        /// <summary>
        /// Obtained when the object is created; currVmPiping is read each time GetGraphicItem runs,
        /// so it reflects the page's current model.
        /// </summary>
        private View.PagePiping piping = View.PagePiping.CreateInstance();
        /// <summary>
        /// 通过绘图对象获取类型
        /// </summary>
        /// <param name="GraType">绘图对象类型</param>
        /// <returns></returns>
        public Dictionary<string, string> GetGraphicItem(string GraType,string SysType=null)
        {
            switch (GraType)
            {
                case "Pipe":
                    if (piping.currVmPiping is VmPipingHP)
                    {
                        return GraphicXMLHelper("Heatpump",GraType);
                    }
                    else if (piping.currVmPiping is VmPipingHR)
                    {
                        return GraphicXMLHelper("HeatRecovery", GraType);
                    }
                    else if (piping.currVmPiping is VmPipingHW_Generator)
                    {
                        return GraphicXMLHelper("HeatWaterGen", GraType);
                    }
                    else if (piping.currVmPiping is VmPipingHW_Translator)
                    {
                        return GraphicXMLHelper("HeatWaterTran", GraType);

                    }
                    else if (piping.currVmPiping is VmPipingHWHR)
                    {
                        return GraphicXMLHelper("HWHeatRecovery", GraType);
                    }
                    break;
                case "Wring":
                    switch (SysType)
                    {
                        case "Heatpump":
                        case "CoolingOnly":
                            return GraphicXMLHelper("Heatpump", GraType);
                        case "HeatRecovery":
                            return GraphicXMLHelper("HeatRecovery", GraType);
                        case "HeatWater":
                            return GraphicXMLHelper("HeatWater", GraType);
                        default:
                            break;
                    }
                    
                      
                    break;
                default:
                    break;
                }
            return null;
        }
        //根据XMl获得值
        Dictionary<string, string>GraphicXMLHelper(string eleValue,string GraType)
        {
            Dictionary<string, string> dicItem = new Dictionary<string, string>();
            try
            {
                XDocument xmlDoc = XDocument.Load(str_FileName);
                XElement xmlEle = xmlDoc.Root;//e配置表根节点
                var graType = xmlEle.Elements(GraType);//根据类型选择节点
                var choice = graType.Elements(eleValue);//根据类型选择节点
                foreach (var ele in choice)
                {
                    foreach (var item in ele.Elements())
                    {
                        dicItem.Add(item.Attribute("key").Value, item.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return dicItem;
        }
    }
}
