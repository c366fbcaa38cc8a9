/*
 * Builds Excel reports from .xls templates with NPOI, and can also turn a saved workbook into a
 * PDF through Excel COM automation. For the project report, ExprotProjectReport loads a template
 * chosen by language and clones or trims its per-system sheets so that each ACSystem entry gets
 * seven consecutive sheets after the cover and the project summary. It then hands each sheet to a
 * section writer that fills fixed template cells. For lists of varying length, the writers insert
 * rows through MyInsertRow and carry a running count of the inserted rows, because every insertion
 * pushes later fixed positions down. ExprotParameterTable follows the same clone, fill and remove
 * pattern, with one sheet per dictionary key. All cell text is written through SetCellValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.IO;


///////Excel报告输出  NPOI
using System.Data;
using System.IO;

using NPOI.HPSF;
using NPOI.HSSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.Util;

using System.Drawing;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.ReportModel;
using ReportModel = VRFSelector.ViewModel.Model.ReportModel;
using VRFSelector.ViewModel.Model.ReportModel;
using System.Windows.Forms;
using VRFSelector.ViewModel.Model.ReportModel;
using VRFSelector.ViewModel.Model;
using VRFModel.Enum;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;

namespace VRFSelector.Common
{
    /// <summary>
    /// Static helper with no instance state. Its only shared state is the two image limits and the
    /// public static path field, so concurrent exports share nothing else held by the class.
    /// </summary>
    public class NPOIHelper
    {
        //设置Excel图片最大的尺寸
        private const double m_ImgMaxWidth = 600;
        /// <summary>
        /// m_ImgMaxWidth (600) and this height limit (820) bound the size of the diagrams on the
        /// Piping Diagram and Wiring Diagram sheets. They are divided by the image's pixel width
        /// and height as read through System.Drawing, so the limits are compared directly with
        /// pixel sizes, not with cell counts.
        /// </summary>
        private const double m_ImgMaxHeight = 820;

        public static string OutputSysImgFilePath = string.Empty;


        /// <summary>
        /// Reads ReportInfo, the output folder and the base file name from the view model. It fills
        /// an in-memory copy of the template, saves it as ReportPath\ReportName.xls and opens it
        /// with the shell. Any failure is printed to the console and rethrown to the caller.
        /// Language only affects which template file is loaded.
        /// </summary>
        public static void ExprotProjectReport(VmReport ReportMessage, string Language)
        {
            VRFSelector.ViewModel.Model.ReportModel.Report reportInfo = ReportMessage.ReportInfo;
            string reportName = ReportMessage.ReportName;
            string reportPath = ReportMessage.ReportPath;
            if (ReportMessage == null)
            {
                return;
            }

            string rName = string.Empty;
            // The label selects the template. The Chinese and English labels map to the _CN_Old
            // and _EN_Old files, both Spanish labels share ProjectReport_SP.xls, the Portuguese
            // label maps to _PU, and any other string, including null, takes the default case
            // ProjectReport_EN.xls.
            switch (Language)
            {
                case "中文":
                    rName = System.AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_CN_Old.xls";
                    break;
                case "English":
                    rName = System.AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_EN_Old.xls";
                    break;
                case "西班牙":
                    rName = System.AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_SP.xls";
                    break;
                case "葡萄牙":
                    rName = System.AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_PU.xls";
                    break;
                case "西班牙语":
                    rName = System.AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_SP.xls";
                    break;
                default:
                    rName = System.AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_EN.xls";
                    break;
            }
            // A localized template that is missing on disk falls back to ProjectReport_EN.xls. If
            // that file is also absent, File.OpenRead below throws, and the outer catch prints and
            // rethrows the exception.
            if (!File.Exists(rName))
            {
                rName = System.AppDomain.CurrentDomain.BaseDirectory + "template\\ProjectReport_EN.xls";
            }


            // The extension is always .xls because HSSFWorkbook writes the binary BIFF format. The
            // path is built by plain concatenation with a backslash, so a ReportPath that already
            // ends in a separator yields a doubled separator.
            string savePath = reportPath + "\\" + reportName + ".xls";
            

            try
            {
                // The template stream is only read. The HSSFWorkbook constructor loads the whole
                // file into memory, so every later sheet change affects only the in-memory
                // workbook, and the output goes to savePath.
                using (FileStream stream = File.OpenRead(rName))
                {
                    HSSFWorkbook wk = new HSSFWorkbook(stream);

                    // New property sets replace whatever document summary and summary information
                    // the template carried. The company becomes a single space and the subject
                    // becomes an empty string.
                    DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
                    dsi.Company = " ";
                    wk.DocumentSummaryInformation = dsi;

                    SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
                    si.Subject = "";
                    wk.SummaryInformation = si;

                    // One cell style and one font are created per export and passed to both
                    // proposal writers, so all calls share these same two workbook objects instead
                    // of creating new ones.
                    ICellStyle cellstyle = wk.CreateCellStyle();
                    IFont font = wk.CreateFont();
                    try
                    {
                        // With exactly one system, the template's own sheets are used directly.
                        // The three piping variants that do not match the system's PipeType are
                        // deleted and the one kept is renamed Piping. The index math further down
                        // then expects indexes 2 to 8 to be Proposal, Condition, System, Piping,
                        // SPEC, Piping Diagram and Wiring Diagram. A PipeType that matches no case
                        // removes nothing.
                        if (reportInfo.ACSystem.Count == 1)
                        {
                            switch (reportInfo.ACSystem[0].Pipe.PipeType)
                            {
                                case ReportModel.Pipetype.Piping:
                                    wk.RemoveSheetAt(wk.GetSheetIndex("Piping 2"));
                                    wk.RemoveSheetAt(wk.GetSheetIndex("Piping 3"));
                                    wk.RemoveSheetAt(wk.GetSheetIndex("Piping 4"));
                                    break;
                                case ReportModel.Pipetype.Piping2:
                                    wk.RemoveSheetAt(wk.GetSheetIndex("Piping"));
                                    wk.RemoveSheetAt(wk.GetSheetIndex("Piping 3"));
                                    wk.RemoveSheetAt(wk.GetSheetIndex("Piping 4"));
                                    // After this rename the single-system workbook always holds
                                    // one sheet called Piping, whichever variant the system uses.
                                    wk.SetSheetName(wk.GetSheetIndex("Piping 2"), "Piping");
                                    break;
                                case ReportModel.Pipetype.Piping3:
                                    wk.RemoveSheetAt(wk.GetSheetIndex("Piping"));
                                    wk.RemoveSheetAt(wk.GetSheetIndex("Piping 2"));
                                    wk.RemoveSheetAt(wk.GetSheetIndex("Piping 4"));
                                    wk.SetSheetName(wk.GetSheetIndex("Piping 3"), "Piping");
                                    break;
                                case ReportModel.Pipetype.Piping4:
                                    wk.RemoveSheetAt(wk.GetSheetIndex("Piping"));
                                    wk.RemoveSheetAt(wk.GetSheetIndex("Piping 2"));
                                    wk.RemoveSheetAt(wk.GetSheetIndex("Piping 3"));
                                    wk.SetSheetName(wk.GetSheetIndex("Piping 4"), "Piping");
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // With any other count, each system gets its own copies of seven
                            // template sheets, one of which is the piping variant matching its
                            // PipeType. CloneSheet appends to the end of the workbook, so the
                            // copies for system i form one contiguous block in loop order. With
                            // zero systems this loop never runs.
                            for (int i = 0; i < reportInfo.ACSystem.Count; i++)
                            {
                                ISheet sheetProposal = wk.CloneSheet(wk.GetSheetIndex("Proposal"));
                                ISheet sheetCondition = wk.CloneSheet(wk.GetSheetIndex("Condition"));
                                ISheet sheetSystem = wk.CloneSheet(wk.GetSheetIndex("System"));
                                switch (reportInfo.ACSystem[i].Pipe.PipeType)
                                {
                                    case ReportModel.Pipetype.Piping:
                                        // The returned sheet variables are not kept. Only the
                                        // clone's position at the end of the workbook matters,
                                        // because the sheets are found again later by index.
                                        ISheet sheetPiping = wk.CloneSheet(wk.GetSheetIndex("Piping"));
                                        break;
                                    case ReportModel.Pipetype.Piping2:
                                        ISheet sheetPiping2 = wk.CloneSheet(wk.GetSheetIndex("Piping 2"));
                                        break;
                                    case ReportModel.Pipetype.Piping3:
                                        ISheet sheetPiping3 = wk.CloneSheet(wk.GetSheetIndex("Piping 3"));
                                        break;
                                    case ReportModel.Pipetype.Piping4:
                                        ISheet sheetPiping4 = wk.CloneSheet(wk.GetSheetIndex("Piping 4"));
                                        break;
                                    default:
                                        break;
                                }

                                ISheet sheetSpec = wk.CloneSheet(wk.GetSheetIndex("SPEC"));
                                ISheet sheetPipingDiagram = wk.CloneSheet(wk.GetSheetIndex("Piping Diagram"));
                                ISheet sheetWiringDiagram = wk.CloneSheet(wk.GetSheetIndex("Wiring Diagram"));
                            }
                        }

                        // After all clones exist, the ten template sheets are deleted. This pulls
                        // the clones forward so that the block for system i starts at index 2 + 7
                        // * i. The deletion has to come after the cloning loop, because every
                        // clone is located by a GetSheetIndex lookup of a template name. With zero
                        // systems no sheet is removed.
                        if (reportInfo.ACSystem.Count > 1)
                        {//删除模板Sheet
                            wk.RemoveSheetAt(wk.GetSheetIndex("Proposal"));
                            wk.RemoveSheetAt(wk.GetSheetIndex("Condition"));
                            wk.RemoveSheetAt(wk.GetSheetIndex("System"));
                            wk.RemoveSheetAt(wk.GetSheetIndex("Piping"));
                            wk.RemoveSheetAt(wk.GetSheetIndex("Piping 2"));
                            wk.RemoveSheetAt(wk.GetSheetIndex("Piping 3"));
                            wk.RemoveSheetAt(wk.GetSheetIndex("Piping 4"));
                            wk.RemoveSheetAt(wk.GetSheetIndex("SPEC"));
                            wk.RemoveSheetAt(wk.GetSheetIndex("Piping Diagram"));
                            wk.RemoveSheetAt(wk.GetSheetIndex("Wiring Diagram"));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The inner handler prints and rethrows. The outer catch then prints the
                        // same exception a second time before rethrowing it to the caller.
                        Console.WriteLine(ex.ToString());
                        throw;
                    }
                    //Excel Cover
                    ISheet sheetCover = wk.GetSheetAt(0);
                    //设置水印图片
                    SetLogo(wk, sheetCover, reportInfo.PicLogo, true, 0, 0, 1, 1, 1, 1, 2, 3);//左上角 Brand Logo
                    //设置水印图片
                    SetLogo(wk, sheetCover, reportInfo.PicVALVAFEN, true, 0, 0, 0, 0, 4, 7, 6, 13);//右下角 Valvafen Logo
                    // Sheet 0 is treated as the cover. Its brand logo is anchored at column 1, row
                    // 1, and its second logo at column 4, row 7, both resized to their native
                    // size. The project fields are then written into their fixed cells.
                    OutputCoverToexcel(reportInfo.Cover, sheetCover);

                    //工作表的名称从1开始
                    //Excel Project Recommend
                    int iSheetProposalNo = 1;
                    // Index 1 is expected to be the project summary sheet. It is not one of the
                    // ten per-system templates, so it keeps index 1 after the removals above.
                    ISheet sheetProjProposal = wk.GetSheetAt(1);
                    //设置水印图片
                    SetLogo(wk, sheetProjProposal, reportInfo.PicLogo, true, 0, 0, 1, 1, 1, 1, 2, 3);//左上角  Brand Logo
                    // AllProposal holds the project-wide totals. It uses the per-system proposal
                    // layout plus the unit, pipe, wiring and refrigerant sections that only the
                    // summary has.
                    OutputProjProposalToexcel(reportInfo.AllProposal, sheetProjProposal, true, cellstyle, font);
                    // Sheet names carry a running number. The summary gets 1 followed by the
                    // localized caption for key W12012, and every later sheet increments the
                    // counter, so each sheet's number equals its index.
                    wk.SetSheetName(1, iSheetProposalNo + " " + LanguageHelper.GetControlLanguage("W12012"));
                    //每个系统的工作表名称从2开始
                    for (int i = 0; i < reportInfo.ACSystem.Count; i++)
                    {
                        //Excel Recommend
                        ISheet sheetProposal = wk.GetSheetAt(i * 7 + 2);
                        //设置水印图片
                        SetLogo(wk, sheetProposal, reportInfo.PicLogo, true, 0, 0, 1, 1, 1, 1, 2, 3);//左上角 Brand Logo
                        // Each system's seven sheets are addressed as i * 7 + 2 through i * 7 + 8.
                        // For the second system (i = 1) these are indexes 9 to 15, always in the
                        // order Proposal, Condition, System, Piping, SPEC, Piping Diagram, Wiring
                        // Diagram.
                        OutputProposalToexcel(reportInfo.ACSystem[i].Proposal_Self, sheetProposal, true, cellstyle, font);
                        iSheetProposalNo++;
                        // A name is the running number, the system name and a suffix, for example
                        // "2 <System_Name>-Proposal" for the first system. The number prefix keeps
                        // names distinct even when two systems share a System_Name.
                        wk.SetSheetName(i * 7 + 2, iSheetProposalNo + " " + reportInfo.ACSystem[i].System_Name + "-Proposal");


                        //Excel Condition
                        ISheet sheetCondition = wk.GetSheetAt(i * 7 + 3);
                        //设置水印图片
                        SetLogo(wk, sheetCondition, reportInfo.PicLogo, true, 0, 0, 1, 1, 1, 1, 2, 3);//左上角 Brand Logo
                        // Condition values go into fixed cells only, so this sheet never has rows
                        // inserted.
                        OutputConditionToexcel(reportInfo.ACSystem[i].Condition, sheetCondition);
                        iSheetProposalNo++;
                        wk.SetSheetName(i * 7 + 3, iSheetProposalNo + " " + reportInfo.ACSystem[i].System_Name + "-Condition");


                        //Excel System
                        ISheet sheetSystem = wk.GetSheetAt(i * 7 + 4);
                        //设置水印图片
                        SetLogo(wk, sheetSystem, reportInfo.PicLogo, true, 0, 0, 1, 1, 1, 1, 2, 3);//左上角 Brand Logo
                        // The System writer inserts rows for its five lists. Those insertions only
                        // move rows within this sheet and do not affect the index arithmetic
                        // between sheets.
                        OutputSystemToexcel(reportInfo.ACSystem[i].System, sheetSystem);
                        iSheetProposalNo++;
                        wk.SetSheetName(i * 7 + 4, iSheetProposalNo + " " + reportInfo.ACSystem[i].System_Name + "-System");

                        //Excel Piping
                        ISheet sheetPiping = wk.GetSheetAt(i * 7 + 5);
                        //设置水印图片
                        SetLogo(wk, sheetPiping, reportInfo.PicLogo, true, 0, 0, 1, 1, 1, 1, 2, 3);//左上角 Brand Logo
                        // The piping writer fills the line-pipe list and then dispatches to a
                        // variant writer based on PipeType. That dispatch needs the Pipe object's
                        // runtime type to match its PipeType.
                        OutputPipingToexcel(reportInfo.ACSystem[i].Pipe, sheetPiping);
                        iSheetProposalNo++;
                        wk.SetSheetName(i * 7 + 5, iSheetProposalNo + " " + reportInfo.ACSystem[i].System_Name + "-Piping");
                        
                        //Excel SPEC
                        ISheet sheetSPEC = wk.GetSheetAt(i * 7 + 6);
                        //设置水印图片
                        SetLogo(wk, sheetSPEC, reportInfo.PicLogo, true, 0, 0, 1, 1, 1, 1, 2, 3);//左上角 Brand Logo
                        // The SPEC writer fills four electrical and wiring lists, each placed
                        // below the rows the previous list inserted.
                        OutputSPECToexcel(reportInfo.ACSystem[i].Spec, sheetSPEC);
                        iSheetProposalNo++;
                        wk.SetSheetName(i * 7 + 6, iSheetProposalNo + " " + reportInfo.ACSystem[i].System_Name + "-SPEC");


                        //Excel Piping Diagram
                        ISheet sheetPipingDiagram = wk.GetSheetAt(i * 7 + 7);
                        //设置水印图片
                        SetLogo(wk, sheetPipingDiagram, reportInfo.PicLogo, true, 0, 0, 1, 1, 1, 1, 2, 3);//左上角 Brand Logo
                        //获取图片长宽信息
                        
                        
                        byte[] bytes = System.IO.File.ReadAllBytes(reportInfo.ACSystem[i].Pipe.PipeDiagramFilePath);
                        // The diagram file is embedded with the JPEG picture type whatever its
                        // actual format. AddPicture stores the bytes once in the workbook and
                        // returns the index that the drawing refers to.
                        int pictureIdx = wk.AddPicture(bytes, PictureType.JPEG);
                        // CreateDrawingPatriarch returns the sheet's drawing layer. The cast to
                        // HSSFPatriarch holds because the whole workbook is HSSF.
                        HSSFPatriarch patriarchPipeDiagram = (HSSFPatriarch)sheetPipingDiagram.CreateDrawingPatriarch();
                        iSheetProposalNo++;
                        wk.SetSheetName(i * 7 + 7, iSheetProposalNo + " " + reportInfo.ACSystem[i].System_Name + "-Piping Diagram");
                        // The anchor starts at column 1, row 9 and initially reaches column 2, row
                        // 11, with dx2 = 1023 marking the right edge of the cell. The Resize call
                        // below recomputes the far corner from the image size, so only the
                        // top-left position lasts.
                        HSSFClientAnchor anchorPipeDiagram = new HSSFClientAnchor(0, 0, 1023, 0, 1, 9, 2, 11);
                        HSSFPicture picPipeDiagram = (HSSFPicture)patriarchPipeDiagram.CreatePicture(anchorPipeDiagram, pictureIdx);

                        // The file is opened a second time through System.Drawing only to read its
                        // pixel size. Image.FromFile keeps the file locked until Dispose, so the
                        // image is disposed as soon as its width and height have been copied.
                        System.Drawing.Image imgCoverPipe = System.Drawing.Image.FromFile(reportInfo.ACSystem[i].Pipe.PipeDiagramFilePath);
                        double imgWidth = imgCoverPipe.Width;
                        double imgHeight = imgCoverPipe.Height;
                        imgCoverPipe.Dispose();

                        // These are the scale factors that would make each dimension fit its
                        // limit. An image 1200 px wide and 900 px high gives 600 / 1200 = 0.5 and
                        // 820 / 900 ≈ 0.91.
                        double fAlphaWidth = m_ImgMaxWidth / imgWidth;
                        double fAlphaHeight = m_ImgMaxHeight / imgHeight;

                        // A too-wide image takes the smaller ratio so that both limits hold: in
                        // the 1200 × 900 example, 0.5 wins and the picture becomes 600 × 450. When
                        // the width fits, only the height is tested, so 500 × 1640 scales by 0.5
                        // to 250 × 820. An image within both limits keeps its native size through
                        // Resize(1).
                        if (imgWidth > m_ImgMaxWidth)
                        {
                            if (fAlphaWidth > fAlphaHeight)
                            {
                                picPipeDiagram.Resize(fAlphaHeight);
                            }
                            else
                            {
                                picPipeDiagram.Resize(fAlphaWidth);
                            }
                        }
                        else
                        {
                            if (imgHeight > m_ImgMaxHeight)
                            {
                                picPipeDiagram.Resize(fAlphaHeight);
                            }
                            else
                            {
                                picPipeDiagram.Resize(1);
                            }
                        }

                        //Excel Wiring Diagram
                        ISheet sheetWiringDiagram = wk.GetSheetAt(i * 7 + 8);
                        //设置水印图片
                        SetLogo(wk, sheetWiringDiagram, reportInfo.PicLogo, true, 0, 0, 1, 1, 1, 1, 2, 3);//左上角 Brand Logo
                        //获取图片长宽信息
                        byte[] bytes2 = System.IO.File.ReadAllBytes(reportInfo.ACSystem[i].WringDiagramFilePath);
                        // The wiring diagram goes through the same embed, anchor and scale steps
                        // as the piping diagram. It reuses the imgWidth, imgHeight and ratio
                        // variables declared there, so their values from the piping diagram are
                        // overwritten before use.
                        int pictureIdx2 = wk.AddPicture(bytes2, PictureType.JPEG);
                        HSSFPatriarch patriarchWiringDiagram = (HSSFPatriarch)sheetWiringDiagram.CreateDrawingPatriarch();

                        iSheetProposalNo++;
                        wk.SetSheetName(i * 7 + 8, iSheetProposalNo + " " + reportInfo.ACSystem[i].System_Name + "-Wiring Diagram");
                        HSSFClientAnchor anchorWiringDiagram = new HSSFClientAnchor(0, 0, 1023, 0, 1, 9, 2, 11);
                        HSSFPicture picWiringDiagram = (HSSFPicture)patriarchWiringDiagram.CreatePicture(anchorWiringDiagram, pictureIdx2);

                        // The same lock-and-dispose step as for the piping diagram: the file is
                        // opened only for its dimensions and released right away.
                        System.Drawing.Image imgCoverWiring = System.Drawing.Image.FromFile(reportInfo.ACSystem[i].WringDiagramFilePath);
                        imgWidth = imgCoverWiring.Width;
                        imgHeight = imgCoverWiring.Height;
                        imgCoverWiring.Dispose();

                        fAlphaWidth = m_ImgMaxWidth / imgWidth;
                        fAlphaHeight = m_ImgMaxHeight / imgHeight;

                        // The same rule applies: the smaller ratio is used when the width exceeds
                        // 600, the height ratio when only the height exceeds 820, and native size
                        // otherwise.
                        if (imgWidth > m_ImgMaxWidth)
                        {
                            if (fAlphaWidth > fAlphaHeight)
                            {
                                picWiringDiagram.Resize(fAlphaHeight);
                            }
                            else
                            {
                                picWiringDiagram.Resize(fAlphaWidth);
                            }
                        }
                        else
                        {
                            if (imgHeight > m_ImgMaxHeight)
                            {
                                picWiringDiagram.Resize(fAlphaHeight);
                            }
                            else
                            {
                                picWiringDiagram.Resize(1);
                            }
                        }
                    }
                    // The workbook is written while the template stream is still open, after every
                    // sheet has been filled. File.Create truncates an existing report with the
                    // same name.
                    using (FileStream fileStream = File.Create(savePath))
                    {
                        wk.Write(fileStream);
                    }
                }

                // The saved report opens in whatever program the shell associates with .xls. The
                // output stream has already been closed at this point, so the file on disk is
                // complete.
                System.Diagnostics.Process.Start(savePath);

                // The sequence collect, wait for finalizers, collect again also reclaims objects
                // that became unreachable only once their finalizers had run.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
                
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// 输出封面至excel
        /// </summary>
        private static void OutputCoverToexcel(CoverInfo project, ISheet sheet)
        {
            // Each cover field falls back to "-" when null or empty, so the cover shows a dash
            // rather than a blank cell. All fields share the column CoverCol and differ only in
            // their row constant.
            if (string.IsNullOrEmpty(project.ProjectName))
            {
                SetCellValue(sheet, ExcelReportvalue.projectNameRow, ExcelReportvalue.CoverCol, "-");
            }
            else
            {
                SetCellValue(sheet, ExcelReportvalue.projectNameRow, ExcelReportvalue.CoverCol, project.ProjectName);
            }

            if (string.IsNullOrEmpty(project.Location))
            {
                SetCellValue(sheet, ExcelReportvalue.addressRow, ExcelReportvalue.CoverCol, "-");
            }
            else
            {
                SetCellValue(sheet, ExcelReportvalue.addressRow, ExcelReportvalue.CoverCol, project.Location);
            }

            if (string.IsNullOrEmpty(project.Designer))
            {
                SetCellValue(sheet, ExcelReportvalue.designerRow, ExcelReportvalue.CoverCol, "-");
            }
            else
            {
                SetCellValue(sheet, ExcelReportvalue.designerRow, ExcelReportvalue.CoverCol, project.Designer);
            }

            if (string.IsNullOrEmpty(project.ContractNo))
            {
                SetCellValue(sheet, ExcelReportvalue.numberRow, ExcelReportvalue.CoverCol, "-");
            }
            else
            {
                SetCellValue(sheet, ExcelReportvalue.numberRow, ExcelReportvalue.CoverCol, project.ContractNo);
            }
            if (string.IsNullOrEmpty(project.DesignTime))
            {
                SetCellValue(sheet, ExcelReportvalue.designTimeRow, ExcelReportvalue.CoverCol, "-");
            }
            else
            {
                SetCellValue(sheet, ExcelReportvalue.designTimeRow, ExcelReportvalue.CoverCol, project.DesignTime);
            }
            // The From row has no source field in CoverInfo and is always written as "-".
            SetCellValue(sheet, ExcelReportvalue.FromRow, ExcelReportvalue.CoverCol, "-");
            if (string.IsNullOrEmpty(project.Remark))
            {
                SetCellValue(sheet, ExcelReportvalue.RemarkRow, ExcelReportvalue.CoverCol, "-");
            }
            else
            {
                SetCellValue(sheet, ExcelReportvalue.RemarkRow, ExcelReportvalue.CoverCol, project.Remark);
            }

            // The disclaimer title cell is blanked, and the reliefState text goes into CoverCol of
            // the same row. Unlike the other fields it has no "-" fallback, so it must be
            // non-null: SetCellValue calls Replace on the text.
            SetCellValue(sheet, ExcelReportvalue.disclaimerRow, ExcelReportvalue.CoverTitleCol, "");
            SetCellValue(sheet, ExcelReportvalue.disclaimerRow, ExcelReportvalue.CoverCol, project.reliefState);
        }

        /// <summary>
        /// 输出项目选型至excel
        /// </summary>
        private static void OutputProjProposalToexcel(VRFSelector.ViewModel.Model.ReportModel.Proposal Proposal, ISheet sheetProposal, bool IsCN, ICellStyle style, IFont font)
        {
            // irow walks the outdoor-unit list from the template start row. inum counts every row
            // inserted so far and is added to the fixed start row of each later section, because
            // the insertions have pushed those sections down.
            int irow = ExcelReportvalue.iProposalRowStart;
            int inum = 0;
            // Unit captions come from the user's unit preferences held by PageConst and are read
            // once per call.
            PreferenceUnits pu = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            foreach (ProposalBasicInfo item in Proposal.dictODAC)
            {
                // Rows up to 9 already exist in the template. Beyond that, each item first inserts
                // a row styled like the one above. For example, if the start row were 8, items 1
                // and 2 would fill rows 8 and 9 directly, item 3 would insert at row 10, and inum
                // would become 1, moving every later section down by one.
                if (irow > 9)
                {
                    IRow SourceRow = sheetProposal.GetRow(irow - 1);
                    MyInsertRow(sheetProposal, irow, 1, SourceRow);
                    inum++;
                }

                SetCellValue(sheetProposal, irow, ExcelReportvalue.numsCol, item.Counts.ToString());
                SetCellValue(sheetProposal, irow, ExcelReportvalue.modelCol, item.Model);
                SetCellValue(sheetProposal, irow, ExcelReportvalue.RemarkCol, item.Describe);
                // Columns 4 and 5 are written as empty text, so outdoor-unit rows always have
                // string cells at those positions.
                SetCellValue(sheetProposal, irow, 4, "");
                SetCellValue(sheetProposal, irow, 5, "");

                irow = irow + 1;
            }

            // The branch, mode, controller and central-controller sections insert a row for every
            // item, the first included. Each new row copies row 9's styles and goes to the
            // section's start row plus inum. Each item then raises inum, so the next section's
            // start moves down accordingly.
            foreach (ProposalBasicInfo item in Proposal.dictBranch)
            {
                IRow SourceRow = sheetProposal.GetRow(9);
                MyInsertRow(sheetProposal, ExcelReportvalue.branchstartRow + inum, 1, SourceRow);
                SetCellValue(sheetProposal, ExcelReportvalue.branchstartRow + inum, ExcelReportvalue.numsCol, item.Counts.ToString());
                SetCellValue(sheetProposal, ExcelReportvalue.branchstartRow + inum, ExcelReportvalue.modelCol, item.Model);
                SetCellValue(sheetProposal, ExcelReportvalue.branchstartRow + inum, ExcelReportvalue.RemarkCol, item.Describe);

                inum = inum + 1;
                irow = irow + 1;
            }

            // Mode items start from modelcovertstartRow, which sits below the branch rows; inum
            // already includes every branch row inserted above.
            foreach (ProposalBasicInfo item in Proposal.dictMode)
            {
                IRow SourceRow = sheetProposal.GetRow(9);
                MyInsertRow(sheetProposal, ExcelReportvalue.modelcovertstartRow + inum, 1, SourceRow);
                SetCellValue(sheetProposal, ExcelReportvalue.modelcovertstartRow + inum, ExcelReportvalue.numsCol, item.Counts.ToString());
                SetCellValue(sheetProposal, ExcelReportvalue.modelcovertstartRow + inum, ExcelReportvalue.modelCol, item.Model);
                SetCellValue(sheetProposal, ExcelReportvalue.modelcovertstartRow + inum, ExcelReportvalue.RemarkCol, item.Describe);

                inum = inum + 1;
                irow = irow + 1;
            }

            // Controller rows follow the same insert-then-write pattern, offset by all
            // outdoor-unit, branch and mode insertions so far.
            foreach (ProposalBasicInfo item in Proposal.dictContral)
            {
                IRow SourceRow = sheetProposal.GetRow(9);
                MyInsertRow(sheetProposal, ExcelReportvalue.contralstatrtRow + inum, 1, SourceRow);
                SetCellValue(sheetProposal, ExcelReportvalue.contralstatrtRow + inum, ExcelReportvalue.numsCol, item.Counts.ToString());
                SetCellValue(sheetProposal, ExcelReportvalue.contralstatrtRow + inum, ExcelReportvalue.modelCol, item.Model);
                SetCellValue(sheetProposal, ExcelReportvalue.contralstatrtRow + inum, ExcelReportvalue.RemarkCol, item.Describe);
                irow = irow + 1;
                inum = inum + 1;
            }

            // Central controllers are the last list section. Their count still goes into inum,
            // because the unit row and the pipe, wiring and refrigerant rows below are positioned
            // from it.
            foreach (ProposalBasicInfo item in Proposal.dictCentContral)
            {
                IRow SourceRow = sheetProposal.GetRow(9);
                MyInsertRow(sheetProposal, ExcelReportvalue.ControllerstartRow + inum, 1, SourceRow);
                SetCellValue(sheetProposal, ExcelReportvalue.ControllerstartRow + inum, ExcelReportvalue.numsCol, item.Counts.ToString());
                SetCellValue(sheetProposal, ExcelReportvalue.ControllerstartRow + inum, ExcelReportvalue.modelCol, item.Model);
                SetCellValue(sheetProposal, ExcelReportvalue.ControllerstartRow + inum, ExcelReportvalue.RemarkCol, item.Describe);

                inum = inum + 1;
            }


            //------导出单位------
            SetCellValue(sheetProposal, ExcelReportvalue.PipUnitRow + inum, ExcelReportvalue.numsCol, pu.PipeDimensionUnitStr);
            // The unit row sits at PipUnitRow + inum. It holds the pipe diameter unit over the
            // diameter column, the length unit over the length column, and the diameter unit again
            // one column right of RemarkCol.
            SetCellValue(sheetProposal, ExcelReportvalue.PipUnitRow + inum, ExcelReportvalue.modelCol, pu.LengthUnitStr);
            SetCellValue(sheetProposal, ExcelReportvalue.PipUnitRow + inum, ExcelReportvalue.RemarkCol + 1, pu.PipeDimensionUnitStr);

            // The pipe, wiring and refrigerant lists each own one template row. initstat lets the
            // first entry write into that row; each later entry first raises inum and inserts a
            // row. Three pipe entries therefore raise inum by 2 and fill PipRow plus the old inum
            // through that value plus 2.
            bool initstat = true;
            foreach (TotalPipe item in Proposal.dictPipe)
            {
                if (initstat == false)
                {
                    inum = inum + 1;
                    IRow SourceRow = sheetProposal.GetRow(9);
                    MyInsertRow(sheetProposal, ExcelReportvalue.PipRow + inum, 1, SourceRow);
                }
                initstat = false;
                SetCellValue(sheetProposal, ExcelReportvalue.PipRow + inum, ExcelReportvalue.numsCol, item.PipediaCol);
                SetCellValue(sheetProposal, ExcelReportvalue.PipRow + inum, ExcelReportvalue.modelCol, item.Length);
                SetCellValue(sheetProposal, ExcelReportvalue.PipRow + inum, ExcelReportvalue.RemarkCol, item.Elbows);
                SetCellValue(sheetProposal, ExcelReportvalue.PipRow + inum, ExcelReportvalue.RemarkCol + 1, item.Thickness);
                SetCellValue(sheetProposal, ExcelReportvalue.PipRow + inum, ExcelReportvalue.RemarkCol + 2, item.PipingType);
                irow = irow + 1;
            }

            initstat = true;
            foreach (KeyValuePair<string, Double> item in Proposal.wringLength)
            {
                if (initstat == false)
                {
                    inum = inum + 1;
                    // Here the style source is the row currently at the insertion point, not row
                    // 9, so new wiring rows take the formatting of the wiring template row.
                    IRow SourceRow = sheetProposal.GetRow(ExcelReportvalue.WringRow + inum);
                    MyInsertRow(sheetProposal, ExcelReportvalue.WringRow + inum, 1, SourceRow);
                }
                initstat = false;
                SetCellValue(sheetProposal, ExcelReportvalue.WringRow + inum, ExcelReportvalue.numsCol, item.Key);
                // The length is written as the double's ToString, which uses the current culture,
                // followed directly by the length unit text with no space.
                SetCellValue(sheetProposal, ExcelReportvalue.WringRow + inum, ExcelReportvalue.modelCol, item.Value.ToString() + pu.LengthUnitStr);
                irow = irow + 1;
            }

            initstat = true;
            foreach (KeyValuePair<string, double> item in Proposal.defrigerant)
            {
                if (initstat == false)
                {
                    inum = inum + 1;
                    // Refrigerant rows repeat the wiring pattern. The amount is followed by the
                    // weight unit from the same preferences.
                    IRow SourceRow = sheetProposal.GetRow(ExcelReportvalue.RefrigenratRow + inum);
                    MyInsertRow(sheetProposal, ExcelReportvalue.RefrigenratRow + inum, 1, SourceRow);
                }
                initstat = false;
                SetCellValue(sheetProposal, ExcelReportvalue.RefrigenratRow + inum, ExcelReportvalue.numsCol, item.Key);
                SetCellValue(sheetProposal, ExcelReportvalue.RefrigenratRow + inum, ExcelReportvalue.modelCol, item.Value.ToString() + pu.WeightUnitStr);
                irow = irow + 1;
            }
        }

        /// <summary>
        /// 输出型号方案至excel
        /// </summary>
        private static void OutputProposalToexcel(VRFSelector.ViewModel.Model.ReportModel.Proposal Proposal, ISheet sheetProposal, bool IsCN, ICellStyle style, IFont font)
        {
            // Per-system proposal: it has the same outdoor-unit, branch, mode and controller
            // sections as the project summary, with the same row-9 insertion rule and inum offset,
            // but no central-controller, unit, pipe, wiring or refrigerant sections.
            int irow = ExcelReportvalue.iProposalRowStart;
            int inum = 0;

            foreach (ProposalBasicInfo item in Proposal.dictODAC)
            {
                // Only rows beyond 9 need inserting. Up to that row the template already provides
                // outdoor-unit rows to write into.
                if (irow > 9)
                {
                    IRow SourceRow = sheetProposal.GetRow(irow - 1);
                    MyInsertRow(sheetProposal, irow, 1, SourceRow);
                    inum++;
                }

                SetCellValue(sheetProposal, irow, ExcelReportvalue.numsCol, item.Counts.ToString());
                SetCellValue(sheetProposal, irow, ExcelReportvalue.modelCol, item.Model);
                SetCellValue(sheetProposal, irow, ExcelReportvalue.RemarkCol, item.Describe);
                SetCellValue(sheetProposal, irow, 4, "");
                SetCellValue(sheetProposal, irow, 5, "");
                

                irow = irow + 1;
            }
            // inum arrives carrying the outdoor-unit insertions, so the branch section starts
            // below them. It then grows by one per branch item, which feeds the mode and
            // controller start rows.
            foreach (ProposalBasicInfo item in Proposal.dictBranch)
            {
                IRow SourceRow = sheetProposal.GetRow(9);
                MyInsertRow(sheetProposal, ExcelReportvalue.branchstartRow + inum, 1, SourceRow);
                SetCellValue(sheetProposal, ExcelReportvalue.branchstartRow + inum, ExcelReportvalue.numsCol, item.Counts.ToString());
                SetCellValue(sheetProposal, ExcelReportvalue.branchstartRow + inum, ExcelReportvalue.modelCol, item.Model);
                SetCellValue(sheetProposal, ExcelReportvalue.branchstartRow + inum, ExcelReportvalue.RemarkCol, item.Describe);
                irow = irow + 1;
                inum = inum + 1;
            }
            foreach (ProposalBasicInfo item in Proposal.dictMode)
            {
                IRow SourceRow = sheetProposal.GetRow(9);
                MyInsertRow(sheetProposal, ExcelReportvalue.modelcovertstartRow + inum, 1, SourceRow);
                SetCellValue(sheetProposal, ExcelReportvalue.modelcovertstartRow + inum, ExcelReportvalue.numsCol, item.Counts.ToString());
                SetCellValue(sheetProposal, ExcelReportvalue.modelcovertstartRow + inum, ExcelReportvalue.modelCol, item.Model);
                SetCellValue(sheetProposal, ExcelReportvalue.modelcovertstartRow + inum, ExcelReportvalue.RemarkCol, item.Describe);
                irow = irow + 1;
                inum = inum + 1;
            }
            foreach (ProposalBasicInfo item in Proposal.dictContral)
            {
                IRow SourceRow = sheetProposal.GetRow(9);
                MyInsertRow(sheetProposal, ExcelReportvalue.contralstatrtRow + inum, 1, SourceRow);
                SetCellValue(sheetProposal, ExcelReportvalue.contralstatrtRow + inum, ExcelReportvalue.numsCol, item.Counts.ToString());
                SetCellValue(sheetProposal, ExcelReportvalue.contralstatrtRow + inum, ExcelReportvalue.modelCol, item.Model);
                SetCellValue(sheetProposal, ExcelReportvalue.contralstatrtRow + inum, ExcelReportvalue.RemarkCol, item.Describe);
                irow = irow + 1;
                inum = inum + 1;
            }

        }

        /// <summary>
        /// 输出设计条件至excel
        /// </summary>
        private static void OutputConditionToexcel(Condition Condition, ISheet sheetCondition)
        {
            // Conditions occupy fixed cells only. Unit captions go on the IndoorUnit and
            // Outdoorunit rows, with "%" under RTCol. Then the DBCol, WBCol and RTCol values
            // follow for the cooling and heating rows, indoor and outdoor, and finally the
            // voltage, frequency and refrigerant.
            PreferenceUnits pu = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            SetCellValue(sheetCondition, ExcelReportvalue.IndoorUnit, ExcelReportvalue.DBCol, pu.TemperatureUnitStr);
            SetCellValue(sheetCondition, ExcelReportvalue.IndoorUnit, ExcelReportvalue.WBCol, pu.TemperatureUnitStr);
            SetCellValue(sheetCondition, ExcelReportvalue.IndoorUnit, ExcelReportvalue.RTCol, "%");

            SetCellValue(sheetCondition, ExcelReportvalue.Outdoorunit, ExcelReportvalue.DBCol, pu.TemperatureUnitStr);
            SetCellValue(sheetCondition, ExcelReportvalue.Outdoorunit, ExcelReportvalue.WBCol, pu.TemperatureUnitStr);
            SetCellValue(sheetCondition, ExcelReportvalue.Outdoorunit, ExcelReportvalue.RTCol, "%");

            // Fields ending in _C go to the Cool_ rows and fields ending in _H to the Heat_ rows.
            // Within each row the column order is DBCol, WBCol, RTCol.
            SetCellValue(sheetCondition, ExcelReportvalue.Cool_IndoorRow, ExcelReportvalue.DBCol, Condition.InDBT_C);
            SetCellValue(sheetCondition, ExcelReportvalue.Cool_IndoorRow, ExcelReportvalue.WBCol, Condition.InWBT_C);
            SetCellValue(sheetCondition, ExcelReportvalue.Cool_IndoorRow, ExcelReportvalue.RTCol, Condition.InRelativeHumidity_C);

            SetCellValue(sheetCondition, ExcelReportvalue.Cool_OutdoorRow, ExcelReportvalue.DBCol, Condition.OutDBT_C);
            SetCellValue(sheetCondition, ExcelReportvalue.Cool_OutdoorRow, ExcelReportvalue.WBCol, Condition.OutWBT_C);
            SetCellValue(sheetCondition, ExcelReportvalue.Cool_OutdoorRow, ExcelReportvalue.RTCol, Condition.OutRelativeHumidity_C);

            SetCellValue(sheetCondition, ExcelReportvalue.Heat_IndoorRow, ExcelReportvalue.DBCol, Condition.InDBT_H);
            SetCellValue(sheetCondition, ExcelReportvalue.Heat_IndoorRow, ExcelReportvalue.WBCol, Condition.InWBT_H);
            SetCellValue(sheetCondition, ExcelReportvalue.Heat_IndoorRow, ExcelReportvalue.RTCol, Condition.InRelativeHumidity_H);

            SetCellValue(sheetCondition, ExcelReportvalue.Heat_OutdoorRow, ExcelReportvalue.DBCol, Condition.OutDBT_H);
            SetCellValue(sheetCondition, ExcelReportvalue.Heat_OutdoorRow, ExcelReportvalue.WBCol, Condition.OutWBT_H);
            SetCellValue(sheetCondition, ExcelReportvalue.Heat_OutdoorRow, ExcelReportvalue.RTCol, Condition.OutRelativeHumidity_H);

            SetCellValue(sheetCondition, ExcelReportvalue.VoltageRow, ExcelReportvalue.PowerCol, Condition.Volt);
            SetCellValue(sheetCondition, ExcelReportvalue.FrequencyRow, ExcelReportvalue.PowerCol, Condition.Frequency);
            SetCellValue(sheetCondition, ExcelReportvalue.RefrigerantRow, ExcelReportvalue.RefrigerantCol,
                        Condition.Refrigerant);
        }

        /// <summary>
        /// 输出系统至excel
        /// </summary>
        private static void OutputSystemToexcel(ModelSystem ModelSystem, ISheet sheetSystem)
        {
            // Five lists follow one another on this sheet: OduSystem, IDUSystem, NewWindSystem,
            // AHUKITSystem and AHUKITModelSystem. addrow accumulates the rows inserted by all of
            // them. Each list's fixed start row and unit row is offset by the addrow value reached
            // before that list.
            PreferenceUnits pu = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            // d_ODUSkW, d_allIDUSkW and Ratio go to the summary row ahead of the lists. This row
            // is never shifted, because every insertion happens below it.
            SetCellValue(sheetSystem, ExcelReportvalue.unitoutputRow, ExcelReportvalue.ODUCol, ModelSystem.d_ODUSkW);
            SetCellValue(sheetSystem, ExcelReportvalue.unitoutputRow, ExcelReportvalue.IDUCol, ModelSystem.d_allIDUSkW);
            SetCellValue(sheetSystem, ExcelReportvalue.unitoutputRow, ExcelReportvalue.RatioCol, ModelSystem.Ratio);

            SetCellValue(sheetSystem, ExcelReportvalue.odusunit, ExcelReportvalue.CoolingCapacityCol, pu.CalcTypeStr);
            SetCellValue(sheetSystem, ExcelReportvalue.odusunit, ExcelReportvalue.HeatingCapacityCol, pu.CalcTypeStr);
            SetCellValue(sheetSystem, ExcelReportvalue.odusunit, ExcelReportvalue.CoolingPowerCol, pu.CalcTypeStr);
            SetCellValue(sheetSystem, ExcelReportvalue.odusunit, ExcelReportvalue.HeatingPowerCol, pu.CalcTypeStr);

            SetCellValue(sheetSystem, ExcelReportvalue.OdusUnitTitleRow, ExcelReportvalue.OdusUnitTitCol, ModelSystem.OdusUnitTitle);

            int irow = ExcelReportvalue.odusRow;
            int addrow = 0;
            foreach (OduSystem item in ModelSystem.OduSystem)
            {
                // The first ODU writes into template row odusRow. Each later one inserts at irow
                // and copies the styles of odusRow + addrow, which is always the row just written:
                // the second item copies odusRow, the third copies odusRow + 1.
                if (irow > ExcelReportvalue.odusRow)
                {
                    IRow SourceRow = sheetSystem.GetRow(ExcelReportvalue.odusRow + addrow);
                    MyInsertRow(sheetSystem, irow, 1, SourceRow);
                    addrow = addrow + 1;
                }

                SetCellValue(sheetSystem, irow, ExcelReportvalue.odusmodelCol, item.Model);
                SetCellValue(sheetSystem, irow, ExcelReportvalue.CoolingCapacityCol, item.Caps_C);
                SetCellValue(sheetSystem, irow, ExcelReportvalue.HeatingCapacityCol, item.Caps_H);
                SetCellValue(sheetSystem, irow, ExcelReportvalue.CoolingPowerCol, item.Power_C);
                SetCellValue(sheetSystem, irow, ExcelReportvalue.HeatingPowerCol, item.Power_H);
                irow = irow + 1;
            }

            // From here on every fixed position is offset by addrow. With three OduSystem entries,
            // addrow is 2, so the IdusUnitTitle row, the unit row and the IDU start row all move
            // down by 2.
            SetCellValue(sheetSystem, ExcelReportvalue.IdusUnitTitleRow + addrow, ExcelReportvalue.IdusUnitTitleCol, ModelSystem.IdusUnitTitle);
            SetCellValue(sheetSystem, ExcelReportvalue.idusunitRow + addrow, ExcelReportvalue.idusCoolingCapacityCol, pu.CalcTypeStr);
            SetCellValue(sheetSystem, ExcelReportvalue.idusunitRow + addrow, ExcelReportvalue.idusHeatingCapacityCol, pu.CalcTypeStr);
            SetCellValue(sheetSystem, ExcelReportvalue.idusunitRow + addrow, ExcelReportvalue.AllocatedLoadCol, pu.CalcTypeStr);

            int iIDUStartPos = ExcelReportvalue.idusStartRow + addrow;
            foreach (IDUSystem item in ModelSystem.IDUSystem)
            {
                // The position and addrow both advance by one per inserted item. After the first
                // item the test therefore stays true, and the style source idusStartRow + addrow
                // is always the row just written.
                if (iIDUStartPos > ExcelReportvalue.idusStartRow + addrow)
                {
                    IRow SourceRow = sheetSystem.GetRow(ExcelReportvalue.idusStartRow + addrow);
                    MyInsertRow(sheetSystem, iIDUStartPos, 1, SourceRow);
                    addrow = addrow + 1;
                }

                SetCellValue(sheetSystem, iIDUStartPos, ExcelReportvalue.idusmodelCol, item.strIdusModel);
                SetCellValue(sheetSystem, iIDUStartPos, ExcelReportvalue.idusCoolingCapacityCol, item.Caps_C);
                SetCellValue(sheetSystem, iIDUStartPos, ExcelReportvalue.idusHeatingCapacityCol, item.Caps_H);
                SetCellValue(sheetSystem, iIDUStartPos, ExcelReportvalue.AllocatedLoadCol, item.currCap);
                SetCellValue(sheetSystem, iIDUStartPos, ExcelReportvalue.DescriptionCol, item.strSystemDIYName);
                iIDUStartPos++;
            }

            //内新风
            int iNewWindStartPos = ExcelReportvalue.NewWindStartRow + addrow;
            // The NewWindSystem unit captions use the air-volume unit, not the capacity unit, in
            // the two columns that hold WindVol-style values.
            SetCellValue(sheetSystem, ExcelReportvalue.NewWindUnitRow + addrow, ExcelReportvalue.idusHeatingCapacityCol, pu.WindVolUnitStr);
            SetCellValue(sheetSystem, ExcelReportvalue.NewWindUnitRow + addrow, ExcelReportvalue.AllocatedLoadCol, pu.WindVolUnitStr);
            foreach (NewWindSystem item in ModelSystem.NewWindSystem)
            {
                if (iNewWindStartPos > ExcelReportvalue.NewWindStartRow + addrow)
                {
                    IRow SourceRow = sheetSystem.GetRow(ExcelReportvalue.NewWindStartRow + addrow);
                    MyInsertRow(sheetSystem, iNewWindStartPos, 1, SourceRow);
                    // MyInsertRow copies no merged regions, so each new NewWindSystem row gets its
                    // columns 4 to 5 merge added here, matching the merge in the template row.
                    sheetSystem.AddMergedRegion(new CellRangeAddress(iNewWindStartPos, iNewWindStartPos, 4, 5));
                    addrow = addrow + 1;
                }

                SetCellValue(sheetSystem, iNewWindStartPos, ExcelReportvalue.idusmodelCol, item.strIdusModel);
                SetCellValue(sheetSystem, iNewWindStartPos, ExcelReportvalue.idusCoolingCapacityCol, item.WindVol);
                SetCellValue(sheetSystem, iNewWindStartPos, ExcelReportvalue.idusHeatingCapacityCol, item.ResultBruthenWind);
                SetCellValue(sheetSystem, iNewWindStartPos, ExcelReportvalue.NewWindDescCol, item.strSystemDIYName);
                iNewWindStartPos++;
            }


            //AHU
            SetCellValue(sheetSystem, ExcelReportvalue.AHUKitUnitRow + addrow, ExcelReportvalue.AHUKitCoolCapCol, pu.CalcTypeStr);
            SetCellValue(sheetSystem, ExcelReportvalue.AHUKitUnitRow + addrow, ExcelReportvalue.AHUKitHeatCapCol, pu.CalcTypeStr);
            SetCellValue(sheetSystem, ExcelReportvalue.AHUKitUnitRow + addrow, ExcelReportvalue.AHUKitAllocatedLoadCol, pu.CalcTypeStr);

            // The AHUKITSystem rows start below everything inserted so far and reuse the IDU
            // column constants for model, capacities, allocated load and description.
            int iAHUKitStartPos = ExcelReportvalue.AHUKitStartRow + addrow;
            foreach (AHUKITSystem item in ModelSystem.AHUKITSystem)
            {
                if (iAHUKitStartPos > ExcelReportvalue.AHUKitStartRow + addrow)
                {
                    IRow SourceRow = sheetSystem.GetRow(ExcelReportvalue.AHUKitStartRow + addrow);
                    MyInsertRow(sheetSystem, iAHUKitStartPos, 1, SourceRow);
                    addrow = addrow + 1;
                }

                SetCellValue(sheetSystem, iAHUKitStartPos, ExcelReportvalue.idusmodelCol, item.strIdusModel);
                SetCellValue(sheetSystem, iAHUKitStartPos, ExcelReportvalue.idusmodelCol, item.strIdusModel);
                SetCellValue(sheetSystem, iAHUKitStartPos, ExcelReportvalue.idusCoolingCapacityCol, item.Cap_C);
                SetCellValue(sheetSystem, iAHUKitStartPos, ExcelReportvalue.idusHeatingCapacityCol, item.Cap_H);
                SetCellValue(sheetSystem, iAHUKitStartPos, ExcelReportvalue.AllocatedLoadCol, item.currCap);
                SetCellValue(sheetSystem, iAHUKitStartPos, ExcelReportvalue.DescriptionCol, item.strSystemDIYName);
                iAHUKitStartPos++;
            }

            //AHU模块机
            int iAHUKitModelStartPos = ExcelReportvalue.AHUKitModelStartRow + addrow;
            foreach (AHUKITModelSystem item in ModelSystem.AHUKITModelSystem)
            {
                if (iAHUKitModelStartPos > ExcelReportvalue.AHUKitModelStartRow + addrow)
                {
                    IRow SourceRow = sheetSystem.GetRow(ExcelReportvalue.AHUKitModelStartRow + addrow);
                    MyInsertRow(sheetSystem, iAHUKitModelStartPos, 1, SourceRow);
                    addrow = addrow + 1;
                }

                SetCellValue(sheetSystem, iAHUKitModelStartPos, ExcelReportvalue.idusmodelCol, item.Model);
                SetCellValue(sheetSystem, iAHUKitModelStartPos, ExcelReportvalue.AHUKitModelVolMinCol, item.Volume_Min);
                SetCellValue(sheetSystem, iAHUKitModelStartPos, ExcelReportvalue.AHUKitModelVolMaxCol, item.Volume_Max);
                SetCellValue(sheetSystem, iAHUKitModelStartPos, ExcelReportvalue.AHUKitModelWinMinCol, item.Wind_Min);
                SetCellValue(sheetSystem, iAHUKitModelStartPos, ExcelReportvalue.AHUKitModelWinMaxCol, item.Wind_Max);
                iAHUKitModelStartPos++;
            }
        }

        /// <summary>
        /// 输出配管至excel
        /// </summary>
        private static void OutputPipingToexcel(VRFSelector.ViewModel.Model.ReportModel.Pipe pipe, ISheet sheetPiping)
        {
            // Writes the line-pipe list first. It then passes the row just below that list, and
            // the count of rows inserted into it, to the writer for the pipe's variant.
            PreferenceUnits pu = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            int irow = ExcelReportvalue.iStartPipingRow;
            int ilinepiping_rows = 0;

            // The unit captions go on the row just above iStartPipingRow, the header row of the
            // line-pipe list.
            SetCellValue(sheetPiping, irow - 1, ExcelReportvalue.LiquidCol, pu.PipeDimensionUnitStr);
            SetCellValue(sheetPiping, irow - 1, ExcelReportvalue.gas_HighpressCol, pu.PipeDimensionUnitStr);
            SetCellValue(sheetPiping, irow - 1, ExcelReportvalue.gas_LowpressCol, pu.PipeDimensionUnitStr);
            SetCellValue(sheetPiping, irow - 1, ExcelReportvalue.TotalLength, pu.LengthUnitStr);

            foreach (LinePipe item in pipe.LinePipe)
            {
                // The first entry uses template row iStartPipingRow. Later entries insert a row
                // copying row 7's styles, re-add the columns 4 to 5 merge, and are counted in
                // ilinepiping_rows. Three entries leave irow at iStartPipingRow + 3 and
                // ilinepiping_rows at 2.
                if (irow > ExcelReportvalue.iStartPipingRow)
                {
                    IRow SourceRow = sheetPiping.GetRow(7);
                    MyInsertRow(sheetPiping, irow, 1, SourceRow);
                    sheetPiping.AddMergedRegion(new CellRangeAddress(irow, irow, 4, 5));
                    ilinepiping_rows++;
                }
                SetCellValue(sheetPiping, irow, ExcelReportvalue.LocationCol, item.LOCATION);
                SetCellValue(sheetPiping, irow, ExcelReportvalue.LiquidCol, item.Liquid);
                SetCellValue(sheetPiping, irow, ExcelReportvalue.gas_LowpressCol, item.GasLow);
                SetCellValue(sheetPiping, irow, ExcelReportvalue.gas_HighpressCol, item.GasHigh);
                SetCellValue(sheetPiping, irow, ExcelReportvalue.TotalLength, item.TotalLength);
                SetCellValue(sheetPiping, irow, ExcelReportvalue.ElbowsNums, item.NELBOWS);

                irow++;
            }

            // Dispatch uses as-casts. If the runtime type of pipe does not match its PipeType, the
            // cast yields null and the variant writer throws on its first property read. irow is
            // passed as iStartPiping, the first row below the line-pipe list.
            switch (pipe.PipeType)
            {
                case ReportModel.Pipetype.Piping:
                    var pipingCol = pipe as ReportModel.Piping;
                    OutputPiping1Toexcel(pipingCol, sheetPiping, ilinepiping_rows, irow);
                    break;
                case ReportModel.Pipetype.Piping2:
                    var piping2 = pipe as ReportModel.Piping2;
                    OutputPiping2Toexcel(piping2, sheetPiping, ilinepiping_rows, irow);
                    break;
                case ReportModel.Pipetype.Piping3:
                    var piping3 = pipe as ReportModel.Piping3;
                    OutputPiping3Toexcel(piping3, sheetPiping, ilinepiping_rows, irow);
                    break;
                case ReportModel.Pipetype.Piping4:
                    var piping4 = pipe as ReportModel.Piping4;
                    OutputPiping4Toexcel(piping4, sheetPiping, ilinepiping_rows, irow);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 输出SPEC到excel
        /// </summary>
        private static void OutputSPECToexcel(VRFSelector.ViewModel.Model.ReportModel.SPEC Spec, ISheet sheetSPEC)
        {
            // Fills the refrigerant row, then four lists in order: OdusElectric, OdusUnits,
            // IdusUnits and WringUnits. rowAdd accumulates insertions and offsets each list's
            // template start row.
            PreferenceUnits pu = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            SetCellValue(sheetSPEC, ExcelReportvalue.SPECRefrigerantRow, ExcelReportvalue.SPECRefrigerantCol, Spec.Refrigerant);
            // The charging amount is turned into text by string concatenation and followed by the
            // weight unit.
            SetCellValue(sheetSPEC, ExcelReportvalue.SPECRefrigerantRow, ExcelReportvalue.RefrigerantWeightCol, Spec.d_RefrigerantChargingAmount + pu.WeightUnitStr);

            int irow = ExcelReportvalue.SPECodusConfigRow;
            int rowAdd = 0;
            foreach (ElectricCollocate item in Spec.OdusElectric)
            {
                // The first OdusElectric entry fills SPECodusConfigRow. Later entries insert at
                // irow and always copy the styles of that first template row, not of the row just
                // above.
                if (irow > ExcelReportvalue.SPECodusConfigRow)
                {
                    IRow SourceRow = sheetSPEC.GetRow(ExcelReportvalue.SPECodusConfigRow);
                    MyInsertRow(sheetSPEC, irow, 1, SourceRow);
                    rowAdd++;
                }

                SetCellValue(sheetSPEC, irow, ExcelReportvalue.SPECIDCol, item.ID);
                SetCellValue(sheetSPEC, irow, ExcelReportvalue.SPECModelCol, item.ModelName);
                SetCellValue(sheetSPEC, irow, ExcelReportvalue.SPECBreakCol, item.Breaker);
                SetCellValue(sheetSPEC, irow, ExcelReportvalue.SPECWireCol, item.Wiresectioncores);
                irow++;
            }
            // The OdusUnits rows start at their template row shifted by rowAdd. Inserted rows copy
            // the row above and get a columns 1 to 2 merge, since MyInsertRow does not copy
            // merges.
            int iOdusstartROw = ExcelReportvalue.SPECodusstartRow + rowAdd;
            foreach (ElectricCollocate item in Spec.OdusUnits)
            {
                if (iOdusstartROw > ExcelReportvalue.SPECodusstartRow + rowAdd)
                {
                    IRow SourceRow = sheetSPEC.GetRow(iOdusstartROw - 1);
                    MyInsertRow(sheetSPEC, iOdusstartROw, 1, SourceRow);
                    CellRangeAddress cra = new CellRangeAddress(iOdusstartROw, iOdusstartROw, 1, 2);
                    sheetSPEC.AddMergedRegion(cra);
                    rowAdd++;
                }

                SetCellValue(sheetSPEC, iOdusstartROw, ExcelReportvalue.SPECIDCol, item.ModelName);
                SetCellValue(sheetSPEC, iOdusstartROw, ExcelReportvalue.SPECBreakCol, item.Breaker);
                SetCellValue(sheetSPEC, iOdusstartROw, ExcelReportvalue.SPECWireCol, item.Wiresectioncores);
                iOdusstartROw++;
            }
            // The IdusUnits rows add a Phase column. Each inserted row copies the styles of the
            // row above.
            int iIdusElectstartrow = ExcelReportvalue.SPECidusElectstartrow + rowAdd;
            foreach (ElectricCollocate item in Spec.IdusUnits)
            {
                if (iIdusElectstartrow > ExcelReportvalue.SPECidusElectstartrow + rowAdd)
                {
                    IRow SourceRow = sheetSPEC.GetRow(iIdusElectstartrow - 1);
                    MyInsertRow(sheetSPEC, iIdusElectstartrow, 1, SourceRow);
                    rowAdd++;
                }

                SetCellValue(sheetSPEC, iIdusElectstartrow, ExcelReportvalue.SPECIDCol, item.ID);
                SetCellValue(sheetSPEC, iIdusElectstartrow, ExcelReportvalue.SPECModelCol, item.ModelName);
                SetCellValue(sheetSPEC, iIdusElectstartrow, ExcelReportvalue.SPECBreakCol, item.Breaker);
                SetCellValue(sheetSPEC, iIdusElectstartrow, ExcelReportvalue.SPECWireCol, item.Wiresectioncores);
                SetCellValue(sheetSPEC, iIdusElectstartrow, ExcelReportvalue.SPECPhaseCol, item.Phase);
                iIdusElectstartrow = iIdusElectstartrow + 1;
            }
            // Each WringUnits key goes in the ID column, and its length, written as double text
            // followed by the length unit, goes in the model column.
            int iWringRow = ExcelReportvalue.SPECWringRow + rowAdd;
            foreach (KeyValuePair<string, double> item in Spec.WringUnits)
            {
                if (iWringRow > ExcelReportvalue.SPECWringRow + rowAdd)
                {
                    IRow SourceRow = sheetSPEC.GetRow(iWringRow - 1);
                    MyInsertRow(sheetSPEC, iWringRow, 1, SourceRow);
                    rowAdd++;
                }

                SetCellValue(sheetSPEC, iWringRow, ExcelReportvalue.SPECIDCol, item.Key);
                SetCellValue(sheetSPEC, iWringRow, ExcelReportvalue.SPECModelCol, item.Value.ToString() + pu.LengthUnitStr);
                iWringRow = iWringRow + 1;
            }



        }

        /// <summary>
        /// 导出运行参数表
        /// </summary>
        public static void ExprotParameterTable(Dictionary<string,List<DataTable>> IDUDataTable ,Dictionary<string,List<DataTable>> ODUDataTable, string FileName, bool IsParameter)
        {

            //获取参数表模板
            string rName = AppDomain.CurrentDomain.BaseDirectory + "template\\ParamsTable.xls";
            // Loads ParamsTable.xls and clones IDUParams once per IDU key and ODUParams once per
            // ODU key. It fills each clone, deletes both templates and writes the result to
            // FileName. Failures are logged through VRFHelper.Logger and not rethrown, so the
            // caller sees no exception even when no file was written.
            try
            {
                using (FileStream stream = File.OpenRead(rName))
                {
                    HSSFWorkbook wk = new HSSFWorkbook(stream);
                    // The logo paths are built from Application.StartupPath, while the template
                    // path above uses the AppDomain base directory.
                    string softwarePic = Application.StartupPath + @"\Resourse\Image\Brand\SoftwareLogo_Big.png";
                    string companyPic = Application.StartupPath + @"\Resourse\Image\Brand\CompanyLogo.jpg";
                    foreach (var item in IDUDataTable.Keys)
                    {
                        // startRow restarts at 5 for each key, because each key has its own sheet.
                        int startRow = 5;
                        // A null list skips the key entirely, so no sheet is created for it. An
                        // empty list still creates a named sheet with logos but no data.
                        if (IDUDataTable[item]!=null)
                        {
                            
                            ISheet sheetIDU = wk.CloneSheet(wk.GetSheetIndex("IDUParams"));
                            //设置水印图片
                            SetLogo(wk, sheetIDU, companyPic, true, 0, 0, 1, 1, 1, 1, 2, 3);//左上角 company Logo
                            // The company logo is anchored at column 1, rows 1 to 3, and resized
                            // to native size. The software logo keeps its anchor box, columns 9 to
                            // 10 and rows 1 to 3, because bResize is false.
                            SetLogo(wk, sheetIDU, softwarePic, false, 0, 0, 1, 1, 9, 1, 10, 3);//左上角 current Logo
                            int sheetIDUIndex = wk.GetSheetIndex(sheetIDU);
                            // The dictionary key becomes the sheet name prefix. The clone is
                            // looked up by object to find its index for renaming.
                            wk.SetSheetName(sheetIDUIndex, item+ "_IDU_Specifications");

                            ISheet isp = wk.GetSheetAt(sheetIDUIndex);
                            var list = IDUDataTable[item];
                            if (list.Count>0)
                            {
                                // Tables come in pairs. The even index is the metric table,
                                // written to columns 1 to 5. The next table, absent when the count
                                // is odd, fills columns 6 to 9 on the same rows. A list of three
                                // tables yields two blocks, the second without a right half.
                                for (int i = 0; i < list.Count; i+=2)
                                {
                                    var dataTableMetric = list[i];
                                    DataTable dataTableImp = null;
                                    if (i+1<list.Count)
                                    {
                                        dataTableImp = list[i+1];
                                    }
                             
                                    // The first block just advances to row 6. Each later block
                                    // inserts a row styled like row 5 at startRow + 1 and resumes
                                    // at startRow + 2. For example, if the first block ends with
                                    // startRow at 9, row 10 becomes the new header-styled row and
                                    // data resumes at 11, leaving row 9 untouched.
                                    if (startRow > 7)
                                    {
                                        IRow SourceRow = isp.GetRow(5);
                                        MyInsertRow(isp, startRow +1 , 1, SourceRow);
                                        startRow = startRow + 1;
                                        startRow = startRow +1;
                                    }
                                    else
                                    {
                                        startRow = startRow + 1;
                                    }
                                    // Rows whose Name is empty are skipped and take up no sheet
                                    // row.
                                    for (int j = 0; j < dataTableMetric.Rows.Count; j++)
                                    {
                                        string name = dataTableMetric.Rows[j]["Name"].ToString();
                                        if (name==string.Empty)
                                        {
                                            continue;
                                        }
                                        // Template rows 6 and 7 take the first two entries. From
                                        // row 8 on, each entry first inserts a row styled like row
                                        // 6.
                                        if (startRow > 7)
                                        {
                                            IRow SourceRow = isp.GetRow(6);
                                            MyInsertRow(isp, startRow, 1, SourceRow);
                                        }
                                        SetCellValue(isp, startRow, 1, name);
                                        // When IsUnits contains "True", four separate cells get
                                        // M_Values, M_Units, I_Values and I_Units. Otherwise only
                                        // M_Values and M_Units are shown, each across a two-column
                                        // merge.
                                        if (dataTableMetric.Rows[j]["IsUnits"].ToString().Contains("True"))
                                        {
                                            SetCellValue(isp, startRow, 2, dataTableMetric.Rows[j]["M_Values"].ToString());
                                            SetCellValue(isp, startRow, 3, dataTableMetric.Rows[j]["M_Units"].ToString());
                                            SetCellValue(isp, startRow, 4, dataTableMetric.Rows[j]["I_Values"].ToString());
                                            SetCellValue(isp, startRow, 5, dataTableMetric.Rows[j]["I_Units"].ToString());
                                        }
                                        else
                                        {
                                            SetCellValue(isp, startRow, 2, dataTableMetric.Rows[j]["M_Values"].ToString());
                                            isp.AddMergedRegion(new CellRangeAddress(startRow, startRow, 2, 3));
                                            SetCellValue(isp, startRow, 4,dataTableMetric.Rows[j]["M_Units"].ToString());
                                            isp.AddMergedRegion(new CellRangeAddress(startRow, startRow, 4, 5));
                                        }

                                        // The paired table is read at the same index j, so its
                                        // rows have to line up with the metric table's. Any
                                        // exception while reading or writing it jumps to the next
                                        // j through continue. That also skips the startRow
                                        // increment, so the next entry is written on the same
                                        // sheet row.
                                        if (dataTableImp != null)
                                        {
                                            try
                                            {
                                                if (dataTableImp.Rows[j]["IsUnits"].ToString().Contains("True"))
                                                {
                                                    SetCellValue(isp, startRow, 6, dataTableImp.Rows[j]["M_Values"].ToString());
                                                    SetCellValue(isp, startRow, 7, dataTableImp.Rows[j]["M_Units"].ToString());
                                                    SetCellValue(isp, startRow, 8, dataTableImp.Rows[j]["I_Values"].ToString());
                                                    SetCellValue(isp, startRow, 9, dataTableImp.Rows[j]["I_Units"].ToString());
                                                }
                                                else
                                                {
                                                    SetCellValue(isp, startRow, 6, dataTableImp.Rows[j]["M_Values"].ToString());
                                                    isp.AddMergedRegion(new CellRangeAddress(startRow, startRow, 6, 7));
                                                    SetCellValue(isp, startRow, 8, dataTableImp.Rows[j]["M_Units"].ToString());
                                                    isp.AddMergedRegion(new CellRangeAddress(startRow, startRow, 8, 9));
                                                }
                                                                                              
                                            }
                                            catch 
                                            {
                                                continue;
                                            }
                                         

                                        }
                                        startRow = startRow + 1;

                                    }
                                }

                            }         
                        }                    
                    }
                    // ODU sheets follow the same steps as the IDU loop. Only the template name,
                    // the sheet suffix and the software logo anchor (column 1, row 2 to column 2,
                    // row 5) differ.
                    foreach (var item in ODUDataTable.Keys)
                    {
                        int startRow = 5;
                        if (ODUDataTable[item] != null)
                        {
                            ISheet sheetODU = wk.CloneSheet(wk.GetSheetIndex("ODUParams"));
                            //设置水印图片
                            SetLogo(wk, sheetODU, companyPic, true, 0, 0, 1, 1, 1, 1, 2, 3);//左上角 company Logo
                            SetLogo(wk, sheetODU, softwarePic, false, 0, 0, 1, 1, 1, 2, 2, 5);//左上角 current Logo

                            int sheetODUIndex = wk.GetSheetIndex(sheetODU);
                            wk.SetSheetName(sheetODUIndex, item + "_ODU_Specifications");


                            ISheet odu = wk.GetSheetAt(sheetODUIndex);
                            var list = ODUDataTable[item];
                            if (list.Count > 0)
                            {
                                for (int i = 0; i < list.Count; i += 2)
                                {
                                    var dataTableMetric = list[i];
                                    DataTable dataTableImp = null;
                                    if (i + 1 < list.Count)
                                    {
                                        dataTableImp = list[i + 1];
                                    }

                                    // The same block rule as the IDU sheets: the first pair starts
                                    // at row 6, and later pairs insert a row-5-styled row and skip
                                    // ahead two rows.
                                    if (startRow > 7)
                                    {
                                        IRow SourceRow = odu.GetRow(5);
                                        MyInsertRow(odu, startRow + 1, 1, SourceRow);
                                        startRow = startRow + 1;
                                        startRow = startRow + 1;
                                    }
                                    else
                                    {
                                        startRow = startRow + 1;
                                    }
                                    for (int j = 0; j < dataTableMetric.Rows.Count; j++)
                                    {
                                        string name = dataTableMetric.Rows[j]["Name"].ToString();
                                        if (name == string.Empty)
                                        {
                                            continue;
                                        }
                                        if (startRow > 7)
                                        {
                                            IRow SourceRow = odu.GetRow(6);
                                            MyInsertRow(odu, startRow, 1, SourceRow);
                                        }
                                        SetCellValue(odu, startRow, 1, name);
                                        if (dataTableMetric.Rows[j]["IsUnits"].ToString().Contains("True"))
                                        {
                                            SetCellValue(odu, startRow, 2, dataTableMetric.Rows[j]["M_Values"].ToString());
                                            SetCellValue(odu, startRow, 3, dataTableMetric.Rows[j]["M_Units"].ToString());
                                            SetCellValue(odu, startRow, 4, dataTableMetric.Rows[j]["I_Values"].ToString());
                                            SetCellValue(odu, startRow, 5, dataTableMetric.Rows[j]["I_Units"].ToString());
                                        }
                                        else
                                        {
                                            SetCellValue(odu, startRow, 2, dataTableMetric.Rows[j]["M_Values"].ToString());
                                            odu.AddMergedRegion(new CellRangeAddress(startRow, startRow, 2, 3));
                                            SetCellValue(odu, startRow, 4, dataTableMetric.Rows[j]["M_Units"].ToString());
                                            odu.AddMergedRegion(new CellRangeAddress(startRow, startRow, 4, 5));
                            
                                        }

                                        // As on the IDU sheets, a failure on the paired ODU row
                                        // moves on to the next j without advancing startRow.
                                        if (dataTableImp != null)
                                        {
                                            try
                                            {
                                                if (dataTableImp.Rows[j]["IsUnits"].ToString().Contains("True"))
                                                {
                                                    SetCellValue(odu, startRow, 6, dataTableImp.Rows[j]["M_Values"].ToString());
                                                    SetCellValue(odu, startRow, 7, dataTableImp.Rows[j]["M_Units"].ToString());
                                                    SetCellValue(odu, startRow, 8, dataTableImp.Rows[j]["I_Values"].ToString());
                                                    SetCellValue(odu, startRow, 9, dataTableImp.Rows[j]["I_Units"].ToString());
                                                }
                                                else
                                                {
                                                    SetCellValue(odu, startRow, 6, dataTableImp.Rows[j]["M_Values"].ToString());
                                                    odu.AddMergedRegion(new CellRangeAddress(startRow, startRow, 6, 7));
                                                    SetCellValue(odu, startRow, 8, dataTableImp.Rows[j]["M_Units"].ToString());
                                                    odu.AddMergedRegion(new CellRangeAddress(startRow, startRow, 8, 9));
                                                }
                                            }
                                            catch
                                            {
                                                continue;
                                            }
                                        
                                        }
                                        startRow = startRow + 1;

                                    }
                                }
                            }
                        }
                    }
                    // The templates are removed only after every clone exists, since each clone is
                    // found from them by name.
                    wk.RemoveSheetAt(wk.GetSheetIndex("IDUParams"));
                    wk.RemoveSheetAt(wk.GetSheetIndex("ODUParams"));
                    // File.Create overwrites any existing file at FileName. The write happens
                    // inside the try, so a failure here is also only logged.
                    using (FileStream fileStream = File.Create(FileName))
                    {
                        wk.Write(fileStream);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the method returns normally whether or
                // not the file was written.
                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, ex);
            }
        }

        /// <summary>
        /// 输出配管1至excel
        /// </summary>
        private static void OutputPiping1Toexcel(VRFSelector.ViewModel.Model.ReportModel.Piping piping, ISheet sheetPiping, int iAddRow, int iStartPiping)
        {
            // Writes the limits table starting three rows below the line-pipe list, then the limit
            // text, then the pipe totals and branch tables. The template positions of those tables
            // are offset by iAddRow, the number of rows inserted into the line-pipe list.
            PreferenceUnits pu = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            int irow = ExcelReportvalue.pipestartRow;
            int ipipingrow = 0;

            SetCellValue(sheetPiping, iStartPiping + 3, ExcelReportvalue.LimitedLengthCol, pu.LengthUnitStr);
            SetCellValue(sheetPiping, iStartPiping + 3, ExcelReportvalue.ActualLengthCol, pu.LengthUnitStr);

            // Allowed values go in LimitedLengthCol and actual values in ActualLengthCol, from
            // iStartPiping + 4 to + 13. With three line pipes starting at row R, iStartPiping is R
            // + 3, the unit row is R + 6, and the values fill R + 7 through R + 16.
            SetCellValue(sheetPiping, iStartPiping + 4, ExcelReportvalue.LimitedLengthCol, piping.TotalPipeLength);
            SetCellValue(sheetPiping, iStartPiping + 5, ExcelReportvalue.LimitedLengthCol, piping.Ouds_Idus_ActualLength);
            SetCellValue(sheetPiping, iStartPiping + 6, ExcelReportvalue.LimitedLengthCol, piping.Ouds_Idus_EquivalentLength);
            SetCellValue(sheetPiping, iStartPiping + 7, ExcelReportvalue.LimitedLengthCol, piping.Idus_PipeLength);
            SetCellValue(sheetPiping, iStartPiping + 8, ExcelReportvalue.LimitedLengthCol, piping.FirstBranch_IdusPipeLength);
            SetCellValue(sheetPiping, iStartPiping + 9, ExcelReportvalue.LimitedLengthCol, piping.Odus_Idus_Upper);
            SetCellValue(sheetPiping, iStartPiping + 10, ExcelReportvalue.LimitedLengthCol, piping.Odus_Idus_Lower);
            SetCellValue(sheetPiping, iStartPiping + 11, ExcelReportvalue.LimitedLengthCol, piping.Idus_Gap);
            SetCellValue(sheetPiping, iStartPiping + 12, ExcelReportvalue.LimitedLengthCol, piping.MainPipeLength);
            SetCellValue(sheetPiping, iStartPiping + 13, ExcelReportvalue.LimitedLengthCol, piping.Idus_BranchPipeLength);

            SetCellValue(sheetPiping, iStartPiping + 4, ExcelReportvalue.ActualLengthCol, piping.TotalLenth);
            SetCellValue(sheetPiping, iStartPiping + 5, ExcelReportvalue.ActualLengthCol, piping.MaxOdusToidus_T);
            SetCellValue(sheetPiping, iStartPiping + 6, ExcelReportvalue.ActualLengthCol, piping.MaxOdusToidus_F);
            SetCellValue(sheetPiping, iStartPiping + 7, ExcelReportvalue.ActualLengthCol, piping.MaxLenth_M);
            SetCellValue(sheetPiping, iStartPiping + 8, ExcelReportvalue.ActualLengthCol, piping.MaxLenth_H);

            SetCellValue(sheetPiping, iStartPiping + 9, ExcelReportvalue.ActualLengthCol, piping.MaxFallHeight_Up);
            SetCellValue(sheetPiping, iStartPiping + 10, ExcelReportvalue.ActualLengthCol, piping.MaxFallHeight_Down);
            SetCellValue(sheetPiping, iStartPiping + 11, ExcelReportvalue.ActualLengthCol, piping.idusFallHeight);
            SetCellValue(sheetPiping, iStartPiping + 12, ExcelReportvalue.ActualLengthCol, piping.FirstBranchLength);
            SetCellValue(sheetPiping, iStartPiping + 13, ExcelReportvalue.ActualLengthCol, piping.dMaxLengthBetweenIdacAndBranch);

            string strPipingLimit = LanguageHelper.GetControlLanguage("W12090");

            int pipeSysType = (int)piping.PipeSysType;
            // PipeSysType values 3 through 9 keep only the W12090 text. Any other value appends
            // the texts for keys W12201 to W12205, each on a new line in the same cell at
            // iStartPiping + 14.
            if (pipeSysType < 3 || pipeSysType > 9)
            {
                strPipingLimit += "\n" + LanguageHelper.GetControlLanguage("W12201");
                strPipingLimit += "\n" + LanguageHelper.GetControlLanguage("W12202");
                strPipingLimit += "\n" + LanguageHelper.GetControlLanguage("W12203");
                strPipingLimit += "\n" + LanguageHelper.GetControlLanguage("W12204");
                strPipingLimit += "\n" + LanguageHelper.GetControlLanguage("W12205");
            }
        
            SetCellValue(sheetPiping, iStartPiping + 14, 1, strPipingLimit);
            
            // iAddRow is a copy passed by value, so raising it by one only shifts this method's
            // positions. The unit row becomes pipestartRow + ilinepiping_rows, and the first
            // main-table row is the row below it.
            iAddRow = iAddRow + 1;
            SetCellValue(sheetPiping, irow + iAddRow - 1, 1, pu.PipeDimensionUnitStr);
            SetCellValue(sheetPiping, irow + iAddRow - 1, 2, pu.LengthUnitStr);
            SetCellValue(sheetPiping, irow + iAddRow - 1, 4, pu.PipeDimensionUnitStr);


            int maintbl = irow + iAddRow;

            foreach (TotalPipe item in piping.TotalPiping)
            {
                // The first TotalPipe writes into the existing row. Each later one copies the row
                // above, and ipipingrow counts these rows so the branch table can be pushed down
                // by the same amount.
                if (maintbl > irow + iAddRow)
                {
                    IRow SourceRow = sheetPiping.GetRow(maintbl - 1);
                    MyInsertRow(sheetPiping, maintbl, 1, SourceRow);
                    ipipingrow++;
                }

                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.pipediaCol, item.PipediaCol);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.totalLenthCol, item.Length);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.NumbersCol, item.Elbows);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.ThicknessCol, item.Thickness);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.PipingType, item.PipingType);
                maintbl++;
            }

            // Branch rows start at StartBranchRow shifted by both the line-pipe insertions and the
            // main-table insertions made just above. Each entry's int count is written as text.
            int brachbl = ExcelReportvalue.StartBranchRow + iAddRow + ipipingrow;
            foreach (KeyValuePair<string, int> item in piping.Branch)
            {
                if (brachbl > ExcelReportvalue.StartBranchRow + iAddRow + ipipingrow)
                {
                    IRow SourceRow = sheetPiping.GetRow(brachbl - 1);
                    MyInsertRow(sheetPiping, brachbl, 1, SourceRow);
                    ipipingrow++;
                }

                SetCellValue(sheetPiping, brachbl, ExcelReportvalue.pipediaCol, item.Key);
                SetCellValue(sheetPiping, brachbl, ExcelReportvalue.totalLenthCol, item.Value.ToString());
                brachbl++;
            }
        }

        /// <summary>
        /// 输出配管2至excel
        /// </summary>
        private static void OutputPiping2Toexcel(VRFSelector.ViewModel.Model.ReportModel.Piping2 piping, ISheet sheetPiping, int iAddRow, int iStartPiping)
        {
            // Same structure as the Piping1 writer, with a different set of limits from
            // iStartPiping + 4 to + 14 and no text row. Its unit row pipestartRow + iAddRow and
            // main table one row lower match the positions Piping1 reaches by incrementing
            // iAddRow.
            PreferenceUnits pu = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            int irow = ExcelReportvalue.pipestartRow;
            int ipipingrow = 0;

            SetCellValue(sheetPiping, iStartPiping + 3, ExcelReportvalue.LimitedLengthCol, pu.LengthUnitStr);
            SetCellValue(sheetPiping, iStartPiping + 3, ExcelReportvalue.ActualLengthCol, pu.LengthUnitStr);

            SetCellValue(sheetPiping, iStartPiping + 4, ExcelReportvalue.LimitedLengthCol, piping.iTlength_str);
            SetCellValue(sheetPiping, iStartPiping + 5, ExcelReportvalue.LimitedLengthCol, piping.Ouds_Idus_ActualLength);
            SetCellValue(sheetPiping, iStartPiping + 6, ExcelReportvalue.LimitedLengthCol, piping.Ouds_Idus_EquivalentLength);

            SetCellValue(sheetPiping, iStartPiping + 7, ExcelReportvalue.LimitedLengthCol, piping.len_Odus_Translator);
            SetCellValue(sheetPiping, iStartPiping + 8, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Odus_Translator);
            SetCellValue(sheetPiping, iStartPiping + 9, ExcelReportvalue.LimitedLengthCol, piping.len_Translator_waterTank);
            SetCellValue(sheetPiping, iStartPiping + 10, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Translator_waterTank);

            SetCellValue(sheetPiping, iStartPiping + 11, ExcelReportvalue.LimitedLengthCol, piping.firtBrach_LastIdus);
            SetCellValue(sheetPiping, iStartPiping + 12, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Up_Idus_Odus);
            SetCellValue(sheetPiping, iStartPiping + 13, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Down_Idus_Odus);
            SetCellValue(sheetPiping, iStartPiping + 14, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Up_Idus_Idus);

            SetCellValue(sheetPiping, iStartPiping + 4, ExcelReportvalue.ActualLengthCol, piping.TotalLenth);
            SetCellValue(sheetPiping, iStartPiping + 5, ExcelReportvalue.ActualLengthCol, piping.MaxOdusToidus_T);
            SetCellValue(sheetPiping, iStartPiping + 6, ExcelReportvalue.ActualLengthCol, piping.MaxOdusToidus_F);

            SetCellValue(sheetPiping, iStartPiping + 7, ExcelReportvalue.ActualLengthCol, piping.dFirstLength);
            SetCellValue(sheetPiping, iStartPiping + 8, ExcelReportvalue.ActualLengthCol, piping.FallHOdusToTranOrGen);
            SetCellValue(sheetPiping, iStartPiping + 9, ExcelReportvalue.ActualLengthCol, piping.WaterTankLength);
            SetCellValue(sheetPiping, iStartPiping + 10, ExcelReportvalue.ActualLengthCol, piping.FallHTranOrGenToWtank);

            SetCellValue(sheetPiping, iStartPiping + 11, ExcelReportvalue.ActualLengthCol, piping.LenFmFirstBrchToIdus);
            SetCellValue(sheetPiping, iStartPiping + 12, ExcelReportvalue.ActualLengthCol, piping.MaxFallHeight_Up);
            SetCellValue(sheetPiping, iStartPiping + 13, ExcelReportvalue.ActualLengthCol, piping.MaxFallHeight_Down);
            SetCellValue(sheetPiping, iStartPiping + 14, ExcelReportvalue.ActualLengthCol, piping.idusFallHeight);

            SetCellValue(sheetPiping, irow + iAddRow, 1, pu.PipeDimensionUnitStr);
            SetCellValue(sheetPiping, irow + iAddRow, 2, pu.LengthUnitStr);
            SetCellValue(sheetPiping, irow + iAddRow, 4, pu.PipeDimensionUnitStr);

            int maintbl = irow + 1 + iAddRow;

            foreach (TotalPipe item in piping.TotalPiping)
            {
                // As in Piping1, only entries after the first insert, each copying the row above
                // and counted in ipipingrow.
                if (maintbl > irow + 1 + iAddRow)
                {
                    IRow SourceRow = sheetPiping.GetRow(maintbl - 1);
                    MyInsertRow(sheetPiping, maintbl, 1, SourceRow);
                    ipipingrow++;
                }

                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.pipediaCol, item.PipediaCol);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.totalLenthCol, item.Length);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.NumbersCol, item.Elbows);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.ThicknessCol, item.Thickness);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.PipingType, item.PipingType);

                maintbl++;
            }

            // The branch table starts one row below StartBranchRow plus both offsets, consistent
            // with this variant's one-row-lower main table.
            int brachbl = ExcelReportvalue.StartBranchRow + 1 + iAddRow + ipipingrow;
            foreach (KeyValuePair<string, int> item in piping.Branch)
            {
                if (brachbl > ExcelReportvalue.StartBranchRow + 1 + iAddRow + ipipingrow)
                {
                    IRow SourceRow = sheetPiping.GetRow(brachbl - 1);
                    MyInsertRow(sheetPiping, brachbl, 1, SourceRow);
                    ipipingrow++;
                }

                SetCellValue(sheetPiping, brachbl, ExcelReportvalue.pipediaCol, item.Key);
                SetCellValue(sheetPiping, brachbl, ExcelReportvalue.totalLenthCol, item.Value.ToString());
                brachbl++;
            }
        }

        /// <summary>
        /// 输出配管3至excel
        /// </summary>
        private static void OutputPiping3Toexcel(VRFSelector.ViewModel.Model.ReportModel.Piping3 piping, ISheet sheetPiping, int iAddRow, int iStartPiping)
        {
            // This variant's template rows sit two lower: irow is pipestartRow + 2, so the unit
            // row is pipestartRow + 1 + iAddRow and the main table starts at pipestartRow + 2 +
            // iAddRow. Its limits span iStartPiping + 4 to + 15.
            PreferenceUnits pu = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            int irow = ExcelReportvalue.pipestartRow + 2;
            int ipipingrow = 0;

            SetCellValue(sheetPiping, iStartPiping + 3, ExcelReportvalue.LimitedLengthCol, pu.LengthUnitStr);
            SetCellValue(sheetPiping, iStartPiping + 3, ExcelReportvalue.ActualLengthCol, pu.LengthUnitStr);

            SetCellValue(sheetPiping, iStartPiping + 4, ExcelReportvalue.LimitedLengthCol, piping.iTlength_str);
            SetCellValue(sheetPiping, iStartPiping + 5, ExcelReportvalue.LimitedLengthCol, piping.Ouds_Idus_ActualLength);
            SetCellValue(sheetPiping, iStartPiping + 6, ExcelReportvalue.LimitedLengthCol, piping.Ouds_Idus_EquivalentLength);


            SetCellValue(sheetPiping, iStartPiping + 7, ExcelReportvalue.LimitedLengthCol, piping.firtBrach_LastIdus);
            SetCellValue(sheetPiping, iStartPiping + 8, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Up_Idus_Odus);
            SetCellValue(sheetPiping, iStartPiping + 9, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Down_Idus_Odus);
            SetCellValue(sheetPiping, iStartPiping + 10, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Up_Idus_Idus);


            SetCellValue(sheetPiping, iStartPiping + 11, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Odus_Generator);
            SetCellValue(sheetPiping, iStartPiping + 12, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Generator_waterTank);
            SetCellValue(sheetPiping, iStartPiping + 13, ExcelReportvalue.LimitedLengthCol, piping.len_Odus_Generator);
            SetCellValue(sheetPiping, iStartPiping + 14, ExcelReportvalue.LimitedLengthCol, piping.len_Generator_waterTank);
            SetCellValue(sheetPiping, iStartPiping + 15, ExcelReportvalue.LimitedLengthCol, piping.len_fistBrch_Generator);

            SetCellValue(sheetPiping, iStartPiping + 4, ExcelReportvalue.ActualLengthCol, piping.TotalLenth);
            SetCellValue(sheetPiping, iStartPiping + 5, ExcelReportvalue.ActualLengthCol, piping.MaxOdusToidus_T);
            SetCellValue(sheetPiping, iStartPiping + 6, ExcelReportvalue.ActualLengthCol, piping.MaxOdusToidus_F);

            SetCellValue(sheetPiping, iStartPiping + 7, ExcelReportvalue.ActualLengthCol, piping.LenFmFirstBrchToIdus);
            SetCellValue(sheetPiping, iStartPiping + 8, ExcelReportvalue.ActualLengthCol, piping.MaxFallHeight_Up);
            SetCellValue(sheetPiping, iStartPiping + 9, ExcelReportvalue.ActualLengthCol, piping.MaxFallHeight_Down);
            SetCellValue(sheetPiping, iStartPiping + 10, ExcelReportvalue.ActualLengthCol, piping.idusFallHeight);

            SetCellValue(sheetPiping, iStartPiping + 11, ExcelReportvalue.ActualLengthCol, piping.FallHOdusToTranOrGen);
            SetCellValue(sheetPiping, iStartPiping + 12, ExcelReportvalue.ActualLengthCol, piping.FallHTranOrGenToWtank);
            SetCellValue(sheetPiping, iStartPiping + 13, ExcelReportvalue.ActualLengthCol, piping.LenFmOdusToGenor);
            SetCellValue(sheetPiping, iStartPiping + 14, ExcelReportvalue.ActualLengthCol, piping.WaterTankLength);
            SetCellValue(sheetPiping, iStartPiping + 15, ExcelReportvalue.ActualLengthCol, piping.LenFrmGatorToFstBrnch);

            SetCellValue(sheetPiping, irow + iAddRow - 1, 1, pu.PipeDimensionUnitStr);
            SetCellValue(sheetPiping, irow + iAddRow - 1, 2, pu.LengthUnitStr);
            SetCellValue(sheetPiping, irow + iAddRow - 1, 4, pu.PipeDimensionUnitStr);

            int maintbl = irow + iAddRow + ipipingrow;

            foreach (TotalPipe item in piping.TotalPiping)
            {
                // After the first entry, ipipingrow rises in step with maintbl, so the comparison
                // holds for every later entry, and each one copies the row above.
                if (maintbl > irow + iAddRow + ipipingrow)
                {
                    IRow SourceRow = sheetPiping.GetRow(maintbl - 1);
                    MyInsertRow(sheetPiping, maintbl, 1, SourceRow);
                    ipipingrow++;
                }

                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.pipediaCol, item.PipediaCol);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.totalLenthCol, item.Length);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.NumbersCol, item.Elbows);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.ThicknessCol, item.Thickness);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.PipingType, item.PipingType);

                maintbl++;
            }

            // The branch table is placed relative to irow, five rows below the main table's
            // template start, rather than from StartBranchRow as in the Piping1 and Piping2
            // writers.
            int brachbl = irow + 5 + iAddRow + ipipingrow;
            foreach (KeyValuePair<string, int> item in piping.Branch)
            {
                if (brachbl > irow + 5 + iAddRow + ipipingrow)
                {
                    IRow SourceRow = sheetPiping.GetRow(brachbl - 1);
                    MyInsertRow(sheetPiping, brachbl, 1, SourceRow);
                    ipipingrow++;
                }

                SetCellValue(sheetPiping, brachbl, ExcelReportvalue.pipediaCol, item.Key);
                SetCellValue(sheetPiping, brachbl, ExcelReportvalue.totalLenthCol, item.Value.ToString());
                brachbl++;
            }
        }

        /// <summary>
        /// 输出配管4至excel
        /// </summary>
        private static void OutputPiping4Toexcel(VRFSelector.ViewModel.Model.ReportModel.Piping4 piping, ISheet sheetPiping, int iAddRow, int iStartPiping)
        {
            // This variant's template rows sit three lower: irow is pipestartRow + 3, with the
            // unit row at irow + iAddRow and the main table one row below. Its limits span
            // iStartPiping + 4 to + 17.
            PreferenceUnits pu = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            int irow = ExcelReportvalue.pipestartRow + 3;
            int ipipingrow = 0;

            SetCellValue(sheetPiping, iStartPiping + 3, ExcelReportvalue.LimitedLengthCol, pu.LengthUnitStr);
            SetCellValue(sheetPiping, iStartPiping + 3, ExcelReportvalue.ActualLengthCol, pu.LengthUnitStr);

            SetCellValue(sheetPiping, iStartPiping + 4, ExcelReportvalue.LimitedLengthCol, piping.iTlength_str);
            SetCellValue(sheetPiping, iStartPiping + 5, ExcelReportvalue.LimitedLengthCol, piping.Ouds_Idus_ActualLength);
            SetCellValue(sheetPiping, iStartPiping + 6, ExcelReportvalue.LimitedLengthCol, piping.Ouds_Idus_EquivalentLength);

            SetCellValue(sheetPiping, iStartPiping + 7, ExcelReportvalue.LimitedLengthCol, piping.len_farIdus_CloseIdus);
            SetCellValue(sheetPiping, iStartPiping + 8, ExcelReportvalue.LimitedLengthCol, piping.len_firtBrach_LastIdus);
            SetCellValue(sheetPiping, iStartPiping + 9, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Up_Idus_Odus);
            SetCellValue(sheetPiping, iStartPiping + 10, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Down_Idus_Odus);

            SetCellValue(sheetPiping, iStartPiping + 11, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Odus_Generator);
            SetCellValue(sheetPiping, iStartPiping + 12, ExcelReportvalue.LimitedLengthCol, piping.fallHei_Up_Idus_Idus);
            SetCellValue(sheetPiping, iStartPiping + 13, ExcelReportvalue.LimitedLengthCol, piping.len_first);
            SetCellValue(sheetPiping, iStartPiping + 14, ExcelReportvalue.LimitedLengthCol, piping.len_idus_closeBranch);
            SetCellValue(sheetPiping, iStartPiping + 15, ExcelReportvalue.LimitedLengthCol, piping.lenRefrigt_Odus_Generator);
            SetCellValue(sheetPiping, iStartPiping + 16, ExcelReportvalue.LimitedLengthCol, piping.AllGeneratorPipeLength);
            SetCellValue(sheetPiping, iStartPiping + 17, ExcelReportvalue.LimitedLengthCol, piping.len_Generator_waterTank);


            SetCellValue(sheetPiping, iStartPiping + 4, ExcelReportvalue.ActualLengthCol, piping.TotalLenth);
            SetCellValue(sheetPiping, iStartPiping + 5, ExcelReportvalue.ActualLengthCol, piping.MaxOdusToidus_T);
            SetCellValue(sheetPiping, iStartPiping + 6, ExcelReportvalue.ActualLengthCol, piping.MaxOdusToidus_F);

            SetCellValue(sheetPiping, iStartPiping + 7, ExcelReportvalue.ActualLengthCol, piping.IdusLengthGap);
            SetCellValue(sheetPiping, iStartPiping + 8, ExcelReportvalue.ActualLengthCol, piping.LenFmFirstBrchToIdus);
            SetCellValue(sheetPiping, iStartPiping + 9, ExcelReportvalue.ActualLengthCol, piping.MaxFallHeight_Up);
            SetCellValue(sheetPiping, iStartPiping + 10, ExcelReportvalue.ActualLengthCol, piping.MaxFallHeight_Down);

            SetCellValue(sheetPiping, iStartPiping + 11, ExcelReportvalue.ActualLengthCol, piping.FallHOdusToTranOrGen);
            SetCellValue(sheetPiping, iStartPiping + 12, ExcelReportvalue.ActualLengthCol, piping.idusFallHeight);
            SetCellValue(sheetPiping, iStartPiping + 13, ExcelReportvalue.ActualLengthCol, piping.dFirstLength);

            SetCellValue(sheetPiping, iStartPiping + 14, ExcelReportvalue.ActualLengthCol, piping.dMaxLengthBetweenIdacAndBranch);
            SetCellValue(sheetPiping, iStartPiping + 15, ExcelReportvalue.ActualLengthCol, piping.MaxRefrigtOdusToGen_HWat);
            SetCellValue(sheetPiping, iStartPiping + 16, ExcelReportvalue.ActualLengthCol, piping.AllGeneratorLen);
            SetCellValue(sheetPiping, iStartPiping + 17, ExcelReportvalue.ActualLengthCol, piping.WaterTankLength);

            SetCellValue(sheetPiping, irow + iAddRow, 1, pu.PipeDimensionUnitStr);
            SetCellValue(sheetPiping, irow + iAddRow, 2, pu.LengthUnitStr);
            SetCellValue(sheetPiping, irow + iAddRow, 4, pu.PipeDimensionUnitStr);

            int maintbl = irow + 1 + ipipingrow + iAddRow;

            foreach (TotalPipe item in piping.TotalPiping)
            {
                // Here maintbl starts one row above the compared value, so the test is already
                // true for the first entry. Every TotalPipe entry, the first included, inserts a
                // row copying the row above, so two entries leave ipipingrow at 2.
                if (maintbl > irow + ipipingrow + iAddRow)
                {
                    IRow SourceRow = sheetPiping.GetRow(maintbl - 1);
                    MyInsertRow(sheetPiping, maintbl, 1, SourceRow);
                    ipipingrow++;
                }

                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.pipediaCol, item.PipediaCol);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.totalLenthCol, item.Length);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.NumbersCol, item.Elbows);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.ThicknessCol, item.Thickness);
                SetCellValue(sheetPiping, maintbl, ExcelReportvalue.PipingType, item.PipingType);

                maintbl++;
            }

            // The branch table starts six rows below irow, after all main-table insertions, and
            // keeps the usual first-entry-in-place rule.
            int brachbl = irow + 6 + iAddRow + ipipingrow;
            foreach (KeyValuePair<string, int> item in piping.Branch)
            {
                if (brachbl > irow + 6 + iAddRow + ipipingrow)
                {
                    IRow SourceRow = sheetPiping.GetRow(brachbl - 1);
                    MyInsertRow(sheetPiping, brachbl, 1, SourceRow);
                    ipipingrow++;
                }

                SetCellValue(sheetPiping, brachbl, ExcelReportvalue.pipediaCol, item.Key);
                SetCellValue(sheetPiping, brachbl, ExcelReportvalue.totalLenthCol, item.Value.ToString());
                brachbl++;
            }
        }


        /// <summary>
        /// 设置水印图片
        /// </summary>
        /// <param name="bResize">是否根据图片原始大小设置图片大小；该项设置为true时，后面的四个坐标（左上角和右下角）应写为0，0，0，0</param>
        /// <param name="id1x">插入图片 左边相对于左上角所在列的 x坐标（x坐标位于一个单元格内某个位置相对于单元格左边界的像素值）</param>
        /// <param name="id1y">插入图片的 上边相对于左上角所在行的 y坐标（y坐标位于一个单元格内某个位置相对于单元格上边界的像素值）</param>
        /// <param name="id2x">插入图片 右边相对于右下角所在列的 x坐标（x坐标位于一个单元格内某个位置相对于单元格左边界的像素值）</param>
        /// <param name="id2y">插入图片 下边相对于右下角所在行的 y坐标（y坐标位于一个单元格内某个位置相对于单元格上边界的像素值）</param>
        /// <param name="icol1">图片位于的左上角处 列的序号（调整某单元格的列宽，可以观察到该列的下标）</param>
        /// <param name="irow1">图片位于的左上角处 行的序号（调整某单元格的行宽，可以观察到该行的下标）</param>
        /// <param name="icol2">图片位于的右下角处 列的序号（调整某单元格的列宽，可以观察到该列的下标）</param>
        /// <param name="irow2">图片位于的右下角处 行的序号（调整某单元格的行宽，可以观察到该行的下标）</param>
        private static void SetLogo(IWorkbook wk, ISheet sheet, string pic, bool bResize, int id1x, int id1y, int id2x, int id2y, int icol1, int irow1, int icol2, int irow2)
        {
            // Reads the image file, adds it to the workbook as JPEG and places it on the sheet's
            // drawing layer in the box set by the cell and offset coordinates. With bResize,
            // Resize recomputes the far corner from the image's native size, so only the top-left
            // cell matters. Without it, the picture fills the given box. A missing file makes
            // ReadAllBytes throw.
            byte[] bytes = System.IO.File.ReadAllBytes(pic);
            int pictureIdx = wk.AddPicture(bytes, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheet.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new HSSFClientAnchor(id1x, id1y, id2x, id2y, icol1, irow1, icol2, irow2);
            HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            //设置excel水印图片的大小
            if (bResize)
            {
                pict.Resize();
            }
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="sheet">工作表</param>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="strValue">待插入内容</param>
        private static void SetCellValue(ISheet sheet, int row, int column, string strValue)
        {
            // Gets or creates the row and the cell, then writes the text with every "#VALUE!"
            // replaced by "/". The value is always stored as a string cell value, and strValue
            // must not be null, because Replace is called on it.
            IRow rowObj = sheet.GetRow(row);
            if (rowObj == null)
            {
                rowObj = sheet.CreateRow(row);
            }
            ICell cell = GetCell(rowObj, column);
            cell.SetCellValue(strValue.Replace("#VALUE!", "/"));
        }

        /// <summary>
        /// 确认单元格存在
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        private static ICell GetCell(IRow row, int column)
        {
            // An existing cell is returned unchanged with its template style. A missing cell is
            // created with CellType.String.
            ICell cell = row.GetCell(column);
            if (cell == null)
            {
                cell = row.CreateCell(column, CellType.String);
            }
            return cell;
        }

        /// <summary>
        /// 新插入一行
        /// </summary>
        /// <param name="sheet">工作表</param>
        /// <param name="SourceRow">源行</param>
        /// <param name="insertRow">插入哪里增加-想插入行索引：从第insertRow行下增加</param>
        /// <param name="rowCount">增加行数</param>
        private static void MyInsertRow(ISheet sheet, int insertRow, int rowCount, IRow SourceRow)
        {
            //把sheet中指定行之后的所有行都向下移动rowCount行
            sheet.ShiftRows(insertRow, sheet.LastRowNum, rowCount, true, false);
         
            #region 插入新行
            //此处修改：需要设置多个循环插入行，减1即可，不然会自动复制前一行
            for (int i = insertRow; i < insertRow + rowCount-1; i++)
            {
                //用来新增行的行对象
                IRow rowNew = null;
                //用来复制源的单元格对象
                ICell cellResource = null;
                //用来复制新增的单元格对象
                ICell cellNew = null;
                //新增行对象插入到插入行下一行
                rowNew = sheet.CreateRow(i + 1);
           
                //开始遍历插入行 为每一列赋值
                for (int j = SourceRow.FirstCellNum; j < SourceRow.LastCellNum; j++)
                {
                    //获取源行第J列单元格对象
                    cellResource = SourceRow.GetCell(j);
                    // This loop runs only when rowCount is above 1, and every call in this class
                    // passes 1. Any extra rows would go below insertRow with the source row's
                    // styles and cell types, but no values.
                    if (cellResource == null)
                    {
                        continue;
                    }
                    //创建新单元格 列置为J
                    cellNew = rowNew.CreateCell(j);
                    //源单元格样式 赋值到 新单元格样式
                    cellNew.CellStyle = cellResource.CellStyle;
                    //设置单元格类型和源单元格相同
                    cellNew.SetCellType(cellResource.CellType);
                }
            }
            #endregion

            #region 创建本行
            //创建本行对象
            IRow rowFirst = sheet.GetRow(insertRow);
            // ShiftRows has already moved every row from insertRow to the last row down by
            // rowCount, keeping row heights. Here the row at insertRow gets one cell per non-null
            // source cell, with the same style and cell type but no value. Merged regions are not
            // copied, which is why callers add merges themselves.
            ICell cellSrc = null;
            ICell cellNew1 = null;
            //从源行第一列开始
            for (int j = SourceRow.FirstCellNum; j < SourceRow.LastCellNum; j++)
            {
                cellSrc = SourceRow.GetCell(j);
                if (cellSrc == null)
                {
                    continue;
                }
                cellNew1 = rowFirst.CreateCell(j);
                cellNew1.CellStyle = cellSrc.CellStyle;
                cellNew1.SetCellType(cellSrc.CellType);
            }
            #endregion
        }

        /// <summary>
        /// 边框设置 
        /// </summary>
        private static void SetCellBord(ISheet sheet, int row, int column, ICellStyle iStyle, IFont font)
        {
            // Applies thin borders on all four sides and a 9-point Arial font by changing the
            // passed style and font objects themselves. Every cell already using that style or
            // font therefore changes as well.
            IRow rowIns = sheet.GetRow(row);
            if (rowIns == null)
            {
                rowIns = sheet.CreateRow(row);
            }
            ICell cell = GetCell(rowIns, column);
            ICellStyle cs = iStyle;
            cs.BorderBottom = BorderStyle.Thin;
            cs.BorderLeft = BorderStyle.Thin;
            cs.BorderRight = BorderStyle.Thin;
            cs.BorderTop = BorderStyle.Thin;
            IFont f = font;
            f.FontHeightInPoints = 9;
            f.FontName = "Arial";
            cs.SetFont(f);
            cell.CellStyle = cs;
        }

        /// <summary>
        ///  把Excel转化为PDF
        /// </summary>
        /// <param name="sourcePath">xls位置</param>
        /// <param name="targetPath">PDF保存位置</param>
        private static bool ExcelConvertPDF(string sourcePath, string targetPath)
        {
            // Starts Excel through COM interop and opens sourcePath. It exports the workbook to
            // targetPath as a standard-quality PDF, including document properties and respecting
            // print areas. It returns true only when the export completed without an exception.
            bool result;

            Microsoft.Office.Interop.Excel.XlFixedFormatType targetType = Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF;
            object missing = System.Type.Missing;
            Microsoft.Office.Interop.Excel.Application application = null;
            Microsoft.Office.Interop.Excel.Workbook workBook = null;

            try
            {
                application = new Microsoft.Office.Interop.Excel.ApplicationClass();
                object target = targetPath;
                object type = targetType;
                workBook = application.Workbooks.Open(sourcePath, missing, missing, missing, missing, missing,
                    missing, missing, missing, missing, missing, missing, missing, missing,
                    missing);

                // A null workbook from Open yields false without attempting the export.
                if (workBook != null)
                {
                    workBook.ExportAsFixedFormat(targetType, target, Microsoft.Office.Interop.Excel.XlFixedFormatQuality.xlQualityStandard, true, false, missing, missing, missing, missing);
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception)
            {
                // Any exception, from starting Excel through the export, is reported only as a
                // false result.
                result = false;
            }
            finally
            {
                // Cleanup runs on success and failure alike. The workbook is closed with
                // SaveChanges set to true, Excel is told to quit, and both references are dropped.
                if (workBook != null)
                {
                    workBook.Close(true, missing, missing);
                    workBook = null;
                }
                if (application != null)
                {
                    application.Quit();
                    application = null;
                }
                // Two collect-and-wait rounds let the runtime finalize the COM wrappers, which
                // releases their references so the Excel process can exit.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            return result;
        }
    }
}
