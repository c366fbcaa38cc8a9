/*
 * Walks an object graph and builds a text report of each runtime type it reaches, flagging types
 * that are neither marked serializable nor implement ISerializable. Each level reads public
 * instance properties, recurses only into values whose runtime type passes that check, and
 * recurses into items of any non-string enumerable. One set of visited types stops repeats and
 * cycles, and it is shared by every call on the same instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace FileUtility
{
    public class SerializationChecker
    {
        /// <summary>
        /// Never cleared, so a later CheckSerialization call on the same checker skips types
        /// already reported and can return an empty string.
        /// </summary>
        private HashSet<Type> _checkedTypes = new HashSet<Type>();

        public string CheckSerialization(object obj)
        {
            StringBuilder result = new StringBuilder();
            CheckSerializationInternal(obj, result, "");
            return result.ToString();
        }

        private void CheckSerializationInternal(object obj, StringBuilder result, string prefix)
        {
            try
            {
                if (obj == null)
                    return;

                Type type = obj.GetType();
                // Add returns false for a type seen before, so for a List<Foo> only the first Foo
                // item is reported and walked.
                if (_checkedTypes.Add(type))
                {
                    result.AppendLine(prefix + "Type: " + type.FullName);

                    if (!IsSerializable(type))
                    {
                        result.AppendLine(prefix + "  Non-serializable type: " + type.FullName);
                    }

                    foreach (var prop in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    {
                        // An indexer property needs arguments, so it is passed over here.
                        if (prop.GetIndexParameters().Length > 0)
                            continue;
                        object value = prop.GetValue(obj);
                        if (value != null)
                        {
                            // The value's runtime type is checked, not the property's declared
                            // type.
                            Type propType = value.GetType();
                            if (!IsSerializable(propType))
                            {
                                result.AppendLine(prefix + "  Non-serializable property: " + prop.Name + " (" + propType.FullName + ")");
                            }
                            else
                            {
                                result.AppendLine(prefix + "  Serializable property: " + prop.Name + " (" + propType.FullName + ")");
                                // 递归检查属性的值
                                CheckSerializationInternal(value, result, prefix + "    ");
                            }
                        }
                    }

                    // Strings are left out so they are not walked character by character.
                    if (typeof(IEnumerable).IsAssignableFrom(type) && !(obj is string))
                    {
                        foreach (var item in (IEnumerable)obj)
                        {
                            // Prefixes add up per level, so an item inside an item shows "Item: "
                            // twice.
                            CheckSerializationInternal(item, result, prefix + "  Item: ");
                        }
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        private bool IsSerializable(Type type)
        {
            return type.IsSerializable || typeof(ISerializable).IsAssignableFrom(type);
        }
    }
}
