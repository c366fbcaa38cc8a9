/*
 * Builds and holds the canvas colour defaults that are saved with a project. The constructor runs
 * ResetProjectUISetting, which fills the sixteen custom colours and one ColorMannagementModel for
 * each canvas element. Each of those settings is the default that ReSetXmlUISetting gives for its
 * UISettingType, built by Single as one opaque ARGB colour wrapped into a single-colour setting.
 * All three classes are plain serializable data, so a saved project carries these values, and a
 * reset overwrites every colour property at once.
 */
using System;
using System.Linq;
using VRFCommon.Enum;
using VRFModel.Enum;

namespace VRFProject.Canvas
{
    /// <summary>
    /// 保存在工程中的画布颜色配置
    /// </summary>
    [Serializable]
    public class CanvasUISettingModel
    {
        /// <summary>
        /// Every colour property is filled here, so a new instance never starts with null colours;
        /// the three flags below stay false.
        /// </summary>
        public CanvasUISettingModel()
        {
            ResetProjectUISetting();
        }

        /// <summary>
        /// 工程刚打开
        /// </summary>
        public bool IsOpen { get; set; }

        /// <summary>
        /// 工程的颜色配置已保存
        /// </summary>
        public bool IsInit { get; set; }

        /// <summary>
        /// 使用工程的颜色配置（否则用本机配置）
        /// </summary>
        public bool IsUsingProjectSetting { get; set; }

        /// <summary>
        /// 自定义常用颜色
        /// </summary>
        public int[] CustomColors { get; set; }

        /// <summary>
        /// Each of these properties holds the style for one canvas element, and
        /// ResetProjectUISetting assigns each one from its own UISettingType.
        /// </summary>
        public ColorMannagementModel PipeColor { get; set; }
        public ColorMannagementModel DeviceColor { get; set; }
        public ColorMannagementModel PointFreeColor { get; set; }
        public ColorMannagementModel PointLockColor { get; set; }
        public ColorMannagementModel PointOverColor { get; set; }
        public ColorMannagementModel PointDragColor { get; set; }
        public ColorMannagementModel PointDrawingColor { get; set; }
        public ColorMannagementModel CanvasFillColor { get; set; }
        public ColorMannagementModel BackgroudColor { get; set; }
        public ColorMannagementModel AreaRulerColor { get; set; }
        public ColorMannagementModel DeviceInfoColor { get; set; }
        public ColorMannagementModel DeviceWindColor { get; set; }

        /// <summary>
        /// 恢复默认颜色
        /// </summary>
        public void ResetProjectUISetting()
        {
            // The reset replaces the array rather than editing it, so any code still holding the
            // old CustomColors array keeps the old values.
            CustomColors = ReSetCustomColors();
            PipeColor = ReSetXmlUISetting(UISettingType.pipeColor);
            DeviceColor = ReSetXmlUISetting(UISettingType.deviceColor);
            // Point settings are reset from their Start type only. ReSetXmlUISetting maps the Mid
            // and End types to the same defaults, so choosing Start does not change the result.
            PointFreeColor = ReSetXmlUISetting(UISettingType.pointFreeStartColor);
            PointLockColor = ReSetXmlUISetting(UISettingType.pointLockStartColor);
            PointOverColor = ReSetXmlUISetting(UISettingType.pointOverStartColor);
            PointDragColor = ReSetXmlUISetting(UISettingType.pointDragStartColor);
            PointDrawingColor = ReSetXmlUISetting(UISettingType.pointDrawingStartColor);
            CanvasFillColor = ReSetXmlUISetting(UISettingType.canvasFillColor);
            BackgroudColor = ReSetXmlUISetting(UISettingType.backgroudColor);
            AreaRulerColor = ReSetXmlUISetting(UISettingType.areaRulerColor);
            DeviceInfoColor = ReSetXmlUISetting(UISettingType.DeviceInfoColor);
            // DeviceWindColor has no case of its own in ReSetXmlUISetting, so it takes the
            // fallback default: colour (0, 150, 255) with size 1.
            DeviceWindColor = ReSetXmlUISetting(UISettingType.DeviceWindColor);
        }

        /// <summary>
        /// 默认常用颜色（16个）
        /// </summary>
        public int[] ReSetCustomColors()
        {
            // Builds sixteen equal entries in a new array on every call.
            return Enumerable.Repeat(3289650, 16).ToArray();
        }

        /// <summary>
        /// 各类型的默认颜色
        /// </summary>
        public ColorMannagementModel ReSetXmlUISetting(UISettingType type)
        {
            // Any type not listed below, DeviceWindColor among them, falls to the default branch
            // instead of failing.
            switch (type)
            {
                case UISettingType.pipeColor: return Single(0, 120, 215, 2);
                case UISettingType.deviceColor: return Single(60, 60, 60, 1);
                // The Start, Mid and End types of each point state share one colour with size 6,
                // so the three stops of a point style start out identical.
                case UISettingType.pointFreeStartColor:
                case UISettingType.pointFreeMidColor:
                case UISettingType.pointFreeEndColor: return Single(0, 160, 0, 6);
                case UISettingType.pointLockStartColor:
                case UISettingType.pointLockMidColor:
                case UISettingType.pointLockEndColor: return Single(200, 0, 0, 6);
                case UISettingType.pointOverStartColor:
                case UISettingType.pointOverMidColor:
                case UISettingType.pointOverEndColor: return Single(255, 160, 0, 6);
                case UISettingType.pointDragStartColor:
                case UISettingType.pointDragMidColor:
                case UISettingType.pointDragEndColor: return Single(0, 120, 215, 6);
                case UISettingType.pointDrawingStartColor:
                case UISettingType.pointDrawingMidColor:
                case UISettingType.pointDrawingEndColor: return Single(120, 0, 200, 6);
                case UISettingType.canvasFillColor: return Single(255, 255, 255, 1);
                // This is the only case that overrides the opacity. It passes 100, where every
                // other case keeps the default of 1.
                case UISettingType.backgroudColor: return Single(245, 245, 245, 1, 100);
                case UISettingType.areaRulerColor: return Single(255, 0, 0, 1);
                case UISettingType.DeviceInfoColor: return Single(0, 0, 0, 1);
                default: return Single(0, 150, 255, 1);
            }
        }

        /// <summary>
        /// Alpha is fixed at 255 and thickness at 1. The same ColorCustomerModel instance becomes
        /// DefaultColor, Color1 and Color2, so setting R, G, B or A in place on one of them changes
        /// all three until one is replaced by a new object.
        /// </summary>
        private static ColorMannagementModel Single(int r, int g, int b, double size, double opcity = 1)
        {
            ColorCustomerModel color = new ColorCustomerModel(255, r, g, b);
            return new ColorMannagementModel(ColorType.Single, color, 1, size, opcity, color, color);
        }
    }

    /// <summary>
    /// 保存用的颜色设置
    /// </summary>
    [Serializable]
    public class ColorMannagementModel
    {
        /// <summary>
        /// Passing null for color1 or color2 makes that property the very same object as
        /// defaultColor, not a copy of it.
        /// </summary>
        public ColorMannagementModel(ColorType colorType, ColorCustomerModel defaultColor, double thickness, double size, double opcity, ColorCustomerModel color1 = null, ColorCustomerModel color2 = null)
        {
            ColorType = colorType;
            DefaultColor = defaultColor;
            Thickness = thickness;
            Size = size;
            Opcity = opcity;
            Color1 = color1 ?? defaultColor;
            Color2 = color2 ?? defaultColor;
        }

        public ColorType ColorType { get; set; }
        public ColorCustomerModel DefaultColor { get; set; }
        public ColorCustomerModel Color1 { get; set; }
        public ColorCustomerModel Color2 { get; set; }
        public double Thickness { get; set; }
        public double Size { get; set; }
        public double Opcity { get; set; }
    }

    /// <summary>
    /// 保存用的ARGB颜色
    /// </summary>
    [Serializable]
    public class ColorCustomerModel
    {
        /// <summary>
        /// Values are stored as given with no range check, so nothing here keeps a channel within 0
        /// to 255.
        /// </summary>
        public ColorCustomerModel(int a, int r, int g, int b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public int A { get; set; }
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
    }
}
