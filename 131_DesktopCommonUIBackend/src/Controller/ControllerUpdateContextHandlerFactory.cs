/*
 * Creates a new, independent update context handler with an empty stack on each call.
 */
namespace Desktop.Common.UI.Backend.Controller
{
    public class ControllerUpdateContextHandlerFactory : IControllerUpdateContextHandlerFactory
    {
        public IControllerUpdateContextHandler Create()
        {
            return new ControllerUpdateContextHandler();
        }
    }
}
