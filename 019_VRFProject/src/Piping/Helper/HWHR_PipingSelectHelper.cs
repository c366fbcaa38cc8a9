/*
 * Sizes the refrigerant pipes, branch kits and reducers of a heat-recovery piping system, and
 * answers capacity and unit-count queries over its device tree. MainPipeSelect recurses from the
 * main pipe's upstream device through outdoor units and Y branches, sizing each pipe from the
 * capacity below it. It stores the total outdoor capacity in ODU_check, which IndoorPipingSelect
 * later uses to cap Y-branch capacity, so the outdoor pass must run first on the shared instance.
 * InoodrPipingSelect sizes the indoor tree bottom-up, choosing Y-branch and mode-converter models
 * and enlarging small pipes that feed converters or long runs. BranchDiaAndVariablePipeSelect then
 * walks down from the main pipe and matches branch port diameters to the sized pipes, recording
 * reducers. The static helpers attach combined branches to free converter slots and sum capacity
 * or unit counts beneath a converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Piping.PipeDevice;
using VRFProject.Piping.PipingSys;
using VRFProject.Piping.PipingComponent;
using VRFModel.Enum;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.Enum;
using VRFProject.Project;
using VRFDataBase;


namespace VRFProject.Piping.Helper
{
	/// <summary>
	/// 热回收机组管路选定
	/// </summary>
	[Serializable()]
	public class HWHR_PipingSelectHelper
	{
		#region "Singlton"
		//Singlton Instance
		private static HWHR_PipingSelectHelper Instance;

		static object Singleton_Lock1 = new object();
		/// <summary>
		/// Holds the summed outdoor-unit capacity written by MainPipeSelect. IndoorPipingSelect
		/// reads it to cap each Y branch's capacity at 1.6 times this value, so it carries state
		/// from the outdoor pass to the indoor pass on the shared instance.
		/// </summary>
		private Energy ODU_check;

		private HWHR_PipingSelectHelper()
		{
		}

		/// <summary>
		/// Get Singlton Instance
		/// </summary>
		/// <returns></returns>
		public static HWHR_PipingSelectHelper GetInstance()
		{
			// Creates the shared instance on the first call; every later call returns that same
			// object, so ODU_check is shared by all callers.
			if (Instance == null)
			{
				Instance = new HWHR_PipingSelectHelper();
			}
			return Instance;
		}
		#endregion

		#region "总体管路选定"
		/// <summary>
		/// 总体管路选定
		/// </summary>
		/// <param name="PipingSys"></param>
		public void MainPipeSelect(HWHeatRecoveryPipingSys PipingSys)
		{
			// metric and isIncreaseHighPipe both start from CheckHelper.IsIncreaseMainPipe. Later,
			// metric controls liquid-pipe enlargement and isIncreaseHighPipe controls enlargement
			// of both gas pipes.
			HWHR_PipingCheckHelper CheckHelper = HWHR_PipingCheckHelper.GetInstance();

			//判断是否加大主配管
			bool metric = CheckHelper.IsIncreaseMainPipe(PipingSys);
			List<BaseConnDev> BranchList = new List<BaseConnDev>();

			// These are the largest height differences for indoor units above the outdoor unit,
			// below it, and between indoor units. Math.Abs makes the below value positive so it
			// can be compared against 40 like the others.
			double MaxFall_above = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Above(BranchList);
			double MaxFall_below = Math.Abs(PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Below(BranchList));
			double MaxFall_IUDS = PipingSys.m_IndoorPipingSys.MaxFall_IDUs(BranchList);
			//add 室外机选管径相关
			double length = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
			bool isIncreaseHighPipe = metric;
			// Any fall over its limit (above 50, below 40, between indoor units 15), or a
			// main-pipe length over 90, forces liquid enlargement. Example: an above-fall of 55
			// with length 80 sets metric true, while isIncreaseHighPipe keeps the check helper's
			// result.
			if ((MaxFall_above > 50) || (MaxFall_below > 40) || (MaxFall_IUDS > 15) || length > 90)
			{
				metric = true;
			}
			// Only the main-pipe length, not the falls, forces gas enlargement. That flag applies
			// to both the low- and high-pressure gas pipes, here and in every outdoor branch.
			if (length > 90)
			{
				isIncreaseHighPipe = true;
			}
			bool IsR;
			// IsR is the inverse of the first outdoor unit's IsMetric flag. It and its copy R
			// select the table variant for every diameter and branch lookup in this pass.
			if (PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.IsMetric == true)
				IsR = false;
			else
				IsR = true;

			bool R = IsR;
			// Recursively sizes the outdoor-side branch pipes and returns the total capacity of
			// all outdoor units reached. The same two enlargement flags are applied to every
			// outdoor branch pipe.
			Energy Capa = OutdoorUnitPipingSelect(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev,
			   IsR, PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.m_ODUType.m_RefrigerantType, metric, isIncreaseHighPipe);
			// The outdoor total is kept for the indoor pass, where IndoorPipingSelect clamps
			// Y-branch capacities against 1.6 times this value.
			ODU_check.CalcValue = Capa.CalcValue;
			VRFDataBase.DBPipingDiameterHelper PipeDiaHelper = DBPipingDiameterHelper.GetInstance();

			// The main pipe is sized from the total outdoor capacity: liquid is enlarged when
			// metric is set, and both gas pipes when isIncreaseHighPipe is set.
			VRFModel.Piping.PipeDevice.PipeInfo PipeInfo = PipeDiaHelper.GetPipeInfo(Capa,
				 R, PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.m_ODUType.m_RefrigerantType);

			//液管
			PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLiquid = PipeInfo.GetValue(DiaType.Liquid, metric);
			//低压气管
			PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow = PipeInfo.GetValue(DiaType.GasLow, isIncreaseHighPipe);
			//高压气管
			PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseHigh = PipeInfo.GetValue(DiaType.GasHigh, isIncreaseHighPipe);

		}

		/// <summary>
		/// 室外配管管径逐层计算
		/// </summary>
		/// <param name="Dev"></param>
		/// <param name="IsU"></param>
		/// <param name="refType"></param>
		/// <param name="Inscrease"></param>
		/// <param name="Inscrease1"></param>
		/// <returns></returns>
		private Energy OutdoorUnitPipingSelect(BaseConnDev Dev, bool IsU,
			RefrigerantType refType, bool Inscrease, bool Inscrease1)
		{
			// Post-order walk of the outdoor side. An ODU returns its basic unit capacity, a Y
			// branch returns the sum of its two sides after sizing them, and any other device type
			// yields a freshly constructed Energy.
			Energy Capa = new Energy();
			switch (Dev.m_DevType)
			{
				case DevType.ODU:
					{
						P_ODU odu = (Dev as P_ODU);

						Capa = odu.m_BasicUnit.m_douUnitCapa;
						break;
					}
				case DevType.BranchY:
					{
						BranchY branchY = (Dev as BranchY);

						// Both subtrees are resolved first, so each outlet pipe is sized from the
						// capacity that flows through it. Example: ODUs of 28 and 33.5 give Pipe1
						// sized for 28 and Pipe2 for 33.5, and this branch returns 61.5.
						Energy capLeft = OutdoorUnitPipingSelect(branchY.m_Pipe1.m_NextDev, IsU, refType, Inscrease, Inscrease1);
						Energy capRight = OutdoorUnitPipingSelect(branchY.m_Pipe2.m_NextDev, IsU, refType, Inscrease, Inscrease1);

						VRFDataBase.DBPipingDiameterHelper PipeDiaHelper = DBPipingDiameterHelper.GetInstance();

						VRFModel.Piping.PipeDevice.PipeInfo infoLeft = PipeDiaHelper.GetPipeInfo(capLeft, IsU, refType);
						VRFModel.Piping.PipeDevice.PipeInfo infoRight = PipeDiaHelper.GetPipeInfo(capRight, IsU, refType);
						// Inscrease drives liquid enlargement and Inscrease1 drives both gas
						// enlargements, matching the flags MainPipeSelect uses for the main pipe.
						branchY.m_Pipe1.m_douLiquid = infoLeft.GetValue(DiaType.Liquid, Inscrease);
						branchY.m_Pipe1.m_douGaseLow = infoLeft.GetValue(DiaType.GasLow, Inscrease1);
						branchY.m_Pipe1.m_douGaseHigh = infoLeft.GetValue(DiaType.GasHigh, Inscrease1);
						branchY.m_Pipe2.m_douLiquid = infoRight.GetValue(DiaType.Liquid, Inscrease);
						branchY.m_Pipe2.m_douGaseLow = infoRight.GetValue(DiaType.GasLow, Inscrease1);
						branchY.m_Pipe2.m_douGaseHigh = infoRight.GetValue(DiaType.GasHigh, Inscrease1);


						Capa = new Energy();
						Capa.CalcValue = capLeft.CalcValue + capRight.CalcValue;

						DBPipingBranchHelper PipeBranchHelper = DBPipingBranchHelper.GetInstance();

						// The branch kit is chosen by the summed capacity with selector code 3.
						// Its model, customer model and description are copied onto the branch,
						// where BranchDiaAndVariablePipeSelect later reads m_strModel to find port
						// diameters.
						PipingBranch BranchInfo = PipeBranchHelper.GetPipingBranch(IsU, 3, Capa);

						branchY.m_strModel = BranchInfo.m_BranchModel;
						branchY.m_strModelCustomer = BranchInfo.m_BranchModelCustomer;
						branchY.m_Describe = BranchInfo.m_describe;

						break;
					}
			}

			return Capa;
		}
		#endregion

		#region "室内机支路选定"

		/// <summary>
		/// 支路点寻找
		/// </summary>
		/// <param name="Cvert4"></param>
		/// <param name="Pipe_First"></param>
		/// <param name="Pipe_Second"></param>
		/// <param name="IDU"></param>
		/// <param name="CombineBranch"></param>
		public static void FindCombineBranch(ModeCvert4 Cvert4, CuPipe Pipe_First, CuPipe Pipe_Second, P_IDU IDU, BranchCombined CombineBranch)
		{
			// Places the combined branch between two empty (XDev) slots and the indoor unit. The
			// given pipe pair is used when both are empty; otherwise the first converter pair with
			// both slots empty is used. Both slot pipes then point at the same combined branch,
			// which is why the capacity and count sums read only the first pipe of such a pair. If
			// no pair is free, nothing is linked.
			if (Pipe_First.m_NextDev.m_DevType == DevType.XDev && Pipe_Second.m_NextDev.m_DevType == DevType.XDev)
			{
				//如果两边都是空位，且另一边的另一路位都是空位，则将支路点放到两个空位处,且合流也是
				CombineBranch.m_UpstreamDev = Cvert4;
				// Links are set in both directions: m_ToIDU leads down to the unit and the unit's
				// m_UpstreamDev points back. This lets upstream walks such as
				// FindRecentlyModeCvert pass through the combined branch.
				CombineBranch.m_ToIDU.m_NextDev = IDU;

				Pipe_First.m_NextDev = CombineBranch;
				Pipe_Second.m_NextDev = CombineBranch;

				IDU.m_UpstreamDev = CombineBranch;
			}
			else
			{
				// The fallback search checks pair 1-2 before pair 3-4; the first pair with both
				// slots empty is taken.
				if (Cvert4.m_Pipe1.m_NextDev.m_DevType == DevType.XDev && Cvert4.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
				{
					//支路点
					CombineBranch.m_UpstreamDev = Cvert4;
					CombineBranch.m_ToIDU.m_NextDev = IDU;

					Cvert4.m_Pipe1.m_NextDev = CombineBranch;
					Cvert4.m_Pipe2.m_NextDev = CombineBranch;

					IDU.m_UpstreamDev = CombineBranch;
				}
				else if (Cvert4.m_Pipe3.m_NextDev.m_DevType == DevType.XDev && Cvert4.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
				{
					//支路点
					CombineBranch.m_UpstreamDev = Cvert4;
					CombineBranch.m_ToIDU.m_NextDev = IDU;

					Cvert4.m_Pipe3.m_NextDev = CombineBranch;
					Cvert4.m_Pipe4.m_NextDev = CombineBranch;

					IDU.m_UpstreamDev = CombineBranch;
				}
				else
				{
				}
			}
		}

		//查找支路汇流点，热水机
		public static void FindCombineBranch(ModeCvert4 Cvert4, CuPipe Pipe_First, CuPipe Pipe_Second, P_HRGenerator HRGenerator, BranchCombined CombineBranch)
		{
			// Same placement rules as the indoor-unit overload, except that a heat generator hangs
			// below the combined branch. CalcDevTotalCapa then reaches it through m_ToIDU.
			if (Pipe_First.m_NextDev.m_DevType == DevType.XDev &&
				Pipe_Second.m_NextDev.m_DevType == DevType.XDev)
			{
				//如果两边都是空位，且另一边的另一路位都是空位，则将支路点放到两个空位处,且合流也是
				CombineBranch.m_UpstreamDev = Cvert4;
				CombineBranch.m_ToIDU.m_NextDev = HRGenerator;

				Pipe_First.m_NextDev = CombineBranch;
				Pipe_Second.m_NextDev = CombineBranch;

				HRGenerator.m_UpstreamDev = CombineBranch;
			}
			else
			{
				if (Cvert4.m_Pipe1.m_NextDev.m_DevType == DevType.XDev && Cvert4.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
				{
					//支路点
					CombineBranch.m_UpstreamDev = Cvert4;
					CombineBranch.m_ToIDU.m_NextDev = HRGenerator;

					Cvert4.m_Pipe1.m_NextDev = CombineBranch;
					Cvert4.m_Pipe2.m_NextDev = CombineBranch;

					HRGenerator.m_UpstreamDev = CombineBranch;
				}
				else if (Cvert4.m_Pipe3.m_NextDev.m_DevType == DevType.XDev && Cvert4.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
				{
					//支路点
					CombineBranch.m_UpstreamDev = Cvert4;
					CombineBranch.m_ToIDU.m_NextDev = HRGenerator;

					Cvert4.m_Pipe3.m_NextDev = CombineBranch;
					Cvert4.m_Pipe4.m_NextDev = CombineBranch;

					HRGenerator.m_UpstreamDev = CombineBranch;
				}
				else
				{
				}
			}
		}

		//查找支路汇流点
		public static void FindCombineBranch(ModeCvert8 Cvert8, CuPipe Pipe_First, CuPipe Pipe_Second, P_IDU IDU, BranchCombined CombineBranch)
		{
			// As for the 4-way converter, both given pipes must be empty slots before they are
			// taken over.
			if (Pipe_First.m_NextDev.m_DevType == DevType.XDev && Pipe_Second.m_NextDev.m_DevType == DevType.XDev)
			{
				//如果两边都是空位，且另一边的另一路位都是空位，则将支路点放到两个空位处,且合流也是
				CombineBranch.m_UpstreamDev = Cvert8;
				CombineBranch.m_ToIDU.m_NextDev = IDU;

				Pipe_First.m_NextDev = CombineBranch;
				Pipe_Second.m_NextDev = CombineBranch;

				IDU.m_UpstreamDev = CombineBranch;
			}
			else
			{
				// The eight-slot search scans pairs 1-2, 3-4, 5-6 and 7-8 in that order and takes
				// the first with both slots empty.
				if (Cvert8.m_Pipe1.m_NextDev.m_DevType == DevType.XDev && Cvert8.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
				{
					//支路点
					CombineBranch.m_UpstreamDev = Cvert8;
					CombineBranch.m_ToIDU.m_NextDev = IDU;

					Cvert8.m_Pipe1.m_NextDev = CombineBranch;
					Cvert8.m_Pipe2.m_NextDev = CombineBranch;

					IDU.m_UpstreamDev = CombineBranch;
				}
				else if (Cvert8.m_Pipe3.m_NextDev.m_DevType == DevType.XDev && Cvert8.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
				{
					//支路点
					CombineBranch.m_UpstreamDev = Cvert8;
					CombineBranch.m_ToIDU.m_NextDev = IDU;

					Cvert8.m_Pipe3.m_NextDev = CombineBranch;
					Cvert8.m_Pipe4.m_NextDev = CombineBranch;

					IDU.m_UpstreamDev = CombineBranch;
				}
				else if (Cvert8.m_Pipe5.m_NextDev.m_DevType == DevType.XDev && Cvert8.m_Pipe6.m_NextDev.m_DevType == DevType.XDev)
				{
					//支路点
					CombineBranch.m_UpstreamDev = Cvert8;
					CombineBranch.m_ToIDU.m_NextDev = IDU;

					Cvert8.m_Pipe5.m_NextDev = CombineBranch;
					Cvert8.m_Pipe6.m_NextDev = CombineBranch;

					IDU.m_UpstreamDev = CombineBranch;
				}
				else if (Cvert8.m_Pipe7.m_NextDev.m_DevType == DevType.XDev && Cvert8.m_Pipe8.m_NextDev.m_DevType == DevType.XDev)
				{
					//支路点
					CombineBranch.m_UpstreamDev = Cvert8;
					CombineBranch.m_ToIDU.m_NextDev = IDU;

					Cvert8.m_Pipe7.m_NextDev = CombineBranch;
					Cvert8.m_Pipe8.m_NextDev = CombineBranch;

					IDU.m_UpstreamDev = CombineBranch;
				}
				else
				{
				}
			}
		}

		//查找支路汇流点，热水机
		public static void FindCombineBranch(ModeCvert8 Cvert8, CuPipe Pipe_First, CuPipe Pipe_Second, P_HRGenerator HRGenerator, BranchCombined CombineBranch)
		{
			// Eight-slot converter with a heat generator: the given pipes are tried first, then
			// pairs 1-2 through 7-8 in order. Nothing changes when no pair is fully empty.
			if (Pipe_First.m_NextDev.m_DevType == DevType.XDev && Pipe_Second.m_NextDev.m_DevType == DevType.XDev)
			{
				//如果两边都是空位，且另一边的另一路位都是空位，则将支路点放到两个空位处,且合流也是
				CombineBranch.m_UpstreamDev = Cvert8;
				CombineBranch.m_ToIDU.m_NextDev = HRGenerator;

				Pipe_First.m_NextDev = CombineBranch;
				Pipe_Second.m_NextDev = CombineBranch;

				HRGenerator.m_UpstreamDev = CombineBranch;
			}
			else
			{
				if (Cvert8.m_Pipe1.m_NextDev.m_DevType == DevType.XDev && Cvert8.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
				{
					//支路点
					CombineBranch.m_UpstreamDev = Cvert8;
					CombineBranch.m_ToIDU.m_NextDev = HRGenerator;

					Cvert8.m_Pipe1.m_NextDev = CombineBranch;
					Cvert8.m_Pipe2.m_NextDev = CombineBranch;

					HRGenerator.m_UpstreamDev = CombineBranch;
				}
				else if (Cvert8.m_Pipe3.m_NextDev.m_DevType == DevType.XDev && Cvert8.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
				{
					//支路点
					CombineBranch.m_UpstreamDev = Cvert8;
					CombineBranch.m_ToIDU.m_NextDev = HRGenerator;

					Cvert8.m_Pipe3.m_NextDev = CombineBranch;
					Cvert8.m_Pipe4.m_NextDev = CombineBranch;

					HRGenerator.m_UpstreamDev = CombineBranch;
				}
				else if (Cvert8.m_Pipe5.m_NextDev.m_DevType == DevType.XDev && Cvert8.m_Pipe6.m_NextDev.m_DevType == DevType.XDev)
				{
					//支路点
					CombineBranch.m_UpstreamDev = Cvert8;
					CombineBranch.m_ToIDU.m_NextDev = HRGenerator;

					Cvert8.m_Pipe5.m_NextDev = CombineBranch;
					Cvert8.m_Pipe6.m_NextDev = CombineBranch;

					HRGenerator.m_UpstreamDev = CombineBranch;
				}
				else if (Cvert8.m_Pipe7.m_NextDev.m_DevType == DevType.XDev && Cvert8.m_Pipe8.m_NextDev.m_DevType == DevType.XDev)
				{
					//支路点
					CombineBranch.m_UpstreamDev = Cvert8;
					CombineBranch.m_ToIDU.m_NextDev = HRGenerator;

					Cvert8.m_Pipe7.m_NextDev = CombineBranch;
					Cvert8.m_Pipe8.m_NextDev = CombineBranch;

					HRGenerator.m_UpstreamDev = CombineBranch;
				}
				else
				{
				}
			}
		}


		/// <summary>
		/// 接近模式转换器
		/// </summary>
		/// <param name="Dev"></param>
		/// <returns></returns>
		public static BaseModeCvert FindRecentlyModeCvert(BaseConnDev Dev)
		{
			// Returns Dev itself if it is a converter; otherwise walks upstream to the nearest
			// converter. The walk stops with null at a missing upstream link or on reaching the
			// main pipe, so devices on the outdoor side are never searched.
			if (Dev is BaseModeCvert)
			{
				BaseModeCvert ModeCvert = Dev as BaseModeCvert;

				return ModeCvert;
			}
			else
			{
				if (Dev.m_UpstreamDev != null && !(Dev.m_UpstreamDev is P_MainPipe))
				{
					return FindRecentlyModeCvert(Dev.m_UpstreamDev);
				}
				else
				{
					return null;
				}
			}
		}




		/// <summary>
		/// 从管道往接模式转换器开始进行管道的选定
		/// </summary>
		/// <param name="Dev"></param>
		public static BaseConnDev FindDevConnModeCvertDirected(BaseConnDev Dev)
		{
			// Returns the device hanging directly off a converter on the path above Dev, which is
			// the root of the converter branch containing Dev. Example: an IDU under a BranchY
			// under a ModeCvert4 returns the BranchY. The result is null at the main pipe or a
			// missing link; if Dev is itself a converter, the search continues above it.
			if (Dev.m_UpstreamDev == null || Dev.m_UpstreamDev is P_MainPipe)
			{
				return null;

			}
			else if (Dev.m_UpstreamDev is BaseModeCvert)
			{
				return Dev;
			}
			else
			{
				return FindDevConnModeCvertDirected(Dev.m_UpstreamDev);
			}
		}

	
		/// <summary>
		/// 判断模式转换器分支数是否符合
		/// </summary>
		/// <param name="Cvert"></param>
		/// <returns></returns>
		public static bool IsEnoughCombinedBranch(BaseModeCvert Cvert)
		{
			bool Result = false;

			return Result;
		}
		internal static bool IsEnoughCombinedBranch(BaseModeCvert Cvert_Up, XDev xDev)
		{
			try
			{
				bool Result = false;

				// Tells whether the slot pair holding xDev is fully empty, so a combined branch
				// could be placed there. Slots are matched by m_GuidSelf. A one-slot converter
				// answers false, and a two-slot converter checks its only pair regardless of xDev.
				// An xDev found in no pair, or any other device type, leaves the result false.
				switch (Cvert_Up.m_DevType)
				{
					
					case DevType.ModeCvert1:
						{
							Result = false;
							break;
						}
					case DevType.ModeCvert2:
						{
							ModeCvert2 modeCvert = (Cvert_Up as ModeCvert2);

							if (modeCvert.m_Pipe1.m_NextDev.m_DevType == DevType.XDev && modeCvert.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
							{
								Result = true;
							}
							else
							{
								Result = false;
							}

							break;
						}
					case DevType.ModeCvert4:
						{
							ModeCvert4 modeCvert = (Cvert_Up as ModeCvert4);

							// Example: if xDev is Pipe3's device and Pipe4 also leads to an XDev,
							// the 3-4 pair is free and the result is true. If Pipe4 already feeds
							// a unit, the result is false.
							if (xDev.m_GuidSelf == modeCvert.m_Pipe1.m_NextDev.m_GuidSelf || xDev.m_GuidSelf == modeCvert.m_Pipe2.m_NextDev.m_GuidSelf)
							{
								if (modeCvert.m_Pipe1.m_NextDev.m_DevType == DevType.XDev && modeCvert.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
								{
									Result = true;
								}
								else
								{
									Result = false;
								}
							}
							else if (xDev.m_GuidSelf == modeCvert.m_Pipe3.m_NextDev.m_GuidSelf || xDev.m_GuidSelf == modeCvert.m_Pipe4.m_NextDev.m_GuidSelf)
							{
								if (modeCvert.m_Pipe3.m_NextDev.m_DevType == DevType.XDev && modeCvert.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
								{
									Result = true;
								}
								else
								{
									Result = false;
								}
							}

							break;
						}
					case DevType.ModeCvert8:
						{
							ModeCvert8 modeCvert = (Cvert_Up as ModeCvert8);

							if (xDev.m_GuidSelf == modeCvert.m_Pipe1.m_NextDev.m_GuidSelf || xDev.m_GuidSelf == modeCvert.m_Pipe2.m_NextDev.m_GuidSelf)
							{
								if (modeCvert.m_Pipe1.m_NextDev.m_DevType == DevType.XDev && modeCvert.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
								{
									Result = true;
								}
								else
								{
									Result = false;
								}
							}
							else if (xDev.m_GuidSelf == modeCvert.m_Pipe3.m_NextDev.m_GuidSelf || xDev.m_GuidSelf == modeCvert.m_Pipe4.m_NextDev.m_GuidSelf)
							{
								if (modeCvert.m_Pipe3.m_NextDev.m_DevType == DevType.XDev && modeCvert.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
								{
									Result = true;
								}
								else
								{
									Result = false;
								}
							}
							else if (xDev.m_GuidSelf == modeCvert.m_Pipe5.m_NextDev.m_GuidSelf || xDev.m_GuidSelf == modeCvert.m_Pipe6.m_NextDev.m_GuidSelf)
							{
								if (modeCvert.m_Pipe5.m_NextDev.m_DevType == DevType.XDev && modeCvert.m_Pipe6.m_NextDev.m_DevType == DevType.XDev)
								{
									Result = true;
								}
								else
								{
									Result = false;
								}
							}
							else if (xDev.m_GuidSelf == modeCvert.m_Pipe7.m_NextDev.m_GuidSelf || xDev.m_GuidSelf == modeCvert.m_Pipe8.m_NextDev.m_GuidSelf)
							{
								if (modeCvert.m_Pipe7.m_NextDev.m_DevType == DevType.XDev && modeCvert.m_Pipe8.m_NextDev.m_DevType == DevType.XDev)
								{
									Result = true;
								}
								else
								{
									Result = false;
								}
							}

							break;
						}
				}

				return Result;
			}
			catch (Exception ex)
			{

				throw ex;
			}


		}
		#endregion

			#region "选定模式转换器的支路使用为均等"   
		public static bool IsModeCvertBranchUsedSatify(HR_IndoorPipingSys IndoorSys)
		{
			// Starts true, so a system with no converters passes. The first converter for which
			// PipingHelper.CheckModeCvertBranchUsedLessLimit returns true makes the result false
			// and ends the loop.
			bool result = true;

			foreach (BaseModeCvert ModeCvert in IndoorSys.m_obModeCvert)
			{

				if (PipingHelper.CheckModeCvertBranchUsedLessLimit(ModeCvert) == true)
				{
					result = false;
					break;
				}
			}
			return result;
		}
		#endregion

		#region "室内机管路选定"

		/// <summary>
		/// 计算某条支管的总能力
		/// </summary>
		/// <param name="Dev"></param>
		/// <param name="IsIDU"></param>
		/// <returns></returns>
		public static Energy CalcDevTotalCapa(BaseConnDev Dev, bool IsIDU)
		{
			// Recursive capacity sum below Dev that counts one kind of load. With IsIDU true, only
			// indoor units and AHU kits add their unit capacity; with IsIDU false, only heat
			// generators add m_power. Unhandled device types, and the kind not being counted,
			// contribute a freshly constructed Energy.
			Energy Capa = new Energy();

			switch (Dev.m_DevType)
			{
				case DevType.HRGenerator:
					{
						if (IsIDU == true)
						{
							break;
						}
						else
						{
							P_HRGenerator HRGenerator = Dev as P_HRGenerator;

							Capa = HRGenerator.m_Generator.m_power;
						}
						break;
					}

				case DevType.IDU:
				case DevType.AHUKIT:
					{
						if (IsIDU == true)
						{
							P_IDU IDU = (Dev as P_IDU);
							Capa = IDU.m_IDU.m_IDUInfo.m_douUnitCapa;

						}
						break;
					}
				case DevType.BranchY:
					{
						BranchY branchY = (Dev as BranchY);

						// Y branches add both sides. Example with IsIDU true: IDUs of 2.8 and 5.6
						// under one Y give 8.4, and a generator on either side would add nothing.
						Energy capLeft = CalcDevTotalCapa(branchY.m_Pipe1.m_NextDev, IsIDU);
						Energy capRight = CalcDevTotalCapa(branchY.m_Pipe2.m_NextDev, IsIDU);

						Capa = new Energy();
						Capa.CalcValue = capLeft.CalcValue + capRight.CalcValue;

						break;
					}
				case DevType.BranchYCombined:
					{
						BranchCombined branchY = (Dev as BranchCombined);

						// A combined branch has a single downstream device, reached through
						// m_ToIDU.
						Capa = CalcDevTotalCapa(branchY.m_ToIDU.m_NextDev, IsIDU);

						break;
					}
				// Converters delegate to the per-size overloads, which sum their slot pairs.
				case DevType.ModeCvert1:
					{
						ModeCvert1 ModeCvert = (Dev as ModeCvert1);

						Capa = CalcModeCvertTotalCapa(ModeCvert, IsIDU);

						break;
					}
				case DevType.ModeCvert2:
					{
						ModeCvert2 ModeCvert = (Dev as ModeCvert2);

						Capa = CalcModeCvertTotalCapa(ModeCvert, IsIDU);

						break;
					}
				case DevType.ModeCvert4:
					{
						ModeCvert4 ModeCvert = (Dev as ModeCvert4);

						Capa = CalcModeCvertTotalCapa(ModeCvert, IsIDU);

						break;
					}
				case DevType.ModeCvert8:
					{
						ModeCvert8 ModeCvert = (Dev as ModeCvert8);

						Capa = CalcModeCvertTotalCapa(ModeCvert, IsIDU);

						break;
					}
				case DevType.ODU:
					{
						//不应进入此处
						break;
					}
				case DevType.BranchA:
					{
						//不应进入此处
						break;
					}
				case DevType.BranchT4:
					{
						break;
					}
				case DevType.BranchT8:
					{
						break;
					}
			}

			return Capa;
		}

		/// <summary>
		/// 求该支管的室内机台数
		/// </summary>
		/// <param name="Dev"></param>
		/// <returns></returns>
		public static int CalcDevTotalIdrCount(BaseConnDev Dev)
		{
			// Counts indoor units and AHU kits below Dev; heat generators and unhandled types
			// count zero. Example: a ModeCvert4 whose pair 1-2 shares a combined branch to one
			// IDU, and whose pair 3-4 leads to two separate IDUs, returns 1 + 2 = 3.
			int count = 0;     //计数
			switch (Dev.m_DevType)
			{
				case DevType.IDU:
				case DevType.AHUKIT:
					{
						count++;

						break;
					}
				case DevType.BranchY:
					{
						BranchY branchY = (Dev as BranchY);

						int left = CalcDevTotalIdrCount(branchY.m_Pipe1.m_NextDev);
						int right = CalcDevTotalIdrCount(branchY.m_Pipe2.m_NextDev);

						count = left + right;

						break;
					}
				case DevType.BranchYCombined:
					{
						BranchCombined branchY = (Dev as BranchCombined);

						count = CalcDevTotalIdrCount(branchY.m_ToIDU.m_NextDev);


						break;
					}
				case DevType.ModeCvert1:
					{
						ModeCvert1 ModeCvert = (Dev as ModeCvert1);

						// For a one-slot converter only Pipe1 is followed, so units on the
						// m_Pipe_Next chain are not counted.
						count = CalcDevTotalIdrCount(ModeCvert.m_Pipe1.m_NextDev);

						break;
					}
				case DevType.ModeCvert2:
					{
						ModeCvert2 ModeCvert = (Dev as ModeCvert2);

						count = CalcModeCvertTotalIdrCount(ModeCvert.m_Pipe1, ModeCvert.m_Pipe2);


						break;
					}
				case DevType.ModeCvert4:
					{ModeCvert4 ModeCvert = (Dev as ModeCvert4);

						count = CalcModeCvertTotalIdrCount(ModeCvert.m_Pipe1, ModeCvert.m_Pipe2);
						count += CalcModeCvertTotalIdrCount(ModeCvert.m_Pipe3, ModeCvert.m_Pipe4);

						break;
					}
				case DevType.ModeCvert8:
					{ModeCvert8 ModeCvert = (Dev as ModeCvert8);

						count = CalcModeCvertTotalIdrCount(ModeCvert.m_Pipe1, ModeCvert.m_Pipe2);
						count += CalcModeCvertTotalIdrCount(ModeCvert.m_Pipe3, ModeCvert.m_Pipe4);
						count += CalcModeCvertTotalIdrCount(ModeCvert.m_Pipe5, ModeCvert.m_Pipe6);
						count += CalcModeCvertTotalIdrCount(ModeCvert.m_Pipe7, ModeCvert.m_Pipe8);

						break;
					}
				case DevType.ODU:
					{
						//不应进入此处
						break;
					}
				case DevType.BranchA:
					{
						//不应进入此处
						break;
					}
				case DevType.BranchT4:
					{
						break;
					}
				case DevType.BranchT8:
					{
						break;
					}
			}

			return count;
		}

		private static int CalcModeCvertTotalIdrCount(CuPipe Pipe1, CuPipe Pipe2)
		{
			// When Pipe1 leads to a combined branch, Pipe2 leads to the same one because
			// FindCombineBranch points both slots at it. Only Pipe1 is counted, so the unit is not
			// counted twice.
			int count = 0;

			if (Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
			{
				count = CalcDevTotalIdrCount(Pipe1.m_NextDev);
			}
			else
			{
				count += CalcDevTotalIdrCount(Pipe1.m_NextDev);
				count += CalcDevTotalIdrCount(Pipe2.m_NextDev);
			}

			return count;
		}

		/// <summary>
		/// 计算支路能力
		/// </summary>
		/// <param name="Dev"></param>
		/// <returns></returns>
		public static Energy CalcBranchCapa(BaseConnDev Dev)
		{
			// Finds the root device of the converter branch holding Dev and sums indoor capacity
			// below it, so the result covers the whole converter branch rather than just Dev.
			// Outside any converter branch, an Energy with CalcValue 0 is returned.
			BaseConnDev CvertUp = FindDevConnModeCvertDirected(Dev);

			if (CvertUp == null)
			{
				return new Energy() { CalcValue = 0 };
			}

			return CalcDevTotalCapa(CvertUp, true);
		}

		/// <summary>
		/// 计算该支管的总台数
		/// </summary>
		/// <param name="Dev"></param>
		/// <returns></returns>
		public static int CalcBranchIdrCount(BaseConnDev Dev)
		{
			// Same lookup as CalcBranchCapa, but returns the unit count of the whole converter
			// branch, or 0 when Dev is not under a converter.
			BaseConnDev CvertUp = FindDevConnModeCvertDirected(Dev);

			if (CvertUp == null)
			{
				return 0;
			}

			return CalcDevTotalIdrCount(CvertUp);
		}



		/// <summary>
		/// One-slot converter: only Pipe1's subtree is summed, and m_Pipe_Next is not included.
		/// </summary>
		private static Energy CalcModeCvertTotalCapa(ModeCvert1 ModeCvert, bool IsIDU)
		{
			Energy Capa = CalcDevTotalCapa(ModeCvert.m_Pipe1.m_NextDev, IsIDU);


			return Capa;
		}

		private static Energy CalcModeCvertTotalCapa(ModeCvert2 ModeCvert, bool IsIDU)
		{
			double Capa = 0;

			Capa = CalcModeCvertTotalCapa(ModeCvert.m_Pipe1, ModeCvert.m_Pipe2, IsIDU);

			Energy CapaReulst = new Energy() { CalcValue = Capa };

			return CapaReulst;
		}

		private static Energy CalcModeCvertTotalCapa(ModeCvert4 ModeCvert, bool IsIDU)
		{
			double Capa = 0;

			Capa += CalcModeCvertTotalCapa(ModeCvert.m_Pipe1, ModeCvert.m_Pipe2, IsIDU);
			Capa += CalcModeCvertTotalCapa(ModeCvert.m_Pipe3, ModeCvert.m_Pipe4, IsIDU);

			Energy CapaReulst = new Energy() { CalcValue = Capa };

			return CapaReulst;
		}

		private static Energy CalcModeCvertTotalCapa(ModeCvert8 ModeCvert, bool IsIDU)
		{
			double Capa = 0;

			Capa += CalcModeCvertTotalCapa(ModeCvert.m_Pipe1, ModeCvert.m_Pipe2, IsIDU);
			Capa += CalcModeCvertTotalCapa(ModeCvert.m_Pipe3, ModeCvert.m_Pipe4, IsIDU);
			Capa += CalcModeCvertTotalCapa(ModeCvert.m_Pipe5, ModeCvert.m_Pipe6, IsIDU);
			Capa += CalcModeCvertTotalCapa(ModeCvert.m_Pipe7, ModeCvert.m_Pipe8, IsIDU);

			Energy CapaReulst = new Energy() { CalcValue = Capa };

			return CapaReulst;
		}

		/// <summary>
		/// A pair whose first pipe leads to a combined branch is summed once, since both slots
		/// reach that same device. Otherwise both pipes' subtrees are added.
		/// </summary>
		private static double CalcModeCvertTotalCapa(CuPipe Pipe1, CuPipe Pipe2, bool IsIDU)
		{
			double Capa = 0;

			if (Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
			{
				Capa = CalcDevTotalCapa(Pipe1.m_NextDev, IsIDU).CalcValue;
			}
			else
			{
				Capa += CalcDevTotalCapa(Pipe1.m_NextDev, IsIDU).CalcValue;
				Capa += CalcDevTotalCapa(Pipe2.m_NextDev, IsIDU).CalcValue;
			}

			return Capa;
		}
		#endregion

		#region "室内机配管选定"

		public void InoodrPipingSelect(HWHeatRecoveryPipingSys PipingSys)
		{
			// The flag from PipingHelper.IsUsedImperial is passed as IsU to every diameter and
			// branch lookup in the indoor pass.
			bool metric = PipingHelper.IsUsedImperial(PipingSys.m_IndoorPipingSys);

			BaseConnDev FirstDev = PipingSys.m_IndoorPipingSys.GetIndoorFirstBranch();

			if (FirstDev != null)
			{
				// The walk starts at the first indoor branch with IsUpstreamOfModeCvert true, so
				// high-pressure gas pipes are sized until a converter is reached. Y-branch
				// capacities are capped against ODU_check, which MainPipeSelect sets.
				IndoorPipingSelect(FirstDev, metric, true, PipingSys.m_OutdoorPipingSys.m_SysODU.m_strModel, PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.m_ODUType.m_RefrigerantType);
			}
			else
			{
				//必定有室内机
			}

			// Water pipes are set after refrigerant sizing and do not depend on its results.
			WaterPipeSelect(PipingSys);
		}
		private void WaterPipeSelect(HWHeatRecoveryPipingSys PipingSys)
		{
			// Every generator water pipe, and both water pipes of every SanTong, get the same
			// fixed diameter string regardless of capacity.
			foreach (P_HRGenerator HRGen in PipingSys.m_IndoorPipingSys.m_obGenerator)
			{
				HRGen.m_WaterPipe.m_strDiameter = "DN25/DN25";
			}
			foreach (SanTong SanTong in PipingSys.m_IndoorPipingSys.m_SanTong)
			{
				SanTong.m_WaterPipe1.m_strDiameter = "DN25/DN25";
				SanTong.m_WaterPipe2.m_strDiameter = "DN25/DN25";
			}
		}
		private Energy IndoorPipingSelect(BaseConnDev Dev, bool IsU, bool IsUpstreamOfModeCvert, string ODUModel, RefrigerantType refType, CuPipe ParentPipe = null)
		{
			// Post-order sizing of the indoor tree. Each case first gets the capacity of its
			// subtrees, then sizes the pipes into its children from their own capacities, and
			// returns its total upward. IsUpstreamOfModeCvert is true above converters and along a
			// converter's m_Pipe_Next chain, and false inside converter slots. ParentPipe carries
			// the pipe that led into the current device, so converter slot pipes can add its
			// length.
			Energy Capa = new Energy();

			switch (Dev.m_DevType)
			{
				case DevType.AHUKIT:
					{
						// An AHU kit sizes its liquid and low-pressure gas pipes separately. Each
						// lookup fills one diameter and clears the other two.
						P_AHUKIT ahu = (Dev as P_AHUKIT);
						Capa = ahu.m_IDU.m_IDUInfo.m_douUnitCapa;
						ahu.m_PipeLiquidToAHU = BranchToAHUKIT_LiquidPipeSelect(ahu.m_PipeLiquidToAHU, IsU, Capa, refType);
						ahu.m_PipeGaseLowToAHU = BranchToAHUKIT_GaseLowPipeSelect(ahu.m_PipeGaseLowToAHU, IsU, Capa, refType);
						break;
					}
			
				case DevType.IDU:
					{
						P_IDU IDU = (Dev as P_IDU);
						Capa = IDU.m_IDU.m_IDUInfo.m_douUnitCapa;
						break;
					}

				case DevType.HRGenerator:
					{
						// A heat generator returns a new Energy that copies m_capacity's value, so
						// changes to the returned object do not reach the generator.
						P_HRGenerator Gene = Dev as P_HRGenerator;
						//记载加热能力，供以后用于水的管路计算
						Capa = new Energy() { CalcValue = Gene.m_Generator.m_capacity.CalcValue };

						break;
					}
				case DevType.BranchY:
					{
						BranchY branchY = (Dev as BranchY);
						try
						{
							// Children are processed before this branch's pipes, so converter slot
							// pipes already carry their final diameters when the upsizing checks
							// below read them.
							Energy CapaLeft = IndoorPipingSelect(branchY.m_Pipe1.m_NextDev, IsU, IsUpstreamOfModeCvert, ODUModel, refType, branchY.m_Pipe1);
							Energy CapaRight = IndoorPipingSelect(branchY.m_Pipe2.m_NextDev, IsU, IsUpstreamOfModeCvert, ODUModel, refType, branchY.m_Pipe2);

							// Each outlet pipe is sized from the capacity of its own side, not
							// from the branch total.
							branchY.m_Pipe1 = PipeSelect(branchY.m_Pipe1, IsU, CapaLeft, IsUpstreamOfModeCvert, refType);
							branchY.m_Pipe2 = PipeSelect(branchY.m_Pipe2, IsU, CapaRight, IsUpstreamOfModeCvert, refType);

							bool isIncreaseMetric = false;
						    // A 6.35 liquid outlet that feeds a converter with any slot liquid
						    // pipe at 9.52 is raised one size. Both dot and comma decimal forms
						    // are compared.
						    if (branchY.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6.35" || branchY.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6,35")
								isIncreaseMetric = BranchToCvert(branchY.m_Pipe1.m_NextDev);
							if (isIncreaseMetric)
							{
								branchY.m_Pipe1.m_douLiquid = branchY.m_Pipe1.m_douLiquid.IncreaseSize();
							}
							var isIncreaseMetric1 = false;
							if (branchY.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6.35" || branchY.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6,35")
								isIncreaseMetric1 = BranchToCvert(branchY.m_Pipe2.m_NextDev);
							if (isIncreaseMetric1)
							{
								branchY.m_Pipe2.m_douLiquid = branchY.m_Pipe2.m_douLiquid.IncreaseSize();
							}
							var isIncreaseMetric2 = false;
							// Likewise, a 9.52 low-pressure gas outlet feeding a converter whose
							// slot gas pipe is 12.7 is raised one size. The high-pressure gas pipe
							// is raised too when this branch sits above converters.
							if (branchY.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9.52" || branchY.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9,52")
								isIncreaseMetric2 = BranchToCvert_Gas(branchY.m_Pipe1.m_NextDev);
							if (isIncreaseMetric2)
							{
								branchY.m_Pipe1.m_douGaseLow = branchY.m_Pipe1.m_douGaseLow.IncreaseSize();
								if (IsUpstreamOfModeCvert)
								{
									branchY.m_Pipe1.m_douGaseHigh = branchY.m_Pipe1.m_douGaseHigh.IncreaseSize();

								}
							}
							var isIncreaseMetric3 = false;
							if (branchY.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9.52" || branchY.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9,52")
								isIncreaseMetric3 = BranchToCvert_Gas(branchY.m_Pipe2.m_NextDev);
							if (isIncreaseMetric3)
							{
								branchY.m_Pipe2.m_douGaseLow = branchY.m_Pipe2.m_douGaseLow.IncreaseSize();
								if (IsUpstreamOfModeCvert)
								{
									branchY.m_Pipe2.m_douGaseHigh = branchY.m_Pipe2.m_douGaseHigh.IncreaseSize();

								}
							}
							// The branch kit is chosen from the summed capacity, capped at 1.6
							// times the outdoor total. Example: ODU_check 28 with sides of 30 and
							// 20 gives 50, capped to 44.8. The parent also receives the capped
							// value.
							Capa = new Energy() { CalcValue = CapaLeft.CalcValue + CapaRight.CalcValue };
							Capa.CalcValue = Capa.CalcValue > ODU_check.CalcValue * 1.6 ? ODU_check.CalcValue * 1.6 : Capa.CalcValue;
							BranchSelect(branchY, IsU, Capa, IsUpstreamOfModeCvert);
						}
						catch (Exception ex)
						{

							throw ex;
						}

						break;
					}
				case DevType.BranchYCombined:
					{
						BranchCombined branchY = (Dev as BranchCombined);

						// The combined branch uses its single unit's capacity both for the kit
						// choice and for its m_ToIDU pipe. No ParentPipe is passed, so the length
						// rule uses only m_ToIDU's own length.
						Energy Cap1 = IndoorPipingSelect(branchY.m_ToIDU.m_NextDev, IsU, IsUpstreamOfModeCvert, ODUModel, refType);


						BranchSelect(branchY, IsU, Cap1, IsUpstreamOfModeCvert);
						branchY.m_ToIDU = PipeSelect(branchY.m_ToIDU, IsU, Cap1, IsUpstreamOfModeCvert, refType);

						break;
					}
				case DevType.ModeCvert1:
					{
						ModeCvert1 ModeCvert = (Dev as ModeCvert1);

						// Converter slots are processed with IsUpstreamOfModeCvert false, so their
						// pipes get no high-pressure gas size. Slot pipes pass the converter's
						// incoming ParentPipe to the length rule.
						Energy Capa1 = IndoorPipingSelect(ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe1);

						ModeCvert.m_Pipe1 = PipeSelect(ModeCvert.m_Pipe1, IsU, Capa1, false, refType, ParentPipe);

						// In series mode, the m_Pipe_Next chain continues with the flag true and
						// its capacity is added to the converter total. Otherwise m_Pipe_Next is
						// replaced by a new empty CuPipe.
						if (ModeCvert.m_ModeCvertType == ModeCvertType.Series)
						{
							Energy Capa2 = IndoorPipingSelect(ModeCvert.m_Pipe_Next.m_NextDev, IsU, true, ODUModel, refType, ModeCvert.m_Pipe_Next);
							ModeCvert.m_Pipe_Next = PipeSelect(ModeCvert.m_Pipe_Next, IsU, Capa2, true, refType, ParentPipe);
							Capa = new Energy() { CalcValue = Capa1.CalcValue + Capa2.CalcValue };
						}
						else
						{
							ModeCvert.m_Pipe_Next = new CuPipe();
							Capa = new Energy() { CalcValue = Capa1.CalcValue };
						}

						// The converter model is looked up by slot count and outdoor model.
						ModeCvert.m_ModeConverter = ModeConverterSelect(1, ODUModel);

						break;
					}
				case DevType.ModeCvert2:
					{
						ModeCvert2 ModeCvert = (Dev as ModeCvert2);

						// When slot 1 leads to a combined branch, slot 2 shares it, so only Pipe1
						// is sized and its capacity is counted once. Pipe2's diameters are left as
						// they were, and no ParentPipe is passed, so the length rule sees only the
						// slot pipe.
						if (ModeCvert.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
						{

							Capa = IndoorPipingSelect(ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType);
							ModeCvert.m_Pipe1 = PipeSelect(ModeCvert.m_Pipe1, IsU, Capa, false, refType);


						}
						else
						{
							Energy Capa1 = IndoorPipingSelect(ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe1);
							Energy Capa2 = IndoorPipingSelect(ModeCvert.m_Pipe2.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe2);

							ModeCvert.m_Pipe1 = PipeSelect(ModeCvert.m_Pipe1, IsU, Capa1, false, refType, ParentPipe);
							ModeCvert.m_Pipe2 = PipeSelect(ModeCvert.m_Pipe2, IsU, Capa2, false, refType, ParentPipe);

							Capa = new Energy() { CalcValue = Capa1.CalcValue + Capa2.CalcValue };
						}

						if (ModeCvert.m_ModeCvertType == ModeCvertType.Series)
						{
							double CapSum = Capa.CalcValue;

							Energy Capa3 = IndoorPipingSelect(ModeCvert.m_Pipe_Next.m_NextDev, IsU, true, ODUModel, refType, ModeCvert.m_Pipe_Next);

							ModeCvert.m_Pipe_Next = PipeSelect(ModeCvert.m_Pipe_Next, IsU, Capa3, true, refType, ParentPipe);

							CapSum += Capa3.CalcValue;

							Capa = new Energy() { CalcValue = CapSum };
						}
						else
						{
							ModeCvert.m_Pipe_Next = new CuPipe();
						}

						ModeCvert.m_ModeConverter = ModeConverterSelect(2, ODUModel);


						break;
					}
				case DevType.ModeCvert4:
					{
						ModeCvert4 ModeCvert = (Dev as ModeCvert4);

						double CapTotal = 0;

						// Each slot pair of the four- and eight-slot converters follows the
						// two-slot rule: one sizing for a shared combined branch, otherwise both
						// pipes. CapTotal accumulates every pair plus any series chain before it
						// becomes the returned capacity.
						if (ModeCvert.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
						{
							Capa = IndoorPipingSelect(ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType);
							CapTotal += Capa.CalcValue;
							Capa = new Energy() { CalcValue = CapTotal };
							ModeCvert.m_Pipe1 = PipeSelect(ModeCvert.m_Pipe1, IsU, Capa, false, refType);


						}
						else
						{
							Energy Capa1 = IndoorPipingSelect(ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe1);
							Energy Capa2 = IndoorPipingSelect(ModeCvert.m_Pipe2.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe2);

							ModeCvert.m_Pipe1 = PipeSelect(ModeCvert.m_Pipe1, IsU, Capa1, false, refType, ParentPipe);
							ModeCvert.m_Pipe2 = PipeSelect(ModeCvert.m_Pipe2, IsU, Capa2, false, refType, ParentPipe);

							CapTotal += Capa1.CalcValue + Capa2.CalcValue;
						}

						if (ModeCvert.m_Pipe3.m_NextDev.m_DevType == DevType.BranchYCombined)
						{
							Capa = IndoorPipingSelect(ModeCvert.m_Pipe3.m_NextDev, IsU, false, ODUModel, refType);
							CapTotal += Capa.CalcValue;
							ModeCvert.m_Pipe3 = PipeSelect(ModeCvert.m_Pipe3, IsU, Capa, false, refType);
							Capa = new Energy() { CalcValue = CapTotal };


						}
						else
						{
							Energy Capa3 = IndoorPipingSelect(ModeCvert.m_Pipe3.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe3);
							Energy Capa4 = IndoorPipingSelect(ModeCvert.m_Pipe4.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe4);

							ModeCvert.m_Pipe3 = PipeSelect(ModeCvert.m_Pipe3, IsU, Capa3, false, refType, ParentPipe);
							ModeCvert.m_Pipe4 = PipeSelect(ModeCvert.m_Pipe4, IsU, Capa4, false, refType, ParentPipe);

							CapTotal += Capa3.CalcValue + Capa4.CalcValue;
						}

						if (ModeCvert.m_ModeCvertType == ModeCvertType.Series)
						{
							Energy Capa5 = IndoorPipingSelect(ModeCvert.m_Pipe_Next.m_NextDev, IsU, true, ODUModel, refType, ModeCvert.m_Pipe_Next);
							ModeCvert.m_Pipe_Next = PipeSelect(ModeCvert.m_Pipe_Next, IsU, Capa5, true, refType, ParentPipe);
							CapTotal += Capa5.CalcValue;
						}
						else
						{
							ModeCvert.m_Pipe_Next = new CuPipe();
						}


						Capa = new Energy() { CalcValue = CapTotal };



						ModeCvert.m_ModeConverter = ModeConverterSelect(4, ODUModel);
						break;
					}
				case DevType.ModeCvert8:
					{
						ModeCvert8 ModeCvert = (Dev as ModeCvert8);

						double CapTotal = 0;


						if (ModeCvert.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
						{
							Capa = IndoorPipingSelect(ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType);
							CapTotal += Capa.CalcValue;
							Capa = new Energy() { CalcValue = CapTotal };
							ModeCvert.m_Pipe1 = PipeSelect(ModeCvert.m_Pipe1, IsU, Capa, false, refType);


						}
						else
						{
							Energy Capa1 = IndoorPipingSelect(ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe1);
							Energy Capa2 = IndoorPipingSelect(ModeCvert.m_Pipe2.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe2);

							ModeCvert.m_Pipe1 = PipeSelect(ModeCvert.m_Pipe1, IsU, Capa1, false, refType, ParentPipe);
							ModeCvert.m_Pipe2 = PipeSelect(ModeCvert.m_Pipe2, IsU, Capa2, false, refType, ParentPipe);

							CapTotal += Capa1.CalcValue + Capa2.CalcValue;
						}

						if (ModeCvert.m_Pipe3.m_NextDev.m_DevType == DevType.BranchYCombined)
						{
							Capa = IndoorPipingSelect(ModeCvert.m_Pipe3.m_NextDev, IsU, false, ODUModel, refType);
							CapTotal += Capa.CalcValue;
							ModeCvert.m_Pipe3 = PipeSelect(ModeCvert.m_Pipe3, IsU, Capa, false, refType);
							Capa = new Energy() { CalcValue = CapTotal };


						}
						else
						{
							Energy Capa3 = IndoorPipingSelect(ModeCvert.m_Pipe3.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe3);
							Energy Capa4 = IndoorPipingSelect(ModeCvert.m_Pipe4.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe4);

							ModeCvert.m_Pipe3 = PipeSelect(ModeCvert.m_Pipe3, IsU, Capa3, false, refType, ParentPipe);
							ModeCvert.m_Pipe4 = PipeSelect(ModeCvert.m_Pipe4, IsU, Capa4, false, refType, ParentPipe);

							CapTotal += Capa3.CalcValue + Capa4.CalcValue;
						}

						if (ModeCvert.m_Pipe5.m_NextDev.m_DevType == DevType.BranchYCombined)
						{
							Capa = IndoorPipingSelect(ModeCvert.m_Pipe5.m_NextDev, IsU, false, ODUModel, refType);
							CapTotal += Capa.CalcValue;
							ModeCvert.m_Pipe5 = PipeSelect(ModeCvert.m_Pipe5, IsU, Capa, false, refType);
							Capa = new Energy() { CalcValue = CapTotal };


						}
						else
						{
							Energy Capa5 = IndoorPipingSelect(ModeCvert.m_Pipe5.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe5);
							Energy Capa6 = IndoorPipingSelect(ModeCvert.m_Pipe6.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe6);

							ModeCvert.m_Pipe5 = PipeSelect(ModeCvert.m_Pipe5, IsU, Capa5, false, refType, ParentPipe);
							ModeCvert.m_Pipe6 = PipeSelect(ModeCvert.m_Pipe6, IsU, Capa6, false, refType, ParentPipe);

							CapTotal += Capa5.CalcValue + Capa6.CalcValue;
						}

						if (ModeCvert.m_Pipe7.m_NextDev.m_DevType == DevType.BranchYCombined)
						{
							Capa = IndoorPipingSelect(ModeCvert.m_Pipe7.m_NextDev, IsU, false, ODUModel, refType);
							CapTotal += Capa.CalcValue;
							ModeCvert.m_Pipe7 = PipeSelect(ModeCvert.m_Pipe7, IsU, Capa, false, refType);
							Capa = new Energy() { CalcValue = CapTotal };


						}
						else
						{
							Energy Capa7 = IndoorPipingSelect(ModeCvert.m_Pipe7.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe7);
							Energy Capa8 = IndoorPipingSelect(ModeCvert.m_Pipe8.m_NextDev, IsU, false, ODUModel, refType, ModeCvert.m_Pipe8);

							ModeCvert.m_Pipe7 = PipeSelect(ModeCvert.m_Pipe7, IsU, Capa7, false, refType, ParentPipe);
							ModeCvert.m_Pipe8 = PipeSelect(ModeCvert.m_Pipe8, IsU, Capa8, false, refType, ParentPipe);

							CapTotal += Capa7.CalcValue + Capa8.CalcValue;
						}

						if (ModeCvert.m_ModeCvertType == ModeCvertType.Series)
						{
							Energy Capa9 = IndoorPipingSelect(ModeCvert.m_Pipe_Next.m_NextDev, IsU, true, ODUModel, refType, ModeCvert.m_Pipe_Next);
							ModeCvert.m_Pipe_Next = PipeSelect(ModeCvert.m_Pipe_Next, IsU, Capa9, true, refType, ParentPipe);
							CapTotal += Capa9.CalcValue;
						}
						else
						{
							ModeCvert.m_Pipe_Next = new CuPipe();
						}


						Capa = new Energy() { CalcValue = CapTotal };
						ModeCvert.m_ModeConverter = ModeConverterSelect(8, ODUModel);
						break;
					}
				// Outdoor units, A branches and T branches return a freshly constructed Energy
				// without sizing anything.
				case DevType.ODU:
					{
						//不应进入此处
						break;
					}
				case DevType.BranchA:
					{
						//不应进入此处
						break;
					}
				case DevType.BranchT4:
					{
						break;
					}
				case DevType.BranchT8:
					{
						break;
					}


			}

			return Capa;
		}
		private bool BranchToCvert( BaseConnDev Dev)
		{
			// Returns true when Dev is a converter and any of its slot liquid pipes, already sized
			// by the recursion, reads 9.52 in either decimal form. Non-converter devices give
			// false. The caller uses this to raise a 6.35 liquid outlet one size.
			bool isIncreaseMetric = false;

			switch (Dev.m_DevType)
			{
				case DevType.ModeCvert1:
					{
						ModeCvert1 modeCvert = (Dev as ModeCvert1);
						
						if (modeCvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || modeCvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52")
						{
							isIncreaseMetric = true;
						}
						break;
					}
				case DevType.ModeCvert2:
					{
						ModeCvert2 modeCvert = (Dev as ModeCvert2);

						if (modeCvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || modeCvert.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" ||
							modeCvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || modeCvert.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52")
						{
							isIncreaseMetric = true;
						}
						break;
					}
				case DevType.ModeCvert4:
					{
						ModeCvert4 modeCvert = (Dev as ModeCvert4);

						if (modeCvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || modeCvert.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" ||
							modeCvert.m_Pipe3.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || modeCvert.m_Pipe4.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" ||
							modeCvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || modeCvert.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" ||
							modeCvert.m_Pipe3.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || modeCvert.m_Pipe4.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52")
						{
							isIncreaseMetric = true;
						}
						break;
					}
				case DevType.ModeCvert8:
					{
						ModeCvert8 modeCvert = (Dev as ModeCvert8);

						if (modeCvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || modeCvert.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" ||
							modeCvert.m_Pipe3.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || modeCvert.m_Pipe4.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" ||
							modeCvert.m_Pipe5.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || modeCvert.m_Pipe6.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" ||
							modeCvert.m_Pipe7.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || modeCvert.m_Pipe8.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" ||
							modeCvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || modeCvert.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" ||
							modeCvert.m_Pipe3.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || modeCvert.m_Pipe4.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" ||
							modeCvert.m_Pipe5.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || modeCvert.m_Pipe6.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" ||
							modeCvert.m_Pipe7.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || modeCvert.m_Pipe8.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52")
						{
							isIncreaseMetric = true;
						}
						break;
					}
			}

			return isIncreaseMetric;
		}
		private bool BranchToCvert_Gas(BaseConnDev Dev)
		{
			// Gas counterpart: returns true when any slot's low-pressure gas pipe on the converter
			// reads 12.7 in either decimal form.
			bool isIncreaseMetric = false;

			switch (Dev.m_DevType)
			{
				case DevType.ModeCvert1:
					{
						ModeCvert1 modeCvert = (Dev as ModeCvert1);

						if (modeCvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || modeCvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal)  == "12,7")
						{
							isIncreaseMetric = true;
						}
						break;
					}
				case DevType.ModeCvert2:
					{
						ModeCvert2 modeCvert = (Dev as ModeCvert2);

						if (modeCvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || modeCvert.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" ||
							modeCvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || modeCvert.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7")
						{
							isIncreaseMetric = true;
						}
						break;
					}
				case DevType.ModeCvert4:
					{
						ModeCvert4 modeCvert = (Dev as ModeCvert4);

						if (modeCvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || modeCvert.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" ||
							modeCvert.m_Pipe3.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || modeCvert.m_Pipe4.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" ||
							modeCvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || modeCvert.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" ||
							modeCvert.m_Pipe3.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || modeCvert.m_Pipe4.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7")
						{
							isIncreaseMetric = true;
						}
						break;
					}
				case DevType.ModeCvert8:
					{
						ModeCvert8 modeCvert = (Dev as ModeCvert8);

						if (modeCvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || modeCvert.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" ||
							modeCvert.m_Pipe3.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || modeCvert.m_Pipe4.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" ||
							modeCvert.m_Pipe5.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || modeCvert.m_Pipe6.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" ||
							modeCvert.m_Pipe7.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || modeCvert.m_Pipe8.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" ||
							modeCvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || modeCvert.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" ||
							modeCvert.m_Pipe3.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || modeCvert.m_Pipe4.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" ||
							modeCvert.m_Pipe5.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || modeCvert.m_Pipe6.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" ||
							modeCvert.m_Pipe7.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || modeCvert.m_Pipe8.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7")

						{
							isIncreaseMetric = true;
						}
						break;
					}
			}

			return isIncreaseMetric;
		}

		public PipingModeConverter ModeConverterSelect(int SpiltCount, string ODUModel)
		{
            // The current area and frequency from the project container select the outdoor series
            // table, which supplies the metric flag for ODUModel. The converter is then looked up
            // by slot count, model and that flag.
            iProjectContainerHelpr ProjHelper = ProjectContainerHelpr.GetInstance();
            Area area = ProjHelper.GetCurrArea();

            FrequenceType freq = ProjHelper.GetCurrFreq();
            PipingModeConverter ModeCvert = new PipingModeConverter();
			DBPipingModeConverterHelper ModeCvertHelper = DBPipingModeConverterHelper.GetInstance();
            DBODUSeriesHelper DBHelper = DBODUSeriesHelper.GetInstance(area, freq);
			bool IsR = DBHelper.GetODUMetricValue(ODUModel);
            ModeCvert = ModeCvertHelper.GetPipingModeConverter(SpiltCount, ODUModel, IsR);

			return ModeCvert;
		}

		private CuPipe PipeSelect(CuPipe Pipe, bool IsU, Energy Capa, bool IsUpstreamOfModeCvert, RefrigerantType refType, CuPipe ParentPipe = null)
		{
			// Pipes into an AHU kit use the liquid-only sizing instead of the general table
			// lookup.
			if (Pipe.m_NextDev is P_AHUKIT)
			{
				Pipe = BranchToAHUKIT_LiquidPipeSelect(Pipe, IsU, Capa, refType, ParentPipe);
			}
			else
			{
				VRFDataBase.DBPipingDiameterHelper PipeDiaHelper = DBPipingDiameterHelper.GetInstance();

				// Diameters come from the table without enlargement. High-pressure gas is written
				// only above converters, so inside converter slots m_douGaseHigh keeps whatever
				// value it already had.
				VRFModel.Piping.PipeDevice.PipeInfo PipeInfo = PipeDiaHelper.GetPipeInfo(Capa, IsU, refType);

				//液管
				Pipe.m_douLiquid = PipeInfo.GetValue(DiaType.Liquid, false);

				//低压气管
				Pipe.m_douGaseLow = PipeInfo.GetValue(DiaType.GasLow, false);

				if (IsUpstreamOfModeCvert)
				{
					//高压气管
					Pipe.m_douGaseHigh = PipeInfo.GetValue(DiaType.GasHigh, false);
				}
				double IDUToFirstBranch = GetIDUToFirstBranch(Pipe, IsU, Capa, IsUpstreamOfModeCvert);
				// This is the run length to the nearest branch point. For a converter slot pipe
				// leading straight to an IDU, it also includes the pipe feeding the converter.
				// Example: 4 into the converter plus 9 on the slot gives 13, which is compared
				// against Branch_to_IDU_Length_HR6.
				double IDUToRecentBranch = GetIDUToRecentBranch(ParentPipe, Pipe);
				// Past that length, a 6.35 liquid pipe and a 9.52 low-pressure gas pipe to an
				// indoor unit are each raised one size. Other sizes stay as they are, and each
				// change is written to the console.
				if (Pipe.m_NextDev.m_DevType == DevType.IDU && IDUToRecentBranch > PipingHelper.Branch_to_IDU_Length_HR6)
				{
					if (Pipe.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6.35" || Pipe.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6,35")
					{
						Pipe.m_douLiquid = Pipe.m_douLiquid.IncreaseSize();
						Console.WriteLine(Pipe.m_douLiquid.Value + "增大管径");
					}
					else
					{

					}
					if (Pipe.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9.52" || Pipe.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9,52")
					{
						Pipe.m_douGaseLow = Pipe.m_douGaseLow.IncreaseSize();
						Console.WriteLine(Pipe.m_douGaseLow.Value + "增大管径");
					}
					else
					{

					}
				}
			}

			return Pipe;
		}

		private CuPipe BranchToAHUKIT_LiquidPipeSelect(CuPipe Pipe, bool IsU, Energy Capa, RefrigerantType refType, CuPipe ParentPipe = null)
		{
			// Fills only the liquid diameter from the capacity table and resets both gas diameters
			// to new PipeDimension objects, so this pipe carries a single line.
			VRFDataBase.DBPipingDiameterHelper PipeDiaHelper = DBPipingDiameterHelper.GetInstance();

			VRFModel.Piping.PipeDevice.PipeInfo PipeInfo = PipeDiaHelper.GetPipeInfo(Capa, IsU, refType);

			//液管
			Pipe.m_douLiquid = PipeInfo.GetValue(DiaType.Liquid, false);

			//低压气管
			Pipe.m_douGaseLow = new PipeDimension();

			//高压气管
			Pipe.m_douGaseHigh = new PipeDimension();
			// GetIDUToRecentBranch adds a parent length only for IDUs, so for an AHU kit this is
			// always the pipe's own length. If that length exceeds Branch_to_IDU_Length_HR6, a
			// 6.35 liquid size is raised one step.
			double IDUToRecentBranch = GetIDUToRecentBranch(ParentPipe, Pipe);

			if (Pipe.m_NextDev != null)
			{
				if (Pipe.m_NextDev.m_DevType == DevType.AHUKIT && IDUToRecentBranch > PipingHelper.Branch_to_IDU_Length_HR6)
				{
					if (Pipe.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6.35" || Pipe.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6,35")
					{
						Pipe.m_douLiquid = Pipe.m_douLiquid.IncreaseSize();
						Console.WriteLine(Pipe.m_douLiquid.Value + "增大管径");
					}
				}
			}
			return Pipe;
		}
		private CuPipe BranchToAHUKIT_GaseLowPipeSelect(CuPipe Pipe, bool IsU, Energy Capa, RefrigerantType refType, CuPipe ParentPipe = null)
		{
			// Mirror of the liquid version: only the low-pressure gas diameter is kept. It is
			// raised one size from 9.52 when the run to an AHU kit is over the limit.
			VRFDataBase.DBPipingDiameterHelper PipeDiaHelper = DBPipingDiameterHelper.GetInstance();

			VRFModel.Piping.PipeDevice.PipeInfo PipeInfo = PipeDiaHelper.GetPipeInfo(Capa, IsU, refType);

			//低压气管
			Pipe.m_douGaseLow = PipeInfo.GetValue(DiaType.GasLow, false);

			//液管
			Pipe.m_douLiquid = new PipeDimension();

			//高压气管
			Pipe.m_douGaseHigh = new PipeDimension();

			double IDUToRecentBranch = GetIDUToRecentBranch(ParentPipe, Pipe);

			if (Pipe.m_NextDev != null)
			{
				if (Pipe.m_NextDev.m_DevType == DevType.AHUKIT && IDUToRecentBranch > PipingHelper.Branch_to_IDU_Length_HR6)
				{
					if (Pipe.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9.52" || Pipe.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9,52")
					{
						Pipe.m_douGaseLow = Pipe.m_douGaseLow.IncreaseSize();
						Console.WriteLine(Pipe.m_douGaseLow.Value + "增大管径");
					}
				}
			}

			return Pipe;
		}
		//表格取到分支至最近分支之间的管长和支路到IDU的管长
		private double GetIDUToRecentBranch(CuPipe ParentPipe, CuPipe Pipe)
		{
			// The parent pipe's length is added only when ParentPipe leads into a converter and
			// Pipe ends at an IDU. In every other case, including a null ParentPipe, the pipe's
			// own length is returned.
			double douLengthResult = 0;
			if (ParentPipe != null && ParentPipe.m_NextDev is BaseModeCvert && Pipe.m_NextDev.m_DevType == DevType.IDU)
			{
				douLengthResult = ParentPipe.m_douLength.CalcValue + Pipe.m_douLength.CalcValue;
			}
			else
			{
				douLengthResult = Pipe.m_douLength.CalcValue;
			}
			return douLengthResult;
		}
		private double GetIDUToFirstBranch(CuPipe Pipe, bool IsU, Energy Capa, bool IsUpstreamOfModeCvert)
		{
			double douLengthResult = 0;
			if (Pipe.m_NextDev is ModeCvert1)
			{
			}
			else if (Pipe.m_NextDev is ModeCvert2)
			{
			}
			return 0;
		}
		private void BranchSelect(BaseBranch branch, bool IsU, Energy Capa, bool IsUpstreamOfModeCvert)
		{
			// Branch kits are fetched with type 2. A Y branch above converters uses selector code
			// 1; a Y branch inside a converter, and every combined branch, uses code 6. Other
			// device types keep the empty PipingBranch built here.
			int BranchType = 2;

			VRFDataBase.DBPipingBranchHelper DBBranchHelper = DBPipingBranchHelper.GetInstance();
			PipingBranch BranchInfo = new PipingBranch();
			switch (branch.m_DevType)
			{

				case DevType.BranchY:
					{
						if (IsUpstreamOfModeCvert)
						{
							BranchInfo = DBBranchHelper.GetPipingBranch(IsU, 1, Capa, BranchType);
						}
						else
						{
							BranchInfo = DBBranchHelper.GetPipingBranch(IsU, 6, Capa, BranchType);
						}
						break;
					}
				case DevType.BranchYCombined:
					{
						BranchInfo = DBBranchHelper.GetPipingBranch(IsU, 6, Capa, BranchType);
						break;
					}
			}
			// A null lookup leaves the branch's previous model, customer model and description
			// untouched.
			if (BranchInfo != null)
			{
				branch.m_strModel = BranchInfo.m_BranchModel;
				branch.m_strModelCustomer = BranchInfo.m_BranchModelCustomer;
				branch.m_Describe = BranchInfo.m_describe;
			}
			else
			{
			}
		}

		//找到小心跳支路并且选定管路
		public void BranchDiaAndVariablePipeSelect(HWHeatRecoveryPipingSys PipingSys)
		{
			// An outdoor-side branch above the main pipe first has its total port matched to the
			// main pipe and its outlets processed. The indoor tree is then walked from the main
			// pipe. This reads m_strModel and pipe diameters, so it must run after both sizing
			// passes.
			if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev is BaseBranch)
			{
				VRFDataBase.DBPipingBranchHelper DBBranchHelper = DBPipingBranchHelper.GetInstance();
				BaseBranch Branch = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev as BaseBranch;
				VRFModel.Piping.PipeDevice.BranchDiameter DiaRange = DBBranchHelper.GetBranchDiameter(Branch.m_strModel);
				Branch.m_branchType = DiaRange.BranchDiaType;
				Branch.m_branchTotal = BranchDiaSelect(DiaRange.BranchTotal, PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
				BranchPipeSelect(Branch);
			}
			BranchTotalPipeSelect(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
		}
		//找到小心跳支路并且选定管路
		public void BranchTotalPipeSelect(CuPipe Pipe)
		{
			VRFDataBase.DBPipingBranchHelper DBBranchHelper = DBPipingBranchHelper.GetInstance();
			// Dispatches on the device this pipe leads to. Branches get their inlet ports matched
			// to this pipe and then recurse through BranchPipeSelect. Converters recurse into each
			// slot pipe, and a combined branch matches only its unit-side port.
			switch (Pipe.m_NextDev.m_DevType)
			{
				case DevType.BranchY:
				case DevType.BranchA:
				case DevType.BranchYCombinedKIT:
					{
						BaseBranch Branch = Pipe.m_NextDev as BaseBranch;
						VRFModel.Piping.PipeDevice.BranchDiameter DiaRange = DBBranchHelper.GetBranchDiameter(Branch.m_strModel);
						Branch.m_branchType = DiaRange.BranchDiaType;
						Branch.m_branchTotal = BranchDiaSelect(DiaRange.BranchTotal, Pipe);
						BranchPipeSelect(Branch);
						break;
					}
				// A one-slot converter recurses only into Pipe1; m_Pipe_Next is not traversed.
				case DevType.ModeCvert1:
					{
						ModeCvert1 Cvert1 = Pipe.m_NextDev as ModeCvert1;
						BranchTotalPipeSelect(Cvert1.m_Pipe1);
						break;
					}
				case DevType.ModeCvert2:
					{
						// A second slot that shares Pipe1's combined branch is skipped, so that
						// branch is processed once.
						ModeCvert2 Cvert2 = Pipe.m_NextDev as ModeCvert2;
						BranchTotalPipeSelect(Cvert2.m_Pipe1);
						if (Cvert2.m_Pipe1.m_NextDev.m_DevType != DevType.BranchYCombined)
						{
							BranchTotalPipeSelect(Cvert2.m_Pipe2);
						}
						break;
					}
				case DevType.ModeCvert4:
					{
						ModeCvert4 Cvert4 = Pipe.m_NextDev as ModeCvert4;
						BranchTotalPipeSelect(Cvert4.m_Pipe1);
						if (Cvert4.m_Pipe1.m_NextDev.m_DevType != DevType.BranchYCombined)
						{
							BranchTotalPipeSelect(Cvert4.m_Pipe2);
						}
						BranchTotalPipeSelect(Cvert4.m_Pipe3);
						if (Cvert4.m_Pipe3.m_NextDev.m_DevType != DevType.BranchYCombined)
						{
							BranchTotalPipeSelect(Cvert4.m_Pipe4);
						}
						break;
					}
				case DevType.ModeCvert8:
					{
						ModeCvert8 Cvert8 = Pipe.m_NextDev as ModeCvert8;
						BranchTotalPipeSelect(Cvert8.m_Pipe1);
						if (Cvert8.m_Pipe1.m_NextDev.m_DevType != DevType.BranchYCombined)
						{
							BranchTotalPipeSelect(Cvert8.m_Pipe2);
						}
						BranchTotalPipeSelect(Cvert8.m_Pipe3);
						if (Cvert8.m_Pipe3.m_NextDev.m_DevType != DevType.BranchYCombined)
						{
							BranchTotalPipeSelect(Cvert8.m_Pipe4);
						}
						BranchTotalPipeSelect(Cvert8.m_Pipe5);
						if (Cvert8.m_Pipe5.m_NextDev.m_DevType != DevType.BranchYCombined)
						{
							BranchTotalPipeSelect(Cvert8.m_Pipe6);
						}
						BranchTotalPipeSelect(Cvert8.m_Pipe7);
						if (Cvert8.m_Pipe7.m_NextDev.m_DevType != DevType.BranchYCombined)
						{
							BranchTotalPipeSelect(Cvert8.m_Pipe8);
						}
						break;
					}
				//合流点
				case DevType.BranchYCombined:
					{
						//没有-合流支管的直径表，所以需要查找接头支路
						//合流支管开在主路上的情况没有考虑
						BaseBranch toIDU = Pipe.m_NextDev as BaseBranch;
						BranchPipeSelect(toIDU);
						break;
					}
				//下游发电机，一般是热水机
				case DevType.GeneratorBranch:
					{
						// Generator branches and T branches get no port matching.
						break;
					}
				case DevType.BranchT4:
					{
						break;
					}
				case DevType.BranchT8:
					{
						break;
					}
			}
		}
		private void BranchPipeSelect(BaseBranch Branch)
		{
			DBPipingBranchHelper DBBranchHelper = DBPipingBranchHelper.GetInstance();
			BranchDiameter DiaRange = DBBranchHelper.GetBranchDiameter(Branch.m_strModel);
			switch (Branch.m_DevType)
			{
				case DevType.BranchY:
				case DevType.BranchA:
					{
						// Outlet W ports are matched to Pipe1 and Z ports to Pipe2. Each match is
						// followed by a recursive walk down that outlet, so the subtree is
						// processed depth-first.
						BranchY Branch1 = Branch as BranchY;
						BranchDiameter DiaRange1 = DBBranchHelper.GetBranchDiameter(Branch1.m_strModel);//这是有包围关系
						Branch1.m_Branch_W = BranchDiaSelect(DiaRange1.Branch_W, Branch1.m_Pipe1);
						BranchTotalPipeSelect(Branch1.m_Pipe1);
						Branch1.m_Branch_Z = BranchDiaSelect(DiaRange1.Branch_Z, Branch1.m_Pipe2);
						BranchTotalPipeSelect(Branch1.m_Pipe2);
						break;
					}
				case DevType.BranchYCombined:
					{
						// A combined branch records its diameter type and matches its total ports
						// against the m_ToIDU pipe. Nothing lies below it to recurse into.
						BranchCombined Branch2 = Branch as BranchCombined;
						BranchDiameter DiaRange2 = DBBranchHelper.GetBranchDiameter(Branch2.m_strModel);
						Branch2.m_branchType = DiaRange2.BranchDiaType;
						Branch2.m_branchTotal = BranchDiaSelect(DiaRange2.BranchTotal, Branch2.m_ToIDU);
						break;
					}
				case DevType.BranchYCombinedKIT:
					{
						break;
					}
				case DevType.BranchT4:
					{
						break;
					}
				case DevType.BranchT8:
					{
						break;
					}
			}
		}
		private BranchPipe BranchDiaSelect(PipeDiaRange diaRange, CuPipe pipe)
		{
			// For high-pressure gas, low-pressure gas and liquid in turn, this chooses the branch
			// port for the pipe's diameter, keeps any reducer needed, and stores the chosen port
			// size on branch.m_Pipe. Example: a pipe whose high-pressure gas Value is "0" gives
			// port "0" and an empty reducer for that line.
			BranchPipe branch = new BranchPipe();
			string htemp = "0";
			string ltemp = "0";
			string ltemp1 = "0";
			branch.m_varPipe_GH = GetBranchPipeDiaForeach(diaRange.Gas_High, pipe.m_douGaseHigh, pipe.m_DevName, out htemp);
			branch.m_Pipe.m_douGaseHigh = new PipeDimension() { Value = htemp };
			branch.m_varPipe_GL = GetBranchPipeDiaForeach(diaRange.Gas_Low, pipe.m_douGaseLow, pipe.m_DevName, out ltemp);
			branch.m_Pipe.m_douGaseLow = new PipeDimension() { Value = ltemp };
			branch.m_varPipe_L = GetBranchPipeDiaForeach(diaRange.Liquid, pipe.m_douLiquid, pipe.m_DevName, out ltemp1);
			branch.m_Pipe.m_douLiquid = new PipeDimension() { Value = ltemp1 };
			return branch;
		}

		private VariablePipe GetBranchPipeDiaForeach(List<PipeDimension> DiaList, PipeDimension dia, string pipeName, out string PipeDia)
		{
			VariablePipe variablePipe = new VariablePipe();
			// Port matching runs only when the diameter setting is not NS_RE, the port list is
			// non-empty, and the pipe's Value is not "0". Otherwise the port is "0" and the
			// returned VariablePipe has no model.
			if ((ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet != VRFCommon.RE_Set.NS_RE && DiaList!=null && DiaList.Count > 0) && (dia.Value != "0"))
			{
                // A pipe size already among the branch ports needs no reducer, so the port equals
                // the pipe diameter.
                if (DiaList.Contains(dia))
				{
					PipeDia = dia.GetValue(PipeDimensionUnit.Decimal);
				}
				else
				{
                    PipeDia = "0";
                    // With the S_RE setting, ports are tried in list order and the first one the
                    // reducer table has a model for is used, typed RE_Pipe. PipeDia follows each
                    // port tried.
                    if (ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet == VRFCommon.RE_Set.S_RE)
                    {
                        foreach (PipeDimension item in DiaList)
                        {
                            variablePipe = VariablePipeSelect(item, dia, pipeName);
                            PipeDia = item.GetValue(PipeDimensionUnit.Decimal);
                            if (!string.IsNullOrEmpty(variablePipe.m_strModel))
                            {
                                variablePipe.m_REType = VariablePipeEnum.RE_Pipe;
                                break;
                            }
                        }
                    }
                    // Without a table reducer, an informational one is built. The port is the
                    // first list entry not smaller than the pipe, falling back to the last entry
                    // when inchDiameter.Value is still "0". Example: a 9.52 pipe with ports 6.35,
                    // 12.7 and 15.88 skips 6.35 and picks 12.7. The model string joins "RE", the
                    // port Value and the pipe Value.
                    if (string.IsNullOrEmpty(variablePipe.m_strModel))
                    {
                        PipeDimension inchDiameter = new PipeDimension();
                        double doudia = double.Parse(dia.GetValue(PipeDimensionUnit.Decimal));
                        foreach (PipeDimension item in DiaList)
                        {
                            if (doudia > double.Parse(item.GetValue(PipeDimensionUnit.Decimal)))
                            {
                                continue;
                            }
                            else
                            {
                                inchDiameter = item;
                                break;
                            }
                        }
                        if (inchDiameter.Value == "0")
                        {
                            inchDiameter = DiaList[DiaList.Count - 1];
                        }
                        PipeDia = inchDiameter.GetValue(PipeDimensionUnit.Decimal);
                        variablePipe.m_strModel = "RE" + inchDiameter.Value + "_" + dia.Value;
                        variablePipe.m_strModelCustomer = "RE" + inchDiameter.Value + "_" + dia.Value;
                        variablePipe.m_REType = VariablePipeEnum.RE_Information;
                        variablePipe.BranchSide = inchDiameter;
                        variablePipe.PipeSide = dia;
                        variablePipe.OutsideDiameter = new VarPipeDimension() { Value = "-" };
                        variablePipe.InsideDiameter = new VarPipeDimension() { Value = "-" };
                        variablePipe.m_Describe = "30013";
                        variablePipe.m_PipeName = pipeName;
                    }
                }
            }
            else
            {
                PipeDia = "0";
            }
            return variablePipe;
        }

        private VariablePipe VariablePipeSelect(PipeDimension branchSide, PipeDimension pipeSide, string pipeName)
        {
            // Equal port and pipe values need no reducer and return a VariablePipe without a
            // model. Otherwise the reducer for that port-pipe pair is copied from the branch table
            // together with the pipe name. Callers treat an empty m_strModel as no reducer found.
            VariablePipe variablePipe = new VariablePipe();
            if (branchSide.Value != pipeSide.Value)
            {
                DBPipingBranchHelper DBBranchHelper = DBPipingBranchHelper.GetInstance();
                VRFModel.Piping.PipeDevice.VariablePipeDiameter varModel = DBBranchHelper.GetVariablePipe(branchSide.Value, pipeSide.Value);
                variablePipe.m_strModel = varModel.m_Model;
                variablePipe.m_strModelCustomer = varModel.m_ModelCustomer;
                variablePipe.BranchSide = varModel.BranchSide;
                variablePipe.PipeSide = varModel.PipeSide;
                variablePipe.OutsideDiameter = varModel.OutsideDiameter;
                variablePipe.InsideDiameter = varModel.InsideDiameter;
                variablePipe.m_Describe = varModel.m_Describe;
                variablePipe.m_PipeName = pipeName;
            }
            return variablePipe;
        }
        private PipeDimension GetBranchPipeDia(List<PipeDimension> DiaList, PipeDimension dia, out bool isMiddle, out bool isNeedVar)
        {
            // Maps a pipe diameter onto the port list. An exact match is returned with isMiddle
            // true and no reducer. Below the first entry or above the last, that end entry is
            // returned with isMiddle false. In between, the largest smaller entry comes from
            // GetMiddlePipeDia; both non-exact cases set isNeedVar true. Example: ports 6.35, 9.52
            // and 15.88 with a 12.7 pipe give 9.52. An empty list returns a new PipeDimension with
            // both flags false.
            PipeDimension PipeDia = new PipeDimension();
            if (DiaList.Count>0)
            {
                if (DiaList.Contains(dia))
                {
                    isNeedVar = false;
                    isMiddle = true;
                    PipeDia = dia;
                }
                else
                {
                    isNeedVar = true;
                    if (Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) < Convert.ToDouble(DiaList[0].GetValue(PipeDimensionUnit.Decimal)))
                    {
                        isMiddle = false;
                        PipeDia = DiaList[0];
                    }
                    else if (Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) > Convert.ToDouble(DiaList[DiaList.Count - 1].GetValue(PipeDimensionUnit.Decimal)))
                    {
                        isMiddle = false;
                        PipeDia = DiaList[DiaList.Count - 1];
                    }
                    else
                    {
                        isMiddle = true;
                        PipeDia = GetMiddlePipeDia(DiaList, dia,true);
                    }
                }
            }
            else
            {
                isNeedVar = false;
                isMiddle = false;
            }
            return PipeDia;
        }
        private PipeDimension GetMiddlePipeDia(List<PipeDimension> DiaList, PipeDimension dia, bool pipeMoreThan)
        {
            PipeDimension PipeDia = new PipeDimension();
            // pipeMoreThan true gives the last entry smaller than dia, and false gives the first
            // entry larger. Enumerable.Last and First throw InvalidOperationException when no
            // entry qualifies.
            if (pipeMoreThan)
            {
                PipeDia = DiaList.Last(item => Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) > Convert.ToDouble(item.GetValue(PipeDimensionUnit.Decimal)));
            }
            else
            {
                PipeDia = DiaList.First(item => Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) < Convert.ToDouble(item.GetValue(PipeDimensionUnit.Decimal)));
            }
            return PipeDia;
        }

        #endregion
    }
}
