/*
 * Maps an enum value to the text held in the StringValue attribute on its member, read back
 * through reflection on each call.
 */
using System;

namespace BinaryTreeCompare.Class
{
    public static class EnumExtensions
    {
        public static string GetString(this Enum value)
        {
            // Throws if the value has no named member or that member lacks the attribute.
            return ((StringValueAttribute)value.GetType()
                           .GetField(value.ToString())
                           .GetCustomAttributes(typeof(StringValueAttribute), false)[0]).Value;
        }
    }

    public class StringValueAttribute : Attribute
    {
        public string Value { get; private set; }

        public StringValueAttribute(string value)
        {
            Value = value;
        }
    }
}
