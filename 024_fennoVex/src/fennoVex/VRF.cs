/*
 * Hosts a photovoltaic design workflow in one window by swapping a child form into panel1 for each
 * step: indoor units, outdoor units, panel board, pipe layout, wiring, control and report. The
 * integer field button records the current step, and the previous/next buttons in panel3 use it to
 * call the matching step handler. PRE_CLICKED_BUTTON and IS_OUTDOOR_TREE_CHANGED tell the pipe and
 * wiring steps whether the outdoor tree may have changed since their forms were built. The board,
 * pipe and wiring forms are static and built lazily, so they persist across instances until a tree
 * comparison forces a rebuild. The pipe step needs a board with nonzero series and parallel
 * counts, and the wiring step needs a pipe form with no unchecked systems.
 */
using fennoVex.ADO;
using fennoVex.util;
using Ionic.Zip;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WindowsApplication1.util;

namespace fennoVex
{
	/// <summary>
	/// Each step handler gives its own button the colour #92B6E3 and every other step button
	/// #F0F0F0, so that pair of values marks which step panel1 shows.
	/// </summary>
	public class VRF : Form
	{
		/// <summary>
		/// Built on the first pipe step and replaced only when showPipeLine finds a different
		/// outdoor layout; it is static, so getPipeline returns it to other classes.
		/// </summary>
		private static PhotovoltaicPipeForm _VRFpipeline = null;
		/// <summary>
		/// Rebuilt by button4_Click only when it is null or IS_OUTDOOR_TREE_CHANGED is set.
		/// </summary>
		private static PhotovoltaicWiringForm _VRFwiring = null;
		/// <summary>
		/// Points at panel2's control collection, assigned in the constructor, so getxml can
		/// relabel the step buttons.
		/// </summary>
		public static Control.ControlCollection mainhomecontrul;
		private VRFIndoorUnit _VRFindoor;
		private VRFOutDoorUnit _VRFoutdoor;
		private VRFController _VRFcontrol;
		private VRFOutput _VRFOutput;
		/// <summary>
		/// Created once by button3_Click from the first system's outdoor model; later visits reuse
		/// it even if the outdoor tree has changed since.
		/// </summary>
		private static VRFBoard _vBoard = null;
		public static VRFIndoorUnit vrfindoor;
		/// <summary>
		/// One node grid per top-level outdoor tree node, indexed by system position;
		/// getBlockNodeTable clears and refills it and returns this same list.
		/// </summary>
		private List<BlockNode[,]> blockNodeTable = new List<BlockNode[,]>();
		/// <summary>
		/// A single cached grid that isWiringNodeTableChanged compares against, whatever system
		/// index it is given.
		/// </summary>
		private BlockNode[,] wiringBlockNodeTable = null;
		/// <summary>
		/// Static, so its contents outlive this form; button7_Click replaces it with an empty list
		/// before going back to the start form.
		/// </summary>
		public static List<DataSet> dsarray = new List<DataSet>();
		/// <summary>
		/// Obtained once, when the class is first initialised, and shared by every instance.
		/// </summary>
		public static OleDbConnection con = database.getOleDbConnection();
		private object path;
		private string wordStr;
		private static Process p;
		/// <summary>
		/// Set to 1 only by btnOut_Click and reset to 0 by the other step handlers, so showPipeLine
		/// re-checks the layout only when the outdoor step was visited just before.
		/// </summary>
		private int PRE_CLICKED_BUTTON = 0;
		/// <summary>
		/// Set when showPipeLine rebuilds the pipe form and cleared once button4_Click has rebuilt
		/// the wiring form from it.
		/// </summary>
		private bool IS_OUTDOOR_TREE_CHANGED = false;
		/// <summary>
		/// Maps a system key to its connection ratio, filled from the outdoor tree in
		/// button3_Click.
		/// </summary>
		private Dictionary<string, double> dtjudge = new Dictionary<string, double>();
		/// <summary>
		/// Static and overwritten on each check in button3_Click; when there are no outdoor system
		/// nodes it keeps its previous value.
		/// </summary>
		public static bool judge = false;
		/// <summary>
		/// Current step: 0 indoor, 1 outdoor, 2 board, 3 pipe, 4 wiring, 5 control or report.
		/// button1_Click and button2_Click switch on it.
		/// </summary>
		private int button = 0;
		private IContainer components = null;
		private Button btnRoomIn;
		private Button btnOut;
		private Button btndes;
		private Button button4;
		private Button button5;
		private Button button6;
		private Button button7;
		private Panel panel1;
		private MenuStrip menuStrip5;
		private ToolStripMenuItem 打开ToolStripMenuItem;
		private ToolStripMenuItem 保存ToolStripMenuItem;
		private ToolStripMenuItem 文件ToolStripMenuItem;
		private ToolStripMenuItem 帮助ToolStripMenuItem;
		private Panel panel2;
		private Button button1;
		private Button button2;
		private Panel panel3;
		private Button button3;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem 恢复初始化ToolStripMenuItem;
		/// <summary>
		/// Replaces the Text of each panel2 control, each top-level menuStrip5 item and each panel3
		/// control whose Name is a key in the XML section "mainhome" for the given language.
		/// Dropdown entries such as Save and Open are not top-level items, so they keep their
		/// designer text.
		/// </summary>
		private void getxml(string name)
		{
			foreach (Control c in mainhomecontrul)
			{
				foreach (string key in XmlOperator.ReadXML(name, "mainhome").Keys)
				{
					if (key == c.Name)
					{
						c.Text = XmlOperator.ReadXML(name, "mainhome")[c.Name];
					}
				}
			}

			foreach (ToolStripItem m in menuStrip5.Items)
			{
				foreach (string key in XmlOperator.ReadXML(name, "mainhome").Keys)
				{
					if (key == m.Name)
					{
						m.Text = XmlOperator.ReadXML(name, "mainhome")[m.Name];
					}
				}
			}

			foreach (Control c in panel3.Controls)
			{
				foreach (string key in XmlOperator.ReadXML(name, "mainhome").Keys)
				{
					if (key == c.Name)
					{
						c.Text = XmlOperator.ReadXML(name, "mainhome")[c.Name];
					}
				}
			}
		}

		public static PhotovoltaicPipeForm getPipeline()
		{
			return _VRFpipeline;
		}

		public static VRFBoard getVRFBoard()
		{
			return _vBoard;
		}

		public static PhotovoltaicWiringForm getWiring()
		{
			return _VRFwiring;
		}

		/// <summary>
		/// The indoor form is embedded and shown at once because indoor is the opening step; the
		/// other forms are only stored until their steps are clicked.
		/// </summary>
		public VRF(VRFIndoorUnit _indoor, VRFOutDoorUnit outdoor, VRFController _control, VRFOutput _VRFOutput)
		{
			InitializeComponent();
			vrfindoor = _indoor;
			this._VRFindoor = _indoor;
			_indoor.TopLevel = false;
			panel1.Controls.Add(_indoor);
			_indoor.Dock = DockStyle.Fill;
			_indoor.Show();
			this._VRFoutdoor = outdoor;
			this._VRFcontrol = _control;
			this._VRFOutput = _VRFOutput;
			// Must be assigned before getxml runs, because getxml iterates mainhomecontrul.
			mainhomecontrul = panel2.Controls;
			// Only English and Chinese load XML labels; with any other value the designer texts
			// stay in place.
			switch (Init.selectlangle)
			{
				case "English":
					getxml(Init.selectlangle);
					break;
				case "Chinese":
					getxml(Init.selectlangle);
					break;
			}
			btnRoomIn.BackColor = ColorTranslator.FromHtml("#92B6E3");
			btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button3.BackColor= ColorTranslator.FromHtml("#F0F0F0");
			btndes.BackColor =  ColorTranslator.FromHtml("#F0F0F0");
			button4.BackColor= ColorTranslator.FromHtml("#F0F0F0");
			button5.BackColor= ColorTranslator.FromHtml("#F0F0F0");
			button6.BackColor= ColorTranslator.FromHtml("#F0F0F0");
			button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			// There is no step before the indoor step, so Previous starts disabled.
			button1.Enabled = false;
			button2.Enabled = true;
		}

		public VRF(VRFIndoorUnit _indoor) : this(_indoor, null, null, null)
		{
		}

		public VRF(VRFOutDoorUnit _outdoor) : this(null, _outdoor, null, null)
		{
		}

		public VRF(VRFController _control) : this(null, null, _control, null)
		{
		}
		private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
		}
		/// <summary>
		/// Returns to step 0. Clearing panel1 first detaches whichever step form was docked, so
		/// only one form fills the panel at a time.
		/// </summary>
		private void btnRoomIn_Click(object sender, EventArgs e)
		{
			btnRoomIn.BackColor = ColorTranslator.FromHtml("#92B6E3");
			btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button3.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button = 0;
			button1.Enabled = false;
			button2.Enabled = true;
			panel1.Controls.Clear();
			_VRFindoor.TopLevel = false;
			_VRFindoor.Dock = DockStyle.Fill;
			panel1.Controls.Add(_VRFindoor);
			_VRFindoor.Show();
		}
		/// <summary>
		/// Marks the outdoor step as the last one clicked so the next pipe step compares the
		/// outdoor tree against the existing pipe layout.
		/// </summary>
		private void btnOut_Click(object sender, EventArgs e)
		{
			PRE_CLICKED_BUTTON = 1;
			btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			btnOut.BackColor = ColorTranslator.FromHtml("#92B6E3");
			button3.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button = 1;
			button1.Enabled = true;
			button2.Enabled = true;
			panel1.Controls.Clear();
			_VRFoutdoor.TopLevel = false;
			_VRFoutdoor.Dock = DockStyle.Fill;
			panel1.Controls.Add(_VRFoutdoor);
			_VRFoutdoor.Show();
		}
		/// <summary>
		/// Closing this window also closes mainForm._init.
		/// </summary>
		private void mainHome_FormClosing(object sender, FormClosingEventArgs e)
		{
			mainForm._init.Close();
		}
		private void 新建ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = "Please select program";
			openFileDialog.InitialDirectory = @"C:\Users\designer\Desktop";
			openFileDialog.Filter = "文本文件|*.txt|所有文件|*.*";
			DialogResult result = openFileDialog.ShowDialog();
		}
		/// <summary>
		/// A cancelled dialog leaves FileName as an empty string, and that string is still passed
		/// to openProject.openfile.
		/// </summary>
		private void 打开ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = "Please select program";
			openFileDialog.InitialDirectory = @"C:\Users\designer\Desktop";
			openFileDialog.Filter = "文本文件|*.txt|所有文件|*.*";
			DialogResult result = openFileDialog.ShowDialog();
			string file = openFileDialog.FileName;
			openProject.openfile(file);
		}
		/// <summary>
		/// Resets the static datasets and unit counters shared with the indoor and outdoor forms,
		/// then hides this window and shows a new Base form. This form is hidden, not closed.
		/// </summary>
		private void button7_Click(object sender, EventArgs e)
		{
			PRE_CLICKED_BUTTON = 0;
			btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button3.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button7.BackColor = ColorTranslator.FromHtml("#92B6E3");
			dsarray = new List<DataSet>();
			VRFAddOutdoorUnit.dsoutarray = new List<DataSet>();
			VRFIndoorUnit.a = 0;
			VRFOutDoorUnit.ass = 0;
			this.Visible = false;
			Base baseForm = new Base();
			baseForm.Show();
		}

		/// <summary>
		/// Checks in order that the board exists, that it reports a series/parallel dictionary, and
		/// that neither count is the string "0". For a language other than English or Chinese no
		/// message is shown, but the result is still false. The dictionary indexer throws if the
		/// "serial" or "parallel" key is absent.
		/// </summary>
		private bool checkIfVrfBoardOK()
		{
			if (_vBoard == null)
			{
				switch (Init.selectlangle)
				{
					case "English":
						MessageBox.Show("Please select photovoltaic panels!");
						break;
					case "Chinese":
						MessageBox.Show("请先选择光伏板!");
						break;
				}
				return false;
			}
			else
			{
				//the num of vrfBoard
				Dictionary<string, string> serialAndParrallelBoard = _vBoard.getSerialAndParrallelBoard();

				if (serialAndParrallelBoard == null)
				{
					switch (Init.selectlangle)
					{
						case "English":
							MessageBox.Show("Please select photovoltaic panels!");
							break;
						case "Chinese":
							MessageBox.Show("请先选择光伏板!");
							break;
					}
					return false;
				}
				else
				{
					string serial = serialAndParrallelBoard["serial"];
					string parallel = serialAndParrallelBoard["parallel"];

					if (serial == "0" || parallel == "0")
					{
						switch (Init.selectlangle)
						{
							case "English":
								MessageBox.Show("Please select series of photovoltaic panels!");
								break;
							case "Chinese":
								MessageBox.Show("请选择光伏板的串联数!");
								break;
						}
						return false;
					}
					else
					{
						return true;
					}

				}
			}
		}

		/// <summary>
		/// The step counter and highlight change only when the board check passes;
		/// PRE_CLICKED_BUTTON is reset in either case.
		/// </summary>
		private void btndes_Click(object sender, EventArgs e)
		{
			if (checkIfVrfBoardOK())
			{
				this.Cursor = Cursors.WaitCursor;
				button = 3;
				button1.Enabled = true;
				button2.Enabled = true;
				showPipeLine();
				this.Cursor = Cursors.Arrow;
				btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				button3.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				btndes.BackColor = ColorTranslator.FromHtml("#92B6E3");
				button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			}
			PRE_CLICKED_BUTTON = 0;
		}


		/// <summary>
		/// Rebuilds the grids from the outdoor tree and returns false as soon as one system's grid
		/// reports no change. It returns true only when every grid changed, or when the list is
		/// empty.
		/// </summary>
		private bool isAnyPipeNodeTableChanged()
		{
			List<BlockNode[,]> blockTableList = getBlockNodeTable();
			for (int i = 0; i < blockTableList.Count; i++)
			{
				if (!isPipeNodeTableChanged(blockTableList[i], i))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Same loop as isAnyPipeNodeTableChanged, but each grid is checked against the single
		/// cached wiring grid.
		/// </summary>
		private bool isAnyWiringNodeChanged()
		{
			List<BlockNode[,]> blockTableList = getBlockNodeTable();
			for (int i = 0; i < blockTableList.Count; i++)
			{
				if (!isWiringNodeTableChanged(blockTableList[i], i))
					return false;
			}
			return true;
		}

		/// <summary>
		/// 判断当前的BlockNode是否发生了改变
		/// </summary>
		/// <param name="newBlockNodeTable"></param>
		/// <param name="projectID">方案ID,代表了是第几个方案块</param>
		/// <returns></returns>
		private bool isPipeNodeTableChanged(BlockNode[,] newBlockNodeTable, int projectID)
		{
			if (blockNodeTable[projectID] == null)
			{
				blockNodeTable[projectID] = newBlockNodeTable;
				return true;
			}
			else
			{
				bool isSame = isBlockNodeTableSame(blockNodeTable[projectID], newBlockNodeTable);
				if (isSame)
				{
					return false;
				}
				else
				{
					blockNodeTable[projectID] = newBlockNodeTable;
					return true;
				}
			}
		}

		/// <summary>
		/// Grids match only when their dimensions agree, every cell has the same node type, and
		/// indoor cells have the same model text from getNodeModel. For example, a 3x4 grid never
		/// matches a 3x5 grid.
		/// </summary>
		private bool isBlockNodeTableSame(BlockNode[,] oldBlockNodeTable, BlockNode[,] newBlockNodeTable)
		{
			int oldRows = oldBlockNodeTable.GetLength(0);
			int oldCols = oldBlockNodeTable.GetLength(1);
			int newRows = newBlockNodeTable.GetLength(0);
			int newCols = newBlockNodeTable.GetLength(1);
			if (oldRows == newRows && oldCols == newCols)
			{
				for (int i = 0; i < oldRows; i++)
				{
					for (int j = 0; j < oldCols; j++)
					{
						BlockNode oldNode = oldBlockNodeTable[i, j];
						BlockNode newNode = newBlockNodeTable[i, j];

						if (oldNode.type != newNode.type)
						{
							return false;
						}
						if (oldNode.type == NodeType.Indoor || oldNode.type == NodeType.Indoor)
						{
							//从节点信息中得到室内机的型号
							if (getNodeModel(oldNode.getNodeName()) != getNodeModel(newNode.getNodeName()))
								return false;
						}
					}
				}
				return true;
			}
			else
				return false;
		}

		private string getNodeModel(string nodeName)
		{
			int startIndex = nodeName.IndexOf("VALVAFEN-");
			int length = nodeName.Length;
			string nodeModel = nodeName.Substring(startIndex + 1, length - startIndex - 1);
			return nodeModel;
		}

		/// <summary>
		/// Works like isPipeNodeTableChanged but keeps one cached grid, so with several systems
		/// each call compares against the grid stored by the previous call.
		/// </summary>
		private bool isWiringNodeTableChanged(BlockNode[,] newBlockNodeTable, int projectID)
		{
			if (wiringBlockNodeTable == null)
			{
				wiringBlockNodeTable = newBlockNodeTable;
				return true;
			}
			else
			{
				bool isSame = isBlockNodeTableSame(wiringBlockNodeTable, newBlockNodeTable);
				if (isSame)
				{
					return false;
				}
				else
				{
					wiringBlockNodeTable = newBlockNodeTable;
					return true;
				}
			}
		}

		/// <summary>
		/// Only the two low-temperature picture types are compared; any other type reports no
		/// change.
		/// </summary>
		private bool isBlockNodeTableChanged(Init.PictureType picType)
		{
			if (picType == Init.PictureType.LowTempPipe)
				return isAnyPipeNodeTableChanged();
			else if (picType == Init.PictureType.LowTempTransmission)
				return isAnyWiringNodeChanged();
			return false;
		}


		/// <summary>
		/// Each top-level outdoor node is traversed separately. The column count is the traversal's
		/// reported columns plus one, so 2 reported columns give 3-column grids. An empty tree
		/// returns null after the field has already been cleared.
		/// </summary>
		private List<BlockNode[,]> getBlockNodeTable()
		{
			blockNodeTable.Clear();
			TreeView treeOutdoor = _VRFoutdoor.getAirconditionerUnit();
			if (treeOutdoor.Nodes.Count == 0)
				return null;
			int count = treeOutdoor.Nodes.Count;
			for (int i = 0; i < count; i++)
			{
				TraverseTree tt = new TraverseTree(treeOutdoor, i);
				int rows = tt.getRowsAndCols()[0];
				int cols = tt.getRowsAndCols()[1] + 1;
				BlockNode pipeLine = new BlockNode(rows, cols, treeOutdoor, tt);
				BlockNode[,] blockNodeTable = pipeLine.getBlockNodeTalbe();
				this.blockNodeTable.Add(blockNodeTable);
			}
			return blockNodeTable;
		}

		/// <summary>
		/// 根据输入显示布管界面，如果无需修改，则返回原有的界面
		/// </summary>
		private void showPipeLine()
		{
			/*先判断PipeLine是否为null，为null就直接实例化
			 * 不为null，先判断Pipeline行列和treeOutdoor的行列是否相同*/
			if (_VRFpipeline == null)
			{
				// The first visit always builds the form from a fresh traversal and the board's
				// series/parallel counts.
				_VRFpipeline = new PhotovoltaicPipeForm(getBlockNodeTable(), _vBoard.getSerialAndParrallelBoard());
			}
			else
			{
				if (PRE_CLICKED_BUTTON == 1)
				{
					// The form's current list is copied before getBlockNodeTable runs, so the
					// comparison sees the old layout even though the field list is cleared and
					// refilled.
					List<BlockNode[,]> blockNodeList = PhotovoltaicPipeForm.getBlockNodeList();
					List<BlockNode[,]> blockNodeList2 = mainHome.CopyBlockNodeTable(blockNodeList);
					List<BlockNode[,]> newBlockNodeList = getBlockNodeTable();
					//比较两个List<BlockNode[,]>是否相同

					if (!mainHome.isBlockNodeTableTheSame(blockNodeList2, newBlockNodeList))
					{
						_VRFpipeline = new PhotovoltaicPipeForm(newBlockNodeList, _vBoard.getSerialAndParrallelBoard());
						// Set here so the next wiring step rebuilds its form from the new pipe
						// layout instead of reusing the old one.
						IS_OUTDOOR_TREE_CHANGED = true;
					}
				}
			}
			panel1.Controls.Clear();
			_VRFpipeline.TopLevel = false;
			_VRFpipeline.Dock = DockStyle.Fill;
			panel1.Controls.Add(_VRFpipeline);
			_VRFpipeline.Show();
			btndes.Enabled = true;
		}
		/// <summary>
		/// Wiring needs a built pipe form. getUncheckedFormList must return no indexes before
		/// panel1 is switched; otherwise the current form stays and the user is told which systems
		/// to check.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			PRE_CLICKED_BUTTON = 0;
			btnOut.Enabled = true;
			if (_VRFpipeline == null)
			{
				MessageBox.Show(Init.dianjibuguan);
			}
			else
			{
				this.Cursor = Cursors.WaitCursor;
				List<int> list = _VRFpipeline.getUncheckedFormList();
				if (list.Count == 0)
				{
					panel1.Controls.Clear();
					button = 4;
					button1.Enabled = true;
					button2.Enabled = true;
					//得到管路图的blockNodeList
					if (_VRFwiring == null||IS_OUTDOOR_TREE_CHANGED)
					{
						_VRFwiring = new PhotovoltaicWiringForm(PhotovoltaicPipeForm.getBlockNodeList(), _vBoard.getSerialAndParrallelBoard());
						IS_OUTDOOR_TREE_CHANGED = false;
					}
					_VRFwiring.TopLevel = false;
					_VRFwiring.Dock = DockStyle.Fill;
					panel1.Controls.Add(_VRFwiring);
					_VRFwiring.Show();
					btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
					btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
					button3.BackColor = ColorTranslator.FromHtml("#F0F0F0");
					btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
					button4.BackColor = ColorTranslator.FromHtml("#92B6E3");
					button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
					button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
					button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				}
				else
				{
					// Indexes are zero-based and shown one-based. For example, {0, 2} produces
					// "[system1,system3]". The last item is appended outside the loop to avoid a
					// trailing comma, which is safe because this branch runs only when the list is
					// non-empty.
					StringBuilder builder = new StringBuilder("[");
					for (int i = 0; i < list.Count - 1; i++)
					{
						builder.Append("system");
						builder.Append(list[i] + 1);
						builder.Append(",");
					}
					builder.Append("system");
					builder.Append(list[list.Count - 1] + 1);
					builder.Append("]");
					MessageBox.Show("please check the following system:" + builder.ToString());
				}
				this.Cursor = Cursors.Arrow;
			}
		}
		/// <summary>
		/// Shows the report form. Next is disabled because there is no later step.
		/// </summary>
		private void button6_Click(object sender, EventArgs e)
		{
			PRE_CLICKED_BUTTON = 0;
			btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button3.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button6.BackColor = ColorTranslator.FromHtml("#92B6E3");
			button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button = 5;
			button1.Enabled = true;
			button2.Enabled = false;
			panel1.Controls.Clear();
			_VRFOutput.TopLevel = false;
			_VRFOutput.Dock = DockStyle.Fill;
			panel1.Controls.Add(_VRFOutput);
			_VRFOutput.Show();
		}
		private void panel1_Paint(object sender, PaintEventArgs e)
		{
		}
		/// <summary>
		/// Sets button to 5, the same value as the report step, so Previous from here also goes to
		/// the wiring step.
		/// </summary>
		private void button5_Click(object sender, EventArgs e)
		{
			PRE_CLICKED_BUTTON = 0;
			btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button3.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button5.BackColor = ColorTranslator.FromHtml("#92B6E3");
			button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
			button = 5;
			panel1.Controls.Clear();
			_VRFcontrol.TopLevel = false;
			_VRFcontrol.Dock = DockStyle.Fill;
			panel1.Controls.Add(_VRFcontrol);
			_VRFcontrol.Show();
		}
		private void 更新ToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		private void 新建ToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = "Please select program";
			openFileDialog.InitialDirectory = @"C:\Users\designer\Desktop";
			openFileDialog.Filter = "文本文件|*.txt|所有文件|*.*";
			DialogResult result = openFileDialog.ShowDialog();
		}
		/// <summary>
		/// VRFergodic.getnodexml is called on the outdoor tree before dsoutarrayxml is printed and
		/// saved, so the saved map reflects the current tree. A cancelled dialog gives an empty
		/// FileName, which still reaches savaxml; the success message appears only for a non-empty
		/// path and does not depend on savaxml's return value.
		/// </summary>
		private void 保存ToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			VRFergodic.getnodexml(VRFOutDoorUnit.gettreeout().Nodes);
			foreach (KeyValuePair<string, System.Collections.ArrayList> v in VRFOutDoorUnit.dsoutarrayxml)
			{
				foreach (string d in v.Value)
				{
					Console.WriteLine("###########2" + d);
				}
			}

			SaveFileDialog fkDialog = new SaveFileDialog();
			fkDialog.Title = "Save Path";
			fkDialog.InitialDirectory = @"C:\";
			fkDialog.Filter = "xml|*.xml|all files|*.*";
			fkDialog.ShowDialog();
			string file = fkDialog.FileName;
			if (file != null)
			{
				saveProject save = new saveProject();
				if (save.savaxml(file, VRFOutDoorUnit.dsoutarrayxml, dsarray, VRFOutDoorUnit.gettreeout(), VRFOutDoorUnit.gettree(),Init.PHOTOVOLTAIC_SYSTEM))
				{
					
				}
				if (file != null && file.Length > 0)
				{
					MessageBox.Show("Save OK!");
				}

			}
			else
			{
				MessageBox.Show("Wrong file path!");
			}
		}
		//open
		public void 打开ToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = "select file";
			openFileDialog.InitialDirectory = @"c:\";
			openFileDialog.Filter = "xml|*.xml|all file|*.*";
			DialogResult result = openFileDialog.ShowDialog();
			string file = openFileDialog.FileName;
			if (file != null && file != "")
			{
				//实例化文件流
				openFileDialog.OpenFile();
				ReadXmlFile xmlFile = new ReadXmlFile();
				string xmlSystemType = xmlFile.getXmlSystemType(file);

				if(xmlSystemType.Equals(Init.PHOTOVOLTAIC_SYSTEM))
                {
					xmlFile.readXmlFile(file, VRFOutDoorUnit.gettreeout(), VRFOutDoorUnit.gettree(), VRFOutDoorUnit.gettreeViewpipepa());
				}
				else
                {
					if(MessageBox.Show("Open a new window for ["+xmlSystemType+"] system?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						xmlFile.OpenFormByType(xmlSystemType, file);
						this.Hide();
					}
                }
			}
		}
		/// <summary>
		/// Next calls the handler of the following step. Handlers that fail their checks leave
		/// button unchanged. From the wiring step the report opens only if a wiring form exists;
		/// otherwise button falls back to 3.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			switch (button)
			{
				case 0:
					btnOut_Click(sender, e);
					break;
				case 1:
					button3_Click(sender, e);
					break;
				case 2:
					btndes_Click(sender, e);
					break;
				case 3:
					button4_Click(sender, e);
					break;
				case 4:
					if (_VRFwiring != null)
					{
						button6_Click(sender, e);
						break;
					}
					button = 3;
					break;
			}
		}
		/// <summary>
		/// Previous calls the handler of the prior step. For steps 3 and 4, button is decremented
		/// first, so it still points one step back if the called handler fails its checks and does
		/// not set button itself.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			switch (button)
			{
				case 1:
					btnRoomIn_Click(sender, e);
					break;
				case 2:
					btnOut_Click(sender, e);
					break;
				case 3:
					button--;
					button3_Click(sender, e);
					break;
				case 4:
					button--;
					btndes_Click(sender, e);
					break;
				case 5:
					button4_Click(sender, e);
					break;
			}
		}
		//更新

		public void checkUpdate()
		{
			update.SoftUpdate update = new update.SoftUpdate(System.Windows.Forms.Application.ExecutablePath, "BlogWriter");
			update.UpdateFinish += new update.UpdateState(app_UpdateFinish);

			try
			{
				//xml文件中的版本号大于本地版本号，则显示需要更新提示信息
				if (update.IsUpdate)
				{
					if (System.Windows.Forms.MessageBox.Show("检查到新版本，是否更新？", "Update", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
					{
						Thread threadUpdate = new Thread(new ThreadStart(update.Update));
						threadUpdate.Start();
					}
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Keeps one static Process for the installer under the update folder. It starts the
		/// process on first use, restarts it only after it has exited, and otherwise leaves the
		/// running instance alone.
		/// </summary>
		private void ger()
		{
			if (p == null)
			{
				p = new Process();
				p.StartInfo.FileName = Application.StartupPath + @"\update\software\DISK1\setup.exe";
				p.Start();
			}
			else if (p.HasExited)
			{
				p.Start();
			}
			p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
		}

		/// <summary>
		/// 解压文件的方法
		/// </summary>
		/// <param name="strZipPath">zip文件路径+文件名</param>
		/// <param name="strUnZipPath">解压的文件夹路径，当前的目录</param>
		/// <param name="overWrite"></param>
		/// <returns></returns>
		public static bool Decompression(string strZipPath, string strUnZipPath, bool overWrite)
		{
			try
			{
				ReadOptions readOption = new ReadOptions();
				readOption.Encoding = Encoding.Default;
				using (ZipFile zip = ZipFile.Read(strZipPath, readOption))
				{
					foreach (ZipEntry f in zip)
					{
						if (string.IsNullOrEmpty(strUnZipPath))
						{
							strUnZipPath = strZipPath.Split('.').First();
						}
						//参数设置为true，则自动覆盖旧文件
						if (overWrite == true)
						{
							f.Extract(strUnZipPath, ExtractExistingFileAction.OverwriteSilently);
						}
						else
						{
							f.Extract(strUnZipPath, ExtractExistingFileAction.DoNotOverwrite);
						}
					}
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// 当更新完成后执行的方法
		/// </summary>
		private void app_UpdateFinish()
		{
			string strZipPath = System.Windows.Forms.Application.StartupPath + "\\Update_fennoVex.zip";
			string strUnZipPath = System.Windows.Forms.Application.StartupPath + "\\update";
			System.Windows.Forms.MessageBox.Show("更新完成，请重新启动程序！", "Update", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			//解压zip文件
			if (Decompression(strZipPath, strUnZipPath, true))
			{
				ger();
			}
		}

		private void 更新ToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			checkUpdate();
		}

		/// <summary>
		/// 布光伏板
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			List<BlockNode[,]> bNodeList = PhotovoltaicPipeForm.getBlockNodeList();


			btnOut.Enabled = true;
			dtjudge = new Dictionary<string, double>();
			foreach (TreeNode tn in VRFOutDoorUnit.gettreeout().Nodes)
			{
				//过滤制冷系统编号
				if (tn.Name == "ODU")
				{
					string key = tn.Text.Split('-')[0];
					double value = double.Parse(tn.Text.Split(' ')[1].Split('%')[0]);
					dtjudge[key] = value;
				}

			}

			foreach (KeyValuePair<string, double> kvp in dtjudge)
			{
				if (kvp.Value > 135 || kvp.Value < 50)
				{

					judge = true;
					MessageBox.Show(kvp.Key + Init.xitongbumanzuyaoqiu);
					break;
				}
				else
				{
					judge = false;
				}
			}
			string outdoorModel = getOutdoorModel();
			if (outdoorModel == "")
			{
				switch (Init.selectlangle)
				{
					case "English":
						MessageBox.Show("Please choose outdoor parts");
						break;
					case "Chinese":
						MessageBox.Show("请先选择室外机!");
						break;
				}
			}
			else
			{
				//如果是真说明，制冷系统连接比例小于50或者大于135
				if (judge)
				{
					return;
				}

				// ergodic.getbranch walks each outdoor system's child nodes before the board step
				// is shown.
				foreach (TreeNode tn in VRFOutDoorUnit.gettreeout().Nodes)
				{
					ergodic.getbranch(tn.Nodes);
				}

				btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				button3.BackColor = ColorTranslator.FromHtml("#92B6E3");
				btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
				button = 2;
				button1.Enabled = true;
				button2.Enabled = true;
				panel1.Controls.Clear();
				if (_vBoard == null)
				{
					_vBoard = new VRFBoard(outdoorModel, getOutdoorOfAllSystem());
				}
				_vBoard.TopLevel = false;
				_vBoard.Dock = DockStyle.Fill;
				panel1.Controls.Add(_vBoard);
				_vBoard.Show();
			}
		}
		
		/// <summary>
		/// Wraps each top-level outdoor node's text in an outdoor BlockNode, keeping the same order
		/// as the tree, for the board form.
		/// </summary>
		private List<BlockNode> getOutdoorOfAllSystem()
		{
			TreeView treeOutdoor = _VRFoutdoor.getAirconditionerUnit();
			int count = treeOutdoor.Nodes.Count;
			List<BlockNode> outdoorList = new List<BlockNode>();
			for (int i = 0; i < count; i++)
			{
				BlockNode BN = new BlockNode(NodeType.Outdoor, treeOutdoor.Nodes[i].Text);
				outdoorList.Add(BN);
				Console.WriteLine("NodeName:{0},Index:{1}", BN.getNodeName(), i);
			}
			return outdoorList;
		}
		/// <summary>
		/// Looks only at the first top-level outdoor node, takes its text from the model marker to
		/// the end, and cuts it at the first space. An empty tree, or text without the marker,
		/// gives "".
		/// </summary>
		private string getOutdoorModel()
		{
			TreeView treeOutdoor = _VRFoutdoor.getAirconditionerUnit();

			if (treeOutdoor != null && treeOutdoor.Nodes.Count > 0)
			{
				TreeNode firstLayerTreeNode = treeOutdoor.Nodes[0];
				string nodeName = firstLayerTreeNode.Text;
				if (nodeName.Contains("VALVAFEN-"))
				{
					string outdoorModel = nodeName.Substring(nodeName.IndexOf("VALVAFEN-"), nodeName.Length - nodeName.IndexOf("VALVAFEN-"));
					if (outdoorModel.Contains(" "))
						outdoorModel = outdoorModel.Split(' ')[0];
					Console.WriteLine("[VRF.getOutdoorModel]OutdoorModel:" + outdoorModel);
					return outdoorModel;
				}
			}
			return "";
		}

		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			Form about = new util.About();
			about.ShowDialog();
		}

		/// <summary>
		/// 恢复初始化
		/// </summary>
		private void 恢复初始化ToolStripMenuItem_Click(object sender, EventArgs e)
		{

			DataSet ds = database.getuser(1);
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				switch (Init.selectlangle)
				{
					case "English":
						database.getcoolLoad(ds.Tables[0].Rows[i]["冷负荷指标"].ToString(), ds.Tables[0].Rows[i]["建筑类型及房间名称英语"].ToString(), "冷负荷指标编辑");
						database.getcoolLoad(ds.Tables[0].Rows[i]["冷负荷指标英制"].ToString(), ds.Tables[0].Rows[i]["建筑类型及房间名称英语"].ToString(), "冷负荷指标英制编辑");
						break;
					case "Chinese":
						database.getcoolLoad(ds.Tables[0].Rows[i]["冷负荷指标"].ToString(), ds.Tables[0].Rows[i]["建筑类型及房间名称"].ToString(), "冷负荷指标编辑");
						database.getcoolLoad(ds.Tables[0].Rows[i]["冷负荷指标英制"].ToString(), ds.Tables[0].Rows[i]["建筑类型及房间名称"].ToString(), "冷负荷指标英制编辑");
						break;
				}
			}
		}

		/// <summary>
		/// Releases the designer component container before the base Form disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// button5 is created hidden, and button1 and button2 sit in panel3, so getxml relabels
		/// them through panel3 rather than panel2.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnRoomIn = new Button();
			this.btnOut = new Button();
			this.btndes = new Button();
			this.button4 = new Button();
			this.button5 = new Button();
			this.button6 = new Button();
			this.button7 = new Button();
			this.panel1 = new Panel();
			this.menuStrip5 = new MenuStrip();
			this.文件ToolStripMenuItem = new ToolStripMenuItem();
			this.保存ToolStripMenuItem = new ToolStripMenuItem();
			this.打开ToolStripMenuItem = new ToolStripMenuItem();
			this.帮助ToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem1 = new ToolStripMenuItem();
			this.恢复初始化ToolStripMenuItem = new ToolStripMenuItem();
			this.panel2 = new Panel();
			this.button3 = new Button();
			this.button1 = new Button();
			this.button2 = new Button();
			this.panel3 = new Panel();
			this.menuStrip5.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnRoomIn
			// 
			this.btnRoomIn.Location = new Point(12, 19);
			this.btnRoomIn.Name = "btnRoomIn";
			this.btnRoomIn.Size = new Size(101, 31);
			this.btnRoomIn.TabIndex = 6;
			this.btnRoomIn.Tag = "9999";
			this.btnRoomIn.Text = "室内机";
			this.btnRoomIn.UseVisualStyleBackColor = true;
			this.btnRoomIn.Click += new EventHandler(this.btnRoomIn_Click);
			// 
			// btnOut
			// 
			this.btnOut.Location = new Point(155, 19);
			this.btnOut.Name = "btnOut";
			this.btnOut.Size = new Size(101, 31);
			this.btnOut.TabIndex = 7;
			this.btnOut.Tag = "9999";
			this.btnOut.Text = "室外机";
			this.btnOut.UseVisualStyleBackColor = true;
			this.btnOut.Click += new EventHandler(this.btnOut_Click);
			// 
			// btndes
			// 
			this.btndes.Location = new Point(435, 19);
			this.btndes.Name = "btndes";
			this.btndes.Size = new Size(101, 31);
			this.btndes.TabIndex = 8;
			this.btndes.Tag = "9999";
			this.btndes.Text = "布管";
			this.btndes.UseVisualStyleBackColor = true;
			this.btndes.Click += new EventHandler(this.btndes_Click);
			// 
			// button4
			// 
			this.button4.Location = new Point(586, 19);
			this.button4.Name = "button4";
			this.button4.Size = new Size(101, 31);
			this.button4.TabIndex = 9;
			this.button4.Tag = "9999";
			this.button4.Text = "布线";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new EventHandler(this.button4_Click);
			// 
			// button5
			// 
			this.button5.Location = new Point(693, 19);
			this.button5.Name = "button5";
			this.button5.Size = new Size(34, 31);
			this.button5.TabIndex = 10;
			this.button5.Tag = "9999";
			this.button5.Text = "控制";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Visible = false;
			this.button5.Click += new EventHandler(this.button5_Click);
			// 
			// button6
			// 
			this.button6.Location = new Point(734, 19);
			this.button6.Name = "button6";
			this.button6.Size = new Size(101, 31);
			this.button6.TabIndex = 11;
			this.button6.Tag = "9999";
			this.button6.Text = "报告";
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Click += new EventHandler(this.button6_Click);
			// 
			// button7
			// 
			this.button7.Location = new Point(878, 19);
			this.button7.Name = "button7";
			this.button7.Size = new Size(197, 31);
			this.button7.TabIndex = 12;
			this.button7.Tag = "9999";
			this.button7.Text = "指令单";
			this.button7.UseVisualStyleBackColor = true;
			this.button7.Click += new EventHandler(this.button7_Click);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = BorderStyle.FixedSingle;
			this.panel1.Location = new Point(7, 94);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(1085, 564);
			this.panel1.TabIndex = 13;
			this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
			// 
			// menuStrip5
			// 
			this.menuStrip5.Items.AddRange(new ToolStripItem[] {
			this.文件ToolStripMenuItem,
			this.帮助ToolStripMenuItem,
			this.恢复初始化ToolStripMenuItem});
			this.menuStrip5.Location = new Point(0, 0);
			this.menuStrip5.Name = "menuStrip5";
			this.menuStrip5.Size = new Size(1095, 25);
			this.menuStrip5.TabIndex = 19;
			this.menuStrip5.Text = "menuStrip5";
			// 
			// 文件ToolStripMenuItem
			// 
			this.文件ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
			this.保存ToolStripMenuItem,
			this.打开ToolStripMenuItem});
			this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
			this.文件ToolStripMenuItem.Size = new Size(44, 21);
			this.文件ToolStripMenuItem.Text = "文件";
			// 
			// 保存ToolStripMenuItem
			// 
			this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
			this.保存ToolStripMenuItem.Size = new Size(108, 22);
			this.保存ToolStripMenuItem.Text = "Save";
			this.保存ToolStripMenuItem.Click += new EventHandler(this.保存ToolStripMenuItem_Click_1);
			// 
			// 打开ToolStripMenuItem
			// 
			this.打开ToolStripMenuItem.Name = "打开ToolStripMenuItem";
			this.打开ToolStripMenuItem.Size = new Size(108, 22);
			this.打开ToolStripMenuItem.Text = "Open";
			this.打开ToolStripMenuItem.Click += new EventHandler(this.打开ToolStripMenuItem_Click_1);
			// 
			// 帮助ToolStripMenuItem
			// 
			this.帮助ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
			this.toolStripMenuItem1});
			this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
			this.帮助ToolStripMenuItem.Size = new Size(44, 21);
			this.帮助ToolStripMenuItem.Text = "帮助";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new Size(111, 22);
			this.toolStripMenuItem1.Text = "About";
			this.toolStripMenuItem1.Click += new EventHandler(this.toolStripMenuItem1_Click);
			// 
			// 恢复初始化ToolStripMenuItem
			// 
			this.恢复初始化ToolStripMenuItem.Name = "恢复初始化ToolStripMenuItem";
			this.恢复初始化ToolStripMenuItem.Size = new Size(80, 21);
			this.恢复初始化ToolStripMenuItem.Text = "恢复初始化";
			this.恢复初始化ToolStripMenuItem.Click += new EventHandler(this.恢复初始化ToolStripMenuItem_Click);
			// 
			// panel2
			// 
			this.panel2.BorderStyle = BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.button5);
			this.panel2.Controls.Add(this.button3);
			this.panel2.Controls.Add(this.button7);
			this.panel2.Controls.Add(this.btnRoomIn);
			this.panel2.Controls.Add(this.button6);
			this.panel2.Controls.Add(this.btnOut);
			this.panel2.Controls.Add(this.btndes);
			this.panel2.Controls.Add(this.button4);
			this.panel2.Location = new Point(7, 28);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(1085, 60);
			this.panel2.TabIndex = 21;
			// 
			// button3
			// 
			this.button3.Location = new Point(287, 19);
			this.button3.Name = "button3";
			this.button3.Size = new Size(101, 31);
			this.button3.TabIndex = 13;
			this.button3.Tag = "9999";
			this.button3.Text = "光伏板";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new EventHandler(this.button3_Click);
			// 
			// button1
			// 
			this.button1.Location = new Point(304, 11);
			this.button1.Name = "button1";
			this.button1.Size = new Size(75, 23);
			this.button1.TabIndex = 23;
			this.button1.Text = "上一步";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new Point(613, 11);
			this.button2.Name = "button2";
			this.button2.Size = new Size(75, 23);
			this.button2.TabIndex = 24;
			this.button2.Text = "下一步";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new EventHandler(this.button2_Click);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.button2);
			this.panel3.Controls.Add(this.button1);
			this.panel3.Location = new Point(7, 661);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(1085, 42);
			this.panel3.TabIndex = 26;
			// 
			// VRF
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new Size(1095, 705);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.menuStrip5);
			this.Controls.Add(this.panel3);
			this.Name = "VRF";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Tag = "";
			this.Text = "Mini Solar VALVAFEN";
			this.FormClosing += new FormClosingEventHandler(this.mainHome_FormClosing);
			this.menuStrip5.ResumeLayout(false);
			this.menuStrip5.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
