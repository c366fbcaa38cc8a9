namespace VRFSelectionCanvas.ReUndoSupport
{
	/// <summary>
	/// ReUndoCommandManager が扱うコマンド
	/// Undo/Redo は実行したとき false を返す。true は「何もしなかった」の意味で、
	/// マネージャはそのコマンドを捨てて次のコマンドへ進む。
	/// </summary>
	public interface IReUndoCommand
	{
		void Execute();

		bool Undo(object parameter);

		bool Redo(object parameter);
	}
}
