/*
 * Result of a print operation that exposes only a success flag.
 */
namespace Cyravex.Base.Prism.SelectionTool.Printing
{
    public interface IManagerPrintResult
    {
        bool Success { get; }
    }
}
