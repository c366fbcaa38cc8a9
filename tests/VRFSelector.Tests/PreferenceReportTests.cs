using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using OpenCvSharp;
using VRFProject.Tests;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.ReportModel;
using VRFSelector.ViewModel.Model.ReportModel.V1_0;
using Xunit;

namespace VRFSelector.Tests
{
    /// <summary>
    /// The report's chapter choice from the shipped preference settings, the pipe sizes the
    /// Preferences list for the project, and the scaling of the Excel report's pictures.
    /// VmPreference's constructor reads PageConst (WPF-typed statics), so the view model is made
    /// without it.
    /// </summary>
    [Collection("DataLayer")]
    public class PreferenceReportTests
    {
        [Fact]
        public void WordReportHasEveryChapterUntilTheUserChoosesSome()
        {
            VmPreference preference = (VmPreference)FormatterServices.GetUninitializedObject(typeof(VmPreference));
            ChapterSeting chapters = preference.Get().Chapter;

            Assert.All(typeof(ChapterSeting).GetProperties(), p => Assert.True((bool)p.GetValue(chapters), p.Name));
        }

        [Fact]
        public void PreferencesListTheNewProjectsPipeSizesFromTheDatabase()
        {
            ProjectFixture.NewProject();
            VmPreference preference = (VmPreference)FormatterServices.GetUninitializedObject(typeof(VmPreference));
            preference.InitPipingDiaList();

            Assert.NotEmpty(preference.PipingDiaList);
            Assert.Equal(preference.PipingDiaDBList.Select(s => s.m_PipingDim), preference.PipingDiaList.Select(s => s.m_PipingDim));
        }

        [Fact]
        public void ExcelReportPictureIsScaledToFitByBothSides()
        {
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
            {
                Console.WriteLine("skipped: OpenCvSharp's native runtime is served for Linux x64 only");
                return;
            }
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
            using (Mat picture = new Mat(300, 1800, MatType.CV_8UC3, Scalar.All(128)))
                picture.ImWrite(path);
            HSSFWorkbook workbook = new HSSFWorkbook();
            HSSFPatriarch patriarch = (HSSFPatriarch)workbook.CreateSheet().CreateDrawingPatriarch();
            int index = workbook.AddPicture(File.ReadAllBytes(path), PictureType.JPEG);
            // as ExportDiagram places a system diagram, then SetPicSize fits it into 900 x 600
            HSSFPicture diagram = (HSSFPicture)patriarch.CreatePicture(new HSSFClientAnchor(0, 0, 1023, 0, 0, 7, 2, 11), index);
            MethodInfo setPicSize = typeof(NPOIHelper).GetMethod("SetPicSize", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(string), typeof(HSSFPicture) }, null);
            setPicSize.Invoke(null, new object[] { path, diagram });

            // 1800 x 300 px by the factor 0.5: 900 x 150 px on the sheet (EMU = px * 9525)
            SixLabors.ImageSharp.Size size = ImageUtils.GetDimensionFromAnchor(diagram);
            Assert.InRange(size.Width / 9525.0, 899, 901);
            Assert.InRange(size.Height / 9525.0, 149, 151);

            // a TGA, which the image reader (OpenCV) reads as 0 x 0, keeps its natural size (300 x 200 px)
            using (var tga = new SixLabors.ImageSharp.Image<SixLabors.ImageSharp.PixelFormats.Rgb24>(300, 200))
                SixLabors.ImageSharp.ImageExtensions.SaveAsTga(tga, path);
            HSSFPicture unread = (HSSFPicture)patriarch.CreatePicture(new HSSFClientAnchor(0, 0, 1023, 0, 0, 7, 2, 11), workbook.AddPicture(File.ReadAllBytes(path), PictureType.JPEG));
            setPicSize.Invoke(null, new object[] { path, unread });
            size = ImageUtils.GetDimensionFromAnchor(unread);
            Assert.Equal(new[] { 300, 200 }, new[] { (int)Math.Round(size.Width / 9525.0), (int)Math.Round(size.Height / 9525.0) });
        }
    }
}
