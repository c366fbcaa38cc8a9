/*
 * Reads image files from disk with OpenCV, either to report their pixel dimensions or to resize
 * them and write the result back over the same path. Each method loads its own Mat, uses it and
 * disposes it before returning, so the calls share no state and can be made in any order.
 */
using System;
using OpenCvSharp;

namespace TalsaNor
{
    public class ImageHelper
    {
        /// <summary>
        /// To get size of an image
        /// </summary>
        /// <param name="imgPath"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        public static void GetImageSize(string imgPath, out int height, out int width)
        {
            try
            {
                // Grayscale loading is enough here because only the height and width are read.
                Mat img = new Mat(imgPath, ImreadModes.Grayscale);
                if (img != null)
                {
                    height = img.Height;
                    width = img.Width;
                    img.Dispose();
                }
                else
                {
                    height = 0;
                    width = 0;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To resize an image
        /// </summary>
        /// <param name="imgPath"></param>
        /// <param name="heightScale"></param>
        /// <param name="widthScale"></param>
        public static void ResizeImage(string imgPath, double heightScale, double widthScale)
        {
            try
            {
                Mat img = new Mat(imgPath, ImreadModes.Color);
                Mat imgResize = new Mat();
                // Each axis is scaled on its own, so the aspect ratio can change: an 800x600 image
                // with widthScale 0.5 and heightScale 2 targets 400x1200.
                Cv2.Resize(img, imgResize, new Size(img.Width * widthScale, img.Height * heightScale));
                // Overwrites the source file; OpenCV picks the output format from the path's
                // extension.
                imgResize.ImWrite(imgPath);
                imgResize.Dispose();
                img.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To resize an image
        /// </summary>
        /// <param name="imgPath"></param>
        /// <param name="targetHeight"></param>
        /// <param name="targetWidth"></param>
        public static void ResizeImage(string imgPath, int targetHeight, int targetWidth)
        {
            try
            {
                Mat img = new Mat(imgPath, ImreadModes.Color);
                Mat imgResize = new Mat();

                // Picks one factor for both axes so the image fits inside the target box with its
                // aspect ratio kept. For example, 1000x500 into 400x400 gives scaleByWidth 0.4 and
                // scaleByHeight 0.8; the width is too large, so the smaller factor, 0.4, is used,
                // giving 400x200.
                double scale = 0;
                double scaleByWidth = (double)targetWidth / img.Width;
                double scaleByHeight = (double)targetHeight / img.Height;

                if (img.Width > targetWidth)
                {
                    if (scaleByWidth <= scaleByHeight)
                    {
                        scale = scaleByWidth;
                    }
                    else
                    {
                        scale = scaleByHeight;
                    }
                }
                else
                {
                    if (img.Height > targetHeight)
                    {
                        scale = scaleByHeight;
                    }
                    else
                    {
                        // An image that already fits on both axes is not enlarged.
                        scale = 1;
                    }
                }
                // Even with scale 1 the file is re-encoded and rewritten.
                Cv2.Resize(img, imgResize, new Size(img.Width * scale, img.Height * scale));
                imgResize.ImWrite(imgPath);
                imgResize.Dispose();
                img.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
