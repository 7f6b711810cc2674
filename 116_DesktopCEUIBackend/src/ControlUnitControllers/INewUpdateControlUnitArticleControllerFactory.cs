/*
 * Factory creating an update-article controller for one control unit adapter with the
 * configuration input from its controller.
 */
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Desktop.CE.UI.Backend.ControlUnitControllers;

public interface INewUpdateControlUnitArticleControllerFactory
{
    INewUpdateArticleController CreateForControlUnit(
        IControlUnitAdapter controlUnit,
        IConfigInputFromController inputFromController);
}
