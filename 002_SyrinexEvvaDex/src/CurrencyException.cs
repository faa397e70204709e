using System;
using Syrinex.EvvaDex;

namespace Syrinex.EvvaDex
{
    /// <summary>
    /// The exception that is thrown when the currency is over the allowed maximum.
    /// </summary>
    [Serializable]
    public class CurrencyException : ApplicationException, IFormattable
    {
        private double _value;
        private int _precision;
        private double _maxValue;

        /// <summary>
        /// Initializes a new instance of the CurrencyException class.
        /// </summary>
        /// <param name="value">The value that was not valid.</param>
        /// <param name="precision">The size of the whole portion of the currency value that caused the exception.</param>
        /// <param name="maximumValue">The maximum value of the precision verified on validation.</param>
        public CurrencyException(double value, int precision, double maximumValue)
        {
            // Values are stored as given; nothing here checks that value actually exceeds
            // maximumValue.
            _value = value;
            _precision = precision;
            _maxValue = maximumValue;
        }

        /// <summary>
        /// Value of this exception.
        /// </summary>
        public double Value
        {
            get
            {
                return _value;
            }
        }

        /// <summary>
        /// Precision of this exception.
        /// </summary>
        public int Precision
        {
            get
            {
                return _precision;
            }
        }

        /// <summary>
        /// Maximum value of this exception.
        /// </summary>
        public double MaximumValue
        {
            get
            {
                return _maxValue;
            }
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public override string Message
        {
            get
            {
                // ToString is overridden without calling the base, so this does not recurse; the
                // message is rebuilt on every read using the current culture.
                return this.ToString();
            }
        }

        /// <summary>
        /// Returns the string description of this instance.
        /// </summary>
        /// <returns><see cref="String"></see> representing this instance.</returns>
        public override string ToString()
        {
            // {0:C} and {1:C} use the current culture's currency format, so 12345.678 prints as
            // $12,345.68 under en-US; the precision prints as a plain integer.
            return string.Format(
             @"The value {0:C} is over the maximum allowed value of {1:C} ({2} digits).",
             this.Value, this.MaximumValue, this.Precision);
        }
        #region IFormattable Members

        /// <summary>
        /// Returns the string description of this instance using the specified format.
        /// </summary>
        /// <returns><see cref="String"></see> representing this instance.</returns>
        public string ToString(string format)
        {
            // Placeholders are {0} value, {1} maximum and {2} precision; a format naming {3} or
            // higher throws FormatException.
            return string.Format(format, Value, MaximumValue, Precision);
        }

        /// <summary>
        /// Returns the string description of this instance using the specified format and
        /// format provider.
        /// </summary>
        /// <returns><see cref="String"></see> representing this instance.</returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format) || format.IndexOf('{') < 0)
                format = @"The value {0:C} is over the maximum allowed value of {1:C} ({2} digits).";
            return string.Format(formatProvider, format, Value, MaximumValue, Precision);
        }
        #endregion
    }
}
