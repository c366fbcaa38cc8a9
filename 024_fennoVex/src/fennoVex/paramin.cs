/*
 * Fills the parameter labels of the indoor and outdoor unit views from database rows, choosing
 * columns and unit suffixes by the global Init.UNIT setting. getparamin takes a row index in
 * IndoorUnit's grid, reads the model key from that row's third cell, and runs query 11 on
 * IndoorUnit.db once per label. getoutdoorparam takes an outdoor model name, walks OutDoorUnit's
 * controls, and runs query 12 for each label it recognises by Name. Both methods act only when
 * Init.UNIT is exactly "Imperial unit" or "Metric unit"; any other value leaves every label as it
 * was. Each label reads Tables[0].Rows[0], so a query that returns no rows throws
 * IndexOutOfRangeException.
 */
using System;
using log4net;
using fennoVex.ADO;

namespace fennoVex
{
    /// <summary>
    /// 响应显示变化的内外机参数(Unit)
    /// </summary>
    class paramin
    {
        /// <summary>
        /// Suffix for the outdoor rated capacities. In both modes the lblcoolE and lblhotE labels
        /// show the raw value with this suffix.
        /// </summary>
        private static string BTU_H = "Btu/h";
        private static string KW = "KW";
        /// <summary>
        /// Divisor applied after scaling Btu/h down by 1000; the worked conversion is in
        /// getoutdoorparam.
        /// </summary>
        private static double KBtu2KWRate = 3.412;

        #region 内机参数(IndoorUnit)
        /// <summary>
        /// index must be a valid row of IndoorUnit's grid, and Cells[2] of that row must hold a
        /// string or the cast throws. Each label repeats query 11 with that same key and reads only
        /// the first row.
        /// </summary>
        public static void getparamin(int index)
        {
            switch (Init.UNIT)
            {
                // Capacities come from the 英制 columns with a Kbtu/h suffix, and airflow is shown
                // in cfm. Static pressure and noise are the same in both branches.
                case "Imperial unit":
                    {
                         //控制单位切换
                        IndoorUnit.getlblModelin().Text = (string)IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["内机型号"];
                        // The (string) casts on these fields throw InvalidCastException if the
                        // column holds DBNull or a non-string value. The two capacity lines below
                        // concatenate instead of casting, so they accept any stored type.
                        IndoorUnit.getlblCoolbetween().Text = (string)IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["冷媒"];
                        IndoorUnit.getlblPower().Text = (string)IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["电源"];
                        IndoorUnit.getlblZhihot().Text = IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["制热量英制"] + " Kbtu/h";
                        IndoorUnit.getlblZhicool().Text = IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["制冷量英制"] + " Kbtu/h";
                        IndoorUnit.getlblJing().Text = (string)IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["静压"] + " Pa";
                        IndoorUnit.getlblFeng().Text = (string)IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["风量英制"] + " cfm";
                        IndoorUnit.getlblNoise().Text = (string)IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["噪音级"] + " dB(A)";
                        break;
                    }
                // Same layout as the imperial branch, but capacities come from the 国际制 columns
                // with the KW suffix, and airflow is shown in m³/h.
                case "Metric unit":
                    {
                        IndoorUnit.getlblModelin().Text = (string)IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["内机型号"];
                        IndoorUnit.getlblCoolbetween().Text = (string)IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["冷媒"];
                        IndoorUnit.getlblPower().Text = (string)IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["电源"];
                        IndoorUnit.getlblZhihot().Text = IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["制热量国际制"] + " " + KW;
                        IndoorUnit.getlblZhicool().Text = IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["制冷量国际制"] + " " + KW;
                        IndoorUnit.getlblJing().Text = (string)IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["静压"] + " Pa";
                        IndoorUnit.getlblFeng().Text = (string)IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["风量国际制"] + " m³/h";
                        IndoorUnit.getlblNoise().Text = (string)IndoorUnit.db.getAccess(11, (string)IndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["噪音级"] + " dB(A)";
                        break;
                    }
            }
        }
        #endregion

        /// <summary>
        /// 控制外机参数切换(OutdoorUnit)
        /// </summary>
        /// <param name="name"></param>
        public static void getoutdoorparam(string name)
        {
            // Only Label controls are touched, matched by their Name. A label with any other name,
            // and every non-label control, keeps its text.
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    {
                        foreach (System.Windows.Forms.Control c in OutDoorUnit.getcontral())
                        {
                            if (c is System.Windows.Forms.Label)
                            {
                                switch (c.Name)
                                {
                                    // The type label echoes the name passed in, with no query.
                                    case "type":
                                        c.Text = name;
                                        break;
                                    case "lblcoolE":
                                        // In imperial mode both the E labels and the plain labels
                                        // show the raw 额定制冷量 or 额定制热量 value with the Btu/h suffix.
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制冷量"] + " " + BTU_H;
                                        break;
                                    case "lblcool":
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制冷量"] + " " + BTU_H;
                                        break;
                                    case "lblhotE":
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制热量"] + " " + BTU_H;
                                        break;
                                    case "lblhotout":
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制热量"] + " " + BTU_H;
                                        break;
                                    case "lblcoolin":
                                        // Power input is shown with the KW suffix in both modes,
                                        // without conversion.
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["制冷功率输入"] + " " + KW;
                                        break;
                                    case "lblhotin":
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["制热功率输入"] + " " + KW;
                                        break;
                                    case "power":
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["供电电源最高电压"] + " V";
                                        break;
                                }
                            }
                        }
                        break;
                    }
                case "Metric unit":
                    {
                        foreach (System.Windows.Forms.Control c in OutDoorUnit.getcontral())
                        {
                            if (c is System.Windows.Forms.Label)
                            {
                                switch (c.Name)
                                {
                                    case "type":
                                        c.Text = name;
                                        break;
                                    case "lblcoolE":
                                        // In metric mode lblcoolE and lblhotE still show the raw
                                        // Btu/h value, so the panel carries both units side by
                                        // side.
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制冷量"] + " " + BTU_H;
                                        break;
                                    case "lblcool":
                                        // Converts Btu/h to KW by dividing by 1000, then by
                                        // KBtu2KWRate, and rounding to 2 decimals. For 18000
                                        // Btu/h: 18000 / 1000 = 18, and 18 / 3.412 ≈ 5.2755, shown
                                        // as "5.28 KW". The (double) unbox requires the column to
                                        // be stored as double; any other numeric type throws
                                        // InvalidCastException.
                                        c.Text = Math.Round((double)IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制冷量"] / 1000 / KBtu2KWRate, 2) + " " + KW;
                                        break;
                                    case "lblhotE":
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制热量"] + " " + BTU_H;
                                        break;
                                    case "lblhotout":
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制热量"] + " " + KW;
                                        // This assignment replaces the text set on the previous
                                        // line, so the label ends with the converted KW figure,
                                        // computed as for lblcool.
                                        c.Text = Math.Round((double)IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制热量"] / 1000 / KBtu2KWRate, 2) + " " + KW;
                                        break;
                                    case "lblcoolin":
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["制冷功率输入"] + " " + KW;
                                        break;
                                    case "lblhotin":
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["制热功率输入"] + " " + KW;
                                        break;
                                    case "power":
                                        c.Text = IndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["供电电源最高电压"] + " V";
                                        break;
                                }
                            }
                        }
                        break;
                    }
            }
        }

    }
}
