/*
 * Builds connector Node controls between items on a DesignerCanvas and snaps items to a grid,
 * placing them at multiples of 120 horizontally and 70 vertically. CreateInstance stores the
 * canvas, a group id and an origin point in static fields that every later call shares. Each
 * public CreateNode overload asks a private GetNode to do the layout work. GetNode picks an Up or
 * Left direction from the sink's grid offset to that origin, then moves one of the two items or
 * the whole AllSelectItems selection into line and positions the new node. CreateNode then stamps
 * the node with the stored group id and adds it to the canvas. Variants given an orginCtr rewrite
 * the shared origin array, so each call sees the origin left by the one before, and helpers gather
 * the DesignerItems grouped under a node through GroupParentId links to compute the shift vectors.
 */
using DiagramDesigner;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WpfDrawing.Companont
{
    /// <summary>
    /// Every field of this class is static, and runtime serialization covers instance fields only,
    /// so serializing a NodeFactory stores none of the canvas, group id or origin kept here.
    /// </summary>
    [Serializable]
    public class NodeFactory
    {
        /// <summary>
        /// Single shared instance handed out by CreateInstance; the class keeps no per-instance
        /// data, so this object only serves as the receiver for CreateNode calls.
        /// </summary>
        private static NodeFactory instance = null;
        /// <summary>
        /// Canvas that receives every new node and whose AllSelectItems and Children the layout
        /// code reads and moves; CreateInstance must have set it before any CreateNode call.
        /// </summary>
        private static DesignerCanvas designerCanvas;

        /// <summary>
        /// Group id stamped as GroupId onto each node by every CreateNode overload;
        /// GetAllSelectItems later matches children against a GroupId through their GroupParentId.
        /// </summary>
        private static Guid id;
        /// <summary>
        /// Two-element origin in canvas coordinates, [0] left and [1] top. The GetNode variants
        /// read it to find the origin grid cell, and the ones given an orginCtr overwrite both
        /// elements.
        /// </summary>
        private static double[] orginGrid;
        /// <summary>
        /// Private, so CreateInstance is the only way to obtain the object.
        /// </summary>
        private NodeFactory()
        {
        }
        /// <summary>
        /// The canvas, id and orginGrid are replaced on every call. Every node made afterwards gets
        /// the latest id and works from the latest origin array.
        /// </summary>
        public static NodeFactory CreateInstance(DesignerCanvas _designerCanvas, Guid _id, double[] _orginGrid)
        {
            // The null check means the object is constructed once; the three assignments below
            // still run on every call.
            if (instance == null)
            {
                instance = new NodeFactory();
            }
            designerCanvas = _designerCanvas;
            id = _id;
            // The caller's array is stored by reference, so when a GetNode variant rebases
            // orginGrid, the array the caller passed in changes too.
            orginGrid = _orginGrid;
            return instance;
        }

        /// <summary>
        /// Joins two DesignerItems: GetNode moves source into the grid cell beside sink and
        /// positions the node, and only then is the node tagged with the current group id and added
        /// to the canvas.
        /// </summary>
        public Node CreateNode(DesignerItem source, DesignerItem sink)
        {
            Node node = GetNode(source, sink);
            node.GroupId = id;
            designerCanvas.Children.Add(node);
            return node;
        }
        /// <summary>
        /// When both source and sink are statically typed Node, C# overload resolution picks this
        /// over the IBaseItem overload further down, since Node converts to IBaseItem and is the
        /// more specific parameter type.
        /// </summary>
        public Node CreateNode(IBaseItem orginCtr, Node source, Node sink)
        {
            Node node = GetNode(orginCtr, source, sink);
            node.GroupId = id;
            designerCanvas.Children.Add(node);
            return node;
        }
        /// <summary>
        /// Likewise preferred over the IBaseItem overload when the first argument is a Node. With
        /// orginCtr omitted, the layout works from the stored origin as it is; with it, the stored
        /// origin is rebased first.
        /// </summary>
        public Node CreateNode(Node node, DesignerItem item, IBaseItem orginCtr = null)
        {
            Node node1 = GetNode(node, item, orginCtr);
            node1.GroupId = id;
            designerCanvas.Children.Add(node1);
            return node1;
        }
        /// <summary>
        /// Moves only the source item. orginGrid is only read here; the writes below go to the int
        /// array returned by GridHelper.
        /// </summary>
        private Node GetNode(DesignerItem ctr1, DesignerItem ctr2)
        {
            ContentControl source = ctr1;
            ContentControl sink = ctr2;

            // Element [0] of a grid position is used as a column, scaled by 120, and [1] as a row,
            // scaled by 70, when turned back into canvas coordinates below.
            int[] gridSink = GridHelper.GetItemPostion(ctr2);

            int[] gridOrgin = GridHelper.GetItemPostion(orginGrid[0], orginGrid[1]);


            int[] gridIncrement = new int[2];

            Node node = new Node();

            // Picks the link direction from the sink's offset to the origin cell, and the same
            // column means Up. The equality test runs first, so the division never sees a zero
            // column difference. Otherwise the ratio uses integer division: a 3-row, 2-column
            // offset gives 3/2 = 1, which is not above 1, so Left; 4 rows by 2 columns gives 2, so
            // Up.
            if (gridSink[0] == gridOrgin[0] || Math.Abs((gridSink[1] - gridOrgin[1]) / (gridSink[0] - gridOrgin[0])) > 1)
            {
                node.Direction = DirectionEnum.Up.ToString();
                // Sink above the origin: source goes into the cell directly below the sink, and
                // the node goes one column to its left at the sink's row. Example: sink at column
                // 2, row 1 puts source at left 270, top 160 and the node at left 200, top 90.
                if (gridSink[1] < gridOrgin[1])
                {

                    gridOrgin[0] = gridSink[0];
                    gridOrgin[1] = gridSink[1] + 1;
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1];
                }
                else
                {
                    // Sink at or below the origin row: source goes into the cell directly above
                    // the sink, and the node goes one column left and one row up from the sink.
                    gridOrgin[0] = gridSink[0];
                    gridOrgin[1] = gridSink[1] - 1;
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1] - 1;
                }
            }
            else
            {
                node.Direction = DirectionEnum.Left.ToString();
                // Left link with the sink left of the origin: source goes one column right of the
                // sink in the same row, and the node one column left and one row up from the sink.
                if (gridSink[0] < gridOrgin[0])
                {

                    gridOrgin[1] = gridSink[1];
                    gridOrgin[0] = gridSink[0] + 1;
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1] - 1;
                }
                else
                {
                    // Sink at or right of the origin column: source goes one column left of the
                    // sink, and the node two columns left and one row up from it.
                    gridOrgin[1] = gridSink[1];
                    gridOrgin[0] = gridSink[0] - 1;
                    gridIncrement[0] = gridSink[0] - 2;
                    gridIncrement[1] = gridSink[1] - 1;
                }
            }
            // Items sit at column*120+30 and row*70+20; at this point gridOrgin holds the cell
            // chosen above for source, not the origin.
            Canvas.SetLeft(source, gridOrgin[0] * 120 + 30);
            Canvas.SetTop(source, gridOrgin[1] * 70 + 20);
            // Up nodes take top row*70+20 and Left nodes row*70+50, while both take left
            // column*120+80, so the two orientations differ only by 30 in their top offset. That
            // 30 reappears in GetLeftDeltaGrid and GetRightDeltaGrid.
            if (node.Direction == DirectionEnum.Up.ToString())
            {
                Canvas.SetLeft(node, gridIncrement[0] * 120 + 80);
                Canvas.SetTop(node, gridIncrement[1] * 70 + 20);
            }
            else
            {
                Canvas.SetLeft(node, gridIncrement[0] * 120 + 80);
                Canvas.SetTop(node, gridIncrement[1] * 70 + 50);
            }
            return node;
        }
        /// <summary>
        /// Node-to-Node link that shifts the whole AllSelectItems selection instead of a single
        /// item.
        /// </summary>
        private Node GetNode(IBaseItem orginCtr, Node source, Node sink)
        {

            Node nodeEntity = new Node();

            // ctrX and ctrY are orginCtr's offset from the stored origin. Subtracting that offset
            // from source's position moves the origin so that source stands where orginCtr stood
            // relative to it. Example: orginCtr at (300,160) with origin (270,90) gives offset
            // (30,70), and source at (500,230) then sets the origin to (470,160).
            double ctrX = (double)(orginCtr as ContentControl).GetValue(Canvas.LeftProperty) - orginGrid[0];
            double ctrY = (double)(orginCtr as ContentControl).GetValue(Canvas.TopProperty) - orginGrid[1];


            // These writes go into the shared origin array, so every later CreateNode call, and
            // the caller that passed the array to CreateInstance, sees the rebased origin.
            orginGrid[0] = (double)source.GetValue(Canvas.LeftProperty) - ctrX;
            orginGrid[1] = (double)source.GetValue(Canvas.TopProperty) - ctrY;

            int[] gridOrgin = GridHelper.GetItemPostion(orginGrid[0], orginGrid[1]);
            int[] gridSink = GridHelper.GetItemPostion(sink);

            int[] gridIncrement = new int[2];


            // Same direction test as the DesignerItem overload, but measured against the origin
            // just rebased onto source.
            if (gridSink[0] == gridOrgin[0] || Math.Abs((gridSink[1] - gridOrgin[1]) / (gridSink[0] - gridOrgin[0])) > 1)
            {
                nodeEntity.Direction = DirectionEnum.Up.ToString();
                double[] delta = new double[2];

                // Sink above the origin: GetBottomDeltaGrid yields a shift that puts source in
                // sink's column, below the items grouped under sink. The node takes the column
                // left of the sink at the sink's row.
                if (gridSink[1] < gridOrgin[1])
                {
                    delta = GetBottomDeltaGrid(sink, source);
                    // Every selected item moves by the same delta, so positions within the
                    // selection keep their relation to each other. Each item is cast to
                    // ContentControl to reach Canvas.Left and Canvas.Top.
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1];
                }
                else
                {
                    // Sink at or below the origin row: GetTopDeltaGrid moves the selection so that
                    // its lowest DesignerItem lands in the row above the sink.
                    delta = GetTopDeltaGrid(sink, source);
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                    // Read after the shift loop, so any move that loop applied to source decides
                    // where the node goes.
                    gridOrgin = GridHelper.GetItemPostion(source);
                    gridIncrement[0] = gridOrgin[0] - 1;
                    gridIncrement[1] = gridOrgin[1];
                }
                Canvas.SetLeft(nodeEntity, gridIncrement[0] * 120 + 80);
                Canvas.SetTop(nodeEntity, gridIncrement[1] * 70 + 20);

            }
            else
            {

                nodeEntity.Direction = DirectionEnum.Left.ToString();

                double[] delta = new double[2];

                // Left link with the sink right of the origin: GetLeftDeltaGrid puts the
                // selection's rightmost DesignerItem one column left of the sink. The node then
                // sits one column left and one row up from source's moved cell.
                if (gridSink[0] > gridOrgin[0])
                {
                    delta = GetLeftDeltaGrid(sink, source);
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }
                    gridOrgin = GridHelper.GetItemPostion(source);

                    gridIncrement[0] = gridOrgin[0] - 1;
                    gridIncrement[1] = gridOrgin[1] - 1;
                }
                else
                {
                    // Sink at or left of the origin column: GetRightDeltaGrid places source just
                    // right of the rightmost item grouped under the sink, and the node is set from
                    // the sink's cell, one column left and one row up.
                    delta = GetRightDeltaGrid(sink, source);
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1] - 1;
                }
                Canvas.SetLeft(nodeEntity, gridIncrement[0] * 120 + 80);
                Canvas.SetTop(nodeEntity, gridIncrement[1] * 70 + 50);
            }
            return nodeEntity;
        }
        /// <summary>
        /// Links an existing Node to a DesignerItem. With orginCtr, the origin is rebased and the
        /// sink cell is ctr's. Without it, the origin is left alone and the sink cell is source's
        /// own, so the direction test measures source against the stored origin.
        /// </summary>
        private Node GetNode(Node source, DesignerItem ctr, IBaseItem orginCtr = null)
        {
            Node nodeEntity = new Node();

            int[] gridOrgin = new int[2];
            int[] gridSink = new int[2];

            if (orginCtr != null)
            {
                double ctrX = (double)(orginCtr as ContentControl).GetValue(Canvas.LeftProperty) - orginGrid[0];
                double ctrY = (double)(orginCtr as ContentControl).GetValue(Canvas.TopProperty) - orginGrid[1];


                orginGrid[0] = (double)source.GetValue(Canvas.LeftProperty) - ctrX;
                orginGrid[1] = (double)source.GetValue(Canvas.TopProperty) - ctrY;
                gridSink = GridHelper.GetItemPostion(ctr);
            }
            else
            {
                gridSink = GridHelper.GetItemPostion(source);
            }
            // Computed only after the optional rebase, so it uses the origin that rebase wrote.
            gridOrgin = GridHelper.GetItemPostion(orginGrid[0], orginGrid[1]);
            int[] gridIncrement = new int[2];

            if (gridSink[0] == gridOrgin[0] || Math.Abs((gridSink[1] - gridOrgin[1]) / (gridSink[0] - gridOrgin[0])) > 1)
            {
                nodeEntity.Direction = DirectionEnum.Up.ToString();
                double[] delta = new double[2];

                // Sink above with orginCtr: the selection is shifted so that source sits in the
                // row under ctr. An Up source gets top +20 and a left one column back at +80; a
                // Left source gets top +50 in ctr's own column at +80, matching the two node
                // offsets.
                if (gridSink[1] < gridOrgin[1] && orginCtr != null)
                {
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1];

                    double sourceTop = (double)source.GetValue(Canvas.TopProperty);
                    double sourceLeft = (double)source.GetValue(Canvas.LeftProperty);

                    int[] sinkOrgin = GridHelper.GetItemPostion(ctr);

                    if (source.Direction == DirectionEnum.Up.ToString())
                    {
                        // Example: ctr at column 3, row 2 and an Up source at (300, 90) give delta
                        // (2*120+80-300, 3*70+20-90) = (20, 140).
                        delta[1] = (sinkOrgin[1] + 1) * 70 + 20 - sourceTop;
                        delta[0] = (sinkOrgin[0] - 1) * 120 + 80 - sourceLeft;
                    }
                    else
                    {
                        delta[1] = (sinkOrgin[1] + 1) * 70 + 50 - sourceTop;
                        delta[0] = (sinkOrgin[0]) * 120 + 80 - sourceLeft;
                    }
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                }
                else if (gridSink[1] < gridOrgin[1] && orginCtr == null)
                {
                    // Sink above, no orginCtr: only ctr moves. It goes to source's column at +30,
                    // in the row below the lowest item grouped under source at +20; adding delta
                    // to the current value lands exactly on those targets. Here gridSink is
                    // source's cell, so the node sits left of source at source's row.
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1];
                    // GetTopMaxGrid takes the largest top and the largest left independently, and
                    // only its row element is used here.
                    int[] gridTopMax = GetTopMaxGrid(source);

                    delta[1] = (gridTopMax[1] + 1) * 70 + 20 - (double)ctr.GetValue(Canvas.TopProperty);
                    int sourceGrid = GridHelper.GetItemPostion(source)[0];
                    delta[0] = sourceGrid * 120 + 30 - (double)ctr.GetValue(Canvas.LeftProperty);
                    ctr.SetValue(Canvas.LeftProperty, (double)ctr.GetValue(Canvas.LeftProperty) + delta[0]);
                    ctr.SetValue(Canvas.TopProperty, (double)ctr.GetValue(Canvas.TopProperty) + delta[1]);
                }
                else if (gridSink[1] > gridOrgin[1] && orginCtr != null)
                {
                    // Sink below the origin with orginCtr: the selection's lowest DesignerItem is
                    // lifted to the row above ctr, and source is brought to ctr's column at the
                    // node offset +80. The node is then placed from source's cell after the move.
                    // GetTopMaxItem returns null when no selected DesignerItem has a top above 0.
                    int[] sinkOrgin = GridHelper.GetItemPostion(ctr);

                    DesignerItem result = GetTopMaxItem();
                    delta[1] = (sinkOrgin[1] - 1) * 70 + 20 - (double)result.GetValue(Canvas.TopProperty);
                    delta[0] = (sinkOrgin[0]) * 120 + 80 - (double)(source.GetValue(Canvas.LeftProperty));

                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                    gridSink = GridHelper.GetItemPostion(source);
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1];
                }
                else
                {
                    // Remaining cases, including a sink in the origin's row, or no orginCtr with
                    // the sink not above: ctr is placed one column right and one row up from
                    // source. Here delta holds absolute coordinates, not offsets. The node takes
                    // source's column and ctr's new row.
                    int[] sinkOrgin = GridHelper.GetItemPostion(source);

                    delta[1] = (sinkOrgin[1] - 1) * 70 + 20;
                    delta[0] = (sinkOrgin[0] + 1) * 120 + 30;

                    ctr.SetValue(Canvas.LeftProperty, delta[0]);
                    ctr.SetValue(Canvas.TopProperty, delta[1]);

                    gridIncrement[0] = sinkOrgin[0];
                    gridIncrement[1] = GridHelper.GetItemPostion(ctr)[1];
                }
                Canvas.SetLeft(nodeEntity, gridIncrement[0] * 120 + 80);
                Canvas.SetTop(nodeEntity, gridIncrement[1] * 70 + 20);
            }
            else
            {
                nodeEntity.Direction = DirectionEnum.Left.ToString();

                double[] delta = new double[2];
                // Left link, sink left of the origin, with orginCtr: the selection moves so that
                // source lands at a node position around ctr. An Up source goes one column right
                // of ctr in ctr's row; a Left source goes in ctr's column one row up, at top +50.
                if (gridSink[0] < gridOrgin[0] && orginCtr != null)
                {
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1] - 1;

                    double sourceTop = (double)source.GetValue(Canvas.TopProperty);
                    double sourceLeft = (double)source.GetValue(Canvas.LeftProperty);
                    int[] sinkOrgin = GridHelper.GetItemPostion(ctr);

                    if (source.Direction == DirectionEnum.Up.ToString())
                    {
                        delta[0] = (sinkOrgin[0] + 1) * 120 + 80 - sourceLeft;
                        delta[1] = sinkOrgin[1] * 70 + 20 - sourceTop;
                    }
                    else
                    {
                        delta[0] = (sinkOrgin[0]) * 120 + 80 - sourceLeft;
                        delta[1] = (sinkOrgin[1] - 1) * 70 + 50 - sourceTop;
                    }
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                }
                else if (gridSink[0] < gridOrgin[0] && orginCtr == null)
                {
                    // No orginCtr, sink left of the origin: only ctr moves. It is placed one
                    // column right of the rightmost DesignerItem grouped under source, in source's
                    // row, since gridSink here is source's cell.
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1] - 1;

                    double sourceTop = (double)ctr.GetValue(Canvas.TopProperty);
                    double sourceLeft = (double)ctr.GetValue(Canvas.LeftProperty);
                    DesignerItem ctrLeftMax = GetLeftMaxItem(source);
                    int[] gridLeftMax = GridHelper.GetItemPostion(ctrLeftMax);
                    ctr.SetValue(Canvas.LeftProperty, (double)((gridLeftMax[0] + 1) * 120 + 30));
                    ctr.SetValue(Canvas.TopProperty, (double)(gridSink[1] * 70 + 20));



                }
                else if (gridSink[0] > gridOrgin[0] && orginCtr != null)
                {
                    // Sink right of the origin with orginCtr: the rightmost DesignerItem grouped
                    // under source moves to the column left of ctr. Source's top is aligned to
                    // ctr's row with +20 for an Up source or +50 for a Left one, and the node
                    // follows source's new cell.
                    DesignerItem ctrLeftMax = GetLeftMaxItem(source);
                    int[] sinkOrgin = GridHelper.GetItemPostion(ctr);

                    delta[0] = (sinkOrgin[0] - 1) * 120 + 30 - (double)(ctrLeftMax.GetValue(Canvas.LeftProperty));
                    if (source.Direction == DirectionEnum.Up.ToString())
                        delta[1] = sinkOrgin[1] * 70 + 20 - (double)(source.GetValue(Canvas.TopProperty));
                    else
                        delta[1] = sinkOrgin[1] * 70 + 50 - (double)(source.GetValue(Canvas.TopProperty));
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                    gridSink = GridHelper.GetItemPostion(source);
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1] - 1;
                }
                else
                {
                    // Fallback: ctr is placed next to source and nothing else moves. It goes
                    // directly below a Left source, or one column left of any other source, and
                    // the node is set from ctr's resulting cell.
                    int[] sinkOrgin = GridHelper.GetItemPostion(ctr);
                    int[] sourceOrgin = GridHelper.GetItemPostion(source);

                    if (source.Direction == DirectionEnum.Left.ToString())
                    {
                        ctr.SetValue(Canvas.LeftProperty, (double)(sourceOrgin[0] * 120 + 30));
                        ctr.SetValue(Canvas.TopProperty, (double)((sourceOrgin[1] + 1) * 70 + 20));
                    }
                    else
                    {
                        ctr.SetValue(Canvas.LeftProperty, (double)((sourceOrgin[0] - 1) * 120 + 30));
                        ctr.SetValue(Canvas.TopProperty, (double)(sourceOrgin[1] * 70 + 20));
                    }

                    sinkOrgin = GridHelper.GetItemPostion(ctr);

                    gridIncrement[0] = sinkOrgin[0] - 1;
                    gridIncrement[1] = sinkOrgin[1] - 1;
                }
                Canvas.SetLeft(nodeEntity, gridIncrement[0] * 120 + 80);
                Canvas.SetTop(nodeEntity, gridIncrement[1] * 70 + 50);
            }
            return nodeEntity;
        }

        /// <summary>
        /// Collects the DesignerItems grouped under node and returns the grid cell of the largest
        /// top and the largest left, each taken on its own, so the two may come from different
        /// items. Both start at 0, so with no items, or only items at negative coordinates, the
        /// result is the cell of (0, 0).
        /// </summary>
        private int[] GetTopMaxGrid(ContentControl node)
        {
            double left = 0;
            double top = 0;
            List<IBaseItem> SelectedItems = new List<IBaseItem>();
            GetAllSelectItems(node as IBaseItem, SelectedItems);
            foreach (var item in SelectedItems)
            {
                double offsetY = (double)(item as ContentControl).GetValue(Canvas.TopProperty);
                double offsetX = (double)(item as ContentControl).GetValue(Canvas.LeftProperty);
                if (offsetY > top)
                {
                    top = offsetY;
                }
                if (offsetX > left)
                {
                    left = offsetX;
                }
            }
            int[] result = GridHelper.GetItemPostion(left, top);
            return result;
        }
        /// <summary>
        /// Finds the selected DesignerItem with the greatest Canvas.Top, the lowest one on screen.
        /// Only tops above 0 count, and on a tie the first one found is kept; with no qualifying
        /// item the result is null.
        /// </summary>
        private DesignerItem GetTopMaxItem()
        {
            double top = 0;
            DesignerItem resultItem = null;
            foreach (var item in designerCanvas.AllSelectItems.Where(p => p is DesignerItem))
            {
                double offsetY = (double)(item as ContentControl).GetValue(Canvas.TopProperty);
                if (offsetY > top)
                {
                    top = offsetY;
                    resultItem = item as DesignerItem;
                }
            }

            return resultItem;
        }
        /// <summary>
        /// Same search by Canvas.Left, but over the DesignerItems grouped under node rather than
        /// the selection, giving the rightmost one; null when none has a left above 0.
        /// </summary>
        private DesignerItem GetLeftMaxItem(IBaseItem node)
        {
            List<IBaseItem> SelectedItems = new List<IBaseItem>();
            GetAllSelectItems(node, SelectedItems);
            double left = 0;
            DesignerItem resultItem = null;

            foreach (var item in SelectedItems.Where(p => p is DesignerItem))
            {
                double offsetY = (double)(item as ContentControl).GetValue(Canvas.LeftProperty);
                if (offsetY > left)
                {
                    left = offsetY;
                    resultItem = item as DesignerItem;
                }
            }

            return resultItem;
        }
        /// <summary>
        /// Walks the group tree. Each canvas child whose GroupParentId equals node's GroupId is
        /// either a container (Node, FourPipe or EightPipe), whose own members are collected
        /// recursively, or a DesignerItem, which is added to the list; other kinds are skipped.
        /// Every level rescans all canvas children, and the group ids must not form a cycle, or the
        /// recursion does not end.
        /// </summary>
        private void GetAllSelectItems(IBaseItem node, List<IBaseItem> SelectedItems)
        {
            foreach (var item in designerCanvas.Children.OfType<IBaseItem>())
            {
                if (item.GroupParentId == node.GroupId)
                {
                    if (item is Node || item is FourPipe || item is EightPipe)
                    {
                        GetAllSelectItems(item, SelectedItems);
                    }
                    else if (item is DesignerItem)
                    {
                        SelectedItems.Add(item);
                    }
                }

            }
        }
        /// <summary>
        /// IBaseItem counterpart of the Node-to-Node overload, chosen when source or sink is not
        /// statically a Node, such as a FourPipe.
        /// </summary>
        public Node CreateNode(IBaseItem orginCtr, IBaseItem source, IBaseItem sink)
        {
            Node node = GetNode(orginCtr, source, sink);
            node.GroupId = id;
            designerCanvas.Children.Add(node);
            return node;
        }
        /// <summary>
        /// IBaseItem counterpart for linking any item to a DesignerItem; when the first argument is
        /// a Node, the Node overload is chosen instead.
        /// </summary>
        public Node CreateNode(IBaseItem node, DesignerItem item, IBaseItem orginCtr = null)
        {
            Node node1 = GetNode(node, item, orginCtr);
            node1.GroupId = id;
            designerCanvas.Children.Add(node1);
            return node1;
        }

        /// <summary>
        /// Same steps as the Node-to-Node GetNode. Source and sink are cast to ContentControl for
        /// position access and for the delta helpers, and the rebase below rewrites the shared
        /// origin in the same way.
        /// </summary>
        private Node GetNode(IBaseItem orginCtr, IBaseItem source, IBaseItem sink)
        {
            Node nodeEntity = new Node();

            double ctrX = (double)(orginCtr as ContentControl).GetValue(Canvas.LeftProperty) - orginGrid[0];
            double ctrY = (double)(orginCtr as ContentControl).GetValue(Canvas.TopProperty) - orginGrid[1];


            orginGrid[0] = (double)(source as ContentControl).GetValue(Canvas.LeftProperty) - ctrX;
            orginGrid[1] = (double)(source as ContentControl).GetValue(Canvas.TopProperty) - ctrY;

            int[] gridOrgin = GridHelper.GetItemPostion(orginGrid[0], orginGrid[1]);
            int[] gridSink = GridHelper.GetItemPostion(sink);

            int[] gridIncrement = new int[2];

            if (gridSink[0] == gridOrgin[0] || Math.Abs((gridSink[1] - gridOrgin[1]) / (gridSink[0] - gridOrgin[0])) > 1)
            {
                nodeEntity.Direction = DirectionEnum.Up.ToString();
                double[] delta = new double[2];

                if (gridSink[1] < gridOrgin[1])
                {
                    delta = GetBottomDeltaGrid(sink as ContentControl, source as ContentControl);
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1];
                }
                else
                {
                    delta = GetTopDeltaGrid(sink as ContentControl, source as ContentControl);
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                    gridOrgin = GridHelper.GetItemPostion(source);
                    gridIncrement[0] = gridOrgin[0] - 1;
                    gridIncrement[1] = gridOrgin[1];
                }
                Canvas.SetLeft(nodeEntity, gridIncrement[0] * 120 + 80);
                Canvas.SetTop(nodeEntity, gridIncrement[1] * 70 + 20);

            }
            else
            {

                nodeEntity.Direction = DirectionEnum.Left.ToString();

                double[] delta = new double[2];

                if (gridSink[0] > gridOrgin[0])
                {
                    delta = GetLeftDeltaGrid(sink as ContentControl, source as ContentControl);
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }
                    gridOrgin = GridHelper.GetItemPostion(source);

                    gridIncrement[0] = gridOrgin[0] - 1;
                    gridIncrement[1] = gridOrgin[1] - 1;
                }
                else
                {
                    delta = GetRightDeltaGrid(sink as ContentControl, source as ContentControl);
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1] - 1;
                }
                Canvas.SetLeft(nodeEntity, gridIncrement[0] * 120 + 80);
                Canvas.SetTop(nodeEntity, gridIncrement[1] * 70 + 50);
            }
            return nodeEntity;
        }
        /// <summary>
        /// Same case split as the Node-based variant, except where source's type matters. A Node
        /// source still uses its Direction; other items use fixed offsets that differ for a
        /// FourPipe and for any other type.
        /// </summary>
        private Node GetNode(IBaseItem source, DesignerItem ctr, IBaseItem orginCtr = null)
        {
            Node nodeEntity = new Node();

            int[] gridOrgin = new int[2];
            int[] gridSink = new int[2];

            if (orginCtr != null)
            {
                double ctrX = (double)(orginCtr as ContentControl).GetValue(Canvas.LeftProperty) - orginGrid[0];
                double ctrY = (double)(orginCtr as ContentControl).GetValue(Canvas.TopProperty) - orginGrid[1];


                orginGrid[0] = (double)(source as ContentControl).GetValue(Canvas.LeftProperty) - ctrX;
                orginGrid[1] = (double)(source as ContentControl).GetValue(Canvas.TopProperty) - ctrY;
                gridSink = GridHelper.GetItemPostion(ctr);
            }
            else
            {
                gridSink = GridHelper.GetItemPostion(source);
            }
            gridOrgin = GridHelper.GetItemPostion(orginGrid[0], orginGrid[1]);
            int[] gridIncrement = new int[2];

            if (gridSink[0] == gridOrgin[0] || Math.Abs((gridSink[1] - gridOrgin[1]) / (gridSink[0] - gridOrgin[0])) > 1)
            {
                nodeEntity.Direction = DirectionEnum.Up.ToString();
                double[] delta = new double[2];
                //取决于节点方向，然后节点的本身高度和偏移量也不一样
                if (gridSink[1] < gridOrgin[1] && orginCtr != null)
                {
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1];
                    double sourceTop = (double)(source as ContentControl).GetValue(Canvas.TopProperty);
                    double sourceLeft = (double)(source as ContentControl).GetValue(Canvas.LeftProperty);

                    int[] sinkOrgin = GridHelper.GetItemPostion(ctr);

                    if (source is Node)
                    {
                        Node src = source as Node;
                        if (src.Direction == DirectionEnum.Up.ToString())
                        {
                            delta[1] = (sinkOrgin[1] + 1) * 70 + 20 - sourceTop;
                            delta[0] = (sinkOrgin[0] - 1) * 120 + 80 - sourceLeft;
                        }
                        else
                        {
                            delta[1] = (sinkOrgin[1] + 1) * 70 + 50 - sourceTop;
                            delta[0] = (sinkOrgin[0]) * 120 + 80 - sourceLeft;
                        }
                    }
                    else
                    {
                        // For a non-Node source, the row target is the same as an Up node's. The
                        // left lands in ctr's column at +20 for a FourPipe or +40 otherwise,
                        // instead of a node's +80.
                        if (source is FourPipe)
                        {
                            delta[1] = (sinkOrgin[1] + 1) * 70 + 20 - sourceTop;
                            delta[0] = (sinkOrgin[0]) * 120 + 20 - sourceLeft;
                        }
                        else
                        {
                            delta[1] = (sinkOrgin[1] + 1) * 70 + 20 - sourceTop;
                            delta[0] = (sinkOrgin[0]) * 120 + 40 - sourceLeft;
                        }
                    }
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                }
                else if (gridSink[1] < gridOrgin[1] && orginCtr == null)
                {
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1];
                    // Same as the Node variant: only ctr moves, into source's column below the
                    // lowest item grouped under source.
                    int[] gridTopMax = GetTopMaxGrid(source as ContentControl);

                    delta[1] = (gridTopMax[1] + 1) * 70 + 20 - (double)ctr.GetValue(Canvas.TopProperty);
                    int sourceGrid = GridHelper.GetItemPostion(source)[0];
                    delta[0] = sourceGrid * 120 + 30 - (double)ctr.GetValue(Canvas.LeftProperty);
                    ctr.SetValue(Canvas.LeftProperty, (double)ctr.GetValue(Canvas.LeftProperty) + delta[0]);
                    ctr.SetValue(Canvas.TopProperty, (double)ctr.GetValue(Canvas.TopProperty) + delta[1]);
                }
                else if (gridSink[1] > gridOrgin[1] && orginCtr != null)
                {
                    int[] sinkOrgin = GridHelper.GetItemPostion(ctr);

                    DesignerItem result = GetTopMaxItem();
                    delta[1] = (sinkOrgin[1] - 1) * 70 + 20 - (double)(result.GetValue(Canvas.TopProperty));
                    delta[0] = (sinkOrgin[0]) * 120 + 80 - (double)((source as ContentControl).GetValue(Canvas.LeftProperty));

                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                    gridSink = GridHelper.GetItemPostion(source);
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1];
                }
                else
                {
                    int[] sinkOrgin = GridHelper.GetItemPostion(source);

                    delta[1] = (sinkOrgin[1] - 1) * 70 + 20;
                    delta[0] = (sinkOrgin[0] + 1) * 120 + 30;

                    ctr.SetValue(Canvas.LeftProperty, delta[0]);
                    ctr.SetValue(Canvas.TopProperty, delta[1]);

                    gridIncrement[0] = sinkOrgin[0];
                    gridIncrement[1] = GridHelper.GetItemPostion(ctr)[1];
                }
                Canvas.SetLeft(nodeEntity, gridIncrement[0] * 120 + 80);
                Canvas.SetTop(nodeEntity, gridIncrement[1] * 70 + 20);
            }
            else
            {
                nodeEntity.Direction = DirectionEnum.Left.ToString();

                double[] delta = new double[2];
                if (gridSink[0] < gridOrgin[0] && orginCtr != null)
                {
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1] - 1;

                    double sourceTop = (double)(source as ContentControl).GetValue(Canvas.TopProperty);
                    double sourceLeft = (double)(source as ContentControl).GetValue(Canvas.LeftProperty);
                    int[] sinkOrgin = GridHelper.GetItemPostion(ctr);

                    if (source is Node)
                    {
                        Node src = source as Node;
                        if (src.Direction == DirectionEnum.Up.ToString())
                        {
                            delta[0] = (sinkOrgin[0] + 1) * 120 + 80 - sourceLeft;
                            delta[1] = sinkOrgin[1] * 70 + 20 - sourceTop;
                        }
                        else
                        {
                            delta[0] = (sinkOrgin[0]) * 120 + 80 - sourceLeft;
                            delta[1] = (sinkOrgin[1] - 1) * 70 + 50 - sourceTop;
                        }
                    }
                    else
                    {
                        // Non-Node source with the sink on the left: one column right of ctr in
                        // ctr's row, with left at +20 for a FourPipe and +40 for anything else.
                        if (source is FourPipe)
                        {
                            delta[0] = (sinkOrgin[0] + 1) * 120 + 20 - sourceLeft;
                            delta[1] = sinkOrgin[1] * 70 + 20 - sourceTop;
                        }
                        else
                        {
                            delta[0] = (sinkOrgin[0] + 1) * 120 + 40 - sourceLeft;
                            delta[1] = (sinkOrgin[1]) * 70 + 20 - sourceTop;
                        }
                    }
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                }
                else if (gridSink[0] < gridOrgin[0] && orginCtr == null)
                {
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1] - 1;

                    double sourceTop = (double)ctr.GetValue(Canvas.TopProperty);
                    double sourceLeft = (double)ctr.GetValue(Canvas.LeftProperty);
                    DesignerItem ctrLeftMax = GetLeftMaxItem(source);
                    int[] gridLeftMax = GridHelper.GetItemPostion(ctrLeftMax);
                    ctr.SetValue(Canvas.LeftProperty, (double)((gridLeftMax[0] + 1) * 120 + 30));
                    ctr.SetValue(Canvas.TopProperty, (double)(gridSink[1] * 70 + 20));



                }
                else if (gridSink[0] > gridOrgin[0] && orginCtr != null)
                {
                    DesignerItem ctrLeftMax = GetLeftMaxItem(source);
                    int[] sinkOrgin = GridHelper.GetItemPostion(ctr);

                    delta[0] = (sinkOrgin[0] - 1) * 120 + 30 - (double)(ctrLeftMax.GetValue(Canvas.LeftProperty));
                    // Top target: +50 only for a Left node; an Up node and every non-Node source
                    // use +20.
                    if (source is Node)
                    {
                        Node src = source as Node;
                        if (src.Direction == DirectionEnum.Up.ToString())
                            delta[1] = sinkOrgin[1] * 70 + 20 - (double)((source as ContentControl).GetValue(Canvas.TopProperty));
                        else
                            delta[1] = sinkOrgin[1] * 70 + 50 - (double)((source as ContentControl).GetValue(Canvas.TopProperty));
                    }
                    else
                    {
                        if (source is FourPipe)
                            delta[1] = sinkOrgin[1] * 70 + 20 - (double)((source as ContentControl).GetValue(Canvas.TopProperty));
                        else
                            delta[1] = sinkOrgin[1] * 70 + 20 - (double)((source as ContentControl).GetValue(Canvas.TopProperty));
                    }
                    foreach (var item in designerCanvas.AllSelectItems)
                    {
                        ContentControl content = item as ContentControl;
                        content.SetValue(Canvas.LeftProperty, (double)content.GetValue(Canvas.LeftProperty) + delta[0]);
                        content.SetValue(Canvas.TopProperty, (double)content.GetValue(Canvas.TopProperty) + delta[1]);
                    }

                    gridSink = GridHelper.GetItemPostion(source);
                    gridIncrement[0] = gridSink[0] - 1;
                    gridIncrement[1] = gridSink[1] - 1;
                }
                else
                {
                    int[] sinkOrgin = GridHelper.GetItemPostion(ctr);
                    int[] sourceOrgin = GridHelper.GetItemPostion(source);

                    // Fallback placement: only a Left node puts ctr below source; an Up node and
                    // every non-Node source put ctr one column left of source in the same row.
                    if (source is Node)
                    {
                        Node src = source as Node;
                        if (src.Direction == DirectionEnum.Left.ToString())
                        {
                            ctr.SetValue(Canvas.LeftProperty, (double)(sourceOrgin[0] * 120 + 30));
                            ctr.SetValue(Canvas.TopProperty, (double)((sourceOrgin[1] + 1) * 70 + 20));
                        }
                        else
                        {
                            ctr.SetValue(Canvas.LeftProperty, (double)((sourceOrgin[0] - 1) * 120 + 30));
                            ctr.SetValue(Canvas.TopProperty, (double)(sourceOrgin[1] * 70 + 20));
                        }

                    }
                    else
                    {
                        if (source is FourPipe)
                        {
                            ctr.SetValue(Canvas.LeftProperty, (double)((sourceOrgin[0] - 1) * 120 + 30));
                            ctr.SetValue(Canvas.TopProperty, (double)(sourceOrgin[1] * 70 + 20));
                        }
                        else
                        {
                            ctr.SetValue(Canvas.LeftProperty, (double)((sourceOrgin[0] - 1) * 120 + 30));
                            ctr.SetValue(Canvas.TopProperty, (double)(sourceOrgin[1] * 70 + 20));
                        }
                    }

                    sinkOrgin = GridHelper.GetItemPostion(ctr);

                    gridIncrement[0] = sinkOrgin[0] - 1;
                    gridIncrement[1] = sinkOrgin[1] - 1;
                }
                Canvas.SetLeft(nodeEntity, gridIncrement[0] * 120 + 80);
                Canvas.SetTop(nodeEntity, gridIncrement[1] * 70 + 50);
            }
            return nodeEntity;
        }

        /// <summary>
        /// Shift that puts source under the items grouped with sink. delta[0] brings source's left
        /// to sink's left, and delta[1] brings source's top into the row after the lowest grouped
        /// item, at +50 for a Left node and +20 otherwise. Example: lowest grouped row 3 and an Up
        /// source at top 90 give delta[1] = 4*70+20-90 = 210.
        /// </summary>
        private double[] GetBottomDeltaGrid(ContentControl sink, ContentControl source)
        {
            //sink位于source的上方，计算sink与source的差值
            int offsetGridY = GetTopMaxGrid(sink)[1];
            double[] delta = new double[2];
            delta[0] = (double)sink.GetValue(Canvas.LeftProperty) - (double)source.GetValue(Canvas.LeftProperty);

            if (source is Node)
            {
                Node src = source as Node;
                if (src.Direction == DirectionEnum.Left.ToString())
                    delta[1] = (offsetGridY + 1) * 70 + 50 - (double)(source.GetValue(Canvas.TopProperty));
                else
                    delta[1] = (offsetGridY + 1) * 70 + 20 - (double)(source.GetValue(Canvas.TopProperty));
            }
            else
            {
                if (source is FourPipe)
                    delta[1] = (offsetGridY + 1) * 70 + 20 - (double)(source.GetValue(Canvas.TopProperty));
                else
                    delta[1] = (offsetGridY + 1) * 70 + 20 - (double)(source.GetValue(Canvas.TopProperty));
            }

            return delta;
        }
        /// <summary>
        /// Finds the selected DesignerItem with the greatest top, falling back to source when none
        /// has a top above 0. The shift keeps source's left aligned with sink's and lifts that
        /// lowest item into the row above sink, at +20. Example: sink in row 5 and the lowest item
        /// at top 230 give delta[1] = 4*70+20-230 = 70.
        /// </summary>
        private double[] GetTopDeltaGrid(ContentControl sink, ContentControl source)
        {
            double top = 0;
            ContentControl result = source;
            foreach (var item in designerCanvas.AllSelectItems.Where(p => p is DesignerItem))
            {
                double offsetY = (double)(item as ContentControl).GetValue(Canvas.TopProperty);
                if (offsetY > top)
                {
                    top = offsetY;
                    result = item as ContentControl;
                }
            }

            int sinkOffsetY = (int)(top / 70);
            int sinkOrgin = GridHelper.GetItemPostion(sink as IBaseItem)[1];

            double[] delta = new double[2] { (double)sink.GetValue(Canvas.LeftProperty) - (double)source.GetValue(Canvas.LeftProperty), (sinkOrgin - 1) * 70 + 20 - (double)(result.GetValue(Canvas.TopProperty)) };

            return delta;
        }
        /// <summary>
        /// The horizontal part moves the selection's rightmost DesignerItem (or source, if none has
        /// a left above 0) to one column left of sink at +30. The vertical part lines source's top
        /// up with sink's, corrected by 30, the gap between a Left node's +50 and an Up node's +20.
        /// </summary>
        private double[] GetLeftDeltaGrid(ContentControl sink, ContentControl source)
        {
            double left = 0;
            ContentControl result = source;

            foreach (var item in designerCanvas.AllSelectItems.Where(p => p is DesignerItem))
            {
                double offsetY = (double)(item as ContentControl).GetValue(Canvas.LeftProperty);
                if (offsetY > left)
                {
                    left = offsetY;
                    result = item as ContentControl;
                }
            }

            int sinkOffsetX = (int)(left / 120);
            int sinkOrgin = GridHelper.GetItemPostion(sink as IBaseItem)[0];
            double[] delta = new double[2];
            if (sink is Node && source is Node)//两个都是管道
            {
                Node sk = sink as Node;
                Node sc = source as Node;
                // Same direction gives the plain top difference. A Left sink with an Up source
                // subtracts 30, since the Left sink sits 30 lower in its row; the remaining case,
                // an Up sink with a Left source, adds 30.
                if (sk.Direction == sc.Direction)
                {
                    delta[1] = (double)sink.GetValue(Canvas.TopProperty) - (double)source.GetValue(Canvas.TopProperty);
                }
                else if (sk.Direction == DirectionEnum.Left.ToString())
                {
                    delta[1] = (double)sink.GetValue(Canvas.TopProperty) - 30 - (double)source.GetValue(Canvas.TopProperty);
                }
                else
                {
                    delta[1] = (double)sink.GetValue(Canvas.TopProperty) + 30 - (double)source.GetValue(Canvas.TopProperty);

                }
            }
            else //已有管道
            {

                // Only one side is a node: a Left sink subtracts 30, a Left source adds 30, and
                // any other combination uses the plain difference. Either way, source ends at its
                // own kind's top offset within sink's row.
                if (sink is Node)
                {
                    Node sk = sink as Node;
                    if (sk.Direction == DirectionEnum.Left.ToString())
                    {
                        delta[1] = (double)sink.GetValue(Canvas.TopProperty) - 30 - (double)source.GetValue(Canvas.TopProperty);
                    }
                    else
                        delta[1] = (double)sink.GetValue(Canvas.TopProperty) - 0 - (double)source.GetValue(Canvas.TopProperty);
                }
                else if (source is Node)
                {
                    Node sc = source as Node;
                    if (sc.Direction == DirectionEnum.Left.ToString())
                    {
                        delta[1] = (double)sink.GetValue(Canvas.TopProperty) + 30 - (double)source.GetValue(Canvas.TopProperty);
                    }
                    else
                        delta[1] = (double)sink.GetValue(Canvas.TopProperty) + 0 - (double)source.GetValue(Canvas.TopProperty);
                }
                else
                {
                    delta[1] = (double)sink.GetValue(Canvas.TopProperty) - (double)source.GetValue(Canvas.TopProperty);
                }
            }

            // Example: sink in column 4 and the rightmost selected item at left 150 give delta[0]
            // = 3*120+30-150 = 240.
            delta[0] = (sinkOrgin - 1) * 120 + 30 - (double)(result.GetValue(Canvas.LeftProperty));
            return delta;
        }
        /// <summary>
        /// Places source just right of everything grouped under sink. The largest left among those
        /// items, divided by 120 and truncated, gives their rightmost column, and delta[0] moves
        /// source to the next column at +80. Example: a largest left of 270 gives column 2 and a
        /// target left of 3*120+80 = 440. With no grouped items the column is 0. The vertical part
        /// follows the same 30-offset rules as GetLeftDeltaGrid.
        /// </summary>
        private double[] GetRightDeltaGrid(ContentControl sink, ContentControl source)
        {
            double left = 0;
            List<IBaseItem> SelectedItems = new List<IBaseItem>();
            GetAllSelectItems(sink as IBaseItem, SelectedItems);
            foreach (var item in SelectedItems)
            {

                double offsetY = (double)(item as ContentControl).GetValue(Canvas.LeftProperty);
                if (offsetY > left)
                {
                    left = offsetY;
                }
            }
            int sinkOffsetX = (int)(left / 120);


            double[] delta = new double[2];
            if (sink is Node && source is Node)//两个都是管道
            {
                Node sk = sink as Node;
                Node sc = source as Node;
                if (sk.Direction == sc.Direction)
                {
                    delta[1] = (double)sink.GetValue(Canvas.TopProperty) - (double)source.GetValue(Canvas.TopProperty);
                }
                else if (sk.Direction == DirectionEnum.Left.ToString())
                {
                    delta[1] = (double)sink.GetValue(Canvas.TopProperty) - 30 - (double)source.GetValue(Canvas.TopProperty);
                }
                else
                {
                    delta[1] = (double)sink.GetValue(Canvas.TopProperty) + 30 - (double)source.GetValue(Canvas.TopProperty);

                }
            }
            else //已有管道
            {

                if (sink is Node)
                {
                    Node sk = sink as Node;
                    if (sk.Direction == DirectionEnum.Left.ToString())
                    {
                        delta[1] = (double)sink.GetValue(Canvas.TopProperty) - 30 - (double)source.GetValue(Canvas.TopProperty);
                    }
                    else
                        delta[1] = (double)sink.GetValue(Canvas.TopProperty) - 0 - (double)source.GetValue(Canvas.TopProperty);
                }
                else if (source is Node)
                {
                    Node sc = source as Node;
                    if (sc.Direction == DirectionEnum.Left.ToString())
                    {
                        delta[1] = (double)sink.GetValue(Canvas.TopProperty) + 30 - (double)source.GetValue(Canvas.TopProperty);
                    }
                    else
                        delta[1] = (double)sink.GetValue(Canvas.TopProperty) + 0 - (double)source.GetValue(Canvas.TopProperty);
                }
                else
                {
                    delta[1] = (double)sink.GetValue(Canvas.TopProperty) - (double)source.GetValue(Canvas.TopProperty);
                }
            }
            delta[0] = (sinkOffsetX + 1) * 120 + 80 - (double)(source.GetValue(Canvas.LeftProperty));

            return delta;
        }
    }
}
