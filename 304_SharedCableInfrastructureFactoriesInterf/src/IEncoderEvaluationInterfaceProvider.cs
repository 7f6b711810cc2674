using System.Globalization;
using Shared.Cable.DomainServices.Interfaces;
namespace Shared.Cable.Infrastructure.Factories.Interfaces;

/// <summary>
/// Gives the encoder evaluation of an axis, or none where the axis has no control unit to evaluate.
/// </summary>
public interface IEncoderEvaluationInterfaceProvider
{
    IEncoderEvaluation CreateEncoderEvaluation(string axisId, CultureInfo cultureInfo);
}
