using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business;

/// <summary>
/// Applies automatic changes and subsequent violations to the given <see cref="Root" />.
/// </summary>
public interface IAutoChangesViolationUpdater
{
	/// <summary>
	/// Runs the auto remover for all changed elements of the registered root element.
	/// </summary>
	void Update();

	/// <summary>
	/// Sets the given <see cref="Root" /> element as the element to work on for all public methods of <see cref="AutoChangesViolationUpdater" />.
	/// </summary>
	/// <param name="root">The safety evaluation configuration that is to be modified.</param>
	void Register(Root root);

	/// <summary>
	/// Sets the given <see cref="PluginModule" /> as the module to work on for all public methods of <see cref="AutoChangesViolationUpdater" />.
	/// </summary>
	void Register(PluginModule module);

	/// <summary>
	/// Creates a report with the automatically changed elements for each <see cref="ISpecificArticle"/> with the help of <see cref="IReportAutoChanges"/>.
	/// </summary>
	/// <param name="autoRemoveChanges">The automatically changed elements.</param>
	void Report(List<AutoRemoveChange> autoRemoveChanges);
}
