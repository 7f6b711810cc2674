/*
 * Creates a RepairDriveSystemConfigController for a given axis, handing every controller the one
 * update-article controller factory received in the constructor.
 */
#nullable enable

using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.DriveSystem;

/// <summary>
/// The factory for the IRepairConfigController.
/// <seealso cref="Desktop.Motor.UI.Backend.DriveSystem" />
/// </summary>
public class RepairDriveSystemConfigControllerFactory : IRepairDriveSystemConfigControllerFactory
{
    public RepairDriveSystemConfigControllerFactory(
        INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory)
    {
        NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
    }

    public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory
    {
        get;
    }

    /// <inheritdoc />
    public IRepairConfigController Create(IAxis axis)
    {
        // Each call returns a new controller, and all of them share the injected factory.
        return new RepairDriveSystemConfigController(axis, NewUpdateMotorArticleControllerFactory);
    }
}
