/*
 * Fills the labels of the indoor-unit and outdoor-unit parameter displays from database queries,
 * choosing columns and unit suffixes by Init.UNIT. getparamin takes the model code from the third
 * cell of a grid row and looks it up with query 11. getoutdoorparam looks up an outdoor model name
 * with query 12 and writes into any Schema labels whose names it knows. A UNIT value other than
 * the two exact strings leaves every label unchanged.
 */
using fennoVex.ADO;
using System;
using System.Windows.Forms;

namespace fennoVex
{
    internal class heatparamin
    {
        /// <summary>
        /// Suffix for capacities read from the imperial columns and for rated capacities shown as
        /// stored.
        /// </summary>
        private static string BTU_H = "Btu/h";

        /// <summary>
        /// Suffix for metric capacities, for values converted from Btu/h, and for power input in
        /// both modes.
        /// </summary>
        private static string KW = "KW";
        /// <summary>
        /// Divisor that turns a kBtu/h figure into kW.
        /// </summary>
        private static double KBtu2KWRate = 3.412;

        //获取室内机参数
        public static void getparamin(int index)
        {
            // Only the exact strings "Imperial unit" and "Metric unit" match, and case matters.
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    // Each label runs its own getAccess(11, ...) query keyed by the third cell of
                    // the chosen row, so one call issues eight queries. index must be a valid row
                    // and the lookup must return a row, or Rows[0] throws. The (String) casts need
                    // the stored values to be strings.
                    heatIndoorUnit.getlblModelin().Text = (String)heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["内机型号"];
                    heatIndoorUnit.getlblCoolbetween().Text = (String)heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["冷媒"];
                    heatIndoorUnit.getlblPower().Text = (String)heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["电源"];
                    // Capacity values go through ToString, so unlike the cast fields they need not
                    // be strings.
                    heatIndoorUnit.getlblZhihot().Text = heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["制热量英制"].ToString() + " " + heatparamin.BTU_H;
                    heatIndoorUnit.getlblZhicool().Text = heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["制冷量英制"].ToString() + " " + heatparamin.BTU_H;
                    heatIndoorUnit.getlblJing().Text = (String)heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["静压"] + " Pa";
                    heatIndoorUnit.getlblFeng().Text = (String)heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["风量英制"] + " cfm";
                    heatIndoorUnit.getlblNoise().Text = (String)heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["噪音级"] + " dB";

                    break;

                // Only heating, cooling and airflow switch to the metric columns and suffixes.
                // Model, refrigerant, power, static pressure and noise read the same columns as
                // the imperial branch.
                case "Metric unit":
                    heatIndoorUnit.getlblModelin().Text = (String)heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["内机型号"];
                    heatIndoorUnit.getlblCoolbetween().Text = (String)heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["冷媒"];
                    heatIndoorUnit.getlblPower().Text = (String)heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["电源"];
                    heatIndoorUnit.getlblZhihot().Text = heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["制热量国际制"].ToString() + " " + heatparamin.KW;
                    heatIndoorUnit.getlblZhicool().Text = heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["制冷量国际制"].ToString() + " " + heatparamin.KW;
                    heatIndoorUnit.getlblJing().Text = (String)heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["静压"] + " Pa";
                    heatIndoorUnit.getlblFeng().Text = (String)heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["风量国际制"] + " m³/h";
                    heatIndoorUnit.getlblNoise().Text = (String)heatIndoorUnit.db.getAccess(11, (String)heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["噪音级"] + " dB";

                    break;

                // Any other unit setting leaves the labels as they were.
                default:

                    break;
            }
        }

        //获取外机参数
        public static void getoutdoorparam(String name)
        {
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    // Each Label among Schema.getcontral()'s controls is matched by Name, and
                    // other controls are skipped. Every matched label issues its own getAccess(12,
                    // name) query, and an empty result makes Rows[0] throw.
                    foreach (Control c in Schema.getcontral())
                        if (c is Label)
                            switch (c.Name)
                            {
                                // The type label shows the name argument itself, not a database
                                // field.
                                case "type":
                                    c.Text = name;
                                    break;

                                // In imperial mode lblcoolE and lblcool both show the rated
                                // cooling capacity as stored with a Btu/h suffix. lblhotE and
                                // lblhotout do the same for heating.
                                case "lblcoolE":
                                    c.Text = heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制冷量"] + " " + heatparamin.BTU_H;
                                    break;

                                case "lblcool":
                                    c.Text = heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制冷量"] + " " + heatparamin.BTU_H;
                                    break;

                                case "lblhotE":
                                    c.Text = heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制热量"] + " " + heatparamin.BTU_H;
                                    break;

                                case "lblhotout":
                                    c.Text = heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制热量"] + " " + heatparamin.BTU_H;
                                    break;

                                case "lblcoolin":
                                    // Power input is shown as stored with KW in both modes, with
                                    // no conversion.
                                    c.Text = heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["制冷功率输入"] + " " + heatparamin.KW;
                                    break;

                                case "lblhotin":
                                    c.Text = heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["制热功率输入"] + " " + heatparamin.KW;
                                    break;

                                case "power":
                                    c.Text = heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["供电电源最高电压"] + " V";
                                    break;
                            }

                    break;

                case "Metric unit":
                    foreach (Control c in Schema.getcontral())
                        if (c is Label)
                            switch (c.Name)
                            {
                                case "type":
                                    c.Text = name;
                                    break;

                                case "lblcoolE":
                                    // lblcoolE and lblhotE keep the stored Btu/h figure in metric
                                    // mode too. The metric display therefore gives each capacity
                                    // in both units across its two labels.
                                    c.Text = heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制冷量"] + " " + heatparamin.BTU_H;
                                    break;

                                case "lblcool":
                                    // Converts rated Btu/h to kW rounded to 2 decimals: 12000 /
                                    // 1000 = 12, then 12 / 3.412 ≈ 3.517, shown as "3.52 KW". The
                                    // (Double) unboxing needs the column to hold a double, and any
                                    // other type or DBNull throws InvalidCastException.
                                    c.Text = Math.Round((Double)(heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制冷量"]) / 1000 / KBtu2KWRate, 2).ToString() + " " + heatparamin.KW;
                                    break;

                                case "lblhotE":
                                    c.Text = heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制热量"] + " " + heatparamin.BTU_H;
                                    break;

                                case "lblhotout":
                                    // Same conversion for rated heating capacity.
                                    c.Text = Math.Round((Double)(heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["额定制热量"]) / 1000 / KBtu2KWRate, 2).ToString() + " " + heatparamin.KW;
                                    break;

                                case "lblcoolin":
                                    c.Text = heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["制冷功率输入"] + " " + heatparamin.KW;
                                    break;

                                case "lblhotin":
                                    c.Text = heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["制热功率输入"] + " " + heatparamin.KW;
                                    break;

                                case "power":
                                    c.Text = heatIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["供电电源最高电压"] + " V";
                                    break;
                            }
                    break;

                default:

                    break;
            }
        }
    }
}
