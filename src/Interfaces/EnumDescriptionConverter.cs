/*
 * Turns an enum value into display text for WPF bindings, using the first Description attribute on
 * its field or else its name. Converting back always yields an empty string.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;
using System.Reflection;

namespace ZalriLor.Interfaces
{
        public class EnumDescriptionConverter : IValueConverter
        {
        /// <summary>
        /// An enum whose field has no Description attribute yields its plain name.
        /// </summary>
        private string GetEnumDescription(Enum enumObj)
        {
            if(enumObj == null) return String.Empty;
            // Looks up the enum field by the value's name, which is where its attributes are
            // declared.
            FieldInfo fieldInfo = enumObj.GetType().GetField(enumObj.ToString());
            object[] attribArray = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attribArray.Length == 0)
                return enumObj.ToString();
            else
            {
                DescriptionAttribute attrib = attribArray[0] as DescriptionAttribute;
                return attrib.Description;
            }
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value passes the cast and returns null; a non-enum value throws
            // InvalidCastException.
            Enum myEnum = (Enum)value;
            if (myEnum == null) return null;

            string description = GetEnumDescription(myEnum);

            // An empty Description falls back to the name.
            if (!String.IsNullOrEmpty(description))
            {
                return description;
            }
            else
            {
                return myEnum.ToString();
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return string.Empty;
        }
    }
}
