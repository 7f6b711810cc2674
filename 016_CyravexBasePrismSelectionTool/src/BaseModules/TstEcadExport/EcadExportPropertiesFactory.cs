/*
 * Builds the export property table for a solution graph by asking plugin data providers for a
 * value for every node and every export property. Each identifiable node is paired with each
 * EcadExportProperty value, resolved to a read-only accessor, and passed to every provider that
 * ProviderFilter accepts. Providers are sorted so that sample-plugin providers are asked first.
 * Values are grouped by node id (network ports use their own id), and for each id and property
 * only the first non-null value is kept.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.TstEcad;
using Cyravex.Plugin;
using Cyravex.Plugin.TstEcad;
using Cyravex.Shared.TstEcad;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

public class EcadExportPropertiesFactory {
	private readonly Plugin.IPluginRepository _pluginRepository;
	private readonly Plugin.IPluginGraphAccessorFactory _graphAccessorFactory;

	/// <summary>
	/// Defaults to accepting every provider; a caller can replace it before calling Produce to
	/// narrow the providers asked.
	/// </summary>
	public Func<IQuadatoExportDataProvider, bool> ProviderFilter { get; set; } = _ => true;

	public EcadExportPropertiesFactory(
		Plugin.IPluginRepository pluginRepository,
		Plugin.IPluginGraphAccessorFactory graphAccessorFactory) {
		_pluginRepository = pluginRepository;
		_graphAccessorFactory = graphAccessorFactory;
	}

	public EcadPluginProperties Produce(ISolutionGraph solutionGraph) {
		var allNodes    = GetAllNodes(solutionGraph);
		// Lazy cross product: a graph with 3 nodes and an enum with 4 values yields 12 (node,
		// property) pairs.
		var propertiesList = allNodes.SelectMany(n => AllProperties().Select(p => (n, p)));
		// The comparer ranks sample-plugin providers as greater, so the descending sort puts them
		// first, and their values win the first-value-kept rule in AddToProperties.
		var dataProviders = _pluginRepository
			.GetQuadatoExportDataProviders()
			.Where(ProviderFilter)
			.OrderByDescending(x => x, new IsSamplePluginComparer())
			.ToList();
		var result = new EcadPluginProperties();
		foreach ((Identifiable identifiable, var property) in propertiesList) {
			IReadOnlyAccessor accessor = _graphAccessorFactory.CreateAccessor(identifiable);
			// The first matching case wins, so an accessor that implements more than one of these
			// interfaces is handled only as the earliest one; accessors matching none are skipped.
			switch (accessor) {
				case IReadOnlyExtensibleGroup extensibleGroup:
					AddToProperties(dataProviders.Select(p => p.Provide(property, extensibleGroup)),
					                result,
					                identifiable.Id,
					                property);
					break;
				case IReadOnlyDevice device:
					AddToProperties(dataProviders.Select(p => p.Provide(property, device)),
					                result,
					                identifiable.Id,
					                property);
					break;
				case IReadOnlyArticle article:
					AddToProperties(dataProviders.Select(p => p.Provide(property, article)),
					                result,
					                identifiable.Id,
					                property);
					break;
				case IReadOnlyNetworkInterface networkInterface:
					AddToProperties(dataProviders.Select(p => p.Provide(property, networkInterface)),
					                result,
					                identifiable.Id,
					                property);
					// Each port of the interface is queried with the same property and stored
					// under the port's own id rather than the interface's id.
					foreach (IReadOnlyNetworkPort port in networkInterface.GetNetworkPorts()) {
						AddToProperties(dataProviders.Select(p => p.Provide(property, port)),
						                result,
						                port.Id,
						                property);
					}

					break;
			}
		}
		return result;
	}

	private void AddToProperties(
		IEnumerable<ValueWithUnit> toAdd,
		EcadPluginProperties       properties,
		string                     identifiableId,
		EcadExportProperty         property) {
		// Provider results are produced lazily here, and results flagged IsNull are dropped before
		// they can occupy a slot.
		foreach (ValueWithUnit val in toAdd.Where(v => v.IsNull is false)) {
			if (properties.Properties.TryGetValue(identifiableId, out List<(EcadExportProperty, ValueWithUnit)>? props)) {
				AddPropertySafely(props, property, val);
			} else {
				// The first value for a new id starts its list directly, so AddPropertySafely only
				// sees ids that already have entries.
				properties.Properties.Add(identifiableId, [(property, val)]);
			}
		}
	}

	/// <summary>
	///     This method only adds a property in <paramref name="toProperties"/> if a
	///     property with the same name doesn't already exist in
	///     <paramref name="toProperties"/>
	/// </summary>
	/// <param name="toProperties"> The <see cref="ICollection{T}"/> to check </param>
	/// <param name="ecadExportProperty">
	///     The <see cref="EcadExportProperty"/> to add
	/// </param>
	/// <param name="value"> The <see cref="ValueWithUnit"/> to add </param>
	private void AddPropertySafely( ICollection<(EcadExportProperty, ValueWithUnit)> toProperties,
	                                EcadExportProperty                               ecadExportProperty,
	                                ValueWithUnit                                    value) {
		// When no pair for this property exists, FirstOrDefault returns a default tuple whose
		// value is null, so the pair is added; an existing pair leaves the list unchanged.
		if (toProperties.FirstOrDefault(p => p.Item1 == ecadExportProperty).Item2 == null) {
			toProperties.Add((ecadExportProperty, value));
		}
	}

	private static IEnumerable<EcadExportProperty> AllProperties() {
		// Enum.GetValues returns the values in ascending numeric order, which sets the order in
		// which properties are queried.
		return Enum.GetValues(typeof(EcadExportProperty)).OfType<EcadExportProperty>();
	}

	private static IEnumerable<Identifiable> GetAllNodes(ISolutionGraph solutionGraph) =>
		solutionGraph.Nodes.OfType<Identifiable>();
}
