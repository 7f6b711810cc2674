using System;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.ViewModel
{
    /// <summary>
    /// ViewModel Definition for the InfoBlocking Dialog
    /// </summary>
    public class InfoWaitingPopUpViewModel : DialogViewModelBase
    {
        private const string InfoWaitingPopUp = "InfoWaitingPopUp";
        private const string ProcessAbort = "Process.Abort";

        private string _actionText;
        private bool _withoutGui;

        /// <summary>
        /// Creates a new instance of the <see cref="InfoWaitingPopUpViewModel"/> class.
        /// </summary>
        /// <param name="titleText">The title of the window that is shown. (eg. "Process Waiting"</param>
        /// <param name="actionText">
        /// The current Action that is executed (eg. "Uploading Data..."). 
        /// NOTE: As soon this parameter is null the window is closed.
        /// </param>
        /// <param name="withoutGui">If this parameter is true, that means no gui should be shown. (eg. for silent running)</param>
        /// <param name="processInformation">Must be provided. If Its null, no communication outside the and no cancel within the InfoWaiting dialog is possible</param>
        public InfoWaitingPopUpViewModel(
            string titleText,
            string actionText,
            bool withoutGui,
            ProcessInformation processInformation)
            : base(InfoWaitingPopUp)
        {
            // A null processInformation turns WithCancelation off, so the cancel command can never
            // run.
            TitleText = titleText;
            ProcessInformations = processInformation;

            ActionText = actionText;
            WithoutGui = withoutGui;
            RegistCommands();
        }

        /// <summary>
        /// Gets the text of the Action.
        /// </summary>
        public string ActionText
        {
            get
            {
                return _actionText;
            }

            set
            {
                _actionText = value;
                RaisePropertyChanged(nameof(ActionText));
            }
        }

        internal ProcessInformation ProcessInformations { get; private set; }

        /// <summary>
        /// Gets the title of the window.
        /// </summary>
        public string TitleText { get; private set; }

        /// <summary>
        /// Reflects only whether process information was given, not whether a callback exists.
        /// </summary>
        public bool WithCancelation
        {
            get
            {
                return ProcessInformations != null;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [without GUI].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [without GUI]; otherwise, <c>false</c>.
        /// </value>
        public bool WithoutGui
        {
            get
            {
                return _withoutGui;
            }

            set
            {
                if (value.Equals(_withoutGui))
                {
                    return;
                }

                _withoutGui = value;
                RaisePropertyChanged(nameof(WithoutGui));
            }
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            base.Dispose();

            // Set after the base dispose so the view closes with the text fields already cleared.
            ToBeClosed = true;

            TitleText = null;
            ActionText = null;
            CancelCommand = null;
        }

        /// <summary>
        /// Once a cancel signal was raised the command is disabled, so cancel fires at most once.
        /// </summary>
        private bool OnCancelCommandCanExecute()
        {
            return
                WithCancelation
                && ExitSignal != CommandSignals.Cancel;
        }

        // User cancelled the current action
        private void OnCancelCommandExecute()
        {
            ActionText = TextProvider.GetText(ProcessAbort);
            // Closes the dialog with the cancel signal only when AutoClose is set; otherwise it
            // stays open showing the abort text.
            RaiseCommandSignal(CommandSignals.Cancel, ProcessInformations != null && ProcessInformations.AutoClose);
            RaisePropertyChanged(nameof(ExitSignal));
        }

        public sealed override void RegistCommands()
        {
            base.RegistCommands();
            CancelCommand = new DelegateCommand(OnCancelCommandExecute, OnCancelCommandCanExecute);
        }
    }
}
