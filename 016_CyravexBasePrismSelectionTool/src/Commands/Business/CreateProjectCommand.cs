using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class CreateProjectCommand : BusinessCommand
    {
        private const string ProjectCreate = "SGA.ProjectCreate";
        private IAppSettings _appSettings;
        // ReSharper disable once InconsistentNaming
        private IAppSettings AppSettings => _appSettings ??= ServiceLocator.GetInstance<IAppSettings>();

        /// <summary>
        /// Context-Action für Ablaufanalyse
        /// </summary>
        protected override string CommandActionContext => "CreateButton.Project";


        /// <summary>
        /// Gibt den Namen für das neue Project vor.  
        /// </summary>
        public string ProjectName { get; set; }


        /// <summary>
        /// Gibt das Projekt an, in diem ein neues Projekt angelegt wird
        /// </summary>
        public Project Target { get; set; }


        /// <summary>
        /// Gibt das neue Projekt zurück
        /// </summary>
        public Project NewProject { get; set; }


        /// <summary>
        /// Führt Aktionen nach der <see cref="BusinessCommand.ExecuteInternal"/> aus.
        /// </summary>
        protected override void ActionAfterTransactionContextAction()
        {
        }


        /// <summary>
        /// CanExecute-Methode des Commands
        /// </summary>
        /// <param name="parameter">Command-Parameter</param>
        /// <returns>True, wenn Command ausgeführt werden kann</returns>
        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }


        /// <summary>
        /// Prüft, ob der Command-Parameter gesetzt ist
        /// </summary>
        /// <param name="parameter">Command-Parameter</param>
        /// <returns>True, wenn Parameter gesetzt ist</returns>
        protected override bool CheckExecuteParameter(object parameter)
        {
            return true;
        }


        /// <summary>
        /// Order matters: the project must be in the graph under its target before write times,
        /// editor user and parent editor are set.
        /// </summary>
        private CommandResult CreateProject(Project target, string name)
        {
            NewProject = SolutionFactory.CreateProject(name);
            ProjectHelper.AddProjects(SolutionGraph, target, NewProject);
            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, target);
            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, NewProject);
            AppSettingsHelper.SetDefaultEditorUser(AppSettings, NewProject);
            ProjectHelper.SetDefaultApplicationContent(NewProject);

            // A parent editor is copied in only when the default settings left the new project
            // without one.
            if (!BusinessCommandHelper.HasEditor(NewProject))
            {
                BusinessCommandHelper.AddParentEditor(SolutionGraph, NewProject);
            }

            return CreateResult(NewProject);
        }

        private CommandResult CreateResult(Project project)
        {
            var message = new ProjectCreatedMessage(this, project);
            TransactionContext transactionContext = new TransactionContext(ProjectCreate, message);
            // No facts are published and the rule engine is off; only the created message is
            // recorded for undo.
            return new CommandResult { TransactionContext = transactionContext, DisableRuleEngine = true };
        }


        /// <summary>
        /// Führt den Command aus
        /// </summary>
        /// <param name="parameter">Command-Parameter</param>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // Target property wins over the command parameter, and the currently selected project
            // is the last fallback.
            var target = Target ?? parameter as Project;
            if (default == (Project)target)
            {
                target = StateMachineClientBusiness.GetSelectedProject();
            }

            // With no project from any source nothing is created and the transaction is rolled
            // back.
            if (default == (Project)target)
            {
                return new CommandResult { Rollback = true };
            }

            var name = GetName(target);
            return CreateProject(target, name);
        }


        private string GetName(Project target)
        {
            // A given name is still made unique under the target; otherwise a localized default
            // project name is generated.
            if (!string.IsNullOrEmpty(ProjectName))
            {
                return BusinessCommandHelper.CreateIdentifiableName(SolutionGraph, target, ProjectName, false);
            }

            return BusinessCommandHelper.CreateProjectName(TextAppComponent, SolutionGraph, target, "NAVI.SN.12");
        }
    }
}
