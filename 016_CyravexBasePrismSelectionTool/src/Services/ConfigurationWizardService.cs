using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Cyravex.Base.AppComponents;
using Cyravex.Base.Exceptions;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Business.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Shared.Units;
using Cyravex.State;
using Cyravex.XGraph;

using Article = Cyravex.Business.ProductDefinition.Model.Article.Article;
using ArticleOption = Cyravex.Business.ProductDefinition.Model.Structure.ArticleOption;
using BooleanOption = Cyravex.Business.SelectionTool.Model.BooleanOption;
using Option = Cyravex.Business.ProductDefinition.Model.Structure.Option;
using SpinnerOption = Cyravex.Business.SelectionTool.Model.SpinnerOption;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;
using IdentifiableAssociation = Cyravex.Business.SelectionTool.Model.IdentifiableAssociation;
using NullableBoolValues = Cyravex.Base.Services.NullableBoolValues;
using OptionTypes = Cyravex.Base.Services.OptionTypes;
using TextTypes = Cyravex.Base.Services.TextTypes;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
  /// <summary>
  /// Configuration wizard service to start and control a configuration wizard.
  /// </summary>
  /// <seealso cref="Cyravex.Base.Services.IConfigurationWizardService" />
  /// <seealso cref="Cyravex.Business.SelectionTool.Services.IGraphPathValueConfigurationWizardService" />
  public class ConfigurationWizardService : IConfigurationWizardService, IGraphPathValueConfigurationWizardService
  {
    #region Fields

    /// <summary>
    /// The device name prefix
    /// </summary>
    private const string DeviceNamePrefix = "IndustrialCommunication.IWLAN.";

    /// <summary>
    /// The dialog title for create device
    /// </summary>
    private const string DialogTextCreateDevicesTitle = "DeviceCreationWizardDialogFrame.InfoDialog.CreateDevicesTitle";

    /// <summary>
    /// The dialog text for create device
    /// </summary>
    private const string DialogTextCreateDevicesText = "DeviceCreationWizardDialogFrame.InfoDialog.CreateDevicesText";

    /// <summary>
    /// Info dialog text for summary question
    /// </summary>
    private const string DialogInfoDialogCreateSummaryDevice = "DeviceCreationWizardDialogFrame.InfoDialog.CreateSummaryDevice";

    /// <summary>
    /// The placeholder for the template instance index in locale texts
    /// </summary>
    private const string TemplateInstanceIndexPlaceholder = "{TemplateInstanceIndex}";

    /// <summary>
    /// The application state machine client
    /// </summary>
    private readonly IStateMachineClientApplication _applicationStateMachineClient;

    /// <summary>
    /// The business state machine client
    /// </summary>
    private readonly IStateMachineClientBusiness _businessStateMachineClient;

    /// <summary>
    /// The change tracking service
    /// </summary>
    private readonly IChangeTrackingService _changeTrackingService;

    /// <summary>
    /// The dialog service
    /// </summary>
    private readonly IDialogService _dialogService;

    /// <summary>
    /// The delivery XML serializer
    /// </summary>
    private readonly IDeliveryXmlSerializer _deliveryXmlSerializer;

    /// <summary>
    /// The information waiting pop up service
    /// </summary>
    private readonly IInfoWaitingPopUpService _infoWaitingPopUpService;

    /// <summary>
    /// The locale application component
    /// </summary>
    private readonly ILocaleAppComponent _localeAppComponent;

    /// <summary>
    /// The locale text service
    /// </summary>
    private readonly ILocaleTextService _localeTextService;

    /// <summary>
    /// The messenger
    /// </summary>
    private readonly IMessenger _messenger;

    /// <summary>
    /// The product service
    /// </summary>
    private readonly IProductService _productService;

    /// <summary>
    /// The solution graph
    /// </summary>
    private readonly ISolutionGraph _solutionGraph;

    /// <summary>
    /// The XML resource service
    /// </summary>
    private readonly IXmlResourceService _xmlResourceService;

    /// <summary>
    /// The conditioned action processor
    /// </summary>
    private ConditionedActionProcessor _conditionedActionProcessor;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationWizardService"/> class.
    /// </summary>
    /// <param name="changeTrackingService">The change tracking service.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="localeTextService">The locale text service.</param>
    /// <param name="localeAppComponent">The locale application component.</param>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="messenger">The messenger.</param>
    /// <param name="xmlResourceService">The XML resource service.</param>
    /// <param name="infoWaitingPopUpService">The information waiting pop up service.</param>
    /// <param name="deliveryXmlSerializer">The delivery XML serializer.</param>
    /// <param name="stateMachineClientApplication">The state machine client application.</param>
    /// <param name="stateMachineClientBusiness">The state machine client business.</param>
    /// <param name="dialogService">The dialog service.</param>
    public ConfigurationWizardService(IChangeTrackingService changeTrackingService, IProductService productService, ILocaleTextService localeTextService, ILocaleAppComponent localeAppComponent, ISolutionGraph solutionGraph, IMessenger messenger, IXmlResourceService xmlResourceService, IInfoWaitingPopUpService infoWaitingPopUpService, IDeliveryXmlSerializer deliveryXmlSerializer, IStateMachineClientApplication stateMachineClientApplication, IStateMachineClientBusiness stateMachineClientBusiness, IDialogService dialogService = null)
    {
      _changeTrackingService = changeTrackingService;
      _productService = productService;
      _localeAppComponent = localeAppComponent;
      _localeTextService = localeTextService;
      _solutionGraph = solutionGraph;
      _messenger = messenger;
      _xmlResourceService = xmlResourceService;
      _infoWaitingPopUpService = infoWaitingPopUpService;
      _dialogService = dialogService;
      _deliveryXmlSerializer = deliveryXmlSerializer;
      _applicationStateMachineClient = stateMachineClientApplication;
      _businessStateMachineClient = stateMachineClientBusiness;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Adds the product definition graph.
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <param name="option">The option.</param>
    /// <exception cref="System.ArgumentNullException">productDefinitionGraph</exception>
    /// <exception cref="System.ArgumentNullException">option</exception>
    private void AddProductDefinitionGraph(IProductDefinitionGraph productDefinitionGraph, Option option)
    {
      ArgumentNullException.ThrowIfNull(productDefinitionGraph);
      ArgumentNullException.ThrowIfNull(option);

      Group group = productDefinitionGraph.GetGroup(option);
      // A group is not expanded when it is itself an assistant type or sits under one. This keeps
      // an assistant edit from pulling in its own product type again.
      if (GetParents(productDefinitionGraph, group, (g) => g.IsAssistentType).Any() || group.IsAssistentType)
      {
        return;
      }

      // Only the first direct child assistant group that is both visible and active is expanded.
      // Hidden or inactive assistant types are left untouched.
      Group assistentType = productDefinitionGraph.GetGroupsFromParent(group)
        .FirstOrDefault(item => item.IsAssistentType && item.Visible && item.Active);

      if (null == assistentType)
      {
        return;
      }

      ExpandProductDefinitionGraph(productDefinitionGraph, assistentType);
    }

    /// <summary>
    /// Clears the selected options.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <exception cref="System.ArgumentNullException">graph</exception>
    private static void ClearSelectedOptions(IXGraph graph)
    {
      // Any graph that is not a product definition graph, null included, is rejected.
      if (!(graph is IProductDefinitionGraph))
      {
        throw new ArgumentNullException(nameof(graph));
      }

      var graphValues = GraphPathValueHelper.GetSelectedObjects((IProductDefinitionGraph) graph).ToList();
      // Exact type checks are used, so subclasses of these option types are not reset here.
      graphValues.Select(t => t.Key).Where(t => t.GetType() == typeof(OptionBool)).ForEach(t =>
      {
        OptionBool option = (OptionBool) t;
        // Bool and number defaults are written as strings. Numbers use invariant culture, so a 0.5
        // default is stored as "0.5" in every locale.
        option.Value = option.DefaultValue.ToString();
        option.UserValue = null;
      });

      graphValues.Select(t => t.Key).Where(t => t.GetType() == typeof(OptionNumber)).ForEach(t =>
      {
        OptionNumber option = (OptionNumber) t;
        option.Value = option.DefaultValue.ToString(CultureInfo.InvariantCulture);
        option.UserValue = null;
      });

      graphValues.Select(t => t.Key).Where(t => t.GetType() == typeof(OptionText)).ForEach(t =>
      {
        OptionText option = (OptionText) t;
        option.Value = option.DefaultValue;
        option.UserValue = null;
      });

      graphValues.Select(t => t.Key).Where(t => t.GetType() == typeof(OptionStubGraphic)).ForEach(t =>
      {
        OptionStubGraphic option = (OptionStubGraphic) t;
        option.Value = option.DefaultValue;
        option.UserValue = null;
      });

      // List, article and graphic options are cleared to no value, not to a default. Every option
      // value under them is deselected.
      foreach (var item in graphValues.Where(t => t.Key.GetType() == typeof(OptionList) ||
                                                  t.Key.GetType() == typeof(ArticleOption) ||
                                                  t.Key.GetType() == typeof(GraphicOption)))
      {
        var option = item.Key as Option;
        if (null != option)
        {
          option.Value = null;
          option.UserValue = null;
        }

        var articleOption = item.Key as ArticleOption;
        if (null != articleOption)
        {
          // Article options also drop their default count to 0.
          articleOption.DefaultCount = 0;
        }

        foreach (OptionValue optionValue in item.Value.OfType<OptionValue>())
        {
          optionValue.Selected = false;
          optionValue.UserSelected = false;
        }
      }
      // Count associations go back to their default count.
      graphValues.Select(t => t.Key).Where(t => t.GetType() == typeof(CountAssociation)).ForEach(t =>
      {
        CountAssociation option = (CountAssociation) t;
          option.Count = option.DefaultCount;
      });
    }

    /// <summary>
    /// Creates the siplus ric articles.
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <param name="project">The project.</param>
    /// <param name="productTypeGroup">The product type group.</param>
    private void CreateSiplusRicArticles(IProductDefinitionGraph productDefinitionGraph, Project project, Group productTypeGroup)
    {
      // Without at least one ProductTypeInformation, there is no device type to place articles
      // into, so the method does nothing.
      ProductTypeInformation information = productTypeGroup.ProductTypeInformations.FirstOrDefault();
      if (null == information)
      {
        return;
      }

      var orderedArticles = productDefinitionGraph.GetOrderedArticles().ToList();
      if (!orderedArticles.Any())
      {
        return;
      }

      // Only the first ordered article is placed, with an empty accessory list. Later ordered
      // articles are not passed to the command.
      var command = new CreateArticlesInExistingDeviceCommand
                      {
                        Modules = { new ArticleWithAccessories(orderedArticles.First().Mlfb, new List<string>()) },
                        Project = project,
                        DeviceTypeId = information.AdditionalType
                      };

      command.Execute(null);
    }

    /// <summary>
    /// Creates the telecontrol articles.
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <param name="project">The project.</param>
    /// <param name="productTypeGroup">The product type group.</param>
    private void CreateTelecontrolArticles(IProductDefinitionGraph productDefinitionGraph, Project project, Group productTypeGroup)
    {
      ProductTypeInformation information = productTypeGroup.ProductTypeInformations.FirstOrDefault();
      if (null == information)
      {
        return;
      }

      var orderedArticles = productDefinitionGraph.GetOrderedArticles().ToList();
      // Only articles of type Module are created as modules. If there are none, nothing is
      // created, even when accessories are present.
      var articlesToCreate = orderedArticles.Where(article => article.ArticleType == ArticleTypes.M).ToList();
      if (!articlesToCreate.Any())
      {
        return;
      }

      string module = articlesToCreate.First().Mlfb;
      string informationAdditionalType = information.AdditionalType;

      // "CompactRtu" does not plug modules into an existing device. It creates a whole device from
      // the first module and returns, so no accessories are attached.
      if (informationAdditionalType == "CompactRtu")
      {
        CreateDeviceCommandHelper.ExecuteCreateDeviceCommand(_productService, project, informationAdditionalType, module, true);
        return;
      }

      // The first module carries every non-module ordered article as its accessories. The
      // remaining modules follow with no accessories.
      var command = new CreateArticlesInExistingDeviceCommand
                      {
                        Modules = { new ArticleWithAccessories(module, orderedArticles.Except(articlesToCreate).Select(accessory => accessory.Mlfb)) }
                      };

      // Skip(1) is needed because the first module was already added together with the
      // accessories. Without it, the first module would be ordered twice.
      command.Modules.AddRange(articlesToCreate.Skip(1).Select(module => new ArticleWithAccessories(module.Mlfb, Enumerable.Empty<string>())));
      command.Project = project;

      command.DeviceTypeId = informationAdditionalType;
      command.Execute(null);
    }

    /// <summary>
    /// Deserializes the product definition graph.
    /// </summary>
    /// <param name="productFamilyId">The product family id.</param>
    /// <param name="productLevel">The product level.</param>
    /// <param name="typeId">The type id.</param>
    /// <returns>IProductDefinitionGraph.</returns>
    private IProductDefinitionGraph DeserializeProductDefinitionGraph(string productFamilyId, ProductLevels productLevel,
                                                                      string typeId)
    {
      string path;

      // Families named "Software" load from the Software folder as "<familyId>.capd". All others
      // use the resource service's path.
      if (_productService.GetDeviceFamily(productFamilyId)?.Name == "Software")
        path = Path.Combine(_xmlResourceService.GetDataLocation(), "Software", productFamilyId + ".capd");
      else
        path = _xmlResourceService.GetPathOfProductDefinitionGraph(productFamilyId);

      // When no path is known, the data location and family id are joined without a separator. A
      // missing file yields null instead of an exception.
      if (string.IsNullOrEmpty(path))
      {
        path = _xmlResourceService.GetDataLocation() + productFamilyId;

        if (!File.Exists(path))
        {
          return null;
        }
      }

      // Logging is suppressed for deserialization. Callers must handle a null graph themselves.
      return _deliveryXmlSerializer.Deserialize(path, typeId, productLevel);
    }

    /// <summary>
    /// Expands the product definition graph.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="businessObject">The business object.</param>
    /// <exception cref="System.ArgumentNullException">
    /// graph
    /// or
    /// businessObject
    /// </exception>
    private void ExpandProductDefinitionGraph(IXGraph graph, IBusinessObject businessObject)
    {
      if (!(graph is ProductDefinitionGraph productDefinitionGraph))
      {
        throw new ArgumentNullException(nameof(graph));
      }

      if (!(businessObject is Group group))
      {
        throw new ArgumentNullException(nameof(businessObject));
      }

      // Only product-type groups are expanded. Any other group is ignored.
      if (!group.ProductType)
      {
        return;
      }

      // The family name comes from the first ProductDefinition root. Without one, nothing is
      // merged.
      string productFamilyName =
        productDefinitionGraph.GetRootNodesOfType<ProductDefinition>().FirstOrDefault()?.ProductFamily.ToString();

      if (string.IsNullOrEmpty(productFamilyName))
      {
        return;
      }

      // The group name is used as the product-type id when loading the definition to merge in.
      IProductDefinitionGraph otherProductDefinitionGraph = DeserializeProductDefinitionGraph(productFamilyName, ProductLevels.ProductType, group.Name);

      // The merge takes the nodes of the expanded product-type graph into the current graph,
      // except the kinds excluded by the predicate.
      MergeTool.MergeNodes(productDefinitionGraph, otherProductDefinitionGraph, (n) => n is InputElement 
                                                                            and not Article 
                                                                            and not ConditionedAction 
                                                                            and not LogicalOperator 
                                                                            and not Expression);
                                                                         // ^
                                                                         // | Merge all nodes except for these listed ones:
                                                                         //    | - Articles can have multiple similar copies where one of them has the semantic meaning of being added into the order if selected, which must be kept intact
                                                                         //       - Example: MG5: "ICM4PXXXX" == X for redundant power supply
                                                                         //    | - Logical operators and expressions are only referenced by conditioned actions, and are thus not needed

      otherProductDefinitionGraph.Replace(productDefinitionGraph);
      // After merging, the shared processor's mapping mode is reset. It then re-evaluates the
      // whole graph (null input) and is reset again, so the newly merged nodes take part in the
      // rules and no merge-time state remains.
      _conditionedActionProcessor.ResetCurrentMappingMode();
      _conditionedActionProcessor.Process(null);
      _conditionedActionProcessor.Reset();
    }

    /// <summary>
    /// Gets the assistant.
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <returns>IProductDefinitionGraph.</returns>
    private IBusinessObject GetAssistant(IXGraph productDefinitionGraph)
    {
      if (!(productDefinitionGraph is IProductDefinitionGraph input))
      {
        throw new InvalidCastException("IXGraph could not cast to IProductDefinitionGraph");
      }

      return input.GetGroupsFromParent(input.GetProductDefinition())
                  .FirstOrDefault(group => group.Name == "Assistant");
    }

    /// <summary>
    /// Gets the name of the family from the business object.
    /// </summary>
    /// <param name="businessObject">The business object.</param>
    /// <returns>System.String.</returns>
    private string GetFamilyNameFromBusinessObject(IBusinessObject businessObject)
    {
      string family = string.Empty;

      if (businessObject is IProduct product)
      {
        string productType = product.ProductType;

        // Every Dalrilin product type maps to the single family "Dalrilin". For a "Software" family
        // the product type itself serves as the family name, matching the file layout used in
        // DeserializeProductDefinitionGraph.
        if (DeviceTypes.Dalrilin.All.Contains(productType))
        {
          return "Dalrilin";
        }
        else
        {
          DeviceFamily productFamily = _productService.GetDeviceFamily(productType);

          return (productFamily.Name == "Software") ? productType : productFamily.Name;
        }
      }

      if (businessObject is IProductFamily)
      {
        return businessObject.Name;
      }

      if (businessObject is IProductType type)
      {
        return _productService.GetDeviceFamily(type.ProductType).Name;
      }

      // Objects of any other kind yield an empty string, which makes the graph getters return
      // null.
      if (businessObject is not CatalogItem catalogItem)
      {
        return family;
      }

      // For Filter catalog items, the family comes from the item's "DataSource" property, not from
      // a device family.
      if (catalogItem.CatalogItemType == "Filter")
      {
        return _productService.GetPropertyValueById(catalogItem.Id, "DataSource").AsString();
      }

      DeviceFamily deviceFamily = catalogItem.TryGetDeviceFamily();

      // Other catalog items return the device family Id, while the branches above return names. A
      // catalog item without a family returns null.
      return deviceFamily?.Id;
    }

    /// <summary>
    /// Gets the graph for family.
    /// </summary>
    /// <param name="productFamily">The product family.</param>
    /// <param name="productType">Type of the product.</param>
    /// <param name="familyGraphPathValues">The family graph path values.</param>
    /// <param name="processor">The processor.</param>
    /// <returns>IProductDefinitionGraph.</returns>
    private IProductDefinitionGraph GetGraphForFamily(string productFamily, string productType,
                                                      IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> familyGraphPathValues,
                                                      out ConditionedActionProcessor processor)
    {
      IProductDefinitionGraph productDefinitionGraph = DeserializeProductDefinitionGraph(productFamily,
                                                                                         ProductLevels.ProductType,
                                                                                         productType);

      var familyGraphPathValuesNew = familyGraphPathValues.Select(familyGraphPathValue => new KeyValuePair<string, IScalarTypeDictionary<string, object>>(familyGraphPathValue.Key, familyGraphPathValue.Value)).ToList();

      processor = new ConditionedActionProcessor(productDefinitionGraph, _productService);

      SetProductDefinitionGraphValues(productDefinitionGraph, familyGraphPathValuesNew, processor);
      processor.Process(null);

      return productDefinitionGraph;
    }

    /// <summary>
    /// Gets the graph path edge from business object.
    /// </summary>
    /// <param name="businessObject">The business object.</param>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <returns>IdentifiableAssociation.</returns>
    private static IdentifiableAssociation GetGraphPathEdgeFromBusinessObject(IBusinessObject businessObject, ISolutionGraph solutionGraph)
    {
      if (!(businessObject is Device device))
      {
        return null;
      }

      // Only the association whose source and target are both this device holds the saved values.
      return solutionGraph.GetOutgoingAssociations(device)
                          .FirstOrDefault(a => a.Source as Device == device && a.Target as Device == device);
    }

    /// <summary>
    /// Gets the graph path values.
    /// </summary>
    /// <param name="association">The association.</param>
    /// <returns>IEnumerable&lt;KeyValuePair&lt;System.String, IScalarTypeDictionary&lt;System.String, System.Object&gt;&gt;&gt;.</returns>
    private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValues(IdentifiableAssociation association)
    {
      return association.GetGraphPathProperties();
    }

    /// <summary>
    /// Gets the graph path values.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="processor">The processor.</param>
    /// <returns>IEnumerable&lt;KeyValuePair&lt;System.String, IScalarTypeDictionary&lt;System.String, System.Object&gt;&gt;&gt;.</returns>
    /// <exception cref="System.ArgumentNullException">graph</exception>
    private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValues(IXGraph graph, ConditionedActionProcessor processor)
    {
      if (!(graph is IProductDefinitionGraph input))
      {
        throw new ArgumentNullException(nameof(graph));
      }

      return GraphPathValueHelper.GetGraphPathValues(new ProcessableGraph(input, processor));
    }

    /// <summary>
    /// Gets the graph path values for product type.
    /// </summary>
    /// <param name="productTypeDefinitionGraph">The product type definition graph.</param>
    /// <param name="familyGraphPathValues">The family graph path values.</param>
    /// <param name="index">An optional index in case of templates.</param>
    /// <returns>IEnumerable&lt;KeyValuePair&lt;System.String, IScalarTypeDictionary&lt;System.String, System.Object&gt;&gt;&gt;.</returns>
    private IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValuesForProductType(
        IProductDefinitionGraph productTypeDefinitionGraph,
        IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> familyGraphPathValues, int? index)
    {
      // The values are copied into a new list of pairs. The dictionary values are passed on as
      // they are, not copied.
      var familyGraphPathValuesNew = familyGraphPathValues.Select(familyGraphPathValue => new KeyValuePair<string, IScalarTypeDictionary<string, object>>(familyGraphPathValue.Key, familyGraphPathValue.Value)).ToList();

      var processor = new ConditionedActionProcessor(productTypeDefinitionGraph, _productService);
      // Set-and-process runs twice on purpose. Values whose targets only appear or activate after
      // the first processing pass are applied on the second.
      SetProductDefinitionGraphValues(productTypeDefinitionGraph, familyGraphPathValuesNew, processor);
      processor.Process(null);
      SetProductDefinitionGraphValues(productTypeDefinitionGraph, familyGraphPathValuesNew, processor);
      processor.Process(null);
      // The level is raised to Product before the final pass. Mapping, count and device modes then
      // run with the template index, so template instances are resolved per device.
      productTypeDefinitionGraph.ProductLevel = ProductLevels.Product;
      processor.Process(null, out _, MappingMode.Family | MappingMode.MappingSource | MappingMode.MappingTarget | MappingMode.MappintItSelf, index);

      return GetGraphPathValues(productTypeDefinitionGraph, processor);
    }

    /// <summary>
    /// Gets the parent of a valid type of an specific Item
    /// </summary>
    /// <param name="graph">The graph to search</param>
    /// <param name="child">The child to search for parent</param>
    /// <param name="predicate">If the parent is valid for return</param>
    /// <returns>Group parent if exists otherwise null.</returns>
    private static Group GetParent(IProductDefinitionGraph graph, Group child, Func<Group, bool> predicate)
    {
      ArgumentNullException.ThrowIfNull(child);
      // Breadth-first over incoming nodes gives the nearest matching ancestor first.
      return Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(graph, child, null).OfType<Group>().Where(predicate).FirstOrDefault();
    }

    /// <summary>
    /// Gets recursively. If predicate not given gets all parents if they are a group.
    /// </summary>
    /// <param name="graph">The graph to search</param>
    /// <param name="child">The child to search for parent</param>
    /// <param name="predicate">If the parent is valid for return</param>
    /// <returns>IEnumerable parent if exists otherwise empty.</returns>
    private static IEnumerable<Group> GetParents(IProductDefinitionGraph graph, Group child, Func<Group, bool> predicate = null)
    {
      ArgumentNullException.ThrowIfNull(child);

      predicate ??= (g) => true;

      // The result is lazy. Each enumeration searches the graph again.
      return Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(graph, child, null).OfType<Group>().Where(predicate);
    }

    /// <summary>
    /// Gets the performance selection option from list option.
    /// Performance options equate to tiers (e.g. "Basic", "Standard", "Comfort", ...).
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <param name="listOption">The list option.</param>
    /// <param name="optionValueKey">The option value key.</param>
    /// <returns>IEnumerable&lt;IBusinessObject&gt;.</returns>
    private static IEnumerable<IBusinessObject> GetPerformanceSelectionOptionFromListOption(IProductDefinitionGraph productDefinitionGraph, OptionList listOption, string optionValueKey)
    {

      var performanceOption = new ListOption(listOption.TextId)
      {
        Name = listOption.Name,
        ValueList = productDefinitionGraph.GetOptionValues(listOption).OrderBy(olv => olv.Sorting).Select(olv => new KeyValuePair<string, object>(MutilatedTextId(olv, listOption.TextId), olv.Name)).ToList()
      };

      performanceOption.AddProperty("AssistantValueKey", optionValueKey);

      return new[] { performanceOption };
    }

    /// <summary>
    /// Gets the plain selection option from list option.
    /// Plain options equate to a list of a variable number of boolean options to choose from (e.g. "USB", "Ethernet", "Bluetooth", ...).
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <param name="listOption">The list option.</param>
    /// <param name="optionValueKey">The option value key.</param>
    /// <returns>IEnumerable&lt;IBusinessObject&gt;.</returns>
    private static IEnumerable<IBusinessObject> GetPlainSelectionOptionFromListOption(IProductDefinitionGraph productDefinitionGraph, OptionList listOption, string optionValueKey)
    {
      // One boolean entry is made per list value. All entries share the same AssistantValueKey, so
      // they write to one graph path value.
      var plainOptions = productDefinitionGraph.GetOptionListValuesFromOption(listOption).Select(olv => new BooleanOption(olv.TextId, string.Empty, string.Empty) { Name = olv.Name }).ToList();
      plainOptions.ForEach(so => so.AddProperty("AssistantValueKey", optionValueKey));

      return plainOptions;
    }

    /// <summary>
    /// Gets the product definition graph.
    /// </summary>
    /// <param name="productLevel">The product level.</param>
    /// <param name="productFamilyName">Name of the product family.</param>
    /// <param name="productTypeName">Name of the product type.</param>
    /// <param name="graphPathValues">The graph path values.</param>
    /// <param name="restoreError">True if state could not be restored complete.</param>
    /// <returns>IProductDefinitionGraph.</returns>
    private IProductDefinitionGraph GetProductDefinitionGraph(ProductLevels productLevel, string productFamilyName, string productTypeName, IList<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues, out bool restoreError)
    {
      restoreError = false;

      if (string.IsNullOrEmpty(productTypeName) || string.IsNullOrEmpty(productFamilyName) || (null == graphPathValues))
      {
        return null;
      }

      IProductDefinitionGraph productDefinitionGraph = DeserializeProductDefinitionGraph(productFamilyName,
                                                                                         productLevel,
                                                                                         productTypeName);

      if (null == productDefinitionGraph)
      {
        return null;
      }

      // Defaults are written before the saved values. Options missing from the saved set therefore
      // end up at their defaults, not at file state.
      ProcessorValueHelper.SetDefaultValues(productDefinitionGraph);
      // At this point the old shared processor, possibly null, is passed in, before it is reset
      // and replaced below.
      SetProductDefinitionGraphValues(productDefinitionGraph, graphPathValues, _conditionedActionProcessor);
      _conditionedActionProcessor?.Reset();
      // The shared processor now belongs to this graph. Later EditOption, UpdateSelectedOptions
      // and graph-path lookups run against it.
      _conditionedActionProcessor = new ConditionedActionProcessor(productDefinitionGraph, _productService);
      _conditionedActionProcessor.Process(null);

      // Values are set a second time after the first processing pass, so options enabled by rules
      // can take their saved values. The error flag comes only from this second set.
      restoreError = SetValuesAndProcess(_conditionedActionProcessor, productDefinitionGraph, graphPathValues);

      // Workaround to ensure that PDG state is reflected in final configured order (kind of "finishes" PDG mapping).
      // This is just like calling "wizard.GetDeviceArticles(productDefinitionGraph, out _ )", which we cannot do here
      // since that constructs a new PDG.
      UpdateGroupCompletionState(productDefinitionGraph);


      return productDefinitionGraph;
    }

    public void InitializeConditionedActions(IProductDefinitionGraph graph)
    {
      // The processor is created only once, and only for a non-null graph. An existing processor
      // is kept even for a different graph.
      if (_conditionedActionProcessor == null && graph != null)
      {
        _conditionedActionProcessor = new ConditionedActionProcessor(graph, _productService);
      }
    }

    /// <summary>
    /// Gets the product definition graph for mapping.
    /// </summary>
    /// <param name="productLevel">The product level.</param>
    /// <param name="productFamilyName">Name of the product family.</param>
    /// <param name="productTypeName">Name of the product type.</param>
    /// <param name="graphPathValues">The graph path values.</param>
    /// <param name="processor">The processor.</param>
    /// <param name="restoreError">True if state could not be restored complete.</param>
    /// <returns>IProductDefinitionGraph.</returns>
    private IProductDefinitionGraph GetProductDefinitionGraphForMapping(ProductLevels productLevel, string productFamilyName, string productTypeName, IList<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues, out ConditionedActionProcessor processor, out bool restoreError)
    {
      processor = null;
      restoreError = false;

      if (string.IsNullOrEmpty(productTypeName) || string.IsNullOrEmpty(productFamilyName) || (null == graphPathValues))
      {
        return null;
      }

      IProductDefinitionGraph productDefinitionGraph = DeserializeProductDefinitionGraph(productFamilyName,
                                                                                         productLevel,
                                                                                         productTypeName);

      if (null == productDefinitionGraph)
      {
        return null;
      }

      ProcessorValueHelper.SetDefaultValues(productDefinitionGraph);
      // Unlike GetProductDefinitionGraph, this builds its own processor. The shared
      // _conditionedActionProcessor is left untouched, which allows one graph per created device.
      processor = new ConditionedActionProcessor(productDefinitionGraph, _productService);
      SetProductDefinitionGraphValues(productDefinitionGraph, graphPathValues, processor);
      // Reset runs before the first Process, so the processor starts from a clean internal state
      // after values are set.
      processor.Reset();
      processor.Process(null);

      restoreError = SetValuesAndProcess(processor, productDefinitionGraph, graphPathValues);

      // Workaround to ensure that PDG state is reflected in final configured order (kind of "finishes" PDG mapping).
      // This is just like calling "wizard.GetDeviceArticles(productDefinitionGraph, out _ )", which we cannot do here
      // since that constructs a new PDG.
      UpdateGroupCompletionState(productDefinitionGraph);

      return productDefinitionGraph;
    }

    /// <summary>
    /// Similar to GetProductDefinitionGraph but creates a new processor.
    /// </summary>
    private ProcessableGraph GetProductDefinitionGraphWithNewProcessor(ProductLevels productLevel, string productFamilyName, string productTypeName, IList<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues, out bool restoreError)
    {
      restoreError = false;

      if (string.IsNullOrEmpty(productTypeName) || string.IsNullOrEmpty(productFamilyName) || (null == graphPathValues))
      {
        return null;
      }

      IProductDefinitionGraph productDefinitionGraph = DeserializeProductDefinitionGraph(productFamilyName, productLevel, productTypeName);

      if (productDefinitionGraph == null)
      {
        return null;
      }

      ProcessorValueHelper.SetDefaultValues(productDefinitionGraph);
      // A private processor keeps repeated loads from adding nodes to the shared processor's modes
      // more than once.
      ConditionedActionProcessor processor = new ConditionedActionProcessor(productDefinitionGraph, _productService);
      SetProductDefinitionGraphValues(productDefinitionGraph, graphPathValues, processor);
      processor.Process(null);

      restoreError = SetValuesAndProcess(processor, productDefinitionGraph, graphPathValues);

      return new ProcessableGraph(productDefinitionGraph, processor);
    }

    /// <summary>
    /// Gets the product level from business object.
    /// </summary>
    /// <param name="businessObject">The business object.</param>
    /// <returns>ProductLevels.</returns>
    private static ProductLevels GetProductLevelFromBusinessObject(IBusinessObject businessObject)
    {
      switch (businessObject)
      {
        case IProduct:
        case IProductType:
          return ProductLevels.ProductType;
        case IProductFamily:
          return ProductLevels.Family;
        case Group:
          return ProductLevels.ProductType;
        case CatalogItem item:
          // Catalog items marked "Family" load at family level. Every other source loads at
          // product-type level, as products, types and groups do.
          return item.Source == "Family" ? ProductLevels.Family : ProductLevels.ProductType;
      }

      // Unrecognized objects default to family level.
      return ProductLevels.Family;
    }

    /// <summary>
    /// Gets the product type.
    /// </summary>
    /// <param name="inputElement">The input element.</param>
    /// <returns>Group.</returns>
    private static Group GetProductType(InputElement inputElement)
    {
      if ((null == inputElement) || (inputElement is ProductDefinition))
      {
        return null;
      }

      // Recursion walks the first incoming edge upward and stops at the first product-type group.
      // It returns null when it reaches the ProductDefinition or a node without a parent.
      if ((null != inputElement as Group) && ((Group) inputElement).ProductType)
      {
        return (Group) inputElement;
      }

      IXEdge edge = inputElement.GetIncomingEdges().FirstOrDefault();

      if (edge == null)
      {
        return null;
      }

      return GetProductType(edge.Source as InputElement);
    }

    /// <summary>
    /// Gets the name of the product type from the business object.
    /// </summary>
    /// <param name="businessObject">The business object.</param>
    /// <returns>System.String.</returns>
    private static string GetProductTypeNameFromBusinessObject(IBusinessObject businessObject)
    {
      string productTypeName = string.Empty;

      switch (businessObject)
      {
        case IProduct product:
          productTypeName = product.ProductType;
          break;
        case IProductFamily:
          productTypeName = businessObject.Name;
          break;
        case Group group:
          productTypeName = group.Name;
          break;
        case IProductType type:
          productTypeName = type.ProductType;
          break;
        case CatalogItem item:
        {
          DeviceFamily deviceFamily = item.TryGetDeviceFamily();
          productTypeName = deviceFamily?.Name;
          break;
        }
      }

      return productTypeName;
    }

    /// <summary>
    /// Gets the selection option from bool option.
    /// </summary>
    /// <param name="optionBool">The option bool.</param>
    /// <param name="optionValueKey">The option value key.</param>
    /// <returns>IEnumerable&lt;IBusinessObject&gt;.</returns>
    /// <exception cref="System.ArgumentException"></exception>
    private IEnumerable<IBusinessObject> GetSelectionOptionFromBoolOption(OptionBool optionBool, string optionValueKey)
    {
      // Only performance bool options are supported. Any other bool option throws.
      if (!optionBool.IsPerformanceOption())
      {
        throw new ArgumentException($"Option type not yet supported as plain option: {optionBool.GetType()}");
      }
      var booleanOption = new BooleanOption(optionBool.TextId, string.Empty, string.Empty) { Name = optionBool.Name };
      booleanOption.AddProperty("AssistantValueKey", optionValueKey);

      return new[] { booleanOption };
    }

    /// <summary>
    /// Gets the selection option from list option.
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <param name="listOption">The list option.</param>
    /// <param name="optionValueKey">The option value key.</param>
    /// <returns>IEnumerable&lt;IBusinessObject&gt;.</returns>
    private static IEnumerable<IBusinessObject> GetSelectionOptionFromListOption(IProductDefinitionGraph productDefinitionGraph, OptionList listOption, string optionValueKey)
    {
      if (listOption.IsPerformanceOption())
      {
        return GetPerformanceSelectionOptionFromListOption(productDefinitionGraph, listOption, optionValueKey);
      }

      return GetPlainSelectionOptionFromListOption(productDefinitionGraph, listOption, optionValueKey);
    }

    /// <summary>
    /// Gets the selection option from number option.
    /// </summary>
    /// <param name="numberOption">The number option.</param>
    /// <param name="optionValueKey">The option value key.</param>
    /// <returns>IEnumerable&lt;IBusinessObject&gt;.</returns>
    private IEnumerable<IBusinessObject> GetSelectionOptionFromNumberOption(OptionNumber numberOption, string optionValueKey)
    {
      var spinnerOption = new SpinnerOption(numberOption.TextId)
      {
        Name = numberOption.Name
      };

      spinnerOption.Max = numberOption.MaxValue.ToString(CultureInfo.InvariantCulture);
      spinnerOption.Min = numberOption.MinValue.ToString(CultureInfo.InvariantCulture);
      // Value starts empty, so the spinner shows no preselection. Bounds and step use invariant
      // culture, so "0.5" is never rendered as "0,5".
      spinnerOption.Value = null;
      spinnerOption.StepSize = numberOption.DefaultStepSize.ToString(CultureInfo.InvariantCulture);

      spinnerOption.AddProperty("AssistantValueKey", optionValueKey);

      return new[] { spinnerOption };
    }

    /// <summary>
    /// Determines whether [is configuration incomplete].
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="target">The target.</param>
    /// <returns>True if the configuration is incomplete.</returns>
    private bool IsConfigurationIncomplete(IProductDefinitionGraph graph, IBusinessObject target)
    {
      Group startGroup = GetStartGroup(graph, target) as Group;

      return IsIncomplete(graph, startGroup);
    }

    /// <summary>
    /// Determines whether the specified graph is incomplete.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="startGroup">The start group.</param>
    /// <returns>True if the configuration is incomplete.</returns>
    private static bool IsIncomplete(IProductDefinitionGraph graph, Group startGroup)
    {
      // No start group means nothing to check, so the configuration counts as complete.
      if (null == startGroup)
      {
        return false;
      }

      // The start group itself counts as incomplete regardless of visibility. Descendant groups
      // count only when active, visible and under a visible parent.
      if (startGroup.Status == CompletionState.incomplete)
      {
        return true;
      }

      return graph.GetGroupsRecursive(startGroup)
        .Where(group => (group.Status == CompletionState.incomplete) && group.Active && group.Visible)
        .Any(incompleteGroup => ProductDefinitionGraphHelper.IsParentVisible(graph, incompleteGroup));
    }

    /// <summary>
    /// Mutilateds the text identifier.
    /// </summary>
    /// <param name="olv">The olv.</param>
    /// <param name="textId">The text identifier.</param>
    /// <returns>System.String.</returns>
    private static string MutilatedTextId(OptionValue olv, string textId)
    {
      // Removes "<textId>." from the value's text id wherever it occurs. For example, "Perf.Basic"
      // with textId "Perf" gives "Basic".
      return olv.TextId.Replace(textId + ".", "");
    }

    /// <summary>
    /// Converts the option to a selection option, which is required by the assistant service task.
    /// </summary>
    /// <param name="option">The option.</param>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <param name="optionValueKeyForGroup">The option value key for group.</param>
    /// <returns>IEnumerable&lt;IBusinessObject&gt;.</returns>
    /// <exception cref="System.ArgumentException">
    /// Option type not supported
    /// </exception>
    private IEnumerable<IBusinessObject> OptionToSelectionOption(Option option, IProductDefinitionGraph productDefinitionGraph, string optionValueKeyForGroup)
    {
      // The value key saved in so.AssistantValueKey will be used to save the value of the selection option to the graph path value.
      var optionValueKey = optionValueKeyForGroup + "." + IpcAssistantPropertiesHelper.CompressedName(option.Name);

      switch (option)
      {
        case OptionList listOption:
          return GetSelectionOptionFromListOption(productDefinitionGraph, listOption, optionValueKey);
        case OptionNumber numberOption:
          return GetSelectionOptionFromNumberOption(numberOption, optionValueKey);
        case OptionBool boolOption:
          return GetSelectionOptionFromBoolOption(boolOption, optionValueKey);
      }

      throw new ArgumentException("Option type not supported: " + option.GetType());
    }

    /// <summary>
    /// Refreshes the state of the group completion.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="group">The group.</param>
    private void RefreshGroupCompletionState(IXGraph graph, IBusinessObject group)
    {
      if (!(group is Group inputElement))
      {
        return;
      }

      // Completion is refreshed from the parent group so that siblings and the parent reflect the
      // change.
      Group parentGroup = graph.GetParent<Group>(inputElement) ?? inputElement;

      (graph as IProductDefinitionGraph).UpdateGroupCompletionState(parentGroup);
    }

    /// <summary>
    /// Sets the product definition graph values.
    /// </summary>
    /// <param name="graph">The product definition graph.</param>
    /// <param name="graphPathValues">The graph path values.</param>
    /// <returns><c>true</c> if values were set completely, <c>false</c> otherwise</returns>
    public bool SetProductDefinitionGraphValues(IProductDefinitionGraph graph,
                                                IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues)
    {
      // Uses the shared processor, so it must not be called before a graph has set or initialized
      // it.
      return SetValuesAndProcess(_conditionedActionProcessor, graph, graphPathValues);
    }

    /// <summary>
    /// Sets the product definition graph values.
    /// </summary>
    /// <param name="graph">The product definition graph.</param>
    /// <param name="graphPathValues">The graph path values.</param>
    /// <param name="processor">The processor.</param>
    /// <returns><c>true</c> if values were set completely, <c>false</c> otherwise</returns>
    private bool SetProductDefinitionGraphValues(IProductDefinitionGraph graph,
                                                 IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues,
                                                 ConditionedActionProcessor processor)
    {
      return GraphPathValueHelper.SetProductDefinitionGraphValues(graph, graphPathValues, processor);
    }

    /// <summary>
    /// Sets the values from a variable number of graph path keys to a product definition graph object using the processor.
    /// </summary>
    /// <param name="processor">The processor.</param>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <param name="graphPathValuesList">The graph path values list with the values to be set for the keys in the graph path.</param>
    /// <returns><c>true</c> if values were set completely, <c>false</c> otherwise</returns>
    private bool SetValuesAndProcess(ConditionedActionProcessor processor, IProductDefinitionGraph productDefinitionGraph, IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValuesList)
    {
      bool valuesSetCorrectly = SetProductDefinitionGraphValues(productDefinitionGraph, graphPathValuesList, processor);
      // A full processing pass follows every set, so rule effects are visible before the result is
      // returned.
      processor.Process(null);

      return valuesSetCorrectly;
    }

    /// <summary>
    /// Tries to clean articles and set groups to incomplete expect the last modified group.
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <param name="metaInfo">The meta information.</param>
    /// <returns><c>true</c> if successfully, <c>false</c> otherwise.</returns>
    /// <exception cref="ArgumentNullException">productDefinitionGraph</exception>
    /// <exception cref="ArgumentNullException">metaInfo.Option</exception>
    /// <exception cref="Exception">current product definition graph has no root element of type 'ProductDefinition'.</exception>
    /// <exception cref="Exception">option not set!</exception>
    private bool TryCleanProductDefinitionGraph(IProductDefinitionGraph productDefinitionGraph, SetOptionMetaInfo metaInfo)
    {
      ArgumentNullException.ThrowIfNull(productDefinitionGraph);
      ArgumentNullException.ThrowIfNull(metaInfo.Option);

      Group group = productDefinitionGraph.GetGroup(metaInfo.Option);
      var parent = GetParents(productDefinitionGraph, group, (group) => group.IsAssistentType);
      // Edits made inside an assistant group, or below one, never trigger the rebuild.
      if (parent == null || parent.Any() || group.IsAssistentType
      /* IPC-Variant edits shall be monitored as well except Assistent("IPC-Assistent") group*/)
      {
        return false;
      }

      // The rebuild applies only when the currently selected product type is itself an assistant
      // type and is visible or active.
      Group currentProductType = productDefinitionGraph.GetSelectedProductType();
      
      if (currentProductType == null)
      {
        return false;
      }

      if (!currentProductType.IsAssistentType)
      {
        return false;
      }

      if (!currentProductType.Visible && !currentProductType.Active)
      {
        return false;
      }

      ProductDefinition productDefinition = productDefinitionGraph.GetProductDefinition();
      if (null == productDefinition)
      {
        throw new Exception("current product definition graph has no root element of type 'ProductDefinition'.");
      }

      // Deserialize original product definition graph state and set modified graph path values
      IProductDefinitionGraph clonePdg = DeserializeProductDefinitionGraph(productDefinition.ProductFamily.ToString(), ProductLevels.Family,
                                                                   productDefinition.ProductFamily.ToString());

      // The new value is applied to the live graph first. The graph path values read on the next
      // line therefore already include this edit.
      ProcessorValueHelper.SetOptionValue(productDefinitionGraph, metaInfo.Option, metaInfo.NewValue, metaInfo.OptionValue, metaInfo.Count, true);
      // Only the user's values are carried over into the clean graph. Derived state in the live
      // graph is dropped.
      SetProductDefinitionGraphValues(clonePdg, GetGraphPathValues(productDefinitionGraph, _conditionedActionProcessor), _conditionedActionProcessor);
      
      // Replace transfers the clone's content into the graph the caller holds, so outside
      // references to the graph object stay valid, while node objects do not.
      clonePdg.Replace(productDefinitionGraph);

      if (null == metaInfo.Option)
      {
        throw new Exception("option not set!");
      }

      // The old option instance belongs to the replaced content, so the option is looked up again
      // by Id in the clone. If the Id is missing there, Option becomes null.
      metaInfo.Option = clonePdg.GetInputElement(metaInfo.Option.Id) as Option;

      if (null != metaInfo.OptionValue)
      {
        // The option value is remapped by Id in the same way, so the processor receives nodes of
        // the new graph.
        metaInfo.OptionValue = clonePdg.GetInputElement(metaInfo.OptionValue.Id) as OptionValue;
      }
      return true;
    }

    /// <summary>
    /// Updates the state of the group completion.
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    private static void UpdateGroupCompletionState(IProductDefinitionGraph productDefinitionGraph)
    {
      ProductDefinition productDefinition = productDefinitionGraph.GetProductDefinition();

      // Only the top-level groups are updated directly. Descendants depend on what
      // UpdateGroupCompletionState does per group.
      foreach (Group group in productDefinitionGraph.GetGroupsFromParent(productDefinition))
      {
        productDefinitionGraph.UpdateGroupCompletionState(group);
      }
    }

    #endregion

    #region IConfigurationWizardService

    /// <summary>
    /// Gets the name of the application.
    /// </summary>
    /// <value>The name of the application.</value>
    public string ApplicationName => "ConfigurationWizard";

    /// <summary>
    /// Converts to boolean enum.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>NullableBoolValues.</returns>
    public NullableBoolValues ConvertToBooleanEnum(object value)
    {
      // Any value whose text is not "true" or "false", ignoring case, becomes Null.
      if (null == value || !bool.TryParse(value.ToString(), out var boolean))
      {
        return NullableBoolValues.Null;
      }

      return boolean ? NullableBoolValues.True : NullableBoolValues.False;
    }

    /// <summary>
    /// Converts to nullable boolean.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>System.Nullable&lt;System.Boolean&gt;.</returns>
    /// <exception cref="System.ArgumentException">
    /// value must be of type NullableBoolValues.
    /// or
    /// Unsupported NullableBoolValues enum value.
    /// </exception>
    public bool? ConvertToNullableBoolean(object value)
    {
      if (!(value is NullableBoolValues))
      {
        throw new ArgumentException($"{nameof(value)} must be of type NullableBoolValues.");
      }

      // Values outside the three defined members throw, even if cast from an int.
      return (NullableBoolValues) value switch
             {
               NullableBoolValues.True => true,
               NullableBoolValues.False => false,
               NullableBoolValues.Null => null,

               _ => throw new ArgumentException("Unsupported NullableBoolValues enum value."),
             };
    }

    /// <summary>
    /// Creates the article.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="articles">The articles.</param>
    /// <param name="target">The target.</param>
    /// <exception cref="System.ArgumentNullException">
    /// graph
    /// or
    /// target
    /// </exception>
    public void CreateArticle(IXGraph graph, IEnumerable<IArticle> articles, IBusinessObject target)
    {
      if (!(graph is IProductDefinitionGraph))
        throw new ArgumentNullException(nameof(graph));
      if (!(target is Device))
        throw new ArgumentNullException(nameof(target));

      var pdg = (IProductDefinitionGraph)graph;
      // The articles are materialized once, so a lazy source is not re-enumerated. Null means an
      // empty order.
      articles = articles != null ? articles.ToList() : new List<IArticle>();

      var command = new UpdateConfigurationWizardArticlesCommand
      {
        Device = (Device)target,
        Mlfbs = articles.Select(article => Tuple.Create(article.Mlfb, 1)),
        GraphPathValues = GetGraphPathValuesFromGraph(pdg),
        IsIncomplete = IsConfigurationIncomplete(pdg, target)
      };

      command.Execute(null);
    }

    /// <summary>
    /// Creates the article and product type.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="businessObject">The business object.</param>
    /// <param name="articles">The articles.</param>
    /// <param name="target">The target.</param>
    /// <exception cref="System.ArgumentNullException">
    /// graph
    /// or
    /// businessObject
    /// or
    /// target
    /// </exception>
    /// <exception cref="ConfigurationWizardServiceException"></exception>
    /// <exception cref="ConfigurationWizardServiceException">
    /// rootElement is not root element
    /// </exception>
    public void CreateProductTypeWithArticles(IXGraph graph, IBusinessObject businessObject, IEnumerable<IArticle> articles, IBusinessObject target)
    {
      if (!(graph is IProductDefinitionGraph))
      {
        throw new ArgumentNullException(nameof(graph));
      }

      var pdg = (IProductDefinitionGraph)graph;

      if (!(businessObject is Group))
      {
        throw new ArgumentNullException(nameof(businessObject));
      }

      ArgumentNullException.ThrowIfNull(target);

      ProductDefinition rootElement = pdg.GetProductDefinition();

      // The ProductDefinition must be a root of this graph, because its ProductFamily names the
      // family used for every later deserialization.
      if (!graph.IsRootNode(rootElement))
      {
        throw new ConfigurationWizardServiceException("rootElement is not root element");
      }

      var family = new DeviceFamily(rootElement.ProductFamily.ToString());

      // Target must be the project, not a device. Both the command target and the created devices
      // depend on it.
      if (!(target is Project project))
      {
        throw new ConfigurationWizardServiceException("current project could not be found");
      }

      // Walks up from the given group to the nearest product-type group. A null result would fail
      // at the property lookup on the next line.
      Group productType = GetProductType((Group) businessObject);

      // WizardCreationMode selects the creation path. "PluggedModules" adds articles into devices.
      // An empty value or "ConfigurationWithArticles" creates devices with graph path values. Any
      // other value is rejected.
      ValueWithUnit wizardCreationModeValue = _productService.GetPropertyValueById(productType.Name, "WizardCreationMode");
      string wizardCreationMode = wizardCreationModeValue.AsString();
      if (wizardCreationMode == "PluggedModules")
      {
        // "SiplusRic" gets its own path, which orders only the first article. Every other
        // plugged-module type goes through the telecontrol path.
        if (productType.Name == "SiplusRic")
        {
          CreateSiplusRicArticles(pdg, project, productType);
        }
        else
        {
          CreateTelecontrolArticles(pdg, project, productType);
        }
      }
      else if (!string.IsNullOrEmpty(wizardCreationMode) && wizardCreationMode != "ConfigurationWithArticles")
      {
        throw new ConfigurationWizardServiceException("WizardCreationMode unsupported or undefined.");
      }
      else
      {
        // The try/finally guarantees the waiting pop-up is stopped even when the command or a
        // deserialization throws.
        try
        {
          string title = GetLocaleText(DialogTextCreateDevicesTitle,TextTypes.Text);
          string text = GetLocaleText(DialogTextCreateDevicesText, TextTypes.Text);
          _infoWaitingPopUpService.StartWaitingPopUp(title, text);

          // For the detection of the ProductTypeInformations we do need the "root element" product type group, because Siplus and IndustrialEdge and may others supported by this method sets these information here.
          // So depending on the PDG, the businessObject can be the ProductType group which contains the ProductTypeInformations or one of the child elements.
          // If it is a the root element all good, we use the given businessObject, if not we have take one child containing ProductTypeInformations.
          // The BusinessObject != ProductType ist the case in the Configuration wizard when user selects the Filter in the Journey list.
          Group currentProductTypeToCreateDevicesFor = businessObject as Group;
          Group realProductTypeToCreateDevicesFor = null;

          // A Filter selection or an assistant group is not the group that carries
          // ProductTypeInformations. The product types of the whole graph are searched instead.
          // The first type with informations supplies the device data, and the first mapping type,
          // if any, supplies the name used to deserialize clones.
          if (!currentProductTypeToCreateDevicesFor.ProductType || currentProductTypeToCreateDevicesFor.IsAssistentType)
          {
            var allPTypes = pdg.GetAllProductTypes().ToList();
            // The product type with information
            currentProductTypeToCreateDevicesFor = allPTypes.FirstOrDefault(pType => pType.ProductTypeInformations.Count > 0);
            // The IPC edge product type with or without information
            realProductTypeToCreateDevicesFor = allPTypes.FirstOrDefault(pType => pType.IsMapping);
          }

          // This check runs after the fallback search, so it covers both a non-product-type
          // argument and a graph in which no product type has informations.
          if (null == currentProductTypeToCreateDevicesFor || !currentProductTypeToCreateDevicesFor.ProductType)
          {
            throw new ConfigurationWizardServiceException("group is no product type group.");
          }

          // The mapping type's name wins when one exists. It is used for the clone and family
          // deserialization, while DeviceType and per-device mapping keep using the
          // informations-bearing type.
          var productTypeString = currentProductTypeToCreateDevicesFor.Name;
          if (realProductTypeToCreateDevicesFor != null)
            productTypeString = realProductTypeToCreateDevicesFor.Name;

          var command = new CreateDevicesWithGraphPathValuesCommand
          {
            Target = target as Project,
            DeviceType = currentProductTypeToCreateDevicesFor.Name
          };

          // The values come from the wizard graph through the shared processor. They are
          // materialized once and reused for every device below.
          var graphPathValues = GetGraphPathValues(pdg).ToList();
          var productTypeInformations = currentProductTypeToCreateDevicesFor.ProductTypeInformations;
          
          if (productTypeInformations.Any())
          {
            // The summary device workflow
            bool skipCreateSingleDevices = false;
            // Everything between this Pause and the Resume below may show the modal question, so
            // the popup must not cover it.
            _infoWaitingPopUpService.Pause();
            Group businessObjectToCreateDeviceFor;
            if (((Group) businessObject).ProductType)
              businessObjectToCreateDeviceFor = (Group)businessObject;
            else
              businessObjectToCreateDeviceFor = GetParent(pdg, (Group) businessObject, (group) => group.ProductType);

            if (businessObjectToCreateDeviceFor != null)
            {
              // The summary question is asked only for the "Anlagenkonfiguration" group, and only
              // when more than one device would result. For example, two informations with Count 1
              // each sum to 2 and trigger the question. A single information with Count 1 sums to
              // 1 and does not.
              if (productTypeInformations.Sum(item => item.Count) > 1 && businessObjectToCreateDeviceFor.Name == "Anlagenkonfiguration")
              {
                // The waiting pop-up was paused above so that this modal box is not hidden behind
                // it. Resume follows regardless of the answer. _dialogService is an optional
                // constructor argument, so it must be present whenever this branch can run.
                if (_dialogService.ShowMessageBox(null, GetLocaleText(DialogInfoDialogCreateSummaryDevice, TextTypes.Text), GetLocaleText(family.Name, TextTypes.Id),
                                                  MessageBoxButton.YesNo, MessageBoxImage.Question)
                 == MessageBoxResult.Yes)
                {
                  // If the user answers yes, every ordered article of the edited graph goes into
                  // one device named after the group. The per-information loop below is skipped.
                  skipCreateSingleDevices = true;
                  IEnumerable<string> allArticles = pdg.GetOrderedArticles().Select(article => article.Mlfb);
                  var deviceWithGraphPathValues = new DeviceWithGraphPathValues(1, graphPathValues, allArticles, businessObjectToCreateDeviceFor.Name, false);
                  command.Devices.Add(deviceWithGraphPathValues);
                  // DeviceType is overwritten here so that the command creates the summary group's
                  // type instead of the product type chosen earlier.
                  command.DeviceType = businessObjectToCreateDeviceFor.Name;
                }
              }
            }
            // Resume has to run on every path through the block above, or the popup stays paused
            // until StopWaitingPopUp in the finally block.
            _infoWaitingPopUpService.Resume();

            if (!skipCreateSingleDevices)
            {
              foreach (var productTypeInformation in productTypeInformations)
              {
                GLog.Info(this, "Creating Device for ProductType: " + productTypeInformation.AdditionalType);
                IProductDefinitionGraph productDefinitionGraphClone = DeserializeProductDefinitionGraph(family.Name, ProductLevels.ProductType, productTypeString);

                // Since PDG hardens itself after "Mapping & Count _completion_" only the productType variation for
                // that currentPart (iteration of productTypeInformations) should be considered and mapped here.
                var productTypeGroup = productDefinitionGraphClone.GetAllProductTypes().FirstOrDefault(grp => grp.Id == currentProductTypeToCreateDevicesFor.Id);

                if (null == productTypeGroup)
                {
                  continue;
                }
                // Setting AdditionalType and Visible on the cloned group changes only that clone.
                // This steers the mapping toward the one variant of the current
                // ProductTypeInformation.
                productTypeGroup.AdditionalType = productTypeInformation.AdditionalType;
                productTypeGroup.Visible = true;

                int count = productTypeInformation.Count;
                // The shared family values are first passed through the cloned product-type graph
                // at product level. The optional Index separates template instances, so every
                // ProductTypeInformation gets its own value set. Those values then seed the
                // mapping graph on the next line.
                var graphPathValuesClone = GetGraphPathValuesForProductType(productDefinitionGraphClone, graphPathValues, productTypeInformation.Index).ToList();
                // A separate graph and processor are built for each device. Mapping and count
                // completion harden the graph, so one graph cannot be reused for the next variant.
                var productDefinitionGraph = GetProductDefinitionGraphForMapping(ProductLevels.ProductType, family.Name, currentProductTypeToCreateDevicesFor.Name, graphPathValuesClone, out var processor, out var restoreError);

                if (productDefinitionGraph == null)
                {
                  continue;
                }
                // A partial restore does not stop creation. It is logged, and the device is still
                // added with whatever values could be applied.
                if (restoreError)
                {
                  GLog.Warning("Failed to restore GraphPathValues for " + currentProductTypeToCreateDevicesFor.Name, this);
                }
                else
                {
                  GLog.Info(this, "Successfully restored GraphPathValues for " + currentProductTypeToCreateDevicesFor.Name);
                }
                var orderedArticles = productDefinitionGraph.GetOrderedArticles().Select(art => art.Mlfb).ToList();
                // The device name is the id text of the prefix plus the variant's AdditionalType.
                string deviceName = GetLocaleText(DeviceNamePrefix + productTypeGroup.AdditionalType, TextTypes.Id);

                // Only a "client" variant, in any letter case, gets a suffix, and the suffix is
                // Index plus one. For example, Index 0 gives "<name>_1" and Index 2 gives
                // "<name>_3". Other variants keep the bare localized name, so several of them can
                // share it.
                if (!string.IsNullOrEmpty(productTypeInformation.AdditionalType) && productTypeInformation.AdditionalType.ToLower() == "client")
                {
                  deviceName = deviceName + "_" + (productTypeInformation.Index + 1);
                }

                var deviceGraphPathValues = GetGraphPathValues(productDefinitionGraph, processor);
                // Completeness is judged from the selected product type of this per-device graph,
                // not from the wizard graph the user edited.
                var isIncomplete = IsIncomplete(productDefinitionGraph, productDefinitionGraph.GetSelectedProductType());
                var deviceWithGraphPathValues = new DeviceWithGraphPathValues(count, deviceGraphPathValues, orderedArticles, deviceName, isIncomplete);
                command.Devices.Add(deviceWithGraphPathValues);
              }
            }
          }
          else
          {
            // Without ProductTypeInformations, exactly one device is created from a freshly
            // processed family graph. It is always flagged incomplete (last argument true) and
            // named after the product type string.
            var pdg2 = GetGraphForFamily(family.Name, productTypeString, graphPathValues, out var processor2);
            var deviceGraphPathValues = GetGraphPathValues(pdg2, processor2);
            var orderedArticles = pdg2.GetOrderedArticles().Select(art => art.Mlfb).ToList();
            var deviceWithGraphPathValues = new DeviceWithGraphPathValues(1, deviceGraphPathValues, orderedArticles, productTypeString, true);
            command.Devices.Add(deviceWithGraphPathValues);
          }

          command.Execute(null);
        }
        finally
        {
          _infoWaitingPopUpService.StopWaitingPopUp();
        }
      }
    }

    /// <summary>
    /// Edits the option.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="option">The option.</param>
    /// <param name="optionValue">The option value.</param>
    /// <param name="newValue">The new value.</param>
    /// <param name="count">The count.</param>
    /// <returns>IEnumerable&lt;IArticle&gt;.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// graph
    /// or
    /// option
    /// </exception>
    /// <exception cref="ConfigurationWizardServiceException">option is not a part of graph</exception>
    public IEnumerable<IArticle> EditOption(IXGraph graph, IBusinessObject option, IBusinessObject optionValue, object newValue, int count)
    {
      if (!(graph is IProductDefinitionGraph))
      {
        throw new ArgumentNullException(nameof(graph));
      }

      if (!(option is Option))
      {
        throw new ArgumentNullException(nameof(option));
      }

      if (!graph.ExistsNode((IXNode)option))
      {
        throw new ConfigurationWizardServiceException("option is not a part of graph");
      }

      var productDefinitionGraph = (IProductDefinitionGraph)graph;
      var metaInfo = new SetOptionMetaInfo
      {
        ProductDefinitionGraph = productDefinitionGraph,
        Option = option as Option,
        OptionValue = optionValue as OptionValue,
        NewValue = newValue,
        Count = count
      };

      // After a rebuild, only conditioned actions are processed, because the values were already
      // set while the clone was filled. Otherwise the value is set here and processed with the
      // default mapping mode.
      if (TryCleanProductDefinitionGraph(productDefinitionGraph, metaInfo))
      {
        _conditionedActionProcessor.Process(metaInfo.ProcessorInputElement, out _, MappingMode.Family);
      }
      else
      {
        ProcessorValueHelper.SetOptionValue(productDefinitionGraph, metaInfo.Option, metaInfo.NewValue, metaInfo.OptionValue, metaInfo.Count, true);
        _conditionedActionProcessor.Process(metaInfo.ProcessorInputElement);
      }
      // Completion is refreshed from the option's parent group, or from the group itself when it
      // has no parent group. A rebuild may have replaced metaInfo.Option.
      RefreshGroupCompletionState(productDefinitionGraph, productDefinitionGraph.GetGroup(metaInfo.Option));

      // May merge a product-type graph into this one when the edit selected an assistant type. The
      // returned article list reflects that merge.
      AddProductDefinitionGraph(productDefinitionGraph, metaInfo.Option);

      return productDefinitionGraph.GetOrderedArticles();
    }

    /// <summary>
    /// A wizard module registers itself here: whenever the application selects that module, the wizard starts from a
    /// fresh conditioned-action state (the module's graph is processed again when it is shown).
    /// </summary>
    public void RegistOnApplicationStateMachine(object moduleInfo)
    {
      ArgumentNullException.ThrowIfNull(moduleInfo);
      _applicationStateMachineClient?.Subscribe<ApplicationModuleSelectedState>(
        _ => _conditionedActionProcessor?.Reset(),
        state => ReferenceEquals(state.AdditionalInformation, moduleInfo));
    }

    /// <summary>
    /// Gets the state of the application view.
    /// </summary>
    /// <returns>ApplicationViewStates.</returns>
    public ApplicationViewStates GetApplicationViewState()
    {
      IState currentState = _applicationStateMachineClient.GetCurrentState();

      switch (currentState)
      {
        case ModuleInPortalSelectedState:
          return ApplicationViewStates.Portal;
        case ModuleInProjectSelectedState:
          return ApplicationViewStates.Project;
      }

      return ApplicationViewStates.Undefined;
    }

    /// <summary>
    /// Gets the article.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="businessObject">The business object.</param>
    /// <returns>IArticle.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// graph
    /// or
    /// businessObject
    /// </exception>
    public IArticle GetArticle(IXGraph graph, IBusinessObject businessObject)
    {
      if (!(graph is IProductDefinitionGraph))
        throw new ArgumentNullException(nameof(graph));
      if (!(businessObject is ArticleOptionValue))
        throw new ArgumentNullException(nameof(businessObject));

      return ((IProductDefinitionGraph)graph).GetArticle((ArticleOptionValue)businessObject);
    }

    /// <summary>
    /// Gets the article count.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="businessObject">The business object.</param>
    /// <returns>System.Int32.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// graph
    /// or
    /// businessObject
    /// </exception>
    public int GetArticleCount(IXGraph graph, IBusinessObject businessObject)
    {
      if (!(graph is IProductDefinitionGraph))
      {
        throw new ArgumentNullException(nameof(graph));
      }

      if (!(businessObject is ArticleOptionValue))
      {
        throw new ArgumentNullException(nameof(businessObject));
      }

      return ((IProductDefinitionGraph) graph).GetArticleAssociation((ArticleOptionValue) businessObject).Count;
    }

    /// <summary>
    /// Gets the articles in a productDefinitionGraph.
    /// </summary>
    /// <param name="graph">The graph expected to be an productDefinitionGraph.</param>
    /// <returns>IEnumerable&lt;IArticle&gt;.</returns>
    public IEnumerable<IArticle> GetArticles(IXGraph graph)
    {
      if (!(graph is IProductDefinitionGraph))
        throw new ArgumentNullException(nameof(graph));

      return ((IProductDefinitionGraph) graph).GetOrderedArticles();
    }

    /// <summary>
    /// Gets the orderable articles of a business object.
    /// </summary>
    /// <param name="graph">The graph of the business object.</param>
    /// <param name="businessObject">The business object whose articles are of interest.</param>
    /// <returns>An instance of <see cref="IEnumerable{T}" /> as IArticle.</returns>
    /// <exception cref="System.ArgumentNullException"/>
    public IEnumerable<IArticle> GetArticles(IXGraph graph, IBusinessObject businessObject)
    {
      ArgumentNullException.ThrowIfNull(graph);

      switch (businessObject)
      {
        case null:
          throw new ArgumentNullException(nameof(businessObject));
        case Cyravex.Business.Model.IProduct:
          // The product case assumes a Device. Any other IProduct gives a null receiver in the
          // extension call.
          return (businessObject as Device).GetArticlesAllWithOrderOnly<Cyravex.Business.SelectionTool.Model.Article>(_solutionGraph);
        case Group productType:
          if (graph is IProductDefinitionGraph pdg)
            return pdg.GetOrderedArticles(productType);
          break;
      }

      return new List<IArticle>();
    }

    /// <summary>
    /// Gets the assistant groups.
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <returns>IEnumerable&lt;IBusinessObject&gt;.</returns>
    /// <exception cref="System.InvalidCastException">IXGraph could not cast to IProductDefinitionGraph</exception>
    public IEnumerable<IBusinessObject> GetAssistantGroups(IXGraph productDefinitionGraph)
    {
      if (!(productDefinitionGraph is IProductDefinitionGraph input))
      {
        throw new InvalidCastException("IXGraph could not cast to IProductDefinitionGraph");
      }

      var assistantGroup = GetAssistant(input) as Group;

      if (null == assistantGroup)
      {
        return Enumerable.Empty<IBusinessObject>();
      }

      return input.GetGroupsFromParent(assistantGroup).Where(group => null != group).OrderBy(group => group.Sorting);
    }

    /// <summary>
    /// Gets the default value.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="option">The option.</param>
    /// <returns>IBusinessObject.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// graph
    /// or
    /// option
    /// </exception>
    public IBusinessObject GetDefaultValue(IXGraph graph, IBusinessObject option)
    {
      if (!(graph is IProductDefinitionGraph))
        throw new ArgumentNullException(nameof(graph));

      ArgumentNullException.ThrowIfNull(option);

      var articleOption = option as ArticleOption;
      if (null != articleOption)
        return ((IProductDefinitionGraph) graph).GetDefaultArticle(articleOption);

      var optionList = option as OptionList;
      if (null != optionList)
        return ((IProductDefinitionGraph) graph).GetDefaultOptionValue(optionList);

      return null;
    }

    /// <summary>
    /// Gets the graphic.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="option">The option.</param>
    /// <returns>IBusinessObject.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// graph
    /// or
    /// option
    /// </exception>
    public IBusinessObject GetGraphic(IXGraph graph, IBusinessObject option)
    {
      if (!(graph is IProductDefinitionGraph))
        throw new ArgumentNullException(nameof(graph));

      ArgumentNullException.ThrowIfNull(option);
      var pdg = (IProductDefinitionGraph)graph;

      var graphicOption = option as GraphicOption;
      if (null != graphicOption)
      {
        return pdg.GetGraphic(graphicOption);
      }

      return null;
    }

    /// <summary>
    /// Gets the graph path values by directly mapping the graph (without a new processor).
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <returns>IEnumerable&lt;KeyValuePair&lt;System.String, IScalarTypeDictionary&lt;System.String, System.Object&gt;&gt;&gt;.</returns>
    public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValues(IProcessableGraph graph)
    {
      return GetGraphPathValues(graph.Graph, _conditionedActionProcessor);
    }

    /// <summary>
    /// Gets the graph path values of a product definition graph using the current processor.
    /// </summary>
    /// <param name="graph">The product definition graph.</param>
    /// <returns>IEnumerable&lt;KeyValuePair&lt;System.String, IScalarTypeDictionary&lt;System.String, System.Object&gt;&gt;&gt;.</returns>
    public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValues(IProductDefinitionGraph graph)
    {
      return GetGraphPathValues((IXGraph) graph, _conditionedActionProcessor);
    }

    /// <summary>
    /// Gets the groups.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="businessObject">The business object.</param>
    /// <param name="returnGroupType">Type of the return group. <see cref="ReturnGroupTypes" /></param>
    /// <returns>IEnumerable&lt;IBusinessObject&gt;.</returns>
    /// <exception cref="System.ArgumentNullException"></exception>
    public IEnumerable<IBusinessObject> GetGroups(IXGraph graph, IBusinessObject businessObject, ReturnGroupTypes returnGroupType = ReturnGroupTypes.All)
    {
      if (!(graph is ProductDefinitionGraph productDefinitionGraph))
      {
        throw new ArgumentNullException(nameof(graph));
      }

      var groups = new List<Group>();

      // Any other business object leaves the list empty.
      if (businessObject is ProductDefinition productDefinition)
      {
        groups = productDefinitionGraph.GetGroupsFromParent(productDefinition).ToList();
      }

      if (businessObject is Group group)
      {
        // show additional templates, if their master creates instances
        foreach (var element in productDefinitionGraph.GetGroupsFromParent(group).Where(g => !g.Template))
        {
          if (productDefinitionGraph.GetTemplateGroup(element) != null)
          {
            if (element.Visible)
              groups.Add(element);
          }
          else
            groups.Add(element);
        }
      }

      // Sorting happens before filtering, so every filtered result keeps the Sorting order.
      groups = groups.OrderBy(grp => grp.Sorting).ToList();

      switch (returnGroupType)
      {
        case ReturnGroupTypes.All:
          return groups;
        case ReturnGroupTypes.None:
          return groups.Where(g => !g.Template);
        case ReturnGroupTypes.NormalGroup:
          return groups.Where(g => !g.IsSubGroup);
        case ReturnGroupTypes.NormalGroupTemplate:
          return groups.Where(g => g.Template && !g.IsSubGroup);
        case ReturnGroupTypes.NormalGroupNormalGroup:
          return groups.Where(g => !g.Template && !g.IsSubGroup);
        case ReturnGroupTypes.SubGroup:
          return groups.Where(g => g.IsSubGroup);
        case ReturnGroupTypes.SubGroupTemplate:
          return groups.Where(g => g.Template && g.IsSubGroup);
        case ReturnGroupTypes.SubGroupNormalGroup:
          return groups.Where(g => !g.Template && g.IsSubGroup);
        default:
          // An unknown enum value returns null, not an empty sequence.
          return null;
      }
    }

    /// <summary>
    /// Gets the list values.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="option">The option.</param>
    /// <returns>IEnumerable&lt;IBusinessObject&gt;.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// graph
    /// or
    /// option
    /// </exception>
    public IEnumerable<IBusinessObject> GetListValues(IXGraph graph, IBusinessObject option)
    {
      if (!(graph is IProductDefinitionGraph))
        throw new ArgumentNullException(nameof(graph));

      ArgumentNullException.ThrowIfNull(option);
      if (option is OptionList optionList)
        return ((IProductDefinitionGraph) graph).GetOptionListValuesFromOption(optionList);

      if (option is ArticleOption articleOption)
      {
        try
        {
          List<Tuple<Article, ArticleOptionValue>> result = ((IProductDefinitionGraph) graph).GetOrderedArticles(articleOption).ToList();

          // If articles and values are not related, the lookup throws. The error is logged and an
          // empty list is shown.
          return !result.Any()
                 ? new List<IBusinessObject>()
                 : result.Select(item => item.Item2);
        }
        catch (Exception exception)
        {
          GLog.Error(this, new ConfigurationWizardServiceException("ArticleOption as no relation between 'ArticleOptionValue' and 'Article' (look at inner exception)", exception));
          return new List<IBusinessObject>();
        }
      }

      if (option is GraphicOption graphicOption)
      {
        return ((IProductDefinitionGraph) graph).GetGraphicAreas(graphicOption);
      }

      return new List<IBusinessObject>();
    }

    /// <summary>
    /// Gets the locale text.
    /// </summary>
    /// <param name="obj">Can be the text id (string), IArticle or IBusinessObject.</param>
    /// <param name="textType">Specifies which text (description, technical text or name) to return.</param>
    /// <param name="preferredProductFamily">The preferred product family. Defines where to look for the locale text.</param>
    /// <returns>Text which is mapped to the input.</returns>
    public string GetLocaleText(object obj, TextTypes textType, string preferredProductFamily = null)
    {
      switch (obj)
      {
        case IArticle article:
          // Articles always resolve through their order number as an id text. textType is ignored
          // for them.
          return _productService.GetIdText(article.Mlfb, _localeAppComponent.CurrentCulture);
        case IBusinessObject businessObject:
          bool isDescription = textType == TextTypes.Description;

          IBusinessObject currentBusinessObject = GetSelectedBusinessObject();

          // When no family is given, it is taken from the current selection. A device resolves
          // through its type id, and a device family directly.
          if (currentBusinessObject is Device deviceFamily && preferredProductFamily == null)
          {
            preferredProductFamily = _productService.GetDeviceFamily(deviceFamily.DeviceTypeId).Name;
          }

          if (currentBusinessObject is DeviceFamily family && preferredProductFamily == null)
          {
            preferredProductFamily = family.Name;
          }

          string localeText = null;

          if (obj is InputElement element)
          {
            string textId = element.TextId;
            Group productTypeGroup = GetProductType(element);
            string productType = productTypeGroup != null ? productTypeGroup.Name : string.Empty;

            string localeTextId = TextIdHelper.NormalizedTextsProgramId(ApplicationName, preferredProductFamily, productType, textId, isDescription);
            localeText = _localeTextService.GetText(localeTextId, _localeAppComponent.CurrentCulture);

            // The text service hands back the id itself when no translation exists. That case is
            // treated as no text.
            if (localeText == localeTextId)
            {
              localeText = null;
            }
            if (!string.IsNullOrEmpty(localeText) && obj is Group)
            {
              Group groupElement = (Group)obj;
              // Template instance groups carry their index after the marker "#-;-#" in their name.
              // For example, a name "Port#-;-#2" puts "2" in place of {TemplateInstanceIndex}.
              // Only the first marker counts.
              if (groupElement.Name.Contains("#-;-#"))
              {
                string s = groupElement.Name;
                int i = s.IndexOf("#-;-#", StringComparison.InvariantCultureIgnoreCase);
                string indexText = s.Substring(i + "#-;-#".Length);
                localeText = localeText.Replace(TemplateInstanceIndexPlaceholder, indexText);
              }
            }
          }

          // Business objects that are not InputElements always get null.
          return localeText;
        case string o:
        {
          switch (textType)
          {
            case TextTypes.Text:
              return _localeTextService.GetText(o, _localeAppComponent.CurrentCulture);
            case TextTypes.TechnicalText:
              return _productService.GetTechnicalText(o, _localeAppComponent.CurrentCulture);
            case TextTypes.Id:
              return _productService.GetIdText(o, _localeAppComponent.CurrentCulture);
            case TextTypes.Description:
              return _productService.GetDescription(o, _localeAppComponent.CurrentCulture);
            case TextTypes.TechnicalValue:
              return _productService.GetTechnicalValueText(o, _localeAppComponent.CurrentCulture);
            default:
              return o;
          }
        }

        default:
          return null;
      }
    }

    /// <summary>
    /// Gets the options from a business object.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="businessObject">The business object.</param>
    /// <returns>IEnumerable&lt;IBusinessObject&gt;.</returns>
    /// <exception cref="System.ArgumentNullException">graph</exception>
    public IEnumerable<IBusinessObject> GetOptions(IXGraph graph, IBusinessObject businessObject)
    {
      if (!(graph is IProductDefinitionGraph))
      {
        throw new ArgumentNullException(nameof(graph));
      }

      if (businessObject is Group group)
      {
        return ((IProductDefinitionGraph) graph).GetOptionsFromGroup(group);
      }

      return default;
    }

    /// <summary>
    /// Gets all options matching the given predicate.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="predicate">The predicate.</param>
    /// <returns>IEnumerable&lt;IBusinessObject&gt;.</returns>
    /// <exception cref="System.ArgumentNullException">graph</exception>
    public IEnumerable<IBusinessObject> GetOptions(IXGraph graph, Func<IBusinessObject, bool> predicate)
    {
      if (!(graph is IProductDefinitionGraph))
      {
        throw new ArgumentNullException(nameof(graph));
      }

      if (null == predicate)
      {
        predicate = (option) => true;
      }

      // The options are listed once, then filtered lazily, so the predicate runs on each
      // enumeration. A null predicate keeps all options.
      return ((IProductDefinitionGraph)graph).GetInputElements<Option>().ToList().Where(option => predicate(option));
    }

    /// <summary>
    /// Gets the type of the option.
    /// </summary>
    /// <param name="option">The option.</param>
    /// <returns>IBusinessObject.</returns>
    public string GetOptionType(IBusinessObject option)
    {
      if (!(option is Option actualOption))
      {
        return null;
      }

      return actualOption.OptionType.ToString();
    }

    /// <summary>
    /// Gets the identifier.
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <returns>IBusinessObject.</returns>
    /// <exception cref="System.ArgumentNullException">graph</exception>
    public IBusinessObject GetProductDefinition(IXGraph productDefinitionGraph)
    {
      if (!(productDefinitionGraph is IProductDefinitionGraph))
      {
        throw new ArgumentNullException(nameof(productDefinitionGraph));
      }

      return ((ProductDefinitionGraph) productDefinitionGraph).GetProductDefinition();
    }

    /// <summary>
    /// Gets the product definition graph for a business object.
    /// </summary>
    /// <param name="businessObject">The business object.</param>
    /// <returns>IXGraph.</returns>
    public IXGraph GetProductDefinitionGraph(IBusinessObject businessObject, out bool restoreError)
    {
      // The saved values live on the device's self-association (source and target both the
      // device). A business object that is not a device, or has no such association, leaves
      // nothing to read.
      IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues = GetGraphPathValues(GetGraphPathEdgeFromBusinessObject(businessObject, _solutionGraph)).ToList();
      return GetProductDefinitionGraph(businessObject, graphPathValues, out restoreError).Graph;
    }

    /// <summary>
    /// Gets the product definition graph for a business object.
    /// </summary>
    /// <param name="businessObject">The business object.</param>
    /// <param name="graphPathValues">The graph path values.</param>
    /// <returns>IXGraph.</returns>
    public IProcessableGraph GetProductDefinitionGraph(IBusinessObject businessObject, IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues, out bool restoreError)
    {
      restoreError = false;

      if (null == businessObject)
      {
        return null;
      }

      ProductLevels productLevel = GetProductLevelFromBusinessObject(businessObject);

      string productFamilyName = GetFamilyNameFromBusinessObject(businessObject);

      string productTypeName = GetProductTypeNameFromBusinessObject(businessObject);

      // This overload replaces the shared processor through GetProductDefinitionGraph and wraps
      // the graph with it. A later call invalidates the processor returned earlier.
      return new ProcessableGraph(GetProductDefinitionGraph(productLevel, productFamilyName, productTypeName, graphPathValues.ToList(), out restoreError), _conditionedActionProcessor);
    }

    // It might seem reasonable to use the same Processor as in the function above. But we actually need a new one,
    // otherwise nodes will be added multiple times to this.CurrentModes if someone were so insane as to click around
    // in the GraphPackadge view :)
    /// <summary>
    /// Gets the product definition graph for a business object.
    /// </summary>
    /// <param name="businessObject">The business object.</param>
    /// <param name="graphPathValues">The graph path values.</param>
    /// <returns>IXGraph.</returns>
    public IProcessableGraph GetProductDefinitionGraph(IBusinessObject businessObject, IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues)
    {
      if (null == businessObject)
      {
        return null;
      }

      ProductLevels productLevel = GetProductLevelFromBusinessObject(businessObject);

      string productFamilyName = GetFamilyNameFromBusinessObject(businessObject);

      string productTypeName = GetProductTypeNameFromBusinessObject(businessObject);

      // The restore flag is discarded in this overload.
      return GetProductDefinitionGraphWithNewProcessor(productLevel, productFamilyName, productTypeName, graphPathValues.ToList(), out bool restoreError);
    }

    /// <summary>
    /// Gets the product definition graph from a file.
    /// </summary>
    /// <param name="filePath">The file path of the product definition graph file.</param>
    /// <param name="rootElementId">The root element identifier of the product definition graph.</param>
    /// <returns>System.Object.</returns>
    public IProcessableGraph GetProductDefinitionGraph(string filePath, string rootElementId)
    {
      var productDefinitionGraph = _deliveryXmlSerializer.Deserialize(filePath, rootElementId, ProductLevels.ProductType);

      if (null == productDefinitionGraph)
      {
        return null;
      }

      // A file-loaded graph gets its own processor from ProcessConditionedActions and never
      // touches the shared one.
      var actionProcessor = productDefinitionGraph.ProcessConditionedActions(_productService);

      return new ProcessableGraph(productDefinitionGraph, actionProcessor);
    }

    /// <summary>
    /// Gets the selected business object.
    /// </summary>
    /// <returns>IBusinessObject.</returns>
    public IBusinessObject GetSelectedBusinessObject()
    {
      if (_businessStateMachineClient == null)
      {
        return null;
      }
      // Only the first selected object counts. Racks yield null, and other identifiables resolve
      // to their parent device.
      var currentSelectionState = _businessStateMachineClient.GetCurrentState() as SelectionState;

      if (currentSelectionState != null)
      {
        var identifiable = currentSelectionState.SelectedObjects.FirstOrDefault();

        switch (identifiable)
        {
          case Device businessObject:
            return businessObject;
          case DeviceFamily deviceFamily:
            return deviceFamily;
          case DeviceType deviceType:
            return deviceType.DeviceFamily;
          case Rack:
            return null;
          case Identifiable business:
            return _solutionGraph.GetParent<Device>(business);
          default:
            return null;
        }
      }

      return null;
    }

    /// <summary>
    /// Gets the selection option from assistant group.
    /// Converts each option inside an assitant group to a selection option, which is required by the assistant service task and can be used in the wizard.
    /// </summary>
    /// <param name="graph">The IXGraph.</param>
    /// <param name="businessObject">The business object.</param>
    /// <returns>IEnumerable&lt;System.ValueTuple&lt;IBusinessObject, IBusinessObject&gt;&gt;.</returns>
    /// <exception cref="Cyravex.Base.Exceptions.ConfigurationWizardServiceException">Graph is not an IProductDefinitionGraph</exception>
    public IEnumerable<Tuple<IBusinessObject, IBusinessObject>> GetSelectionOptionFromAssistantGroup(IXGraph graph, IBusinessObject businessObject)
    {
      if (!(graph is IProductDefinitionGraph productDefinitionGraph))
      {
        throw new ConfigurationWizardServiceException("Graph is not an IProductDefinitionGraph");
      }

      var assistantTypeGroup = businessObject as Group;
      // The key is built from the parent group's name and the assistant group's name, so the same
      // option name in different assistant groups stays distinct.
      string valueKeyForGroup = IpcAssistantPropertiesHelper.GenerateIpcOptionKey(productDefinitionGraph.GetParentGroup(assistantTypeGroup).Name, assistantTypeGroup?.Name);

      var optionsAssistantGroups = new List<Tuple<IBusinessObject, IBusinessObject>>();

      foreach (var option in productDefinitionGraph.GetOptionsFromGroup(assistantTypeGroup))
      {
        optionsAssistantGroups.AddRange(OptionToSelectionOption(option, productDefinitionGraph, valueKeyForGroup)
                                        .Select(selectionOption => new Tuple<IBusinessObject, IBusinessObject>(option, selectionOption)));
      }

      return optionsAssistantGroups;
    }

    /// <summary>
    /// Gets the start group.
    /// </summary>
    /// <param name="graph">The product definition graph.</param>
    /// <param name="selectedBusinessObject">The selected business object.</param>
    /// <returns>IBusinessObject.</returns>
    /// <exception cref="ArgumentNullException">graph</exception>
    public IBusinessObject GetStartGroup(IXGraph graph, IBusinessObject selectedBusinessObject)
    {
      if (!(graph is IProductDefinitionGraph productDefinitionGraph))
      {
        throw new ArgumentNullException(nameof(graph));
      }

      if (null == selectedBusinessObject)
      {
        return null;
      }

      if (selectedBusinessObject is IProductFamily)
      {
        var productDefinition = productDefinitionGraph.GetProductDefinition();

        // For a family, the first top-level group after sorting is the start group.
        return (null != productDefinition) ? GetGroups(productDefinitionGraph, productDefinition).FirstOrDefault() : null;
      }

      if (selectedBusinessObject is IProduct)
      {
        var group = productDefinitionGraph.GetInputElements<Group>()
                      .FirstOrDefault(item => item.Name == ((IProduct)selectedBusinessObject).ProductType);

        if (null != group)
        {
          // Finding the product's group also forces it visible and active, so the lookup changes
          // the graph.
          group.Visible = true;
          group.Active = true;
        }

        return group;
      }

      if (selectedBusinessObject is IProductType)
      {
        var group = productDefinitionGraph.GetInputElements<Group>().FirstOrDefault(item => item.Name == ((IProductType)selectedBusinessObject).ProductType);

        if (null != group)
        {
          group.Visible = true;
          group.Active = true;
        }

        return group;
      }

      return default;
    }

    /// <summary>
    /// Gets the technical compare area.
    /// </summary>
    /// <param name="shouldArticleCompare">if set to <c>true</c> [should article compare].</param>
    /// <param name="additionalInfos">The additional infos.</param>
    /// <param name="itemSelectedAction">The item selected action.</param>
    /// <returns>ITechnicalCompareArea.</returns>
    public ITechnicalCompareArea GetTechnicalCompareArea(bool shouldArticleCompare, IEnumerable<object> additionalInfos, Action<string> itemSelectedAction)
    {
      // The arguments are ignored, and article compare is always requested.
      // FromCurrentSynchronizationContext throws when called off a thread that has a
      // synchronization context, so this must run on the UI thread.
      var technicalCompareArea = TechnicalCompareFactory.GetTechnicalCompareArea(true, new object[] { TaskScheduler.FromCurrentSynchronizationContext(), TechnicalCompareOptions.ConfigurationWizard }, itemSelectedAction, _dialogService);

      return technicalCompareArea;
    }

    /// <summary>
    /// Gets the technical data by the specified identifier.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <returns>IEnumerable&lt;Tuple&lt;System.String, ValueWithUnit&gt;&gt;.</returns>
    public IEnumerable<Tuple<string, ValueWithUnit>> GetTechnicalDatas(string id)
    {
      return _productService.GetTechnicalDatas(id);
    }

    /// <summary>
    /// Gets the technical structure.
    /// </summary>
    /// <param name="productGroupId">The product group identifier.</param>
    /// <returns>IEnumerable&lt;ITechnicalStructureObject&gt;.</returns>
    /// <exception cref="System.ArgumentNullException">productGroupId</exception>
    public IEnumerable<ITechnicalStructureObject> GetTechnicalStructure(string productGroupId)
    {
      if (string.IsNullOrEmpty(productGroupId))
      {
        throw new ArgumentNullException(nameof(productGroupId));
      }

      // The nested structure is flattened depth-first into one list.
      var technicalStructure = _productService.GetTechnicalStructure(productGroupId).DepthFlatten(item => item.SubStructure);

      return technicalStructure.ToList();
    }

    /// <summary>
    /// Determines whether [is configuration incomplete].
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <param name="target">The target.</param>
    /// <returns><c>true</c> if configuration incomplete, <c>false</c> otherwise.</returns>
    public bool IsConfigurationIncomplete(IXGraph graph, IBusinessObject target)
    {
      // A graph that is not a product definition graph, null included, counts as incomplete.
      return !(graph is IProductDefinitionGraph productDefinitionGraph) || IsConfigurationIncomplete(productDefinitionGraph, target);
    }

    /// <summary>
    /// Determines whether the specified option is of option type.
    /// </summary>
    /// <param name="option">The option.</param>
    /// <param name="type">Type of the option.<see cref="OptionTypes" /></param>
    /// <returns><c>true</c> if the specified option is of option type; otherwise, <c>false</c>.</returns>
    /// <exception cref="ConfigurationWizardServiceException">unknown option type</exception>
    public bool IsOptionType(IBusinessObject option, OptionTypes type)
    {
      switch (type)
      {
        case OptionTypes.Article:
          return option is ArticleOption;
        case OptionTypes.List:
          return option is OptionList;
        case OptionTypes.Bool:
          return option is OptionBool;
        case OptionTypes.Number:
          return option is OptionNumber;
        case OptionTypes.Text:
          return option is OptionText;
        case OptionTypes.StubGraphic:
          return option is OptionStubGraphic;
        case OptionTypes.Header:
          return option is HeaderOption;
        case OptionTypes.Graphic:
          return option is GraphicOption;
        case OptionTypes.Information:
          return option is InformationOption;
      }

      throw new ConfigurationWizardServiceException("unknown option type");
    }

    /// <summary>
    /// Determines whether the specified option value is of option value type.
    /// </summary>
    /// <param name="optionValue">The option value.</param>
    /// <param name="type">Type of the option value.</param>
    /// <returns><c>true</c> if the specified option value is of option value type; otherwise, <c>false</c>.</returns>
    public bool IsOptionValueType(IBusinessObject optionValue, OptionValueTypes type)
    {
      switch (type)
      {
        case OptionValueTypes.List:
          return optionValue is OptionListValue;
        case OptionValueTypes.Article:
          return optionValue is ArticleOptionValue;
        case OptionValueTypes.Graphic:
          return optionValue is GraphicArea;
      }

      throw new ArgumentOutOfRangeException(nameof(type), type, null);
    }

    /// <summary>
    /// Registrieren auf ChangedTrackingService. Es wird bei jeder Änderung geschaut, ob der Observer zutreffend ist.
    /// </summary>
    /// <param name="observer">Der Observer, der alle Container inkl. Key erhalten wird, bei dem sich ein Wert geändert hat.</param>
    /// <param name="notificationFilter">Wird nur zu trackende Values zurückgeben.</param>
    /// <example><![CDATA[
    /// RegistOnChangedTrackingService(OnPropertyChangedAction, m =>
    ///                                                    {
    ///                                                      var bos = m.First() as IBusinessObject;
    ///                                                      if (bos != null)
    ///                                                      {
    ///                                                        return bos.GetValueWithArticleHashChildren();
    ///                                                      }
    ///                                                      return Enumerable.Empty<IEnumerable<object>>();
    ///                                                    });]]></example>
    public void RegistOnChangedTrackingService(DesignPatterns.IObserver observer, Func<object, object, IEnumerable<IEnumerable<object>>> notificationFilter)
    {
      if (null == observer)
      {
        return;
      }

      // The filter decides which changed values reach the observer. A null observer is ignored.
      _changeTrackingService.Manager.Attach(observer, notificationFilter);
    }

    /// <summary>
    /// Sets the default value.
    /// </summary>
    /// <param name="option">The option.</param>
    /// <param name="value">The value.</param>
    /// <exception cref="ConfigurationWizardServiceException">undefined value type</exception>
    public void SetDefaultValue(IBusinessObject option, object value)
    {
      // Only string, double and bool are accepted. An int or other number type throws; it is not
      // converted.
      switch (value)
      {
        case string strValue:
          option.SetProperty("DefaultValue", strValue);
          break;
        case double doubleValue:
          option.SetProperty("DefaultValue", doubleValue);
          break;
        case bool boolValue:
          option.SetProperty("DefaultValue", boolValue);
          break;
        default:
          throw new ConfigurationWizardServiceException("undefined value type");
      }
    }

    /// <summary>
    /// Ermittel ob das Kompatibilitätswerzeug anzeigt. ."ShowKompaTool" = true an der DeviceType
    /// </summary>
    public bool ShowKompaTool(string deviceType)
    {
      var pFamily = _productService.GetDeviceFamily(deviceType);
      if (pFamily is null)
      {
        return false;
      }

      var nvc = _productService.GetPropertyValueById(pFamily.Name, "ShowKompaTool");

      if (nvc is null)
      {
        return false;
      }

      // A missing or unparsable "ShowKompaTool" value means false.
      bool.TryParse(nvc.AsString(), out var show);

      return show;
    }

    /// <summary>
    /// Unregist on changed tracking service.
    /// </summary>
    /// <param name="observer">The observer.</param>
    public void UnregistOnChangedTrackingService(DesignPatterns.IObserver observer)
    {
      if (null == observer)
      {
        return;
      }

      _changeTrackingService.Manager.Detach(observer);
    }

    /// <summary>
    /// Updates the selected options.
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph.</param>
    /// <param name="businessObject">The business object.</param>
    /// <exception cref="ArgumentNullException">productDefinitionGraph</exception>
    /// <exception cref="ArgumentNullException">businessObject</exception>
    public void UpdateSelectedOptions(IXGraph productDefinitionGraph, IBusinessObject businessObject)
    {
      if (!(productDefinitionGraph is IProductDefinitionGraph input))
      {
        throw new ArgumentNullException(nameof(productDefinitionGraph));
      }

      var device = businessObject as Device;

      if (!(businessObject is Device))
      {
        throw new ArgumentNullException(nameof(businessObject));
      }

      IdentifiableAssociation deviceExtenstion = device.GetDeviceExtension(_solutionGraph);

      // Old selections are cleared before the device's saved values are applied. Without this,
      // values absent from the device would survive from the previous device.
      ClearSelectedOptions(input);

      // A device without an extension still gets a processing pass, so rules are re-evaluated on
      // the cleared defaults.
      if (null == deviceExtenstion)
      {
        _conditionedActionProcessor.Process(null);
        return;
      }

      SetProductDefinitionGraphValues(input, GetGraphPathValues(deviceExtenstion), _conditionedActionProcessor);
      _conditionedActionProcessor.Process(null);
    }

    /// <summary>
    /// Gets the graph element object by its graph path.
    /// </summary>
    /// <param name="graphPath">The graph path like "[guid]-value"</param>
    public IGraphElement GetByGraphPath(string graphPath) => GraphPathValueHelper.GetByGraphPath(graphPath, _conditionedActionProcessor);

    /// <summary>
    /// Gets the graph path from the element by its identifier and its value if it is an option value.
    /// </summary>
    /// <param name="element">The element.</param>
    public string GetGraphPath(InputElement element) => GraphPathValueHelper.GetGraphPath(element, _conditionedActionProcessor);

    /// <summary>
    /// Gets the graph path values from graph which is an productDefinitionGraph .
    /// </summary>
    /// <param name="graph">The graph which is expected to be an productDefinitionGraph.</param>
    /// <returns>IEnumerable&lt;KeyValuePair&lt;System.String, IScalarTypeDictionary&lt;System.String, System.Object&gt;&gt;&gt;.</returns>
    public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValuesFromGraph(IXGraph graph)
    {
      return GetGraphPathValues(graph, _conditionedActionProcessor);
    }

    /// <summary>
    /// Gets the GraphPathValues from a graph using a new processor.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <returns>IEnumerable&lt;KeyValuePair&lt;System.String, IScalarTypeDictionary&lt;System.String, System.Object&gt;&gt;&gt;.</returns>
    /// <exception cref="System.ArgumentException">graph is not IProductDefinitionGraph</exception>
    public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValuesFromGraphWithNewProcessor(IXGraph graph)
    {
      if (!(graph is IProductDefinitionGraph input))
      {
        throw new ArgumentException("graph is not IProductDefinitionGraph");
      }

      var processor = new ConditionedActionProcessor(input, _productService);

      return GetGraphPathValues(graph, processor);
    }

    /// <summary>
    /// Gets the ordered articles from productDefinitionGraph.
    /// </summary>
    /// <param name="graph">The graph.</param>
    /// <returns>IEnumerable&lt;IArticle&gt;.</returns>
    /// <exception cref="System.ArgumentNullException">graph</exception>
    public IEnumerable<IArticle> GetOrderedArticles(IXGraph graph)
    {
      ArgumentNullException.ThrowIfNull(graph as IProductDefinitionGraph);

      return (graph as IProductDefinitionGraph).GetOrderedArticles();
    }

    /// <summary>
    /// Gets the product definition graph with state of current in the graph path values.
    /// </summary>
    /// <param name="businessObject">The business object.</param>
    /// <param name="graphPathValues">The graph path values.</param>
    /// <returns>IXGraph.</returns>
    public IXGraph GetProductDefinitionGraphWithGraphPathValues(IBusinessObject businessObject, IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues, out bool restoreError)
    {
      restoreError = false;

      if (null == businessObject)
      {
        return null;
      }

      ProductLevels productLevel = GetProductLevelFromBusinessObject(businessObject);

      string productFamilyName = GetFamilyNameFromBusinessObject(businessObject);

      string productTypeName = GetProductTypeNameFromBusinessObject(businessObject);

      return GetProductDefinitionGraphWithNewProcessor(productLevel, productFamilyName, productTypeName,
                                                       graphPathValues.ToList(), out restoreError)?.Graph;
    }

    #endregion
  }
}
