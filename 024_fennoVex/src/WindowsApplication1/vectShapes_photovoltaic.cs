/*
 * Provides a zoomable, scrollable WinForms canvas for photovoltaic diagrams, keeping every drawn
 * element in one Shapes collection held in the field s. Each of the three constructors chooses a
 * diagram kind and builds it by handing this control to a builder object. The public draw methods
 * let any code holding the control add lines, rectangles, text and images with the current
 * creation pen. ELE_POSITION_DICT keeps one element per node type and grid position, so a redrawn
 * label replaces the old one. Rendering is double-buffered: redraw(true) puts unselected shapes
 * into a back bitmap, and every redraw adds selected shapes and drag outlines on a front bitmap
 * before blitting it. Mouse handlers turn presses and drags into selection, resizing, rotation and
 * line drawing, and double-clicks open dialogs whose results replace labels and update the
 * project's shared tables.
 */
using fennoVex;
using fennoVex.drawPicture;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsApplication1.util;
using PictureType = fennoVex.Init.PictureType;
using System.Drawing.Imaging;
namespace WindowsApplication1
{
    /// <summary>
    /// UserControl whose Paint, mouse, double-click and Resize handlers are all wired in
    /// InitializeComponent; every constructor sets DockStyle.None after myInit.
    /// </summary>
    public class vectShapes_photovoltaic : UserControl
    {
        #region[Data]
        private DataModel dModel;
        /// <summary>
        /// Size of both off-screen bitmaps after any resize, and also the scroll limit:
        /// BackGroundVMove keeps dy within [-MAX_HEIGHT, 0].
        /// </summary>
        public int MAX_HEIGHT = 3000;
        /// <summary>
        /// Width counterpart of MAX_HEIGHT; BackGroundHMove keeps dx within [-MAX_WIDTH, 0].
        /// </summary>
        public int MAX_WIDTH = 2000;
        /// <summary>
        /// Code of the selection-frame handle under the cursor as returned by sRec.isOver ("N",
        /// "SE", "ROT", "ZOOM", "C" and so on), or empty when there is none; MouseMove sets it
        /// while hovering and MouseDown reads it to choose between a resize and a rubber band.
        /// </summary>
        private string redimStatus = "";
        /// <summary>
        /// Canvas scale: screen pixels are divided by it to get model units, and model units plus
        /// the origin are multiplied by it when drawing.
        /// </summary>
        private float _Zoom = 1.0f;
        /// <summary>
        /// Origin offset in model units, added to shape coordinates before zooming; scrolling keeps
        /// it at or below zero.
        /// </summary>
        private int _dx = 0;
        private int _dy = 0;
        /// <summary>
        /// Origin saved when a non-left button is pressed.
        /// </summary>
        private int startDX = 0;
        private int startDY = 0;
        /// <summary>
        /// Raw pixel position of the last press, before zoom and origin are removed.
        /// </summary>
        private int truestartX = 0;
        private int truestartY = 0;
        /// <summary>
        /// Snap step in model units; zero turns off both the grid lines and all snapping.
        /// </summary>
        public int _gridSize = 0;
        /// <summary>
        /// When true and gridSize is positive, press, drag and release points and scroll offsets
        /// are cut to multiples of gridSize; integer division truncates toward zero, also for
        /// negative offsets.
        /// </summary>
        public bool fit2grid = true;
        #endregion

        #region[Events]
        /// <summary>
        /// Raised by changeOption with the new tool name, for example when a finished line sends
        /// the tool back to "select".
        /// </summary>
        public event OptionChanged optionChanged;
        /// <summary>
        /// Raised on every mouse release with the selected elements and the current undo and redo
        /// availability.
        /// </summary>
        public event ObjectSelected objectSelected;
        #endregion

        #region[Variable]
        /// <summary>
        /// Gesture in progress: "selrect" for a rubber-band selection, "drawrect" for a drag with a
        /// drawing tool, "redim" for a handle drag, or empty; redraw and MouseUp branch on it.
        /// </summary>
        private string Status = "";
        /// <summary>
        /// Current tool: myInit starts it at "select", "LI" draws a straight line, and any other
        /// value gets a rectangular drag outline.
        /// </summary>
        public string Option = "";
        /// <summary>
        /// Press point in model units (zoom and origin removed); it anchors rubber bands, new lines
        /// and resize offsets.
        /// </summary>
        private int startX = 0;
        private int startY = 0;
        /// <summary>
        /// Current drag point in model units; updated only while the left button drags with a Line
        /// or Length element selected.
        /// </summary>
        private int tempX = 0;
        private int tempY = 0;
        /// <summary>
        /// Holds every element on the canvas, the selection (selEle), its frame (sRec) and the
        /// undo/redo history; all draw methods and mouse handlers act on it.
        /// </summary>
        private Shapes s = null;
        /// <summary>
        /// Front buffer: the back buffer plus selected shapes and drag outlines. It is what gets
        /// blitted to the screen and what both Saver methods write out.
        /// </summary>
        private Bitmap offScreenBmp = null;
        /// <summary>
        /// Back buffer holding white, the background image, grid lines and unselected shapes; only
        /// redraw(true) rebuilds it.
        /// </summary>
        private Bitmap offScreenBackBmp = null;
        /// <summary>
        /// True from a left press until the matching release; it gates drag tracking and outline
        /// drawing.
        /// </summary>
        private bool MouseSx = false;
        /// <summary>
        /// Print preview form, created anew for each preview.
        /// </summary>
        private Anteprima AnteprimaFrm = null;
        private richForm2 editorFrm = null;
        /// <summary>
        /// Rich text box of the editor form; it is passed to s.click and s.multiSelect whenever a
        /// release selects something.
        /// </summary>
        public RichTextBox r = null;

        /// <summary>
        /// Pen and fill settings used by every line, rectangle and text box added through the draw
        /// methods; myInit sets black, width 1, unfilled.
        /// </summary>
        public Color CreationPenColor;
        public float CreationPenWidth;
        public Color CreationFillColor;
        public bool CreationFilled;
        /// <summary>
        /// Scroll bars owned by the host; the show methods raise their Maximum to fit the diagram.
        /// </summary>
        private VScrollBar vScrollBar;
        private HScrollBar hScrollBar;
        /// <summary>
        /// Project node grid indexed [row, col]; the edit handlers look up the old node by the
        /// position of the selected element.
        /// </summary>
        private BlockNode[,] blockNodeTable;
        /// <summary>
        /// Chooses which builder showPicture runs and which double-click edits apply.
        /// </summary>
        private PictureType pictureType;

        //airconditioning parameters
        private List<BlockNode> INDOOR_LIST = new List<BlockNode>();

        /// <summary>
        /// Outdoor nodes, and in INDOOR_LIST the indoor nodes, taken from blockNodeTable in
        /// row-major order by initIndoorAndOutdoor; the indoor edit dialog gets both lists, and the
        /// unit edits replace entries in place.
        /// </summary>
        private List<BlockNode> OUTDOOR_LIST = new List<BlockNode>();
        public Dictionary<string, string> vrfBoardInfo;
        /// <summary>
        /// Key into PhotovoltaicPipeForm's per-project tables; it is also passed to the builders
        /// and to the indoor edit dialog.
        /// </summary>
        private int selectedProjectID;
        /// <summary>
        /// Counter for hand-drawn lines; it is pre-decremented, so those lines get positions (-1,
        /// -1), (-1, -2) and so on, each distinct and all in row -1.
        /// </summary>
        private int LINE_INDEX = 0;
        /// <summary>
        /// Step used by drawDownCornerLine; each of its two segments is gridWidth / 2, which is 50
        /// by default.
        /// </summary>
        private int gridWidth = 100;
        private int gridHeight = 100;
        /// <summary>
        /// Maps keys of the form "NodeType-row-col", such as "Indoor-2-3", to the element drawn
        /// there, so addToElePositionDict can replace a label instead of stacking a second one.
        /// </summary>
        private Dictionary<string, Ele> ELE_POSITION_DICT = new Dictionary<string, Ele>();
        //光伏板的行数
        private int rows_photovoltaic_board;
        //光伏板的列数
        private int cols_photovoltaic_board;
        //用于画光伏板
        private BlockNode outdoorNode;
        /// <summary>
        /// Board name, handed to PhotovoltaicBoard together with the row and column counts and
        /// outdoorNode by the board constructor.
        /// </summary>
        private string pvBoardName;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Setting the size ignores negative values. If the resulting size is positive, the origin
        /// is snapped to it, and the canvas is always fully repainted.
        /// </summary>
        [Category("  ")]
        [Description("Grid Size")]
        public int gridSize
        {
            get { return _gridSize; }
            set
            {
                if (value >= 0) _gridSize = value;
                if (_gridSize > 0)
                {
                    // Example: size 20 with dx = -47 gives 20 * (-47 / 20) = 20 * -2 = -40,
                    // because integer division truncates toward zero.
                    dx = (_gridSize * (dx / _gridSize));
                    dy = (_gridSize * (dy / _gridSize));
                }
                // Full redraw, because the grid lines are drawn into the back buffer.
                this.redraw(true);
            }
        }
        #endregion

        #region[Properties]
        /// <summary>
        /// Any value not above zero resets the scale to 1. Both branches rebuild the back buffer,
        /// since the grid and all shapes are drawn at the new scale.
        /// </summary>
        [Category("  ")]
        [Description("Canvas Zoom")]
        public float Zoom
        {

            get { return _Zoom; }
            set
            {
                if (value > 0)
                {
                    _Zoom = value;
                    this.redraw(true);
                }
                else
                {
                    _Zoom = 1f;
                    this.redraw(true);
                }
            }
        }
        /// <summary>
        /// Setting the origin does not repaint; the scroll methods and Saver call redraw(true)
        /// themselves afterwards.
        /// </summary>
        [Category("  ")]
        [Description("Canvas OriginX")]
        public int dx
        {

            get
            {
                return _dx;
            }
            set
            {
                _dx = value;

            }
        }
        [Category("  ")]
        [Description("Canvas OriginY")]
        public int dy
        {

            get
            {
                return _dy;
            }
            set
            {
                _dy = value;

            }
        }
        #endregion

        /// <summary>
        /// Constructor for project diagrams. initIndoorAndOutdoor must run before showPicture,
        /// because it stores blockNodeTable, which the pipe, transmission and power builders are
        /// given.
        /// </summary>
        public vectShapes_photovoltaic(VScrollBar vScrollBar, HScrollBar hScrollBar, BlockNode[,] blockNodeTable, PictureType pictureType, Dictionary<string, string> vrfBoardInfo, int projectID)//主机图
        {
            InitializeComponent();
            this.vScrollBar = vScrollBar;
            this.hScrollBar = hScrollBar;
            this.pictureType = pictureType;
            this.vrfBoardInfo = vrfBoardInfo;
            this.selectedProjectID = projectID;
            // myInit creates s and the buffers, which every later drawing step needs.
            myInit();
            this.Dock = DockStyle.None;
            initIndoorAndOutdoor(blockNodeTable);
            this.showPicture();
        }
        /// <summary>
        /// Constructor without a node table or project: showPicture runs with blockNodeTable and
        /// selectedProjectID still at their defaults.
        /// </summary>
        public vectShapes_photovoltaic(VScrollBar vScrollBar, HScrollBar hScrollBar, PictureType pictureType)//无主机图
        {
            InitializeComponent();
            this.vScrollBar = vScrollBar;
            this.hScrollBar = hScrollBar;
            this.pictureType = pictureType;
            myInit();
            this.Dock = DockStyle.None;
            this.showPicture();
        }
        //光伏板示意图
        public vectShapes_photovoltaic(VScrollBar vScrollBar, HScrollBar hScrollBar, PictureType pictureType, int rows, int cols, BlockNode outdoorNode,String pvBoardName)
        {
            InitializeComponent();
            // The row and column counts, node and name are stored before showPhotovoltaicBoard,
            // which reads them to grow the scroll ranges and build the board.
            this.rows_photovoltaic_board = rows;
            this.cols_photovoltaic_board = cols;
            this.outdoorNode = outdoorNode;
            this.vScrollBar = vScrollBar;
            this.hScrollBar = hScrollBar;
            this.pictureType = pictureType;
            this.pvBoardName = pvBoardName;
            myInit();
            this.Dock = DockStyle.None;
            // Calls the board builder directly rather than through showPicture, so pictureType
            // does not choose the builder here.
            this.showPhotovoltaicBoard();
        }

        /// <summary>
        /// Stores the table and rebuilds both lists by scanning each row left to right. Nodes of
        /// other types are skipped. Every cell is read through bNode.type, so each cell has to hold
        /// a node.
        /// </summary>
        public void initIndoorAndOutdoor(BlockNode[,] bNodeTable)
        {
            this.blockNodeTable = bNodeTable;
            // Clearing first stops a second call from duplicating entries.
            this.OUTDOOR_LIST.Clear();
            this.INDOOR_LIST.Clear();
            int rows = blockNodeTable.GetLength(0);
            int cols = blockNodeTable.GetLength(1);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    BlockNode bNode = blockNodeTable[i, j];
                    if (bNode.type == NodeType.Outdoor)
                    {
                        this.OUTDOOR_LIST.Add(bNode);
                    }
                    else if (bNode.type == NodeType.Indoor)
                    {
                        this.INDOOR_LIST.Add(bNode);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on pictureType; any other picture type draws nothing.
        /// </summary>
        private void showPicture()
        {
            if (pictureType == PictureType.PhotovoltaicPipe)
            {
                this.showAirconditionerPipePicture();
            }
            else if (pictureType == PictureType.PhotovoltaicTransmission)
            {
                this.showAirconditionerTransmissionPicture();
            }
            else if (pictureType == PictureType.PhotovoltaicPower)
            {
                this.showAirconditionerPowerNet();
            }
            else if (pictureType == PictureType.PhotovoltaicBoard)
            {
                this.showPhotovoltaicBoard();
            }
        }

        /// <summary>
        /// Creates the Shapes collection, the rich-text editor and both buffers, and resets the
        /// tool and pen defaults; it must run before any draw or redraw call.
        /// </summary>
        private void myInit()
        {
            this.changeStatus("");
            // Assigned directly, so optionChanged is not raised during construction.
            this.Option = "select";
            s = new Shapes();
            editorFrm = new richForm2();
            r = editorFrm.richTextBox1;
            CreationPenColor = Color.Black;
            CreationPenWidth = 1.0f;
            CreationFillColor = Color.Black;
            CreationFilled = false;
            // These buffers take the control's current size; vectShapes_Resize later replaces both
            // with MAX_WIDTH x MAX_HEIGHT bitmaps.
            offScreenBackBmp = new System.Drawing.Bitmap(this.Width, this.Height);
            offScreenBmp = new System.Drawing.Bitmap(this.Width, this.Height);
        }


        private void changeStatus(string s)
        {
            this.Status = s;
        }
        /// <summary>
        /// Stores the tool and notifies subscribers; the line tool uses it to switch back to
        /// "select" once a line is finished.
        /// </summary>
        private void changeOption(string s)
        {
            this.Option = s;
            OptionEventArgs e = new OptionEventArgs(this.Option);
            optionChanged(this, e);
        }


        /// <summary>
        /// Opens a modal print preview at the given preview zoom.
        /// </summary>
        public void anteprimaStampa(float zoom)
        {
            InitializePrintPreviewControl(zoom);
        }
        private void InitializePrintPreviewControl(float zoom)
        {
            // Clears the selection first, so the preview shows no selection frame.
            s.deSelect();
            AnteprimaFrm = new Anteprima();
            AnteprimaFrm.PrintPreviewControl1.Name = "Preview";
            AnteprimaFrm.PrintPreviewControl1.Document = AnteprimaFrm.docToPrint;
            AnteprimaFrm.PrintPreviewControl1.Zoom = zoom;
            AnteprimaFrm.PrintPreviewControl1.Document.DocumentName = "Preview";
            AnteprimaFrm.PrintPreviewControl1.UseAntiAlias = true;
            // The handler is attached to the new form's document, so each preview gets its own
            // single subscription.
            AnteprimaFrm.docToPrint.PrintPage += new PrintPageEventHandler(this.docToPrint_PrintPage);

            AnteprimaFrm.ShowDialog();
        }
        /// <summary>
        /// Draws the background and every shape with origin (0, 0) and scale 1, so the page shows
        /// model units as pixels whatever the on-screen zoom and scroll.
        /// </summary>
        private void docToPrint_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            if (this.BackgroundImage != null) g.DrawImage(BackgroundImage, 0, 0);
            s.Draw(g, 0, 0, 1.0f);
            g.Dispose();
        }


        /// <summary>
        /// Resets the origin, rebuilds the buffers and writes the top-left part of the front buffer
        /// to path as JPEG, whatever the extension. Cells are 200 wide and 110 high, and one row is
        /// added. Example: PhotovoltaicPower with row 2 and col 7 becomes 4 columns and max(2, 3) +
        /// 1 = 4 rows, so 800 x 440. Returns true even when writing fails; a failure only shows a
        /// message box.
        /// </summary>
        public bool Saver(string path, int row, int col, PictureType pictureType)
        {
            // Scrolls back to the origin so the saved area starts at the diagram's top-left
            // corner.
            dx = 0; dy = 0;
            redraw(true);
            Console.WriteLine("[vectShapes.SaveImage]Row:{0},Col:{1},Height:{2},Width:{3}", row, col, row * 200, col * 200);

            int colCount = col;
            // Transmission and power pictures always use four columns, whatever col says.
            if (pictureType == PictureType.PhotovoltaicTransmission)
            {
                colCount = 4;
            }
            else if (pictureType == PictureType.PhotovoltaicPower)
            {
                colCount = 4;
                row = Math.Max(row, 3);
            }
            else if (pictureType == PictureType.PhotovoltaicPipe)
            {
                // Pipe pictures get at least five rows before the extra row is added.
                row = Math.Max(row, 5);
            }
            else if (pictureType == PictureType.PhotovoltaicBoard)
            {
                // Example: 5 board columns become 7, so the image is 1400 pixels wide.
                colCount = colCount + 2;//出两条线缆的地方
            }
            // One margin row is added after the per-type minimums.
            row++;
            Bitmap bmpNew = new Bitmap(colCount * 200, row * 110);//保存图片的bmp大小，可通过row,col变量动态修改。方框尺寸110*200
            Graphics g = Graphics.FromImage(bmpNew);
            g.InterpolationMode = InterpolationMode.Default;
            g.SmoothingMode = SmoothingMode.Default;
            g.Clear(Color.White);
            // Pixels of bmpNew outside offScreenBmp keep the white from the Clear above.
            g.DrawImageUnscaled(offScreenBmp, 0, 0, colCount * 200, row * 110);
            string path1 = path;
            Boolean isSave = true;
            // An empty or null path skips the write but still returns true.
            if ((path1 != "") && (path1 != null))
            {
                string fileExtName = path1.Substring(path1.LastIndexOf(".") + 1).ToString();
                ImageFormat imgformat = ImageFormat.Jpeg;//图片格式，不需要另存为的图片尽可能保存为jpeg等比较小的图片，因为word中的图片大小有限制
                if (isSave == true)
                {
                    try
                    {
                        // File.Create overwrites any existing file, and the using block closes the
                        // stream even if encoding throws.
                        using (System.IO.FileStream fs = System.IO.File.Create(path1)) bmpNew.Save(fs, imgformat);
                    }
                    catch { MessageBox.Show("保存失败,你还没有截取过图片或已经清空图片!"); }
                }
            }
            return true;
        }
        /// <summary>
        /// Asks for a file name and saves the top-left 600 x 800 area of the front buffer as it
        /// currently is, without resetting the origin or redrawing. The extension chooses jpg, bmp
        /// or gif. Any other extension, including a name with no dot (where the whole path becomes
        /// the "extension"), shows a message and writes nothing. Cancelling the dialog also returns
        /// true.
        /// </summary>
        public bool Saver()
        {
            Bitmap bmpNew = new Bitmap(600, 800);
            Graphics g = Graphics.FromImage(bmpNew);
            g.InterpolationMode = InterpolationMode.Default;
            g.SmoothingMode = SmoothingMode.Default;
            g.Clear(Color.White);
            g.DrawImageUnscaled(offScreenBmp, 0, 0, 600, 800);

            Boolean isSave = true;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Title = "图片保存";
            saveFileDialog1.Filter = "jpeg|*.jpg|bmp|*.bmp|gif|*.gif";
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = saveFileDialog1.FileName.ToString();
                if ((path != "") && (path != null))
                {
                    string fileExtName = path.Substring(path.LastIndexOf(".") + 1).ToString();
                    System.Drawing.Imaging.ImageFormat imgformat = null;
                    if (fileExtName != "")
                    {
                        switch (fileExtName)
                        {
                            case "jpg": imgformat = System.Drawing.Imaging.ImageFormat.Jpeg;
                                break;
                            case "bmp": imgformat = System.Drawing.Imaging.ImageFormat.Bmp;
                                break;
                            case "gif": imgformat = System.Drawing.Imaging.ImageFormat.Gif;
                                break;
                            default: MessageBox.Show("只能存取为: jpg,bmp,gif 格式"); isSave = false;
                                break;
                        }
                    }
                    // Null here only when the name ends in a dot, which leaves an empty extension;
                    // such files are written as JPEG.
                    if (imgformat == null)
                    {
                        imgformat = System.Drawing.Imaging.ImageFormat.Jpeg;
                    }
                    if (isSave == true)
                    {
                        try
                        {
                            bmpNew.Save(path, imgformat);
                        }
                        catch { MessageBox.Show("保存失败,你还没有截取过图片或已经清空图片!"); }
                    }
                }
            }
           
            return true;
        }

        /// <summary>
        /// Paint rebuilds only the front layer from the existing back buffer; after changing
        /// shapes, call redraw(true) so they appear.
        /// </summary>
        private void UserControl1_Paint(object sender, PaintEventArgs e)
        {
            this.redraw(false);
        }
        /// <summary>
        /// With All set, the back buffer is cleared to white and receives the background image,
        /// grid lines and unselected shapes at the current origin and zoom. On every call the front
        /// buffer then receives the back buffer, the selected shapes and any drag outline, and is
        /// drawn onto the control. Mouse moves pass false, so a drag only redoes the cheaper front
        /// layer.
        /// </summary>
        public void redraw(bool All)
        {
            try
            {

                // Snaps the press point and shifts it by the auto-scroll position, adding X and
                // subtracting Y. Example: gridSize 20, startX 47 and no scroll give 40.
                if ((fit2grid) & (this.gridSize > 0))
                {
                    startX = this.gridSize * (startX / this.gridSize) + this.AutoScrollPosition.X;
                    startY = this.gridSize * (startY / this.gridSize) - this.AutoScrollPosition.Y;
                }
                // Draws straight onto the control through CreateGraphics rather than through the
                // Graphics of a Paint event.
                Graphics g = this.CreateGraphics();
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                if (All)
                {
                    Graphics gb = Graphics.FromImage(offScreenBackBmp);
                    gb.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    gb.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    gb.Clear(Color.White);
                    if (BackgroundImage != null)
                        gb.DrawImage(BackgroundImage, 0, 0);

                    // Grid lines are gridSize * Zoom pixels apart and ignore dx and dy, so they
                    // stay put while shapes scroll. Example: width 817, gridSize 20 and zoom 1
                    // give 817 / 20 = 40, and the inclusive loop draws 41 vertical lines.
                    if (this.gridSize > 0)
                    {
                        Pen Pengrid = new Pen(Color.LightGray);
                        int cols = ((int)((this.Width) / (gridSize * this.Zoom)));
                        for (int x = 0; x <= cols; x++)
                        {

                            gb.DrawLine(Pengrid, x * gridSize * this.Zoom, (float)0, x * gridSize * this.Zoom, this.Height);
                        }
                        int rows = ((int)((this.Height) / (gridSize * this.Zoom)));
                        for (int y = 0; y <= rows; y++)
                        {
                            gb.DrawLine(Pengrid, (float)0, y * gridSize * this.Zoom, this.Width, y * gridSize * this.Zoom);
                        }
                        Pengrid.Dispose();

                    }


                    // Selected shapes stay out of the back buffer; they are drawn onto the front
                    // layer, which is rebuilt on every call.
                    s.DrawUnselected(gb, this.dx, this.dy, this.Zoom);
                    gb.Dispose();
                }
                Graphics gf = Graphics.FromImage(offScreenBmp);
                gf.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                gf.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gf.Clear(Color.LightBlue);


                gf.DrawImageUnscaled(offScreenBackBmp, 0, 0);
                s.DrawSelected(gf, this.dx, this.dy, this.Zoom);

                //redraw Selection box
                if ((MouseSx) && (Status == "drawrect"))
                {
                    // While a drawing tool drags, a red dotted outline is drawn: a straight line
                    // for "LI", otherwise a rectangle from the press point to the current point.
                    // Both points are in model units, so the origin is added and the sum zoomed
                    // back to pixels.
                    Pen p1 = new Pen(Color.Red, 1.5f);
                    p1.DashStyle = DashStyle.Dot;
                    p1.StartCap = LineCap.DiamondAnchor;
                    if (Option == "LI")
                    {
                        gf.DrawLine(p1, (startX + this.dx) * this.Zoom, (startY + this.dy) * this.Zoom, (tempX + this.dx) * this.Zoom, (tempY + this.dy) * this.Zoom);

                    }
                    else
                    {
                        gf.DrawRectangle(p1, (startX + this.dx) * this.Zoom, (startY + this.dy) * this.Zoom, (tempX - startX) * this.Zoom, (tempY - startY) * this.Zoom);
                    }
                    p1.Dispose();
                }
                if ((MouseSx) && (Status == "selrect"))
                {
                    // A rubber-band selection gets a green dashed rectangle built the same way.
                    Pen p2 = new Pen(Color.Green, 1.5f);
                    p2.DashStyle = DashStyle.Dash;
                    gf.DrawRectangle(p2, (startX + this.dx) * this.Zoom, (startY + this.dy) * this.Zoom, (tempX - startX) * this.Zoom, (tempY - startY) * this.Zoom);
                    p2.Dispose();
                }
                //redraw Selection box

                g.DrawImageUnscaled(offScreenBmp, 0, this.AutoScrollPosition.Y);
                gf.Dispose();
                g.Dispose();
            }
            catch (Exception ex)
            {
                // Errors show their message in a Yes/No box, and the rest of this redraw is
                // skipped.
                if (MessageBox.Show(ex.Message.ToString() + ",exit or not ?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Stores the press in model units and in raw pixels, then chooses the gesture. Example:
        /// zoom 2, dx -50 and a press at pixel 300 give 300 / 2 - (-50) = 200. A left press in
        /// select mode starts "redim" over a handle and "selrect" elsewhere; other tools start
        /// "drawrect". Other buttons choose the same way without the handle check, leave MouseSx
        /// alone and save the origin.
        /// </summary>
        private void UserControl1_MouseDown(object sender, MouseEventArgs e)
        {
            startX = (int)(e.X / this.Zoom - this.dx);
            startY = (int)(e.Y / this.Zoom - this.dy);
            truestartX = e.X;
            truestartY = e.Y;

            if (e.Button == MouseButtons.Left)
            {
                MouseSx = true;
                switch (Option)
                {
                    case "select":
                        // redimStatus comes from the last hover in MouseMove, so the handle under
                        // the cursor is already known at the press.
                        if (redimStatus != "")
                        {
                            
                            changeStatus("redim");
                        }
                        else 
                        {
                            changeStatus("selrect");
                        }

                        break;
                    default:
                        {
                            changeStatus("drawrect");
                        }
                        break;
                }

            }
            else
            {
                switch (Option)
                {
                    case "select":
                        changeStatus("selrect");
                        break;
                    default:
                        changeStatus("drawrect");
                        break;
                }
                startDX = this.dx;
                startDY = this.dy;
            }
        }

        #region shapes
        /// <summary>
        /// Returns the live collection held in s, so changes made through it appear on the next
        /// redraw.
        /// </summary>
        public Shapes getShapes()
        {
            return s;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public Dictionary<string, Ele> getElementPositonDict()
        {
            return this.ELE_POSITION_DICT;
        }

        /// <summary>
        /// Keys the element as "NodeType-row-col", so Length at (3, 1) becomes "Length-3-1". An
        /// element already stored under that key is first removed from s and from the dictionary,
        /// so a position holds one label. The new element is only recorded here; callers still add
        /// it to s themselves.
        /// </summary>
        public void addToElePositionDict(NodeType nodeType, Position pos, Ele ele)
        {
            string keyStr = nodeType.ToString() + "-" + pos.row + "-" + pos.col;
            if (this.ELE_POSITION_DICT.ContainsKey(keyStr))
            {
                Ele oldEle = this.ELE_POSITION_DICT[keyStr];
                s.removeObject(oldEle);
                this.ELE_POSITION_DICT.Remove(keyStr);
            }
            this.ELE_POSITION_DICT.Add(keyStr, ele);
        }

        /// <summary>
        /// Adds an L-shaped pair of lines: down from (x, y) by gridWidth / 2, then right by the
        /// same amount. With gridWidth 100 and (x, y) = (10, 20) the lines are (10,20)-(10,70) and
        /// (10,70)-(60,70).
        /// </summary>
        public void drawDownCornerLine(BlockNode bNode, int x, int y)
        {
            Linea line1 = new Linea(x, y, x, y + gridWidth / 2);
            Linea line2 = new Linea(x, y + gridWidth / 2, x + gridWidth / 2, y + gridWidth / 2);
            s.addLine(line1, CreationPenColor, CreationPenWidth);
            s.addLine(line2, CreationPenColor, CreationPenWidth);
        }

        /// <summary>
        /// Adds a line of the given length going down from (x, y); a negative length goes up.
        /// </summary>
        public void drawVerticalLine(int x, int y, int length)
        {
            Linea line = new Linea(x, y, x, y + length);
            s.addLine(line, CreationPenColor, CreationPenWidth);
        }

        /// <summary>
        /// Adds a line of the given length going right from (x, y); a negative length goes left.
        /// </summary>
        public void drawHorizentalLine(int x, int y, int length)
        {
            Linea line = new Linea(x, y, x + length, y);
            s.addLine(line, CreationPenColor, CreationPenWidth);
        }

        /// <summary>
        /// The parameter s hides the field, so the collection is reached through this.s.
        /// </summary>
        public void drawLine(Point s, Point e)
        {
            Linea line = new Linea(s.X, s.Y, e.X, e.Y);
            this.s.addLine(line, CreationPenColor, CreationPenWidth);
        }

        /// <summary>
        /// Adds a line built by the caller, such as one carrying a Position and NodeType, with the
        /// current creation pen and width.
        /// </summary>
        public void drawLine(Linea line)
        {
            s.addLine(line, CreationPenColor, CreationPenWidth);
        }

        //画出空间搞定的功能
        public void drawRectangle(Point s, Point e)
        {
            // The parameter s hides the field here too; both corners go to addRect with the
            // creation pen, fill and filled flag.
            this.s.addRect(s.X, s.Y, e.X, e.Y, CreationPenColor, CreationFillColor, CreationPenWidth, CreationFilled);
        }

        /// <summary>
        /// Wraps the text in a new 100-pixel-wide RichTextBox, the form the Shapes text methods
        /// take, and adds a box spanning the two points.
        /// </summary>
        public void drawText(Point s, Point e, string text)
        {
            RichTextBox r = new RichTextBox();
            r.Text = text;
            r.Width = 100;
            this.s.addTextBox(s.X, s.Y, e.X, e.Y, r, CreationPenColor, CreationFillColor, CreationPenWidth, CreationFilled);
        }

        /// <summary>
        /// Adds text at a BoxTesto built by the caller, so the caller sets the box's bounds and any
        /// position or node type it carries.
        /// </summary>
        public void drawText(BoxTesto r, string text)
        {
            RichTextBox myRich = new RichTextBox();
            myRich.Text = text;
            myRich.Width = 100;
            s.addTextBox(r, myRich, CreationPenColor, CreationFillColor, CreationPenWidth, CreationFilled);
        }

        /// <summary>
        /// Same as the overload above, but the given colour is used for both pen and fill.
        /// </summary>
        public void drawText(BoxTesto r, string text, System.Drawing.Color color)
        {
            RichTextBox myRich = new RichTextBox();
            myRich.Text = text;
            myRich.Width = 100;
            s.addTextBox(r, myRich, color, color, CreationPenWidth, CreationFilled);
        }

        /// <summary>
        /// Splits name at its first hyphen: "AB-X-10" gives nickname "AB" and model "X-10". With no
        /// hyphen, IndexOf returns -1, so both the nickname and the model are the whole name.
        /// </summary>
        public void drawImgBox(Point s, Point e, NodeType nodeType, Position pos, String type, string name, Bitmap bp)
        {
            String nickName = name.Split('-')[0];
            String model = name.Substring(name.IndexOf("-") + 1, name.Length - name.IndexOf("-") - 1);
            this.s.addImgBox(nodeType, pos, type, nickName, model, s.X, s.Y, e.X, e.Y, bp, CreationPenColor, CreationPenWidth);
        }



        private void showPhotovoltaicBoard()
        {
            // Scroll ranges grow with the board: 5 per row vertically and 12 per column
            // horizontally, so 4 x 6 panels add 20 and 72.
            this.vScrollBar.Maximum += 5 * rows_photovoltaic_board;
            this.hScrollBar.Maximum += 6 * cols_photovoltaic_board * 2;

            // The board object is built with this control and not stored, so pictureBoard is not
            // set for board pictures.
            PhotovoltaicBoard board = new PhotovoltaicBoard(this, rows_photovoltaic_board, cols_photovoltaic_board, outdoorNode, pvBoardName);
        }

        private void showAirconditionerPowerNet()
        {
            // Fixed growth of 5 on each scroll bar. Drawing starts from the press point, which is
            // still (0, 0) during construction, and the builder is kept for getPictureBoard.
            this.vScrollBar.Maximum += 5;
            this.hScrollBar.Maximum += 5;
            PhotovoltaicPower powerNet = new PhotovoltaicPower(this, blockNodeTable, selectedProjectID);
            powerNet.drawAirconditionerPowerNet(startX, startY);
            this.pictureBoard = powerNet;
        }
        private void showAirconditionerTransmissionPicture()
        {
            // Same fixed scroll growth and start point as the power picture; the builder is kept
            // as pictureBoard.
            this.vScrollBar.Maximum += 5;
            this.hScrollBar.Maximum += 5;
            PhotovoltaicTransmission transmissionNet = new PhotovoltaicTransmission(this, blockNodeTable, "PhotovoltaicTransmission", selectedProjectID);
            transmissionNet.drawAirconditionerTransmissonNet(startX, startY);
            this.pictureBoard = transmissionNet;
        }
        /// <summary>
        /// Set only by the pipe builder; the indoor and outdoor edit methods call its
        /// changeIndoorTypeToCountDict.
        /// </summary>
        private PhotovoltaicPipeLine PHOTOVOLTAIC_PIPELINE;
        /// <summary>
        /// Last builder stored by the power, transmission or pipe method.
        /// </summary>
        private drawPicture pictureBoard;

        private void showAirconditionerPipePicture()
        {
            this.vScrollBar.Maximum += 5;
            this.hScrollBar.Maximum += 5;
            // Also kept as PHOTOVOLTAIC_PIPELINE, which the unit edit methods need.
            PhotovoltaicPipeLine pipeline = new PhotovoltaicPipeLine(this, blockNodeTable, "PhotovoltaicPipeLine", selectedProjectID);
            pipeline.drawAirconditionerPipePicture(startX, startY);
            this.pictureBoard = pipeline;
            this.PHOTOVOLTAIC_PIPELINE = pipeline;
        }

        /// <summary>
        /// Null for board pictures and before any builder has run.
        /// </summary>
        public drawPicture getPictureBoard()
        {
            return this.pictureBoard;
        }


        #endregion

        /// <summary>
        /// With the left button down and a Line or Length element selected, it tracks the drag
        /// point and, during "redim", applies the grabbed handle, then redraws the front layer. The
        /// right button is ignored. In every other case, including left drags of other elements, it
        /// hover-tests the selection frame in select mode, setting redimStatus and the cursor; off
        /// the frame, or with another tool, both are reset.
        /// </summary>
        private void UserControl1_MouseMove(object sender, MouseEventArgs e)
        {
            NodeType nodeType = NodeType.Null;
            if (s.selEle != null)
            {
                nodeType = s.selEle.getNodeType();
            }
            if (e.Button == MouseButtons.Left && (nodeType == NodeType.Line || nodeType == NodeType.Length))
            {
                if (MouseSx)
                {
                    // Unsnapped drag point, before the origin is subtracted below.
                    tempX = (int)(e.X / this.Zoom);
                    tempY = (int)(e.Y / this.Zoom);

                    if ((fit2grid) & (this.gridSize > 0))
                    {
                        // This path snaps before the origin is subtracted, while the resize path
                        // below snaps after; the float quotient is truncated by the int cast.
                        tempX = this.gridSize * ((int)((e.X / this.Zoom) / this.gridSize));
                        tempY = this.gridSize * ((int)((e.Y / this.Zoom) / this.gridSize));
                    }
                    tempX = tempX - this.dx;
                    tempY = tempY - this.dy;

                }
                if (Status == "redim")
                {
                    // Pointer in model units for the resize operations.
                    int redimtempX = (int)(e.X / this.Zoom - this.dx);
                    int redimtempY = (int)(e.Y / this.Zoom - this.dy);
                    int redimStartX = startX;
                    int redimStartY = startY;
                    if ((fit2grid) & (this.gridSize > 0))
                    {
                        redimtempX = this.gridSize * ((int)((e.X / this.Zoom - this.dx) / this.gridSize));
                        redimtempY = this.gridSize * ((int)((e.Y / this.Zoom - this.dy) / this.gridSize));
                        // The press point is snapped the same way, and the selected shapes and the
                        // frame are snapped to the grid before the offset is applied.
                        redimStartX = this.gridSize * (startX / this.gridSize);
                        redimStartY = this.gridSize * (startY / this.gridSize);
                        this.s.Fit2grid(gridSize);
                        this.s.sRec.Fit2grid(gridSize);
                    }
                    // "C" leaves the element in place. "ROT" turns the element and frame toward
                    // the pointer. "ZOOM" acts only on a Group, and the frame takes the group's
                    // resulting factors. Every other code resizes by the offset from press to
                    // pointer: press at 40 and pointer at 100 with "E" pass 60 and "E" to redim.
                    switch (redimStatus)
                    { //BEGIN ALIGN
                        case "C": //HOLD
                            {
                                if ((s.selEle != null) & (s.sRec != null))
                                {

                                }
                            }
                            break;
                        case "ROT":
                            {


                                if ((s.selEle != null) & (s.sRec != null))
                                {
                                    s.selEle.Rotate(redimtempX, redimtempY);
                                    s.sRec.Rotate(redimtempX, redimtempY);

                                }
                            }
                            break;
                        case "ZOOM":
                            {


                                if ((s.selEle != null) & (s.sRec != null))
                                {
                                    if (s.selEle is Group)
                                    {
                                        ((Group)s.selEle).setZoom(redimtempX, redimtempY);
                                        s.sRec.setZoom(((Group)s.selEle).GrpZoomX, ((Group)s.selEle).GrpZoomY);
                                    }


                                }
                            }
                            break;
                        default:
                            {

                                if ((s.selEle != null) & (s.sRec != null))
                                {
                                    s.selEle.redim(redimtempX - redimStartX, redimtempY - redimStartY, redimStatus);
                                    s.sRec.redim(redimtempX - redimStartX, redimtempY - redimStartY, redimStatus);


                                }
                            } break;//END ALIGN
                    }
                }
                // Front layer only; MouseUp rebuilds the back buffer.
                this.redraw(false);
            }
            else if (e.Button == MouseButtons.Right)
            {
                return;
            }
            else
            {
                if (Option == "select")
                {
                    if (s.sRec != null)
                    {
                        string tStatus = s.sRec.isOver((int)(e.X / this.Zoom) - this.dx, (int)(e.Y / this.Zoom - this.dy));
                        // Stored before the switch; the default case clears it again for codes
                        // that have no cursor.
                        redimStatus = tStatus;
                        switch (tStatus)
                        {
                            case "ROT":
                                this.Cursor = Cursors.SizeAll;
                                break;
                            case "C":
                                this.Cursor = Cursors.Hand;
                                break;//ALIGN HOLD
                            case "NW":
                                this.Cursor = Cursors.SizeNWSE;
                                break;
                            case "N":
                                this.Cursor = Cursors.SizeNS;
                                break;
                            case "NE":
                                this.Cursor = Cursors.SizeNESW;
                                break;
                            case "E":
                                this.Cursor = Cursors.SizeWE;
                                break;
                            case "SE":
                                this.Cursor = Cursors.SizeNWSE;
                                break;
                            case "S":
                                this.Cursor = Cursors.SizeNS;
                                break;
                            case "SW":
                                this.Cursor = Cursors.SizeNESW;
                                break;
                            case "W":
                                this.Cursor = Cursors.SizeWE;
                                break;
                            case "ZOOM":
                                this.Cursor = Cursors.SizeNWSE;
                                break; //ALIGN
                            default:
                                this.Cursor = Cursors.Default;
                                redimStatus = "";
                                break;
                        }
                    }
                    else { this.Cursor = Cursors.Default; redimStatus = ""; }
                }
                else
                {
                    this.Cursor = Cursors.Default; redimStatus = "";
                }
            }
        }

        /// <summary>
        /// For the left button, computes the release point, finishes the gesture for the current
        /// tool, ends any move or resize of the selection, reports the selection, rebuilds both
        /// buffers and clears MouseSx. Other buttons only report the selection.
        /// </summary>
        private void UserControl1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // These locals hide the tempX/tempY fields; only the line tool reads them.
                int tempX = (int)(e.X / this.Zoom - this.dx);
                int tempY = (int)(e.Y / this.Zoom - this.dy);
                if ((fit2grid) & (this.gridSize > 0))
                {
                    tempX = this.gridSize * ((int)((e.X / this.Zoom - this.dx) / this.gridSize));
                    tempY = this.gridSize * ((int)((e.Y / this.Zoom - this.dy) / this.gridSize));
                }


                switch (Option)
                {
                    case "select":
                        {
                            // A click selects at the release point, except when a handle drag is
                            // ending.
                            if (Status != "redim")
                                s.click((int)(e.X / this.Zoom - this.dx), (int)(e.Y / this.Zoom - this.dy), r);
                            if (Status == "selrect")
                            {
                                // The rubber band applies only if the pointer moved more than 12
                                // model units right plus down: 10 right and 5 down give 15 and
                                // select the enclosed area. Drags up or left make the sum small or
                                // negative, so only the click selection counts.
                                if ((((e.X / this.Zoom - this.dx) - startX) + ((e.Y / this.Zoom - this.dy) - startY)) > 12) s.multiSelect(startX, startY, (int)(e.X / this.Zoom - this.dx), (int)(e.Y / this.Zoom - this.dy), r);
                            }
                            this.changeStatus("");
                            break;
                        }
                    case "LI":
                        {
                            if (Status == "drawrect")
                            {
                                // Builds the line from the press point to the snapped release
                                // point, tagged Line with the next negative index, adds it and
                                // returns to the select tool.
                                Linea l = new Linea(startX, startY, tempX, tempY, new Position(-1, --LINE_INDEX), NodeType.Line);
                                this.drawLine(l);
                                changeOption("select");
                            }
                            break;
                        }
                    default:
                        {
                            this.changeStatus(""); break;
                        }
                }
                PropertyEventArgs er;
                if (s.selEle != null)
                {
                    // endMove runs only while redimStatus names a handle; the frame's own move or
                    // resize is ended whenever a frame exists.
                    if (this.redimStatus != "")
                    {
                        s.endMove();
                    }

                    if (s.sRec != null)
                    {
                        s.sRec.endMoveRedim();
                    }
                }
                // Selection, redo and undo availability are sent in one event to subscribers.
                er = new PropertyEventArgs(s.getSelectedArray(), s.RedoEnabled(), s.UndoEnabled());
                objectSelected(this, er);

                // Full rebuild, because shapes and selection may have changed and the back buffer
                // holds the unselected ones.
                this.redraw(true);
                MouseSx = false;
            }
            else
            {
                PropertyEventArgs er;
                er = new PropertyEventArgs(s.getSelectedArray(), s.RedoEnabled(), s.UndoEnabled());
                objectSelected(this, er);
            }
        }

        /// <summary>
        /// Acts only in select mode with an element selected. On pipe pictures, Length labels get a
        /// length editor and indoor images get the unit editor. On transmission pictures, Length
        /// labels and Line elements get wiring editors, and controller or remote images get the
        /// controller editors. Other combinations do nothing; Status is cleared afterwards.
        /// </summary>
        private void UserControl1_DoubleClick(object sender, System.EventArgs e)
        {
            switch (Option)
            {
                case "select":
                    if (s.selEle != null)
                    {
                        if (s.selEle is BoxTesto)
                        {
                            if (pictureType == PictureType.PhotovoltaicPipe)
                            {
                                NodeType nodeType = s.selEle.getNodeType();
                                if (nodeType == NodeType.Length)
                                {
                                    
                                    this.Cursor = Cursors.WaitCursor;
                                    RichTextBox editRichBox = new RichTextBox();
                                    editRichBox.Rtf = ((BoxTesto)s.selEle).rtf;
                                    String unitValue = "m";
                                    // The unit suffix follows the global setting: "ft" for British
                                    // units, otherwise "m".
                                    if (fennoVex.Init.UNIT == fennoVex.Init.UNIT_BRITISH)
                                    {
                                        unitValue = "ft";
                                    }
                                    EditLengthForm form = new EditLengthForm(editRichBox.Text, unitValue);
                                    form.ShowDialog();
                                    double length = form.getLength();
                                    // A returned length of 0 counts as no change and leaves the
                                    // label as it is.
                                    if (length != 0)
                                    {
                                        Point startPoint = new Point(s.selEle.getX(), s.selEle.getY());
                                        Point endPoint = new Point(s.selEle.getX1(), s.selEle.getY1());
                                        // A new label with the old bounds and position replaces
                                        // the old one, the project's line table gets the value,
                                        // and the text reads, for example, "12.5m".
                                        BoxTesto r = new BoxTesto(s.selEle.getX(), s.selEle.getY(), s.selEle.getX1(), s.selEle.getY1(), s.selEle.getPos(), NodeType.Length);
                                        this.addToElePositionDict(NodeType.Length, s.selEle.getPos(), r);
                                        refreshLineLength(r.getPos(), length);
                                        this.drawText(r, length.ToString() + unitValue);
                                    }
                                    this.Cursor = Cursors.Arrow;
                                }
                            }
                            else if (pictureType == PictureType.PhotovoltaicTransmission)
                            {
                                NodeType nodeType = s.selEle.getNodeType();
                                if (nodeType == NodeType.Length)
                                {
                                    Position pos = s.selEle.getPos();
                                    RichTextBox editRichBox = new RichTextBox();
                                    editRichBox.Rtf = ((BoxTesto)s.selEle).rtf;
                                    //外机与控制器或者遥控器之间的连接线类似：2*315米
                                    if (pos.row == 0 && pos.col == 1)
                                    {
                                        // Position (0, 1) is the outdoor-unit cable and opens the
                                        // ODU wiring form; every other Length label opens the
                                        // controller form. Each gets the label's centre point.
                                        this.changeODUWiring(EditWireFormODU.getClassName(), editRichBox.Text, pos, nodeType, new Point((s.selEle.getX() + s.selEle.getX1()) / 2, (s.selEle.getY() + s.selEle.getY1()) / 2));
                                    }
                                    else
                                    {
                                        this.changeControllerWiring(EditWireFormController.getClassName(), editRichBox.Text, pos, nodeType, new Point((s.selEle.getX() + s.selEle.getX1()) / 2, (s.selEle.getY() + s.selEle.getY1()) / 2));
                                    }
                                }
                            }

                        }
                        else if (s.selEle is ImgBox)
                        {
                            if (pictureType == PictureType.PhotovoltaicPipe)
                            {
                                NodeType nodeType = s.selEle.getNodeType();
                                if (nodeType == NodeType.Indoor)
                                {//室内机双击
                                    // Indoor images open the indoor unit editor; outdoor and
                                    // branch images currently have empty branches.
                                    changeIndoorUnit();
                                }
                                else if (nodeType == NodeType.Outdoor)
                                {//外机双击
                                }
                                else if (nodeType == NodeType.Branch)
                                {//分歧管双击
                                }
                            }
                            else if (pictureType == PictureType.PhotovoltaicTransmission)
                            {
                                NodeType nodeType = s.selEle.getNodeType();
                                if (nodeType == NodeType.Contoroller)
                                {//控制器双击
                                    // Controller images pass their nickname to the controller
                                    // editor; remote controllers use their own editor below.
                                    this.changeController(s.selEle.getNickName());
                                }
                                else if (nodeType == NodeType.TeleController)
                                {//控制
                                    this.changeTeleController(s.selEle.getNickName());
                                }
                            }
                        }
                        else if (s.selEle is Linea)
                        {
                            if (pictureType == PictureType.PhotovoltaicTransmission)
                            {
                                NodeType nodeType = s.selEle.getNodeType();
                                Position pos = s.selEle.getPos();
                                Point point = new Point((s.selEle.getX() + s.selEle.getX1()) / 2, (s.selEle.getY() + s.selEle.getY1()) / 2);
                                if (nodeType == NodeType.Line)
                                {
                                    // A plain Line on a transmission picture opens the controller
                                    // wiring form starting from "3m"; the new label is then placed
                                    // near the line's midpoint.
                                    this.changeControllerWiring(EditWireFormController.getClassName(), "3m", pos, NodeType.Line, point);
                                }
                            }
                        }
                    }
                    this.changeStatus("");
                    break;
            }
        }



        /// <summary>
        /// Writes the length into this project's line table at the element's position, creating the
        /// LineInfo if the cell is empty. Position (0, 1) is stored under (0, 0). Any exception,
        /// such as a missing project or an index outside the table, is caught and the update is
        /// dropped.
        /// </summary>
        private void refreshLineLength(Position pos, double length)
        {
            try
            {
                Console.WriteLine("Refresh pos[{0},{1}] length:{2}", pos.row, pos.col, length);
                if (pos.row == 0 && pos.col == 1)
                {
                    pos = new Position(0, 0);
                }
                LineInfo info = PhotovoltaicPipeForm.lineNodeTableList[this.selectedProjectID][pos.row, pos.col];
                if (info != null)
                {//已经设置长度
                    info.length = length;
                    Console.WriteLine("NewLine info:{0}", info);
                }
                else
                {//将长度赋值给线路块
                    PhotovoltaicPipeForm.lineNodeTableList[this.selectedProjectID][pos.row, pos.col] = new LineInfo(length, pos, NodeType.Length);
                }
            }
            catch (Exception e)
            {
                Exception outerException = e.GetBaseException();
            }
        }

        /// <summary>
        /// After the modal dialog, a result holding both "name" and "picture" renames the selected
        /// image, swaps its bitmap and replaces its caption with a new box at the old caption's
        /// bounds, keyed under TeleController at the same position. A null result, or one missing
        /// either key, changes nothing. The old caption has to be in ELE_POSITION_DICT, because the
        /// dictionary indexer throws KeyNotFoundException otherwise.
        /// </summary>
        private void changeTeleController(string controllerName)
        {
            EditTeleController form = new EditTeleController(controllerName);
            form.ShowDialog();
            Dictionary<string, object> changedMsg = form.getSelectedControllerInfo();
            if (changedMsg != null)
            {
                if (changedMsg.ContainsKey("name") && changedMsg.ContainsKey("picture"))
                {
                    string name = (string)changedMsg["name"];
                    Bitmap bp = (Bitmap)changedMsg["picture"];
                    s.selEle.setNickName(name);
                    ((ImgBox)s.selEle).Load_IMG(bp);

                    Position pos = s.selEle.getPos();
                    String keyStr = NodeType.TeleController + "-" + pos.row + "-" + pos.col;
                    BoxTesto formBoxTesto = (BoxTesto)ELE_POSITION_DICT[keyStr];
                    BoxTesto newBoxTesto = new BoxTesto(formBoxTesto.getX(), formBoxTesto.getY(), formBoxTesto.getX1(), formBoxTesto.getY1());
                    newBoxTesto.setNickName(name);
                    RichTextBox myRich = new RichTextBox();
                    myRich.Text = name;
                    addToElePositionDict(NodeType.TeleController, pos, newBoxTesto);
                    s.addTextBox(newBoxTesto, myRich, CreationPenColor, CreationFillColor, CreationPenWidth, CreationFilled);
                }
            }
        }
        /// <summary>
        /// Same steps as changeTeleController, with the caption keyed under NodeType.Contoroller.
        /// </summary>
        private void changeController(string controllerName)
        {
            EditController form = new EditController(controllerName);
            form.ShowDialog();
            Dictionary<string, object> changedMsg = form.getSelectedControllerInfo();
            if (changedMsg != null)
            {
                if (changedMsg.ContainsKey("name") && changedMsg.ContainsKey("picture"))
                {
                    string name = (string)changedMsg["name"];
                    Bitmap bp = (Bitmap)changedMsg["picture"];
                    s.selEle.setNickName(name);
                    ((ImgBox)s.selEle).Load_IMG(bp);

                    Position pos = s.selEle.getPos();
                    String keyStr = NodeType.Contoroller + "-" + pos.row + "-" + pos.col;
                    BoxTesto formBoxTesto = (BoxTesto)ELE_POSITION_DICT[keyStr];
                    BoxTesto newBoxTesto = new BoxTesto(formBoxTesto.getX(), formBoxTesto.getY(), formBoxTesto.getX1(), formBoxTesto.getY1());
                    newBoxTesto.setNickName(name);
                    RichTextBox myRich = new RichTextBox();
                    myRich.Text = name;
                    addToElePositionDict(NodeType.Contoroller, pos, newBoxTesto);
                    s.addTextBox(newBoxTesto, myRich, CreationPenColor, CreationFillColor, CreationPenWidth, CreationFilled);
                }
            }
        }
        //编辑外机线缆
        private void changeODUWiring(string formType, string text, Position pos, NodeType nodeType, Point point)
        {
            // Passes everything on unchanged; the form type string already chooses the ODU form
            // inside changeControllerWiring.
            this.changeControllerWiring(formType, text, pos, nodeType, point);
        }
        //编辑控制器线缆
        private void changeControllerWiring(string formType, string text, Position pos, NodeType nodeType, Point point)
        {
            // Opens the wiring form named by formType and reads back "length" (double) and
            // "diameter" (string). It then replaces the label at "Length-row-col" with text such
            // as "25m,<diameter>" or "25ft,<diameter>". For a Length label the new box copies the
            // old bounds; for a Line it runs from 20 left to 30 right of the midpoint and 20 down
            // from it. Any other node type throws. A null or empty result changes nothing.
            Dictionary<string, object> wireMsg = new Dictionary<string, object>();

            if (formType.Contains("EditWireFormController"))
            {
                EditWireFormController form = new EditWireFormController(text);
                form.ShowDialog();
                wireMsg = form.getWireMsg();
            }
            else if (formType.Contains("EditWireFormODU"))
            {
                EditWireFormODU form = new EditWireFormODU(text);
                form.ShowDialog();
                wireMsg = form.getWireMsg();
            }

            if (wireMsg != null && wireMsg.Count != 0)
            {
                double length = (double)wireMsg["length"];
                String type = (string)wireMsg["diameter"];
                //删掉之前的线 且重新设置长度
                Console.WriteLine("Wire length:{0},diameter:{1}", length, type);
                //修改前的线缆BoxTesto

                String keyStr;
                keyStr = keyStr = NodeType.Length + "-" + pos.row + "-" + pos.col;
                BoxTesto oldTestText = null;
                if (nodeType == NodeType.Length)
                {//线缆框
                    if (ELE_POSITION_DICT.ContainsKey(keyStr))
                    {
                        BoxTesto boxTesto = (BoxTesto)ELE_POSITION_DICT[keyStr];
                        oldTestText = new BoxTesto(boxTesto.getX(), boxTesto.getY(), boxTesto.getX1(), boxTesto.getY1(), pos, NodeType.Length);
                    }
                }
                else if (nodeType == NodeType.Line)
                {//线缆
                    oldTestText = new BoxTesto(point.X - 20, point.Y, point.X + 30, point.Y + 20, new Position(pos.row, pos.col), NodeType.Length);
                }
                else
                {
                    Console.WriteLine("Unknown NodeType:{0}", nodeType);
                    throw new Exception("Unknown NodeType");
                }
                //修改后的线缆BoxTesto
                RichTextBox myRich = new RichTextBox();
                
                if (fennoVex.Init.UNIT == fennoVex.Init.UNIT_INTERNATIONVER)
                {
                    myRich.Text = (length.ToString() + "m" + "," + type);
                }
                else if (fennoVex.Init.UNIT == fennoVex.Init.UNIT_BRITISH)
                {
                    myRich.Text = (length.ToString() + "ft" + "," + type);
                }
                this.addToElePositionDict(NodeType.Length, pos, oldTestText);
                s.addTextBox(oldTestText, myRich, CreationPenColor, CreationFillColor, CreationPenWidth, CreationFilled);
            }
            else
            {
                Console.WriteLine("Wire msg is null....");
            }

        }

        /// <summary>
        /// Opens the outdoor model dialog. On a result, it sets the model, relabels the position as
        /// "nickname-model", and builds a new outdoor BlockNode keeping nickname, position, child
        /// rows and capacity. That node goes into the project table and into OUTDOOR_LIST, and the
        /// pipeline's model counts move from oldModel to model. OUTDOOR_LIST is indexed by the
        /// element's row, so entry r has to be the outdoor unit of row r.
        /// </summary>
        private void changeOutdoorUnit()
        {
            //改变之前的型号名称
            String oldModel = s.selEle.getModel();
            EditOutdoorUnit form = new EditOutdoorUnit(s.selEle.getModel(), pictureType);
            form.ShowDialog();
            //之后的型号名称
            Dictionary<string, string> changedMsg = form.GetSelectedOutdoorInfo();
            if (changedMsg != null)
            {
                string model = changedMsg["model"];
                string displayName = changedMsg["rated_cooling"];
                s.selEle.setModel(model);
                //重新绘制外机
                Position pos = s.selEle.getPos();
                String keyStr = NodeType.Outdoor + "-" + pos.row + "-" + pos.col;
                BoxTesto formBoxTesto = (BoxTesto)ELE_POSITION_DICT[keyStr];
                BoxTesto newBoxTesto = new BoxTesto(formBoxTesto.getX(), formBoxTesto.getY(), formBoxTesto.getX1(), formBoxTesto.getY1(), pos, NodeType.Outdoor);
                RichTextBox myRich = new RichTextBox();
                String oldOutdoorDisplayName = formBoxTesto.getName();
                myRich.Text = blockNodeTable[pos.row, pos.col].getNickName() + "-" + model;
                this.addToElePositionDict(NodeType.Outdoor, pos, newBoxTesto);
                s.addTextBox(newBoxTesto, myRich, CreationPenColor, CreationFillColor, CreationPenWidth, CreationFilled);
                BlockNode oldOutdoorNode = blockNodeTable[pos.row, pos.col];
                BlockNode newOutdoorNode = new BlockNode(blockNodeTable[pos.row, pos.col].getNickName() + "-" + model, NodeType.Outdoor, NodeSystem.Photovoltaic, null, pos, oldOutdoorNode.getChildRows());
                newOutdoorNode.setCapacity(oldOutdoorNode.getCapacity());
                PhotovoltaicPipeForm.resetBlockNode(pos, newOutdoorNode, this.selectedProjectID);
                //修改当前的外机OusdoorNode到给定的外机表中去
                this.OUTDOOR_LIST[pos.row] = newOutdoorNode;
                //修改台账
                this.PHOTOVOLTAIC_PIPELINE.changeIndoorTypeToCountDict(pos, model, oldModel);
            }
        }
        //双击或者更换型号
        private void changeIndoorUnit()
        {
            //改变之前的型号名称
            String oldModel = s.selEle.getModel();
            // The dialog gets the selected element and both unit lists. A non-empty result with a
            // non-empty type and model renames, remodels and re-images the element and replaces
            // its caption with "nickname\nmodel", split at the first hyphen. It then builds an
            // indoor BlockNode keeping father, cooling and allocated load with the new
            // deltaHeight, stores it in the project table, puts it into INDOOR_LIST and updates
            // the pipeline's model counts.
            EditPhotovoltaicIndoorUnit form = new EditPhotovoltaicIndoorUnit(s.selEle, this.INDOOR_LIST, this.OUTDOOR_LIST, selectedProjectID);
            form.ShowDialog();
            Dictionary<string, object> changedMsg = form.getChangedIndoorMsg();
            if (changedMsg != null && changedMsg.Count != 0)
            {
                string name = (string)changedMsg["name"];
                string type = (string)changedMsg["type"];
                string model = (string)changedMsg["model"];
                Bitmap bp = (Bitmap)changedMsg["picture"];
                double deltaHeight = (double)changedMsg["deltaHeight"];
                if (type != "" && model != "")
                {
                    s.selEle.setName(name);
                    s.selEle.setModel(model);
                    s.selEle.setType(type);
                    ((ImgBox)s.selEle).Load_IMG(bp);
                    //重新绘制编辑后的室内机
                    Position pos = s.selEle.getPos();
                    String keyStr = NodeType.Indoor + "-" + pos.row + "-" + pos.col;
                    BoxTesto formBoxTesto = (BoxTesto)ELE_POSITION_DICT[keyStr];
                    BoxTesto newBoxTesto = new BoxTesto(formBoxTesto.getX(), formBoxTesto.getY(), formBoxTesto.getX1(), formBoxTesto.getY1());
                    RichTextBox myRich = new RichTextBox();
                    //EDIT INDOORUNIT'SNICKNAME IN BLOCKNODE
                    String nickName = name.Split('-')[0];
                    String modelName = name.Substring(name.IndexOf("-") + 1, name.Length - name.IndexOf("-") - 1);
                    myRich.Text = nickName + "\n" + modelName;

                    this.addToElePositionDict(NodeType.Indoor, pos, newBoxTesto);
                    s.addTextBox(newBoxTesto, myRich, CreationPenColor, CreationFillColor, CreationPenWidth, CreationFilled);
                    //重新设置editPipeLine中的blockNodeTable中对应的内机信息，重新查看下载系统图和可视化下载图时，可以自动显示编辑后的内机
                    //修改完成后重新new一个内机，将旧的NodeType保留
                    BlockNode oldIndoorNode = blockNodeTable[pos.row, pos.col];
                    BlockNode newIndoorNode = new BlockNode(name, NodeType.Indoor, NodeSystem.Photovoltaic, oldIndoorNode.father, pos, null);
                    newIndoorNode.deltaHeight = deltaHeight;
                    newIndoorNode.cooling = oldIndoorNode.cooling;
                    newIndoorNode.allocatedLoad = oldIndoorNode.allocatedLoad;
                    PhotovoltaicPipeForm.resetBlockNode(pos, newIndoorNode, this.selectedProjectID);
                    //修改当前的内机indoorNode到给定的内机表中去
                    int indoorIndex = this.INDOOR_LIST.IndexOf(oldIndoorNode);
                    // A node not found in the list (index -1) leaves INDOOR_LIST unchanged.
                    if (indoorIndex >= 0)
                    {
                        this.INDOOR_LIST[indoorIndex] = newIndoorNode;
                    }
                    //修改台账
                    this.PHOTOVOLTAIC_PIPELINE.changeIndoorTypeToCountDict(pos, model, oldModel);
                }
            }
        }


        /// <summary>
        /// Disposes both buffers and replaces them with fixed MAX_WIDTH x MAX_HEIGHT bitmaps (2000
        /// x 3000 by default), whatever the new control size.
        /// </summary>
        private void vectShapes_Resize(object sender, EventArgs e)
        {
            if (offScreenBackBmp != null) offScreenBackBmp.Dispose();
            if (offScreenBmp != null) offScreenBmp.Dispose();
            offScreenBackBmp = new System.Drawing.Bitmap(MAX_WIDTH, MAX_HEIGHT);
            offScreenBmp = new System.Drawing.Bitmap(MAX_WIDTH, MAX_HEIGHT);
            // The new back buffer is empty: draw the shapes into it again (as vectShapes does).
            if (s != null)
            {
                redraw(true);
            }
        }

        /// <summary>
        /// Moves the vertical origin 20 units per scroll step, in the direction given by direction,
        /// then keeps dy within [-MAX_HEIGHT, 0] and rebuilds. Example: dy -100, 3 steps, direction
        /// false gives -160. With gridSize 50 that snaps to 50 * (-160 / 50) = -150, and dx is
        /// reset to 0.
        /// </summary>
        public void BackGroundVMove(object sender, ScrollEventArgs e, int deltaSpace, bool direction)
        {
            if (direction)
            {
                this.dy += deltaSpace * 20;
            }
            else
            {
                this.dy -= deltaSpace * 20;
            }
            if ((fit2grid) & (this.gridSize > 0))
            {
                this.dx = 0;
                this.dy = this.gridSize * (this.dy / this.gridSize);
            }
            if (this.dy > 0)
            {
                this.dy = 0;
            }
            if (this.dy < -MAX_HEIGHT)
            {
                this.dy = -MAX_HEIGHT;
            }
            redraw(true);
        }
        /// <summary>
        /// Horizontal counterpart: 20 units per step and dx kept within [-MAX_WIDTH, 0]. With
        /// snapping on, dy is reset to 0, so scrolling one axis sends the other back to its start.
        /// </summary>
        public void BackGroundHMove(object sender, ScrollEventArgs e, int deltaSpace, bool direction)
        {
            if (direction)
            {
                this.dx += deltaSpace * 20;
            }
            else
            {
                this.dx -= deltaSpace * 20;
            }
            if ((fit2grid) & (this.gridSize > 0))
            {
                this.dy = 0;
                this.dx = this.gridSize * (this.dx / this.gridSize);
            }
            if (this.dx > 0)
            {
                this.dx = 0;
            }
            if (this.dx < -MAX_WIDTH)
            {
                this.dx = -MAX_WIDTH;
            }
            redraw(true);
        }

        //BEGIN ALIGN
        public bool UndoEnabled()
        {
            return s.UndoEnabled();
        }
        public bool RedoEnabled()
        {
            return s.RedoEnabled();
        }
        /// <summary>
        /// Clears the selection after stepping back, then rebuilds both buffers.
        /// </summary>
        public void Undo()
        {
            s.Undo();
            s.deSelect();
            redraw(true);
        }
        /// <summary>
        /// Clears the selection after stepping forward, then rebuilds both buffers.
        /// </summary>
        public void Redo()
        {
            s.Redo();
            s.deSelect();
            redraw(true);
        }
        /// <summary>
        /// Removes the selected elements from s, then rebuilds both buffers.
        /// </summary>
        public void rmSelected()
        {
            s.rmSelected();
            redraw(true);
        }
        public void cpSelected()
        {
            // Duplicates the selection through CopyMultiSelected with the arguments 25 and 15,
            // then rebuilds both buffers.
            s.CopyMultiSelected(25, 15);
            redraw(true);
        }
        //END ALIGN

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets auto-scroll, auto-size, drop support and an initial size of 817 x 545, and wires
        /// the Paint, DoubleClick, mouse and Resize handlers to this control.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AllowDrop = true;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Name = "vectShapes";
            this.Size = new System.Drawing.Size(817, 545);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UserControl1_Paint);
            this.DoubleClick += new System.EventHandler(this.UserControl1_DoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.Resize += new System.EventHandler(this.vectShapes_Resize);
            this.ResumeLayout(false);
        }

    }
}
