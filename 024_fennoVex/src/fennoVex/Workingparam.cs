/*
 * Validates cooling or heating design conditions and scales a requested capacity by a factor read
 * from a lookup table. It then writes the matching indoor-unit entry into the softwarerecommend
 * combo boxes and capacity labels. getjudge and gethotjudge convert ℉ inputs to whole °C,
 * range-check them, read the factor from the column named InDBT_ plus the indoor temperature, and
 * store the scaled capacity in paxiuzhengcool or paxiuzhengHot. getjudgenew and gethotjudgenew
 * skip that step and choose a unit of a given model for an already scaled capacity. Problems are
 * shown with MessageBox and give false; true means the UI controls now hold the selection.
 */
using System;
using System.Windows.Forms;
using fennoVex.ADO;

namespace fennoVex
{
    class Workingparam
    {
        /// <summary>
        /// Last scaled cooling capacity (pa times the table factor). getjudge writes it before the
        /// capacity limit is checked, so it is updated even when getjudge then returns false.
        /// </summary>
        public static double paxiuzhengcool = 0;
        /// <summary>
        /// Heating counterpart of paxiuzhengcool; gethotjudge writes it under the same rule, before
        /// its limit check.
        /// </summary>
        public static double paxiuzhengHot = 0;
        /// <summary>
        /// Cooling path. ingan and outgan are temperature strings, inxiang is a fraction such as
        /// "0.6", pa is the requested capacity and unit is "KW" or "Kbtu/h". After any ℉ conversion
        /// both temperatures must be whole numbers, because int.Parse throws on a string such as
        /// "25.5". Unparsable text in any argument throws rather than returning false.
        /// </summary>
        public static bool getjudge(string ingan, string inxiang, string outgan, double pa, string unit)
        {
            // Conversion happens only when the Cold combo shows ℉ and Cold.coldset is 1. For
            // example, 80 ℉ gives (80 - 32) / 1.8 = 26.67, which rounds to "27".
            if (Cold.getcbocoldinganunitpa().Text == "℉" && Cold.coldset == 1)
            {
                ingan = Math.Round((Double.Parse(ingan) - 32) / 1.8,0).ToString();
            }
            if (Cold.getcbocoldoutganunitpa().Text == "℉" && Cold.coldset == 1)
            {
                outgan = Math.Round((Double.Parse(outgan) - 32) / 1.8,0).ToString();
            }
            // The Room checks run after the Cold ones on the same variables, so each one works on
            // whatever value the earlier step left.
            if (Room.getcboroominganpa().Text == "℉" && Room.roomset == 1)
            {
                ingan = Math.Round((Double.Parse(ingan) - 32) / 1.8,0).ToString();
            }
            if (Room.getcboroomoutganpa().Text == "℉" && Room.roomset == 1)
            {
                outgan = Math.Round((Double.Parse(outgan) - 32) / 1.8,0).ToString();
            }
            // Accepted window: indoor 20 to 34 °C, humidity strictly between 0.4 and 1.1, and
            // outdoor 10 to 54 °C. Any failure falls to the else-if chain below, which shows one
            // message.
            if (int.Parse(ingan) > 19 && int.Parse(ingan) < 35 && Double.Parse(inxiang) > 0.4 && Double.Parse(inxiang) < 1.1 && int.Parse(outgan) > 9 && int.Parse(outgan) < 55)
            {
                // Rounds humidity to one decimal, with halves going away from zero, so it can
                // serve as a table key; 0.83 becomes "0.8". Dividing by 1 leaves the value
                // unchanged.
                string xiangdui = Math.Round(Double.Parse(inxiang) / 1, 1, MidpointRounding.AwayFromZero).ToString();
                // Selector 0 here (1 in gethotjudge). The factor comes from the first returned
                // row, in the column InDBT_ followed by the indoor temperature, e.g. InDBT_27. The
                // cell is cast to string, so the column must hold text, and an empty result throws
                // on Rows[0].
                double c = Double.Parse((String)(IndoorUnit.db.getAccessadjust(0, outgan, xiangdui).Tables[0].Rows[0]["InDBT_" + ingan]));
                // Example: pa 5 and c 1.1 store 5.5.
                paxiuzhengcool = pa * c;
                // Units other than "KW" and "Kbtu/h" reach the default branch. They leave the
                // combo boxes as they were, still go on to the label lookup, and return true.
                switch (unit)
                {
                    case "KW":
                        // 11 is the upper bound for the scaled capacity in KW. The getAccessxu
                        // query is repeated for each column read.
                        if (pa * c <= 11)
                        {

                            // Only the type column differs by language (内机类型英语 or 内机类型); both
                            // languages fill getcbsoft from 客户化. Any other language value leaves
                            // both controls unchanged.
                            switch (Init.selectlangle)
                            {
                                case ("English"): //英语
                                    softwarerecommend.getcbosofttype().Text = (String)(IndoorUnit.db.getAccessxu(11, pa * c).Tables[0].Rows[0]["内机类型英语"]);
                                    softwarerecommend.getcbsoft().Text = (String)(IndoorUnit.db.getAccessxu(11, pa * c).Tables[0].Rows[0]["客户化"]);
                                    break;
                                case ("Chinese"):  //中文
                                    softwarerecommend.getcbosofttype().Text = (String)(IndoorUnit.db.getAccessxu(11, pa * c).Tables[0].Rows[0]["内机类型"]);
                                    softwarerecommend.getcbsoft().Text = (String)(IndoorUnit.db.getAccessxu(11, pa * c).Tables[0].Rows[0]["客户化"]);
                                    break;
                            }
                        }
                        else
                        {
                            // Both language cases show the same message. If Init.selectlangle
                            // matches neither, no message appears, the switch exits, and the
                            // method carries on to the label lookup and returns true.
                            switch (Init.selectlangle)
                            {
                                case ("English"): //英语
                                    MessageBox.Show(Init.meiyoupipeideneiji);
                                    return false;
                                case ("Chinese"):  //中文
                                    MessageBox.Show(Init.meiyoupipeideneiji);
                                    return false;
                            }
                        }

                        break;
                    // Same pattern as KW, but with a limit of 36 and query selector 5 instead of
                    // 11.
                    case "Kbtu/h":
                        if (pa * c <= 36)
                        {

                            switch (Init.selectlangle)
                            {
                                case ("English"): //英语
                                    softwarerecommend.getcbosofttype().Text = (String)(IndoorUnit.db.getAccessxu(5, pa * c).Tables[0].Rows[0]["内机类型英语"]);
                                    softwarerecommend.getcbsoft().Text = (String)(IndoorUnit.db.getAccessxu(5, pa * c).Tables[0].Rows[0]["客户化"]);
                                    break;
                                case ("Chinese"):  //中文
                                    softwarerecommend.getcbosofttype().Text = (String)(IndoorUnit.db.getAccessxu(5, pa * c).Tables[0].Rows[0]["内机类型"]);
                                    softwarerecommend.getcbsoft().Text = (String)(IndoorUnit.db.getAccessxu(5, pa * c).Tables[0].Rows[0]["客户化"]);
                                    break;
                            }
                        }
                        else
                        {
                            switch (Init.selectlangle)
                            {
                                case ("English"): //英语
                                    MessageBox.Show(Init.meiyoupipeideneiji);
                                    return false;
                                case ("Chinese"):  //中文
                                    MessageBox.Show(Init.meiyoupipeideneiji);
                                    return false;
                            }
                        }

                        break;
                    default:
                        break;
                }
                // Reached after a selection, or when unit or language matched no case. The lookup
                // uses whatever text getcbsoft holds, and an entry with no rows makes Rows[0]
                // throw. IndoorUnit.ds keeps the full result set.
                IndoorUnit.ds = IndoorUnit.db.getAccess(11, softwarerecommend.getcbsoft().Text);
                // The labels show the two capacity columns of that entry; the same query runs
                // again for each label.
                softwarerecommend.getlblsoftcold().Text = IndoorUnit.db.getAccess(11, softwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                softwarerecommend.getlblsofthot().Text = IndoorUnit.db.getAccess(11, softwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                return true;
            }
            else if (int.Parse(ingan) <= 19 || int.Parse(ingan) >= 35)
            {
                // The fixed ℉ wording is chosen by the same combo and flag tests used for
                // conversion; otherwise the localized text from Init is shown.
                if ((Cold.getcbocoldinganunitpa().Text == "℉" && Cold.coldset == 1) || (Room.getcboroominganpa().Text == "℉" && Room.roomset == 1))
                {
                    MessageBox.Show("Dry bulb temperature in 66.2 - 98 ℉");  //干球温度出错 
                }
                else
                {
                    MessageBox.Show(Init.shineiganqiu);  //干球温度出错 
                }
                return false;
            }
            else if (Double.Parse(inxiang) < 0.5 || Double.Parse(inxiang) > 1)
            {
                MessageBox.Show(Init.xiangduishidu);  //相对湿度出错
                return false;
            }
            else if (int.Parse(outgan) <= 9 || int.Parse(outgan) >= 55)
            {
                if ((Cold.getcbocoldoutganunitpa().Text == "℉" && Cold.coldset == 1) || (Room.getcboroomoutganpa().Text == "℉" && Room.roomset == 1))
                {
                    MessageBox.Show("Outdoor design temperature in 50 ~ 129.2 ℉");  //室外温度出错
                }
                else
                {
                    MessageBox.Show(Init.shiwaiganqiu);  //室外温度出错
                }
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Heating path, same flow as getjudge, with outxiang as the humidity. Conversion depends
        /// only on the Hot combos, with no set flag. Window: indoor 17 to 23 °C and outdoor -19 to
        /// 13 °C; e.g. 14 ℉ becomes (14 - 32) / 1.8 = -10.
        /// </summary>
        public static bool gethotjudge(string ingan, string outgan, string outxiang, double pa, string unit)
        {
            if (Hot.getcbohotoutganpa().Text == "℉")
            {
                outgan = Math.Round((Double.Parse(outgan) - 32) / 1.8,0).ToString();
            }
            if (Hot.getcbohotinganpa().Text == "℉")
            {
                ingan = Math.Round((Double.Parse(ingan) - 32) / 1.8,0).ToString();
            }
            if (int.Parse(ingan) > 16 && int.Parse(ingan) < 24 && Double.Parse(outxiang) > 0.4 && Double.Parse(outxiang) < 1.1 && int.Parse(outgan) > -20 && int.Parse(outgan) < 14)
            {
                string xiangdui = Math.Round(Double.Parse(outxiang) / 1, 1, MidpointRounding.AwayFromZero).ToString();
                // Uses selector 1 of getAccessadjust, keyed by outdoor temperature and rounded
                // humidity as in the cooling path.
                double c = Double.Parse((String)(IndoorUnit.db.getAccessadjust(1, outgan, xiangdui).Tables[0].Rows[0]["InDBT_" + ingan]));
                // IndoorUnit.ds is set from the selector-12 query at once, before the unit and
                // limit checks, so it changes even when the method then returns false.
                IndoorUnit.ds = IndoorUnit.db.getAccessxu(12, pa * c);
                paxiuzhengHot = pa * c;
                switch (unit)
                {
                    case "KW":
                        // Limits are 12 in KW (selector 12) and 40 in Kbtu/h (selector 9).
                        if (pa * c <= 12)
                        {

                            switch (Init.selectlangle)
                            {
                                case ("English"): //英语
                                    softwarerecommend.getcbosofttype().Text = (String)(IndoorUnit.db.getAccessxu(12, pa * c).Tables[0].Rows[0]["内机类型英语"]);
                                    softwarerecommend.getcbsoft().Text = (String)(IndoorUnit.db.getAccessxu(12, pa * c).Tables[0].Rows[0]["客户化"]);
                                    break;
                                case ("Chinese"):  //中文
                                    softwarerecommend.getcbosofttype().Text = (String)(IndoorUnit.db.getAccessxu(12, pa * c).Tables[0].Rows[0]["内机类型"]);
                                    softwarerecommend.getcbsoft().Text = (String)(IndoorUnit.db.getAccessxu(12, pa * c).Tables[0].Rows[0]["客户化"]);
                                    break;
                            }
                        }
                        else
                        {
                            switch (Init.selectlangle)
                            {
                                case ("English"): //英语
                                    MessageBox.Show(Init.meiyoupipeideneiji);
                                    return false;
                                case ("Chinese"):  //中文
                                    MessageBox.Show(Init.meiyoupipeideneiji);
                                    return false;
                            }
                        }

                        break;
                    case "Kbtu/h":
                        if (pa * c <= 40)
                        {

                            switch (Init.selectlangle)
                            {
                                case ("English"): //英语
                                    softwarerecommend.getcbosofttype().Text = (String)(IndoorUnit.db.getAccessxu(9, pa * c).Tables[0].Rows[0]["内机类型英语"]);
                                    softwarerecommend.getcbsoft().Text = (String)(IndoorUnit.db.getAccessxu(9, pa * c).Tables[0].Rows[0]["客户化"]);
                                    break;
                                case ("Chinese"):  //中文
                                    softwarerecommend.getcbosofttype().Text = (String)(IndoorUnit.db.getAccessxu(9, pa * c).Tables[0].Rows[0]["内机类型"]);
                                    softwarerecommend.getcbsoft().Text = (String)(IndoorUnit.db.getAccessxu(9, pa * c).Tables[0].Rows[0]["客户化"]);
                                    break;
                            }
                        }
                        else
                        {
                            switch (Init.selectlangle)
                            {
                                case ("English"): //英语
                                    MessageBox.Show(Init.meiyoupipeideneiji);
                                    return false;
                                case ("Chinese"):  //中文
                                    MessageBox.Show(Init.meiyoupipeideneiji);
                                    return false;
                            }
                        }

                        break;
                    // Other units skip the selection and still return true after the label lookup.
                    default:
                        break;
                }
                // Labels use selector 3 of getAccess here, where the cooling methods use 11.
                softwarerecommend.getlblsoftcold().Text = IndoorUnit.db.getAccess(3, softwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                softwarerecommend.getlblsofthot().Text = IndoorUnit.db.getAccess(3, softwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();

                return true;
            }
            else if (int.Parse(ingan) <= 16 || int.Parse(ingan) >= 24)
            {
                if (Hot.getcbohotinganpa().Text == "℉")
                {
                    MessageBox.Show("Dry bulb temperature in 60.8 ~ 75.2 ℉");  //干球温度出错 
                }
                else
                {
                    MessageBox.Show(Init.shineiganHot);  //干球温度出错 
                }
                return false;
            }
            else if (Double.Parse(outxiang) < 0.5 || Double.Parse(outxiang) > 1)
            {
                MessageBox.Show(Init.xiangduishidu);  //相对湿度出错
                return false;
            }
            else if (int.Parse(outgan) <= -20 || int.Parse(outgan) >= 14)
            {
                if (Hot.getcbohotoutganpa().Text == "℉")
                {
                    MessageBox.Show("Outdoor design temperature in -4 ~ 57.2");  //室外温度出错
                }
                else
                {
                    MessageBox.Show(Init.shiwaiganHot);  //室外温度出错
                }
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Chooses a unit of model cbomodel for an already scaled cooling capacity, with no
        /// conversion or range checks. The parameter paxiuzhengcool hides the static field of the
        /// same name, so only the argument is read. Only getcbsoft is set; getcbosofttype keeps its
        /// text.
        /// </summary>
        public static bool getjudgenew(double paxiuzhengcool, string unit, string cbomodel)
        {
            // Selectors passed to database.getmodelRongliang: KW uses 1 for English and 0 for
            // Chinese, and Kbtu/h uses 4 and 3. The capacity limits match getjudge: 11 and 36.
            switch (unit)
            {
                case "KW":
                    if (paxiuzhengcool <= 11)
                    {

                        switch (Init.selectlangle)
                        {
                            case ("English"): //英语
                                // An empty result means the model has no entry for this capacity.
                                // Checking it first is what keeps the Rows[0] read below from
                                // throwing.
                                if (database.getmodelRongliang(1, cbomodel, paxiuzhengcool).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                softwarerecommend.getcbsoft().Text = (String)(database.getmodelRongliang(1, cbomodel, paxiuzhengcool).Tables[0].Rows[0]["客户化"]);
                                break;
                            case ("Chinese"):  //中文
                                if (database.getmodelRongliang(0, cbomodel, paxiuzhengcool).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }

                                softwarerecommend.getcbsoft().Text = (String)(database.getmodelRongliang(0, cbomodel, paxiuzhengcool).Tables[0].Rows[0]["客户化"]);
                                break;
                        }
                    }
                    else
                    {
                        // As in getjudge, an unmatched language shows nothing and the method ends
                        // with return true.
                        switch (Init.selectlangle)
                        {
                            case ("English"): //英语
                                MessageBox.Show(Init.meiyoupipeideneiji);
                                return false;
                            case ("Chinese"):  //中文
                                MessageBox.Show(Init.meiyoupipeideneiji);
                                return false;
                        }
                    }

                    break;
                case "Kbtu/h":
                    if (paxiuzhengcool <= 36)
                    {

                        switch (Init.selectlangle)
                        {
                            case ("English"): //英语
                                if (database.getmodelRongliang(4, cbomodel, paxiuzhengcool).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                softwarerecommend.getcbsoft().Text = (String)(database.getmodelRongliang(4, cbomodel, paxiuzhengcool).Tables[0].Rows[0]["客户化"]);
                                break;
                            case ("Chinese"):  //中文
                                if (database.getmodelRongliang(3, cbomodel, paxiuzhengcool).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }

                                softwarerecommend.getcbsoft().Text = (String)(database.getmodelRongliang(3, cbomodel, paxiuzhengcool).Tables[0].Rows[0]["客户化"]);
                                break;
                        }
                    }
                    else
                    {
                        switch (Init.selectlangle)
                        {
                            case ("English"): //英语
                                MessageBox.Show(Init.meiyoupipeideneiji);
                                return false;
                            case ("Chinese"):  //中文
                                MessageBox.Show(Init.meiyoupipeideneiji);
                                return false;
                        }
                    }

                    break;
                default:
                    break;
            }
            // With an unmatched unit or language, the labels come from whatever getcbsoft already
            // held.
            softwarerecommend.getlblsoftcold().Text = IndoorUnit.db.getAccess(11, softwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
            softwarerecommend.getlblsofthot().Text = IndoorUnit.db.getAccess(11, softwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
            return true;

        }

        /// <summary>
        /// Heating counterpart of getjudgenew. Limits are 12 in KW and 40 in Kbtu/h. Selectors are
        /// 6/5 for KW and 8/7 for Kbtu/h (English/Chinese), and labels come from getAccess selector
        /// 3.
        /// </summary>
        public static bool gethotjudgenew(double paxiuzhenhot, string unit, string cbomodel)
        {
            switch (unit)
            {
                case "KW":
                    if (paxiuzhenhot <= 12)
                    {

                        switch (Init.selectlangle)
                        {
                            case ("English"): //英语
                                // An empty result shows Init.cijixingmeiyou and returns false
                                // before Rows[0] is read.
                                if (database.getmodelRongliang(6, cbomodel, paxiuzhenhot).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                softwarerecommend.getcbsoft().Text = (String)(database.getmodelRongliang(6, cbomodel, paxiuzhenhot).Tables[0].Rows[0]["客户化"]);
                                break;
                            case ("Chinese"):  //中文
                                if (database.getmodelRongliang(5, cbomodel, paxiuzhenhot).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                softwarerecommend.getcbsoft().Text = (String)(database.getmodelRongliang(5, cbomodel, paxiuzhenhot).Tables[0].Rows[0]["客户化"]);
                                break;
                        }
                    }
                    else
                    {
                        switch (Init.selectlangle)
                        {
                            case ("English"): //英语
                                MessageBox.Show(Init.meiyoupipeideneiji);
                                return false;
                            case ("Chinese"):  //中文
                                MessageBox.Show(Init.meiyoupipeideneiji);
                                return false;
                        }
                    }

                    break;
                case "Kbtu/h":
                    if (paxiuzhenhot <= 40)
                    {

                        switch (Init.selectlangle)
                        {
                            case ("English"): //英语
                                if (database.getmodelRongliang(8, cbomodel, paxiuzhenhot).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                softwarerecommend.getcbsoft().Text = (String)(database.getmodelRongliang(8, cbomodel, paxiuzhenhot).Tables[0].Rows[0]["客户化"]);
                                break;
                            case ("Chinese"):  //中文
                                if (database.getmodelRongliang(7, cbomodel, paxiuzhenhot).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                softwarerecommend.getcbsoft().Text = (String)(database.getmodelRongliang(7, cbomodel, paxiuzhenhot).Tables[0].Rows[0]["客户化"]);
                                break;
                        }
                    }
                    else
                    {
                        switch (Init.selectlangle)
                        {
                            case ("English"): //英语
                                MessageBox.Show(Init.meiyoupipeideneiji);
                                return false;
                            case ("Chinese"):  //中文
                                MessageBox.Show(Init.meiyoupipeideneiji);
                                return false;
                        }
                    }

                    break;
                default:
                    break;
            }
            // Same label step as in gethotjudge, with the query run once per label.
            softwarerecommend.getlblsoftcold().Text = IndoorUnit.db.getAccess(3, softwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
            softwarerecommend.getlblsofthot().Text = IndoorUnit.db.getAccess(3, softwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();

            return true;
        }


    }


}
