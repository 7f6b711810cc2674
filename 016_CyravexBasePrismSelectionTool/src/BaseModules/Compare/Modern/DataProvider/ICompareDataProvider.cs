// ICompareDataProvider: the interface that PmdCompareDataProvider implements and its callers use (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.DataProvider;

public interface ICompareDataProvider
{
    CompareData GetCompareData(IList<string> mlfbs);
}
