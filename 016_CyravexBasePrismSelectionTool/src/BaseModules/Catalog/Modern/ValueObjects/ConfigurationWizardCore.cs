/*
 * Binds one product definition graph to the configuration wizard service, so callers can query and
 * edit options without passing the graph each time. Almost every method null-checks its argument
 * and forwards it with the stored graph to the service. The product family is read once in the
 * constructor and used for every locale text lookup. GetProperty and GetSelectionState add their
 * own rules on top of the service, and changes are announced through OptionChanged only when a
 * caller invokes RaiseOptionChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.XGraph;
using OptionTypes = Cyravex.Base.Services.OptionTypes;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;

internal class ConfigurationWizardCore
{
    private readonly IConfigurationWizardService _configurationWizardService;
    private readonly IProductDefinitionGraph _productDefinitionGraph;
    private readonly string _productFamily;

    public ConfigurationWizardCore(IProductDefinitionGraph productDefinitionGraph, IConfigurationWizardService configurationWizardService)
    {
        _productDefinitionGraph = productDefinitionGraph;
        _configurationWizardService = configurationWizardService;
        // The product family is read once here; GetText passes this cached value on every lookup.
        var productDefinition = _configurationWizardService.GetProductDefinition(_productDefinitionGraph);
        _productFamily = ConfigurationWizardHelper.PropertyStringValue(productDefinition, "ProductFamily");
    }

    public void CreateCreateIdentifiables(IBusinessObject productType, Project target)
    {
        ArgumentNullException.ThrowIfNull(productType);
        ArgumentNullException.ThrowIfNull(target);
        // Every article the service reports for the graph is handed to the new product type in the
        // target project.
        var articles = _configurationWizardService.GetArticles(_productDefinitionGraph);
        _configurationWizardService.CreateProductTypeWithArticles(_productDefinitionGraph, productType, articles, target);
    }

    public void EditOption(IBusinessObject option, IBusinessObject optionValue, object newValue, int counter = 0)
    {
        ArgumentNullException.ThrowIfNull(option);
        _configurationWizardService.EditOption(_productDefinitionGraph, option, optionValue, newValue, counter);
    }

    public object GetDefaultValue(IBusinessObject source)
    {
        ArgumentNullException.ThrowIfNull(source);
        return _configurationWizardService.GetDefaultValue(_productDefinitionGraph, source);
    }

    public IEnumerable<IBusinessObject> GetGroups(IBusinessObject source, ReturnGroupTypes returnGroupType)
    {
        ArgumentNullException.ThrowIfNull(source);
        return _configurationWizardService.GetGroups(_productDefinitionGraph, source, returnGroupType);
    }

    public IEnumerable<IBusinessObject> GetOptions(IBusinessObject source)
    {
        ArgumentNullException.ThrowIfNull(source);
        return _configurationWizardService.GetOptions(_productDefinitionGraph, source);
    }

    public IEnumerable<IBusinessObject> GetOptionValues(IBusinessObject source)
    {
        ArgumentNullException.ThrowIfNull(source);
        return _configurationWizardService.GetListValues(_productDefinitionGraph, source);
    }

    public object GetProperty(IBusinessObject source, string propertyKey)
    {
        ArgumentNullException.ThrowIfNull(source);
        // Only "OptionType" and "GraphicContent" are supported; any other key, including null,
        // throws ArgumentOutOfRangeException.
        switch (propertyKey)
        {
            case "OptionType":
            {
                var isOptionType = _configurationWizardService.GetOptionType(source);
                return isOptionType;
            }
            case "GraphicContent":
            {
                var graphicInfo = _configurationWizardService.GetGraphic(_productDefinitionGraph, source);
                if (graphicInfo is not null)
                {
                    return ConfigurationWizardHelper.PropertyStringValue(graphicInfo, "GraphicContent");
                }

                // When no graphic exists, control falls through to the final return of null.
                break;
            }
            default:
                throw new ArgumentOutOfRangeException(nameof(propertyKey), propertyKey, $"Unspecified property key (VALUE: {propertyKey})");
        }

        return null;
    }

    public bool GetSelectionState(IBusinessObject option, IBusinessObject optionValue)
    {
        ArgumentNullException.ThrowIfNull(option);
        // With an explicit value, the result is that value's own selected status.
        if (optionValue is not null)
        {
            return optionValue.GetSelectedStatus();
        }

        // Without a value, the option reports true when it has no list values or none of them is
        // selected: three unselected values give true, and one selected value gives false.
        var optionValuesList = _configurationWizardService.GetListValues(_productDefinitionGraph, option).ToList();
        if (!optionValuesList.Any() || optionValuesList.All(value => !value.GetSelectedStatus()))
        {
            return true;
        }

        return false;
    }

    public string GetText(object source, TextTypes textType)
    {
        ArgumentNullException.ThrowIfNull(source);
        return _configurationWizardService.GetLocaleText(source, textType, _productFamily);
    }

    public bool IsOptionType(IBusinessObject source, OptionTypes type)
    {
        ArgumentNullException.ThrowIfNull(source);
        return _configurationWizardService.IsOptionType(source, type);
    }

    public bool IsOptionValueType(IBusinessObject source, OptionValueTypes type)
    {
        ArgumentNullException.ThrowIfNull(source);
        return _configurationWizardService.IsOptionValueType(source, type);
    }

    public void RaiseOptionChanged(object sender)
    {
        ArgumentNullException.ThrowIfNull(sender);
        // The event is raised only if there are subscribers, and it receives the sender unchanged.
        OptionChanged?.Invoke(sender);
    }

    public void SetActivAndVisble(IBusinessObject source, bool activAndVisibleStatus)
    {
        // The as-cast makes a non-ProductDefinitionElement source throw ArgumentNullException
        // named "source", just like null. Active and Visible are then set to the same value.
        ArgumentNullException.ThrowIfNull(source as ProductDefinitionElement, nameof(source));
        (source as ProductDefinitionElement)!.Active = activAndVisibleStatus;
        (source as ProductDefinitionElement)!.Visible = activAndVisibleStatus;
    }

    public event Action<object> OptionChanged;
}
