namespace Syrinex.Direct.Utility
{
    using System;
    using System.Data;

    /// <summary>
    /// Query parameter to query lockbox items.
    /// </summary>
    public class QueryParameter
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the field param.
        /// </summary>
        /// <value>
        /// The name of the field param.
        /// </value>
        public string FieldParamName { get; set; }

        /// <summary>
        /// Gets or sets the field param value.
        /// </summary>
        /// <value>
        /// The field param value.
        /// </value>
        public object FieldParamValue { get; set; }

        /// <summary>
        /// Gets or sets the name of the table field.
        /// </summary>
        /// <value>
        /// The name of the table field.
        /// </value>
        public string TableFieldName { get; set; }

        /// <summary>
        /// Gets or sets the type of the field.
        /// </summary>
        /// <value>
        /// The type of the field.
        /// </value>
        public SqlDbType FieldType { get; set; }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryParameter"/> class.
        /// </summary>
        public QueryParameter()
        {
            // DBNull.Value, not null, marks an unset parameter, so it can be passed to SQL
            // directly.
            FieldParamValue = DBNull.Value;
        }
    }

    /// <summary>
    /// Query parameter that performs a compare operation.
    /// </summary>
    public class CompareOperatorQueryParameter : QueryParameter
    {
        #region Properties

        /// <summary>
        /// Gets or sets the compare operator.
        /// </summary>
        /// <value>
        /// The compare operator.
        /// </value>
        public Object CompareOperator { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CompareOperatorQueryParameter"/> class.
        /// </summary>
        public CompareOperatorQueryParameter()
        {
            // A compare operator left as DBNull means no comparison is applied for that field.
            CompareOperator = DBNull.Value;
        }

        #endregion Constructors
    }

    /// <summary>
    /// Query parameter that performs a data range operation.
    /// </summary>
    public class DateRangeQueryParameter : CompareOperatorQueryParameter { }

    /// <summary>
    /// Query parameter to compare, where the compare operator can be specified at run-time.
    /// </summary>
    public class DynamicCompareOperatorQueryParameter : CompareOperatorQueryParameter
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the operator param.
        /// </summary>
        /// <value>
        /// The name of the operator param.
        /// </value>
        public String OperatorParamName { get; set; }

        #endregion Properties
    }
}
