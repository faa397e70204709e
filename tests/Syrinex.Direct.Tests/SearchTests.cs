/*
 * Tests QueryBuilder. The search SQL is built from a fixed select, a list of allowed columns and
 * QueryField criteria, and the criteria appear in the WHERE clause in the order given and joined
 * by their connecting operators. Fields that are not in the allowed list, and string values that
 * QueryBuilder treats as injected SQL, are refused.
 */
using System;
using System.Collections.Generic;
using Syrinex.Direct.Utility;
using Xunit;

namespace Syrinex.Direct.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// These are the only columns the criteria may name; a field name may also carry the
        /// MerchantDepositItems table prefix.
        /// </summary>
        private static readonly List<string> Columns = new List<string> { "Amount", "ItemSequence", "DepositDate" };

        [Fact]
        public void QueryTextFollowsTheCriteria()
        {
            string sql = QueryBuilder.BuildQuery(QueryBuilder.Queries.SearchDepositItems, Columns, new List<QueryField>
            {
                new QueryField("Amount", QueryField.FieldTypes.Numeric, QueryField.Operators.GreaterThan, "100", QueryField.Operators.And),
                new QueryField("MerchantDepositItems.ItemSequence", QueryField.FieldTypes.String, QueryField.Operators.Equals, "A1", QueryField.Operators.And)
            });
            Assert.StartsWith("Select Deposits.DepositDescription, MerchantDepositItems.* ", sql);
            // Numeric values are written without quotes and string values are written inside
            // single quotes.
            Assert.Matches(@"Where\s+Amount > 100 And MerchantDepositItems.ItemSequence = 'A1'\s+ORDER BY", sql);
            // A column name without a table prefix is also accepted when it is in the allowed
            // list.
            Assert.Contains("ItemSequence = 'Townsend'", QueryBuilder.BuildQuery(QueryBuilder.Queries.SearchDepositItems, Columns,
                new List<QueryField> { new QueryField("ItemSequence", QueryField.FieldTypes.String, QueryField.Operators.Equals, "Townsend", QueryField.Operators.And) }));
        }

        [Fact]
        public void UnknownColumnsAndInjectedValuesAreRefused()
        {
            // xUnit's Throws needs the exact type, so an unknown column raises a plain Exception
            // and not a subclass.
            Assert.Throws<Exception>(() => QueryBuilder.BuildQuery(QueryBuilder.Queries.SearchDepositItems, Columns,
                new List<QueryField> { new QueryField("Password", QueryField.FieldTypes.String, QueryField.Operators.Equals, "x", QueryField.Operators.And) }));
            Assert.Throws<SqlInjectionThreatException>(() => QueryBuilder.BuildQuery(QueryBuilder.Queries.SearchDepositItems, Columns,
                new List<QueryField> { new QueryField("Amount", QueryField.FieldTypes.String, QueryField.Operators.Equals, "1; drop table Deposits", QueryField.Operators.And) }));
        }
    }
}
