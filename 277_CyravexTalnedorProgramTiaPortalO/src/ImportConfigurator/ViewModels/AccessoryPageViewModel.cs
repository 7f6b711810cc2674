/*
 * Presents the accessory page of the import configurator as a set of option view models. Each one
 * is marked with an attribute naming a user-selection option, and each device family has a yes/no
 * option that its attribute names after the family. The ET200SP base-unit option has no attribute;
 * it is built by hand from a child composition of the page model. Refresh runs the base refresh
 * first and then rebuilds that base-unit presenter. Reset resets the presenter before the base, so
 * both are cleared in one call.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ImportConfigurator.ViewModels
{
    public class AccessoryPageViewModel : PageViewModel
    {
        #region Constructors

        /// <summary>
        /// Passes the base class a text namespace and a component-relative icon path, which the
        /// other import configurator pages pass as well. ShowDescription is switched on for this
        /// page.
        /// </summary>
        public AccessoryPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel, "TiaPortal.ImportConfigurator", "/Program.TiaPortalOpenness;component/Views/Icons/")
        {
            ShowDescription = true;
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Returning false keeps the page enabled even while it is hidden.
        /// </summary>
        public override bool DisableIfInvisible
        {
            get { return false; }
        }

        [UserSelectionTextOption("AccessoryPage_ET200ISPAccessory_PowerSupplyOption")]
        public TextOptionViewModel Et200IspPowerSupplyOption { get; set; }

        /// <summary>
        /// The ImageComboBox display type is given only to terminal-module and front-plug options;
        /// the other text options use the attribute's default display type.
        /// </summary>
        [UserSelectionTextOption("AccessoryPage_ET200ISPAccessory_TerminalModuleOption", OptionStringDisplayTypes.ImageComboBox)]
        public TextOptionViewModel Et200IspTerminalModuleOption { get; set; }

        [UserSelectionBoolOption("ET200ISP")]
        public YesNoOptionViewModel Et200IspVisiblity { get; set; }


        [UserSelectionBoolOption("ET200M")]
        public YesNoOptionViewModel Et200MVisibility { get; set; }

        [UserSelectionTextOption("AccessoryPage_ET200MAccessory_FrontPlugOption", OptionStringDisplayTypes.ImageComboBox)]
        public TextOptionViewModel Et200MFrontPlugOption { get; set; }

        [UserSelectionTextOption("AccessoryPage_ET200MPAccessory_FrontPlugOption", OptionStringDisplayTypes.ImageComboBox)]
        public TextOptionViewModel Et200MpFrontPlugOption { get; set; }

        [UserSelectionBoolOption("ET200MP")]
        public YesNoOptionViewModel Et200MpVisibility { get; set; }

        /// <summary>
        /// Backing field for the hand-built base-unit presenter. It stays null until the first
        /// Refresh, which is why Reset uses a null-conditional call.
        /// </summary>
        private BaseUnitViewModel _baseUnitPresenter;
        /// <summary>
        /// Unlike the attributed options, this property raises PropertyChanged itself, because
        /// every Refresh replaces it with a new instance and the view must pick up the replacement.
        /// </summary>
        public BaseUnitViewModel Et200SpBaseUnitOption
        {
            get => _baseUnitPresenter;
            set
            {
                _baseUnitPresenter = value; RaisePropertyChanged(nameof(Et200SpBaseUnitOption));
            }
        }
        [UserSelectionBoolOption("AccessoryPage_ET200SPAccessory_BaseUnitsOptionsVisibility")]
        public YesNoOptionViewModel Et200SpBaseUnitOptionVisibility { get; set; }

        [UserSelectionTextOption("AccessoryPage_ET200SPAccessory_BusAdapterOption")]
        public TextOptionViewModel Et200SpBusAdapterOption { get; set; }

        [UserSelectionTextOption("AccessoryPage_ET200SPAccessory_MemoryCardMlfbOption")]
        public TextOptionViewModel Et200SpMemoryCardOption { get; set; }

        [UserSelectionBoolOption("ET200SP")]
        public YesNoOptionViewModel Et200SpVisibility { get; set; }

        [UserSelectionTextOption("AccessoryPage_ET200SAccessory_TerminalModuleOption", OptionStringDisplayTypes.ImageComboBox)]
        public TextOptionViewModel Et200STerminalModuleOption { get; set; }

        [UserSelectionBoolOption("ET200S")]
        public YesNoOptionViewModel Et200SVisibility { get; set; }


        [UserSelectionTextOption("AccessoryPage_S71500Accessory_FrontPlugOption", OptionStringDisplayTypes.ImageComboBox)]
        public TextOptionViewModel S71500FrontPlugOption { get; set; }

        [UserSelectionTextOption("AccessoryPage_S71500Accessory_MemoryCardMlfbOption")]
        public TextOptionViewModel S71500MemoryCardMlfbOption { get; set; }

        [UserSelectionBoolOption("S71500")]
        public YesNoOptionViewModel S71500Visibility { get; set; }

        [UserSelectionTextOption("AccessoryPage_S7300Accessory_FrontPlugOption", OptionStringDisplayTypes.ImageComboBox)]
        public TextOptionViewModel S7300FrontPlugOption { get; set; }

        [UserSelectionTextOption("AccessoryPage_S7300Accessory_MemoryCardMlfbOption")]
        public TextOptionViewModel S7300MemoryCardMlfbOption { get; set; }

        [UserSelectionBoolOption("S7300")]
        public YesNoOptionViewModel S7300Visibility { get; set; }

        [UserSelectionTextOption("AccessoryPage_S7400Accessory_FrontPlugOption", OptionStringDisplayTypes.ImageComboBox)]
        public TextOptionViewModel S7400FrontPlugOption { get; set; }

        [UserSelectionTextOption("AccessoryPage_S7400Accessory_MemoryCardMlfbOption")]
        public TextOptionViewModel S7400MemoryCardMlfbOption { get; set; }

        [UserSelectionBoolOption("S7400")]
        public YesNoOptionViewModel S7400Visibility { get; set; }
        #endregion Properties

        #region Methods

        private void Init()
        {
            // The child composition is looked up by name and cast with as, so a child of another
            // type reaches the BaseUnitViewModel constructor as null.
            Et200SpBaseUnitOption = new BaseUnitViewModel(Core, Core.GetCompositionChild(CompositionModel, "AccessoryPage_ET200SPAccessory_BaseUnitsOption") as UserSelectionConfiguratorComposition);
            // Called through the field that the property setter just assigned, so the new
            // presenter is refreshed as soon as it replaces the old one.
            _baseUnitPresenter.Refresh();
        }
        public override void Refresh()
        {
            // The base refresh runs first and the presenter is rebuilt afterwards. Every page
            // refresh therefore discards the previous BaseUnitViewModel without resetting it.
            base.Refresh();

            Init();
        }
        public override void Reset()
        {
            // The presenter is reset before the base reset, but the field keeps its instance; the
            // next Refresh replaces it.
            _baseUnitPresenter?.Reset();

            base.Reset();
        }

        #endregion Methods
    }
}
