// ExportTasksViewModel: the export tasks module's page, the list of cloud ECAD export tasks (written from ExportTasksModule,
// which registers it with the navigation manager, and the task view models beside it).
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.ViewModel;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads.ViewModels
{
    /// <summary>The export tasks, newest first; kept up to date with the export service's task list.</summary>
    public class ExportTasksViewModel : ViewModelBase
    {
        /// <summary>
        /// The service is the only source of tasks. This view model subscribes to its events and
        /// must unsubscribe in Dispose.
        /// </summary>
        private readonly ITstEcadExportService _tstEcadExportService;
        private readonly IQuadatoExportViewModelFactory _viewModelFactory;

        /// <summary>
        /// Handlers are attached before the first UpdateTasks, so the list is filled immediately
        /// and every later service change is tracked.
        /// </summary>
        public ExportTasksViewModel(ITstEcadExportService tstEcadExportService, IQuadatoExportViewModelFactory viewModelFactory)
        {
            _tstEcadExportService = tstEcadExportService;
            _viewModelFactory = viewModelFactory;
            _tstEcadExportService.QuadatoExportTasksChanged += OnTasksChanged;
            _tstEcadExportService.QuadatoExportTaskChanged += OnTaskChanged;
            UpdateTasks();
        }

        public ObservableCollection<QuadatoExportTaskViewModel> ExportTasks { get; } = new();

        public bool HasExportTasks => ExportTasks.Any();

        /// <summary>
        /// Any change to the task list triggers a full rebuild; there is no incremental add or
        /// remove.
        /// </summary>
        private void OnTasksChanged(object sender, EventArgs e) => UpdateTasks();

        /// <summary>
        /// Event args or a task that is null are ignored. A task without a matching view model
        /// forces a full rebuild. A known task is updated in place, so its row keeps its identity.
        /// </summary>
        private void OnTaskChanged(object sender, QuadatoExportTaskChangedEventArgs e)
        {
            var task = e?.ChangedTask;
            if (task == null)
            {
                return;
            }

            var viewModel = ExportTasks.FirstOrDefault(item => item.IsForTask(task));
            if (viewModel == null)
            {
                UpdateTasks();
                return;
            }

            viewModel.Update(task);
        }

        /// <summary>
        /// Rebuilds the list newest first by StartedDate and treats a null task list from the
        /// service as empty. HasExportTasks is computed rather than stored, so its change is raised
        /// by hand after refilling.
        /// </summary>
        private void UpdateTasks()
        {
            ExportTasks.Clear();
            foreach (var task in (_tstEcadExportService.NotifyingExportTasks ?? Enumerable.Empty<IQuadatoExportTask>()).OrderByDescending(task => task.StartedDate))
            {
                ExportTasks.Add(_viewModelFactory.CreateQuadatoExportTaskViewModelFor(task));
            }

            RaisePropertyChanged(nameof(HasExportTasks));
        }

        /// <summary>
        /// A refresh always rebuilds from the service, even when no event has come.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            UpdateTasks();
        }

        /// <summary>
        /// Both handlers are detached first, so the service no longer calls into this view model or
        /// keeps it alive.
        /// </summary>
        public override void Dispose()
        {
            _tstEcadExportService.QuadatoExportTasksChanged -= OnTasksChanged;
            _tstEcadExportService.QuadatoExportTaskChanged -= OnTaskChanged;
            base.Dispose();
        }
    }
}
