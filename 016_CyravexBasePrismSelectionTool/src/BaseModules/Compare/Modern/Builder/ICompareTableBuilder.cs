// ICompareTableBuilder: the interface that CompareTableBuilder implements and its callers use (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.DataProvider;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Builder;

public interface ICompareTableBuilder
{
    CompareTable Result { get; }
    void CreateCompareTable(IList<string> mlfbs);
    void AddCompareProperties(ICompareDataProvider compareDataProvider);
}
