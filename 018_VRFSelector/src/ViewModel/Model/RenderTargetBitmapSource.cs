/*
 * Keeps a cache of RenderTargetBitmap canvases keyed by pixel area and hands out an existing one
 * when it covers a request without being much larger, otherwise creating and caching a new one.
 * The dictionary is static, so every instance shares it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// 重复使用某张画布的类
    /// </summary>
   public class RenderTargetBitmapSource
    {
        public static  Dictionary<int, CanvesBitmap> renderTargetBitmapSource = new Dictionary<int, CanvesBitmap>();

        public int Get = 0, init = 0;

       /// <summary>
       /// Scans cached canvases in dictionary order and returns the first whose width and height
       /// both cover the request and whose area the request fills to at least 0.6. Example: 100x100
       /// (10000) against a cached 120x120 (14400) gives 0.69 and reuses it; against 200x200
       /// (40000) it gives 0.25, so a new canvas is made.
       /// </summary>
       public RenderTargetBitmap GetBitmap(int width,int height,int dpi)
        {
            if (renderTargetBitmapSource.Count==0)
            {
              return  InitCanvesBitmap(width, height, dpi).GetBitmap();
            }
            else
            {
                foreach (var item in renderTargetBitmapSource)
                {
                    double WdrawWidth = width * height;

                    //比例颠倒过来
                    double zoomWidthHeight =  WdrawWidth / item.Value.area;

                    if (item.Value.Width>=width&&item.Value.Height>=height&&zoomWidthHeight >= 0.6)
                    {
                        Get += 1;
                        return item.Value.GetBitmap();
                    }
                }
                return InitCanvesBitmap(width, height, dpi).GetBitmap();
            }
        }

       public CanvesBitmap InitCanvesBitmap(int width, int height, int dpi)
       {
           init += 1;
            CanvesBitmap itembitmap = new CanvesBitmap(width, height, dpi);
            // Keyed by area, so a new canvas with the same area as a cached one, such as 50x200
            // after 100x100, replaces it in the cache.
            renderTargetBitmapSource[itembitmap.area] = itembitmap;
            renderTargetBitmapSource.OrderBy(item => item.Key);
            return itembitmap;
        }
    }

    public class CanvesBitmap
    {
        public int Width, Height,area;

        RenderTargetBitmap bitmap = null;

        public CanvesBitmap(int width, int height,int dpi)
        {
            Width = width;

            Height = height;

            area = width *height;

            bitmap = new RenderTargetBitmap(Width, Height, dpi, dpi, System.Windows.Media.PixelFormats.Pbgra32);
        }

        public RenderTargetBitmap GetBitmap()
        {
            return bitmap;
        }
    }


}
