/*
 * Finds which devices in a read-only solution graph could take a given article (its mlfb), and
 * lists devices and articles in the frequency converter module article group. For the slot search,
 * each candidate device is copied with its outgoing subgraph into one shared temporary solution,
 * and the article and its default accessories are added to the copy. The rules engine then runs
 * over all copies at once. A copy that cannot take the article, or that draws an error from the
 * rules, is dropped, and the caller gets back the original device objects.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Plugin;
using Device = Cyravex.Business.SelectionTool.Model.Device;
using MessageType = Cyravex.Business.SelectionTool.RulePrototype.MessageType;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

internal class FrequencyConverterModuleService : IFrequencyConverterModuleService
{
    /// <summary>
    /// Article group name passed to the product service to tell frequency converter modules apart
    /// from other articles.
    /// </summary>
    private const string FrequencyConverter = "FrequencyConverterModule";

    private readonly IProductService _productService;

    private readonly IDeviceFactoryService _deviceFactoryService;

    private readonly IRulesEngineFactory _rulesEngineFactory;
    private readonly IRuleEngineService _ruleEngineService;

    public FrequencyConverterModuleService(IProductService productService, IDeviceFactoryService deviceFactoryService, IRulesEngineFactory rulesEngineFactory, IRuleEngineService ruleEngineService)
    {
        _productService = productService;
        _deviceFactoryService = deviceFactoryService;
        _rulesEngineFactory = rulesEngineFactory;
        _ruleEngineService = ruleEngineService;
    }

    /// <summary>
    /// Keeps devices whose type the product service lists for the article, then the trial insert
    /// decides. For example, if the article maps to two type ids and the graph holds five devices,
    /// only the devices of those two types reach the trial.
    /// </summary>
    public IEnumerable<IReadOnlyDevice> GetDevicesWithFreeSlotsForMlfb(IReadOnlyGraph graph, string mlfbToSearch)
    {
        var devices = graph.GetDevices().ToList();
        var deviceTypeList = _productService.GetDeviceTypeIdsForArticle(mlfbToSearch, Business.EditionsFilterMode.None).ToList();
        var allowedDevices = devices.Where(device => deviceTypeList.Contains(device.DeviceType.DeviceTypeId));

        return FilteredByRules(allowedDevices, graph, mlfbToSearch);
    }

    private IEnumerable<IReadOnlyDevice> FilteredByRules(IEnumerable<IReadOnlyDevice> devices, IReadOnlyGraph graph, string mlfb)
    {
        // The trial needs the solution graph behind the accessor, so any other IReadOnlyGraph
        // yields an empty result.
        if (graph is not ReadOnlyGraphAccessor accessor)
        {
            return new List<IReadOnlyDevice>();
        }

        var solutionGraph = accessor.Graph;
        // All trial copies hang under this one "temp" root, so a single rules pass covers every
        // candidate.
        var graphPack = new Business.SelectionTool.Model.SolutionGraph();
        var graphPackRoot = graphPack.CreateSolution("temp");
        var graphFactory = new global::Cyravex.Graph.GraphFactory();
        var graphFactory2 = new SolutionGraphFactory();
        var badDevices = new List<string>();
        var deviceCandidates = new Dictionary<string, IReadOnlyDevice>();

        foreach (var device in devices.ToList())
        {
            // Holds the original id until the copy exists. A device that fails before then never
            // enters deviceCandidates, so it is excluded either way.
            var candidateId = device.Id;
            try
            {
                var sourceDevice = solutionGraph.GetIdentifiable<Device>(device.Id);
                var subGraph = new Business.SelectionTool.Model.SolutionGraph();
                graphFactory.CreateSubGraphFromOutgoingEdges(solutionGraph, subGraph, sourceDevice);
                // The device is copied from its outgoing-edge subgraph, so the trial insert below
                // acts on the copy in graphPack.
                var graph2 = (Business.SelectionTool.Model.SolutionGraph)graphFactory2.CreateGraphFromPrototype(subGraph, false);
                subGraph.Clear();
                // The copy's first root node stands for the device, and from here on the candidate
                // is tracked by that node's id.
                var rootNode = graph2.RootNodes.First();
                deviceCandidates.Add(rootNode.Id, device);
                candidateId = rootNode.Id;
                var identifiableAssociation = new IdentifiableAssociation
                {
                    Source = graphPackRoot,
                    Target = rootNode
                };
                graphPack.AddSubGraph(graph2, identifiableAssociation);
                var deviceModifier = _deviceFactoryService.GetDeviceModifier(graphPack, rootNode as Device);
                // A null article means no slot on the copy took the mlfb, which marks the
                // candidate bad below.
                var article = deviceModifier.AddArticleToAnySlot(mlfb);
                deviceModifier.AddDefaultAccessories(article);

                if (article == null)
                {
                    badDevices.Add(candidateId);
                }
            }
            catch
            {
                badDevices.Add(candidateId);
            }
        }

        // Appends more copy ids to badDevices in place, so it must run before the result is built.
        ExecuteRules(graphPack, badDevices);

        // deviceCandidates is keyed by the copy's root node id, and badDevices holds copy ids
        // from both the loop and the rules pass, so both are checked against the same list.
        var availableDevices = deviceCandidates.Where(kvp => !badDevices.Contains(kvp.Key)).Select(kvp => kvp.Value);

        return availableDevices;
    }

    /// <summary>
    /// Appends to badDeviceIds every device tied to an error, found either as a rule constraint
    /// violation or as an Error message after the service update.
    /// </summary>
    private void ExecuteRules(Business.SelectionTool.Model.ISolutionGraph graph, List<string> badDeviceIds)
    {
        // Candidates already rejected by the trial insert are not asserted.
        var devices = graph.GetDevices().Where(x => !badDeviceIds.Contains(x.Id)).ToList();

        var rulesEngine = _rulesEngineFactory.Construct(graph, _productService, null, null, null, null, null, null, null, null, new TransactionNotificationService());
        rulesEngine.Assert(devices.Cast<object>().ToArray());

        _ruleEngineService.ExecuteEnforcers(graph);

        // The rules fire in three phases: the general initial group, then each other group whose
        // member predicate matches at least one asserted device, then the general final group. The
        // name filter keeps the two general groups out of the middle phase.
        var initialRuleGroup = rulesEngine.Groups.Where(g => g.Name == "Cyravex.SelectionTool.Business.Rules.GeneralInitial");
        var finalRuleGroup = rulesEngine.Groups.Where(g => g.Name == "Cyravex.SelectionTool.Business.Rules.GeneralFinal");
        var deviceRuleGroups = rulesEngine.Groups.Where(g => devices.Any(x => g.MemberPredicate.Execute(x)))
            .Where(g => g.Name != "Cyravex.SelectionTool.Business.Rules.GeneralInitial" &&
                        g.Name != "Cyravex.SelectionTool.Business.Rules.GeneralFinal");

        rulesEngine.FireAllRules(initialRuleGroup, deviceRuleGroups, finalRuleGroup);
        rulesEngine.RetractAll();

        var constraintViolations = rulesEngine.ConstraintViolations.Where(cv => cv.RuleType == "Error");

        foreach (var constraintViolation in constraintViolations)
        {
            // A violation on a non-device object falls back to its parent; violations tied to
            // neither are ignored.
            var constraintViolationDevice = constraintViolation.Object as Device ?? constraintViolation.Parent as Device;
            if (constraintViolationDevice != null)
            {
                badDeviceIds.Add(constraintViolationDevice.Id);
            }
        }

        // Update messages are a second source of rejection; only the Error type excludes a device.
        var messages = _ruleEngineService.Update(graph).Messages;
        foreach (var message in messages)
        {
            if (message.Type != MessageType.Error)
            {
                continue;
            }

            var constraintViolationDevice = message.AssociatedObject?.Identifiable as Device ?? message.ParentObject?.Identifiable as Device;
            if (constraintViolationDevice != null)
            {
                badDeviceIds.Add(constraintViolationDevice.Id);
            }
        }
    }

    /// <summary>
    /// Maps group-member articles to their devices, drops articles with no device, and lists each
    /// device once by Id.
    /// </summary>
    public IEnumerable<IReadOnlyDevice> GetDevicesWithFrequencyConverterModules(IReadOnlyGraph graph)
    {
        return graph.GetArticles().ToList()
            .Where(x => _productService.IsMemberOfArticleGroup(x.Mlfb, FrequencyConverter))
            .Select(article => article.GetDevice()).Where(parent => parent != null).ToList().DistinctBy(x => x.Id);
    }

    /// <summary>
    /// A null device yields an empty list; otherwise only modules plugged into a slot count.
    /// </summary>
    public IEnumerable<IReadOnlyArticle> GetPluggedFrequencyConverterModules(IReadOnlyDevice device)
    {
        if (device == null)
        {
            return new List<IReadOnlyArticle>();
        }

        return device.GetAllArticles().Where(x =>
            _productService.IsMemberOfArticleGroup(x.Mlfb, FrequencyConverter) && x.GetSlot() != null);
    }
}
