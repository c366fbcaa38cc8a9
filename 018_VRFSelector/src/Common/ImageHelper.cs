/*
 * Exports a WPF element as landscape A4 page images at 300 DPI, and offers two System.Drawing
 * helpers: one joins two images side by side, the other scales an image to fit a box. ExmportImage
 * converts the element's size to 300-DPI pixels and decides whether it fits on one page or must be
 * tiled across pages. It then resizes and lays out the element and renders each page. Every
 * rendered bitmap goes through SaveRTBAsPNG, which writes it to disk and logs any failure.
 */
#region Using Directives

using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using VRFCommon;
using VRFCommon.Helper;

#endregion

namespace VRFSelector.Common
{
    public class ImageHelper
    {
        /// <summary>
        /// 将控件保存为图片
        /// </summary>
        /// <param name="element">控件</param>
        /// <param name="fileName">文件名</param>
        public static void ExmportImage(FrameworkElement element, string fileName)
        {
            // Converts 96-DPI device-independent units to 300-DPI pixels. 3508 x 2480 is landscape
            // A4 at 300 DPI, and 1122 x 793 is the same page at 96 DPI.
            double width = element.Width * 300 / 96;
            double height = element.Height * 300 / 96;
            //输出一页
            if (width <= 3508 && height <= 2480)
            {
                element.Width = 1122; //297/25.4*96;  //无边距A4大小宽
                element.Height = 793; //210/25.4*96;  //无边距A4大小高

                RenderTargetBitmap render = new RenderTargetBitmap(3508, 2480, 300d, 300d, System.Windows.Media.PixelFormats.Pbgra32);
                Size sz = new Size(1122, 793);
                element.Measure(sz);
                element.Arrange(new Rect(new Point(0, 0), sz));
                render.Render(element);
                WriteableBitmap wb = new WriteableBitmap(render);
                SaveRTBAsPNG(wb, fileName);
            }
            else if (height <= 2480 && width > 3508)//只换页
            {
                // Example: Width 2000 scales to 6250, so the count is ceil(6250 / 3508) = 2 and
                // the element becomes 2244 wide.
                double count = Math.Ceiling((int)width / 3508.0);//输出页数
                element.Height = 793;
                element.Width = 1122 * count;

                for (int i = 1; i <= count; i++)
                {
                    RenderTargetBitmap render = new RenderTargetBitmap(3508, 2480, 300d, 300d, System.Windows.Media.PixelFormats.Pbgra32);
                    Size sz = new Size(1122 * i, 793);
                    element.Measure(sz);
                    // Laying out at i pages wide and shifting left by (i - 1) * 1122 puts page i
                    // at the origin, so the fixed 3508 x 2480 target captures only that page.
                    element.Arrange(new Rect(new Point(-(sz.Width - 1122), 0), sz));
                    render.Render(element);

                    // Every ".jpg" in the name is removed before the page suffix is appended, so
                    // "out.jpg" yields "out(1).jpg", "out(2).jpg" and so on.
                    string fileName2 = string.Format(fileName.Replace(".jpg", "") + "({0}).jpg", i);
                    WriteableBitmap wb = new WriteableBitmap(render);

                    SaveRTBAsPNG(wb, fileName2);

                    render = null;
                    // Dropping the reference and forcing a collection lets each page's bitmap be
                    // reclaimed before the next one is allocated.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            else if (height > 2480 && width <= 3508) //只换行
            {
                // This mirrors the horizontal case: page i is shifted up by (i - 1) * 793 and
                // saved with suffix (i).
                double count = Math.Ceiling((int)height / 2480.0);//输出页数
                element.Width = 1122;
                element.Height = 793 * count;

                for (int i = 1; i <= count; i++)
                {
                    RenderTargetBitmap render = new RenderTargetBitmap(3508, 2480, 300d, 300d, System.Windows.Media.PixelFormats.Pbgra32);
                    Size sz = new Size(1122, 793 * i);
                    element.Measure(sz);
                    element.Arrange(new Rect(new Point(0, -(sz.Height - 793)), sz));
                    render.Render(element);

                    string fileName2 = string.Format(fileName.Replace(".jpg", "") + "({0}).jpg", i);
                    WriteableBitmap wb = new WriteableBitmap(render);

                    SaveRTBAsPNG(wb, fileName2);

                    render = null;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                }
            }
            else if (height > 2480 && width > 3508)  //换页换行
            {
                // Tiles a grid in which i steps down the rows and j steps across the columns, and
                // each tile is shifted by both offsets. For example, 2 rows by 3 columns gives six
                // files.
                double row = Math.Ceiling((int)height / 2480.0);//输出页数
                double col = Math.Ceiling((int)width / 3508.0);//输出页数

                element.Height = 793 * row;
                element.Width = 1122 * col;

                for (int i = 1; i <= row; i++)
                {
                    for (int j = 1; j <= col; j++)
                    {
                        RenderTargetBitmap render = new RenderTargetBitmap(3508, 2480, 300d, 300d, System.Windows.Media.PixelFormats.Pbgra32);
                        Size sz = new Size(1122 * j, 793 * i);
                        element.Measure(sz);
                        element.Arrange(new Rect(new Point(-(sz.Width - 1122), -(sz.Height - 793)), sz));
                        render.Render(element);

                        // The column comes first in the suffix, so "name(3-2).jpg" is column 3 of
                        // row 2.
                        string fileName2 = string.Format(fileName.Replace(".jpg", "") + "({0}-{1}).jpg", j, i);
                        WriteableBitmap wb = new WriteableBitmap(render);

                        SaveRTBAsPNG(wb, fileName2);

                        render = null;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }

                }
            }
        }

        /// <summary>
        /// Draws img1 at the origin and img2 directly to its right on a white background, then
        /// saves the result to the temp folder.
        /// </summary>
        public static void saveResizeimg(System.Drawing.Image img1,System.Drawing.Image img2)
        {
            System.Drawing.Bitmap bmp1 = new System.Drawing.Bitmap(img1);
            System.Drawing.Bitmap bmp2 = new System.Drawing.Bitmap(img2);
            int width = img1.Width + img2.Width;
            int height = img1.Height + img2.Height;
            // The canvas is fixed at 7000 x 7000, so any part of the combined images beyond that
            // size is cut off.
            System.Drawing.Bitmap result = new System.Drawing.Bitmap(7000, 7000);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(result);
            g.FillRectangle(System.Drawing.Brushes.White, new System.Drawing.Rectangle(0, 0, width, height));
            g.DrawImage(bmp1, 0, 0, img1.Width, img1.Height);
            g.DrawImage(bmp2, img1.Width,0,img2.Width,img2.Height);
            bmp1.Dispose();
            bmp2.Dispose();
            // The file name is fixed, so each call overwrites the previous output.
            string str = Path.Combine(AppDataPathHelper.GetTempFolder(), "test.jpg"); ;
            System.Drawing.Image img = result;
            img.Save(str);
        }
        /// <summary>
        /// Returns a new bitmap scaled to fit inside size with its aspect ratio kept. The caller
        /// owns the returned bitmap and must dispose it.
        /// </summary>
        public static System.Drawing.Image resizeImage(System.Drawing.Image imgToResize, System.Drawing.Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;
            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;
            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);
            // The smaller ratio wins so that both sides fit. Example: 800 x 600 into 400 x 400
            // gives ratios 0.5 and 0.667, so 0.5 is used and the result is 400 x 300.
            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;
            // The casts truncate, so the result can be up to one pixel smaller than the exact
            // scaled size.
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);
            System.Drawing.Bitmap b = new System.Drawing.Bitmap(destWidth, destHeight);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();
            return b;
        }
        /// <summary>
        ///  将WriteableBitmap保存为文件
        /// </summary>
        /// <param name="wb">WriteableBitmap</param>
        /// <param name="filename">文件名</param>
        private static void SaveRTBAsPNG(WriteableBitmap wb, string filename)
        {
            BitmapImage bitmap = new BitmapImage();
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            PngBitmapEncoder png = new PngBitmapEncoder();
            FileStream fs = null;
            MemoryStream ms = null;
            System.Drawing.Bitmap bitmap2 = null;

            try
            {
                using (fs = File.Create(filename))
                {
                    // The bitmap is always PNG-encoded, whatever extension the file name carries.
                    encoder.Frames.Add(BitmapFrame.Create(wb));
                    encoder.Save(fs);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at Fatal level and not rethrown, so ExmportImage goes on to
                // the next page.
                VRFHelper.Logger.Log(LogType.Fatal, ex);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
                if (ms != null)
                {
                    ms.Close();
                    ms.Dispose();
                }
                if (encoder != null && encoder.Frames.Count > 0)
                {
                    encoder.Frames.Clear();
                    encoder = null;
                }
                if (png != null && png.Frames.Count > 0)
                {
                    png.Frames.Clear();
                    png = null;
                }

                // A collection is forced after every save to release encoder and bitmap memory
                // between pages.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
    }
}
