/*
 * Maps enum members to and from text given by the DescriptionAttribute declared here, using
 * reflection over the enum's fields. A lookup by number goes through Enum.GetName to a member
 * name, then through GetField to the attribute. Reverse lookups scan every field for a matching
 * description and parse the member name back. Other helpers list member names or values and parse
 * names. T is expected to be an enum type, since the Enum methods throw otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VRFSelector.Common
{
    /// <summary>
    /// 枚举控件描述实体类
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string name)
        {
            DescriptionName = name;
        }

        public string DescriptionName { get; set; }
    }

    /// <summary>
    /// 枚举帮助类
    /// </summary>
    public class EnumHelper
    {
        /// <summary>
        /// 根据枚举项下标及枚举类型获取Description描述
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="num">枚举下标</param>
        /// <returns>Description</returns>
        public static string GetDescriptionName<T>(int num)
        {
            // Enum.GetName returns null when no member has the value, which the overload below
            // turns into an empty string.
            string str = Enum.GetName(typeof(T), num); //获取枚举名
            return GetDescriptionName<T>(str);
        }

        /// <summary>
        /// 根据枚举名及枚举类型返回Description
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="str">枚举项值</param>
        /// <returns></returns>
        public static string GetDescriptionName<T>(string str)
        {
            //如果str为空:strEnum可能为一组空枚举项
            if (string.IsNullOrEmpty(str)) return string.Empty;
            Type type = typeof(T);
            System.Reflection.FieldInfo fd = type.GetField(str);
            //如果fd为空：需要检查枚举类型 获得fd
            if (fd == null) return string.Empty;
            DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(fd, typeof(DescriptionAttribute));
            if (attr != null)
            {
                return attr.DescriptionName;
            }
            return null;
        }
        /// <summary>
        /// 根据枚举类型获取枚举项数
        /// </summary>
        /// <typeparam name="T">枚举类型</typeparam>
        /// <returns>int</returns>
        public static int GetEnumFiledCount<T>()
        {
            int intCount = Enum.GetValues(typeof(T)).Length;
            return intCount;
        }

        /// <summary>
        /// 根据描述转换为枚举代码
        /// </summary>
        /// <typeparam name="T">枚举类型</typeparam>
        /// <param name="description">描述</param>
        /// <returns></returns>
        public static string DescriptionToEnumString<T>(string description)
        {
            Type type = typeof(T);
            var tempArray = type.GetFields();
            foreach (var var in tempArray)
            {
                Attribute attribute = Attribute.GetCustomAttribute(var, typeof(DescriptionAttribute));
                if (attribute != null)
                {
                    DescriptionAttribute da = (DescriptionAttribute)attribute;
                    if (da.DescriptionName == description)
                    {
                        return var.Name;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 根据描述转换为枚举代码
        /// </summary>
        /// <typeparam name="T">枚举类型</typeparam>
        /// <param name="description">描述</param>
        /// <returns></returns>
        public static int? DescriptionToEnumInt<T>(string description)
        {
            int result = 0;
            string str = DescriptionToEnumString<T>(description);
            if(str!=null)
            {
               // Unboxing the parsed enum straight to int works only when the enum's underlying
               // type is int; other underlying types throw InvalidCastException.
               return  (int)Enum.Parse(typeof(T), str);//法一
            }
            return null;
        }

        /// <summary>
        /// 枚举项名称转换为枚举类型
        /// </summary>
        /// <typeparam name="T">枚举类型</typeparam>
        /// <param name="name">枚举项名称</param>
        /// <returns></returns>
        public static T StringToEnum<T>(string name)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException for an unknown or
            // empty name.
            return (T)Enum.Parse(typeof(T), name);
        }

        /// <summary>
        /// 枚举转化为List集合
        /// </summary>
        /// <typeparam name="T">枚举类</typeparam>
        /// <returns></returns>
        public static List<string> EnumToList<T>()
        {
            Type type = typeof(T);
            var tempArray = type.GetFields();
            List<string> tempList = new List<string>();
            // Starts at 1, leaving out the first entry that GetFields returns; for an enum that
            // array holds the value__ instance field besides the members.
            for (int i = 1; i < tempArray.Count(); i++)
            {
                tempList.Add(tempArray[i].Name);
            }
            return tempList;
        }

        /// <summary>
        /// 枚举转换成List集合(枚举名)
        /// </summary>
        /// <typeparam name="T">枚举类</typeparam>
        /// <returns></returns>
        public static List<T> EnumToEnumList<T>()
        {
            Type type = typeof(T);
            // Enum.GetValues returns the members sorted by their underlying value, not in
            // declaration order.
            return Enum.GetValues(typeof(T)).Cast<T>().ToList();
        }
    }
}
