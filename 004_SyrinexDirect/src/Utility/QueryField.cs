/*
 * Describes one condition of a query filter: a field name, its type, a comparison, and the logical
 * joiner to the next condition. It also turns its operators into SQL text. The Operators enum and
 * SqlOperators share positions, so casting an operator to int indexes its text, and
 * ConvertStringToOperator walks the array back to the enum. Two static checks compare pairs of
 * conditions: one finds exact repeats, the other finds a pair on the same field and value whose
 * operators point opposite ways.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    [Serializable, XmlType(Namespace = DirectNamespace.DirectUtil), System.Diagnostics.DebuggerDisplay("FieldName={FieldName} FieldValue={FieldValue} FieldType={FieldType} ComparisonOperator={ComparisonOperator} LogicalOperator={LogicalOperator} IgnoreDashesInQueryValue={IgnoreDashesInQueryValue} GroupCriteria={GroupCriteria} OverrideLogicalOperator={OverrideLogicalOperator}")]
    public class QueryField
    {
        public enum FieldTypes { String, Numeric, Date, DateTime };
        public enum Operators { Equals, LessThan, GreaterThan, LessThanEqualTo, GreaterThanEqualTo, NotEqualTo, And, Or, Like };
        public enum CriteriaGrouping { None, StartGrouping, EndGrouping }

        /// <summary>
        /// Entries must stay in the same order as Operators, since both lookups go by position:
        /// LessThanEqualTo is 3 and maps to "&lt;=", and And is 6 and maps to "And".
        /// </summary>
        public static readonly string[] SqlOperators = 
            { 
                "=",
                "<",
                ">",
                "<=",
                ">=",
                "<>",
                "And",
                "Or",
                "Like"
            };

        private string _fieldName = string.Empty;
        private string _fieldValue = string.Empty;
        private FieldTypes _fieldType;
        private Operators _comparisonOperator;
        /// <summary>
        /// Starts as And, so a condition built with the parameterless constructor joins with And.
        /// The unset type, comparison and grouping take their first enum members: String, Equals
        /// and None.
        /// </summary>
        private Operators _logicalOperator = Operators.And;
        private bool _ignoreDashesInQueryValue;
        private CriteriaGrouping _groupCriteria;
        private bool _overrideLogicalOperator = true;

        public QueryField() { }
        public QueryField(string fieldName, FieldTypes fieldType, Operators comparisonOperator, string fieldValue, Operators logicalOperator, bool ignoreDashesInQueryValue)
        {
            FieldName = fieldName;
            FieldType = fieldType;
            FieldValue = fieldValue;
            ComparisonOperator = comparisonOperator;
            LogicalOperator = logicalOperator;
            IgnoreDashesInQueryValue = ignoreDashesInQueryValue;
        }

        /// <summary>
        /// Same as the six-argument constructor, with IgnoreDashesInQueryValue false.
        /// </summary>
        public QueryField(string fieldName, FieldTypes fieldType, Operators comparisonOperator, string fieldValue, Operators logicalOperator)
        : this(fieldName, fieldType, comparisonOperator, fieldValue, logicalOperator, false)
        {
        }

        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        public string FieldValue
        {
            get { return _fieldValue; }
            set { _fieldValue = value; }
        }

        public FieldTypes FieldType
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }

        public Operators ComparisonOperator
        {
            get { return _comparisonOperator; }
            set { _comparisonOperator = value; }
        }

        public Operators LogicalOperator
        {
            get { return _logicalOperator; }
            set { _logicalOperator = value; }
        }

        public bool IgnoreDashesInQueryValue
        {
            get { return _ignoreDashesInQueryValue; }
            set { _ignoreDashesInQueryValue = value; }
        }

        public CriteriaGrouping GroupCriteria
        {
            get { return _groupCriteria; }
            set { _groupCriteria = value; }
        }

        public bool OverrideLogicalOperator
        {
            get { return _overrideLogicalOperator; }
            set { _overrideLogicalOperator = value; }
        }

        /// <summary>
        /// Casts the operator to its enum position and returns the SQL text stored there; for
        /// example, GreaterThanEqualTo gives "&gt;=". A comparison holding And, Or or Like returns
        /// that word the same way.
        /// </summary>
        public string GetComparisonOperator()
        {
            return SqlOperators[(int)_comparisonOperator];
        }

        public string GetLogicalOperator()
        {
            return SqlOperators[(int)_logicalOperator];
        }

        /// <summary>
        /// True only when name, type, comparison and value all match, with name and value compared
        /// case-insensitively in the invariant culture. For example, "Account = abc" and "ACCOUNT =
        /// ABC" of the same type match. Both fields, and field1's name and value, must be non-null
        /// because Equals is called on them.
        /// </summary>
        public static bool CheckDuplicateFields(QueryField field1, QueryField field2)
        {
            if (field1.FieldName.Equals(field2.FieldName, System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (field1.FieldType.Equals(field2.FieldType))
                {
                    if (field1.ComparisonOperator.Equals(field2.ComparisonOperator))
                        return field1.FieldValue.Equals(field2.FieldValue, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            return false;
        }

        /// <summary>
        /// Needs the same name, type and value as CheckDuplicateFields, but the operators must be
        /// opposites according to CheckOppositeOperators. Amount &gt; "100" against Amount &lt;=
        /// "100" gives true. Amount &gt; "100" against Amount &lt; "200" gives false because the
        /// values differ.
        /// </summary>
        public static bool CheckConflictingFields(QueryField field1, QueryField field2)
        {
            if (field1.FieldName.Equals(field2.FieldName, System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (field1.FieldType.Equals(field2.FieldType) &&
                    CheckOppositeOperators(field1.ComparisonOperator, field2.ComparisonOperator))
                    return field1.FieldValue.Equals(field2.FieldValue, StringComparison.InvariantCultureIgnoreCase);
            }
            return false;
        }

        /// <summary>
        /// Pairs are keyed on operator1 only: Equals pairs with NotEqualTo, each of &gt; and &gt;=
        /// pairs with &lt; and &lt;=, and each of &lt; and &lt;= pairs with &gt; and &gt;=. Any
        /// other operator1, including NotEqualTo, And, Or and Like, gives false. So (Equals,
        /// NotEqualTo) is true, while (NotEqualTo, Equals) is false.
        /// </summary>
        private static bool CheckOppositeOperators(Operators operator1, Operators operator2)
        {
            bool hasOppositeOperators = false;
            switch (operator1)
            {
                case Operators.Equals:
                    if (operator2.Equals(Operators.NotEqualTo))
                        hasOppositeOperators = true;
                    break;
                case Operators.GreaterThan:
                    if (operator2.Equals(Operators.LessThan) ||
                        operator2.Equals(Operators.LessThanEqualTo))
                        hasOppositeOperators = true;
                    break;
                case Operators.GreaterThanEqualTo:
                    if (operator2.Equals(Operators.LessThanEqualTo) ||
                        operator2.Equals(Operators.LessThan))
                        hasOppositeOperators = true;
                    break;
                case Operators.LessThan:
                    if (operator2.Equals(Operators.GreaterThan) ||
                        operator2.Equals(Operators.GreaterThanEqualTo))
                        hasOppositeOperators = true;
                    break;
                case Operators.LessThanEqualTo:
                    if (operator2.Equals(Operators.GreaterThan) ||
                        operator2.Equals(Operators.GreaterThanEqualTo))
                        hasOppositeOperators = true;
                    break;
            }
            return hasOppositeOperators;

        }

        /// <summary>
        /// Needs an exact, case-sensitive match against SqlOperators and returns the enum at the
        /// matching position. "&lt;&gt;" gives NotEqualTo, while "and" or " = " match nothing and
        /// reach the throw.
        /// </summary>
        public static Operators ConvertStringToOperator(string selectedOperator)
        {
            for (int i = 0; i < SqlOperators.Length; i++)
            {
                if (SqlOperators[i] == selectedOperator) return (Operators)i;
            }

            throw new Exception("Failed to convert input string to operator. No match found.");
        }
    }
}
