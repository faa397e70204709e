/*
 * Turns a list of search fields into the full, fixed set of SQL parameters for an item query.
 * There are 4 fixed-operator parameters, then 7 with operators chosen at run time, then a begin
 * and end capture-date pair. Every parameter is always emitted; one with no matching field keeps
 * DBNull as its value. Each lookup matches on QueryField.FieldName, using the first match only.
 */
namespace Syrinex.Direct.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Helper class to convert lockbox item search fields to query parameters.
    /// </summary>
    public class ItemQueryParameterHelper
    {
        #region Public Methods

        /// <summary>
        /// Converts the query fields to query parameters.
        /// </summary>
        /// <param name="queryFields">The query fields.</param>
        /// <returns></returns>
        public static List<QueryParameter> ConvertToItemQueryParameters(List<QueryField> queryFields)
        {
            List<QueryParameter> queryParameters = new List<QueryParameter>();

            // The order of these groups sets the order of the returned list: fixed parameters
            // first, then dynamic ones, then the two dates.
            queryParameters.AddRange(GetFixedQueryOperatorParameterList(queryFields));
            queryParameters.AddRange(GetDynamicCompareOperatorQueryParameterList(queryFields));
            queryParameters.AddRange(GetDateRangeQueryParameterList(queryFields));

            return queryParameters;
        }

        #endregion Public Methods

        #region Methods

        /// <summary>
        /// Gets the dynamic compare operator query parameter list.
        /// </summary>
        /// <param name="queryFields">The query fields.</param>
        /// <returns></returns>
        private static List<QueryParameter> GetDynamicCompareOperatorQueryParameterList(List<QueryField> queryFields)
        {
            List<QueryParameter> queryParameters = new List<QueryParameter>();

            // Each call maps one search field name to a value parameter and a separate operator
            // parameter, e.g. Serial goes to @serial and @serialOperator.
            queryParameters.Add(CreateDynamicCompareOperatorParameter("Serial", "@serial", SqlDbType.VarChar, "@serialOperator", queryFields));
            queryParameters.Add(CreateDynamicCompareOperatorParameter("TranCode", "@tranCode", SqlDbType.VarChar, "@tranCodeOperator", queryFields));
            queryParameters.Add(CreateDynamicCompareOperatorParameter("CaptureSequence", "@sequence", SqlDbType.Decimal, "@sequenceOperator", queryFields));
            queryParameters.Add(CreateDynamicCompareOperatorParameter("RoutingNumber", "@tr", SqlDbType.VarChar, "@trOperator", queryFields));
            queryParameters.Add(CreateDynamicCompareOperatorParameter("Amount", "@amount", SqlDbType.Decimal, "@amountOperator", queryFields));
            queryParameters.Add(CreateDynamicCompareOperatorParameter("Account", "@account", SqlDbType.VarChar, "@accountOperator", queryFields));
            queryParameters.Add(CreateDynamicCompareOperatorParameter("AccountName", "@accountName", SqlDbType.VarChar, "@accountNameOperator", queryFields));

            return queryParameters;
        }

        /// <summary>
        /// Gets the date range query parameter list.
        /// </summary>
        /// <param name="queryFields">The query fields.</param>
        /// <returns></returns>
        private static List<QueryParameter> GetDateRangeQueryParameterList(List<QueryField> queryFields)
        {
            List<QueryParameter> result = new List<QueryParameter>();
            // These bounds are the range of the SQL Server datetime type; any date outside them is
            // replaced before it reaches the query.
            DateTime minimumSupportedDate = new DateTime(1753, 1, 1);
            DateTime maximumSupportedDate = new DateTime(9999, 12, 31);
            QueryParameter beginDate = CreateDateRangeQueryParameter("CapturedDate", "@beginCaptureDate", SqlDbType.DateTime, queryFields);
            QueryParameter endDate = CreateDateRangeQueryParameter("CapturedDate", "@endCaptureDate", SqlDbType.DateTime, queryFields);
            // The begin date is taken only from a CapturedDate field whose operator is
            // GreaterThanEqualTo.
            int queryFieldBeginDateIndex = queryFields.FindIndex(x => x.FieldName == beginDate.TableFieldName && x.ComparisonOperator == QueryField.Operators.GreaterThanEqualTo);
            DateTime beginDateTmp = minimumSupportedDate;

            // If parsing fails, TryParse sets beginDateTmp to DateTime.MinValue, which the next
            // line raises to the minimum. A parsed date outside the range also becomes the
            // minimum, including one later than the maximum.
            if (queryFieldBeginDateIndex > -1 && DateTime.TryParse(queryFields[queryFieldBeginDateIndex].FieldValue, out beginDateTmp))
            {
                if (beginDateTmp < minimumSupportedDate || beginDateTmp > maximumSupportedDate)
                {
                    beginDateTmp = minimumSupportedDate;
                }
            }

            beginDateTmp = beginDateTmp < minimumSupportedDate ? minimumSupportedDate : beginDateTmp;
            beginDate.FieldParamValue = beginDateTmp;

            DateTime endDateTmp = maximumSupportedDate;
            // The end date is taken only from a CapturedDate field whose operator is LessThan.
            int queryFieldEndDateIndex = queryFields.FindIndex(x => x.FieldName == endDate.TableFieldName && x.ComparisonOperator == QueryField.Operators.LessThan);

            // If parsing fails, endDateTmp becomes DateTime.MinValue. A parsed date outside the
            // range becomes the maximum.
            if (queryFieldEndDateIndex > -1 && DateTime.TryParse(queryFields[queryFieldEndDateIndex].FieldValue, out endDateTmp))
            {
                if (endDateTmp < minimumSupportedDate || endDateTmp > maximumSupportedDate)
                {
                    endDateTmp = maximumSupportedDate;
                }
            }

            // A failed parse sends the maximum as the parameter value. Because endDateTmp itself
            // stays MinValue, the DBNull branch below is not taken in that case, and both limits
            // are sent as dates.
            endDate.FieldParamValue = endDateTmp == DateTime.MinValue ? maximumSupportedDate : endDateTmp;

            // When neither bound narrows the range, for example when there is no CapturedDate
            // field at all, both parameters become DBNull so the query applies no date filter.
            if (beginDateTmp == minimumSupportedDate && endDateTmp == maximumSupportedDate)
            {
                beginDate.FieldParamValue = DBNull.Value;
                endDate.FieldParamValue = DBNull.Value;
            }

            result.Add(beginDate);
            result.Add(endDate);

            return result;
        }

        /// <summary>
        /// Gets the fixed query operator parameter list.
        /// </summary>
        /// <param name="queryFields">The query fields.</param>
        /// <returns></returns>
        private static List<QueryParameter> GetFixedQueryOperatorParameterList(List<QueryField> queryFields)
        {
            List<QueryParameter> queryParameters = new List<QueryParameter>();

            queryParameters.Add(CreateFixedOperatorQueryParameter("UserName", "@userName", SqlDbType.VarChar, queryFields));
            queryParameters.Add(CreateFixedOperatorQueryParameter("SourceName", "@sourceName", SqlDbType.VarChar, queryFields));
            queryParameters.Add(CreateFixedOperatorQueryParameter("SourceLocation", "@sourceLocation", SqlDbType.VarChar, queryFields));
            queryParameters.Add(CreateFixedOperatorQueryParameter("AmountType", "@amountType", SqlDbType.VarChar, queryFields));

            return queryParameters;
        }

        /// <summary>
        /// Creates the dynamic compare operator parameter.
        /// </summary>
        /// <param name="tableFieldName">Name of the table field.</param>
        /// <param name="fieldParamName">Name of the field param.</param>
        /// <param name="fieldType">Type of the field.</param>
        /// <param name="operatorParamName">Name of the operator param.</param>
        /// <param name="queryFields">The query fields.</param>
        /// <returns></returns>
        private static QueryParameter CreateDynamicCompareOperatorParameter(string tableFieldName, string fieldParamName, SqlDbType fieldType, string operatorParamName, List<QueryField> queryFields)
        {
            DynamicCompareOperatorQueryParameter param = new DynamicCompareOperatorQueryParameter
            {
                TableFieldName = tableFieldName,
                FieldParamName = fieldParamName,
                FieldType = fieldType,
                OperatorParamName = operatorParamName
            };

            // Looks up the field by name, using the first match only. A missing or empty value
            // leaves FieldParamValue and CompareOperator at their DBNull defaults.
            int queryFieldIndex = queryFields.FindIndex(x => x.FieldName == param.TableFieldName);

            if (queryFieldIndex > -1 && !string.IsNullOrEmpty(queryFields[queryFieldIndex].FieldValue))
            {
                param.FieldParamValue = queryFields[queryFieldIndex].FieldValue;
                // The value is passed on as the raw string, even for the Decimal fields Amount and
                // CaptureSequence.
                param.CompareOperator = queryFields[queryFieldIndex].GetComparisonOperator();
            }
            return param;
        }

        /// <summary>
        /// Creates the date range query parameter.
        /// </summary>
        /// <param name="tableFieldName">Name of the table field.</param>
        /// <param name="fieldParamName">Name of the field param.</param>
        /// <param name="fieldType">Type of the field.</param>
        /// <param name="queryFields">The query fields.</param>
        /// <returns></returns>
        private static QueryParameter CreateDateRangeQueryParameter(string tableFieldName, string fieldParamName, SqlDbType fieldType, List<QueryField> queryFields)
        {
            // The value and operator stay DBNull here; GetDateRangeQueryParameterList fills in the
            // value afterwards.
            DateRangeQueryParameter param = new DateRangeQueryParameter
            {
                TableFieldName = tableFieldName,
                FieldParamName = fieldParamName,
                FieldType = fieldType
            };

            return param;
        }

        /// <summary>
        /// Creates the fixed operator query parameter.
        /// </summary>
        /// <param name="tableFieldName">Name of the table field.</param>
        /// <param name="fieldParamName">Name of the field param.</param>
        /// <param name="fieldType">Type of the field.</param>
        /// <param name="queryFields">The query fields.</param>
        /// <returns></returns>
        private static QueryParameter CreateFixedOperatorQueryParameter(string tableFieldName, string fieldParamName, SqlDbType fieldType, List<QueryField> queryFields)
        {
            QueryParameter param = new QueryParameter
            {
                TableFieldName = tableFieldName,
                FieldParamName = fieldParamName,
                FieldType = fieldType
            };

            int queryFieldIndex = queryFields.FindIndex(x => x.FieldName == param.TableFieldName);

            // Only a non-empty value is copied; otherwise the parameter keeps DBNull from the
            // QueryParameter constructor.
            if (queryFieldIndex > -1 && !String.IsNullOrEmpty(queryFields[queryFieldIndex].FieldValue))
            {
                param.FieldParamValue = queryFields[queryFieldIndex].FieldValue;
            }

            return param;
        }

        #endregion Methods
    }
}
