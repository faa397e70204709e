/*
 * Lets designers such as a property grid edit a Currency as text: strings are trimmed and parsed
 * by the Currency constructor, and a Currency is written back through its ToString overload that
 * takes true. Every other type is passed to the TypeConverter base.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Syrinex.EvvaDex;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Converts a Currency to and from its formatted text, e.g. for a property grid.
    /// </summary>
    public class CurrencyConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            // Non-string input, including null, goes to the base, which throws
            // NotSupportedException for types it cannot convert.
            if (text != null)
                return new Currency(text.Trim(), true);
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Currency currency = value as Currency;
            if (destinationType == typeof(string) && currency != null)
                return currency.ToString(true);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
