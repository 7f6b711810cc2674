/*
 * Abstract root of the application states. Its protected constructor lets only subclasses create
 * instances.
 */
using Cyravex.State;

namespace Cyravex.Base.SelectionTool.States
{
    public abstract class ApplicationState : InputKeyValuesState
    {
        protected ApplicationState()
        {
        }
    }
}
