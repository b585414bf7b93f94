/*
 * Extension method that returns the text of an enum value's DescriptionAttribute, or its member
 * name when none is declared.
 */
using System;

namespace LicenseControlLib.Extensions
{
    public static class EnumExtension
    {
        public static string GetDescription(this Enum value)
        {
            var descriptionAttributes = (System.ComponentModel.DescriptionAttribute[])value
                .GetType()
                .GetField(value.ToString())
                .GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            // Only the first attribute found is used, and inherited ones are not searched.
            return descriptionAttributes.Length == 0 ? value.ToString() : descriptionAttributes[0].Description;
        }
    }
}
