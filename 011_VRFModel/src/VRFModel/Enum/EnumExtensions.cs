/*
 * Turns any enum value into display text by reading the DescriptionAttribute on the value's field
 * through reflection, and falls back to the value's name.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace VRFModel.Enum
{
    public static class EnumExtensions
    {
        /// <summary>
        /// 取得每个枚举值的Description值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToDescription(this System.Enum value)
        {
            // A combined flags value or an undefined number has no field of that name, so f is
            // null and the next call throws ArgumentNullException.
            FieldInfo f = value.GetType().GetField(value.ToString());
            DescriptionAttribute description = Attribute.GetCustomAttribute(f, typeof(DescriptionAttribute)) as DescriptionAttribute;
            return description == null ? value.ToString() : description.Description;
        }

    }
}
