using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business;

/// <summary>
///     Represents the persistence boundary for the safety evaluation tool,
///     abstracting the details of data storage and retrieval.
/// </summary>
public interface IPersistence
{
	/// <summary>
	///     Loads the root safety evaluation configuration from the given graph.
	/// </summary>
	/// <param name="graph">The graph to load the data from.</param>
	/// <param name="current">If <see langword="null"/>, a new <see cref="Root"/> is created. Otherwise, the new values are loaded into the given root.</param>
	Root LoadRoot(IReadOnlyGraph graph, ISafetyValuesService safetyValuesService, Root current);

	/// <summary>
	///     Gets all fitting default safety values from a given article
	/// </summary>
	/// <param name="article">The article to check.</param>
	/// <returns>A list of safety values with the given article.</returns>
	IEnumerable<SafetyValues> LoadSafetyValues(IReadOnlyArticle article);

	/// <summary>
	///     Gets all fitting default safety values from a given article and SubsystemType
	/// </summary>
	/// <param name="article">The article to check.</param>
	/// <param name="subsystemType">The SubsystemType of the values to load.</param>
	/// <returns>A list of safety values with the given article.</returns>
	IEnumerable<SafetyValues> LoadSafetyValues(IReadOnlyArticle article, SubsystemType subsystemType);

	/// <summary>
	///     Loads a dictionary of a given article
	/// </summary>
	/// <param name="article">The article to check.</param>
	/// <returns>A <see cref="IDictionary{TKey,TValue}"/> with the given article.</returns>
	Dictionary<string, SafetyValues> LoadSafetyValuesDictionary(IReadOnlyArticle article, SubsystemType subsystemType);

	/// <summary>
	///     Gets all fitting safety values for a given group
	/// </summary>
	/// <param name="article">The article to check.</param>
	/// <param name="group">The group to check.</param>
	/// <returns>A list of safety values with the given group.</returns>
	SafetyValues? LoadSafetyValues(IReadOnlyArticle article, Group group);

	/// <summary>
	///     Gets all fitting safety values for a given group and SubsystemType
	/// </summary>
	/// <param name="article">The article to check.</param>
	/// <param name="group">The group to check.</param>
	/// <param name="subsystemType">The SubsystemType of the values to load.</param>
	/// <returns>A list of safety values with the given article.</returns>
	SafetyValues LoadSafetyValues(IReadOnlyArticle article, Group group, SubsystemType subsystemType, UseCase useCase);

	/// <summary>
	///     Loads the used use case from the given article.
	/// </summary>
	/// <param name="article">The article to load the data from.</param>
	UseCase LoadUseCase(IReadOnlyArticle article);

	/// <summary>
	///     Saves the root safety evaluation configuration to the given graph.
	/// </summary>
	/// <param name="graph">The graph.</param>
	/// <param name="root">The root safety evaluation configuration to be saved.</param>
	void Save(IGraph graph, Root root);
	/// <summary>
	/// The Save overload is chosen at compile time by the static type of the graph argument. A
	/// caller holding a solution graph typed as IGraph reaches the other overload.
	/// </summary>
	void Save(ISolutionGraph graph, Root root);

	/// <summary>
	///     Saves the safety and solution requirements values to the given article.<br />
	///     The saved values are the used SubsystemType, the used architecture and the design standard.
	/// </summary>
	/// <param name="article">The article to save to.</param>
	/// <param name="useCase">The use case to save.</param>
	/// <param name="safetyValues">The safety values to save.</param>
	void Save(IArticle article, UseCase useCase, SafetyValues safetyValues);

	/// <summary>
	///     Saves the safety values for no values only to the given article.<br />
	///     The saved values are the used SubsystemType, the used architecture and the design standard.
	/// </summary>
	/// <param name="article">The article to save to.</param>
	/// <param name="useCase">The use case to save.</param>
	void Save(IArticle article, UseCase useCase);

	/// <summary>
	/// Removes the safety and solution requirements values from the given group.<br />
	/// Thus, the group has no values to save for default.
	/// </summary>
	/// <param name="group">The group to save to.</param>
	void RemoveSafetyValues(Group group);

	/// <summary>
	///     Replaces the safety and solution requirements values on the given article or device.<br />
	///     We take values from device only when the device is configured to use its values as defaults,
	///     but we keep the values on article for optimized loading.
	///     If article is configured to use its values as defaults, we replace them, too, and remove any values saved for the device.
	/// </summary>
	/// <param name="device">The device to check for default values, as we store them with the default article.</param>
	/// <param name="article">The article to save to.</param>
	/// <param name="useCase">The use case to save.</param>
	/// <param name="values">The safety values to save.</param>
	/// <param name="group">The group to save its values to.</param>
	void ReplaceSafetyValues(IReadOnlyDevice device, IReadOnlyArticle article, UseCase useCase, SafetyValues values, Root root, Group group);

	/// <summary>
	///     Replaces the safety and solution requirements values on the given article or device.<br />
	///     We take values from device only when the device is configured to use its values as defaults,
	///     but we keep the values on article for optimized loading.
	///     If article is configured to use its values as defaults, we replace them, too, and remove any values saved for the device.
	/// </summary>
	/// <param name="device">The device to check for default values, as we store them with the default article.</param>
	/// <param name="article">The article to save to.</param>
	/// <param name="useCase">The use case to save.</param>
	/// <param name="values">The safety values to save.</param>
	/// <param name="graph">The graph for device.</param>
	/// <param name="group">The group to save its values to.</param>
	void ReplaceSafetyValues(IReadOnlyDevice device, IReadOnlyArticle article, UseCase useCase, SafetyValues values, IGraph graph, Root root, Group group);

	/// <summary>
	/// Gets the SafetyValue dictionary for a given subsystem type.
	/// </summary>
	/// <param name="article">The article to work with.</param>
	/// <param name="subsystemType">The subsystem type to get the dictionary for.</param>
	Dictionary<string, SafetyValues> GetUseCaseDictionary(IReadOnlyArticle article, SubsystemType subsystemType);

	/// <summary>
	/// Checks if an article has set safety evaluation values.
	/// </summary>
	/// <param name="graph">The workspace.</param>
	bool HasSafetyEvaluationSettings(IReadOnlyGraph graph);
}
