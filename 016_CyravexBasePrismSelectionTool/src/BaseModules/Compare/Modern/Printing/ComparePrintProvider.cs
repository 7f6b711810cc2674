/*
 * Supplies the comparison grid table to the print system. On each request it looks up the
 * localized report name and properties header, flattens the table through ComparePrintHelper, and
 * pairs the result with the "CompareData" template path. The table reference is fixed at
 * construction, so each request reads the table's current contents.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Printing;
using Cyravex.Business.Configuration;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing;

public class ComparePrintProvider : ISingleContentPrintProvider
{
    private readonly DataTable _compareGridTable;
    private readonly IConfiguration _configuration;
    private readonly ITextProvider<string> _textProvider;

    public ComparePrintProvider(DataTable compareGridTable, IConfiguration configuration, ITextProvider<string> textProvider)
    {
        _compareGridTable = compareGridTable;
        _configuration = configuration;
        _textProvider = textProvider;
    }

    public string ProviderId => "DevicePropertiesData";

    public int Sorting => 13;

    public string DefaultReportNameTextId => "Compare.PdfExport.FileName";

    /// <summary>
    /// Any non-null sources are accepted; their contents are not inspected.
    /// </summary>
    public bool CanPrint(IEnumerable<object> sources) => sources != null;

    public bool IsDefaultSelected(IEnumerable<object> sources) => false;

    /// <summary>
    /// printTarget and configuration are not used; the result is built synchronously and wrapped in
    /// a completed task.
    /// </summary>
    public Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration configuration)
    {
        var tableHeader = _textProvider.GetText("ArticleComparer.Properties");
        var reportName = _textProvider.GetText(DefaultReportNameTextId);
        // The report name becomes each object's Header and the properties text becomes its
        // TableHeader.
        var data = ComparePrintHelper.CreateTechnicalComparisonData(_compareGridTable, reportName, tableHeader);
        var templatePath = PrintingHelper.GetTemplatePath(_configuration, "CompareData");
        return Task.FromResult(new PrintData(data, "CompareData", templatePath));
    }
}
