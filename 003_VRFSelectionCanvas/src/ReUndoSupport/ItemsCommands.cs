using System;
using System.Collections.Generic;
using System.Linq;

namespace VRFSelectionCanvas.ReUndoSupport
{
	/// <summary>
	/// 画布に要素を追加するコマンド
	/// </summary>
	public class AddItemsCommand : IReUndoCommand
	{
		private readonly VmSelectionCanvas _canvas;
		private readonly List<SelectableDesignerItemViewModelBase> _items;

		public AddItemsCommand(VmSelectionCanvas canvas, IEnumerable<SelectableDesignerItemViewModelBase> items)
		{
			_canvas = canvas;
			// The caller's collection may change afterwards, so the items are copied.
			_items = items.ToList();
		}

		public void Execute()
		{
			foreach (SelectableDesignerItemViewModelBase item in _items)
			{
				if (!_canvas.Items.Contains(item))
					_canvas.Items.Add(item);
			}
		}

		public bool Undo(object parameter)
		{
			// Nothing left on the canvas to take back: the command is dropped.
			if (!_items.Any(item => _canvas.Items.Contains(item)))
				return true;
			foreach (SelectableDesignerItemViewModelBase item in _items)
				_canvas.Items.Remove(item);
			return false;
		}

		public bool Redo(object parameter)
		{
			Execute();
			return false;
		}
	}

	/// <summary>
	/// 画布から要素を削除するコマンド
	/// </summary>
	public class RemoveItemsCommand : IReUndoCommand
	{
		private readonly VmSelectionCanvas _canvas;
		private readonly List<SelectableDesignerItemViewModelBase> _items;

		public RemoveItemsCommand(VmSelectionCanvas canvas, IEnumerable<SelectableDesignerItemViewModelBase> items)
		{
			_canvas = canvas;
			_items = items.ToList();
		}

		public void Execute()
		{
			foreach (SelectableDesignerItemViewModelBase item in _items)
				_canvas.Items.Remove(item);
		}

		public bool Undo(object parameter)
		{
			// The items are back already (for example added again by hand): nothing to undo.
			if (_items.All(item => _canvas.Items.Contains(item)))
				return true;
			foreach (SelectableDesignerItemViewModelBase item in _items)
			{
				if (!_canvas.Items.Contains(item))
					_canvas.Items.Add(item);
			}
			return false;
		}

		public bool Redo(object parameter)
		{
			Execute();
			return false;
		}
	}

	/// <summary>
	/// 要素を移動するコマンド。同じ対象物の連続した移動は一つに結合される。
	/// </summary>
	public class MoveItemsCommand : IReUndoCommand
	{
		private readonly List<SelectableDesignerItemViewModelBase> _items;
		// Whole offset of this command, undone and redone as one step.
		private double _dx;
		private double _dy;
		// Offset that the next Execute applies: the first move, then each merged move.
		private double _pendingDx;
		private double _pendingDy;

		public MoveItemsCommand(IEnumerable<SelectableDesignerItemViewModelBase> items, double dx, double dy)
		{
			_items = items.ToList();
			_dx = _pendingDx = dx;
			_dy = _pendingDy = dy;
		}

		public void Execute()
		{
			Move(_pendingDx, _pendingDy);
			_pendingDx = 0;
			_pendingDy = 0;
		}

		public bool Undo(object parameter)
		{
			Move(-_dx, -_dy);
			return false;
		}

		public bool Redo(object parameter)
		{
			Move(_dx, _dy);
			return false;
		}

		/// <summary>
		/// 同じ対象物の移動なら移動量を加え、次の Execute でその分だけ動かす
		/// </summary>
		public bool CommandMerge(IReUndoCommand command)
		{
			MoveItemsCommand other = command as MoveItemsCommand;
			if (other == null || other._items.Count != _items.Count || other._items.Except(_items).Any())
				return false;
			_dx += other._dx;
			_dy += other._dy;
			_pendingDx = other._dx;
			_pendingDy = other._dy;
			return true;
		}

		private void Move(double dx, double dy)
		{
			if (dx == 0 && dy == 0)
				return;
			foreach (SelectableDesignerItemViewModelBase item in _items)
			{
				if (item is DeviceVm device)
				{
					// The device takes its connection points and the pipe ends on them along.
					device.MoveDeviceOffsetPoint(dx, dy);
				}
				else if (item is DeviceVmPipe pipe)
				{
					pipe.MoveDeviceToMovePipe(dx, dy);
				}
				else if (item is DesignerItemViewModelBase designerItem)
				{
					designerItem.Left += dx;
					designerItem.Top += dy;
				}
			}
		}
	}
}
