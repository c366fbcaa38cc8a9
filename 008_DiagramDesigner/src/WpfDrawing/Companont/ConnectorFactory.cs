/*
 * Builds connection lines as Connector paths and adds them to a DesignerCanvas. CreateInstance
 * hands out one shared factory and stores the target canvas and a group id in static fields, so it
 * must run before either public drawing method. CreateConnectors draws two legs from a branch Node
 * to two items. It picks each leg's side from the items' relative canvas positions and routes by
 * the target's type: Indoor, Node or any other DesignerItem. The public CreateConnector overload
 * instead draws one leg from a numbered outlet point of a pipe or converter item to another item.
 * Every leg is a list of points in canvas coordinates, turned into a one-figure PathGeometry and
 * placed at the canvas origin.
 */
namespace WpfDrawing.Companont
{
    using DiagramDesigner;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using VRFDrawing.Factory;

    /// <summary>
    /// All state lives in static fields, so every reference returned by CreateInstance shares the
    /// same canvas, group id and connection type. The private constructor leaves CreateInstance as
    /// the only way to get an instance.
    /// </summary>
    [Serializable]
    public class ConnectorFactory
    {
        /// <summary>
        /// Canvas that receives every Connector built here. Only CreateInstance sets it, and
        /// Dispose leaves it in place. Before the first CreateInstance it is null, and Children.Add
        /// then throws NullReferenceException.
        /// </summary>
        private static DesignerCanvas designerCanvas;

        private static ConnectorFactory instance;

        /// <summary>
        /// Group id put on both legs built by CreateConnectors. The public CreateConnector overload
        /// ignores it and uses its own Guid argument.
        /// </summary>
        private static Guid id = new Guid();

        /// <summary>
        /// Connection type of the latest CreateConnectors call. CreateConnector and
        /// GetNodeConnectNode read it afterwards, so it must be stored before they run.
        /// </summary>
        private static ItemConnectionType connectType;

        private ConnectorFactory()
        {
        }

        /// <summary>
        /// Every call replaces the canvas and the group id.
        /// </summary>
        public static ConnectorFactory CreateInstance(DesignerCanvas _designerCanvas, Guid _id)
        {
            // Creates the single instance on the first call only; later calls return that same
            // object, so earlier holders also see the new canvas and id.
            if (instance == null)
            {
                instance = new ConnectorFactory();
            }
            designerCanvas = _designerCanvas;

            id = _id;

            return instance;
        }

        public static void Dispose()
        {
            // Drops only the cached instance. The static canvas, id and connection type keep their
            // values until the next CreateInstance or CreateConnectors call.
            instance = null;
        }

        /// <summary>
        /// Draws the two legs joining a branch Node to source and sink, tags both with the shared
        /// group id and adds them to the canvas. The helpers read connectType, so it is stored
        /// before any leg is built.
        /// </summary>
        public void CreateConnectors(ContentControl source, ContentControl sink, Node branch, ItemConnectionType _connectType)
        {
            connectType = _connectType;

            // These positions only decide which item gets which PostionEnum; the routing helpers
            // read canvas positions again themselves.
            var sourceTop = Canvas.GetTop(source);
            var sinkTop = Canvas.GetTop(sink);

            var sourceLeft = Canvas.GetLeft(source);
            var sinkLeft = Canvas.GetLeft(sink);

            Connector left;
            Connector right;

            // The branch's Direction string picks the axis: for Up the items are compared by Top,
            // otherwise by Left. The chosen position changes where the leg starts on the branch,
            // not which item it ends at.
            if (branch.Direction == DirectionEnum.Up.ToString())
            {
                // The item with the smaller Top, the higher one on screen, gets PostionEnum.Up and
                // the other gets Down; on a tie the source gets Up. Example: source Top 300 and
                // sink Top 100 give sink Up and source Down.
                if (sourceTop > sinkTop)
                {
                    left = CreateConnector(sink, branch, PostionEnum.Up);
                    right = CreateConnector(source, branch, PostionEnum.Down);
                }
                else
                {
                    right = CreateConnector(source, branch, PostionEnum.Up);
                    left = CreateConnector(sink, branch, PostionEnum.Down);
                }
            }
            else
            {
                // The item with the smaller Left gets PostionEnum.Left and the other gets Right;
                // on a tie the source gets Left.
                if (sourceLeft > sinkLeft)
                {
                    left = CreateConnector(sink, branch, PostionEnum.Left);
                    right = CreateConnector(source, branch, PostionEnum.Right);
                }
                else
                {
                    right = CreateConnector(source, branch, PostionEnum.Left);
                    left = CreateConnector(sink, branch, PostionEnum.Right);
                }
            }

            // The names left and right do not track one side; both legs are treated the same from
            // here on.
            left.GroupParentId = id;
            right.GroupParentId = id;

            // Path points are absolute canvas coordinates taken from Canvas.GetLeft and GetTop, so
            // each connector sits at the origin for its points to land where they were computed.
            Canvas.SetLeft(left, 0);
            Canvas.SetLeft(right, 0);
            Canvas.SetTop(left, 0);
            Canvas.SetTop(right, 0);

            designerCanvas.Children.Add(left);
            designerCanvas.Children.Add(right);
        }

        /// <summary>
        /// Builds one leg from the branch to item. A routing helper is chosen by item's runtime
        /// type, and its points become a single PathFigure. The second point, where the leg first
        /// turns, is passed to Connector together with the static connectType.
        /// </summary>
        private Connector CreateConnector(ContentControl item, Node branch, PostionEnum postion)
        {
            var pathgroup = new PathGeometry();
            var pathFigure = new PathFigure();

            // Replaced by the helper's result; one of the three branches below always runs.
            var branchSite = new List<Point>();

            // The tests run in order, so an item matching more than one type takes the first
            // matching route.
            if (item is Indoor)
            {
                branchSite = this.GetItemConnectNode(item as Indoor, branch, postion);
            }
            else if (item is Node)
            {
                branchSite = this.GetNodeConnectNode(item as Node, branch, postion);
            }
            else
            {
                // Anything that is neither Indoor nor Node is routed as a pipe. The as cast yields
                // null for a ContentControl that is not a DesignerItem, and Canvas.GetLeft then
                // throws ArgumentNullException.
                branchSite = this.GetPipeConnectNode(item as DesignerItem, branch, postion);
            }

            pathFigure.StartPoint = branchSite[0];

            // The polyline repeats the start point as its first vertex, which only adds a
            // zero-length first segment.
            pathFigure.Segments.Add(new PolyLineSegment(branchSite, true));
            pathgroup.Figures.Add(pathFigure);

            Connector connect = null;

            // branchSite[1] always exists here, because each of the three routing helpers returns
            // three or four points.
            connect = new Connector(pathgroup, branchSite[1], connectType, "20 X 50");

            return connect;
        }

        /// <summary>
        /// Routes a leg from the branch to an Indoor item. It ends on the item's left edge, 15
        /// below its top.
        /// </summary>
        private List<Point> GetItemConnectNode(Indoor item, Node branch, PostionEnum postion)
        {
            var connect = new List<Point>();

            var sinkLeft = Canvas.GetLeft(item);
            var sinkTop = Canvas.GetTop(item);

            var sourceLeft = Canvas.GetLeft(branch);
            var sourceTop = Canvas.GetTop(branch);

            // Vertical branch: start on the branch's top edge, run vertically to the item's row,
            // then horizontally to its left edge. Example: branch at (100,200) with PostionEnum.Up
            // and indoor at (300,80) gives (112,200), (112,95), (300,95).
            if (branch.Direction == DirectionEnum.Up.ToString())
            {
                double[] source = new double[2];

                // Up legs start 12 right of the branch's left edge and all others start 8 right,
                // so the two legs of one branch leave at different X.
                if (postion == PostionEnum.Up)
                {
                    source[0] = Canvas.GetLeft(branch) + 12;
                }
                else
                {
                    source[0] = Canvas.GetLeft(branch) + 8;
                }

                source[1] = Canvas.GetTop(branch);

                var sourcePoint = new Point(source[0], source[1]);

                var branchPoint = new Point(source[0], sinkTop + 15);
                var itemPoint = new Point(sinkLeft, sinkTop + 15);

                connect.Add(sourcePoint);
                connect.Add(branchPoint);
                connect.Add(itemPoint);
            }
            else
            {
                // Horizontal branch: start 14 right of the branch's left edge, run horizontally to
                // a turning X, vertically to the item's row, then horizontally to its left edge,
                // four points in all.
                double[] source = new double[2];

                // Right legs start on the branch's top edge and all others start 4 lower; X does
                // not depend on the position on this axis.
                if (postion == PostionEnum.Right)
                {
                    source[1] = Canvas.GetTop(branch);
                }
                else
                {
                    source[1] = Canvas.GetTop(branch) + 4;
                }

                source[0] = Canvas.GetLeft(branch) + 14;

                var sourcePoint = new Point(source[0], source[1]);

                double branchX = 0;
                double branchY = 0;

                // A Left leg turns a fixed 26 past the start point.
                if (postion == PostionEnum.Left)
                {
                    branchX = source[0] + 26;
                    branchY = source[1];
                }
                else
                {
                    // Otherwise the turning X comes from the difference of the first values
                    // GridHelper.GetItemPostion returns for item and branch. The expression
                    // reduces to start X + difference * 120 - 94. Example: values 2 for the branch
                    // and 4 for the item give (4-2-1)*120 - 80 - 14 + 120 = 146, so the turn sits
                    // 146 right of the start.
                    var branchPostion = GridHelper.GetItemPostion(branch);
                    var itemPostion = GridHelper.GetItemPostion(item);

                    branchX = source[0] + ((itemPostion[0] - branchPostion[0] - 1) * 120 - 80 - 14) + 120;
                    branchY = source[1];
                }

                var branchPoint = new Point(branchX, branchY);

                // Both remaining points share the item's row at 15 below its top; the first keeps
                // the turning X so this segment is vertical.
                var item1X = branchX;
                var item1Y = sinkTop + 15;
                var item1Point = new Point(item1X, item1Y);

                var item2X = sinkLeft;
                var item2Y = sinkTop + 15;
                var item2Point = new Point(item2X, item2Y);

                connect.Add(sourcePoint);
                connect.Add(branchPoint);
                connect.Add(item1Point);
                connect.Add(item2Point);
            }

            return connect;
        }

        /// <summary>
        /// Routes a leg from the branch to another Node. It ends at that node's top-left corner or
        /// just above it, not 15 below the top as for Indoor items.
        /// </summary>
        private List<Point> GetNodeConnectNode(Node item, Node branch, PostionEnum postion)
        {
            var connect = new List<Point>();

            var sinkLeft = Canvas.GetLeft(item);
            var sinkTop = Canvas.GetTop(item);

            var sourceLeft = Canvas.GetLeft(branch);
            var sourceTop = Canvas.GetTop(branch);

            // The start offsets here match GetItemConnectNode: 12 or 8 on the vertical axis, and
            // 14 across with 0 or 4 down on the horizontal axis.
            if (branch.Direction == DirectionEnum.Up.ToString())
            {
                double[] source = new double[2];

                if (postion == PostionEnum.Up)
                {
                    source[0] = Canvas.GetLeft(branch) + 12;
                }
                else
                {
                    source[0] = Canvas.GetLeft(branch) + 8;
                }
                source[1] = Canvas.GetTop(branch);

                var sourcePoint = new Point(source[0], source[1]);

                double branchX = 0;
                double branchY = 0;

                // Only an ItemToNode connection to an Up-facing node on the Down leg turns 14
                // above the node's top; every other case turns at the node's top. This reads the
                // static connectType, so it reflects the current CreateConnectors call.
                if (connectType == ItemConnectionType.ItemToNode && item.Direction == DirectionEnum.Up.ToString() && postion == PostionEnum.Down)
                {
                    branchX = source[0];
                    branchY = sinkTop - 14;
                }
                else
                {
                    branchX = source[0];
                    branchY = sinkTop;
                }

                var branchPoint = new Point(branchX, branchY);

                var itemPoint = new Point(sinkLeft, sinkTop);

                connect.Add(sourcePoint);
                connect.Add(branchPoint);
                connect.Add(itemPoint);
            }
            else
            {
                double[] source = new double[2];

                if (postion == PostionEnum.Right)
                {
                    source[1] = Canvas.GetTop(branch);
                }
                else
                {
                    source[1] = Canvas.GetTop(branch) + 4;
                }
                source[0] = Canvas.GetLeft(branch) + 14;

                var sourcePoint = new Point(source[0], source[1]);

                double branchX = 0;
                double branchY = 0;

                // Horizontal branch: the run keeps the start's Y up to the turning X, then goes to
                // the node. An Up-facing node shifts the X by 9 and raises the end 14; other nodes
                // use the node's top-left corner directly. Example: a node at (400,120) facing Up
                // gives the turn (409, start Y) and the end (409,106).
                if (item.Direction == DirectionEnum.Up.ToString())
                {
                    branchX = sinkLeft + 9;
                    branchY = source[1];
                }
                else
                {
                    branchX = sinkLeft;
                    branchY = source[1];
                }
                var branchPoint = new Point(branchX, branchY);

                double itemX = 0;
                double itemY = 0;

                // Kept in step with the turning X above, so the last segment stays vertical in
                // both cases.
                if (item.Direction == DirectionEnum.Up.ToString())
                {
                    itemX = sinkLeft + 9;
                    itemY = sinkTop - 14;
                }
                else
                {
                    itemX = sinkLeft;
                    itemY = sinkTop;
                }

                var itemPoint = new Point(itemX, itemY);


                connect.Add(sourcePoint);
                connect.Add(branchPoint);
                connect.Add(itemPoint);
            }

            return connect;
        }

        /// <summary>
        /// Routes a leg from the branch to a generic DesignerItem. It targets the point on the
        /// item's left edge 10 below its top.
        /// </summary>
        private List<Point> GetPipeConnectNode(DesignerItem item, Node branch, PostionEnum postion)
        {
            var connect = new List<Point>();

            var pipeLeft = Canvas.GetLeft(item);
            var pipeTop = Canvas.GetTop(item);

            var branchLeft = Canvas.GetLeft(branch);
            var branchTop = Canvas.GetTop(branch);

            if (branch.Direction == DirectionEnum.Up.ToString())
            {
                double[] source = new double[2];

                if (postion == PostionEnum.Up)
                {
                    source[0] = Canvas.GetLeft(branch) + 12;
                }
                else
                {
                    source[0] = Canvas.GetLeft(branch) + 8;
                }
                source[1] = Canvas.GetTop(branch);

                var sourcePoint = new Point(source[0], source[1]);

                double branchX = 0;
                double branchY = 0;

                // Vertical branch: go straight to 10 below the item's top, then horizontally to
                // its left edge.
                branchX = source[0];
                branchY = pipeTop + 10;

                var branchPoint = new Point(branchX, branchY);

                var itemPoint = new Point(pipeLeft, pipeTop + 10);

                connect.Add(sourcePoint);
                connect.Add(branchPoint);
                connect.Add(itemPoint);
            }
            else
            {
                double[] source = new double[2];

                if (postion == PostionEnum.Right)
                {
                    source[1] = Canvas.GetTop(branch);
                }
                else
                {
                    source[1] = Canvas.GetTop(branch) + 4;
                }
                source[0] = Canvas.GetLeft(branch) + 14;

                var sourcePoint = new Point(source[0], source[1]);

                double branchX = 0;
                double branchY = 0;

                // Horizontal branch: run horizontally at the start's Y to the item's left edge,
                // then vertically to 10 below its top.
                branchX = pipeLeft;
                branchY = source[1];
                var branchPoint = new Point(branchX, branchY);

                double itemX = 0;
                double itemY = 0;
                itemX = pipeLeft;
                itemY = pipeTop + 10;

                var itemPoint = new Point(itemX, itemY);


                connect.Add(sourcePoint);
                connect.Add(branchPoint);
                connect.Add(itemPoint);
            }

            return connect;
        }

        /// <summary>
        /// Draws one leg from a numbered outlet of a pipe or converter item to another item, tagged
        /// with the caller's _id rather than the static id. If item matches none of the six types,
        /// or the chosen helper has no case for type, branchSite stays empty and reading
        /// branchSite[0] throws ArgumentOutOfRangeException. It adds to designerCanvas, so
        /// CreateInstance must come first.
        /// </summary>
        public void CreateConnector(DesignerItem item, DesignerItem indoor, PointTypeEnum type, Guid _id)
        {
            var pathgroup = new PathGeometry();
            var pathFigure = new PathFigure();

            var branchSite = new List<Point>();

            // Tested in order; the first matching type chooses the helper.
            if (item is FourPipe)
            {
                branchSite = GetFourPointConnectItem(item as FourPipe, indoor, type);
            }
            else if (item is EightPipe)
            {
                branchSite = GetEightPointConnectItem(item as EightPipe, indoor, type);
            }
            else if (item is OneConverter)
            {
                branchSite = GetOneConverterConnectItem(item as OneConverter, indoor, type);
            }
            else if (item is TwoConverter)
            {
                branchSite = GetTwoConverterConnectItem(item as TwoConverter, indoor, type);
            }
            else if (item is FourConverter)
            {
                branchSite = GetFourConverterConnectItem(item as FourConverter, indoor, type);
            }
            else if (item is EightConverter)
            {
                branchSite = GetEightConverterConnectItem(item as EightConverter, indoor, type);
            }

            pathFigure.StartPoint = branchSite[0];

            pathFigure.Segments.Add(new PolyLineSegment(branchSite, true));
            pathgroup.Figures.Add(pathFigure);

            // This overload uses the one-argument Connector constructor, so no bend point or
            // connection type is passed here, unlike the branch legs.
            Connector connect = new Connector(pathgroup)
            {
                GroupParentId = _id
            };

            // Placed at the origin for the same reason as the branch legs: the points are already
            // canvas coordinates.
            Canvas.SetLeft(connect, 0);
            Canvas.SetTop(connect, 0);

            designerCanvas.Children.Add(connect);
        }

        /// <summary>
        /// Routes from one of four outlets, PointOne to PointFour on the pipe, to the item's left
        /// edge 15 below its top. Each list starts at the outlet point itself, and the next point
        /// shares its X, so the first segment is vertical.
        /// </summary>
        private List<Point> GetFourPointConnectItem(FourPipe pipe, DesignerItem item, PointTypeEnum type)
        {
            var connect = new List<Point>();

            // The item's position is read once for all cases; the outlet points come from the
            // pipe's own properties.
            var itemLeft = Canvas.GetLeft(item);
            var itemTop = Canvas.GetTop(item);

            switch (type)
            {
                // Outlet One goes straight to the item's row and turns once, giving three points.
                case PointTypeEnum.One:

                    var item1 = new Point() { X = pipe.PointOne.X, Y = itemTop + 15 };
                    var item2 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(pipe.PointOne);
                    connect.Add(item1);
                    connect.Add(item2);

                    break;

                // Outlets Two to Four first go to their own height above the item: 7, 14 and 22
                // above its top. They then run across to 30 left of the item, down to its row, and
                // in. Example: itemLeft 400, itemTop 300 and PointTwo (150,120) give (150,120),
                // (150,293), (370,293), (370,315), (400,315).
                case PointTypeEnum.Two:

                    var points21 = new Point() { X = pipe.PointTwo.X, Y = itemTop - 7 };
                    var points22 = new Point() { X = itemLeft - 30, Y = itemTop - 7 };
                    var points23 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points24 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(pipe.PointTwo);
                    connect.Add(points21);
                    connect.Add(points22);
                    connect.Add(points23);
                    connect.Add(points24);

                    break;

                case PointTypeEnum.Three:

                    var points31 = new Point() { X = pipe.PointThree.X, Y = itemTop - 14 };
                    var points32 = new Point() { X = itemLeft - 30, Y = itemTop - 14 };
                    var points33 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points34 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(pipe.PointThree);
                    connect.Add(points31);
                    connect.Add(points32);
                    connect.Add(points33);
                    connect.Add(points34);

                    break;

                case PointTypeEnum.Four:

                    var point41 = new Point() { X = pipe.PointFour.X, Y = itemTop - 22 };
                    var point42 = new Point() { X = itemLeft - 30, Y = itemTop - 22 };
                    var point43 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var point44 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(pipe.PointFour);
                    connect.Add(point41);
                    connect.Add(point42);
                    connect.Add(point43);
                    connect.Add(point44);

                    break;
            }

            return connect;
        }

        /// <summary>
        /// Uses the same routing as the four-outlet version, for eight outlets. The rise above the
        /// item grows by 7 per outlet, from 7 for Two to 49 for Eight, and outlet Four uses 21
        /// here.
        /// </summary>
        private List<Point> GetEightPointConnectItem(EightPipe pipe, DesignerItem item, PointTypeEnum type)
        {
            var connect = new List<Point>();

            var itemLeft = Canvas.GetLeft(item);
            var itemTop = Canvas.GetTop(item);

            switch (type)
            {
                case PointTypeEnum.One:

                    var item1 = new Point() { X = pipe.PointOne.X, Y = itemTop + 15 };
                    var item2 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(pipe.PointOne);
                    connect.Add(item1);
                    connect.Add(item2);

                    break;

                case PointTypeEnum.Two:

                    var points21 = new Point() { X = pipe.PointTwo.X, Y = itemTop - 7 };
                    var points22 = new Point() { X = itemLeft - 30, Y = itemTop - 7 };
                    var points23 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points24 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(pipe.PointTwo);
                    connect.Add(points21);
                    connect.Add(points22);
                    connect.Add(points23);
                    connect.Add(points24);

                    break;

                case PointTypeEnum.Three:

                    var points31 = new Point() { X = pipe.PointThree.X, Y = itemTop - 14 };
                    var points32 = new Point() { X = itemLeft - 30, Y = itemTop - 14 };
                    var points33 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points34 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(pipe.PointThree);
                    connect.Add(points31);
                    connect.Add(points32);
                    connect.Add(points33);
                    connect.Add(points34);

                    break;

                case PointTypeEnum.Four:

                    var point41 = new Point() { X = pipe.PointFour.X, Y = itemTop - 21 };
                    var point42 = new Point() { X = itemLeft - 30, Y = itemTop - 21 };
                    var point43 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var point44 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(pipe.PointFour);
                    connect.Add(point41);
                    connect.Add(point42);
                    connect.Add(point43);
                    connect.Add(point44);

                    break;

                // Example: with itemTop 300, outlet Five's horizontal run lies at Y 272, which is
                // 28 above the item, and outlet Eight's lies at 251.
                case PointTypeEnum.Five:

                    var points51 = new Point() { X = pipe.PointFive.X, Y = itemTop - 28 };
                    var points52 = new Point() { X = itemLeft - 30, Y = itemTop - 28 };
                    var points53 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points54 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(pipe.PointFive);
                    connect.Add(points51);
                    connect.Add(points52);
                    connect.Add(points53);
                    connect.Add(points54);

                    break;

                case PointTypeEnum.Six:

                    var points61 = new Point() { X = pipe.PointSix.X, Y = itemTop - 35 };
                    var points62 = new Point() { X = itemLeft - 30, Y = itemTop - 35 };
                    var points63 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points64 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(pipe.PointSix);
                    connect.Add(points61);
                    connect.Add(points62);
                    connect.Add(points63);
                    connect.Add(points64);

                    break;

                case PointTypeEnum.Seven:

                    var point71 = new Point() { X = pipe.PointSeven.X, Y = itemTop - 42 };
                    var point72 = new Point() { X = itemLeft - 30, Y = itemTop - 42 };
                    var point73 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var point74 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(pipe.PointSeven);
                    connect.Add(point71);
                    connect.Add(point72);
                    connect.Add(point73);
                    connect.Add(point74);

                    break;

                case PointTypeEnum.Eight:

                    var point81 = new Point() { X = pipe.PointEight.X, Y = itemTop - 49 };
                    var point82 = new Point() { X = itemLeft - 30, Y = itemTop - 49 };
                    var point83 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var point84 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(pipe.PointEight);
                    connect.Add(point81);
                    connect.Add(point82);
                    connect.Add(point83);
                    connect.Add(point84);

                    break;
            }

            return connect;
        }

        /// <summary>
        /// Has a case only for outlet One, which returns two points: one straight segment from
        /// PointOne to the item's top edge, 30 right of its left edge. Any other type returns an
        /// empty list, which makes CreateConnector throw.
        /// </summary>
        private List<Point> GetOneConverterConnectItem(OneConverter converter, DesignerItem item, PointTypeEnum type)
        {
            var connect = new List<Point>();

            var itemLeft = Canvas.GetLeft(item);
            var itemTop = Canvas.GetTop(item);

            switch (type)
            {
                case PointTypeEnum.One:

                    var item1 = new Point() { X = itemLeft + 30, Y = itemTop };

                    connect.Add(converter.PointOne);
                    connect.Add(item1);

                    break;
            }

            return connect;
        }

        /// <summary>
        /// Handles outlets One and Two with the same points as the pipe helpers; any other type
        /// returns an empty list.
        /// </summary>
        private List<Point> GetTwoConverterConnectItem(TwoConverter converter, DesignerItem item, PointTypeEnum type)
        {
            var connect = new List<Point>();

            var itemLeft = Canvas.GetLeft(item);
            var itemTop = Canvas.GetTop(item);

            switch (type)
            {
                case PointTypeEnum.One:

                    var item1 = new Point() { X = converter.PointOne.X, Y = itemTop + 15 };
                    var item2 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointOne);
                    connect.Add(item1);
                    connect.Add(item2);

                    break;

                case PointTypeEnum.Two:

                    var points21 = new Point() { X = converter.PointTwo.X, Y = itemTop - 7 };
                    var points22 = new Point() { X = itemLeft - 30, Y = itemTop - 7 };
                    var points23 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points24 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointTwo);
                    connect.Add(points21);
                    connect.Add(points22);
                    connect.Add(points23);
                    connect.Add(points24);

                    break;
            }

            return connect;
        }

        /// <summary>
        /// Matches GetFourPointConnectItem case for case, including the rise of 22 above the item
        /// for outlet Four.
        /// </summary>
        private List<Point> GetFourConverterConnectItem(FourConverter converter, DesignerItem item, PointTypeEnum type)
        {
            var connect = new List<Point>();

            var itemLeft = Canvas.GetLeft(item);
            var itemTop = Canvas.GetTop(item);

            switch (type)
            {
                case PointTypeEnum.One:

                    var item1 = new Point() { X = converter.PointOne.X, Y = itemTop + 15 };
                    var item2 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointOne);
                    connect.Add(item1);
                    connect.Add(item2);

                    break;

                case PointTypeEnum.Two:

                    var points21 = new Point() { X = converter.PointTwo.X, Y = itemTop - 7 };
                    var points22 = new Point() { X = itemLeft - 30, Y = itemTop - 7 };
                    var points23 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points24 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointTwo);
                    connect.Add(points21);
                    connect.Add(points22);
                    connect.Add(points23);
                    connect.Add(points24);

                    break;

                case PointTypeEnum.Three:

                    var points31 = new Point() { X = converter.PointThree.X, Y = itemTop - 14 };
                    var points32 = new Point() { X = itemLeft - 30, Y = itemTop - 14 };
                    var points33 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points34 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointThree);
                    connect.Add(points31);
                    connect.Add(points32);
                    connect.Add(points33);
                    connect.Add(points34);

                    break;

                case PointTypeEnum.Four:

                    var point41 = new Point() { X = converter.PointFour.X, Y = itemTop - 22 };
                    var point42 = new Point() { X = itemLeft - 30, Y = itemTop - 22 };
                    var point43 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var point44 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointFour);
                    connect.Add(point41);
                    connect.Add(point42);
                    connect.Add(point43);
                    connect.Add(point44);

                    break;
            }

            return connect;
        }

        /// <summary>
        /// Matches GetEightPointConnectItem case for case: rises from 7 to 49 in steps of 7, with
        /// outlet One going straight to the item's row.
        /// </summary>
        private List<Point> GetEightConverterConnectItem(EightConverter converter, DesignerItem item, PointTypeEnum type)
        {
            var connect = new List<Point>();

            var itemLeft = Canvas.GetLeft(item);
            var itemTop = Canvas.GetTop(item);

            switch (type)
            {
                case PointTypeEnum.One:

                    var item1 = new Point() { X = converter.PointOne.X, Y = itemTop + 15 };
                    var item2 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointOne);
                    connect.Add(item1);
                    connect.Add(item2);

                    break;

                case PointTypeEnum.Two:

                    var points21 = new Point() { X = converter.PointTwo.X, Y = itemTop - 7 };
                    var points22 = new Point() { X = itemLeft - 30, Y = itemTop - 7 };
                    var points23 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points24 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointTwo);
                    connect.Add(points21);
                    connect.Add(points22);
                    connect.Add(points23);
                    connect.Add(points24);

                    break;

                case PointTypeEnum.Three:

                    var points31 = new Point() { X = converter.PointThree.X, Y = itemTop - 14 };
                    var points32 = new Point() { X = itemLeft - 30, Y = itemTop - 14 };
                    var points33 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points34 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointThree);
                    connect.Add(points31);
                    connect.Add(points32);
                    connect.Add(points33);
                    connect.Add(points34);

                    break;

                case PointTypeEnum.Four:

                    var point41 = new Point() { X = converter.PointFour.X, Y = itemTop - 21 };
                    var point42 = new Point() { X = itemLeft - 30, Y = itemTop - 21 };
                    var point43 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var point44 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointFour);
                    connect.Add(point41);
                    connect.Add(point42);
                    connect.Add(point43);
                    connect.Add(point44);

                    break;

                case PointTypeEnum.Five:

                    var points51 = new Point() { X = converter.PointFive.X, Y = itemTop - 28 };
                    var points52 = new Point() { X = itemLeft - 30, Y = itemTop - 28 };
                    var points53 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points54 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointFive);
                    connect.Add(points51);
                    connect.Add(points52);
                    connect.Add(points53);
                    connect.Add(points54);

                    break;

                case PointTypeEnum.Six:

                    var points61 = new Point() { X = converter.PointSix.X, Y = itemTop - 35 };
                    var points62 = new Point() { X = itemLeft - 30, Y = itemTop - 35 };
                    var points63 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var points64 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointSix);
                    connect.Add(points61);
                    connect.Add(points62);
                    connect.Add(points63);
                    connect.Add(points64);

                    break;

                case PointTypeEnum.Seven:

                    var point71 = new Point() { X = converter.PointSeven.X, Y = itemTop - 42 };
                    var point72 = new Point() { X = itemLeft - 30, Y = itemTop - 42 };
                    var point73 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var point74 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointSeven);
                    connect.Add(point71);
                    connect.Add(point72);
                    connect.Add(point73);
                    connect.Add(point74);

                    break;

                case PointTypeEnum.Eight:

                    var point81 = new Point() { X = converter.PointEight.X, Y = itemTop - 49 };
                    var point82 = new Point() { X = itemLeft - 30, Y = itemTop - 49 };
                    var point83 = new Point() { X = itemLeft - 30, Y = itemTop + 15 };
                    var point84 = new Point() { X = itemLeft, Y = itemTop + 15 };

                    connect.Add(converter.PointEight);
                    connect.Add(point81);
                    connect.Add(point82);
                    connect.Add(point83);
                    connect.Add(point84);

                    break;
            }

            return connect;
        }

    }
}
