using System;
using System.Reflection;

namespace FuzzyDALREBEX
{
    /// <summary>
    /// The text written into a document for an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string pValue)
        {
            Value = pValue;
        }

        public string Value { get; private set; }
    }

    public static class StringEnum
    {
        /// <summary>
        /// Gives the StringValue of an enum member, or null for a member that has none.
        /// </summary>
        public static string GetStringValue(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            StringValueAttribute attribute = field == null ? null : field.GetCustomAttribute<StringValueAttribute>();
            return attribute == null ? null : attribute.Value;
        }
    }
}
