/*
 * Abstract base for a result page that runs a configuration calculation while the page is
 * selected. It shows the resulting preview articles, prices, messages and a command that creates
 * devices in a new project. Selecting the page starts a calculation and deselecting cancels it;
 * OnModelChanged restarts it only while the page is selected. Subclasses supply calculation,
 * device creation and default project naming. RefreshAfterCalculation reads Result, which must be
 * set first, then rebuilds the price view models, requests their prices from the core and updates
 * error and warning display.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Base.SelectionTool.Settings;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;

using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    public abstract class ResultPageViewModelBase : PageViewModel
    {
        private readonly string _textIdPrefix;
        private IEnumerable<string> _errorMessages;
        /// <summary>
        /// Warnings start as an empty sequence, while errors start as null until a result is shown.
        /// </summary>
        private IEnumerable<string> _warningMessages = Enumerable.Empty<string>();
        private string _newProjectName;
        private ObservableCollection<PriceViewModel> _previewArticles;
        private bool _calculationFinished;
        private ProjectViewModel _selectedProject;
        private IAdditionalResultPage _additionalResultPage;
        private bool _showErrorMessages;
        private bool _showWarningMessages;
        private bool _showQuantityColumn;
        private PriceMode? _priceMode;

        private readonly IAppSettings _appSettings;


        protected ResultPageViewModelBase(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string textIdPrefix, string iconPath)
            : base(core, compositionModel, textIdPrefix, iconPath)
        {
            _textIdPrefix = textIdPrefix;
            // Resolved once from the global service locator; its PriceMode is copied onto the page
            // after each calculation.
            _appSettings = ServiceLocation.ServiceLocator.Current.GetInstance<IAppSettings>();

            // DelegateCommand re-checks OnCanCreateDevicesExecute only when RaiseCanExecuteChanged
            // is called, which is why the name, project and refresh code call it.
            CreateDevicesCommand = new DelegateCommand(OnCreateDevicesExecute, OnCanCreateDevicesExecute);
        }

        public IAdditionalResultPage AdditionalResultPage
        {
            get
            {
                return _additionalResultPage;
            }
            set
            {
                if (Equals(_additionalResultPage, value))
                {
                    return;
                }
                _additionalResultPage = value;
                RaisePropertyChanged(nameof(AdditionalResultPage));
            }
        }

        public bool CalculationFinished
        {
            get
            {
                return _calculationFinished;
            }
            protected set
            {
                if (value.Equals(_calculationFinished))
                {
                    return;
                }
                _calculationFinished = value;
                RaisePropertyChanged(nameof(CalculationFinished));
            }
        }


        /// <summary>
        /// Text ids are built from the prefix, e.g. "Cfg" gives "Cfg.Result.CalculationInProgress".
        /// </summary>
        public string CalculationInProgressText => Core.TextAppComponent.GetText(_textIdPrefix + ".Result.CalculationInProgress");

        public string CannotCalculateResultText => Core.TextAppComponent.GetText(_textIdPrefix + ".ErrorMessage.CannotCalculateResult");
        public DelegateCommand CreateDevicesCommand { get; }
        public string CreateDevicesText => Core.TextAppComponent.GetText(_textIdPrefix + ".Result.CreateDevices");
        public string CreateInExistingProjectText => Core.TextAppComponent.GetText(_textIdPrefix + ".Result.CreateInExistingProject");
        public string CreateInNewProjectText => Core.TextAppComponent.GetText(_textIdPrefix + ".Result.CreateInNewProject");

        public IEnumerable<string> ErrorMessages
        {
            get
            {
                return _errorMessages;
            }
            protected set
            {
                if (Equals(value, _errorMessages))
                {
                    return;
                }
                _errorMessages = value;
                RaisePropertyChanged(nameof(ErrorMessages));
            }
        }

        /// <summary>
        /// Fixed at false, whatever the composition model reports.
        /// </summary>
        public override bool HasErrors => false;

        public string NewProjectName
        {
            get
            {
                return _newProjectName;
            }
            set
            {
                if (value == _newProjectName)
                {
                    return;
                }
                _newProjectName = value;
                // Raises no PropertyChanged of its own; it only makes the command re-check whether
                // it can run.
                CreateDevicesCommand.RaiseCanExecuteChanged();
            }
        }

        public virtual ObservableCollection<PriceViewModel> PreviewArticles
        {
            get
            {
                return _previewArticles;
            }
            protected set
            {
                if (Equals(value, _previewArticles))
                {
                    return;
                }
                _previewArticles = value;
                RaisePropertyChanged(nameof(PreviewArticles));
            }
        }

        public ObservableCollection<ProjectViewModel> ProjectRoots { get; set; }

        public ConfiguratorResultBase Result { get; set; }

        public ProjectViewModel SelectedProject
        {
            get
            {
                return _selectedProject;
            }
            set
            {
                if (value == _selectedProject)
                {
                    return;
                }
                _selectedProject = value;
                CreateDevicesCommand.RaiseCanExecuteChanged();
                // The one-item collection is replaced on each change, so a multi-selection binding
                // always shows just this project; a null selection gives a collection with one
                // null entry.
                SelectedProjects = new ObservableCollection<ProjectViewModel> { SelectedProject };
                RaisePropertyChanged(nameof(SelectedProject));
                RaisePropertyChanged(nameof(SelectedProjects));
            }
        }

        public ObservableCollection<ProjectViewModel> SelectedProjects { get; private set; }

        public bool ShowErrorMessages
        {
            get
            {
                return _showErrorMessages;
            }
            protected set
            {
                if (value.Equals(_showErrorMessages))
                {
                    return;
                }
                _showErrorMessages = value;
                RaisePropertyChanged(nameof(ShowErrorMessages));
            }
        }

        public bool ShowPrices => Core.CanGetPrices;

        public bool ShowQuantityColumn
        {
            get
            {
                return _showQuantityColumn;
            }
            set
            {
                // Raises a change on every set, even for an equal value.
                _showQuantityColumn = value;
                RaisePropertyChanged(nameof(ShowQuantityColumn));
            }
        }

        public bool ShowWarningMessages
        {
            get
            {
                return _showWarningMessages;
            }
            protected set
            {
                if (value.Equals(_showWarningMessages))
                {
                    return;
                }
                _showWarningMessages = value;
                RaisePropertyChanged(nameof(ShowWarningMessages));
            }
        }

        public IEnumerable<string> WarningMessages
        {
            get
            {
                return _warningMessages;
            }
            protected set
            {
                if (Equals(value, _warningMessages))
                {
                    return;
                }
                _warningMessages = value;
                RaisePropertyChanged(nameof(WarningMessages));
            }
        }

        public void AddDevicesToProject(Project project, ConfiguratorResultBase result)
        {
            // Both entry points funnel into CreateDevices: an existing project comes with a null
            // name, and a new project name comes with a null project.
            CreateDevices(project, null, result);
        }

        public void CreateDevicesInNewProject(string newProjectName, ConfiguratorResultBase result)
        {
            CreateDevices(null, newProjectName, result);
        }

        protected abstract void CreateDevices(Project project, string newProjectNameId, ConfiguratorResultBase result);

        protected static ProjectViewModel GetRootProjectViewModel(ISolutionGraph globalSolutionGraph)
        {
            return new ProjectViewModel(globalSolutionGraph, globalSolutionGraph.GetSolution());
        }

        protected abstract string GetDefaultProjectName(Project parent, string defaultProjectNameId);

        protected virtual bool OnCanCreateDevicesExecute()
        {
            // Null or empty PreviewArticles disables the command.
            return PreviewArticles?.Any() ?? false;
        }

        protected virtual void OnCreateDevicesExecute()
        {
            // Re-checks the guard because Execute can be reached without the framework's
            // can-execute check, and also stops when no Result is set.
            if (!OnCanCreateDevicesExecute() || Result==null)
            {
                return;
            }

            // The command path always creates a new project; NewProjectName must be non-null here
            // because Trim is called on it.
            CreateDevicesInNewProject(NewProjectName.Trim(), Result);
        }

        protected override void OnIsSelectedChanged()
        {
            base.OnIsSelectedChanged();

            // The IsSelected setter ignores equal values, so start and cancel alternate here.
            if (IsSelected)
            {
                StartCalculation();
            }
            else
            {
                CancelCalculation();
            }
        }

        protected abstract void StartCalculation();

        protected abstract void CancelCalculation();

        protected void OnModelChanged()
        {
            if (!IsSelected)
            {
                return;
            }
            // Any running calculation is cancelled before a fresh one starts against the changed
            // model.
            CancelCalculation();
            StartCalculation();
        }

        public PriceMode? PriceMode
        {
            get
            {
                return _priceMode;
            }
            protected set
            {
                if (Equals(value, _priceMode))
                {
                    return;
                }
                _priceMode = value;
                RaisePropertyChanged(nameof(PriceMode));
            }
        }

        public void RefreshAfterCalculation()
        {
            // The old price view models are unsubscribed from core events before being replaced,
            // so they stop reacting to PricesUpdated.
            ResetPreviewArticles();

            var previewArticles = new List<PriceViewModel>();
            foreach (var previewDevice in Result.PreviewDevices)
            {
                // Articles are sorted by Mlfb within each device, while devices keep Result's
                // order. For example, device 1 with B and A plus device 2 with A gives A, B, A.
                var previewArticleViewModels = previewDevice.Articles.Select(article => new PriceViewModel(Core, article.Mlfb, article.Count, previewDevice));
                var orderedPreviewArticles = previewArticleViewModels.OrderBy(a => a.Mlfb);
                previewArticles.AddRange(orderedPreviewArticles);
            }
            PreviewArticles = new ObservableCollection<PriceViewModel>(previewArticles);

            // PriceMode is null whenever the core cannot get prices.
            PriceMode = Core.CanGetPrices ? _appSettings.PriceMode : (PriceMode?)null;

            // Each Mlfb is requested once even when it appears in several devices; each price view
            // model is subscribed to the core's PricesUpdated event.
            Core.RequestPrices(PreviewArticles.Select(article => article.Mlfb).Distinct());

            ErrorMessages = Result.ErrorMessages;
            // Errors show only for an unsuccessful result and warnings only for a successful one
            // with at least one message, so the two never show together.
            ShowErrorMessages = !Result.Successful;

            WarningMessages = Result.WarningMessages;
            ShowWarningMessages = Result.Successful && WarningMessages != null && WarningMessages.Any();

            CalculationFinished = true;

            // PriceViewModel's own ExportQuantityText is null, so the column depends on what the
            // created article view models return.
            ShowQuantityColumn = previewArticles.Any(x => !string.IsNullOrEmpty(x.ExportQuantityText));

            CreateDevicesCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Only detaches the articles from core events; the collection itself stays until
        /// RefreshAfterCalculation replaces it.
        /// </summary>
        protected void ResetPreviewArticles()
        {
            if (PreviewArticles == null)
            {
                return;
            }
            foreach (var previewArticleViewModel in PreviewArticles)
            {
                previewArticleViewModel.Reset();
            }
        }
        /// <summary>
        /// Returns without recording anything when there is no result.
        /// </summary>
        protected void SetStatistics(ConfiguratorResultBase result, Cyravex.Base.Services.IStatisticsService statisticsService, StatisticsEventIds plantconfigurationCreateDevices, StatisticsEventIds plantconfigurationCreateArticles)
        {
            if (result == null)
            {
                return;
            }

            // Counts devices per DeviceTypeId as strings, e.g. three devices of type T1 and one of
            // T2 give {T1: "3", T2: "1"}.
            var devicesCountArgument = result.ResultGraph.GetIdentifiables<Device>().
                                         GroupBy(device => device.DeviceTypeId)
                                         .ToDictionary(grouping => grouping.Key, grouping => grouping.Count().ToString());
            statisticsService.RecordAsync(plantconfigurationCreateDevices,
                                          devicesCountArgument,
                                          Core.LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName);

            // Articles are counted per Mlfb in the same way, and both records carry the current UI
            // culture's two-letter language code.
            var articleCountArgument = result.ResultGraph.GetIdentifiables<Article>().
                                         GroupBy(article => article.Mlfb)
                                         .ToDictionary(grouping => grouping.Key, grouping => grouping.Count().ToString());
            statisticsService.RecordAsync(plantconfigurationCreateArticles,
                                          articleCountArgument,
                                          Core.LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName);
        }

    }
}
