/*
 * Backs the start page: its commands start the new safety area wizard, open a modal report dialog
 * over the explorer's root, and run Safexpert import and export through the explorer. Report
 * creation and export are enabled only while the root holds at least one area. Import and export
 * record a statistics event, with id 120 or 121, only when the explorer's call returns true. The
 * ProgramText properties carry the text ids for the page's labels.
 */
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    internal class StartViewModel : Mvvm.ViewModelBase
    {
        private readonly ILocalization _localization;
        private readonly IPluginPopupService _popupService;
        private readonly IReportPrinter _reportPrinter;
        private readonly ISafetyEvaluationExplorer _explorer;
        private readonly ITranslatorFactory _translatorFactory;
        private readonly IStatistics _statistics;

        public StartViewModel(ISafetyEvaluationExplorer explorer, IPluginPopupService popupService, IReportPrinter reportPrinter,
            ITranslatorFactory servicesTranslatorFactory, IStatistics servicesStatistics, ILocalization localization)
        {
            _explorer = explorer;
            _popupService = popupService;
            _reportPrinter = reportPrinter;
            NewSafetyAreaCommand = new DelegateCommand(OnNewSafetyArea);
            CreateReportCommand = new DelegateCommand(CreateReport, CanCreateReport);
            ImportSafexpertCommand = new DelegateCommand(ImportSafexpert);
            ExportSafexpertCommand = new DelegateCommand(ExportSafexpert, CanExportSafexpert);
            _translatorFactory = servicesTranslatorFactory;
            _statistics = servicesStatistics;
            _localization = localization;
        }

        public DelegateCommand CreateReportCommand { get; }
        public DelegateCommand ImportSafexpertCommand { get; }
        public DelegateCommand ExportSafexpertCommand { get; }
        public DelegateCommand NewSafetyAreaCommand { get; }

        /// <summary>
        /// Text to show on create table button for report.
        /// </summary>
        public ProgramText CreateReportText { get; } = new ProgramText("SafetyEvaluation.EditProject.CreateReport");

        /// <summary>
        /// Text to show on import safexpert button.
        /// </summary>
        public ProgramText ImportSafexpertText { get; } = new ProgramText("SafetyEvaluation.Start.ImportSafexpert");

        /// <summary>
        /// Text to show on export safexpert button.
        /// </summary>
        public ProgramText ExportSafexpertText { get; } = new ProgramText("SafetyEvaluation.Start.ExportSafexpert");

        /// <summary>
        /// Text to show on information area.
        /// </summary>
        public ProgramText InformationText { get; } = new ProgramText("SafetyEvaluation.Start.Information");

        /// <summary>
        /// Text to show on new safety area button.
        /// </summary>
        public ProgramText NewSafetyAreaText { get; } = new ProgramText("SafetyEvaluation.EditProject.NewSafetyArea");

        /// <summary>
        /// Text to show on title.
        /// </summary>
        public ProgramText TitleText { get; } = new ProgramText("SafetyEvaluation.Start.Title");

        /// <summary>
        /// An empty Areas collection disables the report command; CanExportSafexpert makes the same
        /// check with Count.
        /// </summary>
        private bool CanCreateReport()
        {
            return _explorer.Root.Areas.Any();
        }

        private void CreateReport()
        {
            // The dialog view model gets the explorer root together with the printer,
            // localization, translator and statistics services it needs to build the report.
            var vm = new ReportDialogViewModel(_explorer.Root, _popupService, _reportPrinter, _localization, _translatorFactory, _statistics);
            // Footer buttons are off, so the dialog's create command definition is its only action
            // beside the header close button.
            var popupDefinition = new PopupDefinition
            {
                Content = vm,
                HeaderButtons = PopupHeaderButtons.Close,
                Buttons = PopupFooterButtons.None,
                TitleTextId = "SafetyEvaluation.EditProject.CreateReport",
                CloseCommand = vm.CloseCommand,
                CustomCommands = { vm.CreateCommandDefinition }
            };

            _popupService.ShowModal(popupDefinition);
        }

        private void ExportSafexpert()
        {
            // Records the export event only when ShowSafexpertExport returns true; a false result
            // records nothing.
            if (_explorer.ShowSafexpertExport())
            {
                RecordSafexpertEvent(121);
            }
        }

        private bool CanExportSafexpert()
        {
            return _explorer.Root.Areas.Count > 0;
        }

        private void ImportSafexpert()
        {
            // Likewise, a false result from ShowSafexpertImport records nothing.
            if (_explorer.ShowSafexpertImport())
            {
                RecordSafexpertEvent(120);
            }
        }

        private void OnNewSafetyArea()
        {
            // The wizard is started through the explorer, not opened here.
            _explorer.StartSafetyAreaWizard();
        }

        /// <summary>
        /// Sends the event id under the plugin's GUID with one value naming the location, so import
        /// and export events differ only by their id.
        /// </summary>
        private void RecordSafexpertEvent(int eventId)
        {
            var values = new Dictionary<string, string>
            {
                { "Location", "Safety Evaluation" }
            };

            _statistics.Record(Plugin.PluginGuid, eventId, values);
        }
    }
}
