/*
 * Hosts the load/save content for the portal view and clears out stale temporary cloud files. The
 * constructor starts that cleanup on a background task. Refresh replaces LoadSaveContent with a
 * new open-mode content view model shown in portal mode and announces it. Reset disposes the
 * current content.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ValueObjects;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ViewModels
{
    public class MasterViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;

        public MasterViewModel(IDialogService dialogService, IPopupService popupService)
        {
            _dialogService = dialogService;
            _popupService = popupService;

            // The task is started but not awaited, so construction returns before any file is
            // deleted.
            RemoveOldTempFiles();
        }

        public ContentViewModel LoadSaveContent { get; private set; }

        public override void Refresh()
        {
            base.Refresh();

            LoadSaveContent = new ContentViewModel(LoadSaveActions.Open, _dialogService, _popupService)
            {
                ShowInPortalView = true
            };

            RaisePropertyChanged(nameof(LoadSaveContent));
        }

        private void RemoveOldTempFiles()
        {
            Task.Run(() =>
            {
                string temporaryCloudRootPath = Cyravex.Base.Prism.SelectionTool.Commands.Applications.CloudFileOpenCommand.GetTemporaryCloudRootPath();

                // With no temporary cloud folder configured, or none on disk, there is nothing to
                // clean.
                if (string.IsNullOrEmpty(temporaryCloudRootPath) || Directory.Exists(temporaryCloudRootPath) == false)
                {
                    return;
                }

                // The cutoff is now minus 48 hours: a file last accessed 50 hours ago is deleted,
                // one accessed 47 hours ago is kept.
                var currentDateTime = DateTime.Now.AddDays(-2);

                // Only "*.tiacloud" files directly in the folder are checked. ToList gathers them
                // before any delete begins.
                foreach (var file in Directory.GetFiles(temporaryCloudRootPath, "*.tiacloud")
                    .Select(file => new FileInfo(file))
                    .Where(file => file.LastAccessTime <= currentDateTime).ToList())
                {
                    File.Delete(file.FullName);
                }
            });
        }

        public override void Reset()
        {
            base.Reset();

            // The null check covers a Reset without an earlier Refresh.
            LoadSaveContent?.Dispose();
        }
    }
}
