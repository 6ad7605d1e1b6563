/*
 * Extension methods that turn enum values into display text. GetDescription returns the
 * Description of the first DescriptionAttribute on the value's field,
 * LocalizedDescriptionAttribute included, or the value's name when there is none. GetDescriptions
 * does the same for every value of an enum type, in Enum.GetValues order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.EnumExtensions
{
    public static class Localize
    {
        public static string GetDescription(this Enum enumValue)
        {
            var attributes = (DescriptionAttribute[])enumValue.GetType().GetField(enumValue.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false);

            return attributes.Length > 0
                ? attributes[0].Description
                : enumValue.ToString();
        }

        public static string[] GetDescriptions(this Type enumtype)
        {
            var elements = Enum.GetValues(enumtype);

            var result = new List<string>(elements.Length);

            foreach (Enum element in elements)
            {
                result.Add(element.GetDescription());
            }
            return result.ToArray();
        }
    }
}
