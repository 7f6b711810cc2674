// ITechnicalCompareService: the interface that TechnicalCompareService implements and its callers use (missing from the first commit).
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Builder;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.DataProvider;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;

public interface ITechnicalCompareService
{
    CompareTable GetTechnicalCompareTable(IList<string> mlfbs);
}
