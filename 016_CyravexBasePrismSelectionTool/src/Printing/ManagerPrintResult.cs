/*
 * Immutable outcome of a print operation, holding only whether it succeeded.
 */
namespace Cyravex.Base.Prism.SelectionTool.Printing
{
    public class ManagerPrintResult : IManagerPrintResult
    {
        public ManagerPrintResult(bool success)
        {
            Success = success;
        }

        public bool Success { get; }
    }
}
