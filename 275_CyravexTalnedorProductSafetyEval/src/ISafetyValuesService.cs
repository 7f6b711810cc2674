using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business;

/// <summary>
///     Represents an interface for evaluating and calculating safety related components.
/// </summary>
public interface ISafetyValuesService
{
	/// <returns>
	///     Converts a <see cref="CcfFactors" /> value to the percentage an architecture will have when reaching this factor.
	/// </returns>
	Percent CcfFactorAsPercent(CcfFactors factor);

	/// <summary>
	/// Gets the MTTFd limit for the given <see cref="ArchitectureIso"/>
	/// </summary>
	int GetMttfdLimit(ArchitectureIso architecture);

	/// <summary>
	///     Gets the safety values based on the <paramref name="group" /> type.
	/// </summary>
	/// <param name="group">The group used to retrieve safety values.</param>
	/// <returns>The safety values of the provided <see cref="Group" />.</returns>
	ISafetyValuesBase GetSafetyValues(Group group);

	/// <summary>
	///     Gets the safety values based on the <paramref name="channel" /> group type.
	/// </summary>
	/// <param name="channel">The <see cref="Channel" /> used to retrieve safety values.</param>
	/// <returns>The <see cref="SafetyValues" /> of the provided <see cref="Channel" />.</returns>
	SafetyValues? GetSafetyValues(Channel channel);

	/// <summary>
	///     Gets safety values for the given <paramref name="group" />.
	/// </summary>
	/// <param name="group">The group to get values for.</param>
	/// <returns>The <see cref="SafetyValues" /> of the provided <see cref="TwoChannelGroup" />.</returns>
	SafetyValues GetSafetyValues(TwoChannelGroup group);

	/// <summary>
	///     Gets the usecase based on the <paramref name="group" /> type.
	/// </summary>
	/// <param name="group">The group used to retrieve usecase.</param>
	/// <returns>The usecase of the provided <see cref="Group" />.</returns>
	UseCase GetUseCase(Group group);
}
