using System.Windows;
using UserControl = System.Windows.Controls.UserControl;
using System.Windows.Controls;


namespace VRFSelectionCanvas.ReUndoSupport
{
	/// <summary>
	/// Redo/Undo機能の為のクラス
	/// </summary>
	public class ReUndoCommandLayerManager
	{
	}
}
