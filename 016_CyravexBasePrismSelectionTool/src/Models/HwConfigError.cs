/*
 * Error description with a message and a title, used as the failure part of hardware configuration
 * results.
 */
namespace Cyravex.Base.Prism.SelectionTool.Models;

public class HwConfigError
{
    public string Message { get; }
    public string Title { get; }

    public HwConfigError(string message, string title)
    {
        Message = message;
        Title = title;
    }
}
