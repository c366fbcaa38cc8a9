using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

// Built into each VALVAFENCAD folder: the folder's project defines its version (e.g. CAD2017) and so picks the namespace of its AutoCADConnector.
#if CAD2017
namespace VALVAFEN.CAD2017
#elif CAD2018
namespace VALVAFEN.CAD2018
#elif CAD2019
namespace VALVAFEN.CAD2019
#elif CAD2020
namespace VALVAFEN.CAD2020
#elif CAD2021
namespace VALVAFEN.CAD2021
#elif CAD2022
namespace VALVAFEN.CAD2022
#elif CAD2024LT
namespace VALVAFEN.CAD2024LT
#elif CAD2025
namespace VALVAFEN.CAD2025
#elif CAD2025LT
namespace VALVAFEN.CAD2025LT
#else
namespace VALVAFEN.CAD2024
#endif
{
    public class AutoCadHelper : BaseCAD.BaseAutoCadHelper
    {
        /// <summary>
        /// cad中新dwg文档中的对象
        /// </summary>
        private object obj_ModelSpace;
        /// <summary>
        /// cad连接器
        /// </summary>
        private AutoCADConnector cad;
        public object obj_MText;

        /// <summary>
        /// ProgID主版本号（2017=21，2018=22，2019/2020=23，2021-2024=24，2025=25）
        /// </summary>
#if CAD2017
        private const string AcadVersion = "21";
#elif CAD2018
        private const string AcadVersion = "22";
#elif CAD2019 || CAD2020
        private const string AcadVersion = "23";
#elif CAD2025 || CAD2025LT
        private const string AcadVersion = "25";
#else
        private const string AcadVersion = "24";
#endif
        /// <summary>
        /// dwg缓存标识
        /// </summary>
        private string proId = "ObjectDBX.AxDbDocument." + AcadVersion;
        /// <summary>
        /// AcadApplication对象
        /// </summary>
        private string ApptionProgid = "AutoCAD.Application." + AcadVersion;

        /// <summary>
        /// 缓存的ProId的值
        /// </summary>
        public string GetProId
        {
            get { return proId; }
        }

        public AxDbDocument DbxDoc { get; set; }

        public string docName { get; set; }

        public AcadDocument obj_Doc { get; set; }

        /// <summary>
        /// CAD软件本身
        /// </summary>
        public AcadApplication obj_Acad { get; set; }

        /// <summary>
        /// 是否显示CAD对象
        /// </summary>
        public override bool Visible
        {
            get
            {
                if (obj_Acad != null)
                    return obj_Acad.Visible;
                return false;
            }
            set
            {
                if (obj_Acad != null)
                    obj_Acad.Visible = value;
            }
        }

        /// <summary>
        /// 关闭文档
        /// </summary>
        public override void Close()
        {
            try
            {
                if (obj_Doc != null)
                    obj_Doc.Close();
            }
            catch
            {
                // If closing the document fails, every acad process is asked to close its main
                // window. This is a request, and processes are not killed.
                CloseAllInstance();
            }
        }

        /// <summary>
        /// 退出CAD
        /// </summary>
        public override void Quit()
        {
            // Closes the application's documents before quitting through the connector.
            if (obj_Acad != null)
                obj_Acad.Documents.Close();
            cad.Application.Quit();
        }

        /// <summary>
        /// 关闭所有CAD进程
        /// </summary>
        public override void CloseAllInstance()
        {
            //获取cad进程
            Process[] pro = Process.GetProcessesByName("acad");
            foreach (Process p in pro)
            {
                // CloseMainWindow only sends a close request, and the process may prompt or ignore
                // it.
                p.CloseMainWindow();
            }
        }

        /// <summary>
        /// 关闭所有文档
        /// </summary>
        public override void CloseAll()
        {
            try
            {
                AcadDocuments acadDocs = obj_Acad.Documents;
                foreach (AcadDocument acadDoc in acadDocs)
                {
                    if (acadDoc != null)
                    {
                        acadDoc.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private string tempFile = null;
        private AcadDocument tempDoc = null;
        private AcadBlock tempBlock = null;

        #region 构造

        /// <summary>
        /// 构造函数
        /// </summary>
        public AutoCadHelper()
        {
            OpenCad();
        }

        /// <summary>
        /// 打开cad
        /// </summary>
        /// <param name="times"></param>
        private void OpenCad(int times = 50)
        {
            try
            {
                cad = new AutoCADConnector(ApptionProgid);
                obj_Acad = cad.Application;
                obj_Acad.Visible = true;
                // A document is picked up only when exactly one is open. With zero or several,
                // obj_Doc stays as it was and the drawing calls need AddDocument or Open first.
                if (obj_Acad.Documents.Count == 1)
                    obj_Doc = obj_Acad.Documents.Item(0);
            }
            catch
            {
                // Retries connecting once a second, up to `times` more attempts (50 by default,
                // about 50 s), for example while the application is still starting. After the last
                // attempt fails, the exception is rethrown.
                if (times > 0)
                {
                    System.Threading.Thread.Sleep(1000);
                    times--;
                    OpenCad(times);
                }
                else
                {
                    throw;
                }
            }
        }


        #endregion

        /// <summary>
        ///  新建文档
        /// </summary>
        /// <returns></returns>
        public override void AddDocument()
        {
            try
            {
                obj_Doc = obj_Acad.Documents.Add();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置Acad的文档参数
        /// </summary>
        public void SetAcadAttribute(Dictionary<string, string> dic)
        {

        }

        /// <summary>
        /// 加载线型
        /// </summary>
        public override void LoadLine()
        {
            try
            {
                // Each linetype loads in its own try so that one that already exists or is missing
                // does not stop the others.
                obj_Doc.Linetypes.Load("DASHED", "acad.lin");
            }
            catch { }
            try
            {
                obj_Doc.Linetypes.Load("HIDDEN", "acad.lin");
            }
            catch { }
            try
            {
                obj_Doc.Linetypes.Load("CENTER", "acad.lin");
            }
            catch { }

            try
            {
                obj_Doc.Linetypes.Load("EB_DASH", "acad.lin");
            }
            catch { }

            try
            {
                // The font is applied to the current active text style, so every text using that
                // style changes. Failures are ignored, as with the linetype loads above.
                obj_Doc.ActiveTextStyle.SetFont("VRF", false, false, 1, 0);
            }
            catch { }
        }

        /// <summary>
        /// 删除所有要素（非选择集方式）
        /// </summary>
        /// <param name="ModelSpace"></param>
        private void DeleteAll(AcadModelSpace ModelSpace)
        {
            if (ModelSpace.Count > 0)
            {
                // Deleting by rising index while Count shrinks skips every other entity: after
                // Item(0) is deleted, the old Item(1) becomes Item(0) and the loop moves to 1.
                for (int i = 0; i < ModelSpace.Count; i++)
                {
                    ModelSpace.Item(i).Delete();
                }
            }
        }

        /// <summary>
        /// 不关闭CAD，仅保存图形
        /// </summary>
        /// <param name="path"></param>
        public override void Save(string path)
        {
            string file = string.Empty;

            // The last character decides whether a separator is needed, and an empty path throws
            // here. The folder is created if it is missing. The file name comes from docName.
            string s = path.Substring(path.Length - 1, 1);

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            if (s != "\\")
            {
                file = path + "\\" + docName + ".dwg";
            }
            else
                file = path + docName + ".dwg";
            obj_Doc.SaveAs(file);
        }

        /// <summary>
        /// 另存为
        /// </summary>
        /// <param name="filePath"></param>
        public override void SaveAs(string filePath)
        {
            obj_Doc.SaveAs(filePath);
        }


        /// <summary>
        /// 创建一个块
        /// </summary>
        public override void AddNewDoc()
        {
            var blockName = "allBlocks";
            try
            {
                // Any existing "allBlocks" definition is removed first so the block starts empty.
                // When it does not exist, Item throws and the empty catch moves straight on to
                // creating it.
                tempBlock = obj_Doc.Blocks.Item(blockName);
                var tem = tempBlock;
                tempBlock = null;
                for (int i = obj_Doc.ModelSpace.Count - 1; i >= 0; i--)
                {
                    var blockRef = obj_Doc.ModelSpace.Item(i) as AcadBlockReference;
                    if (blockRef != null && blockRef.Name == blockName)
                        blockRef.Delete();
                }
                tem.Delete();
            }
            catch
            {

            }
            finally
            {
                // Runs whether or not the delete succeeded. The new block gets origin 0,0,0 and
                // one reference to it is placed at the model-space origin, so later *ToBlock calls
                // show up in the drawing through that reference.
                tempBlock = obj_Doc.Blocks.Add(new double[3], blockName);
                var obj = obj_Doc.ModelSpace.InsertBlock(new double[3], "allBlocks", 1, 1, 1, 0);
            }
        }


        /// <summary>
        /// 设置块中标注的文字高度和文字样式
        /// </summary>
        public override void CopyNewDocObjectToTemplateDoc(double x, double y, double scaleX = 1, double scaleY = 1, double scaleZ = 1, double rotation = 0)
        {
            // Only aligned dimensions are touched. The x, y, scale and rotation parameters are not
            // used.
            var bl = obj_Doc.Blocks.Item("allBlocks");

            for (int i = 0; i < bl.Count; i++)
            {
                var item = bl.Item(i);
                if (item is AcadDimAligned)
                {
                    var d = item as AcadDimAligned;
                    // Update is called after the height change and before the style is assigned.
                    d.TextHeight = 200;
                    d.Update();

                    d.TextStyle = obj_Doc.ActiveTextStyle.Name;
                }
            }
        }

        public override bool SetTempDoc()
        {
            if (tempDoc == null)
                return false;
            // Switches the working document to tempDoc and reports true when it is set.
            obj_Doc = tempDoc;
            return obj_Doc.Equals(tempDoc);
        }

        /// <summary>
        /// 另存为新文件，如果存在临时文件就打开临时文件并关闭当前文档
        /// </summary>
        /// <param name="filePath"></param>
        public override void SaveAsAndNewDoc(string filePath)
        {
            SaveAs(filePath);

            // When a temp file is set, it is reopened as the working document and the document
            // just saved is closed. The new document is opened before the old one is closed, so
            // obj_Doc never points at a closed document.
            if (tempFile != null)
            {
                var doc = obj_Doc;
                // The previous document is kept in a local so it can be closed after the switch.
                obj_Doc = obj_Acad.Documents.Open(tempFile);
                doc.Close();
            }
        }

        /// <summary>
        /// 生成一直线
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="len"></param>
        /// <param name="HV"></param>
        /// <returns></returns>
        public override void AddLine(BaseCAD.Layer layer, double x, double y, double len, int HV = 0)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);

            double[] PointAarry1 = new double[3];
            PointAarry1[0] = x;
            PointAarry1[1] = y;
            PointAarry1[2] = 0;
            double[] PointAarry2 = new double[3];
            // HV 0 draws the line len along +X, and any other value draws it along +Y. A negative
            // len draws it the other way.
            if (HV == 0)
            {
                PointAarry2[0] = x + len;
                PointAarry2[1] = y;
                PointAarry2[2] = 0;
            }
            else
            {
                PointAarry2[0] = x;
                PointAarry2[1] = y + len;
                PointAarry2[2] = 0;
            }

            obj_Doc.ModelSpace.AddLine(PointAarry1, PointAarry2);
        }

        /// <summary>
        /// 加字
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="txtHeight"></param>
        /// <param name="txtWidth"></param>
        /// <param name="txtString"></param>
        /// <returns></returns>
        public override object AddMText(BaseCAD.Layer layer, double x, double y, double txtHeight, double txtWidth, string txtString)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);

            double[] point = new double[3];
            point[0] = x;
            point[1] = y;
            point[2] = 0;
            var mtext = obj_Doc.ModelSpace.AddMText(point, 0, txtString);
            // Created with width 0 and then given its height and width afterwards.
            mtext.Height = txtHeight;
            mtext.Width = txtWidth;
            return mtext;
        }


        /// <summary>
        /// 加字
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="fontSize"></param>
        /// <param name="textString"></param>
        /// <returns></returns>
        public override object AddText(BaseCAD.Layer layer, double x, double y, double fontSize, string textString)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);

            double[] point = new double[3];
            point[0] = x;
            point[1] = y;
            point[2] = 0;
            var text = obj_Doc.ModelSpace.AddText(textString, point, fontSize);
            return text;
        }

        /// <summary>
        /// 圆形
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public override object AddCircle(BaseCAD.Layer layer, double x, double y, double size)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);

            double[] point = new double[3];
            point[0] = x;
            point[1] = y;
            point[2] = 0;
            object circle = obj_Doc.ModelSpace.AddCircle(point, size);
            return circle;
        }


        /// <summary>
        /// 生成矩形
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="IslabelX"></param>
        /// <param name="IslabelY"></param>
        /// <param name="text"></param>
        public override void AddSquare(BaseCAD.Layer layer, double startX, double startY, double width, double height, bool IslabelX, bool IslabelY, string text = null)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);

            // The four edges start from the lower-left corner: bottom, right, left, top.
            AddLine(layer, startX, startY, width, 0);
            AddLine(layer, startX + width, startY, height, 1);
            AddLine(layer, startX, startY, height, 1);
            AddLine(layer, startX, startY + height, width, 0);
            if (text != null)
                AddText(layer, startX + width / 2, startY + height / 2, 120, text);
            if (IslabelY)
            {
                // Edge labels show the length divided by 95 followed by "M". Example: a height of
                // 190 is labelled "2M". A side of zero length gets no label.
                if (height != 0)
                    AddText(layer, startX - 250, startY + height / 2, 120, (height / 95) + "M");
            }
            if (IslabelX)
            {
                if (width != 0)
                    AddText(layer, startX + width / 2, startY - 220, 120, (width / 95) + "M");
            }
        }


        /// <summary>
        /// 加虚线
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="len"></param>
        /// <param name="Color"></param>
        /// <param name="HV"></param>
        /// <returns></returns>
        public override object AddHiddenLine(BaseCAD.Layer layer, double x, double y, double len, string Color, int HV = 0)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);

            double[] En = new double[6];
            En[0] = x;
            En[1] = y;
            En[2] = 0;
            if (HV == 0)
            {
                En[3] = x + len;
                En[4] = y;
                En[5] = 0;
            }
            else
            {
                En[3] = x;
                En[4] = y + len;
                En[5] = 0;
            }
            // Drawn as a multiline with the current multiline style, so the dashed look depends on
            // that style and the loaded linetypes. The linetype scale is 60 and the multiline
            // scale 30.
            AcadMLine HiddenLine = obj_Doc.ModelSpace.AddMLine(En);
            HiddenLine.LinetypeScale = 60;
            HiddenLine.MLineScale = 30;
            HiddenLine.Update();
            return HiddenLine;
        }

        /// <summary>
        /// 绘制虚线
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="x2"></param>
        /// <param name="y2"></param>
        /// <returns></returns>
        public override object AddHiddenLine2(BaseCAD.Layer layer, double x, double y, double x2, double y2)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);

            double[] En = new double[6];
            En[0] = x;
            En[1] = y;
            En[2] = 0;
            En[3] = x2;
            En[4] = y2;
            En[5] = 0;

            AcadMLine HiddenLine = obj_Doc.ModelSpace.AddMLine(En);
            HiddenLine.LinetypeScale = 60;
            HiddenLine.MLineScale = 30;
            HiddenLine.Update();
            return HiddenLine;
        }


        /// <summary>
        /// 绘制虚线2
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="endX"></param>
        /// <param name="endY"></param>
        /// <returns></returns>
        public override object AddOneHidenLine(BaseCAD.Layer layer, double startX, double startY, double endX, double endY)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);
            // Changes the linetype of the whole active layer, not just of this line, so everything
            // on that layer is affected.
            obj_Doc.ActiveLayer.Linetype = "HIDDEN";
            double[] startPoint = new double[] { startX, startY, 0 };
            double[] endPoint = new double[] { endX, endY, 0 };
            AcadLine line = obj_Doc.ModelSpace.AddLine(startPoint, endPoint);
            line.LinetypeScale = 60;
            line.Update();
            return line;
        }

        /// <summary>
        /// 按点依次用直线连接
        /// </summary>
        /// <param name="points"></param>
        /// <param name="colorIndex"></param>
        public override void ConnectLine(List<System.Drawing.Point> points, int colorIndex = 7)
        {
            // Joins consecutive points. With fewer than two points no line is drawn.
            for (int i = 0; i < points.Count - 1; i++)
            {
                double X1 = points[i].X;
                double Y1 = points[i].Y;
                double X2 = points[i + 1].X;
                double Y2 = points[i + 1].Y;
                double[] point1 = new double[] { X1, Y1, 0 };
                double[] point2 = new double[] { X2, Y2, 0 };
                var line = obj_Doc.ModelSpace.AddLine(point1, point2);
                SetEntityColor(line, colorIndex);
            }
        }

        /// <summary>
        /// 镜头充满屏幕
        /// </summary>
        public override void ZoomExtents()
        {
            // Zooming is skipped while the application is hidden.
            if (obj_Acad.Visible)
                obj_Acad.ZoomExtents();
        }

        #region 从其他图库中获取东西

        /// <summary>
        /// 打开对应的图库DWG
        /// </summary>
        /// <param name="DwgName"></param>
        public override void GetBlocksFromDwg(string DwgName, int times = 10)
        {
            try
            {
                // A fresh ObjectDBX database is created for each attempt, and the previous DbxDoc
                // is replaced. Up to `times` retries are made one second apart, then a generic
                // exception is thrown.
                DbxDoc = (AxDbDocument)obj_Acad.GetInterfaceObject(proId);
                DbxDoc.Open(DwgName);
            }
            catch
            {
                if (times > 0)
                {
                    times--;
                    System.Threading.Thread.Sleep(1000);
                    GetBlocksFromDwg(DwgName, times);
                }
                else
                {
                    throw new Exception("打开图形失败");
                }
            }
        }

        /// <summary>
        /// 获得对应的块
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="blockName"></param>
        /// <param name="attributesDic"></param>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        /// <param name="scaleZ"></param>
        /// <param name="rotation"></param>
        /// <returns></returns>
        public override object InsertBlock(BaseCAD.Layer layer, double x, double y, string blockName, Dictionary<string, string> attributesDic, double scaleX = 1, double scaleY = 1, double scaleZ = 1, double rotation = 0)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);

            if (DbxDoc == null)
            {
                throw new Exception("Dwg文件未加载");
            }
            AcadBlock acadBlock = null;
            try
            {
                acadBlock = DbxDoc.Blocks.Item(blockName);
            }
            catch
            {
                throw new Exception("找不到图块：" + $"[{blockName}]，请确认图库中存在！");
            }

            #region 以下为新的解决方法，解决了块会被打散的问题

            // The block definition is copied from the library database into this drawing's block
            // table before inserting by name. Inserting by name only works once the definition
            // exists in obj_Doc.Blocks.
            object point1 = acadBlock.Origin;
            object objects = DbxDoc.CopyObjects(new AcadObject[] { acadBlock }, obj_Doc.Blocks);
            object point2 = acadBlock.Origin;
            // The insert goes by block name, so it resolves to whatever definition of that name
            // obj_Doc now holds after the copy.
            AcadBlockReference NewObjectDwg2 = obj_Doc.ModelSpace.InsertBlock(
                                                       new double[] { x, y, 0 },
                                                       blockName, scaleX, scaleY, scaleZ,
                                                       rotation);
            if (NewObjectDwg2 != null)
            {
                // Only attributes whose tag is a key in attributesDic get new text; others keep
                // their defaults. A null attributesDic throws here if the block has any
                // attributes.
                var attributes = NewObjectDwg2.GetAttributes();
                foreach (var item in attributes)
                {
                    var attReference = item as AcadAttributeReference;
                    if (attributesDic.ContainsKey(attReference.TagString))
                    {
                        attReference.TextString = attributesDic[attReference.TagString];
                    }
                }
            }
            #endregion

            return NewObjectDwg2;
        }


        /// <summary>
        /// 分解对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override object[] Explode(object obj)
        {
            AcadBlockReference blockRef = obj as AcadBlockReference;
            if (blockRef == null)
                return null;
            try
            {
                object[] objArray = (object[])blockRef.Explode();
                return objArray;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 从dwg文件中添加图块
        /// </summary>
        public override void AddBlocksFromDwg(double x, double y, string DwgName)
        {
            double[] addPoint = new double[3];
            addPoint[0] = x;
            addPoint[1] = y;
            addPoint[2] = 0;
            // Reuses an existing DbxDoc and opens DwgName into it.
            if (DbxDoc == null)
            {
                DbxDoc = (AxDbDocument)obj_Acad.GetInterfaceObject(proId);
            }

            DbxDoc.Open(DwgName);
            // Copies every block definition of the library file, including the ones whose names
            // start with '*'.
            foreach (AcadBlock acadBlock in DbxDoc.Blocks)
            {
                string blockName = acadBlock.Name;
                DbxDoc.CopyObjects(new AcadObject[] { acadBlock }, obj_Doc.Blocks);
            }
            // Inserts a block named by the DwgName string itself, so a definition with exactly
            // that name must exist in obj_Doc by now.
            obj_Doc.ModelSpace.InsertBlock(new double[] { x, y, 0 }, DwgName, 1, 1, 1, 0);
        }

        #endregion

        /// <summary>
        /// 释放cad资源
        /// </summary>
        public override void Dispose()
        {
            if (cad != null)
                cad.Dispose();
        }

        /// <summary>
        /// 设置窗口大小
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public override void SetFormSize(int width, int height)
        {
            cad.Application.Width = width;
            cad.Application.Height = height;
        }

        /// <summary>
        /// 设置位置
        /// </summary>
        public override void SetFormLocation(int left, int top)
        {
            cad.Application.WindowLeft = left;
            cad.Application.WindowTop = top;
        }

        /// <summary>
        /// 显示全部图形
        /// </summary>
        public override void ZoomAll()
        {
            obj_Acad.ZoomExtents();
        }

        /// <summary>
        /// 添加文字,hight各种需求的字体高度，rAngle 角度
        /// </summary>
        public override object AddText(BaseCAD.Layer layer, string text, double pointX, double pointY, double height, double rAngle = 0)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);
            var item = obj_Doc.ModelSpace.AddText(text, new double[3] { pointX, pointY, 0 }, height);

            if (rAngle != 0)
            {
                // Rotation is about the text's own insertion point, by rAngle in radians.
                item.Rotate(item.InsertionPoint, rAngle);
            }
            return item;
        }

        /// <summary>
        /// 添加多行文字
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="text"></param>
        /// <param name="pointX"></param>
        /// <param name="pointY"></param>
        /// <param name="width"></param>
        /// <param name="textHeight">如果是700就传700</param>
        /// <returns></returns>
        public override object AddMText(BaseCAD.Layer layer, string text, double pointX, double pointY, double width, double textHeight)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);
            var item = obj_Doc.ModelSpace.AddMText(new double[3] { pointX, pointY, 0 }, width, text);
            item.Height = textHeight;
            return item;
        }


        /// <summary>
        /// 添加Line
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="endX"></param>
        /// <param name="endY"></param>
        /// <returns></returns>
        public override object AddLine2(BaseCAD.Layer layer, double startX, double startY, double endX, double endY)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);
            var point1 = new double[3] { startX, startY, 0 };
            var point2 = new double[3] { endX, endY, 0 };

            var item = obj_Doc.ModelSpace.AddLine(point1, point2);
            return item;
        }

        /// <summary>
        /// 判断文档是否含有对应的线型，没有的话，自动加载
        /// </summary>
        /// <param name="lineType"></param>
        /// <returns></returns>
        public override void HasLineType(string lineType)
        {
            bool isHas = false;
            // Linetype names are compared case-sensitively here, so a differently cased existing
            // name triggers a load from acad.lin.
            for (int i = 0; i < obj_Doc.Linetypes.Count; i++)
            {
                if (obj_Doc.Linetypes.Item(i).Name == lineType)
                {
                    isHas = true;
                    break;
                }
            }
            if (!isHas)
            {
                obj_Doc.Linetypes.Load(lineType, "acad.lin");
            }
        }


        /// <summary>
        /// 设置直线的线型，文档中没有该线型时自动加载
        /// </summary>
        /// <param name="cadObj"></param>
        /// <param name="lineType"></param>
        /// <returns></returns>
        public override object SetLineTye(object cadObj, string lineType)
        {
            var line = cadObj as AcadLine;
            if (line == null)
                return cadObj;

            HasLineType(lineType);
            line.Linetype = lineType;

            return line;
        }

        /// <summary>
        /// AddPolyline
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public override object AddPolyline(BaseCAD.Layer layer, List<double> points, int colorIndex = -1)
        {
            if (points == null || points.Count <= 0)
                return null;

            //每三个表示一个点
            double[] polypoints = new double[points.Count / 2 + points.Count];
            // Flat list of X,Y pairs widened to X,Y,Z triples: n input values give n/2 + n slots.
            // Example: 4 values (two points) give 6 slots. An odd count leaves a pair half-read
            // and indexes past the end of the list.
            int index = 0;
            for (int i = 0; i < polypoints.Length; i += 3)
            {
                polypoints[i] = points[index];
                polypoints[i + 1] = points[index + 1];
                polypoints[i + 2] = 0;
                index += 2;
            }
            var outlineShape = obj_Doc.ModelSpace.AddPolyline(polypoints);
            if (colorIndex >= 0)
            {
                SetEntityColor(outlineShape, colorIndex);
            }
            return outlineShape;
        }

        /// <summary>
        /// AddMLine
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="points"></param>
        /// <returns></returns>
        public override object AddMLine(BaseCAD.Layer layer, List<double> points)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);

            //每三个表示一个点
            double[] polypoints = new double[points.Count / 2 + points.Count];
            int index = 0;
            for (int i = 0; i < polypoints.Length; i += 3)
            {
                polypoints[i] = points[index];
                polypoints[i + 1] = points[index + 1];
                polypoints[i + 2] = 0;
                index += 2;
            }
            var outlineShape = obj_Doc.ModelSpace.AddMLine(polypoints);
            return outlineShape;
        }

        public AcadEntity GetAcadEntityByObjectId(string objectId)
        {
            long objId = long.Parse(objectId);

            for (int i = 0; i < obj_Doc.ModelSpace.Count; i++)
            {
                if (obj_Doc.ModelSpace.Item(i).ObjectID == objId)
                {
                    return obj_Doc.ModelSpace.Item(i);
                }
            }
            return null;
        }

        /// <summary>
        /// 移动对象
        /// </summary>
        /// <param name="entity"></param>
        public override void MoveEntity(object entity, double x, double y)
        {
            AcadEntity en = entity as AcadEntity;

            // The move vector runs from the origin to (x,y), so this is a relative move by x,y,
            // not a move to that point.
            double[] StartPoint = new double[3] { 0, 0, 0 };
            double[] EndPoint = new double[3] { x, y, 0 };

            AcadLine ln = en as AcadLine;
            en.Move(StartPoint, EndPoint);
        }

        /// <summary>
        /// 移动AcadBlockReference
        /// </summary>
        /// <param name="block"></param>
        public override void MoveBlock(object block, double x, double y)
        {
            AcadBlockReference blockRef = block as AcadBlockReference;
            // Moves from the current insertion point to (x,y), so the block ends up with its
            // insertion point exactly at (x,y).
            double[] blockReferInsertionPoint = GetAcadBlockReferenceInsertionPoint(blockRef);

            double[] StartPoint = blockReferInsertionPoint;
            double[] EndPoint = new double[3] { x, y, 0 };

            blockRef.Move(StartPoint, EndPoint);
        }

        public override void SetEntityColor(object entity, int colorIndex)
        {
            if (entity == null)
                return;

            AcadEntity acadEntity = entity as AcadEntity;
            // The raw index is cast straight to ACAD_COLOR. Non-entities make acadEntity null and
            // throw.
            acadEntity.color = (ACAD_COLOR)colorIndex;
        }

        /// <summary>
        /// 复制对象
        /// </summary>
        /// <param name="entity"></param>
        public override object CopyEntity(object entity)
        {
            AcadEntity en = entity as AcadEntity;
            AcadEntity en2 = en.Copy();
            var DocUCS = obj_Doc.UserCoordinateSystems.Count > 0 ? obj_Doc.UserCoordinateSystems.Item(0) : null;
            return en2;
        }

        /// <summary>
        /// 旋转对象
        /// </summary>
        public override void Rotate(object entity, double baseX, double baseY, double angle)
        {
            AcadEntity en = entity as AcadEntity;

            en.Rotate(new double[3] { baseX, baseY, 0 }, angle);
        }

        /// <summary>
        /// 镜像对象
        /// </summary>
        /// <param name="deleteSource">删除原来的对象</param>
        public override object Mirror(object entity, double pointX, double pointY, double point2X, double point2Y, bool deleteSource = false)
        {
            AcadEntity en = entity as AcadEntity;

            // Mirror returns the new copy. The source is deleted only on request, after the copy
            // exists.
            object outobj = en.Mirror(new double[3] { pointX, pointY, 0 }, new double[3] { point2X, point2Y, 0 });
            if (deleteSource)
            {
                en.Delete();
            }
            return outobj;
        }

        /// <summary>
        /// 极环形对象阵列
        /// </summary>
        public override void Polar(object entity)
        {
            AcadEntity en = entity as AcadEntity;
            // The entity is arrayed into 30 copies spanning 10 radians about the origin.
            en.ArrayPolar(30, 10, new double[3] { 0, 0, 0 });
        }

        /// <summary>
        /// 矩形阵列
        /// </summary>
        public override void Rectangular(object entity, int NumberOfRows, int NumberOfColumns, int NumberOfLevels, double DistBetweenRows, double DistBetweenCols, double DistBetweenLevels)
        {
            AcadEntity en = entity as AcadEntity;

            en.ArrayRectangular(NumberOfRows, NumberOfColumns, NumberOfLevels, DistBetweenRows, DistBetweenCols, DistBetweenLevels);
        }

        /// <summary>
        /// 给对象添加选择集
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="setsName"></param>
        public override void Select(object obj, string setsName)
        {
            AcadBlockReference block = obj as AcadBlockReference;

            AcadSelectionSet set = obj_Doc.SelectionSets.Item(setsName);
            short[] gpc = new short[1];
            gpc[0] = 0;
            object[] va = new object[1];
            va[0] = "*";
            // The selection is made at the block's insertion point on screen, with a filter of
            // group code 0 set to "*" (any entity type).
            set.SelectAtPoint(block.InsertionPoint, gpc, va);
        }

        /// <summary>
        /// Create Selection
        /// </summary>
        /// <param name="name">new SelectioSet name</param>
        public override void CreateSelectSet(string name)
        {
            AcadSelectionSet sset = obj_Doc.SelectionSets.Add(name);
        }

        /// <summary>
        /// 缩放选择集中各对象，从原点
        /// </summary>
        /// <param name="name"></param>
        public override void ScaleSelectSet(string name)
        {
            AcadSelectionSet set = obj_Doc.SelectionSets.Item(name);
            double[] BasePoint = new double[3];
            for (int i = 0; i < set.Count; i++)
            {
                AcadEntity en = set.Item(i);
                // Every entity in the set is scaled by half about the origin.
                en.ScaleEntity(BasePoint, 0.5);
            }
        }

        /// <summary>
        /// 清空当前选择集
        /// </summary>
        public override void ClearSelect()
        {
            obj_Doc.ActiveSelectionSet.Clear();
        }

        /// <summary>
        /// 获取块的坐标
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override object GetEntityCoord(object obj)
        {
            AcadEntity en = obj as AcadEntity;
            switch (en.ObjectName)
            {
                case "AcDbBlockReference":
                    AcadBlockReference block = en as AcadBlockReference;
                    return block.InsertionPoint;
            }
            // Returns the insertion point for block references only, and an empty string for every
            // other entity type.
            return string.Empty;
        }

        /// <summary>
        /// 缩放选择集对象
        /// </summary>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        /// <param name="scaleZ"></param>
        public override void ScaleSelect(double scaleX, double scaleY, double scaleZ = 1)
        {

        }

        /// <summary>
        /// 直线标注--和AddDimAlignedToBlock是一样的，主要是怕CAD在外面运行的，不是放在块里面，用这个。CAD在块里，用AddDimAlignedToBlock。
        /// </summary>
        /// <param name="points"></param>
        /// <param name="textDis"></param>
        public override object AddDimAligned(object points, double textDis)
        {
            // `points` must be a double[] holding at least x1,y1,x2,y2. Anything else makes
            // `point` null and the indexing below throws.
            double[] point = points as double[];

            double[] end1 = new double[] { point[0], point[1], 0 };
            double[] end2 = new double[] { point[2], point[3], 0 };
            double[] p = new double[3];
            // Only vertical (same X) or horizontal (same Y) segments are accepted. The dimension
            // line is placed textDis off the segment, at the midpoint of the other axis. Example:
            // (0,0)-(0,400) with textDis 100 gives the point (100,200).
            if (end1[0] == end2[0])
            {
                p[0] = end1[0] + textDis;
                if (end1[1] > end2[1])
                {
                    p[1] = ((end1[1] - end2[1]) / 2) + end2[1];
                }
                else
                {
                    p[1] = ((end2[1] - end1[1]) / 2) + end1[1];
                }

            }
            else if (end1[1] == end2[1])
            {
                p[1] = end1[1] + textDis;
                if (end1[0] > end2[0])
                {
                    p[0] = ((end1[0] - end2[0]) / 2) + end2[0];
                }
                else
                {
                    p[0] = ((end2[0] - end1[0]) / 2) + end1[0];
                }
            }
            else
            {
                throw new Exception("直线标注，只能垂直或者横着");
            }
            // Text height 119 and fractional units are applied after creation, for this dimension
            // only.
            AcadDimAligned dim = obj_Doc.ModelSpace.AddDimAligned(end1, end2, p);
            dim.TextHeight = 119;
            dim.UnitsFormat = AcDimLUnits.acDimLFractional;
            return dim;
        }

        /// <summary>
        /// 直线标注
        /// </summary>
        /// <param name="objAcad"></param>
        public override void AddDimAligned(object objAcad)
        {
            AcadLine line = objAcad as AcadLine;

            double[] end1 = line.StartPoint as double[];
            double[] end2 = line.EndPoint as double[];
            //如果是垂直了
            double[] point = new double[3];
            // Lines that are not vertical are all treated as horizontal; a slanted line still gets
            // its text point offset 100 in Y from the start point.
            if (end1[0] == end2[0])
            {
                point[0] = end1[0] + 100;
                point[1] = ((end2[1] - end1[1]) / 2) + end1[1];
                point[2] = 0;
            }
            else
            {
                point[0] = ((end2[0] - end1[0]) / 2) + end1[0];
                point[1] = end1[1] + 100;
                point[2] = 0;
            }
            obj_Doc.ModelSpace.AddDimAligned(line.StartPoint, line.EndPoint, point);
        }

        /// <summary>
        /// 创建表格
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="pointX"></param>
        /// <param name="pointY"></param>
        /// <param name="rows"></param>
        /// <param name="columns"></param>
        /// <param name="rowHeight"></param>
        /// <param name="columnWidth"></param>
        /// <param name="isFirstMerge"></param>
        /// <returns></returns>
        public override object AddTable(BaseCAD.Layer layer, double pointX, double pointY, int rows, int columns, double rowHeight, double columnWidth, bool isFirstMerge = true)
        {
            obj_Doc.ActiveLayer = obj_Doc.Layers.Item((int)layer);

            var cadTable = obj_Doc.ModelSpace.AddTable(new double[] { pointX, pointY, 0 }, rows, columns, rowHeight, columnWidth);
            if (!isFirstMerge)
            {
                // The first row is reformatted as a data row and then unmerged from column 0 up to
                // the last column, so the title row is split into ordinary cells.
                cadTable.SetCellFormat(0, 0, AcRowType.acDataRow.ToString());
                cadTable.UnmergeCells(0, 0, 0, columns - 1);
                cadTable.Update();
            }
            return cadTable;
        }

        /// <summary>
        /// 合并表格
        /// </summary>
        /// <param name="objTable"></param>
        /// <param name="minRow"></param>
        /// <param name="maxRow"></param>
        /// <param name="minCol"></param>
        /// <param name="maxCol"></param>
        public override void TableMergeCells(object objTable, int minRow, int maxRow, int minCol, int maxCol)
        {
            AcadTable table = objTable as AcadTable;
            table.MergeCells(minRow, maxRow, minCol, maxCol);
        }

        /// <summary>
        ///设置列宽
        /// </summary>
        /// <param name="objTable"></param>
        /// <param name="col"></param>
        /// <param name="width"></param>
        public override void TableSetColumnWidth(object objTable, int col, double width)
        {
            AcadTable table = objTable as AcadTable;
            table.SetColumnWidth(col, width);
        }

        /// <summary>
        /// 添加表格文字
        /// </summary>
        /// <param name="objTable"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="fontHeight"></param>
        /// <param name="text"></param>
        public override void TableCellsText(object objTable, int row, int col, double fontHeight, string text)
        {
            AcadTable table = objTable as AcadTable;
            //单元格中间显示文字
            table.SetCellAlignment(row, col, AcCellAlignment.acMiddleCenter);
            // Sets the text height for every row of the same type as `row`, not just for this
            // cell.
            table.SetTextHeight((int)table.GetRowType(row), fontHeight);
            table.SetText(row, col, text);
        }

        /// <summary>
        /// 添加表格文字并且居中
        /// </summary>
        /// <param name="objTable"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="fontHeight"></param>
        /// <param name="text"></param>
        public override void TableCellsTextAndCenter(object objTable, int row, int col, double fontHeight, string text)
        {
            // Alignment is applied twice. The value 5 is cast to AcCellAlignment, so it replaces
            // the acMiddleCenter set inside TableCellsText.
            TableCellsText(objTable, row, col, fontHeight, text);
            //根据单元格，每个格子的文字对应不同，如果有点就是4，如果没点就是5
            TableCellsAlignment(objTable, row, col, 5);
        }

        /// <summary>
        /// 单元格文字颜色
        /// </summary>
        /// <param name="objTable"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="acColor"></param>
        public override void TableCellsContantColor(object objTable, int row, int col, int acColor)
        {
            AcadTable table = objTable as AcadTable;
            // The cell's current color object is read, its index changed, and then written back.
            // Changing the object alone would not update the cell.
            AcadAcCmColor color1 = table.GetCellContentColor(row, col);
            color1.ColorIndex = (AcColor)acColor;
            table.SetCellContentColor(row, col, color1);
        }

        /// <summary>
        /// 获取table的坐标和宽高
        /// </summary>
        /// <param name="objTable"></param>
        public override double[] TablePosition(object objTable)
        {
            AcadTable table = objTable as AcadTable;
            double[] objInsertPoint = (double[])table.InsertionPoint;
            var width = table.Width;
            var height = table.Height;
            return new double[] { objInsertPoint[0], objInsertPoint[1], width, height };
        }

        /// <summary>
        /// 移动到指定的点
        /// </summary>
        /// <param name="objTable"></param>
        /// <param name="pointX"></param>
        /// <param name="pointY"></param>
        public override void TableMoveTo(object objTable, double pointX, double pointY)
        {
            AcadTable table = objTable as AcadTable;

            // Moves from the insertion point to (pointX, pointY), so the table's insertion point
            // lands there.
            double[] objInsertPoint = (double[])table.InsertionPoint;
            double[] StartPoint = objInsertPoint;
            double[] EndPoint = new double[3] { pointX, pointY, 0 };
            table.Move(StartPoint, EndPoint);
        }

        /// <summary>
        /// 设置表格方向[TRUE向下]
        /// </summary>
        /// <param name="objTabel"></param>
        /// <param name="topToBottom"></param>
        public override void TabelCellsDir(object objTabel, bool topToBottom)
        {
            AcadTable table = objTabel as AcadTable;
            //TRUE向下流程
            table.FlowDirection = topToBottom ? AcTableDirection.acTableTopToBottom : AcTableDirection.acTableBottomToTop;
        }

        /// <summary>
        /// 设置单元格文字的对齐方式
        /// </summary>
        /// <param name="objTable"></param>
        /// <param name="alignmentNum"></param>
        public override void TableCellsAlignment(object objTable, int row, int col, int alignmentNum)
        {
            AcadTable table = objTable as AcadTable;
            table.SetCellAlignment(row, col, (AcCellAlignment)alignmentNum);
        }

        public override int TableRowAdd(object objTable, int rowCount, double rowHeight)
        {
            AcadTable table = objTable as AcadTable;
            //添加行
            var rows = table.Rows;
            table.InsertRows(rows, rowHeight, rowCount);
            table.Update();
            return rows;
        }

        /// <summary>
        /// 缩放cad
        /// </summary>
        /// <param name="basePointX"></param>
        /// <param name="basePointY"></param>
        /// <param name="scaleFactor"></param>
        public override void Scale(object entity, double basePointX, double basePointY, double scaleFactor)
        {
            AcadEntity acadEntity = entity as AcadEntity;
            if (acadEntity == null)
                return;
            acadEntity.ScaleEntity(new double[] { basePointX, basePointY, 0 }, scaleFactor);
        }

        /// <summary>
        /// 对副本文档中所有图形按原来的比例进行放大
        /// </summary>
        /// <param name="basePointX"></param>
        /// <param name="basePointY"></param>
        public override void ScaleAll(double basePointX, double basePointY, double scaleFactor)
        {
            //百分比已经在程序中计算好，只需将程序备份的图纸进行放大即可
            for (int i = 0; i < obj_Doc.ModelSpace.Count; i++)
            {
                // The upper bound is re-read on every pass. Scaling does not add or remove
                // entities, so the count stays the same.
                AcadEntity en = obj_Doc.ModelSpace.Item(i);
                if (en != null)
                {
                    Scale(en, basePointX, basePointY, scaleFactor);
                }
            }
        }

        /// <summary>
        /// 拉伸
        /// </summary>
        public override void Strech()
        {
        }

        /// <summary>
        /// 获取图块的名称列表
        /// </summary>
        /// <returns></returns>
        public override List<string> GetBlockItemNames()
        {
            var blockItemNames = new List<string>();
            if (DbxDoc == null)
            {
                return blockItemNames;
            }
            for (int i = 0; i < DbxDoc.Blocks.Count; i++)
            {
                var item = DbxDoc.Blocks.Item(i);
                var name = item.Name;
                // Names starting with '*' or containing '$' are left out, so only ordinary block
                // names are listed.
                if (name.StartsWith("*") || name.Contains('$'))
                    continue;
                blockItemNames.Add(item.Name);
            }
            return blockItemNames;
        }

        /// <summary>
        /// 删除dwg中的指定名称的图块
        /// </summary>
        /// <param name="name"></param>
        public override void DeleteBlockItem(string name)
        {
            // Count and indexes change after a delete, so the entry right after a deleted block is
            // skipped.
            for (int i = 0; i < DbxDoc.Blocks.Count; i++)
            {
                var item = DbxDoc.Blocks.Item(i);
                if (item.Name == name)
                {
                    item.Delete();
                }
            }
        }

        /// <summary>
        /// 将dwg中指定的oldName替换成新的内容,最终保存
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        public override void RenameBlockItemName(string oldName, string newName, string fileName = null)
        {
            var item = DbxDoc.Blocks.Item(oldName);
            // A rename that fails, for example because the name is already taken, returns silently
            // and skips the save. An unknown oldName throws from Item instead.
            try
            {
                item.Name = newName;
            }
            catch (Exception)
            {
                return;
            }
            if (fileName != null)
            {
                DbxDoc.SaveAs(fileName);
            }
        }

        /// <summary>
        /// 旋转对象并返回
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="baseX"></param>
        /// <param name="baseY"></param>
        /// <param name="angle"></param>
        public override object Rolate(object entity, double baseX, double baseY, double angle)
        {
            AcadEntity en = entity as AcadEntity;
            en.Rotate(new double[3] { baseX, baseY, 0 }, angle);
            return en;
        }

        /// <summary>
        /// Add 矩形
        /// </summary>
        /// <param name="leftUpX"></param>
        /// <param name="leftUpY"></param>
        /// <param name="rightDownX"></param>
        /// <param name="rightDownY"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public override object AddRectangle(double leftUpX, double leftUpY, double rightDownX, double rightDownY, double width, double height)
        {
            // The top-left corner sends edges right by width and down by height. The bottom-right
            // corner sends edges left by width and up by height. With both corners given, the
            // four edges close only when the corners are consistent with width and height.
            object object1 = obj_Doc.ModelSpace.AddLine(new double[3] { leftUpX, leftUpY, 0 },
                new double[3] { leftUpX + width, leftUpY, 0 });

            object object2 = obj_Doc.ModelSpace.AddLine(new double[3] { leftUpX, leftUpY, 0 },
                new double[3] { leftUpX, leftUpY - height, 0 });

            object object3 = obj_Doc.ModelSpace.AddLine(new double[3] { rightDownX, rightDownY, 0 },
                new double[3] { rightDownX - width, rightDownY, 0 });

            object object4 = obj_Doc.ModelSpace.AddLine(new double[3] { rightDownX, rightDownY, 0 },
                new double[3] { rightDownX, rightDownY + height, 0 });

            var objectArr = new object[] { object1, object2, object3, object4 };
            return objectArr;
        }

        /// <summary>
        /// 删除一个cad实体
        /// </summary>
        public override void DeleteObj(object obj)
        {
            AcadEntity row = obj as AcadEntity;
            row.Delete();
        }

        /// <summary>
        /// AcadBlockReference
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override double[] GetAcadBlockReferenceInsertionPoint(object obj)
        {
            AcadBlockReference blockRef = obj as AcadBlockReference;
            // Returns null when the object is not a block reference or when its point is not a
            // double[]; for non-block-reference objects it may instead throw from blockRef being
            // null.
            object objPoint = blockRef.InsertionPoint as object;
            double[] blockReferInsertionPoint = objPoint as double[];
            return blockReferInsertionPoint;
        }

        /// <summary>
        /// 打印
        /// </summary>
        public override void Printer()
        {
        }

        /// <summary>
        /// 打开一个文件
        /// </summary>
        /// <param name="filePath"></param>
        public override void Open(string filePath)
        {
            var doc = obj_Acad.Documents.Open(filePath);
            obj_Doc = doc;
            Visible = true;
        }

        /// <summary>
        /// 将对象1的属性覆盖给对象2
        /// </summary>
        /// <param name="entity1"></param>
        /// <param name="entity2"></param>
        /// <param name="doc"></param>
        private void SetCommonProperties(IAcadObject entity1, IAcadObject entity2, AcadDocument doc)
        {
            AcadEntity en1 = entity1 as AcadEntity;
            AcadEntity en2 = entity2 as AcadEntity;

            //图层
            bool isExistLayer = false;
            for (int i = 0; i < doc.Layers.Count; i++)
            {
                AcadLayer layer = doc.Layers.Item(i);
                if (layer.Name == en1.Layer)
                {
                    isExistLayer = true;
                    break;
                }
            }
            // When the layer is missing in the target document, it is created and copied from the
            // source layer. Its linetype is loaded first so that assigning it succeeds.
            if (!isExistLayer)
            {
                var tempLayer = doc.Layers.Add(en1.Layer);
                AcadDocument sourceDoc = (AcadDocument)en1.Document;
                AcadLayer tempLayer2 = sourceDoc.Layers.Item(en1.Layer);

                AddLineType(doc, tempLayer2.Linetype);
                tempLayer.Linetype = tempLayer2.Linetype;
                tempLayer.Lineweight = tempLayer2.Lineweight;
                tempLayer.TrueColor = tempLayer2.TrueColor;
                tempLayer.Material = tempLayer2.Material;
            }
            en2.Layer = en1.Layer;

            // The entity's own linetype must be loaded into the target document before it is
            // assigned.
            AddLineType(doc, en1.Linetype);
            en2.Linetype = en1.Linetype;
            en2.Lineweight = en1.Lineweight;
            en2.Material = en1.Material;
            en2.TrueColor = en1.TrueColor;
        }

        /// <summary>
        /// 添加线型
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="lineTypeName"></param>
        private void AddLineType(AcadDocument doc, string lineTypeName)
        {
            bool isExistLineType = false;
            for (int i = 0; i < doc.Linetypes.Count; i++)
            {
                AcadLineType linetype = doc.Linetypes.Item(i);
                if (linetype.Name == lineTypeName)
                {
                    isExistLineType = true;
                    break;
                }
            }
            if (!isExistLineType)
            {
                // Each .lin file under Files\Lin next to the executable is tried in turn, and the
                // first one that loads the linetype wins. If none works, or the folder has no .lin
                // files, an exception is thrown. A missing folder throws from GetFiles.
                string linesPath = AppDomain.CurrentDomain.BaseDirectory + $"Files\\Lin\\";
                DirectoryInfo directory = new DirectoryInfo(linesPath);
                foreach (FileInfo file in directory.GetFiles("*.lin"))
                {
                    try
                    {
                        doc.Linetypes.Load(lineTypeName, file.FullName);
                        isExistLineType = true;
                    }
                    catch
                    {
                        continue;
                    }
                    break;
                }
                if (!isExistLineType)
                {
                    throw new Exception("加载线型失败！" + lineTypeName);
                }
            }
        }

        /// <summary>
        /// 图形复制到块中
        /// </summary>
        /// <param name="acadBlock"></param>
        /// <param name="entity"></param>
        private void CopyObjectToBlock(AcadBlock acadBlock, AcadEntity entity, AcadDocument doc)
        {
            // Only lines, circles, arcs and 2D polylines are rebuilt inside the block. Other types
            // are just logged.
            switch (entity.EntityName)
            {
                case "AcDbLine":
                    AcadLine line = (AcadLine)entity;
                    AcadLine cadEntity1 = acadBlock.AddLine(line.StartPoint, line.EndPoint);
                    SetCommonProperties(line, cadEntity1, doc);
                    break;

                case "AcDbCircle":
                    AcadCircle circle = (AcadCircle)entity;
                    AcadCircle cadEntity2 = acadBlock.AddCircle(circle.Center, circle.Radius);
                    SetCommonProperties(circle, cadEntity2, doc);
                    break;

                case "AcDbArc":
                    AcadArc arc = (AcadArc)entity;
                    AcadArc cadEntity3 = acadBlock.AddArc(arc.Center, arc.Radius, arc.StartAngle, arc.EndAngle);
                    SetCommonProperties(arc, cadEntity3, doc);
                    break;

                case "AcDb2dPolyline":
                    AcadPolyline polyline = (AcadPolyline)entity;
                    AcadPolyline cadEntity4 = acadBlock.AddPolyline(polyline.Coordinates);
                    SetCommonProperties(polyline, cadEntity4, doc);
                    break;
                default:
                    Debug.WriteLine(entity.EntityName);
                    break;
            }
            // The source entity is deleted in every case, including types that were not copied
            // into the block.
            entity.Delete();
        }

        public override object AddPolylineToBlock(List<double> points, int colorIndex = -1)
        {
            if (points == null || points.Count <= 0)
                return null;

            //每三个表示一个点
            double[] polypoints = new double[points.Count / 2 + points.Count];
            int index = 0;
            for (int i = 0; i < polypoints.Length; i += 3)
            {
                polypoints[i] = points[index];
                polypoints[i + 1] = points[index + 1];
                polypoints[i + 2] = 0;
                index += 2;
            }
            var outlineShape = tempBlock.AddPolyline(polypoints);
            if (colorIndex >= 0)
            {
                SetEntityColor(outlineShape, colorIndex);
            }
            return outlineShape;
        }

        public override object AddDimAlignedToBlock(object points, double textDis)
        {

            double[] point = points as double[];

            double[] end1 = new double[] { point[0], point[1], 0 };
            double[] end2 = new double[] { point[2], point[3], 0 };
            double[] p = new double[3];
            // Same placement rule as AddDimAligned, but the dimension is created inside tempBlock.
            if (end1[0] == end2[0])
            {
                p[0] = end1[0] + textDis;
                if (end1[1] > end2[1])
                {
                    p[1] = ((end1[1] - end2[1]) / 2) + end2[1];
                }
                else
                {
                    p[1] = ((end2[1] - end1[1]) / 2) + end1[1];
                }

            }
            else if (end1[1] == end2[1])
            {
                p[1] = end1[1] + textDis;
                if (end1[0] > end2[0])
                {
                    p[0] = ((end1[0] - end2[0]) / 2) + end2[0];
                }
                else
                {
                    p[0] = ((end2[0] - end1[0]) / 2) + end1[0];
                }
            }
            else
            {
                throw new Exception("直线标注，只能垂直或者横着");
            }

            // Precision zero shows whole numbers. Update is called so the new height, arrow size
            // and precision are applied.
            AcadDimAligned dim = tempBlock.AddDimAligned(end1, end2, p);
            dim.TextHeight = 119;
            dim.ArrowheadSize = 120;
            dim.PrimaryUnitsPrecision = AcDimPrecision.acDimPrecisionZero;
            dim.Update();
            // Both names are read but not used.
            var DimStyleName = dim.StyleName;
            var currentName = obj_Doc.ActiveDimStyle.Name;
            return dim;
        }


        public override object AddTextToBlock(string text, double pointX, double pointY, double height, double rAngle = 0)
        {
            var item = tempBlock.AddText(text, new double[3] { pointX, pointY, 0 }, height);
            if (rAngle != 0)
            {
                item.Rotate(item.InsertionPoint, rAngle);
            }
            return item;
        }

        /// <summary>
        /// 添加直线到块中
        /// </summary>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="endX"></param>
        /// <param name="endY"></param>
        /// <returns></returns>
        public override object AddLineToBlock(double startX, double startY, double endX, double endY)
        {
            var point1 = new double[3] { startX, startY, 0 };
            var point2 = new double[3] { endX, endY, 0 };

            var item = tempBlock.AddLine(point1, point2);
            return item;
        }


        /// <summary>
        /// 添加多行文字
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="txtHeight"></param>
        /// <param name="txtWidth"></param>
        /// <param name="txtString"></param>
        /// <returns></returns>
        public override object AddMTextToBlock(double x, double y, double txtHeight, double txtWidth, string txtString)
        {
            double[] point = new double[3];
            point[0] = x;
            point[1] = y;
            point[2] = 0;
            var mtext = tempBlock.AddMText(point, 0, txtString);
            mtext.Height = txtHeight;
            mtext.Width = txtWidth;
            return mtext;
        }

        /// <summary>
        /// 添加圆到块中
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public override object AddCircleToBlock(double x, double y, double size)
        {
            double[] point = new double[3];
            point[0] = x;
            point[1] = y;
            point[2] = 0;
            object circle = tempBlock.AddCircle(point, size);
            return circle;
        }


        /// <summary>
        /// 插入块到块中
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="blockName"></param>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        /// <param name="scaleZ"></param>
        /// <param name="rotation"></param>
        /// <returns></returns>
        public override object InsertBlockToBlock(double x, double y, string blockName, double scaleX = 1, double scaleY = 1, double scaleZ = 1, double rotation = 0)
        {
            // Returns null instead of throwing when AddNewDoc has not created tempBlock. DbxDoc
            // must already be loaded through GetBlocksFromDwg.
            if (tempBlock == null)
                return null;
            AcadBlock acadBlock = null;
            try
            {
                acadBlock = DbxDoc.Blocks.Item(blockName);
            }
            catch
            {
                throw new Exception("找不到图块：" + $"[{blockName}]，请确认图库中存在！");
            }
            // The definition goes into obj_Doc's block table, because a nested insert into
            // tempBlock resolves names there.
            DbxDoc.CopyObjects(new AcadObject[] { acadBlock }, obj_Doc.Blocks);
            AcadBlockReference NewObjectDwg2 = tempBlock.InsertBlock(
                                                       new double[] { x, y, 0 },
                                                       blockName, scaleX, scaleY, scaleZ,
                                                       rotation);
            return NewObjectDwg2;
        }
    }
}

#pragma warning restore 1591
