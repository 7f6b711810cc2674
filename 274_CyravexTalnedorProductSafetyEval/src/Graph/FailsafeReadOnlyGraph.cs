/*
 * Gives a read-only graph view cut down to fail-safe items, using one FailsafeDetector built from
 * the caller's string predicate. Articles, devices and top-level groups are filtered, while
 * lookups by id, containers, extensible groups and networks pass straight to the wrapped graph.
 * Devices are picked from the solution graph when at least one of their articles passes the
 * detector, then looked up by id in the read-only graph and wrapped. Every FailsafeGroup and
 * FailsafeDevice it creates gets the same detector and graphs, so the filter stays the same down
 * the hierarchy.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Model = Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter.Graph;

internal class FailsafeReadOnlyGraph : IReadOnlyGraph
{
	private readonly FailsafeDetector _detector;
	private readonly IProductService _product;
	private readonly IReadOnlyGraph _readOnlyGraph;
	private readonly Model::ISolutionGraph _solutionGraph;

	public FailsafeReadOnlyGraph(IReadOnlyGraph readOnlyGraph, Model::ISolutionGraph solutionGraph, IProductService product, Func<string, bool> filter)
	{
		_readOnlyGraph = readOnlyGraph;
		_solutionGraph = solutionGraph;
		_product = product;
		// The detector is built once here and shared with every wrapper made below.
		_detector = new(_readOnlyGraph, solutionGraph, filter);
	}

	private bool HasFailsafeArticle(Model::Device device)
	{
		// Any stops at the first matching article, and a device with no articles is left out.
		return _solutionGraph.GetArticles(device).Any(article => _detector.IsFailsafeArticle(article));
	}

	/// <summary>
	/// Lookups by id skip the filter, so these can return items that the listing methods would
	/// leave out.
	/// </summary>
	public IReadOnlyArticle? GetArticle(string id) => _readOnlyGraph.GetArticle(id);
	public IReadOnlyArticleContainer GetArticleContainer(string id) => _readOnlyGraph.GetArticleContainer(id);
	public IEnumerable<IReadOnlyArticleContainer> GetArticleContainers() => _readOnlyGraph.GetArticleContainers();
	public IEnumerable<IReadOnlyArticle> GetArticles() => _readOnlyGraph.GetArticles().Where(a => _detector.IsFailsafeArticle(a));
	public IReadOnlyDevice? GetDevice(string id) => _readOnlyGraph.GetDevice(id);

	public IEnumerable<IReadOnlyDevice> GetDevices()
	{
		return _solutionGraph
			.GetDevices()
			.Where(HasFailsafeArticle)
			.Select(device => new FailsafeDevice(_readOnlyGraph.GetDevice(device.Id), _solutionGraph, _readOnlyGraph, _detector));
	}

	public IReadOnlyExtensibleGroup? GetExtensibleGroup(string groupId) => _readOnlyGraph.GetExtensibleGroup(groupId);
	public IEnumerable<IReadOnlyExtensibleGroup> GetExtensibleGroups(ExtensibleGroupType type) => _readOnlyGraph.GetExtensibleGroups(type);
	public IEnumerable<IReadOnlyExtensibleGroup> GetExtensibleGroups() => _readOnlyGraph.GetExtensibleGroups();
	public IReadOnlyGroup? GetGroup(string id) => _readOnlyGraph.GetGroup(id);

	public IEnumerable<IReadOnlyGroup> GetGroups()
	{
		// Only the wrapped graph's top-level groups are checked here; their subgroups are wrapped
		// later without a check by FailsafeGroup.GetGroups.
		var groups = _readOnlyGraph.GetGroups().Where(g => _detector.IsFailsafeGroup(g));

		foreach (var group in groups)
		{
			yield return new FailsafeGroup(group, _solutionGraph, _product, _readOnlyGraph, _detector);
		}
	}

	public IReadOnlyNetwork? GetNetwork(string id) => _readOnlyGraph.GetNetwork(id);
	public IReadOnlyNetworkInterface? GetNetworkInterface(string id) => _readOnlyGraph.GetNetworkInterface(id);
	public IEnumerable<IReadOnlyNetwork> GetNetworks() => _readOnlyGraph.GetNetworks();
	/// <summary>
	/// The project root is wrapped without any detector check, so it is always returned.
	/// </summary>
	public IReadOnlyGroup GetProject() => new FailsafeGroup(_readOnlyGraph.GetProject(), _solutionGraph, _product, _readOnlyGraph, _detector);
}
