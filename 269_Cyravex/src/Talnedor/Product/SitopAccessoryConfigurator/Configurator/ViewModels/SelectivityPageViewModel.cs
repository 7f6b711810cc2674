/*
 * Declares the selectivity page's options as properties. Each carries a user selection attribute
 * with an option or list id and, for text and number options, a display type. The page itself adds
 * only a culture-dependent image name and overrides DisableIfInvisible to return false. The
 * culture handler is attached in the constructor and detached in Reset.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Configurator.ViewModels
{
    public class SelectivityPageViewModel : PageViewModel
    {
        private readonly ServiceWrapper _serviceWrapper;


        public SelectivityPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel,
            ServiceWrapper serviceWrapper)
            : base(core,compositionModel, "SitopAccessoryConfigurator")
        {
            _serviceWrapper = serviceWrapper;
            // Attached only here and removed only in Reset, so a reset instance stops updating its
            // image.
            Core.LocaleAppComponent.CultureChanged += OnCulturChanged;

        }
        
        /// <summary>
        /// Each option attribute's id must match an option in the page composition passed to the
        /// base constructor.
        /// </summary>
        [UserSelectionTextOption("Advice", Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels.OptionStringDisplayTypes.InfoText)]
        public TextOptionViewModel AdviceOption { get; set; }

        [UserSelectionIntegerOption("CurrentDistributionCount", NumberOptionDisplayTypes.SliderNumericUpDown)]
        public NumberOptionViewModel CurrentDistributionCountOption { get; set; }

        [UserSelectionBoolOption("CurrentDistribution")]
        public YesNoOptionViewModel CurrentDistributionOption { get; set; }

        public override bool DisableIfInvisible
        {
            get { return false; }
        }

        [UserSelectionTextOption("Monitoring", Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels.OptionStringDisplayTypes.Headline)]
        public TextOptionViewModel MonitoringOption { get; set; }

        /// <summary>
        /// A German UI culture selects "SitopSelectivityModules"; every other language selects the
        /// "_En" variant.
        /// </summary>
        public string SelectivityImage
        {
            get
            {
                return (Core.LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName == "de" ? "SitopSelectivityModules" : "SitopSelectivityModules_En");
            }
        }

        [UserSelectionList("SelectivityModules")]
        public ObservableUserSelectionList SelectivityModules { get; set; }

        [UserSelectionTextOption("SelectivityModulesDisable", Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels.OptionStringDisplayTypes.WarningText)]
        public TextOptionViewModel SelectivityModulesDisableOption { get; set; }

        void OnCulturChanged(object sender, CultureEventArgs cultureEventArgs)
        {
            RaisePropertyChanged("SelectivityImage");
        }
        /// <summary>
        /// Detaches the culture handler before the base reset.
        /// </summary>
        public override void Reset()
        {
            Core.LocaleAppComponent.CultureChanged -= OnCulturChanged;
            base.Reset();
        }

    }
}
