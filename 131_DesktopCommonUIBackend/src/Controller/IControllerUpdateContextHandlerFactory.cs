/*
 * Contract whose Create returns an IControllerUpdateContextHandler.
 */
namespace Desktop.Common.UI.Backend.Controller;

public interface IControllerUpdateContextHandlerFactory
{
    IControllerUpdateContextHandler Create();
}
