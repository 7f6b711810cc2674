using System.ComponentModel;

namespace Desktop.Common.UI.Controls.SizerPluginPopUpService
{
    /// <summary>
    /// The popup service the sizer plug-ins use: modal and modeless popups, message boxes and blocking of user
    /// input while work runs. The plug-in host hands it in (190 SizerPluginPopupService passes each call to the
    /// host's IPluginPopupService).
    /// </summary>
    public interface ISizerPluginPopUpService
    {
        void BlockUserInput();

        /// <summary>Blocks user input and shows the message (a text id) meanwhile.</summary>
        void BlockUserInput(string message);

        /// <summary>Blocks user input and shows the content object meanwhile.</summary>
        void BlockUserInput(INotifyPropertyChanged content);

        void ReleaseUserInput();

        /// <summary>Closes the popup that shows this content.</summary>
        void Close(object content);

        void Show(SizerPopupDefinition popup);

        void ShowModal(SizerPopupDefinition popup);

        SizerMessageBoxSelection ShowMessageBox(SizerMessageBoxDefinition messageBoxDefinition);
    }
}
