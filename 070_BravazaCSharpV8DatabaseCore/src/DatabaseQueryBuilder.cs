/*
 * Turns table and variant-table configuration into parameterized SQL text, choosing identifier
 * quoting, LIKE escaping and paging syntax from the type of the database connection. Both public
 * builders write a SELECT over either the named table or a base SQL subquery aliased to that name.
 * They then pass one StringBuilder, one positional parameter list and a running filter count
 * through the filter helpers. Every condition is written as a parenthesized term with '?'
 * placeholders, and each helper adds its values in the order its placeholders appear, so the
 * parameter list lines up with the text. Filter trees recurse through logical nodes, and unknown
 * operators or empty inputs collapse to (1 = 1).
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using Microsoft.Data.SqlClient;
using MySqlConnector;
using Bravaza.CSharpV8.Database.Core.Table;

namespace Bravaza.CSharpV8.Database.Core;

/// <summary>
/// Query builder methods.
/// </summary>
public static class DatabaseQueryBuilder
{
    /// <summary>
    /// Starts building a variant table query, which creates distinct variants of all provided columns, while applying base and internal filters and optionally
    /// filters from other variant columns.
    /// </summary>
    /// <param name="databasePool">Database connection pool needed to get the SQL dialect of the database (MS SQL, MySQL, PostgreSQL, SQLite, etc.).</param>
    /// <param name="databaseId">Identifier of the variant table's database.</param>
    /// <param name="tableName">The variant table's name.</param>
    /// <param name="variantTableOptions">The variant table's filtering, ordering and column definition.</param>
    public static List<DatabaseStatement> BuildVariantTableQueries(DatabasePool databasePool, string databaseId, string tableName, ConfigurationVariantTableOptions? variantTableOptions)
    {
        // Missing identifiers or options yield an empty list rather than null, so callers can
        // iterate the result without a check.
        if (string.IsNullOrEmpty(databaseId) ||
            string.IsNullOrEmpty(tableName) ||
            variantTableOptions == null)
        {
            return [];
        }

        // The connection is only inspected for its type to pick the dialect and is disposed when
        // the method returns. When none comes back, the null-conditional tests below fall through
        // to double-quote identifiers and the generic LIKE escaping.
        using var conn = databasePool.TryGetConnection(databaseId);

        // SQL Server gets [brackets], SQLite and MySQL get `backticks`, and any other connection
        // type gets standard double quotes.
        var quoter = conn?.DbConnection is SqlConnection ? AppendBracketIdentifier : (conn?.DbConnection is SqliteConnection or MySqlConnection ? AppendBacktickIdentifier : (Action<StringBuilder, string?>)AppendQuoteIdentifier);

        // Only SQL Server also escapes '[', since its LIKE reads brackets as a character class.
        var escapeLike = conn?.DbConnection is SqlConnection ? AppendEscapeLikeMsSql : (Action<StringBuilder, string?>)AppendEscapeLike;

        var result = new List<DatabaseStatement>();
        // One statement is built per attribute, in attribute order, so result[i] belongs to
        // Attributes[i].
        for (var i = 0; i < variantTableOptions.Attributes.Count; i++)
        {
            var sql = new StringBuilder();
            var parameters = new List<object?>();
            var attr = variantTableOptions.Attributes[i];

            sql.Append("SELECT DISTINCT ");
            quoter(sql, attr.ColumnId);
            sql.AppendLine();
            sql.Append("FROM ");
            // With base SQL the source becomes a derived table aliased to the table name, e.g.
            // FROM ( ... ) AS [Orders]. Base parameters are added first because their placeholders
            // come before any WHERE placeholder.
            if (!string.IsNullOrEmpty(variantTableOptions.BaseSql))
            {
                sql.Append('(');
                sql.AppendLine();
                sql.Append("  ");
                sql.AppendLine(variantTableOptions.BaseSql);

                if (variantTableOptions.BaseParameters != null)
                {
                    parameters.AddRange(variantTableOptions.BaseParameters);
                }

                sql.Append(") AS ");
            }
            quoter(sql, tableName);
            sql.AppendLine();

            var filterCount = 0;
            // The table-wide internal filters open the WHERE clause if there are any; the returned
            // count tells later calls whether to write WHERE or AND.
            filterCount = AppendInternalFilters(sql, quoter, escapeLike, parameters, variantTableOptions.InternalFilters, 0);

            // Every other attribute's internal filters narrow this attribute's variants, but an
            // attribute's own filters never restrict its own list. For attributes A, B and C, the
            // query for A applies the filters of B and C, skipping any whose IsRestrictingOther is
            // false; null counts as true.
            for (var j = 0; j < variantTableOptions.Attributes.Count; j++)
            {
                if (i != j)
                {
                    var otherAttr = variantTableOptions.Attributes[j];
                    if (otherAttr.IsRestrictingOther ?? true)
                    {
                        filterCount = AppendInternalFilters(sql, quoter, escapeLike, parameters, otherAttr.InternalFilters, filterCount);
                    }
                }
            }

            // The parameter list is built fresh for each attribute, so each statement carries only
            // the values its own placeholders need.
            var statement = new DatabaseStatement
            {
                Sql = sql.ToString(),
                Parameters = parameters
            };

            result.Add(statement);
        }

        return result;
    }

    /// <summary>
    /// Starts building a table configuration query, which applies filters and ordering on all provided columns, as well as column default filters and
    /// selection filters.
    /// </summary>
    /// <param name="databasePool">Database connection pool needed to get the SQL dialect of the database (MS SQL, MySQL, PostgreSQL, SQLite, etc.).</param>
    /// <param name="databaseId">Identifier of the table's database.</param>
    /// <param name="tableName">The table's name.</param>
    /// <param name="tableSelections">Dictionary of column ids and their selection state.</param>
    /// <param name="tableOptions">The table's filtering, ordering, pagination and column definition.</param>
    public static DatabaseStatement? BuildTableQuery(DatabasePool databasePool, string databaseId, string tableName, List<Dictionary<string, object?>>? tableSelections, ConfigurationTableOptions? tableOptions)
    {
        // Without columns there is nothing to select, so null is returned instead of a statement.
        if (string.IsNullOrEmpty(databaseId) ||
            string.IsNullOrEmpty(tableName) ||
            tableOptions?.Columns == null ||
            tableOptions.Columns.Count == 0)
        {
            return null;
        }

        // GetConnection's result is used directly for dialect detection and disposed on return.
        using var conn = databasePool.GetConnection(databaseId);

        var quoter = conn.DbConnection is SqlConnection ? AppendBracketIdentifier : (conn.DbConnection is SqliteConnection or MySqlConnection ? AppendBacktickIdentifier : (Action<StringBuilder, string?>)AppendQuoteIdentifier);

        var escapeLike = conn.DbConnection is SqlConnection ? AppendEscapeLikeMsSql : (Action<StringBuilder, string?>)AppendEscapeLike;

        var parameters = new List<object?>();

        // Collects every selected column and image column; this set is the allow-list that filters
        // and orderings are checked against.
        var filteredTableResultColumnAliases = new HashSet<string>();

        var sql = new StringBuilder();
        // The filtered rows go into a common table expression so the outer query can both page
        // them and count them.
        sql.Append("WITH ");
        quoter(sql, "FilteredTableResult");
        sql.AppendLine(" AS (");

        sql.Append("  SELECT ");
        // Columns are written comma separated, and an image column follows its owning column
        // directly, e.g. [Name], [NameImage], [Price].
        for (var i = 0; i < tableOptions.Columns.Count; i++)
        {
            var col = tableOptions.Columns[i];
            if (col.Id != null)
            {
                filteredTableResultColumnAliases.Add(col.Id);
            }
            // A null Id is still passed to the quoter, which writes an empty quoted identifier,
            // but it stays out of the allow-list.
            quoter(sql, col.Id);

            // Row images (like file binary data) will be applied and returned as well, if provided
            // additional column id's column containing the related file or image names.
            if (col.ImageColumnId != null)
            {
                sql.Append(", ");
                quoter(sql, col.ImageColumnId);
                filteredTableResultColumnAliases.Add(col.ImageColumnId);
            }

            if (i < tableOptions.Columns.Count - 1)
            {
                sql.Append(", ");
            }
        }
        sql.AppendLine();

        sql.Append("  FROM ");
        if (!string.IsNullOrEmpty(tableOptions.BaseSql))
        {
            sql.Append('(');
            sql.AppendLine();
            sql.Append("  ");
            sql.AppendLine(tableOptions.BaseSql);

            if (tableOptions.BaseParameters != null)
            {
                parameters.AddRange(tableOptions.BaseParameters);
            }

            sql.Append(") AS ");
        }
        quoter(sql, tableName);
        sql.AppendLine();

        // Indents the WHERE clause inside the CTE; when no filter follows, only this whitespace
        // remains.
        sql.Append("  ");
        var filterCount = 0;
        // The three filter sources run in a fixed order, user filters, then selection filters,
        // then internal filters, because their parameters must follow the order of their
        // placeholders in the text.
        filterCount = AppendFilters(sql, quoter, escapeLike, parameters, tableOptions.Filters, filteredTableResultColumnAliases, filterCount);
        // When only selected rows are wanted, the selections are added as one OR-of-AND condition;
        // with no usable selection it becomes (1 = 0), so no rows are returned.
        if (tableOptions.SelectedRowsOnly)
        {
            filterCount = AppendSelectionInternalFilters(sql, quoter, escapeLike, parameters, tableSelections, tableOptions, filterCount);
        }
        filterCount = AppendInternalFilters(sql, quoter, escapeLike, parameters, tableOptions.InternalFilters, filterCount);

        sql.AppendLine();
        sql.Append(')');
        sql.AppendLine();

        // The scalar subquery counts the whole filtered set before paging, so every returned row
        // carries a TotalRowCount column, e.g. 250 even when only 25 rows are fetched.
        sql.Append("SELECT *, (SELECT COUNT(*) FROM ");
        quoter(sql, "FilteredTableResult");
        sql.Append(") AS ");
        quoter(sql, "TotalRowCount");
        sql.Append(" FROM ");
        quoter(sql, "FilteredTableResult");

        // Orderings keep their list order, and each one is resolved through the allow-list before
        // it is written.
        if (tableOptions.Orderings != null && tableOptions.Orderings.Count > 0)
        {
            sql.AppendLine();
            sql.Append("ORDER BY ");
            for (var i = 0; i < tableOptions.Orderings.Count; i++)
            {
                AppendOrdering(sql, quoter, filteredTableResultColumnAliases, tableOptions.Orderings[i]);
                if (i < tableOptions.Orderings.Count - 1)
                {
                    sql.Append(", ");
                }
            }
        }

        // SQL Server uses OFFSET ... FETCH NEXT, every other dialect uses LIMIT ... OFFSET.
        if (conn.DbConnection is SqlConnection)
        {
            AppendRowsFetchNext(sql, tableOptions.RowOffset, tableOptions.RowCount);
        }
        else
        {
            AppendLimitOffset(sql, tableOptions.RowOffset, tableOptions.RowCount);
        }

        return new DatabaseStatement
        {
            Sql = sql.ToString(),
            Parameters = parameters
        };
    }

    /// <summary>
    /// Writes the SQL Server paging clause only when offset or length is set. A missing offset
    /// becomes 0 and a missing length int.MaxValue, so offset 50 alone yields OFFSET 50 ROWS FETCH
    /// NEXT 2147483647 ROWS ONLY.
    /// </summary>
    private static void AppendRowsFetchNext(StringBuilder sql, int? offset, int? length)
    {
        if (offset.HasValue || length.HasValue)
        {
            sql.AppendLine();
            sql.Append("OFFSET ");
            sql.Append(offset ?? 0);
            sql.AppendLine();
            sql.Append("ROWS FETCH NEXT ");
            sql.Append(length ?? int.MaxValue);
            sql.AppendLine(" ROWS ONLY");
        }
    }

    /// <summary>
    /// Uses the same defaults as the SQL Server variant, in LIMIT/OFFSET form: length 25 with no
    /// offset gives LIMIT 25 OFFSET 0.
    /// </summary>
    private static void AppendLimitOffset(StringBuilder sql, int? offset, int? length)
    {
        if (offset.HasValue || length.HasValue)
        {
            sql.AppendLine();
            sql.Append("LIMIT ");
            sql.Append(length ?? int.MaxValue);
            sql.Append(" OFFSET ");
            sql.Append(offset ?? 0);
        }
    }

    /// <summary>
    /// Quotes the ordering column only if it appears in the allow-list; any other column id is
    /// written as an empty quoted identifier, so names outside the selected columns are not copied
    /// into ORDER BY. The direction follows with ASC or DESC.
    /// </summary>
    private static void AppendOrdering(StringBuilder sql, Action<StringBuilder, string?> quoter, HashSet<string> columnAllowList, ConfigurationTableOrder ordering)
    {
        if (columnAllowList.Contains(ordering.ColumnId))
        {
            quoter(sql, ordering.ColumnId);
        }
        else
        {
            quoter(sql, "");
        }
        sql.Append(ordering.Ascending ? " ASC" : " DESC");
    }

    /// <summary>
    /// Appends user filters, each joined by AND to whatever filterCount says is already there. The
    /// first condition writes WHERE when the count is zero or less, and a negative count is reset
    /// to zero. Filters with a null column or a column outside the allow-list still count but
    /// become (1 = 1). The updated count is returned for the next filter source.
    /// </summary>
    private static int AppendFilters(StringBuilder sql, Action<StringBuilder, string?> quoter, Action<StringBuilder, string?> escapeLike, List<object?> parameters, List<ConfigurationTableFilter>? filters, HashSet<string> columnAllowList, int filterCount)
    {
        if (filters is { Count: > 0 })
        {
            if (filterCount <= 0)
            {
                sql.Append("WHERE ");
                filterCount = 0;
            }

            for (var i = 0; i < filters.Count; i++)
            {
                var filter = filters[i];

                if (filterCount > 0)
                {
                    sql.Append(" AND ");
                }

                if (filter.ColumnId is not null && columnAllowList.Contains(filter.ColumnId))
                {
                    AppendFilter(sql, quoter, escapeLike, parameters, filter);
                }
                else
                {
                    sql.Append("(1 = 1)");
                }

                filterCount++;
            }
        }

        return filterCount;
    }

    /// <summary>
    /// Maps the operator, compared case-insensitively through ToUpperInvariant, to one of the
    /// condition writers using the filter's column and values. Spaced forms such as NOT LIKE and
    /// compact forms such as NOTLIKE both match; a null or unknown operator writes (1 = 1), so the
    /// filter has no effect.
    /// </summary>
    private static void AppendFilter(StringBuilder sql, Action<StringBuilder, string?> quoter, Action<StringBuilder, string?> escapeLike, List<object?> parameters, ConfigurationTableFilter filter)
    {
        switch (filter.Operator?.ToUpperInvariant())
        {
            case "EQ":
            case "==":
            case "EQUAL":
            case "EQUALS":
            case "=":
                AppendBinaryOperator(sql, quoter, parameters, "=", filter.ColumnId, filter.Values);
                break;
            case "NE":
            case "!=":
            case "<>":
            case "NEQ":
            case "NOTEQUAL":
            case "NOTEQUALS":
                AppendBinaryOperator(sql, quoter, parameters, "<>", filter.ColumnId, filter.Values);
                break;
            case "LT":
            case "LESSTHAN":
            case "<":
                AppendBinaryOperator(sql, quoter, parameters, "<", filter.ColumnId, filter.Values);
                break;
            case "LTE":
            case "<=":
            case "LESSTHANEQUAL":
            case "LESSTHANEQUALS":
                AppendBinaryOperator(sql, quoter, parameters, "<=", filter.ColumnId, filter.Values);
                break;
            case "GT":
            case "GREATERTHAN":
            case ">":
                AppendBinaryOperator(sql, quoter, parameters, ">", filter.ColumnId, filter.Values);
                break;
            case "GTE":
            case ">=":
            case "GREATERTHANEQUAL":
            case "GREATERTHANEQUALS":
                AppendBinaryOperator(sql, quoter, parameters, ">=", filter.ColumnId, filter.Values);
                break;
            case "LIKE":
                AppendBinaryOperator(sql, quoter, parameters, "LIKE", filter.ColumnId, filter.Values);
                break;
            case "NOT LIKE":
            case "NOTLIKE":
                AppendBinaryOperator(sql, quoter, parameters, "NOT LIKE", filter.ColumnId, filter.Values);
                break;
            case "CONTAINS":
                AppendContainsOperator(sql, quoter, escapeLike, parameters, inverse: false, filter.ColumnId, filter.Values);
                break;
            case "NOTCONTAINS":
            case "NOT CONTAINS":
                AppendContainsOperator(sql, quoter, escapeLike, parameters, inverse: true, filter.ColumnId, filter.Values);
                break;
            case "IN":
                AppendInOperator(sql, quoter, parameters, inverse: false, filter.ColumnId, filter.Values);
                break;
            case "NOTIN":
            case "NOT IN":
                AppendInOperator(sql, quoter, parameters, inverse: true, filter.ColumnId, filter.Values);
                break;
            case "BETWEEN":
                AppendBetweenOperator(sql, quoter, parameters, filter.ColumnId, filter.Values);
                break;
            case "RANGE":
                AppendRangeOperator(sql, quoter, parameters, filter.ColumnId, filter.Values);
                break;
            default:
                sql.Append("(1 = 1)");
                break;
        }
    }

    /// <summary>
    /// Builds an internal filter tree from the row selections: each non-empty selection becomes an
    /// AND group of equality tests on its keys that name a table column, and the groups are joined
    /// by OR. For selections [{Id: 1}, {Id: 2, Name: x}] this gives ((("Id" = ?)) OR (("Id" = ?)
    /// AND ("Name" = ?))) with parameters 1, 2, x under double-quote quoting.
    /// </summary>
    private static int AppendSelectionInternalFilters(StringBuilder sql, Action<StringBuilder, string?> quoter, Action<StringBuilder, string?> escapeLike, List<object?> parameters, List<Dictionary<string, object?>>? tableSelections, ConfigurationTableOptions tableOptions, int filterCount)
    {
        var internalFilter = new ConfigurationTableInternalFilter
        {
            Operator = "||",
            SubFilters = []
        };

        // A null list is treated as having no selections, which leads to the (1 = 0) fallback
        // below.
        tableSelections ??= [];

        foreach (var sel in tableSelections)
        {
            if (sel != null &&
                sel.Count > 0)
            {
                var filterGroup = new ConfigurationTableInternalFilter
                {
                    Operator = "&&",
                    SubFilters = []
                };

                foreach (var kv in sel)
                {
                    // Keys that match no configured column id are dropped, so only known column
                    // names are quoted into the condition.
                    if (tableOptions.Columns.Any(x => x.Id == kv.Key))
                    {
                        // A null selection value becomes IS NULL through the equality writer and
                        // adds no parameter.
                        filterGroup.SubFilters.Add(new ConfigurationTableInternalFilter
                        {
                            LeftValue = kv.Key,
                            Operator = "==",
                            RightValues = [kv.Value]
                        });
                    }
                }

                // A selection whose keys all missed the columns adds no group rather than an empty
                // one.
                if (filterGroup.SubFilters.Count > 0)
                {
                    internalFilter.SubFilters.Add(filterGroup);
                }
            }
        }

        var wrapper = new List<ConfigurationTableInternalFilter>();
        // With no groups, a raw SQL condition 1 = 0 is used, which matches nothing, so
        // selected-rows-only mode with nothing selected returns no rows instead of all rows.
        if (internalFilter.SubFilters.Count < 1)
        {
            internalFilter = new ConfigurationTableInternalFilter
            {
                LeftValue = "1 = 0",
                Operator = "SQL"
            };
        }

        wrapper.Add(internalFilter);

        return AppendInternalFilters(sql, quoter, escapeLike, parameters, wrapper, filterCount);
    }

    /// <summary>
    /// Does the same WHERE/AND bookkeeping as AppendFilters, but for internal filters, which get no
    /// allow-list check and can nest.
    /// </summary>
    private static int AppendInternalFilters(StringBuilder sql, Action<StringBuilder, string?> quoter, Action<StringBuilder, string?> escapeLike, List<object?> parameters, List<ConfigurationTableInternalFilter>? filters, int filterCount)
    {
        if (filters is { Count: > 0 })
        {
            if (filterCount <= 0)
            {
                sql.Append("WHERE ");
                filterCount = 0;
            }

            for (var i = 0; i < filters.Count; i++)
            {
                var filter = filters[i];

                if (filterCount > 0)
                {
                    sql.Append(" AND ");
                }

                AppendInternalFilter(sql, quoter, escapeLike, parameters, filter);

                filterCount++;
            }
        }

        return filterCount;
    }

    /// <summary>
    /// Dispatches one internal filter node. Besides the comparison operators it handles raw SQL and
    /// the logical NOT, AND and OR nodes, which recurse into SubFilters. Comparisons take LeftValue
    /// as the column and RightValues as the values, and a null or unknown operator writes (1 = 1).
    /// </summary>
    private static void AppendInternalFilter(StringBuilder sql, Action<StringBuilder, string?> quoter, Action<StringBuilder, string?> escapeLike, List<object?> parameters, ConfigurationTableInternalFilter filter)
    {
        switch (filter.Operator?.ToUpperInvariant())
        {
            case "SQL":
                AppendInternalSqlOperator(sql, parameters, filter.LeftValue, filter.RightValues);
                break;
            case "NOT":
            case "!":
                AppendInternalLogicalNotOperator(sql, quoter, escapeLike, parameters, filter.SubFilters);
                break;
            case "AND":
            case "&&":
                AppendInternalLogicalBinaryOperator(sql, quoter, escapeLike, parameters, "AND", filter.SubFilters);
                break;
            case "OR":
            case "||":
                AppendInternalLogicalBinaryOperator(sql, quoter, escapeLike, parameters, "OR", filter.SubFilters);
                break;
            case "EQ":
            case "==":
            case "EQUAL":
            case "EQUALS":
            case "=":
                AppendBinaryOperator(sql, quoter, parameters, "=", filter.LeftValue, filter.RightValues);
                break;
            case "NEQ":
            case "NE":
            case "!=":
            case "<>":
            case "NOTEQUAL":
            case "NOTEQUALS":
                AppendBinaryOperator(sql, quoter, parameters, "<>", filter.LeftValue, filter.RightValues);
                break;
            case "LT":
            case "LESSTHAN":
            case "<":
                AppendBinaryOperator(sql, quoter, parameters, "<", filter.LeftValue, filter.RightValues);
                break;
            case "LTE":
            case "<=":
            case "LESSTHANEQUAL":
            case "LESSTHANEQUALS":
                AppendBinaryOperator(sql, quoter, parameters, "<=", filter.LeftValue, filter.RightValues);
                break;
            case "GT":
            case "GREATERTHAN":
            case ">":
                AppendBinaryOperator(sql, quoter, parameters, ">", filter.LeftValue, filter.RightValues);
                break;
            case "GTE":
            case ">=":
            case "GREATERTHANEQUAL":
            case "GREATERTHANEQUALS":
                AppendBinaryOperator(sql, quoter, parameters, ">=", filter.LeftValue, filter.RightValues);
                break;
            case "LIKE":
                AppendBinaryOperator(sql, quoter, parameters, "LIKE", filter.LeftValue, filter.RightValues);
                break;
            case "NOT LIKE":
            case "NOTLIKE":
                AppendBinaryOperator(sql, quoter, parameters, "NOT LIKE", filter.LeftValue, filter.RightValues);
                break;
            case "CONTAINS":
                AppendContainsOperator(sql, quoter, escapeLike, parameters, inverse: false, filter.LeftValue, filter.RightValues);
                break;
            case "NOTCONTAINS":
            case "NOT CONTAINS":
                AppendContainsOperator(sql, quoter, escapeLike, parameters, inverse: true, filter.LeftValue, filter.RightValues);
                break;
            case "IN":
                AppendInOperator(sql, quoter, parameters, inverse: false, filter.LeftValue, filter.RightValues);
                break;
            case "NOTIN":
            case "NOT IN":
                AppendInOperator(sql, quoter, parameters, inverse: true, filter.LeftValue, filter.RightValues);
                break;
            case "BETWEEN":
                AppendBetweenOperator(sql, quoter, parameters, filter.LeftValue, filter.RightValues);
                break;
            case "RANGE":
                AppendRangeOperator(sql, quoter, parameters, filter.LeftValue, filter.RightValues);
                break;
            default:
                sql.Append("(1 = 1)");
                break;
        }
    }

    /// <summary>
    /// Wraps the given SQL text in parentheses as it stands and appends its parameters in list
    /// order, so the text's own placeholders must match that list. Empty or null text writes (1 =
    /// 1) and adds no parameters.
    /// </summary>
    private static void AppendInternalSqlOperator(StringBuilder sql, List<object?> parameters, string? sqlText, List<object?>? sqlParameters)
    {
        if (string.IsNullOrEmpty(sqlText))
        {
            sql.Append("(1 = 1)");
            return;
        }

        sql.Append('(');
        sql.Append(sqlText);
        sql.Append(')');

        if (sqlParameters is not null)
        {
            parameters.AddRange(sqlParameters);
        }
    }

    /// <summary>
    /// Negates only the first sub-filter, and any further entries are ignored. A missing or null
    /// first sub-filter writes (1 = 1) instead of a negation.
    /// </summary>
    private static void AppendInternalLogicalNotOperator(StringBuilder sql, Action<StringBuilder, string?> quoter, Action<StringBuilder, string?> escapeLike, List<object?> parameters, List<ConfigurationTableInternalFilter>? subFilters)
    {
        var subFilter = subFilters?.FirstOrDefault();
        if (subFilter is null)
        {
            sql.Append("(1 = 1)");
            return;
        }

        sql.Append("(NOT ");
        AppendInternalFilter(sql, quoter, escapeLike, parameters, subFilter);
        sql.Append(')');
    }

    /// <summary>
    /// Joins sub-filters with AND or OR inside one pair of parentheses, e.g. three children give (a
    /// OR b OR c). A null child is written as (1 = 1), which is neutral under AND but makes an OR
    /// group always true; an empty or null list also writes (1 = 1).
    /// </summary>
    private static void AppendInternalLogicalBinaryOperator(StringBuilder sql, Action<StringBuilder, string?> quoter, Action<StringBuilder, string?> escapeLike, List<object?> parameters, string op, List<ConfigurationTableInternalFilter>? subFilters)
    {
        if (subFilters is { Count: > 0 })
        {
            sql.Append('(');

            for (var i = 0; i < subFilters.Count; i++)
            {
                if (i > 0)
                {
                    sql.Append(' ');
                    sql.Append(op);
                    sql.Append(' ');
                }

                var subFilter = subFilters[i];
                if (subFilter == null)
                {
                    sql.Append("(1 = 1)");
                }
                else
                {
                    AppendInternalFilter(sql, quoter, escapeLike, parameters, subFilter);
                }
            }

            sql.Append(')');
        }
        else
        {
            sql.Append("(1 = 1)");
        }
    }

    /// <summary>
    /// Uses only the first value, and a null or empty list counts as a null value. Equality with
    /// null becomes IS NULL and inequality IS NOT NULL, with no parameter; every other case writes
    /// the operator with one placeholder and adds the value, even when it is null.
    /// </summary>
    private static void AppendBinaryOperator(StringBuilder sql, Action<StringBuilder, string?> quoter, List<object?> parameters, string op, string? columnId, List<object?>? values)
    {
        var value = values?.FirstOrDefault();

        if (op == "=" && value == null)
        {
            sql.Append('(');
            quoter(sql, columnId);
            sql.Append(" IS NULL)");
        }
        else if (op == "<>" && value == null)
        {
            sql.Append('(');
            quoter(sql, columnId);
            sql.Append(" IS NOT NULL)");
        }
        else
        {
            sql.Append('(');
            quoter(sql, columnId);
            sql.Append(' ');
            sql.Append(op);
            sql.Append(" ?)");
            parameters.Add(value);
        }
    }

    /// <summary>
    /// Writes a LIKE with backslash as its escape character and adds one pattern parameter: the
    /// first value, escaped and wrapped in %. For 50%_off the pattern is %50\%\_off%; with no
    /// values it is %%. Values after the first are ignored.
    /// </summary>
    private static void AppendContainsOperator(StringBuilder sql, Action<StringBuilder, string?> quoter, Action<StringBuilder, string?> escapeLike, List<object?> parameters, bool inverse, string? columnId, List<object?>? values)
    {
        sql.Append('(');
        quoter(sql, columnId);
        if (inverse)
        {
            sql.Append(" NOT ");
        }
        sql.Append(" LIKE ? ESCAPE '\\')");
        var sb = new StringBuilder();
        sb.Append('%');
        if (values is { Count: > 0 })
        {
            // The invariant culture keeps numbers in one format regardless of locale, e.g. 1.5
            // stays 1.5 rather than 1,5.
            var value = Convert.ToString(values[0], CultureInfo.InvariantCulture) ?? "";
            escapeLike(sb, value);
        }
        sb.Append('%');
        var result = sb.ToString();
        parameters.Add(result);
    }

    /// <summary>
    /// Uses the first two values as inclusive lower and upper bounds, leaving out a null bound.
    /// Values [10, 20] give (col &gt;= ? AND col &lt;= ?) with 10 and 20; [null, 20] gives (col
    /// &lt;= ?) with 20; both null gives (1 = 1).
    /// </summary>
    private static void AppendRangeOperator(StringBuilder sql, Action<StringBuilder, string?> quoter, List<object?> parameters, string? columnId, List<object?>? values)
    {
        var valueFrom = values?.FirstOrDefault();
        var valueTo = values?.Skip(1).FirstOrDefault();

        if (valueFrom is not null && valueTo is not null)
        {
            sql.Append('(');
            quoter(sql, columnId);
            sql.Append(" >= ? AND ");
            quoter(sql, columnId);
            sql.Append(" <= ?)");
            parameters.Add(valueFrom);
            parameters.Add(valueTo);
        }
        else if (valueFrom is not null)
        {
            sql.Append('(');
            quoter(sql, columnId);
            sql.Append(" >= ?)");
            parameters.Add(valueFrom);
        }
        else if (valueTo is not null)
        {
            sql.Append('(');
            quoter(sql, columnId);
            sql.Append(" <= ?)");
            parameters.Add(valueTo);
        }
        else
        {
            sql.Append("(1 = 1)");
        }
    }

    /// <summary>
    /// Needs at least two values; the first two become the inclusive BETWEEN bounds in that order,
    /// and any further ones are ignored. With fewer than two it writes (1 = 1); null values are
    /// passed through as parameters.
    /// </summary>
    private static void AppendBetweenOperator(StringBuilder sql, Action<StringBuilder, string?> quoter, List<object?> parameters, string? columnId, List<object?>? values)
    {
        if (values is { Count: >= 2 })
        {
            sql.Append('(');
            quoter(sql, columnId);
            sql.Append(" BETWEEN ? AND ?)");
            parameters.Add(values[0]);
            parameters.Add(values[1]);
        }
        else
        {
            sql.Append("(1 = 1)");
        }
    }

    /// <summary>
    /// Writes one placeholder per value and adds the values in list order, e.g. [1, 2, 3] gives
    /// (col IN (?, ?, ?)). A null or empty list leaves the inner parentheses empty.
    /// </summary>
    private static void AppendInOperator(StringBuilder sql, Action<StringBuilder, string?> quoter, List<object?> parameters, bool inverse, string? columnId, List<object?>? values)
    {
        sql.Append('(');
        quoter(sql, columnId);
        if (inverse)
        {
            sql.Append(" NOT ");
        }
        sql.Append(" IN (");
        if (values != null)
        {
            var first = true;
            foreach (var value in values)
            {
                if (!first)
                {
                    sql.Append(", ");
                }
                else
                {
                    first = false;
                }
                sql.Append('?');
                parameters.Add(value);
            }
        }
        sql.Append("))");
    }

    /// <summary>
    /// Wraps the name in double quotes and doubles each embedded double quote, so a"b becomes
    /// "a""b". A null or empty name writes an empty quoted identifier.
    /// </summary>
    private static void AppendQuoteIdentifier(StringBuilder sql, string? unquotedIdentifier)
    {
        if (string.IsNullOrEmpty(unquotedIdentifier))
        {
            sql.Append("\"\"");
            return;
        }

        sql.Append('\"');

        var escapedIdentifier = unquotedIdentifier;
        foreach (var c in escapedIdentifier)
        {
            if (c == '\"')
            {
                sql.Append('\"');
            }
            sql.Append(c);
        }

        sql.Append('\"');
    }

    /// <summary>
    /// Wraps the name in backticks and doubles each embedded backtick, so a`b becomes `a``b`; a
    /// null or empty name writes two backticks.
    /// </summary>
    private static void AppendBacktickIdentifier(StringBuilder sql, string? unquotedIdentifier)
    {
        if (string.IsNullOrEmpty(unquotedIdentifier))
        {
            sql.Append("``");
            return;
        }

        sql.Append('`');

        var escapedIdentifier = unquotedIdentifier;
        foreach (var c in escapedIdentifier)
        {
            if (c == '`')
            {
                sql.Append('`');
            }
            sql.Append(c);
        }

        sql.Append('`');
    }

    /// <summary>
    /// Wraps the name in brackets and doubles only the closing bracket, so a]b becomes [a]]b]; an
    /// opening bracket inside the name is copied unchanged.
    /// </summary>
    private static void AppendBracketIdentifier(StringBuilder sql, string? unquotedIdentifier)
    {
        if (string.IsNullOrEmpty(unquotedIdentifier))
        {
            sql.Append("[]");
            return;
        }

        sql.Append('[');

        var escapedIdentifier = unquotedIdentifier;
        foreach (var c in escapedIdentifier)
        {
            if (c == ']')
            {
                sql.Append(']');
            }
            sql.Append(c);
        }

        sql.Append(']');
    }

    /// <summary>
    /// Prefixes %, _, backslash and [ with a backslash to match the ESCAPE clause written by the
    /// contains writer, so a[b] becomes a\[b]. Null or empty text writes nothing.
    /// </summary>
    private static void AppendEscapeLikeMsSql(StringBuilder sql, string? text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        foreach (var c in text)
        {
            if (c is '%' or '_' or '\\' or '[')
            {
                sql.Append('\\');
            }
            sql.Append(c);
        }
    }

    /// <summary>
    /// Escapes %, _ and backslash the same way but leaves [ as it is, since the other dialects give
    /// it no special meaning in LIKE.
    /// </summary>
    private static void AppendEscapeLike(StringBuilder sql, string? text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        foreach (var c in text)
        {
            if (c is '%' or '_' or '\\')
            {
                sql.Append('\\');
            }
            sql.Append(c);
        }
    }
}
