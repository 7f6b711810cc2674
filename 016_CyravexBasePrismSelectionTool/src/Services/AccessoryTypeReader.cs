// AccessoryTypeReader: the accessory-type graph of one article (the product definition <data>/<type>/<type>.capd of its
// AccessoryType, or a graph handed in) with its accessory groups; options are edited, filtered and the chosen accessory
// articles read through the configuration wizard service (missing from the first commit; AccessoryTypeService creates it).
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.XGraph;
using Group = Cyravex.Business.ProductDefinition.Model.Structure.Group;
using GraphPathValuesSelectMode = Cyravex.Business.Services.GraphPathValuesSelectMode;

namespace Cyravex.Base.Prism.SelectionTool.Services;

/// <remarks>Holds the state of one accessory selection: one instance per accessory type and article.</remarks>
public class AccessoryTypeReader : IAccessoryTypeReader
{
    /// <summary>
    /// Name fragments for GetOptionArticleMlfbs. An article option counts when its name contains
    /// the fragment in any letter case, so the fragment may sit inside a longer option name.
    /// </summary>
    private const string FastConnect = "FastConnect";
    private const string SpringContact = "SpringContact";
    private const string NonInfeed = "NonInfeed";

    private readonly IProductService _productService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IXmlResourceService _xmlResourceService;
    private readonly IConfigurationWizardService _configurationWizardService;
    /// <summary>
    /// Null when the article has no accessory type, no resource path is found, or the wizard's
    /// graph is not a ProcessableGraph. IsValid is this field being non-null, and most public
    /// members then do nothing or return empty results.
    /// </summary>
    private readonly ProcessableGraph _processableGraph;

    public AccessoryTypeReader(string mlfb, IProductService productService, IAccessoryTypeService accessoryTypeService,
        IXmlResourceService xmlResourceService, IConfigurationWizardService configurationWizardService, ProcessableGraph currentGraph = null)
    {
        Mlfb = mlfb;
        _productService = productService;
        _accessoryTypeService = accessoryTypeService;
        _xmlResourceService = xmlResourceService;
        _configurationWizardService = configurationWizardService;
        // Only the first accessory type the service reports for the order number is used. With
        // none, AccessoriesType is null and LoadGraph returns null.
        AccessoriesType = accessoryTypeService.GetAccessoriesTypes(mlfb).FirstOrDefault();
        // A graph passed in is used as is and nothing is loaded, yet AccessoriesType is still
        // looked up from the service.
        _processableGraph = currentGraph ?? LoadGraph(AccessoriesType);
        // Groups are read once here and kept for the instance's lifetime. Without a product
        // definition graph the list is empty, never null.
        AccessoryGroups = ReadAccessoryGroups();
    }

    /// <summary>A reader whose options start with the given values (option name to value, as user values).</summary>
    public AccessoryTypeReader(string mlfb, IProductService productService, IAccessoryTypeService accessoryTypeService,
        IXmlResourceService xmlResourceService, IConfigurationWizardService configurationWizardService,
        IEnumerable<KeyValuePair<string, object>> inputOptions)
        : this(mlfb, productService, accessoryTypeService, xmlResourceService, configurationWizardService)
    {
        // This constructor always loads the graph itself. Options are applied in the given order
        // as user values, so a later entry for a name overrides an earlier one. Names the graph
        // lacks are passed over, because EditOption returns null for them.
        if (!IsValid || inputOptions == null) return;

        foreach (var (optionName, value) in inputOptions)
        {
            EditOption(optionName, value, EditOptionMode.UserValue);
        }
    }

    public string AccessoriesType { get; }

    public IXGraph AccessoriesTypeGraph => _processableGraph?.Graph;

    public IList<IBusinessObject> AccessoryGroups { get; }

    public bool HasAccessoryStructure => IsValid && AccessoryGroups.Count > 0;

    public bool IsValid => _processableGraph != null;

    public string Mlfb { get; }

    /// <summary>The accessory group shown, the first visible one.</summary>
    public IBusinessObject SelectedAccessoryGroup => AccessoryGroups.OfType<Group>().FirstOrDefault(group => group.Visible);

    /// <summary>
    /// The same graph viewed as a product definition graph, used for all node queries. It is null
    /// when there is no graph or the graph lacks that interface.
    /// </summary>
    private IProductDefinitionGraph Graph => AccessoriesTypeGraph as IProductDefinitionGraph;

    public IAccessoryTypeReader CreateInstanceForSameAccessoryType(string mlfb)
    {
        // The new reader loads its own graph; no option values, group choice or selection from
        // this reader carry over.
        return new AccessoryTypeReader(mlfb, _productService, _accessoryTypeService, _xmlResourceService, _configurationWizardService);
    }

    /// <summary>Brings back a stored choice: its accessory group, then its accessories; the graph is filtered for the slot.</summary>
    public void Restore(ISolutionGraph solutionGraph, Slot slot, AccessoryTypeItem accessoryTypeItem, AccessoriesSelectionItem accessoryChoice)
    {
        if (!IsValid || accessoryChoice == null) return;

        // The group is switched before filtering and restoring so that both act on the shown
        // group. An unknown group id leaves the current group shown.
        var group = AccessoryGroups.FirstOrDefault(accessoryGroup => accessoryGroup.Id == accessoryChoice.SelectedGroupId);
        if (group != null) SwitchAccessoryGroup(group);

        // The device is looked up only when a slot is given. With a null solution graph, Filter
        // returns at once and only the selection is restored.
        Filter(solutionGraph, slot == null ? null : solutionGraph?.GetDevice(slot), slot);
        // A choice without stored order numbers restores an empty selection rather than passing
        // null on.
        RestoreSelection(accessoryChoice.AccessoryMlfbs ?? Enumerable.Empty<string>());
    }

    public void EditOption(IBusinessObject option, IBusinessObject optionValue, object newValue, int count)
    {
        if (!IsValid) return;

        _configurationWizardService.EditOption(AccessoriesTypeGraph, option, optionValue, newValue, count);
    }

    /// <summary>Sets the default or the user value of the option with this name; null when the graph has no such option.</summary>
    public IBusinessObject EditOption(string optionName, object newValue, EditOptionMode editOptionMode)
    {
        // No IsValid check is needed here: without a graph FindOption yields null, and the method
        // returns before touching the processable graph.
        var option = FindOption(optionName);
        if (option == null) return null;

        // DefaultValue and Set both write the option's default and then process the graph from
        // that option. Every other mode goes through the wizard's user edit, with no option value
        // and a count of 1.
        if (editOptionMode is EditOptionMode.DefaultValue or EditOptionMode.Set)
        {
            _configurationWizardService.SetDefaultValue(option, newValue);
            _processableGraph.Process(option);
        }
        else
        {
            EditOption(option, null, newValue, 1);
        }

        return option;
    }

    public void Filter(ISolutionGraph solutionGraph, Device device, Slot currentSlot)
    {
        if (!IsValid || solutionGraph == null) return;

        _accessoryTypeService.FilterAccessoriesType(AccessoriesTypeGraph, AccessoryGroups, AccessoriesType, solutionGraph, Mlfb,
            currentSlot, device);
    }

    /// <summary>The accessories chosen in the shown accessory group.</summary>
    public IEnumerable<string> GetAdditionalAccessory() => GetArticles().Select(article => article.Mlfb);

    public IEnumerable<IArticle> GetArticles()
    {
        if (!IsValid) return Enumerable.Empty<IArticle>();

        var group = SelectedAccessoryGroup;
        // When no group is visible, the articles of the whole graph are returned rather than none.
        return group == null
            ? _configurationWizardService.GetArticles(AccessoriesTypeGraph)
            : _configurationWizardService.GetArticles(AccessoriesTypeGraph, group);
    }

    public IEnumerable<string> GetFastConnectors() => GetOptionArticleMlfbs(FastConnect);

    public IEnumerable<IArticle> GetFilteredArticles(ISolutionGraph solutionGraph, string catalogMlfb, Slot targetSlot, Device device)
    {
        // Filtering is skipped when the solution graph is null, but the articles are still read
        // and returned.
        Filter(solutionGraph, device, targetSlot);
        return GetArticles();
    }

    public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValues(GraphPathValuesSelectMode selectMode = default)
    {
        return IsValid
            ? _processableGraph.GetGraphPathValues(selectMode)
            : Enumerable.Empty<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();
    }

    /// <summary>The memory cards among the graph's articles (members of the article group MemoryCard).</summary>
    public IEnumerable<string> GetMemoryCards()
    {
        return IsValid
            ? Graph.GetArticles().Select(article => article.Mlfb).Where(mlfb => _productService.IsMemberOfArticleGroup(mlfb, "MemoryCard")).ToList()
            : Enumerable.Empty<string>();
    }

    public IEnumerable<string> GetNonInfeedAccessories() => GetOptionArticleMlfbs(NonInfeed);

    public IEnumerable<string> GetSpringContacts() => GetOptionArticleMlfbs(SpringContact);

    /// <summary>
    /// False both when the option is hidden and when no option has that name.
    /// </summary>
    public bool IsOptionVisible(string optionName) => FindOption(optionName) is { Visible: true };

    /// <summary>
    /// An object that is not a product definition element counts as hidden here and as inactive in
    /// IsActive.
    /// </summary>
    public bool IsVisible(IBusinessObject businessObject) => (businessObject as ProductDefinitionElement)?.Visible ?? false;

    public bool IsActive(IBusinessObject businessObject) => (businessObject as ProductDefinitionElement)?.Active ?? false;

    public void RestoreSelection(IEnumerable<string> mlfb)
    {
        if (!IsValid) return;

        // The order numbers are copied into a list before being handed on. Restore passes an empty
        // sequence when the choice has none.
        _processableGraph.RestoreSelection(mlfb.ToList());
    }

    public void RestoreSelection(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValuesList)
    {
        // Routes to SetGraphPathValues, so a null list or an invalid reader does nothing.
        SetGraphPathValues(graphPathValuesList);
    }

    public void SimplyRunProcessor()
    {
        // Processes the whole graph; with no graph, the null-conditional call does nothing.
        _processableGraph?.Process();
    }

    /// <summary>Shows the target group and hides the other accessory groups, then recalculates.</summary>
    public void SwitchAccessoryGroup(IBusinessObject targetGroup)
    {
        if (!IsValid || targetGroup == null) return;

        // Groups are matched by reference, so only an instance taken from AccessoryGroups is
        // shown. Another object with the same id hides every group and leaves
        // SelectedAccessoryGroup null. Items that are not Group keep their visibility.
        foreach (var group in AccessoryGroups.OfType<Group>())
        {
            group.Visible = ReferenceEquals(group, targetGroup);
        }

        _processableGraph.Process();
    }

    /// <summary>For each article option of the shown group, the article that the selector picks from its articles.</summary>
    public IEnumerable<IArticle> GetArticlePerOption(Func<IEnumerable<IArticle>, IArticle> articleSelector)
    {
        if (!IsValid || SelectedAccessoryGroup is not Group group) return Enumerable.Empty<IArticle>();

        // Only article options of the shown group count. The selector receives each option's
        // articles, and a null pick drops that option. ToList runs the selector once per option
        // during this call.
        return Graph.GetOptionsFromGroup(group).OfType<ArticleOption>()
            .Select(option => articleSelector(_configurationWizardService.GetArticles(AccessoriesTypeGraph, option)))
            .Where(article => article != null)
            .ToList();
    }

    public void SetGraphPathValues(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues)
    {
        if (!IsValid || graphPathValues == null) return;

        _processableGraph.SetGraphPathValues(graphPathValues);
    }

    private ProcessableGraph LoadGraph(string accessoryType)
    {
        // A null or empty type gives no graph, and so does a missing resource path.
        if (string.IsNullOrEmpty(accessoryType)) return null;

        var path = _xmlResourceService.GetPathOfProductDefinitionGraph(accessoryType);
        // A graph that is not a ProcessableGraph also becomes null, which leaves the reader
        // invalid.
        return path == null ? null : _configurationWizardService.GetProductDefinitionGraph(path, accessoryType) as ProcessableGraph;
    }

    /// <summary>The groups directly under the graph's product type.</summary>
    private IList<IBusinessObject> ReadAccessoryGroups()
    {
        var graph = Graph;
        if (graph == null) return new List<IBusinessObject>();

        // The product type is the first group node flagged ProductType. Its direct child groups
        // become the accessory groups, in the order the graph returns them.
        var productType = graph.Nodes.OfType<Group>().FirstOrDefault(group => group.ProductType);
        return graph.GetGroupsFromParent(productType).Cast<IBusinessObject>().ToList();
    }

    private Option FindOption(string optionName)
    {
        // Names are compared exactly, with case; when names repeat, the first matching node wins.
        return Graph?.Nodes.OfType<Option>().FirstOrDefault(option => option.Name == optionName);
    }

    /// <summary>The order numbers of the articles offered in the options whose name contains <paramref name="nameKey" />.</summary>
    private IEnumerable<string> GetOptionArticleMlfbs(string nameKey)
    {
        if (!IsValid) return Enumerable.Empty<string>();

        // Example: options named "FastConnect1" and "OptFastConnect" both match FastConnect. Their
        // article values are flattened, and values with no article or an empty order number are
        // dropped. An order number offered by both options appears once.
        return Graph.Nodes.OfType<ArticleOption>()
            .Where(option => option.Name != null && option.Name.Contains(nameKey, StringComparison.OrdinalIgnoreCase))
            .SelectMany(option => Graph.GetOptionValues(option).OfType<ArticleOptionValue>())
            .Select(value => Graph.GetArticle(value)?.Mlfb)
            .Where(mlfb => !string.IsNullOrEmpty(mlfb))
            .Distinct()
            .ToList();
    }
}
