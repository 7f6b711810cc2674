#nullable enable

using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.DriveSystem;

/// <summary>
/// The IUpdateArticleController that is used for a repair (EPP, EPP-Lite) configuration for a drive system.
/// <seealso cref="Desktop.Motor.UI.Backend.DriveSystem" />
/// </summary>
public class RepairDriveSystemConfigController : IRepairConfigController
{
    public bool UseSuccessorProductInfo { get; set; }

    public IAxis Axis
    {
        get;
    }

    public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory
    {
        get;
    }

    public RepairDriveSystemConfigController(
        IAxis axis, INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory)
    {
        Axis = axis;
        NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
    }
        
    public INewUpdateArticleController? CreateUpdateArticleController()
    {
        // Without a motor there is nothing to repair, so no controller is returned.
        if (Axis.GetMotor() == null)
        {
            return null;
        }

        // The repair controller gets a single input that carries no values.
        return NewUpdateMotorArticleControllerFactory.CreateForDriveSystem(
            Axis,
            new List<IConfigInputFromController> { new ConfigInput4NoInput()});
    }

    /// <summary>
    /// The updated articles are set on the motor of the axis, if there is one.
    /// </summary>
    /// <param name="updatedArticles">The updated articles.</param>
    public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
    {
        var motor = Axis.GetMotor();
        // Without a motor the updated articles are dropped.
        motor?.SetUpdatedArticles(updatedArticles);
    }
}
