/*
 * Adds no keys or members; it differs from other states only by its type.
 */
namespace Cyravex.Base.SelectionTool.States
{
    public class ApplicationLoadingState : ApplicationState
    {
    }
}
