/*
 * Drives option selection for one accessory type by delegating to an IAccessoryTypeReader, which
 * holds the accessory type graph, its groups and the current selection. Options, list values,
 * articles and graphics are looked up on that graph through the configuration wizard service. The
 * product service drops article options whose order numbers are not usable. ClearSelection, the
 * object-based EditOption and the object-based SelectOptionValue raise OptionChanged after
 * editing; the name-based EditOption raises it only when the reader returns a reconfigured option.
 * The reader comes from the constructor or from DeserializeState, and every member that reads it
 * needs one of these first.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.XGraph;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Xml.Linq;

namespace Cyravex.Base.ValueObjects.ModuleAccessories;
public class AccessoryTypeItem : IStateSerializable
{
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IConfigurationWizardService _configurationWizardService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    /// <summary>
    /// Not readonly because DeserializeState swaps in a reader built from the restored graph.
    /// </summary>
    private IAccessoryTypeReader _accessoryTypeReader;

    public AccessoryTypeItem(IAccessoryTypeService accessoryTypeService, IConfigurationWizardService configurationWizardService, IProductService productService, ISolutionGraph solutionGraph, ILocaleAppComponent localeAppComponent, IAccessoryTypeReader accessoryTypeReader = null)
    {
        _accessoryTypeReader = accessoryTypeReader;
        _accessoryTypeService = accessoryTypeService;
        _configurationWizardService = configurationWizardService;
        _productService = productService;
        _solutionGraph = solutionGraph;
        _localeAppComponent = localeAppComponent;
    }

    public IEnumerable<IBusinessObject> AccessoryGroups => _accessoryTypeReader.AccessoryGroups;
    public string AccessoryType => _accessoryTypeReader.AccessoriesType;

    public IAccessoryTypeReader AccessoryTypeReader => _accessoryTypeReader;

    public string Mlfb => _accessoryTypeReader.Mlfb;
    public IBusinessObject SelectedAccessoryGroup => _accessoryTypeReader.SelectedAccessoryGroup;
    public event Action<IBusinessObject> OptionChanged;

    public void ClearSelection(IBusinessObject accessoryOption)
    {
        // Clearing is an edit with null for both value arguments; listeners receive the option
        // that was cleared.
        _accessoryTypeReader.EditOption(accessoryOption, null, null, 0);
        RaiseOptionChanged(accessoryOption);
    }

    public void EditOption(IBusinessObject accessoryOption, object newValue)
    {
        _accessoryTypeReader.EditOption(accessoryOption, null, newValue, 0);
        RaiseOptionChanged(accessoryOption);
    }

    public void EditOption(string optionName, object value, EditOptionMode editOptionMode)
    {
        // The reader resolves the option by name; OptionChanged carries the option the reader
        // returns and is skipped when that is null.
        var reconfiguredOption = AccessoryTypeReader.EditOption(optionName, value, editOptionMode);

        if (reconfiguredOption != null)
        {
            RaiseOptionChanged(reconfiguredOption);
        }
    }

    public void Filter(Device device, Slot slot)
    {
        // Hands the graph, groups, type, solution graph, order number, slot and device to the
        // accessory type service for filtering; no OptionChanged is raised.
        _accessoryTypeService.FilterAccessoriesType(_accessoryTypeReader.AccessoriesTypeGraph, AccessoryGroups, AccessoryType, _solutionGraph, _accessoryTypeReader.Mlfb, slot, device);
    }

    /// <summary>
    /// Lazy filter that keeps an object only if its order number is usable to the product service.
    /// An ArticleOptionValue uses the Mlfb of the article the wizard service finds for it, an
    /// ArticleOption uses its Value as text, and any other object is tested with an empty string.
    /// The checks run when the result is enumerated, not when this method is called.
    /// </summary>
    private IEnumerable<IBusinessObject> FilterArticleOptions(IEnumerable<IBusinessObject> businessObjects)
    {
        foreach (IBusinessObject businessObject in businessObjects)
        {
            string mlfb = businessObject is ArticleOptionValue ? _configurationWizardService.GetArticle(_accessoryTypeReader.AccessoriesTypeGraph, (ArticleOptionValue)businessObject).Mlfb
                        : businessObject is ArticleOption ? ((ArticleOption)businessObject).Value.ToString()
                        : string.Empty;
            if (_productService.IsIdUsable(mlfb))
            {
                yield return businessObject;
            }
        }
    }

    public IEnumerable<string> GetArticles()
    {
        // Empty when no group is selected; otherwise the order numbers of the selected group's
        // articles.
        return SelectedAccessoryGroup == null ? Enumerable.Empty<string>()
                                              : _configurationWizardService.GetArticles(_accessoryTypeReader.AccessoriesTypeGraph, SelectedAccessoryGroup).Select(a => a.Mlfb);
    }

    /// <summary>
    /// Returns null when no article matches; otherwise the order number and its text in the current
    /// culture, for example X123 | Connector.
    /// </summary>
    public string GetArticleText(IBusinessObject articleOptionValue)
    {
        var article = _configurationWizardService.GetArticle(_accessoryTypeReader.AccessoriesTypeGraph, articleOptionValue);
        if (article == null)
        {
            return null;
        }

        string articleText = _productService.GetArticleText(article.Mlfb, _localeAppComponent.CurrentCulture);

        return $"{article.Mlfb} | {articleText}";
    }

    public IBusinessObject GetGraphic(IBusinessObject graphicOption)
    {
        return _configurationWizardService.GetGraphic(_accessoryTypeReader.AccessoriesTypeGraph, graphicOption);
    }

    public IEnumerable<IBusinessObject> GetListValues(IBusinessObject listOption)
    {
        IEnumerable<IBusinessObject> businessObjects = _configurationWizardService.GetListValues(_accessoryTypeReader.AccessoriesTypeGraph, listOption);

        // Visibility is checked before usability, and ToList makes both checks run once here so
        // the caller gets a fixed list.
        businessObjects = businessObjects.Where(IsVisible);
        businessObjects = FilterArticleOptions(businessObjects);

        return businessObjects.ToList();
    }

    public IEnumerable<IBusinessObject> GetOptions(IBusinessObject accessoryGroup)
    {
        IEnumerable<IBusinessObject> businessObjects = _configurationWizardService.GetOptions(_accessoryTypeReader.AccessoriesTypeGraph, accessoryGroup);

        businessObjects = FilterArticleOptions(businessObjects);

        // Returned without ToList, so each enumeration queries the product service again.
        return businessObjects;
    }

    public bool IsOptionVisible(string optionName)
    {
        return AccessoryTypeReader.IsOptionVisible(optionName);
    }

    public bool IsVisible(IBusinessObject businessObject)
    {
        ArgumentNullException.ThrowIfNull(businessObject, nameof(businessObject));
        return _accessoryTypeReader.IsVisible(businessObject);
    }

    public bool IsActive(IBusinessObject businessObject)
    {
        return _accessoryTypeReader.IsActive(businessObject);
    }

    private void RaiseOptionChanged(IBusinessObject accessoryOption)
    {
        if (OptionChanged != null)
        {
            OptionChanged(accessoryOption);
        }
    }

    public void RestoreSelection(IEnumerable<string> accessoryMlfbs)
    {
        _accessoryTypeReader.RestoreSelection(accessoryMlfbs);
    }

    public void RestoreSelection(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValuesList)
    {
        _accessoryTypeReader.RestoreSelection(graphPathValuesList);
    }

    public void SelectOptionValue(IBusinessObject accessoryOption, IBusinessObject optionValue)
    {
        _accessoryTypeReader.EditOption(accessoryOption, optionValue, true, 1);
        RaiseOptionChanged(accessoryOption);
    }

    public void SelectOptionValue(string accessoryOptionId, string optionValueId)
    {
        // Looks up both ids among all business-object nodes of the graph, taking the first match;
        // an unknown option id leaves everything unchanged.
        var nodes = _accessoryTypeReader.AccessoriesTypeGraph.Nodes.OfType<IBusinessObject>().ToList();
        IBusinessObject accessoryOption = nodes.FirstOrDefault(n => n.Id == accessoryOptionId);
        IBusinessObject optionValue = nodes.FirstOrDefault(n => n.Id == optionValueId);

        if (accessoryOption == null)
        {
            return;
        }

        // An id with no matching node is passed to the reader as the raw value string.
        if (optionValue == null)
        {
            _accessoryTypeReader.EditOption(accessoryOption, null, optionValueId, 1);
            return;
        }

        // First deselects every value of the option, then selects the requested value, so
        // only one stays selected.
        _configurationWizardService.GetListValues(_accessoryTypeReader.AccessoriesTypeGraph, accessoryOption).ToList().ForEach(bo => _accessoryTypeReader.EditOption(accessoryOption, bo, false, 1));

        _accessoryTypeReader.EditOption(accessoryOption, optionValue, true, 1);
    }

    public void SwitchAccessoryGroup(IBusinessObject targetGroup)
    {
        // The reader's processor runs after the switch, so it sees the new group; no OptionChanged
        // is raised.
        _accessoryTypeReader.SwitchAccessoryGroup(targetGroup);
        _accessoryTypeReader.SimplyRunProcessor();
    }

    public void DeserializeState(string serializedData)
    {
        // JSON text null yields no state and leaves the current reader in place; malformed JSON or
        // malformed graph XML throws.
        if (JsonSerializer.Deserialize<AccessoryTypeStateData>(serializedData) is { } stateData)
        {
            // Rebuilds the graph with a product-type factory; if the result is not an
            // IProductDefinitionGraph, the cast gives null.
            var graph = XGraphXmlSerializer.Deserialize(XElement.Parse(stateData.CurrentGraph),
                new Business.ProductDefinition.Model.ProductDefinitionGraphFactory(Business.ProductDefinition.Model.ProductLevels.ProductType)) as Business.ProductDefinition.Model.IProductDefinitionGraph;
            var processor = ProcessorValueHelper.ProcessConditionedActions(graph, _productService);
            var processableGraph = new Business.ProductDefinition.Services.ProcessableGraph(graph, processor);
            // Path values are applied before Process so processing works on the restored values;
            // the reader for the saved order number is then created from the processed graph.
            processableGraph.SetGraphPathValues(new GraphPathSerializer().Deserialize(stateData.GraphPathValues));
            processableGraph.Process();

            var hh = _accessoryTypeService.GetAccessoryTypeReader(stateData.Mlfb, processableGraph);

            _accessoryTypeReader = hh;
        }
    }

    public string SerializeState()
    {
        // Stores only the path values picked by the UseHasUserValue mode, next to the full graph
        // XML and the order number; DeserializeState reads exactly this shape.
        var graphPathValues = new GraphPathSerializer().Serialize(AccessoryTypeReader.GetGraphPathValues(Business.Services.GraphPathValuesSelectMode.UseHasUserValue));
        var toSerialize = new AccessoryTypeStateData
        {
            Mlfb = Mlfb,
            CurrentGraph = XGraphXmlSerializer.Serialize(AccessoryTypeReader.AccessoriesTypeGraph).ToString(),
            GraphPathValues = graphPathValues
        };
        return JsonSerializer.Serialize(toSerialize);
    }

    /// <summary>
    /// Its property names are the JSON keys, so renaming one stops DeserializeState from reading
    /// state written before the rename.
    /// </summary>
    private sealed class AccessoryTypeStateData
    {
        public string CurrentGraph { get; set; }
        public string GraphPathValues { get; set; }
        public string Mlfb { get; set; }
    }
}
