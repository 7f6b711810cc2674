/*
 * Bridges the plugin's popup API to the host popup service held in PluginPopupService. Blocking,
 * releasing and closing calls pass through unchanged. Message boxes and popups are first
 * translated field by field from the Sizer-prefixed types into the host's definitions, and the
 * host's message box answer is translated back. Each enum translation is an explicit one-to-one
 * switch that throws InvalidEnumArgumentException for any value it does not list. A member added
 * on either side therefore needs a matching case here.
 */
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Cyravex.Plugin;
using System;
using System.ComponentModel;

namespace Desktop.Plugin
{
    public class SizerPluginPopupService : IPluginPopupService, ISizerPluginPopUpService
    {
        public Cyravex.Plugin.IPluginPopupService PluginPopupService { get; set; }

        public void BlockUserInput()
        {
            PluginPopupService.BlockUserInput();
        }

        public void BlockUserInput(string message)
        {
            PluginPopupService.BlockUserInput(message);
        }

        /// <summary>
        /// The definition is converted before the host sees it, so an unlisted button or icon value
        /// throws and no box appears. The host's answer is converted afterwards, so an unlisted
        /// selection throws only after the box has already been shown.
        /// </summary>
        public SizerMessageBoxSelection ShowMessageBox(SizerMessageBoxDefinition messageBoxDefinition)
        {
            var result = PluginPopupService.ShowMessageBox(Convert(messageBoxDefinition));

            return Convert(result);
        }

        public void BlockUserInput(INotifyPropertyChanged content)
        {
            PluginPopupService.BlockUserInput(content);
        }

        public void Close(object content)
        {
            PluginPopupService.Close(content);
        }

        public void ReleaseUserInput()
        {
            PluginPopupService.ReleaseUserInput();
        }

        /// <summary>
        /// Show and ShowModal share the same conversion. Any difference in behaviour comes only
        /// from the host call they reach.
        /// </summary>
        public void Show(SizerPopupDefinition popup)
        {
            PluginPopupService.Show(Convert(popup));
        }

        public void ShowModal(SizerPopupDefinition popup)
        {
            PluginPopupService.ShowModal(Convert(popup));
        }

        /// <summary>
        /// Matches the five known selections by name; for example, the host's YES becomes
        /// SizerMessageBoxSelection.YES. Any other value, including a number outside the enum,
        /// throws.
        /// </summary>
        private SizerMessageBoxSelection Convert(MessageBoxSelection result)
        {
            switch (result)
            {
                case MessageBoxSelection.NO:
                    return SizerMessageBoxSelection.NO;
                case MessageBoxSelection.YES:
                    return SizerMessageBoxSelection.YES;
                case MessageBoxSelection.CANCEL:
                    return SizerMessageBoxSelection.CANCEL;
                case MessageBoxSelection.OK:
                    return SizerMessageBoxSelection.OK;
                case MessageBoxSelection.CLOSED:
                    return SizerMessageBoxSelection.CLOSED;
                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// A null definition throws NullReferenceException when FooterButtons is read. Only four
        /// footer button sets and six icons are translated. Message and Title are assigned as they
        /// are.
        /// </summary>
        private MessageBoxDefinition Convert(SizerMessageBoxDefinition messageBoxDefinition)
        {
            return new MessageBoxDefinition
            {
                FooterButtons = messageBoxDefinition.FooterButtons switch
                {
                    SizerMessageBoxFooterButtons.NONE => MessageBoxFooterButtons.NONE,
                    SizerMessageBoxFooterButtons.OK => MessageBoxFooterButtons.OK,
                    SizerMessageBoxFooterButtons.OK_CANCEL => MessageBoxFooterButtons.OK_CANCEL,
                    SizerMessageBoxFooterButtons.YES_NO => MessageBoxFooterButtons.YES_NO,
                    _ => throw new InvalidEnumArgumentException()
                },
                Icon = messageBoxDefinition.Icon switch
                {
                    SizerMessageBoxIcons.NONE => MessageBoxIcons.NONE,
                    SizerMessageBoxIcons.ERROR => MessageBoxIcons.ERROR,
                    SizerMessageBoxIcons.INFO => MessageBoxIcons.INFO,
                    SizerMessageBoxIcons.WARN_INFO => MessageBoxIcons.WARN_INFO,
                    SizerMessageBoxIcons.WARN_QUESTION => MessageBoxIcons.WARN_QUESTION,
                    SizerMessageBoxIcons.WARN => MessageBoxIcons.WARN,
                    _ => throw new InvalidEnumArgumentException()
                },
                Message = messageBoxDefinition.Message,
                Title = messageBoxDefinition.Title
            };
        }

        /// <summary>
        /// Content, Region, TitleTextId, the ValidateAsync delegate and all five commands are
        /// assigned as they are, so the host invokes the plugin's own objects. Five enums are
        /// translated: Buttons with nine values, Position with nine, DefaultButton with seven
        /// (keeping the mixed-case None and Yes names), HeaderButtons with two and Size with two.
        /// An unlisted value in any of them aborts the conversion before the host receives a popup.
        /// </summary>
        private PopupDefinition Convert(SizerPopupDefinition popUp)
        {
            return new PopupDefinition
            {
                Content = popUp.Content,
                Region = popUp.Region,
                TitleTextId = popUp.TitleTextId,
                ValidateAsync = popUp.ValidateAsync,
                CancelCommand = popUp.CancelCommand,
                CloseCommand = popUp.CloseCommand,
                NoCommand = popUp.NoCommand,
                OkCommand = popUp.OkCommand,
                YesCommand = popUp.YesCommand,
                Buttons = popUp.Buttons switch
                {
                    SizerPopupFooterButtons.NONE => PopupFooterButtons.NONE,
                    SizerPopupFooterButtons.ABORT => PopupFooterButtons.ABORT,
                    SizerPopupFooterButtons.CANCEL => PopupFooterButtons.CANCEL,
                    SizerPopupFooterButtons.CLOSE => PopupFooterButtons.CLOSE,
                    SizerPopupFooterButtons.OK => PopupFooterButtons.OK,
                    SizerPopupFooterButtons.NO => PopupFooterButtons.NO,
                    SizerPopupFooterButtons.YES => PopupFooterButtons.YES,
                    SizerPopupFooterButtons.OK_CANCEL => PopupFooterButtons.OK_CANCEL,
                    SizerPopupFooterButtons.YES_NO => PopupFooterButtons.YES_NO,
                    _ => throw new InvalidEnumArgumentException()
                },
                Position = popUp.Position switch
                {
                    SizerPopUpPosition.TOP_LEFT => PopupPosition.TOP_LEFT,
                    SizerPopUpPosition.TOP_CENTER => PopupPosition.TOP_CENTER,
                    SizerPopUpPosition.TOP_RIGHT => PopupPosition.TOP_RIGHT,
                    SizerPopUpPosition.MIDDLE_LEFT => PopupPosition.MIDDLE_LEFT,
                    SizerPopUpPosition.MIDDLE_CENTER => PopupPosition.MIDDLE_CENTER,
                    SizerPopUpPosition.MIDDLE_RIGHT => PopupPosition.MIDDLE_RIGHT,
                    SizerPopUpPosition.BOTTOM_LEFT => PopupPosition.BOTTOM_LEFT,
                    SizerPopUpPosition.BOTTOM_CENTER => PopupPosition.BOTTOM_CENTER,
                    SizerPopUpPosition.BOTTOM_RIGHT => PopupPosition.BOTTOM_RIGHT,
                    _ => throw new InvalidEnumArgumentException()
                },
                DefaultButton = popUp.DefaultButton switch
                {
                    SizerPopupFooterButton.None => PopupFooterButton.None,
                    SizerPopupFooterButton.ABORTBUTTON => PopupFooterButton.ABORTBUTTON,
                    SizerPopupFooterButton.CANCELBUTTON => PopupFooterButton.CANCELBUTTON,
                    SizerPopupFooterButton.CLOSEBUTTON => PopupFooterButton.CLOSEBUTTON,
                    SizerPopupFooterButton.OKBUTTON => PopupFooterButton.OKBUTTON,
                    SizerPopupFooterButton.NOBUTTON => PopupFooterButton.NOBUTTON,
                    SizerPopupFooterButton.Yes => PopupFooterButton.Yes,
                    _ => throw new InvalidEnumArgumentException()
                },
                HeaderButtons = popUp.HeaderButtons switch
                {
                    SizerPopupHeaderButtons.NONE => PopupHeaderButtons.NONE,
                    SizerPopupHeaderButtons.EXPANDER => PopupHeaderButtons.EXPANDER,
                    _ => throw new InvalidEnumArgumentException()
                },
                Size = popUp.Size switch
                {
                    SizerPopUpSize.AUTO => PopupSize.AUTO,
                    SizerPopUpSize.INITIAL_SIZE_RELATIVE_PARENT => PopupSize.INITIAL_SIZE_RELATIVE_PARENT,
                    _ => throw new InvalidEnumArgumentException()
                }
            };
        }
    }
}
