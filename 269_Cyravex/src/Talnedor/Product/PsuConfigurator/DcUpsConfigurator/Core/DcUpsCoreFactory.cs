/*
 * Builds DC UPS cores and the print providers for the performance characteristics and comparison
 * views, all from one set of injected services. The constructor creates one calculator that every
 * core from CreateCore shares, while each core and each print request gets its own
 * ComparisonFactory. GetComparePrintProvider flattens the comparison grid of a newly built view
 * model into a DataTable. The table has a first column for property names, one column per compared
 * item and one row per property, with numeric range properties merged into a single cell.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;
using Cyravex.Base.Printing;
using Cyravex.Base.Services.Formatters;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Text;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups;
using Cyravex.Talnedor.Product.PsuConfigurator.data.Printing;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;
using Cyravex.Shared;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;

public class DcUpsCoreFactory
{
    /// <summary>
    /// Text key for the header of the first table column, which holds the property names.
    /// </summary>
    private const string PropertiesColumnNameId = "ArticleComparer.Properties";

    private readonly IDcUpsTechnicalCompareService _dcUpsTechnicalCompareService;
    private readonly IDialogService                _dialogService;
    private readonly IInfoWaitingPopUpService      _infoWaitingPopUpService;
    private readonly IMlfbFormatterProvider        _mlfbFormatterProvider;
    private readonly ILocaleAppComponent           _localeAppComponent;
    private readonly IPopupService                 _popupService;
    private readonly IProductService               _productService;
    private readonly ICommercialService            _commercialService;
    private readonly IDcUpsCalculator              _calculator;
    private readonly IConfiguration                _configuration;

    /// <summary>
    /// Overwritten by each print request, so it holds the view model from the latest one.
    /// </summary>
    private PerformanceCharacteristicsViewModel _performanceCharacteristicsViewModel;

    public readonly ITextProvider<string>   ProgramTextProvider;
    public readonly IPrintManager           PrintManager;

    public DcUpsCoreFactory(
        IProductService                 productService,
        ICommercialService              commercialService,
        IConfiguration                  configuration,
        ITextProvider<string>           programTextProvider,
        IPrintManager                   printManager,
        IPopupService                   popupService,
        IDialogService                  dialogService,
        IInfoWaitingPopUpService        infoWaitingPopUpService,
        IMlfbFormatterProvider          mlfbFormatterProvider,
        ILocaleAppComponent             localeAppComponent,
        IDcUpsTechnicalCompareService   dcUpsTechnicalCompareService)
    {
        _productService         = productService;
        _commercialService      = commercialService;
        _configuration          = configuration;
        ProgramTextProvider     = programTextProvider;
        PrintManager            = printManager;
        _popupService           = popupService;
        _dialogService          = dialogService;
        _infoWaitingPopUpService= infoWaitingPopUpService;
        _mlfbFormatterProvider  = mlfbFormatterProvider;
        _localeAppComponent     = localeAppComponent;
        _dcUpsTechnicalCompareService= dcUpsTechnicalCompareService;
        // Built once here and handed to every core that CreateCore returns.
        _calculator = DcUpsCalculator.CreateCalculator(_productService, configuration);
    }

    /// <summary>
    /// Each call returns a new core for the given device; the calculator is shared, but each core
    /// gets a new comparison factory.
    /// </summary>
    public IDcUpsCore CreateCore(Device device)
    {
        return new DcUpsCore(
            device,
            _productService,
            _calculator,
            new ComparisonFactory(_productService, _commercialService, ProgramTextProvider, _localeAppComponent),
            ProgramTextProvider, 
            _configuration,
            PrintManager);
    }

    public ISingleContentPrintProvider GetDcUpsPrintProvider(Device device, DcUpsConfigurationItem item)
    {
        // A new view model is built on every call, so the print reflects the device and item
        // passed now.
        _performanceCharacteristicsViewModel = GetPerformanceCharacteristicsViewModel(device, item);
        
        return new PerformanceCharacteristicsDetailsPopupPrintProvider(
            _performanceCharacteristicsViewModel,
            _configuration, ProgramTextProvider);
    }
    public ISingleContentPrintProvider GetComparePrintProvider(Device device, DcUpsConfigurationItem item)
    {
        _performanceCharacteristicsViewModel = GetPerformanceCharacteristicsViewModel(device, item);

        // The grid's properties become the table rows and its items become the table columns.
        ObservableCollection<PropertyViewModel>      compareProperties = _performanceCharacteristicsViewModel.ArticlePropertyCompareGrid.CompareProperties;
        ObservableCollection<CompareItemViewModel>   compareItems      = _performanceCharacteristicsViewModel.ArticlePropertyCompareGrid.CompareItems;
        
        return new ComparePrintProvider(ToTable(compareProperties, compareItems), _configuration, ProgramTextProvider);
    }
    
    private PerformanceCharacteristicsViewModel GetPerformanceCharacteristicsViewModel(Device device, DcUpsConfigurationItem item)
    {
        var serviceWrapper = new DcUpsServiceWrapper(
                _popupService,
                _dialogService,
                _configuration,
                PrintManager, 
                _infoWaitingPopUpService,
                _productService, 
                ProgramTextProvider);
        
        var comparisonFactory = new ComparisonFactory(
            _productService, _commercialService,
            ProgramTextProvider, _localeAppComponent);
            
        // With no device, requirements come from a default Device rather than from null.
        _performanceCharacteristicsViewModel = new PerformanceCharacteristicsViewModel(
            item,
            DcUpsRequirements.For(device ?? new Device()),
            serviceWrapper, comparisonFactory, _dcUpsTechnicalCompareService);

        return _performanceCharacteristicsViewModel;
    }

    /// <summary>
    /// Any exception while building is logged, and the table built up to that point is returned, so
    /// a caller can get a partial or empty table instead of an exception.
    /// </summary>
    private DataTable ToTable(ICollection<PropertyViewModel> properties, IEnumerable<CompareItemViewModel> items)
    {
        var resultTable = new DataTable();

        try
        {
            // The same materialized list drives the rows, so cells line up with the column order.
            List<CompareItemViewModel> compareItems = CreateColumns(items, resultTable);

            var rows = CreateRows(properties, compareItems);

            foreach (List<string> row in rows)
            {
                DataRow newRow = resultTable.NewRow();
                // Each row holds the property name plus one cell per item, matching the columns in
                // count and order.
                newRow.ItemArray = row.Cast<object>().ToArray();
                resultTable.Rows.Add(newRow);
            }
        }
        catch (Exception ex)
        {
            GLog.Error(this,
                new Exception($"Create compare data table failed." +
                              $"Look at inner exception: {ex}", ex));
        }

        return resultTable;
    }

    /// <summary>
    /// Adds the string column for property names, then one string column per item. DataTable column
    /// names must be unique, so two items with the same header make Columns.Add throw, which
    /// ToTable catches.
    /// </summary>
    private List<CompareItemViewModel> CreateColumns(IEnumerable<CompareItemViewModel> items, DataTable resultTable)
    {
        string columnPropertiesHeader = ProgramTextProvider.GetText(PropertiesColumnNameId);
        resultTable.Columns.Add(new DataColumn(columnPropertiesHeader, typeof(string)));

        var compareItems = items.ToList();
        
        foreach (CompareItemViewModel compareItem in compareItems)
        {
            if (compareItem is ArticleViewModel articleItem)
            {
                // Article columns show the text and, on a second line, the article number as
                // formatted by the current formatter.
                resultTable.Columns.Add(new DataColumn(articleItem.Text + Environment.NewLine + _mlfbFormatterProvider.Get().Format(articleItem.ArticleNumber), typeof(string)));
            }
            else if (compareItem.GetType() == CompareItemViewModel.DeviceTypeViewModelType)
            {
                resultTable.Columns.Add(new DataColumn(compareItem.Text, typeof(string)));
            }
            else
            {
                // Other items are headed by text and formatted Mlfb; a failure is rethrown as an
                // ArgumentException naming the item's runtime type.
                try
                {
                    var mlfb = _mlfbFormatterProvider.Get().Format(compareItem.CompareItem.Mlfb);
                    resultTable.Columns.Add(new DataColumn(compareItem.Text + Environment.NewLine + mlfb, typeof(string)));

                }
                catch (Exception ex)
                {
                    throw new ArgumentException($"Unknown type of compare (VALUE: {compareItem.GetType()})", nameof(compareItem), ex.InnerException);
                }
            }
        }
        return compareItems;
    }

    private IEnumerable<List<string>> CreateRows(ICollection<PropertyViewModel> properties, List<CompareItemViewModel> columns)
    {
        var rows = new List<List<string>>();

        for (var i = 0; i < properties.Count; i++)
        {
            var row = new List<string>();
            var compareProperty = properties.ElementAt(i);
            // The first cell indents the text by Indentation spaces, e.g. Indentation 2 and text
            // "Output" give "  Output".
            row.Add(StringExtensions.Repeat(" ", compareProperty.Indentation) + compareProperty.Text);

            foreach (CompareItemViewModel column in columns)
            {
                // Properties with numeric range keys merge several item properties into one cell;
                // all others take the first item property with the same Key.
                var property = compareProperty.NumericRangeItemKeys != null && compareProperty.NumericRangeItemKeys.Any()
                    ? AsNumericRangeProperty(compareProperty, column)
                    : column.Properties.FirstOrDefault(prop => prop.Key == compareProperty.Key);
                // An item without the property gets an empty cell, so every row keeps the full
                // column count.
                row.Add(property == null ? string.Empty : property.DisplayValue);
            }
            rows.Add(row);
        }
        return rows;
    }
    
    /// <summary>
    /// Returns a string-unit property under the range property's Key, built from the item's display
    /// values for each range key in key order.
    /// </summary>
    private PropertyViewModel AsNumericRangeProperty(PropertyViewModel property, CompareItemViewModel compareItem)
    {
        ArgumentNullException.ThrowIfNull(property, nameof(property));
        
        List<string?> displayValueFromItem = property.NumericRangeItemKeys.Select(numericRangeItem => compareItem.Properties.FirstOrDefault(p => p.Key == numericRangeItem)?.DisplayValue).ToList();
        // Missing or empty values are dropped: keys [Min, Max] with "24 V" and "" give "24 V",
        // while "24 V" and "28 V" give "24 V ... 28 V".
        displayValueFromItem = displayValueFromItem.Where(s => !string.IsNullOrEmpty(s)).ToList();
        
        // With nothing left, the property carries a null string value rather than an empty string.
        ValueWithUnit value = displayValueFromItem.Any() ? ValueWithUnit.Create(string.Join(" ... ", displayValueFromItem), Unit.String) : ValueWithUnit.CreateNull(Unit.String);

        return new PropertyViewModel(property.Key, value);
    }
}
