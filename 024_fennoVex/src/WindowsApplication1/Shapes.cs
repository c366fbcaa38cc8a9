/*
 * Keeps an ordered list of shapes, passes drawing and hit tests to each shape, and keeps the
 * shapes' selected flags in step with selEle and the frame sRec. Each change calls storeStep,
 * which saves a snapshot holding the shape objects and copies of their geometry. Undo and Redo
 * rebuild the list from a snapshot and put back each shape's corners and rotation. Callers that
 * drag the selection must call endMove when the drag ends, so the new positions become both the
 * start of the next drag and a history step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsApplication1.util;

namespace WindowsApplication1
{
    /// <summary>
    /// The shapes of one canvas, in drawing order, with the selection (selEle and its frame sRec)
    /// and an undo history. Every change (add, remove, move, copy) records a step; removeAllObject
    /// starts a new history.
    /// </summary>
    public class Shapes
    {
        /// <summary>
        /// This is the drawing order: later shapes are drawn over earlier ones, and click searches
        /// from the end so the topmost shape wins.
        /// </summary>
        private List<Ele> List = new List<Ele>();
        public Ele selEle;
        public SelRect sRec;

        // each step holds the shapes on the canvas ([i,0]) and a copy of each one's corners ([i,1])
        private List<Ele[,]> history = new List<Ele[,]>();
        /// <summary>
        /// Index in history of the snapshot that matches the canvas; it is -1 only until the first
        /// storeStep.
        /// </summary>
        private int step = -1;
        /// <summary>
        /// At most 20 snapshots are kept, so undo reaches back at most 19 changes.
        /// </summary>
        private const int MAX_STEPS = 20;

        public Shapes()
        {
            storeStep();
        }

        private void storeStep()
        {
            // Drops the redo steps after the current one, so a new change made after an undo
            // discards them.
            history.RemoveRange(step + 1, history.Count - step - 1);
            Ele[,] state = new Ele[List.Count, 2];
            for (int i = 0; i < List.Count; i++)
            {
                state[i, 0] = List[i];
                // The copy is a memberwise clone, but restore reads only its corners and rotation,
                // so later changes to colours or text are not undone.
                state[i, 1] = List[i].copy();
            }
            history.Add(state);
            // Trimming from the front keeps step at the last index.
            if (history.Count > MAX_STEPS)
                history.RemoveAt(0);
            step = history.Count - 1;
        }

        private void restoreStep(Ele[,] state)
        {
            List.Clear();
            for (int i = 0; i < state.GetLength(0); i++)
            {
                // The same shape objects are put back, so shapes removed since this step return as
                // the very objects other code may still hold.
                state[i, 0].restore(state[i, 1]);
                List.Add(state[i, 0]);
            }
        }

        public bool UndoEnabled()
        {
            // Step 0 is the state at construction or after removeAllObject, and nothing lies
            // before it.
            return step > 0;
        }

        public bool RedoEnabled()
        {
            return step < history.Count - 1;
        }

        public void Undo()
        {
            if (UndoEnabled())
                restoreStep(history[--step]);
        }

        public void Redo()
        {
            if (RedoEnabled())
                restoreStep(history[++step]);
        }

        private void add(Ele e, Color penColor, Color fillColor, float penWidth, bool filled)
        {
            e.penColor = penColor;
            e.fillColor = fillColor;
            e.penWidth = penWidth;
            e.filled = filled;
            List.Add(e);
            storeStep();
        }

        public void addLine(Linea line, Color penColor, float penWidth)
        {
            // A line takes the pen colour as its fill colour and is never filled; addImgBox does
            // the same.
            add(line, penColor, penColor, penWidth, false);
        }

        public void addRect(int x, int y, int x1, int y1, Color penColor, Color fillColor, float penWidth, bool filled)
        {
            add(new Rect(x, y, x1, y1), penColor, fillColor, penWidth, filled);
        }

        public void addTextBox(int x, int y, int x1, int y1, RichTextBox r, Color penColor, Color fillColor, float penWidth, bool filled)
        {
            addTextBox(new BoxTesto(x, y, x1, y1), r, penColor, fillColor, penWidth, filled);
        }

        public void addTextBox(BoxTesto box, RichTextBox r, Color penColor, Color fillColor, float penWidth, bool filled)
        {
            box.setText(r);
            add(box, penColor, fillColor, penWidth, filled);
        }

        public void addImgBox(NodeType nodeType, Position pos, string type, string name, string model, int x, int y, int x1, int y1, Image img, Color penColor, float penWidth)
        {
            add(new ImgBox(nodeType, pos, type, name, model, x, y, x1, y1, img), penColor, penColor, penWidth, false);
        }

        public void removeObject(Ele e)
        {
            // Removing a selected shape clears the whole selection, not only this shape.
            if (e.selected)
                deSelect();
            List.Remove(e);
            storeStep();
        }

        public void removeAllObject()
        {
            deSelect();
            List.Clear();
            // The history is wiped, so undo cannot bring back the cleared shapes; the empty canvas
            // becomes step 0.
            history.Clear();
            step = -1;
            storeStep();
        }

        public void Draw(Graphics g, int dx, int dy, float zoom)
        {
            foreach (Ele e in List)
                e.Draw(g, dx, dy, zoom);
        }

        public void DrawSelected(Graphics g, int dx, int dy, float zoom)
        {
            foreach (Ele e in List)
                if (e.selected)
                    e.Draw(g, dx, dy, zoom);
            // The frame is drawn after the selected shapes so that its grips lie on top.
            if (sRec != null)
                sRec.Draw(g, dx, dy, zoom);
        }

        public void DrawUnselected(Graphics g, int dx, int dy, float zoom)
        {
            foreach (Ele e in List)
                if (!e.selected)
                    e.Draw(g, dx, dy, zoom);
        }

        private void select(Ele e, RichTextBox r)
        {
            e.selected = true;
            selEle = e;
            sRec = new SelRect(e);
            // The stored RTF is loaded into the shared editor only when text has been set, so an
            // empty box leaves the editor's content unchanged.
            if (e is BoxTesto && ((BoxTesto)e).rtf != "")
                r.Rtf = ((BoxTesto)e).rtf;
        }

        /// <summary>
        /// Selects the topmost shape under the point (shape units), or nothing.
        /// </summary>
        public void click(int x, int y, RichTextBox r)
        {
            deSelect();
            for (int i = List.Count - 1; i >= 0; i--)
            {
                if (List[i].contains(x, y))
                {
                    select(List[i], r);
                    return;
                }
            }
        }

        /// <summary>
        /// Selects every shape lying wholly inside the rectangle; the topmost gets the frame.
        /// </summary>
        public void multiSelect(int x, int y, int x1, int y1, RichTextBox r)
        {
            deSelect();
            // The corners are normalised so a drag may run in any direction. Rectangle.Contains
            // excludes the right and bottom edges, so a shape touching those edges is not
            // selected.
            Rectangle area = Rectangle.FromLTRB(Math.Min(x, x1), Math.Min(y, y1), Math.Max(x, x1), Math.Max(y, y1));
            foreach (Ele e in List)
            {
                if (area.Contains(Math.Min(e.getX(), e.getX1()), Math.Min(e.getY(), e.getY1()))
                    && area.Contains(Math.Max(e.getX(), e.getX1()), Math.Max(e.getY(), e.getY1())))
                    select(e, r);
            }
        }

        public void deSelect()
        {
            foreach (Ele e in List)
                e.selected = false;
            selEle = null;
            sRec = null;
        }

        /// <summary>
        /// Ends a move or resize of the selection and records it.
        /// </summary>
        public void endMove()
        {
            foreach (Ele e in List)
                if (e.selected)
                    e.endMoveRedim();
            // A step is recorded even when nothing moved.
            storeStep();
        }

        public void Fit2grid(int gridSize)
        {
            // Only the selected shapes snap to the grid; sRec does not, and no step is recorded.
            foreach (Ele e in List)
                if (e.selected)
                    e.Fit2grid(gridSize);
        }

        public Ele[] getSelectedArray()
        {
            return List.FindAll(e => e.selected).ToArray();
        }

        public void rmSelected()
        {
            // Removing any number of shapes is recorded as a single step.
            List.RemoveAll(e => e.selected);
            deSelect();
            storeStep();
        }

        /// <summary>
        /// Copies the selected shapes (dx,dy) away; the copies become the selection.
        /// </summary>
        public void CopyMultiSelected(int dx, int dy)
        {
            Ele[] sel = getSelectedArray();
            if (sel.Length == 0)
                return;
            deSelect();
            foreach (Ele e in sel)
            {
                // The copy is memberwise, so it shares reference fields, such as its picture, with
                // the source.
                Ele c = e.copy();
                // move also resets the copy's drag start, so the next redim measures from the new
                // place.
                c.move(dx, dy);
                c.selected = true;
                List.Add(c);
                selEle = c;
            }
            // Only the last copy, the topmost, gets the frame.
            sRec = new SelRect(selEle);
            storeStep();
        }
    }
}
