/*
 * Wraps one group so that walking the hierarchy shows only devices that the shared detector
 * accepts. Each accepted device is wrapped in a FailsafeDevice, and child and parent groups are
 * wrapped in new FailsafeGroup instances, so the same filter applies at every level. The name, id,
 * properties, notes and timestamps come straight from the wrapped group, and logical connections
 * are always reported as empty.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Model = Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter.Graph;

internal class FailsafeGroup : IReadOnlyGroup
{
	private readonly FailsafeDetector _detector;
	private readonly IReadOnlyGroup _group;
	/// <summary>
	/// This service is never used here; it is only passed on to the child and parent wrappers so
	/// that they get the same one.
	/// </summary>
	private readonly IProductService _product;
	private readonly IReadOnlyGraph _readOnlyGraph;
	private readonly Model::ISolutionGraph _solutionGraph;

	public FailsafeGroup(IReadOnlyGroup group, Model::ISolutionGraph solutionGraph, IProductService product, IReadOnlyGraph readOnlyGraph, FailsafeDetector detector)
	{
		_group = group;
		_solutionGraph = solutionGraph;
		_product = product;
		_readOnlyGraph = readOnlyGraph;
		_detector = detector;
	}

	public string GetName() => _group.GetName();
	public string Id => _group.Id;
	public IEnumerable<KeyValuePair<string, string>> GetAllProperties() => _group.GetAllProperties();
	public string GetProperty(string key) => _group.GetProperty(key);

	public IEnumerable<IReadOnlyDevice> GetDevices()
	{
		// Because this method uses yield, filtering and wrapping happen lazily, so a device is
		// only checked and wrapped when the caller enumerates it.
		foreach (var d in _group.GetDevices().Where(device => _detector.IsFailsafeDevice(device)))
		{
			yield return new FailsafeDevice(d, _solutionGraph, _readOnlyGraph, _detector);
		}
	}

	public IEnumerable<IReadOnlyGroup> GetGroups()
	{
		// Child groups are wrapped here without any detector check, so a child group with no
		// accepted devices still appears and simply shows no devices.
		return _group.GetGroups().Select(g => new FailsafeGroup(g, _solutionGraph, _product, _readOnlyGraph, _detector));
	}

	public IReadOnlyGroup GetParent()
	{
		// A new wrapper is built on every call, so calling this twice gives two distinct objects
		// around the same parent.
		return new FailsafeGroup(_group.GetParent(), _solutionGraph, _product, _readOnlyGraph, _detector);
	}

	public string Application => _group.Application;
	public string Name => GetName();
	public DateTime CreationTime => _group.CreationTime;
	public string EditorName => _group.EditorName;
	public string ItemNotes => _group.ItemNotes;
	public DateTime LastWriteTime => _group.LastWriteTime;
	/// <summary>
	/// Both overloads return an empty sequence, whatever connection type id is passed.
	/// </summary>
	public IEnumerable<ILogicalConnection> GetLogicalConnections(Guid connectionTypeId) => Enumerable.Empty<ILogicalConnection>();
	public IEnumerable<ILogicalConnection> GetLogicalConnections() => Enumerable.Empty<ILogicalConnection>();
}
