/*
 * Popup view model that saves the current solution to a temporary ".tiacloud" file as a cloud
 * project. The constructor takes the solution from the graph, failing if there is none, and uses
 * its name as the starting project name. OverrideExistingProject is true only while the name still
 * matches the cloud project that has the solution's id. On close, a non-overriding save first
 * gives the solution a new business id and the entered name. It then writes the file through
 * FileSaveAsCommand. Cancel closes with FailedClosed and saves nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Cyravex.Base;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ViewModels
{
    public class SaveAsCloudViewModel : BasePopupViewModel
    {
        private const string DialogName = "LoadSave.File.Save.NewCloud";

        /// <summary>
        /// These projects are used only to decide whether the save overwrites the solution's
        /// existing cloud entry.
        /// </summary>
        private IEnumerable<ServerFile> _existingCloudProjects;
        private string _newProjectName;
        private Solution _solution;
        private ISolutionGraph _solutionGraph;

        public SaveAsCloudViewModel(IEnumerable<ServerFile> existingCloudProjects, IServerFileService serverFileService, ISolutionGraph solutionGraph)
        {
            _existingCloudProjects = existingCloudProjects;
            _solutionGraph = solutionGraph;
            _solution = solutionGraph.GetSolution();

            if (_solution is null)
            {
                // A graph without a solution cannot be saved, so construction stops here.
                throw new Exception("Business structure has no solution");
            }

            // The seeded name means a solution already stored under the same name starts in
            // overwrite mode.
            NewProjectName = _solution.Name;

            RegistCommands();
        }

        public string NewProjectName
        {
            get
            {
                return _newProjectName;
            }

            // The setter notifies even for an unchanged value. It re-announces
            // OverrideExistingProject, which depends on the name, and refreshes the commands so
            // the close command's availability follows the name.
            set
            {
                _newProjectName = value;

                RaisePropertyChanged(nameof(NewProjectName));
                RaisePropertyChanged(nameof(OverrideExistingProject));

                RefreshCommands();
            }
        }

        public bool OverrideExistingProject
        {
            get
            {
                // For example, a solution with id "X" and a cloud project with id "X" named "Pump"
                // gives true for "Pump". It gives false for "Pump2", and the comparison is
                // case-sensitive.
                var currentCloudProject = _existingCloudProjects.FirstOrDefault(
                    project => project.Id == _solution.Id);

                if (currentCloudProject is null)
                {
                    return false;
                }

                if (currentCloudProject.Name != NewProjectName)
                {
                    return false;
                }

                return true;
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // References are cleared after the base disposal, so the instance must not be used
            // again.
            _existingCloudProjects = default;
            _solutionGraph = default;
            _solution = default;
        }

        protected override void OnCancelCommandExecute()
        {
            ClosePopup(PopupCloseStates.FailedClosed);
        }

        protected override bool OnCloseCommandCanExecute()
        {
            // Null or empty names block saving; a name of only spaces passes.
            return !string.IsNullOrEmpty(NewProjectName);
        }

        protected override void OnCloseCommandExecute()
        {
            if (!OverrideExistingProject)
            {
                // Solution notifications are switched off around the id and name change and
                // switched back on afterwards.
                _solution.NotificationEnabled = false;
                _solutionGraph.ChangeBusinessId(_solution, KeyGenerator.GenerateKey());
                _solution.Name = NewProjectName;
                _solution.NotificationEnabled = true;
            }

            // Path.GetTempPath ends with a separator, so a solution named "Pump" is written to
            // "Pump.tiacloud" inside the user's temp folder.
            string tempPath = Path.GetTempPath() + _solution.Name + ".tiacloud";
            new FileSaveAsCommand().Execute(tempPath);

            ClosePopup(PopupCloseStates.Closed);
        }

        /// <summary>
        /// This sealed override only calls the base registration.
        /// </summary>
        protected sealed override void RegistCommands()
        {
            base.RegistCommands();
        }
    }
}
