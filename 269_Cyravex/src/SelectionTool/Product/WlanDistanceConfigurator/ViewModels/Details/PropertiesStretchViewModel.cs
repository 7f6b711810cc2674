/*
 * Stretch detail page. It shows antenna distance, Fresnel-zone radius and free-space loss from
 * model options as value-plus-unit strings, and builds the same strings into a print object. The
 * display strings are computed on each read, so RefreshProperties only re-raises their change
 * notices. Refresh calls it and subscribes it to Core.Model.ObjectChanged, and Reset unsubscribes.
 */
using Cyravex.ServiceLocation;
using Cyravex.Base.Locale;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Printing.ValueObjects;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Controls;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Text;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.WlanDistanceConfigurator;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Details
{
    public class PropertiesStretchViewModel : PageViewModel
    {
        #region Member vars

        private readonly ILocaleAppComponent _localeAppComponent;
        /// <summary>
        /// Value, a space, then the localized unit text.
        /// </summary>
        private const string BaseString = "{0} {1}";

        #endregion

        #region cTor

        public PropertiesStretchViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition pageModel) : base(core, pageModel, "WlanDistanceConfigurator", "/Tst.Product;component/WlanDistanceConfigurator/Views/Icons/", (ITextProvider<string>)null)
        {
            _localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        }

        #endregion

        #region Props

        /// <summary>
        /// Empty while the option is not set. Otherwise a selected value of 120 and a meter text of
        /// 'm' give '120 m'. Unlike the other two graphics, no format provider is passed, so the
        /// thread's current culture applies.
        /// </summary>
        public string AntennaDistanceGraphic
        {
            get
            {
                if (AntennaDistanceOption == null) { return string.Empty; }
                return string.Format(BaseString, AntennaDistanceOption.SelectedValue, ((ITextProvider<string>)Core.TextAppComponent).GetText("WlanDistanceCalculator.Units.Meter"));
            }
        }

        /// <summary>
        /// Integer option read by AntennaDistanceGraphic; the attribute ties it to the model's
        /// AntennaDistance option.
        /// </summary>
        [UserSelectionIntegerOption("AntennaDistance", NumberOptionDisplayTypes.RelativeWidth)]
        public NumberOptionViewModel AntennaDistanceOption { get; set; }

        /// <summary>
        /// Bound to the unit-aware text control; this class reads it nowhere else.
        /// </summary>
        [DataRateOption("DataRate", OptionStringDisplayTypes.RelativeWidth, NullableDefaultValue = "WlanDistanceCalculator.DefaultValues.PleaseSelect")]
        public TextOptionWithUnitControlViewModel DataRateOption { get; set; }

        public string FreeSpaceLossGraphic
        {
            get
            {
                if (FreeSpaceLossOption == null) { return string.Empty; }
                // Same pattern with the dB unit key, but formatted with the app locale's culture
                // as provider.
                return string.Format(_localeAppComponent.CurrentCulture, BaseString, FreeSpaceLossOption.SelectedValue, ((ITextProvider<string>)Core.TextAppComponent).GetText("WlanDistanceCalculator.Units.dB"));
            }
        }

        [UserSelectionDoubleOption("FreeSpaceLoss", DoubleOptionDisplayTypes.Graphic)]
        public DoubleOptionViewModel FreeSpaceLossOption { get; set; }

        public PropertiesStatusViewModel PropertiesStatus
        {
            get
            {
                // Completion of the stretch is checked on the model alone and mapped to the shared
                // Ok or Error status.
                return PropertiesStatusViewModel.GetStatusViewModel(WlanDistanceStructureHelper.GetStretchCompleted(Core.Model));
            }
        }

        public string RadiusFresnelZoneGraphic
        {
            get
            {
                if (RaduisFresnelZoneOption == null) { return string.Empty; }
                return string.Format(_localeAppComponent.CurrentCulture, BaseString, RaduisFresnelZoneOption.SelectedValue, ((ITextProvider<string>)Core.TextAppComponent).GetText("WlanDistanceCalculator.Units.Meter"));
            }
        }

        [UserSelectionDoubleOption("RadiusFresnelZone", DoubleOptionDisplayTypes.Graphic)]
        public DoubleOptionViewModel RaduisFresnelZoneOption { get; set; }

        #endregion

        #region Member Funcs

        /// <summary>
        /// Pairs localized summary headers with the current graphic strings, so a missing option
        /// prints as an empty value under its header. It reads live values, so it reflects the
        /// model at the moment of the call.
        /// </summary>
        public StretchPrintObject BuildStretchPrintData()
        {
            var textProvider = (ITextProvider<string>)Core.TextAppComponent;

            return new StretchPrintObject
            {
                DistanceHeader = textProvider.GetText("WlanDistanceCalculator.Summary.Distance"),
                Distance = AntennaDistanceGraphic,
                RadiusFresnelZoneHeader = textProvider.GetText("WlanDistanceCalculator.Summary.RadiusFresnelZone"),
                RadiusFresnelZone = RadiusFresnelZoneGraphic,
                FreeSpaceLossHeader = textProvider.GetText("WlanDistanceCalculator.Summary.FreeSpaceLoss"),
                FreeSpaceLoss = FreeSpaceLossGraphic
            };
        }

        private void OnModelChanged(object sender, ObjectChangedEventArgs e)
        {
            RefreshProperties();
        }

        /// <summary>
        /// Only raises notifications: the three graphics and the status are getters over the model
        /// and options, so raising their names makes bindings read fresh values.
        /// </summary>
        private void RefreshProperties()
        {
            RaisePropertyChanged(nameof(PropertiesStatus));
            RaisePropertyChanged(nameof(RadiusFresnelZoneGraphic));
            RaisePropertyChanged(nameof(AntennaDistanceGraphic));
            RaisePropertyChanged(nameof(FreeSpaceLossGraphic));
        }

        #endregion

        #region Page Overrides

        /// <summary>
        /// Remove-then-add keeps one ObjectChanged subscription, however often Refresh runs.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RefreshProperties();
            Core.Model.ObjectChanged -= OnModelChanged;
            Core.Model.ObjectChanged += OnModelChanged;
        }

        /// <summary>
        /// Unsubscribes before the base reset, so a reset page no longer reacts to model changes.
        /// </summary>
        public override void Reset()
        {
            Core.Model.ObjectChanged -= OnModelChanged;
            base.Reset();
        }

        #endregion
    }
}
