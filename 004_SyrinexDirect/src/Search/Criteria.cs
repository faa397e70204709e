/*
 * Holds one search condition (property name, data type name, operator and target value) and tests
 * a field value against it. CheckCriteria converts both the tested string and Value to the same
 * comparable type chosen by PropertyDataType, compares them once and maps the sign of that result
 * through Operator.
 */
using Syrinex.EvvaDex;
using System;

namespace Syrinex.Direct.Search
{
    public class Criteria
    {
        private CriteriaOperator _operator;

        public CriteriaOperator Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }


        private string _propertyName;

        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; }
        }

        private string _propertyDataType;

        public string PropertyDataType
        {
            get { return _propertyDataType; }
            set { _propertyDataType = value; }
        }


        private string _value;

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

		private bool _caseInsensitive;

		public bool CaseInsensitive
		{
			get { return _caseInsensitive; }
			set { _caseInsensitive = value; }
		}

		/// <summary>
		/// The tested value is on the left, so Greater means testValue &gt; Value; e.g. Integer
		/// "42" against Value "40" gives 42.CompareTo(40) &gt; 0, true for Greater and
		/// GreaterOrEqual. A null or empty testValue returns false for every operator, NotEqual
		/// included.
		/// </summary>
		public bool CheckCriteria(string testValue)
		{
			if (String.IsNullOrEmpty(testValue)) return false;

			IComparable that;
			IComparable other;

			switch (PropertyDataType)
			{
				case "String":
					that = testValue;
					other = Value;
					break;
				case "Currency":
					// Only the tested value has "d" removed; Value is passed to Currency as
					// written.
					testValue = testValue.Replace("d","");

					// The second Currency argument is true when the text holds $, . or , and false
					// otherwise; Value gets the same test below.
					if (testValue.Contains("$") || testValue.Contains(".") || testValue.Contains(","))//if it contains currency format
					{
						that = new Currency(testValue, true) as IComparable;
					}
					else
					{
						that = new Currency(testValue, false) as IComparable;
					}

					if (Value.Contains("$") || Value.Contains(".") || Value.Contains(","))//if it contains currency format
					{
						other = new Currency(Value, true) as IComparable;
					}
					else
					{
						other = new Currency(Value, false) as IComparable;
					}

					break;
				case "DateTime":
					// The Parse calls throw FormatException on unparseable text, for Value as well
					// as testValue, and the exception leaves this method.
					that = DateTime.Parse(testValue) as IComparable;
					other = DateTime.Parse(Value) as IComparable;
					break;
				case "Integer":
					that = int.Parse(testValue) as IComparable;
					other = int.Parse(Value) as IComparable;
					break;
				case "Decimal":
					that = double.Parse(testValue) as IComparable;
					other = double.Parse(Value) as IComparable;
					break;
				default:
					throw new InvalidOperationException("Data type not supported: " + PropertyDataType);
			}

			int result = that.CompareTo(other);

			switch (Operator)
			{
				case CriteriaOperator.Equal:
					// Only String equality honours CaseInsensitive, through an ordinal ignore-case
					// test; Greater, Less and the rest use the culture-sensitive string CompareTo
					// computed above.
					if (PropertyDataType == "String" && CaseInsensitive)
					{
						return testValue.Equals(Value, StringComparison.OrdinalIgnoreCase);
					}
					else
					{
						return result == 0;
					}
				case CriteriaOperator.Greater:
					return result > 0;
				case CriteriaOperator.GreaterOrEqual:
					return result >= 0;
				case CriteriaOperator.Less:
					return result < 0;
				case CriteriaOperator.LessOrEqual:
					return result <= 0;
				case CriteriaOperator.NotEqual:
					return result != 0;
				// An operator not listed here never matches.
				default:
					return false;
			}
		}
	}
}
