/*
 * Builds a CompareTable in two steps: CreateCompareTable stores the mlfb list and starts an empty
 * table, then each AddCompareProperties call asks a data provider for tree rows and per-mlfb
 * statuses and appends them to that same table.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.DataProvider;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Collections.Generic;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Builder;

public class CompareTableBuilder : ICompareTableBuilder
{
    private IList<string> _mlfbs;

    public CompareTable Result { get; private set; }

    public void CreateCompareTable(IList<string> mlfbs)
    {
        _mlfbs = mlfbs;
        Result = new CompareTable();
    }

    /// <summary>
    /// CreateCompareTable must run first, or _mlfbs and Result are still null here.
    /// </summary>
    public void AddCompareProperties(ICompareDataProvider compareDataProvider)
    {
        var compareData = compareDataProvider.GetCompareData(_mlfbs);
        Result.CompareTree.AddRange(compareData.CompareTreeRows);

        foreach ((var mlfb, var status) in compareData.CompareBuilderResultsByMlfb)
        {
            Result.CompareTableResultsByMlfb.Add(mlfb, status);
        }
    }
}
