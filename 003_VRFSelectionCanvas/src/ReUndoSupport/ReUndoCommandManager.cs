/*
 * Keeps an undo stack capped at 50 commands and a redo stack. A new command is either merged into
 * the move on top of the undo stack or executed and pushed, and redo is cleared either way. Undo
 * and Redo move commands between the stacks under a lock shared by all instances.
 */
using System;
using System.Windows;
using UserControl = System.Windows.Controls.UserControl;
using System.Windows.Controls;
using System.Collections.Generic;


namespace VRFSelectionCanvas.ReUndoSupport
{
	/// <summary>
	/// VMから呼び出される
	/// </summary>
	[Serializable()]
	public class ReUndoCommandManager
	{
		#region フィールド
		Stack<IReUndoCommand> _undoStack;
		Stack<IReUndoCommand> _redoStack;
		private static object _lockObject = new object();
		#endregion

		#region プロパティ
		#endregion

		#region 初期化

		/// <summary>
		/// 初期化関数
		/// </summary>
		public ReUndoCommandManager()
		{
			_undoStack = new Stack<IReUndoCommand>();
			_redoStack = new Stack<IReUndoCommand>();
		}
		#endregion

		#region プライベート関数
		private void UndoStackPush(IReUndoCommand command)
		{
			//限界数を超えた場合は規定より古いコマンドを削除します
			if (50 <= _undoStack.Count)
			{
				//トムテンポール
				Stack<IReUndoCommand> tempStack = new Stack<IReUndoCommand>();
				// With 50 entries, the newest 49 go into tempStack and the oldest is discarded.
				// Copying back restores their order, and the push below brings the count to 50.
				while (_undoStack.Count > 0)
				{
					if (tempStack.Count < 49)
					{
						tempStack.Push(_undoStack.Pop());
					}
					else
					{
						_undoStack.Pop();
					}
				}
				//再転写
				while (tempStack.Count > 0)
				{
					_undoStack.Push(tempStack.Pop());
				}
			}

			//コマンドを登録
			_undoStack.Push(command);
		}

		#endregion
		public void ExecuteCommand(IReUndoCommand command)
		{
			// A merged move has already been applied to the existing command, so it is not pushed
			// again. Either way a new command clears the redo stack.
			if (!this.CommandMerge(command))
			{
				command.Execute();
				this.UndoStackPush(command);
			}
			_redoStack.Clear();
		}

		public void Undo(object parameter)
		{
			lock (_lockObject)
			{
				bool judge = true;
				// A command whose Undo returns true is dropped and the next is tried; the first
				// returning false goes to redo and ends the loop.
				while (_undoStack.Count > 0 & judge)
				{
					var c = _undoStack.Pop();
					//Undoが走らないことも考慮して
					judge = c.Undo(parameter);
					if (!judge) _redoStack.Push(c);
				}
			}
		}

		public void Redo(object parameter)
		{
			lock (_lockObject)
			{
				bool judge = true;
				while (_redoStack.Count > 0 & judge)
				{
					var c = _redoStack.Pop();
					judge = c.Redo(parameter);
					if (!judge) _undoStack.Push(c);
				}
			}
		}



		private bool CommandMerge(IReUndoCommand TargetCommand)
		{
			//移動コマンドは同じ対象物に対しては結合できる
			if (TargetCommand is MoveItemsCommand)
			{
				if (_undoStack.Count != 0)
				{
					MoveItemsCommand src = _undoStack.Peek() as MoveItemsCommand;
					if (src != null)
					{
						if (src.CommandMerge(TargetCommand))
						{
							// src stays on top and runs Execute again; the incoming command is
							// neither executed nor stored.
							_undoStack.Pop();
							_undoStack.Push(src);
							//アンドゥバッファの更新を通知する
							src.Execute();
							return true;
						}
					}
				}
			}
			return false;
		}
	}
}
