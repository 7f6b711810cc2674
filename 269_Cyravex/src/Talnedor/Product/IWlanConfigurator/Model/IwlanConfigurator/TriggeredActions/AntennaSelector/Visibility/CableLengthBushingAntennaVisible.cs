/*
 * Recomputes, for every antenna option in the graph, whether that antenna's bushing-to-antenna
 * cable length is shown. Each non-null antenna option is mapped to its parent list element, and
 * the three related options are read from that element. The length is visible only when the
 * cabinet bushing option is visible and set to true, and the placed-outside option is visible and
 * set to false.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions.AntennaSelector.Visibility
{
    internal sealed class CableLengthBushingAntennaVisible : IwlanTriggeredActionBase
    {
        public CableLengthBushingAntennaVisible(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
                : base(serviceWrapper, modelInitializer)
        {
        }

        /// <summary>
        /// Any change to the bushing cable length, outside placement, antenna or cabinet bushing
        /// options reruns the visibility check.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CableLengthClientBushing";
                yield return "IsPlacedOutside";
                yield return "Antenna";
                yield return "CabinetBushing";
            }
        }

        public override void
                Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            List<UserSelectionConfiguratorOptionalString> allAntennaOptions = model.GetAllAntennaOption();

            // With no antenna options there is nothing to show or hide.
            if (allAntennaOptions == null || !allAntennaOptions.Any())
            {
                return;
            }

            foreach (var element in allAntennaOptions)
            {
                if (null != element)
                {
                    // The parent is expected to be a list element. The "as" cast yields null for
                    // any other parent type.
                    var antennaComposition =
                            UserSelectionConfiguratorHelper.GetParent(model, element) as UserSelectionConfiguratorListElement;
                    SetBushingAntennaCableLengthVisible(model, antennaComposition);
                }
            }
        }

        /// <summary>
        /// Sets the length option's Visible from the state of the bushing and placed-outside
        /// options on the same antenna element.
        /// </summary>
        private static void SetBushingAntennaCableLengthVisible(IGraph model, UserSelectionConfiguratorListElement antennaComposition)
        {
            UserSelectionConfiguratorOptionalBool clientCabinetBushingOption =
                    model.GetClientCabinetBushingOption(antennaComposition);

            UserSelectionConfiguratorOptionalBool clientIsPlacedOutsideOption =
                    model.GetClientIsPlacedOutsideOption(antennaComposition);

            UserSelectionConfiguratorOptionalString clientBushingAntennaCableLengthOption =
                    model.GetClientBushingAntennaCableLengthOption(antennaComposition);

            // Example: bushing visible with true and placed-outside visible with false gives
            // visible. If placed-outside is unset, or either option is hidden, the length is
            // hidden.
            clientBushingAntennaCableLengthOption.Visible = clientCabinetBushingOption.Visible &&
                                                            clientCabinetBushingOption.HasValue &&
                                                            clientCabinetBushingOption.Value &&

                                                            clientIsPlacedOutsideOption.Visible &&
                                                            clientIsPlacedOutsideOption.HasValue &&
                                                            !clientIsPlacedOutsideOption.Value;
        }
    }
}
