/*
 * Backs a popup describing one DC UPS configuration item. The constructor fills
 * LoadCharacteristics with computed rows (expected buffer time, requested values, recharge time
 * and two description-only rows) and builds a technical compare grid for that single item.
 * RefreshCharacteristicsDetails can rebuild the rows later in place. The PDF export command asks
 * for a file name, then prints this popup's details together with a table made from the compare
 * grid while a waiting popup is shown. After the base create handling, ConfigurationSelected is
 * raised for subscribers.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Converter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.PsuConfigurator.data.Printing;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups.Compare;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Annotations;
using Microsoft.Practices.Prism.Commands;
using System.Threading;
using System.Windows.Forms;
using Cyravex.Shared.Units;
using System.Text;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups
{
    internal class PerformanceCharacteristicsViewModel : BasePopupViewModel
    {
        private readonly DcUpsConfigurationItem _item;
        /// <summary>
        /// Requirements shown in the nested requested-values row.
        /// </summary>
        private readonly DcUpsRequirements _dcUiRequirements;
        private readonly DcUpsServiceWrapper _serviceWrapper;
        private FastObservableCollection<IPerformanceCharacteristicsDetailItem> _loadCharacteristics;
        private bool _showDescription;

        public DelegateCommand PdfExportCommand { get; }

        /// <summary>
        /// Yields nine names: a localized text followed by 1 to 8 as strings.
        /// </summary>
        public IEnumerable<string> ChartNames()
        {
            yield return _serviceWrapper.TextProvider.GetText("UpsProperties.TargetLifetime.New");
            yield return 1.ToString();
            yield return 2.ToString();
            yield return 3.ToString();
            yield return 4.ToString();
            yield return 5.ToString();
            yield return 6.ToString();
            yield return 7.ToString();
            yield return 8.ToString();
        }

        /// <summary>
        /// The base handling runs first; the event then carries empty arguments and is skipped when
        /// nothing is subscribed.
        /// </summary>
        protected override void OnCreateCommandExecute()
        {
            base.OnCreateCommandExecute();
            ConfigurationSelected?.Invoke(this, new ConfigurationSelectedEventArgs());
        }

        public event EventHandler<ConfigurationSelectedEventArgs> ConfigurationSelected;

        public PerformanceCharacteristicsViewModel(DcUpsConfigurationItem item,
            DcUpsRequirements dcUiRequirements,
            DcUpsServiceWrapper serviceWrapper,
            ComparisonFactory comparisonFactory,
            IDcUpsTechnicalCompareService dcUpsTechnicalCompareService)
        {
            _item = item;
            _dcUiRequirements = dcUiRequirements;
            _serviceWrapper = serviceWrapper;

            // The rows are built here, so _item, _dcUiRequirements and _serviceWrapper must
            // already be assigned above.
            RefreshCharacteristicsDetails();

            PdfExportCommand = new DelegateCommand(OnPdfExportCommandExecute);

            // The single item is wrapped in a list so the factory gets a one-element collection;
            // the grid's first compare item later names the export file.
            var articleInstanceComparer = comparisonFactory.ProduceMetaInfos(new List<DcUpsConfigurationItem>() { item }.ToList(), true);
            ArticlePropertyCompareGrid = new ArticlesInstanceCompareGridViewModel(articleInstanceComparer,
                _serviceWrapper.DialogService, _serviceWrapper.PopupService, dcUpsTechnicalCompareService);
        }

        public FastObservableCollection<IPerformanceCharacteristicsDetailItem> LoadCharacteristics
        {
            get
            {
                // Created on first read and then kept, so bindings stay attached when
                // RefreshCharacteristicsDetails clears and refills it.
                return _loadCharacteristics ?? (_loadCharacteristics = new FastObservableCollection<IPerformanceCharacteristicsDetailItem>());
            }
        }

        /// <summary>
        /// Read from the item on each access, not cached.
        /// </summary>
        public IEnumerable<ParameterCapacityMapping> BatteryCapacities => _item.BatteryCapacities;

        public ValueWithUnit RequiredCapacities => _item.RequiredCapacities;

        public ArticlesInstanceCompareGridViewModel ArticlePropertyCompareGrid { get; }

        public string GetText(string textId)
        {
            return _serviceWrapper.TextProvider.GetText(textId);
        }

        [UsedImplicitly]
        public bool ShowDescription
        {
            get
            {
                return _showDescription;
            }
            set
            {
                _showDescription = value;
                // Notifies on every set, even when the value is unchanged.
                OnPropertyChanged(nameof(ShowDescription));
            }
        }

        /// <summary>
        /// Returns without exporting when there is no dialog service, no dialog, or the user does
        /// not confirm; the waiting popup opens only after confirmation.
        /// </summary>
        private async void OnPdfExportCommandExecute()
        {
            var saveFileDialog = _serviceWrapper.DialogService?.CreateSaveFileDialog("pdf", string.Empty);
            if (saveFileDialog == null)
            {
                return;
            }

            // The view is created here only so ToTable can turn the grid's properties and items
            // into a printable table.
            var comparePresenter = new Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Views.Controls.CompareGridView { DataContext = ArticlePropertyCompareGrid, CompareProperties = ArticlePropertyCompareGrid.CompareProperties, CompareItems = ArticlePropertyCompareGrid.CompareItems };
            // Relies on the grid holding at least one item, which the single-item list in the
            // constructor provides.
            var articleNumber = ArticlePropertyCompareGrid.CompareItems[0].Text;

            var configuration = _serviceWrapper.Configuration;
            var textProvider = _serviceWrapper.TextProvider;
            var infoWaitingPopUpService = _serviceWrapper.InfoWaitingPopUpService;

            var comparePrintProvider = new Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing.ComparePrintProvider(comparePresenter.ToTable(), configuration, textProvider);
            var printProvider = new PerformanceCharacteristicsDetailsPopupPrintProvider(this, configuration, textProvider);

            var printProviders = new List<IPrintProvider>();

            var fileName = textProvider.GetText(printProvider.DefaultReportNameTextId) + " " + articleNumber;
            // Only the suggested dialog name is cleaned; the uncleaned fileName becomes ReportName
            // and PageName below.
            saveFileDialog.FileName = MakeValidFileName(fileName);
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            infoWaitingPopUpService.StartWaitingPopUp("DokumentationInPreparation", "DokumentationInPreparation", textProvider);

            // Printing goes to the chosen path as PDF in the text provider's culture, with export
            // date and page numbers, no header numbers, and the file opened afterwards.
            var printOptions = new PrintOptions(false, true)
            {
                TargetPath = saveFileDialog.FileName,
                TargetFormat = PrintFormats.Pdf,
                AutoOpenTargetPath = true,
                CurrentCulture = textProvider.CurrentCulture,
                ReportName = fileName,
                PageName = fileName,
                AddHeaderNumbers = false,
                AddExportDate = true,
                PrintPageNumbers = true
            };

            printProviders.Add(printProvider);
            printProviders.Add(comparePrintProvider);

            // The waiting popup stays open until the print has finished or failed.
            try
            {
                // A new CancellationToken can never be cancelled, so the print runs until it
                // completes or fails.
                await _serviceWrapper.PrintManager.PrintAsync(printOptions, printProviders, new CancellationToken());
            }
            finally
            {
                infoWaitingPopUpService.StopWaitingPopUp();
            }
        }
        private string MakeValidFileName(string fileName)
        {
            // Removes every run of characters other than ASCII letters and digits, hyphen,
            // underscore, space and lowercase ä, ö, ü; for example "Report AB.12/3" becomes
            // "Report AB123". Uppercase umlauts are removed too, and a name made only of such
            // characters becomes empty.
            return Regex.Replace(fileName, @"[^-_0-9a-zA-Zäöü ]+", "");
        }

        internal void RefreshCharacteristicsDetails()
        {
            // Clears and refills the existing collection rather than replacing it.
            LoadCharacteristics.Clear();
            var items = GetPerformanceCharacteristicsItems();
            LoadCharacteristics.AddRange(items);
        }

        private IEnumerable<IPerformanceCharacteristicsDetailItem> GetPerformanceCharacteristicsItems()
        {
            // Copying into a list runs the lazy GetPerformanceItems iterator once, so each refresh
            // creates fresh row view models.
            var characteristicsDetailItems = new List<IPerformanceCharacteristicsDetailItem>();
            characteristicsDetailItems.AddRange(GetPerformanceItems());
            return characteristicsDetailItems;
        }

        private IEnumerable<IPerformanceCharacteristicsDetailItem> GetPerformanceItems()
        {
            var converter = FormatSecondsConverter.Instance;

            // Rounded to whole seconds before formatting, midpoint away from zero: 12.5 becomes
            // 13, 12.4 becomes 12.
            var expectedBufferTime = _item.BufferTimeInSeconds.Round(0, MidpointRounding.AwayFromZero);
            var expectedBufferTimeConverted = converter.Convert(expectedBufferTime, null, null, null);
            // Titles here are text ids, not display text.
            yield return new CharacteristicDetailsViewModel("DcUsvConfigurator.Loads.Title.ExpectedBufferTime", "Performance")
            { Value = expectedBufferTimeConverted };
            // This row's Value is a nested view model holding the requested values table, not a
            // formatted string.
            yield return new CharacteristicDetailsViewModel("DcUsvConfigurator.Loads.Title.RequestedValues", "Performance")
            { Value = new DcUpsRequirementsViewModel(_dcUiRequirements, _serviceWrapper.TextProvider) };

            var rechargeTime = _item.RechargeTimeInSeconds.Round(0, MidpointRounding.AwayFromZero);
            var rechargeTimeConverted = converter.Convert(rechargeTime, null, null, null);
            // Description also holds a text id.
            yield return new CharacteristicDetailsViewModel("DcUsvConfigurator.Loads.Title.RechargedTime", "Performance")
            { Value = rechargeTimeConverted, Description = "DcUsvConfigurator.Loads.Title.RechargedTime.Description" };

            // The last two rows have an empty title and no Value; they carry only description ids,
            // told apart by the contexts "Top" and "Lifetime".
            yield return new CharacteristicDetailsViewModel(string.Empty, "Top") { Description = "DcUsvConfigurator.Loads.Title.LifetimeOfBatteryHeader.Description" };
            yield return new CharacteristicDetailsViewModel(string.Empty, "Lifetime") { Description = "DcUsvConfigurator.Loads.Title.LifetimeOfBattery.Description" };
        }
    }
}
