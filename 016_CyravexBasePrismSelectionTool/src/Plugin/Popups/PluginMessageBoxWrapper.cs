/*
 * Turns a plugin's MessageBoxDefinition into a message box shown through the popup service and
 * maps the outcome back. Show resolves the title and message as text keys through the plugin
 * repository in the given culture. It then maps the definition's footer buttons and icon onto
 * popup enums, shows the message and converts the popup's close state into a MessageBoxSelection.
 * All inputs come in through the constructor and the wrapper keeps no other state.
 */
using Cyravex.Plugin;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups
{
    internal class PluginMessageBoxWrapper
    {
        private readonly IPluginRepository _pluginRepository;
        private readonly System.Globalization.CultureInfo _currentCulture;
        private readonly MessageBoxDefinition _definition;
        private readonly IPopupService _popupService;

        public PluginMessageBoxWrapper(IPluginRepository pluginRepository, System.Globalization.CultureInfo currentCulture, MessageBoxDefinition definition, IPopupService popupService)
        {
            _pluginRepository = pluginRepository;
            _currentCulture = currentCulture;
            _definition = definition;
            _popupService = popupService;
        }

        /// <summary>
        /// Any footer value not listed here falls back to a single Ok button.
        /// </summary>
        public PopupButtons GetButton()
        {
            switch (_definition.FooterButtons)
            {
                case Cyravex.Plugin.MessageBoxFooterButtons.Ok:
                    return PopupButtons.Ok;
                case Cyravex.Plugin.MessageBoxFooterButtons.OkCancel:
                    return PopupButtons.OkCancel;
                case Cyravex.Plugin.MessageBoxFooterButtons.YesNo:
                    return PopupButtons.YesNo;
                case Cyravex.Plugin.MessageBoxFooterButtons.YesNoCancel:
                    return PopupButtons.YesNoCancel;
                default:
                    return PopupButtons.Ok;
            }
        }

        /// <summary>
        /// Question has no icon of its own in this mapping and is shown with the Information icon.
        /// Unlisted values show no icon.
        /// </summary>
        private PopupIcon GetImage()
        {
            switch (_definition.Icon)
            {
                case MessageBoxIcons.None:
                    return PopupIcon.None;
                case MessageBoxIcons.Information:
                    return PopupIcon.Information;
                case MessageBoxIcons.Error:
                    return PopupIcon.Error;
                case MessageBoxIcons.Warning:
                    return PopupIcon.Warning;
                case MessageBoxIcons.Question:
                    return PopupIcon.Information;
                case MessageBoxIcons.Success:
                    return PopupIcon.Success;
                default:
                    return PopupIcon.None;
            }
        }

        /// <summary>
        /// The definition's Message is treated as a text key. A null or empty key gives an empty
        /// message. A key with a non-empty translation in the current culture gives that
        /// translation. A key with no translation is shown literally, so the user sees the raw key
        /// text.
        /// </summary>
        private string GetMessage()
        {
            string key = _definition.Message;

            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            string text = _pluginRepository.GetText(key, _currentCulture);

            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }

            return key;
        }

        /// <summary>
        /// Same three-way lookup as GetMessage, applied to the definition's Title key.
        /// </summary>
        private string GetTitle()
        {
            string key = _definition.Title;

            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            string text = _pluginRepository.GetText(key, _currentCulture);

            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }

            return key;
        }

        public MessageBoxSelection Show()
        {
            string text = GetTitle();
            string message = GetMessage();
            PopupIcon image = GetImage();
            PopupButtons button = GetButton();

            // The cast throws InvalidCastException if the popup service returns any other result
            // type.
            PopupResult<object> popupResult = (PopupResult<object>)_popupService.ShowMessage(text, message, button, image);

            switch (popupResult.ResultState)
            {
                case PopupCloseStates.Ok:
                    return MessageBoxSelection.Ok;
                case PopupCloseStates.Yes:
                    return MessageBoxSelection.Yes;
                case PopupCloseStates.No:
                    return MessageBoxSelection.No;
                // Close is reported as Cancel, so callers cannot tell it apart from pressing the
                // Cancel button.
                case PopupCloseStates.Close:
                    return MessageBoxSelection.Cancel;
                case PopupCloseStates.Cancel:
                    return MessageBoxSelection.Cancel;
                // Any other close state maps to Unknown.
                default:
                    return MessageBoxSelection.Unknown;
            }
        }
    }
}
