/*
 * Links an axis's motor to the article-update flow for linear motors.
 * CreateUpdateArticleController builds an update-article controller from the motor's linear
 * dimension specs. SetUpdatedArticles writes the resulting articles back onto the motor. Both
 * methods fetch the motor from the axis on every call and return without effect when the axis has
 * none.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;

namespace Desktop.Motor.UI.Backend.LinearMotor;

public class RepairLinearMotorConfigController: IRepairConfigController
{
    public RepairLinearMotorConfigController(IAxis axis,
        INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory)
    {
        Axis = axis;
        NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
    }

    public IAxis Axis { get; }
    public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory { get; }
    public bool UseSuccessorProductInfo { get; set; }
    
    public INewUpdateArticleController CreateUpdateArticleController()
    {
        var motor = Axis.GetMotor();
        // With no motor there are no dimension specs to build from, so null is returned and
        // callers must handle it.
        if (motor == null)
        {
            return null;
        }
        var linearMotorDimSpecs = motor.GetLinearMotorDimSpecs();

        // The config input list holds exactly one entry, a ConfigInput4NoInput.
        return NewUpdateMotorArticleControllerFactory.CreateForLinearMotor(Axis, linearMotorDimSpecs, 
                      new List<IConfigInputFromController> 
                      { 
                          new ConfigInput4NoInput()
                              
                      });
    }

    public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
    {
        var motor = Axis.GetMotor();
        // Articles passed in while the axis has no motor are dropped without error.
        if (motor == null)
        {
            return;
        }
        motor.SetUpdatedArticles(updatedArticles);
    }
}
