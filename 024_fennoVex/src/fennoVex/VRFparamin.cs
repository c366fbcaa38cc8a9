/*
 * Fills the labels of the indoor and outdoor unit forms with specification values read from a
 * database, choosing columns and unit suffixes by the current setting in Init.UNIT. getparamin
 * takes a row index into the indoor unit grid, reads the model key from that row's third cell and
 * runs query 11 against VRFIndoorUnit.db for each label, reading the first row of the first table.
 * getoutdoorparam takes a model name, runs query 12 with it and walks the outdoor form's controls,
 * writing text into labels picked out by their Name. Both methods only write to controls and
 * return nothing.
 */
using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// Holds no state of its own and reaches every control and the database through static
    /// accessors on VRFIndoorUnit and VRFOutDoorUnit.
    /// </summary>
    class VRFparamin
    {
        /// <summary>
        /// index must be a valid row of the indoor grid whose third cell holds a string, since that
        /// value is cast with (string) and used as the lookup key; a missing row or an empty result
        /// table throws rather than leaving labels blank.
        /// </summary>
        public static void getparamin(int index)
        {
         
            // If Init.UNIT matches neither case string exactly, no label is changed.
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    // The model, refrigerant and power lines use a direct string cast, so a
                    // non-string column value or a database null throws InvalidCastException here.
                    VRFIndoorUnit.getlblModelin().Text = (string)VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["内机型号"];
                    VRFIndoorUnit.getlblCoolbetween().Text = (string)VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["冷媒"];
                    VRFIndoorUnit.getlblPower().Text = (string)VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["电源"];
                    // The heating and cooling capacities go through ToString() instead of a cast,
                    // so any column type is accepted and simply gets the suffix appended.
                    VRFIndoorUnit.getlblZhihot().Text = VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["制热量英制"].ToString() + " KBtu";
                    VRFIndoorUnit.getlblZhicool().Text = VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["制冷量英制"].ToString() + " KBtu";
                    VRFIndoorUnit.getlblJing().Text = (string)VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["静压"] + " Pa";
                    VRFIndoorUnit.getlblFeng().Text = (string)VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["风量英制"] + " cfm";
                    VRFIndoorUnit.getlblNoise().Text = (string)VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["噪音级"] + " dB";
                    break;
                // Metric mode reads the same model, refrigerant, power, static pressure and noise
                // columns as imperial mode and differs only in the capacity and airflow columns
                // and their suffixes.
                case "Metric unit":
                    VRFIndoorUnit.getlblModelin().Text = (string)VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["内机型号"];
                    VRFIndoorUnit.getlblCoolbetween().Text = (string)VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["冷媒"];
                    VRFIndoorUnit.getlblPower().Text = (string)VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["电源"];
                    VRFIndoorUnit.getlblZhihot().Text = VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["制热量国际制"].ToString() + " KW";
                    VRFIndoorUnit.getlblZhicool().Text = VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["制冷量国际制"].ToString() + " KW";
                    VRFIndoorUnit.getlblJing().Text = (string)VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["静压"] + " Pa";
                    VRFIndoorUnit.getlblFeng().Text = (string)VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["风量国际制"] + " m³/h";
                    VRFIndoorUnit.getlblNoise().Text = (string)VRFIndoorUnit.db.getAccess(11, (string)VRFIndoorUnit.getDatagridView().Rows[index].Cells[2].Value).Tables[0].Rows[0]["噪音级"] + " dB";
                    break;
            }
          
        }
        /// <summary>
        /// name is both the key for query 12 and the text shown in the label named "type"; labels
        /// whose Name matches no case keep their text, and controls that are not labels are
        /// skipped.
        /// </summary>
        public static void getoutdoorparam(string name)
        {
           
            switch (Init.UNIT)
            {
                case "Imperial unit":
                    // Each matched label other than "type" runs its own query, so a name with no
                    // result row throws at the first such label reached in control order.
                    foreach (Control c in VRFOutDoorUnit.getcontral())
                    {
                        if (c is Label)
                        {
                            switch (c.Name)
                            {
                                case "type":
                                    c.Text = name;
                                    break;
                                case "lblcoolE":
                                    // In imperial mode lblcoolE and lblcool show the same raw
                                    // value with the same suffix, as do lblhotE and lblhotout.
                                    c.Text = VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["标称制冷量"] + " Btu";
                                    break;
                                case "lblcool":
                                    c.Text = VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["标称制冷量"] + " Btu";
                                    break;
                                case "lblhotE":
                                    c.Text = VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["标称制热量"] + " Btu";
                                    break;
                                case "lblhotout":
                                    c.Text = VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["标称制热量"] + " Btu";

                                    break;
                                case "lblcoolin":
                                    // Power input and supply voltage are shown unchanged in both
                                    // modes.
                                    c.Text = VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["制冷功率输入"] + " KW";
                                    break;
                                case "lblhotin":
                                    c.Text = VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["制热功率输入"] + " KW";
                                    break;
                                case "power":
                                    c.Text = VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["供电电源最高电压"] + " V";
                                    break;
                            }
                        }
                    }
                    break;
                case "Metric unit":
                    foreach (Control c in VRFOutDoorUnit.getcontral())
                    {
                       
                        if (c is Label)
                        {
                            switch (c.Name)
                            {
                                case "type":
                                    c.Text = name;
                                    break;
                                case "lblcoolE":
                                    // In metric mode lblcoolE and lblhotE still show the raw
                                    // stored value with its Btu suffix, beside the converted
                                    // figures in lblcool and lblhotout.
                                    c.Text = VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["标称制冷量"] + " Btu";
                                    break;
                                case "lblcool":
                                    // The stored string is parsed as a double under the current
                                    // culture, divided by 3412 and rounded to two places: "34120"
                                    // gives 10 and the label reads "10 KW", while "12000" gives
                                    // 3.5169... rounded to "3.52 KW". A non-numeric or non-string
                                    // value throws here.
                                    c.Text = System.Math.Round(double.Parse((string)VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["标称制冷量"]) / 3412, 2) + " KW";
                                    break;
                                case "lblhotE":
                                    c.Text = VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["标称制热量"] + " Btu";
                                    break;
                                case "lblhotout":
                                    c.Text = System.Math.Round(double.Parse((string)VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["标称制热量"]) / 3412, 2) + " KW";

                                    break;
                                case "lblcoolin":
                                    c.Text = VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["制冷功率输入"] + " KW";
                                    break;
                                case "lblhotin":
                                    c.Text = VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["制热功率输入"] + " KW";
                                    break;
                                case "power":
                                    c.Text = VRFIndoorUnit.db.getAccess(12, name).Tables[0].Rows[0]["供电电源最高电压"] + " V";
                                    break;
                            }
                        }
                    }
                    break;
            }
            
        }
    }


}
