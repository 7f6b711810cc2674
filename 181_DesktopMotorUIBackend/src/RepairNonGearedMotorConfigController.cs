/*
 * Provides the repair-configuration step for an axis whose motor is treated as non-geared. It
 * hands out a controller for choosing updated articles, built by the injected factory, and writes
 * the chosen articles back to the motor. Both operations fetch the motor from the axis on each
 * call. When the axis has no motor, they do nothing: one returns null and the other returns early.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend;

public class RepairNonGearedMotorConfigController : IRepairConfigController
{
    public IAxis Axis { get; }

    public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory { get; }

    public bool UseSuccessorProductInfo { get; set; }

    public RepairNonGearedMotorConfigController(
        IAxis axis,
        INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory)
    {
        Axis = axis;
        NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
    }

    public INewUpdateArticleController? CreateUpdateArticleController()
    {
        if (Axis.GetMotor() is null)
        {
            return null;
        }

        // A new one-entry input list holding only a ConfigInput4NoInput is built on every call, so
        // no state is shared between created controllers.
        return NewUpdateMotorArticleControllerFactory.CreateForNonGearedMotor(Axis, new List<IConfigInputFromController>
        {
            new ConfigInput4NoInput()
        });
    }

    public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
    {
        var motor = Axis.GetMotor();
        if (motor is null)
        {
            return;
        }

        // The list is passed on unchanged to the motor fetched just above.
        motor.SetUpdatedArticles(updatedArticles);
    }
}
