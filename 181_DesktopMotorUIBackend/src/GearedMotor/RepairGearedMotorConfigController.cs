/*
 * Repairs the configuration of a geared motor on an axis. It creates an update-article controller
 * through the injected factory and writes updated articles back to the axis motor. Both operations
 * do nothing when the axis currently has no motor.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;

namespace Desktop.Motor.UI.Backend.GearedMotor
{
    public class RepairGearedMotorConfigController : IRepairConfigController
    {
        public bool UseSuccessorProductInfo { get; set; }

        public IAxis Axis { get; }

        public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory { get; }

        public RepairGearedMotorConfigController(
            IAxis axis,
            INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory)
        {
            Axis = axis;
            NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
        }

        /// <summary>
        /// Returns null without a motor. Otherwise the factory receives a single
        /// ConfigInput4NoInput entry as the configuration input list.
        /// </summary>
        public INewUpdateArticleController? CreateUpdateArticleController()
        {
            if (Axis.GetMotor() is null)
            {
                return null;
            }

            var configInputFromControllers = new List<IConfigInputFromController> { new ConfigInput4NoInput() };
            return NewUpdateMotorArticleControllerFactory.CreateForGearedMotor(Axis, configInputFromControllers);
        }

        public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            // The motor is read again on each call instead of being kept from construction.
            Shared.Motor.Infrastructure.Adapter.Interfaces.IMotor? motor = Axis.GetMotor();

            if (motor is null)
            {
                return;
            }

            // An empty list is passed on unchanged.
            motor.SetUpdatedArticles(updatedArticles);
        }
    }
}
