/*
 * Runs the WLAN distance configurator screen and its printing. Refresh checks for a selected
 * device, creates a configurator core and passes it to the base Refresh(core). GetPages builds the
 * settings, graphic, result and summary page view models from that core's named pages. Each page
 * setter refreshes its page. The summary page's ResultRefresh event re-queries both print
 * commands, which are enabled only when the result page reports a completed configuration.
 * GetPrintData and the export path build the same four print objects from these pages, so pages
 * must exist before either is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Cyravex.Base;
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Printing.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Services;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Printing.ValueObjects;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Details;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Result;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using ServiceLocator = Cyravex.ServiceLocation.ServiceLocator;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels
{
    public class WlanDistanceConfiguratorMainViewModel : UserSelectionConfiguratorMainViewModel
    {
        public const string ApplikationModuleName = "WlanDistanceCalculator";

        /// <summary>
        /// Factory for a new configurator core. Refresh calls it on each run and stops before
        /// resetting when it returns null.
        /// </summary>
        private readonly Func<IUserSelectionConfiguratorCore> _createCore;

        /// <summary> Func to get the current selected device </summary>
        private readonly Func<Device> _getSelectedDevice;

        /// <summary> WLAN distance configurartion context </summary>
        private readonly WlanDistanceConfiguratorMetaInfos _metaInfos;

        /// <summary>
        /// One collapsed flag per page section. The constructor starts all four collapsed through
        /// OnCollapseExpanderExecute.
        /// </summary>
        private bool _expanderCollapsedGraphic;

        private bool _expanderCollapsedResult;
        private bool _expanderCollapsedSettings;
        private bool _expanderCollapsedSummary;

        private GraphicViewModel _graphicViewModel;

        /// <summary>
        /// Radio licence lists keyed by string. They are filled once in the constructor and handed
        /// unchanged to each GraphicViewModel that GetPages creates.
        /// </summary>
        private Dictionary<string, List<RadioLicenceObject>> _radioLicences;

        private ResultViewModel _resultViewModel;

        private PropertiesSettingsViewModel _settingsViewModel;

        private SummaryViewModel _summaryViewModel;

        /// <summary>
        /// Commands are created first, then every expander starts collapsed. Radio licences are
        /// then fetched through the service locator, so IProductSpecificService must be resolvable
        /// when this view model is built.
        /// </summary>
        public WlanDistanceConfiguratorMainViewModel(Func<IUserSelectionConfiguratorCore> createCore,
            Func<Device> getSelectedDevice, WlanDistanceConfiguratorMetaInfos metaInfos,
            IUserSelectionService userSelectionService, IPopupService popupService) : base(ApplikationModuleName,
            userSelectionService, popupService)
        {
            _createCore = createCore;
            _getSelectedDevice = getSelectedDevice;
            _metaInfos = metaInfos;

            CreateCommands();
            OnCollapseExpanderExecute();

            SetRadioLicences();
        }

        public DelegateCommand CollapseExpanderCommand { get; set; }
        /// <summary>
        /// Each expander property raises change notification on every set, even when the value is
        /// unchanged.
        /// </summary>
        public bool ExpanderCollapsedGraphic
        {
            get { return _expanderCollapsedGraphic; }
            set
            {
                _expanderCollapsedGraphic = value;
                RaisePropertyChanged("ExpanderCollapsedGraphic");
            }
        }
        public bool ExpanderCollapsedResult
        {
            get { return _expanderCollapsedResult; }
            set
            {
                _expanderCollapsedResult = value;
                RaisePropertyChanged("ExpanderCollapsedResult");
            }
        }
        public bool ExpanderCollapsedSettings
        {
            get { return _expanderCollapsedSettings; }
            set
            {
                _expanderCollapsedSettings = value;
                RaisePropertyChanged("ExpanderCollapsedSettings");
            }
        }
        public bool ExpanderCollapsedSummary
        {
            get { return _expanderCollapsedSummary; }
            set
            {
                _expanderCollapsedSummary = value;
                RaisePropertyChanged("ExpanderCollapsedSummary");
            }
        }

        /// <summary>
        /// Page setters ignore a value that Equals the current one. Otherwise they store it and
        /// refresh it before notifying, so bindings receive an already refreshed page. The new
        /// value must be non-null, since Refresh is called on it.
        /// </summary>
        public GraphicViewModel GraphicViewModel
        {
            get { return _graphicViewModel; }
            set
            {
                if (Equals(value, _graphicViewModel)) return;
                _graphicViewModel = value;
                _graphicViewModel.Refresh();
                RaisePropertyChanged("GraphicViewModel");
            }
        }
        public DelegateCommand OpenExpanderCommand { get; set; }
        public DelegateCommand PrintConfigurationToPaper { get; set; }
        public DelegateCommand PrintConfigurationToPdf { get; set; }
        public ResultViewModel ResultViewModel
        {
            get { return _resultViewModel; }
            set
            {
                if (Equals(value, _resultViewModel)) return;
                _resultViewModel = value;
                // This refreshes the new result page.
                _resultViewModel.Refresh();
                RaisePropertyChanged("ResultViewModel");
            }
        }
        public PropertiesSettingsViewModel SettingsViewModel
        {
            get { return _settingsViewModel; }
            set
            {
                if (Equals(value, _settingsViewModel)) return;
                _settingsViewModel = value;
                _settingsViewModel.Refresh();
                RaisePropertyChanged("SettingsViewModel");
            }
        }
        public SummaryViewModel SummaryViewModel
        {
            get { return _summaryViewModel; }
            set
            {
                if (Equals(value, _summaryViewModel)) return;
                _summaryViewModel = value;
                _summaryViewModel.Refresh();
                // The handler is attached only while ResultRefresh has no subscribers, so a
                // summary page that already has one gets no second handler.
                if (_summaryViewModel.ResultRefresh == null)
                {
                    _summaryViewModel.ResultRefresh += OnResultRefresh;
                }
                RaisePropertyChanged("SummaryViewModel");
            }
        }

        /// <summary>
        /// Each command is created only if its property is still null, so repeated calls keep the
        /// existing instances. Both print commands share one CanExecute condition.
        /// </summary>
        private void CreateCommands()
        {
            if (CollapseExpanderCommand == null)
            {
                CollapseExpanderCommand = new DelegateCommand(OnCollapseExpanderExecute);
            }

            if (OpenExpanderCommand == null)
            {
                OpenExpanderCommand = new DelegateCommand(OnOpenExpanderExecute);
            }

            if (PrintConfigurationToPdf == null)
            {
                PrintConfigurationToPdf =
                    new DelegateCommand(OnPrintConfigurationToPdfExecute, OnPrintConfigurationToPdfCanExecute);
            }

            if (PrintConfigurationToPaper == null)
            {
                PrintConfigurationToPaper =
                    new DelegateCommand(OnPrintConfigurationToPaperExecute, OnPrintConfigurationToPaperCanExecute);
            }
        }

        /// <summary>
        /// This is an iterator, so nothing here runs until the caller enumerates the result. With
        /// no selected device the sequence is empty and no page property changes. Otherwise all
        /// four pages are created and assigned through the setters, which refreshes each one,
        /// before they are yielded in settings, graphic, result, summary order.
        /// </summary>
        protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {
            Device device = _getSelectedDevice();
            if (null == device)
            {
                yield break;
            }

            SettingsViewModel = new PropertiesSettingsViewModel(core, core.GetPage("SettingsPage"), _metaInfos);
            GraphicViewModel = new GraphicViewModel(core, core.GetPage("GraphicsPage"), _metaInfos.ProductService,
                _metaInfos.DialogService, _radioLicences);
            ResultViewModel = new ResultViewModel(core, core.GetPage("ResultPage"), _metaInfos);
            SummaryViewModel = new SummaryViewModel(core, core.GetPage("SummaryPage"), _metaInfos);

            yield return SettingsViewModel;
            yield return GraphicViewModel;
            yield return ResultViewModel;
            yield return SummaryViewModel;
        }

        /// <summary>
        /// Device arguments take precedence; Project arguments are expanded to their direct devices
        /// in the solution graph only when no Device is passed. It returns null when neither source
        /// yields a device. Otherwise it returns the four print objects in the order settings,
        /// stretch, participants, result, built from the current pages.
        /// </summary>
        public object GetPrintData(PrintTypes type, params object[] business)
        {
            IList<Device> devices = null;

            if (business.OfType<Device>().Any())
            {
                devices = business.OfType<Device>().ToList();
            }
            else if (business.OfType<Project>().Any())
            {
                devices = business.OfType<Project>().ToList().SelectMany(project => ProjectHelper.GetDirectDevices(_metaInfos.SolutionGraph, project, false)).ToList();
            }
         
            if(devices == null || !devices.Any())
            {
                return null;
            }
           
            return new List<object>() {GetSummarySettings(),GetSummaryStretch(),GetSummaryParticipants(),GetResultDataTable()};
        }

        /// <summary>
        /// The EIRP and received signal rows are always present. The transmit power reserve row
        /// sits between them only when both participants have a reserve result, so the table has
        /// two or three rows. ResultViewModel must already be set.
        /// </summary>
        private ResultPrintObject GetResultDataTable()
        {
            List<ParticipantValueObject> resultRows = new List<ParticipantValueObject>()
            {
                new ParticipantValueObject(TextProvider.GetText("WlanDistanceCalculator.Result.EIRP"),GetResultValueWithStatustext(ResultViewModel.ResultEirpParticipant1), GetResultValueWithStatustext(ResultViewModel.ResultEirpParticipant2))
            };
            if (ResultViewModel.ResultTransmitPowerReserveParticipant1 != null && ResultViewModel.ResultTransmitPowerReserveParticipant2 != null)
            {
                resultRows.Add(new ParticipantValueObject(TextProvider.GetText("WlanDistanceCalculator.Result.TransmissionPowerReserve"), GetResultValueWithStatustext(ResultViewModel.ResultTransmitPowerReserveParticipant1), GetResultValueWithStatustext(ResultViewModel.ResultTransmitPowerReserveParticipant2)));
            }
            resultRows.Add(new ParticipantValueObject(TextProvider.GetText("WlanDistanceCalculator.Result.ReceivedSignal"), GetResultValueWithStatustext(ResultViewModel.ResultRecievedSignalParticipant1), GetResultValueWithStatustext(ResultViewModel.ResultRecievedSignalParticipant2)));

            ResultPrintObject resultPrint = new ResultPrintObject()
            {
                Title = TextProvider.GetText("WlanDistanceCalculator.Result.Result"),
                DescriptionHeader = TextProvider.GetText("Description"),
                Stretch1to2Header = TextProvider.GetText("WlanDistanceCalculator.Result.Stretch1to2"),
                Stretch2to1Header = TextProvider.GetText("WlanDistanceCalculator.Result.Stretch2to1"),
                Participants = resultRows
            };

            return resultPrint;
        }

        /// <summary>
        /// Value and status are joined as value, space, then status in parentheses. For example,
        /// "-65" and "good" give "-65 (good)". A null part becomes empty text through string
        /// concatenation.
        /// </summary>
        private string GetResultValueWithStatustext(ResultObjectViewModel resultObjectViewModel)
        {
            return resultObjectViewModel.Value + " (" + resultObjectViewModel.StatusText + ")";
        }

        /// <summary>
        /// The summary page supplies the client print data. The extended participant rows are
        /// appended after the existing ones. Concat defers enumeration until Participants is read.
        /// </summary>
        private BuildClientsPrintObject GetSummaryParticipants()
        {
            BuildClientsPrintObject participantsPrint = SummaryViewModel.BuildClientsPrintData();
            participantsPrint.Title = TextProvider.GetText("WlanDistanceCalculator.Summary.ClientsTitle");

            IEnumerable<ParticipantValueObject> per = SummaryViewModel.GetSummaryParticipantsTableExtended();
            participantsPrint.Participants = participantsPrint.Participants.Concat(per);

            return participantsPrint;
        }

        /// <summary>
        /// Only the title is set here; the content comes from the summary page.
        /// </summary>
        private SummaryPrintObject GetSummarySettings()
        {
            SummaryPrintObject settingsPrint = SummaryViewModel.GetSettingsValueForSummaryPrinting();
            settingsPrint.Title = TextProvider.GetText("WlanDistanceCalculator.Summary.PropertiesTitle");

            return settingsPrint;
        }

        /// <summary>
        /// The stretch data comes from the graphic page's nested stretch view model, so
        /// GraphicViewModel must have been created by GetPages.
        /// </summary>
        private StretchPrintObject GetSummaryStretch()
        {
            StretchPrintObject stretchPrint = GraphicViewModel.PropertiesStretchViewModel.BuildStretchPrintData();
            stretchPrint.Title = TextProvider.GetText("WlanDistanceCalculator.Summary.Stretch");

            return stretchPrint;
        }

        /// <summary>
        /// Also run by the constructor, so the screen opens with all sections collapsed.
        /// </summary>
        private void OnCollapseExpanderExecute()
        {
            ExpanderCollapsedGraphic = true;

            ExpanderCollapsedSettings = true;
            ExpanderCollapsedResult = true;
            ExpanderCollapsedSummary = true;
        }

        private void OnOpenExpanderExecute()
        {
            ExpanderCollapsedGraphic = false;

            ExpanderCollapsedSettings = false;
            ExpanderCollapsedResult = false;
            ExpanderCollapsedSummary = false;
        }

        /// <summary>
        /// Paper and PDF printing share one condition: a result page exists and reports its
        /// configuration as completed.
        /// </summary>
        private bool OnPrintConfigurationToPaperCanExecute()
        {
            return OnPrintConfigurationToPdfCanExecute();
        }

        private void OnPrintConfigurationToPaperExecute()
        {
            OnWlanDistanceConfigurationExport(PrintFormats.Printer);
        }

        private bool OnPrintConfigurationToPdfCanExecute()
        {
            if (ResultViewModel != null && ResultViewModel.ConfigurationCompleted)
            {
                return true;
            }
            return false;
        }

        private void OnPrintConfigurationToPdfExecute()
        {
            OnWlanDistanceConfigurationExport(PrintFormats.Pdf);
        }

        /// <summary>
        /// Raised through the summary page's ResultRefresh. It makes bound controls re-query
        /// CanExecute, so the print buttons follow the result page's ConfigurationCompleted state.
        /// </summary>
        private void OnResultRefresh()
        {
            PrintConfigurationToPdf.RaiseCanExecuteChanged();
            PrintConfigurationToPaper.RaiseCanExecuteChanged();
        }
  
        /// <summary>
        /// Shared export path for both print commands. For PDF it asks for a target file, starting
        /// in the user's Documents folder. It returns silently when no dialog service exists, no
        /// dialog is created, or the dialog is not confirmed with OK. Printer output keeps an empty
        /// target path.
        /// </summary>
        private void OnWlanDistanceConfigurationExport(PrintFormats printFormat)
        {
            string filePath = string.Empty;

            if (printFormat != PrintFormats.Printer)
            {
                if (_metaInfos.DialogService == null)
                {
                    return;
                }

                string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
     
                var dialog = _metaInfos.DialogService?.CreateSaveFileDialog("pdf", string.Empty, path, TextProvider.GetText("ConfigurationWizard.IndustrialCommunication.IntroPage.DeviceTypeChooserOption1.IWLAN_DistanceCalculator"));
                if (dialog == null || dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                filePath = dialog.FileName;
            }

            // Failures while building the print data or printing are logged and not rethrown, so
            // the command returns normally.
            try
            {
                // Without a print manager nothing is printed and nothing is logged.
                if (_metaInfos.PrintManager == null)
                {
                    return;
                }

                PrintOptions printOptions = new PrintOptions()
                {
                    TargetPath = filePath,
                    TargetFormat = printFormat,
                    ReportName = TextProvider.GetText("WlanDistanceCalculator.AppModule.Tilte")
                };

                // The template path is looked up from the configuration under the same key that
                // names the print data.
                string templatePath = PrintingHelper.GetTemplatePath(_metaInfos.Configuration, "WlanDistanceCalculatorData");

                Device selectedDevice = _getSelectedDevice();

                // The page name is the report title, a space and the selected device name; a title
                // "Report" and device "AP1" give "Report AP1".
                string reportName = printOptions.ReportName + " " + selectedDevice.Name;
                printOptions.PageName = reportName;
               
                // One print object carries the same four sections that GetPrintData returns, each
                // built fresh from the current pages.
                PrintData data = new PrintData(new WlanPrintObject()
                {
                    WlanHeader = TextProvider.GetText("WlanDistanceCalculator.AppModule.Tilte"),
                    SummaryPrintObject = GetSummarySettings(),
                    StretchPrintObject = GetSummaryStretch(),
                    BuildClientsPrintObject = GetSummaryParticipants(),
                    ResultPrintObject = GetResultDataTable()
                }, "WlanDistanceCalculatorData", templatePath);
               
                _metaInfos.PrintManager.Print(printOptions, data);

                // Opening the file has its own try, so a failure here is logged separately from a
                // print failure.
                try
                {
                    // Only a PDF export with a chosen path is opened after printing; printer
                    // output has an empty target path and is skipped.
                    if (!String.IsNullOrEmpty(printOptions.TargetPath) && printOptions.TargetFormat == PrintFormats.Pdf)
                    {
                        ProcessHelper.StartProcess(printOptions.TargetPath);
                    }
                }
                catch(Exception ex)
                {
                    GLog.Error(this, ex);
                }

            }
            catch (Exception x)
            {
                GLog.Error(this, x);
            }
        }

        /// <summary>
        /// base.Refresh runs first in every case. With no selected device the view is marked loaded
        /// and flagged as having no current identifiable, and no core is created. A null core
        /// returns before reset and leaves Loaded unchanged. Otherwise state is reset, Loaded is
        /// set and the new core goes to the base Refresh(core).
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            Device device = _getSelectedDevice();
            if (null == device)
            {
                Loaded = true;
                HasNoCurrentIdentifiable = true;
                return;
            }

            IUserSelectionConfiguratorCore core = _createCore();
            if (core == null)
            {
                return;
            }

            Reset();
            Loaded = true;
            Refresh(core);
        }

        /// <summary>
        /// The dictionary is taken as the service returns it and kept for the lifetime of this view
        /// model.
        /// </summary>
        private void SetRadioLicences()
        {
            IProductSpecificService productSpecificService = ServiceLocator.Current.GetInstance<IProductSpecificService>();
            _radioLicences = productSpecificService.GetRadioLicenceDictionary();
        }
    }
}
