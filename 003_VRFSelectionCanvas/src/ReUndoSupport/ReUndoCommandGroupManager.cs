/*
 * Moves device view models between selection canvases, matching items by reference. A move to
 * another canvas first takes the matching items off the source canvas through its remove command,
 * which also prunes the caller's collection. It then stamps the remaining DeviceVm items with the
 * target system and floor and hands them to the target canvas's add command. The one-sided moves
 * run only the removal or only the addition.
 */
using System;
using System.Windows;
using UserControl = System.Windows.Controls.UserControl;
using System.Windows.Controls;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Design;

namespace VRFSelectionCanvas.ReUndoSupport
{
	/// <summary>
	/// MoveCommand等の実態となるクラス
	/// VMから呼び出される
	/// </summary>
	[Serializable]
	public class ReUndoCommandGroupManager
	{

		public void MoveDeviceToOtherCanvas(VmSelectionCanvas vmSourse, VmSelectionCanvas vmTarget, ObservableCollection<SelectableDesignerItemViewModelBase> devices, Guid targetSystemGuid, Guid targetFloorGuid)
		{
			if ((devices.Count == 0))
			{
				return;
			}
			// The removal drops from devices every item it took off the source except outdoor and
			// indoor units. For example, devices [outdoor O, pipe P], both on the source, becomes
			// [O], and only O is added to vmTarget.
			this.RemoveDeviceFromVmSourse(vmSourse, devices, false, targetSystemGuid, targetFloorGuid);
			this.AddDeviceToVmTarget(vmTarget, devices, targetSystemGuid, targetFloorGuid);

		}

		private void AddDeviceToVmTarget(VmSelectionCanvas vmTarget, ObservableCollection<SelectableDesignerItemViewModelBase> items, Guid targetSystemGuid, Guid targetFloorGuid)
		{
			if ((items.Count == 0))
			{
				return;
			}
			ObservableCollection<SelectableDesignerItemViewModelBase> newitems = new ObservableCollection<SelectableDesignerItemViewModelBase>();
			foreach (SelectableDesignerItemViewModelBase item in items)
			{
				DeviceVm device = item as DeviceVm;
				if ((device == null))
				{
					continue;
				}
				// The reference check skips items already on the target, so a repeated move
				// neither re-stamps nor duplicates them.
				if (vmTarget.Items.FirstOrDefault(new Func<SelectableDesignerItemViewModelBase, bool>((it) => (object)it == (object)item)) == null)
				{
					IintDeviceStatus(device, targetSystemGuid, targetFloorGuid);
					newitems.Add(item);
				}
			}
			this.AddDeviceToTarget(vmTarget, newitems);

		}

		private void RemoveDeviceFromVmSourse(VmSelectionCanvas vmSourse, ObservableCollection<SelectableDesignerItemViewModelBase> devices, bool IsKeepInSystem, Guid SystemGuid, Guid FloorGuid)
		{
			if ((devices.Count == 0))
			{
				return;
			}

			ObservableCollection<SelectableDesignerItemViewModelBase> objects = new ObservableCollection<SelectableDesignerItemViewModelBase>();

			// Only DeviceVm and DeviceVmPipe items that also appear in devices are collected. The
			// list is complete before the remove command runs, so the loop over vmSourse.Items
			// finishes first.
			foreach (SelectableDesignerItemViewModelBase item in vmSourse.Items)
			{
				DeviceVm device = item as DeviceVm;
				if ((device != null))
				{
					if (devices.FirstOrDefault(new Func<SelectableDesignerItemViewModelBase, bool>((it) => (object)it == (object)item)) != null)
					{
						objects.Add(device);
					}
					continue;
				}
				DeviceVmPipe pip = item as DeviceVmPipe;
				if ((pip != null))
				{
					if (devices.FirstOrDefault(new Func<SelectableDesignerItemViewModelBase, bool>((it) => (object)it == (object)item)) != null)
					{
						objects.Add(pip);
					}
					continue;
				}
			}

			// device0 is null if devices[0] is not a DeviceVm.
			DeviceVm device0 = devices[0] as DeviceVm;
			vmSourse.RemoveItemsCommand.Execute(objects);


			// Outdoor and indoor units stay in the caller's collection so that a following
			// addition can place them on the target.
			foreach (SelectableDesignerItemViewModelBase item in objects)
			{
				if (item is DeviceVmOutdoor || item is DeviceVmIndoor) { }
				else
				{
					devices.Remove(item);
				}
			}
		}

		private void IintDeviceStatus(DeviceVm device, Guid targetSystemGuid, Guid targetFloorGuid)
		{
			device.m_DeviceData.m_FloorGuid = targetFloorGuid;
			device.m_DeviceData.m_SysGuid = targetSystemGuid;
			device.m_DeviceData.m_DeviceAction = VRFSelectionCanvas.Enum.DeviceAction.DeviceMove;
		}

		public void MoveDeviceOutOfCanvas(VmSelectionCanvas vmSourse, ObservableCollection<SelectableDesignerItemViewModelBase> devices, Guid targetSystemGuid, Guid targetFloorGuid)
		{
			this.RemoveDeviceFromVmSourse(vmSourse, devices, true, targetSystemGuid, targetFloorGuid);
		}

		public void MoveDeviceInToCanvas(VmSelectionCanvas vmTarget, ObservableCollection<SelectableDesignerItemViewModelBase> devices, Guid targetSystemGuid, Guid targetFloorGuid)
		{
			this.AddDeviceToVmTarget(vmTarget, devices, targetSystemGuid, targetFloorGuid);
		}

		public void AddDeviceToTarget(VmSelectionCanvas vmTarget, ObservableCollection<SelectableDesignerItemViewModelBase> devices)
		{
			if ((devices.Count == 0))
			{
				return;
			}
			// The first item must be a DeviceVm or null, otherwise this cast throws
			// InvalidCastException; items coming from AddDeviceToVmTarget are all DeviceVm.
			DeviceVm device0 = (DeviceVm)devices[0];

			vmTarget.AddItemsCommand.Execute(devices);

		}
	}

}
