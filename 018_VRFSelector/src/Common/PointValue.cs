/*
 * Fixed coordinates, sizes and gaps for laying out the scheme diagram: weld points, outdoor and
 * indoor units, energy index boxes, mode converters, controllers, group names and outdoor systems.
 * Every member is a double constant, so its value is compiled into the code that uses it and a
 * change takes effect only after that code is rebuilt. The class has no access modifier, so it is
 * internal to its assembly.
 */
namespace VRFSelector.Common
{
    //方案结构
    class PointValue
    {
        #region 焊口
        //焊口Y
        public const double Wring_Y = 20;

        //焊口OffsetWidthS
        public const double Wring_Width = 300;
        #endregion

        #region 外机
        //初始化外机X
        public const double Odu_X = 180;

        //外机Y
        public const double Odu_Y = 150;

        //外机矩形Height
        public const double Odu_Height = 120;

        //外机矩形Width
        public const double Odu_Width = 240;

        //外机间距
        public const double Odu_Space = 30;

        //外机与室内机的间距
        public const double O_I_Space = 100;
        #endregion

        #region 室内机
        //室内机Y
        public const double Idu_Y = 180;

        //室内机的Height
        public const double Idu_Height = 70;

        //室内机的Width
        public const double Idu_Width = 180;

        //室内机间距
        public const double Idu_Space = 40;

        public const double D_Value = 12;
        #endregion

        #region 能量指数矩形
        //能量指数矩形X
        public const double MatchingRe_X = 440;

        //能量指数矩形SPACE
        public const double MatchingRe_Space = 60;
        #endregion

        #region 能量转换器

        public const double ModeConvert_Width = 180;
        /// <summary>
        /// The converter widths follow next = 2 × previous + 20: 2 × 90 + 20 = 200, 2 × 200 + 20 =
        /// 420, 2 × 420 + 20 = 860.
        /// </summary>
        public const double ModeCOnvert_One = 90;
        public const double ModeCOnvert_Two = 200;
        public const double ModeCOnvert_Four = 420;
        public const double ModeCOnvert_Eight = 860;
        /// <summary>
        /// Gap between adjacent converters; it equals the 20 added at each width step above.
        /// </summary>
        public const double ModeConvert_Space = 20;


        #endregion

        #region 各控件之间的间距

        //室外机与mode之间的间距
        public const double M_I_Space = 100;

        //mode与中央控制器之间的间距
        public const double I_C_Space = 160;

        //中央控制器与匹配能力控制器的间距
        public const double C_C_Space = 40;

        //组名矩形X
        public const double GroupName_X = 40;

        //组名矩形Y
        public const double GroupName_Y = 30;

        //组与组之间的间距
        public const double G_G_Space = 300;
        #endregion

        #region 能量指数控制器

        //匹配能量控制X
        public const double MatchingRe_ctrl_X = 40;

        //匹配能力控制Y
        public const double MatchingRe_ctrl_Y = 90;

        //匹配能力控制与匹配能力控制的间距
        public const double MatchingRe_ctrl_Space = 300;
        #endregion

        #region 中央控制器

        //中央X
        public const double CenterController_X = 460;

        //中央Y
        public const double CenterController_Y = 100;

        //中央之间的间距
        public const double CenterController_Space = 300;
        #endregion

        //外机系统创建X
        public const double OutdoorSys_X = 240;

        //外机系统创建Y
        public const double OutdoorSys_Y = 100;

        //外机系统创建X间距
        public const double OutdoorSys_X_X_Space = 220;

        //外机系统创建Y间距
        public const double OutdoorSyste_Y_Y_Space = 300;
    }
}
