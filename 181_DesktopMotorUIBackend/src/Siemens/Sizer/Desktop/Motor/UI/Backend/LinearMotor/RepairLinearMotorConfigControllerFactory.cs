using Siemens.Sizer.Desktop.Common.UI.Backend.Controller;
using Siemens.Sizer.Desktop.Motor.UI.Backend.UpdateArticles;
using Siemens.Sizer.Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Siemens.Sizer.Desktop.Motor.UI.Backend.LinearMotor;

/// <summary>
/// Gives each axis its own repair controller; only the article controller factory is shared.
/// </summary>
public class RepairLinearMotorConfigControllerFactory: IRepairLinearMotorConfigControllerFactory
{
    public RepairLinearMotorConfigControllerFactory(INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory)
    {
        NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
    }

    public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory { get; }
    
    public IRepairConfigController Create(IAxis axis)
    {
        return new RepairLinearMotorConfigController(axis, NewUpdateMotorArticleControllerFactory );
    }
}
