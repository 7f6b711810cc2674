/*
 * Holds the data for a warning or information icon in the diagram: the text shown beside it, its
 * automation ids and background, and a command that opens a message box with the full message. The
 * first constructor shortens the message for display. The second shows the message unchanged and
 * always uses the warning icon.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class WarningViewModel : SldComponentViewModel
    {

        #region WarningIcon

        private readonly IPluginPopupService m_PopupService;
        private readonly string m_Message;
        private readonly string m_Title;
        private readonly string m_WarningInfo;

        /// <summary>
        /// Only the plain warning icon gets a transparent background; info and combined icons get
        /// white.
        /// </summary>
        public Brush IconBackground => Icon == IconType.WarningIcon ? Brushes.Transparent : Brushes.White;
        public string WarningButtonAutomationId => Icon is IconType.InfoIcon or IconType.InfoAndWarning ? "InfoButton" : "WarningButton";
        public string WarningIconAutomationId => Icon is IconType.InfoIcon or IconType.InfoAndWarning ? "InfoIcon" : "WarningIcon";
        public IconType Icon { get; }
        public string WarningInfo => m_WarningInfo;
        public Visibility MessageVisibility { get; set; }

        public WarningViewModel(IPluginPopupService popupService, string message, string title, bool showMessage = false, IconType iconType = IconType.WarningIcon)
        {
            m_PopupService = popupService;
            m_Message = message;
            m_Title = title;
            Icon = iconType;

            // Splitting the message into its parts, separated by \n, \r, or the '.' symbol.
            // The message parts are located at index [0] and [4].
            // If the message has no linebreaks or is not formatted in this way, the whole message should be displayed in its entirety.
            try
            {
                // Split keeps empty parts. For example, Title.\r\n\nBody gives "Title", three
                // empty parts and "Body", shown as Title and Body on two lines. With exactly four
                // parts, reading index 4 throws and the catch falls back to the full message;
                // fewer parts use the full message directly.
                var messages = m_Message?.Split('\n', '\r', '.');
                m_WarningInfo = messages !=null && messages.Length >= 4 ? messages[0] + "\n" + messages[4] : m_Message;
            }
            catch (IndexOutOfRangeException)
            {
                m_WarningInfo = m_Message;
            }
            MessageVisibility = showMessage ? Visibility.Visible : Visibility.Collapsed;
        }

        public WarningViewModel(IPluginPopupService popupService, bool showMessage, string message, string title)
        {
            m_PopupService = popupService;
            // There is no splitting here, so the shown text is the message as given.
            m_WarningInfo = m_Message = message;
            m_Title = title;
            Icon = IconType.WarningIcon;

            MessageVisibility = showMessage ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion

        /// <summary>
        /// Each read of the property creates a new command. The box shows the full, unshortened
        /// message, with the information icon for info and combined types and the warning icon
        /// otherwise. Without a popup service nothing is shown.
        /// </summary>
        public ICommand WarningClick => new DelegateCommand(() =>
            {
                var icon = EnumUtility.IsOneOf(Icon, IconType.InfoIcon, IconType.InfoAndWarning) ? MessageBoxIcons.Information : MessageBoxIcons.Warning;

                m_PopupService?.ShowMessageBox(new MessageBoxDefinition
                {
                    Title = m_Title,
                    Message = m_Message,
                    Icon = icon,
                    FooterButtons = MessageBoxFooterButtons.Ok
                });
            });
    }
}
