/*
 * Builds SQL text for two fixed searches from caller-supplied QueryField lists. BuildQuery first
 * checks each field name against the allowed column list and each table alias for identifier
 * characters, then scans the standard field values for SQL keywords, and only then rewrites values
 * in place. It then dispatches on the Queries value. The deposit-items search writes a full SELECT
 * with a WHERE built from standard fields, followed by XML custom-field tests. The health-check
 * search first merges repeated fields by name into parenthesised OR groups, then returns only the
 * FROM/WHERE text.
 */
using System.Collections.Generic;
using System.Text;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Syrinex.Direct.Utility
{
    public class QueryBuilder
    {
        /// <summary>
        /// Selects which query shape BuildQuery emits; any value without a case in BuildQuery's
        /// switch yields an empty string.
        /// </summary>
        public enum Queries
        {
            SearchDepositItems,
            SearchDepositsInHealthChecks
        }

        /// <summary>
        /// Read by AreAllQueryFieldValuesValid. Entries beginning with a letter are matched as
        /// whole words; the others match anywhere in the value.
        /// </summary>
        public static string[] SqllInjectionKeywords =
            {
               "--", ";--", ";",
               "/*", "*/", "char", "nchar",
               "varchar", "nvarchar", "alter",
               "begin", "cast", "create",
               "cursor", "declare", "delete",
               "drop", "end", "exec",
               "execute", "fetch", "insert",
               "kill", "open", "select",
               "sys", "sysobjects", "syscolumns",
               "table", "update", "shutdown"
           };

        /// <summary>
        /// Convenience overload that passes an empty custom-field list, so the deposit-items query
        /// gets no XML custom-field conditions.
        /// </summary>
        public static string BuildQuery(Queries query, 
            List<string> tableFieldNames, 
            List<QueryField> queryFields)
        {
            return BuildQuery(query, tableFieldNames, queryFields, new List<QueryField>());            
        }

        public static string BuildQuery(Queries query,
            List<string> tableFieldNames,
            List<QueryField> queryFields, List<QueryField> customQueryFields)
        {
            string dynamicQuery = string.Empty;
            // Aliases are stripped only for the whitelist comparison; the full dotted name is
            // still written into the SQL later.
            List<string> queryFieldNames = GetFieldNamesWithoutTableAlias(queryFields);

            // Failing names and failing aliases both raise the same plain Exception, which keeps
            // them apart from the keyword rejection below.
            if (!AreAllQueryFieldsValid(tableFieldNames, queryFieldNames) || !AreAllTableAliasesValid(queryFields)) throw new Exception("Invalid search field list");

            // The keyword scan runs on the raw values, before quote doubling and "--" removal.
            // Only queryFields are scanned; customQueryFields skip both the name checks and this
            // scan.
            if (!AreAllQueryFieldValuesValid(queryFields))
                throw new SqlInjectionThreatException("Sql injection threat identified");

            // Mutates the callers' QueryField objects, so the values stay escaped after this call
            // returns. Calling again with the same objects would double the quotes a second time.
            CleanQueryFieldValues(queryFields);
            CleanQueryFieldValues(customQueryFields);
            switch (query)
            {
                case Queries.SearchDepositItems:
                    dynamicQuery = BuildSearchDepositItemsQuery(queryFields, customQueryFields);
                    break;
                case Queries.SearchDepositsInHealthChecks:
                    // Only the health-check search deduplicates and groups fields; the
                    // deposit-items search uses the list as given.
                    queryFields = CleanUpQueryFields(queryFields);
                    dynamicQuery = BuildSearchDepositsInHealthChecksQuery(queryFields);
                    break;
            }

            return dynamicQuery;
        }

        /// <summary>
        /// Keeps the text after the last dot, e.g. "BR.Name" gives "Name" and "a.b.Amount" gives
        /// "Amount"; undotted names pass through unchanged.
        /// </summary>
        private static List<string> GetFieldNamesWithoutTableAlias(List<QueryField> queryFields)
        {
            List<string> queryFieldNames = new List<string>();
            string fieldName;
            foreach (QueryField qryField in queryFields)
            {
                fieldName = qryField.FieldName;
                if (fieldName.IndexOf('.') > -1)
                {
                    string[] names = fieldName.Split('.');
                    fieldName = names[names.Length - 1];
                }
                queryFieldNames.Add(fieldName);
            }
            return queryFieldNames;
        }

        /// <summary>
        /// Checks every dotted segment except the last, e.g. "BR.Name" checks "BR", while ".Name"
        /// fails because its first segment is empty. A name with no dot checks nothing and passes.
        /// </summary>
        private static bool AreAllTableAliasesValid(List<QueryField> queryFields)
        {
            foreach (QueryField qryField in queryFields)
            {
                string[] names = (qryField.FieldName ?? string.Empty).Split('.');
                for (int i = 0; i < names.Length - 1; i++)
                {
                    if (!IsIdentifier(names[i])) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// char.IsLetterOrDigit accepts Unicode letters and digits, not only ASCII.
        /// </summary>
        private static bool IsIdentifier(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            foreach (char c in name)
            {
                if (!char.IsLetterOrDigit(c) && c != '_') return false;
            }
            return true;
        }

        /// <summary>
        /// Prepares text for an XQuery string literal in double quotes: "&amp;" becomes an entity
        /// and each quote is doubled, so a value like a"b becomes a""b.
        /// </summary>
        private static string EscapeXQueryStringLiteral(string value)
        {
            return (value ?? string.Empty).Replace("&", "&amp;").Replace("\"", "\"\"");
        }

        /// <summary>
        /// Returns text starting at FROM with no SELECT list. BR2 is matched by stripping " Service
        /// User" from the capture engine name.
        /// </summary>
        private static string BuildSearchDepositsInHealthChecksQuery(List<QueryField> queryFields)
        {
            StringBuilder queryBuilder = new StringBuilder(" From BranchHealthCheckDetails BHCD Inner Join Branches BR ");
            queryBuilder.Append(" On BHCD.BranchId = BR.BranchId ");
            queryBuilder.Append(" Inner Join BranchGroups BGP On BR.BranchGroupId = BGP.BranchGroupId ");
            queryBuilder.Append(" Inner Join Branches BR2 On Replace(BHCD.CaptureEngineName, ' Service User','') = BR2.Name ");
            int counter = 0;
            string logicalOperator = string.Empty;
            foreach (QueryField qryField in queryFields)
            {
                if (IsValidValueForType(qryField))
                {
                    // The first written field opens the WHERE. Each later field is preceded by the
                    // logical operator stored on the previous written field, so the operator on
                    // field N joins it to field N+1.
                    if (counter == 0)
                    {
                        queryBuilder.Append(" Where ");
                    }
                    else if (counter < queryFields.Count)
                    {
                        queryBuilder.Append(logicalOperator);
                    }

                    queryBuilder.Append(" ");
                    // The paired parentheses rely on CreateQueryFieldGroups marking the first and
                    // last field of each same-name group.
                    if (qryField.GroupCriteria == QueryField.CriteriaGrouping.StartGrouping)
                    {
                        queryBuilder.Append("(");
                    }
                    queryBuilder.Append(qryField.FieldName);
                    queryBuilder.Append(" ");
                    queryBuilder.Append(qryField.GetComparisonOperator());
                    queryBuilder.Append(" ");

                    FormatandAddFieldValue(queryBuilder, qryField);

                    if (qryField.GroupCriteria == QueryField.CriteriaGrouping.EndGrouping)
                    {
                        queryBuilder.Append(")");
                    }

                    queryBuilder.Append(" ");
                    counter++;
                    logicalOperator = qryField.GetLogicalOperator();
                }
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Drops fields whose values fail IsValidValueForType, then buckets the rest by lower-cased
        /// name. Each bucket is deduplicated before conflicts are removed, so the conflict check
        /// only sees the survivors. Buckets are concatenated, which makes each name's fields
        /// adjacent in the output.
        /// </summary>
        private static List<QueryField> CleanUpQueryFields(List<QueryField> queryFields)
        {
            List<QueryField> cleanQueryFields = new List<QueryField>();
            Dictionary<string, List<QueryField>> fieldDict = new Dictionary<string, List<QueryField>>();
            foreach (var field in queryFields)
            {
                if (!IsValidValueForType(field)) continue;
                string fieldName = field.FieldName.ToLower();
                if (!fieldDict.ContainsKey(fieldName))
                {
                    fieldDict.Add(fieldName, new List<QueryField>());
                }
                fieldDict[fieldName].Add(field);
            }

            foreach (string fieldName in fieldDict.Keys)
            {
                RemoveDuplicateFields(fieldDict[fieldName]);
                RemoveConflictingFields(fieldDict[fieldName]);
                CreateQueryFieldGroups(fieldDict[fieldName]);
                cleanQueryFields.AddRange(fieldDict[fieldName]);
            }

            return cleanQueryFields;
        }

        /// <summary>
        /// With three Amount fields A, B and C, A is marked to open a group and C to close it. A
        /// and B switch to Or when OverrideLogicalOperator is set, giving "( A Or B Or C )". C
        /// keeps its own operator, which joins the group to whatever follows.
        /// </summary>
        private static void CreateQueryFieldGroups(List<QueryField> list)
        {
            if (list.Count > 1)
            {
                list[0].GroupCriteria = QueryField.CriteriaGrouping.StartGrouping;
                if (list[0].OverrideLogicalOperator) list[0].LogicalOperator = QueryField.Operators.Or;

                list[list.Count - 1].GroupCriteria = QueryField.CriteriaGrouping.EndGrouping;

                foreach (var item in list)
                {
                    // The first field is already StartGrouping here, so this covers only the
                    // middle items; the first item's Or was set above.
                    if (item.GroupCriteria.Equals(QueryField.CriteriaGrouping.None) && item.OverrideLogicalOperator)
                        item.LogicalOperator = QueryField.Operators.Or;
                }
            }
            
        }

        /// <summary>
        /// Removes both members of every conflicting pair, not just one. A field that conflicts
        /// with anything in the bucket disappears entirely.
        /// </summary>
        private static void RemoveConflictingFields(List<QueryField> queryFields)
        {
            List<QueryField> conflictingList = new List<QueryField>();
            for (int i = 0; i < queryFields.Count - 1; i++)
            {
                for (int j = i + 1; j < queryFields.Count; j++)
                {
                    if (QueryField.CheckConflictingFields(queryFields[i], queryFields[j]))
                    {
                        if (!conflictingList.Contains(queryFields[i]))
                            conflictingList.Add(queryFields[i]);
                        if (!conflictingList.Contains(queryFields[j]))
                            conflictingList.Add(queryFields[j]);
                    }
                }
            }

            foreach (var item in conflictingList)
            {
                queryFields.Remove(item);
            }
        }

        /// <summary>
        /// Keeps the earliest of each duplicate pair and removes every later copy.
        /// </summary>
        private static void RemoveDuplicateFields(List<QueryField> queryFields)
        {
            List<QueryField> duplicateList = new List<QueryField>();
            for (int i = 0; i < queryFields.Count - 1; i++ )
            {
                for( int j = i+1; j < queryFields.Count; j++)
                {
                    if (QueryField.CheckDuplicateFields(queryFields[i], queryFields[j]))
                    {
                        if(!duplicateList.Contains(queryFields[j]))
                            duplicateList.Add(queryFields[j]);
                    }
                }
            }

            foreach (var item in duplicateList)
            {
                queryFields.Remove(item);
            }
        }

        private static string BuildSearchDepositItemsQuery(
            List<QueryField> queryFields,
            List<QueryField> customQueryFields)
        {
            // Standard fields are written first, then custom fields. The logical operator carries
            // over from the last standard field to the first custom one.
            StringBuilder queryBuilder = new StringBuilder("Select Deposits.DepositDescription, MerchantDepositItems.* ");
            queryBuilder.Append(" From MerchantDepositItems Inner Join Deposits ");
            queryBuilder.Append(" On MerchantDepositItems.DepositId = Deposits.DepositId ");
            int counter = 0;
            string logicalOperator = string.Empty;
            foreach (QueryField qryField in queryFields)
            {
                if (IsValidValueForType(qryField))
                {
                    if (counter == 0)
                    {
                        queryBuilder.Append(" Where ");
                    }
                    else if (counter < queryFields.Count)
                    {
                        queryBuilder.Append(logicalOperator);
                    }

                    queryBuilder.Append(" ");
                    // A dash-ignoring string column is wrapped in Replace, and
                    // FormatandAddFieldValue strips dashes from the value too. A search for
                    // "12-34" then matches a stored "1234" or "12-34".
                    queryBuilder.Append(FormatQueryFieldForDashes(qryField));
                    queryBuilder.Append(" ");
                    queryBuilder.Append(qryField.GetComparisonOperator());
                    queryBuilder.Append(" ");

                    FormatandAddFieldValue(queryBuilder, qryField);

                    queryBuilder.Append(" ");
                    counter++;
                    logicalOperator = qryField.GetLogicalOperator();
                }
            }

            foreach (QueryField qryField in customQueryFields)
            {
                if(IsValidValueForType(qryField))
                {
                    if (counter == 0)
                    {
                        queryBuilder.Append(" Where ");
                    }
                    else
                    {
                        queryBuilder.Append(logicalOperator);
                    }

                    // The name goes inside a single-quoted SQL literal that holds an XQuery
                    // string. Single quotes are doubled for SQL, then "&" and double quotes are
                    // escaped for XQuery. The value already had its single quotes doubled by
                    // CleanQueryFieldValues.
                    string customFieldName = EscapeXQueryStringLiteral((qryField.FieldName ?? string.Empty).Replace("'", "''"));
                    // Tests the CustomFields XML for any element whose local name equals the field
                    // name and whose text equals the value exactly. The comparison operator on the
                    // field is not used.
                    var queryField = string.Format(" MerchantDepositItems.CustomFields.exist('/*[local-name() = \"{0}\"][text() = \"{1}\"]') = 1 ", customFieldName, EscapeXQueryStringLiteral(qryField.FieldValue));
                    queryBuilder.Append(queryField);
                    counter++;
                    logicalOperator = qryField.GetLogicalOperator();
                }
            }

            // Sort items by most recently captured
            queryBuilder.Append(" ORDER BY MerchantDepositItems.CapturedDate DESC ");

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Fields returning false are skipped silently by the builders rather than rejected. Date
        /// types are parsed with the current culture and must fall within the code's fixed bounds.
        /// Because the upper bound is midnight, a time later that day fails.
        /// </summary>
        private static bool IsValidValueForType(QueryField qryField)
        {
            // For date types, an empty value fails inside the try through the parse exception, not
            // through the emptiness check below.
            if (qryField.FieldType == QueryField.FieldTypes.Date ||
                qryField.FieldType == QueryField.FieldTypes.DateTime)
            {
                try
                {
                    DateTime convertedDate = DateTime.Parse(qryField.FieldValue);
                    DateTime minDate = new DateTime(1900, 1, 1);
                    DateTime maxDate = new DateTime(2079, 6, 6);
                    if (convertedDate < minDate || convertedDate > maxDate)
                    {
                        // date is less than 1/1/1900 or greater than 6/6/2079 therefore is not valid input
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else if (string.IsNullOrEmpty(qryField.FieldValue) || qryField.FieldValue.Trim() == "")
            {
                    return false;
            }
            else if (qryField.FieldType == QueryField.FieldTypes.Numeric)
            {
                // numeric values are written into the query unquoted, so they must be real numbers
                decimal numericValue;
                // Float with the invariant culture accepts "-2.5" and "1e3" but rejects "1,000",
                // since thousands separators are not allowed.
                if (!decimal.TryParse(qryField.FieldValue, NumberStyles.Float, CultureInfo.InvariantCulture, out numericValue))
                {
                    return false;
                }
            }

            return true;
        }

        private static string FormatQueryFieldForDashes(QueryField qryField)
        {
            string formattedFieldName = qryField.FieldName;

            if( qryField.FieldType == QueryField.FieldTypes.String &&
                qryField.IgnoreDashesInQueryValue)
            {
                // Only String fields with IgnoreDashesInQueryValue get this wrapper; every other
                // field is written as its bare name.
                formattedFieldName = "Replace(" + qryField.FieldName + ",'-','')";
            }

            return formattedFieldName;
        }

        /// <summary>
        /// Appends the literal for the field's type. Strings are quoted as-is, and dates are
        /// re-parsed and written in invariant formats: DateTime as yyyy-MM-ddTHH:mm:ss and Date as
        /// yyyyMMdd. Numerics are unquoted, and any other type appends nothing.
        /// </summary>
        private static void FormatandAddFieldValue(StringBuilder dynamicQuery, QueryField qryField)
        {
            switch (qryField.FieldType)
            {
                case QueryField.FieldTypes.String:
                    dynamicQuery.Append("'");
                    if(qryField.IgnoreDashesInQueryValue)
                    {
                        // Dashes are removed after the earlier quote doubling, so the doubled
                        // quotes are unaffected.
                        dynamicQuery.Append(qryField.FieldValue.Replace("-", ""));
                    }
                    else
                    {
                        dynamicQuery.Append(qryField.FieldValue);
                    }
                    
                    dynamicQuery.Append("'");
                    break;
                case QueryField.FieldTypes.DateTime:
                    // This parse cannot throw here, because the builders call this only after
                    // IsValidValueForType parsed the same value.
                    DateTime convertedFieldDate = DateTime.Parse(qryField.FieldValue);
                    dynamicQuery.Append("'");
                    dynamicQuery.Append(convertedFieldDate.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
                    dynamicQuery.Append("'");
                    break;
                case QueryField.FieldTypes.Date:
                    convertedFieldDate = DateTime.Parse(qryField.FieldValue);
                    dynamicQuery.Append("'");
                    dynamicQuery.Append(convertedFieldDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                    dynamicQuery.Append("'");
                    break;
                case QueryField.FieldTypes.Numeric:
                    dynamicQuery.Append(qryField.FieldValue);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Case-insensitive comparison against the whitelist. An empty queryFields list passes, so
        /// no names means no rejection.
        /// </summary>
        private static bool AreAllQueryFieldsValid(List<string> tableFields, List<string> queryFields)
        {
            foreach (string queryFieldName in queryFields)
            {
                bool isValidFieldName = false;

                foreach (string tableFieldName in tableFields)
                {
                    if (queryFieldName.ToLower() == tableFieldName.ToLower())
                    {
                        isValidFieldName = true;
                        break;
                    }
                }

                if (!isValidFieldName) return false;
            }

            return true;
        }

        private static void CleanQueryFieldValues(List<QueryField> queryFields)
        {
            foreach (QueryField qryField in queryFields)
            {
                //This is to prevent SQL Injection. Single quotes are doubled so they cannot close the
                //string literal, and comment markers are removed.
                string fieldValue = qryField.FieldValue;
                // Quotes are doubled first, then "--" pairs are removed. For example, "O'Brien"
                // becomes "O''Brien", "a--b" becomes "ab", and "---" leaves "-".
                fieldValue = fieldValue.Replace("'", "''");
                fieldValue = fieldValue.Replace("--", "");
                qryField.FieldValue = fieldValue;
            }
        }

        private static bool AreAllQueryFieldValuesValid(List<QueryField> queryFields)
        {
            foreach (QueryField qryField in queryFields)
            {
                for (int i = 0; i < SqllInjectionKeywords.Length; i++)
                {
                    string fieldValue = qryField.FieldValue;
                    string keyword = SqllInjectionKeywords[i];
                    // A keyword of letters counts only as a whole word, so a name such as "Townsend" passes.
                    string pattern = char.IsLetter(keyword[0]) ? @"\b" + Regex.Escape(keyword) + @"\b" : Regex.Escape(keyword);
                    if (Regex.IsMatch(fieldValue, pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant))
                    {
                        //This signifies that a possible Sql Injection could occur as some of our query fields might 
                        //contain a Sql keyword.
                        return false;
                    }
                }
            }
            
            return true;
        }
    }

    /// <summary>
    /// Thrown by BuildQuery when a standard field value contains a listed keyword, so callers can
    /// tell this rejection apart from an invalid field name.
    /// </summary>
    public class SqlInjectionThreatException : Exception
    {
        public SqlInjectionThreatException() { }
        public SqlInjectionThreatException(string message) : base(message) { }
    }
}
