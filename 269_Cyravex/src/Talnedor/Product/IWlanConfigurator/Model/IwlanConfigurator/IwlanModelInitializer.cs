/*
 * Builds and resets the selection model for the IWLAN configurator. For each list, chosen by the
 * list's name, it adds the options and sub-lists a new element needs and picks the view model that
 * displays that element. Interface elements hold an antenna list. Antenna elements hold options,
 * their own accessory list and six cable-length options. All article-style lists share one
 * Mlfb/Count layout. On reset, counts are set to zero and the two warning flags are hidden rather
 * than emptied. The two injected services are kept only to hand on to antenna view models.
 */
using System;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;
using Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel;


namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator
{
    internal class IwlanModelInitializer : ModelInitializer
    {
        public IwlanModelInitializer(ServiceWrapper serviceWrapper, IStateMachineClientBusiness stateMachineClientBusiness)
        {
            _serviceWrapper = serviceWrapper;
            _stateMachineClientBusiness = stateMachineClientBusiness;
        }

        /// <summary>
        /// A reset sets Count to 0 rather than clearing it, so an article row is left with a zero
        /// quantity instead of no value. Every other optional int is emptied.
        /// </summary>
        protected override void ClearOptionalInt(UserSelectionConfiguratorOptionalInt option)
        {
            if (option.Name == "Count")
            {
                option.Value = 0;
            }
            else
            {
                option.ClearValue();
            }
        }

        /// <summary>
        /// On reset, the two warning flags are set to false and hidden, so a cleared model shows no
        /// stale warning. Every other optional bool is emptied.
        /// </summary>
        protected override void ClearOptionalBool(UserSelectionConfiguratorOptionalBool option)
        {
            switch (option.Name)
            {
                case "KeyPlugWarning":
                case "AntennaConnectionCountWarning":
                    option.Value = false;
                    option.Visible = false;
                    break;
                default:
                    option.ClearValue();
                    break;
            }
        }

        /// <summary>
        /// The parent list's name selects the view model. The names here match those in
        /// InitializeListElement, so any element built there also gets a view model here. An
        /// unknown name throws instead of returning null.
        /// </summary>
        public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
        {
            var listModelName = core.GetParentList(listElementModel).Name;

            switch (listModelName)
            {
                case "InterfaceList":
                    return new InterfaceViewModel(core, listElementModel);
                case "AntennaList":
                    // Only antenna rows receive the product service, the service wrapper and the
                    // state machine client.
                    return new AntennaViewModel(core, listElementModel, _serviceWrapper.ProductService, _serviceWrapper, _stateMachineClientBusiness);
                case "SmallPartList":
                case "AccessoryList":
                case "CableList":
                case "PlugsList":
                case "PowerSupplyList":
                case "RcoaxAccessoryList":
                case "SfpAccessoryList":
                    return new ArticleRowViewModel(core, listElementModel);
                default:
                    throw new IwlanConfiguratorException("Tried to create ViewModel for unknown list type.");
            }
        }


        /// <summary>
        /// Count accepts 0 through Int32.MaxValue, which fits the reset to 0 in ClearOptionalInt.
        /// </summary>
        private void InitializeAccessoryElement(IGraph model, UserSelectionConfiguratorListElement accessoryElement)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionString( model, "Mlfb", accessoryElement, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt( model, "Count", accessoryElement, this, 0, Int32.MaxValue, false);
        }

        /// <summary>
        /// The nested AccessoryList added here is filled later through InitializeListElement, so
        /// its elements get the Mlfb/Count layout.
        /// </summary>
        private void InitializeAntennaElement(IGraph model, UserSelectionConfiguratorListElement antennaElement)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionString( model, "Antenna", antennaElement, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool( model, "Error", antennaElement, this, false);

            UserSelectionConfiguratorCompositionHelper.AddOptionString( model, "InfoText", antennaElement, this, false);

            UserSelectionConfiguratorCompositionHelper.AddList( model, "AccessoryList", antennaElement, this);

            UserSelectionConfiguratorCompositionHelper.AddOptionBool( model, "CabinetBushing", antennaElement, this, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool( model, "IsPlacedOutside", antennaElement, this, true);

            // Each cable option names the two points it connects: Device, the CabinetBushing
            // option, the IsPlacedOutside option and Antenna. The six calls cover every pair of
            // these four points.
            IwlanUserSelectionConfiguratorCompositionHelper.AddCableOption(model, "CableLengthClientBushing", antennaElement, this, "Device", "CabinetBushing", true);
            IwlanUserSelectionConfiguratorCompositionHelper.AddCableOption(model, "CableLengthClientLp", antennaElement, this, "Device", "IsPlacedOutside", true);
            IwlanUserSelectionConfiguratorCompositionHelper.AddCableOption(model, "CableLengthSsdLp", antennaElement, this, "CabinetBushing", "IsPlacedOutside", true);
            IwlanUserSelectionConfiguratorCompositionHelper.AddCableOption(model, "CableLengthBushingAntenna", antennaElement, this, "CabinetBushing", "Antenna", true);
            IwlanUserSelectionConfiguratorCompositionHelper.AddCableOption(model, "CableLengthLpAntenna", antennaElement, this, "IsPlacedOutside", "Antenna", true);
            IwlanUserSelectionConfiguratorCompositionHelper.AddCableOption(model, "CableLengthClientAntenna", antennaElement, this, "Device", "Antenna", true);
        }

        /// <summary>
        /// An interface element holds only an antenna list, which gives the nesting interface, then
        /// antenna, then accessory.
        /// </summary>
        private void InitializeInterfaceElement(IGraph model, UserSelectionConfiguratorListElement interfaceElement)
        {
            UserSelectionConfiguratorCompositionHelper.AddList( model, "AntennaList", interfaceElement, this);
        }

        /// <summary>
        /// This is called for each new element. The owning list's name selects the layout, and the
        /// seven article lists are the same ones handled in CreateNewListElementViewModel.
        /// </summary>
        public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
        {
            var name = list.Name;

            switch (name)
            {
                case "InterfaceList":
                    InitializeInterfaceElement(model, element);
                    break;
                case "AntennaList":
                    InitializeAntennaElement(model, element);
                    break;
                case "SmallPartList":
                case "AccessoryList":
                case "CableList":
                case "PlugsList":
                case "PowerSupplyList":
                case "RcoaxAccessoryList":
                case "SfpAccessoryList":
                    InitializeAccessoryElement(model, element);
                    break;
                default:
                    throw new IwlanConfiguratorException("Tried to create list element for unknown list type.");
            }
        }

        #region Private Fields

        private readonly ServiceWrapper _serviceWrapper;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

        #endregion
    }
}
