/*
 * Fills the recommendation screen's heating and cooling labels for the model in getcbsoft. Each
 * combo box picks the unit: "KW" reads the metric column and "Kbtu/h" reads the imperial column of
 * the first row that getAccess(11, model) returns. Heating is handled before cooling, and every
 * path ends with a return.
 */
using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// 操作单位国际制转换为英制,英制转换为国际制
    /// </summary>
    class VRFpublicunit
    {
        /// <summary>
        /// 根据cbo个键切换单位,触发切换内机型号
        /// </summary>
        public static void getunit()
        {
            switch (VRFsoftwarerecommend.getcbosofthot().Text)
            {
                case "KW":
                    // An empty model text returns from the whole method, so the cooling label
                    // below is not updated either.
                    if (VRFsoftwarerecommend.getcbsoft().Text == "")
                    {
                        return;
                    }
                    // Only the first row of the first table is read.
                    VRFsoftwarerecommend.getlblsofthot().Text = VRFIndoorUnit.db.getAccess(11, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                    break;
                case "Kbtu/h":
                    if (VRFsoftwarerecommend.getcbsoft().Text == "")
                    {
                        return;
                    }
                    VRFsoftwarerecommend.getlblsofthot().Text = VRFIndoorUnit.db.getAccess(11, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量英制"].ToString();
                    break;
                // Any other unit text leaves the heating label unchanged and goes on to the
                // cooling label.
                default:
                    break;
            }

            switch (VRFsoftwarerecommend.getcbosoftcold().Text)
            {
                case "KW":
                    if (VRFsoftwarerecommend.getcbsoft().Text == "")
                    {
                        return;
                    }
                    VRFsoftwarerecommend.getlblsoftcold().Text = VRFIndoorUnit.db.getAccess(11, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                    // Every case in this switch returns, so nothing runs after it.
                    return;
                case "Kbtu/h":
                    if (VRFsoftwarerecommend.getcbsoft().Text == "")
                    {
                        return;
                    }
                    VRFsoftwarerecommend.getlblsoftcold().Text = VRFIndoorUnit.db.getAccess(11, VRFsoftwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量英制"].ToString();
                    return;
                default:
                    return;
            }
        }
    }
}
