/*
 * Creates a repair configuration controller for a given axis and hands each one the update-article
 * controller factory it was built with.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor;

public class RepairAdapterGearedMotorConfigControllerFactory : IRepairAdapterGearedMotorConfigControllerFactory
{
    public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory { get; }

    public RepairAdapterGearedMotorConfigControllerFactory(INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory)
    {
        NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
    }

    public IRepairConfigController Create(IAxis axis)
    {
        // A new controller is built on every call; nothing is cached per axis.
        return new RepairAdapterGearedMotorConfigController(axis, NewUpdateMotorArticleControllerFactory);
    }
}
