/*
 * Shows the heating and cooling capacity of the model chosen on the software recommendation form,
 * each in the unit picked in its own combo box. "KW" reads the metric column and "Kbtu/h" the
 * imperial one, both through query 11 with the model box text as key. The value is written as
 * stored, without conversion or a unit suffix.
 */
using fennoVex.ADO;
using System.Windows.Forms;

namespace fennoVex
{
    internal class heatpublicunit
    {
        /// <summary>
        /// 室内机软件推荐页面的通用单位
        /// </summary>
        public static void getunit()
        {
            //通用单位的制热量KW
            switch (heatsoftwarerecommend.getcbosofthot().Text)
            {
                case "KW":
                    // No query runs while the model box is empty. Unit texts other than the two
                    // cases leave the label unchanged.
                    if (heatsoftwarerecommend.getcbsoft().Text != "")
                    {
                        heatsoftwarerecommend.getlblsofthot().Text = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                    }
                    break;

                case "Kbtu/h":
                    if (heatsoftwarerecommend.getcbsoft().Text != "")
                    {
                        heatsoftwarerecommend.getlblsofthot().Text = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量英制"].ToString();
                    }
                    break;
            }
            //通用单位的制冷量KW
            switch (heatsoftwarerecommend.getcbosoftcold().Text)
            {
                // Cooling follows its own unit box, so heating and cooling can show different
                // units.
                case "KW":
                    if (heatsoftwarerecommend.getcbsoft().Text != "")
                    {
                        heatsoftwarerecommend.getlblsoftcold().Text = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                    }
                    break;

                case "Kbtu/h":
                    if (heatsoftwarerecommend.getcbsoft().Text != "")
                    {
                        heatsoftwarerecommend.getlblsoftcold().Text = heatIndoorUnit.db.getAccess(11, heatsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量英制"].ToString();
                    }
                    break;
            }
        }
    }
}
