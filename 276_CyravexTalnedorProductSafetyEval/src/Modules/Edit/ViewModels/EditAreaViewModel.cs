/*
 * Backs the editing view of one safety area. Name and description edits are written straight into
 * the Area model, and each effective change calls the explorer's Updated before raising a property
 * change. The commands do four things: open a modal report dialog over the explorer's whole root,
 * run the Safexpert import or export through the explorer, and start the function wizard for this
 * area. A statistics event is recorded only when the import or export call returns true. Labels
 * are ProgramText objects keyed by fixed text IDs.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    internal class EditAreaViewModel : ViewModelBase
    {
        /// <summary>
        /// The area whose name and description are edited. OnNewSafetyFunction falls back to the
        /// root's first area when this is null.
        /// </summary>
        private readonly Area _area;
        private readonly ISafetyEvaluationExplorer _explorer;
        private readonly IPluginPopupService _popupService;
        private readonly IReportPrinter _reportPrinter;
        private readonly ITranslatorFactory _translatorFactory;
        private readonly ILocalization _localization;
        private readonly IStatistics _statistics;

        public ProgramText AreaNameText { get; } = new ProgramText("SafetyEvaluation.EditArea.AreaName");
        public ProgramText CreateReportText { get; } = new ProgramText("SafetyEvaluation.EditProject.CreateReport");
        public ProgramText DefaultAreaName { get; } = new ProgramText("SafetyEvaluation.NewSafetyArea.DefaultName");
        public ProgramText DescriptionText { get; } = new ProgramText("SafetyEvaluation.EditArea.Description");
        public ProgramText ImportSafexpertText { get; } = new ProgramText("SafetyEvaluation.Start.ImportSafexpert");
        public ProgramText ExportSafexpertText { get; } = new ProgramText("SafetyEvaluation.Start.ExportSafexpert");
        public ProgramText NewSafetyFunctionText { get; } = new ProgramText("SafetyEvaluation.EditArea.NewSafetyFunction");
        public ProgramText SafetyStandardText { get; } = new ProgramText("SafetyEvaluation.EditProject.SafetyStandard");

        /// <summary>
        /// The report command gets CanCreateReport as its guard, while the other commands have no
        /// guard.
        /// </summary>
        public EditAreaViewModel(Area area, ISafetyEvaluationExplorer explorer, IPluginPopupService popupService,
            IReportPrinter reportPrinter, IStatistics statistics, ITranslatorFactory translatorFactory, ILocalization localization)
        {
            _area = area;
            _explorer = explorer;
            _popupService = popupService;
            _reportPrinter = reportPrinter;
            NewSafetyFunctionCommand = new DelegateCommand(OnNewSafetyFunction);
            CreateReportCommand = new DelegateCommand(CreateReport, CanCreateReport);
            ImportSafexpertCommand = new DelegateCommand(ImportSafexpert);
            ExportSafexpertCommand = new DelegateCommand(ExportSafexpert);
            _translatorFactory = translatorFactory;
            _localization = localization;
            _statistics = statistics;
        }

        public string AreaName
        {
            get => _area.Name;
            // The equality check uses the raw value before any substitution. For example, clearing
            // a name of "Hall A" stores DefaultAreaName.Text, and the change notification makes
            // the binding re-read the getter and show that default.
            set
            {
                if (_area.Name == value)
                    return;

                _area.Name = string.IsNullOrEmpty(value) ? DefaultAreaName.Text : value;

                _explorer.Updated();
                OnPropertyChanged(nameof(AreaName));
            }
        }

        public DelegateCommand CreateReportCommand { get; }

        public string Description
        {
            get => _area.Description;
            // Unlike AreaName, an empty or null description is stored as given.
            set
            {
                if (_area.Description == value)
                    return;

                _area.Description = value;

                _explorer.Updated();
                OnPropertyChanged(nameof(Description));
            }
        }

        public DelegateCommand ImportSafexpertCommand { get; }

        public DelegateCommand ExportSafexpertCommand { get; }

        public DelegateCommand NewSafetyFunctionCommand { get; }

        /// <summary>
        /// Maps the area's standard to its label. Any standard other than the two listed yields
        /// ProgramText.Empty, so the label stays blank.
        /// </summary>
        public ProgramText SafetyStandard =>
            _area.Standard switch
            {
                Business.Model.SafetyStandard.Iec62061 => new ProgramText("SafetyEvaluation.EditProject.SafetyStandard.Iec62061"),
                Business.Model.SafetyStandard.Iso138491 => new ProgramText("SafetyEvaluation.EditProject.SafetyStandard.Iso138491"),
                _ => ProgramText.Empty
            };

        /// <summary>
        /// Checks the root's areas, not this area. With zero areas in the root, the report command
        /// cannot execute.
        /// </summary>
        private bool CanCreateReport()
        {
            return _explorer.Root.Areas.Any();
        }

        private void CreateReport()
        {
            // The dialog is built over the explorer's whole root, so the report is not limited to
            // this area.
            var createMachineryReportViewModel = new ReportDialogViewModel(_explorer.Root, _popupService, _reportPrinter, _localization, _translatorFactory, _statistics);

            // The popup has only a Close header button and no footer buttons. Report creation is
            // reached through the dialog's own command definition, added as a custom command.
            var popupDefinition = new PopupDefinition
            {
                Content = createMachineryReportViewModel,
                HeaderButtons = PopupHeaderButtons.Close,
                Buttons = PopupFooterButtons.None,
                TitleTextId = "SafetyEvaluation.EditProject.CreateReport",
                CloseCommand = createMachineryReportViewModel.CloseCommand,
                CustomCommands = { createMachineryReportViewModel.CreateCommandDefinition }
            };

            _popupService.ShowModal(popupDefinition);
        }

        private void ImportSafexpert()
        {
            // The event is recorded only when the import call returns true. In that case 120 is
            // passed as the event id.
            if (_explorer.ShowSafexpertImport())
            {
                RecordSafexpertEvent(120);
            }
        }

        private void ExportSafexpert()
        {
            // As with import, recording happens only on a true result, here with event id 121.
            if (_explorer.ShowSafexpertExport())
            {
                RecordSafexpertEvent(121);
            }
        }

        private void OnNewSafetyFunction()
        {
            // If _area is null and the root has no areas, FirstOrDefault gives null, and null is
            // what the wizard receives.
            var area = _area ?? _explorer.Root.Areas.FirstOrDefault();
            _explorer.StartFunctionWizard(area);
        }

        private void RecordSafexpertEvent(int eventId)
        {
            // Every recorded event carries the same single Location property. Only the event id
            // differs.
            var properties = new Dictionary<string, string>
            {
                {"Location", "Safety Evaluation"}
            };
            _statistics.Record(Plugin.PluginGuid, eventId, properties);
        }
    }
}
