/*
 * Checks the indoor and outdoor design conditions entered for cooling or heating and converts
 * Fahrenheit entries to whole Celsius degrees. It then reads a correction factor from a lookup
 * table and uses it to adjust the required capacity. getjudge and gethotjudge multiply the
 * capacity pa by that factor, store the product in paxiuzhengcool or paxiuzhengHot, and write the
 * chosen indoor unit's type and model into the heatsoftwarerecommend combo boxes. getjudgenew and
 * gethotjudgenew take an already corrected capacity plus a model filter and choose the model
 * through database.getmodelRongliang instead. Every successful path ends by reading the chosen
 * model's cooling and heating capacities from getAccess(11, model) into the two result labels, so
 * the model text must match a row there.
 */
using System;
using System.Windows.Forms;
using fennoVex.ADO;
namespace fennoVex
{
    class heatWorkingparam
    {
        /// <summary>
        /// 制冷室内干球，相对湿度，室外干球校验判断并返回结果根据模式调整制冷量
        /// </summary>
        public static double paxiuzhengcool = 0;

        /// <summary>
        /// Heating counterpart of paxiuzhengcool: gethotjudge stores pa times the heating
        /// correction factor here, e.g. pa 8 with factor 0.95 gives 7.6. Both fields are written
        /// only on the in-range path, so they keep their last value when validation fails.
        /// </summary>
        public static double paxiuzhengHot = 0;

        /// <summary>
        /// Returns true after choosing a unit when indoor dry bulb, indoor relative humidity and
        /// outdoor dry bulb are all in range. Otherwise it shows a message for the first field out
        /// of range and returns false. Temperatures arrive as text and are compared as whole
        /// Celsius degrees. inxiang is a fraction, so 55 % is passed as 0.55. unit must be exactly
        /// "KW" or "Kbtu/h" for a unit to be chosen; any other text skips the choice but still
        /// reaches the label update and returns true.
        /// </summary>
        public static bool getjudge(string ingan, string inxiang, string outgan, double pa, string unit)
        {
           
            // Converted only when the cooling form's unit box shows ℉ and heatCold.coldset is 1.
            // The result is rounded to a whole degree, e.g. 77 ℉ gives (77 - 32) / 1.8 = 25 and
            // the text "25".
            if (heatCold.getcbocoldinganunitpa().Text == "℉"&&heatCold.coldset==1)
            {
                 ingan = Math.Round(((double.Parse(ingan) - 32) / 1.8),0).ToString();
            }
            // Same conversion for the outdoor dry bulb, e.g. 95 ℉ becomes "35".
            if (heatCold.getcbocoldoutganunitpa().Text == "℉" &&heatCold.coldset == 1)
            {
                 outgan = Math.Round(((double.Parse(outgan) - 32) / 1.8), 0).ToString();
            }
            // The room form's unit boxes apply when heatRoom.roomset is 1. These checks are
            // separate from the cooling ones, so each conversion runs whenever its own unit box
            // and flag match.
            if (heatRoom.getcboroominganpa().Text == "℉"&&heatRoom.roomset==1)
            {
                 ingan = Math.Round(((double.Parse(ingan) - 32) / 1.8), 0).ToString();
            }
            if (heatRoom.getcboroomoutganpa().Text == "℉" && heatRoom.roomset == 1)
            {
                 outgan = Math.Round(((double.Parse(outgan) - 32) / 1.8), 0).ToString();
            }
            // Bounds are exclusive: indoor dry bulb 20 to 34, humidity above 0.4 and below 1.1,
            // outdoor dry bulb 10 to 54. int.Parse needs whole-number text here, so an unconverted
            // Celsius entry such as "25.5" throws FormatException instead of failing validation.
            if (int.Parse(ingan) > 19 && int.Parse(ingan) < 35 && double.Parse(inxiang) > 0.4 && double.Parse(inxiang) < 1.1 && int.Parse(outgan) > 9 && int.Parse(outgan) < 55)
                {
                    // Humidity is rounded to one decimal with halves away from zero and passed as
                    // text to getAccessadjust, e.g. 0.57 becomes "0.6". Dividing by 1 leaves the
                    // value unchanged.
                    string qiu = Math.Round(double.Parse(inxiang) / 1, 1, MidpointRounding.AwayFromZero).ToString();
                    // The factor comes from row 0 of getAccessadjust with first argument 0, for
                    // this outdoor temperature and humidity. It is read from the column named
                    // after the indoor temperature, e.g. ingan "27" reads InDBT_27. The cell must
                    // hold text; any other type becomes null through as string, and double.Parse
                    // then throws.
                    double xishu = double.Parse(heatIndoorUnit.db.getAccessadjust(0, outgan, qiu).Tables[0].Rows[0]["InDBT_" + ingan] as string);
                    // Stored before the unit is chosen, e.g. pa 10 with factor 0.9 stores 9.
                    paxiuzhengcool = pa * xishu;
                // KW and Kbtu/h use separate caps and getAccessxu arguments: 22 with argument 11
                // for KW, and 75 with argument 5 for Kbtu/h.
                switch (unit)
                {
                    case "KW":

                        // Corrected capacities above 22 KW are looked up as 22, so e.g. 30 chooses
                        // the same unit as 22.
                        if (pa * xishu > 22)
                        {
                            // The language only selects which type column fills the type box:
                            // 内机类型英语 for English and 内机类型 for Chinese. The model always comes from
                            // 客户化. Any other language leaves both boxes unchanged.
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(11, 22).Tables[0].Rows[0]["内机类型英语"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(11, 22).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                case "Chinese":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(11, 22).Tables[0].Rows[0]["内机类型"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(11, 22).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                default:
                                    break;
                            }

                        }
                        else
                        {

                            // At or below 22 KW the corrected value itself is the lookup key, e.g.
                            // 9.
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(11, pa * xishu).Tables[0].Rows[0]["内机类型英语"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(11, pa * xishu).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                case "Chinese":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(11, pa * xishu).Tables[0].Rows[0]["内机类型"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(11, pa * xishu).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    case "Kbtu/h":
                        // Kbtu/h values above 75 are looked up as 75, e.g. 90 chooses the unit for
                        // 75.
                        if (pa * xishu > 75)
                        {
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(5, 75).Tables[0].Rows[0]["内机类型英语"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(5, 75).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                case "Chinese":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(5, 75).Tables[0].Rows[0]["内机类型"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(5, 75).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // At or below 75 Kbtu/h the corrected value is used directly.
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(5, pa * xishu).Tables[0].Rows[0]["内机类型英语"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(5, pa * xishu).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                case "Chinese":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(5, pa * xishu).Tables[0].Rows[0]["内机类型"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(5, pa * xishu).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
                // The chosen model's row is kept in the shared heatIndoorUnit.ds. The model text
                // must match a row returned by getAccess(11, ...), because an empty result makes
                // Rows[0] throw IndexOutOfRangeException instead of returning false.
                heatIndoorUnit.ds = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text);
                // Each label runs its own query. The 制冷量国际制 and 制热量国际制 values are shown as read,
                // whichever unit was entered.
                heatsoftwarerecommend.getlblsoftcold().Text = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                        heatsoftwarerecommend.getlblsofthot().Text = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                return true;
                }
                else if (int.Parse(ingan) <= 19 || int.Parse(ingan) >= 35)
                {
                    // The ℉ message is shown when either form is in Fahrenheit with its flag set;
                    // otherwise the text in Init.shineiganqiu is used.
                    if (heatCold.getcbocoldinganunitpa().Text =="℉" && heatCold.coldset == 1||heatRoom.getcboroominganpa().Text =="℉" && heatRoom.roomset == 1)
                    {
                        MessageBox.Show("Dry bulb temperature in 66.2-98 ℉");
                    }
                    else
                    {
                        MessageBox.Show(Init.shineiganqiu);
                    }
                    // Indoor temperature is checked before humidity and outdoor temperature, so
                    // only the first failing field is reported.
                    return false;
                }
                else if (double.Parse(inxiang) < 0.5 || double.Parse(inxiang) > 1)
                {
                // Reached only when humidity is at or below 0.4 or at or above 1.1, because values
                // strictly between passed the first test.
                MessageBox.Show(Init.xiangduishidu);
                    return false;
                }
                else if (int.Parse(outgan) <= 9 || int.Parse(outgan) >= 55)
                {
                    if (heatCold.getcbocoldoutganunitpa().Text == "℉"&&  heatCold.coldset == 1|| heatRoom.getcboroomoutganpa().Text == "℉"&&heatRoom.roomset==1)
                    {
                        // Same ℉ rule as the indoor message, using the two forms' outdoor unit
                        // boxes.
                        MessageBox.Show("Outdoor design temperature in 50 ~ 129.2 ℉");
                    }
                    else
                    {
                        MessageBox.Show(Init.shiwaiganqiu);
                    }
                    return false;
                }
           
            
                    return true;
           
            
        }
        /// <summary>
        /// Heating version of getjudge, in whole Celsius degrees: indoor dry bulb must be 17 to 23,
        /// outdoor relative humidity above 0.4 and below 1.1, and outdoor dry bulb -19 to 13.
        /// Unlike getjudge, it converts Fahrenheit whenever the heating form's unit boxes show ℉,
        /// without checking a flag.
        /// </summary>
        public static bool gethotjudge(string ingan, string outgan, string outxiang, double pa, string unit)
        {

            // e.g. 14 ℉ gives (14 - 32) / 1.8 = -10.
            if (heatHot.getcbohotoutganpa().Text == "℉")
            {
                outgan = Math.Round(((double.Parse(outgan) - 32) / 1.8), 0).ToString();
            }
            if (heatHot.getcbohotinganpa().Text == "℉")
            {
                ingan = Math.Round(((double.Parse(ingan) - 32) / 1.8), 0).ToString();
            }

            if (int.Parse(ingan) > 16 && int.Parse(ingan) < 24 && double.Parse(outxiang) > 0.4 && double.Parse(outxiang) < 1.1 && int.Parse(outgan) > -20 && int.Parse(outgan) < 14)
            {
                // Rounded to one decimal as in getjudge, e.g. 0.84 becomes "0.8".
                string qiu = Math.Round(double.Parse(outxiang) / 1, 1, MidpointRounding.AwayFromZero).ToString();

                // First argument 1 selects the heating table. The factor is again read from the
                // InDBT_ column named after the indoor temperature, e.g. InDBT_20.
                double xishu = double.Parse(heatIndoorUnit.db.getAccessadjust(1, outgan, qiu).Tables[0].Rows[0]["InDBT_" + ingan] as string);
                // heatIndoorUnit.ds gets the uncapped getAccessxu(12, ...) result here, before any
                // cap is applied. getjudge instead fills it with the chosen model's row
                // afterwards.
                heatIndoorUnit.ds = heatIndoorUnit.db.getAccessxu(12, pa * xishu);
                paxiuzhengHot = pa * xishu;
                switch (unit)
                {
                    case "KW":
                        // Heating caps are 25 KW and 80 Kbtu/h, with getAccessxu arguments 12 and
                        // 9, e.g. 28 KW is looked up as 25.
                        if (pa * xishu > 25)
                        {
                        
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(12, 25).Tables[0].Rows[0]["内机类型英语"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(12, 25).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                case "Chinese":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(12, 25).Tables[0].Rows[0]["内机类型"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(12, 25).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                default:
                                    break;
                            }

                        }
                        else
                        {
                          
                            // At or below 25 KW the corrected heating value is used directly, e.g.
                            // 18.
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(12, pa * xishu).Tables[0].Rows[0]["内机类型英语"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(12, pa * xishu).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                case "Chinese":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(12, pa * xishu).Tables[0].Rows[0]["内机类型"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(12, pa * xishu).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                default:
                                    break;
                            }
                        }
                        
                        break;
                    case "Kbtu/h":
                        if (pa * xishu > 80)
                        {
                           
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(9, 80).Tables[0].Rows[0]["内机类型英语"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(9, 80).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                case "Chinese":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(9, 80).Tables[0].Rows[0]["内机类型"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(9, 80).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // Kbtu/h values at or below 80 are used directly.
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(9, pa * xishu).Tables[0].Rows[0]["内机类型英语"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(9, pa * xishu).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                case "Chinese":
                                    heatsoftwarerecommend.getcbosofttype().Text = heatIndoorUnit.db.getAccessxu(9, pa * xishu).Tables[0].Rows[0]["内机类型"] as string;
                                    heatsoftwarerecommend.getcbsoft().Text = heatIndoorUnit.db.getAccessxu(9, pa * xishu).Tables[0].Rows[0]["客户化"] as string;
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Labels are filled from getAccess(11, ...) as on the cooling path, so the heating
                // choice must also exist in that result.
                heatsoftwarerecommend.getlblsoftcold().Text = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                        heatsoftwarerecommend.getlblsofthot().Text = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                return true;
            }
            else if (int.Parse(ingan) <= 16 || int.Parse(ingan) >= 24)
            {
                // The ℉ message depends only on the heating form's indoor unit box; Celsius
                // entries get Init.shineiganHot.
                if (heatHot.getcbohotinganpa().Text =="℉" )
    {
                    MessageBox.Show("Dry bulb temperature in 60.8 ~ 75.2");
                }
    else
    {
                    MessageBox.Show(Init.shineiganHot);
                }
                return false;
            }
            else if (double.Parse(outxiang) < 0.5 || double.Parse(outxiang) > 1)
            {
                // Reached when the humidity is at or below 0.4 or at or above 1.1.
                MessageBox.Show(Init.xiangduishidu);
                return false;
            }
            else if (double.Parse(outgan) <= -20 || double.Parse(outgan) >= 14)
            {
                // The value compared here is whole-number text, since int.Parse(outgan) in the
                // first test would already have thrown otherwise.
                if (heatHot.getcbohotoutganpa().Text == "℉")
                {
                    MessageBox.Show("Outdoor design temperature in -4 ~ 57.2");
                }
                else
                {
                    MessageBox.Show(Init.shiwaiganHot);
                }
                return false;
            }
            return true;
            
        }

        /// <summary>
        /// Chooses a model from an already corrected cooling capacity and the model filter
        /// cbomodel, without revalidating conditions. The parameter paxiuzhengcool hides the static
        /// field of the same name, so only the passed value is used. The first argument to
        /// database.getmodelRongliang depends on unit and language: 1 and 0 for KW English and
        /// Chinese, 4 and 3 for Kbtu/h. Only the model box is set; the type box keeps its text.
        /// </summary>
        public static bool getjudgenew(double paxiuzhengcool,string unit,string cbomodel)
        {
            switch (unit)
            {
                case "KW":
                    // Capped at 22 KW as in getjudge, e.g. 24 is looked up as 22.
                    if (paxiuzhengcool > 22)
                    {
                        switch (Init.selectlangle)
                        {
                            case "English":
                                // An empty result shows Init.cijixingmeiyou and returns false
                                // before the model box or labels change. Each check runs the query
                                // once for the count and again for the row.
                                if (database.getmodelRongliang(1, cbomodel, 22).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(1, cbomodel, 22).Tables[0].Rows[0]["客户化"] as string;

                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(0, cbomodel, 22).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(0, cbomodel, 22).Tables[0].Rows[0]["客户化"] as string;

                                break;
                            default:
                                break;
                        }

                    }
                    else
                    {

                        // At or below 22 KW the passed value is used directly.
                        switch (Init.selectlangle)
                        {
                            case "English":
                                if (database.getmodelRongliang(1, cbomodel, paxiuzhengcool).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                    heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(1, cbomodel, paxiuzhengcool).Tables[0].Rows[0]["客户化"] as string;
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(0, cbomodel, paxiuzhengcool).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(0, cbomodel, paxiuzhengcool).Tables[0].Rows[0]["客户化"] as string;

                                    
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case "Kbtu/h":
                    // The Kbtu/h cap is 75, e.g. 80 is looked up as 75.
                    if (paxiuzhengcool > 75)
                    {
                        switch (Init.selectlangle)
                        {
                            case "English":
                                if (database.getmodelRongliang(4, cbomodel, 75).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(4, cbomodel, 75).Tables[0].Rows[0]["客户化"] as string;
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(3, cbomodel, 75).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(3, cbomodel, 75).Tables[0].Rows[0]["客户化"] as string;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (Init.selectlangle)
                        {
                            case "English":
                                if (database.getmodelRongliang(4, cbomodel, paxiuzhengcool).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(4, cbomodel, paxiuzhengcool).Tables[0].Rows[0]["客户化"] as string;
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(3, cbomodel, paxiuzhengcool).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(3, cbomodel, paxiuzhengcool).Tables[0].Rows[0]["客户化"] as string;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }
            // Reached when a model was set, or when unit or language matched no case; in that case
            // the labels follow the model box's existing text.
            heatsoftwarerecommend.getlblsoftcold().Text = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                        heatsoftwarerecommend.getlblsofthot().Text = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                return true;

        }
        /// <summary>
        /// Heating counterpart of getjudgenew, with caps of 25 KW and 80 Kbtu/h. The
        /// getmodelRongliang arguments are 6 and 5 for KW English and Chinese, and 8 and 7 for
        /// Kbtu/h. The parameter is named paxiuzhenhot and leaves the static paxiuzhengHot
        /// untouched.
        /// </summary>
        public static bool gethotjudgenew(double paxiuzhenhot, string unit, string cbomodel)
        {
            switch (unit)
            {
                case "KW":
                    if (paxiuzhenhot > 25)
                    {

                        switch (Init.selectlangle)
                        {
                            case "English":
                                // If no model matches the filter at the capped value,
                                // Init.cijixingmeiyou is shown and the method returns false with
                                // the boxes unchanged.
                                if (database.getmodelRongliang(6, cbomodel, 25).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(6, cbomodel, 25).Tables[0].Rows[0]["客户化"] as string;
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(5, cbomodel, 25).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(5, cbomodel, 25).Tables[0].Rows[0]["客户化"] as string;

                                break;
                            default:
                                break;
                        }

                    }
                    else
                    {

                        // At or below 25 KW the passed value is used directly.
                        switch (Init.selectlangle)
                        {
                            case "English":
                                if (database.getmodelRongliang(6, cbomodel, paxiuzhenhot).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(6, cbomodel, paxiuzhenhot).Tables[0].Rows[0]["客户化"] as string;
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(5, cbomodel, paxiuzhenhot).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(5, cbomodel, paxiuzhenhot).Tables[0].Rows[0]["客户化"] as string;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case "Kbtu/h":
                    // e.g. 95 Kbtu/h is looked up as 80.
                    if (paxiuzhenhot > 80)
                    {
                        switch (Init.selectlangle)
                        {
                            case "English":
                                if (database.getmodelRongliang(8, cbomodel, 80).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(8, cbomodel, 80).Tables[0].Rows[0]["客户化"] as string;
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(7, cbomodel, 80).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(7, cbomodel, 80).Tables[0].Rows[0]["客户化"] as string;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (Init.selectlangle)
                        {
                            case "English":
                                if (database.getmodelRongliang(8, cbomodel, paxiuzhenhot).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(8, cbomodel, paxiuzhenhot).Tables[0].Rows[0]["客户化"] as string;
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(7, cbomodel, paxiuzhenhot).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                heatsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(7, cbomodel, paxiuzhenhot).Tables[0].Rows[0]["客户化"] as string;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }
            // Both labels are read from getAccess(11, ...), the same query used on the cooling
            // side.
            heatsoftwarerecommend.getlblsoftcold().Text = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                        heatsoftwarerecommend.getlblsofthot().Text = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                return true;

        }
    }
}
