/*
 * Creates a repair config controller for one line module, using the configuration input passed in
 * from a controller.
 */
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers;

public interface IRepairLineModuleConfigControllerFactory
{
    IRepairLineModuleConfigController Create(ILineModule lineModule, IConfigInputFromController inputFromController);
}
