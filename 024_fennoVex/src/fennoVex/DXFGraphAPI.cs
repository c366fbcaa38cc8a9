/*
 * Collects lines and text into one DXF document held in doc, all on a single layer, and writes it
 * to a file on request. The constructor sets up the layer table, each draw call appends entities
 * to doc, and SaveDXFfile serializes everything added so far.
 */
using System;
using DXFLibrary;
using System.IO;


namespace fennoVex
{
    class DXFGraphAPI
    {
        /// <summary>
        /// Every entity drawn below goes on this layer, which the constructor registers in the
        /// layer table.
        /// </summary>
        private static String LAYER = "Doors";
        private DXFLibrary.Document doc;
        public DXFGraphAPI()
        {
            doc = new DXFLibrary.Document();
            Tables tabs = new Tables();

            doc.SetTables(tabs);

            // in this table are all the layers defined
            Table layers = new Table("LAYER");
            tabs.addTable(layers);
            Layer layer = new Layer(LAYER, 30, "CONTINUOUS");

            // add the layer to layers table
            layers.AddTableEntry(layer);


        }

        //drawRectangle
        public void drawRectangle(double x, double y, double width, double height)
        {
            // left line
            Line line1 = new Line(LAYER, x, y, x, y + height);

            // Four separate line entities form the outline with (x, y) as one corner; for x=0,
            // y=0, width=2, height=1 the corners are (0,0), (2,0), (2,1) and (0,1).
            doc.add(line1);

            // bottom line
            Line line2 = new Line(LAYER, x, y, x + width, y);

            doc.add(line2);

            // top line
            Line line3 = new Line(LAYER, x + width, y + height, x, y + height);

            doc.add(line3);

            // right line
            Line line4 = new Line(LAYER, x + width, y + height, x + width, y);

            doc.add(line4);
        }
        //drawLine points
        public void drawLine(double x1, double y1,double x2, double y2)
        {
            Line line = new Line(LAYER, x1, y1, x2, y2);

            doc.add(line);

            
        }
        //drawText
        public void drawText(String msg, double x, double y, double height)
        {

            // show some text
            Text text = new Text(msg, x, y, height, LAYER);
            doc.add(text);

        }

        public void SaveDXFfile(String filename)
        {
            Console.WriteLine("Save Path:" + filename);

                // FileMode.Create replaces any existing file with that name.
                FileStream s = new FileStream(filename, FileMode.Create);
                Writer.Write(doc, s);
                
                s.Close();

         
        }
    }
}
