/*
 * Validates the cooling and heating design conditions typed into the VRFCold, VRFRoom and VRFHot
 * forms. It scales a capacity by a correction factor read from the database, then writes a
 * recommended indoor unit into the VRFsoftwarerecommend combo boxes and capacity labels. getjudge
 * and gethotjudge convert Fahrenheit entries to Celsius, reject out-of-range values with a message
 * box, look up the factor and keep the scaled capacity in a static field before querying a unit
 * that fits it. getjudgenew and gethotjudgenew repeat the unit lookup within a chosen model,
 * starting from a capacity that is already scaled. The bool result only reports whether the inputs
 * or the lookup were accepted; the actual selection lands in shared form controls.
 */
using fennoVex.ADO;
using System;
using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// Has only static members, so its fields and the form controls it writes are shared by every
    /// caller.
    /// </summary>
    class VRFWorkingparam
    {
        /// <summary>
        /// Hold the last scaled capacity (pa times the table factor) from getjudge and gethotjudge.
        /// They start at 0 and change only when the range gate in those methods passes, so after a
        /// rejected input they keep the previous value.
        /// </summary>
        public static double paxiuzhengcool = 0, paxiuzhengHot = 0;
        /// <summary>
        /// Cooling check and selection: converts the temperatures to Celsius if needed,
        /// range-checks them, then reads a factor from the adjustment table using the outdoor
        /// temperature, rounded humidity and indoor temperature. It multiplies pa by that factor
        /// and picks a unit capped at 22 KW or 75 Kbtu/h. It returns true after filling the
        /// recommend boxes, or false after showing the message for the first failing input.
        /// </summary>
        public static bool getjudge(string ingan, string inxiang, string outgan, double pa, string unit)
        {
            // Converts a Fahrenheit entry to whole Celsius with Math.Round's default to-even
            // rounding, e.g. 77 becomes (77 - 32) / 1.8 = 25, giving "25". It applies only when
            // the cooling form's flag is 1.
            if (VRFCold.getcbocoldinganunitpa().Text == "℉" && VRFCold.coldset == 1)
            {
                ingan = Math.Round((double.Parse(ingan) - 32) / 1.8, 0).ToString();
            }
            if (VRFCold.getcbocoldoutganunitpa().Text == "℉" && VRFCold.coldset == 1)
            {
                outgan = Math.Round((double.Parse(outgan) - 32) / 1.8, 0).ToString();
            }
            // Tested independently of the VRFCold conditions above; this one reads the VRFRoom
            // form's unit box and its roomset flag.
            if (VRFRoom.getcboroominganpa().Text == "℉" && VRFRoom.roomset == 1)
            {
                ingan = Math.Round((double.Parse(ingan) - 32) / 1.8, 0).ToString();
            }
            if (VRFRoom.getcboroomoutganpa().Text == "℉" && VRFRoom.roomset == 1)
            {
                outgan = Math.Round((double.Parse(outgan) - 32) / 1.8, 0).ToString();
            }
            // ingan and outgan go through int.Parse, so they must be whole-number strings by this
            // point; a Celsius entry such as "25.5" throws FormatException. The accepted range is
            // 20..34 indoor, 10..54 outdoor and humidity strictly between 0.4 and 1.1.
            if (int.Parse(ingan) > 19 && int.Parse(ingan) < 35 && double.Parse(inxiang) > 0.4 && double.Parse(inxiang) < 1.1 && int.Parse(outgan) > 9 && int.Parse(outgan) < 55)
            {
                // Rounds the humidity to one decimal, with halves going away from zero, to match
                // the table's key: 0.45 becomes "0.5" and 0.44 becomes "0.4".
                string xiang = Math.Round((double.Parse(inxiang) / 1), 1, MidpointRounding.AwayFromZero).ToString();
                // The factor column is built from the indoor temperature, e.g. ingan "27" reads
                // column "InDBT_27". Rows[0] throws IndexOutOfRangeException if no row matches
                // this outdoor temperature and humidity.
                double jia = double.Parse(VRFIndoorUnit.db.getAccessadjust(0, outgan, xiang).Tables[0].Rows[0]["InDBT_" + ingan].ToString());
                // Stored before the unit switch, so the field is updated even when unit matches
                // neither case and no unit is selected.
                paxiuzhengcool = pa * jia;
                switch (unit)
                {
                    // Above 22 the lookup is made with 22 itself, so any larger load gets the unit
                    // found for 22. The first argument, 11, selects the KW query.
                    case "KW":
                        if (pa * jia > 22)
                        {
                            // The language picks which type column fills the type box. Any other
                            // value of Init.selectlangle leaves both boxes unchanged, and the code
                            // below then works with whatever text cbsoft already holds.
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    VRFsoftwarerecommend.getcbosofttype().Text=VRFIndoorUnit.db.getAccessxu(11, 22).Tables[0].Rows[0]["内机类型英语"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(11, 22).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                                case "Chinese":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(11, 22).Tables[0].Rows[0]["内机类型"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(11, 22).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                            }
                        }
                        else
                        {
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    // At or below the cap, the scaled value goes in unrounded,
                                    // e.g. pa 10 with factor 0.95 queries 9.5. Each box runs its
                                    // own identical query.
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(11, pa * jia).Tables[0].Rows[0]["内机类型英语"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(11, pa*jia).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                                case "Chinese":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(11, pa * jia).Tables[0].Rows[0]["内机类型"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(11, pa * jia).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                            }
                        }
                        break;
                    // Same scheme for Kbtu/h loads, using query 5 and a cap of 75.
                    case "Kbtu/h":
                        if (pa * jia > 75)
                        {
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(5, 75).Tables[0].Rows[0]["内机类型英语"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(5, 75).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                                case "Chinese":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(5, 75).Tables[0].Rows[0]["内机类型"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(5, 75).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                            }
                        }
                        else
                        {
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(5, pa * jia).Tables[0].Rows[0]["内机类型英语"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(5, pa * jia).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                                case "Chinese":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(5, pa * jia).Tables[0].Rows[0]["内机类型"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(5, pa * jia).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                            }
                           
                        }
                        
                        break;
                }
                // ds and both labels come from three separate queries keyed on the cbsoft text
                // just written. If that text matches no row, the Rows[0] reads throw.
                VRFIndoorUnit.ds = VRFIndoorUnit.db.getAccess(11, VRFsoftwarerecommend.getcbsoft().Text);
                // The labels show the two capacity columns of the chosen unit, whichever unit the
                // user selected.
                VRFsoftwarerecommend.getlblsoftcold().Text = VRFIndoorUnit.db.getAccess(11, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                VRFsoftwarerecommend.getlblsofthot().Text = VRFIndoorUnit.db.getAccess(11, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                return true;
            }
            else
            {
                // Only the first failing input is reported, checked in the order indoor
                // temperature, humidity, outdoor temperature. The temperatures compared here are
                // already converted to Celsius.
                if (int.Parse(ingan) <= 19 || int.Parse(ingan) >= 35)
                {
                    // The wording depends on which unit the user typed in, using the same form and
                    // flag tests as the conversion at the top.
                    if ((VRFCold.getcbocoldinganunitpa().Text == "℉" && VRFCold.coldset == 1) || (VRFRoom.getcboroominganpa().Text == "℉" && VRFRoom.roomset == 1))
                    {
                        MessageBox.Show(Init.yinzhiganqiuin);
                    }
                    else
                    {
                        MessageBox.Show(Init.shineiganqiu);
                    }
                    
                    return false;
                }
                else if (double.Parse(inxiang) < 0.5 || double.Parse(inxiang) > 1)
                {
                    // Reached only when the indoor temperature is in range and the humidity is 0.4
                    // or less, or 1.1 or more.
                    MessageBox.Show(Init.xiangduishidu);
                    return false;
                }
                else if (int.Parse(outgan) <= 9 || int.Parse(outgan) >= 55)
                {
                    if ((VRFCold.getcbocoldoutganunitpa().Text == "℉" && VRFCold.coldset == 1) || (VRFRoom.getcboroomoutganpa().Text == "℉" && VRFRoom.roomset == 1))
                    {
                        // These are the Celsius gate bounds converted back: 9 ℃ is 9 × 1.8 + 32 =
                        // 48.2 ℉, and 55 ℃ is 131 ℉.
                        MessageBox.Show("Outdoor design temperature in 48.2 ~ 131");
                    }
                    else
                    {
                        MessageBox.Show(Init.shiwaiganqiu);
                    }
                    
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        
        /// <summary>
        /// Heating counterpart of getjudge. The humidity is the outdoor one, the factor comes from
        /// adjustment table 1, and the caps are 25 KW and 80 Kbtu/h; the result is kept in
        /// paxiuzhengHot.
        /// </summary>
        public static bool gethotjudge(string ingan,  string outgan, string outxiang, double pa, string unit)
        {
            // Converts on the heating form's unit boxes alone, with no set flag involved, e.g. 5 ℉
            // becomes (5 - 32) / 1.8 = -15, giving "-15".
            if (VRFHot.getcbohotoutganpa().Text == "℉")
            {
                outgan = Math.Round((double.Parse(outgan) - 32) / 1.8, 0).ToString();
            }
            if (VRFHot.getcbohotinganpa().Text == "℉")
            {
                ingan = Math.Round((double.Parse(ingan) - 32) / 1.8, 0).ToString();
            }
            // Indoor bounds are inclusive, 16..24; humidity runs from 0.5 to 1 inclusive; outdoor
            // is -19..13 after conversion.
            if (int.Parse(ingan) >= 16 && int.Parse(ingan) <= 24 && double.Parse(outxiang) >= 0.5 && double.Parse(outxiang) <= 1 && int.Parse(outgan) > -20 && int.Parse(outgan) < 14)
            {
                string xiang = Math.Round((double.Parse(outxiang) / 1), 1, MidpointRounding.AwayFromZero).ToString();
                // The rounding and column naming work as in getjudge, e.g. outxiang "0.85" gives
                // key "0.9". Rows[0] throws if the table has no such row.
                double jia = double.Parse(VRFIndoorUnit.db.getAccessadjust(1, outgan, xiang).Tables[0].Rows[0]["InDBT_" + ingan].ToString());
                paxiuzhengHot = pa * jia;
                // ds is filled from the uncapped scaled load before the unit switch, so it can
                // differ from the capped query that sets the boxes below.
                VRFIndoorUnit.ds = VRFIndoorUnit.db.getAccessxu(12, pa * jia);
                switch (unit)
                {
                    case "KW":
                        // Loads above 25 KW are looked up with 25 through query 12.
                        if (pa * jia > 25)
                        {
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(12, 25).Tables[0].Rows[0]["内机类型英语"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(12, 25).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                                case "Chinese":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(12, 25).Tables[0].Rows[0]["内机类型"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(12, 25).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                            }
                        }
                        else
                        {
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(12, pa*jia).Tables[0].Rows[0]["内机类型英语"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(12, pa*jia).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                                case "Chinese":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(12, pa * jia).Tables[0].Rows[0]["内机类型"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(12, pa * jia).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                            }
                        }
                        
                        break;
                    case "Kbtu/h":
                        // The Kbtu/h branch uses query 9 and a cap of 80.
                        if (pa * jia > 80)
                        {
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(9, 80).Tables[0].Rows[0]["内机类型英语"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(9, 80).Tables[0].Rows[0]["客户化"].ToString();
                                    break;
                                case "Chinese":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(9, 80).Tables[0].Rows[0]["内机类型"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(9, 80).Tables[0].Rows[0]["客户化"].ToString(); 
                                    break;
                            }
                        }
                        else
                        {
                            switch (Init.selectlangle)
                            {
                                case "English":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(9, pa * jia).Tables[0].Rows[0]["内机类型英语"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(9, pa * jia).Tables[0].Rows[0]["客户化"].ToString(); 
                                    break;
                                case "Chinese":
                                    VRFsoftwarerecommend.getcbosofttype().Text = VRFIndoorUnit.db.getAccessxu(9, pa * jia).Tables[0].Rows[0]["内机类型"].ToString();
                                    VRFsoftwarerecommend.getcbsoft().Text = VRFIndoorUnit.db.getAccessxu(9, pa * jia).Tables[0].Rows[0]["客户化"].ToString();  
                                    break;
                            }
                           
                        }
                        
                        break;
                }
                // The heating path reads its labels through query 3, whereas getjudge uses 11. The
                // unit is again keyed by the cbsoft text.
                VRFsoftwarerecommend.getlblsoftcold().Text = VRFIndoorUnit.db.getAccess(3, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                VRFsoftwarerecommend.getlblsofthot().Text = VRFIndoorUnit.db.getAccess(3, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                return true;
            }
            else
            {
                // Checks run in the same order as in getjudge, each against the bounds of the
                // heating gate above.
                if (int.Parse(ingan) < 16 || int.Parse(ingan) > 24)
                {
                    if (VRFHot.getcbohotinganpa().Text == "℉")
                    {
                        // 16 ℃ is 16 × 1.8 + 32 = 60.8 ℉, and 24 ℃ is 75.2 ℉, matching the
                        // inclusive indoor bounds.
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
                    // Reached only when the indoor temperature is in range and the humidity is
                    // outside 0.5..1.
                    MessageBox.Show(Init.xiangduishidu);
                    return false;
                }
                else if (int.Parse(outgan) <= -20 || int.Parse(outgan) >= 14)
                {
                    if (VRFHot.getcbohotoutganpa().Text == "℉")
                    {
                        // This matches the bounds checked above: -20 ℃ is -4 ℉, and 14 ℃ is 57.2
                        // ℉.
                        MessageBox.Show("Outdoor design temperature in -4 ~ 57.2");
                    }
                    else
                    {
                        MessageBox.Show(Init.shiwaiganHot);
                    }
                   
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// Picks a unit of the model cbomodel for an already scaled cooling load, without reading
        /// any temperature. The parameter hides the static field of the same name, so the value the
        /// caller passes is what counts. Returns false with a message when the model has no
        /// matching row; in that case cbsoft keeps its old text and the labels are not refreshed.
        /// </summary>
        public static bool getjudgenew(double paxiuzhengcool, string unit, string cbomodel)
        {
            switch (unit)
            {
                case "KW":
                    // Same 22 cap as getjudge; larger loads query with 22.
                    if (paxiuzhengcool > 22)
                    {
                        switch (Init.selectlangle)
                        {
                            case "English":
                                // Query codes depend on unit and language: KW uses 1 for English
                                // and 0 for Chinese. The row count is checked before Rows[0] is
                                // read, so an empty result ends in the message rather than an
                                // exception.
                                if (database.getmodelRongliang(1, cbomodel, 22).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                // Repeats the query just checked and takes the first row's value
                                // for cbsoft. Unlike getjudge, the type box is left as it was.
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(1, cbomodel, 22).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(0, cbomodel, 22).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(0, cbomodel, 22).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                        }
                    }
                    else
                    {
                        switch (Init.selectlangle)
                        {
                            case "English":
                                if (database.getmodelRongliang(1, cbomodel, paxiuzhengcool).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(1, cbomodel, paxiuzhengcool).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(0, cbomodel, paxiuzhengcool).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(0, cbomodel, paxiuzhengcool).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                        }
                    }

                    break;
                case "Kbtu/h":
                    // The Kbtu/h codes are 4 for English and 3 for Chinese, with a cap of 75.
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
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(4, cbomodel, 75).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(3, cbomodel, 75).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(3, cbomodel, 75).Tables[0].Rows[0]["客户化"].ToString();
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
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(4, cbomodel, paxiuzhengcool).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(3, cbomodel, paxiuzhengcool).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(3, cbomodel, paxiuzhengcool).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                        }

                    }

                    break;
            }
            // Also reached when unit or language matches no case. The labels are then refreshed
            // from the cbsoft text already present, which must match a row or Rows[0] throws.
            VRFsoftwarerecommend.getlblsoftcold().Text = VRFIndoorUnit.db.getAccess(3, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
            VRFsoftwarerecommend.getlblsofthot().Text = VRFIndoorUnit.db.getAccess(3, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
            return true;
        }
        /// <summary>
        /// Heating counterpart of getjudgenew, with caps of 25 KW and 80 Kbtu/h. It picks within
        /// cbomodel and returns false, leaving cbsoft unchanged, when nothing matches.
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
                                // The KW codes are 6 for English and 5 for Chinese; loads above 25
                                // query with 25.
                                if (database.getmodelRongliang(6, cbomodel, 25).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(6, cbomodel, 25).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(5, cbomodel, 25).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(5, cbomodel, 25).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                        }
                    }
                    else
                    {
                        switch (Init.selectlangle)
                        {
                            case "English":
                                if (database.getmodelRongliang(6, cbomodel, paxiuzhenhot).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(6, cbomodel, paxiuzhenhot).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(5, cbomodel, paxiuzhenhot).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(5, cbomodel, paxiuzhenhot).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                        }
                    }

                    break;
                case "Kbtu/h":
                    // The Kbtu/h codes are 8 for English and 7 for Chinese; loads above 80 query
                    // with 80.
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
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(8, cbomodel, 80).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(7, cbomodel, 80).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(7, cbomodel, 80).Tables[0].Rows[0]["客户化"].ToString();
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
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(8, cbomodel, paxiuzhenhot).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                            case "Chinese":
                                if (database.getmodelRongliang(7, cbomodel, paxiuzhenhot).Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(Init.cijixingmeiyou);
                                    return false;
                                }
                                VRFsoftwarerecommend.getcbsoft().Text = database.getmodelRongliang(7, cbomodel, paxiuzhenhot).Tables[0].Rows[0]["客户化"].ToString();
                                break;
                        }

                    }

                    break;
            }
            // As in the other methods, both labels come from query 3 on the current cbsoft text,
            // so they reflect the unit just chosen. If no case matched above, they reflect the
            // unit that was already there.
            VRFsoftwarerecommend.getlblsoftcold().Text = VRFIndoorUnit.db.getAccess(3, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
            VRFsoftwarerecommend.getlblsofthot().Text = VRFIndoorUnit.db.getAccess(3, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
            return true;
        }
    }
}
