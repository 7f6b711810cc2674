/*
 * Initializes the antenna selector whenever a Device changes. For every Device node, it visits
 * each antenna element: it hides the antenna option and fills three cable-length options with
 * CableLengthsWithout03, letting the base helper try to select a value. It then hides some of
 * those lengths depending on two boolean options. Lengths are filled before any visibility is
 * changed, and nothing here sets Visible back to true. An element whose flags are true or unset
 * therefore keeps the visibility it already had.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions.AntennaSelector
{
    internal sealed class InitializeAntennaSelectorValues : IwlanTriggeredActionBase
    {
        public InitializeAntennaSelectorValues(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
                : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get { yield return "Device"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Lazy query. It is evaluated once by the ForEach below, so it sees the graph's Device
            // nodes at that point.
            IEnumerable<UserSelectionConfiguratorOptionalString> allDevices =
                model.Nodes.OfType<UserSelectionConfiguratorOptionalString>().Where(option => option.Name == "Device");

            allDevices.ForEach(device => SetAntennaDefaultValues(model, device));
        }

        /// <summary>
        /// Applies defaults to every antenna element that IwlanStructureHelper finds under the
        /// given device.
        /// </summary>
        private void SetAntennaDefaultValues(IGraph model, UserSelectionConfiguratorOptionalString device)
        {
            IEnumerable<UserSelectionConfiguratorComposition> antennaElements =
                IwlanStructureHelper.GetAntennaElements(model, device);

            antennaElements.ForEach(antenna =>
                                    {
                                        // The antenna option is hidden for each element
                                        // unconditionally.
                                        IwlanStructureHelper.GetAntennaOption(model, antenna).Visible = false;

                                        UserSelectionConfiguratorOptionalString clientCabinetBushingLpCableLength =
                                                IwlanStructureHelper.GetClientCabinetBushingLpCableLengthOption(
                                                        model, antenna);
                                        // All three cable-length options get the same list,
                                        // CableLengthsWithout03, through the base class's "try
                                        // select" variant.
                                        SetAvailableValuesAndTrySelectValue(
                                                clientCabinetBushingLpCableLength,
                                                IwlanConstantLists.CableLengthsWithout03);

                                        UserSelectionConfiguratorOptionalString clientBushingAntennaCableLength =
                                                IwlanStructureHelper.GetClientBushingAntennaCableLengthOption(
                                                        model, antenna);
                                        SetAvailableValuesAndTrySelectValue(
                                                clientBushingAntennaCableLength,
                                                IwlanConstantLists.CableLengthsWithout03);

                                        UserSelectionConfiguratorOptionalString clientLpAntennaCableLength =
                                                IwlanStructureHelper.GetClientLpAntennaCableLengthOption(model, antenna);
                                        SetAvailableValuesAndTrySelectValue(
                                                clientLpAntennaCableLength, IwlanConstantLists.CableLengthsWithout03);

                                        UserSelectionConfiguratorOptionalBool clientCabinetBushingOption =
                                                IwlanStructureHelper.GetClientCabinetBushingOption(model, antenna);

                                        // Acts only when the bushing flag has an explicit false
                                        // value. An unset flag skips this block.
                                        if (clientCabinetBushingOption.HasValue && !clientCabinetBushingOption.Value)
                                        {
                                            clientCabinetBushingOption.Value = false;
                                            // Without a cabinet bushing, both bushing-related
                                            // lengths are hidden.
                                            clientBushingAntennaCableLength.Visible = false;
                                            clientCabinetBushingLpCableLength.Visible = false;
                                        }

                                        UserSelectionConfiguratorOptionalBool clientIsPlacedOutsideOption =
                                                IwlanStructureHelper.GetClientIsPlacedOutsideOption(
                                                        model, antenna);

                                        // Same pattern for the placed-outside flag: only an
                                        // explicit false hides the related lengths.
                                        if (clientIsPlacedOutsideOption.HasValue && !clientIsPlacedOutsideOption.Value)
                                        {
                                            clientIsPlacedOutsideOption.Value = false;
                                            clientLpAntennaCableLength.Visible = false;
                                            // The cabinet-bushing LP length is hidden by either
                                            // check. It can stay visible here only when neither
                                            // flag is an explicit false.
                                            clientCabinetBushingLpCableLength.Visible = false;
                                        }
                                    });
        }
    }
}
