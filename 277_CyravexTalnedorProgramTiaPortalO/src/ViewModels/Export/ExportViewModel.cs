/*
 * Exports the solution graph as an aml file, optionally followed by an option-handling export,
 * from a popup whose main flag and three version flags drive both the export settings and whether
 * the export command may run. The command asks for a target file through a save dialog and stores
 * it in ExportPath. ProcessExport then builds AmlExportSettings, confirms overwriting, writes the
 * file, records statistics and reports success in a message box or failure in an error popup. The
 * chosen version is written to AppSettings on each version flag change and restored from there in
 * the constructor.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Applications.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform;
using Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;
using Cyravex.Aml.Common.Serialization;
using Cyravex.Text;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Program.TiaPortalOpenness.ViewModels.Export.Popups;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Export.Popups;
using Enh = Cyravex.Business.GlobalConstants.StatisticsEventIds;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.Commands;
using Cyravex.IO;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Platform.AutomationMl;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ViewModels.Export
{
    internal class ExportViewModel : MasterViewModel
    {
        private struct UnmodifiableConstants
        {
            public const string WriterName = "TIA Selection Tool";
            public const string WriterId = "FED65893-2424-4D18-96D1-BF30D6877D86:V1.0";
        }

        private const string WithoutOptionHandling = "WithoutOptionHandling";
        private const string WithOptionHandling = "WithOptionHandling";
        private readonly ServiceWrapper _serviceWrapper;
        private readonly IAppComponent _appComponent;
        /// <summary>
        /// Main flag. While false, the export command is enabled whatever the version flags are,
        /// and option handling is neither offered nor exported.
        /// </summary>
        private bool _tiaPortalChecked;
        private bool _tiaPortalV18Checked;
        private bool _tiaPortalV19Checked;
        private bool _tiaPortalV20Checked;

        public ExportViewModel(TiaPortalOpennessMetaInfo metaInfo, ServiceWrapper serviceWrapper,
            IAppComponent appComponent)
            : base(metaInfo, serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
            _appComponent = appComponent;
            // The command must exist before the setters below run, because each setter calls
            // ExportCommand.RaiseCanExecuteChanged.
            ExportCommand = new AsyncCommand(OnExportCommandExecuteAsync, CanExecuteExportCommand);
            TiaPortalChecked = true;
            // Restoring goes through a version setter, which writes the same value straight back
            // to AppSettings.
            SetDefaultTiaPortalExportVersion();
        }

        private bool CanExecuteExportCommand()
        {
            // Export needs at least one version flag while the main flag is set. For example,
            // TiaPortalChecked true with all three version flags false disables export, while
            // TiaPortalChecked false enables it.
            return TiaPortalV18Checked || TiaPortalV19Checked || TiaPortalV20Checked || !TiaPortalChecked;
        }

        public AsyncCommand ExportCommand { get; }
        public bool ExportOptionHandlingChecked { get; set; }
        private string ExportPath { get; set; }

        /// <summary>
        /// Rescans the solution graph on each read. Only the main flag setter raises its change
        /// notification; device changes alone do not.
        /// </summary>
        public bool ShowOptionHandling => _tiaPortalChecked && IsOptionHandlingEnabled();

        public bool TiaPortalChecked
        {
            get => _tiaPortalChecked;
            set
            {
                if (value == _tiaPortalChecked)
                    return;

                _tiaPortalChecked = value;
                ExportCommand.RaiseCanExecuteChanged();
                OnPropertyChanged(nameof(TiaPortalChecked));
                OnPropertyChanged(nameof(ShowOptionHandling));
            }
        }

        public bool TiaPortalV18Checked
        {
            get => _tiaPortalV18Checked;
            set
            {
                if (value == _tiaPortalV18Checked)
                    return;
                
                _tiaPortalV18Checked = value;
                // Saves before notifying, so the stored default follows GetExportSelection's
                // priority rather than this flag alone. Clearing every flag stores TiaPortalV20.
                SaveDefaultTiaPortalExportVersion();
                ExportCommand.RaiseCanExecuteChanged();
                OnPropertyChanged(nameof(TiaPortalV18Checked));
            }
        }


        public bool TiaPortalV19Checked
        {
            get => _tiaPortalV19Checked;
            set
            {
                if (value == _tiaPortalV19Checked)
                    return;
                
                _tiaPortalV19Checked = value;
                SaveDefaultTiaPortalExportVersion();
                ExportCommand.RaiseCanExecuteChanged();
                OnPropertyChanged(nameof(TiaPortalV19Checked));
            }
        }

        public bool TiaPortalV20Checked
        {
            get => _tiaPortalV20Checked;
            set
            {
                if (value == _tiaPortalV20Checked)
                    return;
                
                _tiaPortalV20Checked = value;
                SaveDefaultTiaPortalExportVersion();
                ExportCommand.RaiseCanExecuteChanged();
                OnPropertyChanged(nameof(TiaPortalV20Checked));
            }
        }
        
        private bool IsOptionHandlingEnabled()
        {
            return ServiceWrapper.SolutionGraph.GetIdentifiables<Device>()
                .Any(device => device.GetBooleanProperty("ConfigurationControl"));
        }

        private async Task OnExportCommandExecuteAsync()
        {
            // The start folder and the solution name seed the dialog. A missing DialogService, or
            // any result but OK, does nothing and leaves the popup open.
            string path = ExportHelper.GetExportFilePath(_appComponent);

            System.Windows.Forms.FileDialog fileDialog =
                ServiceWrapper.DialogService?.CreateSaveFileDialog("aml", _appComponent.GetTiaFileFormat(), path,
                    ServiceWrapper.SolutionGraph.GetSolution().Name);

            if (fileDialog == null || fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // Must be set before ProcessExport, because CreateExportSettings and the overwrite
            // check read this property rather than the parameter.
            ExportPath = fileDialog.FileName;
            await ProcessExport(ExportPath);
            // Reached after success, after a prompt stopped the export, and after failure, because
            // ProcessExport catches its own exceptions.
            ClosePopup();
        }

        private async Task ProcessExport(string exportPath)
        {
            try
            {
                // Settings are built before the overwrite prompt, so the path and version
                // selection are fixed at this point.
                AmlExportSettings settings = CreateExportSettings();

                string ohDbPath = Path.Combine(ExportPath, "OHDataset.db");
                // The prompt appears when either the chosen file or the OHDataset.db path already
                // exists. Anything but OK returns before anything is written.
                if (File.Exists(exportPath) || File.Exists(ohDbPath))
                {
                    MessageBoxResult result = ShowOverrideMessageBox();
                    if (result != MessageBoxResult.OK)
                        return;
                }

                // The aml file is written before the mixed-device check. A non-OK result there
                // keeps the file but skips the option-handling export and the success message.
                await ExportAmlFile(settings, exportPath);

                IList<Device> siplusSimaticMixedDevices = SiplusHelper.GetSiplusSimaticMixedDevices(_serviceWrapper.SolutionGraph, _serviceWrapper.ProductService);
                if (siplusSimaticMixedDevices.Any())
                {
                    MessageBoxResult result = ShowSiplusSimaticMixedDevicesBox(siplusSimaticMixedDevices);
                    if (result != MessageBoxResult.OK)
                        return;
                }
                
                // Option handling is exported only when both the main flag and
                // ExportOptionHandlingChecked are set. ShowOptionHandling is not consulted here.
                if (!TiaPortalChecked || !ExportOptionHandlingChecked)
                {
                    ShowSuccessfulExportMessageBox();
                    return;
                }
                
                await ExportOptionHandlingFile(settings);
                ShowSuccessfulExportMessageBox();
            }
            catch (Exception ex)
            {
                GLog.Error(this, ex);
                var viewModel = new ExportErrorPopupViewModel();
                viewModel.Refresh();
                _serviceWrapper.PopupService?.ShowModal<ExportErrorPopupView>(viewModel);
                viewModel.Reset();
            }
        }

        private void ShowSuccessfulExportMessageBox()
        {
            _serviceWrapper.DialogService?.ShowMessageBox(null, _serviceWrapper.TextAppComponent.GetText("TiaPortalOpenness.Export.Text"), _serviceWrapper.TextAppComponent.GetText("TiaPortalOpenness.Export"), MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// The returned informations object is only disposed. Whatever the service produces is
        /// driven by the settings, including ExportFilePath.
        /// </summary>
        private async Task ExportOptionHandlingFile(AmlExportSettings settings)
        {
            using IImportExportInformations _ = await ServiceWrapper.OptionHandlingProjectImportExportService.ExportAsync(settings);
        }

        /// <summary>
        /// Writes the service's export stream to the path. It then records an ExportAml statistic
        /// holding the writer header info and a Mode, using the same condition that decides the
        /// option-handling export.
        /// </summary>
        private async Task ExportAmlFile(AmlExportSettings settings, string amlFilePath)
        {
            using IImportExportInformations informations = await ServiceWrapper.AmlProjectImportExportService.ExportAsync(settings);
            informations.ExportStream.ToFile(amlFilePath);
            Dictionary<string, string> statisticsDic = new Dictionary<string, string>
            {
                { "Source", informations.WriterHeaderInfo },
                { "Mode", TiaPortalChecked && ExportOptionHandlingChecked ? WithOptionHandling : WithoutOptionHandling }
            };

            // Not awaited, so the export goes on without waiting for the recording.
            ServiceWrapper.StatisticsService.RecordAsync(Enh.ExportAml, statisticsDic);
        }

        private AmlExportSettings CreateExportSettings()
        {
            var writerHeader = new WriterHeader
            {
                Name = UnmodifiableConstants.WriterName,
                Id = UnmodifiableConstants.WriterId
            };
            
            var settings = new AmlExportSettings
            {
                ExportAccessories = true,
                ExportFilePath = ExportPath,
                Selection = GetExportSelection(),
                SolutionGraph = ServiceWrapper.SolutionGraph,
                WriterHeader = writerHeader,
            };
            return settings;
        }

        private ExportSelection GetExportSelection()
        {
            // Checked in the order V18, V19, V20. With V18 and V20 both set the result is
            // TiaPortalV18; with none set it falls back to TiaPortalV20.
            if (TiaPortalV18Checked)
            {
                return ExportSelection.TiaPortalV18;
            }

            if (TiaPortalV19Checked)
            {
                return ExportSelection.TiaPortalV19;
            }

            return ExportSelection.TiaPortalV20;
        }

        private void SaveDefaultTiaPortalExportVersion()
        {
            ExportSelection exportSelection = GetExportSelection();
            // Stored as the enum member name, which is exactly what the switch in
            // SetDefaultTiaPortalExportVersion matches.
            _serviceWrapper.AppSettings.DefaultTiaPortalExportVersion = exportSelection.ToString();
        }

        private void SetDefaultTiaPortalExportVersion()
        {
            string defaultVersion = _serviceWrapper.AppSettings.DefaultTiaPortalExportVersion;

            // A null or unknown stored value sets no flag. While the main flag is on, this leaves
            // the export command disabled until a version is picked.
            switch (defaultVersion)
            {
                case "TiaPortalV18":
                    TiaPortalV18Checked = true;
                    break;
                case "TiaPortalV19":
                    TiaPortalV19Checked = true;
                    break;
                case "TiaPortalV20":
                    TiaPortalV20Checked = true;
                    break;
            }
        }

        private MessageBoxResult ShowOverrideMessageBox()
        {
            var message = ServiceWrapper.TextAppComponent.GetText("TiaPortalOpenness.Export.MessageBoxOverride.Text");
            var title = ServiceWrapper.TextAppComponent.GetText("TiaPortalOpenness.Export.MessageBoxOverride.Title");
            // Without a DialogService the result is Cancel, so ProcessExport stops before writing.
            return ServiceWrapper.DialogService?.ShowMessageBox(message, title, MessageBoxButton.OKCancel,
                MessageBoxImage.Warning) ?? MessageBoxResult.Cancel;
        }

        private MessageBoxResult ShowSiplusSimaticMixedDevicesBox(IList<Device> siplusSimaticMixedDevices)
        {
            // Device names are joined with ", " and formatted into the localized message. For
            // example, devices A and B give "A, B".
            var deviceNameList = string.Join(", ", siplusSimaticMixedDevices.Select(x => x.Name));
            var message = ServiceWrapper.TextAppComponent.GetText("TiaPortalOpenness.Export.SiplusSimaticMixedDevices.Message");
            message = string.Format(message, deviceNameList);
            var title = ServiceWrapper.TextAppComponent.GetText("TiaPortalOpenness.Export.SiplusSimaticMixedDevices.Title");
            // Only OK is offered. A missing DialogService yields Cancel, which skips the
            // option-handling export and the success message.
            return ServiceWrapper.DialogService?.ShowMessageBox(message, title, MessageBoxButton.OK, MessageBoxImage.Warning) ?? MessageBoxResult.Cancel;
        }
    }
}
