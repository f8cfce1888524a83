/*
 * Lists an enum type's members through reflection: GetListOfValues returns only the values, and
 * GetValues pairs each value with a display text. An enum's members appear among typeof(T)'s
 * runtime fields as literal fields. T has no constraint, so the casts to T assume an enum type.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace Brimelio.MobileApp.Helpers
{
    public class EnumHelper<T>
    {
        public string Description { get; set; }

        public T Value { get; set; }

        /// <summary>
        /// Keeps only literal fields, which drops the enum's non-literal instance field that holds
        /// the underlying value. GetValue ignores its argument for static fields. The order is
        /// whatever reflection yields.
        /// </summary>
        public static T[] GetListOfValues()
        {
            var enumType = typeof(T);
            var result = new List<T>();

            foreach (var field in enumType.GetRuntimeFields())
            {
                if (field.IsLiteral)
                {
                    var value = field.GetValue(enumType);
                    result.Add((T)value);
                }
            }

            return result.ToArray();
        }

        public static EnumHelper<T>[] GetValues()
        {
            var enumType = typeof(T);
            var list = new List<EnumHelper<T>>();

            foreach (var field in enumType.GetRuntimeFields())
            {
                // A member marked [EnumMember(Value = "Sent")] gets the Description "Sent". An
                // unmarked literal member falls to the next branch, where ToString gives its name,
                // such as "Male".
                var descriptions = (EnumMemberAttribute[])field.GetCustomAttributes(typeof(EnumMemberAttribute), false);

                if (descriptions?.Length > 0)
                {
                    var value = field.GetValue(enumType);

                    list.Add(new EnumHelper<T>
                    {
                        Description = descriptions[0].Value,
                        Value = (T)value,
                    });
                }
                else if (field.IsLiteral)
                {
                    var value = field.GetValue(enumType);

                    list.Add(new EnumHelper<T>
                    {
                        Description = value.ToString(),
                        Value = (T)value,
                    });
                }
            }

            return list.ToArray();
        }
    }
}
