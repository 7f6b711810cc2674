/*
 * Builds the technical comparison table for a list of article numbers by driving the injected
 * table builder.
 */
using System.Collections.Generic;

using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Builder;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.DataProvider;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;

public class TechnicalCompareService : ITechnicalCompareService
{
    private readonly IProductService _productService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly ICompareTableBuilder _compareTableBuilder;

    public TechnicalCompareService(IProductService productService, ILocaleAppComponent localeAppComponent, ICompareTableBuilder compareTableBuilder)
    {
        _productService = productService;
        _localeAppComponent = localeAppComponent;
        _compareTableBuilder = compareTableBuilder;
    }

    /// <summary>
    /// The builder keeps state between calls, so the order matters: CreateCompareTable starts the
    /// table for the given mlfbs, AddCompareProperties fills it from a new PmdCompareDataProvider,
    /// and only then is Result read.
    /// </summary>
    public CompareTable GetTechnicalCompareTable(IList<string> mlfbs)
    {
        _compareTableBuilder.CreateCompareTable(mlfbs);
        _compareTableBuilder.AddCompareProperties(new PmdCompareDataProvider(_productService, _localeAppComponent));

        return _compareTableBuilder.Result;
    }
}
