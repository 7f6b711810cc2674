using System.Globalization;
using Shared.Cable.DomainServices.Interfaces;
namespace Shared.Cable.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the encoder evaluation (the encoder interfaces of the control unit) for an axis.
/// </summary>
public interface IEncoderEvaluationFactory
{
    IEncoderEvaluation Create(string axisId, CultureInfo culture);
}
