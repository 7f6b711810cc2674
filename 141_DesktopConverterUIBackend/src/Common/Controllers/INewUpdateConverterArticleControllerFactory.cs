/*
 * Factory contract for update-article controllers, with separate creators for a frequency
 * converter or motor module on an axis and for a line module.
 */
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.UI.Backend.Common.Controllers;

public interface INewUpdateConverterArticleControllerFactory
{
    /// <summary>
    /// Each target has a pair of overloads; the second also takes IOrderNumbers besides the axis or
    /// line module and the configuration input.
    /// </summary>
    INewUpdateArticleController CreateForFreqConv(IReadOnlyAxis axis, IConfigInputFromController inputFromController);
    INewUpdateArticleController CreateForFreqConv(IReadOnlyAxis axis, IConfigInputFromController inputFromController, IOrderNumbers orderNumbers);
    INewUpdateArticleController CreateForMotorModule(IReadOnlyAxis axis, IConfigInputFromController inputFromController);
    INewUpdateArticleController CreateForMotorModule(IReadOnlyAxis axis, IConfigInputFromController inputFromController, IOrderNumbers orderNumbers);
    INewUpdateArticleController CreateForLineModule(ILineModule lineModule, IConfigInputFromController inputFromController);
    INewUpdateArticleController CreateForLineModule(ILineModule lineModule, IConfigInputFromController inputFromController, IOrderNumbers orderNumbers);
}
