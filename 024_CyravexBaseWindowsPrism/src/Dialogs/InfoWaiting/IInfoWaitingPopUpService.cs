using System;
using Cyravex.Text;

namespace Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting
{
    /// <summary>
    /// Service, der für die Anzeige einer Wartemeldung zuständig ist
    /// </summary>
    public interface IInfoWaitingPopUpService : IDisposable
    {
        /// <summary>
        /// STarted den Popup-Thread und blendet das Infowindow ein
        /// </summary>
        /// <param name="title">Titeltext</param>
        /// <param name="actionText">Text des Popup ur einen Durchlauf nach der Dauer anzuzeigen</param>
        /// <param name="textProvider">Text provider</param>
        void StartWaitingPopUp(string title, string actionText, ITextProvider<string> textProvider = null, ProcessInformation processInformation = null);

        /// <summary>
        /// Zeigt nur den Titel des Popups
        /// </summary>
        /// <param name="title">Titel</param>        
        /// <param name="textProvider">Text provider</param>
        void StartWaitingPopUp(string title, ITextProvider<string> textProvider = null, ProcessInformation processInformation = null);

        /// <summary>
        /// Startet den Popup-Thread und blendet das Infowindow ein
        /// </summary>
        /// <param name="time">Angezeigte Dauer der Meldung</param>
        /// <param name="title">Titeltext</param>
        /// <param name="actionText">Text des Popup ur einen Durchlauf nach der Dauer anzuzeigen</param>
        /// <param name="textProvider">Text provider</param>
        void StartWaitingPopUp(int time, string title, string actionText, ITextProvider<string> textProvider = null, ProcessInformation processInformation = null);

        /// <summary>
        /// STarted den Popup-Thread und blendet das Infowindow ein
        /// </summary>
        /// <param name="withoutGui">true - Meldung wird nicht angezeigt - Standardwert</param>
        void StartWaitingPopUp(bool withoutGui = true);

        /// <summary>
        /// Schließt das Wartefenster
        /// </summary>
        void StopWaitingPopUp();
        /// <summary>
        /// Reports the popup's transitions with the values of WaitingPopupStates, including Pause
        /// and Resume.
        /// </summary>
        event Action<WaitingPopupStates> WaitingStateChanged;

        /// <summary>
        /// gibt true, wenn ein WartePopup mit StartWaitingPopupMessage gestartet wurde
        /// </summary>
        bool IsRunning { get; }

        /// <summary>
        /// Pausiert das Warteanimation 
        /// </summary>
        void Pause();

        /// <summary>
        /// Startet das Warteanimation wieder
        /// </summary>
        void Resume();

        /// <summary>
        /// Setzt die angezeigte Infonachricht im Infofenster um zur nächst auszuführenden Aktion
        /// </summary>
        /// <param name="actionText">Infomeldung über die nächste auszuführende Aktion</param>>
        /// <param name="textProvider">provider</param>
        void SetInfoText(string actionText, ITextProvider<string> textProvider = null);
    }
}
