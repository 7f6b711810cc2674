/*
 * Holds arbitrary content for a busy popup, fixed at construction. Its null and string flags let a
 * view pick how to show the content.
 */
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.ViewModels;

internal class BusyPopupViewModel : BasePopupViewModel
{
    public BusyPopupViewModel(object content)
    {
        Content = content;
    }

    public object Content { get; }

    public bool IsNullContent
    {
        get
        {
            return Content == null;
        }
    }

    public bool IsStringContent
    {
        get
        {
            return Content is string;
        }
    }
}
