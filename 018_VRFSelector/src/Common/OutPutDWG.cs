/*
 * Exports the selected VRF systems of the current project to AutoCAD drawing files in one output
 * folder. The constructor does all the work. It gets an AutoCAD helper from GetCAD and closes any
 * open documents. Then, for each chosen system, it opens a new document for each requested
 * drawing, fills it through a Drawing* method and saves it as a .dwg file. The Drawing* methods
 * load template blocks from the dwg\CHS folder under the program directory. They pass the drawing
 * work to a singleton picked by the runtime type of the system's piping object. A system that
 * fails three attempts in a row goes into the failure list and the export goes on with the next
 * system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using VALVAFEN;
using CAD2017 = VALVAFEN.CAD2017;
using CAD2018 = VALVAFEN.CAD2018;
using CAD2019 = VALVAFEN.CAD2019;
using CAD2021 = VALVAFEN.CAD2021;
using CAD2022 = VALVAFEN.CAD2022;
using CAD2024 = VALVAFEN.CAD2024;
using CAD2025 = VALVAFEN.CAD2025;
using CAD2017_32 = VALVAFEN.CAD2017;
using CAD2005 = VALVAFEN.CAD2024;
using CAD2008 = VALVAFEN.CAD2024;
using CAD2008_32 = VALVAFEN.CAD2024;
using CAD2010 = VALVAFEN.CAD2024;
using CAD2010_32 = VALVAFEN.CAD2024;
using CAD2012 = VALVAFEN.CAD2024;
using CAD2012_32 = VALVAFEN.CAD2024;
using CAD2013 = VALVAFEN.CAD2024;
using CAD2013_32 = VALVAFEN.CAD2024;
using CAD2014 = VALVAFEN.CAD2024;
using CAD2014_32 = VALVAFEN.CAD2024;
using CAD2015 = VALVAFEN.CAD2024;
using CAD2015_32 = VALVAFEN.CAD2024;
using CAD2016 = VALVAFEN.CAD2024;
using CAD2016_32 = VALVAFEN.CAD2024;
using CAD2023 = VALVAFEN.CAD2024;
using VRFCommon;
using System.IO;
using BaseCAD;
using VRFSelector.ViewModel.Model.ReportModel;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.Common
{
    public class OutPutDWG
    {
        VRFProject.ProjectContainerHelpr projHelper;
        /// <summary>
        /// Guids of the systems to export, matched against each project system's m_GuidSelf.
        /// </summary>
        List<Guid> chooseSys;
        string fileName;
        /// <summary>
        /// Output folder: the caller's folder with the file name appended as a subfolder, set in
        /// the constructor.
        /// </summary>
        string filePath;
        /// <summary>
        /// The one helper shared by the constructor and every Drawing* method; it must be assigned
        /// before any drawing runs.
        /// </summary>
        BaseAutoCadHelper cad;
        /// <summary>
        /// Both dictionaries are replaced with empty ones by InitData at the start of every
        /// attempt, so nothing carries over between systems or retries.
        /// </summary>
        Dictionary<string, List<Point>> WringLineDic;
        Dictionary<string, List<Point>> PipingLineDic;

        /// <summary>
        /// Template folder under the program directory; template file names such as title.dwg or
        /// VRF_Piping.dwg are appended to it.
        /// </summary>
        private static string path = AppDomain.CurrentDomain.BaseDirectory + "dwg\\CHS\\";

        private BaseAutoCadHelper GetCAD()
        {
            // The result picks between the plain and _32 alias in the older version branches and
            // is also written to the log.
            bool is64bit = Utiltity.Is64BitOperatingSystem();

            int selIndex = PageConst.PreferenceUnitsModel.PreferenceInfo.Views.CADIndex;
            // CADIndex must be a valid index into CADVer or this lookup throws before any helper
            // is created.
            string selVer = PageConst.PreferenceUnitsModel.PreferenceInfo.Views.CADVer[selIndex];
            // The helpers only connect to a running AutoCAD (and wait while it starts), so with
            // none running the program chosen in the preferences (CADPath) is started first.
            string cadPath = PageConst.PreferenceUnitsModel.PreferenceInfo.Views.CADPath;
            // AutoCAD is started only when no process named acad exists and the preference path
            // points to an existing file; otherwise nothing is started here.
            if (System.Diagnostics.Process.GetProcessesByName("acad").Length == 0 && File.Exists(cadPath))
            {
                System.Diagnostics.Process.Start(cadPath);
            }

            // Fallback: a version string that matches none of the names below leaves this plain
            // base helper as the result.
            BaseAutoCadHelper cad = new BaseAutoCadHelper();
            if (selVer == "CAD2010")
            {
                if (!is64bit) cad = new CAD2010_32.AutoCadHelper();
                else cad = new CAD2010.AutoCadHelper();
            }
            else if (selVer == "CAD2014")
            {
                if (!is64bit) cad = new CAD2014_32.AutoCadHelper();
                else cad = new CAD2014.AutoCadHelper();
            }
            else if (selVer == "CAD2012")
            {
                if (!is64bit) cad = new CAD2012_32.AutoCadHelper();
                else cad = new CAD2012.AutoCadHelper();
            }
            else if (selVer == "CAD2008")
            {
                if (!is64bit) cad = new CAD2008_32.AutoCadHelper();
                else cad = new CAD2008.AutoCadHelper();
            }
            else if (selVer == "CAD2005")
            {
                cad = new CAD2005.AutoCadHelper();
            }
            else if (selVer == "CAD2013")
            {
                if (!is64bit) cad = new CAD2013_32.AutoCadHelper();
                else cad = new CAD2013.AutoCadHelper();
            }
            else if (selVer == "CAD2015")
            {
                if (!is64bit) cad = new CAD2015_32.AutoCadHelper();
                else cad = new CAD2015.AutoCadHelper();
            }
            else if (selVer == "CAD2016")
            {
                if (!is64bit) cad = new CAD2016_32.AutoCadHelper();
                else cad = new CAD2016.AutoCadHelper();
            }
            else if (selVer == "CAD2017")
            {
                if (!is64bit) cad = new CAD2017_32.AutoCadHelper();
                else cad = new CAD2017.AutoCadHelper();
            }
            else if (selVer == "CAD2018")
            {
                if (!is64bit) cad = new CAD2018.AutoCadHelper();
                else cad = new CAD2018.AutoCadHelper();
            }  
            else if (selVer == "CAD2019")
            {
                if (!is64bit)
                {
                    cad = new CAD2019.AutoCadHelper();
                }
                else
                {
                    cad = new CAD2019.AutoCadHelper();
                }
            }
            else if (selVer == "CAD2021")
            {
                if (!is64bit)
                {
                    cad = new CAD2021.AutoCadHelper();
                }
                else
                {
                    cad = new CAD2021.AutoCadHelper();
                }
            }
            else if (selVer == "CAD2022")
            {
                if (!is64bit)
                {
                    cad = new CAD2022.AutoCadHelper();
                }
                else
                {
                    cad = new CAD2022.AutoCadHelper();
                }
            }
            else if (selVer == "CAD2023")
            {
                if (!is64bit)
                {
                    cad = new CAD2023.AutoCadHelper();
                }
                else
                {
                    cad = new CAD2023.AutoCadHelper();
                }
            }
            else if (selVer == "CAD2024")
            {
                if (!is64bit)
                {
                    cad = new CAD2024.AutoCadHelper();
                }
                else
                {
                    cad = new CAD2024.AutoCadHelper();
                }
            }
            else if (selVer == "CAD2025")
            {
                if (!is64bit)
                {
                    cad = new CAD2025.AutoCadHelper();
                }
                else
                {
                    cad = new CAD2025.AutoCadHelper();
                }
            }

            // Records which helper type was chosen and whether the OS is 64-bit.
            VRFHelper.Logger.Log(LogType.Error, "启动CAD版本：" + cad.ToString() + "是否64位：" + is64bit);
            return cad;
        }

        /// <summary>
        /// Runs the whole export during construction. ChkCAD requests the wiring drawing, plus the
        /// piping drawing for systems that are not RoofTop. ChkCAD_Device requests the device list.
        /// With both false, no documents are opened. failList gets one entry per system that failed
        /// all attempts. Errors outside the per-system retry are logged and rethrown.
        /// </summary>
        public OutPutDWG(VRFProject.ProjectContainerHelpr _projHelper, List<Guid> _chooseSys, string _fileName, string _filePath, bool ChkCAD, bool ChkCAD_Device, out List<string> failList)
        {
            int curIndex = 0;
            try
            {
                projHelper = _projHelper;
                chooseSys = _chooseSys;
                fileName = _fileName;
                // Example: _filePath "D:\out" and _fileName "Proj" give the folder "D:\out\Proj",
                // which is created if missing.
                filePath = _filePath + "\\" + _fileName;

                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }
                cad = GetCAD();
                try
                {
                    // Failures while closing documents are ignored, so the export goes on with
                    // whatever is open.
                    cad.CloseAll();
                }
                catch (Exception)
                {
                }
                // A fixed 3-second pause after closing documents, before LoadLine and the first
                // new document.
                System.Threading.Thread.Sleep(3000);

                cad.LoadLine();

                failList = new List<string>();

                // This local hides the static template folder only inside the constructor; the
                // Drawing* methods still read the static field.
                string path = string.Empty;
                foreach (Guid sysGuid in chooseSys)
                {
                    // Picks the first project system whose Guid equals the chosen one (CompareTo
                    // returns 0).
                    VRFProject.OutdoorUnit.ProjectSystem currentSys = projHelper.GetCurrProject().m_ProjectSystem.FirstOrDefault(q => q.m_GuidSelf.CompareTo(sysGuid) == 0);
                    bool isException = false;
                    // curIndex counts failed attempts for this system and is reset for each
                    // system.
                    curIndex = 0;
                    int count = 0;
                    do
                    {
                        // count tracks how many documents this attempt has opened, so the catch
                        // block closes only those.
                        count = 0;
                        try
                        {
                            // Gives each attempt empty line dictionaries, so a retry does not
                            // redraw lines left over from the failed attempt.
                            InitData();

                            //发配管图
                            if (ChkCAD)
                            {
                                cad.AddDocument();
                                count++;
                                // A fixed 2-second wait after opening the new document before
                                // drawing into it.
                                System.Threading.Thread.Sleep(2000);
                                DrawingWringSys(currentSys, new Point(0, 0));
                                // Example: folder "D:\out\Proj", file name "Proj" and ODU name
                                // "ODU1" give "D:\out\Proj\Proj_ODU1_Wring.dwg".
                                path = string.Format("{0}\\{1}_{2}_Wring.dwg", filePath, fileName, currentSys.m_ODUName);
                                cad.SaveAs(path);
                                // RoofTop systems get only the wiring drawing, with no piping
                                // document.
                                if (currentSys.m_SelectorType != VRFCommon.SelectorType.RoofTop)
                                {
                                    cad.AddDocument();
                                    count++;
                                    System.Threading.Thread.Sleep(2000);
                                    DrawingPipingSys(currentSys, new Point(0, 0));
                                    path = string.Format("{0}\\{1}_{2}_Piping.dwg", filePath, fileName, currentSys.m_ODUName);
                                    cad.SaveAs(path);
                                }
                            }

                            //发设备器材清单
                            if (ChkCAD_Device)
                            {
                                cad.AddDocument();
                                count++;
                                DrawingDeviceList(currentSys, new Point(0, 0));
                                path = string.Format("{0}\\{1}_{2}_Device.dwg", filePath, fileName, currentSys.m_ODUName);
                                // An existing device list is kept: the new one gets a time stamp
                                // suffix in the yyyy-MM-dd-HH-mm-ss format instead.
                                if (File.Exists(path))
                                {
                                    path = string.Format("{0}\\{1}_{2}_Device_{3}.dwg", filePath, fileName, currentSys.m_ODUName, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"));
                                }
                                cad.SaveAs(path);
                            }
                            isException = false;
                        }
                        catch (Exception ex)
                        {
                            VRFHelper.Logger.Log(LogType.Fatal, ex);
                            // Example: if the piping drawing throws after the wiring file was
                            // saved, count is 2 and both documents are closed; the next attempt
                            // redraws and saves both again.
                            for (int index = 0; index < count; index++)
                            {
                                cad.Close();
                            }
                            isException = true;
                            curIndex++;
                        }
                    }
                    while (isException && curIndex < 3);
                    // An entry is added only when all three attempts failed. A success on the
                    // third attempt leaves curIndex at 2 and adds no entry.
                    if (curIndex >= 3)
                    {
                        failList.Add("[" + currentSys.m_ODUName + "];");
                    }

                }

                // Called once after all systems are done, not once for each saved drawing.
                cad.ZoomAll();
            }
            catch (Exception ex)
            {
                // The error is logged here; throw then passes the same exception, with its stack,
                // to the caller.
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
                throw;
            }
            finally
            {

            }
        }


        /// <summary>
        /// Replaces both line dictionaries with new empty instances; the catch rethrows the error
        /// to the caller.
        /// </summary>
        private void InitData()
        {
            try
            {
                WringLineDic = new Dictionary<string, List<Point>>();
                PipingLineDic = new Dictionary<string, List<Point>>();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Point overload: forwards the integer coordinates to the double overload with its default
        /// scale of 2.
        /// </summary>
        private void DrawingProjInfo(NodeX sysItem, Point startPoint)
        {
            try
            {
                DrawingProjInfo(sysItem, startPoint.X, startPoint.Y);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Fills the title block "title1" from title.dwg. The dictionary keys name the values
        /// passed to InsertBlock. Project name and location come from the current project's info,
        /// and the drawing name comes from sysItem. The block goes onto Layer0, 480 units to the
        /// left of x, at the given scale.
        /// </summary>
        private void DrawingProjInfo(NodeX sysItem, double x, double y, double scaleX = 2, double scaleY = 2)
        {
            try
            {
                Dictionary<string, string> valueDic = new Dictionary<string, string>();
                if (!valueDic.ContainsKey("PROJECTNAME"))
                {
                    // A null or whitespace project name is written as an empty string.
                    valueDic.Add("PROJECTNAME", string.IsNullOrWhiteSpace(projHelper.GetCurrProject().m_ProjectContext.m_ProjectInfo.m_ProjectName) ? "" : projHelper.GetCurrProject().m_ProjectContext.m_ProjectInfo.m_ProjectName);
                }
                if (!valueDic.ContainsKey("COMPANYNAME"))
                {
                    // COMPANYNAME is filled from the project's m_Loaction field, with an empty
                    // string when it is blank.
                    valueDic.Add("COMPANYNAME", string.IsNullOrWhiteSpace(projHelper.GetCurrProject().m_ProjectContext.m_ProjectInfo.m_Loaction) ? "" : projHelper.GetCurrProject().m_ProjectContext.m_ProjectInfo.m_Loaction);
                }
                if (!valueDic.ContainsKey("CONTNO"))
                {
                    // Contract number, page, refrigerant unit and GZL are always passed as empty
                    // strings.
                    valueDic.Add("CONTNO", "");
                }
                if (!valueDic.ContainsKey("PAGE"))
                {
                    valueDic.Add("PAGE", "");
                }
                if (!valueDic.ContainsKey("DRAWINGNAME"))
                {
                    valueDic.Add("DRAWINGNAME", string.IsNullOrWhiteSpace(sysItem.Name) ? "" : sysItem.Name);
                }
                if (!valueDic.ContainsKey("REFRIGERANTUNIT"))
                {
                    valueDic.Add("REFRIGERANTUNIT", "");
                }
                if (!valueDic.ContainsKey("GZL"))
                {
                    valueDic.Add("GZL", "");
                }
                // Uses the static template folder and loads the blocks before InsertBlock needs
                // "title1".
                cad.GetBlocksFromDwg(path + "title.dwg", 3);
                cad.InsertBlock(BaseCAD.Layer.Layer0, x - 480, y, "title1", valueDic, scaleX, scaleY);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        private void DrawingWringSys(VRFProject.OutdoorUnit.ProjectSystem currentSys, Point startPoint)
        {
            try
            {
                // Forwards the Point coordinates to the double overload; the catch rethrows.
                DrawingWringSys(currentSys, startPoint.X, startPoint.Y);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Loads the wiring templates, then hands drawing to the singleton that matches the piping
        /// system type, together with the start point and a zero origin.
        /// </summary>
        private void DrawingWringSys(VRFProject.OutdoorUnit.ProjectSystem currentSys, double x, double y)
        {
            try
            {
                cad.GetBlocksFromDwg(path + "VRF_Wring.dwg", 3);
                //零坐标
                double originX = 0;
                double originY = 0;

                // If the piping system is none of the five types checked, nothing is drawn, but
                // the caller still saves the empty document.
                if (currentSys.m_PipingSys is VRFProject.Piping.HeatPumpPipingSys)
                {
                    OutPutHeatPump.Instance.DrawHeatPump(x, y, originX, originY, currentSys, cad);
                }
                else if (currentSys.m_PipingSys is VRFProject.Piping.HeatRecoveryPipingSys)
                {
                    OutPutHeatRecovery.Instance.DrawHeatRecovery(x, y, originX, originY, currentSys, cad);
                }
                else if (currentSys.m_PipingSys is VRFProject.Piping.HeatWater_GeneratorPipingSys)
                {
                    OutPutHeatWater_Generator.Instance.DrawHeatWater(x, y, originX, originY, currentSys, cad);
                }
                else if (currentSys.m_PipingSys is VRFProject.Piping.HeatWater_TranslatorPipingSys)
                {
                    OutPutHeatWater_Translator.Instance.DrawHeatWater(x, y, originX, originY, currentSys, cad);
                }
                else if (currentSys.m_PipingSys is VRFProject.Piping.HWHeatRecoveryPipingSys)
                {
                    OutPutHWHeatRecovery.Instance.DrawHeatRecovery(x, y, originX, originY, currentSys, cad);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 设备器材清单
        /// </summary>
        private void DrawingDeviceList(VRFProject.OutdoorUnit.ProjectSystem currentSys, Point startPoint)
        {
            try
            {
                // Point coordinates are int, so this call goes to the int overload below.
                DrawingDeviceList(currentSys, startPoint.X, startPoint.Y);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the device templates, waits one second, then lets the type-matched singleton draw
        /// the device list at x, y.
        /// </summary>
        private void DrawingDeviceList(VRFProject.OutdoorUnit.ProjectSystem currentSys, int x, int y)
        {
            try
            {
                cad.GetBlocksFromDwg(path + "VRF_Device.dwg", 3);
                System.Threading.Thread.Sleep(1000);

                // The same five piping system types as the wiring drawing are checked; an
                // unmatched type leaves the document empty.
                if (currentSys.m_PipingSys is VRFProject.Piping.HeatPumpPipingSys)
                {
                    OutPutHeatPump.Instance.DrawHeatPumpDevice(x, y, currentSys, cad);
                }
                else if (currentSys.m_PipingSys is VRFProject.Piping.HeatRecoveryPipingSys)
                {
                    OutPutHeatRecovery.Instance.DrawHeatRecoveryDevice(x, y, currentSys, cad);
                }
                else if (currentSys.m_PipingSys is VRFProject.Piping.HeatWater_GeneratorPipingSys)
                {
                    OutPutHeatWater_Generator.Instance.DrawGeneratorDevice(x, y, currentSys, cad);
                }
                else if (currentSys.m_PipingSys is VRFProject.Piping.HeatWater_TranslatorPipingSys)
                {
                    OutPutHeatWater_Translator.Instance.DrawTranslatorDevice(x, y, currentSys, cad);
                }
                else if (currentSys.m_PipingSys is VRFProject.Piping.HWHeatRecoveryPipingSys)
                {
                    OutPutHWHeatRecovery.Instance.DrawHeatRecoveryDevice(x, y, currentSys, cad);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void DrawingPipingSys(VRFProject.OutdoorUnit.ProjectSystem currentSys, Point startPoint)
        {
            try
            {
                // Point coordinates are int, so this call goes to the int overload below.
                DrawingPipingSys(currentSys, startPoint.X, startPoint.Y);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the piping templates, lets the type-matched singleton draw the piping, and then
        /// draws the collected lines.
        /// </summary>
        private void DrawingPipingSys(VRFProject.OutdoorUnit.ProjectSystem currentSys, int x, int y)
        {
            try
            {
                cad.GetBlocksFromDwg(path + "VRF_Piping.dwg", 3);
                // An unmatched piping system type draws no piping here, and only the lines already
                // in PipingLineDic are drawn below.
                if (currentSys.m_PipingSys is VRFProject.Piping.HeatPumpPipingSys)
                {
                    OutPutHeatPump.Instance.DrawHeatPumpPiping(x, y, currentSys, cad);
                }
                else if (currentSys.m_PipingSys is VRFProject.Piping.HeatRecoveryPipingSys)
                {
                    OutPutHeatRecovery.Instance.DrawHeatRecoveryPiping(x, y, currentSys, cad);
                }
                else if (currentSys.m_PipingSys is VRFProject.Piping.HeatWater_GeneratorPipingSys)
                {
                    OutPutHeatWater_Generator.Instance.DrawHeatWaterPiping(x, y, currentSys, cad);
                }
                else if (currentSys.m_PipingSys is VRFProject.Piping.HeatWater_TranslatorPipingSys)
                {
                    OutPutHeatWater_Translator.Instance.DrawHeatWaterPiping(x, y, currentSys, cad);
                }
                else if (currentSys.m_PipingSys is VRFProject.Piping.HWHeatRecoveryPipingSys)
                {
                    OutPutHWHeatRecovery.Instance.DrawHeatRecoveryPiping(x, y, currentSys, cad);
                }

                //画线
                foreach (KeyValuePair<string, List<Point>> item in PipingLineDic)
                {
                    // Each dictionary entry is drawn through ConnectLine with its list of points,
                    // after the type-specific drawing is done; only lines added in the current
                    // attempt exist here, because InitData emptied the dictionary first.
                    cad.ConnectLine(item.Value, 5);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
