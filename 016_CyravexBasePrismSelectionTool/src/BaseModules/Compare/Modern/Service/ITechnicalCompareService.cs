// ITechnicalCompareService: the interface that TechnicalCompareService implements and its callers use (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;

public interface ITechnicalCompareService
{
    CompareTable GetTechnicalCompareTable(IList<string> mlfbs);
}
