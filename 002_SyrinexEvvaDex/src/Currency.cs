/*
 * Represents a money amount as a double, rounded to the currency decimal digits of a culture and
 * capped by a maximum derived from a precision. Instances can be built from doubles, from
 * formatted currency strings, or from scaled integers such as 12345, which means 123.45 under a
 * two-digit culture. Constructors set precision and culture before the value, because rounding
 * depends on the culture's digits and validation depends on the precision's maximum. Every
 * assignment through Value is rounded, checked against the maximum and then reported through
 * ValueChanged. Equality, ordering and hashing all work on the stored double alone. Culture
 * resolves from the CultureOverride delegate, then the instance culture, then the static default.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml.Serialization;

namespace Syrinex.EvvaDex
{    
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/evvadex")]
    [DebuggerDisplay("Value={Value} Precision={Precision} MaximumValue={MaximumValue} CultureName={CultureName}")]
    public class Currency : IComparable, IComparable<Currency>, IFormattable, ICloneable
    {
        #region fields 

        /// <summary>
        /// This field is not read anywhere here; the culture lives in _currentCulture.
        /// </summary>
        private string _cultureName = string.Empty;

        /// <summary>
        /// When set, this delegate replaces every culture passed to SetCultureInfo, including null,
        /// for all instances.
        /// </summary>
        [NonSerialized]
        public static Func<CultureInfo> CultureOverride = null;

        public const int MaximumPrecision = 15;

        /// <summary>
        /// Shared by every instance created without an explicit precision; it is validated through
        /// the DefaultPrecision setter.
        /// </summary>
        private static int _defaultPrecision = 15;
        /// <summary>
        /// The fallback for formatting, parsing and decimal digits whenever an instance has no
        /// culture of its own.
        /// </summary>
        private static CultureInfo _defaultCulture = new CultureInfo("en-US", false);

        /// <summary>
        /// Total digit budget from which _maxValue is derived, e.g. 15 gives 9999999999999.99.
        /// </summary>
        private int _precision;        
        private double _value;
        private double _maxValue;        
        private NumberFormatInfo _formatInfo;
        /// <summary>
        /// Null means "use DefaultCulture"; it is set only when a culture or CultureOverride is
        /// supplied.
        /// </summary>
        private CultureInfo _currentCulture;

        #endregion

        #region events

        /// <summary>
        /// Raised on each assignment through Value, even if the rounded value has not changed. It
        /// is not serialized, so deserialized copies start with no subscribers.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler ValueChanged;

        #endregion

        #region constructors

        public Currency()
            : this(0.0)
        { }

        public Currency(double value)
            : this(value, DefaultPrecision)
        { }

        public Currency(double value, int precision)
            : this(value, precision, (CultureInfo)null)
        { }

        /// <summary>
        /// Precision and culture are set first because the Value setter needs _maxValue and
        /// DecimalDigits.
        /// </summary>
        public Currency(double value, int precision, CultureInfo cultureInfo)
        {
            SetPrecision(precision);
            SetCultureInfo(cultureInfo);
            this.Value = value;
        }

        public Currency(long value)
            : this(value, DefaultPrecision)
        { }

        public Currency(long value, int precision)
            : this(value, precision, (CultureInfo)null)
        { }

        /// <summary>
        /// The long is read as a scaled amount, e.g. 12345 with a two-digit culture becomes 123.45.
        /// </summary>
        public Currency(long value, int precision, CultureInfo cultureInfo)
        {
            SetPrecision(precision);
            SetCultureInfo(cultureInfo);
            this.Value = Parse(value);
        }

        public Currency(string value)
            : this(value, DefaultPrecision)
        { }

        public Currency(string value, bool isFormatted)
            : this(value, isFormatted, DefaultPrecision)
        { }

        /// <summary>
        /// A string given with only a precision is treated as formatted currency text.
        /// </summary>
        public Currency(string value, int precision)
            : this(value, true, precision)
        { }

        public Currency(string value, bool isFormatted, int precision)
            : this(value, isFormatted, precision, (CultureInfo)null)
        { }

        public Currency(string value, int precision, CultureInfo cultureInfo)
            : this(value, true, precision, cultureInfo)
        { }

        public Currency(string value, bool isFormatted, int precision, CultureInfo cultureInfo)
        {
            SetPrecision(precision);
            SetCultureInfo(cultureInfo);

            // Formatted text is parsed with currency number styles; unformatted text must be a
            // scaled integer such as "12345".
            if (isFormatted)
            {
                this.Value = Parse(value);
            }
            else
            {
                this.Value = Parse(value, isFormatted);
            }
        }

        #endregion

        #region properties

        public static int DefaultPrecision
        {
            get { return _defaultPrecision; }
            set
            {
                ValidatePrecision(value);
                _defaultPrecision = value;
            }
        }

        public static CultureInfo DefaultCulture
        {
            get { return _defaultCulture; }
            set { _defaultCulture = value; }
        }

        public int Precision
        {
            get { return _precision; }
            set
            {
                SetPrecision(value);
                // Changing the precision rechecks the current value against the new maximum,
                // without rounding or rewriting it.
                this.ValidateValue(this.Value);
            }
        }

        public double Value
        {
            get { return _value; }
            set
            {
                // Rounds half away from zero to the culture digits, e.g. 1.005 under en-US gives
                // 1.01 before validation.
                double rounded = this.Round(value, this.DecimalDigits);
                this.ValidateValue(rounded);
                _value = rounded;

                if (this.ValueChanged != null)
                {
                    this.ValueChanged(this, new PropertyChangedEventArgs("Value"));
                }
            }
        }

        /// <summary>
        /// The getter returns the amount times 10^DecimalDigits. The setter writes the field
        /// directly, so it skips rounding, validation and ValueChanged.
        /// </summary>
        public long ScaledValue
        {
            get { return ToInt64(); }
            set
            {
                this._value = Parse(value);
            }
        }

        public double MaximumValue
        {
            get { return _maxValue; }
        }

        public long WholeValue
        {
            get { return (long)this.Value; }
        }

        /// <summary>
        /// The fractional part in minor units, e.g. 123.45 gives 45; Convert.ToInt32 rounds away
        /// float error such as 44.9999.
        /// </summary>
        public int DecimalValue
        {
            get
            {
                double multiplier = Math.Pow(10, DecimalDigits);
                return System.Convert.ToInt32((this.Value - this.WholeValue) * multiplier);
            }
        }

        public bool IsZero
        {
            get { return this.Value == 0; }
        }

        public NumberFormatInfo FormatInfo
        {
            get { return this.CurrentCulture.NumberFormat; }
        }

        public string CultureName
        {
            get 
            {
                if (_currentCulture != null)
                {
                    return _currentCulture.Name;
                }
                else
                {
                    return DefaultCulture.Name;
                }
            }
            set
            {
                SetCultureInfo(value);
            }
        }

        public int DecimalDigits
        {
            // Falls back to 2 if no number format is available.
            get { return FormatInfo != null ? FormatInfo.CurrencyDecimalDigits : 2; }
        }

        private CultureInfo CurrentCulture
        {
            get { return _currentCulture == null ? Currency.DefaultCulture : _currentCulture; }
        }

        #endregion

        #region operators

        public static Currency operator + (Currency a, Currency b)
        {
            // The result keeps a's precision, but its culture comes from CultureOverride or the
            // default, not from either operand.
            return new Currency(a.ToDouble() + b.ToDouble(), a.Precision);
        }

        public static Currency operator - (Currency a, Currency b)
        {
            return new Currency(a.ToDouble() - b.ToDouble(), a.Precision);
        }

        /// <summary>
        /// Only the doubles are compared; precision and culture are ignored, so 1.00 in two
        /// different cultures are equal.
        /// </summary>
        public static bool operator ==(Currency a, Currency b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.ToDouble() == b.ToDouble();
        }

        public static bool operator !=(Currency a, Currency b)
        {
            return !(a == b);
        }

        public static bool operator <(Currency a, Currency b)
        {
            // The null test uses the overloaded ==, so any null operand makes every ordering
            // operator return false.
            if (a == null || b == null)
            {
                return false;
            }
            else
            {
                return a.ToDouble() < b.ToDouble();
            }
        }

        public static bool operator <=(Currency a, Currency b)
        {
            if (a == null || b == null)
            {
                return false;
            }
            else
            {
                // Goes through == so that equal doubles count as less-or-equal.
                return a == b || a.ToDouble() < b.ToDouble();
            }
        }

        public static bool operator >(Currency a, Currency b)
        {
            if (a == null || b == null)
            {
                return false;
            }
            else
            {
                return a.ToDouble() > b.ToDouble();
            }
        }

        public static bool operator >=(Currency a, Currency b)
        {
            if (a == null || b == null)
            {
                return false;
            }
            else
            {
                return a == b || a.ToDouble() > b.ToDouble();
            }
        }

        #endregion

        #region methods

        public void Add(Currency value)
        {
            // Each Add and Subtract overload assigns through Value, so the result is rounded,
            // validated and reported through ValueChanged.
            this.Value = this.Value + value.Value;
        }

        public void Add(double value)
        {
            this.Value = this.Value + value;
        }

        public void Add(long value)
        {
            // The long is read as a scaled amount, e.g. 250 adds 2.50 under a two-digit culture.
            this.Value = this.Value + Parse(value);
        }

        public void Add(string value)
        {
            this.Value = this.Value + Parse(value);
        }

        public void Subtract(Currency value)
        {
            this.Value = this.Value - value.Value;
        }

        public void Subtract(double value)
        {
            this.Value = this.Value - value;
        }

        public void Subtract(long value)
        {
            this.Value = this.Value - Parse(value);
        }

        public void Subtract(string value)
        {
            this.Value = this.Value - Parse(value);
        }
            
        public override string ToString()
        {
            return ToString(true);
        }        

        public string ToString(bool isFormatted)
        {
            if (!isFormatted)
            {
                // Gives the scaled integer text, e.g. 123.45 becomes "12345", which is the form
                // the unformatted string constructors accept.
                return this.ToInt64().ToString();
            }
            else
            {
                CultureInfo formatCulture = null;
                if (_currentCulture != null)
                {
                    formatCulture = _currentCulture;
                }
                else
                {
                    formatCulture = Currency.DefaultCulture;
                }

                // Uses the "C" currency format of the instance culture, or of DefaultCulture, e.g.
                // "$123.45" under en-US.
                return this.ToString(@"C", formatCulture);
            }
        }

        public string ToString(string format)
        {
            return this.Value.ToString(format, this.FormatInfo);
        }

        public string ToString(IFormatProvider provider)
        {
            // Without a format string the plain number is written, with no currency symbol.
            return this.Value.ToString(provider);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return this.Value.ToString(format, provider);
        }

        public double ToDouble()
        {
            return this.Value;
        }

        public long ToInt64()
        {            
            double multiplier = System.Math.Pow(10, DecimalDigits);
            // Convert.ToInt64 rounds the product to the nearest integer, e.g. 123.45 * 100 gives
            // 12345.
            return System.Convert.ToInt64(this.Value * multiplier);
        }

        public override bool Equals(object obj)
        {
            return (obj is Currency) && Equals((Currency)obj);
        }

        public bool Equals(Currency value)
        {
            return this == value;
        }

        public override int GetHashCode()
        {
            // Hashing only the double matches equality, which also ignores precision and culture.
            return _value.GetHashCode();
        }

        #endregion

        #region casts

        public static implicit operator double(Currency value)
        {
            return value.ToDouble();
        }

        /// <summary>
        /// Converting to long yields the scaled amount, not the whole part, e.g. 1.50 becomes 150.
        /// </summary>
        public static implicit operator long(Currency value)
        {
            return value.ToInt64();
        }

        /// <summary>
        /// A long becomes a scaled amount, so assigning 150 gives 1.50 under a two-digit culture.
        /// </summary>
        public static implicit operator Currency(long value)
        {
            return new Currency(value);
        }

        public static implicit operator Currency(double value)
        {
            return new Currency(value);
        }

        #endregion

        #region factories

        public static Currency CreateMax(int precision)
        {
            Currency currency = new Currency(0, precision);
            // Goes through the Value setter, so the maximum is rounded and passes validation, e.g.
            // precision 5 gives 999.99.
            currency.Value = currency.MaximumValue;
            return currency;
        }

        public static Currency FromDouble(double value)
        {
            return FromDouble(value, Currency.DefaultPrecision);
        }

        public static Currency FromDouble(double value, int precision)
        {
            return new Currency(value, precision);
        }

        public static Currency FromDouble(double value, int precision, CultureInfo cultureInfo)
        {
            return new Currency(value, precision, cultureInfo);
        }

        public static Currency FromInt64(long value)
        {
            return FromInt64(value, Currency.DefaultPrecision);
        }

        public static Currency FromInt64(long value, int precision)
        {
            return new Currency(value, precision);
        }

        public static Currency FromInt64(long value, int precision, CultureInfo cultureInfo)
        {
            return new Currency(value, precision, cultureInfo);
        }

        public static Currency FromString(string value)
        {
            return new Currency(value);
        }

        public static Currency FromString(string value, bool isFormatted)
        {
            return new Currency(value, isFormatted);
        }

        public static Currency FromString(string value, int precision)
        {
            return new Currency(value, precision);
        }

        public static Currency FromString(string value, bool isFormatted, int precision)
        {
            // Unformatted text is parsed as a scaled integer, e.g. "12345" gives 123.45.
            if (!isFormatted)
                return FromInt64(Int64.Parse(value), precision);
            else
                return new Currency(value, isFormatted, precision);
        }

        public static Currency FromString(string value, int precision, CultureInfo cultureInfo)
        {
            return new Currency(value, precision, cultureInfo );
        }

        public static Currency FromString(string value, bool isFormatted, int precision, CultureInfo cultureInfo)
        {
            return new Currency(value, isFormatted, precision, cultureInfo);
        }

        #endregion

        #region privates

        private double Parse(long value)
        {
            // Rounds the power of ten to a whole number, e.g. 10^2 gives 100, so 12345 / 100 gives
            // 123.45.
            double multiplier = Round(System.Math.Pow(10, DecimalDigits), 0);
            double converted = Round(value / multiplier, DecimalDigits); 
                        
            return converted;
        }

        private double Parse(string value)
        {
            return Parse(value, true);
        }

        private double Parse(string value, bool isFormatted)
        {
            if (!isFormatted)
            {
                return Parse(Int64.Parse(value));
            }
            else
            {
                // Accepts currency symbols, group separators and parentheses for negatives, as
                // defined by the culture's NumberFormat.
                return double.Parse(value, NumberStyles.Currency, FormatInfo);
            }
        }

        private long Parse(double value)
        {
            double multiplier = Round(System.Math.Pow(10, DecimalDigits), 0);
            // The inverse of Parse(long): 123.45 * 100 is rounded to 12345.
            long converted = System.Convert.ToInt64(Round(value * multiplier, 0));

            return converted;
        }

        private double Round(double value, int decimalDigits)
        {
            // The rounding digits always come from this.DecimalDigits.
            return System.Math.Round(value, this.DecimalDigits, MidpointRounding.AwayFromZero);
        }

        private void SetPrecision(int value)
        {
            ValidatePrecision(value);
            _precision = value;
            // Leaves two digits for the fraction, e.g. precision 15 gives 10^13 - 0.01 =
            // 9999999999999.99.
            _maxValue = System.Math.Pow(10, _precision - 2) - .01;
        }

        private void SetCultureInfo(string cultureName)
        {
            if (string.IsNullOrEmpty(cultureName))
                return;

            SetCultureInfo(new CultureInfo(cultureName, false));
        }

        private void SetCultureInfo(CultureInfo cultureInfo)
        {
            if (cultureInfo == null && CultureOverride == null)
                return;

            // An override always wins over a passed culture. When neither is given, any existing
            // culture is left unchanged.
            _currentCulture = CultureOverride != null ? CultureOverride() : cultureInfo;
        }

        private void ValidateValue(double value)
        {            
            // Only an upper bound is enforced; negative amounts of any size pass.
            if (value > _maxValue)
            {
                throw new CurrencyException(value, _precision, _maxValue);
            }
        }

        private static void ValidatePrecision(int precision)
        {
            // Only an upper bound is checked, so zero or negative precisions are accepted and give
            // a maximum below 1.
            if (precision > Currency.MaximumPrecision)
            {
                throw new ArgumentException(String.Format("The maximum precision is {0} digits.", Currency.MaximumPrecision));
            }
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            if (!(obj is Currency))
            {
                throw new ArgumentException("Object must be of type Currency.");
            }

            return this.CompareTo((Currency)obj);
        }

        public int CompareTo(Currency other)
        {
            // other is converted through the implicit double cast.
            return this.Value.CompareTo((double)other);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // A shallow copy: the culture reference and any ValueChanged subscribers are shared
            // with the original.
            return this.MemberwiseClone();
        }

        #endregion                
    }
}
