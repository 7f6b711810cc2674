/*
 * Creates a RepairLinearMotorConfigController for an axis, giving each one the single
 * update-article controller factory held here.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor;

public class RepairLinearMotorConfigControllerFactory: IRepairLinearMotorConfigControllerFactory
{
    public RepairLinearMotorConfigControllerFactory(INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory)
    {
        NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
    }

    public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory { get; }
    
    /// <summary>
    /// Each call returns a new controller bound to the given axis.
    /// </summary>
    public IRepairConfigController Create(IAxis axis)
    {
        return new RepairLinearMotorConfigController(axis, NewUpdateMotorArticleControllerFactory );
    }
}
