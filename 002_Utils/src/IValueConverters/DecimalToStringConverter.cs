using System;
using System.Windows.Data;
using System.Globalization;

namespace Utils.IValueConverters
{
    /// <summary>
    /// Converts a double to string.
    /// </summary>
    public class DecimalToStringConverter : IValueConverter
    {
        /// <summary>
        /// Converts a double to string.
        /// </summary>
        /// <param name="value">Number to convert.</param>
        /// <param name="targetType"></param>
        /// <param name="parameter">Converter format.</param>
        /// <param name="culture"></param>
        /// <returns>String.</returns>
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // The parameter is used as a composite format string such as "{0:F1}"; any non-string
            // parameter counts as no format.
            string format = parameter as String;

            // Without a format the value's own ToString is used, which ignores the binding
            // culture.
            return	(!String.IsNullOrEmpty(format)) ?
                String.Format(culture, format, value) : value.ToString();
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // The binding is one-way only; converting back always throws.
            throw new NotSupportedException();
        }
    }
}
