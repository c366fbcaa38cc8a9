/*
 * Holds one colour setting for the canvas: a colour type, a default colour and up to two more,
 * plus thickness, size and opacity. Each setter raises PropertyChanged only when it is given a
 * different value.
 */
using System;
using VRFCommon.Enum;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// 画布颜色设置：颜色类型、最多三种颜色、线宽、大小与透明度（0-100）
    /// </summary>
    [Serializable]
    public class ColorMannagement : INPCBase
    {
        private ColorType _ColorType;
        private ColorCustomer _DefaultColor;
        private ColorCustomer _Color1;
        private ColorCustomer _Color2;
        private double _Thickness;
        private double _Size;
        private double _Opcity;

        public ColorMannagement(ColorType colorType, ColorCustomer defaultColor, double thickness, double size, double opcity,
            ColorCustomer color1 = null, ColorCustomer color2 = null)
        {
            // The fields are written directly, so building an instance raises no PropertyChanged;
            // color1 and color2 stay null when they are omitted.
            _ColorType = colorType;
            _DefaultColor = defaultColor;
            _Thickness = thickness;
            _Size = size;
            _Opcity = opcity;
            _Color1 = color1;
            _Color2 = color2;
        }

        public ColorType ColorType
        {
            get { return _ColorType; }
            set { UpdateProperty(ref _ColorType, value); }
        }

        public ColorCustomer DefaultColor
        {
            get { return _DefaultColor; }
            // Change detection uses Object.Equals, so for ColorCustomer it follows that type's own
            // Equals.
            set { UpdateProperty(ref _DefaultColor, value); }
        }

        public ColorCustomer Color1
        {
            get { return _Color1; }
            set { UpdateProperty(ref _Color1, value); }
        }

        public ColorCustomer Color2
        {
            get { return _Color2; }
            set { UpdateProperty(ref _Color2, value); }
        }

        public double Thickness
        {
            get { return _Thickness; }
            // Doubles compare exactly, so a setter given the same number raises nothing.
            set { UpdateProperty(ref _Thickness, value); }
        }

        public double Size
        {
            get { return _Size; }
            set { UpdateProperty(ref _Size, value); }
        }

        public double Opcity
        {
            get { return _Opcity; }
            set { UpdateProperty(ref _Opcity, value); }
        }
    }
}
