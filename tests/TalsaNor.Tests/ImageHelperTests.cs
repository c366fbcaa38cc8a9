/*
 * Writes a grey 400 by 300 PNG to a temporary file and reads its size back through ImageHelper. It
 * then shrinks the file in place to fit a 100 by 100 box and checks that the aspect ratio is kept.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using OpenCvSharp;
using TalsaNor;
using Xunit;

namespace TalsaNor.Tests
{
    public class ImageHelperTests
    {
        [Fact]
        public void APictureIsMeasuredThenShrunkToFitTheTarget()
        {
            // On any other architecture the test returns early and passes without checking
            // anything.
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
            {
                Console.WriteLine("skipped: OpenCvSharp's native runtime is served for Linux x64 only");
                return;
            }
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (Mat picture = new Mat(300, 400, MatType.CV_8UC3, Scalar.All(128)))
                picture.ImWrite(path);

            ImageHelper.GetImageSize(path, out int height, out int width);
            Assert.Equal(300, height);
            Assert.Equal(400, width);

            ImageHelper.ResizeImage(path, 100, 100);
            ImageHelper.GetImageSize(path, out height, out width);
            // The source is 400 wide and 300 high, so width is the limiting side inside 100 by
            // 100. The factor is 100/400 = 0.25, which gives 100 wide and 300 × 0.25 = 75 high.
            Assert.Equal(75, height);
            Assert.Equal(100, width);
        }
    }
}
