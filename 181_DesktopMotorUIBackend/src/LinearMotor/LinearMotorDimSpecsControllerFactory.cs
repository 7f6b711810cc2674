// Written for this build (no file held it): creates the linear motor's dimensioning-specification controller per axis (190 registers it).
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor;

/// <inheritdoc />
public class LinearMotorDimSpecsControllerFactory : ILinearMotorDimSpecsControllerFactory
{
    /// <summary>
    /// These four are set once in the constructor and handed on unchanged to every controller that
    /// Create builds. All controllers from one factory therefore share the same observer,
    /// update-article factory and traversing-distance services.
    /// </summary>
    private IChangeObserver ChangeObserver { get; }
    private INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory { get; }
    private ICalculateTraversingDistanceInputFactory CalculateTraversingDistanceInputFactory { get; }
    /// <summary>
    /// This is the job form of the traversing-distance service. It travels together with the input
    /// factory above into each controller.
    /// </summary>
    private IServiceJobEx<CalculateTraversingDistanceInput, CalculateTraversingDistanceResult> CalculateTraversingDistance { get; }

    /// <summary>
    /// No argument is checked for null. Whatever arrives is stored and passed on as it is.
    /// </summary>
    public LinearMotorDimSpecsControllerFactory(IChangeObserver changeObserver,
        INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory,
        ICalculateTraversingDistanceInputFactory calculateTraversingDistanceInputFactory,
        IServiceJobEx<CalculateTraversingDistanceInput, CalculateTraversingDistanceResult> calculateTraversingDistance)
    {
        ChangeObserver = changeObserver;
        NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
        CalculateTraversingDistanceInputFactory = calculateTraversingDistanceInputFactory;
        CalculateTraversingDistance = calculateTraversingDistance;
    }

    /// <inheritdoc />
    public ILinearMotorDimSpecsController Create(IAxis axis)
    {
        // Nothing is cached. Each call builds a new controller, so two calls for the same axis
        // give two separate controllers that share only the injected services.
        return new LinearMotorDimSpecsController(axis, ChangeObserver, NewUpdateMotorArticleControllerFactory,
            CalculateTraversingDistanceInputFactory, CalculateTraversingDistance);
    }
}
