using System.Threading;
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.PortfolioSelection.QueryObjects;

namespace Shared.Axis.DomainServices.Interfaces;

/// <summary>
/// Gives the motor and frequency converter series that fit the portfolio selection queries.
/// </summary>
public interface IPortfolioProductsProvider
{
    PortfolioProducts Provide(MotorQueryValues motorQueryValues, FrequencyConverterQueryValues freqConvQueryValues, CancellationToken cancelToken);
}
