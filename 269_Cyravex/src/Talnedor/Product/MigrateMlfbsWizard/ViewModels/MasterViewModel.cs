// The article-number migration wizard's dialog view model (missing from the tree, written from MigrateMlfbsWizardModule):
// choose a file, migrate its article numbers, save the result and close.
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.MigrateMlfbsWizard.Helper;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.Talnedor.Product.MigrateMlfbsWizard.ViewModels
{
    /// <summary>
    /// OpenFile loads a source file into the model, and Migrate fills MigratedMlfbs on the UI
    /// thread. Save writes the result and closes the dialog on success. IsMigrating locks all three
    /// commands while a migration runs.
    /// </summary>
    public class MasterViewModel : DialogViewModelBase
    {
        public const string ApplicationModule = "MigrateMlfbsWizard";

        /// <summary>
        /// Reset sets this to null. After that, SourceFilePath reads null and ResultAsNewFile reads
        /// true.
        /// </summary>
        private MigrateMlfbsWizardModel _model;
        private bool _isMigrating;

        public MasterViewModel(MigrateMlfbsWizardModel model) : base(ApplicationModule)
        {
            _model = model;
            // The commands are created only after _model is assigned. The base class receives just
            // the module name.
            RegistCommands();
        }

        private static IDialogService DialogService => ServiceLocator.Current.GetInstance<IDialogService>();

        public ObservableCollection<MigratedMlfb> MigratedMlfbs { get; } = new ObservableCollection<MigratedMlfb>();

        public string SourceFilePath => _model?.SourceFilePath;

        /// <summary>
        /// Reads true when no model is set. True makes Save ask for a target file; false passes a
        /// null path to WriteResult.
        /// </summary>
        public bool ResultAsNewFile
        {
            get => _model?.ResultAsNewFile ?? true;
            set
            {
                _model.ResultAsNewFile = value;
                RaisePropertyChanged();
            }
        }

        public bool IsMigrating
        {
            get => _isMigrating;
            private set
            {
                _isMigrating = value;
                RaisePropertyChanged();
                // Every change re-evaluates the CanExecute guards. The buttons lock when a
                // migration starts and unlock when its callback ends it.
                RefreshCommands();
            }
        }

        public DelegateCommand OpenFileCommand { get; private set; }

        public DelegateCommand MigrateCommand { get; private set; }

        public DelegateCommand SaveCommand { get; private set; }

        public override void RegistCommands()
        {
            OpenFileCommand = new DelegateCommand(OpenFile, () => !IsMigrating);
            // At least one source article number is needed. The "== true" turns a missing model
            // into false instead of null.
            MigrateCommand = new DelegateCommand(Migrate, () => !IsMigrating && _model?.SourceMlfbs.Any() == true);
            SaveCommand = new DelegateCommand(Save, () => !IsMigrating && MigratedMlfbs.Any());
            CloseCommand = new DelegateCommand(() => RaiseCommandSignal(CommandSignals.Close));
            CancelCommand = new DelegateCommand(() => RaiseCommandSignal(CommandSignals.Cancel));
        }

        /// <summary>
        /// The base commands are refreshed first. The null-conditional calls cover a refresh that
        /// happens before RegistCommands has created these commands.
        /// </summary>
        public override void RefreshCommands()
        {
            base.RefreshCommands();
            OpenFileCommand?.RaiseCanExecuteChanged();
            MigrateCommand?.RaiseCanExecuteChanged();
            SaveCommand?.RaiseCanExecuteChanged();
        }

        private void OpenFile()
        {
            // Both Excel and CSV files are accepted. Cancelling the dialog leaves the model, the
            // results and the commands untouched.
            var dialog = DialogService.CreateOpenFileDialog("xlsx", "Excel (*.xlsx)|*.xlsx|CSV (*.csv)|*.csv");
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            _model.ReadSourceFile(dialog.FileName);
            // Results from the previous file are dropped, so Save stays disabled until the new
            // file has been migrated.
            MigratedMlfbs.Clear();
            RaisePropertyChanged(nameof(SourceFilePath));
            RefreshCommands();
        }

        private void Migrate()
        {
            IsMigrating = true;
            // The model's callback is marshalled through Dispatcher.Invoke. This way the
            // ObservableCollection and IsMigrating change on the UI thread that the bindings
            // observe.
            _model.Migrate(results => System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                MigratedMlfbs.Clear();
                foreach (var result in results)
                {
                    // Key is the source article number. The value may be null, in which case the
                    // information column is null and the successor comes from whatever
                    // GetSuccessor returns for null.
                    MigratedMlfbs.Add(new MigratedMlfb(result.Key, MigrateMlfbsWizardModel.GetSuccessor(result.Value), result.Value?.MigrationInformation));
                }

                // IsMigrating is reset only inside the callback. Until the model calls back, all
                // three commands stay disabled.
                IsMigrating = false;
            }));
        }

        private void Save()
        {
            string targetPath = null;
            // When ResultAsNewFile is false, targetPath stays null and no save dialog is shown.
            if (ResultAsNewFile)
            {
                var dialog = DialogService.CreateSaveFileDialog("xlsx", "Excel (*.xlsx)|*.xlsx|CSV (*.csv)|*.csv");
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                targetPath = dialog.FileName;
            }

            // The dialog closes, with true as its result, only when the write succeeds. On failure
            // it stays open.
            _model.WriteResult(targetPath, success =>
            {
                if (success)
                {
                    RaiseCommandSignal(CommandSignals.Close, true);
                }
            });
        }

        public override void Reset()
        {
            // The base is reset first. Then the commands are unregistered, the results emptied and
            // the model dropped.
            base.Reset();
            UnregistCommands();
            MigratedMlfbs.Clear();
            _model = null;
        }

        /// <summary>One row of the wizard's result list.</summary>
        public class MigratedMlfb
        {
            /// <summary>
            /// Each row is set once and never changes. A new migration replaces the rows instead of
            /// updating them.
            /// </summary>
            public MigratedMlfb(string mlfb, string successor, string information)
            {
                Mlfb = mlfb;
                Successor = successor;
                Information = information;
            }

            public string Mlfb { get; }

            public string Successor { get; }

            public string Information { get; }
        }
    }
}
