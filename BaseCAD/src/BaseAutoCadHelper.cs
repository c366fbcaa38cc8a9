/*
 * Defines the baseline for a CAD drawing helper in which every virtual member does nothing and
 * returns the default for its type: false, null or 0. The one exception is Visible, an
 * auto-property that keeps whatever is set. Because all members are virtual, a subclass can
 * replace any subset, and code holding a base instance must handle null from every object- or
 * array-returning member. The members cover document lifecycle, drawing entities on a Layer,
 * editing and transforming entities, selection sets, tables, block management, and a parallel set
 * of ToBlock methods without a Layer argument.
 */
using System;
using System.Collections.Generic;

namespace BaseCAD
{
    /// <summary>
    /// CAD绘图基类：每个AutoCAD版本的AutoCadHelper重写这些成员；未列出的版本使用本类，各成员不做任何事
    /// </summary>
    public class BaseAutoCadHelper : IDisposable
    {
        /// <summary>
        /// The only member that holds state: the getter returns the last value set, or false before
        /// any set.
        /// </summary>
        public virtual bool Visible { get; set; }
        public virtual void Close() { }
        public virtual void Quit() { }
        public virtual void CloseAllInstance() { }
        public virtual void CloseAll() { }
        public virtual void AddDocument() { }
        public virtual void LoadLine() { }
        public virtual void Save(string path) { }
        public virtual void SaveAs(string filePath) { }
        public virtual void AddNewDoc() { }
        /// <summary>
        /// The scale defaults of 1 and rotation of 0 let callers pass only the position.
        /// </summary>
        public virtual void CopyNewDocObjectToTemplateDoc(double x, double y, double scaleX = 1, double scaleY = 1, double scaleZ = 1, double rotation = 0) { }
        /// <summary>
        /// Returns false here, so callers that branch on success take the failure path with a base
        /// instance.
        /// </summary>
        public virtual bool SetTempDoc() { return false; }
        public virtual void SaveAsAndNewDoc(string filePath) { }
        public virtual void AddLine(Layer layer, double x, double y, double len, int HV = 0) { }
        public virtual object AddMText(Layer layer, double x, double y, double txtHeight, double txtWidth, string txtString) { return null; }
        /// <summary>
        /// This AddText and the later AddText(layer, text, x, y, height, angle) differ in argument
        /// order, so the position of the string argument decides which overload binds.
        /// </summary>
        public virtual object AddText(Layer layer, double x, double y, double fontSize, string textString) { return null; }
        public virtual object AddCircle(Layer layer, double x, double y, double size) { return null; }
        public virtual void AddSquare(Layer layer, double startX, double startY, double width, double height, bool IslabelX, bool IslabelY, string text = null) { }
        public virtual object AddHiddenLine(Layer layer, double x, double y, double len, string Color, int HV = 0) { return null; }
        public virtual object AddHiddenLine2(Layer layer, double x, double y, double x2, double y2) { return null; }
        public virtual object AddOneHidenLine(Layer layer, double startX, double startY, double endX, double endY) { return null; }
        public virtual void ConnectLine(List<System.Drawing.Point> points, int colorIndex = 7) { }
        public virtual void ZoomExtents() { }
        public virtual void GetBlocksFromDwg(string DwgName, int times = 10) { }
        public virtual object InsertBlock(Layer layer, double x, double y, string blockName, Dictionary<string, string> attributesDic = null, double scaleX = 1, double scaleY = 1, double scaleZ = 1, double rotation = 0) { return null; }
        /// <summary>
        /// Returns null, not an empty array, so callers looping over the pieces must check for null
        /// first.
        /// </summary>
        public virtual object[] Explode(object obj) { return null; }
        public virtual void AddBlocksFromDwg(double x, double y, string DwgName) { }
        /// <summary>
        /// Implements IDisposable as a no-op, so a using block over a base instance releases
        /// nothing.
        /// </summary>
        public virtual void Dispose() { }
        public virtual void SetFormSize(int width, int height) { }
        public virtual void SetFormLocation(int left, int top) { }
        public virtual void ZoomAll() { }
        public virtual object AddText(Layer layer, string text, double pointX, double pointY, double height, double rAngle = 0) { return null; }
        /// <summary>
        /// This AddMText takes the string second, while the earlier overload takes it last; the
        /// argument order selects the overload.
        /// </summary>
        public virtual object AddMText(Layer layer, string text, double pointX, double pointY, double width, double textHeight) { return null; }
        public virtual object AddLine2(Layer layer, double startX, double startY, double endX, double endY) { return null; }
        public virtual void HasLineType(string lineType) { }
        public virtual object SetLineTye(object cadObj, string lineType) { return null; }
        /// <summary>
        /// colorIndex defaults to -1 here and to 7 in ConnectLine, and the base ignores both.
        /// </summary>
        public virtual object AddPolyline(Layer layer, List<double> points, int colorIndex = -1) { return null; }
        public virtual object AddMLine(Layer layer, List<double> points) { return null; }
        public virtual void MoveEntity(object entity, double x, double y) { }
        public virtual void MoveBlock(object block, double x, double y) { }
        public virtual void SetEntityColor(object entity, int colorIndex) { }
        public virtual object CopyEntity(object entity) { return null; }
        public virtual void Rotate(object entity, double baseX, double baseY, double angle) { }
        /// <summary>
        /// deleteSource defaults to false; the base returns null and leaves the entity untouched
        /// either way.
        /// </summary>
        public virtual object Mirror(object entity, double pointX, double pointY, double point2X, double point2Y, bool deleteSource = false) { return null; }
        public virtual void Polar(object entity) { }
        public virtual void Rectangular(object entity, int NumberOfRows, int NumberOfColumns, int NumberOfLevels, double DistBetweenRows, double DistBetweenCols, double DistBetweenLevels) { }
        public virtual void Select(object obj, string setsName) { }
        public virtual void CreateSelectSet(string name) { }
        public virtual void ScaleSelectSet(string name) { }
        public virtual void ClearSelect() { }
        public virtual object GetEntityCoord(object obj) { return null; }
        public virtual void ScaleSelect(double scaleX, double scaleY, double scaleZ = 1) { }
        /// <summary>
        /// AddDimAligned is overloaded by argument count: the two-argument form returns an object,
        /// and the one-argument form returns nothing.
        /// </summary>
        public virtual object AddDimAligned(object points, double textDis) { return null; }
        public virtual void AddDimAligned(object objAcad) { }
        /// <summary>
        /// The table members take the table as an untyped object, so the null that AddTable returns
        /// here can flow into them without error, since they also do nothing.
        /// </summary>
        public virtual object AddTable(Layer layer, double pointX, double pointY, int rows, int columns, double rowHeight, double columnWidth, bool isFirstMerge = true) { return null; }
        public virtual void TableMergeCells(object objTable, int minRow, int maxRow, int minCol, int maxCol) { }
        public virtual void TableSetColumnWidth(object objTable, int col, double width) { }
        public virtual void TableCellsText(object objTable, int row, int col, double fontHeight, string text) { }
        public virtual void TableCellsTextAndCenter(object objTable, int row, int col, double fontHeight, string text) { }
        public virtual void TableCellsContantColor(object objTable, int row, int col, int acColor) { }
        /// <summary>
        /// Returns null rather than a coordinate array, so check for null before indexing; the same
        /// holds for GetAcadBlockReferenceInsertionPoint.
        /// </summary>
        public virtual double[] TablePosition(object objTable) { return null; }
        public virtual void TableMoveTo(object objTable, double pointX, double pointY) { }
        public virtual void TabelCellsDir(object objTabel, bool topToBottom) { }
        public virtual void TableCellsAlignment(object objTable, int row, int col, int alignmentNum) { }
        /// <summary>
        /// Returns 0 here, whatever rowCount is requested.
        /// </summary>
        public virtual int TableRowAdd(object objTable, int rowCount, double rowHeight) { return 0; }
        public virtual void Scale(object entity, double basePointX, double basePointY, double scaleFactor) { }
        public virtual void ScaleAll(double basePointX, double basePointY, double scaleFactor) { }
        public virtual void Strech() { }
        /// <summary>
        /// Returns null, not an empty list.
        /// </summary>
        public virtual List<string> GetBlockItemNames() { return null; }
        public virtual void DeleteBlockItem(string name) { }
        public virtual void RenameBlockItemName(string oldName, string newName, string fileName = null) { }
        /// <summary>
        /// Rolate differs from Rotate only in returning an object; both ignore their arguments
        /// here.
        /// </summary>
        public virtual object Rolate(object entity, double baseX, double baseY, double angle) { return null; }
        public virtual object AddRectangle(double leftUpX, double leftUpY, double rightDownX, double rightDownY, double width, double height) { return null; }
        public virtual void DeleteObj(object obj) { }
        public virtual double[] GetAcadBlockReferenceInsertionPoint(object obj) { return null; }
        public virtual void Printer() { }
        public virtual void Open(string filePath) { }
        /// <summary>
        /// These ToBlock methods mirror AddPolyline, AddDimAligned, AddText, AddLine2, AddMText,
        /// AddCircle and InsertBlock, but they take no Layer, and InsertBlockToBlock takes no
        /// attribute dictionary. Each returns null here.
        /// </summary>
        public virtual object AddPolylineToBlock(List<double> points, int colorIndex = -1) { return null; }
        public virtual object AddDimAlignedToBlock(object points, double textDis) { return null; }
        public virtual object AddTextToBlock(string text, double pointX, double pointY, double height, double rAngle = 0) { return null; }
        public virtual object AddLineToBlock(double startX, double startY, double endX, double endY) { return null; }
        public virtual object AddMTextToBlock(double x, double y, double txtHeight, double txtWidth, string txtString) { return null; }
        public virtual object AddCircleToBlock(double x, double y, double size) { return null; }
        public virtual object InsertBlockToBlock(double x, double y, string blockName, double scaleX = 1, double scaleY = 1, double scaleZ = 1, double rotation = 0) { return null; }
    }
}
