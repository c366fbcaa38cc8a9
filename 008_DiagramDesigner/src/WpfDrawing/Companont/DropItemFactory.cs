/*
 * Turns an element dropped on the designer canvas into placed diagram items, snapped to a grid of
 * 120 by 70 cells. A caller first gets the shared instance through CreateInstance, which stores
 * the target canvas and, in one overload, the group id in static fields. InitControl then reads
 * the dropped element's Tag and routes it to a builder. The pipe and converter builders add the
 * main item, then fill cells below it with empty indoor units joined to it by connectors that
 * carry the same group id. They finish by leaving the main item selected and focused.
 */
using DiagramDesigner;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WpfDrawing.Companont
{
    [Serializable]
    public class DropItemFactory
    {
        /// <summary>
        /// Single shared instance. Every field below is static, so every holder of the instance
        /// sees whatever canvas and id the most recent CreateInstance call stored.
        /// </summary>
        static DropItemFactory instance;
        /// <summary>
        /// Group id stamped on pipes, converters and their empty indoor units. Only the
        /// two-argument CreateInstance sets it, so the one-argument overload keeps the previous
        /// value.
        /// </summary>
        private static Guid id;
        /// <summary>
        /// 画布
        /// </summary>
        private static DesignerCanvas designerCanvas;

        /// <summary>
        /// Private, so outside code obtains the instance through CreateInstance.
        /// </summary>
        private DropItemFactory()
        {

        }

        /// <summary>
        /// 静态创建对象
        /// </summary>
        /// <param name="_designerCanvas">对应的DesignerCanvas容器对象</param>
        /// <param name="_id">分组标识</param>
        /// <returns></returns>
        public static DropItemFactory CreateInstance(DesignerCanvas _designerCanvas, Guid _id)
        {
            // The canvas and the group id are replaced on every call, so items go to the canvas
            // dropped on.
            if (instance == null)
            {
                instance = new DropItemFactory();
            }
            designerCanvas = _designerCanvas;
            id = _id;
            return instance;
        }
        /// <summary>
        /// Same as the overload above but leaves the stored group id unchanged, so items built
        /// afterwards reuse the id from the last call that supplied one.
        /// </summary>
        public static DropItemFactory CreateInstance(DesignerCanvas _designerCanvas)
        {
            if (instance == null)
            {
                instance = new DropItemFactory();
            }
            designerCanvas = _designerCanvas;
            return instance;
        }
        #region 初始化控件
        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="content"></param>
        /// <param name="position"></param>
        public void InitControl(FrameworkElement content, Point position)
        {
            // Dispatches on the dropped element's Tag. A tag that matches no case adds nothing,
            // and a null Tag throws NullReferenceException before any case is tried.
            switch (content.Tag.ToString())
            {
                case "fourPipe":
                    InitFourPipe(content, position);
                    break;
                case "indoor":
                    InitIndoor(content, position);
                    break;
                case "eightPipe":
                    InitEightPipe(content, position);
                    break;
                case "converter1":
                    InitOneConverter(content, position);
                    break;
                case "converter2":
                    InitTwoConverter(content, position);
                    break;
                case "converter4":
                    InitFourConverter(content, position);
                    break;
                case "converter8":
                    InitEightConverter(content, position);
                    break;
            }
        }

        /// <summary>
        /// 创建空的室内机帮上线的室外机
        /// </summary>
        /// <param name="designer"></param>
        public void CreateEmptyIndoorByIndoor(DesignerItem designer)
        {
            // Places a new Indoor, built from the given item's GroupParentId, at that item's exact
            // canvas coordinates without grid snapping, then adds it to the stored canvas.
            var indoor = new Indoor(designer.GroupParentId);
            Canvas.SetLeft(indoor, Canvas.GetLeft(designer));
            Canvas.SetTop(indoor, Canvas.GetTop(designer));
            designerCanvas.Children.Add(indoor);
        }
        /// <summary>
        /// 初始化四管制
        /// </summary>
        /// <param name="content"></param>
        /// <param name="position"></param>
        private void InitFourPipe(FrameworkElement content, Point position)
        {
            var pipe = new FourPipe();
            pipe.GroupId = id;
            pipe.IsGroup = true;
            pipe.Content = content;
            pipe.MyBorderTickness = new Thickness(0);
            // 80 by 30 equals FourNodeWidth and FourNodeHeight in GridConst, but the values are
            // written as literals here, so changing those constants does not resize this item.
            pipe.Width = 80;
            pipe.Height = 30;
            // Snaps to the grid: the drop point is truncated to a whole column of 120 and row of
            // 70, then offset by 20. A drop at (250, 150) gives column 2, so left 260, and row 2,
            // so top 160. Math.Max keeps the result non-negative: at x = -130 the column is -1,
            // giving -100, which becomes 0.
            Canvas.SetLeft(pipe, Math.Max(0, ((int)(position.X / 120)) * 120 + 20));
            Canvas.SetTop(pipe, Math.Max(0, ((int)(position.Y / 70)) * 70 + 20));
            designerCanvas.Children.Add(pipe);
            // Builds the four empty indoor units and their connectors after the pipe is already on
            // the canvas.
            InitEmptyIndoorByPipe(PipeType.FourPipe, position, pipe);
            // Clearing the selection first leaves the new pipe as the item marked selected here,
            // and Focus is then called on it.
            designerCanvas.DeselectAll();
            pipe.IsSelected = true;
            pipe.Focus();
        }
        /// <summary>
        /// 初始化八管制
        /// </summary>
        /// <param name="content"></param>
        /// <param name="position"></param>
        private void InitEightPipe(FrameworkElement content, Point position)
        {
            var pipe = new EightPipe();
            pipe.GroupId = id;
            pipe.IsGroup = true;
            pipe.Content = content;
            pipe.MyBorderTickness = new Thickness(0);
            // 160 wide, twice the four-pipe width and equal to EightNodeWidth in GridConst. The
            // left offset below is 40 rather than 20.
            pipe.Width = 160;
            pipe.Height = 30;
            // A drop at (250, 150) gives left 2 * 120 + 40 = 280 and top 160.
            Canvas.SetLeft(pipe, Math.Max(0, ((int)(position.X / 120)) * 120 + 40));
            Canvas.SetTop(pipe, Math.Max(0, ((int)(position.Y / 70)) * 70 + 20));
            designerCanvas.Children.Add(pipe);
            InitEmptyIndoorByPipe(PipeType.EightPipe, position, pipe);
            designerCanvas.DeselectAll();
            pipe.IsSelected = true;
            pipe.Focus();
        }

        /// <summary>
        /// 初始化室内机
        /// </summary>
        /// <param name="content"></param>
        /// <param name="position"></param>
        private void InitIndoor(FrameworkElement content, Point position)
        {
            // Unlike pipes and converters, a dropped indoor unit is built from the content alone,
            // with no group id argument, no child units and no connectors. It is only placed in
            // its cell with a left offset of 30.
            var indoor = new Indoor(content);
            //室内机只需要移动点击区域里头
            Canvas.SetLeft(indoor, Math.Max(0, ((int)(position.X / 120)) * 120 + 30));
            Canvas.SetTop(indoor, Math.Max(0, ((int)(position.Y / 70)) * 70 + 20));
            designerCanvas.Children.Add(indoor);
            designerCanvas.DeselectAll();
            indoor.IsSelected = true;
            indoor.Focus();
        }
        /// <summary>
        /// 根据管制类型初始化室内机（空的室内机）
        /// </summary>
        /// <param name="type"></param>
        /// <param name="position"></param>
        /// <param name="pipe"></param>
        private void InitEmptyIndoorByPipe(PipeType type, Point position, DesignerItem pipe)
        {
            // Types other than FourPipe and EightPipe add nothing. The pipe is cast with as, so a
            // mismatched item arrives in the callee as null.
            switch (type)
            {
                case PipeType.FourPipe:
                    InitFourPipeEmptyIndoor(position, pipe as FourPipe);
                    break;
                case PipeType.EightPipe:
                    InitEightPipeEmptyIndoor(position, pipe as EightPipe);
                    break;
            }
        }

        /// <summary>
        /// 初始化四管制里面的空室内机
        /// </summary>
        /// <param name="position"></param>
        /// <param name="pipe"></param>
        private void InitFourPipeEmptyIndoor(Point position, FourPipe pipe)
        {
            // Four units, one per connection point, in the row just below the pipe, starting one
            // column to the right of the drop cell.
            for (int i = 1; i <= 4; i++)
            {
                var indoor = new Indoor(id);
                int positionX = (int)(position.X / 120);
                int positionY = (int)(position.Y / 70);
                // For a drop at (250, 150) the base cell is column 2, row 2, so the units go at
                // lefts 390, 510, 630 and 750 and at top (2 + 1) * 70 + 20 = 230.
                Canvas.SetLeft(indoor, Math.Max(0, (positionX + i) * 120 + 30));
                Canvas.SetTop(indoor, Math.Max(0, (positionY + 1) * 70 + 20));
                // A ConnectorFactory is fetched on each pass. The loop index is cast to
                // PointTypeEnum to pick which connection point of the pipe the unit joins, and the
                // connector is created before the unit is added to the canvas.
                var connectorFactory = ConnectorFactory.CreateInstance(designerCanvas, new Guid());
                connectorFactory.CreateConnector(pipe, indoor, (PointTypeEnum)i, id);
                designerCanvas.Children.Add(indoor);
            }
        }

        /// <summary>
        /// 初始化八管制里面的空室内机
        /// </summary>
        /// <param name="position"></param>
        /// <param name="pipe"></param>
        private void InitEightPipeEmptyIndoor(Point position, EightPipe pipe)
        {
            // Eight units in one row, starting one column to the right of the drop cell.
            for (int i = 1; i <= 8; i++)
            {
                var indoor = new Indoor(id);
                int positionX = (int)(position.X / 120);
                int positionY = (int)(position.Y / 70);
                Canvas.SetLeft(indoor, Math.Max(0, (positionX + i) * 120 + 30));
                // Two rows below the drop cell instead of one. For a drop at (250, 150) the top is
                // (2 + 2) * 70 + 20 = 300, and the lefts run from 390 to 1230 in steps of 120.
                Canvas.SetTop(indoor, Math.Max(0, (positionY + 2) * 70 + 20));
                var connectorFactory = ConnectorFactory.CreateInstance(designerCanvas, new Guid());
                connectorFactory.CreateConnector(pipe, indoor, (PointTypeEnum)i, id);
                designerCanvas.Children.Add(indoor);
            }
        }
        #endregion

        #region 初始化换算器
        /// <summary>
        /// 初始化一分支换算器
        /// </summary>
        /// <param name="content"></param>
        /// <param name="position"></param>
        private void InitOneConverter(FrameworkElement content, Point position)
        {
            // The converter receives the group id and the dropped content through its constructor
            // rather than through property setters as the pipe builders use.
            var oneConverter = new OneConverter(id, content);
            Canvas.SetLeft(oneConverter, Math.Max(0, ((int)(position.X / 120)) * 120 + 20));
            Canvas.SetTop(oneConverter, Math.Max(0, ((int)(position.Y / 70)) * 70 + 20));
            designerCanvas.Children.Add(oneConverter);

            // Adds the single empty unit and its connector once the converter is on the canvas.
            InitEmptyIndoorByConverter(ConverterType.OneConverter, position, oneConverter);
            designerCanvas.DeselectAll();
            oneConverter.IsSelected = true;
            oneConverter.Focus();
        }

        /// <summary>
        /// 初始化二分支换算器
        /// </summary>
        /// <param name="content"></param>
        /// <param name="position"></param>
        private void InitTwoConverter(FrameworkElement content, Point position)
        {
            var twoConverter = new TwoConverter(id, content);
            Canvas.SetLeft(twoConverter, Math.Max(0, ((int)(position.X / 120)) * 120 + 20));
            Canvas.SetTop(twoConverter, Math.Max(0, ((int)(position.Y / 70)) * 70 + 20));

            designerCanvas.Children.Add(twoConverter);

            InitEmptyIndoorByConverter(ConverterType.TwoConverter, position, twoConverter);
            designerCanvas.DeselectAll();
            twoConverter.IsSelected = true;
            twoConverter.Focus();
        }

        /// <summary>
        /// 初始化四分支换算器
        /// </summary>
        /// <param name="content"></param>
        /// <param name="position"></param>
        private void InitFourConverter(FrameworkElement content, Point position)
        {
            var fourConverter = new FourConverter(id, content);
            Canvas.SetLeft(fourConverter, Math.Max(0, ((int)(position.X / 120)) * 120 + 20));
            Canvas.SetTop(fourConverter, Math.Max(0, ((int)(position.Y / 70)) * 70 + 20));
            designerCanvas.Children.Add(fourConverter);

            InitEmptyIndoorByConverter(ConverterType.FourConverter, position, fourConverter);
            designerCanvas.DeselectAll();
            fourConverter.IsSelected = true;
            fourConverter.Focus();
        }

        /// <summary>
        /// 初始化八分支换算器
        /// </summary>
        /// <param name="content"></param>
        /// <param name="position"></param>
        private void InitEightConverter(FrameworkElement content, Point position)
        {
            var eightConverter = new EightConverter(id, content);
            // Uses the same left offset of 40 as the eight-pipe item; the one, two and four branch
            // converters use 20.
            Canvas.SetLeft(eightConverter, Math.Max(0, ((int)(position.X / 120)) * 120 + 40));
            Canvas.SetTop(eightConverter, Math.Max(0, ((int)(position.Y / 70)) * 70 + 20));
            designerCanvas.Children.Add(eightConverter);

            InitEmptyIndoorByConverter(ConverterType.EightConverter, position, eightConverter);
            designerCanvas.DeselectAll();
            eightConverter.IsSelected = true;
            eightConverter.Focus();
        }

        #endregion

        /// <summary>
        /// 根据换算器类型初始化空室内机
        /// </summary>
        /// <param name="type"></param>
        /// <param name="position"></param>
        /// <param name="converter"></param>
        private void InitEmptyIndoorByConverter(ConverterType type, Point position, DesignerItem converter)
        {
            // Routes by converter type. The converter is cast with as, so a mismatched type
            // reaches the builder as null.
            switch (type)
            {
                case ConverterType.OneConverter:
                    InitOneConverterEmptyIndoor(position, converter as OneConverter);
                    break;
                case ConverterType.TwoConverter:
                    InitTwoConverterEmptyIndoor(position, converter as TwoConverter);
                    break;
                case ConverterType.FourConverter:
                    InitFourConverterEmptyIndoor(position, converter as FourConverter);
                    break;
                case ConverterType.EightConverter:
                    InitEightConverterEmptyIndoor(position, converter as EightConverter);
                    break;
            }

        }

        /// <summary>
        /// 初始化换算器为一分支空室内机
        /// </summary>
        /// <param name="position"></param>
        /// <param name="converter"></param>
        private void InitOneConverterEmptyIndoor(Point position, OneConverter converter)
        {
            var indoor = new Indoor(id);
            int positionX = (int)(position.X / 120);
            int positionY = (int)(position.Y / 70);
            // The single unit sits in the same column as the converter, not one to the right. For
            // a drop at (250, 150) that is left 270 and top 230, and its connection point is fixed
            // to PointTypeEnum.One.
            Canvas.SetLeft(indoor, Math.Max(0, positionX * 120 + 30));
            Canvas.SetTop(indoor, Math.Max(0, (positionY + 1) * 70 + 20));
            var connectorFactory = ConnectorFactory.CreateInstance(designerCanvas, new Guid());
            connectorFactory.CreateConnector(converter, indoor, PointTypeEnum.One, id);
            designerCanvas.Children.Add(indoor);
        }

        /// <summary>
        /// 初始化换算器为二分支空室内机
        /// </summary>
        /// <param name="position"></param>
        /// <param name="converter"></param>
        private void InitTwoConverterEmptyIndoor(Point position, TwoConverter converter)
        {
            for (int i = 1; i <= 2; i++)
            {
                var indoor = new Indoor(id);
                int positionX = (int)(position.X / 120);
                int positionY = (int)(position.Y / 70);
                // For a drop at (250, 150) the two units go to lefts 390 and 510 at top 230.
                Canvas.SetLeft(indoor, Math.Max(0, (positionX + i) * 120 + 30));
                Canvas.SetTop(indoor, Math.Max(0, (positionY + 1) * 70 + 20));
                var connectorFactory = ConnectorFactory.CreateInstance(designerCanvas, new Guid());
                connectorFactory.CreateConnector(converter, indoor, (PointTypeEnum)i, id);
                designerCanvas.Children.Add(indoor);
            }
        }

        /// <summary>
        /// 初始化换算器为四分支空室内机
        /// </summary>
        /// <param name="position"></param>
        /// <param name="converter"></param>
        private void InitFourConverterEmptyIndoor(Point position, FourConverter converter)
        {
            for (int i = 1; i <= 4; i++)
            {
                var indoor = new Indoor(id);
                int positionX = (int)(position.X / 120);
                int positionY = (int)(position.Y / 70);
                Canvas.SetLeft(indoor, Math.Max(0, (positionX + i) * 120 + 30));
                Canvas.SetTop(indoor, Math.Max(0, (positionY + 1) * 70 + 20));
                var connectorFactory = ConnectorFactory.CreateInstance(designerCanvas, new Guid());
                connectorFactory.CreateConnector(converter, indoor, (PointTypeEnum)i, id);
                designerCanvas.Children.Add(indoor);
            }
        }
        /// <summary>
        /// 初始化换算器为八分支空室内机
        /// </summary>
        /// <param name="position"></param>
        /// <param name="converter"></param>
        private void InitEightConverterEmptyIndoor(Point position, EightConverter converter)
        {
            for (int i = 1; i <= 8; i++)
            {
                var indoor = new Indoor(id);
                int positionX = (int)(position.X / 120);
                int positionY = (int)(position.Y / 70);
                Canvas.SetLeft(indoor, Math.Max(0, (positionX + i) * 120 + 30));
                // As in the eight-pipe layout, these units sit two rows below the drop cell, at
                // top 300 for a drop at (250, 150).
                Canvas.SetTop(indoor, Math.Max(0, (positionY + 2) * 70 + 20));
                var connectorFactory = ConnectorFactory.CreateInstance(designerCanvas, new Guid());
                connectorFactory.CreateConnector(converter, indoor, (PointTypeEnum)i, id);
                designerCanvas.Children.Add(indoor);
            }
        }

    }
}
