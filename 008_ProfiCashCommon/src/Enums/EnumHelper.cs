using System;
using System.ComponentModel;
using System.Reflection;

namespace ProfiCash.Common.Enums
{
    public static class EnumHelper
    {
        /// <summary>
        /// The text of the Description attribute of the enum value, or its name when it has none.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttribute<DescriptionAttribute>();
            return description?.Description ?? value.ToString();
        }
    }
}
