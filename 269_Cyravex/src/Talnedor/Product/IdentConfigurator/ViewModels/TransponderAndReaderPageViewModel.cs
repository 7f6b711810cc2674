/*
 * View model for the page where transponders, readers, antennas, handheld readers and their
 * accessories are chosen. The base is given the TransponderAndReaderPage page from the core, and
 * each attributed property names one option on that page. Computed properties derive visibility
 * flags, a conflict flag and a metre string from those options, from the current device type and
 * from article group checks in the product service. They hold no state, so OnOptionChanged
 * re-raises change notifications for several of them after every option change, letting bound
 * views read them again.
 */
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.UI;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels
{
    internal class TransponderAndReaderPageViewModel : IdentPageViewModel
    {
        /// <summary>
        /// Supplies the current device type and the product service used for article group
        /// membership tests.
        /// </summary>
        private readonly ServiceWrapper _serviceWrapper;

        /// <summary>
        /// The page is looked up by name, and a resource prefix and an icon path are passed to the
        /// base.
        /// </summary>
        public TransponderAndReaderPageViewModel(IUserSelectionConfiguratorCore core, ServiceWrapper serviceWrapper) 
            : base(core, core.GetPage("TransponderAndReaderPage"), "RfidConfigurator", "/Tst.Product;component/IdentConfigurator/Views/Icons/")
        {
            _serviceWrapper = serviceWrapper;
        }

        [IdentArticleListOption("AntennaAccessoryRows")]
        public ArticleListViewModel AntennaAccessoryList { get; set; }

        [UserSelectionTextOption("AntennaCable", OptionStringDisplayTypes.Link)]
        public TextOptionViewModel AntennaCableOption { get; set; }

        [UserSelectionTextOption("AntennaMlfb")]
        public TextOptionViewModel AntennaMlfbOption { get; set; }

        [UserSelectionIntegerOption("AntennaCount", NumberOptionDisplayTypes.Anzahl)]
        public NumberOptionViewModel AntennaCountOption { get; set; }

        [UserSelectionTextOption("HandheldAntennaCableRows")]
        public TextOptionViewModel HandheldAntennaCableList { get; set; }

        [UserSelectionTextOption("HandheldAntennaMlfb")]
        public TextOptionViewModel HandheldAntennaMlfbOption { get; set; }

        [IdentArticleListOption("HandheldReaderAccessoryRows")]
        public ArticleListViewModel HandheldReaderAccessoryList { get; set; }

        [UserSelectionTextOption("IdentTransponderDevice", OptionStringDisplayTypes.Link)]
        public TextOptionViewModel IdentTransponderDevice { get; set; }

        [UserSelectionBoolOption("EnableHandheldReader")]
        public YesNoOptionViewModel EnableHandheldReaderOption { get; set; }

        [IdentArticleListOption("HandheldReaderHeadModulesRows")]
        public ArticleListViewModel HandheldReaderHeadModulesRows { get; set; }

        /// <summary>
        /// Returns null when the option is hidden or has no value; otherwise the selected value is
        /// divided by 1000 and formatted in the app culture, e.g. 2500 gives "2.5", or "2,5" in a
        /// culture that uses a decimal comma.
        /// </summary>
        public string MaxReadDistanceMeter => MaxReadDistanceMeterOption.ShowOption ? (MaxReadDistanceMeterOption.SelectedValue / 1000.0)?.ToString(Core.LocaleAppComponent.CurrentCulture) : null;

        [UserSelectionIntegerOption("MaxReadDistanceMeter", NumberOptionDisplayTypes.Entfernung)]
        public NumberOptionViewModel MaxReadDistanceMeterOption { get; set; }

        [UserSelectionIntegerOption("MaxReadDistanceMillimeter", NumberOptionDisplayTypes.Entfernung)]
        public NumberOptionViewModel MaxReadDistanceMillimeterOption { get; set; }

        [UserSelectionTextOption("MinReadDistanceConflict", OptionStringDisplayTypes.Text)]
        public TextOptionViewModel MinReadDistanceConflictOption { get; set; }

        [UserSelectionIntegerOption("MinReadDistanceMillimeter", NumberOptionDisplayTypes.Entfernung)]
        public NumberOptionViewModel MinReadDistanceMillimeterOption { get; set; }

        [UserSelectionTextOption("OptionalAntennaMlfb", OptionStringDisplayTypes.Link)]
        public TextOptionViewModel OptionalAntennaMlfbOption { get; set; }

        [IdentArticleListOption("ReaderAccessoryRows")]
        public ArticleListViewModel ReaderAccessoryList { get; set; }

        [UserSelectionTextOption("ExtensionUnit", OptionStringDisplayTypes.Link)]
        public TextOptionViewModel ReaderExtensionUnitOption { get; set; }

        [UserSelectionIntegerOption("ReaderCount", NumberOptionDisplayTypes.Anzahl)]
        public NumberOptionViewModel ReaderCountOption { get; set; }

        [UserSelectionTextOption("ReaderMlfb", OptionStringDisplayTypes.Link)]
        public TextOptionViewModel ReaderMlfbOption { get; set; }

        /// <summary>
        /// True when the selected transponder or reader details flag a conflict; missing details
        /// count as no conflict.
        /// </summary>
        public bool ShowConflictMessage => (TransponderMlfbOption.SelectedValueWithDetails != null && TransponderMlfbOption.SelectedValueWithDetails.ShowConflict) ||
                                              (ReaderMlfbOption.SelectedValueWithDetails != null && ReaderMlfbOption.SelectedValueWithDetails.ShowConflict);

        /// <summary>
        /// Device type ids are compared with ==, so the case must match exactly.
        /// </summary>
        public bool ShowIdentTranponders => _serviceWrapper.CurrentDevice.DeviceTypeId == "RfidSystems" ||
                   _serviceWrapper.CurrentDevice.DeviceTypeId == "HandheldSystems";

        public bool ShowRfidSystems => _serviceWrapper.CurrentDevice.DeviceTypeId == "RfidSystems" ||
                   _serviceWrapper.CurrentDevice.DeviceTypeId == "IdentPlantConfiguration";

        /// <summary>
        /// Requires the helper check below to pass as well; an RfidSystems device never shows
        /// handheld systems.
        /// </summary>
        public bool ShowHandheldSystems => IsConcreteRf1000ReaderOrRf1000SystemChosen() &&
            (_serviceWrapper.CurrentDevice.DeviceTypeId == "HandheldSystems" ||
                   _serviceWrapper.CurrentDevice.DeviceTypeId == "IdentPlantConfiguration");

        /// <summary>
        /// Shown only when the selected reader belongs to ReaderRf1000 and the reader accessory
        /// list is visible.
        /// </summary>
        public bool ShowReaderRf1000ExtensionUnits => _serviceWrapper.ProductService.IsMemberOfArticleGroup(ReaderMlfbOption.SelectedValue, "ReaderRf1000") &&
                   ReaderAccessoryList.ShowList;

        /// <summary>
        /// Returns false when every available reader is in ReaderRf1000, which includes an empty
        /// list, because All is then true. Otherwise returns true when no reader is selected or the
        /// selected reader is not RF1000. Example: with RF300 and RF1000 available, selecting
        /// RF1000 gives false, while RF300 or nothing gives true.
        /// </summary>
        private bool IsConcreteRf1000ReaderOrRf1000SystemChosen()
        {
            if (ReaderMlfbOption.AvailableValues.All(value => _serviceWrapper.ProductService.IsMemberOfArticleGroup(value, "ReaderRf1000")))
            {
                return false;
            }

            return string.IsNullOrWhiteSpace(ReaderMlfbOption.SelectedValue) ||
                   !_serviceWrapper.ProductService.IsMemberOfArticleGroup(ReaderMlfbOption.SelectedValue, "ReaderRf1000");
        }

        [IdentArticleListOption("TransponderAccessoryRows")]
        public ArticleListViewModel TransponderAccessoryList { get; set; }

        [UserSelectionIntegerOption("TransponderCount", NumberOptionDisplayTypes.Anzahl)]
        public NumberOptionViewModel TransponderCountOption { get; set; }

        [UserSelectionTextOption("TransponderMlfb", OptionStringDisplayTypes.Link)]
        public TextOptionViewModel TransponderMlfbOption { get; set; }

        /// <summary>
        /// The base handling runs first. These four derived values are then announced on every
        /// option change, whichever option changed, because no setter raises them.
        /// </summary>
        protected override void OnOptionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);

            RaisePropertyChanged(nameof(MaxReadDistanceMeter));
            RaisePropertyChanged(nameof(ShowConflictMessage));
            RaisePropertyChanged(nameof(ShowHandheldSystems));
            RaisePropertyChanged(nameof(ShowReaderRf1000ExtensionUnits));
        }
    }
}
