namespace Desktop.Common.Infrastructure.Commons.Printing;

/// <summary>
/// Marks a class whose string properties are the column names of a printed table (see PrintableTableGeneric).
/// </summary>
public interface ITableHeader
{
}
