/*
 * Keeps the user's accessory choices per accessory type and device type, caches the accessory
 * types found for each article number, and hands type-specific filtering, mapping and presetting
 * to objects from the filter factory. CalculateAccessoryMlfbs is the main path. It takes a stored
 * choice, a single available article or a calculator's preset, in that order. When a slot is
 * given, it then maps that result through the filter for the article's first accessory type.
 * GetLocaleText resolves display texts for articles, input elements and text IDs. SerializeState
 * and DeserializeState move the stored choices to and from JSON.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection;
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories;
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper;
using Cyravex.Base.Prism.SelectionTool.Services.Converter;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Cache;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Text;
using Cyravex.XGraph;
using Newtonsoft.Json;

namespace Cyravex.Base.Prism.SelectionTool.Services;

public class AccessoryTypeService : IAccessoryTypeService, IStateSerializable
{
	/// <summary>
	/// Module part of the normalized text ID that GetLocaleText builds for input elements.
	/// </summary>
	private const string ModuleAccessories = "ModuleAccessories";
	/// <summary>
	/// Keyed by the pair the choice was made for, so each device type keeps its own choice per
	/// accessory type; DeserializeState replaces its whole content.
	/// </summary>
	private readonly IDictionary<(string AccessoryType, string DeviceType), AccessoriesSelectionItem> _accessoriesSelection;
	private readonly IGroupService _groupService;
	private readonly ILocaleAppComponent _localeAppComponent;
	private readonly ILocaleTextService _localeTextService;
	/// <summary>
	/// Filled only by GetAccessoriesTypes, with each article's own types, which may be an empty
	/// list.
	/// </summary>
	private readonly ICache<string, IEnumerable<string>> _mlfbAccessoryTypeCache;
	private readonly IProductService _productService;
	private readonly ISolutionGraph _solutionGraph;
	private readonly ICommercialService _commercialService;
	private readonly ITextProvider<string> _programTextProvider;
	private readonly IAccessoryFilterFactory _filterFactory;
	private readonly IConfigurationWizardService _configurationWizardService;
	private readonly IXmlResourceService _xmlResourceService;
	private readonly IKinPlusFilter _kinPlusFilter;
	private readonly IMotionInterpreterFilter _motionInterpreterFilter;
	private readonly IMemoryCardFilter _memoryCardFilter;

	static AccessoryTypeService()
	{
		// Json.NET consults the type converter for dictionary keys, so this registration lets the
		// tuple keys of the selection store be written to and read back from JSON strings; it runs
		// once, before any instance exists.
		TypeDescriptor.AddAttributes(typeof((string, string)),
			new TypeConverterAttribute(typeof(ValueTupleConverter<string, string>)));
	}

	public AccessoryTypeService(IProductService productService, IGroupService groupService,
		ILocaleTextService localeTextService, ILocaleAppComponent localeAppComponent, ISolutionGraph solutionGraph,
		ICommercialService commercialService, ITextProvider<string> programTextProvider,
		IAccessoryFilterFactory filterFactory, IConfigurationWizardService configurationWizardService,
		IXmlResourceService xmlResourceService, IKinPlusFilter kinPlusFilter,
		IMotionInterpreterFilter motionInterpreterFilter, IMemoryCardFilter memoryCardFilter)
	{
		_productService = productService;
		_groupService = groupService;
		_localeTextService = localeTextService;
		_localeAppComponent = localeAppComponent;
		_solutionGraph = solutionGraph;
		_commercialService = commercialService;
		_programTextProvider = programTextProvider;
		_filterFactory = filterFactory;
		// Each instance owns its cache and selection store; nothing in them is shared between
		// instances.
		_mlfbAccessoryTypeCache = new Cache<string, IEnumerable<string>>();
		_accessoriesSelection = new ConcurrentDictionary<(string, string), AccessoriesSelectionItem>();
		_configurationWizardService = configurationWizardService;
		_xmlResourceService = xmlResourceService;
		_kinPlusFilter = kinPlusFilter;
		_motionInterpreterFilter = motionInterpreterFilter;
		_memoryCardFilter = memoryCardFilter;
	}

	/// <summary>
	///     Prüft, ob die für das übergebene Gerät die optionalen Artikel vorbelegt werden müssen.
	/// </summary>
	/// <param name="mlfb">Der zu prüfende Artikel.</param>
	/// <param name="device">Das Gerät für das die optionalen Artikel vorbelegt werden sollen.</param>
	/// <param name="slot">Der Steckplatz</param>
	private IEnumerable<string> CalculatePreSetAccessories(string mlfb, Device device, Slot slot)
	{
		// The preset comes from the first source that yields something: a stored choice for this
		// accessory type and device type, then a single available article, then the device type's
		// calculator; missing input gives an empty list.
		if (string.IsNullOrEmpty(mlfb))
		{
			return new List<string>();
		}

		if (null == device)
		{
			return new List<string>();
		}

		// Ermitteln, welcher AccessoryType dieser Artikel hat.
		string? accessoryType = GetAccessoriesTypes(mlfb).FirstOrDefault();
		// Only the first type counts, so an article with both properties is handled as its
		// AccessoryType, since that property is read first.
		if (string.IsNullOrEmpty(accessoryType))
		{
			return new List<string>();
		}

		// Ich habe eine Auswahl für DIESEN Typ? Was hab ich geaendert?
		AccessoriesSelectionItem? userSelection = _accessoriesSelection
			.FirstOrDefault(a => a.Value.AccessoryType == accessoryType && a.Value.DeviceType == device.DeviceTypeId)
			.Value;
		// A stored choice is returned as it is, even when its list is empty, and the later sources
		// are not tried.
		if (userSelection is not null)
		{
			return userSelection.AccessoryMlfbs;
		}

		// Yields null unless exactly one article is available, so several candidates fall through
		// to the calculator.
		string? singleMlfb = CheckForSingleAccessoryChoice(accessoryType, device, mlfb, slot);
		// Es gibt für diesen AccessoriesType und den aktuellen Gerätetyp in DIESER Auswahl genau einen Artikel zur Auswahl.
		if (!string.IsNullOrEmpty(singleMlfb))
		{
			return new List<string> { singleMlfb };
		}

		// The calculator depends on the device type, not on the accessory type.
		IAccessoryCalculator calculator = _filterFactory.GetAccessoriesCalculator(device.DeviceTypeId, _productService,
			_groupService);

		// Only choices made for this device's type are passed on, so each accessory type appears
		// once and ToDictionary sees no repeated key.
		Dictionary<string, IEnumerable<string>> userSelections = _accessoriesSelection
			.Where(item => item.Key.DeviceType == device.DeviceTypeId)
			.DistinctBy(item => item.Key.AccessoryType)
			.ToDictionary(item => item.Key.AccessoryType, item => item.Value.AccessoryMlfbs);

		// The calculator sees the choices of all accessory types for this device type, not just
		// the one for this article.
		return calculator.PreSetAccessories(userSelections, mlfb);
	}

	private string? CheckForSingleAccessoryChoice(string accessoryType, Device device, string mlfb, Slot slot)
	{
		// Both inputs must be non-empty; otherwise no single choice is reported.
		if (string.IsNullOrEmpty(accessoryType))
		{
			return null;
		}

		if (string.IsNullOrEmpty(mlfb))
		{
			return null;
		}

		List<IArticle>? singleChoices;

		//Auswahl mit AccesoriesAuswahlHubnoLogicTyp
		if (_productService.HasProperty(mlfb, "AccessoryTypeSelectionEngine"))
		{
			// Articles marked for the selection engine are resolved through a selection built for
			// this article, device and slot; the wrapper receives this service, so the selection
			// can call back into it.
			var tesArticle = new Article(mlfb);
			var tesFactory = new AccessorySelectionFactory(new TstWebServiceWrapper(_solutionGraph, _productService,
				_commercialService, _programTextProvider, _localeAppComponent, this, _configurationWizardService));
			IAccessorySelection tesSelection = tesFactory.ProduceAccessorySelection(tesArticle, device, slot);
			var hubNoResultsFactory = new DefaultOptionViewModelFactory();
			// Init must run before Result, since it gives the selection its option view-model
			// factory.
			tesSelection.Init(hubNoResultsFactory);
			var result = tesSelection.Result().ToList();
			// Zero or several results both mean there is no single choice.
			if (result.Count != 1)
			{
				return null;
			}

			Article firstArticle = result.First();

			return firstArticle.Mlfb;
		}

		// Other articles get their candidates from an accessory type reader.
		IAccessoryTypeReader? accessoryTypeReader = GetAccessoryTypeReader(mlfb);

		singleChoices = accessoryTypeReader?.GetArticles().ToList();

		// A null list compares as not equal to 1, so a missing reader also returns null and First
		// below always has exactly one item.
		if (singleChoices?.Count != 1)
		{
			return null;
		}

		return singleChoices.First().Mlfb;
	}

	private List<string> GetOwnAccessoryTypes(string? mlfb)
	{
		// Same two properties and order as GetAccessoriesTypes, but for one article, so the cache
		// gets from zero to two types per MLFB.
		if (string.IsNullOrEmpty(mlfb))
		{
			return new List<string>();
		}

		return new[]
			{
				_productService.GetArticlePropertyValue(mlfb, "AccessoryType").AsString(),
				_productService.GetArticlePropertyValue(mlfb, "AccessoryTypeSelectionEngine").AsString()
			}.Where(accessoryType => !string.IsNullOrEmpty(accessoryType))
			.ToList();
	}

	/// <summary>
	///     Holt die Szenario-Gruppe.
	/// </summary>
	/// <remarks>
	///     Um es nicht aendern zu muessen.
	/// </remarks>
	private Group? GetProductType(InputElement? inputElement)
	{
		// Walks up the containment edges recursively to the nearest group flagged as product type;
		// it stops with null at the product definition, at a node without an incoming containment
		// edge, or at a source that is not an InputElement.
		if (null == inputElement || inputElement is Business.ProductDefinition.Model.ProductDefinition)
		{
			return null;
		}

		if (inputElement is Group { ProductType: true } group)
		{
			return group;
		}

		IXEdge? edge = inputElement.GetIncomingEdges(AggregationType.Containment).FirstOrDefault();
		if (null == edge)
		{
			return null;
		}

		var productDefinition = edge.Source as InputElement;
		return GetProductType(productDefinition);
	}

	#region IAccessoryTypeService Members

	public void AddAccessoriesSelection(AccessoriesSelectionItem accessoriesSelectionItem)
	{
		// Keyed by the item's own accessory type and device type, the same pair that
		// HasAccessoriesSelection, GetExistingAccessoryChoice and RemoveAccessoriesChoice use.
		_accessoriesSelection.SetKeyValue((
			accessoriesSelectionItem.AccessoryType,
			accessoriesSelectionItem.DeviceType), accessoriesSelectionItem);
	}

	public IEnumerable<string> CalculateAccessoryMlfbs(Device device, Slot slot, string articleMlfb)
	{
		IEnumerable<string> preSetAccessories = CalculatePreSetAccessories(articleMlfb, device, slot);

		//Wenn der Steckplatz nicht angegeben wurde, dann 'raten' wir, und geben genau die optionalen Artikel an.
		if (slot == null)
		{
			// Without a slot, the preset list is returned unmapped.
			return preSetAccessories;
		}

		// The same first accessory type as in the preset step selects the filter that maps the
		// MLFBs.
		string? accessoryType = GetAccessoriesTypes(articleMlfb).FirstOrDefault();

		IEnumerable<string> list = MapAccessoryMlfbs(accessoryType!, articleMlfb, preSetAccessories, device!, slot!, _solutionGraph);

		// Empty entries from the mapping are dropped.
		return list.Where(mlfb => !string.IsNullOrEmpty(mlfb));
	}

	/// <summary>
	///     Filtert die Gruppen anhand des AccessoryTypes.
	/// </summary>
	/// <remarks>Enthaelt die Gruppen keine Artikel mit dem AccessoryType, dann werden sie auf visible = false gesetzt.</remarks>
	/// <param name="accessoryTypeGraph">Der Refrenzgraph.</param>
	/// <param name="accessoryGroups">Die Zubehoervorschalge.</param>
	/// <param name="accessoryType">Der AccessoryType.</param>
	/// <param name="solutionGraph">Der aktuelle Lösungsgraph</param>
	/// <param name="catalogMlfb">Der MLFB-Code des Artikels, für den das Zubehör ermittelt werden soll</param>
	/// <param name="targetSlot">Der Steckplatz</param>
	/// <param name="device">Das Gerät.</param>
	public void FilterAccessoriesType(IXGraph accessoryTypeGraph, IEnumerable<IBusinessObject> accessoryGroups,
		string accessoryType, ISolutionGraph solutionGraph, string catalogMlfb, Slot targetSlot, Device device)
	{
		// A graph that is not an IProductDefinitionGraph becomes null and fails the check below as
		// if no graph were given.
		var graph = accessoryTypeGraph as IProductDefinitionGraph;
		ArgumentNullException.ThrowIfNull(graph, nameof(accessoryTypeGraph));
		ArgumentNullException.ThrowIfNull(accessoryGroups, nameof(accessoryGroups));
		ArgumentNullException.ThrowIfNull(solutionGraph, nameof(solutionGraph));

		// Only Group items take part; when there are none, or the type, MLFB or slot is missing,
		// the method returns without touching any group.
		var groups = accessoryGroups.OfType<Group>().ToList();

		if (!groups.Any())
		{
			return;
		}

		if (string.IsNullOrEmpty(accessoryType) || string.IsNullOrEmpty(catalogMlfb))
		{
			return;
		}

		if (null == targetSlot)
		{
			return;
		}

		// The filter depends on the accessory type; it changes the groups in place.
		IAccessoryTypeFilter accessoriesFilter = _filterFactory.GetAccessoriesFilter(accessoryType, _productService,
			_groupService, _kinPlusFilter, _motionInterpreterFilter, _memoryCardFilter);

		accessoriesFilter.FilterItems(graph, catalogMlfb, groups, device, targetSlot, solutionGraph);
	}

	/// <summary>
	///     Listet alle AccessoryTypen die mit den angegebenen MLFBs Artikel mitbringen.
	/// </summary>
	public List<string> GetAccessoriesTypes(params string[]? mlfbs)
	{
		// Null or empty input gives an empty list, and nothing is cached.
		if (mlfbs == null || !mlfbs.Any())
		{
			return new List<string>();
		}

		// Duplicates are removed first, so each article contributes its types once.
		var sourceMlfbs = mlfbs.Distinct().ToList();
		var cacheTypesList = sourceMlfbs
			.Select(mlfb => _mlfbAccessoryTypeCache.GetKeyValue(mlfb))
			.Where(cacheTypes => cacheTypes != null).ToList();

		// The cache is used only if every distinct MLFB hits. Example: for A, A, B with only A
		// cached, the distinct list holds 2 MLFBs but 1 hit, so the types of all articles are read
		// again.
		if (cacheTypesList.Count == sourceMlfbs.Count)
		{
			return cacheTypesList.SelectMany(types => types.ToList()).ToList();
		}

		// Empty MLFBs are skipped, and each article adds its AccessoryType before its
		// AccessoryTypeSelectionEngine value.
		List<string> result = sourceMlfbs.Where(mlfb => !string.IsNullOrEmpty(mlfb))
			.SelectMany(mlfb => new[]
			{
				_productService.GetArticlePropertyValue(mlfb, "AccessoryType").AsString(),
				_productService.GetArticlePropertyValue(mlfb, "AccessoryTypeSelectionEngine").AsString()
			}).Where(accessoryType => !string.IsNullOrEmpty(accessoryType))
			.ToList();

		// Every MLFB that has no cache entry yet is stored with its own types, not with the
		// combined list of this whole call. Duplicates and MLFBs that are already cached are skipped
		// by the ContainsKey check, so Add never sees an existing key.
		foreach (string mlfb in mlfbs)
		{
			if (!_mlfbAccessoryTypeCache.ContainsKey(mlfb))
			{
				_mlfbAccessoryTypeCache.Add(mlfb, GetOwnAccessoryTypes(mlfb));
			}
		}

		return result;
	}

	public IAccessoryTypeReader? GetAccessoryTypeReader(string mlfb)
	{
		// Each call creates a new reader and passes this service to it.
		return new AccessoryTypeReader(mlfb, _productService, this, _xmlResourceService, _configurationWizardService);
	}

	public IAccessoryTypeReader? GetAccessoryTypeReader(string mlfb, ProcessableGraph? currentGraph)
	{
		return new AccessoryTypeReader(mlfb, _productService, this, _xmlResourceService,
			_configurationWizardService, currentGraph);
	}

	public IAccessoryTypeReader? GetAccessoryTypeReader(string mlfb, IEnumerable<KeyValuePair<string, object?>> inputOptions)
	{
		return new AccessoryTypeReader(mlfb, _productService, this, _xmlResourceService, _configurationWizardService, inputOptions);
	}

	/// <summary>
	///     Sucht die letzte Auswahl anhand des AccessoryType.
	/// </summary>
	/// <param name="accessoryType">Der gesuchte AccessoryType.</param>
	/// <param name="deviceType">Der gesuchte Gerätetyp.</param>
	/// <returns>Die Auswahl.</returns>
	public AccessoriesSelectionItem? GetExistingAccessoryChoice(string accessoryType, string deviceType)
	{
		// Looks up by the exact pair; choices stored for another device type are not found.
		return _accessoriesSelection.GetKeyValue((accessoryType, deviceType));
	}

	/// <summary>
	///     Ermittelt den Handelsnamen eines Artikels.
	/// </summary>
	/// <param name="obj">Der Artikel.</param>
	/// <param name="textType">Legt fest welches Text zu verwenden ist.</param>
	/// <returns>Den Handelsnamen.</returns>
	public string? GetLocaleText(object? obj, TextTypes textType = TextTypes.LongText)
	{
		// Wenn das Objekt ein Artikel ist, dann den Text über die Artikelbeschreibung holen:
		if (obj is IArticle article)
		{
			// For articles, textType is ignored and the ID text of the MLFB in the current culture
			// is returned.
			return _productService.GetIdText(article.Mlfb, _localeAppComponent.CurrentCulture);
		}

		// Wenn das Objekt ein Geschäftsobjekt ist, dann dessen TextId abfragen:
		if (obj is IBusinessObject)
		{
			// Only LongText asks for the long variant of the normalized text ID; every other type
			// asks for the short one.
			var returnLongText = textType == TextTypes.LongText;
			string? text = null;

			if (obj is InputElement inputElement)
			{
				string elementTextId = inputElement.TextId;
				Group? productType = GetProductType(inputElement);
				// With no product-type group above the element, an empty name goes into the
				// normalized text ID.
				string productTypeName = null != productType ? productType.Name : string.Empty;
				string normalizedTextId =
					TextIdHelper.NormalizedTextsProgramId("ConfigurationWizard", ModuleAccessories, productTypeName,
						elementTextId, returnLongText);
				text = _localeTextService.GetText(normalizedTextId, _localeAppComponent.CurrentCulture);

				// A text equal to its own ID counts as not found, so null is returned instead of
				// the raw ID.
				if (text == normalizedTextId)
				{
					text = null;
				}

				// Bei Gruppen mit Optionsnamen den Optionsnamen an den Text anhängen.
				if (!string.IsNullOrEmpty(text) && obj is Group group)
				{
					// The part of the group name after the marker is appended. Example: a group
					// named Cable#-;-#5m with text Cable set gives Cable set 5m.
					if (group.Name.Contains("#-;-#"))
					{
						string textName = group.Name;
						int placeholderIndex = textName.IndexOf("#-;-#",
							StringComparison.InvariantCultureIgnoreCase);
						string optionName = textName.Substring(
							placeholderIndex + "#-;-#".Length);
						text += " " + optionName;
					}
				}
			}

			// Business objects that are not input elements always give null.
			return text;
		}

		// Wir suchen einen Text.
		if (obj is string textId)
		{
			// A string is read as a text ID, technical text key, article MLFB or description key,
			// depending on textType; any other type returns the string itself.
			switch (textType)
			{
				case TextTypes.TextId:
					return _localeTextService.GetText(textId,
						_localeAppComponent.CurrentCulture); // textId ist eigentlich ein Text

				case TextTypes.TechnicalText:
					return _productService.GetTechnicalText(textId, _localeAppComponent.CurrentCulture);

				case TextTypes.ArticleText:
					return _productService.GetIdText(textId, _localeAppComponent.CurrentCulture);

				case TextTypes.LongText:
					return _productService.GetDescription(textId, _localeAppComponent.CurrentCulture);

				default:
					return textId;
			}
		}

		// Objects of any other kind give null.
		return null;
	}

	public bool HasAccessoriesSelection(string accessoryType, string deviceType)
	{
		return _accessoriesSelection.ContainsKey((accessoryType, deviceType));
	}

	public bool HasAccessoriesType(ISolutionGraph solutionGraph, string mlfb, Slot targetSlot)
	{
		// An article without an accessory type never has one for any slot; otherwise the type's
		// filter decides.
		string? accessoryType = GetAccessoriesTypes(mlfb).FirstOrDefault();
		if (string.IsNullOrEmpty(accessoryType))
		{
			return false;
		}

		return _filterFactory.GetAccessoriesFilter(accessoryType, _productService, _groupService, _kinPlusFilter,
			_motionInterpreterFilter, _memoryCardFilter).HasAccessoriesType(mlfb, targetSlot, solutionGraph);
	}

	public bool IsSelectedAccessoryGroup(IBusinessObject? accessoryGroup)
	{
		// Null and non-group arguments both throw; the answer is the group's Visible flag, which
		// filtering may clear.
		ArgumentNullException.ThrowIfNull(accessoryGroup as Group, nameof(accessoryGroup));

		return (accessoryGroup as Group)!.Visible;
	}

	public IEnumerable<string> MapAccessoryMlfbs(string accessoryType,
		string catalogMlfb,
		IEnumerable<string>? accessoryMlfbs,
		Device device,
		Slot slot,
		ISolutionGraph solutionGraph)
	{
		ArgumentNullException.ThrowIfNull(device);
		ArgumentNullException.ThrowIfNull(slot);
		ArgumentNullException.ThrowIfNull(solutionGraph);

		// An empty catalog MLFB is rejected like a null one, while a null accessory list is passed
		// on to the filter.
		if (string.IsNullOrEmpty(catalogMlfb))
		{
			throw new ArgumentNullException(nameof(catalogMlfb));
		}

		IAccessoryTypeFilter accessoriesFilter = _filterFactory.GetAccessoriesFilter(accessoryType, _productService,
			_groupService, _kinPlusFilter, _motionInterpreterFilter, _memoryCardFilter);

		return accessoriesFilter.MapAccessoryMlfbs(catalogMlfb, accessoryMlfbs, device, slot, solutionGraph);
	}

	/// <summary>
	/// Raised only by RaiseAccessoriesSelectionUpdated; the argument can be null.
	/// </summary>
	public event Action<AccessoriesSelectionItem?>? AccessoriesSelectionUpdated;

	public void RaiseAccessoriesSelectionUpdated(string accessoryType, string deviceType)
	{
		// No event is raised for an empty type or for a pair without a stored choice.
		if (string.IsNullOrEmpty(accessoryType) || !HasAccessoriesSelection(accessoryType, deviceType))
		{
			return;
		}

		AccessoriesSelectionItem? accessoriesSelection = GetExistingAccessoryChoice(accessoryType, deviceType);

		// Accessory types flagged DontCacheAccessoriesSelection, false by default, still raise the
		// event, but with null instead of the stored choice.
		bool dontCache = _productService.GetPropertyValueById(accessoryType, "DontCacheAccessoriesSelection", false)
			.AsBool();
		if (dontCache)
		{
			accessoriesSelection = null;
		}

		AccessoriesSelectionUpdated?.Invoke(accessoriesSelection);
	}

	public void RemoveAccessoriesChoice(string accessoryType, string deviceType)
	{
		// Does nothing when the pair has no stored choice.
		if (_accessoriesSelection.ContainsKey((accessoryType, deviceType)))
		{
			_accessoriesSelection.Remove((accessoryType, deviceType));
		}
	}

	public void DeserializeState(string serializedData)
	{
		// The tuple keys are read back through the converter registered in the static constructor.
		var dictionary =
			JsonConvert.DeserializeObject<Dictionary<(string accessoryType, string deviceType),
				AccessoriesSelectionItem>>(serializedData)!;

		// Clearing first means choices that are missing from the serialized data do not survive
		// the restore.
		_accessoriesSelection.Clear();
		_accessoriesSelection.AddRange(dictionary!, true);
	}

	public string SerializeState()
	{
		// Writes every stored choice, with each key turned into a string by the registered
		// converter.
		return JsonConvert.SerializeObject(_accessoriesSelection);
	}

	#endregion
}
