// PopupToShowExtensions: shows a PopupToShow (a message with 016's button and icon kinds) through 283's popup service,
// as the project open paths of 079 do (missing from the first commit: the two enum versions meet here by name).
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    public static class PopupToShowExtensions
    {
        public static PopupResult<object> ShowMessage(this IPopupService popupService, string title, string message,
            PopupToShowButtons buttons, PopupToShowIcon icon)
        {
            return popupService.ShowMessage(title, message, buttons.ToPopupButtons(), icon.ToPopupIcon());
        }

        /// <summary>
        /// The button sets that 283 has keep their kind; a single confirming button (Next, Accept, Create, Apply, a
        /// custom or no set) becomes Ok, AcceptCancel becomes OkCancel.
        /// </summary>
        public static PopupButtons ToPopupButtons(this PopupToShowButtons buttons)
        {
            switch (buttons)
            {
                case PopupToShowButtons.OkCancel:
                case PopupToShowButtons.AcceptCancel:
                    return PopupButtons.OkCancel;
                case PopupToShowButtons.YesNo:
                    return PopupButtons.YesNo;
                case PopupToShowButtons.YesNoCancel:
                    return PopupButtons.YesNoCancel;
                default:
                    return PopupButtons.Ok;
            }
        }

        public static PopupIcon ToPopupIcon(this PopupToShowIcon icon)
        {
            switch (icon)
            {
                case PopupToShowIcon.Warning:
                    return PopupIcon.Warning;
                case PopupToShowIcon.Error:
                    return PopupIcon.Error;
                case PopupToShowIcon.Question:
                    return PopupIcon.Question;
                default:
                    return PopupIcon.Information;
            }
        }
    }
}
