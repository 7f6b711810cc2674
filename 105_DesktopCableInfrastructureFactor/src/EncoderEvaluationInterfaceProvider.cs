/*
 * Creates the encoder evaluation for an axis, choosing between the standard factory and the
 * drive-system factory. Returns null when the project has no axis for the id.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using System.Globalization;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.Infrastructure.Factories;

public class EncoderEvaluationInterfaceProvider : IEncoderEvaluationInterfaceProvider
{
    private readonly IReadOnlyProject _project;
    private IEncoderEvaluationFactory EncoderEvaluationFactory { get; }
    private IEncoderEvaluationForDriveSystemFactory EncoderEvaluationForDriveSystemFactory { get; }

    public EncoderEvaluationInterfaceProvider(IReadOnlyProject project,
        IEncoderEvaluationFactory encoderEvaluationFactory,
        IEncoderEvaluationForDriveSystemFactory encoderEvaluationForDriveSystemFactory)
    {
        _project = project;
        EncoderEvaluationFactory = encoderEvaluationFactory;
        EncoderEvaluationForDriveSystemFactory = encoderEvaluationForDriveSystemFactory;
    }

    public IEncoderEvaluation CreateEncoderEvaluation(string axisId, CultureInfo cultureInfo)
    {
        // The axis is looked up only to choose the branch. The standard factory still receives the
        // original id string.
        IReadOnlyAxis axis = _project.GetAxis(axisId);
        if (axis == null)
        {
            return null;
        }

        // Only the standard branch uses axisId and cultureInfo. The drive-system factory's Create
        // takes no arguments, so no culture reaches it.
        return !axis.IsAxis4DriveSystem()
            ? EncoderEvaluationFactory.Create(axisId, cultureInfo)
            : EncoderEvaluationForDriveSystemFactory.Create();
    }
}
