/*
 * Builds the wiring section of a Word report for one system in portrait layout. It inserts a
 * numbered heading and then an 11-column table with two header rows. The body rows follow a fixed
 * order: an optional environment-service row, then outdoor units, indoor units, mode converters
 * and finally generators. Electrical values come from the outdoor and indoor electric-collocate
 * lists, matched per device. Mode-converter values come from the device objects themselves. When
 * wire diameters are hidden by configuration, a small note table follows. The method ends with an
 * empty paragraph.
 */
using System;
using System.Linq;
using Xceed.Words.NET;
using VRFSelector.Common;
using VRFProject;
using System.Data.SqlTypes;
using VRFModel.Enum;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class ExportWord
    {
        /// <summary>
        /// 双系统融合的竖向格式
        /// </summary>
        /// <param name="document"></param>
        /// <param name="reportSys"></param>
        /// <param name="title"></param>
        private static void WriteWiringForPortrait(DocX document, ReportSys reportSys, string title, PreferenceUnits unit, int startTitle = 0)
        {

            OdrDetail odrDetail = reportSys.m_OdrDetails;
            IdrDetail idrDetail = reportSys.m_IdrDetails;
            Wirings wirings = reportSys.m_Wirings;

            //系统电气性能
            Paragraph paragraph = document.InsertParagraph();

            // Heading text is the parent section number, a dot, the subsection number and the
            // localized caption. For example, title "3" with startTitle 2 gives "3.2 " followed by
            // the caption.
            var txt = title + "." + startTitle + " " + LanguageHelper.GetControlLanguage("RT0029");//编码RT0029，系统电气性能
            SetTitleStyle(paragraph, "Heading3", txt, _strFontFamily, 14, _colorSmallTitle);


            // Empty anchor paragraph; the wiring table is inserted directly after it.
            Paragraph paragraphIMLI = document.InsertParagraph();

            bool isEnvService = false;
            // Row count starts at 2 for the two header rows. A basic-unit string containing "+"
            // adds one extra row for the environment-service line. Each device list then adds one
            // row per entry. For example, "A+B" with 2 outdoor units, 5 indoor units, no mode
            // converters and 1 generator gives 3 + 2 + 5 + 1 = 11 rows.
            int row = 2;
            if (odrDetail.m_BasicUnit.Contains("+"))
            {
                isEnvService = true;
                row += 1;
            }

            // The outdoor and indoor lists are counted without a null check, while the converter
            // and generator lists are only counted when present. The loops below must use the same
            // null checks, so that every allocated row is filled.
            row += wirings.m_ODUs.Count;
            row += wirings.m_IDUs.Count;

            if (wirings.m_ModeCvert != null)
            {
                row += wirings.m_ModeCvert.Count;
            }
            if (wirings.m_Generator != null)
            {
                row += wirings.m_Generator.Count;
            }

            Table tableWiring = paragraphIMLI.InsertTableAfterSelf(row, _iFontSizeTxt);
            // Eleven relative widths, one per column; the array length must match the column count
            // used by the cell writes below.
            SetTableStyle(tableWiring, new float[] { 5, 15, 5, 10, 5, 5, 5, 5, 5 ,5, 5}, _tableTotalWidth);
            SetTableBorder(tableWiring);


            // Marking both header rows as table headers lets Word repeat them at the top of each
            // page when the table breaks.
            tableWiring.Rows[0].TableHeader = true;//设置表头有效
            tableWiring.Rows[1].TableHeader = true;//设置表头有效

            // Columns 0–3 and 7–10 span both header rows vertically. Columns 4–6 stay split, so
            // row 1 can hold sub-captions under a shared row-0 caption.
            tableWiring.MergeCellsInColumn(0, 0, 1);
            tableWiring.MergeCellsInColumn(1, 0, 1);
            tableWiring.MergeCellsInColumn(2, 0, 1);
            tableWiring.MergeCellsInColumn(3, 0, 1);
            tableWiring.MergeCellsInColumn(7, 0, 1);
            tableWiring.MergeCellsInColumn(8, 0, 1);
            tableWiring.MergeCellsInColumn(9, 0, 1);
            tableWiring.MergeCellsInColumn(10, 0, 1);

            // Joins row 0 across columns 4 to 6 to form the group caption over the three row-1
            // sub-captions written below.
            TableMergeCells(tableWiring, 0, 4, 6);

            SetCellStyle(tableWiring, 0, 0, LanguageHelper.GetControlLanguage("R0099"),_strFontFamily,9, Alignment.center, VerticalAlignment.Center, true, _colorTable);  //编码R0099，类别
            SetCellStyle(tableWiring, 0, 1, LanguageHelper.GetControlLanguage("R0100"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);   //编码R0100，型号
            SetCellStyle(tableWiring, 0, 2, LanguageHelper.GetControlLanguage("R0003"),_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);      //编码R0003，名称
            SetCellStyle(tableWiring, 0, 3, LanguageHelper.GetControlLanguage("W12029"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);    //编码W12029，电源

            // Unit suffixes come from the caller's preference units, so the headers follow the
            // user's chosen power and wire-diameter units.
            SetCellStyle(tableWiring, 0, 4, LanguageHelper.GetControlLanguage("R0122")+"("+unit.PowerUnitStr+")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);  //编码R0122，制冷
            SetCellStyle(tableWiring, 0, 5, LanguageHelper.GetControlLanguage("R0123")+"(A)", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);    //编码R0123，制热
            SetCellStyle(tableWiring, 0, 6, LanguageHelper.GetControlLanguage("R0124") + "(" + unit.WringDiaUnitStr +")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);  //编码R0124，電線
            SetCellStyle(tableWiring, 0, 7, LanguageHelper.GetControlLanguage("S10017")+"(A)", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);//编码S10017
            SetCellStyle(tableWiring, 0, 8, LanguageHelper.GetControlLanguage("S10016") + "(A)", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);//编码S10016

            SetCellStyle(tableWiring, 1, 4, LanguageHelper.GetControlLanguage("R0125"),_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);       //编码R0125，断路器容量
            SetCellStyle(tableWiring, 1, 5, LanguageHelper.GetControlLanguage("R0126"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);       //编码R0126，配线截面积
            SetCellStyle(tableWiring, 1, 6, LanguageHelper.GetControlLanguage("R0127"),_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);      //编码R0127，Ｓ：一次侧通信线

            // Running row cursor for the body. It begins right after the two header rows and
            // advances once per written device row.
            int iRow = 2;
            // In environment-service mode, the system name and outdoor power supply appear once on
            // this summary row. Its electrical columns 4–10 are left blank.
            if (isEnvService)
            {
                SetCellStyle(tableWiring, iRow, 0, reportSys.m_SystemName,_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //系统名称
                SetCellStyle(tableWiring, iRow, 1, odrDetail.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //型号
                SetCellStyle(tableWiring, iRow, 2, LanguageHelper.GetControlLanguage("R0149"),_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //编码R0149，环境服务器
                SetCellStyle(tableWiring, iRow, 3, odrDetail.m_PowerSupply, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);     //电源
                iRow++;
            }
            foreach (VRFProject.Wring.WringDevice.W_ODU wODU in wirings.m_ODUs)
            {
                VRFModel.OutdoorUnit.BasicUnit baseUnit = wODU.m_ODU;
                // When the environment-service row already carries the system name, each outdoor
                // row shows "/" in column 0 instead of repeating it.
                if (!isEnvService)
                    SetCellStyle(tableWiring, iRow, 0, reportSys.m_SystemName,_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //系统名称
                else
                    SetCellStyle(tableWiring, iRow, 0, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //系统名称

                SetCellStyle(tableWiring, iRow, 1, baseUnit.m_strModelCustomer,_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//型号
                SetCellStyle(tableWiring, iRow, 2, LanguageHelper.GetControlLanguage("W12073"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);    //室外机
                SetCellStyle(tableWiring, iRow, 3, odrDetail.m_PowerSupply, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);     //电源

                // Electrical data for this outdoor unit is looked up by its standard model, not
                // its customer-facing model shown in column 1. Units sharing a model therefore get
                // the same values.
                OdrElectricCollocate electricCollo = odrDetail.m_ElectricCollocates.Find(item => item.m_ModelStand == baseUnit.m_strModel);

                // Outdoor units have no per-unit values in columns 4–6, so those show "/".
                // Breaker, wiring, MCA and MOP go in columns 7–10.
                SetCellStyle(tableWiring, iRow, 4, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //断路器容量
                SetCellStyle(tableWiring, iRow, 5, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);        //配线截面积
                SetCellStyle(tableWiring, iRow, 6, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);     //＊＊将配线断面
                SetCellStyle(tableWiring, iRow, 7, electricCollo.m_Breaker, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);     //McaMop

                SetCellStyle(tableWiring, iRow, 8, electricCollo.m_Wiresectioncores , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//配线
                SetCellStyle(tableWiring, iRow, 9, electricCollo.m_MCA, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);        //MCA
                SetCellStyle(tableWiring, iRow, 10, electricCollo.m_MOP, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);     //MOP

                iRow++;
            }

            foreach (VRFProject.Wring.WringDevice.W_IDU wIDU in wirings.m_IDUs)
            {
                VRFProject.IndoorUnit.SystemIDU idu = wIDU.m_IDU;
                SetCellStyle(tableWiring, iRow, 0, idu.m_IDUName, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //系统名称
                SetCellStyle(tableWiring, iRow, 1, idu.m_IDUInfo.m_strModelCustomer, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//型号

                // Maps the indoor device type to a localized category label. Hot-water types HSM
                // and HTG share one label, and normal and fresh-air units share another. Any other
                // type leaves the cell as an empty string.
                var iduType = string.Empty;
                switch (idu.m_IDUInfo.m_IDUType)
                {
                    //缓冲罐
                    case IDUType.BufferTankF:
                        iduType = LanguageHelper.GetControlLanguage("W30058");
                        break;
                    //控制器
                    case IDUType.Controller:
                        iduType = LanguageHelper.GetControlLanguage("W70004");
                        break;
                    //模块
                    case IDUType.MODULE:
                        iduType = LanguageHelper.GetControlLanguage("R0152");
                        break;
                    //热水
                    case IDUType.HSM:
                    case IDUType.HTG:
                        iduType = LanguageHelper.GetControlLanguage("R0150");
                        break;
                    case IDUType.NormalIDU:
                    case IDUType.FreshAir_X:
                        iduType = LanguageHelper.GetControlLanguage("W12074");  //編碼：W12074，室內機
                        break;
                }
                SetCellStyle(tableWiring, iRow, 2, iduType, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //室內機
                //2019.07.05，GUID BUG修改
                IdrElectricCollocate electricCollo = idrDetail.m_IdrElectricCollocate.Find(item => item.id == idu.m_GuidSelf);

                // Buffer tanks show "-" for power supply and for the wiring column 8. All other
                // indoor types take those values from the matched record.
                if (idu.m_IDUInfo.m_IDUType == IDUType.BufferTankF)
                {
                    SetCellStyle(tableWiring, iRow, 3, "-", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //电源
                }
                else
                {
                    SetCellStyle(tableWiring, iRow, 3, electricCollo.m_PowerSupply, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //电源
                }
                // Indoor rows fill columns 4–7 from the matched record. The MCA and MOP columns
                // 9–10 are always "/" for indoor units.
                SetCellStyle(tableWiring, iRow, 4, electricCollo.m_PIC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);     //断路器容量
                SetCellStyle(tableWiring, iRow, 5, electricCollo.m_PIH, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);       //配线截面积
                SetCellStyle(tableWiring, iRow, 6, electricCollo.m_MaxPI, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);     //＊＊将配线断面
                SetCellStyle(tableWiring, iRow, 7, electricCollo.m_Breaker, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);     //McaMop
                if (idu.m_IDUInfo.m_IDUType == IDUType.BufferTankF)
                {
                    SetCellStyle(tableWiring, iRow, 8, "-", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                }
                else
                {
                    SetCellStyle(tableWiring, iRow, 8, electricCollo.m_Wiresectioncores, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                }
                SetCellStyle(tableWiring, iRow, 9, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableWiring, iRow, 10, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                iRow++;
            }

            // The reference frequency is read from the first indoor unit, so the list must hold at
            // least one entry when this line runs. Mode converters use it to pick which of their
            // two electric sources to print.
            var freq = wirings.m_IDUs[0].m_IDU.m_IDUInfo.m_ElectricSource.Frequence;     //取设备电源频率
            if (wirings.m_ModeCvert != null)
            {

                // Mode-converter rows leave column 0 unwritten; only model, category and
                // electrical columns are set.
                foreach (VRFProject.Wring.WringDevice.W_ModeCvert wModecvert in wirings.m_ModeCvert)
                {
                    VRFProject.Piping.PipingComponent.BaseModeCvert item = wModecvert.m_ModeCvert;
                    SetCellStyle(tableWiring, iRow, 1, item.m_ModeConverter.m_ModeCvertModelCustomer,_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//型号
                    SetCellStyle(tableWiring, iRow, 2, LanguageHelper.GetControlLanguage("R0151"),_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //模式切换器
                    // A converter offers two electric sources. The first is printed when its
                    // frequency equals the indoor reference frequency; otherwise the second is
                    // printed. Commas in the source text become spaces in the cell.
                    if (item.m_ModeConverter.m_ElectricSource1.Frequence == freq)
                        SetCellStyle(tableWiring, iRow, 3, item.m_ModeConverter.m_ElectricSource1.ToString().Replace(",", " "),_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//电源
                    else
                        SetCellStyle(tableWiring, iRow, 3, item.m_ModeConverter.m_ElectricSource2.ToString().Replace(",", " "), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                    SetCellStyle(tableWiring, iRow, 4, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //断路器容量
                    SetCellStyle(tableWiring, iRow, 5, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);       //配线截面积
                    SetCellStyle(tableWiring, iRow, 6, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);     //＊＊将配线断面
                    SetCellStyle(tableWiring, iRow, 7, Convert.ToString(item.m_ModeConverter.m_DeviceElectric.Breaker), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//McaMop
                    // With wire diameters shown, column 8 reads as diameter times line count. For
                    // example, a diameter of 2.0 with 3 lines prints "2*3"; otherwise column 8
                    // shows "/".
                    if (configInfo.getShowWireDiameter())
                    {
                        SetCellStyle(tableWiring, iRow, 8, string.Format("{0}*{1}", item.m_ModeConverter.m_DeviceElectric.GetWringDia(), 
                            item.m_ModeConverter.m_DeviceElectric.GetPLineCount()), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//备考
                    }
                    else SetCellStyle(tableWiring, iRow, 8, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//备考
                    // A NaN MCA or MOP converts to the text "NaN". It is replaced with "/", so no
                    // numeric value appears when none was computed.
                    SetCellStyle(tableWiring, iRow, 9, Convert.ToString(item.m_ModeConverter.m_DeviceElectric.MCA) == "NaN"?"/":Convert.ToString(item.m_ModeConverter.m_DeviceElectric.MCA), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//MCA
                    SetCellStyle(tableWiring, iRow, 10, Convert.ToString(item.m_ModeConverter.m_DeviceElectric.MOP) == "NaN" ? "/" : Convert.ToString(item.m_ModeConverter.m_DeviceElectric.MOP), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//MOP

                    iRow++;

                }
            }

            if (wirings.m_Generator != null)
            {
                // Generator rows carry only model, category and power supply. Every electrical
                // column 4–10 shows "/", and column 0 is left unwritten, as with mode converters.
                foreach (VRFProject.Wring.WringDevice.W_Generator wGenerator in wirings.m_Generator)
                {
                    VRFModel.HotWater.Generator item = wGenerator.m_generator;
                    
                    SetCellStyle(tableWiring, iRow, 1, item.m_UnitModelCustomer,_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//型号
                    SetCellStyle(tableWiring, iRow, 2, LanguageHelper.GetControlLanguage("R0153"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);    //热源机组
                    // The generator's electric source is printed with commas replaced by spaces,
                    // matching the mode-converter power column.
                    SetCellStyle(tableWiring, iRow, 3, item.m_ElectricSource.ToString().Replace(",", " "), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont); //电源
                    SetCellStyle(tableWiring, iRow, 4, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);      //断路器容量
                    SetCellStyle(tableWiring, iRow, 5, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);       //配线截面积
                    SetCellStyle(tableWiring, iRow, 6, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);     //＊＊将配线断面
                    SetCellStyle(tableWiring, iRow, 7, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);     //McaMop
                    SetCellStyle(tableWiring, iRow, 8, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//备考
                    SetCellStyle(tableWiring, iRow, 9, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//MCA
                    SetCellStyle(tableWiring, iRow, 10, "/", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);//MOP

                    iRow++;

                }
            }
            //$1.3.3g － JP80/175处理
            if (!configInfo.getShowWireDiameter())
            {
                Paragraph p = document.InsertParagraph();
                Table t = p.InsertTableAfterSelf(2, 1);
                t.Alignment = Alignment.center;
                // The single column is set as a percentage width against a total of 775. AutoFit
                // by column width then keeps the note narrower than the main table.
                t.SetWidthsPercentage(new float[] { 65}, 775);
                t.AutoFit = AutoFit.ColumnWidth;
                SetCellStyle(t,0,0, LanguageHelper.GetControlLanguage("W12090"), _strFontFamily, 11, Alignment.left, VerticalAlignment.Center, true, _colorFont);
                SetCellStyle(t, 1, 0, LanguageHelper.GetControlLanguage("W12998"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            }

            //这句必须要添加 否则文档表格后面会连跟一个table
            document.InsertParagraph();
        }
     


    }
}
