/*
 * Lists the auto-saved project documents held by IAutoSaveService, newest creation time first, and
 * lets the user open, save elsewhere or delete each one. Delete and save remove the auto-save
 * entry and then rebuild Projects through LoadData, so the list follows the service. Each name is
 * read from the file's XML: the code finds the first node or n element typed Solution, tries its
 * Name attribute, then tries a legacy key/value properties list. Opening a file also removes its
 * entry, raises RaiseCloseDialog and sends a portal message naming "Projects".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.ServiceLocation;
using Cyravex.State;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Xml;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectRestorer.ViewModel
{
    internal class ProjectRestorerViewModel : ViewModelBase, IProjectRestorerPresenter
    {
        private readonly IAutoSaveService _autoSaveService;
        private readonly IDialogService _dialogService;
        private ObservableCollection<ProjectViewModel> _projects;
        private readonly IPopupService _popupService;

        public ProjectRestorerViewModel(IDialogService dialogService, IAutoSaveService autoSaveService, IPopupService popupService)
        {
            _popupService = popupService;
            // Falls back to the service locator when nothing is injected, because LoadData at the
            // end of the constructor reads from this service.
            _autoSaveService = autoSaveService ?? ServiceLocator.Current.GetInstance<IAutoSaveService>();
            this._dialogService = dialogService;
            this.RegistCommands();
            this.LoadData();
        }

        public event System.Action? RaiseCloseDialog;

        public DelegateCommand<ProjectViewModel> DeleteCommand { get; private set; }

        public DelegateCommand<ProjectViewModel> LoadCommand { get; private set; }

        public ObservableCollection<ProjectViewModel> Projects
        {
            get => _projects;
            set
            {
                // Skips the notification when the same collection is assigned again, but LoadData
                // always builds a new collection, so every reload notifies.
                if (object.Equals((object) value, (object) _projects))
                    return;
                _projects = value;
                this.OnPropertyChanged("Projects");
            }
        }

        public DelegateCommand<ProjectViewModel> SaveCommand { get; private set; }

        private void DeleteCommandExecute(ProjectViewModel viewModel)
        {
            this.DeleteFile(viewModel.FilePath);
            this.LoadData();
        }

        private void DeleteFile(string path)
        {
            // The service takes an array, so a one-element array removes just this document.
            _autoSaveService?.RemoveAutoSaveDocument(new[] { path });
        }

        private static string GetNamePropertyNew(XElement solutionNode)
        {
            return solutionNode.GetAttributeValue("Name");
        }

        /// <summary>
        /// Legacy layout: a properties element whose children each hold a key and a value. For
        /// example, a child with key "Name" and value "Plant A" yields "Plant A". If any step is
        /// missing, the result is an empty string.
        /// </summary>
        private static string GetNamePropertyOld(XElement solutionNode)
        {
            return solutionNode
                .Element(XName.Get("properties"))?
                .Elements()
                .FirstOrDefault(prop => prop.Element(XName.Get("key"))?.Value == "Name")?
                .Element(XName.Get("value"))?.Value ?? string.Empty;
        }

        /// <summary>
        /// Any load or parse failure yields an empty name, so one unreadable file does not stop the
        /// listing.
        /// </summary>
        private static string GetProjectName(string filePath)
        {
            try
            {
                XElement document = XElement.Load(filePath);
                XElement? solutionNode = GetSolutionNode(document);
                if (solutionNode == null)
                    return string.Empty;
                var projectName = GetNamePropertyNew(solutionNode);
                // The Name attribute is preferred, and the legacy list is used only when the
                // attribute yields null or empty.
                return string.IsNullOrEmpty(projectName) ? GetNamePropertyOld(solutionNode) : projectName;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Depth-first search in document order. It matches on local name, so namespaces are
        /// ignored, and it returns null when no Solution element exists.
        /// </summary>
        private static XElement? GetSolutionNode(XElement xElement)
        {
            if ((xElement.Name.LocalName == "node" || xElement.Name.LocalName == "n") && xElement.Attribute("Type")?.Value == "Solution")
                return xElement;
            foreach (var xchild in xElement.Elements())
            {
                XElement? solutionNode = GetSolutionNode(xchild);
                if (solutionNode != null)
                    return solutionNode;
            }
            return null;
        }

        private void LoadCommandExecute(ProjectViewModel viewModel)
        {
            // If the file vanished after the list was built, the list is refreshed instead of
            // opening the file.
            if (! File.Exists(viewModel.FilePath))
            {
                LoadData();
                return;
            }

            FileOpenCommand loadFile = new FileOpenCommand(_popupService);
            loadFile.FilePath = viewModel.FilePath;
            // The auto-save path is opened without being recorded in recent files or applied as
            // the current file.
            loadFile.AddInRecentFiles = false;
            loadFile.ApplyAsCurrentFile = false;
            loadFile.Execute(null);

            // Removing the entry after opening keeps the restored project out of the list. No
            // reload follows, because the dialog closes next.
            DeleteFile(viewModel.FilePath);

            RaiseCloseDialog?.Invoke();

            var client = ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
            client?.Process(new PortalModuleSelectedTechMessage(this, "Projects"));
        }

        private void LoadData()
        {
            var projects = new List<ProjectViewModel>();
            foreach (string projectFilePath in _autoSaveService.GetAutoSaveDocuments())
            {
                FileInfo projectFileInfo = new FileInfo(projectFilePath);
                String projectName = GetProjectName(projectFilePath);
                projects.Add(new ProjectViewModel(projectName, projectFileInfo.CreationTime, projectFilePath));
            }

            // Newest first: a file created at 11:00 is listed above one created at 10:00.
            projects = projects.OrderByDescending(item => item.DateTime).ToList();
            Projects = new ObservableCollection<ProjectViewModel>(projects);
        }

        private void RegistCommands()
        {
            LoadCommand = new DelegateCommand<ProjectViewModel>(LoadCommandExecute);
            SaveCommand = new DelegateCommand<ProjectViewModel>(SaveCommandExecute);
            DeleteCommand = new DelegateCommand<ProjectViewModel>(DeleteCommandExecute);
        }

        internal void Save(ProjectViewModel viewModel, String targetFileName)
        {
            // Copy overwrites an existing target. If the source is gone, nothing is copied or
            // removed, but the list is still reloaded.
            if (File.Exists(viewModel.FilePath))
            {
                File.Copy(viewModel.FilePath, targetFileName, true);
                DeleteFile(viewModel.FilePath);
            }

            LoadData();
        }

        private void SaveCommandExecute(ProjectViewModel viewModel)
        {
            // A missing dialog service or a cancelled dialog leaves the files and the list
            // untouched.
            FileDialog? dialog = _dialogService?.CreateSaveFileDialog("tia", "tia-File");
            if (dialog == null || dialog.ShowDialog() != DialogResult.OK)
                return;

            Save(viewModel, dialog.FileName);
        }

        public override void Refresh()
        {
            LoadData();
        }

        /// <summary>
        /// Intentionally has no state to clear; Refresh is the method that rereads the auto-save
        /// documents.
        /// </summary>
        public override void Reset()
        {
        }
    }

    /// <summary>
    /// Read-only row for one auto-saved file. DateTimeString is formatted once, with the current
    /// culture, when the row is created.
    /// </summary>
    public class ProjectViewModel : ViewModelBase
    {
        public ProjectViewModel(String name, DateTime dateTime, String filePath)
        {
            Name = name;
            DateTime = dateTime;
            DateTimeString = dateTime.ToString(CultureInfo.CurrentCulture);
            FilePath = filePath;
        }

        public DateTime DateTime { get; }

        public String DateTimeString { get; }

        public String FilePath { get; }

        public String Name { get; }
    }
}
