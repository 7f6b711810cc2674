/*
 * Immutable record of a selected item's id and its row and column index, cloned through a with
 * expression.
 */
using Shared.Common.DomainModel;

namespace Shared.DCLink.DomainModel.Arrangement;

public sealed record SelectionInfo : ICloneable<SelectionInfo>
{
    public string ItemId
    {
        get; init;
    }

    public int RowIndex
    {
        get; init;
    }

    public int ColumnIndex
    {
        get; init;
    }

    private SelectionInfo(SelectionInfo original)
    {
        ItemId = original.ItemId;
        RowIndex = original.RowIndex;
        ColumnIndex = original.ColumnIndex;
    }

    /// <summary>
    /// Starts with an empty id and both indices zero.
    /// </summary>
    public SelectionInfo()
    {
        ItemId = string.Empty;
    }

    SelectionInfo ICloneable<SelectionInfo>.Clone() => this with { };
}
