using System;

namespace WpfDrawing.Companont
{
    [Serializable]
    public class GridConst
    {
        /// <summary>
        /// 网格高度
        /// </summary>
        public const double GridHeight = 70d;
        /// <summary>
        /// 网格宽度
        /// </summary>
        public const double GridWidth = 120d;

        /// <summary>
        /// 室内机图标的高度
        /// </summary>
        public const double IndoorHeight = 30d;

        /// <summary>
        /// 室内机图标的宽度
        /// </summary>
        public const double IndoorWidth = 60d;

        /// <summary>
        /// 室内机初始时左边外边距
        /// </summary>
        public const double IndoorMarginLeft = 30d;
        /// <summary>
        /// 室内机初始时上边外边距
        /// </summary>
        public const double IndoorMarginTop = 20d;
        /// <summary>
        /// 横向节点边距离网格左边距的距离 
        /// </summary>
        public const double HorNodeMarginLeft = 80d;
        /// <summary>
        /// 横向节点边距离网格上边距的距离 
        /// </summary>
        public const double HorNodeMarginTop = 20d;
        /// <summary>
        /// 纵向节点边距离网格左边距的距离 
        /// </summary>
        public const double VerNodeMarginLeft = 80d;
        /// <summary>
        /// 纵向节点边距离网格上边距的距离 
        /// </summary>
        public const double VerNodeMarginTop = 50d;

        /// <summary>
        /// 节点的高度
        /// </summary>
        public const double NodeHeight = 14d;
        /// <summary>
        /// 下边节点的宽度
        /// </summary>
        public const double NodeBottomWidth = 18d;
        /// <summary>
        /// 四管制节点的宽度
        /// </summary>
        public const double FourNodeWidth = 80d;
        /// <summary>
        /// 四管制节点的高度
        /// </summary>
        public const double FourNodeHeight = 30d;


        /// <summary>
        /// 四管制节点左边距的距离
        /// </summary>
        public const double FourMarginLeft = 20d;
        /// <summary>
        /// 四管制节点上边距的距离
        /// </summary>
        public const double FourMarginTop = 20d;

        /// <summary>
        /// 八管制节点的宽度
        /// </summary>
        public const double EightNodeWidth = 160d;
        /// <summary>
        /// 八管制节点的高度
        /// </summary>
        public const double EightNodeHeight = 30d;


        /// <summary>
        /// 八管制节点左边距的距离
        /// </summary>
        public const double EightMarginLeft = 40d;
        /// <summary>
        /// Used as the top margin of 20 for eight-pipe items on a 70-high row.
        /// </summary>
        public const double EightMarginTop = 20d;

    }
}
