/*
 * Factory creating a control-unit repair configuration controller from a control electronics
 * adapter, a control unit adapter and the configuration input from a controller.
 */
using Desktop.CE.UI.Backend.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Backend.ControlUnitControllers;

public interface IRepairControlUnitConfigControllerFactory
{
    IControlUnitRepairConfigController Create(IControlElectronicsAdapter controlElectronicsAdapter, IControlUnitAdapter controlUnit, IConfigInputFromController inputFromController);
}
