/*
 * Repairs a motor module's configuration by producing an update-article controller for the axis's
 * module and writing the chosen updated articles back to it. CreateUpdateArticleController looks
 * up a successor product for the module's primary order number. When UseSuccessorProductInfo is
 * set and a successor exists, the controller is seeded with order numbers built from the
 * successor; otherwise the factory gets only the no-input configuration.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using System.Collections.Generic;
using System.Linq;
using IMotorModule = Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule.IMotorModule;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers
{
    /// <summary>
    /// RepairConfigController for MotorModules
    /// </summary>
    public class RepairMotorModuleConfigController : IRepairConfigController
    {
        public IDBAdapterForSysConstr DbAdapterForSysConstr { get; }
        
        public INewUpdateConverterArticleControllerFactory NewUpdateConverterArticleControllerFactory { get; }
        
        public IAxis Axis { get; }
        
        /// <summary>
        /// Read only in CreateUpdateArticleController, so it must be set before that call to take
        /// effect.
        /// </summary>
        public bool UseSuccessorProductInfo { get; set; }
        
        public RepairMotorModuleConfigController(IDBAdapterForSysConstr dbAdapterForSysConstr, INewUpdateConverterArticleControllerFactory newUpdateConverterArticleControllerFactory, IAxis axis)
        {
            DbAdapterForSysConstr = dbAdapterForSysConstr;
            NewUpdateConverterArticleControllerFactory = newUpdateConverterArticleControllerFactory;
            Axis = axis;
        }

        /// <inheritdoc />
        public INewUpdateArticleController CreateUpdateArticleController()
        {
            var motorModule = Axis.GetMotorModule();
            if (motorModule == null)
            {
                // No motor module on the axis means no controller, and callers receive null.
                return null;
            }
            var orderNumbers = motorModule.GetOrderNumbersForConfiguration();
            
            // The successor query runs whenever order numbers exist, even when
            // UseSuccessorProductInfo is off; its second argument is an empty string.
            var successorProductInfo = orderNumbers == null ? null : DbAdapterForSysConstr.GetSuccessorProduct(orderNumbers.PrimaryOrderNumber, string.Empty);

            if (UseSuccessorProductInfo && successorProductInfo != null && orderNumbers != null)
            {
                // The successor order number fills both the first and third arguments, while the
                // secondary order numbers are kept from the current module.
                var orderNumbersForConfig = new Siemens.Sizer.ConfigurationEngineInterface.Implementation.OrderNumbers(successorProductInfo.SuccessorOrderNumber, orderNumbers.SecondaryOrderNumbers, successorProductInfo.SuccessorOrderNumber);
                return NewUpdateConverterArticleControllerFactory.CreateForMotorModule(Axis, new ConfigInput4NoInput(), orderNumbersForConfig);
            }
            else
            {
                return NewUpdateConverterArticleControllerFactory.CreateForMotorModule(Axis, new ConfigInput4NoInput());
            }
        }

        /// <inheritdoc />
        public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            // An empty list changes nothing. Otherwise the updates go to the axis's current motor
            // module, and nothing happens if the axis has none.
            if (!updatedArticles.Any())
            {
                return;
            }

            Axis.GetMotorModule()?.SetUpdatedArticles(updatedArticles);
        }
    }
}
