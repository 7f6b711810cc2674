/*
 * Button sets and icons for popups. Members before Custom take implicit values 0 through 9, so
 * reordering them changes their numbers, while Custom stays 99.
 */
namespace Cyravex.Base.Prism.SelectionTool.Services
{
    public enum PopupToShowButtons
    {
        None,
        Ok,
        OkCancel,
        YesNoCancel,
        YesNo,
        Next,
        Accept,
        AcceptCancel,
        Create,
        Apply,
        Custom = 99,
    }

    public enum PopupToShowIcon
    {
        Info,
        Warning,
        Error,
        Question,
    }
}
