namespace Bravaza.CSharpV8.Database.Core.Table;

/// <summary>
/// How a configuration table is read: its columns, the user's filters and orderings, the
/// script's internal filters, an optional base SQL and the page of rows. Written back into the
/// result JSON, so it serializes as it is.
/// </summary>
public class ConfigurationTableOptions
{
    public string? Id { get; set; }

    public string? AttributeId { get; set; }

    public string? Name { get; set; }

    public string? Description { get; set; }

    public List<ConfigurationTableColumn> Columns { get; set; } = [];

    public List<ConfigurationTableFilter>? Filters { get; set; }

    public List<ConfigurationTableInternalFilter>? InternalFilters { get; set; }

    public List<ConfigurationTableOrder>? Orderings { get; set; }

    public string? BaseSql { get; set; }

    public List<object?>? BaseParameters { get; set; }

    public bool SelectedRowsOnly { get; set; }

    public int? RowOffset { get; set; }

    public int? RowCount { get; set; }

    public bool AllowSelect { get; set; }

    public bool AllowMultiSelect { get; set; }
}

public class ConfigurationTableColumn
{
    public string? Id { get; set; }

    public string? Name { get; set; }

    /// <summary>
    /// Filled from the reader's field type when left empty.
    /// </summary>
    public string? DataType { get; set; }

    public bool IsRowId { get; set; }

    public bool IsLanguageDependent { get; set; }

    /// <summary>
    /// Column holding the file or image name that belongs to this column's value.
    /// </summary>
    public string? ImageColumnId { get; set; }
}

/// <summary>
/// A filter set in the table view: a column, an operator and its values, ANDed with the others.
/// </summary>
public class ConfigurationTableFilter
{
    public string? ColumnId { get; set; }

    public string? Operator { get; set; }

    public List<object?>? Values { get; set; }
}

/// <summary>
/// A filter set by the script: a column (or raw SQL text for "SQL") compared with values, or a
/// logical group of sub filters.
/// </summary>
public class ConfigurationTableInternalFilter
{
    public string? LeftValue { get; set; }

    public string? Operator { get; set; }

    public List<object?>? RightValues { get; set; }

    public List<ConfigurationTableInternalFilter>? SubFilters { get; set; }
}

public class ConfigurationTableOrder
{
    public string? ColumnId { get; set; }

    public bool Ascending { get; set; } = true;
}

/// <summary>
/// Variant table: one pick list per attribute column; attributes that restrict the others add
/// their internal filters to the other attributes' queries.
/// </summary>
public class ConfigurationVariantTableOptions
{
    public List<ConfigurationVariantTableAttribute> Attributes { get; set; } = [];

    public List<ConfigurationTableInternalFilter>? InternalFilters { get; set; }

    public string? BaseSql { get; set; }

    public List<object?>? BaseParameters { get; set; }
}

public class ConfigurationVariantTableAttribute
{
    public string? ColumnId { get; set; }

    /// <summary>
    /// Unset counts as restricting.
    /// </summary>
    public bool? IsRestrictingOther { get; set; }

    public List<ConfigurationTableInternalFilter>? InternalFilters { get; set; }
}
