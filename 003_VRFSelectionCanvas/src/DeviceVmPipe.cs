/*
 * Models a pipe drawn on the selection canvas as a view model that holds its polyline points, its
 * preview points and its pipe data, and links itself into the chain of devices. Changes to the
 * point collections and to each point's events trigger geometry refreshes (perimeter, elbows,
 * area, line shape). They also reach Pm_ConnectionChanged, which runs when a pipe end attaches to
 * or leaves a device point. It rewires the upstream and next device references, the branch slot or
 * vertical pipe that holds the pipe, and the outdoor and indoor ends of a main pipe. After each
 * disconnect, the pipe type is recomputed from what is still linked. Register must run in every
 * construction path, including deserialization, before pipe data is assigned, because the pipe
 * data setter raises PipeDataChanged directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;

namespace VRFSelectionCanvas
{
	/// <summary>
	/// 连接管类：
	/// 	管道并没有整合到每个设备块中，而是作为附属物存在，所有Block类型相关设置进入此后的Block对象
	/// </summary>
	[Serializable]
	public partial class DeviceVmPipe : DesignerItemViewModelBase
	{
		/// <summary>
		/// 点
		/// </summary>
		private ObservableCollection<PointModel>
			points = new ObservableCollection<PointModel>();
		
		/// <summary>
		/// 管道数据
		/// </summary>
		private PipeData _PipeData;
		
		/// <summary>
		/// 渐变格式
		/// </summary>
		[NonSerialized]
		private object _GradientFormat; // held untyped and made on first read, so the pipe model loads without WPF (Mono)
		
		/// <summary>
		/// Device on the source side of this pipe. It is set to a branch when an end lands on one
		/// of its numbered branch points, or to a vertical pipe marked Outdoor. On connect it is
		/// also copied onto m_NextDev's own upstream link.
		/// </summary>
		private DeviceVm _UpstreamDev;

		/// <summary>
		/// Device on the far side of the pipe. It is cleared when the pipe's two ends are sorted
		/// into m_OutdoorDev and m_IndoorDev around a new main pipe.
		/// </summary>
		private DeviceVm _NextDev;
		
		/// <summary>
		/// The outdoor and indoor ends are filled together when a pipe's second end joins two
		/// devices. They are also filled when the pipe reaches an outdoor vertical pipe chained
		/// under a DeviceVmMainPipe.
		/// </summary>
		private DeviceVm _OutdoorDev;
		
		/// <summary>
		/// On disconnect in MainPipe mode, whichever of these two ends remains is moved back into
		/// m_NextDev.
		/// </summary>
		private DeviceVm _IndoorDev;
		
		/// <summary>
		/// 连接管类型
		/// </summary>
		private CanvasPipeType _CanvasPipeType;
		
		/// <summary>
		/// Passed to RefreshPipeLineShape whenever a point moves.
		/// </summary>
		private LineAdjustType _LineAdjustType;
		
		private bool _IsOverOrthogonalRegion;
		
		private PointModel _OrthogonalRegionPoint;
		
		/// <summary>
		/// 管道数据变化事件
		/// </summary>
		public event PipeDataChangedDelegate PipeDataChanged;
		
		/// <summary>
		/// 预览点
		/// </summary>
		private ObservableCollection<PointModel>
			previewPoints = new ObservableCollection<PointModel>();
		
		/// <summary>
		/// Starts a new pipe from one free point, selected, with a copy of that point as its first
		/// preview point. Adding the point raises Points_CollectionChanged, which makes this pipe
		/// the point's owner and hooks its events.
		/// </summary>
		public DeviceVmPipe(Point point, PipeData pipeData)
		{
			//设置管类型
			m_BlockType = BlockType.Pipe;
			
			// We don't initially set the coordinates. This will be taken care of when the container.
			// is generated and the Loaded event is fired.
			this.Left = 0.0;
			this.Top = 0.0;

			// Initialize the default selection state.
			this.IsSelected = true;

			// Must come before m_PipeData is assigned, because that setter invokes PipeDataChanged
			// and Register attaches its handler.
			Register();

			m_PipeData = pipeData;

			Points.Add(new PointModel(point, PointStatus.IsFree));
			// Adding the copy raises PreviewPoints_CollectionChanged, which sets its owner to this
			// pipe but hooks no point events, unlike Points.
			PreviewPoints.Add(Points[0].Copy());
		}

		/// <summary>
		/// Builds a pipe from an existing point list, unselected and with no preview points.
		/// Register sees an empty collection here. Each added item then goes through
		/// Points_CollectionChanged, which sets its owner, hooks its events and refreshes geometry
		/// once per point.
		/// </summary>
		public DeviceVmPipe(ObservableCollection<PointModel> pointList, PipeData pipeData)
		{
			//设置管类型
			m_BlockType = BlockType.Pipe;
			
			// We don't initially set the coordinates. This will be taken care of when the container.
			// is generated and the Loaded event is fired.
			this.Left = 0.0;
			this.Top = 0.0;

			// Initialize the default selection state.
			this.IsSelected = false;

			Register();

			m_PipeData = pipeData;

			foreach (var item in pointList)
			{
				Points.Add(item);
			}
		}
		
		/// <summary>
		/// 反序列化后注册事件
		/// </summary>
		/// <param name="Context"></param>
		[System.Runtime.Serialization.OnDeserialized]
		internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
		{
			// Rehooks the pipe data, collection and per-point handlers on the loaded points and
			// recomputes point positions. The m_PipeData setter is not called, so PipeDataChanged
			// is not raised on load.
			Register();
		}
		
		/// <summary>
		/// 序列化时调用
		/// </summary>
		/// <param name="Context"></param>
		[System.Runtime.Serialization.OnSerializing]
		internal void OnSerializingMethod(System.Runtime.Serialization.StreamingContext Context)
		{
		}
		
		/// <summary>
		/// 注册事件
		/// </summary>
		private void Register()
		{
			// Each construction path calls Register once: the two constructors directly, and the
			// OnDeserialized hook after loading.
			this.PipeDataChanged += DeviceVmPipe_PipeDataChanged;

			if (this.Points != null)
			{
				this.Points.CollectionChanged += Points_CollectionChanged;

				// Runs here once because no collection change fires for points already present.
				this.UpdatePointPosition();

				this.PreviewPoints.CollectionChanged += PreviewPoints_CollectionChanged;

				// Points already in the collection at this moment get their handlers here. Later
				// additions get them in Points_CollectionChanged.
				foreach (var item in this.Points)
				{
					item.ConnectionChanged += Pm_ConnectionChanged;

					item.PointPositionChanged += Pm_PointPositionChanged;
				}
			}
		}

		public DoubleCollection m_GradientFormat
		{
			// _GradientFormat is not serialized, so after loading it is null and the first read
			// creates an empty DoubleCollection.
			get { return (DoubleCollection)(_GradientFormat ?? (_GradientFormat = new DoubleCollection())); }
			set
			{
				UpdateProperty(ref _GradientFormat, value);
			}
		}
		
		/// <summary>
		/// Assigning pipe data raises PipeDataChanged with the new value, which refreshes the
		/// perimeter and elbows through DeviceVmPipe_PipeDataChanged. The event is invoked without
		/// a null check, so a handler must already be attached.
		/// </summary>
		public PipeData m_PipeData
		{
			get { return _PipeData; }
			set
			{
				UpdateProperty(ref _PipeData, value);

				//发布属性值变化消息
				PipeDataChanged(value);
			}
		}
		
		/// <summary>
		/// 上游设备
		/// </summary>
		public DeviceVm m_UpstreamDev
		{
			get { return _UpstreamDev; }

			set
			{
				UpdateProperty(ref _UpstreamDev, value);
			}
		}

		/// <summary>
		/// 下游设备
		/// </summary>
		public DeviceVm m_NextDev
		{
			get { return _NextDev; }

			set
			{
				// Linking a device points its m_UpstreamPipe back at this pipe. Assigning null
				// removes that back reference from the device being dropped. Both happen before
				// the field changes, while _NextDev still holds the old device.
				if(value != null)
					value.m_UpstreamPipe = this;

				else
				{
					if (_NextDev != null)
						_NextDev.m_UpstreamPipe = null;
				}

				UpdateProperty(ref _NextDev, value);
			}
		}
		
		/// <summary>
		/// 外机设备
		/// </summary>
		public DeviceVm m_OutdoorDev
		{
			get { return _OutdoorDev; }

			set
			{
				UpdateProperty(ref _OutdoorDev, value);
			}
		}

		/// <summary>
		/// 内机设备
		/// </summary>
		public DeviceVm m_IndoorDev
		{
			get { return _IndoorDev; }

			set
			{
				UpdateProperty(ref _IndoorDev, value);
			}
		}
		
		/// <summary>
		/// 连接管类型
		/// </summary>
		public CanvasPipeType m_CanvasPipeType
		{
			get
			{
				return _CanvasPipeType;
			}
			set
			{
				UpdateProperty(ref _CanvasPipeType, value);
			}
		}
		
		/// <summary>
		/// 线段调整方式
		/// </summary>
		public LineAdjustType m_LineAdjustType
		{
			get
			{
				return _LineAdjustType;
			}
			set
			{
				UpdateProperty(ref _LineAdjustType, value);
			}
		}
		
		public bool m_IsOverOrthogonalRegion
		{
			get
			{
				return _IsOverOrthogonalRegion;
			}

			set
			{
				UpdateProperty(ref _IsOverOrthogonalRegion, value);
			}
		}
		
		public PointModel m_OrthogonalRegionPoint
		{
			get
			{
				return _OrthogonalRegionPoint;
			}

			set
			{
				UpdateProperty(ref _OrthogonalRegionPoint, value);
			}
		}
		
		/// <summary>
		/// Gets the connector points for this item.
		/// </summary>
		public ObservableCollection<PointModel> Points
		{
			get
			{
				return points;
			}
			set
			{
				UpdateProperty(ref points, value);

				// Removing before adding keeps a single subscription if the same collection is
				// assigned again. Point-level handlers are not attached by this setter.
				if (value != null)
				{
					//添加集合变化事件
					this.Points.CollectionChanged -= Points_CollectionChanged;
					this.Points.CollectionChanged += Points_CollectionChanged;
				}
			}
		}
		
		/// <summary>
		/// Gets the connector points for this item.
		/// </summary>
		public ObservableCollection<PointModel> PreviewPoints
		{
			get
			{
				return previewPoints;
			}
			set
			{
				UpdateProperty(ref previewPoints, value);
			}
		}
		
		/// <summary>
		/// 管道数据变化
		/// </summary>
		/// <param name="sender"></param>
		private void DeviceVmPipe_PipeDataChanged(PipeData sender)
		{
			UpdatePerimeter();

			UpdateElbows();
		}
		
		/// <summary>
		/// 点坐标集合变化事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Points_CollectionChanged(object sender, 
                                      System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			//更新点位置
			UpdatePointPosition();

			//更新尺寸
			UpdatePerimeter();

			//更新弯头
			UpdateElbows();

			// Removed points are reset to DefaultPosition, lose their owner and are unhooked, so a
			// point taken out of this pipe stops triggering its refreshes and rewiring.
			if (e.OldItems != null)
			{
				foreach (var item in e.OldItems)
				{
					var pm = item as PointModel;

					if (pm != null)
					{
						pm.PointPosition = PointPosition.DefaultPosition;

						pm.m_DeviceVmPipe = null;

						pm.ConnectionChanged -= Pm_ConnectionChanged;

						pm.PointPositionChanged -= Pm_PointPositionChanged;
					}
				}
			}

			// Added points become owned by this pipe and report their moves and connection changes
			// to it.
			if (e.NewItems != null)
			{
				foreach (var item in e.NewItems)
				{
					var pm = item as PointModel;

					if (pm != null)
					{
						pm.m_DeviceVmPipe = this;

						pm.ConnectionChanged += Pm_ConnectionChanged;
                        
						pm.PointPositionChanged += Pm_PointPositionChanged;
					}
				}
			}
		}
		
		/// <summary>
		/// 点位置变化
		/// </summary>
		private void Pm_PointPositionChanged()
		{
			//更新尺寸
			UpdatePerimeter();

			//更新弯头
			UpdateElbows();

			//更新渐变内容区域
			UpdateArea();

			// The shape is refreshed last, after perimeter, elbows and area, using the current
			// adjust mode.
			RefreshPipeLineShape(this.m_LineAdjustType);
		}
		
		/// <summary>
		/// 预览点坐标集合变化事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PreviewPoints_CollectionChanged(object sender, 
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			//更新渐变内容区域
			UpdateArea();

			// Preview points only track their owner. Their moves and connections are not routed to
			// this pipe.
			if (e.OldItems != null)
			{
				foreach (var item in e.OldItems)
				{
					var pm = item as PointModel;

					if (pm != null)
					{
						pm.m_DeviceVmPipe = null;
					}
				}
			}

			if (e.NewItems != null)
			{
				foreach (var item in e.NewItems)
				{
					var pm = item as PointModel;

					if (pm != null)
					{
						pm.m_DeviceVmPipe = this;
					}
				}
			}
		}
		
		/// <summary>
		/// 管点与其它点联系变化时,更新连接管类型及系统中缓存链表关系
		/// </summary>
		/// <param name="newItem"></param>
		/// <param name="oldItem"></param>
		private void Pm_ConnectionChanged(PointModel oldItem, PointModel newItem)
		{
			// A null newItem means the point has left oldItem, so the pipe detaches from that
			// device. A non-null newItem means the point now sits on newItem, so the pipe attaches
			// to its device according to newItem.PointPosition.
			if (newItem == null)
			{
				if (oldItem != null)
				{
					switch (m_CanvasPipeType)
					{
						case CanvasPipeType.MainPipe:
							if (oldItem.m_DeviceVm == this.m_OutdoorDev)
							{
								m_OutdoorDev.m_UpstreamDev = null;

								m_OutdoorDev = null;

								if (m_IndoorDev != null)
								{
									m_NextDev = m_IndoorDev;

									m_IndoorDev.m_UpstreamDev = null;

									m_IndoorDev = null;
								}
							}

							if (oldItem.m_DeviceVm == this.m_IndoorDev)
							{
								m_IndoorDev.m_UpstreamDev = null;

								m_IndoorDev = null;

								if (m_OutdoorDev != null)
								{
									m_NextDev = m_OutdoorDev;

									m_OutdoorDev.m_UpstreamDev = null;

									m_OutdoorDev = null;
								}
							}
							break;
							
						default:
							// Detaching from the upstream device frees the slot that held this
							// pipe. For a vertical pipe that is its horizontal pipe; for a branch
							// it is the output matching the point's position (Branch1–2 on a Y,
							// 1–4 on a T4, 1–8 on a T8).
							if (oldItem.m_DeviceVm == this.m_UpstreamDev)
							{
								switch (m_UpstreamDev.m_BlockType)
								{
									case BlockType.VerticalPipe:
										var vert = this.m_UpstreamDev as DeviceVmVerticalPipe;
										
										if (vert != null)
										{
											vert.m_HorizontalPipe =	null;
										}
										break;
									case BlockType.BranchY:
										var y = this.m_UpstreamDev as DeviceVmBranchY;

										if (y != null)
										{
											switch (oldItem.PointPosition)
											{
												case PointPosition.Branch1:
													y.m_PipeBranch1 = null;
													break;
												case PointPosition.Branch2:
													y.m_PipeBranch2 = null;
													break;
											}
										}
										break;
									case BlockType.BranchT4:
										var t4 = this.m_UpstreamDev as DeviceVmBranchT4;

										if (t4 != null)
										{
											switch (oldItem.PointPosition)
											{
												case PointPosition.Branch1:
													t4.m_PipeBranch1 = null;
													break;
												case PointPosition.Branch2:
													t4.m_PipeBranch2 = null;
													break;
												case PointPosition.Branch3:
													t4.m_PipeBranch3 = null;
													break;
												case PointPosition.Branch4:
													t4.m_PipeBranch4 = null;
													break;
											}
										}
										break;
									case BlockType.BranchT8:
										var t8 = this.m_UpstreamDev as DeviceVmBranchT8;

										if (t8 != null)
										{
											switch (oldItem.PointPosition)
											{
												case PointPosition.Branch1:
													t8.m_PipeBranch1 = null;
													break;
												case PointPosition.Branch2:
													t8.m_PipeBranch2 = null;
													break;
												case PointPosition.Branch3:
													t8.m_PipeBranch3 = null;
													break;
												case PointPosition.Branch4:
													t8.m_PipeBranch4 = null;
													break;
												case PointPosition.Branch5:
													t8.m_PipeBranch5 = null;
													break;
												case PointPosition.Branch6:
													t8.m_PipeBranch6 = null;
													break;
												case PointPosition.Branch7:
													t8.m_PipeBranch7 = null;
													break;
												case PointPosition.Branch8:
													t8.m_PipeBranch8 = null;
													break;
											}
										}
										break;
								}

								m_UpstreamDev = null;

								// On connect, m_NextDev's upstream was copied from this pipe's
								// upstream, so it is cleared as well.
								if (m_NextDev != null)
									m_NextDev.m_UpstreamDev = null;
							}

							// Detaching from the next device clears the branch's total pipe or the
							// vertical pipe's horizontal pipe, then the device's upstream link.
							// Assigning null through m_NextDev also removes the device's back
							// reference to this pipe.
							if (oldItem.m_DeviceVm == this.m_NextDev)
							{
								var bran = this.m_NextDev as DeviceVmBranch;

								if (bran != null)
								{
									bran.m_PipeTotal =	null;
								}
								
								var vert = this.m_NextDev as DeviceVmVerticalPipe;

								if (vert != null)
								{
									vert.m_HorizontalPipe =	null;
								}

								m_NextDev.m_UpstreamDev = null;

								m_NextDev = null;
							}
							break;
					}

					// The type is recomputed only after the links above are cleared, since it is
					// derived from what remains.
					UpdateDisConnectCanvasPipeType();
				}
			}
			else
			{
				// A numbered branch position makes the branch the pipe's upstream device and fills
				// the matching output slot. The casts try Y, then T4, then T8; Branch3–4 skip Y,
				// and Branch5–8 accept only T8.
				switch (newItem.PointPosition)
				{
					case PointPosition.Branch1:
						var y1 = newItem.m_DeviceVm as DeviceVmBranchY;
						if (y1 != null)
						{
							y1.m_PipeBranch1 = this;
							
							this.m_UpstreamDev = y1;
						}
						else
						{
							var t41 = newItem.m_DeviceVm as DeviceVmBranchT4;
							if (t41 != null)
							{
								t41.m_PipeBranch1 = this;
								
								this.m_UpstreamDev = t41;
							}
							else
							{
								var t81 = newItem.m_DeviceVm as DeviceVmBranchT8;
								if (t81 != null)
								{
									t81.m_PipeBranch1 = this;
									
									this.m_UpstreamDev = t81;
								}
							}
						}
						break;
					case PointPosition.Branch2:
						var y2 = newItem.m_DeviceVm as DeviceVmBranchY;
						if (y2 != null)
						{
							y2.m_PipeBranch2 = this;
							
							this.m_UpstreamDev = y2;
						}
						else
						{
							var t42 = newItem.m_DeviceVm as DeviceVmBranchT4;
							if (t42 != null)
							{
								t42.m_PipeBranch2 = this;
								
								this.m_UpstreamDev = t42;
							}
							else
							{
								var t82 = newItem.m_DeviceVm as DeviceVmBranchT8;
								if (t82 != null)
								{
									t82.m_PipeBranch2 = this;
									
									this.m_UpstreamDev = t82;
								}
							}
						}
						break;
					case PointPosition.Branch3:
						var t43 = newItem.m_DeviceVm as DeviceVmBranchT4;
						if (t43 != null)
						{
							t43.m_PipeBranch3 = this;
							
							this.m_UpstreamDev = t43;
						}
						else
						{
							var t83 = newItem.m_DeviceVm as DeviceVmBranchT8;
							if (t83 != null)
							{
								t83.m_PipeBranch3 = this;
								
								this.m_UpstreamDev = t83;
							}
						}
						break;
					case PointPosition.Branch4:
						var t44 = newItem.m_DeviceVm as DeviceVmBranchT4;
						if (t44 != null)
						{
							t44.m_PipeBranch4 = this;
							
							this.m_UpstreamDev = t44;
						}
						else
						{
							var t84 = newItem.m_DeviceVm as DeviceVmBranchT8;
							if (t84 != null)
							{
								t84.m_PipeBranch4 = this;
								
								this.m_UpstreamDev = t84;
							}
						}
						break;
					case PointPosition.Branch5:
						var t85 = newItem.m_DeviceVm as DeviceVmBranchT8;
						if (t85 != null)
						{
							t85.m_PipeBranch5 = this;
							
							this.m_UpstreamDev = t85;
						}
						break;
					case PointPosition.Branch6:
						var t86 = newItem.m_DeviceVm as DeviceVmBranchT8;
						if (t86 != null)
						{
							t86.m_PipeBranch6 = this;
							
							this.m_UpstreamDev = t86;
						}
						break;
					case PointPosition.Branch7:
						var t87 = newItem.m_DeviceVm as DeviceVmBranchT8;
						if (t87 != null)
						{
							t87.m_PipeBranch7 = this;
							
							this.m_UpstreamDev = t87;
						}
						break;
					case PointPosition.Branch8:
						var t88 = newItem.m_DeviceVm as DeviceVmBranchT8;
						if (t88 != null)
						{
							t88.m_PipeBranch8 = this;
							
							this.m_UpstreamDev = t88;
						}
						break;
					// For Total or any other position, the pipe first becomes the branch's total
					// pipe or the vertical pipe's horizontal pipe. Its role then depends on
					// whether an end is already linked.
					case PointPosition.Total:
					default:
						var bran = newItem.m_DeviceVm as DeviceVmBranch;
						if (bran != null)
						{
							bran.m_PipeTotal = this;
						}

						var vert = newItem.m_DeviceVm as DeviceVmVerticalPipe;
						if (vert != null)
						{
							vert.m_HorizontalPipe = this;
						}

						// First end: a vertical pipe goes to m_NextDev if Indoor, to m_UpstreamDev
						// if Outdoor, and to neither if Default. Any other device becomes
						// m_NextDev.
						if (this.m_NextDev == null)
						{
							var vertical = newItem.m_DeviceVm as DeviceVmVerticalPipe;
							if (vertical != null)
							{
								vertical.m_HorizontalPipe = this;

								switch (vertical.m_IndoorOutdoorType)
								{
									case IndoorOutdoorType.Indoor:
										this.m_NextDev = vertical;
										break;
									case IndoorOutdoorType.Outdoor:
										this.m_UpstreamDev = vertical;
										break;
								}
							}
							else
							{
								this.m_NextDev = newItem.m_DeviceVm;
							}
						}
						else
						{
							// Second end: the new device and the existing m_NextDev are sorted
							// into outdoor and indoor ends, and a DeviceVmMainPipe is built from
							// this pipe. Its upstream is the outdoor end, both ends point up to
							// it, and m_NextDev is cleared. Example: if m_NextDev is X of type
							// Indoor and the new device Z is Default, Z becomes outdoor, X becomes
							// indoor, and both get the new main pipe as upstream.
							switch (newItem.m_DeviceVm.m_IndoorOutdoorType)
							{
								case IndoorOutdoorType.Default:
									// When the existing next device is also Default, no pairing is
									// made and m_NextDev stays as it was.
									switch (this.m_NextDev.m_IndoorOutdoorType)
									{
										case IndoorOutdoorType.Indoor:
											this.m_OutdoorDev = newItem.m_DeviceVm;

											this.m_IndoorDev = this.m_NextDev;

											var main1 = new DeviceVmMainPipe(this);
											main1.m_UpstreamDev = this.m_OutdoorDev;
											this.m_OutdoorDev.m_UpstreamDev = main1;
											this.m_IndoorDev.m_UpstreamDev = main1;

											this.m_NextDev = null;
											break;
										case IndoorOutdoorType.Outdoor:
											this.m_OutdoorDev = this.m_NextDev;

											this.m_IndoorDev = newItem.m_DeviceVm;

											var main2 = new DeviceVmMainPipe(this);
											main2.m_UpstreamDev = this.m_OutdoorDev;
											this.m_OutdoorDev.m_UpstreamDev = main2;
											this.m_IndoorDev.m_UpstreamDev = main2;

											this.m_NextDev = null;
											break;
									}
									break;
								case IndoorOutdoorType.Indoor:
									// An Indoor device pairs only while the pipe type is
									// MainPipe_Set or Default. The existing next device is then
									// taken as the outdoor end.
									switch (m_CanvasPipeType)
									{
										//只有在主管未被定义或默认情况下连接定义为：内机-主管
										case CanvasPipeType.MainPipe_Set:
										case CanvasPipeType.Default:
											this.m_OutdoorDev = this.m_NextDev;

											this.m_IndoorDev = newItem.m_DeviceVm;

											var main = new DeviceVmMainPipe(this);
											main.m_UpstreamDev = this.m_OutdoorDev;
											this.m_OutdoorDev.m_UpstreamDev = main;
											this.m_IndoorDev.m_UpstreamDev = main;

											this.m_NextDev = null;
											break;
									}
									break;
								case IndoorOutdoorType.Outdoor:
									// An Outdoor vertical pipe is taken as upstream. If it sits
									// under another vertical pipe whose upstream is a
									// DeviceVmMainPipe, this pipe instead joins the current next
									// device (indoor end) to that main pipe's upstream (outdoor
									// end). It then drops its upstream and next links without
									// building a new main pipe.
									var dev1 = newItem.m_DeviceVm as DeviceVmVerticalPipe;
									if (dev1 != null)
									{
										this.m_UpstreamDev = dev1;

										var dev2 = this.m_UpstreamDev.m_UpstreamDev as DeviceVmVerticalPipe;

										if (dev2 != null)
										{
											var dev3 = dev2.m_UpstreamDev as DeviceVmMainPipe;

											if (dev3 != null)
											{
												this.m_IndoorDev = this.m_NextDev;

												this.m_OutdoorDev = dev3.m_UpstreamDev;

												this.m_UpstreamDev = null;
												this.m_NextDev = null;
											}
										}
									}
									else
									{
										switch (m_CanvasPipeType)
										{
											//只有在主管未被定义或默认情况下连接定义为：内机-主管
											case CanvasPipeType.MainPipe_Set:
											case CanvasPipeType.Default:
												this.m_OutdoorDev = newItem.m_DeviceVm;

												this.m_IndoorDev = this.m_NextDev;

												var main = new DeviceVmMainPipe(this);
												main.m_UpstreamDev = this.m_OutdoorDev;
												this.m_OutdoorDev.m_UpstreamDev = main;
												this.m_IndoorDev.m_UpstreamDev = main;

												this.m_NextDev = null;
												break;
										}
									}
									break;
							}
						}
						break;
				}

				// The next device inherits this pipe's upstream, so the chain passes over the pipe
				// itself. Once a main pipe has been formed, m_NextDev is null and this step is
				// skipped.
				if (m_NextDev != null)
				{
					m_NextDev.m_UpstreamDev = m_UpstreamDev;
				}

				// The type is set from the device and position just connected.
				UpdateConnectCanvasPipeType(newItem.m_DeviceVm, newItem.PointPosition);
			}
		}
		
		/// <summary>
		/// 点与点之间断开
		/// </summary>
		private CanvasPipeType UpdateDisConnectCanvasPipeType()
		{
			// Derives the pipe type from the links left after a disconnect, checking the next
			// device first, then the upstream device, and falling back to Default when neither is
			// set. The field is assigned directly rather than through the property, and the result
			// is also returned.
			if (m_NextDev != null)
			{
				switch (m_NextDev.m_BlockType)
				{
					case BlockType.Indoor:
						
						m_CanvasPipeType = CanvasPipeType.Indoor_Indoor;
						break;
						
					case BlockType.Outdoor:
						m_CanvasPipeType = CanvasPipeType.Outdoor_Outdoor;
						break;
						
					// For a Y branch, the new type depends on the current one. A main pipe becomes
					// an indoor or outdoor branch-total type according to the branch's own type,
					// and each Branch_Branch type becomes the matching Branch_Total type. Any
					// other current type is kept.
					case BlockType.BranchY:
						switch (m_CanvasPipeType)
						{
							case CanvasPipeType.MainPipe:
								switch (m_NextDev.m_IndoorOutdoorType)
								{
									case IndoorOutdoorType.Indoor:
										m_CanvasPipeType = CanvasPipeType.Indoor_Branch_Total;
										break;
									case IndoorOutdoorType.Outdoor:
										m_CanvasPipeType = CanvasPipeType.Outdoor_Branch_Total;
										break;
								}
								break;
							case CanvasPipeType.Default_Branch_Branch:
								m_CanvasPipeType = CanvasPipeType.Default_Branch_Total;
								break;
							case CanvasPipeType.Outdoor_Branch_Branch:
								m_CanvasPipeType = CanvasPipeType.Outdoor_Branch_Total;
								break;
							case CanvasPipeType.Indoor_Branch_Branch:
								m_CanvasPipeType = CanvasPipeType.Indoor_Branch_Total;
								break;
						}
						break;
					case BlockType.BranchT4:
					case BlockType.BranchT8:
						m_CanvasPipeType = CanvasPipeType.Indoor_Branch_Total;
						break;
					case BlockType.ModeCvert1:
					case BlockType.ModeCvert2:
					case BlockType.ModeCvert4:
					case BlockType.ModeCvert8:
						m_CanvasPipeType = CanvasPipeType.Indoor_ModeCvert_Total;
						break;
						
					default:
						m_CanvasPipeType = CanvasPipeType.Default;
						break;
				}
			}
			else if (m_UpstreamDev != null)
			{
				// With only an upstream device, a vertical pipe gives Indoor_Branch_Branch and a
				// Default device gives Default_Branch_Branch. An Indoor or Outdoor upstream device
				// keeps the current type.
				if (m_UpstreamDev is DeviceVmVerticalPipe)
				{
					m_CanvasPipeType = CanvasPipeType.Indoor_Branch_Branch;
				}
				else
				{
					switch (m_UpstreamDev.m_IndoorOutdoorType)
					{
						case IndoorOutdoorType.Default:
							m_CanvasPipeType = CanvasPipeType.Default_Branch_Branch;
							break;
						case IndoorOutdoorType.Indoor:
						case IndoorOutdoorType.Outdoor:
							break;
					}
				}
			}
			else
			{
				m_CanvasPipeType = CanvasPipeType.Default;
			}
			
			return m_CanvasPipeType;
		}
	}
}
