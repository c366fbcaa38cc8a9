/*
 * Refreshes the heating and cooling capacity labels of the softwarerecommend view for the model
 * chosen in its cbsoft box. It reads query 11 and picks the 国际制 or 英制 column according to the text
 * of each unit combo box ("KW" or "Kbtu/h").
 */
using log4net;
using fennoVex.ADO;

namespace fennoVex
{
    /// <summary>
    /// 切换公制/英制单位(Unit)
    /// </summary>
    class publicunit
    {
        /// <summary>
        /// 方法切换
        /// </summary>
        public static void getunit()
        {
            //制热(Hot)
            switch (softwarerecommend.getcbosofthot().Text)
            {
                case "KW":
                    {
                        // With no model chosen the method returns at once. A return here also
                        // skips the cooling switch below, so neither label changes.
                        if (softwarerecommend.getcbsoft().Text == "")
                        {
                            return;
                        }

                        // ToString() shows whatever the first row holds, with no unit suffix.
                        softwarerecommend.getlblsofthot().Text = IndoorUnit.db.getAccess(11, softwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量国际制"].ToString();
                        break;
                    }
                case "Kbtu/h":
                    {
                        if (softwarerecommend.getcbsoft().Text == "")
                        {
                            return;
                        }
                        softwarerecommend.getlblsofthot().Text = IndoorUnit.db.getAccess(11, softwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制热量英制"].ToString();
                        break;
                    }
            }

            //制冷(Cool)
            switch (softwarerecommend.getcbosoftcold().Text)
            {
                // The cooling switch runs its own empty-model check, because the heating switch
                // skips its check when its combo text is neither "KW" nor "Kbtu/h".
                case "KW":
                    {
                        if (softwarerecommend.getcbsoft().Text == "")
                        {
                            return;
                        }
                        softwarerecommend.getlblsoftcold().Text = IndoorUnit.db.getAccess(11, softwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量国际制"].ToString();
                        break;
                    }
                case "Kbtu/h":
                    {
                        if (softwarerecommend.getcbsoft().Text == "")
                        {
                            return;
                        }

                        softwarerecommend.getlblsoftcold().Text = IndoorUnit.db.getAccess(11, softwarerecommend.getcbsoft().Text).Tables[0].Rows[0]["制冷量英制"].ToString();
                        break;
                    }
            }
        }
    }
}
