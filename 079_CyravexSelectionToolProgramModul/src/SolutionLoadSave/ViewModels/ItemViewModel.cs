/*
 * Represents one node in the load/save tree: either a project backed by a ProjectFile, or a folder
 * that carries only a name, with child nodes held in a lazily created collection. The lock, share
 * and collaboration flags are all derived from the file's Status and SolutionStatus, so a folder
 * node reports false for each. Dispose and Remove pass disposal down through SubItems.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Cyravex.Base.ValueObjects;
using Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ValueObjects;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ViewModels
{
    [DebuggerDisplay("Name={Name}, Type={_projectFile?.FileType}, SubItems={SubItems.Count}")]
    public class ItemViewModel : ViewModelBase
    {
        #region Construction
        public ItemViewModel(ProjectFile projectFile)
        {
            ProjectFile = projectFile;
        }

        public ItemViewModel(string projectFolder)
        {
            _projectFolder = projectFolder;
        }
        #endregion

        #region Properties
        public string FilePath =>
            ProjectFile?.Path;

        /// <summary>
        /// A solution in LockedButCollaborative state counts as locked here and also as
        /// collaborative in IsCollaborative, so both flags can be true at once.
        /// </summary>
        public bool IsLocked =>
            ProjectFile?.Status == FileStatus.Locked
            || ProjectFile?.SolutionStatus == SolutionStatus.Locked
            || ProjectFile?.SolutionStatus == SolutionStatus.LockedButCollaborative;

        public bool IsShared
            => ProjectFile?.SolutionStatus == SolutionStatus.Shared;

        public bool IsCollaborative
            => ProjectFile?.SolutionStatus == SolutionStatus.CollaborativeWorking
            || ProjectFile?.SolutionStatus == SolutionStatus.LockedButCollaborative;

        public bool IsProjectOwner
            => ProjectFile?.IsProjectOwner ?? false;

        public bool IsProject =>
            ProjectFile != null;

        public bool IsCloudProject =>
            ProjectFile != null
            && ProjectFile.FileType == FileTypes.Cloud;

        public string LastChangedText =>
            ProjectFile?.LastChanged?.ToString(CultureInfo.CurrentCulture.DateTimeFormat);

        /// <summary>
        /// Folder nodes have no ProjectFile, so the folder string given to the second constructor
        /// serves as the display name.
        /// </summary>
        public string Name => ProjectFile == null ? _projectFolder : ProjectFile.Name;

        internal string ProjectId
            => ProjectFile?.Id;

        /// <summary>
        /// Created on first access, so reading SubItems, including from Dispose, never yields null.
        /// </summary>
        public ObservableCollection<ItemViewModel> SubItems =>
            _subItems ??= new ObservableCollection<ItemViewModel>();
        #endregion

        #region Methods
        public override void Dispose()
        {
            base.Dispose();

            ProjectFile = null;
            _projectFolder = null;

            // Children are disposed before the collection is cleared, so every nested level
            // releases its own file and children in turn.
            foreach (var projectItem in SubItems) { projectItem.Dispose(); }
            SubItems.Clear();
        }

        public void Remove(ItemViewModel projectItem)
        {
            if (projectItem == null) { throw new ArgumentNullException(nameof(projectItem)); }

            // Searches direct children only; a grandchild or an unknown item throws instead of
            // being looked for at deeper levels.
            var removeItem = SubItems.FirstOrDefault(item => item == projectItem);
            if (removeItem == null) { throw new Exception("project item not found"); }

            removeItem.Dispose();
            SubItems.Remove(removeItem);
        }
        #endregion

        #region Fields
        internal ProjectFile ProjectFile;

        private string _projectFolder;

        private ObservableCollection<ItemViewModel> _subItems;
        #endregion
    }
}
