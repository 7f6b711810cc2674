/*
 * Serves the repair of an adapter geared motor configuration: it creates an update-article
 * controller for the axis and writes updated articles back to the axis's motor. Both operations
 * read the motor from the axis at call time and do nothing when there is none.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor;

public class RepairAdapterGearedMotorConfigController : IRepairConfigController
{
    public bool UseSuccessorProductInfo { get; set; }
    public IAxis Axis { get; }
    public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory { get; }

    public RepairAdapterGearedMotorConfigController(IAxis axis, INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory)
    {
        Axis = axis;
        NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
    }

    public INewUpdateArticleController CreateUpdateArticleController()
    {
        // A null return tells the caller that no update controller can be made while the axis has
        // no motor.
        if (Axis.GetMotor() == null)
            return null;

        // A single ConfigInput4NoInput is passed, so no extra configuration input comes from this
        // controller.
        return NewUpdateMotorArticleControllerFactory.CreateForAdapterGearedMotor(Axis, new List<IConfigInputFromController>
        {
            new ConfigInput4NoInput()
        });
    }

    public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
    {
        var motor = Axis.GetMotor();
        // Without a motor the updated articles are dropped.
        if (motor == null)
            return;
        motor.SetUpdatedArticles(updatedArticles);
    }
}
