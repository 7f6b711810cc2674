/*
 * Creates repair controllers for non-geared motors. Every controller it creates gets the single
 * update-article factory this instance received at construction.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend;

public class RepairNonGearedMotorConfigControllerFactory : IRepairNonGearedMotorConfigControllerFactory, IRepairConfigControllerFactory
{
    public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory { get; }

    public RepairNonGearedMotorConfigControllerFactory(
        INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory)
    {
        NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
    }

    /// <summary>
    /// Each call returns a new controller, even for an axis passed before; nothing is cached.
    /// </summary>
    public IRepairConfigController Create(IAxis axis)
    {
        return new RepairNonGearedMotorConfigController(axis, NewUpdateMotorArticleControllerFactory);
    }
}
