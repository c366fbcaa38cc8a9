/*
 * Hosts a WinForms canvas that draws one of three heat-recovery diagrams (pipe, transmission or
 * power) from a grid of BlockNode cells and lets the user select, drag, resize and annotate what
 * is drawn. The constructor stores the scroll bars, node table, picture type and project id,
 * splits the table into indoor and outdoor lists, then hands this control to a drawing object from
 * fennoVex.drawPicture. Rendering is double-buffered: redraw(true) rebuilds a background bitmap
 * with the grid and unselected shapes, and redraw(false) only lays the selection and the rubber
 * band over it. The mouse handlers share startX/startY, tempX/tempY, MouseSx, Status, Option and
 * redimStatus, so a press, its moves and its release must come in that order. Double-click opens
 * edit dialogs whose results replace labels kept in ELE_POSITION_DICT under "NodeType-row-col"
 * keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using fennoVex.drawPicture;
using fennoVex;
using WindowsApplication1.util;

namespace WindowsApplication1
{
    public class vectShapes_heatrecovery : System.Windows.Forms.UserControl
    {
        #region Global Variables
        /// <summary>
        /// Current drag mode, set on mouse-down and cleared on release: "" when idle, "selrect" for
        /// a selection box, "drawrect" for a drawing rubber band, and "redim" when a handle of the
        /// selection is being dragged.
        /// </summary>
        private string Status;
        /// <summary>
        /// Active tool. Only "select" and "LI" have their own branches; MouseDown treats any other
        /// value as a drawing tool.
        /// </summary>
        public string Option;
        /// <summary>
        /// The buffers are rebuilt at MAX_WIDTH x MAX_HEIGHT on every resize, and the scroll
        /// handlers keep dy in [-MAX_HEIGHT, 0].
        /// </summary>
        public int MAX_HEIGHT = 3000;
        public int MAX_WIDTH = 2000;
        /// <summary>
        /// Mouse-down point in canvas units: the pixel divided by Zoom, minus the origin.
        /// </summary>
        private int startX = 0;
        private int startY = 0;
        /// <summary>
        /// Name of the selection handle under the cursor, as returned by isOver while hovering in
        /// select mode. A non-empty value turns the next left press into "redim".
        /// </summary>
        string redimStatus = "";
        private float _Zoom = 1f;
        /// <summary>
        /// Canvas origin offsets. They are added to canvas coordinates before scaling by Zoom, and
        /// the scroll handlers keep them at zero or below.
        /// </summary>
        private int _dx = 0;
        private int _dy = 0;
        private int startDX = 0;
        private int startDY = 0;
        private int truestartX = 0;
        private int truestartY = 0;
        /// <summary>
        /// 0 disables both the grid lines and all snapping.
        /// </summary>
        public int _gridSize = 0;
        public bool fit2grid = true;
        private Shapes s;
        /// <summary>
        /// offScreenBmp holds the finished frame. offScreenBackBmp holds the background layer,
        /// which redraw(false) reuses without redrawing it.
        /// </summary>
        Bitmap offScreenBmp;
        Bitmap offScreenBackBmp;
        /// <summary>
        /// True from a left press until the matching left release. While it is true, redraw draws
        /// the rubber band.
        /// </summary>
        private bool MouseSx = false;
        private Anteprima AnteprimaFrm;
        private richForm2 editorFrm;
        public RichTextBox r;
        public Color CreationPenColor;
        public float CreationPenWidth;
        public Color CreationFillColor;
        public bool CreationFilled;
        /// <summary>
        /// Current drag point in canvas units. It is the far corner of the rubber band.
        /// </summary>
        private int tempX = 0;
        private int tempY = 0;
        private VScrollBar vScrollBar;
        private HScrollBar hScrollBar;
        private BlockNode[,] blockNodeTable;
        private Init.PictureType pictureType;
        int selectedProjectID;
        /// <summary>
        /// Decremented before each line the user draws, so those lines get positions (-1, -1), (-1,
        /// -2) and so on.
        /// </summary>
        int LINE_INDEX = 0;

        // 控制图片的宽度
        private int gridWidth = 100;
        private int gridHeight = 100;

        /// <summary>
        /// Filled in row-major order by initIndoorAndOutdoor. changeOutdoorUnit indexes
        /// OUTDOOR_LIST by the node's row.
        /// </summary>
        private System.Collections.Generic.List<BlockNode> INDOOR_LIST = new System.Collections.Generic.List<BlockNode>();
        private System.Collections.Generic.List<BlockNode> OUTDOOR_LIST = new System.Collections.Generic.List<BlockNode>();
        /// <summary>
        /// Set only when the pipe picture is shown. changeOutdoorUnit and changeIndoorUnit call it
        /// without a null check.
        /// </summary>
        private fennoVex.drawPicture.HeatRecoveryPipeLine HEATRECOVERY_PIPELINE;
        /// <summary>
        /// Maps "NodeType-row-col", for example "Indoor-2-3", to the label element drawn for that
        /// cell. addToElePositionDict keeps at most one element per key.
        /// </summary>
        private Dictionary<String, Ele> ELE_POSITION_DICT = new Dictionary<String, Ele>();

        private fennoVex.drawPicture.drawPicture pictureBoard;

        /// <summary>
        /// Invoked directly by changeOption and UserControl1_MouseUp, so a handler must be attached
        /// before the user interacts.
        /// </summary>
        public event OptionChanged optionChanged;
        public event ObjectSelected objectSelected;

        private System.ComponentModel.IContainer components = null;
        #endregion Global Variables
        #region Init
        /// <summary>
        /// The order matters. The node lists must be filled before showPicture hands the table to a
        /// drawing object.
        /// </summary>
        public vectShapes_heatrecovery(VScrollBar vScrollBar, HScrollBar hScrollBar, BlockNode[,] blockNodeTable, Init.PictureType pictureType, int projectID)
        {
            // InitializeComponent sets Size and wires the handlers, and myInit sizes both
            // off-screen bitmaps from Width and Height, so it must come first.
            InitializeComponent();
            this.vScrollBar = vScrollBar;
            this.hScrollBar = hScrollBar;
            this.pictureType = pictureType;
            this.selectedProjectID = projectID;
            myInit();
            this.Dock = System.Windows.Forms.DockStyle.None;

            initIndoorAndOutdoor(blockNodeTable);
            showPicture();
        }

        /// <summary>
        /// Rebuilds both lists from the table and keeps the table for later edits. Clearing first
        /// stops a second call from adding every node twice. Cells of any type other than Outdoor
        /// or Indoor are skipped.
        /// </summary>
        public void initIndoorAndOutdoor(BlockNode[,] bNodeTable)
        {
            this.blockNodeTable = bNodeTable;
            OUTDOOR_LIST.Clear();
            INDOOR_LIST.Clear();
            int row = blockNodeTable.GetLength(0);
            int col = blockNodeTable.GetLength(1);
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    // Every cell is dereferenced, so the table must contain no null entries.
                    BlockNode bn = blockNodeTable[i, j];
                    if (bn.type == NodeType.Outdoor)
                    {
                        OUTDOOR_LIST.Add(bn);
                    }
                    else if (bn.type == NodeType.Indoor)
                    {
                        INDOOR_LIST.Add(bn);
                    }
                }
            }
        }

        /// <summary>
        /// Any other picture type draws nothing and leaves pictureBoard null.
        /// </summary>
        private void showPicture()
        {
            if (this.pictureType == Init.PictureType.HeatRecoveryPipe)
            {
                showAirconditionerPipePicture();
            }
            else if (this.pictureType == Init.PictureType.HeatRecoveryTransmission)
            {
                showAirconditionerTransmissionPicture();
            }
            else if (this.pictureType == Init.PictureType.HeatRecoveryPower)
            {
                showAirconditionerPowerNet();
            }
        }

        /// <summary>
        /// Values below zero are ignored, but the canvas is still redrawn.
        /// </summary>
        [Category("  ")]
        [Description("Grid Size")]
        public int gridSize
        {
            get
            {
                return _gridSize;
            }
            set
            {
                if (value >= 0)
                    _gridSize = value;
                if (_gridSize > 0)
                {
                    // Integer division snaps the origin toward zero to a multiple of the grid. For
                    // example, dx = -130 with grid 50 gives -130 / 50 = -2, so dx becomes -100.
                    dx = _gridSize * (dx / _gridSize);
                    dy = _gridSize * (dy / _gridSize);
                }
                redraw(true);
            }
        }

        /// <summary>
        /// Zero or negative values reset the zoom to 1. Each assignment rebuilds the background.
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
                    redraw(true);
                }
                else
                {
                    _Zoom = 1;
                    redraw(true);
                }
            }
        }

        /// <summary>
        /// The setter does not redraw, so callers call redraw themselves after moving the origin.
        /// </summary>
        [Category("  ")]
        [Description("Canvas OriginX")]
        public int dx
        {
            get { return _dx; }
            set { _dx = value; }
        }

        [Category("  ")]
        [Description("Canvas OriginY")]
        public int dy
        {
            get { return _dy; }
            set { _dy = value; }
        }

        /// <summary>
        /// Starts in select mode with black, one-pixel, unfilled creation styles. The bitmaps match
        /// the control's size for now; vectShapes_Resize later replaces them with MAX_WIDTH x
        /// MAX_HEIGHT ones.
        /// </summary>
        private void myInit()
        {
            changeStatus("");
            Option = "select";
            s = new Shapes();
            editorFrm = new richForm2();
            r = editorFrm.richTextBox1;
            this.CreationPenColor = Color.Black;
            this.CreationPenWidth = 1f;
            this.CreationFillColor = Color.Black;
            this.CreationFilled = false;
            offScreenBackBmp = new Bitmap(this.Width, this.Height);
            offScreenBmp = new Bitmap(this.Width, this.Height);
        }

        private void changeStatus(string s)
        {
            Status = s;
        }

        /// <summary>
        /// Unlike changeStatus, this raises optionChanged so the host can follow tool changes.
        /// </summary>
        private void changeOption(string s)
        {
            Option = s;
            OptionEventArgs oe = new OptionEventArgs(this.Option);
            optionChanged(this, oe);
        }

        public void anteprimaStampa(float zoom)
        {
            InitializePrintPreviewControl(zoom);
        }

        /// <summary>
        /// Deselects first, then builds a new preview form on every call, attaches the page handler
        /// to its document and shows it modally.
        /// </summary>
        private void InitializePrintPreviewControl(float zoom)
        {
            s.deSelect();
            AnteprimaFrm = new Anteprima();
            AnteprimaFrm.PrintPreviewControl1.Name = "Preview";
            AnteprimaFrm.PrintPreviewControl1.Document = AnteprimaFrm.docToPrint;
            AnteprimaFrm.PrintPreviewControl1.Zoom = zoom;
            AnteprimaFrm.PrintPreviewControl1.Document.DocumentName = "Preview";
            AnteprimaFrm.PrintPreviewControl1.UseAntiAlias = true;
            AnteprimaFrm.docToPrint.PrintPage +=
                new System.Drawing.Printing.PrintPageEventHandler(this.docToPrint_PrintPage);
            AnteprimaFrm.ShowDialog();
        }

        /// <summary>
        /// Prints at origin (0, 0) and scale 1, whatever the current dx, dy and Zoom are.
        /// </summary>
        private void docToPrint_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics gra = e.Graphics;
            if (this.BackgroundImage != null)
                gra.DrawImage(this.BackgroundImage, 0, 0);
            s.Draw(gra, 0, 0, 1);
            gra.Dispose();
        }
        #endregion Init
        #region IMAGE
        /// <summary>
        /// Moves the origin to (0, 0) and rebuilds the buffers so that the picture starts at the
        /// top-left of offScreenBmp. It then copies a region sized from the grid into a new bitmap
        /// and writes it as JPEG to path. A failure shows a message box, and the method returns
        /// true either way.
        /// </summary>
        public bool Saver(string path, int row, int col, Init.PictureType pictureType)
        {
            this.dx = 0;
            this.dy = 0;
            this.redraw(true);

            // Cells are 200 x 110 pixels. The transmission and power pictures are always 4 cells
            // wide, and their minimum height depends on the type. For example, a pipe picture with
            // col 5 and row 3 gets row = max(3, 6) + 1 = 7, which gives a 1000 x 770 image.
            int net_width = col;
            if (pictureType == Init.PictureType.HeatRecoveryTransmission)
            {
                net_width = 4;
            }
            else if (pictureType == Init.PictureType.HeatRecoveryPower)
            {
                net_width = 4;
                row = Math.Max(row, 3);
            }
            else if (pictureType == Init.PictureType.HeatRecoveryPipe)
            {
                row = Math.Max(row, 6);
            }
            row++;

            Bitmap bit = new Bitmap(net_width * 200, row * 110);
            Graphics g = System.Drawing.Graphics.FromImage(bit);
            g.InterpolationMode = InterpolationMode.Default;
            g.SmoothingMode = SmoothingMode.Default;
            g.Clear(Color.White);
            // DrawImageUnscaled copies only the pixels offScreenBmp actually has. Any part of the
            // target beyond it keeps the white fill.
            g.DrawImageUnscaled(offScreenBmp, 0, 0, net_width * 200, row * 110);

            string mfil = path;
            bool complete = true;
            if (mfil != "" && mfil != null)
            {
                string ext = mfil.Substring(mfil.LastIndexOf(".") + 1).ToString();
                ImageFormat Format = ImageFormat.Jpeg;
                if (complete)
                {
                    try
                    {
                        // File.Create overwrites an existing file at this path.
                        using (System.IO.FileStream fs = System.IO.File.Create(mfil)) bit.Save(fs, Format);
                    }
                    catch
                    {
                        MessageBox.Show("保存失败,你还没有截取过图片或已经清空图片!");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Saves a fixed 600 x 800 snapshot of the current frame with the current origin and zoom,
        /// in a format picked from the chosen file name.
        /// </summary>
        public bool Saver()
        {
            Bitmap bit = new Bitmap(600, 800);
            Graphics g = System.Drawing.Graphics.FromImage(bit);
            g.InterpolationMode = InterpolationMode.Default;
            g.SmoothingMode = SmoothingMode.Default;
            g.Clear(Color.White);
            g.DrawImageUnscaled(offScreenBmp, 0, 0, 600, 800);

            bool complete = true;
            SaveFileDialog SD = new SaveFileDialog();
            SD.Title = "图片保存";
            SD.Filter = "jpeg|*.jpg|bmp|*.bmp|gif|*.gif";
            if (SD.ShowDialog() == DialogResult.OK)
            {
                string mfil = SD.FileName.ToString();
                if (mfil != "" && mfil != null)
                {
                    // Without a dot, LastIndexOf gives -1 and ext becomes the whole file name.
                    // That name falls into the default case, so nothing is saved. Only a name
                    // ending in a dot gives an empty ext, which falls back to JPEG.
                    string ext = mfil.Substring(mfil.LastIndexOf(".") + 1).ToString();
                    ImageFormat Format = null;
                    if (ext != "")
                    {
                        // The match is case-sensitive, so "photo.JPG" is rejected with the format
                        // message.
                        switch (ext)
                        {
                            case ("jpg"):
                                Format = ImageFormat.Jpeg;
                                break;
                            case ("bmp"):
                                Format = ImageFormat.Bmp;
                                break;
                            case ("gif"):
                                Format = ImageFormat.Gif;
                                break;
                            default:
                                MessageBox.Show("只能存取为: jpg,bmp,gif 格式");
                                complete = false;
                                break;
                        }
                    }
                    if (Format == null)
                    {
                        Format = ImageFormat.Jpeg;
                    }
                    if (complete)
                    {
                        try
                        {
                            bit.Save(mfil, Format);
                        }
                        catch
                        {
                            MessageBox.Show("保存失败,你还没有截取过图片或已经清空图片!");
                        }
                    }
                }
            }
            return true;
        }
        #endregion IMAGE
        #region Paint
        /// <summary>
        /// Only recomposes the frame from the existing background layer. Full rebuilds happen in
        /// redraw(true) calls made elsewhere.
        /// </summary>
        private void UserControl1_Paint(object sender, PaintEventArgs e)
        {
            redraw(false);
        }

        /// <summary>
        /// With All set, it clears the background bitmap to white, then draws the background image,
        /// the grid and the shapes returned by DrawUnselected. In every case it then composes
        /// offScreenBmp from that layer plus the selected shapes and any rubber band, and blits the
        /// result onto the control.
        /// </summary>
        public void redraw(bool All)
        {
            try
            {
                if (fit2grid & gridSize > 0)
                {
                    // Snaps the drag start to the grid and shifts it by the auto-scroll offset,
                    // which is zero or negative.
                    startX = gridSize * (startX / gridSize) + this.AutoScrollPosition.X;
                    startY = gridSize * (startY / gridSize) - this.AutoScrollPosition.Y;
                }
                // Draws straight onto the control through CreateGraphics, not through the Paint
                // event's Graphics.
                Graphics g = this.CreateGraphics();
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                if (All)
                {
                    Graphics gb = Graphics.FromImage(offScreenBackBmp);
                    gb.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    gb.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    gb.Clear(Color.White);
                    if (this.BackgroundImage != null) gb.DrawImage(this.BackgroundImage, 0, 0);
                    if (gridSize > 0)
                    {
                        Pen p = new Pen(Color.LightGray);
                        // Line count is the control width over the scaled spacing. For example,
                        // width 817, grid 20 and zoom 1 give 40, so lines are drawn at x = 0, 20,
                        // ..., 800. The grid does not move with dx or dy.
                        int nverts = (int)(this.Width / (gridSize * Zoom));
                        int i;
                        for (i = 0; i <= nverts; i++) gb.DrawLine(p, i * gridSize * Zoom, 0, i * gridSize * Zoom, this.Height);
                        int nhorizs = (int)(this.Height / (gridSize * Zoom));
                        for (i = 0; i <= nhorizs; i++) gb.DrawLine(p, 0, i * gridSize * Zoom, this.Width, i * gridSize * Zoom);
                        p.Dispose();
                    }
                    s.DrawUnselected(gb, dx, dy, Zoom);
                    gb.Dispose();
                }
                Graphics gf = Graphics.FromImage(offScreenBmp);
                gf.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                gf.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gf.Clear(Color.LightBlue);
                gf.DrawImageUnscaled(offScreenBackBmp, 0, 0);
                s.DrawSelected(gf, dx, dy, Zoom);
                // Rubber band for drawing tools. The "LI" tool shows a line from the press point
                // to the cursor, and every other tool shows a rectangle. Both are mapped to screen
                // with (coordinate + origin) * Zoom.
                if (MouseSx & Status == "drawrect")
                {
                    Pen p = new Pen(Color.Red, 1.5f);
                    p.DashStyle = DashStyle.Dot;
                    p.StartCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                    if (Option == "LI")
                    {
                        gf.DrawLine(p, (startX + dx) * Zoom, (startY + dy) * Zoom, (tempX + dx) * Zoom, (tempY + dy) * Zoom);
                    }
                    else
                    {
                        gf.DrawRectangle(p, (startX + dx) * Zoom, (startY + dy) * Zoom, (tempX - startX) * Zoom, (tempY - startY) * Zoom);
                    }
                    p.Dispose();
                }
                // Dashed green box for a selection drag in select mode.
                if (MouseSx & Status == "selrect")
                {
                    Pen p = new Pen(Color.Green, 1.5f);
                    p.DashStyle = DashStyle.Dash;
                    gf.DrawRectangle(p, (startX + dx) * Zoom, (startY + dy) * Zoom, (tempX - startX) * Zoom, (tempY - startY) * Zoom);
                    p.Dispose();
                }
                // The frame is placed at the vertical auto-scroll offset.
                g.DrawImageUnscaled(offScreenBmp, 0, this.AutoScrollPosition.Y);
                gf.Dispose();
                g.Dispose();
            }
            catch (Exception e1)
            {
                // Any drawing error asks Yes/No. Either answer ends this call without rethrowing.
                DialogResult result = MessageBox.Show(e1.Message.ToString() + ",exit or not ?",
                                    "Confirm",
                                    MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    return;
                }
            }
        }
        #endregion Paint
        #region MouseAction
        /// <summary>
        /// Records where the drag started and picks the drag mode. For example, e.X = 300, Zoom =
        /// 1.5 and dx = -100 give startX = 300 / 1.5 + 100 = 300. The int cast truncates the
        /// result.
        /// </summary>
        private void UserControl1_MouseDown(object sender, MouseEventArgs e)
        {
            startX = (int)(e.X / Zoom - dx);
            startY = (int)(e.Y / Zoom - dy);
            truestartX = e.X;
            truestartY = e.Y;
            // Only a left press sets MouseSx, so other buttons never show a rubber band.
            if (e.Button == MouseButtons.Left)
            {
                MouseSx = true;
                switch (Option)
                {
                    case "select":
                        {
                            // A press over a selection handle starts resizing. Anywhere else it
                            // starts a selection box.
                            if (redimStatus != "")
                                changeStatus("redim");
                            else
                                changeStatus("selrect");
                            break;
                        }
                    default:
                        {
                            changeStatus("drawrect");
                            break;
                        }
                }
            }
            else
            {
                switch (Option)
                {
                    case "select":
                        {
                            changeStatus("selrect");
                            break;
                        }
                    default:
                        {
                            changeStatus("drawrect");
                            break;
                        }
                }
                // For presses with other buttons, also records the origin at the time of the
                // press.
                startDX = dx;
                startDY = dy;
            }
        }

        /// <summary>
        /// Returns the live field, so changes made by the caller affect the drawing.
        /// </summary>
        public Shapes getShapes()
        {
            return this.s;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public Dictionary<string, Ele> getElementPositonDict()
        {
            return this.ELE_POSITION_DICT;
        }

        /// <summary>
        /// Keeps one element per cell and kind. An element already stored under the key is removed
        /// from s and from the dictionary before the new one is added. Passing the element that is
        /// already stored therefore removes it from s.
        /// </summary>
        public void addToElePositionDict(NodeType nodeType, Position pos, Ele ele)
        {
            string POS_KEY = nodeType.ToString() + "-" + pos.row + "-" + pos.col;

            if (ELE_POSITION_DICT.ContainsKey(POS_KEY))
            {
                Ele rect = ELE_POSITION_DICT[POS_KEY];
                s.removeObject(rect);
                ELE_POSITION_DICT.Remove(POS_KEY);
            }
            ELE_POSITION_DICT.Add(POS_KEY, ele);
        }

        public void drawDownCornerLine(BlockNode bNode, int x, int y)
        {
            // Draws an L shape: down half a grid width, then right by the same amount. With
            // gridWidth 100, x = 10 and y = 20, the lines are (10,20)-(10,70) and (10,70)-(60,70).
            Linea line = new Linea(x, y, x, y + gridWidth / 2);
            Linea line2 = new Linea(x, y + gridWidth / 2, x + gridWidth / 2, y + gridWidth / 2);
            s.addLine(line, CreationPenColor, CreationPenWidth);
            s.addLine(line2, CreationPenColor, CreationPenWidth);
        }

        public void drawVerticalLine(int x, int y, int length)
        {
            Linea line = new Linea(x, y, x, y + length);
            s.addLine(line, CreationPenColor, CreationPenWidth);
        }

        public void drawHorizentalLine(int x, int y, int length)
        {
            Linea line = new Linea(x, y, x + length, y);
            s.addLine(line, CreationPenColor, CreationPenWidth);
        }

        /// <summary>
        /// The parameter s hides the field s, so the field is reached as this.s.
        /// </summary>
        public void drawLine(Point s, Point e)
        {
            Linea line = new Linea(s.X, s.Y, e.X, e.Y);
            this.s.addLine(line, CreationPenColor, CreationPenWidth);
        }

        public void drawLine(Linea line)
        {
            s.addLine(line, CreationPenColor, CreationPenWidth);
        }

        /// <summary>
        /// Uses the current creation pen, fill, width and fill flag. The first Point gives the
        /// first corner pair and the second gives the opposite pair.
        /// </summary>
        public void drawRectangle(Point s, Point e)
        {
            this.s.addRect(s.X, s.Y, e.X, e.Y, CreationPenColor, CreationFillColor, CreationPenWidth, this.CreationFilled);
        }

        /// <summary>
        /// Each call creates its own RichTextBox, 100 pixels wide, which carries the text to
        /// addTextBox.
        /// </summary>
        public void drawText(Point s, Point e, String text)
        {
            RichTextBox textbox = new RichTextBox();
            textbox.Text = text;
            textbox.Width = 100;
            /*控制text焦点到s-e形成的方框*/
            this.s.addTextBox(s.X, s.Y, e.X, e.Y, textbox, CreationPenColor, CreationFillColor, CreationPenWidth, this.CreationFilled);
        }

        public void drawText(BoxTesto r, String text)
        {
            RichTextBox textbox = new RichTextBox();
            textbox.Text = text;
            textbox.Width = 100;
            s.addTextBox(r, textbox, CreationPenColor, CreationFillColor, CreationPenWidth, CreationFilled);
        }

        /// <summary>
        /// The given color is used for both the pen and the fill, in place of the creation colors.
        /// </summary>
        public void drawText(BoxTesto r, string text, Color color)
        {
            RichTextBox textbox = new RichTextBox();
            textbox.Text = text;
            textbox.Width = 100;
            s.addTextBox(r, textbox, color, color, CreationPenWidth, CreationFilled);
        }

        /// <summary>
        /// Splits name at its first '-': "X-1-B" gives realName "X" and model "1-B". With no '-',
        /// IndexOf returns -1, so both realName and model are the whole name.
        /// </summary>
        public void drawImgBox(Point s, Point e, NodeType nodeType, Position pos, string type, string name, Bitmap bp)
        {
            string realName = name.Split('-')[0];
            string model = name.Substring(name.IndexOf("-") + 1, name.Length - name.IndexOf("-") - 1);
            this.s.addImgBox(nodeType, pos, type, realName, model, s.X, s.Y, e.X, e.Y, bp, CreationPenColor, CreationPenWidth);
        }

        /// <summary>
        /// Each show method lengthens both scroll bars by 5 and passes startX and startY, which are
        /// still 0 when called from the constructor. The drawing object is kept as pictureBoard.
        /// </summary>
        private void showAirconditionerPowerNet()
        {
            vScrollBar.Maximum += 5;
            hScrollBar.Maximum += 5;
            fennoVex.drawPicture.HeatRecoveryPower heatrecovery = new fennoVex.drawPicture.HeatRecoveryPower(this, blockNodeTable, this.selectedProjectID);
            heatrecovery.drawAirconditionerPowerNet(startX, startY);
            this.pictureBoard = heatrecovery;
        }

        private void showAirconditionerTransmissionPicture()
        {
            vScrollBar.Maximum += 5;
            hScrollBar.Maximum += 5;
            fennoVex.drawPicture.HeatRecoveryTransmission heatrecovery = new fennoVex.drawPicture.HeatRecoveryTransmission(this, blockNodeTable, this.selectedProjectID);
            heatrecovery.drawAirconditionerTransmissonNet(startX, startY);
            this.pictureBoard = heatrecovery;
        }

        private void showAirconditionerPipePicture()
        {
            vScrollBar.Maximum += 5;
            hScrollBar.Maximum += 5;
            // Only the pipe picture is also kept as HEATRECOVERY_PIPELINE, which the unit-change
            // methods need.
            fennoVex.drawPicture.HeatRecoveryPipeLine heatrecovery = new fennoVex.drawPicture.HeatRecoveryPipeLine(this, blockNodeTable, "HeatRecoveryPipeLine", this.selectedProjectID);
            heatrecovery.drawAirconditionerPipePicture(startX, startY);
            this.pictureBoard = heatrecovery;
            this.HEATRECOVERY_PIPELINE = heatrecovery;
        }

        /// <summary>
        /// Null when the picture type matched none of the three kinds.
        /// </summary>
        public fennoVex.drawPicture.drawPicture getPictureBoard()
        {
            return this.pictureBoard;
        }

        /// <summary>
        /// A left drag is handled here only while the selected element's node type is Line or
        /// Length. Any other move, including a left drag with another selection, only updates the
        /// hover cursor and redimStatus.
        /// </summary>
        private void UserControl1_MouseMove(object sender, MouseEventArgs e)
        {
            NodeType nodetype = NodeType.Null;
            if (s.selEle != null)
            {
                nodetype = s.selEle.getNodeType();
            }
            if (e.Button == MouseButtons.Left && (nodetype == NodeType.Line || nodetype == NodeType.Length))
            {
                if (MouseSx)
                {
                    // The grid snap is applied to the screen position divided by Zoom before the
                    // origin is removed. For example, grid 10, e.X = 123, Zoom 1 and dx = -5 give
                    // 120 - (-5) = 125.
                    tempX = (int)(e.X / Zoom);
                    tempY = (int)(e.Y / Zoom);
                    if (fit2grid & gridSize > 0)
                    {
                        tempX = gridSize * (int)((e.X / Zoom) / gridSize);
                        tempY = gridSize * (int)((e.Y / Zoom) / gridSize);
                    }
                    tempX = tempX - dx;
                    tempY = tempY - dy;
                }
                if (Status == "redim")
                {
                    // tx - tsx is the total offset since mouse-down, not since the previous move,
                    // so redim always receives the cumulative drag.
                    int tx = (int)(e.X / Zoom - dx);
                    int ty = (int)(e.Y / Zoom - dy);
                    int tsx = startX;
                    int tsy = startY;
                    if (fit2grid & gridSize > 0)
                    {
                        tx = gridSize * (int)((e.X / Zoom - dx) / gridSize);
                        ty = gridSize * (int)((e.Y / Zoom - dy) / gridSize);
                        tsx = gridSize * (startX / gridSize);
                        tsy = gridSize * (startY / gridSize);
                        s.Fit2grid(gridSize);
                        s.sRec.Fit2grid(gridSize);
                    }
                    switch (redimStatus)
                    {
                        // "C" changes nothing here. "ZOOM" affects only Group selections. Every
                        // other handle name is passed to redim with the offset.
                        case "C":
                            break;
                        case "ROT":
                            if ((s.selEle != null & s.sRec != null))
                            {
                                s.selEle.Rotate(tx, ty);
                                s.sRec.Rotate(tx, ty);
                            }
                            break;
                        case "ZOOM":
                            if ((s.selEle != null & s.sRec != null))
                            {
                                if ((s.selEle is Group))
                                {
                                    ((Group)s.selEle).setZoom(tx, ty);
                                    s.sRec.setZoom(((Group)s.selEle).GrpZoomX, ((Group)s.selEle).GrpZoomY);
                                }
                            }
                            break;
                        default:
                            if ((s.selEle != null & s.sRec != null))
                            {
                                s.selEle.redim(tx - tsx, ty - tsy, redimStatus);
                                s.sRec.redim(tx - tsx, ty - tsy, redimStatus);
                            }
                            break;
                    }
                }
                // Only the overlay is recomposed during the drag, because the selected shapes are
                // drawn there and not in the background layer.
                redraw(false);
            }
            else
            {
                // A move with the right button held leaves the cursor and redimStatus unchanged.
                if (e.Button == MouseButtons.Right)
                {
                    return;
                }
                switch (Option)
                {
                    case "select":
                        {
                            if (s.sRec != null)
                            {
                                // Hit-tests the selection frame in canvas units. The returned
                                // handle name picks the cursor.
                                string st = s.sRec.isOver((int)(e.X / Zoom) - dx, (int)(e.Y / Zoom - dy));
                                redimStatus = st;
                                switch (st)
                                {
                                    case "ROT":
                                        this.Cursor = Cursors.SizeAll;
                                        break;
                                    case "C":
                                        this.Cursor = Cursors.Hand;
                                        break;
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
                                        break;
                                    // Any unrecognised result clears redimStatus, so the next
                                    // press starts a selection box.
                                    default:
                                        this.Cursor = Cursors.Default;
                                        redimStatus = "";
                                        break;
                                }
                            }
                            else
                            {
                                this.Cursor = Cursors.Default;
                                redimStatus = "";
                            }
                            break;
                        }
                    default:
                        {
                            this.Cursor = Cursors.Default;
                            redimStatus = "";
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// On a left release, finishes the current action for the active tool, ends any move or
        /// resize, reports the selection to objectSelected and rebuilds the background. Any other
        /// button only reports the selection.
        /// </summary>
        private void UserControl1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int tx = (int)(e.X / Zoom - dx);
                int ty = (int)(e.Y / Zoom - dy);
                if (fit2grid & gridSize > 0)
                {
                    tx = gridSize * (int)((e.X / Zoom - dx) / gridSize);
                    ty = gridSize * (int)((e.Y / Zoom - dy) / gridSize);
                }
                switch (Option)
                {
                    case "select":
                        {
                            // A plain click selects unless a resize was in progress.
                            if (Status != "redim")
                            {
                                s.click((int)(e.X / Zoom - dx), (int)(e.Y / Zoom - dy), r);
                            }
                            if (Status == "selrect")
                            {
                                // Box selection needs the horizontal and vertical movement to add
                                // up to more than 12 canvas units. A drag from (100,100) to
                                // (110,105) gives 15 and selects. A drag up or to the left gives a
                                // negative sum and falls back to the plain click.
                                if (((e.X / Zoom - dx) - startX) + (e.Y / Zoom - dy) - startY > 12)
                                {
                                    s.multiSelect(startX, startY, (int)(e.X / Zoom - dx), (int)(e.Y / Zoom - dy), r);
                                }
                            }
                            changeStatus("");
                            break;
                        }
                    // Adds the drawn line from the press point to the snapped release point, then
                    // switches the tool back to select and raises optionChanged.
                    case "LI":
                        {
                            if (Status == "drawrect")
                            {
                                int temp_startY = this.startY;
                                int temp_startX = this.startX;

                                int endX = tx;
                                int endY = ty;
                                Linea line = new Linea(temp_startX, temp_startY, endX, endY, new Position(-1, --this.LINE_INDEX), NodeType.Line);
                                drawLine(line);
                                changeOption("select");
                            }
                            break;
                        }
                    default:
                        {
                            changeStatus("");
                            break;
                        }
                }
                // Only closes a move when a handle was active, then closes the selection frame's
                // move or resize.
                if (s.selEle != null)
                {
                    if (redimStatus != "")
                    {
                        s.endMove();
                    }
                    if (s.sRec != null)
                    {
                        s.sRec.endMoveRedim();
                    }
                }
                PropertyEventArgs pe = new PropertyEventArgs(s.getSelectedArray(),
                s.RedoEnabled(), s.UndoEnabled());
                this.objectSelected(this, pe);
                // The full rebuild moves elements that were changed in the overlay into the
                // background layer. MouseSx is cleared only after this redraw.
                redraw(true);
                MouseSx = false;
            }
            else
            {
                PropertyEventArgs pe = new PropertyEventArgs(s.getSelectedArray(), s.RedoEnabled(), s.UndoEnabled());
                this.objectSelected(this, pe);
            }
        }

        /// <summary>
        /// Stores a new length in the static table for this project at the line's cell. It updates
        /// an existing LineInfo, or puts a new Length entry in an empty cell. Any exception during
        /// the lookup or update is swallowed, so a bad position leaves the table unchanged.
        /// </summary>
        private void refreshLineLength(Position pos, double length)
        {
            try
            {
                Console.WriteLine("Refresh pos[{0},{1}] length:{2}", pos.row, pos.col, length);
                LineInfo lInfo = HeatRecoveryPipeForm.lineNodeTableList[this.selectedProjectID][pos.row, pos.col];
                if (lInfo != null)
                {
                    lInfo.length = length;
                    Console.WriteLine("NewLine info:{0}", lInfo);
                }
                else
                {
                    HeatRecoveryPipeForm.lineNodeTableList[this.selectedProjectID][pos.row, pos.col] = new LineInfo(length, pos, NodeType.Length);
                }
            }
            catch (Exception e)
            {
                e.GetBaseException();
            }
        }

        /// <summary>
        /// Double-click acts only in select mode with a selection, and dispatches on the element's
        /// class, the picture type and the node type. Length labels open a length or wiring editor.
        /// Indoor, controller and remote-controller images open their unit editors. Transmission
        /// lines open the controller wiring editor.
        /// </summary>
        private void UserControl1_DoubleClick(object sender, EventArgs e)
        {
            switch (Option)
            {
                case "select":
                    if (s.selEle != null)
                    {
                        if ((s.selEle is BoxTesto))
                        {
                            if (this.pictureType == Init.PictureType.HeatRecoveryPipe)
                            {
                                NodeType nodeType = s.selEle.getNodeType();
                                if (nodeType == NodeType.Length)
                                {
                                    this.Cursor = Cursors.WaitCursor;
                                    RichTextBox rtb = new RichTextBox();
                                    rtb.Rtf = ((BoxTesto)s.selEle).rtf;
                                    string unit = "m";
                                    // Init.UNIT chooses the unit suffix. Every other unit value
                                    // keeps "m".
                                    if (Init.UNIT == Init.UNIT_BRITISH)
                                    {
                                        unit = "ft";
                                    }

                                    EditLengthForm pop = new EditLengthForm(rtb.Text, unit);
                                    pop.ShowDialog();
                                    double condenserMsg = pop.getLength();

                                    // A returned length of 0 leaves the label and the table
                                    // unchanged.
                                    if (condenserMsg != 0)
                                    {
                                        Point startPoint = new Point(s.selEle.getX(), s.selEle.getY());
                                        Point endPoint = new Point(s.selEle.getX1(), s.selEle.getY1());
                                        BoxTesto btNew = new BoxTesto(s.selEle.getX(), s.selEle.getY(), s.selEle.getX1(), s.selEle.getY1(), s.selEle.getPos(), NodeType.Length);
                                        Console.WriteLine("line pos:{0}, length:{1}", s.selEle.getPos().ToString(), condenserMsg);
                                        int col = blockNodeTable.GetLength(1);
                                        bool validate = true;
                                        // The indoor limit applies only when an Indoor element is
                                        // registered at the same row and column as the label. For
                                        // example, 12 entered in metric mode there is drawn as
                                        // "12m" in red. Rejected values are still drawn, stored
                                        // and written to the table.
                                        string INDOOR_POS_KEY = NodeType.Indoor.ToString() + "-" + s.selEle.getPos().row + "-" + s.selEle.getPos().col;
                                        if (ELE_POSITION_DICT.ContainsKey(INDOOR_POS_KEY))
                                        {
                                            if (Init.UNIT == Init.UNIT_BRITISH && condenserMsg > 32.75)
                                            {
                                                validate = false;
                                                MessageBox.Show("Indoor to its nearest branch's length can not be longer than 32.75ft!");
                                            }
                                            else if (Init.UNIT == Init.UNIT_INTERNATIONVER && condenserMsg > 10)
                                            {
                                                validate = false;
                                                MessageBox.Show("Indoor to its nearest branch's length can not be longer than 10m!");
                                            }
                                        }
                                        if (validate)
                                        {
                                            drawText(btNew, condenserMsg.ToString() + unit);
                                        }
                                        else
                                        {
                                            drawText(btNew, condenserMsg.ToString() + unit, Color.Red);
                                        }
                                        // Registering the new label removes the previous one from
                                        // s, and refreshLineLength writes the value into the
                                        // project's line table.
                                        addToElePositionDict(NodeType.Length, s.selEle.getPos(), btNew);
                                        refreshLineLength(btNew.getPos(), condenserMsg);
                                    }

                                    this.Cursor = Cursors.Arrow;
                                }
                            }
                            else if (this.pictureType == Init.PictureType.HeatRecoveryTransmission)
                            {
                                NodeType nodeType = s.selEle.getNodeType();
                                if (nodeType == NodeType.Length)
                                {
                                    Position pos = s.selEle.getPos();
                                    RichTextBox rtb = new RichTextBox();
                                    rtb.Rtf = ((BoxTesto)s.selEle).rtf;
                                    // The label at row 0, column 1 opens the outdoor-unit wiring
                                    // form. Every other length label opens the controller form.
                                    // Both forms are placed at the label's centre.
                                    if (pos.row == 0 && pos.col == 1)
                                    {
                                        changeODUWiring(EditWireFormODU.getClassName(), rtb.Text, pos, nodeType,
                                                               new Point((s.selEle.getX() + s.selEle.getX1()) / 2,
                                                               (s.selEle.getY() + s.selEle.getY1()) / 2));
                                    }
                                    else
                                    {
                                        changeControllerWiring(EditWireFormController.getClassName(), rtb.Text, pos, nodeType,
                                                                new Point((s.selEle.getX() + s.selEle.getX1()) / 2,
                                                                (s.selEle.getY() + s.selEle.getY1()) / 2));
                                    }
                                }
                            }
                        }
                        else if ((s.selEle is ImgBox))
                        {
                            if (this.pictureType == Init.PictureType.HeatRecoveryPipe)
                            {
                                NodeType nodeType = s.selEle.getNodeType();
                                if (nodeType == NodeType.Indoor)
                                {
                                    changeIndoorUnit();
                                }
                            }
                            else if (this.pictureType == Init.PictureType.HeatRecoveryTransmission)
                            {
                                NodeType nodeType = s.selEle.getNodeType();
                                if (nodeType == NodeType.Contoroller)
                                {
                                    changeController(s.selEle.getNickName());
                                }
                                else if (nodeType == NodeType.TeleController)
                                {
                                    changeTeleController(s.selEle.getNickName());
                                }
                            }
                        }
                        else if (s.selEle is Linea)
                        {
                            if (this.pictureType == Init.PictureType.HeatRecoveryTransmission)
                            {
                                NodeType nodeType = s.selEle.getNodeType();
                                Position pos = s.selEle.getPos();
                                Point point = new Point((s.selEle.getX() + s.selEle.getX1()) / 2,
                                                        (s.selEle.getY() + s.selEle.getY1()) / 2);
                                if (nodeType == NodeType.Line)
                                {
                                    // A wire line has no label text yet, so the form opens with
                                    // "3m", and the new label is placed around the line's
                                    // midpoint.
                                    changeControllerWiring(EditWireFormController.getClassName(), "3m", pos, NodeType.Line, point);
                                }
                            }
                        }
                    }
                    changeStatus("");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Applies the chosen name and picture only when the dialog returns both. The label under
        /// the TeleController key must already exist, because the indexer throws when the key is
        /// missing. The old label is replaced with one of the same bounds carrying the new name.
        /// </summary>
        private void changeTeleController(string controllerName)
        {
            fennoVex.drawPicture.EditTeleController editController = new fennoVex.drawPicture.EditTeleController(controllerName);
            editController.ShowDialog();
            Dictionary<string, object> ret = editController.getSelectedControllerInfo();
            if (ret != null)
            {
                if (ret.ContainsKey("name") && ret.ContainsKey("picture"))
                {
                    string newControllerName = (String)ret["name"];
                    Bitmap newPic = (Bitmap)ret["picture"];
                    this.s.selEle.setNickName(newControllerName);
                    ((ImgBox)s.selEle).Load_IMG(newPic);
                    Position pos = s.selEle.getPos();
                    string CT_POS_KEY = NodeType.TeleController.ToString() + "-" + pos.row + "-" + pos.col;
                    BoxTesto oldCt = (BoxTesto)ELE_POSITION_DICT[CT_POS_KEY];
                    BoxTesto btNew = new BoxTesto(oldCt.getX(), oldCt.getY(), oldCt.getX1(), oldCt.getY1());
                    btNew.setNickName(newControllerName);
                    RichTextBox rtb = new RichTextBox();
                    rtb.Text = newControllerName;
                    this.addToElePositionDict(NodeType.TeleController, pos, btNew);
                    this.s.addTextBox(btNew, rtb, this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled);
                }
            }
        }

        /// <summary>
        /// Same flow as changeTeleController, but under the Contoroller key and using the
        /// EditController dialog.
        /// </summary>
        private void changeController(string controllerName)
        {
            fennoVex.drawPicture.EditController editController = new fennoVex.drawPicture.EditController(controllerName);
            editController.ShowDialog();
            Dictionary<string, object> ret = editController.getSelectedControllerInfo();
            if (ret != null)
            {
                if (ret.ContainsKey("name") && ret.ContainsKey("picture"))
                {
                    string newControllerName = (String)ret["name"];
                    Bitmap newPic = (Bitmap)ret["picture"];
                    this.s.selEle.setNickName(newControllerName);
                    ((ImgBox)s.selEle).Load_IMG(newPic);
                    Position pos = s.selEle.getPos();
                    string CT_POS_KEY = NodeType.Contoroller.ToString() + "-" + pos.row + "-" + pos.col;
                    BoxTesto oldCt = (BoxTesto)ELE_POSITION_DICT[CT_POS_KEY];
                    BoxTesto btNew = new BoxTesto(oldCt.getX(), oldCt.getY(), oldCt.getX1(), oldCt.getY1());
                    btNew.setNickName(newControllerName);
                    RichTextBox rtb = new RichTextBox();
                    rtb.Text = newControllerName;
                    this.addToElePositionDict(NodeType.Contoroller, pos, btNew);
                    this.s.addTextBox(btNew, rtb, this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled);
                }
            }
        }

        /// <summary>
        /// Forwards to changeControllerWiring, which chooses the dialog from formType.
        /// </summary>
        private void changeODUWiring(string formType, string text, Position pos, NodeType nodeType, Point point)
        {
            changeControllerWiring(formType, text, pos, nodeType, point);
        }

        /// <summary>
        /// Opens the wiring form named in formType. A null or empty result leaves everything
        /// unchanged. Otherwise the result's "length" (a boxed double) and "diameter" (a string)
        /// are written into a label under the Length key for pos.
        /// </summary>
        private void changeControllerWiring(string formType, string text, Position pos, NodeType nodeType, Point point)
        {
            Dictionary<string, object> ret = new Dictionary<string, object>();
            if (formType.Contains("EditWireFormController"))
            {
                EditWireFormController editController = new EditWireFormController(text);
                editController.ShowDialog();
                ret = editController.getWireMsg();
            }
            else if (formType.Contains("EditWireFormODU"))
            {
                EditWireFormODU editODU = new EditWireFormODU(text);
                editODU.ShowDialog();
                ret = editODU.getWireMsg();
            }
            if (ret != null && ret.Count != 0)
            {
                double length = (double)ret["length"];
                string diameter = (string)ret["diameter"];
                string POS_KEY = POS_KEY = NodeType.Length + "-" + pos.row + "-" + pos.col;
                BoxTesto lengthBoxOld = null;
                // A Length node keeps the bounds of the label already registered at its key. A
                // Line node gets a new 50 x 20 box starting 20 left of the midpoint. For example,
                // midpoint (200,100) gives (180,100)-(230,120). Any other node type throws.
                if (nodeType == NodeType.Length)
                {
                    if (ELE_POSITION_DICT.ContainsKey(POS_KEY))
                    {
                        BoxTesto oldLengthBox = (BoxTesto)ELE_POSITION_DICT[POS_KEY];
                        lengthBoxOld = new BoxTesto(oldLengthBox.getX(), oldLengthBox.getY(), oldLengthBox.getX1(),
                                                    oldLengthBox.getY1(), pos, NodeType.Length);
                    }
                }
                else if (nodeType == NodeType.Line)
                {
                    lengthBoxOld = new BoxTesto(point.X - 20, point.Y, point.X + 30, point.Y + 20,
                                                                      new Position(pos.row, pos.col), NodeType.Length);
                }
                else
                {
                    throw new Exception("Unknown NodeType");
                }
                RichTextBox rtb = new RichTextBox();
                // The text is length, unit, comma, diameter. When Init.UNIT is neither system, the
                // label is added with empty text.
                if (Init.UNIT == Init.UNIT_INTERNATIONVER)
                {
                    rtb.Text = length.ToString() + "m," + diameter;
                }
                else if (Init.UNIT == Init.UNIT_BRITISH)
                {
                    rtb.Text = length.ToString() + "ft," + diameter;
                }
                this.addToElePositionDict(NodeType.Length, pos, lengthBoxOld);
                this.s.addTextBox(lengthBoxOld, rtb, this.CreationPenColor,
                                  this.CreationFillColor, this.CreationPenWidth, this.CreationFilled);
            }
        }

        /// <summary>
        /// Replaces the selected outdoor unit's model. It relabels the unit as "nickname-model",
        /// builds a replacement BlockNode with the same capacity and child rows, hands it to
        /// HeatRecoveryPipeForm.resetBlockNode, and updates the model counts. The unit's row must
        /// equal its index in OUTDOOR_LIST, and HEATRECOVERY_PIPELINE must be set, which only the
        /// pipe picture does.
        /// </summary>
        private void changeOutdoorUnit()
        {
            // Read before the dialog because setModel overwrites it. The old and new models both
            // go to changeOutdoorTypeToCountDict.
            string oldModel = this.s.selEle.getModel();
            fennoVex.drawPicture.EditOutdoorUnit editOutdoorUnit = new fennoVex.drawPicture.EditOutdoorUnit(this.s.selEle.getModel(), this.pictureType);
            editOutdoorUnit.ShowDialog();
            Dictionary<string, string> selectedOutdoor = editOutdoorUnit.GetSelectedOutdoorInfo();
            if (selectedOutdoor != null)
            {
                string model = selectedOutdoor["model"];
                string rated_cooling = selectedOutdoor["rated_cooling"];
                this.s.selEle.setModel(model);
                Position pos = s.selEle.getPos();
                string OD_POS_KEY = NodeType.Outdoor.ToString() + "-" + pos.row + "-" + pos.col;
                BoxTesto oldIndoorBox = (BoxTesto)ELE_POSITION_DICT[OD_POS_KEY];
                BoxTesto btNew = new BoxTesto(oldIndoorBox.getX(), oldIndoorBox.getY(), oldIndoorBox.getX1(), oldIndoorBox.getY1(), pos, NodeType.Outdoor);
                RichTextBox rtb = new RichTextBox();

                string oldOutdoorDisplayName = oldIndoorBox.getName();
                rtb.Text = blockNodeTable[pos.row, pos.col].getNickName() + "-" + model;
                this.addToElePositionDict(NodeType.Outdoor, pos, btNew);
                this.s.addTextBox(btNew, rtb, this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled);

                /* 更改2个ArrayList */
                BlockNode old = blockNodeTable[pos.row, pos.col];
                BlockNode outdoor = new BlockNode(blockNodeTable[pos.row, pos.col].getNickName() + "-" + model, NodeType.Outdoor, NodeSystem.HeatRecovery, null, pos, old.getChildRows());
                outdoor.setCapacity(old.getCapacity());
                fennoVex.HeatRecoveryPipeForm.resetBlockNode(pos, outdoor, this.selectedProjectID);
                OUTDOOR_LIST[pos.row] = outdoor;
                this.HEATRECOVERY_PIPELINE.changeOutdoorTypeToCountDict(pos, model, oldModel);
            }
        }

        /// <summary>
        /// Applies the indoor edit dialog's result to the selected image and its label, then
        /// replaces the node in the project table and in INDOOR_LIST, and updates the model counts.
        /// The result must include name, type, model, picture and deltaHeight. An empty type or
        /// model discards the edit.
        /// </summary>
        private void changeIndoorUnit()
        {
            string oldModel = this.s.selEle.getModel();
            fennoVex.EditHeatRecoveryIndoorUnit editAC = new fennoVex.EditHeatRecoveryIndoorUnit(this.s.selEle, INDOOR_LIST, OUTDOOR_LIST, this.selectedProjectID);
            editAC.ShowDialog();
            Dictionary<string, object> indoorMsgPair = editAC.getChangedIndoorMsg();
            if (indoorMsgPair != null && indoorMsgPair.Count != 0)
            {
                string realName = (string)indoorMsgPair["name"];
                string type = (string)indoorMsgPair["type"];
                string model = (string)indoorMsgPair["model"];
                Bitmap newPic = (Bitmap)indoorMsgPair["picture"];
                double deltaHeight = (double)indoorMsgPair["deltaHeight"];
                if (type != "" && model != "")
                {
                    this.s.selEle.setName(realName);
                    this.s.selEle.setModel(model);
                    this.s.selEle.setType(type);
                    ((ImgBox)s.selEle).Load_IMG(newPic);
                    Position pos = s.selEle.getPos();
                    string IN_POS_KEY = NodeType.Indoor.ToString() + "-" + pos.row + "-" + pos.col;
                    BoxTesto oldIndoorBox = (BoxTesto)ELE_POSITION_DICT[IN_POS_KEY];
                    BoxTesto btNew = new BoxTesto(oldIndoorBox.getX(), oldIndoorBox.getY(), oldIndoorBox.getX1(), oldIndoorBox.getY1());
                    RichTextBox rtb = new RichTextBox();

                    // Shows the name on two lines split at the first '-': "A-3" becomes "A" and
                    // "3". A name without '-' appears whole on both lines.
                    string type_temp = realName.Split('-')[0];
                    string num_temp = realName.Substring(realName.IndexOf("-") + 1, realName.Length - realName.IndexOf("-") - 1);
                    rtb.Text = type_temp + "\n" + num_temp;
                    this.addToElePositionDict(NodeType.Indoor, pos, btNew);
                    this.s.addTextBox(btNew, rtb, this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled);

                    /* 更改2个ArrayList */
                    BlockNode oldIndoor = blockNodeTable[pos.row, pos.col];
                    // The replacement keeps the parent, cooling and allocated load of the old node
                    // and takes the new height difference.
                    BlockNode newIndoor = new BlockNode(realName, NodeType.Indoor, NodeSystem.HeatRecovery, oldIndoor.father, pos, null);
                    newIndoor.deltaHeight = deltaHeight;
                    newIndoor.cooling = oldIndoor.cooling;
                    newIndoor.allocatedLoad = oldIndoor.allocatedLoad;
                    fennoVex.HeatRecoveryPipeForm.resetBlockNode(pos, newIndoor, this.selectedProjectID);
                    // Finds the list entry by reference. If the old node is not in the list, the
                    // list is left unchanged.
                    int indoorIndex = INDOOR_LIST.IndexOf(oldIndoor);
                    if (indoorIndex >= 0)
                    {
                        INDOOR_LIST[indoorIndex] = newIndoor;
                    }
                    this.HEATRECOVERY_PIPELINE.changeIndoorTypeToCountDict(pos, model, oldModel);
                }
            }
        }
        #endregion MouseAction
        #region internalFunction
        private void vectShapes_Resize(object sender, EventArgs e)
        {
            // Both buffers are replaced at the fixed MAX_WIDTH x MAX_HEIGHT size, whatever the
            // control's size. The old bitmaps are disposed first.
            if (offScreenBackBmp != null) offScreenBackBmp.Dispose();
            if (offScreenBmp != null) offScreenBmp.Dispose();
            offScreenBackBmp = new Bitmap(MAX_WIDTH, MAX_HEIGHT);
            offScreenBmp = new Bitmap(MAX_WIDTH, MAX_HEIGHT);
            // The new back buffer is empty: draw the shapes into it again (as vectShapes does).
            if (s != null)
            {
                redraw(true);
            }
        }

        /// <summary>
        /// Scrolls vertically by 20 canvas units per step: direction true adds, false subtracts.
        /// For example, 3 steps down give dy -= 60, and with grid 25 that snaps to -50. Snapping
        /// also resets dx to 0. The result is clamped to [-MAX_HEIGHT, 0].
        /// </summary>
        public void BackGroundVMove(object sender, ScrollEventArgs e, int deltaSpace, bool direction)
        {
            if (direction)
            {
                dy += deltaSpace * 20;
            }
            else
            {
                dy -= deltaSpace * 20;
            }
            if (fit2grid & gridSize > 0)
            {
                dx = 0;
                dy = gridSize * (dy / gridSize);
            }
            if (dy > 0)
                dy = 0;
            if (dy < -MAX_HEIGHT)
                dy = -MAX_HEIGHT;
            redraw(true);
        }

        /// <summary>
        /// Horizontal counterpart of BackGroundVMove. Here snapping resets dy to 0, and dx is
        /// clamped to [-MAX_WIDTH, 0].
        /// </summary>
        public void BackGroundHMove(object sender, ScrollEventArgs e, int deltaSpace, bool direction)
        {
            if (direction)
            {
                dx += deltaSpace * 20;
            }
            else
            {
                dx -= deltaSpace * 20;
            }
            if (fit2grid & gridSize > 0)
            {
                dy = 0;
                dx = gridSize * (dx / gridSize);
            }
            if (dx > 0)
                dx = 0;
            if (dx < -MAX_WIDTH)
                dx = -MAX_WIDTH;
            redraw(true);
        }

        public bool UndoEnabled()
        {
            return s.UndoEnabled();
        }

        public bool RedoEnabled()
        {
            return s.RedoEnabled();
        }

        /// <summary>
        /// Clears the selection after undoing, then rebuilds the background.
        /// </summary>
        public void Undo()
        {
            s.Undo();
            s.deSelect();
            redraw(true);
        }

        public void Redo()
        {
            s.Redo();
            s.deSelect();
            redraw(true);
        }

        /// <summary>
        /// Rebuilds the background so the removed shapes disappear at once.
        /// </summary>
        public void rmSelected()
        {
            s.rmSelected();
            redraw(true);
        }

        /// <summary>
        /// Copies the selected shapes by calling CopyMultiSelected with 25 and 15, then rebuilds
        /// the background so the copies are shown.
        /// </summary>
        public void cpSelected()
        {
            s.CopyMultiSelected(25, 15);
            redraw(true);
        }
        #endregion internalFunction
        #region Designer
        /// <summary>
        /// Disposes the designer container when present, then the base control.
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
        /// AutoScroll supplies the AutoScrollPosition that redraw uses. The mouse, paint,
        /// double-click and resize handlers are attached here.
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
        #endregion Designer
    }
}
