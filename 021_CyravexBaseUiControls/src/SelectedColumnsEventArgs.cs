using System;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// The rows that a multi selection column selected (their indices in the grid's items).
/// </summary>
public class SelectedColumnsEventArgs : EventArgs
{
    public SelectedColumnsEventArgs(DataGrid dataGrid, int[] selectedIndices)
    {
        DataGrid = dataGrid;
        SelectedIndices = selectedIndices;
    }

    public DataGrid DataGrid { get; }

    public int[] SelectedIndices { get; }
}
