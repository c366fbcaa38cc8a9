/*
 * Adds to OutPutHWHeatRecovery a private method that takes a heat recovery piping system, a
 * connected device and a start point, and sets up a working point, a null info object and an empty
 * string dictionary inside a try block that passes exceptions on to the caller.
 */
using System;
using System.Collections.Generic;

namespace VRFSelector.Common
{
    public partial class OutPutHWHeatRecovery
    {

		/// <summary>
		/// 获取绘图设备及附件所需要的参数
		/// </summary>
		/// <param name="pipingPumpSys"></param>
		/// <param name="baseConnDev"></param>
		/// <param name="startPoint"></param>
		private void DrawDeviceAccessories_HeatRec_RecursiveFunction(VRFProject.Piping.HWHeatRecoveryPipingSys pipingPumpSys, VRFProject.Piping.PipingComponent.BaseConnDev baseConnDev, System.Drawing.Point startPoint)
		{
			try
			{
                object airBalanceValveRecursiveFuncDrawInfo = null;
                // Point is a struct, so currentPoint is its own copy, and moving it leaves the
                // caller's startPoint unchanged.
                System.Drawing.Point currentPoint = new System.Drawing.Point(startPoint.X, startPoint.Y);
                Dictionary<string, string> unitTypeDic = new Dictionary<string, string>();
			} 
            catch (Exception ex)
			{
				throw ex;
			}
		}
    }
}
