/*
 * Keeps the drawn piping diagram of a heat-recovery water system in step with the
 * HWHeatRecoveryPipingSys model it wraps. Model devices become view groups by walking downstream
 * from each root device, while devices whose reference position is NaN are held in waiting lists
 * instead of being drawn. Change notifications from the model's properties, indoor unit collection
 * and tip collection are run on the UI dispatcher. They either rebuild everything
 * (UpdatePipingGroup) or patch the groups (UpdateIdrPipingGroup). Editing commands change the
 * model first, then adjust the groups, and mostly end with InitMainPing and PipingCommHandler,
 * while GetPipesWithoutLength reports drawn pipes whose model length is still zero.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using VRFModel.Common;
using VRFModel.Enum;
using VRFProject.Piping;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelector.View.PipingCompoent;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;
using VRFSelector.ViewModel.Model.PipingModel;
using VRFCommon;

namespace VRFSelector.ViewModel.PipingModel
{
	/// <summary>
	/// View model for the graphical editor of one heat-recovery water system; the group, waiting,
	/// tip and palette collections it fills are inherited from BaseVmPiping, and each element it
	/// creates is stamped with the m_grpID of the group that holds it, which later lookups and
	/// removals rely on.
	/// </summary>
	public class VmPipingHWHR : BaseVmPiping
	{
		/// <summary>
		/// 管路系统
		/// </summary>
		private HWHeatRecoveryPipingSys _HRPipingSys;

		/// <summary>
		/// 主线程的控制者
		/// </summary>
		private Dispatcher CurrDispatcher;

		/// <summary>
		/// Init reads the model at once, so the indoor system, outdoor system and main pipe of
		/// HRPipingSys must already exist when this view model is built, and Application.Current
		/// must be available for the dispatcher.
		/// </summary>
		public VmPipingHWHR(HWHeatRecoveryPipingSys HRPipingSys)
		{
			// Every model event handler below runs its work through this dispatcher, because the
			// observable collections bound to the view may only be changed on the UI thread.
			this.CurrDispatcher = Application.Current.Dispatcher;
			_HRPipingSys = HRPipingSys;
			Init();
		}

		/// <summary>
		/// Groups are built before the handlers are attached, so devices already present at
		/// construction are drawn once and are not queued again through an Add notification.
		/// </summary>
		private void Init()
		{
			//初始化分支组
			InitPipingGroup();

			//管路系统变化时，需要更新分支组，提示窗口，
			_HRPipingSys.PropertyChanged += _HRPipingSys_PropertyChanged;

			//管路系统IDU变化时，需要更新分支组
			_HRPipingSys.m_IndoorPipingSys.m_obIDU.CollectionChanged += m_obIDU_CollectionChanged;

			//绑定主管的提示信息
			_HRPipingSys.m_Mes.m_Tips.CollectionChanged += m_Tips_CollectionChanged;

			//初始化连接部件（三通部件，冷媒分歧管，回油弯部件）
			m_obConnComponent.Add(new Model.PipingModel.ConnComponent() { m_strImgName = "Branch-Y", m_ComponentName = "30004", m_Type = PipingCompoentType.BranchY, m_ImgTip = "30018" });
			// Together with the Y branch entry above, these form the palette of connectors that
			// can be dropped on the canvas; AddConnComponent maps each m_Type to a model device,
			// and the other strings are passed to the view unchanged.
			m_obConnComponent.Add(new Model.PipingModel.ConnComponent() { m_strImgName = "M1TO1", m_ComponentName = "30000", m_Type = PipingCompoentType.ModeCvert1, m_ImgTip = "30019" });
			m_obConnComponent.Add(new Model.PipingModel.ConnComponent() { m_strImgName = "M1TO2", m_ComponentName = "30001", m_Type = PipingCompoentType.ModeCvert2, m_ImgTip = "30020" });
			m_obConnComponent.Add(new Model.PipingModel.ConnComponent() { m_strImgName = "M1TO4", m_ComponentName = "30002", m_Type = PipingCompoentType.ModeCvert4, m_ImgTip = "30021" });
			m_obConnComponent.Add(new Model.PipingModel.ConnComponent() { m_strImgName = "M1TO8", m_ComponentName = "30003", m_Type = PipingCompoentType.ModeCvert8, m_ImgTip = "30022" });
			// Hands over to the model's PipingCommHandler once the initial layout exists, as the
			// editing commands below do after each change.
			PipingCommHandler();
		}

		/// <summary>
		/// Only a replaced outdoor piping system matters here: the outdoor group and the main
		/// pipe's indoor group both hang off it, so every group is rebuilt and the model renames
		/// its pipes; all other property names are ignored.
		/// </summary>
		private void _HRPipingSys_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Invoke is synchronous, so the raising code waits until the view collections have
			// been updated on the UI thread.
			CurrDispatcher.Invoke(new Action(() =>
			{
				switch (e.PropertyName)
				{
					case "m_OutdoorPipingSys":
						UpdatePipingGroup();
						this._HRPipingSys.PipingNamed();
						break;

					default:
						break;
				}
			}));
		}

		/// <summary>
		/// 当管路系统IDU改变时触发的事件处理器
		/// </summary>
		private void m_obIDU_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Add, Remove and Replace are handled; any other action leaves the groups and
			// waiting list as they are until Refresh or RefreshIDU runs.
			CurrDispatcher.Invoke(new Action(() =>
			{
				switch (e.Action)
				{
					case NotifyCollectionChangedAction.Add://添加，更新等待放置分支组
						// New units are only queued as waiting, whatever their position;
						// AddIDUToCanvas later gives them a position and a group.
						foreach (object idu in e.NewItems)
						{
							if (idu is P_IDU)
							{
								P_IDU IDU = idu as P_IDU;
								m_obWaitedIDU.Add(IDU);
							}
						}
						break;

					case NotifyCollectionChangedAction.Remove:
						#region 删除室内机
						// Removed units go two ways: a unit still waiting only leaves the waiting
						// list, while a drawn unit is collected so its whole group can be taken
						// down.
						List<P_IDU> ltDelIDU = new List<P_IDU>();

						foreach (object idu in e.OldItems)
						{
							if (idu is P_IDU)
							{
								P_IDU IDU = idu as P_IDU;

								if (m_obWaitedIDU.Contains(IDU))
								{
									m_obWaitedIDU.Remove(IDU);
								}
								else
								{
									ltDelIDU.Add(IDU);
								}
							}
						}

						if (ltDelIDU.Count > 0)
						{
							// Groups the drawn elements of removed units by m_grpID; for example,
							// removing two units that hang off the same Y branch yields one key
							// with two elements, so DelDev deletes both devices and drops that
							// group once.
							Dictionary<Guid, List<VP_BaseDevELe>> dicDelEle = new Dictionary<Guid, List<VP_BaseDevELe>>();
							foreach (PipingGroup grp in m_obInrPipingGroup)
							{
								foreach (VP_BaseDevELe Ele in grp.m_EleColl)
								{
									// Elements are matched to removed units by the device guid,
									// not by reference.
									if (ltDelIDU.Any(p => p.m_GuidSelf == Ele.m_PipeDev.m_GuidSelf))
									{
										if (dicDelEle.Keys.Contains(Ele.m_grpID))
										{
											List<VP_BaseDevELe> ltEle = dicDelEle[Ele.m_grpID];
											ltEle.Add(Ele);
											dicDelEle[Ele.m_grpID] = ltEle;
										}
										else
										{
											dicDelEle.Add(Ele.m_grpID, new List<VP_BaseDevELe>() { Ele });
										}
									}
								}
							}

							// DelDev also refreshes the groups and calls PipingCommHandler, so
							// neither is repeated here.
							DelDev(dicDelEle);//删除室内机
						}
						#endregion
						break;

					case NotifyCollectionChangedAction.Replace:
						// For each replaced unit, only the first group containing it is removed;
						// UpdateIdrPipingGroup then draws any root left without a group and queues
						// the new unit as waiting if its position is NaN.
						for (int i = 0; i < e.OldItems.Count; i++)
						{
							if (e.OldItems[i] is P_IDU)
							{
								P_IDU IDU = e.OldItems[i] as P_IDU;
								var NeedDelPipingGroup = m_obInrPipingGroup.FirstOrDefault(item => item.m_EleColl.Any(p => p.m_PipeDev.m_GuidSelf == IDU.m_GuidSelf));
								if (NeedDelPipingGroup != null)
								{
									m_obInrPipingGroup.Remove(NeedDelPipingGroup);
								}
							}
						}

						UpdateIdrPipingGroup();
						break;
				}
			}));
		}

		/// <summary>
		/// 初始化管路组
		/// </summary>
		private void InitPipingGroup()
		{
			// Any exception is logged and swallowed, so a failure part-way keeps the groups
			// already added and skips InitMainPing.
			try
			{
				#region 图形化连接状态
				//根据初始化连接关系，加载分支组

				#region IDU
				foreach (P_IDU idu in _HRPipingSys.m_IndoorPipingSys.m_obIDU)
				{
					//等待放置的
					if (double.IsNaN(idu.m_ReferPoisiton.X) || double.IsNaN(idu.m_ReferPoisiton.Y))
					{
						// A NaN X or Y marks a unit that has not been placed; it is kept out of
						// the diagram and listed for the user to place.
						m_obWaitedIDU.Add(idu);
					}
					else
					{
						//只有上游未连接才能成为单元的根
						if (idu.m_UpstreamDev == null)
						{
							// A placed unit with an upstream device is drawn inside that device's
							// group by the recursive walk, so only unconnected units start a group
							// of their own.
							PipingGroup HRPipingGroup = CreateIdrPipingGroup(idu);
							m_obInrPipingGroup.Add(HRPipingGroup);
						}

					}
				}
				#endregion

				#region P_HRGenerator
				foreach (P_HRGenerator hrGenerator in _HRPipingSys.m_IndoorPipingSys.m_obGenerator)
				{
					//等待放置的
					if (double.IsNaN(hrGenerator.m_ReferPoisiton.X) || double.IsNaN(hrGenerator.m_ReferPoisiton.Y))
					{
						// Heat recovery generators follow the same rule as units: unplaced ones
						// wait, and placed ones without an upstream device become roots.
						m_obWaitedHRGenerator.Add(hrGenerator);
					}
					else
					{
						//只有上游未连接才能成为单元的根
						if (hrGenerator.m_UpstreamDev == null)
						{
							PipingGroup HRPipingGroup = CreateIdrPipingGroup(hrGenerator);
							m_obInrPipingGroup.Add(HRPipingGroup);
						}

					}
				}

				#endregion

				#region BranchY
				// Branches and distributors have no waiting state; only those without an upstream
				// device start a group, and the rest are reached by the walk from their root.
				foreach (BaseBranch branch in _HRPipingSys.m_IndoorPipingSys.m_obBranch)
				{
					if (branch.m_UpstreamDev == null)
					{
						PipingGroup HRPipingGroup = CreateIdrPipingGroup(branch);
						m_obInrPipingGroup.Add(HRPipingGroup);
					}
				}
				#endregion

				#region BaseModeCvert
				foreach (BaseModeCvert modeCvert in _HRPipingSys.m_IndoorPipingSys.m_obModeCvert)
				{
					if (modeCvert.m_UpstreamDev == null)
					{
						PipingGroup HRPipingGroup = CreateIdrPipingGroup(modeCvert);
						m_obInrPipingGroup.Add(HRPipingGroup);
					}
				}
				#endregion

				#region 室外机主管->三通
				// The outdoor group starts at the main pipe's upstream device and is walked by
				// InitOdrPipingGroup, which only knows ODU, XDev and Y branch devices.
				PipingGroup OutPipingGroup = CreateOdrPipingGroup(_HRPipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev);
				m_obOdrPipingGroup.Add(OutPipingGroup);
				#endregion

				#region 主管->三通
				//室外（单机，或者主机内）主管到室内单元管路
				PipingGroup IrPipingGroup = CreateIdrPipingGroup(_HRPipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev);
				m_obInrPipingGroup.Add(IrPipingGroup);
				#endregion

				//设置主管控件状态
				InitMainPing();
				#endregion

			}
			catch (System.Exception ex)
			{
				VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
			}
		}

		/// <summary>
		/// 更新管路组，状态
		/// </summary>
		private void UpdatePipingGroup()
		{
			// Full rebuild: the four collections are emptied first because InitPipingGroup only
			// appends; tips and the connector palette are left untouched.
			m_obOdrPipingGroup.Clear();
			m_obInrPipingGroup.Clear();
			m_obWaitedHRGenerator.Clear();
			m_obWaitedIDU.Clear();
			InitPipingGroup();
		}

		/// <summary>
		/// 绑定主管的提示信息
		/// </summary>
		private void m_Tips_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Mirrors the model's main-pipe tips into m_Tips one item at a time; Replace and Move
			// notifications change nothing here.
			CurrDispatcher.Invoke(new Action(() =>
			{
				switch (e.Action)
				{
					case NotifyCollectionChangedAction.Add:
						foreach (object tip in e.NewItems)
						{
							if (tip is Tip)
							{
								Tip tp = tip as Tip;
								m_Tips.Add(tp);
							}
						}
						break;

					case NotifyCollectionChangedAction.Remove:
						foreach (object tip in e.OldItems)
						{
							if (tip is Tip)
							{
								Tip tp = tip as Tip;
								m_Tips.Remove(tp);
							}
						}
						break;

					case NotifyCollectionChangedAction.Reset:
						// A Reset from the model empties the mirrored list completely, since a
						// Reset carries no old items to remove one by one.
						m_Tips.Clear();
						break;
				}
			}));
		}

		/// <summary>
		/// 创建室内组
		/// </summary>
		/// <param name="Dev"></param>
		/// <returns></returns>
		private PipingGroup CreateIdrPipingGroup(BaseConnDev Dev)
		{
			//图形化连接对象
			PipingGroup HRPipingGroup = new PipingGroup();
			// The root's reference point is passed unchanged into every recursive call, so all
			// elements of one group are created against the same RootReferPt.
			InitIdrPipingGroup(HRPipingGroup, Dev, Dev.m_ReferPoisiton);
			// The root is the last element added because InitIdrPipingGroup adds children before
			// their parent, so the device passed in always ends up at the end of the collection.
			// This throws if the device type produced no element, for example BranchYCombined, which adds
			// nothing.
			HRPipingGroup.m_Root = HRPipingGroup.m_EleColl[HRPipingGroup.m_EleColl.Count - 1];
			// Runs once the group has its elements and root; CreateOdrPipingGroup does not make
			// this call.
			HRPipingGroup.InitRegion();

			return HRPipingGroup;
		}

		/// <summary>
		/// 修改室内机列表管组成员
		/// </summary>
		/// <param name="PipingGroup"></param>
		/// <param name="RecursiveList"></param>
		private void InitIdrPipingGroup(PipingGroup grp, BaseConnDev Dev, Point RootReferPt)
		{
			VP_BaseDevELe Ele;
			// The walk is post-order: each case visits its downstream devices first and then adds
			// its own element, so a Y branch over units A and B gives [A, B, BranchY]. A null
			// element from the factory is skipped, and device types without a case add nothing.
			switch (Dev.m_DevType)
			{
				// An XDev is a leaf in this walk: it gets an element, and nothing below it is
				// visited.
				case DevType.XDev://100mm*100mm,三通
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.XDev, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_XEle CompomentXEle = Ele as VP_XEle;
						CompomentXEle.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentXEle);
					}
					break;

				case DevType.IDU://150mm*100mm，标准图形
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.IDU, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_IDU CompomentIDUEle = Ele as VP_IDU;
						CompomentIDUEle.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentIDUEle);
					}
					break;

				case DevType.AHUKIT://150mm*100mm，标准图形
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.AHUKIT, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_AHUKIT CompomentAHUKitEle = Ele as VP_AHUKIT;
						CompomentAHUKitEle.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentAHUKitEle);
					}
					break;

				case DevType.ODU://150mm*100mm，标准图形
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ODU, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_ODU CompomentODUEle = Ele as VP_ODU;
						CompomentODUEle.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentODUEle);
					}
					break;

				// A BranchYCombined gets no element; the distributors above it step over it
				// through its m_ToIDU pipe instead of walking into it.
				case DevType.BranchYCombined:
					break;

				#region 三通
				// Both outlets are walked, outlet 1 first, before the branch adds itself, so the
				// units appear in outlet order ahead of the branch.
				case DevType.BranchY://禁止递归分支二通,图形为两个竖线分支都有
					BranchY YBranch = Dev as BranchY;
					InitIdrPipingGroup(grp, YBranch.m_Pipe1.m_NextDev, RootReferPt);
					InitIdrPipingGroup(grp, YBranch.m_Pipe2.m_NextDev, RootReferPt);
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchY, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_BranchY CompomentBranchYEle = Ele as VP_BranchY;
						CompomentBranchYEle.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentBranchYEle);
					}
					break;
				#endregion

				#region 制冷剂分歧管1进1出
				case DevType.ModeCvert1://禁止递归，图形为上下分支一起
					ModeCvert1 ModeCvert1 = Dev as ModeCvert1;
					// Pipe_Next is followed only in Series mode, so in that mode the device after
					// Pipe_Next and everything below it join this same group; in other modes they
					// are not part of it.
					InitIdrPipingGroup(grp, ModeCvert1.m_Pipe1.m_NextDev, RootReferPt);
					if (ModeCvert1.m_ModeCvertType == ModeCvertType.Series)//主管只有一个，下限等于容量，添加适量才递归
					{
						InitIdrPipingGroup(grp, ModeCvert1.m_Pipe_Next.m_NextDev, RootReferPt);
					}
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ModeCvert1, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_ModeCvert1 CompomentModeCvert1Ele = Ele as VP_ModeCvert1;
						CompomentModeCvert1Ele.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentModeCvert1Ele);
					}
					break;

				#endregion

				#region 制冷剂分歧管1进2出
				case DevType.ModeCvert2://禁止递归，图形为上下分支一起
					ModeCvert2 ModeCvert2 = Dev as ModeCvert2;
					//分支输出的出口
					if (ModeCvert2.m_Pipe1.m_NextDev is BranchCombined)
					{
						// When outlet 1 feeds a BranchCombined, outlets 1 and 2 are treated as
						// merged: only the device after its m_ToIDU pipe is walked and Pipe2 is
						// skipped; otherwise each outlet is walked separately.
						BranchCombined Combined = ModeCvert2.m_Pipe1.m_NextDev as BranchCombined;
						InitIdrPipingGroup(grp, Combined.m_ToIDU.m_NextDev, RootReferPt);
					}
					else
					{
						InitIdrPipingGroup(grp, ModeCvert2.m_Pipe1.m_NextDev, RootReferPt);
						InitIdrPipingGroup(grp, ModeCvert2.m_Pipe2.m_NextDev, RootReferPt);
					}
					if (ModeCvert2.m_ModeCvertType == ModeCvertType.Series)//主管只有一个，下限等于容量，添加适量才递归
					{
						InitIdrPipingGroup(grp, ModeCvert2.m_Pipe_Next.m_NextDev, RootReferPt);
					}
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ModeCvert2, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_ModeCvert2 CompomentModeCvert2Ele = Ele as VP_ModeCvert2;
						CompomentModeCvert2Ele.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentModeCvert2Ele);
					}
					break;

				#endregion

				#region 制冷剂分歧管1进4出
				case DevType.ModeCvert4:
					ModeCvert4 ModeCvert4 = Dev as ModeCvert4;
					//分支输出的出口
					if (ModeCvert4.m_Pipe1.m_NextDev is BranchCombined)
					{
						// Outlets are taken in pairs (1-2, then 3-4), and for each pair the odd
						// outlet alone decides whether a BranchCombined merges the two, as for
						// ModeCvert2.
						BranchCombined Combined = ModeCvert4.m_Pipe1.m_NextDev as BranchCombined;
						InitIdrPipingGroup(grp, Combined.m_ToIDU.m_NextDev, RootReferPt);
					}
					else
					{
						InitIdrPipingGroup(grp, ModeCvert4.m_Pipe1.m_NextDev, RootReferPt);
						InitIdrPipingGroup(grp, ModeCvert4.m_Pipe2.m_NextDev, RootReferPt);
					}
					//分支输出的出口
					if (ModeCvert4.m_Pipe3.m_NextDev is BranchCombined)
					{
						BranchCombined Combined = ModeCvert4.m_Pipe3.m_NextDev as BranchCombined;
						InitIdrPipingGroup(grp, Combined.m_ToIDU.m_NextDev, RootReferPt);
					}
					else
					{
						InitIdrPipingGroup(grp, ModeCvert4.m_Pipe3.m_NextDev, RootReferPt);
						InitIdrPipingGroup(grp, ModeCvert4.m_Pipe4.m_NextDev, RootReferPt);
					}
					if (ModeCvert4.m_ModeCvertType == ModeCvertType.Series)//主管只有一个，下限等于容量，添加适量才递归
					{
						InitIdrPipingGroup(grp, ModeCvert4.m_Pipe_Next.m_NextDev, RootReferPt);
					}
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ModeCvert4, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_ModeCvert4 CompomentModeCvert4Ele = Ele as VP_ModeCvert4;
						CompomentModeCvert4Ele.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentModeCvert4Ele);
					}
					// This comes after the recursion above, so the outlets' elements already exist
					// when ChangeIdrUnitMarksPosition looks them up by guid.
					ChangeIdrUnitMarksPosition(ModeCvert4);
					break;

				#endregion

				#region 制冷剂分歧管1进8出
				case DevType.ModeCvert8:
					// Same pairing as ModeCvert4, extended to four pairs: 1-2, 3-4, 5-6 and 7-8,
					// each merged when its odd outlet feeds a BranchCombined.
					ModeCvert8 ModeCvert8 = Dev as ModeCvert8;
					//分支输出的出口
					if (ModeCvert8.m_Pipe1.m_NextDev is BranchCombined)
					{
						BranchCombined Combined = ModeCvert8.m_Pipe1.m_NextDev as BranchCombined;
						InitIdrPipingGroup(grp, Combined.m_ToIDU.m_NextDev, RootReferPt);
					}
					else
					{
						InitIdrPipingGroup(grp, ModeCvert8.m_Pipe1.m_NextDev, RootReferPt);
						InitIdrPipingGroup(grp, ModeCvert8.m_Pipe2.m_NextDev, RootReferPt);
					}
					//分支输出的出口
					if (ModeCvert8.m_Pipe3.m_NextDev is BranchCombined)
					{
						BranchCombined Combined = ModeCvert8.m_Pipe3.m_NextDev as BranchCombined;
						InitIdrPipingGroup(grp, Combined.m_ToIDU.m_NextDev, RootReferPt);
					}
					else
					{
						InitIdrPipingGroup(grp, ModeCvert8.m_Pipe3.m_NextDev, RootReferPt);
						InitIdrPipingGroup(grp, ModeCvert8.m_Pipe4.m_NextDev, RootReferPt);
					}
					//分支输出的出口
					if (ModeCvert8.m_Pipe5.m_NextDev is BranchCombined)
					{
						BranchCombined Combined = ModeCvert8.m_Pipe5.m_NextDev as BranchCombined;
						InitIdrPipingGroup(grp, Combined.m_ToIDU.m_NextDev, RootReferPt);
					}
					else
					{
						InitIdrPipingGroup(grp, ModeCvert8.m_Pipe5.m_NextDev, RootReferPt);
						InitIdrPipingGroup(grp, ModeCvert8.m_Pipe6.m_NextDev, RootReferPt);
					}
					//分支输出的出口
					if (ModeCvert8.m_Pipe7.m_NextDev is BranchCombined)
					{
						BranchCombined Combined = ModeCvert8.m_Pipe7.m_NextDev as BranchCombined;
						InitIdrPipingGroup(grp, Combined.m_ToIDU.m_NextDev, RootReferPt);
					}
					else
					{
						InitIdrPipingGroup(grp, ModeCvert8.m_Pipe7.m_NextDev, RootReferPt);
						InitIdrPipingGroup(grp, ModeCvert8.m_Pipe8.m_NextDev, RootReferPt);
					}
					if (ModeCvert8.m_ModeCvertType == ModeCvertType.Series)//主管只有一个，下限等于容量，添加适量才递归
					{
						InitIdrPipingGroup(grp, ModeCvert8.m_Pipe_Next.m_NextDev, RootReferPt);
					}
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ModeCvert8, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_ModeCvert8 CompomentModeCvert8Ele = Ele as VP_ModeCvert8;
						CompomentModeCvert8Ele.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentModeCvert8Ele);
					}
					ChangeIdrUnitMarksPosition(ModeCvert8);
					break;
				#endregion

				case DevType.Generator:
					P_Generator Generator = Dev as P_Generator;

					// A generator walks the single device on its water pipe before adding itself.
					InitIdrPipingGroup(grp, Generator.m_WaterPipe.m_NextDev, RootReferPt);

					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.Generator, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_Generator CompomentGeneratorEle = Ele as VP_Generator;
						CompomentGeneratorEle.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentGeneratorEle);
					}
					break;

				case DevType.HRGenerator:
					P_HRGenerator hrGenerator = Dev as P_HRGenerator;

					// A generator without an upstream device is drawn alone; with one, the device
					// on its water pipe is walked first, by the same call in both branches below.
					if (hrGenerator.m_UpstreamDev != null)
					{
						//可能是外机旁通，（带锅炉，带其他设备）
						BaseModeCvert ModeCvert = hrGenerator.m_UpstreamDev as BaseModeCvert;
						if (ModeCvert == null)
						{
							BranchCombined BranchComp = hrGenerator.m_UpstreamDev as BranchCombined;
							InitIdrPipingGroup(grp, hrGenerator.m_WaterPipe.m_NextDev, RootReferPt);
						}
						else
						{
							InitIdrPipingGroup(grp, hrGenerator.m_WaterPipe.m_NextDev, RootReferPt);
						}
					}

					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.HRGenerator, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_HRGenerator CompomentSHRGeneratorEle = Ele as VP_HRGenerator;
						CompomentSHRGeneratorEle.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentSHRGeneratorEle);
					}
					break;

				case DevType.SanTong://三通阀，其下部设备无限递归
					SanTong SanTong = Dev as SanTong;

					// Both water outlets are walked, with no type restriction on what lies below
					// them.
					InitIdrPipingGroup(grp, SanTong.m_WaterPipe1.m_NextDev, RootReferPt);
					InitIdrPipingGroup(grp, SanTong.m_WaterPipe2.m_NextDev, RootReferPt);

					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.SanTong, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_SanTong CompomentSanTongEle = Ele as VP_SanTong;
						CompomentSanTongEle.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentSanTongEle);
					}
					break;

				case DevType.WaterTank:
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.WaterTank, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_WaterTank CompomentWaterTank = Ele as VP_WaterTank;
						CompomentWaterTank.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentWaterTank);
					}
					break;

				case DevType.HeatingRoom://带限制
					// A heating room device is drawn with the FloorHeating element type.
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.FloorHeating, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_FloorHeating CompomentFloorHeating = Ele as VP_FloorHeating;
						CompomentFloorHeating.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentFloorHeating);
					}
					break;
			}
		}

		/// <summary>
		/// 创建室外组
		/// </summary>
		/// <param name="Dev"></param>
		/// <returns></returns>
		private PipingGroup CreateOdrPipingGroup(BaseConnDev Dev)
		{
			PipingGroup HRPipingGroup = new PipingGroup();
			// The same post-order rule applies as in the indoor walk, so the last element added is
			// the root.
			InitOdrPipingGroup(HRPipingGroup, Dev, Dev.m_ReferPoisiton);
			HRPipingGroup.m_Root = HRPipingGroup.m_EleColl[HRPipingGroup.m_EleColl.Count - 1];

			return HRPipingGroup;
		}

		/// <summary>
		/// 修改室外机列表
		/// </summary>
		/// <param name="PipingGroup"></param>
		/// <param name="RecursiveList"></param>
		private void InitOdrPipingGroup(PipingGroup grp, BaseConnDev Dev, Point RootReferPt)
		{
			VP_BaseDevELe Ele;
			// Only XDev, ODU and BranchY are known here; a BranchY uses the BranchY_Odr element
			// type, and any other device ends the walk without an element.
			switch (Dev.m_DevType)
			{
				case DevType.XDev:
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.XDev, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_XEle CompomentXEle = Ele as VP_XEle;
						CompomentXEle.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentXEle);
					}
					break;

				case DevType.ODU:
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ODU, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_ODU CompomentODUEle = Ele as VP_ODU;
						CompomentODUEle.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentODUEle);
					}
					break;

				case DevType.BranchY://禁止递归分支二通,图形为两个竖线分支都有
					BranchY YBranch = Dev as BranchY;
					InitOdrPipingGroup(grp, YBranch.m_Pipe1.m_NextDev, RootReferPt);
					InitOdrPipingGroup(grp, YBranch.m_Pipe2.m_NextDev, RootReferPt);
					Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchY_Odr, Dev, RootReferPt);
					if (Ele != null)
					{
						VP_BranchY CompomentBranchYEle = Ele as VP_BranchY;
						CompomentBranchYEle.m_grpID = grp.m_grpID;
						grp.m_EleColl.Add(CompomentBranchYEle);
					}
					break;
			}
		}

		/// <summary>
		/// 移除指定索引ID的室内组
		/// </summary>
		/// <param name="ID"></param>
		public override void RemoveIdrPipingGroup(Guid ID)
		{
			// An unknown ID is a no-op.
			PipingGroup grp = m_obInrPipingGroup.FirstOrDefault(item => item.m_grpID == ID);
			if (grp != null)
			{
				m_obInrPipingGroup.Remove(grp);
			}
		}

		/// <summary>
		/// 移除指定的室内组
		/// </summary>
		/// <param name="grp"></param>
		public override void RemoveIdrPipingGroup(PipingGroup grp)
		{
			// Removing a group that is not in the collection changes nothing.
			m_obInrPipingGroup.Remove(grp);
		}

		/// <summary>
		/// 移除指定索引ID的室外组
		/// </summary>
		/// <param name="ID"></param>
		public override void RemoveOdrPipingGroup(Guid ID)
		{
			// Same lookup as the indoor overload, but against the outdoor groups; an unknown ID is
			// a no-op.
			PipingGroup grp = m_obOdrPipingGroup.FirstOrDefault(item => item.m_grpID == ID);
			if (grp != null)
			{
				m_obOdrPipingGroup.Remove(grp);
			}
		}

		/// <summary>
		/// 移除指定的室外组
		/// </summary>
		/// <param name="grp"></param>
		public override void RemoveOdrPipingGroup(PipingGroup grp)
		{
			m_obOdrPipingGroup.Remove(grp);
		}

		/// <summary>
		/// 更新室内机
		/// </summary>
		public override void UpdateIdrPipingGroup()
		{
			#region 查找需要解除等待状态的Dev
			//可能有多个，记录到一个列表中
			List<BaseConnDev> ltNewGrpRootDev = new List<BaseConnDev>();

			#region IDU
			//等待列表的IDU
			List<P_IDU> ltIDU = new List<P_IDU>();

			// Patches the groups without a full rebuild: root candidates are gathered from the
			// model, groups are created only for candidates that no existing group has as root,
			// and unplaced units and generators not yet waiting are queued. Existing groups are
			// never removed here, so callers remove stale groups first.
			foreach (P_IDU idu in _HRPipingSys.m_IndoorPipingSys.m_obIDU)
			{
				if (double.IsNaN(idu.m_ReferPoisiton.X) || double.IsNaN(idu.m_ReferPoisiton.Y))
				{
					// Unplaced units are only collected here; they are compared with the waiting
					// list at the end.
					ltIDU.Add(idu);
				}
				else
				{
					//只有独立的才是根
					if (idu.m_UpstreamDev == null)
					{
						ltNewGrpRootDev.Add(idu);
					}
				}
			}
			#endregion

			#region P_HRGenerator
			//等待列表的IDU
			List<P_HRGenerator> ltHRGenerator = new List<P_HRGenerator>();

			foreach (P_HRGenerator hrGenerator in _HRPipingSys.m_IndoorPipingSys.m_obGenerator)
			{
				if (double.IsNaN(hrGenerator.m_ReferPoisiton.X) || double.IsNaN(hrGenerator.m_ReferPoisiton.Y))
				{
					ltHRGenerator.Add(hrGenerator);
				}
				else
				{
					//只有独立的才是根
					if (hrGenerator.m_UpstreamDev == null)
					{
						ltNewGrpRootDev.Add(hrGenerator);
					}
				}
			}
			#endregion

			#region BranchY,BaseModeCvert
			foreach (BaseBranch branch in _HRPipingSys.m_IndoorPipingSys.m_obBranch)
			{
				// Unlike InitPipingGroup, a branch whose upstream is the main pipe also counts as
				// a root, so a branch just connected to the main pipe gets a group of its own.
				if (branch.m_UpstreamDev == null || branch.m_UpstreamDev is P_MainPipe /*原本是单独的但是被换到室外机主管*/)
				{
					ltNewGrpRootDev.Add(branch);
				}
			}

			foreach (BaseModeCvert modeCvert in _HRPipingSys.m_IndoorPipingSys.m_obModeCvert)
			{
				if (modeCvert.m_UpstreamDev == null || modeCvert.m_UpstreamDev is P_MainPipe/*原本是单独的但是被换到室外机主管*/)
				{
					ltNewGrpRootDev.Add(modeCvert);
				}
			}
			#endregion

			#region 室外机主管
			//室外（单机，或者主机内）主管到室内单元管路
			ltNewGrpRootDev.Add(_HRPipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev);
			#endregion
			#endregion

			#region 为未等待的设备创建分支
			// Where is lazy, so each candidate is tested against m_obInrPipingGroup only when the
			// loop reaches it; a device listed twice, or one that a nested InitMainPing call has
			// just drawn, is then skipped. Matching uses the guid of each group root's device.
			IEnumerable<BaseConnDev> NewGrpRootDev = ltNewGrpRootDev.Where(
				Dev => !m_obInrPipingGroup.Any(
					grp => grp.m_Root.m_PipeDev.m_GuidSelf == Dev.m_GuidSelf));
			foreach (BaseConnDev root in NewGrpRootDev)
			{
				PipingGroup NewGrp = CreateIdrPipingGroup(root);
				m_obInrPipingGroup.Add(NewGrp);
				//如果是主管链接的，那么主管的状态需要更新
				if (root.m_UpstreamDev is P_MainPipe)
				{
					// InitMainPing moves the main pipe's group and calls back into this method;
					// the group just added already has this root, so the nested call does not
					// create it again.
					InitMainPing();
				}
			}
			#endregion

			#region 为没在等待室内机中的，加入等待放置列表
			//需要解除等待的，为未等待的设备添加等待放置数据
			var NotWaitDevs = ltIDU.Where(Dev => !m_obWaitedIDU.Any(IDU => IDU.m_GuidSelf == Dev.m_GuidSelf));
			foreach (P_IDU Dev in NotWaitDevs)
			{
				m_obWaitedIDU.Add(Dev);
			}

			var NotHRGeneratorWaitDevs = ltHRGenerator.Where(Dev => !m_obWaitedHRGenerator.Any(HRGenerator => HRGenerator.m_GuidSelf == Dev.m_GuidSelf));
			foreach (P_HRGenerator Dev in NotHRGeneratorWaitDevs)
			{
				m_obWaitedHRGenerator.Add(Dev);
			}
			#endregion
		}

		/// <summary>
		/// 初始化主管状态
		/// </summary>
		public void InitMainPing()
		{
			//找到主管未连接的组，移动主管位置
			PipingGroup Grp = null;
			// Finds the drawn element of the main pipe's downstream device by its guid, then the
			// group carrying that element's m_grpID; if either is missing, nothing is moved.
			VP_BaseDevELe Ele = PipingCompoentFactory.GetVPEle(_HRPipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev.m_GuidSelf);
			if (Ele != null)
			{
				Grp = m_obInrPipingGroup.FirstOrDefault(item => item.m_grpID == Ele.m_grpID);
			}

			if (Grp != null)
			{
				// Moves the whole group so it starts at the main pipe's m_IdrPoint.
				Grp.MoveTo(_HRPipingSys.m_OutdoorPipingSys.m_MainPipe.m_IdrPoint);
			}

			//处理的分支组已被管路系统拆分
			//必须在算法初始化器后面执行分支组的处理
			UpdateIdrPipingGroup();

			//刷新主管
			m_MainPipe = new VP_MainPipe(_HRPipingSys.m_OutdoorPipingSys.m_MainPipe);

			//当分支管连接管路系统主管时，会改变说明连接器。出现离开主管有一段距离现象
			//需重新判断一次
			foreach (BaseBranch branch in _HRPipingSys.m_IndoorPipingSys.m_obBranch)
			{
				// Each BranchYCombined has its upstream device repositioned at that device's
				// current reference point; this runs last so it works on the groups and main pipe
				// element just rebuilt.
				if (branch.m_DevType == DevType.BranchYCombined)
				{
					PipingHelper.SetPosition_Idr(branch.m_UpstreamDev, branch.m_UpstreamDev.m_ReferPoisiton, false);
				}
			}
		}

		/// <summary>
		/// 初始化图形化的连接关系
		/// </summary>
		public override void InitConnection()
		{
			// Unlike Reset, this also asks the model to rebuild its connections before the diagram
			// is rebuilt; the collections are cleared first because InitPipingGroup only appends.
			m_obWaitedIDU.Clear();
			m_obWaitedHRGenerator.Clear();
			m_obInrPipingGroup.Clear();
			m_obOdrPipingGroup.Clear();

			//复位分支
			_HRPipingSys.Reset();
			//初始化连接关系
			_HRPipingSys.InitConnection();

			//初始化图形化的连接关系
			InitPipingGroup();

			//引发通讯事件
			PipingCommHandler();
		}

		/// <summary>
		/// 重置
		/// </summary>
		public override void Reset()
		{
			// Resets the model's branches but, unlike InitConnection, does not rebuild its
			// connections before redrawing.
			m_obWaitedIDU.Clear();
			m_obWaitedHRGenerator.Clear();
			m_obInrPipingGroup.Clear();
			m_obOdrPipingGroup.Clear();

			//复位分支
			_HRPipingSys.Reset();

			//初始化图形化的连接关系
			InitPipingGroup();

			//引发通讯事件
			PipingCommHandler();
		}

		/// <summary>
		/// 调整冷媒管缩放比例
		/// </summary>
		public override void UpdateMainPipePosition()
		{
			// Delegates entirely to the model; no view group is touched here.
			_HRPipingSys.UpdateMainPipePosition();
		}

		/// <summary>
		/// 添加室内机列表到画布
		/// </summary>
		public override void AddIDUToCanvas(Point pt, List<P_IDU> ltIDU, Double CanvasWidth)
		{
			// Lays the units out in rows from the snapped drop point: Maximum = round(CanvasWidth
			// / 240) - 1 units per row, each unit two reference units right of the previous one,
			// rows one unit apart. With CanvasWidth 1200, Maximum is 4, so the unit at index 5
			// gets xIdx 1 and yIdx 1, that is (X+2, Y+1).
			if (ltIDU.Count > 0)
			{
				//系数是位置在显示基点上的基础上偏移单元个数*系数
				//显示基点是经过参考点拼凑而成，在画布上形成相对参考界限
				Point ptIdx = GridHelper.GetReferPosition(pt);

				//计算一行几个
				int Maximum = Convert.ToInt32(CanvasWidth / 240) - 1;

				for (int i = 0; i < ltIDU.Count; i++)
				{
					int xIdx = i % Maximum;
					int yIdx = i / Maximum;

					P_IDU Dev = ltIDU[i];
					Dev.m_ReferPoisiton = new Point(ptIdx.X + xIdx * 2, ptIdx.Y + yIdx);

					// Giving the unit a real position makes it placed, so it leaves the waiting
					// list and is drawn as its own group.
					m_obWaitedIDU.Remove(Dev);

					PipingGroup IduGrp = CreateIdrPipingGroup(Dev);
					m_obInrPipingGroup.Add(IduGrp);
				}
			}
		}

		/// <summary>
		/// Same row layout as AddIDUToCanvas, applied to heat recovery generators and their waiting
		/// list.
		/// </summary>
		public void AddHRGeneratorToCanvas(Point pt, List<P_HRGenerator> ltHRGenerator, Double CanvasWidth)
		{
			if (ltHRGenerator.Count > 0)
			{
				//系数是位置在显示基点上的基础上偏移单元个数*系数
				//显示基点是经过参考点拼凑而成，在画布上形成相对参考界限
				Point ptIdx = GridHelper.GetReferPosition(pt);

				//计算一行几个
				int Maximum = Convert.ToInt32(CanvasWidth / 240) - 1;

				for (int i = 0; i < ltHRGenerator.Count; i++)
				{
					int xIdx = i % Maximum;
					int yIdx = i / Maximum;

					P_HRGenerator Dev = ltHRGenerator[i];
					Dev.m_ReferPoisiton = new Point(ptIdx.X + xIdx * 2, ptIdx.Y + yIdx);

					m_obWaitedHRGenerator.Remove(Dev);

					PipingGroup GeneratorGrp = CreateIdrPipingGroup(Dev);
					m_obInrPipingGroup.Add(GeneratorGrp);
				}
			}
		}

		/// <summary>
		/// 添加连接器
		/// </summary>
		/// <param name="Dev"></param>
		public override BaseConnDev AddConnComponent(Point pt, Model.PipingModel.ConnComponent Component, bool IsMetric = true)
		{
			//系数是位置在显示基点上的基础上偏移单元个数*系数
			//显示基点是经过参考点拼凑而成，在画布上形成相对参考界限
			Point ptPiping = GridHelper.GetReferPosition(pt);

			// Any m_Type outside the five palette types leaves this null; a null device, whatever
			// the cause, adds no group and is returned as null.
			BaseConnDev ConnCompontent = null;

			switch (Component.m_Type)
			{
				case PipingCompoentType.BranchY:
					ConnCompontent = _HRPipingSys.m_IndoorPipingSys.AddEmptyBranch(DevType.BranchY, ptPiping);
					break;

				case PipingCompoentType.ModeCvert1:
					ConnCompontent = _HRPipingSys.m_IndoorPipingSys.AddEmptyModeCvert(DevType.ModeCvert1, ptPiping, Component.m_ModeCvert, IsMetric);
					break;

				case PipingCompoentType.ModeCvert2:
					ConnCompontent = _HRPipingSys.m_IndoorPipingSys.AddEmptyModeCvert(DevType.ModeCvert2, ptPiping, Component.m_ModeCvert, IsMetric);
					break;

				case PipingCompoentType.ModeCvert4:
					ConnCompontent = _HRPipingSys.m_IndoorPipingSys.AddEmptyModeCvert(DevType.ModeCvert4, ptPiping, Component.m_ModeCvert, IsMetric);
					break;

				case PipingCompoentType.ModeCvert8:
					ConnCompontent = _HRPipingSys.m_IndoorPipingSys.AddEmptyModeCvert(DevType.ModeCvert8, ptPiping, Component.m_ModeCvert, IsMetric);
					break;
			}

			//可能未选择
			if (ConnCompontent != null)
			{
				//更新视图
				PipingGroup CompoentGrp = CreateIdrPipingGroup(ConnCompontent);
				m_obInrPipingGroup.Add(CompoentGrp);
			}

			return ConnCompontent;
		}

		/// <summary>
		/// 更新隶属于这个Cvert界面，不包含管路系统，更新（连接关系，项目，计算）保存管路系统
		/// </summary>
		/// <param name="Ele"></param>
		public override void UpdateConnComponent(BaseConnDev Dev)
		{
			// Only a distributor whose Is_Diff_ModeCvertType flag is set is passed to the model;
			// the drawn groups are not rebuilt here.
			if (Dev is BaseModeCvert)
			{
				BaseModeCvert ModeCvert = Dev as BaseModeCvert;
				if (ModeCvert.Is_Diff_ModeCvertType)
				{
					_HRPipingSys.m_IndoorPipingSys.UpdateModeCvert(Dev, _HRPipingSys.m_Mes);
				}
			}
		}

		/// <summary>
		/// Rules in order: a replaced device attached to the main pipe is refused; if the XDev
		/// hangs off the main pipe, units and generators are refused and anything else is allowed;
		/// otherwise a unit is refused when the generator connection check fails, and the indoor
		/// model decides the rest. For example, a Y branch dropped onto an XDev on the main pipe is
		/// allowed without asking the model.
		/// </summary>
		public override bool IsXDevCanBeReplace(XDev xDev, BaseConnDev ReplacedDev)
		{
			bool bIsCanBeReplace = true;
			if (ReplacedDev.m_UpstreamDev is P_MainPipe)//要替换的设备与主管相连
			{
				bIsCanBeReplace = false;
			}
			else
			{
				#region 目标替换设备的上游是室外机的主管
				//X设备上游是室外机的主管，一般是分配器连接主管
				if (xDev.m_UpstreamDev is P_MainPipe)
				{
					if (ReplacedDev is P_IDU || ReplacedDev is P_HRGenerator)
					{
						bIsCanBeReplace = false;
					}
					else
					{
						bIsCanBeReplace = true;
					}
				}
				#endregion
				else
				{
					//要替换的设备是室内机，室内机的连接需要检查锅炉情况，无，不允许替换
					if (ReplacedDev is P_IDU && (!HWHR_PipingCheckHelper.CheckPipingConnectionGenerator(_HRPipingSys)))
					{
						return false;
					}
					else
					{
						bIsCanBeReplace = _HRPipingSys.m_IndoorPipingSys.IsXDevCanBeReplace(xDev, ReplacedDev, _HRPipingSys.m_Mes);
					}
				}
			}

			return bIsCanBeReplace;
		}

		public override bool ReplacedXDev(VP_XEle xEle, VP_BaseDevELe ReplaceEle)
		{
			XDev xDev = xEle.m_PipeDev as XDev;
			BaseConnDev ReplaceDev = ReplaceEle.m_PipeDev;

			if (IsXDevCanBeReplace(xDev, ReplaceDev))
			{
				// On the main pipe, the replacement is attached to the main pipe directly and its
				// own group is not removed here; elsewhere the model swaps the XDev and returns
				// the device to draw, whose new group replaces the replacement's old one.
				if (xDev.m_UpstreamDev is P_MainPipe)
				{
					_HRPipingSys.ConnectIdrToMainPipe(ReplaceDev);
				}
				else
				{
					BaseConnDev NewDev = _HRPipingSys.m_IndoorPipingSys.ReplaceXDev(xDev, ReplaceDev);
					if (NewDev != null)
					{
						PipingGroup NewDevPiping = CreateIdrPipingGroup(NewDev);
						m_obInrPipingGroup.Add(NewDevPiping);
					}
					RemoveIdrPipingGroup(ReplaceEle.m_grpID);
				}

				// The XDev's group is removed in both cases; InitMainPing then moves the main
				// pipe's group and adds any missing root groups.
				RemoveIdrPipingGroup(xEle.m_grpID);

				//如果是主管链接的，那么主管的状态需要更新
				InitMainPing();

				//引发通讯事件
				PipingCommHandler();

				return true;
			}

			return false;
		}

		/// <summary>
		/// 从管路系统IDU删除室内机
		/// </summary>
		public override void DelDev(Dictionary<Guid, List<VP_BaseDevELe>> dicDelEle)
		{
			// An empty dictionary does nothing, not even PipingCommHandler. Each key's whole group
			// is removed, including elements of devices that stay in the model;
			// UpdateIdrPipingGroup then draws any remaining root that lacks a group.
			if (dicDelEle.Count > 0)
			{
				foreach (KeyValuePair<Guid, List<VP_BaseDevELe>> entry in dicDelEle)
				{
					Guid key = entry.Key;
					List<VP_BaseDevELe> ltVal = dicDelEle[key];

					foreach (VP_BaseDevELe Ele in ltVal)
					{
						/*从正常范围移除设备*/
						this._HRPipingSys.m_IndoorPipingSys.DelDev(Ele.m_PipeDev);
					}

					/*删除无组控件*/
					RemoveIdrPipingGroup(key);
				}

				//重新更新（包含等待器，和分组器）
				UpdateIdrPipingGroup();

				//引发通讯事件
				PipingCommHandler();
			}
		}

		/// <summary>
		/// 检查管路系统是否连接完整
		/// 用于摆放分支管或者连通图形化连接和计算器
		/// </summary>
		/// <returns></returns>
		public override bool IsPipingSysConnComplated()
		{
			// Delegates to HWHR_PipingCheckHelper on the wrapped model; the drawn groups play no
			// part in the result.
			return HWHR_PipingCheckHelper.CheckPipingConnectionComplated(this._HRPipingSys);
		}

		/// <summary>
		/// 查询管路系统没有尺寸的空配件
		/// </summary>
		public override List<VP_BasePipeEle> GetPipesWithoutLength(bool IsConnComplated)
		{
			// A length counts as missing when its CalcValue is exactly 0; the main pipe is
			// reported on that rule whatever the connection state.
			List<VP_BasePipeEle> ltPipes = new List<VP_BasePipeEle>();

			if (m_MainPipe.m_Pipe.m_douLength.CalcValue == 0)
			{
				ltPipes.Add(m_MainPipe);
			}

			// When the system is fully connected, the tree is walked from the main pipe's
			// downstream device and then from its upstream device; otherwise every device
			// collection is scanned flat, which also reaches devices not connected to the main
			// pipe.
			if (IsConnComplated)
			{
				//先计算主接管，然后递归
				GetPipesWithoutLength(m_MainPipe.m_PMainPipe.m_Pipe.m_NextDev, ltPipes);

				//递归查找上游是否有没尺寸的空配件
				GetPipesWithoutLength(m_MainPipe.m_PMainPipe.m_UpstreamDev, ltPipes);
			}
			else
			{
				GetPipesWithoutLength(ltPipes);
			}

			return ltPipes;
		}

		/// <summary>
		/// 递归查询下游是否存在没连接的管路
		/// </summary>
		/// <returns></returns>
		private List<VP_BasePipeEle> GetPipesWithoutLength(BaseConnDev Dev, List<VP_BasePipeEle> ltPipes)
		{
			// Null ends one path of the walk; the recursive calls ignore the return value, since
			// all of them add into the shared ltPipes.
			if (Dev == null) return null;

			// Only the listed types are inspected, and other types add nothing and stop the walk.
			// Each case except BranchYCombined needs the device's drawn element, found by guid, so
			// a device without one is skipped together with everything below it.
			switch (Dev.m_DevType)
			{
				case DevType.AHUKIT:
					P_AHUKIT AHU = Dev as P_AHUKIT;
					VP_BaseDevELe AHUEle = PipingCompoentFactory.GetVPEle(AHU.m_GuidSelf);
					if (AHUEle != null)
					{
						VP_AHUKIT CompomentAHUEle = AHUEle as VP_AHUKIT;

						if (AHU.m_PipeLiquidToAHU.m_douLength.CalcValue == 0)
						{
							ltPipes.Add(CompomentAHUEle.m_PipeLiquidToAHU);
						}
						if (AHU.m_PipeGaseLowToAHU.m_douLength.CalcValue == 0)
						{
							ltPipes.Add(CompomentAHUEle.m_PipeGaseLowToAHU);
						}
					}
					break;

				case DevType.BranchYCombined:
					// Adds nothing itself; the pipe to the unit is reported by the distributor
					// that owns this BranchCombined, and the walk continues past it.
					BranchCombined BranchC = Dev as BranchCombined;

					GetPipesWithoutLength(BranchC.m_ToIDU.m_NextDev, ltPipes);
					break;

				case DevType.BranchY:
					BranchY BranchY = Dev as BranchY;
					VP_BaseDevELe BrranchEle = PipingCompoentFactory.GetVPEle(BranchY.m_GuidSelf);
					if (BrranchEle != null)
					{
						VP_BranchY CompomentBranchEle = BrranchEle as VP_BranchY;

						if (BranchY.m_Pipe1.m_douLength.CalcValue == 0)
						{
							ltPipes.Add(CompomentBranchEle.m_Pipe1);
						}
						if (BranchY.m_Pipe2.m_douLength.CalcValue == 0)
						{
							ltPipes.Add(CompomentBranchEle.m_Pipe2);
						}

						// Both outlets are walked only after their own pipes are checked, so a
						// branch's pipes precede those of its downstream devices in the list.
						GetPipesWithoutLength(BranchY.m_Pipe1.m_NextDev, ltPipes);
						GetPipesWithoutLength(BranchY.m_Pipe2.m_NextDev, ltPipes);
					}
					break;

				case DevType.HRGenerator:
					P_HRGenerator HRGenerator = Dev as P_HRGenerator;
					VP_BaseDevELe SHRGeneratorEle = PipingCompoentFactory.GetVPEle(HRGenerator.m_GuidSelf);
					if (SHRGeneratorEle != null)
					{
						VP_HRGenerator CompomentSHRGeneratorEle = SHRGeneratorEle as VP_HRGenerator;

						if (HRGenerator.m_WaterPipe.m_douLength.CalcValue == 0)
						{
							ltPipes.Add(CompomentSHRGeneratorEle.m_WatertPipeToNext);
						}

						GetPipesWithoutLength(HRGenerator.m_WaterPipe.m_NextDev, ltPipes);
					}
					break;

				case DevType.SanTong:
					// The two water pipes are checked, but the devices beyond them are not walked.
					SanTong SanTong = Dev as SanTong;

					VP_BaseDevELe SanTongEle = PipingCompoentFactory.GetVPEle(SanTong.m_GuidSelf);
					if (SanTongEle != null)
					{
						VP_SanTong CompomentSanTongEle = SanTongEle as VP_SanTong;

						if (SanTong.m_WaterPipe1.m_douLength.CalcValue == 0)
						{
							ltPipes.Add(CompomentSanTongEle.m_WaterPipe1);
						}

						if (SanTong.m_WaterPipe2.m_douLength.CalcValue == 0)
						{
							ltPipes.Add(CompomentSanTongEle.m_WaterPipe2);
						}
					}
					break;

				case DevType.ModeCvert1:
					ModeCvert1 ModeCvert1 = Dev as ModeCvert1;
					VP_BaseDevELe ModeCvert1Ele = PipingCompoentFactory.GetVPEle(ModeCvert1.m_GuidSelf);
					if (ModeCvert1Ele != null)
					{
						VP_ModeCvert1 CompomentModeCvert1Ele = ModeCvert1Ele as VP_ModeCvert1;

						//处理
						if (ModeCvert1.m_Pipe1.m_douLength.CalcValue == 0)
						{
							ltPipes.Add(CompomentModeCvert1Ele.m_Pipe1);
						}

						// Outlet 1 is always checked and walked; the series outlet below is
						// considered only in Series mode.
						GetPipesWithoutLength(ModeCvert1.m_Pipe1.m_NextDev, ltPipes);

						if (ModeCvert1.m_ModeCvertType == ModeCvertType.Series)//主管只有一个，下限等于容量，添加适量才递归
						{
							if (ModeCvert1.m_Pipe_Next.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert1Ele.m_Pipe_Next);
							}

							GetPipesWithoutLength(ModeCvert1.m_Pipe_Next.m_NextDev, ltPipes);

							//添加到适量的情况，如果是添加适量，或者添加机型，可能会导致添加后分支器是单分支,此时无需管道，删除
							if (ModeCvert1.m_Pipe_Next.m_NextDev is XDev)
							{
								// List.Remove drops the first matching entry, so a zero-length
								// Pipe_Next added above is taken back out when it leads to an
								// XDev; a nonzero one was never added and nothing changes.
								ltPipes.Remove(CompomentModeCvert1Ele.m_Pipe_Next);
							}
						}
					}
					break;

				case DevType.ModeCvert2:
					ModeCvert2 ModeCvert2 = Dev as ModeCvert2;
					VP_BaseDevELe ModeCvert2Ele = PipingCompoentFactory.GetVPEle(ModeCvert2.m_GuidSelf);
					if (ModeCvert2Ele != null)
					{
						VP_ModeCvert2 CompomentModeCvert2Ele = ModeCvert2Ele as VP_ModeCvert2;

						//处理
						if (ModeCvert2.m_Pipe1.m_NextDev is BranchCombined)
						{
							// When outlet 1 feeds a BranchCombined, only the combined pipe to the
							// unit is checked; otherwise both outlet pipes are checked on their
							// own.
							BranchCombined BranchCombined1 = ModeCvert2.m_Pipe1.m_NextDev as BranchCombined;

							if (BranchCombined1.m_ToIDU.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert2Ele.m_BranchC.m_PipeToIDU);
							}
						}
						else
						{
							if (ModeCvert2.m_Pipe1.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert2Ele.m_Pipe1);
							}

							if (ModeCvert2.m_Pipe2.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert2Ele.m_Pipe2);
							}
						}

						//处理的下游
						if (ModeCvert2.m_Pipe1.m_NextDev is BranchCombined)
						{
							GetPipesWithoutLength(ModeCvert2.m_Pipe1.m_NextDev, ltPipes);
						}
						else
						{
							GetPipesWithoutLength(ModeCvert2.m_Pipe1.m_NextDev, ltPipes);
							GetPipesWithoutLength(ModeCvert2.m_Pipe2.m_NextDev, ltPipes);
						}

						// When m_MininumBranchUsed / m_SplitCount is at least 0.5, outlets ending
						// at an XDev are not reported: with 2 of 4, the ratio is 0.5 and such
						// pipes are removed, while with 1 of 4 (0.25) they stay. The float casts
						// keep 2 / 4 from truncating to 0.
						if ((float)ModeCvert2.m_ModeConverter.m_MininumBranchUsed / (float)ModeCvert2.m_ModeConverter.m_SplitCount >= 0.5)
						{
							if (ModeCvert2.m_Pipe1.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert2Ele.m_Pipe1);
							}
							if (ModeCvert2.m_Pipe2.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert2Ele.m_Pipe2);
							}
						}

						if (ModeCvert2.m_ModeCvertType == ModeCvertType.Series)//主管只有一个，下限等于容量，添加适量才递归
						{
							if (ModeCvert2.m_Pipe_Next.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert2Ele.m_Pipe_Next);
							}

							GetPipesWithoutLength(ModeCvert2.m_Pipe_Next.m_NextDev, ltPipes);

							//添加到适量的情况，如果是添加适量，或者添加机型，可能会导致添加后分支器是单分支,此时无需管道，删除
							if (ModeCvert2.m_Pipe_Next.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert2Ele.m_Pipe_Next);
							}
						}
					}
					break;

				case DevType.ModeCvert4:
					ModeCvert4 ModeCvert4 = Dev as ModeCvert4;
					VP_BaseDevELe ModeCvert4Ele = PipingCompoentFactory.GetVPEle(ModeCvert4.m_GuidSelf);
					if (ModeCvert4Ele != null)
					{
						VP_ModeCvert4 CompomentModeCvert4Ele = ModeCvert4Ele as VP_ModeCvert4;

						//处理
						if (ModeCvert4.m_Pipe1.m_NextDev is BranchCombined)
						{
							// Outlets are checked in pairs 1-2 and 3-4, each pair reduced to its
							// combined pipe when its odd outlet feeds a BranchCombined, as for
							// ModeCvert2.
							BranchCombined BranchCombined1 = ModeCvert4.m_Pipe1.m_NextDev as BranchCombined;

							if (BranchCombined1.m_ToIDU.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert4Ele.m_BranchC1.m_PipeToIDU);
							}
						}
						else
						{
							if (ModeCvert4.m_Pipe1.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert4Ele.m_Pipe1);
							}

							if (ModeCvert4.m_Pipe2.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert4Ele.m_Pipe2);
							}
						}

						//处理
						if (ModeCvert4.m_Pipe3.m_NextDev is BranchCombined)
						{
							BranchCombined BranchCombined2 = ModeCvert4.m_Pipe3.m_NextDev as BranchCombined;

							if (BranchCombined2.m_ToIDU.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert4Ele.m_BranchC2.m_PipeToIDU);
							}
						}
						else
						{
							if (ModeCvert4.m_Pipe3.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert4Ele.m_Pipe3);
							}

							if (ModeCvert4.m_Pipe4.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert4Ele.m_Pipe4);
							}
						}

						//处理的下游
						if (ModeCvert4.m_Pipe1.m_NextDev is BranchCombined)
						{
							GetPipesWithoutLength(ModeCvert4.m_Pipe1.m_NextDev, ltPipes);
						}
						else
						{
							GetPipesWithoutLength(ModeCvert4.m_Pipe1.m_NextDev, ltPipes);
							GetPipesWithoutLength(ModeCvert4.m_Pipe2.m_NextDev, ltPipes);
						}

						if (ModeCvert4.m_Pipe3.m_NextDev is BranchCombined)
						{
							GetPipesWithoutLength(ModeCvert4.m_Pipe3.m_NextDev, ltPipes);
						}
						else
						{
							GetPipesWithoutLength(ModeCvert4.m_Pipe3.m_NextDev, ltPipes);
							GetPipesWithoutLength(ModeCvert4.m_Pipe4.m_NextDev, ltPipes);
						}

						// Same ratio rule as ModeCvert2, applied to all four outlets; Remove on a
						// pipe that was never added leaves the list unchanged.
						if ((float)ModeCvert4.m_ModeConverter.m_MininumBranchUsed / (float)ModeCvert4.m_ModeConverter.m_SplitCount >= 0.5)
						{
							if (ModeCvert4.m_Pipe1.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert4Ele.m_Pipe1);
							}
							if (ModeCvert4.m_Pipe2.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert4Ele.m_Pipe2);
							}
							if (ModeCvert4.m_Pipe3.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert4Ele.m_Pipe3);
							}
							if (ModeCvert4.m_Pipe4.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert4Ele.m_Pipe4);
							}
						}

						if (ModeCvert4.m_ModeCvertType == ModeCvertType.Series)//主管只有一个，下限等于容量，添加适量才递归
						{
							if (ModeCvert4.m_Pipe_Next.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert4Ele.m_Pipe_Next);
							}

							GetPipesWithoutLength(ModeCvert4.m_Pipe_Next.m_NextDev, ltPipes);

							//添加到适量的情况，如果是添加适量，或者添加机型，可能会导致添加后分支器是单分支,此时无需管道，删除
							if (ModeCvert4.m_Pipe_Next.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert4Ele.m_Pipe_Next);
							}
						}
					}
					break;

				case DevType.ModeCvert8:
					ModeCvert8 ModeCvert8 = Dev as ModeCvert8;
					VP_BaseDevELe ModeCvert8Ele = PipingCompoentFactory.GetVPEle(ModeCvert8.m_GuidSelf);
					if (ModeCvert8Ele != null)
					{
						VP_ModeCvert8 CompomentModeCvert8Ele = ModeCvert8Ele as VP_ModeCvert8;

						//处理
						if (ModeCvert8.m_Pipe1.m_NextDev is BranchCombined)
						{
							// Four pairs, 1-2, 3-4, 5-6 and 7-8, each reduced to its own combined
							// pipe (m_BranchC1 to m_BranchC4) when its odd outlet feeds a
							// BranchCombined.
							BranchCombined BranchCombined1 = ModeCvert8.m_Pipe1.m_NextDev as BranchCombined;

							if (BranchCombined1.m_ToIDU.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_BranchC1.m_PipeToIDU);
							}
						}
						else
						{
							if (ModeCvert8.m_Pipe1.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe1);
							}

							if (ModeCvert8.m_Pipe2.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe2);
							}
						}

						//处理
						if (ModeCvert8.m_Pipe3.m_NextDev is BranchCombined)
						{
							BranchCombined BranchCombined2 = ModeCvert8.m_Pipe3.m_NextDev as BranchCombined;

							if (BranchCombined2.m_ToIDU.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_BranchC2.m_PipeToIDU);
							}
						}
						else
						{
							if (ModeCvert8.m_Pipe3.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe3);
							}

							if (ModeCvert8.m_Pipe4.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe4);
							}
						}

						//处理
						if (ModeCvert8.m_Pipe5.m_NextDev is BranchCombined)
						{
							BranchCombined BranchCombined3 = ModeCvert8.m_Pipe5.m_NextDev as BranchCombined;

							if (BranchCombined3.m_ToIDU.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_BranchC3.m_PipeToIDU);
							}
						}
						else
						{
							if (ModeCvert8.m_Pipe5.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe5);
							}

							if (ModeCvert8.m_Pipe6.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe6);
							}
						}

						//处理
						if (ModeCvert8.m_Pipe7.m_NextDev is BranchCombined)
						{
							BranchCombined BranchCombined4 = ModeCvert8.m_Pipe7.m_NextDev as BranchCombined;

							if (BranchCombined4.m_ToIDU.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_BranchC4.m_PipeToIDU);
							}
						}
						else
						{
							if (ModeCvert8.m_Pipe7.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe7);
							}

							if (ModeCvert8.m_Pipe8.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe8);
							}
						}

						//处理的下游
						if (ModeCvert8.m_Pipe1.m_NextDev is BranchCombined)
						{
							GetPipesWithoutLength(ModeCvert8.m_Pipe1.m_NextDev, ltPipes);
						}
						else
						{
							GetPipesWithoutLength(ModeCvert8.m_Pipe1.m_NextDev, ltPipes);
							GetPipesWithoutLength(ModeCvert8.m_Pipe2.m_NextDev, ltPipes);
						}

						//处理的下游
						if (ModeCvert8.m_Pipe3.m_NextDev is BranchCombined)
						{
							GetPipesWithoutLength(ModeCvert8.m_Pipe3.m_NextDev, ltPipes);
						}
						else
						{
							GetPipesWithoutLength(ModeCvert8.m_Pipe3.m_NextDev, ltPipes);
							GetPipesWithoutLength(ModeCvert8.m_Pipe4.m_NextDev, ltPipes);
						}

						//处理
						if (ModeCvert8.m_Pipe5.m_NextDev is BranchCombined)
						{
							GetPipesWithoutLength(ModeCvert8.m_Pipe5.m_NextDev, ltPipes);
						}
						else
						{
							GetPipesWithoutLength(ModeCvert8.m_Pipe5.m_NextDev, ltPipes);
							GetPipesWithoutLength(ModeCvert8.m_Pipe6.m_NextDev, ltPipes);
						}

						//处理
						if (ModeCvert8.m_Pipe7.m_NextDev is BranchCombined)
						{
							GetPipesWithoutLength(ModeCvert8.m_Pipe7.m_NextDev, ltPipes);
						}
						else
						{
							GetPipesWithoutLength(ModeCvert8.m_Pipe7.m_NextDev, ltPipes);
							GetPipesWithoutLength(ModeCvert8.m_Pipe8.m_NextDev, ltPipes);
						}

						// Same ratio rule again, checked across all eight outlets.
						if ((float)ModeCvert8.m_ModeConverter.m_MininumBranchUsed / (float)ModeCvert8.m_ModeConverter.m_SplitCount >= 0.5)
						{
							if (ModeCvert8.m_Pipe1.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert8Ele.m_Pipe1);
							}
							if (ModeCvert8.m_Pipe2.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert8Ele.m_Pipe2);
							}
							if (ModeCvert8.m_Pipe3.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert8Ele.m_Pipe3);
							}
							if (ModeCvert8.m_Pipe4.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert8Ele.m_Pipe4);
							}
							if (ModeCvert8.m_Pipe5.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert8Ele.m_Pipe5);
							}
							if (ModeCvert8.m_Pipe6.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert8Ele.m_Pipe6);
							}
							if (ModeCvert8.m_Pipe7.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert8Ele.m_Pipe7);
							}
							if (ModeCvert8.m_Pipe8.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert8Ele.m_Pipe8);
							}
						}

						if (ModeCvert8.m_ModeCvertType == ModeCvertType.Series)//主管只有一个，下限等于容量，添加适量才递归
						{
							if (ModeCvert8.m_Pipe_Next.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe_Next);
							}

							GetPipesWithoutLength(ModeCvert8.m_Pipe_Next.m_NextDev, ltPipes);

							//添加到适量的情况，如果是添加适量，或者添加机型，可能会导致添加后分支器是单分支,此时无需管道，删除
							if (ModeCvert8.m_Pipe_Next.m_NextDev is XDev)
							{
								ltPipes.Remove(CompomentModeCvert8Ele.m_Pipe_Next);
							}
						}
					}
					break;
			}

			return ltPipes;
		}

		/// <summary>
		/// 没有下级控件需要端口，根据室外机主管查找未收到端口
		/// </summary>
		/// <param name="ltPipes"></param>
		/// <returns></returns>
		private List<VP_BasePipeEle> GetPipesWithoutLength(List<VP_BasePipeEle> ltPipes)
		{
			//室内机，主要是AHU
			foreach (P_IDU idu in this._HRPipingSys.m_IndoorPipingSys.m_obIDU)
			{
				// Among indoor units only AHU kits are checked, and only when connected upstream
				// and when their drawn pipe exists.
				switch (idu.m_DevType)
				{
					case DevType.AHUKIT:
						P_AHUKIT AHU = idu as P_AHUKIT;
						VP_BaseDevELe AHUEle = PipingCompoentFactory.GetVPEle(AHU.m_GuidSelf);
						if (AHUEle != null && AHU.m_IsConnectUpstream)
						{
							VP_AHUKIT CompomentAHUEle = AHUEle as VP_AHUKIT;

							if (CompomentAHUEle.m_PipeLiquidToAHU != null && AHU.m_PipeLiquidToAHU.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentAHUEle.m_PipeLiquidToAHU);
							}
							if (CompomentAHUEle.m_PipeGaseLowToAHU != null && AHU.m_PipeGaseLowToAHU.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentAHUEle.m_PipeGaseLowToAHU);
							}
						}
						break;
				}
			}

			//分支类型(三通)
			foreach (BaseBranch Branch in this._HRPipingSys.m_IndoorPipingSys.m_obBranch)
			{
				// Each indoor Y branch with a drawn element has both outlet pipes checked; the
				// devices below are not visited, because this scan covers the collections flat.
				switch (Branch.m_DevType)
				{
					case DevType.BranchY://一分支冷媒分歧管，禁止递归分支二通,图形为两个竖线分支都有
						BranchY YBranch = Branch as BranchY;
						VP_BaseDevELe BrranchEle = PipingCompoentFactory.GetVPEle(YBranch.m_GuidSelf);
						if (BrranchEle != null)
						{
							VP_BranchY CompomentBranchEle = BrranchEle as VP_BranchY;

							if (YBranch.m_Pipe1.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentBranchEle.m_Pipe1);
							}
							if (YBranch.m_Pipe2.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentBranchEle.m_Pipe2);
							}
						}
						break;
				}
			}

			//分歧类型
			foreach (BaseModeCvert ModeCvert in this._HRPipingSys.m_IndoorPipingSys.m_obModeCvert)
			{
				// Distributors are checked outlet by outlet without the BranchCombined, XDev or
				// ratio exceptions of the tree walk, so every zero-length outlet pipe is reported.
				switch (ModeCvert.m_DevType)
				{
					case DevType.ModeCvert1:
						ModeCvert1 ModeCvert1 = ModeCvert as ModeCvert1;

						//处理
						VP_BaseDevELe ModeCvert1Ele = PipingCompoentFactory.GetVPEle(ModeCvert1.m_GuidSelf);
						if (ModeCvert1Ele != null)
						{
							VP_ModeCvert1 CompomentModeCvert1Ele = ModeCvert1Ele as VP_ModeCvert1;

							//处理
							if (ModeCvert1.m_Pipe1.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert1Ele.m_Pipe1);
							}

							if (ModeCvert1.m_ModeCvertType == ModeCvertType.Series)//主管只有一个，下限等于容量，添加适量才递归
							{
								if (ModeCvert1.m_Pipe_Next.m_douLength.CalcValue == 0)
								{
									ltPipes.Add(CompomentModeCvert1Ele.m_Pipe_Next);
								}
							}
						}
						break;

					case DevType.ModeCvert2:
						ModeCvert2 ModeCvert2 = ModeCvert as ModeCvert2;

						//处理
						VP_BaseDevELe ModeCvert2Ele = PipingCompoentFactory.GetVPEle(ModeCvert2.m_GuidSelf);
						if (ModeCvert2Ele != null)
						{
							VP_ModeCvert2 CompomentModeCvert2Ele = ModeCvert2Ele as VP_ModeCvert2;

							//处理
							if (ModeCvert2.m_Pipe1.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert2Ele.m_Pipe1);
							}

							if (ModeCvert2.m_Pipe2.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert2Ele.m_Pipe2);
							}

							//处理
							if (ModeCvert2.m_ModeCvertType == ModeCvertType.Series)//主管只有一个，下限等于容量，添加适量才递归
							{
								if (ModeCvert2.m_Pipe_Next.m_douLength.CalcValue == 0)
								{
									ltPipes.Add(CompomentModeCvert2Ele.m_Pipe_Next);
								}
							}
						}
						break;

					case DevType.ModeCvert4:
						ModeCvert4 ModeCvert4 = ModeCvert as ModeCvert4;

						//处理
						VP_BaseDevELe ModeCvert4Ele = PipingCompoentFactory.GetVPEle(ModeCvert4.m_GuidSelf);
						if (ModeCvert4Ele != null)
						{
							VP_ModeCvert4 CompomentModeCvert4Ele = ModeCvert4Ele as VP_ModeCvert4;

							//处理
							if (ModeCvert4.m_Pipe1.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert4Ele.m_Pipe1);
							}

							if (ModeCvert4.m_Pipe2.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert4Ele.m_Pipe2);
							}

							//处理
							if (ModeCvert4.m_Pipe3.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert4Ele.m_Pipe3);
							}

							if (ModeCvert4.m_Pipe4.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert4Ele.m_Pipe4);
							}

							//处理
							if (ModeCvert4.m_ModeCvertType == ModeCvertType.Series)//主管只有一个，下限等于容量，添加适量才递归
							{
								if (ModeCvert4.m_Pipe_Next.m_douLength.CalcValue == 0)
								{
									ltPipes.Add(CompomentModeCvert4Ele.m_Pipe_Next);
								}
							}
						}
						break;

					case DevType.ModeCvert8:
						ModeCvert8 ModeCvert8 = ModeCvert as ModeCvert8;

						//处理
						VP_BaseDevELe ModeCvert8Ele = PipingCompoentFactory.GetVPEle(ModeCvert8.m_GuidSelf);
						if (ModeCvert8Ele != null)
						{
							VP_ModeCvert8 CompomentModeCvert8Ele = ModeCvert8Ele as VP_ModeCvert8;

							//处理
							if (ModeCvert8.m_Pipe1.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe1);
							}

							if (ModeCvert8.m_Pipe2.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe2);
							}

							//处理
							if (ModeCvert8.m_Pipe3.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe3);
							}

							if (ModeCvert8.m_Pipe4.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe4);
							}

							//处理
							if (ModeCvert8.m_Pipe5.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe5);
							}

							if (ModeCvert8.m_Pipe6.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe6);
							}

							//处理
							if (ModeCvert8.m_Pipe7.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe7);
							}

							if (ModeCvert8.m_Pipe8.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentModeCvert8Ele.m_Pipe8);
							}

							//处理
							if (ModeCvert8.m_ModeCvertType == ModeCvertType.Series)//主管只有一个，下限等于容量，添加适量才递归
							{
								if (ModeCvert8.m_Pipe_Next.m_douLength.CalcValue == 0)
								{
									ltPipes.Add(CompomentModeCvert8Ele.m_Pipe_Next);
								}
							}
						}
						break;
				}
			}

			//室外机……
			foreach (BranchY OBranch in this._HRPipingSys.m_OutdoorPipingSys.m_obBranch)
			{
				// Outdoor Y branches are scanned last, with the same two-pipe check as indoor
				// branches.
				switch (OBranch.m_DevType)
				{
					case DevType.BranchY://禁止递归分支二通,图形为两个竖线分支都有
						BranchY YBranch = OBranch;
						VP_BaseDevELe BrranchEle = PipingCompoentFactory.GetVPEle(YBranch.m_GuidSelf);
						if (BrranchEle != null)
						{
							VP_BranchY CompomentBranchEle = BrranchEle as VP_BranchY;

							if (YBranch.m_Pipe1.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentBranchEle.m_Pipe1);
							}
							if (YBranch.m_Pipe2.m_douLength.CalcValue == 0)
							{
								ltPipes.Add(CompomentBranchEle.m_Pipe2);
							}
						}
						break;
				}
			}

			return ltPipes;
		}

		public override void PipingCommHandler()
		{
			// Delegates to the model; every editing command in this class ends by calling this
			// after it changes the model.
			_HRPipingSys.PipingCommHandler();
		}

		/// <summary>
		/// 管道安全性检查
		/// </summary>
		public override bool CheckSafetyOfRefrigerant()
		{
			// Delegates to the model's refrigerant check, without reading the drawn groups.
			return _HRPipingSys.CheckSafetyOfRefrigerant();
		}

		/// <summary>
		/// 刷新界面
		/// </summary>
		public override void Refresh()
		{
			// Refresh clears and rebuilds every group, while RefreshIDU below only adds missing
			// groups and waiting entries.
			UpdatePipingGroup();
		}

		/// <summary>
		///刷新室内机界面
		/// </summary>
		public override void RefreshIDU()
		{
			UpdateIdrPipingGroup();
		}

		/// <summary>
		/// 修改室内机布阵位置
		/// </summary>
		/// <param name="Cvert"></param>
		private void ChangeIdrUnitMarksPosition(BaseModeCvert Cvert)
		{
			// Applies only when the downstream devices of all outlets share one Y, i.e. sit in one
			// row; then each outlet leading to an indoor unit has its drawn element set to marks
			// position 0. Every outlet's m_NextDev is read, so each outlet must lead to a device.
			if (Cvert is ModeCvert4)
			{
				ModeCvert4 ModeCvert4 = Cvert as ModeCvert4;
				// Outlet 1's row is the reference: outlets at Y 5, 5, 5, 5 pass, while 5, 5, 6, 5
				// leave every mark unchanged.
				double Position1 = ModeCvert4.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
				if (ModeCvert4.m_Pipe2.m_NextDev.m_ReferPoisiton.Y == Position1
					&& ModeCvert4.m_Pipe3.m_NextDev.m_ReferPoisiton.Y == Position1
					&& ModeCvert4.m_Pipe4.m_NextDev.m_ReferPoisiton.Y == Position1)
				{
					//处理
					if (ModeCvert4.m_Pipe1.m_NextDev is P_IDU)
					{
						// The drawn element's type decides which ChangeUnitMarksPosition is
						// called; elements that are neither VP_IDU nor VP_AHUKIT are left alone.
						VP_BaseDevELe BaseDev = PipingCompoentFactory.GetVPEle(ModeCvert4.m_Pipe1.m_NextDev.m_GuidSelf);
						VP_IDU IduDev = BaseDev as VP_IDU;
						if (IduDev != null)
						{
							IduDev.ChangeUnitMarksPosition(0);
						}
						else
						{
							VP_AHUKIT AUHDev = BaseDev as VP_AHUKIT;
							if (AUHDev != null)
							{
								AUHDev.ChangeUnitMarksPosition(0);
							}
						}
					}

					//处理
					if (ModeCvert4.m_Pipe2.m_NextDev is P_IDU)
					{
						VP_BaseDevELe BaseDev = PipingCompoentFactory.GetVPEle(ModeCvert4.m_Pipe2.m_NextDev.m_GuidSelf);
						VP_IDU IduDev = BaseDev as VP_IDU;
						if (IduDev != null)
						{
							IduDev.ChangeUnitMarksPosition(0);
						}
						else
						{
							VP_AHUKIT AUHDev = BaseDev as VP_AHUKIT;
							if (AUHDev != null)
							{
								AUHDev.ChangeUnitMarksPosition(0);
							}
						}
					}

					//处理
					if (ModeCvert4.m_Pipe3.m_NextDev is P_IDU)
					{
						VP_BaseDevELe BaseDev = PipingCompoentFactory.GetVPEle(ModeCvert4.m_Pipe3.m_NextDev.m_GuidSelf);
						VP_IDU IduDev = BaseDev as VP_IDU;
						if (IduDev != null)
						{
							IduDev.ChangeUnitMarksPosition(0);
						}
						else
						{
							VP_AHUKIT AUHDev = BaseDev as VP_AHUKIT;
							if (AUHDev != null)
							{
								AUHDev.ChangeUnitMarksPosition(0);
							}
						}
					}

					//处理
					if (ModeCvert4.m_Pipe4.m_NextDev is P_IDU)
					{
						VP_BaseDevELe BaseDev = PipingCompoentFactory.GetVPEle(ModeCvert4.m_Pipe4.m_NextDev.m_GuidSelf);
						VP_IDU IduDev = BaseDev as VP_IDU;
						if (IduDev != null)
						{
							IduDev.ChangeUnitMarksPosition(0);
						}
						else
						{
							VP_AHUKIT AUHDev = BaseDev as VP_AHUKIT;
							if (AUHDev != null)
							{
								AUHDev.ChangeUnitMarksPosition(0);
							}
						}
					}
				}
			}
			else if (Cvert is ModeCvert8)
			{
				ModeCvert8 ModeCvert8 = Cvert as ModeCvert8;
				// Same row test and mark change as for ModeCvert4, over eight outlets.
				double Position1 = ModeCvert8.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
				if (ModeCvert8.m_Pipe1.m_NextDev.m_ReferPoisiton.Y == Position1
					&& ModeCvert8.m_Pipe2.m_NextDev.m_ReferPoisiton.Y == Position1
					&& ModeCvert8.m_Pipe3.m_NextDev.m_ReferPoisiton.Y == Position1
					&& ModeCvert8.m_Pipe4.m_NextDev.m_ReferPoisiton.Y == Position1
					&& ModeCvert8.m_Pipe5.m_NextDev.m_ReferPoisiton.Y == Position1
					&& ModeCvert8.m_Pipe6.m_NextDev.m_ReferPoisiton.Y == Position1
					&& ModeCvert8.m_Pipe7.m_NextDev.m_ReferPoisiton.Y == Position1
					&& ModeCvert8.m_Pipe8.m_NextDev.m_ReferPoisiton.Y == Position1)
				{
					//处理
					if (ModeCvert8.m_Pipe1.m_NextDev is P_IDU)
					{
						VP_BaseDevELe BaseDev = PipingCompoentFactory.GetVPEle(ModeCvert8.m_Pipe1.m_NextDev.m_GuidSelf);
						VP_IDU IduDev = BaseDev as VP_IDU;
						if (IduDev != null)
						{
							IduDev.ChangeUnitMarksPosition(0);
						}
						else
						{
							VP_AHUKIT AUHDev = BaseDev as VP_AHUKIT;
							if (AUHDev != null)
							{
								AUHDev.ChangeUnitMarksPosition(0);
							}
						}
					}

					//处理
					if (ModeCvert8.m_Pipe2.m_NextDev is P_IDU)
					{
						VP_BaseDevELe BaseDev = PipingCompoentFactory.GetVPEle(ModeCvert8.m_Pipe2.m_NextDev.m_GuidSelf);
						VP_IDU IduDev = BaseDev as VP_IDU;
						if (IduDev != null)
						{
							IduDev.ChangeUnitMarksPosition(0);
						}
						else
						{
							VP_AHUKIT AUHDev = BaseDev as VP_AHUKIT;
							if (AUHDev != null)
							{
								AUHDev.ChangeUnitMarksPosition(0);
							}
						}
					}

					//处理
					if (ModeCvert8.m_Pipe3.m_NextDev is P_IDU)
					{
						VP_BaseDevELe BaseDev = PipingCompoentFactory.GetVPEle(ModeCvert8.m_Pipe3.m_NextDev.m_GuidSelf);
						VP_IDU IduDev = BaseDev as VP_IDU;
						if (IduDev != null)
						{
							IduDev.ChangeUnitMarksPosition(0);
						}
						else
						{
							VP_AHUKIT AUHDev = BaseDev as VP_AHUKIT;
							if (AUHDev != null)
							{
								AUHDev.ChangeUnitMarksPosition(0);
							}
						}
					}

					//处理
					if (ModeCvert8.m_Pipe4.m_NextDev is P_IDU)
					{
						VP_BaseDevELe BaseDev = PipingCompoentFactory.GetVPEle(ModeCvert8.m_Pipe4.m_NextDev.m_GuidSelf);
						VP_IDU IduDev = BaseDev as VP_IDU;
						if (IduDev != null)
						{
							IduDev.ChangeUnitMarksPosition(0);
						}
						else
						{
							VP_AHUKIT AUHDev = BaseDev as VP_AHUKIT;
							if (AUHDev != null)
							{
								AUHDev.ChangeUnitMarksPosition(0);
							}
						}
					}

					//处理
					if (ModeCvert8.m_Pipe5.m_NextDev is P_IDU)
					{
						VP_BaseDevELe BaseDev = PipingCompoentFactory.GetVPEle(ModeCvert8.m_Pipe5.m_NextDev.m_GuidSelf);
						VP_IDU IduDev = BaseDev as VP_IDU;
						if (IduDev != null)
						{
							IduDev.ChangeUnitMarksPosition(0);
						}
						else
						{
							VP_AHUKIT AUHDev = BaseDev as VP_AHUKIT;
							if (AUHDev != null)
							{
								AUHDev.ChangeUnitMarksPosition(0);
							}
						}
					}

					//处理
					if (ModeCvert8.m_Pipe6.m_NextDev is P_IDU)
					{
						VP_BaseDevELe BaseDev = PipingCompoentFactory.GetVPEle(ModeCvert8.m_Pipe6.m_NextDev.m_GuidSelf);
						VP_IDU IduDev = BaseDev as VP_IDU;
						if (IduDev != null)
						{
							IduDev.ChangeUnitMarksPosition(0);
						}
						else
						{
							VP_AHUKIT AUHDev = BaseDev as VP_AHUKIT;
							if (AUHDev != null)
							{
								AUHDev.ChangeUnitMarksPosition(0);
							}
						}
					}

					//处理
					if (ModeCvert8.m_Pipe7.m_NextDev is P_IDU)
					{
						VP_BaseDevELe BaseDev = PipingCompoentFactory.GetVPEle(ModeCvert8.m_Pipe7.m_NextDev.m_GuidSelf);
						VP_IDU IduDev = BaseDev as VP_IDU;
						if (IduDev != null)
						{
							IduDev.ChangeUnitMarksPosition(0);
						}
						else
						{
							VP_AHUKIT AUHDev = BaseDev as VP_AHUKIT;
							if (AUHDev != null)
							{
								AUHDev.ChangeUnitMarksPosition(0);
							}
						}
					}

					//处理
					if (ModeCvert8.m_Pipe8.m_NextDev is P_IDU)
					{
						VP_BaseDevELe BaseDev = PipingCompoentFactory.GetVPEle(ModeCvert8.m_Pipe8.m_NextDev.m_GuidSelf);
						VP_IDU IduDev = BaseDev as VP_IDU;
						if (IduDev != null)
						{
							IduDev.ChangeUnitMarksPosition(0);
						}
						else
						{
							VP_AHUKIT AUHDev = BaseDev as VP_AHUKIT;
							if (AUHDev != null)
							{
								AUHDev.ChangeUnitMarksPosition(0);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// 获取系统内机组类型
		/// </summary>
		/// <returns></returns>
		public override ODUType GetSystemODUType()
		{
			// Read straight from the system's ODU in the model; nothing drawn is consulted.
			return _HRPipingSys.m_OutdoorPipingSys.m_SysODU.m_ODUType;
		}
	}
}
