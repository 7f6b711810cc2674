// ICompareDataProvider: the interface that PmdCompareDataProvider implements and its callers use (missing from the first commit).
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.Collections.Generic;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.DataProvider;

public interface ICompareDataProvider
{
    CompareData GetCompareData(IList<string> mlfbs);
}
