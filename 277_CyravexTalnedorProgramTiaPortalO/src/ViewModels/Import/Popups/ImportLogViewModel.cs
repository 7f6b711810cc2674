/*
 * Popup model that shows the import log's file name and offers a command to reveal that file in
 * Explorer. The command exists only between Refresh, which registers it, and Reset, which clears
 * it to null.
 */
using System;
using System.IO;
using Cyravex.Base;
using Cyravex.Logging;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ViewModels.Import.Popups
{
    internal class ImportLogViewModel : BasePopupViewModel
    {
        private readonly string _logFilePath;

        public ImportLogViewModel(string logFilePath)
        {
            _logFilePath = logFilePath;
        }

        /// <summary>
        /// Keeps only the name part, so "C:\logs\import.log" gives "import.log". A null or empty
        /// path gives null.
        /// </summary>
        public string LogFileName => !string.IsNullOrEmpty(_logFilePath) ? Path.GetFileName(_logFilePath) : null;
        public DelegateCommand OpenLogFilePathCommand { get; private set; }

        private bool OnOpenLogFilePathCommandCanExecute()
        {
            return !string.IsNullOrEmpty(_logFilePath) && File.Exists(_logFilePath);
        }

        private void OnOpenLogFilePathCommandExecute()
        {
            // Checked again because the file may have vanished since CanExecute was evaluated.
            if (!File.Exists(_logFilePath))
                return;

            try
            {
                // The /select switch opens Explorer with the file highlighted. A failure to start
                // is logged, not rethrown.
                ProcessHelper.StartProcess("explorer.exe", $"/select,\"{_logFilePath}\"");
            }
            catch (Exception ex)
            {
                GLog.Error(this, new Exception("file path could not open.", ex));
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            RegistCommands();
        }

        protected override void RegistCommands()
        {
            base.RegistCommands();
            OpenLogFilePathCommand = new DelegateCommand(OnOpenLogFilePathCommandExecute, OnOpenLogFilePathCommandCanExecute);
        }

        protected override void UnregistCommands()
        {
            base.UnregistCommands();
            OpenLogFilePathCommand = null;
        }

        public override void Reset()
        {
            UnregistCommands();
            base.Reset();
        }
    }
}
