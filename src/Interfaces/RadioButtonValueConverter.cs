using System;
using System.Windows.Data;

namespace ZalriLor.Interfaces
{
        public class RadioButtonValueConverter : IValueConverter
        {
        /// <summary>
        /// One shared instance, so XAML can name it through x:Static.
        /// </summary>
        public static readonly RadioButtonValueConverter Instance = new RadioButtonValueConverter();

        /// <summary>
        /// A radio button is checked when the bound value equals its ConverterParameter.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Equals(value, parameter);
        }

        /// <summary>
        /// Checking a button gives back its parameter. Unchecking leaves the source as it is.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (Equals(value, true))
            {
                return parameter;
            }
            return Binding.DoNothing;
        }
    }
}
