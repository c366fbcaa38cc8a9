using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace VRFCommon.Units
{
    /// <summary>
    /// Text of a unit value, as the views' bindings show and read it: the UI value in the unit the
    /// user chose (UnitsSetting), and typed text read back in that unit, parsed as the type's
    /// TryParse parses it.
    /// </summary>
    public class UnitsTypeConverter : TypeConverter
    {
        private readonly Type _type;
        private readonly PropertyInfo _uiValue;

        public UnitsTypeConverter(Type type)
        {
            _type = type;
            // Area2 names its UI value UIValue_ft2, though it follows UnitsSetting.AreaUnit.
            _uiValue = type.GetProperty("UIValue") ?? type.GetProperty("UIValue_ft2");
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            double uiValue;
            if (!(value is string) || !((string)value).ToDouble(out uiValue))
            {
                return base.ConvertFrom(context, culture, value);
            }
            object result = Activator.CreateInstance(_type);
            _uiValue.SetValue(result, uiValue);
            return result;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && _type.IsInstanceOfType(value))
            {
                return _uiValue.GetValue(value).ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
