using Shared.Axis.Infrastructure.Interfaces.Factories;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces;

namespace Shared.Motor.Infrastructure.Factories;

/// <summary>
/// Factory implementation for creating instances of <see cref="IMotorSupportedControlModesProvider"/>.
/// </summary>
/// <param name="dbAdapterForPortfolio">dbAdapterForPortfolio</param>
/// <seealso cref="Shared.Axis.Infrastructure.Interfaces.Factories.ISupportedControlModesProviderFactory{T}" />
public class MotorSupportedControlModesProviderFactory(IDBAdapterForPortfolioSelection dbAdapterForPortfolio)
	: ISupportedControlModesProviderFactory<IMotorSupportedControlModesProvider>
{
	/// <summary>
	/// The portfolio database adapter is kept and passed to every provider this factory creates.
	/// </summary>
	private IDBAdapterForPortfolioSelection DbAdapterForPortfolio { get; } = dbAdapterForPortfolio;

	/// <summary>
	/// Creates an instance of a Motor Control Mode.
	/// </summary>
	/// <param name="axis">axis</param>
	/// <returns>Motor Supported Control Modes Provider</returns>
	public ISupportedControlModesProvider Create(SizerAxis axis)
	{
		// The axis argument is not used. Each call returns a new provider over the same adapter,
		// so the result does not vary by axis.
		return new MotorSupportedControlModesProvider(DbAdapterForPortfolio);
	}
}
